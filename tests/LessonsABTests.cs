using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Session;

public class LessonsABTests
{
	// Seven carts: the learner picks the tile of the missing part (total minus the part shown) each time.
	[Fact]
	public void MissingAddendPassesWithEveryAnswerRight()
	{
		using (Session s = new Session())
		{
			s.Login();
			AASRMissingAddendManager lesson = s.OpenLesson<AASRMissingAddendManager>();
			for (int test = 0; test < 7; test++)
			{
				int answer = Field<int[]>(lesson, "m_sumNum")[test] - Field<int[]>(lesson, "m_Num")[test];
				Assert.Equal(test, Field<int>(lesson, "m_currentTest"));
				s.Run("click TopWood/" + answer, "wait 3");
				Assert.Equal(Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), Progress());
				Assert.NotNull(Session.Active("Life1"));
				s.Run("wait 4");
			}
			Assert.Equal("LevelFinishManager", GameController.Instance.sceneManagerName);
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// The colour pattern: the learner twice picks a colour other than the one that continues it.
	[Fact]
	public void PatternMonkeyFailsWithTwoWrongColours()
	{
		using (Session s = new Session())
		{
			s.Login();
			SectionManager lesson = s.OpenLesson<AdvancedPatternsPatternMonkeyManager>();
			for (int wrong = 1; wrong <= 2; wrong++)
			{
				Color right = Field<List<Color>[]>(lesson, "m_randomColor")[0][2];
				GameObject choices = Session.Active("ChoiceBoder");
				GameObject pick = null;
				foreach (Transform child in choices.transform)
					if (child.GetComponent<SpriteRenderer>().color != right) pick = child.gameObject;
				s.Run("click ChoiceBoder/" + pick.name, "wait 9");
				Assert.Null(Session.Active("Life1"));
				Assert.Equal(wrong == 1, Session.Active("Life2") != null);
				Assert.Equal("0", Progress());
				s.Run("wait 8");
			}
			Assert.Equal("LevelFinishManager", GameController.Instance.sceneManagerName);
			Assert.False(GameController.Instance.currentLevelSuccess);
			Assert.Equal(0f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}
}
