/*
 * Each test plays through a Session only by clicks and waits given to Run, then checks the active
 * scene objects, private fields read with Field, and the test server's data. Answer and
 * PlayToTheEnd look the lesson up afresh on each call and return once its animation is over or it
 * is gone, so each assertion sees a settled scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

// A level's end, the badge, and the lesson's status bar and gold shop, on AASFBasicFactsManager: each
// test there asks for the sum of two numbers, picked among the slots PritGroup/1 .. PritGroup/20.
public class LevelEndTests
{
	/// <summary>
	/// Takes the first AASFBasicFactsManager on any scene object, or null when no such lesson is
	/// loaded; the loops below treat that null as the sign that the level has ended.
	/// </summary>
	static AASFBasicFactsManager Lesson() { return Engine.SceneObjects().SelectMany(go => go.GetComponents<AASFBasicFactsManager>()).FirstOrDefault(); }

	// Answers the test on screen and waits until the player has walked to a beacon.
	static void Answer(Session s, bool right)
	{
		AASFBasicFactsManager lesson = Lesson();
		// The count of m_SumTargetIst is the sum asked for, and slot numbers match sums: with 7
		// targets a right answer clicks PritGroup/7 and a wrong one PritGroup/8.
		int sum = Field<List<GameObject>>(lesson, "m_SumTargetIst").Count;
		s.Run("click PritGroup/" + (right ? sum : sum + 1));
		// Waits in half seconds, at most 60 of them (30 s), while the walk animation runs; the
		// lesson test uses UnityEngine.Object's bool conversion, so a destroyed lesson also ends
		// the wait.
		for (int i = 0; i < 60 && lesson && Field<bool>(lesson, "m_duringAnimation"); i++) s.Run("wait 0.5");
	}

	static void PlayToTheEnd(Session s)
	{
		for (int i = 0; i < 10 && Lesson(); i++) Answer(s, true);
		s.Run("wait 1");
	}

	static string Text(string name) { return Player.Find(name).GetComponent<TextMesh>().text; }

	[Fact]
	public void PassingLevelsMovesTheLearnerOnToTheNextSectionAndTheBadge()
	{
		using (Session s = new Session())
		{
			// Four units of one section each (a badge every unit); the first unit has a second section.
			var data = s.Server.Data;
			GameServer.Unit first = data.Units[0], second = data.Units[1];
			GameServer.Section catalogued = first.Sections[0];
			first.Sections = new List<GameServer.Section>
			{
				new GameServer.Section { Name = "AASFBasicFactsManager", Title = "基本加法", Info = "算出两个数的和。", Number = 2 },
				new GameServer.Section { Name = "AASFBasicFactsManager", Title = "基本加法", Info = "算出两个数的和。", Number = 1 }
			};
			data.Units = new List<GameServer.Unit> { first, new GameServer.Unit { Name = "UnitA2", Title = "加法", Sections = new List<GameServer.Section> { catalogued } }, second, second };
			s.Login();
			s.OpenLesson(0, 0);
			Answer(s, true);
			Assert.Equal("14", Text("ProgressDigit"));
			PlayToTheEnd(s);
			Assert.NotNull(Session.Active("Pass"));
			Assert.Equal("100%", Text("Percentage"));
			Assert.Equal("金币 3", Text("Message"));
			Assert.Equal(3, data.Users[0].Gold);
			s.Run("click Continue", "wait 0.5");
			Assert.Equal(1, GameController.Instance.activeLevel);
			Assert.NotNull(Session.Active("Level2"));

			s.Run("click Level2", "wait 1");
			PlayToTheEnd(s);
			s.Run("click Continue", "wait 0.5");
			Assert.Equal(1, GameController.Instance.activeSection);
			// An OnMouseAction on Stair1's button shows that the second section is now unlocked.
			Assert.NotNull(Session.Active("Stair1").transform.Find("PushButton").GetComponent<OnMouseAction>());

			s.Run("click Stair1/PushButton", "wait 0.5", "click Level1", "wait 1");
			PlayToTheEnd(s);
			s.Run("click Continue", "wait 0.5");
			Transform pieces = Session.Active("Badge").transform.GetChild(1);
			// Only the first of the four badge pieces shows, one piece per unit, once both
			// sections of the first unit are passed.
			Assert.Equal(new[] { true, false, false, false }, pieces.Cast<Transform>().Select(p => p.gameObject.activeSelf).ToArray());
			s.Run("click Continue", "wait 0.5");
			Assert.Equal(1, GameController.Instance.activeUnit);
			Assert.NotNull(Session.Active("UnitsHolder"));
			s.NoExceptions();
		}
	}

	[Fact]
	public void APassOfflineIsNotSaved()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson(0, 0);
			for (int i = 0; i < 6; i++) Answer(s, true);
			// Reachability is cut only after six answers, so the level runs online and only the
			// saving at its end finds the device offline.
			System.Environment.SetEnvironmentVariable("INTERNET_REACHABILITY", "NotReachable");
			PlayToTheEnd(s);
			Assert.NotNull(Session.Active("Pass"));
			Assert.Equal("网络异常", Text("Message"));
			s.Run("click Continue", "wait 0.5");
			Assert.NotNull(Session.Active("LevelsBoard"));
			Assert.Equal(new[] { 0, 0 }, new[] { s.Server.Data.Users[0].Gold, s.Server.Data.Users[0].ActiveLevel });
		}
	}

	[Fact]
	public void FailingTwiceCrossesOutBothLivesAndShowsFail()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson(0, 0);
			// A life is crossed out by spinning away.
			Answer(s, false);
			Assert.Null(Session.Active("Life1"));
			Assert.NotNull(Session.Active("Life2"));
			Answer(s, false);
			s.Run("wait 1");
			Assert.Null(Session.Active("Life1"));
			Assert.Null(Session.Active("Life2"));
			Assert.NotNull(Session.Active("Fail"));
			Assert.Equal(0, s.Server.Data.Users[0].Gold);
			s.Run("click Continue", "wait 0.5");
			Assert.NotNull(Session.Active("LevelsBoard"));
		}
	}

	[Fact]
	public void TheStatusBarShowsInfoRedoesAndReturns()
	{
		using (Session s = new Session())
		{
			s.Login();
			SectionManager lesson = s.OpenLesson(0, 0);
			s.Run("click Info", "wait 1");
			// Info brings the panel to the front at z = -1 and pauses the lesson; close moves it
			// back up to y = 8 and resumes.
			Assert.Equal(new Vector3(0, 0, -1), Session.Active("InfoInterfaceBlue(Clone)").transform.position);
			Assert.True(Field<bool>(lesson, "p_paused"));
			s.Run("click close", "wait 1");
			Assert.Equal(8f, Session.Active("InfoInterfaceBlue(Clone)").transform.position.y);
			Assert.False(Field<bool>(lesson, "p_paused"));

			GameObject slots = Session.Active("PritGroup");
			s.Run("click Redo", "wait 0.5");
			// Compared with ==, which Unity overloads, so the destroyed slot group equals null
			// even though the reference is kept; a fresh PritGroup then replaces it.
			Assert.True(slots == null);
			Assert.NotNull(Session.Active("PritGroup"));

			s.Run("click ReturnToLevels", "wait 1", "click confirm", "wait 0.5");
			Assert.NotNull(Session.Active("LevelsBoard"));
		}
	}

	[Fact]
	public void TheGoldShopExchangesWhatTheServerKeeps()
	{
		using (Session s = new Session())
		{
			GameServer.User boy = s.Server.Data.Users[0];
			boy.Gold = 24; boy.RedGem = 6; boy.BlueGem = 5;
			s.Login();
			s.OpenLesson(0, 0);
			s.Run("click Gold", "wait 0.5");
			Assert.Equal("24", Text("shopmenu/gold/goldtext/text"));
			Assert.Equal("6", Text("shopmenu/redgem/redtext"));
			// Each gem costs 12 gold: the two exchanges take 24 gold down to 0 and add one red and
			// one blue gem.
			s.Run("click redgem/changebutton", "wait 0.5", "click bluegem/changebutton", "wait 0.5");
			Assert.Equal("0", Text("shopmenu/gold/goldtext/text"));
			Assert.Equal(new[] { 0, 7, 6 }, new[] { boy.Gold, boy.RedGem, boy.BlueGem });
			s.Run("click diamond/changebutton", "wait 0.5");
			// A diamond costs 12 gems; here all 7 red and 5 of the 6 blue go, leaving 0, 1 and 1.
			Assert.Equal(new[] { 0, 1, 1 }, new[] { boy.RedGem, boy.BlueGem, boy.Diamond });
			Assert.Equal("1", Text("shopmenu/diamond/diamondtext"));
			// Without 12 gold or 12 gems the buttons take no clicks.
			s.Run("click redgem/changebutton", "wait 0.5", "click diamond/changebutton", "wait 0.5");
			Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { boy.Gold, boy.RedGem, boy.BlueGem, boy.Diamond });
			s.Run("click return", "wait 0.5");
			Assert.Null(Session.Active("shopmenu"));
			s.NoExceptions();
		}
	}
}
