/*
 * Turns this object so its right axis faces the object tagged "Player". FollowPlayer and the
 * boss's skill read this rotation and angle to aim.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    private GameObject player;

    public float AngleRad;
    public float angle;

    void Start()
    {
        // The player is looked up once, so a player created later is not picked up.
        player = GameObject.FindGameObjectWithTag("Player");   
    }

    void Update()
    {
        AngleRad = Mathf.Atan2(player.transform.position.y - transform.position.y, player.transform.position.x - transform.position.x);
        angle = (180 / Mathf.PI) * AngleRad;
        // Rotation is about z only; the angle is atan2 of the offset, converted to degrees.
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
