using System.Collections.Generic;

/// <summary>
/// The board powers of the current wave, by tile position (0-7, the index of the tile in the
/// TileSpawner's pool). Each shows on its tile's BonusSprite and applies once: to the first word
/// played with the tile at that position.
/// </summary>
public class Board
{
	public Dictionary<int, BoardPower> m_BoardPowers = new Dictionary<int, BoardPower>();

	public void vSetPowers(Dictionary<int, BoardPower> boardPowers)
	{
		m_BoardPowers = new Dictionary<int, BoardPower>(boardPowers);

		List<Tile> tilePool = TileSpawner.getCmp().getTilePool();
		for (int i = 0; i < tilePool.Count; i++)
		{
			Tile tile = tilePool[i];
			if (tile.BonusSprite == null)
				continue;

			BoardPower power;
			bool bHasPower = m_BoardPowers.TryGetValue(i, out power);
			NGUITools.SetActive(tile.BonusSprite.gameObject, bHasPower);
			if (bHasPower)
			{
				tile.BonusSprite.spriteName = "bonus_" + power;
				if (tile.BonusLabel != null)
				{
					tile.BonusLabel.text = szGetShortName(power);
				}
			}
		}
	}

	public static string szGetShortName(BoardPower power)
	{
		switch (power)
		{
			case BoardPower.DoubleLetter: return "DL";
			case BoardPower.TripleLetter: return "TL";
			case BoardPower.ZeroLetter: return "0L";
			case BoardPower.DoubleWord: return "DW";
			case BoardPower.TripleWord: return "TW";
			default: return "ALL";
		}
	}

	/// <summary>
	/// Letter powers go to tileSpecials, word powers (double, triple word, attack all) to
	/// wordSpecials. Tiles that are not on the board (an enemy's) get none.
	/// </summary>
	public void ApplyPowers(WordAttackInfo attackInfo)
	{
		List<Tile> tilePool = TileSpawner.getCmp().getTilePool();
		foreach (Tile tile in attackInfo.tiles)
		{
			int iPosition = tilePool.IndexOf(tile);
			BoardPower power;
			if (!m_BoardPowers.TryGetValue(iPosition, out power))
				continue;

			if (power == BoardPower.DoubleLetter || power == BoardPower.TripleLetter || power == BoardPower.ZeroLetter)
			{
				attackInfo.tileSpecials[tile] = power;
			}
			else if (!attackInfo.wordSpecials.Contains(power))
			{
				attackInfo.wordSpecials.Add(power);
			}
			m_BoardPowers.Remove(iPosition);
		}
	}
}
