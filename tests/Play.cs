/*
 * Starts the program in-process as the start does, each time as a new run over its own save
 * folder, and reads what it prints.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string SaveFile;
    public static StringWriter Output;

    /// <summary>A new run of the program; the save folder holds saveJson when it is given.</summary>
    public static void Start(string saveJson = null)
    {
        // The statics of one run would outlive it in this process, unlike in a new program.
        Engine.Reset();
        foreach (string field in new[] { "jsonWeapon", "jsonSpecialist", "jsonMaterials" })
            typeof(MAIN_VAR).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
        MAIN_VAR.BoostSpeed = MAIN_VAR.BoostAttackSpeed = 0;
        MAIN_VAR.levelType = "LevelOne";
        MAIN_VAR.levelDifficulty = 1;
        string dir = Directory.CreateTempSubdirectory("play").FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        SaveFile = Path.Combine(dir, "save.json");
        if (saveJson != null)
            File.WriteAllText(SaveFile, saveJson);
        Output = new StringWriter();
        Console.SetOut(Output);
        Program.Start();
    }

    /// <summary>A save of the seeded weapons, the Ranger at this upgrade and these materials.</summary>
    public static string SaveWith(int upgrade, params (string name, int quantity)[] materials)
    {
        var ranger = new SpecialistData { id = 1, name = "Ranger", upgrade = upgrade, resFire = 3, resWater = 13, resLight = 7, resShadow = 5 };
        string mats = string.Concat(materials.Select(m => JsonUtility.ToJson(new MaterialData { name = m.name, quantity = m.quantity }) + "+"));
        return JsonUtility.ToJson(new SaveData { sdJsonWeapon = "", sdJsonSpecialist = JsonUtility.ToJson(ranger) + "+", sdJsonMaterials = mats });
    }

    /// <summary>A new run, in the raid that this menu button starts.</summary>
    public static void Raid(string button)
    {
        Start();
        Do("wait 0.5", "click " + button);
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    /// <summary>What the `show` command prints now.</summary>
    public static string Screen()
    {
        var screen = new StringWriter();
        Program.Show(screen);
        return screen.ToString();
    }
}
