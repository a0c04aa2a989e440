/*
 * Animates a perched bird that, once activated, flies off along its own right axis, tilting toward
 * its travel side, and hides itself after five seconds. Reset cancels the flight and puts the bird
 * back on its saved perch.
 */
using UnityEngine;

public class IxdalioPSBird : MonoBehaviour {
	
	bool flapping;
	public float flightSpeed = 6f;
	float speed;
	bool goRight;
	float lerpCounter;

	Vector2 savePos;
	float saveRot;
	
	Rigidbody2D cacheRB;
	Animator cAnim;
	
	public void Start () {
		cacheRB = GetComponent <Rigidbody2D>();
		// Each bird gets its own speed. With flightSpeed 6, it falls between 4.5 and 10.5.
		speed = Random.Range (flightSpeed * .75f, flightSpeed * 1.75f);
		cAnim = GetComponent <Animator>();
		
		savePos = cacheRB.position;
		saveRot = cacheRB.rotation;
		
		cAnim.Play ("Idle", 0, Random.Range (0f,1f));
	}

	public void Activate () {
		if (!flapping){
			// FlapAway reschedules itself every 0.01 seconds, so this one call keeps the flight
			// going until CancelInvoke stops it.
			Invoke ("FlapAway", 0.01f);
			
			GetComponent <Collider2D>().enabled = false;
			
			if (transform.localScale.x < 0){
				goRight = false;
			} else {
				goRight = true;
			}
			
			cAnim.Play ("Flap");
			
			
			flapping = true;
		
			Invoke ("AutoStopFlap", 5f);
		}
	}

	public void AutoStopFlap () {
		CancelInvoke ("FlapAway");
		gameObject.SetActive (false);
	}
	
	public void Reset () {
		if (flapping){
			flapping = false;
			lerpCounter = 0f;

			CancelInvoke ();
		
			cAnim.Play ("Idle", 0, Random.Range (0f,1f));
			
			cacheRB.position = savePos;
			cacheRB.rotation = saveRot;
			
			GetComponent <Collider2D>().enabled = true;
		}
	}
	
	public void FlapAway () {
		// The ramp grows by five times deltaTime per call, so movement reaches full speed after
		// 0.2 seconds of summed frame time.
		lerpCounter = Mathf.Clamp01 (lerpCounter + Time.deltaTime * 5f);
		Vector3 workVector = transform.right * Time.deltaTime * speed * lerpCounter;
		Vector2 workVector2 = new Vector2 (workVector.x, workVector.y);
		if (goRight){
			cacheRB.rotation = Mathf.Clamp (cacheRB.rotation + Time.deltaTime * 20f * speed, 0f, 75f);
			cacheRB.position += workVector2;
		} else{
			cacheRB.rotation = Mathf.Clamp (cacheRB.rotation - Time.deltaTime * 20f * speed, -75f, 0f);
			cacheRB.position -= workVector2;
		}
		Invoke ("FlapAway", 0.01f);
	}
}
