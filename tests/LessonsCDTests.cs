using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class LessonsCDTests
{
	// The two numbers of the current test, as the buttons under "Parent" are named.
	static int[] Numbers(ComparingNumbersLeastMostManager lesson)
	{
		return Field<int[][]>(lesson, "m_Num")[Field<int>(lesson, "m_currentTest")];
	}

	[Fact]
	public void ComparingNumbersLeastMostPassesWithTheLargerNumberEachTime()
	{
		using (Session s = new Session())
		{
			s.Login();
			ComparingNumbersLeastMostManager lesson = s.OpenLesson<ComparingNumbersLeastMostManager>();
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
			ComparingNumbersLeastMostManager lesson = s.OpenLesson<ComparingNumbersLeastMostManager>();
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

	[Fact]
	public void DetermineTheWeightPassesWithTheSignOfEachBalance()
	{
		using (Session s = new Session())
		{
			s.Login();
			DetermineTheWeightOfTheObjectManager lesson = s.OpenLesson<DetermineTheWeightOfTheObjectManager>();
			// Level 1 has five balances: the button of the balance's sign (">", "<" or "=") is the right pick.
			for (int test = 1; test <= 5; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
				s.Run("click " + Field<GameObject>(lesson, "rightSymbolGo").GetComponent<TextMesh>().text);
				Assert.True(s.Until(() => Progress() == (test * 20).ToString(), 10f));
			}
			Assert.True(s.Until(() => lesson == null, 20f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void CompositeShapePiecesDraggedOntoTheOutlinePassATest()
	{
		using (Session s = new Session())
		{
			s.Login();
			CSCompositeShapesManager lesson = s.OpenLesson<CSCompositeShapesManager>();
			// The outline is "N(Clone)"; its pieces N_1, N_2 lie above it: each dropped onto the outline (its sprite size is the drop area).
			GameObject tip = Field<GameObject>(lesson, "m_tipRect");
			// A piece of another outline is wrong: the sealed outline has no child of its name.
			string other = Field<List<GameObject>>(lesson, "m_buttonRect").Select(b => b.name).First(n => !tip.transform.Find(n));
			s.Run("drag Parent/" + other + " Parent/" + tip.name, "wait 1");
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 15f));
			Assert.Null(Session.Active("Life1"));
			tip = Field<GameObject>(lesson, "m_tipRect");
			foreach (string piece in tip.transform.Cast<Transform>().Select(t => t.name).ToList())
				s.Run("drag Parent/" + piece + " Parent/" + tip.name, "wait 2");
			Assert.True(s.Until(() => Progress() == "14", 10f));
			s.NoExceptions();
		}
	}

	[Fact]
	public void DoubleDigitTimesOneDigitPassesWithTheCardOfTheBlankDroppedOnIt()
	{
		using (Session s = new Session())
		{
			s.Login();
			DoubleDigitTimesOneDigitManager lesson = s.OpenLesson<DoubleDigitTimesOneDigitManager>();
			// Level 1 leaves one blank in "a × b = (tens of a + ones of a) × b": the card of its value is dropped on it, then confirmed.
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test - 1 && !Field<bool>(lesson, "m_duringAnimation"), 20f));
				int a = Field<int[]>(lesson, "m_FristNumbers")[test - 1], b = Field<int[]>(lesson, "m_SecondNumbers")[test - 1];
				int blank = Field<List<int>[]>(lesson, "m_UnknowIndex")[test - 1][0];
				string value = new[] { a / 10 * 10, a % 10, b }[blank].ToString();
				GameObject card = Field<List<GameObject>>(lesson, "m_SelectButtonIst").First(c => c.transform.Find("Text").GetComponent<TextMesh>().text == value);
				s.Run("drag SelectButtonGroup/" + card.name + " PanelTargetGroup/" + Field<List<GameObject>>(lesson, "m_UnknownTargetIst")[blank].name, "wait 2", "click ConfirmButton");
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString(), 20f));
			}
			Assert.True(s.Until(() => lesson == null, 30f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void CMUnitConversionPassesWithTheTreeDraggedToTheTickOfEachAmount()
	{
		using (Session s = new Session())
		{
			s.Login();
			CMUnitConversionManager lesson = s.OpenLesson<CMUnitConversionManager>();
			// The ticks DD0..DD16 are half units 31/32 apart from -7.75; the tree dropped on the amount's tick lays a bridge that ends there.
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test - 1 && !Field<bool>(lesson, "m_duringAnimation"), 30f));
				int halves = System.Math.Max(1, Field<List<int>>(lesson, "m_listsymbolNumber")[test - 1]);
				s.Run("drag tree @" + (-7.75f + 31f / 32f * halves).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",-5.09");
				// A miss keeps the test where it is; the last hit ends the level at once.
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test, 30f));
			}
			Assert.True(s.Until(() => lesson == null, 30f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void CMRateObjectsLevel5PassesWithEachSideOfTheRateTypedOnTheKeyboard()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			CMRateObjectsManager lesson = s.OpenLesson<CMRateObjectsManager>(level: 5);
			// Level 5 shows both counts as numbers: the count of one group of each side ("2/3") is typed on the keys 0-9, upper side first.
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test - 1 && !Field<bool>(lesson, "m_duringAnimation"), 30f));
				string[] rate = Field<string[]>(lesson, "decimalNum")[test - 1].Split('/');
				s.Run("click KeyBoard(Clone)/" + rate[0], "click KeyBoard(Clone)/" + rate[1]);
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void CompleteBoxFillLevel3PassesWithTheGridsCountTyped()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			CompleteBoxFillManager lesson = s.OpenLesson<CompleteBoxFillManager>(level: 3);
			// The grid has as many columns and rows as its two lines say: their product is typed, tens then ones.
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test - 1 && !Field<bool>(lesson, "m_duringAnimation"), 30f));
				int count = Field<int[]>(lesson, "m_Num")[test - 1] * Field<int[]>(lesson, "m_Num1")[test - 1];
				s.Run("click inputButton/" + count / 10, "click inputButton/" + count % 10);
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 2: the learner types each class's count of each fruit into the joint table, 00 where a class's table has no row for that fruit.
	[Fact]
	public void DuplexStaticsSortLILevel2PassesWithTheMissingRowTypedAsZero()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			DuplexStaticsSortLIManager lesson = s.OpenLesson<DuplexStaticsSortLIManager>(15, 1, 2);
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
			foreach (int[] table in new[] { Field<int[][]>(lesson, "m_Num")[0], Field<int[][]>(lesson, "m_Num1")[0] })
				foreach (int count in table)
					s.Run("click Section3_InputBox2(Clone)/input/" + count / 10, "wait 0.5", "click Section3_InputBox2(Clone)/input/" + count % 10, "wait 0.5");
			Assert.True(s.Until(() => GameController.Instance.sceneManagerName == "LevelFinishManager", 30f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 3: the learner sums 16/7 + 10/7 on sevenths, 26 pieces, and walks on to the next test.
	[Fact]
	public void CrankPiesAdditionLevel3EndsATestOfTwentySixSevenths()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			CrankPiesAdditionManager lesson = s.OpenLesson<CrankPiesAdditionManager>(level: 3);
			// The first test's numbers as the level may draw them; Redo builds the test anew from them.
			foreach (var (name, value) in new[] { ("m_DenominatorNumbers", 7), ("m_SecondDenominatorNumbers", 7), ("FristRandom", 16), ("SecondRandom", 10), ("m_IntegerTextNumbers", 2), ("m_NumeratorNumbers", 2), ("m_SecondIntegerTextNumbers", 1), ("m_SecondNumeratorNumbers", 3) })
				Field<int[]>(lesson, name)[0] = value;
			s.Run("click Redo", "wait 2", "click SelectButtonGroup/7", "wait 2", "click SelectTargetGroup/26");
			Assert.True(s.Until(() => Progress() == "14", 60f));
			// The next test is built: its denominators are on screen again.
			Assert.True(s.Until(() => Field<List<GameObject>>(lesson, "m_SelectButtonIst").TrueForAll(b => b.activeInHierarchy), 30f));
			s.NoExceptions();
		}
	}

	// Level 3: the learner counts the stars each wall shows, orders the four walls bottom-up with the arrows and starts the screw.
	[Fact]
	public void CTDNOrderSortLevel3PassesATestWithTheWallsOrderedByTheirShownStars()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			CTDNOrderSortManager lesson = s.OpenLesson<CTDNOrderSortManager>(level: 3);
			List<GameObject> walls = Field<List<GameObject>>(lesson, "wallList");
			System.Func<int, int> stars = i => walls[i].transform.Find("Star").Cast<Transform>().Count(star => star.gameObject.activeInHierarchy);
			for (int pass = 0; pass < 3; pass++)
				for (int i = 0; i < 3; i++)
					if (stars(i) > stars(i + 1))
						s.Run("click " + i + "_" + (i + 1), "wait 1.5");
			for (int i = 0; i < 4; i++)
				Assert.Equal(walls[i].name, stars(i).ToString());
			s.Run("click Screw");
			Assert.True(s.Until(() => Progress() == "14", 30f));
			Assert.NotNull(Active("Life1"));
			s.NoExceptions();
		}
	}

	// Level 3: three cells are hidden; the learner types each from the table's ratio into the one box whose keypad is open, left to right.
	[Fact]
	public void DiscoveryRatioRelationLevel3PassesATestWithEachBoxTypedOnTheOneOpenKeypadLeftToRight()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			DiscoveryRatioRelationManager lesson = s.OpenLesson<DiscoveryRatioRelationManager>(level: 3);
			int[] top = Field<int[][]>(lesson, "m_Num")[0], bottom = Field<int[][]>(lesson, "m_Num1")[0];
			float left = float.MinValue;
			for (int box = 0; box < 3; box++)
			{
				Transform keypad = Assert.Single(Engine.SceneObjects(), go => go.name == "input" && go.activeInHierarchy).transform;
				Transform cell = keypad.parent.parent;
				Assert.True(cell.position.x > left);
				left = cell.position.x;
				int column = int.Parse(cell.name.Split('_')[1]);
				int answer = cell.name.StartsWith("1") ? top[column - 2] : bottom[column - 2];
				string keys = "click " + cell.name + "/" + keypad.parent.name + "/input/";
				if (keypad.parent.name == "D")
					s.Run(keys + answer / 10);
				s.Run(keys + answer % 10);
			}
			Assert.True(s.Until(() => Progress() == "14", 30f));
			Assert.NotNull(Active("Life1"));
			s.NoExceptions();
		}
	}

	// Level 1: the learner reads the number, clicks the magnifier of its ten (LeftFDJ 0-10, RightFDJ 10-20), then its tick on the zoomed ruler.
	[Fact]
	public void CountingTo100NumberLineJourneyZoomLevel1PassesWithTheMagnifierOfTheTenThenTheTick()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			CountingTo100NumberLineJourneyZoomManager lesson = s.OpenLesson<CountingTo100NumberLineJourneyZoomManager>(level: 1);
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "_duringAnimation") && Active("LeftFDJ") != null && Active("RightFDJ") != null, 30));
				int number = int.Parse(GameObject.Find("Prefab2_1(Clone)/Num").GetComponent<TextMesh>().text);
				s.Run("click Prefab2_1(Clone)/Parent/NumberRuler/" + (number < 10 ? "LeftFDJ" : "RightFDJ"));
				Assert.True(s.Until(() => Field<bool>(lesson, "_isScale"), 10));
				s.Run("click Prefab2_1(Clone)/Parent/NumberRuler/" + number + "/Enter");
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(test * 100f / 7f).ToString() || lesson == null, 30));
			}
			Assert.True(s.Until(() => lesson == null, 20));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 2: the wrong choice that ends in 0 ("7.1" for 7.119, on the tick "7.10") lands on its tick and costs a life;
	// the same test comes back.
	[Fact]
	public void DecimalNumberFunnelsLevel2WrongChoiceEndingIn0CostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(3);   // from this seed the first test rounds 7.119 to hundredths
			var lesson = s.OpenLesson<DecimalNumberFunnelsManager>(level: 2);
			Transform buttons = Field<GameObject>(lesson, "numButtonGo").transform;
			s.Run("click section4_NumButton(Clone)/" + Enumerable.Range(0, 4).First(i => buttons.Find(i + "/Num").GetComponent<TextMesh>().text == "7.1"));
			Assert.True(s.Until(() => Active("Life1") == null, 30f));
			Assert.True(s.Until(() => Active("section4_NumButton(Clone)") != null, 30f));
			Assert.Equal("7.119", Active("section4_Num(Clone)").GetComponent<TextMesh>().text);
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 4: only "= q" shows, the division covered; one option alone divides to q (from seed 105 the first test is 12÷6 = 2, once offered with 18÷9).
	[Fact]
	public void DivisionOperationLevel4OffersOneOptionThatDividesToTheShownQuotient()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(105);
			DivisionOperationManager lesson = s.OpenLesson<DivisionOperationManager>(level: 4);
			int q = int.Parse(GameObject.Find("TextGroup").transform.GetChild(4).GetComponent<TextMesh>().text);
			List<string> options = Enumerable.Range(0, 4).Select(i => GameObject.Find("SelectButtonGroup/" + i + "/Text").GetComponent<TextMesh>().text).ToList();
			string answer = Assert.Single(options, o => int.Parse(o.Split('÷')[0]) == q * int.Parse(o.Split('÷')[1]));
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation") && !Field<bool>(lesson, "p_blocked"), 10f));
			s.Run("click SelectButtonGroup/" + options.IndexOf(answer));
			Assert.True(s.Until(() => Progress() == "14", 30f));
			Assert.NotNull(Active("Life1"));
			s.NoExceptions();
		}
	}

	// Rounding 3.492 to units: the mark "3" is right (the number lies less than half a step above
	// it) and takes the first test; the mark "4" is more than half a step away.
	[Fact]
	public void DecimalNumberRoundPassesWhenANumberEndingInPoint49IsRoundedDown()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(384);   // from this seed the first number is 3.492
			s.OpenLesson<DecimalNumberRoundManager>();
			Assert.Equal("3.492", Active("section2_label(Clone)").GetComponent<TextMesh>().text);
			s.Run("click section2_RoundOffLine(Clone)/3");
			Assert.True(s.Until(() => Progress() == "17", 30f));
			Assert.NotNull(Active("Life1"));
			s.NoExceptions();
		}
	}

	// Level 2: the learner picks all twenty right critters, more than the sum; the wrong answer costs one life and the same test comes back.
	[Fact]
	public void CritterAdditionLevel2TooManyRightCrittersCostOneLife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			CritterAdditionManager lesson = s.OpenLesson<CritterAdditionManager>(level: 2);
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
			s.Run("click RNumRect/19");
			Assert.True(s.Until(() => Active("Life1") == null, 30f));
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation") || lesson == null, 30f));
			Assert.NotNull(lesson);
			Assert.NotNull(Active("Life2"));
			Assert.NotNull(GameObject.Find("RNumRect/19"));
			s.NoExceptions();
		}
	}

	// Level 1: a press on a left ball is no answer; the sign pressed next is judged.
	[Fact]
	public void CTDNComparisonSignsLevel1BallPressThenRightSignPassesATest()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			CTDNComparisonSignsManager lesson = s.OpenLesson<CTDNComparisonSignsManager>(level: 1);
			int l = Field<int[]>(lesson, "LNum")[0], r = Field<int[]>(lesson, "RNum")[0];
			s.Run("click Lrect/Qiu(Clone)", "wait 1", "click " + (l > r ? "dayu" : l < r ? "xiaoyu" : "dengyu"));
			Assert.True(s.Until(() => Progress() == "14", 30f));
			s.NoExceptions();
		}
	}

	// A redo fails the round: the first right piece of the redone round dropped onto the outline ends it with a life lost.
	[Fact]
	public void CompositeShapeRightPieceInARedoneRoundCostsALife()
	{
		using (Session s = new Session())
		{
			s.Login();
			CSCompositeShapesManager lesson = s.OpenLesson<CSCompositeShapesManager>();
			s.Run("click Redo", "wait 1");
			GameObject tip = Field<GameObject>(lesson, "m_tipRect");
			s.Run("drag Parent/" + tip.transform.Cast<Transform>().First(t => t.name != "enter").name + " Parent/" + tip.name, "wait 2");
			Assert.True(s.Until(() => Active("Life1") == null, 10f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 1: a redo fails the round, so tracing every shape of the redone round right and pressing go costs a life.
	[Fact]
	public void DotShapesRedoneRoundTracedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Login();
			DotShapesManager lesson = s.OpenLesson<DotShapesManager>();
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
			s.Run("click Redo", "wait 2");
			foreach (GameObject shape in Field<List<GameObject>>(lesson, "m_quadrilateral").Concat(Field<List<GameObject>>(lesson, "m_triangle")).ToList())
			{
				List<string> dots = shape.transform.Find("line").Cast<Transform>().Select(t => t.name).ToList();
				foreach (string dot in dots.Concat(new[] { dots[0] }))
					s.Run("click Parent/" + shape.name + "/line/" + dot, "wait 0.2");
			}
			s.Run("click Section4_go(Clone)");
			Assert.True(s.Until(() => Active("Life1") == null, 15f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 1: a redo fails the round, so tracing the redone round's quadrilateral right and pressing go costs a life.
	[Fact]
	public void ComposingShapesDotShapesRedoneRoundTracedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Login();
			ComposingShapesDotShapesManager lesson = s.OpenLesson<ComposingShapesDotShapesManager>();
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
			s.Run("click Redo", "wait 2");
			GameObject shape = Field<List<GameObject>>(lesson, "m_quadrilateral").Single();
			List<string> dots = shape.transform.Find("line").Cast<Transform>().Select(t => t.name).ToList();
			foreach (string dot in dots.Concat(new[] { dots[0] }))
				s.Run("click Parent/" + shape.name + "/line/" + dot, "wait 0.2");
			s.Run("click Section1_go(Clone)");
			Assert.True(s.Until(() => Active("Life1") == null, 15f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 1: a redone test counts as failed, even when the bars are then picked from the shortest up.
	[Fact]
	public void CWNOrderFillRedoneTestOrderedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<CWNOrderFillManager>(level: 1);
			s.Run("click Redo", "wait 1");
			for (int rank = 0; rank < 4; rank++)
				s.Run("click Parend/" + rank + "/M", "wait 1.5");
			Assert.True(s.Until(() => Active("Life1") == null, 10f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// The first round's calendar labels are cloned from the text prefab, so they carry the Chinese font only if the prefab has it by then.
	[Fact]
	public void CalculateTheExpirationDateFirstRoundLabelsHaveTheChineseFont()
	{
		using (Session s = new Session())
		{
			s.Login();
			CalculateTheExpirationDateManager lesson = s.OpenLesson<CalculateTheExpirationDateManager>();
			List<GameObject> labels = Field<List<GameObject>>(lesson, "m_listText").Concat(Field<List<GameObject>>(lesson, "m_listText1")).ToList();
			Assert.NotEmpty(labels);
			Assert.NotNull(ResourceManager.Instance.defaultChineseFont);
			Assert.All(labels, label => Assert.Same(ResourceManager.Instance.defaultChineseFont, label.GetComponent<TextMesh>().font));
			s.NoExceptions();
		}
	}

	// The first round's place name and digits are cloned from the text prefab, so they carry the Chinese font only if the prefab has it by then.
	[Fact]
	public void DecimalPlaceValuePushersFirstRoundLabelsHaveTheChineseFont()
	{
		using (Session s = new Session())
		{
			s.Login();
			DecimalPlaceValuePushersManager lesson = s.OpenLesson<DecimalPlaceValuePushersManager>();
			List<GameObject> labels = new List<GameObject>(Field<List<GameObject>>(lesson, "m_listText1")) { Field<GameObject>(lesson, "m_topic") };
			Assert.NotNull(ResourceManager.Instance.defaultChineseFont);
			Assert.All(labels, label => Assert.Same(ResourceManager.Instance.defaultChineseFont, label.GetComponent<TextMesh>().font));
			s.NoExceptions();
		}
	}
}
