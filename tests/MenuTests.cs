/*
 * Drives the game through Play, where each test starts a new run, optionally over a seeded save,
 * sends text commands such as waits and clicks, and then checks the printed screen, the active
 * scene or values read from MAIN_VAR. The tests go from the main menu and weapon list to the
 * specialist scene and its upgrade screen, ending with a refused upgrade and a spent, randomly
 * rolled one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuShowsTheSeededBowAndRangerStats()
    {
        Play.Start();
        Play.Do("wait 1");

        string screen = Play.Screen();
        Assert.Contains("\"Hitpoints: 150\"", screen);
        Assert.Contains("\"Casual Test Bow +0 | 186 - 227 , hit rate: 75 | 15% to deal 130% critical damage\"", screen);
        Assert.Contains("\"Elemental damage: 20\"", screen);
        Assert.Contains("\"8% to deal 30% soft damage\"", screen);
        Assert.Contains("UIResWater text \"13%\"", screen);
        Assert.Contains("UISPFullName text \"Ranger +0\"", screen);
    }

    [Fact]
    public void WeaponListListsEveryOwnedWeapon()
    {
        Play.Start();
        Play.Do("wait 0.5", "click ShowWeapons");

        string screen = Play.Screen();
        Assert.Contains("WeaponRow(Clone) text \"Test Bow\"", screen);
        Assert.Contains("WeaponRow(Clone) text \"Test Dagger\"", screen);
    }

    [Fact]
    public void SpecialistScreenOpensByNameAndGoesBackByIndex()
    {
        Play.Start();
        Play.Do("wait 0.5", "click OpenSpecialist", "wait 0.5");
        Assert.Equal("Specialist", SceneManager.GetActiveScene().name);
        Assert.Contains("UISPFullName text \"Ranger +0\"", Play.Screen());
        Assert.Contains("UISPResWater text \"13 | (+0)\"", Play.Screen());

        Play.Do("click Back");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Each child row of the object named Materials, read through its TextFieldAccess component in
    /// child order; a row without one gives null.
    /// </summary>
    static TextFieldAccess[] Needs() => GameObject.Find("Materials").transform.Cast<Transform>().Select(row => row.GetComponent<TextFieldAccess>()).ToArray();

    [Fact]
    public void UpgradeScreenShowsNeedAgainstHaveAndTheChances()
    {
        Play.Start(Play.SaveWith(0, ("gold", 250000), ("angel's feather", 1)));
        Play.Do("wait 0.5", "click OpenSpecialist", "wait 0.5");

        TextFieldAccess gold = Needs().Single(n => n.image.sprite.name == "gold");
        // 250,000 gold held against 200,000 needed shows green, while 1 feather against 3 needed
        // shows red.
        Assert.Equal(("200,000", "250,000", "green"), (gold.need.text, gold.have.text, gold.have.color.ToString()));
        TextFieldAccess feather = Needs().Single(n => n.image.sprite.name == "angel's feather");
        Assert.Equal(("3", "1", "red"), (feather.need.text, feather.have.text, feather.have.color.ToString()));
        Assert.Equal(4, Needs().Length);
        Assert.Contains("UpChances text \"Success: 80% | Failure: 20%\"", Play.Screen());
    }

    [Fact]
    public void UpgradeIsRefusedWhileAMaterialIsShort()
    {
        // Exactly one green shining soul short, since the next test adds a second soul and the
        // upgrade then spends all four materials down to zero.
        Play.Start(Play.SaveWith(0, ("gold", 200000), ("angel's feather", 3), ("full moon", 1), ("green shining soul", 1)));
        Play.Do("wait 0.5", "click OpenSpecialist", "wait 0.5", "click Upgrade");

        Assert.Equal(0, MAIN_VAR.GetChosenSpecialist().upgrade);
        Assert.Equal(200000, MAIN_VAR.GetAmountOfMaterial("gold"));
        Assert.DoesNotContain("(locked)", Play.Screen());
    }

    [Fact]
    public void UpgradeSpendsTheMaterialsRollsAndLocksTheButtonThroughTheFlashing()
    {
        Play.Start(Play.SaveWith(0, ("gold", 200000), ("angel's feather", 3), ("full moon", 1), ("green shining soul", 2)));
        Play.Do("wait 0.5", "click OpenSpecialist", "wait 0.5", "click Upgrade");

        Assert.Equal(0, MAIN_VAR.GetAmountOfMaterial("gold") + MAIN_VAR.GetAmountOfMaterial("angel's feather")
            + MAIN_VAR.GetAmountOfMaterial("full moon") + MAIN_VAR.GetAmountOfMaterial("green shining soul"));
        // The button prints as locked right after the click, so a second click finds nothing to
        // press and reports that in the captured output.
        Assert.Contains("Upgrade image none white (locked)", Play.Screen());
        Play.Do("click Upgrade");
        Assert.Contains("no button to click: Upgrade", Play.Output.ToString());
        // The roll is random, so the test reads which way it went and checks the matching result:
        // a green panel and a 75% chance after success, a red panel and the unchanged 80% after
        // failure.
        bool upgraded = MAIN_VAR.GetChosenSpecialist().upgrade == 1;
        Assert.Equal(upgraded ? "green" : "red", GameObject.Find("UpgradePanel").GetComponent<UnityEngine.UI.Image>().color.ToString());
        Assert.Contains(upgraded ? "Success: 75%" : "Success: 80%", Play.Screen());

        // After two seconds the flashing is over and the button unlocks; main damage is then 237
        // with the upgrade or stays 207 without it.
        Play.Do("wait 2");
        Assert.DoesNotContain("(locked)", Play.Screen());
        Assert.Equal(upgraded ? 237 : 207, MAIN_VAR.CalcMainDMG);
    }
}
