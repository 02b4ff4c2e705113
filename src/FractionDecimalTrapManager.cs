/*
 * A fraction-to-number-line game round: a fraction or a decimal is shown, the player drags to aim
 * a cannon, and the bomb's landing spot marks a guess on a number line spanning x = -7.5 to 7.5.
 * Start builds the per-round numbers before BuildSectionUI lays out the scene, because the layout
 * reads them by m_currentTest. Each frame, iOSMove turns the pointer into an aim and stores the
 * landing point in p_bomb. Confirming starts StartAnimation, which splits the line into downNum
 * parts, marks the true value, compares it with p_bomb and hands the result to Finish.
 * m_duringAnimation, set by the animation code, blocks aiming and input until the next layout is
 * built.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class FractionDecimalTrapManager : SectionManager
{	
	private GameObject cannonGo;
	private GameObject groundGo;
	private GameObject bombGo;
	private GameObject numBorderGo;
	private GameObject numGo;
	private GameObject numberLineGo;
	private GameObject parentGo;
	private GameObject decimalGo;
	/// <summary>
	/// World position where the aimed line crosses y = 0; the bomb flies there and is judged there.
	/// </summary>
	private Vector3 p_bomb;

	/// <summary>
	/// Numerator, denominator and display type ("." decimal, "-" fraction) for each round, indexed
	/// by m_currentTest.
	/// </summary>
	private int[] upNum;
	private int[] downNum;
	private String[] numType;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by the animation coroutines; only BuildSectionUI clears it, so input stays off from
	/// firing until the next layout.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int m_maxTest = 7;
	private GameObject Section4_Prefab;
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Object last hovered or pressed on tablets; RedoCurrentTest uses it to undo the hover.
	/// </summary>
	private GameObject m_confirmedResult;

	/// <summary>
	/// Lines drawn for one split step; draw stops the vector canvas from being reconfigured more
	/// than once per batch.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	VectorLine line;
	Vector2[] linePoints = new Vector2[]{Vector2.zero, Vector2.zero };
	bool draw;
		
	/// <summary>
	/// InitGameVariables must run before BuildSectionUI, which reads upNum, downNum and numType at
	/// index 0.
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
	
	private void Update()
	{
		if (p_blocked == false)
		{		
			iOSMove();
		}
	}
	
	protected override void LoadAssetBundle()
	{
		Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section5_Prefab");
	}

	/// <summary>
	/// Random.Range with ints excludes its upper bound, so level 0 gives numerators 1 to 3 over 4,
	/// any other level below 2 gives 1 to 9 over 10, and level 2 and above gives 1 to 99 over 100.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		upNum = new int[m_maxTest];
		downNum = new int[m_maxTest];
		numType = new String[m_maxTest];
		for (int i = 0; i < m_maxTest;i++)
		{
			if (m_currentLevel < 2)
			{
				if (m_currentLevel == 0)
				{
					upNum[i] = UnityEngine.Random.Range(1, 4);
					downNum[i] = 4;
				}
				else
				{
					upNum[i] = UnityEngine.Random.Range(1, 10);
					downNum[i] = 10;
				}
				int type = UnityEngine.Random.Range(0, 2);
				if (type == 0)
				{
					numType[i] = ".";
				}
				else
				{
					numType[i] = "-";
				}
			}
			else
			{
				upNum[i] = UnityEngine.Random.Range(1, 100);
				downNum[i] = 100;
				// Levels 2 and 5 or more mix both displays at random; level 3 shows only decimals
				// and level 4 only fractions.
				if (m_currentLevel == 2 || m_currentLevel >= 5)
				{
					int type = UnityEngine.Random.Range(0, 2);
					if (type == 0)
					{
						numType[i] = ".";
					}
					else
					{
						numType[i] = "-";
					}
				}
				else if (m_currentLevel == 3)
				{
					numType[i] = ".";
				}
				else if (m_currentLevel == 4)
				{
					numType[i] = "-";
				}
			}
		}
	}
	
	private void InitAllfont()
	{
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	
	/// <summary>
	/// Also runs from NewTest after parentGo is destroyed, so every object that must be rebuilt is
	/// parented under the fresh parentGo.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9f, 0.89f, 0);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section5_Bg");
		m_duringAnimation = false;
		p_bomb = Vector3.zero;
		parentGo = new GameObject("Parent");
		cannonGo = Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
		cannonGo.transform.position = new Vector3(0, -5.46f, 0);
		cannonGo.transform.parent = parentGo.transform;
		numberLineGo = Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
		numberLineGo.transform.position = Vector3.zero;
		numberLineGo.transform.parent = parentGo.transform;
		numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
		numGo.transform.Find("Up").GetComponent<TextMesh>().text = upNum[m_currentTest] + "";
		numGo.transform.Find("Down").GetComponent<TextMesh>().text = downNum[m_currentTest] + "";
		numGo.transform.position = new Vector3(0, 3.25f, 0);
		numGo.transform.parent = parentGo.transform;
		if (numType[m_currentTest] == ".")
		{
			decimalGo = Instantiate(Section4_Prefab.transform.Find("Decimal").gameObject);
			// Divides as floats and converts to decimal for display, e.g. 3 over 4 shows "0.75".
			decimalGo.transform.GetComponent<TextMesh>().text = ((decimal)((float)upNum[m_currentTest] / (float)downNum[m_currentTest])).ToString();
			decimalGo.transform.position = new Vector3(-0.6f, 3.25f, 0);
			decimalGo.transform.parent = parentGo.transform;
			// In decimal rounds the fraction waits hidden to the right and is revealed after the
			// shot as "decimal = fraction".
			numGo.transform.position = new Vector3(4, decimalGo.transform.position.y, 0);
			numGo.SetActive(false);
		}
		bombGo = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
		// The half-transparent bomb serves as the aiming marker until firing makes it opaque.
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
		bombGo.transform.position = Vector3.zero;
		bombGo.transform.parent = parentGo.transform;
		
		for (int i = 0;i < 6;i++)
		{
			cannonGo.transform.Find("Up/FullLine/" + i).gameObject.SetActive(true);
		}
		if (m_currentLevel == 0)
		{
			for (int i = 1; i < 10;i++)
			{
				numberLineGo.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Called every frame while the game is not blocked; it only aims while the button is held, no
	/// animation runs and the pointer is between y = -6 and 5.
	/// </summary>
	private void iOSMove()
	{
		Vector2 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		float x = p.x;
		float y = p.y;
		if (Input.GetMouseButton(0) && m_duringAnimation == false && y < 5 && y > -6)
		{
			Vector3 cannonPos = cannonGo.transform.Find("Up").position;
			Vector3 pos = new Vector3(x, y, 0);
			float k;
			// The pointer and the barrel pivot define a line y = kx + b; its x-intercept -b/k is
			// the landing point on the number line at y = 0.
			if (x != 0)
			k = (cannonPos.y - pos.y) / (cannonPos.x - pos.x);
			else
			k = 0;
			float b =  cannonPos.y - cannonPos.x * k;
			// An intercept beyond the line's ends is clamped by re-aiming at (-7.5, 0) or (7.5,
			// 0); e.g. pivot (0, -5), pointer (1, -4.5): k = 0.5, b = -5, intercept 10, so the aim
			// becomes (7.5, 0).
			if (-b / k < -7.5f || -b / k > 7.5f)
			{
				if(k < 0)
				pos = new Vector3(-7.5f, 0, 0);
				else
				pos = new Vector3(7.5f, 0, 0);
				k = (cannonPos.y - pos.y) / (cannonPos.x - pos.x);
				b =  cannonPos.y - cannonPos.x * k;
			}
			p_bomb = new Vector3(-b / k, 0, 0);
			bombGo.transform.position = p_bomb;
			float f;
			// Turns the slope into an angle offset by 90 degrees so an upright barrel points along
			// the line: k = -1 gives 45 (tilted left), k = 1 gives -45 (tilted right).
			if (k <= 0)
				f = Mathf.Atan(k) * 180 / Mathf.PI + 90;
			else
				f = Mathf.Atan(k) * 180 / Mathf.PI - 90;
			cannonGo.transform.Find("Up").eulerAngles = new Vector3(0, 0, f);
			// Each of the 14 guide dashes stays visible only if its far edge ends before the near
			// edge of the bomb marker, so the dotted path stops at the target.
			for (int i = 0;i < 14;i++)
			{
				float lineDistance;
				float bombDistance;
				lineDistance = Vector3.Distance(cannonGo.transform.Find("Up/FullLine/" + i).position, cannonPos) + cannonGo.transform.Find("Up/FullLine/" + i).GetComponent<Renderer>().bounds.size.y / 2;
				bombDistance = Vector3.Distance(bombGo.transform.position, cannonPos) - bombGo.transform.GetComponent<Renderer>().bounds.size.y / 2;
				if (lineDistance < bombDistance)
				{
					cannonGo.transform.Find("Up/FullLine/" + i).gameObject.SetActive(true);
				}
				else
				{
					cannonGo.transform.Find("Up/FullLine/" + i).gameObject.SetActive(false);
				}
			}
			ChangeiOSConfirmButton(true);
		}
	}
	
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton)
		{
			if (eventString == "enter")
			{
				if (m_confirmedResult)
				{
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if (eventString == "down")
			{
				m_confirmedResult = sender;
			}
		}
		if (sender == p_iOSConfirmButton && eventString == "down")
		{
			// Pressing confirm routes a grandchild of the cannon into MouseDown, which is exactly
			// what MouseDown checks for before firing.
			m_confirmedResult = cannonGo.transform.Find("Up/GameObject").gameObject;
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
	}

	/// <summary>
	/// All input is ignored while animating; the base class handles the event first and may set
	/// p_blocked.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked == true)
		{
			return;
		}
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Status bar children are handled by the base class only and never reach the aiming logic.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			// On desktop, any event other than "enter" or "down" is treated as an exit.
			if (eventString == "enter")
				MouseEnter(sender);
			else if (eventString == "down")
				MouseDown(sender);
			else
				MouseExit(sender);
		}
	}
	
	/// <summary>
	/// Fires only for objects whose grandparent is the cannon, such as the barrel's child used by
	/// the confirm button.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		if (sender.transform.parent.parent == cannonGo.transform)
		{
			StartCoroutine(StartAnimation());
		}
	}
	
	private void MouseExit(GameObject sender)
	{
	}
	
	private void MouseEnter(GameObject sender)
	{
	}
	
	/// <summary>
	/// Replaces the previous batch with num lines running from just below go to the top centre of
	/// each of the first num squares in array.
	/// </summary>
	private void drawBundleLines(List<GameObject> array, GameObject go, int num)
	{
		for (int i = 0; i < ListLines.Count; i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for (int i = 0; i < num; i++)
		{
			linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
			linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2);
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4(121f / 255, 165f / 255, 159f / 255, 1));
			line.Draw();
			ListLines.Add(line);
		}		
		// The vector canvas is switched to world space and raised in sorting order so the lines
		// draw among the sprites.
		if (GameObject.Find("VectorCanvas") && draw == false)
		{
			draw = true;
			GameObject Canvas = GameObject.Find("VectorCanvas");
			Canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			Canvas.GetComponent<Canvas>().sortingOrder = 2;
		}
		// Each batch is removed half a second later by DestroyLines.
		StartCoroutine(DestroyLines());
	}
	
	private IEnumerator DestroyLines()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;

		VectorLine.Destroy(ListLines);
	}
	
	/// <summary>
	/// Runs once per shot: squash the cannon, fly the bomb, show the value split into equal parts,
	/// place the true value, judge the hit, then call Finish.
	/// </summary>
	private IEnumerator StartAnimation()
	{
		m_duringAnimation = true;
		// The bomb restarts at the first guide dash, the muzzle, before flying to p_bomb.
		bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
		bombGo.SetActive(false);
		cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		bombGo.SetActive(true);
		iTween.MoveTo(bombGo, iTween.Hash("position", p_bomb, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);

		// The appended "  =  " is removed again later by splitting on spaces.
		if (numType[m_currentTest] == ".")
		{
			decimalGo.GetComponent<TextMesh>().text = decimalGo.GetComponent<TextMesh>().text + "  =  ";
			numGo.SetActive(true);
		}
		yield return new WaitForSeconds(0.2f);
		numGo.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61f / 255, 46f / 255, 49f / 255, 0.3f);
		numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(255f / 255, 255f / 255, 255f / 255, 0.3f);
		GameObject Text = Instantiate(numGo.transform.Find("Down").gameObject);
		Text.transform.position = numGo.transform.Find("Down").position;
		Text.transform.GetComponent<TextMesh>().color = new Vector4(121f / 255, 165f / 255, 159f / 255, 1);
		iTween.MoveTo(Text, iTween.Hash("x",0,"y",2,"easeType","Linear","time",0.5f));
		yield return new WaitForSeconds(0.5f);
		List<GameObject> squareList = new List<GameObject>();
		// The 15-unit line is cut into downNum equal squares; for 4 each is 3.75 wide with centres
		// at -5.625, -1.875, 1.875 and 5.625.
		float distance = 15.0f / downNum[m_currentTest];
		for (int i = 0; i < downNum[m_currentTest]; i++)
		{
			GameObject go = Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
			// Tenths get 0.02 extra width so neighbouring squares overlap slightly.
			if (downNum[m_currentTest] == 10)
			{
				go.transform.localScale = new Vector3(distance / go.transform.GetComponent<Renderer>().bounds.size.x + 0.02f, 1, 1);
			}
			else
			{
				go.transform.localScale = new Vector3(distance / go.transform.GetComponent<Renderer>().bounds.size.x, 1, 1);
			}
			go.transform.position = new Vector3(-7.5f + ((float)i + 0.5f) * distance, numberLineGo.transform.position.y + go.transform.GetComponent<Renderer>().bounds.size.y / 2, 0);
			// The edge pieces are scaled inversely to their parent so they do not stretch with the
			// square.
			go.transform.Find("Left").localScale = new Vector3(1 / go.transform.localScale.x + 0.2f, 1, 1);
			go.transform.Find("Right").localScale = new Vector3(1 / go.transform.localScale.x + 0.2f, 1, 1);
			squareList.Add(go);
		}
		// Lines from the flying denominator copy to every square show the whole being split into
		// downNum parts.
		drawBundleLines(squareList, Text, downNum[m_currentTest]);
		yield return new WaitForSeconds(0.6f);
		
		numGo.transform.Find("Up").GetComponent<TextMesh>().color = numGo.transform.Find("Down").GetComponent<TextMesh>().color;
		Text.GetComponent<TextMesh>().text = numGo.transform.Find("Up").GetComponent<TextMesh>().text;
		Text.transform.position = numGo.transform.Find("Up").position;
		iTween.MoveTo(Text, iTween.Hash("x",0,"y",2,"easeType","Linear","time",0.5f));
		yield return new WaitForSeconds(0.5f);
		// The first upNum squares are filled, then linked to the numerator copy.
		for (int i = 0;i < upNum[m_currentTest];i++)
		{
			squareList[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().color = new Vector4(171f / 255, 198f / 255, 195f / 255, 1);
		}
		drawBundleLines(squareList, Text, upNum[m_currentTest]);
		yield return new WaitForSeconds(0.6f);
		UnityEngine.GameObject.Destroy(Text);
		foreach (GameObject go in squareList)
		{
			UnityEngine.GameObject.Destroy(go);
		}
		// The true value sits at -7.5 + upNum times the part width; 3 over 4 gives -7.5 + 3 × 3.75
		// = 3.75.
		float distance1 = 15.0f / downNum[m_currentTest];
		numBorderGo = Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
		numBorderGo.transform.position = new Vector3(-7.5f + upNum[m_currentTest] * distance1, numberLineGo.transform.position.y, 0);
		numBorderGo.transform.parent = parentGo.transform;
		if (numType[m_currentTest] == "-")
		{
			GameObject gg = Instantiate(numGo);
			gg.transform.parent = numBorderGo.transform.Find("Box");
			gg.transform.Find("Up").GetComponent<TextMesh>().color = new Vector4(61f / 255, 46f / 255, 49f / 255, 1);
			gg.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61f / 255, 46f / 255, 49f / 255, 1);
			gg.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(255f / 255, 255f / 255, 255f / 255, 1);
			gg.transform.localScale = new Vector3(0.3f, 0.3f, 0);
			gg.transform.localPosition = Vector3.zero;
		}
		else
		{
			decimalGo.SetActive(false);
			// Keeps only the text before the first space, the decimal without the appended "  =
			// ".
			numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = decimalGo.transform.GetComponent<TextMesh>().text.Split(' ')[0];
		}
		numGo.SetActive(false);
		// A hit needs the true position within the bomb sprite's width, from its left edge to 0.09
		// short of its right edge.
		if (-7.5f + upNum[m_currentTest] * distance1 <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2 - 0.09f)
		{
			if (-7.5f + upNum[m_currentTest] * distance1 >= bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2)
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
		}
		else
		{
			m_currentTestIsCorrect = false;
		}
		if (m_currentTestIsCorrect == true)
		{
			bombGo.transform.Find("Explode").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			bombGo.transform.Find("Explode").gameObject.SetActive(false);
			bombGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
			iTween.ScaleTo(bombGo, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo(bombGo, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			bombGo.SetActive(false);
		}
		else
		{
			// On a miss a ground object is spawned and the bomb drops to its height.
			groundGo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			iTween.MoveTo(bombGo, iTween.Hash("y", groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(1f);
		Finish();
	}
	
	/// <summary>
	/// Success advances m_currentTest, so the next NewTest builds the following round; failure
	/// keeps the index.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress counts finished rounds over m_maxTest, e.g. 1 of 7 gives about 0.143.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
			// The player is parked off-screen at y = 100, then GetInformation moves it to the
			// right beacon after 0.7 seconds.
			p_player.transform.position = new Vector3(0, 100, 0);
			Invoke("GetInformation", 0.7f);
		}
		else
		{
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private void GetInformation()
	{
		p_player.transform.position = GameObject.Find("BeaconRight").transform.position;
	}
	
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Destroying parentGo removes everything built under it, including the bomb, number display
	/// and any border or ground, before the round is rebuilt.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		BuildSectionUI();
	}
	
	/// <summary>
	/// Redo is ignored once a shot is under way; it clears the hover, passes false to the confirm
	/// button and rebuilds the same round.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (m_duringAnimation)
		{
			return;
		}
		if (m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void InitBarrier()
	{
	}
}
