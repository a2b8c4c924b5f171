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
        SceneManager.AddScene("MainGame", MainGame);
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

    /// <summary>A raid: the camera, the HUD, the level manager with both levels, and the player.</summary>
    static void MainGame()
    {
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        Camera cam = camera.AddComponent<Camera>();

        GameObject hud = Obj("HUD");
        hud.AddComponent<Canvas>();
        Slider hp = Obj("HP", hud.transform).AddComponent<Slider>();
        Text hpText = Label("HPText", hud.transform);
        GameObject skillBar = Obj("SkillBar", hud.transform);
        SkillsImageHolderUI icons = skillBar.AddComponent<SkillsImageHolderUI>();
        icons.SkillOne = new Sprite("skill one");
        icons.SkillTwo = new Sprite("skill two");
        icons.SkillThree = new Sprite("skill three");
        SkillsCooldownUI cooldowns = skillBar.AddComponent<SkillsCooldownUI>();
        cooldowns.SIHUI = icons;
        cooldowns.SkillOne = Obj("SkillOne", skillBar.transform);
        cooldowns.SkillTwo = Obj("SkillTwo", skillBar.transform);
        cooldowns.SkillThree = Obj("SkillThree", skillBar.transform);
        foreach (GameObject skill in new[] { cooldowns.SkillOne, cooldowns.SkillTwo, cooldowns.SkillThree })
            skill.AddComponent<Image>();
        Labels(cooldowns, skillBar.transform, "skillTxtOne", "skillTxtTwo", "skillTxtThree");

        GameObject manager = Obj("LevelManager");
        LevelManager levels = manager.AddComponent<LevelManager>();
        FinishRaidSystem finish = manager.AddComponent<FinishRaidSystem>();
        finish.LM = levels;
        finish.UIMain = hud;
        finish.UIPrefab = ResultScreen();
        levels.LevelsList = Levels();

        GameObject player = Body(Obj("Player", null, "Player"), "ranger", 0.3f, false);
        player.AddComponent<Moving>();
        Stats stats = player.AddComponent<Stats>();
        stats.LM = levels;
        stats.sliderHP = hp;
        stats.textHP = hpText;
        SkillCooldown sc = player.AddComponent<SkillCooldown>();
        cooldowns.sc = sc;

        GameObject weapon = Obj("Weapon", player.transform);
        GameObject bullet = Bullet("Bullet", false);
        weapon.AddComponent<Shooting>().BulletTexture = bullet;
        RangerSkillOne one = weapon.AddComponent<RangerSkillOne>();
        one.Bullet = bullet;
        one.sc = sc;
        RangerSkillTwo two = weapon.AddComponent<RangerSkillTwo>();
        two.Bullet = bullet;
        two.sc = sc;
        weapon.AddComponent<RangerSkillThree>().sc = sc;
        Obj("Aim", weapon.transform).AddComponent<LookAtMouse>().cam = cam;
    }

    /// <summary>The level prefabs, each with its loot table.</summary>
    static GameObject[] Levels()
    {
        GameObject damage = Obj("DamageNumber").MarkAsPrefab();
        damage.AddComponent<DamageNumber>().text = damage.AddComponent<Text>();
        damage.AddComponent<DamageDisplayFlow>();

        GameObject slime = Body(Obj("Slime", null, "Monster").MarkAsPrefab(), "slime", 0.4f, false);
        slime.AddComponent<MonsterStats>().SetMonsterStats(400, 1f, 5, 0, 1, 1f, 8, 0, 0);
        slime.AddComponent<MonsterEngine>().DamageDisplayer = damage;
        slime.AddComponent<FollowPlayer>();
        slime.AddComponent<SlimeAttack>();
        GameObject bar = Obj("HealthBar", slime.transform);
        bar.transform.localPosition = new Vector3(0, 0.6f, 0);
        bar.AddComponent<SpriteRenderer>().sprite = new Sprite("health bar");
        slime.AddComponent<MonsterHealthBar>().HealthBar = bar;
        Obj("Eyes", slime.transform).AddComponent<LookAtPlayer>();

        GameObject levelOne = Obj("LevelOne").MarkAsPrefab();
        levelOne.AddComponent<LevelOne>().enemy = slime;
        RaidMats slimeLoot = levelOne.AddComponent<RaidMats>();
        slimeLoot.raidName = "Slime Field";
        slimeLoot.Loot = new List<LootMaterialData>
        {
            new LootMaterialData { name = "gold", minLoot = 10000, maxLoot = 50000, isNecessary = true },
            new LootMaterialData { name = "angel's feather", minLoot = 1, maxLoot = 3, lootChance = 50 }
        };

        GameObject levelCuby = Obj("LevelRaidCuby").MarkAsPrefab();
        levelCuby.AddComponent<LevelRaidCuby>().boss = Boss(damage);
        RaidMats bossLoot = levelCuby.AddComponent<RaidMats>();
        bossLoot.raidName = "Cube Slime Raid";
        bossLoot.Loot = new List<LootMaterialData>
        {
            new LootMaterialData { name = "gold", minLoot = 200000, maxLoot = 400000, isNecessary = true },
            new LootMaterialData { name = "angel's feather", minLoot = 3, maxLoot = 6, isNecessary = true },
            new LootMaterialData { name = "full moon", minLoot = 1, maxLoot = 3, isNecessary = true },
            new LootMaterialData { name = "green shining soul", minLoot = 2, maxLoot = 5, isNecessary = true },
            new LootMaterialData { name = "red shining soul", minLoot = 1, maxLoot = 3, lootChance = 30 },
            new LootMaterialData { name = "dragon gem", minLoot = 1, maxLoot = 2, lootChance = 10 }
        };
        return new[] { levelOne, levelCuby };
    }

    static GameObject Boss(GameObject damage)
    {
        GameObject boss = Body(Obj("boss_cube_slime", null, "Monster").MarkAsPrefab(), "boss_cube_slime", 1f, false);
        boss.AddComponent<MonsterStats>().SetMonsterStats(5000, 0f, 10, 0, 5, 1f, 10, 0, 0);
        MonsterEngine engine = boss.AddComponent<MonsterEngine>();
        engine.DamageDisplayer = damage;
        engine.isBoss = true;

        GameObject barCanvas = Obj("BossBar", boss.transform);
        barCanvas.AddComponent<Canvas>();
        BossHealthBar bar = boss.AddComponent<BossHealthBar>();
        bar.HP0to20 = Slice("HP0to20", barCanvas.transform, 0);
        bar.HP20to40 = Slice("HP20to40", barCanvas.transform, 20);
        bar.HP40to60 = Slice("HP40to60", barCanvas.transform, 40);
        bar.HP60to80 = Slice("HP60to80", barCanvas.transform, 60);
        bar.HP80to100 = Slice("HP80to100", barCanvas.transform, 80);
        bar.textHP = Label("BossHP", barCanvas.transform);

        boss.AddComponent<RaidBossCubeSlimeSkills>().BulletTexture = Bullet("BossBullet", true);
        Obj("Eyes", boss.transform).AddComponent<LookAtPlayer>();

        GameObject part = Body(Obj("SlimePart").MarkAsPrefab(), "slime part", 0.3f, true);
        part.AddComponent<LookAtObject>().enabled = false;
        part.AddComponent<RaidBossCubeSlimeDroopedParts>();
        RaidBossCubeSlimeEngine parts = Obj("Parts", boss.transform).AddComponent<RaidBossCubeSlimeEngine>();
        parts.PartSlime = part;
        parts.BossSprites = Sprites("boss_cube_slime", "boss_cube_slime cracked", "boss_cube_slime broken", "boss_cube_slime shattered", "boss_cube_slime core");
        return boss;
    }

    /// <summary>One fifth of the boss bar, covering from min to min + 20 percent.</summary>
    static Slider Slice(string name, Transform parent, float min)
    {
        Slider slice = Obj(name, parent).AddComponent<Slider>();
        slice.minValue = min;
        slice.maxValue = min + 20;
        return slice;
    }

    static GameObject Bullet(string name, bool touchPlayer)
    {
        GameObject bullet = Body(Obj(name).MarkAsPrefab(), name, 0.1f, true);
        bullet.AddComponent<BulletSeeker>().touchPlayer = touchPlayer;
        return bullet;
    }

    /// <summary>The raid's end: a title, the loot list and a way back to the menu.</summary>
    static GameObject ResultScreen()
    {
        GameObject row = Obj("LootRow").MarkAsPrefab();
        TextFieldAccess rowFields = row.AddComponent<TextFieldAccess>();
        rowFields.quantity = Label("Quantity", row.transform);
        rowFields.image = Obj("Icon", row.transform).AddComponent<Image>();

        GameObject screen = Obj("RaidResult").MarkAsPrefab();
        screen.AddComponent<Canvas>();
        screen.AddComponent<TextFieldAccess>().title = Label("Title", screen.transform);
        FillLootList loot = screen.AddComponent<FillLootList>();
        loot.MaterialSprites = Sprites(MaterialNames);
        loot.Container = Obj("Loot", screen.transform);
        loot.LootPrefab = row;
        UI ui = screen.AddComponent<UI>();
        Button("BackToMenu", screen.transform, () => ui.ChangeScene("MainMenu"));
        return screen;
    }

    /// <summary>A sprite, a Rigidbody2D and a circle collider.</summary>
    static GameObject Body(GameObject go, string sprite, float radius, bool trigger)
    {
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        go.AddComponent<Rigidbody2D>();
        CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return go;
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
