/*
 * Runs the animated check of one column's answer in a flower-based place-value addition and
 * subtraction exercise. Each step schedules the next by calling iTween.MoveTo on this component's
 * own gameObject with a time and an oncomplete callback. The chain runs SetErrorNum or
 * AnotherMoveErrorNum, then ShowErrorNum, MoveErrorNum, CompareNum and MoveErrorObject, and ends
 * in Finish. All steps share the m_sumNum label, the ListLines lines, m_errorFlowerArray, and the
 * selectors m_clickNum (column: 1 ones, 2 tens, 3 hundreds), m_TempNum and m_currentLevel.
 * ShowFlowerButton moves the exercise on to the next column and uses the same selectors.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public partial class PetalsAdditionAndSubtractionsMethodManager : SectionManager
{
	/// <summary>
	/// Last step of the chain, reached from CompareNum. It lifts the fixed and removed flower
	/// groups, lowers every collected error object toward the walking path, then calls Finish one
	/// second later.
	/// </summary>
	void MoveErrorObject()
	{
		m_currentTestIsCorrect = false;
		m_duringAnimation = true;

		iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));

		for (int i = 0; i < m_errorFlowerArray.Count; i++) 
		{
			// Only on the ones column, when there are fewer than three error objects, the objects
			// with these exact names are placed by their own height. Any other object takes the
			// else branch.
			if (m_errorFlowerArray.Count < 3 && m_clickNum == 1 &&
				(m_errorFlowerArray [i].name == "1" || m_errorFlowerArray [i].name == "2" || m_errorFlowerArray [i].name == "11" || m_errorFlowerArray [i].name == "12")) 
			{
				// The target y places the object's bottom half a unit below the top of the walking
				// path. Example: object height 1 and path height 1 give -6.5 + 0.5 + 1 - 0.5 =
				// -5.5.
				iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_errorFlowerArray [i].GetComponent<Renderer> ().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer> ().bounds.size.y - 0.5f, "easeType", "linear", "time", 0.5f));
			} else
			{
				// With path height 1, the target y is -5.5 when the tens addend list has entries,
				// otherwise -5.0.
				if (m_addendTenArray.Count != 0)
				{
					iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_walkingPath.GetComponent<Renderer> ().bounds.size.y, "easeType", "linear", "time", 0.5f));
				} else {
					iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_walkingPath.GetComponent<Renderer> ().bounds.size.y + 0.5f, "easeType", "linear", "time", 0.5f));
				}

			}
		}
		iTween.MoveTo (m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5f));
		// This MoveTo on the component's own object has no coordinates, so it works only as a
		// one-second delay before Finish. By then the 0.5-second tweens above have completed.
		iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Builds a blue label showing how many flowers the learner clicked in the current column
	/// (m_clickNum) and dims that column's controls. It then draws lines from the clicked flowers
	/// to the label and hands off to ShowErrorNum.
	/// </summary>
	void SetErrorNum()
	{
		m_currentTestIsCorrect = false;
		List<GameObject> tempArray = new List<GameObject> { };
		// The label is a clone of the ones sum slot. It therefore starts with that slot's TextMesh
		// settings before its text, colour and scale are overridden.
		m_sumNum = Instantiate (m_whiteBox.transform.Find ("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		m_sumNum.GetComponent<TextMesh> ().text = m_clickFlowerArray.Count.ToString ();
		m_sumNum.GetComponent<TextMesh> ().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3 (1, 1, 1);

		// Column choice: 1 is ones, 2 is tens, and any other value falls through to hundreds.
		// Alpha 0.5 greys out that column's Up, Down and WhiteBox sprites.
		if (m_clickNum == 1) 
		{
			m_one.transform.Find ("Up").GetComponent<SpriteRenderer> ().color  = new Color(1, 1, 1, 0.5f);
			m_one.transform.Find ("Down").GetComponent<SpriteRenderer> ().color = new Color(1, 1, 1, 0.5f);
			m_one.transform.Find ("WhiteBox").GetComponent<SpriteRenderer> ().color = new Color(1, 1, 1, 0.5f);
			// With clicked flowers, the label sits half a column height (m_oY / 2) below the Up
			// button, plus 0.5. With none, it sits level with the Down button.
			if (m_clickFlowerArray.Count > 0)
			{
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y - m_oY / 2 + 0.5f, 0);
			}else{
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Down").position.y, 0);
			}
			m_whiteBox.transform.Find ("InputBoxOne").gameObject.SetActive (false);
		} else if (m_clickNum == 2) 
		{
			m_ten.transform.Find ("Up").GetComponent<SpriteRenderer> ().color  = new Color(1, 1, 1, 0.5f);
			m_ten.transform.Find ("Down").GetComponent<SpriteRenderer> ().color = new Color(1, 1, 1, 0.5f);
			m_ten.transform.Find ("WhiteBox").GetComponent<SpriteRenderer> ().color = new Color(1, 1, 1, 0.5f);
			if (m_clickFlowerArray.Count > 0)
			{
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y - m_oY / 2 + 0.5f, 0);
			}else{
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Down").position.y, 0);
			}
			m_whiteBox.transform.Find ("InputBoxTen").gameObject.SetActive (false);
		} else 
		{
			m_hundred.transform.Find ("Up").GetComponent<SpriteRenderer> ().color  = new Color(1, 1, 1, 0.5f);
			m_hundred.transform.Find ("Down").GetComponent<SpriteRenderer> ().color = new Color(1, 1, 1, 0.5f);
			m_hundred.transform.Find ("WhiteBox").GetComponent<SpriteRenderer> ().color = new Color(1, 1, 1, 0.5f);
			if (m_clickFlowerArray.Count > 0)
			{
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y - m_oY / 2 + 0.5f, 0);
			}else{
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Down").position.y, 0);
			}
			m_whiteBox.transform.Find ("InputBoxHundred").gameObject.SetActive (false);
		}
		// tempArray now refers to the same list as m_clickFlowerArray, not to a copy.
		// ShowFlowerButton later clears m_clickFlowerArray, which empties this list too.
		tempArray = m_clickFlowerArray;
		//DrawLineが終わった後に数字を表示するために最初のFalse
		m_sumNum.SetActive (false);
		// Lines are drawn before the label is shown; the label appears 0.25 seconds later in
		// ShowErrorNum.
		drawBundleLines (tempArray, m_sumNum);
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.25f, "oncomplete", "ShowErrorNum", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Same role as SetErrorNum, but the label counts a stored addend or augend list chosen by
	/// m_TempNum and m_currentLevel instead of the clicked flowers. Addend labels go above the Up
	/// button and augend labels below it.
	/// </summary>
	void AnotherMoveErrorNum()
	{
		m_currentTestIsCorrect = false;
		// If no branch below matches (m_TempNum outside 1–6, or 5 or 6 below level 2), tempArray
		// stays empty and no lines are drawn. The label then keeps the text and position it was
		// cloned with.
		List<GameObject> tempArray = new List<GameObject> { };
		m_sumNum = Instantiate (m_whiteBox.transform.Find ("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		m_sumNum.GetComponent<TextMesh> ().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3 (1, 1, 1);

		//1の位のAddend
		if (m_TempNum == 1) 
		{
			// Addend label offsets: 0.3 above Up when the list has flowers, 1.5 above when it is
			// empty, which leaves room for the lines' end offset.
			if (m_addendOneArray.Count != 0) 
			{
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y + 0.3f, 0);
			} else
			{
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y + 1.5f, 0);
			}
			m_sumNum.GetComponent<TextMesh> ().text =  m_addendOneArray.Count.ToString();
			tempArray = m_addendOneArray;

		}
		//10の位のAddend
		else if (m_TempNum == 2) 
		{
			if ( m_addendTenArray.Count != 0) 
			{
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y + 0.3f, 0);
			} else
			{
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y + 1.5f, 0);
			}
			m_sumNum.GetComponent<TextMesh> ().text = m_addendTenArray.Count.ToString();
			tempArray = m_addendTenArray;
		}
		//Level2の100の位のAddendとそれ以外の時の1の位のAugend
		else if (m_TempNum == 3) 
		{
			// Level 2 uses m_TempNum 3 for the hundreds addend. Other levels use it for the ones
			// augend, so the same number names different lists.
			if (m_currentLevel == 2) 
			{
				if(m_addendHundredArray.Count != 0)
				{
					m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y + 0.3f, 0);
				} else {
					m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y + 1.5f, 0);
				}
				m_sumNum.GetComponent<TextMesh> ().text = m_addendHundredArray.Count.ToString();
				tempArray = m_addendHundredArray;
			} else {
				// Augend labels go below Up: 2.5 down when the list has flowers, 1.5 down when it
				// is empty.
				if (m_augendOneArray.Count != 0) 
				{
					m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y - 2.5f, 0);
				} else
				{
					m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y - 1.5f, 0);
				}
				m_sumNum.GetComponent<TextMesh> ().text = m_augendOneArray.Count.ToString();
				tempArray = m_augendOneArray;
			}
		}
		//LevelがOneの時の10の位のAugendとLevel2の時の1の位のAugend
		else if (m_TempNum == 4) 
		{
			// Level 2 uses m_TempNum 4 for the ones augend; other levels use it for the tens
			// augend.
			if (m_currentLevel == 2) 
			{
				if (m_augendOneArray.Count != 0) 
				{
					m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y - 2.5f, 0);
				} else
				{
					m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y - 1.5f, 0);
				}
				m_sumNum.GetComponent<TextMesh> ().text = m_augendOneArray.Count.ToString();
				tempArray = m_augendOneArray;
			} else {
				if (m_augendTenArray.Count != 0) 
				{
					m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y - 2.5f, 0);
				} else
				{
					m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y - 1.5f, 0);
				}
				m_sumNum.GetComponent<TextMesh> ().text = m_augendTenArray.Count.ToString();
				tempArray = m_augendTenArray;				
			}
		}
		//Level2の時の10の位のAugend
		else if (m_TempNum == 5) 
		{
			// Values 5 and 6 only do anything at level 2, where all three columns are in play.
			if (m_currentLevel == 2) 
			{
				if (m_augendTenArray.Count != 0) 
				{
					m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y - 2.5f, 0);
				} else
				{
					m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y - 1.5f, 0);
				}
				m_sumNum.GetComponent<TextMesh> ().text = m_augendTenArray.Count.ToString();
				tempArray = m_augendTenArray;
			}
		}
		//Level2の100の位のAugend
		else if (m_TempNum == 6) 
		{
			if (m_currentLevel == 2) 
			{
				if (m_augendHundredArray.Count != 0) 
				{
					m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y - 2.5f, 0);
				} else
				{
					m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y - 1.5f, 0);
				}
				m_sumNum.GetComponent<TextMesh> ().text = m_augendHundredArray.Count.ToString();
				tempArray = m_augendHundredArray;
			}
		}
		//DrawLineが終わった後に数字を表示するために最初のFalse
		m_sumNum.SetActive (false);
		// Same hand-off as SetErrorNum: hidden label, lines, then ShowErrorNum after 0.25 seconds.
		drawBundleLines (tempArray, m_sumNum);
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.25f, "oncomplete", "ShowErrorNum", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Reveals the label once the lines are drawn and reparents it to m_removeParent.
	/// MoveErrorObject later lifts that group, and the label moves with it. MoveErrorNum follows
	/// after 0.5 seconds.
	/// </summary>
	void ShowErrorNum()
	{
		m_sumNum.SetActive (true);
		m_sumNum.transform.SetParent (m_removeParent.transform);
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorNum", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Slides the label toward a slot in the white box. The slot is an addend or augend slot chosen
	/// by m_TempNum with the same mapping as AnotherMoveErrorNum, and a sum slot chosen by
	/// m_clickNum. Each target is shifted 0.5 left of the slot so CompareNum can slide it home on a
	/// match.
	/// </summary>
	void MoveErrorNum()
	{
		//一の位のAddend加算の時
		if (m_TempNum == 1) 
		{
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AddendOneNum").position.y, "easeType", "linear", "time", 0.5f));
		}
		//十の位のAddend加算の時
		else if (m_TempNum == 2) 
		{
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AddendTenNum").position.y, "easeType", "linear", "time", 0.5f));
		}
		//Level2の100の位のAddendかLevel1の一の位のAugend加算の時
		else if (m_TempNum == 3) 
		{
			if (m_currentLevel == 2) 
			{
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AddendHundredNum").position.y, "easeType", "linear", "time", 0.5f));
			} else {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AugendOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AugendOneNum").position.y, "easeType", "linear", "time", 0.5f));
			}	
		}
		//Level1の10の位のAugendかLevel2の1の位のAugend加算の時
		else if (m_TempNum == 4) 
		{
			if (m_currentLevel == 2) 
			{
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AugendOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AugendOneNum").position.y, "easeType", "linear", "time", 0.5f));
			} else {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AugendTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AugendTenNum").position.y, "easeType", "linear", "time", 0.5f));
			}	
		} 
		//Level2の10の位のAugend
		else if (m_TempNum == 5) 
		{
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AugendTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AugendTenNum").position.y, "easeType", "linear", "time", 0.5f));
		}
		//Level2の100の位のAugend
		else if (m_TempNum == 6) 
		{
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AugendHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AugendHundredNum").position.y, "easeType", "linear", "time", 0.5f));
		}
		// This block is separate from the m_TempNum chain, so with m_clickNum 1–3 a second tween
		// toward the sum slot is started on the same label in the same call.
		if (m_clickNum == 1) 
		{
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("SumOneNum").position.y, "easeType", "linear", "time", 0.5f));
		}
		else if (m_clickNum == 2) 
		{
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("SumTenNum").position.y, "easeType", "linear", "time", 0.5f));
		} else if (m_clickNum == 3) 
		{
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("SumHundredNum").position.y, "easeType", "linear", "time", 0.5f));
		}

		// The lines drawn by drawBundleLines are destroyed here and the list cleared, so the next
		// drawBundleLines call starts from an empty ListLines.
		VectorLine.Destroy (ListLines);
		ListLines.Clear();
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "CompareNum", "onCompleteTarget", gameObject));
	}


	/// <summary>
	/// Compares the label's text with the sum slot for the current column as strings. On a match
	/// the label slides onto the slot and turns dark green. On a mismatch it turns red and joins
	/// m_errorFlowerArray, so MoveErrorObject moves it with the error flowers. Either way
	/// MoveErrorObject runs 0.75 seconds later.
	/// </summary>
	void CompareNum()
	{
		if (m_clickNum == 1) 
		{
			// The check is an exact string match. Example: counted text "7" against slot text "7"
			// matches, while "7" against "8" is an error.
			if (m_sumNum.GetComponent<TextMesh> ().text == m_whiteBox.transform.Find ("SumOneNum").GetComponent<TextMesh> ().text) 
			{
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumOneNum").position.x, "y", m_whiteBox.transform.Find ("SumOneNum").position.y, "easeType", "linear", "time", 0.25f));
				m_sumNum.GetComponent<TextMesh> ().color = new Color(0, 0.5f, 0, 1);
			} else 
			{
				m_sumNum.GetComponent<TextMesh> ().color = Color.red;
				m_errorFlowerArray.Add (m_sumNum);
			}
		}else if (m_clickNum == 2) 
		{
			if (m_sumNum.GetComponent<TextMesh> ().text == m_whiteBox.transform.Find ("SumTenNum").GetComponent<TextMesh> ().text) 
			{
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumTenNum").position.x, "y", m_whiteBox.transform.Find ("SumTenNum").position.y, "easeType", "linear", "time", 0.25f));
				m_sumNum.GetComponent<TextMesh> ().color = new Color(0, 0.5f, 0, 1);
			} else 
			{
				m_sumNum.GetComponent<TextMesh> ().color = Color.red;
				m_errorFlowerArray.Add (m_sumNum);
			}
		}else 
		{
			if (m_sumNum.GetComponent<TextMesh> ().text == m_whiteBox.transform.Find ("SumHundredNum").GetComponent<TextMesh> ().text) 
			{
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumHundredNum").position.x, "y", m_whiteBox.transform.Find ("SumHundredNum").position.y, "easeType", "linear", "time", 0.25f));
				m_sumNum.GetComponent<TextMesh> ().color = new Color(0, 0.5f, 0, 1);
			} else 
			{
				m_sumNum.GetComponent<TextMesh> ().color = Color.red;
				m_errorFlowerArray.Add (m_sumNum);
			}
		} 
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.75f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
	}


	/// <summary>
	/// Advances to the next column after a correct step. It resets the click state, hides the
	/// column just finished and shows the next one. After the last column it lifts the flower
	/// groups and ends with Finish. m_clickNum 0 is the first call, 1 finishes ones, 2 finishes
	/// tens, and any larger value finishes hundreds.
	/// </summary>
	void ShowFlowerButton()
	{
		m_currentTestIsCorrect = true;
		// m_moveFlowerArray and m_clickFlowerArray are cleared below. Any list still referring to
		// them, such as tempArray in SetErrorNum, sees them empty.
		m_clickComposeButton = false;
		//上の桁からもらった花を非表示にするためにリストを初期化
		m_moveFlowerArray.Clear(); 
		//クリックされた花を入れているリストも初期化
		m_clickFlowerArray.Clear(); 

		//clickNumが0の時は一番初めのshowFlowerButton。
		if (m_clickNum == 0) 
		{
			//1の位を表示
			m_one.transform.Find ("Up").gameObject.SetActive (true);
			m_one.transform.Find ("Down").gameObject.SetActive (true);
			m_one.transform.Find ("Zero").gameObject.SetActive (true);
			m_one.transform.Find ("Flower").gameObject.SetActive (true);
			//10の位を非表示
			m_ten.transform.Find ("Up").gameObject.SetActive (false);
			m_ten.transform.Find ("Down").gameObject.SetActive (false);
			m_ten.transform.Find ("Zero").gameObject.SetActive (false);
			m_ten.transform.Find ("Flower").gameObject.SetActive (false);
			//100の位を非表示
			m_hundred.transform.Find ("Up").gameObject.SetActive (false);
			m_hundred.transform.Find ("Down").gameObject.SetActive (false);
			m_hundred.transform.Find ("Zero").gameObject.SetActive (false);
			m_hundred.transform.Find ("Flower").gameObject.SetActive (false);

			//補助のTipsを非表示
			m_tips.SetActive (false);

			//花の2ぼうより左の部分、＋の部分の移動を行っている。
			if (m_currentLevel < 2) 
			{
				// Levels below 2 shift the fixed group left by half of all three column widths,
				// and higher levels by half of the tens and ones widths only. Example: m_hX = m_tX
				// = m_oX = 2 gives x = -3 versus -2.
				m_fixedParent.transform.position = new Vector3(-m_hX / 2 - m_tX / 2 - m_oX / 2, 0, 0);
			} else 
			{
				m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0, 0);
			}
			//繰り下がり時の10まとめるボタンの処理
			m_composeTen.SetActive (true);
			m_composeTen.GetComponent<BoxCollider2D> ().enabled = true;
			m_composeTen.GetComponent<OnMouseAction> ().enabled = true;
			m_composeHundred.SetActive (false);
			m_composeHundred.GetComponent<BoxCollider2D> ().enabled = true;
			m_composeHundred.GetComponent<OnMouseAction> ().enabled = true;
			m_composeThousand.SetActive (false);
			m_composeThousand.GetComponent<BoxCollider2D> ().enabled = true;
			m_composeThousand.GetComponent<OnMouseAction> ().enabled = true;

		}
		//1の位を繰り下がりに使用
		else if (m_clickNum == 1) 
		{			
				m_controlRodo = false;
				m_whiteBox.transform.Find ("InputBoxOne").gameObject.SetActive (false);

				// The yellow highlight moves horizontally to the tens addend slot and keeps its
				// own y.
				m_whiteBox.transform.Find ("YellowBox").position = new Vector3(m_whiteBox.transform.Find ("AddendTenNum").position.x, m_whiteBox.transform.Find ("YellowBox").position.y, 0);
				//色付け
				if (m_addendTenArray.Count > m_addendTen[m_currentTest]) 
					{
						m_addendTenArray [m_addendTenArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
					}
				// Above level 2, the hundreds-to-tens borrow background appears only when there
				// are fewer tens addend flowers than tens augend flowers and m_clickFlag is not
				// set.
				if (m_currentLevel > 2 && m_addendTenArray.Count < m_augendTenArray.Count && !m_clickFlag) 
				{
					m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (true);
				}

			//1の位の上と下のボタンを非表示
			m_one.transform.Find ("Up").gameObject.SetActive (false);
			m_one.transform.Find ("Down").gameObject.SetActive (false);
			m_one.transform.Find ("WhiteBox").gameObject.SetActive (false);

			//10の位のボタンを表示
			m_ten.transform.Find ("Up").gameObject.SetActive (true);
			m_ten.transform.Find ("Down").gameObject.SetActive (true);
			m_ten.transform.Find ("Zero").gameObject.SetActive (true);
			m_ten.transform.Find ("Flower").gameObject.SetActive (true);

			//100の位を繰り下がりで使わない時
			if (m_currentLevel == 3 && !m_clickFlag) 
			{
				m_composeHundred.SetActive (true);
				m_composeHundred.GetComponent<BoxCollider2D> ().enabled = true;
				m_composeHundred.GetComponent<OnMouseAction> ().enabled = true;
			}
		}
		//10の位を繰り下がりに使用
		else if (m_clickNum == 2) 
		{
			// m_controlRodo is cleared here only above level 1, while the ones branch clears it at
			// every level.
			if (m_currentLevel > 1) 
			{
				m_controlRodo = false;
			}
			//色付け
			if (m_addendHundredArray.Count > m_addendHundred[m_currentTest]) 
				{
					m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
				}
			m_whiteBox.transform.Find ("InputBoxTen").gameObject.SetActive (false);
			//10の位の数の大きな四角を非表示
			m_ten.transform.Find ("WhiteBox").gameObject.SetActive (false);
			//10の位のボタンを非表示
			m_ten.transform.Find ("Up").gameObject.SetActive (false);
			m_ten.transform.Find ("Down").gameObject.SetActive (false);
			//100の位を使う時
			if(m_currentLevel < 2)
			{
				m_whiteBox.transform.Find ("YellowBox").gameObject.SetActive (false);
				//最終回答を求めて一の位になるように花の位置を変更する
				iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));

				iTween.MoveTo(m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}else
			{
				// At level 2 and above, the hundreds column is shown next and the highlight moves
				// to its addend slot.
				m_whiteBox.transform.Find ("YellowBox").position = new Vector3(m_whiteBox.transform.Find ("AddendHundredNum").position.x, m_whiteBox.transform.Find ("YellowBox").position.y, 0);
				m_hundred.transform.Find ("Up").gameObject.SetActive (true);
				m_hundred.transform.Find ("Down").gameObject.SetActive (true);
				m_hundred.transform.Find ("Zero").gameObject.SetActive (true);
				m_hundred.transform.Find ("Flower").gameObject.SetActive (true);
			}

		}
		//100の位を繰り下がりに使用する時
		else 
		{
			// Final column. Its controls, input box and highlight are hidden, then the same
			// lifting animation as the tens branch ends in Finish.
			m_hundred.transform.Find ("Up").gameObject.SetActive (false);
			m_hundred.transform.Find ("Down").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("InputBoxHundred").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("YellowBox").gameObject.SetActive (false);
			m_hundred.transform.Find ("WhiteBox").gameObject.SetActive (false);

			//最終回答を求めて一の位になるように花の位置を変更する＆歩く足元のRodoも移動させる
			iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));

		}
	}

	/// <summary>
	/// Draws one blue VectorLine from each object in tempStart to tempEnd's position plus an
	/// offset. The lines are kept in ListLines so MoveErrorNum can destroy them. An empty tempStart
	/// draws nothing, but the canvas adjustment below still runs.
	/// </summary>
	void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
	{
		float xOffset = 0;
		float yOffset = 0;
		// The end point is 0.5 above the label on the first column call (m_clickNum 0) and 0.4
		// below it otherwise.
		if (m_clickNum == 0) 
		{
			xOffset = 0;
			yOffset = 0.5f;
		} else 
		{
			xOffset = 0;
			yOffset = -0.4f;
		}

		for (int i = 0; i < tempStart.Count; i ++)
		{
			// For the sum label on the ones column, each line starts at the flower's child named
			// Pos instead of the flower's own position. That child must exist, or Find returns
			// null.
			if (tempEnd.name == "SumNum" && m_clickNum == 1) 
			{
				linePoints[0] = new Vector2 (tempStart[i].transform.Find ("Pos").position.x , tempStart [i].transform.Find ("Pos").position.y);
			} else
			{
				linePoints[0] = new Vector2 (tempStart[i].transform.position.x, tempStart[i].transform.position.y);
			}
			//線の終点とLineの色
			linePoints[1] = new Vector2 (tempEnd.transform.position.x + xOffset , tempEnd.transform.position.y + yOffset);
			// The shared linePoints array is refilled for every line before each VectorLine is
			// built from it.
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			//最後に消すために線の数をListに保存しておく
			ListLines.Add (line);
		}
		//Canvasの表示順を上にして線を表示させる		
		if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 7) 
		{
			GameObject tempCanvas = GameObject.Find ("VectorCanvas");
			tempCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			tempCanvas.GetComponent<Canvas> ().sortingOrder = 9;
		}
		return;
	}
}
