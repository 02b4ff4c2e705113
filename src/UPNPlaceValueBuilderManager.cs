/*
 * Runs a place-value exercise where each test shows a random 4-, 5- or 6-digit number, chosen by
 * GameController level 0, 1 or 2. The player sets each column's digit by picking a bead stack of
 * up to nine beads above that column's brace, or by pressing the column's zero button. Start loads
 * prefabs and draws the digits for all six tests at once into per-column int lists. BuildSectionUI
 * then clones off-screen templates into per-column GameObject lists, where index 0 is the ones
 * column. On desktop, MouseActions commits each column on a click; on a tablet, one confirm press
 * commits every previewed column. Either way RecordNumber writes the answer, SubmitAnswer checks
 * it and ends in PassTrouble or Failing, and NewTest tears the scene down and rebuilds it from
 * m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds on SectionManager and uses its p_assetBundle, p_player, p_redo, p_statusBar,
/// p_iOSConfirmButton, p_beaconMiddle and p_blocked members, plus its BuildCommonUI,
/// ChangeiOSConfirmButton and status-bar hooks. The overrides here supply loading, test generation,
/// layout, input handling and rebuilding for this section.
/// </summary>
public class UPNPlaceValueBuilderManager : SectionManager 
{
		//用于实例化的GameObject
		private GameObject m_obj,
						   m_bj2p,
						   m_bj_green,
                           m_bj_blue,
                           m_bj_pink1,
                           m_bj_pink2,
                           m_brace,
                           m_bj_tree,
                           m_breads,
                           m_zero,
                           m_text,

                           m_bj2pPrefabs,
                           m_bj_greenPrefabs,
                           m_bj_bluePrefabs,
                           m_bj_pink1Prefabs,
                           m_bj_pink2Prefabs,
                           m_bracePrefabs,
                           m_bj_treePrefabs,
                           m_breadsPrefabs,
                           m_zeroPrefabs,
                           m_textPrefabs,
                           m_obj2;

		

        /// <summary>
        /// m_maxTest sets how many numbers InitGameVariables draws and the denominator of the
        /// progress fraction in Finish. m_currentTest indexes the per-column digit lists.
        /// m_countcorrect stays 100 while every column matches and becomes 60 on any mismatch. m_a0
        /// to m_a5 are scratch digits, m_init is the column count (4, 5 or 6), and m_click counts
        /// desktop commits toward that count.
        /// </summary>
        private int m_maxTest = 6,
					m_currentTest,
                    m_currentLevel,
					m_countcorrect = 100,
	                m_a0,
	                m_a1,
	                m_a2,
	                m_a3,
					m_a4,
                    m_a5,
                    m_objnumber,
                    m_init,
                    m_click;

		private string m_objstr;
		
		/// <summary>
		/// m_duringAnimation blocks all input from the moment SubmitAnswer starts checking until
		/// NewTest clears it. m_enteronce and m_enteronce1 make Failing and PassTrouble run at most
		/// once per test, and NewTest resets both.
		/// </summary>
		private bool m_currentTestIsCorrect,
			         m_duringAnimation,
					 m_enteronce,
					 m_enteronce1;
		
		
		/// <summary>
		/// All per-column GameObject lists share one index: 0 is the ones column on the right, 1
		/// the tens, and so on up to 5 at level 2. m_listBraces holds the column bases and
		/// m_listBreads the template children taken from the breads instance. m_listIndividual
		/// through m_listLakh each hold nine bead clones, with bead 0 lowest.
		/// </summary>
		private List<GameObject> m_listBraces = new List<GameObject>();
        private List<GameObject> m_listBreads = new List<GameObject>();
        private List<GameObject> m_listIndividual = new List<GameObject>();
        private List<GameObject> m_listTen = new List<GameObject>();
        private List<GameObject> m_listHundred = new List<GameObject>();
        private List<GameObject> m_listThousand = new List<GameObject>();
        private List<GameObject> m_listTenThousand = new List<GameObject>();
        private List<GameObject> m_listLakh = new List<GameObject>();
        /// <summary>
        /// m_listText1 shows the target digit of each column, m_listText2 the label under each
        /// brace, and m_listText3 the answer that RecordNumber writes. m_listzero holds one zero
        /// button per column, named zero0, zero1 and so on.
        /// </summary>
        private List<GameObject> m_listText1 = new List<GameObject>();
        private List<GameObject> m_listText2 = new List<GameObject>();
        private List<GameObject> m_listText3 = new List<GameObject>();
        private List<GameObject> m_listzero = new List<GameObject>();
		
		/// <summary>
		/// Target digits for every test, drawn once by InitGameVariables and read at m_currentTest.
		/// Only the lists the level needs are filled: m_listtenthousand stays empty at level 0, and
		/// m_listlakh stays empty below level 2.
		/// </summary>
		private List<int> m_listindividual = new List<int>();
        private List<int> m_listten = new List<int>();
        private List<int> m_listhundred = new List<int>();
        private List<int> m_listthousand = new List<int>();
        private List<int> m_listtenthousand = new List<int>();
        private List<int> m_listlakh = new List<int>();
		
        //游戏开始
        private void Start() 
		{
            // The order matters. Prefabs must be loaded before BuildSectionUI instantiates them,
            // and the digits must exist before it reads m_currentTest. InitAllfont must change the
            // text prefab before any text clone is made from it.
            BuildCommonUI();
            LoadAssetBundle();      
	        InitGameVariables();
			// Starts at the first generated number; only a correct answer in Finish moves it on.
			m_currentTest = 0;
	        InitAllfont();
	        BuildSectionUI();
	    }
	
	    private void Update() 
		{
		}
		
		//获得所必须的资源和组件
		protected override void LoadAssetBundle() 
		{
            // Each asset is loaded by name from the base class's bundle, and BuildSectionUI
            // instantiates these fields directly.
            m_bj2pPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section2_bj2p");
            m_bj_greenPrefabs = p_assetBundle.LoadAsset<GameObject>("sectino2_bj_green");
            m_bj_bluePrefabs = p_assetBundle.LoadAsset<GameObject>("sectino2_bj_blue");
            m_bj_pink1Prefabs = p_assetBundle.LoadAsset<GameObject>("sectino2_bj_pink1");
            m_bj_pink2Prefabs = p_assetBundle.LoadAsset<GameObject>("sectino2_bj_pink2");
            m_bracePrefabs = p_assetBundle.LoadAsset<GameObject>("sectino2_brace");
            m_bj_treePrefabs = p_assetBundle.LoadAsset<GameObject>("sectino2_bj_tree");
            m_breadsPrefabs = p_assetBundle.LoadAsset<GameObject>("sectino2_breads");
            m_zeroPrefabs = p_assetBundle.LoadAsset<GameObject>("sectino2_zero");
            m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("sectino2_text");

        }
        /// <summary>
        /// Draws m_maxTest numbers for the current level, one digit per column. Ones and tens are
        /// drawn alike on every level; which higher columns get digits depends on the level.
        /// </summary>
        protected override void InitGameVariables()
        {
            // The level read here fixes the column count for the whole section: 0 gives four
            // columns, 1 gives five and 2 gives six.
            m_currentLevel = GameController.Instance.currentLevel;
            // All numbers are drawn up front, so a redo rebuilds exactly the same number.
            // Random.Range with int bounds excludes the upper bound, so each digit is 0 to 9.
            for (int i = 0; i < m_maxTest; i++)
            {
                m_a0 = UnityEngine.Random.Range(0, 10);
                m_listindividual.Add(m_a0);
                m_a1 = UnityEngine.Random.Range(0, 10);
                m_listten.Add(m_a1);
                // The two highest columns are never both zero. The top digit is drawn first, and
                // the next is redrawn while both are zero. For example, thousand 0 forces a
                // nonzero hundred, giving digits 0,7,4,2 that display as 742 once the leading zero
                // is hidden; thousand 3 accepts any hundred.
                if (m_currentLevel == 0)
                {
                    m_a3 = UnityEngine.Random.Range(0, 10);
                    m_listthousand.Add(m_a3);
                    do
                    {
                        m_a2 = UnityEngine.Random.Range(0, 10);
                    } while (m_a3 == 0 && m_a2 == 0);
                    m_listhundred.Add(m_a2);
                }
                // Level 1 applies the same rule one column higher, to ten-thousand and thousand;
                // hundred is drawn freely here.
                if (m_currentLevel == 1)
                {
                    m_a2 = UnityEngine.Random.Range(0, 10);
                    m_listhundred.Add(m_a2);
                    m_a4 = UnityEngine.Random.Range(0, 10);
                    m_listtenthousand.Add(m_a4);
                    do
                    {
                        m_a3 = UnityEngine.Random.Range(0, 10);
                    } while (m_a4 == 0 && m_a3 == 0);
                    m_listthousand.Add(m_a3);
                }
                // Level 2 applies the rule to the lakh and ten-thousand columns, leaving hundred
                // and thousand unconstrained.
                if (m_currentLevel == 2)
                {
                    m_a2 = UnityEngine.Random.Range(0, 10);
                    m_listhundred.Add(m_a2);
                    m_a3 = UnityEngine.Random.Range(0, 10);
                    m_listthousand.Add(m_a3);
                    m_a5 = UnityEngine.Random.Range(0, 10);
                    m_listlakh.Add(m_a5);
                    do
                    {
                        m_a4 = UnityEngine.Random.Range(0, 10);
                    } while (m_a5 == 0 && m_a4 == 0);
                    m_listtenthousand.Add(m_a4);
                }
            }
        }
        /// <summary>
        /// Clones nine beads per column from the children of the breads instance: child 0 feeds the
        /// ones column, child 1 the tens, and so on. The prefab therefore needs four children at
        /// level 0, five at level 1 and six at level 2. Each clone is named with a column letter A
        /// to F plus its bead index 0 to 8, and both input handlers parse that name to find the
        /// column and the stack height.
        /// </summary>
        void InitBreads()
        {
            // m_listBreads is only appended to here, so it must be empty on entry; NewTest clears
            // it before each rebuild.
            for (int i = 0; i < m_breads.transform.transform.childCount; i++)
            {
                m_listBreads.Add(m_breads.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < 9; i++)
            {
                // The local names do not match the target lists: the clone of child 0 goes to the
                // ones list, child 1 to tens, child 2 to hundreds and child 3 to thousands.
                GameObject tens = Instantiate(m_listBreads[0].gameObject);
                tens.name = "A" + i;
                m_listIndividual.Add(tens);
                GameObject hundreds = Instantiate(m_listBreads[1].gameObject);
                hundreds.name = "B" + i;
                m_listTen.Add(hundreds);
                GameObject thousand = Instantiate(m_listBreads[2].gameObject);
                thousand.name = "C" + i;
                m_listHundred.Add(thousand);
                GameObject tenThousand = Instantiate(m_listBreads[3].gameObject);
                tenThousand.name = "D" + i;
                m_listThousand.Add(tenThousand);
                // The ten-thousand and lakh lists stay empty on lower levels. That is why later
                // code guards every access to them with a level check.
                if (m_currentLevel == 1 || m_currentLevel == 2)
                {
                    GameObject tenThousand1 = Instantiate(m_listBreads[4].gameObject);
                    tenThousand1.name = "E" + i;
                    m_listTenThousand.Add(tenThousand1);
                }
                if (m_currentLevel == 2)
                {
                    GameObject lakh = Instantiate(m_listBreads[5].gameObject);
                    lakh.name = "F" + i;
                    m_listLakh.Add(lakh);
                }
            }
        }
        /// <summary>
        /// Builds the scene for the current test. It sets backgrounds and parks the brace, breads,
        /// zero and text templates at (100,100), then clones them per column. It fills in target
        /// digits and labels and lays everything out with level-specific x offsets. It runs from
        /// Start and again from NewTest, after everything has been destroyed.
        /// </summary>
        protected override void BuildSectionUI() 
		{
            // Puts the player back at the same start point each time a test is built.
            p_player.transform.position = new Vector2(-3.72f, 9f);
            // The bj2p instance is parked off-screen and only its sprite is used. That sprite
            // replaces the one on the scene object named Background, which must exist for
            // GameObject.Find to return it.
            m_bj2p = Instantiate(m_bj2pPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
            GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj2p.GetComponent<SpriteRenderer>().sprite;
            m_bj_green = Instantiate(m_bj_greenPrefabs, new Vector2(0, -3.76f), Quaternion.Euler(0, 0, 0));
            m_bj_blue = Instantiate(m_bj_bluePrefabs, new Vector3(0, -3.68f, -1), Quaternion.Euler(0, 0, 0));
            m_bj_pink1 = Instantiate(m_bj_pink1Prefabs, new Vector2(0, -6.05f), Quaternion.Euler(0, 0, 0));
            m_bj_pink2 = Instantiate(m_bj_pink2Prefabs, new Vector3(0, -6.2f, -1), Quaternion.Euler(0, 0, 0));
            // Templates parked at (100,100) serve only as sources for the per-column clones, and
            // NewTest destroys them along with the clones.
            m_brace = Instantiate(m_bracePrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
            m_bj_tree = Instantiate(m_bj_treePrefabs, new Vector2(0, -2.9f), Quaternion.Euler(0, 0, 0));
            m_breads = Instantiate(m_breadsPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
            m_zero = Instantiate(m_zeroPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
            m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));

            #region
            // Beads must be cloned before layout so that BracePos finds the stacks. This needs
            // m_breads, which was created just above.
            InitBreads();
 
            // m_init becomes the column count, matching the number of digit lists the level
            // filled.
            if (m_currentLevel == 0)
            {
                m_init = 4;
            }
            else if (m_currentLevel == 1)
            {
                m_init = 5;
            }
            else if (m_currentLevel == 2)
            {
                m_init = 6;
            }

            // Each column gets one brace, three text meshes (target digit, label, answer) and a
            // zero button. The tablet handler reads the zero button's column from character 4 of
            // its name; the desktop handler compares the whole name.
            for (int i = 0; i < m_init; i++)
            {
                GameObject cloneBrace = Instantiate(m_brace);               
                m_listBraces.Add(cloneBrace);

                GameObject cloneText = Instantiate(m_text);
                m_listText1.Add(cloneText);
                GameObject cloneText1 = Instantiate(m_text);
                m_listText2.Add(cloneText1);
                GameObject cloneText2 = Instantiate(m_text);
                m_listText3.Add(cloneText2);
                GameObject cloneZero = Instantiate(m_zero);
                cloneZero.name = "zero" + i;
                m_listzero.Add(cloneZero);
            }
            // Only the label texts get the larger font and colour; target and answer texts keep
            // the prefab's settings.
            for (int i = 0; i < m_listText2.Count; i++)
            {
                m_listText2[i].GetComponent<TextMesh>().fontSize = 40;
                m_listText2[i].GetComponent<TextMesh>().color = new Color(255f, 255f, 255f, 255f);
            }
            // Column 0 shows the ones digit of the current test. For example, digits ones 2, tens
            // 4, hundreds 7 and thousands 0 fill texts 0 to 3 with 2, 4, 7, 0.
            m_listText1[0].GetComponent<TextMesh>().text =m_listindividual[m_currentTest].ToString();
            m_listText2[0].GetComponent<TextMesh>().text = "个";
            m_listText1[1].GetComponent<TextMesh>().text = m_listten[m_currentTest].ToString();
            m_listText2[1].GetComponent<TextMesh>().text = "十";

            m_listText1[2].GetComponent<TextMesh>().text =m_listhundred[m_currentTest].ToString();
            m_listText2[2].GetComponent<TextMesh>().text ="百";
            m_listText1[3].GetComponent<TextMesh>().text = m_listthousand[m_currentTest].ToString();
            m_listText2[3].GetComponent<TextMesh>().text = "千";
            // The fifth and sixth columns are written only at the levels that created them; at
            // level 0 the text lists have no index 4 or 5.
            if (m_currentLevel == 1 || m_currentLevel == 2)
            {
                m_listText1[4].GetComponent<TextMesh>().text =m_listtenthousand[m_currentTest].ToString();
                m_listText2[4].GetComponent<TextMesh>().text = "万";

            }
            if (m_currentLevel == 2)
            {
                m_listText1[5].GetComponent<TextMesh>().text = m_listlakh[m_currentTest].ToString();
                // The sixth label spans two lines, so its font shrinks from 40 to 25.
                m_listText2[5].GetComponent<TextMesh>().fontSize = 25;
                m_listText2[5].GetComponent<TextMesh>().text = "十\n万";
            }

            // Level 0 layout: braces and zero buttons step 1.5 units left per column from x = 2.2.
            // The ones column lands at 2.2 and thousands at 2.2 - 1.5*3 = -2.3, with zero buttons
            // under the braces at y = -2.6.
            if (m_currentLevel == 0)
            {
                for (int i = m_listBraces.Count - 1; i > -1; i--)
                {
                    m_listBraces[i].transform.position = new Vector2(2.2f - 1.5f * i, -0.49f);
                    m_listzero[i].transform.position = new Vector2(2.2f - 1.5f * i, -2.6f);
                }

                // BracePos reads the braces' x positions, so it must run after the braces are
                // placed.
                BracePos();

                // Target digits are packed 0.7 apart leftward from x = 0.8 at y = 5.2, so they
                // read as a normal number with ones on the right. Labels follow the brace spacing,
                // 0.2 left of each brace.
                for (int i = m_listText1.Count - 1; i > -1; i--)
                {
                    m_listText1[i].transform.position = new Vector2(0.8f - i * 0.7f, 5.2f);
                    m_listText2[i].transform.position = new Vector2(2f - 1.5f * i, -2.9f);
                }
                // A top-column zero is hidden so the number shows no leading zero. The text still
                // holds "0", so SubmitAnswer compares against it as usual, and the generation rule
                // makes the next column nonzero.
                if (m_listthousand[m_currentTest] == 0)
                {
                    m_listText1[3].GetComponent<MeshRenderer>().enabled = false;
                }
            }

            else if (m_currentLevel == 1)
            {
                // With five columns the tree is stretched to 1.2 times its width. Columns start
                // further right, putting the leftmost at 2.9 - 1.5*4 = -3.1.
                m_bj_tree.transform.localScale = new Vector2(1.2f, 1f);
                for (int i = m_listBraces.Count - 1; i > -1; i--)
                {
                    m_listBraces[i].transform.position = new Vector2(2.9f - 1.5f * i, -0.49f);
                    m_listzero[i].transform.position = new Vector2(2.9f - 1.5f * i, -2.6f);
                }

                BracePos();

                // The fifth stack is placed here rather than in BracePos because it exists only
                // from level 1 on. It uses the same vertical formula against brace 4.
                for (int i = 0; i <  m_listTenThousand.Count; i++)
                {
                    m_listTenThousand[i].transform.position = new Vector2(m_listBraces[4].transform.position.x, m_bj_tree.transform.position.y+ m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y/2+ m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y *(i + 0.5f));
                }          
                for (int i = m_listText1.Count - 1; i > -1; i--)
                {
                    // Digits and labels start further right than at level 0 to make room for the
                    // extra column.
                    m_listText1[i].transform.position = new Vector2(1.2f - i * 0.7f, 5.2f);
                    m_listText2[i].transform.position = new Vector2(2.7f - 1.5f * i, -2.9f);
                }
                if (m_listtenthousand[m_currentTest] == 0)
                {
                    m_listText1[4].GetComponent<MeshRenderer>().enabled = false;
                }
            }

            else if (m_currentLevel == 2)
            {
                // Six columns widen the tree to 1.4 times its width and start at 3.7, putting
                // column 5 at 3.7 - 1.5*5 = -3.8.
                m_bj_tree.transform.localScale = new Vector2(1.4f, 1f);
                for (int i = m_listBraces.Count - 1; i > -1; i--)
                {
                    m_listBraces[i].transform.position = new Vector2(3.7f - 1.5f * i, -0.49f);
                    m_listzero[i].transform.position = new Vector2(3.7f - 1.5f * i, -2.6f);
                }

                BracePos();

                for (int i = 0; i < m_listTenThousand.Count; i++)
                {
                    m_listTenThousand[i].transform.position = new Vector2(m_listBraces[4].transform.position.x, m_bj_tree.transform.position.y+ m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2+ m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));
                }
                // The lakh stack uses brace 5 with the same stacking as every other column.
                for (int i = 0; i < m_listLakh.Count; i++)
                {
                    m_listLakh[i].transform.position = new Vector2(m_listBraces[5].transform.position.x, m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));
                }
                for (int i = m_listText1.Count - 1; i > -1; i--)
                {
                    m_listText1[i].transform.position = new Vector2(1.4f - i * 0.7f, 5.2f);
                    m_listText2[i].transform.position = new Vector2(3.5f - 1.5f * i, -2.9f);
                }
                // Shifts the two-line label 0.08 right and 0.08 up, after the shared loop has
                // placed it.
                m_listText2[5].transform.position = new Vector2(m_listText2[5].transform.position.x + 0.08f, m_listText2[5].transform.position.y + 0.08f);
                // Hides a leading zero in the six-digit case, as at the lower levels.
                if (m_listlakh[m_currentTest] == 0)
                {
                    m_listText1[5].GetComponent<MeshRenderer>().enabled = false;
                }
            }
            #endregion
        }
		/// <summary>
		/// Stacks the beads of the ones to thousands columns above their braces. Bead i is centred
		/// at the tree sprite's top edge plus (i + 0.5) bead heights, so bead 0 sits just on the
		/// tree and bead 8 is 8.5 heights up. Every column takes its bead height from child 1 of
		/// the first breads template.
		/// </summary>
		void BracePos()
		{
			for(int i = 0; i < m_listIndividual.Count;i++)
			{
				m_listIndividual[i].transform.position = new Vector2(m_listBraces[0].transform.position.x, m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));
			}
			
			for(int i = 0; i < m_listTen.Count;i++)
			{
				m_listTen[i].transform.position = new Vector2(m_listBraces[1].transform.position.x, m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));
			}
			for(int i = 0; i < m_listHundred.Count;i++)
			{
				m_listHundred[i].transform.position = new Vector2(m_listBraces[2].transform.position.x, m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));	
			}
			for(int i = 0; i < m_listThousand.Count;i++)
			{
				m_listThousand[i].transform.position = new Vector2(m_listBraces[3].transform.position.x, m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));	
			}

		}
        /// <summary>
        /// Rebuilds the current test without advancing m_currentTest, so the same number appears
        /// again; the correct flag is cleared first.
        /// </summary>
        void RedoCurrentTest()
        {
            m_currentTestIsCorrect = false;
            NewTest();
        }
        /// <summary>
        /// Tablet input works in two stages. An enter on a bead previews beads 0 up to it in that
        /// column (child 2) and shows the confirm button; an enter on a zero button clears that
        /// column's preview. A down on the confirm button then commits every column from its
        /// preview and starts SubmitAnswer. Beads and zero buttons each carry three child sprites,
        /// and a button's state is which of them is enabled.
        /// </summary>
        void iOSMouseActions(GameObject sender, string eventString)
        {
            // m_obj keeps pointing at the last non-confirm sender, so a confirm press does not
            // replace it.
            if (sender != p_iOSConfirmButton)
            {
                m_obj = sender;
            }
            // The first letter of the name picks the column: A to F for beads. Zero buttons start
            // with z and are handled further down.
            string name = sender.name.Substring(0, 1);
            if (sender != p_iOSConfirmButton)
            {
                if (name == "A" || name == "B" || name == "C" || name == "D" || name == "E"||name=="F")
                {
                    if (eventString == "enter")
                    {
                        ChangeiOSConfirmButton(true);
                        m_obj = sender;                    
                        if (name == "A")
                        {
                            // Resets this column's zero button. If it was never pressed (child 0
                            // off) it returns to its resting sprite, child 1; if child 0 is on it
                            // stays on. Either way its child 2 highlight is cleared, so touching a
                            // bead cancels a zero choice in the same column.
                            if(!  m_listzero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                            else if(m_listzero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listzero[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            // Clears any earlier preview in this column before the new one is
                            // drawn. If the column is committed (bead 0 shows child 1) or its zero
                            // button is disabled, all beads lose children 0 and 2; otherwise each
                            // returns to child 0. Without this, touching a lower bead after a
                            // higher one would leave the higher beads lit and inflate the count at
                            // confirm time.
                            for(int i =0; i <9;i++)
                            {
                                if(m_listIndividual[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (! m_listzero[0].GetComponent<BoxCollider2D>().enabled))
                                {
                                    m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                    m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                                else
                                {
                                    m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                    m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }

                        // Tens column: same reset as the ones column, against zero button 1 and
                        // the tens beads.
                        if (name == "B")
                        {
                            if (!m_listzero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[1].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                            else if (m_listzero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listzero[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[1].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            for (int i = 0; i < 9; i++)
                            {
                                if (m_listTen[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[1].GetComponent<BoxCollider2D>().enabled))
                                {
                                    m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                    m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                                else
                                {
                                    m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                    m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }

                        // Hundreds column, using zero button 2.
                        if (name == "C")
                        {
                            if (!m_listzero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[2].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                            else if (m_listzero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listzero[2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[2].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            for (int i = 0; i < 9; i++)
                            {
                                if (m_listHundred[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[2].GetComponent<BoxCollider2D>().enabled))
                                {
                                    m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                    m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                                else
                                {
                                    m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                    m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }

                        // Thousands column, using zero button 3.
                        if (name == "D")
                        {
                            if (!m_listzero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[3].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[3].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                            else if (m_listzero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listzero[3].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[3].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            for (int i = 0; i < 9; i++)
                            {
                                if (m_listThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[3].GetComponent<BoxCollider2D>().enabled))
                                {
                                    m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                    m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                                else
                                {
                                    m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                    m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                        // Column E beads exist only at levels 1 and 2, so the bead loop is
                        // level-guarded. Zero button 4 is touched first, which is reachable only
                        // because an E bead can be entered only at those levels.
                        if (name == "E")
                        {
                            if (!m_listzero[4].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[4].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[4].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[4].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                            else if (m_listzero[4].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[4].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listzero[4].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[4].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            for (int i = 0; i < 9; i++)
                            {
                                if(m_currentLevel==1 || m_currentLevel == 2)
                                {
                                    if (m_listTenThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[4].GetComponent<BoxCollider2D>().enabled))
                                    {
                                        m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                        m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                    }
                                    else
                                    {
                                        m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                        m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                    }
                                }
                            }
                        }
                        // Column F beads exist only at level 2, where zero button 5 also exists.
                        if (name == "F")
                        {
                            if (!m_listzero[5].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[5].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[5].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[5].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            }
                            else if (m_listzero[5].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                            {
                                m_listzero[5].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listzero[5].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                m_listzero[5].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            for (int i = 0; i < 9; i++)
                            {
                                if (m_currentLevel == 2)
                                {
                                    if (m_listLakh[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[5].GetComponent<BoxCollider2D>().enabled))
                                    {
                                        m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                        m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                    }
                                    else
                                    {
                                        m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                        m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                    }
                                }

                            }
                        }
                        // After the reset, the digit after the letter is the bead index, so
                        // entering B3 previews tens beads 0 to 3, later recorded as 4. Only one
                        // character is parsed, which is enough for indices 0 to 8.
                        if (m_obj.name.Substring(0, 1) == "A")
                        {
                            FlashButton(m_listIndividual, int.Parse(m_obj.name.Substring(1, 1)));
                        }
                        if (m_obj.name.Substring(0, 1) == "B")
                        {
                            FlashButton(m_listTen, int.Parse(m_obj.name.Substring(1, 1)));
                        }
                        if (m_obj.name.Substring(0, 1) == "C")
                        {
                            FlashButton(m_listHundred, int.Parse(m_obj.name.Substring(1, 1)));
                        }
                        if (m_obj.name.Substring(0, 1) == "D")
                        {
                            FlashButton(m_listThousand, int.Parse(m_obj.name.Substring(1, 1)));
                        }
                        // E and F previews are drawn only at levels where those lists hold beads.
                        if (m_currentLevel == 1 || m_currentLevel==2)
                        {
                            if (m_obj.name.Substring(0, 1) == "E")
                            {
                                FlashButton(m_listTenThousand, int.Parse(m_obj.name.Substring(1, 1)));
                            }
                        }
                        if(m_currentLevel == 2)
                        {
                            if (m_obj.name.Substring(0, 1) == "F")
                            {
                                FlashButton(m_listLakh, int.Parse(m_obj.name.Substring(1, 1)));
                            }
                        }
                    }
                }
            }
            // Zero buttons are recognised by their first two characters; character 4 of a name
            // like zero2 is the column number.
            string str = sender.name.Substring(0, 2);
            if (sender != p_iOSConfirmButton&&str == "ze")
            {
                if (eventString == "enter")
                {
                    m_objnumber = -1;
                    m_objstr = "ze";
                    ChangeiOSConfirmButton(true);
                    m_obj = sender;
                    // Entering a zero button clears the matching column's bead preview with the
                    // same reset the bead branch uses. The column then has no lit beads at confirm
                    // time and is recorded as 0.
                    if (m_obj.name.Substring(4, 1) == "0")
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            if (m_listIndividual[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[0].GetComponent<BoxCollider2D>().enabled))
                            {
                                m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            else
                            {
                                m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                    if (m_obj.name.Substring(4, 1) == "1")
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            if (m_listTen[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[1].GetComponent<BoxCollider2D>().enabled))
                            {
                                m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            else
                            {
                                m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                    if (m_obj.name.Substring(4, 1) == "2")
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            if (m_listHundred[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[2].GetComponent<BoxCollider2D>().enabled))
                            {
                                m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            else
                            {
                                m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                    if (m_obj.name.Substring(4, 1) == "3")
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            if (m_listThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[3].GetComponent<BoxCollider2D>().enabled))
                            {
                                m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            else
                            {
                                m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                        }
                    }
                    // Columns 4 and 5 are reset only at the levels that fill their bead lists.
                    if (m_obj.name.Substring(4, 1) == "4")
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            if (m_currentLevel == 1 || m_currentLevel == 2)
                            {
                                if (m_listTenThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[4].GetComponent<BoxCollider2D>().enabled))
                                {
                                    m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                    m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                                else
                                {
                                    m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                    m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                    }
                    if (m_obj.name.Substring(4, 1) == "5")
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            if (m_currentLevel == 2)
                            {
                                if (m_listLakh[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[5].GetComponent<BoxCollider2D>().enabled))
                                {
                                    m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                    m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                                else
                                {
                                    m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                    m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                    }
                    if (m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                    {
                        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                        m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                        m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    }
                    // The zero button ends on child 2, its highlight, as the visible mark of the
                    // choice. The confirm step never reads it: a column counts as zero simply
                    // because none of its beads show child 2.
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

                    m_objstr = m_obj.name;
                    m_obj2 = m_obj;

                }
            }
        
            // Confirm press: each column is committed from its preview. The counter starts at -1
            // and adds one per bead showing child 2, and previews always light beads 0 to n, so
            // the result is the top lit index. For example, beads 0 to 3 lit gives x = 3:
            // FlashButton1 commits four beads and RecordNumber writes 4. No beads lit leaves x =
            // -1: the column is cleared and RecordNumber writes 0.
            if (sender == p_iOSConfirmButton && eventString == "down")
            {              
                    ChangeiOSConfirmButton(false);
   
                int x = -1;
                for(int i = 0;i < m_listIndividual.Count; i++)
                {
                    if(m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled)
                    {
                        x++;
                    }
                }
                if (x != -1)
                {
                    FlashButton1(m_listIndividual, x);
                    // Committing by beads also disables this column's zero button, so the column
                    // cannot change afterwards.
                    m_listzero[0].GetComponent<BoxCollider2D>().enabled = false;
                    RecordNumber(x, 0);
                }
                else
                {
                    FlashButton2(m_listIndividual);
                    RecordNumber(x, 0);
                }

                // Each column is resolved on its own, so a column the player never touched still
                // records 0.
                int y = -1;
                for (int i = 0; i < m_listTen.Count; i++)
                {
                    if (m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled)
                    {
                        y++;
                    }
                }
                if (y != -1)
                {
                    FlashButton1(m_listTen, y);
                    m_listzero[1].GetComponent<BoxCollider2D>().enabled = false;
                    RecordNumber(y, 1);
                }
                else
                {
                    FlashButton2(m_listTen);
                    RecordNumber(y, 1);
                }

                int z = -1;
                for (int i = 0; i < m_listHundred.Count; i++)
                {
                    if (m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled)
                    {
                        z++;
                    }
                }
                if (z != -1)
                {
                    FlashButton1(m_listHundred, z);
                    m_listzero[2].GetComponent<BoxCollider2D>().enabled = false;
                    RecordNumber(z, 2);
                }
                else
                {
                    FlashButton2(m_listHundred);
                    RecordNumber(z, 2);
                }

                int a = -1;
                for (int i = 0; i < m_listThousand.Count; i++)
                {
                    if (m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled)
                    {
                        a++;
                    }
                }
                if (a != -1)
                {
                    FlashButton1(m_listThousand, a);
                    m_listzero[3].GetComponent<BoxCollider2D>().enabled = false;
                    RecordNumber(a, 3);
                }
                else
                {
                    FlashButton2(m_listThousand);
                    RecordNumber(a, 3);
                }
                // Columns 4 and 5 are committed only at the levels that have them, so m_listzero
                // is never indexed past its last column.
                if (m_currentLevel == 1 || m_currentLevel == 2)
                {
                    int m = -1;
                    for (int i = 0; i < m_listTenThousand.Count; i++)
                    {

                        if (m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled)
                        {
                            m++;
                        }
                    }
                    if (m != -1)
                    {
                        FlashButton1(m_listTenThousand, m);
                        m_listzero[4].GetComponent<BoxCollider2D>().enabled = false;
                        RecordNumber(m, 4);
                    }
                    else
                    {
                        FlashButton2(m_listTenThousand);
                        RecordNumber(m, 4);
                    }
                }
                if(m_currentLevel == 2)
                {
                    int b = -1;
                    for (int i = 0; i < m_listLakh.Count; i++)
                    {
                        if (m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled)
                        {
                            b++;
                        }
                    }
                    if (b != -1)
                    {
                        FlashButton1(m_listLakh, b);
                        m_listzero[5].GetComponent<BoxCollider2D>().enabled = false;
                        RecordNumber(b, 5);
                    }
                    else
                    {
                        FlashButton2(m_listLakh);
                        RecordNumber(b, 5);
                    }
                }

                // Every level takes the same path: one confirm press submits the whole answer.
                if (m_currentLevel == 0)
                {
                    StartCoroutine(SubmitAnswer());
                }
                else if (m_currentLevel == 1)
                {
                    StartCoroutine(SubmitAnswer());
                }
                else if (m_currentLevel == 2)
                {
                    StartCoroutine(SubmitAnswer());
                }
            }
        }
        /// <summary>
        /// Preview: beads 0 to a show child 2 only. Beads above a are left as they are, so the
        /// tablet path resets the column first, and on desktop the exit handler clears uncommitted
        /// columns between hovers.
        /// </summary>
        void FlashButton(List<GameObject> list, int a)
        {
            for (int i = 0; i < a + 1; i++)
            {
                list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
            
        }

        /// <summary>
        /// Commit: beads 0 to a show child 1, then every bead in the column has children 0 and 2
        /// hidden and its collider disabled. A lit child 1 on bead 0 is what the reset loops test
        /// to spot a committed column. For example, a = 5 leaves six beads showing child 1 and the
        /// other three blank.
        /// </summary>
        void FlashButton1(List<GameObject> list, int a)
        {
            for (int i = 0; i < a + 1; i++)
            {
                list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetComponent<BoxCollider2D>().enabled = false;
                list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }

        }

        /// <summary>
        /// Commit as zero: every bead in the column is blanked and loses its collider, so no bead
        /// is left showing child 1.
        /// </summary>
        void FlashButton2(List<GameObject> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                list[i].GetComponent<BoxCollider2D>().enabled = false;
            }

        }

        //鼠标事件
        protected override	void MouseActions(GameObject sender, string eventString) 
		{


            // Input is dropped entirely while SubmitAnswer runs, before the base class sees it.
            if (m_duringAnimation) 
			{
				return;
			}
			
			// The base class handles the event first; p_blocked is checked only afterwards.
			base.MouseActions(sender, eventString);

			if (p_blocked) 
			{
				return;
			}
			// Redo rebuilds the current test and hides the confirm button.
			if (sender == p_redo && eventString == "down")
			{
				RedoCurrentTest();
                ChangeiOSConfirmButton(false);
            }
			
			// Events from status-bar children are left to the base class.
			if (sender.transform.parent == p_statusBar.transform) 
			{
				return;
			}
            // Tablets use the preview-then-confirm flow; other platforms commit each column with a
            // click.
            if (ResourceManager.Instance.isTablet)
            {
                iOSMouseActions(sender, eventString);
            }
            else
			{
                //鼠标事件
                string name = sender.name.Substring(0, 1);
                // Desktop beads: enter previews beads 0 up to the hovered one, down commits that
                // preview, and exit restores every uncommitted column.
                if (name == "A" || name == "B" || name == "C" || name == "D" || name == "E" || name == "F")
                {
                    if (eventString == "enter")
                    {
                        m_obj = sender;
                        if (m_obj.name.Substring(0, 1) == "A")
                        {
                            FlashButton(m_listIndividual, int.Parse(m_obj.name.Substring(1, 1)));
                        }
                        if (m_obj.name.Substring(0, 1) == "B")
                        {
                            FlashButton(m_listTen, int.Parse(m_obj.name.Substring(1, 1)));
                        }
                        if (m_obj.name.Substring(0, 1) == "C")
                        {
                            FlashButton(m_listHundred, int.Parse(m_obj.name.Substring(1, 1)));
                        }
                        if (m_obj.name.Substring(0, 1) == "D")
                        {
                            FlashButton(m_listThousand, int.Parse(m_obj.name.Substring(1, 1)));
                        }
                        if (m_currentLevel == 1 || m_currentLevel == 2)
                        {
                            if (m_obj.name.Substring(0, 1) == "E")
                            {
                                FlashButton(m_listTenThousand, int.Parse(m_obj.name.Substring(1, 1)));
                            }
                        }
                        if (m_currentLevel == 2)
                        {
                            if (m_obj.name.Substring(0, 1) == "F")
                            {
                                FlashButton(m_listLakh, int.Parse(m_obj.name.Substring(1, 1)));
                            }
                        }


                    }
                    // The down acts on m_obj from the last enter, not on the sender. Each commit
                    // adds to m_click and disables that column's beads and zero button. For
                    // example, clicking C6 shows hundreds beads 0 to 6 with child 1, and
                    // RecordNumber writes 7 as the hundreds answer.
                    if (eventString == "down")
                    {
                        m_click++;
                        if (m_obj.name.Substring(0, 1) == "A")
                        {
                            FlashButton1(m_listIndividual, int.Parse(m_obj.name.Substring(1, 1)));
                            m_listzero[0].GetComponent<BoxCollider2D>().enabled = false;
                            RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 0);
                        }
                        if (m_obj.name.Substring(0, 1) == "B")
                        {
                            FlashButton1(m_listTen, int.Parse(m_obj.name.Substring(1, 1)));
                            m_listzero[1].GetComponent<BoxCollider2D>().enabled = false;
                            RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 1);
                        }
                        if (m_obj.name.Substring(0, 1) == "C")
                        {
                            FlashButton1(m_listHundred, int.Parse(m_obj.name.Substring(1, 1)));
                            m_listzero[2].GetComponent<BoxCollider2D>().enabled = false;
                            RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 2);
                        }

                        if (m_obj.name.Substring(0, 1) == "D")
                        {
                            FlashButton1(m_listThousand, int.Parse(m_obj.name.Substring(1, 1)));
                            m_listzero[3].GetComponent<BoxCollider2D>().enabled = false;
                            RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 3);
                        }
                        if (m_currentLevel == 1 || m_currentLevel == 2)
                        {
                            if (m_obj.name.Substring(0, 1) == "E")
                            {
                                FlashButton1(m_listTenThousand, int.Parse(m_obj.name.Substring(1, 1)));
                                m_listzero[4].GetComponent<BoxCollider2D>().enabled = false;
                                RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 4);
                            }
                        }
                        if (m_currentLevel == 2)
                        {
                            if (m_obj.name.Substring(0, 1) == "F")
                            {
                                FlashButton1(m_listLakh, int.Parse(m_obj.name.Substring(1, 1)));
                                m_listzero[5].GetComponent<BoxCollider2D>().enabled = false;
                                RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 5);
                            }
                        }

                    }
                    // Exit resets all columns, not just the hovered one. A column whose bead 0
                    // shows child 1, or whose zero button is disabled, loses children 0 and 2 but
                    // keeps child 1. Any other column goes back to child 0, which removes a
                    // preview once the pointer leaves.
                    if (eventString == "exit")
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            if(m_listIndividual[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled|| (!m_listzero[0].GetComponent<BoxCollider2D>().enabled))
                            {
                                m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            else
                            {
                                m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }

                            if (m_listTen[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[1].GetComponent<BoxCollider2D>().enabled))
                            {
                                m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            else
                            {
                                m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }

                            if (m_listHundred[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[2].GetComponent<BoxCollider2D>().enabled))
                            {
                                m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            else
                            {
                                m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }

                            if (m_listThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[3].GetComponent<BoxCollider2D>().enabled))
                            {
                                m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }
                            else
                            {
                                m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            }

                            if (m_currentLevel == 1 || m_currentLevel == 2)
                            {
                                if (m_listTenThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[4].GetComponent<BoxCollider2D>().enabled))
                                {
                                    m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                    m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                                else
                                {
                                    m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                    m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }

                            if (m_currentLevel == 2)
                            {
                                if (m_listLakh[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || (!m_listzero[5].GetComponent<BoxCollider2D>().enabled))
                                {
                                    m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                    m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                                else
                                {
                                    m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                    m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                    }
                }
                //0键
                string strIndividual = sender.name.Substring(0, 2);
                // Zero buttons: enter highlights with child 2, down commits zero for the column,
                // and exit shows child 0 if the button was pressed or child 1 if not.
                if (strIndividual == "ze")
                {
                    if (eventString == "enter")
                    {
                        m_obj = sender;
                        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                        m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

                    }
                    // Pressing zero disables only this button's collider and blanks the column's
                    // beads through FlashButton2. RecordNumber(-1, n) writes 0 because it adds
                    // one.
                    if (eventString == "down")
                    {
                        m_click++;
                        m_obj.GetComponent<BoxCollider2D>().enabled = false;
                        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                        m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        // The full name picks the column; zero4 and zero5 exist only at levels
                        // whose bead lists are filled.
                        if (m_obj.name == "zero0")
                        {
                            FlashButton2(m_listIndividual);
                            RecordNumber(-1, 0);
                        }
                        else if (m_obj.name == "zero1")
                        {
                            FlashButton2(m_listTen);
                            RecordNumber(-1, 1);

                        }
                        else if (m_obj.name == "zero2")
                        {
                            FlashButton2(m_listHundred);
                            RecordNumber(-1, 2);
                        }
                        else if (m_obj.name == "zero3")
                        {
                            FlashButton2(m_listThousand);
                            RecordNumber(-1, 3);
                        }
                        else if (m_obj.name == "zero4")
                        {
                            FlashButton2(m_listTenThousand);
                            RecordNumber(-1, 4);
                        }
                        else if (m_obj.name == "zero5")
                        {
                            FlashButton2(m_listLakh);
                            RecordNumber(-1, 5);
                        }


                    }
                    if (eventString == "exit")
                    {
                        // Child 0 stays lit after a press, so a pressed button keeps its pressed
                        // look on exit while an unpressed one returns to child 1.
                        if (m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
                        {
                            m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                            m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

                        }
                        else
                        {
                            m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                            m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                            m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                }
                // Runs after every desktop event. When the commit count equals the column count
                // (4, 5 or 6), the answer is checked. The test is equality, so only that exact
                // count triggers it, and NewTest resets the count to 0.
                if (m_currentLevel == 0)
                {
                    if (m_click == 4)
                    {
                        StartCoroutine(SubmitAnswer());
                    }
                }
                else if (m_currentLevel == 1)
                {
                    if (m_click == 5)
                    {
                        StartCoroutine(SubmitAnswer());
                    }
                }
                else if (m_currentLevel == 2)
                {
                    if (m_click == 6)
                    {
                        StartCoroutine(SubmitAnswer());
                    }
                }

            }

        }
        
        /// <summary>
        /// Writes column n's answer as m + 1, where m is the top committed bead index or -1 for
        /// none. So m = 0 gives "1", m = 8 gives "9" and m = -1 gives "0". SubmitAnswer compares
        /// this text with the target digit's text.
        /// </summary>
        void RecordNumber(int m,int n)
        {
     
            int a = m + 1;
            m_listText3[n].GetComponent<TextMesh>().text = a + string.Empty;
        }
        /// <summary>
        /// Sets the font and its material on the loaded text prefab itself, so every text
        /// instantiated from it afterwards inherits them. It therefore has to run before
        /// BuildSectionUI.
        /// </summary>
        void InitAllfont()
        {
            m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
		//进入下一个test
        protected override void NewTest ()
		{
            // Destroys every clone, template and background that BuildSectionUI created, clears
            // the lists, then rebuilds. The clearing matters: InitBreads and the column loop
            // append to these lists, so leftover destroyed entries would sit at index 0 onward and
            // catch every index-based lookup.
            DesstroyList(m_listBraces);
            DesstroyList(m_listBreads);
            DesstroyList(m_listIndividual);
            DesstroyList(m_listTen);
            DesstroyList(m_listHundred);
            DesstroyList(m_listThousand);
            DesstroyList(m_listTenThousand);
            DesstroyList(m_listLakh);
            DesstroyList(m_listzero);
            DesstroyList(m_listText1);
            DesstroyList(m_listText2);
            DesstroyList(m_listText3);            
            // Destroying templates and backgrounds too lets BuildSectionUI recreate each of them
            // once, without duplicates.
            Destroy(m_bj2p);            
            Destroy(m_bj_green);
            Destroy(m_bj_blue);
            Destroy(m_bj_pink1);
            Destroy(m_bj_pink2);
            Destroy(m_brace);
            Destroy(m_bj_tree);
            Destroy(m_breads);
            Destroy(m_zero);
            Destroy(m_text);
            // Resets per-test state: input is accepted again, the desktop commit count starts
            // over, the answer counts as correct until a mismatch, and PassTrouble or Failing may
            // run once more.
            m_duringAnimation = false;
            m_init = 0;
            m_click = 0;
            m_countcorrect = 100;
            m_enteronce = false;
            m_enteronce1 = false;           
			BuildSectionUI();
            // Hides any confirm button a tablet preview left showing.
            ChangeiOSConfirmButton(false);
        }
        /// <summary>
        /// Destroys each object in the list and empties it. Unity defers Destroy until after the
        /// current update, so the objects linger briefly after this returns.
        /// </summary>
        void DesstroyList(List<GameObject> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i]);
            }
            list.Clear();
        }
		//游戏失败，重置玩家状态
		private void UpdatePlayerOnFailure() 
		{
			// Passes straight to the base implementation; Finish calls this version after a failed
			// test.
			base.UpdatePlayerOnFailure();
		}
		
		//开始动画
		private void StartAnimation() 
		{
            
		}

		//游戏进入下一轮
		private void Finish()  
		{
            // On success the counter advances and the status bar gets the fraction of tests
            // passed. On failure m_currentTest stays the same, so any rebuild shows the same
            // number.
            if (m_currentTestIsCorrect)
            {

                m_currentTest++;

                // Both values are cast to float to avoid integer division, which would give 0
                // until the last test; for example 3 of 6 gives 0.5.
                float m_currentTest1 = (float)m_currentTest / (float)m_maxTest;

                base.UpdatePlayerOnSuccess();
                base.UpdateStatusBarOnSuccess(m_currentTest1);
            }
            else
            {
                UpdatePlayerOnFailure();
                base.UpdateStatusBarOnFailure();
            }
        }
		
		//等待失败
		private IEnumerator WaitOnFailure() 
		{
			// Waits one second, then tells the base class the test is over.
			yield return new WaitForSeconds (1.0f);
			base.OnTestFinished ();
		}
        //判断对错
        private IEnumerator SubmitAnswer()
        {
            // Checks the answer. After a short pause it disables all colliders and sets
            // m_duringAnimation so no further input reaches the handlers. It then flies each
            // answer digit from its brace to just below the target digit and compares them by
            // text. A full match turns both rows green and calls PassTrouble; any mismatch blinks
            // the answers red, drops them off-screen and calls Failing.
            yield return new WaitForSeconds(0.1f);

            // Colliders go off before the animation, so no answer text can change while it is
            // being compared.
            for (int i = 0; i < m_listzero.Count; i++)
            {
                m_listzero[i].GetComponent<BoxCollider2D>().enabled = false;
            }

            for (int i = 0; i < m_listIndividual.Count; i++)
            {
                m_listIndividual[i].GetComponent<BoxCollider2D>().enabled = false;
            }
            for (int i = 0; i < m_listTen.Count; i++)
            {
                m_listTen[i].GetComponent<BoxCollider2D>().enabled = false;
            }
            for (int i = 0; i < m_listHundred.Count; i++)
            {
                m_listHundred[i].GetComponent<BoxCollider2D>().enabled = false;
            }
            for (int i = 0; i < m_listThousand.Count; i++)
            {
                m_listThousand[i].GetComponent<BoxCollider2D>().enabled = false;
            }
            for (int i = 0; i < m_listTenThousand.Count; i++)
            {
                m_listTenThousand[i].GetComponent<BoxCollider2D>().enabled = false;
            }
            for (int i = 0; i < m_listLakh.Count; i++)
            {
                m_listLakh[i].GetComponent<BoxCollider2D>().enabled = false;
            }
            m_duringAnimation = true;
            for (int i = 0; i < m_listText3.Count; i++)
            {

                // Each answer starts at zero scale on the top edge of its brace. It grows to full
                // size over 0.5 s and moves over 1 s to 1 unit below the target digit; the wait
                // that follows covers the longer tween.
                m_listText3[i].transform.localScale = new Vector2(0, 0);
                m_listText3[i].transform.position = new Vector2(m_listBraces[i].transform.position.x, m_listBraces[i].transform.position.y + m_listBraces[i].GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.ScaleTo(m_listText3[i], iTween.Hash("x", 1, "y", 1, "time", 0.5, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listText3[i], iTween.Hash("x", m_listText1[i].transform.position.x, "y", m_listText1[i].transform.position.y - 1f, "time", 1, "easetype", iTween.EaseType.linear));
            }
            yield return new WaitForSeconds(1f);
            for (int i = 0; i < m_listText3.Count; i++)
            {
                // One mismatched column is enough to set m_countcorrect to 60, the failure marker,
                // and NewTest restores 100. Since the comparison is by text, a hidden leading zero
                // still matches an answer of 0.
                if (m_listText3[i].GetComponent<TextMesh>().text != m_listText1[i].GetComponent<TextMesh>().text)
                { m_countcorrect = 60; }
            }

            // Failure: the answers switch between red and black every 0.2 s, four times red and
            // three times black, ending red.
            if (m_countcorrect == 60)//incorrect
            {
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < m_listText3.Count; i++)
                {

                    m_listText3[i].GetComponent<TextMesh>().color = Color.red;

                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < m_listText3.Count; i++)
                {

                    m_listText3[i].GetComponent<TextMesh>().color = Color.black;

                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < m_listText3.Count; i++)
                {

                    m_listText3[i].GetComponent<TextMesh>().color = Color.red;

                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < m_listText3.Count; i++)
                {

                    m_listText3[i].GetComponent<TextMesh>().color = Color.black;

                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < m_listText3.Count; i++)
                {

                    m_listText3[i].GetComponent<TextMesh>().color = Color.red;

                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < m_listText3.Count; i++)
                {

                    m_listText3[i].GetComponent<TextMesh>().color = Color.black;

                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < m_listText3.Count; i++)
                {

                    m_listText3[i].GetComponent<TextMesh>().color = Color.red;

                }

                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < m_listText3.Count; i++)
                {

                    // The answers then drop to y = -5 over 1.5 s, matching the wait below.
                    iTween.MoveTo(m_listText3[i], iTween.Hash("y", -5f, "time", 1.5f, "easetype", iTween.EaseType.linear));

                }
                yield return new WaitForSeconds(1.5f);
                // Failing sets m_enteronce, so it runs at most once per test.
                if (!m_enteronce)
                {
                    Failing();
                }
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
                // The last answer belongs to the highest column. An answer of 0 there is hidden,
                // to match the hidden leading zero of the target.
                if (m_listText3[m_listText3.Count - 1].GetComponent<TextMesh>().text == "0")
                {
                    m_listText3[m_listText3.Count - 1].GetComponent<MeshRenderer>().enabled = false;
                }

                for (int i = 0; i < m_listText3.Count; i++)
                {

                    // Slides each answer up onto its target digit so the two overlap before
                    // turning green.
                    iTween.MoveTo(m_listText3[i], iTween.Hash("y", m_listText1[i].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
                }
                yield return new WaitForSeconds(1.0f);

                for (int i = 0; i < m_listText3.Count; i++)
                {
                    // Both rows turn the same green, given as 0-255 RGB values.
                    m_listText1[i].GetComponent<TextMesh>().color = new Color32(104, 206, 142, 255);
                    m_listText3[i].GetComponent<TextMesh>().color = new Color32(104, 206, 142, 255);
                }
                yield return new WaitForSeconds(0.1f);

                // PassTrouble sets m_enteronce1, so a pass is reported only once per test.
                if (!m_enteronce1)
                {
                    PassTrouble();
                }

            }
        }
        /// <summary>
        /// Marks the test correct and moves the player to a fixed spot; Finish then advances the
        /// counter and updates the status bar.
        /// </summary>
        void PassTrouble()
        {
            m_enteronce1 = true;
            p_player.transform.position = new Vector2(-7.4f, -4.26f);
            m_currentTestIsCorrect = true;
            Finish();//跳转到下一轮

        }
        /// <summary>
        /// Marks the test failed and moves p_beaconMiddle to 0.3 right of the highest column's
        /// answer at y = 0. The player goes to the same fixed spot as on a pass, and Finish reports
        /// the failure.
        /// </summary>
        void Failing()
        {
            m_enteronce = true;
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector2(m_listText3[m_listText3.Count-1].transform.position.x + 0.3f, 0);
            p_player.transform.position = new Vector2(-7.4f, -4.26f);
            Finish();
        }
}
