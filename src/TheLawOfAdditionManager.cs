/*
 * Runs an arithmetic exercise of m_maxTest tests. In each test the player picks two of four number
 * cards to fill the empty slots of an on-screen expression, and the answer is then checked by
 * sliding an expected-answer copy over it. Start loads prefabs from the base class's asset bundle,
 * gives their text a shared font, pre-rolls every test's numbers and card positions, and builds
 * the first test. MouseActions turns clicks or taps into card picks and starts the MoveNum
 * coroutine, which fills the first slot, waits for a second pick, then compares both slots against
 * a cloned expression and calls Finish. The fields m_index, m_duringAnimation and m_controlRedo
 * are shared by MouseActions, MoveNum and NewTest and gate which input is accepted, while a preset
 * derived from the level decides the expression layout and slot names every method uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Uses members inherited from SectionManager: p_assetBundle, p_player, the common buttons,
/// p_blocked, p_beaconMiddle and the success and failure status updates.
/// </summary>
public class TheLawOfAdditionManager : SectionManager
{
		/// <summary>
		/// Instance of the description prefab, created only for levels 0 and 1; NewTest destroys it
		/// and BuildSectionUI recreates it.
		/// </summary>
		private GameObject m_description;
		/// <summary>
		/// Instance of one preset child of the expression prefab; its "Num/k" and "Sign/k" children
		/// are the slots that picks fill and that the checks read back.
		/// </summary>
		private GameObject m_expression;
		/// <summary>
		/// Instance of the choice prefab; its children "0".."3" are the four cards.
		/// </summary>
		private GameObject m_choice;
		/// <summary>
		/// Holds the cards in name order, so index i in MouseActions and MoveNum is always the
		/// child named i, whatever its shuffled position.
		/// </summary>
		private List <GameObject> m_choiceList = new List<GameObject> ();
		private GameObject m_arrow;
		/// <summary>
		/// Clone of m_expression that holds the expected answer; in preset 1 it ends up pointing at
		/// whichever of the two clones is compared.
		/// </summary>
		private GameObject m_tempExpression;
		/// <summary>
		/// Only preset 1 fills this, with its two clones; NewTest destroys every entry through it.
		/// </summary>
		private List <GameObject> m_tempExpressionList = new List<GameObject> ();

		/// <summary>
		/// Filled by LoadAssetBundle; the GameObject ones are prefab assets, so LoadFont's edits
		/// reach every later instance.
		/// </summary>
		private Sprite m_BGPrefab = null;
		private GameObject m_descriptionPrefab = null;
		private GameObject m_expressionPrefab = null;
		private GameObject m_choicePrefab = null;
		private GameObject m_arrowPrefab = null;

		/// <summary>
		/// Index of the test on screen; only Finish advances it, and only on a correct answer, so a
		/// redo or a failed test rebuilds the same pre-rolled numbers.
		/// </summary>
		private int m_currentTest = 0;
		/// <summary>
		/// Number of tests rolled up front and the denominator of the progress fraction in Finish.
		/// </summary>
		private int m_maxTest = 7;
		/// <summary>
		/// Written by MoveNum after the check and read by Finish; RedoCurrentTest clears it.
		/// </summary>
		private bool m_currentTestIsCorrect = false;
		/// <summary>
		/// Set by a card pick; cleared when the first pick's move ends, or by NewTest after the
		/// second pick. MouseActions ignores all input while it is set.
		/// </summary>
		private bool m_duringAnimation = false;
		/// <summary>
		/// Read once from GameController; levels 0 and 1 map directly to presets 0 and 1, and level
		/// 2 takes its preset from m_randomLv3.
		/// </summary>
		private int m_currentLevel;
		/// <summary>
		/// Per-test numbers, each in 10..99 and pairwise distinct; they are shown on the four cards
		/// and copied into the expression.
		/// </summary>
		private int[] m_num0, m_num1, m_num2, m_num3;
		/// <summary>
		/// Per-test list of the four card positions in random order.
		/// </summary>
		private List <Vector3>[] m_pos;
		/// <summary>
		/// m_random holds 0..9 per test, and its parity decides which preset-1 clone is swapped.
		/// m_randomLv3 is 3 for every test, so at level 2 every "% 4" test lands on preset 3.
		/// </summary>
		private int[] m_random, m_randomLv3;
		/// <summary>
		/// Set and cleared together with m_duringAnimation; while set, redo and the return, info
		/// and gold buttons are ignored.
		/// </summary>
		private bool m_controlRedo = false;
		/// <summary>
		/// Picks made in the current test: 1 after the first and 2 after the second. MoveNum uses
		/// it to choose the target slot and the phase.
		/// </summary>
		private int m_index = 0;

		/// <summary>
		/// On tablets, the card that last got a "down" with no "exit" since; a following "up" on a
		/// card counts as a pick only while this is set.
		/// </summary>
		private GameObject m_iosObj = null;
		
		/// <summary>
		/// Order matters. LoadAssetBundle must run before LoadFont and InitGameVariables because
		/// both read the prefabs, and InitGameVariables must run before BuildSectionUI because the
		/// UI reads the per-test arrays.
		/// </summary>
		void Start () {
				BuildCommonUI ();
				LoadAssetBundle ();
				
				LoadFont ();
				InitGameVariables ();
				
				m_currentTest = 0;
				BuildSectionUI ();
		}

		void Update () {}

		/// <summary>
		/// Fills the prefab fields by asset name from the bundle held by the base class; every
		/// later method reads these fields.
		/// </summary>
		protected override void LoadAssetBundle () {
				m_BGPrefab = p_assetBundle.LoadAsset <Sprite> ("Bg_section1");
				m_descriptionPrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_Description");
				m_expressionPrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_Expression");
				m_choicePrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_Choice");
				m_arrowPrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_Arrow");
		}

		/// <summary>
		/// Puts the default Chinese font on every TextMesh of the three prefab assets, so each
		/// instance made later inherits it. It expects description children named "0".."n-1",
		/// choice children with a "Num" child, and expression presets with numbered children under
		/// "Num" and "Sign".
		/// </summary>
		protected void LoadFont () {
				Font tempFont = ResourceManager.Instance.defaultChineseFont;
				
				for (int i = 0; i < m_descriptionPrefab.transform.childCount; i++) {
						m_descriptionPrefab.transform.Find (i.ToString ()).GetComponent <TextMesh> ().font = tempFont;
						// The material is swapped with the font because a TextMesh draws through
						// its MeshRenderer's material, which has to carry that font's texture.
						m_descriptionPrefab.transform.Find (i.ToString ()).GetComponent <MeshRenderer> ().material = tempFont.material;
				}

				for (int i = 0; i < m_choicePrefab.transform.childCount; i++) {
						m_choicePrefab.transform.Find (i.ToString () + "/Num").GetComponent <TextMesh> ().font = tempFont;
						m_choicePrefab.transform.Find (i.ToString () + "/Num").GetComponent <MeshRenderer> ().material = tempFont.material;
				}

				for (int i = 0; i < m_expressionPrefab.transform.childCount; i++) {
						// Each expression preset can have a different number of Num and Sign
						// slots, so the counts are read per preset.
						for (int j = 0; j < m_expressionPrefab.transform.Find (i.ToString () + "/Num").childCount; j++) {
								m_expressionPrefab.transform.Find (i.ToString () + "/Num/" + j.ToString ()).GetComponent <TextMesh> ().font = tempFont;
								m_expressionPrefab.transform.Find (i.ToString () + "/Num/" + j.ToString ()).GetComponent <MeshRenderer> ().material = tempFont.material;
						}

						for (int j = 0; j < m_expressionPrefab.transform.Find (i.ToString () + "/Sign").childCount; j++) {
								m_expressionPrefab.transform.Find (i.ToString () + "/Sign/" + j.ToString ()).GetComponent <TextMesh> ().font = tempFont;
								m_expressionPrefab.transform.Find (i.ToString () + "/Sign/" + j.ToString ()).GetComponent <MeshRenderer> ().material = tempFont.material;
						}
				}
		}

		/// <summary>
		/// Rolls the numbers and card positions for all tests at once, so a redo or a retry after
		/// failure shows the same values.
		/// </summary>
		protected override void InitGameVariables () {
				m_currentLevel = GameController.Instance.currentLevel;

				m_num0 = new int[m_maxTest];
				m_num1 = new int[m_maxTest];
				m_num2 = new int[m_maxTest];
				m_num3 = new int[m_maxTest];

				m_pos = new List <Vector3>[m_maxTest];
				
				m_random = new int[m_maxTest];
				m_randomLv3 = new int[m_maxTest];
				
				Vector3 tempPos = new Vector3 ();
				
				for (int i = 0; i < m_maxTest; i++) {
						m_pos[i] = new List <Vector3> ();
						// The integer overload of Random.Range excludes its upper bound, so each
						// number falls in 10..99.
						m_num0[i] = Random.Range (10, 100);
						m_num1[i] = Random.Range (10, 100);
						m_num2[i] = Random.Range (10, 100);
						m_num3[i] = Random.Range (10, 100);

						m_random[i] = Random.Range (0, 10);
						m_randomLv3[i] = 3;
						
						// Builds a random order of the four card positions by drawing child
						// indices 0..3 and redrawing any position already taken; this needs the
						// four children to sit at distinct positions.
						for (int j = 0; j < 4; j++) {
								tempPos = m_choicePrefab.transform.Find (Random.Range (0, 4).ToString ()).position;
								
								while (m_pos[i].Contains (tempPos)) {
										tempPos = m_choicePrefab.transform.Find (Random.Range (0, 4).ToString ()).position;
								}
								
								m_pos[i].Add (tempPos);
						}
						
						// Rejects the roll and repeats the same index when any two numbers match,
						// or when level-2 preset 3 would make num0 − num1 − num2 negative. The
						// repeat also replaces m_pos[i] with a fresh list. Example: 50, 30, 40
						// gives 50 − 30 − 40 = −20, so the test is rolled again.
						if (m_num0[i] == m_num1[i] || m_num0[i] == m_num2[i] || m_num0[i] == m_num3[i] ||
								m_num1[i] == m_num2[i] || m_num1[i] == m_num3[i] ||
								m_num2[i] == m_num3[i] || (m_currentLevel == 2 && m_randomLv3[i] % 4 == 3 && m_num0[i] - m_num1[i] - m_num2[i] < 0))
								i--;
				}
		}

		/// <summary>
		/// Builds the scene for m_currentTest; Start calls it once and NewTest calls it again after
		/// destroying the previous objects.
		/// </summary>
		protected override void BuildSectionUI () {
				// Background
				GameObject.Find ("Background").transform.GetComponent <SpriteRenderer> ().sprite = m_BGPrefab;
				
				// Player
				p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.9f, 0.0f);	
				
				// The description child is named by level, so level 0 shows "0" and level 1 shows
				// "1"; level 2 gets no description.
				if (m_currentLevel < 2) {
						// Discription
						m_description = Instantiate (m_descriptionPrefab);
						m_description.name = "Description";
						m_description.transform.Find (m_currentLevel.ToString ()).gameObject.SetActive (true);
				}
				
				// Expression
				int m_preset = 0;
				
				// Picks the expression layout: level 0 gives preset 0, level 1 gives preset 1, and
				// level 2 gives m_randomLv3 % 4, which is 3 with the values InitGameVariables
				// sets.
				if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 1)) {
						m_preset = 1;
				}
				else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 2) {
						m_preset = 2;
				}
				else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
						m_preset = 3;
				}

				// Only the preset child is instantiated, so m_expression's "Num/k" and "Sign/k"
				// paths refer to that preset's own slots.
				m_expression = Instantiate (m_expressionPrefab.transform.Find (m_preset.ToString ()).gameObject);
				m_expression.name = "Expression";
				
				// Every layout starts with num0 and num1 in slots 0 and 1. The branches below fill
				// the other pre-printed slots and leave the two answer slots (m_temp0 and m_temp1
				// in MoveNum) for the player.
				m_expression.transform.Find ("Num/0").GetComponent <TextMesh> ().text = m_num0[m_currentTest].ToString ();
				m_expression.transform.Find ("Num/1").GetComponent <TextMesh> ().text = m_num1[m_currentTest].ToString ();
				
				if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 1)) {
						m_expression.transform.Find ("Num/2").GetComponent <TextMesh> ().text = m_num2[m_currentTest].ToString ();
						m_expression.transform.Find ("Num/3").GetComponent <TextMesh> ().text = m_num0[m_currentTest].ToString ();
				}
				else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 2) {
						m_expression.transform.Find ("Num/2").GetComponent <TextMesh> ().text = m_num2[m_currentTest].ToString ();
						m_expression.transform.Find ("Num/3").GetComponent <TextMesh> ().text = m_num3[m_currentTest].ToString ();
						m_expression.transform.Find ("Num/4").GetComponent <TextMesh> ().text = m_num0[m_currentTest].ToString ();

						m_expression.transform.Find ("Num/7").GetComponent <TextMesh> ().text = m_num3[m_currentTest].ToString ();
				}
				else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
						m_expression.transform.Find ("Num/2").GetComponent <TextMesh> ().text = m_num2[m_currentTest].ToString ();
						m_expression.transform.Find ("Num/3").GetComponent <TextMesh> ().text = m_num0[m_currentTest].ToString ();
						m_expression.transform.Find ("Num/4").GetComponent <TextMesh> ().text = m_num1[m_currentTest].ToString ();
				}
				
				// Choice
				m_choice = Instantiate (m_choicePrefab);
				m_choice.name = "Choice";
				
				// Each card keeps its name and list index and only its position is shuffled, so
				// the text set below on "i/Num" moves with it.
				for (int i = 0; i < m_choice.transform.childCount; i++) {
						m_choiceList.Add (m_choice.transform.Find (i.ToString ()).gameObject);
						m_choice.transform.Find (i.ToString ()).position = m_pos[m_currentTest][i];
				}
				
				m_choice.transform.Find ("0/Num").GetComponent <TextMesh> ().text = m_num0[m_currentTest].ToString ();
				m_choice.transform.Find ("1/Num").GetComponent <TextMesh> ().text = m_num1[m_currentTest].ToString ();
				m_choice.transform.Find ("2/Num").GetComponent <TextMesh> ().text = m_num2[m_currentTest].ToString ();
				m_choice.transform.Find ("3/Num").GetComponent <TextMesh> ().text = m_num3[m_currentTest].ToString ();

				// Preset 3 relabels the cards as two numbers (num2, num3) and two signs ("+",
				// "-"). The number cards start disabled so the first pick must be a sign; MoveNum
				// swaps which pair is enabled after that pick.
				if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
						m_choice.transform.Find ("0/Num").GetComponent <TextMesh> ().text = m_num2[m_currentTest].ToString ();
						m_choice.transform.Find ("1/Num").GetComponent <TextMesh> ().text = m_num3[m_currentTest].ToString ();
						m_choice.transform.Find ("2/Num").GetComponent <TextMesh> ().text = "+";
						m_choice.transform.Find ("3/Num").GetComponent <TextMesh> ().text = "-";

						m_choice.transform.Find ("0").GetComponent <BoxCollider2D> ().enabled = false;
						m_choice.transform.Find ("0").GetComponent <OnMouseAction> ().enabled = false;
						m_choice.transform.Find ("1").GetComponent <BoxCollider2D> ().enabled = false;
						m_choice.transform.Find ("1").GetComponent <OnMouseAction> ().enabled = false;
				}
				
				// Arrow
				m_arrow = Instantiate (m_arrowPrefab);
				m_arrow.name = "Arrow";
				
				// Arrows start fully transparent and MoveNum fades them in before the answer clone
				// appears. Preset 1 uses arrow group "1" and its two children instead of "0",
				// while presets 2 and 3 reuse "0" moved to a fixed x.
				if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 0)) {
						m_arrow.transform.Find ("0").GetComponent <SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
				}
				else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 1)) {
						m_arrow.transform.Find ("0").gameObject.SetActive (false);
						m_arrow.transform.Find ("1").gameObject.gameObject.SetActive (true);

						m_arrow.transform.Find ("1").GetComponent <SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
						m_arrow.transform.Find ("1/0").GetComponent <SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
						m_arrow.transform.Find ("1/1").GetComponent <SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
				}
				else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 2) {
						m_arrow.transform.Find ("0").GetComponent <SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
						m_arrow.transform.Find ("0").position = new Vector3 ( -3.6f, m_arrow.transform.Find ("0").position.y, 0.0f);
				}
				else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
						m_arrow.transform.Find ("0").GetComponent <SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
						m_arrow.transform.Find ("0").position = new Vector3 ( -2.75f, m_arrow.transform.Find ("0").position.y, 0.0f);
				}
		}

		/// <summary>
		/// Handles input events for every clickable object in the order animation gate, redo gate
		/// for the return, info and gold buttons, base handling, p_blocked gate, and only then this
		/// section's redo and card actions.
		/// </summary>
		protected override void MouseActions (GameObject sender, string eventString) {
				// Prevent this during animination
				if (m_duringAnimation) {
						return;
				}
				
				// Prevent this when triggering "m_Redo"
				if (m_controlRedo) {
						// Checked before base.MouseActions, so while a pick is running these
						// buttons get no base handling either.
						if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
								return;
						}
				}

				base.MouseActions (sender, eventString);

				// Prevent this when it is blocked (in base.mouseActions ())
				if (p_blocked) {
						return;
				}
				
				// Redo reacts only to a press and only when no pick is in progress; it rebuilds
				// the current test from scratch.
				if (sender == p_redo && eventString == "down" && !m_controlRedo) {
						RedoCurrentTest ();
				}
				
				for (int i = 0; i < m_choiceList.Count; i++) {
						// The hover highlight is desktop-only; on tablets the highlight comes from
						// the "down" event instead.
						if (sender == m_choiceList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet) {
								m_choiceList[i].transform.Find ("Enter").gameObject.SetActive (true);
						}
					
						if (sender == m_choiceList[i] && eventString == "exit") {
										m_choiceList[i].transform.Find ("Enter").gameObject.SetActive (false);

										// Leaving the pressed card cancels the pending tablet
										// pick.
										if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
												m_iosObj = null;
										}
								}

								// A tablet press only highlights and remembers the card; the pick
								// itself waits for the "up".
								if (ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down") {
								m_choiceList[i].transform.Find ("Enter").gameObject.SetActive (true);
								m_iosObj = sender;
						}

						// A pick is a "down" on desktop, or on tablet an "up" on a card while
						// m_iosObj is set; m_iosObj is tested only for being set, not compared
						// with sender.
						if ((!ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down") ||
								(ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "up" && m_iosObj)) {
								// Both flags block further picks, redo and navigation until
								// MoveNum clears them after the first pick's move, or NewTest
								// clears them after the second.
								m_duringAnimation = true;
								m_controlRedo = true;

								if (ResourceManager.Instance.isTablet) {
										m_iosObj = null;
								}
								
								// Incremented before the coroutine starts, so MoveNum sees 1 for
								// the first pick and 2 for the second.
								m_index++;
								
								StartCoroutine(MoveNum (i));
						}
				}
		}

		/// <summary>
		/// Clears the result flag and rebuilds the same test, since m_currentTest is left
		/// unchanged.
		/// </summary>
		private void RedoCurrentTest () {
				m_currentTestIsCorrect = false;
				NewTest ();
		}

		/// <summary>
		/// Destroys every per-test object, including all preset-1 clones held in
		/// m_tempExpressionList, then rebuilds. Both lists must be cleared before BuildSectionUI
		/// refills m_choiceList, or the destroyed cards would keep indices 0..3.
		/// </summary>
		protected override void NewTest () {
				Destroy (m_description);
				Destroy (m_expression);
				Destroy (m_tempExpression);
				Destroy (m_choice);
				Destroy (m_arrow);

				for (int i = 0; i < m_tempExpressionList.Count; i++) {
						Destroy (m_tempExpressionList[i]);
				}
				
				m_choiceList.Clear ();
				m_tempExpressionList.Clear ();
				
				BuildSectionUI ();
				
				// Reopens input and restarts the pick count for the rebuilt test.
				m_duringAnimation = false;
				m_controlRedo = false;
				m_index = 0;
		}

		private void UpdatePlayerOnFailure () {
				// Forwards to the base implementation; Finish calls this on a wrong answer.
				base.UpdatePlayerOnFailure ();
		}	

		/// <summary>
		/// Reports the current test's result to the base class. On success the index advances first
		/// so the progress fraction counts the finished test; after the third correct test it is 3
		/// / 7 ≈ 0.43.
		/// </summary>
		private void Finish () {
				if (m_currentTestIsCorrect) {
						m_currentTest++;
						float percentageOfTest = (float)m_currentTest / (float)m_maxTest;
						
						UpdatePlayerOnSuccess ();
						UpdateStatusBarOnSuccess (percentageOfTest);
				}
				else {
						// On failure m_currentTest stays put, so the same test's numbers are used
						// again.
						UpdatePlayerOnFailure ();
						UpdateStatusBarOnFailure ();
				}
		}
		
		/// <summary>
		/// Waits one second, then hands control to OnTestFinished.
		/// </summary>
		IEnumerator WaitOnFailure () {
				yield return new WaitForSeconds (1.0f);
				
				OnTestFinished ();
		}
		
		/// <summary>
		/// Moves card m_temp into the expression as pick number m_index and, after the second pick,
		/// checks the answer. m_temp0 and m_temp1 name the two answer slots for the current preset;
		/// both sit under "Num" except the first slot of preset 3, which sits under "Sign".
		/// </summary>
		IEnumerator MoveNum (int m_temp) {
				int m_temp0 = 0;
				int m_temp1 = 0;
				// Answer slots per preset: 0 uses Num/2 and Num/3, 1 uses Num/4 and Num/5, 2 uses
				// Num/5 and Num/6, and 3 uses Sign/3 and Num/5.
				if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 0)) {
						m_temp0 = 2;
						m_temp1 = 3;
				} else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 1)) {
						m_temp0 = 4;
						m_temp1 = 5;
				} else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 2) {
						m_temp0 = 5;
						m_temp1 = 6;
				} else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
						m_temp0 = 3;
						m_temp1 = 5;
				}

				// The card loses its background, highlight and collider so it can't be picked
				// again, but its Num text stays visible while it flies to the slot.
				m_choiceList[m_temp].GetComponent <SpriteRenderer> ().enabled = false;
				m_choiceList[m_temp].transform.Find ("Enter").gameObject.SetActive (false);
				m_choiceList[m_temp].GetComponent <BoxCollider2D> ().enabled = false;
				m_choiceList[m_temp].GetComponent <OnMouseAction> ().enabled = false;
				
				// The target slot is derived from m_index so it matches m_temp0 and then m_temp1:
				// preset 0 uses index+1 (2, 3), preset 1 index+3 (4, 5) and preset 2 index+4 (5,
				// 6), while preset 3 names Sign/3 and Num/5 directly.
				if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 0)) {
						iTween.MoveTo (m_choiceList[m_temp], iTween.Hash ("position", m_expression.transform.Find ("Num/" + (m_index + 1).ToString ()).position,
								"time", 0.8f, "EaseType", "linear"));
				}
				else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 1)) {
						iTween.MoveTo (m_choiceList[m_temp], iTween.Hash ("position", m_expression.transform.Find ("Num/" + (m_index + 3).ToString ()).position,
								"time", 0.8f, "EaseType", "linear"));
				}
				else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 2) {
						iTween.MoveTo (m_choiceList[m_temp], iTween.Hash ("position", m_expression.transform.Find ("Num/" + (m_index + 4).ToString ()).position,
								"time", 0.8f, "EaseType", "linear"));
				}
				else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
						if (m_index == 1) {
								iTween.MoveTo (m_choiceList[m_temp], iTween.Hash ("position", m_expression.transform.Find ("Sign/3").position,
										"time", 0.8f, "EaseType", "linear"));
						}
						else {
								iTween.MoveTo (m_choiceList[m_temp], iTween.Hash ("position", m_expression.transform.Find ("Num/5").position,
										"time", 0.8f, "EaseType", "linear"));
						}
				}

				// Matches the 0.8 s move, so the slot text is written only after the card arrives.
				yield return new WaitForSeconds (0.8f);
				
				// First pick: input reopens for the second pick, the card is hidden, and its text
				// is written into the first slot, whose Down sprite is raised to sorting order 3.
				if (m_index == 1) {
						m_duringAnimation = false;
						m_controlRedo = false;
						
						m_choiceList[m_temp].SetActive (false);

						// In preset 3 the first pick was a sign, so it fills Sign/3; then the
						// number cards 0 and 1 are enabled and the sign cards 2 and 3 disabled.
						if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
								m_expression.transform.Find ("Sign/" + m_temp0.ToString () + "/Down").GetComponent <SpriteRenderer> ().sortingOrder = 3;
								m_expression.transform.Find ("Sign/" + m_temp0.ToString ()).GetComponent <TextMesh> ().text =
										m_choiceList[m_temp].transform.Find ("Num").GetComponent <TextMesh> ().text;

								m_choice.transform.Find ("0").GetComponent <BoxCollider2D> ().enabled = true;
								m_choice.transform.Find ("0").GetComponent <OnMouseAction> ().enabled = true;
								m_choice.transform.Find ("1").GetComponent <BoxCollider2D> ().enabled = true;
								m_choice.transform.Find ("1").GetComponent <OnMouseAction> ().enabled = true;
								m_choice.transform.Find ("2").GetComponent <BoxCollider2D> ().enabled = false;
								m_choice.transform.Find ("2").GetComponent <OnMouseAction> ().enabled = false;
								m_choice.transform.Find ("3").GetComponent <BoxCollider2D> ().enabled = false;
								m_choice.transform.Find ("3").GetComponent <OnMouseAction> ().enabled = false;
						}
						else {
								m_expression.transform.Find ("Num/" + m_temp0.ToString () + "/Down").GetComponent <SpriteRenderer> ().sortingOrder = 3;
								m_expression.transform.Find ("Num/" + m_temp0.ToString ()).GetComponent <TextMesh> ().text =
										m_choiceList[m_temp].transform.Find ("Num").GetComponent <TextMesh> ().text;
						}
						
						// Marks the second slot as the next one by hiding its Bg and showing its
						// Down sprite.
						m_expression.transform.Find ("Num/" + m_temp1.ToString () + "/Bg").gameObject.SetActive (false);
						m_expression.transform.Find ("Num/" + m_temp1.ToString () + "/Down").gameObject.SetActive (true);
				}
				else if (m_index == 2) {
						m_expression.transform.Find ("Num/" + m_temp1.ToString () + "/Down").GetComponent <SpriteRenderer> ().sortingOrder = 3;
						m_expression.transform.Find ("Num/" + m_temp1.ToString ()).GetComponent <TextMesh> ().text =
								m_choiceList[m_temp].transform.Find ("Num").GetComponent <TextMesh> ().text;

						// Hides every card, including the two not picked.
						for (int i = 0; i < m_choiceList.Count; i++) {
								m_choiceList[i].SetActive (false);
						}
						
						// Generate a new expression
						if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 0)) {
								// Preset 0 clones m_expression with both slots already filled,
								// drops the printed part and overwrites the slots with the first
								// two numbers swapped. With 25 and 40 printed in Num/0 and Num/1,
								// the clone expects 40 in Num/2 and 25 in Num/3.
								m_tempExpression = Instantiate (m_expression);
								m_tempExpression.name = "TempExpression";
								
								Destroy (m_tempExpression.transform.Find ("Num/0").gameObject);
								Destroy (m_tempExpression.transform.Find ("Num/1").gameObject);
								Destroy (m_tempExpression.transform.Find ("Sign/0").gameObject);
								Destroy (m_tempExpression.transform.Find ("Sign/1").gameObject);
								
								m_tempExpression.transform.Find ("Num/2/Down").gameObject.SetActive (false);
								m_tempExpression.transform.Find ("Num/3/Down").gameObject.SetActive (false);
								
								m_tempExpression.transform.Find ("Num/2").GetComponent <TextMesh> ().color = Color.white;
								m_tempExpression.transform.Find ("Num/3").GetComponent <TextMesh> ().color = Color.white;
								m_tempExpression.transform.Find ("Sign/2").GetComponent <TextMesh> ().color = Color.white;
								m_tempExpression.transform.Find ("Num/2").GetComponent <SetSortingOrder> ().sortingOrder = 5;
								m_tempExpression.transform.Find ("Num/3").GetComponent <SetSortingOrder> ().sortingOrder = 5;
								m_tempExpression.transform.Find ("Sign/2").GetComponent <SetSortingOrder> ().sortingOrder = 5;
								
								m_tempExpression.transform.Find ("Num/2").GetComponent <TextMesh> ().text = 
										m_expression.transform.Find ("Num/1").GetComponent <TextMesh> ().text;
								m_tempExpression.transform.Find ("Num/3").GetComponent <TextMesh> ().text = 
										m_expression.transform.Find ("Num/0").GetComponent <TextMesh> ().text;
								
								// Parked at a fixed position and hidden until the compare
								// animation shows it.
								m_tempExpression.transform.position = new Vector3 (-5.60f, 1.40f, 0.0f);
								
								m_tempExpression.SetActive (false);
						}
						else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 1)) {
								// Preset 1 accepts num1 and num2 in either order. It builds two
								// clones that both start with Num/4 = num1 and Num/5 = num2, and
								// exactly one of them is swapped below.
								string m_tempText = string.Empty;
								
								for (int i = 0; i < 2; i++) {
										m_tempExpression = Instantiate (m_expression);
										m_tempExpression.name = "TempExpression";
										
										for (int j = 0; j < 3; j++) {
												Destroy (m_tempExpression.transform.Find ("Num/" + j.ToString ()).gameObject);
												m_tempExpression.transform.Find ("Num/" + (j + 3).ToString ()).GetComponent <TextMesh> ().color = Color.white;
												m_tempExpression.transform.Find ("Num/" + (j + 3).ToString ()).GetComponent <SetSortingOrder> ().sortingOrder = 5;
										}
										
										for (int j = 0; j < 5; j++) {
												Destroy (m_tempExpression.transform.Find ("Sign/" + j.ToString ()).gameObject);
										}
										
										for (int j = 5; j < 9; j++) {
												m_tempExpression.transform.Find ("Sign/" + j.ToString ()).GetComponent <TextMesh> ().color = Color.white;
												m_tempExpression.transform.Find ("Sign/" + j.ToString ()).GetComponent <SetSortingOrder> ().sortingOrder = 5;
										}
										
										m_tempExpression.transform.Find ("Num/4/Down").gameObject.SetActive (false);
										m_tempExpression.transform.Find ("Num/5/Down").gameObject.SetActive (false);
										
										m_tempExpression.transform.Find ("Num/4").GetComponent <TextMesh> ().text = 
												m_expression.transform.Find ("Num/1").GetComponent <TextMesh> ().text;
										m_tempExpression.transform.Find ("Num/5").GetComponent <TextMesh> ().text = 
												m_expression.transform.Find ("Num/2").GetComponent <TextMesh> ().text;
										
										// Clone 0 swaps when m_random is even and clone 1 when it
										// is odd. With m_random = 4, num1 = 25 and num2 = 40,
										// clone 0 reads 40, 25 and clone 1 reads 25, 40.
										if (i == 0) {
												m_tempExpression.transform.position = new Vector3 (-12.5f, 2.5f, 0.0f);
												
												if (m_random[m_currentTest] % 2 == 0) {
														m_tempText = m_tempExpression.transform.Find ("Num/4").GetComponent <TextMesh> ().text;
														m_tempExpression.transform.Find ("Num/4").GetComponent <TextMesh> ().text = m_tempExpression.transform.Find ("Num/5").GetComponent <TextMesh> ().text;
														m_tempExpression.transform.Find ("Num/5").GetComponent <TextMesh> ().text = m_tempText;
												}
										}
										else {	
												m_tempExpression.transform.position = new Vector3 (-7.0f, 2.5f, 0.0f);
												
												if (m_random[m_currentTest] % 2 != 0) {
														m_tempText = m_tempExpression.transform.Find ("Num/4").GetComponent <TextMesh> ().text;
														m_tempExpression.transform.Find ("Num/4").GetComponent <TextMesh> ().text = m_tempExpression.transform.Find ("Num/5").GetComponent <TextMesh> ().text;
														m_tempExpression.transform.Find ("Num/5").GetComponent <TextMesh> ().text = m_tempText;
												}
										}
										
										// Unlike the other presets, these clones are not
										// deactivated here; the compare step points
										// m_tempExpression at one of them.
										m_tempExpressionList.Add (m_tempExpression);
								}
						}
						else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 2) {
								// Preset 2 expects num1 then num2 in Num/5 and Num/6. Num and Sign
								// slots 0..3 are dropped and the rest are whitened and drawn at
								// sorting order 5.
								m_tempExpression = Instantiate (m_expression);
								m_tempExpression.name = "TempExpression";
								
								for (int i = 0; i < 4; i++) {
										Destroy (m_tempExpression.transform.Find ("Num/" + i.ToString ()).gameObject);
										Destroy (m_tempExpression.transform.Find ("Sign/" + i.ToString ()).gameObject);
								}
								
								m_tempExpression.transform.Find ("Num/5/Down").gameObject.SetActive (false);
								m_tempExpression.transform.Find ("Num/6/Down").gameObject.SetActive (false);
								
								for (int i = 4; i < 8; i++) {
										m_tempExpression.transform.Find ("Num/" + i.ToString ()).GetComponent <TextMesh> ().color = Color.white;
										m_tempExpression.transform.Find ("Num/" + i.ToString ()).GetComponent <SetSortingOrder> ().sortingOrder = 5;
								}
								
								for (int i = 4; i < 11; i++) {
										m_tempExpression.transform.Find ("Sign/" + i.ToString ()).GetComponent <TextMesh> ().color = Color.white;
										m_tempExpression.transform.Find ("Sign/" + i.ToString ()).GetComponent <SetSortingOrder> ().sortingOrder = 5;
								}
								
								m_tempExpression.transform.Find ("Num/5").GetComponent <TextMesh> ().text = 
										m_expression.transform.Find ("Num/1").GetComponent <TextMesh> ().text;
								m_tempExpression.transform.Find ("Num/6").GetComponent <TextMesh> ().text = 
										m_expression.transform.Find ("Num/2").GetComponent <TextMesh> ().text;
								
								m_tempExpression.transform.position = new Vector3 (-12.6f, 1.4f, 0.0f);
								
								m_tempExpression.SetActive (false);
						}
						else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
								// Preset 3 expects whatever sign the expression shows in Sign/0,
								// followed by num2 in Num/5.
								m_tempExpression = Instantiate (m_expression);
								m_tempExpression.name = "TempExpression";
								
								for (int i = 0; i < 3; i++) {
										Destroy (m_tempExpression.transform.Find ("Num/" + i.ToString ()).gameObject);
										Destroy (m_tempExpression.transform.Find ("Sign/" + i.ToString ()).gameObject);
								}
								
								m_tempExpression.transform.Find ("Sign/3/Down").gameObject.SetActive (false);
								m_tempExpression.transform.Find ("Num/5/Down").gameObject.SetActive (false);
								
								for (int i = 3; i < 6; i++) {
										m_tempExpression.transform.Find ("Num/" + i.ToString ()).GetComponent <TextMesh> ().color = Color.white;
										m_tempExpression.transform.Find ("Num/" + i.ToString ()).GetComponent <SetSortingOrder> ().sortingOrder = 5;
								}
								
								for (int i = 3; i < 7; i++) {
										m_tempExpression.transform.Find ("Sign/" + i.ToString ()).GetComponent <TextMesh> ().color = Color.white;
										m_tempExpression.transform.Find ("Sign/" + i.ToString ()).GetComponent <SetSortingOrder> ().sortingOrder = 5;
								}
								
								m_tempExpression.transform.Find ("Sign/3").GetComponent <TextMesh> ().text = 
										m_expression.transform.Find ("Sign/0").GetComponent <TextMesh> ().text;
								m_tempExpression.transform.Find ("Num/5").GetComponent <TextMesh> ().text = 
										m_expression.transform.Find ("Num/2").GetComponent <TextMesh> ().text;
								
								m_tempExpression.transform.position = new Vector3 (-9.15f, 1.4f, 0.0f);
								
								m_tempExpression.SetActive (false);
						}
						
						// Wait for all Animations to finish
						yield return new WaitForSeconds (0.30f);
						
						// m_str0 and m_str1 hold what the player placed in the two slots, and
						// m_str2 and m_str3 the expected values; the answer is correct only when
						// both pairs match as strings.
						string m_str0 = string.Empty;
						string m_str1 = string.Empty;
						string m_str2 = string.Empty;
						string m_str3 = string.Empty;
						
						m_str0 = m_expression.transform.Find ("Num/" + m_temp0.ToString ()).GetComponent <TextMesh> ().text;
						m_str1 = m_expression.transform.Find ("Num/" + m_temp1.ToString ()).GetComponent <TextMesh> ().text;
						// Presets 0 and 2 keep the same slot names in the clone, so the same
						// indices are read from it.
						if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 0) ||
								(m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 2)) {
								m_str2 = m_tempExpression.transform.Find ("Num/" + m_temp0.ToString ()).GetComponent <TextMesh> ().text;
								m_str3 = m_tempExpression.transform.Find ("Num/" + m_temp1.ToString ()).GetComponent <TextMesh> ().text;
						}
						else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 1)) {
								// Preset 1 uses whichever clone matches the player's order. If
								// neither matches fully, m_random's parity picks the clone. In the
								// example above, picks 25, 40 match clone 1; picks 25, 12 match
								// neither, so with m_random = 4 clone 0 (40, 25) is compared and
								// both slots count as wrong.
								m_str2 = m_tempExpressionList[0].transform.Find ("Num/4").GetComponent <TextMesh> ().text;
								m_str3 = m_tempExpressionList[0].transform.Find ("Num/5").GetComponent <TextMesh> ().text;
								
								if (m_str0 == m_str2 && m_str1 == m_str3) {
										m_tempExpression = m_tempExpressionList[0];
								}
								else {
										m_str2 = m_tempExpressionList[1].transform.Find ("Num/4").GetComponent <TextMesh> ().text;
										m_str3 = m_tempExpressionList[1].transform.Find ("Num/5").GetComponent <TextMesh> ().text;
										
										if (m_str0 == m_str2 && m_str1 == m_str3) {
												m_tempExpression = m_tempExpressionList[1];
										}
										else {
												// Reloads clone 0's values; in the odd case m_str2
												// and m_str3 already hold clone 1's values from the
												// check above.
												if (m_random[m_currentTest] % 2 == 0) {
														m_str2 = m_tempExpressionList[0].transform.Find ("Num/4").GetComponent <TextMesh> ().text;
														m_str3 = m_tempExpressionList[0].transform.Find ("Num/5").GetComponent <TextMesh> ().text;
														
														m_tempExpression = m_tempExpressionList[0];
												}
												else {
														m_tempExpression = m_tempExpressionList[1];
												}
										}
								}
						} else if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
								// Preset 3 compares the sign slot Sign/3 rather than Num/3, which
								// holds the printed num0.
								m_str0 = m_expression.transform.Find ("Sign/3").GetComponent <TextMesh> ().text;
								m_str2 = m_tempExpression.transform.Find ("Sign/" + m_temp0.ToString ()).GetComponent <TextMesh> ().text;
								m_str3 = m_tempExpression.transform.Find ("Num/" + m_temp1.ToString ()).GetComponent <TextMesh> ().text;
						}

						// The arrow fades in, then the clone appears and slides to 1.2 units above
						// the expression's Num group; the 0.51 s and 0.81 s waits run slightly
						// past the step before them.
						iTween.ColorTo (m_arrow, iTween.Hash ("a", 1, "time", 0.5f));
						yield return new WaitForSeconds (0.5f);
						m_tempExpression.SetActive (true);
						yield return new WaitForSeconds (0.51f);
						
						iTween.MoveTo (m_tempExpression, iTween.Hash ("position",
								m_expression.transform.Find ("Num").position + new Vector3 (0.0f, 1.2f, 0.0f),
								"time", 0.8f, "EaseType", "linear"));

						// Preset 1 keeps its arrow visible; every other preset fades it out again.
						if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 0) ||
								(m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 2) ||
								(m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3)) {
								iTween.ColorTo (m_arrow, iTween.Hash ("a", 0, "time", 0.5f));
						}
						
						yield return new WaitForSeconds (0.81f);
						
						// Correct: the clone settles onto the Num group over the player's answer,
						// then Finish reports success.
						if (m_str0 == m_str2 && m_str1 == m_str3) {
								iTween.MoveTo (m_tempExpression, iTween.Hash ("position",
										m_expression.transform.Find ("Num").position,
										"time", 0.5f, "EaseType", "linear"));
								
								yield return new WaitForSeconds (0.5f);
								
								m_currentTestIsCorrect = true;
								Finish ();
						}
						else {
								// Names the group holding the first answer slot; only preset 3
								// switches it to "Sign".
								string m_tempStr = "Num";
								
								if (m_currentLevel == 2 && m_randomLv3[m_currentTest] % 4 == 3) {
										// Down sprites are reparented to the expression root,
										// keeping their world position, so they stay put when a
										// wrong slot's text falls away.
										m_expression.transform.Find ("Sign/" + m_temp0.ToString () + "/Down").SetParent (m_expression.transform);
										m_expression.transform.Find ("Num/" + m_temp1.ToString () + "/Down").SetParent (m_expression.transform);

										m_tempStr = "Sign";
								}
								else {
										m_expression.transform.Find ("Num/" + m_temp0.ToString () + "/Down").SetParent (m_expression.transform);
										m_expression.transform.Find ("Num/" + m_temp1.ToString () + "/Down").SetParent (m_expression.transform);
								}

								// Only the first slot is wrong: it turns red and falls to y =
								// −5.5, and the clone lines up with that slot's group.
								if (m_str0 != m_str2 && m_str1 == m_str3) {
										m_expression.transform.Find (m_tempStr + "/" + m_temp0.ToString ()).GetComponent <TextMesh> ().color = Color.red;
										
										iTween.MoveTo (m_tempExpression, iTween.Hash ("position",
												m_expression.transform.Find (m_tempStr).position,
												"time", 0.5f, "EaseType", "linear"));
										
										iTween.MoveTo (m_expression.transform.Find (m_tempStr + "/" + m_temp0.ToString ()).gameObject, iTween.Hash ("y", -5.5f,
												"time", 0.8f, "EaseType", "linear"));

										// The beacon goes 0.25 units right of the clone's matching
										// slot, at y = 0.
										p_beaconMiddle.transform.position = new Vector3 (m_tempExpression.transform.Find (
												m_tempStr + "/" + m_temp0.ToString ()).position.x + 0.25f,
												0.0f, 0.0f);
								}
								else if (m_str0 == m_str2 && m_str1 != m_str3) {
										// Only the second slot is wrong; it is handled the same
										// way, using Num/m_temp1.
										m_expression.transform.Find ("Num/" + m_temp1.ToString ()).GetComponent <TextMesh> ().color = Color.red;
										
										iTween.MoveTo (m_tempExpression, iTween.Hash ("position",
												m_expression.transform.Find ("Num").position,
												"time", 0.5f, "EaseType", "linear"));
										
										iTween.MoveTo (m_expression.transform.Find ("Num/" + m_temp1.ToString ()).gameObject, iTween.Hash ("y", -5.5f,
												"time", 0.8f, "EaseType", "linear"));
										
										p_beaconMiddle.transform.position = new Vector3 (m_tempExpression.transform.Find ("Num/" + m_temp1.ToString ()).position.x + 0.25f,
												0.0f, 0.0f);
								}
								else {
										// Both slots are wrong: both turn red and fall, and the
										// beacon marks the clone's Num/m_temp0 slot.
										m_expression.transform.Find (m_tempStr + "/" + m_temp0.ToString ()).GetComponent <TextMesh> ().color = Color.red;
										m_expression.transform.Find ("Num/" + m_temp1.ToString ()).GetComponent <TextMesh> ().color = Color.red;
										
										iTween.MoveTo (m_tempExpression, iTween.Hash ("position",
												m_expression.transform.Find ("Num").position,
												"time", 0.5f, "EaseType", "linear"));
										
										iTween.MoveTo (m_expression.transform.Find (m_tempStr + "/" + m_temp0.ToString ()).gameObject, iTween.Hash ("y", -5.5f,
												"time", 0.8f, "EaseType", "linear"));
										
										iTween.MoveTo (m_expression.transform.Find ("Num/" + m_temp1.ToString ()).gameObject, iTween.Hash ("y", -5.5f,
												"time", 0.8f, "EaseType", "linear"));
										
										p_beaconMiddle.transform.position = new Vector3 (m_tempExpression.transform.Find ("Num/" + m_temp0.ToString ()).position.x + 0.25f,
												0.0f, 0.0f);
								}
								
								// Waits for the 0.8 s fall before reporting the failure.
								yield return new WaitForSeconds (0.8f);
								
								m_currentTestIsCorrect = false;
								Finish ();
						}
				}
		}
}
