/*
 * Checks game rules with no play involved: specialist upgrade bonuses, material bookkeeping,
 * number and rarity formatting, and the limits of the upgrade tables. Only the first test starts
 * the game, while the others work on MAIN_VAR statics or on a new DataBaseOfMaterialsForUpgrade.
 */
using System.Collections.Generic;
using System.Globalization;
using Xunit;

public class RuleTests
{
    [Fact]
    public void CalculateStatsAddsTheUpgradeBonusTable()
    {
        Play.Start();
        MAIN_VAR.GetChosenSpecialist().upgrade = 2;
        // CalculateStats must run again after the upgrade changes, because the Calc values are
        // only filled in by that call.
        MAIN_VAR.MV.CalculateStats();
        Assert.Equal((55, 10, 0), (MAIN_VAR.CalcSPBonusDamage, MAIN_VAR.CalcSPBonusHitrate, MAIN_VAR.CalcSPBonusCritChance));
        // At upgrade 2, main damage comes to 262 and hit rate to 85.
        Assert.Equal(262, MAIN_VAR.CalcMainDMG);
        Assert.Equal(85, MAIN_VAR.CalcMainHitRate);

        MAIN_VAR.GetChosenSpecialist().upgrade = 4;
        MAIN_VAR.MV.CalculateStats();
        // At upgrade 4 the damage bonus grows to 115 and a crit chance bonus of 2 appears.
        Assert.Equal((115, 10, 2), (MAIN_VAR.CalcSPBonusDamage, MAIN_VAR.CalcSPBonusHitrate, MAIN_VAR.CalcSPBonusCritChance));
    }

    [Fact]
    public void MaterialCountsNeverGoBelowZero()
    {
        // The list is replaced by a single entry of 3 gold so that every count below starts from a
        // known value.
        MAIN_VAR.MD = new List<MaterialData> { new MaterialData { name = "gold", quantity = 3 } };

        // Removing more than is held fails and leaves the count unchanged.
        Assert.False(MAIN_VAR.AddAmountOfMaterial("gold", -5));
        Assert.Equal(3, MAIN_VAR.GetAmountOfMaterial("gold"));
        Assert.True(MAIN_VAR.AddAmountOfMaterial("gold", -3));
        Assert.Equal(0, MAIN_VAR.GetAmountOfMaterial("gold"));
        // A negative change to an unknown material fails, while adding 0 succeeds and creates an
        // entry, which brings the list to two.
        Assert.False(MAIN_VAR.AddAmountOfMaterial("dragon gem", -1));
        Assert.True(MAIN_VAR.AddAmountOfMaterial("dragon gem", 0));
        Assert.Equal(2, MAIN_VAR.MD.Count);
        // An unknown material reads as 0.
        Assert.Equal(0, MAIN_VAR.GetAmountOfMaterial("full moon"));
    }

    [Fact]
    public void FriendlyAmountsAndRarityNames()
    {
        // The invariant culture fixes "," as the group separator and "." as the decimal point for
        // the checks below.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal("999,999", MAIN_VAR.GetFriendlyAmount(999999));
        // From a million up, values show two decimals and a suffix, so 1234567890 becomes "1.23b".
        Assert.Equal("2.50m", MAIN_VAR.GetFriendlyAmount(2500000));
        Assert.Equal("1.23b", MAIN_VAR.GetFriendlyAmount(1234567890));

        Assert.Equal("Casual", MAIN_VAR.GetRarityName(0));
        Assert.Equal("Godlike", MAIN_VAR.GetRarityName(10));
        // Any rarity past 10 has no name and gives an empty string.
        Assert.Equal("", MAIN_VAR.GetRarityName(11));
    }

    [Fact]
    public void UpgradeTablesEndOutsideTheirRange()
    {
        var materials = new DataBaseOfMaterialsForUpgrade();
        Assert.Equal(5, materials.GetMaterialsList(21).Count);
        Assert.Empty(materials.GetMaterialsList(22));
        Assert.Empty(materials.GetMaterialsList(0));
        // Level 21 is the last with a table, with a success chance of 0.1 and failure of 99.9,
        // while past it success is 0.
        Assert.Equal((0.1f, 99.9f), (materials.GetUpgradeChancesForUpgrade(21).success, materials.GetUpgradeChancesForUpgrade(21).failure));
        Assert.Equal((0f, 100f), (materials.GetUpgradeChancesForUpgrade(22).success, materials.GetUpgradeChancesForUpgrade(22).failure));
    }
}
