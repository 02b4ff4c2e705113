using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LessonsCDTests
{
	// Opens a lesson of the catalogue by its class name, through the unit and section it sits in.
	static T Open<T>(Session s) where T : SectionManager
	{
		int unit = s.Server.Data.Units.FindIndex(u => u.Sections.Any(x => x.Name == typeof(T).Name));
		int section = s.Server.Data.Units[unit].Sections.FindIndex(x => x.Name == typeof(T).Name);
		return s.OpenLesson<T>(unit, section);
	}

	static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o); }

	static string Progress() { return Session.Active("ProgressDigit").GetComponent<TextMesh>().text; }

	// The two numbers of the current test, as the buttons under "Parent" are named.
	static int[] Numbers(ComparingNumbersLeastMostManager lesson)
	{
		return ((int[][])Field(lesson, "m_Num"))[(int)Field(lesson, "m_currentTest")];
	}

	[Fact]
	public void ComparingNumbersLeastMostPassesWithTheLargerNumberEachTime()
	{
		using (Session s = new Session())
		{
			s.Login();
			ComparingNumbersLeastMostManager lesson = Open<ComparingNumbersLeastMostManager>(s);
			Assert.Equal("0", Progress());
			// Level 1 climbs the ladder on the right: the larger number is the right pick.
			for (int test = 1; test <= 7; test++)
			{
				s.Run("click Parent/" + Numbers(lesson).Max(), "wait 3");
				Assert.Equal(Mathf.RoundToInt(test * 100f / 7f).ToString(), Progress());
				s.Run("wait 2");
			}
			Assert.True(lesson == null);
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void ComparingNumbersLeastMostFailsAfterTwoSmallerNumbers()
	{
		using (Session s = new Session())
		{
			s.Login();
			ComparingNumbersLeastMostManager lesson = Open<ComparingNumbersLeastMostManager>(s);
			int[] first = Numbers(lesson);
			s.Run("click Parent/" + first.Min(), "wait 12");
			// The first life is crossed out and the same test comes back.
			Assert.Null(Session.Active("Life1"));
			Assert.NotNull(Session.Active("Life2"));
			Assert.Equal("0", Progress());
			Assert.Equal(first, Numbers(lesson));
			s.Run("click Parent/" + first.Min(), "wait 12");
			Assert.True(lesson == null);
			Assert.False(GameController.Instance.currentLevelSuccess);
			Assert.Equal(0f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}
}
