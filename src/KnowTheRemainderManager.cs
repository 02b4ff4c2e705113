/*
 * Runs a seven-question remainder exercise where the number from
 * GameController.Instance.currentLevel picks one of three modes. At level 0 the player drags loose
 * items into boxes. At level 1 the player picks how many boxes to fill and MoveTextLv1 animates
 * the check. At level 2 and above the player keys in the second and fourth terms and MoveTextLv2
 * animates the check. In every mode, input sets m_duringAnimation to lock further clicks until an
 * iTween or coroutine chain ends, and the check finishes in Finish. NewTest tears down everything
 * under m_parent and rebuilds from m_Num for the current question, while m_posIndex survives so a
 * redo reuses the same layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class KnowTheRemainderManager : SectionManager{

	/// <summary>
	/// Root for every per-question object, so NewTest can remove a whole question with one Destroy.
	/// </summary>
	GameObject	m_parent;

	GameObject m_textS;
	GameObject m_textS1;
	GameObject m_textS2;

	GameObject m_iosClickObj;

	int m_currentTest;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	
	int m_currentLevel;

	/// <summary>
	/// Box instances, named by their index so mouse handlers can recover the index with int.Parse.
	/// </summary>
	List<GameObject> m_HeZi = new List<GameObject>();
	/// <summary>
	/// Loose items not yet placed in a box; ContinueClick compares its count with the remainder to
	/// detect the end of level 0.
	/// </summary>
	List<GameObject> m_moveObj = new List<GameObject>();
	/// <summary>
	/// One list per box holding the items placed in it; at level 0 its size caps each box at
	/// m_Num[current][1].
	/// </summary>
	List<List<GameObject>> m_SetObj = new List<List<GameObject>>();
	/// <summary>
	/// Boxes the player chose at level 1, consumed front first while MoveTextLv1 fills them.
	/// </summary>
	List<GameObject> m_SetHeZi = new List<GameObject>();
	/// <summary>
	/// Two digit pads at level 2 and above; the front pad is the one taking input, and it is
	/// removed once used.
	/// </summary>
	List<GameObject> m_inputBox = new List<GameObject>();

	int		m_maxTest = 7;

	/// <summary>
	/// Per question: [0] = [1] * [2] + [3], with [3] between 1 and [1] - 1, so the remainder is
	/// never zero when generated.
	/// </summary>
	int[][]	m_Num;

	/// <summary>
	/// Per question child index into the SC prefab, choosing which item sprite is used.
	/// </summary>
	int[]	m_Num1;

	Vector3[]	m_pos;

	// For mouse drag actions
	bool		m_isDown;
	/// <summary>
	/// Drag start position, where a rejected level 0 drop tweens back to.
	/// </summary>
	Vector3		m_isPos;

	/// <summary>
	/// Start positions of the loose items, kept across NewTest so a redo shows the same layout.
	/// </summary>
	List<Vector3>	m_posIndex = new List<Vector3>();

	GameObject m_BK;
	GameObject m_BK1;
	GameObject m_HeziPrefab;
	GameObject m_SCPrefab;

	GameObject m_lv1TextPrefab;
	GameObject m_lv2TextPrefab;
	GameObject m_lv3TextPrefab;
	GameObject m_inputBoxPrefab;

	#region Vectrosity
	VectorLine line;
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new Vector2[2]{Vector2.zero, Vector2.zero};
	#endregion

	// Methods
	#region BASIC METHODS

	void Start(){
		// Order matters: InitGameVariables reads m_BK, which LoadAssetBundle sets, and
		// BuildSectionUI needs the prefabs and m_Num.
		BuildCommonUI();

		LoadAssetBundle();
		
		InitGameVariables();
		
		m_currentTest = 0;
		
		BuildSectionUI();
	}

	void Update () {
		if(!p_blocked){
			if(m_isDown && m_iosClickObj){
				// Passing minus the camera z as depth maps the pointer onto the z = 0 plane the
				// items sit on, for a camera facing +z.
				Vector3 temp = Camera.main.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
				m_iosClickObj.transform.position = temp;
			}
		}
	}
	#endregion
	
	//Load assets from asset bundle
	protected override void LoadAssetBundle(){
		Font font = ResourceManager.Instance.defaultChineseFont;
		
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_bg_0");
		m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section1_bg_1");

		m_HeziPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_HeZi");
		// Fonts are set on the prefabs, so every later Instantiate inherits the Chinese font and
		// its material.
		SetFont(m_HeziPrefab.transform.Find( "text"), font);
		m_SCPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_SC");
		m_lv1TextPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Lv1Text");
		m_lv2TextPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Lv2Text");
		m_lv3TextPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Lv3Text");
		m_inputBoxPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_inputBox");
		for(int i = 0; i < 10; i ++){
			// Input pad prefab holds keys named "0" to "9", each with a "text" child.
			SetFont( m_inputBoxPrefab.transform.Find( "input").Find( i.ToString()).Find( "text"), font);
		}
		foreach(Transform T in m_lv1TextPrefab.transform){
			SetFont( T, font);
		}
		foreach(Transform T in m_lv3TextPrefab.transform){
			SetFont( T, font);
		}
		foreach(Transform T in m_lv2TextPrefab.transform){
			SetFont( T, font);
		}
	}

	void SetFont(Transform T, Font font){
		// The material must match the font, otherwise the TextMesh renders with the wrong glyph
		// texture.
		T.GetComponent<TextMesh>().font = font;
		T.GetComponent<MeshRenderer>().material = font.material;
	}
	
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i ++){
			// Random.Range on ints excludes the upper bound, so this gives 1..5, or 1..2 above
			// level 1.
			m_Num1[i] = Random.Range( 1, 6);
			if( m_currentLevel > 1){
				m_Num1[i] = Random.Range( 1, 3);
			}

			m_Num[i] = new int[4];
			// Divisor and quotient are 2..3 at level 0 and 2..5 above it; at level 0 the dividend
			// therefore stays at or below 3 * 3 + 2 = 11.
			m_Num[i][1] = Random.Range( 2, m_currentLevel > 0 ? 6 : 4);
			m_Num[i][2] = Random.Range( 2, m_currentLevel > 0 ? 6 : 4);
			// Remainder in 1..[1]-1, e.g. [1]=3, [2]=4, [3]=2 gives [0]=14.
			m_Num[i][3] = Random.Range( 1, m_Num[i][1]);
			m_Num[i][0] = m_Num[i][1] * m_Num[i][2] + m_Num[i][3];

			// Redraws the question when the dividend reaches 25 above level 0, keeping it within
			// the 27 start slots, or when it repeats the previous question.
			if( (m_currentLevel > 0 && m_Num[i][0] >= 25)
			   ||
			   (i > 0 && m_Num[i-1][1] == m_Num[i][1] && m_Num[i-1][2] == m_Num[i][2] && m_Num[i-1][3] == m_Num[i][3])){
				// Stepping i back makes the loop regenerate this same index.
				i --;
			}
		}

		m_pos = new Vector3[27];
		int q = 0;
		for(int i = 0; i < 3; i ++){
			for(int j = 0; j < 9; j ++){
				// 3 rows of 9 slots, x from -5.6 to 5.6 in steps of 1.4; since i*10 is even the
				// ±0.1 stagger follows column parity, e.g. row 1, column 3 gives (-1.4, 2.1).
				m_pos[q] = new Vector3( -5.6f + j * 1.4f, 3.5f - i * 1.5f + ((i * 10 + j) % 2 == 0 ? -0.1f : 0.1f), 0);

				q ++;
			}
		}

		// Starts true so the first BuildSectionUI draws fresh random start positions.
		m_currentTestIsCorrect = true;

		GameObject.Find( "Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject window = Instantiate( m_BK1);
		window.name = "BK_1";
		window.transform.position = new Vector3( 0, 5.6f, 0);
		if( m_currentLevel > 1){
			// Above level 1 the window hides its "K" child.
			window.transform.Find( "K").gameObject.SetActive( false);
		}
	}
	
	//Create UIs for section 1
	protected override void BuildSectionUI(){

		m_parent = new GameObject("Parent");

		// Working copy of the slots; picked slots are removed from it so no two items share one.
		List<Vector3> temp = new List<Vector3>();
		for(int i = 0; i < m_pos.Length; i ++){
			temp.Add( new Vector3( m_pos[i].x, m_pos[i].y, 0));
		}

		// When false (set by RedoCurrentTest) the saved positions are replayed instead of
		// re-randomised.
		if(m_currentTestIsCorrect){
			m_posIndex.Clear();
		}

		if(m_currentLevel == 0){
			m_textS = Instantiate( m_lv1TextPrefab);
			m_textS.transform.position = new Vector3( -5f, 4.75f);
			m_textS.transform.localScale = new Vector3( 0.5f, 0.5f);
			m_textS.transform.SetParent( m_parent.transform);
			
			for(int i = 0; i < 4; i ++){
				m_textS.transform.Find( (i + 1).ToString()).GetComponent<TextMesh>().text = m_Num[m_currentTest][i].ToString();
			}
		}

		if(m_currentLevel < 2){
			GameObject temp1 = null;
			// Level 0 makes one box per quotient unit; level 1 always makes five, so the player
			// must choose how many to use.
			for(int i = 0; i < (m_currentLevel == 0 ? m_Num[m_currentTest][2] : 5); i ++){
				if(m_currentLevel == 0){
					m_SetObj.Add( new List<GameObject>());
				}

				m_HeZi.Add( Instantiate( m_HeziPrefab));
				m_HeZi[i].name = i.ToString();

				float temp1X = 5.0f;

				// Integer division of the count: with 2 or 3 boxes 1 * 5 ≤ 5.5, so spacing stays
				// 5; with 5 boxes it shrinks to 2.75.
				while( (m_currentLevel == 0 ? m_Num[m_currentTest][2] : 5) / 2 * temp1X > 5.5f ){
					temp1X -= 0.25f;
				}

				m_HeZi[i].transform.Find(  "text").GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString();
				m_HeZi[i].transform.SetParent( m_parent.transform);

				if(m_currentLevel == 0){
					// Centres the row: 3 boxes give x = -5, 0, 5; 2 boxes add half a step, giving
					// -2.5 and 2.5.
					m_HeZi[i].transform.position = new Vector3( -((m_Num[m_currentTest][2])/2) * temp1X + i * temp1X + (m_Num[m_currentTest][2] % 2 == 0 ? temp1X/2.0f : 0), -2.15f);
					m_HeZi[i].transform.Find(  "enter").gameObject.SetActive(true);
				}
				else{
					m_HeZi[i].transform.position = new Vector3( -5.5f + 2.75f * i, -2.15f);
					// Level 1 boxes become clickable; each spans one 2.75 step so the hover areas
					// tile the row.
					m_HeZi[i].AddComponent<BoxCollider2D>().size = new Vector2( 2.75f, 1.2f);
					m_HeZi[i].AddComponent<OnMouseAction>();
				}
				
				// A small copy of the item sprite inside each box.
				temp1 = Instantiate( m_SCPrefab.transform.Find( m_Num1[m_currentTest].ToString()).gameObject);
				temp1.transform.localScale = new Vector3( 0.75f, 0.75f);
				temp1.transform.SetParent( m_HeZi[i].transform);
				temp1.transform.localPosition = new Vector3( 0.4f, -0.1f);
				temp1.GetComponent<SpriteRenderer>().sortingOrder = 7;
			}
			
			for(int i = 0; i < m_Num[m_currentTest][0]; i ++){
				temp1 = Instantiate( m_SCPrefab.transform.Find( m_Num1[m_currentTest].ToString()).gameObject);
				temp1.name = i.ToString();
				if(m_currentLevel == 0){
					// Only level 0 items are draggable; at level 1 they move by animation.
					temp1.AddComponent<BoxCollider2D>();
					temp1.AddComponent<OnMouseAction>();
				}
				temp1.transform.SetParent( m_parent.transform);

				m_moveObj.Add( temp1);

				if(!m_currentTestIsCorrect){
					// Redo path: item n gets the nth saved position, so counts must match, which
					// holds because m_Num for the question is unchanged.
					m_moveObj[m_moveObj.Count - 1].transform.position = m_posIndex[m_moveObj.Count - 1];
				}
				else{
					int t = Random.Range( 0, temp.Count);
					m_posIndex.Add( new Vector3( temp[t].x, temp[t].y, 0));
					temp.Remove( temp[t]);
					m_moveObj[m_moveObj.Count - 1].transform.position = m_posIndex[m_posIndex.Count - 1];
				}
			}
		}
		else{
			m_textS2 = Instantiate( m_lv3TextPrefab);
			m_textS2.transform.SetParent( m_parent.transform);
			m_textS2.transform.Find( "1").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
			// The second and fourth terms start blank and are filled by the digit pads.
			m_textS2.transform.Find( "2").GetComponent<TextMesh>().text = "";
			m_textS2.transform.Find( "4").GetComponent<TextMesh>().text = "";
			m_textS2.transform.Find( "3").GetComponent<TextMesh>().text = m_Num[m_currentTest][2].ToString();

			for(int i = 0; i < 2; i ++){
				m_inputBox.Add( Instantiate( m_inputBoxPrefab));
				m_inputBox[i].transform.SetParent( m_parent.transform);
				for(int j = 0; j < 10; j ++){
					// Key "0" on the first pad gets no collider, so the entered divisor can't be
					// zero, which MoveTextLv2 relies on for its division and modulo.
					if(i == 0 && j == 0){
						m_inputBox[i].transform.Find( "input").Find( j.ToString()).GetComponent<SpriteRenderer>().color = Color.gray;
						m_inputBox[i].transform.Find( "input").Find( j.ToString()).Find( "text").GetComponent<TextMesh>().color = Color.gray;
						m_inputBox[i].transform.Find( "input").Find( j.ToString()).Find( "enter").GetComponent<SpriteRenderer>().color = Color.gray;
					}
					else{
						m_inputBox[i].transform.Find( "input").Find( j.ToString()).gameObject.AddComponent<BoxCollider2D>();
						m_inputBox[i].transform.Find( "input").Find( j.ToString()).gameObject.AddComponent<OnMouseAction>();
					}
				}
			}
			m_inputBox[0].transform.position = m_textS2.transform.Find( "2").position;
			m_inputBox[1].transform.position = m_textS2.transform.Find( "4").position;
			// Only the first pad is shown; MouseDown reveals the second after the first digit is
			// taken.
			m_inputBox[0].transform.Find( "enter").gameObject.SetActive( true);
			m_inputBox[0].transform.Find( "input").gameObject.SetActive( true);
		}

		// Reset so the next fresh question randomises again unless a redo sets it false.
		m_currentTestIsCorrect = true;
		
		p_player.SetActive( false);
		p_player.transform.position = new Vector3( -9, -4, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	/// <summary>
	/// Routes pointer events: status bar children stop here, level 0 goes to drag handling, and
	/// other levels map hover and press onto MouseEnter, MouseExit and MouseDown.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		// Clicks arriving while an answer animates are ignored before the base class sees them.
		if(m_duringAnimation){
			return;
		}

		base.MouseActions( sender, eventString);
		
		if(p_blocked){
			return;
		}
		
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}

		if(m_currentLevel == 0){
			MouseLv0( sender, eventString);
		}
		else{
			// Touch screens have no hover, so level 1 uses a highlight-then-confirm pair of taps,
			// and higher levels highlight on press and commit on release.
			if(ResourceManager.Instance.isTablet){
				if( m_currentLevel == 1){
					if(sender != p_iOSConfirmButton){
						if(eventString == "enter" || eventString == "down"){
							m_iosClickObj = sender;
							MouseEnter( m_iosClickObj);
							ChangeiOSConfirmButton( true);
						}
					}
					if(eventString == "down" && sender == p_iOSConfirmButton){
						// Commits the last highlighted box; the confirm button is hidden again
						// afterwards.
						MouseDown( m_iosClickObj);
						ChangeiOSConfirmButton( false);
					}
				}
				else{
					if(eventString == "down"){
						if(m_iosClickObj){
							MouseExit( m_iosClickObj);
						}
						m_iosClickObj = sender;
						MouseEnter( sender);
					}
					// Sliding off the touched key cancels it, so the following "up" commits
					// nothing.
					if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj){
						MouseExit( sender);
						m_iosClickObj = null;
					}
					if(eventString == "up"){
						if(m_iosClickObj){
							MouseDown( m_iosClickObj);
						}
					}
				}
			}
			else{
				if(eventString == "enter"){
					MouseEnter( sender);
				}
				if(eventString == "exit"){
					MouseExit( sender);
				}
				if(eventString == "down"){
					MouseDown( sender);
				}
			}
		}
		
	}

	void MouseEnter( GameObject sender){
		if( m_currentLevel == 1){
			// Relies on the box name being its index; hovering box k highlights boxes 0..k, i.e. k
			// + 1 groups.
			int num = int.Parse( sender.name);
			for(int i = 0; i < m_HeZi.Count; i ++){
				if(i <= num){
					m_HeZi[i].transform.Find( "enter").gameObject.SetActive(true);
				}
				else{
					m_HeZi[i].transform.Find( "enter").gameObject.SetActive(false);
				}
			}
		}
		else{
			sender.transform.Find( "enter").gameObject.SetActive(true);
		}
	}

	void MouseExit( GameObject sender){
		if( m_currentLevel == 1){
			for(int i = 0; i < m_HeZi.Count; i ++){
				m_HeZi[i].transform.Find( "enter").gameObject.SetActive(false);
			}
		}
		else{
			sender.transform.Find( "enter").gameObject.SetActive(false);
		}
	}

	void MouseDown( GameObject sender){
		// Locks input until the answer animation ends or, at higher levels, until the next pad is
		// shown.
		m_duringAnimation = true;

		if(m_currentLevel == 1){
			for(int i = 0; i < m_HeZi.Count; i ++){
				// Colliders are removed so the choice can't be changed mid-animation.
				Destroy( m_HeZi[i].GetComponent<BoxCollider2D>());
				Destroy( m_HeZi[i].GetComponent<OnMouseAction>());
				if( i > int.Parse( sender.name)){
					m_HeZi[i].SetActive( false);
				}
				else{
					m_SetHeZi.Add( m_HeZi[i]);
				}
			}

			MoveObj();
		}
		else{
			// With two pads left the digit fills the second term, otherwise the fourth.
			if(m_inputBox.Count > 1){
				m_textS2.transform.Find( "2").GetComponent<TextMesh>().text = sender.name;
			}
			else{
				m_textS2.transform.Find( "4").GetComponent<TextMesh>().text = sender.name;
			}
			// The used pad is destroyed and dropped from the front, making the other pad
			// m_inputBox[0].
			Destroy( m_inputBox[0]);
			m_inputBox.Remove( m_inputBox[0]);
			
			if(m_inputBox.Count > 0){
				m_duringAnimation = false;
				m_inputBox[0].transform.Find( "enter").gameObject.SetActive(true);
				m_inputBox[0].transform.Find( "input").gameObject.SetActive(true);
			}
			else{
				m_duringAnimation = true;
				StartCoroutine( MoveTextLv2());
			}
		}
	}
	
	/// <summary>
	/// Hover enlarges an item only when no drag is in progress; press starts the drag that Update
	/// follows; release tries to drop it via MoveObj.
	/// </summary>
	void MouseLv0(GameObject sender, string eventString){
		if(eventString == "enter"){
			if( !m_isDown){
				sender.transform.localScale = new Vector3( 1.1f, 1.1f);
			}
		}
		if(eventString == "down"){
			sender.transform.localScale = new Vector3( 1.1f, 1.1f);
			// Raises the dragged item above the others; ContinueClick drops it back to 4.
			sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
			m_iosClickObj = sender;
			m_isPos = sender.transform.position;
			m_isDown = true;
		}
		if(eventString == "exit"){
			if( !m_isDown){
				sender.transform.localScale = new Vector3( 1f, 1f);
			}
		}
		if(eventString == "up"){
			sender.transform.localScale = new Vector3( 1f, 1f);
			m_isDown = false;
			m_duringAnimation = true;
			
			MoveObj();
		}
	}
	#region CONTOROL BARS
	protected override void NewTest(){
		
		// Destroying the root removes every instance; the lists are cleared because they still
		// reference those destroyed objects.
		Destroy( m_parent);
		m_HeZi.Clear();
		m_moveObj.Clear();
		m_SetObj.Clear();
		m_SetHeZi.Clear();
		m_inputBox.Clear();
		
		BuildSectionUI();
		
		// Unlocks input only after the rebuild.
		m_duringAnimation = false;
	}
	
	void RedoCurrentTest(){
		if(ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton( false);
		}
		// Makes BuildSectionUI reuse m_posIndex, so the redone question has the same start layout.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	#endregion
	#region INTERNAL USE METHODS

	void Finish(){
		p_player.SetActive( true);
		if(m_currentTestIsCorrect){
			// Only a correct answer advances; e.g. after the third correct one the progress is 3 /
			// 7 ≈ 0.43.
			m_currentTest ++;
			
			float currentPercentage = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess( currentPercentage);
		}
		else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Level 0: snap the dragged item into the box under it if that box has room, else send it
	/// back; other levels: line up all items, then run MoveTextLv1.
	/// </summary>
	void MoveObj(){
		if( m_currentLevel == 0){
			bool temp = false;

			for(int i = 0; i < m_HeZi.Count; i ++){
				// Stops after the first accepted box, or when nothing is being dragged.
				if(temp || !m_iosClickObj){
					break;
				}
				float diffX = Mathf.Abs( m_iosClickObj.transform.position.x - m_HeZi[i].transform.position.x);
				float diffY = Mathf.Abs( m_iosClickObj.transform.position.y - m_HeZi[i].transform.position.y);
				// Box index taken from its name, used to find its list in m_SetObj.
				int temp1 = int.Parse( m_HeZi[i].name);

				// Accepts the drop when the item centre is within half the box's bounds on both
				// axes.
				if(diffX < m_HeZi[i].GetComponent<Renderer>().bounds.size.x / 2f){
					if(diffY < m_HeZi[i].GetComponent<Renderer>().bounds.size.y / 2f && m_SetObj[temp1].Count < m_Num[m_currentTest][1]){
					temp = true;
					Destroy( m_iosClickObj.GetComponent<BoxCollider2D>());
					Destroy( m_iosClickObj.GetComponent<OnMouseAction>());

						m_SetObj[temp1].Add( m_iosClickObj);
						// Removing it from the loose pool is what ContinueClick counts.
						m_moveObj.Remove( m_iosClickObj);

						// Lays items left to right using the count after adding: with [1]=3 the
						// first lands at box x - 0.125, the next ones 0.25 further right each.
						iTween.MoveTo( m_iosClickObj, iTween.Hash( "x", m_HeZi[i].transform.position.x - m_Num[m_currentTest][1] * 0.25f / 2f + m_SetObj[temp1].Count * 0.25f,
						                                          "y", m_HeZi[i].transform.position.y + 0.2f,
						                                          "easeType", "linear",
						                                          "time", 0.2f, "oncomplete", "ContinueClick",
						                                          "onCompleteTarget", gameObject));
					}
				}
			}
			
			if(!temp){
				if(!m_iosClickObj){
					ContinueClick();
				}
				else{
					iTween.MoveTo( m_iosClickObj, iTween.Hash( "x", m_isPos.x, "y", m_isPos.y, "easeType", "linear", "time", 1f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
				}
			}
		}
		else{
			for(int i = 0; i < m_moveObj.Count; i ++){
				// Under 10 items they form one centred row 1.4 apart; otherwise rows of 10 from x
				// = -5.6, 1 unit apart, at three-quarter scale.
				if(m_moveObj.Count < 10){
					iTween.MoveTo( m_moveObj[i], iTween.Hash( "x", -(m_moveObj.Count - 1) * 1.4f/2f + 1.4f * i, "y", 3.6f, "easeType", "linear", "time", 1f));
				}
				else{
					iTween.MoveTo( m_moveObj[i], iTween.Hash( "x", -5.6f + (i % 10) * 1.2444444f, "y", 3.6f - (i/10) * 1f, "easeType", "linear", "time", 1f));
					iTween.ScaleTo( m_moveObj[i], iTween.Hash( "x", 0.75f, "y", 0.75f, "easeType", "linear", "time", 1f));
				}
			}

			// A tween on the manager itself with only a time acts as a 1 second timer that then
			// calls MoveTextLv1.
			iTween.MoveTo( gameObject, iTween.Hash( "time", 1f, "oncomplete", "MoveTextLv1", "onCompleteTarget", gameObject));
			
		}
	}

	/// <summary>
	/// Called when a snap or return tween ends; once the loose pool shrinks to the remainder every
	/// box is full, since each holds at most [1] items.
	/// </summary>
	void ContinueClick(){
		if(m_iosClickObj){
			m_iosClickObj.GetComponent<SpriteRenderer>().sortingOrder = 4;
		}
		m_iosClickObj = null;
		if(m_moveObj.Count == m_Num[m_currentTest][3]){
			// e.g. 14 items, 4 boxes of 3: the remainder of 2 is reached after 12 drops.
			StartCoroutine( MoveTextLv0());
		}
		else{
			m_duringAnimation = false;
		}
	}

	IEnumerator MoveTextLv0(){
		// A grey copy stays in the original place while the live text moves and enlarges.
		GameObject obj = Instantiate( m_textS);
		obj.transform.position = m_textS.transform.position;
		obj.transform.SetParent( m_parent.transform);
		foreach(Transform T in obj.transform){
			T.GetComponent<TextMesh>().color = Color.gray;
		}

		iTween.MoveTo( m_textS, iTween.Hash( "x", 0f, "y", 2f, "easeType", "linear", "time", 1f));
		iTween.ScaleTo( m_textS, iTween.Hash( "x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds( 1f);
		m_textS.transform.Find( "YuShu").gameObject.SetActive( true);
		m_textS.transform.Find( "YuShu1").gameObject.SetActive( true);

		// Centres the leftovers 1.3 apart above the fourth term, e.g. 2 leftovers sit at its x ±
		// 0.65.
		float tempX = m_textS.transform.Find( "4").position.x - (m_moveObj.Count - 1) * 1.3f/2f;
		for(int i = 0; i < m_moveObj.Count; i ++){
			iTween.MoveTo( m_moveObj[i], iTween.Hash( "x", tempX + i * 1.3f, "y", m_textS.transform.Find( "4").position.y + 1.3f, "easeType", "linear", "time", 1f));
		}

		yield return new WaitForSeconds( 1f);

		Finish();
	}

	/// <summary>
	/// Level 1 check: shows the dividend, quotient and remainder, flies a copy of the first box
	/// into the divisor slot, then deals [1] items per round into the chosen boxes and then into
	/// marker copies; any such extra copy or extra box marks the answer wrong.
	/// </summary>
	IEnumerator MoveTextLv1(){

		m_textS1 = Instantiate( m_lv2TextPrefab);
		m_textS1.transform.SetParent( m_parent.transform);
		m_textS1.transform.position = new Vector3( 3.35f, 1f);
		m_textS1.transform.Find( "1").GetComponent<TextMesh>().text = m_moveObj.Count.ToString();
		m_textS1.transform.Find( "3").GetComponent<TextMesh>().text = m_Num[m_currentTest][2].ToString();
		m_textS1.transform.Find( "4").GetComponent<TextMesh>().text = m_Num[m_currentTest][3].ToString();
		
		m_textS1.transform.Find( "1").Find( "enter").GetComponent<SpriteRenderer>().sprite = m_SCPrefab.transform.Find( m_Num1[m_currentTest].ToString()).GetComponent<SpriteRenderer>().sprite;
		m_textS1.transform.Find( "4").Find( "enter").GetComponent<SpriteRenderer>().sprite = m_SCPrefab.transform.Find( m_Num1[m_currentTest].ToString()).GetComponent<SpriteRenderer>().sprite;
		
		// Mode 1 draws each line from above the label down to the bottom of each item.
		drawBundleLines( m_moveObj, m_textS1.transform.Find( "1").gameObject, 1);
		
		yield return new WaitForSeconds( 1f);
		
		// Lines only last one second; they must be destroyed and the list emptied before the next
		// draw adds to it.
		VectorLine.Destroy( ListLines);
		ListLines.Clear();

		iTween.MoveTo( m_textS1, iTween.Hash( "x", -0.5f, "easeType", "linear", "time", 1f));
		
		yield return new WaitForSeconds( 1f + 0.1f);

		m_textS1.transform.Find( "c").gameObject.SetActive(true);

		// A box copy is parented to the text so it moves with it.
		GameObject MoveObj = Instantiate( m_HeZi[0]);
		MoveObj.transform.SetParent( m_textS1.transform);

		float tempX = m_textS1.transform.Find( "2").position.x;
		float tempY = m_textS1.transform.Find( "2").position.y;
		iTween.MoveTo( MoveObj, iTween.Hash( "x", tempX, "y", tempY, "easeType", "linear", "time", 1f));
		iTween.ScaleTo( MoveObj, iTween.Hash( "x", 0.5f, "y", 0.5f, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds( 1f);

		m_textS1.transform.Find( "=").gameObject.SetActive(true);
		m_textS1.transform.Find( "d").gameObject.SetActive(true);

		m_textS1.transform.Find( "3").gameObject.SetActive(true);
		m_textS1.transform.Find( "4").gameObject.SetActive(true);

		List<GameObject> tempList = new List<GameObject>();
		// One marker per quotient unit, later flown onto m_HeZi[i]; there are five boxes and the
		// quotient is at most 5, so the index stays in range.
		for(int i = 0; i < m_Num[m_currentTest][2]; i ++){
			tempList.Add( Instantiate( m_textS1.transform.Find( "3").Find( "enter").gameObject));
			tempList[i].transform.SetParent( m_parent.transform);
			tempList[i].transform.position = m_textS1.transform.Find( "3").Find( "enter").position;
		}

		// Fans the markers vertically 0.75 apart around the template's y, e.g. 4 markers start
		// 1.125 above it.
		tempY = m_textS1.transform.Find( "3").Find( "enter").position.y + ((float)tempList.Count - 1) * 0.75f /2f;
		m_textS1.transform.Find( "3").Find( "enter").gameObject.SetActive(false);

		for(int i = 0; i < m_Num[m_currentTest][2]; i ++){
			iTween.MoveTo( tempList[i], iTween.Hash( "y", tempY - 0.75f * (float)i, "easeType", "linear", "time", 0.5f));
		}

		yield return new WaitForSeconds(0.5f);

		for(int i = 0; i < m_Num[m_currentTest][2]; i ++){
			iTween.MoveTo( tempList[i], iTween.Hash( "x", m_HeZi[i].transform.position.x, "y", m_HeZi[i].transform.position.y, "easeType", "linear", "time", 1f));
			iTween.ScaleTo( tempList[i], iTween.Hash( "x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
		}

		yield return new WaitForSeconds(1f);

		m_textS1.transform.Find( "3").Find( "enter").gameObject.SetActive( true);
		
		List<GameObject> error = new List<GameObject>();
		
		// When the quotient is at least the number of chosen boxes, markers beyond the chosen
		// count show "error"; otherwise every marker is hidden and the surplus chosen boxes go to
		// the error list.
		if(tempList.Count >= m_SetHeZi.Count){
			for(int i = 0; i < tempList.Count; i ++){
				if(i >= m_SetHeZi.Count){
					tempList[i].transform.Find( "enter").gameObject.SetActive(false);
					tempList[i].transform.Find( "error").gameObject.SetActive(true);
				}
				else{
					tempList[i].SetActive( false);
				}
			}
		}
		else{
			for(int i = 0; i < m_SetHeZi.Count; i ++){
				if(i < tempList.Count){
					tempList[i].SetActive( false);
				}
				else{
					error.Add( m_SetHeZi[i]);
				}
			}
		}
		
		// Each round moves up to [1] items into the front chosen box, or, once those run out, onto
		// the front marker as error items; the front entries are dropped after the wait, so
		// markers pop in step with boxes.
		while( m_moveObj.Count > 0 && (m_SetHeZi.Count > 0 || tempList.Count > 0)){
			for(int i = 0; i < m_Num[m_currentTest][1]; i++){
				// e.g. 14 items, divisor 3, 3 boxes chosen: three rounds fill the boxes with 9
				// items and a fourth puts 3 on an error marker.
				if(m_moveObj.Count - i > 0 && m_SetHeZi.Count > 0){
					m_moveObj[i].GetComponent<SpriteRenderer>().sortingOrder = 8;
					iTween.MoveTo( m_moveObj[i], iTween.Hash( "x", m_SetHeZi[0].transform.position.x - (m_Num[m_currentTest][1] - 1) * 0.25f/2f + i * 0.25f, "y", m_SetHeZi[0].transform.position.y + 0.2f, "easeType", "linear", "time", 1f));
					iTween.ScaleTo( m_moveObj[i], iTween.Hash( "x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
					m_moveObj[i].transform.SetParent( m_SetHeZi[0].transform);
				}
				else if(m_moveObj.Count - i > 0 && tempList.Count > 0){
					m_moveObj[i].GetComponent<SpriteRenderer>().sortingOrder = 8;
					iTween.MoveTo( m_moveObj[i], iTween.Hash( "x", tempList[0].transform.position.x - (m_Num[m_currentTest][1] - 1) * 0.25f/2f + i * 0.25f, "y", tempList[0].transform.position.y + 0.2f, "easeType", "linear", "time", 1f));
					iTween.ScaleTo( m_moveObj[i], iTween.Hash( "x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
					error.Add( m_moveObj[i]);
				}
			}
			yield return new WaitForSeconds( 1f + 0.25f);
			for(int i = 0; i < m_Num[m_currentTest][1]; i ++){
					// Removing from the front matches the items moved this round, which were
					// indices 0..[1]-1.
					if(m_moveObj.Count > 0){
					m_moveObj[0].GetComponent<SpriteRenderer>().sortingOrder = 4;
						m_moveObj.Remove( m_moveObj[0]);
					}
				
			}
			if(m_SetHeZi.Count > 0){
				m_SetHeZi.Remove( m_SetHeZi[0]);
			}
			if(tempList.Count > 0){
				tempList.Remove( tempList[0]);
			}
		}

		// Whatever is left, the remainder when the choice was right, lines up above the fourth
		// term.
		tempX = m_textS1.transform.Find( "4").position.x - (m_moveObj.Count - 1) * 1.3f/2f;
		for(int i = 0; i < m_moveObj.Count; i ++){
			iTween.MoveTo( m_moveObj[i], iTween.Hash( "x", tempX + i * 1.2f, "y", m_textS1.transform.Find( "4").position.y + 1f, "easeType", "linear", "time", 1f));
			m_moveObj[i].transform.SetParent( m_textS1.transform);
		}

		yield return new WaitForSeconds( 1f);

		if(error.Count > 0){
			tempX = error[0].transform.position.x - error[0].GetComponent<Renderer>().bounds.size.x/2f + 0.5f;
			for(int i = 0; i < error.Count; i ++){
				iTween.MoveTo( error[i], iTween.Hash( "y", -5f, "easeType", "linear", "time", 1f));
				if(tempX > error[i].transform.position.x){
					tempX = error[i].transform.position.x - error[i].GetComponent<Renderer>().bounds.size.x/2f  + 0.5f;
				}
			}
			// Places the middle beacon from the error items' positions and half-widths before
			// reporting failure.
			p_beaconMiddle.transform.position = new Vector3( tempX, 0f, 0f);
			
			m_currentTestIsCorrect = false;
		}
		else{
			iTween.MoveTo( m_textS1, iTween.Hash( "y", m_textS1.transform.position.y + 1.5f, "easeType", "linear", "time", 0.5f));
			
			yield return new WaitForSeconds( 0.5f);
			
			m_textS1.transform.Find( "=").Find( "enter").gameObject.SetActive(true);
			// On success a copy of the level 0 equation is attached under "=" with the four
			// numbers.
			m_textS = Instantiate( m_lv1TextPrefab);
			m_textS.transform.SetParent( m_textS1.transform.Find( "="));
			m_textS.transform.localPosition = new Vector3( 0, -2f);
			for(int i = 0; i < 4; i ++){
				m_textS.transform.Find( (i + 1).ToString()).GetComponent<TextMesh>().text = m_Num[m_currentTest][i].ToString();
			}
		}

		Finish();
	}

	/// <summary>
	/// Level 2+ check: reads the entered divisor and remainder, rebuilds the items and boxes from
	/// m_Num, deals [1] items per box, and compares the dealt group size and leftover count with
	/// the entries one at a time.
	/// </summary>
	IEnumerator MoveTextLv2(){
		int text1 = int.Parse( m_textS2.transform.Find( "1").GetComponent<TextMesh>().text);
		int text2 = int.Parse( m_textS2.transform.Find( "2").GetComponent<TextMesh>().text);
		int text3 = int.Parse( m_textS2.transform.Find( "3").GetComponent<TextMesh>().text);
		int text4 = int.Parse( m_textS2.transform.Find( "4").GetComponent<TextMesh>().text);

		// A valid alternative answer replaces the generated one, e.g. dividend 14, quotient 4,
		// entries 3 and 2: 2 < 3 and 3 * 4 + 2 = 14, so the check animates 3 and 2.
		if( text4 < text2 && text2 * text3 + text4 == text1){
			m_Num[m_currentTest][0] = text1;
			m_Num[m_currentTest][1] = text2;
			m_Num[m_currentTest][2] = text3;
			m_Num[m_currentTest][3] = text4;
		}
		// Also adopts entries that divide exactly, storing a remainder of 0.
		if( text1 / text2 == text3 && text1 % text2 == 0){
			m_Num[m_currentTest][0] = text1;
			m_Num[m_currentTest][1] = text2;
			m_Num[m_currentTest][2] = text3;
			m_Num[m_currentTest][3] = 0;
		}
		iTween.MoveTo( m_textS2, iTween.Hash( "x", 0, "y", 4.5f, "easeType", "linear", "time", 0.5f));
		iTween.ScaleTo( m_textS2, iTween.Hash( "x", 0.5f, "y", 0.5f, "easeType", "linear", "time", 0.5f));
		yield return new WaitForSeconds( 0.5f);

		// Rows of 10 items 1.2 apart; e.g. 14 items give X = 5.4, a row from -5.4 to 5.4 and 4
		// items in a row 1.2 lower.
		float X = m_Num[m_currentTest][0] < 10 ? (m_Num[m_currentTest][0] - 1) * 1.2f/2f : 5.4f;
		for(int i = 0; i < m_Num[m_currentTest][0]; i ++){
			m_moveObj.Add( Instantiate( m_SCPrefab.transform.Find( m_Num1[m_currentTest].ToString()).gameObject));
			m_moveObj[i].transform.position = new Vector3( -X + i % 10 * 1.2f, 1.5f - (i/10) * 1.2f);
			m_moveObj[i].transform.SetParent( m_parent.transform);
		}

		drawBundleLines( m_moveObj, m_textS2.transform.Find( "1").gameObject, 2);
		
		yield return new WaitForSeconds(1f);
		
		VectorLine.Destroy( ListLines);
		ListLines.Clear();

		m_textS2.transform.Find( "1").GetComponent<TextMesh>().color = Color.gray;
		yield return new WaitForSeconds(0.25f);
		
		// Quotient boxes at half scale, 1.5 apart and centred under the third term.
		X = m_textS2.transform.Find( "3").position.x - (m_Num[m_currentTest][2] - 1) * 1.5f/2f;
		for(int i = 0; i < m_Num[m_currentTest][2]; i ++){
			m_HeZi.Add( Instantiate( m_HeziPrefab));
			m_HeZi[i].transform.SetParent( m_parent.transform);
			m_HeZi[i].transform.position = new Vector3( X + i * 1.5f, 3.25f);
			m_HeZi[i].transform.localScale = new Vector3( 0.5f, 0.5f);
			m_HeZi[i].transform.Find( "text").gameObject.SetActive( false);
			m_HeZi[i].transform.Find( "enter").gameObject.SetActive( true);
		}
		
		drawBundleLines( m_HeZi, m_textS2.transform.Find( "3").gameObject, 2);
		
		yield return new WaitForSeconds(1f);
		
		VectorLine.Destroy( ListLines);
		ListLines.Clear();

		m_textS2.transform.Find( "3").GetComponent<TextMesh>().color = Color.gray;
		yield return new WaitForSeconds(0.25f);

		X = 5f;
		// Shrinks spacing until the row fits ±5.5: 4 boxes give 3.5, i.e. -5.25, -1.75, 1.75,
		// 5.25; 5 boxes give 2.75.
		while( (m_HeZi.Count - 1) * X/2f > 5.5f){
			X -= 0.25f;
		}

		for(int i = 0; i < m_HeZi.Count; i ++){
			iTween.MoveTo( m_HeZi[i], iTween.Hash( "x", -(m_HeZi.Count - 1) * X/2f + i * X, "y", -2.15f, "easeType", "linear", "time", 1f));
			iTween.ScaleTo( m_HeZi[i], iTween.Hash( "x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
		}

		yield return new WaitForSeconds( 1f + 0.1f);
		
		List<GameObject> TempMoveText = new List<GameObject>();

		for(int k = 0; k < m_HeZi.Count; k ++){
			m_SetObj.Add( new List<GameObject>());
			
			// Each box gets a copy of the third term relabelled with the group size; it stays
			// hidden until all boxes are filled.
			TempMoveText.Add( Instantiate( m_textS2.transform.Find( ("3")).gameObject));
			TempMoveText[k].transform.position = new Vector3( m_HeZi[k].transform.position.x, m_HeZi[k].transform.position.y + 2f);
			TempMoveText[k].transform.SetParent( m_parent.transform);
			TempMoveText[k].GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString();
			TempMoveText[k].GetComponent<TextMesh>().color = new Color32( 116, 157, 100, 255);
			TempMoveText[k].transform.localScale = new Vector3( 0.5f, 0.5f);
			TempMoveText[k].SetActive( false);
			
			for(int i = 0; i < m_Num[m_currentTest][1]; i ++){
				m_SetObj[k].Add( m_moveObj[0]);
				m_moveObj.Remove( m_moveObj[0]);
				// Groups under 6 are spaced 0.35 at full size; larger groups use 0.25 and
				// three-quarter scale to fit the box.
				if(m_Num[m_currentTest][1] < 6){
					iTween.MoveTo( m_SetObj[k][i], iTween.Hash( "x", m_HeZi[k].transform.position.x - (m_Num[m_currentTest][1] - 1) * 0.35f/2f + i * 0.35f, "y", m_HeZi[k].transform.position.y + 0.2f, "easeType", "linear", "time", 1f));
				}
				else{
					iTween.MoveTo( m_SetObj[k][i], iTween.Hash( "x", m_HeZi[k].transform.position.x - (m_Num[m_currentTest][1] - 1) * 0.25f/2f + i * 0.25f, "y", m_HeZi[k].transform.position.y + 0.3f, "easeType", "linear", "time", 1f));
					iTween.ScaleTo( m_SetObj[k][i], iTween.Hash( "x", 0.75f, "y", 0.75f, "easeType", "linear", "time", 1f));
				}
			}
			yield return new WaitForSeconds( 1f + 0.1f);
		}
		for(int i = 0; i < m_HeZi.Count; i ++){
			TempMoveText[i].SetActive( true);
			drawBundleLines( m_SetObj[i], TempMoveText[i], 2);
		}
		
		yield return new WaitForSeconds(1f);

		// All labels converge on the midpoint between the first and last.
		X = TempMoveText[0].transform.position.x + (TempMoveText[TempMoveText.Count - 1].transform.position.x - TempMoveText[0].transform.position.x) / 2f;
		for(int i = 0; i < TempMoveText.Count; i ++){
			iTween.MoveTo( TempMoveText[i], iTween.Hash( "x", X, "y", m_HeZi[i].transform.position.y + 3f, "easeType", "linear", "time", 1f));
		}
		yield return new WaitForSeconds( 1f + 0.1f);

		VectorLine.Destroy( ListLines);
		ListLines.Clear();

		// Removal shifts later entries down, so i is stepped back to delete every label except the
		// first.
		for(int i = 1; i < TempMoveText.Count; i ++){
			Destroy( TempMoveText[i]);
			TempMoveText.Remove( TempMoveText[i]);
			i --;
		}

		iTween.MoveTo( TempMoveText[0], iTween.Hash( "x", m_textS2.transform.Find( "2").position.x, "y", m_textS2.transform.Find( "2").position.y, "easeType", "linear", "time", 1f));

		yield return new WaitForSeconds( 1f + 0.1f);
		
		// The group size is compared as text with the entered divisor; after the adoption above, a
		// valid entry always matches.
		if(TempMoveText[0].GetComponent<TextMesh>().text == m_textS2.transform.Find( "2").GetComponent<TextMesh>().text){
			m_currentTestIsCorrect = true;
			m_textS2.transform.Find( "2").GetComponent<TextMesh>().color = TempMoveText[0].GetComponent<TextMesh>().color;

			// Leftovers get a count label centred over them, falling back to the first item's x if
			// the centre is beyond ±5.4; with none left the label reads "0".
			if(m_moveObj.Count > 0){
				X = m_moveObj[0].transform.position.x + (m_moveObj[m_moveObj.Count - 1].transform.position.x - m_moveObj[0].transform.position.x) / 2f;
				if(X > 5.4f || X < -5.4f){
					X = m_moveObj[0].transform.position.x;
				}
				TempMoveText[0].transform.position = new Vector3( X, m_moveObj[0].transform.position.y + 2f);
				TempMoveText[0].GetComponent<TextMesh>().text = m_moveObj.Count.ToString();
				
				drawBundleLines( m_moveObj, TempMoveText[0], 2);
				
				yield return new WaitForSeconds(1f);
				
				VectorLine.Destroy( ListLines);
				ListLines.Clear();
			}
			else{
				TempMoveText[0].transform.position = new Vector3( 0f, 2f);
				TempMoveText[0].GetComponent<TextMesh>().text = "0";
				
				yield return new WaitForSeconds(0.5f);
			}
			iTween.MoveTo( TempMoveText[0], iTween.Hash( "x", m_textS2.transform.Find( "4").position.x, "y", m_textS2.transform.Find( "4").position.y, "easeType", "linear", "time", 1f));

			yield return new WaitForSeconds( 1f + 0.1f);

			// Text compare of the leftover count with the entered remainder decides the final
			// result.
			if(TempMoveText[0].GetComponent<TextMesh>().text == m_textS2.transform.Find( "4").GetComponent<TextMesh>().text){
				m_textS2.transform.Find( "4").GetComponent<TextMesh>().color = TempMoveText[0].GetComponent<TextMesh>().color;
				Destroy( TempMoveText[0]);
				Finish();
			}
			else{
				m_currentTestIsCorrect = false;
				m_textS2.transform.Find( "4").GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo( m_textS2.transform.Find( "4").gameObject, iTween.Hash( "y", -5f, "easeType", "linear", "time", 1f));
				p_beaconMiddle.transform.position = new Vector3( m_textS2.transform.Find( "4").position.x, 0f, 0f);
				yield return new WaitForSeconds(1f);
				
				Finish();
			}
		}
		else{
			m_currentTestIsCorrect = false;
			m_textS2.transform.Find( "2").GetComponent<TextMesh>().color = Color.red;
			iTween.MoveTo( m_textS2.transform.Find( "2").gameObject, iTween.Hash( "y", -5f, "easeType", "linear", "time", 1f));
			p_beaconMiddle.transform.position = new Vector3( m_textS2.transform.Find( "2").position.x, 0f, 0f);
			yield return new WaitForSeconds(1f);

			Finish();
		}
	}

	/// <summary>
	/// Draws one Vectrosity line from label t2 to each object in t1 and keeps them in ListLines for
	/// the caller to destroy; T3 below 2 runs upward to object bottoms, otherwise downward to
	/// object tops plus 0.05.
	/// </summary>
	void drawBundleLines( List<GameObject> t1, GameObject t2, int T3){
		for(int i = 0; i < t1.Count; i ++){
			if(T3 < 2){
				linePoints[0] = new Vector2( t2.transform.position.x, t2.transform.position.y + 0.4f);
				linePoints[1] = new Vector2( t1[i].transform.position.x, t1[i].transform.position.y - t1[i].GetComponent<Renderer>().bounds.size.y/2f);
			}
			else{
				// A label named "1" is anchored left by half its estimated width, e.g. "14" shifts
				// by 0.375.
				float temp = t2.name == "1" ? 0.375f * t2.GetComponent<TextMesh>().text.Length/2f : 0f;
				linePoints[0] = new Vector2( t2.transform.position.x - temp, t2.transform.position.y - 0.4f);
				linePoints[1] = new Vector2( t1[i].transform.position.x, t1[i].transform.position.y + t1[i].GetComponent<Renderer>().bounds.size.y/2f + 0.05f);
			}
			line = new VectorLine( "Line", linePoints, p_defaultMaterial, 0.025f);
			// Colour comes from the level 0 text prefab so lines match the equation text.
			line.SetColor( m_lv1TextPrefab.transform.Find( "1").GetComponent<TextMesh>().color);
			line.Draw();
			ListLines.Add( line);
		}
		if(GameObject.Find( "VectorCanvas")){
			GameObject CanvasT = GameObject.Find( "VectorCanvas");
			// Switching the canvas found by name to world space with sort order 10 keeps the lines
			// drawn in the scene over the sprites.
			CanvasT.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			CanvasT.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
	#endregion
}
