/*
 * Runs one level as a series of tests, each drawn from a pre-drawn list of figure numbers, and
 * drives taps and knife cuts through coroutines until every cloud is parked or a figure numbered
 * 19 or less is tapped. Start loads the prefabs and draws the numbers for all m_maxTest tests.
 * BuildSectionUI then instantiates the templates and calls InitGraph, InitGraphPos and
 * InitRotation in that order, which copy figures onto clouds, place the knives and set the angles.
 * MouseActions gates input with m_duringAnimation, stores the sender in the shared m_obj and
 * routes by the first letter of its name to MouseGraph, MouseKnifeH or MouseKnifeV, which chain
 * per-cloud coroutines. Cleared clouds move to (100, 100), and Examize calls PassTrouble while
 * MouseGraph's failure path calls Failing; both end in Finish, and NewTest destroys everything and
 * rebuilds for the current m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one level of the line-symmetry exercise: each test shows one to four figures on clouds,
/// and the test passes once every cloud has been moved off to (100, 100), or fails when a figure
/// with a number of 19 or less is tapped.
/// </summary>
public class SymmetricFigureIIManager : SectionManager
{
		/// <summary>
		/// These fields, down to the knives, hold live instances made from the prefabs in
		/// BuildSectionUI. NewTest destroys every one of them and BuildSectionUI creates new ones,
		/// so none of these objects survives a redo or a move to the next test.
		/// </summary>
		GameObject m_bj;
		GameObject m_bj_border;
		/// <summary>
		/// Template that every cloud in m_listCloud is copied from. The template itself stays
		/// parked at (100, 100) and is never shown.
		/// </summary>
		GameObject m_cloud;
		/// <summary>
		/// Figure template whose children form the pool InitGraph copies from, picked by child
		/// index. Random.Range(0, 27) can return up to 26, so this template needs at least 27
		/// children or GetChild fails.
		/// </summary>
		GameObject m_graphsymmetry;
		/// <summary>
		/// H1 is positioned in every layout, and H2 only in the four-cloud layout, where it serves
		/// the bottom row. Any knife that InitGraphPos does not place stays parked at (100, 100).
		/// </summary>
		GameObject m_knifeH1;
		GameObject m_knifeH2;
		/// <summary>
		/// V1 is placed in every layout, V2 in layouts of two or more clouds, and V3 only in the
		/// three-cloud row.
		/// </summary>
		GameObject m_knifeV1;
		GameObject m_knifeV2;
		GameObject m_knifeV3;
		/// <summary>
		/// The object the last routed input event came from. Coroutines read it, some after
		/// yielding, and it still names the same object then because MouseActions drops all input
		/// while m_duringAnimation is set.
		/// </summary>
		GameObject m_obj;

		/// <summary>
		/// Cloud k carries figure k as its child, so both lists share one index, and InitGraphPos
		/// and the coroutines rely on that pairing.
		/// </summary>
		private List<GameObject> m_listCloud = new List<GameObject> ();
		private List<GameObject> m_listGraph = new List<GameObject> ();
		/// <summary>
		/// Holds m_maxTest blocks of level + 1 numbers, drawn once. The block for test t starts at
		/// t * (level + 1).
		/// </summary>
		private List<int> m_listgraphnumber = new List<int> ();

		/// <summary>
		/// Half of the cloud sprite's bounds. BuildSectionUI sets them, and NewTest zeroes them
		/// before the rebuild sets them again.
		/// </summary>
		private float m_cloudwidth;
		private float m_cloudheight;
		/// <summary>
		/// Half the width of H1 and half the height of V1, taken from their sprite bounds before
		/// InitGraphPos changes the knives' scale.
		/// </summary>
		private float m_knifeH;
		private float m_knifeV;
		/// <summary>
		/// Set by Examize while any cloud is still on screen. It is read only inside Examize.
		/// </summary>
		private bool m_enteronce;
		/// <summary>
		/// Set by PassTrouble and cleared only by NewTest, so one test can pass at most once.
		/// </summary>
		private bool m_pass;
		/// <summary>
		/// Tablet press flags, one for each kind of target: m_click for clouds, m_click1 for
		/// horizontal knives and m_click2 for vertical knives. Each is set on down and cleared by
		/// exit or NewTest.
		/// </summary>
		private bool m_click;
		private bool m_click1;
		private bool m_click2;
		/// <summary>
		/// Tests per level. It sets how many blocks InitGameVariables draws, the divisor InitGraph
		/// uses to get the figure count, and the denominator of the progress in Finish.
		/// </summary>
		private int m_maxTest = 6;
		/// <summary>
		/// Selects this test's block of numbers. Finish raises it only after a pass.
		/// </summary>
		private int m_currentTest;
		/// <summary>
		/// Set just before Finish, which uses it to choose between the success and failure updates.
		/// </summary>
		private bool m_currentTestIsCorrect;
		/// <summary>
		/// Input lock: while it is true, MouseActions returns at once. Every path that starts an
		/// input coroutine sets it first. The coroutines clear it when they stop short or finish a
		/// cut, and PassTrouble and Failing set it again, where it stays until NewTest clears it.
		/// </summary>
		private bool m_duringAnimation;
		/// <summary>
		/// Read from GameController in InitGameVariables. Level n shows n + 1 clouds and decides
		/// which knife coroutines run.
		/// </summary>
		private int m_currentLevel;


		/// <summary>
		/// Prefabs loaded by name in LoadAssetBundle and used only as Instantiate sources.
		/// </summary>
		GameObject m_bjPrefabs;
		GameObject m_bj_borderPrefabs;
		GameObject m_cloudPrefabs;
		GameObject m_graphsymmetryPrefabs;
		GameObject m_knifeHPrefabs;
		GameObject m_KnifeVPrefabs;
	
		/// <summary>
		/// Order matters here. The prefabs must be loaded and the numbers drawn before
		/// BuildSectionUI, because it instantiates the prefabs and InitGraph indexes
		/// m_listgraphnumber by level and test.
		/// </summary>
		void Start ()
		{
				BuildCommonUI ();
				LoadAssetBundle ();
				InitGameVariables ();
	
	
				// Must be 0 before BuildSectionUI, since InitGraph reads block m_currentTest of
				// the drawn numbers.
				m_currentTest = 0;
				BuildSectionUI ();
				InitAllfont ();	
		}

		// Update is called once per frame
		void Update ()
		{
	
		}

		protected override void LoadAssetBundle ()
		{
				// Each asset is looked up by name and cast with as. A missing asset, or one of
				// another type, leaves its field null, and the matching Instantiate in
				// BuildSectionUI then fails.
				m_bjPrefabs = p_assetBundle.LoadAsset ("BG_section0_bj") as GameObject;
				m_cloudPrefabs = p_assetBundle.LoadAsset ("section0_cloud") as GameObject;
				m_graphsymmetryPrefabs = p_assetBundle.LoadAsset ("section0_graphsymmetry") as GameObject;
				m_knifeHPrefabs = p_assetBundle.LoadAsset ("section0_knifeH") as GameObject;
				m_KnifeVPrefabs = p_assetBundle.LoadAsset ("section0_knifeV") as GameObject;
				m_bj_borderPrefabs = p_assetBundle.LoadAsset ("section0_bj_border") as GameObject;
		}

		protected override void InitGameVariables ()
		{
				// Must be set before the loop below, because InitGraphcount uses this value to
				// decide how many numbers to add.
				m_currentLevel = GameController.Instance.currentLevel;
		
				// Numbers for every test are drawn once here, before any test starts. NewTest
				// rebuilds the UI but does not redraw, so a redone test shows the same figures.
				for (int i = 0; i < m_maxTest; i++) {
					InitGraphcount ();
				}
		}

		/// <summary>
		/// Init Rotation.
		/// </summary>
		private void InitRotation ()
		{
				// Even and odd tests use mirrored orientations. A cloud at 90 degrees can only be
				// split by a horizontal knife and one at 0 degrees only by a vertical knife, as
				// the angle checks in the knife coroutines show.
				if (m_currentTest % 2 == 0) {
						// Each case rotates exactly level + 1 clouds, matching the count
						// InitGraphPos built. A level outside 0 to 3 matches no case.
						switch (m_currentLevel) {
						case 0:
								m_listCloud [0].transform.rotation = Quaternion.Euler (0, 0, 90);
								break;
						case 1:
								m_listCloud [0].transform.rotation = Quaternion.Euler (0, 0, 90);
								m_listCloud [1].transform.rotation = Quaternion.Euler (0, 0, 0);
								break;
						case 2:
								m_listCloud [0].transform.rotation = Quaternion.Euler (0, 0, 90);
								m_listCloud [1].transform.rotation = Quaternion.Euler (0, 0, 0);
								m_listCloud [2].transform.rotation = Quaternion.Euler (0, 0, 90);
								break;
						case 3:
								m_listCloud [0].transform.rotation = Quaternion.Euler (0, 0, 90);
								m_listCloud [1].transform.rotation = Quaternion.Euler (0, 0, 90);
								m_listCloud [2].transform.rotation = Quaternion.Euler (0, 0, 0);
								m_listCloud [3].transform.rotation = Quaternion.Euler (0, 0, 0);
								break;
						}
				} else {
						// Odd tests use a second set of angles. For example, at level 1 test 1
						// gets cloud 0 at 0 degrees and cloud 1 at 90, the reverse of test 0,
						// while at level 2 only cloud 0 changes.
						switch (m_currentLevel) {
						case 0:
								m_listCloud [0].transform.rotation = Quaternion.Euler (0, 0, 0);
								break;
						case 1:
								m_listCloud [0].transform.rotation = Quaternion.Euler (0, 0, 0);
								m_listCloud [1].transform.rotation = Quaternion.Euler (0, 0, 90);
								break;
						case 2:
								m_listCloud [0].transform.rotation = Quaternion.Euler (0, 0, 0);
								m_listCloud [1].transform.rotation = Quaternion.Euler (0, 0, 0);
								m_listCloud [2].transform.rotation = Quaternion.Euler (0, 0, 90);
								break;
						case 3:
								m_listCloud [0].transform.rotation = Quaternion.Euler (0, 0, 0);
								m_listCloud [1].transform.rotation = Quaternion.Euler (0, 0, 90);
								m_listCloud [2].transform.rotation = Quaternion.Euler (0, 0, 0);
								m_listCloud [3].transform.rotation = Quaternion.Euler (0, 0, 90);
								break;
						}
				}
		}

	/// <summary>
	/// Appends level + 1 distinct figure numbers in [0, 27) for one test. Numbers are distinct only
	/// within a test, so different tests may repeat a figure. A level outside 0 to 3 adds nothing,
	/// and InitGraph then builds no figures.
	/// </summary>
	private void InitGraphcount()
	{
		if (m_currentLevel == 0) {
			int number1 = 0;
			int number2 = 0;

			// At level 0, number2 is still 0 on the first check, so this loop redraws only while
			// the draw is 0. Figure 0 is therefore never used at level 0.
			do {
				number1 = Random.Range (0, 27);
			}
			while (number2 == number1);

			number2 = number1;

			m_listgraphnumber.Add (number1);
		} else if (m_currentLevel == 1) {
			// Both numbers are redrawn together until they differ. For example, a draw of 5 and 5
			// loops again, while 5 and 12 is kept, with 5 going to the first cloud.
			int number1 = 0;
			int number2 = 0;

			do {
				number1 = Random.Range (0, 27);
				number2 = Random.Range (0, 27);
			} while (number1 == number2);

			m_listgraphnumber.Add (number1);
			m_listgraphnumber.Add (number2);
		} else if (m_currentLevel == 2) {
			int number1 = 0;
			int number2 = 0;
			int number3 = 0;
			
			// All three pairs are compared, so the three figures of one test are always different.
			do {
				number1 = Random.Range (0, 27);
				number2 = Random.Range (0, 27);
				number3 = Random.Range (0, 27);
			} while (number1 == number2 || number1 == number3 || number2 == number3);

			m_listgraphnumber.Add (number1);
			m_listgraphnumber.Add (number2);
			m_listgraphnumber.Add (number3);
		} else if (m_currentLevel == 3) {
			int number1 = 0;
			int number2 = 0;
			int number3 = 0;
			int number4 = 0;
			// All six pairs are compared. With 27 choices, four draws are all different with
			// probability 27*26*25*24 / 27^4, about 0.79, so roughly one try in five is repeated.
			do {
				number1 = Random.Range (0, 27);
				number2 = Random.Range (0, 27);
				number3 = Random.Range (0, 27);			
				number4 = Random.Range (0, 27);			
			} while (number1 == number2 || number1 == number3 || number2 == number3 || number1 == number4 || number2 == number4 || number3 == number4);

			// Numbers are appended in draw order, and InitGraph reads them back in that order, so
			// number1 lands on the first cloud of the test.
			m_listgraphnumber.Add (number1);
			m_listgraphnumber.Add (number2);
			m_listgraphnumber.Add (number3);
			m_listgraphnumber.Add (number4);
		}
	}


	/// <summary>
	/// Copies this test's figures from the template into m_listGraph and then lays them out. It
	/// assumes m_listGraph is empty, which holds on the first build and after NewTest.
	/// </summary>
	private void InitGraph ()
	{
		// The divisor gives the number of figures per test, because InitGraphcount adds level + 1
		// numbers for each of the m_maxTest tests. For example, at level 2 the list holds 18
		// numbers, 18 / 6 = 3, and three figures are created.
		switch (m_listgraphnumber.Count/m_maxTest) {
		case 1: {
                //初始化图形并显示
				GameObject go;
				// The index skips the earlier tests' numbers. For example, at level 1 in test 2
				// the figures use entries 2*2 = 4 and 5. m_currentTest must stay below m_maxTest
				// or the index runs past the list.
				go = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1)]).gameObject);
				
				// m_listGraph keeps the order of the numbers, and InitGraphPos puts figure k on
				// cloud k.
				m_listGraph.Add (go);
				break;
			}
		case 2: {
				GameObject go;
				go = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1)]).gameObject);
				m_listGraph.Add (go);

				GameObject go1;
				// The + 1 offset picks the second number of this test's block. For example, at
				// level 1 test 0 reads entries 0 and 1.
				go1 = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1) + 1]).gameObject);
				m_listGraph.Add (go1);			

				break;
			}
		case 3: {
				GameObject go;
				go = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1)]).gameObject);
				m_listGraph.Add (go);
				GameObject go1;
				go1 = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1) + 1]).gameObject);
				m_listGraph.Add (go1);
				GameObject go2;
				// Entries base, base + 1 and base + 2 are used. At level 2 test 3, that is entries
				// 9, 10 and 11.
				go2 = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1) + 2]).gameObject);
				m_listGraph.Add (go2);
				break;
			}
		// At level 3 in test 5 the base is 5 * 4 = 20, so entries 20 to 23 are used, the last four
		// of the 24 drawn.
		case 4: {
				GameObject go;
				go = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1)]).gameObject);
				m_listGraph.Add (go);
				GameObject go1;
				go1 = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1) + 1]).gameObject);
				m_listGraph.Add (go1);
				GameObject go2;
				go2 = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1) + 2]).gameObject);
				m_listGraph.Add (go2);
				GameObject go3;
				go3 = Instantiate (m_graphsymmetry.transform.GetChild (m_listgraphnumber [(m_currentTest) * (m_currentLevel + 1) + 3]).gameObject);
				m_listGraph.Add (go3);
				break;
			}
		}
         // Runs even when no case matched. In that case m_listGraph stays empty, InitGraphPos
         // builds no cloud, and only the knife scaling and InitRotation run.
         InitGraphPos ();
	}
  /// <summary>
   /// Inits the graph position.
   /// </summary>
    private void InitGraphPos ()
	{
		// Cloud count, positions and knife placement depend on the figure count. The hard-coded x
		// values here must match the target x values used by the knife coroutines.
		switch (m_listGraph.Count) {
		// One cloud, centred at the origin.
		case 1: {
			//计算云的位置
			
				GameObject go;
				go=Instantiate(m_cloud);
				m_listCloud.Add (go);
				m_listCloud[0].transform.position=new Vector2(0f,0f);
			
				// The figure is placed first and then parented, so it keeps its world position at
				// the cloud's centre and is later accessed as the cloud's fourth child
				// (GetChild(3)).
				m_listGraph[0].transform.position=m_listCloud[0].transform.position;
				m_listGraph[0].transform.parent=m_listCloud[0].transform;


				// H1 starts to the right of the cloud, mirrored by its negated x scale.
				// MouseKnifeH then moves it left, to x 1.03 when it stops short or to -5.18 when
				// it cuts.
				m_knifeH1.transform.position=new Vector2(5.12f,0f);				
				m_knifeH1.transform.localScale=new Vector2(-0.8f,0.8f);
				// V1 sits 3.84 below the cloud. MouseKnifeV1 raises it to y -0.92 when it stops
				// short or to 3.03 when it cuts.
				m_knifeV1.transform.position=new Vector2(0f,-3.84f);
		
			break;
		}
		case 2: {

				GameObject go;
				go=Instantiate(m_cloud);
				m_listCloud.Add (go);
				GameObject go1;
				go1=Instantiate(m_cloud);
				m_listCloud.Add (go1);

				// Two clouds mirrored about x = 0, so MouseKnifeV can pick a cloud by the sign of
				// the vertical knife's x.
				m_listCloud[0].transform.position=new Vector2(-2.24f,0f);
				m_listCloud[1].transform.position=new Vector2(2.24f,0f);

				m_listGraph[0].transform.position=m_listCloud[0].transform.position;
				m_listGraph[1].transform.position=m_listCloud[1].transform.position;
				m_listGraph[0].transform.parent=m_listCloud[0].transform;
				m_listGraph[1].transform.parent=m_listCloud[1].transform;

				// H1 again starts on the right, so MouseKnifeH13 reaches cloud 1 before cloud 0.
				m_knifeH1.transform.position=new Vector2(5.12f,0f);
				m_knifeH1.transform.localScale=new Vector2(-0.8f,0.8f);
				m_knifeV1.transform.position=new Vector2(-2.24f,-3.84f);
				m_knifeV2.transform.position=new Vector2(2.24f,-3.84f);
		
			break;
		}
		case 3: {

				GameObject go;
				go=Instantiate(m_cloud);
				m_listCloud.Add (go);
				GameObject go1;
				go1=Instantiate(m_cloud);
				m_listCloud.Add (go1);
				GameObject go2;
				go2=Instantiate(m_cloud);
				m_listCloud.Add (go2);

				// Three clouds in a row. MouseKnifeH4, MouseKnifeH3 and MouseKnifeH2 stop just
				// short of these x values or cut past them, so the coroutines' targets depend on
				// them.
				m_listCloud[0].transform.position=new Vector2(-2.24f,0f);
				m_listCloud[1].transform.position=new Vector2(1.86f,0f);
				m_listCloud[2].transform.position=new Vector2(5.73f,0f);

				m_listGraph[0].transform.position=m_listCloud[0].transform.position;
				m_listGraph[1].transform.position=m_listCloud[1].transform.position;
				m_listGraph[2].transform.position=m_listCloud[2].transform.position;
				m_listGraph[0].transform.parent=m_listCloud[0].transform;
				m_listGraph[1].transform.parent=m_listCloud[1].transform;
				m_listGraph[2].transform.parent=m_listCloud[2].transform;

				// With three or four figures the horizontal knife starts on the left and keeps its
				// default scale. With one or two it starts on the right mirrored by -0.8, which is
				// why hover scaling branches on the level.
				m_knifeH1.transform.position=new Vector2(-6.08f,0);
		
				// Each vertical knife shares the x of one cloud. At this level MouseKnifeV picks
				// the cloud by the digit in the knife's name, not by its position.
				m_knifeV1.transform.position=new Vector2(-2.24f,-3.84f);
				m_knifeV2.transform.position=new Vector2(1.86f,-3.84f);
				m_knifeV3.transform.position=new Vector2(5.73f,-3.84f);
		
			break;
		}
		case 4: {

				GameObject go;
				go=Instantiate(m_cloud);
				m_listCloud.Add (go);
				GameObject go1;
				go1=Instantiate(m_cloud);
				m_listCloud.Add (go1);
				GameObject go2;
				go2=Instantiate(m_cloud);
				m_listCloud.Add (go2);
				GameObject go3;
				go3=Instantiate(m_cloud);
				m_listCloud.Add (go3);
				
				// A two by two grid: clouds 0 and 1 form the top row at y 2.3, and clouds 2 and 3
				// the bottom row at y -1.21.
				m_listCloud[0].transform.position=new Vector2(-2.32f,2.3f);
				m_listCloud[1].transform.position=new Vector2(2.19f,2.3f);
				m_listCloud[2].transform.position=new Vector2(-2.32f,-1.21f);
				m_listCloud[3].transform.position=new Vector2(2.19f,-1.21f);

				m_listGraph[0].transform.position=m_listCloud[0].transform.position;
				m_listGraph[1].transform.position=m_listCloud[1].transform.position;
				m_listGraph[2].transform.position=m_listCloud[2].transform.position;
				m_listGraph[3].transform.position=m_listCloud[3].transform.position;
				m_listGraph[0].transform.parent=m_listCloud[0].transform;
				m_listGraph[1].transform.parent=m_listCloud[1].transform;
				m_listGraph[2].transform.parent=m_listCloud[2].transform;
				m_listGraph[3].transform.parent=m_listCloud[3].transform;

				// One horizontal knife per row. MouseKnifeH routes by the sign of y, so 2.3 sends
				// H1 to clouds 0 and 1, and -1.21 sends H2 to clouds 2 and 3.
				m_knifeH1.transform.position=new Vector2(-6.38f,2.3f);
				m_knifeH2.transform.position=new Vector2(-6.38f,-1.21f);

				// Both vertical knives start below the bottom row. MouseKnifeV41 handles cloud 2
				// or 3 first, and MouseKnifeV42 then handles the cloud above it.
				m_knifeV1.transform.position=new Vector2(-2.32f,-4.3f);
				m_knifeV2.transform.position=new Vector2(2.19f,-4.3f);
		
			break;
		}
		}
		// The vertical knives are scaled for every layout, including ones that were never
		// positioned and so stay at (100, 100).
		m_knifeV1.transform.localScale=new Vector2(-0.8f,0.8f);
		m_knifeV2.transform.localScale=new Vector2(-0.8f,0.8f);
		m_knifeV3.transform.localScale=new Vector2(-0.8f,0.8f);


		// Must run after the clouds are created, because it indexes m_listCloud up to level + 1
		// entries.
		InitRotation ();
    }


		/// <summary>
		/// Creates every scene object for one test. Start calls it once, and NewTest calls it again
		/// after destroying the previous set.
		/// </summary>
		protected override void BuildSectionUI ()
		{
				p_beaconLeft.transform.position = new Vector2 (-12f, 0f);
				p_player.transform.position = new Vector2 (-9f, -3.47f);
				// MouseGraph moves this beacon and sets this same scale when it previews a cut.
				p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12f);
		
				// Each template is instantiated at (100, 100), the off-screen parking spot this
				// class also uses to mark removed objects.
				m_bj = Instantiate (m_bjPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
				// Only the sprite is reused: it is copied onto the scene object named Background,
				// which must exist, or GetComponent is called on null and throws.
				GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer> ().sprite;
				// The border is the only template placed on screen.
				m_bj_border = Instantiate (m_bj_borderPrefabs, new Vector2 (0f, 5.73f), Quaternion.Euler (0, 0, 0));
				m_cloud = Instantiate (m_cloudPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
				// Input routing takes the first letter of a sender's name: C for cloud, H for a
				// horizontal knife, V for a vertical knife. Renaming any of these objects breaks
				// dispatch.
				m_cloud.name = "C";
		

				// Unity gives each copy the child's name plus a clone suffix. MouseGraph and the
				// knife coroutines parse only characters 1 and 2 of that name, so the suffix does
				// not affect the number.
				m_graphsymmetry = Instantiate (m_graphsymmetryPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
		
				// The sprite bounds are read right after instantiation, so they reflect the
				// prefab's unrotated size.
				m_cloudheight = (m_cloud.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.y) / 2;
				m_cloudwidth = (m_cloud.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x) / 2;

				// Both horizontal knives are built at every level, whether or not InitGraphPos
				// places H2.
				m_knifeH1 = Instantiate (m_knifeHPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
				m_knifeH2 = Instantiate (m_knifeHPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
				m_knifeH1.name = "H1";
				m_knifeH2.name = "H2";
		
        		// Three vertical knives are built at every level. InitGraphPos places only as many
        		// as the layout has columns.
        		m_knifeV1 = Instantiate (m_KnifeVPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
				m_knifeV2 = Instantiate (m_KnifeVPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
				m_knifeV3 = Instantiate (m_KnifeVPrefabs, new Vector2 (100f, 100f), Quaternion.Euler (0, 0, 0));
				// Level 2 picks the vertical knife by the digit in its name (V1, V2, V3), so these
				// names are part of the routing.
				m_knifeV1.name = "V1";
				m_knifeV2.name = "V2";
				m_knifeV3.name = "V3";
				// These sizes are read before InitGraphPos rescales the knives to 0.8 or -0.8, so
				// they reflect the prefab's own scale.
				m_knifeH = m_knifeH1.GetComponent<SpriteRenderer> ().bounds.size.x / 2;
				m_knifeV = m_knifeV1.GetComponent<SpriteRenderer> ().bounds.size.y / 2;
				
				// InitGraph needs m_graphsymmetry, m_cloud and the knives to exist, so it comes
				// last.
				InitGraph ();
		}


		/// <summary>
		/// Called from MouseActions when p_redo is pressed. It leaves m_currentTest alone and lets
		/// NewTest rebuild the scene.
		/// </summary>
		private void RedoCurrentTest ()
		{
				m_currentTestIsCorrect = false;
				NewTest ();
		}
		/// <summary>
		/// Touch input: actions happen on "up" only after a matching "down" on the same type of
		/// object, and "exit" cancels the press so that a drag-off does nothing.
		/// </summary>
		private void iOSMouseActions (GameObject sender, string eventString)
		{
				// The confirm button never replaces m_obj, so the last figure or knife touched
				// stays stored across the button's events. Every branch below sets m_obj again
				// anyway.
				if (sender != p_iOSConfirmButton) {
						m_obj = sender;
				}
				// Throws on an empty name. Every sender that reaches this point must have a
				// non-empty name.
				string str = sender.name.Substring (0, 1);
				// The first character selects the handler. A sender whose name starts with any
				// other letter falls through every branch and is only stored in m_obj.
				if (str == "C") {

						m_obj = sender;
						if (eventString == "down") {
								m_click = true;
								// Child 0 is what the cloud shows at rest (exit turns it back on),
								// and child 1 is what it shows while pressed.
								m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;	
								m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;	
				
						}
						// m_click is shared by all clouds and is cleared only by exit or NewTest,
						// not by this up event.
						if (eventString == "up" && m_click == true) {
								m_duringAnimation = true;					
								StartCoroutine (MouseGraph ());
						}
						if (eventString == "exit") {
								m_click = false;
								// Exit restores every cloud, not only the sender, so a press that
								// slid between clouds leaves none in the pressed look.
								for (int j = 0; j < m_listCloud.Count; j++) {					
										m_listCloud [j].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;	
										m_listCloud [j].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;					
								}
						}
			
		
				} else if (str == "H") {
						m_obj = sender;

						if (eventString == "down") {
								m_click1 = true;
								// Knives at levels 0 and 1 carry a negative x scale from
								// InitGraphPos, so the enlarged press scale keeps the sign and the
								// knife is not flipped. Levels 2 and 3 use positive scales.
								if (m_currentLevel == 0 || m_currentLevel == 1) {
										m_obj.transform.localScale = new Vector2 (-1f, 1f);
								} else {
										m_obj.transform.localScale = new Vector2 (1f, 1f);
								}
						}
						// Like the cloud branch, this acts only after a down on some horizontal
						// knife.
						if (eventString == "up" && m_click1 == true) {
								m_duringAnimation = true;
								StartCoroutine (MouseKnifeH ());
						}
						if (eventString == "exit") {
							m_click1 = false;
								if (m_currentLevel == 0 || m_currentLevel == 1) {
										m_obj.transform.localScale = new Vector2 (-0.8f, 0.8f);
								} else {
										m_obj.transform.localScale = new Vector2 (0.8f, 0.8f);
								}
						}
		
				} else if (str == "V") {
						m_obj = sender;
				
						if (eventString == "down") {
								m_click2 = true;
								// Every vertical knife was given scale -0.8 in InitGraphPos, so
								// press and release keep the negative x.
								m_obj.transform.localScale = new Vector2 (-1f, 1f);
						}
						if (eventString == "up" && m_click2 == true) {
								m_duringAnimation = true;
								StartCoroutine (MouseKnifeV ());
						}
						if (eventString == "exit") {
								m_click2 = false;
								m_obj.transform.localScale = new Vector2 (-0.8f, 0.8f);
						}
				}
		}
		protected override void MouseActions (GameObject sender, string eventString)
		{
				// Drops all input, including redo, while a coroutine is animating, so a second cut
				// cannot start on clouds that are half removed.
				if (m_duringAnimation) {
						return;
				}
				// The base handler runs before the block check, so it sees events that this class
				// then ignores.
				base.MouseActions (sender, eventString);
				if (p_blocked) {
						return;
				}


				// There is no return after the redo, so the event continues through the checks
				// below with p_redo as the sender.
				if (sender == p_redo && eventString == "down") {			
						RedoCurrentTest ();
						ChangeiOSConfirmButton (false);
				}
				// Status-bar children are handled by the base class and never routed to figure or
				// knife logic.
				if (sender.transform.parent == p_statusBar.transform) {
						return;
				}

				// On desktop, hover ("enter") gives the preview and "down" acts at once. On
				// tablet, the action waits for "up".
				if (ResourceManager.Instance.isTablet) {
						iOSMouseActions (sender, eventString);
				} else {
						// This uses the same routing letter as the tablet path, but here the
						// action starts on down with no press flag, and enter and exit only change
						// the look.
						string str = sender.name.Substring (0, 1);
						if (str == "C") {
								m_obj = sender;
								// Hover shows the pressed look on this cloud only, and exit
								// restores all clouds.
								if (eventString == "enter") {
										m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;	
										m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;	
								}
					
								if (eventString == "down") {
										// The lock is set before the coroutine starts, so any
										// event arriving while it runs is already dropped.
										m_duringAnimation = true;
										StartCoroutine (MouseGraph ());
								}
								if (eventString == "exit") {
										for (int j = 0; j < m_listCloud.Count; j++) {					
												m_listCloud [j].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;	
												m_listCloud [j].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;					
										}
								}
			
		
						} else if (str == "H") {
								m_obj = sender;
				
								if (eventString == "enter") {
										// Same sign rule as on tablet: at levels 0 and 1 the knife
										// stays mirrored while enlarged.
										if (m_currentLevel == 0 || m_currentLevel == 1) {
					
												m_obj.transform.localScale = new Vector2 (-1f, 1f);
										} else {
												m_obj.transform.localScale = new Vector2 (1f, 1f);
										}
								}
								if (eventString == "down") {
										m_duringAnimation = true;
										StartCoroutine (MouseKnifeH ());
								}
								if (eventString == "exit") {
										if (m_currentLevel == 0 || m_currentLevel == 1) {
					
												m_obj.transform.localScale = new Vector2 (-0.8f, 0.8f);
										} else {
												m_obj.transform.localScale = new Vector2 (0.8f, 0.8f);
										}
								}
		
				
						} else if (str == "V") {
								m_obj = sender;
				
								if (eventString == "enter") {
					
										m_obj.transform.localScale = new Vector2 (-1f, 1f);
								}
								if (eventString == "down") {
										m_duringAnimation = true;
										StartCoroutine (MouseKnifeV ());
								}
								if (eventString == "exit") {
					
										m_obj.transform.localScale = new Vector2 (-0.8f, 0.8f);
								}
						}
				}
	}
	/// <summary>
	/// Handles a tap on the cloud stored in m_obj. Input stays locked for the whole run, so m_obj
	/// still names the same cloud after every yield.
	/// </summary>
	private IEnumerator MouseGraph()
	{

		// The figure's number is read from characters 1 and 2 of the fourth child's name, so a
		// figure name needs at least three characters with two digits after the first one, or
		// Substring or int.Parse throws. For example, a name shaped like "g23" gives 23.
		string knum = m_obj.transform.GetChild (3).name.Substring (1, 2);
	    int num=int.Parse(knum);
	   
        // Numbers above 19 are the figures that tapping clears. Tapping any other figure shows a
        // cut preview and then fails the whole test.
        if (num>19) {

            // The figure, child 3, shrinks to zero over 0.8 s, and the 0.81 s wait lets the tween
            // end before the cloud is moved away.
            iTween.ScaleTo(m_obj.transform.GetChild(3).gameObject,iTween.Hash("x",0,"y",0,"time",0.8f,"easetype",iTween.EaseType.linear));        
			yield return new WaitForSeconds(0.81f);
			// Parking the whole cloud is what Examize counts as cleared, and the shrunken figure
			// goes with it as its child.
			m_obj.transform.position=new Vector2(100f,100f);
			// Cleared before Examize, because on a pass PassTrouble sets the lock again and that
			// setting must be the last one.
			m_duringAnimation = false;
			Examize();
			} else {
					// The figure's two children are its halves. Hiding the whole figure and
					// showing them starts a cut preview.
					m_obj.transform.GetChild (3).gameObject.GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (3).GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (3).GetChild (1).gameObject.GetComponent<SpriteRenderer> ().enabled = true;

					// The angle is cast to int before being compared, so a rotation of 90 that
					// reads back as 89.99 becomes 89 and still falls inside the 88 to 92 window. 0
					// and 90 are the only rotations InitRotation assigns.
					if ((int)m_obj.transform.localEulerAngles.z > 88 && (int)m_obj.transform.localEulerAngles.z < 92) {
				
							// At about 90 degrees the halves move apart in world y, each by 0.5,
							// and after 0.4 s they are sent back. For example, a half starting at
							// y 1.0 goes to 0.5 and returns toward 1.0.
							iTween.MoveTo (m_obj.transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("y", m_obj.transform.GetChild (3).GetChild (0).gameObject.transform.position.y - 0.5f, "time", 0.4f, "easetype", iTween.EaseType.linear));
							iTween.MoveTo (m_obj.transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("y", m_obj.transform.GetChild (3).GetChild (1).gameObject.transform.position.y + 0.5f , "time", 0.4f, "easetype", iTween.EaseType.linear));
							yield return new WaitForSeconds (0.4f);
			
							iTween.MoveTo (m_obj.transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("y", m_obj.transform.GetChild (3).GetChild (0).gameObject.transform.position.y + 0.5f , "time", 0.4f, "easetype", iTween.EaseType.linear));
							iTween.MoveTo (m_obj.transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("y", m_obj.transform.GetChild (3).GetChild (1).gameObject.transform.position.y - 0.5f , "time", 0.4f, "easetype", iTween.EaseType.linear));
				
				
							p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12f);
							// The beacon goes to the cloud's x minus half the figure's width. For
							// a cloud at x 2.24 and a figure 2 units wide, it lands at x 1.24.
							p_beaconMiddle.transform.position = new Vector2 (m_obj.transform.position.x - (m_obj.transform.GetChild (3).GetComponent<SpriteRenderer> ().bounds.size.x) / 2, 0f);
					} else {
							// Any other angle previews a vertical cut, with the halves moving
							// apart in x instead.
							iTween.MoveTo (m_obj.transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("x", m_obj.transform.GetChild (3).GetChild (0).gameObject.transform.position.x - 0.5f, "time", 0.4f, "easetype", iTween.EaseType.linear));
							iTween.MoveTo (m_obj.transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("x", m_obj.transform.GetChild (3).GetChild (1).gameObject.transform.position.x + 0.5f , "time", 0.4f, "easetype", iTween.EaseType.linear));
							yield return new WaitForSeconds (0.4f);
			
							iTween.MoveTo (m_obj.transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("x", m_obj.transform.GetChild (3).GetChild (0).gameObject.transform.position.x + 0.5f , "time", 0.4f, "easetype", iTween.EaseType.linear));
							iTween.MoveTo (m_obj.transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("x", m_obj.transform.GetChild (3).GetChild (1).gameObject.transform.position.x - 0.5f , "time", 0.4f, "easetype", iTween.EaseType.linear));


							p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12f);
							p_beaconMiddle.transform.position = new Vector2 (m_obj.transform.position.x - (m_obj.transform.GetChild (3).GetComponent<SpriteRenderer> ().bounds.size.x) / 2, 0f);
					}
						
					// The whole figure is shown again and the halves hidden right after the return
					// tweens start, without waiting for them.
					m_obj.transform.GetChild (3).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (3).GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (3).GetChild (1).gameObject.GetComponent<SpriteRenderer> ().enabled = false;

					yield return new WaitForSeconds(0.8f);
					// Both cloud looks, children 0 and 1, are hidden, and child 2 is shown for the
					// rest of the failure sequence.
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;	
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;	
					m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
					// Drops the figure roughly 4.5 units below its cloud before failing. All cloud
					// colliders are then turned off so nothing else can be tapped before Finish.
					iTween.MoveTo(m_obj.transform.GetChild(3).gameObject, iTween.Hash("y", m_obj.transform.GetChild(3).gameObject.transform.position.y - m_obj.transform.position.y -4.5f,"time",1f,"easetype",iTween.EaseType.linear));
					// When the figure is centred on its cloud, the tween target works out to world
					// y -4.5 on every row. For a top-row cloud at y 2.3, that is 2.3 - 2.3 - 4.5.
					yield return new WaitForSeconds(1f);
					for (int i=0; i<m_listCloud.Count; i++) {
							m_listCloud [i].GetComponent<BoxCollider2D> ().enabled = false;
					}	
					// Failing ends the test. Nothing here clears m_duringAnimation, so input stays
					// locked until NewTest.
					Failing ();	
					

		}
	}
	/// <summary>
	/// Level 0 handles its single cloud here. Higher levels move to chained coroutines that carry
	/// the one knife across each cloud in its row in turn.
	/// </summary>
	private IEnumerator MouseKnifeH()
	{
		if (m_currentLevel == 0) {
			
			
			// Level 0 always uses cloud 0 and H1, whichever horizontal knife raised the event.
			string knum = m_listCloud[0].transform.GetChild (3).name.Substring (1, 2);
			int num=int.Parse(knum);
			// Figures numbered above 19 are never cut by a knife. The knife stops at x 1.03, the
			// cloud flashes child 2 for 0.2 s, and the cloud stays.
			if (num>19) {
				// Lifts the knife by half its height before moving it. Every horizontal cut does
				// this so the blade lines up with the figure's centre line.
				m_knifeH1.transform.position=new Vector2(m_knifeH1.transform.position.x,m_knifeH1.transform.position.y+m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y/2);
				// From its start at x 5.12, the knife travels about 4.1 units in 0.6 s, and the
				// wait below matches that time.
				iTween.MoveTo(m_knifeH1, iTween.Hash("x",1.03f, "time",0.6f,"easetype",iTween.EaseType.linear));
				
				yield return new WaitForSeconds(0.6f);
				m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
				m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				yield return new WaitForSeconds(0.2f);
				m_knifeH1.transform.position=new Vector2(100f,100f);
				m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
						
				m_duringAnimation = false;
				m_knifeH1.transform.position=new Vector2(100f,100f);
			} else {
			
					// A figure at about 90 degrees is split by this horizontal knife. Otherwise
					// the knife stops on the cloud, shows the flash child 2 for 0.2 s, and the
					// cloud stays.
					if ((int)m_listCloud [0].transform.localEulerAngles.z < 92 && (int)m_listCloud[0].transform.localEulerAngles.z>88) {
							m_knifeH1.transform.position = new Vector2 (m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer> ().bounds.size.y / 2);
							// The knife covers 10.3 units in 1.5 s, but the split starts after 0.9
							// s, when linear easing has it at about x -1.06, already past the
							// cloud centre.
							iTween.MoveTo (m_knifeH1, iTween.Hash ("x", -5.18f, "time", 1.5f, "easetype", iTween.EaseType.linear));
							yield return new WaitForSeconds (0.9f);
							m_listCloud [0].transform.GetChild (3).gameObject.GetComponent<SpriteRenderer> ().enabled = false;
							m_listCloud [0].transform.GetChild (3).GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
							m_listCloud [0].transform.GetChild (3).GetChild (1).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
				
							// A figure at 90 degrees splits across, so its halves separate in
							// world y by 0.5 each.
							iTween.MoveTo (m_listCloud [0].transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("y", m_listCloud [0].transform.GetChild (3).GetChild (0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
							iTween.MoveTo (m_listCloud [0].transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("y", m_listCloud [0].transform.GetChild (3).GetChild (1).gameObject.transform.position.y +0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				
							// Each 0.55 s wait is a little longer than the 0.5 s tween before it,
							// so the next step starts after the tween ends.
							yield return new WaitForSeconds (0.55f);
							iTween.ScaleTo (m_listCloud [0].transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
							iTween.ScaleTo (m_listCloud [0].transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("x", 0f, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
				
							yield return new WaitForSeconds (0.55f);
				
				
							// Cloud and knife are both parked, and the lock is cleared before
							// Examize so that a pass can set it again.
							m_listCloud [0].transform.position = new Vector2 (100f, 100f);
							m_knifeH1.transform.position = new Vector2 (100f, 100f);
							m_duringAnimation = false;
							Examize ();
					} else {
							m_knifeH1.transform.position=new Vector2(m_knifeH1.transform.position.x,m_knifeH1.transform.position.y+m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y/2);
							// Wrong angle: the knife stops at the same point as for a figure above
							// 19, but it moves there in 0.4 s instead of 0.6 s.
							iTween.MoveTo(m_knifeH1, iTween.Hash("x",1.03f, "time",0.4f,"easetype",iTween.EaseType.linear));
				
							yield return new WaitForSeconds(0.4f);
							m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
							m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
							yield return new WaitForSeconds(0.2f);
							m_knifeH1.transform.position=new Vector2(100f,100f);
							m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
							m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
							m_duringAnimation = false;
					
							
				
					}
			}

		}
		// Levels 1 to 3 hand the whole cut to other coroutines, which then own m_duringAnimation,
		// and this coroutine ends at once.
		if (m_currentLevel == 1) {
			// H1 starts on the right at level 1, so the chain begins with cloud 1.
			StartCoroutine(MouseKnifeH13());
		}
		if (m_currentLevel == 2) {
			// At level 2, H1 starts on the left at x -6.08, so the chain begins with cloud 0.
			StartCoroutine(MouseKnifeH4());
		}
		if (m_currentLevel == 3) {
			// At level 3 a knife's y decides its row. The top row uses clouds 0 and 1, the bottom
			// row clouds 2 and 3. A knife at exactly y = 0 starts nothing and leaves
			// m_duringAnimation set.
			if(m_obj.transform.position.y>0){
				StartCoroutine(MouseKnifeH23(0,m_knifeH1));
			}else if(m_obj.transform.position.y<0){
				StartCoroutine(MouseKnifeH23(2,m_knifeH2));
			}
			
		}
	}
		
	/// <summary>
	/// Handles the first cloud of a row, index a, then passes the same knife to cloud a + 1. A
	/// cloud already at x &gt;= 10 has been cleared, so the knife slides straight through to the
	/// next one.
	/// </summary>
	private IEnumerator MouseKnifeH23(int a,GameObject obj)
	{
			// a is 0 for the top row or 2 for the bottom row. The number and angle are read once,
			// before any yield.
			string knum = m_listCloud[a].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[a].transform.localEulerAngles.z;
		// On-screen clouds have an x of at most 5.73, while parked ones sit at 100, so x < 10
		// separates the two.
		if (m_listCloud [a].transform.position.x < 10f) {
			if (num > 19) {
				obj.transform.position=new Vector2(obj.transform.position.x,obj.transform.position.y+obj.GetComponent<SpriteRenderer>().bounds.size.y/2);
				// The stop point -3.38 is 1.06 left of the cloud centre at -2.32.
				iTween.MoveTo(obj, iTween.Hash("x",-3.38f, "time",0.5f,"easetype",iTween.EaseType.linear));

				yield return new WaitForSeconds(0.5f);
				m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
				m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				yield return new WaitForSeconds(0.2f);
				obj.transform.position=new Vector2(100f,100f);
				m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	

				m_duringAnimation = false;
		


			}else if (z< 92 && z>88) {
					obj.transform.position=new Vector2(obj.transform.position.x,obj.transform.position.y+obj.GetComponent<SpriteRenderer>().bounds.size.y/2);
					// Moving from -6.38 toward 1.18, the knife covers 7.56 units in 1 s. After the
					// 0.7 s wait it is near x -1.09, just past the cloud centre.
					iTween.MoveTo(obj, iTween.Hash("x",1.18f, "time",1f,"easetype",iTween.EaseType.linear));

					yield return new WaitForSeconds(0.7f);
					m_listCloud [a].transform.GetChild (3).gameObject.GetComponent<SpriteRenderer> ().enabled = false;
					m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
					m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject.GetComponent<SpriteRenderer> ().enabled = true;

					iTween.MoveTo (m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("y", m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo (m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("y", m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));


					yield return new WaitForSeconds (0.3f);					
				
					// The next cloud's coroutine starts before this cloud finishes shrinking, so
					// the two overlap. Only the second one clears m_duringAnimation and calls
					// Examize.
					StartCoroutine (MouseKnifeH24 (a +1, obj));
				
					iTween.ScaleTo (m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds (0.33f);

					// MouseKnifeH24 reaches Examize no sooner than 0.53 s after it starts, while
					// this line runs 0.33 s after that start, so the check already sees cloud a
					// parked.
					m_listCloud [a].transform.position = new Vector2 (100f, 100f);
				
				
				} else {
					obj.transform.position=new Vector2(obj.transform.position.x,obj.transform.position.y+obj.GetComponent<SpriteRenderer>().bounds.size.y/2);
					// Wrong angle: same stop as for a figure above 19, with a 0.53 s wait.
					iTween.MoveTo(obj, iTween.Hash("x",-3.38f, "time",0.5f,"easetype",iTween.EaseType.linear));

					yield return new WaitForSeconds(0.53f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					yield return new WaitForSeconds(0.2f);
					obj.transform.position=new Vector2(100f,100f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	

					m_duringAnimation = false;
					
				

			}


		} else {

			// Cloud a is already parked, so the knife slides through to x 1.18 over the full 1 s
			// before moving on to cloud a + 1.
			obj.transform.position=new Vector2(obj.transform.position.x,obj.transform.position.y+obj.GetComponent<SpriteRenderer>().bounds.size.y/2);
			iTween.MoveTo(obj, iTween.Hash("x",1.18f, "time",1f,"easetype",iTween.EaseType.linear));

			yield return new WaitForSeconds(1f);
			StartCoroutine(MouseKnifeH24(a+1,obj));
		}
	}
	/// <summary>
	/// Second cloud of a horizontal row. This is the only place in the row chain that calls
	/// Examize, and only after a successful cut or a slide through a cleared cloud.
	/// </summary>
	private IEnumerator MouseKnifeH24(int b,GameObject obj)
	{
		// b is a + 1, so 1 for the top row or 3 for the bottom row.
		string knum = m_listCloud[b].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[b].transform.localEulerAngles.z;

		if (m_listCloud [b].transform.position.x < 10f) {
				// The stop cases here do not move the knife. It stays where MouseKnifeH23 left it,
				// near x 1.18, while the cloud flashes, and is then parked.
				if (num > 19) {


						m_listCloud [b].transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = false;	
						m_listCloud [b].transform.GetChild (2).gameObject.GetComponent<SpriteRenderer> ().enabled = true;	
						yield return new WaitForSeconds (0.2f);
						obj.transform.position = new Vector2 (100f, 100f);
						m_listCloud [b].transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = true;	
						m_listCloud [b].transform.GetChild (2).gameObject.GetComponent<SpriteRenderer> ().enabled = false;					
						m_duringAnimation = false;

				} else if (z < 92 && z>88) {

						// The knife continues to x 5, past the right column at 2.19, and the split
						// starts 0.3 s in.
						iTween.MoveTo (obj, iTween.Hash ("x", 5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						yield return new WaitForSeconds (0.3f);
						m_listCloud [b].transform.GetChild (3).gameObject.GetComponent<SpriteRenderer> ().enabled = false;
						m_listCloud [b].transform.GetChild (3).GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
						m_listCloud [b].transform.GetChild (3).GetChild (1).gameObject.GetComponent<SpriteRenderer> ().enabled = true;	

						iTween.MoveTo (m_listCloud [b].transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("y", m_listCloud [b].transform.GetChild (3).GetChild (0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo (m_listCloud [b].transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("y", m_listCloud [b].transform.GetChild (3).GetChild (1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						yield return new WaitForSeconds (0.53f);
						iTween.ScaleTo (m_listCloud [b].transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
						iTween.ScaleTo (m_listCloud [b].transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));

						// The knife is parked before the last wait, while the halves are still
						// shrinking.
						obj.transform.position = new Vector2 (100f, 100f);
						yield return new WaitForSeconds (0.33f);
						m_listCloud [b].transform.position = new Vector2 (100f, 100f);
						
					
						m_duringAnimation = false;
						Examize ();
				} else {

							m_listCloud[b].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
							m_listCloud[b].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
							yield return new WaitForSeconds(0.2f);
							obj.transform.position=new Vector2(100f,100f);
							m_listCloud[b].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
							m_listCloud[b].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;					
							m_duringAnimation = false;
					
					

				}
		} else {
				// Cloud b was already cleared, so the knife runs to x 5 and the row ends with a
				// completion check.
				iTween.MoveTo (obj, iTween.Hash ("x", 5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.53f);
				obj.transform.position = new Vector2 (100f, 100f);
				m_duringAnimation = false;
				Examize ();
		}
	}




	/// <summary>
	/// Level 1 chain: the knife enters from the right, handles cloud 1 first, then continues with
	/// cloud 0 through MouseKnifeH14.
	/// </summary>
	private IEnumerator MouseKnifeH13()
	{
	
		// Level 1 reads cloud 1 first because H1 enters from the right at x 5.12.
		string knum = m_listCloud[1].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[1].transform.localEulerAngles.z;
		
		if (m_listCloud [1].transform.position.x < 10f) {
			if (num > 19) {
				m_knifeH1.transform.position=new Vector2(m_knifeH1.transform.position.x,m_knifeH1.transform.position.y+m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y/2);
				// The knife stops at 3.26, which is 1.02 right of cloud 1 at x 2.24.
				iTween.MoveTo(m_knifeH1, iTween.Hash("x",3.26f, "time",0.4f,"easetype",iTween.EaseType.linear));

				yield return new WaitForSeconds(0.4f);
				m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
				m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				yield return new WaitForSeconds(0.2f);
				m_knifeH1.transform.position=new Vector2(100f,100f);
				m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
				m_duringAnimation = false;
				

			}else if (z< 92 && z>88) {

								m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x,m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
								// The knife aims for -1.19, between the two clouds. After 0.5 s of
								// the 0.8 s tween it is near x 1.18, past cloud 1's centre.
								iTween.MoveTo(m_knifeH1, iTween.Hash("x",-1.19f, "time",0.8f,"easetype",iTween.EaseType.linear));

								yield return new WaitForSeconds(0.5f);
								m_listCloud[1].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled=true;	


								iTween.MoveTo(m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y",m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject.transform.position.y-0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
								iTween.MoveTo(m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y",m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject.transform.position.y+0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
								yield return new WaitForSeconds(0.3f);
								m_knifeH1.transform.position = new Vector2(100f, 100f);
								// MouseKnifeH14 reaches Examize at least 0.85 s after starting,
								// which is later than the 0.35 s this coroutine still needs to
								// park cloud 1.
								StartCoroutine (MouseKnifeH14 ());

								iTween.ScaleTo(m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
								iTween.ScaleTo(m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
								yield return new WaitForSeconds(0.35f);

							
								m_listCloud[1].transform.position=new Vector2(100f,100f);
				
				} else {
								m_knifeH1.transform.position=new Vector2(m_knifeH1.transform.position.x,m_knifeH1.transform.position.y+m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y/2);
								// Wrong angle: same stop as for a figure above 19.
								iTween.MoveTo(m_knifeH1, iTween.Hash("x",3.26f, "time",0.4f,"easetype",iTween.EaseType.linear));

								yield return new WaitForSeconds(0.4f);
								m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								yield return new WaitForSeconds(0.2f);
								m_knifeH1.transform.position=new Vector2(100f,100f);
								m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_duringAnimation = false;

				}


				} else {
							m_knifeH1.transform.position=new Vector2(m_knifeH1.transform.position.x,m_knifeH1.transform.position.y+m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y/2);
							// Cloud 1 is already cleared, so the knife goes straight to -1.19 and
							// then on to cloud 0.
							iTween.MoveTo(m_knifeH1, iTween.Hash("x",-1.19f, "time",0.8f,"easetype",iTween.EaseType.linear));

							yield return new WaitForSeconds(0.8f);
							StartCoroutine(MouseKnifeH14());
				}
		
	}
	private IEnumerator MouseKnifeH14()
	{
		// Second step at level 1: cloud 0, the left cloud.
		string knum = m_listCloud[0].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[0].transform.localEulerAngles.z;
		
		if (m_listCloud [0].transform.position.x < 10f) {
			// The stop cases move no knife here. The cloud flashes child 2 for 0.2 s, and H1 is
			// parked.
			if (num > 19) {
				m_listCloud[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;	
				m_listCloud[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;	
				yield return new WaitForSeconds(0.2f);
				m_knifeH1.transform.position=new Vector2(100f,100f);
				m_listCloud[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;	
				m_listCloud[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;	
				m_duringAnimation = false;

			} else if (z < 92  && z > 88) {
								// Cut: H1 is sent to x -5.6, left of cloud 0 at -2.24, and the
								// split starts 0.5 s in.
								iTween.MoveTo(m_knifeH1, iTween.Hash("x",-5.6f, "time",0.8f,"easetype",iTween.EaseType.linear));

								yield return new WaitForSeconds(0.5f);
								m_listCloud[0].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled=true;	


								iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y",m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.transform.position.y-0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
								iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y",m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.transform.position.y+0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
								yield return new WaitForSeconds(0.55f);

								iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
								iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
								m_knifeH1.transform.position = new Vector2 (100f,100f);
								yield return new WaitForSeconds(0.35f);

				
							
								m_listCloud[0].transform.position=new Vector2(100f,100f);
								m_duringAnimation = false;
								Examize ();
				
				} else {
								m_listCloud[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;	
								m_listCloud[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;	
								yield return new WaitForSeconds(0.2f);
								m_knifeH1.transform.position=new Vector2(100f,100f);
								m_listCloud[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;	
								m_listCloud[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;					
								m_duringAnimation = false;
								
						
				}
		} else {

						// Cloud 0 is already cleared, so the knife runs to -5.6, and the check
						// follows after 0.85 s, just past the 0.8 s tween.
						iTween.MoveTo(m_knifeH1, iTween.Hash("x",-5.6f, "time",0.8f,"easetype",iTween.EaseType.linear));

						yield return new WaitForSeconds(0.85f);
						m_knifeH1.transform.position=new Vector2(100f,100f);
						m_duringAnimation = false;
						Examize ();
				}
	}
	private IEnumerator MouseKnifeH2()
	{
		// Last step at level 2: cloud 2, the rightmost.
		string knum = m_listCloud[2].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[2].transform.localEulerAngles.z;

		if (m_listCloud [2].transform.position.x < 10f) {
			if (num>19) {
				m_listCloud[2].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
				m_listCloud[2].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				yield return new WaitForSeconds(0.2f);
				m_knifeH1.transform.position=new Vector2(100f,100f);
				m_listCloud[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;	
				m_listCloud[2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;	
				m_duringAnimation = false;

			} else if (z < 92  && z > 88) {
								// Cut: the knife ends at 7.77, right of cloud 2 at 5.73.
								iTween.MoveTo(m_knifeH1, iTween.Hash("x",7.77f, "time",0.7f,"easetype",iTween.EaseType.linear));

								yield return new WaitForSeconds(0.4f);
								m_listCloud[2].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_listCloud[2].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								m_listCloud[2].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled=true;	

								iTween.MoveTo(m_listCloud[2].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y",m_listCloud[2].transform.GetChild(3).GetChild(0).gameObject.transform.position.y-0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
								iTween.MoveTo(m_listCloud[2].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y",m_listCloud[2].transform.GetChild(3).GetChild(1).gameObject.transform.position.y+0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
								yield return new WaitForSeconds(0.51f);
								// H1 is parked after the halves separate and before they shrink.
								m_knifeH1.transform.position = new Vector2 (100f, 100f);
						
								iTween.ScaleTo(m_listCloud[2].transform.GetChild(3).GetChild(0).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
								iTween.ScaleTo(m_listCloud[2].transform.GetChild(3).GetChild(1).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));						
								yield return new WaitForSeconds(0.31f);
								m_listCloud[2].transform.position=new Vector2(100f,100f);					
								m_duringAnimation = false;
								// In the level 2 chain, only this step calls Examize after a cut.
								// The earlier steps hand the knife on instead.
								Examize ();
				} else {
							m_listCloud[2].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
							m_listCloud[2].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
							yield return new WaitForSeconds(0.2f);
							m_knifeH1.transform.position=new Vector2(100f,100f);
							m_listCloud[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;	
							m_listCloud[2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;	
								m_duringAnimation = false;

				}
		} else {

				// Cloud 2 is already cleared: the knife slides to 7.77, waits 0.55 s, and the
				// check follows.
				iTween.MoveTo(m_knifeH1, iTween.Hash("x",7.77f, "time",0.5f,"easetype",iTween.EaseType.linear));

				yield return new WaitForSeconds(0.55f);
				m_knifeH1.transform.position=new Vector2(100f,100f);
				m_duringAnimation = false;
				Examize ();
				

			}
	}	




	private IEnumerator MouseKnifeH3()
	{

		// Middle step at level 2: cloud 1 at x 1.86.
		string knum = m_listCloud[1].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[1].transform.localEulerAngles.z;
		if (m_listCloud [1].transform.position.x < 10f) {
			// The stop cases move no knife. The cloud flashes, and H1 is parked.
			if (num > 19) {
				m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
				m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				yield return new WaitForSeconds(0.2f);
				m_knifeH1.transform.position=new Vector2(100f,100f);
				m_listCloud[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;	
				m_listCloud[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;	
				m_duringAnimation = false;
				

			}else if (z< 92 && z>88) {

								// Cut: the knife moves on to 4.73, between clouds 1 and 2 at 1.86
								// and 5.73.
								iTween.MoveTo(m_knifeH1, iTween.Hash("x",4.73f, "time",0.7f,"easetype",iTween.EaseType.linear));

								yield return new WaitForSeconds(0.4f);
								m_listCloud[1].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled=true;	

								iTween.MoveTo(m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y",m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject.transform.position.y-0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
								iTween.MoveTo(m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y",m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject.transform.position.y+0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));




								yield return new WaitForSeconds(0.3f);
								// Cloud 2's coroutine starts 0.33 s before cloud 1 is parked. Its
								// earliest Examize comes 0.55 s in, after the parking.
								StartCoroutine (MouseKnifeH2 ());
								iTween.ScaleTo(m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
								iTween.ScaleTo(m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
								yield return new WaitForSeconds(0.33f);
								m_listCloud[1].transform.position=new Vector2(100f,100f);
				} else {
								m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								yield return new WaitForSeconds(0.2f);
								m_knifeH1.transform.position=new Vector2(100f,100f);
								m_listCloud[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;	
								m_listCloud[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;	
								m_duringAnimation = false;


				}
		} else {
				// Cloud 1 is already cleared: the knife slides to 4.73, and then cloud 2 is
				// checked.
				iTween.MoveTo(m_knifeH1, iTween.Hash("x",4.73f, "time",0.5f,"easetype",iTween.EaseType.linear));

				yield return new WaitForSeconds(0.5f);
				StartCoroutine(MouseKnifeH2());
		}
		}	
	/// <summary>
	/// Level 2 chain: the knife moves from left to right over clouds 0, 1 and 2 through
	/// MouseKnifeH3 and MouseKnifeH2. Any block along the way stops the chain there.
	/// </summary>
	private IEnumerator MouseKnifeH4()
	{
		// First step at level 2: cloud 0, the leftmost, since H1 starts at x -6.08.
		string knum = m_listCloud[0].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[0].transform.localEulerAngles.z;
		if (m_listCloud [0].transform.position.x < 10f) {
			if (num > 19) {
				m_knifeH1.transform.position=new Vector2(m_knifeH1.transform.position.x,m_knifeH1.transform.position.y+m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y/2);
				// The knife stops at -3.26, 1.02 left of cloud 0 at -2.24, in 0.2 s.
				iTween.MoveTo(m_knifeH1, iTween.Hash("x",-3.26f, "time",0.2f,"easetype",iTween.EaseType.linear));

				yield return new WaitForSeconds(0.2f);
				m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
				m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				yield return new WaitForSeconds(0.2f);
				m_knifeH1.transform.position=new Vector2(100f,100f);
				m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
				m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
				m_duringAnimation = false;
				

			}else if (z< 92 && z>88) {
								m_knifeH1.transform.position=new Vector2(m_knifeH1.transform.position.x,m_knifeH1.transform.position.y+m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y/2);
								// Cut: the knife heads for 0.81, between clouds 0 and 1 at -2.24
								// and 1.86.
								iTween.MoveTo(m_knifeH1, iTween.Hash("x",0.81f, "time",0.8f,"easetype",iTween.EaseType.linear));

								yield return new WaitForSeconds(0.5f);
								m_listCloud[0].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled=true;	


								iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y",m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.transform.position.y-0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
								iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y",m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.transform.position.y+0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));

								yield return new WaitForSeconds(0.3f);
								// MouseKnifeH3 then carries the knife to cloud 1, and MouseKnifeH2
								// carries it to cloud 2. The earliest Examize in that chain comes
								// 1.05 s later, after this coroutine parks cloud 0 at 0.33 s.
								StartCoroutine(MouseKnifeH3());
								iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
								iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
								yield return new WaitForSeconds(0.33f);
							
								m_listCloud[0].transform.position=new Vector2(100f,100f);

				} else {
								// This wrong-angle case neither lifts nor moves the knife. It
								// waits 0.2 s, flashes cloud 0 and parks H1.
								yield return new WaitForSeconds(0.2f);						
								m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								yield return new WaitForSeconds(0.2f);
								m_knifeH1.transform.position=new Vector2(100f,100f);
								m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
								m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
								m_duringAnimation = false;

				}
				} else {
						m_knifeH1.transform.position=new Vector2(m_knifeH1.transform.position.x,m_knifeH1.transform.position.y+m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y/2);
						// Cloud 0 is already cleared: the knife is lifted and runs to 0.81 before
						// cloud 1 is checked.
						iTween.MoveTo(m_knifeH1, iTween.Hash("x",0.81f, "time",0.7f,"easetype",iTween.EaseType.linear));

						yield return new WaitForSeconds(0.7f);
						StartCoroutine(MouseKnifeH3());
				}
		} 
	/// <summary>
	/// The short delay comes before choosing the cloud. Levels 1 and 3 choose by the knife's x
	/// side, and a knife at exactly x = 0 matches no branch.
	/// </summary>
	private IEnumerator MouseKnifeV()
	{

		yield return new WaitForSeconds (0.1f);
		if (m_currentLevel == 0) {	
			// Level 0 has only cloud 0 and V1.
			StartCoroutine (MouseKnifeV1 (0, m_knifeV1));
		}
		if (m_currentLevel == 1) {
			// V1 is at x -2.24 and V2 at 2.24, so the sign of x picks cloud 0 or cloud 1.
			if(m_obj.transform.position.x<0){
				StartCoroutine (MouseKnifeV1 (0, m_knifeV1));
			}else if(m_obj.transform.position.x>0){
				StartCoroutine (MouseKnifeV1 (1, m_knifeV2));
			}
		}
		if (m_currentLevel == 2) {
			// Reads character 1 of the name. For example, "V2" gives "2" and sends V2 to cloud 1.
			if(m_obj.name.Substring(1,1)=="1"){
				StartCoroutine (MouseKnifeV1 (0, m_knifeV1));
			}else if(m_obj.name.Substring(1,1)=="2"){
				StartCoroutine (MouseKnifeV1 (1, m_knifeV2));
			}else if(m_obj.name.Substring(1,1)=="3"){
				StartCoroutine (MouseKnifeV1 (2, m_knifeV3));
			}
		}
		if (m_currentLevel == 3) {
			if(m_obj.transform.position.x<0){
				// At level 3 the vertical knife starts with the bottom cloud in its column: cloud
				// 2 on the left or cloud 3 on the right.
				StartCoroutine (MouseKnifeV41 (2, m_knifeV1));
			}else if(m_obj.transform.position.x>0){
				StartCoroutine (MouseKnifeV41 (3, m_knifeV2));
			}
		}
		}
	/// <summary>
	/// At level 3 the vertical knife rises from the bottom cloud a (2 or 3) to the one above it, a
	/// - 2. Clouds not at about 90 degrees are split here, which is the inverse of the horizontal
	/// test.
	/// </summary>
	private IEnumerator MouseKnifeV41(int a,GameObject obj)
	{
		
		
		// a is 2 or 3, a bottom-row cloud.
		string knum = m_listCloud[a].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[a].transform.localEulerAngles.z;
		if (m_listCloud [a].transform.position.x < 10f) {
			if (num > 19) {
				
				// The knife stops at y -1.95, 0.74 below the bottom row at -1.21.
				iTween.MoveTo(obj, iTween.Hash("y",-1.95f, "time",0.5f,"easetype",iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.5f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					yield return new WaitForSeconds(0.2f);
					obj.transform.position=new Vector2(100f,100f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	

					m_duringAnimation = false;
				

				}else if (z> 92 ||z<88) {
				// Cut: moving from -4.3 toward 1.6, the knife covers 5.9 units in 1 s. After the
				// 0.7 s wait it is near y -0.17, past the cloud's centre.
				iTween.MoveTo(obj, iTween.Hash("y",1.6f, "time",1f,"easetype",iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.7f);
					m_listCloud [a].transform.GetChild (3).gameObject.GetComponent<SpriteRenderer> ().enabled = false;
					m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
					m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
					
					// A vertical cut separates the halves in world x by 0.5 each.
					iTween.MoveTo (m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("x", m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo (m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("x", m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject.transform.position.x + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds (0.3f);					
					
					// MouseKnifeV42 reaches Examize at least 0.55 s after starting, which is later
					// than the 0.35 s this coroutine needs to park cloud a.
					StartCoroutine (MouseKnifeV42 (a -2, obj));
					
					iTween.ScaleTo (m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds (0.35f);
					
					m_listCloud [a].transform.position = new Vector2 (100f, 100f);
					
					
				} else {
					// A cloud at about 90 degrees stops the vertical knife in the same way a
					// figure above 19 does.
					iTween.MoveTo(obj, iTween.Hash("y",-1.95f, "time",0.5f,"easetype",iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.5f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					yield return new WaitForSeconds(0.2f);
					obj.transform.position=new Vector2(100f,100f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;					
					m_duringAnimation = false;
					
					
				}


		} else {
			
			// Cloud a is already cleared, so the knife rises straight to 1.6, between the rows,
			// and then meets the cloud above.
			iTween.MoveTo(obj, iTween.Hash("y",1.6f, "time",1f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(1f);
			StartCoroutine(MouseKnifeV42(a-2,obj));
		}
	}
	
	private IEnumerator MouseKnifeV42(int a,GameObject obj)
	{
		// a is now 0 or 1, the top cloud above the one just handled.
		string knum = m_listCloud[a].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[a].transform.localEulerAngles.z;

		if (m_listCloud [a].transform.position.x < 10f) {
			
			
			// The stop cases move no knife. The knife stays where MouseKnifeV41 left it, near y
			// 1.6, while the cloud flashes, and is then parked.
			if (num > 19) {

					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					yield return new WaitForSeconds(0.2f);
					obj.transform.position=new Vector2(100f,100f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_duringAnimation = false;
			
			}else if (z > 92 || z < 88) {
				
					// Cut: the knife continues to 4.88, above the top row at 2.3.
					iTween.MoveTo(obj, iTween.Hash("y",4.88f, "time",0.5f,"easetype",iTween.EaseType.linear));
					yield return new WaitForSeconds(0.3f);
					m_listCloud [a].transform.GetChild (3).gameObject.GetComponent<SpriteRenderer> ().enabled = false;
					m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
					m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject.GetComponent<SpriteRenderer> ().enabled = true;

					iTween.MoveTo (m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject, iTween.Hash ("x", m_listCloud [a].transform.GetChild (3).GetChild (0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo (m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject, iTween.Hash ("x", m_listCloud [a].transform.GetChild (3).GetChild (1).gameObject.transform.position.x +0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					yield return new WaitForSeconds (0.55f);
				
					iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
					iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
					// The knife is parked before the last wait, while the halves shrink.
					obj.transform.position=new Vector2(100f,100f);
					yield return new WaitForSeconds(0.35f);
					m_listCloud [a].transform.position = new Vector2 (100f, 100f);
					m_duringAnimation = false;
					Examize ();
				} else {
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					yield return new WaitForSeconds(0.2f);
					obj.transform.position=new Vector2(100f,100f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_duringAnimation = false;
					
				}
		
		} else {
			// The top cloud is already cleared, so the knife finishes its climb and the column
			// ends with a completion check.
			iTween.MoveTo(obj, iTween.Hash("y",4.88f, "time",0.5f,"easetype",iTween.EaseType.linear));
				
				yield return new WaitForSeconds(0.55f);
			obj.transform.position=new Vector2(100f,100f);
			m_duringAnimation = false;
			Examize ();
			
		}
	}
	/// <summary>
	/// Single-cloud vertical cut used at levels 0 to 2. After a cut or a pass through a cleared
	/// cloud it checks for completion.
	/// </summary>
	private IEnumerator MouseKnifeV1(int a,GameObject obj)
	{
		
		
		// a is 0, 1 or 2, and obj is the knife under that cloud.
		string knum = m_listCloud[a].transform.GetChild (3).name.Substring (1, 2);
		int num=int.Parse(knum);
		int z=(int)m_listCloud[a].transform.localEulerAngles.z;
		if (m_listCloud [a].transform.position.x < 10f) {
			if (num > 19) {
				// The knife stops at y -0.92, below the cloud centre at y 0, after rising from
				// -3.84.
				iTween.MoveTo(obj, iTween.Hash("y", -0.92f, "time",0.5f,"easetype",iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.5f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					yield return new WaitForSeconds(0.2f);
					obj.transform.position=new Vector2(100f,100f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;	

					m_duringAnimation = false;
				

				}else if (z > 92 ||z<88) {
				// Cut: the knife covers 6.87 units in 1 s. After the 0.7 s wait it is near y 0.97,
				// just past the centre at 0.
				iTween.MoveTo(obj, iTween.Hash("y", 3.03f, "time",1f,"easetype",iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.7f);
					m_listCloud[a].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled=true;	


					iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x",m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.x-0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
					iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x",m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.x+0.5f,"time",0.5f,"easetype",iTween.EaseType.linear));
					yield return new WaitForSeconds(0.55f);
					// The knife is parked once the halves have separated, before they shrink.
					obj.transform.position=new Vector2(100f,100f);
					
					iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject,iTween.Hash("x",0,"y",0,"time",0.4f,"easetype",iTween.EaseType.linear));
					iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject,iTween.Hash("x",0,"y",0,"time",0.4f,"easetype",iTween.EaseType.linear));
					// The 0.4 s wait equals the 0.4 s shrink, so the cloud is parked as the tween
					// ends.
					yield return new WaitForSeconds(0.4f);
					m_listCloud[a].transform.position=new Vector2(100f,100f);
					m_duringAnimation = false;
					Examize ();

				} else {
					// A cloud at about 90 degrees stops the vertical knife as a figure above 19
					// does.
					iTween.MoveTo(obj, iTween.Hash("y", -0.92f, "time",0.5f,"easetype",iTween.EaseType.linear));
					
					yield return new WaitForSeconds(0.5f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=false;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					yield return new WaitForSeconds(0.2f);
					obj.transform.position=new Vector2(100f,100f);
					m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled=true;	
					m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled=false;					
					m_duringAnimation = false;



				}
		} else {
			iTween.MoveTo(obj, iTween.Hash("y", 3.03f, "time",1f,"easetype",iTween.EaseType.linear));
			// The cloud is already cleared, so the knife rises through its full 1 s tween, and the
			// check follows after 1.1 s.
			yield return new WaitForSeconds(1.1f);
			obj.transform.position=new Vector2(100f,100f);
			m_duringAnimation = false;
			Examize ();
		}
	}

	/// <summary>
	/// Passes the test when every cloud is parked at x = 100. If any cloud is still on screen it
	/// does nothing, so failing is left to MouseGraph.
	/// </summary>
	private void Examize ()
	{
		m_enteronce = false;
		// With an empty m_listCloud the loop finds nothing, so the test passes as long as m_pass
		// is still false.
		for (int i = 0; i < m_listCloud.Count; i++) {
			// Exact float equality is deliberate: every removal writes exactly 100f, so a cloud
			// counts as cleared only when it has been parked there, and any other x, even a close
			// one, keeps the test open.
			if (m_listCloud [i].transform.position.x != 100f) {
				m_enteronce = true;
			}
		}

		// m_pass stops PassTrouble from running twice when two overlapping coroutines (for example
		// a horizontal cut chain and its follow-up) both reach Examize after the last cloud is
		// parked.
		if (m_enteronce == false && m_pass == false) {
			m_enteronce = true;
			PassTrouble ();
		}
	}
		
	/// <summary>
	/// Parks all knives and locks input until the next test. NewTest or the base class must clear
	/// m_duringAnimation again.
	/// </summary>
	private void PassTrouble ()
	{
		m_pass = true;	
		m_duringAnimation = true;
		// All five knives are parked, whether or not this layout used them.
		m_knifeH1.transform.position = new Vector2(100f,100f);
		m_knifeH2.transform.position = new Vector2(100f,100f);
		m_knifeV1.transform.position = new Vector2(100f,100f);			
		m_knifeV2.transform.position = new Vector2(100f,100f);	
		m_knifeV3.transform.position = new Vector2(100f,100f);	
		
		// Finish reads this flag to choose the success updates.
		m_currentTestIsCorrect = true;
		Finish ();
	}
		
	/// <summary>
	/// Reached only from MouseGraph after a figure numbered 19 or less is tapped. It parks the
	/// knives as PassTrouble does but leaves m_pass unset, and the false flag makes Finish take its
	/// failure branch.
	/// </summary>
	private void Failing ()
	{	
		m_duringAnimation = true;
		m_knifeH1.transform.position = new Vector2(100f,100f);
		m_knifeH2.transform.position = new Vector2(100f,100f);
		m_knifeV1.transform.position = new Vector2(100f,100f);			
		m_knifeV2.transform.position = new Vector2(100f,100f);	
		m_knifeV3.transform.position = new Vector2(100f,100f);	
		m_currentTestIsCorrect = false;
		Finish ();
	}



		private void InitAllfont ()
		{
		}

		/// <summary>
		/// Rebuilds the whole scene for the same m_currentTest. The cloud and figure lists must be
		/// emptied first because InitGraphPos indexes them from 0.
		/// </summary>
		protected override void NewTest ()
		{
			// Both lists are emptied first. Each figure is a child of its cloud, so a figure goes
			// down with its cloud as well as through its own list.
			DesstroyList(m_listCloud);
			DesstroyList(m_listGraph);

				// The templates and knives are destroyed too, since BuildSectionUI makes fresh
				// ones and the old ones would otherwise stay parked at (100, 100).
				Destroy (m_bj);
				Destroy (m_bj_border);
				Destroy (m_cloud);
				Destroy (m_graphsymmetry);
				Destroy (m_knifeH1);
				Destroy (m_knifeH2);
				Destroy (m_knifeV1);
				Destroy (m_knifeV2);
				Destroy (m_knifeV3);


				// m_currentTest, m_currentTestIsCorrect and m_listgraphnumber are not reset here,
				// so the rebuild reads the block for whichever test Finish left current.
				m_cloudwidth = 0;
				m_cloudheight = 0;
				m_knifeH = 0;
				m_knifeV = 0;
				m_enteronce = false;
				m_pass = false;
				m_click = false;
				m_click1 = false;
				m_click2 = false;			
				// Clearing the lock here reopens input after PassTrouble or Failing set it.
				m_duringAnimation = false;
				BuildSectionUI ();
				ChangeiOSConfirmButton (false);
		}
		/// <summary>
		/// Destroy is deferred to the end of the frame, while Clear empties the list at once, so
		/// rebuilding in the same frame is not affected by stale entries.
		/// </summary>
		private void DesstroyList(List<GameObject> list)
		{
		

			for(int i=0;i<list.Count;i++)
			{
			
			Destroy(list[i]);
			}
				
		list.Clear();
		
		}
		/// <summary>
		/// Finish calls this wrapper, which only forwards to the base class.
		/// </summary>
		private void UpdatePlayerOnFailure ()
		{
				base.UpdatePlayerOnFailure ();
		}
	
		private void StartAnimation ()
		{

		}

		/// <summary>
		/// Only a correct test advances the counter. For example, after the third success progress
		/// is 3 / 6 = 0.5. A failure leaves m_currentTest unchanged, so a redo repeats the same
		/// figures.
		/// </summary>
		private void Finish ()
		{
				if (m_currentTestIsCorrect) {
			
						m_currentTest++;
						// The float cast matters: int division would turn 5 / 6 into 0 instead of
						// about 0.83.
						float progress = (m_currentTest) / (float)(m_maxTest);
			
						base.UpdatePlayerOnSuccess ();
			
						base.UpdateStatusBarOnSuccess (progress);
				} else {
						// A failure updates the player and the status bar but leaves m_currentTest
						// where it was.
						UpdatePlayerOnFailure ();
						base.UpdateStatusBarOnFailure ();
				}
		}


		private IEnumerator WaitOnFailure ()
		{
				// WaitForSeconds counts scaled game time, so a Time.timeScale below 1 lengthens
				// this wait and every other wait in these coroutines.
				yield return new WaitForSeconds (1.0f);
				OnTestFinished ();
		}
}
