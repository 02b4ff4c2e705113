/*
 * Runs a puzzle section in which the player picks one of the shape pieces shown along the top,
 * holds on-screen buttons to rotate or move it, and then confirms to check it against hidden
 * target layouts. Start loads the section prefab and builds the whole scene under one "Parent"
 * object. Input arrives through MouseActions and is routed to MouseEnter, MouseDown and MouseExit,
 * while Update moves or turns the selected piece each frame as long as a direction button is held.
 * Confirming runs the StartAnimation coroutine, which either snaps the piece onto a matching
 * target or ends the test as a failure. m_duringAnimation blocks input while tweens run, and
 * NewTest throws the scene away and rebuilds it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class RotationAndTranslationManager : SectionManager
{
	private GameObject parentGo;
	private GameObject m_clickGo;
	private GameObject allButtonGo;
	private GameObject picGo;
	private GameObject compareGo;
	/// <summary>
	/// Name of the target layout under compareGo that later checks are limited to; it stays null
	/// until a search over all layouts finds exactly one match.
	/// </summary>
	private string rightType;
	/// <summary>
	/// Counts confirm presses in the current test. Seven pieces are laid out, and a wrong confirm
	/// ends the test, so reaching 7 with a correct result means every piece is placed.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Tests per section; Finish divides by this to get progress, so each success adds 0.5.
	/// </summary>
	private int m_maxTest = 2;
	private bool isDown;
	private string buttonName;
	/// <summary>
	/// Selects which picture and target layout to use, from 0 to 5; see BuildSectionUI for how it
	/// is derived.
	/// </summary>
	private int picType;
	/// <summary>
	/// Number of frames the current direction button has been held. MouseExit resets it, so every
	/// new press starts at the slow step size.
	/// </summary>
	private int clickTime;
	
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input. Piece selection sets it, StartClick clears it,
	/// and StartAnimation clears it after a correct placement.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Object last highlighted. On tablets a release only acts when it lands on this same object.
	/// </summary>
	private GameObject m_obj;

	// Section Prefab
	private GameObject Section_Prefab;

	// iOS Confirm button
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	// OtherParameter
	private float oneOfRotate;
	/// <summary>
	/// Step sizes applied once per frame by changeClickGo: degrees for rotation and world units for
	/// movement.
	/// </summary>
	private float oneOfPosition_x;
	private float oneOfPosition_y;


	/// <summary>
	/// The order matters: LoadAssetBundle must run before BuildSectionUI because that method
	/// instantiates from Section_Prefab, and InitGameVariables sets the level that picType is
	/// derived from.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();

		InitAllfont();

		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
		if (!p_blocked)
		{
			changeClickGo();
		}
	}

	/// <summary>
	/// Runs every frame, so movement speed depends on frame rate. After 25 held frames the step
	/// rises from 0.1 to 0.6 degrees and from 0.005 to 0.03 units. Each bound is tested before the
	/// step is added, so the piece can end up one step past it. The z position is always forced
	/// back to 0.
	/// </summary>
	private void changeClickGo()
	{
		if (isDown)
		{
			if (m_clickGo)
			{
				clickTime++;
				if (clickTime >= 25)
				{
					oneOfRotate = 0.6f;
					oneOfPosition_x = 0.03f;
					oneOfPosition_y = 0.03f;
				}
				else
				{
					oneOfRotate = 0.1f;
					oneOfPosition_x = 0.005f;
					oneOfPosition_y = 0.005f;
				}
				if (buttonName == "Clockwise")
				{
					// In pictures 0, 3 and 5, piece "0" is built turned 180 degrees about Y, which
					// mirrors it and reverses how a z rotation looks on screen. Its z change is
					// therefore inverted so the button still turns it the way its name says.
					if ((picType == 0 || picType == 3 || picType == 5) && m_clickGo.name == "0")
					{
						m_clickGo.transform.eulerAngles = new Vector3(m_clickGo.transform.eulerAngles.x, m_clickGo.transform.eulerAngles.y, m_clickGo.transform.eulerAngles.z + oneOfRotate);
					}
					else
					{
						m_clickGo.transform.eulerAngles = new Vector3(m_clickGo.transform.eulerAngles.x, m_clickGo.transform.eulerAngles.y, m_clickGo.transform.eulerAngles.z - oneOfRotate);
					}
				}
				else if (buttonName == "Anitclockwise")
				{
					if ((picType == 0 || picType == 3 || picType == 5) && m_clickGo.name == "0")
					{
						m_clickGo.transform.eulerAngles = new Vector3(m_clickGo.transform.eulerAngles.x, m_clickGo.transform.eulerAngles.y, m_clickGo.transform.eulerAngles.z - oneOfRotate);
					}
					else
					{
						m_clickGo.transform.eulerAngles = new Vector3(m_clickGo.transform.eulerAngles.x, m_clickGo.transform.eulerAngles.y, m_clickGo.transform.eulerAngles.z + oneOfRotate);
					}
				}
				else if (buttonName == "Up")
				{
					// Top limit of 4.21 is the y at which BuildSectionUI places UpBg and the row
					// of pieces.
					if (m_clickGo.transform.position.y < 4.21f)
					{
						m_clickGo.transform.position = new Vector3(m_clickGo.transform.position.x, m_clickGo.transform.position.y + oneOfPosition_y, 0);
					}
				}
				else if (buttonName == "Down")
				{
					if (m_clickGo.transform.position.y > -2f)
					{
						m_clickGo.transform.position = new Vector3(m_clickGo.transform.position.x, m_clickGo.transform.position.y - oneOfPosition_y, 0);
					}
				}
				else if (buttonName == "Right")
				{
					if (m_clickGo.transform.position.x < 6.2f)
					{
						m_clickGo.transform.position = new Vector3(m_clickGo.transform.position.x + oneOfPosition_x, m_clickGo.transform.position.y, 0);
					}
				}
				else if (buttonName == "Left")
				{
					if (m_clickGo.transform.position.x > -6.2f)
					{
						m_clickGo.transform.position = new Vector3(m_clickGo.transform.position.x - oneOfPosition_x, m_clickGo.transform.position.y, 0);
					}
				}
			}
		}
	}



	// Load Asset Bundle
	protected override void LoadAssetBundle()
	{
		// Section Prefab
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}

	// Initialization game variable
	protected override void InitGameVariables()
	{
		// The level chosen in GameController feeds picType, so it must be read before
		// BuildSectionUI runs.
		m_currentLevel = GameController.Instance.currentLevel;
		for (int i = 0; i < m_maxTest; i++)
		{
		}
	}
	
	// InitAllfont
	private void InitAllfont()
	{
	}

	// init iOS Confirm Button
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	// Build init section UI
	protected override void BuildSectionUI()
	{
		// The player is parked off to the left and hidden; it is only shown again when the test
		// ends in StartAnimation.
		p_player.transform.position = new Vector3(-9, -3.45f);
		p_player.SetActive(false);

		m_duringAnimation = false;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section2_Bg");
		parentGo = new GameObject("Parent");
		clickTime = 0;
		isDown = false;
		rightType = null;
		clickNum = 0;
		// Worked example: level 4 gives 4 % 3 = 1, then 1 * 2 = 2, plus test index 1, so picType
		// is 3. Levels cycle through the picture pairs (0,1), (2,3) and (4,5).
		picType = m_currentLevel % 3 * 2 + m_currentTest;
		GameObject ground = Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
		ground.transform.parent = parentGo.transform;
		ground.transform.position = new Vector3(0, -5.34f);
		ground.name = "Ground";
		GameObject upBg = Instantiate(Section_Prefab.transform.Find("UpBg").gameObject);
		upBg.transform.parent = parentGo.transform;
		upBg.transform.position = new Vector3(0, 4.21f);
		upBg.name = "UpBg";

		allButtonGo = Instantiate(Section_Prefab.transform.Find("Button").gameObject);
		allButtonGo.transform.position = new Vector3(-11.7f, -3.8f);
		allButtonGo.transform.parent = parentGo.transform;
		GameObject allSprite = new GameObject("AllSprite");
		allSprite.transform.parent = parentGo.transform;
		// Pieces 0 to 4 go at x = -6, -4, -2, 0 and 2. Pieces 2 and 4 each get a second copy,
		// turned 180 degrees, at x = 4 and x = 6, which makes seven pieces in total. Both copies
		// share a name, so the same targets are checked for either one.
		for (int i = 0; i < 5; i++)
		{
			GameObject go = Instantiate(Section_Prefab.transform.Find("Sprite/" + i).gameObject);
			go.name = i.ToString();
			go.transform.position = new Vector3(-6 + i * 2, upBg.transform.position.y);
			go.transform.parent = allSprite.transform;
			if (i == 2 || i == 4)
			{
				go = Instantiate(Section_Prefab.transform.Find("Sprite/" + i).gameObject);
				go.name = i.ToString();
				go.transform.position = new Vector3(2 + (i / 2) * 2, upBg.transform.position.y);
				go.transform.parent = allSprite.transform;
				go.transform.eulerAngles = new Vector3(0, 0, 180);
			}
			// Here go is the piece just created, so only piece "0" gets the Y flip. The i == 0
			// condition keeps this from touching the duplicates.
			if ((picType == 0 || picType == 3 || picType == 5) && i == 0)
			{
				go.transform.eulerAngles = new Vector3(0, 180, 0);
			}
		}
		picGo = new GameObject("Picture");
		picGo.transform.parent = parentGo.transform;
		// The visible outline comes from child "0" of the chosen picture. The full picture object
		// is then copied as compareGo, whose children are the target layouts.
		picGo.AddComponent <SpriteRenderer>().sprite = Section_Prefab.transform.Find("Picture/" + picType + "/0").GetComponent <SpriteRenderer>().sprite;
		picGo.GetComponent<SpriteRenderer>().sortingOrder = 1;
		picGo.transform.position = Vector3.zero;
		compareGo = Instantiate(Section_Prefab.transform.Find("Picture/" + picType).gameObject);
		// Placed off screen. The checks read the targets' localPosition, so this offset does not
		// enter the comparison.
		compareGo.transform.position = new Vector3(-20, 0, 0);
		compareGo.transform.parent = parentGo.transform;
	}

	/// <summary>
	/// On tablets, a press on a direction button acts at once so that holding it keeps moving the
	/// piece. Pieces and the confirm button act only on release, and only when the release lands on
	/// the object that was pressed.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if (eventString == "down")
		{
			MouseEnter(sender);
			// A piece's clickable object is its "Sprite" child, so its grandparent is AllSprite.
			if (sender.transform.parent.parent != parentGo.transform.Find("AllSprite") && sender.name != "Sure")
			{
				MouseDown(sender);
			}
		}
		if (eventString == "up" && m_obj == sender)
		{
			if (sender.transform.parent.parent != parentGo.transform.Find("AllSprite") && sender.name != "Sure")
			{
				MouseExit(sender);
			}
			else
			{
				MouseDown(sender);
				m_obj = null;
			}
		}
		if (eventString == "exit" && m_obj == sender)
		{
			MouseExit(sender);
		}
	}


	// Mouse Actions
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		// The base handler runs before the blocked check, so shared controls can still react while
		// this section is blocked.
		base.MouseActions(sender, eventString);

		if (p_blocked)
		{
			return;
		}
		else
		{
			if (sender == p_redo && eventString == "down")
			{
				RedoCurrentTest();
			}
			// The redo check has to come before this return, because the redo button may itself
			// sit on the status bar.
			if (sender.transform.parent == p_statusBar.transform)
			{
				return;
			}
			if (ResourceManager.Instance.isTablet)
			{
				// For iOS
				iOSMouseActions(sender, eventString);
			}
			else
			{
				// for winnd
				if (eventString == "enter" && sender.transform.parent.parent == parentGo.transform.Find("AllSprite"))
				{
					MouseEnter(sender);
				}
				if (eventString == "down")
				{
					MouseEnter(sender);
					MouseDown(sender);
				}
				if (eventString == "exit" || eventString == "up")
				{
					MouseExit(sender);
				}
			}
		}
	}

	private void MouseDown(GameObject sender)
	{
		if (sender.transform.parent == allButtonGo.transform)
		{
			MouseEnter(sender);
			// Starting the check coroutine is the only way a piece gets judged. clickNum is raised
			// first because StartAnimation compares it with 7.
			if (sender.name == "Sure")
			{
				clickNum++;
				StartCoroutine(StartAnimation(sender));

			}
			else
			{
				buttonName = sender.name;
				isDown = true;
			}
		}
		else
		{
			// Selecting a piece hides its border and raises its draw order by one so it renders
			// above the others. It also turns off every piece collider so no second piece can be
			// picked until this one is judged, and slides the button panel in from x = -11.7 to 0.
			sender.transform.parent.Find("Border").gameObject.SetActive(false);
			m_clickGo = sender.transform.parent.gameObject;
			SpriteRenderer spriteRender = sender.GetComponent <SpriteRenderer>();
			spriteRender.sortingOrder = spriteRender.sortingOrder + 1;
			foreach (Transform t in parentGo.transform.Find("AllSprite"))
			{
				t.Find("Sprite").GetComponent <PolygonCollider2D>().enabled = false;
			}
			iTween.MoveTo(allButtonGo, iTween.Hash("x", 0, "easeType", iTween.EaseType.easeOutBack, "time", 1));
			m_duringAnimation = true;
			// Input is unblocked at 1.1 seconds, just after the 1-second slide ends.
			Invoke("StartClick", 1.1f);
		}
	}

	private void MouseExit(GameObject sender)
	{
		clickTime = 0;
		m_obj = null;
		
		if (sender.transform.parent == allButtonGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
			// Releasing or leaving a direction button stops the per-frame movement in
			// changeClickGo.
			isDown = false;
		}
		else
		{
			sender.GetComponent <SpriteRenderer>().color = new Vector4(191f / 255f, 205f / 255f, 198f / 255f, 255f / 255f);
		}
	}

	private void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		if (sender.transform.parent == allButtonGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		else
		{
			sender.GetComponent <SpriteRenderer>().color = new Vector4(43f / 255f, 97f / 255f, 81f / 255f, 255f / 255f);
		}
	}

	private void StartClick()
	{
		m_duringAnimation = false;
	}

	private IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		// The panel slides back out, and the piece is then reparented under picGo so its
		// localPosition is measured in the same space as the targets.
		yield return new WaitForSeconds(0.2f);
		sender.transform.Find("Enter").gameObject.SetActive(false);
		iTween.MoveTo(allButtonGo, iTween.Hash("x", -11.7f, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
		yield return new WaitForSeconds(0.6f);
		m_clickGo.transform.parent = picGo.transform;
		float acceptError_angle = 5;
		float acceptError_length = 0.5f;
		int typeOfNum = 0;
		// Counts the target layouts, which are assumed to be children of compareGo named "0", "1"
		// and so on, because each one is looked up by its index string.
		foreach (Transform childGo in compareGo.transform)
		{
			typeOfNum++;
		}
		List<string> r_List = new List<string>();
		m_currentTestIsCorrect = false;
		GameObject c_go = null;
		if (rightType == null)
		{
			for (int i = 0; i < typeOfNum; i++)
			{
				foreach (Transform childGo in compareGo.transform.Find(i.ToString()))
				{
					// Only active targets with the same name as the piece are considered. A target
					// that matches is deactivated, so the duplicate piece cannot claim the same
					// spot twice.
					if (childGo.name == m_clickGo.name && childGo.gameObject.activeSelf)
					{
						bool angleIsTrue = false;
						bool posIsTrue = false;
						// The position must fall inside a square of plus or minus 0.5 on both
						// axes. Example: a target at (1.2, 0.4) and a piece at (1.6, 0.0) differ
						// by 0.4 on each axis, so the piece passes.
						if (childGo.localPosition.x <= m_clickGo.transform.localPosition.x + acceptError_length && childGo.localPosition.x >= m_clickGo.transform.localPosition.x - acceptError_length && childGo.localPosition.y <= m_clickGo.transform.localPosition.y + acceptError_length && childGo.localPosition.y >= m_clickGo.transform.localPosition.y - acceptError_length)
						{
							posIsTrue = true;
						}
						if (m_clickGo.name != "0" && m_clickGo.name != "3")
						{
							if (childGo.eulerAngles.z <= m_clickGo.transform.eulerAngles.z + acceptError_angle && childGo.eulerAngles.z >= m_clickGo.transform.eulerAngles.z - acceptError_angle)
							{
								angleIsTrue = true;
							}
							else
							{
								angleIsTrue = false;
							}
						}
						else if (m_clickGo.name == "0")
						{
							// Piece "0" looks the same after a half turn, so the target angle is
							// also compared after being shifted by 180 degrees. The sign keeps the
							// shifted value inside 0 to 360; for example, a target at 270 is also
							// compared as 90.
							int tempRR = 180;
							if (childGo.eulerAngles.z > 180)
							{
								tempRR = -180;
							}
							if ((childGo.eulerAngles.z <= m_clickGo.transform.eulerAngles.z + acceptError_angle && childGo.eulerAngles.z >= m_clickGo.transform.eulerAngles.z - acceptError_angle) || (childGo.eulerAngles.z + tempRR <= m_clickGo.transform.eulerAngles.z + acceptError_angle && childGo.eulerAngles.z + tempRR >= m_clickGo.transform.eulerAngles.z - acceptError_angle))
							{
								angleIsTrue = true;
							}
							else
							{
								angleIsTrue = false;
							}

						}

						else if (m_clickGo.name == "3")
						{
							// Piece "3" compares angles modulo 90, so any quarter turn of the
							// target counts. The piece's angle must lie within 5 degrees of the
							// target's modulo 90, also across the wrap at 0 (358 matches 0).
							if (Mathf.Repeat(m_clickGo.transform.eulerAngles.z - childGo.eulerAngles.z + acceptError_angle, 90) <= acceptError_angle * 2)
							{
								angleIsTrue = true;
							}
						}
						if (angleIsTrue && posIsTrue)
						{
							childGo.gameObject.SetActive(false);
							m_currentTestIsCorrect = true;
							c_go = childGo.gameObject;
							// Records which layout each match came from. In the single-layout
							// branch nothing is added, so rightType is never replaced once it is
							// set.
							r_List.Add(i + "");
						}
						Debug.Log("正确位置:(" + childGo.localPosition.x + "," + childGo.localPosition.y + ",)||对比位置:(" + m_clickGo.transform.localPosition.x + "," + m_clickGo.transform.localPosition.y + ",)");
						Debug.Log("正确角度:" + childGo.eulerAngles.z + "||对比角度:" + m_clickGo.transform.eulerAngles.z);
						Debug.Log("角度判断:" + angleIsTrue + "||位置判断:" + posIsTrue + "||总判断" + m_currentTestIsCorrect);
					}

				}
	
			}
		}
		else
		{
			foreach (Transform childGo in compareGo.transform.Find(rightType))
			{
				if (childGo.name == m_clickGo.name && childGo.gameObject.activeSelf)
				{
					bool angleIsTrue = false;
					bool posIsTrue = false;
					if (childGo.localPosition.x <= m_clickGo.transform.localPosition.x + acceptError_length && childGo.localPosition.x >= m_clickGo.transform.localPosition.x - acceptError_length && childGo.localPosition.y <= m_clickGo.transform.localPosition.y + acceptError_length && childGo.localPosition.y >= m_clickGo.transform.localPosition.y - acceptError_length)
					{
						posIsTrue = true;
					}
					if (m_clickGo.name != "0" && m_clickGo.name != "3")
					{
						if (childGo.eulerAngles.z <= m_clickGo.transform.eulerAngles.z + acceptError_angle && childGo.eulerAngles.z >= m_clickGo.transform.eulerAngles.z - acceptError_angle)
						{
							angleIsTrue = true;
						}
						else
						{
							angleIsTrue = false;
						}
					}
					else if (m_clickGo.name == "0")
					{
						int tempRR = 180;
						if (childGo.eulerAngles.z > 180)
						{
							tempRR = -180;
						}
						if ((childGo.eulerAngles.z <= m_clickGo.transform.eulerAngles.z + acceptError_angle && childGo.eulerAngles.z >= m_clickGo.transform.eulerAngles.z - acceptError_angle) || (childGo.eulerAngles.z + tempRR <= m_clickGo.transform.eulerAngles.z + acceptError_angle && childGo.eulerAngles.z + tempRR >= m_clickGo.transform.eulerAngles.z - acceptError_angle))
						{
							angleIsTrue = true;
						}
						else
						{
							angleIsTrue = false;
						}
					}
					else if (m_clickGo.name == "3")
					{
						// Same quarter-turn test as in the search over all layouts. Example: a
						// piece at 93 and a target at 0 give Repeat(98, 90) = 8, which is within
						// 10, so it matches.
						if (Mathf.Repeat(m_clickGo.transform.eulerAngles.z - childGo.eulerAngles.z + acceptError_angle, 90) <= acceptError_angle * 2)
						{
							angleIsTrue = true;
						}
					}
					if (angleIsTrue && posIsTrue)
					{
						childGo.gameObject.SetActive(false);
						m_currentTestIsCorrect = true;
						c_go = childGo.gameObject;
					}
					Debug.Log("正确位置:(" + childGo.transform.localPosition.x + "," + childGo.transform.localPosition.y + ",)||对比位置:(" + m_clickGo.transform.localPosition.x + "," + m_clickGo.transform.localPosition.y + ",)");
					Debug.Log("正确角度:" + childGo.transform.eulerAngles.z + "||对比角度:" + m_clickGo.transform.eulerAngles.z);
					Debug.Log("角度判断:" + angleIsTrue + "||位置判断:" + posIsTrue + "||总判断" + m_currentTestIsCorrect);
				}
			}
		}
		// The layout is locked only when the search found exactly one match. If several layouts
		// matched, rightType stays null and the next confirm searches them all again.
		if (r_List.Count == 1)
		{
			rightType = r_List[0];
		}
		if (m_currentTestIsCorrect)
		{
			if (clickNum == 7)
			{
				// On a match the piece snaps exactly onto the target's scale, position and angle.
				// This clears any leftover error within the tolerance before later pieces are
				// judged.
				m_clickGo.transform.localScale = c_go.transform.localScale;
				m_clickGo.transform.localPosition = c_go.transform.localPosition;
				m_clickGo.transform.eulerAngles = c_go.transform.eulerAngles;
				allButtonGo.SetActive(false);
				p_player.SetActive(true);
				Finish();
			}
			else
			{
				m_clickGo.transform.localScale = c_go.transform.localScale;
				m_clickGo.transform.localPosition = c_go.transform.localPosition;
				m_clickGo.transform.eulerAngles = c_go.transform.eulerAngles;
				foreach (Transform t in parentGo.transform.Find("AllSprite"))
				{
					// Re-enables picking for the next piece. The sprite of the piece that was just
					// placed keeps its raised sort order.
					t.Find("Sprite").GetComponent <PolygonCollider2D>().enabled = true;
				}
				m_duringAnimation = false;
			}
		}
		else
		{
			// Flashes the piece five times, 0.2 seconds each, alternating red with the selected
			// green, then drops it onto the top edge of Ground, which is Ground's y plus half its
			// height.
			for (int i = 0; i < 5; i++)
			{
				Vector4 g_color;
				if (i % 2 == 0)
				{
					g_color = Color.red;
				}
				else
				{
					g_color = new Vector4(43f / 255f, 97f / 255f, 81f / 255f, 255f / 255f);
				}
				m_clickGo.transform.Find("Sprite").GetComponent <SpriteRenderer>().color = g_color;
				yield return new WaitForSeconds(0.2f);
			}
			iTween.MoveTo(m_clickGo, iTween.Hash("y", parentGo.transform.Find("Ground").position.y + parentGo.transform.Find("Ground").GetComponent<Renderer>().bounds.size.y / 2, "easeType", iTween.EaseType.easeInSine, "time", 0.3));
			float m_length = m_clickGo.transform.Find("Sprite").GetComponent <Renderer>().bounds.size.x;
			float m_width = m_clickGo.transform.Find("Sprite").GetComponent <Renderer>().bounds.size.y;
			// Sets the beacon's x to the piece's x minus half of the piece's larger dimension.
			if (m_length > m_width)
			{
				p_beaconMiddle.transform.position = new Vector3(m_clickGo.transform.position.x - m_length / 2, 0, 0);
			}
			else
			{
				p_beaconMiddle.transform.position = new Vector3(m_clickGo.transform.position.x - m_width / 2, 0, 0);
			}
			allButtonGo.SetActive(false);
			p_player.SetActive(true);
			Finish();
		}
		Debug.Log(m_currentTestIsCorrect+"||"+clickNum);
	}

	// Finish current section
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Example: after the first success the progress is 1 / 2 = 0.5, and after the second
			// it is 1.0.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	// Wait for animation end and do clean up
	private IEnumerator WaitOnFailure()
	{
		// Waits one second before calling OnTestFinished.
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	// Create a new test
	protected override void
	NewTest()
	{
		// Destroying the root removes all pieces, buttons, the picture and the targets together.
		// BuildSectionUI then recreates them and recomputes picType from the updated
		// m_currentTest.
		Destroy(parentGo);
		BuildSectionUI();
	}

	private void RedoCurrentTest()
	{
		// A redo is ignored while a slide or check is running, so the scene is never rebuilt under
		// a running coroutine.
		if (m_duringAnimation)
		{
			return;
		}
		if (m_confirmedResult)
			MouseExit(m_confirmedResult);
		
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void InitBarrier()
	{
	}
}
