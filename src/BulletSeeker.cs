/*
 * A projectile that carries a damage payload, set by whoever spawned it. On its first trigger
 * contact with a target of the chosen side, it hands the payload to that target's damage method
 * and removes itself. If it hits nothing it expires on a timer.
 */
using UnityEngine;

public class BulletSeeker : MonoBehaviour
{
    public int DmgToDeal;
    public int weaponLevel; 
    public int defReduction;
    public int resisReduction;
    public int elementalDmg;
    public int critDamage;
    public bool isCritical;

    /// <summary>
    /// When true, the projectile hits objects tagged "Player" through Stats; when false, it hits
    /// objects tagged "Monster" through MonsterEngine.
    /// </summary>
    public bool touchPlayer;

    private float timeToDisappear = 3f;
    bool alreadyTouched;
    
    void Update()
    {
        // Schedules removal timeToDisappear seconds ahead, so a projectile that never hits
        // anything still disappears.
        Destroy(gameObject, timeToDisappear);    
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Destroy only takes effect at the end of the frame, so this flag stops a second overlap
        // in the same frame from applying damage twice.
        if (alreadyTouched)
            return;

        if (collision.CompareTag(touchPlayer ? "Player" : "Monster"))
        {
            if(touchPlayer)
            {
                // Damage against the player is always treated as Magic with a Water element; only
                // DmgToDeal and elementalDmg come from the payload.
                collision.GetComponent<Stats>().TakeDamage(DmgToDeal, "Magic", elementalDmg, "Water");

            } else
            {
                collision.GetComponent<MonsterEngine>().TakenDamage(DmgToDeal, weaponLevel, defReduction, resisReduction, elementalDmg, isCritical, critDamage);
            }

            alreadyTouched = true;
            Destroy(gameObject);
        }
    }
}
