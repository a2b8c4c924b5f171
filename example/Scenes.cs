/*
 * The scenes and prefabs that the editor would hold, built in code with their inspector values and
 * button wiring. Build order: 0 the boot scene, 1 MainMenu, 2 MainGame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Add()
    {
        SceneManager.AddScene("Boot", Boot);
        SceneManager.AddScene("MainMenu", () => { });
        SceneManager.AddScene("MainGame", () => { });
    }

    /// <summary>The object that holds all player state and the save, kept through every scene.</summary>
    static void Boot()
    {
        GameObject boot = new GameObject("MAIN_VAR");
        boot.AddComponent<SaveController>();
        MAIN_VAR mainVar = boot.AddComponent<MAIN_VAR>();
        mainVar.WeaponDict = new List<WeaponDictionary>
        {
            new WeaponDictionary { ID = 1, Name = "Bow", Type = "Bow", LevelReq = 1, BaseDmg = 200, HitRate = 70, ElementDamage = 20, SoftChance = 5, SoftDamage = 20 },
            new WeaponDictionary { ID = 2, Name = "Dagger", Type = "Dagger", LevelReq = 1, BaseDmg = 8, HitRate = 70, ElementDamage = 5, SoftChance = 3, SoftDamage = 10 }
        };
    }
}
