using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class LessonsMNTests
{
	// The sign button that compares the left number with the right one, as the lesson names it.
	static string Sign(int left, int right, string more, string less, string equal) { return left > right ? more : left < right ? less : equal; }

	[Fact]
	public void NumberComparisonPassesWithTheRightSignEachTime()
	{
		using (Session s = new Session())
		{
			s.Login();
			NumberComparisonManager lesson = s.OpenLesson<NumberComparisonManager>();
			Assert.Equal("0", Progress());
			for (int test = 1; test <= 7; test++)
			{
				int i = Field<int>(lesson, "m_currentTest");
				int left = Field<int[]>(lesson, "m_LNum")[i], right = Field<int[]>(lesson, "m_RNum")[i];
				s.Run("click Parent/" + Sign(left, right, "dayu", "xiaoyu", "dengyu"), "wait 9");
				Assert.Equal(Mathf.RoundToInt(test * 100f / 7f).ToString(), Progress());
				s.Run("wait 5");
			}
			Assert.True(lesson == null);
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void NumberThanTheSizeFailsAfterTwoWrongSigns()
	{
		using (Session s = new Session())
		{
			s.Login();
			NumberThanTheSizeManager lesson = s.OpenLesson<NumberThanTheSizeManager>();
			int[] first = Field<int[][]>(lesson, "m_Num")[0];
			// "Less than" is wrong for a larger left number, "more than" otherwise.
			string wrong = first[0] > first[1] ? "XiaoYu" : "DaYu";
			s.Run("click Parent/" + wrong, "wait 12");
			// The first life is crossed out and the same numbers come back.
			Assert.Null(Session.Active("Life1"));
			Assert.NotNull(Session.Active("Life2"));
			Assert.Equal("0", Progress());
			Assert.Equal(first[0].ToString(), Session.Active("textL").GetComponent<TextMesh>().text);
			s.Run("click Parent/" + wrong, "wait 12");
			Assert.True(lesson == null);
			Assert.False(GameController.Instance.currentLevelSuccess);
			Assert.Equal(0f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void MakeItLinearPassesWithTheMissingColumnBuiltToItsHeight()
	{
		using (Session s = new Session())
		{
			s.Login();
			MakeItLinearManager lesson = s.OpenLesson<MakeItLinearManager>();
			for (int test = 1; test <= 7; test++)
			{
				int i = Field<int>(lesson, "m_currentTest");
				// The lanterns of the hidden column are named by their index: the n-th is named n - 1.
				foreach (int column in Field<int[][]>(lesson, "m_hide")[i])
					s.Run("click Parent/" + (Field<int[][]>(lesson, "m_Num")[i][column] - 1));
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString(), 20));
				s.Run("wait 5");
			}
			Assert.True(lesson == null);
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void MACCapacityLevel5TakesTheAnswerAfterTensAndOnesZero()
	{
		using (Session s = new Session())
		{
			s.Login();
			MACCapacityManager lesson = s.OpenLesson<MACCapacityManager>(level: 5);
			// 0 then 0 names no cup; Back and the answer typed after it are still taken.
			s.Run("click Keyboard(Clone)/0", "wait 0.5", "click Keyboard(Clone)/0", "wait 3", "click Keyboard(Clone)/Back", "wait 0.5");
			string[] type = Field<string[]>(lesson, "TypeName")[0].Split('/');
			int cups = int.Parse(type[1]) / int.Parse(type[0]) * Field<int[]>(lesson, "Num")[0];
			s.Run("click Keyboard(Clone)/" + cups / 10, "wait 0.5", "click Keyboard(Clone)/" + cups % 10);
			Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(100f / Field<int>(lesson, "m_maxTest")).ToString(), 60));
			s.NoExceptions();
		}
	}

	[Fact]
	public void MoreOrLessPassesWithThePointerReleasedAtTheRightHeight()
	{
		using (Session s = new Session())
		{
			s.Login();
			MoreOrLessManager lesson = s.OpenLesson<MoreOrLessManager>();
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 30));
				int i = Field<int>(lesson, "m_currentTest");
				int[] left = Field<int[][]>(lesson, "m_Num")[i], right = Field<int[][]>(lesson, "m_Num1")[i];
				// The spring is let go at the numerator's height (above the middle: more), the denominator's (below: less) or the whole part's (the middle: equal).
				string height = left[0] == right[0] && left[1] == right[1] ? "3" : (float)left[1] / left[0] < (float)right[1] / right[0] ? "1" : "2";
				s.Run("drag Parent/Section6_Gray(Clone) Parent/Section6_Text(Clone)/" + height);
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString(), 30));
			}
			Assert.True(s.Until(() => lesson == null, 20));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void MNOTNLFractionTrapPassesWithTheCannonAimedAtTheFraction()
	{
		using (Session s = new Session())
		{
			s.Login();
			MNOTNLFractionTrapManager lesson = s.OpenLesson<MNOTNLFractionTrapManager>();
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 20));
				int i = Field<int>(lesson, "m_currentTest");
				// Level 1's line runs from 0 at x -7.5 to 2 at x 7.5; the pointer held at the fraction aims the cannon there, and the shot is fired where it points.
				float x = -7.5f + Field<int[]>(lesson, "upNum")[i] * 15f / (Field<int[]>(lesson, "downNum")[i] * 2);
				string at = "@" + (x == 0f ? 0.01f : x).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",0";
				s.Run("drag Parent/NumberLine(Clone) " + at, "click Parent/Cannon(Clone)/Up/FullLine" + at);
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString() || lesson == null, 30));
			}
			Assert.True(s.Until(() => lesson == null, 20));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void MiceIsandLevel4PassesWithTheMissingNumberTypedOnItsPadAndTheSignChosen()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			MiceIsandManager lesson = s.OpenLesson<MiceIsandManager>(56, 0, 4);
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 30));
				int i = Field<int>(lesson, "m_currentTest");
				// The missing number is the car's count of carrots; the car that carries them tells the sign.
				string sign = ((System.Array)Field<object>(lesson, "m_aAA")).GetValue(i).ToString() == "_add" ? "Add" : "Sub";
				s.Run("click AddAndSub/ChoiceNum/" + Field<int[]>(lesson, "m_rightNum")[i], "click ChoiceSign/" + sign);
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString() || lesson == null, 30));
			}
			Assert.True(s.Until(() => lesson == null, 20));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// A number picked on level 4's pad is taken back by a second click on its input field, and the pad takes a pick again.
	[Fact]
	public void MiceIsandLevel4NumberTakenBackOnItsInputFieldCanBePickedAgain()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			MiceIsandManager lesson = s.OpenLesson<MiceIsandManager>(56, 0, 4);
			int right = Field<int[]>(lesson, "m_rightNum")[0];
			string sign = ((System.Array)Field<object>(lesson, "m_aAA")).GetValue(0).ToString() == "_add" ? "Add" : "Sub";
			s.Run("click AddAndSub/ChoiceNum/" + (right % 9 + 1), "wait 0.5", "click AddAndSub/ChoiceNum/inputBK", "wait 0.5");
			s.Run("click AddAndSub/ChoiceNum/" + right, "click ChoiceSign/" + sign);
			Assert.True(s.Until(() => Progress() == "14", 30));
			s.NoExceptions();
		}
	}

	// Level 3's second pass swaps the factors and opens the line again; its start stop is no pick of zero jumps.
	[Fact]
	public void NumberLineMultiplicationLevel3SecondPassTakesNoPickOnTheStartStop()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			NumberLineMultiplicationManager lesson = s.OpenLesson<NumberLineMultiplicationManager>(level: 3);
			int first = Field<System.Collections.Generic.List<int>>(lesson, "m_listmultiplier1")[0], second = Field<System.Collections.Generic.List<int>>(lesson, "m_listmultiplier2")[0];
			s.Run("click light/LL" + second);
			Assert.True(s.Until(() => Field<int>(lesson, "m_click1") == 1 && !Field<bool>(lesson, "m_duringAnimation"), 30));
			s.Run("click light/LL0", "wait 0.5", "click light/LL" + first);
			// Six tests: the first passed shows 17.
			Assert.True(s.Until(() => Progress() == "17", 30));
			s.NoExceptions();
		}
	}

	[Fact]
	public void NPAMBuildingBlocksLevel2PassesWithTheMissingPartChosenOnItsKeypad()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			NPAMBuildingBlocksManager lesson = s.OpenLesson<NPAMBuildingBlocksManager>(level: 2);
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 30));
				int i = Field<int>(lesson, "m_currentTest");
				// An even draw gives the brown row and asks the yellow on the bottom keypad, an odd one the other way; the two make ten.
				bool brown = Field<int[]>(lesson, "m_randomNum")[i] % 2 == 0;
				int given = brown ? Field<int[]>(lesson, "m_brownNum")[i] : Field<int[]>(lesson, "m_yellowNum")[i];
				s.Run("click ChoiceNum/" + (brown ? "Bottom" : "Top") + "/Num/" + (10 - given));
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString() || lesson == null, 30));
			}
			Assert.True(s.Until(() => lesson == null, 20));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void NPAMTugBoatLevel2PassesWithEachRowBalancedAtItsOwnSlotOfTheBridge()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			NPAMTugBoatManager lesson = s.OpenLesson<NPAMTugBoatManager>(level: 2);
			// Level 2's first round has three rows; each ties at its own slot of the bridge, so the rows stand at three heights.
			string[] rows = { "", "1", "2" };
			System.Collections.Generic.HashSet<float> heights = new System.Collections.Generic.HashSet<float>();
			foreach (string row in rows)
			{
				int left = Field<int[]>(lesson, "m_randomLeftNum" + row)[0], right = Field<int[]>(lesson, "m_randomRightNum" + row)[0];
				heights.Add(GameObject.Find(left > 0 ? "BoatLeftParent" + row : "BoatRightParent" + row).transform.GetChild(0).position.y);
				// The farthest boat of the heavier side crosses over until the row is even.
				for (; left > right; left--, right++)
					s.Run("click BoatLeftParent" + row + "/" + (left - 1), "wait 1.5");
				for (; right > left; right--, left++)
					s.Run("click BoatRightParent" + row + "/" + (right - 1), "wait 1.5");
			}
			Assert.Equal(3, heights.Count);
			s.Run("click Penguin/Button");
			Assert.True(s.Until(() => Progress() == "14", 20));
			s.NoExceptions();
		}
	}

	[Fact]
	public void NumberFunnelsLevel7PassesWithTheRoundedNumberTypedOnItsKeyboard()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			NumberFunnelsManager lesson = s.OpenLesson<NumberFunnelsManager>(level: 7);
			for (int test = 1; test <= 5; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation") && Session.Active("TensKeyboard(Clone)") != null, 30));
				int i = Field<int>(lesson, "m_currentTest");
				// The number is rounded to the hundred or the thousand that the label above names, and typed digit by digit.
				int n = (int)Field<float[]>(lesson, "numArr")[i], step = (int)Mathf.Pow(10, Field<int[]>(lesson, "decimalArr")[i] + 3);
				foreach (char digit in (n / step * step + (n % step * 10 / step >= 5 ? step : 0)).ToString())
					s.Run("click TensKeyboard(Clone)/" + digit);
				Assert.True(s.Until(() => Progress() == (test * 20).ToString() || lesson == null, 30));
			}
			Assert.True(s.Until(() => lesson == null, 20));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void NumberOfDaysPerMonthLevel2PassesWithTheLeapFebruaryPickedAndClosesOnTheLeapYearsCircled()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			NumberOfDaysPerMonthManager lesson = s.OpenLesson<NumberOfDaysPerMonthManager>(level: 2);
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation") && Session.Active("TwoMonth0") != null, 30));
				// Of four years in a row, one has a February of 29 days.
				System.Collections.Generic.List<int> years = Field<System.Collections.Generic.List<int>[]>(lesson, "m_randomYear")[Field<int>(lesson, "m_currentTest")];
				s.Run("click Parent/TwoMonth" + years.FindIndex(y => System.DateTime.IsLeapYear(y)));
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt((test + 1) * 100f / 8f).ToString(), 30));
			}
			// The closing list counts down the years from this one and circles the leap years.
			int leap = System.DateTime.Now.Year;
			while (!System.DateTime.IsLeapYear(leap))
				leap--;
			Assert.True(s.Until(() => Session.Active(leap.ToString()) != null, 20));
			Assert.True(s.Until(() => lesson == null, 30));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void NumberLineZoomLevel2PassesWithEachNumberPickedOnARulerWhoseTicksStandInARow()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			NumberLineZoomManager lesson = s.OpenLesson<NumberLineZoomManager>(level: 2);
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "_duringAnimation"), 30));
				// The ticks 0 to 20 stand left to right, each a step right of the one before.
				Transform ruler = GameObject.Find("Prefab3_1(Clone)").transform.Find("Parent/NumberRuler");
				for (int tick = 1; tick <= 20; tick++)
					Assert.True(ruler.Find(tick.ToString()).position.x > ruler.Find((tick - 1).ToString()).position.x);
				s.Run("click Prefab3_1(Clone)/Parent/NumberRuler/" + Field<int>(lesson, "_originalNum") + "/Enter");
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString() || lesson == null, 30));
			}
			Assert.True(s.Until(() => lesson == null, 20));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void MultipleSlideTransformShowsAsManyWagonsAsTheTrainHoldsAndPassesOnceEachIsFilled()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(6);   // from this seed the trains draw 3, 2 and 3 wagons
			MultipleSlideTransformManager lesson = s.OpenLesson<MultipleSlideTransformManager>(level: 1);
			for (int test = 1; test <= 3; test++)
			{
				// The train shows its wagons Body0 to Body(count - 1), each to hold a change of its own.
				int wagons = Field<int>(lesson, "_trainNumber");
				Assert.NotNull(Session.Active("Body" + (wagons - 1)));
				Assert.Null(Session.Active("Body" + wagons));
				// The two scale changes fill two wagons; a colour change after one of them fills a third.
				s.Run("click SmallChangeBig1", "wait 3.5", "click BigChangeSmall2", "wait 16");
				if (wagons == 3)
					s.Run("click SmallChangeBig1", "wait 3.5", "click ColorSelect2", "wait 1.2", "click ColorSelect2/ColorType/Yellow", "click ColorSelect2/ColorType/Blue", "wait 18");
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 3f).ToString() || lesson == null, 30));
			}
			Assert.True(s.Until(() => lesson == null, 20));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Aims the cannon at the point x of the line and fires from its barrel, as a user presses the line and then the cannon.
	static void Shoot(Session s, float x) { s.Run("click Parent/NumberLine(Clone)@" + (x == 0f ? 0.01f : x).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",0", "click Parent/Cannon(Clone)/Up/GameObject"); }

	[Fact]
	public void TrapShotsFiredFromTheCannonEndTheTestsOfMNOTNLFractionTrapLevel3AndNumbeerLineTrapLevel2()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			MNOTNLFractionTrapManager lesson = s.OpenLesson<MNOTNLFractionTrapManager>(level: 3);
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 20));
				int i = Field<int>(lesson, "m_currentTest"), up = Field<int[]>(lesson, "upNum")[i], down = Field<int[]>(lesson, "downNum")[i];
				// The ticks are labelled 0 to 10, 1.5 apart: the fraction lies past the tick of its whole part.
				Transform whole = null;
				foreach (Transform tick in GameObject.Find("Parent/NumberLine(Clone)").transform)
					if (tick.Find("Num").GetComponent<TextMesh>().text == (up / down).ToString()) whole = tick;
				Assert.NotNull(whole);
				Shoot(s, whole.position.x + 1.5f * (up % down) / down);
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString() || lesson == null, 30));
			}
			Assert.True(s.Until(() => lesson == null, 20));
			Assert.True(GameController.Instance.currentLevelSuccess);
			// NumbeerLineTrap level 2: three shots at the fractions of a line from 0 to 1 end its first test.
			NumbeerLineTrapManager trap = s.OpenLesson<NumbeerLineTrapManager>(level: 2);
			for (int shot = 0; shot < 3; shot++)
			{
				Assert.True(s.Until(() => !Field<bool>(trap, "m_duringAnimation"), 20));
				Shoot(s, -7.5f + 15f * Field<int[]>(trap, "upNum")[shot] / Field<int[]>(trap, "downNum")[shot]);
			}
			Assert.True(s.Until(() => Progress() == "17", 30));
			s.NoExceptions();
		}
	}

	[Fact]
	public void MultipleSlideTransformTakesAColourCardLeftAfterAScaleCardLeftWithAColourCardRight()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			MultipleSlideTransformManager lesson = s.OpenLesson<MultipleSlideTransformManager>(level: 2);
			// The shape passes the left machine and turns blue in the right one, then both cards fill a wagon each.
			s.Run("click SmallChangeBig1", "wait 3.5", "click ColorSelect2", "wait 1.2", "click ColorSelect2/ColorType/Yellow", "click ColorSelect2/ColorType/Blue", "wait 1");
			Assert.True(s.Until(() => !Field<bool>(lesson, "_duringAnimation"), 30));
			// The next left card is a colour card: its start and target are picked.
			s.Run("click ColorSelect1", "wait 1.2", "click ColorSelect1/ColorType/Red", "click ColorSelect1/ColorType/Green", "wait 2.5");
			Assert.NotNull(Session.Active("ShapeSelect2"));
			s.NoExceptions();
		}
	}

	// Level 5 mixes additions and subtractions: the problem row shows the one sign of its operation, reads left to right as
	// a true sum, and the answer worked out from it passes each test.
	[Fact]
	public void MiceIslandLILevel5ShowsTheOneSignOfEachProblemAndPassesWithTheAnswerTyped()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(1);   // from this seed the level draws additions and subtractions
			MiceIslandLIManager lesson = s.OpenLesson<MiceIslandLIManager>(level: 5);
			int subtractions = 0;
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation") && Field<GameObject>(lesson, "ButtonBk") != null, 30));
				Transform row = Field<GameObject>(lesson, "InputBox").transform;
				bool subtract = Field<object>(lesson, "AAS").ToString() == "subtract";
				subtractions += subtract ? 1 : 0;
				Assert.Equal(subtract, row.Find("-").gameObject.activeSelf);
				Assert.Equal(!subtract, row.Find("+").gameObject.activeSelf);
				// The row read left to right: each number's digits (named by their values), the blank's box as -1.
				int[] shown = row.Cast<Transform>().Where(t => t.name.EndsWith("Num") || t.name.StartsWith("InputBox"))
					.OrderBy(t => t.name.EndsWith("Num") ? t.Cast<Transform>().Min(d => d.position.x) : t.position.x)
					.Select(t => t.name.EndsWith("Num") ? t.Cast<Transform>().Sum(d => int.Parse(d.name)) : -1).ToArray();
				int a = shown[0], b = shown[1], c = shown[2];
				int answer = c < 0 ? (subtract ? a - b : a + b) : b < 0 ? (subtract ? a - c : c - a) : (subtract ? c + b : c - b);
				if (answer >= 10)
					s.Run("click ButtonBackground(Clone)/" + answer / 10, "wait 0.5", "click ButtonBackground(Clone)/" + answer % 10);
				else
					s.Run("click ButtonBackground1(Clone)/" + answer);
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString() || lesson == null, 60));
			}
			Assert.InRange(subtractions, 1, 6);
			Assert.True(s.Until(() => lesson == null, 30));
			Assert.True(GameController.Instance.currentLevelSuccess);
			// MiceIslandTwoDigitAddition's problem row shows "+" alone.
			MiceIslandTwoDigitAdditionManager addition = s.OpenLesson<MiceIslandTwoDigitAdditionManager>(level: 1);
			Assert.True(s.Until(() => Field<GameObject>(addition, "InputBox") != null, 10));
			Assert.False(Field<GameObject>(addition, "InputBox").transform.Find("-").gameObject.activeSelf);
			s.NoExceptions();
		}
	}

	// Level 1: the coins shown make the price times the quantity, 1.2 yuan x 2 as 2.40 (not 2.39); the quantity read
	// off them passes the test.
	[Fact]
	public void MACBuyItemsLevel1CoinsMakeThePriceTimesTheQuantity()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(49);   // from this seed the first test buys 2 items at 1.2 yuan
			var lesson = s.OpenLesson<MACBuyItemsManager>(level: 1);
			// Initinterface deals coin 5 for a yuan, 4 for five jiao, 3 for a jiao, 0 and 1 for a fen.
			int[] fen = { 1, 1, 0, 10, 50, 100 };
			int shown = Field<System.Collections.Generic.List<GameObject>>(lesson, "m_listallcoin").Sum(c => fen[c.name[0] - '0']);
			string price = Field<GameObject>(lesson, "m_robot1").transform.GetChild(0).GetComponent<TextMesh>().text;
			Assert.Equal("1.2\u5143", price);
			Assert.Equal(240, shown);
			s.Run("click " + (shown / 120 - 1));
			Assert.True(s.Until(() => Progress() == "14", 20f));
			s.NoExceptions();
		}
	}

	// Level 1 of both missing-tick lessons: the line's ends read 0 and 10, and the number read off the
	// line from them is the key, or the aim, that passes the first test.
	[Fact]
	public void MissingTickMarksLevel1LinesEndsRead0And10AndTheNumberReadFromThemPasses()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			MissingTickMarksBubbleSelectManager bubbles = s.OpenLesson<MissingTickMarksBubbleSelectManager>();
			Transform line = Field<GameObject>(bubbles, "numberLineGo").transform;
			Assert.Equal(new[] { "0", "10" }, new[] { line.Find("0/Num").GetComponent<TextMesh>().text, line.Find("10/Num").GetComponent<TextMesh>().text });
			// A unit of the line is a tenth of the way between its ends; the mark stands its number of units past 0.
			float unit = (line.Find("10").position.x - line.Find("0").position.x) / 10f;
			int n = Mathf.RoundToInt((Field<GameObject>(bubbles, "bombGo").transform.position.x - line.Find("0").position.x) / unit);
			s.Run("click OnesKeyboard(Clone)/" + n);
			Assert.True(s.Until(() => Progress() == "14", 30f), "read " + n);
			MissingTickMarksManager cannon = s.OpenLesson<MissingTickMarksManager>();
			line = Field<GameObject>(cannon, "numberLineGo").transform;
			Assert.Equal(new[] { "0", "10" }, new[] { line.Find("0/Num").GetComponent<TextMesh>().text, line.Find("10/Num").GetComponent<TextMesh>().text });
			float x = line.Find("0").position.x + int.Parse(Field<GameObject>(cannon, "numGo").GetComponent<TextMesh>().text) * unit;
			// Straight up (x 0) the lesson aims at the line's right end, so 5 is aimed just beside.
			if (x == 0f) x = 0.05f;
			s.Run("click NumberLine(Clone)@" + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",0", "click Up/GameObject");
			Assert.True(s.Until(() => Progress() == "14", 30f), "aimed at " + x);
			s.NoExceptions();
		}
	}

	// Levels 1 and 2 of the zoom: the magnifier of the number's tens (LeftFDJ below 10, RightFDJ from 10)
	// takes a click and zooms the ruler with that ten's ticks on the screen, and the number's tick passes the test.
	[Fact]
	public void NumberLineZoomMagnifierOfTheTensZoomsTheRulerAndTheNumbersTickPasses()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			// From this draw on, the first numbers of levels 1 and 2 are below 20, so a magnifier holds their tens.
			UnityEngine.Random.InitState(1);
			for (int level = 1; level <= 2; level++)
			{
				NumberLineZoomManager lesson = s.OpenLesson<NumberLineZoomManager>(level: level);
				int number = Field<int>(lesson, "_originalNum");
				Assert.True(number < 20, "number " + number);
				s.Run("click " + (number < 10 ? "LeftFDJ" : "RightFDJ"));
				Assert.True(s.Until(() => Field<bool>(lesson, "_isScale"), 10f), "no zoom for " + number);
				Transform ruler = Field<GameObject>(lesson, "_bgAndGo").transform.Find("Parent/NumberRuler");
				for (int tick = number / 10 * 10; tick <= number / 10 * 10 + 10; tick++)
					Assert.True(Mathf.Abs(ruler.Find(tick.ToString()).position.x) <= 8f, "tick " + tick + " at " + ruler.Find(tick.ToString()).position.x);
				s.Run("click Prefab3_1(Clone)/Parent/NumberRuler/" + number + "/Enter");
				Assert.True(s.Until(() => Progress() == "14", 30f), "level " + level + ", number " + number);
			}
			s.NoExceptions();
		}
	}

	// Level 5 of MultiplyingWithParentheses: the parts of each sum stand left to right in the order of the
	// expression (multiplier, "(", addend, "+", augend, ")"), as the equation's children are laid out.
	[Fact]
	public void MultiplyingWithParenthesesPartsStandInTheOrderOfTheExpression()
	{
		string[] order = { "MultiplierText", "BracketLeftText", "AddendText", "AddendTarget", "PlusSignText", "AugendText", "AugendTarget", "BracketRightText" };
		using (Session s = new Session())
		{
			s.Login();
			UnityEngine.Random.InitState(1);
			s.OpenLesson<MultiplyingWithParenthesesManager>(level: 5);
			s.Run("wait 3");
			foreach (string name in new[] { "Equation_A", "Equation_B" })
			{
				Transform[] parts = order.Select(n => Active(name).transform.Find(n)).Where(t => t.gameObject.activeSelf).ToArray();
				Assert.Equal(parts.Select(t => t.name), parts.OrderBy(t => t.position.x).Select(t => t.name));
			}
			s.NoExceptions();
		}
	}
}
