/*
 * Runs six rounds of a percentage exercise. Each round shows a target percentage, lays out a 10×10
 * grid of selectable cubes and a hidden column of target cubes. The player picks a grid cube to
 * select that many cubes, by click on desktop or by hover then the confirm button on tablets.
 * MoveCube then slides the target cubes onto the grid and compares the two counts to pass or fail.
 * NewTest tears the scene down and rebuilds it for the current round, and the shared
 * m_duringAnimation flag blocks input from the commit until that rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class SelectTheCorrespondingRanageManager : SectionManager 
{
	private GameObject m_bj;
	private GameObject m_cube;
	private GameObject m_topic;
	private GameObject m_ground;
	private GameObject m_border;
	/// <summary>
	/// Last grid cube the pointer entered; m_obj2 keeps the hovered cube that a later commit uses.
	/// </summary>
	private GameObject m_obj;
	private GameObject m_obj2;

	private bool m_enter;
	private bool m_enter1;

	/// <summary>
	/// Holds the two empty parent objects, "cube" and "answer", so NewTest can destroy them with
	/// their children.
	/// </summary>
	private List<GameObject> m_listEmpty = new List<GameObject>();
	private List<GameObject> m_listCube = new List<GameObject>();
	/// <summary>
	/// Clones of the grid cubes the player committed, in grid order, compared with m_listCubeTopic
	/// by count.
	/// </summary>
	private List<GameObject> m_listCubeMouse = new List<GameObject>();
	private List<GameObject> m_listCubeTopic = new List<GameObject>();
	/// <summary>
	/// One target percentage per round, indexed by m_currentTest.
	/// </summary>
	private List<int> m_listnumber = new List<int>();

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;

	private int m_maxTest = 6;
	private int m_currentLevel;

	private GameObject m_bjPrefabs;
	private GameObject m_cubePrefabs;
	private GameObject m_topicPrefabs;
	private GameObject m_groundPrefabs;
	private GameObject m_borderPrefabs;

	void Start ()
	{
		// LoadAssetBundle and InitGameVariables must run before BuildSectionUI, because it
		// instantiates the prefabs and InitBorder reads m_listnumber[m_currentTest].
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI();

		InitAllfont();
	}

	void Update ()
	{

	}

	protected override void LoadAssetBundle()
	{
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
		m_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_border");
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_cube");
		m_topicPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_topic");
		m_groundPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_ground");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		// Random.Range on ints excludes the upper bound. Level 0 gives 10..100 in steps of 10,
		// level 1 gives 5..100 in steps of 5, and level 2 gives 1..100.
		for (int i = 0; i < m_maxTest; i ++)
		{
			if (m_currentLevel == 0)
			{
				int cube = Random.Range(1, 11);
				m_listnumber.Add(cube * 10);
			}
			if (m_currentLevel == 1)
			{
				int cube = Random.Range(1, 21);
				m_listnumber.Add(cube * 5);
			}
			if (m_currentLevel == 2)
			{
				int cube = Random.Range(1, 101);
				m_listnumber.Add(cube);
			}
		}
	}

	private void InitBorder()
	{
		GameObject cube = new GameObject();
		cube.name = "cube";
		m_listEmpty.Add(cube);

		float size = m_cube.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x;

		// Fills the grid column by column: index i goes to column i/10 and row i%10. For i=23 that
		// is x=0.6+2·size and y=-2.8+3·size. The name "CC24" therefore means "the first 24 cubes".
		for (int i = 0; i < 100; i++)
		{
			GameObject cube1 = Instantiate(m_cube);
			cube1.transform.parent = cube.transform;
			cube1.transform.position = new Vector2(0.6f + (i / 10) * size, -2.8f + (i % 10) * size);
			cube1.name = "CC" + (i + 1) + string.Empty;
			m_listCube.Add(cube1);
		}

		m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = m_listnumber[m_currentTest] + "%";

		GameObject answer = new GameObject();
		answer.name = "answer";
		m_listEmpty.Add(answer);
		for (int i = 0; i < m_listnumber[m_currentTest]; i++)
		{
			GameObject cube1 = Instantiate(m_cube);

			// Centres the target columns under the topic using integer division. For 40 there are
			// four columns, starting at topicX−2·size+0.5·size, so they sit at ±0.5 and ±1.5 size.
			// For 30 there are three columns, starting at −1·size, so they sit at −1, 0 and +1.
			if (m_listnumber[m_currentTest] / 10 % 2 == 0)
			{
				cube1.transform.position = new Vector2(m_topic.transform.position.x - m_listnumber[m_currentTest] / 10 / 2 * size + (i / 10) * size + 0.5f * size , -2.24f + (i % 10) * size);
			}
			else
			{
				cube1.transform.position = new Vector2(m_topic.transform.position.x - m_listnumber[m_currentTest] / 10 / 2 * size + (i / 10) * size , -2.24f + (i % 10) * size);
			}

			cube1.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(251, 253, 224, 255);
			cube1.gameObject.SetActive(false);
			cube1.transform.parent = answer.transform;
			// Target cubes start hidden and without colliders, so they never raise mouse events;
			// their sprite child is pulled to z=-2.
			cube1.GetComponent<BoxCollider2D>().enabled = false;
			cube1.transform.GetChild(0).position = new Vector3(cube1.transform.GetChild(0).position.x, cube1.transform.GetChild(0).position.y, -2);
			m_listCubeTopic.Add(cube1);
		}
		// The label sits on the last target cube. The target is always at least 1, so the list is
		// never empty here.
		m_listCubeTopic[m_listCubeTopic.Count - 1].transform.GetChild(2).GetComponent<TextMesh>().text = m_listnumber[m_currentTest] + "%";
	}

	protected override void BuildSectionUI ()
	{
		p_player.transform.position = new Vector2(-9f, -4.2f);

		// The background prefab is spawned off-screen only to copy its sprite onto the scene's
		// Background. The m_cube instance is the off-screen template that InitBorder clones.
		m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.identity);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		m_cube = Instantiate(m_cubePrefabs, new Vector2(100, 100), Quaternion.identity);

		m_border = Instantiate(m_borderPrefabs, new Vector2(3.78f, 0.46f), Quaternion.identity);
		m_topic = Instantiate(m_topicPrefabs, new Vector2(-4.2f, -3.51f), Quaternion.identity);
		m_ground = Instantiate(m_groundPrefabs, new Vector2(0.86f, 0.34f), Quaternion.identity);

		InitBorder();
	}

	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton)
		{
			m_obj = sender;
		}

		if (sender != p_iOSConfirmButton)
		{
			// Names shorter than two characters would make Substring throw, so only objects named
			// with a two-letter prefix reach here safely.
			string substr = m_obj.name.Substring(0, 2);
			if (substr == "CC")
			{
				if (eventString == "enter")
				{
					ChangeiOSConfirmButton(true);
					int str = int.Parse(m_obj.name.Substring(2, m_obj.name.Length - 2));
					for (int i = 0; i < m_listCube.Count; i++)
					{
						m_listCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
					}
					for (int i = 0; i < str; i++)
					{
						m_listCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(251, 216, 194, 255);
					}
					m_obj2 = m_obj;
				}
			}
		}

		if (sender == p_iOSConfirmButton)
		{
			// Commits the selection stored by the most recent hover; m_obj2 must have been set by
			// an earlier "enter".
			string substr = m_obj2.name.Substring(0, 2);
			if (substr == "CC")
			{
				if (eventString == "down")
				{
					m_duringAnimation = true;
					ChangeiOSConfirmButton(false);
					int str1 = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2));
					for (int i = 0; i < str1; i++)
					{
						m_listCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(251, 216, 194, 255);
						m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
						m_listCubeMouse.Add(Instantiate(m_listCube[i].gameObject));
					}
					StartCoroutine(MoveCube());
				}
			}
		}
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Ignores all input from a commit until NewTest clears the flag.
		if (m_duringAnimation)
		{
			return;
		}

		base.MouseActions (sender, eventString);

		if (p_blocked)
		{
			return;
		}

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}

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
			string substr = sender.name.Substring(0, 2);
			if (substr == "CC")
			{
				if (eventString == "enter")
				{
					m_obj = sender;
					int str = int.Parse(m_obj.name.Substring(2, m_obj.name.Length - 2));
					// Desktop hover only tints; the "exit" branch clears the tint on cubes whose
					// collider is still enabled.
					for (int i = 0; i < str; i++)
					{
						m_listCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(251, 216, 194, 255);
					}
					m_obj2 = m_obj;
				}

				if (eventString == "down")
				{
					m_obj2 = sender;
					m_duringAnimation = true;
					int str1 = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2));
					for (int i = 0; i < str1; i++)
					{
						m_listCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(251, 216, 194, 255);
						m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
						// Cubes 0..n−1 are cloned into m_listCubeMouse, so the committed selection
						// stays tinted after the grid is reset in MoveCube.
						m_listCubeMouse.Add(Instantiate(m_listCube[i].gameObject));
					}
					StartCoroutine(MoveCube());
				}

				if (eventString == "exit")
				{
					for (int i = 0; i < m_listCube.Count; i++)
					{
						if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true)
						{
							m_listCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
						}
					}
				}
			}
		}
	}

	IEnumerator MoveCube()
	{
		// Captures the target count (str) and the selected count (str1) before any animation
		// starts.
		int str = m_listCubeTopic.Count;
		int str1 = m_listCubeMouse.Count;

		yield return new WaitForSeconds(0.1f);

		for (int i = 0; i < m_listCube.Count; i++)
		{
			m_listCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
			m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
		}

		for (int i = 0; i < m_listCubeMouse.Count; i++)
		{
			m_listCubeMouse[i].transform.GetChild(0).position = new Vector3(m_listCubeMouse[i].transform.GetChild(0).position.x, m_listCubeMouse[i].transform.GetChild(0).position.y, -1);
			m_listCubeMouse[i].GetComponent<BoxCollider2D>().enabled = false;
		}

		// Reveals one target cube every 0.03 s, then waits the same total again before moving
		// them.
		for (int i = 0; i < m_listCubeTopic.Count; i++)
		{
			m_listCubeTopic[i].gameObject.SetActive(true);
			yield return new WaitForSeconds(0.03f);
		}

		yield return new WaitForSeconds(m_listCubeTopic.Count * 0.03f);

		for (int i = 0; i < m_listCubeTopic.Count; i++)
		{
			// Target cube i flies to grid cube i, filling the grid in the same column-major order
			// as the player's selection.
			iTween.MoveTo(m_listCubeTopic[i].gameObject, iTween.Hash("x", m_listCube[i].transform.position.x, "y", m_listCube[i].transform.position.y, "time", 1.2f, "easetype", iTween.EaseType.linear));
		}

		yield return new WaitForSeconds(1.3f);
		m_listCubeTopic[m_listCubeTopic.Count - 1].transform.GetChild(2).GetComponent<TextMesh>().text = "";
		// Moves the percentage label from the last target cube to the grid cube at the same index.
		m_listCube[m_listCubeTopic.Count - 1].transform.GetChild(2).GetComponent<TextMesh>().text = m_listnumber[m_currentTest] + "%";
		if (str == str1)
		{
			PassTrouble();
		}
		if (str < str1)
		{
			// Overshoot: clones str..str1−1 turn red and fall. For target 30 and selection 34,
			// clones 30–33 drop and the beacon goes at clone 30's x.
			for (int i = str; i < str1; i++)
			{
				m_listCubeMouse[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.red;
				iTween.MoveTo(m_listCubeMouse[i].gameObject, iTween.Hash("y", -5f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(1.1f);
			p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
			// MoveTo changed only y, so this x is still the grid column of the first wrong cube;
			// the beacon is a thin tall bar offset 0.5 to its left.
			p_beaconMiddle.transform.position = new Vector2(m_listCubeMouse[m_listCubeTopic.Count].transform.position.x - 0.5f, 0);
			Failing();
		}
		if (str > str1)
		{
			// Undershoot: the uncovered target cubes str1..str−1 turn red and fall, and the beacon
			// marks target cube str1.
			for (int i = str1; i < str; i++)
			{
				m_listCubeTopic[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.red;
				iTween.MoveTo(m_listCubeTopic[i].gameObject, iTween.Hash("y", -5f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(1.1f);
			p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
			p_beaconMiddle.transform.position = new Vector2(m_listCubeTopic[m_listCubeMouse.Count].transform.position.x - 0.5f, 0);
			Failing();
		}
	}

	private void PassTrouble()
	{
		// Keeps input blocked after the result until NewTest rebuilds the round.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}

	private void Failing()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}


	/// <summary>
	/// Inits all font.
	/// </summary>
	private void InitAllfont()
	{
		
	}

	protected override void NewTest()
	{
		// Destroys the spawned cubes and scene objects before BuildSectionUI, which would
		// otherwise add a second grid and duplicate list entries. m_currentTest is only advanced
		// on a pass, so a redo rebuilds the same target.
		DesstroyList(m_listEmpty);
		DesstroyList(m_listCube);
		DesstroyList(m_listCubeMouse);
		DesstroyList(m_listCubeTopic);
		
		Destroy(m_bj);
		Destroy(m_cube);
		Destroy(m_ground);
		Destroy(m_topic);
		Destroy(m_border);

		m_enter = false;
		m_enter1 = false;
		m_duringAnimation = false;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}

	private void DesstroyList(List<GameObject> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			Destroy(list[i]);
		}
		// Clearing after destroying leaves no references to destroyed objects.
		list.Clear();
	}

	private void UpdatePlayerOnFailure()
	{
		// Forwards to the base class version.
		base.UpdatePlayerOnFailure();
	}

	private void StartAnimation()
	{
	}

	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			++m_currentTest;
			// The float cast avoids integer division: after the third pass the progress is 3/6 =
			// 0.5, not 0.
			float progress = m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure()
	{
		// Waits one second and then hands control to the base class's OnTestFinished.
		yield return new WaitForSeconds(1);

		base.OnTestFinished();
	}
}
