/*
 * Fills the main menu's character sheet from MAIN_VAR: hit points, the main weapon's rarity, name,
 * upgrade, damage range, hit rate and critical stats, elemental and soft damage, the four
 * resistances, and the specialist's stats with their perfection bonuses. Start hides the canvas
 * and schedules RefreshUI every second after a 0.1 second delay. The first refresh re-enables the
 * canvas, so the sheet appears only once its texts are filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuStats : MonoBehaviour
{

    public Canvas MainCanvas;

    public Text UILevel;
    public Text UIHitPoints;
    public Text UIMainWeapon;
    public Text UISecondaryWeapon;
    public Text UIArmor;
    public Text UIFairy;

    // RESISTANCES
    public Text UIResistances;
    public Text UIElementalDmg;
    public Text UISoftDmg;
    public Text UIResFire;
    public Text UIResWater;
    public Text UIResLight;
    public Text UIResShadow;

    public Text UISPFullName;
    public Text UISPPerfection;
    public Text UISPDmg;
    public Text UISPDef;
    public Text UISPEle;
    public Text UISPHP;
    public Text UISPResFire;
    public Text UISPResWater;
    public Text UISPResLight;
    public Text UISPResShadow;


    // Start is called before the first frame update
    void Start()
    {
        MainCanvas.enabled = false;
        // InvokeRepeating finds the method by its string name, so renaming RefreshUI silently
        // stops the updates.
        InvokeRepeating("RefreshUI", 0.1f, 1f);
    }

    public void RefreshUI()
    {
        // The level and secondary weapon lines are cleared on every refresh rather than filled.
        UILevel.text = "";
        UIHitPoints.text = string.Format("Hitpoints: {0}", MAIN_VAR.CalcMaxHP);
        WeaponData weaponMain = MAIN_VAR.GetChosenMainWeapon();
        string mMain = string.Format("{0} {1} +{2}", MAIN_VAR.GetRarityName(weaponMain.rarityLevel), weaponMain.name, weaponMain.upgradeLevel);
        string mMainMain = string.Format("{0} - {1} , hit rate: {2}", MAIN_VAR.CalcMainDMGMin, MAIN_VAR.CalcMainDMGMax, MAIN_VAR.CalcMainHitRate);
        string mMainSec = string.Format("{0}% to deal {1}% critical damage", MAIN_VAR.CalcMainCritChance, MAIN_VAR.CalcMainCritDmg);
        UIMainWeapon.text = mMain + "\n" + mMainMain + "\n" + mMainSec;
        UISecondaryWeapon.text = "";

        UIElementalDmg.text = string.Format("Elemental damage: {0}", MAIN_VAR.CalcElementalDamage);
        UISoftDmg.text = string.Format("{0}% to deal {1}% soft damage", MAIN_VAR.CalcSoftChance, MAIN_VAR.CalcSoftDamage);
        UIResFire.text = string.Format("{0}%", MAIN_VAR.CalcResFire);
        UIResWater.text = string.Format("{0}%", MAIN_VAR.CalcResWater);
        UIResLight.text = string.Format("{0}%", MAIN_VAR.CalcResLight);
        UIResShadow.text = string.Format("{0}%", MAIN_VAR.CalcResShadow);
        SpecialistData specialist = MAIN_VAR.GetChosenSpecialist();
        UISPFullName.text = string.Format("{0} +{1}", specialist.name, specialist.upgrade);
        UISPPerfection.text = string.Format("Perfection: {0}", specialist.perfection);
        // Each specialist line shows the computed value, then a newline and the matching
        // perfection bonus in parentheses.
        UISPDmg.text = string.Format("{0}\n(+{1})", MAIN_VAR.CalcSLDmg, specialist.PDamage);
        UISPDef.text = string.Format("{0}\n(+{1})", MAIN_VAR.CalcSLDef, specialist.PDefence);
        UISPEle.text = string.Format("{0}\n(+{1})", MAIN_VAR.CalcSLEle, specialist.PElement);
        UISPHP.text = string.Format("{0}\n(+{1})", MAIN_VAR.CalcSLEnergy, specialist.PEnergy);
        // The resistance lines show the specialist's own resistance fields instead of a computed
        // value.
        UISPResFire.text = string.Format("{0}\n(+{1})", specialist.resFire, specialist.PFire);
        UISPResWater.text = string.Format("{0}\n(+{1})", specialist.resWater, specialist.PWater);
        UISPResLight.text = string.Format("{0}\n(+{1})", specialist.resLight, specialist.PLight);
        UISPResShadow.text = string.Format("{0}\n(+{1})", specialist.resShadow, specialist.PShadow);

        // Enabling the canvas here rather than in Start keeps it hidden until the first full fill;
        // later refreshes only set it again.
        MainCanvas.enabled = true;
    }
}
