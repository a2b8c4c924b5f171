/*
 * Moves a monster toward the object tagged "Player" at the speed in its MonsterStats, and stops it
 * once it is within safeDistance. The direction of travel is the right axis of a child
 * LookAtPlayer, which keeps that axis pointed at the player.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    Transform player;
    private float safeDistance = 0.7f;
    private float speed = 1f;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;   
    }

    void Update()
    {
        // Speed is read again every frame, so a change to MonsterStats.speed applies at once.
        speed = GetComponent<MonsterStats>().speed;

        // Within 0.7 units the velocity is set to zero and the frame ends, so the monster does not
        // push into the player.
        if (Vector2.Distance(transform.position, player.transform.position) < safeDistance)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            return;
        }

        LookAtPlayer LAP = GetComponentInChildren<LookAtPlayer>();

        // LookAtPlayer turns its own transform so its right axis points at the player, so this
        // velocity heads straight at them.
        GetComponent<Rigidbody2D>().velocity = (Vector2)LAP.transform.right * speed;
    }
}
