/*
 * Keeps one container object across scenes and assigns its transform to the recorder's
 * ghostPlaneContainer.
 */
using UnityEngine;

public class IxdalioPSGhostContainer : MonoBehaviour {
	
	// Strong reference
	public static IxdalioPSGhostContainer instance;
	
	public void OnApplicationQuit() {
		instance = null;
	}

	public void Awake () {
		// Strong reference
		if (instance != null) {
			Destroy(gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	public void Start () {
		IxdalioPSRecorder.instance.ghostPlaneContainer = this.transform;
		DontDestroyOnLoad(gameObject);
	}
}
