/*
 * Enables part of an object only while it is near the player singleton. Each frame it measures the
 * distance to the player; inside the open range 0 to 8 units it switches the part on, otherwise
 * off.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraVisibleScript : MonoBehaviour
{
	private IxdalioPSPlayer player;

	// Use this for initialization
	private void Awake()
	{
		player = IxdalioPSPlayer.instance;
	}

	private void Start()
	{
		player = IxdalioPSPlayer.instance;
	}

	// Update is called once per frame
	private void Update()
	{
		float distance = Vector3.Distance(transform.position, player.transform.position);

		// A distance of exactly 0 counts as out of range, as does 8 or more. For example, 5
		// enables the part and 8 disables it.
		if (distance > 0 && distance < 8)
		{
			OnBecameVisible();
		}
		else
		{
			OnBecameInvisible();
		}
	}

	private void OnBecameInvisible()
	{
		// Objects with a BoxCollider2D toggle their Animator, not a collider. Only objects without
		// a box collider reach the PolygonCollider2D branch.
		if (gameObject.GetComponent<BoxCollider2D>())
		{
			gameObject.GetComponent<Animator>().enabled = false;
		}
		else if (gameObject.GetComponent<PolygonCollider2D>())
		{
			gameObject.GetComponent<PolygonCollider2D>().enabled = false;
		}
	}

	private void OnBecameVisible()
	{
		if (gameObject.GetComponent<BoxCollider2D>())
		{
			gameObject.GetComponent<Animator>().enabled = true;
		}
		else if (gameObject.GetComponent<PolygonCollider2D>())
		{
			gameObject.GetComponent<PolygonCollider2D>().enabled = true;
		}
	}
}
