/*
 * Drives the game through the Play harness to check a raid from end to end: starting a level, wave
 * spawning, the player's movement and shots, damage rules on both sides, skills, the boss phases,
 * and the win and loss screens. Each test starts with Play.Start or Play.Raid, scripts input and
 * time through Play.Do, then checks clone-named scene objects, static MAIN_VAR values, the
 * Play.Screen text dump or the captured Play.Output log. Static MAIN_VAR fields are set before the
 * waits that read them, so the order of setup lines inside a test matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaidTests
{
    /// <summary>
    /// Clones the enemy prefab held by the running LevelOne at a point on the z = 0 plane, so it
    /// can only be used once a LevelOne(Clone) exists, as after Play.Raid("StartLevelOne").
    /// </summary>
    static GameObject Spawn(float x, float y) =>
        Object.Instantiate(Play.Find<LevelOne>("LevelOne(Clone)").enemy, new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>
    /// Matches names exactly, and clones carry the "(Clone)" suffix, so callers pass names such as
    /// "Slime(Clone)".
    /// </summary>
    static int Count(string name) => Engine.Roots().Count(g => g.name == name);

    [Fact]
    public void StartRaidBuildsTheChosenLevelAndClearsTheBoosts()
    {
        Play.Start();
        // Set to 1 before the raid starts so that the later check for 0 shows that starting the
        // raid reset it.
        MAIN_VAR.BoostSpeed = 1;
        Play.Do("wait 0.5", "click StartLevelRaidCuby", "wait 0.1");

        Assert.Equal("MainGame", SceneManager.GetActiveScene().name);
        Assert.Equal("LevelRaidCuby(Clone)", Play.Find<LevelManager>("LevelManager").GetSelectedLevel().name);
        Assert.Equal(0, MAIN_VAR.BoostSpeed);
        Vector3 boss = GameObject.Find("boss_cube_slime(Clone)").transform.position;
        // The boss must appear 5 units from the world origin, compared to three decimal places.
        Assert.Equal(5f, Vector2.Distance(boss, Vector2.zero), 3);
    }

    [Fact]
    public void WavesScaleWithDifficultyUntilTheBudgetIsSpent()
    {
        Play.Raid("StartLevelOne");
        // With difficulty 2 and MonstersSpawned 7, each wave should bring 7 × 2 = 14 slimes every
        // 3 seconds.
        MAIN_VAR.levelDifficulty = 2;
        LevelOne level = Play.Find<LevelOne>("LevelOne(Clone)");
        level.MonstersSpawned = 7;
        level.SecondsBetweenWaves = 3;
        // Shooting is turned off so no slime dies and the counts below can only grow.
        GameObject.Find("Weapon").GetComponent<Shooting>().enabled = false;

        Play.Do("wait 2.1");
        Assert.Equal(14, Count("Slime(Clone)"));
        Play.Do("wait 3");
        Assert.Equal(28, Count("Slime(Clone)"));
        Play.Do("wait 3");
        // The third wave adds only 12 (28 + 12 = 40), and the next wait adds none, so the total
        // stops at 40 and the log reports that spawning is over.
        Assert.Equal(40, Count("Slime(Clone)"));
        Play.Do("wait 3");
        Assert.Equal(40, Count("Slime(Clone)"));
        Assert.Contains("No more monsters to spawn", Play.Output.ToString());
    }

    [Fact]
    public void AShotAtTheBossTakesTheNumberItShows()
    {
        Play.Raid("StartLevelRaidCuby");
        // The 1.5 second wait gives the aimed shot time to reach the boss and leave its damage
        // number.
        Play.Do("wait 0.1", "aim boss_cube_slime(Clone)", "wait 1.5");

        MonsterStats boss = Play.Find<MonsterStats>("boss_cube_slime(Clone)");
        int shown = int.Parse(GameObject.Find("DamageNumber(Clone)").GetComponent<UnityEngine.UI.Text>().text);
        Assert.InRange(shown, 176, 670);
        // The boss starts at 5000, so its HP must equal 5000 minus the single number shown.
        Assert.Equal(5000 - shown, boss.hp);
        // The boss HP label must start with "hp/5000 (".
        Assert.Contains($"BossHP text \"{boss.hp}/5000 (", Play.Screen());
        Assert.InRange(Play.Find<Stats>("Player").curHP, 138, 142);
    }

    [Fact]
    public void PlayerMovesWithTheAxesAndFiresAtTheMouseAtItsAttackSpeed()
    {
        Play.Raid("StartLevelOne");
        MAIN_VAR.levelDifficulty = 0;
        // The mouse is placed first so the shots aim at it while the player holds the up axis for
        // 1.7 seconds.
        Play.Do("mouse 800 300", "move 0 1", "wait 1.7");

        Vector3 player = GameObject.Find("Player").transform.position;
        Assert.Equal(0f, player.x, 3);
        // A y of 3.4 over 1.7 seconds is 2 units per second, and x stays 0 because only the
        // vertical axis is held.
        Assert.InRange(player.y, 3.3f, 3.4f);
        GameObject[] bullets = Engine.Roots().Where(g => g.name == "Bullet(Clone)").ToArray();
        // Exactly two bullets in 1.7 seconds pins the fire rate at difficulty 0.
        Assert.Equal(2, bullets.Length);
        Vector2 velocity = bullets[1].GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(10f, velocity.magnitude, 3);
        // The mouse stands at (6.67, 0) in the world; the bullet flies along the line to it, as
        // aimed a frame before.
        double toMouse = System.Math.Atan2(-bullets[1].transform.position.y, 6.67);
        // A band of ±0.03 radians allows for the player having moved since the shot was aimed.
        Assert.InRange(System.Math.Atan2(velocity.y, velocity.x), toMouse - 0.03, toMouse + 0.03);
    }

    [Fact]
    public void TakenDamageFollowsDefenceCritAndLevelRules()
    {
        Play.Raid("StartLevelOne");
        GameObject slime = Spawn(8, 0);
        // The short wait lets the new clone become active before its components are read and its
        // stats overwritten.
        Play.Do("wait 0.02");
        MonsterStats stats = slime.GetComponent<MonsterStats>();
        MonsterEngine engine = slime.GetComponent<MonsterEngine>();
        stats.SetMonsterStats(1000, 0, 20, 2, 1, 1, 8, 0, 1);

        engine.TakenDamage(100, 0, 0, 0, 0, false, 0);
        // Each expected loss is written as a raw figure minus a reduction: 100 with a second
        // argument of 0 costs 77.
        Assert.Equal(1000 - (100 - 23), stats.hp);
        engine.TakenDamage(100, 5, 0, 0, 0, false, 0);
        // The same 100 with a second argument of 5 costs 102.
        Assert.Equal(923 - (122 - 20), stats.hp);
        engine.TakenDamage(300, 2, 0, 0, 0, true, 100);
        // A critical hit of 300 with a bonus of 100 costs 180.
        Assert.Equal(821 - (200 - 20), stats.hp);
        engine.TakenDamage(5, 2, 0, 0, 0, false, 0);
        // A 5-point hit still costs between 1 and 4, leaving HP from 637 to 640.
        Assert.InRange(stats.hp, 641 - 4, 641 - 1);
        Play.Do("wait 0.02");
        // About 640 of 1000 HP left scales the first child to 0.64, so that bar tracks the
        // remaining fraction.
        Assert.Equal(0.64f, slime.transform.Cast<Transform>().First().localScale.x, 2);
        // Four damage numbers, one for each hit above, are parented under LevelManager.
        Assert.Equal(4, GameObject.Find("LevelManager").transform.Cast<Transform>().Count(t => t.name == "DamageNumber(Clone)"));

        // Elemental damage adds to the hit and a defence reduction lowers the defence.
        int hp = stats.hp;
        engine.TakenDamage(100, 2, 5, 0, 10, false, 0);
        // The loss is 100 + 10 − 15 = 95.
        Assert.Equal(hp - (100 + 10 - 15), stats.hp);

        engine.TakenDamage(5000, 2, 0, 0, 0, false, 0);
        Play.Do("wait 0.02");
        // Unity's overloaded equality reports a destroyed object as null, so this shows the
        // killing hit removed the slime.
        Assert.True(slime == null);
    }

    [Fact]
    public void SlimesChaseAndStrikeThePlayer()
    {
        Play.Raid("StartLevelOne");
        // Spawned 2.5 units from the player so that it has to walk in before it can strike.
        GameObject slime = Spawn(2.5f, 0);
        Play.Do("wait 2");

        Assert.True(slime.transform.position.x < 1.2f);
        Stats player = Play.Find<Stats>("Player");
        // 150 − 142 = 8 is the damage from the slime's strike within the two seconds.
        Assert.Equal(142, player.curHP);
        Assert.Contains("HPText text \"142/150\"", Play.Screen());
        Assert.Contains("HP slider 142/150", Play.Screen());
    }

    [Fact]
    public void PlayerStatsTakeDamageThroughDefenceAndResistanceWithAFloor()
    {
        Play.Raid("StartLevelOne");
        Stats player = Play.Find<Stats>("Player");
        // A magic defence of 4 with a 10-point magic hit plus 20 water damage should cost 23.
        MAIN_VAR.CalcDefMagic = 4;
        player.TakeDamage(10, "Magic", 20, "Water");
        Assert.Equal(150 - 23, player.curHP);
        // The hit tints the sprite red, and the later wait checks that it turns back to white.
        Assert.Equal("red", player.GetComponent<SpriteRenderer>().color.ToString());

        MAIN_VAR.CalcResFire = 150;
        player.TakeDamage(10, "Ranged", 20, "Fire");
        // With fire resistance 150, a 10-point hit plus 20 fire damage costs only 10.
        Assert.Equal(127 - 10, player.curHP);

        MAIN_VAR.CalcDefMelee = 50;
        player.TakeDamage(10, "Melee", 0, "Light");
        // A melee defence of 50 against a 10-point hit still costs between 1 and 4, which is the
        // floor named in the test.
        Assert.InRange(player.curHP, 117 - 4, 117 - 1);
        Play.Do("wait 0.6");
        Assert.Equal("white", player.GetComponent<SpriteRenderer>().color.ToString());
    }

    [Fact]
    public void CalculateDamageAddsTheCritBonus()
    {
        Play.Start();
        // Setting CalcSoftChance to 0 fixes the value used by both calls below.
        MAIN_VAR.CalcSoftChance = 0;

        CalculatedDamageData crit = MAIN_VAR.CalculateDamage(1, 0, 100, 0);
        Assert.True(crit.isCrit);
        // With 100 as the third argument the roll is a crit, with a fixed crit bonus of 269 and
        // ranged damage and elemental damage.
        Assert.Equal(269, crit.critDamage);
        Assert.InRange(crit.damage, 428, 523);
        Assert.InRange(crit.eleDamage, 41, 50);

        // With −100 as the third argument there is no crit, so the crit bonus is 0.
        CalculatedDamageData plain = MAIN_VAR.CalculateDamage(2, 10, -100, 0);
        Assert.False(plain.isCrit);
        Assert.Equal(0, plain.critDamage);
        Assert.InRange(plain.damage, 390, 478);
    }

    [Fact]
    public void EachSkillStartsItsCooldownOnTheSkillBar()
    {
        Play.Raid("StartLevelOne");
        MAIN_VAR.levelDifficulty = 0;
        // Shortening skill three to 2 seconds lets the test see its effect end within the waits
        // below.
        Play.Find<RangerSkillThree>("Weapon").SkillDuration = 2;
        Play.Do("wait 1", "press 1", "wait 0.1");
        Assert.Contains("SkillOne image skill one gray", Play.Screen());
        // 4.9 seconds are left 0.1 seconds after pressing, which means a 5 second cooldown.
        Assert.Contains("skillTxtOne text \"4.9\"", Play.Screen());
        Play.Do("wait 0.9");
        // A bullet fired while skill one is active is scaled to 0.7.
        Assert.Equal(0.7f, Engine.Roots().Last(g => g.name == "Bullet(Clone)").transform.localScale.x, 3);

        // Moving the mouse to x = 0 aims the weapon to the left, where angles lie near ±π.
        Play.Do("mouse 0 300", "wait 0.1");
        int bullets = Count("Bullet(Clone)");
        Play.Do("press 2", "wait 0.4");
        Assert.Equal(bullets + 4, Count("Bullet(Clone)"));
        // Aimed to the left, the volley spreads no more than to the right.
        float aim = Play.Find<LookAtMouse>("Aim").AngleRad;
        Assert.All(Engine.Roots().Where(g => g.name == "Bullet(Clone)").TakeLast(4), bullet =>
        {
            Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity;
            // IEEERemainder wraps the angle gap into −π to π, so bullets on either side of the ±π
            // seam still measure as close to the aim.
            double off = System.Math.IEEERemainder(System.Math.Atan2(velocity.y, velocity.x) - aim, 2 * System.Math.PI);
            Assert.InRange(System.Math.Abs(off), 0, 0.27);
        });
        Assert.Contains("SkillTwo image skill two gray", Play.Screen());

        Play.Do("press 3", "wait 0.9");
        Assert.Contains("skillTxtThree text \"29\"", Play.Screen());
        // While skill three is active, speed and attack speed rise to 3 and 90.
        Assert.Equal((3f, 90f), (MAIN_VAR.CalcSpeed, MAIN_VAR.CalcAttackSpeed));
        Play.Do("wait 2");
        // After 2.9 seconds, past the 2 second duration, they return to 2 and 75.
        Assert.Equal((2f, 75f), (MAIN_VAR.CalcSpeed, MAIN_VAR.CalcAttackSpeed));
    }

    [Fact]
    public void BossThrowsPartsBelowEightyPercentThatComeBackAndHealIt()
    {
        Play.Raid("StartLevelRaidCuby");
        Play.Do("wait 0.1");
        // The boss's own skills and the player's shooting are turned off so that only the HP
        // threshold drives what follows.
        Play.Find<RaidBossCubeSlimeSkills>("boss_cube_slime(Clone)").enabled = false;
        GameObject.Find("Weapon").GetComponent<Shooting>().enabled = false;
        MonsterStats boss = Play.Find<MonsterStats>("boss_cube_slime(Clone)");
        // 3900 of 5000 is 78 %, just under the 80 % threshold.
        boss.hp = 3900;

        Play.Do("wait 0.1");
        Assert.Equal(5, Count("SlimePart(Clone)"));
        Assert.Contains("boss_cube_slime(Clone) ", Play.Screen());
        Assert.Contains("sprite boss_cube_slime cracked", Play.Screen());
        // 3900 / 5000 × 100 = 78 shows on the slider for the 60 to 80 band, and the 80 to 100 bar
        // is gone.
        Assert.Contains("HP60to80 slider 78/80", Play.Screen());
        Assert.DoesNotContain("HP80to100", Play.Screen());

        Play.Do("wait 1.1");
        // About 1.2 seconds after being thrown, a part starts turning toward its target.
        Assert.True(Play.Find<LookAtObject>("SlimePart(Clone)").enabled);
        Play.Do("wait 18");
        Assert.Equal(0, Count("SlimePart(Clone)"));
        // After 18 more seconds every part has returned and the boss is back at full 5000.
        Assert.Equal(5000, boss.hp);
    }

    [Fact]
    public void PlayerDeathFailsTheRaid()
    {
        Play.Raid("StartLevelOne");
        // With only 5 HP, one strike from a slime placed 1.5 units away ends the raid within a
        // second.
        Play.Find<Stats>("Player").curHP = 5;
        Spawn(1.5f, 0);
        Play.Do("wait 1");

        Assert.Contains("Title text \"You failed Slime Field!\"", Play.Screen());
        Assert.Equal(0, Count("Slime(Clone)"));
        // A missing object converts to false, so this checks that the HUD was destroyed.
        Assert.False(GameObject.Find("HUD"));
    }

    [Fact]
    public void BossDeathWinsTheRaidListsTheLootAndAddsIt()
    {
        Play.Raid("StartLevelRaidCuby");
        Play.Do("wait 0.1", "aim boss_cube_slime(Clone)");
        // With 1 HP left, the first aimed shot kills the boss.
        Play.Find<MonsterStats>("boss_cube_slime(Clone)").hp = 1;
        Play.Do("wait 2.5");

        string screen = Play.Screen();
        Assert.Contains("Title text \"Cube Slime Raid was finished successfully!\"", screen);
        int gold = MAIN_VAR.GetAmountOfMaterial("gold");
        Assert.InRange(gold, 200000, 399999);
        // The loot list shows the gold in the same friendly format that GetFriendlyAmount
        // produces.
        Assert.Contains($"Quantity text \"{MAIN_VAR.GetFriendlyAmount(gold)}\"", screen);
        Assert.Contains("Icon image green shining soul", screen);
        Assert.InRange(MAIN_VAR.GetAmountOfMaterial("green shining soul"), 2, 4);

        // The five second wait after leaving gives the save file time to be written with the new
        // loot.
        Play.Do("click BackToMenu", "wait 5");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains("green shining soul", System.IO.File.ReadAllText(Play.SaveFile));
    }
}
