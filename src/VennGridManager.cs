/*
 * Runs one grid section in which each test marks a point at a horizontal and a vertical grid mark,
 * places that many objects beside each axis, and lets the player answer each axis by picking an
 * entry in a row of choices. Start loads the prefabs, rolls every test's targets up front and
 * builds the scene for m_currentTest. MouseActions records the two answers, and once both sides
 * are committed it starts the BuildObject coroutine. BuildObject animates the objects, matches the
 * chosen entries against them and reports through Finish; the horizontal side is checked first,
 * and a mismatch there ends the test before the vertical side is checked. Update and
 * drawBundleLines share m_isDrawLine and the two line-point lists to redraw the connecting lines
 * every frame, and NewTest tears the scene down and rebuilds it from the same fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Vectrosity;

/// <summary>
/// Per-test data lives in four arrays indexed by m_currentTest. Answer progress for the current
/// test is held in m_index, m_controlRodo, m_iosClick and m_key, and NewTest resets all four.
/// </summary>
public class VennGridManager : SectionManager 
{	
	#region Variables
		#region Prefabs
			/// <summary>
			/// Live instances for the current test; NewTest destroys them and BuildSectionUI
			/// creates new ones, so any reference kept across a redo goes stale.
			/// </summary>
			private GameObject m_ground;
			private GameObject m_grid;
			private GameObject m_line;
			/// <summary>
			/// Holds only the most recently instantiated axis object; the full sets are kept in
			/// m_horList and m_verList.
			/// </summary>
			private GameObject m_object;
			private GameObject m_leftChoice;
			private GameObject m_rightChoice;
	
			// asset bundle preloaded copies to build from
			private GameObject m_groundPrefab;
			private GameObject m_gridPrefab;
			private GameObject m_linePrefab;
			private GameObject m_objectPrefab;
			private GameObject m_leftChoicePrefab;
			private GameObject m_rightChoicePrefab;
			private Sprite m_BGPrefab;
		#endregion
		
		#region Test Variable
			// Current test number
			private int m_currentTest;
			/// <summary>
			/// Number of tests. It sizes the four per-test arrays and is the denominator of the
			/// progress value passed on in Finish.
			/// </summary>
			private int m_maxTest = 7;
			// Is the current test complete?
			private bool m_currentTestIsCorrect;
			
			// Confirm Clicked
			private bool m_duringAnimation;
		#endregion
		
		#region Game Variables
			/// <summary>
			/// Level 0 uses grid marks 0..3 with four choice entries; any other level uses marks
			/// 0..4 with five.
			/// </summary>
			private int m_currentLevel;
		
			/// <summary>
			/// Target count per test for each axis. The same value is also the child name of the
			/// grid mark the point sits on.
			/// </summary>
			private int[] m_horNum;
			private int[] m_verNum;
		
			/// <summary>
			/// Which sprite-variant child ("0".."3") the axis objects and the matching choice
			/// entries show. InitGameVariables keeps the two variants different within a test.
			/// </summary>
			private int[] m_horObjNum;
			private int[] m_verObjNum;
		
			/// <summary>
			/// Number of committed answers in the current test; reaching 2 means both sides are in,
			/// and BuildObject starts.
			/// </summary>
			private int m_index;
		
			/// <summary>
			/// While true, Update calls drawBundleLines every frame. BuildObject sets it only for
			/// the span of each line animation.
			/// </summary>
			private bool m_isDrawLine;
		
			/// <summary>
			/// Objects beside each axis. When the target is 0 a list holds one placeholder object,
			/// so Count is max(target, 1).
			/// </summary>
			private List<GameObject> m_horList = new List<GameObject>();
			private List<GameObject> m_verList = new List<GameObject>();
		
			/// <summary>
			/// Chosen choice entries, added in order 1..n. A list's Count is the player's answer
			/// for that side and is compared with the target in BuildObject.
			/// </summary>
			private List<GameObject> m_leftList = new List<GameObject>();
			private List<GameObject> m_rightList = new List<GameObject>();
		
			/// <summary>
			/// Paired by index: line i runs from m_lineStartPos[i] toward m_lineEndPos[i]. The end
			/// list repeats the same grid mark once per start point.
			/// </summary>
			private List<GameObject> m_lineStartPos = new List<GameObject>();
			private List<GameObject> m_lineEndPos = new List<GameObject>();
		
			/// <summary>
			/// Number of choice entries (children 0..m_gridNum-1) handled on commit. At level 0 it
			/// is also the loop bound for respacing the grid marks.
			/// </summary>
			private int m_gridNum;
		
			/// <summary>
			/// Set once both answers are in. It blocks redo and the return, info and gold buttons
			/// until NewTest clears it.
			/// </summary>
			private bool m_controlRodo; 
		
			/// <summary>
			/// Tablet only: the entry last entered, held until the confirm button commits it.
			/// </summary>
			private GameObject m_iosClick;
		
			/// <summary>
			/// Set by a tablet confirm. After that, entering an entry on the other side no longer
			/// clears the committed side's highlights.
			/// </summary>
			private bool m_key;
		
		#endregion
		
		public VennGridManager()
		{
		
		}
		
		#region 3rd Party DrawLine V
			/// <summary>
			/// Lines drawn by the last drawBundleLines call; each call destroys them and builds new
			/// ones.
			/// </summary>
			private List<VectorLine> ListLines = new List<VectorLine>();
			/// <summary>
			/// Scratch endpoints, overwritten before each line is constructed.
			/// </summary>
			private Vector2[] linePoints = { Vector2.zero, Vector2.zero };
			private VectorLine line;
		#endregion
	#endregion

	#region Methods
	
			// Use this for initialization
			private void Start () 
			{
				// Set the common UI components and positions
				BuildCommonUI();	
			
				// Load assets from the preloaded asset banks
				LoadAssetBundle();
			
				// Load fonts
				LoadFont();
			
				// Load game variables
				InitGameVariables();
			
				// InitGameVariables must run before this point and m_currentTest must be set,
				// because BuildSectionUI indexes the per-test arrays with it.
				m_currentTest = 0;
			
				// Build the piece of the UI relevant to this section
				BuildSectionUI ();	
			}
		
			// Update is called once per frame
			void Update () 
			{
				// Outside a line animation, the VectorCanvas object is removed so lines from the
				// last drawBundleLines call do not stay on screen.
				if(!p_blocked)
				{
					if (m_isDrawLine)
					{
						drawBundleLines(m_lineStartPos,m_lineEndPos);
						
					}
					else if (GameObject.Find("VectorCanvas"))
					{
						Destroy(GameObject.Find("VectorCanvas"));
					}
				}
			} 
		
			// Load All assets from the preloaded asset banks
			protected override void LoadAssetBundle()
			{
				// Set the prefabs
				m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_Section2");
			
				// Only prefab references are fetched here; BuildSectionUI instantiates them, so
				// this must run before any build.
				m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Ground");
				m_gridPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Grid");
				m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Line");
				m_objectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Object");
				m_leftChoicePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_LeftChoice");
				m_rightChoicePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_RightChoice");
			}
	
			protected void LoadFont()
			{
				Font hkFont = ResourceManager.Instance.defaultChineseFont;
			}
		
			// Init Game Variables
			protected override void InitGameVariables()
			{
				// All tests are rolled in advance; BuildSectionUI and BuildObject only read the
				// arrays at m_currentTest.
				m_currentLevel = GameController.Instance.currentLevel;
			
				m_horNum = new int[m_maxTest];
				m_verNum = new int[m_maxTest];
				m_horObjNum = new int[m_maxTest];
				m_verObjNum = new int[m_maxTest];
				
				if (m_currentLevel == 0)
				{
					m_gridNum = 4;
				}
				else
				{
					m_gridNum =5;
				}
				
				for(int i = 0; i < m_maxTest; i++)
				{
					if (m_currentLevel == 0)
					{
						// Random.Range with int arguments excludes the maximum, so targets are
						// 0..3 at level 0 and 0..4 otherwise, matching the grid marks kept for
						// each level.
						m_horNum[i] = UnityEngine.Random.Range(0,4);
						m_verNum[i] = UnityEngine.Random.Range(0,4);
					}
					else
					{
						m_horNum[i] = UnityEngine.Random.Range(0,5);
						m_verNum[i] = UnityEngine.Random.Range(0,5);
					}
				
					m_horObjNum[i] = UnityEngine.Random.Range(0,4);
					m_verObjNum[i] = UnityEngine.Random.Range(0,4);
					// Both variants are re-rolled together until they differ, so the two axes
					// never show the same sprite.
					while( m_horObjNum[i] == m_verObjNum[i])
					{
						m_horObjNum[i] = UnityEngine.Random.Range(0,4);
						m_verObjNum[i] = UnityEngine.Random.Range(0,4);
					}

					// If a test repeats the previous test's point, i-- cancels the loop increment
					// and the same slot is rolled again, variants included. For example, test 3
					// rolling (2,1) right after test 2's (2,1) is discarded.
					if ( i != 0 && m_horNum[i] == m_horNum[i - 1] && m_verNum[i] == m_verNum[i - 1])
					{
						i--;
					}
				}
			}
			// Set the UI components for the the venn diagram grid section
			protected override void BuildSectionUI()
			{
				// Hidden on every build so that a pending tablet selection from a torn-down scene
				// leaves no confirm button behind.
				ChangeiOSConfirmButton(false);
				
				// Set BG
				GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
			
				// Set rodo pos
				p_player.transform.position = new Vector3(-9f,-4.1f,0f);
			
				// Set ground, grid
				m_ground = Instantiate(m_groundPrefab);
				m_ground.name = "Ground";
			
				m_grid = Instantiate(m_gridPrefab);
				m_grid.name = "Grid";
				// Shifts the grid left by half the world width of its Horizontal renderer. m_line
				// and the vertical objects use the same offset so that they line up with the grid.
				m_grid.transform.position = new Vector3(- m_grid.transform.Find("Horizontal").GetComponent<Renderer>().bounds.size.x * 0.5f,0,0);

			
				// At level 0 mark 4 is hidden and marks 1..3 are respaced 1.5 apart from mark 0;
				// for example, mark 3 lands at mark 0's x plus 4.5.
				if (m_currentLevel == 0)
				{
					m_grid.transform.Find("Horizontal").Find("4").gameObject.SetActive(false);
					m_grid.transform.Find("Vertical").Find("4").gameObject.SetActive(false);
				
					for (int i = 1; i < m_gridNum ; i++)
					{
						m_grid.transform.Find("Horizontal").Find(i.ToString()).localPosition = new Vector3(m_grid.transform.Find("Horizontal").Find(0.ToString()).localPosition.x + 1.5f * i ,0,0);
						m_grid.transform.Find("Vertical").Find(i.ToString()).localPosition = new Vector3(m_grid.transform.Find("Vertical").Find(0.ToString()).localPosition.x + 1.5f * i ,0,0);
					}
				}
			
				m_line = Instantiate(m_linePrefab);
				m_line.name = "Line";
			
				m_line.transform.position = new Vector3(- m_grid.transform.Find("Horizontal").GetComponent<Renderer>().bounds.size.x * 0.5f,0,0);
			
				// The horizontal line's local y is taken from the vertical mark's local x, because
				// the vertical marks are laid out along their parent's local x. The vertical
				// line's x comes from the horizontal mark; both are nudged by -0.03.
				m_line.transform.Find("Horizontal").localPosition = new Vector3(0,m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).localPosition.x -0.03f,0);
				m_line.transform.Find("Vertical").localPosition = new Vector3(m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).localPosition.x - 0.03f,0,0);

				// The point sits where the two lines cross.
				m_line.transform.Find("Point").localPosition = new Vector3(m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).localPosition.x - 0.03f,m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).localPosition.x -0.03f,0);
			
				// A zero target still gets one object at mark 0. BuildObject plays the zero
				// animation and hides it, and it reads this object's width when laying out answers
				// against a zero target.
				if (m_horNum[m_currentTest] == 0)
				{
					m_object = Instantiate(m_objectPrefab);
					m_object.name = "HorObject";
					m_object.transform.Find(m_horObjNum[m_currentTest].ToString()).gameObject.SetActive(true);
					m_object.transform.position = new Vector3(m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).position.x,-1.5f,0);
				
					m_horList.Add(m_object);
				}
				else
				{
					// All n objects start stacked at the same spot under the mark (y -1.5);
					// BuildObject spreads them apart later.
					for (int i = 0; i < m_horNum[m_currentTest]; i++)
					{
						m_object = Instantiate(m_objectPrefab);
						m_object.name = "HorObject";
						m_object.transform.Find(m_horObjNum[m_currentTest].ToString()).gameObject.SetActive(true);
						m_object.transform.position = new Vector3(m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).position.x,-1.5f,0);
				
						m_horList.Add(m_object);
					}
				}
			
				if ( m_verNum[m_currentTest] == 0)
				{
					m_object = Instantiate(m_objectPrefab);
					m_object.name = "VerObject";
					m_object.transform.Find(m_verObjNum[m_currentTest].ToString()).gameObject.SetActive(true);
					// Placed 1.5 left of the grid's left edge, at the vertical mark's world
					// height.
					m_object.transform.position = new Vector3(-1.5f - m_grid.transform.Find("Horizontal").GetComponent<Renderer>().bounds.size.x * 0.5f,m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).position.y,0);
				
					m_verList.Add(m_object);
				}
				else
				{
					for (int i = 0; i < m_verNum[m_currentTest]; i++)
					{
						m_object = Instantiate(m_objectPrefab);
						m_object.name = "VerObject";
						m_object.transform.Find(m_verObjNum[m_currentTest].ToString()).gameObject.SetActive(true);
						m_object.transform.position = new Vector3(-1.5f - m_grid.transform.Find("Horizontal").GetComponent<Renderer>().bounds.size.x * 0.5f,m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).position.y,0);
				
						m_verList.Add(m_object);
					}
				}
			
				m_leftChoice = Instantiate(m_leftChoicePrefab);
				m_leftChoice.name = "LeftChoice";
				// Entries 1..m_gridNum-1 show the variant of the vertical objects, so the left
				// choice answers the vertical axis and the right choice the horizontal one. Entry
				// 0 stands for zero and shows no variant.
				for (int i = 1; i < m_gridNum; i++)
				{
					m_leftChoice.transform.Find(i.ToString()).Find(m_verObjNum[m_currentTest].ToString()).gameObject.SetActive(true);
				}
			
				m_rightChoice = Instantiate(m_rightChoicePrefab);
				m_rightChoice.name = "RightChoice";
				for (int i = 1; i < m_gridNum; i++)
				{
					m_rightChoice.transform.Find(i.ToString()).Find(m_horObjNum[m_currentTest].ToString()).gameObject.SetActive(true);
				}
				
				// At level 0 entry 4 is hidden, so the choices run 0..3 like the marks.
				if ( m_currentLevel == 0)
				{
					m_leftChoice.transform.Find(4.ToString()).gameObject.SetActive(false);
					m_rightChoice.transform.Find(4.ToString()).gameObject.SetActive(false);
				}
			}
	
			/// <summary>
			/// For each choice side, "enter" lights entries, "exit" unlights them on desktop only,
			/// and "down" commits on desktop. On a tablet an entered entry stays highlighted and
			/// becomes m_iosClick, and only the confirm button commits it.
			/// </summary>
			protected override void MouseActions(GameObject sender,string eventString)
			{
				if(m_duringAnimation)
				{
					return;
				}

				// Once both answers are in, these buttons are swallowed before the base class sees
				// them.
				if(m_controlRodo)
				{
					if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
					{
						return;
					}
				}
			
				// Pass up to section manager
				base.MouseActions(sender,eventString);
			
				// Base handling runs first; if the section is blocked after it, no choice input is
				// processed.
				if (p_blocked )
				{
					return ;
				}
			
			
				if(sender == p_redo && eventString == "down" && !m_controlRodo)
				{
					RedoCurrentTest();
				}
			
				// Choice entries are direct children of the choice object named by their count, so
				// parsing the sender's name gives the chosen answer; for example, entry "3" means
				// three.
				if (sender != p_iOSConfirmButton && sender.transform.parent == m_leftChoice.transform)
				{
					int tempNum = int.Parse(sender.name);
				
					if (eventString == "enter")
					{

						// The previous tablet selection is unlit first, using the count in its
						// name. The other side's entries are also cleared with that count unless a
						// confirm has already set m_key.
						if (m_iosClick)
						{
							if(int.Parse(m_iosClick.name) == 0)
							{
								m_iosClick.transform.Find("Enter").gameObject.SetActive(false);
							}
							else
							{
								for (int i = 1 ; i <= int.Parse(m_iosClick.name) ; i++)
								{
									m_leftChoice.transform.Find(i.ToString()).Find(m_verObjNum[m_currentTest].ToString()).Find("Enter").gameObject.SetActive(false);
								}

								if(!m_key)
								{
									for (int i = 1 ; i <= int.Parse(m_iosClick.name) ; i++)
									{
										m_rightChoice.transform.Find(i.ToString()).Find(m_horObjNum[m_currentTest].ToString()).Find("Enter").gameObject.SetActive(false);
									}
								}
							}
						}

					
						// Highlighting is cumulative: entering entry 3 lights entries 1, 2 and 3,
						// while entry 0 lights only its own Enter child.
						if(tempNum == 0)
						{
							sender.transform.Find("Enter").gameObject.SetActive(true);
						}
						else
						{
							for (int i = 1 ; i <= tempNum; i++)
							{
								m_leftChoice.transform.Find(i.ToString()).Find(m_verObjNum[m_currentTest].ToString()).Find("Enter").gameObject.SetActive(true);
							}
						}

						if(ResourceManager.Instance.isTablet)
						{
							m_iosClick = sender;

							ChangeiOSConfirmButton(true);
						}
					}
				
					// On a tablet the highlight stays after exit, so it can be confirmed.
					if (eventString == "exit")
					{
						if(!ResourceManager.Instance.isTablet)
						{
							if(tempNum == 0)
							{
								sender.transform.Find("Enter").gameObject.SetActive(false);
							}
							else
							{
								for (int i = 1 ; i <= tempNum; i++)
								{
									m_leftChoice.transform.Find(i.ToString()).Find(m_verObjNum[m_currentTest].ToString()).Find("Enter").gameObject.SetActive(false);
								}
							}
						}
					}
				
					// Committing entry n adds entries 1..n in order to m_leftList. Entry 0 hides
					// the whole choice and leaves the list empty, which is an answer of zero.
					if (eventString == "down")
					{
						if(!ResourceManager.Instance.isTablet)
						{
							m_index++;

							if(tempNum == 0)
							{
								m_leftChoice.SetActive(false);
							}
							else
							{
								for (int i = 1; i <= tempNum; i++)
								{
									m_leftList.Add(m_leftChoice.transform.Find(i.ToString()).Find(m_verObjNum[m_currentTest].ToString()).gameObject);
								}
							
								// Removing the collider and OnMouseAction from every entry stops
								// further input on this side. Each chosen entry's own sprite is
								// turned off while its Enter highlight child keeps showing.
								for (int i = 0; i < m_gridNum; i++)
								{
									Destroy(m_leftChoice.transform.Find(i.ToString()).GetComponent<BoxCollider2D>());
									Destroy(m_leftChoice.transform.Find(i.ToString()).GetComponent<OnMouseAction>());
									if(i == 0)
									{
										m_leftChoice.transform.Find(i.ToString()).gameObject.SetActive(false);
									}
									else
									{
										m_leftChoice.transform.Find(i.ToString()).Find(m_verObjNum[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;
									}
								}
							}
						
							// The second commit, from either side, locks the controls and starts
							// the evaluation.
							if (m_index == 2)
							{
								m_controlRodo = true;
								StartCoroutine(BuildObject());
							}
						}
					}
				}
				else if(sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && m_iosClick.transform.parent.name == "LeftChoice" && eventString == "down")
				{
					ChangeiOSConfirmButton(false);
					
					m_key = true;
					
					m_index++;
					
					int tempNum = int.Parse(m_iosClick.name);
					
					if(tempNum == 0)
					{
						m_leftChoice.SetActive(false);
					}
					else
					{
						for (int i = 1; i <= tempNum; i++)
						{
							m_leftList.Add(m_leftChoice.transform.Find(i.ToString()).Find(m_verObjNum[m_currentTest].ToString()).gameObject);
						}
						
						for (int i = 0; i < m_gridNum; i++)
						{
							Destroy(m_leftChoice.transform.Find(i.ToString()).GetComponent<BoxCollider2D>());
							Destroy(m_leftChoice.transform.Find(i.ToString()).GetComponent<OnMouseAction>());
							
							if(i == 0)
							{
								m_leftChoice.transform.Find(i.ToString()).gameObject.SetActive(false);
							}
							else
							{
								m_leftChoice.transform.Find(i.ToString()).Find(m_verObjNum[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
					
					if (m_index == 2)
					{
						m_controlRodo = true;
						StartCoroutine(BuildObject());
					}
					
				}
				
				// Mirrors the left side, except that entries use the horizontal variant and fill
				// m_rightList, the answer for the horizontal axis.
				if (sender != p_iOSConfirmButton && sender.transform.parent == m_rightChoice.transform)
				{
					int tempNum = int.Parse(sender.name);

					if (eventString == "enter")
					{
						if (m_iosClick)
						{
							if(int.Parse(m_iosClick.name) == 0)
							{
								m_iosClick.transform.Find("Enter").gameObject.SetActive(false);
							}
							else
							{
								for (int i = 1 ; i <= int.Parse(m_iosClick.name) ; i++)
								{
									m_rightChoice.transform.Find(i.ToString()).Find(m_horObjNum[m_currentTest].ToString()).Find("Enter").gameObject.SetActive(false);
								}
								
								if(!m_key)
								{
									for (int i = 1 ; i <= int.Parse(m_iosClick.name) ; i++)
									{
										m_leftChoice.transform.Find(i.ToString()).Find(m_verObjNum[m_currentTest].ToString()).Find("Enter").gameObject.SetActive(false);
									}
								}
							}
						}
						
						if(tempNum == 0)
						{
							sender.transform.Find("Enter").gameObject.SetActive(true);
						}
						else
						{
							for (int i = 1 ; i <= tempNum; i++)
							{
								m_rightChoice.transform.Find(i.ToString()).Find(m_horObjNum[m_currentTest].ToString()).Find("Enter").gameObject.SetActive(true);
							}
						}
						
						if(ResourceManager.Instance.isTablet)
						{
							m_iosClick = sender;
							
							ChangeiOSConfirmButton(true);
						}
					}
					
					if (eventString == "exit")
					{
						if(!ResourceManager.Instance.isTablet)
						{
							if(tempNum == 0)
							{
								sender.transform.Find("Enter").gameObject.SetActive(false);
							}
							else
							{
								for (int i = 1 ; i <= tempNum; i++)
								{
									m_rightChoice.transform.Find(i.ToString()).Find(m_horObjNum[m_currentTest].ToString()).Find("Enter").gameObject.SetActive(false);
								}
							}
						}
					}
					
					if (eventString == "down")
					{
						if(!ResourceManager.Instance.isTablet)
						{
							m_index++;

							if(tempNum == 0)
							{
								m_rightChoice.SetActive(false);
							}
							else
							{
								for (int i = 1; i <= tempNum; i++)
								{
									m_rightList.Add(m_rightChoice.transform.Find(i.ToString()).Find(m_horObjNum[m_currentTest].ToString()).gameObject);
								}
							
								for (int i = 0; i < m_gridNum; i++)
								{
									Destroy(m_rightChoice.transform.Find(i.ToString()).GetComponent<BoxCollider2D>());
									Destroy(m_rightChoice.transform.Find(i.ToString()).GetComponent<OnMouseAction>());
									if(i == 0)
									{
										m_rightChoice.transform.Find(i.ToString()).gameObject.SetActive(false);
									}
									else
									{
										m_rightChoice.transform.Find(i.ToString()).Find(m_horObjNum[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;
									}
								}
							}

							if (m_index == 2)
							{
								m_controlRodo = true;
								StartCoroutine(BuildObject());
							}
						}
					}
				}
				else if(sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && m_iosClick.transform.parent.name == "RightChoice" && eventString == "down")
				{
					ChangeiOSConfirmButton(false);
					
					m_index++;

					m_key = true;

					int tempNum = int.Parse(m_iosClick.name);
					
					if(tempNum == 0)
					{
						m_rightChoice.SetActive(false);
					}
					else
					{
						for (int i = 1; i <= tempNum; i++)
						{
							m_rightList.Add(m_rightChoice.transform.Find(i.ToString()).Find(m_horObjNum[m_currentTest].ToString()).gameObject);
						}
						
						for (int i = 0; i < m_gridNum; i++)
						{
							Destroy(m_rightChoice.transform.Find(i.ToString()).GetComponent<BoxCollider2D>());
							Destroy(m_rightChoice.transform.Find(i.ToString()).GetComponent<OnMouseAction>());
							
							if(i == 0)
							{
								m_rightChoice.transform.Find(i.ToString()).gameObject.SetActive(false);
							}
							else
							{
								m_rightChoice.transform.Find(i.ToString()).Find(m_horObjNum[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
					
					if (m_index == 2)
					{
						m_controlRodo = true;
						StartCoroutine(BuildObject());
					}
					
				}
				
			}
	
			/// <summary>
			/// Rebuilds the current test with m_currentTest unchanged and the result reset to not
			/// correct.
			/// </summary>
			private void RedoCurrentTest()
			{
				m_currentTestIsCorrect = false;
				NewTest();
			
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
				}
			}
		
		
			/// <summary>
			/// Destroying the choice objects also removes the entries referenced by m_leftList and
			/// m_rightList, so those lists are only cleared. The axis objects are separate
			/// instances and are destroyed one by one.
			/// </summary>
			protected override void NewTest()
			{
				Destroy(m_grid);
				Destroy(m_line);
				Destroy(m_ground);
				Destroy(m_leftChoice);
				Destroy(m_rightChoice);
			
				for(int i = 0 ; i < m_horList.Count ; i++)
				{
					Destroy(m_horList[i]);
				}
			
				for (int i = 0 ; i < m_verList.Count ; i++)
				{
					Destroy(m_verList[i]);
				}

				m_horList.Clear();
				m_verList.Clear();
			
				m_leftList.Clear();
				m_rightList.Clear();
			
				// The rebuild reads m_currentTest, so it shows whichever test Finish last left
				// current; the answer state is reset after it.
				BuildSectionUI();
				
				m_duringAnimation = false;
			
				m_index = 0;

				m_controlRodo = false;

				m_iosClick = null;
				
				m_key = false;
			}
		

			private void UpdatePlayerOnFailure()
			{
				// Let the player object know that they have made an incorrect response
				base.UpdatePlayerOnFailure();
			}
	
			/// <summary>
			/// Only a correct result advances m_currentTest; a failure leaves it unchanged.
			/// Progress example: after the third correct test, prop = 3/7 ≈ 0.43.
			/// </summary>
			private void Finish()
			{
				if (m_currentTestIsCorrect)
				{		
					// Iterate test
					m_currentTest++;
				
					// How close is this to being all tests complete? (Used to zoom the slider)
					float prop = (float)(m_currentTest)/(float)(m_maxTest);

					// Let the player object know that they have made a correct response
					base.UpdatePlayerOnSuccess();

					base.UpdateStatusBarOnSuccess(prop);
				}
				else
				{
					UpdatePlayerOnFailure();

					base.UpdateStatusBarOnFailure();
				}
			}
	
			/// <summary>
			/// Waits one second, then calls OnTestFinished.
			/// </summary>
			private IEnumerator WaitOnFailure()
			{
				yield return new WaitForSeconds(1.0f);
				OnTestFinished();
			}
	
			/// <summary>
			/// The horizontal phase draws lines from the mark to the objects, spreads the objects
			/// and compares m_rightList with the target. If they match, the vertical phase does the
			/// same with m_verList and m_leftList. Each mismatch branch flashes and drops the
			/// unmatched pieces, places p_beaconMiddle at the first of them and calls Finish with a
			/// wrong result. The player is moved and a correct result is reported only when both
			/// sides match.
			/// </summary>
			private IEnumerator BuildObject()
			{
				// Remove that not belong
				for (int i = 0 ; i < 5 ; i++)
				{		
					// Keeps only the chosen mark on each axis. The loop always runs to 4; at level
					// 0 mark 4 is already inactive.
					if (i != m_horNum[m_currentTest])
					{
						m_grid.transform.Find("Horizontal").Find(i.ToString()).gameObject.SetActive(false);
					}
				
					if (i != m_verNum[m_currentTest])
					{
						m_grid.transform.Find("Vertical").Find(i.ToString()).gameObject.SetActive(false);
					}
				}

				m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).Find("Num").GetComponent<TextMesh>().color = new Vector4(0,0,0,0.5f);
				// A blue horizontal number tells drawBundleLines to end lines below the mark. The
				// colour is switched to the vertical number before the vertical phase.
				m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).Find("Num").GetComponent<TextMesh>().color = Color.blue;

				if(m_horNum[m_currentTest] != 0)
				{
				
					for (int i = 0; i < m_horNum[m_currentTest]; i++)
					{
						// Start points are created 0.6 below the mark, exactly where
						// drawBundleLines ends lines in this phase, so each line starts at zero
						// length and grows as its start point moves.
						GameObject m_temp = new GameObject(i.ToString());
						m_temp.transform.position = m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).position - new Vector3(0,0.6f,0);
						m_lineStartPos.Add(m_temp);
					}
				
					for(int i = 0 ; i < m_lineStartPos.Count ; i++)
					{
						m_lineEndPos.Add(m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).gameObject);
					}
				
					m_isDrawLine = true;
				
					for(int i = 0 ; i < m_lineStartPos.Count ; i++)
					{			
						// Each start point travels to the top centre of its object over 0.5s; the
						// 0.55s wait below just outlasts the tween.
						iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_horList[i].transform.position.x,
																	"y",m_horList[i].transform.position.y + m_horList[i].transform.Find(m_horObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.y * 0.5f,
																	"time",0.5f,
																	"EaseType","linear"));
					}
				
					yield return new WaitForSeconds(0.55f);
				
					for (int i = 0 ; i < m_lineStartPos.Count ; i++)
					{
						// Parenting keeps each line's start attached to its object while the
						// objects spread.
						m_lineStartPos[i].transform.SetParent(m_horList[i].transform);
					}
				
					// Object i moves by -(w+0.25)(n-1-2i)/2, where w is the object width; both
					// branches use the same formula. With n=3 and w=1, the objects end at x-1.25,
					// x and x+1.25: centred on the mark, 1.25 apart, with object 0 leftmost.
					if (m_horNum[m_currentTest] % 2 == 0)
					{
						for (int i = 0; i < m_horNum[m_currentTest] ; i++)
						{
							iTween.MoveTo(m_horList[i],iTween.Hash("x",m_horList[i].transform.position.x - (m_horList[i].transform.Find(m_horObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.x + 0.25f) * (m_horNum[m_currentTest] -1 - i * 2)/2.0f,
							                                       "time",0.35f,
																   "EaseType","linear"));
						}
					}
					else
					{
						for (int i = 0; i < m_horNum[m_currentTest] ; i++)
						{
							iTween.MoveTo(m_horList[i],iTween.Hash("x",m_horList[i].transform.position.x - (m_horList[i].transform.Find(m_horObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.x + 0.25f) * (m_horNum[m_currentTest] -1 - i * 2)/2.0f,
							                                       "time",0.35f,
																   "EaseType","linear"));
						}
					}
				
					yield return new WaitForSeconds(0.4f);
				
					// Stopping the redraw lets Update remove the line canvas on the next frame.
					m_isDrawLine = false;
				
					for(int i = 0 ; i < m_lineStartPos.Count ; i++)
					{
						Destroy(m_lineStartPos[i]);
					}
					
					m_lineStartPos.Clear();
					m_lineEndPos.Clear();
			
					// Each object's sprite is swapped for its Empty outline.
					for (int i = 0; i < m_horNum[m_currentTest] ; i++)
					{
						m_horList[i].transform.Find(m_horObjNum[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;
						m_horList[i].transform.Find(m_horObjNum[m_currentTest].ToString()).Find("Empty").gameObject.SetActive(true);
					}
				}
				else
				{
					// Zero target: four animation frames are shown 0.3s apart, then the animation
					// and the placeholder are hidden.
					for (int i = 0 ; i < 4 ; i++ )
					{
						m_grid.transform.Find("Horizontal").Find("0").Find("Animation").Find(i.ToString()).gameObject.SetActive(true);
						yield return new WaitForSeconds(0.3f);
					}

					m_grid.transform.Find("Horizontal").Find("0").Find("Animation").gameObject.SetActive(false);
					m_horList[0].SetActive(false);
				}
				yield return new WaitForSeconds(0.3f);
			
				// The answer is smaller than the target. Chosen entry i goes 1.2 below object i
				// and then up onto it. The waits are skipped when nothing was chosen.
				if(m_rightList.Count < m_horNum[m_currentTest])
				{
					for (int i = 0 ; i < m_rightList.Count ; i++)
					{
						iTween.MoveTo(m_rightList[i],iTween.Hash("x",m_horList[i].transform.position.x,"y",m_horList[i].transform.position.y - 1.2f,"time",0.5f,"EaseType","linear"));
					}
				
					if(m_rightList.Count != 0)
					{
						yield return new WaitForSeconds(0.55f);
					}
				
					for (int i = 0 ; i < m_rightList.Count ; i++)
					{
						iTween.MoveTo(m_rightList[i],iTween.Hash("y",m_horList[i].transform.position.y,"time",0.5f,"EaseType","linear"));
					}

					if(m_rightList.Count != 0)
					{
						yield return new WaitForSeconds(0.5f);
					}

					// Flashes the unmatched objects, indices rightList.Count..horList.Count-1, on
					// for y = 0 and 2 and off for y = 1 and 3, 1.2s in all and ending off. For
					// example, target 4 with answer 2 flashes objects 2 and 3.
					for (int y = 0 ; y < 4 ;y++)
					{
						for (int i = m_rightList.Count ; i < m_horList.Count ; i++)
						{
							if(y % 2 == 0)
							{
								m_horList[i].transform.Find(m_horObjNum[m_currentTest].ToString()).Find("Red").gameObject.SetActive(true);
							}
							else
							{
								m_horList[i].transform.Find(m_horObjNum[m_currentTest].ToString()).Find("Red").gameObject.SetActive(false);
							}
						}
					
						yield return new WaitForSeconds(0.3f);
					}
				
					for (int i = m_rightList.Count ; i < m_horList.Count ; i++)
					{
						// The Empty outline's sorting order is raised, then the object drops so
						// that its Red sprite rests with its centre half its height above y -5.5.
						m_horList[i].transform.Find(m_horObjNum[m_currentTest].ToString()).Find("Empty").GetComponent<SpriteRenderer>().sortingOrder = 5;
						iTween.MoveTo(m_horList[i],iTween.Hash("y", -5.5f + m_horList[i].transform.Find(m_horObjNum[m_currentTest].ToString()).Find("Red").GetComponent<Renderer>().bounds.size.y * 0.5f,"time",0.5f,"EaseType","linear"));
					}
				
					yield return new WaitForSeconds(0.55f);
				
					m_currentTestIsCorrect = false;
			
					// The beacon marks the first object left without a match.
					p_beaconMiddle.transform.position = new Vector3(m_horList[m_rightList.Count].transform.position.x,0,0);
				
					Finish();
				
				}
				else if (m_rightList.Count > m_horNum[m_currentTest])
				{

					// The answer is larger than the target. The first horNum entries go under the
					// objects; extra entry i goes to horList[0].x + i(w+0.25), continuing the
					// spread row past the last object. For example, target 2 with answer 3 puts
					// entry 2 two spacings right of object 0.
					if(m_horNum[m_currentTest] != 0)
					{
						for (int i = 0 ; i < m_rightList.Count; i++)
						{
							if(i < m_horList.Count)
							{
							iTween.MoveTo(m_rightList[i],iTween.Hash("x",m_horList[i].transform.position.x,"y",m_horList[i].transform.position.y - 1.2f,"time",0.5f,"EaseType","linear"));
							}
							else
							{
								iTween.MoveTo(m_rightList[i],iTween.Hash("x",m_horList[0].transform.position.x + i * (m_horList[0].transform.Find(m_horObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.x + 0.25f) ,"y",m_horList[0].transform.position.y - 1.2f,"time",0.5f,"EaseType","linear"));
							}
						}
					
						yield return new WaitForSeconds(0.55f);
					
						// Only matched entries rise onto their objects; the extras stay 1.2 below.
						for(int i = 0 ; i < m_horList.Count ; i++)
						{
							iTween.MoveTo(m_rightList[i],iTween.Hash("y",m_horList[i].transform.position.y,"time",0.5f,"EaseType","linear"));
						}
					
					}
					else
					{
						// With a zero target, all entries are lined up from mark 0 at y -1.5,
						// spaced by the placeholder's width plus 0.25.
						for (int i = 0 ; i < m_rightList.Count ; i++)
						{
							iTween.MoveTo(m_rightList[i],iTween.Hash("x",m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).position.x + (i) * (m_horList[0].transform.Find(m_horObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.x + 0.25f) ,
							                                         "y",-1.5f,
							                                         "time",0.5f,
							                                         "EaseType","linear"));
						}
					}
				
					yield return new WaitForSeconds(0.5f);
				
					// The extras, from index horNum onward, flash their own Red child and then
					// drop to the floor.
					for (int y = 0 ; y < 4; y++)
					{
						for(int i = m_horNum[m_currentTest] ; i < m_rightList.Count ; i++)
						{
							if(y % 2 == 0)
							{
								m_rightList[i].transform.Find("Red").gameObject.SetActive(true);
							}
							else
							{
								m_rightList[i].transform.Find("Red").gameObject.SetActive(false);
							}
						}
					
						yield return new WaitForSeconds(0.3f);
					}

					for (int i = m_horNum[m_currentTest]; i < m_rightList.Count ; i++)
					{
						iTween.MoveTo(m_rightList[i],iTween.Hash("y", -5.5f + m_rightList[i].GetComponent<Renderer>().bounds.size.y * 0.5f,"time",0.5f,"EaseType","linear"));
					}
				
					yield return new WaitForSeconds(0.55f);
				
					m_currentTestIsCorrect = false;
			
					// The beacon marks the first extra entry.
					p_beaconMiddle.transform.position = new Vector3(m_rightList[m_horNum[m_currentTest]].transform.position.x,0,0);
				
					Finish();
				
				}
				else
				{
					// Equal counts: matched entries settle onto the objects, the objects are
					// hidden, and the entries' highlights are left half transparent.
					if(m_horNum[m_currentTest] != 0)
					{
						for (int i = 0 ; i < m_rightList.Count ; i++)
						{
							iTween.MoveTo(m_rightList[i],iTween.Hash("x",m_horList[i].transform.position.x,"y",m_horList[i].transform.position.y - 1.2f,"time",0.5f,"EaseType","linear"));
						}
					
						yield return new WaitForSeconds(0.55f);
					
						for(int i = 0 ; i < m_rightList.Count ; i++)
						{
							iTween.MoveTo(m_rightList[i],iTween.Hash("y",m_horList[i].transform.position.y,"time",0.5f,"EaseType","linear"));
						}
					
						yield return new WaitForSeconds(0.55f);
					
						for (int i = 0 ; i < m_horList.Count ; i++)
						{
							m_horList[i].SetActive(false);
						}
					
						for (int i = 0 ; i < m_rightList.Count ; i++)
						{
							m_rightList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
						}
					}
				
				
					m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).Find("Num").GetComponent<TextMesh>().color = new Vector4(0,0,0,0.5f);
					m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).Find("Num").GetComponent<TextMesh>().color = new Vector4(0,0,0,1);
				
					m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).Find("Num").GetComponent<TextMesh>().color = Color.blue;
				
					if(m_verNum[m_currentTest] != 0)
					{
						for (int i = 0; i < m_verNum[m_currentTest]; i++)
						{
							GameObject m_temp = new GameObject(i.ToString());
							// Start points sit 0.6 left of the vertical mark, matching this
							// phase's line end, so the lines again grow from zero length.
							m_temp.transform.position = m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).position - new Vector3(0.6f,0,0);
							m_lineStartPos.Add(m_temp);
						}
					
						for(int i = 0 ; i < m_lineStartPos.Count ; i++)
						{
							m_lineEndPos.Add(m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).gameObject);
						}
					
						m_isDrawLine = true;
					
						for(int i = 0 ; i < m_lineStartPos.Count ; i++)
						{			
							// Each start point travels to the middle of its object's right edge.
							iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_verList[i].transform.position.x + m_verList[i].transform.Find(m_verObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.x * 0.5f,
							                                            "y",m_verList[i].transform.position.y,
							                                            "time",0.5f,
							                                            "EaseType","linear"));
						}
					
						yield return new WaitForSeconds(0.55f);
					
						for (int i = 0 ; i < m_lineStartPos.Count ; i++)
						{
							m_lineStartPos[i].transform.SetParent(m_verList[i].transform);
						}
					
						// Extra downward shift of the whole column, chosen by level and count: at
						// level 0 a count of 3 gives 1; at other levels 3 gives 0.5 and 4 gives
						// 1.8; every other case gives 0.
						float temp = 0;
					
						if(m_currentLevel != 0)
						{
							if (m_verNum[m_currentTest] == 3)
							{
								temp = 0.5f;
							}
							else if (m_verNum[m_currentTest] == 4)
							{
								temp = 1.8f;
							}
						}
						else
						{
							if (m_verNum[m_currentTest] == 3)
							{
								temp = 1f;
							}
						}
					
					
						// Object i moves to y - temp + (h+0.25)(n-1-2i)/2, where h is the object
						// height; both branches use the same formula. With n=2, h=1 and temp 0,
						// object 0 ends at y+0.625 and object 1 at y-0.625, so object 0 is on top.
						if (m_verNum[m_currentTest] % 2 == 0)
						{
							for (int i = 0; i < m_verNum[m_currentTest] ; i++)
							{
								iTween.MoveTo(m_verList[i],iTween.Hash("y",m_verList[i].transform.position.y - temp + (m_verList[i].transform.Find(m_verObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.y
							                                                                 + 0.25f) * (m_verNum[m_currentTest] -1 - i * 2)/2.0f,
																	      "time",0.35f,
																	      "EaseType","linear"));
							}
						}
						else
						{
							for (int i = 0; i < m_verNum[m_currentTest] ; i++)
							{
								iTween.MoveTo(m_verList[i],iTween.Hash("y",m_verList[i].transform.position.y - temp + (m_verList[i].transform.Find(m_verObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.y
							                                                                 + 0.25f) * (m_verNum[m_currentTest] -1 - i * 2) /2f,
																				  	 "time",0.35f,
																				     "EaseType","linear"));
							}
						}
					
						yield return new WaitForSeconds(0.4f);
					
						m_isDrawLine = false;
					
						for(int i = 0 ; i < m_lineStartPos.Count ; i++)
						{
							Destroy(m_lineStartPos[i]);
						}
					
						m_lineStartPos.Clear();
						m_lineEndPos.Clear();
					
						for (int i = 0; i < m_verNum[m_currentTest] ; i++)
						{
							m_verList[i].transform.Find(m_verObjNum[m_currentTest].ToString()).GetComponent<SpriteRenderer>().enabled = false;
							m_verList[i].transform.Find(m_verObjNum[m_currentTest].ToString()).Find("Empty").gameObject.SetActive(true);
						}
					}
					else
					{
						for (int i = 0 ; i < 4 ; i++ )
						{
							m_grid.transform.Find("Vertical").Find("0").Find("Animation").Find(i.ToString()).gameObject.SetActive(true);
							yield return new WaitForSeconds(0.3f);
						}
						
						m_grid.transform.Find("Vertical").Find("0").Find("Animation").gameObject.SetActive(false);
						m_verList[0].SetActive(false);
					}
				
				
					yield return new WaitForSeconds(0.5f);
				
					// Too many vertical answers. Matched entries wait 1.2 left of their objects;
					// extra entry i goes i spacings below the top object, continuing the column
					// downward. Then the matched entries slide right onto their objects.
					if(m_leftList.Count > m_verNum[m_currentTest])
					{
						if(m_verNum[m_currentTest] != 0)
						{
							for (int i = 0 ; i < m_leftList.Count ; i++)
							{
								if(i < m_verList.Count)
								{
									iTween.MoveTo(m_leftList[i],iTween.Hash("x",m_verList[i].transform.position.x - 1.2f,"y",m_verList[i].transform.position.y,"time",0.5f,"EaseType","linear"));
								}
								else
								{
									iTween.MoveTo(m_leftList[i],iTween.Hash("x",m_verList[0].transform.position.x - 1.2f,"y",m_verList[0].transform.position.y - i * (m_verList[0].transform.Find(m_verObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.y + 0.25f),"time",0.5f,"EaseType","linear"));
								}
							}
						
							yield return new WaitForSeconds(0.55f);
						
							for(int i = 0 ; i < m_verList.Count ; i++)
							{
								iTween.MoveTo(m_leftList[i],iTween.Hash("x",m_verList[i].transform.position.x,"time",0.5f,"EaseType","linear"));
							}
						}
						else
						{
							// With a zero target, all entries form a column at the objects' x,
							// running down from the mark's height.
							for (int i = 0 ; i < m_leftList.Count ; i++)
							{
								iTween.MoveTo(m_leftList[i],iTween.Hash("x",- 1.5f - m_grid.transform.Find("Horizontal").GetComponent<Renderer>().bounds.size.x * 0.5f , 
							                                            "y",m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).position.y - i * (m_verList[0].transform.Find(m_verObjNum[m_currentTest].ToString()).GetComponent<Renderer>().bounds.size.y + 0.25f),
							                                            "time",0.5f,
							                                            "EaseType","linear"));
							}
						}
					
						yield return new WaitForSeconds(0.5f);
					
						for (int y = 0 ; y < 4 ;y++)
						{
							for (int i = m_verNum[m_currentTest]; i < m_leftList.Count ; i++)
							{
								if(y % 2 == 0)
								{
									m_leftList[i].transform.Find("Red").gameObject.SetActive(true);
								}
								else
								{
									m_leftList[i].transform.Find("Red").gameObject.SetActive(false);
								}
							}
						
							yield return new WaitForSeconds(0.3f);
						}
					
						for (int i = m_verNum[m_currentTest] ; i < m_leftList.Count ; i++)
						{
							iTween.MoveTo(m_leftList[i],iTween.Hash("y", -5.5f + m_leftList[i].GetComponent<Renderer>().bounds.size.y * 0.5f,"time",0.5f,"EaseType","linear"));
						}
					
						yield return new WaitForSeconds(0.55f);
					
						m_currentTestIsCorrect = false;
					
						// The beacon marks the first extra entry's x.
						p_beaconMiddle.transform.position = new Vector3(m_leftList[m_verNum[m_currentTest]].transform.position.x,0,0);
					
						Finish();
					}
					else if(m_leftList.Count < m_verNum[m_currentTest])
					{
						// Too few vertical answers. Entries match the objects from the top; the
						// remaining objects, indices leftList.Count onward, flash, drop, and set
						// the beacon at the first unmatched object.
						for (int i = 0 ; i < m_leftList.Count ; i++)
						{
							iTween.MoveTo(m_leftList[i],iTween.Hash("x",m_verList[i].transform.position.x - 1.2f,"y",m_verList[i].transform.position.y,"time",0.5f,"EaseType","linear"));
						}
					
						if(m_leftList.Count != 0)
						{
							yield return new WaitForSeconds(0.55f);
						}
					
						for (int i = 0 ; i < m_leftList.Count ; i++)
						{
							iTween.MoveTo(m_leftList[i],iTween.Hash("x",m_verList[i].transform.position.x,"time",0.5f,"EaseType","linear"));
						}

						if(m_leftList.Count != 0)
						{
							yield return new WaitForSeconds(0.5f);
						}
						
						for (int y = 0 ; y < 4 ;y++)
						{
							for (int i = m_leftList.Count ; i < m_verList.Count ; i++)
							{
								if(y % 2 == 0)
								{
									m_verList[i].transform.Find(m_verObjNum[m_currentTest].ToString()).Find("Red").gameObject.SetActive(true);
								}
								else
								{
									m_verList[i].transform.Find(m_verObjNum[m_currentTest].ToString()).Find("Red").gameObject.SetActive(false);
								}
							}

							yield return new WaitForSeconds(0.3f);
						}

						for (int i = m_leftList.Count ; i < m_verList.Count ; i++)
						{
							m_verList[i].transform.Find(m_verObjNum[m_currentTest].ToString()).Find("Empty").GetComponent<SpriteRenderer>().sortingOrder = 5;
							iTween.MoveTo(m_verList[i],iTween.Hash("y", -5.5f + m_verList[i].transform.Find(m_verObjNum[m_currentTest].ToString()).Find("Red").GetComponent<Renderer>().bounds.size.y * 0.5f,"time",0.5f,"EaseType","linear"));
						}
						
						yield return new WaitForSeconds(0.55f);
						
						m_currentTestIsCorrect = false;
						
						p_beaconMiddle.transform.position = new Vector3(m_verList[m_leftList.Count].transform.position.x,0,0);
						
						Finish();
					}
					else
					{
						// Both axes matched; this is the only branch that reports a correct
						// result.
						if(m_verNum[m_currentTest] != 0)
						{
							for (int i = 0 ; i < m_leftList.Count ; i++)
							{
								iTween.MoveTo(m_leftList[i],iTween.Hash("x",m_verList[i].transform.position.x - 1.2f,"y",m_verList[i].transform.position.y,"time",0.5f,"EaseType","linear"));
							}
						
							yield return new WaitForSeconds(0.55f);
						
							for(int i = 0 ; i < m_leftList.Count ; i++)
							{
								iTween.MoveTo(m_leftList[i],iTween.Hash("x",m_verList[i].transform.position.x,"time",0.5f,"EaseType","linear"));
							}
						
							yield return new WaitForSeconds(0.55f);
						
							for (int i = 0 ; i < m_verList.Count ; i++)
							{
								m_verList[i].SetActive(false);
							}
						
							for (int i = 0 ; i < m_leftList.Count ; i++)
							{
								m_leftList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
							}
						}
					
						m_grid.transform.Find("Vertical").Find(m_verNum[m_currentTest].ToString()).Find("Num").GetComponent<TextMesh>().color = new Vector4(0,0,0,0.5f);
					
						yield return new WaitForSeconds(0.3f);
					
						// Moves the player from its start at x -9 to x 9.
						p_player.transform.position = new Vector3(9f,-4.1f,0f);
					
						m_currentTestIsCorrect = true;
						
						Finish();
					}
				}
			}
			
			/// <summary>
			/// Every call discards the previous lines and draws one straight line per start point
			/// toward its paired end, so lines follow the tweening start points frame by frame.
			/// </summary>
			private void drawBundleLines( List<GameObject>tempStart,List<GameObject> tempEnd)
			{
				VectorLine.Destroy(ListLines);
				ListLines.Clear();

				float m = 0;
				float n = 0;
				
				for (int i = 0; i < tempStart.Count ; i++)
				{
					linePoints[0] = new Vector2(tempStart[i].transform.position.x + m,tempStart[i].transform.position.y + n);
					
					// The direction comes from the colour cue set in BuildObject: while the
					// horizontal number is blue, lines end 0.6 below the mark; otherwise they end
					// 0.6 left of it.
					if(m_grid.transform.Find("Horizontal").Find(m_horNum[m_currentTest].ToString()).Find("Num").GetComponent<TextMesh>().color == Color.blue )
					{
						linePoints[1] = new Vector2(tempEnd[i].transform.position.x,tempEnd[i].transform.position.y - 0.6f);
					}
					else
					{
						linePoints[1] = new Vector2(tempEnd[i].transform.position.x - 0.6f,tempEnd[i].transform.position.y);
					}

					line = new VectorLine("Line", linePoints, null, 0.05f);
					
					line.SetColor(Color.blue);
					line.Draw();
					ListLines.Add(line);
				}
				
				// The Vectrosity canvas is switched to world space with sorting order 15 so that
				// lines draw above the scene. Once the order is 15, later calls skip this.
				if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
				{
					GameObject temp = GameObject.Find("VectorCanvas");
					temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
					temp.GetComponent<Canvas>().sortingOrder = 15;
				}
			}
		#endregion
}
