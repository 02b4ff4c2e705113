/*
 * A drag-and-drop matching game: each test shows six colored numbered blocks under lines, and the
 * player drags blocks onto a target block at the bottom. Start loads assets, draws random numbers
 * for every test and builds the scene, while Update keeps the dragged block's line pointing at it.
 * MouseActions starts a drag on "down" and hands "up" to MouseUp, which checks the drop and chains
 * iTween delays into Finish, ContinueClick or MoveErrorRect. m_duringAnimation blocks input until
 * one of those callbacks clears it, and NewTest rebuilds the per-test objects held under the
 * "Parent" object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ARBricksManager : SectionManager {
	private GameObject m_parent;
	private GameObject m_BK;
	private GameObject m_BK_Up;
	private GameObject m_BKDown;
	private GameObject m_BKDownPrefab;
	private GameObject m_UpLine;
	private GameObject m_UpLinePrefab;
	private GameObject m_Lv1RectPrefab;
	private GameObject m_Lv2RectPrefab;
	private GameObject m_clickRect;
	private GameObject m_clickLine;
	private GameObject m_tipRect;
	private List<GameObject> m_inputRect = new List<GameObject>();
	private List<GameObject> m_inputLine = new List<GameObject>();
	private GameObject m_iosClickObj;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int[][] m_Num;
	private int[] m_Num1;
	private bool m_isClick = false;
	private int m_maxTest = 7;
	private int m_clickNum = 0;
	private string m_OneName = string.Empty;
	private bool m_noClick = false;
	private Color[] m_color;
	/// <summary>
	/// The order matters: InitGameVariables needs the loaded prefabs, and BuildSectionUI needs
	/// m_UpLine, m_BKDown and the number arrays that InitGameVariables creates.
	/// </summary>
	void Start () {
		
		//create background
		BuildCommonUI ();
		//find main assets
		LoadAssetBundle ();
		//init game
		InitGameVariables ();
		//refresh test count
		m_currentTest = 0;
		//add test ui
		BuildSectionUI ();
		
	}

	void Update ()
	{
		if (!p_blocked)
		{
			// While dragging, the block follows the pointer, and its line is rotated toward the
			// block and stretched so that its length follows the distance between them.
			if (m_isClick) {
				if (m_clickRect) {
					Vector3 screenMousePos = Input.mousePosition;
					
					Vector3 worldMousePos = Camera.main.ScreenToWorldPoint(screenMousePos);
					m_clickRect.transform.position = new Vector3 (worldMousePos.x , worldMousePos.y , 0);
					Vector3 diff = m_clickRect.transform.position - m_clickLine.transform.position;
					diff.Normalize ();
					// Atan2 returns radians, and 57.29578 converts them to degrees. A block
					// straight below the line gives diff (0,-1), which is -90 degrees, so the line
					// rotation becomes 0 and the line stays upright.
					float rot_z = Mathf.Atan2(diff.y, diff.x) * 57.29578f;
					m_clickLine.transform.rotation = Quaternion.Euler (0f,0f,rot_z + 90);
					float dis = Vector3.Distance (m_clickLine.transform.position , m_clickRect.transform.position );
					m_clickLine.transform.localScale = new Vector3 (1,dis/1.34f,1);
				}
			}
			// MouseUp sets m_noClick while a missed block slides back, so the line keeps tracking
			// it during the tween until ContinueClick clears the flag.
			if (m_noClick) {
					Vector3 diff = m_clickRect.transform.position - m_clickLine.transform.position;
					diff.Normalize ();
					float rot_z = Mathf.Atan2(diff.y, diff.x) * 57.29578f;
					m_clickLine.transform.rotation = Quaternion.Euler (0f,0f,rot_z + 90);
					float dis = Vector3.Distance (m_clickLine.transform.position , m_clickRect.transform.position );
					m_clickLine.transform.localScale = new Vector3 (1,dis/1.34f,1);
			}

			}
	}
	
	override protected void LoadAssetBundle ()
	{
		m_BK = p_assetBundle.LoadAsset <GameObject> ("Section1_BK");
		m_BK_Up = p_assetBundle.LoadAsset <GameObject> ("Section1_BKUp");
		m_BKDownPrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_BKDown");
		m_UpLinePrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_UpLine");
		m_Lv1RectPrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_Lv1");
		m_Lv2RectPrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_Lv2");
	}
	
	override protected void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// Every level except 0 plays only two tests.
		if (m_currentLevel != 0) {
			m_maxTest = 2;
		}
		// One color per block slot, applied by slot index in BuildSectionUI. All six entries are
		// filled.
		m_color = new Color[6];
		m_color[0] = new Color32(128,194,105,255);
		m_color[1] = new Color32(255,228,100,255);
		m_color[2] = new Color32(200,130,100,255);
		m_color[3] = new Color32(205,248,103,255);
		m_color[5] = new Color32(92,140,168,255);
		m_color[4] = new Color32(128,231,254,255);
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
		{
			m_Num[i] = new int[6];
			// Random.Range with ints excludes the upper bound, so this gives 1 to 6. On a
			// duplicate, j-- makes the same slot draw again, so each row ends up as a shuffle of 1
			// to 6.
			for (int j = 0; j < 6; j++)
			{
				m_Num[i][j] = UnityEngine.Random.Range(1,7);
				for (int k = 0; k < j; k++)
				{
					if (m_Num[i][k] == m_Num[i][j])
					{
						j--;
					}
				}
			}
			if (m_currentLevel == 0)
			{
				// At level 0, a value from 1 to 5 is repeated as two digits, so 3 becomes 33. This
				// is used as the prefab child name of the target.
				m_Num1[i] = UnityEngine.Random.Range(1,6);
				m_Num1[i]=m_Num1[i]+m_Num1[i]*10;
			}
			else 
			{
				// At other levels, the last pass fills slots 0 and 1 with 11 and 22 in random
				// order, so the two tests use both targets. This depends on m_maxTest being 2.
				if(i == m_maxTest-1)
				{
					m_Num1[0] = UnityEngine.Random.Range(1,3);
					if (m_Num1[0] == 1)
					{
						m_Num1[1] = 22;
						m_Num1[0] = 11;
					}
					else 
					{
						m_Num1[1] = 11;
						m_Num1[0] = 22;
					}
				}	
			}
		}

		m_currentTestIsCorrect = true;
		GameObject.Find ("Background").GetComponent <SpriteRenderer>().sprite = m_BK.GetComponent <SpriteRenderer>().sprite;

		GameObject temp = Instantiate(m_BK_Up);
		temp.transform.position = new Vector3(0,5.6f,0);

		//building the test UI
		m_BKDown = Instantiate(m_BKDownPrefab);
		m_BKDown.transform.position = new Vector3(0,-5.4f,0);

		m_UpLine = Instantiate (m_UpLinePrefab);
		m_UpLine.transform.position = new Vector3(0,5,0);
		// Only the R and L children of the line strip stay visible. The lineN children act as
		// templates that BuildSectionUI clones for each test.
		foreach (Transform trans in m_UpLine.transform) 
		{
			if (trans.gameObject.name != "R" && trans.gameObject.name != "L")
				trans.gameObject.SetActive(false);
		}
	}
	
	override protected void BuildSectionUI ()
	{
		// Every per-test line, block and target is parented here so that NewTest can remove them
		// with a single Destroy. The drag state is reset for the new test.
		m_parent = new GameObject("Parent");
		m_isClick = false;
		m_clickRect = null;
		m_noClick = false;
		m_clickNum = 0;
		m_OneName = string.Empty;
		for (int i = 0; i < 6; i++)
		{
			GameObject aa = m_UpLine.transform.Find("line"+(i+1).ToString()).gameObject;
			m_inputLine.Add(Instantiate(aa));
			// The line is named after its block's number so that MouseActions can find it from the
			// block's name. For example, if slot 2 holds 5, the line is "Line5" and the block is
			// "5".
			m_inputLine[i].name = "Line"+m_Num[m_currentTest][i].ToString();
			m_inputLine[i].transform.position = aa.transform.position;
			m_inputLine[i].transform.SetParent(m_parent.transform);
			m_inputLine[i].SetActive(true);
			// Lines are twice as long outside level 0, which matches the reset scale in
			// ContinueClick and the doubled snap-back distance in MouseUp.
			if(m_currentLevel != 0)
			{
				m_inputLine[i].transform.localScale = new Vector3(1,2,1);
			}
			if(m_currentLevel == 0)
			{
				m_inputRect.Add(Instantiate(m_Lv1RectPrefab.transform.Find(m_Num[m_currentTest][i].ToString()).gameObject));
			}
			else if(m_Num1[m_currentTest] == 11)
			{
				// Outside level 0, the block art comes from the "1_" or "2_" set, depending on
				// whether the target is 11 or 22.
				m_inputRect.Add(Instantiate(m_Lv2RectPrefab.transform.Find("1_"+m_Num[m_currentTest][i].ToString()).gameObject));
			}
			else 
				m_inputRect.Add(Instantiate(m_Lv2RectPrefab.transform.Find("2_"+m_Num[m_currentTest][i].ToString()).gameObject));
			m_inputRect[i].name = m_Num[m_currentTest][i].ToString();
			m_inputRect[i].transform.SetParent(m_parent.transform);
			// Each block is placed one of its own heights below its line.
			m_inputRect[i].transform.position = new Vector3(m_inputLine[i].transform.position.x,m_inputLine[i].transform.position.y-GetRectSizeY(m_inputLine[i]),0);
			m_inputRect[i].GetComponent <SpriteRenderer>().color = m_color[i];
		}
		if (m_currentLevel == 0) {
			m_tipRect = Instantiate(m_Lv1RectPrefab.transform.Find(m_Num1[m_currentTest].ToString()).gameObject);
		}
		else 
			m_tipRect = Instantiate(m_Lv2RectPrefab.transform.Find(m_Num1[m_currentTest].ToString()).gameObject);
		// The target's name is the tens digit, so 33 becomes "3" and 22 becomes "2". MouseUp
		// compares it with block names and with "1"/"2".
		m_tipRect.name = (m_Num1[m_currentTest]/10).ToString();
		// The target is stacked on top of the bottom panel: panel center plus half of both
		// heights.
		m_tipRect.transform.position = new Vector3 (0,m_BKDown.transform.position.y+(GetRectSizeY(m_BKDown)+GetRectSizeY(m_tipRect))/2,0);
		m_tipRect.transform.SetParent (m_parent.transform);

		m_currentTestIsCorrect = true;
		//building the player UI
		p_player.SetActive(false);
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0);
		p_player.transform.position = new Vector3(-9f,-5f,0f);
		p_player.GetComponent <SpriteRenderer>().sortingOrder = 100;
	}

	/// <summary>
	/// Height in world units, taken from the renderer bounds.
	/// </summary>
	float GetRectSizeY (GameObject Temp)
	{
		return Temp.GetComponent <Renderer>().bounds.size.y;
	}
	override protected void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}
		//-----------------------------------------------------------
		if (sender == p_redo && eventString == "down" && !m_duringAnimation)
		{
			RedoCurrentTest();
		}
		// Presses on status bar children never start a drag.
		if(sender.transform.parent == p_statusBar.transform)
			return;

		if (eventString == "down") 
		{
			m_isClick = true;
			SpriteRenderer sr = sender.GetComponent <SpriteRenderer>();
			// sr and srrect are the same renderer, so the block rises by 11 sorting steps while
			// the line rises by 10. ContinueClick subtracts exactly these amounts again.
			sr.sortingOrder = sr.sortingOrder+1;
			m_clickRect = sender;
			m_clickLine = m_parent.transform.Find("Line"+sender.name).gameObject;
			SpriteRenderer srline = m_clickLine.GetComponent <SpriteRenderer>();
			srline.sortingOrder = srline.sortingOrder+10;
			SpriteRenderer srrect = m_clickRect.GetComponent <SpriteRenderer> ();
			srrect.sortingOrder = srrect.sortingOrder+10;
		}
		if (eventString == "up")
		{ 
			// Input stays locked until a tween callback runs. An "up" with no selected block
			// unlocks at once.
			m_duringAnimation = true;
			m_isClick = false;
			if(m_clickRect)
				MouseUp ();
			else
				m_duringAnimation = false;
		}

	}
	
	override protected void NewTest ()
	{
		// Destroying the parent removes the lines, blocks and target. The lists are cleared
		// because they still refer to those destroyed objects. m_currentTest is not changed here,
		// so the same test is rebuilt.
		Destroy(m_parent);
		m_inputLine.Clear();
		m_inputRect.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}
	
	void Finish()
	{
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) 
		{
			m_currentTest += 1;
			
			// For example, at level 0 the third correct test gives 3/7, which is about 0.43.
			float percentage = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (percentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure ();
		}
	}
	void MouseUp()
	{
		//on mouse up

		float y = Mathf.Abs (m_clickRect.transform.position.y - m_tipRect.transform.position.y);
		// A drop counts as on target only when the block's center lies within half the target's
		// width and half its height.
		float x = Mathf.Abs (m_clickRect.transform.position.x - m_tipRect.transform.position.x);
		if (y < (m_tipRect.GetComponent <Renderer>().bounds.size.y/2)) 
		{
			if (x < (m_tipRect.GetComponent <Renderer>().bounds.size.x/2))
			{
				// Removing the collider and the mouse handler stops the placed block from being
				// dragged again.
				Destroy(m_clickRect.GetComponent<PolygonCollider2D>());
				Destroy (m_clickRect.GetComponent <OnMouseAction>());
				iTween.ColorTo(m_clickLine,iTween.Hash(
					"a", 0,
					"easeType","linear",
					"time", 0.25f
					));
				if(m_currentLevel == 0)
				{
					iTween.MoveTo(m_clickRect,iTween.Hash(
						"position", m_tipRect.transform.position,
						"easeType","linear",
						"time", 0.25f
						));
					if(m_clickRect.name == m_tipRect.name)
					{
						m_currentTestIsCorrect = true;
						// This MoveTo has no position and acts as a timed delay. When it
						// completes, the named method is called on this object.
						iTween.MoveTo(this.gameObject,iTween.Hash(
							"time", 0.5f,
							"oncomplete", "Finish",
							"onCompleteTarget", this.gameObject
							));
					}
					else 
					{
						m_currentTestIsCorrect = false;
						iTween.MoveTo(this.gameObject,iTween.Hash(
							"time", 0.5f,
							"oncomplete","MoveErrorRect",
							"onCompleteTarget", this.gameObject
							));
					}
				}
				else 
				{
					// Outside level 0, several blocks must be placed: target "1" finishes after 4
					// and target "2" after 3. With target "2", every later block must fall on the
					// same side of 3 as the first one, so a first 5 followed by a 2 fails.
					m_clickNum++;
					if(m_clickNum == 1)
						m_OneName = m_clickRect.name;
					if(m_clickNum > 1 && m_tipRect.name == "2")
					{
						if(int.Parse(m_OneName)> 3 && int.Parse(m_clickRect.name)<=3)
						{
							m_currentTestIsCorrect = false;
						}
						if(int.Parse(m_OneName)<= 3 && int.Parse(m_clickRect.name)>3)
						{
							m_currentTestIsCorrect = false;
						}
					}
					// A block fits only if the target has a child with the block's name. Because
					// the flag is also required, once a test has failed every later drop takes the
					// wrong branch.
					if (m_tipRect.transform.Find(m_clickRect.name) && m_currentTestIsCorrect == true)
					{
						iTween.MoveTo(m_clickRect,iTween.Hash(
							"position", m_tipRect.transform.Find(m_clickRect.name).position,
							"easeType","linear",
							"time", 0.25f
							));
						if((m_tipRect.name == "1"&&m_clickNum == 4) ||(m_tipRect.name == "2"&&m_clickNum == 3))
						{
							iTween.MoveTo(this.gameObject,iTween.Hash(
								"time", 0.3f,
								"oncomplete", "Finish",
								"onCompleteTarget", this.gameObject
								));
						}
						else 
						{
							iTween.MoveTo(this.gameObject,iTween.Hash(
								"time", 0.3f,
								"oncomplete","ContinueClick",
								"onCompleteTarget", this.gameObject
								));
						}
					}
					else 
					{
						m_currentTestIsCorrect = false;
						iTween.MoveTo(m_clickRect,iTween.Hash(
							"position", m_tipRect.transform.position,
							"easeType","linear",
							"time", 0.25f
							));
						// A wrong first block still lets play continue, but any later wrong block
						// ends the test through MoveErrorRect.
						if(m_clickNum > 1)
						{
							iTween.MoveTo(this.gameObject,iTween.Hash(
								"time", 0.5f,
								"oncomplete","MoveErrorRect",
								"onCompleteTarget", this.gameObject
								));
						}
						else 
						{
							iTween.MoveTo(this.gameObject,iTween.Hash(
								"time", 0.3f,
								"oncomplete","ContinueClick",
								"onCompleteTarget", this.gameObject
								));
						}
					}
				}
				return;
			}
		}
		// A drop outside the target slides the block back under its line. The distance is doubled
		// outside level 0 because the lines are longer there.
		m_noClick = true;
		if(m_currentLevel == 0)
		{
			iTween.MoveTo(m_clickRect,iTween.Hash(
				"x", m_clickLine.transform.position.x,
				"y", m_clickLine.transform.position.y-1.34f,
				"easeType","linear",
				"time", 0.5f
				));
		}
		else 
		{
			iTween.MoveTo(m_clickRect,iTween.Hash(
				"x", m_clickLine.transform.position.x,
				"y", m_clickLine.transform.position.y-1.34f*2,
				"easeType","linear",
				"time", 0.5f
				));
		}
		iTween.MoveTo(this.gameObject,iTween.Hash(
			"time", 0.5f,
			"oncomplete","ContinueClick",
			"onCompleteTarget", this.gameObject
			));
	}
	/// <summary>
	/// This restores the line's upright orientation and length, undoes the sorting raises from the
	/// drag start, clears the selection and unlocks input.
	/// </summary>
	void ContinueClick()
	{
			m_noClick = false;
			m_clickLine.transform.eulerAngles = new Vector3(0,0,0);
			if(m_currentLevel == 0)
			{
				m_clickLine.transform.localScale = new Vector3(1,1,1);
			}
			else 
			{
				m_clickLine.transform.localScale = new Vector3(1,2,1);
			}
			SpriteRenderer srrect = m_clickRect.GetComponent <SpriteRenderer> ();
			srrect.sortingOrder = srrect.sortingOrder-10;
			SpriteRenderer srline = m_clickLine.GetComponent <SpriteRenderer>();
			srline.sortingOrder = srline.sortingOrder-10;
			SpriteRenderer sr = m_clickRect.GetComponent <SpriteRenderer>();
			sr.sortingOrder = sr.sortingOrder-1;
			m_clickRect = null;
			m_clickLine = null;
			m_duringAnimation = false;
	}
	void MoveErrorRect()
	{
		m_clickRect.GetComponent <SpriteRenderer>().color = Color.red;
		// The beacon is placed near the left edge of the wrong block.
		p_beaconMiddle.transform.position = new Vector3(m_clickRect.transform.position.x - m_clickRect.GetComponent <Renderer>().bounds.size.x/2+0.25f,0,0);
		// This puts the block's bottom edge level with the player's bottom edge. The tween then
		// ends in Finish, which reports the failure.
		float	tempY = p_player.transform.position.y - p_player.GetComponent <Renderer>().bounds.size.y/2+m_clickRect.GetComponent <Renderer>().bounds.size.y/2;
		iTween.MoveTo(m_clickRect,iTween.Hash(
			"y", tempY,
			"easeType","linear",
			"time", 0.5f,
			"oncomplete", "Finish",
			"onCompleteTarget", this.gameObject
			));
	}
}
