/*
 * Drives one word battle as a state machine held in m_eState, advanced by Update, by the UI's
 * button and tile handlers, and by spells finishing. Start reads the level that QueueLevel stored
 * in PersistentData, spawns wave 1 and opens a round with the powerup phase; StartGameplay then
 * hands the player the turn. An accepted word becomes a WordAttack spell. While a spell runs,
 * Update ticks it and all input and the turn timer wait; when it reaches Done, vOnSpellDone deals
 * new letters or moves to the next queued enemy, checking for the battle's end each time. Along
 * the way the controller writes the battle's statistics into SaveGameData for the after-action
 * report.
 */
using System.Collections.Generic;
using RPGSystem;
using UnityEngine;

/// <summary>
/// Runs a battle of the queued level. A round is the player's turn (the wick counts the turn time
/// down; running out passes the turn), then each living enemy's turn, then the turn status effects
/// and poison. A wave whose enemies are all dead brings the next wave and a new round; the last wave
/// won or the player's death ends the battle with the after-action report.
/// </summary>
public class BattleController : MonoBehaviour
{
	public enum GamePlayState
	{
		PowerUps,
		PlayerTurn,
		PlayerAttack,
		EnemyTurn,
		BattleOver
	}

	/// <summary>
	/// Par is three rounds per wave; vWin counts the rounds under it, e.g. 3 waves won in 7 rounds
	/// gives 9 - 7 = 2, while 12 rounds gives 0 rather than -3.
	/// </summary>
	public const int kRoundsParPerWave = 3;

	public SFXPlayer sfxPlayer;
	public VFXPlayer vfxPlayer;
	public PowerUp powerUp;
	public TileSpawner tileSpawner;
	public AARManager aarManager;
	public Player player;
	public ShuffleController shuffleController;
	public Transform[] enemySlots;
	public UILabel wordLabel;
	public UILabel messageLabel;
	public UILabel waveLabel;
	public UILabel roundLabel;
	public UILabel shufflesLabel;
	public GameObject pausePanel;

	public bool displayUnityGUI = true;
	public float fMaxTurnTime = 40f;
	public bool m_PowerUpPhaseComplete;
	public bool bPlayOnce = true;
	public bool inOutOfHealth;
	public bool inGameplay;
	public bool inAAR;
	public bool inGetCoins;
	public bool inGetLives;
	public bool inLivesPrompt;
	public bool inHealthCongrats;

	public BattleControllerRoundInfo m_RoundInfo = new BattleControllerRoundInfo();
	public BattleControllerBattleInfo m_BattleInfo = new BattleControllerBattleInfo();
	public BattleControllerUIInfo m_UIInfo = new BattleControllerUIInfo();
	public List<Tile> m_selectedTiles = new List<Tile>();

	private LevelInfo m_LevelInfo;
	private WordGameDictionary m_Dictionary = new WordGameDictionary();
	private GamePlayState m_eState = GamePlayState.PowerUps;
	private Spell m_CurrentSpell;
	/// <summary>
	/// The tiles of the word being cast; vOnSpellDone deals a new letter onto each of them, then
	/// empties the list.
	/// </summary>
	private List<Tile> m_PlayedTiles = new List<Tile>();
	/// <summary>
	/// The enemy that single-target words hit; vRetarget keeps it if alive, else moves it to the
	/// first living enemy.
	/// </summary>
	private EnemySpawned m_Target;
	/// <summary>
	/// Seconds left in the player's turn; it only falls in PlayerTurn with no spell running, and
	/// RequestGameplayState refills it to fMaxTurnTime.
	/// </summary>
	private float m_fTurnTimer;
	private bool m_bPaused;

	/// <summary>
	/// The level that the battle scene plays when it loads next.
	/// </summary>
	public static void QueueLevel(LevelInfo levelInfo)
	{
		PersistentData.currentLevelInfo = levelInfo;
	}

	public List<CharacterBase> Enemies
	{
		get { return m_BattleInfo.Enemies; }
	}

	public WordWick WordWick
	{
		get { return m_UIInfo.wordWick; }
	}

	public PowerUp PowerupController
	{
		get { return powerUp; }
	}

	public Board Board
	{
		get { return m_BattleInfo.board; }
	}

	public GamePlayState State
	{
		get { return m_eState; }
	}

	public bool IsPaused
	{
		get { return m_bPaused; }
	}

	public bool isDungeon()
	{
		return PersistentData.currentLevelInfo != null && PersistentData.currentLevelInfo.type == LevelType.DUNGEON;
	}

	void Start()
	{
		m_LevelInfo = PersistentData.currentLevelInfo;
		m_Dictionary.vLoad("NewAIDictionary");

		if (!isDungeon())
		{
			// The map's level number names the level, unless it is not the queued one.
			List<LevelInfo> levels = LevelLibrary.IsLoaded() ? LevelLibrary.GetWorldInfo(0).levels : new List<LevelInfo>();
			// Example: if iCurrentLevel is 4 or -1 but the queued level sits at index 6 of world
			// 0, it becomes 6; if the queued level is not in world 0, iIndex is -1 and the number
			// stays.
			int iIndex = levels.IndexOf(m_LevelInfo);
			int iLevel = PersistentData.iCurrentLevel;
			if (iIndex >= 0 && (iLevel < 0 || iLevel >= levels.Count || levels[iLevel] != m_LevelInfo))
			{
				PersistentData.iCurrentLevel = iIndex;
			}
			SaveGameData.iLastLevelPlayed = PersistentData.iCurrentLevel;
		}

		LivesController.LoseALife();
		PersistentData.nLevelPlayCount++;

		// The per-battle statistics start over here; vWin and vLose overwrite the end health, and
		// AttackPressed raises the best word only when a score beats it.
		SaveGameData.m_nRoundsPlayed = 0;
		SaveGameData.m_iBestWordScore = 0;
		SaveGameData.m_szBestWord = string.Empty;
		SaveGameData.m_iNumRoundsUnderPar = 0;
		SaveGameData.m_fPlayerEndHealth = PersistentData.GetMaxHealth();
		SaveGameData.m_bAttackComplete = true;

		fMaxTurnTime = PersistentData.LevelRoundTime(PersistentData.iCurrentLevel);
		m_fTurnTimer = fMaxTurnTime;

		player.vSetup(PersistentData.GetMaxHealth());
		m_BattleInfo.m_Characters.Add(player);
		// The board must exist before vStartWave, which hands it the wave's powers.
		m_BattleInfo.board = new Board();
		vStartWave(1);

		inGameplay = true;
		// The powerup controller needs this back reference before vStartRound asks it to start
		// generating powerups.
		powerUp.m_battleController = this;
		vStartRound();
	}

	void Update()
	{
		if (m_bPaused)
			return;

		// Timed status effects tick every frame in every state except while paused; looping over a
		// copy lets the character list change during the loop.
		foreach (CharacterBase character in m_BattleInfo.Characters.ToArray())
		{
			if (character != null)
			{
				character.vUpdateStatusEffects();
			}
		}

		// While a spell runs, it alone advances the battle, and the turn timer stands still until
		// the spell reports Done.
		if (m_CurrentSpell != null)
		{
			m_CurrentSpell.Update();
			if (m_CurrentSpell.Phase == SpellPhase.Done)
			{
				m_CurrentSpell = null;
				vOnSpellDone();
			}
		}
		else if (m_eState == GamePlayState.PlayerTurn && inGameplay)
		{
			m_fTurnTimer -= Time.deltaTime;
			// Running out of time drops the selection and passes the turn straight to the enemies,
			// with no attack.
			if (m_fTurnTimer <= 0f)
			{
				vShowMessage("TIME IS UP");
				vClearSelection();
				vStartEnemyTurns();
			}
		}

		vRefreshHUD();
	}

	void OnGUI()
	{
		if (!displayUnityGUI)
			return;

		GUILayout.Label("Round " + m_RoundInfo.nRoundNumber + ": " + m_eState);
	}

	private bool bPlayerCanAct()
	{
		// Input counts only in the player's turn, during gameplay, unpaused and with no spell
		// running, so PlayerAttack locks out a second word until the first finishes.
		return m_eState == GamePlayState.PlayerTurn && inGameplay && !m_bPaused && m_CurrentSpell == null;
	}

	public void vPause(bool bPause)
	{
		m_bPaused = bPause;
	}

	public void PausePressed()
	{
		vPause(true);
		NGUITools.SetActive(pausePanel, true);
	}

	public void ResumePressed()
	{
		NGUITools.SetActive(pausePanel, false);
		vPause(false);
	}

	public void RequestGameplayState(GamePlayState state)
	{
		// Entering PlayerTurn cancels any running spell, empties the enemy queue and refills the
		// timer, so the player's turn starts clean.
		m_eState = state;
		if (state == GamePlayState.PlayerTurn)
		{
			m_CurrentSpell = null;
			m_RoundInfo.queuedTurnOwners.Clear();
			m_RoundInfo.turnOwner = player;
			m_fTurnTimer = fMaxTurnTime;
		}
	}

	/// <summary>
	/// The powerup phase is over: the round's player turn begins.
	/// </summary>
	public void StartGameplay()
	{
		// Rounds are counted when the player's turn begins, not when the powerup phase opens; this
		// count feeds par in vWin.
		m_RoundInfo.nRoundNumber++;
		SaveGameData.m_nRoundsPlayed = m_RoundInfo.nRoundNumber;

		if (bPlayOnce)
		{
			bPlayOnce = false;
			vPlaySound("GoSound");
		}

		RequestGameplayState(GamePlayState.PlayerTurn);
		vShowMessage("YOUR TURN");
	}

	private void vStartRound()
	{
		// Each round opens with the powerup phase and no turn owner; it lasts until StartGameplay
		// is called.
		m_eState = GamePlayState.PowerUps;
		m_RoundInfo.turnOwner = null;
		m_PowerUpPhaseComplete = false;
		powerUp.vStartGeneratingPowerups();
	}

	private void vEndRound()
	{
		// Turn effects and poison act once per round, after every enemy has moved, and can kill,
		// so the battle end is checked only after them.
		foreach (CharacterBase character in m_BattleInfo.Characters.ToArray())
		{
			if (character != null && character.IsAlive)
			{
				character.vUpdateStatusEffectsOnTurn();
			}
		}

		if (!bCheckBattleEnd())
		{
			vStartRound();
		}
	}

	/// <summary>
	/// True when the round is over because the battle ended or the next wave came.
	/// </summary>
	private bool bCheckBattleEnd()
	{
		// A dead player loses even if the last enemy died too. Example with 3 waves: all enemies
		// dead in wave 2 starts wave 3 and a fresh round and returns true, so callers must not
		// start their own next step; in wave 3 it is a win.
		if (!player.IsAlive)
		{
			vLose();
			return true;
		}

		foreach (CharacterBase enemy in Enemies)
		{
			if (enemy.IsAlive)
			{
				vRetarget();
				return false;
			}
		}

		if (m_BattleInfo.currentWave < m_LevelInfo.waves.Count)
		{
			vStartWave(m_BattleInfo.currentWave + 1);
			vStartRound();
			return true;
		}

		vWin();
		return true;
	}

	private void vStartWave(int nWave)
	{
		// Leftover enemies of the previous wave are removed from the characters and destroyed
		// before the new wave spawns.
		foreach (CharacterBase oldEnemy in Enemies)
		{
			m_BattleInfo.m_Characters.Remove(oldEnemy);
			Destroy(oldEnemy.gameObject);
		}

		m_BattleInfo.currentWave = nWave;
		// Waves are numbered from 1. Enemies beyond the number of enemySlots are not spawned, and
		// an unknown enemy leaves its slot empty rather than shifting the rest.
		WaveInfo wave = m_LevelInfo.waves[nWave - 1];
		for (int i = 0; i < wave.enemies.Count && i < enemySlots.Length; i++)
		{
			EnemySpawned enemy = SpawnEnemy(wave.enemies[i].name, wave.enemies[i]);
			if (enemy == null)
				continue;

			vPlaceEnemy(enemy, i);
			m_BattleInfo.m_Characters.Add(enemy);
			enemy.BecomeDrawn();
			enemy.ComeAlive();
		}

		// Wave powers win per position over the level's, and overridesBoardPowers drops the
		// level's entirely: level {0: DoubleLetter, 3: DoubleWord} with wave {3: TripleLetter}
		// gives {0: DoubleLetter, 3: TripleLetter}, or just {3: TripleLetter} when overriding.
		Dictionary<int, BoardPower> boardPowers = new Dictionary<int, BoardPower>();
		if (!wave.overridesBoardPowers)
		{
			foreach (KeyValuePair<int, BoardPower> power in m_LevelInfo.boardPowers)
			{
				boardPowers[power.Key] = power.Value;
			}
		}
		foreach (KeyValuePair<int, BoardPower> power in wave.boardPowers)
		{
			boardPowers[power.Key] = power.Value;
		}
		m_BattleInfo.board.vSetPowers(boardPowers);

		// Clearing the target first makes vRetarget pick the first living enemy of the new wave.
		m_Target = null;
		vRetarget();
		vShowMessage("WAVE " + nWave);
		Debug.Log("Wave " + nWave + " of " + m_LevelInfo.waves.Count);
	}

	public EnemySpawned SpawnEnemy(string szName, WaveEnemyInfo waveEnemyInfo)
	{
		// Returns null for a name the library lacks; otherwise the prefab is loaded from Resources
		// by the info's prefab name.
		CharacterBaseInfo info = EnemyLibrary.GetEnemyInfo(szName);
		if (info == null)
		{
			Debug.LogError("Unknown enemy: " + szName);
			return null;
		}

		GameObject enemyObject = Instantiate(Resources.Load("Prefabs/Enemies/" + info.prefab)) as GameObject;
		enemyObject.name = info.title;
		EnemySpawned enemy = enemyObject.GetComponent<EnemySpawned>();
		enemy.Setup(info, waveEnemyInfo);
		return enemy;
	}

	private void vPlaceEnemy(EnemySpawned enemy, int iSlot)
	{
		enemy.transform.SetParent(enemySlots[iSlot], false);
		enemy.transform.localPosition = Vector3.zero;
	}

	public void AddEnemyDuringBattle(EnemySpawned enemy)
	{
		if (enemy == null)
			return;

		// A summoned enemy takes the slot just after the current enemies, its index being their
		// count.
		vPlaceEnemy(enemy, Enemies.Count);
		m_BattleInfo.m_Characters.Add(enemy);
	}

	public void ReplaceEnemy(CharacterBase oldEnemy, EnemySpawned newEnemy)
	{
		int iIndex = m_BattleInfo.m_Characters.IndexOf(oldEnemy);
		m_BattleInfo.m_Characters[iIndex] = newEnemy;
		Destroy(oldEnemy.gameObject);
	}

	public void vSetTarget(EnemySpawned enemy)
	{
		if (enemy == null || !enemy.IsAlive)
			return;

		if (m_Target != null)
		{
			m_Target.vShowTarget(false);
		}
		m_Target = enemy;
		m_Target.vShowTarget(true);
	}

	private void vRetarget()
	{
		if (m_Target != null && m_Target.IsAlive)
			return;

		foreach (CharacterBase enemy in Enemies)
		{
			if (enemy.IsAlive)
			{
				vSetTarget(enemy as EnemySpawned);
				return;
			}
		}
	}

	public void OnTileClick(Tile tile)
	{
		if (!bPlayerCanAct())
			return;

		// Clicking a selected tile sends it home and slides the rest into word positions 0 to n-1,
		// leaving no gap.
		if (m_selectedTiles.Contains(tile))
		{
			m_selectedTiles.Remove(tile);
			SnapTileToBoard(tile);
			for (int i = 0; i < m_selectedTiles.Count; i++)
			{
				tileSpawner.vMoveTile(m_selectedTiles[i], tileSpawner.vGetWordPosition(i));
			}
		}
		else
		{
			m_selectedTiles.Add(tile);
			tileSpawner.vMoveTile(tile, tileSpawner.vGetWordPosition(m_selectedTiles.Count - 1));
			// The note rises with word length and stays at Piano_8 from the eighth tile on.
			vPlaySound("Piano_" + Mathf.Min(m_selectedTiles.Count, 8));
		}
	}

	public void SnapTileToBoard(Tile tile)
	{
		tileSpawner.vSendTileHome(tile);
	}

	private void vClearSelection()
	{
		foreach (Tile tile in m_selectedTiles)
		{
			SnapTileToBoard(tile);
		}
		m_selectedTiles.Clear();
	}

	public string szGetSelectedWord()
	{
		string szWord = string.Empty;
		foreach (Tile tile in m_selectedTiles)
		{
			szWord += tile.letter;
		}
		return szWord;
	}

	/// <summary>
	/// The attack button: a word that the dictionary knows attacks the chosen enemy (every enemy when
	/// the board gives AttackAll); any other word is refused and its tiles go back.
	/// </summary>
	public void AttackPressed()
	{
		if (!bPlayerCanAct() || m_selectedTiles.Count == 0)
			return;

		string szWord = szGetSelectedWord();
		// A refused word keeps the player's turn and timer running; only the selection is dropped.
		if (!m_Dictionary.bCheckWord(szWord))
		{
			Debug.Log("Not a word: " + szWord);
			vShowMessage(szWord + " IS NOT A WORD");
			vPlaySound("Buzzer");
			vClearSelection();
			return;
		}

		WordAttackInfo attackInfo = new WordAttackInfo();
		attackInfo.word = szWord;
		attackInfo.tiles.AddRange(m_selectedTiles);
		// Powers are applied before targets are chosen because an AttackAll power in wordSpecials
		// widens the targets to every living enemy.
		Board.ApplyPowers(attackInfo);

		vRetarget();
		foreach (CharacterBase enemy in Enemies)
		{
			if (enemy.IsAlive && (enemy == m_Target || attackInfo.wordSpecials.Contains(BoardPower.AttackAll)))
			{
				attackInfo.damageTargets.Add(enemy);
			}
		}

		// The score shown and recorded is per target; the best word keeps the highest such score
		// of the battle.
		attackInfo.totalPoints = nGetWordPoints(attackInfo);
		if (attackInfo.totalPoints > SaveGameData.m_iBestWordScore)
		{
			SaveGameData.m_iBestWordScore = attackInfo.totalPoints;
			SaveGameData.m_szBestWord = szWord;
		}
		m_BattleInfo.lastHumanWord = szWord;
		m_BattleInfo.lastPlayedWord = szWord;

		m_PlayedTiles = new List<Tile>(m_selectedTiles);
		// PlayerAttack holds the timer and input until vOnSpellDone.
		m_eState = GamePlayState.PlayerAttack;
		vShowMessage(szWord + " " + attackInfo.totalPoints);
		vCastSpell(new WordAttack(player, attackInfo));
	}

	/// <summary>
	/// What the word does to one target, as WordAttack counts it; powerups that act on the attacker
	/// do no damage.
	/// </summary>
	public static int nGetWordPoints(WordAttackInfo attackInfo)
	{
		// Letter power first, then word power, per tile: a 3-point tile on TripleLetter in a
		// DoubleWord word gives 3 × 3 × 2 = 18, and a ZeroLetter tile stays 0. With both word
		// powers present, the double is used.
		int iTotal = 0;
		foreach (Tile tile in attackInfo.tiles)
		{
			if (tile.powerUpInfo != null && tile.powerUpInfo.applyToAttacker)
				continue;

			int iPoints = tile.score;
			BoardPower power;
			if (attackInfo.tileSpecials.TryGetValue(tile, out power))
			{
				if (power == BoardPower.DoubleLetter)
					iPoints *= 2;
				else if (power == BoardPower.TripleLetter)
					iPoints *= 3;
				else if (power == BoardPower.ZeroLetter)
					iPoints = 0;
			}

			if (attackInfo.wordSpecials.Contains(BoardPower.DoubleWord))
				iPoints *= 2;
			else if (attackInfo.wordSpecials.Contains(BoardPower.TripleWord))
				iPoints *= 3;

			iTotal += iPoints;
		}
		return iTotal;
	}

	/// <summary>
	/// The shuffle button: new letters for every tile while shuffles are left, else the shuffle shop.
	/// </summary>
	public void ShufflePressed()
	{
		if (!bPlayerCanAct())
			return;

		// With no shuffles left the battle pauses while the shuffle screen is open.
		if (SaveGameData.iShuffles > 0)
		{
			SaveGameData.iShuffles--;
			vClearSelection();
			tileSpawner.vShuffle();
			vPlaySound("Roulette");
		}
		else
		{
			vPause(true);
			shuffleController.EnterGetShuffles();
		}
	}

	private void vCastSpell(Spell spell)
	{
		m_CurrentSpell = spell;
		spell.Execute();
	}

	private void vOnSpellDone()
	{
		// After the player's word, new letters replace the played tiles; the enemies act unless
		// the battle ended or a new wave came.
		if (m_eState == GamePlayState.PlayerAttack)
		{
			foreach (Tile tile in m_PlayedTiles)
			{
				tileSpawner.vDealLetter(tile);
			}
			m_PlayedTiles.Clear();
			m_selectedTiles.Clear();

			if (!bCheckBattleEnd())
			{
				vStartEnemyTurns();
			}
		}
		else if (m_eState == GamePlayState.EnemyTurn)
		{
			// After an enemy's spell the next queued enemy acts unless the battle ended.
			if (!bCheckBattleEnd())
			{
				vNextEnemyTurn();
			}
		}
	}

	private void vStartEnemyTurns()
	{
		m_eState = GamePlayState.EnemyTurn;
		m_RoundInfo.queuedTurnOwners.Clear();
		// The queue is fixed when the enemy phase starts, so an enemy added later first acts in
		// the next round.
		foreach (CharacterBase enemy in Enemies)
		{
			if (enemy.IsAlive)
			{
				m_RoundInfo.queuedTurnOwners.Add(enemy);
			}
		}
		vNextEnemyTurn();
	}

	private void vNextEnemyTurn()
	{
		// Frozen enemies lose one frozen turn and are skipped, and an enemy without a spell is
		// passed over; after a cast this returns and vOnSpellDone resumes it. An empty queue ends
		// the round.
		while (m_RoundInfo.queuedTurnOwners.Count > 0)
		{
			EnemySpawned enemy = m_RoundInfo.queuedTurnOwners[0] as EnemySpawned;
			m_RoundInfo.queuedTurnOwners.RemoveAt(0);
			if (enemy == null || !enemy.IsAlive)
				continue;

			m_RoundInfo.turnOwner = enemy;
			if (enemy.m_nFrozenTurns > 0)
			{
				enemy.m_nFrozenTurns--;
				enemy.StartCoroutine(enemy.ShowBubble("FROZEN"));
				continue;
			}

			Spell spell = enemy.GetTurnSpell(player, m_Dictionary);
			if (spell != null)
			{
				vShowMessage(spell.ShowAbility ? spell.DisplayName : enemy.name.ToUpper() + " ATTACKS");
				vCastSpell(spell);
				return;
			}
		}
		vEndRound();
	}

	private void vWin()
	{
		m_eState = GamePlayState.BattleOver;
		m_BattleInfo.winner = player;
		inGameplay = false;
		foreach (CharacterBase character in m_BattleInfo.Characters)
		{
			character.vStopStatusEffects();
		}

		SaveGameData.m_fPlayerEndHealth = player.Health;
		SaveGameData.m_iNumRoundsUnderPar = Mathf.Max(0, kRoundsParPerWave * m_LevelInfo.waves.Count - m_RoundInfo.nRoundNumber);
		// The highest completed map level only rises, and dungeon wins leave it alone.
		if (!isDungeon() && SaveGameData.iLastLevelPlayed > SaveGameData.iMaxLevelCompleted)
		{
			SaveGameData.iMaxLevelCompleted = SaveGameData.iLastLevelPlayed;
			PersistentData.bLevelWasJustUnlocked = true;
		}

		vShowMessage("YOU WIN");
		vPlaySound("Win");
		aarManager.vShowAARScreen(true);
	}

	private void vLose()
	{
		m_eState = GamePlayState.BattleOver;
		// The winner is whoever owned the turn when the player's death was found.
		m_BattleInfo.winner = m_RoundInfo.turnOwner;
		m_RoundInfo.queuedTurnOwners.Clear();
		SaveGameData.m_fPlayerEndHealth = player.Health;

		vShowMessage("YOU LOSE");
		vPlaySound("Fail");
		aarManager.vShowAARScreen(false);
	}

	private void vPlaySound(string szSound)
	{
		if (sfxPlayer != null)
		{
			sfxPlayer.PlayNamedSound(szSound, 1f, false);
		}
	}

	private void vShowMessage(string szMessage)
	{
		Debug.Log(szMessage);
		if (messageLabel)
		{
			messageLabel.text = szMessage;
		}
	}

	private void vRefreshHUD()
	{
		if (wordLabel)
			wordLabel.text = szGetSelectedWord();
		// Outside the player's turn the wick shows a full turn.
		if (WordWick)
			WordWick.vSetTime(m_eState == GamePlayState.PlayerTurn ? m_fTurnTimer : fMaxTurnTime, fMaxTurnTime);
		if (waveLabel && m_LevelInfo != null)
			waveLabel.text = "WAVE " + m_BattleInfo.currentWave + "/" + m_LevelInfo.waves.Count;
		if (roundLabel)
			roundLabel.text = "ROUND " + m_RoundInfo.nRoundNumber;
		if (shufflesLabel)
			shufflesLabel.text = "SHUFFLES " + SaveGameData.iShuffles;
	}
}
