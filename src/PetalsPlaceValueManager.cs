/*
 * Runs a place-value exercise that builds seven target numbers below 1000, one per test. In each
 * of three columns (hundreds, tens, ones) the player picks how many flower bundles, flowers or
 * petals to keep, or picks a zero marker. InitGameVariables draws the targets and column layouts,
 * and BuildSectionUI lays out ten items per column. MouseActions handles hover, click and, on
 * tablets, a pick-then-confirm flow, lowering m_clickNum once per column. After the third column,
 * AdjustObj starts a callback chain keyed on m_status, and m_duringAnimation blocks input. The
 * chain runs StartDrawLines, the line or zero animation, MoveText and CompareText, then
 * SetTextColor for the next column or End on a mismatch, and Finish scores the test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest, and relies on inherited p_ members for the player, status bar, redo
/// and confirm buttons.
/// </summary>
public class PetalsPlaceValueManager : SectionManager
{

	private GameObject m_petal;
	private GameObject m_flower;
	private GameObject m_flowerBind;
	private GameObject m_floor;
	private GameObject m_zero;
	private GameObject m_text;
	/// <summary>
	/// Clone of m_text that carries the digit built in the active column. StartDrawLines creates a
	/// new one for each column, and it is destroyed on a match or when the test is rebuilt.
	/// </summary>
	private GameObject m_moveText;
	/// <summary>
	/// Hover labels that show the digit value of the highlighted item in each column. Made once and
	/// hidden between uses.
	/// </summary>
	private GameObject m_tipsOne;
	private GameObject m_tipsTen;
	private GameObject m_tipsHundred;
	private GameObject m_white;
	/// <summary>
	/// Holds the column items of the current test and is recreated on every BuildSectionUI call.
	/// m_fixedParent and its children are made only once and reused across tests.
	/// </summary>
	private GameObject m_petalParent;
	private GameObject m_fixedParent;

	/// <summary>
	/// On tablets, the item last picked in the hundreds column, waiting for the confirm button.
	/// m_clickObj1 and m_clickObj2 play the same role for tens and ones.
	/// </summary>
	private GameObject m_clickObj;
	private GameObject m_clickObj1;
	private GameObject m_clickObj2;

	/// <summary>
	/// Number of tests in the section. It is also the length of m_randomPetal and the first
	/// dimension of m_randomPetalPos.
	/// </summary>
	private int m_maxTest = 7;

	/// <summary>
	/// Index of the running test into the target arrays. Only Finish advances it, and only on a
	/// correct answer.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Cleared by End and RedoCurrentTest, and set again by SetTextColor just before Finish scores
	/// a fully matched answer.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from AdjustObj until NewTest has rebuilt the layout. While it is set, MouseActions
	/// returns at once.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	
	/// <summary>
	/// Column items indexed by digit. Index 0 is the zero marker and index i (1 to 9) is the item
	/// for digit i. Its name holds its place value, e.g. "7", "70", "700".
	/// </summary>
	private List<GameObject> m_oneArray = new List<GameObject>();
	private List<GameObject> m_tenArray = new List<GameObject>();
	private List<GameObject> m_hundredArray = new List<GameObject>();
	/// <summary>
	/// Items 1..i of a column after the player commits digit i, so Count equals the chosen digit.
	/// It stays empty when the zero marker is chosen.
	/// </summary>
	private List<GameObject> m_composeHundredArray = new List<GameObject>();
	private List<GameObject> m_composeTenArray = new List<GameObject>();
	private List<GameObject> m_composeOneArray = new List<GameObject>();
	/// <summary>
	/// Selects the column handled by StartDrawLines, CompareText and SetTextColor. AdjustObj sets
	/// it to "hundred", and SetTextColor moves it on to "ten" and "one".
	/// </summary>
	private string m_status = "start";
	
	/// <summary>
	/// One target number per test, indexed by m_currentTest.
	/// </summary>
	private int[] m_randomPetal;
	/// <summary>
	/// For each test, the screen slot (0, 1 or 2) of the hundreds, tens and ones columns. The
	/// column x is slot * 2.5 - 2.5, so -2.5, 0 or 2.5.
	/// </summary>
	private int[,] m_randomPetalPos;
	
	/// <summary>
	/// Paired by index: line i runs from the composed item m_lineStartPos[i] to the moving empty
	/// object m_lineEndPos[i].
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	private List<GameObject> m_lineEndPos = new List<GameObject>();
	/// <summary>
	/// Columns still to be committed. AdjustObj runs when it drops below 1.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// While set, Update redraws the connector lines every frame.
	/// </summary>
	private bool m_isDrawLine;

	/// <summary>
	/// The Vectrosity lines currently on screen, destroyed and rebuilt on every redraw.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer filled for each line in drawBundleLines.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

	//load asset bundle resources
	private GameObject m_petalPrefab;
	private GameObject m_flowerPrefab;
	private GameObject m_flowerBindPrefab;
	private GameObject m_floorPrefab;
	private GameObject m_zeroPrefab;
	private GameObject m_textPrefab;
	private GameObject m_tipsPrefab;
	private GameObject m_whitePrefab;
	private GameObject m_BKPrefab;
	
	private float m_size;
	private VectorLine line;
	
	private static Dictionary<string, int> clx;
	private static Dictionary<string, int> cly;
	private static Dictionary<string, int> clz;

    public PetalsPlaceValueManager()
    {}
	
	
	/// <summary>
	/// Order matters. InitGameVariables reads m_BKPrefab, so the bundle must be loaded first, and
	/// m_currentTest must be set before BuildSectionUI indexes the target arrays with it.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();                        // NEEDS TO BE CALLED FIRST
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	
	private void Update()
	{
		// m_isDrawLine is set only in MoveDrawLines, which runs only when m_lineStartPos has
		// entries. drawBundleLines depends on this because it reads tempStart[0].
		if(!p_blocked && m_isDrawLine)
		{
			drawBundleLines(m_lineStartPos, m_lineEndPos);
		}
	}

	//Load prefab resources from the asset bundle and assign the font from the resource manager
	protected override void LoadAssetBundle()
	{
		 // The font is applied to the loaded prefab assets before anything is instantiated, so
		 // every clone of Text and Tips inherits it. Each renderer also gets the font's material
		 // so the glyphs draw from that font's texture.
		 Font  m_font =  ResourceManager.Instance.defaultChineseFont;
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("PetalL");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_floorPrefab = p_assetBundle.LoadAsset<GameObject>("Floor");
		m_zeroPrefab = p_assetBundle.LoadAsset<GameObject>("Zero");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Text");
		
		m_textPrefab.transform.Find("TextOne").GetComponent<TextMesh>().font = m_font;
		m_textPrefab.transform.Find("TextOne").GetComponent<MeshRenderer>().material = m_font.material;
		m_textPrefab.transform.Find("TextTen").GetComponent<TextMesh>().font = m_font;
		m_textPrefab.transform.Find("TextTen").GetComponent<MeshRenderer>().material = m_font.material;
		m_textPrefab.transform.Find("TextHundred").GetComponent<TextMesh>().font = m_font;
		m_textPrefab.transform.Find("TextHundred").GetComponent<MeshRenderer>().material = m_font.material;
		
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = m_font;
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = m_font.material;
		m_whitePrefab = p_assetBundle.LoadAsset<GameObject>("White");
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_randomPetal = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++)
		{
			// Random.Range with ints excludes the upper bound, so each draw is 1 to 999.
			m_randomPetal[i] = Random.Range(1, 1000);
			// On level 1, one digit of the draw is removed. For 345, case 0 gives 34, case 1 gives
			// 340 and case 2 gives 345 - 4*10 = 305.
			if(m_currentLevel == 1)
			{
				// A draw of 1 becomes 11 first. Case 0 then gives 1 instead of 0, case 1 gives 10
				// instead of 0, and case 2 gives 11 - 10 = 1.
				if(m_randomPetal[i] == 1)
				{
					m_randomPetal[i] = 11;
				}
				switch(Random.Range(0, 3))
				{
				case 0:m_randomPetal[i] = m_randomPetal[i] / 10; break;
				case 1:m_randomPetal[i] = m_randomPetal[i] - m_randomPetal[i] % 10; break;
				case 2:m_randomPetal[i] = m_randomPetal[i] - m_randomPetal[i] % 100 / 10 * 10; break;
				}
			}
			// Repeats the draw when it equals the previous target. Only neighbouring tests are
			// compared, so the same number can still appear in two tests that are further apart.
			if(i > 0 && m_randomPetal[i] == m_randomPetal[i - 1])
			{
				i--;
			}
		}
		
		// On level 2 each row is a random permutation of the slots 0, 1 and 2, built by redrawing
		// any slot already used in that row. This shuffles the three columns horizontally. Other
		// levels keep hundreds at slot 0, tens at 1 and ones at 2.
		if(m_currentLevel == 2)
		{
			m_randomPetalPos = new int[m_maxTest, 3];
			for(int i = 0; i < m_maxTest; i++)
			{
				for(int j = 0; j < 3; j++)
				{
					int tempRandomNum = Random.Range(0, 3); 
					bool filterRepeat = false;
					for(int k = 0; k < j; k++)
					{
						if(tempRandomNum == m_randomPetalPos[i, k])
						{
							filterRepeat = true;
						}
					}
					if(!filterRepeat)
					{
						m_randomPetalPos[i, j] = tempRandomNum;
					}
					else
					{
						j--;
					}
				}
			}
		}
		else
		{
			m_randomPetalPos = new int[m_maxTest, 3];
			for(int i = 0; i < m_maxTest; i++)
			{
				for(int j = 0; j < 3; j++)
				{
					m_randomPetalPos[i, j] = j;
				}
			}
		}
		
		m_currentTestIsCorrect = true;
		// The section's background sprite is taken from the BK prefab loaded from the bundle.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}

	//Set main ui of this section
	protected override void BuildSectionUI()
	{
		// The tablet confirm button stays hidden until a pick exists in every column.
		ChangeiOSConfirmButton(false);
		
		// A fresh parent for this test's column items, so NewTest can remove them all by
		// destroying this one object.
		m_petalParent = new GameObject("Parent");
		// The fixed objects are built only on the first call. Later tests reuse them and just
		// reset their state below.
		if(!m_fixedParent)
		{
			m_fixedParent = new GameObject("FixedParent");
			m_white = Instantiate(m_whitePrefab);
			m_white.transform.SetParent(m_fixedParent.transform);
			m_floor = Instantiate(m_floorPrefab);
			m_floor.transform.SetParent(m_fixedParent.transform);
			m_text = Instantiate(m_textPrefab);
			m_text.transform.SetParent(m_fixedParent.transform);
			m_tipsOne = Instantiate(m_tipsPrefab);
			m_tipsOne.transform.SetParent(m_fixedParent.transform);
			m_tipsOne.SetActive(false);
			m_tipsTen = Instantiate(m_tipsPrefab);
			m_tipsTen.transform.SetParent(m_fixedParent.transform);
			m_tipsTen.SetActive(false);
			m_tipsHundred = Instantiate(m_tipsPrefab);
			m_tipsHundred.transform.SetParent(m_fixedParent.transform);
			m_tipsHundred.SetActive(false);
		}
		m_floor.SetActive(false);
		m_tipsOne.SetActive(false);
		m_tipsTen.SetActive(false);
		m_tipsHundred.SetActive(false);
		
		// Digits are reset to black because SetTextColor turns each matched digit green.
		m_text.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.black;
		m_text.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.black;
		m_text.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.black;
		m_text.transform.Find("Floor").gameObject.SetActive(false);
		
		// Splits the target into its digits and leaves leading zeros blank. 7 shows only "7", 40
		// shows "4","0" and 305 shows "3","0","5". AdjustObj later fills the blanks with "0".
		m_text.transform.Find("TextOne").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] % 10).ToString();
		if(m_randomPetal[m_currentTest] % 100 / 10 == 0 && m_randomPetal[m_currentTest] / 100 == 0)
		{
			m_text.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
		}
		else
		{
			m_text.transform.Find("TextTen").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] % 100 / 10).ToString();
		}
		if(m_randomPetal[m_currentTest] / 100 == 0)
		{
			m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
		}
		else 
		{
			m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] / 100).ToString();
		}
		
		// Index 0 creates the three zero markers at y -5. Each index i from 1 to 9 stacks one item
		// per column 0.8 units apart, from y -3.75 (ones from -4), so the list index equals the
		// digit value.
		for(int i = 0; i < 10; i++)
		{
			GameObject temp;
			if(i == 0)
			{
				temp = Instantiate(m_zeroPrefab);
				temp.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 0] * 2.5f - 2.5f, -5, 0);
				temp.name = "000";
				temp.transform.SetParent(m_petalParent.transform);
				m_hundredArray.Add(temp);
				temp = Instantiate(m_zeroPrefab);
				temp.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 1] * 2.5f - 2.5f, -5, 0);
				temp.transform.SetParent(m_petalParent.transform);
				temp.name = "00";
				m_tenArray.Add(temp);
				temp = Instantiate(m_zeroPrefab);
				temp.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 2] * 2.5f - 2.5f, -5, 0);
				temp.transform.SetParent(m_petalParent.transform);
				temp.name = "0";
				m_oneArray.Add(temp);
			}
			else
			{
				temp = Instantiate(m_flowerBindPrefab);
				temp.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 0] * 2.5f - 2.5f, -3.75F + (i - 1) * 0.8F, 0);
				// The numeric name is parsed back in MouseActions to fill the tip label, so it
				// must stay a plain integer string.
				temp.name = (i * 100).ToString();
				temp.transform.SetParent(m_petalParent.transform);
				m_hundredArray.Add(temp);
				temp = Instantiate(m_flowerPrefab);
				temp.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 1] * 2.5f - 2.5f, -3.75F + (i - 1) * 0.8F, 0);
				temp.name = (i * 10).ToString();
				temp.transform.SetParent(m_petalParent.transform);
				m_tenArray.Add(temp);
				temp = Instantiate(m_petalPrefab);
				temp.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 2] * 2.5f - 2.5f, -4 + (i - 1) * 0.8F, 0);
				temp.name = i.ToString();
				temp.transform.SetParent(m_petalParent.transform);
				m_oneArray.Add(temp);
			}
		}
		
		// One commit per column is expected; the third one starts AdjustObj.
		m_clickNum = 3;
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		p_player.transform.position = new Vector3(-9, -4.5f, 0f);
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored for the whole answer animation, from AdjustObj until NewTest.
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Events from status bar children stop here, after the redo check above.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// The three loops below repeat one pattern per column (hundreds, tens, ones). They differ
		// only in the list, the tip object, the tip offset and the tablet pick field.
		for(int i = 0; i < m_hundredArray.Count; i++)
		{
			// Hovering item i highlights the stack from 1 to i by enabling each item's Colour
			// child and shows the digit in the tip (name 700 / 100 gives 7). Hovering the zero
			// marker shows its R child instead. On tablets, the same event also records the pick
			// and first clears any earlier highlight in the column.
			if(eventString == "enter" && sender == m_hundredArray[i])
			{
				if(ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					m_tipsHundred.SetActive(false);
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(false);
					for(int j = 1; j < m_hundredArray.Count; j++)
					{
						m_hundredArray[j].transform.Find("Colour").gameObject.SetActive(false);
					}
				}
				if(i == 0)
				{
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(true);
				}
				else
				{
					m_tipsHundred.SetActive(true);
					m_tipsHundred.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(m_hundredArray[i].name)/100).ToString();
					m_tipsHundred.transform.position = new Vector3(m_hundredArray[i].transform.position.x - 1.15f, m_hundredArray[i].transform.position.y - 0.4f, 0);
				}
				for(int j = 1; j <= i; j++)
				{
					m_hundredArray[j].transform.Find("Colour").gameObject.SetActive(true);
				}
			}
			// Mouse exit undoes the hover on non-tablet devices only. On a tablet the highlight
			// stays until another pick or the confirm replaces it.
			if(eventString == "exit" && sender == m_hundredArray[i] && !ResourceManager.Instance.isTablet)
			{
				if(i == 0)
				{
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(false);
				}
				else
				{
					m_tipsHundred.SetActive(false);
				}
				for(int j = 1; j < m_hundredArray.Count; j++)
				{
					m_hundredArray[j].transform.Find("Colour").gameObject.SetActive(false);
				}
			}
			// A tablet tap only selects. It redraws the highlight for item i and stores the pick;
			// the commit waits for the confirm button.
			if(eventString == "down" && sender == m_hundredArray[i] && ResourceManager.Instance.isTablet)
			{
				m_clickObj = sender;
				m_hundredArray[0].transform.Find("R").gameObject.SetActive(false);
				for(int j = 1; j <= i; j++)
				{
					m_hundredArray[j].transform.Find("Colour").gameObject.SetActive(false);
				}
				if(i == 0)
				{
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(true);
					m_tipsHundred.SetActive(false);
				}
				else
				{
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(false);
					m_tipsHundred.SetActive(true);
					m_tipsHundred.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(m_hundredArray[i].name)/100).ToString();
					m_tipsHundred.transform.position = new Vector3(m_hundredArray[i].transform.position.x - 1.15f, m_hundredArray[i].transform.position.y - 0.4f, 0);
				}
				for(int j = 1; j < m_hundredArray.Count; j++)
				{
					if(j <= i)
					{
						m_hundredArray[j].transform.Find("Colour").gameObject.SetActive(true);
					}
					else
					{
						m_hundredArray[j].transform.Find("Colour").gameObject.SetActive(false);
					}
				}
			}
			// Commit: a direct click on non-tablet devices, or on tablets a tap on the confirm
			// button while this item is the stored pick.
			if(eventString == "down" && sender == m_hundredArray[i] && !ResourceManager.Instance.isTablet || eventString == "down" && sender == p_iOSConfirmButton && m_hundredArray[i] == m_clickObj && ResourceManager.Instance.isTablet)
			{
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
				}
				m_clickNum--;
				for(int temp = m_hundredArray.Count, j = 0; j < temp; j++)
				{
					// Choosing zero keeps every item, strips their OnMouseAction and BoxCollider2D
					// components, and leaves the R mark on. Choosing digit i destroys the zero
					// marker, strips the same components from items 1 to 9, and records items
					// 1..i, so m_composeHundredArray.Count equals i.
					if(i == 0)
					{
						if(j == 0)
						{
							Destroy(m_hundredArray[0].GetComponent<OnMouseAction>());
							Destroy(m_hundredArray[0].GetComponent<BoxCollider2D>());
							m_hundredArray[0].transform.Find("R").gameObject.SetActive(true);
						}
						else
						{
							Destroy(m_hundredArray[j].GetComponent<OnMouseAction>());
							Destroy(m_hundredArray[j].GetComponent<BoxCollider2D>());
						}
					}
					else
					{
						if(j == 0)
						{
							Destroy(m_hundredArray[0]);
						}
						else
						{
							Destroy(m_hundredArray[j].GetComponent<OnMouseAction>());
							Destroy(m_hundredArray[j].GetComponent<BoxCollider2D>());
							if(j <= i)
							{
								m_composeHundredArray.Add(m_hundredArray[j]);
							}
						}
					}
				}
				// The third committed column starts the answer animation.
				if(m_clickNum < 1)
				{
					AdjustObj();
				}
			}
		}
		// Tens column: the tip shows name / 10 and sits 1 unit left of and 0.3 below the item.
		for(int i = 0; i < m_tenArray.Count; i++)
		{
			if(eventString == "enter" && sender == m_tenArray[i])
			{
				if(ResourceManager.Instance.isTablet)
				{
					m_clickObj1 = sender;
					m_tipsTen.SetActive(false);
					m_tenArray[0].transform.Find("R").gameObject.SetActive(false);
					for(int j = 1; j < m_tenArray.Count; j++)
					{
						m_tenArray[j].transform.Find("Colour").gameObject.SetActive(false);
					}
				}
				if(i == 0)
				{
					m_tenArray[0].transform.Find("R").gameObject.SetActive(true);
				}
				else
				{
					m_tipsTen.SetActive(true);
					m_tipsTen.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(m_tenArray[i].name)/10).ToString();
					m_tipsTen.transform.position = new Vector3(m_tenArray[i].transform.position.x - 1, m_tenArray[i].transform.position.y - 0.3f, 0);
				}
				for(int j = 1; j <= i; j++)
				{
					m_tenArray[j].transform.Find("Colour").gameObject.SetActive(true);
				}
			}
			if(eventString == "exit" && sender == m_tenArray[i] && !ResourceManager.Instance.isTablet)
			{
				if(i == 0)
				{
					m_tenArray[0].transform.Find("R").gameObject.SetActive(false);
				}
				else
				{
					m_tipsTen.SetActive(false);
				}
				for(int j = 1; j <= i; j++)
				{
					m_tenArray[j].transform.Find("Colour").gameObject.SetActive(false);
				}
			}
			if(eventString == "down" && sender == m_tenArray[i] && ResourceManager.Instance.isTablet)
			{
				m_clickObj1 = sender;
				m_tenArray[0].transform.Find("R").gameObject.SetActive(false);
				for(int j = 1; j < m_tenArray.Count; j++)
				{
					m_tenArray[j].transform.Find("Colour").gameObject.SetActive(false);
				}
				if(i == 0)
				{
					m_tipsTen.SetActive(false);
					m_tenArray[0].transform.Find("R").gameObject.SetActive(true);
				}
				else
				{
					m_tenArray[0].transform.Find("R").gameObject.SetActive(false);
					m_tipsTen.SetActive(true);
					m_tipsTen.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(m_tenArray[i].name)/10).ToString();
					m_tipsTen.transform.position = new Vector3(m_tenArray[i].transform.position.x - 1, m_tenArray[i].transform.position.y - 0.3f, 0);
				}
				for(int j = 1; j < m_tenArray.Count; j++)
				{
					if(j <= i)
					{
						m_tenArray[j].transform.Find("Colour").gameObject.SetActive(true);
					}
					else
					{
						m_tenArray[j].transform.Find("Colour").gameObject.SetActive(false);
					}
				}
			}
			if(eventString == "down" && sender == m_tenArray[i] && !ResourceManager.Instance.isTablet || eventString == "down" && sender == p_iOSConfirmButton && m_tenArray[i] == m_clickObj1 && ResourceManager.Instance.isTablet)
			{
				if(ResourceManager.Instance.isTablet)
				{
					// Clearing the pick keeps the check at the end of this method from showing the
					// confirm button again until a new tens item is picked.
					m_clickObj1 = null;
					ChangeiOSConfirmButton(false);
				}
				m_clickNum--;
				for(int temp = m_tenArray.Count, j = 0; j < temp; j++)
				{
					if(i == 0)
					{
						if(j == 0)
						{
							Destroy(m_tenArray[0].GetComponent<OnMouseAction>());
							Destroy(m_tenArray[0].GetComponent<BoxCollider2D>());
							m_tenArray[0].transform.Find("R").gameObject.SetActive(true);
						}
						else
						{
							Destroy(m_tenArray[j].GetComponent<OnMouseAction>());
							Destroy(m_tenArray[j].GetComponent<BoxCollider2D>());
						}
					}
					else
					{
						if(j == 0)
						{
							Destroy(m_tenArray[0]);
						}
						else
						{
							Destroy(m_tenArray[j].GetComponent<OnMouseAction>());
							Destroy(m_tenArray[j].GetComponent<BoxCollider2D>());
							if(j <= i)
							{
								m_composeTenArray.Add(m_tenArray[j]);
							}
						}
					}
				}
				if(m_clickNum < 1)
				{
					AdjustObj();
				}
			}
		}
		// Ones column: the tip shows the item name directly, because a ones name is the digit
		// itself, and it sits above the item.
		for(int i = 0; i < m_oneArray.Count; i++)
		{
			if(eventString == "enter" && sender == m_oneArray[i])
			{
				if(ResourceManager.Instance.isTablet)
				{
					m_clickObj2 = sender;
					m_tipsOne.SetActive(false);
					m_oneArray[0].transform.Find("R").gameObject.SetActive(false);
					for(int j = 1; j < m_oneArray.Count; j++)
					{
						m_oneArray[j].transform.Find("Colour").gameObject.SetActive(false);
					}
				}
				if(i == 0)
				{
					m_oneArray[0].transform.Find("R").gameObject.SetActive(true);
				}
				else
				{
					m_tipsOne.SetActive(true);
					m_tipsOne.transform.Find("Text").GetComponent<TextMesh>().text = m_oneArray[i].name;
					m_tipsOne.transform.position = new Vector3(m_oneArray[i].transform.position.x - 0.5f, m_oneArray[i].transform.position.y + 0.35f, 0);
				}
				for(int j = 1; j <= i; j++)
				{
					m_oneArray[j].transform.Find("Colour").gameObject.SetActive(true);
				}
			}
			if(eventString == "exit" && sender == m_oneArray[i] && !ResourceManager.Instance.isTablet)
			{
				if(i == 0)
				{
					m_oneArray[0].transform.Find("R").gameObject.SetActive(false);
				}
				else
				{
					m_tipsOne.SetActive(false);
				}
				for(int j = 1; j <= i; j++)
				{
					m_oneArray[j].transform.Find("Colour").gameObject.SetActive(false);
				}
			}
			if(eventString == "down" && sender == m_oneArray[i] && ResourceManager.Instance.isTablet)
			{
				m_clickObj2 = sender;
				m_oneArray[0].transform.Find("R").gameObject.SetActive(false);
				for(int j = 1; j < m_oneArray.Count; j++)
				{
					m_oneArray[j].transform.Find("Colour").gameObject.SetActive(false);
				}
				if(i == 0)
				{
					m_tipsOne.SetActive(false);
					m_oneArray[0].transform.Find("R").gameObject.SetActive(true);
				}
				else
				{
					m_oneArray[0].transform.Find("R").gameObject.SetActive(false);
					m_tipsOne.SetActive(true);
					m_tipsOne.transform.Find("Text").GetComponent<TextMesh>().text = m_oneArray[i].name;
					m_tipsOne.transform.position = new Vector3(m_oneArray[i].transform.position.x - 0.5f, m_oneArray[i].transform.position.y + 0.35f, 0);
				}
				for(int j = 1; j < m_oneArray.Count; j++)
				{
					if(j <= i)
					{
						m_oneArray[j].transform.Find("Colour").gameObject.SetActive(true);
					}
					else
					{
						m_oneArray[j].transform.Find("Colour").gameObject.SetActive(false);
					}
				}
			}
			if(eventString == "down" && sender == m_oneArray[i] && !ResourceManager.Instance.isTablet || eventString == "down" && sender == p_iOSConfirmButton && m_oneArray[i] == m_clickObj2 && ResourceManager.Instance.isTablet)
			{
				if(ResourceManager.Instance.isTablet)
				{
					m_clickObj2 = null;
					ChangeiOSConfirmButton(false);
				}
				m_clickNum--;
				for(int temp = m_oneArray.Count, j = 0; j < temp; j++)
				{
					if(i == 0)
					{
						if(j == 0)
						{
							Destroy(m_oneArray[0].GetComponent<OnMouseAction>());
							Destroy(m_oneArray[0].GetComponent<BoxCollider2D>());
							m_oneArray[0].transform.Find("R").gameObject.SetActive(true);
						}
						else
						{
							Destroy(m_oneArray[j].GetComponent<OnMouseAction>());
							Destroy(m_oneArray[j].GetComponent<BoxCollider2D>());
						}
					}
					else
					{
						if(j == 0)
						{
							Destroy(m_oneArray[0]);
						}
						else
						{
							Destroy(m_oneArray[j].GetComponent<OnMouseAction>());
							Destroy(m_oneArray[j].GetComponent<BoxCollider2D>());
							if(j <= i)
							{
								m_composeOneArray.Add(m_oneArray[j]);
							}
						}
					}
				}
				if(m_clickNum < 1)
				{
					AdjustObj();
				}
			}
		}
		// On tablets the confirm button is shown only while each of the three pick fields holds an
		// item.
		if(ResourceManager.Instance.isTablet && m_clickObj != null && m_clickObj1 != null && m_clickObj2 != null)
		{
			ChangeiOSConfirmButton(true);
		}
	}
	
	private void RedoCurrentTest()
	{
		// Hides the confirm button so a pending tablet pick cannot be committed after the rebuild.
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		// The test is rebuilt with the same target, because m_currentTest is not advanced here.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	//Clear ui, rebuild section ui, m_duringAnimation = false, that means no animation is playing
	protected override void NewTest()
	{
		// Destroying the parent removes the column items, including the composed ones that sit
		// under it. The lists and m_moveText are then cleared so BuildSectionUI starts from empty
		// lists.
		Destroy(m_petalParent);
		m_clickObj = null;
		m_clickObj1 = null;
		m_clickObj2 = null;
		for(int i = 0; i < m_composeHundredArray.Count; i++){
			UnityEngine.Object.Destroy(m_composeHundredArray[i]);
		}
		for(int j = 0; j < m_composeTenArray.Count; j++){
			UnityEngine.Object.Destroy(m_composeTenArray[j]);
		}
		for(int k = 0; k < m_composeOneArray.Count; k++){
			UnityEngine.Object.Destroy(m_composeOneArray[k]);
		}
		
		
		if(m_moveText){
			UnityEngine.Object.Destroy(m_moveText);
			}
		m_composeHundredArray.Clear();
		m_composeTenArray.Clear();
		m_composeOneArray.Clear();
		m_tenArray.Clear();
		m_oneArray.Clear();
		m_hundredArray.Clear();
		// Rebuilds for whatever m_currentTest now holds.
		BuildSectionUI();
		// Input is re-enabled only after the new layout exists.
		m_duringAnimation = false;
	}
	
	//Reset the middle beacon before the base failure handling
	private void UpdatePlayerOnFailure(){
		// No override keyword, so this hides the base method. Only calls made from this class,
		// such as Finish, reach this version, which puts the middle beacon at the origin first.
		p_beaconMiddle.transform.position = new Vector3(0, 0, 0);
		base.UpdatePlayerOnFailure();
	}

	//Update player and status bar depending on whether the current test was answered correctly
	private void Finish()
	{
		// Reached from SetTextColor after the ones column matches, or from End through an iTween
		// callback after a mismatch. On success the fraction uses the advanced count, e.g. 3 / 7 ≈
		// 0.43 after the third correct test.
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float levelFractionComplete = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(levelFractionComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	//Destroy the objects that were not selected, fill empty digits with zero, show the floor and start drawing lines
	private void AdjustObj()
	{
		// Blocks input from here until NewTest.
		m_duringAnimation = true;
		m_tipsHundred.SetActive(false);
		m_tipsTen.SetActive(false);
		m_tipsOne.SetActive(false);
		
		// Destroys each column item that was not committed into the matching compose list, then
		// empties the column list. The composed items stay on screen for the line animation.
		for(int i = 0; i < m_hundredArray.Count; i++)
		{
			bool isComposeObj = false;
			for(int j = 0; j < m_composeHundredArray.Count; j++)
			{
				if(m_hundredArray[i] == m_composeHundredArray[j])
				{
					isComposeObj = true;
				}
			}
			if(!isComposeObj)
			{
				Destroy(m_hundredArray[i]);
			}
		}
		m_hundredArray.Clear();
		
		for(int i = 0; i < m_tenArray.Count; i++)
		{
			bool isComposeObj = false;
			for(int j = 0; j < m_composeTenArray.Count; j++)
			{
				if(m_tenArray[i] == m_composeTenArray[j])
				{
					isComposeObj = true;
				}
			}
			if(!isComposeObj)
			{
				Destroy(m_tenArray[i]);
			}
		}
		m_tenArray.Clear();
		
		for(int i = 0; i < m_oneArray.Count; i++)
		{
			bool isComposeObj = false;
			for(int j = 0; j < m_composeOneArray.Count; j++)
			{
				if(m_oneArray[i] == m_composeOneArray[j])
				{
					isComposeObj = true;
				}
			}
			if(!isComposeObj)
			{
				Destroy(m_oneArray[i]);
			}
		}
		m_oneArray.Clear();
		
		// Blank leading digits become "0" so every column has a digit to compare. A target of 7
		// reads "0","0","7" from here on.
		if(m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
		{
			m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
		}
		if(m_text.transform.Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
		{
			m_text.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
		}
		if(m_text.transform.Find("TextOne").GetComponent<TextMesh>().text == string.Empty)
		{
			m_text.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
		}
		// The checking chain always starts with the hundreds column.
		m_status = "hundred";
		m_floor.SetActive(true);
		m_text.transform.Find("Floor").gameObject.SetActive(true);
		
		StartDrawLines();
	}
	
	private void StartDrawLines()
	{
		// Handles one column per call, chosen by m_status. SetTextColor advances the status and
		// calls this again after each match.
		switch(m_status)
		{
		case "hundred":
			// m_moveText clones m_text, so once MoveText aligns the two objects, each digit sits
			// straight under the target digit of the same place.
			m_moveText = Instantiate(m_text);
			m_moveText.transform.Find("Floor").gameObject.SetActive(false);
			// The built digit is the number of composed items, followed by zeros, e.g. 3 flower
			// bundles show "300". The lower places are drawn at half alpha.
			m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			
			m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			
			
			// The clone starts 5.5 units left of the column slot (slot*2.5 - 3 - 2.5). Its y uses
			// integer halving of the count: 3 items give -3.35 + 1*0.8 = -2.55, and 4 items give
			// -3.35 + 2*0.8 - 0.4 = -2.15.
			float tempY = -3.35f;
			float tempX = m_randomPetalPos[m_currentTest, 0] * 2.5f - 3;
			// With nothing composed there are no lines, so the clone starts at the column x and
			// MoveZeroText slides it out.
			if(m_composeHundredArray.Count == 0)
			{
				m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
				tempY = -3.35f;
				tempX = m_randomPetalPos[m_currentTest, 0] * 2.5f;
			}
			else if(m_composeHundredArray.Count % 2 == 0)
			{
				tempY = -3.35f + m_composeHundredArray.Count / 2 * 0.8f - 0.4f;
			}
			else
			{
				tempY = -3.35f + m_composeHundredArray.Count / 2 * 0.8f;
			}
			m_moveText.transform.position = new Vector3(tempX - 2.5f, tempY, 0);
			m_moveText.SetActive(false);
			// The floor slides under the active column, and the marker inside m_text moves behind
			// the target digit being checked.
			m_floor.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 0] * 2.5f - 2.5f, m_floor.transform.position.y, 0);
			m_text.transform.Find("Floor").position = m_text.transform.Find("TextHundred").position;
			// Composed items become the line starts. With none, the list stays empty and no lines
			// are drawn.
			if(m_composeHundredArray.Count > 0)
			{
				for(int i = 0;i<m_composeHundredArray.Count;i++)
				{
					m_lineStartPos.Add(m_composeHundredArray[i]);

				}
			}
			
			// Only the active column is fully opaque; the other composed items fade to 25% alpha.
			for(int i = 0; i < m_composeHundredArray.Count; i++)
			{
				m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			}
			for(int i = 0; i < m_composeTenArray.Count; i++)
			{
				m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
				m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
			}
			for(int i = 0; i < m_composeOneArray.Count; i++)
			{
				m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
				m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
			}
			break;
		// Same as the hundreds case for the tens column. The hundreds place of the clone is left
		// blank.
		case "ten":
			m_moveText = Instantiate(m_text);
			m_moveText.transform.Find("Floor").gameObject.SetActive(false);
			m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			
			tempY = -2.35f;
			tempX = m_randomPetalPos[m_currentTest, 1] * 2.5f - 3;
			if(m_composeTenArray.Count == 0)
			{
				m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
				tempY = -3.35f;
				tempX = m_randomPetalPos[m_currentTest, 1] * 2.5f;
			}
			else if(m_composeTenArray.Count % 2 == 0)
			{
				tempY = -3.35f + m_composeTenArray.Count / 2 * 0.8f - 0.4f;
			}
			else
			{
				tempY = -3.35f + m_composeTenArray.Count / 2 * 0.8f;
			}
			m_moveText.transform.position = new Vector3(tempX - 2.5f, tempY, 0);
			m_moveText.SetActive(false);
			m_floor.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 1] * 2.5f - 2.5f, m_floor.transform.position.y, 0);
			m_text.transform.Find("Floor").position = m_text.transform.Find("TextTen").position;

			if(m_composeTenArray.Count > 0)
			{
				for(int i = 0;i<m_composeTenArray.Count;i++)
				{
					m_lineStartPos.Add(m_composeTenArray[i]);
					
				}
			}
			
			for(int i = 0; i < m_composeHundredArray.Count; i++)
			{
				m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
				m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
			}
			for(int i = 0; i < m_composeTenArray.Count; i++)
			{
				m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1F);
				m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1F);
			}
			for(int i = 0; i < m_composeOneArray.Count; i++)
			{
				m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
				m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
			}
			break;
		// Ones case. With nothing composed the clone starts at y -3.7 instead of -3.35.
		case "one":
			m_moveText = Instantiate(m_text);
			m_moveText.transform.Find("Floor").gameObject.SetActive(false);
			m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
			
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			
			tempY = -3.7f;
			tempX = m_randomPetalPos[m_currentTest, 2] * 2.5f - 3;
			if(m_composeOneArray.Count == 0)
			{
				m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
				tempY = -3.7f;
				tempX = m_randomPetalPos[m_currentTest, 2] * 2.5f;
			}
			else if(m_composeOneArray.Count % 2 == 0)
			{
				tempY = -3.35f + m_composeOneArray.Count / 2 * 0.8f - 0.4f;
			}
			else
			{
				tempY = -3.35f + m_composeOneArray.Count / 2 * 0.8f;
			}
			m_moveText.transform.position = new Vector3(tempX - 2.5f, tempY, 0);
			m_moveText.SetActive(false);
			m_floor.transform.position = new Vector3(m_randomPetalPos[m_currentTest, 2] * 2.5f - 2.5f, m_floor.transform.position.y, 0);
			m_text.transform.Find("Floor").position = m_text.transform.Find("TextOne").position;

			if(m_composeOneArray.Count > 0)
			{
				for(int i = 0;i<m_composeOneArray.Count;i++)
				{
					m_lineStartPos.Add(m_composeOneArray[i]);
				}
			}
			
			for(int i = 0; i < m_composeHundredArray.Count; i++)
			{
				m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
				m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
			}
			for(int i = 0; i < m_composeTenArray.Count; i++)
			{
				m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
				m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25F);
			}
			for(int i = 0; i < m_composeOneArray.Count; i++)
			{
				m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1F);
				m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1F);
			}
			break;
		}
		// Each line gets an empty end object placed on its start, so the line begins at zero
		// length and grows as MoveDrawLines moves the end.
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			GameObject go = new GameObject("End" + i.ToString());
			go.transform.position = m_lineStartPos[i].transform.position;
			m_lineEndPos.Add(go);
		}
		// A column with no composed items skips the lines and goes straight to MoveZeroText.
		if(m_lineStartPos.Count > 0)
		{
			StartCoroutine(MoveDrawLines());
		}
		else
		{
			MoveZeroText();
		}
	}

	//Move the line ends to the number with iTween.MoveTo, show the number, then remove the lines and call MoveText
	private IEnumerator MoveDrawLines()
	{
		// Lets Update redraw the lines every frame while the end objects move.
		m_isDrawLine = true;
		for(int i = 0; i < m_lineEndPos.Count; i++)
		{
			// The targets cancel the offset that drawBundleLines adds, so each drawn line ends at
			// TextOne x + 0.5 and the clone's y. For tens and hundreds, x is + w/2 here and - w/2
			// there. For ones, y is - h/2 here and + h/2 there.
			if(m_status == "one")
			{
				iTween.MoveTo(m_lineEndPos[i], iTween.Hash(
					"x", m_moveText.transform.Find("TextOne").position.x + 0.5f,
					"y", m_moveText.transform.position.y - m_lineStartPos[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2,
					"easeType", "linear",
					"time", 0.8));
			}
			else
			{
				iTween.MoveTo(m_lineEndPos[i], iTween.Hash(
					"x", m_moveText.transform.Find("TextOne").position.x + 0.5f + m_lineStartPos[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.x / 2,
					"y", m_moveText.transform.position.y,
					"easeType", "linear",
					"time", 0.8));
			}
		}
		// The clone's digits appear at 0.6 s, before the 0.8 s tween ends, and the lines stay
		// until 1.5 s.
		yield return new WaitForSeconds(0.6f);
		m_moveText.SetActive(true);
		yield return new WaitForSeconds(0.9f);
		m_isDrawLine = false;
		// Lines and end objects are removed and m_lineStartPos is emptied, so the next column
		// starts with an empty list.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		m_lineStartPos.Clear();
		for(int i = 0; i < m_lineEndPos.Count; i++)
		{
			Destroy(m_lineEndPos[i]);
		}
		m_lineEndPos.Clear();
		MoveText();
	}

	//Movetext with iTween.MoveTo and call Method MoveText
	private void MoveZeroText()
	{
		// Shows the "0" at the column x and slides it 2 units left over 0.5 s. It then continues
		// with the same MoveText step that MoveDrawLines uses.
		m_moveText.SetActive(true);
		iTween.MoveTo(m_moveText, iTween.Hash(
			"x", m_moveText.transform.position.x - 2f,
			"easeType", "linear",
			"time", 0.5,
			"oncomplete", "MoveText",
			"onCompleteTarget", gameObject
		)
		);
	}

	//Play iTween.MoveTo and call CompareText in Oncompelete
	private void MoveText()
	{
		// Places the clone at m_text's x, 0.8 below it. CompareText is called by name through
		// iTween's oncomplete on this manager, so it must keep that name.
		iTween.MoveTo(m_moveText, iTween.Hash(
			"x", m_text.transform.position.x,
			"y", m_text.transform.position.y - 0.8f,
			"easeType", "linear",
			"time", 0.5,
			"oncomplete", "CompareText",
			"onCompleteTarget", gameObject)
		);
	}

	//Compare the composed digit with the target digit; if equal, move it into place and call SetTextColor, otherwise color it red and call End
	private void CompareText()
	{
		// Compares the text of the active place in both objects. For target 305 in the tens
		// column, choosing the zero marker gives a count of 0, shown as "0", which equals the
		// target "0".
		switch(m_status)
		{
		case "hundred":
			if(m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text)
			{
				// On a match, the single digit rises 0.8 onto the target digit in 0.2 s before
				// SetTextColor.
				iTween.MoveTo(m_moveText.transform.Find("TextHundred").gameObject, iTween.Hash(
					"y", m_text.transform.Find("TextHundred").transform.position.y,
					"easeType", "linear",
					"time", 0.2,
					"oncomplete", "SetTextColor",
					"onCompleteTarget", gameObject)
				);
			}
			else
			{
				// On a mismatch, the digit and the places to its right turn red, and End fails the
				// test without checking the lower columns.
				m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
				StartCoroutine(End());
			}
			break;
		case "ten":
			if(m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_text.transform.Find("TextTen").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("TextTen").gameObject, iTween.Hash(
					"y", m_text.transform.Find("TextTen").transform.position.y,
					"easeType", "linear",
					"time", 0.2,
					"oncomplete", "SetTextColor",
					"onCompleteTarget", gameObject)
				);
			}
			else
			{
				m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
				StartCoroutine(End());
			}
			break;
		case "one":
			if(m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_text.transform.Find("TextOne").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("TextOne").gameObject, iTween.Hash(
					"y", m_text.transform.Find("TextOne").transform.position.y,
					"easeType", "linear",
					"time", 0.2,
					"oncomplete", "SetTextColor",
					"onCompleteTarget", gameObject)
				);
			}
			else
			{
				m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
				StartCoroutine(End());
			}
			break;
		}
	}

	//Wait 0.5 seconds, and m_movetext will go down with iTween.MoveTo, oncomplete is finish
	private IEnumerator End()
	{
		yield return new WaitForSeconds(0.5f);
		// Marks the test as failed before Finish runs through the tween callback.
		m_currentTestIsCorrect = false;
		iTween.MoveTo(m_moveText, iTween.Hash(
			"y", -5f,
			"easeType", "linear",
			"time", 1,
            "oncomplete", "Finish",
            "onCompleteTarget", gameObject)
		);
	}
	
	private void SetTextColor()
	{
		// Called through iTween once the matched digit has risen into place.
		switch(m_status)
		{
		case "hundred":
			// The matched target digit turns dark green. The clone is destroyed because
			// StartDrawLines makes a new one for the next column.
			m_text.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0.5F, 0, 1);
			Destroy(m_moveText);
			m_status = "ten";
			// This tween on the manager's own object has no target coordinates. It is used to call
			// StartDrawLines for the next column after 0.5 s.
			iTween.MoveTo(gameObject, iTween.Hash(
				"time", 0.5,
				"oncomplete", "StartDrawLines",
				"onCompleteTarget", gameObject)
			);
			break;
		case "ten":
			m_text.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0.5F, 0, 1);
			Destroy(m_moveText);
			m_status = "one";
			iTween.MoveTo(gameObject, iTween.Hash(
				"time", 0.5,
				"oncomplete", "StartDrawLines",
				"onCompleteTarget", gameObject)
			);
			break;
		case "one":
			m_text.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0.5F, 0, 1);
			Destroy(m_moveText);
			// All composed items return to full opacity, and the floor and marker are hidden
			// before the success is scored.
			for(int i = 0; i < m_composeHundredArray.Count; i++)
			{
				m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			}
			for(int i = 0; i < m_composeTenArray.Count; i++)
			{
				m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			}
			for(int i = 0; i < m_composeOneArray.Count; i++)
			{
				m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			}
			m_floor.SetActive(false);
			m_text.transform.Find("Floor").gameObject.SetActive(false);
			m_currentTestIsCorrect = true;
			Finish();
			break;
		}
	}

    //Called in update: destroy all lines, then draw a line from each start object to its end object and bring the vector canvas to sorting order 15
	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		// Lines are rebuilt from scratch each frame because the end objects move between frames.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		float tempX = 0;
		float tempY = 0;
		// Both points shift left by half the first start item's Colour width. In the ones column
		// they shift up by half its height instead. The first item sets the offset for every line,
		// so tempStart must not be empty.
		tempX = -tempStart[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.x / 2;
		if(m_status == "one" && m_composeOneArray.Count > 0)
		{
			tempY = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2;
			tempX = 0;
		}
		
		for(int i = 0; i < tempStart.Count; i++)
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + tempX, tempStart[i].transform.position.y + tempY);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x + tempX, tempEnd[i].transform.position.y + tempY);
			// Width 0.05 with the inherited default material, in the same half-transparent blue as
			// the clone's lower digits.
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(7, 120, 229, 127));
			line.Draw();
			ListLines.Add(line);
		}
		// The canvas named VectorCanvas is switched to world space and raised to sorting order 15.
		// The check makes this happen only on the first frame it is found below 15.
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
		{
			GameObject vectorCanvas = GameObject.Find("VectorCanvas");
			vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
		}
	}
}
