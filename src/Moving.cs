/*
 * Moves the player from the raw horizontal and vertical input axes at MAIN_VAR.CalcSpeed, by
 * writing straight to the Rigidbody2D's velocity each frame.
 */
using UnityEngine;

public class Moving : MonoBehaviour
{
    private Rigidbody2D rb;
    private float moveSpeed = MAIN_VAR.CalcSpeed;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();    
    }

    void Update()
    {
        // Read every frame, so speed boosts in MAIN_VAR apply at once.
        moveSpeed = MAIN_VAR.CalcSpeed;
        Vector2 movement = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

        // Normalizing keeps diagonal input from being faster than straight input; with no input
        // the vector is zero and the player stops.
        rb.velocity = new Vector2(moveSpeed * movement.normalized.x, moveSpeed * movement.normalized.y);
    }
}
