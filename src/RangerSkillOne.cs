/*
 * The ranger's skill on key 1: a charged single shot fired at the cursor that knocks the player
 * backwards. Casting locks Shooting and Moving, and zeroes the player's velocity. After a
 * 0.7-second wind-up it fires a large, fast bullet whose damage comes from
 * MAIN_VAR.CalculateDamage with this skill's values. Another 0.3 seconds later it unlocks movement
 * and firing. The cooldown sits in the shared SkillCooldown's timer1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangerSkillOne : MonoBehaviour
{
    /// <summary>
    /// Seconds written to sc.timer1 when the skill is cast.
    /// </summary>
    public float SkillCooldown = 5.0f;
    /// <summary>
    /// Passed with the two crit bonuses into MAIN_VAR.CalculateDamage for the bullet's payload.
    /// </summary>
    public int SkillDamage = 130;

    public int SkillCritChanceBonus = 10;
    public int SkillCritDmgBonus = 50;
    public GameObject Bullet;
    public SkillCooldown sc;

    private Shooting shooting;
    private Moving moving;

    void Start()
    {
        shooting = GetComponent<Shooting>();
        moving = GetComponentInParent<Moving>();
    }

    void Update()
    {
        // The skill only starts when key 1 is pressed and timer1 has counted down to zero or
        // below.
        if(Input.GetKeyDown(KeyCode.Alpha1) && sc.timer1 <= 0)
        {
            // The cooldown starts when the skill is cast, not when the shot is fired.
            sc.timer1 = this.SkillCooldown;
            shooting.enabled = false;
            moving.enabled = false;
            // Moving is off and no longer writes velocity, so the body is stopped here or it would
            // keep drifting.
            GetComponentInParent<Rigidbody2D>().velocity = new Vector2(0, 0);
            StartCoroutine("ActivateSkillSet");
        }
    }

    IEnumerator ActivateSkillSet()
    {
        // 0.7 seconds of wind-up, then the shot, then 0.3 seconds more before control returns.
        yield return new WaitForSeconds(0.7f);
        Shoot();
        yield return new WaitForSeconds(0.3f);
        shooting.enabled = true;
        moving.enabled = true;
        // Cancels the backwards push from Shoot before Moving takes over again.
        GetComponentInParent<Rigidbody2D>().velocity = new Vector2(0, 0);

        yield return null;
    }

    void Shoot()
    {
        LookAtMouse LaM = GetComponentInChildren<LookAtMouse>();
        float angle = LaM.angle;

        // The shot is aimed along the LookAtMouse child's rotation.
        GameObject Bullet = Instantiate(this.Bullet, new Vector3(transform.position.x, transform.position.y, transform.position.z), LaM.transform.rotation);
        transform.rotation = Quaternion.Euler(0, 0, angle);
        // Recoil: the player's body is pushed at speed 10 opposite to the aim, while the bullet
        // flies at 20.
        GetComponentInParent<Rigidbody2D>().velocity = -transform.right * 10f;
        Bullet.GetComponent<Rigidbody2D>().velocity = transform.right * 20f;
        Bullet.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        // Uses a multiplier of 1.0 with this skill's damage of 130 and its crit bonuses of 10 and
        // 50.
        CalculatedDamageData cdd = MAIN_VAR.CalculateDamage(1.0f, SkillDamage, SkillCritChanceBonus, SkillCritDmgBonus);

        BulletSeeker bs = Bullet.GetComponent<BulletSeeker>();
        bs.DmgToDeal = cdd.damage;
        bs.elementalDmg = cdd.eleDamage;
        bs.defReduction = cdd.defDown;
        bs.resisReduction = cdd.resisDown;
        bs.weaponLevel = cdd.weaponLevel;
        bs.isCritical = cdd.isCrit;
        bs.critDamage = cdd.critDamage;
    }
}
