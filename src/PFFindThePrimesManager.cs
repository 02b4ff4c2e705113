/*
 * Runs a find-the-primes round. A row of numbered buttons is shown. Clicking one drops that many
 * blocks into a column, and a coroutine deals them into equal-height columns to show whether the
 * number is prime. Start loads prefabs, fills the number sets for the current level and builds the
 * scene. MouseActions commits a click, SetRect spawns the blocks and MoveRect animates them and
 * decides the outcome. A prime ends as one row and its blocks stay on the base track, so the next
 * number starts to their right; a composite shows columns × rows and ends the test as failed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PFFindThePrimesManager : SectionManager
{
	
	#region GameObjects

	/// <summary>
	/// Root for buttons, the hand, bracket lines and labels; destroying it in NewTest clears all of
	/// them at once.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Root for every block spawned by SetRect; it scrolls left with the background when a row runs
	/// past x = 7.
	/// </summary>
	private GameObject m_rectParent;
	/// <summary>
	/// Background instance; m_downRects is parented to it, so both scroll and are destroyed
	/// together.
	/// </summary>
	private GameObject m_BK;
	private GameObject m_downRects;

	private GameObject m_hand;

	/// <summary>
	/// Button being pressed (tablet) or animated; SetRect and MoveRect read its name and text, so
	/// it must stay set until the animation ends.
	/// </summary>
	private GameObject m_button;

	private GameObject m_iosClickObj;
	#endregion
		
	#region KIMATH variables
	private int m_currentTest;
	private int m_currentLevel;
	/// <summary>
	/// One number set per test, indexed by m_currentTest.
	/// </summary>
	private int[][] m_Num;
	private int m_rectNum;
	/// <summary>
	/// Primes still to click in the current test; set in BuildSectionUI, decremented on each
	/// committed click, and the test finishes when it reaches zero after a prime.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Block width after scaling, recomputed from the prefab in each BuildSectionUI.
	/// </summary>
	private float m_rectSize;
	private float m_rectPrefabSize;
	/// <summary>
	/// How much narrower a scaled block is than the prefab; the track and the stacks are lowered by
	/// it. Zero at scale 1.
	/// </summary>
	private float m_value;
	private float m_rectScale;

	private GameObject m_BKPrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_downPrefab;
	private GameObject m_handPrefab;
	private GameObject m_rectPrefab;
	private GameObject m_lLinePrefab;
	private GameObject m_UpLinePrefab;

	/// <summary>
	/// One block per column of each prime already laid out; its count times m_rectSize is the x
	/// offset where the next number's column starts.
	/// </summary>
	private List<GameObject> m_rect = new List<GameObject> ();
	private List<GameObject> m_buttons = new List<GameObject> ();

	/// <summary>
	/// Cleared by a composite click or by Redo; Finish reads it to choose success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	
	/// <summary>
	/// Overwritten to 4 in InitGameVariables before m_Num is sized.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Set when a click is committed and cleared only when a prime leaves primes remaining or when
	/// NewTest rebuilds; MouseActions ignores all input while it is set.
	/// </summary>
	private bool m_duringAnimation;
	public PFFindThePrimesManager()
	{
	}
	#endregion
		
	#region MonoBehaviour methods
	/// <summary>
	/// Order matters: prefabs must be loaded before InitGameVariables measures the block prefab and
	/// copies the background sprite, and m_Num must exist before BuildSectionUI indexes it.
	/// </summary>
	void Start()
	{
		BuildCommonUI ();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update()
	{
		
	}
	#endregion
		
	#region SectionManager methods
	protected override void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;

		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_bj");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
		// Patching the prefab itself gives every button instance and every label cloned from its
		// text this font, which the Chinese labels need.
		m_buttonPrefab.transform.Find ("text").GetComponent<TextMesh> ().font = font;
		m_buttonPrefab.transform.Find ("text").GetComponent<MeshRenderer> ().material = font.material;
		m_downPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Down");
		m_handPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_hand");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Rect");
		m_UpLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_UpLine");
		m_lLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_LLine");
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_maxTest = 4;
		m_Num = new int[m_maxTest][];
		// Level 0 sets are 2..5, 5..10, 2..10 and 10..15; level 1 sets are 10..14, 15..20, 10..19
		// and seven random numbers. Other levels leave the rows unset.
		for (int i = 0; i < m_maxTest; i++) {
			if(i == 0)
			{
				if(m_currentLevel == 0)
				{
					m_Num[i] = new int[4];
					for (int j = 0; j < 4; j++) {
						m_Num[i][j] = j + 2;
					}
				}
				else if(m_currentLevel == 1)
				{
					m_Num[i] = new int[5];
					for (int j = 0; j < 5; j++) {
						m_Num[i][j] = j + 10;
					}
				}
			}
			else if(i ==1)
			{
				if(m_currentLevel == 0)
				{
					m_Num[i] = new int[6];
					for (int j = 0; j < 6; j++) {
						m_Num[i][j] = j + 5;
					}
				}
				else if(m_currentLevel == 1)
				{
					m_Num[i] = new int[6];
					for (int j = 0; j < 6; j++) {
						m_Num[i][j] = j + 15;
					}
				}
			}
			else if(i == 2)
			{
				if(m_currentLevel == 0)
				{
					m_Num[i] = new int[9];
					for (int j = 0; j < 9; j++) {
						m_Num[i][j] = j + 2;
					}
				}
				else if(m_currentLevel == 1)
				{
					m_Num[i] = new int[10];
					for (int j = 0; j < 10; j++) {
						m_Num[i][j] = j + 10;
					}
				}
			}
			else if(i == 3)
			{
				if(m_currentLevel == 0)
				{
					m_Num[i] = new int[6];
					for (int j = 0; j < 6; j++) {
						m_Num[i][j] = j + 10;
					}
				}
				else if(m_currentLevel == 1)
				{
					m_Num[i] = new int[7];
					for (int j = 0; j < 7; j++) {
						// Integer Random.Range excludes the upper bound, so draws are 10..20; on a
						// repeat, j-- makes the outer loop redraw the same slot, giving seven
						// distinct values out of eleven.
						m_Num[i][j] = Random.Range(10,21);
						for (int k = 0; k < j; k++) {
							if(m_Num[i][j] == m_Num[i][k])
							{
								j--;
							}
						}
					}
				}
			}
		}
		m_currentTestIsCorrect = true;
		// Unscaled block width, the reference for m_value.
		m_rectPrefabSize = m_rectPrefab.GetComponent<Renderer> ().bounds.size.x;
		// Copies the section background onto the scene object named "Background".
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
		
	}
	
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject ("Parent");
		m_rectParent = new GameObject("Rect");
		m_BK = Instantiate (m_BKPrefab);
		m_downRects = Instantiate (m_downPrefab);
		m_downRects.transform.SetParent (m_BK.transform);
		m_BK.transform.position = new Vector3 (8, 0, 0);
		m_downRects.transform.position = new Vector3 (0, -5.05f, 0);
		// Re-read from the prefab on every build so the scaling below never compounds across
		// tests.
		m_rectSize = m_rectPrefab.GetComponent<Renderer> ().bounds.size.x;
		m_rectScale = 1;
		// Max is the largest number shown; MaxInt is the sum of the primes, i.e. the blocks the
		// track must hold once every prime lies in one row.
		int Max = 0;
		m_clickNum = 0;
		int MaxInt = 0;
		for (int i = 0; i < m_Num[m_currentTest].Length; i++) {
			GameObject B = Instantiate (m_buttonPrefab);
			// The button's name holds the number so SetRect can parse it back.
			B.transform.Find ("text").GetComponent<TextMesh> ().text= B.name = m_Num[m_currentTest][i].ToString();
			B.transform.SetParent(m_parent.transform);
			// Buttons sit 1.6 apart from x = -7.2, so ten buttons span -7.2 to 7.2.
			B.transform.position = new Vector3(-6.4f+1.6f *i -0.8f ,4,0);
			B.transform.localScale = new Vector3(0.8f,0.8f,1);
			// Both components are removed again when the button is committed, so each number can
			// be chosen only once.
			B.AddComponent<BoxCollider2D>();
			B.AddComponent<OnMouseAction>();
			m_buttons.Add (B);
			if(m_Num[m_currentTest][i] > Max)
			{
				Max = m_Num[m_currentTest][i];
			}
			// Trial division by every j from 2 to n-1; for 2 the loop is empty, so 2 counts as
			// prime. Every number set here is at least 2.
			bool IsPrime = true;
			for (int j = 2; j < m_Num[m_currentTest][i]; j++) {
				if(m_Num[m_currentTest][i] %j ==0)
				{
					IsPrime = false;
				}
			}
			if(IsPrime)
			{
				MaxInt += m_Num[m_currentTest][i];
				m_clickNum ++;
			}
		}
		// Taller stacks need smaller blocks: above 20 they are halved, 13..20 use three quarters,
		// otherwise full size. Level 1 test 0 (10..14) gives 0.75.
		if(Max > 20)
		{
			m_rectScale = 0.5f;
		}
		else if(Max >12 )
		{
			m_rectScale = 0.75f;
		}
		else
		{
			m_rectScale = 1;
		}

		m_rectSize = m_rectSize * m_rectScale;
		m_value = m_rectPrefabSize - m_rectSize;
		// f starts at the right edge of the left end piece; the right end piece goes MaxInt blocks
		// further, so the track fits all primes laid side by side.
		float f = m_downRects.transform.Find ("L").position.x + m_downRects.transform.Find ("L").GetComponent<Renderer> ().bounds.size.x;
		f += m_rectSize * MaxInt;

		// End pieces and backing drop by m_value so the smaller blocks still rest on them.
		m_downRects.transform.Find ("R").position= new Vector3 (f, m_downRects.transform.Find ("R").position.y - m_value, 0);
		m_downRects.transform.Find ("L").position = new Vector3 (m_downRects.transform.Find ("L").position.x, m_downRects.transform.Find ("L").position.y - m_value, 0);
		m_downRects.transform.Find ("bk").position= new Vector3 (m_downRects.transform.Find ("bk").position.x, m_downRects.transform.Find ("bk").position.y- m_value, 0);
		// Each test starts correct; RedoCurrentTest clears this again afterwards.
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0);
		// Stands the player at x = -9 on top of the left end piece: the centres are half of each
		// height apart.
		p_player.transform.position = new Vector3 (-9f,m_downRects.transform.Find ("L").position.y + 
		                                           (m_downRects.transform.Find ("L").GetComponent<Renderer> ().bounds.size.y + p_player.GetComponent<Renderer> ().bounds.size.y)/2 
		                                           , 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
		

		
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is dropped during an animation before even the base handler runs.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;
			
		// Redo rebuilds the round and marks it as failed.
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) 
		{
			RedoCurrentTest();
		}

		// Status-bar buttons are handled only by the base class.
		if (sender.transform.parent == p_statusBar.transform)
			return;

		#region Tablet
			// On tablet a press only enlarges the button; release commits it, and sliding off the
			// pressed button cancels.
			if (ResourceManager.Instance.isTablet)
			{
				if (eventString == "down")
				{
					sender.transform.localScale = new Vector3(1,1,1);
					m_button = sender;
				}
				if (eventString == "exit" && m_button && sender == m_button)
				{
					sender.transform.localScale = new Vector3(0.8f,0.8f,1);	
					m_button = null;
				}
				// Commits the remembered button; the sender's scale and colour are reset, while
				// the collider removal uses m_button.
				if (eventString == "up" && m_button)
				{
					
					m_duringAnimation = true;
					sender.transform.localScale = new Vector3(0.8f,0.8f,1);
					sender.transform.Find ("text").GetComponent<TextMesh> ().color = Color.gray;
					Destroy (m_button.GetComponent<BoxCollider2D> ());
					Destroy (m_button.GetComponent<OnMouseAction> ());
					// Every button is hidden during the animation; MoveRect shows the others again
					// only after a prime.
					for (int i = 0; i < m_buttons.Count; i++) {
						m_buttons[i].GetComponent<SpriteRenderer> ().enabled = false;
					}
					// Decremented for composites too; a composite ends the test anyway.
					m_clickNum -- ;
					SetRect ();
				}
			}
		#endregion
		#region PC
		else
		{
			// On PC the press itself commits; enter and exit only give hover feedback.
			if (eventString == "down")
			{
				m_duringAnimation = true;
				sender.transform.localScale = new Vector3(0.8f,0.8f,1);
				sender.transform.Find ("text").GetComponent<TextMesh> ().color = Color.gray;
				m_button = sender;
				Destroy (m_button.GetComponent<BoxCollider2D> ());
				Destroy (m_button.GetComponent<OnMouseAction> ());
				for (int i = 0; i < m_buttons.Count; i++) {
					m_buttons[i].GetComponent<SpriteRenderer> ().enabled = false;
				}
				m_clickNum -- ;
				SetRect ();
			}
			if (eventString == "enter")
			{
				sender.transform.localScale = new Vector3(1,1,1);
			}
			if (eventString == "exit")
			{
				sender.transform.localScale = new Vector3(0.8f,0.8f,1);	
			}
		}
		#endregion
	}
	
	protected override void NewTest()
	{
		// Delete existing test setup
		
		Destroy (m_parent);
		// m_downRects is a child of m_BK and goes with it.
		Destroy (m_rectParent);
		Destroy (m_BK);
		// The lists still reference destroyed objects, so they are emptied before BuildSectionUI
		// refills them.
		m_rect.Clear ();
		m_buttons.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;

	}
	
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton (false);
		}
		NewTest();
		// Must follow NewTest, because BuildSectionUI sets the flag back to true.
		m_currentTestIsCorrect = false;
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}
	
	private void Finish()
	{
		// Call this to finish the minigame
		p_player.SetActive(true);

		if (m_currentTestIsCorrect)
		{
			// m_currentTest advances only on success; progress is the share passed, e.g. 1/4 =
			// 0.25 after the first test.
			m_currentTest++;
			float newIndicatorValue =  (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(newIndicatorValue);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
		
	}
	
	/// <summary>
	/// Spawns the clicked number's blocks as one hidden vertical column at the next free x on the
	/// track, flies a blue copy of the button text onto its top, then hands both to MoveRect.
	/// </summary>
	private void SetRect()
	{
		List<List<GameObject>> R = new List<List<GameObject>> ();
		
		R.Add (new List<GameObject>());
		// Number 7 gives seven blocks stacked upward from y = -4.585 - m_value/2, one block apart.
		for (int i = 0; i < int.Parse(m_button.name); i++) {
			R [R.Count - 1].Add (Instantiate (m_rectPrefab));
			R[R.Count-1][R [R.Count-1].Count - 1].transform.SetParent(m_rectParent.transform);
			float Px = m_downRects.transform.Find("L").position.x+ 
				m_downRects.transform.Find("L").GetComponent<Renderer> ().bounds.size.x+
					m_rect.Count * m_rectSize;
			float Py = -4.585f + m_rectSize*i - m_value/2;
			R [R.Count - 1][R [R.Count - 1].Count - 1].transform.position = new Vector3 (Px , Py, 0);
			R[R.Count-1][R [R.Count-1].Count - 1].transform.localScale = new Vector3(m_rectScale, m_rectScale, 0);
			R [R.Count - 1] [R [R.Count - 1].Count - 1].SetActive (false);
		}
		
		GameObject T = Instantiate (m_button.transform.Find ("text").gameObject);
		T.transform.position = m_button.transform.Find ("text").position;
		T.GetComponent<TextMesh> ().color = Color.blue;
		iTween.MoveTo (T, iTween.Hash ("x", R[R.Count-1][R[R.Count-1].Count-1].transform.position.x+m_rectSize/2
		                               , "y", R[R.Count-1][R[R.Count-1].Count-1].transform.position.y+m_rectSize, "easeType", "Linear", "time", 0.5f));
		
		// The text tween lasts 0.5 s and MoveRect waits 0.55 s before revealing the blocks, so the
		// text lands first.
		StartCoroutine (MoveRect (R, T));
	}
	
	
	/// <summary>
	/// Rects[c] is column c, bottom to top. Each step waits aniSpeed + 0.05 s so tweens finish
	/// before positions are read for the next move.
	/// </summary>
	private IEnumerator MoveRect(List<List<GameObject>> Rects, GameObject MoveText)
	{
		yield return  new WaitForSeconds(0.55f);
		for (int i = 0; i < Rects[0].Count; i++) {
			Rects [0] [i].SetActive (true);
		}
		m_hand = Instantiate (m_handPrefab);
		m_hand.transform.position = Rects [0] [Rects [0].Count - 1].transform.position;
		m_hand.transform.SetParent (m_parent.transform);

		yield return  new WaitForSeconds(0.25f);
		Destroy (MoveText);
		
		bool TempBool = false;
		Rects.Add (new List<GameObject> ());
		
		int Loop = Rects [0].Count;
		float aniSpeed = 0.3f;
		// Big numbers and scaled blocks animate twice as fast.
		if(Loop >15 || m_currentLevel == 2 || m_value != 0)
		{
			aniSpeed = 0.15f;
		}
		else
		{
			aniSpeed = 0.3f;
		}
		// Moves the top n/2 blocks one column right, rebuilt bottom-up, leaving the rest in column
		// 0: 6 becomes two columns of 3, 4 two of 2.
		for (int i = 0; i < Loop/2; i ++)
		{
			
			m_hand.transform.position = Rects [0] [Rects [0].Count - 1].transform.position;

			iTween.MoveTo (Rects [0][Rects [0].Count - 1], iTween.Hash ("x",Rects [0][Rects [0].Count - 1].transform.position.x + m_rectSize, "easeType", "Linear", "time", aniSpeed));
			iTween.MoveTo (m_hand, iTween.Hash ("x",Rects [0][Rects [0].Count - 1].transform.position.x + m_rectSize, "easeType", "Linear", "time", aniSpeed));
			yield return  new WaitForSeconds(aniSpeed+0.05f);
			iTween.MoveTo (Rects [0][Rects [0].Count - 1], iTween.Hash ("y",Rects [0][0].transform.position.y + m_rectSize*i, "easeType", "Linear", "time", aniSpeed));
			yield return  new WaitForSeconds(aniSpeed+0.05f);
			Rects [1].Add (Rects [0][Rects [0].Count - 1]);
			Rects [0].Remove (Rects [0][Rects [0].Count - 1]);
		}
		
		// For odd n column 0 has one extra; its top block starts a third column two widths over,
		// so 5 becomes 2, 2, 1 and 3 becomes 1, 1, 1.
		if (Rects [0].Count > Rects [1].Count) 
		{
			Rects.Add (new List<GameObject> ());
			m_hand.transform.position = Rects [0] [Rects [0].Count - 1].transform.position;
			iTween.MoveTo (Rects [0][Rects [0].Count - 1], iTween.Hash ("x",Rects [0][Rects [0].Count - 1].transform.position.x + m_rectSize*(Rects.Count-1), "easeType", "Linear", "time", aniSpeed));
			iTween.MoveTo (m_hand, iTween.Hash ("x",Rects [0][Rects [0].Count - 1].transform.position.x + m_rectSize*(Rects.Count-1), "easeType", "Linear", "time", aniSpeed));
			yield return  new WaitForSeconds(aniSpeed+0.05f);
			iTween.MoveTo (Rects [0][Rects [0].Count - 1], iTween.Hash ("y",Rects [0][0].transform.position.y + m_rectSize*Rects[2].Count, "easeType", "Linear", "time", aniSpeed));
			yield return  new WaitForSeconds(aniSpeed+0.05f);
			Rects [2].Add (Rects [0][Rects [0].Count - 1]);
			Rects [0].Remove (Rects [0][Rects [0].Count - 1]);
			
		}
		int js = 0;
		bool bol = true;

		// Even n already stands as two equal columns, and 2, 3 and 4 are settled, so no more
		// passes run.
		if(Loop < 5 || Loop %2 ==0)
		{
			TempBool = true;
		}

		// Otherwise blocks pass rightwards one at a time until every column has the same height,
		// adding a column when the current count cannot be evened. Tracing 5: 2,2,1 → 1,2,2 → new
		// column → ... → 1,1,1,1,1, so a prime ends as one row.
		while (!TempBool) {

			
			// Each step shifts the top block of every column from js to the second-last one column
			// right, drops the one entering the last column onto its stack and moves the list
			// entries to match; js rotates the donor column.
			while (Rects[Rects.Count-1].Count <=Rects[0].Count && bol)
			{
				m_hand.transform.position = Rects [js] [Rects [js].Count - 1].transform.position;
			
				for (int i = js; i < Rects.Count-1; i++) {
					iTween.MoveTo (Rects [i][Rects [i].Count - 1], iTween.Hash ("x",Rects [i][Rects [i].Count - 1].transform.position.x + m_rectSize, "easeType", "Linear", "time", aniSpeed));
					iTween.MoveTo (m_hand, iTween.Hash ("x",m_hand.transform.position.x + m_rectSize, "easeType", "Linear", "time", aniSpeed));
				}
				yield return  new WaitForSeconds(aniSpeed+0.05f);
				// When the moving block would pass x = 7, background, hand and all blocks scroll 8
				// units left, and the step waits for that.
				if(Rects[Rects.Count-2][Rects[Rects.Count-2].Count-1] .transform.position.x + m_rectSize >7){
					iTween.MoveBy(m_BK,iTween.Hash("x",-8f,"easeType","Linear","time",0.5f));
					iTween.MoveBy(m_hand,iTween.Hash("x",-8f,"easeType","Linear","time",0.5f));
					iTween.MoveBy(m_rectParent,iTween.Hash("x",-8f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f+0.25f);

				}

				
				iTween.MoveTo (Rects[Rects.Count-2][Rects[Rects.Count -2].Count-1], iTween.Hash ("y", Rects [0][0].transform.position.y + m_rectSize * Rects [Rects.Count - 1].Count, "easeType", "Linear", "time", aniSpeed));
				yield return  new WaitForSeconds(aniSpeed+0.05f);
				
				for (int i = Rects.Count-1; i > js; i--) {
					Rects [i].Add (Rects [i - 1] [Rects [i - 1].Count - 1]);
					Rects [i - 1].Remove (Rects [i - 1] [Rects [i - 1].Count - 1]);
				}
				
				js ++;
				if(js == Rects.Count-1)
				{
					js = 0;
				}
				
				bol = false;
				
				// bol stays true while any two neighbouring columns differ.
				for (int i = 1; i < Rects.Count; i++) {
					if(Rects[i].Count != Rects[i-1].Count)
					{
						bol = true;
					}
				}

			}
			// After the inner loop the first unequal column becomes js and an empty column is
			// added for the next round.
			bol = false;
			
			for (int i = 1 ; i < Rects.Count ; i ++)
			{
				if(Rects[i].Count != Rects[i-1].Count)
				{
					bol = true;// 用来确定还有没有排完
					js = i;
					break;
				}
			}
			if(!bol)
			{
				TempBool = true;
			}
			else
			{
				Rects.Add (new List<GameObject> ());  // 如果排不下就增加一行
			}
			
		}

		Destroy (m_hand);
		
		if (Rects [0].Count > 1)//合数
		{
			m_currentTestIsCorrect = false;
			// Column 0 taller than one means n = columns × height. The top bracket spans from the
			// first column's left edge to the last column's right edge, the side bracket spans the
			// last column, and each line is scaled by that span over its own length.
			p_beaconMiddle.transform.position = new Vector3(Rects[0][0].transform.position.x + 0.5f,0,0);
			GameObject UpLine = Instantiate (m_UpLinePrefab );
			UpLine.transform.SetParent(m_parent.transform);
			float PosX = Rects[0][0].transform.position.x + (Rects[Rects.Count-1][0].transform.position.x - Rects[0][0].transform.position.x +m_rectSize)/2;
			float PosY = Rects[0][Rects[0].Count-1].transform.position.y + UpLine.transform.Find ("L").GetComponent<Renderer> ().bounds.size.y + m_rectSize/2;
			UpLine.transform.position = new Vector3(PosX,PosY);
			UpLine.transform.Find ("L").position = new Vector3(Rects[0][0].transform.position.x , UpLine.transform.Find ("L").position.y,0);
			UpLine.transform.Find ("R").position = new Vector3(Rects[Rects.Count-1][0].transform.position.x + m_rectSize, UpLine.transform.Find ("R").position.y,0);
			float scX = (UpLine.transform.Find ("R").position.x - UpLine.transform.Find ("L").position.x)/UpLine.transform.Find("line").GetComponent<Renderer> ().bounds.size.x;
			UpLine.transform.Find ("line").localScale = new Vector3(scX, 1,1);
			
			GameObject LLine = Instantiate (m_lLinePrefab);
			LLine.transform.SetParent(m_parent.transform);
			PosX = Rects[Rects.Count-1][0].transform.position.x+ LLine.transform.Find ("up").GetComponent<Renderer> ().bounds.size.x +m_rectSize;
			PosY = Rects[Rects.Count-1][0].transform.position.y + (Rects[Rects.Count-1][Rects[Rects.Count-1].Count-1].transform.position.y-Rects[Rects.Count-1][0].transform.position.y )/2;
			LLine.transform.position = new Vector3(PosX,PosY);
			LLine.transform.Find ("up").position = new Vector3(LLine.transform.Find ("up").position.x , Rects[Rects.Count-1][Rects[Rects.Count-1].Count-1].transform.position.y + m_rectSize/2,0);
			LLine.transform.Find ("down").position = new Vector3(LLine.transform.Find ("down").position.x, Rects[Rects.Count-1][0].transform.position.y -m_rectSize/2,0);
			scX = (LLine.transform.Find ("up").position.y - LLine.transform.Find ("down").position.y)/LLine.transform.Find ("line").GetComponent<Renderer> ().bounds.size.y;
			LLine.transform.Find ("line").localScale = new Vector3 (1, scX, 1);
			
			// Labels are clones of the button text so they share its font; CS is the column count
			// and BCS the height, which then flies beside CS to read, for 6, "2 × 3 = 6".
			GameObject CS = Instantiate(m_button.transform.Find ("text").gameObject);
			CS.transform.SetParent(m_parent.transform);
			CS.GetComponent<TextMesh>().text = Rects.Count.ToString();
			CS.GetComponent<TextMesh>().color = Color.black;
			CS.transform.position = new Vector3(UpLine.transform.position.x ,UpLine.transform.position.y + 0.5f);
			
			
			GameObject BCS = Instantiate(m_button.transform.Find ("text").gameObject);
			BCS.transform.SetParent(m_parent.transform);
			BCS.GetComponent<TextMesh>().text = Rects[Rects.Count-1].Count.ToString();
			BCS.GetComponent<TextMesh>().color = Color.black;
			BCS.transform.position = new Vector3(LLine.transform.position.x + 0.5f,LLine.transform.position.y);	
			yield return  new WaitForSeconds(0.05f + 0.5f);
			iTween.MoveTo (BCS, iTween.Hash ("x", CS.transform.position.x + 1.5f, "y", CS.transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return  new WaitForSeconds(0.5f + 0.05f);
			GameObject CH = Instantiate(m_button.transform.Find ("text").gameObject);
			CH.transform.SetParent(m_parent.transform);
			CH.GetComponent<TextMesh>().text = "×";
			CH.GetComponent<TextMesh>().color = Color.black;
			CH.transform.position = new Vector3(CS.transform.position.x + 0.75f,CS.transform.position.y);
			
			GameObject DH = Instantiate(m_button.transform.Find ("text").gameObject);
			DH.transform.SetParent(m_parent.transform);
			DH.GetComponent<TextMesh>().text = "=";
			DH.GetComponent<TextMesh>().color = Color.black;
			DH.transform.position = new Vector3(CS.transform.position.x + 2.25f,CS.transform.position.y);
			
			GameObject Z = Instantiate(m_button.transform.Find ("text").gameObject);
			Z.transform.SetParent(m_parent.transform);
			Z.GetComponent<TextMesh>().text = (Rects.Count * Rects[0].Count).ToString() ;
			Z.GetComponent<TextMesh>().color = Color.black;
			Z.transform.position = new Vector3(CS.transform.position.x + 3,CS.transform.position.y);
			
			
			// The composite label starts at double size, shrinks to normal, then settles under the
			// button, whose number turns red.
			GameObject HS = Instantiate(m_button.transform.Find ("text").gameObject);
			HS.transform.SetParent(m_parent.transform);
			HS.GetComponent<TextMesh>().text = ("合数");
			HS.GetComponent<TextMesh>().color = Color.red;
			HS.transform.position = new Vector3(BCS.transform.position.x ,BCS.transform.position.y + 0.75f);			
			HS.transform.localScale = new Vector3(2,2,1);
			iTween.ScaleTo(HS, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time",0.5f));
			yield return  new WaitForSeconds(0.75f);
			
			iTween.MoveTo(HS, iTween.Hash("x", m_button.transform.position.x , "y", m_button.transform.position.y-0.75f, "easeType", "Linear", "time",0.5f));
			yield return  new WaitForSeconds(0.75f);
			m_button.transform.Find ("text").GetComponent<TextMesh> ().color = Color.red;
			// Finish runs with m_currentTestIsCorrect false. The prime branch below is skipped.
			Finish();
		}
		
		if (Rects [0].Count == 1) {
			for (int i = 0; i < Rects.Count; i++) {
				// In a single row each column holds one block; adding them to m_rect makes the
				// next number start after them.
				m_rect.Add(Rects[i][0]);
			}
			MoveText = Instantiate(m_button.transform.Find ("text").gameObject);
			// The prime label, in dark green, is parented to the button, shrinks from double size
			// above the row's centre, then moves above the button.
			MoveText.GetComponent<TextMesh>().text = ("质数");
			MoveText.GetComponent<TextMesh>().color = new Color(0,0.5f,0,1);
			MoveText.transform.SetParent(m_button.transform);
			MoveText.transform.localScale = new Vector3(2,2,1);
			
			float Tpx = (Rects[Rects.Count-1][0].transform.position.x + m_rectSize - Rects[0][0].transform.position.x)/2;
			Tpx += Rects[0][0].transform.position.x;
			
			MoveText.transform.position = new Vector3(Tpx , Rects[0][0].transform.position.y + m_rectSize+0.5f);
			iTween.ScaleTo(MoveText, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time",0.5f));
			yield return  new WaitForSeconds(0.75f);
			iTween.MoveTo(MoveText, iTween.Hash("x", m_button.transform.position.x , "y", m_button.transform.position.y+0.75f, "easeType", "Linear", "time",0.5f));
			yield return  new WaitForSeconds(0.75f);
			// 回来
			m_button.transform.Find ("text").GetComponent<TextMesh>().color =new Color(0,0.5f,0,1);
			
			// Turns on the "enter" child of every block laid out so far.
			for (int i = 0; i < m_rect.Count; i++) {
				
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
				
			}
			
			// With primes left, the clicked button leaves m_buttons, the rest reappear and input
			// reopens; otherwise Finish runs with m_duringAnimation still set, so input stays
			// blocked until NewTest.
			if (m_clickNum > 0) {
				for (int i= 0; i < m_buttons.Count; i++) {
					if(m_buttons[i] != m_button)
					{
						m_buttons[i].GetComponent<SpriteRenderer>().enabled = true;
					}
					else
					{
						m_buttons.Remove(m_buttons[i]);
						// Steps back so the element shifted into the removed slot is not skipped.
						i--;
					}
				}
				m_button = null;
				
				m_duringAnimation = false;
			}
			else {
				Finish ();
			}
		}

	}
	#endregion
}
