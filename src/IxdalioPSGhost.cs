/*
 * Replays recorded positions and rotations, one entry per recorder.recordSpeed interval, and emits
 * smoke while playback runs. Effects play on the first entry and on the recorded death index. With
 * autoRepeat it restarts from the first entry; otherwise it stops on the last one.
 */
using System.Collections;
using UnityEngine;

public class IxdalioPSGhost : MonoBehaviour {

	[HideInInspector]
	public ArrayList ghostPositions, ghostRotations;
	public bool autoRepeat = false;
	[HideInInspector]
	public int deathTime = 0;

	private int playbackCounter = 0;
	private IxdalioPSCamera cam;
	private IxdalioPSFXController FX;
	private IxdalioPSRecorder recorder;
	private float smokeEmitEverySecond = 0.05f;

	public void Start(){
		GetReferencesToSingletons();
	}

	public void GetReferencesToSingletons(){
		cam = IxdalioPSCamera.instance;
		FX = IxdalioPSFXController.instance;
		recorder = IxdalioPSRecorder.instance;
	}

	public void Clear(){
		CancelInvoke();
		// Moves the ghost to y = 100, keeping its x, before deactivating it.
		transform.position = new Vector2(transform.position.x, 100f);	
		gameObject.SetActive(false);
	}

	public void StartPlayback(){
		if (ghostPositions != null){

			gameObject.SetActive(true);

			playbackCounter = 0;
			CancelInvoke("Playback");
			Invoke("Playback", recorder.recordSpeed);
			if (smokeEmitEverySecond > 0f)
				Invoke("EmitSmoke", smokeEmitEverySecond);
		}
	}

	public void EmitSmoke(){
		FX.Emit(3, transform.position, 1);	
		Invoke("EmitSmoke", smokeEmitEverySecond);
	}

	public void Playback(){

		// Past the last entry (e.g. counter 10 with 10 entries), playback either wraps to 0 or
		// clamps to 9 and cancels both repeating calls.
		if (playbackCounter > ghostPositions.Count - 1){
			if (autoRepeat){
				if (cam.follow == transform)
					cam.Follow(transform);
				playbackCounter = 0;
			}else{
				playbackCounter = ghostPositions.Count - 1;
				CancelInvoke("Playback");	
				CancelInvoke("EmitSmoke");
				return;
			}
		}


		if (deathTime == playbackCounter){
			FX.Play(5, transform.position);
		}
		else if (playbackCounter == 0){
			FX.Play(6, transform.position);	
		}

		// Both lists are read at the same index, so ghostRotations needs at least as many entries
		// as ghostPositions.
		transform.position = (Vector3)ghostPositions[playbackCounter];
		transform.rotation = (Quaternion)ghostRotations[playbackCounter];	
		

		playbackCounter++;
		
		Invoke("Playback", recorder.recordSpeed);	

	}

}
