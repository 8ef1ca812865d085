/// <summary>
/// Identifiers for player name, best and last committed scores, top list, connectivity.
/// </summary>
public enum GameEnums{
	PlayerName,
	PlayerBestScore,
	GlobalTop15,
	HasInternet,
	LastCommitedScore
}
