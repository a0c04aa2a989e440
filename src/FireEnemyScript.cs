/*
 * Keeps an enemy near the player's height and fires pooled missiles once per second. The first
 * instance to wake while the static list is null builds a shared pool of 10 inactive missiles
 * under a new container object. OnEnable restarts the firing coroutine, which reuses the first
 * inactive missile. OnDestroy sets the static list back to null, so the next instance to wake
 * builds a new pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireEnemyScript : MonoBehaviour
{
	private Rigidbody2D rb2d;
	private float posY;
	public Transform missileTransform;
	public IxdalioPSPlayer Player;
	public GameObject Missile;
	/// <summary>
	/// Static, so every instance of this script draws from the same pool.
	/// </summary>
	public static List<GameObject> missiles;
	public Vector3 startPos;

	private void Awake()
	{
		startPos = transform.position;

		if (missiles == null)
		{
			missiles = new List<GameObject>();
			createMissile();
		}
	}

	private void OnEnable()
	{
		rb2d = GetComponent<Rigidbody2D>();
		transform.position = startPos;
		Player = IxdalioPSPlayer.instance;
		StartCoroutine(FireMissile());
	}

	private void Start()
	{
	}

	private void createMissile()
	{
		GameObject container = new GameObject("MissileContainer");
		container.AddComponent<MissileContanerScript>();
		for (int i = 0; i < 10; i++)
		{
			GameObject missileObject = Instantiate(Missile, missileTransform.position, missileTransform.rotation) as GameObject;
			missileObject.transform.parent = container.transform;
			missileObject.SetActive(false);
			missiles.Add(missileObject);
		}
	}

	private IEnumerator FireMissile()
	{
		// The first shot waits one second after enabling. When every missile is in use, the loop
		// waits only one frame before checking again, not a full second.
		yield return new WaitForSeconds(1f);
		while (gameObject.activeSelf)
		{
			GameObject missile = getMissile();
			if (missile != null)
			{
				missile.transform.position = missileTransform.position;
				missile.transform.rotation = missileTransform.rotation;
				missile.SetActive(true);
				MissileScript moving = missile.GetComponent<MissileScript>();
				// The velocity is reset before FireSpeed so that a reused missile starts from the
				// reset state.
				moving.ResetVelocity();
				moving.FireSpeed();
				yield return new WaitForSeconds(1f);
			}
			else
			{
				yield return null;
			}
		}
	}

	private void Update()
	{
		// A new target height within one unit of the player's is chosen every frame. The Lerp
		// factor deltaTime moves only that fraction of the gap (about 1/60 at 60 fps), so the
		// enemy drifts instead of jumping.
		posY = Random.Range(Player.transform.position.y + 1f, Player.transform.position.y - 1f);
		Vector3 end = new Vector3(transform.position.x, posY, 0f);
		transform.position = Vector3.Lerp(transform.position, end, Time.deltaTime);
	}

	private GameObject getMissile()
	{
		// Destroyed slots are skipped. A null result means every remaining missile is active.
		for (int i = 0; i < missiles.Count; i++)
		{
			if (missiles[i] != null && missiles[i].activeInHierarchy)
			{
				continue;
			}
			if (missiles[i] != null && !missiles[i].activeInHierarchy)
			{
				return missiles[i];
			}
		}
		return null;
	}

	private void OnDestroy()
	{
		missiles = null;
	}
}
