/*
 * Runs a division-with-remainder exercise over seven dividend/divisor pairs drawn up front. Each
 * round shows the dividend as stacked yellow squares next to ten rows of white squares, each row
 * as wide as the divisor, and the player picks how many full rows to fill. Start loads prefabs,
 * sets fonts, draws the numbers and builds the first round, and BuildSectionUI then plays MoveNum,
 * which unlocks input when it ends. MouseActions previews rows on hover (or a first tap on
 * tablets) and commits on click (or the confirm button), starting MyAnimation, which fills the
 * chosen squares, checks the picked row count and leftover against the real quotient and
 * remainder, and calls Finish. m_duringAnimation and m_controlRedo gate input throughout, and
 * NewTest tears the scene down and rebuilds it for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TheRemainderOfTheIllustrationManager : SectionManager
{
	
	/// <summary>
	/// Instance of the ground prefab holding the Num labels and the Ground/Left and Ground/Right
	/// anchors; MyAnimation parents TempNum to it, so destroying it removes that label too.
	/// </summary>
	private GameObject m_ground;
	/// <summary>
	/// Empty parent of every yellow square, so one Destroy in NewTest removes them all.
	/// </summary>
	private GameObject m_leftSquare;
	/// <summary>
	/// Empty parent of every white square and of the arrow, so one Destroy removes the whole grid.
	/// </summary>
	private GameObject m_rightSquare;
	private GameObject m_middleLine;
	private GameObject m_yellowSquare;
	private GameObject m_whiteSquare;
	private GameObject m_arrow;
	/// <summary>
	/// On tablets, the white square chosen by the first tap and waiting for the confirm button; set
	/// back to null once the choice is committed.
	/// </summary>
	private GameObject m_clickIos; 

	private Sprite m_BGPrefab;
	private GameObject m_groundPrefab;
	private GameObject m_middleLinePrefab;
	private GameObject m_yellowSquarePrefab;
	private GameObject m_whiteSquarePrefab;
	private GameObject m_arrowPrefab;
	
	/// <summary>
	/// Index into m_num0 and m_num1; Finish raises it only after a correct answer.
	/// </summary>
	private int m_currentTest;
	private int m_maxTest = 7;
	/// <summary>
	/// Set by MyAnimation just before Finish reads it; false sends Finish down the failure path.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores every event.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	/// <summary>
	/// While true, the redo button and the return, info and gold buttons are ignored.
	/// </summary>
	private bool m_controlRedo;
	
	/// <summary>
	/// Dividends, one per test; m_num1 holds the matching divisors.
	/// </summary>
	private int[] m_num0;
	private int[] m_num1;

	/// <summary>
	/// Yellow and white squares in creation order; m_choiceList receives the selected white squares
	/// in index order when a choice is committed.
	/// </summary>
	private List<GameObject> m_yellowList = new List<GameObject> ();
	private List<GameObject> m_whiteList = new List<GameObject> ();
	private List<GameObject> m_choiceList = new List<GameObject> ();
	
	/// <summary>
	/// Width of one yellow square, used as the spacing of both grids.
	/// </summary>
	private float m_squareWidth;

	/// <summary>
	/// Index of the tablet-selected square, kept so its preview rows can be cleared when another
	/// square is tapped.
	/// </summary>
	private int m_mouseInt;
	// Use this for initialization
	void Start ()
	{
		BuildCommonUI ();	
		// LoadAssetBundle must run first, because LoadFont and InitGameVariables read the prefabs
		// it loads.
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();
		
		m_currentTest = 0;
		
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update ()
	{	
		
	}
	
	protected override void LoadAssetBundle ()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("Bg_section3");
		m_groundPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Ground");
		m_middleLinePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_MiddleLine");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_YellowSquare");
		m_whiteSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_WhiteSquare");
		m_arrowPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Arrow");
	}
	
	protected void LoadFont ()
	{
		// Fonts are set on the prefabs, so every instance built later already carries them.
		Font tempFont = ResourceManager.Instance.defaultChineseFont;

		m_whiteSquarePrefab.transform.Find ("LeftNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteSquarePrefab.transform.Find ("LeftNum").GetComponent<MeshRenderer> ().material = tempFont.material;

		m_whiteSquarePrefab.transform.Find ("MiddleNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteSquarePrefab.transform.Find ("MiddleNum").GetComponent<MeshRenderer> ().material = tempFont.material;

		m_whiteSquarePrefab.transform.Find ("RightNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteSquarePrefab.transform.Find ("RightNum").GetComponent<MeshRenderer> ().material = tempFont.material;

		// Num/0 to Num/6 each take the font directly, except Num/5, whose text sits on children 0,
		// 1 and 2; Num/0 and Num/2 also have a Move copy that needs it.
		for (int i = 0; i < 7; i++) 
		{
			if (i != 5) 
			{
				m_groundPrefab.transform.Find ("Num/" + i).GetComponent<TextMesh> ().font = tempFont;
				m_groundPrefab.transform.Find ("Num/" + i).GetComponent<MeshRenderer> ().material = tempFont.material;
			} 
			else 
			{
				for (int j = 0; j < 3; j++) 
				{
					m_groundPrefab.transform.Find ("Num/" + i + "/" + j).GetComponent<TextMesh> ().font = tempFont;
					m_groundPrefab.transform.Find ("Num/" + i + "/" + j).GetComponent<MeshRenderer> ().material = tempFont.material;
				}
			}
			if (i % 2 == 0 && i < 3) 
			{
				m_groundPrefab.transform.Find ("Num/" + i + "/Move").GetComponent<TextMesh> ().font = tempFont;
				m_groundPrefab.transform.Find ("Num/" + i + "/Move").GetComponent<MeshRenderer> ().material = tempFont.material;
			}
			
		}
	}
	
	
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		// Read from the prefab's renderer bounds, so the grid spacing follows the sprite size.
		m_squareWidth = m_yellowSquarePrefab.GetComponent<Renderer> ().bounds.size.x;
		m_num0 = new int[m_maxTest];
		m_num1 = new int[m_maxTest];
		
		for (int i = 0; i < m_maxTest; i++) 
		{
			if (m_currentLevel == 0) 
			{
				// The int overload of Random.Range excludes its maximum, so level 0 gives
				// dividends 1 to 29 and divisors 2 to 9.
				m_num0 [i] = Random.Range (1, 30);
				m_num1 [i] = Random.Range (2, 10);
			} 
			else if (m_currentLevel == 1) 
			{
				m_num0 [i] = Random.Range (30, 70);
				m_num1 [i] = Random.Range (2, 10);
			} 
			else if (m_currentLevel == 2) 
			{
				m_num0 [i] = Random.Range (70, 100);
				m_num1 [i] = Random.Range (2, 10);
			}
			
			// A pair is redrawn in the same slot (i-- then continue) when the quotient is 0 or
			// above 10, because the white grid has exactly ten rows; for example 99 and 9 give 11
			// and are rejected, while 95 and 9 give 10 and are kept.
			if (m_num0 [i] / m_num1 [i] == 0 || m_num0 [i] / m_num1 [i] > 10) 
			{
				i--;
				continue;
			}
			
		}
		
	}
	
	protected override void BuildSectionUI ()
	{
		// The confirm button stays hidden until a tablet tap picks a square.
		ChangeiOSConfirmButton(false);
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;

		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.8f, 0);

		m_ground = Instantiate(m_groundPrefab);
		m_ground.name = "Ground";
		// Num/0 shows the dividend and Num/2 the divisor; their Move copies start on top of them,
		// and MoveNum carries them down to the square groups.
		m_ground.transform.Find ("Num/0").GetComponent<TextMesh> ().text = m_num0 [m_currentTest].ToString ();
		m_ground.transform.Find ("Num/2").GetComponent<TextMesh> ().text = m_num1 [m_currentTest].ToString ();
		m_ground.transform.Find ("Num/0/Move").GetComponent<TextMesh> ().text = m_num0 [m_currentTest].ToString ();
		m_ground.transform.Find ("Num/2/Move").GetComponent<TextMesh> ().text = m_num1 [m_currentTest].ToString ();


		m_middleLine = Instantiate (m_middleLinePrefab);
		m_middleLine.name = "MiddleLine";
		// Every new piece starts fully transparent, and MoveNum fades the groups in once the
		// numbers have moved.
		m_middleLine.GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);

		m_leftSquare = new GameObject ("LeftSquare");
		
		for (int j = 0; j < m_num0 [m_currentTest]; j++) 
		{
			m_yellowSquare = Instantiate (m_yellowSquarePrefab);
			m_yellowSquare.name = j.ToString ();
			// Squares fill columns of ten from the bottom up: square j sits in column j/10, row
			// j%10, so j = 23 lands in column 2, row 3.
			m_yellowSquare.transform.position = m_ground.transform.Find ("Ground/Left").position +
				new Vector3 (j / 10 * m_squareWidth, 0.56f + j % 10 * m_squareWidth, 0);
			m_yellowSquare.GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
			m_yellowSquare.transform.SetParent (m_leftSquare.transform);
			m_yellowList.Add (m_yellowSquare);
		}
		
		// Shifts the group left by half of Count/10 columns; with 23 squares, 23/10 = 2 gives a
		// shift of one width, so columns at 0, w and 2w end up at -w, 0 and w around Ground/Left.
		m_leftSquare.transform.position = new Vector3 (-(m_yellowList.Count / 10) * m_squareWidth * 0.5f, 0, 0);


		m_rightSquare = new GameObject ("RightSquare");
		
		// Builds ten rows of m_num1 squares each, spaced slightly tighter than the square width so
		// neighbours overlap.
		for (int j = 0; j < m_num1[m_currentTest] * 10; j++)
		{
			m_whiteSquare = Instantiate (m_whiteSquarePrefab);
			m_whiteSquare.name = j.ToString ();
			// Square j sits in column j % m_num1 and row j / m_num1, so rows grow upwards.
			m_whiteSquare.transform.position = m_ground.transform.Find ("Ground/Right").position +
				new Vector3 (j % m_num1 [m_currentTest] * (m_squareWidth-0.01f), 0.56f 
					+ j / m_num1 [m_currentTest] * (m_squareWidth-0.01f), 0);
			m_whiteSquare.GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
			// The first square of each row shows its 1-based row number; with a divisor of 4, j =
			// 8 starts row 2 and shows 3.
			if (j % m_num1 [m_currentTest] == 0) 
			{
				m_whiteSquare.transform.Find ("LeftNum").gameObject.SetActive (true);
				m_whiteSquare.transform.Find ("LeftNum").GetComponent<MeshRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
				m_whiteSquare.transform.Find ("LeftNum").GetComponent<TextMesh>().text = (j / m_num1[m_currentTest] + 1).ToString();
			}
			m_whiteSquare.transform.SetParent (m_rightSquare.transform);
			m_whiteList.Add (m_whiteSquare);
			
		}
		// Centres the columns on Ground/Right: a divisor of 4 shifts the group by 1.5 spacings, so
		// the columns sit at -1.5, -0.5, 0.5 and 1.5.
		m_rightSquare.transform.position = new Vector3 (-(m_num1 [m_currentTest] - 1) * (m_squareWidth-0.01f) * 0.5f, 0, 0);

		m_arrow = Instantiate (m_arrowPrefab);
		m_arrow.name = "Arrow";
		// The arrow is placed after the group has moved, and SetParent keeps world position by
		// default, so it stays 1.5 spacings to the right of the last column's centre.
		m_arrow.transform.position = m_ground.transform.Find ("Ground/Right").position +
			new Vector3 ((m_num1 [m_currentTest] + 2) * (m_squareWidth-0.01f) * 0.5f, 0.56f, 0);
		m_arrow.GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
		m_arrow.transform.SetParent (m_rightSquare.transform);


		// Input stays locked until MoveNum finishes and clears both flags.
		m_duringAnimation = true;
		m_controlRedo = true;
		StartCoroutine (MoveNum ());
	}


	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation) 
		{
			return;
		}
		if (m_controlRedo) 
		{
			// While locked, leaving the section or opening info or gold is refused before the base
			// class can act on it.
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) 
			{
				return;
			}
		}
		base.MouseActions (sender, eventString);
		
		// p_blocked is read after the base handler, which may set it for this event.
		if (p_blocked) return;
		
		// Redo fires only on a press, and only once the intro animation has unlocked input.
		if (sender == p_redo && eventString == "down" && !m_controlRedo) 
		{
			RedoCurrentTest ();
		}
		
		for (int i = 0; i < m_whiteList.Count; i++ ) 
		{
			if (sender == m_whiteList[i]) 
			{
                // && binds tighter than ||, so this is a hover on any device or a tap on tablets.
                if (eventString == "enter" || ResourceManager.Instance.isTablet && eventString == "down") 
                {
					// Clears the earlier tablet preview, covering every square up to the end of
					// the row of m_mouseInt.
					if (m_clickIos)
					{
						for (int j = 0; j < (m_mouseInt / m_num1 [m_currentTest] + 1) * m_num1 [m_currentTest]; j++) 
						{
							m_whiteList [j].transform.Find ("GreenSquare").gameObject.SetActive (false);
							m_whiteList [j].transform.Find ("MiddleNum").gameObject.SetActive (false);
							m_whiteList [j].transform.Find ("RightNum").gameObject.SetActive (false);
							m_whiteList [j].transform.Find ("LeftNum").GetComponent<TextMesh> ().color = Color.white;
						}
					}
					// Previews all rows up to the hovered one: with a divisor of 4 and i = 9 (row
					// 2), squares 0 to 11 turn green, row labels turn black, squares 8 to 11 show
					// 9 to 12, and the last squares of earlier rows show 4 and 8.
					for (int j = 0; j < (i / m_num1 [m_currentTest] + 1) * m_num1 [m_currentTest]; j++) 
					{
						m_whiteList [j].transform.Find ("GreenSquare").gameObject.SetActive (true);
						
						if (j % m_num1 [m_currentTest] == 0) 
						{
							m_whiteList [j].transform.Find ("LeftNum").GetComponent<TextMesh> ().color = Color.black;
						}
						
						// i / m_num1 * m_num1 is the index of the first square in the hovered row.
						if (j >= i / m_num1 [m_currentTest] * m_num1 [m_currentTest]) 
						{
							m_whiteList [j].transform.Find ("MiddleNum").gameObject.SetActive (true);
							m_whiteList [j].transform.Find ("MiddleNum").GetComponent<TextMesh> ().text = (j + 1).ToString ();
						} 
						else if (j % m_num1 [m_currentTest] == m_num1 [m_currentTest] - 1) 
						{
							m_whiteList [j].transform.Find ("RightNum").gameObject.SetActive (true);
							m_whiteList [j].transform.Find ("RightNum").GetComponent<TextMesh> ().text = (j + 1).ToString ();
						}
					}
					// Tablets keep the selection and wait for the confirm button instead of
					// committing on the tap.
					if (ResourceManager.Instance.isTablet)
					{
						ChangeiOSConfirmButton (true);
						m_clickIos = sender;
						m_mouseInt = i;
					}
				}
			}
			// Desktop only: leaving a square clears exactly the rows its hover lit.
			if (sender == m_whiteList [i] && eventString == "exit" && !ResourceManager.Instance.isTablet) 
			{
				for (int j = 0; j < (i / m_num1 [m_currentTest] + 1) * m_num1 [m_currentTest]; j++) 
				{
					m_whiteList [j].transform.Find ("GreenSquare").gameObject.SetActive (false);
					m_whiteList [j].transform.Find ("MiddleNum").gameObject.SetActive (false);
					m_whiteList [j].transform.Find ("RightNum").gameObject.SetActive (false);
					m_whiteList [j].transform.Find ("LeftNum").GetComponent<TextMesh> ().color = Color.white;
				}
			}
			
			
			// Commit is a desktop click on a square, or on tablets the confirm button while a
			// square is pending; in the tablet case the loop reaches the stored square, so i is
			// the selected index.
			if ( (!ResourceManager.Instance.isTablet && sender == m_whiteList [i] && eventString == "down") || 
				(ResourceManager.Instance.isTablet && m_clickIos == m_whiteList [i] && eventString == "down" && sender == p_iOSConfirmButton))
			{
				{
					m_duringAnimation = true;
					m_controlRedo = true;
					if (ResourceManager.Instance.isTablet) 
					{
						ChangeiOSConfirmButton (false);
						sender = m_clickIos;
						m_clickIos = null;
					}

					// Collects the selected squares in order and swaps running counts for row
					// totals; with a divisor of 4 and i = 9 this gives 12 squares whose row ends
					// show 4, 8 and 12.
					for (int j = 0; j < (i / m_num1 [m_currentTest] + 1) * m_num1 [m_currentTest]; j++) 
					{
						m_choiceList.Add (m_whiteList [j]);
						m_whiteList [j].transform.Find ("MiddleNum").gameObject.SetActive (false);
						if (j % m_num1 [m_currentTest] == m_num1 [m_currentTest] - 1) 
						{
							m_whiteList [j].transform.Find ("RightNum").gameObject.SetActive (true);
							m_whiteList [j].transform.Find ("RightNum").GetComponent<TextMesh> ().text = (j + 1).ToString ();
						}
					}
					// All white sprites are hidden; only the selected rows keep their row numbers.
					for (int j = 0; j < m_whiteList.Count; j++) 
					{
						m_whiteList [j].GetComponent<SpriteRenderer> ().enabled = false;
						if (j % m_num1 [m_currentTest] == 0 && j >= (i / m_num1 [m_currentTest] + 1) * m_num1 [m_currentTest]) 
						{
							m_whiteList [j].transform.Find ("LeftNum").gameObject.SetActive (false);
						}
						
					}
					// Passes the first index of the chosen row, whose LeftNum holds the number of
					// rows picked.
					StartCoroutine (MyAnimation (i / m_num1 [m_currentTest] * m_num1 [m_currentTest])); 
				}
				
			}
			
			
		}
		
	}
	
	
	private void RedoCurrentTest ()
	{
		m_currentTestIsCorrect = false;
		
		//play the test again with new configurations
		NewTest ();
	}
	
	/// <summary>
	/// The arrow sits inside m_rightSquare and TempNum inside m_ground, so these four Destroy calls
	/// clear the whole round.
	/// </summary>
	protected override void NewTest ()
	{
		Destroy (m_ground);
		Destroy (m_leftSquare);
		Destroy (m_rightSquare);
		Destroy (m_middleLine);
		
		// All three lists are emptied because BuildSectionUI and MyAnimation index them from 0 for
		// the new round.
		m_choiceList.Clear ();
		m_whiteList.Clear ();
		m_yellowList.Clear ();
		
		// BuildSectionUI sets both flags again straight away for its intro.
		m_duringAnimation = false;
		m_controlRedo = false;
		// Builds from m_num0 and m_num1 at m_currentTest; a redo changes neither the arrays nor
		// the index, so it brings back the same pair.
		BuildSectionUI ();
	}
	
	private void UpdatePlayerOnFailure () 
	{
		base.UpdatePlayerOnFailure ();
	}
	
	private void Finish ()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest ++;
			// Progress fraction after the increment: the third correct answer gives 3 / 7, about
			// 0.43.
			float statusPosXPercent = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (statusPosXPercent);
		}
		else
		{
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}
	}

	
	private IEnumerator WaitOnFailure ()
	{
		// Waits one second, then hands control to the base class's OnTestFinished.
		yield return new WaitForSeconds (1.0f);	
		base.OnTestFinished ();
	}

	private IEnumerator MoveNum ()
	{
		// The dividend and divisor copies drop one unit, then slide to the square groups while
		// shrinking to 0.8 scale.
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (m_ground.transform.Find ("Num/0/Move").gameObject, iTween.Hash ("y",
		                                                                               m_ground.transform.Find ("Num/0").position.y - 1.0f, "time", 0.5f, "EaseType", "linear"));
		iTween.MoveTo(m_ground.transform.Find ("Num/2/Move").gameObject, iTween.Hash ("y", 
		                                                                              m_ground.transform.Find ("Num/2").position.y - 1.0f, "time", 0.5f, "EaseType", "linear"));
		
		// Each wait is slightly longer than the tween before it, so the next step starts after
		// that movement has ended.
		yield return new WaitForSeconds (0.51f);
		iTween.MoveTo (m_ground.transform.Find ("Num/0/Move").gameObject, iTween.Hash ("position",
		                                                                               m_ground.transform.Find ("Ground/Left").position, "time", 0.8f, "EaseType", "linear"));
		iTween.MoveTo(m_ground.transform.Find ("Num/2/Move").gameObject, iTween.Hash ("position",
		                                                                              m_ground.transform.Find ("Ground/Right").position, "time", 0.8f, "EaseType", "linear"));
		iTween.ScaleTo (m_ground.transform.Find ("Num/0/Move").gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f,"time", 0.8f, "EaseType", "linear"));
		iTween.ScaleTo(m_ground.transform.Find ("Num/2/Move").gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.81f);
		
		// The Move labels are reparented because MyAnimation finds the counter by the path
		// Ground/Left/Move.
		m_ground.transform.Find ("Num/0/Move").SetParent (m_ground.transform.Find ("Ground/Left"));
		m_ground.transform.Find ("Num/2/Move").SetParent (m_ground.transform.Find ("Ground/Right"));
		
		// Fades the middle line and both square groups in, undoing the alpha of 0 set in
		// BuildSectionUI.
		iTween.ColorTo (m_middleLine, iTween.Hash ("a", 1, "time", 0.5f));
		iTween.ColorTo (m_leftSquare, iTween.Hash ("a", 1, "time", 0.5f));
		iTween.ColorTo (m_rightSquare, iTween.Hash ("a", 1, "time", 0.5f));
		
		yield return new WaitForSeconds (0.5f);
		m_duringAnimation = false;
		m_controlRedo = false;
	}
	
	
	private IEnumerator MyAnimation (int m_temp)
	{
		
		// Slides the number row aside and reveals Num/3 to Num/6 so the equation can show a
		// quotient and a remainder.
		iTween.MoveTo (m_ground.transform.Find ("Num").gameObject, iTween.Hash ("x", -3f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.51f);
		for (int i = 3; i < 7; i++) 
		{
			m_ground.transform.Find ("Num/" + i).gameObject.SetActive (true);
		}
		
		// The true quotient and remainder go into Num/4 and Num/6; the player's result is compared
		// with them further down.
		m_ground.transform.Find ("Num/4").GetComponent<TextMesh> ().text = (m_num0 [m_currentTest] / m_num1 [m_currentTest]).ToString ();
		m_ground.transform.Find ("Num/6").GetComponent<TextMesh> ().text = (m_num0 [m_currentTest] % m_num1 [m_currentTest]).ToString ();
		
		// The counter starts at the dividend and drops by one as each yellow square moves.
		int m_tempInt = int.Parse (m_ground.transform.Find ("Ground/Left/Move").GetComponent<TextMesh> ().text);
		
		// The player picked more squares than there are yellow ones; with 23 and 4, choosing row 6
		// gives 24 slots, so all 23 squares move, the counter reaches 0 and the one empty slot is
		// flagged.
		if (m_choiceList.Count > m_yellowList.Count)
		{
			for (int i = 0; i < m_yellowList.Count; i++) 
			{
				// Squares move from the last one created, one every 0.51 seconds, each into the
				// next chosen slot in index order.
				iTween.MoveTo (m_yellowList [m_yellowList.Count - 1 - i], iTween.Hash ("position", 
				m_choiceList [i].transform.position, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.51f);
				m_ground.transform.Find ("Ground/Left/Move").GetComponent<TextMesh> ().text = (m_tempInt - i - 1).ToString ();
			}
			for (int i = m_yellowList.Count; i < m_choiceList.Count; i++)
			{
				// The empty slots flash red on, off, then on again, and stay red.
				m_choiceList [i].transform.Find ("GreenSquare/Red").gameObject.SetActive (true);
			}
			yield return new WaitForSeconds (0.3f);
			for (int i = m_yellowList.Count; i < m_choiceList.Count; i++)
			{
				m_choiceList [i].transform.Find ("GreenSquare/Red").gameObject.SetActive (false);
			}
			yield return new WaitForSeconds (0.3f);
			for (int i = m_yellowList.Count; i < m_choiceList.Count; i++)
			{
				m_choiceList [i].transform.Find ("GreenSquare/Red").gameObject.SetActive (true);
			}
			
		} 
		else 
		{
			for (int i = 0; i < m_choiceList.Count; i++) 
			{
				iTween.MoveTo (m_yellowList [m_yellowList.Count - 1 - i], iTween.Hash ("position", 
				m_choiceList [i].transform.position, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.51f);
				m_ground.transform.Find ("Ground/Left/Move").GetComponent<TextMesh> ().text = (m_tempInt - i - 1).ToString ();
			}
		}
		// Clones the chosen row's number, which reads how many rows were picked, to carry it into
		// the quotient slot.
		GameObject m_tempNum = Instantiate (m_whiteList [m_temp].transform.Find ("LeftNum").gameObject);
		m_tempNum.name = "TempNum";
		m_tempNum.transform.position = m_whiteList [m_temp].transform.Find ("LeftNum").position;
		m_tempNum.transform.SetParent (m_ground.transform);
		
		iTween.MoveTo (m_tempNum, iTween.Hash ("position", 
		                                       m_ground.transform.Find ("Num/4").position 
		                                       - new Vector3 (0, 1, 0), "time", 0.8f, "EaseType", "linear"));
		iTween.MoveTo (m_ground.transform.Find ("Ground/Left/Move").gameObject, iTween.Hash ("position", 
		                                                                                     m_ground.transform.Find ("Num/6").position 
		                                                                                     - new Vector3 (0, 1, 0), "time", 0.8f, "EaseType", "linear"));
		iTween.ScaleTo (m_tempNum, iTween.Hash ("x", 1, "y", 1, "time", 0.8f, "EaseType", "linear"));
		iTween.ScaleTo (m_ground.transform.Find ("Ground/Left/Move").gameObject, iTween.Hash ("x", 1.25f, "y", 1.25f, "time", 0.8f, "EaseType", "linear"));
		
		yield return new WaitForSeconds (0.85f);
		
		// Both moving labels are given sorting order 7 for the rest of the animation.
		Destroy (m_tempNum.GetComponent<SetSortingOrder> ());
		m_tempNum.AddComponent<SetSortingOrder> ().sortingOrder = 7;
		m_ground.transform.Find ("Ground/Left/Move").GetComponent<SetSortingOrder> ().sortingOrder = 7;
		
		// Compares the shown labels: the picked row count with the quotient and the leftover count
		// with the remainder.
		int m_numLast0 = int.Parse (m_tempNum.GetComponent<TextMesh> ().text);
		int m_numLast1 = int.Parse (m_ground.transform.Find ("Ground/Left/Move").GetComponent<TextMesh> ().text);
		int m_numLast2 = int.Parse (m_ground.transform.Find ("Num/4").GetComponent<TextMesh> ().text);
		int m_numLast3 = int.Parse (m_ground.transform.Find ("Num/6").GetComponent<TextMesh> ().text);
		
		// With 23 and 4, choosing row 5 moves 20 squares and leaves 3, matching 23 / 4 = 5 and 23
		// % 4 = 3, so the answer counts as correct.
		if (m_numLast0 == m_numLast2 && m_numLast1 == m_numLast3) 
		{
			iTween.MoveTo (m_tempNum, iTween.Hash ("position", m_ground.transform.Find ("Num/4").position, 
			                                       "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_ground.transform.Find ("Ground/Left/Move").gameObject, iTween.Hash ("position", 
			                                                                                     m_ground.transform.Find ("Num/6").position, 
			                                                                                     "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			// Height of the Num/0/Show label; all four Show labels slide down by this amount.
			float m_width = m_ground.transform.Find ("Num/0/Show").GetComponent<Renderer> ().bounds.size.y;
			iTween.MoveTo (m_ground.transform.Find ("Num/0/Show").gameObject, iTween.Hash ("y", 
			                                                                                m_ground.transform.Find ("Num/0/Show").position.y
			                                                                                - m_width, "time", 0.5f, "EaseType", "easeInSine"));
			iTween.MoveTo (m_ground.transform.Find ("Num/2/Show").gameObject, iTween.Hash ("y", 
			                                                                                m_ground.transform.Find ("Num/2/Show").position.y
			                                                                                - m_width, "time", 0.5f, "EaseType", "easeInSine"));
			iTween.MoveTo (m_ground.transform.Find ("Num/4/Show").gameObject, iTween.Hash ("y", 
			                                                                                m_ground.transform.Find ("Num/4/Show").position.y
			                                                                                - m_width, "time", 0.5f, "EaseType", "easeInSine"));
			iTween.MoveTo (m_ground.transform.Find ("Num/6/Show").gameObject, iTween.Hash ("y", 
			                                                                                m_ground.transform.Find ("Num/6/Show").position.y
			                                                                                - m_width, "time", 0.5f, "EaseType", "easeInSine"));
			yield return new WaitForSeconds (0.55f);
			
			m_currentTestIsCorrect = true;
			Finish ();
		} 
		else 
		{
			// On a wrong answer both labels stop half a unit short, turn red and drop to y = -5.
			iTween.MoveTo (m_tempNum, iTween.Hash ("position", 
			                                       m_ground.transform.Find ("Num/4").position 
			                                       - new Vector3 (0, 0.5f, 0), "time", 0.3f, "EaseType", "linear"));
			iTween.MoveTo (m_ground.transform.Find ("Ground/Left/Move").gameObject, iTween.Hash ("position", 
			                                                                                     m_ground.transform.Find ("Num/6").position 
			                                                                                     - new Vector3 (0, 0.5f, 0), "time", 0.3f, "EaseType", "linear"));

			yield return new WaitForSeconds (0.31f);
			
			m_tempNum.GetComponent<TextMesh> ().color = Color.red;
			m_ground.transform.Find ("Ground/Left/Move").GetComponent<TextMesh> ().color = Color.red;
			iTween.MoveTo (m_tempNum, iTween.Hash ("y", -5.0f, "time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo (m_ground.transform.Find ("Ground/Left/Move").gameObject, iTween.Hash ("y", 
			                                                                                     -5.0f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.81f);
			
			m_currentTestIsCorrect = false;
			// The beacon is placed 0.25 to the right of where the dropped label ended, at the
			// origin's height, before Finish reports the failure.
			p_beaconMiddle.transform.position = new Vector3 (m_tempNum.transform.position.x + 0.25f, 0, 0);
			Finish ();
		}
		
		
		
		
	}

}
