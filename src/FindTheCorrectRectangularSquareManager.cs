/*
 * Runs a shape test in which the player deletes every shape that does not belong to the target
 * group, then presses the judge button so the remaining shapes are sorted into labelled columns
 * and checked. Start loads the section prefab, precomputes random shape ids for all five tests,
 * and builds the first test. NewTest and RedoCurrentTest destroy the Parent object and rebuild
 * from the precomputed ids of the current test. Input reaches MouseActions, which is blocked while
 * m_duringAnimation is set, and leads either to ChangeCurrectShape for a shape or to
 * StartAnimation for the judge. Both coroutines end in Finish, which reports success or failure to
 * the base SectionManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FindTheCorrectRectangularSquareManager : SectionManager
{
	/// <summary>
	/// Number of tests per section; InitGameVariables builds this many shape sets and Finish
	/// divides progress by it.
	/// </summary>
	int m_maxTest = 5;
	GameObject parentGo;
	GameObject whiteBgGo;
	GameObject questionGo;
	GameObject judgeGo;
	/// <summary>
	/// Cleared only when a wrong shape is clicked; Finish then moves the player to the left beacon
	/// before reporting failure.
	/// </summary>
	bool rabbitIsWalk;
	int clickNum = 0;
	/// <summary>
	/// Shapes still on the board; ChangeCurrectShape removes deleted ones, so StartAnimation judges
	/// only what remains.
	/// </summary>
	List<GameObject> shapeList;
	/// <summary>
	/// One array of shape ids per test, indexed by m_currentTest; each id names a child of the
	/// prefab's Shape node.
	/// </summary>
	List<int[]> shapeNameList;
	/// <summary>
	/// Ids the player must keep: 1 to 5 below level 2, 1 to 2 from level 2 on. The judge check
	/// relies on these running consecutively from 1.
	/// </summary>
	int[] correctShapeArr;
	int m_currentTest = 0;
	int m_currentLevel;
	bool m_currentTestIsCorrect = false;
	bool m_duringAnimation = false;
	/// <summary>
	/// Object pressed on a tablet; a release counts as a click only if it lands on this same
	/// object.
	/// </summary>
	GameObject m_obj = null;

	GameObject Section_Prefab;

	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;

	/// <summary>
	/// Chinese numerals one to nine mapped to the values 1 to 9.
	/// </summary>
	enum chineseText
	{
		一 = 1,
		二,
		三,
		四,
		五,
		六,
		七,
		八,
		九,
	}

	/// <summary>
	/// LoadAssetBundle must run before InitAllfont and BuildSectionUI, which both read
	/// Section_Prefab, and InitGameVariables must fill shapeNameList before BuildSectionUI indexes
	/// it.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle(); 
		InitAllfont();

		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
		// Scales the prefab's own shape children to 0.8, so every instance later cloned from them
		// starts at that size.
		foreach (Transform item in Section_Prefab.transform.Find("Shape"))
		{
			item.localScale = Vector3.one * 0.8f;
		}
	}

	/// <summary>
	/// Precomputes the ids for every test. Example at level 1: correct ids 1 to 5, wrong ids 6 to
	/// 13; a test of 7 shapes with 2 correct takes two distinct ids from 1 to 5, then five distinct
	/// ids from 6 to 13. At level 2 only 1 and 2 are correct and 3 to 24 are wrong.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		int correctNum = 5;
		if (m_currentLevel >= 2)
		{
			correctNum = 2;
		}
		correctShapeArr = new int[correctNum];
		shapeNameList = new List<int[]>();
		for (int i = 1; i <= correctNum; i++)
		{
			correctShapeArr[i - 1] = i;
		}

		for (int i = 0; i < m_maxTest; i++)
		{
			List<int> correctList = new List<int>();
			List<int> falseList = new List<int>();
			// Integer Range excludes its upper bound, so each test has 6 or 7 shapes.
			int ShapeNum = UnityEngine.Random.Range(6, 8);
			int[] nameArr = new int[ShapeNum];
			foreach (int item in correctShapeArr)
			{
				correctList.Add(item);
			}
			if (m_currentLevel != 1)
			{
				for (int j = correctNum + 1; j <= 24; j++)
				{
					falseList.Add(j);
				}
			}
			else//第一关
			{
				for (int j = correctNum + 1; j <= 13; j++)
				{
					falseList.Add(j);
				}
			}
			// 1 to 3 correct shapes, or 1 to 2 from level 2 on, where only two correct ids exist.
			int correctShapeNum = UnityEngine.Random.Range(1, 4);
			if (m_currentLevel >= 2)
			{
				correctShapeNum = UnityEngine.Random.Range(1, 3);
			}
			for (int j = 0; j < correctShapeNum; j++)
			{
				int tempName = correctList[UnityEngine.Random.Range(0, correctList.Count)];
				nameArr[j] = tempName;
				// Removing the picked id keeps ids within one test distinct.
				correctList.Remove(tempName);
			}
			for (int j = 0; j < ShapeNum - correctShapeNum; j++)
			{
				int tempName = falseList[UnityEngine.Random.Range(0, falseList.Count)];
				nameArr[j + correctShapeNum] = tempName;
				falseList.Remove(tempName);
			}

			shapeNameList.Add(nameArr);
		}
	}

	private void InitAllfont()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		// Set on the prefab's question text, so the copy made in BuildSectionUI and the column
		// labels cloned from it carry this font; the renderer's material is switched to the font's
		// material alongside it.
		Section_Prefab.transform.Find("Question/Text").GetComponent<TextMesh>().font = chineseFont;
		Section_Prefab.transform.Find("Question/Text").GetComponent<MeshRenderer>().material = chineseFont.material;
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	/// <summary>
	/// Builds one test under a fresh Parent object so NewTest can tear it all down with one
	/// Destroy, and resets the per-test flags, including m_duringAnimation.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9, -3.5f, 0);
		m_duringAnimation = false;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite =
			p_assetBundle.LoadAsset<Sprite>("section3_Bg");
		parentGo = new GameObject("Parent");
		clickNum = 0;

		m_obj = null;
		rabbitIsWalk = true;
		shapeList = new List<GameObject>();

		questionGo = GameObject.Instantiate(Section_Prefab.transform.Find("Question").gameObject);
		questionGo.transform.parent = parentGo.transform;
		questionGo.transform.position = new Vector3(-1f, 4.31f);
		// Only level 2 replaces the prompt, asking the player to delete the shapes that are not
		// squares; other levels keep the prefab's text.
		if (m_currentLevel == 2)
		{
			questionGo.transform.Find("Text").GetComponent<TextMesh>().text = "请将不是正方形的图形删掉";
		}

		judgeGo = GameObject.Instantiate(Section_Prefab.transform.Find("Judge").gameObject);
		judgeGo.transform.parent = parentGo.transform;
		judgeGo.transform.position = new Vector3(4.34f, 4.31f);
		judgeGo.name = "Judge";

		whiteBgGo = GameObject.Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
		whiteBgGo.transform.parent = parentGo.transform;
		whiteBgGo.transform.position = new Vector3(0, -0.17f);

		int[] currentShapeArr = shapeNameList[m_currentTest];

		foreach (int item in currentShapeArr)
		{
			GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/" + item).gameObject);
			go.transform.parent = whiteBgGo.transform;
			go.GetComponent<SpriteRenderer>().color = new Vector4(255 / 255f, 163 / 255f, 163 / 255f, 255 / 255f);
			// The collider gives the sprite a clickable outline.
			go.AddComponent<PolygonCollider2D>();
			go.AddComponent<OnMouseAction>();
			shapeList.Add(go);
			// Renamed to its bare id because ChangeCurrectShape and StartAnimation read the id
			// back with int.Parse.
			go.name = item.ToString();
		}

		RandomTarget(shapeList, new Vector2(-5.7f, 5.7f), new Vector2(-2.55f, 2.2f));
	}

	/// <summary>
	/// Places each shape by rejection sampling: a random point is redrawn until, against every
	/// shape already placed, it is clear on the x axis or on the y axis. Sizes come from renderer
	/// bounds, and positions are applied only after all are chosen.
	/// </summary>
	private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
	{
		float[] target_x = new float[Ist.Count];
		float[] target_y = new float[Ist.Count];
		bool goAgain = false;
		for (int i = 0; i < Ist.Count; i++)
		{
			goAgain = true;

			while (goAgain)
			{
				bool Ok = true;
				bool Ok_x = true;
				bool Ok_y = true;

				float x = UnityEngine.Random.Range(Pos_x.x, Pos_x.y);
				float y = UnityEngine.Random.Range(Pos_y.x, Pos_y.y);

				if (i == 0)
				{
					target_x[i] = x;
					target_y[i] = y;
					goAgain = false;
				}
				else if (i > 0)
				{
					for (int j = 0; j < i; j++)
					{
						// Clear on x when right of shape j by both half-widths plus a 0.1 margin,
						// or left of it by the distance checked next.
						if (target_x[j] + Ist[j].GetComponent<Renderer>().bounds.size.x / 2 + Ist[i].GetComponent<Renderer>().bounds.size.x / 2 + 0.1f < x)
						{
						}
						else
						{
							if (target_x[j] - Ist[j].GetComponent<Renderer>().bounds.size.x - Ist[i].GetComponent<Renderer>().bounds.size.x / 2 - 0.1f > x)
							{
							}
							else
							{
								Ok_x = false;
							}
						}
						if (target_y[j] + Ist[j].GetComponent<Renderer>().bounds.size.y / 2 + Ist[i].GetComponent<Renderer>().bounds.size.y / 2 + 0.1f < y)
						{
						}
						else
						{
							if (target_y[j] - Ist[j].GetComponent<Renderer>().bounds.size.y - Ist[i].GetComponent<Renderer>().bounds.size.y / 2 - 0.1f > y)
							{
							}
							else
							{
								Ok_y = false;
							}
						}
						// A clash needs overlap on both axes with the same shape; the flags are
						// reset before the next shape j.
						if (!Ok_x && !Ok_y)
						{
							Ok = false;
							break;
						}
						Ok_x = true;
						Ok_y = true;
					}
				}
				if (Ok)
				{
					target_x[i] = x;
					target_y[i] = y;
					goAgain = false;
				}
			}
		}

		for (int i = 0; i < Ist.Count; i++)
		{
			Ist[i].transform.position = new Vector3(target_x[i], target_y[i], 0);
		}
	}

	/// <summary>
	/// A press highlights and records the object, and the action fires on release over it; leaving
	/// first clears m_obj through MouseExit, cancelling the click.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (eventString == "down")
		{
			MouseEnter(sender);
		}
		if (eventString == "up" && m_obj == sender)
		{
			m_obj = null;
			MouseDown(sender);
		}
		if (eventString == "exit" && m_obj == sender)
		{
			MouseExit(sender);
		}
	}

	/// <summary>
	/// Input is ignored while an animation runs; after base handling, the redo button acts on press
	/// and status bar children get no shape handling.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);

		if (this.p_blocked)
			return;
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		if (sender.transform.parent == this.p_statusBar.transform)
			return;

		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			if (eventString == "down")
			{
				MouseDown(sender);
			}
			if (eventString == "exit")
			{
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// A shape press starts its deletion over 6 stages in 1 second; the judge press starts the
	/// check.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		if (sender.name != "Judge")
		{
			StartCoroutine(ChangeCurrectShape(sender, 6, 1f));
		}
		else
		{
			StartCoroutine(StartAnimation());
		}
	}

	void MouseExit(GameObject sender)
	{
		m_obj = null;
		if (sender.name != "Judge")
		{
			sender.GetComponent<SpriteRenderer>().color = new Vector4(255 / 255f, 163 / 255f, 163 / 255f, 255 / 255f);
		}
		else
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Darker tint on a shape, or the judge's Enter child shown, marks the hovered object;
	/// MouseExit restores the idle pink.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		if (sender.name != "Judge")
		{
			sender.GetComponent<SpriteRenderer>().color = new Vector4(215 / 255f, 117 / 255f, 117 / 255f, 255 / 255f);
		}
		else
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Deleting a shape outside correctShapeArr is right: it shrinks away while fading copies trail
	/// it. Deleting a correct shape is wrong and ends the test at once.
	/// </summary>
	IEnumerator ChangeCurrectShape(GameObject shape, int stage, float time)
	{
		m_duringAnimation = true;
		shape.GetComponent<SpriteRenderer>().color = new Vector4(215 / 255f, 117 / 255f, 117 / 255f, 255 / 255f);
		bool clickIsTrue = true;
		foreach (int item in correctShapeArr)
		{
			if (int.Parse(shape.name) == item)
			{
				clickIsTrue = false;
				break;
			}
		}
		if (clickIsTrue)
		{
			// Removed first so the judge no longer counts it; the object itself stays, shrunk to
			// zero scale.
			shapeList.Remove(shape);
			List<GameObject> destroyList = new List<GameObject>();
			// A hidden template that takes the shape's scale and sorting order after each stage,
			// so every ghost starts as the shape looked then.
			GameObject initGo = GameObject.Instantiate(shape);
			initGo.transform.position = shape.transform.position;
			initGo.transform.parent = parentGo.transform;
			destroyList.Add(initGo);
			initGo.SetActive(false);
			for (int i = stage; i > 0; i--)
			{
				GameObject go = GameObject.Instantiate(initGo);
				go.SetActive(true);
				go.transform.position = initGo.transform.position;
				go.transform.parent = parentGo.transform;
				destroyList.Add(go);
				// Raising the shape's order each stage keeps it drawn above the newest ghost.
				shape.GetComponent<SpriteRenderer>().sortingOrder += 1;
				// Ghosts fade over shrinking spans: with time 1 and 6 stages, 1, 5/6, 4/6 down to
				// 1/6 seconds.
				iTween.ColorTo(go, iTween.Hash("a", 0,
					"easeType", "Linear",
					"time", time * i / stage));
				// The target is a fraction of the current scale, so shrinking compounds: 5/6, then
				// 4/6 of that, down to 0 at the last stage, each step lasting time/stage.
				iTween.ScaleTo(shape, iTween.Hash("x", (float)(i - 1) / stage * shape.transform.localScale.x,
					"y", (float)(i - 1) / stage * shape.transform.localScale.y,
					"easeType", "Linear",
					"time", time / stage));
				yield return new WaitForSeconds(time / stage);
				initGo.transform.localScale = shape.transform.localScale;
				initGo.GetComponent<SpriteRenderer>().sortingOrder = shape.GetComponent<SpriteRenderer>().sortingOrder;
			}
			yield return new WaitForSeconds(0.2f);

			foreach (GameObject go in destroyList)
			{
				GameObject.Destroy(go);
			}
			m_duringAnimation = false;
		}
		else
		{
			// Flashes red on even steps, ending red after five 0.2 second steps.
			for (int i = 0; i < 5; i++)
			{
				Vector4 g_color;
				if (i % 2 == 0)
				{
					g_color = Color.red;
				}
				else
				{
					g_color = new Vector4(215 / 255f, 117 / 255f, 117 / 255f, 255 / 255f);
				}
				shape.GetComponent<SpriteRenderer>().color = g_color;
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect = false;
			rabbitIsWalk = false;
			Finish();
		}
	}
	/// <summary>
	/// Locks the remaining shapes, sorts them into up to three labelled columns, and decides the
	/// result.
	/// </summary>
	IEnumerator StartAnimation()
	{
		m_duringAnimation = true;
		foreach (GameObject item in shapeList)
		{
			item.GetComponent<PolygonCollider2D>().enabled = false;
		}
		// Columns go in order to non-empty groups only, so with no squares the rectangles take the
		// first column at x -5.2.
		Vector3[] po_Arr = { new Vector3(-5.2f, 2.55f, 0), new Vector3(-2.6f, 2.55f, 0), new Vector3(0, 2.55f, 0) };

		int typeNum = 0;
		List<GameObject> squareList = new List<GameObject>();
		List<GameObject> rectangleList = new List<GameObject>();
		List<GameObject> otherList = new List<GameObject>();

		foreach (GameObject go in shapeList)
		{
			// Ids 1 to 2 are squares, 3 to 5 rectangles, above 5 other shapes.
			if (int.Parse(go.name) <= 2)
			{
				squareList.Add(go);
			}
			if (int.Parse(go.name) >= 3 && int.Parse(go.name) <= 5)
			{
				rectangleList.Add(go);
			}
			if (int.Parse(go.name) > 5)
			{
				otherList.Add(go);
			}
		}
		if (squareList.Count != 0)
		{
			GameObject textGo = GameObject.Instantiate(questionGo.transform.Find("Text").gameObject);
			textGo.transform.position = po_Arr[typeNum];
			textGo.transform.parent = parentGo.transform;
			textGo.GetComponent<TextMesh>().text = "正方形";
			sortOfVertical(squareList, po_Arr[typeNum]);
			typeNum++;
		}

		if (rectangleList.Count != 0)
		{
			GameObject textGo = GameObject.Instantiate(questionGo.transform.Find("Text").gameObject);
			textGo.transform.position = po_Arr[typeNum];
			textGo.transform.parent = parentGo.transform;
			textGo.GetComponent<TextMesh>().text = "长方形";
			sortOfVertical(rectangleList, po_Arr[typeNum]);
			typeNum++;
		}
		if (otherList.Count != 0)
		{
			GameObject textGo = GameObject.Instantiate(questionGo.transform.Find("Text").gameObject);
			textGo.transform.position = po_Arr[typeNum];
			textGo.transform.parent = parentGo.transform;
			textGo.GetComponent<TextMesh>().text = "其他形状";
			sortOfVertical(otherList, po_Arr[typeNum]);
			typeNum++;
		}

		yield return new WaitForSeconds(0.5f);
		// Below level 2 squares and rectangles may remain; from level 2 on only squares may.
		if ((m_currentLevel < 2 && otherList.Count == 0) || (m_currentLevel >= 2 && otherList.Count == 0 && rectangleList.Count == 0))
		{
			m_currentTestIsCorrect = true;
		}
		else
		{
			m_currentTestIsCorrect = false;
			float min_x = 8f;
			List<GameObject> falseGoList = new List<GameObject>();
			foreach (GameObject go in shapeList)
			{
				// Ids above the last correct id are exactly the ones that should have been deleted
				// at this level.
				if (int.Parse(go.name) > correctShapeArr[correctShapeArr.Length - 1])
				{
					falseGoList.Add(go);
				}
			}
			foreach (GameObject go in falseGoList)
			{
				go.GetComponent<SpriteRenderer>().color = Color.red;
			}
			yield return new WaitForSeconds(0.2f);
			foreach (GameObject go in falseGoList)
			{
				go.GetComponent<SpriteRenderer>().color = new Vector4(255 / 255f, 163 / 255f, 163 / 255f, 255 / 255f);
			}
			yield return new WaitForSeconds(0.2f);
			foreach (GameObject go in falseGoList)
			{
				go.GetComponent<SpriteRenderer>().color = Color.red;
			}
			yield return new WaitForSeconds(0.2f);
			foreach (GameObject go in falseGoList)
			{
				go.GetComponent<SpriteRenderer>().color = new Vector4(255 / 255f, 163 / 255f, 163 / 255f, 255 / 255f);
			}
			yield return new WaitForSeconds(0.2f);
			foreach (GameObject go in falseGoList)
			{
				go.GetComponent<SpriteRenderer>().color = Color.red;
			}
			yield return new WaitForSeconds(0.2f);

			// min_x tracks the leftmost left edge of the wrong shapes, and each drops so its
			// bottom rests at y -5.
			foreach (GameObject go in falseGoList)
			{
				if (go.transform.position.x - go.GetComponent<Renderer>().bounds.size.x / 2 < min_x)
				{
					min_x = go.transform.position.x - go.GetComponent<Renderer>().bounds.size.x / 2;
				}
				iTween.MoveTo(go, iTween.Hash(
					"y", -5f + go.GetComponent<Renderer>().bounds.size.y / 2,
					"easeType", iTween.EaseType.easeInOutSine,
					"time", 0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			// The middle beacon moves to that leftmost edge.
			p_beaconMiddle.transform.position = new Vector3(min_x, 0);
		}
		yield return new WaitForSeconds(0.5f);
		Finish();
	}

	/// <summary>
	/// Stacks shapes downward from 0.5 below the label with 0.05 gaps, starting a new column 2.6 to
	/// the right when the next shape's bottom would pass -3.66. Example: from a label at y 2.55, a
	/// shape 1 tall centres at 1.55 and the next starts at 1.0.
	/// </summary>
	void sortOfVertical(List<GameObject> shapeSortList, Vector3 originaL_Po)
	{
		float x = originaL_Po.x;
		float y = originaL_Po.y - 0.5f;
		foreach (GameObject item in shapeSortList)
		{
			if (y - item.GetComponent<Renderer>().bounds.size.y < -3.66f)
			{
				y = originaL_Po.y - 0.5f;
				x += 2.6f;
			}
			item.transform.position = new Vector3(x, y - item.GetComponent<Renderer>().bounds.size.y / 2, 0);
			y -= item.GetComponent<Renderer>().bounds.size.y + 0.05f;
		}
	}

	/// <summary>
	/// Success advances m_currentTest before computing progress, so after the third pass factor is
	/// 3/5 = 0.6. Failure leaves it unchanged, so a rebuilt test reuses the same ids.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;

			float factor = (float)m_currentTest / m_maxTest;

			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(factor);
		}
		else
		{
			// Only a wrong click clears rabbitIsWalk; a failed judgement keeps it true and skips
			// this reposition.
			if (!rabbitIsWalk)
			{
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	protected override void NewTest()
	{
		// Destroying Parent removes the question, judge, background with its shapes, column labels
		// and leftover ghosts together before rebuilding for m_currentTest.
		GameObject.Destroy(parentGo);
		BuildSectionUI();
	}

	void RedoCurrentTest()
	{
		// Refused while an animation runs; otherwise the current test is rebuilt with its same
		// ids, scattered anew.
		if (m_duringAnimation)
			return;

		if (m_confirmedResult)
			MouseExit(m_confirmedResult);

		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	void InitBarrier()
	{
	}
}
