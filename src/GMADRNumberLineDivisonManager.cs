/*
 * Runs a number-line exercise section with six generated tests, each a multiplication or a
 * division. The level and the parity of the test index pick the mode. Start loads prefabs, draws
 * six factor pairs and builds the scene. In multiplication mode the player picks one of 11 lights
 * over the ticks as the second factor; in division mode they pick one of nine numbered boxes as
 * the quotient. A coroutine plays the hops, checks the pick and calls Finish, which only advances
 * m_currentTest on success. NewTest destroys everything and rebuilds from the same six pairs, and
 * Update draws the converging lines the multiplication animation asks for.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class GMADRNumberLineDivisonManager : SectionManager
{
		/// <summary>
		/// Each object loaded from a prefab is placed once, often off screen at (100,100), and then
		/// used as a template for clones or moved into view; NewTest destroys every one of them.
		/// </summary>
		private GameObject m_bj, m_corrdinate, m_number, m_light, m_flashlight, m_car,m_text,m_obstracle,m_window,m_treecar,m_box;
		private GameObject m_topic, m_answer, m_empty,m_obj;
		/// <summary>
		/// Index into every per-test list below, 0 to m_maxTest - 1; only Finish changes it, and
		/// only after a correct answer, so a failed test is rebuilt with the same numbers.
		/// </summary>
		private int m_currentTest;
		/// <summary>
		/// While m_duringAnimation is true, MouseActions returns at once, so no input reaches the
		/// base class or the answer handlers until CanClick or NewTest clears it.
		/// </summary>
		private bool m_currentTestIsCorrect,m_duringAnimation;
		private int m_currentLevel;
		/// <summary>
		/// Clones made per test; DesstroyList empties each one in NewTest. m_listlight only gets
		/// entries in multiplication mode, and m_listbox only in division mode.
		/// </summary>
		private List<GameObject> m_listNumber = new List<GameObject> ();
		private List<GameObject> m_listFlashlight = new List<GameObject> ();
		private List<GameObject> m_listlight = new List<GameObject> ();
		private List<GameObject> m_listText = new List<GameObject> ();
		private List<GameObject> m_listbox = new List<GameObject> ();
		/// <summary>
		/// Start and end points of the bundle lines, paired by index, so both lists must stay the
		/// same length; RecordPositon fills them and NewTest clears them.
		/// </summary>
		private List<Vector2> m_listvecStart = new List<Vector2>();
		private List<Vector2> m_listvecStop = new List<Vector2>();
		private GameObject m_bjPrefabs, m_corrdinatePrefabs, m_numberPrefabs, m_lightPrefabs, m_flashlightPrefabs, m_carPrefabs,m_textPrefabs,m_emptyPrefabs,m_obstraclePrefabs,m_windowPrefabs,m_answerPrefabs,m_treecarPrefabs,m_boxPrefabs;
		/// <summary>
		/// Per-test numbers, all filled together in InitGameVariables so index i describes test i
		/// in every list. The dividend is the product, the divisor is the first factor and the
		/// quotient is the second factor.
		/// </summary>
		private List<int>m_listmultiplier1 = new List<int>();
		private List<int>m_listmultiplier2 = new List<int>();
		private List<int>m_listmultresult = new List<int>();
		private List<int>m_listdividend = new List<int>();
		private List<int>m_listdivisior = new List<int>();
		private List<int>m_listdivireult = new List<int>();
		/// <summary>
		/// Index, 0 to 9, of the light shown lit when a multiplication test opens.
		/// </summary>
		private List<int>m_listlightposX = new List<int>();
		/// <summary>
		/// m_maxTest sets how many tests InitGameVariables generates, and Finish uses it to turn
		/// m_currentTest into a progress fraction.
		/// </summary>
		private int m_maxTest = 6, m_firstFactor, m_secondFactor, m_product,m_d, m_numberReult;
		/// <summary>
		/// Operator glyphs for the five-part topic row: a multiplication sign, a division sign and
		/// an equals sign.
		/// </summary>
		private string m_str = "×", m_str1 = "÷", m_str2 = "=";
		/// <summary>
		/// Width of a flashlight sprite, measured in BuildSectionUI; InitInterface uses it as the
		/// gap between neighbouring ticks, so each flashlight exactly spans one step.
		/// </summary>
		private float m_flashlightlength;
		/// <summary>
		/// m_drawline makes Update redraw the lines each frame. m_enter records that the pointer
		/// left the pressed object before release, and m_click marks that a choice was submitted so
		/// exit events stop hiding its highlight.
		/// </summary>
		private bool  m_drawline,m_enter,m_click;
		/// <summary>
		/// Picks which of the car window's two child sprites is shown; BuildSectionUI sets it from
		/// ResourceManager.Instance.p_isMale every time it runs.
		/// </summary>
		public bool m_windownColor = true;
		private VectorLine line;
		private List<VectorLine> ListLines = new List<VectorLine>();
		/// <summary>
		/// One two-point buffer that drawBundleLines overwrites for every line before building it.
		/// </summary>
		Vector2[] linePoints = new Vector2[] {Vector2.zero, Vector2.zero};
		/// <summary>
		/// Set once the VectorCanvas has been switched to world space; NewTest resets it so the
		/// next test's canvas is configured again.
		/// </summary>
		private bool draw;
		
		// Use this for initialization
		void Start ()
		{
				// The order matters. LoadAssetBundle must fill the prefab fields before
				// InitAllfont edits the text prefab. InitGameVariables must fill the per-test
				// lists before BuildSectionUI indexes them with m_currentTest.
				BuildCommonUI ();
				LoadAssetBundle ();
				InitGameVariables ();
				m_currentTest = 0;
				InitAllfont ();
				BuildSectionUI ();
		}
		
		// Update is called once per frame
		void Update ()
		{
				// While the section is not blocked, lines are rebuilt every frame when m_drawline
				// is set. When it is not set, the whole VectorCanvas, and with it every drawn
				// line, is destroyed.
				if (!p_blocked) {
						if (m_drawline) {
								drawBundleLines (m_listvecStart, m_listvecStop);
						} else {
								if (GameObject.Find ("VectorCanvas") != null) {
										Destroy (GameObject.Find ("VectorCanvas"));
								}
						}
				}
		}
		
		protected override void LoadAssetBundle ()
		{
				m_bjPrefabs = p_assetBundle.LoadAsset<GameObject> ("BG_section4_bj");
				m_textPrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_text");
				m_corrdinatePrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_corrdinate");
				m_numberPrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_number");
				m_lightPrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_light");
				m_flashlightPrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_flashlight");
				m_carPrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_car");
				m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_empty");
				m_obstraclePrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_obstracle");
				m_windowPrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_window");
				m_answerPrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_answer");
				m_treecarPrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_treecar");
				m_boxPrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_box");
		}
		
		protected override void InitGameVariables ()
		{
				// Fills all per-test lists in one pass. UnityEngine.Random.Range with ints
				// excludes the upper bound, so the first factor is 1 to 9, the second is 2 to 9
				// and the light index is 0 to 9.
				m_currentLevel = GameController.Instance.currentLevel;
				for (int i = 0; i < m_maxTest; i++) {
						m_firstFactor = UnityEngine.Random.Range (1, 10);
						m_listmultiplier1.Add (m_firstFactor);
						
						m_secondFactor = UnityEngine.Random.Range (2, 10);
						m_listmultiplier2.Add (m_secondFactor);
						
						// The product doubles as the dividend. For example, factors 3 and 4 give
						// 12, so the division form of the test is 12 ÷ 3 = 4.
						m_product = m_firstFactor * m_secondFactor;
						m_listmultresult.Add (m_product);
						
						m_listdividend.Add (m_product);
						m_listdivisior.Add (m_firstFactor);
						m_listdivireult.Add (m_secondFactor);
						
						int lightIndex = UnityEngine.Random.Range (0, 10);
						m_listlightposX.Add (lightIndex);
			
				}
		}
		
		/// <summary>
		/// Appends every direct child of obj to list, in sibling order.
		/// </summary>
		void Extract (GameObject obj, List<GameObject> list)
		{
				for (int i = 0; i < obj.transform.childCount; i++) {
						list.Add (obj.transform.GetChild (i).gameObject);
				}
		}

		void SOS(){
		}
		
		/// <summary>
		/// Called by name through iTween's oncomplete when the box-carrying car finishes its entry
		/// move; it re-enables input for division tests.
		/// </summary>
		void CanClick ()
		{
				m_duringAnimation = false;
		}
		
		protected override void BuildSectionUI ()
		{
				// The window child shown follows the player setting, child 0 when the flag is true
				// and child 1 otherwise.
				m_windownColor = ResourceManager.Instance.p_isMale;
				p_beaconLeft.transform.position = new Vector2 (-12f, 0f);
				p_player.transform.position = new Vector2 (-8.6f, -10f);
				p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12f);
				
				m_bj = Instantiate (m_bjPrefabs, new Vector2 (100, 100), Quaternion.Euler (0f, 0f, 0f));
				// The background instance only lends its sprite to the scene's "Background"
				// renderer.
				GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer> ().sprite;
				
				m_corrdinate = Instantiate (m_corrdinatePrefabs, new Vector2 (0, -2.08f), Quaternion.Euler (0f, 0f, 0f));
				
				// The templates created here are placed off screen; InitInterface and the topic
				// builders clone them.
				m_number = Instantiate (m_numberPrefabs, new Vector2 (100, 100), Quaternion.Euler (0f, 0f, 0f));
				m_light = Instantiate (m_lightPrefabs, new Vector2 (100, -0.33f), Quaternion.Euler (0f, 0f, 0f));
				m_flashlight = Instantiate (m_flashlightPrefabs, new Vector2 (100, 100), Quaternion.Euler (0f, 0f, 0f));
				m_text = Instantiate (m_textPrefabs, new Vector2 (100, 100), Quaternion.Euler (0f, 0f, 0f));
				m_car = Instantiate (m_carPrefabs, new Vector2 (-10, -3.23f), Quaternion.Euler (0f, 0f, 0f));
				
				m_empty = Instantiate (m_emptyPrefabs, new Vector2 (0, 0), Quaternion.Euler (0f, 0f, 0f));
				m_obstracle = Instantiate (m_obstraclePrefabs);
				// The window starts at a fixed offset from the car and is parented to it below, so
				// it follows every car move.
				m_window = Instantiate (m_windowPrefabs, new Vector2 (m_car.transform.position.x + 0.19f, m_car.transform.position.y + 0.315f), Quaternion.Euler (0f, 0f, 0f));
				m_treecar = Instantiate (m_treecarPrefabs, new Vector2 (100, 100), Quaternion.Euler (0f, 0f, 0f));
				m_box = Instantiate (m_boxPrefabs, new Vector2 (100, 100), Quaternion.Euler (0f, 0f, 0f));
		
				m_window.transform.parent = m_car.transform;
				if (m_windownColor) {
						m_window.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
						m_window.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;					
				} else {
						m_window.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						m_window.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				}
		
				// The flashlight sprite is measured before InitInterface runs, because tick
				// spacing depends on it.
				m_flashlightlength = m_flashlight.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x;
		

				InitInterface ();
				// Since && binds tighter than ||, this reads as: level 0, or level 2 on even
				// tests, or level 3 on odd tests gives multiplication; every other case gives
				// division. The same test is repeated in InitInterface and SubmitAnswerMul, so all
				// copies must change together.
				if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1) {
						InitTopicMul ();
				} else {
						initTopicDiv ();
						m_duringAnimation = true;

						// Division mode shows the single light faded to alpha 88 and keeps input
						// locked until the box car reaches x -6.33 at speed 2 and CanClick runs.
						m_light.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 88);
						m_light.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 88);
						iTween.MoveTo (m_treecar, iTween.Hash ("x", -6.33f, "speed", 2, "easetype", iTween.EaseType.linear, "oncomplete", "CanClick", "oncompletetarget", gameObject));
				}
		}

		private void InitInterface ()
		{
				// Makes 11 ticks, labelled 0 to 10 by position, and one flashlight per tick.
				// Clickable lights are made only in multiplication mode.
				for (int i = 0; i < 11; i++) {
						GameObject item = Instantiate (m_number);
						// The names carry meaning: MouseActions dispatches on the first five
						// characters, and SubmitAnswerMul parses the digits after them. So
						// "light0" to "light10" must keep this form. The "fligh" and "numbe"
						// prefixes match no handler.
						item.name = "number" + i + string.Empty;
						m_listNumber.Add (item);
			
						GameObject flashlight = Instantiate (m_flashlight);
						flashlight.name = "fligh" + i + string.Empty;
						m_listFlashlight.Add (flashlight);
			
						if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1) {
								GameObject light = Instantiate (m_light);
								light.name = "light" + i + string.Empty;
								m_listlight.Add (light);
						}
				}
		
		
				// Tick 0 is enlarged and placed so that its right edge sits at x -7.
				m_listNumber [0].transform.GetChild (0).localScale = new Vector2 (1.5f, 1.5f);
				m_listNumber [0].transform.position = new Vector2 (-7f - m_listNumber [0].transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x, -2.274f);
				m_listNumber [0].transform.GetChild (1).GetComponent<TextMesh> ().text = 0 + string.Empty;
		
				// Each tick's x is the previous tick's x plus that tick's width plus one
				// flashlight length. Flashlight i is placed at the right edge of tick i - 1, so it
				// fills the gap up to tick i. Flashlight 0 is never positioned by this loop.
				for (int i = 1; i < m_listNumber.Count; i++) {
						if (i % 5 == 0) {
								m_listNumber [i].transform.GetChild (0).localScale = new Vector2 (1.5f, 1.5f);
				
								if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1) {
										// Every fifth tick is enlarged, and in multiplication mode
										// it is labelled with its multiple of the first factor.
										// With a first factor of 3, tick 5 reads 15 and tick 10
										// reads 30; SubmitAnswerMul later reads tick 10's label
										// back.
										m_listNumber [i].transform.GetChild (1).GetComponent<TextMesh> ().text = i * m_listmultiplier1 [m_currentTest] + string.Empty;
								}
						}
			
			
						m_listNumber [i].transform.position = new Vector2 (m_listNumber [i - 1].transform.position.x + m_flashlightlength + m_listNumber [i - 1].transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x, m_listNumber [i - 1].transform.position.y);
						m_listFlashlight [i].transform.position = new Vector2 (m_listNumber [i - 1].transform.position.x + m_listNumber [i - 1].transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x, -1.59f);
				}
		
				if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1) {
						for (int j = 0; j < m_listlight.Count; j++) {
								// Each light is centred horizontally over its tick. Only the one
								// at m_listlightposX is shown at the start.
								m_listlight [j].transform.position = new Vector2 (m_listNumber [j].transform.position.x + m_listNumber [j].transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x / 2, -0.33f);
						}
						m_listlight [m_listlightposX [m_currentTest]].GetComponent<SpriteRenderer> ().enabled = true;
						m_listlight [m_listlightposX [m_currentTest]].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
				} else {
						// In division mode the one light stands over the tick whose index equals
						// the divisor, and that tick is relabelled with the dividend. For 12 ÷ 3,
						// tick 3 reads 12, so three hops of the unknown quotient must reach it.
						// Its collider is off, so it cannot be clicked.
						m_light.transform.position = new Vector2 (m_listNumber [m_listdivisior [m_currentTest]].transform.position.x + m_listNumber [m_listdivisior [m_currentTest]].transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x / 2, -0.33f);
						m_light.GetComponent<SpriteRenderer> ().enabled = true;
						m_light.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
						m_light.GetComponent<BoxCollider2D> ().enabled = false;
						m_listNumber [m_listdivisior [m_currentTest]].transform.GetChild (1).GetComponent<TextMesh> ().text = m_listdividend [m_currentTest] + string.Empty;
				
				}
				
		}

		private void InitTopicMul ()
		{
				// Builds the topic row "a × b = c" as five text children of an empty parent. The
				// "=" and the product stay hidden until a correct answer reveals them.
				m_topic = Instantiate (m_empty);
				m_topic.name = "topic";
		
				GameObject item0 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				item0.GetComponent<TextMesh> ().text = m_listmultiplier1 [m_currentTest] + string.Empty;
				item0.transform.parent = m_topic.transform;
		
				GameObject item1 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				item1.GetComponent<TextMesh> ().text = m_str + string.Empty;
				item1.transform.parent = m_topic.transform;
		
				GameObject item2 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				item2.GetComponent<TextMesh> ().text = m_listmultiplier2 [m_currentTest] + string.Empty;
				item2.transform.parent = m_topic.transform;
		
				GameObject item3 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				item3.GetComponent<TextMesh> ().text = m_str2;
				item3.transform.parent = m_topic.transform;
				item3.GetComponent<MeshRenderer> ().enabled = false;
		
				GameObject item4 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				item4.GetComponent<TextMesh> ().text = m_listmultresult [m_currentTest] + string.Empty;
				item4.transform.parent = m_topic.transform;
				item4.GetComponent<MeshRenderer> ().enabled = false;
		
				// The children are laid out left to right at x -2, -0.5, 1, 2.5 and 4, all at y
				// 4.5. Later code reaches them by child index 2 to 4, so their order is fixed.
				for (int i = 0; i < m_topic.transform.childCount; i++) {
						m_topic.transform.GetChild (i).GetComponent<TextMesh> ().color =  Color.black;
						m_topic.transform.GetChild (i).GetComponent<TextMesh> ().fontSize = 100;
						m_topic.transform.GetChild (i).transform.position = new Vector2 (-2 + i * 1.5f, 4.5f);
				}
		
				// Target product that SubmitAnswerMul compares the chosen step count against.
				m_numberReult = m_listmultiplier1 [m_currentTest] * m_listmultiplier2 [m_currentTest];
		}
		
		private void initTopicDiv ()
		{
				m_topic = Instantiate (m_empty);
				m_topic.name = "topic";
				
				GameObject item0 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				// Same five-part layout as InitTopicMul, but reading "dividend ÷ divisor =
				// quotient".
				item0.GetComponent<TextMesh> ().text = m_listdividend [m_currentTest] + string.Empty;
				item0.transform.parent = m_topic.transform;
				
				GameObject item1 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				item1.GetComponent<TextMesh> ().text = m_str1 + string.Empty;
				item1.transform.parent = m_topic.transform;
				
				GameObject item2 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				item2.GetComponent<TextMesh> ().text = m_listdivisior [m_currentTest] + string.Empty;
				item2.transform.parent = m_topic.transform;
				
				GameObject item3 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				item3.GetComponent<TextMesh> ().text = m_str2;
				item3.transform.parent = m_topic.transform;
				item3.GetComponent<MeshRenderer> ().enabled = false;
				
				GameObject item4 = Instantiate (m_text, m_topic.transform.position, Quaternion.Euler (0f, 0f, 0f));
				item4.GetComponent<TextMesh> ().text = m_listdivireult [m_currentTest] + string.Empty;
				item4.transform.parent = m_topic.transform;
				item4.GetComponent<MeshRenderer> ().enabled = false;
				
				for (int i = 0; i < m_topic.transform.childCount; i++) {
						m_topic.transform.GetChild (i).GetComponent<TextMesh> ().color =  Color.black;
						m_topic.transform.GetChild (i).GetComponent<TextMesh> ().fontSize = 100;
						m_topic.transform.GetChild (i).transform.position = new Vector2 (-2 + i * 1.5f, 4.5f);
				}
				
				// m_numberReult is set to the dividend here; the division answer check compares
				// against m_listdivireult instead.
				m_numberReult = m_listdividend [m_currentTest];
				
				m_treecar.transform.position = new Vector2 (-8, -1.55f);
				// Makes nine answer boxes named "boxxx1" to "boxxx9" and labelled 1 to 9. The
				// six-character names are what SubmitAnswerDiv parses.
				for (int i = 0; i < 9; i++) {
						GameObject item = Instantiate (m_box);
						int m_num = i + 1;
						item.name = "boxxx" + m_num + string.Empty;
						item.transform.GetChild (2).GetComponent<TextMesh> ().text = m_num + string.Empty;
						m_listbox.Add (item);
				}
		
				for (int j = 0; j < m_listbox.Count; j++) {
						// Stacks the boxes upward from the top of the car, one box height apart
						// starting half a box up, and parents them to the car so they ride in with
						// it and shrink with it.
						m_listbox [j].transform.position = new Vector2 (m_treecar.transform.position.x, m_treecar.transform.position.y + m_treecar.GetComponent<SpriteRenderer> ().bounds.size.y / 2 + m_listbox [j].transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.y * (j + 0.5f));
						m_listbox [j].transform.parent = m_treecar.transform;
				}
		}
		
		/// <summary>
		/// Clears the result flag and rebuilds the current test with the same numbers, since
		/// m_currentTest is left unchanged.
		/// </summary>
		private void RedoCurrentTest ()
		{
				m_currentTestIsCorrect = false;
				NewTest ();
		}

		void iOSMouseActions (GameObject sender, string eventString)
		{
				// Touch handling for tablets: "down" selects and highlights, "up" submits only if
				// the pointer never left the pressed object, and "exit" cancels the selection.
				string m_name = sender.name.Substring (0, 5);
		
				if (m_name == "light") {
						if (eventString == "down") {
								m_obj = sender;
								// Each press starts with m_enter cleared, so only an exit after
								// this press can block the release.
								m_enter = false;
				
								// Every light and its first three child sprites are hidden first,
								// including the light lit at the start of the test, so only the
								// pressed one shows.
								for (int i = 0; i < m_listlight.Count; i++) {
										m_listlight [i].GetComponent<SpriteRenderer> ().enabled = false;
										m_listlight [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
										m_listlight [i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
										m_listlight [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
								}
				
								m_obj.GetComponent<SpriteRenderer> ().enabled = true;
								m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
						} else if (eventString == "up") {
								// Input is locked and every light collider is disabled before the
								// coroutine starts, so no second answer can be submitted.
								if(m_enter == false){
										m_duringAnimation = true;
										m_click = true;

										for (int i = 0; i < m_listlight.Count; i++) {
												m_listlight [i].GetComponent<BoxCollider2D> ().enabled = false;
										}
				
										StartCoroutine (SubmitAnswerMul (m_obj));
								}
						} else if (eventString == "exit" && sender == m_obj) {
								m_enter = true;
								if(!m_click){
										m_obj.GetComponent<SpriteRenderer> ().enabled = false;
										m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
								}
								m_obj = null;
						}

				} else if (m_name == "boxxx") {
						if (eventString == "down") {
								m_obj = sender;
								m_enter = false;
								// Unlike the light branch, a box press also clears m_click, so a
								// later exit can hide the highlight again.
								m_click = false;

								// Each treecar child is a box; child 1 of a box is its highlight
								// sprite.
								for (int i = 0; i < m_treecar.transform.childCount; i++) {
										m_treecar.transform.GetChild (i).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
								}
				
								m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						} else if (eventString == "up") {
								if(m_enter == false){
										m_duringAnimation = true;
										m_click = true;
										m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
										StartCoroutine (SubmitAnswerDiv (m_obj));
								}
						} else if (eventString == "exit" && sender == m_obj) {
								m_enter = true;
								if(!m_click){
										m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
								}
								m_obj = null;
						}
			
				}

		}

		protected override void MouseActions (GameObject sender, string eventString)
		{
				// Animation lock: the base handler is skipped as well, so nothing responds until
				// the lock is released.
				if (m_duringAnimation) {
						return;
				}
				base.MouseActions (sender, eventString);
				if (p_blocked) {
						return;
				}
		
				// Redo rebuilds the current test and resets the confirm button.
				if (sender == p_redo && eventString == "down") {
						RedoCurrentTest ();
						ChangeiOSConfirmButton (false);
				}

				// Clicks on status bar children stop here, after the base class has seen them.
				if (sender.transform.parent == p_statusBar.transform) {
						return;
				}

				if (ResourceManager.Instance.isTablet) {
			
						iOSMouseActions (sender, eventString);
			
				} else {
						// Mouse path: hovering highlights and a press submits at once, with no
						// release check.
						string m_name = sender.name.Substring (0, 5);
			
						if (m_name == "light") {

								// m_obj follows whichever light the event came from, so the exit
								// check below acts on the sender.
								m_obj = sender;

								if (eventString == "enter") {
					
										for (int i = 0; i < m_listlight.Count; i++) {
												m_listlight [i].GetComponent<SpriteRenderer> ().enabled = false;
												m_listlight [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
												m_listlight [i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
												m_listlight [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
										}

										m_obj.GetComponent<SpriteRenderer> ().enabled = true;
										m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
					
								}
					
								if (eventString == "down") {
										m_duringAnimation = true;
										m_click = true;
										// The lock and the disabled colliders keep a second click
										// from starting another SubmitAnswerMul.
										for (int i = 0; i < m_listlight.Count; i++) {
												m_listlight [i].GetComponent<BoxCollider2D> ().enabled = false;
										}

										StartCoroutine (SubmitAnswerMul (m_obj));

								}
					
								// After a submit, m_click keeps the chosen light lit when the
								// pointer leaves it.
								if (eventString == "exit" && !m_click) {
										m_obj.GetComponent<SpriteRenderer> ().enabled = false;
										m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
								} 
						}
			
			
			
						if (m_name == "boxxx") {
					
								m_obj = sender;
								// Hover clears m_click and moves the highlight to this box only.
								if (eventString == "enter") {
										m_click = false;
										for (int i = 0; i < m_treecar.transform.childCount; i++) {
												m_treecar.transform.GetChild (i).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
										}
										
										m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
								}
								
								if (eventString == "down") {
										m_duringAnimation = true;
										m_click = true;
										m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
										StartCoroutine (SubmitAnswerDiv (m_obj));
								}
								
								if (eventString == "exit" && !m_click) {
										m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
								} 
						}
			
				}
		}
		
		private void InitAllfont ()
		{
				// The font is set on the prefab, so every later instance of m_text uses it.
				m_textPrefabs.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
				m_textPrefabs.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		}
		
		
		
		
		private IEnumerator SubmitAnswerMul (GameObject obj)
		{
				// The step count is the number after "light". Names of length 6 hold one digit and
				// names of length 7 hold two, so "light10" gives 10.
				int m_name = 0;
				if (obj.name.Length == 6) {
						m_name = int.Parse (obj.name.Substring (5, 1));
				} else if (obj.name.Length == 7) {
						m_name = int.Parse (obj.name.Substring (5, 2));
				}
		
				// Tick 10 in multiplication mode reads 10 times the first factor, so lastnumber /
				// 10 recovers that factor exactly through integer division.
				int lastnumber = int.Parse (m_listNumber [m_listNumber.Count - 1].transform.GetChild (1).GetComponent<TextMesh> ().text);
		
				if (m_currentLevel == 0 || m_currentLevel == 2 && m_currentTest % 2 == 0 || m_currentLevel == 3 && m_currentTest % 2 == 1) {
						// Lights flashlights 1 to m_name in turn, about 0.4 s each: the body
						// first, then a flash child with a "+first factor" label, then child 1
						// replaces the flash.
						for (int i = 1; i < m_name + 1; i++) {
								m_listFlashlight [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
								yield return new WaitForSeconds (0.2f);
								m_listFlashlight [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
								m_listFlashlight [i].transform.GetChild (3).GetComponent<TextMesh> ().text = "+" + m_listmultiplier1 [m_currentTest] + string.Empty;
								yield return new WaitForSeconds (0.2f);
								m_listFlashlight [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
								m_listFlashlight [i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						}
			
						// The pause grows with the step count; for 4 steps it is 5 × 0.2 - 0.5 =
						// 0.5 s.
						yield return new WaitForSeconds ((m_name + 1) * 0.2f - 0.5f);
			
						// RecordPositon needs one more than the step count. Lines are drawn for
						// about 0.5 s before the answer appears and 0.5 s after, and then
						// m_drawline turns off.
						RecordPositon (m_name + 1);
						m_drawline = true;
			
						yield return new WaitForSeconds (0.5f);
			
						// The answer label starts just left of and below the shared end point of
						// the lines.
						m_answer = Instantiate (m_answerPrefabs, new Vector2 (m_listvecStop [0].x - 0.2f, m_listvecStop [0].y - 0.1f), Quaternion.Euler (0f, 0f, 0f));
						m_answer.name = "answer";
			
						m_answer.GetComponent<TextMesh> ().text = m_name + string.Empty;
						m_answer.GetComponent<TextMesh> ().color = new Color32 (47, 47, 47, 255);
			
						yield return new WaitForSeconds (0.5f);
			
						m_drawline = false;
			
						// The label glides to one unit below the second-factor slot in the topic,
						// then either settles into it or falls away.
						iTween.MoveTo (m_answer, iTween.Hash ("x", m_topic.transform.GetChild (2).transform.position.x, "y", m_topic.transform.GetChild (2).transform.position.y - 1, "time", 1.5f, "easetype", iTween.EaseType.linear));
								
						// Correct when the first factor times the chosen step count equals the
						// product. With factors 3 and 4, picking light4 gives 30 / 10 × 4 = 12.
						if (lastnumber / 10 * m_name == m_numberReult) {
								yield return new WaitForSeconds (1.55f);
								// Child 2 of the chosen light is shown on success, and child 1 on
								// failure below.
								obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
				
								iTween.MoveTo (m_answer, iTween.Hash ("x", m_topic.transform.GetChild (2).transform.position.x, "y", m_topic.transform.GetChild (2).transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
								
								yield return new WaitForSeconds (0.52f);
				
								// Scale zero hides the label once it covers the topic slot, and
								// the hidden "=" and product are then shown.
								m_answer.transform.localScale = new Vector2 (0f, 0f);
								m_topic.transform.GetChild (3).GetComponent<MeshRenderer> ().enabled = true;
								m_topic.transform.GetChild (4).GetComponent<MeshRenderer> ().enabled = true;
				
								// The car drives off to x 15 over 4 s; the extra 0.1 s wait lets
								// the tween finish before Finish runs.
								iTween.MoveTo (m_car, iTween.Hash ("x", 15f, "time", 4f, "easetype", iTween.EaseType.linear));
				
								yield return new WaitForSeconds (4.1f);
								
								m_currentTestIsCorrect = true;
								// The player marker moves to the right beacon on success, or back
								// to the left beacon on failure.
								p_player.transform.position = p_beaconRight.transform.position;
								Finish ();
						} else {
								// Wrong answer: the label turns dark red and drops to y -3. An
								// obstacle is placed just left of it. The car drives to x -2 and
								// back to x -10, and the test is then reported as failed.
								yield return new WaitForSeconds (1.55f);
								
								m_answer.GetComponent<TextMesh> ().color = new Color32 (143, 0, 0, 255);
								iTween.MoveTo (m_answer, iTween.Hash ("y", -3, "time", 2f, "easetype", iTween.EaseType.linear));
				
								yield return new WaitForSeconds (2.1f);
								obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
				
								m_obstracle.transform.position = new Vector2 (m_answer.transform.position.x - 0.5f, -3f);
								iTween.MoveTo (m_car, iTween.Hash ("x", -2, "time", 1.1f, "easetype", iTween.EaseType.linear));
				
								yield return new WaitForSeconds (1.1f);
				
								iTween.MoveTo (m_car, iTween.Hash ("x", -10, "time", 2f, "easetype", iTween.EaseType.linear));
				
								yield return new WaitForSeconds (2.1f);

								m_currentTestIsCorrect = false;
								p_player.transform.position = p_beaconLeft.transform.position;
								Finish ();
				
						}

				}
		
		
		}
		
		private IEnumerator SubmitAnswerDiv (GameObject obj)
		{
				// Box names are "boxxx" plus one digit, so the single-digit branch reads the
				// chosen quotient.
				int m_name = 0;
				if (obj.name.Length == 6) {
						m_name = int.Parse (obj.name.Substring (5, 1));
				} else if (obj.name.Length == 7) {
						m_name = int.Parse (obj.name.Substring (5, 2));
				}
		
				// The hidden "=" and quotient are shown in light blue before the answer label
				// appears.
				yield return new WaitForSeconds (0.5f);
				m_topic.transform.GetChild (3).GetComponent<MeshRenderer> ().enabled = true;
				m_topic.transform.GetChild (4).GetComponent<MeshRenderer> ().enabled = true;
		
				m_topic.transform.GetChild (3).GetComponent<TextMesh> ().color = new Color32 (91, 186, 233, 255);
				m_topic.transform.GetChild (4).GetComponent<TextMesh> ().color = new Color32 (91, 186, 233, 255);
		
				yield return new WaitForSeconds (0.5f);
		
				// The label for box 1 starts two units above it; every other label starts at its
				// box.
				if (m_name == 1) {
						m_answer = Instantiate (m_answerPrefabs, new Vector2 (obj.transform.position.x, obj.transform.position.y + 2), Quaternion.Euler (0f, 0f, 0f));
				} else {
						m_answer = Instantiate (m_answerPrefabs, new Vector2 (obj.transform.position.x, obj.transform.position.y), Quaternion.Euler (0f, 0f, 0f));
				}
				m_answer.name = "answer";
		
				m_answer.GetComponent<TextMesh> ().text = m_name + string.Empty;
				m_answer.GetComponent<TextMesh> ().color = new Color32 (47, 47, 47, 255);
		
				// The label grows from zero while sliding one unit right, and the car with its
				// boxes shrinks to nothing.
				m_answer.transform.localScale = new Vector2 (0f, 0f);
		
				iTween.ScaleTo (m_answer, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (m_answer, iTween.Hash ("x", obj.transform.position.x + 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo (m_treecar, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
		
				yield return new WaitForSeconds (1f);
		
				// Dividend divided by quotient gives the divisor, which is the number of hops to
				// the lit tick. For 12 ÷ 3 with a true quotient of 4, it gives 3 hops.
				int ans_num = m_listdividend [m_currentTest] / m_listdivireult [m_currentTest];
		
				// A correct box lights flashlights 1 to ans_num with "+quotient" on child 1. A
				// wrong box lights the same count on child 0, but labels the hops with the chosen
				// number.
				if (m_name == m_listdivireult [m_currentTest]) {
						for (int i = 1; i < ans_num + 1; i++) {
								m_listFlashlight [i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
								m_listFlashlight [i].transform.GetChild (3).GetComponent<TextMesh> ().text = "+" + m_listdivireult [m_currentTest] + string.Empty;
								yield return new WaitForSeconds (0.2f);			
						}
				
						// The pause adds the same 0.2 s per hop again, on top of the 0.2 s waited
						// inside the loop for each hop.
						yield return new WaitForSeconds (ans_num * 0.2f);
				
						// The label is shifted 1.5 units right and then moved under the quotient
						// slot of the topic, then onto it.
						m_answer.transform.position = new Vector2 (m_answer.transform.position.x + 1.5f, m_answer.transform.position.y);
				
						iTween.MoveTo (m_answer, iTween.Hash ("x", m_topic.transform.GetChild (4).transform.position.x, "y", m_topic.transform.GetChild (4).transform.position.y - 1, "time", 1.5f, "easetype", iTween.EaseType.linear));
						
						yield return new WaitForSeconds (1.55f);
						
						iTween.MoveTo (m_answer, iTween.Hash ("x", m_topic.transform.GetChild (4).transform.position.x, "y", m_topic.transform.GetChild (4).transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
						
						yield return new WaitForSeconds (0.52f);
						
						// The label is hidden and the topic turns black again. The faded light
						// becomes fully opaque and child 2 is shown before the car leaves.
						m_answer.transform.localScale = new Vector2 (0f, 0f);
				
						m_topic.transform.GetChild (3).GetComponent<TextMesh> ().color = Color.black;
						m_topic.transform.GetChild (4).GetComponent<TextMesh> ().color = Color.black;
						// Light children 1 and 2 are the failure and success sprites respectively.
						m_light.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_light.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
				
						iTween.MoveTo (m_car, iTween.Hash ("x", 15f, "time", 4f, "easetype", iTween.EaseType.linear));
						yield return new WaitForSeconds (4.1f);
				
						PassTrouble ();
				} else {
						for (int i = 1; i < ans_num + 1; i++) {
								m_listFlashlight [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
								m_listFlashlight [i].transform.GetChild (3).GetComponent<TextMesh> ().text = "+" + m_name + string.Empty;
								yield return new WaitForSeconds (0.2f);			
						}
				
						yield return new WaitForSeconds (ans_num * 0.2f);
				
						m_answer.transform.position = new Vector2 (m_answer.transform.position.x + 1.5f, m_answer.transform.position.y);
						iTween.MoveTo (m_answer, iTween.Hash ("x", m_topic.transform.GetChild (4).transform.position.x, "y", m_topic.transform.GetChild (4).transform.position.y - 1, "time", 1.5f, "easetype", iTween.EaseType.linear));
						
						yield return new WaitForSeconds (1.55f);
				
						// Failure: the label turns dark red and drops to y -3, and light child 1
						// appears. The obstacle is placed under the label while the car goes to x
						// 1 and back to x -10.
						m_answer.GetComponent<TextMesh> ().color = new Color32 (143, 0, 0, 255);
						iTween.MoveTo (m_answer, iTween.Hash ("y", -3, "time", 2f, "easetype", iTween.EaseType.linear));
				
						m_light.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
						m_light.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
				
						yield return new WaitForSeconds (2.1f);
				
						m_obstracle.transform.position = new Vector2 (m_answer.transform.position.x - 0.5f, -3f);
						iTween.MoveTo (m_car, iTween.Hash ("x", 1, "time", 1.5f, "easetype", iTween.EaseType.linear));
				
						yield return new WaitForSeconds (1.5f);
				
						iTween.MoveTo (m_car, iTween.Hash ("x", -10, "time", 2.5f, "easetype", iTween.EaseType.linear));
				
						yield return new WaitForSeconds (2.5f);
				
						Failing ();
				}
		}
		
		/// <summary>
		/// Success path for division; it matches the correct branch of SubmitAnswerMul.
		/// </summary>
		private void PassTrouble ()
		{
				m_currentTestIsCorrect = true;
				p_player.transform.position = p_beaconRight.transform.position;
				Finish ();
		}
		
		/// <summary>
		/// Failure path for division; the player returns to the left beacon.
		/// </summary>
		private void Failing ()
		{
				m_currentTestIsCorrect = false;
				p_player.transform.position = p_beaconLeft.transform.position;
				Finish ();
		}
		
		/// <summary>
		/// x is one more than the step count. A single step gives one line from flashlight 1's
		/// label down to below flashlight 1. Otherwise each label from 1 to x - 1 gets a line that
		/// ends at a single shared point near flashlight x / 2. For x = 4 the lines meet half a
		/// flashlight right of flashlight 2; for x = 5 they meet a full flashlight right of it.
		/// </summary>
		private void RecordPositon (int x)
		{
				if (x == 1) {
						m_listvecStart.Add (new Vector2 (m_listFlashlight [1].transform.GetChild (3).transform.position.x - m_flashlightlength / 2, m_listFlashlight [1].transform.GetChild (3).transform.position.y - 1));
						m_listvecStop.Add (new Vector2 (m_listFlashlight [1].transform.position.x, m_listFlashlight [1].transform.position.y - 2));
				} else {
						for (int i = 1; i < x; i++) {
								m_listvecStart.Add (new Vector2 (m_listFlashlight [i].transform.GetChild (3).transform.position.x, m_listFlashlight [i].transform.GetChild (3).transform.position.y - 0.8f));
								if (x % 2 == 0) {
										m_listvecStop.Add (new Vector2 (m_listFlashlight [x / 2].transform.position.x + m_flashlightlength / 2, m_listFlashlight [x / 2].transform.position.y - 2));
								} else {
										m_listvecStop.Add (new Vector2 (m_listFlashlight [x / 2].transform.position.x + m_flashlightlength, m_listFlashlight [x / 2].transform.position.y - 2));
								}

						}
				}
		}
		
		/// <summary>
		/// The point lists are cleared first, so drawBundleLines has nothing to draw for the
		/// rebuilt test.
		/// </summary>
		protected override void NewTest ()
		{
				
				m_listvecStart.Clear ();
				m_listvecStop.Clear ();
		
		
				// Every clone and every template is destroyed before BuildSectionUI recreates them
				// from the prefabs. The order matters because BuildSectionUI instantiates fresh
				// templates and clones.
				DesstroyList (m_listNumber);
				DesstroyList (m_listFlashlight);
				DesstroyList (m_listlight);
				DesstroyList (m_listText);
				DesstroyList (m_listbox);
		
				Destroy (m_bj);
				Destroy (m_corrdinate);
				Destroy (m_number);
				Destroy (m_light);
				Destroy (m_flashlight);
				Destroy (m_car);
				Destroy (m_text);
				Destroy (m_obstracle);
				Destroy (m_window);
				Destroy (m_treecar);
				Destroy (m_box);
				if (m_topic != null) {
						Destroy (m_topic);
				}
				if (m_answer != null) {
						Destroy (m_answer);
				}
				if (m_empty != null) {
						Destroy (m_empty);
				}
				// The VectorCanvas goes too, so the next drawBundleLines starts from a new canvas
				// that the draw flag has to configure.
				if (GameObject.Find ("VectorCanvas") != null) {
						Destroy (GameObject.Find ("VectorCanvas"));
				}

				m_numberReult = 0;
				m_str = "×";
				m_str1 = "÷";
				m_str2 = "=";
				m_flashlightlength = 0.0f;
				m_drawline = false;
				// BuildSectionUI reassigns this flag from the player setting straight away.
				m_windownColor = true;

				m_click = false;
				m_enter = false;
				m_duringAnimation = false;
				
				// BuildSectionUI reads the current m_currentTest, so a redo or a failure rebuilds
				// the same numbers in the same mode.
				BuildSectionUI ();

				ChangeiOSConfirmButton (false);
				draw = false;
		}
		
		/// <summary>
		/// Destroys every object in the list and then empties it, so the list can be refilled.
		/// </summary>
		private void DesstroyList (List<GameObject> list)
		{
				for (int i = 0; i < list.Count; i++) {
						Destroy (list [i]);
				}
				list.Clear ();
		}
		
		/// <summary>
		/// Forwards to the base class; Finish calls this on a wrong answer.
		/// </summary>
		private void UpdatePlayerOnFailure ()
		{
				base.UpdatePlayerOnFailure ();
		}
		
		private void StartAnimation ()
		{
		
		}
		
		/// <summary>
		/// Reports the result to the base class. A correct answer advances the test and sends
		/// progress m_currentTest / m_maxTest; after the third correct test that is 3 / 6 = 0.5. A
		/// wrong answer reports failure and leaves the test index unchanged.
		/// </summary>
		private void Finish ()
		{
				if (m_currentTestIsCorrect) {
						m_currentTest++;
			
						float statusBarProgress = (float)m_currentTest / (float)m_maxTest;
			
						base.UpdatePlayerOnSuccess ();
						base.UpdateStatusBarOnSuccess (statusBarProgress);
			
				} else {
						UpdatePlayerOnFailure ();
						base.UpdateStatusBarOnFailure ();
			
				}
		
		}
		
		/// <summary>
		/// Waits one second and then tells the base class the test is finished.
		/// </summary>
		private IEnumerator WaitOnFailure ()
		{
				yield return new WaitForSeconds (1f);
				base.OnTestFinished ();
		}


		/// <summary>
		/// Rebuilds one VectorLine per start and stop pair from the point lists, after destroying
		/// and forgetting the lines from the previous call. Update calls it every frame while
		/// m_drawline is set.
		/// </summary>
		void drawBundleLines(List<Vector2> list1, List<Vector2> list2){
		
				for(int i = 0;i<ListLines.Count;i++){
						VectorLine.Destroy(ListLines);
				}
				ListLines.Clear();
		
				for (int i = 0; i < m_listvecStart.Count; i++) {
						// The shared buffer is overwritten with the pair for this line just before
						// the line is built.
						linePoints[0] = m_listvecStart[i];
						linePoints[1] = m_listvecStop[i];
				
				
						// Each line is 0.05 wide, uses the base class's default material and is
						// drawn dark grey.
						line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
				
						line.SetColor ((Color)new Color32 (66, 66, 66, 255));
				
						line.Draw();
						ListLines.Add(line);
				}

				// The first time a VectorCanvas is found, it is switched to world space with
				// sorting order 10 so the lines sit among the scene sprites; the draw flag stops
				// this from repeating.
				if (GameObject.Find("VectorCanvas") && !draw) {
						draw = true;
						GameObject Go = GameObject.Find ("VectorCanvas");
						Go.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
						Go.GetComponent<Canvas> ().sortingOrder = 10;
				}
		}
}
