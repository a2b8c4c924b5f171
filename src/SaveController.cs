/*
 * Keeps the player's SaveData as JSON in one file under Application.persistentDataPath.
 * LoadGame returns null when there is no save yet.
 */
using System.IO;
using UnityEngine;

public class SaveController : MonoBehaviour
{
    private string SavePath()
    {
        return Path.Combine(Application.persistentDataPath, "save.json");
    }

    public SaveData LoadGame()
    {
        if (!File.Exists(SavePath()))
            return null;
        return JsonUtility.FromJson<SaveData>(File.ReadAllText(SavePath()));
    }

    public void SaveGame(SaveData data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath(), JsonUtility.ToJson(data));
    }

    public void DeleteGame()
    {
        File.Delete(SavePath());
    }
}
