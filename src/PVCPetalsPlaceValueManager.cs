/*
 * Runs a place-value exercise in which the learner rebuilds a shown target number, from 1 to 99,
 * by choosing how many flowers (tens) and petals (ones) to keep from two stacks of nine, each
 * column also offering a zero object. Start loads prefabs, draws seven targets and builds the
 * first board. MouseActions handles hover, click and tablet confirm until both columns are
 * committed. AdjustObj then removes everything not kept and starts a chain of iTween callbacks and
 * coroutines (StartDrawLines, MoveDrawLines or MoveZeroText, MoveText, CompareText, then
 * SetTextColor or End) that checks the tens digit and then the ones digit. m_status names the
 * column being checked, m_duringAnimation blocks input for the whole chain, Finish reports the
 * result to the base class, and NewTest rebuilds the board.
 */
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using UnityEngine;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest, and uses the base class's p_ fields for the asset bundle, player,
/// status bar, redo and confirm buttons and the blocked flag.
/// </summary>
public class PVCPetalsPlaceValueManager : SectionManager
{
	/// <summary>
	/// Selectable items of the ones column in row order: index 0 is the zero object and index k (1
	/// to 9) is the petal named k, so an item's index equals the count it stands for.
	/// </summary>
	private List<GameObject> m_oneArray = new List<GameObject>();

	/// <summary>
	/// Tens column in the same layout: index 0 is the zero object named "00" and index k is a
	/// flower named k*10.
	/// </summary>
	private List<GameObject> m_tenArray = new List<GameObject>();

	/// <summary>
	/// Hundreds column with the same index-equals-count rule; MouseActions divides these item names
	/// by 100 to get the count shown in the tip.
	/// </summary>
	private List<GameObject> m_hundredArray = new List<GameObject>();

	private GameObject m_petal;

	private GameObject m_flower;

	private GameObject m_flowerBind;

	private GameObject m_floor;

	private GameObject m_zero;

	/// <summary>
	/// Target number display with TextHundred, TextTen and TextOne digit children and a Floor
	/// marker that StartDrawLines moves under the digit being checked.
	/// </summary>
	private GameObject m_text;

	/// <summary>
	/// Clone of m_text made by StartDrawLines for each checked column; it shows the kept count,
	/// travels under m_text and is destroyed once its digit is judged.
	/// </summary>
	private GameObject m_moveText;

	/// <summary>
	/// Hover or selection labels, one per column, showing the count of the item under the pointer;
	/// all three are hidden whenever checking starts.
	/// </summary>
	private GameObject m_tipsOne;

	private GameObject m_tipsTen;

	private GameObject m_tipsHundred;

	private GameObject m_white;

	/// <summary>
	/// Recreated on every BuildSectionUI; all column items are its children, so destroying it in
	/// NewTest removes the whole board at once.
	/// </summary>
	private GameObject m_petalParent;

	/// <summary>
	/// Created once and never destroyed here; it holds the objects that persist across tests, and
	/// its null check in BuildSectionUI keeps them from being instantiated twice.
	/// </summary>
	private GameObject m_fixedParent;

	/// <summary>
	/// Number of targets per run: sizes m_randomPetal and m_randomPetalPos and is the divisor of
	/// the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;

	/// <summary>
	/// Index into the target arrays; Finish advances it only on success, and it must stay below
	/// m_maxTest whenever BuildSectionUI runs.
	/// </summary>
	private int m_currentTest;

	/// <summary>
	/// Outcome of the current check, read by Finish; End sets it false and the last SetTextColor
	/// step sets it true.
	/// </summary>
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Pending tablet pick in the hundreds column, compared against the list on a confirm press.
	/// </summary>
	private GameObject m_clickObj;

	/// <summary>
	/// Pending tablet pick in the tens column; cleared when committed or when NewTest runs.
	/// </summary>
	private GameObject m_clickObj1;

	/// <summary>
	/// Pending tablet pick in the ones column; together with m_clickObj1 it decides whether the
	/// confirm button is enabled.
	/// </summary>
	private GameObject m_clickObj2;

	/// <summary>
	/// True from AdjustObj until NewTest rebuilds the board; while set, MouseActions returns at
	/// once, which also blocks the redo button.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// Column being checked: "hundred", "ten" or "one". It chooses the branch in StartDrawLines,
	/// MoveDrawLines, CompareText, SetTextColor and drawBundleLines; AdjustObj sets "ten" and
	/// SetTextColor advances it.
	/// </summary>
	private string m_status = "start";

	private int m_currentLevel;

	/// <summary>
	/// Targets for the run, one per test, filled by InitGameVariables.
	/// </summary>
	private int[] m_randomPetal;

	/// <summary>
	/// Per test, the slot of the tens column in [t, 0] and of the ones column in [t, 1], each 1 or
	/// 2; the column x is slot * 2.5 - 2.5, so 0 or 2.5.
	/// </summary>
	private int[,] m_randomPetalPos;

	/// <summary>
	/// Columns still to commit; BuildSectionUI sets it to 2 and each commit lowers it, and
	/// AdjustObj runs when it drops below 1.
	/// </summary>
	private int m_clickNum;

	/// <summary>
	/// Kept items of a committed column (rows 1 to k); these lists stay empty for a column where
	/// zero was chosen.
	/// </summary>
	private List<GameObject> m_composeHundredArray = new List<GameObject>();

	private List<GameObject> m_composeTenArray = new List<GameObject>();

	private List<GameObject> m_composeOneArray = new List<GameObject>();

	/// <summary>
	/// Kept items of the column being checked, used as line start anchors; index i pairs with
	/// m_lineEndPos[i].
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();

	/// <summary>
	/// Invisible markers that iTween moves and each line follows; same length and order as
	/// m_lineStartPos.
	/// </summary>
	private List<GameObject> m_lineEndPos = new List<GameObject>();

	/// <summary>
	/// Lets Update redraw the lines each frame; it is true only inside MoveDrawLines, which runs
	/// only when m_lineStartPos is non-empty.
	/// </summary>
	private bool m_isDrawLine;

	/// <summary>
	/// Lines drawn in the latest frame; drawBundleLines destroys and rebuilds them on every call.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();

	/// <summary>
	/// Two-point buffer reused for every VectorLine created in drawBundleLines.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2]
	{
		Vector2.zero,
		Vector2.zero
	};

	private VectorLine line;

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

	/// <summary>
	/// Prefabs must be loaded and the target arrays filled before BuildSectionUI instantiates items
	/// and indexes the arrays with m_currentTest.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	private void Update()
	{
		// Redraws each frame so the lines follow the end markers as iTween moves them;
		// drawBundleLines reads tempStart[0], which the m_isDrawLine rule keeps valid.
		if (m_isDrawLine && !p_blocked)
		{
			drawBundleLines(m_lineStartPos, m_lineEndPos);
		}
	}

	/// <summary>
	/// The font and its material are set on the prefabs themselves, so every later Instantiate of
	/// these prefabs, and each clone of m_text, gets the font without further setup.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("PetalL");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_floorPrefab = p_assetBundle.LoadAsset<GameObject>("Floor");
		m_zeroPrefab = p_assetBundle.LoadAsset<GameObject>("Zero");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Text");
		m_textPrefab.transform.Find("TextOne").GetComponent<TextMesh>().font = defaultChineseFont;
		m_textPrefab.transform.Find("TextOne").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		m_textPrefab.transform.Find("TextTen").GetComponent<TextMesh>().font = defaultChineseFont;
		m_textPrefab.transform.Find("TextTen").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		m_textPrefab.transform.Find("TextHundred").GetComponent<TextMesh>().font = defaultChineseFont;
		m_textPrefab.transform.Find("TextHundred").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = defaultChineseFont;
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		m_whitePrefab = p_assetBundle.LoadAsset<GameObject>("White");
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[m_maxTest];
		// Random.Range with int arguments excludes the upper bound, so each draw is 1 to 99.
		for (int i = 0; i < m_maxTest; i++)
		{
			m_randomPetal[i] = Random.Range(1, 100);
			if (m_currentLevel == 1)
			{
				// A value below 10 gets 10 added so that taking the tens digit gives 1 instead of 0.
				// For example, 11 / 10 = 1.
				if (m_randomPetal[i] < 10)
				{
					m_randomPetal[i] += 10;
				}
				// Level 1 keeps either the tens digit alone or the value rounded down to tens,
				// e.g. 37 becomes 3 or 30 and 58 becomes 5 or 50, so each target needs only one
				// non-zero column.
				switch (Random.Range(0, 2))
				{
				case 0:
					m_randomPetal[i] /= 10;
					break;
				case 1:
					m_randomPetal[i] -= m_randomPetal[i] % 10;
					break;
				}
			}
			// A value equal to the one before it is redrawn by stepping i back; only neighbours
			// are compared, so a value can still occur twice if not adjacent.
			if (i > 0 && m_randomPetal[i] == m_randomPetal[i - 1])
			{
				i--;
			}
		}
		// Level 2 draws each slot from Random.Range(1, 3), i.e. 1 or 2, redrawing a slot that
		// matches an earlier one in the same row, so each row ends as (1, 2) or (2, 1) and the
		// tens and ones columns may swap sides.
		if (m_currentLevel == 2)
		{
			m_randomPetalPos = new int[m_maxTest, 2];
			for (int j = 0; j < m_maxTest; j++)
			{
				for (int k = 0; k < 2; k++)
				{
					int num = Random.Range(1, 3);
					bool flag = false;
					for (int l = 0; l < k; l++)
					{
						if (num == m_randomPetalPos[j, l])
						{
							flag = true;
						}
					}
					if (!flag)
					{
						m_randomPetalPos[j, k] = num;
					}
					else
					{
						k--;
					}
				}
			}
		}
		else
		{
			// Every other level fixes the slots at (1, 2): tens at x 0 and ones at x 2.5.
			m_randomPetalPos = new int[m_maxTest, 2];
			for (int m = 0; m < m_maxTest; m++)
			{
				for (int n = 1; n < 3; n++)
				{
					m_randomPetalPos[m, n - 1] = n;
				}
			}
		}
		m_currentTestIsCorrect = true;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}

	/// <summary>
	/// Builds the board for m_randomPetal[m_currentTest]; called from Start and again from NewTest.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// The confirm button stays off until MouseActions sees a pending pick in both the tens and
		// the ones columns.
		ChangeiOSConfirmButton(isEnable: false);
		m_petalParent = new GameObject("Parent");
		// Unity's null check is true on the first build or if the object has been destroyed.
		if (!m_fixedParent)
		{
			m_fixedParent = new GameObject("FixedParent");
			m_white = Object.Instantiate(m_whitePrefab);
			m_white.transform.SetParent(m_fixedParent.transform);
			m_floor = Object.Instantiate(m_floorPrefab);
			m_floor.transform.SetParent(m_fixedParent.transform);
			m_text = Object.Instantiate(m_textPrefab);
			m_text.transform.position = new Vector3(-0.3f, 4.5f, 0f);
			m_text.transform.SetParent(m_fixedParent.transform);
			m_tipsOne = Object.Instantiate(m_tipsPrefab);
			m_tipsOne.transform.SetParent(m_fixedParent.transform);
			m_tipsOne.SetActive(value: false);
			m_tipsTen = Object.Instantiate(m_tipsPrefab);
			m_tipsTen.transform.SetParent(m_fixedParent.transform);
			m_tipsTen.SetActive(value: false);
			m_tipsHundred = Object.Instantiate(m_tipsPrefab);
			m_tipsHundred.transform.SetParent(m_fixedParent.transform);
			m_tipsHundred.SetActive(value: false);
		}
		// These persistent objects are reset each test because the previous check left the floor
		// shown and the digits green or red.
		m_floor.SetActive(value: false);
		m_tipsOne.SetActive(value: false);
		m_tipsTen.SetActive(value: false);
		m_tipsHundred.SetActive(value: false);
		m_text.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.black;
		m_text.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.black;
		m_text.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.black;
		m_text.transform.Find("Floor").gameObject.SetActive(value: false);
		// Digit split examples: 47 gives ones "7" and tens "4"; 30 gives ones "0" and tens "3"; 7
		// gives ones "7" and a blank tens digit, because tens and hundreds are both zero.
		// AdjustObj later turns a blank tens digit into "0".
		m_text.transform.Find("TextOne").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] % 10).ToString();
		if (m_randomPetal[m_currentTest] % 100 / 10 == 0 && m_randomPetal[m_currentTest] / 100 == 0)
		{
			m_text.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
		}
		else
		{
			m_text.transform.Find("TextTen").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] % 100 / 10).ToString();
		}
		if (m_randomPetal[m_currentTest] / 100 == 0)
		{
			m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
		}
		else
		{
			m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text = (m_randomPetal[m_currentTest] / 100).ToString();
		}
		// Row 0 holds the zero objects at y -5 below the stacks; rows 1 to 9 hold a flower and a
		// petal spaced 0.8 apart, flowers from y -3.75 (row 1) to 2.65 (row 9) and petals 0.25
		// lower. Adding in row order keeps each list index equal to its count.
		for (int i = 0; i < 10; i++)
		{
			if (i == 0)
			{
				GameObject gameObject = Object.Instantiate(m_zeroPrefab);
				gameObject.transform.position = new Vector3((float)m_randomPetalPos[m_currentTest, 0] * 2.5f - 2.5f, -5f, 0f);
				gameObject.transform.SetParent(m_petalParent.transform);
				// MouseActions parses these names for the tips: flowers are named i*10 and petals
				// i, and the zero objects "00" and "0".
				gameObject.name = "00";
				m_tenArray.Add(gameObject);
				gameObject = Object.Instantiate(m_zeroPrefab);
				gameObject.transform.position = new Vector3((float)m_randomPetalPos[m_currentTest, 1] * 2.5f - 2.5f, -5f, 0f);
				gameObject.transform.SetParent(m_petalParent.transform);
				gameObject.name = "0";
				m_oneArray.Add(gameObject);
				continue;
			}
			GameObject gameObject2 = Object.Instantiate(m_flowerPrefab);
			gameObject2.transform.position = new Vector3((float)m_randomPetalPos[m_currentTest, 0] * 2.5f - 2.5f, -3.75f + (float)(i - 1) * 0.8f, 0f);
			gameObject2.name = (i * 10).ToString();
			gameObject2.transform.SetParent(m_petalParent.transform);
			m_tenArray.Add(gameObject2);
			gameObject2 = Object.Instantiate(m_petalPrefab);
			gameObject2.transform.position = new Vector3((float)m_randomPetalPos[m_currentTest, 1] * 2.5f - 2.5f, -4f + (float)(i - 1) * 0.8f, 0f);
			gameObject2.name = i.ToString();
			gameObject2.transform.SetParent(m_petalParent.transform);
			m_oneArray.Add(gameObject2);
		}
		// Both the tens and the ones column must be committed before checking starts.
		m_clickNum = 2;
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		p_player.transform.position = new Vector3(-9f, -4.5f, 0f);
	}

	/// <summary>
	/// Each column follows one pattern: hovering or tapping item i lights the Colour child of items
	/// 1 to i and shows the column tip with count i beside item i, while item 0 lights its R child.
	/// On desktop a down on an item commits it; on a tablet a down only makes it the pending pick,
	/// and a down on the confirm button commits the pending picks.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// This check comes before the base handler, so no input, redo included, reaches the base
		// class during the check chain.
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}
		if (sender == p_redo && eventString == "down" && !m_duringAnimation)
		{
			RedoCurrentTest();
		}
		// Status bar children are not board items, so the column loops are skipped for them.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		for (int i = 0; i < m_hundredArray.Count; i++)
		{
			if (eventString == "enter" && sender == m_hundredArray[i])
			{
				// On a tablet, enter acts as a selection: earlier highlights are cleared and the
				// item is stored as the pending pick.
				if (ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					m_tipsHundred.SetActive(value: false);
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(value: false);
					for (int j = 1; j < m_hundredArray.Count; j++)
					{
						m_hundredArray[j].transform.Find("Colour").gameObject.SetActive(value: false);
					}
				}
				if (i == 0)
				{
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(value: true);
				}
				else
				{
					m_tipsHundred.SetActive(value: true);
					// Names are multiples of 100 in this column, so dividing gives the count, e.g.
					// "300" / 100 = 3.
					m_tipsHundred.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(m_hundredArray[i].name) / 100).ToString();
					m_tipsHundred.transform.position = new Vector3(m_hundredArray[i].transform.position.x - 1.15f, m_hundredArray[i].transform.position.y - 0.4f, 0f);
				}
				// Lighting is cumulative: for i = 3 the first three items are lit, showing the
				// amount rather than one item.
				for (int k = 1; k <= i; k++)
				{
					m_hundredArray[k].transform.Find("Colour").gameObject.SetActive(value: true);
				}
			}
			// Only desktop undoes the hover on exit; on a tablet the highlight stays as the mark
			// of the pending pick.
			if (eventString == "exit" && sender == m_hundredArray[i] && !ResourceManager.Instance.isTablet)
			{
				if (i == 0)
				{
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(value: false);
				}
				else
				{
					m_tipsHundred.SetActive(value: false);
				}
				for (int l = 1; l < m_hundredArray.Count; l++)
				{
					m_hundredArray[l].transform.Find("Colour").gameObject.SetActive(value: false);
				}
			}
			// A tablet tap resets the column, then relights exactly rows 1 to i, so a new tap
			// replaces the earlier pick instead of adding to it.
			if (eventString == "down" && sender == m_hundredArray[i] && ResourceManager.Instance.isTablet)
			{
				m_clickObj = sender;
				m_hundredArray[0].transform.Find("R").gameObject.SetActive(value: false);
				for (int m = 1; m <= i; m++)
				{
					m_hundredArray[m].transform.Find("Colour").gameObject.SetActive(value: false);
				}
				if (i == 0)
				{
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(value: true);
					m_tipsHundred.SetActive(value: false);
				}
				else
				{
					m_hundredArray[0].transform.Find("R").gameObject.SetActive(value: false);
					m_tipsHundred.SetActive(value: true);
					m_tipsHundred.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(m_hundredArray[i].name) / 100).ToString();
					m_tipsHundred.transform.position = new Vector3(m_hundredArray[i].transform.position.x - 1.15f, m_hundredArray[i].transform.position.y - 0.4f, 0f);
				}
				for (int n = 1; n < m_hundredArray.Count; n++)
				{
					if (n <= i)
					{
						m_hundredArray[n].transform.Find("Colour").gameObject.SetActive(value: true);
					}
					else
					{
						m_hundredArray[n].transform.Find("Colour").gameObject.SetActive(value: false);
					}
				}
			}
			// Skips to the next item unless this is a desktop down on this item, or a tablet down
			// on the confirm button while this item is the column's pending pick.
			if (!(eventString == "down" && sender == m_hundredArray[i] && !ResourceManager.Instance.isTablet) && (!(eventString == "down") || !(sender == p_iOSConfirmButton) || !(m_hundredArray[i] == m_clickObj) || !ResourceManager.Instance.isTablet))
			{
				continue;
			}
			if (ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(isEnable: false);
			}
			m_clickNum--;
			int count = m_hundredArray.Count;
			// Every item loses OnMouseAction and BoxCollider2D, so the column takes no more input.
			// Choosing zero (i == 0) keeps all items and lights zero's R child; choosing i > 0
			// destroys the zero object and keeps items 1 to i, e.g. i = 4 keeps four.
			for (int num = 0; num < count; num++)
			{
				if (i == 0)
				{
					if (num == 0)
					{
						Object.Destroy(m_hundredArray[0].GetComponent<OnMouseAction>());
						Object.Destroy(m_hundredArray[0].GetComponent<BoxCollider2D>());
						m_hundredArray[0].transform.Find("R").gameObject.SetActive(value: true);
					}
					else
					{
						Object.Destroy(m_hundredArray[num].GetComponent<OnMouseAction>());
						Object.Destroy(m_hundredArray[num].GetComponent<BoxCollider2D>());
					}
				}
				else if (num == 0)
				{
					Object.Destroy(m_hundredArray[0]);
				}
				else
				{
					Object.Destroy(m_hundredArray[num].GetComponent<OnMouseAction>());
					Object.Destroy(m_hundredArray[num].GetComponent<BoxCollider2D>());
					if (num <= i)
					{
						m_composeHundredArray.Add(m_hundredArray[num]);
					}
				}
			}
			// After the second commit AdjustObj clears all column lists, so the remaining loop
			// passes in this call find nothing to visit.
			if (m_clickNum < 1)
			{
				AdjustObj();
			}
		}
		for (int num2 = 0; num2 < m_tenArray.Count; num2++)
		{
			if (eventString == "enter" && sender == m_tenArray[num2])
			{
				if (ResourceManager.Instance.isTablet)
				{
					m_clickObj1 = sender;
					m_tipsTen.SetActive(value: false);
					m_tenArray[0].transform.Find("R").gameObject.SetActive(value: false);
					for (int num3 = 1; num3 < m_tenArray.Count; num3++)
					{
						m_tenArray[num3].transform.Find("Colour").gameObject.SetActive(value: false);
					}
				}
				if (num2 == 0)
				{
					m_tenArray[0].transform.Find("R").gameObject.SetActive(value: true);
				}
				else
				{
					m_tipsTen.SetActive(value: true);
					// Flower names are multiples of 10, e.g. "40" / 10 gives a tip of 4.
					m_tipsTen.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(m_tenArray[num2].name) / 10).ToString();
					m_tipsTen.transform.position = new Vector3(m_tenArray[num2].transform.position.x - 1f, m_tenArray[num2].transform.position.y - 0.3f, 0f);
				}
				for (int num4 = 1; num4 <= num2; num4++)
				{
					m_tenArray[num4].transform.Find("Colour").gameObject.SetActive(value: true);
				}
			}
			if (eventString == "exit" && sender == m_tenArray[num2] && !ResourceManager.Instance.isTablet)
			{
				if (num2 == 0)
				{
					m_tenArray[0].transform.Find("R").gameObject.SetActive(value: false);
				}
				else
				{
					m_tipsTen.SetActive(value: false);
				}
				for (int num5 = 1; num5 <= num2; num5++)
				{
					m_tenArray[num5].transform.Find("Colour").gameObject.SetActive(value: false);
				}
			}
			if (eventString == "down" && sender == m_tenArray[num2] && ResourceManager.Instance.isTablet)
			{
				m_clickObj1 = sender;
				m_tenArray[0].transform.Find("R").gameObject.SetActive(value: false);
				for (int num6 = 1; num6 < m_tenArray.Count; num6++)
				{
					m_tenArray[num6].transform.Find("Colour").gameObject.SetActive(value: false);
				}
				if (num2 == 0)
				{
					m_tipsTen.SetActive(value: false);
					m_tenArray[0].transform.Find("R").gameObject.SetActive(value: true);
				}
				else
				{
					m_tenArray[0].transform.Find("R").gameObject.SetActive(value: false);
					m_tipsTen.SetActive(value: true);
					m_tipsTen.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(m_tenArray[num2].name) / 10).ToString();
					m_tipsTen.transform.position = new Vector3(m_tenArray[num2].transform.position.x - 1f, m_tenArray[num2].transform.position.y - 0.3f, 0f);
				}
				for (int num7 = 1; num7 < m_tenArray.Count; num7++)
				{
					if (num7 <= num2)
					{
						m_tenArray[num7].transform.Find("Colour").gameObject.SetActive(value: true);
					}
					else
					{
						m_tenArray[num7].transform.Find("Colour").gameObject.SetActive(value: false);
					}
				}
			}
			if (!(eventString == "down" && sender == m_tenArray[num2] && !ResourceManager.Instance.isTablet) && (!(eventString == "down") || !(sender == p_iOSConfirmButton) || !(m_tenArray[num2] == m_clickObj1) || !ResourceManager.Instance.isTablet))
			{
				continue;
			}
			// Clearing the pick here means one confirm press commits both pending columns in turn:
			// the tens loop runs before the ones loop in the same call, and each clears its own
			// pick.
			if (ResourceManager.Instance.isTablet)
			{
				m_clickObj1 = null;
				ChangeiOSConfirmButton(isEnable: false);
			}
			m_clickNum--;
			int count2 = m_tenArray.Count;
			for (int num8 = 0; num8 < count2; num8++)
			{
				if (num2 == 0)
				{
					if (num8 == 0)
					{
						Object.Destroy(m_tenArray[0].GetComponent<OnMouseAction>());
						Object.Destroy(m_tenArray[0].GetComponent<BoxCollider2D>());
						m_tenArray[0].transform.Find("R").gameObject.SetActive(value: true);
					}
					else
					{
						Object.Destroy(m_tenArray[num8].GetComponent<OnMouseAction>());
						Object.Destroy(m_tenArray[num8].GetComponent<BoxCollider2D>());
					}
				}
				else if (num8 == 0)
				{
					Object.Destroy(m_tenArray[0]);
				}
				else
				{
					Object.Destroy(m_tenArray[num8].GetComponent<OnMouseAction>());
					Object.Destroy(m_tenArray[num8].GetComponent<BoxCollider2D>());
					if (num8 <= num2)
					{
						m_composeTenArray.Add(m_tenArray[num8]);
					}
				}
			}
			if (m_clickNum < 1)
			{
				AdjustObj();
			}
		}
		for (int num9 = 0; num9 < m_oneArray.Count; num9++)
		{
			if (eventString == "enter" && sender == m_oneArray[num9])
			{
				if (ResourceManager.Instance.isTablet)
				{
					m_clickObj2 = sender;
					m_tipsOne.SetActive(value: false);
					m_oneArray[0].transform.Find("R").gameObject.SetActive(value: false);
					for (int num10 = 1; num10 < m_oneArray.Count; num10++)
					{
						m_oneArray[num10].transform.Find("Colour").gameObject.SetActive(value: false);
					}
				}
				if (num9 == 0)
				{
					m_oneArray[0].transform.Find("R").gameObject.SetActive(value: true);
				}
				else
				{
					m_tipsOne.SetActive(value: true);
					// Petal names are already the counts, so the tip uses the name as it is.
					m_tipsOne.transform.Find("Text").GetComponent<TextMesh>().text = m_oneArray[num9].name;
					m_tipsOne.transform.position = new Vector3(m_oneArray[num9].transform.position.x - 0.5f, m_oneArray[num9].transform.position.y + 0.35f, 0f);
				}
				for (int num11 = 1; num11 <= num9; num11++)
				{
					m_oneArray[num11].transform.Find("Colour").gameObject.SetActive(value: true);
				}
			}
			if (eventString == "exit" && sender == m_oneArray[num9] && !ResourceManager.Instance.isTablet)
			{
				if (num9 == 0)
				{
					m_oneArray[0].transform.Find("R").gameObject.SetActive(value: false);
				}
				else
				{
					m_tipsOne.SetActive(value: false);
				}
				for (int num12 = 1; num12 <= num9; num12++)
				{
					m_oneArray[num12].transform.Find("Colour").gameObject.SetActive(value: false);
				}
			}
			if (eventString == "down" && sender == m_oneArray[num9] && ResourceManager.Instance.isTablet)
			{
				m_clickObj2 = sender;
				m_oneArray[0].transform.Find("R").gameObject.SetActive(value: false);
				for (int num13 = 1; num13 < m_oneArray.Count; num13++)
				{
					m_oneArray[num13].transform.Find("Colour").gameObject.SetActive(value: false);
				}
				if (num9 == 0)
				{
					m_tipsOne.SetActive(value: false);
					m_oneArray[0].transform.Find("R").gameObject.SetActive(value: true);
				}
				else
				{
					m_oneArray[0].transform.Find("R").gameObject.SetActive(value: false);
					m_tipsOne.SetActive(value: true);
					m_tipsOne.transform.Find("Text").GetComponent<TextMesh>().text = m_oneArray[num9].name;
					m_tipsOne.transform.position = new Vector3(m_oneArray[num9].transform.position.x - 0.5f, m_oneArray[num9].transform.position.y + 0.35f, 0f);
				}
				for (int num14 = 1; num14 < m_oneArray.Count; num14++)
				{
					if (num14 <= num9)
					{
						m_oneArray[num14].transform.Find("Colour").gameObject.SetActive(value: true);
					}
					else
					{
						m_oneArray[num14].transform.Find("Colour").gameObject.SetActive(value: false);
					}
				}
			}
			if (!(eventString == "down" && sender == m_oneArray[num9] && !ResourceManager.Instance.isTablet) && (!(eventString == "down") || !(sender == p_iOSConfirmButton) || !(m_oneArray[num9] == m_clickObj2) || !ResourceManager.Instance.isTablet))
			{
				continue;
			}
			if (ResourceManager.Instance.isTablet)
			{
				m_clickObj2 = null;
				ChangeiOSConfirmButton(isEnable: false);
			}
			m_clickNum--;
			int count3 = m_oneArray.Count;
			for (int num15 = 0; num15 < count3; num15++)
			{
				if (num9 == 0)
				{
					if (num15 == 0)
					{
						Object.Destroy(m_oneArray[0].GetComponent<OnMouseAction>());
						Object.Destroy(m_oneArray[0].GetComponent<BoxCollider2D>());
						m_oneArray[0].transform.Find("R").gameObject.SetActive(value: true);
						continue;
					}
					Object.Destroy(m_oneArray[num15].GetComponent<OnMouseAction>());
					Object.Destroy(m_oneArray[num15].GetComponent<BoxCollider2D>());
				}
				else if (num15 == 0)
				{
					Object.Destroy(m_oneArray[0]);
				}
				else
				{
					Object.Destroy(m_oneArray[num15].GetComponent<OnMouseAction>());
					Object.Destroy(m_oneArray[num15].GetComponent<BoxCollider2D>());
					if (num15 <= num9)
					{
						m_composeOneArray.Add(m_oneArray[num15]);
					}
				}
			}
			if (m_clickNum < 1)
			{
				AdjustObj();
			}
		}
		// Enabled only while both a tens and a ones pick are pending; once a confirm press has
		// committed them both picks are null, so the button stays off.
		if (ResourceManager.Instance.isTablet && (bool)m_clickObj1 && (bool)m_clickObj2)
		{
			ChangeiOSConfirmButton(isEnable: true);
		}
	}

	/// <summary>
	/// Tears the board down and rebuilds it for m_currentTest; since Finish advances the index only
	/// on success, a NewTest after a failure or a redo rebuilds the same target.
	/// </summary>
	protected override void NewTest()
	{
		// Destroying the parent also removes the kept compose items, which are its children.
		Object.Destroy(m_petalParent);
		m_clickObj1 = null;
		m_clickObj2 = null;
		for (int i = 0; i < m_composeHundredArray.Count; i++)
		{
			Object.Destroy(m_composeHundredArray[i]);
		}
		for (int j = 0; j < m_composeTenArray.Count; j++)
		{
			Object.Destroy(m_composeTenArray[j]);
		}
		for (int k = 0; k < m_composeOneArray.Count; k++)
		{
			Object.Destroy(m_composeOneArray[k]);
		}
		if ((bool)m_moveText)
		{
			Object.Destroy(m_moveText);
		}
		m_composeHundredArray.Clear();
		m_composeTenArray.Clear();
		m_composeOneArray.Clear();
		// The lists must be empty before BuildSectionUI appends to them, or the index-equals-count
		// rule used by MouseActions would break.
		m_tenArray.Clear();
		m_oneArray.Clear();
		m_hundredArray.Clear();
		BuildSectionUI();
		// Input is re-enabled only after the new board exists.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Marks the test incorrect and rebuilds the same target; on a correct rebuilt attempt
	/// SetTextColor sets the flag back to true before Finish, so Finish sees the outcome of the
	/// latest attempt.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Finish calls this version, which moves p_beaconMiddle to the origin before the base failure
	/// handling.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		p_beaconMiddle.transform.position = new Vector3(0f, 0f, 0f);
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Reached from SetTextColor on success or through End's tween on failure. Progress example:
	/// after the third success, 3 / 7 is about 0.43.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float progressPercentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progressPercentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Runs once both columns are committed and begins the checking chain.
	/// </summary>
	private void AdjustObj()
	{
		// Stays true for the rest of the chain; NewTest is what resets it.
		m_duringAnimation = true;
		m_tipsHundred.SetActive(value: false);
		m_tipsTen.SetActive(value: false);
		m_tipsOne.SetActive(value: false);
		// Every item not kept in a compose list is destroyed, including the zero objects;
		// afterwards the compose lists hold the only references to what remains on the board.
		for (int i = 0; i < m_hundredArray.Count; i++)
		{
			bool flag = false;
			for (int j = 0; j < m_composeHundredArray.Count; j++)
			{
				if (m_hundredArray[i] == m_composeHundredArray[j])
				{
					flag = true;
				}
			}
			if (!flag)
			{
				Object.Destroy(m_hundredArray[i]);
			}
		}
		m_hundredArray.Clear();
		for (int k = 0; k < m_tenArray.Count; k++)
		{
			bool flag2 = false;
			for (int l = 0; l < m_composeTenArray.Count; l++)
			{
				if (m_tenArray[k] == m_composeTenArray[l])
				{
					flag2 = true;
				}
			}
			if (!flag2)
			{
				Object.Destroy(m_tenArray[k]);
			}
		}
		m_tenArray.Clear();
		for (int m = 0; m < m_oneArray.Count; m++)
		{
			bool flag3 = false;
			for (int n = 0; n < m_composeOneArray.Count; n++)
			{
				if (m_oneArray[m] == m_composeOneArray[n])
				{
					flag3 = true;
				}
			}
			if (!flag3)
			{
				Object.Destroy(m_oneArray[m]);
			}
		}
		m_oneArray.Clear();
		// A blank tens digit, as for target 7, becomes "0" so CompareText can match the "0" that
		// StartDrawLines shows when no flowers were kept.
		if (m_text.transform.Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
		{
			m_text.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
		}
		if (m_text.transform.Find("TextOne").GetComponent<TextMesh>().text == string.Empty)
		{
			m_text.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
		}
		// Checking begins with the tens column; SetTextColor then moves on to the ones column.
		m_status = "ten";
		m_floor.SetActive(value: true);
		m_text.transform.Find("Floor").gameObject.SetActive(value: true);
		StartDrawLines();
	}

	/// <summary>
	/// For the column in m_status, clones m_text into m_moveText showing the kept count in that
	/// column's digit and "0" in lower digits, the active digit opaque blue and the rest faded. It
	/// places the clone beside the kept stack, moves the floor under the column and the Floor
	/// marker under the target digit, and dims the other columns to alpha 0.25.
	/// </summary>
	private void StartDrawLines()
	{
		switch (m_status)
		{
		case "hundred":
		{
			m_moveText = Object.Instantiate(m_text);
			m_moveText.transform.Find("Floor").gameObject.SetActive(value: false);
			m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, byte.MaxValue);
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			// For n kept items the clone's y is -3.35 + (n / 2) * 0.8, minus 0.4 when n is even,
			// i.e. 0.4 above the stack's middle: n = 3 gives -2.55 and n = 4 gives -2.15. Its x
			// ends as slot * 2.5 - 5.5, three units left of the column.
			float num = -3.35f;
			float num2 = (float)m_randomPetalPos[m_currentTest, 0] * 2.5f - 3f;
			// With nothing kept the clone starts at the column's own x; MoveZeroText later slides
			// it 2 units left.
			if (m_composeHundredArray.Count == 0)
			{
				m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
				num = -3.35f;
				num2 = (float)m_randomPetalPos[m_currentTest, 0] * 2.5f;
			}
			else if (m_composeHundredArray.Count % 2 == 0)
			{
				num = -3.35f + (float)(m_composeHundredArray.Count / 2) * 0.8f - 0.4f;
			}
			else
			{
				num = -3.35f + (float)(m_composeHundredArray.Count / 2) * 0.8f;
			}
			m_moveText.transform.position = new Vector3(num2 - 2.5f, num, 0f);
			m_moveText.SetActive(value: false);
			m_floor.transform.position = new Vector3((float)m_randomPetalPos[m_currentTest, 0] * 2.5f - 2.5f, m_floor.transform.position.y, 0f);
			m_text.transform.Find("Floor").position = m_text.transform.Find("TextHundred").position;
			if (m_composeHundredArray.Count > 0)
			{
				for (int i = 0; i < m_composeHundredArray.Count; i++)
				{
					m_lineStartPos.Add(m_composeHundredArray[i]);
				}
			}
			for (int j = 0; j < m_composeHundredArray.Count; j++)
			{
				m_composeHundredArray[j].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeHundredArray[j].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			for (int k = 0; k < m_composeTenArray.Count; k++)
			{
				m_composeTenArray[k].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
				m_composeTenArray[k].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
			}
			for (int l = 0; l < m_composeOneArray.Count; l++)
			{
				m_composeOneArray[l].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
				m_composeOneArray[l].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
			}
			break;
		}
		case "ten":
		{
			m_moveText = Object.Instantiate(m_text);
			m_moveText.transform.Find("Floor").gameObject.SetActive(value: false);
			m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, byte.MaxValue);
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			float num3 = -2.35f;
			float num4 = (float)m_randomPetalPos[m_currentTest, 0] * 2.5f - 3f;
			if (m_composeTenArray.Count == 0)
			{
				m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
				num3 = -3.35f;
				num4 = (float)m_randomPetalPos[m_currentTest, 0] * 2.5f;
			}
			else if (m_composeTenArray.Count % 2 == 0)
			{
				num3 = -3.35f + (float)(m_composeTenArray.Count / 2) * 0.8f - 0.4f;
			}
			else
			{
				num3 = -3.35f + (float)(m_composeTenArray.Count / 2) * 0.8f;
			}
			m_moveText.transform.position = new Vector3(num4 - 2.5f, num3, 0f);
			m_moveText.SetActive(value: false);
			m_floor.transform.position = new Vector3((float)m_randomPetalPos[m_currentTest, 0] * 2.5f - 2.5f, m_floor.transform.position.y, 0f);
			m_text.transform.Find("Floor").position = m_text.transform.Find("TextTen").position;
			if (m_composeTenArray.Count > 0)
			{
				for (int m = 0; m < m_composeTenArray.Count; m++)
				{
					m_lineStartPos.Add(m_composeTenArray[m]);
				}
			}
			for (int n = 0; n < m_composeHundredArray.Count; n++)
			{
				m_composeHundredArray[n].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
				m_composeHundredArray[n].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
			}
			for (int num5 = 0; num5 < m_composeTenArray.Count; num5++)
			{
				m_composeTenArray[num5].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeTenArray[num5].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			for (int num6 = 0; num6 < m_composeOneArray.Count; num6++)
			{
				m_composeOneArray[num6].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
				m_composeOneArray[num6].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
			}
			break;
		}
		case "one":
		{
			m_moveText = Object.Instantiate(m_text);
			m_moveText.transform.Find("Floor").gameObject.SetActive(value: false);
			m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
			m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, byte.MaxValue);
			float num7 = -3.7f;
			float num8 = (float)m_randomPetalPos[m_currentTest, 1] * 2.5f - 3f;
			// With no petals kept the ones clone sits at y -3.7 over the column before
			// MoveZeroText moves it.
			if (m_composeOneArray.Count == 0)
			{
				m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
				num7 = -3.7f;
				num8 = (float)m_randomPetalPos[m_currentTest, 1] * 2.5f;
			}
			else if (m_composeOneArray.Count % 2 == 0)
			{
				num7 = -3.35f + (float)(m_composeOneArray.Count / 2) * 0.8f - 0.4f;
			}
			else
			{
				num7 = -3.35f + (float)(m_composeOneArray.Count / 2) * 0.8f;
			}
			m_moveText.transform.position = new Vector3(num8 - 2.5f, num7, 0f);
			m_moveText.SetActive(value: false);
			m_floor.transform.position = new Vector3((float)m_randomPetalPos[m_currentTest, 1] * 2.5f - 2.5f, m_floor.transform.position.y, 0f);
			m_text.transform.Find("Floor").position = m_text.transform.Find("TextOne").position;
			if (m_composeOneArray.Count > 0)
			{
				for (int num9 = 0; num9 < m_composeOneArray.Count; num9++)
				{
					m_lineStartPos.Add(m_composeOneArray[num9]);
				}
			}
			for (int num10 = 0; num10 < m_composeHundredArray.Count; num10++)
			{
				m_composeHundredArray[num10].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
				m_composeHundredArray[num10].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
			}
			for (int num11 = 0; num11 < m_composeTenArray.Count; num11++)
			{
				m_composeTenArray[num11].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
				m_composeTenArray[num11].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
			}
			for (int num12 = 0; num12 < m_composeOneArray.Count; num12++)
			{
				m_composeOneArray[num12].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray[num12].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			break;
		}
		}
		// Each end marker starts on its start item, so every line begins with zero length and
		// grows as MoveDrawLines tweens the marker.
		for (int num13 = 0; num13 < m_lineStartPos.Count; num13++)
		{
			GameObject gameObject = new GameObject("End" + num13.ToString());
			gameObject.transform.position = m_lineStartPos[num13].transform.position;
			m_lineEndPos.Add(gameObject);
		}
		// With no kept items there are no lines to draw, so the clone is shown and moved at once.
		if (m_lineStartPos.Count > 0)
		{
			StartCoroutine(MoveDrawLines());
		}
		else
		{
			MoveZeroText();
		}
	}

	/// <summary>
	/// Turns on per-frame drawing and tweens every end marker over 0.8 s to one point beside
	/// m_moveText, so the lines gather into the number. The clone appears at 0.6 s, the lines are
	/// removed at 1.5 s, and MoveText follows.
	/// </summary>
	private IEnumerator MoveDrawLines()
	{
		m_isDrawLine = true;
		for (int i = 0; i < m_lineEndPos.Count; i++)
		{
			// The ones end y is lowered by half the Colour height and the tens end x raised by
			// half its width; drawBundleLines adds the opposite offsets, so each line visibly ends
			// at TextOne x + 0.5 and the clone's y, starting from each petal's top centre or each
			// flower's left edge.
			if (m_status == "one")
			{
				iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_moveText.transform.Find("TextOne").position.x + 0.5f, "y", m_moveText.transform.position.y - m_lineStartPos[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2f, "easeType", "linear", "time", 0.8));
				continue;
			}
			iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_moveText.transform.Find("TextOne").position.x + 0.5f + m_lineStartPos[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.x / 2f, "y", m_moveText.transform.position.y, "easeType", "linear", "time", 0.8));
		}
		yield return new WaitForSeconds(0.6f);
		m_moveText.SetActive(value: true);
		yield return new WaitForSeconds(0.9f);
		// Drawing is switched off before the lists are cleared, so Update never calls
		// drawBundleLines with empty lists.
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		m_lineStartPos.Clear();
		for (int j = 0; j < m_lineEndPos.Count; j++)
		{
			Object.Destroy(m_lineEndPos[j]);
		}
		m_lineEndPos.Clear();
		MoveText();
	}

	/// <summary>
	/// Path for an empty column: the clone appears at once and slides 2 units left in 0.5 s, then
	/// iTween calls MoveText by name on this object.
	/// </summary>
	private void MoveZeroText()
	{
		m_moveText.SetActive(value: true);
		iTween.MoveTo(m_moveText, iTween.Hash("x", m_moveText.transform.position.x - 2f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveText", "onCompleteTarget", base.gameObject));
	}

	/// <summary>
	/// Puts the clone at m_text's x, 0.8 below it, so each of its digits sits under the matching
	/// target digit before CompareText.
	/// </summary>
	private void MoveText()
	{
		iTween.MoveTo(m_moveText, iTween.Hash("x", m_text.transform.position.x, "y", m_text.transform.position.y - 0.8f, "easeType", "linear", "time", 0.5, "oncomplete", "CompareText", "onCompleteTarget", base.gameObject));
	}

	/// <summary>
	/// Compares the strings of the active digit. A match slides the clone's digit up onto the
	/// target digit in 0.2 s and then calls SetTextColor; a mismatch turns the digits red and
	/// starts End. For target 47, four flowers give "4" == "4", while five petals give "5" against
	/// "7".
	/// </summary>
	private void CompareText()
	{
		switch (m_status)
		{
		case "hundred":
			if (m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_text.transform.Find("TextHundred").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("TextHundred").gameObject, iTween.Hash("y", m_text.transform.Find("TextHundred").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", base.gameObject));
			}
			else
			{
				// Red covers the active digit and the lower "0" digits of the clone.
				m_moveText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
				StartCoroutine(End());
			}
			break;
		case "ten":
			if (m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_text.transform.Find("TextTen").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("TextTen").gameObject, iTween.Hash("y", m_text.transform.Find("TextTen").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", base.gameObject));
			}
			else
			{
				m_moveText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
				m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
				StartCoroutine(End());
			}
			break;
		case "one":
			if (m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_text.transform.Find("TextOne").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText.transform.Find("TextOne").gameObject, iTween.Hash("y", m_text.transform.Find("TextOne").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", base.gameObject));
				break;
			}
			m_moveText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
			StartCoroutine(End());
			break;
		}
	}

	/// <summary>
	/// Waits 0.5 s so the red digits are visible, marks the test incorrect, drops the clone to y -5
	/// over 1 s and then calls Finish; m_duringAnimation stays true, so input remains blocked.
	/// </summary>
	private IEnumerator End()
	{
		yield return new WaitForSeconds(0.5f);
		m_currentTestIsCorrect = false;
		iTween.MoveTo(m_moveText, iTween.Hash("y", -5f, "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", base.gameObject));
	}

	/// <summary>
	/// On a matched digit: colours the target digit green, destroys the clone and moves m_status to
	/// the next column, or finishes after the ones column.
	/// </summary>
	private void SetTextColor()
	{
		switch (m_status)
		{
		case "hundred":
			m_text.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
			Object.Destroy(m_moveText);
			m_status = "ten";
			// The tween gives only a time, so it serves as a 0.5 s pause before StartDrawLines
			// checks the next column.
			iTween.MoveTo(base.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartDrawLines", "onCompleteTarget", base.gameObject));
			break;
		case "ten":
			m_text.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
			Object.Destroy(m_moveText);
			m_status = "one";
			iTween.MoveTo(base.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartDrawLines", "onCompleteTarget", base.gameObject));
			break;
		// After the ones column every kept item returns to full opacity, both floor markers are
		// hidden and the test is marked correct before Finish.
		case "one":
		{
			m_text.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0f, 1f);
			Object.Destroy(m_moveText);
			for (int i = 0; i < m_composeHundredArray.Count; i++)
			{
				m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			for (int j = 0; j < m_composeTenArray.Count; j++)
			{
				m_composeTenArray[j].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeTenArray[j].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			for (int k = 0; k < m_composeOneArray.Count; k++)
			{
				m_composeOneArray[k].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray[k].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			m_floor.SetActive(value: false);
			m_text.transform.Find("Floor").gameObject.SetActive(value: false);
			m_currentTestIsCorrect = true;
			Finish();
			break;
		}
		}
	}

	/// <summary>
	/// Rebuilds all lines from scratch on each call: it destroys the previous frame's lines and
	/// draws one 0.05-wide blue line per start/end pair in index order; tempEnd must be at least as
	/// long as tempStart.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		float num = 0f;
		float num2 = 0f;
		// The offset is taken from the first start item's Colour size and applied to every line.
		num = 0f - tempStart[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.x / 2f;
		if (m_status == "one" && m_composeOneArray.Count > 0)
		{
			num2 = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2f;
			num = 0f;
		}
		for (int i = 0; i < tempStart.Count; i++)
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + num, tempStart[i].transform.position.y + num2);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x + num, tempEnd[i].transform.position.y + num2);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(7, 120, 229, byte.MaxValue));
			line.Draw();
			ListLines.Add(line);
		}
		// Switches the vector canvas to world space with sorting order 15; the check against 15
		// makes this happen only while the order is still lower.
		if ((bool)GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
		{
			GameObject gameObject = GameObject.Find("VectorCanvas");
			gameObject.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			gameObject.GetComponent<Canvas>().sortingOrder = 15;
		}
	}
}
