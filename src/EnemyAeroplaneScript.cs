/*
 * Flies an enemy plane in a straight line from a recorded spawn pose and deactivates it when it
 * leaves the view or hits something. Awake stores the start position and rotation once. Each
 * OnEnable restores that pose, fetches the player singleton again and sets the velocity, so one
 * object can be reused by deactivating and reactivating it. Update checks the main camera's
 * viewport every frame.
 */
using UnityEngine;

public class EnemyAeroplaneScript : MonoBehaviour
{
	private Rigidbody2D rb2d;
	public IxdalioPSPlayer player;

	private float timeToResetTurn = 1f;
	private float currentTimeForTurn = 1f;
	public float speed;
	private Quaternion rotation;
	public bool go = true;

	private Vector3 startPos;
	private Quaternion startRotation;
	public LayerMask hitLayer;

	private Vector3 WorldPoint;

	private void Awake()
	{
		// Awake runs before the first OnEnable, so every later enable restores this pose rather
		// than the place where the plane was deactivated.
		startPos = transform.position;
		startRotation = transform.rotation;
	}

	private void OnEnable()
	{
		rb2d = GetComponent<Rigidbody2D>();
		transform.position = startPos;
		transform.rotation = startRotation;
		player = IxdalioPSPlayer.instance;

		// Velocity points along the plane's negative right axis, speed units per second.
		rb2d.velocity = -transform.right * speed;
	}

	private void Disable()
	{
		transform.position = startPos;
		transform.rotation = startRotation;
	}

	private void start()
	{
	}

	/// <summary>
	/// Casts two rays from one unit left of the plane, 0.25 above and below its centre. A hit on
	/// either ray freezes X movement and tilts the plane to 300 degrees. No hit levels the plane
	/// and freezes Y instead. The lower ray is checked first.
	/// </summary>
	private void AvoidingObstacles()
	{
		Vector2 upperOrigin = new Vector2(transform.position.x - 1f, transform.position.y + 0.25f);

		RaycastHit2D upperHit = Physics2D.Raycast(upperOrigin, Vector2.left, 0f, hitLayer);

		Vector2 lowerOrigin = new Vector2(transform.position.x - 1f, transform.position.y - 0.25f);

		RaycastHit2D lowerHit = Physics2D.Raycast(lowerOrigin, Vector2.left, 0f, hitLayer);

		if (lowerHit.collider != null)
		{
			rb2d.constraints = RigidbodyConstraints2D.FreezePositionX;
			Debug.Log(lowerHit.collider.gameObject);
			transform.eulerAngles = new Vector3(0f, 0f, 300f);
		}
		else if (upperHit.collider != null)
		{
			rb2d.constraints = RigidbodyConstraints2D.FreezePositionX;
			Debug.Log(upperHit.collider.gameObject);
			transform.eulerAngles = new Vector3(0f, 0f, 300f);
		}
		else
		{
			Debug.Log("hit is null");
			transform.eulerAngles = new Vector3(0f, 0f, 0f);
			rb2d.constraints = RigidbodyConstraints2D.FreezePositionY;
		}
	}

	private void OnCollisionEnter2D(Collision2D collider)
	{
		// Contact with anything not tagged Player, Pickup or Checkpoint removes the plane.
		if (collider.gameObject.tag != "Player" && collider.gameObject.tag != "Pickup" && collider.gameObject.tag != "Checkpoint")
		{
			gameObject.SetActive(false);
		}
	}

	private void OnBecameInvisible()
	{
		gameObject.SetActive(false);
	}

	private void Update()
	{
		Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);
		// Viewport coordinates run from 0 to 1 across the main camera's view, so any value outside
		// that range means the centre is off screen. For example, x = 1.2 is past the right edge.
		if (viewPos.x < 0f || viewPos.x > 1f || viewPos.y < 0f || viewPos.y > 1f)
		{
			OnBecameInvisible();
		}
	}
}
