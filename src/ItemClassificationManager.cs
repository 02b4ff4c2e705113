/*
 * Runs a sorting exercise: each round shows two or three numbered boxes and scatters matching item
 * sprites over a grid, and the player drags every item into the box with the same name. Start
 * loads assets, draws random box numbers and item counts for every round, then builds the first
 * round. Mouse events from the base class start a drag; Update makes the item follow the pointer.
 * On release, MoveObj either drops the item into its box or tweens it back. ContinueClick then
 * re-enables input or, once no loose items remain, calls Finish.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemClassificationManager : SectionManager
{
	#region Private Variables
	GameObject m_parent;
	GameObject m_iosClickObj;
	int m_currentTest;
	int m_maxTest = 7;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	int[][] m_Num;
	int[][] m_Num1;
	Vector3[] m_pos;
	bool m_isDown;
	Vector3 m_isPos;
	List<GameObject> m_HeZi = new List<GameObject>();
	List<GameObject> m_moveObj = new List<GameObject>();
	List<float> m_rota = new List<float>();
	List<Vector3> m_posIndex = new List<Vector3>();

	GameObject m_BK;
	GameObject m_BK1;
	GameObject m_HeziPrefab;
	GameObject m_SCPrefab;
	#endregion

	#region Life Cycle: Unity Frame MonoBehaviors
	void Start()
	{
		// Order matters: InitGameVariables reads m_BK from the bundle, and BuildSectionUI needs
		// the m_Num, m_Num1 and m_pos tables it fills.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
		if(!p_blocked)
		{
			if(m_isDown && m_iosClickObj)
			{
				// Uses the camera's distance along z as the depth, so the dragged item lands on
				// the world plane z = 0 when the camera sits at negative z.
				Vector3 mPosition = Camera.main.ScreenToWorldPoint(new  Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
				m_iosClickObj.transform.position = mPosition;
			}
		}
	}
	#endregion

	#region Private Methods
	override protected void LoadAssetBundle()
	{
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section3_BG_1");
		m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section3_BG_0");
		m_HeziPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_HeZi");
		m_SCPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_sc");
	}

	override protected void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		// The arrays get m_maxTest rows while it is still 7. For level 2 and up only the first 4
		// rows are filled below.
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		//关卡最大数量
		if (m_currentLevel >= 2)
		{
			m_maxTest = 4;
		}
		#region 随机数
		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel == 0)
			{
				m_Num[i] = new int[2];
				m_Num1[i] = new int[2];
			}
			else
			{
				m_Num[i] = new int[3];
				m_Num1[i] = new int[3];
			}
			for (int j = 0; j < m_Num[i].Length; j++)
			{
				// Int Random.Range excludes its upper bound. Box numbers are 1..5, and item counts
				// per box are 1..4 below level 2 or 5..9 from level 2. The most is 3 × 9 = 27
				// items, exactly the number of grid slots in m_pos.
				m_Num[i][j] = Random.Range(1, 6);
				if (m_currentLevel < 2)
				{
					m_Num1[i][j] = Random.Range(1, 5);
				}
				else
				{
					m_Num1[i][j] = Random.Range(5, 10);
				}
				//去除重复
				for (int k = 0; k < j; k++)
				{
					if (m_Num[i][j] == m_Num[i][k])
					{
						// A duplicate box number steps j back, so the outer loop draws that slot
						// again until all numbers in the round differ.
						j--;
					}
				}
			}
		}
		#endregion

		#region 位置
		m_pos = new Vector3[27];
		int index = 0;
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				// This is a 9 × 3 grid with x from -5.6 to 5.6 in steps of 1.4 and rows at y 3.5,
				// 2.0 and 0.5. Even columns drop by 0.1 and odd columns rise by 0.1, so i = 1, j =
				// 0 gives (-5.6, 1.9).
				m_pos[index] = new Vector3(-5.6f + j * 1.4f, 3.5f - i * 1.5f + ((i * 10 + j) % 2 == 0 ? -0.1f : 0.1f), 0);
				index++;
			}
		}
		#endregion

		m_currentTestIsCorrect = true;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject bk1 = GameObject.Instantiate(m_BK1);
		bk1.transform.position = new Vector3(0, 5.6f);
	}

	override protected void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");
		#region 位置
		
		
		List<Vector3> posList = new List<Vector3>();
		for (int i = 0; i < m_pos.Length; i++)
		{
			posList.Add(new Vector3(m_pos[i].x, m_pos[i].y, 0));
		}
		// A fresh round clears the saved layout so new positions and angles are drawn. After a
		// redo the flag is false and the saved ones are reused.
		if(m_currentTestIsCorrect)
		{
			m_rota.Clear();
			m_posIndex.Clear();
		}
		#endregion
		GameObject obj = null;
		for (int i = 0; i < m_Num[m_currentTest].Length; i++)
		{
			m_HeZi.Add(GameObject.Instantiate(m_HeziPrefab));
			// The box name is its number, which MoveObj compares with an item's name to accept a
			// drop.
			m_HeZi[i].name = m_Num[m_currentTest][i].ToString();
			if (m_Num[m_currentTest].Length == 2)
			{
				// Two boxes sit at x = -2.5 and 2.5, three at -4, 0 and 4.
				m_HeZi[i].transform.position = new Vector3(-2.5f + i * 5, -2.15f);

			}
			else
			{
				m_HeZi[i].transform.position = new Vector3(-4f + i * 4, -2.15f);
			}
			m_HeZi[i].transform.SetParent(m_parent.transform);
			obj = GameObject.Instantiate(m_SCPrefab.transform.Find(m_Num[m_currentTest][i].ToString()).gameObject);
			obj.transform.localScale = new Vector3(0.75f, 0.75f);
			obj.transform.SetParent(m_HeZi[i].transform);
			obj.transform.localPosition = new Vector3(0, -0.1f);
			obj.GetComponent<SpriteRenderer>().sortingOrder = 6;
			for (int j = 0; j < m_Num1[m_currentTest][i]; j++)
			{
				obj = GameObject.Instantiate(m_SCPrefab.transform.Find(m_Num[m_currentTest][i].ToString()).gameObject);
				obj.name = m_Num[m_currentTest][i].ToString();
				obj.AddComponent<BoxCollider2D>();
				obj.AddComponent<OnMouseAction>();
				if(m_currentLevel >= 2)
				{
					obj.transform.localScale = new Vector3(0.75f, 0.75f);
				}
				obj.transform.SetParent(m_parent.transform);
				m_moveObj.Add(obj);
				if(!m_currentTestIsCorrect)
				{
					// On a redo, items are created in the same order as before, so the count
					// before each item is its index into the saved positions and angles.
					m_moveObj[m_moveObj.Count-1].transform.position = m_posIndex[m_moveObj.Count - 1];
					m_moveObj[m_moveObj.Count - 1].transform.eulerAngles = new Vector3(0, 0, m_rota[m_moveObj.Count - 1]);
				}
				else
				{
					#region 位置
					// Slots are drawn without replacement because each used one is removed from
					// posList, so no two items overlap.
					int index = Random.Range(0, posList.Count);

					m_posIndex.Add(new Vector3(posList[index].x, posList[index].y, 0));
					m_rota.Add(Random.Range(0, 360f));
					
					posList.Remove(posList[index]);

					m_moveObj[m_moveObj.Count - 1].transform.position = m_posIndex[m_posIndex.Count - 1];
					m_moveObj[m_moveObj.Count - 1].transform.eulerAngles = new Vector3(0, 0, m_rota[m_rota.Count - 1]);
					#endregion
				}
			}
		}
		m_currentTestIsCorrect = true;

		p_player.SetActive(false);
		p_player.transform.position = new Vector3(-9, -4f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	override protected void MouseActions(GameObject sender, string eventString)
	{
		// Blocks all input while a dropped item is still tweening.
		if(m_duringAnimation)
		{
			return;
		}

		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		if (eventString == "enter" && !m_isDown)
		{
			if (m_currentLevel >= 2)
			{
				// From level 2 items rest at 0.75 scale and grow to 1 on hover. Below that they
				// rest at 1 and grow to 1.1.
				sender.transform.localScale = new Vector3(1f, 1f);
			}
			else
			{
				sender.transform.localScale = new Vector3(1.1f, 1.1f);
			}
		}
		if (eventString == "down")
		{
			if (m_currentLevel >= 2)
			{
				sender.transform.localScale = new Vector3(1f, 1f);
			}
			else
			{
				sender.transform.localScale = new Vector3(1.1f, 1.1f);
			}
			// Lifts the dragged item above the others. ContinueClick later sets it back to 4.
			sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
			m_iosClickObj = sender;
			// Records where the drag began so a rejected drop can tween back there.
			m_isPos = sender.transform.position;
			m_isDown = true;
		}
		if (eventString == "exit" && !m_isDown)
		{
			if (m_currentLevel < 2)
			{
				sender.transform.localScale = new Vector3(1f, 1f);
			}
			else
			{
				sender.transform.localScale = new Vector3(0.75f, 0.75f);
			}
		}
		if (eventString == "up")
		{
			if (m_currentLevel < 2)
			{
				sender.transform.localScale = new Vector3(1f, 1f);
			}
			else
			{
				sender.transform.localScale = new Vector3(0.75f, 0.75f);
			}
			m_isDown = false;
			m_duringAnimation = true;
			MoveObj();
		}
	}

	override protected void NewTest()
	{
		// Destroying m_parent also removes the boxes and items that were parented to it.
		Destroy(m_parent);
		m_HeZi.Clear();
		m_moveObj.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}

	void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}

		// Clearing this flag makes BuildSectionUI rebuild the round with its saved positions and
		// angles.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	void Finish()
	{
		p_player.SetActive(true);
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Example: after the third round of 7 the bar gets 3/7 ≈ 0.43, and with level 2's four
			// rounds it gets 0.75.
			float percent = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percent);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	#region 运动
	void MoveObj()
	{
		bool b = false;
		for (int i = 0; i < m_HeZi.Count; i++)
		{
			if (b || m_iosClickObj == null)
			{
				break;
			}
			float dis_x = Mathf.Abs(m_iosClickObj.transform.position.x - m_HeZi[i].transform.position.x);
			float dis_y = Mathf.Abs(m_iosClickObj.transform.position.y - m_HeZi[i].transform.position.y);
			// The drop counts when the item is horizontally within half the box width, above the
			// box's bottom edge, below the top of its "enter" child plus twice that child's
			// height, and named like the box.
			if (dis_x < m_HeZi[i].GetComponent<Renderer>().bounds.size.x / 2)
			{
				if (m_iosClickObj.transform.position.y > m_HeZi[i].transform.position.y - m_HeZi[i].GetComponent<Renderer>().bounds.size.y / 2)
				{
					if (m_iosClickObj.transform.position.y < m_HeZi[i].transform.Find("enter").position.y + m_HeZi[i].transform.Find("enter").GetComponent<Renderer>().bounds.size.y * 2 && m_HeZi[i].name == m_iosClickObj.name)
					{
						b = true;
						// Removes the collider and mouse handler so a placed item can't be picked
						// up again. Removing it from m_moveObj makes that list count only loose
						// items.
						Destroy(m_iosClickObj.GetComponent<BoxCollider2D>());
						Destroy(m_iosClickObj.GetComponent<OnMouseAction>());
						m_moveObj.Remove(m_iosClickObj);
						iTween.MoveTo(m_iosClickObj, iTween.Hash("x", m_HeZi[i].transform.position.x, "y", m_HeZi[i].transform.position.y + 0.3f, "easeType", "linear", "time", 0.2f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
					}

				}
			}
		}
		if (!b)
		{
			if(m_iosClickObj == null)
			{
				// With no dragged item there is no tween to wait for, so the click is finished at
				// once.
				ContinueClick();
			}
			else
			{
				iTween.MoveTo(m_iosClickObj, iTween.Hash("x", m_isPos.x, "y", m_isPos.y, "easeType", "linear", "time", 1, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
			}
		}
	}

	//运动结束
	void ContinueClick()
	{
		if (m_iosClickObj)
			m_iosClickObj.GetComponent<SpriteRenderer>().sortingOrder = 4;

		m_iosClickObj = null;
		// When no loose items remain, Finish runs and m_duringAnimation stays true, so input stays
		// blocked until NewTest resets it.
		if (m_moveObj.Count < 1)
		{
			Finish();
		}
		else
		{
			m_duringAnimation = false;
		}

	}
	#endregion

	#endregion

}
