/*
 * Gives a slime a contact attack. When the player is within 1 unit and no attack is cooling down,
 * it damages the player straight away. It also stops FollowPlayer from steering for MS.atkSpeed
 * seconds, then allows the next attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlimeAttack : MonoBehaviour
{
    private float distanceToCastAttack = 1.0f;
    private MonsterStats MS;
    private Transform playerTr;
    private FollowPlayer FP;
    private Stats stats;
    private float dist;
    /// <summary>
    /// Set before the coroutine starts, so only one attack runs at a time.
    /// </summary>
    private bool onCooldown;

    void Start()
    {
        MS = GetComponent<MonsterStats>();
        FP = GetComponent<FollowPlayer>();
        playerTr = GameObject.FindGameObjectWithTag("Player").transform;
        stats = playerTr.gameObject.GetComponent<Stats>();
    }

    void Update()
    {
        dist = Vector2.Distance(transform.position, playerTr.position);

        if(dist < distanceToCastAttack && !onCooldown)
        {
            onCooldown = true;
            StartCoroutine("AttackSeq");
        }
    }

    IEnumerator AttackSeq()
    {
        // FollowPlayer is switched off for the cooldown, so it stops updating the slime's
        // velocity.
        FP.enabled = false;
        // Slime hits count as Melee with zero elemental damage, so the Water element adds nothing.
        stats.TakeDamage(MS.dmg, "Melee", 0, "Water");

        // atkSpeed is the number of seconds between hits, not a rate.
        yield return new WaitForSeconds(MS.atkSpeed);

        onCooldown = false;
        FP.enabled = true;
    }
}
