using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;
using static Session;

public class LessonsHIJKLTests
{
	[Fact]
	public void LargeNumberComparisonPassesWithTheRightSignEachTime()
	{
		using (Session s = new Session())
		{
			s.Login();
			LargeNumberComparisonManager lesson = s.OpenLesson<LargeNumberComparisonManager>();
			Assert.Equal("0", Progress());
			for (int test = 1; test <= 7; test++)
			{
				int current = Field<int>(lesson, "m_currentTest");
				int left = Field<int[]>(lesson, "m_LNum")[current], right = Field<int[]>(lesson, "m_RNum")[current];
				// The sign buttons are named as their signs: greater, less and equal.
				s.Run("click Parent/" + (left > right ? "dayu" : left < right ? "xiaoyu" : "dengyu"));
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f));
				// The lesson compares place by place, then the player walks off and the next pair comes.
				Assert.True(s.Until(() => lesson == null || !Field<bool>(lesson, "m_duringAnimation"), 60f));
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
			HelicopterManager lesson = s.OpenLesson<HelicopterManager>();
			// The count buttons "1" to "10" carry that many columns; the box holds m_Num[test][0] of them.
			int[] first = Field<int[][]>(lesson, "m_Num")[0];
			string wrong = "click Parent/" + (first[0] == 1 ? 2 : 1);
			// The scene slides in before the buttons take clicks.
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
			s.Run(wrong);
			Assert.True(s.Until(() => Session.Active("Life1") == null && !Field<bool>(lesson, "m_duringAnimation"), 60f));
			// The first life is crossed out and the same test comes back.
			Assert.NotNull(Session.Active("Life2"));
			Assert.Equal("0", Progress());
			Assert.Equal(0, Field<int>(lesson, "m_currentTest"));
			Assert.Equal(first, Field<int[][]>(lesson, "m_Num")[0]);
			s.Run(wrong);
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.False(GameController.Instance.currentLevelSuccess);
			Assert.Equal(0f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void LongDivisionPassesWithEveryQuotientDigitZeroIncluded()
	{
		using (Session s = new Session())
		{
			s.Login();
			LongDivisionManager lesson = s.OpenLesson<LongDivisionManager>();
			for (int test = 1; test <= 5; test++)
			{
				int current = Field<int>(lesson, "m_currentTest");
				int divisor = Field<int[]>(lesson, "leftNumArr")[current], dividend = Field<int[]>(lesson, "rightNumArr")[current];
				int quotient = dividend / divisor;
				// One pick per column of the dividend, from its first digit on: the quotient's digit there, 0 too.
				string[] columns = { "Hundreds", "Tens", "Ones" };
				for (int column = dividend >= 100 ? 0 : dividend >= 10 ? 1 : 2; column < 3; column++)
				{
					string button = columns[column] + "/" + quotient / (int)Mathf.Pow(10, 2 - column) % 10;
					Assert.True(s.Until(() => Player.Find(button) != null, 60f), button);
					s.Run("click " + button);
				}
				string expected = Mathf.RoundToInt(test * 100f / 5f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 90f));
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void KKBuildPartsPassesWithEachPartDraggedOntoItsPlace()
	{
		using (Session s = new Session())
		{
			s.Login();
			KKBuildPartsManager lesson = s.OpenLesson<KKBuildPartsManager>();
			// The rabbit of the player's gender; the plane brings the part asked for, named "RR" and its place's number.
			string rabbit = ResourceManager.Instance.p_isMale ? "rabbit1(Clone)" : "rabbit(Clone)";
			for (int test = 1; test <= 6; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
				int part = Field<List<int>>(lesson, "m_listRabbitBodyNumber")[Field<int>(lesson, "m_currentTest")];
				s.Run("drag RR" + part + " " + rabbit + "/" + part);
				string expected = Mathf.RoundToInt(test * 100f / 6f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f));
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void HowToPlayEstimateOnNumberLinePassesWithTheLogDraggedUnderTheEndOfTheWalk()
	{
		using (Session s = new Session())
		{
			s.Login();
			HowToPlayEstimateOnNumberLineManager lesson = s.OpenLesson<HowToPlayEstimateOnNumberLineManager>();
			for (int test = 1; test <= 6; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
				// The player walks to 1.8 past the last plank, where no object stands, and lands on the log if it lies there.
				List<GameObject> planks = Field<List<GameObject>>(lesson, "m_listGreen");
				float x = planks[planks.Count - 1].transform.position.x + 1.8f;
				s.Run("drag tree(Clone) @" + x.ToString(CultureInfo.InvariantCulture) + ",-4.15");
				string expected = Mathf.RoundToInt(test * 100f / 6f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f));
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void FractionTrapPassesWithEachShotAimedAtItsFraction()
	{
		using (Session s = new Session())
		{
			s.Login();
			FractionTrapManager lesson = s.OpenLesson<FractionTrapManager>();
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
				int current = Field<int>(lesson, "m_currentTest");
				// Level 1's line runs from 0 at x -7.5 to 2 at x 7.5. A press aims the cannon at the pointer; the barrel fires.
				float x = -7.5f + 7.5f * Field<int[]>(lesson, "upNum")[current] / Field<int[]>(lesson, "downNum")[current];
				// Straight up (x 0) the lesson aims at the line's right end (FractionTrapManager.cs:149), so 1 is aimed just beside.
				if (x == 0f) x = 0.05f;
				s.Run("click NumberLine(Clone)@" + x.ToString(CultureInfo.InvariantCulture) + ",0", "click Up/GameObject");
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f));
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void IOHelicopterTablePassesWithEachTwoDigitProductTypedTensThenOnes()
	{
		using (Session s = new Session())
		{
			s.Login();
			IOHelicopterTableManager lesson = s.OpenLesson<IOHelicopterTableManager>();
			for (int test = 1; test <= 4; test++)
			{
				string expected = Mathf.RoundToInt(test * 100f / 4f).ToString();
				int current = Field<int>(lesson, "m_currentTest");
				while (Progress() != expected)
				{
					// A pad opens for each hidden cell in turn: "X" takes one digit, "D" the tens and then the ones.
					Assert.True(s.Until(() => Progress() == expected || !Field<bool>(lesson, "m_duringAnimation") && Field<int>(lesson, "m_loop") < Field<List<GameObject>>(lesson, "m_inputBox").Count, 300f));
					if (Progress() == expected) break;
					s.Run("wait 0.1");
					int loop = Field<int>(lesson, "m_loop");
					GameObject cell = Field<List<GameObject>>(lesson, "m_hideObjList")[loop];
					int row = Field<List<GameObject>>(lesson, cell.name == "L" ? "m_L" : "m_R").IndexOf(cell);
					int answer = Field<int[][]>(lesson, "m_indexNum")[current][row - 1] * (cell.name == "L" ? 1 : Field<int[]>(lesson, "m_Num")[current]);
					if (Field<List<GameObject>>(lesson, "m_inputBox")[loop].name == "X") s.Run("click Section2_inputBoxX(Clone)/" + answer);
					else s.Run("click Section2_inputBoxD(Clone)/" + answer / 10, "click Section2_inputBoxD(Clone)/" + answer % 10);
					// After the last cell the helicopters count the blocks row by row.
					Assert.True(s.Until(() => Progress() == expected || !Field<bool>(lesson, "m_duringAnimation") && Field<int>(lesson, "m_loop") != loop, 300f));
				}
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void JiJiCycleSelectWheelLiPassesWithAsManyWheelsAsTheNumerator()
	{
		using (Session s = new Session())
		{
			s.Login();
			JiJiCycleSelectWheelLiManager lesson = s.OpenLesson<JiJiCycleSelectWheelLiManager>();
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
				// Choice i keeps i + 1 wheels; the player walks to the ladder at the numerator's point on the line.
				s.Run("click Parent/" + (Field<int[]>(lesson, "m_numerNum")[Field<int>(lesson, "m_currentTest")] - 1));
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f));
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void LearnTheBarGraphLevel3PassesWithEachBarOfBothSeriesPicked()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			int unit = s.Server.Data.Units.FindIndex(u => u.Name == "UnitL1");
			LearnTheBarGraphManager lesson = s.OpenLesson<LearnTheBarGraphManager>(unit, 4, 3);
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
				int current = Field<int>(lesson, "m_currentTest");
				List<int> days = Field<List<int>[]>(lesson, "m_randomChoice")[current], days0 = Field<List<int>[]>(lesson, "m_randomChoice0")[current];
				// Column 2i holds the bar of Day/i, column 2i+1 that of Day0/i; bar j stands for j * 2 + 2.
				for (int i = 0; i < 8; i++)
					s.Run("click Right/Choice/" + i + "/" + ((i % 2 == 0 ? days : days0)[i / 2] / 2 - 1), "wait 0.1");
				s.Run("click Sure");
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f));
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void KindergartenFractionConceptsJiJiCycleBasketLevel2PassesFourHalvesDrawnAsTwoWholeBars()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			int unit = s.Server.Data.Units.FindIndex(u => u.Name == "UnitK1");
			// From this draw on, the first test is 4 halves, laid out as two whole bars and no half bar.
			UnityEngine.Random.InitState(3);
			KindergartenFractionConceptsJiJiCycleBasketManager lesson = s.OpenLesson<KindergartenFractionConceptsJiJiCycleBasketManager>(unit, 1, 2);
			Assert.Equal(4, Field<int[]>(lesson, "m_numerNum")[0]);
			Assert.Equal(0, Field<int[]>(lesson, "m_randomNum")[0] % 2);
			Assert.Equal(2, Field<List<GameObject>>(lesson, "m_squareList").Count);
			// The ladder follows the pointer along the line; a release on the line sets it at 2, two wholes from Point0 at -4.8.
			s.Run("drag Ladder @1.6,-1", "wait 1.5", "click Line@1.6,-1");
			Assert.True(s.Until(() => Progress() == "14", 60f));
			s.NoExceptions();
		}
	}

	// The ladder stands at the point labelled 4: four whole blocks take the player up it, within the beacons.
	[Fact]
	public void KindergartenFractionConceptsJiJiCyclePassesFourWholesAtThePointLabelled4()
	{
		using (Session s = new Session())
		{
			s.Login();
			// From this draw on, the first test is 4 wholes.
			UnityEngine.Random.InitState(2);
			KindergartenFractionConceptsJiJiCycleManager lesson = s.OpenLesson<KindergartenFractionConceptsJiJiCycleManager>();
			Assert.Equal(4, Field<int[]>(lesson, "m_numerNum")[0]);
			Transform four = Session.Active("Point4")?.transform;
			Assert.Equal("4", four?.Find("Num").GetComponent<TextMesh>().text);
			Assert.InRange(Session.Active("Ladder").transform.position.x, four.position.x - 0.2f, four.position.x + 0.2f);
			s.Run("click Parent/3");
			Assert.True(s.Until(() => Progress() == "14", 20f));
			s.NoExceptions();
		}
	}

	[Fact]
	public void LinearTransformTableLevel4OffersTheSubtrahendOnItsButtons()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			int unit = s.Server.Data.Units.FindIndex(u => u.Name == "UnitL2");
			// From this draw on, the first test is 5 times 3 and then a subtraction.
			UnityEngine.Random.InitState(24);
			LinearTransformTableManager lesson = s.OpenLesson<LinearTransformTableManager>(unit, 6, 4);
			int[] numbers = Field<int[][]>(lesson, "m_Num")[0];
			Assert.Equal(new[] { "×", "－" }, Field<string[][]>(lesson, "m_sign")[0]);
			// The buttons read ×1 to ×5, then －1 to －5, in that order.
			s.Run("click Parent/×" + (numbers[1] > 1 ? "#" + numbers[1] : ""));
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
			s.Run("click Parent/＋" + (numbers[2] > 1 ? "#" + numbers[2] : ""));
			Assert.True(s.Until(() => Progress() == "14", 60f));
			s.NoExceptions();
		}
	}

	// Level 1 tells the denominator only by the width of the blocks, stretched to 3.2 / deno: `show` prints that width.
	[Fact]
	public void JiJiCycleSelectWheelShowsTheWidthOfABlockStretchedToAQuarter()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			// From this draw on, the first test is 2/4: its ladder stands where 1/2 would, two quarters from Point0 at -4.8.
			UnityEngine.Random.InitState(9);
			s.OpenLesson<JiJiCycleSelectWheelManager>();
			s.Run("show");
			Assert.True(s.Logged("SquareParent/0 @-5.3,4 s0.81,1"));
			Assert.True(s.Logged("Ladder @-3.18,-0.35"));
			s.Run("click Parent/1");
			Assert.True(s.Until(() => Progress() == "14", 60f));
			s.NoExceptions();
		}
	}

	// Level 4's ones test: the code writes no target for ones, so `show` reads the shape's "=" and "10" beside the given 3, and 7 makes ten.
	[Fact]
	public void IntroToBuilding2Level4OnesTestShowsTheEqualsSignAndTheTargetTen()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			// From this draw on, the first test is a ones test with 3 given.
			UnityEngine.Random.InitState(3);
			IntroToBuilding2Manager lesson = s.OpenLesson<IntroToBuilding2Manager>(level: 4);
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
			s.Run("show");
			Assert.True(s.Logged("AddNum/Num @-3,0 \"3\""));
			Assert.True(s.Logged("AddNum/Equal @-2,0 \"=\""));
			Assert.True(s.Logged("AddNum/Last @-1,0 \"10\""));
			s.Run("click ChoiceNum/Bottom/Num/7");
			Assert.True(s.Until(() => Progress() == "14", 30f));
			s.NoExceptions();
		}
	}

	// Level 2 counts 10 to 98 petals. With nothing grouped by hand, typing only the ones digit
	// leaves the tens to the grouping after Ok; the tens are still checked, so it costs a life.
	[Fact]
	public void HowManyPetalsFailsWhenOnlyTheOnesDigitIsTyped()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(6);
			HowManyPetalsManager lesson = s.OpenLesson<HowManyPetalsManager>(level: 2);
			int count = Field<int[]>(lesson, "m_randomPetal")[0];
			Assert.True(count % 10 != 0, "count " + count);
			s.Run("click FigureButton(Clone)/Purple/" + count % 10, "click FigureButton(Clone)/Purple/Ok");
			Assert.True(s.Until(() => Active("Life1") == null || Progress() != "0", 60f));
			Assert.Null(Active("Life1"));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 1's first test hides one product of the 2 times table (2, 4 or 6) behind the one-digit
	// pad; 0 keyed there gives no target blocks, and the helicopters still deliver theirs and the
	// count fails the test.
	[Fact]
	public void HelicopterTableZeroKeyedForAOneDigitProductFailsTheTest()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			HelicopterTableManager lesson = s.OpenLesson<HelicopterTableManager>();
			Assert.True(s.Until(() => Active("Section3_inputBoxX(Clone)") != null && !Field<bool>(lesson, "m_duringAnimation"), 20f));
			s.Run("click Parent/Section3_inputBoxX(Clone)/0");
			Assert.True(s.Until(() => Active("Life1") == null, 90f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void HelicopterRedoneTestCountedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Login();
			HelicopterManager lesson = s.OpenLesson<HelicopterManager>();
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
			s.Run("click Redo");
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
			s.Run("click Parent/" + Field<int[][]>(lesson, "m_Num")[0][0]);
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_duringAnimation"), 60f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}
}
