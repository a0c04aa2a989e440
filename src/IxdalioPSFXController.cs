/*
 * Singleton pool of particle effects that survives scene loads. Each direct child must carry a
 * ParticleSystem, and its child order is the index used by Emit and Play.
 */
using UnityEngine;

public class IxdalioPSFXController : MonoBehaviour {

	ParticleSystem[] FX;
	public static IxdalioPSFXController instance;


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
		GetFXtoArray();
	}

	public void GetFXtoArray () {
		FX = new ParticleSystem[transform.childCount];
		
		for(int i=0;i<transform.childCount;i++){
			FX[i] = transform.GetChild (i).GetComponent <ParticleSystem>();
			// Each effect and its direct children are stopped and set not to loop, so they fire
			// only on request.
			FX[i].Stop ();
			FX[i].loop = false;

			for (int j = 0; j < FX[i].transform.childCount; j++) {
				FX[i].transform.GetChild(j).GetComponent<ParticleSystem>().loop = false;
			}
		}
	}
	
	public void Emit (int index, Vector2 pos, int amount) {
		FX[index].transform.position = pos;
		FX[index].Emit (amount);
	}
	
	public void Play (int index, Vector2 pos) {
		FX[index].transform.position = pos;
		// Restarts the system with a tiny simulated step, then plays it, children included.
		FX[index].Simulate (0.005f, true);
		FX[index].Play (true);
	}
}
