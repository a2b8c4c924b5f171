/*
 * Shows the chosen specialist's name, upgrade, perfection and stats on its screen, refreshed every
 * second after a 0.1 second delay. The texts and formats match the specialist block of
 * MainMenuStats, but this screen never hides a canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class SPOptionsStats : MonoBehaviour
{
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
        // The method is looked up by name, so RefreshUI must keep this exact name.
        InvokeRepeating("RefreshUI", 0.1f, 1f);
    }

    public void RefreshUI()
    {
        SpecialistData specialist = MAIN_VAR.GetChosenSpecialist();
        UISPFullName.text = string.Format("{0} +{1}", specialist.name, specialist.upgrade);
        UISPPerfection.text = string.Format("Perfection: {0}", specialist.perfection);
        // Formats as the value, a newline, then the perfection bonus, e.g. "120\n(+15)".
        UISPDmg.text = string.Format("{0}\n(+{1})", MAIN_VAR.CalcSLDmg, specialist.PDamage);
        UISPDef.text = string.Format("{0}\n(+{1})", MAIN_VAR.CalcSLDef, specialist.PDefence);
        UISPEle.text = string.Format("{0}\n(+{1})", MAIN_VAR.CalcSLEle, specialist.PElement);
        UISPHP.text = string.Format("{0}\n(+{1})", MAIN_VAR.CalcSLEnergy, specialist.PEnergy);
        UISPResFire.text = string.Format("{0}\n(+{1})", specialist.resFire, specialist.PFire);
        UISPResWater.text = string.Format("{0}\n(+{1})", specialist.resWater, specialist.PWater);
        UISPResLight.text = string.Format("{0}\n(+{1})", specialist.resLight, specialist.PLight);
        UISPResShadow.text = string.Format("{0}\n(+{1})", specialist.resShadow, specialist.PShadow);
    }
}
