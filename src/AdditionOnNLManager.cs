/*
 * Runs a number-line addition exercise. The player drags a bomb along a line of 11 labelled poles
 * and releases it. Arrows then hop from zero by each term of the sum, and the answer counts as
 * correct when the last arrow's tip lands within the bomb's half-width. Start pre-generates six
 * problems, then builds the scene for the current one according to the level. Mouse events set a
 * drag flag that Update uses to move the bomb. A release starts submitanswer, which runs Submit to
 * animate the arrows and then Examine to judge the result, ending in PassTrouble or Failing and
 * then Finish. NewTest destroys everything and rebuilds the scene from the shared per-problem
 * lists, indexed by m_currentTest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class AdditionOnNLManager : SectionManager {
	// common
		private GameObject m_arrows;
		/// <summary>
		/// The object the player drags; Update keeps its x under the mouse, and Examine compares
		/// its x with the last arrow's tip.
		/// </summary>
		private GameObject m_bomb;
		private GameObject m_pole;
		private GameObject m_ellipse;
		private GameObject m_symbol;
		private GameObject m_bj;
		private GameObject m_text;
		private GameObject m_empty;
		private GameObject m_click;
		/// <summary>
		/// Scratch value for one generated bomb x; the stored copies live in m_listbombpos.
		/// </summary>
		private float       m_bombPos;
		private float       m_polelength;
		private float       m_bomblength;
		/// <summary>
		/// m_last* hold the previous problem's digit so the next problem can reroll until it
		/// differs; all start at 0.
		/// </summary>
		private int         m_firstDigit;
		private int         m_lastFirstDigit;
		private int         m_secondDigit;
		private int         m_lastSecondDigit;
		private int         m_thirdDigit;
		private int         m_lastThirdDigit;
		/// <summary>
		/// True only while a drag is under way; Update moves the bomb only when it is set.
		/// </summary>
		private bool        enter;
		private bool        enter1;
		/// <summary>
		/// Paired start and stop points that drawBundleLines joins with straight segments, index by
		/// index.
		/// </summary>
		private List<Vector2> m_listvecStart = new List<Vector2>();
		private List<Vector2> m_listvecStop = new List<Vector2>();
		private List<GameObject> m_listarrows = new List<GameObject>();
		private List<GameObject> m_listpole = new List<GameObject>();
		private List<GameObject> m_listsymbol = new List<GameObject>();
		private List<GameObject> m_listtext = new List<GameObject>();
		private List<GameObject> m_listempty = new List<GameObject>();
		/// <summary>
		/// One bomb start x per problem, read by BuildSectionUI through m_currentTest.
		/// </summary>
		private List<float> m_listbombpos = new List<float>();
		private List<int> m_listfirst = new List<int>();
		private List<int> m_listsecond = new List<int>();
		private List<int> m_listthird = new List<int>();
		/// <summary>
		/// Filled with 10 and 100 in InitGameVariables; dividing a digit by these turns it into
		/// tenths or hundredths, so 3 becomes 0.3 or 0.03.
		/// </summary>
		private List<int> m_listrank = new List<int>();
		private float m_polepos = 1.4f;
		private GameObject  m_obj;
		private int         m_currentTest;
		/// <summary>
		/// Number of problems generated up front, and the denominator of the progress value in
		/// Finish.
		/// </summary>
		private int         m_maxTest = 6;
		private bool        m_currentTestIsCorrect;
		/// <summary>
		/// While true, MouseActions returns at once, so no input (redo included) is handled during
		/// the arrow animation.
		/// </summary>
		private bool        m_duringAnimation;
		private int         m_currentLevel;
		private GameObject  m_bjPrefabs;
		private GameObject  m_textPrefabs;
		private GameObject  m_arrowsPrefabs;
		private GameObject  m_bombPrefabs;
		private GameObject  m_polePrefabs;
		private GameObject  m_ellipsePrefabs;
		private GameObject  m_symbolPrefabs;
		private GameObject  m_emptyPrefabs;
		private GameObject  m_clickPrefabs;
			private bool                      m_drawline;
			private List<VectorLine>          ListLines  = new List<VectorLine>(); 
			private VectorLine                line;
			private bool                      draw;
			/// <summary>
			/// Two-point buffer that drawBundleLines overwrites for each segment before building a
			/// VectorLine from it.
			/// </summary>
			private Vector2[]                 linePoints = new Vector2[] {
				Vector2.zero,
				Vector2.zero
			};
			/// <summary>
			/// Spline resolution; PointAdd allocates m_segment + 1 points (101) for each arc.
			/// </summary>
			private int                       m_segment  = 100;
		    private List<VectorLine>          ListParatline = new List<VectorLine>(); 
		    private Material                  lineMaterial;
		    private Vector2 m_vecfirst;
		    private Vector2 m_vecsecond;
		    private Vector2 m_vecthird;
		    /// <summary>
		    /// Each of these holds at most one point at a time: the start, the raised control point
		    /// and the end of the arc being drawn. Examine reads m_listvecthird[0] as the final
		    /// landing point.
		    /// </summary>
		    private List<Vector2>             m_listvecfirst   = new List<Vector2>();
		    private List<Vector2>             m_listvecsecond  = new List<Vector2>();
		    private List<Vector2>             m_listvecthird   = new List<Vector2>();  
		    /// <summary>
		    /// Three-point buffer that PointAdd refills from the three lists and passes to
		    /// MakeSpline as the arc's path.
		    /// </summary>
		    private Vector2[]                 lineParatPoints = new Vector2[] { 
			    Vector2.zero, 
			    Vector2.zero,
			    Vector2.zero,
		    };
		    private Vector2[]                 lin;
		    /// <summary>
		    /// Point sets waiting to be drawn by SParat; Submit clears it before each later arc.
		    /// </summary>
		    private List<Vector2[]>           m_listarray      = new List<Vector2[]>();

		public AdditionOnNLManager() {
		}
		//初始化
		void Start() {
			// Order matters here. Prefabs must be loaded before InitAllfont edits the text prefab
			// and before BuildSectionUI clones anything. InitGameVariables must also run before
			// BuildSectionUI, which indexes m_listbombpos by m_currentTest.
			BuildCommonUI();
			LoadAssetBundle();
			InitGameVariables();
			m_currentTest = 0;
			InitAllfont();
			BuildSectionUI();
		}

		void Update() {
			// p_blocked comes from the base class; while it is set, neither the click area nor the
			// bomb is moved.
			if (!p_blocked) {
				if (m_click != null) {
					// Pins the click collider to the origin each frame.
					m_click.transform.position = Vector2.zero;
				}
				if (enter) {
					Vector3 screenPosition = Camera.main.WorldToScreenPoint (m_obj.transform.position);
					// Depth 10 is the distance from the camera used to convert the mouse into
					// world space.
					Vector3 buffer = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f);
					Vector3 temp = Camera.main.ScreenToWorldPoint (buffer);
					// Only x follows the mouse; y is forced to -1.216, the bomb's track height,
					// also used when the bomb is created.
					m_obj.transform.position = new Vector3 (temp.x, -1.216f, -1.216f);
					//Controlling the vertical and horizontal direction of the moving range
					if (temp.x > 7f) {
						m_obj.transform.position = new Vector3 (7f, m_obj.transform.position.y, -1.216f);
					}
					if (temp.x < -7f) {
						m_obj.transform.position = new Vector3 (-7f, m_obj.transform.position.y, -1.216f);
					}
					if (temp.y > 4.5f) {
						m_obj.transform.position = new Vector3 (m_obj.transform.position.x, -1.216f, -1.216f);
					}
					if (temp.y < -5.7f) {
						m_obj.transform.position = new Vector3 (m_obj.transform.position.x, -1.216f, -1.216f);
					}
					// On "enter" m_obj is set to m_bomb, so during a drag the bomb ends at the
					// clamped position.
					m_bomb.transform.position = m_obj.transform.position;
				}
			}
		}
		protected override void LoadAssetBundle() {
			// Each prefab is looked up by asset name in p_assetBundle, which the base class
			// supplies; the names must match the bundle's contents.
			m_bjPrefabs       = p_assetBundle.LoadAsset<GameObject>("BG_section5_bj");
			m_textPrefabs     = p_assetBundle.LoadAsset<GameObject>("section5_text");
			m_arrowsPrefabs   = p_assetBundle.LoadAsset<GameObject>("section5_arrows");
			m_bombPrefabs     = p_assetBundle.LoadAsset<GameObject>("section5_bomb");
			m_polePrefabs     = p_assetBundle.LoadAsset<GameObject>("section5_pole");
			m_ellipsePrefabs  = p_assetBundle.LoadAsset<GameObject>("section5_ellipse");
			m_symbolPrefabs   = p_assetBundle.LoadAsset<GameObject>("section5_symbol");
			m_emptyPrefabs    = p_assetBundle.LoadAsset<GameObject>("section5_empty");
			m_clickPrefabs    = p_assetBundle.LoadAsset<GameObject>("section5_click");
		}
		//在设置GameVariable时，先进行编辑好每一题数字的大小
		protected override void InitGameVariables() {
			// InitGameVariables is called once, from Start, so the two m_listrank values are added
			// once.
			m_currentLevel           = GameController.Instance.currentLevel;
			m_listrank.Add (10);
			m_listrank.Add (100);
			for (int i = 0; i < m_maxTest; i++) {
				// Random.Range with floats gives a bomb x between -6 and 6, inside the ±7 drag
				// range.
				m_bombPos = UnityEngine.Random.Range (-6f, 6f);
				m_listbombpos.Add (m_bombPos);
				// Integer Random.Range excludes its max, so the first two digits are 0-9 and the
				// third 1-9. Each loop rerolls while the value equals the previous problem's.
				// Because m_last* start at 0, the first problem's first and second digits can
				// never be 0.
				do {
					m_firstDigit = UnityEngine.Random.Range (0, 10);
				} while (m_lastFirstDigit == m_firstDigit);
				m_lastFirstDigit = m_firstDigit;
				m_listfirst.Add (m_firstDigit);
				do {
					m_secondDigit = UnityEngine.Random.Range (0, 10);
				} while (m_lastSecondDigit == m_secondDigit);
				m_lastSecondDigit = m_secondDigit;
				m_listsecond.Add (m_secondDigit);
				do {
					m_thirdDigit = UnityEngine.Random.Range (1, 10);
				} while (m_lastThirdDigit == m_thirdDigit);
				m_lastThirdDigit = m_thirdDigit;
				m_listthird.Add (m_thirdDigit);
			}
		}
		//Extract the elements(GameObject) which are in the given GameObject one by one and add these elements in the given list
		private void Extract(GameObject obj,List<GameObject> list) {
			// Appends only direct children, in their hierarchy order.
			for (int i = 0;i < obj.transform.childCount;i++) {
				list.Add (obj.transform.GetChild (i).gameObject);
			}
		}
		private void SOS() {
		}
		//set the m_duringAnimation as false
		private void CanClick() {
			m_duringAnimation = false;
		}
		//build the BG in the part of tasks
		protected override void BuildSectionUI() {
			// Places the base-class beacons and the player for this section.
			p_beaconLeft.transform.position = new Vector2(-12.0f, 0.0f);
			p_player.transform.position     = new Vector2(-9.0f, -20.0f);
			p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12.0f);
			m_bj                            = Instantiate(m_bjPrefabs, new Vector2(0f,0f),Quaternion.Euler(0f,0f,0f));
			// Copies the prefab's sprite onto the scene object named "Background", then hides the
			// clone so only the scene background shows it.
			GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer> ().sprite;
			//update the bg 
			m_bj.GetComponent<SpriteRenderer> ().enabled = false;
			// Objects created at (100, 100) sit off screen and serve as templates that later code
			// clones or moves into place.
			m_text                          = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.identity);
			m_arrows                        = Instantiate(m_arrowsPrefabs, new Vector2(100f,100f),Quaternion.identity);
			//bomb
			m_bomb                          = Instantiate(m_bombPrefabs, new Vector2(m_listbombpos[m_currentTest],-1.216f),Quaternion.identity);
			// Hit tolerance: half the width of the bomb's child 1 plus 0.1. Examine accepts a tip
			// within this distance of the bomb's x.
			m_bomblength                    = m_bomb.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x/2+0.1f;
			m_bomb.name                     = "bomb";
			m_pole                          = Instantiate(m_polePrefabs, new Vector2(100f,100f),Quaternion.identity);
			m_ellipse                       = Instantiate(m_ellipsePrefabs, new Vector2(100f,100f),Quaternion.identity);
			m_symbol                        = Instantiate(m_symbolPrefabs, new Vector2(100f,100f),Quaternion.identity);
			m_empty                         = Instantiate(m_emptyPrefabs, new Vector2(0f,0f),Quaternion.identity);
			m_click                         = Instantiate(m_clickPrefabs, new Vector2(0f,0f),Quaternion.identity);
			m_click.name                    = "click";
			//pole
			m_polelength                    = m_pole.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y/2;
			// Picks the pole step and the terms shown for each level. Level 0: tenths + hundredths
			// on a 0.1 scale. Level 1: whole + tenths. Level 2: whole + tenths + hundredths. Level
			// 3: whole + hundredths. Example, level 1 with digits 4 and 3: the line reads 0 to 10
			// and the problem shows 4 and 0.3. These terms must match those submitanswer passes to
			// Submit.
			switch (m_currentLevel) {
			case 0:
				Initpole(0.1f);
				InitTopic2((float)m_listsecond[m_currentTest]/(float)m_listrank[0],true,(float)m_listthird[m_currentTest]/(float)m_listrank[1]);
				break;
			case 1:
				Initpole(1f);
				InitTopic2(m_listfirst[m_currentTest],true,(float)m_listsecond[m_currentTest]/(float)m_listrank[0]);
				break;
			case 2:
				Initpole(1f);
				InitTopic3(m_listfirst[m_currentTest],(float)m_listsecond[m_currentTest]/(float)m_listrank[0],(float)m_listthird[m_currentTest]/(float)m_listrank[1]);
				break;
			case 3:
				Initpole(1f);
				InitTopic2(m_listfirst[m_currentTest],true,(float)m_listthird[m_currentTest]/(float)m_listrank[1]);
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// Builds five children under m_empty: a, the symbol, b, a second symbol, c. Each symbol
		/// shows only its child 0. Children sit at x = -4 + 1.5i (-4, -2.5, -1, 0.5, 2) at y 5.
		/// Submit reads children 0, 2 and 4 as the term texts, so this order must be kept. The
		/// second symbol is cloned after m_symbol's children are hidden, so it inherits that state.
		/// </summary>
		private void InitTopic3(float a,float b,float c) {
			GameObject text                 = GameObject.Instantiate(m_text);
			text.transform.parent           = m_empty.transform;
			text.GetComponent<TextMesh>().text          = a + string.Empty;
			m_symbol.transform.parent       = m_empty.transform;
			m_symbol.transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
			m_symbol.transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
			GameObject text1                = GameObject.Instantiate(m_text);
			text1.transform.parent          = m_empty.transform;
			text1.GetComponent<TextMesh>().text         = b + string.Empty;
			GameObject symbol               = GameObject.Instantiate(m_symbol);
			symbol.transform.parent         = m_empty.transform;
			symbol.transform.GetChild(1).GetComponent<MeshRenderer>().enabled   = false;
			symbol.transform.GetChild(2).GetComponent<MeshRenderer>().enabled   = false;
			GameObject text2                = GameObject.Instantiate(m_text);
			text2.transform.parent          = m_empty.transform;
			text2.GetComponent<TextMesh>().text         = c + string.Empty;
			for (int i = 0; i < m_empty.transform.childCount; i++) {
				m_empty.transform.GetChild(i).transform.position = new Vector2(-4f + i * 1.5f, 5f);
			}
		}
		/// <summary>
		/// Builds three children under m_empty: a, the symbol, c, at x -2, -0.5, 1. b chooses the
		/// visible symbol child: true shows child 0, false shows child 1. Every call here passes
		/// true. Submit reads children 0 and 2 as the terms.
		/// </summary>
		private void InitTopic2(float a,bool b,float c) {
			GameObject text                 = GameObject.Instantiate(m_text);
			text.transform.parent           = m_empty.transform;
			text.GetComponent<TextMesh>().text          = a + string.Empty;
			m_symbol.transform.parent       = m_empty.transform;
			if (b) {
				m_symbol.transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
				m_symbol.transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
			} else {
				m_symbol.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
				m_symbol.transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
			}
			GameObject text1                = GameObject.Instantiate(m_text);
			text1.transform.parent          = m_empty.transform;
			text1.GetComponent<TextMesh>().text         = c + string.Empty;
			for (int i = 0; i < m_empty.transform.childCount; i++) {
				m_empty.transform.GetChild(i).transform.position = new Vector2(-2f + i * 1.5f, 5f);
			}
		}
		//Initialize the zero on the pole and register the created numbers of the pole
		private void Initpole(float x) {
			// Eleven pole clones at x = -7 + 1.4i, from -7 to 7, each labelled x * i on its child
			// 1. With x = 0.1 the labels run 0 to 1 in steps of 0.1. The 1.4 spacing is the same
			// factor Submit uses to map a value to an x position.
			for (int i = 0; i < 11; i++) {
				GameObject poles                = GameObject.Instantiate(m_pole);
				m_listpole.Add(poles);
			}
			for (int i = 0; i < m_listpole.Count; i++) {
				m_listpole[i].transform.position = new Vector2(-7 + 1.4f * i, -0.758f);
				m_listpole[i].transform.GetChild (1).GetComponent<TextMesh> ().text = x * i + string.Empty;
			}
		}
		//restart all over again and set m_currentTestIsCorrect as false
		private void RedoCurrentTest() {
			// NewTest rebuilds from m_currentTest, which is left unchanged here, so the same
			// problem is shown again.
			m_currentTestIsCorrect = false;
			NewTest ();
		}
		//Give the controll of iOS for player when using iOS
		private void iOSMouseActions(GameObject sender,string eventString) {
			// Tablet path: m_obj takes the touched object unless it is the confirm button. Only
			// events on the object named "click" are handled further.
			if (sender != p_iOSConfirmButton) {
				m_obj = sender;
			}
			//set up the events for the click
			switch (sender.name) {
			case "click":
				switch (eventString) {
				case "enter":
					m_obj = m_bomb;
					enter = true;
					break;
				case "up":
					// Unlike the desktop path, a release submits only when a drag was started by
					// "enter". The collider is disabled so the answer cannot be sent twice;
					// NewTest creates a fresh click object.
					if (enter == true) {
						enter = false;
						m_duringAnimation = true;
						m_click.GetComponent<BoxCollider2D> ().enabled = false;
						StartCoroutine (submitanswer());
					}
					break;
				case "exit":
					if (sender.name == "click") {
						enter = false;
						m_obj = null;
					}
					break;
				}
				break;
			}
		}
		//set up the MouseActions
		protected override void MouseActions(GameObject sender,string eventString) {
			// The base handler runs first and may set p_blocked, which is checked after it.
			if (m_duringAnimation) {
				return;
			}
			base.MouseActions(sender,eventString);
			if (p_blocked) {
				return;
			}
			if (sender == p_redo && eventString == "down") {
				RedoCurrentTest();
				ChangeiOSConfirmButton(false);
			}
			// Clicks on status-bar children are left to the base class.
			if (sender.transform.parent == p_statusBar.transform) {
				return;
			}
			if (ResourceManager.Instance.isTablet) {
				//When using ipad, call iOSMouseActions function to limit the controlling methods of game and give the player the authority
				iOSMouseActions(sender,eventString);
			} else {
			//When not using ipad, set up the event for the respective click (we gather them by judging the name of the click)
				switch (sender.name) {
				case "click":
					switch (eventString) {
					case "enter":
						m_obj = m_bomb;
						enter = true;
						break;
					// On desktop a release submits whether or not a drag was under way. The click
					// collider is then disabled until NewTest rebuilds it.
					case "up":
						enter = false;
							m_duringAnimation = true;
							m_click.GetComponent<BoxCollider2D> ().enabled = false;
							StartCoroutine (submitanswer());
						break;
					case "exit":
						enter = false;
						break;
					}
					break;
				}
			}
		}
		private void InitAllfont() {
			// Edits the loaded text prefab itself, so every later clone of it gets this font and
			// material. This must run before BuildSectionUI clones the text.
			m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
			m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		}
		//We set up the animation here so as to play and judge these animations
		private IEnumerator submitanswer() {
			// Submit takes the first term a, the pole step b (0.1 on level 0, otherwise 1), the
			// second term c, whether to draw a third arc, and the third term d. Example, level 0
			// with digits 3 and 7: a = 0.3, b = 0.1, c = 0.07.
			yield return new WaitForSeconds (0.1f);
			if (m_currentLevel == 0) {
				StartCoroutine (	Submit ((float)m_listsecond [m_currentTest] / (float)m_listrank [0], 0.1f, (float)m_listthird [m_currentTest] / (float)m_listrank [1],false,(float)m_listthird [m_currentTest] / (float)m_listrank [1]));
			} else if (m_currentLevel == 1) {
				StartCoroutine (	Submit (m_listfirst [m_currentTest], 1f, (float)m_listsecond [m_currentTest] / (float)m_listrank [0],false,(float)m_listthird [m_currentTest] / (float)m_listrank [1]));

			} else if (m_currentLevel == 2) {
				StartCoroutine (	Submit (m_listfirst [m_currentTest], 1f, (float)m_listsecond [m_currentTest] / (float)m_listrank [0],true, (float)m_listthird [m_currentTest] / (float)m_listrank [1]));
			} else if (m_currentLevel == 3) {
				StartCoroutine (	Submit (m_listfirst [m_currentTest], 1f, (float)m_listthird [m_currentTest] / (float)m_listrank [1],false,(float)m_listthird [m_currentTest] / (float)m_listrank [1]));
			}
			//judging the numbers in the ellipse to determine if the bomb has hit the true target
			if (m_currentLevel == 2) {
				yield return new WaitForSeconds (3.4f);
				StartCoroutine (	Examine ());
			} else {
				yield return new WaitForSeconds (2.3f);
				StartCoroutine (	Examine ());
			}
		}
		//Judge the numbers on the ellipse after the arrows going over to bomb 
		private IEnumerator Examine() {
			// Miss test on the landing x. Level 1 with 4 + 0.3 gives a tip at -7 + 5.6 + 0.42 -
			// 0.01 = -0.99; the answer is correct only if the bomb's x lies within m_bomblength of
			// -0.99.
			if (m_listvecthird [0].x < m_bomb.transform.position.x - m_bomblength || m_listvecthird [0].x > m_bomb.transform.position.x + m_bomblength) {
				// On a miss, the bomb's child 1 is moved under the ellipse and child 0 flies up
				// alone. The ellipse then moves down and doubles in size; its x, -4.2 + |bombX +
				// 7| / 4, gives -2.2 for a bomb at x 1.
				m_ellipse.transform.position                                             = new Vector2(m_bomb.transform.position.x,-0.931f);
				(m_bomb.transform.GetChild(1)).gameObject.transform.parent               = m_ellipse.transform;
				//align the numbers on the 2nd and 3rd level
				m_ellipse.transform.GetChild(2).transform.position                       = new Vector2(m_ellipse.transform.GetChild(1).transform.position.x,m_ellipse.transform.GetChild(2).transform.position.y);

				if (m_currentLevel == 2) {
					iTween.MoveTo (m_bomb.transform.GetChild(0).gameObject, iTween.Hash ("y", m_bomb.transform.GetChild(0).gameObject.transform.position.y + 10f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutQuint));
					iTween.MoveTo(m_ellipse,iTween.Hash ("x", -4.2f+ Mathf.Abs(m_bomb.transform.position.x+7f)/4, "y",-5f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutExpo));
					iTween.ScaleTo (m_ellipse, iTween.Hash ("x",2f, "y", 2f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutExpo));
					yield return new WaitForSeconds(1.1f);
					// After the 1.1 s move, the middle beacon is placed at the ellipse's left
					// edge: its x minus half the width of its child 0.
					p_beaconMiddle.transform.position = new Vector2(m_ellipse.transform.position.x-m_ellipse.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2,0);
					Failing ();
				} else {
					iTween.MoveTo (m_bomb.transform.GetChild(0).gameObject, iTween.Hash ("y", m_bomb.transform.GetChild(0).gameObject.transform.position.y + 10f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutQuint));
					iTween.MoveTo(m_ellipse,iTween.Hash ("x", -4.2f+ Mathf.Abs(m_bomb.transform.position.x+7f)/4, "y",-5f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutExpo));
					iTween.ScaleTo (m_ellipse, iTween.Hash ("x",2f, "y", 2f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutExpo));
					yield return new WaitForSeconds(1.1f);
					p_beaconMiddle.transform.position = new Vector2(m_ellipse.transform.position.x-m_ellipse.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2,0);
					Failing ();
				}
			} else {
				// On a hit the ellipse goes under the bomb's child 1, so it rises with the whole
				// bomb.
				m_ellipse.transform.position                     = new Vector2(m_bomb.transform.position.x,-0.931f);
				m_ellipse.transform.parent                       = (m_bomb.transform.GetChild(1)).gameObject.transform;
				switch (m_currentLevel) {
				case 0:
					(m_ellipse.transform.GetChild(1)).GetComponent<TextMesh>().text = (float)m_listsecond[m_currentTest]/(float)m_listrank[0] + "+" + (float)m_listthird[m_currentTest]/(float)m_listrank[1] +"="+ ((float)m_listsecond[m_currentTest]/(float)m_listrank[0]+(float)m_listthird[m_currentTest]/(float)m_listrank[1]) + string.Empty;
					break;
				case 1:
					(m_ellipse.transform.GetChild(1)).GetComponent<TextMesh>().text = (float)m_listfirst[m_currentTest]+ "+" + (float)m_listsecond[m_currentTest]/(float)m_listrank[0] + "=" + (m_listfirst[m_currentTest]+(float)m_listsecond[m_currentTest]/(float)m_listrank[0]) + string.Empty;
					break;
				case 2:
					(m_ellipse.transform.GetChild(1)).GetComponent<TextMesh>().text = (float)m_listfirst[m_currentTest]+ "+" + (float)m_listsecond[m_currentTest]/(float)m_listrank[0] + "+" + (float)m_listthird[m_currentTest]/(float)m_listrank[1] +"="+ (m_listfirst[m_currentTest]+(float)m_listsecond[m_currentTest]/(float)m_listrank[0]+(float)m_listthird[m_currentTest]/(float)m_listrank[1]) + string.Empty;
					break;
				case 3:
					(m_ellipse.transform.GetChild(1)).GetComponent<TextMesh>().text = (float)m_listfirst[m_currentTest]+ "+" + (float)m_listthird[m_currentTest]/(float)m_listrank[1] +"="+ (m_listfirst[m_currentTest]+(float)m_listthird[m_currentTest]/(float)m_listrank[1]) + string.Empty;
					break;
				}
				if (m_currentLevel == 2) {
					// The bomb rises 10 units over 2 s; the 2.1 s wait lets that finish before the
					// result is recorded.
					iTween.MoveTo (m_bomb, iTween.Hash ("y", m_bomb.transform.position.y + 10f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutQuint));
					yield return new WaitForSeconds (2.1f);
					PassTrouble ();
				} else {
					iTween.MoveTo (m_bomb, iTween.Hash ("y", m_bomb.transform.position.y + 10f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutQuint));
					yield return new WaitForSeconds (2.1f);
					PassTrouble ();
				}
			}
		}
		//Build the arrows by judging the balance of numbers(esp. the decimals)
		private IEnumerator Submit(float a,float b,float c,bool bl,float d) {
			// A value sits at x = -7 + value / step * 1.4, since poles are 1.4 apart. Example: a =
			// 4, step 1 gives -1.4, drawn at -1.5 after the -0.1 offset. With a = 0 the arc has
			// zero length, and the arrowhead stays unrotated at -7.
			if (a != 0) {
				m_listvecfirst.Add (new Vector2(-7f, m_listpole [0].transform.position.y - 0.3f));
				m_listvecthird.Add (new Vector2(-7f + a / b * 1.4f - 0.1f, m_listpole [0].transform.position.y - 0.15f));
				// The control point is the arc's midpoint raised 1 unit above the poles. Later
				// arcs rise 1.5 and 3 units, so their labels do not overlap.
				m_listvecsecond.Add(new Vector2((m_listvecfirst [0].x + m_listvecthird [0].x) / 2f, m_listpole [0].transform.position.y +1f));
				GameObject item                	= GameObject.Instantiate(m_arrows);
				m_listarrows.Add(item);
				item.transform.position        	= new Vector2(-7f + a/b*1.4f-0.12f, m_listpole[0].transform.position.y-0.1f);
				// Tilts the arrowhead by the arc's slope: radians to degrees by 57.29578, negated,
				// plus 70. An arc of exactly one step uses a fixed 29.54 degrees instead.
				item.transform.rotation        	= Quaternion.Euler(0f,0f,-Mathf.Atan2(m_listvecsecond[0].y - m_listvecfirst[0].y, m_listvecthird[0].x - m_listvecsecond[0].x) * 57.29578f+70f);
				if (a / b == 1) {
					item.transform.rotation        = Quaternion.Euler(0f,0f,29.54f);
				}
			} else {
				m_listvecfirst.Add (new Vector2(-7f, m_listpole [0].transform.position.y - 0.3f));
				m_listvecthird.Add (new Vector2(-7f + a / b * 1.4f - 0f, m_listpole [0].transform.position.y - 0.15f));
				m_listvecsecond.Add(new Vector2((m_listvecfirst [0].x + m_listvecthird [0].x) / 2f, m_listpole [0].transform.position.y +1f));
				GameObject item                	= GameObject.Instantiate(m_arrows);
				m_listarrows.Add(item);
				item.transform.position        	= new Vector2(-7f + a/b*1.4f-0f, m_listpole[0].transform.position.y-0.1f);
				item.transform.rotation        	= Quaternion.Euler(0f,0f,0f);
			}
				// Clearing draw lets SParat set up the VectorCanvas once it exists.
				draw = false;
				PointAdd ();
				GameObject gameobj                = GameObject.Instantiate(m_text);
				// A clone of the first term's text starts at that term, greys the original, and
				// grows from scale 0 while moving to 1 unit above the arc's top, as a "+a" label.
				gameobj.transform.position        = m_empty.transform.GetChild(0).transform.position;
				m_empty.transform.GetChild(0).GetComponent<TextMesh> ().color = new Color32 (161, 169, 169, 255);
				m_listtext.Add(gameobj);
				gameobj.GetComponent<TextMesh>().text      = "+" + a + string.Empty;
				gameobj.GetComponent<TextMesh>().fontSize = 80;
				gameobj.transform.localScale               = new Vector2(0f,0f);
				iTween.MoveTo(gameobj,iTween.Hash("x",m_listvecsecond[0].x,"y",m_listvecsecond[0].y+1,"time",1.0f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.ScaleTo (gameobj,iTween.Hash("x",1,"y",1,"time",1.0f,"easetype",iTween.EaseType.easeInOutExpo));
			yield return new WaitForSeconds(1.1f);
			// The points are cleared so the next arc again reads index 0. It starts where the
			// first ended and ends at -7 + (a + c) / step * 1.4.
			m_listvecfirst.Clear ();
			m_listvecsecond.Clear ();
			m_listvecthird.Clear ();
			m_listarray.Clear ();
				m_listvecfirst.Add (new Vector2(-7f + a/b*1.4f - 0.0f, m_listpole [0].transform.position.y - 0.3f));
				m_listvecthird.Add (new Vector2(-7f + a / b * 1.4f + c / b * 1.4f - 0.01f, m_listpole [0].transform.position.y - 0.2f));
				m_listvecsecond.Add(new Vector2((m_listvecfirst [0].x + m_listvecthird [0].x) / 2f, m_listpole [0].transform.position.y +1.5f));
				GameObject item1               = GameObject.Instantiate(m_arrows);
				m_listarrows.Add(item1);
				item1.transform.position       = new Vector2(-7f + a/b*1.4f + c/b*1.4f-0.012f, m_listpole[0].transform.position.y-0.1f);
				item1.transform.rotation       = Quaternion.Euler(0f,0f,0f);
				draw = false;
				PointAdd ();
				GameObject gameobj1             = GameObject.Instantiate(m_text);
				// Child 2 is the second term in both layouts built by InitTopic2 and InitTopic3.
				gameobj1.transform.position     = m_empty.transform.GetChild(2).transform.position;
				m_empty.transform.GetChild(2).GetComponent<TextMesh>().color = new Color32 (161, 169, 169, 255);
				m_listtext.Add(gameobj1);
				gameobj1.GetComponent<TextMesh>().text          = "+" + c + string.Empty;
				gameobj1.GetComponent<TextMesh>().fontSize = 80;
				gameobj1.transform.localScale              = new Vector2(0f,0f);
				iTween.MoveTo(gameobj1,iTween.Hash("x",m_listvecsecond[0].x,"y",m_listvecsecond[0].y+1,"time",1.0f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.ScaleTo (gameobj1,iTween.Hash("x",1,"y",1,"time",1.0f,"easetype",iTween.EaseType.easeInOutExpo));
			// A third arc, from a + c to a + c + d, is drawn only when bl is set. It reads m_empty
			// child 4, which exists only in the five-child layout from InitTopic3.
			if (bl) {
				yield return new WaitForSeconds (1.1f);
				m_listvecfirst.Clear ();
				m_listvecsecond.Clear ();
				m_listvecthird.Clear ();
				m_listarray.Clear ();
				m_listvecfirst.Add (new Vector2(-7f + a/b*1.4f + c/b*1.4f - 0f, m_listpole [0].transform.position.y - 0.3f));
				m_listvecthird.Add (new Vector2(-7f + a / b * 1.4f + c / b * 1.4f + d / b * 1.4f - 0.001f, m_listpole [0].transform.position.y - 0.2f));
				m_listvecsecond.Add(new Vector2((m_listvecfirst [0].x + m_listvecthird [0].x) / 2f, m_listpole [0].transform.position.y +3f));
				GameObject item2           = GameObject.Instantiate(m_arrows);
				m_listarrows.Add(item2);
				item2.transform.position   = new Vector2(-7f + a/b*1.4f + c/b*1.4f + d/b*1.4f-0.012f, m_listpole[0].transform.position.y-0.1f);
				item2.transform.rotation   = Quaternion.Euler(0f,0f,0f);
				draw = false;
				PointAdd ();
				GameObject gameobj2        = GameObject.Instantiate(m_text);
				gameobj2.transform.position = m_empty.transform.GetChild(4).transform.position;
				m_empty.transform.GetChild(4).GetComponent<TextMesh>().color = new Color32 (161, 169, 169, 255);
				m_listtext.Add(gameobj2);
				gameobj2.GetComponent<TextMesh>().text      = "+" + d + string.Empty;
				gameobj2.GetComponent<TextMesh>().fontSize  = 80;
				gameobj2.transform.localScale               = new Vector2(0f,0f);
				iTween.MoveTo(gameobj2,iTween.Hash("x",m_listvecsecond[0].x,"y",m_listvecsecond[0].y+1,"time",1.0f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.ScaleTo (gameobj2,iTween.Hash("x",1,"y",1,"time",1.0f,"easetype",iTween.EaseType.easeInOutExpo));
			}
		}
		//Be sucessful and jump into the result part as well as update the status bar
		private void PassTrouble() {
			// Resets the player's pose, records success and hands over to Finish; Failing does the
			// same for a miss.
			p_player.transform.position      = new Vector2(-9f,-4.12f);
			p_player.transform.rotation      = Quaternion.Euler(0,0,0);
			m_currentTestIsCorrect           = true;
			Finish();
		}
		//Failure in this part and update the status bar as well as jump into the result part
		private void Failing() {
			p_player.transform.position      = new Vector2(-9f,-4.12f);
			p_player.transform.rotation      = Quaternion.Euler(0,0,0);
			m_currentTestIsCorrect           = false;
			Finish();
		}
		protected override void NewTest() {
			// Everything created for a problem is destroyed and every point list is emptied, so
			// BuildSectionUI starts from a clean scene. Removing VectorCanvas also removes the
			// drawn lines.
			m_listvecStart.Clear();
			m_listvecStop.Clear();
			DesstroyList(m_listarrows);
			DesstroyList(m_listpole);
			DesstroyList(m_listsymbol);
			DesstroyList(m_listtext);
			DesstroyList(m_listempty);
			m_listvecfirst.Clear();
			m_listvecsecond.Clear();
			m_listvecthird.Clear();
			m_listarray.Clear ();
			Destroy(m_arrows);
			Destroy(m_ellipse);
			Destroy(m_bomb);
			Destroy(m_pole);
			Destroy(m_symbol);
			Destroy(m_bj);
			Destroy(m_text);
			Destroy(m_empty);
			Destroy(m_click);
			m_polepos = 0;
			m_polelength = 0;
			m_bomblength = 0;
			if (GameObject.Find ("VectorCanvas") != null) {
				Destroy (GameObject.Find ("VectorCanvas"));
			}
			for (int i = 0; i < ListParatline.Count; i++) {
				VectorLine.Destroy(ListParatline);
			}
			ListParatline.Clear();
			m_drawline = false;
			m_duringAnimation = false;
			// Rebuilds for m_currentTest: the next problem after a success, since Finish advances
			// it, or the same one otherwise.
			BuildSectionUI();
			ChangeiOSConfirmButton (false);
			// Set after the rebuild, so no canvas setup runs until Submit clears it again.
			draw = true;
		}
		//Destroy all of those objects
		private void DesstroyList(List<GameObject> list) {
			// Destroys every object and then empties the list so the next round starts with no
			// stale references.
			for (int i = 0; i < list.Count; i++) {
				Destroy (list [i]);
			}
			list.Clear ();
		}
		//Update the player in the wrong case
		private void UpdatePlayerOnFailure() {
			// Delegates to the base class's failure handling for the player.
			base.UpdatePlayerOnFailure();
		}
		private void StartAnimation() {
		}
		//We update the star on the status bar and player after finishing once of that game
		private void Finish() {
			// m_currentTest is advanced before progress is computed, so the third correct answer
			// reports 3 / 6 = 0.5. A failure leaves it unchanged, and the same problem returns.
			if (m_currentTestIsCorrect) {
				m_currentTest++;
				float currentProgress = (float)m_currentTest / (float)m_maxTest;
				base.UpdatePlayerOnSuccess();
				base.UpdateStatusBarOnSuccess(currentProgress);
			} else {
				UpdatePlayerOnFailure();
				base.UpdateStatusBarOnFailure();
			}
		}
		private IEnumerator WaitOnFailure() {
			// Waits one second, then calls the base class's test-finished handling.
			yield return new WaitForSeconds(1f);
			base.OnTestFinished();
		}
		//使用vectorline连线
		private void drawBundleLines(List<Vector2> list1,List<Vector2> list2) {
			//摧毁之前的所有线
			for (int i = 0; i < ListLines.Count; i++) {  
				// The straight-line list is emptied before the new segments are added.
				VectorLine.Destroy (ListLines);
			}
			ListLines.Clear ();
			//找到相对的坐标
			for (int i = 0; i < m_listvecStart.Count; i++) {
				linePoints [0] = m_listvecStart [i];
				linePoints [1] = m_listvecStop [i];
				line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
				line.SetColor(new Color32(66,66,66,255));
				line.Draw();
				ListLines.Add(line);
			}
			// Runs once after each reset of draw: the VectorLine canvas is switched to world space
			// and drawn at sorting order 10.
			if (GameObject.Find ("VectorCanvas") && !draw) {
				draw = true;
				GameObject canvas   = GameObject.Find ("VectorCanvas");
				canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				canvas.GetComponent<Canvas> ().sortingOrder = 10;
			}
		}
		//Create a pass point as well as build a spline by those points with the function SParat
		private void PointAdd() {
				// Each of the three point lists must hold an entry. The buffer is refilled and
				// queued, and a fresh 101-point array is allocated for the spline to fill.
				lineParatPoints[0]          = m_listvecfirst[0];
				lineParatPoints[1]          = m_listvecsecond[0];
				lineParatPoints[2]          = m_listvecthird[0];
				m_listarray.Add (lineParatPoints);
				lin = new Vector2[m_segment + 1];
				lineMaterial      = p_defaultMaterial;
				SParat ();
		}
		//Create a spline by the array list with points to play the animation of arrows
		private void SParat() {
			// MakeSpline fills lin with a curve through the three points. Submit clears
			// m_listarray before each later arc, so each call draws only the newest arc. The lines
			// are kept in ListParatline.
			for (int i = 0; i < m_listarray.Count; i++) {
				line = new VectorLine ("line",lin,lineMaterial,0.04f,LineType.Continuous,Joins.Weld);
				line.SetColor (Color.white);
				line.MakeSpline (m_listarray[i]);
				line.Draw ();
				ListParatline.Add (line);
			}
			if (GameObject.Find ("VectorCanvas") && !draw) {
				draw = true;
				GameObject canvas   = GameObject.Find ("VectorCanvas");
				canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				canvas.GetComponent<Canvas> ().sortingOrder = 10;
			}

		}

}
