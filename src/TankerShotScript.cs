/*
 * Pooled tanker shot that gets its velocity from TankerScript and switches itself off, returning
 * to the pool, on hitting anything but the player or a pickup or on leaving the main camera's
 * viewport.
 */
using UnityEngine;

public class TankerShotScript : MonoBehaviour
{
    private Rigidbody2D rb2d;
    public float speed;
    public float vel;

    void Awake()
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();
    }
    // Use this for initialization
    void Start()
    {

    }

    public void ShotsSpeed()
    {
        // The shot moves along its up axis, matching the turret's rotation, which points up at the
        // player.
        rb2d.velocity = transform.up * vel;
    }


    public void ResetSpeed()
    {
        rb2d.velocity = Vector3.zero;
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

    // Update is called once per frame
    void Update()
    {
        Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);

        if (viewPos.x < 0 || viewPos.x > 1 || viewPos.y < 0 || viewPos.y > 1)
        {
            OnBecameInvisible();
        }
    }
}
