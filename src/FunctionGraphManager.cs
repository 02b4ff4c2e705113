/*
 * Runs one section of a coordinate-plane exercise. Each test gives a point (x, y) and its mirror
 * (y, x), and the player must click, in order, the axis beads at x and at y, then at the mirror's
 * x and y. Start loads prefabs and draws six random points up front, then BuildSectionUI lays out
 * axes, labels and a bead grid for the point at m_currentTest. Mouse events feed the Examine
 * coroutine, which checks each click against computed bead positions and either slides beads into
 * place or runs the failure animation. m_duringAnimation blocks input while coroutines run, and
 * NewTest destroys and rebuilds the whole scene between tries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FunctionGraphManager : SectionManager
{
	//Variables
	GameObject m_bj1;
	GameObject m_bj2;
	GameObject m_ground;
	GameObject m_wire;
	GameObject m_bead;
	GameObject m_chess;
	GameObject m_textSystem;
	GameObject m_text;
	GameObject m_Gan;
	GameObject m_head;

	//variables
	float m_GanW;
	GameObject m_obj;
	GameObject m_obj2;
	/// <summary>
	/// Counts committed bead clicks in this test; Examine treats 1 and 3 as x checks and 2 and 4 as
	/// y checks, and NewTest resets it to 0.
	/// </summary>
	int m_click;
	/// <summary>
	/// Number of points drawn in InitGameVariables, and the denominator of status-bar progress in
	/// Finish.
	/// </summary>
	int m_maxTest = 6;
	bool m_enter;
	/// <summary>
	/// Index into m_listPosition of the latest draw; m_previousPositionIndex starts at 0, so the
	/// first draw also redraws on index 0.
	/// </summary>
	int m_positionIndex;
	int m_previousPositionIndex;

	/// <summary>
	/// Beads already clicked, in click order; MoveBead pairs entry 0 with 1 and entry 2 with 3.
	/// </summary>
	List<GameObject> m_listbeadDown = new List<GameObject>();
	List<GameObject> m_listtextSystem = new List<GameObject>();
	/// <summary>
	/// Axis ticks, labels, the origin label and m_head, destroyed together as one list in NewTest.
	/// </summary>
	List<GameObject> m_listsymbol = new List<GameObject> ();
	List<GameObject> m_listChess = new List<GameObject>();
	/// <summary>
	/// Every candidate point built by InitBeadTopicNUmber.
	/// </summary>
	List<Vector2> m_listPosition = new List<Vector2>();
	/// <summary>
	/// One point per test, indexed by m_currentTest.
	/// </summary>
	List<Vector2> m_listBeadTopicPosition = new List<Vector2>();
	/// <summary>
	/// World positions of the current point (entry 0) and its mirror (entry 1), appended on each
	/// BuildSectionUI.
	/// </summary>
	List<Vector2> m_listBeadPosition = new List<Vector2>();
	List<int> m_listXYRange = new List<int>();
	/// <summary>
	/// Per-test child index, from 1 to 5, choosing which bead child sprite is shown after a move, a
	/// failure or a pass.
	/// </summary>
	List<int> m_listMouseNumber = new List<int>();

	//internal variables.
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while a click is being checked or animated; MouseActions drops every event while it is
	/// set.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	
	//Prefabs that will be loaded from the asset bundle.
	GameObject m_bj1Prefabs;
	GameObject m_bj2Prefabs;
	GameObject m_groundPrefabs;
	GameObject m_wirePrefabs;
	GameObject m_beadPrefabs;
	GameObject m_chessPrefabs;
	GameObject m_textSystemPrefabs;
	GameObject m_textPrefabs;
	GameObject m_GanPrefabs;
	GameObject m_headPrefabs;

	#region First Set-Up
	// Use this for initialization
	void Start () 
	{
		// Prefabs must be loaded before fonts are set on them and before BuildSectionUI clones
		// them. The points must also exist before BuildSectionUI reads
		// m_listBeadTopicPosition[m_currentTest].
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;
		// InitAllfont edits the text prefab, so it has to run before BuildSectionUI clones that
		// prefab into m_text.
		InitAllfont();
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
	#endregion
	//Load and Initialize.
	protected override void LoadAssetBundle()
	{
		m_bj1Prefabs = p_assetBundle.LoadAsset<GameObject>("BG_section2_bj");
		m_bj2Prefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
		m_groundPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_ground");
		m_wirePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_wire");
		m_beadPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_bead");
		m_chessPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_chess");
		m_textSystemPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_textSystem");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_text");
		m_GanPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_Gan");
		m_headPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_head");
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		InitBeadTopicNUmber();
		// Draws m_maxTest points and the same count of child indexes; integer Random.Range
		// excludes its upper bound, so num is 1 to 5.
		for(int i=0;i<m_maxTest;i++)
		{
			BeadTopicPosition();
			int num = Random.Range(1,6);
			m_listMouseNumber.Add(num);
		}
	}

	void InitBeadTopicNUmber()
	{
		// Builds every integer pair in -6..6 with no zero coordinate and x different from y: 12
		// times 12 is 144, less the 12 pairs where x equals y, leaves 132. A zero would put the
		// point on an axis, and x equal to y would make the point and its mirror coincide.
		for(int i=-6;i<=6;i++)
		{
			for(int j=-6;j<=6;j++)
			{
				if(i!=0&&j!=0&&i!=j)
				{
					m_listPosition.Add(new Vector2(i,j));
				}
			}
		}
	}

	void BeadTopicPosition()
	{
		do
		{
			// Integer Random.Range excludes the upper bound, so indexes 0 to Count - 2 can come
			// out. The loop redraws until the index differs from the last one, so two tests in a
			// row never share a point.
			m_positionIndex = Random.Range(0,m_listPosition.Count-1);
		}while(m_positionIndex == m_previousPositionIndex);
		m_previousPositionIndex = m_positionIndex;
		m_listBeadTopicPosition.Add(m_listPosition[m_positionIndex]);
	}

	/// <summary>
	/// Gives Y on the line through vec1 and vec2 at X. For vec1 (0,0), vec2 (2,4) and X = 1, Y = 1
	/// * (4 / 2) + 0 = 2. A vertical line returns vec2.y instead of dividing by zero.
	/// </summary>
	void StraightLine(Vector2 vec1,Vector2 vec2,float X,out float Y)
	{
		if(vec2.x - vec1.x == 0)
			Y = vec2.y;
		else
			Y = (X-vec1.x) * ((vec2.y - vec1.y)/(vec2.x - vec1.x))+vec1.y;
	}
	
	//Section-specific methods.
	void InitSymbol()
	{
		// Eight empty parents: 1 and 3 hold the two y-axis tick sprites, 2 and 6 the two x-axis
		// tick sprites, 4 and 5 the negative and positive y labels, and 7 and 8 the negative and
		// positive x labels.
		GameObject PuHao1 = new GameObject();
		GameObject PuHao2 = new GameObject();
		GameObject PuHao3 = new GameObject();
		GameObject PuHao4 = new GameObject();
		GameObject PuHao5 = new GameObject();
		GameObject PuHao6 = new GameObject();
		GameObject PuHao7 = new GameObject();
		GameObject PuHao8 = new GameObject();
		// Thirteen y-axis ticks at x = 0, spaced m_GanW apart from -5.7 + 0.04, so tick index 6
		// lines up with bead row j = 0 from InitChess.
		for(int i = 0;i<=12;i++)
		{
			GameObject gan3 = Object.Instantiate(m_Gan.transform.GetChild(1).gameObject);
			gan3.transform.position = new Vector2(0,-5.7f + m_GanW * i + 0.04f);
			gan3.transform.parent = PuHao3.transform;
			PuHao3.name = "Y";
			
			GameObject gan = Object.Instantiate(m_Gan.transform.GetChild(0).gameObject);
			gan.transform.position = gan3.transform.position;
			gan.transform.parent = PuHao1.transform;
		}
		m_listsymbol.Add(PuHao3);
		
		// Ticks 0 to 5 get labels -6 to -1; tick 6 is skipped, leaving the single 0 label at the
		// origin to stand for it.
		for(int i=0;i<=5;i++)
		{
			GameObject num = Object.Instantiate(m_text);
			num.GetComponent<TextMesh>().fontSize = 30;
			num.GetComponent<TextMesh>().text = -6+i+string.Empty;
			num.transform.position = new Vector2(PuHao1.transform.GetChild(i).transform.position.x+0.4f, PuHao1.transform.GetChild(i).transform.position.y+0.2f);
			num.transform.parent = PuHao4.transform;
			PuHao4.name = "Y-T";
		}
		m_listsymbol.Add(PuHao4);

		// Ticks 7 to 12 get labels 1 to 6, each offset 0.4 right and 0.2 up from its tick.
		for(int i = 7;i<PuHao1.transform.childCount;i++)
		{
			GameObject num = Object.Instantiate(m_text);
			num.GetComponent<TextMesh>().fontSize = 40;
			num.GetComponent<TextMesh>().text = i-6+string.Empty;
			num.transform.position = new Vector2(PuHao1.transform.GetChild(i).transform.position.x+0.4f, PuHao1.transform.GetChild(i).transform.position.y+0.2f);
			num.transform.parent = PuHao5.transform;
			PuHao5.name = string.Empty;
		}
		m_listsymbol.Add(PuHao5);

		// Twenty-five x-axis ticks at y = -2, spaced m_GanW apart from x = -7.93; tick index 13
		// lines up with bead column i = 0.
		for(int i=0;i<25;i++)
		{
			GameObject gan2 = Object.Instantiate(m_Gan.transform.GetChild(1).gameObject);
			gan2.transform.rotation = Quaternion.Euler(0,0,-90);
			gan2.transform.position = new Vector2(-7.93f+m_GanW*i,-2);
			gan2.transform.parent = PuHao6.transform;
			PuHao6.name = "X";

			GameObject gan1 = Object.Instantiate(m_Gan.transform.GetChild(0).gameObject);
			gan1.transform.rotation = Quaternion.Euler(0,0,90);
			gan1.transform.position = gan2.transform.position;
			gan1.transform.parent = PuHao2.transform;
		}
		m_listsymbol.Add(PuHao6);

		// Ticks 1 to 12 get labels -12 to -1, placed 0.3 below; tick 0 gets none, and tick 13 is
		// left to the origin label.
		for(int i =1;i<=12;i++)
		{
			GameObject num = Object.Instantiate(m_text);
			num.GetComponent<TextMesh>().fontSize = 30;
			num.GetComponent<TextMesh>().text = -13+i+string.Empty;
			num.transform.position = new Vector2(PuHao2.transform.GetChild(i).transform.position.x, PuHao2.transform.GetChild(i).transform.position.y-0.3f);
			num.transform.parent = PuHao7.transform;
			PuHao7.name = "X-T";
		}
		m_listsymbol.Add(PuHao7);

		// Ticks 14 to 24 get labels 1 to 11.
		for(int i = 14;i<PuHao2.transform.childCount;i++)
		{
			GameObject num = Object.Instantiate(m_text);
			num.GetComponent<TextMesh>().fontSize = 30;
			num.GetComponent<TextMesh>().text = i-13+string.Empty;
			num.transform.position = new Vector2(PuHao2.transform.GetChild(i).transform.position.x, PuHao2.transform.GetChild(i).transform.position.y-0.3f);
			num.transform.parent = PuHao8.transform;
			PuHao8.name = "XT";
		}
		m_listsymbol.Add(PuHao8);

		GameObject numX = Object.Instantiate(m_text);
		numX.GetComponent<TextMesh>().fontSize = 20;
		numX.GetComponent<TextMesh>().text = 0+string.Empty;
		numX.transform.position = new Vector2(0.089f, -2.038f);
		m_listsymbol.Add(numX);

		// m_head was parked at (100,100) by BuildSectionUI and is brought to the origin here.
		m_head.transform.position = Vector2.zero;

		m_listsymbol.Add(PuHao1);
		m_listsymbol.Add(PuHao2);
		m_listsymbol.Add(m_head);
	}

	void InitChess()
	{
		// Parent for a 24 by 13 grid of bead copies (i from -12 to 11, j from -6 to 6, 312 beads),
		// all starting with colliders off.
		GameObject bead_ = new GameObject();
		for(int i=-12;i<12;i++)
		{
			for(int j=-6;j<=6;j++)
			{
				GameObject bead = Object.Instantiate(m_bead);
				bead.GetComponent<BoxCollider2D>().enabled = false;
				// Names encode the cell as "BB", then a sign flag (0 negative, 1 otherwise) and
				// the absolute value, for i and then j. For example, i = -3, j = 2 gives "BB0312",
				// and i = 0, j = 0 gives "BB1010". The mouse handlers and the collider pass below
				// read these names.
				if(i<0&&j<0)
				{
					bead.name = "BB" + 0 + Mathf.Abs(i) + 0 + Mathf.Abs(j) + string.Empty;
				}
				else if(i<0&&j>=0)
				{
					bead.name = "BB" + 0 + Mathf.Abs(i) + 1 + Mathf.Abs(j) + string.Empty;
				}
				else if(i>=0&&j<0)
				{
					bead.name = "BB" + 1 + Mathf.Abs(i) + 0 + Mathf.Abs(j) + string.Empty;
				}
				else if(i>=0&&j>=0)
				{
					bead.name = "BB" + 1 + Mathf.Abs(i) + 1 + Mathf.Abs(j) + string.Empty;
				}
				// Uses the same spacing as the axis ticks, so column i sits on x tick i + 13 and
				// row j on y tick j + 6.
				bead.transform.position = new Vector2(-7.93f+m_GanW*(i+13),-5.7f+m_GanW*(j+6)+0.04f);
				bead.transform.parent = bead_.transform;
			}
		}
		// Turns colliders on only for beads on the axes. A last character of "0" means |j| is 0,
		// which is the x-axis row. "10" at index 2 means a non-negative i whose digits start with
		// 0, which only i = 0 gives: the y-axis column.
		for(int i=0;i<bead_.transform.childCount;i++)
		{
			if(bead_.transform.GetChild(i).name.Substring(bead_.transform.GetChild(i).name.Length-1,1) == "0")
			{
				bead_.transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
			}
			if(bead_.transform.GetChild(i).name.Substring(2,2) == "10")
			{
				bead_.transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		bead_.name = "bead";
		m_listChess.Add(bead_);
	}

	/// <summary>
	/// Two prompts: the one at (-3,4) shows x then y of the point, and the one at (2,4) shows the
	/// mirror, y then x. Child 0 holds the first value and child 1 the second, matching the click
	/// order Examine checks.
	/// </summary>
	void InitTopicText()
	{
		GameObject yTopicText1 = Object.Instantiate(m_textSystem);
		yTopicText1.transform.GetChild(0).GetComponent<TextMesh>().text = (int)m_listBeadTopicPosition[m_currentTest].x+string.Empty;
		yTopicText1.transform.GetChild(1).GetComponent<TextMesh>().text = (int)m_listBeadTopicPosition[m_currentTest].y+string.Empty;
		yTopicText1.transform.position = new Vector2(-3,4);
		m_listtextSystem.Add(yTopicText1);

		GameObject yTopicText2 = Object.Instantiate(m_textSystem);
		yTopicText2.transform.GetChild(0).GetComponent<TextMesh>().text = (int)m_listBeadTopicPosition[m_currentTest].y+string.Empty;
		yTopicText2.transform.GetChild(1).GetComponent<TextMesh>().text = (int)m_listBeadTopicPosition[m_currentTest].x+string.Empty;
		yTopicText2.transform.position = new Vector2(2,4);
		m_listtextSystem.Add(yTopicText2);
	}

	protected override void BuildSectionUI()
	{
		// Sorting order 12 keeps the player above the background; MouseFailing later raises one
		// sprite to 13 to show above the player.
		p_player.transform.position = new Vector2(-9f, -4.05f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 12;

		m_bj1 = Instantiate(m_bj1Prefabs, new Vector2(0,0), Quaternion.identity);
		m_bj1.GetComponent<SpriteRenderer>().sortingOrder = 1;

		m_bj2 = Instantiate(m_bj2Prefabs, new Vector2(-0.2f,-1.15f), Quaternion.identity);
		
		m_ground = Instantiate(m_groundPrefabs, new Vector2(0,-6.64f),Quaternion.identity);
		
		// Templates are created at (100,100), out of view, and later cloned or moved; MoveBead
		// also parks used beads there.
		m_wire = Instantiate(m_wirePrefabs, new Vector2(100,100),Quaternion.identity);
		
		m_bead = Instantiate(m_beadPrefabs, new Vector2(100,100),Quaternion.identity);
		
		m_chess = Instantiate(m_chessPrefabs, new Vector2(100,100),Quaternion.identity);

		m_Gan = Instantiate(m_GanPrefabs,new Vector2(100,100),Quaternion.identity);

		m_textSystem = Instantiate(m_textSystemPrefabs,new Vector2(100,100),Quaternion.identity);

		m_text = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.identity);

		m_head = Instantiate(m_headPrefabs,new Vector2(100,100),Quaternion.identity);

		// The height of one tick sprite is the unit spacing for the axes, the bead grid and the
		// positions below.
		m_GanW = m_Gan.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y;

		InitSymbol();
		InitChess();

		// Position of the bead at the current point: x = -7.93 + (13 + x)·m_GanW and y = -5.66 +
		// (6 + y)·m_GanW, the same formula InitChess uses. The second entry swaps x and y; for
		// topic (2,-3) the beads are at cells (2,-3) and (-3,2).
		m_listBeadPosition.Add(new Vector2(-7.93f+m_GanW+(12+m_listBeadTopicPosition[m_currentTest].x)*m_GanW, -5.66f+(6+m_listBeadTopicPosition[m_currentTest].y)*m_GanW));
		m_listBeadPosition.Add(new Vector2(-7.93f+m_GanW+(12+m_listBeadTopicPosition[m_currentTest].y)*m_GanW, -5.66f+(6+m_listBeadTopicPosition[m_currentTest].x)*m_GanW));

		m_wire.transform.position = m_listBeadPosition[0];
		// Converts the slope's arctangent to degrees, since 57.29578 is degrees per radian. With
		// points (x,y) and (y,x) where x ≠ y, the slope is always -1. For (2,-3) to (-3,2), dy = 5
		// and dx = -5, giving -45 degrees. Scale 0 hides the wire until MousePassing stretches it.
		m_wire.transform.rotation = Quaternion.Euler(0,0,Mathf.Atan((m_listBeadPosition[1].y-m_listBeadPosition[0].y)/(m_listBeadPosition[1].x-m_listBeadPosition[0].x))*57.29578f);
		m_wire.transform.localScale = new Vector3(0,0,0);

		InitTopicText();
		// All prompt numbers start grey with only the first x dark; Examine darkens each next
		// value after the previous click is right.
		for(int i=0;i<m_listtextSystem.Count;i++)
		{
			m_listtextSystem[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(142,142,142,255);
			m_listtextSystem[i].transform.GetChild(1).GetComponent<TextMesh>().color = new Color32(142,142,142,255);
		}
		m_listtextSystem[0].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(43,42,42,255);
	}
	
	void RedoCurrentTest()
	{
		// NewTest rebuilds from m_currentTest, which is unchanged here, so the same point is asked
		// again.
		m_currentTestIsCorrect = false;

		NewTest();
	}
	#region MouseActions
	/// <summary>
	/// The tablet path commits a bead on "up" rather than "down", so a press can be dragged off and
	/// cancelled by "exit".
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if(sender!=p_iOSConfirmButton)
		{
			m_obj = sender;
		}
		string now = sender.name.Substring(0,2);
		if(now=="BB")
		{
			if(eventString == "down")
			{
				m_obj = sender;
				m_enter = true;
				// Highlights child 0 of the first child for a y-axis bead and child 1 for an
				// x-axis bead, using the same name tests as InitChess.
				if(m_obj.name.Substring(2,2) == "10")
				{
					m_obj.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				}
				if(m_obj.name.Substring(m_obj.name.Length-1,1) == "0")
				{
					m_obj.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				}
				m_obj2 = m_obj;
			}
			// Only an "up" on the bead that got the "down" counts. Its collider is then turned
			// off, so the same bead cannot be counted twice.
			if(eventString == "up" && sender == m_obj2)
			{
				m_duringAnimation = true;
				Vector2 vec = m_obj2.transform.position;
				m_click++;
				if(m_obj2.name.Substring(2,2) == "10")
				{
					m_obj2.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				}
				if(m_obj2.name.Substring(m_obj.name.Length-1,1) == "0")
				{
					m_obj2.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				}
				m_obj2.GetComponent<BoxCollider2D>().enabled = false;
				m_listbeadDown.Add(m_obj2);
				// Clicks after the fourth are ignored; each earlier click is checked by Examine
				// with its order number.
				switch(m_click)
				{
				case 1:
					StartCoroutine(Examine(vec,1));
					break;
				case 2:
					StartCoroutine(Examine(vec,2));
					break;
				case 3:
					StartCoroutine(Examine(vec,3));
					break;
				case 4:
					StartCoroutine(Examine(vec,4));
					break;
				default:
					break;
				}
			}
			// Leaving the pressed bead clears the press and hides every highlight on beads whose
			// collider is still on.
			if(eventString == "exit" && sender == m_obj2)
			{
				m_enter = false;
				for(int i=0;i<m_listChess[0].transform.childCount;i++)
				{
					if(m_listChess[0].transform.GetChild(i).GetComponent<BoxCollider2D>().enabled)
					{
						for(int j=0;j<m_listChess[0].transform.GetChild(i).childCount;j++)
						{
							m_listChess[0].transform.GetChild(i).GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							m_listChess[0].transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						}
					}
				}
				m_obj2 = null;
			}
		}
	}
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// This runs before the base handler, so no event, redo included, gets through while a
		// check or animation is running.
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		
		// If blocked by UI then return.
		if(p_blocked)
		{
			return;
		}

		if(sender == p_redo &&eventString=="down"&& !m_duringAnimation)
		{
			RedoCurrentTest();

			ChangeiOSConfirmButton(false);
		}
		if(sender.transform.parent == p_statusBar.transform)
		{
			//Status bar clicked. No action at the moment.
			return;
		}
		// Tablets use the press-and-release path; other devices highlight on hover and commit on
		// "down".
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			string now = sender.name.Substring(0,2);
			if(now=="BB")
			{
				if(eventString == "enter")
				{
					m_obj = sender;
					if(m_obj.name.Substring(2,2) == "10")
					{
						m_obj.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
					if(m_obj.name.Substring(m_obj.name.Length-1,1) == "0")
					{
						m_obj.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
					m_obj2 = m_obj;
				}
				// Setting the flag at once holds back further events until Examine decides.
				if(eventString == "down")
				{
					m_duringAnimation = true;
					m_obj2 = sender;
					Vector2 vec = m_obj2.transform.position;
					m_click++;
					if(m_obj2.name.Substring(2,2) == "10")
					{
						m_obj2.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
					if(m_obj2.name.Substring(m_obj.name.Length-1,1) == "0")
					{
						m_obj2.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
					m_obj2.GetComponent<BoxCollider2D>().enabled = false;
					m_listbeadDown.Add(m_obj2);
					switch(m_click)
					{
					case 1:
						StartCoroutine(Examine(vec,1));
						break;
					case 2:
						StartCoroutine(Examine(vec,2));
						break;
					case 3:
						StartCoroutine(Examine(vec,3));
						break;
					case 4:
						StartCoroutine(Examine(vec,4));
						break;
					default:
						break;
					}
				}
				if(eventString == "exit")
				{
					for(int i=0;i<m_listChess[0].transform.childCount;i++)
					{
						if(m_listChess[0].transform.GetChild(i).GetComponent<BoxCollider2D>().enabled)
						{
							for(int j=0;j<m_listChess[0].transform.GetChild(i).childCount;j++)
							{
								m_listChess[0].transform.GetChild(i).GetChild(j).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								m_listChess[0].transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
				}
			}
			else
			{
				return;
			}	
		}
	}
	#endregion
	/// <summary>
	/// The clicked position is compared as text rounded to two decimals, so tiny float differences
	/// from the computed target don't matter. Clicks 1 and 3 test only x, and 2 and 4 only y.
	/// Because only axis beads can be clicked, an x check needs the x-axis bead and a y check the
	/// y-axis bead.
	/// </summary>
	IEnumerator Examine(Vector2 vec, int click)
	{
		yield return new WaitForSeconds(0.1f);
		switch(click)
		{
		case 1:
			string x = vec.x.ToString("0.00");
			if(x == m_listBeadPosition[0].x.ToString("0.00"))
			{
				m_listtextSystem[0].transform.GetChild(1).GetComponent<TextMesh>().color = new Color32(43,42,42,255);
				// Clearing the flag lets the next click in; case 2 leaves this to MoveBead
				// instead.
				m_duringAnimation = false;
			}
			else
			{
				m_duringAnimation = true;
				StartCoroutine(MouseFailing());
			}
			break;
		case 2:
			string y = vec.y.ToString("0.00");
			if(y == m_listBeadPosition[0].y.ToString("0.00"))
			{
				m_listtextSystem[1].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(43,42,42,255);
				// Slides the first two clicked beads onto the point; MoveBead clears
				// m_duringAnimation when it is done.
				StartCoroutine(MoveBead(m_listbeadDown[0].gameObject,m_listbeadDown[1].gameObject,0));
			}
			else 
			{
				m_duringAnimation = true;
				StartCoroutine(MouseFailing());
			}
			break;
		case 3:
			string x_ = vec.x.ToString("0.00");
			if(x_ == m_listBeadPosition[1].x.ToString("0.00"))
			{
				m_listtextSystem[1].transform.GetChild(1).GetComponent<TextMesh>().color = new Color32(43,42,42,255);
				m_duringAnimation = false;
			}
			else
			{
				m_duringAnimation = true;
				StartCoroutine(MouseFailing());
			}
			break;
		case 4:
			string y_ = vec.y.ToString("0.00");
			if(y_ == m_listBeadPosition[1].y.ToString("0.00"))
			{
				m_duringAnimation = true;
				StartCoroutine(MoveBead(m_listbeadDown[2].gameObject,m_listbeadDown[3].gameObject,1));
				// Waits for MoveBead (0.1 + 0.8 + 0.2 seconds) before the pass sequence; the flag
				// stays set, so no more clicks are taken.
				yield return new WaitForSeconds(1.3f);
				StartCoroutine(MousePassing());
			}
			else
			{
				m_duringAnimation = true;
				StartCoroutine(MouseFailing());
			}
			break;
		}
	}

	/// <summary>
	/// With a = 0, the x-axis bead moves up by y·m_GanW and the y-axis bead right by x·m_GanW, so
	/// both meet at the point; for (2,-3) that is 3 units down and 2 right. a = 1 does the same for
	/// the mirror with swapped values. The y-axis bead is then parked at (100,100).
	/// </summary>
	IEnumerator MoveBead(GameObject obj,GameObject obj1,int a)
	{
		if(a==0)
		{
			yield return new WaitForSeconds(0.1f);
			iTween.MoveTo(obj,iTween.Hash("y",obj.transform.position.y+m_listBeadTopicPosition[m_currentTest].y*m_GanW,"time",0.8f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(obj1,iTween.Hash("x",obj1.transform.position.x+m_listBeadTopicPosition[m_currentTest].x*m_GanW,"time",0.8f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(0.8f);
			obj1.transform.position = new Vector2(100,100);
			obj.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			obj.transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			yield return new WaitForSeconds(0.2f);
			m_duringAnimation = false;
		}
		else if(a==1)
		{
			yield return new WaitForSeconds(0.1f);
			iTween.MoveTo(obj,iTween.Hash("y",obj.transform.position.y+m_listBeadTopicPosition[m_currentTest].x*m_GanW,"time",0.8f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(obj1,iTween.Hash("x",obj1.transform.position.x+m_listBeadTopicPosition[m_currentTest].y*m_GanW,"time",0.8f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(0.8f);
			obj1.transform.position = new Vector2(100,100);
			obj.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			obj.transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			yield return new WaitForSeconds(0.2f);
			// After the second pair the flag stays set, so the test takes no input until NewTest
			// resets it.
			m_duringAnimation = true;
		}
	}

	/// <summary>
	/// Uses m_obj2 as the failed bead, so it must still reference the last clicked bead.
	/// </summary>
	IEnumerator MouseFailing()
	{
		yield return new WaitForSeconds(0.1f);
		m_obj2.transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
		m_obj2.transform.GetChild(m_obj2.transform.childCount-1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
		// Prompts, the bead grid and clicked beads are put under m_bj2, so scaling and moving
		// m_bj2 below carries them along.
		for(int i=0;i<m_listtextSystem.Count;i++)
		{
			m_listtextSystem[i].transform.parent = m_bj2.transform;
		}
		for(int i = 0;i<m_listsymbol.Count;i++)
		{
			m_listsymbol[i].transform.parent = m_obj2.transform;
		}
		for(int i = 0;i<m_listChess.Count;i++)
		{
			m_listChess[i].transform.parent = m_bj2.transform;
		}
		for(int i=0;i<m_listbeadDown.Count;i++)
		{
			m_listbeadDown[i].transform.parent = m_bj2.transform;
		}
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(m_bj2,iTween.Hash("x",1,"y",1,"z",1,"time",0.6f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(m_bj2,iTween.Hash("x",0,"y",0,"time",0.6f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.7f);
		iTween.MoveTo(m_ground,iTween.Hash("y",-5.38f,"time",0.6f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.7f);
		// Reads children 0 to 6, so each bead copy needs at least seven children with the nested
		// sprites used here. Child 6 of the failed bead is then shown at sorting order 13, above
		// the player, and grows as it moves down.
		for(int i=0;i<7;i++)
		{
			for(int j=0;j<m_listbeadDown[m_listbeadDown.Count-1].transform.GetChild(i).childCount;j++)
			{
				m_listbeadDown[m_listbeadDown.Count-1].transform.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		m_listbeadDown[m_listbeadDown.Count-1].transform.GetChild(6).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 13;
		m_listbeadDown[m_listbeadDown.Count-1].transform.GetChild(6).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		iTween.MoveTo(m_listbeadDown[m_listbeadDown.Count-1].transform.GetChild(6).gameObject,iTween.Hash("y",-5.05f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo(m_listbeadDown[m_listbeadDown.Count-1].transform.GetChild(6).gameObject,iTween.Hash("x",4,"y",4f,"time",1f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1.5f);

		// Turns off every bead collider so the finished board takes no more clicks.
		for(int i =0;i<m_listChess[0].transform.childCount;i++)
		{
			m_listChess[0].transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
		}
		// Places the middle beacon as a thin, tall strip just left of the failed bead's child 6.
		p_beaconMiddle.transform.localScale = new Vector2(0.1f,12);
		p_beaconMiddle.transform.position = new Vector2(m_listbeadDown[m_listbeadDown.Count-1].transform.GetChild(6).gameObject.transform.position.x-0.5f,0);
		Failing();
	}

	IEnumerator MousePassing()
	{
		yield return new WaitForSeconds(0.1f);
		// On every clicked bead, swaps the sprite under child m_listMouseNumber[m_currentTest]
		// from child 1 to child 0.
		for(int i=0;i<m_listbeadDown.Count;i++)
		{
			m_listbeadDown[i].transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			m_listbeadDown[i].transform.GetChild(m_listMouseNumber[m_currentTest]).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		}
		yield return new WaitForSeconds(0.5f);
		// Stretches the wire from zero scale to (3,1) along its -45 degree rotation.
		iTween.ScaleTo(m_wire,iTween.Hash("x",3,"y",1,"time",0.9f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1);
		for(int i=0;i<m_listtextSystem.Count;i++)
		{
			m_listtextSystem[i].transform.parent = m_bj2.transform;
		}
		for(int i = 0;i<m_listsymbol.Count;i++)
		{
			m_listsymbol[i].transform.parent = m_obj2.transform;
		}
		for(int i = 0;i<m_listChess.Count;i++)
		{
			m_listChess[i].transform.parent = m_bj2.transform;
		}
		for(int i=0;i<m_listbeadDown.Count;i++)
		{
			m_listbeadDown[i].transform.parent = m_bj2.transform;
		}
		m_wire.transform.parent = m_bj2.transform;
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(m_bj2,iTween.Hash("x",1,"y",1,"z",1,"time",0.6f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(m_bj2,iTween.Hash("x",0,"y",0,"time",0.6f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.7f);
		iTween.MoveTo(m_ground,iTween.Hash("y",-5.38f,"time",0.6f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		for(int i =0;i<m_listChess[0].transform.childCount;i++)
		{
			m_listChess[0].transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
		}
		PassTrouble();
	}
	void PassTrouble()
	{
		// Keeps input blocked and records success before Finish reports it.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}
	void Failing()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}
	
	void InitAllfont()
	{
		// Changes the prefab asset itself, so every text object cloned after this uses this font
		// and material.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	protected override void NewTest()
	{
		//Destroy all objects
		DesstroyList(m_listbeadDown);
		DesstroyList(m_listtextSystem);
		DesstroyList(m_listsymbol);
		DesstroyList(m_listChess);
		m_listBeadPosition.Clear();
		Destroy(m_head);
		Destroy(m_Gan);
		Destroy(m_text);
		Destroy(m_textSystem);
		Destroy(m_chess);
		Destroy(m_bead);
		Destroy(m_wire);
		Destroy(m_ground);
		Destroy(m_bj2);
		Destroy(m_bj1);

		// Resets the counters so the rebuilt test starts at click 0 with input allowed.
		m_GanW = 0f;
		m_click = 0;
		m_enter = false;
		m_duringAnimation = false;

		BuildSectionUI();

		ChangeiOSConfirmButton(false);
	}

	/// <summary>
	/// Destroys each object and then empties the list so the next build starts fresh.
	/// </summary>
	void DesstroyList(List<GameObject>list)
	{
		for(int i=0;i<list.Count;i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	void UpdatePlayerOnFailure()
	{
		// Finish calls this on failure, and it passes straight to the base class.
		base.UpdatePlayerOnFailure();
	}
	
	void StartAnimation()
	{
		
	}

	void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			// Moves on to the next point. Progress is passes over m_maxTest, so after the third
			// pass it is 3/6 = 0.5. m_currentTest must stay below m_maxTest whenever
			// BuildSectionUI runs, since only that many points were drawn.
			m_currentTest++;
			
			float progress = (float)m_currentTest/(float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
			
		}
		else
		{		
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	IEnumerator WaitOnFailure()
	{
		// Waits one second before telling the base class the test is over.
		yield return new WaitForSeconds(1.0f);
		
		OnTestFinished();
	}
}
