using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it adds no logic.
/// </summary>
public class GoalScript : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
