/*
 * Runs a triangle-area exercise of seven pre-generated tests on top of SectionManager, in one of
 * two modes picked by GameController's current level. In level 0 the player drags one of three
 * pieces onto the triangle on the left, and only the piece under "Right/C" counts, and only when
 * it is dropped near one of three marker points. In level 1 the player picks one of four formula
 * cards, and a hidden copy of the correct card fades in and slides over the pick so the two
 * answers can be compared. Start loads the prefabs, sets fonts on them, draws the random choices
 * for every test into per-test arrays, and then builds the scene for m_currentTest. MouseActions
 * drives the interaction, Update moves a held piece, and Finish reports each result to the base
 * class; NewTest tears down the scene and rebuilds it for the current index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region TheAreaOfTheTriangleManager

public class TheAreaOfTheTriangleManager : SectionManager
{
	/// <summary>
	/// m_clickObject is the level-0 piece being dragged. m_iosObj is the level-1 card pressed on a
	/// tablet; it stays set until the pointer is released or leaves that card.
	/// </summary>
	private GameObject m_right, m_description, m_triangle, m_clickObject,
		m_expression, m_choice, m_iosObj, m_bgForMenu;

	/// <summary>
	/// Pieces or cards of the current test that react to the pointer, filled by BuildSectionUI and
	/// emptied by NewTest. In level 0 index 0 is the correct piece; in level 1 index 0 is the card
	/// showing the correct area.
	/// </summary>
	private List<GameObject>	m_choiceList = new List<GameObject>();

	private Sprite				m_BGPrefab, m_BGPrefab1;
	
	private GameObject			m_rightPrefab, m_descriptionPrefab, m_trianglePrefab,
		m_expressionPrefab, m_choicePrefab, m_bgForMenuPrefab;

	/// <summary>
	/// m_maxTest sizes the per-test arrays, so InitGameVariables generates all seven tests up
	/// front.
	/// </summary>
	private int	m_currentTest, m_maxTest = 7;
	
	/// <summary>
	/// While m_duringAnimation is true, MouseActions ignores every event.
	/// </summary>
	private bool m_currentTestIsCorrect, m_duringAnimation;
	
	private int  m_currentLevel;

	/// <summary>
	/// m_controlRedo is set once an answer is committed and blocks redo and the return, info and
	/// gold buttons until NewTest clears it. m_controlUpdate lets Update move the held piece, and
	/// is only true between a level-0 press and its release.
	/// </summary>
	private bool m_controlRedo, m_controlUpdate;
	
	/// <summary>
	/// Per test, the index of the triangle child used, from 0 to the triangle prefab's child count
	/// minus one.
	/// </summary>
	private int [] m_leftNum;
	/// <summary>
	/// Per test, two distinct "Right/W" piece indices; these are filled only in level 0.
	/// </summary>
	private List<int> [] m_rightNum;
	/// <summary>
	/// Per test, shuffled placement positions: three for the level-0 pieces, or four for the
	/// level-1 cards.
	/// </summary>
	private List<Vector3> [] m_pos;
	/// <summary>
	/// Distance from the piece's position to the pointer at the moment of the press, so the piece
	/// keeps its grab point while dragged.
	/// </summary>
	private float m_offSetX, m_offSetY;
	/// <summary>
	/// Where the held piece started, so a wrong drop can send it back.
	/// </summary>
	private Vector3 m_choicePos;

	void Start()
	{
		// The order matters: LoadFont edits prefabs that LoadAssetBundle loads, InitGameVariables
		// reads their child counts, and BuildSectionUI reads the arrays InitGameVariables fills.
		BuildCommonUI();
		
		LoadAssetBundle();

		LoadFont();
		
		InitGameVariables();

		m_currentTest = 0;
		
		BuildSectionUI();
	}

	void Update()
	{
		if(!p_blocked && m_controlUpdate)
		{
			// The depth passed is the camera's distance from z = 0, so the pointer is converted to
			// a world point at that depth.
			Vector3 curScreenPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));

			float width = m_clickObject.GetComponent<Renderer>().bounds.size.x;
			float height = m_clickObject.GetComponent<Renderer>().bounds.size.y;
			
			// Subtracting the stored offset keeps the point that was grabbed under the pointer,
			// rather than snapping the piece's center to it.
			m_clickObject.transform.position = curScreenPoint - new Vector3(m_offSetX, m_offSetY, 0);
		}
	}
	
	protected override void LoadAssetBundle()
	{
		m_BGPrefab					= p_assetBundle.LoadAsset<Sprite>("Bg_section2");
		m_BGPrefab1					= p_assetBundle.LoadAsset<Sprite>("Bg_section2_1");
		
		m_rightPrefab 				= p_assetBundle.LoadAsset<GameObject>("Section2_Right");
		m_descriptionPrefab 		= p_assetBundle.LoadAsset<GameObject>("Section2_Description");
		m_trianglePrefab			= p_assetBundle.LoadAsset<GameObject>("Section2_Triangle");
		m_expressionPrefab			= p_assetBundle.LoadAsset<GameObject>("Section2_Expression");
		m_choicePrefab				= p_assetBundle.LoadAsset<GameObject>("Section2_Choice");
		m_bgForMenuPrefab			= p_assetBundle.LoadAsset<GameObject>("Section2_bgForMenu");
	}

	protected void LoadFont()
	{
		Font font					= ResourceManager.Instance.defaultChineseFont;
		
		// Fonts are set on the prefab assets themselves, so every instance made later in
		// BuildSectionUI inherits them.
		m_descriptionPrefab.GetComponent<TextMesh>().font						= font;
		m_descriptionPrefab.GetComponent<MeshRenderer>().material				= font.material;
		
		for(int i = 0; i < m_trianglePrefab.transform.childCount; i++)
		{
			m_trianglePrefab.transform.Find(i.ToString() + "/Left/a/Num").GetComponent<TextMesh>().font		= font;
			m_trianglePrefab.transform.Find(i.ToString() + "/Left/a/Num").GetComponent<MeshRenderer>().material= font.material;
			
			m_trianglePrefab.transform.Find(i.ToString() + "/Left/h/Num").GetComponent<TextMesh>().font		= font;
			m_trianglePrefab.transform.Find(i.ToString() + "/Left/h/Num").GetComponent<MeshRenderer>().material= font.material;
			
			m_trianglePrefab.transform.Find(i.ToString() + "/Left/Unit").GetComponent<TextMesh>().font			= font;
			m_trianglePrefab.transform.Find(i.ToString() + "/Left/Unit").GetComponent<MeshRenderer>().material	= font.material;
			
			m_trianglePrefab.transform.Find(i.ToString() + "/Right/C/0/h/Num").GetComponent<TextMesh>().font	= font;
			m_trianglePrefab.transform.Find(i.ToString() + "/Right/C/0/h/Num").GetComponent<MeshRenderer>().material	= font.material;

			// Each W child must have both a/Num and h/Num.
			for(int j = 0; j < m_trianglePrefab.transform.Find(i.ToString() + "/Right/W").childCount; j++)
			{
				m_trianglePrefab.transform.Find(i.ToString() + "/Right/W/" + j.ToString() + "/a/Num").GetComponent<TextMesh>().font = font;
				m_trianglePrefab.transform.Find(i.ToString() + "/Right/W/" + j.ToString() + "/a/Num").GetComponent<MeshRenderer>().material = font.material;

				m_trianglePrefab.transform.Find(i.ToString() + "/Right/W/" + j.ToString() + "/h/Num").GetComponent<TextMesh>().font = font;
				m_trianglePrefab.transform.Find(i.ToString() + "/Right/W/" + j.ToString() + "/h/Num").GetComponent<MeshRenderer>().material = font.material;
			}
		}
		
		for(int i = 0; i < m_expressionPrefab.transform.childCount; i++)
		{
			m_expressionPrefab.transform.Find(i.ToString()).GetComponent<TextMesh>().font				= font;
			m_expressionPrefab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material		= font.material;
			
			// Child 2 of the expression prefab also has text children named 1 to 3.
			if(i == 2)
			{
				for(int j = 1; j < 4; j++)
				{
					m_expressionPrefab.transform.Find(i.ToString() + "/" + j.ToString()).GetComponent<TextMesh>().font				= font;
					m_expressionPrefab.transform.Find(i.ToString() + "/" + j.ToString()).GetComponent<MeshRenderer>().material		= font.material;
				}
			}
		}

		for(int i = 0; i < m_choicePrefab.transform.childCount; i++)
		{
			for(int j = 0; j < m_choicePrefab.transform.Find(i.ToString() + "/Expression").childCount; j++)
			{
				m_choicePrefab.transform.Find(i.ToString() + "/Expression").GetChild(j).GetComponent<TextMesh>().font				= font;
				m_choicePrefab.transform.Find(i.ToString() + "/Expression").GetChild(j).GetComponent<MeshRenderer>().material		= font.material;
				
				// Card 1 gets a different layout from the other cards. These positions are set on
				// the prefab, so instances keep them.
				if(i == 1)
				{
					m_choicePrefab.transform.Find(i.ToString() + "/Expression/Num0").localPosition		= new Vector3(-0.83f, 0, 0);

					m_choicePrefab.transform.Find(i.ToString() + "/Expression/Num1").localPosition		= new Vector3(0.1f, 0, 0);

					m_choicePrefab.transform.Find(i.ToString() + "/Expression/Answer").localPosition	= new Vector3(1f, 0, 0);

					m_choicePrefab.transform.Find(i.ToString() + "/Expression/2").localPosition			= new Vector3(2.22f, 0.075f, 0);

				}
				else
				{
					m_choicePrefab.transform.Find(i.ToString() + "/Expression/Num0").localPosition		= new Vector3(0.2f, 0, 0);
					
					m_choicePrefab.transform.Find(i.ToString() + "/Expression/Num1").localPosition		= new Vector3(1.1f, 0, 0);
					
					m_choicePrefab.transform.Find(i.ToString() + "/Expression/Answer").localPosition	= new Vector3(1.8f, 0, 0);

					m_choicePrefab.transform.Find(i.ToString() + "/Expression/2").localPosition			= new Vector3(3.00f, 0.075f, 0);
				}
			}

			// The loop starts at 1 because child 0 of Expression/0 holds a SpriteRenderer, as
			// BuildSectionUI treats it, not a TextMesh.
			for(int j = 1; j < m_choicePrefab.transform.Find(i.ToString() + "/Expression/0").childCount; j++)
			{
				m_choicePrefab.transform.Find(i.ToString() + "/Expression/0/" + j.ToString()).GetComponent<TextMesh>().font				= font;
				m_choicePrefab.transform.Find(i.ToString() + "/Expression/0/" + j.ToString()).GetComponent<MeshRenderer>().material		= font.material;
			}
		}
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel				= GameController.Instance.currentLevel;

		m_leftNum					= new int[m_maxTest];
		
		m_rightNum					= new List<int>[m_maxTest];
		
		m_pos						= new List<Vector3>[m_maxTest];
		
		int temp = 0;
		
		for(int i = 0; i < m_maxTest; i++)
		{
			// The int overload of Random.Range excludes its upper bound, so any triangle child can
			// be picked.
			m_leftNum[i]			= Random.Range(0, m_trianglePrefab.transform.childCount);
			
			m_rightNum[i]			= new List<int>();
			
			m_pos[i]				= new List<Vector3>();
			
			if(m_currentLevel == 0)
			{
				for(int j = 0; j < 2; j++)
				{
					// This draws until the index is not already in the list. It needs at least two
					// W children, or the loop never ends.
					temp			= Random.Range(0, m_trianglePrefab.transform.Find(m_leftNum[i].ToString() + "/Right/W").childCount);
					
					while(m_rightNum[i].Contains(temp))
					{
						temp		= Random.Range(0, m_trianglePrefab.transform.Find(m_leftNum[i].ToString() + "/Right/W").childCount);
					}
					
					m_rightNum[i].Add(temp);
				}

				for(int j = 0; j < 3; j++)
				{
					// Because the upper bound is excluded, positions come from children 0 to
					// childCount-2. At least three distinct positions must exist among them, or
					// the while loop never ends.
					temp			= Random.Range(0, m_rightPrefab.transform.childCount - 1);
					
					while(m_pos[i].Contains(m_rightPrefab.transform.Find(temp.ToString()).position))
					{
						temp		= Random.Range(0, m_rightPrefab.transform.childCount - 1);
					}
					
					m_pos[i].Add(m_rightPrefab.transform.Find(temp.ToString()).position);
				}
			}
			else if(m_currentLevel == 1)
			{
				for(int j = 0; j < 4; j++)
				{
					// This draws four distinct card positions. BuildSectionUI indexes this list by
					// card index, so the choice prefab needs exactly four children with distinct
					// positions.
					temp			= Random.Range(0, m_choicePrefab.transform.childCount);
					
					while(m_pos[i].Contains(m_choicePrefab.transform.Find(temp.ToString()).position))
					{
						temp		= Random.Range(0, m_choicePrefab.transform.childCount);
					}
					
					m_pos[i].Add(m_choicePrefab.transform.Find(temp.ToString()).position);
				}
			}
		}
	}
	
	protected override void BuildSectionUI()
	{
		if(m_currentLevel == 0)
		{
			GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite	= m_BGPrefab;
			
			m_bgForMenu										= Instantiate(m_bgForMenuPrefab);
			
			m_bgForMenu.name								= "BgForMenu";
		}
		else
		{
			GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite	= m_BGPrefab1;
		}

		// Only the player's y is changed; x is kept and z is reset to 0.
		p_player.transform.position							= new Vector3(p_player.transform.position.x, -4, 0);
		
		if(m_currentLevel == 0)
		{
			m_right											= Instantiate(m_rightPrefab);
			
			m_right.name									= "Right";
		}
		
		m_description										= Instantiate(m_descriptionPrefab);
		
		m_description.name									= "Description";
		
		if(m_currentLevel == 1)
		{
			m_description.GetComponent<TextMesh>().text		= "求下面三角形的面积";
		}
		
		m_triangle											= Instantiate(m_trianglePrefab);
		
		m_triangle.name										= "Triangle";
		
		// Only the chosen triangle's Left part is switched on; the other triangle children stay as
		// the prefab has them.
		m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left").gameObject.SetActive(true);
		
		if(m_currentLevel == 0)
		{
			// The correct piece C/0 gets the first shuffled position and the two W pieces get the
			// next two, so on screen the correct one can be in any slot.
			m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Right/C/0").gameObject.SetActive(true);

			m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Right/C/0").position		= m_pos[m_currentTest][0];
			
			m_choiceList.Add(m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Right/C/0").gameObject);
			
			for(int i = 0; i < m_rightNum[m_currentTest].Count; i++)
			{
				m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Right/W/" + m_rightNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
				
				m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Right/W/" + m_rightNum[m_currentTest][i].ToString()).position		= m_pos[m_currentTest][i + 1];
				
				m_choiceList.Add(m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Right/W/" + m_rightNum[m_currentTest][i].ToString()).gameObject);
			}
			
			m_expression									= Instantiate(m_expressionPrefab);
			
			m_expression.name								= "Expression";
		}
		else if(m_currentLevel == 1)
		{
			m_choice										= Instantiate(m_choicePrefab);
			
			m_choice.name									= "Choice";
			
			// The a and h texts come from the prefab and are parsed with float.Parse below, so
			// they must hold plain numbers.
			string m_num0									= m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/a/Num").GetComponent<TextMesh>().text;
			
			string m_num1									= m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/h/Num").GetComponent<TextMesh>().text;
			
			for(int i = 0; i < m_choice.transform.childCount; i++)
			{
				m_choice.transform.Find(i.ToString()).position							= m_pos[m_currentTest][i];
				
				m_choiceList.Add(m_choice.transform.Find(i.ToString()).gameObject);
				
				m_choice.transform.Find(i.ToString() + "/Expression/Num0").GetComponent<TextMesh>().text	= m_num0;

				m_choice.transform.Find(i.ToString() + "/Expression/Num1").GetComponent<TextMesh>().text	= m_num1;

				if(i == 0)
				{
					// "0.#" keeps a half, so an odd product shows its exact area. For example
					// 5*3/2 = 7.5 is shown as "7.5".
					m_choice.transform.Find(i.ToString() + "/Expression/Answer").GetComponent<TextMesh>().text	= ((float.Parse(m_num0) * float.Parse(m_num1))/2).ToString("0.#");
				}
				else if(i == 1)
				{
					// Card 1 shows a*h with no halving. For example, with a=6 and h=4 the cards
					// read 12, 24, 8 and 6.
					m_choice.transform.Find(i.ToString() + "/Expression/Answer").GetComponent<TextMesh>().text	= (float.Parse(m_num0) * float.Parse(m_num1)).ToString("F0");
				}
				else if(i == 2)
				{
					m_choice.transform.Find(i.ToString() + "/Expression/Answer").GetComponent<TextMesh>().text	= ((float.Parse(m_num0) * float.Parse(m_num1))/3).ToString("F0");
				}
				else
				{
					// "F0" rounds to a whole number. For example, with a=5 and h=3, 15/4 = 3.75 is
					// shown as "4".
					m_choice.transform.Find(i.ToString() + "/Expression/Answer").GetComponent<TextMesh>().text	= ((float.Parse(m_num0) * float.Parse(m_num1))/4).ToString("F0");
				}
			}
			
			// The overlay is cloned from card 0's expression, which holds the correct area, so
			// CompareExpression always compares the pick against a*h/2.
			m_expression									= Instantiate(m_choiceList[0].transform.Find("Expression").gameObject);
			
			m_expression.name								= "Expression";
			
			m_expression.transform.position					= new Vector3(-3, -4, 0);
			
			for(int i = 0; i < m_expression.transform.childCount; i++)
			{
				// Alpha 0 hides the overlay until CompareExpression fades it in.
				m_expression.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = new Color32(0, 0, 0, 0);
			}
			
			for(int i = 0; i < m_expression.transform.Find("0").childCount; i++)
			{
				if(i == 0)
				{
					m_expression.transform.Find("0/0").GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
				}
				else
				{
					m_expression.transform.Find("0/" + i.ToString()).GetComponent<MeshRenderer>().material.color = new Color32(0, 0, 0, 0);
				}
			}
		}
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)
		{
			return;
		}
		
		// After an answer is committed, the return, info and gold buttons do nothing until NewTest
		// clears m_controlRedo.
		if(m_controlRedo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}
		
		// The base class handles the shared buttons and may set p_blocked, which stops everything
		// below.
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
		{
			return;
		}
		
		if(sender == p_redo && eventString == "down" && !m_controlRedo)
		{
			RedoCurrentTest();
		}

		for(int i = 0; i < m_choiceList.Count; i++)
		{			
			// Hover feedback is for mouse use only; on a tablet the press and exit branches below
			// give the feedback.
			if(sender == m_choiceList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				if(m_currentLevel == 0)
				{
					m_choiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().color		= new Color32(64, 191, 214, 255);
				}
				else if(m_currentLevel == 1)
				{
					m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
			}

			if(sender == m_choiceList[i] && eventString == "exit")
			{
				if(m_currentLevel == 0)
				{
					m_choiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().color		= new Color32(255, 255, 255, 255);
				}
				else if(m_currentLevel == 1)
				{
					m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);

					// On a tablet, sliding off the pressed card clears m_iosObj and shows all
					// cards again. Because m_iosObj is cleared, the later "up" branch does nothing
					// and the pick is cancelled.
					if(ResourceManager.Instance.isTablet && sender == m_iosObj)
					{
						m_iosObj															= null;

						m_choiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().color		= new Color32(255, 255, 255, 255);

						for(int m = 0; m < m_choiceList.Count; m++)
						{
							m_choiceList[m].SetActive(true);
						}
					}
				}
			}
			
			// On a tablet, the tint marks the touched piece and Sleep drops events for a few
			// milliseconds. The same event still reaches the "down" branch below and starts the
			// drag.
			if(ResourceManager.Instance.isTablet && m_currentLevel == 0 && sender == m_choiceList[i] && eventString == "down")
			{
				m_duringAnimation															= true;

				m_choiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().color		= new Color32(64, 191, 214, 255);

				StartCoroutine("Sleep");
			}
			
			if(sender == m_choiceList[i] && eventString == "down")
			{
				if(m_currentLevel == 0)
				{
					//Record Choice's Position
					m_choicePos = m_choiceList[i].transform.position;

					//Record The Object Which Is Clicked
					m_clickObject = m_choiceList[i];

					//Control On and Off
					for(int j = 0; j < m_choiceList.Count; j++)
					{
						// Colliders and mouse handlers on every piece are switched off during a
						// drag, so a piece passing over another does not fire its enter or exit
						// events.
						m_choiceList[j].GetComponent<PolygonCollider2D>().enabled = false;

						m_choiceList[j].GetComponent<OnMouseAction>().enabled = false;
					}

					// Raising the sorting orders draws the held piece, its background and its
					// angle mark above the triangle, whose angle is lowered to 2 just below.
					m_choiceList[i].GetComponent<SpriteRenderer>().sortingOrder								= 6;

					m_choiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder		= 5;

					m_choiceList[i].transform.Find("Angle").GetComponent<SpriteRenderer>().sortingOrder	= 7;

					if(m_choiceList[i].transform.Find("Angle").childCount > 0)
					{
						m_choiceList[i].transform.Find("Angle").GetChild(0).GetComponent<SpriteRenderer>().sortingOrder	= 8;
					}

					m_choiceList[i].transform.Find("a").gameObject.SetActive(false);

					m_choiceList[i].transform.Find("h").gameObject.SetActive(false);


					m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Angle").GetComponent<SpriteRenderer>().sortingOrder = 2;

					for(int k = 0; k < m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Angle").childCount; k++)
					{
						m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Angle").GetChild(k).GetComponent<SpriteRenderer>().sortingOrder = 2;
					}

					m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/a").gameObject.SetActive(false);

					m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/h").gameObject.SetActive(false);
					
					m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Unit").gameObject.SetActive(false);
					

					//Sustract Click Position To Compare Position
					Vector3 curScreenPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
					
				    // The offset is taken before m_controlUpdate is set, so the first Update
				    // already keeps the grab point.
				    m_offSetX	= curScreenPoint.x - m_clickObject.transform.position.x;
					
					m_offSetY	= curScreenPoint.y - m_clickObject.transform.position.y;
					
					m_controlUpdate = true;
				}
				else if(m_currentLevel == 1)
				{
					m_choiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().color		= new Color32(179, 135, 72, 255);

					for(int j = 0; j < m_choiceList.Count; j++)
					{
						if(j != i)
						{
							m_choiceList[j].SetActive(false);
						}
					}
					
					if(ResourceManager.Instance.isTablet)
					{
						m_iosObj															= sender;

						m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
					}
				}
			}

			if(sender == m_choiceList[i] && eventString == "up")
			{
				// Any release ends the drag before it is judged.
				m_controlUpdate = false;

				if(m_currentLevel == 0)
				{
					if(ResourceManager.Instance.isTablet)
					{
						m_choiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().color		= new Color32(255, 255, 255, 255);
					}

					bool m_isAngle										= false;
					
					bool m_is00											= false;
					
					bool m_is01											= false;

					bool m_is02											= false;

					Vector3 m_posA										= m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Pos/0").position;
					
					Vector3 m_posH										= m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Pos/1").position;
					
					Vector3 m_posC										= m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Pos/2").position;

					Vector3 m_pos										= m_choiceList[i].transform.position;
					
					Vector3 m_tempPos									= new Vector3();

					// The left angle's sorting is restored first, so it is drawn correctly
					// whichever way the drop turns out.
					m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Angle").GetComponent<SpriteRenderer>().sortingOrder = 7;
					
					for(int j = 0; j < m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Angle").childCount; j++)
					{
						m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Angle").GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 8;
					}
					
					// Only pieces under "Right/C" are correct; the W pieces are there to mislead.
					if(m_choiceList[i].transform.parent.name == "C")
					{
						m_isAngle = true;
					}
					
					// The drop counts only within 0.15 world units of a marker. The markers are
					// tested in the order Pos/0, Pos/1, Pos/2, and the first match is where the
					// piece snaps. For example, a piece at 0.1 from Pos/1 and 0.3 from the others
					// snaps to Pos/1.
					if(Vector3.Distance(m_pos, m_posA) < 0.15f)
					{
						m_is00 = true;
						
						m_tempPos = m_posA;
					}
					else if(Vector3.Distance(m_pos, m_posH) < 0.15f)
					{
						m_is01 = true;
						
						m_tempPos = m_posH;
					}
					else if(Vector3.Distance(m_pos, m_posC) < 0.15f)
					{
						m_is02 = true;
						
						m_tempPos = m_posC;
					}
					
					if(m_isAngle && (m_is00 || m_is01 || m_is02))
					{
						m_controlRedo = true;
						
						m_choiceList[i].transform.position = m_tempPos;
						
						// Before the last test, Finish runs at once. On the last test, MyAnimation
						// plays first and calls Finish at its end.
						if(m_currentTest < m_maxTest - 1)
						{
							for(int j = 0; j < m_choiceList.Count; j++)
							{
								if(j != i)
								{
									m_choiceList[j].SetActive(false);
								}
							}
							
							m_currentTestIsCorrect = true;
						
							Finish();
						}
						else
						{
							StartCoroutine("MyAnimation", i);
						}
					}
					else
					{
						// On a wrong drop the piece returns to where it started and every piece
						// becomes interactive again, with sorting and labels restored; this is not
						// reported as a failure.
						m_controlRedo = false;
						
						m_choiceList[i].transform.position = m_choicePos;

						for(int j = 0; j < m_choiceList.Count; j++)
						{
							m_choiceList[j].GetComponent<PolygonCollider2D>().enabled = true;

							m_choiceList[j].GetComponent<OnMouseAction>().enabled = true;
						}

						m_choiceList[i].GetComponent<SpriteRenderer>().sortingOrder								= 3;

						m_choiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder	= 1;

						m_choiceList[i].transform.Find("a").gameObject.SetActive(true);

						m_choiceList[i].transform.Find("h").gameObject.SetActive(true);

						
						m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/a").gameObject.SetActive(true);

						m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/h").gameObject.SetActive(true);
						
						m_triangle.transform.Find(m_leftNum[m_currentTest].ToString() + "/Left/Unit").gameObject.SetActive(true);
					}
				}
				else if(m_currentLevel == 1)
				{
					// On a tablet, m_iosObj must still be set, meaning the pointer did not leave
					// the card after pressing it. Unity objects convert to false when they are
					// null or destroyed.
					if(!ResourceManager.Instance.isTablet || (ResourceManager.Instance.isTablet && m_iosObj))
					{
						m_controlRedo = true;
						
						if(ResourceManager.Instance.isTablet)
						{
							m_iosObj = null;
						}

						// The chosen card's collider is switched off so it cannot be chosen again
						// while CompareExpression runs.
						m_choiceList[i].GetComponent<BoxCollider2D>().enabled = false;
						
						m_choiceList[i].GetComponent<OnMouseAction>().enabled = false;
						
						m_choiceList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().color		= new Color32(255, 255, 255, 255);

						StartCoroutine("CompareExpression", i);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// m_currentTest is left unchanged, so the same test is rebuilt.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	
	/// <summary>
	/// Every scene object is destroyed and the choice list cleared before BuildSectionUI rebuilds
	/// the scene for m_currentTest. That index has already moved on after a success and is
	/// unchanged after a failure or redo.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_triangle);
		
		Destroy(m_description);
		
		Destroy(m_right);
		
		Destroy(m_choice);
		
		Destroy(m_expression);
		
		Destroy(m_bgForMenu);

		// Without this clear, BuildSectionUI would append to the pieces of the destroyed scene.
		m_choiceList.Clear();
				
		BuildSectionUI();
		
		m_duringAnimation = false;
		
		m_controlRedo = false;
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			
			// Progress is the share of tests completed. For example, after the third correct test
			// it is 3/7, about 0.43.
			float successAmountThisRound = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			
			base.UpdateStatusBarOnSuccess(successAmountThisRound);
		}
		else
		{			
			// This goes through the private wrapper, which forwards to the base class.
			UpdatePlayerOnFailure();
			
			base.UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		
		base.OnTestFinished();
	}
	
	private IEnumerator Sleep()
	{
		// After a short delay input is accepted again; this keeps a single tablet tap from being
		// processed twice.
		yield return new WaitForSeconds(0.005f);

		m_duringAnimation = false;
	}

	private IEnumerator CompareExpression(int m_para)
	{
		// The overlay's alpha goes from 0 to 1 over half a second; the wait below is slightly
		// longer, so the move starts after the fade ends.
		iTween.ColorTo(m_expression, iTween.Hash("a", 1, "time", 0.5f));
		
		yield return new WaitForSeconds(0.51f);

		// The overlay first hovers 1.5 units above the chosen card's expression, so both can be
		// seen before they are compared.
		iTween.MoveTo(m_expression, iTween.Hash("x", m_choiceList[m_para].transform.Find("Expression").position.x, "y", m_choiceList[m_para].transform.Find("Expression").position.y + 1.5f, "time", 0.8f, "EaseType", "linear"));
		
		yield return new WaitForSeconds(0.81f);
		
		// float.Parse is used because the correct Answer may hold a decimal point.
		float m_answer0					= float.Parse(m_choiceList[m_para].transform.Find("Expression/Answer").GetComponent<TextMesh>().text);
		
		// This is always the correct area text, copied from card 0.
		float m_answer1					= float.Parse(m_expression.transform.Find("Answer").GetComponent<TextMesh>().text);
		
		// Choosing card 0 always matches, because both numbers come from the same text.
		if(m_answer0 == m_answer1)
		{
			// On a match the overlay settles exactly onto the card.
			iTween.MoveTo(m_expression, iTween.Hash("x", m_choiceList[m_para].transform.Find("Expression").position.x, "y", m_choiceList[m_para].transform.Find("Expression").position.y, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			m_currentTestIsCorrect					= true;
			
			Finish();
		}
		else
		{
			// On a mismatch the overlay drops to 0.3 above the card, and then the card's
			// expression turns red.
			iTween.MoveTo(m_expression, iTween.Hash("x", m_choiceList[m_para].transform.Find("Expression").position.x, "y", m_choiceList[m_para].transform.Find("Expression").position.y + 0.3f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);

			for(int i = 0; i < m_choiceList[m_para].transform.Find("Expression").childCount; i ++)
			{
				m_choiceList[m_para].transform.Find("Expression").GetChild(i).GetComponent<TextMesh>().color		= Color.red;
			}

			for(int i = 0; i < m_choiceList[m_para].transform.Find("Expression/0").childCount; i++)
			{
				if(i == 0)
				{
					m_choiceList[m_para].transform.Find("Expression/0/0").GetComponent<SpriteRenderer>().color		= Color.red;
				}
				else
				{
					m_choiceList[m_para].transform.Find("Expression/0/" + i.ToString()).GetComponent<TextMesh>().color = Color.red;
				}
			}
			
			iTween.MoveTo(m_expression, iTween.Hash("x", m_choiceList[m_para].transform.Find("Expression").position.x, "y", m_choiceList[m_para].transform.Find("Expression").position.y, "time", 0.2f, "EaseType", "linear"));

			// The overlay takes the card's place while the card's own expression slides down to y
			// = -5.2.
			iTween.MoveTo(m_choiceList[m_para].transform.Find("Expression").gameObject, iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));

			yield return new WaitForSeconds(0.8f);

			m_currentTestIsCorrect					= false;
			
			// The beacon is placed just right of the chosen card's Expression/0, at y 0.
			p_beaconMiddle.transform.position		= new Vector3(m_choiceList[m_para].transform.Find("Expression/0").position.x + 0.25f, 0, 0);
				
			Finish();
		}
	}

	private IEnumerator MyAnimation(int m_para)
	{
		// Only the correct piece stays visible, and its sides are labeled with the letters a and h
		// instead of numbers.
		for(int i = 0; i < m_choiceList.Count; i++)
		{
			if(i != m_para)
			{
				m_choiceList[i].SetActive(false);
			}
		}
		
		m_right.SetActive(false);
		
		m_choiceList[m_para].transform.Find("a").gameObject.SetActive(true);
		
		m_choiceList[m_para].transform.Find("h").gameObject.SetActive(true);
		
		m_choiceList[m_para].transform.Find("a/Num").GetComponent<TextMesh>().text = "a";
		
		m_choiceList[m_para].transform.Find("h/Num").GetComponent<TextMesh>().text = "h";

		// The expression's children must be named "0" up to count-1; one is shown each second, so
		// a prefab with four lines takes four seconds before Finish.
		for(int i = 0; i < m_expression.transform.childCount; i++)
		{
			m_expression.transform.Find(i.ToString()).gameObject.SetActive(true);

			yield return new WaitForSeconds(1f);
		}
		
		m_currentTestIsCorrect = true;
		
		Finish();
	}
}

#endregion
