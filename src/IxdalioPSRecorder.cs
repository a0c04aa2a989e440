/*
 * Samples the player's position and rotation every recordSpeed seconds and hands each recording to
 * a ghost plane under a container. StartRecord begins the self-repeating Record invoke. If samples
 * are left from an earlier run, it first moves to the next ghost slot with fresh lists. StopRecord
 * copies the samples into the current ghost, can start its playback and point the camera at it,
 * and cancels sampling. Clear empties the buffers and every ghost.
 */
using System.Collections;
using UnityEngine;

public class IxdalioPSRecorder : MonoBehaviour
{
	private ArrayList positions;

	private ArrayList rotations;

	public float recordSpeed = 0.01f;

	private bool recordOn;

	private int ghostCounter;

	public bool resetAllGhosts = true;

	public bool autoStartImidiatly = true;

	public Transform ghostPlaneContainer;

	public Transform playerTR;

	public bool clearOnCheckpoint;

	private IxdalioPSCamera cam;

	private IxdalioPSGameController game;

	public static IxdalioPSRecorder instance;

	public void OnApplicationQuit()
	{
		instance = null;
	}

	public void Awake()
	{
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
		cam = IxdalioPSCamera.instance;
		positions = new ArrayList();
		rotations = new ArrayList();
		game = IxdalioPSGameController.instance;
		playerTR = IxdalioPSPlayer.instance.transform;
	}

	public void Checkpoint()
	{
		if (clearOnCheckpoint)
		{
			Clear();
		}
	}

	public void StartRecord()
	{
		if (!recordOn)
		{
			recordOn = true;
			if (positions.Count > 0)
			{
				StartPlayback();
			}
			// Record schedules itself again, so sampling continues until StopRecord calls
			// CancelInvoke.
			Invoke("Record", recordSpeed);
		}
	}

	public void SetDeathTime()
	{
		// The sample count so far marks where the crash falls in the current ghost's recording.
		ghostPlaneContainer.GetChild(ghostCounter).GetComponent<IxdalioPSGhost>().deathTime = positions.Count;
	}

	public void Clear()
	{
		ghostCounter = 0;
		NewRecorderArrays();
		for (int i = 0; i < ghostPlaneContainer.childCount; i++)
		{
			ghostPlaneContainer.GetChild(i).GetComponent<IxdalioPSGhost>().Clear();
		}
	}

	public void NewRecorderArrays()
	{
		positions = new ArrayList();
		rotations = new ArrayList();
	}

	public void StartPlayback()
	{
		NewRecorderArrays();
		// The slot advances in a cycle; with three ghosts it goes 0, 1, 2, 0.
		ghostCounter++;
		if (ghostCounter > ghostPlaneContainer.childCount - 1)
		{
			ghostCounter = 0;
		}
		if (resetAllGhosts)
		{
			for (int i = 0; i < ghostPlaneContainer.childCount; i++)
			{
				ghostPlaneContainer.GetChild(i).GetComponent<IxdalioPSGhost>().StartPlayback();
				ghostPlaneContainer.GetChild(i).GetComponent<IxdalioPSGhost>().autoRepeat = false;
			}
		}
	}

	public void StopRecord()
	{
		if (recordOn)
		{
			recordOn = false;
			IxdalioPSGhost ghost = ghostPlaneContainer.GetChild(ghostCounter).GetComponent<IxdalioPSGhost>();
			// Copies are stored, so replacing the recorder's lists later does not change this
			// ghost's data.
			ghost.ghostPositions = new ArrayList(positions);
			ghost.ghostRotations = new ArrayList(rotations);
			if (autoStartImidiatly)
			{
				ghost.StartPlayback();
				cam.Follow(ghost.transform);
			}
			CancelInvoke("Record");
		}
	}

	public void Record()
	{
		positions.Add(playerTR.position);
		rotations.Add(playerTR.rotation);
		Invoke("Record", recordSpeed);
	}
}
