/*
 * Checkpoint that the player activates once: it swaps its flag sprite, plays a sound and emits
 * particles at its respawn point, and does so repeatedly when tagged Goal. Reset reactivates the
 * children and returns the player to the respawn point. It also switches enemy children off, lets
 * every child reset itself through a message, and deactivates all missiles and tank shots.
 */
using UnityEngine;

public class IxdalioPSCheckpoint : MonoBehaviour {
	
	public Transform flag;
	
	public Sprite activeSprite;
	
	public AudioClip checkpointSound;
	public Vector2 resetPosition;
	
	Rigidbody2D playerRB;

	public int FXIndex = 4;
	IxdalioPSFXController FX;
	SoundController SFX;

	public void Start () {
		FX = IxdalioPSFXController.instance;
		SFX = SoundController.instance; 
		playerRB = IxdalioPSPlayer.instance.GetComponent <Rigidbody2D>();
		
		if (flag == null){
			// Without an assigned flag, a direct child named Flag is used.
			flag = transform.FindChild ("Flag");
		}
	}
	
	public void Reset () {
		for(int i = 0; i < transform.childCount; i++) {
			Transform wT = transform.GetChild (i);
			GameObject wGO = wT.gameObject;
			if (!wGO.activeInHierarchy) {
				wGO.SetActive (true);
			}
			// The player is moved inside the loop, so a checkpoint with no children leaves the
			// player where it is.
			playerRB.position = transform.position + (Vector3) resetPosition;
			
			// Children carrying any of these three enemy scripts are switched off again right
			// after being reactivated.
			if (wGO.GetComponent <EnemyAeroplaneScript>() != null){
				wGO.GetComponent <EnemyAeroplaneScript>().gameObject.SetActive (false);
			}

			if (wGO.GetComponent <FireEnemyScript>() != null){
				wGO.GetComponent <FireEnemyScript>().gameObject.SetActive (false);
			}
			
			
			if (wGO.GetComponent <TankScript>() != null){
				wGO.GetComponent <TankScript>().gameObject.SetActive (false);
			}
			wGO.SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
		}
		
		// Only the first container of each kind found in the scene is cleared.
		MissileContanerScript MissileContainer = (MissileContanerScript) FindObjectOfType (typeof (MissileContanerScript));
		
		if (MissileContainer != null) {

			for(int j = 0; j < MissileContainer.transform.childCount; j++) {
				if(MissileContainer.transform.GetChild(j).gameObject.activeSelf){
					MissileContainer.transform.GetChild(j).gameObject.SetActive(false);
				}
			}
			
		}

		TankerShotsContainerScript TankerShotsContainer = (TankerShotsContainerScript) FindObjectOfType (typeof (TankerShotsContainerScript));
		
		if (TankerShotsContainer != null) {
			
			for(int i = 0; i < TankerShotsContainer.transform.childCount; i++) {
				if(TankerShotsContainer.transform.GetChild(i).gameObject.activeSelf){
					TankerShotsContainer.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
			
		}


		
	}

	public void Activate () {
		if(transform.CompareTag("Goal"))
		{
			// A Goal emits every half second, starting at once, while other checkpoints emit a
			// single time.
			InvokeRepeating("EndFX",0f,0.5f);
		} else {
			EndFX();
		}
		flag.GetComponent <SpriteRenderer>().sprite = activeSprite;
		// Disabling the collider keeps the checkpoint from being activated again.
		GetComponent <Collider2D>().enabled = false;
		SFX.Play (checkpointSound, 0.95f, 1.1f);
	}

	public void EndFX() {
		// A negative FXIndex turns the effect off.
		if (FXIndex > -1) {
			FX.Emit (FXIndex, transform.position + (Vector3) resetPosition , 1);
		}
	}
	

	
	public void Disable () {
		for(int i=0;i<transform.childCount;i++){
			Transform wT = transform.GetChild (i);
			GameObject wGO = wT.gameObject;
			wGO.SendMessage ("Disable", SendMessageOptions.DontRequireReceiver);
		}
	}

	
	public void OnDrawGizmos () {
		Gizmos.color = Color.yellow;	
		Gizmos.DrawSphere (transform.position + (Vector3) resetPosition, 0.1f);
	}

	
}
