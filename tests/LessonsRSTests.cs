using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

// Lessons R and S played through their own clicks, as a learner would.
public class LessonsRSTests
{
	[Fact]
	public void CoinsSwappedForTheirValueInSmallCoinsPass()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<SwapSortMultipleCoinManager>();
			for (int test = 0; test < 6; test++)
			{
				// Each coin bears its value in the four digits after two letters: the cloud's coin is worth
				// RR<n> of the row's coins, n its value over a row coin's.
				string big = Field<List<GameObject>>(lesson, "m_listMoney1")[0].name, small = Field<List<GameObject>>(lesson, "m_listMoney")[0].transform.GetChild(0).name;
				s.Run("click RR" + int.Parse(big.Substring(2, 4)) / int.Parse(small.Substring(2, 4)));
				string progress = Mathf.RoundToInt((test + 1) * 100f / 6f).ToString();
				Assert.True(s.Until(() => Progress() == progress, 30f), "test " + test + ": " + Progress());
				s.Run("wait 4");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	[Fact]
	public void SymmetricFiguresCutOnTheirAxisOrThrownAwayPass()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<SymmetricFigureManager>();
			for (int test = 0; test < 6; test++)
			{
				// The figure is the cloud's fourth child, numbered after one letter: past 19 it has no axis and
				// the cloud itself is thrown away; else the knife along the cloud's turn cuts it.
				GameObject cloud = Field<List<GameObject>>(lesson, "m_listCloud")[0];
				int turn = (int)cloud.transform.localEulerAngles.z;
				s.Run(int.Parse(cloud.transform.GetChild(3).name.Substring(1, 2)) > 19 ? "click C(Clone)" : turn > 88 && turn < 92 ? "click H1" : "click V1");
				string progress = Mathf.RoundToInt((test + 1) * 100f / 6f).ToString();
				Assert.True(s.Until(() => Progress() == progress, 30f), "test " + test + ": " + Progress());
				s.Run("wait 4");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	static int Unit(Session s, string name) { return s.Server.Data.Units.FindIndex(u => u.Name == name); }

	// Level 4: each of the three left weights is drawn onto the right card of the same weight in the other units
	// (the cards of a pair share their name); a pair drawn wrong costs a life, and the test is done again.
	[Fact]
	public void GramsAndKilogramsLevel4PassesWhenEachWeightIsDrawnToItsOtherSpelling()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<RecognizeGramsAndKilogramsManager>(level: 4);
			string At(int card) { Vector3 p = Active("RightSelect").transform.Find(card.ToString()).position; return "@" + p.x + "," + p.y; }
			s.Run("drag LeftSelect/0 " + At(1), "drag LeftSelect/1 " + At(0), "drag LeftSelect/2 " + At(2));
			Assert.True(s.Until(() => Active("Life1") == null, 30f));
			for (int test = 0; test < 4; test++)
			{
				Assert.True(s.Until(() => Active("LeftSelect") != null && !Field<bool>(lesson, "m_duringAnimation") && !Field<bool>(lesson, "p_blocked"), 30f), "test " + test);
				for (int card = 0; card < 3; card++) s.Run("drag LeftSelect/" + card + " " + At(card));
				Assert.True(s.Until(() => test == 3 ? GameController.Instance.currentLevelSuccess : Progress() == ((test + 1) * 25).ToString(), 40f), "test " + test + ": " + Progress());
			}
			s.NoExceptions();
		}
	}

	// Level 2: the bar is cut into the least common multiple of the two denominators, typed as two digits, and each
	// side takes its fraction's share of it; the right answer then merges the bars, unit by common unit.
	[Fact]
	public void ReductionRatioLevel2PassesWhenBothFractionsAreTakenOnTheirCommonBar()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<ReductionRatioManager>(level: 2);
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Active("Keyboard(Clone)") != null, 20f), "test " + test);
				int[] n = new[] { "Left/Up", "Left/Down", "Right/Up", "Right/Down" }.Select(f => int.Parse(Field<GameObject>(lesson, "parentGo").transform.Find("RatioBg/Fraction/" + f).GetComponent<TextMesh>().text)).ToArray();
				int bar = n[1];
				while (bar % n[3] != 0) bar += n[1];
				s.Run("click Keyboard(Clone)/" + bar / 10, "click Keyboard(Clone)/" + bar % 10, "wait 2");
				foreach (string side in new[] { "Left", "Right" })
				{
					int share = side == "Left" ? n[0] * bar / n[1] : n[2] * bar / n[3];
					for (int k = 0; k < share / 10; k++) s.Run("click SelectButton(Clone)/" + side + "/10/Add");
					for (int k = 0; k < share % 10; k++) s.Run("click SelectButton(Clone)/" + side + "/1/Add");
				}
				s.Run("click Sure");
				Assert.True(s.Until(() => test == 6 ? GameController.Instance.currentLevelSuccess : Progress() == Mathf.RoundToInt((test + 1) * 100f / 7f).ToString(), 60f), "test " + test + ": " + Progress());
			}
			s.NoExceptions();
		}
	}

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

	// A learner opens counting on the hundreds chart: the first round's sum is cloned from the text prefab, so it shows the Chinese font only if the prefab has it by then.
	[Fact]
	public void CountingOnTheHundredsChartFirstRoundSumHasTheChineseFont()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<SCCountingByOnesOnTheHundredsChartManager>(Unit(s, "UnitS6"), 0);
			List<GameObject> texts = Field<List<GameObject>>(lesson, "m_listtext");
			Assert.NotEmpty(texts);
			Assert.NotNull(ResourceManager.Instance.defaultChineseFont);
			Assert.All(texts, text => Assert.Same(ResourceManager.Instance.defaultChineseFont, text.GetComponent<TextMesh>().font));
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

	[Fact]
	public void RegroupingDualModeTensAndHundredsFlowersPass()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<RegroupingDualModeManager>();
			int[] topOne = Field<int[]>(lesson, "m_addendOne"), topTen = Field<int[]>(lesson, "m_addendTen"), topHundred = Field<int[]>(lesson, "m_addendHundred");
			int[] bottomOne = Field<int[]>(lesson, "m_augendOne");
			for (int test = 0; test < 7; test++)
			{
				// Level 1 first has the two numbers typed, digit by digit (the bottom one has no tens or hundreds).
				foreach (int digit in new[] { topOne[test], topTen[test], topHundred[test], bottomOne[test], 0, 0 })
					s.Run("click ButtonBoxUp/" + digit, "wait 1");
				// Then each column, ones first: a ten is broken when the ones fall short, the flowers
				// left are picked (or Zero) and their number is typed.
				bool borrow = topOne[test] < bottomOne[test];
				if (borrow) s.Run("click TenToOneBorrowBg", "wait 3");
				int[] left = { topOne[test] + (borrow ? 10 : 0) - bottomOne[test], topTen[test] - (borrow ? 1 : 0), topHundred[test] };
				string[] columns = { "SubOne(Clone)", "SubTen(Clone)", "SubHundred(Clone)" };
				for (int column = 0; column < 3; column++)
					s.Run("click " + columns[column] + (left[column] == 0 ? "/Zero" : "/Flower/" + left[column]), "wait 4", "click ButtonBoxDown/" + left[column], "wait 4");
				string progress = Mathf.RoundToInt((test + 1) * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == progress, 15f), "test " + test + ": " + Progress());
				s.Run("wait 2");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void StatisticalTableRowsAndTheirButtonsPassAfterAWrongTable()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<StatisticalTableAndFunChartManager>();
			int[][] counts = { Field<int[]>(lesson, "m_umbrellaNum"), Field<int[]>(lesson, "m_leafNum"), Field<int[]>(lesson, "m_waterNum"), Field<int[]>(lesson, "m_butterflyNum") };
			// The first row told one thing too many: the Player walks into BeaconMiddle, stops there, turns back
			// to BeaconLeft, and the same test's table is built again, once.
			GameObject table = Field<GameObject>(lesson, "m_bg");
			AnswerTable(s, counts, 0, 1);
			Assert.True(s.Until(() => !ReferenceEquals(table, Field<GameObject>(lesson, "m_bg")) && TableBuilt(), 20f));
			table = Field<GameObject>(lesson, "m_bg");
			for (int test = 0; test < 7; test++)
			{
				// Each table answered as soon as its rows are back.
				AnswerTable(s, counts, test, 0);
				string progress = Mathf.RoundToInt((test + 1) * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == progress || GameController.Instance.currentLevelSuccess, 20f), "test " + test + ": " + Progress());
				if (test == 0) Assert.Same(table, Field<GameObject>(lesson, "m_bg"));
				s.Until(TableBuilt, 15f);
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// Under Bg, each of the four rows holds picks named 0 to 9 and the row buttons are named 0 to 3: the row with
	// n things takes its pick n - 1 (the k-th object of that path), an empty row its button (the last one). The
	// first row is told `extra` things more.
	static void AnswerTable(Session s, int[][] counts, int test, int extra)
	{
		for (int row = 0; row < 4; row++)
			if (counts[row][test] + (row == 0 ? extra : 0) > 0) s.Run("click Bg/" + (counts[row][test] + (row == 0 ? extra : 0) - 1) + (row == 0 ? "" : "#" + (row + 1)), "wait 3");
		int cleared = 0;
		for (int row = 0; row < 4; row++)
			if (counts[row][test] + (row == 0 ? extra : 0) == 0) s.Run("click Bg/" + row + "#" + (5 - cleared++), "wait 3");
	}

	// The next round is on once its table is built: four rows and the buttons each have an object Bg/0.
	static bool TableBuilt() { return Engine.SceneObjects().Count(go => go.activeInHierarchy && go.name == "0" && go.transform.parent != null && go.transform.parent.name == "Bg") == 5; }

	[Fact]
	public void BatteriesDraggedIntoTheirBoxesPassATest()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<SortSortingBatteriesManager>();
			// Each battery bears the name of its box; `show` lists the box first, then its batteries as name#2, name#3, ...
			List<GameObject> batteries = Field<List<GameObject>>(lesson, "m_moveObj").ToList();
			foreach (string name in batteries.Select(b => b.name).Distinct().ToList())
				for (int k = 2; k <= batteries.Count(b => b.name == name) + 1; k++)
					s.Run("drag Parent/" + name + "#" + k + " Parent/" + name, "wait 1.5");
			s.Until(() => Progress() == "14", 10f);
			Assert.Equal("14", Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void SupplementaryFormulaEmptySlotFilledByADragPasses()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<SupplementaryFormulaManager>();
			List<int>[] filled = Field<List<int>[]>(lesson, "m_randomPos");
			// Level 1 fills two of the slots Left (the pears' number), Middle (×) and Right (the boxes' count);
			// the third takes its piece: Choice/Num/0 the pears' number, Choice/Sign/2 the ×, Choice/Num/1 the count.
			string[] slots = { "Left", "Middle", "Right" }, pieces = { "Choice/Num/0", "Choice/Sign/2", "Choice/Num/1" };
			for (int test = 0; test < 7; test++)
			{
				int empty = Enumerable.Range(0, 3).First(k => !filled[test].Contains(k));
				s.Run("drag " + pieces[empty] + " Expression/" + slots[empty], "wait 0.5", "click Sure");
				string progress = Mathf.RoundToInt((test + 1) * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == progress || GameController.Instance.currentLevelSuccess, 15f), "test " + test + ": " + Progress());
				s.Until(() => Session.Active("Sure") != null, 10f);
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void NumberLineJourneyZoomsThroughItsHalfTicksToAPass()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<RWNNumberLineJourneyManager>();
			int[] numbers = Field<int[]>(lesson, "m_Num");
			for (int test = 0; test < 7; test++)
			{
				// Level 1 starts on the thousands: the half tick "d.5" past a place's digit d zooms into
				// that block, and on the ones row the whole tick of the ones digit is the number.
				string digits = numbers[test].ToString();
				for (int place = 0; place < 3; place++)
					s.Run("click lines14(Clone)/" + digits[place] + ".5", "wait 3");
				s.Run("click lines14(Clone)/" + digits[3]);
				string progress = Mathf.RoundToInt((test + 1) * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == progress || GameController.Instance.currentLevelSuccess, 20f), "test " + test + ": " + Progress());
				s.Until(() => Player.Find("lines14(Clone)/0.5") != null, 15f);
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void LongDivisionDigitsPickedPlaceByPlacePass()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<ReviewLongDivisionManager>();
			int[] divisors = Field<int[]>(lesson, "leftNumArr"), dividends = Field<int[]>(lesson, "rightNumArr");
			string[] places = { "Hundreds", "Tens", "Ones" };
			for (int test = 0; test < 5; test++)
			{
				// From the dividend's first digit, each place takes the button of its quotient digit (0 too),
				// the carry making it larger than the place's own digit at times.
				string digits = dividends[test].ToString().PadLeft(3, '0');
				int carry = 0;
				for (int place = 3 - dividends[test].ToString().Length; place < 3; place++)
				{
					int value = carry * 10 + (digits[place] - '0');
					string button = places[place] + "/" + value / divisors[test];
					carry = value % divisors[test];
					Assert.True(s.Until(() => Player.Find(button) != null, 60f), "test " + test + ": no " + button);
					s.Run("click " + button);
				}
				string progress = Mathf.RoundToInt((test + 1) * 100f / 5f).ToString();
				Assert.True(s.Until(() => Progress() == progress || GameController.Instance.currentLevelSuccess, 60f), "test " + test + ": " + Progress());
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f));
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void RotationOfTheFiguresIIPivotsPickedOnLevel2Pass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<RotationOfTheFiguresIIManager>(Unit(s, "UnitR6"), 1, 2);
			int[] pivots = Field<int[]>(lesson, "pointNumArr");
			for (int test = 0; test < 6; test++)
			{
				// Above level 1 each corner of the shape (Sprite/<shape>/0 to 3) gets its button a to d; the pivot
				// about which the small copy was turned is the right one.
				s.Until(() => !Field<bool>(lesson, "m_duringAnimation") && Player.Find("PointParent/a/Button") != null, 20f);
				s.Run("click PointParent/" + "abcd"[pivots[test]] + "/Button");
				string progress = Mathf.RoundToInt((test + 1) * 100f / 6f).ToString();
				Assert.True(s.Until(() => Progress() == progress || GameController.Instance.currentLevelSuccess, 20f), "test " + test + ": " + Progress());
				s.Run("wait 4");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void RegroupingWithMultipliersSubtractionBreaksAHundredIntoNoTensOnLevel5()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<RegroupingWithMultiplersSubtractionManager>(Unit(s, "UnitR2"), 5, 5);
			int[] top = { Field<int[]>(lesson, "m_addendOne")[0], Field<int[]>(lesson, "m_addendTen")[0], Field<int[]>(lesson, "m_addendHundred")[0] };
			int[] bottom = { Field<int[]>(lesson, "m_augendOne")[0], Field<int[]>(lesson, "m_augendTen")[0], Field<int[]>(lesson, "m_augendHundred")[0] };
			// Level 5's top number has no tens: a hundred is broken into ten tens, then a ten into ones where they fall short.
			Assert.Equal(0, top[1]);
			bool borrow = top[0] < bottom[0];
			s.Run("wait 2", "click ComposeHundred", "wait 4");
			if (borrow) s.Run("click ComposeTen", "wait 4");
			// Then each column, ones first, takes its flowers left (or Zero).
			int[] left = { top[0] + (borrow ? 10 : 0) - bottom[0], 10 - (borrow ? 1 : 0) - bottom[1], top[2] - 1 - bottom[2] };
			string[] columns = { "One(Clone)", "Ten(Clone)", "Hundred(Clone)" };
			for (int column = 0; column < 3; column++)
				s.Run("click " + columns[column] + (left[column] == 0 ? "/Zero" : "/Flower/" + left[column]), "wait 10");
			Assert.True(s.Until(() => Progress() == "14", 20f), Progress());
			s.NoExceptions();
		}
	}

	// Each piece is picked, carried by holding the arrows to its blank target (the picture's centre; the second
	// large and small triangle 2 to the right), turned upright by holding Clockwise and confirmed with Sure.
	[Fact]
	public void RotationAndTranslationPiecesHeldOntoTheirTargetsPass()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<RotationAndTranslationManager>();
			s.Run("wait 2");
			for (int test = 0; test < 2; test++)
			{
				for (int k = 0; k < 7; k++)
				{
					Transform piece = GameObject.Find("Parent/AllSprite").transform.GetChild(0);
					float z = piece.eulerAngles.z > 180 ? piece.eulerAngles.z - 360 : piece.eulerAngles.z, x = piece.position.x - (Mathf.Abs(z) > 90 ? 2 : 0), y = piece.position.y;
					s.Run("click AllSprite/" + piece.name + "/Sprite", "wait 1.2");
					if (Mathf.Abs(x) > 0.2f) s.Run(Hold(x > 0 ? "Left" : "Right", Mathf.Abs(x), 0.005f, 0.03f));
					s.Run(Hold("Down", y, 0.005f, 0.03f));
					if (Mathf.Abs(z) > 90 && piece.name != "0") s.Run(Hold("Clockwise", Mathf.Abs(z) - 1, 0.1f, 0.6f));
					s.Run("click Sure", "wait 1.5");
				}
				s.Run("wait 6");
				if (test == 0) Assert.Equal("50", Progress());
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// Held for the distance: the first 25 frames step slow, the rest fast (RotationAndTranslationManager.changeClickGo).
	static string Hold(string button, float distance, float slow, float fast)
	{
		float frames = distance <= slow * 25 ? Mathf.Round(distance / slow) - 2 : 25 + (distance - slow * 25) / fast - 2;
		return "hold " + button + " " + (frames / 60f).ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void PickGeometricShapesIILevel3CountsSidesAndCornersOfEveryShapeToAPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<SAPPickGeometricShapesIIManager>(Unit(s, "UnitS1"), 2, 3);
			// Level 3 draws any of the eight shapes, a triangle or a quadrilateral by its sides or its corners, the
			// others by their corners; shape i has i + 3 of each, and its button bears that number.
			for (int test = 0; test < 7; test++)
				s.Run("click NumberButtonGroup/" + (Field<List<int>[]>(lesson, "m_TargetIndex")[test][0] + 3), "wait 25");
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// A shape is drawn on the consult board by the pointer: carried to the corner first, so the board's far end
	// follows it, then pressed there to be judged.
	static void DrawOnConsult(Session s, string choice, float x, float y)
	{
		string at = "@" + x.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture) + "," + y.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture);
		s.Run("click " + choice, "wait 3", "drag Consult/Square/2 " + at, "click BgCollider" + at, "wait 8");
	}

	// The sample triangle's name gives its left corner; the apex lies that way from the board's left end (2, -1.8),
	// a drawn base away (the base, 4, less half the corner cap).
	static void DrawTriangles(Session s, SectionManager lesson, string choices, float side)
	{
		for (int test = 0; test < 7; test++)
		{
			string name = GameObject.Find("RandomTriangle").transform.Find(Field<int[]>(lesson, "m_randomTriNum")[test].ToString()).GetChild(0).name;
			float angle = float.Parse(name.Split('_')[1]) * Mathf.Deg2Rad;
			DrawOnConsult(s, choices + "/" + name.Split('_')[0], 2 + side * Mathf.Cos(angle), -1.8f + side * Mathf.Sin(angle));
		}
		Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
		s.NoExceptions();
	}

	// Only the drawn quadrilateral sample shows; its name is its type, and the board's corner is pulled to its far
	// corner (a square as a rectangle too where the lesson asks both).
	static void DrawQuadrilaterals(Session s, SectionManager lesson, bool squareIsRectangle)
	{
		for (int test = 0; test < 7; test++)
		{
			string name = GameObject.Find("RandomQuadrilateral").transform.Find(Field<int[]>(lesson, "m_randomQuadNum")[test].ToString()).GetChild(0).name.Split('_')[0];
			if (name == "Square")
				DrawOnConsult(s, "ChoiceBorder/Square", 5.2f, 0);
			if (name == "Rectangle" || name == "Square" && squareIsRectangle)
				DrawOnConsult(s, "ChoiceBorder/Rectangle", name == "Square" ? 5.1f : 6.1f, name == "Square" ? 1.3f : 0.3f);
			if (name == "Trapezoid")
				DrawOnConsult(s, "ChoiceBorder/Trapezoid", 6.1255f, 0.1466f);
		}
		Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
		s.NoExceptions();
	}

	[Fact]
	public void ShapeNamesLevel2QuadrilateralsNamedAndDrawnPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			DrawQuadrilaterals(s, s.OpenLesson<SAPShapeNamesManager>(Unit(s, "UnitS2"), 0, 2), false);
		}
	}

	[Fact]
	public void ShapeNamesLevel3TrianglesNamedByTheirCornersPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			DrawTriangles(s, s.OpenLesson<SAPShapeNamesManager>(Unit(s, "UnitS2"), 0, 3), "ChoiceAngle", 3.9f);
		}
	}

	[Fact]
	public void ShapeNamesLevel4IsoscelesAndEquilateralTrianglesPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<SAPShapeNamesManager>(Unit(s, "UnitS2"), 0, 4);
			// An equilateral sample is drawn by its side (4, past half a cap), then as isosceles too; an isosceles one
			// by its base corner, the apex above the base's middle, 2 in.
			for (int test = 0; test < 7; test++)
			{
				string[] name = GameObject.Find("RandomTriangle").transform.Find(Field<int[]>(lesson, "m_randomTriNum")[test].ToString()).GetChild(0).name.Split('_');
				if (name[0] == "Equilateral")
					DrawOnConsult(s, "ChoiceIsoEquil/Equilateral", 6.1f, 0);
				DrawOnConsult(s, "ChoiceIsoEquil/Isosceles", 2, -1.8f + 2 * Mathf.Tan(float.Parse(name[1]) * Mathf.Deg2Rad));
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void ShapeTypesLevel4TrianglesTypedByTheirCornersPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			DrawTriangles(s, s.OpenLesson<SAPShapeTypesManager>(Unit(s, "UnitS2"), 1, 4), "ChoiceAngleIsoOrEquil", 3.5f);
		}
	}

	[Fact]
	public void ShapeTypesIILevel2SquaresAlsoRectanglesAndTrapezoidsDrawnPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			DrawQuadrilaterals(s, s.OpenLesson<ShapeTypesIIManager>(Unit(s, "UnitS2"), 3, 2), true);
		}
	}

	[Fact]
	public void ShapeTypesLILevel2CountsSidesOrCornersOfTriangleToHexagonToAPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<ShapeTypesLIManager>(Unit(s, "UnitS2"), 4, 2);
			// Shape i (a triangle to a hexagon) has i + 3 sides and corners; its button bears that number.
			for (int test = 0; test < 7; test++)
				s.Run("click NumberButtonGroup/" + (Field<List<int>[]>(lesson, "m_TargetIndex")[test][0] + 3), "wait 25");
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void ShapeTypesLIWithRectanglesLevel3CountsSidesAndCornersOfEveryShapeToAPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<ShapeTypesLIWithRectanglesAndQuadrilateralsManager>(Unit(s, "UnitS2"), 5, 3);
			// As PickGeometricShapesII: shape i has i + 3 sides and corners, and its button bears that number.
			for (int test = 0; test < 7; test++)
				s.Run("click NumberButtonGroup/" + (Field<List<int>[]>(lesson, "m_TargetIndex")[test][0] + 3), "wait 25");
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void ShapeTypesLevel2CountsSidesOrCornersOfTriangleToOctagonToAPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<ShapeTypesManager>(Unit(s, "UnitS2"), 6, 2);
			// Shape i (a triangle to an octagon) has i + 3 sides and corners; its button bears that number.
			for (int test = 0; test < 7; test++)
				s.Run("click NumberButtonGroup/" + (Field<List<int>[]>(lesson, "m_TargetIndex")[test][0] + 3), "wait 25");
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void HelicopterLevel4ColumnsTypedOnThePadPass()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<SASPHelicopterManager>(Unit(s, "UnitS4"), 0, 4);
			// The product over the columns' height is the count of columns to carry, typed on the pad.
			for (int test = 0; test < 7; test++)
				s.Run("wait 2", "click Section4_digitButton(Clone)/" + Field<int[][]>(lesson, "m_Num")[test][0], "wait 30");
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 3 of both flower-sum lessons of unit R1: on seed 6 test 0 is first drawn with hundreds 5 + 4, a sum of
	// 1000 or more that the hundreds column can't take; it is drawn again, and the sum is played column by column.
	[Fact]
	public void RegroupingLevel3FirstSumIsDrawnAgainUnder1000AndItsColumnsPass()
	{
		foreach (int section in new[] { 1, 6 })
			using (Session s = new Session())
			{
				s.Server.Data.Users[0].ActiveUnit = 99;
				s.Login();
				UnityEngine.Random.InitState(6);
				SectionManager lesson = s.OpenLesson(Unit(s, "UnitR1"), section, 3);
				string[] column = { "One", "Ten", "Hundred" }, compose = { "ComposeTen", "ComposeHundred" };
				int carry = 0, sum = 0;
				for (int c = 0; c < 3; c++)
				{
					// Ten or more in a column: ten are bound into the next column, the rest picked and both digits typed.
					sum = Field<int[]>(lesson, "m_addend" + column[c])[0] + Field<int[]>(lesson, "m_augend" + column[c])[0] + carry;
					carry = sum / 10;
					if (c < 2 && carry > 0) s.Run("click " + compose[c], "wait 2");
					s.Run("click " + column[c] + "(Clone)/" + (sum % 10 == 0 ? "Zero" : "Flower/" + sum), "wait 3");
					if (c < 2) s.Run("click ButtonBoxUp/" + carry);
					s.Run("click ButtonBoxDown/" + sum % 10, "wait 4");
				}
				Assert.True(s.Until(() => Progress() == "14", 20f), "section " + section + ": hundreds column " + sum + ", progress " + Progress());
				Assert.NotNull(Active("Life1"));
				s.NoExceptions();
			}
	}

	// Level 1: on seed 5 the first ratio is drawn 2:2 and redrawn 2:4, which is kept in lowest terms as 1:2; the board's
	// simplest ratio, picked on the two rows, passes the test.
	[Fact]
	public void ReductionRatioLevel1RedrawnRatioIsInLowestTermsAndItsSimplestRatioPasses()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(5);
			var lesson = s.OpenLesson<ReductionRatioManager>(level: 1);
			int up = Field<List<GameObject>>(lesson, "upGoList").Count, down = Field<List<GameObject>>(lesson, "downGoList").Count, g = up;
			for (int d = down; d != 0; ) { int r = g % d; g = d; d = r; }
			s.Run("click Up/" + (up / g - 1), "click Down/" + (down / g - 1));
			Assert.True(s.Until(() => Progress() == "14", 20f), up + " and " + down + " on the board, progress " + Progress());
			Assert.NotNull(Active("Life1"));
			s.NoExceptions();
		}
	}

	// Level 4: the four cards of each step read four different expressions, even where a problem draws its two
	// fractions alike; card 0, the right one, is picked at every step to a pass.
	[Fact]
	public void ScoresDivisionApplicationLevel4OffersFourDifferentCardsAtEveryStep()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			// From this draw on, the boys-and-girls problem (test 2) drew 1/2 for both of its fractions.
			UnityEngine.Random.InitState(34);
			var lesson = s.OpenLesson<ScoresDivisionApplicationManager>(level: 4);
			string Card(int i) { return string.Concat(Active("SelectButton").transform.Find(i + "/" + i).GetComponentsInChildren<TextMesh>().Select(t => t.text)); }
			for (int step = 0; step < 9; step++)
			{
				Assert.True(s.Until(() => Active("SelectButton") != null && !Field<bool>(lesson, "m_duringAnimation"), 30f), "step " + step);
				Assert.Equal(4, Enumerable.Range(0, 4).Select(Card).Distinct().Count());
				s.Run("click SelectButton/0");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 1 of the three lessons of unit S1 that hide the shape until an answer: the target label reads the count of
	// sides or angles to pick; two short of it costs a life, and the count read at each test passes.
	[Fact]
	public void PickGeometricShapes2DLILevel1TargetLabelReadsTheCountToPick()
	{
		foreach (string name in new[] { "SAPPickGeometricShapes2DLIManager", "SDPickGeometricShapes2DLIManager", "ShapesPickGeometricShapes2DLIManager" })
			using (Session s = new Session())
			{
				s.Server.Data.Users[0].ActiveUnit = 99;
				s.Login();
				int unit = Unit(s, "UnitS1");
				SectionManager lesson = s.OpenLesson(unit, s.Server.Data.Units[unit].Sections.FindIndex(x => x.Name == name));
				int Target() { return int.Parse(Active("TargetText").transform.Find("NumberText").GetComponent<TextMesh>().text); }
				s.Run("click SelectButtonGroup/" + (Target() - 2));
				Assert.True(s.Until(() => Active("Life1") == null, 30f), name);
				for (int test = 0; test < 7; test++)
				{
					Assert.True(s.Until(() => Active("TargetText") != null && Active("CurrentTarget") == null && !Field<bool>(lesson, "m_duringAnimation"), 30f), name + " test " + test);
					s.Run("click SelectButtonGroup/" + Target());
				}
				Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), name + ": progress " + Progress());
				s.NoExceptions();
			}
	}

	// Level 2: each candidate arrow points along its path, the path's tiles chained end to start
	// (1 up, 2 left, 3 right, 4 down); an arrow off the answer row's pattern costs a life, and the
	// arrow along it passes every test.
	[Fact]
	public void SASPPatternDirectionsLevel2PassesWithTheArrowAlongThePattern()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			SASPPatternDirectionsManager lesson = s.OpenLesson<SASPPatternDirectionsManager>(level: 2);
			Vector2[] step = { new Vector2(0, 1), new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, -1) };
			string Arrow(bool along)
			{
				string[] row = Field<List<GameObject>>(lesson, "m_clickRectArray").Select(g => g.name).ToArray();
				int length = new[] { 2, 3, 4 }.First(n => Enumerable.Range(0, row.Length - n).All(i => row[i] == row[i + n]));
				Vector2 heading = row.Take(length).Aggregate(new Vector2(0, 0), (h, d) => h + step[int.Parse(d) - 1]);
				float angle = Mathf.Atan2(heading.y, heading.x) * Mathf.Rad2Deg;
				GameObject[] arrows = new[] { "m_whiteRect1", "m_whiteRect2", "m_whiteRect3", "m_whiteRect4" }.Select(f => Field<GameObject>(lesson, f)).ToArray();
				GameObject[] fit = arrows.Where(a => System.Math.Abs(((a.transform.Find("1").eulerAngles.z - angle) % 360f + 540f) % 360f - 180f) < 0.5f).ToArray();
				Assert.Single(fit);
				return "click Parent/" + (along ? fit[0] : arrows.First(a => a != fit[0])).name + "/1";
			}
			s.Run(Arrow(false));
			Assert.True(s.Until(() => Active("Life1") == null, 30f));
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation"), 30f), "test " + test);
				s.Run(Arrow(true));
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 3: the worked row of the sum paid adds the principal to the interest after tax, with its "+".
	[Fact]
	public void SolveTheProblemsOfThePercentageIILevel3WorkedRowAddsThePrincipalWithItsPlus()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<SolveTheProblemsOfThePercentageIIManager>(level: 3);
			Transform parent = Field<GameObject>(lesson, "parentGo").transform;
			string Shown(string path) { return parent.Find(path).GetComponent<TextMesh>().text; }
			string principal = Shown("2(Clone)/0"), years = Shown("2(Clone)/1"), rate = Shown("2(Clone)/2");
			string Row() { return parent.GetComponentsInChildren<TextMesh>().Select(t => t.text).FirstOrDefault(t => t != null && t.StartsWith("实际金额=")); }
			s.Run("click SelectButton/Button(Clone)");
			Assert.True(s.Until(() => Row() != null, 20f));
			Assert.Equal("实际金额=税后利息+本金=" + principal + "X×" + years + "×(1-" + rate + ")+" + principal, Row());
			s.NoExceptions();
		}
	}

	// Level 2: the worked row of the total tax names the two rates that the test drew, as the rows above it do.
	[Fact]
	public void SolveTheProblemsOfThePercentageIILevel2WorkedRowNamesTheDrawnRates()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<SolveTheProblemsOfThePercentageIIManager>(level: 2);
			Transform parent = Field<GameObject>(lesson, "parentGo").transform;
			string Shown(string path) { return parent.Find(path).GetComponent<TextMesh>().text; }
			string count = Shown("1(Clone)/0"), share = Shown("1(Clone)/1"), high = Shown("1(Clone)/2"), low = Shown("1(Clone)/3");
			string Row() { return parent.GetComponentsInChildren<TextMesh>().Select(t => t.text).FirstOrDefault(t => t != null && t.StartsWith("纳税总额=")); }
			s.Run("click SelectButton/Button(Clone)");
			Assert.True(s.Until(() => Row() != null, 20f));
			Assert.Equal("纳税总额=税率为" + high + "的电脑税额+税率为" + low + "的电脑税额=" + count + "×" + share + "×" + high + "+" + count + "×(1-" + share + ")×" + low, Row());
			s.NoExceptions();
		}
	}

	// Level 2: a divisor that divides the number but gives another quotient ("12 ÷ ? = 3" with 2) costs a
	// life and brings the same test back; the divisor that gives the shown quotient then passes it.
	[Fact]
	public void SelectBoxLILevel2AWrongDivisorThatDividesTheNumberCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(4);   // from this seed level 2 opens with 12 ÷ ? = 3
			SelectBoxLIManager lesson = s.OpenLesson<SelectBoxLIManager>(level: 2);
			string Shown(string part) { return Active("Expression").transform.Find(part).GetComponent<TextMesh>().text; }
			Assert.NotNull(Active("DivSign"));
			Assert.Equal(new[] { "12", "3" }, new[] { Shown("MultD"), Shown("Answer") });
			s.Run("click ChoiceBorder/ChoiceBorder/Num/2");
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_controlRodo"), 20f), "progress " + Progress());
			Assert.Equal(new[] { "12", "3" }, new[] { Shown("MultD"), Shown("Answer") });
			s.Run("click ChoiceBorder/ChoiceBorder/Num/4");
			Assert.True(s.Until(() => Progress() == "14", 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 2: a pick above the number ("4 ÷ ? = 2" with 9) regroups the squares as the number itself
	// would, costs a life and brings the same test back, where it divided by a zero group size.
	[Fact]
	public void SelectBoxLILevel2APickAboveTheNumberCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(12);   // from this seed level 2 opens with 4 ÷ ? = 2
			SelectBoxLIManager lesson = s.OpenLesson<SelectBoxLIManager>(level: 2);
			string Shown(string part) { return Active("Expression").transform.Find(part).GetComponent<TextMesh>().text; }
			Assert.Equal(new[] { "4", "2" }, new[] { Shown("MultD"), Shown("Answer") });
			s.Run("click ChoiceBorder/ChoiceBorder/Num/9");
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_controlRodo"), 20f), "progress " + Progress());
			s.Run("click ChoiceBorder/ChoiceBorder/Num/2");
			Assert.True(s.Until(() => Progress() == "14", 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 1: a/b ÷ c/d = ?/b, and the right card reads "a ÷ c/d", the others "a × c/d", "a × d/c" and "a ÷ d/c":
	// the card that `show` gives the sign ÷ over the divisor as it stands passes the test.
	[Fact]
	public void ScoresDivisionOperationLevel1PassesWithTheCardReadByItsSign()
	{
		using (Session s = new Session())
		{
			s.Login();
			UnityEngine.Random.InitState(1);   // from this seed the first divisor is a fraction
			s.OpenLesson<ScoresDivisionOperationManager>();
			s.Run("wait 3", "show");
			string top = s.Player.Output.Find(l => l.StartsWith("Parent/Section2_SZ(Clone)/text1#2 @")).Split('"')[1];
			string card = null;
			foreach (string line in s.Player.Output.FindAll(l => l.StartsWith("Parent/") && l.EndsWith("\"÷\"")))
			{
				// Parent/<card>/<card>/text2#k: the card's numerator is its line/textU#k, its button <card>/button#k.
				string[] path = line.Substring(0, line.IndexOf(' ')).Split('/');
				string k = path.Length == 4 && path[1] == path[2] ? path[3].Substring("text2".Length) : null;
				if (k != null && s.Player.Output.Exists(l => l.StartsWith(string.Join("/", path[0], path[1], path[2], "line", "textU" + k + " @")) && l.EndsWith("\"" + top + "\"")))
					card = path[0] + "/" + path[1] + "/button" + k;
			}
			Assert.NotNull(card);
			s.Run("click " + card);
			Assert.True(s.Until(() => Progress() == "14", 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 1: the worked row of the selling price multiplies the marked price A×(1+a%) by the discount.
	[Fact]
	public void SolveTheProblemsOfThePercentageIILevel1WorkedRowKeepsTheDiscount()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<SolveTheProblemsOfThePercentageIIManager>(level: 1);
			Transform parent = Field<GameObject>(lesson, "parentGo").transform;
			string Shown(string path) { return parent.Find(path).GetComponent<TextMesh>().text; }
			string markup = Shown("0(Clone)/0"), discount = Shown("0(Clone)/1");
			string Row() { return parent.GetComponentsInChildren<TextMesh>().Select(t => t.text).FirstOrDefault(t => t != null && t.StartsWith("售价=定价×")); }
			s.Run("click SelectButton/Button(Clone)");
			Assert.True(s.Until(() => Row() != null, 20f));
			Assert.Equal("售价=定价×" + discount + "=A×(1+" + markup + ")×" + discount, Row());
			s.NoExceptions();
		}
	}

	// Level 4: a pentagon or a hexagon is asked by its corners only (its shape has no side type, as m_SideLong holds four
	// side lengths a row); its number passes the test, where a side-mode hexagon threw in ShowRelativelyTargetSide.
	[Fact]
	public void ShapeNamesLevel4HexagonPassesWithItsNumber()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(4);   // from this seed level 4 opens with a hexagon
			ShapeNamesManager lesson = s.OpenLesson<ShapeNamesManager>(Unit(s, "UnitS2"), 2, 4);
			s.Run("wait 3", "click NumberButtonGroup/" + (Field<List<int>[]>(lesson, "m_TargetIndex")[0][0] + 3));
			Assert.True(s.Until(() => Progress() == "14", 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 2: 641 + 73 with a hundred built from the 11 tens and then 2 tens picked (1 is left) costs a life,
	// where judging the tens threw on the picked tens past the ten that went into the hundred.
	[Fact]
	public void RCIAWRegroupingWithMultiplesLevel2TooManyTensPickedBesideAHundredCostALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(1);   // from this seed level 2 opens with 641 + 73
			var lesson = s.OpenLesson<RCIAWRegroupingWithMultiplesManager>(Unit(s, "UnitR1"), 3, 2);
			Assert.Equal(new[] { 4, 7 }, new[] { Field<int[]>(lesson, "m_addendTen")[0], Field<int[]>(lesson, "m_augendTen")[0] });
			s.Run("wait 2", "click One(Clone)/Flower/4", "wait 10", "click ComposeHundred", "wait 4", "click Ten(Clone)/Flower/12");
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_duringAnimation"), 25f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 4: 418 - 126 with the tens taken as Zero and no hundred broken (2 tens under 1) costs a life,
	// where judging the tens threw past the end of the picked flowers and the round never finished.
	[Fact]
	public void RCISWIntroToBorrowingLevel4TensTakenWithoutBreakingAHundredCostALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(7);   // from this seed level 4 opens with 418 - 126
			var lesson = s.OpenLesson<RCISWIntroToBorrowingManager>(Unit(s, "UnitR2"), 0, 4);
			Assert.Equal(new[] { 1, 2 }, new[] { Field<int[]>(lesson, "m_addendTen")[0], Field<int[]>(lesson, "m_augendTen")[0] });
			s.Run("wait 2", "click SubOne(Clone)/Flower/2", "wait 10", "click SubTen(Clone)/Zero");
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_duringAnimation"), 25f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 2: 118 - 37 with the tens taken as Zero and no hundred broken (3 tens under 1) costs a life,
	// where judging the tens threw past the end of the picked flowers and the locks stayed set.
	[Fact]
	public void RCISWRegroupingDualModeLevel2TensTakenWithoutBreakingAHundredCostALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(3);   // from this seed level 2 opens with 118 - 37
			var lesson = s.OpenLesson<RCISWRegroupingDualModeManager>(Unit(s, "UnitR2"), 1, 2);
			Assert.Equal(new[] { 1, 3 }, new[] { Field<int[]>(lesson, "m_addendTen")[0], Field<int[]>(lesson, "m_augendTen")[0] });
			s.Run("wait 2", "click SubOne(Clone)/Flower/1", "wait 4", "click ButtonBoxDown/1", "wait 4", "click SubTen(Clone)/Zero");
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_duringAnimation"), 25f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 3: 418 - 126 with the tens taken as Zero and no hundred broken (2 tens under 1) costs a life,
	// where judging the tens threw past the end of the picked flowers and all input stayed ignored.
	[Fact]
	public void RCISWRegroupingWithMultipliersLevel3TensTakenWithoutBreakingAHundredCostALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(7);   // from this seed level 3 opens with 418 - 126
			var lesson = s.OpenLesson<RCISWRegroupingWithMultipliersManager>(Unit(s, "UnitR2"), 3, 3);
			Assert.Equal(new[] { 1, 2 }, new[] { Field<int[]>(lesson, "m_addendTen")[0], Field<int[]>(lesson, "m_augendTen")[0] });
			s.Run("wait 2", "click SubOne(Clone)/Flower/2", "wait 10", "click SubTen(Clone)/Zero");
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_duringAnimation"), 25f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 4: while the picked button's number flies to its tick, a click on the line is not judged as well.
	[Fact]
	public void NumberFunnelsLevel4TickClickedWhileTheButtonLandsIsNotJudgedTwice()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<RWNNumberFunnelsManager>(level: 4);
			int n = Field<int[]>(lesson, "numArr")[3], rounded = (n + 5000) / 10000 * 10000;
			Transform buttons = Field<GameObject>(lesson, "numButtonGo").transform;
			int k = 0;
			while (buttons.Find(k + "/Num").GetComponent<TextMesh>().text != rounded / 1000 + ",000") k++;
			s.Run("click section4_NumButton(Clone)/" + k, "wait 6", "click section4_Ground(Clone)/NumberOfLine/0", "wait 12");
			Assert.Equal("25", Progress());
			Assert.NotNull(Active("Life2"));
			s.NoExceptions();
		}
	}

	// Level 1: the target 1000 is picked like any other four-digit number, its flying label split by place.
	[Fact]
	public void NumberLineJourneyThousandZoomedToItsOnesPasses()
	{
		using (Session s = new Session())
		{
			s.Login();
			UnityEngine.Random.InitState(7749);   // from this seed level 1 opens with 1000
			var lesson = s.OpenLesson<RWNNumberLineJourneyManager>();
			Assert.Equal(1000, Field<int[]>(lesson, "m_Num")[0]);
			s.Run("click lines14(Clone)/1.5", "wait 3", "click lines14(Clone)/0.5", "wait 3", "click lines14(Clone)/0.5", "wait 3", "click lines14(Clone)/0");
			Assert.True(s.Until(() => Progress() == "14", 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 4: after a pair is drawn, a click on the next left card without a drag draws nothing; the pairs drawn after
	// it pass the test, where the click was paired with the right card already taken and cost a life.
	[Fact]
	public void GramsAndKilogramsLevel4ClickWithoutADragAfterAPairPairsNothing()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<RecognizeGramsAndKilogramsManager>(level: 4);
			string At(int card) { Vector3 p = Active("RightSelect").transform.Find(card.ToString()).position; return "@" + p.x + "," + p.y; }
			s.Run("drag LeftSelect/0 " + At(0), "click LeftSelect/1", "drag LeftSelect/1 " + At(1), "drag LeftSelect/2 " + At(2));
			Assert.True(s.Until(() => Progress() == "25", 40f), "progress " + Progress());
			Assert.NotNull(Active("Life1"));
			s.NoExceptions();
		}
	}

	// Level 2: 118 - 37 with the tens taken as Zero and no hundred broken (3 tens under 1) costs a life and
	// brings the next round, where judging the tens threw past the end of the picked flowers.
	[Fact]
	public void RegroupingDualModeLevel2TensTakenWithoutBreakingAHundredCostALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(3);   // from this seed level 2 opens with 118 - 37
			var lesson = s.OpenLesson<RegroupingDualModeManager>(level: 2);
			Assert.Equal(new[] { 1, 3 }, new[] { Field<int[]>(lesson, "m_addendTen")[0], Field<int[]>(lesson, "m_augendTen")[0] });
			s.Run("click SubOne(Clone)/Flower/1", "wait 4", "click ButtonBoxDown/1", "wait 4", "click SubTen(Clone)/Zero");
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_controlRodo"), 20f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 3: 118 - 37 with the tens taken as Zero and no hundred broken (3 tens under 1) costs a life,
	// where judging the tens threw past the end of the picked flowers and the board stayed locked.
	[Fact]
	public void RegroupingWithMultipliersSubtractionLevel3TensTakenWithoutBreakingAHundredCostALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(3);   // from this seed level 3 opens with 118 - 37
			var lesson = s.OpenLesson<RegroupingWithMultiplersSubtractionManager>(Unit(s, "UnitR2"), 5, 3);
			Assert.Equal(new[] { 1, 3 }, new[] { Field<int[]>(lesson, "m_addendTen")[0], Field<int[]>(lesson, "m_augendTen")[0] });
			s.Run("wait 2", "click One(Clone)/Flower/1", "wait 10", "click Ten(Clone)/Zero");
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_duringAnimation"), 25f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 3 seeds the corner cell of its first step three times (SetScene10); a press on it unmarks it wholly,
	// so the step drawn without it fails.
	[Fact]
	public void RobotPatternsLevel3StepFailsWithItsSeededCornerCellUnmarked()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<RobotPatternsManager>(Unit(s, "UnitR6"), 4, 3);
			ImageRotate life1 = Active("Life1").GetComponent<ImageRotate>();
			s.Run("click Parent/100", "click Parent/130", "click Parent/133", "click Parent/103", "click Section3_button(Clone)", "wait 6");
			Assert.True(Field<bool>(life1, "m_enabled"));
			s.NoExceptions();
		}
	}

	// Piece 3 turned a little clockwise past its upright target (to about 358 degrees) is still within 5 degrees of it.
	[Fact]
	public void RotationAndTranslationPiece3TurnedJustPastUprightPasses()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<RotationAndTranslationManager>();
			s.Run("wait 2");
			for (int k = 0; k < 7; k++)
			{
				Transform piece = GameObject.Find("Parent/AllSprite").transform.GetChild(0);
				float z = piece.eulerAngles.z > 180 ? piece.eulerAngles.z - 360 : piece.eulerAngles.z, x = piece.position.x - (Mathf.Abs(z) > 90 ? 2 : 0), y = piece.position.y;
				s.Run("click AllSprite/" + piece.name + "/Sprite", "wait 1.2");
				if (Mathf.Abs(x) > 0.2f) s.Run(Hold(x > 0 ? "Left" : "Right", Mathf.Abs(x), 0.005f, 0.03f));
				s.Run(Hold("Down", y, 0.005f, 0.03f));
				if (Mathf.Abs(z) > 90 && piece.name != "0") s.Run(Hold("Clockwise", Mathf.Abs(z) - 1, 0.1f, 0.6f));
				if (piece.name == "3") s.Run(Hold("Clockwise", 2, 0.1f, 0.6f));
				s.Run("click Sure", "wait 1.5");
			}
			s.Run("wait 6");
			Assert.Equal("50", Progress());
			s.NoExceptions();
		}
	}

	// Level 2: the shape turned the other way from its target (to 3 degrees short of minus the target's angle) is wrong
	// and costs a life.
	// Shapes 5, 6 and 8 look alike after a half or quarter turn; those are turned to their target first.
	[Fact]
	public void RotationOfTheFiguresShapeTurnedTheOtherWayFails()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<RotationOfTheFiguresManager>(Unit(s, "UnitR6"), 2, 2);
			int[] shapes = Field<int[]>(lesson, "shapeArr"), angles = Field<int[]>(lesson, "numArr");
			ImageRotate life1 = Active("Life1").GetComponent<ImageRotate>();
			for (int test = 0; test < 4; test++)
			{
				bool symmetric = shapes[test] == 5 || shapes[test] == 6 || shapes[test] == 8;
				// Anitclockwise raises the angle a degree a frame, Clockwise lowers it.
				string button = (angles[test] > 0) == symmetric ? "Anitclockwise" : "Clockwise";
				s.Run("wait 2", "hold RotateButton/" + button + " " + ((Mathf.Abs(angles[test]) - 4) / 60f).ToString("F3", System.Globalization.CultureInfo.InvariantCulture), "click RotateButton/Sure", "wait 8");
				if (!symmetric) break;
			}
			Assert.True(Field<bool>(life1, "m_enabled"));
			s.NoExceptions();
		}
	}

	// Level 4: a number from 995 to 999 rounds to 1000 on the tens line as well, whose tick 10 reads "1,000".
	[Fact]
	public void RoundOffLevel4NumberRoundedUpToAThousandOnTheTensLinePasses()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(12);   // from this seed level 4 opens with 995, rounded to hundreds and then to tens
			var lesson = s.OpenLesson<RoundOffManager>(level: 4);
			Assert.Equal(995, Field<int[]>(lesson, "m_Num")[1]);
			s.Run("click section5_RoundOffLine(Clone)/10");
			Assert.True(s.Until(() => Progress() == "20", 30f), "progress " + Progress());
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 30f));
			s.Run("click section5_RoundOffLine(Clone)/10");
			Assert.True(s.Until(() => Progress() == "40", 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 5: 100 rounded to tens is typed in all three boxes of its hundreds keypad, as any other three-digit number.
	[Fact]
	public void RoundingTensPlaceFunnelsLevel5HundredTypedInThreeBoxesPasses()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(146);   // from this seed level 5 opens with 100
			var lesson = s.OpenLesson<RoundingThreeDigitNumbersNumberFunnlsTensPlaceManager>(level: 5);
			Assert.Equal(100f, Field<float[]>(lesson, "numArr")[0]);
			s.Run("click TensKeyboard(Clone)/1", "click TensKeyboard(Clone)/0", "click TensKeyboard(Clone)/0");
			Assert.True(s.Until(() => Progress() == "17", 30f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 2: the target 100 is a three-digit number, found from its hundreds down to its ones.
	[Fact]
	public void RoundingNumberLineJourneyZoomLevel2HundredZoomedToItsOnesPasses()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(146);   // from this seed level 2 opens with 100
			var lesson = s.OpenLesson<RoundingThreeDigitNumbersNumberLineJourneyZoomManager>(level: 2);
			Assert.Equal(100, Field<int[]>(lesson, "m_Num")[0]);
			s.Run("click lines14(Clone)/1.5", "wait 3", "click lines14(Clone)/0.5", "wait 3", "click lines14(Clone)/0");
			Assert.True(s.Until(() => Progress() == "17", 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 1: a choice short of the sum, a fifth past the first number's two wholes, shows the dividing line at the
	// chosen mark on the bar that the merge puts there, the second number's whole, where it marked the first number's
	// fraction bar, which the merge puts after all the wholes.
	[Fact]
	public void ScaleFractionAdditionLevel1AShortChoiceIsMarkedOnTheBarUnderIt()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(3);   // from this seed level 1 opens with 2 3/5 plus a number with one whole, in fifths
			var lesson = s.OpenLesson<ScaleFractionAdditionAndSubtractionManager>();
			int mark = Field<int[]>(lesson, "m_IntegerTextNumbers")[0] * Field<int[]>(lesson, "m_DenominatorNumbers")[0] + 1;
			s.Run("wait 3", "click SmallMark/" + mark);
			Transform line = Field<List<GameObject>>(lesson, "m_SecondTargetIst")[0].transform.Find("Side").GetChild(1);
			Assert.True(s.Until(() => line.gameObject.activeSelf, 15f));
			Assert.Equal(Active("SmallMark").transform.Find(mark.ToString()).position.x, line.position.x, 2);
			s.NoExceptions();
		}
	}

	// Level 1: the first test passes with its three right cards; the next one checked with only one of its right
	// cards is incomplete and costs a life, where the flag left true by the first test passed it.
	[Fact]
	public void ScoresMultiplicationApplicationLevel1AnIncompleteChoiceCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<ScoresMultiplicationApplicationManager>();
			s.Run("wait 2", "click SelectButton/0", "wait 1.5", "click SelectButton/1", "wait 1.5", "click SelectButton/2", "wait 1.5", "click SureButton(Clone)");
			Assert.True(s.Until(() => Progress() == "33", 40f), "progress " + Progress());
			GameObject first = Field<GameObject>(lesson, "parentGo");
			Assert.True(s.Until(() => Field<GameObject>(lesson, "parentGo") != first && !Field<bool>(lesson, "m_duringAnimation"), 40f));
			s.Run("wait 1", "click SelectButton/0", "wait 1.5", "click SureButton(Clone)");
			Assert.True(s.Until(() => Active("Life1") == null, 40f), "progress " + Progress());
			Assert.Equal("33", Progress());
			s.NoExceptions();
		}
	}

	// Level 2 on a device set to German, where a comma is the decimal separator: the trapezoid's sides read from
	// its name ("..._1.5_2.2_120") keep their point, so the drawn squares, rectangles and trapezoids pass.
	[Fact]
	public void ShapeTypesIILevel2PassesOnADeviceWithACommaDecimalSeparator()
	{
		System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			using (Session s = new Session())
			{
				s.Server.Data.Users[0].ActiveUnit = 99;
				s.Login();
				DrawQuadrilaterals(s, s.OpenLesson<ShapeTypesIIManager>(Unit(s, "UnitS2"), 3, 2), true);
			}
		}
		finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
	}

	// Level 2: of the four triangles of each test only one looks right isosceles, and it passes; on seed 2 the
	// isosceles decoy of test 2 was drawn with its apex about half the base over it, an apex corner of 86 degrees.
	[Fact]
	public void SpecialTriangleLevel2ShowsOneRightIsoscelesTriangleAtEachTest()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(2);
			var lesson = s.OpenLesson<SpecialTriangleManager>(level: 2);
			for (int test = 0; test < 5; test++)
			{
				Assert.True(s.Until(() => Active("SelectButton") != null && !Field<bool>(lesson, "m_duringAnimation"), 30f), "test " + test);
				s.Run("click SelectButton/" + Assert.Single(RightIsosceles()), "wait 8");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// The buttons whose triangle looks right isosceles: two equal corners (within half a degree) and a right one
	// (within 5 degrees).
	static int[] RightIsosceles()
	{
		Transform buttons = Active("SelectButton").transform;
		return Enumerable.Range(0, 4).Where(i =>
		{
			float left = buttons.Find(i + "/Triangle/Left").eulerAngles.z, right = buttons.Find(i + "/Triangle/Right").eulerAngles.z;
			float[] corners = new[] { left, 180 - right, right - left }.OrderBy(a => a).ToArray();
			return (corners[1] - corners[0] < 0.5f || corners[2] - corners[1] < 0.5f) && Mathf.Abs(corners[2] - 90) < 5;
		}).ToArray();
	}

	// Every row of the table told one thing too few: no slice is left over, so the error list stays empty; the table
	// fails (a life is crossed out) and is built again, where placing the middle beacon threw and stalled the round.
	[Fact]
	public void StatisticalTableEveryRowTooFewFailsAndIsBuiltAgain()
	{
		using (Session s = new Session())
		{
			s.Login();
			var lesson = s.OpenLesson<StatisticalTableAndFunChartManager>();
			int[][] counts = { Field<int[]>(lesson, "m_umbrellaNum"), Field<int[]>(lesson, "m_leafNum"), Field<int[]>(lesson, "m_waterNum"), Field<int[]>(lesson, "m_butterflyNum") };
			int test = 0;
			for (; counts.All(c => c[test] < 2); test++)
			{
				AnswerTable(s, counts, test, 0);
				string progress = Mathf.RoundToInt((test + 1) * 100f / 7f).ToString();
				Assert.True(s.Until(() => Progress() == progress, 20f));
				s.Until(TableBuilt, 15f);
			}
			for (int row = 0; row < 4; row++)
				if (counts[row][test] > 1) s.Run("click Bg/" + (counts[row][test] - 2) + (row == 0 ? "" : "#" + (row + 1)), "wait 3");
			int cleared = 0;
			for (int row = 0; row < 4; row++)
				if (counts[row][test] <= 1) s.Run("click Bg/" + row + "#" + (5 - cleared++), "wait 3");
			Assert.True(s.Until(() => Active("Life1") == null, 20f));
			Assert.True(s.Until(TableBuilt, 20f));
			s.NoExceptions();
		}
	}

	// Level 3: 418 - 126 with the tens taken as Zero and no hundred broken (2 tens under 1) costs a life,
	// where judging the tens threw past the end of the picked flowers and the exercise hung.
	[Fact]
	public void SubtractionRegroupingWithMultipliersLevel3TensTakenWithoutBreakingAHundredCostALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(7);   // from this seed level 3 opens with 418 - 126
			var lesson = s.OpenLesson<SudtractionRegroupingWithMultipliersManager>(Unit(s, "UnitS8"), 3, 3);
			Assert.Equal(new[] { 1, 2 }, new[] { Field<int[]>(lesson, "m_addendTen")[0], Field<int[]>(lesson, "m_augendTen")[0] });
			s.Run("wait 2", "click SubOne(Clone)/Flower/2", "wait 10", "click SubTen(Clone)/Zero");
			Assert.True(s.Until(() => Active("Life1") == null && !Field<bool>(lesson, "m_duringAnimation"), 25f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 3: the wheel with as many spokes as the ground row's period rolls along it without a miss.
	[Fact]
	public void SASPPatternWheelRedoneTestAnsweredRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			var lesson = s.OpenLesson<SASPPatternWheelManager>(level: 3);
			s.Run("click Redo", "wait 1", "click Section1_cloud2(Clone)/" + Field<int[]>(lesson, "m_rotationNum")[0]);
			Assert.True(s.Until(() => Active("Life1") == null, 60f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 2: the arrow whose hidden path repeats the answer row is the one along the pattern.
	[Fact]
	public void SASPPatternDirectionsRedoneTestAnsweredRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			SASPPatternDirectionsManager lesson = s.OpenLesson<SASPPatternDirectionsManager>(level: 2);
			s.Run("click Redo");
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 30f));
			string[] row = Field<List<GameObject>>(lesson, "m_clickRectArray").Select(g => g.name).ToArray();
			int along = new[] { 1, 2, 3, 4 }.First(n => Field<List<GameObject>>(lesson, "m_hideRectArray" + n).Select(g => g.name).Take(row.Length).SequenceEqual(row));
			s.Run("click Parent/" + Field<GameObject>(lesson, "m_whiteRect" + along).name + "/1");
			Assert.True(s.Until(() => Active("Life1") == null, 30f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// A redo before the pick counts the round as a failure, even when the right destination is then picked.
	[Fact]
	public void SelectTheDestinationRedoneRoundPickedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 200;
			s.Login();
			SelectTheDestinationManager lesson = s.OpenLesson<SelectTheDestinationManager>();
			s.Run("click Redo", "wait 1");
			// The route's last cell is where the arrows lead.
			s.Run("click Parent/" + Field<List<GameObject>>(lesson, "m_path").Last().name);
			Assert.True(s.Until(() => Active("Life1") == null, 30f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}
}
