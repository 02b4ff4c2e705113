/*
 * Runs a graphing exercise on an inverse-proportion table. Each test picks four (x, y) pairs whose
 * product is the same multiple of ten, writes them into a two-row table and places the matching
 * points on an 11 by 11 grid. At level 0 the player drags four dots onto the grid, and Judge then
 * draws the curve y = product / x, reveals the true points and counts the test correct only if all
 * four dots landed on distinct targets. At higher levels some table cells are hidden behind
 * digit-entry boxes that are filled in order, and MoveText checks them one at a time against the
 * plotted points. Start must load the prefabs before InitGameVariables and BuildSectionUI use
 * them, and NewTest tears down everything under m_parent and rebuilds for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class DrawTheRatioGraphLIManager : SectionManager
{
	/// <summary>
	/// Root of every per-test object (path, table, grid, target and placed dots, animated text), so
	/// NewTest can remove a whole test with one Destroy.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_inputBK;

	/// <summary>
	/// Entry boxes in m_hide order for the current test; MoveText always checks and removes index
	/// 0, so the list shrinks from the front as answers are confirmed.
	/// </summary>
	private List<GameObject> m_inputBox = new List<GameObject>();

	
	private GameObject m_Li;
	private GameObject m_path;
	private GameObject m_rects;
	private GameObject m_inputDot;

	/// <summary>
	/// All 121 grid cells in creation order, row by row; index 0 is the template cell "0_0" that
	/// every other cell is cloned from.
	/// </summary>
	private List<GameObject> m_rectsArray = new List<GameObject>();

	/// <summary>
	/// The four target points of the current test, in the same order as m_Num and m_Num1, so index
	/// k belongs to table column k + 2.
	/// </summary>
	private List<GameObject> m_dots = new List<GameObject>();

	/// <summary>
	/// Dots the player has placed at level 0; Judge removes each one whose name matches a target,
	/// leaving only misplaced dots.
	/// </summary>
	private List<GameObject> m_DowmDot =  new List<GameObject>();

	/// <summary>
	/// Tablet input: the object chosen by the last touch, held until a release (level above 0) or
	/// the confirm button (level 0) passes it to MouseDown.
	/// </summary>
	private GameObject m_iosClickObj;
	private int m_maxTest = 7;
	private int m_currentTest;
	
	/// <summary>
	/// Set true by BuildSectionUI, set false by Judge or MoveText on a wrong answer, and read by
	/// Finish to choose success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while a placement or check is in progress; MouseActions ignores all input while it is
	/// set.
	/// </summary>
	private bool m_duringAnimation = false;

	private int m_currentLevel;

	/// <summary>
	/// Per test, four x values that divide a random multiple of ten between 30 and 90; m_Num1 holds
	/// the matching y values, so x * y is equal for all four pairs.
	/// </summary>
	private int[][] m_Num;	
	private int[][] m_Num1;
	/// <summary>
	/// Per test, m_currentLevel + 1 hidden cells coded as row * 10 + column: the tens digit (1 or
	/// 2) is the table row and the ones digit (3 to 5) the column, so 24 names cell "2_4".
	/// </summary>
	private int[][] m_hide;

	/// <summary>
	/// Digits still expected by a "D" box (starts at 2, counts down); an "X" box moves on after one
	/// digit.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Index into m_inputBox of the box whose keypad is open.
	/// </summary>
	private int m_inputNum;

	/// <summary>
	/// Level 0 drag flag: while true and input is not blocked, Update moves m_inputDot to the
	/// pointer.
	/// </summary>
	private bool m_isDown = false;	
	
	/* ------------ A S S E T    B U N D L E  ------------ */
	// BackGround;
	private GameObject m_BK;
	private GameObject m_BK_1;
	
	// boxSprite
	private GameObject m_BoxDSprite;
	private GameObject m_BoxUSprite;

	private GameObject m_inputBKPrefab;
	private GameObject m_inputBoxDPrefab;
	private GameObject m_inputBoxXPrefab;

	private GameObject m_LiPrefab;

	private GameObject m_pathPrefab;

	private GameObject m_rectsPrefab;

	private GameObject m_dotPrefab;

	/// <summary>
	/// Most recent curve segment; every segment is also kept in ListLines so NewTest can destroy
	/// them together.
	/// </summary>
	private VectorLine line;
	private List<VectorLine> ListLines = new List<VectorLine>();

	/// <summary>
	/// Two-point buffer filled anew for each segment drawBundleLines creates.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2]{ Vector2.zero, Vector2.zero };

	void Start()
	{
		// Order matters: the prefabs must be loaded before InitGameVariables sets the background
		// and BuildSectionUI instantiates them.
		BuildCommonUI();
		
		LoadAssetBundle();
		
		// All seven tests are generated here, once; later rebuilds read the same arrays for
		// whichever m_currentTest is set.
		InitGameVariables();
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	void Update()
	{
		if(p_blocked == false && m_isDown && m_inputDot){
			// ScreenToWorldPoint takes depth as distance from the camera, so the negated camera z
			// puts the dot on the z = 0 plane when the camera sits on the negative z axis.
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
			m_inputDot.transform.position = pos;
		}
	}
	
	protected override void LoadAssetBundle()
	{
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
		
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BK_0");
		m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section1_BK_1");
		
		m_BoxDSprite = p_assetBundle.LoadAsset<GameObject>("Section1_BoxD");
		m_BoxUSprite = p_assetBundle.LoadAsset<GameObject>("Section1_BoxU");

		m_inputBKPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_inputBK");
		// Table labels "1_1" to "2_5" get the default Chinese font, and the first cell of each row
		// also has a nested child of the same name. The changes are made on the loaded prefab, so
		// every instance inherits them.
		for(int i = 1; i <= 5; i++){
			SetTextFont(m_inputBKPrefab.transform.Find("1_" + i).gameObject, defaultChineseFont);
			SetTextFont(m_inputBKPrefab.transform.Find("2_" + i).gameObject, defaultChineseFont);
			if(i == 1){
				SetTextFont(m_inputBKPrefab.transform.Find("1_" + i).Find("1_1").gameObject, defaultChineseFont);
				SetTextFont(m_inputBKPrefab.transform.Find("2_" + i).Find("2_1").gameObject, defaultChineseFont);
			}
		}

		m_inputBoxDPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_inputBoxD");
		m_inputBoxXPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_inputBoxX");
		SetTextFont(m_inputBoxXPrefab.transform.Find("text").gameObject, defaultChineseFont);

		SetTextFont(m_inputBoxDPrefab.transform.Find("text").gameObject, defaultChineseFont);		
		SetTextFont(m_inputBoxDPrefab.transform.Find("text1").gameObject, defaultChineseFont);
		SetTextFont(m_inputBoxDPrefab.transform.Find("input").Find("text").gameObject, defaultChineseFont);
		

		// Each keypad has keys named "0" to "9", each with a "text" child.
		for(int i = 0; i < 10; i++){
			SetTextFont(m_inputBoxDPrefab.transform.Find("input").Find(i.ToString()).Find("text").gameObject, defaultChineseFont);
			SetTextFont(m_inputBoxXPrefab.transform.Find("input").Find(i.ToString()).Find("text").gameObject, defaultChineseFont);
		}
		
		m_LiPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Li");
		SetTextFont(m_LiPrefab.transform.Find("line").Find("=").gameObject, defaultChineseFont);
		SetTextFont(m_LiPrefab.transform.Find("line").Find("=").Find("=").gameObject, defaultChineseFont);
		SetTextFont(m_LiPrefab.transform.Find("line1").Find("=").gameObject, defaultChineseFont);
		for(int i = 1; i <= 3; i++){
			SetTextFont(m_LiPrefab.transform.Find("line").Find(i.ToString()).gameObject, defaultChineseFont);
			SetTextFont(m_LiPrefab.transform.Find("line").Find(i.ToString()).Find(i.ToString()).gameObject, defaultChineseFont);
			SetTextFont(m_LiPrefab.transform.Find("line1").Find(i.ToString()).gameObject, defaultChineseFont);
		}
		
		m_pathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_path");
		
		m_rectsPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rects");
		SetTextFont(m_rectsPrefab.transform.Find("0").gameObject, defaultChineseFont);
		
		m_dotPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_dot");
		SetTextFont(m_dotPrefab.transform.Find("text").gameObject, defaultChineseFont);
	}
	
	/// <summary>
	/// A TextMesh renders through its MeshRenderer's material, so the font's material is assigned
	/// along with the font; without it the glyphs would be drawn from the old font texture.
	/// </summary>
	private void SetTextFont(GameObject Obj, Font font){
		TextMesh mesh = Obj.GetComponent<TextMesh>();
		mesh.font = font;
		Obj.GetComponent<MeshRenderer>().material = font.material;
	}
	
	protected override void InitGameVariables()
	{
		// Read once here; the level decides the hidden-cell count and which branch BuildSectionUI
		// and the input handlers take.
		m_currentLevel = GameController.Instance.currentLevel;
		
		// init array here

		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_hide = new int[m_maxTest][];
		for(int test = 0; test < m_maxTest; test++)
		{
			m_hide[test] = new int[m_currentLevel + 1];
			for(int i = 0; i < m_currentLevel + 1; i++)
			{
				// Random.Range with ints excludes the upper bound, so the row is 1 or 2 and the
				// column 3, 4 or 5; for example 1 * 10 + 4 = 14 hides cell "1_4".
				m_hide[test][i] = Random.Range(1,3) * 10 + Random.Range(3,6);
				for(int j = 0; j < i; j++)
				{
					// A repeated column rejects the draw, and i-- makes the outer loop redraw the
					// same slot. With only three columns to choose from, this can end only while
					// m_currentLevel + 1 is at most 3.
					if(m_hide[test][i] % 10 == m_hide [test][j] % 10)
					{
						i--;
						break;
					}
				}
			}
			// Sorts the hidden cells by column, left to right, so the boxes are created, filled
			// and checked in table order.
			for (int i = 0; i < m_hide[test].Length; i++) {
				for (int j = i + 1; j < m_hide[test].Length; j++) {
					if(m_hide[test][i] % 10 > m_hide[test][j] % 10){
						int temp = m_hide[test][i];
						m_hide[test][i] = m_hide[test][j];
						m_hide[test][j] = temp;
					}
				}
			}
			
			m_Num[test] = new int[4];
			m_Num1[test] = new int[4];
			List<int> divisorArray = new List<int>();
			List<int> divisorArray1 = new List<int>();
			// Random.Range(30, 100) gives 30 to 99; integer division and multiplication by ten
			// yield 30, 40, ... 90 as the shared product.
			int num = Random.Range(30, 100) / 10 * 10;

			// Collects each divisor from 1 to 10 with its cofactor; for 60 this gives (1,60),
			// (2,30), (3,20), (4,15), (5,12), (6,10), (10,6). Every product from 30 to 90 has at
			// least four such divisors (50 has exactly 1, 2, 5, 10), so the draw below can finish.
			for (int i = 1; i <= 10; i++) {
				if (num % i == 0) {
					divisorArray.Add(i);
					divisorArray1.Add(num / divisorArray[divisorArray.Count - 1]);
				}
			}

			
			// Four distinct indices by rejection, as in the column draw above; distinct indices
			// give four distinct x values.
			int[] index = new int[4];
			for(int i = 0; i < 4; i++){
				index[i] = Random.Range(0, divisorArray.Count);
				for(int j = 0; j < i; j++){
					if(index[i] == index[j]){
						i--;
						break;
					}
				}
			}

			for(int i = 0; i < 4; i++){
				m_Num[test][i] = divisorArray[index[i]];
				m_Num1[test][i] = divisorArray1[index[i]];
			}
		}
		
		
		// The second backdrop is created outside m_parent, so NewTest leaves it in place.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject background2 = Object.Instantiate(m_BK_1);
		background2.transform.position = new Vector3(0,5.6f, 0);
	}
	
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");
		m_isDown = false;
		m_path = Instantiate(m_pathPrefab);
		m_path.transform.position = new Vector3(-8, -7.6f);
		m_path.transform.SetParent(m_parent.transform);
		
		m_inputBK = Instantiate(m_inputBKPrefab);
		m_inputBK.transform.SetParent(m_parent.transform);
		
		// The table sits left at level 0 and right at higher levels; the grid below takes the
		// opposite side.
		if(m_currentLevel == 0)
			m_inputBK.transform.position = new Vector3(-4, 0, 0);
		else
			m_inputBK.transform.position = new Vector3(4, 0, 0);
		
		// Table columns 2 to 5 carry the four pairs: cell "1_k" shows m_Num[k - 2] and cell "2_k"
		// shows m_Num1[k - 2].
		for(int i = 1; i < 5; i++){
			m_inputBK.transform.Find("1_" + (i + 1)).GetComponent<TextMesh>().text = m_Num[m_currentTest][i - 1].ToString();
			m_inputBK.transform.Find("2_" + (i + 1)).GetComponent<TextMesh>().text = m_Num1[m_currentTest][i - 1].ToString();
		}
		
		int extra = 0;
		GameObject Obj;
		if(m_currentLevel > 0){
			for(int i = 0; i < m_hide[m_currentTest].Length; i++){
				// Example: code 23 finds "2_3", which holds m_Num1[m_currentTest][1]. The cell's
				// number is hidden, and its value decides the box type.
				Obj = m_inputBK.transform.Find(m_hide[m_currentTest][i] / 10 + "_" + m_hide[m_currentTest][i] % 10).gameObject;
				
				Obj.GetComponent<MeshRenderer>().enabled = false;
				
				extra = int.Parse(Obj.GetComponent<TextMesh>().text);
				// Values below 10 get a one-digit "X" box, larger ones a two-digit "D" box. Both
				// are parented to the hidden cell, which MoveText uses when it shows the cell
				// again through transform.parent.
				if(extra < 10){
					m_inputBox.Add(Instantiate(m_inputBoxXPrefab));
					m_inputBox[m_inputBox.Count - 1].transform.localScale = new Vector3(1,1);
					m_inputBox[m_inputBox.Count - 1].name = "X";
					m_inputBox[m_inputBox.Count - 1].transform.position = Obj.transform.position;
					m_inputBox[m_inputBox.Count - 1].transform.SetParent(Obj.transform);
					// Row 1 boxes take sprites and text colour from BoxU, row 2 boxes from BoxD.
					if(m_hide[m_currentTest][i] / 10 == 1){
						m_inputBox[m_inputBox.Count - 1].GetComponent<SpriteRenderer>().sprite = m_BoxUSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("line").GetComponent<SpriteRenderer>().sprite = m_BoxUSprite.transform.Find("line").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("BK").GetComponent<SpriteRenderer>().sprite = m_BoxUSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("text").GetComponent<TextMesh>().color = m_BoxUSprite.transform.Find("text").GetComponent<TextMesh>().color;
					}
					else{
						m_inputBox[m_inputBox.Count - 1].GetComponent<SpriteRenderer>().sprite = m_BoxDSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("line").GetComponent<SpriteRenderer>().sprite = m_BoxDSprite.transform.Find("line").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("BK").GetComponent<SpriteRenderer>().sprite = m_BoxDSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("text").GetComponent<TextMesh>().color = m_BoxDSprite.transform.Find("text").GetComponent<TextMesh>().color;
					}
					// A collider and OnMouseAction make each key clickable; MouseDown writes the
					// key's name as the digit.
					for(int j = 0; j < 10; j++){
						m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find(j.ToString()).gameObject.AddComponent<BoxCollider2D>();
						m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find(j.ToString()).gameObject.AddComponent<OnMouseAction>();
					}
				}
				else{
					m_inputBox.Add(Instantiate(m_inputBoxDPrefab));
					m_inputBox[m_inputBox.Count - 1].transform.localScale = new Vector3(1,1);
					m_inputBox[m_inputBox.Count - 1].name = "D";
					m_inputBox[m_inputBox.Count - 1].transform.position = Obj.transform.position;
					m_inputBox[m_inputBox.Count - 1].transform.SetParent(Obj.transform);
					if(m_hide[m_currentTest][i] / 10 == 1){
						m_inputBox[m_inputBox.Count - 1].transform.Find("box").GetComponent<SpriteRenderer>().sprite = m_BoxUSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("line").GetComponent<SpriteRenderer>().sprite = m_BoxUSprite.transform.Find("line").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("BK").GetComponent<SpriteRenderer>().sprite = m_BoxUSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("text").GetComponent<TextMesh>().color = m_BoxUSprite.transform.Find("text").GetComponent<TextMesh>().color;
						m_inputBox[m_inputBox.Count - 1].transform.Find("box1").GetComponent<SpriteRenderer>().sprite = m_BoxUSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("BK1").GetComponent<SpriteRenderer>().sprite = m_BoxUSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("text1").GetComponent<TextMesh>().color = m_BoxUSprite.transform.Find("text").GetComponent<TextMesh>().color;
					}
					else{
						m_inputBox[m_inputBox.Count - 1].transform.Find("box").GetComponent<SpriteRenderer>().sprite = m_BoxDSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("line").GetComponent<SpriteRenderer>().sprite = m_BoxDSprite.transform.Find("line").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("BK").GetComponent<SpriteRenderer>().sprite = m_BoxDSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("text").GetComponent<TextMesh>().color = m_BoxDSprite.transform.Find("text").GetComponent<TextMesh>().color;
						m_inputBox[m_inputBox.Count - 1].transform.Find("box1").GetComponent<SpriteRenderer>().sprite = m_BoxDSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("BK1").GetComponent<SpriteRenderer>().sprite = m_BoxDSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox[m_inputBox.Count - 1].transform.Find("text1").GetComponent<TextMesh>().color = m_BoxDSprite.transform.Find("text").GetComponent<TextMesh>().color;
					}
					// On a "D" box the keypad and its index marker are mirrored vertically, and
					// the marker is turned 180 degrees.
					m_inputBox[m_inputBox.Count - 1].transform.Find("input").localPosition = new Vector3(m_inputBox[m_inputBox.Count - 1].transform.Find("input").localPosition.x, - m_inputBox[m_inputBox.Count - 1].transform.Find("input").localPosition.y);
					m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find("index").eulerAngles = new Vector3(0, 0, 180);
					m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find("index").localPosition = new Vector3(m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find("index").localPosition.x, - m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find("index").localPosition.y);
					for(int j = 0; j < 10; j++){
						m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find(j.ToString()).gameObject.AddComponent<BoxCollider2D>();
						m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find(j.ToString()).gameObject.AddComponent<OnMouseAction>();
					}
					// The extra "break" key lets a "D" box undo its first digit (see MouseDown).
					m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find("break").gameObject.AddComponent<BoxCollider2D>();
					m_inputBox[m_inputBox.Count - 1].transform.Find("input").Find("break").gameObject.AddComponent<OnMouseAction>();
				}
			}
			
			// Only the first box opens its keypad; the others stay closed until NextInputBox
			// reaches them.
			m_inputNum = 0;
			m_inputBox[m_inputNum].transform.Find("input").gameObject.SetActive(true);
			m_inputBox[m_inputNum].transform.Find("line").gameObject.SetActive(true);
			if(m_inputBox[m_inputNum].name == "D")
				m_clickNum = 2;
			else
				m_clickNum = 1;
		}
		
		m_rects = Instantiate(m_rectsPrefab);
		if(m_currentLevel == 0)
			m_rects.transform.position = new Vector3(0, -2.5f);
		else
			m_rects.transform.position = new Vector3(-6, -2.5f);
		
		
		m_rects.transform.SetParent(m_parent.transform);
		
		// Builds an 11 by 11 grid with 0.44 spacing: cell "i_(j*10)" sits i steps right and j
		// steps up from m_rects, so x runs 0 to 10 and y 0 to 100 in tens. For example, "4_10" is
		// at (+1.76, +0.44).
		for(int j = 0; j < 11; j++){
			for(int i = 0; i < 11; i++){
				if(j == 0 && i == 0){
					m_rectsArray.Add(m_rects.transform.Find("0_0").gameObject);
					// At level 0 the template cell gets OnMouseAction and its collider is shifted
					// by half a cell. The other 120 cells are cloned from it afterwards, so all of
					// them receive both and the whole grid responds to the pointer.
					if(m_currentLevel == 0){
						m_rectsArray[m_rectsArray.Count - 1].AddComponent<OnMouseAction>();
						m_rectsArray[m_rectsArray.Count - 1].GetComponent<BoxCollider2D>().offset = new Vector2(0.22f, 0.22f);
					}
					continue;
				}
				
				m_rectsArray.Add(Instantiate (m_rectsArray[0]));
				m_rectsArray[m_rectsArray.Count - 1].transform.SetParent(m_rects.transform);
				m_rectsArray[m_rectsArray.Count - 1].name = i + "_" + (j * 10);
				m_rectsArray[m_rectsArray.Count - 1].transform.position = new Vector3(m_rects.transform.position.x + 0.44f * i, m_rects.transform.position.y + j * 0.44f);
				
				// The bottom row gets x labels 1 to 10 below it, and the left column gets y labels
				// 10 to 100 beside it, all cloned from label "0".
				if(j == 0 && i > 0){
					Obj = Instantiate(m_rects.transform.Find("0").gameObject);
					Obj.name = "Rtext";
					Obj.GetComponent<TextMesh>().text = i.ToString();
					Obj.transform.SetParent(m_rects.transform);
					Obj.transform.position = new Vector3(m_rects.transform.position.x + 0.44f * i,m_rects.transform.position.y - 0.22f);
				}
				if(j > 0 && i == 0){
					Obj = Instantiate(m_rects.transform.Find("0").gameObject);
					Obj.name = "Ltext";
					Obj.GetComponent<TextMesh>().text = (j * 10).ToString();
					Obj.transform.SetParent(m_rects.transform);
					Obj.transform.position = new Vector3(m_rects.transform.position.x - 0.22f, m_rects.transform.position.y + j * 0.44f);
				}
			}
		}
		
		SetDot();

		m_currentTestIsCorrect = true;
		
		// Shrinks and moves the player sprite to the lower left, drawn above the grid.
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
		p_player.transform.position = new Vector3(-9, -4.3f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;

	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation){
			return;
		}
		
		// p_blocked is checked only after the base handler has run.
		base.MouseActions(sender, eventString);
		
		if(p_blocked){
			return;
		}
		
		// Redo fires on press; the return below then keeps status-bar objects from reaching the
		// grid and keypad handlers.
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		
		//This is the redo button too, so return here
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		
		// Tablet, level above 0: a touch highlights the pressed key, and lifting commits the last
		// pressed key, whatever object reports the release; sliding off that key first cancels it.
		if(ResourceManager.Instance.isTablet)
		{
			if(m_currentLevel > 0)
			{
				if (eventString == "down") {
					if(m_iosClickObj){
						MouseExit(m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnter(sender);
				}
				if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj){
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}
				if(eventString == "up" && m_iosClickObj){
					MouseExit(m_iosClickObj);
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
			else
			{

				// Tablet, level 0: touching the grid starts the drag and shows the confirm button.
				// The dot is placed only when the confirm button is pressed, which calls MouseDown
				// with the last touched cell.
				if(sender != p_iOSConfirmButton){
					if (eventString == "enter" || eventString == "down") {
						m_iosClickObj = sender;
						MouseEnter(sender);
						ChangeiOSConfirmButton(true);
					}
					if(eventString == "exit" && m_iosClickObj){
						MouseExit(m_iosClickObj);
					}
				}
				if(eventString == "down" && sender == p_iOSConfirmButton){
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
					ChangeiOSConfirmButton(false);
				}
			}
		}
		else
		{
			// Desktop: hover, leave and click map directly onto the three handlers.
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			if(eventString == "exit"){
				MouseExit(sender);
			}
			if (eventString == "down") {
				MouseDown(sender);
			}
			
		}
	}
	
	/// <summary>
	/// Above level 0 this lights the key's "enter" child. At level 0 it starts or resumes the drag;
	/// a dot is created only when none is pending, so leaving and re-entering the grid keeps the
	/// same dot, with its label hidden.
	/// </summary>
	private void MouseEnter(GameObject sender){
		if(m_currentLevel > 0){
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
		else{
			
			
			if(m_inputDot){
				m_isDown = true;
			}
			else{
				
				m_inputDot = Instantiate(m_dotPrefab);
				m_inputDot.transform.SetParent(m_parent.transform);
				m_inputDot.transform.Find("text").gameObject.SetActive(false);
				m_isDown = true;
			}
		}
	}
	
	/// <summary>
	/// At level 0, leaving stops the drag but keeps the pending dot where it is.
	/// </summary>
	private void MouseExit(GameObject sender){
		if(m_currentLevel > 0){
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
		else{
			if(m_inputDot){
				m_isDown = false;
			}
			
		}
	}
	
	/// <summary>
	/// "D" box trace for 1 then 5: m_clickNum goes 2 to 1, "1" goes into "text", the index marker
	/// moves under BK1, "break" shows and the keypad label becomes "個位"; then 1 to 0, "5" goes into
	/// "text1", and NextInputBox moves on. "break" raises the count back to 2, clears the first
	/// digit and restores "十位".
	/// </summary>
	private void MouseDown(GameObject sender){
		if(m_currentLevel > 0){
			if(m_inputBox[m_inputNum].name == "X"){
				m_inputBox[m_inputNum].transform.Find("text").GetComponent<TextMesh>().text = sender.name;
				NextInputBox();				
			}
			else{
				if(sender.name == "break"){
					m_clickNum++;
					m_inputBox[m_inputNum].transform.Find("text").GetComponent<TextMesh>().text = string.Empty;
					m_inputBox[m_inputNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox[m_inputNum].transform.Find("BK").position.x, m_inputBox[m_inputNum].transform.Find("input").Find("index").position.y);
				
					m_inputBox[m_inputNum].transform.Find("input").Find("break").gameObject.SetActive(false);
					m_inputBox[m_inputNum].transform.Find("input").Find("text").GetComponent<TextMesh>().text = "十位";
				}
				else{
					m_clickNum--;
					if(m_clickNum == 1){
						m_inputBox[m_inputNum].transform.Find("text").GetComponent<TextMesh>().text = sender.name;
						m_inputBox[m_inputNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox[m_inputNum].transform.Find("BK1").position.x, m_inputBox[m_inputNum].transform.Find("input").Find("index").position.y);
						m_inputBox[m_inputNum].transform.Find("input").Find("break").gameObject.SetActive(true);
						m_inputBox[m_inputNum].transform.Find("input").Find("text").GetComponent<TextMesh>().text = "个位";
					}
					if(m_clickNum == 0){
						m_inputBox[m_inputNum].transform.Find("text1").GetComponent<TextMesh>().text = sender.name;
						NextInputBox();
					}
				}
			}
		}
		else{
			// ios和電腦版不一樣
			m_isDown = false;
			
			// Input stays blocked until the dot is stored (fewer than four placed) or Judge runs
			// through to Finish and a rebuild.
			m_duringAnimation = true;
			
			// A dot within 0.15 of a target takes the target's "x,y" name and snaps onto it,
			// unless an already placed dot lies within 0.15. A dot that does not snap keeps its
			// cloned name and never matches in Judge. Targets differ by at least one x step
			// (0.44), so at most one is in range.
			for(int i = 0; i < m_dots.Count; i++){
				if(Vector3.Distance(m_inputDot.transform.position, m_dots[i].transform.position) < 0.15f){
					bool isClickDuplicate = false;
					
					for(int j = 0; j < m_DowmDot.Count; j++){
						if(Vector3.Distance(m_inputDot.transform.position, m_DowmDot[j].transform.position) < 0.15f){
							isClickDuplicate = true;
						}
					}
					
					if(!isClickDuplicate){
						m_inputDot.name = m_dots[i].name;
						m_inputDot.transform.position = m_dots[i].transform.position;
					}
					
				}
			}
			
			// The pending dot moves into m_DowmDot and is released, so the next MouseEnter creates
			// a new one.
			m_DowmDot.Add(m_inputDot);
			m_inputDot = null;

			if(m_DowmDot.Count < 4){
				m_duringAnimation = false;
			}
			else{
				// > 精確位置的判斷 + 直線動畫
				StartCoroutine(Judge());				
			}
		}
	}
	
	/// <summary>
	/// Closes the current keypad, then opens the next box and resets its digit count; after the
	/// last box the check starts.
	/// </summary>
	private void NextInputBox(){
		m_inputBox[m_inputNum].transform.Find("input").gameObject.SetActive(false);
		m_inputBox[m_inputNum].transform.Find("line").gameObject.SetActive(false);			
		if(m_inputNum < m_inputBox.Count - 1){
			m_inputNum ++;
			m_inputBox[m_inputNum].transform.Find("input").gameObject.SetActive(true);	
			m_inputBox[m_inputNum].transform.Find("line").gameObject.SetActive(true);
			if(m_inputBox[m_inputNum].name == "D")
				m_clickNum = 2;
			else
				m_clickNum = 1;
		}
		else{
			m_duringAnimation = true;
			StartCoroutine(Judge());
		}
	}
	
	protected override void NewTest()
	{
		// Judge and MoveText move Vectrosity's VectorCanvas under m_parent so it slides with the
		// scene. It is detached and reset here so that destroying m_parent does not take the
		// canvas with it.
		if(m_parent.transform.Find("VectorCanvas")){
			GameObject vectorCanvas = m_parent.transform.Find("VectorCanvas").gameObject;
			vectorCanvas.transform.SetParent(null);
			vectorCanvas.transform.position = new Vector3(0, 0);
			vectorCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		}
					
		Object.Destroy(m_parent);
		m_inputBox.Clear();
		m_rectsArray.Clear();
		m_dots.Clear();
		m_DowmDot.Clear();
		// Removes the curve segments drawn by SetLine.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		BuildSectionUI();
		
		// Input is re-enabled only after the new layout exists.
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Example: after the third correct test, progress = 3 / 7 ≈ 0.43. On failure m_currentTest
	/// stays, so a rebuild shows the same pre-generated numbers.
	/// </summary>
	private void Finish(){		
		p_player.SetActive(true);
		if(m_currentTestIsCorrect){
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
			
		}
		else{			
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	// > 直線動畫，黃點的動畫
	private void SetDot(){
		// Each target sits at cell "x_(y/10*10)", raised by (y % 10) * 0.044, one tenth of a cell
		// per unit. Example: (4,15) uses cell "4_10" and rises 5 * 0.044 = 0.22. At level 0 the
		// targets stay inactive until Judge reveals them, but their positions already serve as
		// snap points.
		if(m_currentLevel == 0){
			for(int i = 0; i < 4; i++){
				// 一開始 Instantiate  m_dotPrefab 的黃點，X、Y不是原始整數。
				m_dots.Add(Instantiate(m_dotPrefab));
				m_dots[i].name = m_Num[m_currentTest][i] + "," + m_Num1[m_currentTest][i];
				m_dots[i].transform.Find("text").GetComponent<TextMesh>().text = "(" + m_dots[i].name + ")";
			
				m_dots[i].transform.position = m_rects.transform.Find(m_Num[m_currentTest][i] + "_" + (m_Num1[m_currentTest][i] / 10 * 10)).position;
				m_dots[i].transform.position = new Vector3(m_dots[i].transform.position.x, m_dots[i].transform.position.y + (m_Num1[m_currentTest][i] % 10) * 0.044f);
							
				m_dots[i].transform.SetParent(m_parent.transform);
			
				m_dots[i].transform.Find("text").gameObject.SetActive(false);
			
				m_dots[i].SetActive(false);
			
				if(m_Num[m_currentTest][i] == 1){
					m_dots[i].transform.Find("text").localPosition = new Vector3(0, 0.3f);
				}


			}
		}
		else{
			// Above level 0 the points show at once and the curve is drawn now; a point's label
			// appears only when MoveText checks its cell.
			for(int i = 0; i < 4; i++){
				// 一開始 Instantiate  m_dotPrefab 的黃點，X、Y不是原始整數。
				m_dots.Add(Instantiate(m_dotPrefab));
				m_dots[i].name = m_Num[m_currentTest][i] + "," + m_Num1[m_currentTest][i];
				m_dots[i].transform.Find("text").GetComponent<TextMesh>().text = "(" + m_dots[i].name + ")";
			
				m_dots[i].transform.position = m_rects.transform.Find(m_Num[m_currentTest][i] + "_" + (m_Num1[m_currentTest][i] / 10 * 10)).position;
				m_dots[i].transform.position = new Vector3(m_dots[i].transform.position.x, m_dots[i].transform.position.y + (m_Num1[m_currentTest][i] % 10) * 0.044f);
							
				m_dots[i].transform.SetParent(m_parent.transform);
			
				m_dots[i].transform.Find("text").gameObject.SetActive(false);			
			
				if(m_Num[m_currentTest][i] == 1){
					m_dots[i].transform.Find("text").localPosition = new Vector3(0, 0.3f);
				}
			}
			
			SetLine();
		}
	}
	
	private void SetLine(){
		// When two dots are closer than 0.5, the label of the right-hand one switches its x offset
		// between 0 and 0.2.
		for(int i = 0; i < m_dots.Count;i++){
			for(int j = i + 1; j < m_dots.Count;j++){
				if(Vector3.Distance(m_dots[i].transform.position, m_dots[j].transform.position) < 0.5f){
					if(m_dots[i].transform.position.x > m_dots[j].transform.position.x){
						if(m_dots[i].transform.Find("text").localPosition.x == 0)
							m_dots[i].transform.Find("text").localPosition = new Vector3(0.2f, 0.3f);
						else
							m_dots[i].transform.Find("text").localPosition = new Vector3(0, 0.3f);
					}
					else{
						if(m_dots[j].transform.Find("text").localPosition.x == 0)
							m_dots[j].transform.Find("text").localPosition = new Vector3(0.2f, 0.3f);
						else
							m_dots[j].transform.Find("text").localPosition = new Vector3(0, 0.3f);
					}
				}
			}
		}
		
		// Finds the leftmost and rightmost dots, which bound the curve.
		float MaxX = 0;
		float MinX = 0;
		
		GameObject minDot = m_dots[0];
		GameObject maxDot = m_dots[0];
		for(int i = 0; i < m_dots.Count; i++){
			if(i == 0){
				MaxX = m_dots[i].transform.position.x;
				MinX = m_dots[i].transform.position.x;
				minDot = m_dots[i];
				maxDot = m_dots[i];
			}
			else{
				if(m_dots[i].transform.position.x > MaxX){
					MaxX = m_dots[i].transform.position.x;
					maxDot = m_dots[i];
				}
				if(m_dots[i].transform.position.x < MinX){
					MinX = m_dots[i].transform.position.x;
					minDot = m_dots[i];
				}
			}			
			
		}
		
		// UP is the shared product, taken from pair 0; DOWN and MaxDOWN are the x values parsed
		// from the end dots' names.
		float UP = m_Num[m_currentTest][0] * m_Num1[m_currentTest][0];
		float DOWN = float.Parse(minDot.name.Split(',')[0]);
		float MaxDOWN = float.Parse(maxDot.name.Split (',')[0]);
		float num =  UP / DOWN;

		Vector2 startvector = (Vector2)minDot.transform.position;
		// Walks x from the leftmost to the rightmost point in steps of 0.1, sets y = UP / x and
		// joins successive points. Each point is placed like a target: cell
		// "(int)x_(floor(y/10)*10)", plus x's fraction * 0.44 and (y % 10) * 0.044. Example with
		// UP = 60 at x ≈ 2.5: y ≈ 24, cell "2_20", about 0.22 right and 0.176 up.
		while(DOWN < MaxDOWN){
			DOWN += 0.1f;
			
			num = UP / DOWN;
			
			Vector2 findpoint = (Vector2)m_rects.transform.Find((int)DOWN + "_" + ((int)num / 10 * 10)).position;
			Vector2 endvector = new Vector2((float)(findpoint.x + (DOWN % 1) * 0.44f), (float)(findpoint.y + (num % 10) * 0.044f));

		drawBundleLines(startvector, endvector);
			
			startvector = endvector;
		}
	}

	/* ------------ C O R O U T I N E S  ------------ */	
	private IEnumerator Judge()
	{
		// Level 0: the curve is drawn first, then the placed dots are scored.
		if(m_currentLevel == 0){
			SetLine();
			
			// 比較每一個m_DownDot <> 1~4 個Dot				
			for(int i = 0; i < m_dots.Count; i++){
				for(int j = 0; j < m_DowmDot.Count; j++){
					if(m_DowmDot[j].name == m_dots[i].name){
						m_DowmDot.Remove(m_DowmDot[j]);
						j--;
					}
				}
			}
					

			if(m_DowmDot.Count > 0){
				m_currentTestIsCorrect = false;
			}else{
				m_currentTestIsCorrect = true;
			}
			
	
			// 中間顯示的數字2, 3/5, 

			for(int i = 2; i < 6; i++){
				GameObject MoveText1 =	Instantiate(m_inputBK.transform.Find("1_" + i).gameObject);
				MoveText1.transform.position = m_inputBK.transform.Find("1_" + i).position;
				MoveText1.transform.SetParent(m_parent.transform);
				MoveText1.GetComponent<TextMesh>().color = m_dots[i - 2].transform.Find("text").GetComponent<TextMesh>().color;

				GameObject MoveText2 =	Instantiate(m_inputBK.transform.Find("2_" + i).gameObject);
				MoveText2.transform.position = m_inputBK.transform.Find("2_" + i).position;
				MoveText2.transform.SetParent(m_parent.transform);
				MoveText2.GetComponent<TextMesh>().color = m_dots[i - 2].transform.Find("text").GetComponent<TextMesh>().color;

				iTween.MoveTo(MoveText1, iTween.Hash("x", m_dots[i - 2].transform.Find("text").position.x - 0.3f, "y", m_dots[i - 2].transform.Find("text").position.y, "easeType", "linear", "time", 1));
				iTween.MoveTo(MoveText2, iTween.Hash("x", m_dots[i - 2].transform.Find("text").position.x + 0.3f, "y", m_dots[i - 2].transform.Find("text").position.y, "easeType", "linear", "time", 1));

				yield return new WaitForSeconds(1.1f);
				
				m_dots[i - 2].SetActive(true);
				m_dots[i - 2].transform.Find("text").gameObject.SetActive(true);
				
				Destroy(MoveText1);
				Destroy(MoveText2);
				
				yield return new WaitForSeconds(.25f);
			}
			
			yield return new WaitForSeconds(.5f);
			
			// Misplaced dots turn red and drop to y = -5.1, and p_beaconMiddle moves to the
			// leftmost of them; m_DowmDot[0] exists here because the count was above zero.
			if(!m_currentTestIsCorrect){
				for(int i = 0; i < m_DowmDot.Count; i++){
					m_DowmDot[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				
				yield return new WaitForSeconds(1.0f);

				float MinX = m_DowmDot[0].transform.position.x;
				for(int i = 0; i < m_DowmDot.Count; i++){
					if(MinX > m_DowmDot[i].transform.position.x){
						MinX = m_DowmDot[i].transform.position.x;
					}
					
					iTween.MoveTo(m_DowmDot[i], iTween.Hash("y", -5.1f, "easeType", "linear", "time", 1));
				}
				
				p_beaconMiddle.transform.position = new Vector3(MinX, 0, 0);		
			}
	
			// The canvas is moved under m_parent so the curve slides up with the rest before
			// Finish.
			if(GameObject.Find("VectorCanvas")){
				GameObject.Find("VectorCanvas").transform.SetParent(m_parent.transform);
			}			
		
			
			iTween.MoveTo(m_parent, iTween.Hash("y", 2f, "easeType", "linear", "time", 1));

			yield return new WaitForSeconds(1.0f);
			
			Finish();
			
		}
		else{
			StartCoroutine(MoveText());
		}
	}
	
	/// <summary>
	/// Checks one hidden cell per run, the one at the front of m_inputBox, and restarts through
	/// continueDestroyBox until all cells are done or one is wrong.
	/// </summary>
	private IEnumerator MoveText()
	{
		// Boxes leave from the front in m_hide order, so this difference is the m_hide index of
		// m_inputBox[0]; for example, 3 codes with 2 boxes left gives 1.
		int dotIndex = m_hide[m_currentTest].Length - m_inputBox.Count;
		// Column c holds pair c - 2, so this is the point for the hidden cell, and its label is
		// revealed.
		GameObject dot = m_dots[m_hide[m_currentTest][dotIndex] % 10 - 2];
		dot.transform.Find("text").gameObject.SetActive(true);
		
		GameObject inputText = m_inputBox[0];

		GameObject moveText = Instantiate(inputText.transform.Find("text").gameObject);
		moveText.AddComponent<SetSortingOrder>().sortingOrder = 7;
		moveText.transform.SetParent(m_parent.transform);
		
		// Row 1 cells hold x and row 2 cells hold y, so the correct value is cut from the dot name
		// "x,y" and starts beside the label on the matching side.
		if(m_hide[m_currentTest][dotIndex] / 10 == 1){
			moveText.transform.position = new Vector3(dot.transform.Find("text").position.x - 0.2f, dot.transform.Find("text").position.y);
			moveText.GetComponent<TextMesh>().text = dot.name.Split(',')[0];			
		}
		else{
			moveText.transform.position = new Vector3(dot.transform.Find("text").position.x + 0.2f, dot.transform.Find("text").position.y);
			moveText.GetComponent<TextMesh>().text = dot.name.Split(',')[1];
		}
		
		moveText.GetComponent<TextMesh>().color = Color.black;
		
		// 要動畫結束來才開始歸位
		yield return new WaitForSeconds(.5f);
		
		iTween.MoveTo(moveText, iTween.Hash("x", m_inputBox[0].transform.position.x - 0.5f, "y", m_inputBox[0].transform.position.y, "easeType", "linear", "time", 1));


		yield return new WaitForSeconds(1.5f);
		
		// A "D" box's answer is its two texts joined as strings, so "1" + "5" must equal "15"; an
		// "X" box compares its single text.
		if(m_inputBox[0].name == "D"){
			if(m_inputBox[0].transform.Find("text").GetComponent<TextMesh>().text + m_inputBox[0].transform.Find("text1").GetComponent<TextMesh>().text == moveText.GetComponent<TextMesh>().text){
				m_currentTestIsCorrect = true;
			}
			else{
				m_currentTestIsCorrect = false;
				m_inputBox[0].transform.Find("text").GetComponent<TextMesh>().color = Color.red;
				m_inputBox[0].transform.Find("text1").GetComponent<TextMesh>().color = Color.red;
			}
		}
		else{
			if(m_inputBox[0].transform.Find("text").GetComponent<TextMesh>().text == moveText.GetComponent<TextMesh>().text){
				m_currentTestIsCorrect = true;
			}
			else{
				m_inputBox[0].transform.Find("text").GetComponent<TextMesh>().color = Color.red;
				m_currentTestIsCorrect = false;
			}
		}
		
		iTween.MoveTo(moveText, iTween.Hash("x", m_inputBox[0].transform.position.x, "y", m_inputBox[0].transform.position.y, "easeType", "linear", "time", .25f));
		
		yield return new WaitForSeconds(.25f);
		
		if(m_currentTestIsCorrect){
			
			// The box's parent is the hidden table cell; enabling its renderer shows the original
			// number again.
			m_inputBox[0].transform.parent.gameObject.GetComponent<MeshRenderer>().enabled =  true;
			
			Object.Destroy(moveText);
			Object.Destroy(m_inputBox[0]);
			m_inputBox.Remove(m_inputBox[0]);
			
			// Here you goto finish
			if(m_inputBox.Count < 1){
				
				if(GameObject.Find("VectorCanvas")){
					GameObject.Find("VectorCanvas").transform.SetParent(m_parent.transform);
				}
				
				iTween.MoveTo(m_parent, iTween.Hash("y", 2f, "easeType", "linear", "time", .5f));
				yield return new WaitForSeconds(1.0f);
				
				Finish();
			}
			else{
				// Further boxes remain, so the next check starts as a fresh coroutine.
				continueDestroyBox();
				// repeat line coroutine
			}
			
		}
		else{
			// Wrong answer: the box drops, the cell's number shows in black, the beacon marks the
			// box, and the test ends without checking the remaining boxes.
			iTween.MoveTo(m_inputBox[0], iTween.Hash("y", -4.95f, "easeType", "linear", "time", 1f));
			
			m_inputBox[0].transform.parent.gameObject.GetComponent<MeshRenderer>().enabled =  true;
			m_inputBox[0].transform.parent.gameObject.GetComponent<TextMesh>().color = Color.black;
			
			

			Object.Destroy(moveText);
			
			p_beaconMiddle.transform.position = new Vector3(m_inputBox[0].transform.position.x, 0, 0);
			
			if(GameObject.Find("VectorCanvas")){
				GameObject.Find("VectorCanvas").transform.SetParent(m_parent.transform);
			}
			
			iTween.MoveTo(m_parent, iTween.Hash("y", 2f, "easeType", "linear", "time", 1f));

			yield return new WaitForSeconds(1.0f);
			
			Finish();
		}
		
	}
	
	private void continueDestroyBox (){
		StartCoroutine(MoveText());
	}

	/// <summary>
	/// Draws one curve segment in the colour of the first target dot, then puts Vectrosity's
	/// VectorCanvas in world space with sorting order 3, unless its order is already 4.
	/// </summary>
	private void drawBundleLines(Vector2 t1, Vector2 t2)
	{
		linePoints[0] = new Vector2(t1.x, t1.y);
		linePoints[1] = new Vector2(t2.x, t2.y);
		
		line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
		line.SetColor(m_dots[0].GetComponent<SpriteRenderer>().color);
		line.Draw();
		ListLines.Add(line);
		
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder != 4){
			GameObject VectorCanvas = GameObject.Find("VectorCanvas");
			VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas>().sortingOrder = 3;
		}
	}
}
