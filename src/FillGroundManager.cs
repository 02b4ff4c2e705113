/*
 * Runs a fill-the-gaps counting round over seven tests: a ten-slot tray of carrots and/or fish has
 * random empty slots, and the player clicks a bubble in a row of ten candidates above it to choose
 * how many to drop in. Start loads the prefabs, generates every test's empty-slot sets up front,
 * then BuildSectionUI draws the current test, and ClickButton's intro animation unlocks input.
 * MouseActions routes events to MouseEnter/MouseExit for a preview and to MouseDown to commit,
 * which trims the row. Once every shown row is picked, Judge animates the fill, flags mismatches
 * and calls Finish; NewTest destroys m_parent and rebuilds. Each bubble's row and count are read
 * back from its parent's name, "count_row".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FillGroundManager : SectionManager {
	
	void Start () {
		BuildCommonUI ();
		// LoadAssetBundle must run before InitGameVariables, which instantiates m_BKUp, and
		// BuildSectionUI needs m_Num, m_Num1 and m_currentTest set first.
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	void Update () {
	
	}

	#region virtual functions
	protected override void LoadAssetBundle()
	{
		m_BK0 = p_assetBundle.LoadAsset<GameObject> ("Section3_BG0");
		m_BK1 = p_assetBundle.LoadAsset<GameObject> ("Section3_BG1");
		m_BK2 = p_assetBundle.LoadAsset<GameObject> ("Section3_BG2");
		m_BKUp = p_assetBundle.LoadAsset<GameObject> ("Section3_BGUp");
		m_BKDown = p_assetBundle.LoadAsset<GameObject> ("Section3_BGDown");
		m_qiPaoPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_QiPao");
		m_YuPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_yu");
		m_luoBoPrefab= p_assetBundle.LoadAsset<GameObject> ("Section3_LuoBo");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Rect");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		for(int i=0;i<m_maxTest;i++)
		{
			// Integer Random.Range excludes the upper bound, so each test gets 1 to 10 empty
			// carrot slots and 1 to 10 empty fish slots.
			int num = Random.Range (1, 11);
			int num1 = Random.Range (1, 11);
			m_Num [i] = new int[num];
			m_Num1 [i] = new int[num1];
			for (int j = 0; j < num; j++) 
			{
				// Rejection sampling: a value equal to an earlier one makes j step back so the
				// same index is redrawn. Earlier entries are distinct, so at most one can match
				// per draw.
				m_Num [i] [j] = Random.Range (1, 11);
				for (int k = 0; k < j; k++)
				{
					if (m_Num [i] [j] == m_Num [i] [k])
						j--;
				}
			}
			for (int j = 0; j < num1; j++) 
			{
				m_Num1 [i] [j] = Random.Range (1, 11);
				for (int k = 0; k < j; k++)
				{
					if (m_Num1 [i] [j] == m_Num1 [i] [k])
						j--;
				}
			}
			// Exchange sort into ascending order, e.g. {7,2,5} becomes {2,5,7}.
			for (int j = 0; j < m_Num[i].Length; j++)
			{
				for (int k = j + 1; k < m_Num[i].Length; k++)
				{
					if (m_Num[i][j] > m_Num[i][k])
					{
						int temp = m_Num[i][j];
						m_Num[i][j] = m_Num[i][k];
						m_Num[i][k] = temp;
					}
				}
			}
			for (int j = 0; j < m_Num1[i].Length; j++)
			{
				for (int k = j + 1; k < m_Num1[i].Length; k++)
				{
					if (m_Num1[i][j] > m_Num1[i][k])
					{
						int temp = m_Num1[i][j];
						m_Num1[i][j] = m_Num1[i][k];
						m_Num1[i][k] = temp;
					}
				}
			}
		}
		// The top background is not parented to m_parent, so it is created once and survives
		// NewTest's Destroy(m_parent).
		GameObject BKup = Object.Instantiate (m_BKUp);
		BKup.transform.position = new Vector3 (0, 5.6f);
	}

	protected override void BuildSectionUI()
	{
		// Input stays ignored until ClickButton finishes its intro animation.
		m_duringAnimation = true;
		if (m_currentLevel == 0)
			m_parent = Instantiate (m_BK0);
		else if (m_currentLevel == 1)
			m_parent = Instantiate (m_BK1);
		else
			m_parent = Instantiate (m_BK2);
		m_lu = Instantiate (m_BKDown);
		m_lu.transform.position = new Vector3 (0, -6.89f);
		m_lu.transform.SetParent (m_parent.transform);
		// Level 0 shows only the carrot row, level 1 only the fish row, and level 2 and above show
		// both.
		if (m_currentLevel != 1) 
		{
			m_luoBoRect = Instantiate (m_rectPrefab);
			m_luoBoRect.transform.SetParent (m_parent.transform);
			if (m_currentLevel < 2)
				m_luoBoRect.transform.position = new Vector3 (-4.76f, -0.69f);
			else
				m_luoBoRect.transform.position = new Vector3 (-6.49f, -1.13f);
			// The rect prefab has children named "1" to "10". A slot listed in m_Num stays empty
			// and is added to m_luoBoDown in ascending order; every other slot gets a carrot with
			// its "enter" child shown. For example, m_Num = {3,8} places 8 carrots, and
			// m_luoBoDown = [slot 3, slot 8].
			for (int i = 1; i <= 10; i++) 
			{
				bool flag = false;
				for (int j = 0; j < m_Num[m_currentTest].Length; j++)
				{
					if (i == m_Num [m_currentTest][j]) 
					{
						flag = true;
						m_luoBoDown.Add(m_luoBoRect.transform.Find(m_Num [m_currentTest][j].ToString()).gameObject);
					}
				}
				if (!flag) 
				{
					GameObject temp = Instantiate (m_luoBoPrefab);
					temp.transform.position = m_luoBoRect.transform.Find (i.ToString ()).position;
					temp.transform.localScale = new Vector3 (1, 1);
					temp.transform.SetParent (m_luoBoRect.transform);
					temp.transform.Find ("enter").gameObject.SetActive (true);
				}
			}
			// Prefab height; the carrot row is placed so the bubble, half a height above each
			// carrot, sits at y 3.5 on levels below 2.
			sizeY = m_luoBoPrefab.GetComponent<Renderer>().bounds.size.y;
			for (int i = 0; i < 10; i++) 
			{
				m_luoBoUp.Add(Instantiate (m_luoBoPrefab));
				m_luoBoUp [i].transform.position = new Vector3 (-5.4f + i * 1.2f, 3.5f - sizeY/2);
				m_luoBoUp [i].transform.SetParent (m_parent.transform);
				// The name "N_1" means clicking this carrot's bubble selects the first N carrots;
				// "_1" marks the carrot row and "_2" the fish row.
				m_luoBoUp [i].name = (i + 1) + "_1";
				if (m_currentLevel > 1)
					m_luoBoUp [i].transform.position = new Vector3 (-6.25f + i * 1f, 3.5f);
				GameObject qipao = Instantiate (m_qiPaoPrefab);
				// The bubble is a child of its item, so input handlers find the item and its name
				// through sender.transform.parent.
				qipao.transform.SetParent (m_luoBoUp [i].transform);
				qipao.transform.position = new Vector3 (m_luoBoUp [i].transform.position.x, m_luoBoUp [i].transform.position.y + sizeY / 2);
				qipao.name = "QiPao";
				// Collider width matches the row spacing: 1.2 on levels below 2 and 1 otherwise.
				qipao.AddComponent<BoxCollider2D> ().size = new Vector2 (m_currentLevel < 2 ? 1.2f : 1f, 1f);
				qipao.AddComponent<OnMouseAction> ();
			}
		}
		if (m_currentLevel != 0) 
		{
			m_yuRect = Instantiate (m_rectPrefab);
			m_yuRect.transform.SetParent (m_parent.transform);
			if (m_currentLevel < 2)
				m_yuRect.transform.position = new Vector3 (-4.76f, -0.69f);
			else
				m_yuRect.transform.position = new Vector3 (1.08f, -3.12f);
			for (int i = 1; i <= 10; i++) 
			{
				bool flag = false;
				for (int j = 0; j < m_Num1[m_currentTest].Length; j++)
				{
					if (i == m_Num1 [m_currentTest][j]) 
					{
						flag = true;
						m_yuDown.Add(m_yuRect.transform.Find(m_Num1 [m_currentTest][j].ToString()).gameObject);
					}
				}
				if (!flag) 
				{
					GameObject temp = Instantiate (m_YuPrefab);
					temp.transform.position = m_yuRect.transform.Find (i.ToString ()).position;
					temp.transform.SetParent (m_yuRect.transform);
					temp.transform.Find ("enter").gameObject.SetActive (true);
				}
			}
			for (int i = 0; i < 10; i++) 
			{
				m_yuUp.Add(Instantiate (m_YuPrefab));
				m_yuUp[i].transform.position = new Vector3(-5.4f + i * 1.2f,3.5f);
				m_yuUp [i].transform.SetParent (m_parent.transform);
				m_yuUp [i].name = (i + 1) + "_2";
				if (m_currentLevel > 1)
					m_yuUp [i].transform.position = new Vector3 (-2.75f + i * 1f, 2.5f);
				GameObject qipao = Instantiate (m_qiPaoPrefab);
				qipao.transform.SetParent (m_yuUp [i].transform);
				qipao.transform.position = m_yuUp [i].transform.position;
				qipao.name = "QiPao";
				qipao.AddComponent<BoxCollider2D> ().size = new Vector2 (m_currentLevel < 2 ? 1.2f : 1f, 1f);
				qipao.AddComponent<OnMouseAction> ();
			}
		}
		// One pick is needed per shown row, so two picks are needed when both rows appear.
		if (m_currentLevel < 2)
			m_clickNum = 1;
		else
			m_clickNum = 2;
		
		if(ResourceManager.Instance.isTablet)
		ChangeiOSConfirmButton(false);
		// Each build starts the test as correct; only Judge finding an error clears it.
		m_currentTestIsCorrect = true;
		p_player.transform.position = new Vector3(-9, -4.03f, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
		StartCoroutine (ClickButton ());
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Clicks during intro or judging animations are dropped before the base class sees them.
		if (m_duringAnimation)
			return;
		base.MouseActions (sender, eventString);
		if (p_blocked)
			return;
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest ();
		}

		// Status bar buttons are handled by the base class only and never reach the row logic.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		if (p_blocked)
			return;
		// On tablets, a tap only previews a choice and the confirm button commits it; elsewhere,
		// hover previews and the click commits.
		if(ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "enter" || eventString == "down")
				{
					// The previous preview is undone first so that only one selection is raised at
					// a time.
					if(m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);
					m_iosClickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			if(sender == p_iOSConfirmButton && eventString == "down")
			{
				// Commits the remembered bubble, then clears it and hides the confirm button until
				// the next tap.
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
				ChangeiOSConfirmButton(false);
			}
		}
		else
		{
			if (eventString == "enter") 
			{
				MouseEnter (sender);
			} 
			if (eventString == "exit") 
			{
				MouseExit (sender);
			} 
			if (eventString == "down") 
			{
				MouseDown (sender);
			}
		}
	}

	private void MouseEnter(GameObject sender)
	{			
		// The parent name "N_T" is split: N is how many items to raise and T picks the row.
		string[] temp = sender.transform.parent.name.Split ('_');
		int clickNum = int.Parse (temp [0]);
		if (temp [1] == "1") {
			for(int i=0;i<m_luoBoUp.Count;i++)
			{
				if (i < clickNum) {
					m_luoBoUp [i].transform.position = new Vector3 (m_luoBoUp [i].transform.position.x, m_luoBoUp[i].transform.position.y + 0.25f);
					// The collider is offset by -0.25 to cancel the 0.25 lift, so the hit area
					// stays where the pointer is and the raise does not trigger an immediate exit.
					m_luoBoUp [i].transform.Find ("QiPao").GetComponent<BoxCollider2D>().offset = new Vector2 (0, -0.25f);
				}
			}
		} 
		else 
		{
			for(int i=0;i<m_yuUp.Count;i++)
			{
				if (i < clickNum) {
					m_yuUp [i].transform.position = new Vector3 (m_yuUp [i].transform.position.x, m_yuUp[i].transform.position.y + 0.25f);
					m_yuUp [i].transform.Find ("QiPao").GetComponent<BoxCollider2D>().offset = new Vector2 (0, -0.25f);
				}
			}
		}
	}
	private void MouseExit(GameObject sender)
	{
		string[] temp = sender.transform.parent.name.Split ('_');
		int clickNum = int.Parse (temp [0]);
		if (temp [1] == "1") {
			for(int i=0;i<m_luoBoUp.Count;i++)
			{
				if (i < clickNum) {
					// Restores the absolute base y that BuildSectionUI used for this level instead
					// of subtracting 0.25, so the reset does not depend on how many raises
					// happened.
					m_luoBoUp [i].transform.position = new Vector3 (m_luoBoUp [i].transform.position.x, 3.5f - sizeY/2);
					if (m_currentLevel > 1)
						m_luoBoUp [i].transform.position = new Vector3 (m_luoBoUp [i].transform.position.x, 3.5f);
					m_luoBoUp [i].transform.Find ("QiPao").GetComponent<BoxCollider2D>().offset = new Vector2 (0, 0);
				}
			}
		} 
		else 
		{
			for(int i=0;i<m_yuUp.Count;i++)
			{
				if (i < clickNum) {
					m_yuUp [i].transform.position = new Vector3 (m_yuUp [i].transform.position.x, 3.5f);
					if (m_currentLevel > 1)
						m_yuUp [i].transform.position = new Vector3 (m_yuUp [i].transform.position.x, 2.5f);
					m_yuUp [i].transform.Find ("QiPao").GetComponent<BoxCollider2D>().offset = new Vector2 (0, 0);
				}
			}
		}
	}
	private void MouseDown(GameObject sender)
	{
		// Each commit uses up one of the picks set in BuildSectionUI.
		m_clickNum--;
		string[] temp = sender.transform.parent.name.Split ('_');
		int clickNum = int.Parse (temp [0]);
		if (temp [1] == "1") {
			for(int i=0;i<m_luoBoUp.Count;i++)
			{
				if (i < clickNum) {
					// The kept items lose their collider and OnMouseAction, so the row cannot be
					// picked again.
					Destroy (m_luoBoUp [i].transform.Find ("QiPao").GetComponent<BoxCollider2D>());
					Destroy (m_luoBoUp [i].transform.Find ("QiPao").GetComponent<OnMouseAction>());
				} 
				else 
				{
					// Items past N are destroyed and removed; i steps back because Remove shifts
					// the rest down. For example, "4_1" leaves m_luoBoUp with 4 carrots.
					Destroy (m_luoBoUp [i]);
					m_luoBoUp.Remove (m_luoBoUp [i]);
					i--;
				}
			}
		} 
		else 
		{
			for(int i=0;i<m_yuUp.Count;i++)
			{
				if (i < clickNum) {
					Destroy (m_yuUp [i].transform.Find ("QiPao").GetComponent<BoxCollider2D>());
					Destroy (m_yuUp [i].transform.Find ("QiPao").GetComponent<OnMouseAction>());
				} 
				else 
				{
					Destroy (m_yuUp [i]);
					m_yuUp.Remove (m_yuUp [i]);
					i--;
				}
			}
		}
		// Judging starts only after every shown row has been picked.
		if (m_clickNum <= 0) 
		{
			m_duringAnimation=true;
			StartCoroutine (Judge ());
		}
	}

	protected override void NewTest()
	{
		// Destroying m_parent removes every per-test object, so the lists are cleared to drop
		// references to the destroyed objects before the rebuild.
		Destroy (m_parent);
		m_yuUp.Clear();
		m_yuDown.Clear();
		m_luoBoUp.Clear();
		m_luoBoDown.Clear();
		m_error.Clear();
		m_duringAnimation = false;
		BuildSectionUI ();

	}

	private void RedoCurrentTest(){
		// m_currentTest is unchanged, so the rebuild reuses the same empty-slot sets.
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest ();
		
	}
	private void Finish(){
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress is the fraction of tests passed, e.g. 3 of 7 gives about 0.43.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} 
		else 
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	#endregion

	#region actions

	private void UpdatePlayerOnFailure()
	{
		StartCoroutine (OnFailure());
	}

	#endregion

	#region coroutines
	IEnumerator OnFailure(){
		// Gives the failure feedback 1.5 seconds before the base class is told the test ended.
		yield return new WaitForSeconds (1.5f);
		OnTestFinished();
	}
	#endregion

	IEnumerator Judge(){
		yield return new WaitForSeconds (0.5f);
		List<GameObject> templist = new List<GameObject> ();
		// The i-th chosen item is paired with the i-th empty slot. With 5 carrots and 3 slots, 3
		// carrots move and carrots 4 and 5 show their bubble's "error" child. With 2 carrots and 3
		// slots, the third slot object itself is flagged.
		if (m_luoBoUp.Count >= m_luoBoDown.Count)//点的数目比框多
		{
			for (int i = 0; i < m_luoBoUp.Count; i++) {
				if (i < m_luoBoDown.Count) {
					iTween.MoveTo (m_luoBoUp [i], iTween.Hash ("x", m_luoBoDown [i].transform.position.x, "y", m_luoBoDown [i].transform.position.y, "easeType", "linear", "time", 1.5f));
					iTween.ScaleTo (m_luoBoUp [i], iTween.Hash ("x", 1f, "y", 1f, "easeType", "linear", "time", 1.5f));
					templist.Add (m_luoBoUp [i]);
				} else {
					m_error.Add (m_luoBoUp [i].transform.Find ("QiPao").Find ("error").gameObject);
				}
			}
		} 
		else //点的数目比框少
		{
			for (int i = 0; i < m_luoBoDown.Count; i++) {
				if (i < m_luoBoUp.Count) {
					iTween.MoveTo (m_luoBoUp [i], iTween.Hash ("x", m_luoBoDown [i].transform.position.x, "y", m_luoBoDown [i].transform.position.y, "easeType", "linear", "time", 1.5f));
					iTween.ScaleTo (m_luoBoUp [i], iTween.Hash ("x", 1f, "y", 1f, "easeType", "linear", "time", 1));
					templist.Add (m_luoBoUp [i]);
				} else {
					m_error.Add (m_luoBoDown [i]);
				}
			}
		}
		if (m_yuUp.Count >= m_yuDown.Count)//点的数目比框多
		{
			for (int i = 0; i < m_yuUp.Count; i++) {
				if (i < m_yuDown.Count) {
					iTween.MoveTo (m_yuUp [i], iTween.Hash ("x", m_yuDown [i].transform.position.x, "y", m_yuDown [i].transform.position.y, "easeType", "linear", "time", 1.5f));
					templist.Add (m_yuUp [i]);
				} else {
					m_error.Add (m_yuUp [i].transform.Find ("QiPao").Find ("error").gameObject);
				}
			}
		} 
		else //点的数目比框少
		{
			for (int i = 0; i < m_yuDown.Count; i++) {
				if (i < m_yuUp.Count) {
					iTween.MoveTo (m_yuUp [i], iTween.Hash ("x", m_yuDown [i].transform.position.x, "y", m_yuDown [i].transform.position.y, "easeType", "linear", "time", 1.5f));
					templist.Add (m_yuUp [i]);
				} else {
					m_error.Add (m_yuDown [i]);
				}
			}
		}
		// Waits slightly longer than the 1.5-second moves so the items have landed before the
		// bubbles fade.
		yield return new WaitForSeconds (1.6f);
		for (int i = 0; i < templist.Count; i++) {
			// Fades each placed item's bubble to transparent and shows its "enter" child, matching
			// the items that were already in the tray.
			iTween.ColorTo (templist [i].transform.Find ("QiPao").gameObject, iTween.Hash ("A", 0, "easeType", "linear", "time", 0.5f));
			templist [i].transform.Find ("enter").gameObject.SetActive (true);
		}
		if (m_error.Count > 0) //有错误的
		{
			m_currentTestIsCorrect = false;
			// Flags blink on and off twice at 0.25-second steps and then stay on for a second
			// before Finish.
			for (int i = 0; i < 2; i++) 
			{
				for (int j = 0; j < m_error.Count; j++) 
				{
					m_error [j].SetActive (true);
				}
				yield return new WaitForSeconds (0.25f);
				for (int j = 0; j < m_error.Count; j++) 
				{
					m_error [j].SetActive (false);
				}
				yield return new WaitForSeconds (0.25f);
			}
			for (int j = 0; j < m_error.Count; j++) 
			{
				m_error [j].SetActive (true);
			}
			yield return new WaitForSeconds (1f);
			Finish ();
		}
		else//胜利
		{
			m_currentTestIsCorrect = true;
			// On success, the whole scene slides up before Finish.
			iTween.MoveTo (m_parent, iTween.Hash ("y", 1.75f, "easeType", "linear", "time", 1.5f));
			yield return new WaitForSeconds (1.5f);
			Finish ();
		}
	}

	IEnumerator ClickButton()
	{
		// Every row item is lifted 0.4 and then dropped back one at a time, 0.1 seconds each, so
		// input unlocks after 0.1 seconds per item, e.g. 2 seconds for 20 items.
		if (m_luoBoUp.Count > 0) 
		{
			for (int i = 0; i < m_luoBoUp.Count; i++) 
			{
				m_luoBoUp [i].transform.position = new Vector3 (m_luoBoUp [i].transform.position.x, m_luoBoUp[i].transform.position.y + 0.4f);
			}
		}
		if (m_yuUp.Count > 0) 
		{
			for (int i = 0; i < m_yuUp.Count; i++) 
			{
				m_yuUp [i].transform.position = new Vector3 (m_yuUp [i].transform.position.x, m_yuUp [i].transform.position.y + 0.4f);
			}
		}
		for(int i=0;i<m_luoBoUp.Count;i++)
		{
			iTween.MoveBy (m_luoBoUp [i], iTween.Hash ("y", -0.4f, "easeType", "linear","time",0.1f));
			yield return new WaitForSeconds (0.1f);
		}
		for(int i=0;i<m_yuUp.Count;i++)
		{
			iTween.MoveBy (m_yuUp [i], iTween.Hash ("y", -0.4f, "easeType", "linear","time",0.1f));
			yield return new WaitForSeconds (0.1f);
		}
		m_duringAnimation = false;
	}

	#region variables

	/// <summary>
	/// Root of all per-test objects; NewTest destroys it as a whole.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_lu;
	private GameObject m_luoBoRect;
	private GameObject m_yuRect;
	/// <summary>
	/// The tablet preview target awaiting confirmation, or null.
	/// </summary>
	private GameObject m_iosClickObj;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Per test, the sorted, distinct empty carrot slots numbered 1 to 10; m_Num1 holds the same
	/// for fish.
	/// </summary>
	private int[][] m_Num;
	private int[][] m_Num1;
	/// <summary>
	/// Row picks still needed before Judge runs.
	/// </summary>
	private int m_clickNum;
	private float sizeY;
	/// <summary>
	/// The Up lists hold the candidate rows above the tray; the Down lists hold the empty tray
	/// slots in ascending order; m_error collects the objects Judge blinks.
	/// </summary>
	List<GameObject> m_yuUp = new List<GameObject> ();
	List<GameObject> m_yuDown = new List<GameObject> ();
	List<GameObject> m_luoBoUp = new List<GameObject> ();
	List<GameObject> m_luoBoDown = new List<GameObject> ();
	List<GameObject> m_error = new List<GameObject> ();

	private GameObject m_BK0;
	private GameObject m_BK1;
	private GameObject m_BK2;
	private GameObject m_BKUp;
	private GameObject m_BKDown;
	private GameObject m_qiPaoPrefab;
	private GameObject m_YuPrefab;
	private GameObject m_luoBoPrefab;
	private GameObject m_rectPrefab;
	/// <summary>
	/// Number of tests generated and used as the progress denominator.
	/// </summary>
	private int m_maxTest = 7;
	#endregion
}
