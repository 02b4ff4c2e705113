using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static Session;

// Lessons O and P played through their own clicks, as a learner plays them.
public class LessonsOPTests
{
	[Fact]
	public void ParallerAndVerticalConceptsLevel5PassesWhenEachPairOfSidesIsPicked()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 200;
			s.Login();
			ParallerAndVerticalConceptsManager lesson = s.OpenLesson<ParallerAndVerticalConceptsManager>(level: 5);
			Assert.NotNull(lesson);
			// Level 5 asks for parallel sides, then perpendicular ones: equal names are parallel, names 10 apart perpendicular.
			for (int test = 0; test < 6; test++)
			{
				System.Collections.Generic.List<Transform> sides = Field<GameObject>(lesson, "shapeGo").transform.Cast<Transform>().ToList();
				while (sides.Count > 1)
				{
					Transform a = sides[0], b = sides.Skip(1).FirstOrDefault(x => a.name.Split('_').Any(m => x.name.Split('_').Any(n => Math.Abs(int.Parse(m) - int.Parse(n)) == test % 2 * 10)));
					sides.RemoveAll(x => x == a || x == b);
					if (b != null)
						s.Run("click " + a.parent.name + "/" + a.name, "wait 1.5", "click " + b.parent.name + "/" + b.name, "wait 1.5");
				}
				Assert.True(s.Until(() => test == 5 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 6f).ToString(), 20f), "progress " + Progress());
				s.Run("wait 4");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void PublicFactorsAndPublicMultiplesPassesWhenEveryMultipleIsPicked()
	{
		using (Session s = new Session())
		{
			s.Login();
			PublicFactorsAndPublicMultiplesManager lesson = s.OpenLesson<PublicFactorsAndPublicMultiplesManager>();
			Assert.NotNull(lesson);
			// Level 1 asks for the multiples of one number; each pick flies to a Dot slot of the target panel.
			for (int test = 0; test < 7; test++)
			{
				s.Run("wait 3");
				System.Collections.Generic.List<int> right = Field<System.Collections.Generic.List<int>[]>(lesson, "m_FristRightNumbersIsts")[test];
				System.Collections.Generic.List<GameObject> buttons = Engine.SceneObjects().Where(b => b.activeInHierarchy && b.transform.parent != null && b.transform.parent.name == "SelectButtonGroup").ToList();
				foreach (GameObject button in buttons.Where(b => right.Contains(int.Parse(b.transform.Find("Text").GetComponent<TextMesh>().text))).ToList())
					s.Run("click SelectButtonGroup/" + button.name, "wait 2");
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f), "progress " + Progress());
				s.Until(() => test == 6 || buttons.All(b => b == null) && Session.Active("SelectButtonGroup") != null, 20f);
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// Level 2: a box that is no factor of the number costs a life and puts the round back; then each factor picked
	// builds its rectangle, and the last one passes the round.
	[Fact]
	public void PFFactorsLevel2WrongBoxCostsALifeAndTheRoundGoesOn()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			PFFactorsManager lesson = s.OpenLesson<PFFactorsManager>(level: 2);
			System.Collections.Generic.List<GameObject> boxes = Field<System.Collections.Generic.List<GameObject>>(lesson, "m_GiftBoxIst");
			int target = int.Parse(Active("IndicatePanel").transform.Find("Text/Text").GetComponent<TextMesh>().text);
			Func<GameObject, int> number = b => int.Parse(b.transform.Find("Text").GetComponent<TextMesh>().text);
			Func<GameObject, string> path = b => "GiftBoxGroup/GiftBox" + (boxes.IndexOf(b) > 0 ? "#" + (boxes.IndexOf(b) + 1) : "");
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 20f));
			s.Run("click " + path(boxes.First(b => target % number(b) != 0)));
			Assert.True(s.Until(() => Active("Life1") == null, 30f));
			foreach (GameObject box in boxes.Where(b => target % number(b) == 0).ToList())
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation") && Active("GiftBoxGroup") != null, 60f));
				s.Run("click " + path(box));
			}
			Assert.True(s.Until(() => Progress() == "25", 60f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void PetalsAdditionPassesWhenEachColumnsSumIsPickedFromItsFlowers()
	{
		using (Session s = new Session())
		{
			s.Login();
			PetalsAdditionAndSubtractionManager lesson = s.OpenLesson<PetalsAdditionAndSubtractionManager>();
			Assert.NotNull(lesson);
			// Level 1 adds column by column; flower N of One, Ten and Hundred picks N, and Zero picks none.
			for (int test = 0; test < 7; test++)
			{
				foreach (string place in new[] { "One", "Ten", "Hundred" })
				{
					int sum = Field<int[]>(lesson, "m_addend" + place)[test] + Field<int[]>(lesson, "m_augend" + place)[test];
					s.Run("click " + place + "(Clone)/" + (sum == 0 ? "Zero" : "Flower/" + sum), "wait 6");
				}
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f), "progress " + Progress());
				s.Until(() => test == 6 || Field<int>(lesson, "m_currentTest") == test + 1 && Session.Active("Flower") != null, 20f);
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void OperationRacePassesWhenEachSumIsWorkedLeftToRight()
	{
		using (Session s = new Session())
		{
			s.Login();
			OperationRaceManager lesson = s.OpenLesson<OperationRaceManager>();
			Assert.NotNull(lesson);
			// Level 1 asks for + and -: the left operator (pick target "a") goes first, then "b".
			string[] progress = { "14", "29", "43", "57", "71", "86" };
			foreach (string digit in progress)
			{
				s.Run("click a", "wait 2", "click b", "wait 10");
				Assert.Equal(digit, Progress());
			}
			s.Run("click a", "wait 2", "click b", "wait 10");
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void OrderingComparisonSignsFailsAfterTwoWrongSigns()
	{
		using (Session s = new Session())
		{
			s.Login();
			SectionManager lesson = s.OpenLesson<OrderingComparisonSignsManager>();
			Assert.NotNull(lesson);
			int left = Field<int[]>(lesson, "LNum")[0], right = Field<int[]>(lesson, "RNum")[0];
			string wrong = left == right ? "dayu" : "dengyu";
			s.Run("click " + wrong, "wait 8");
			Assert.Null(Session.Active("Life1"));
			Assert.NotNull(Session.Active("Life2"));
			Assert.Equal("0", Progress());
			s.Run("click " + wrong, "wait 8");
			Assert.False(GameController.Instance.currentLevelSuccess);
			Assert.True(GameController.Instance.currentLevelPercentage < 1f);
			s.NoExceptions();
		}
	}

	[Fact]
	public void PetalsRegroupingLevel2OpensWhenATargetHasOneHundredAndNoTens()
	{
		using (Session s = new Session())
		{
			s.Login();
			int unit = s.Server.Data.Units.FindIndex(u => u.Sections.Exists(x => x.Name == "PetalsRegroupingManager"));
			GameController.Instance.LoadUnit(unit);
			s.Run("wait 0.1");
			GameController.Instance.LoadSection(s.Server.Data.Units[unit].Sections.FindIndex(x => x.Name == "PetalsRegroupingManager"));
			s.Run("wait 0.1");
			// From this seed level 2 draws 1 hundred and 0 tens (a 10X target) for its sixth test.
			UnityEngine.Random.InitState(29);
			Assert.True(Task.Run(() => s.Run("click Level2", "wait 1")).Wait(TimeSpan.FromSeconds(10)), "level 2 froze while it opened");
			PetalsRegroupingManager lesson = Engine.SceneObjects().SelectMany(go => go.GetComponents<PetalsRegroupingManager>()).FirstOrDefault();
			Assert.NotNull(lesson);
			Assert.Equal(1, GameController.Instance.currentLevel);
			s.NoExceptions();
		}
	}

	[Fact]
	public void FindThePrimesPassesWhenEachPrimeIsClicked()
	{
		using (Session s = new Session())
		{
			s.Login();
			PFFindThePrimesManager lesson = s.OpenLesson<PFFindThePrimesManager>();
			Assert.NotNull(lesson);
			// Each test shows numbered buttons under "Parent"; a pressed one loses its click handler.
			for (int k = 0; k < 60 && !GameController.Instance.currentLevelSuccess && Progress() != "100"; k++)
			{
				GameObject prime = Engine.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.transform.parent != null && go.transform.parent.name == "Parent"
					&& go.GetComponent<OnMouseAction>() != null && int.TryParse(go.name, out int n) && n > 1 && Enumerable.Range(2, n - 2).All(d => n % d != 0));
				s.Run(prime == null ? "wait 1" : "click Parent/" + prime.name, "wait 3");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 10), "progress " + Progress());
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// A redo fails the round, so tapping only the primes of the redone round costs a life and leaves the progress at 0.
	[Fact]
	public void FindThePrimesRedoneRoundTappedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<PFFindThePrimesManager>();
			s.Run("click Redo", "wait 1");
			foreach (string n in Engine.SceneObjects().Where(go => go.transform.parent != null && go.transform.parent.name == "Parent" && go.GetComponent<OnMouseAction>() != null)
				.Select(go => go.name).Where(n => Enumerable.Range(2, int.Parse(n) - 2).All(d => int.Parse(n) % d != 0)).ToList())
				s.Run("click Parent/" + n, "wait 30");
			Assert.True(s.Until(() => Active("Life1") == null, 20f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void PositionMatchShapePassesWhenEachPieceIsDraggedOntoItsOutline()
	{
		using (Session s = new Session())
		{
			s.Login();
			PositionMatchShapeManager lesson = s.OpenLesson<PositionMatchShapeManager>();
			Assert.NotNull(lesson);
			// Piece "123_N" fills outline "123_4N"; an outline takes a piece only while its order is above 1.
			string[] progress = { "20", "40", "60", "80" };
			foreach (string digit in progress)
			{
				foreach (string piece in lesson.m_listRabbitForwad.Select(go => go.name).ToList())
					s.Run("drag " + piece + " 123_4" + piece.Substring(4, 1) + "(Clone)", "wait 0.5");
				Assert.True(s.Until(() => Progress() == digit, 10f), "progress " + Progress());
				s.Until(() => lesson.m_listRabbitForwad.Count > 0, 10f);
			}
			foreach (string piece in lesson.m_listRabbitForwad.Select(go => go.name).ToList())
				s.Run("drag " + piece + " 123_4" + piece.Substring(4, 1) + "(Clone)", "wait 0.5");
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 10f), "progress " + Progress());
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void OrderingNumberLineJourneyPassesWhenTheHundredAndTenAreZoomedOnTheirHalfTicksAndTheOneIsPicked()
	{
		using (Session s = new Session())
		{
			s.Login();
			OrderingNumberLineJourneyManager lesson = s.OpenLesson<OrderingNumberLineJourneyManager>();
			Assert.NotNull(lesson);
			// A half tick "h.5" zooms into the hundred h, then "t.5" into the ten t; a whole tick picks the one.
			string[] progress = { "14", "29", "43", "57", "71", "86" };
			foreach (string digit in progress)
			{
				int n = Field<int[]>(lesson, "m_Num")[Field<int>(lesson, "m_currentTest")];
				s.Run("click lines14(Clone)/" + n / 100 + ".5", "wait 3", "click lines14(Clone)/" + n / 10 % 10 + ".5", "wait 3", "click lines14(Clone)/" + n % 10);
				Assert.True(s.Until(() => Progress() == digit, 20f), "progress " + Progress());
				s.Run("wait 8");
			}
			int last = Field<int[]>(lesson, "m_Num")[Field<int>(lesson, "m_currentTest")];
			s.Run("click lines14(Clone)/" + last / 100 + ".5", "wait 3", "click lines14(Clone)/" + last / 10 % 10 + ".5", "wait 3", "click lines14(Clone)/" + last % 10);
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void OrderedPairsPassesWhenTheBombsCoordinatesAreTypedOnTheKeypad()
	{
		using (Session s = new Session())
		{
			s.Login();
			OrderedPairsManager lesson = s.OpenLesson<OrderedPairsManager>();
			Assert.NotNull(lesson);
			// Level 1 asks for coordinates 0 to 4, typed x first, then y, on the keys of the keypad.
			string[] progress = { "17", "33", "50", "67", "83" };
			foreach (string digit in progress)
			{
				Vector2 point = Field<Vector2[]>(lesson, "pointArr")[Field<int>(lesson, "m_currentTest")];
				s.Run("wait 2", "click OnesKeyboard(Clone)/" + point.x, "wait 0.5", "click OnesKeyboard(Clone)/" + point.y);
				Assert.True(s.Until(() => Progress() == digit, 20f), "progress " + Progress());
				s.Run("wait 8");
			}
			Vector2 last = Field<Vector2[]>(lesson, "pointArr")[Field<int>(lesson, "m_currentTest")];
			s.Run("wait 2", "click OnesKeyboard(Clone)/" + last.x, "wait 0.5", "click OnesKeyboard(Clone)/" + last.y);
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void OrderingNumberLineJourneyLevel2PassesWhenEachNumberIsGlidedToItsThousandAndZoomed()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			OrderingNumberLineJourneyManager lesson = s.OpenLesson<OrderingNumberLineJourneyManager>(level: 2);
			Assert.NotNull(lesson);
			// Level 2's line runs 0 to 1,000; each RightHand glides it a thousand on, five times at most.
			for (int test = 0; test < 7; test++)
			{
				int n = Field<int[]>(lesson, "m_Num")[test];
				for (int k = 0; k < n / 1000; k++)
					s.Run("click RightHand", "wait 2");
				s.Run("click lines14(Clone)/" + n / 100 % 10 + ".5", "wait 3", "click lines14(Clone)/" + n / 10 % 10 + ".5", "wait 3", "click lines14(Clone)/" + n % 10);
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f), "progress " + Progress() + " at " + n);
				s.Run("wait 8");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f), "progress " + Progress());
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void PetalsRegroupingLevel5PassesWhenTheRegroupedNumberIsTypedOnTheKeypad()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			PetalsRegroupingManager lesson = s.OpenLesson<PetalsRegroupingManager>(level: 5);
			Assert.NotNull(lesson);
			// Level 5 hides the target: the petals are regrouped with the arrows, then their number is typed on FigureButton's keypad.
			int h = Field<int[]>(lesson, "m_saveHundredNum")[0], t = Field<int[]>(lesson, "m_saveTenNum")[0], o = Field<int[]>(lesson, "m_saveOneNum")[0];
			for (; o >= 100; o -= 100, h++)
				s.Run("click hundredarrow", "wait 4");
			for (; o >= 10; o -= 10, t++)
				s.Run("click onearrow", "wait 3");
			for (; t >= 10; t -= 10, h++)
				s.Run("click tenarrow", "wait 3");
			foreach (char c in (h * 100 + t * 10 + o).ToString())
				s.Run("click Purple/" + c);
			s.Run("click Purple/Ok");
			Assert.True(s.Until(() => Progress() == "14", 20f), "progress " + Progress() + " at " + h + t + o);
			s.NoExceptions();
		}
	}

	[Fact]
	public void PPRPetalsRegroupingLevel3PassesWhenTheRegroupedNumberIsTypedOnTheKeypad()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			PPRPetalsRegroupingManager lesson = s.OpenLesson<PPRPetalsRegroupingManager>(level: 3);
			Assert.NotNull(lesson);
			// Level 3 hides the target: the flowers are regrouped, then the number is typed on Section3_FigureButton's keypad.
			int th = Field<int[]>(lesson, "m_saveThousandNum")[0], h = Field<int[]>(lesson, "m_saveHundredNum")[0], t = Field<int[]>(lesson, "m_saveTenNum")[0], o = Field<int[]>(lesson, "m_saveOneNum")[0];
			for (; o >= 10; o -= 10, t++)
				s.Run("click onearrow", "wait 3");
			for (; t >= 10; t -= 10, h++)
				s.Run("click tenarrow", "wait 3");
			for (; h >= 10; h -= 10, th++)
				s.Run("click thousandarrowfromhundred", "wait 3");
			foreach (char c in (th * 1000 + h * 100 + t * 10 + o).ToString())
				s.Run("click Purple/" + c);
			s.Run("click Purple/Ok");
			Assert.True(s.Until(() => Progress() == "14", 20f), "progress " + Progress());
			s.NoExceptions();
		}
	}

	// Level 3: a battery of 16 slots is a row of 10 and a row of 6, whose ticks read 10 to 16; the learner reads the
	// last tick and picks the colour group of that many cells, which passes the round.
	[Fact]
	public void BatteryCountingSecondRowTicksReadTenToTheSlotCount()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(2);
			ObjectToTwentyBatteryCountingManager lesson = s.OpenLesson<ObjectToTwentyBatteryCountingManager>(level: 3);
			var ticks = Field<System.Collections.Generic.List<GameObject>>(lesson, "m_listtext").Select(t => t.GetComponent<TextMesh>().text).ToList();
			Assert.Equal("10 11 12 13 14 15 16", string.Join(" ", ticks.Skip(11)));
			string group = new[] { "YY3", "PP3", "BB3" }.First(g => Engine.SceneObjects().Count(go => go.name.StartsWith(g)) == int.Parse(ticks.Last()));
			s.Run("click " + group + "1");
			Assert.True(s.Until(() => Progress() == "17", 30f), "progress " + Progress());
			Assert.NotNull(Active("Life1"));
			s.NoExceptions();
		}
	}

	// CountNumber writes a - b as the distance of a and b, so the draw must not give a sum whose step takes a larger
	// number from a smaller one: the row that the first pick writes is true arithmetic. Level 4's ÷ before × writes
	// its row from the numbers either side of the ÷.
	[Fact]
	public void OperationRaceWritesTheFirstStepAsTrueArithmetic()
	{
		// From seed 2 the old draw gave level 1 2 - 9 + 1, worked out as "2 - 9 = 7"; seed 11 gives level 4 6 ÷ 3 × 5 + 8.
		foreach (int[] levelAndSeed in new[] { new[] { 1, 2 }, new[] { 4, 11 } })
			using (Session s = new Session())
			{
				s.Login();
				UnityEngine.Random.InitState(levelAndSeed[1]);
				OperationRaceManager lesson = s.OpenLesson<OperationRaceManager>(level: levelAndSeed[0]);
				s.Run("click a", "wait 2");
				string[] row = Field<System.Collections.Generic.List<GameObject>>(lesson, "m_listTextH").Select(t => t.GetComponent<TextMesh>().text).ToArray();
				int a = int.Parse(row[0]), b = int.Parse(row[2]), result = int.Parse(row[4]);
				Assert.True(row[1] == "+" ? a + b == result : row[1] == "-" ? a - b == result : a == b * result, string.Join(" ", row));
				s.NoExceptions();
			}
	}

	// A target of exactly 1,000 gets the thousands label that the judges read, as any other four-digit target.
	[Fact]
	public void OrderingNumberLineJourneyLevel2PassesATargetOfExactlyOneThousand()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			OrderingNumberLineJourneyManager lesson = s.OpenLesson<OrderingNumberLineJourneyManager>(level: 2);
			int[] numbers = Field<int[]>(lesson, "m_Num");
			numbers[1] = 1000;
			for (int test = 0; test < 2; test++)
			{
				for (int k = 0; k < numbers[test] / 1000; k++)
					s.Run("click RightHand", "wait 2");
				s.Run("click lines14(Clone)/" + numbers[test] / 100 % 10 + ".5", "wait 3", "click lines14(Clone)/" + numbers[test] / 10 % 10 + ".5", "wait 3", "click lines14(Clone)/" + numbers[test] % 10);
				Assert.True(s.Until(() => Progress() == (test == 0 ? "14" : "29"), 20f), "progress " + Progress() + " at " + numbers[test]);
				s.Run("wait 8");
			}
			s.NoExceptions();
		}
	}

	// 57 petals with no group made: the tens are bundled after Ok and compared too, so a typed 7 is wrong and costs a life.
	[Fact]
	public void PVCHowManyPetalsFailsWhenOnlyTheOnesDigitIsTyped()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			PVCHowManyPetalsManager lesson = s.OpenLesson<PVCHowManyPetalsManager>(level: 2);
			Field<int[]>(lesson, "m_randomPetal")[0] = 57;
			s.Run("click Redo", "wait 2", "click Purple/7", "click Purple/Ok");
			Assert.True(s.Until(() => Active("Life1") == null, 30f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void PlaceValueConcepsHowManyPetalsFailsWhenOnlyTheOnesDigitIsTyped()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 200;
			s.Login();
			PlaceValueConcepsHowManyPetalsManager lesson = s.OpenLesson<PlaceValueConcepsHowManyPetalsManager>();
			Assert.NotNull(lesson);
			// Level 1 counts 1 to 99 petals; a count with tens is answered by its ones digit alone, with nothing bundled.
			int[] counts = Field<int[]>(lesson, "m_randomPetal");
			int round = Array.FindIndex(counts, n => n >= 10 && n % 10 != 0);
			for (int test = 0; test <= round; test++)
			{
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation") && Active("Ok") != null, 60f));
				string typed = test < round ? counts[test].ToString() : (counts[test] % 10).ToString();
				foreach (char digit in typed)
					s.Run("click Purple/" + digit);
				s.Run("click Purple/Ok");
			}
			Assert.True(s.Until(() => Active("Life1") == null, 60f), "progress " + Progress());
			Assert.Equal(round, Field<int>(lesson, "m_currentTest"));
			s.NoExceptions();
		}
	}

	[Fact]
	public void PieChartFillDataFailsWhenEveryKindIsKeptShort()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 200;
			s.Login();
			PieChartFillDataManager lesson = s.OpenLesson<PieChartFillDataManager>();
			Assert.NotNull(lesson);
			// Level 1 keeps N pictures of a kind by clicking its N-th picture, or none by the kind's button.
			string[] kinds = { "Umbrella", "Leaf", "Water", "Butterfly" };
			Func<GameObject, string> path = go => "Bg/" + go.name + "#" + (Engine.SceneObjects().Where(o => o.activeInHierarchy && o.name == go.name && o.transform.parent == go.transform.parent).ToList().IndexOf(go) + 1);
			Func<string, int, int> count = (kind, test) => Field<int[]>(lesson, "m_" + kind.ToLower() + "Num")[test];
			int round = Enumerable.Range(0, 7).First(t => kinds.Any(k => count(k, t) > 1));
			for (int test = 0; test <= round; test++)
			{
				for (int kind = 0; kind < 4; kind++)
				{
					// Rounds before are answered right; this one keeps one picture of the first kind that has more, and none of the others.
					int keep = test < round ? count(kinds[kind], test) : count(kinds[kind], test) > 1 && kinds.Take(kind).All(k => count(k, test) < 2) ? 1 : 0;
					Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && !Field<bool>(lesson, "m_duringAnimation") && Active("Bg") != null, 60f));
					s.Run("click " + path(keep == 0 ? Field<System.Collections.Generic.List<GameObject>>(lesson, "m_buttonList")[kind] : Field<System.Collections.Generic.List<GameObject>>(lesson, "m_" + kinds[kind].ToLower() + "List")[keep - 1]), "wait 1");
				}
			}
			Assert.True(s.Until(() => Active("Life1") == null, 60f), "progress " + Progress());
			Assert.Equal(round, Field<int>(lesson, "m_currentTest"));
			s.NoExceptions();
		}
	}

	// Level 1: a redo fails the round, so placing the flag on the goal of the redone round costs a life and leaves the progress at 0.
	[Fact]
	public void PatternPathRedoneRoundAnsweredRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Login();
			PatternPathManager lesson = s.OpenLesson<PatternPathManager>();
			s.Run("click Redo", "wait 1");
			System.Collections.Generic.List<GameObject> path = Field<System.Collections.Generic.List<GameObject>>(lesson, "m_path");
			s.Run("click Parent/" + path[path.Count - 1].name);
			Assert.True(s.Until(() => Active("Life1") == null, 20f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 1: a redo fails the test, so placing the flag on the goal of the redone test costs a life and leaves the progress at 0.
	[Fact]
	public void PADOPatternPathRedoneRoundAnsweredRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Login();
			PADOPatternPathManager lesson = s.OpenLesson<PADOPatternPathManager>();
			s.Run("click Redo", "wait 1");
			System.Collections.Generic.List<GameObject> path = Field<System.Collections.Generic.List<GameObject>>(lesson, "m_path");
			s.Run("click Parent/" + path[path.Count - 1].name);
			Assert.True(s.Until(() => Active("Life1") == null, 20f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// A redo before the pattern is filled counts the round as a failure, even when the pattern is then completed right.
	[Fact]
	public void PatternWalkwayWithLettersRedoneRoundCompletedRightCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 200;
			s.Login();
			PatternWalkwayWithLettersManager lesson = s.OpenLesson<PatternWalkwayWithLettersManager>();
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
			s.Run("click Redo");
			// Each pick is the panel piece named like the next gap, clicked on its slot.
			for (int i = 0; i < Field<int>(lesson, "m_clickNum") * 2; i++)
			{
				Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 10f));
				Transform piece = Field<GameObject>(lesson, "m_clickRect").transform.Find(Field<System.Collections.Generic.List<GameObject>>(lesson, "m_hideRectArray")[i].name);
				s.Run("click 3_click(Clone)/" + piece.name + "/" + piece.Cast<Transform>().First(c => c.GetComponent<BoxCollider2D>() != null).name);
			}
			Assert.True(s.Until(() => Active("Life1") == null, 30f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 2: a battery of exactly 10 slots (seed 11) and the learner takes 6 cells; the round shows the gap and costs a life.
	[Fact]
	public void ObjectToTwentyTenSlotsTooFewCellsCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(11);
			ObjectToTwentyBatteryCountingManager lesson = s.OpenLesson<ObjectToTwentyBatteryCountingManager>(level: 2);
			Assert.Equal(10, Field<System.Collections.Generic.List<int>>(lesson, "m_listcellcount")[0]);
			s.Run("wait 2", "click CC26");
			Assert.True(s.Until(() => Active("Life1") == null, 20f));
			s.NoExceptions();
		}
	}

	// Level 1: a cell clicked during the next round's 1.1 s intro is not judged, and the round then plays on.
	[Fact]
	public void PaperJiJiClickDuringTheNextRoundsIntroIsNotJudged()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 200;
			s.Login();
			PaperJiJiManager lesson = s.OpenLesson<PaperJiJiManager>();
			Assert.NotNull(lesson);
			// Level 1 moves the round's shapes onto the cell named (ups-1)(downs-1), then unblocks the grid.
			Func<int, string> right = test => "Parent/" + (Field<int[]>(lesson, "m_Num")[test] - 1) + (Field<int[]>(lesson, "m_Num1")[test] - 1);
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 5f));
			GameObject first = Field<GameObject>(lesson, "m_parent");
			s.Run("click " + right(0));
			Assert.True(s.Until(() => Field<GameObject>(lesson, "m_parent") != first, 15f));
			// A cell clicked while the next round's shapes are still moving is not judged.
			s.Run("click " + (right(1) == "Parent/33" ? "Parent/00" : "Parent/33"), "wait 4");
			Assert.NotNull(Active("Life1"));
			Assert.Equal(0, Field<int>(lesson, "m_clickNum"));
			Assert.True(s.Until(() => !Field<bool>(lesson, "m_duringAnimation"), 5f));
			s.Run("click " + right(1));
			Assert.True(s.Until(() => Progress() == "29", 15f), "progress " + Progress());
			Assert.NotNull(Active("Life1"));
			s.NoExceptions();
		}
	}
}
