/// <summary>
/// Kind of a LevelInfo: a campaign level keeps its best score in SaveGameData.LevelScores, a
/// dungeon in SaveGameData.DungeonScores under its name.
/// </summary>
public enum LevelType
{
	DEFAULT,
	DUNGEON
}
