/*
 * Floats the object along its local up axis at 0.3 units per second and destroys it one second
 * after it starts.
 */
using UnityEngine;

public class DamageDisplayFlow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * .3f * Time.deltaTime;
    }
}
