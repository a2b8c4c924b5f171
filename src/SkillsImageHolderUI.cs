/*
 * Holds the three skill sprites that SkillsCooldownUI copies onto its icons at start.
 */
using UnityEngine;

public class SkillsImageHolderUI : MonoBehaviour
{
    public Sprite SkillOne;
    public Sprite SkillTwo;
    public Sprite SkillThree;
}
