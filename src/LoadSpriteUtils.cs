/*
 * Loads a Sprite named by key from one of three fixed asset bundles (Items, Monsters or
 * DungeonBackgrounds) through AssetBundleManager. The methods differ only in bundle name and
 * return whatever LoadAsset returns.
 */
using UnityEngine;

public static class LoadSpriteUtils
{
    /// <summary>
    /// アイテム画像ロード
    /// </summary>
    public static Sprite GetItemSprite(string key)
    {
        Sprite itemSprite = AssetBundleManager.Instance.GetAssetBundle("Items").LoadAsset<Sprite>(key);
        return itemSprite;
    }

    /// <summary>
    /// モンスター画像ロード
    /// </summary>
    public static Sprite GetMosterSprite(string key)
    {
        Sprite monsterSprite = AssetBundleManager.Instance.GetAssetBundle("Monsters").LoadAsset<Sprite>(key);
        return monsterSprite;
    }

    /// <summary>
    /// ダンジョンの背景画像ロード
    /// </summary>
    public static Sprite GetDungeonBackgroundSprite(string key)
    {
        Sprite sprite = AssetBundleManager.Instance.GetAssetBundle("DungeonBackgrounds").LoadAsset<Sprite>(key);
        return sprite;
    }
}
