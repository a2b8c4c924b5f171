/*
 * The scenes and prefabs that the editor would hold, built in code with their inspector values and
 * button wiring. Build order: 0 the boot scene, 1 MainMenu, 2 MainGame, 3 Specialist.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    static readonly string[] MaterialNames = { "angel's feather", "gold", "full moon", "green shining soul", "red shining soul", "blue shining soul", "dragon gem" };

    public static void Add()
    {
        SceneManager.AddScene("Boot", Boot);
        SceneManager.AddScene("MainMenu", MainMenu);
        SceneManager.AddScene("MainGame", () => { });
        SceneManager.AddScene("Specialist", Specialist);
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

    static void MainMenu()
    {
        GameObject canvas = Obj("MainMenu");
        MainMenuStats stats = canvas.AddComponent<MainMenuStats>();
        stats.MainCanvas = canvas.AddComponent<Canvas>();
        Labels(stats, canvas.transform, "UILevel", "UIHitPoints", "UIMainWeapon", "UISecondaryWeapon", "UIElementalDmg", "UISoftDmg",
            "UIResFire", "UIResWater", "UIResLight", "UIResShadow", "UISPFullName", "UISPPerfection", "UISPDmg", "UISPDef", "UISPEle",
            "UISPHP", "UISPResFire", "UISPResWater", "UISPResLight", "UISPResShadow");

        UI ui = canvas.AddComponent<UI>();
        Button("StartLevelOne", canvas.transform, () => ui.StartRaid("LevelOne"));
        Button("StartLevelRaidCuby", canvas.transform, () => ui.StartRaid("LevelRaidCuby"));
        Button("OpenSpecialist", canvas.transform, () => ui.ChangeScene("Specialist"));

        GameObject row = Obj("WeaponRow").MarkAsPrefab();
        row.AddComponent<NameSetter>().Name = row.AddComponent<Text>();
        ListItemSetter weapons = Obj("WeaponList", canvas.transform).AddComponent<ListItemSetter>();
        weapons.Template = row;
        Button("ShowWeapons", canvas.transform, weapons.AddWeapons);
    }

    static void Specialist()
    {
        GameObject canvas = Obj("SpecialistScreen");
        canvas.AddComponent<Canvas>();
        Labels(canvas.AddComponent<SPOptionsStats>(), canvas.transform, "UISPFullName", "UISPPerfection", "UISPDmg", "UISPDef", "UISPEle",
            "UISPHP", "UISPResFire", "UISPResWater", "UISPResLight", "UISPResShadow");

        GameObject holder = Obj("MaterialHolder").MarkAsPrefab();
        TextFieldAccess fields = holder.AddComponent<TextFieldAccess>();
        fields.need = Label("Need", holder.transform);
        fields.have = Label("Have", holder.transform);
        fields.image = Obj("Icon", holder.transform).AddComponent<Image>();

        GameObject panel = Obj("UpgradePanel", canvas.transform);
        DataBaseOfMaterialsForUpgrade materials = panel.AddComponent<DataBaseOfMaterialsForUpgrade>();
        FillMaterialsHolder fill = panel.AddComponent<FillMaterialsHolder>();
        fill.MaterialSprites = Sprites(MaterialNames);
        fill.mdata = materials;
        fill.container = Obj("Materials", panel.transform).transform;
        fill.MaterialHolder = holder;
        fill.upChances = Label("UpChances", panel.transform);

        UpgradeSystem upgrade = panel.AddComponent<UpgradeSystem>();
        upgrade.DBOM = materials;
        upgrade.FMH = fill;
        upgrade.BackgroundToAnime = panel.AddComponent<Image>();
        upgrade.BackgroundToAnime.color = Color.black;
        upgrade.upButton = Button("Upgrade", panel.transform, upgrade.onClickUpgrade);

        UI ui = canvas.AddComponent<UI>();
        Button("Back", canvas.transform, () => ui.ChangeScene(1));
    }

    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent, false);
        return go;
    }

    static Text Label(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    /// <summary>Gives each named Text field of the script a label of the same name.</summary>
    static void Labels(MonoBehaviour script, Transform parent, params string[] fields)
    {
        foreach (string field in fields)
            script.GetType().GetField(field).SetValue(script, Label(field, parent));
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Sprite[] Sprites(params string[] names)
    {
        return names.Select(name => new Sprite(name)).ToArray();
    }
}
