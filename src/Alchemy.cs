/*
 * Holds one alchemy recipe: the ids of two input items and of the item they produce, and renders
 * all four public fields as indented JSON text.
 */
using UnityEngine;

/// <summary>
/// アイテムの錬成情報。
/// </summary>
[System.Serializable]
public class Alchemy
{
    public int id;
    public int aItemId;
    public int bItemId;
    public int alchemizedItemId;

    public Alchemy(int id, int aItemId, int bItemId, int alchemizedItemId)
    {
        this.id = id;
        this.aItemId = aItemId;
        this.bItemId = bItemId;
        this.alchemizedItemId = alchemizedItemId;
    }

    public override string ToString()
    {
        return JsonUtility.ToJson(this, true);
    }
}
