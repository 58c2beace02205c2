/*
 * Drives the social features end to end through the NewFrontEnd scene with the same typed commands
 * that Program.Command takes. Map starts a fresh game with an optional saved profile. LogIn taps a
 * login button and runs the engine until Facebook, the game's resolve and, optionally, the
 * friends' Parse data are done. Tests then assert on scene objects, the Parse users and
 * installations, FacebookStandIn.Requests and the coin balance. The helpers are internal static so
 * that SocialRulesTests can reuse them, and since the game keeps its state in statics, each test
 * starts with Map or TestGame.Fresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using Parse;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Facebook login, mail, gifts, friends' scores, the cloud save and achievements, driven through the scenes as the start's typed commands drive them.</summary>
public class SocialTests
{
	/// <summary>
	/// Each line goes to Program.Command in the given order, so a later line such as "frames 2"
	/// runs after the call before it.
	/// </summary>
	internal static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Program.Command(line);
	}

	/// <summary>A fresh game (with the saved profile that setup gives) on the map, past the start's three-second login poll.</summary>
	internal static FrontEndUI Map(Action setup = null)
	{
		// The setup runs after Fresh and is saved at once, so the profile is on disk before the
		// scene loads.
		TestGame.Fresh();
		if (setup != null)
		{
			setup();
			SaveSystem.SaveGame();
		}
		TestGame.Load("NewFrontEnd");
		// Running 3.5 seconds gets past the start's three-second login poll.
		Engine.Run(3.5f);
		return Object.FindObjectOfType<FrontEndUI>();
	}

	/// <summary>Taps that login button of FacebookRemote and waits for the game to resolve, and for the friends' Parse data.</summary>
	internal static void LogIn(string szButton = "LoginClickedFromTitleScreen", bool bFriends = true)
	{
		Do("call FacebookRemote " + szButton);
		// RunUntil must return true within its limit of 5, or the assert fails the test rather
		// than letting it go on half logged in.
		Assert.True(Engine.RunUntil(() => FB.IsLoggedIn && !WordGameSocial.isBusyResolving && WordGameSocial.myProfile.data != null, 5));
		if (bFriends)
			Assert.True(Engine.RunUntil(() => WordGameSocial.myFriendProfiles.Count > 0 && WordGameSocial.myFriendProfiles.Values.All(p => p.data != null), 30));
	}

	/// <summary>Runs the body with the setting pointed at a file of this text, then puts the setting back.</summary>
	internal static void With(string szSetting, string szJson, Action body)
	{
		// The old value, which may be null, is kept so that finally can restore or clear it.
		string szOld = Environment.GetEnvironmentVariable(szSetting);
		// A new file name on each call keeps one run from reading another's JSON.
		string szPath = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(szPath, szJson);
		Environment.SetEnvironmentVariable(szSetting, szPath);
		try
		{
			body();
		}
		finally
		{
			// The setting is restored and the file deleted even when the body throws, such as on a
			// failed assert.
			Environment.SetEnvironmentVariable(szSetting, szOld);
			File.Delete(szPath);
		}
	}

	/// <summary>The current Parse user as the server holds it.</summary>
	internal static ParseUser Stored()
	{
		// CurrentUser must not be null here, and Single throws if no user, or more than one, on
		// the server has its id.
		return ParseStandIn.Users.Single(u => u.ObjectId == ParseUser.CurrentUser.ObjectId);
	}

	internal static decimal Coins()
	{
		return Unibiller.GetCurrencyBalance("coins");
	}

	internal static List<GameObject> Rows()
	{
		List<GameObject> rows = new List<GameObject>();
		// Rows are the grid's children in transform order, which is the order the mail screen
		// shows them in.
		foreach (Transform row in Program.Find("Mail/ScrollView/Grid", false).transform)
			rows.Add(row.gameObject);
		return rows;
	}

	internal static GiftPrefab Row(string szKind)
	{
		// Single throws when the kind has no row or more than one.
		return Rows().Single(r => r.name == szKind).GetComponent<GiftPrefab>();
	}

	internal static string[] Scores(HighScoresList list)
	{
		// Trim removes the joining space when a label is empty, so a nameless row reads as just
		// its score and an empty row as an empty string.
		return list.scores.Select(s => (s.NameLabel.text + " " + s.ScoreLabel.text).Trim()).ToArray();
	}

	static string MailCount()
	{
		// A hidden badge means no mail and is reported as "0"; otherwise the count label's text is
		// returned.
		return Program.Find("MailButton/Badge", true).activeSelf ? Program.Find("MailButton/Badge/CountLabel", true).GetComponent<UILabel>().text : "0";
	}

	static int Asked(string szData)
	{
		// Counts the requests sent from id 1000001, the logged-in profile's id, that carry this
		// data.
		return FacebookStandIn.Requests.Count(r => r.From == "1000001" && r.Data == szData);
	}

	/// <summary>From the map's level intro to the report card of that level, won with one word.</summary>
	static FacebookRemote ReportCard(int nLevel)
	{
		// Opens the intro of level nLevel and presses Play, then waits up to 10 for the battle to
		// reach the player's turn.
		Do("call FrontEndUI ShowLevelIntro Level" + nLevel + "/Button", "call FrontEndUI ButtonLoadLevel PlayButton");
		BattleController battle = null;
		Assert.True(Engine.RunUntil(() => (battle = Object.FindObjectOfType<BattleController>()) != null && battle.State == BattleController.GamePlayState.PlayerTurn, 10));
		// One word wins the level, and three seconds of running bring up the report card.
		BattleTests.Play(battle, "FUZZY");
		Engine.Run(3);
		return battle.aarManager.m_facebookRemote;
	}

	[Fact]
	public void StartMakesTheAnonymousUserSavesItAndPingsTheSession()
	{
		// Level 1's best score is saved before the start so that the anonymous user can be checked
		// for it.
		Map(() => SaveGameData.LevelScores[1] = 2500);

		// The start initializes Facebook, the social layer, achievements and billing without
		// logging in to Facebook.
		Assert.True(FB.IsInitialized && WordGameSocial.isInitialized && Achievements.isLoggedIn && Unibiller.Initialised);
		Assert.False(FB.IsLoggedIn);
		Assert.NotNull(ParseUtils.sessionToken);
		ParseUser user = Stored();
		// The start makes an anonymous Parse user holding the local scores, counts one session on
		// it, and points the single installation at that user.
		Assert.Equal(1, user.Get<int>("sessionCount"));
		Assert.Equal(2500, user.Get<IList<int>>("levelScores")[1]);
		Assert.Equal(user.ObjectId, ParseStandIn.Installations.Single().Get<string>("user"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TitleScreenLoginCarriesTheProgressOverPaysTheBonusOnceAndSettingsLogOut()
	{
		FrontEndUI map = Map(() => { SaveGameData.iMaxLevelCompleted = 1; SaveGameData.LevelScores[1] = 5000; });
		FacebookRemote fb = map.m_facebookRemote;
		// The anonymous user's id is kept to show that login switches to a different,
		// Facebook-linked user.
		string szAnonymous = ParseUser.CurrentUser.ObjectId;
		Assert.True(fb.TitleScreenFacebookElement1.activeSelf && fb.TitleScreenCoinBonusElement.activeSelf);

		LogIn();
		Assert.Equal("1000001", WordGameSocial.myProfile.id);
		Assert.NotNull(map.PlayerPicture.GetComponentInChildren<UITexture>().mainTexture);
		Assert.False(fb.TitleScreenFacebookElement1.activeSelf || fb.BlockEverythingCollider.activeSelf || fb.LoadingScoresPanel.activeSelf);
		Assert.NotEqual(szAnonymous, ParseUser.CurrentUser.ObjectId);
		Assert.True(ParseFacebookUtils.IsLinked(ParseUser.CurrentUser));
		Assert.Equal("1000001", Stored().Get<string>("facebookId"));
		Assert.Equal(5000, Stored().Get<IList<int>>("levelScores")[1]);
		// The first Facebook login pays 50 coins and marks the bonus as given.
		Assert.Equal(50m, Coins());
		Assert.True(SaveGameData.bLoginFacebookBonusGiven);

		Do("call FrontEndUI EnterSettings");
		Assert.True(fb.SettingsFacebookLogOut.activeSelf && !fb.SettingsFacebookLogin.activeSelf);
		// Logging out brings back the title login element but not its coin bonus, since the bonus
		// was already paid.
		Do("call FacebookRemote LogOutFromSettings");
		Assert.False(FB.IsLoggedIn);
		Assert.True(fb.SettingsFacebookLogin.activeSelf && !fb.SettingsFacebookLogOut.activeSelf);
		Assert.True(fb.TitleScreenFacebookElement1.activeSelf && !fb.TitleScreenCoinBonusElement.activeSelf);
		LogIn("LoginClickedFromSettings", false);
		Assert.True(fb.SettingsFacebookLogOut.activeSelf && !fb.SettingsFacebookLogin.activeSelf);
		// A second login, this time from settings, pays nothing more, so the coins stay at 50.
		Assert.Equal(50m, Coins());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LevelIntroLoginShowsTheBestScoresOfThatLevelWithPictures()
	{
		FrontEndUI map = Map(() => { SaveGameData.iMaxLevelCompleted = 1; SaveGameData.LevelScores[2] = 2300; });
		LevelIntro intro = map.levelIntro;
		// Before login the intro shows its login button instead of the profiles.
		Do("call FrontEndUI ShowLevelIntro Level2/Button");
		Assert.True(intro.FacebookLogin.activeSelf && !intro.FacebookProfiles.activeSelf);

		LogIn("LoginClickedLevelIntro");
		Assert.True(intro.FacebookProfiles.activeSelf && !intro.FacebookLogin.activeSelf);
		Assert.Contains("2300", Scores(intro.li));
		// Closing and reopening the intro lists five best scores, with the player's unnamed 2300
		// second, between friends' 2340 and 2210.
		Do("key Escape", "wait 1", "call FrontEndUI ShowLevelIntro Level2/Button");
		Assert.Equal(new[] { "Gale 2340", "2300", "Dana 2210", "Ellis 1930", "Frankie 1795" }, Scores(intro.li));
		// Two frames let the profile pictures load.
		Engine.Frames(2);
		Assert.All(intro.li.scores, s => Assert.NotNull(s.Picture.mainTexture));

		Texture picture = null;
		// GetPictureNew calls back with the texture after one frame.
		map.m_facebookRemote.GetPictureNew("1000003", t => picture = t);
		Engine.Frame();
		Assert.NotNull(picture);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReportCardOfALoggedInPlayerSavesTheScoreOnlineAndShowsFriends()
	{
		Map();
		LogIn();
		FacebookRemote fb = ReportCard(1);

		Assert.True(fb.AARFacebookScores.activeSelf && !fb.AARFacebookLogin.activeSelf);
		// AARManager fills the list before it saves the new best online, so the list holds the player's earlier best (none).
		Assert.Equal(new[] { "Ellis 2050", "Gale 1990", "Dana 1840", "Frankie 1620", "Harper 1480" }, Scores(fb.m_highScoreList));
		// The won level's score, 6804, ends up at index 1 of the stored scores.
		Assert.Equal(6804, Stored().Get<IList<int>>("levelScores")[1]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReportCardLoginCarriesTheLevelOverAndShowsItsScores()
	{
		Map();
		FacebookRemote fb = ReportCard(1);
		// When logged out, the report card offers a login instead of scores.
		Assert.True(fb.AARFacebookLogin.activeSelf && !fb.AARFacebookScores.activeSelf);

		LogIn("LoginClickedFromAAR", false);
		Assert.True(fb.AARFacebookScores.activeSelf && !fb.AARFacebookLogin.activeSelf);
		// After the report-card login, the top row becomes the level's new 6804 within a limit of
		// 1.
		Assert.True(Engine.RunUntil(() => fb.m_highScoreList.scores[0].ScoreLabel.text == "6804", 1));
		Assert.Equal(6804, Stored().Get<IList<int>>("levelScores")[1]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MailRowsSendAndAcceptGiftsAndEachRequestIsDeleted()
	{
		FrontEndUI map = Map();
		LogIn();
		// The default requests give four mails before the screen opens.
		Assert.Equal("4", MailCount());
		Do("call FrontEndUI EnterMailScreen", "frames 1");
		Assert.Equal(new[] { "SendLife Dana Whitlock", "AcceptLife Ellis Moreton", "SendKey Frankie Ashby", "AcceptKey Gale Penrose" },
			Rows().Select(r => r.name + " " + r.GetComponent<GiftPrefab>().fbName.text));
		Assert.All(Rows(), r => Assert.NotNull(r.GetComponent<GiftPrefab>().fbPicture.mainTexture));
		// One life and a stamp of now keep the clock from adding a life while frames run, so the
		// accepted life alone takes lives to 2.
		SaveGameData.iLives = 1;
		PersistentData.m_LifeTimeStamp = DateTime.Now.ToFileTime();

		Row("SendLife").SendLife();
		Row("SendKey").SendKey();
		Row("AcceptLife").AcceptLife();
		Row("AcceptKey").AcceptKey();
		// Three frames let the four sends and accepts finish: each removes its row and its
		// request, and each send adds a grant for the friend who asked.
		Engine.Frames(3);
		Assert.Empty(Rows());
		Assert.Equal("0", MailCount());
		Assert.DoesNotContain(FacebookStandIn.Requests, r => r.To == "1000001");
		Assert.Contains(FacebookStandIn.Requests, r => r.To == "1000002" && r.Data == "LifeGrant");
		Assert.Contains(FacebookStandIn.Requests, r => r.To == "1000004" && r.Data == "KeyGrant");
		Assert.Equal(2, SaveGameData.iLives);
		Assert.Equal(1, SaveGameData.m_nKeys);
		Assert.Equal("You got a key from a friend! No fair!", map.l_Congrats.text);
		Assert.False(map.BlockEverythingCollider.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AskingFriendsForLivesAndKeysLogsInFirstWhenNeeded()
	{
		FrontEndUI map = Map();
		// When not logged in, asking logs in first and then sends five requests, and asking again
		// sends five more within a frame.
		Do("call FacebookRemote AskFriendsForLives");
		Assert.True(Engine.RunUntil(() => Asked("LifeRequest") == 5, 1));
		Do("call FacebookRemote AskFriendsForLives", "frames 1");
		Assert.Equal(10, Asked("LifeRequest"));

		// The same holds for keys after logging out, and the player ends logged in and unblocked.
		Do("call FacebookRemote LogOutFromSettings", "call FacebookRemote AskFriendsForKeys");
		Assert.True(Engine.RunUntil(() => Asked("KeyRequest") == 5, 1));
		Do("call FacebookRemote AskFriendsForKeys", "frames 1");
		Assert.Equal(10, Asked("KeyRequest"));
		Assert.True(FB.IsLoggedIn);
		Assert.False(map.BlockEverythingCollider.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LevelHighScoreIsSetOnParseAndTheScoresQueryAnswers()
	{
		Map();
		LogIn();
		ParseUtils.SetLevelHighScoreAsync("1000001", 4, 3100);
		// level is 1-based there: level 4 is index 3
		Assert.Equal(3100, Stored().Get<IList<int>>("levelScores")[3]);

		// The scores query finishes with an empty result.
		System.Threading.Tasks.Task<IEnumerable<ParseObject>> scores = new ParseUtils().GetAllScoresFromParse("1000001");
		Assert.Empty(scores.Result);
	}

	[Fact]
	public void AchievementsAreGrantedProgressedAndShownFromSettings()
	{
		Map();
		// An unknown name is passed as well, and the test still expects no engine errors.
		Achievements.GrantAchievement("knock_out");
		Achievements.UpdateAchievementProgress("collector", 40f);
		Achievements.GrantAchievement("unknown");
		StringWriter shown = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured while the achievements screen prints progress, and finally
		// puts the console back even if a command throws.
		Console.SetOut(shown);
		try
		{
			Do("call FrontEndUI EnterSettings", "call FrontEndUI BringUpAchievementsScreen");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("ACHIEVEMENT_ID_KNOCK_OUT: 100", shown.ToString());
		Assert.Contains("ACHIEVEMENT_ID_COLLECTOR: 40", shown.ToString());

		// A level that was just unlocked, with one level done, is saved and the scene reloaded, so
		// the map's start grants the embarked achievement.
		PersistentData.bLevelWasJustUnlocked = true;
		SaveGameData.iMaxLevelCompleted = 1;
		SaveSystem.SaveGame();
		TestGame.Load("NewFrontEnd");
		Assert.Equal(100.0, PlayGamesPlatform.Instance.Progress["ACHIEVEMENT_ID_EMBARKED"]);
		Assert.Empty(Engine.Errors);
	}
}
