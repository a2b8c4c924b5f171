/*
 * Draws a boss's health as five stacked sliders, each covering one 20-point band of the health
 * percentage. Start fills every slider to the top of its band. Each frame Update takes hp and
 * maxHP from the MonsterStats on the same object and writes them to the label. It then shows only
 * the sliders from the lowest band up to the band that holds the current percentage. That band's
 * slider gets the exact percentage, and every lower slider is held at the top of its band.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealthBar : MonoBehaviour
{
    /// <summary>
    /// Found in Start, so Update depends on a MonsterStats on the same GameObject.
    /// </summary>
    private MonsterStats MS;
    public Slider HP0to20;
    public Slider HP20to40;
    public Slider HP40to60;
    public Slider HP60to80;
    public Slider HP80to100;
    public Text textHP;
    private float hpPerc;

    void Start()
    {
        MS = GetComponent<MonsterStats>();

        // Each slider starts at the top of its band, so all five read as full before the first
        // Update.
        HP0to20.value = 20;
        HP20to40.value = 40;
        HP40to60.value = 60;
        HP60to80.value = 80;
        HP80to100.value = 100;
    }

    void Update()
    {
        // The cast to float keeps the division from truncating: hp 150 of maxHP 200 gives 0.75,
        // then 75.
        hpPerc = ((float)MS.hp / MS.maxHP) * 100;

        // The percentage is printed unrounded, so 1/3 of health shows as something like 33.33333%.
        textHP.text = MS.hp.ToString() + "/" + MS.maxHP.ToString() + " (" + hpPerc.ToString() + "%)";

        switch (hpPerc)
        {
            // Percentages of 40 and above are split again by the inner switch; below 40, the outer
            // cases handle the 20 to 40 band and the lowest band.
            case float n when n >= 40:
                switch (hpPerc)
                {
                    // At 80 to 100 all five bars are visible; the top bar shows the exact value
                    // and the rest are pinned full.
                    case float n2 when n2 >= 80 && n2 <= 100:
                        HP80to100.gameObject.SetActive(true);
                        HP60to80.gameObject.SetActive(true);
                        HP40to60.gameObject.SetActive(true);
                        HP20to40.gameObject.SetActive(true);
                        HP0to20.gameObject.SetActive(true);
                        HP80to100.value = hpPerc;
                        HP60to80.value = 80;
                        HP40to60.value = 60;
                        HP20to40.value = 40;
                        HP0to20.value = 20;
                        break;
                    // Only a percentage above 100 reaches this case, and it leaves the bars as
                    // they were.
                    case float n2 when n2 >= 80:
                        break;
                    // From 60 up to 80, for example 75: the 80to100 bar is hidden, HP60to80 shows
                    // 75, and the three lower bars stay full.
                    case float n2 when n2 >= 60:
                        HP80to100.gameObject.SetActive(false);
                        HP60to80.gameObject.SetActive(true);
                        HP40to60.gameObject.SetActive(true);
                        HP20to40.gameObject.SetActive(true);
                        HP0to20.gameObject.SetActive(true);
                        HP60to80.value = hpPerc;
                        HP40to60.value = 60;
                        HP20to40.value = 40;
                        HP0to20.value = 20;
                        break;
                    // Only 40 up to 60 is left here, because the outer case already needs at least
                    // 40.
                    default:
                        HP80to100.gameObject.SetActive(false);
                        HP60to80.gameObject.SetActive(false);
                        HP40to60.gameObject.SetActive(true);
                        HP20to40.gameObject.SetActive(true);
                        HP0to20.gameObject.SetActive(true);
                        HP40to60.value = hpPerc;
                        HP20to40.value = 40;
                        HP0to20.value = 20;
                        break;
                }
                break;
            // From 20 up to 40, only the two lowest sliders are shown.
            case float n when n >= 20:
                HP80to100.gameObject.SetActive(false);
                HP60to80.gameObject.SetActive(false);
                HP40to60.gameObject.SetActive(false);
                HP20to40.gameObject.SetActive(true);
                HP0to20.gameObject.SetActive(true);
                HP20to40.value = hpPerc;
                HP0to20.value = 20;
                break;
            // Anything under 20, including zero or negative hp, leaves only the lowest slider
            // visible, and it gets the raw percentage.
            default:
                HP80to100.gameObject.SetActive(false);
                HP60to80.gameObject.SetActive(false);
                HP40to60.gameObject.SetActive(false);
                HP20to40.gameObject.SetActive(false);
                HP0to20.gameObject.SetActive(true);
                HP0to20.value = hpPerc;
                break;
        }
    }
}
