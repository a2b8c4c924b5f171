/*
 * Each frame, reads three cooldown timers from a SkillCooldown and updates three skill icons. An
 * icon with time left turns gray and shows the remaining seconds; a ready icon turns white and its
 * text is hidden. Start copies the three sprites from SkillsImageHolderUI onto the icons once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillsCooldownUI : MonoBehaviour
{

    public GameObject SkillOne;
    public GameObject SkillTwo;
    public GameObject SkillThree;
    public SkillsImageHolderUI SIHUI;
    public Text skillTxtOne;
    public Text skillTxtTwo;
    public Text skillTxtThree;

    public SkillCooldown sc;
    // Start is called before the first frame update
    void Start()
    {
        SkillOne.GetComponent<Image>().sprite = SIHUI.SkillOne;
        SkillTwo.GetComponent<Image>().sprite = SIHUI.SkillTwo;
        SkillThree.GetComponent<Image>().sprite = SIHUI.SkillThree;
    }

    // Update is called once per frame
    void Update()
    {
        // Skill 1 update
        if (sc.timer1 <= 0f)
        {
            // Zero or negative time counts as ready.
            SetNoCooldown(skillTxtOne, SkillOne.GetComponent<Image>());
        }
        else
        {
            SetCooldown(skillTxtOne, SkillOne.GetComponent<Image>(), sc.timer1);
        }
        // Skill 2 update
        if (sc.timer2 <= 0f)
        {
            SetNoCooldown(skillTxtTwo, SkillTwo.GetComponent<Image>());
        }
        else
        {
            SetCooldown(skillTxtTwo, SkillTwo.GetComponent<Image>(), sc.timer2);
        }
        // Skill 3 update
        if (sc.timer3 <= 0f)
        {
            SetNoCooldown(skillTxtThree, SkillThree.GetComponent<Image>());
        }
        else
        {
            SetCooldown(skillTxtThree, SkillThree.GetComponent<Image>(), sc.timer3);
        }
    }

    void SetNoCooldown(Text txt, Image image)
    {
        txt.enabled = false;
        image.color = Color.white;
    }
    void SetCooldown(Text txt, Image image, float timer)
    {
        txt.enabled = true;
        // Under ten seconds the timer shows one decimal, e.g. 4.27 as "4.3". From ten seconds up
        // it rounds to whole seconds, e.g. 12.6 as "13".
        if (timer < 10f) // 9.9 
        {
            txt.text = string.Format("{0:F1}", timer);
        }
        else if (timer >= 10f)
        {
            txt.text = string.Format("{0:F0}", timer);
        }
        image.color = Color.gray;
    }
}
