/*
 * Runs a fraction exercise in which the player picks how many unit fractions 1/n add up to a
 * target fraction m/n, over seven rounds. Start loads the prefabs, draws a denominator and
 * numerator for every round, then BuildSectionUI makes ten black bars L0 to L9, each cut into n
 * cells, plus a right-hand bar showing m of its n cells. Hovering a bar Lk lights bars 0 to k, and
 * a click (or the confirm button on a tablet) runs MouseDown and then the Submit coroutine, which
 * moves the pieces onto the right bar and counts the round as solved only when k+1 equals m.
 * Finish reports the result and, on success, moves m_currentTest on, while NewTest destroys every
 * object and rebuilds the scene for m_currentTest. m_duringAnimation blocks input from the moment
 * of a click until NewTest clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Complementary fraction manager.
/// 
/// Date: Sep. 10, 2013.
/// </summary>
public class ComplementaryFractionManager : SectionManager
{
	/// <summary>
	/// The bj.
	/// </summary>
	private GameObject m_bj;
	/// <summary>
	/// The light.
	/// </summary>
	private GameObject m_light;
	/// <summary>
	/// The symbol.
	/// </summary>
	private GameObject m_symbol;
	/// <summary>
	/// The longcube.
	/// </summary>
	private GameObject m_longcube;
	/// <summary>
	/// The smallcubel.
	/// </summary>
	private GameObject m_smallcubel;
	/// <summary>
	/// The grade.
	/// </summary>
	private GameObject m_grade;
	/// <summary>
	/// The add.
	/// </summary>
	private GameObject m_add;
	/// <summary>
	/// The text.
	/// </summary>
	private GameObject m_text;
	/// <summary>
	/// The object.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// The object2.
	/// </summary>
	private GameObject m_obj2;
	/// <summary>
	/// The width of the cube.
	/// </summary>
	private float m_cubewidth;
	/// <summary>
	/// The height of the cube.
	/// </summary>
	private float m_cubehight;
	/// <summary>
	/// The enter.
	/// </summary>
	private bool m_enter;
	/// <summary>
	/// The m current step, starting at zero.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Whether the current step is solved correctly.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Whether currently during animation.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// The m_current level. Starting at zero.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// The m bj prefabs.
	/// </summary>
	private GameObject m_bjPrefabs;
	/// <summary>
	/// The m light prefabs.
	/// </summary>
	private GameObject m_lightPrefabs;
	/// <summary>
	/// The m symbol prefabs.
	/// </summary>
	private GameObject m_symbolPrefabs;
	/// <summary>
	/// The m longcube prefabs.
	/// </summary>
	private GameObject m_longcubePrefabs;
	/// <summary>
	/// The m smallcubel prefabs.
	/// </summary>
	private GameObject m_smallcubelPrefabs;
	/// <summary>
	/// The m grade prefabs.
	/// </summary>
	private GameObject m_gradePrefabs;
	/// <summary>
	/// The m add prefabs.
	/// </summary>
	private GameObject m_addPrefabs;
	/// <summary>
	/// The m text prefabs.
	/// </summary>
	private GameObject m_textPrefabs;
	
	/// <summary>
	/// The m_list long cube.
	/// </summary>
	private List<GameObject> m_listLongCube = new List<GameObject>();
	/// <summary>
	/// The m_list small cube.
	/// </summary>
	private List<GameObject> m_listSmallCube = new List<GameObject>();
	/// <summary>
	/// The m_list grade.
	/// </summary>
	private List<GameObject> m_listGrade = new List<GameObject>();
	/// <summary>
	/// The m_listadd.
	/// </summary>
	private List<GameObject> m_listadd = new List<GameObject>();
	/// <summary>
	/// The m_listdenominator.
	/// </summary>
	private List<int> m_listdenominator = new List<int> ();
	/// <summary>
	/// The m_listmolecular.
	/// </summary>
	private List<int> m_listmolecular = new List<int> ();
	
	/// <summary>
	/// The m_max test.
	/// </summary>
	private int m_maxTest = 7;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// The order matters: LoadAssetBundle must fill the prefab fields before BuildSectionUI
		// clones them, and InitGameVariables must fill the round lists before BuildSectionUI reads
		// m_listdenominator[m_currentTest].
		base.BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
		// This sets the font on the loaded text prefab, not on the m_text copy just made, so it
		// shapes the copies instantiated from that prefab after this call.
		InitAllfont ();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{

	}

	/// <summary>
	/// Loads the asset bundle.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		// Each prefab is fetched by name from p_assetBundle, which must already be open when Start
		// reaches this point; BuildSectionUI clones each one into a template for the round.
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject> ("BG_section2_bj");
		m_lightPrefabs = p_assetBundle.LoadAsset<GameObject> ("section2_light");
		m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject> ("section2_symbol");
		m_longcubePrefabs = p_assetBundle.LoadAsset<GameObject> ("section2_longcube");
		m_smallcubelPrefabs = p_assetBundle.LoadAsset<GameObject> ("section2_smallcube");
		m_gradePrefabs = p_assetBundle.LoadAsset<GameObject> ("section2_grade");
		m_addPrefabs = p_assetBundle.LoadAsset<GameObject> ("section2_add");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject> ("section2_text");
	}

	/// <summary>
	/// Inits the game variables.
	/// </summary>
	protected override void InitGameVariables ()
	{
		// The level is read once here; level 0 builds no number labels, and later methods check
		// this value before touching m_listGrade.
		m_currentLevel = GameController.Instance.currentLevel;
		int denominator2 = 0;//用于判断上一次
		// All seven rounds are drawn up front and indexed by m_currentTest, so rebuilding after a
		// failure or a redo shows the same fraction again.
		for (int i = 0; i < m_maxTest; i++) {
			
			int denominator = 0; //分母
			int molecular = 0;   //分子
			
			// Random.Range with int bounds excludes the upper bound, so the denominator is 4 to
			// 10, redrawn while it equals the previous round's; denominator2 starts at 0, which no
			// draw can match, so the first round draws once.
			do {
				denominator = UnityEngine.Random.Range (4, 11);
			} while (denominator == denominator2);
			denominator2 = denominator;
			m_listdenominator.Add (denominator);
			
			// The numerator is 1 to denominator-1, e.g. denominator 6 gives 1 to 5, so the target
			// is a proper fraction of at most nine pieces and always fits within the ten bars.
			molecular = UnityEngine.Random.Range (1, denominator);
			m_listmolecular.Add (molecular);
		}
	}
	
	/// <summary>
	/// Changeborder the specified denominator.
	/// </summary>
	/// <param name="denominator">Denominator.</param>
	/// <param name="gameobj">Gameobj.</param>
	private void changeborder(int denominator, GameObject gameobj)
	{
		// Scales the cell template to one n-th of a bar: children 0 to 2 get a y scale of 10/n
		// minus a 0.05 gap, and the frame parts 2 and 3 of children 3 and 4 get the full 10/n; for
		// n = 5 that is 1.95 and 2.0.
		gameobj.transform.GetChild (0).transform.localScale = new Vector2 (1,10*1.0f/denominator-0.05f);  //修改组成小正方形白色框架大小
		gameobj.transform.GetChild (1).transform.localScale = new Vector2 (1,10*1.0f/denominator-0.05f);
		gameobj.transform.GetChild (2).transform.localScale = new Vector2 (1,10*1.0f/denominator-0.05f);
		
		gameobj.transform.GetChild (3).transform.GetChild (2).transform.localScale=new Vector2(1,10*1.0f/denominator);  //修改标准框架大小
		gameobj.transform.GetChild (3).transform.GetChild (3).transform.localScale=new Vector2(1,10*1.0f/denominator);  
		// Frame part 1 is placed directly above part 2 by adding part 2's rendered height, so it
		// follows part 2 after the stretch.
		gameobj.transform.GetChild (3).transform.GetChild (1).transform.position=new Vector2(gameobj.transform.GetChild (3).transform.GetChild (2).transform.position.x,gameobj.transform.GetChild (3).transform.GetChild (2).transform.position.y+gameobj.transform.GetChild (3).transform.GetChild (2).GetComponent<SpriteRenderer>().bounds.size.y);
		
		gameobj.transform.GetChild (4).transform.GetChild (2).transform.localScale=new Vector2(1,10*1.0f/denominator);  //修改最暗的框架大小
		gameobj.transform.GetChild (4).transform.GetChild (3).transform.localScale=new Vector2(1,10*1.0f/denominator);  
		gameobj.transform.GetChild (4).transform.GetChild (1).transform.position=new Vector2(gameobj.transform.GetChild (4).transform.GetChild (2).transform.position.x,gameobj.transform.GetChild (4).transform.GetChild (2).transform.position.y+gameobj.transform.GetChild (4).transform.GetChild (2).GetComponent<SpriteRenderer>().bounds.size.y);
		
		//防止因为原框架大小修改而导致四个白色框架不在小黑框区域中
		m_cubewidth = m_smallcubel.transform.GetChild (0).GetComponent<SpriteRenderer>().bounds.size.x/2;
		// m_cubewidth and m_cubehight hold half of child 0's rendered size after scaling;
		// InitLongCube and Submit use 2*m_cubehight as the cell height, so this method must run
		// before them.
		m_cubehight = m_smallcubel.transform.GetChild (0).GetComponent<SpriteRenderer>().bounds.size.y/2;
		// The shift works on m_smallcubel itself, which is also the object BuildSectionUI passes
		// as gameobj.
		m_smallcubel.transform.GetChild (0).transform.position = new Vector2(m_smallcubel.transform.GetChild (0).transform.position.x+m_cubewidth,m_smallcubel.transform.GetChild (0).transform.position.y+m_cubehight);
		m_smallcubel.transform.GetChild (1).transform.position = new Vector2(m_smallcubel.transform.GetChild (1).transform.position.x+m_cubewidth,m_smallcubel.transform.GetChild (1).transform.position.y+m_cubehight);
		m_smallcubel.transform.GetChild (2).transform.position = new Vector2(m_smallcubel.transform.GetChild (2).transform.position.x+m_cubewidth,m_smallcubel.transform.GetChild (2).transform.position.y+m_cubehight);
		//防止因为原框架大小修改而导致四个白色框架不在小黑框区域中
	}
	
	/// <summary>
	/// 初始化长尺条
	/// </summary>
	private void InitLongCube()
	{
		//计算各个白色框架的间距
		float d = (6.7f - m_smallcubel.transform.GetChild (0).GetComponent<SpriteRenderer>().bounds.size.y * m_listdenominator [m_currentTest])/(m_listdenominator [m_currentTest]-1);
		
		//创建m_listdenominator个白色框架
		for (int i = 0; i < m_listdenominator [m_currentTest]; i++) {
			// The gap d is set so that n cells of height h plus n-1 gaps fill exactly 6.7 units;
			// with h = 0.5 and n = 8, d = (6.7-4)/7 ≈ 0.386. Cell i sits at the template's y minus
			// 3.65 plus (h+d)*i, so the cells run from -3.65 to 3.05 relative to the bar, and
			// since n is at least 4 the divisor is never zero.
			GameObject o = Instantiate (m_smallcubel);
			// The cells are parented to the template before it is cloned, so each of the ten bar
			// clones carries its own n cells; m_listSmallCube keeps only the template's cells, for
			// teardown.
			o.transform.parent = m_longcube.transform;
			o.transform.position = new Vector2 (m_longcube.transform.position.x - m_cubewidth + 0.014f, m_longcube.transform.position.y -3.65f + (m_cubehight*2 + d) * i);
			m_listSmallCube.Add (o);
		}
		
		//创建一个黑色长尺条
		for (int i = 0; i < 10; i++) {
			// The bars stand 1.2 apart from x -6.92, so L9 is at 3.88. The single digit after "L"
			// is parsed as the bar's index by MouseEnter, MouseDown and Submit, and the leading
			// "L" is how the mouse handlers recognise a bar.
			GameObject o = Instantiate (m_longcube);
			o.name = "L" + i + "";
			m_listLongCube.Add (o);
			o.transform.position = new Vector2 (-6.92f + i * 1.2f, 0);
		}
		//设置创建的黑色长尺条的初始状态
		//将黑长尺条复制完成后接下来处理每个白色小正方体的状态，使得整个长尺条默认上面看起来只有一个白色小正方体显示
		for (int i = 0; i < m_listLongCube.Count; i++) {
			// Every cell starts with its child 0 and child 1 sprites hidden, its click collider
			// off, child 2 shown and children 3 and 4 inactive.
			for (int j = 0; j < m_listLongCube [i].transform.childCount; j++) {
				m_listLongCube [i].transform.GetChild (j).GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<SpriteRenderer>().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<BoxCollider2D>().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (2).GetComponent<SpriteRenderer>().enabled = true;
				m_listLongCube [i].transform.GetChild (j).GetChild (3).gameObject.SetActive(false);
				m_listLongCube [i].transform.GetChild (j).GetChild (4).gameObject.SetActive(false);
			}
			// Cell 0 then becomes the only clickable piece of each bar, so hover and click events
			// come from cell 0's child 1, whose grandparent is the bar itself.
			m_listLongCube [i].transform.GetChild (0).GetChild (3).gameObject.SetActive (true);
			m_listLongCube [i].transform.GetChild (0).GetChild (1).GetComponent<BoxCollider2D>().enabled = true;
			m_listLongCube [i].transform.GetChild (0).GetChild (2).GetComponent<SpriteRenderer>().enabled = false;
		}
		
		//初始化右侧要比较或相加的长尺条
		GameObject t = Instantiate (m_longcube);
		// The right bar is added last, at index 10, which is why Count-1 always refers to it
		// elsewhere; it keeps its cloned name and all its colliders are off, so it cannot be
		// picked.
		t.transform.position = new Vector2 (6.9f, 0);
		m_listLongCube.Add (t);
		//根据m_listmolecular[m_currentTest]长度显示绿色或红色的白色框架
		for (int i = 0; i < m_listmolecular[m_currentTest]; i++) {
			// The first m cells show their child 0 sprite as the target pieces; e.g. m = 3 and n =
			// 8 shows cells 0 to 2 this way and cells 3 to 7 through child 2 below.
			t.transform.GetChild (i).GetChild (1).GetComponent<BoxCollider2D>().enabled = false;
			t.transform.GetChild (i).GetChild (0).GetComponent<SpriteRenderer>().enabled = true;
			t.transform.GetChild (i).GetChild (1).GetComponent<SpriteRenderer>().enabled = false;
			t.transform.GetChild (i).GetChild (2).GetComponent<SpriteRenderer>().enabled = false;
			t.transform.GetChild (i).GetChild (3).gameObject.SetActive(false);
			t.transform.GetChild (i).GetChild (4).gameObject.SetActive(false);
		}
		//不显示灰色框架
		for (int i = m_listmolecular[m_currentTest]; i < t.transform.childCount; i++) {
			t.transform.GetChild (i).GetChild (1).GetComponent<BoxCollider2D>().enabled = false;
			t.transform.GetChild (i).GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
			t.transform.GetChild (i).GetChild (1).GetComponent<SpriteRenderer>().enabled = false;
			t.transform.GetChild (i).GetChild (2).GetComponent<SpriteRenderer>().enabled = true;
			t.transform.GetChild (i).GetChild (3).gameObject.SetActive(false);
			t.transform.GetChild (i).GetChild (4).gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 初始化符号
	/// </summary>
	/// <param name="y">要初始化符号的位置.</param>
	private void Initsymbol (float y)
	{
		// Nine signs sit midway between neighbouring bars; sign i lies right of bar i, so lighting
		// signs 0 to k-1 joins bars 0 to k. Alpha 110 of 255 draws them faded until MouseEnter or
		// MouseDown raises it.
		for (int i = 0; i < 9; i++) {
			GameObject o = Instantiate (m_add);
			o.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);//更改符号的颜色，使其半透明
			o.transform.position = new Vector2 ((m_listLongCube [i].transform.position.x + m_listLongCube [i + 1].transform.position.x) / 2, y);
			m_listadd.Add (o);
		}
		m_symbol.transform.GetChild (0).GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 110);//更改符号的颜色，使其半透明
		// m_symbol sits between L9 (Count-2) and the right bar (Count-1), so InitLongCube must
		// have filled the list first; Submit later switches its two children.
		m_symbol.transform.position = new Vector2 ((m_listLongCube [m_listLongCube.Count - 2].transform.position.x + m_listLongCube [m_listLongCube.Count - 1].transform.position.x) / 2, y);
	}
	
	/// <summary>
	/// 初始化提示数字结果
	/// </summary>
	private void InitText ()
	{
		// Eleven labels, one above each bar including the right one, each reading 1 over n.
		for (int i = 0; i < 11; i++) {
			GameObject o = Instantiate (m_grade);
			o.transform.GetChild (0).GetComponent<TextMesh> ().text = "1";
			o.transform.GetChild (1).GetComponent<TextMesh> ().text = m_listdenominator [m_currentTest] + "";
			o.transform.position = new Vector2 (m_listLongCube [i].transform.position.x, 4.73f);
			m_listGrade.Add (o);
		}
		//创建出来的数字显示结果先设置为半透明
		for (int i = 0; i < 10; i++) {
			// Only the first ten are faded here; the last label gets the numerator m so it reads
			// m/n, the target.
			m_listGrade [i].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 110);
			m_listGrade [i].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 110);
			m_listGrade [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);
		}
		//最后一个数字显示：分子＋分母
		m_listGrade [m_listGrade.Count - 1].transform.GetChild (0).GetComponent<TextMesh> ().text = m_listmolecular [m_currentTest] + "";
	}

	/// <summary>
	/// Builds the section UI.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		//控上背景条
		p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12);
		//控制角色初始位置
		p_player.transform.position=new Vector2(-9f,-4.35f);
		//实例化prefab
		m_bj = Instantiate (m_bjPrefabs, new Vector2 (100, 100), Quaternion.identity);
		//实例化background
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer> ().sprite;
		// Every template is cloned far off view at (100,100) and used only as a source for copies;
		// m_light stays there until a correct answer moves it. NewTest destroys all of them on
		// each rebuild.
		m_light = Instantiate (m_lightPrefabs, new Vector2 (100, 100), Quaternion.identity);
		m_symbol = Instantiate (m_symbolPrefabs, new Vector2 (100, 100), Quaternion.identity);
		m_longcube = Instantiate (m_longcubePrefabs, new Vector2 (100, 100), Quaternion.identity);
		m_smallcubel = Instantiate (m_smallcubelPrefabs, new Vector2 (100, 100), Quaternion.identity);
		m_grade = Instantiate (m_gradePrefabs, new Vector2 (100, 100), Quaternion.identity);
		m_add = Instantiate (m_addPrefabs, new Vector2 (100, 100), Quaternion.identity);
		// These copies must exist before the resize and bar build that follow, which read
		// m_smallcubel and m_longcube.
		m_text = Instantiate (m_textPrefabs, new Vector2 (100, 100), Quaternion.identity);
		
		//调整框架大小
		changeborder (m_listdenominator [m_currentTest], m_smallcubel);
		
		//初始化
		InitLongCube ();
		
		
		//难度大小控制不同的提示内容及交互
		if (m_currentLevel == 0) {
			//高难度为什么什么时候加起来结果一样  由于难度比较大，屏蔽提示信息
			Initsymbol (0f);
		} else {
			//低难度有显示数字结果 为什么什么时候加起来结果一样
			InitText ();
			// On a nonzero level the signs go at label height 4.73; on level 0 they sit at y 0 and
			// m_listGrade stays empty.
			Initsymbol (4.73f);
			//显示对比数字的结果
			m_listGrade [m_listGrade.Count - 1].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 110);
			// InitText fades only the first ten labels, so here the target label is faded as well.
			m_listGrade [m_listGrade.Count - 1].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 110);
			m_listGrade [m_listGrade.Count - 1].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);
		}
	}

	/// <summary>
	/// Start a new test regardless of result.+重做重新初始化
	/// </summary>
	private void RedoCurrentTest ()
	{
		// m_currentTest is left as it is, so NewTest rebuilds the same fraction.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	/// <summary>
	/// Mouses the actions。接口通过信号调用
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		
		// On a tablet, hovering a bar selects it and enables the confirm button, and pressing
		// confirm submits the selected bar.
		if (sender != p_iOSConfirmButton) {
			if (sender.transform.parent.gameObject == null) {
				return;
			}
			if (sender.transform.parent.parent.gameObject == null) {
				return;
			}
			
			// The sender is a cell's child, so its grandparent is the bar; only bars have names
			// starting with "L".
			string s = sender.transform.parent.parent.name.Substring (0, 1);//获取要比较的长尺条的的名字
			if (s == "L" && eventString == "enter") {
				ChangeiOSConfirmButton (true);
				// Before a submission m_enter is false, so the earlier highlight is cleared before
				// the new one is lit; MouseExit ignores its argument and resets every bar, even
				// when m_obj2 is still null.
				if (!m_enter) {
					MouseExit (m_obj2);
				}
				m_obj = sender.transform.parent.parent.gameObject;
				MouseEnter (m_obj);
				// m_obj2 remembers the last hovered bar; the confirm press submits this one.
				m_obj2 = m_obj;
			}
		}
		
		// Setting m_duringAnimation makes MouseActions drop all input until NewTest, and m_enter
		// keeps later exit events from undoing the chosen highlight.
		if (sender == p_iOSConfirmButton) {
			string s = m_obj2.name.Substring (0, 1);//获取要比较的长尺条的的名字
			if (s == "L" && eventString == "down") {
				ChangeiOSConfirmButton (false);
				m_duringAnimation = true;
				m_enter = true;
				MouseDown (m_obj2);
			}
		}
	}
	
	/// <summary>
	/// Mouses the actions。接口通过信号调用
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		//mousedown状态时直接返回
		if (m_duringAnimation) {
			// Returns from the click of a submission until NewTest clears the flag, which covers
			// the whole Submit animation and the result.
			return;
		}
		//交给父类处理
		base.MouseActions (sender, eventString);
		//如果父类已拦截，不再做处理
		if (p_blocked) {
			return;
		}		
		//判断接收的信息是否来自gameobject redo 已经down过一次。
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			// Redo rebuilds the round and turns the confirm button off again.
			RedoCurrentTest();
			ChangeiOSConfirmButton (false);
		}
		//如果消息来自非关卡类，跳过
		if (sender.transform.parent == p_statusBar.transform) {
			// Buttons on the status bar are left to the base class and are not bar events.
			return;
		}
		
        //在ipad状态调用
		if (ResourceManager.Instance.isTablet) {
			// Tablet input goes only through iOSMouseActions.
			iOSMouseActions (sender, eventString);
			return;
		} 
        else{
            if (sender.transform.parent.gameObject == null) {
                return;
            }
            if (sender.transform.parent.parent.gameObject == null) {
                return;
            }
			
            // Desktop path: hovering lights bars, clicking submits.
            string s = sender.transform.parent.parent.name.Substring (0, 1);//获取要比较的长尺条的的名字
            if (s == "L") {
                if (eventString == "enter") {
                    m_obj = sender.transform.parent.parent.gameObject;
                    MouseEnter (m_obj);
                    m_obj2 = m_obj;
                }
                if (eventString == "down") {
                    // m_duringAnimation blocks further input, and m_enter stops the exit event
                    // that follows a click from clearing the highlight.
                    m_duringAnimation= true;
                    m_enter = true;
                    m_obj2 = sender.transform.parent.parent.gameObject;
                    MouseDown (m_obj2);
                }
                //处理在电脑上进入某不要比较的区域后，不再点击该区域而是直接按esc／enter后，不要按钮使用mouseexit恢复为彩色状态。
                //用m_enter规避电脑用户在确认后依然会触发mouseexit
                if (eventString == "exit" && !m_enter) {
                    // Exit clears the highlight only while no bar has been submitted.
                    MouseExit (m_obj2);
                }
	        }
		}
	}
	
	/// <summary>
	/// Mouses the enter.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void MouseEnter (GameObject obj)
	{
		// The digit after "L" is the bar index k; e.g. hovering L3 lights the pieces of bars 0 to
		// 3, their labels and signs 0 to 2, showing four times 1/n.
		int length = int.Parse (obj.name.Substring (1, 1));
		for (int i = 0; i < length + 1; i++) {
			m_listLongCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
			m_listLongCube [i].transform.GetChild (0).GetChild (3).gameObject.SetActive(false);
		}
		if (m_currentLevel != 0) {
			for (int i = 0; i < length + 1; i++) {
				m_listGrade [i].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 255);
				m_listGrade [i].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 255);
				m_listGrade [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
			}
		}
		// Sign i-1 lies between bars i-1 and i, so only the signs inside the lit run are raised.
		for (int i = 1; i < length + 1; i++) {
			m_listadd [i - 1].transform.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
		}
		
		
	}
	
	/// <summary>
	/// Mouses the down.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void MouseDown (GameObject obj)
	{
		// Starts the submission: shows only the pieces being added, hides every other bar and
		// turns off all colliders, then runs Submit.
		int length = int.Parse (obj.name.Substring (1, 1));
		//要比较的方块
		for (int i = 0; i < length + 1; i++) {
			m_listLongCube [i].GetComponent<SpriteRenderer> ().enabled = false;
			// j starts at 1 so cell 0, whose child 0 is the piece that Submit moves, stays in
			// place.
			for (int j = 1; j < m_listLongCube [i].transform.childCount; j++) {
				m_listLongCube [i].transform.GetChild (j).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (3).gameObject.SetActive(false);
				m_listLongCube [i].transform.GetChild (j).GetChild (4).gameObject.SetActive(false);
			}
			m_listLongCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
		}
		//其他方块
		for (int i = length + 1; i < m_listLongCube.Count - 1; i++) {//进入方块下一个到倒数第二个
			// The loop stops at Count-2, so the right bar is left as it is.
			m_listLongCube [i].GetComponent<SpriteRenderer> ().enabled = false;
			for (int j = 0; j < m_listLongCube [i].transform.childCount; j++) {
				m_listLongCube [i].transform.GetChild (j).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (3).gameObject.SetActive(false);
				m_listLongCube [i].transform.GetChild (j).GetChild (4).gameObject.SetActive(false);
			}
		}
		// Every collider, including those on cell 0 and on the right bar, is turned off, so
		// nothing can be picked during the animation.
		for (int i = 0; i < m_listLongCube.Count; i++) {
			for (int j = 0; j < m_listLongCube [i].transform.childCount; j++) {
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		
		//难度大小控制不同的提示内容及交互
		if (m_currentLevel == 0) {
			// Level 0 moves the = symbol and all plus signs off view.
			m_symbol.transform.position = new Vector2 (100, 100);
			//高难度隐藏对比数字结果和相加的结果
			for (int i = 0; i < m_listadd.Count; i++) {
				m_listadd [i].transform.position = new Vector2 (100, 100);
			}
		} else {
			//低难度隐藏显示的提示
			for (int i = 0; i < length + 1; i++) {
				//显示对比数字的结果
				m_listGrade [i].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 255);
				m_listGrade [i].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 255);
				m_listGrade [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
			}
			for (int i = 1; i < length + 1; i++) {
				m_listadd [i - 1].transform.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
			}
			//低难度隐藏相加数字串的结果
			for (int i = length; i < m_listadd.Count; i++) {
				// Signs from index k on lie right of bar k and are moved off view, as are the
				// labels of bars k+1 to 9; the label at Count-1 stays as the target m/n.
				m_listadd [i].transform.position = new Vector2 (100, 100);
			}
			for (int i = length + 1; i < m_listGrade.Count - 1; i++) {
				m_listGrade [i].transform.position = new Vector2 (100, 100);
			}
		}
		// MouseDown returns at once; the result comes later from the coroutine.
		StartCoroutine (Submit (obj));
	}
	
	/// <summary>
	/// Mouses the exit.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void MouseExit (GameObject obj)
	{
		// Count-1 excludes the right bar; each of the ten bars goes back to showing child 3 on
		// cell 0.
		for (int i = 0; i < m_listLongCube.Count - 1; i++) {
			m_listLongCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			m_listLongCube [i].transform.GetChild (0).GetChild (3).gameObject.SetActive(true);
		}
		// On a nonzero level every label, including the target, returns to alpha 110.
		if (m_currentLevel != 0) {
			for (int i = 0; i < m_listGrade.Count; i++) {
				m_listGrade [i].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 110);
				m_listGrade [i].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 110);
				m_listGrade [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);
			}
		}
		for (int i = 0; i < m_listadd.Count; i++) {
			m_listadd [i].transform.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);
		}
		
	}
	
	/// <summary>
	/// Submit.
	/// </summary>
	/// <returns>The submit.</returns>
	/// <param name="obj">Object.</param>
	IEnumerator Submit (GameObject obj)
	{
		// The number of pieces chosen is the bar index plus one, e.g. clicking L2 chooses three.
		int length = int.Parse (obj.name.Substring (1, 1)) + 1;//要比较的方块个数
		
		yield return new WaitForSeconds (0.1f);
		// Same gap as in InitLongCube, so dropped pieces stack with the bars' cell spacing.
		float d = (6.7f - m_smallcubel.transform.GetChild (0).GetComponent<SpriteRenderer>().bounds.size.y * m_listdenominator [m_currentTest])/(m_listdenominator [m_currentTest]-1);
		
		// Three outcomes: exactly m pieces passes; fewer leaves part of the target uncovered; more
		// overshoots it.
		if (length <= m_listmolecular [m_currentTest]) {//点击的方块数小于等于相加的数量
			//要比较的方块往上移动
			for (int i = 0; i < length; i++) {
				// The pieces go in reverse order: with length 3, bar 0 goes to right cell 2, bar 1
				// to cell 1 and bar 2 to cell 0. Each 0.8 s move starts 0.1 s after the one
				// before.
				iTween.MoveTo (m_listLongCube [i].transform.GetChild (0).GetChild (0).gameObject, iTween.Hash ("x", m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (length - 1 - i).GetChild (0).transform.position.x, 
				                                                                  "y", m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (length - 1 - i).GetChild (0).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeInOutQuad));
				yield return new WaitForSeconds (0.1f);
			}
			// The last move started (length-1)*0.1 s after the first, so this wait outlasts every
			// move before the result is shown.
			yield return new WaitForSeconds (0.8f + length * 0.1f);
			
			//若点击长尺条长度与相加数字串的长度相等那么成功了。
			if (length == m_listmolecular [m_currentTest]) {
				//显示相加的结果
				m_symbol.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
				// Child 0 of the symbol is shown fully and child 1 is made invisible.
				m_symbol.transform.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 0);
				//亮起光
				m_light.transform.position = new Vector2 (m_listLongCube [m_listLongCube.Count - 1].transform.position.x, 3.98f);
				//低难度显示的
				if (m_currentLevel != 0) {
					m_listGrade [m_listGrade.Count - 1].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 255);
					m_listGrade [m_listGrade.Count - 1].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 255);
					m_listGrade [m_listGrade.Count - 1].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
				}
				// PassTrouble keeps input blocked and reports success.
				PassTrouble ();
			} else {
				//相加的方块往下移动
				for (int i = length; i < m_listmolecular [m_currentTest]; i++) {
					// Uncovered target cells hide child 0, show child 4 and drop it to -5.2 plus
					// one cell pitch per place; with m = 5 and length 2, cells 2, 3 and 4 land at
					// -5.2, -5.2+p and -5.2+2p.
					m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
					m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (4).gameObject.SetActive (true);
					iTween.MoveTo (m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (4).gameObject, iTween.Hash ("y", -5.2f + (m_cubehight * 2 + d) * (i-length), "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
				}
				yield return new WaitForSeconds (0.5f + (m_listmolecular [m_currentTest] - length) * 0.1f);
				
				//显示相加的结果
				m_symbol.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);
				//显示等号
				m_symbol.transform.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
				// The beacon is placed just left of the right bar.
				p_beaconMiddle.transform.position = new Vector2 (m_listLongCube [m_listLongCube.Count - 1].transform.position.x - 0.3f, 0);
				Failing ();
			}
		} else {
			//点击的长尺条向上
			for (int i = 0; i < m_listmolecular[m_currentTest]; i++) {
				// With more pieces than the target, the first m bars fill right cells 0 to m-1 in
				// order.
				iTween.MoveTo (m_listLongCube [i].transform.GetChild (0).GetChild (0).gameObject, iTween.Hash ("x", m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (0).transform.position.x, 
				                                                                  "y", m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (0).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeInOutQuad));
				yield return new WaitForSeconds (0.1f);
			}
			yield return new WaitForSeconds (0.8f + length * 0.1f);
			//点击的长尺条向下
			for (int i = m_listmolecular[m_currentTest]; i < length; i++) {
				// Each surplus bar, index m up to length-1, swaps its piece to child 1 and drops
				// it to -5.2; e.g. m = 3 and clicking L4 drops the pieces of bars 3 and 4.
				m_listLongCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
				iTween.MoveTo (m_listLongCube [i].transform.GetChild (0).GetChild (1).gameObject, iTween.Hash ("y", -5.2f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
			}
			yield return new WaitForSeconds (0.55f);
			//显示相加的结果
			m_symbol.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);
			//显示等号
			m_symbol.transform.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
			// The beacon marks the first surplus piece, the one on bar m.
			p_beaconMiddle.transform.position = new Vector2 (m_listLongCube [m_listmolecular [m_currentTest]].transform.GetChild (0).GetChild (0).transform.position.x - 0.3f, 0);
			Failing ();
		}
		
	}
	
	/// <summary>
	/// Pass the trouble.
	/// </summary>
	private void PassTrouble ()
	{
		// m_duringAnimation stays true, so input stays blocked until NewTest.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish ();
	}
	
	/// <summary>
	/// Failing.
	/// </summary>
	private void Failing ()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish ();
	}
	
	/// <summary>
	/// Inits the allfont.
	/// </summary>
	private void InitAllfont ()
	{
		//修改字体
		m_textPrefabs.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		// The material is taken from the same font so the text renders with that font's texture.
		m_textPrefabs.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Start a new test (or replay current test).
	/// </summary>
	protected override void NewTest ()
	{
		//获取到手动创建的对象并删除
		//创建的
		DesstroyList (m_listSmallCube);
		// Each list is destroyed and cleared, so the Count-based indexes such as Count-1 for the
		// right bar refer to the new objects after the rebuild.
		DesstroyList (m_listLongCube);
		DesstroyList (m_listGrade);
		DesstroyList (m_listadd);
		//实例化的
		Destroy (m_bj);
		Destroy (m_light);
		Destroy (m_symbol);
		Destroy (m_longcube);
		Destroy (m_smallcubel);
		Destroy (m_grade);
		Destroy (m_add);
		Destroy (m_text);
		
		// The half sizes are zeroed here and set again by the changeborder call inside
		// BuildSectionUI.
		m_duringAnimation = false;
		m_cubewidth = 0;
		m_cubehight = 0;
		
		m_enter = false;
		
		// BuildSectionUI reads m_currentTest, so a success builds the next round and a failure or
		// redo builds the same one.
		BuildSectionUI ();

		// The confirm button stays off until a bar is hovered again.
		ChangeiOSConfirmButton (false);
	}
	
	/// <summary>
	/// Desstroys the list.
	/// </summary>
	/// <param name="list">List.</param>
	private void DesstroyList (List<GameObject> list)
	{
		// Destroy is applied to each entry, and Clear then empties the list.
		for (int i = 0; i < list.Count; i++) {
			Destroy (list [i]);
		}
		list.Clear ();
	}
	
	/// <summary>
	/// Update the player on failure.
	/// </summary>
	private new void UpdatePlayerOnFailure ()
	{	
		// Hides the base method of the same name; Finish calls this one, which only forwards to
		// the base.
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Start the animation.
	/// </summary>
	private void StartAnimation ()
	{
		
	}

	/// <summary>
	/// Finish this instance.
	/// </summary>
	private void Finish ()
	{
		// On success the round counter rises before the progress is worked out, e.g. the third
		// solved round gives 3/7 ≈ 0.43.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentageCompleted = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentageCompleted);
		} else {
			// On failure m_currentTest is unchanged, so the same round is rebuilt.
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
        }
	}

	/// <summary>
	/// Waits the on failure.
	/// </summary>
	/// <returns>The on failure.</returns>
	IEnumerator WaitOnFailure ()
	{
		// Waits one second, then hands control to the base class's end-of-test step.
		yield return new WaitForSeconds (1f);
		base.OnTestFinished ();
	}
}
