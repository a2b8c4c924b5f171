/*
 * Holds all player state in static fields: owned weapons, specialists and materials, the chosen
 * loadout and the derived combat stats. On Start it loads the save through SaveController,
 * rebuilds the lists from '+'-joined JSON strings and seeds a starter bow, dagger and specialist
 * if they are empty. After that it saves every 5 seconds and recalculates stats every 0.3 seconds.
 * CalculateStats reads the chosen weapons, their WeaponDict entries and the chosen specialist and
 * writes the Calc fields, which CalculateDamage then rolls against. Static helpers handle material
 * counts, rarity names, amount formatting and level multipliers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Result of one CalculateDamage roll. damage and eleDamage are the final truncated amounts,
/// critDamage is the crit bonus alone before the ±10% spread, and defDown and resisDown are always
/// set to 0 there.
/// </summary>
public class CalculatedDamageData
{
    public int damage;
    public int eleDamage;
    public int resisDown;
    public int defDown;
    public int weaponLevel;
    public int critDamage;
    public bool isCrit;
}

/// <summary>
/// Record passed to SaveController. Each list is held as one string of JSON objects, each followed
/// by '+', which the load path splits apart again.
/// </summary>
[System.Serializable]
public class SaveData
{
    public string sdJsonWeapon;
    public string sdJsonSpecialist;
    public string sdJsonMaterials;
    public int curExp;
    public int level;
}

/// <summary>
/// One weapon the player owns. id is matched against ChosenMainWeaponId or ChosenSecondWeaponId,
/// dictId links to WeaponDictionary.ID, and critChance and critDamage are percentages used by
/// CalculateDamage.
/// </summary>
[System.Serializable]
public class WeaponData
{
    public int id;
    public int dictId;
    public int reqLevel;
    public int dmg;
    public int critChance;
    public int critDamage;
    public int hitRate;
    public int upgradeLevel;
    public int rarityLevel;
    public string type;
    public string name;
    public int shellCritChance;
    public int shellEnhancedDamage;
    public int shellPercentToDamage;
}

/// <summary>
/// One specialist the player owns, found through ChosenSpecialistId. upgrade drives the bonus table
/// in CalculateStats, and each res value is summed with its matching P value to give a resistance.
/// </summary>
[System.Serializable]
public class SpecialistData
{
    public int id;
    public int jobLevel;
    public int jobExp;
    public int perfection;
    public int upgrade;
    public int SLDamage;
    public int SLDefence;
    public int SLElement;
    public int SLEnergy;
    public int PDamage;
    public int PDefence;
    public int PElement;
    public int PEnergy;
    public int PFire;
    public int PWater;
    public int PLight;
    public int PShadow;
    public int resFire;
    public int resWater;
    public int resLight;
    public int resShadow;
    public string name;
    public string fairyElement;
}

/// <summary>
/// Per-type weapon data set in the inspector list WeaponDict and looked up by ID. SoftChance,
/// SoftDamage and ElementDamage feed CalculateStats.
/// </summary>
[System.Serializable]
public class WeaponDictionary
{
    public int ID;
    public int LevelReq;
    public int BaseDmg;
    public Sprite icon;
    public int HitRate;
    public int ResDrain;
    public int ElementDamage;
    public int SoftChance;
    public int SoftDamage;
    public string Name;
    public string Type;
}

/// <summary>
/// A stack of one material, keyed by exact name. AddAmountOfMaterial never lets quantity go below
/// zero.
/// </summary>
[System.Serializable]
public class MaterialData
{
    public string name;
    public int quantity;
}

/// <summary>
/// One row of a raid loot table. isNecessary forces the drop; otherwise lootChance is a percent,
/// and minLoot and maxLoot bound the amount rolled when a raid ends.
/// </summary>
[System.Serializable]
public class LootMaterialData
{
    public string name;
    public int minLoot;
    public int maxLoot;
    public bool isNecessary;
    public float lootChance;
}

public class MAIN_VAR : MonoBehaviour
{
    public static MAIN_VAR MV;
    /// <summary>
    /// This is an instance field, so CalculateStats only sees the entries of the component it runs
    /// on.
    /// </summary>
    [SerializeField] public List<WeaponDictionary> WeaponDict;
    private static SaveData sd = null;
    private static SaveController sc = null;
    /// <summary>
    /// Last loaded or built '+'-joined JSON for each list. Each one is empty until a save is loaded
    /// or written.
    /// </summary>
    private static string jsonWeapon = "";
    private static string jsonSpecialist = "";
    private static string jsonMaterials = "";
    /// <summary>
    /// Live lists that the game edits. Save turns them into JSON, and the load path replaces them
    /// with new list objects.
    /// </summary>
    public static List<WeaponData> wd = new List<WeaponData>();
    public static List<SpecialistData> SD = new List<SpecialistData>();
    public static List<MaterialData> MD = new List<MaterialData>();
    /// <summary>
    /// The default ids 1, 2 and 1 match the weapons and specialist seeded when the save is empty.
    /// </summary>
    public static int ChosenMainWeaponId = 1;
    public static int ChosenSecondWeaponId = 2;
    public static int ChosenSpecialistId = 1;
    /// <summary>
    /// levelDifficulty scales monster counts in LevelOne, and levelType must equal the name of a
    /// prefab in LevelManager.LevelsList.
    /// </summary>
    public static int levelDifficulty = 1;
    public static string levelType = "LevelOne";

    /// <summary>
    /// Fixed starting values that CalculateStats adds to the weapon, level and specialist figures.
    /// </summary>
    public static int baseHP  = 150;
    public static int baseMP = 70 ;
    public static int baseMainDMG = 5 ;
    public static int baseSecDMG = 5 ;
    public static int baseDefMelee = 5 ;
    public static int baseDefRanged = 5 ;
    public static int baseDefMagic = 7 ;
    public static int baseDodge = 5 ;
    public static int baseMainHitRate = 5 ;
    public static int baseSecHitRate = 5 ;
    public static float baseSpeed = 2 ;
    public static float baseAttackSpeed = 1 ;

    /// <summary>
    /// Outputs of CalculateStats. Each run resets them to zero and rebuilds them from the chosen
    /// loadout.
    /// </summary>
    public static int CalcMaxHP = 0;
    public static int CalcMaxMP = 0;
    public static int CalcMainDMG = 0;
    public static int CalcMainDMGMin = 0;
    public static int CalcMainDMGMax = 0;
    public static int CalcMainCritChance = 0;
    public static int CalcMainCritDmg = 0;
    public static int CalcMainHitRate = 0;
    public static int CalcSecDMG = 0;
    public static int CalcSecDMGMin = 0;
    public static int CalcSecDMGMax = 0;
    public static int CalcSecCritChance = 0;
    public static int CalcSecCritDmg = 0;
    public static int CalcSecHitRate = 0;
    public static int CalcDefMelee = 0;
    public static int CalcDefRanged = 0;
    public static int CalcDefMagic = 0;
    public static int CalcDodge = 0;


    public static int CalcSoftChance = 0;
    public static int CalcSoftDamage = 0;
    public static int CalcElementalDamage = 0;

    public static int CalcSLDmg = 0;
    public static int CalcSLDef = 0;
    public static int CalcSLEle = 0;
    public static int CalcSLEnergy = 0;

    public static int CalcSPBonusDamage = 0;
    public static int CalcSPBonusCritChance = 0;
    public static int CalcSPBonusCritDamage = 0;
    public static int CalcSPBonusDef = 0;
    public static int CalcSPBonusAllres= 0;
    public static int CalcSPBonusHitrate = 0;
    public static int CalcSPBonusHP = 0;
    public static int CalcSPBonusMP = 0;
    public static int CalcSPBonusDodge = 0;
    public static int CalcSPBonusElement = 0;

    public static int CalcSPResFire = 0;
    public static int CalcSPResWater = 0;
    public static int CalcSPResLight = 0;
    public static int CalcSPResShadow = 0;
    
    public static int CalcResFire = 0;
    public static int CalcResWater = 0;
    public static int CalcResLight = 0;
    public static int CalcResShadow = 0;

    /// <summary>
    /// CalcSpeed is rebuilt as baseSpeed plus BoostSpeed on each run. LevelManager clears both
    /// boosts when a level starts.
    /// </summary>
    public static float CalcSpeed = 1f;
    public static float BoostSpeed = 0;

    public static float CalcAttackSpeed = 1f;
    public static float BoostAttackSpeed = 0;

    public static int curExp = 0;
    public static int maxExp = 100;
    public static int level = 1;
    public static int jobExpMax = 100;
    public static string SpName = "";

    // Start is called before the first frame update
    void Start()
    {
        // The load fills the lists before the repeating calls begin. Save first fires at 5 seconds
        // and then every 5, and stats are recalculated every 0.3 seconds from 0.1 seconds in. Both
        // are invoked by method name, so renaming either method stops the call.
        InitialLoadSavingSystem();
        InvokeRepeating("Save", 5, 5);
        InvokeRepeating("CalculateStats",0.1f,0.3f);
    }

    private void InitialLoadSavingSystem()
    {
        // Needs a SaveController on the same object. A null result from LoadGame is treated as no
        // save, and a new SaveData is built from the still-empty JSON strings.
        sc = GetComponent<SaveController>();
        sd = sc.LoadGame();
        if (sd == null)
        {
            sd = new SaveData
            {
                sdJsonWeapon = jsonWeapon,
                sdJsonSpecialist = jsonSpecialist,
                sdJsonMaterials = jsonMaterials
            };
            Debug.Log("NEW DATA CREATED");
        }
        else
        {
            jsonWeapon = sd.sdJsonWeapon;
            jsonSpecialist = sd.sdJsonSpecialist;
            jsonMaterials = sd.sdJsonMaterials;
            Debug.Log("LOADED SAVED DATA");
        }

        sc.SaveGame(sd);
        // LoadScene takes effect at the end of the frame, so the rest of this method still runs
        // first.
        SceneManager.LoadScene("MainMenu");

        // Splitting an empty string gives one empty piece, so a new save yields empty lists, which
        // triggers the seeding below.
        makeWeaponListFromWeaponJson();
        makeSpecialistListFromSpecialistJson();
        makeMaterialsListFromMaterialJson();

        // Seeds weapons with ids 1 and 2 so the default chosen ids resolve. No materials are
        // seeded.
        if (wd.Count == 0)
        {
            wd.Add(new WeaponData
                { id = 1, dictId = 1, critChance = 15, critDamage = 130, dmg = 200, hitRate = 70, name = "Test Bow", rarityLevel = 0, upgradeLevel = 0, reqLevel = 1, type = "Bow" }
            );
            wd.Add(new WeaponData
                { id = 2, dictId = 2, critChance = 15, critDamage = 150, dmg = 8, hitRate = 70, name = "Test Dagger", rarityLevel = 0, upgradeLevel = 0, reqLevel = 1, type = "Dagger" }
            );
        }

        if (SD.Count == 0)
        {
            SD.Add(new SpecialistData
                {
                    id = 1, jobLevel = 1, fairyElement = "Water", jobExp = 0, name = "Ranger", perfection = 0, PDamage = 0, PDefence = 0, PElement = 0,
                    PEnergy = 0, resFire = 3, resWater = 13, resLight = 7, resShadow = 5, upgrade = 0, PFire = 0, PWater = 0, PLight = 0, PShadow = 0, SLDamage = 0, SLDefence = 0, SLElement = 0, SLEnergy = 0 
                }
            );
        }

        // Must follow the list rebuild, because CalculateStats looks up the chosen weapons and
        // specialist in those lists.
        CalculateStats();
    }

    /// <summary>
    /// Each weapon becomes one JsonUtility object followed by '+', so two weapons give
    /// "{...}+{...}+".
    /// </summary>
    void makeWeaponJsonFromWeaponList()
    {
        jsonWeapon = "";
        foreach (WeaponData weapon in wd)
        {
            jsonWeapon = jsonWeapon + JsonUtility.ToJson(weapon) + "+";
        }
    }

    /// <summary>
    /// Replaces wd with a new list. The trailing '+' leaves an empty last piece, and break stops
    /// reading at the first empty piece.
    /// </summary>
    void makeWeaponListFromWeaponJson()
    {
        wd = new List<WeaponData>();
        string[] weaponArray = jsonWeapon.Split('+');
        foreach (string weapon in weaponArray)
        {
            if (weapon == "")
                break;
            wd.Add(JsonUtility.FromJson<WeaponData>(weapon));
        }
    }

    void makeSpecialistJsonFromSpecialistList()
    {
        jsonSpecialist = "";
        foreach (SpecialistData specialist in SD)
        {
            jsonSpecialist = jsonSpecialist + JsonUtility.ToJson(specialist) + "+";
        }
    }

    /// <summary>
    /// Uses the same '+' format as the weapon list. SD is replaced rather than appended to.
    /// </summary>
    void makeSpecialistListFromSpecialistJson()
    {
        SD = new List<SpecialistData>();
        string[] specialistArray = jsonSpecialist.Split('+');
        foreach (string specialist in specialistArray)
        {
            if (specialist == "")
                break;
            SD.Add(JsonUtility.FromJson<SpecialistData>(specialist));
        }
    }

    void makeMaterialJsonFromMaterialList()
    {
        jsonMaterials = "";
        foreach (MaterialData md in MD)
        {
            jsonMaterials = jsonMaterials + JsonUtility.ToJson(md) + "+";
        }
    }

    void makeMaterialsListFromMaterialJson()
    {
        MD = new List<MaterialData>();
        string[] materialArray = jsonMaterials.Split('+');
        foreach (string material in materialArray)
        {
            if (material == "")
                break;
            MD.Add(JsonUtility.FromJson<MaterialData>(material));
        }
    }

    /// <summary>
    /// Awake runs before Start, so MV is set before any save is loaded. DontDestroyOnLoad keeps the
    /// object through the MainMenu load.
    /// </summary>
    private void Awake()
    {
        if (MV != null)
        {
            Destroy(gameObject);
        }
        else
        {
            MV = this;
        }
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Rebuilds every Calc value from the chosen main and secondary weapons, their WeaponDict
    /// entries, the chosen specialist and the level. If any id or dictId is not found, Find returns
    /// null and the member access below throws.
    /// </summary>
    public void CalculateStats()
    {
        #region ResetStats

        CalcMaxHP = 0;
        CalcMaxMP = 0;
        CalcMainDMG = 0;
        CalcMainDMGMin = 0;
        CalcMainDMGMax = 0;
        CalcMainCritChance = 0;
        CalcMainCritDmg = 0;
        CalcMainHitRate = 0;
        CalcSecDMG = 0;
        CalcSecDMGMin = 0;
        CalcSecDMGMax = 0;
        CalcSecCritChance = 0;
        CalcSecCritDmg = 0;
        CalcSecHitRate = 0;
        CalcDefMelee = 0;
        CalcDefRanged = 0;
        CalcDefMagic = 0;
        CalcDodge = 0;


        CalcSoftChance = 0;
        CalcSoftDamage = 0;
        CalcElementalDamage = 0;

        CalcSLDmg = 0;
        CalcSLDef = 0;
        CalcSLEle = 0;
        CalcSLEnergy = 0;

        CalcSPBonusDamage = 0;
        CalcSPBonusCritChance = 0;
        CalcSPBonusCritDamage = 0;
        CalcSPBonusDef = 0;
        CalcSPBonusAllres= 0;
        CalcSPBonusHitrate = 0;
        CalcSPBonusHP = 0;
        CalcSPBonusMP = 0; 
        CalcSPBonusDodge = 0;
        CalcSPBonusElement = 0;

        CalcSPResFire = 0;
        CalcSPResWater = 0;
        CalcSPResLight = 0;
        CalcSPResShadow = 0;
        
        CalcResFire = 0;
        CalcResWater = 0;
        CalcResLight = 0;
        CalcResShadow = 0;

        CalcSpeed = baseSpeed + BoostSpeed;
        #endregion

        WeaponData chosenMain = GetChosenMainWeapon();
        WeaponData chosenSec = GetChosenSecWeapon();

        WeaponDictionary chosenMainDict = WeaponDict.Find(a => a.ID == chosenMain.dictId);
        WeaponDictionary chosenSecDict = WeaponDict.Find(a => a.ID == chosenSec.dictId);

        SpecialistData specialist = SD.Find(b => b.id == ChosenSpecialistId);

        SpName = specialist.name;

        CalcSLDmg = specialist.SLDamage;
        CalcSLDef = specialist.SLDefence;
        CalcSLEle = specialist.SLElement;
        CalcSLEnergy = specialist.SLEnergy;

        // upgrade × 5 bounds the loop. For example, upgrade 2 gives 10, so j runs from 1 to 10.
        int upgradeSteps = specialist.upgrade * 5;

        int j;
        // Each step j adds its own increment, so the bonuses add up. For upgrade 2, j = 1 adds 10,
        // j = 2 to 9 add 5 each (40), and j = 10 adds 5 plus 10 hit rate, giving 55 damage and 10
        // hit rate. Upgrade 0 adds nothing, and steps above 100 match no branch.
        for (j = 0; j <= upgradeSteps; j++)
        {
            if (j < 1)
                continue;

            if (j == 1) { CalcSPBonusDamage += 10; }
            else if (j < 10) { CalcSPBonusDamage += 5; }
            else if (j == 10) { CalcSPBonusDamage += 5; CalcSPBonusHitrate += 10; }
            else if (j < 20) { CalcSPBonusDamage += 6; }
            else if (j == 20) { CalcSPBonusDamage += 6; CalcSPBonusCritChance += 2; }
            else if (j < 30) { CalcSPBonusDamage += 7; }
            else if (j == 30) { CalcSPBonusDamage += 12; CalcSPBonusHitrate += 10; }
            else if (j < 40) { CalcSPBonusDamage += 8; }
            else if (j == 40) { CalcSPBonusDamage += 8; CalcSPBonusCritDamage += 10; }
            else if (j < 50) { CalcSPBonusDamage += 9; }
            else if (j == 50) { CalcSPBonusDamage += 9; CalcSPBonusHP += 200; CalcSPBonusMP += 200; }
            else if (j < 60) { CalcSPBonusDamage += 10; }
            else if (j == 60) { CalcSPBonusDamage += 10; CalcSPBonusHitrate += 15; }
            else if (j < 70) { CalcSPBonusDamage += 11; }
            else if (j == 70) { CalcSPBonusDamage += 16; CalcSPBonusHitrate += 15; }
            else if (j < 80) { CalcSPBonusDamage += 13; }
            else if (j == 80) { CalcSPBonusDamage += 13; CalcSPBonusCritChance += 3; }
            else if (j < 90) { CalcSPBonusDamage += 14; }
            else if (j == 90) { CalcSPBonusDamage += 14; CalcSPBonusCritDamage += 20; }
            else if (j < 95) { CalcSPBonusDamage += 15; }
            else if (j == 95) { CalcSPBonusDamage += 16; }
            else if (j < 98) { CalcSPBonusDamage += 17; }
            else if (j < 100) { CalcSPBonusDamage += 20; }
            else if (j == 100) { CalcSPBonusDamage += 25; CalcSPBonusCritChance += 3; CalcSPBonusCritDamage += 20; CalcSPBonusHP += 200; CalcSPBonusMP += 200; }
        }
        #region Calculate all stats

        // Each level adds 2 damage and 3 secondary hit rate.
        int baseDmgBonus = level * 2;
        int weaponDamageBonus = chosenMain.shellPercentToDamage * chosenMain.dmg / 100;
        int bonusHitRate = level * 3;

        // With the seeded bow at level 1 and upgrade 0, damage is 5 + 200 + 2 + 0 + 0 = 207. The
        // minimum is then (int)(207 × 0.9) = 186 and the maximum (int)(207 × 1.1) = 227.
        CalcMainDMG = baseMainDMG + chosenMain.dmg + baseDmgBonus + chosenMain.shellEnhancedDamage + CalcSPBonusDamage;
        CalcMainDMGMin = (int) (CalcMainDMG * 0.9f);
        CalcMainDMGMax = (int) (CalcMainDMG * 1.1f);
        // Main hit rate takes the specialist hit-rate bonus, while secondary hit rate below takes
        // the level bonus instead.
        CalcMainHitRate = baseMainHitRate + chosenMain.hitRate + CalcSPBonusHitrate;
        CalcMainCritChance = chosenMain.critChance;
        CalcMainCritDmg = chosenMain.critDamage;
        // Attack speed is taken from main hit rate plus BoostAttackSpeed.
        CalcAttackSpeed = CalcMainHitRate + BoostAttackSpeed;

        // Secondary damage uses baseMainDMG and the same specialist damage bonus as the main
        // weapon.
        CalcSecDMG = baseMainDMG + chosenSec.dmg + baseDmgBonus + chosenSec.shellEnhancedDamage + CalcSPBonusDamage;
        CalcSecDMGMin = (int) (CalcSecDMG * 0.9f);
        CalcSecDMGMax = (int) (CalcSecDMG * 1.1f);
        CalcSecHitRate = baseSecHitRate + chosenSec.hitRate + bonusHitRate;
        CalcSecCritChance = chosenSec.critChance;
        CalcSecCritDmg = chosenSec.critDamage;

        // Soft chance and soft damage are summed over both weapons' dictionary entries, while
        // elemental damage comes from the main weapon only.
        CalcSoftChance = chosenMainDict.SoftChance + chosenSecDict.SoftChance;
        CalcSoftDamage = chosenMainDict.SoftDamage + chosenSecDict.SoftDamage;
        CalcElementalDamage = chosenMainDict.ElementDamage;

        // Each resistance is the specialist base plus its P value, with nothing else added.
        CalcSPResFire = specialist.resFire + specialist.PFire;
        CalcSPResWater = specialist.resWater + specialist.PWater;
        CalcSPResLight = specialist.resLight + specialist.PLight;
        CalcSPResShadow = specialist.resShadow + specialist.PShadow;

        CalcResFire = CalcSPResFire;
        CalcResWater = CalcSPResWater;
        CalcResLight = CalcSPResLight;
        CalcResShadow = CalcSPResShadow;
        #endregion
        // CalcMaxHP was reset to 0 above, so max HP ends as baseHP.
        CalcMaxHP += baseHP;
    }

    /// <summary>
    /// Returns the first weapon with the chosen id, or null when none matches.
    /// </summary>
    public static WeaponData GetChosenMainWeapon()
    {
        return wd.Find(weapon => weapon.id == ChosenMainWeaponId);
    }

    public static WeaponData GetChosenSecWeapon()
    {
        return wd.Find(weapon => weapon.id == ChosenSecondWeaponId);
    }

    public static SpecialistData GetChosenSpecialist()
    {
        return SD.Find(specialist => specialist.id == ChosenSpecialistId);
    }

    /// <summary>
    /// Scans the whole list and returns the quantity of the last matching entry, or 0 when the name
    /// is absent. Names must match exactly.
    /// </summary>
    public static int GetAmountOfMaterial(string name)
    {
        int result = 0;
        foreach (MaterialData md in MD)
        {
            if (md.name.Equals(name))
                result = md.quantity;
        }
        return result;
    }

    /// <summary>
    /// Changes the first entry with this name. If the result would drop below zero it returns false
    /// and changes nothing; with 3 held, adding -5 fails and 3 stays. For an unknown name, a
    /// negative amount fails and zero or more adds a new entry.
    /// </summary>
    public static bool AddAmountOfMaterial(string name, int amount)
    {
        foreach (MaterialData md in MD)
        {
            if (md.name.Equals(name))
            {
                if (amount < 0 && md.quantity + amount < 0)
                    return false;

                md.quantity += amount;
                return true;
            }
        }

        if (amount < 0)
            return false;

        var materialData  = new MaterialData()
        {
            name = name,
            quantity = amount
        };
        MD.Add(materialData);

        return true;

    }

    /// <summary>
    /// Maps a difficulty step of 0 to 10 to a multiplier rising from 1.0 to 3.0. Any other value
    /// gives 1.0.
    /// </summary>
    public static float CalculateLevelMultiplier(int diff)
    {
        float multiplier;
        switch (diff)
        {
            case 0: multiplier = 1.0f; break;
            case 1: multiplier = 1.1f; break;
            case 2: multiplier = 1.15f; break;
            case 3: multiplier = 1.22f; break;
            case 4: multiplier = 1.33f; break;
            case 5: multiplier = 1.43f; break;
            case 6: multiplier = 1.54f; break;
            case 7: multiplier = 1.65f; break;
            case 8: multiplier = 1.9f; break;
            case 9: multiplier = 2.2f; break;
            case 10: multiplier = 3f; break;
            default: multiplier = 1.0f; break;
        }

        return multiplier;
    }

    /// <summary>
    /// A rarity outside 0 to 10 gives an empty name.
    /// </summary>
    public static string GetRarityName(int rarity)
    {
        string rarityName;
        switch (rarity)
        {
            case 0: rarityName = "Casual"; break;
            case 1: rarityName = "Useful"; break;
            case 2: rarityName = "Good"; break;
            case 3: rarityName = "High quality"; break;
            case 4: rarityName = "Excellent"; break;
            case 5: rarityName = "Ancient"; break;
            case 6: rarityName = "Mysterious"; break;
            case 7: rarityName = "Legendary"; break;
            case 8: rarityName = "Phenomenal"; break;
            case 9: rarityName = "Heroic"; break;
            case 10: rarityName = "Godlike"; break;
            default: rarityName = ""; break;
        }

        return rarityName;
    }

    /// <summary>
    /// Below one million the amount is printed with the current culture's group separators. Above
    /// that, 2,500,000 gives "2.50m" and 1,234,567,890 gives "1.23b". Negative amounts always take
    /// the first branch.
    /// </summary>
    public static string GetFriendlyAmount(int amount)
    {
        string friendlyAmount;
        if (amount < 1000000)
        {
            friendlyAmount = string.Format("{0:n0}", amount);
        } else if (amount < 1000000000)
        {
            friendlyAmount = string.Format("{0:f2}m", (amount / 1000000f));
        }
        else
        {
            friendlyAmount = string.Format("{0:F2}b", (amount/1000000000f));
        }

        return friendlyAmount;
    }

    /// <summary>
    /// Rolls one hit from the current Calc values, so CalculateStats must have run first.
    /// damageMultiplier scales both base and elemental damage, and the other arguments add to base
    /// damage, crit chance and crit damage.
    /// </summary>
    public static CalculatedDamageData CalculateDamage(float damageMultiplier, int damageBaseAdd, int critChanceAdd , int critDmgAdd)
    {
        bool isCrit = false;
        
        float result = (CalcMainDMG + damageBaseAdd) * damageMultiplier;
        float eleDamage = CalcElementalDamage * damageMultiplier;

        int useCrit = CalcMainCritChance + critChanceAdd;
        float critDamage = 0;
        // The int Random.Range excludes 100, so the roll is 0 to 99. A crit chance of 15 hits 15
        // times in 100, and 100 or more always crits.
        if (Random.Range(0, 100) < useCrit)
        {
            // The crit bonus is added on top. With 310.5 base and 130 crit damage, the bonus is
            // 403.65 and the hit becomes 714.15; elemental damage gets the same percentage.
            critDamage = result * ((CalcMainCritDmg + critDmgAdd) / 100f);
            result += critDamage;
            eleDamage += eleDamage * ((CalcMainCritDmg + critDmgAdd) / 100f);
            isCrit = true;
        }

        int useSoft = CalcSoftChance;
        if (Random.Range(0, 100) < useSoft)
        {
            // Soft damage applies after the crit, so its percentage also multiplies the crit
            // bonus.
            result += result * (CalcSoftDamage / 100f);
            eleDamage += eleDamage * (CalcSoftDamage / 100f);
        }

        // A final ±10% spread is applied and the casts below truncate the result. critDamage keeps
        // its value from before the spread.
        result = Random.Range(result * 0.9f, result * 1.1f);
        eleDamage = Random.Range(eleDamage * 0.9f, eleDamage * 1.1f);
        
        
        return new CalculatedDamageData()
        {
            damage = (int)result,
            eleDamage = (int)eleDamage,
            defDown =0 ,
            resisDown = 0,
            isCrit = isCrit,
            weaponLevel = GetChosenMainWeapon().upgradeLevel,
            critDamage = (int)critDamage
        };
    }

    /// <summary>
    /// Rebuilds the three JSON strings from the live lists, deletes the old save, writes the new
    /// one, then recalculates stats.
    /// </summary>
    public void Save()
    {
        makeWeaponJsonFromWeaponList();
        makeSpecialistJsonFromSpecialistList();
        makeMaterialJsonFromMaterialList();

        sc.DeleteGame();

        sd.sdJsonWeapon = jsonWeapon;
        sd.sdJsonSpecialist = jsonSpecialist;
        sd.sdJsonMaterials = jsonMaterials;

        sc.SaveGame(sd);
        
        CalculateStats();
    }

    public void DeleteSavedData() {
        sc.DeleteGame();
    }

    private float deletingDataTimer;
    /// <summary>
    /// Escape quits at once. Holding X for more than 3 seconds deletes the save and quits, and
    /// releasing X resets the count.
    /// </summary>
    private void Update() {
        if (Input.GetKey(KeyCode.Escape)) {
            Application.Quit();
        }
        
        if (Input.GetKey(KeyCode.X))
        {
            deletingDataTimer += Time.deltaTime;
            if (deletingDataTimer > 3f) {
                DeleteSavedData();
                Application.Quit();
            }
        } else {
            deletingDataTimer = 0f;
        }
    }
}
