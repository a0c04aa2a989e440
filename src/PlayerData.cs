/// <summary>
/// The player's data that outlives a session, saved and loaded by SaveData through GameProgress.
/// </summary>
public class PlayerData {

	private static PlayerData instance;

	public bool HasRatedGame { get; set; }

	public static PlayerData GetInstance() {
		if (instance == null) {
			instance = new PlayerData();
		}
		return instance;
	}
}
