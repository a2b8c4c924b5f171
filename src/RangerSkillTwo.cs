/*
 * The ranger's skill on key 2: a burst of spread shots. Casting locks firing and movement, and
 * zeroes the player's velocity. The coroutine then fires a run of bullets 0.1 seconds apart, each
 * within 15 degrees of the cursor direction, and unlocks both afterwards. The number of bullets
 * grows with MAIN_VAR.CalcAttackSpeed, and the cooldown uses SkillCooldown's timer2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangerSkillTwo : MonoBehaviour
{
    public float SkillCooldown = 5.0f;
    public int SkillDamage = 90;
    public int SkillCritChanceBonus = 0;
    public int SkillCritDmgBonus = 0;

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
        if (Input.GetKeyDown(KeyCode.Alpha2) && sc.timer2 <= 0)
        {
            sc.timer2 = this.SkillCooldown;
            shooting.enabled = false;
            moving.enabled = false;
            GetComponentInParent<Rigidbody2D>().velocity = new Vector2(0, 0);
            StartCoroutine("ActivateSkillSet");
        }
    }

    /// <summary>
    /// Set again at each cast from the attack speed at that moment.
    /// </summary>
    private int amountOfHits;
    IEnumerator ActivateSkillSet()
    {
        // Truncated to an int: an attack speed of 100 gives 100 / 20 = 5.
        amountOfHits = (int)(MAIN_VAR.CalcAttackSpeed / 20);

        // The <= makes the loop run amountOfHits + 1 times, so 5 gives 6 shots spread over about
        // 0.6 seconds.
        for (int i = 0; i <= amountOfHits; i++)
        {
            Shoot();

            yield return new WaitForSeconds(0.1f);
        }
        shooting.enabled = true;
        moving.enabled = true;

        yield return null;
    }

    void Shoot()
    {
        LookAtMouse LaM = GetComponentInChildren<LookAtMouse>();

        float angle = LaM.angle;
        // Adds up to 15 degrees of random spread on each side of the cursor direction.
        angle += Random.Range(-15f, 15f);

        // This transform is turned to the spread angle, so the bullet's rotation and velocity both
        // follow it.
        transform.rotation = Quaternion.Euler(0, 0, angle);

        GameObject Bullet = Instantiate(this.Bullet, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
        Bullet.GetComponent<Rigidbody2D>().velocity = transform.right * 10f;

        // A multiplier of 0.9 with a skill damage of 90 and no crit bonus.
        CalculatedDamageData cdd = MAIN_VAR.CalculateDamage(0.9f, SkillDamage, SkillCritChanceBonus, SkillCritDmgBonus);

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
