using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static Session;

// Lessons T to Z played through their own screens: every answer right to a pass, two wrong to a fail.
public class LessonsTZTests
{
	// Level 4 hides the table's last product; a two-digit one is keyed tens first, then ones.
	[Fact]
	public void ZPHelicopterTableLevel4PassesWhenEachHiddenProductIsKeyedDigitByDigit()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			ZPHelicopterTableManager lesson = s.OpenLesson<ZPHelicopterTableManager>(level: 4);
			for (int test = 0; test < 4; test++)
			{
				int product = Field<int[][]>(lesson, "m_indexNum")[test][3] * Field<int[]>(lesson, "m_Num")[test];
				string keys = product < 10 ? "Parent/Section4_inputBoxX(Clone)/" : "Parent/Section4_inputBoxD(Clone)/";
				Assert.True(s.Until(() => Active(keys.Split('/')[1]) != null && !Field<bool>(lesson, "m_duringAnimation"), 20f));
				if (product >= 10) s.Run("click " + keys + product / 10, "wait 0.5");
				s.Run("click " + keys + product % 10);
				Assert.True(s.Until(() => test == 3 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 4f).ToString(), 150f), "progress " + Progress() + " at " + product);
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 150f));
			s.NoExceptions();
		}
	}

	// Level 3 sorts each angle by clicking the button that names its kind, then the angle.
	[Fact]
	public void WhichAngleLevel3PassesWhenEachAngleFollowsTheButtonOfItsKind()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			Assert.NotNull(s.OpenLesson<WhichAngleManager>(level: 3));
			string[] kinds = { "锐角", "直角", "钝角", "平角" };
			Transform board = null;
			for (int test = 0; test < 7; test++)
			{
				Transform last = board;
				Assert.True(s.Until(() => Active("Section2_lv3(Clone)") != null && Active("Section2_lv3(Clone)").transform != last, 20f));
				board = Active("Section2_lv3(Clone)").transform;
				for (int slot = 5; slot <= 7; slot++)
				{
					int angle = int.Parse(board.Find(slot.ToString()).GetChild(0).name);
					string kind = kinds[angle < 90 ? 0 : angle == 90 ? 1 : angle == 180 ? 3 : 2];
					string button = null;
					for (int k = 1; k <= 4; k++)
						if (board.Find(k + "/button/text").GetComponent<TextMesh>().text == kind) button = k.ToString();
					Assert.NotNull(button);
					s.Run("click Parent/Section2_lv3(Clone)/" + button + "/button", "wait 1.5", "click Parent/Section2_lv3(Clone)/" + slot + "/" + angle, "wait 2");
				}
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f), "progress " + Progress());
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f));
			s.NoExceptions();
		}
	}

	// Level 2 lights one region of the diagram; the tile that carries that region's shapes is named after it.
	[Fact]
	public void VennSpacePickShapeLevel2PassesWhenTheTileOfTheLitRegionIsClicked()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			Assert.NotNull(s.OpenLesson<VennSpacePickShapeManager>(level: 2));
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Active("P_g") != null, 20f));
				List<Transform> lit = new List<Transform>();
				foreach (Transform region in Active("Circle").transform)
					if (region.gameObject.activeSelf) lit.Add(region);
				s.Run("click Parent/UpBg(Clone)/P_g/" + Assert.Single(lit).name);
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f), "progress " + Progress());
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f));
			s.NoExceptions();
		}
	}

	// Level 2's diagram lights one region; the piece that shows that region's shapes is named after it.
	[Fact]
	public void VennSpaceLevel2PassesWhenThePieceOfTheLitRegionIsDraggedOntoIt()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			Assert.NotNull(s.OpenLesson<VennSpaceManager>(level: 2));
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Active("P_g") != null, 20f));
				List<Transform> lit = new List<Transform>();
				foreach (Transform region in Active("Circle").transform)
					if (region.gameObject.activeSelf) lit.Add(region);
				Transform target = Assert.Single(lit);
				s.Run("drag Parent/UpBg(Clone)/P_g/" + target.name + " @" + target.position.x + "," + target.position.y);
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f), "progress " + Progress());
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f));
			s.NoExceptions();
		}
	}

	// The number is found by zooming in on the span of each of its places, then clicking its ones tick.
	[Fact]
	public void UPVNumberLineJourneyPassesWithTheSpanOfEachDigit()
	{
		using (Session s = new Session())
		{
			s.Login();
			UPVNumberLineJourneyManager lesson = s.OpenLesson<UPVNumberLineJourneyManager>();
			s.Run("wait 2");
			for (int test = 0; test < 7; test++)
			{
				string digits = Field<int[]>(lesson, "m_Num")[test].ToString();
				for (int i = 0; i < digits.Length - 1; i++) s.Run("click lines14(Clone)/" + digits[i] + ".5", "wait 3");
				s.Run("click lines14(Clone)/" + digits[digits.Length - 1], "wait 14");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// A life is crossed out when its ImageRotate starts spinning it away.
	static ImageRotate Life(string name) { return Session.Active(name).GetComponent<ImageRotate>(); }
	static bool Crossed(ImageRotate life) { return Field<bool>(life, "m_enabled"); }

	[Fact]
	public void ThePercentageSaidMethodWithEveryCardRightPasses()
	{
		using (Session s = new Session())
		{
			s.Login();
			ThePercentageSaidMethodManager lesson = s.OpenLesson<ThePercentageSaidMethodManager>();
			s.Run("wait 1");   // the screen comes in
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
			s.OpenLesson<TakeTheOppositeSideManager>();
			s.Run("wait 1");   // the screen comes in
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

	[Fact]
	public void VerticalMultiplicationLevel3OpensWhereTheTilesLeaveNoRoom()
	{
		using (Session s = new Session())
		{
			s.Login();
			int unit = s.Server.Data.Units.FindIndex(u => u.Sections.Exists(x => x.Name == "VerticalMultiplicationManager"));
			int section = s.Server.Data.Units[unit].Sections.FindIndex(x => x.Name == "VerticalMultiplicationManager");
			// From this draw on, the tile scatter of a test places tiles that leave no room for the tenth.
			UnityEngine.Random.InitState(1739);
			Task<VerticalMultiplicationManager> open = Task.Run(() => s.OpenLesson<VerticalMultiplicationManager>(unit, section, 3));
			Assert.True(open.Wait(TimeSpan.FromSeconds(30)), "the level hangs while it opens");
			// Every test still scatters its ten tiles at least 1.5 apart.
			foreach (Vector3[] tiles in Field<Vector3[][]>(open.Result, "m_buttonPos"))
				for (int j = 0; j < 10; j++)
					for (int k = 0; k < j; k++)
						Assert.True(Vector3.Distance(tiles[j], tiles[k]) >= 1.5f);
			Assert.NotNull(Active("0"));
			s.NoExceptions();
		}
	}

	[Fact]
	public void WeightCardsDraggedOntoTheirUnitsPass()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<WeightUnitOfKnowledgeManager>();
			// Level 1 has one card on the left; right card 0 bears its weight. The check's circle is small
			// enough (shape) that the texts need no scaling up.
			Task play = Task.Run(() => { for (int test = 0; test < 5; test++) s.Run("drag Parent/LeftSelect/0 Parent/RightSelect/0", "wait 8"); });
			Assert.True(play.Wait(TimeSpan.FromSeconds(60)), "the check hangs");
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void DistributivePropertyBlanksFilledByDraggedCardsPass()
	{
		using (Session s = new Session())
		{
			s.Login();
			ThreeDigitsMultipliedDistributivePropertyManager lesson = s.OpenLesson<ThreeDigitsMultipliedDistributivePropertyManager>();
			s.Run("wait 2");   // the screen comes in
			ImageRotate life1 = Life("Life1"), life2 = Life("Life2");
			for (int test = 0; test < 7; test++)
			{
				int a = Field<int[]>(lesson, "m_FristNumbers")[test], b = Field<int[]>(lesson, "m_SecondNumbers")[test];
				// Form 0 reads A × (tens + units), form 1 (tens + units) × A.
				int[] parts = Field<int[]>(lesson, "m_FormTypes")[test] == 0 ? new[] { a, b / 10 * 10, b % 10 } : new[] { b / 10 * 10, b % 10, a };
				// The test's cards are laid out once the walk to it ends.
				Assert.True(s.Until(() => Field<int>(lesson, "m_currentTest") == test && Field<System.Collections.Generic.List<GameObject>>(lesson, "m_SelectButtonIst").TrueForAll(c => c != null && c.activeInHierarchy), 20));
				var slots = Field<System.Collections.Generic.List<GameObject>>(lesson, "m_UnknownTargetIst");
				var cards = Field<System.Collections.Generic.List<GameObject>>(lesson, "m_SelectButtonIst");
				foreach (int k in Field<System.Collections.Generic.List<int>[]>(lesson, "m_UnknowIndex")[test])
				{
					int card = cards.FindIndex(c => c.transform.Find("Text").GetComponent<TextMesh>().text == parts[k].ToString());
					// The blank as show lists it: its name, and the how-many-th of that name among the slots.
					int n = 1;
					for (int j = 0; j < k; j++) if (slots[j].activeInHierarchy && slots[j].name == slots[k].name) n++;
					s.Run("drag SelectButtonGroup/" + card + " PanelTargetGroup/" + slots[k].name + "#" + n, "wait 2");
				}
				s.Run("wait 1", "click ConfirmButton", "wait 8");
				Assert.Equal(Mathf.RoundToInt((test + 1) * 100f / 7f).ToString(), Progress());
				Assert.False(Crossed(life1) || Crossed(life2));
			}
			s.Run("wait 5");
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	[Fact]
	public void QuadRangleOfLifeWithEveryQuadrilateralPickedPasses()
	{
		using (Session s = new Session())
		{
			s.Login();
			TheQuadRangleOfLifeManager lesson = s.OpenLesson<TheQuadRangleOfLifeManager>();
			s.Run("wait 2");   // the screen comes in
			ImageRotate life1 = Life("Life1"), life2 = Life("Life2");
			int tests = Field<int>(lesson, "m_maxTest");
			for (int test = 0; test < tests; test++)
			{
				// The shapes whose label reads 四边形 are the right ones; all of them are picked.
				for (int k = 1; k <= Field<int[]>(lesson, "m_RightCounts")[test]; k++) s.Run("click TargetGroup/四边形#" + k, "wait 4");
				s.Run("wait 6");
				if (test < tests - 1) Assert.Equal(Mathf.RoundToInt((test + 1) * 100f / tests).ToString(), Progress());   // the last ends the level
				Assert.False(Crossed(life1) || Crossed(life2));
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// Level 2's line is nine rulers of six ticks (ruler k from 5k to 5k+5); the tick named after the number is clicked.
	[Fact]
	public void UsingTheNumberLineJourneyLevel2PassesWhenEachNumberIsClickedOnItsRuler()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UsingTheNumberLineNumberLineJourneyManager lesson = s.OpenLesson<UsingTheNumberLineNumberLineJourneyManager>(level: 2);
			s.Run("wait 2");
			for (int test = 0; test < 7; test++)
			{
				int n = Field<int[]>(lesson, "numArr")[test];
				s.Run("click NumberRuler" + n / 5 + "/" + n + "/Enter", "wait 5");
				if (test < 6) Assert.Equal(Mathf.RoundToInt((test + 1) * 100f / 7f).ToString(), Progress());
				s.Run("wait 7");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 4 offers two nets of the cut cylinder; only the net named C is right.
	[Fact]
	public void UnderstandingOfCylinderLevel4PassesWhenTheNetNamedCIsPicked()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<UnderstandingOfCylinderManager>(level: 4);
			s.Run("wait 2");
			for (int test = 0; test < 7; test++)
			{
				s.Run("click ChoiceBorder0/" + Session.Active("C").transform.parent.name, "wait 10");
				if (test < 6) Assert.Equal(Mathf.RoundToInt((test + 1) * 100f / 7f).ToString(), Progress());
				s.Run("wait 6");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Level 2 drops the cut-out into a hollow of the cylinder; the right hollow shares its sprite.
	[Fact]
	public void UnderstandingOfCylinderLevel2PassesWhenTheCutOutFallsInItsHollow()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<UnderstandingOfCylinderManager>(level: 2);
			s.Run("wait 2");
			for (int test = 0; test < 7; test++)
			{
				s.Run("click Cylinder/" + Session.Active("Blue").transform.parent.name, "wait 5");
				if (test < 6) Assert.Equal(Mathf.RoundToInt((test + 1) * 100f / 7f).ToString(), Progress());
				s.Run("wait 6");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			s.NoExceptions();
		}
	}

	// Each robot is paid with a piece of its price that stands in the row's four slots; once those
	// are paid the row slides on to the price's other pieces.
	[Fact]
	public void TollBridgeMultipleChoicePassesWithThePiecesOfThePriceInView()
	{
		using (Session s = new Session())
		{
			s.Login();
			TollBridgeMultipleChoiceManager lesson = s.OpenLesson<TollBridgeMultipleChoiceManager>();
			s.Run("wait 2");
			for (int test = 0; test < 5; test++)
			{
				for (int robot = 0; robot < 4; robot++)
				{
					GameObject piece = Field<System.Collections.Generic.List<GameObject>>(lesson, "m_listMoney4").Find(p => p.transform.position.y == 2 && Mathf.Abs(p.transform.position.x) < 6.5f);
					s.Run("click " + piece.name + "/s", "wait 3");
				}
				s.Run("wait 10");
			}
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// a : b = af : bf; the upper right number carried onto the lower left makes a : b·af against 1 : bf, equal ratios.
	[Fact]
	public void WhatIsTheBasicNatureOfTheRadioCrossedNumbersPass()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<WhatIsTheBasicNatureOfTheRadioManager>();
			s.Run("wait 2");
			ImageRotate life1 = Life("Life1"), life2 = Life("Life2");
			for (int test = 0; test < 7; test++)
			{
				s.Run("drag Choice/RightUp Choice/LeftDown", "wait 6");
				if (test < 6) Assert.Equal(Mathf.RoundToInt((test + 1) * 100f / 7f).ToString(), Progress());
				Assert.False(Crossed(life1) || Crossed(life2));
			}
			s.Run("wait 3");
			Assert.True(GameController.Instance.currentLevelSuccess);
			Assert.Equal(1f, GameController.Instance.currentLevelPercentage);
			s.NoExceptions();
		}
	}

	// The right edge is R when m_directionIndex is 0 or 2, else L, whichever way the rabbit is turned (0, 90, 180 or 270 degrees).
	[Fact]
	public void TreasureHuntWithBoxesPassesWithTheRabbitTurned()
	{
		using (Session s = new Session())
		{
			s.Login();
			TreasureHuntWithBoxesManager lesson = s.OpenLesson<TreasureHuntWithBoxesManager>();
			Assert.Contains(Field<List<float>>(lesson, "m_listRabbitRotate"), angle => angle != 0f);
			for (int test = 1; test <= 4; test++)
			{
				int a = Field<int>(lesson, "m_directionIndex");
				s.Run("wait 2", "click 5(Clone)/" + (a == 0 || a == 2 ? "R" : "L"), "wait 8");
				if (test < 4) Assert.Equal(Mathf.RoundToInt(test * 100f / 4f).ToString(), Progress());
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 30f));
			s.NoExceptions();
		}
	}

	// Level 2: the hand hidden behind its "?" tip is named by the button of the same name; the clock's
	// hands take no click, so a click reaches the button.
	[Fact]
	public void TimeToTheMinuteHoursAndMinutesLevel2PassesWithTheHiddenHandsButton()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			int unit = s.Server.Data.Units.FindIndex(u => u.Name == "UnitT6");
			var lesson = s.OpenLesson<TimeToTheMinuteHoursAndMinutesManager>(unit, s.Server.Data.Units[unit].Sections.FindIndex(x => x.Name == "TimeToTheMinuteHoursAndMinutesManager"), 2);
			s.Run("wait 5");   // the hands' tips are shown in turn
			for (int test = 0; test < 7; test++)
			{
				string hand = Field<object>(lesson, "pointer").ToString();
				s.Run("click Rect/" + (hand == "H" ? "hours" : hand == "M" ? "minutes" : "seconds"), "wait 10");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 10f));
			s.NoExceptions();
		}
	}

	static T OpenLevel<T>(Session s, int level) where T : SectionManager
	{
		s.Server.Data.Users[0].ActiveUnit = 99;
		s.Login();
		return s.OpenLesson<T>(level);
	}

	// Level 2: the three fractions go into Right/Num0-2 of Section3_Expression0 in order; its candidate copy swaps the
	// two slots whose Bg the art shows.
	[Fact]
	public void TheSimpleAlgorithmForFractionalMultiplicationLevel2PassesWithTheFractionsInTheirSlots()
	{
		using (Session s = new Session())
		{
			var lesson = OpenLevel<TheSimpleAlgorithmForFractionalMultiplicationManager>(s, 2);
			s.Run("wait 2");
			for (int test = 0; test < 7; test++)
			{
				Transform right = Field<GameObject>(lesson, "m_expressionlv2").transform.Find("Right");
				List<GameObject> choices = Field<List<GameObject>>(lesson, "m_choiceList");
				for (int slot = 0; slot < 3; slot++)
				{
					Transform num = right.Find("Num" + slot);
					GameObject choice = choices.Find(c => c.activeSelf && c.transform.Find("Num/0").GetComponent<TextMesh>().text == num.Find("0").GetComponent<TextMesh>().text && c.transform.Find("Num/2").GetComponent<TextMesh>().text == num.Find("2").GetComponent<TextMesh>().text);
					s.Run("click Choice/" + choice.name, "wait 1.5");
				}
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 15f), "progress " + Progress());
				s.Run("wait 6");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 10f));
			s.NoExceptions();
		}
	}

	// Level 2: the slots come filled (hidden) with P, Q and S of P × S + Q × S; the check also takes the sum's two
	// fractions swapped, (Q + P) × S, but (P + S) × Q costs a life.
	[Fact]
	public void TheSimpleAlgorithmForFractionalMultiplicationLevel2TakesTheSumsTwoFractionsInEitherOrder()
	{
		using (Session s = new Session())
		{
			var lesson = OpenLevel<TheSimpleAlgorithmForFractionalMultiplicationManager>(s, 2);
			s.Run("wait 2");
			ImageRotate life1 = Life("Life1");
			void Fill(params int[] slots)
			{
				Transform right = Field<GameObject>(lesson, "m_expressionlv2").transform.Find("Right");
				string Text(Transform t, string digit) { return t.Find(digit).GetComponent<TextMesh>().text; }
				foreach (string fraction in Array.ConvertAll(slots, slot => Text(right, "Num" + slot + "/0") + "/" + Text(right, "Num" + slot + "/2")))
				{
					GameObject choice = Field<List<GameObject>>(lesson, "m_choiceList").Find(c => c.activeSelf && Text(c.transform, "Num/0") + "/" + Text(c.transform, "Num/2") == fraction);
					s.Run("click Choice/" + choice.name, "wait 1.5");
				}
				s.Run("wait 8");
			}
			Fill(0, 2, 1);
			Assert.True(Crossed(life1));
			Assert.Equal("0", Progress());
			s.Run("wait 6");
			Fill(1, 0, 2);
			Assert.Equal("14", Progress());
			s.NoExceptions();
		}
	}

	// Level 4: the slot to fill is the Right/Num of the active layout of Section3_Expression2 whose text is "1"; the
	// choice "1" fills it.
	[Fact]
	public void TheSimpleAlgorithmForFractionalMultiplicationLevel4PassesWithTheOneInItsSlot()
	{
		using (Session s = new Session())
		{
			OpenLevel<TheSimpleAlgorithmForFractionalMultiplicationManager>(s, 4);
			s.Run("wait 2");
			for (int test = 0; test < 7; test++)
				s.Run("click Choice/2", "wait 8");
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 10f));
			s.NoExceptions();
		}
	}

	// Level 2: each subtraction column is answered on its Flower button, the difference of its two digits.
	[Fact]
	public void UPVTASPetalsLevel2PassesWithTheDifferenceOfEachColumn()
	{
		using (Session s = new Session())
		{
			var lesson = OpenLevel<UPVTASPetalsAdditionAndSubtractionWithNumbersManager>(s, 2);
			s.Run("wait 3");
			for (int test = 0; test < 7; test++)
			{
				int current = Field<int>(lesson, "m_currentTest");
				foreach (string column in new[] { "One", "Ten", "Hundred" })
				{
					int n = Field<int[]>(lesson, "m_addend" + column)[current] - Field<int[]>(lesson, "m_augend" + column)[current];
					s.Run("click Sub" + column + "(Clone)/" + (n == 0 ? "Zero" : "Flower/" + n), "wait 8");   // the petals fall, the next column opens
				}
				Assert.True(s.Until(() => test == 6 || Field<int>(lesson, "m_currentTest") == current + 1, 30f), "test " + test);
				s.Run("wait 5");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f));
			s.NoExceptions();
		}
	}

	// Level 2: the two numbers are read off the question's outline numerals; the birds up to the first, then up to the sum.
	[Fact]
	public void UWTenBirdExpressionsAdditionLevel2PassesWithTheNumbersReadOffTheQuestion()
	{
		using (Session s = new Session())
		{
			OpenLevel<UWTenBirdExpressionsAdditionManager>(s, 2);
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Active("FristNumber") != null, 10f));
				int first = int.Parse(Active("FristNumber").GetComponent<TextMesh>().text);
				s.Run("click BirdTargetGroup/" + (first - 1));
				Assert.True(s.Until(() => Active("SecondNumber") != null, 10f));
				int second = int.Parse(Active("SecondNumber").GetComponent<TextMesh>().text);
				s.Run("click BirdTargetGroup/" + (first + second - 1));
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 30f), "progress " + Progress());
				s.Run("wait 4");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f));
			s.NoExceptions();
		}
	}

	// Level 5: a number below 100,000 is found in the first span of the 0 to 1,000,000 line, then digit by digit.
	[Fact]
	public void UPVNumberLineJourneyLevel5FindsANumberBelowAHundredThousand()
	{
		using (Session s = new Session())
		{
			var lesson = OpenLevel<UPVNumberLineJourneyManager>(s, 5);
			s.Run("wait 2");
			int[] numbers = Field<int[]>(lesson, "m_Num");
			numbers[1] = 34920;
			for (int test = 0; test < 2; test++)
			{
				string digits = numbers[test].ToString("000000");
				for (int i = 0; i < 5; i++) s.Run("click lines14(Clone)/" + digits[i] + ".5", "wait 3");
				s.Run("click lines14(Clone)/" + digits[5]);
				Assert.True(s.Until(() => Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 20f), "progress " + Progress() + " at " + numbers[test]);
				s.Run("wait 8");
			}
			s.NoExceptions();
		}
	}

	// Level 2: the numbers are read off the outline numerals; the birds up to the first, then back to the difference
	// (or on to the sum).
	[Fact]
	public void UWTenBirdExpressionsSubtractionLevel2PassesWithTheNumbersReadOffTheQuestion()
	{
		using (Session s = new Session())
		{
			OpenLevel<UWTenBirdExpressionsSubtractionManager>(s, 2);
			for (int test = 0; test < 7; test++)
			{
				Assert.True(s.Until(() => Active("FristNumber") != null, 10f));
				int first = int.Parse(Active("FristNumber").GetComponent<TextMesh>().text);
				s.Run("click BirdTargetGroup/" + (first - 1));
				Assert.True(s.Until(() => Active("SecondNumber") != null, 10f));
				int second = int.Parse(Active("SecondNumber").GetComponent<TextMesh>().text);
				s.Run("click BirdTargetGroup/" + (Active("Sub") != null ? first - second : first + second - 1));
				Assert.True(s.Until(() => test == 6 || Progress() == Mathf.RoundToInt(100f * (test + 1) / 7f).ToString(), 30f), "progress " + Progress());
				s.Run("wait 4");
			}
			Assert.True(s.Until(() => GameController.Instance.currentLevelSuccess, 20f));
			s.NoExceptions();
		}
	}

	// Level 1 makes both rabbit poses at one spot and turns off the renderer of the one the round doesn't ask for:
	// `show` lists only the drawn pose, and a rabbit facing forward is answered on the right board.
	[Fact]
	public void UprightJiJiShowsOnlyTheRabbitPoseThatIsDrawn()
	{
		using (Session s = new Session())
		{
			OpenLevel<UprightJiJiManager>(s, 1);
			s.Run("wait 1", "show");
			Assert.True(s.Logged("RibbitForward1(Clone) @0.94,-2.8"));
			Assert.False(s.Logged("RibbitBack1(Clone)"));
			s.Run("click RightBoard(Clone)");
			Assert.True(s.Until(() => Progress() == "14", 30f));
			s.NoExceptions();
		}
	}

	// Level 3: the equation row stands within the screen (x -8 to 8, where a dragged card is carried),
	// and its three blanks filled by drags pass the test.
	[Fact]
	public void DistributivePropertyLevel3RowFitsTheScreenAndItsBlanksFilledByDragsPass()
	{
		using (Session s = new Session())
		{
			s.Login();
			ThreeDigitsMultipliedDistributivePropertyManager lesson = s.OpenLesson<ThreeDigitsMultipliedDistributivePropertyManager>(level: 3);
			s.Run("wait 2");   // the screen comes in
			foreach (GameObject item in Field<List<GameObject>>(lesson, "m_EquationArrangeIst"))
			{
				Bounds drawn = item.GetComponent<Renderer>().bounds;
				Assert.True(drawn.min.x > -8f && drawn.max.x < 8f, item.name + " from " + drawn.min.x + " to " + drawn.max.x);
			}
			int a = Field<int[]>(lesson, "m_FristNumbers")[0], b = Field<int[]>(lesson, "m_SecondNumbers")[0];
			int[] parts = Field<int[]>(lesson, "m_FormTypes")[0] == 0 ? new[] { a, b / 10 * 10, b % 10 } : new[] { b / 10 * 10, b % 10, a };
			List<GameObject> slots = Field<List<GameObject>>(lesson, "m_UnknownTargetIst"), cards = Field<List<GameObject>>(lesson, "m_SelectButtonIst");
			for (int k = 0; k < 3; k++)
			{
				int card = cards.FindIndex(c => c.transform.Find("Text").GetComponent<TextMesh>().text == parts[k].ToString());
				int n = 1;
				for (int j = 0; j < k; j++) if (slots[j].name == slots[k].name) n++;
				s.Run("drag SelectButtonGroup/" + card + " PanelTargetGroup/" + slots[k].name + "#" + n, "wait 2");
			}
			s.Run("wait 1", "click ConfirmButton", "wait 8");
			Assert.Equal("14", Progress());
			s.NoExceptions();
		}
	}

	// Level 1's picture is made of balls whose own renderer is off: `show` prints each ball's drawn child at its place,
	// five of one kind in a row beside a block of the other three wide and two high, so 5 + (3 × 2) is bracketed.
	[Fact]
	public void WhichParenthesesLevel1ShowsTheBallsOfThePictureByPlace()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			// From this draw on, the first test is 5 + 3 × 2 with the product first.
			UnityEngine.Random.InitState(2);
			s.OpenLesson<WhichParenthesesManager>();
			s.Run("show");
			Assert.True(s.Logged("Qiu/Section5_qiu1(Clone)/qiu @1.5,2.5"));
			Assert.True(s.Logged("Qiu/Section5_qiu1(Clone)/qiu#5 @3.9,2.5"));
			Assert.True(s.Logged("Qiu/Section5_qiu(Clone)/qiu @4.5,2.5"));
			Assert.True(s.Logged("Qiu/Section5_qiu(Clone)/qiu#6 @5.7,1.9"));
			s.Run("click Section5_button(Clone)/R", "wait 1", "click Section5_button(Clone)/ok");
			Assert.True(s.Until(() => Progress() == "14", 30f));
			s.NoExceptions();
		}
	}

	// A miss: the penguin turns over and falls onto the left beacon laid below the scene; it costs a life,
	// the same round comes back, and balanced it passes.
	[Fact]
	public void TugBoatMissFallsOntoTheBeaconCostsALifeAndTheSameRoundComesBack()
	{
		using (Session s = new Session())
		{
			TugBoatManager lesson = OpenLevel<TugBoatManager>(s, 1);
			int left = Field<int[]>(lesson, "m_randomLeftNum")[0], right = Field<int[]>(lesson, "m_randomRightNum")[0];
			GameObject penguin = Field<GameObject>(lesson, "m_penguin");
			s.Run("click Penguin/Button");
			Assert.True(s.Until(() => Field<GameObject>(lesson, "m_penguin") != penguin, 10f));
			Assert.Null(Active("Life1"));
			for (; left > right; left--, right++)
				s.Run("click BoatLeftParent/" + (left - 1), "wait 1.5");
			for (; right > left; right--, left++)
				s.Run("click BoatRightParent/" + (right - 1), "wait 1.5");
			s.Run("click Penguin/Button");
			Assert.True(s.Until(() => Progress() == "14", 20f));
			s.NoExceptions();
		}
	}

	// Level 3: a top decimal carried onto the other top decimal leaves their product there, as on levels 1-2.
	[Fact]
	public void WhatIsTheBasicNatureOfTheRadioLILevel3TopOntoTopShowsTheProduct()
	{
		using (Session s = new Session())
		{
			s.Login();
			UnityEngine.Random.InitState(77);
			var lesson = s.OpenLesson<WhatIsTheBasicNatureOfTheRadioLIManager>(level: 3);
			s.Run("wait 2");
			Transform choice = Field<GameObject>(lesson, "m_expression").transform.Find("Choice");
			decimal left = decimal.Parse(choice.Find("LeftUp/Num").GetComponent<TextMesh>().text), right = decimal.Parse(choice.Find("RightUp/Num").GetComponent<TextMesh>().text);
			s.Run("drag Choice/LeftUp Choice/RightUp", "wait 3");
			Assert.Equal((left * right).ToString("0.###"), choice.Find("RightUp/Num").GetComponent<TextMesh>().text);
			s.NoExceptions();
		}
	}

	// Level 2: "N 点少十五分" is a quarter to N, so hands set at N:45 are an hour late: the test fails and
	// costs a life.
	[Fact]
	public void TellingTimeWithWordsLevel2QuarterToSetAtTheSpokenHourFails()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(1);
			var lesson = s.OpenLesson<TellingTimeWithWordsManager>(level: 2);
			Assert.Equal("till", ((Array)Field<object>(lesson, "pointer")).GetValue(0).ToString());
			int hour = Field<int[]>(lesson, "hour")[0];
			s.Run("click Colliderboxs(Clone)/" + (hour % 12 + 1), "wait 0.5", "click Colliderboxs(Clone)/10");
			Assert.True(s.Until(() => Active("Life1") == null, 10f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// A second digit pressed before the first one is shown is ignored, so the answer is not committed with a
	// units digit never keyed: the digit pad stays open.
	[Fact]
	public void TheThermometerSecondDigitPressedAtOnceDoesNotCommitTheAnswer()
	{
		using (Session s = new Session())
		{
			OpenLevel<TheThermometerManager>(s, 1);
			s.Run("wait 2", "click SignButtonManager/Plus", "wait 2", "click ButtonManager/1", "click ButtonManager/2", "wait 3");
			Assert.NotNull(Active("SelectButton"));
			s.NoExceptions();
		}
	}

	// Level 3: the top right fraction carried onto the bottom right one leaves 1 on top, and the bottom left one carried
	// onto it makes 1x a/b there; the check fails that test, where it ran past the end of the three pieces and hung.
	[Fact]
	public void ToSolveTheProportionLevel3OneTimesAFractionIsCheckedAsWrong()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<ToSolveTheProportionManager>(level: 3);
			ImageRotate life1 = Life("Life1");
			s.Run("drag Expression/Choice/RightUp Expression/Choice/RightDown", "wait 2.5", "drag Expression/Choice/LeftDown Expression/Choice/RightUp", "wait 2.5", "click BuildBg/Button");
			Assert.True(s.Until(() => Crossed(life1), 20f));
			s.NoExceptions();
		}
	}

	// A wrong edge costs one life, though the pointer then passes over the box during the flash.
	[Fact]
	public void TreasureHuntWithBoxesWrongEdgeCostsOneLife()
	{
		using (Session s = new Session())
		{
			s.Login();
			s.OpenLesson<TreasureHuntWithBoxesManager>();
			ImageRotate life1 = Life("Life1"), life2 = Life("Life2");
			s.Run("wait 2", "click 5(Clone)/T", "hover box2(Clone)", "wait 10");
			Assert.True(Crossed(life1));
			Assert.False(Crossed(life2));
			s.NoExceptions();
		}
	}

	// Level 2: the two rows never start with equal totals, so the penguin tapped before any boat moves
	// fails the round.
	[Fact]
	public void TugBoatLevel2PenguinTappedAtOnceFails()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(1);
			s.OpenLesson<TugBoatManager>(level: 2);
			s.Run("click Penguin/Button");
			Assert.True(s.Until(() => Active("Life1") == null, 10f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// Level 2: a page turned in one test is not carried into the next, which starts on the first page again.
	[Fact]
	public void UsingTheNumberLineJourneyLevel2NextTestStartsOnTheFirstPage()
	{
		using (Session s = new Session())
		{
			var lesson = OpenLevel<UsingTheNumberLineNumberLineJourneyManager>(s, 2);
			s.Run("wait 2", "click PageDown", "wait 2");
			int n = Field<int[]>(lesson, "numArr")[0];
			s.Run("click NumberRuler" + n / 5 + "/" + n + "/Enter", "wait 5");
			Assert.Equal("14", Progress());
			s.Run("wait 7");
			Assert.Equal(0f, Field<GameObject>(lesson, "_bgAndGo").transform.Find("Parent").localPosition.x);
			Assert.Null(Active("PageUp"));
			s.NoExceptions();
		}
	}

	// Level 3: once the two tens rows are typed they merge into one row, the tens times the whole other number; where
	// that row has a digit more than the tens times its tens (40 × 28 = 1120 against 800), its new leading digit shows,
	// where its text stayed off.
	[Fact]
	public void VerticalMultiplicationLevel3TheMergedTensRowShowsItsNewLeadingDigit()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			UnityEngine.Random.InitState(32);   // from this seed level 3 opens with 49 × 28
			var lesson = s.OpenLesson<VerticalMultiplicationManager>(level: 3);
			int a = Field<int[]>(lesson, "m_Num")[0], b = Field<int[]>(lesson, "m_Num1")[0];
			s.Run("wait 3");
			foreach (int row in new[] { a % 10 * (b % 10), a % 10 * (b / 10 * 10), a / 10 * 10 * (b % 10), a / 10 * 10 * (b / 10 * 10) })
				foreach (char digit in row.ToString()) s.Run("click button/" + digit, "wait 2.2");
			string merged = (a / 10 * 10 * b).ToString();
			Transform lead = Field<GameObject>(lesson, "m_kuang").transform.Find("3_" + (merged.Length - 1) + "/text");
			Assert.True(s.Until(() => lead.GetComponent<TextMesh>().text == merged.Substring(0, 1), 10f));
			Assert.True(lead.gameObject.activeInHierarchy);
			s.NoExceptions();
		}
	}

	// Level 2: after a pair is drawn, a click on the next left card without a drag draws nothing; the pair drawn after it
	// passes the test, where the click was paired with the right card already taken and cost a life.
	[Fact]
	public void WeightUnitOfKnowledgeLevel2ClickWithoutADragAfterAPairPairsNothing()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<WeightUnitOfKnowledgeManager>(level: 2);
			s.Run("drag Parent/LeftSelect/0 Parent/RightSelect/0", "click Parent/LeftSelect/1", "drag Parent/LeftSelect/1 Parent/RightSelect/1");
			Assert.True(s.Until(() => Progress() == "20", 30f), "progress " + Progress());
			Assert.False(Crossed(Life("Life1")));
			s.NoExceptions();
		}
	}

	// Level 3: a : b/c = af : bf/c; the top left number carried onto the top right one makes 1 : b/c against a·af : bf/c,
	// unequal ratios, and costs a life, where both bottoms were read as 0 and the drag passed.
	[Fact]
	public void WhatIsTheBasicNatureOfTheRadioLevel3TopOntoTopCostsALife()
	{
		using (Session s = new Session())
		{
			s.Server.Data.Users[0].ActiveUnit = 99;
			s.Login();
			s.OpenLesson<WhatIsTheBasicNatureOfTheRadioManager>(level: 3);
			ImageRotate life1 = Life("Life1");
			s.Run("wait 2", "drag Choice/LeftUp Choice/RightUp");
			Assert.True(s.Until(() => Crossed(life1), 20f), "progress " + Progress());
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	// A redo books the test as failed, so the redone test answered right still costs a life and no progress.
	[Fact]
	public void TellingTimeRedoneTestAnsweredRightCostsALife()
	{
		using (Session s = new Session())
		{
			TellingTimeManager lesson = OpenLevel<TellingTimeManager>(s, 1);
			int hour = Field<int[]>(lesson, "hour")[0];
			s.Run("click Redo", "wait 1", "click parent/" + hour, "wait 0.5", "click parent/0");
			Assert.True(s.Until(() => Active("Life1") == null, 10f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void TimeOnALineRedoneTestAnsweredRightCostsALife()
	{
		using (Session s = new Session())
		{
			TimeOnALineManager lesson = OpenLevel<TimeOnALineManager>(s, 1);
			int hour = Field<int[]>(lesson, "m_hour")[0], minute = Field<int[]>(lesson, "m_minute")[0];
			// The time buttons are named as the times they show, e.g. "4:00".
			s.Run("click Redo", "wait 1", "click parent/" + hour + ":" + minute.ToString("00"));
			Assert.True(s.Until(() => Active("Life1") == null, 10f));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}

	[Fact]
	public void ThreeDigitsMultipliedByOneDigitRedoneTestAnsweredRightCostsALife()
	{
		using (Session s = new Session())
		{
			ThreeDigitsMultipliedByOneDigitManager lesson = OpenLevel<ThreeDigitsMultipliedByOneDigitManager>(s, 1);
			// The board slides in for 1.5 s, and no click counts before it is in place.
			s.Run("wait 2", "click Redo");
			// The digit buttons are named as their digits, and each cell holds its right digit in its hidden text.
			while (true)
			{
				Assert.True(s.Until(() => Active("Life1") == null || !Field<bool>(lesson, "m_duringAnimation"), 30f));
				if (Active("Life1") == null || Field<int>(lesson, "m_currentTest") > 0) break;
				GameObject cell = Field<List<GameObject>>(lesson, "m_inputButton")[Field<int>(lesson, "m_clickNum")];
				s.Run("click button/" + cell.transform.Find("text").GetComponent<TextMesh>().text);
			}
			Assert.Null(Active("Life1"));
			Assert.Equal("0", Progress());
			s.NoExceptions();
		}
	}
}
