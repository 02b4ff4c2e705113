/*
 * Runs a seven-round bar-stacking game: each round draws three or four colored bars whose widths
 * are proportional to random values, and the player picks them one at a time to stack them into a
 * pile at the lower left. InitGameVariables precomputes every round's tables, and BuildSectionUI
 * builds one round from them. MouseActions routes input to MouseDown, which starts an iTween
 * callback chain: Click, at level 4 also Lv4ScaleG and Lv4Rect, then MoveRect and MoveRectDown.
 * MoveRectDown judges each pick against the expected ascending rank, lays the bar on the pile, and
 * then waits for the next pick, tips a misplaced bar through ToFInish, or calls Finish.
 * m_duringAnimation blocks input while a chain runs, and NewTest tears a round down and rebuilds
 * it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Level-specific behavior keys off m_currentLevel: below 2 the bars themselves are clicked, 2 and
/// 3 use number buttons, and 4 uses buttons that are all numbered by the player before any bar
/// moves.
/// </summary>
public class GOACWNOrderFillManager : SectionManager
{
	/// <summary>
	/// Marker object created once and kept across rounds, since it is not parented to m_parent and
	/// NewTest does not destroy it; its children "3", "2" and "1" are repositioned every round.
	/// </summary>
	private GameObject m_greedRect;
	/// <summary>
	/// Root of all bars of the round; destroying it in NewTest removes every bar together with its
	/// button.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// On tablets, the object highlighted by the last "down" event; the following "up" event
	/// performs the pick on it and clears it.
	/// </summary>
	private GameObject m_iosClickObj;
	
	/// <summary>
	/// Bars of the current round in m_Num order; each is named with its rank among the round's
	/// values, "0" for the smallest.
	/// </summary>
	private List<GameObject> m_Rect=new List<GameObject>();
	/// <summary>
	/// Level 4 queue of bars in the order the player numbered them; the head is animated and
	/// removed until the queue is empty.
	/// </summary>
	private List<GameObject> m_clickRectArray=new List<GameObject>();
	/// <summary>
	/// Bars placed out of order during the round, in placement order; the last two entries decide
	/// whether a later wrong placement tips.
	/// </summary>
	private List<GameObject> m_error=new List<GameObject>();
	
	//game
	private int m_maxTest = 7;
	/// <summary>
	/// Index of the round being played; Finish advances it only after a correct round, so progress
	/// is m_currentTest over m_maxTest.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set true when a round is built, cleared by any out-of-order placement or by a redo; Finish
	/// reads it to choose success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input, including the redo button.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;//0:3*3 1:3*4 2:4*4 3:4*5 4:the four 5:the five;
	/// <summary>
	/// Per round, the bar values: distinct integers 1 to 9 at level 0, otherwise distinct values
	/// from 200000 to 999999.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Per round, one distinct palette index from 0 to 6 per bar.
	/// </summary>
	private int[][] m_color;
	/// <summary>
	/// Base bar colors; m_color2 and m_color3 hold the lighter and darker shade for the same index
	/// and color the bar's other parts.
	/// </summary>
	private Color[] m_color1;
	private Color[] m_color2;
	private Color[] m_color3;
	/// <summary>
	/// Ascending copy of the current round's values; its last entry is the maximum that widths are
	/// scaled against, and each value's index is that bar's rank.
	/// </summary>
	private List<int> m_recordNum=new List<int>();
	/// <summary>
	/// Picks made in this round; compared with the bar count to detect the last pick.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Rank, as a string, of the bar now on top of the pile; empty before the first placement.
	/// Out-of-order placements push it one past the previous top, so it can exceed the highest
	/// rank.
	/// </summary>
	private string m_MoveRect;
	/// <summary>
	/// Per round, a horizontal offset per bar, uniform in 0 to 2 with a random sign.
	/// </summary>
	private float[][] m_posX;
	
	//prefabs
	private GameObject m_greedRectPrefab;
	private GameObject m_rectPrefab;
	private GameObject m_numButtonPrefab;
	private GameObject m_RectButtonPrefab;
	private GameObject m_BK;
	
	/// <summary>
	/// Order matters: prefabs and round tables must exist before BuildSectionUI reads them, and
	/// m_currentTest must be 0 so round 0's row is used first.
	/// </summary>
	void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;

		BuildSectionUI();
	}

	void Update ()
	{
	}

	/// <summary>
	/// Loads the prefabs and gives every TextMesh child the default Chinese font plus that font's
	/// material, since a TextMesh draws its glyphs with the renderer's material; the prefabs
	/// themselves are edited, so every instance inherits the font.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font mFontChiense = ResourceManager.Instance.defaultChineseFont;

		m_greedRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_LvRect");
		
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Rect");
		m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = mFontChiense;
		m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = mFontChiense.material;

		m_numButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_NumButton");
		m_numButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = mFontChiense;
		m_numButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = mFontChiense.material;
		
		m_RectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_RectButton");
		m_RectButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = mFontChiense;
		m_RectButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = mFontChiense.material;
		m_RectButtonPrefab.transform.Find("Y").Find ("text").GetComponent<TextMesh>().font = mFontChiense;
		m_RectButtonPrefab.transform.Find("Y").Find ("text").GetComponent<MeshRenderer>().material = mFontChiense.material;

        // Used only as a sprite source for the scene's "Background" object in InitGameVariables.
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section3_BK");
	}

	protected override void InitGameVariables()
	{
		//当前关卡
		m_currentLevel = GameController.Instance.currentLevel;
		// Every round gets its own row in these tables, so all rounds are generated once up front
		// and BuildSectionUI only reads row m_currentTest.
		m_Num=new int[m_maxTest][];
		m_color=new int[m_maxTest][];
		m_posX=new float[m_maxTest][];
		m_color1=new Color[7];
		m_color2=new Color[7];
		m_color3=new Color[7];
		m_color1[0]=Color.red;
		m_color2[0]=new Color32(255,130,130,255);
		m_color3[0]=new Color32 (210,0,0,255);
		m_color1[1]=new Color32 (255,0,190,255);
		m_color2[1]=new Color32 (255,130,224,255);
		m_color3[1]=new Color32(210,4,162,255);
		m_color1[2]=new Color32 (174,0,255,255);
		m_color2[2]=new Color32 (218,140,255,255);
		m_color3[2]=new Color32(150,0,217,255);
		m_color1[3]=new Color32 (0,138,255,255);
		m_color2[3]=new Color32 (130,198,255,255);
		m_color3[3]=new Color32 (0,117,217,255);
		m_color1[4]=new Color32 (56,215,7,255);
		m_color2[4]=new Color32 (157,235,133,255);
		m_color3[4]=new Color32  (48,183,6,255);
		m_color1[5]=new Color32 (255,246,0,255);
		m_color2[5]=new Color32 (255,251,130,255);
		m_color3[5]=new Color32  (218,209,0,255);
		m_color1[6]=new Color32  (255,156,0,255);
		m_color2[6]=new Color32 (255,206,130,255);
		m_color3[6]=new Color32 (218,133,0,255);
		for(int i=0;i<m_maxTest;i++)
		{
			
		// Level 2 rounds have three bars and every other level four; the same ternary sizes every
		// per-round table and loop.
		m_color[i]=new int[(m_currentLevel==2)?3:4];
		for(int j=0;j<((m_currentLevel==2)?3:4);j++)
		{
			// Range(0,7) excludes 7, giving an index 0–6. When the draw equals an earlier entry,
			// j-- makes the loop redraw this slot; earlier entries are already distinct, so at
			// most one matches. Example: with [4,2,?], drawing 4 matches k=0, j drops to 1, the
			// loop's j++ returns to 2 and slot 2 is drawn again.
			m_color[i][j]=UnityEngine.Random.Range(0,7);
			if(j>0)
				for(int k=0;k<j;k++)
				{
					if(m_color[i][j]==m_color[i][k])
					    j--;
					
				}
			
		}
		}
		for(int i=0;i<m_maxTest;i++)
		{
			m_Num[i]=new int[(m_currentLevel==2)?3:4];
			m_posX[i]=new float[(m_currentLevel==2)?3:4];
			for(int j=0;j<((m_currentLevel==2)?3:4);j++)
			{
				if(m_currentLevel==0)
					m_Num[i][j]=UnityEngine.Random.Range(1,10);
				else
					m_Num[i][j]=UnityEngine.Random.Range(200000,1000000);
				if(j>0)
					for(int k=0;k<j;k++)
					{
					if(m_Num[i][j]==m_Num[i][k])
					    j--;
					
					}
				// Offset in 0 to 2, negated on about half the draws, so bars do not line up at the
				// same left edge.
				m_posX[i][j]=UnityEngine.Random.Range(0f,2f);
				if(UnityEngine.Random.Range(0,10)<5)
					m_posX[i][j]=-m_posX[i][j];
			}
		}
		m_currentTestIsCorrect=true;

        // Copies the sprite of the bundle's background prefab onto the scene object named
        // "Background".
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}

	/// <summary>
	/// Builds round m_currentTest: bars with widths, colors, labels and, at levels 2 and up,
	/// buttons, then the markers. It also resets m_MoveRect, m_clickNum and m_currentTestIsCorrect,
	/// which makes it the per-round reset NewTest relies on.
	/// </summary>
	protected override void BuildSectionUI()
	{
        m_parent = new GameObject("Parend");
		
		for(int i=0;i<((m_currentLevel==2)?3:4);i++)
		{
			m_recordNum.Add(m_Num[m_currentTest][i]);
		}
		// Exchange sort, ascending: each pass swaps any later smaller value into position i.
		// Example: [7,2,5] becomes [2,7,5] and then [2,5,7].
		for(int i=0;i<m_recordNum.Count;i++)
		{
			for(int j=i+1;j<m_recordNum.Count;j++)
			{
				if(m_recordNum[i]>m_recordNum[j])
				{
					int temp=m_recordNum[j];
					m_recordNum[j]=m_recordNum[i];
					m_recordNum[i]=temp;
				}
			}
			
		}
		
		for(int i=0;i<((m_currentLevel==2)?3:4);i++)
		{
			m_Rect.Add(GameObject.Instantiate(m_rectPrefab));
		   	// Width is value over the round's maximum, so the largest bar has x scale 1; values 3,
		   	// 6 and 9 give scales of about 0.33, 0.67 and 1.
		   	m_Rect[i].transform.Find("M").localScale=new Vector3((float)m_Num[m_currentTest][i]/(float)m_recordNum[m_recordNum.Count-1],1,1);
			for(int k=0;k<m_recordNum.Count;k++)
			{
			    if(m_Num[m_currentTest][i]==m_recordNum[k])
					m_Rect[i].name=k.ToString();
			}
			if(m_currentLevel<2)
			{
		        // At levels 0 and 1 the bar body M is the click target; higher levels attach the
		        // handlers to a button instead.
		        m_Rect[i].transform.Find("M").gameObject.AddComponent<BoxCollider2D>();
			    m_Rect[i].transform.Find("M").gameObject.AddComponent<OnMouseAction>();
			}
			// Bars are laid out top down, one unit apart from y 3.5, each shifted by its random
			// offset.
			m_Rect[i].transform.position=new Vector3(-4f+m_posX[m_currentTest][i],3.5f-i*1f,0);
			// M takes the base shade, R the dark shade, and MP, LMUP and RMUP the light shade of
			// the bar's palette index.
			m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().color=m_color1[m_color[m_currentTest][i]];
				m_Rect[i].transform.Find("R").GetComponent<SpriteRenderer>().color=m_color3[m_color[m_currentTest][i]];
			m_Rect[i].transform.Find("MP").GetComponent<SpriteRenderer>().color=m_color2[m_color[m_currentTest][i]];
			m_Rect[i].transform.Find("LMUP").GetComponent<SpriteRenderer>().color=m_color2[m_color[m_currentTest][i]];
			m_Rect[i].transform.Find("RMUP").GetComponent<SpriteRenderer>().color=m_color2[m_color[m_currentTest][i]];

			// Stretches MP so that, from its local x, it covers the rest of M's rendered width; R
			// and RMUP are then moved to MP's right end so the end pieces follow the bar's length.
			float RScaleX=(m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x-m_Rect[i].transform.Find("MP").localPosition.x)/m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x;
			m_Rect[i].transform.Find("MP").localScale=new Vector3(RScaleX,1.02f,1);
			m_Rect[i].transform.Find("R").transform.position=new Vector3(m_Rect[i].transform.Find("MP").position.x+m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x+m_Rect[i].transform.Find("R").GetComponent<Renderer>().bounds.size.x,m_Rect[i].transform.Find("R").transform.position.y,0);
			m_Rect[i].transform.Find("RMUP").transform.position=new Vector3(m_Rect[i].transform.Find("MP").position.x+m_Rect[i].transform.Find("MP").GetComponent<Renderer>().bounds.size.x,m_Rect[i].transform.Find("RMUP").transform.position.y,0);
			if(m_currentLevel<2)
			{
				// Levels 0 and 1 start with the end pieces collapsed: LMUP at zero scale, R at
				// zero height, MP hidden with RMUP parented under it, and M shifted by (0.5, 0.5).
				// Click grows them back and moves M by (-0.5, -0.5) to animate the pick. Raising
				// M's order keeps it drawn above those pieces.
				m_Rect[i].transform.Find("M").localPosition=new Vector3(0.5f,0.5f,0);
				m_Rect[i].transform.Find("MP").gameObject.SetActive(false);
				m_Rect[i].transform.Find("R").gameObject.SetActive(true);
				m_Rect[i].transform.Find("RMUP").gameObject.SetActive(true);
				m_Rect[i].transform.Find("LMUP").gameObject.SetActive(true);
				m_Rect[i].transform.Find("RMUP").SetParent(m_Rect[i].transform.Find("MP"));
				m_Rect[i].transform.Find("LMUP").localScale=new Vector3(0,0,1);
				m_Rect[i].transform.Find("R").localScale=new Vector3(1,0,1);
				SpriteRenderer sprM= m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>();
				sprM.sortingOrder= sprM.sortingOrder+1;

			}
			// At level 0 no number is shown, so the widths alone carry the comparison.
			if(m_currentLevel==0)
				m_Rect[i].transform.Find("text").gameObject.SetActive(false);
			if(m_currentLevel>0)
			{
				m_Rect[i].transform.Find("text").gameObject.SetActive(true);
				// Centers the label on M, then parents it to M so it moves and hides with the bar
				// body.
				m_Rect[i].transform.Find("text").position=new Vector3(m_Rect[i].transform.Find("M").position.x+m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x/2,m_Rect[i].transform.Find("M").position.y,0);
				m_Rect[i].transform.Find("text").GetComponent<TextMesh>().text=IntToString(m_Num[m_currentTest][i]);
			    	m_Rect[i].transform.Find("text").SetParent(m_Rect[i].transform.Find("M"));
				if(m_currentLevel>1)
				{
                    // Levels 2 and up hide the bar and show a labeled button at M's center and top
                    // edge instead; level 4 uses the prefab whose "Y" badge MouseDown fills with
                    // the pick order.
                    GameObject buttonRect;
                    if(m_currentLevel==4)
                        buttonRect = GameObject.Instantiate(m_RectButtonPrefab);
                    else
                        buttonRect = GameObject.Instantiate(m_numButtonPrefab);


					buttonRect.transform.position=new Vector3(m_Rect[i].transform.Find("M").position.x+m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x/2,m_Rect[i].transform.Find("M").position.y+m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y/2,0);
					buttonRect.name="button";
					buttonRect.transform.Find("text").GetComponent<TextMesh>().text=IntToString(m_Num[m_currentTest][i]);
					m_Rect[i].transform.Find("M").gameObject.SetActive(false);
					m_Rect[i].transform.Find("MP").gameObject.SetActive(false);
					m_Rect[i].transform.Find("R").gameObject.SetActive(false);
					m_Rect[i].transform.Find("RMUP").gameObject.SetActive(true);
					m_Rect[i].transform.Find("LMUP").gameObject.SetActive(false);
					// RMUP is active but parented under the hidden MP, so it stays hidden until
					// MouseDown or Lv4Rect reveals MP.
					m_Rect[i].transform.Find("RMUP").SetParent(m_Rect[i].transform.Find("MP"));
					buttonRect.transform.SetParent(m_Rect[i].transform);
					buttonRect.AddComponent<OnMouseAction>();
					buttonRect.AddComponent<BoxCollider2D>();
				}
			}
		    m_Rect[i].transform.SetParent(m_parent.transform);
		}
		m_MoveRect=string.Empty;
		m_clickNum=0;
		// The marker object is instantiated only on the first build.
		if(!m_greedRect)
		   	m_greedRect=GameObject.Instantiate(m_greedRectPrefab);
		List<GameObject> greedRectChild=new List<GameObject>();
		// List index 0 holds "3", 1 holds "2", 2 holds "1". Each marker goes to -3.85 plus one
		// bar's width, which is that bar's right edge once it lies on the pile at x -3.85. With
		// four bars "3", "2" and "1" mark ranks 0, 1 and 2; with three bars "3" sits at -3.85 and
		// "2" and "1" mark ranks 0 and 1. The widest bar gets no marker.
		greedRectChild.Add(m_greedRect.transform.Find("3").gameObject);
		greedRectChild.Add(m_greedRect.transform.Find("2").gameObject);
		greedRectChild.Add(m_greedRect.transform.Find("1").gameObject);
		for(int i=0;i<m_Rect.Count;i++)
		{
			if(m_Rect[i].name=="0")
			{
			greedRectChild[0].transform.position=new Vector3(-3.85f+m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x,greedRectChild[0].transform.position.y,0);
				if(m_currentLevel==2)
				{
			greedRectChild[0].transform.position=new Vector3(-3.85f,greedRectChild[0].transform.position.y,0);
			greedRectChild[1].transform.position=new Vector3(-3.85f+m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x,greedRectChild[1].transform.position.y,0);
				}
			}
			if(m_Rect[i].name=="1")
			{
				if(m_currentLevel!=2)
			greedRectChild[1].transform.position=new Vector3(-3.85f+m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x,greedRectChild[1].transform.position.y,0);
				if(m_currentLevel==2)
			greedRectChild[2].transform.position=new Vector3(-3.85f+m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x,greedRectChild[2].transform.position.y,0);
			}
			if(m_Rect[i].name=="2"&&m_currentLevel!=2)
			greedRectChild[2].transform.position=new Vector3(-3.85f+m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x,greedRectChild[2].transform.position.y,0);
			
		}
		m_currentTestIsCorrect=true;
		
        // Shrinks the player sprite, places it, and draws it above the bars.
        p_player.transform.localScale = new Vector3(0.6f,0.6f,0);
        p_player.transform.position = new Vector3(-7f, -1.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder=100;
	}

	/// <summary>
	/// Input is dropped during an animation, before the base handler runs. The redo button reacts
	/// to "down", and objects under the status bar go no further. On tablets a "down" highlights
	/// the touched object, leaving that object cancels, and any "up" performs the pick on the
	/// highlighted object; on desktop, enter and exit highlight and "down" picks.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
        if (m_duringAnimation)
            return;
		base.MouseActions(sender, eventString);
		if(p_blocked)
			return;
		if(sender==p_redo && eventString=="down")
			RedoCurrentTest();
        if (sender.transform.parent == p_statusBar.transform) return;
		if(ResourceManager.Instance.isTablet)
		{
			if(sender!=p_iOSConfirmButton)
			{
				if(eventString == "down")
				{
					if(m_iosClickObj)
						MouseExit(m_iosClickObj);
					MouseEnter(sender);
					m_iosClickObj = sender;
				}
				if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
				{
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}
				if(eventString == "up" && m_iosClickObj)
				{
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}

		}
		else
		{
			if(eventString == "enter")
				MouseEnter(sender);
			else if(eventString == "exit")
				MouseExit(sender);
			else if(eventString == "down")
				MouseDown(sender);
		}
	}

	/// <summary>
	/// Each call is one pick and increments m_clickNum. At level 4 a pick only colors the button,
	/// shows its pick number in the "Y" badge and queues its bar; nothing moves until the fourth
	/// pick, when animation starts with the first queued bar. At other levels the picked bar
	/// animates at once.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
				m_clickNum++;
		if(m_currentLevel==4)
        {
		// Removing the handler and collider makes each button pickable once, so the queue cannot
		// hold the same bar twice.
		Destroy(sender.GetComponent<OnMouseAction>());
		Destroy(sender.GetComponent<BoxCollider2D>());
		sender.transform.Find("enter").gameObject.SetActive(false);
		sender.GetComponent<SpriteRenderer>().color=sender.transform.parent.Find("M").GetComponent<SpriteRenderer>().color;
        sender.transform.Find("Y").Find ("text").GetComponent<TextMesh>().text=m_clickNum.ToString();
		sender.transform.Find("Y").gameObject.SetActive(true);
		m_clickRectArray.Add(sender.transform.parent.gameObject);
        if(m_clickNum==4)
        {
            m_duringAnimation=true;
			Click(m_clickRectArray[0]);
        }
        }
		else
		{
			m_duringAnimation=true;
		if(m_currentLevel>1)
		{
			// The button is swapped for its bar, and sender is redirected to M so the code below
			// and Click treat every level the same way.
			sender.SetActive(false);
			sender=sender.transform.parent.Find("M").gameObject;
			sender.SetActive(true);
			sender.transform.parent.Find("MP").gameObject.SetActive(true);
			sender.transform.parent.Find("R").gameObject.SetActive(true);
			sender.transform.parent.Find("LMUP").gameObject.SetActive(true);
		}
		else
		{
			// Subtracting 0.2 cancels the brightening MouseEnter applied during the hover that
			// preceded this pick.
			sender.transform.parent.Find("MP").gameObject.SetActive(true);
		Destroy(sender.GetComponent<OnMouseAction>());
		Destroy(sender.GetComponent<BoxCollider2D>());
			float r=sender.GetComponent<SpriteRenderer>().color.r;
			float g=sender.GetComponent<SpriteRenderer>().color.g;
			float b=sender.GetComponent<SpriteRenderer>().color.b;
		sender.GetComponent<SpriteRenderer>().color=new Color(r-0.2f,g-0.2f,b-0.2f,1);
		}
			// Raises every part by one sorting step; MoveRect and MoveRectDown later add and
			// remove 50 around this, and MoveRectDown finally sets absolute orders.
			SpriteRenderer sprM= sender.GetComponent<SpriteRenderer>();
			sprM.sortingOrder= sprM.sortingOrder+1;
			SpriteRenderer sprMP= sender.transform.parent.Find("MP").GetComponent<SpriteRenderer>();
			sprMP.sortingOrder= sprMP.sortingOrder+1;
			SpriteRenderer sprR= sender.transform.parent.Find("R").GetComponent<SpriteRenderer>();
			sprR.sortingOrder= sprR.sortingOrder+1;
			SpriteRenderer sprRMUP= sender.transform.parent.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>();
			sprRMUP.sortingOrder= sprRMUP.sortingOrder+1;
			SpriteRenderer sprLMUP= sender.transform.parent.Find("LMUP").GetComponent<SpriteRenderer>();
			sprLMUP.sortingOrder= sprLMUP.sortingOrder+1;
			Click(sender);
		}

	}

	/// <summary>
	/// Hover feedback: bars at levels 0 and 1 brighten by 0.2 per channel, and buttons show their
	/// "enter" child. MouseExit applies the inverse, so enter and exit must stay paired.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		if(m_currentLevel<2)
		{
		float r=sender.GetComponent<SpriteRenderer>().color.r;
		float g=sender.GetComponent<SpriteRenderer>().color.g;
		float b=sender.GetComponent<SpriteRenderer>().color.b;
		sender.GetComponent<SpriteRenderer>().color=new Color(r+0.2f,g+0.2f,b+0.2f,1);
		}
		else
		{
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
	}

    private void MouseExit(GameObject sender)
	{
		if(m_currentLevel<2)
		{
			float r=sender.GetComponent<SpriteRenderer>().color.r;
			float g=sender.GetComponent<SpriteRenderer>().color.g;
			float b=sender.GetComponent<SpriteRenderer>().color.b;
			sender.GetComponent<SpriteRenderer>().color=new Color(r-0.2f,g-0.2f,b-0.2f,1);
		}
		else
		{
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Destroying m_parent removes every bar of the finished round. The lists are cleared because
	/// BuildSectionUI appends to them, and the animation lock is lifted only after the new round
	/// exists.
	/// </summary>
	protected override void NewTest()
	{
        Destroy(m_parent);
		m_Rect.Clear();
		m_recordNum.Clear();
		m_clickRectArray.Clear();
		m_error.Clear();
		BuildSectionUI();
		m_duringAnimation=false;
	}

	/// <summary>
	/// On tablets the confirm button is switched off before the rebuild.
	/// </summary>
	private void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
			ChangeiOSConfirmButton(false);
		// Marks the test as failed after rebuilding it (BuildSectionUI resets the flag), so that
		// Finish treats a redone test as not correct.
		NewTest();
		m_currentTestIsCorrect = false;
	}

	/// <summary>
	/// Moves the beacon to a fixed spot, then runs the shared failure handling; Finish calls this
	/// private method, not the base one.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		p_beaconMiddle.transform.position = new Vector3(-3.35f,0,0);
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Reached through iTween callbacks at the end of a round. A correct round advances
	/// m_currentTest and reports progress, e.g. 3/7 ≈ 0.43 after the third; a failed round leaves
	/// m_currentTest unchanged.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect == true)
		{
			m_currentTest++;
			float progress = (float)m_currentTest/m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Starts one bar's pick animation and hands the bar on to MoveRect. At levels 0 and 1 sender
	/// is M, and the collapsed end pieces grow back while M slides into place. At level 4 sender is
	/// the queued bar, and its button's "G" child grows and then shrinks through Lv4ScaleG before
	/// Lv4Rect.
	/// </summary>
	private void Click(GameObject sender)
	{
		if(m_currentLevel<2)
		{
		iTween.ScaleTo(sender.transform.parent.Find("R").gameObject,iTween.Hash("x",1f,"y",1f,"easeType","linear","time",0.5));
		iTween.ScaleTo(sender.transform.parent.Find("LMUP").gameObject,iTween.Hash("x",1f,"y",1.02f,"easeType","linear","time",0.5));
		iTween.MoveBy(sender,iTween.Hash("x",-0.5f,"y",-0.5f,"easeType","linear","time",0.5));
		// The tween on this manager sets no target values; it serves only as a 0.5 second timer
		// that passes the bar to MoveRect.
		iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveRect","onCompleteTarget",gameObject,"oncompleteparams",sender.transform.parent.gameObject));
		}
		else if(m_currentLevel==4)
		{
			// Y's sprite is hidden, but Y moves under G so its number scales with G.
			sender.transform.Find("button").Find("Y").GetComponent<SpriteRenderer>().enabled=false;
			sender.transform.Find("button").Find("G").gameObject.SetActive(true);
			sender.transform.Find("button").Find("Y").SetParent(sender.transform.Find("button").Find("G"));
			iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject,iTween.Hash("x",1f,"y",1f,"easeType","linear","time",0.5,"oncomplete","Lv4ScaleG","onCompleteTarget",gameObject,"oncompleteparams",sender));
		}
		else
		{
				iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveRect","onCompleteTarget",gameObject,"oncompleteparams",sender.transform.parent.gameObject));
		}
	}
	/// <summary>
	/// Second half of the level 4 button animation: shrinks G to zero, then swaps the button for
	/// the bar in Lv4Rect.
	/// </summary>
	private void Lv4ScaleG(GameObject sender)
	{
		iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject,iTween.Hash("x",0f,"y",0f,"easeType","linear","time",0.5,"oncomplete","Lv4Rect","onCompleteTarget",gameObject,"oncompleteparams",sender));
	}

	/// <summary>
	/// Reveals the bar parts and hides the button, raising sorting orders as MouseDown does at
	/// other levels, then waits 0.5 seconds before MoveRect.
	/// </summary>
	private void Lv4Rect(GameObject sender)
	{
		sender.transform.Find("M").gameObject.SetActive(true);
		sender.transform.Find("MP").gameObject.SetActive(true);
		sender.transform.Find("R").gameObject.SetActive(true);
		sender.transform.Find("LMUP").gameObject.SetActive(true);
		sender.transform.Find("button").gameObject.SetActive(false);
		
		SpriteRenderer sprM= sender.transform.Find("M").GetComponent<SpriteRenderer>();
		sprM.sortingOrder= sprM.sortingOrder+1;
		SpriteRenderer sprMP= sender.transform.Find("MP").GetComponent<SpriteRenderer>();
		sprMP.sortingOrder= sprMP.sortingOrder+1;
		SpriteRenderer sprR= sender.transform.Find("R").GetComponent<SpriteRenderer>();
		sprR.sortingOrder= sprR.sortingOrder+1;
		SpriteRenderer sprRMUP= sender.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>();
		sprRMUP.sortingOrder= sprRMUP.sortingOrder+1;
		SpriteRenderer sprLMUP= sender.transform.Find("LMUP").GetComponent<SpriteRenderer>();
		sprLMUP.sortingOrder= sprLMUP.sortingOrder+1;
	
		iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveRect","onCompleteTarget",gameObject,"oncompleteparams",sender));
	}
	
	
	/// <summary>
	/// Lifts the bar's sorting orders by 50 and its label to 70 so it draws over the pile while
	/// travelling, then moves it to x -3.85, y -1.1 before MoveRectDown lowers it. The move is
	/// skipped when the computed height is already above -1.1, which needs m_MoveRect of 4 or more:
	/// 4 gives -1.86 - (3 - 5) * 0.54 = -0.78, while 3 gives -1.32.
	/// </summary>
	private void MoveRect(GameObject T)
	{

		T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder+50;
		T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder+50;
		T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder+50;
		T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder+50;
		T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder+50;
		if(T.transform.Find("M").Find("text"))
		{
			T.transform.Find("M").Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder=70;
		}

		if(m_MoveRect!=string.Empty&&(-1.86f-((3-(int.Parse(m_MoveRect)+1))*0.54f))>-1.1f)
		{
			MoveRectDown(T);
		}
		else
		{
		iTween.MoveTo(T,iTween.Hash("x",-3.85f,"y",-1.1f,"easeType","linear","time",0.5,"oncomplete","MoveRectDown","onCompleteTarget",gameObject,"oncompleteparams",T));

		}
	}
	/// <summary>
	/// Lands a bar on the pile and judges it. The expected order is rank 0 first, then each rank
	/// exactly one above m_MoveRect; any other bar clears m_currentTestIsCorrect for the rest of
	/// the round. A bar ranked above the current top takes its own slot, and a lower-ranked bar
	/// goes one slot above the top instead.
	/// </summary>
	private void MoveRectDown(GameObject T)
	{

		T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder-50;
		T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder-50;
		T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder-50;
		T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder-50;
		T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder=T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder-50;
	    if(T.transform.Find("M").Find("text"))
		{
			T.transform.Find("M").Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder=20;
		}
		// At level 4 the lock stays on because the queue drives the remaining animations; at other
		// levels the next pick is allowed as soon as a bar lands.
		if(m_currentLevel!=4)
            m_duringAnimation=false;
		if((m_MoveRect==string.Empty&&T.name!="0")||(m_MoveRect!=string.Empty&&(int.Parse(T.name)-int.Parse(m_MoveRect))!=1))
			m_currentTestIsCorrect=false;
			if(m_MoveRect==string.Empty||int.Parse(T.name)>int.Parse(m_MoveRect))
			{
				// Slot by rank: with four bars, ranks 0–3 land at y -4.59, -4.05, -3.51 and -2.97,
				// 0.54 apart; with three bars, ranks 0–2 land at -4.05, -3.51 and -2.97. The order
				// is 2i+3 with i shifted by one for three bars, so higher slots draw above lower
				// ones and the top slot gets 9 either way.
				int i=int.Parse(T.name);
				if(m_currentLevel==2)
					i++;
				T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder=i*2+3;
				T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder=i*2+3;
				T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder=i*2+3;
				T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder=i*2+3;
				T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder=i*2+3;
				if(T.name=="0")
			     	iTween.MoveTo(T,iTween.Hash("x",-3.85f,"y",-2.97f-(((m_currentLevel==2))?2:3)*0.54f,"easeType","linear","time",0.5));
				if(T.name=="1")
			    	iTween.MoveTo(T,iTween.Hash("x",-3.85f,"y",-2.97f-(((m_currentLevel==2))?1:2)*0.54f,"easeType","linear","time",0.5));
				if(T.name=="2")
			    	iTween.MoveTo(T,iTween.Hash("x",-3.85f,"y",-2.97f-(((m_currentLevel==2))?0:1)*0.54f,"easeType","linear","time",0.5));
				if(T.name=="3")
			    	iTween.MoveTo(T,iTween.Hash("x",-3.85f,"y",-2.97f,"easeType","linear","time",0.5));
				m_MoveRect=T.name;
			}
			else
			{
				// A lower-ranked bar goes one slot above the current top and becomes the new top.
				// Example with four bars and m_MoveRect "3": y = -2.97 - (3 - 4) * 0.54 = -2.43,
				// order 3*2+5 = 11, and m_MoveRect becomes "4".
				m_currentTestIsCorrect=false;
				T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder=int.Parse(m_MoveRect)*2+5;
				T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder=int.Parse(m_MoveRect)*2+5;
				T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder=int.Parse(m_MoveRect)*2+5;
				T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder=int.Parse(m_MoveRect)*2+5;
				T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder=int.Parse(m_MoveRect)*2+5;
				iTween.MoveTo(T,iTween.Hash("x",-3.85f,"y",-2.97f-(((m_currentLevel==2)?2:3)-(int.Parse(m_MoveRect)+1))*0.54f,"easeType","linear","time",0.5));
				m_MoveRect=(int.Parse(m_MoveRect)+1).ToString();
			}
		if(m_currentTestIsCorrect)
		{
			// Still correct: level 4 drops the queue head and clicks the next queued bar after 0.5
			// seconds, or finishes when the queue is empty; other levels finish once every bar has
			// been picked.
			if(m_currentLevel==4)
            {
				m_clickRectArray.Remove(m_clickRectArray[0]);
				if(m_clickRectArray.Count>0)
					iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","Click","onCompleteTarget",gameObject,"oncompleteparams",m_clickRectArray[0]));
				else
				{
			     m_duringAnimation=true;
				iTween.MoveTo(gameObject,iTween.Hash("time",0.5,"oncomplete","Finish","onCompleteTarget",gameObject));
				}
			}
			else
			if(m_clickNum==((m_currentLevel==2)?3:4))
            {
                m_duringAnimation=true;
                iTween.MoveTo(gameObject,iTween.Hash("time",0.5,"oncomplete","Finish","onCompleteTarget",gameObject));
            }
		}
		else
		{
			// Maps the rank to the name of the marker at the right edge of the next-smaller bar.
			// With four bars, ranks 1, 2 and 3 map to "3", "2" and "1"; with three bars, ranks 1
			// and 2 map to "2" and "1". Rank 0 maps to "0".
			int temp=int.Parse(T.name);
			if(m_currentLevel==2)
			{
				if(temp==2)
					temp=1;
				else if(temp==1)
					temp=2;
			}
			else
			{
				if(temp==3)
					temp=1;
				else if(temp==1)
					temp=3;
			}
			
			m_error.Add(T);
			// && binds tighter than ||, so this reads "(not level 4 and every bar picked) or
			// (level 4 and queue empty)": the last misplaced bar ends the round without tipping.
			if(m_currentLevel!=4&&m_clickNum==((m_currentLevel==2)?3:4)||m_currentLevel==4&&m_clickRectArray.Count<1)
			{
				m_duringAnimation=true;
				iTween.MoveTo(gameObject,iTween.Hash("time",0.5,"oncomplete","Finish","onCompleteTarget",gameObject));
			}
			else
			{
				// Tip test: the marker lies more than half of this bar's body width away from the
				// bar's position.
				if(Mathf.Abs(m_greedRect.transform.Find(temp.ToString()).transform.position.x-T.transform.position.x)>T.transform.Find("M").GetComponent<Renderer>().bounds.size.x/2)
				{
					// The bar's right end reaches past the marker. A second misplaced bar tips
					// only when its rank is more than one above the previous misplaced bar's;
					// otherwise the round finishes if nothing is left, or level 4 advances its
					// queue.
					if(T.transform.position.x+T.transform.Find("M").GetComponent<Renderer>().bounds.size.x>m_greedRect.transform.Find(temp.ToString()).transform.position.x)
					{
				      	if(m_error.Count<2||(m_error.Count>1&&int.Parse(m_error[m_error.Count-1].name)-int.Parse(m_error[m_error.Count-2].name)>1))//防止同一个Error层面点两次的
				      	{
							m_duringAnimation=true;
					  		StartCoroutine(ToFInish(T,temp));
				      	}
				      	else if(m_currentLevel!=4&&m_clickNum==((m_currentLevel==2)?3:4)||m_currentLevel==4&&m_clickRectArray.Count<1)
						{
							m_duringAnimation=true;
						    iTween.MoveTo(gameObject,iTween.Hash("time",0.5,"oncomplete","Finish","onCompleteTarget",gameObject));
						}
				    	else if(m_currentLevel==4)
						{
						    m_clickRectArray.Remove(m_clickRectArray[0]);
						    if(m_clickRectArray.Count>0)
							     iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","Click","onCompleteTarget",gameObject,"oncompleteparams",m_clickRectArray[0]));
						    else  
							     iTween.MoveTo(gameObject,iTween.Hash("time",0.5,"oncomplete","Finish","onCompleteTarget",gameObject));
						}
					}
					else
					{
						// This repeats the enclosing gap test, so in this branch the bar tips
						// through ToFInish.
						if(Mathf.Abs(m_greedRect.transform.Find(temp.ToString()).transform.position.x-T.transform.position.x)>T.transform.Find("M").GetComponent<Renderer>().bounds.size.x/2)
					  		StartCoroutine(ToFInish(T,temp));
						else
							if(m_currentLevel==4)
						    {
							m_clickRectArray.Remove(m_clickRectArray[0]);
							if(m_clickRectArray.Count>0)
								iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","Click","onCompleteTarget",gameObject,"oncompleteparams",m_clickRectArray[0]));
							else
								iTween.MoveTo(gameObject,iTween.Hash("time",0.5,"oncomplete","Finish","onCompleteTarget",gameObject));
						}

					}
				}
				else
					if(Mathf.Abs(m_greedRect.transform.Find(temp.ToString()).transform.position.x-T.transform.position.x)>T.transform.Find("M").GetComponent<Renderer>().bounds.size.x/2)
						StartCoroutine(ToFInish(T,temp));
					else
						if(m_currentLevel==4)
						{
						// No tip: level 4 advances its queue, while other levels wait for the next
						// pick, input having been unlocked in MoveRectDown.
						m_clickRectArray.Remove(m_clickRectArray[0]);
						if(m_clickRectArray.Count>0)
							iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","Click","onCompleteTarget",gameObject,"oncompleteparams",m_clickRectArray[0]));
						else
							iTween.MoveTo(gameObject,iTween.Hash("time",0.5,"oncomplete","Finish","onCompleteTarget",gameObject));
					}
			}
		}
	}
	
	/// <summary>
	/// Waits 0.51 seconds so the landing tweens have ended. If the last misplaced bar sits less
	/// than one unit above the previous one, or anywhere below it, the tip is cancelled: level 4
	/// advances its queue and other levels unlock input. Otherwise the bar drops 0.54 and rotates
	/// about z, and Finish follows after 0.5 seconds, so a tip always ends the round.
	/// </summary>
	private IEnumerator ToFInish(GameObject T,int temp)
	{
			yield return new WaitForSeconds(0.51f);
		if(m_error.Count>1)
		{
				if(m_error[m_error.Count-1].transform.position.y-m_error[m_error.Count-2].transform.position.y<1f)
			{
					if(m_currentLevel==4)
				{
							m_clickRectArray.Remove(m_clickRectArray[0]);
							if(m_clickRectArray.Count>0)
								iTween.MoveTo(gameObject,iTween.Hash("time",0.5f,"oncomplete","Click","onCompleteTarget",gameObject,"oncompleteparams",m_clickRectArray[0]));
							else
								iTween.MoveTo(gameObject,iTween.Hash("time",0.5,"oncomplete","Finish","onCompleteTarget",gameObject));
						}
					else
					{
						m_duringAnimation=false;
					}
					yield break;
			}
		}
			Vector3 v3=new Vector3(T.transform.position.x,T.transform.position.y-0.54f,0)-m_greedRect.transform.Find(temp.ToString()).position;
			v3.Normalize();
			// Angle of the marker-to-lowered-bar direction in degrees. Example: a direction of (1,
			// -1) gives -45°, so the target z is 180 - 45 + 1.08 = 136.08.
			float rotZ=Mathf.Atan2(v3.y,v3.x)*Mathf.Rad2Deg;
			iTween.MoveTo(T,iTween.Hash("y",T.transform.position.y-0.54f,"easeType","linear","time",0.5));
			iTween.RotateTo(T,iTween.Hash("z",180+rotZ+1.08f,"easeType","linear","time",0.5));
			iTween.MoveTo(gameObject,iTween.Hash("time",0.5,"oncomplete","Finish","onCompleteTarget",gameObject));
	
	}

	/// <summary>
	/// Inserts one thousands separator: the part above 1000, a comma, then the last three digits
	/// zero-padded. Example: 204007 gives "204" + "," + "0" + "0" + "7" = "204,007". Values under
	/// 1000 are returned unchanged.
	/// </summary>
	private string IntToString(int T)
	{
		if(T>=1000)
		{
			return (T/1000).ToString()+","+(T%1000/100)+(T%100/10)+(T%10);
		}
		else
		{
			return T.ToString();
		}
	}
}
