/*
 * Owns the player's money as a reactive value. It starts from the config on a new game or from the
 * current save data otherwise, and is raised with an upper clamp. It is watched so that GameOver
 * is added below zero, and GameClear is added at the clear threshold while the game has not yet
 * been cleared.
 */
using UniRx;
using UnityEngine;

public class CapitalManager : MonoBehaviour
{
    public IReadOnlyReactiveProperty<int> RPCapital
    {
        get { return rpCapital; }
    }

    [SerializeField] private GameManager gameManager;
    [SerializeField] private GameResultManager gameResultManager;
    private ReactiveProperty<int> rpCapital = new ReactiveProperty<int>();
    
    private int initCapital;
    private int clearCapital;
    private int capitalLimit;

    void Start()
    {
        var commonConfig = LoadCSVUtils.LoadCommonConfig();

        initCapital = commonConfig.InitCapital;
        clearCapital = commonConfig.ClearCapital;
        capitalLimit = commonConfig.CapitalLimit;
        // Must run after the config fields are filled, since a new game returns initCapital.
        rpCapital.Value = GetInitCapital(SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.isNewGame);
        // The first emission carries the starting value, so a loaded capital that is negative or
        // already past the threshold triggers at once.
        rpCapital
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(value => {
                //ゲームオーバーを購読
                if (value < 0)
                {
                    gameManager.AddGameStates(Constants.CGameState.GameOver);
                }

                //初回ゲームクリアを購読
                if (!gameResultManager.RPHasGameCleard.Value && value >= clearCapital)
                {
                    gameManager.AddGameStates(Constants.CGameState.GameClear);
                }
            })
            .AddTo(gameObject);
    }

    /// <summary>
    /// 所持金取得
    /// </summary>
    /// <param name="isNewGame">ニュウゲーム判定</param>
    /// <returns>所持金</returns>
    private int GetInitCapital(bool isNewGame)
    {
        if (isNewGame)
        {
            return initCapital;
        }

        return SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentSaveData().Capital;
    }

    /// <summary>
    /// 所持金増減
    /// </summary>
    /// <param name="value">所持金</param>
    public void IncreaseCapital(long value)
    {
        //所持金が上限を超えた場合
        long capital = rpCapital.Value + value;
        // The sum is taken in long so it cannot wrap before the clamp; for example, 900 + 200 with
        // a limit of 1000 gives 1000.
        rpCapital.Value = capital <= capitalLimit ? (int)capital : capitalLimit;
    }

    public void DecreaseCapital(int value)
    {
        // There is no lower bound here; going below zero is what raises GameOver.
        rpCapital.Value -= value;
    }
}
