/*
 * Runs a counting puzzle: for each of seven tests it shows five lantern columns whose heights
 * follow a linear sequence with a step of 2, 5 or 10, hides one or two columns, and lets the
 * player rebuild each hidden column by choosing its height. InitGameVariables fills every test's
 * heights and hidden indexes up front. BuildSectionUI builds the scene for m_currentTest under one
 * parent object, and NewTest destroys that parent and rebuilds it. Mouse events preview and commit
 * a height on the hidden column being answered. After the last hidden column is committed, judge
 * draws a line through the first and last column bottoms, drops wrong columns and calls Finish,
 * which advances m_currentTest only on a correct answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MakeItLinearManager : SectionManager {
	/// <summary>
	/// Root of the lantern top, lanterns, input floor and line built for the current test, so
	/// destroying it in NewTest removes them at once.
	/// </summary>
	GameObject m_parent;
	GameObject m_clickObj;
	GameObject m_BK;
	GameObject m_SZ;
	GameObject m_lineW;
	GameObject m_inputFloor;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Column heights per test, as m_Num[test][column], with five columns per test.
	/// </summary>
	int[][] m_Num;
	/// <summary>
	/// Per test, the column indexes the player must fill: one entry below level 3, two in ascending
	/// order from level 3.
	/// </summary>
	int[][] m_hide;
	/// <summary>
	/// Position within m_hide[m_currentTest] of the hidden column now being answered; it also picks
	/// which m_lantern list the mouse handlers act on.
	/// </summary>
	int m_clickNum;
	/// <summary>
	/// World height of one lantern sprite, used as the vertical step when stacking a column.
	/// </summary>
	float m_lanternSizeY;
	
	GameObject m_BKPrefab;
	GameObject m_lanternUpPrefab;
	GameObject m_lanternPrefab;
	GameObject m_linePrefab;
	GameObject m_inputFloorPrefab;
	
	List<GameObject> m_lanternUp = new List<GameObject>();
	/// <summary>
	/// One list per column; each lantern's name is its index in the list, which MouseDown and
	/// MouseEnetr parse back as the chosen height.
	/// </summary>
	List<List<GameObject>> m_lantern = new List<List<GameObject>>();
	/// <summary>
	/// Bottom lantern of each wrongly sized column found by judge; the rest of that column is
	/// parented to it so they move together.
	/// </summary>
	List<GameObject> m_error = new List<GameObject> ();
	
	int m_maxTest = 7;
	
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{


	}
	
	protected override void LoadAssetBundle()
	{
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_bg_0");
		m_lanternUpPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_SZ");
		m_lanternPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rect1");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_line");
        // Set on the loaded prefab so every line instantiated from it draws with this sorting
        // order.
        m_linePrefab.GetComponent<SpriteRenderer>().sortingOrder = 13;
		m_inputFloorPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_inputFloor");
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_duringAnimation = false;
		
		m_Num = new int[m_maxTest][];
		
		m_hide = new int[m_maxTest][];

		for(int i=0; i<m_maxTest; i++)
		{
			m_Num[i] = new int[5];
			
			// Range's upper bound is exclusive, so the roll is 1 to 3 and maps to a step of 2, 5
			// or 10.
			int a = UnityEngine.Random.Range(1,4);
			if(a == 1)	a = 2;
			else if(a == 2) a = 5;
			else a = 10;

			if(i>0)
			{
				// Rerolls while the step equals the first height of the previous test.
				while(a == m_Num[i-1][0])
				{
					a = UnityEngine.Random.Range(1,4);
					if(a == 1)	a = 2;
					else if(a == 2) a = 5;
					else a = 10;
				}
			}
			// On levels 0 and 1 the first three tests use steps 2, 5 and 10 in order, overriding
			// the random pick.
			if(m_currentLevel <2)
			{
				if(i==0)
				{
					a=2;
				}
				else if(i==1)
				{
					a=5;
				}
				else if(i==2)
				{
					a=10;
				}
			}

			int type = UnityEngine.Random.Range(0,10);
			for(int j=0; j<5; j++)
			{
				// Level 0 is always ascending and level 1 always descending; higher levels pick
				// either with even odds from type 0 to 9.
				if(m_currentLevel == 0 || (type<5 && m_currentLevel != 1))
				{
					// Ascending heights are a*(j+1), so step 5 gives 5,10,15,20,25; the other
					// branch gives 25,20,15,10,5.
					m_Num[i][j] = a + (j*a);
				}
				else
				{
					m_Num[i][j] = a * (5-j);
				}
			}
			// Level 0 hides the last column, level 1 the first and level 2 a random one; from
			// level 3 two distinct random columns are hidden.
			if(m_currentLevel < 3)
			{
				m_hide[i] = new int[1];
				if(m_currentLevel == 0)
				{
					m_hide[i][0] = 4;
				}
				else if(m_currentLevel == 1)
				{
					m_hide[i][0] = 0;
				}
				else
				{
					m_hide[i][0] = UnityEngine.Random.Range(0,5);
				}

			}
			else
			{
				m_hide[i] = new int[2];
				do{
					m_hide[i][0] = UnityEngine.Random.Range(0,5); 
					m_hide[i][1] = UnityEngine.Random.Range(0,5); 
				}
				while(m_hide[i][0] == m_hide[i][1]);
			}
		}

		// Sorts the two hidden indexes so the player fills columns from left to right.
		for(int i=0; i<m_maxTest; i++)
		{
			if(m_hide[i].Length>1)
			{
				if(m_hide[i][0] > m_hide[i][1])
				{
					int hide = m_hide[i][0];
					m_hide[i][0] = m_hide[i][1];
					m_hide[i][1] = hide;
				}
			}
		}
		m_lanternSizeY = m_lanternPrefab.transform.Find("1").GetComponent<Renderer>().bounds.size.y;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}
	
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");
		m_clickNum = 0;
		
		m_SZ = GameObject.Instantiate(m_lanternUpPrefab);
		m_SZ.transform.SetParent(m_parent.transform);
		
		for(int i=0; i<m_Num[m_currentTest].Length; i++)
		{
			
			// Column tops come from the lantern-top object's children named 1 to 5.
			m_lanternUp.Add(m_SZ.transform.Find((i+1).ToString()).gameObject);
            
			m_lantern.Add(new List<GameObject>());
			for(int j=0; j<m_Num[m_currentTest][i]; j++)
			{
				// Lanterns alternate between the prefab's children 1 and 2 and stack downwards one
				// lantern height apart.
				if(j%2 == 0)
					m_lantern[i].Add(GameObject.Instantiate( m_lanternPrefab.transform.Find("1").gameObject ));
				else
					m_lantern[i].Add(GameObject.Instantiate( m_lanternPrefab.transform.Find("2").gameObject ));
				m_lantern[i][j].name = j.ToString();
				m_lantern[i][j].transform.position = new Vector3 (m_lanternUp[i].transform.position.x, m_lanternUp[i].transform.position.y - (j*m_lanternSizeY), 0);
				m_lantern[i][j].transform.SetParent(m_parent.transform);
				
				m_lantern[i][j].transform.Find("down").Find("num").GetComponent<TextMesh>().text = (j+1).ToString();
				m_lantern[i][j].transform.Find("down").gameObject.SetActive(false);
				// Only the bottom lantern shows its number label, which equals the column height.
				if(j == m_Num[m_currentTest][i]-1)
				{
					m_lantern[i][j].transform.Find("down").gameObject.SetActive(true);
				}
			}
		}
		
		for(int i=0; i<m_hide[m_currentTest].Length; i++)
		{
			// A hidden column keeps its real lanterns in the list but hides them, with a collider
			// and handler added in a disabled state.
			for(int j=0; j<m_lantern[m_hide[m_currentTest][i]].Count; j++)
			{
				m_lantern[m_hide[m_currentTest][i]][j].GetComponent<SpriteRenderer>().enabled = false;
				m_lantern[m_hide[m_currentTest][i]][j].transform.Find("enter").GetComponent<SpriteRenderer>().enabled = false;
				m_lantern[m_hide[m_currentTest][i]][j].AddComponent<BoxCollider2D>().enabled = false;
				m_lantern[m_hide[m_currentTest][i]][j].AddComponent<OnMouseAction>().enabled = false;
				m_lantern[m_hide[m_currentTest][i]][j].transform.Find("down").gameObject.SetActive(false);
			}
			// Pads the hidden column to 100 lanterns so any height from 1 to 100 can be picked;
			// each is hidden and labelled j+1.
			for(int j = m_lantern[m_hide[m_currentTest][i]].Count; j < 100; j++)
			{
				if(j%2 == 0)
					m_lantern[m_hide[m_currentTest][i]].Add(GameObject.Instantiate( m_lanternPrefab.transform.Find("1").gameObject ));
				else
					m_lantern[m_hide[m_currentTest][i]].Add(GameObject.Instantiate( m_lanternPrefab.transform.Find("2").gameObject ));
				
				m_lantern[m_hide[m_currentTest][i]][j].name = j.ToString();
				m_lantern[m_hide[m_currentTest][i]][j].transform.position = new Vector3 (m_lantern[m_hide[m_currentTest][i]][0].transform.position.x, m_lantern[m_hide[m_currentTest][i]][0].transform.position.y - (j*m_lanternSizeY), 0);
				m_lantern[m_hide[m_currentTest][i]][j].transform.SetParent(m_parent.transform);
				m_lantern[m_hide[m_currentTest][i]][j].GetComponent<SpriteRenderer>().enabled = false;
				m_lantern[m_hide[m_currentTest][i]][j].transform.Find("enter").GetComponent<SpriteRenderer>().enabled = false;
				m_lantern[m_hide[m_currentTest][i]][j].AddComponent<BoxCollider2D>().enabled = false;
				m_lantern[m_hide[m_currentTest][i]][j].AddComponent<OnMouseAction>().enabled = false;
				
				m_lantern[m_hide[m_currentTest][i]][j].transform.Find("down").Find("num").GetComponent<TextMesh>().text = (j+1).ToString();
				m_lantern[m_hide[m_currentTest][i]][j].transform.Find("down").gameObject.SetActive(false);
			}
		}
		// Only the first hidden column takes clicks at the start, since m_clickNum is 0.
		for(int i=0; i<m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
		{
			m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<BoxCollider2D>().enabled = true;
			m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<OnMouseAction>().enabled = true;
		}
		
		m_inputFloor = GameObject.Instantiate(m_inputFloorPrefab);
		m_inputFloor.transform.SetParent(m_parent.transform);
		
		// The input floor marks the column being answered, at its x position.
		m_inputFloor.transform.position = new Vector3(m_lantern[m_hide[m_currentTest][0]][0].transform.position.x, -0.5f, 0);
		
		m_currentTestIsCorrect = true;
		ChangeiOSConfirmButton(false);
		// The player is hidden here and shown again in Finish.
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 99;
		p_player.SetActive(false);
		p_player.transform.position = new Vector3(-9, -4.3f, 0);
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Ignores all input while a commit or the judging animation is running.
		if(m_duringAnimation)
		{
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked)	return;
		
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		// assuming that other buttons other than status bar shouldn't be influenced by wrong inputs
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// On tablets a touch only selects and previews a height, and the confirm button commits
		// it; elsewhere hover previews, exit clears and a click commits.
		if(ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "enter" || eventString == "down"){
					// Clears the previous selection's preview before previewing the new one.
					if(m_clickObj){
						MouseExit(m_clickObj);
					}
					m_clickObj = sender;
					MouseEnetr(sender);
					ChangeiOSConfirmButton(true);
				}
			}
			if(sender == p_iOSConfirmButton && eventString == "down")
			{
				MouseDown(m_clickObj);
				ChangeiOSConfirmButton(false);
				m_clickObj = null;
			}
		}
		else
		{
			if(eventString == "enter")
			{
				MouseEnetr(sender);
			}
			if(eventString == "exit")
			{
				MouseExit(sender);
			}
			if(eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}
	
	void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		// The lantern's name is its index, so clicking lantern 7 commits a height of 8.
		int a = int.Parse(sender.name);
		for(int i=0; i<m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
		{
			if(i <= a)
			{
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = true;
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(true);
				// Removing the collider and handler leaves the committed lanterns unclickable.
				Destroy(m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<BoxCollider2D>());
				Destroy(m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<OnMouseAction>());
				
				if(i==a)
				{
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(true);
				}
				else
				{
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(false);
				}
			}
			// 이름값을 기준으로 초과되는 것들 전부 삭제
			else
			{
				Destroy(m_lantern[m_hide[m_currentTest][m_clickNum]][i]);
				// Removal shifts later items down, so i steps back to visit the next one; the
				// column ends with exactly a+1 lanterns.
				m_lantern[m_hide[m_currentTest][m_clickNum]].Remove(m_lantern[m_hide[m_currentTest][m_clickNum]][i]);
				i--;
			}
		}
		m_clickNum++;
		// After the last hidden column, input stays blocked and judging starts; otherwise the
		// floor and clicks move to the next hidden column.
		if(m_hide[m_currentTest].Length == m_clickNum)
		{
			m_duringAnimation = true;
			Destroy(m_inputFloor);
			StartCoroutine(judge());
		}
		else
		{
			m_duringAnimation = false;
			m_inputFloor.transform.position = new Vector3(m_lantern[m_hide[m_currentTest][m_clickNum]][0].transform.position.x, -0.5f, 0);
			for(int i=0; i<m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
			{
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<BoxCollider2D>().enabled = true;
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<OnMouseAction>().enabled = true;
			}
		}
	}
	void MouseEnetr(GameObject sender)
	{
		int a = int.Parse(sender.name);
		// Previews lanterns 0 to a with the label on lantern a and hides the rest; nothing is
		// destroyed, so the choice can still change.
		for(int i=0; i<m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
		{
			if(i <= a)
			{
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = true;
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(true);
				
				if(i==a)
				{
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(true);
				}
				else
				{
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(false);
				}
			}
			else
			{
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = false;
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
	}
	void MouseExit(GameObject sender)
	{
		// Hides the whole current hidden column, undoing any preview.
		for(int i=0; i<m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++)
		{
			m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = false;
			m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(false);
			m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(false);
		}
	}
	
	protected override void NewTest()
	{
		// The lists still refer to the destroyed objects, so they are cleared before rebuilding.
		Destroy(m_parent);
		
		m_lanternUp.Clear();
		m_lantern.Clear();
		m_error.Clear ();
		
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	void RedoCurrentTest()
	{
		// BuildSectionUI resets m_currentTestIsCorrect to true, so it is set false only after the
		// rebuild; a redone test counts as failed.
		NewTest();
		m_currentTestIsCorrect = false;
	}
	void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;

			// Fraction of tests passed, e.g. 3/7, about 0.43, after the third correct test.
			float progress = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			
			// m_currentTest is not advanced here.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	IEnumerator judge()
	{
		// Only answered columns can differ from m_Num, since the others are built with exactly
		// their target count.
		for(int i=0; i<m_Num[m_currentTest].Length; i++)
		{
			if(m_lantern[i].Count != m_Num[m_currentTest][i])
			{
				// The column's last lantern, lowest on screen, goes into m_error, and the column
				// top and other lanterns are parented to it so the whole column falls as one.
				for(int j = m_lantern[i].Count-1; j>=0; j--)
				{
					if( j == m_lantern[i].Count-1 )
					{
						m_error.Add(m_lantern[i][j]);
						// m_error 리스트에 m_lantern[i]의 맨 위 원소를 추가하면서 m_lanternUp[i]를 새로 추가된 m_error 리스트의 원소의
						// transform에 parent로 추가해줌
						m_lanternUp[i].transform.SetParent(m_error[m_error.Count-1].transform);
					}
					else
					{
						// 이미 m_error 리스트에 맨 마지막 원소의 transform에 m_lanternUp[i]를 추가해 준 상태. 그러므로 맨 마지막 원소만 건드려줌 
						m_lantern[i][j].transform.SetParent(m_error[m_error.Count-1].transform);
					}
				}
			}
		}
		
		m_lineW = GameObject.Instantiate(m_linePrefab);
		m_lineW.transform.SetParent(m_parent.transform);
		// A is the bottom of the first column and B of the last, both measured down from the first
		// column's top; with linear heights, the correct middle bottoms lie on this line.
		m_lineW.transform.position = new Vector3(m_lantern[0][0].transform.position.x, m_lantern[0][0].transform.position.y - (m_Num[m_currentTest][0]*m_lanternSizeY),0);
		
		Vector3 A = new Vector3(m_lantern[0][0].transform.position.x, m_lantern[0][0].transform.position.y - (m_Num[m_currentTest][0]*m_lanternSizeY),0);
		Vector3 B = new Vector3(m_lantern[m_Num[m_currentTest].Length-1][0].transform.position.x, m_lantern[0][0].transform.position.y - (m_Num[m_currentTest][m_Num[m_currentTest].Length-1]*m_lanternSizeY),0);
		
		// Scale that stretches the line sprite, measured before its x scale is shrunk, across the
		// distance from A to B.
		float ScX = Vector3.Distance(B, A)/(m_lineW.GetComponent<SpriteRenderer>().bounds.size.x);
		
		Vector3 targetVector = B - A;
        targetVector.Normalize();
		
        // Angle of the line from A to B; e.g. ascending step 2 puts B eight lantern heights below
        // A, giving a downward slope.
        var targetZ = Mathf.Atan2(targetVector.y, targetVector.x);
        var rotZ = targetZ * Mathf.Rad2Deg;
		
        m_lineW.transform.rotation = Quaternion.Euler(0, 0, rotZ);
		// The line starts almost zero wide and grows to full length over one second, which the
		// wait below covers.
		m_lineW.transform.localScale = new Vector3(0.01f, 1, 1);
		iTween.ScaleTo( m_lineW , iTween.Hash("x", ScX, "easeType", "linear", "time", 1f ));
		
		yield return new WaitForSeconds(1.1f);
		
		if(m_error.Count > 0)
		{
			m_currentTestIsCorrect = false;
			for(int i=0; i<m_error.Count; i++)
			{
				// Each wrong column drops to y -4.7 with its bottom lantern.
				iTween.MoveTo( m_error[i] , iTween.Hash("y", -4.7f, "easeType", "linear", "time", 1f ));
			}
			yield return new WaitForSeconds(1);
			// Places the marker near the left edge of the first wrong column's bottom lantern.
			p_beaconMiddle.transform.position = new Vector3(m_error[0].transform.position.x-(m_error[0].GetComponent<Renderer>().bounds.size.x/2)+0.5f, 0, 0);
		}
		// Finish runs for both outcomes.
		Finish();
	}
	
}
