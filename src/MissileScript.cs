/*
 * Pooled missile that gets its velocity from the firing script and switches itself off, returning
 * to the pool, on hitting anything but the player or a pickup or on leaving the camera view.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour
{

    private Rigidbody2D rb2d;
    public float speed;
    public float vel;

    void Awake()
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();
    }
    public void ResetVelocity()
    {
        rb2d.velocity = Vector3.zero;
    }

    public void FireSpeed()
    {
        // The missile moves along its negative right axis, which is leftward when it is unrotated.
        rb2d.velocity = -transform.right * vel;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag != "Player" && col.gameObject.tag != "Pickup")
        {
      
            gameObject.SetActive(false);
        }

    }

    void OnBecameInvisible()
    {
        gameObject.SetActive(false);
    }


    void Update()
    {
        Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);

        // Viewport coordinates run from 0 to 1 across the main camera, so anything outside that
        // range is off screen.
        if (viewPos.x < 0 || viewPos.x > 1 || viewPos.y < 0 || viewPos.y > 1)
        {
            OnBecameInvisible();
        }

    }
}
