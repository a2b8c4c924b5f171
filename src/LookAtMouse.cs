/*
 * Turns this object about the z axis so that its right axis points at the mouse cursor in world
 * space. The angle in degrees is left public for the shooting and skill scripts to read.
 */
using UnityEngine;

public class LookAtMouse : MonoBehaviour
{
    public Camera cam;
    public float camDis;
    public float AngleRad;
    public float angle;

    public float local_x;
    public float local_y;

    void Start()
    {
        local_x = transform.localScale.x;
        local_y = transform.localScale.y;
    }

    void Update()
    {
        // The vertical gap between the camera and this object is passed as the depth for the
        // screen-to-world conversion.
        camDis = cam.transform.position.y - transform.position.y;
        Vector3 mouse = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camDis));

        AngleRad = Mathf.Atan2(mouse.y - transform.position.y, mouse.x - transform.position.x);
        // Converts radians to degrees: a cursor up and to the right at equal distance gives
        // atan2(1,1) = π/4, so 45°.
        angle = (180 / Mathf.PI) * AngleRad;
        // Only the z rotation is set, so the sprite stays in the 2D plane.
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
