/*
 * Fires the player's basic attack at the cursor. It waits 60 / MAIN_VAR.CalcAttackSpeed seconds
 * between shots, so attack speed counts shots per minute. Each shot gets the damage payload from
 * MAIN_VAR.CalculateDamage. The ranger skills disable this component while they play.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{
    public GameObject BulletTexture;
    private float timer = 0f;

    void Start()
    {
        
    }

    void Update()
    {
        // The timer only counts up while disabled is false; it keeps its value while a skill has
        // this component disabled.
        if(timer >= (60/MAIN_VAR.CalcAttackSpeed))
        {
            LookAtMouse LaM = GetComponentInChildren<LookAtMouse>();
            float angle = LaM.angle;

            GameObject Bullet = Instantiate(BulletTexture, new Vector3(transform.position.x, transform.position.y, transform.position.z), LaM.transform.rotation);
            // Turning this transform to the cursor angle makes transform.right the firing
            // direction for the velocity.
            transform.rotation = Quaternion.Euler(0, 0, angle);
            Bullet.GetComponent<Rigidbody2D>().velocity = transform.right * 10f;

            // The basic shot: multiplier 1, with no skill damage and no crit bonus.
            CalculatedDamageData cdd = MAIN_VAR.CalculateDamage(1, 0, 0, 0);

            BulletSeeker bs = Bullet.GetComponent<BulletSeeker>();
            bs.DmgToDeal = cdd.damage;
            bs.elementalDmg = cdd.eleDamage;
            bs.defReduction = cdd.defDown;
            bs.resisReduction = cdd.resisDown;
            bs.weaponLevel = cdd.weaponLevel;
            bs.isCritical = cdd.isCrit;
            bs.critDamage = cdd.critDamage;

            // Resetting to zero drops whatever time passed beyond the interval.
            timer = 0;
        } else
        {
            timer += Time.deltaTime;
        }
    }
}
