/*
 * A piece thrown off the cube-slime boss. For one second it flies outward fast along the heading
 * it was spawned with. Then it stops, lets LookAtObject steer it toward the boss, and creeps back
 * slowly. When it touches the boss on the way back, it heals the boss by 10 percent and removes
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaidBossCubeSlimeDroopedParts : MonoBehaviour
{
    bool isComingBack;
    public Rigidbody2D RB;
    private LookAtObject loa;
    private GameObject boss;

    void Start()
    {
        // The boss is found by the name Unity gives a spawned copy of its prefab.
        boss = GameObject.Find("boss_cube_slime(Clone)");

        RB = GetComponent<Rigidbody2D>();
        loa = GetComponent<LookAtObject>();
        
        loa.objectToLookAt = boss;

        // Starts the one-second outward phase.
        StartCoroutine("PrePhase");
    }

    void Update()
    {
        // Speed depends on the phase: 10 going out, 0.5 coming back, always along the current
        // right axis.
        if (!isComingBack)
        {
            RB.velocity = transform.right * 10f;
        } else
        {
            RB.velocity = transform.right * 0.5f;
        }
    }

    IEnumerator PrePhase()
    {
        yield return new WaitForSeconds(1f);
        // Switching on LookAtObject here turns the part toward the boss for the slow return.
        RB.velocity = Vector2.zero;
        loa.enabled = true;
        isComingBack = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Contacts during the outward phase are ignored, so a part spawned inside the boss does
        // not heal it at once.
        if (!isComingBack)
            return;

        if(collision.name.Equals("boss_cube_slime(Clone)"))
        {
            // Each returning part heals the boss by 10 percent of maxHP.
            boss.GetComponent<MonsterEngine>().HealPercent(10);
            Destroy(gameObject);
        }
    }
}
