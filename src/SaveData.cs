using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Saves and loads GameProgress in a file under the persistent data path.
/// </summary>
public static class SaveData {

	private static string FilePath {
		get { return Path.Combine(Application.persistentDataPath, "gameProgress.dat"); }
	}

	public static void SaveProgress() {
		GameProgress data = new GameProgress();
		data.GetGameDataValues();
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream file = File.Create(FilePath)) {
			new DataContractSerializer(typeof(GameProgress)).WriteObject(file, data);
		}
	}

	/// <summary>
	/// Without a saved file the values are reset to their defaults.
	/// </summary>
	public static void LoadProgress() {
		if (!File.Exists(FilePath)) {
			new GameProgress().ResetGameDataValues();
			return;
		}
		using (FileStream file = File.OpenRead(FilePath)) {
			GameProgress data = (GameProgress)new DataContractSerializer(typeof(GameProgress)).ReadObject(file);
			data.SetGameDataValues();
		}
	}
}
