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

	// Tens and ones: the learner types each count on the on-screen keyboard, two digits (a leading 0 below ten).
	[Fact]
	public void AlienCaptureUnitsPassesWithTheCountTyped()
	{
		using (Session s = new Session())
		{
			s.Login();
			AlienCaptureUnitsManager lesson = s.OpenLesson<AlienCaptureUnitsManager>();
			int tests = Field<int[]>(lesson, "numArr").Length;
			for (int test = 0; test < tests; test++)
			{
				string answer = Field<int[]>(lesson, "numArr")[test].ToString("00");
				s.Run("click Keyboard(Clone)/" + answer[0], "click Keyboard(Clone)/" + answer[1]);
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(100f * (test + 1) / tests).ToString(), 15f));
				Assert.NotNull(Session.Active("Life1"));
				Assert.True(s.Until(() => test + 1 == tests || Field<int>(lesson, "m_currentTest") == test + 1 && Player.Find("Keyboard(Clone)/1") != null, 15f));
			}
			Assert.True(s.Until(() => GameController.Instance.sceneManagerName == "LevelFinishManager", 10f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 1 of tens and ones (no tens panel yet): the pointer passing over a ball or tube on the floor is taken without an error.
	[Fact]
	public void AlienCaptureUnitsLevel1TakesThePointerOverTheFloor()
	{
		using (Session s = new Session())
		{
			s.Login();
			AlienCaptureUnitsManager lesson = s.OpenLesson<AlienCaptureUnitsManager>();
			string ball = Field<GameObject>(lesson, "allBallGo").transform.GetChild(0).name;
			s.Run("wait 1", "hover AllBall/" + ball, "wait 0.5", "hover Keyboard(Clone)/1", "wait 0.5");
			s.NoExceptions();
		}
	}

	// Decimal addition on a number line of tenths: the learner drags the bomb (by the click area) onto the hundredth tick of the sum, six times.
	[Fact]
	public void BombDraggedOntoTheSumPassesALevel()
	{
		using (Session s = new Session())
		{
			s.Login();
			AdditionOnNLManager lesson = s.OpenLesson<AdditionOnNLManager>();
			for (int test = 0; test < 6; test++)
			{
				int tenths = Field<List<int>>(lesson, "m_listsecond")[test], hundredths = Field<List<int>>(lesson, "m_listthird")[test];
				s.Run("drag click section5_pole(Clone)(Clone)/tick" + hundredths + (tenths > 0 ? "#" + (tenths + 1) : ""));
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(100f * (test + 1) / 6f).ToString(), 10f));
				Assert.NotNull(Session.Active("Life1"));
				Assert.True(s.Until(() => test == 5 || !Field<bool>(lesson, "m_duringAnimation") && !Field<bool>(lesson, "p_blocked"), 10f));
			}
			Assert.True(s.Until(() => GameController.Instance.sceneManagerName == "LevelFinishManager", 10f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// The perimeter on a ruler: the learner carries the ball to the point of the sum of the sides (0.5 a unit from -6.25), then double clicks the shape, seven times.
	[Fact]
	public void PerimeterBallCarriedToTheSumPassesALevel()
	{
		using (Session s = new Session())
		{
			s.Login();
			AAPPerimeterSelectManager lesson = s.OpenLesson<AAPPerimeterSelectManager>();
			for (int test = 0; test < 7; test++)
			{
				float x = -6.25f + Field<float>(lesson, "m_perimeterNum") * 0.5f;
				s.Run("drag MeasureBall @" + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",-3.5", "wait 0.5", "click Region@0,1", "click Region@0,1");
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f));
				Assert.NotNull(Session.Active("Life1"));
				Assert.True(s.Until(() => test == 6 || Field<int>(lesson, "m_currentTest") == test + 1 && Session.Active("MeasureBall") != null, 20f));
			}
			Assert.True(s.Until(() => GameController.Instance.sceneManagerName == "LevelFinishManager", 10f));
			Assert.True(GameController.Instance.currentLevelSuccess);
		}
	}

	// The perimeter level played to its end (as above): the GUI events after the last answer raise no index error.
	[Fact]
	public void PerimeterLevelPlayedToItsEndRaisesNoIndexError()
	{
		using (Session s = new Session())
		{
			s.Login();
			AAPPerimeterSelectManager lesson = s.OpenLesson<AAPPerimeterSelectManager>();
			for (int test = 0; test < 7; test++)
			{
				float x = -6.25f + Field<float>(lesson, "m_perimeterNum") * 0.5f;
				s.Run("drag MeasureBall @" + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",-3.5", "wait 0.5", "click Region@0,1", "click Region@0,1");
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f));
				Assert.True(s.Until(() => test == 6 || Field<int>(lesson, "m_currentTest") == test + 1 && Session.Active("MeasureBall") != null, 20f));
			}
			Assert.True(s.Until(() => GameController.Instance.sceneManagerName == "LevelFinishManager", 10f));
			Assert.DoesNotContain(s.Player.Output, line => line.Contains("IndexOutOfRangeException"));
		}
	}

	// A part pressed while the next plane still flies in and released once it has landed is not judged; the part then dragged onto its place passes the round.
	[Fact]
	public void PartReleasedAfterThePlaneLandsLeavesTheRoundPlayable()
	{
		using (Session s = new Session())
		{
			s.Login();
			BuildPartsManager lesson = s.OpenLesson<BuildPartsManager>();
			List<int> parts = Field<List<int>>(lesson, "m_listRabbitBodyNumber");
			string rabbit = Field<bool>(lesson, "m_rbcolor") ? "rabbit1(Clone)/" : "rabbit(Clone)/";
			s.Run("wait 1", "drag RR" + parts[0] + " " + rabbit + parts[0], "wait 2.1", "drag RR" + parts[1] + " " + rabbit + parts[1], "wait 1");
			s.Run("drag RR" + parts[1] + " " + rabbit + parts[1]);
			Assert.True(s.Until(() => Progress() != "0", 10f));
			Assert.NotNull(Session.Active("Life1"));
			s.NoExceptions();
		}
	}

	// Area by picking squares: the learner picks as many squares as the shape's area, and the next round is built though no line was drawn in the first.
	[Fact]
	public void AreaSelectPassesTwoRoundsOfSquaresPicked()
	{
		using (Session s = new Session())
		{
			s.Login();
			AreaSelectManager lesson = s.OpenLesson<AreaSelectManager>();
			for (int test = 0; test < 2; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation") && !Field<bool>(lesson, "p_blocked"), 20f));
				s.Run("click AreaSelectTargetGroup/" + Field<int>(lesson, "m_AreaNum"));
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f));
				Assert.NotNull(Session.Active("Life1"));
			}
			s.NoExceptions();
		}
	}

	// Level 2: each count is clicked as soon as input is taken again (the second once the first has moved aside, the third once the second has), then the sum typed on the pad.
	[Fact]
	public void BirdExpreessionsCountsClickedAsSoonAsInputIsTakenPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BirdExpreessionsManager lesson = s.OpenLesson<BirdExpreessionsManager>(112, 6, 2);
			int a = Field<int>(lesson, "addend"), b = Field<int>(lesson, "augend"), c = Field<int>(lesson, "augend1");
			s.Run("wait 3", "click BirdRect/" + (a - 1));
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 20f));
			s.Run("click BirdRect/" + (a + b - 1));
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 20f));
			s.Run("click BirdRect/" + (a + b + c - 1));
			Assert.True(s.Until(() => Field<bool>(lesson, "m_buttonFlag") && !Field<bool>(lesson, "m_duringAnimation"), 20f));
			s.Run("click ButtonBK/" + (a + b + c));
			Assert.True(s.Until(() => Progress() == "14", 20f));
			s.NoExceptions();
		}
	}

	// Level 3 of the breaks: a 5 dropped on the board of 4 has no place there and costs a life; the round redone with 2, 3 and 4, then the board of 3 filled, pass the level.
	[Fact]
	public void BreaksLevel3TakesOnlyThePiecesOfItsBoard()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BreaksManager lesson = s.OpenLesson<BreaksManager>(113, 3, 3);
			GameObject wrongBoard = Field<GameObject>(lesson, "m_tipRect");
			string board = "@0," + wrongBoard.transform.position.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
			s.Run("wait 1", "drag Parent/" + (System.Array.IndexOf(Field<int[][]>(lesson, "m_Num")[0], 5) >= 0 ? 5 : 6) + " " + board);
			Assert.True(s.Until(() => Session.Active("Life1") == null, 10f));
			for (int test = 0; test < 2; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && Field<GameObject>(lesson, "m_tipRect") != wrongBoard && !Field<bool>(lesson, "m_duringAnimation") && !Field<bool>(lesson, "p_blocked"), 30f));
				List<int> pieces = new List<int>(Field<int[][]>(lesson, "m_Num")[test]);
				List<int> small = pieces.FindAll(v => v < 5);
				foreach (int piece in test == 0 ? new List<int> { 2, 3, 4 } : small.Count == 4 ? small : new List<int> { small[0], 6, small[1] })
				{
					s.Run("drag Parent/" + piece + " " + board);
					s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 5f);
				}
			}
			Assert.True(s.Until(() => GameController.Instance.sceneManagerName == "LevelFinishManager", 20f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 6: the learner swaps the rows and the columns until the target's animal and food meet on the blue cell, then presses Sure.
	[Fact]
	public void AttributeGridLevel6PassesWithTheRowsAndColumnsSwappedOntoTheBlueCell()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			AttributeGridManager lesson = s.OpenLesson<AttributeGridManager>(111, 3, 6);
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation") && Session.Active("Sure") != null, 20f));
				string target = Field<int[]>(lesson, "m_choicedAnimal")[test].ToString();
				int cell = Field<int[]>(lesson, "m_onePosNum")[test];
				foreach (string swap in new[] { "LeftSwap", "RightSwap" })
				{
					List<GameObject> list = Field<List<GameObject>>(lesson, swap == "LeftSwap" ? "m_animalList" : "m_foodList");
					int want = swap == "LeftSwap" ? cell / 4 : cell % 4;
					// Once in each round the pair is swapped away and back, so every round takes a swap.
					for (int at = list.FindIndex(g => g.name == target), step = 0; at != want || step == 0; at = list.FindIndex(g => g.name == target), step++)
					{
						int to = step == 0 ? (at == 0 ? 1 : at - 1) : at + System.Math.Sign(want - at);
						s.Run("click " + swap + "/" + System.Math.Min(at, to), "wait 1");
						Assert.Equal(to, list.FindIndex(g => g.name == target));
					}
				}
				s.Run("click Sure", "wait 4");
			}
			Assert.True(s.Until(() => GameController.Instance.sceneManagerName == "LevelFinishManager", 20f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 2: each row's first cell shows its one animal and each cell of the last row its one food; the learner reads the
	// target's row and column from them, picks its cell, then a wrong cell of the next grid costs a life.
	[Fact]
	public void AttributeGridTwoAttributesShowsOneAnimalPerRowAndOneFoodPerColumn()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			AttributeGridTwoAttributesManager lesson = s.OpenLesson<AttributeGridTwoAttributesManager>(level: 2);
			for (int test = 0; test < 2; test++)
			{
				string target = Field<int[]>(lesson, "m_choicedAnimal")[test].ToString();
				int row = -1, col = -1, animals = 0, foods = 0;
				foreach (Transform cell in Field<GameObject>(lesson, "m_parent").transform)
					foreach (Transform shown in cell.Find("Animal")) if (shown.gameObject.activeSelf) { animals++; if (shown.name == target) row = int.Parse(cell.name) / 3; }
				foreach (Transform cell in Field<GameObject>(lesson, "m_parent").transform)
					foreach (Transform shown in cell.Find("Food")) if (shown.gameObject.activeSelf) { foods++; if (shown.name == target) col = int.Parse(cell.name) % 3; }
				Assert.Equal(new[] { 3, 3 }, new[] { animals, foods });
				s.Run("click Parent/" + (row * 3 + (col + test) % 3), "wait 10");
				Assert.Equal("14", Progress());
				Assert.Equal(test == 0, Session.Active("Life1") != null);
			}
			s.NoExceptions();
		}
	}

	// Level 2: each part's run of pie slices is picked, then its bar; a share such as 2 of 16 is labelled 12.5% on the pie and 12.50% on the bar.
	[Fact]
	public void BarChartAndFunChartLevel2TakesAShareWithOneDecimal()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BarChartAndFunChartManager lesson = s.OpenLesson<BarChartAndFunChartManager>(112, 1, 2);
			List<int> parts = Field<List<int>[]>(lesson, "m_randomChoice")[0];
			parts.Clear();
			parts.AddRange(new[] { 2, 3, 5, 6 });
			s.Run("click Redo", "wait 1");
			for (int part = 0; part < 4; part++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
				s.Run("click SectorParent/" + Field<List<GameObject>>(lesson, "m_sectorList")[parts[part] - 1].name, "wait 1", "click Coordinate/Shape/" + part);
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == 1 || !Field<bool>(lesson, "m_duringAnimation"), 10f));
				Assert.NotNull(Session.Active("Life1"));
			}
			Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == 1, 10f));
			s.NoExceptions();
		}
	}

	// Level 3: the bars are raised to the counts of the pie's shares (share times the total), then Sure.
	[Fact]
	public void BarChartAndFunChartLevel3PassesARoundWithTheBarsRaisedToThePieShares()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BarChartAndFunChartManager lesson = s.OpenLesson<BarChartAndFunChartManager>(112, 1, 3);
			List<int> parts = Field<List<int>[]>(lesson, "m_randomChoice")[0];
			for (int part = 0; part < 4; part++)
				s.Run("click Coordinate/Square/" + part + "/" + (parts[part] - 1), "wait 1");
			s.Run("click Sure");
			Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == 1, 20f));
			Assert.NotNull(Session.Active("Life1"));
			s.NoExceptions();
		}
	}

	// Level 4: the line chart's points are set at the bar chart's heights, then Sure.
	[Fact]
	public void BarChartAndFunChartLevel4PassesARoundWithThePointsAtTheBarHeights()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BarChartAndFunChartManager lesson = s.OpenLesson<BarChartAndFunChartManager>(112, 1, 4);
			List<int> parts = Field<List<int>[]>(lesson, "m_randomChoice")[0];
			for (int part = 0; part < 4; part++)
				s.Run("click Coordinate0/Square/" + part + "/" + (parts[part] - 1) + "/Point", "wait 1");
			s.Run("click Sure");
			Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == 1, 20f));
			Assert.NotNull(Session.Active("Life1"));
			s.NoExceptions();
		}
	}

	// Level 2: a subtraction; each column's difference digit is picked on its rod, hundredths first (a zero on the rod's zero).
	[Fact]
	public void ArithmeticAlgorithmLevel2PassesATestWithEachColumnsDifferencePicked()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			int unit = s.Server.Data.Units.FindIndex(u => u.Name == "UnitA10");
			// From this draw on, the first test is 54.40 - 36.20: no hundredths at all, and the ones borrow from the tens.
			UnityEngine.Random.InitState(127);
			ArithmeticAlgorithmManager lesson = s.OpenLesson<ArithmeticAlgorithmManager>(unit, 2, 2);
			Assert.Equal(5440, Field<List<int>>(lesson, "m_listmul1")[0]);
			Assert.Equal(3620, Field<List<int>>(lesson, "m_listmul2")[0]);
			int difference = Field<List<int>>(lesson, "m_listmulresult")[0];
			string[] rods = { "Cent", "Diec", "Indi", "Tenn" };
			for (int column = 0; column < 4; column++, difference /= 10)
				s.Run("click " + (difference % 10 == 0 ? "zero0" + column : rods[column] + difference % 10 + "a"), "wait 10");
			Assert.True(s.Until(() => Progress() == "17", 20f), "progress " + Progress());
			Assert.NotNull(Session.Active("Life1"));
			s.NoExceptions();
		}
	}

	// Ten-frame addition: the learner counts the counters shown in each frame and picks the bee of their sum.
	[Fact]
	public void TenFrameAdditionFramesShowAsManyCountersAsTheirAddends()
	{
		using (Session s = new Session())
		{
			s.Login();
			AASFTenFrameAdditionManager lesson = s.OpenLesson<AASFTenFrameAdditionManager>();
			List<GameObject> frames = Field<List<GameObject>>(lesson, "m_rectList");
			int sum = 0;
			for (int i = 0; i < frames.Count; i++)
			{
				int shown = 0;
				foreach (Transform cell in frames[i].transform)
					if (cell.Find("enter1").gameObject.activeInHierarchy) shown++;
				Assert.Equal(Field<int[][]>(lesson, "m_Num")[0][i], shown);
				sum += shown;
			}
			s.Run("click Parent/" + sum, "wait 9");
			Assert.Equal("14", Progress());
			Assert.NotNull(Session.Active("Life1"));
			s.NoExceptions();
		}
	}

	// Level 2's blocks are thirds or quarters, told apart only by their drawn width: `show` prints the line's labels
	// (0 to 3, a unit of 3.2) and each block's width, so five blocks 1.08 wide are 5/3 and the ladder is led there.
	[Fact]
	public void AASFJiJiCycleSelectBasketLevel2PassesFiveThirdsReadFromTheLabelsAndTheBlockWidths()
	{
		using (Session s = new Session())
		{
			s.Login();
			// From this draw on, the first test is five blocks of a third.
			UnityEngine.Random.InitState(3);
			s.OpenLesson<AASFJiJiCycleSelectBasketManager>(level: 2);
			s.Run("show");
			Assert.True(s.Logged("Line/Point0/Num @-4.8,-1 \"0\""));
			Assert.True(s.Logged("Line/Point1/Num @-1.6,-1 \"1\""));
			Assert.True(s.Logged("SquareParent/0/Bg @-5.3,4 s1.08,0.8"));
			Assert.True(s.Logged("SquareParent/4/Bg @-1.6,3 s1.08,0.8"));
			Assert.False(s.Logged("SquareParent/5/Bg"));
			// 5/3 of a unit past 0: -4.8 + 5 * 3.2 / 3.
			s.Run("click Background@0.53,-1", "wait 2", "click Line@0.53,-1");
			Assert.True(s.Until(() => Progress() == "14", 60f));
			s.NoExceptions();
		}
	}

	// Level 3: a third count that takes no bird (a click on the bird where the second count ended) costs a life, and the same test comes back to be counted right.
	[Fact]
	public void BirdExpreessionsLevel3ThirdCountThatTakesNoBirdCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BirdExpreessionsManager lesson = s.OpenLesson<BirdExpreessionsManager>(112, 6, 3);
			int a = Field<int>(lesson, "addend"), b = Field<int>(lesson, "augend"), c = Field<int>(lesson, "augend1");
			s.Run("wait 3");
			foreach (int third in new[] { a - b, a - b - c })
			{
				GameObject birds = Field<GameObject>(lesson, "BirdRect");
				s.Run("click BirdRect/" + (a - 1));
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 20f));
				s.Run("click BirdRect/" + (a - b));
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 20f));
				s.Run("click BirdRect/" + third);
				if (third == a - b)
					Assert.True(s.Until(() => Session.Active("Life1") == null && Field<GameObject>(lesson, "BirdRect") != birds && !Field<bool>(lesson, "p_blocked"), 30f));
			}
			Assert.True(s.Until(() => Field<bool>(lesson, "m_buttonFlag") && !Field<bool>(lesson, "m_duringAnimation"), 20f));
			s.Run("click ButtonBK/" + (a - b - c));
			Assert.True(s.Until(() => Progress() == "14", 20f));
			s.NoExceptions();
		}
	}

	// Level 2, read as the figures are drawn: a "Small" test's finish figure is drawn smaller than the
	// start yet drawn (the start's scale less 1), and the change read from the two sizes passes each test.
	[Fact]
	public void AttributeTransformLevel2PassesWithTheChangeReadFromTheDrawnSizes()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			// From this draw on, the level holds Small tests.
			UnityEngine.Random.InitState(1);
			AttributeTransformManager lesson = s.OpenLesson<AttributeTransformManager>(level: 2);
			int small = 0;
			for (int test = 1; test <= 7; test++)
			{
				Assert.True(s.Until(() => Active("Big") != null && Active("Small") != null && Active("Original") != null, 30f), "no options at test " + test);
				float start = Active("Start").GetComponent<Renderer>().bounds.size.y, finish = Active("Finish").GetComponent<Renderer>().bounds.size.y;
				string pick = finish > start ? "Big" : finish < start ? "Small" : "Original";
				if (pick == "Small")
				{
					small++;
					Assert.True(finish > 0f, "start " + start + ", finish " + finish);
				}
				s.Run("click " + pick);
				string expected = Mathf.RoundToInt(test * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == expected || lesson == null, 30f), "test " + test + " read " + pick);
			}
			Assert.True(small > 0);
			Assert.True(s.Until(() => lesson == null, 30f));
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// Level 1 asks one label, Random/0 (central angle), /1 (arc) or /2 (sector), and turns on only that one: `show`
	// lists it alone, and the shape it names answers the test.
	[Fact]
	public void AboutSectorLevel1ShowsOnlyTheAskedLabel()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<AboutSectorManager>();
			s.Run("wait 3", "show");
			List<string> labels = s.Player.Output.FindAll(line => line.StartsWith("Random/"));
			Assert.Single(labels);
			s.Run("click " + new[] { "CenterAngle", "Bow", "Sector" }[labels[0][7] - '0'], "wait 8");
			Assert.True(s.Until(() => Progress() == "14", 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// The sum's two numbers are copies of the outline numerals: `show` prints their texts, and the birds up to the
	// first, then up to the sum, pass the test.
	[Fact]
	public void BirdExpressionsAdditionLevel1PassesWithTheNumbersReadFromShow()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<BirdExpressionsAdditionManager>();
			int Shown(string path) { string line = s.Player.Output.FindLast(l => l.StartsWith("OperatorGroup/" + path + " @")); Assert.Contains("\"", line); return int.Parse(line.Split('"')[1]); }
			s.Run("wait 2", "show");
			int first = Shown("FristNumber");
			s.Run("click BirdTargetGroup/" + (first - 1), "wait 6", "show");
			s.Run("click BirdTargetGroup/" + (first + Shown("SecondNumber") - 1));
			Assert.True(s.Until(() => Progress() == "14", 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 1: the part rides its landed plane (the seat 0.5 below it at 4.8,2), and only the two outlines asked are drawn,
	// each where its part goes, so the parts dragged onto the outlines `show` gives pass the round.
	[Fact]
	public void BuildPartsLevel1ShowsThePartOnItsPlaneAndOnlyTheAskedOutlines()
	{
		using (Session s = new Session())
		{
			s.Login();
			// From this draw on, the first round asks for parts 6 and 3.
			UnityEngine.Random.InitState(2);
			BuildPartsManager lesson = s.OpenLesson<BuildPartsManager>();
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
			int from = s.Player.Output.Count;
			s.Run("show");
			Assert.True(s.Logged("plane(Clone)(Clone)/RR6 @4.8,1.5"));
			Assert.Equal(new[] { "whiterabbit1(Clone)/3 @-3.5,-0.34", "whiterabbit1(Clone)/6 @-4.5,-1.34" },
				s.Player.Output.GetRange(from, s.Player.Output.Count - from).FindAll(line => line.StartsWith("whiterabbit1(Clone)/")));
			s.Run("drag RR6 @-4.5,-1.34", "wait 3", "drag RR3 @-3.5,-0.34");
			Assert.True(s.Until(() => Progress() == "17", 10f));
			Assert.NotNull(Session.Active("Life1"));
			s.NoExceptions();
		}
	}

	// Level 5 shows the target sum as lit 45-degree sectors on the two discs (the art's sectors start undrawn):
	// `show` lists target/45 of them, and the shape of that sum passes the test.
	[Fact]
	public void AngleSumsLevel5ShowsTheTargetAsLitSectors()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 114;
			s.Login();
			UnityEngine.Random.InitState(1);
			s.OpenLesson<AngleSumsManager>(level: 5);
			int from = s.Player.Output.Count;
			s.Run("wait 3", "show");
			List<string> shown = s.Player.Output.GetRange(from, s.Player.Output.Count - from);
			int lit = shown.FindAll(line => line.StartsWith("section7_circle(Clone)(Clone)/")).Count;
			string sum = shown.Find(line => char.IsDigit(line[0]) && line.Contains("/" + lit * 45 + " @"));
			Assert.NotNull(sum);
			string shape = shown.Find(line => line.StartsWith(sum.Substring(0, sum.LastIndexOf('/')) + "/GG"));
			s.Run("click " + shape.Split(' ')[0]);
			Assert.True(s.Until(() => Progress() == "17", 20f), lit + " sectors lit");
			s.NoExceptions();
		}
	}

	// Level 2: a redo fails the round, so counting every frog of the redone round costs a life and leaves the progress at 0.
	[Fact]
	public void BatteryCountingRedoneRoundCountedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Login();
			BatteryCountingManager lesson = s.OpenLesson<BatteryCountingManager>(level: 2);
			s.Run("click Redo", "wait 1");
			foreach (GameObject frog in Field<List<GameObject>>(lesson, "m_addQingwa").ToArray())
				s.Run("click " + frog.name + "/qingwa_fbx", "wait 0.5");
			Assert.True(s.Until(() => Active("Life1") == null, 10f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// The first round's area label is cloned from the text prefab, so it carries the Chinese font only if the prefab has it by then.
	[Fact]
	public void AreaPerimeterSelectShapeFirstRoundLabelHasTheChineseFont()
	{
		using (Session s = new Session())
		{
			s.Login();
			AreaPerimeterSelectShapeManager lesson = s.OpenLesson<AreaPerimeterSelectShapeManager>();
			List<GameObject> labels = Field<List<GameObject>>(lesson, "m_listText");
			Assert.NotEmpty(labels);
			Assert.NotNull(ResourceManager.Instance.defaultChineseFont);
			Assert.All(labels, label => Assert.Same(ResourceManager.Instance.defaultChineseFont, label.GetComponent<TextMesh>().font));
			s.NoExceptions();
		}
	}

	// A learner opens the area lesson: the first test's area label is cloned from the text prefab, so it shows the Chinese font only if the prefab has it by then.
	[Fact]
	public void AAPAreaPerimeterSelectShapeFirstTestLabelHasTheChineseFont()
	{
		using (Session s = new Session())
		{
			s.Login();
			AAPAreaPerimeterSelectShapeManager lesson = s.OpenLesson<AAPAreaPerimeterSelectShapeManager>();
			List<GameObject> labels = Field<List<GameObject>>(lesson, "m_listText");
			Assert.NotEmpty(labels);
			Assert.NotNull(ResourceManager.Instance.defaultChineseFont);
			Assert.All(labels, label => Assert.Same(ResourceManager.Instance.defaultChineseFont, label.GetComponent<TextMesh>().font));
			s.NoExceptions();
		}
	}

	// Redo pressed while the choice bars still grow in, just after the picked squares have landed:
	// the rebuilt test starts again at its squares, so its bars, still in the small menu, take no pick.
	[Fact]
	public void BuildingBlocksTo100RedoneWhileTheBarsGrowInStartsAgainAtTheSquares()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BuildingBlocksTo100Manager lesson = s.OpenLesson<BuildingBlocksTo100Manager>();
			s.Run("wait 1", "click ChoiceSquare0", "wait 1.7", "click Redo", "wait 1", "click ChoiceBar0", "wait 1");
			Assert.NotNull(Session.Active("ChoiceBar0"));
			Assert.Equal(0, Field<int>(lesson, "m_index"));
			s.NoExceptions();
		}
	}

	// BuildingBlocks: redo pressed while the bars still grow in after the squares; the rebuilt test's bars take no pick yet.
	[Fact]
	public void BuildingBlocksRedoneWhileTheBarsGrowInStartsAgainAtTheSquares()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BuildingBlocksManager lesson = s.OpenLesson<BuildingBlocksManager>();
			s.Run("wait 1", "click ChoiceSquare0", "wait 1.7", "click Redo", "wait 1", "click ChoiceBar0", "wait 1");
			Assert.NotNull(Session.Active("ChoiceBar0"));
			Assert.Equal(0, Field<int>(lesson, "m_index"));
			s.NoExceptions();
		}
	}

	// BuildingBlocksTo1000: redo pressed while the bars still grow in after the squares; the rebuilt test's bars take no pick yet.
	[Fact]
	public void BuildingBlocksTo1000RedoneWhileTheBarsGrowInStartsAgainAtTheSquares()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BuildingBlocksTo1000Manager lesson = s.OpenLesson<BuildingBlocksTo1000Manager>();
			s.Run("wait 1", "click ChoiceSquare0", "wait 1.7", "click Redo", "wait 1", "click ChoiceBar0", "wait 1");
			Assert.NotNull(Session.Active("ChoiceBar0"));
			Assert.Equal(0, Field<int>(lesson, "m_index"));
			s.NoExceptions();
		}
	}

	// BirdExpreessions level 1: the pointer rests on the fourth bird; birds 0 to 3 turn green, not the digit templates of the same names.
	[Fact]
	public void BirdExpreessionsHoveredBirdsTurnGreen()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			BirdExpreessionsManager lesson = s.OpenLesson<BirdExpreessionsManager>(112, 6, 1);
			s.Run("wait 5", "hover BirdRect/3", "wait 1");
			Transform birds = Field<GameObject>(lesson, "BirdRect").transform;
			for (int i = 0; i <= 3; i++)
			{
				Assert.True(birds.Find(i.ToString()).Find("greenBird").gameObject.activeSelf);
				Assert.False(birds.Find(i.ToString()).Find("whiteBird").gameObject.activeSelf);
			}
			s.NoExceptions();
		}
	}
}
