using System.Collections.Generic;

/// <summary>
/// A world: its levels in campaign order, so that levels[n] is level n.
/// </summary>
public class WorldInfo
{
	public List<LevelInfo> levels = new List<LevelInfo>();
}
