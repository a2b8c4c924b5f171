/*
 * Holds the upgrade cost and odds tables for a specialist, keyed by the target level (current
 * upgrade plus one). GetMaterialsList returns the materials and quantities that one attempt
 * consumes. GetUpgradeChancesForUpgrade returns the percentage odds of that attempt. Both switch
 * on the same level numbers 1 to 21; outside that range they return an empty list and zero-success
 * odds. The material panel and the upgrade button call these methods afresh on each use, so the
 * tables carry no state between calls.
 */
using System.Collections.Generic;
using UnityEngine;


#region DataClasses
/// <summary>
/// Percentage odds for one upgrade attempt. Each entry built in this file has success and failure
/// summing to 100, e.g. 1.5 and 98.5 for level 15.
/// </summary>
public class UpgradeChances
{
    /// <summary>
    /// Compared by the upgrade button against a roll from 0 to 100, so 80 means roughly four
    /// attempts in five succeed.
    /// </summary>
    public float success;
    public float failure;
    public float damaged;
}
#endregion
/// <summary>
/// Keeps no fields, and each answer depends only on the level passed in, so it can be queried any
/// number of times in any order.
/// </summary>
public class DataBaseOfMaterialsForUpgrade : MonoBehaviour
{
    /// <summary>
    /// Builds all seven candidate materials with quantity 0, sets quantities for the ones this
    /// level needs, and adds only those to the result. The objects are new on every call, so a
    /// caller may change the returned quantities without affecting later results. The name strings
    /// are the keys matched against the player's stock in MAIN_VAR and against sprite names in
    /// FillMaterialsHolder, so renaming one here breaks both lookups.
    /// </summary>
    public List<MaterialData> GetMaterialsList(int upgradeLevel)
    {
        MaterialData matFeather = new MaterialData { name = "angel's feather", quantity = 0 };
        MaterialData matGold = new MaterialData { name = "gold", quantity = 0 };
        MaterialData matMoon = new MaterialData { name = "full moon", quantity = 0 };
        MaterialData matGreen = new MaterialData { name = "green shining soul", quantity = 0 };
        MaterialData matRed = new MaterialData { name = "red shining soul", quantity = 0 };
        MaterialData matBlue = new MaterialData { name = "blue shining soul", quantity = 0 };
        MaterialData matDragon = new MaterialData { name = "dragon gem", quantity = 0 };
        // Entries are always added in the order gold, feather, moon, then the tier's soul or gem,
        // and the panel shows them in that order.
        List<MaterialData> result = new List<MaterialData>();

        switch (upgradeLevel)
        {
            // Levels 1 to 5 cost a flat 200000 gold plus green souls, with feather, moon and soul
            // counts growing each level. For example, an unupgraded specialist (upgrade 0) asks
            // for level 1: 200000 gold, 3 feathers, 1 full moon and 2 green souls.
            case 1: // + 0 to + 1
                matFeather.quantity = 3;
                matGold.quantity = 200000;
                matMoon.quantity = 1;
                matGreen.quantity = 2;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matGreen);
                return result;

            case 2: // + 1 to + 2
                matFeather.quantity = 5;
                matGold.quantity = 200000;
                matMoon.quantity = 3;
                matGreen.quantity = 4;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matGreen);
                return result;


            case 3: // + 2 to + 3
                matFeather.quantity = 8;
                matGold.quantity = 200000;
                matMoon.quantity = 5;
                matGreen.quantity = 6;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matGreen);
                return result;

            case 4: // + 3 to + 4
                matFeather.quantity = 10;
                matGold.quantity = 200000;
                matMoon.quantity = 7;
                matGreen.quantity = 8;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matGreen);
                return result;

            // Worked example: a specialist at +4 looks up level 5 and needs 200000 gold, 15
            // feathers, 10 full moons and 10 green souls. This is the last level that uses green
            // souls.
            case 5: // + 4 to + 5
                matFeather.quantity = 15;
                matGold.quantity = 200000;
                matMoon.quantity = 10;
                matGreen.quantity = 10;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matGreen);
                return result;
            // Levels 6 to 10 switch the fourth entry to red souls (1 up to 5) and raise gold to
            // 500000. Moons climb by 2 per level from 12.
            case 6: // + 5 to + 6
                matFeather.quantity = 20;
                matGold.quantity = 500000;
                matMoon.quantity = 12;
                matRed.quantity = 1;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matRed);
                return result;
            case 7: // + 6 to + 7
                matFeather.quantity = 25;
                matGold.quantity = 500000;
                matMoon.quantity = 14;
                matRed.quantity = 2;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matRed);
                return result;
            case 8: // + 7 to + 8
                matFeather.quantity = 30;
                matGold.quantity = 500000;
                matMoon.quantity = 16;
                matRed.quantity = 3;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matRed);
                return result;
            case 9:// + 8 to + 9
                matFeather.quantity = 35;
                matGold.quantity = 500000;
                matMoon.quantity = 18;
                matRed.quantity = 4;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matRed);
                return result;
            case 10: // + 9 to + 10
                matFeather.quantity = 40;
                matGold.quantity = 500000;
                matMoon.quantity = 20;
                matRed.quantity = 5;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matRed);
                return result;
            // Levels 11 to 15 use blue souls (1 up to 5) and 1000000 gold, while feathers rise by
            // 5 per level and then by 10 at level 15.
            case 11: // + 10 to + 11
                matFeather.quantity = 45;
                matGold.quantity = 1000000;
                matMoon.quantity = 22;
                matBlue.quantity = 1;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matBlue);
                return result;
            case 12: // + 11 to + 12
                matFeather.quantity = 50;
                matGold.quantity = 1000000;
                matMoon.quantity = 24;
                matBlue.quantity = 2;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matBlue);
                return result;
            case 13: // + 12 to + 13
                matFeather.quantity = 55;
                matGold.quantity = 1000000;
                matMoon.quantity = 26;
                matBlue.quantity = 3;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matBlue);
                return result;
            case 14: // + 13 to + 14
                matFeather.quantity = 60;
                matGold.quantity = 1000000;
                matMoon.quantity = 28;
                matBlue.quantity = 4;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matBlue);
                return result;
            case 15: // + 14 to + 15
                matFeather.quantity = 70;
                matGold.quantity = 1000000;
                matMoon.quantity = 30;
                matBlue.quantity = 5;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matBlue);
                return result;
            // Levels 16 to 20 swap in dragon gems, 2 more per level. Gold rises by 250000 per
            // level, from 1250000 to 2250000, and feathers by 10 per level.
            case 16: // + 15 to + 16
                matFeather.quantity = 80;
                matGold.quantity = 1250000;
                matMoon.quantity = 32;
                matDragon.quantity = 2;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matDragon);
                return result;
            case 17: // + 16 to + 17
                matFeather.quantity = 90;
                matGold.quantity = 1500000;
                matMoon.quantity = 34;
                matDragon.quantity = 4;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matDragon);
                return result;
            case 18: // + 17 to + 18
                matFeather.quantity = 100;
                matGold.quantity = 1750000;
                matMoon.quantity = 36;
                matDragon.quantity = 6;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matDragon);
                return result;
            case 19: // + 18 to + 19
                matFeather.quantity = 110;
                matGold.quantity = 2000000;
                matMoon.quantity = 38;
                matDragon.quantity = 8;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matDragon);
                return result;
            case 20: // + 19 to + 20
                matFeather.quantity = 120;
                matGold.quantity = 2250000;
                matMoon.quantity = 40;
                matDragon.quantity = 10;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matDragon);
                return result;
            // The final level is the only one with five entries, needing blue souls and dragon
            // gems at once. Callers must not assume the list always has four items.
            case 21: // +20 to + 21
                matFeather.quantity = 200;
                matGold.quantity = 10000000;
                matMoon.quantity = 50;
                matBlue.quantity = 50;
                matDragon.quantity = 20;
                result.Add(matGold);
                result.Add(matFeather);
                result.Add(matMoon);
                result.Add(matBlue);
                result.Add(matDragon);
                return result;
        }

        // Any level with no case, such as 0, a negative value or 22 and above, reaches here and
        // returns an empty list. Callers that loop over the list then do nothing for that level.
        return result;
    }

    /// <summary>
    /// Returns a new object per call, with success falling as the level rises: 80 at level 1, 10 at
    /// level 11 and 0.1 at level 21. Values are percentages, not fractions of 1.
    /// </summary>
    public UpgradeChances GetUpgradeChancesForUpgrade(int upgradeLevel)
    {
        switch (upgradeLevel)
        {
            case 1: // + 0 to + 1
                return new UpgradeChances { success = 80, failure = 20 };
            case 2: // + 1 to + 2
                return new UpgradeChances { success = 75, failure = 25 };
            case 3: // + 2 to + 3
                return new UpgradeChances { success = 70, failure = 30 };
            case 4: // + 3 to + 4
                return new UpgradeChances { success = 60, failure = 40 };
            case 5: // + 4 to + 5
                return new UpgradeChances { success = 50, failure = 50 };
            case 6: // + 5 to + 6
                return new UpgradeChances { success = 40, failure = 60 };
            case 7: // + 6 to + 7
                return new UpgradeChances { success = 35, failure = 65 };
            case 8: // + 7 to + 8
                return new UpgradeChances { success = 30, failure = 70 };
            case 9: // + 8 to + 9
                return new UpgradeChances { success = 25, failure = 75 };
            case 10: // + 9 to + 10
                return new UpgradeChances { success = 20, failure = 80 };
            case 11: // + 10 to + 11
                return new UpgradeChances { success = 10, failure = 90 };
            case 12: // + 11 to + 12
                return new UpgradeChances { success = 7, failure = 93 };
            case 13: // + 12 to + 13
                return new UpgradeChances { success = 5, failure = 95 };
            case 14: // + 13 to + 14
                return new UpgradeChances { success = 3, failure = 97 };
            case 15: // + 14 to + 15
                // From here success drops below 2 percent, so float literals carry the fractional
                // odds. With 1.5 success, any roll above 1.5 out of 100 fails.
                return new UpgradeChances { success = 1.5f, failure = 98.5f };
            case 16: // + 15 to + 16
                return new UpgradeChances { success = 1.2f, failure = 98.8f };
            case 17: // + 16 to + 17
                return new UpgradeChances { success = 1, failure = 99 };
            case 18: // + 17 to + 18
                return new UpgradeChances { success = 0.8f, failure = 99.2f };
            case 19: // + 18 to + 19
                return new UpgradeChances { success = 0.6f, failure = 99.4f };
            case 20: // + 19 to + 20
                return new UpgradeChances { success = 0.4f, failure = 99.6f };
            case 21: // + 20 to + 21
                return new UpgradeChances { success = 0.1f, failure = 99.9f };
            // Levels outside 1 to 21 get zero success and full failure, matching the empty cost
            // list for the same levels.
            default:
                return new UpgradeChances { success = 0, failure = 100 };
        }
    }
}
