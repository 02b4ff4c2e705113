/*
 * Runs a seven-round proportion puzzle: each round shows a left and a right ratio built from
 * random numbers, and the player drags one number cell onto another to multiply them. Start loads
 * the assets, generates every round's numbers up front in InitGameVariables, then BuildSectionUI
 * spawns the expression for the current round. MouseActions turns a press on a cell into a dragged
 * copy that Update keeps under the pointer; releasing it over a different cell starts MyAnimation.
 * MyAnimation writes the product into the target cell and compares the two ratios to two decimals,
 * then calls Finish. The flags m_duringAnimation, m_controlRedo and m_controlUpdate are shared by
 * these paths to block input while a drag or animation is in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Child class of SectionManager
/// Handles all game logic for 112_WhatIsTheBasicNatureOfTheRadio
/// </summary>
public class WhatIsTheBasicNatureOfTheRadioManager : SectionManager {
	/// <summary>
	/// Live scene objects for the current round; NewTest destroys all four before BuildSectionUI
	/// recreates them.
	/// </summary>
	private GameObject m_buildBg;
	private GameObject m_expression;
	private GameObject m_tempObject;
	private GameObject m_num;

	private Sprite m_BGPrefab;
	private GameObject m_buildBgPrefab;
	private GameObject m_expressionPrefab;
	private GameObject m_numPrefab;
	private GameObject m_bigPrefab;
	
	private int m_currentTest;
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private bool m_controlRedo;
	
	/// <summary>
	/// Per-round operands, indexed by m_currentTest and filled once for all m_maxTest rounds in
	/// InitGameVariables. On level 2 the two Down arrays hold fraction denominators rather than
	/// whole values.
	/// </summary>
	private float[] m_leftUpNum;
	private float[] m_leftDownNum;
	private float[] m_rightUpNum;
	private float[] m_rightDownNum;
	/// <summary>
	/// Fraction numerators used only on level 2; the displayed lower cells read
	/// "numerator/denominator" from these and the Down arrays.
	/// </summary>
	private int[] m_leftUpNum0;
	private int[] m_rightUpNum0;
	/// <summary>
	/// While true, Update moves m_sender (the dragged copy) to the pointer every frame.
	/// </summary>
	private bool m_controlUpdate;
	private GameObject m_sender;
	/// <summary>
	/// Index of the Choice cell the copy was dropped on, set when a drop lands inside another cell
	/// and read by MyAnimation.
	/// </summary>
	private int m_choiceNum;
	
	/// <summary>
	/// On tablets, the cell that received the press; an "up" only counts as a drop while this is
	/// still set, and "exit" clears it.
	/// </summary>
	private GameObject m_iosClick;

	/// <summary>
	/// BuildCommonUI must come before BuildSectionUI, and InitGameVariables must fill the arrays
	/// before BuildSectionUI reads index m_currentTest.
	/// </summary>
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update () {
		if (m_controlUpdate)
		{
			// The z component is a distance from the camera, so passing the negated camera z puts
			// the point on the z = 0 plane when the camera sits on the negative z side looking
			// forward.
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
			m_sender.transform.position = mousePosition;
		}
	}

	protected override void LoadAssetBundle() {
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		m_buildBgPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BuildBg");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Expression");
		m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Num");
		m_bigPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Big");
	}
	
	protected void LoadFont() {
		Font m_defaultFont = ResourceManager.Instance.defaultChineseFont;
	}

	/// <summary>
	/// For every round a factor of 2, 3 or 4 is drawn (the int Random.Range excludes its upper
	/// bound) and the right ratio is the left ratio scaled by it, so both sides always stay in
	/// proportion. Example, level 0: leftUp 3, leftDown 7, factor 4 gives a right side of 12 and
	/// 28.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_leftUpNum = new float[m_maxTest];
		m_leftDownNum = new float[m_maxTest];
		m_rightUpNum = new float[m_maxTest];
		m_rightDownNum = new float[m_maxTest];
		m_leftUpNum0 = new int[m_maxTest];
		m_rightUpNum0 = new int[m_maxTest];
		
		float m_tempFactor = 0;
		int m_intTemp = 0;
		for (int i = 0; i < m_maxTest; i++)
		{
			m_tempFactor = UnityEngine.Random.Range(2, 5);
			// Level 0: both left numbers are whole 1 to 9 with the lower one not smaller than the
			// upper one.
			if (m_currentLevel == 0)
			{
				m_leftUpNum[i] = UnityEngine.Random.Range(1, 10);
				m_leftDownNum[i] = UnityEngine.Random.Range((int)m_leftUpNum[i], 10);
				m_rightUpNum[i] = m_leftUpNum[i] * m_tempFactor;
				m_rightDownNum[i] = m_leftDownNum[i] * m_tempFactor;
			}
			else if (m_currentLevel == 1)
			{
				// Level 1: the same draw divided by 10, so 3 and 7 become 0.3 and 0.7.
				m_intTemp = UnityEngine.Random.Range(1, 10);
				m_leftUpNum[i] = m_intTemp * 1f / 10;
				m_leftDownNum[i] = UnityEngine.Random.Range(m_intTemp, 10) * 1f / 10;
				m_rightUpNum[i] = m_leftUpNum[i] * m_tempFactor * 1;
				m_rightDownNum[i] = m_leftDownNum[i] * m_tempFactor * 1;
			}
			else if (m_currentLevel == 2)
			{
				// Level 2: the upper cells are tenths, while each lower cell becomes the fraction
				// leftUpNum0/leftDown on the left and (leftUpNum0 × factor)/leftDown on the right,
				// so only the numerator is scaled. Example: 0.2 and 2/5 on the left with factor 3
				// become 0.6 and 6/5 on the right.
				m_intTemp = UnityEngine.Random.Range(1, 10);
				m_leftUpNum[i] = m_intTemp * 1f / 10;
				m_rightUpNum[i] = m_leftUpNum[i] * m_tempFactor * 1;
				
				m_leftUpNum0[i] = UnityEngine.Random.Range(1, 6);
				m_leftDownNum[i] = UnityEngine.Random.Range(m_leftUpNum0[i], 10);
				m_rightUpNum0[i] = m_leftUpNum0[i] * (int)m_tempFactor;
				m_rightDownNum[i] = m_leftDownNum[i];
			}
			
			// An equal upper and lower value is rejected by repeating the same index with fresh
			// draws. On level 2 the tenth is always below 1 and the denominator at least 1, so
			// this never repeats there.
			if (m_leftUpNum[i] == m_leftDownNum[i])
			{
				i--;
			}
		}
	}

	/// <summary>
	/// Rebuilds the expression for m_currentTest only; it is called again by NewTest, which keeps
	/// the round index, so a redo shows the same numbers.
	/// </summary>
	protected override void BuildSectionUI() {
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.6f, 0f);
		
		m_buildBg = Instantiate(m_buildBgPrefab);
		m_buildBg.name = "BuildBg";
		m_expression = Instantiate(m_expressionPrefab);
		m_expression.name = "Expression";
		// The number texts are set on the live instance, and MyAnimation later parses them back
		// with float.Parse, so these strings double as the stored cell values.
		m_expression.transform.Find("Choice/LeftUp/Num").GetComponent<TextMesh>().text = m_leftUpNum[m_currentTest].ToString();
		m_expression.transform.Find("Choice/RightUp/Num").GetComponent<TextMesh>().text = m_rightUpNum[m_currentTest].ToString();
		//Check which level we are on. If the m_currentLevel is less than 2 then this is a standard level. If the m_currentLevel is equal to or greater than 2 then this is a special level that has the extra modifier. (not a simple whole number)
		if (m_currentLevel < 2)
		{
			m_expression.transform.Find("Choice/LeftDown/Num").GetComponent<TextMesh>().text = m_leftDownNum[m_currentTest].ToString();
			m_expression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text = m_rightDownNum[m_currentTest].ToString();
		}
		else
		{
			m_expression.transform.Find("Choice/LeftDown/Num").GetComponent<TextMesh>().text = m_leftUpNum0[m_currentTest].ToString() + "/" + m_leftDownNum[m_currentTest].ToString();
			m_expression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text = m_rightUpNum0[m_currentTest].ToString() + "/" + m_rightDownNum[m_currentTest].ToString();
			// On level 2 every cell, including its Enter highlight, takes the larger sprites from
			// m_bigPrefab to fit the fraction text.
			for (int i = 0; i < m_expression.transform.Find("Choice").childCount; i++)
			{
				m_expression.transform.Find("Choice").GetChild(i).GetComponent<SpriteRenderer>().sprite = m_bigPrefab.GetComponent<SpriteRenderer>().sprite;
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").GetComponent<SpriteRenderer>().sprite = m_bigPrefab.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
			}
		}
		// Hidden until MyAnimation shows it briefly between the dragged copy and its target.
		m_num = Instantiate(m_numPrefab);
		m_num.name = "Num";
		m_num.SetActive(false);
	}
	
	/// <summary>
	/// Handles enter, exit, down and up for each Choice cell; input is ignored while an animation
	/// runs, and while m_controlRedo is set the return, info and gold buttons are ignored too.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) { return; }
		if (m_controlRedo)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		base.MouseActions(sender, eventString);
		if (p_blocked) { return; }

		// Redo is refused while m_controlRedo is set, so a round cannot be rebuilt during a drop.
		if (sender == p_redo && eventString == "down" && !m_controlRedo)
		{
			RedoCurrentTest();
		}
		for (int i = 0; i < m_expression.transform.Find("Choice").childCount; i++)
		{
			if (sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(true);
			}
			if (sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "exit")
			{
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(false);
				if (ResourceManager.Instance.isTablet && m_iosClick == sender)
				{
					m_iosClick = null;
				}
			}
			// On both platforms this branch reduces to a "down" on cell i.
			if (!ResourceManager.Instance.isTablet && (sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "down") || (ResourceManager.Instance.isTablet && sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "down"))
			{
				m_duringAnimation = true;
				StartCoroutine(Sleep());
				// The dragged copy is cloned from the prefab's cell, not the live one, so its text
				// is copied over by hand.
				m_tempObject = Instantiate(m_expressionPrefab.transform.Find("Choice").GetChild(i).gameObject);
				m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text = m_expression.transform.Find("Choice").GetChild(i).Find("Num").GetComponent<TextMesh>().text;
				// The pressed cell now shows 1, which MyAnimation relies on to find which lower
				// cell was dragged on level 2.
				m_expression.transform.Find("Choice").GetChild(i).Find("Num").GetComponent<TextMesh>().text = "1";
				if (m_currentLevel == 2)
				{
					m_tempObject.GetComponent<SpriteRenderer>().sprite = m_bigPrefab.GetComponent<SpriteRenderer>().sprite;
				}
				m_tempObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
				// The copy's own SetSortingOrder is replaced so its number renders at 9, above the
				// copy's sprite at 8.
				Destroy(m_tempObject.transform.Find("Num").GetComponent<SetSortingOrder>());
				m_tempObject.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 9;
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(true);
				if (ResourceManager.Instance.isTablet)
				{
					m_iosClick = sender;
				}
				// All cells stop reacting to the pointer until the drop is resolved.
				for (int j = 0; j < m_expression.transform.Find("Choice").childCount; j++)
				{
					m_expression.transform.Find("Choice").GetChild(j).GetComponent<BoxCollider2D>().enabled = false;
					m_expression.transform.Find("Choice").GetChild(j).GetComponent<OnMouseAction>().enabled = false;
				}
				m_sender = m_tempObject;
				iTween.ShakePosition(m_tempObject, iTween.Hash("x", 0.05f, "y", 0.05f, "time", 0.1f));
				m_controlUpdate = true;
			}
			// On tablets the drop counts only if the press was recorded in m_iosClick.
			if ((!ResourceManager.Instance.isTablet && sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "up") || (ResourceManager.Instance.isTablet && sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "up" && m_iosClick))
			{
				if (ResourceManager.Instance.isTablet)
				{
					m_iosClick = null;
				}
				m_duringAnimation = true;
				m_controlRedo = true;
				m_controlUpdate = false;
				// The drop point is the copy's position, and the cell size comes from child 0, so
				// every cell is assumed to match its bounds.
				Vector3 m_temp = m_tempObject.transform.position;
				Vector3 m_choicePosition;
				float m_sizeX = m_expression.transform.Find("Choice").GetChild(0).GetComponent<Renderer>().bounds.size.x;
				float m_sizeY= m_expression.transform.Find("Choice").GetChild(0).GetComponent<Renderer>().bounds.size.y;

				for (int j = 0; j < m_expression.transform.Find("Choice").childCount; j++)
				{
					m_choicePosition = m_expression.transform.Find("Choice").GetChild(j).position;
					// The copy snaps to the first other cell whose rectangle contains the drop
					// point. Cells it does not hit send it back to the pressed cell, and a later
					// hit still overrides this.
					if (j != i && m_temp.x > m_choicePosition.x - m_sizeX * 0.5f && m_temp.x < m_choicePosition.x + m_sizeX * 0.5f && m_temp.y > m_choicePosition.y - m_sizeY * 0.5f && m_temp.y < m_choicePosition.y + m_sizeY * 0.5f)
					{
						m_tempObject.transform.position = m_choicePosition;
						m_choiceNum = j;
						break;
					}
					else
					{
						m_tempObject.transform.position = sender.transform.position;
					}
				}

				// Still on the pressed cell means no target was hit: colliders come back, the
				// original text is restored, the copy is destroyed, and Sleep releases the flags.
				if (sender.transform.position == m_tempObject.transform.position)
				{
					for (int j = 0; j < m_expression.transform.Find("Choice").childCount; j++)
					{
						m_expression.transform.Find("Choice").GetChild(j).GetComponent<BoxCollider2D>().enabled = true;
						m_expression.transform.Find("Choice").GetChild(j).GetComponent<OnMouseAction>().enabled = true;
					}
					m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(false);
					m_expression.transform.Find("Choice").GetChild(i).Find("Num").GetComponent<TextMesh>().text = m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text;
					Destroy(m_tempObject);
					StartCoroutine(Sleep());
				}
				else
				{
					// A hit keeps m_duringAnimation and m_controlRedo set; they are only cleared
					// again by NewTest.
					StartCoroutine(MyAnimation(i));
				}
			}
		}
	}

	/// <summary>
	/// Clears both input flags one short wait later; after a press this blocks input only briefly.
	/// </summary>
	IEnumerator Sleep()
	{
		yield return new WaitForSeconds(0.01f);
		m_duringAnimation = false;
		m_controlRedo = false;
	}

	/// <summary>
	/// Marks the round as failed and rebuilds it with the same numbers.
	/// </summary>
	void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Destroys the current round's objects, including any dragged copy, rebuilds them and reopens
	/// input.
	/// </summary>
	protected override void NewTest() {
		Destroy(m_buildBg);
		Destroy(m_expression);
		Destroy(m_num);
		Destroy(m_tempObject);
		
		BuildSectionUI();
		
		m_duringAnimation = false;
		m_controlRedo = false;
	}

	void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// A correct round advances m_currentTest and reports progress; a wrong one keeps the index.
	/// </summary>
	void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Example: after the third correct round the progress is 3 / 7, about 0.43.
			float m_progress = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(m_progress);
		}
		else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second before handing control to the base class's OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}

	/// <summary>
	/// m_para is the index of the dragged cell and m_choiceNum that of the target. Children 0 and 2
	/// are read as the upper cells, 1 and 3 as the lower ones.
	/// </summary>
	IEnumerator MyAnimation(int m_para)
	{
		yield return new WaitForSeconds(0.3f);
		// Slides the copy 1.7 units left; the 0.55 s wait lets the 0.5 s tween finish before m_num
		// is placed relative to it.
		iTween.MoveTo(m_tempObject, iTween.Hash("x", m_tempObject.transform.position.x - 1.7f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.55f);
		m_tempObject.GetComponent<SpriteRenderer>().enabled = false;
		m_num.SetActive(true);
		m_num.transform.position = m_tempObject.transform.position + new Vector3(0.7f, 0f, 0f);
		yield return new WaitForSeconds(0.3f);
		iTween.ColorTo(m_num, iTween.Hash("a", 0, "time", 0.5f));
		iTween.ColorTo(m_tempObject, iTween.Hash("a", 0, "time", 0.5f));
		iTween.ColorTo(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").gameObject, iTween.Hash("a", 0, "time", 0.5f));
		yield return new WaitForSeconds(0.55f);
		
		// m_temp is the dragged value and m_temp0 the target value. m_tempNum keeps the parsed
		// upper value, and when the target is an upper cell it ends up holding the target's value.
		float m_temp = 0;
		float m_temp0 = 0;
		float m_tempNum = 0;
		// Below level 2 every cell holds a plain number, so both values are parsed from the texts.
		if (m_currentLevel < 2)
		{
			m_temp = float.Parse(m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text);
			m_temp0 = float.Parse(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text);
		}
		else
		{
			// On level 2 a lower cell shows "a/b", which cannot be parsed, so its value is rebuilt
			// from the arrays instead.
			if (m_expression.transform.Find("Choice").GetChild(m_para).name == "LeftDown")
			{
				m_temp = m_leftUpNum0[m_currentTest] * 1f / m_leftDownNum[m_currentTest];
			}
			else if (m_expression.transform.Find("Choice").GetChild(m_para).name == "RightDown")
			{
				m_temp = m_rightUpNum0[m_currentTest] * 1f / m_rightDownNum[m_currentTest];
			}
			else
			{
				m_temp = float.Parse(m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text);
				m_tempNum = float.Parse(m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text);
			}
			
			if (m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "LeftDown")
			{
				m_temp0 = m_leftUpNum0[m_currentTest] * 1f / m_leftDownNum[m_currentTest];
			}
			else if (m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "RightDown")
			{
				m_temp0 = m_rightUpNum0[m_currentTest] * 1f / m_rightDownNum[m_currentTest];
			}
			else
			{
				m_temp0 = float.Parse(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text);
				m_tempNum = float.Parse(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text);
			}
		}

		// Restores the target number to opaque black after the fade above, before writing the
		// product into it.
		m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<MeshRenderer>().material.color = new Vector4(0, 0, 0, 1);
		m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_temp * m_temp0).ToString();
		
		// The dragged cell already reads "1", so the ratios below treat it as a factor of one.
		float m_leftUp = float.Parse(m_expression.transform.Find("Choice").GetChild(0).Find("Num").GetComponent<TextMesh>().text);
		float m_rightUp = float.Parse(m_expression.transform.Find("Choice").GetChild(2).Find("Num").GetComponent<TextMesh>().text);
		float m_leftDown = 0;
		float m_rightDown = 0;
		if (m_currentLevel < 2)
		{
			m_leftDown = float.Parse(m_expression.transform.Find("Choice").GetChild(1).Find("Num").GetComponent<TextMesh>().text);
			m_rightDown = float.Parse(m_expression.transform.Find("Choice").GetChild(3).Find("Num").GetComponent<TextMesh>().text);
		}
		else
		{
			// On level 2 a "1" in a lower cell shows which fraction was dragged; that side's lower
			// value becomes 1 and the other side keeps its array fraction.
			if (m_expression.transform.Find("Choice").GetChild(1).Find("Num").GetComponent<TextMesh>().text == "1")
			{
				m_leftDown = 1;
				m_rightDown = m_rightUpNum0[m_currentTest] * 1f / m_rightDownNum[m_currentTest];
			}
			else if (m_expression.transform.Find("Choice").GetChild(3).Find("Num").GetComponent<TextMesh>().text == "1")
			{
				m_leftDown = m_leftUpNum0[m_currentTest] * 1f / m_leftDownNum[m_currentTest];
				m_rightDown = 1;
			}
			else
			{
				// Otherwise an upper cell was dragged, and the target's lower value is the product
				// only if the target is child 1 or 3.
				m_leftDown = m_choiceNum == 1 ? m_temp * m_temp0 : m_leftUpNum0[m_currentTest] * 1f / m_leftDownNum[m_currentTest];
				m_rightDown = m_choiceNum == 3 ? m_temp * m_temp0 : m_rightUpNum0[m_currentTest] * 1f / m_rightDownNum[m_currentTest];
			}
		}
		
		// On level 2 the product text is replaced by a fraction: two lower cells combine to
		// "(a×c)/(b×d)", and an upper value joins the fraction as "(a × value)/b".
		if (m_currentLevel < 2)
		{
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_temp * m_temp0).ToString();
		}
		else if (m_expression.transform.Find("Choice").GetChild(m_para).name == "LeftDown")
		{
			if (m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "RightDown")
			{
				m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_leftUpNum0[m_currentTest] * m_rightUpNum0[m_currentTest]).ToString() + "/" + (m_leftDownNum[m_currentTest] * m_rightDownNum[m_currentTest]).ToString();
			}
			else
			{
				m_temp0 = m_tempNum;
				m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_leftUpNum0[m_currentTest] * m_temp0).ToString() + "/" + m_leftDownNum[m_currentTest].ToString();
			}
		}
		else if (m_expression.transform.Find("Choice").GetChild(m_para).name == "RightDown")
		{
			if (m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "LeftDown")
			{
				m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_leftUpNum0[m_currentTest] * m_rightUpNum0[m_currentTest]).ToString() + "/" + (m_leftDownNum[m_currentTest] * m_rightDownNum[m_currentTest]).ToString();
			}
			else
			{
				m_temp0 = m_tempNum;
				m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_rightUpNum0[m_currentTest] * m_temp0).ToString() + "/" + m_rightDownNum[m_currentTest].ToString();
			}
		}
		else if (m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "RightDown")
		{
			m_temp0 = m_tempNum;
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_temp0 * m_rightUpNum0[m_currentTest]).ToString() + "/" + m_rightDownNum[m_currentTest].ToString();
		}
		else if (m_expression.transform.Find("Choice").GetChild(m_choiceNum).name == "LeftDown")
		{
			m_temp0 = m_tempNum;
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = (m_leftUpNum0[m_currentTest] * m_temp0).ToString() + "/" + m_leftDownNum[m_currentTest].ToString();
		}
		
		// Both ratios are rounded to two decimals and compared as strings, which absorbs float
		// error. Example, level 0 with 3/7 and 12/28: dropping 7 onto 12 gives 3 / 1 and 84 / 28,
		// both "3.00", so the round is correct.
		if ((m_leftUp * 1f / m_leftDown).ToString("F2") == (m_rightUp * 1f / m_rightDown).ToString("F2"))
		{
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			// A wrong answer turns the sign into "≠", reddens the NotEqual text and slides it down
			// before Finish.
			m_expression.transform.Find("Equal").GetComponent<TextMesh>().text = "≠";
			m_expression.transform.Find("NotEqual").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			m_expression.transform.Find("NotEqual").GetComponent<TextMesh>().color = Color.red;
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(m_expression.transform.Find("NotEqual").gameObject, iTween.Hash("y", -5f, "time", 1f, "EaseType", "linear"));
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			// The beacon is placed 0.5 units right of where NotEqual ended, at y = 0.
			p_beaconMiddle.transform.position = new Vector3(m_expression.transform.Find("NotEqual").position.x + 0.5f, 0, 0);
			Finish();
		}
	}
}
