using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// StreamingAssets のアセットバンドルを起動時にすべて読み込み、名前で渡す。
/// </summary>
public class AssetBundleManager : SingletonMonoBehaviour<AssetBundleManager>
{
    protected override bool dontDestroyOnLoad => true;

    /// <summary>
    /// Keyed by CAssetBundleName member name, ignoring case, since LoadCSVUtils asks for
    /// "UICommonWords" where the member is UiCommonWords.
    /// </summary>
    private Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>(StringComparer.OrdinalIgnoreCase);

    protected override void Awake()
    {
        base.Awake();
        // A duplicate has been removed by base.Awake; only the kept instance loads.
        if (this != Instance)
        {
            return;
        }

        // Loaded in Awake so that tables can be read from any Start. Bundle names are the
        // kebab-case member names, e.g. UiCommonWords is ui-common-words.
        foreach (Constants.CAssetBundleName name in Enum.GetValues(typeof(Constants.CAssetBundleName)))
        {
            string path = Application.streamingAssetsPath + "/" + StringUtils.GetKebabLowerCase(name.ToString());
            assetBundles[name.ToString()] = AssetBundle.LoadFromFile(path);
        }
    }

    public AssetBundle GetAssetBundle(string key)
    {
        return assetBundles[key];
    }
}
