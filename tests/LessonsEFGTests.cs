using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class LessonsEFGTests
{
	// Each robot takes a piece of the price it shows: the four pieces of that price pass a test.
	[Fact]
	public void GMTollBridgeMultipleChoicePassesWithThePiecesOfThePrice()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<GMTollBridgeMultipleChoiceManager>();
			s.Run("wait 2");
			for (int test = 0; test < 5; test++)
			{
				string price = Active("RR00").transform.Find("text(Clone)").GetComponent<TextMesh>().text;
				string[] yuanJiao = System.Text.RegularExpressions.Regex.Split(price, "[^0-9]+");   // yuan, jiao
				string jiao = (int.Parse(yuanJiao[0]) * 10 + int.Parse(yuanJiao[1])).ToString();
				for (int piece = 0; piece < 4; piece++) s.Run("click " + new string('0', piece) + jiao + "/s", "wait 3");
				s.Run("wait 10");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Each car waits for its missing wheels; picking the round shapes (GG1, GG2, GG3) for every car
	// passes all five tests.
	[Fact]
	public void FindCirclePassesWithTheRoundShapes()
	{
		using (Session s = new Session())
		{
			s.Login();
			SectionManager lesson = s.OpenLesson<FindCircleManager>();
			List<int> wheels = Field<List<int>>(lesson, "m_listwheelCount");
			for (int test = 0; test < 5; test++)
			{
				Assert.Equal((test * 20).ToString(), Progress());
				for (int w = 1; w <= wheels[test]; w++) s.Run("click GG" + w);
				s.Run("wait 12");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// Picking the wrong sign twice crosses out both lives and ends the level unpassed.
	[Fact]
	public void LargeNumberComparisonFailsWithTheWrongSignTwice()
	{
		using (Session s = new Session())
		{
			s.Login();
			SectionManager lesson = s.OpenLesson<GOACWNLargeNumberComparisonManager>();
			int left = Field<int[]>(lesson, "m_LNum")[0], right = Field<int[]>(lesson, "m_RNum")[0];
			string wrong = left > right ? "Parent/xiaoyu" : "Parent/dayu";
			s.Run("click " + wrong, "wait 12");
			Assert.Null(Session.Active("Life1"));
			Assert.NotNull(Session.Active("Life2"));
			Assert.Equal("0", Progress());
			s.Run("click " + wrong, "wait 12");
			Assert.False(GameController.Instance.currentLevelSuccess);
			Assert.Equal(0f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// Each test asks for a fraction of a set of ice blocks; picking the block that closes the share
	// (the numerator times the blocks in each part) for every test passes the level.
	[Fact]
	public void FractionOfSetPassesWithTheShareOfTheBlocks()
	{
		using (Session s = new Session())
		{
			s.Login();
			SectionManager lesson = s.OpenLesson<FractionOfSetManager>();
			List<int> up = Field<List<int>>(lesson, "m_listmolecule");
			List<int> blocks = Field<List<int>>(lesson, "m_listdecominator"), parts = Field<List<int>>(lesson, "m_listdecominator1");
			for (int test = 0; test < up.Count; test++) s.Run("click Ie" + up[test] * (blocks[test] / parts[test]), "wait 12");
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// The bomb follows the pointer along the line of poles while the click area is held; carried onto
	// the pole nearest the sum (poles step by 1 on even tests, by 0.1 on odd ones), it holds the answer
	// within half the bomb's width and the test passes; carried onto a far pole, it costs a life.
	[Fact]
	public void EstimateAdditionBombDraggedOntoTheNearestPolePasses()
	{
		using (Session s = new Session())
		{
			s.Login();
			SectionManager lesson = s.OpenLesson<EstimateAdditionAndSubtractionNumberLineManager>();
			List<int> first = Field<List<int>>(lesson, "m_listfirst"), second = Field<List<int>>(lesson, "m_listsecond");
			List<int> third = Field<List<int>>(lesson, "m_listthird"), rank = Field<List<int>>(lesson, "m_listrank");
			s.Run("drag click section2_pole(Clone)(Clone)#11");
			s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f);
			Assert.Null(Session.Active("Life1"));
			for (int test = 0; test < 6; test++)
			{
				float sum = test % 2 == 0 ? first[test] + (float)second[test] / rank[0] : ((float)second[test] / rank[0] + (float)third[test] / rank[1]) * 10;
				int pole = Mathf.RoundToInt(sum);
				s.Run("drag click section2_pole(Clone)(Clone)" + (pole > 0 ? "#" + (pole + 1) : ""));
				s.Until(() => !Field<bool>(lesson, "m_duringAnimation") || GameController.Instance.currentLevelSuccess, 10f);
				if (test < 5) Assert.Equal(Mathf.RoundToInt((test + 1) * 100f / 6f).ToString(), Progress());
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 1 asks for numbers from -45 to 45 on a line that shows ten of them (-5 to 5 at first); the
	// page's Left and Right turn it by ten, and the collider under the number is the answer.
	[Fact]
	public void FindThePositionOnTheNumberLinePassesWithThePageTurnedToEachNumber()
	{
		using (Session s = new Session())
		{
			s.Login();
			FindThePositionOnTheNumberLineManager lesson = s.OpenLesson<FindThePositionOnTheNumberLineManager>();
			for (int test = 1; test <= 7; test++)
			{
				GameObject board = Field<GameObject>(lesson, "parentGo");
				int n = Field<int[]>(lesson, "numArr")[Field<int>(lesson, "m_currentTest")];
				for (int low = -5; n < low || n > low + 10; low += n < low ? -10 : 10)
					s.Run("click Page(Clone)/" + (n < low ? "Left" : "Right"), "wait 1.5");
				s.Run("click Parent/Collider/" + n);
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f));
				Assert.True(s.Until(() => lesson == null || !ReferenceEquals(Field<GameObject>(lesson, "parentGo"), board), 60f));
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// The ladder follows the pointer along the line, and a click on the line sets it down. Level 1's
	// squares (3.03 wide) are laid from Point0 at -6: a click on the background leads the ladder to the
	// end of the squares, and the line is clicked there.
	[Fact]
	public void FOTNLJiJiCycleBasketPassesWithTheLadderLedToTheEndOfTheSquares()
	{
		using (Session s = new Session())
		{
			s.Login();
			FOTNLJiJiCycleBasketManager lesson = s.OpenLesson<FOTNLJiJiCycleBasketManager>();
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 60f));
				float x = -6f + Field<int[]>(lesson, "m_numerNum")[Field<int>(lesson, "m_currentTest")] * 3f / 0.99f;
				string at = "@" + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",-0.35";
				s.Run("click Background" + at, "wait 3", "click Line" + at);
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f));
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// Level 1's targets are isosceles (base angles 70) or equilateral triangles of base 3. The apex
	// is clicked over the reference square, whose width the art's scale makes the base; the
	// equilateral one is sized at the square's end (x 5), then picked again as isosceles (60).
	[Fact]
	public void EAShapeTypesPassesWithEachTriangleDrawnOnTheReferenceBase()
	{
		using (Session s = new Session())
		{
			s.Login();
			EAShapeTypesManager lesson = s.OpenLesson<EAShapeTypesManager>();
			for (int test = 1; test <= 7; test++)
			{
				if (Active("Equilateral_60_3_0_120_3_2") != null)
					s.Run("click Equilateral", "wait 1.5", "click BgCollider@5,0", "wait 4", "click Isosceles", "wait 1.5", "click BgCollider@3.5,0.8");
				else
					s.Run("click Isosceles", "wait 1.5", "click BgCollider@3.5,2.32");
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f));
				s.Run("wait 4");
			}
			Assert.True(s.Until(() => lesson == null, 60f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// Above level 1 each cake lies cut with one knife a notch off an equal share; the knife's Left
	// turns it a notch forward, its Right a notch back. Turning that knife passes every test.
	[Fact]
	public void ExploreEqualDivisionLevel2PassesWithTheKnifeTurnedOntoAnEqualShare()
	{
		using (Session s = new Session())
		{
			s.Login();
			ExploreEqualDivisionManager lesson = s.OpenLesson<ExploreEqualDivisionManager>(level: 2);
			List<int[]> cuts = Field<List<int[]>>(lesson, "rotateNumList");
			for (int test = 0; test < 7; test++)
			{
				int[] cut = cuts[test];
				// The knife and turn after which every piece spans the same number of notches.
				var pick = Enumerable.Range(0, cut.Length).SelectMany(knife => new[] { 1, -1 }.Select(turn => new { knife, turn })).First(p =>
				{
					int[] turned = (int[])cut.Clone();
					turned[p.knife] += p.turn;
					return Enumerable.Range(0, cut.Length - 1).All(k => (turned[k + 1] - turned[k]) % (12 / cut.Length) == 0);
				});
				s.Run("click " + pick.knife + "/Knife(Clone)/" + (pick.turn > 0 ? "Left" : "Right"));
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt((test + 1) * 100f / 7f).ToString() || lesson == null, 30f));
				s.Until(() => lesson == null || !Field<bool>(lesson, "m_duringAnimation"), 30f);
			}
			Assert.True(s.Until(() => lesson == null, 30f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Above level 1 the stacks stand preset and the learner types their number on the keypad,
	// whose keys are named by their digits. Typing each number passes every test.
	[Fact]
	public void GreeniesBubbleSelectLevel2PassesWithTheStacksNumberTypedOnTheKeypad()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			GreeniesBubbleSelectManager lesson = s.OpenLesson<GreeniesBubbleSelectManager>(level: 2);
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Active("Keyboard(Clone)") != null, 30f), "no keypad at test " + test);
				int n = Field<int[]>(lesson, "downArr")[test];
				s.Run("click Keyboard(Clone)/" + n / 100, "click Keyboard(Clone)/" + n / 10 % 10, "click Keyboard(Clone)/" + n % 10);
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 30f), "progress " + Progress() + " at " + n);
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 2 asks for a proper fraction: the learner cuts the cake on the plate into the
	// denominator's slices, then takes the numerator's slices. Doing so passes every test.
	[Fact]
	public void GFCMatchFractionLevel2PassesWithTheCakeCutIntoTheFractionsSlices()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			GFCMatchFractionManager lesson = s.OpenLesson<GFCMatchFractionManager>(level: 2);
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation"), 30f), "no plate at test " + test);
				int down = Field<int[]>(lesson, "downNumArr")[test], up = Field<int[]>(lesson, "upNumArr")[test];
				s.Run("click Parent/Pallet/Cake/" + down, "wait 1", "click Parent/" + down + "/" + up);
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 30f), "progress " + Progress());
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 3's three robots each take coins for the toll they show; the robot's total is its
	// third child, after the art's one. Six coins of three kinds, n of each per robot, pass.
	[Fact]
	public void GMTollBridgeLevel3PassesWithEachRobotGivenItsToll()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			GMTollBridgeManager lesson = s.OpenLesson<GMTollBridgeManager>(level: 3);
			for (int test = 0; test < 4; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation") && Active("RR00") != null, 30f), "no robots at test " + test);
				List<List<GameObject>> rows = new[] { "m_listCoinComment", "m_listCoinComment1", "m_listCoinComment2" }.Select(f => Field<List<GameObject>>(lesson, f)).ToList();
				int[] toll = System.Text.RegularExpressions.Regex.Split(Active("RR00").transform.Find("text(Clone)").GetComponent<TextMesh>().text, "[^0-9]+").Take(3).Select(int.Parse).ToArray();
				int n = (toll[0] * 100 + toll[1] * 10 + toll[2]) / rows.Sum(r => int.Parse(r[0].name.Substring(2, 3)));
				for (int robot = 0; robot < 3; robot++)
				{
					foreach (List<GameObject> row in rows)
						for (int k = robot * n; k < robot * n + n; k++)
							s.Run("click " + row[k].name + (k == 0 ? "" : "#" + (k + 1)), "wait 2.5");
					s.Run("click RR0" + robot, "wait 2");
				}
				Assert.True(s.Until(() => test == 3 || Progress() == (25 * (test + 1)).ToString(), 30f), "progress " + Progress());
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 3's clock asks for the hand that shows a question mark; its button below the clock
	// answers. The hands take no click, so each test passes by its button.
	[Fact]
	public void GTTHoursAndMinutesLevel3PassesWithTheButtonOfTheAskedHand()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			GTTHoursAndMinutesManager lesson = s.OpenLesson<GTTHoursAndMinutesManager>(level: 3);
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && Field<GameObject>(lesson, "m_secondButton") != null && Field<GameObject>(lesson, "m_secondButton").activeInHierarchy, 30f), "no buttons at test " + test);
				string hand = new[] { "Hours", "Minutes", "Seconds" }.First(h => Field<GameObject>(lesson, h).transform.Find("tip").gameObject.activeSelf);
				s.Run("click Rect/" + hand.ToLower());
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 30f), "progress " + Progress() + " at " + hand);
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 2, bubble 1 (a single block): "even" on it costs a life and brings 1 back; right answers then pass.
	[Fact]
	public void EvenOrOddLevel2EvenOnTheNumber1CostsALifeAndAsksItAgain()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(14);   // from this seed level 2 draws 1, 9, 5, 8, 2, 5, 7
			EvenOrOddManager lesson = s.OpenLesson<EvenOrOddManager>(level: 2);
			s.Run("click parent/even", "wait 11");
			Assert.Null(Active("Life1"));
			Assert.Equal("1", Field<GameObject>(lesson, "m_paopao").transform.Find("text").GetComponent<TextMesh>().text);
			foreach (int n in Field<int[]>(lesson, "m_Num")) s.Run("click parent/" + (n % 2 == 0 ? "even" : "odd"), "wait 11");
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 2, a wrong post: the player falls onto BeaconMiddle, the floor 15 wide under the sea, turns
	// and walks along it into BeaconLeft, one unit to its left, and the same test is built again.
	[Fact]
	public void EstimateOnNumberLineLevel2BuildsTheSameTestAgainAfterAWrongPost()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(1);   // from this seed level 2 draws 2 first
			EstimateOnNumberLineManager lesson = s.OpenLesson<EstimateOnNumberLineManager>(level: 2);
			int number = Field<int[]>(lesson, "m_objects")[0];
			s.Run("wait 2", "drag Deadman @5,-5", "click Deadman@5,-5");
			Assert.True(s.Until(() => Active("Life1") == null && Active("TextMesh(Clone)") != null, 30f), "no new test");
			Assert.Equal(number.ToString(), Active("TextMesh(Clone)").GetComponent<TextMesh>().text);
			s.Run("wait 2", "drag Deadman @" + (number - 7) + ",-5", "click Deadman@" + (number - 7) + ",-5");
			Assert.True(s.Until(() => Progress() == "20", 20f), "progress " + Progress());
		}
	}

	// Level 2: after a right test, the next stacks' number typed with one ones too many costs a
	// life and brings the same stacks back; typing each number then passes.
	[Fact]
	public void GreeniesBubbleSelectLevel2AWrongOnesDigitAfterARightTestCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(3);   // from this seed level 2 presets 293, 697, 864, 198, 560, 180, 250
			GreeniesBubbleSelectManager lesson = s.OpenLesson<GreeniesBubbleSelectManager>(level: 2);
			int[] down = Field<int[]>(lesson, "downArr");
			System.Action<int, int> type = (test, n) =>
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && Active("Keyboard(Clone)") != null, 30f), "no keypad at test " + test);
				s.Run("click Keyboard(Clone)/" + n / 100, "click Keyboard(Clone)/" + n / 10 % 10, "click Keyboard(Clone)/" + n % 10, "wait 15");
			};
			type(0, down[0]);
			type(1, down[1] + 1);
			Assert.Null(Active("Life1"));
			Assert.Equal("14", Progress());
			for (int test = 1; test < 7; test++) type(test, down[test]);
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 1: each answer column's label is the value that the price counts for its column's
	// pieces (1元 and 1角), so the pieces that make up the price pass every test.
	[Fact]
	public void GMMoneyPlaceValueColumnLabelsAgreeWithThePriceOfTheirPieces()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(5);   // fixes which children give the pieces, their names and labels
			GMMoneyPlaceValueManager lesson = s.OpenLesson<GMMoneyPlaceValueManager>();
			for (int test = 0; test < 6; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation"), 30f), "no pieces at test " + test);
				string[] pieces = { Field<List<GameObject>>(lesson, "m_listCoinComment1")[0].name.Substring(0, 3), Field<List<GameObject>>(lesson, "m_listCoinComment2")[0].name.Substring(0, 3) };
				string[] labels = new[] { "m_listCoinComment01", "m_listCoinComment02" }.Select(f => Field<List<GameObject>>(lesson, f)[0].transform.GetChild(2).GetComponent<TextMesh>().text).ToArray();
				int[] value = pieces.Select(int.Parse).ToArray();
				Assert.Equal(value.Select(v => v / 10 + "元" + v % 10 + "角"), labels);
				int[] price = System.Text.RegularExpressions.Regex.Split(Field<GameObject>(lesson, "m_text1").GetComponent<TextMesh>().text, "[^0-9]+").Take(2).Select(int.Parse).ToArray();
				int[] count = { (price[0] * 10 + price[1]) / value[0], (price[0] * 10 + price[1]) % value[0] / value[1] };
				s.Run("click " + (count[0] == 0 ? "T111" : pieces[0] + (count[0] - 1)), "wait 1", "click " + (count[1] == 0 ? "T112" : pieces[1] + (count[1] - 1)));
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 3 fires the cannon at the target's tick on the line shifted by the target's ten (the
	// ticks read -5 to 5 before the shift) and leaves the three middle labels: the number under the
	// bomb, counted from the middle tick 1.5 a step, is the button that passes each test.
	[Fact]
	public void FindThePositionOnTheNumberLineLevel3PassesWithTheNumberUnderTheBomb()
	{
		using (Session s = new Session())
		{
			s.Login();
			UnityEngine.Random.InitState(1);
			FindThePositionOnTheNumberLineManager lesson = s.OpenLesson<FindThePositionOnTheNumberLineManager>(level: 3);
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 30f));
				Transform line = Field<GameObject>(lesson, "numberLineGo").transform;
				float x = Field<GameObject>(lesson, "bombGo").transform.position.x;
				int n = int.Parse(line.Find("5/Num").GetComponent<TextMesh>().text) + Mathf.RoundToInt((x - line.Find("5").position.x) / 1.5f);
				s.Run("click SelectButton/" + n);
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 60f), "test " + test + " read " + n);
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f));
			s.NoExceptions();
		}
	}

	// Level 4: the two numbers after each base are two-digit and end in that base's digit; answering
	// every bubble as read then passes.
	[Fact]
	public void EvenOrOddLevel4TheTwoNumbersAfterEachBaseEndInItsDigit()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(66);   // from this seed level 4 draws 2, 22, 92, 3, 63, 13, 4
			EvenOrOddManager lesson = s.OpenLesson<EvenOrOddManager>(level: 4);
			int digit = 0;
			for (int test = 0; test < 7; test++)
			{
				int n = int.Parse(Field<GameObject>(lesson, "m_paopao").transform.Find("text").GetComponent<TextMesh>().text);
				if (test % 3 == 0) digit = n;
				else Assert.True(n > 9 && n < 100 && n % 10 == digit, n + " after the base " + digit);
				s.Run("click parent/" + (n % 2 == 0 ? "even" : "odd"), "wait 11");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 1: the object stands on one pan and its counterpart on the other, and the choices read
	// ">", "<" and "="; a wrong sign costs a life, and the sign read from the pans passes every test.
	[Fact]
	public void EstimateTheWeightOfTheObjectLevel1PassesWithTheSignReadFromThePans()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			EstimateTheWeightOfTheObjectManager lesson = s.OpenLesson<EstimateTheWeightOfTheObjectManager>();
			string Sign()
			{
				Transform left = Field<GameObject>(lesson, "m_object").transform;
				Transform right = left.Cast<Transform>().First(t => t.gameObject.activeSelf);
				Assert.NotEqual(left.position.x, right.position.x);
				// The object's last counterpart weighs as much as it, the others less.
				return right.name == (left.childCount - 1).ToString() ? "=" : left.position.x < right.position.x ? ">" : "<";
			}
			void Answer(string sign) { s.Run("click Choice/" + Field<GameObject>(lesson, "m_choice").transform.Cast<Transform>().First(c => c.Find("Num").GetComponent<TextMesh>().text == sign).name); }
			Answer(Sign() == "=" ? ">" : "=");
			Assert.True(s.Until(() => Active("Life1") == null, 30f));
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation"), 30f), "test " + test);
				Answer(Sign());
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 5: the chart's points stand at heights by their counts; picking them from the highest
	// costs a life, and picking them from the lowest up passes every test.
	[Fact]
	public void GraphSortLevel5PassesPickingThePointsFromTheLowest()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			GraphSortManager lesson = s.OpenLesson<GraphSortManager>(level: 5);
			string[] Points()
			{
				Transform[] points = Field<GameObject>(lesson, "parentGo").transform.Find("Rect").Cast<Transform>().Where(t => char.IsDigit(t.name[0])).OrderBy(t => t.position.y).ToArray();
				Assert.Equal(3, points.Select(t => t.position.y).Distinct().Count());
				return points.Select(t => "click Rect/" + t.name).ToArray();
			}
			s.Run(Points().Reverse().ToArray());
			Assert.True(s.Until(() => Active("Life1") == null, 60f));
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation"), 60f), "test " + test);
				s.Run(Points());
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 60f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 1, the second test: the lines from the number to each of its two bricks are drawn again
	// while the bricks spread, since each line keeps its own two points when the first test's is cleared.
	[Fact]
	public void EstimateOnNumberLineDrawsTheLinesToTheBricksAgainAtTheSecondTest()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<EstimateOnNumberLineManager>();
			s.Run("wait 2", "drag Deadman @-6,-5", "click Deadman@-6,-5");
			Assert.True(s.Until(() => Progress() == "20" && Active("TextMesh(Clone)") != null, 30f), "no second test");
			Assert.Equal("2", Active("TextMesh(Clone)").GetComponent<TextMesh>().text);
			s.Run("wait 2", "drag Deadman @-5,-5", "click Deadman@-5,-5", "wait 0.5");
			Assert.Equal(2, Engine.SceneObjects().Count(go => go.name == "line" && go.activeInHierarchy));
			s.NoExceptions();
		}
	}

	// Level 2: the line lists its two ends and the lesson's own ticks, a copy of tick 0 at each part of
	// the test's denominator, and none of the art's tenths 1 to 9, which start off.
	[Fact]
	public void FOFractionTrapLevel2LineListsOnlyTheTicksOfTheTestsDenominator()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			FOFractionTrapManager lesson = s.OpenLesson<FOFractionTrapManager>(level: 2);
			s.Run("wait 1", "show");
			for (int tick = 1; tick <= 9; tick++)
				Assert.False(s.Logged("NumberLine(Clone)/" + tick + " @"), "tick " + tick + " is on the line");
			int parts = Field<int[]>(lesson, "downNum")[0];
			Assert.Equal(parts - 1, s.Player.Output.Count(line => line.Contains("NumberLine(Clone)/0(Clone)") && !line.Contains("0(Clone)/Num")));
			s.NoExceptions();
		}
	}

	// Level 1: a redone test counts as failed, even when the fraction bars are then picked from the smallest up.
	[Fact]
	public void FOFractionOrderFillRedoneTestOrderedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<FOFractionOrderFillManager>(level: 1);
			s.Run("click Redo", "wait 1");
			for (int rank = 0; rank < 3; rank++)
				s.Run("click Parend/" + rank + "/M", "wait 1.5");
			Assert.True(s.Until(() => Active("Life1") == null, 10f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 2, a miss whose road passes the second dot far off to its right (turned r8.6 about the first
	// dot): the walker meets BeaconMiddle, turned across the road at the missed dot, and turns back; a
	// life is lost and the same dots come back.
	[Fact]
	public void ELASLineCaptureLevel2AMissPastTheDotOnItsFarSideCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(1);
			s.OpenLesson<ELASLineCaptureManager>(level: 2);
			Vector3 first = Active("cir1").transform.position;
			s.Run("drag arro @0," + first.y, "wait 1", "drag road @-0.4," + (first.y + 2.63f));
			Assert.Equal(8.6f, Active("road").transform.eulerAngles.z, 1);
			Assert.True(s.Until(() => Active("Life1") == null && Active("arro").transform.position.x == 0f, 20f), "walker at " + Active("play").transform.position.x + "," + Active("play").transform.position.y);
			Assert.Equal(first, Active("cir1").transform.position);
			s.NoExceptions();
		}
	}

	// Level 1: a redo fails the round, so joining the dots of both quadrilaterals of the redone round right and pressing go costs a life.
	[Fact]
	public void ELASDotShapesRedoneRoundJoinedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			ELASDotShapesManager lesson = s.OpenLesson<ELASDotShapesManager>();
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
			s.Run("click Redo", "wait 2");
			foreach (GameObject shape in Field<List<GameObject>>(lesson, "m_quadrilateral").ToList())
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

	// Level 1: a redone test counts as failed, even when the bars are then picked from the shortest up.
	[Fact]
	public void GOACWNOrderFillRedoneTestOrderedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			SectionManager lesson = s.OpenLesson<GOACWNOrderFillManager>(level: 1);
			s.Run("click Redo", "wait 1");
			for (int rank = 0; rank < 4 && Active("Life1") != null; rank++)
			{
				s.Run("click Parend/" + rank + "/M");
				s.Until(() => !Field<bool>(lesson, "m_duringAnimation") || Active("Life1") == null, 10f);
			}
			Assert.True(s.Until(() => Active("Life1") == null, 10f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// The first question's words are cloned from the text prefab, so they carry the Chinese font only if the prefab has it by then.
	[Fact]
	public void FractionOfSetFirstQuestionWordsHaveTheChineseFont()
	{
		using (Session s = new Session())
		{
			s.Login();
			FractionOfSetManager lesson = s.OpenLesson<FractionOfSetManager>();
			List<GameObject> words = Field<List<GameObject>>(lesson, "m_listText").FindAll(o => o.name.StartsWith("section3_text"));
			Assert.NotEmpty(words);
			Assert.NotNull(ResourceManager.Instance.defaultChineseFont);
			Assert.All(words, word => Assert.Same(ResourceManager.Instance.defaultChineseFont, word.GetComponent<TextMesh>().font));
			s.NoExceptions();
		}
	}

	// The first toll's amounts are clones of the text prefab, so they carry the Chinese font only if the prefab has it by then.
	[Fact]
	public void GMTollBridgeFirstTollLabelsHaveTheChineseFont()
	{
		using (Session s = new Session())
		{
			s.Login();
			GMTollBridgeManager lesson = s.OpenLesson<GMTollBridgeManager>();
			Assert.NotNull(ResourceManager.Instance.defaultChineseFont);
			Assert.All(new[] { "m_text1", "m_text2", "m_text3", "m_text4", "m_text5", "m_text6", "m_text7" },
				name => Assert.Same(ResourceManager.Instance.defaultChineseFont, Field<GameObject>(lesson, name).GetComponent<TextMesh>().font));
			s.NoExceptions();
		}
	}
}
