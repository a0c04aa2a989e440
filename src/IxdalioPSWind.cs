/*
 * Pushes a Player-tagged body along this object's up axis while inside the trigger, pulsing
 * between 0.25 and 2.25 times the force, optionally scaled by a random fraction.
 */
using UnityEngine;

public class IxdalioPSWind : MonoBehaviour
{
	public bool random;

	public float force = 250f;

	public void OnTriggerStay2D(Collider2D other)
	{
		if (other.CompareTag("Player"))
		{
			Vector2 direction;
			if (random)
			{
				direction = transform.up * Random.value;
			}
			else
			{
				direction = transform.up;
			}
			other.GetComponent<Rigidbody2D>().AddForce(direction * force * Time.deltaTime * (Mathf.Sin(Time.time * 2f) + 1.25f));
		}
	}
}
