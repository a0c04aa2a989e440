/*
 * Controls the player's plane as a persistent singleton. A button or mouse press sets thrust. The
 * first press with life left makes the camera follow, and once the camera has caught up it starts
 * the engine, the level timer and the ghost recorder. FixedUpdate turns held thrust into pitching
 * up and released thrust into nosing down, while always pushing forward by engine power.
 * Collisions and triggers drain life, cause crashes, collect pickups, set checkpoints and reach
 * the goal. Crash schedules Reset, which waits until the plane has nearly stopped before restoring
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class IxdalioPSPlayer : MonoBehaviour
{
	[Tooltip("Airplane won't move without the engine running.")]
	public bool engineOn;

	private bool thrust;

	private bool loop;

	/// <summary>
	/// Grows while thrust is released and shrinks twice as fast while throttling. It is clamped to
	/// 0..1 before being used as the nose-down blend rate.
	/// </summary>
	private float dropCounter;

	/// <summary>
	/// Ramps toward 1 while throttling and is set back to 0 on release.
	/// </summary>
	private float thrustCounter;

	private ParticleSystem smokePS;

	private Vector2 startPosition;

	private IxdalioPSCheckpoint checkpoint;

	private float saveDrag;

	private bool reachedGoal;

	/// <summary>
	/// Stars collected since the last checkpoint. On a crash they are subtracted from the level
	/// total.
	/// </summary>
	private int checkPointStarCounter;

	/// <summary>
	/// Health from 0 to 1. Ground contact drains it, throttling refills it, and Fire or Enemy
	/// contact sets it to 0.
	/// </summary>
	private float life = 1f;

	/// <summary>
	/// Multiplier on the forward force. A speed pickup can raise it, after which it decays back to
	/// 1. After the goal it decays to 0 and the engine stops.
	/// </summary>
	private float enginePower = 1f;

	[Tooltip("Gravity when not controlling plane.")]
	public float gravityOff = 0.7f;

	[Tooltip("Gravity when controlling plane.")]
	public float gravityOn = 0.5f;

	[Tooltip("How fast will the plane steer.")]
	public float steeringAngle = 250f;

	[Tooltip("How much damage taken on collisions.")]
	public float collisionMultiplier = 10f;

	[Tooltip("How high up can the plane fly.")]
	public float maxFlightHeight = 2.5f;

	private bool canPlayHitSound = true;

	[Tooltip("Sound to play when player crashes into ground")]
	public AudioClip hitSound;

	[Tooltip("Sound to play when player crashes and dies")]
	public AudioClip crashSound;

	[Tooltip("Sound to play when engine is running")]
	public AudioClip engineSound;

	public float engineVolume = 0.25f;

	private float fuelPower;

	public float fuelIncrement;

	public float maxFuelPower = 100f;

	public UnityEngine.UI.Text DebugText;

	private IxdalioPSCamera cam;

	private IxdalioPSFXController FX;

	private IxdalioPSGameController game;

	[Tooltip("Transform containing smoke trails.")]
	public Transform smokeTR;

	private bool rotateButtonPressed;

	[Tooltip("Reference to the ghost recorder.")]
	public IxdalioPSRecorder recorder;

	[HideInInspector]
	public AudioSource sound;

	public Rigidbody2D cacheRB;

	public static IxdalioPSPlayer instance;

	public void OnApplicationQuit()
	{
		instance = null;
	}

	public void Awake()
	{
		// A second copy destroys itself, and the surviving copy persists across scene loads.
		if (instance != null)
		{
			Object.Destroy(gameObject);
			return;
		}
		instance = this;
		Object.DontDestroyOnLoad(gameObject);
	}

	public void Start()
	{
		GetReferencesToSingletons();
		cacheRB = GetComponent<Rigidbody2D>();
		saveDrag = cacheRB.drag;
		smokePS = smokeTR.GetComponent<ParticleSystem>();
		smokePS.Stop();
		startPosition = cacheRB.position;
		sound = GetComponent<AudioSource>();
		sound.clip = engineSound;
		sound.Play();
		sound.volume = 0f;
		// With a game controller present the plane starts inactive. Without one it runs on its
		// own.
		if (game != null)
		{
			gameObject.SetActive(false);
		}
	}

	public void GetReferencesToSingletons()
	{
		cam = IxdalioPSCamera.instance;
		game = IxdalioPSGameController.instance;
		FX = IxdalioPSFXController.instance;
		recorder = IxdalioPSRecorder.instance;
	}

	public void Update()
	{
		// Input counts only before the goal, and only in "Game" mode or when there is no game
		// controller.
		if ((Input.GetButtonDown("Jump") || Input.GetMouseButtonDown(0)) && !reachedGoal && ((game != null && game.mode == "Game") || game == null))
		{
			thrust = true;
			if (life > 0f && !engineOn)
			{
				cam.Follow(transform);
				// The engine only starts once the camera is within 5 units of its offset from the
				// plane. Earlier taps only set thrust and call Follow.
				if (Mathf.Abs(cam.transform.position.x - cacheRB.position.x - cam.cameraOffset.x) < 5f)
				{
					engineOn = true;
					smokePS.Play();
					if (game != null)
					{
						game.level.StartTimer();
					}
					if (recorder != null)
					{
						recorder.StartRecord();
					}
				}
			}
		}
		if (Input.GetButtonUp("Jump") || Input.GetMouseButtonUp(0))
		{
			thrust = false;
		}
	}

	/// <summary>
	/// Runs the same start sequence as Update for an on-screen button, but without Update's goal
	/// and mode checks.
	/// </summary>
	public void OnMoveButtonPressed()
	{
		thrust = true;
		if (life > 0f && !engineOn)
		{
			cam.Follow(transform);
			if (Mathf.Abs(cam.transform.position.x - cacheRB.position.x - cam.cameraOffset.x) < 5f)
			{
				engineOn = true;
				smokePS.Play();
				if (game != null)
				{
					game.level.StartTimer();
				}
				if (recorder != null)
				{
					recorder.StartRecord();
				}
			}
		}
	}

	public void OnMoveButtonUnPressed()
	{
		thrust = false;
	}

	public void FixedUpdate()
	{
		if (engineOn)
		{
			// The engine pitch wobbles by ±0.5, around 3 while throttling and 2.25 while gliding.
			float sinTime = Mathf.Sin(Time.time * 50f) * 0.5f;
			// Thrust has no effect at or above maxFlightHeight; the plane then behaves as if the
			// button were released.
			if (thrust && cacheRB.position.y < maxFlightHeight)
			{
				Throttle();
				sound.volume = engineVolume;
				sound.pitch = sinTime + 3f;
			}
			else
			{
				sound.pitch = sinTime + 2.25f;
				dropCounter = Mathf.Clamp01(dropCounter);
				if (cacheRB.rotation % 180f < 180f)
				{
					// The blend rate scales with dropCounter, so the nose falls slowly just after
					// release and faster the longer thrust stays off. For example, with
					// dropCounter 0.1 and deltaTime 0.02, t = 0.02 × 0.1 × 10 = 0.02.
					cacheRB.rotation = Mathf.LerpAngle(cacheRB.rotation, -45f, Time.deltaTime * dropCounter * 10f);
					loop = false;
					dropCounter += Time.deltaTime;
				}
				else
				{
					cacheRB.rotation = Mathf.LerpAngle(cacheRB.rotation, -135f, Time.deltaTime * dropCounter * 12f);
					loop = true;
					dropCounter += Time.deltaTime;
				}
				cacheRB.gravityScale = gravityOff;
				thrustCounter = 0f;
			}
			// The forward push of 800 × enginePower per second along the plane's facing applies
			// whether or not thrust is held.
			cacheRB.AddForce(transform.right * 800f * enginePower * Time.deltaTime);
			if (reachedGoal)
			{
				enginePower -= Time.deltaTime;
				Mathf.Clamp01(enginePower);
				if (enginePower <= 0f)
				{
					engineOn = false;
					cacheRB.isKinematic = true;
				}
			}
			else if (enginePower > 1f)
			{
				enginePower -= Time.deltaTime;
				if (enginePower < 1f)
				{
					enginePower = 1f;
				}
			}
		}
		else if (game != null && game.mode != "Game")
		{
			cacheRB.velocity = Vector2.zero;
		}
		else
		{
			sound.volume = Mathf.Clamp01(sound.volume - Time.deltaTime);
		}
	}

	public void Throttle()
	{
		// Called each physics step while thrust is held. dropCounter falls at twice real time, and
		// thrustCounter reaches 1 almost at once (200 per second). The plane pitches up
		// steeringAngle × thrustCounter degrees per second, gravity switches to gravityOn, and
		// life regains up to 1 per second.
		dropCounter -= Time.deltaTime * 2f;
		thrustCounter = Mathf.Clamp01(thrustCounter + Time.deltaTime * 200f);
		cacheRB.rotation += steeringAngle * thrustCounter * Time.deltaTime;
		cacheRB.gravityScale = gravityOn;
		if (life < 1f)
		{
			life = Mathf.Clamp01(life + Time.deltaTime);
		}
	}

	public void OnRotateButtonPressed()
	{
		rotateButtonPressed = true;
	}

	public void OnRotateButtonUnPressed()
	{
		rotateButtonPressed = false;
	}

	public void OnCollisionStay2D(Collision2D col)
	{
		if (col.transform.CompareTag("Ground"))
		{
			// Life drains at collisionMultiplier per second. With the default of 10, full life
			// lasts 0.1 seconds of ground contact.
			life = Mathf.Clamp01(life - Time.deltaTime * collisionMultiplier);
		}
		else if (col.transform.CompareTag("Platform") && engineOn)
		{
			// A platform touched with the engine on pushes the plane right and spins it in
			// proportion to its horizontal speed.
			cacheRB.AddForce(Vector2.right * Time.deltaTime * 100f);
			cacheRB.rotation += 180f * Time.deltaTime * cacheRB.velocity.x;
		}
		// Crash sets engineOn to false, so it fires only once per death.
		if (life == 0f && engineOn)
		{
			Crash();
		}
	}

	public void OnCollisionEnter2D(Collision2D col)
	{
		// The hit sound and effect are limited to one every 0.15 seconds; CanPlayHit re-enables
		// them.
		if (canPlayHitSound && col.transform.CompareTag("Ground"))
		{
			canPlayHitSound = false;
			Invoke("CanPlayHit", 0.15f);
			FX.Play(1, cacheRB.position);
			SoundController.instance.Play(hitSound, Random.Range(0.75f, 1f), Random.Range(1.25f, 0.75f));
		}
		// Fire and Enemy contacts kill at once and deactivate the other object. Fuel objects are
		// only deactivated.
		if (life > 0f)
		{
			if (col.gameObject.tag == "Fire")
			{
				life = 0f;
				Crash();
				col.gameObject.SetActive(false);
			}
			if (col.gameObject.tag == "Enemy")
			{
				life = 0f;
				Crash();
				col.gameObject.SetActive(false);
			}
			if (col.transform.CompareTag("Fuel"))
			{
				col.gameObject.SetActive(false);
			}
		}
	}

	public void CanPlayHit()
	{
		canPlayHitSound = true;
	}

	public void Crash()
	{
		// Lets the plane fall freely with a random push and spin, removes this checkpoint's stars
		// from the level total, and schedules Reset two seconds later.
		SoundController.instance.Play(crashSound);
		engineOn = false;
		cacheRB.drag = 0f;
		cacheRB.gravityScale = 1f;
		cacheRB.AddForce(new Vector2(Random.Range(-500, 500), Random.Range(350, 750)));
		cacheRB.AddTorque(Random.Range(-50, 50));
		cacheRB.fixedAngle = false;
		FX.Play(0, cacheRB.position);
		recorder.SetDeathTime();
		if (game != null)
		{
			game.level.starCounter -= checkPointStarCounter;
		}
		checkPointStarCounter = 0;
		if (game != null)
		{
			game.level.UpdateStars();
		}
		if (game != null)
		{
			game.level.Crash();
		}
		Invoke("Reset", 2f);
	}

	public void Restart()
	{
		ResetProperties();
		engineOn = false;
		// Unlike Reset, this also turns the engine off, snaps the camera to the plane and clears
		// the recorded ghosts.
		cam.follow = transform;
		cam.StartPosition(cacheRB.position);
		recorder.Clear();
	}

	public void Reset()
	{
		// Reset schedules itself again every second until the speed is 1 or below (squared speed 1
		// also equals 1 unit per second).
		if (cacheRB.velocity.sqrMagnitude > 1f)
		{
			Invoke("Reset", 1f);
			return;
		}
		FX.Play(1, cacheRB.position);
		ResetProperties();
	}

	public void ResetProperties()
	{
		cacheRB.drag = saveDrag;
		cacheRB.isKinematic = false;
		enginePower = 1f;
		smokePS.Stop();
		recorder.StopRecord();
		life = 1f;
		cacheRB.velocity = Vector2.zero;
		cacheRB.fixedAngle = true;
		cacheRB.gravityScale = 0f;
		cacheRB.rotation = 0f;
		dropCounter = 0f;
		reachedGoal = false;
		// A reached checkpoint handles repositioning through its own Reset. Otherwise the plane
		// returns to its spawn position.
		if (checkpoint != null)
		{
			checkpoint.Reset();
		}
		else
		{
			cacheRB.position = startPosition;
		}
	}

	public void Goal()
	{
		if (game != null)
		{
			game.level.Goal();
		}
		reachedGoal = true;
		enginePower = 1f;
	}

	public void OnTriggerEnter2D(Collider2D col)
	{
		// Pickups, checkpoints and the goal need life left. Birds react even after death.
		if (life > 0f)
		{
			if (col.transform.CompareTag("Pickup"))
			{
				IxdalioPSPickup pickup = col.transform.GetComponent<IxdalioPSPickup>();
				pickup.PickMeUp();
				// A star increases both the level total and the count since the last checkpoint,
				// which Crash uses.
				if (pickup.type == "Star")
				{
					if (game != null)
					{
						game.level.starCounter++;
					}
					checkPointStarCounter++;
					if (game != null)
					{
						game.level.UpdateStars();
					}
				}
				else if (pickup.type == "Speed")
				{
					cacheRB.AddForce(Vector2.right * pickup.boostPower);
					enginePower = pickup.enginePower;
				}
				return;
			}
			if (col.transform.CompareTag("Checkpoint"))
			{
				// The previous checkpoint is disabled before the new one is activated, and the
				// per-checkpoint star count restarts at zero.
				if (checkpoint != null)
				{
					checkpoint.Disable();
				}
				checkpoint = col.GetComponent<IxdalioPSCheckpoint>();
				if (recorder != null)
				{
					recorder.Checkpoint();
				}
				checkpoint.Activate();
				checkPointStarCounter = 0;
				return;
			}
			if (col.transform.CompareTag("Goal"))
			{
				IxdalioPSCheckpoint goal = col.GetComponent<IxdalioPSCheckpoint>();
				goal.Activate();
				Goal();
				return;
			}
		}
		if (col.transform.CompareTag("Bird"))
		{
			IxdalioPSBird bird = col.GetComponent<IxdalioPSBird>();
			bird.Activate();
		}
	}
}
