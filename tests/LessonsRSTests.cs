using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Session;

// Lessons R and S played through their own clicks, as a learner would.
public class LessonsRSTests
{
	static int Unit(Session s, string name) { return s.Server.Data.Units.FindIndex(u => u.Name == name); }

	[Fact]
	public void CountingOnTheHundredsChartToTheEndPasses()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<SCCountingByOnesOnTheHundredsChartManager>(Unit(s, "UnitS6"), 0);
			List<int> topics = Field<List<int>>(lesson, "m_listtopic");
			Assert.Equal("0", Progress());
			for (int test = 0; test < 6; test++)
			{
				// The cell named CC<n> holds the number n; the right one is the sum of the two shown.
				string progress = Mathf.RoundToInt((test + 1) * 100f / 6f).ToString();
				s.Run("click CC" + (topics[test * 2] + topics[test * 2 + 1]));
				s.Until(() => Progress() == progress, 12f);
				Assert.Equal(progress, Progress());
				s.Run("wait 6");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void TwoWrongFishCountsFail()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<SubtractionPushBoxSubtractionManager>(Unit(s, "UnitS8"), 2);
			int[] left = Field<int[]>(lesson, "leftNumArr"), right = Field<int[]>(lesson, "rightNumArr");
			// Each fish button is named by its number; any number but left - right is wrong.
			System.Func<string> wrong = () => { int t = Field<int>(lesson, "m_currentTest"); return (left[t] - right[t] == 5 ? 6 : 5).ToString(); };
			s.Run("click FishButton/" + wrong(), "wait 15");
			// The first life is crossed out (it spins away) and the second stays.
			Assert.Null(Session.Active("Life1"));
			Assert.NotNull(Session.Active("Life2"));
			Assert.Equal("0", Progress());
			s.Run("click FishButton/" + wrong());
			s.Until(() => Session.Active("Life2") == null, 10f);
			Assert.Null(Session.Active("Life2"));
			s.Run("wait 10");
			// The player has walked to a side beacon and the lesson has ended below full marks.
			Assert.Equal("LevelFinishManager", GameController.Instance.sceneManagerName);
			Assert.False(GameController.Instance.currentLevelSuccess);
			Assert.Equal(0f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}
}
