/*
 * Copies the rated-game flag between this serializable object and the PlayerData singleton, or
 * clears it there.
 */
using UnityEngine;

[System.Serializable]
class GameProgress
{
	private bool hasRatedGame;

	public void GetGameDataValues()
	{
		hasRatedGame = PlayerData.GetInstance ().HasRatedGame;
	}

	public void SetGameDataValues()
	{
		PlayerData.GetInstance ().HasRatedGame = hasRatedGame;
	}

	public void ResetGameDataValues()
	{
		PlayerData.GetInstance ().HasRatedGame = false;
	}
	
}
