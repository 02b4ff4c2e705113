using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LessonsHIJKLTests
{
	// Opens a lesson of the catalogue by its class name, through the unit and section it sits in.
	static T Open<T>(Session s) where T : SectionManager
	{
		int unit = s.Server.Data.Units.FindIndex(u => u.Sections.Any(x => x.Name == typeof(T).Name));
		int section = s.Server.Data.Units[unit].Sections.FindIndex(x => x.Name == typeof(T).Name);
		return s.OpenLesson<T>(unit, section);
	}

	static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o); }

	static string Progress() { GameObject digit = Session.Active("ProgressDigit"); return digit == null ? null : digit.GetComponent<TextMesh>().text; }

	// Lets the game run until the condition holds (at most a minute of game time).
	static void Until(Session s, Func<bool> done)
	{
		for (int i = 0; i < 120 && !done(); i++) s.Run("wait 0.5");
		Assert.True(done());
	}

	[Fact]
	public void LargeNumberComparisonPassesWithTheRightSignEachTime()
	{
		using (Session s = new Session())
		{
			s.Login();
			LargeNumberComparisonManager lesson = Open<LargeNumberComparisonManager>(s);
			Assert.Equal("0", Progress());
			for (int test = 1; test <= 7; test++)
			{
				int current = (int)Field(lesson, "m_currentTest");
				int left = ((int[])Field(lesson, "m_LNum"))[current], right = ((int[])Field(lesson, "m_RNum"))[current];
				// The sign buttons are named as their signs: greater, less and equal.
				s.Run("click Parent/" + (left > right ? "dayu" : left < right ? "xiaoyu" : "dengyu"));
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Until(s, () => Progress() == expected || lesson == null);
				// The lesson compares place by place, then the player walks off and the next pair comes.
				Until(s, () => lesson == null || !(bool)Field(lesson, "m_duringAnimation"));
			}
			Assert.True(lesson == null);
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void HelicopterFailsAfterTwoWrongCounts()
	{
		using (Session s = new Session())
		{
			s.Login();
			HelicopterManager lesson = Open<HelicopterManager>(s);
			// The count buttons "1" to "10" carry that many columns; the box holds m_Num[test][0] of them.
			int[] first = ((int[][])Field(lesson, "m_Num"))[0];
			string wrong = "click Parent/" + (first[0] == 1 ? 2 : 1);
			// The scene slides in before the buttons take clicks.
			Until(s, () => !(bool)Field(lesson, "m_duringAnimation"));
			s.Run(wrong);
			Until(s, () => Session.Active("Life1") == null && !(bool)Field(lesson, "m_duringAnimation"));
			// The first life is crossed out and the same test comes back.
			Assert.NotNull(Session.Active("Life2"));
			Assert.Equal("0", Progress());
			Assert.Equal(0, (int)Field(lesson, "m_currentTest"));
			Assert.Equal(first, ((int[][])Field(lesson, "m_Num"))[0]);
			s.Run(wrong);
			Until(s, () => lesson == null);
			Assert.False(GameController.Instance.currentLevelSuccess);
			Assert.Equal(0f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}
}
