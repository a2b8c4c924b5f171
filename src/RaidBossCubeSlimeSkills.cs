/*
 * Fires a projectile at the player once a second from the boss's position, with a random damage of
 * 8 to 12.
 */
using UnityEngine;

public class RaidBossCubeSlimeSkills : MonoBehaviour
{
    public GameObject BulletTexture;

    /// <summary>
    /// Starting at 1 gives a one-second delay before the first shot.
    /// </summary>
    private float timer = 1f;

    void Start()
    {
        
    }

    void Update()
    {
        if (timer <= 0)
        {
            // The child LookAtPlayer supplies both the bullet's rotation and the angle.
            LookAtPlayer LaP = GetComponentInChildren<LookAtPlayer>();
            float angle = LaP.angle;

            GameObject Bullet = Instantiate(BulletTexture, new Vector3(transform.position.x, transform.position.y, transform.position.z), LaP.transform.rotation);
            // Turning this transform to the same angle makes transform.right point at the player
            // for the velocity below.
            transform.rotation = Quaternion.Euler(0, 0, angle);
            Bullet.GetComponent<Rigidbody2D>().velocity = transform.right * 10f;

            BulletSeeker BS = Bullet.GetComponent<BulletSeeker>();
            // The int overload of Random.Range excludes 13, so damage is 8 to 12.
            BS.DmgToDeal = Random.Range(8, 13);
            timer = 1f;
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}
