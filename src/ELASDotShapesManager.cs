/*
 * A Unity section manager for a dot-joining shape exercise: each of seven rounds shows two or
 * three quadrilateral or triangle shapes whose outlines are scattered as loose dots, and the
 * player joins dots into closed chains of stretched line segments. Start runs LoadAssetBundle,
 * then InitGameVariables, which rolls every round's shapes, angles and positions up front, then
 * BuildSectionUI. MouseActions routes clicks to MouseDown, which grows the open chain in
 * m_dot/m_dotLine while Update stretches its last segment to the pointer. Pressing the go object
 * runs PlayerGo, which checks up to four closed chains through SetMoveRect; a chain of coroutines
 * and iTween callbacks then lowers matched outlines onto their shapes, carries wrong chains over
 * unmatched shapes, and calls Finish. m_duringAnimation blocks input throughout, and NewTest
 * destroys everything under m_parent before rebuilding.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ELASDotShapesManager : SectionManager
{
/// <summary>
/// Holder for everything built in one round (shapes, drawn segments, error wrappers), so NewTest
/// can remove the round by destroying this one object.
/// </summary>
private GameObject m_parent;
private GameObject m_blue;
private GameObject m_go;
private GameObject m_iosClickObj;

/// <summary>
/// Index of the round being played, from 0 up to m_maxTest; it only advances in Finish on a correct
/// round.
/// </summary>
private int m_currentTest;
private bool m_currentTestIsCorrect;
/// <summary>
/// While true, MouseActions ignores all input and Update stops stretching the segment.
/// </summary>
private bool m_duringAnimation;
private int m_currentLevel;

/// <summary>
/// Per round, 0 means quadrilaterals and 1 means triangles; this also picks the expected corner
/// count (4 or 3) in SetMoveRect.
/// </summary>
private int[] m_Num;
/// <summary>
/// Per round, an index into m_quadrilateralPrefabs or m_trianglePrefabs for each shape; its length
/// (2 or 3) sets how many shapes appear.
/// </summary>
private int[][] m_rectIndex;
/// <summary>
/// One-based slot (1 to 4) that receives the next closed chain; there are slots for four closed
/// chains.
/// </summary>
private int m_clickNun;
/// <summary>
/// Per-round world positions and z angles that each shape's "line" outline is moved to, parallel to
/// m_rectIndex.
/// </summary>
private Vector3[][] m_setPos;
private float[][] m_setRotate;

/// <summary>
/// True while a chain is open, so Update keeps pointing its last segment at the pointer.
/// </summary>
private bool m_isDrawLine;

private GameObject m_rectPrefab;
private GameObject m_LinePrefab;
private GameObject m_bluePrefab;
private GameObject m_linesPrefab;
private GameObject m_BK;
private GameObject m_BK1;
private GameObject m_goPrefab;

private List<GameObject> m_quadrilateral = new List<GameObject>();
private List<GameObject> m_triangle = new List<GameObject>();

/// <summary>
/// The chain being drawn; m_dot1 to m_dot4 hold closed chains, and each has a parallel segment list
/// in which segment i runs from dot i to the next dot.
/// </summary>
private List<GameObject> m_dot = new List<GameObject>();
private List<GameObject> m_dot1 = new List<GameObject>();
private List<GameObject> m_dot2 = new List<GameObject>();
private List<GameObject> m_dot3 = new List<GameObject>();
private List<GameObject> m_dot4 = new List<GameObject>();

private List<GameObject> m_dotLine = new List<GameObject>();
private List<GameObject> m_dotLine1 = new List<GameObject>();
private List<GameObject> m_dotLine2 = new List<GameObject>();
private List<GameObject> m_dotLine3 = new List<GameObject>();
private List<GameObject> m_dotLine4 = new List<GameObject>();

/// <summary>
/// Dots not yet clicked; PlayerGo destroys whatever is left here before the check.
/// </summary>
private List<GameObject> m_dotArray = new List<GameObject>();
/// <summary>
/// Vertical guide lines built by SetMoveRect, one per checked chain, hidden until
/// MoveCorrectLienDown.
/// </summary>
private List<GameObject> m_moveLine = new List<GameObject>();
private List<GameObject> m_error = new List<GameObject>();
/// <summary>
/// Objects animated after the check: matched outlines, still named "line", and wrappers for wrong
/// chains, named "error"; the coroutines tell them apart by name.
/// </summary>
private List<GameObject> m_moveRect = new List<GameObject>();

private int m_maxTest = 7;

private List<GameObject> m_quadrilateralPrefabs = new List<GameObject>();
private List<GameObject> m_trianglePrefabs = new List<GameObject>();


	/// <summary>
	/// The order matters: BuildSectionUI reads the prefabs from LoadAssetBundle and the per-round
	/// arrays from InitGameVariables.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();

	
	}

	private void Update()
	{
		if (!m_duringAnimation)
		{
			// Points the last segment at the pointer. The segment's pivot sits on its dot, so the
			// angle comes from atan2 of the offset, and the x scale is the distance divided by the
			// unscaled prefab width; a distance of 2 with a prefab width of 0.5 gives a scale of
			// 4.
			if (m_isDrawLine && m_dotLine.Count > 0 && !p_blocked)
			{
				Vector3 diff = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10)) - m_dotLine[m_dotLine.Count - 1].transform.position;
				diff.Normalize();

				float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
				m_dotLine[m_dotLine.Count - 1].transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
				float a = Vector3.Distance(m_dotLine[m_dotLine.Count - 1].transform.position, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10)));
				m_dotLine[m_dotLine.Count - 1].transform.localScale = new Vector3(Mathf.Abs(a) / m_linesPrefab.GetComponent<Renderer>().bounds.size.x, 1, 1);
			}
		}
	}

	protected override void LoadAssetBundle()
	{
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BJ");
		m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section4_BJ_1");
		m_LinePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Line");
		m_bluePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_blue");
        m_linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_lines");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rect");
		// Children named "1" to "5" become quadrilateral prefabs and "7" to "11" triangle prefabs,
		// five of each; child "6" is skipped.
		for (int i = 1; i <= 11; i++)
		{
			if (i < 6)
			{
				m_quadrilateralPrefabs.Add(m_rectPrefab.transform.Find(i.ToString()).gameObject);
			}
            else if (i > 6)
			{
				m_trianglePrefabs.Add(m_rectPrefab.transform.Find(i.ToString()).gameObject);
			}
		}


		m_goPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_go");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		int QuadrilateralCount = m_quadrilateralPrefabs.Count;
		int TriangleCount = m_trianglePrefabs.Count;

		m_setPos = new Vector3[m_maxTest][];
		m_setRotate = new float[m_maxTest][];

		m_Num = new int[m_maxTest];
		m_rectIndex = new int[m_maxTest][];

		for (int i = 0; i < m_maxTest; i++)
		{
			// Level 0 uses only quadrilaterals, level 1 only triangles, and any higher level picks
			// 0 or 1 per round (the int Range excludes its max).
			if (m_currentLevel == 0)
			{
				m_Num[i] = 0;
			}
			else if (m_currentLevel == 1)
			{
				m_Num[i] = 1;
			}
			else
			{
				m_Num[i] = UnityEngine.Random.Range(0, 2);
			}

			// With seven rounds, i/7 exceeds 0.5 from i = 4 onward, so on levels 0 and 1 the last
			// three rounds get three shapes at x = -4, 0 and 4. Every other round gets two shapes
			// at random x.
			if ((float)i / (float)m_maxTest > 0.5f && m_currentLevel < 2)
			{
				m_rectIndex[i] = new int[3];
				m_setRotate[i] = new float[3];
				m_setPos[i] = new Vector3[3];
				for (int j = 0; j < 3; j++)
				{
					m_rectIndex[i][j] = UnityEngine.Random.Range(0, m_Num[i] == 0 ? QuadrilateralCount : TriangleCount);
					m_setRotate[i][j] = UnityEngine.Random.Range(0, 360f);
					m_setPos[i][j] = new Vector3(-4f + j * 4f, UnityEngine.Random.Range(-1f, 1.5f), 0f);
				}
			}
			else
			{
				m_rectIndex[i] = new int[2];
				m_setRotate[i] = new float[2];
				m_setPos[i] = new Vector3[2];
				for (int j = 0; j < 2; j++)
				{
					m_rectIndex[i][j] = UnityEngine.Random.Range(0, m_Num[i] == 0 ? QuadrilateralCount : TriangleCount);
					m_setRotate[i][j] = UnityEngine.Random.Range(0, 360f);
					m_setPos[i][j] = new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-1f, 1.5f), 0f);
				}
			}

		}
		m_currentTestIsCorrect = true;

		// Places the blue strip so that its top edge sits at y = -6 plus its height; the shapes
		// and player are then set on its y position.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		m_blue = GameObject.Instantiate(m_bluePrefab);
		m_blue.transform.position = new Vector3(0, -6 + m_blue.GetComponent<Renderer>().bounds.size.y);

		GameObject BK1 = GameObject.Instantiate(m_BK1);
		BK1.transform.position = new Vector3(0,5.6f,0);
	}

	/// <summary>
	/// Starts with input blocked; level 0 unblocks it through IsClick after the animation, other
	/// levels at the end of the setup.
	/// </summary>
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");
		m_duringAnimation = true;
		m_isDrawLine = false;

		m_clickNun = 1;

        // Quadrilaterals are spaced 4 units apart and triangles 3, starting at x = -3. Each
        // shape's "line" child holds the outline sprite, and the children of that outline are the
        // clickable dots.
        for (int i = 0; i < m_rectIndex[m_currentTest].Length; i++)
		{
            if (m_Num[m_currentTest] == 0)
            {
                m_quadrilateral.Add(GameObject.Instantiate(m_quadrilateralPrefabs[m_rectIndex[m_currentTest][i]]));
                m_quadrilateral[i].transform.position = new Vector3(-3f + (i * 4f), m_blue.transform.position.y,0);
                m_quadrilateral[i].transform.SetParent(m_parent.transform);
                foreach (Transform child in m_quadrilateral[i].transform.Find("line"))
                {
                    m_dotArray.Add(child.gameObject);
                }
            }
            else if (m_Num[m_currentTest] == 1)
            {
                m_triangle.Add(GameObject.Instantiate(m_trianglePrefabs[m_rectIndex[m_currentTest][i]]));
                m_triangle[i].transform.position = new Vector3(-3f + (i * 3f), m_blue.transform.position.y, 0);
                m_triangle[i].transform.SetParent(m_parent.transform);
                foreach (Transform child in m_triangle[i].transform.Find("line"))
                {
                    m_dotArray.Add(child.gameObject);
                }
            }
		}

		// On level 0 the outline is shown gliding from its shape to its scattered place over 1.1
		// s; IsClick is timed just after that (1.15 s) to hide it.
		if (m_currentLevel == 0)
		{
			for (int i = 0; i < m_quadrilateral.Count; i++)
			{
				iTween.RotateTo(m_quadrilateral[i].transform.Find("line").gameObject, iTween.Hash("z", m_setRotate[m_currentTest][i], "easeType", "linear", "time", 1.1f));
				iTween.MoveTo(m_quadrilateral[i].transform.Find("line").gameObject, iTween.Hash("x", m_setPos[m_currentTest][i].x, "y", m_setPos[m_currentTest][i].y, "easeType", "linear", "time", 1.1f));
			}

			for (int i = 0; i < m_triangle.Count; i++)
			{
				iTween.RotateTo(m_triangle[i].transform.Find("line").gameObject, iTween.Hash("z", m_setRotate[m_currentTest][i], "easeType", "linear", "time", 1.1f));
				iTween.MoveTo(m_triangle[i].transform.Find("line").gameObject, iTween.Hash("x", m_setPos[m_currentTest][i].x, "y", m_setPos[m_currentTest][i].y, "easeType", "linear", "time", 1.1f));
			}

			Invoke("IsClick", 1.15f);
		}
		else
		{
			// Above level 0 the outline is placed and hidden at once, so only the dots show where
			// it went.
			for (int i = 0; i < m_quadrilateral.Count; i++)
			{
				m_quadrilateral[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
				m_quadrilateral[i].transform.Find("line").eulerAngles = new Vector3(0f, 0f, m_setRotate[m_currentTest][i]);
				m_quadrilateral[i].transform.Find("line").position = m_setPos[m_currentTest][i];
            }

			for (int i = 0; i < m_triangle.Count; i++)
			{
				m_triangle[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
				m_triangle[i].transform.Find("line").eulerAngles = new Vector3(0f, 0f, m_setRotate[m_currentTest][i]);
				m_triangle[i].transform.Find("line").position = m_setPos[m_currentTest][i];
            }
			m_duringAnimation = false;
		}		

		// The go object is created once and outlives rounds, because it is not parented under
		// m_parent.
		if (!(bool)m_go)
		{
			m_go = GameObject.Instantiate(m_goPrefab);
			m_go.transform.position = new Vector3(7f, -3.5f);
		}
		m_go.SetActive(false);

		p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
		p_player.transform.position = new Vector3(-7f, m_blue.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y/2 - 0.04f, 0f);

		m_currentTestIsCorrect = true;

		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
	}

	void IsClick()
	{
		// Hides the outline sprites so only their dots stay visible, then allows input.
		for (int i = 0; i < m_quadrilateral.Count; i++)
		{
			m_quadrilateral[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
        }

		for (int i = 0; i < m_triangle.Count; i++)
		{
			m_triangle[i].transform.Find("line").GetComponent<SpriteRenderer>().enabled = false;
		}
		m_duringAnimation = false;
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
			return;

		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;

		// The redo button rebuilds the round; the event still falls through to the checks below.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Status bar children are handled only by the base class.
		if (sender.transform.parent == p_statusBar.transform)
			return;

		if (eventString == "enter")
		{
			if (sender != m_go)
			{
				MouseEnter(sender);
			}
			else
			{
				m_go.transform.Find("enter").gameObject.SetActive(true);
			}
		}

		if (eventString == "exit")
		{
			if (sender != m_go)
			{
				MouseExit(sender);
			}
			else
			{
				m_go.transform.Find("enter").gameObject.SetActive(false);
			}
		}

		// A press on the go object blocks input and starts the check; any other press goes to dot
		// handling.
		if (eventString == "down")
		{
			if (sender != m_go)
			{
				MouseDown(sender);
			}
			else
			{
				m_duringAnimation = true;
				m_go.transform.Find("enter").gameObject.SetActive(false);
				PlayerGo();
			}
		}
	}

	/// <summary>
	/// Adds a dot to the open chain, or closes the chain when the first dot is pressed again.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		// A chain of one or two dots cannot be closed, so pressing its first dot again is ignored
		// until at least three dots are in it.
		if (m_dot.Count > 0 && m_dot.Count < 3 && sender == m_dot[0])
		{
			return;
		}
		sender.transform.localScale = new Vector3(1f, 1f, 1f);
		sender.transform.Find("enter").gameObject.SetActive(true);

		bool b = false;
        // Every dot after the first loses its click handler and collider so it can be used once.
        // The first dot keeps them, which is what lets the player close the chain on it.
        if (m_dot.Count>0)
	    {
            Destroy(sender.GetComponent<OnMouseAction>());
            Destroy(sender.GetComponent<CircleCollider2D>());
	    }
		for (int i = 0; i < m_dot.Count; i++)
		{
			if (m_dot[i] == sender)
			{
				b = true;
			}
		}

		// Ends the segment in progress exactly on the pressed dot, with the same angle and scale
		// calculation as Update.
		if (m_dotLine.Count > 0)
		{
            Vector3 diff = sender.transform.position - m_dotLine[m_dotLine.Count - 1].transform.position;
			diff.Normalize();

			float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            m_dotLine[m_dotLine.Count - 1].transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
            float a = Vector3.Distance(m_dotLine[m_dotLine.Count - 1].transform.position, sender.transform.position);
			m_dotLine[m_dotLine.Count - 1].transform.localScale = new Vector3(Mathf.Abs(a) / m_linesPrefab.GetComponent<Renderer>().bounds.size.x, 1, 1);
		}
        if (!b)
		{
			// The pressed dot leaves the list of unused dots so PlayerGo does not destroy it.
			for (int i = 0; i < m_dotArray.Count; i++)
			{
				if (sender == m_dotArray[i])
				{
					m_dotArray.Remove(m_dotArray[i]);
				}
			}

			m_dot.Add(sender);

			// A new segment starts at the pressed dot and takes its name; Update then stretches it
			// toward the pointer.
			m_dotLine.Add(GameObject.Instantiate(m_linesPrefab));
			m_dotLine[m_dotLine.Count - 1].transform.SetParent(m_parent.transform);
			m_dotLine[m_dotLine.Count - 1].name = sender.name;
			m_dotLine[m_dotLine.Count - 1].transform.position = sender.transform.position;


			m_isDrawLine = true;
			m_go.SetActive(false);

		}
		else
		{
			// Closing copies the chain into the slot for m_clickNun. The segment just snapped to
			// the first dot is the last one, so the segment list stays the same length as the dot
			// list.
			for (int i = 0; i < m_dot.Count; i++)
			{
                if (m_clickNun == 1)
				{
					m_dot1.Add(m_dot[i]);
					m_dotLine1.Add(m_dotLine[i]);
				}
                if (m_clickNun == 2)
				{
					m_dot2.Add(m_dot[i]);
					m_dotLine2.Add(m_dotLine[i]);
				}
                if (m_clickNun == 3)
				{
					m_dot3.Add(m_dot[i]);
					m_dotLine3.Add(m_dotLine[i]);
				}
                if (m_clickNun == 4)
				{
					m_dot4.Add(m_dot[i]);
					m_dotLine4.Add(m_dotLine[i]);
				}
				
			}
			// The go object is shown only when no chain is open.
			m_clickNun++;
			m_isDrawLine = false;
			m_dot.Clear();
			m_dotLine.Clear();
			m_go.SetActive(true);	
		}
	}

	void MouseEnter(GameObject sender)
	{
		sender.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);


	}

	void MouseExit(GameObject sender)
	{
		sender.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Destroying m_parent removes the shapes, segments and error wrappers together; the lists are
	/// then cleared so they hold no destroyed objects before BuildSectionUI fills them again.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		m_quadrilateral.Clear();
		m_triangle.Clear();
		m_dot.Clear();
		m_dot1.Clear();
		m_dot2.Clear();
		m_dot3.Clear();
		m_dotLine.Clear();
		m_dotLine1.Clear();
		m_dotLine2.Clear();
		m_dotLine3.Clear();
		m_dot4.Clear();
		m_dotLine4.Clear();
		m_dotArray.Clear();
		m_moveLine.Clear();
		m_moveRect.Clear();
		m_error.Clear();
		m_duringAnimation = false;
		BuildSectionUI();
	}	

	void RedoCurrentTest()
	{
		// A redo marks the round as failed after it is rebuilt (BuildSectionUI sets the flag to
		// true), so a round restarted this way cannot count as correct.
		NewTest();
		m_currentTestIsCorrect = false;
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	void Finish()
	{
		p_player.SetActive(true);
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the number of rounds won over m_maxTest, e.g. 1/7 ≈ 0.143 after the
			// first correct round.
			float nextPercentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(nextPercentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	void PlayerGo()
	{
		m_go.SetActive(false);

		// Dots never clicked are removed so only the drawn chains stay on screen.
		for (int i = 0; i < m_dotArray.Count; i++) 
		{
			Destroy(m_dotArray[i]);
		}
		m_dotArray.Clear();

		SetMoveRect(m_dot1, m_dotLine1);
		SetMoveRect(m_dot2, m_dotLine2);
		SetMoveRect(m_dot3, m_dotLine3);
		SetMoveRect(m_dot4, m_dotLine4);

		StartCoroutine(MoveCorrectLienDown());
    }

	/// <summary>
	/// Checks one closed chain and turns it into an animated object plus a hidden vertical guide
	/// line. Slots with fewer than two dots are skipped, which covers unused slots.
	/// </summary>
	void SetMoveRect(List<GameObject> dot, List<GameObject> dotLine)
	{
		float scale = m_LinePrefab.GetComponent<Renderer>().bounds.size.x;
		float Max = 0;
		float Min = 0;
		bool True = true;
		Vector3 EulerAngles = Vector3.zero;

		if (dot.Count > 1)
		{
			// Dots are named by number. The spread of names must be 3 for a quadrilateral or 2 for
			// a triangle, and a Min of 0 is treated as not yet set. Dots 1, 2, 3, 4 give 4 - 1 =
			// 3.
			for (int i = 0; i < dot.Count; i++)
			{
				if (Max < float.Parse(dot[i].name))
				{
					Max = float.Parse(dot[i].name);
				}
				if (Min == 0 || Min > float.Parse(dot[i].name))
				{
					Min = float.Parse(dot[i].name);
				}
			}
			if (Max - Min == (m_Num[m_currentTest] == 0 ? 3 : 2))
			{
				// The chain must also have exactly four or three dots.
				if (dot.Count == (m_Num[m_currentTest] == 0 ? 4 : 3))
				{
					GameObject tenpRect = dot[0].transform.parent.gameObject;

					// Each dot must share the first dot's outline and be next to the previous dot
					// in the order of names. With four corners, names 1, 2, 3, 4 give remainders
					// 1, 2, 3, 0, so the step from 3 to 4 differs by 3 and is accepted as the
					// wrap-around.
					for (int i = 1; i < dot.Count; i++)
					{
						if (dot[i].transform.parent.gameObject == tenpRect)
						{
							if (Mathf.Abs(int.Parse(dot[i].name) % (m_Num[m_currentTest] == 0 ? 4 : 3) - int.Parse(dot[i - 1].name) % (m_Num[m_currentTest] == 0 ? 4 : 3)) == 1 ||
								Mathf.Abs(int.Parse(dot[i].name) % (m_Num[m_currentTest] == 0 ? 4 : 3) - int.Parse(dot[i - 1].name) % (m_Num[m_currentTest] == 0 ? 4 : 3)) == (m_Num[m_currentTest] == 0 ? 3 : 2))
							{
								continue;
							}
						}
						True = false;
						m_currentTestIsCorrect = false;
					}
				}
				else
				{
					True = false;
					m_currentTestIsCorrect = false;
				}
			}
			else
			{
				True = false;
				m_currentTestIsCorrect = false;
			}

			// A match shows the hidden outline and replaces the drawn segments with it. Its
			// rotation is set to zero for a moment so SetPos measures the unrotated corners.
			if (True)
			{
				dot[0].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
				for (int i = 0; i < dotLine.Count; i++)
				{
					Destroy(dotLine[i]);
				}
				dotLine.Clear();
				EulerAngles = dot[0].transform.parent.eulerAngles;
				dot[0].transform.parent.eulerAngles = Vector3.zero;
				m_moveRect.Add(dot[0].transform.parent.gameObject);
			}
			else
			{
				// A wrong chain moves its dots and segments under a new "error" object placed at
				// the highest dot. This relies on each dot having a segment at the same index.
				m_error.Add(new GameObject("error"));
				m_error[m_error.Count - 1].transform.position = SetErrorPos(dot);
				m_error[m_error.Count - 1].transform.SetParent(m_parent.transform);
				for (int i = 0; i < dot.Count; i++)
				{
					dot[i].transform.SetParent(m_error[m_error.Count - 1].transform);
					dotLine[i].transform.SetParent(m_error[m_error.Count - 1].transform);
				}
				m_moveRect.Add(m_error[m_error.Count - 1]);
			}

			Vector3 wh;

			if (True)
			{
				wh = SetPos(dot);
			}
			else
			{
				wh = SetErrorPos(dot);
			}

			m_moveLine.Add(GameObject.Instantiate(m_LinePrefab));
			// Reduces to wh.x - scale, so the guide line starts one prefab width left of the
			// target. Its "dot" child is set one width to the right, back on the target, and
			// guides are stacked at y = 4.0, 4.5, and so on.
			float x = m_moveLine[m_moveLine.Count - 1].transform.position.x - ((m_moveLine[m_moveLine.Count - 1].transform.position.x + scale - wh.x));
			m_moveLine[m_moveLine.Count - 1].transform.position = new Vector3(x,3.5f+ m_moveLine.Count*0.5f,0f);
			m_moveLine[m_moveLine.Count - 1].transform.Find("dot").localPosition = new Vector3(scale / m_moveLine[m_moveLine.Count - 1].transform.localScale.x, 0, 0);
			// Stretches the hanging "line" so it reaches down from its start to the target's y.
			float y = Mathf.Abs(m_moveLine[m_moveLine.Count - 1].transform.Find("dot").Find("line").position.y - wh.y) / m_moveLine[m_moveLine.Count - 1].transform.Find("dot").Find("line").GetComponent<Renderer>().bounds.size.y;
			m_moveLine[m_moveLine.Count - 1].transform.Find("dot").Find("line").localScale = new Vector3(1, y, 1);
			m_moveLine[m_moveLine.Count - 1].name = "moveLine";
			// The guide is attached while the outline is unrotated, and SetParent keeps world
			// positions. Restoring the angle below turns the guide with the outline, and
			// MoveCorrectLienDown's rotation back to zero returns it to the spot just computed.
			m_moveLine[m_moveLine.Count - 1].transform.SetParent(m_moveRect[m_moveRect.Count - 1].transform);
			m_moveLine[m_moveLine.Count - 1].SetActive(false);
			if (True)
			{
				dot[0].transform.parent.eulerAngles = EulerAngles;
			}
		}
	}

	/// <summary>
	/// Finds the point the guide line aims at for a matched outline. The dots' local positions are
	/// rounded to three decimals first, so that the exact equality tests on positions below line
	/// up.
	/// </summary>
	Vector3 SetPos(List<GameObject> D)
	{
		for (int i = 0; i < D.Count; i++)
		{
			float x = D[i].transform.localPosition.x;
			float y = D[i].transform.localPosition.y;
			x = (float)Math.Round((double)x,3);
			y = (float)Math.Round((double)y,3);
			D[i].transform.localPosition = new Vector3(x, y);
		}

		float x0,y0;
		float TMax = D[0].transform.position.x;
		float TMin = D[0].transform.position.x;
		List<GameObject> DNum = new List<GameObject>();
		for (int i = 0; i < D.Count; i++)
		{
            DNum.Add(D[i]);
			if (TMax < D[i].transform.position.x)
			{
				TMax = D[i].transform.position.x;
			}
			if (TMin > D[i].transform.position.x)
			{
				TMin = D[i].transform.position.x;
			}
        }
		// x is the middle of the widest x span, e.g. corners at x = -1 and 3 give 1.
		x0 = TMin + (TMax - TMin) / 2;

		// Finds the highest corner (the first one on ties) and removes it, keeping its x in temp.
		float Max = DNum[0].transform.position.y;
		float temp = DNum[0].transform.position.x;
		for (int i = 0; i < DNum.Count; i++)
		{
			if (Max < DNum[i].transform.position.y)
			{
				Max = DNum[i].transform.position.y;
				temp = DNum[i].transform.position.x;
			}
		}
		for (int i = 0; i < DNum.Count; i++)
		{
			if (Max == DNum[i].transform.position.y)
			{
				DNum.Remove(DNum[i]);
				break;
			}
		}
		// With two corners left (a triangle): if one lies straight below the apex, the y halfway
		// between the apex and one of them is used; otherwise the apex height is used. Subtracting
		// temp on both sides leaves a comparison of absolute local x.
		if (DNum.Count == 2)
		{
			if (DNum[0].transform.position.x == temp || DNum[1].transform.position.x == temp)
			{
				if (Mathf.Abs(DNum[0].transform.localPosition.x) - temp > Mathf.Abs(DNum[1].transform.localPosition.x) - temp)
				{
					temp = DNum[0].transform.position.y;
				}
				else
				{
					temp = DNum[1].transform.position.y;
				}
				y0 = temp + (Max - temp) / 2;
			}
			else
			{
				y0 = Max;
			}
		}
		else
		{
			// With three corners left (a quadrilateral), y is halfway between the top two, e.g. y
			// = 2, 1, 1, 0 gives 1.5, and a flat top at 2 gives 2.
			temp = DNum[0].transform.position.y;
			for (int i = 0; i < DNum.Count; i++)
			{
				if (temp < DNum[i].transform.position.y)
				{
					temp = DNum[i].transform.position.y;
				}
			}
			y0 = temp + (Max - temp) / 2;
		}
		return new Vector3(x0, y0, 0);
	}

	/// <summary>
	/// Returns the highest dot's world position; on ties, the first such dot in the list.
	/// </summary>
	Vector3 SetErrorPos(List<GameObject> D)
	{
		Vector3 temp = D[0].transform.position;
		for (int i = 0; i < D.Count; i++)
		{
			if (temp.y < D[i].transform.position.y)
			{
				temp = D[i].transform.position;
			}
		}
		return temp;
	}

	/// <summary>
	/// Turns matched outlines back to zero over 0.5 s and waits just past that, but only if there
	/// are any. It then shows the guide lines and lowers each outline onto its shape.
	/// </summary>
	IEnumerator MoveCorrectLienDown()
	{
		int TenpInt = 0;
		for (int i = 0; i < m_moveRect.Count; i++)
		{
			if (m_moveRect[i].name == "line")
			{
				TenpInt ++;
				iTween.RotateTo(m_moveRect[i], iTween.Hash("z", 0, "easeType", "linear", "time", 0.5f));
			}
		}
		if (TenpInt > 0) 
		{
			yield return new WaitForSeconds(0.55f);
		}
		for (int i = 0; i < m_moveLine.Count; i++)
		{
			m_moveLine[i].SetActive(true);
		}

		for (int i = 0; i < m_moveRect.Count; i++)
		{
			if (m_moveRect[i].name == "line")
			{
				iTween.MoveTo(m_moveRect[i], iTween.Hash("x", m_moveRect[i].transform.parent.position.x,
				                                         "y", m_moveRect[i].transform.parent.position.y, "easeType", "linear", "time", 1.1f));
			}
		}

		// With no match the error pass starts at once. Otherwise iTween.MoveTo on this object,
		// given only a time, is used for its oncomplete callback after 1.5 s, once the 1.1 s
		// lowering is done.
		if (TenpInt == 0) 
		{
			StartCoroutine(MoveErrorLineDown());
		}
		else
		{
			iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "MoveCorrectLineUp", "onCompleteTarget", gameObject));
		}
	}

	/// <summary>
	/// Lifts each matched outline's shape, which now carries the outline, by 5.5 units, then calls
	/// the error pass 1.5 s later in the same way.
	/// </summary>
	void MoveCorrectLineUp()
	{
		for (int i = 0; i < m_moveRect.Count; i++)
		{
			if (m_moveRect[i].name == "line")
			{
				iTween.MoveBy(m_moveRect[i].transform.parent.gameObject, iTween.Hash("y", 5.5f, "easeType", "linear", "time", 1.1f));
			}
		}
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "MoveErrorLineDown", "onCompleteTarget", gameObject));
	}

	IEnumerator MoveErrorLineDown()
	{
        // Drops matched outlines from m_moveRect and their shapes from the shape lists. The i--
        // keeps the loop index right after each removal, leaving only error wrappers and unmatched
        // shapes.
        for (int i = 0; i < m_moveRect.Count; i++)
		{
			if (m_moveRect[i].name == "line")
			{
				for (int j = 0; j < m_quadrilateral.Count; j++)
				{

					if (m_moveRect[i].transform.parent.gameObject == m_quadrilateral[j])
					{
						m_quadrilateral.Remove(m_quadrilateral[j]);
					}
				}
				for (int j = 0; j < m_triangle.Count; j++)
				{
					if (m_moveRect[i].transform.parent.gameObject == m_triangle[j])
					{
						m_triangle.Remove(m_triangle[j]);
					}
				}
				m_moveRect.Remove(m_moveRect[i]);
				i--;
            }    
		}
		// Any shape left unmatched fails the round. The beacon moves to the left edge, plus 0.5,
		// of the leftmost unmatched shape that lies left of its current x.
		if (m_quadrilateral.Count > 0 || m_triangle.Count > 0)
		{
			m_currentTestIsCorrect = false;
			float MinX = p_beaconMiddle.transform.position.x;

			for (int i = 0; i < m_quadrilateral.Count; i++)
			{
				if (m_quadrilateral[i].transform.position.x < MinX)
				{
					MinX = m_quadrilateral[i].transform.position.x - m_quadrilateral[i].GetComponent<Renderer>().bounds.size.x / 2f + 0.5f;
				}
			}
			for (int i = 0; i < m_triangle.Count; i++)
			{
				if (m_triangle[i].transform.position.x < MinX)
				{
					MinX = m_triangle[i].transform.position.x - m_triangle[i].GetComponent<Renderer>().bounds.size.x / 2f + 0.5f;
				}
			}
			p_beaconMiddle.transform.position = new Vector3(MinX, 0f);
		}

		// With no wrong chains the round ends at once, even when shapes are still unmatched.
		if (m_moveRect.Count < 1) 
		{
			Finish();
		} 
		else 
		{
			// Each wrong chain is carried over every unmatched shape in turn: across to its x,
			// down to the top of its bounds, then up again, and finally raised to y = 8 before
			// Finish.
			for (int i = 0; i < m_moveRect.Count; i++)
			{
				for(int j = 0;j<m_quadrilateral.Count;j++)
				{
                    iTween.MoveTo(m_moveRect[i], iTween.Hash("x", m_quadrilateral[j].transform.position.x, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.8f);
                    iTween.MoveTo(m_moveRect[i], iTween.Hash("y", m_quadrilateral[j].transform.position.y + m_quadrilateral[j].GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(1.1f);
                    iTween.MoveTo(m_moveRect[i], iTween.Hash("y", 3f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.55f);
				}
				for (int j = 0; j < m_triangle.Count; j++)
				{
					iTween.MoveTo(m_moveRect[i], iTween.Hash("x", m_triangle[j].transform.position.x, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.8f);
					iTween.MoveTo(m_moveRect[i], iTween.Hash("y", m_triangle[j].transform.position.y + m_triangle[j].GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.8f);
					iTween.MoveBy(m_moveRect[i], iTween.Hash("y", 3f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds(0.55f);
				}

				iTween.MoveTo(m_moveRect[i], iTween.Hash("y", 8f, "easeType", "linear", "time", 0.5f));
			}
			Finish();
		}
	}
}
