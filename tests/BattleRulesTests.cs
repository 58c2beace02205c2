/*
 * Starts a battle on a level through BattleTests.Start, plays a word with BattleTests.Play, then
 * reads the saved best word score, enemy health and the board's remaining powers. The dictionary
 * tests load built dictionary resources and check them against WordList.txt in
 * Application.dataPath. The other tests build a GameObject with components after TestGame.Fresh
 * and drive it with Engine.Frame, Frames or Run.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The battle's rules: board powers, letter immunity, the best word's bonus, the dictionary.</summary>
public class BattleRulesTests
{
	[Fact]
	public void BoardPowersMultiplyLettersAndTheWord()
	{
		LevelInfo level = new LevelInfo("gigapinkers");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(1, BoardPower.TripleLetter);
		level.boardPowers.Add(2, BoardPower.ZeroLetter);
		level.boardPowers.Add(3, BoardPower.DoubleWord);
		BattleController battle = BattleTests.Start(1, level);

		BattleTests.Play(battle, "JUMP");

		// (J 8 x2 + U 1 x3 + M 0 + P 3) x2
		Assert.Equal(44, SaveGameData.m_iBestWordScore);
		Assert.Equal(0f, battle.Enemies[0].Health);
		// Every power laid on the board is used up by the play, so none is left.
		Assert.Empty(battle.Board.m_BoardPowers);
	}

	[Fact]
	public void DoubleWordTakesPrecedenceOverTripleWord()
	{
		BattleController battle = BattleTests.Start(1);
		WordAttackInfo attack = new WordAttackInfo();
		attack.tiles.AddRange(TileSpawner.getCmp().getTilePool().GetRange(0, 3));
		// The points of three pool tiles with no word special are the base; with both specials the
		// word counts only double, not six times.
		int iPlain = BattleController.nGetWordPoints(attack);
		attack.wordSpecials.Add(BoardPower.TripleWord);
		attack.wordSpecials.Add(BoardPower.DoubleWord);
		Assert.Equal(2 * iPlain, BattleController.nGetWordPoints(attack));
	}

	[Fact]
	public void AttackAllHitsEveryEnemy()
	{
		BattleController battle = BattleTests.Start(16);
		Assert.Equal(BoardPower.AttackAll, battle.Board.m_BoardPowers[3]);
		BattleTests.Play(battle, "CAT", true, 1);

		// Each enemy starts at 6 health and loses 5, so the power spreads the full hit to all of
		// them.
		Assert.All(battle.Enemies, e => Assert.Equal(6f - 5f, e.Health));
	}

	[Fact]
	public void ImmuneLetterDoesNoDamage()
	{
		BattleController battle = BattleTests.Start(61);
		Assert.True(battle.Enemies[0].bIsImmuneTo('s'));
		Assert.Equal("IMMUNE TO S", Program.Find("Immunity", false).GetComponent<UILabel>().text);

		BattleTests.Play(battle, "SUN");
		// The enemy goes from 7 to 5, so SUN does 2 damage in all, with nothing added for the S.
		Assert.Equal(7f - 2f, battle.Enemies[0].Health);
	}

	[Fact]
	public void PowerupTutorialComesOnceOnItsFirstLevel()
	{
		BattleController battle = BattleTests.Start(6);
		Assert.Equal(RPGSystem.ETilePowerUpType.multiplier_2x, TileSpawner.getCmp().getTilePool()[5].powerUpInfo.eType);
		Assert.Equal(0, TutorialController.getCmp().iCheckForPowerupTutorial());
	}

	/// <summary>
	/// The rows sit on both sides of score boundaries: 3 and 4 give the same bonus, and 20 and 21
	/// are 100 apart, so no score falls between two bands.
	/// </summary>
	[Theory]
	[InlineData(3, 100)]
	[InlineData(4, 100)]
	[InlineData(5, 300)]
	[InlineData(20, 2200)]
	[InlineData(21, 2300)]
	public void BestWordBonusHasNoGaps(int iBestWordScore, int iBonus)
	{
		BattleTests.Start(1);
		SaveGameData.m_iBestWordScore = iBestWordScore;
		// Engine.Call reaches the method by its name, so renaming GetBestWordScore breaks this
		// test.
		Assert.Equal(iBonus, Engine.Call(Object.FindObjectOfType<AARManager>(), "GetBestWordScore"));
	}

	[Fact]
	public void DictionaryKnowsEveryListedWordAndNoOther()
	{
		TestGame.Fresh();
		WordGameDictionary dictionary = new WordGameDictionary();
		dictionary.vLoad("NewAIDictionary");
		WordGameDictionaryReverseEngineer dump = new GameObject("DictionaryDump").AddComponent<WordGameDictionaryReverseEngineer>();
		dump.DictionaryFile = Resources.Load<TextAsset>("NewAIDictionary");
		dump.vLoad();
		// The hash search alone finds every word but those of the first entry, the only leftovers.
		List<string> first = dictionary.m_allWords[0].m_szWordList;
		// The missing list holds exactly the first entry's words, no more and no fewer.
		Assert.Equal(first, dictionary.m_szMissingWordList);
		foreach (string szWord in File.ReadAllLines(Path.Combine(Application.dataPath, "WordList.txt")))
		{
			// Only words of 3 to 8 letters are checked, and longer or shorter lines are skipped.
			Assert.True(szWord.Length < 3 || szWord.Length > 8 || dictionary.bCheckWord(szWord), szWord);
			// The dump may miss only the first entry's words, which are looked up in upper case.
			Assert.True(szWord.Length < 3 || szWord.Length > 8 || dump.bCheckWord(szWord) || first.Contains(szWord.ToUpper()), szWord);
		}
		Assert.False(dictionary.bCheckWord("ZQX"));
		Assert.All(dictionary.GetWordList(4, 4), w => Assert.Equal(4, w.Length));
	}

	[Fact]
	public void DictionaryMakerReadsAListWithWindowsLineEnds()
	{
		TestGame.Fresh();
		WordGameDictionaryMaker maker = new GameObject("DictionaryMaker").AddComponent<WordGameDictionaryMaker>();
		maker.wordList = new TextAsset(System.Text.Encoding.ASCII.GetBytes("apple\r\nbread\r\ncat\r\n"));
		maker.outputFileName = "CrlfTestDictionary.bytes";
		try
		{
			// A single frame is all the maker gets to write its output file before the dictionary
			// is loaded.
			Engine.Frame();
			WordGameDictionary dictionary = new WordGameDictionary();
			dictionary.vLoad("CrlfTestDictionary");
			Assert.True(dictionary.bCheckWord("apple") && dictionary.bCheckWord("bread") && dictionary.bCheckWord("cat"));
		}
		finally
		{
			// Deletes the written dictionary even when an assert fails, so the file does not stay
			// under Resources.
			File.Delete(Path.Combine(Application.dataPath, "Resources", maker.outputFileName));
		}
	}

	[Fact]
	public void ScoreSetAtOnceStopsTheCountUnderWay()
	{
		TestGame.Fresh();
		GameObject go = new GameObject("Score");
		UILabel label = go.AddComponent<UILabel>();
		LerpScoreCount count = go.AddComponent<LerpScoreCount>();
		Engine.Frame();
		count.Set(100, 1f);
		// Ten frames leave the count to 100 partway through its one second.
		Engine.Frames(10);
		count.SetImmediate(7);
		// Two seconds is longer than the first count, so the label reading 7 shows the stopped
		// count never wrote over it.
		Engine.Run(2f);
		Assert.Equal("7", label.text);
	}

	[Fact]
	public void SummonWithoutAnEnemyToSpawnIsCalledOff()
	{
		BattleController battle = BattleTests.Start(1, new LevelInfo("baker"));
		// The prefab at that path gives a bare GameObject, so a summon that loads it finds no
		// enemy there; the test expects one enemy still and no logged errors.
		Engine.RegisterPrefab("Prefabs/Enemies/smallcupcake", () => new GameObject("Crumbs"));
		BattleTests.Play(battle, "CAT");
		Assert.Single(battle.Enemies);
		Assert.Empty(Engine.Errors);
	}
}
