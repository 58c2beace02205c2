/*
 * Keeps eight letter tiles in a fixed pool and deals their letters and scores from a shuffled bag.
 * Update moves each tile between its board slot and the word row. A move is started by filling in
 * a tile's startPos, targetPos, timer and total time, and Update eases the tile until the total
 * time has passed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's eight letter tiles (index = board position). Letters are dealt from a shuffled bag
/// holding the English letters as often as a Scrabble set does, and score as Scrabble letters.
/// Tapped tiles move up to the word row and back.
/// </summary>
public class TileSpawner : MonoBehaviour
{
	public enum TileType
	{
		wood
	}

	/// <summary>
	/// Pool index doubles as board slot, so slots 0..7 sit at x = 0, 110, ... 770 on the board row.
	/// </summary>
	public const int kPoolSize = 8;
	public const float kTileSpacing = 110f;
	public const float kWordRowHeight = 150f;
	public const float kMoveTime = 0.2f;

	private const string kLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	/// <summary>
	/// Parallel to kLetters by index, as is m_aLetterScores; the counts add up to 98, so a fresh
	/// bag covers twelve full deals of eight with two letters left over.
	/// </summary>
	private int[] m_aLetterCounts = { 9, 2, 2, 4, 12, 2, 3, 2, 9, 1, 1, 4, 2, 6, 8, 2, 1, 6, 4, 6, 4, 2, 2, 1, 2, 1 };
	private int[] m_aLetterScores = { 1, 3, 3, 2, 1, 4, 2, 4, 1, 8, 5, 1, 3, 1, 1, 3, 10, 1, 1, 1, 1, 4, 4, 8, 4, 10 };

	private List<Tile> m_TilePool = new List<Tile>();
	private List<char> m_LetterBag = new List<char>();

	/// <summary>
	/// Set in Awake; getCmp falls back to a scene search only if it is asked for before then.
	/// </summary>
	private static TileSpawner s_Instance;

	public static TileSpawner getCmp()
	{
		if (s_Instance == null)
		{
			s_Instance = FindObjectOfType(typeof(TileSpawner)) as TileSpawner;
		}
		return s_Instance;
	}

	void Awake()
	{
		s_Instance = this;
		Object tilePrefab = Resources.Load("Prefabs/Tile");
		for (int i = 0; i < kPoolSize; i++)
		{
			GameObject tileObject = Instantiate(tilePrefab) as GameObject;
			tileObject.name = "Tile" + i;
			tileObject.transform.SetParent(transform, false);
			tileObject.transform.localPosition = vGetBoardPosition(i);

			Tile tile = tileObject.GetComponent<Tile>();
			// All three positions match the slot and the lerp is at 1, so each tile starts out
			// settled where it was placed.
			tile.homePosition = tile.startPos = tile.targetPos = tileObject.transform.localPosition;
			tile.fLerpValue = 1f;
			m_TilePool.Add(tile);
		}
		vDealAll();
	}

	void Update()
	{
		foreach (Tile tile in m_TilePool)
		{
			// A total time of zero or less marks a tile that is not moving; it is skipped
			// untouched.
			if (tile.transitionTotalTime <= 0f)
				continue;

			tile.transitionTimer += Time.deltaTime;
			// Example: with kMoveTime 0.2, after 0.05 s the value is 0.25, a quarter of the way;
			// the clamp makes an overshooting frame land exactly on the target.
			tile.fLerpValue = Mathf.Clamp01(tile.transitionTimer / tile.transitionTotalTime);
			tile.transform.localPosition = Vector3.Lerp(tile.startPos, tile.targetPos, tile.fLerpValue);
			if (tile.fLerpValue >= 1f)
			{
				// Zeroing the total time ends the move, so later frames skip the tile until
				// vMoveTile starts another.
				tile.transitionTotalTime = 0f;
			}
		}
	}

	public List<Tile> getTilePool()
	{
		return m_TilePool;
	}

	public int nGetLetterScore(char letter)
	{
		// Upper-casing lets lower-case letters score too, and anything outside A..Z scores 0; for
		// example 'q' becomes 'Q' at index 16, which scores 10.
		int iIndex = kLetters.IndexOf(char.ToUpper(letter));
		return iIndex < 0 ? 0 : m_aLetterScores[iIndex];
	}

	public Vector3 vGetBoardPosition(int iPosition)
	{
		return new Vector3(iPosition * kTileSpacing, 0f, 0f);
	}

	public Vector3 vGetWordPosition(int iSlot)
	{
		return new Vector3(iSlot * kTileSpacing, kWordRowHeight, 0f);
	}

	public void vMoveTile(Tile tile, Vector3 target)
	{
		// Starting from the current position lets a new move take over mid-flight without the tile
		// jumping.
		tile.startPos = tile.transform.localPosition;
		tile.targetPos = target;
		tile.transitionTimer = 0f;
		tile.transitionTotalTime = kMoveTime;
		tile.fLerpValue = 0f;
	}

	public void vSendTileHome(Tile tile)
	{
		vMoveTile(tile, vGetBoardPosition(m_TilePool.IndexOf(tile)));
	}

	private char cDrawLetter()
	{
		// The bag is refilled only once it is empty, so one deal can take letters from the end of
		// one bag and the start of the next.
		if (m_LetterBag.Count == 0)
		{
			vFillBag();
		}
		// Drawing from the end makes removal cheap; the bag order is set when it is filled.
		char letter = m_LetterBag[m_LetterBag.Count - 1];
		m_LetterBag.RemoveAt(m_LetterBag.Count - 1);
		return letter;
	}

	private void vFillBag()
	{
		m_LetterBag.Clear();
		for (int i = 0; i < kLetters.Length; i++)
		{
			for (int n = 0; n < m_aLetterCounts[i]; n++)
			{
				m_LetterBag.Add(kLetters[i]);
			}
		}
		m_LetterBag.Shuffle();
	}

	public void vDealLetter(Tile tile)
	{
		tile.vDeletePowerup();
		tile.setLetter(cDrawLetter());
		tile.setScore(nGetLetterScore(tile.letter));
	}

	public void vDealAll()
	{
		foreach (Tile tile in m_TilePool)
		{
			vDealLetter(tile);
		}
	}

	/// <summary>
	/// A shuffle: the bag is filled and mixed anew and every tile gets a new letter from it.
	/// </summary>
	public void vShuffle()
	{
		// The bag is refilled first, so the letters still left in the old bag are thrown away
		// before the deal.
		vFillBag();
		vDealAll();
	}
}
