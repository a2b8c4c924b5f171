/*
 * Rotates this object each frame so its right axis points at objectToLookAt, keeping the angle in
 * degrees public.
 */
using UnityEngine;

public class LookAtObject : MonoBehaviour
{
    public GameObject objectToLookAt;

    public float AngleRad;
    public float angle;

    void Update()
    {
        // Throws if objectToLookAt is unset; the slime parts assign it in their own Start.
        AngleRad = Mathf.Atan2(objectToLookAt.transform.position.y - transform.position.y, objectToLookAt.transform.position.x - transform.position.x);
        angle = (180 / Mathf.PI) * AngleRad;
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
