/*
 * Charges daily rent. Whenever the day count changes, it plays a sound, subtracts that day's cost
 * from capital and updates the label to show the next day's cost. The cost grows with the day
 * count, steps up every decreaseThresholdDay days and is capped at decreaseMax; Start reads all of
 * these values from common config.
 */
using System;
using System.Linq;
using DG.Tweening;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class CapitalController : MonoBehaviour
{
    [SerializeField]
    private CapitalManager capitalManager;
    [SerializeField]
    private DateTimeManager dateTimeManager;
    [SerializeField]
    private TextMeshProUGUI Text_Cost;

    private int decreaseSlope;
    private int decreaseBase;
    private int decreaseThresholdDay;
    private float decreaseRise;
    private int decreaseMax;

    private void Start()
    {
        decreaseSlope = LoadCSVUtils.LoadCommonConfig().DecreaseSlope;
        decreaseBase = LoadCSVUtils.LoadCommonConfig().DecreaseBase;
        decreaseThresholdDay = LoadCSVUtils.LoadCommonConfig().DecreaseThresholdDay;
        decreaseRise = LoadCSVUtils.LoadCommonConfig().DecreaseRise;
        decreaseMax = LoadCSVUtils.LoadCommonConfig().DecreaseMax;

        var rentTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Rent);
        var perDayTranslationWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.PerDay);
        // Shows the cost for the day after the current one, which is what the next change will
        // charge.
        Text_Cost.text = rentTranslationWord + " " + GetDecreaseCapitalValue(dateTimeManager.RPDateCountFromNewGame.Value + 1).ToString("N0") + " G" + perDayTranslationWord;

        dateTimeManager
            .RPDateCountFromNewGame
            .ObserveEveryValueChanged(a => a.Value)
            .Skip(1)
            .Subscribe(value => 
        {
            SEController.DeductCapital();

            var dateCountFromNewGame = dateTimeManager.RPDateCountFromNewGame.Value;
            capitalManager.DecreaseCapital(GetDecreaseCapitalValue(dateCountFromNewGame));
            Text_Cost.text = rentTranslationWord + " " + GetDecreaseCapitalValue(dateCountFromNewGame + 1).ToString("N0") + " G" + perDayTranslationWord;
        })
        .AddTo(gameObject);
    }

    // 所持金が減少する金額を求める
    private int GetDecreaseCapitalValue(int dateCountFromNewGame)
    {
        // Integer division, so decreaseThresholdDay must not be zero. Example: slope 2, rise 1.5,
        // threshold 10, base 100, day 25 gives thresholdCount 2, (int)(2*1.5*3)=9 and
        // 9*25+100=325, which is then capped at decreaseMax.
        int thresholdCount = dateCountFromNewGame / decreaseThresholdDay;
        // 割高減少金額増加フェーズの基礎値
        int decreaseCapitalValueUpdate_decreaseBase = (int)(decreaseSlope * decreaseRise * (1 + thresholdCount)) * dateCountFromNewGame + decreaseBase;

        if (decreaseCapitalValueUpdate_decreaseBase > decreaseMax) { return decreaseMax; }
        else { return decreaseCapitalValueUpdate_decreaseBase; }
    }
}
