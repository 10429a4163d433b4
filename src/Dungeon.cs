/*
 * Describes one dungeon: id, asset file name, display name, round count, description, its release
 * condition and the gold it requires, printable as indented JSON.
 */
using UnityEngine;

/// <summary>ダンジョン</summary>
[System.Serializable]
public class Dungeon
{
	public int Id;
	public string FileName;
	public string Name;
	public int RoundCount;
	public string Description;
	/// <summary>
	/// The condition type is nested in Dungeons, so each dungeon stores its own unlock rule next to
	/// RequiredGold.
	/// </summary>
	public Dungeons.CReleaseCondition ReleaseCondition;
	public int RequiredGold;

	public Dungeon(int id, string fileName, string name, int roundCount, string description, Dungeons.CReleaseCondition releaseCondition, int requiredGold)
	{
		Id = id;
		FileName = fileName;
		Name = name;
		RoundCount = roundCount;
		Description = description;
		ReleaseCondition = releaseCondition;
		RequiredGold = requiredGold;
	}

    public override string ToString()
    {
        return JsonUtility.ToJson(this, true);
    }
}
