/*
 * Pairs a character id with its display name.
 */
using UnityEngine;

/// <summary>
/// キャラクター
/// </summary>
public class CharaName
{
    public int Id;
	public string Name;
    
    public CharaName(int id, string name)
    {
        this.Id = id;
        this.Name = name;
    }
}
