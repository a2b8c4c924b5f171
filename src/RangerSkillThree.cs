/*
 * The ranger's skill on key 3: a timed buff. Casting briefly locks firing and movement. After 0.5
 * seconds it sets MAIN_VAR's speed and attack-speed boosts and unlocks both, and after
 * SkillDuration seconds it clears the boosts again. Its cooldown uses SkillCooldown's timer3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangerSkillThree : MonoBehaviour
{
    public float SkillCooldown = 30f;
    public float SkillDuration = 20f;
    private bool isActive = false;

    private Shooting shooting;
    private Moving moving;

    public SkillCooldown sc;

    void Start()
    {
        // Starting timer3 at 1 blocks this skill for the first second.
        sc.timer3 = 1;
        shooting = GetComponent<Shooting>();
        moving = GetComponentInParent<Moving>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha3) && sc.timer3 <= 0)
        {
            sc.timer3 = this.SkillCooldown;
            shooting.enabled = false;
            moving.enabled = false;
            GetComponentInParent<Rigidbody2D>().velocity = new Vector2(0, 0);
            StartCoroutine("ActivateSkillSet");
        }
    }
    
    IEnumerator ActivateSkillSet()
    {
        yield return new WaitForSeconds(0.5f);
        // isActive stops the boosts from being set again while a buff is already running.
        if (!isActive)
        {
            MAIN_VAR.BoostSpeed = 1f;
            // The attack-speed boost is a share of CalcMainHitRate; the speed boost is a flat 1.
            MAIN_VAR.BoostAttackSpeed = MAIN_VAR.CalcMainHitRate * 0.2f;    // 20%
        }
        isActive = true;

        shooting.enabled = true;
        moving.enabled = true;

        // With the defaults, the 30-second cooldown is longer than the 20-second buff, so the buff
        // has ended before the next cast.
        yield return new WaitForSeconds(SkillDuration);

        // Both boosts go back to 0 rather than to whatever value they held before.
        MAIN_VAR.BoostSpeed = 0;
        MAIN_VAR.BoostAttackSpeed = 0;
        isActive = false;

        yield return null;
    }
}
