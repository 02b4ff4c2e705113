/*
 * Drives digit entry on a flower-counting screen. ShowNumButton colours the flowers the learner
 * clicked, destroys the moving flowers and opens the lower input box for the column chosen by
 * m_clickNum. JudgeInputNun takes a pressed digit button, whose GameObject name is the digit it
 * enters, and writes that digit into a TextMesh. It then checks the TextMesh text against the item
 * count of a flower list. Upper-box answers follow a column sequence set by m_TempNum and
 * m_currentLevel, first through the Top row and then through the Middle row; a correct answer
 * readies the next column and a wrong one calls AnotherMoveErrorNum. Lower-box answers are
 * compared with m_clickFlowerArray.Count and lead to ShowFlowerButton or SetErrorNum, and both
 * methods share m_whiteBox, m_one, m_ten, m_hundred and the m_controlRodo flag.
 */
using UnityEngine;
using Vectrosity;

public partial class PetalsAdditionAndSubtractionsMethodManager : SectionManager
{
	//设置花朵样式
	private void ShowNumButton ()
	{
		//点击花朵列表至零零花束
		for (int i = 0; i < m_clickFlowerArray.Count; i++)
		{
			// With m_clickNum at 1 or 2, each clicked flower turns on its coloured child, found by
			// the name m_color gives for the current test. From 3 upward, the flower's own sprite
			// is replaced instead.
			if (m_clickNum <= 2)
			{
				m_clickFlowerArray [i].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			} else {
				// The replacement sprite comes from the child of m_flowerBindPrefab with the same
				// colour name, so only the sprite is taken from the prefab and the clicked object
				// itself stays in place.
				m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
			}
		}
		//生成十位的样式
		if (m_addendTenArray.Count > m_addendTen [m_currentTest] && m_clickNum == 1) {
			// Only on the ones step, and only when the tens list holds more items than m_addendTen
			// gives for this test, the newest tens item (the last in the list) takes the test
			// colour; e.g. with m_addendTen at 2 and three items, index 2 is coloured.
			m_addendTenArray [m_addendTenArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
		}
		//生成百位的样式
		if (m_addendHundredArray.Count > m_addendHundred [m_currentTest] && m_clickNum == 2) {
			// Same rule one column up: on the tens step the last hundreds item is coloured once
			// the list is longer than m_addendHundred for this test.
			m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
		}
		//销毁移动花朵列表
		for (int i = 0; i < m_moveFlowerArray.Count; i++) {
			// Unity destroys these objects at the end of the frame; the list itself is not cleared
			// in this method, so it keeps the destroyed references afterwards.
			Destroy (m_moveFlowerArray [i]);
		}
		//显现下方的按钮
		m_whiteBox.transform.Find ("ButtonBoxDown").gameObject.SetActive (true);
		//个位加数数量
		if (m_clickNum == 1) {
			m_controlRodo = false;											//锁定选项
			// At level 3 the ones step also hides m_composeTen; at other levels it is left as it
			// is.
			if (m_currentLevel == 3) {
				m_composeTen.SetActive (false);
			}
			// The ones column gets its white backing, and the lower ones input box is shown with
			// its own sprite switched off, so only the dotted line and text box are visible while
			// Box stays hidden until an answer is written.
			m_one.transform.Find ("WhiteBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxOne").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxOne").GetComponent<SpriteRenderer> ().enabled = false;
			m_whiteBox.transform.Find ("InputBoxOne").Find ("DottedLine").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxOne").Find ("TextBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxOne").Find ("Box").gameObject.SetActive (false);
			// GuideDown keeps its height and moves over the ones input box. For levels up to 1 it
			// sits 0.05 further left, e.g. a box at x 3.0 puts the guide at 2.95.
			if (m_currentLevel > 1) {
				m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position = new Vector3
				(
					m_whiteBox.transform.Find ("InputBoxOne").position.x,
					m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position.y,
					0f
				);
			} else {
				m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position = new Vector3
				(
					m_whiteBox.transform.Find ("InputBoxOne").position.x - 0.05f,
					m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position.y,
					0f
				);
			}
		} else if (m_clickNum == 2) {
			//十位加数数量
			m_controlRodo = false;											//锁定选项
			// Same setup as the ones step, but for the tens column; at level 3 it hides
			// m_composeHundred instead.
			if (m_currentLevel == 3) {
				m_composeHundred.SetActive (false);
			}
			m_ten.transform.Find ("WhiteBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxTen").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxTen").GetComponent<SpriteRenderer> ().enabled = false;
			m_whiteBox.transform.Find ("InputBoxTen").Find ("DottedLine").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxTen").Find ("TextBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxTen").Find ("Box").gameObject.SetActive (false);
			// At every level the guide lines up exactly with the tens input box, with no offset.
			m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position = new Vector3
			(
				m_whiteBox.transform.Find ("InputBoxTen").position.x,
				m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position.y,
				0f
			);
		} else {
			//百位加数数量
			m_controlRodo = false;											//锁定选项
			// Reached for any m_clickNum other than 1 or 2, so 3, and any other value, opens the
			// hundreds input box; no compose object is hidden on this path.
			m_hundred.transform.Find ("WhiteBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxHundred").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxHundred").GetComponent<SpriteRenderer> ().enabled = false;
			m_whiteBox.transform.Find ("InputBoxHundred").Find ("DottedLine").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxHundred").Find ("TextBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxHundred").Find ("Box").gameObject.SetActive (false);
			// GuideDown lines up with the hundreds input box and keeps its height.
			m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position = new Vector3
			(
				m_whiteBox.transform.Find ("InputBoxHundred").position.x,
				m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position.y,
				0f
			);
		}
	}

	//判定输入是否正确
	private void JudgeInputNun (GameObject buttonName)
	{
		// The parent box of the pressed button is hidden at once, which takes all its buttons out
		// of play. Its name is still read below to tell upper-box presses from lower-box ones, and
		// a correct upper answer turns ButtonBoxUp back on.
		buttonName.transform.parent.gameObject.SetActive (false);
		// The upper chain never acts at level 3, and steps 5 and 6 act only at level 2. Levels 0
		// and 1 run: 1 Top ones, 2 Top tens, 3 Middle ones, 4 Middle tens. Level 2 runs: 1 Top
		// ones, 2 Top tens, 3 Top hundreds, 4 Middle ones, 5 Middle tens, 6 Middle hundreds.
		if (m_TempNum == 1 && m_currentLevel != 3) {
			// The digit is written only when the press came from ButtonBoxUp. The check below runs
			// on any press and re-reads whatever AddendOneNum already holds.
			if (buttonName.transform.parent.name == "ButtonBoxUp") {
				m_whiteBox.transform.Find ("InputSubOne").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AddendOneNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AddendOneNum").GetComponent<TextMesh> ().text = buttonName.name;
				m_one.transform.Find ("OneTop").Find ("Bg").gameObject.SetActive (false);
			}
			if (m_whiteBox.transform.Find ("AddendOneNum").GetComponent<TextMesh> ().text != string.Empty) {
				// Compared as text: a button named "4" passes only when m_addendOneArray holds
				// exactly four items, and a name such as "04" would not match.
				if (m_whiteBox.transform.Find ("AddendOneNum").GetComponent<TextMesh> ().text == m_addendOneArray.Count.ToString ()) {
					m_controlRodo = false;					//锁定选项
					// A correct answer highlights the tens column's Top background, sets
					// InputSubTen's sorting order to -1 and shows its dotted line and text box for
					// the next digit.
					m_ten.transform.Find ("TenTop").Find ("Bg").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputSubTen").GetComponent<SpriteRenderer> ().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputSubTen").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputSubTen").transform.Find ("TextBox").gameObject.SetActive (true);
					// GuideUp moves 1.15 units left for the next column to the left; the later
					// steps that return it to the ones column depend on this shift.
					GameObject buttonDown = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
					buttonDown.transform.position = new Vector3
					(
						buttonDown.transform.position.x - 1.15f,
						buttonDown.transform.position.y,
						0f
					);
				} else {
					// With a wrong count no highlight or box changes here, and AnotherMoveErrorNum
					// takes over.
					AnotherMoveErrorNum ();
				}
			}
		} else if (m_TempNum == 2 && m_currentLevel != 3) {
			if (buttonName.transform.parent.name == "ButtonBoxUp") {
				m_ten.transform.Find ("TenTop").Find ("Bg").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("InputSubTen").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AddendTenNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text = buttonName.name;
			}
			if (m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text == m_addendTenArray.Count.ToString ()) {
					m_controlRodo = false;					//锁定选项
					// At level 2 a hundreds column still follows in the Top row; other levels
					// switch here to the Middle row.
					if (m_currentLevel == 2) {
						m_hundred.transform.Find ("HundredTop").Find ("Bg").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputSubHundred").GetComponent<SpriteRenderer> ().sortingOrder = -1;
						m_whiteBox.transform.Find ("InputSubHundred").transform.Find ("DottedLine").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputSubHundred").transform.Find ("TextBox").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
						GameObject buttonDown = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
						buttonDown.transform.position = new Vector3
						(
							buttonDown.transform.position.x - 1.15f,
							buttonDown.transform.position.y,
							0f
						);
					} else {
						// The Top rows of ones and tens are hidden and the Middle rows shown, with
						// the ones Middle background highlighted and InputMinuOne readied for the
						// next answer.
						m_one.transform.Find ("OneMiddle").Find ("Bg").gameObject.SetActive (true);
						m_one.transform.Find ("OneTop").gameObject.SetActive (false);
						m_ten.transform.Find ("TenTop").gameObject.SetActive (false);
						m_one.transform.Find ("OneMiddle").gameObject.SetActive (true);
						m_ten.transform.Find ("TenMiddle").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputMinuOne").GetComponent<SpriteRenderer> ().sortingOrder = -1;
						m_whiteBox.transform.Find ("InputMinuOne").transform.Find ("DottedLine").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputMinuOne").transform.Find ("TextBox").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
						// CrossYellowBox goes 0.05 right and 0.8 below m_whiteBox. ButtonBoxUp
						// drops 2 units, carrying GuideUp with it, and GuideUp then moves 1.1
						// right. Together with the 1.15 left shift at step 1, that leaves GuideUp
						// 0.05 left of its x before the sequence.
						GameObject crossGuid = m_whiteBox.transform.Find ("CrossYellowBox").gameObject;
						crossGuid.transform.position = new Vector3
						(
							m_whiteBox.transform.position.x + 0.05f,
							m_whiteBox.transform.position.y - 0.8f,
							0f
						);
						m_whiteBox.transform.Find ("ButtonBoxUp").position = new Vector3 (
							m_whiteBox.transform.Find ("ButtonBoxUp").position.x,
							m_whiteBox.transform.Find ("ButtonBoxUp").position.y - 2f,
							0f
						);
						GameObject buttonDown = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
						buttonDown.transform.position = new Vector3
						(
							buttonDown.transform.position.x + 1.1f,
							buttonDown.transform.position.y,
							0f
						);
					}
				} else {
					AnotherMoveErrorNum ();
				}
			}
		} else if (m_TempNum == 3 && m_currentLevel != 3) {
			// Level 2 uses step 3 for the Top hundreds digit; levels 0 and 1 use it for the Middle
			// ones digit.
			if (m_currentLevel == 2) {
				if (buttonName.transform.parent.name == "ButtonBoxUp") {
					m_whiteBox.transform.Find ("InputSubHundred").gameObject.SetActive (false);
					m_whiteBox.transform.Find ("AddendHundredNum").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("AddendHundredNum").GetComponent<TextMesh> ().text = buttonName.name;
					m_hundred.transform.Find ("HundredTop").Find ("Bg").gameObject.SetActive (false);
				}
				if (m_whiteBox.transform.Find ("AddendHundredNum").GetComponent<TextMesh> ().text != string.Empty) {
					if (m_whiteBox.transform.Find ("AddendHundredNum").GetComponent<TextMesh> ().text == m_addendHundredArray.Count.ToString ()) {
						m_controlRodo = false;				//锁定选项
						// This is the same switch to the Middle row as the two-column case, with
						// the hundreds column included.
						m_one.transform.Find ("OneMiddle").Find ("Bg").gameObject.SetActive (true);
						m_one.transform.Find ("OneTop").gameObject.SetActive (false);
						m_ten.transform.Find ("TenTop").gameObject.SetActive (false);
						m_hundred.transform.Find ("HundredTop").gameObject.SetActive (false);
						m_one.transform.Find ("OneMiddle").gameObject.SetActive (true);
						m_ten.transform.Find ("TenMiddle").gameObject.SetActive (true);
						m_hundred.transform.Find ("HundredMiddle").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputMinuOne").GetComponent<SpriteRenderer> ().sortingOrder = -1;
						m_whiteBox.transform.Find ("InputMinuOne").transform.Find ("DottedLine").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputMinuOne").transform.Find ("TextBox").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
						GameObject crossGuid = m_whiteBox.transform.Find ("CrossYellowBox").gameObject;
						// CrossYellowBox sits 0.55 right here instead of 0.05. GuideUp moves 2.3
						// right, which exactly undoes the two 1.15 left shifts of steps 1 and 2.
						crossGuid.transform.position = new Vector3
						(
							m_whiteBox.transform.position.x + 0.55f,
							m_whiteBox.transform.position.y - 0.8f,
							0f
						);
						m_whiteBox.transform.Find ("ButtonBoxUp").position = new Vector3 (
							m_whiteBox.transform.Find ("ButtonBoxUp").position.x,
							m_whiteBox.transform.Find ("ButtonBoxUp").position.y - 2f,
							0f
						);
						GameObject buttonDown = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
						buttonDown.transform.position = new Vector3
						(
							buttonDown.transform.position.x + 2.3f,
							buttonDown.transform.position.y,
							0f
						);
					} else {
						AnotherMoveErrorNum ();
					}
				}
			} else {
				//个位被减数
				if (buttonName.transform.parent.name == "ButtonBoxUp") {
					m_whiteBox.transform.Find ("InputMinuOne").gameObject.SetActive (false);
					m_whiteBox.transform.Find ("AugendOneNum").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().text = buttonName.name;
					m_one.transform.Find ("OneMiddle").Find ("Bg").gameObject.SetActive (false);
				}
				if (m_whiteBox.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().text != string.Empty) {
					// Middle-row answers are checked against the m_augend lists instead of the
					// m_addend lists.
					if (m_whiteBox.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().text == m_augendOneArray.Count.ToString ()) {
						m_controlRodo = false;					//锁定选项
						m_ten.transform.Find ("TenMiddle").Find ("Bg").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputMinuTen").GetComponent<SpriteRenderer> ().sortingOrder = -1;
						m_whiteBox.transform.Find ("InputMinuTen").transform.Find ("DottedLine").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputMinuTen").transform.Find ("TextBox").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
						GameObject buttonDown = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
						buttonDown.transform.position = new Vector3
						(
							buttonDown.transform.position.x - 1.15f,
							buttonDown.transform.position.y,
							0f
						);
					} else {
						AnotherMoveErrorNum ();
					}
				}
			}
		} else if (m_TempNum == 4 && m_currentLevel != 3) {
			// At level 2, step 4 repeats the Middle ones check that levels 0 and 1 do at step 3.
			if (m_currentLevel == 2) {
				if (buttonName.transform.parent.name == "ButtonBoxUp") {
					m_whiteBox.transform.Find ("InputMinuOne").gameObject.SetActive (false);
					m_whiteBox.transform.Find ("AugendOneNum").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().text = buttonName.name;
					m_one.transform.Find ("OneMiddle").Find ("Bg").gameObject.SetActive (false);
				}
				if (m_whiteBox.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().text != string.Empty) {
					if (m_whiteBox.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().text == m_augendOneArray.Count.ToString ()) {
						m_controlRodo = false;				//锁定选项
						m_ten.transform.Find ("TenMiddle").Find ("Bg").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputMinuTen").GetComponent<SpriteRenderer> ().sortingOrder = -1;
						m_whiteBox.transform.Find ("InputMinuTen").transform.Find ("DottedLine").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("InputMinuTen").transform.Find ("TextBox").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
						GameObject buttonDown = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
						buttonDown.transform.position = new Vector3
						(
							buttonDown.transform.position.x - 1.15f,
							buttonDown.transform.position.y,
							0f
						);
					} else {
						AnotherMoveErrorNum ();
					}
				}
			} else {
				//结果的各个位置
				if (buttonName.transform.parent.name == "ButtonBoxUp") {
					m_whiteBox.transform.Find ("InputMinuTen").gameObject.SetActive (false);
					m_whiteBox.transform.Find ("AugendTenNum").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text = buttonName.name;
					m_ten.transform.Find ("TenMiddle").Find ("Bg").gameObject.SetActive (false);
				}
				if (m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text != string.Empty) {
					// This is the last step for levels 0 and 1. On a match, the upper buttons,
					// CrossYellowBox and all Middle rows are hidden, and m_one's Up, Down, Zero
					// and Flower children are shown, with Zero's collider turned on.
					if (m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text == m_augendTenArray.Count.ToString ()) {
						m_controlRodo = false;						//锁定选项
						m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (false);
						m_whiteBox.transform.Find ("CrossYellowBox").gameObject.SetActive (false);
						m_one.transform.Find ("OneMiddle").gameObject.SetActive (false);
						m_ten.transform.Find ("TenMiddle").gameObject.SetActive (false);
						m_hundred.transform.Find ("HundredMiddle").gameObject.SetActive (false);
						m_one.transform.Find ("Up").gameObject.SetActive (true);
						m_one.transform.Find ("Down").gameObject.SetActive (true);
						m_one.transform.Find ("Zero").gameObject.SetActive (true);
						m_one.transform.Find ("Zero").GetComponent<BoxCollider2D>().enabled = true;
						m_one.transform.Find ("Flower").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("YellowBox").gameObject.SetActive (true);
						// Level 0 enables the colliders on the flower children named 1 to 19,
						// level 1 those named 1 to 9, and any other level reaching here enables
						// none.
						if (m_currentLevel == 0) {
							for (int i = 1; i < 20; i++)
								m_one.transform.Find ("Flower").Find (i.ToString ()).GetComponent<PolygonCollider2D> ().enabled = true;
						} else if (m_currentLevel == 1) {
							for (int i = 1; i < 10; i++)
								m_one.transform.Find ("Flower").Find (i.ToString ()).GetComponent<PolygonCollider2D> ().enabled = true;
						}
					} else {
						AnotherMoveErrorNum ();
					}
				}
			}
		} else if (m_TempNum == 5 && m_currentLevel == 2) {
			// Level 2 only: the Middle tens digit is checked here, and a match readies the
			// hundreds column and moves GuideUp one more column left.
			if (buttonName.transform.parent.name == "ButtonBoxUp") {
				m_whiteBox.transform.Find ("InputMinuTen").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AugendTenNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text = buttonName.name;
				m_ten.transform.Find ("TenMiddle").Find ("Bg").gameObject.SetActive (false);
			}
			if (m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text == m_augendTenArray.Count.ToString ()) {
					m_controlRodo = false;					//锁定选项
					m_hundred.transform.Find ("HundredMiddle").Find ("Bg").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuHundred").GetComponent<SpriteRenderer> ().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputMinuHundred").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuHundred").transform.Find ("TextBox").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
					GameObject buttonDown = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
					buttonDown.transform.position = new Vector3
					(
						buttonDown.transform.position.x - 1.15f,
						buttonDown.transform.position.y,
						0f
					);
				} else {
					AnotherMoveErrorNum ();
				}
			}
		} else if (m_TempNum == 6 && m_currentLevel == 2) {
			//结果的各个位置
			if (buttonName.transform.parent.name == "ButtonBoxUp") {
				m_whiteBox.transform.Find ("InputMinuHundred").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AugendHundredNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AugendHundredNum").GetComponent<TextMesh> ().text = buttonName.name;
				m_hundred.transform.Find ("HundredMiddle").Find ("Bg").gameObject.SetActive (false);
			}
			if (m_whiteBox.transform.Find ("AugendHundredNum").GetComponent<TextMesh> ().text != string.Empty) {
				// This is the final level 2 step, with the same reveal as the two-column finish,
				// and it always enables the flower colliders named 1 to 20.
				if (m_whiteBox.transform.Find ("AugendHundredNum").GetComponent<TextMesh> ().text == m_augendHundredArray.Count.ToString ()) {
					m_controlRodo = false;						//锁定选项
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (false);
					m_whiteBox.transform.Find ("CrossYellowBox").gameObject.SetActive (false);
					m_one.transform.Find ("OneMiddle").gameObject.SetActive (false);
					m_ten.transform.Find ("TenMiddle").gameObject.SetActive (false);
					m_hundred.transform.Find ("HundredMiddle").gameObject.SetActive (false);
					m_one.transform.Find ("Up").gameObject.SetActive (true);
					m_one.transform.Find ("Down").gameObject.SetActive (true);
					m_one.transform.Find ("Zero").gameObject.SetActive (true);
					m_one.transform.Find ("Zero").GetComponent<BoxCollider2D>().enabled = true;
					m_one.transform.Find ("Flower").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("YellowBox").gameObject.SetActive (true);
					for (int i = 1; i < 21; i++)
						m_one.transform.Find ("Flower").Find (i.ToString ()).GetComponent<PolygonCollider2D>().enabled = true;
				} else {
					AnotherMoveErrorNum ();
				}
			}
		}

		// The lower chain runs after the upper chain on every call and is keyed by the same
		// m_clickNum that chose the input box in ShowNumButton. A press from ButtonBoxDown writes
		// the digit, and the sum text is compared with the number of clicked flowers.
		if (m_clickNum == 1) {
			// Writing the digit swaps the dotted line for Box, which ShowNumButton left hidden.
			if (buttonName.transform.parent.name == "ButtonBoxDown") {
				m_whiteBox.transform.Find ("InputBoxOne").Find ("DottedLine").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("InputBoxOne").Find ("Box").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("SumOneNum").GetComponent<TextMesh> ().text = buttonName.name;
			}
			if (m_whiteBox.transform.Find ("SumOneNum").GetComponent<TextMesh> ().text != string.Empty) {
				// E.g. five clicked flowers need the text "5"; a match goes to ShowFlowerButton,
				// and anything else goes to SetErrorNum.
				if (m_whiteBox.transform.Find ("SumOneNum").GetComponent<TextMesh> ().text == m_clickFlowerArray.Count.ToString ()) {
					ShowFlowerButton ();
				} else {
					SetErrorNum ();
				}
			}
		//判断十位的值
		} else if (m_clickNum == 2) {
			if (buttonName.transform.parent.name == "ButtonBoxDown") {
				m_whiteBox.transform.Find ("InputBoxTen").Find ("DottedLine").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("InputBoxTen").Find ("Box").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("SumTenNum").GetComponent<TextMesh> ().text = buttonName.name;
			}
			// At levels 2 and above an empty SumTenNum does nothing. At level 0 the comparison
			// always runs, and at level 1 an empty text reaches the second branch, where "" never
			// equals a count and so goes to SetErrorNum.
			if (m_currentLevel > 0 && m_whiteBox.transform.Find ("SumTenNum").GetComponent<TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("SumTenNum").GetComponent<TextMesh> ().text == m_clickFlowerArray.Count.ToString ()) {
					ShowFlowerButton ();
				} else {
					SetErrorNum ();
				}
			} else if (m_currentLevel <= 1) {
				if (m_whiteBox.transform.Find ("SumTenNum").GetComponent<TextMesh> ().text == m_clickFlowerArray.Count.ToString ()) {
					ShowFlowerButton ();
				} else {
					SetErrorNum ();
				}
			}
		//判断百位的值
		} else if (m_clickNum == 3) {
			if (buttonName.transform.parent.name == "ButtonBoxDown") {
				m_whiteBox.transform.Find ("InputBoxHundred").Find ("DottedLine").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("InputBoxHundred").Find ("Box").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("SumHundredNum").GetComponent<TextMesh> ().text = buttonName.name;
			}
			// The hundreds answer has no empty-text test, so an empty SumHundredNum is compared
			// like any other text and leads to SetErrorNum.
			if (m_whiteBox.transform.Find ("SumHundredNum").GetComponent<TextMesh> ().text == m_clickFlowerArray.Count.ToString ()) {
				ShowFlowerButton ();
			} else {
				SetErrorNum ();
			}
		}
	}
}
