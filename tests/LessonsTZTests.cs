using System.Reflection;
using UnityEngine;
using Xunit;

// Lessons T to Z played through their own screens: every answer right to a pass, two wrong to a fail.
public class LessonsTZTests
{
	static T Field<T>(object lesson, string name)
	{
		return (T)lesson.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lesson);
	}

	static T Open<T>(Session s) where T : SectionManager
	{
		int unit = -1, index = -1;
		lock (s.Server.Data)
			for (int u = 0; u < s.Server.Data.Units.Count && index < 0; u++)
			{
				unit = u;
				index = s.Server.Data.Units[u].Sections.FindIndex(section => section.Name == typeof(T).Name);
			}
		T lesson = s.OpenLesson<T>(unit, index);
		s.Run("wait 1");   // the screen comes in
		return lesson;
	}

	static string Progress() { return Session.Active("ProgressDigit").GetComponent<TextMesh>().text; }

	// A life is crossed out when its ImageRotate starts spinning it away.
	static ImageRotate Life(string name) { return Session.Active(name).GetComponent<ImageRotate>(); }
	static bool Crossed(ImageRotate life) { return Field<bool>(life, "m_enabled"); }

	[Fact]
	public void ThePercentageSaidMethodWithEveryCardRightPasses()
	{
		using (Session s = new Session())
		{
			s.Login();
			ThePercentageSaidMethodManager lesson = Open<ThePercentageSaidMethodManager>(s);
			ImageRotate life1 = Life("Life1"), life2 = Life("Life2");
			for (int test = 0; test < 7; test++)
			{
				// The card that shows the percentage written in words.
				int right = Field<int[]>(lesson, "m_RightIndex")[Field<int>(lesson, "m_currentTest")];
				s.Run("click SelectButtonGroup/" + right, "wait 9");
				Assert.Equal(Mathf.RoundToInt((test + 1) * 100f / 7f).ToString(), Progress());
				Assert.False(Crossed(life1) || Crossed(life2));
				s.Run("wait 7");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void TakeTheOppositeSideWithTwoWrongChoicesFails()
	{
		using (Session s = new Session())
		{
			s.Login();
			Open<TakeTheOppositeSideManager>(s);
			ImageRotate life1 = Life("Life1"), life2 = Life("Life2");
			// Choice 0 always holds the right length; choice 1 is one less.
			s.Run("click Choice/1", "wait 7");
			Assert.True(Crossed(life1));
			Assert.False(Crossed(life2));
			s.Run("wait 5", "click Choice/1", "wait 7");
			Assert.True(Crossed(life2));
			Assert.Equal("0", Progress());
			s.Run("wait 8");
			Assert.False(GameController.Instance.currentLevelSuccess);
			Assert.Equal(0f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}
}
