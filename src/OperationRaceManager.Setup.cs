using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public partial class OperationRaceManager : SectionManager
{
	// Templates made at (100,100) for each test; NewTest destroys them
	private GameObject m_bj;
	private GameObject m_tree;
	private GameObject m_point;
	private GameObject m_wire;
	private GameObject m_text;
	private GameObject m_symbol;
	private GameObject m_cloud;
	private GameObject m_direction;

	private GameObject m_targetObj;
	private GameObject m_pressedObj;
	private bool m_down;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int m_maxTest = 7;

	private GameObject m_bjPrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_symbolPrefabs;
	private GameObject m_graphPrefabs;
	private GameObject m_cloudPrefabs;
	private GameObject m_directionPrefabs;

	// Operator codes (1 ^, 2 ×, 3 ÷, 4 +, 5 -) and numbers of every test: two operators and three
	// numbers per test below level 3, three operators and four numbers from level 3 on
	private List<int> m_listtopicgraph = new List<int>();
	private List<int> m_listtopiccount = new List<int>();

	// The sum: its numbers, its operators (the red copies show a wrong pick) and the pick target
	// over each operator; m_listTextH holds the rows worked out above it
	private List<GameObject> m_listText = new List<GameObject>();
	private List<GameObject> m_listTextH = new List<GameObject>();
	private List<GameObject> m_listSymbolGraph1 = new List<GameObject>();
	private List<GameObject> m_listSymbolGraph2 = new List<GameObject>();
	private List<GameObject> m_listGraph = new List<GameObject>();
	private List<GameObject> m_listGameObj = new List<GameObject>();
	private List<GameObject> m_listPoint = new List<GameObject>();
	private List<GameObject> m_listWire = new List<GameObject>();

	// The steps already worked: m_bl to m_bl8 let each step play once, enter1 to enter6 (set to 50)
	// shut off the other order of work
	private bool m_bl, m_bl2, m_bl3, m_bl4, m_bl5, m_bl6, m_bl7, m_bl8;
	private int enter1, enter2, enter3, enter4, enter5, enter6;

	private List<Vector2> m_listvecStart = new List<Vector2>();
	private List<Vector2> m_listvecStop = new List<Vector2>();
	private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	private List<VectorLine> ListLines = new List<VectorLine>();
	private VectorLine line;
	private bool draw = false;

	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	protected override void LoadAssetBundle()
	{
		m_bjPrefabs = (GameObject)p_assetBundle.LoadAsset("BG_OperationRace_bj");
		m_textPrefabs = (GameObject)p_assetBundle.LoadAsset("OperationRace_text");
		m_symbolPrefabs = (GameObject)p_assetBundle.LoadAsset("OperationRace_symbol");
		m_graphPrefabs = (GameObject)p_assetBundle.LoadAsset("OperationRace_graph");
		m_cloudPrefabs = (GameObject)p_assetBundle.LoadAsset("OperationRace_cloud");
		m_directionPrefabs = (GameObject)p_assetBundle.LoadAsset("OperationRace_direction");
		InitAllfont();
	}

	/// <summary>
	/// Level 0 asks for + and -, level 1 for two of × ÷ + -, level 2 adds ^, level 3 for three of
	/// × ÷ + -. The operators of one sum differ: the detection coroutines judge different codes only.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		int[] codes;
		switch (m_currentLevel)
		{
		case 0:
			codes = new int[] { 4, 5 };
			break;
		case 1:
			codes = new int[] { 2, 3, 4, 5 };
			break;
		case 2:
			codes = new int[] { 1, 2, 3, 4, 5 };
			break;
		default:
			codes = new int[] { 2, 3, 4, 5 };
			break;
		}
		int symbolCount = m_currentLevel < 3 ? 2 : 3;
		for (int i = 0; i < m_maxTest; i++)
		{
			List<int> left = new List<int>(codes);
			for (int j = 0; j < symbolCount; j++)
			{
				int code = left[Random.Range(0, left.Count)];
				left.Remove(code);
				m_listtopicgraph.Add(code);
			}
			// The numbers are drawn again until every order of work the lesson takes works them out
			do
			{
				m_listtopiccount.RemoveRange(i * (symbolCount + 1), m_listtopiccount.Count - i * (symbolCount + 1));
				for (int j = 0; j <= symbolCount; j++)
				{
					// The number right of ^ is the power: 2 or 3
					if (j > 0 && m_listtopicgraph[i * symbolCount + j - 1] == 1)
					{
						m_listtopiccount.Add(Random.Range(2, 4));
					}
					else
					{
						m_listtopiccount.Add(Random.Range(1, 10));
					}
				}
			}
			while (!WorksOut(m_listtopiccount.GetRange(i * (symbolCount + 1), symbolCount + 1), m_listtopicgraph.GetRange(i * symbolCount, symbolCount)));
		}
	}

	/// <summary>
	/// Whether each step of the sum, worked in every order the detection coroutines take, is one
	/// that CountNumber gets right: no larger number taken from a smaller, no division with a
	/// remainder (a smaller number over a larger leaves one). An operator goes first when its right
	/// neighbour is no higher (^ over × ÷ over + -) and its left neighbour is lower, or is × before
	/// ÷ or + before -. No step gives 0 to a division, so none divides by 0.
	/// </summary>
	private bool WorksOut(List<int> counts, List<int> graphs)
	{
		for (int i = 0; i < graphs.Count; i++)
		{
			int a = counts[i], b = counts[i + 1], c = graphs[i];
			if ((i + 1 < graphs.Count && graphs[i + 1] / 2 < c / 2)
				|| (i > 0 && graphs[i - 1] / 2 <= c / 2 && !(graphs[i - 1] == 2 && c == 3) && !(graphs[i - 1] == 4 && c == 5)))
			{
				continue;
			}
			if ((c == 5 && a < b) || (c == 3 && a % b != 0))
			{
				return false;
			}
			List<int> nextCounts = new List<int>(counts);
			List<int> nextGraphs = new List<int>(graphs);
			nextCounts[i] = CountNumber(a, b, c, 0);
			nextCounts.RemoveAt(i + 1);
			nextGraphs.RemoveAt(i);
			if (!WorksOut(nextCounts, nextGraphs))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The sum of the current test sits at y -3.39, its items 0.71 apart, ending one step left of
	/// the "=" that the last step puts at 4.94 (two operators) or 5.65 (three). The pick target
	/// over the i-th operator is named a, b or c.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// The player waits under the sum, left of where Failing puts the middle beacon
		p_player.transform.position = new Vector2(-8.62f, -4.9f);
		m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.identity);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);
		m_symbol = Instantiate(m_symbolPrefabs, new Vector2(100, 100), Quaternion.identity);
		m_cloud = Instantiate(m_cloudPrefabs, new Vector2(100, 100), Quaternion.identity);
		m_direction = Instantiate(m_directionPrefabs, new Vector2(100, 100), Quaternion.identity);

		int symbolCount = m_currentLevel < 3 ? 2 : 3;
		float x = (symbolCount == 2 ? 4.94f : 5.65f) - 0.71f * (symbolCount * 2 + 1);
		for (int i = 0; i <= symbolCount; i++)
		{
			GameObject number = Instantiate(m_text);
			number.transform.position = new Vector2(x + 1.42f * i, -3.39f);
			number.GetComponent<TextMesh>().fontSize = 60;
			number.GetComponent<TextMesh>().text = m_listtopiccount[m_currentTest * (symbolCount + 1) + i].ToString();
			m_listText.Add(number);
			if (i == symbolCount)
			{
				break;
			}
			// The symbol sheet holds the operators in code order: ^ × ÷ + -
			Vector2 vec = new Vector2(x + 1.42f * i + 0.71f, -3.39f);
			GameObject symbol = Instantiate(m_symbol.transform.GetChild(m_listtopicgraph[m_currentTest * symbolCount + i] - 1).gameObject, vec, Quaternion.identity);
			m_listSymbolGraph1.Add(symbol);
			// The copy turns red over a wrongly picked operator (CloudPosition)
			GameObject symbol2 = Instantiate(symbol, vec, Quaternion.identity);
			symbol2.GetComponent<SpriteRenderer>().enabled = false;
			m_listSymbolGraph2.Add(symbol2);
			GameObject graph = Instantiate(m_graphPrefabs, vec, Quaternion.identity);
			graph.transform.GetChild(0).name = ((char)('a' + i)).ToString();
			m_listGraph.Add(graph);
		}
	}

	/// <summary>
	/// The released pick target marks its operator as picked: the detection coroutines read a
	/// sortingOrder of -10 as picked.
	/// </summary>
	void MouseUpReturn(GameObject gameobj)
	{
		for (int n = 0; n < m_listGraph.Count; n++)
		{
			if (m_listGraph[n].transform.GetChild(0).gameObject == gameobj)
			{
				m_listSymbolGraph1[n].GetComponent<SpriteRenderer>().sortingOrder = -10;
			}
		}
	}
}
