/*
 * Two-way link between a TMP_Dropdown and the LanguageSetting singleton. The dropdown follows the
 * stored language, and a user selection is written back as a CLanguage value.
 */
using UnityEngine;
using TMPro;
using UniRx;
using System;

/// <summary>
/// 言語設定のドロップダウン
/// </summary>
[RequireComponent(typeof(TMP_Dropdown))]
public class LanguageDropdown : MonoBehaviour
{
    private TMP_Dropdown dropdown;

    private void Awake()
    {
        // This is cached in Awake so the dropdown is ready before the Start subscription can write
        // to it.
        dropdown = GetComponent<TMP_Dropdown>();
    }

    private void Start()
    {
        //ドロップダウンを選択更新した時に値をリアクティブで受け取る
        SingletonMonoBehaviour<LanguageSetting>
            .Instance
            .RPCLanguage
            .ObserveEveryValueChanged(property => property.Value)
            .Subscribe(value =>
            {
                // AddTo ties the subscription to this GameObject, so it is disposed when the
                // object is destroyed.
                dropdown.value = (int)value;
            }).AddTo(gameObject);
    }

    //ドロップダウン更新時
    public void OnChanged()
    {
        // The dropdown index is cast directly to the enum, so option order must match the
        // CLanguage values: index 0 becomes the value 0.
        SingletonMonoBehaviour<LanguageSetting>.Instance.SetRPCLanguage((Constants.CLanguage)Enum.ToObject(typeof(Constants.CLanguage), dropdown.value));
        SEController.ClickApplyButton();
    }
}
