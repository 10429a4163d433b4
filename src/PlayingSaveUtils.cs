/*
 * Stores play progress per save slot: slot id n maps to the file PlayingSaveData{n}.es3. The main
 * save and the dungeon save are kept in that file as JSON strings under separate ES3 keys. Both
 * getters return null when their key is missing.
 */
using UnityEngine;

public static class PlayingSaveUtils
{
    private static string GetFilePath(int id)
    {
        return "PlayingSaveData" + id + ".es3";
    }

    public static void SetSaveData(SaveData saveData, int id)
    {
        var json = JsonUtility.ToJson(saveData);
        ES3.Save("PlayingSaveData", json, GetFilePath(id));
    }

    public static void SetDungeonSaveData(Dungeons.SaveData saveData, int id)
    {
        var json = JsonUtility.ToJson(saveData);
        ES3.Save("PlayingDungeonSaveData", json, GetFilePath(id));
    }

    public static SaveData GetSaveData(int id)
    {
        if (!ES3.KeyExists("PlayingSaveData", GetFilePath(id)))
        {
            return null;
        }

        return JsonUtility.FromJson<SaveData>(ES3.Load<string>("PlayingSaveData", GetFilePath(id)));
    }

    public static Dungeons.SaveData GetDungeonSaveData(int id)
    {
        if (!ES3.KeyExists("PlayingDungeonSaveData", GetFilePath(id)))
        {
            return null;
        }

        // Only the dungeon getter catches load or JSON errors; it logs them and returns null, just
        // as for a missing key.
        try
        {
            return JsonUtility.FromJson<Dungeons.SaveData>(ES3.Load<string>("PlayingDungeonSaveData", GetFilePath(id)));

        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }

        return null;

    }

    public static bool hasSaveDataList()
    {
        var retValue = false;
        // Checks slots 1 to 3 only, so a save under id 0 or above 3 does not count here.
        for (int i = 1; i <= 3; i++) //現段階では3個まで
        {
            if (ES3.KeyExists("PlayingSaveData", GetFilePath(i)))
            {
                retValue = true;
                break;
            }
        }
        return retValue;
    }
}
