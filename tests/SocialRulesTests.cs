/*
 * Tests the edge rules of the social layer, each on a fresh game. It covers how login merges local
 * and online progress and how mail sorts, drops and deletes requests. It covers how key and life
 * gifts respect their limits and how friends' top scores are ordered around the player. It also
 * covers how login behaves before Facebook is ready or when no server answers. The helpers come
 * from SocialTests through the static using, and With points a setting at JSON that replaces the
 * default players and requests for one test.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using Parse;
using UnityEngine;
using Xunit;
using static SocialTests;

/// <summary>The rules of Facebook, mail, scores and the cloud save, and the errors that the code handles.</summary>
public class SocialRulesTests
{
	/// <summary>
	/// Five requests go to the player: one of each of the four mail kinds plus an Invite, which the
	/// mail screen has no row for.
	/// </summary>
	const string MixedMail = """
		{"player": "1000001",
		 "users": [{"id": "1000001", "name": "Casey Fenwick"}, {"id": "1000002", "name": "Dana Whitlock"}, {"id": "1000003", "name": "Ellis Moreton"}],
		 "friends": ["1000002", "1000003"],
		 "requests": [
		  {"id": "1_1000001", "from": "1000002", "to": "1000001", "data": "KeyGrant"},
		  {"id": "2_1000001", "from": "1000003", "to": "1000001", "data": "LifeRequest"},
		  {"id": "3_1000001", "from": "1000002", "to": "1000001", "data": "Invite"},
		  {"id": "4_1000001", "from": "1000003", "to": "1000001", "data": "KeyRequest"},
		  {"id": "5_1000001", "from": "1000002", "to": "1000001", "data": "LifeGrant"}]}
		""";

	[Fact]
	public void LoginMergesLocalAndOnlineProgressKeepingTheBetterOfEach()
	{
		// Online, the user has level 12, world 1 and scores 0, 900, 3000, 150000 by index, while
		// the local save below has level 5, world 2 and scores 2000, 1000, 500 at indexes 1 to 3.
		With("PARSE_STANDIN", """
			{"users": [{"objectId": "casey00001", "facebookId": "1000001", "maxLevelPlayed": 12, "maxWorldUnlocked": 1,
			 "levelScores": [0, 900, 3000, 150000], "dungeonScores": {"halloween2015": 4000, "stuffed2016": -1, "later2030": 700}}]}
			""", () =>
		{
			Map(() =>
			{
				SaveGameData.iMaxLevelCompleted = 5;
				SaveGameData.m_nMaxWorldUnlocked = 2;
				SaveGameData.LevelScores[1] = 2000;
				SaveGameData.LevelScores[2] = 1000;
				SaveGameData.LevelScores[3] = 500;
				SaveGameData.DungeonScores["halloween2015"] = 100;
			});
			// Logging in switches to the online user that already holds this Facebook id, and no
			// coins are paid here.
			LogIn(bFriends: false);

			Assert.Equal("casey00001", ParseUser.CurrentUser.ObjectId);
			Assert.Equal(0m, Coins());
			// Level and world each take the higher side: 12 from online, 2 from local.
			Assert.Equal(12, SaveGameData.iMaxLevelCompleted);
			Assert.Equal(2, SaveGameData.m_nMaxWorldUnlocked);
			// Per index, the local 2000 beats 900, the online 3000 beats 1000, and index 3 keeps
			// the local 500 while the online value there is 150000.
			Assert.Equal(new[] { 0, 2000, 3000, 500 }, SaveGameData.LevelScores.Take(4));
			Assert.Equal(4000, SaveGameData.DungeonScores["halloween2015"]);
			// The merged values are written back to the server's user and, as LoadGame shows
			// below, to the local save file.
			Assert.Equal(2, Stored().Get<int>("maxWorldUnlocked"));
			Assert.Equal(new[] { 0, 2000, 3000, 500 }, Stored().Get<IList<int>>("levelScores").Take(4));
			SaveSystem.LoadGame();
			Assert.Equal(12, SaveGameData.iMaxLevelCompleted);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void MailSortsTheFourKindsDropsOthersKeepsAFailedGiftAndSettingsDeletesAll()
	{
		With("FACEBOOK_STANDIN", MixedMail, () =>
		{
			FrontEndUI map = Map();
			LogIn();
			// Two frames let the mail list fill before the rows are read.
			Do("call FrontEndUI EnterMailScreen", "frames 2");
			// Rows keep the order of the requests with the Invite left out, and the Invite is also
			// deleted from the requests.
			Assert.Equal(new[] { "AcceptKey Dana Whitlock", "SendLife Ellis Moreton", "SendKey Ellis Moreton", "AcceptLife Dana Whitlock" },
				Rows().Select(r => r.name + " " + r.GetComponent<GiftPrefab>().fbName.text));
			Assert.DoesNotContain(FacebookStandIn.Requests, r => r.Data == "Invite");

			// The session is gone, so the gift's app request fails: the request and its row stay.
			Do("call FacebookRemote LogOutFromSettings");
			// Without a session the gift's send fails, so no KeyGrant to the asker is made and the
			// screen is not left blocked.
			Row("SendKey").SendKey();
			Engine.Frames(2);
			Assert.NotNull(Row("SendKey"));
			Assert.Contains(FacebookStandIn.Requests, r => r.Id == "4_1000001");
			Assert.DoesNotContain(FacebookStandIn.Requests, r => r.Data == "KeyGrant" && r.To == "1000003");
			Assert.False(map.BlockEverythingCollider.activeSelf);

			// Logging back in from settings restores a session, after which DeleteRequests removes
			// every request and hides the badge.
			LogIn("LoginClickedFromSettings", false);
			Do("call FrontEndUI DeleteRequests", "frames 2");
			Assert.Empty(FacebookStandIn.Requests);
			Assert.False(Program.Find("MailButton/Badge", true).activeSelf);
		});
	}

	[Fact]
	public void LifeAcceptedAtFullLivesKeepsTheMaximumAndTheGiftIsStillDeleted()
	{
		Map();
		LogIn();
		// With the default requests the player starts at the maximum lives.
		Assert.Equal(PersistentData.iMaxLives, SaveGameData.iLives);
		Do("call FrontEndUI EnterMailScreen", "frames 1");
		// Accepting adds nothing past iMaxLives, yet the request and its row are still deleted.
		Row("AcceptLife").AcceptLife();
		Engine.Frames(2);
		Assert.Equal(PersistentData.iMaxLives, SaveGameData.iLives);
		Assert.DoesNotContain(FacebookStandIn.Requests, r => r.Id == "7002_1000001");
		Assert.DoesNotContain(Rows(), r => r.name == "AcceptLife");
	}

	[Fact]
	public void ThreeKeysAreSpentOnTheWorldTheyUnlockAndItIsSavedOnline()
	{
		// With twenty levels done and three keys, the key label offers the unlock.
		FrontEndUI map = Map(() => { SaveGameData.iMaxLevelCompleted = 20; SaveGameData.iLastLevelPlayed = 20; SaveGameData.m_nKeys = 3; });
		Assert.Equal("USE 3 KEYS!", map.l_KeysNeeded.text);
		// With three keys in hand, this call spends them on the next world instead of asking
		// friends.
		Do("call FacebookRemote AskFriendsForKeys");

		Assert.Equal(0, SaveGameData.m_nKeys);
		Assert.Equal(2, SaveGameData.m_nMaxWorldUnlocked);
		Assert.StartsWith("You had THREE KEYS", map.l_Congrats.text);
		// The new world is saved online, the conquest achievement reaches 100, and the reload
		// shows the keys stayed spent in the save file.
		Assert.Equal(2, Stored().Get<int>("maxWorldUnlocked"));
		Assert.Equal(100.0, PlayGamesPlatform.Instance.Progress["ACHIEVEMENT_ID_CONQUEST"]);
		SaveSystem.LoadGame();
		Assert.Equal(0, SaveGameData.m_nKeys);
	}

	[Fact]
	public void KeyGiftsStopAtThree()
	{
		FrontEndUI map = Map(() => SaveGameData.m_nKeys = 3);
		LogIn();
		Do("call FrontEndUI EnterMailScreen", "frames 1");
		// At three keys an accepted gift adds none, and the message states the maximum.
		Row("AcceptKey").AcceptKey();
		Assert.Equal(3, SaveGameData.m_nKeys);
		Assert.Contains("max of 3 keys", map.l_Congrats.text);
	}

	[Fact]
	public void TopScoresPutThePlayerAmongTheFriendsBestFirst()
	{
		FrontEndUI map = Map(() => SaveGameData.DungeonScores["halloween2015"] = 4000);
		LogIn();
		Do("call FrontEndUI ShowLevelIntro Level1/Button", "call HighScoresList ShowForDungeon halloween2015");
		// The player's row has no name, so Scores trims it to "4000", and the fifth row is empty
		// because only four scores exist.
		Assert.Equal(new[] { "Ellis 6480", "Dana 5120", "4000", "Gale 3890", "" }, Scores(map.levelIntro.li));
	}

	[Fact]
	public void TopScoresWaitForNoResolveAndReadTheScoresThatTheGameSetsOnline()
	{
		Map();
		// Before login both queries return empty at once rather than waiting for a resolve.
		Assert.Empty(WordGameSocial.GetTopScores(1, 5));
		Assert.Empty(WordGameSocial.GetTopDungeonScores("halloween2015", 5));

		LogIn(bFriends: false);
		// As SaveGameOnline sets them on the user, until a fetch brings them back as stored.
		WordGameSocial.myProfile.data["dungeonScores"] = new Dictionary<string, object> { ["halloween2015"] = 4000 };
		Assert.Equal(4000, WordGameSocial.GetTopDungeonScores("halloween2015", 5).Single().score);
	}

	[Fact]
	public void LoginBeforeFacebookIsReadyOrCancelledLeavesThePlayerLoggedOut()
	{
		With("FACEBOOK_STANDIN", """{"users": []}""", () =>
		{
			TestGame.Fresh();
			TestGame.Load("NewFrontEnd");
			FacebookRemote fb = Object.FindObjectOfType<FacebookRemote>();
			// Right after load Facebook is not initialized, so the title login is ignored and the
			// title elements stay as they were.
			Assert.False(FB.IsInitialized);
			Do("call FacebookRemote LoginClickedFromTitleScreen");
			Assert.False(FB.IsLoggedIn || fb.BlockEverythingCollider.activeSelf);
			Assert.True(fb.TitleScreenFacebookElement1.activeSelf && fb.TitleScreenCoinBonusElement.activeSelf);

			// After four seconds Facebook is ready, but the settings login finds no user, so the
			// player stays logged out, the settings login and its bonus stay shown, and nothing is
			// paid.
			Do("wait 4", "call FacebookRemote LoginClickedFromSettings", "frames 1");
			Assert.True(FB.IsInitialized);
			Assert.False(FB.IsLoggedIn || fb.BlockEverythingCollider.activeSelf || WordGameSocial.isBusyResolving);
			Assert.True(fb.SettingsFacebookLogin.activeSelf && fb.SettingsFacebookLoginCoinBonus.activeSelf);
			Assert.Equal(0m, Coins());
			Assert.False(SaveGameData.bLoginFacebookBonusGiven);
			Assert.Empty(Engine.Errors);
		});
	}

	[Fact]
	public void WithNoNetworkThereIsNoAnonymousUserAndTheLoginStillLinksOne()
	{
		TestGame.Fresh();
		// As the start leaves it when PARSE_SERVER_URL is empty: the code's own server, which nothing answers.
		ParseUtils.baseURL = "https://api.parse.com/1";
		TestGame.Load("NewFrontEnd");
		// After the start's login poll no anonymous user or session exists, and the server still
		// holds only its five users.
		Engine.Run(3.5f);
		Assert.Null(ParseUser.CurrentUser);
		Assert.Null(ParseUtils.sessionToken);
		Assert.Equal(5, ParseStandIn.Users.Count);

		// The Facebook login still creates a user linked to the Facebook id and pays the 50-coin
		// bonus.
		LogIn();
		Assert.Equal("1000001", Stored().Get<string>("facebookId"));
		Assert.Equal(50m, Coins());
		Assert.Empty(Engine.Errors);
	}
}
