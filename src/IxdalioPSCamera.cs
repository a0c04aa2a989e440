/*
 * Singleton camera that survives scene loads and smoothly tracks only the x position of a target
 * plus an offset, leaving its own y and z untouched. The target defaults to the player, so
 * IxdalioPSPlayer.instance must exist before Start runs.
 */
using UnityEngine;

public class IxdalioPSCamera : MonoBehaviour {
	
	public Transform follow;
	public Vector2 cameraOffset;
	public float cameraSpeed = 5f;
	public float cameraSmooth = .1f;
	float currentVel;
	public static IxdalioPSCamera instance;
	IxdalioPSPlayer player;
	Transform playerTR;
	Transform cacheTR;

	public void OnApplicationQuit() {
		instance = null;
	}
	
	public void Awake () {
		if (instance != null){
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	
	public void Start () {
		player = IxdalioPSPlayer.instance;
		playerTR = player.transform;
		cacheTR = transform;
		
		if (follow == null){
			follow = playerTR;
		}
		StartPosition (follow.position);
	}
	
	public void Update () {
		LerpCameraPos ();
	}
	
	public void Follow (Transform f) {
		follow = f;
	}
	
	public void StartPosition (Vector2 pos) {
		cacheTR.position = new Vector3 (pos.x + cameraOffset.x, cacheTR.position.y, cacheTR.position.z);
	}
	
	public void LerpCameraPos () {
		// currentVel is carried between frames by reference so SmoothDamp can ease in and out, and
		// cameraSpeed caps the camera's speed.
		float newX = Mathf.SmoothDamp (cacheTR.position.x, follow.position.x + cameraOffset.x, ref currentVel, cameraSmooth, cameraSpeed);
		cacheTR.position = new Vector3 (newX, cacheTR.position.y, cacheTR.position.z);
	}
	
}
