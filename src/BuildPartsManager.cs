/*
 * Runs a drag-and-drop section in which the player rebuilds a rabbit figure by dragging its
 * missing parts from carriers onto matching outlined slots. Start loads the prefabs from the asset
 * bundle, picks which of the figure's eight parts each test removes, and builds the scene.
 * MouseActions starts a drag when an "RR" clone is pressed, and Update keeps it under the pointer.
 * On release, ComparePosition snaps the piece to a slot, and one of the JudgePositon coroutines
 * reveals the part, sends its carrier away, and then either brings in the next carrier or ends the
 * test through PassY or PassN and Finish. The shared fields m_click, m_isPass and
 * m_duringAnimation carry the progress and the input lock between these steps, and NewTest tears
 * everything down and rebuilds it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BuildPartsManager : SectionManager
{
	/// <summary>
	/// Scene instances created by BuildSectionUI from the matching prefab fields below; NewTest
	/// destroys them and BuildSectionUI creates them again.
	/// </summary>
	private GameObject m_back;
	private GameObject m_plane;
	private GameObject m_rabbit;
	/// <summary>
	/// When m_rbcolor is true (p_isMale), these replace m_rabbit and m_whiterabbit: each method
	/// that touches the figure copies them into those two fields first.
	/// </summary>
	private GameObject m_rabbit1;
	private GameObject m_drawing;
	private GameObject m_whiterabbit;
	private GameObject m_whiterabbit1;
	private GameObject m_back1;
	private GameObject m_finger;
	private GameObject m_yuan;
	private GameObject m_shader;
	private GameObject m_down;
	private GameObject m_drag;
	/// <summary>
	/// MouseActions ignores all input while this is true; NewTest sets it back to false.
	/// </summary>
	private bool m_isUp = false;
	/// <summary>
	/// The piece currently being dragged. It is set on "down" and cleared after a successful
	/// placement.
	/// </summary>
	private GameObject m_obj;
	private GameObject m_obj2;
	/// <summary>
	/// Count of pieces snapped into a slot in the current test. It is used as an offset into
	/// m_listRabbitBodyNumber (m_currentTest*2+m_click) and as the index of the next carrier in
	/// m_listplane.
	/// </summary>
	private int m_click = 0; 
	/// <summary>
	/// While true, Update moves m_obj to the pointer. m_enter1 makes a release count only after a
	/// "down" on a piece.
	/// </summary>
	private bool m_enter = false;
	private bool m_enter1 = false;
	/// <summary>
	/// Set by ComparePosition when a drop lands inside a slot's box; the judge coroutines clear it
	/// before checking.
	/// </summary>
	private bool m_isPass = false;
	private bool m_rbcolor = false;
	
	/// <summary>
	/// Child indices 0..7 of the rabbit object. Level 0 holds twelve entries, one pair per test;
	/// level 1 holds 0..7 once, in order.
	/// </summary>
	private List<int> m_listRabbitBodyNumber = new List<int>();
	private List<GameObject> m_listRabbitBody = new List<GameObject>();
	private List<GameObject> m_listWRabbitBody = new List<GameObject>();
	/// <summary>
	/// One carrier per piece to place; each holds a single piece clone, positioned on its child 0.
	/// </summary>
	private List<GameObject> m_listplane = new List<GameObject>();
	private List<Vector2> m_listRabbitVec2 = new List<Vector2>();
	private int m_rabbitPartIndex0 = 100;
	private int m_rabbitPartIndex1 = 100;
	/// <summary>
	/// Home position a piece returns to after a missed drop or an out-of-bounds drag; NewTest
	/// restores it.
	/// </summary>
	private Vector2 m_vec = new Vector2(3.852f,0.188f);
	
	
	private int m_maxTest = 6;  //how many tests we have to go through this section
	
	/// <summary>
	/// In level 0, test n uses list entries 2n and 2n+1, so test 3 uses entries 6 and 7.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect = false;
	/// <summary>
	/// While true, MouseActions returns at once, so neither clicks nor the base handler run during
	/// slides and judging.
	/// </summary>
	private bool m_duringAnimation = false;
	private int m_currentLevel;
	
	private GameObject m_backPrefabs;
	private GameObject m_planePrefabs;
	private GameObject m_rabbitPrefabs;
	private GameObject m_rabbit1Prefabs;
	private GameObject m_drawingPrefabs;
	private GameObject m_whiterabbitPrefabs;
	private GameObject m_whiterabbit1Prefabs;
	private GameObject m_back1Prefabs;
	private GameObject m_fingerPrefabs;
	private GameObject m_yuanPrefabs;
	private GameObject m_shaderPrefabs;
	private GameObject m_downPrefabs;
	private GameObject m_dragPrefabs;
	
	/// <summary>
	/// The order matters: prefab fields must be loaded before BuildSectionUI instantiates them, and
	/// m_listRabbitBodyNumber must be filled before ConcealRabbit and UploadRabbit index it.
	/// </summary>
	void Start()
	{
		BuildCommonUI();  //build the UI that is common for all sections (player, beacons, status bar and redo button)
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;  //the current test
		BuildSectionUI();
		
	}
	#region Update
	void Update()
	{
		if(!p_blocked)
		{
			// Drag follow: the pointer is converted to world space at depth 10 from the camera.
			if(m_enter)
			{
				if(m_obj == null)
				{
					return;
				}
				Vector3 mousPosTemp = Camera.main.WorldToScreenPoint(m_obj.transform.position);
				
				Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
				Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
				
				m_obj.transform.position = objPos;
				
				// Outside x in (-7, 7) or y in (-4.8, 4), the piece jumps to m_vec. While the drag
				// lasts, it follows the pointer again on the next frame.
				if(m_obj.transform.position.x>7)
				{
					m_obj.transform.position = m_vec;
				}
				if(m_obj.transform.position.x<-7)
				{
					m_obj.transform.position = m_vec;
				}
				if(m_obj.transform.position.y>4)
				{
					m_obj.transform.position = m_vec;
				}
				if(m_obj.transform.position.y<-4.8f)
				{
					m_obj.transform.position = m_vec;
				}
			}
		
			// While the prompt level is active, the two children of m_yuan spin in opposite
			// directions at 25 degrees per second.
			if(ResourceManager.Instance.p_promptLevel)
			{
              
				m_yuan.transform.GetChild(0).transform.Rotate(0f,0f,25f*Time.deltaTime,Space.Self);
				m_yuan.transform.GetChild(1).transform.Rotate(0f,0f,-25f*Time.deltaTime,Space.Self);
			}
		}
	}

	#endregion

	#region ComparePosition
	/// <summary>
	/// Tests whether m_obj lies within ±0.25 in x and ±0.2 in y of a slot centre; for example, a
	/// piece at (1.1, 0.5) and a slot at (1.0, 0.4) differ by 0.1 and 0.1, so the piece snaps. On a
	/// hit, it moves the piece onto the slot, sets m_isPass and increments m_click. On a miss, it
	/// sends the piece home, re-enables its collider and unlocks input.
	/// </summary>
	void ComparePosition()
	{
		if(m_rbcolor)
		{
			m_rabbit = m_rabbit1;
			m_whiterabbit = m_whiterabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
			m_whiterabbit = m_whiterabbit;
		}

		// In the first prompt-level test, only the slot of the piece expected next is accepted.
		if(ResourceManager.Instance.p_promptLevel&&m_currentTest==0)
		{
			if(m_obj.transform.position.x<m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click]).transform.position.x+0.25f)
			{
				
				if(m_obj.transform.position.x>m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click]).transform.position.x-0.25f)
				{
					
					if(m_obj.transform.position.y<m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click]).transform.position.y+0.2f)
					{
						
						if(m_obj.transform.position.y>m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click]).transform.position.y-0.2f)
						{
							m_isPass = true;
							m_obj.transform.position = m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click]).transform.position;
							m_click++;
						}
					}		
				}		
			}
		}
		else
		{
			// Otherwise, any part of the figure is accepted, and the judge coroutines then check
			// whether it was the right one.
			for(int i = 0;i<m_rabbit.transform.childCount;i++)
			{
				if(m_obj.transform.position.x<m_rabbit.transform.GetChild(i).transform.position.x+0.25f)
				{
					
					if(m_obj.transform.position.x>m_rabbit.transform.GetChild(i).transform.position.x-0.25f)
					{
						
						if(m_obj.transform.position.y<m_rabbit.transform.GetChild(i).transform.position.y+0.2f)
						{
							
							if(m_obj.transform.position.y>m_rabbit.transform.GetChild(i).transform.position.y-0.2f)
							{
								// m_isPass is false on entry, so m_click rises only once even if
								// several overlapping slots match; the piece ends on the last
								// matching child.
								if(!m_isPass)
								{
									m_click++;
								}
								m_isPass = true;
								m_obj.transform.position = m_rabbit.transform.GetChild(i).transform.position;
							}
						}		
					}		
				}
			}
		}
		if(!m_isPass)
		{
			m_duringAnimation = false;
			m_obj.transform.position = m_vec;
			m_obj.GetComponent<BoxCollider2D>().enabled = true;
			// In the prompt level, a missed drop restarts the hand hint for the piece still to be
			// placed.
			if(ResourceManager.Instance.p_promptLevel)
			{
				m_obj.GetComponent<SpriteRenderer>().sortingOrder = 13;
				StartCoroutine(Move3());
			}
		}
	}
	#endregion
	
	#region LoadAssetBundle
	/// <summary>
	/// Each cast expects the named asset to be a GameObject prefab. LoadAsset returns null for a
	/// name not in the bundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_backPrefabs = (GameObject)p_assetBundle.LoadAsset("BG_section1_bj");
		m_planePrefabs = (GameObject)p_assetBundle.LoadAsset("plane");
		m_rabbitPrefabs = (GameObject)p_assetBundle.LoadAsset("rabbit");
		m_rabbit1Prefabs = (GameObject)p_assetBundle.LoadAsset("rabbit1");
		m_whiterabbitPrefabs = (GameObject)p_assetBundle.LoadAsset("whiterabbit");
		m_whiterabbit1Prefabs = (GameObject)p_assetBundle.LoadAsset("whiterabbit1");
		m_drawingPrefabs = (GameObject)p_assetBundle.LoadAsset("drawing");
		m_back1Prefabs = (GameObject)p_assetBundle.LoadAsset("section_bj1");
		m_fingerPrefabs = (GameObject)p_assetBundle.LoadAsset("section1_finger");
		m_yuanPrefabs = (GameObject)p_assetBundle.LoadAsset("section1_yuan");
		m_shaderPrefabs = (GameObject)p_assetBundle.LoadAsset("section1_shader");
		m_downPrefabs = (GameObject)p_assetBundle.LoadAsset("section_down");
		m_dragPrefabs = (GameObject)p_assetBundle.LoadAsset("section_drag");
	}
	#endregion
	
	#region InitGameVariables
	/// <summary>
	/// In level 0, each of the six tests gets two distinct part indices drawn from 0..7, because
	/// the int Range excludes 8. For example, a draw of 3,3 is repeated, and a draw of 3,5 is
	/// appended. In level 1, the list is simply 0..7.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		p_player.transform.position = new Vector2(-9,  -3.8f);
		for (int i = 0; i < m_maxTest; i++)		
		{
			if(m_currentLevel==0)
			{
				do
				{
					m_rabbitPartIndex0 = UnityEngine.Random.Range(0,8);
					m_rabbitPartIndex1 = UnityEngine.Random.Range(0,8);
				}while(m_rabbitPartIndex0 == m_rabbitPartIndex1);
				m_listRabbitBodyNumber.Add(m_rabbitPartIndex0);
				m_listRabbitBodyNumber.Add(m_rabbitPartIndex1);
			}
		}
		if(m_currentLevel == 1)
		{
			for(int i = 0;i<8;i++)
			{
				m_listRabbitBodyNumber.Add(i);
			}
		}
	}
	#endregion
	
	#region ConcealRabbit
	/// <summary>
	/// Sets up the figure for the current test. In level 0, every outline part is hidden first;
	/// then the colored sprite of each chosen part is hidden and its outline is shown, leaving two
	/// marked gaps. In level 1, all colored parts are hidden.
	/// </summary>
	void ConcealRabbit()
	{
		if(m_rbcolor)
		{
			m_rabbit = m_rabbit1;
			m_whiterabbit = m_whiterabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
			m_whiterabbit = m_whiterabbit;
		}
		if(m_currentLevel == 0)
		{	
			for(int i = 0;i<m_whiterabbit.transform.childCount;i++)
			{
				m_whiterabbit.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
			}
			m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2]).GetComponent<SpriteRenderer>().enabled = false;
			m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+1]).GetComponent<SpriteRenderer>().enabled = false;
			m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2]).GetComponent<SpriteRenderer>().enabled = true;
			m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+1]).GetComponent<SpriteRenderer>().enabled = true;
			// Raises the chosen pair to sorting orders 13 and 12 so the hinted slots draw above
			// other sprites.
			if(ResourceManager.Instance.p_promptLevel)
			{
				m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2]).GetComponent<SpriteRenderer>().sortingOrder = 13;
				m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+1]).GetComponent<SpriteRenderer>().sortingOrder = 13;
				m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2]).GetComponent<SpriteRenderer>().sortingOrder = 12;
				m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+1]).GetComponent<SpriteRenderer>().sortingOrder = 12;
			}
		}
		else
		{
			for(int i = 0;i<m_rabbit.transform.childCount;i++)
			{
				m_rabbit.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
	}
	#endregion
	
	#region UploadRabbit
	/// <summary>
	/// Creates one carrier per piece at (11, 2), to the right of the slide target that MovePlane
	/// uses. It clones each required part into its carrier. ConcealRabbit runs first and disables
	/// the source renderers, which is why the clone's renderer is enabled here.
	/// </summary>
	void UploadRabbit()
	{
		if(m_rbcolor)
		{
			m_rabbit = m_rabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
		}
		int count = 0;
		if(m_currentLevel == 0)
		{
			count = 2;
		}
		else
		{
			count = 8;
		}
		for(int i=0;i<count;i++)
		{
			GameObject obj = Instantiate(m_plane);	
			obj.transform.position = new Vector2(11,2);
			m_listplane.Add(obj);
		}
		if(m_currentLevel==0)
		{
			for(int i=0;i<2;i++)
			{
				
				GameObject obj =  Instantiate(m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+i]).gameObject);
				// The "RR" prefix is what MouseActions checks to treat an object as a draggable
				// piece.
				obj.name = "RR"+obj.name.Substring(0,1);
				obj.GetComponent<BoxCollider2D>().enabled = true;
				obj.GetComponent<SpriteRenderer>().enabled = true;
				obj.transform.parent = m_listplane[i].transform;
				m_listRabbitBody.Add(obj);
				obj.transform.position = m_listplane[i].transform.GetChild(0).transform.position;
				if(ResourceManager.Instance.p_promptLevel)
				{
					obj.GetComponent<SpriteRenderer>().sortingOrder = 13;
				}
			}
		}
		else
		{
			for(int i=0;i<8;i++)
			{
				GameObject obj =  Instantiate(m_rabbit.transform.GetChild(i).gameObject);
				obj.name = "RR"+obj.name.Substring(0,1);
				obj.GetComponent<BoxCollider2D>().enabled = true;
				obj.GetComponent<SpriteRenderer>().enabled = true;
				obj.transform.parent = m_listplane[i].transform;
				m_listRabbitBody.Add(obj);
				obj.transform.position = m_listplane[i].transform.GetChild(0).transform.position;
			}
		}
	}
	#endregion
	#region MovePlane
	/// <summary>
	/// Locks input, waits 0.1 s, slides the carrier linearly to x 4.8 over 1 s, and unlocks input
	/// after 1.05 s more. In the prompt level, after the first placement, it restarts the hand hint
	/// for the second piece.
	/// </summary>
	IEnumerator MovePlane(GameObject obj)
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(obj,iTween.Hash("x",4.8f,"time",1f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1.05f);
		m_duringAnimation = false;
		if(ResourceManager.Instance.p_promptLevel&&m_click == 1)
		{
			StartCoroutine(Move3());
		}
	}
	#endregion
	#region BuildSectionUI
	/// <summary>
	/// Picks the rabbit pair by p_isMale and parks the helper objects at (100, 100), outside the
	/// view. It copies the prefab's sprite onto the scene object named "Background" and places the
	/// figure relative to m_drawing.
	/// </summary>
	protected override void BuildSectionUI()
	{
		if(ResourceManager.Instance.p_isMale)
		{
			m_rbcolor = true;
		}
		else
		{
			m_rbcolor = false;
		}
		m_duringAnimation = true;
		p_player.transform.position = new Vector2(-20, -20);
		p_beaconLeft.transform.position = new Vector2(-15, 0);
		m_back = Instantiate(m_backPrefabs,new Vector2(100,100), Quaternion.Euler(0,0,0));
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_back.GetComponent<SpriteRenderer>().sprite;
		m_back1 = Instantiate(m_back1Prefabs,new Vector2(4.06f,5.615f), Quaternion.Euler(0,0,0));
		m_plane = Instantiate(m_planePrefabs,new Vector2(100,100), Quaternion.Euler(0,0,0));
		m_drawing = Instantiate(m_drawingPrefabs,new Vector2(-4.75f,-1.5f), Quaternion.Euler(0,0,0));
		
		m_finger = Instantiate(m_fingerPrefabs,new Vector2(100,100), Quaternion.Euler(0,0,0));
		m_yuan = Instantiate(m_yuanPrefabs,new Vector2(100,100), Quaternion.Euler(0,0,0));
		m_shader = Instantiate(m_shaderPrefabs,new Vector2(100,100), Quaternion.Euler(0,0,0));
		m_down = Instantiate(m_downPrefabs,new Vector2(100,100), Quaternion.Euler(0,0,0));
		m_drag = Instantiate(m_dragPrefabs,new Vector2(100,100), Quaternion.Euler(0,0,0));
		if(m_rbcolor)
		{
			m_rabbit1 = Instantiate(m_rabbit1Prefabs,new Vector2(m_drawing.transform.position.x-0.25f,m_drawing.transform.position.y + 0.66f), Quaternion.Euler(0,0,0));
			m_whiterabbit1 = Instantiate(m_whiterabbit1Prefabs,new Vector2(m_drawing.transform.position.x+0.08f,m_drawing.transform.position.y +0.15f+0.16f), Quaternion.Euler(0,0,0));
		}
		else
		{
			m_rabbit = Instantiate(m_rabbitPrefabs,new Vector2(m_drawing.transform.position.x-0.25f, m_drawing.transform.position.y+0.66f), Quaternion.Euler(0,0,0));
			m_whiterabbit = Instantiate(m_whiterabbitPrefabs,new Vector2(m_drawing.transform.position.x + 0.08f, m_drawing.transform.position.y+0.15f), Quaternion.Euler(0,0,0));
		}
		// The hint runs only in level 0 test 0. Every later test, and all of level 1, start with
		// the prompt off.
		if(m_currentTest>0||(m_currentTest==0&&m_currentLevel == 1))
		{
			ResourceManager.Instance.p_promptLevel = false;
		}
		if(ResourceManager.Instance.p_promptLevel)
		{
			ConcealRabbit();
			UploadRabbit();
			StartCoroutine(HintAam());
		}
		else
		{
			ConcealRabbit();
			UploadRabbit();
			StartCoroutine(MovePlane(m_listplane[0].gameObject));
		}
		
	}
	#endregion
	/// <summary>
	/// Slides in the first carrier, then after it arrives, puts m_shader at the origin with zero
	/// scale. It also marks the first target slot with m_yuan and starts the looping hand hint.
	/// </summary>
	IEnumerator HintAam()
	{
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(MovePlane(m_listplane[0].gameObject));
		yield return new WaitForSeconds(1.05f);
		m_shader.transform.position = new Vector2(0,0);
		m_shader.transform.localScale = new Vector2(0,0);
		
		m_yuan.transform.position = m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2]).transform.position;
		StartCoroutine(Move1());
	}

	
	
	/// <summary>
	/// Grows m_down from zero to full scale at the carrier's child 1 over 0.5 s, then unlocks
	/// input. Each loop tilts m_down, flies m_drag to the first target slot in 0.8 s, and shows
	/// m_down again, for a cycle of about 1.75 s.
	/// </summary>
	IEnumerator Move1()
	{
		yield return new WaitForSeconds(0.1f);
		m_down.transform.position = m_listplane[m_click].transform.GetChild(1).transform.position;
		m_down.transform.rotation = Quaternion.Euler(0,0,0);
		m_down.transform.localScale = new Vector2(0,0);
		iTween.ScaleTo(m_down,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		m_duringAnimation = false;
		int count = 0;
		while(count<1000)
		{
			m_down.transform.Rotate(20f,0,0);
			yield return new WaitForSeconds(0.2f);
			m_drag.transform.position = m_down.transform.position;
			m_down.transform.position = new Vector2(100,100);
			iTween.MoveTo(m_drag,iTween.Hash("x",m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2]).transform.position.x,"y",m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2]).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.linear));
			m_down.transform.Rotate(-20f,0,0);
			yield return new WaitForSeconds(0.85f);
			m_drag.transform.position = new Vector2(100,100);
			m_down.transform.position =m_listplane[m_click].transform.GetChild(1).transform.position;
			yield return new WaitForSeconds(0.7f);
			// The counter goes back to 0 at 999 and then rises to 1, so it never reaches 1000. The
			// loop ends only through StopAllCoroutines, which runs on drag start or in NewTest.
			if(count==999)
			{
				count = 0;
			}
			count++;
		}
	}
	/// <summary>
	/// Same looping hint as Move1 without the grow-in. It starts at carrier m_click and targets
	/// slot m_currentTest*2+m_click, the next piece still to be placed.
	/// </summary>
	IEnumerator Move3()
	{
		m_down.transform.position = m_listplane[m_click].transform.GetChild(1).transform.position;
		m_down.transform.rotation = Quaternion.Euler(0,0,0);
		m_down.transform.localScale = new Vector2(1,1);
		int count = 0;
		while(count<1000)
		{
			m_down.transform.Rotate(20f,0,0);
			yield return new WaitForSeconds(0.2f);
			m_drag.transform.position = m_down.transform.position;
			m_down.transform.position = new Vector2(100,100);
			iTween.MoveTo(m_drag,iTween.Hash("x",m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2 + m_click]).transform.position.x,"y",m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2 + m_click]).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.linear));
			m_drag.GetComponent<iTween>().name = "teen";
			m_down.transform.Rotate(-20f,0,0);
			yield return new WaitForSeconds(0.85f);
			m_drag.transform.position = new Vector2(100,100);
			m_down.transform.position = m_listplane[m_click].transform.GetChild(1).transform.position;
			yield return new WaitForSeconds(0.7f);
			if(count==999)
			{
				count = 0;
			}
			count++;
		}
	}
	
	#region RedoCurrentTest
	/// <summary>
	/// Rebuilds the current test without advancing m_currentTest.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	#endregion
	
	#region iOSMouseActions
	/// <summary>
	/// Tablet path for piece dragging. Sender names need at least two characters, since
	/// Substring(0,2) throws on shorter ones.
	/// </summary>
	void iOSMouseActions(GameObject sender,string eventString)
	{

			if(sender == p_iOSConfirmButton)
			{
				return;
			}
			string mousePosTemp = sender.name.Substring(0,2);
			if(mousePosTemp == "RR")
			{
				// Press on a piece: it starts following the pointer at sorting order 9, or 13 in
				// the prompt level. There the hint is stopped and hidden; StopAllCoroutines also
				// halts any other coroutine of this section.
				if(eventString == "down")
				{
					m_obj = sender;
					m_enter = true;
					m_enter1 = true;
					m_obj.GetComponent<SpriteRenderer>().sortingOrder = 9;
				if(ResourceManager.Instance.p_promptLevel)
				{
					m_obj.GetComponent<SpriteRenderer>().sortingOrder = 13;
					StopAllCoroutines();
					if(m_down.GetComponent<iTween>()!=null)
					{
						iTween.Stop(m_down);					
					}
					if(m_drag.GetComponent<iTween>()!=null)
					{
							iTween.Stop(m_drag);
					}
					m_down.transform.position = new Vector2(100,100);
					m_drag.transform.position = new Vector2(100,100);
				}
				}
				// Release: the collider is turned off so the piece can't be grabbed while it is
				// judged. A miss is already handled inside ComparePosition, so only hits go on to
				// a judge coroutine.
				if(eventString == "up")
				{

					if(m_enter1)
					{
						m_duringAnimation = true;
						m_enter = false;
						m_obj.GetComponent<BoxCollider2D>().enabled = false;
						ComparePosition();
						if(m_isPass)
						{
							if(m_currentLevel == 0)
							{
								if(ResourceManager.Instance.p_promptLevel)
								{
									StartCoroutine(JudgePositon3(m_obj));
								}
								else
								{
									StartCoroutine(JudgePositon(m_obj));
								}
							}
							else
							{
								StartCoroutine(JudgePositon2(m_obj));
							}
						}
					}
					
				}
		}
	}
	#endregion
	#region MouseActions
	/// <summary>
	/// Input is checked in order: during animation, nothing runs, not even base.MouseActions;
	/// p_blocked and m_isUp are checked only after the base handler.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)
		{
			return;
		}
		
		base.MouseActions(sender, eventString);

		if(p_blocked)
		{
			return;
		}
		if(m_isUp)
		{
			return;
		}
		if(sender == p_redo)
		{
			if(eventString == "down")
			{
				RedoCurrentTest();
				ChangeiOSConfirmButton(false);
			}
		}
		// Children of the status bar are handled by the base handler only.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{
			string mousePosTemp = sender.name.Substring(0,2);
			if(mousePosTemp == "RR")
			{
				if(eventString == "down")
				{
					m_obj = sender;
					m_enter = true;
					m_enter1 = true;
					m_obj.GetComponent<SpriteRenderer>().sortingOrder = 9;
					if(ResourceManager.Instance.p_promptLevel)
					{
						m_obj.GetComponent<SpriteRenderer>().sortingOrder = 13;
						StopAllCoroutines();
						if(m_down.GetComponent<iTween>()!=null)
						{
							iTween.Stop(m_down);					
						}
						if(m_drag.GetComponent<iTween>()!=null)
						{
							iTween.Stop(m_drag);
						}
						m_down.transform.position = new Vector2(100,100);
						m_drag.transform.position = new Vector2(100,100);
					}
				}
				if(eventString == "up")
				{
					
					if(m_enter1)
					{
						m_duringAnimation = true;
						m_enter = false;
						m_enter1 = false;
						m_obj.GetComponent<BoxCollider2D>().enabled = false;
						ComparePosition();
						if(m_isPass)
						{
							if(m_currentLevel == 0)
							{
								if(ResourceManager.Instance.p_promptLevel)
								{
									StartCoroutine(JudgePositon3(m_obj));
								}
								else
								{
									StartCoroutine(JudgePositon(m_obj));
								}

							}
							else
							{
								StartCoroutine(JudgePositon2(m_obj));
							}
						}
					}
				}
			}
		}
	}
	#endregion
	#region JudgePositon
	/// <summary>
	/// Judges level 0 outside the prompt. After ComparePosition's increment, the piece's expected
	/// slot is entry m_currentTest*2+m_click-1; for example, in test 2 the first piece checks entry
	/// 4. Positions are compared as one-decimal strings, so after snapping they match only when the
	/// piece sits on its own slot.
	/// </summary>
	IEnumerator JudgePositon(GameObject gameobj)
	{
		m_isPass = false;
		if(m_rbcolor)
		{
			m_rabbit = m_rabbit1;
			m_whiterabbit = m_whiterabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
			m_whiterabbit = m_whiterabbit;
		}
		if(gameobj.transform.position.x.ToString("f1")==m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).transform.position.x.ToString("f1"))
		{
			if(gameobj.transform.position.y.ToString("f1")==m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).transform.position.y.ToString("f1"))
			{
				
				gameobj.transform.position = new Vector2(100,100);

				m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).GetComponent<SpriteRenderer>().enabled = true;
				m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).GetComponent<SpriteRenderer>().enabled = false;
				m_obj = null;
				iTween.MoveTo(m_listplane[m_click-1].gameObject,iTween.Hash("y",10,"time",1f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds(1.05f);
       
				// After the first piece, the next carrier slides in. After the second, the figure
				// drops to y -2.7 and the test passes.
				if(m_click == 1)
				{
					StartCoroutine(MovePlane(m_listplane[m_click]));
				}
				else
				{
					m_duringAnimation = true;
					m_whiterabbit.transform.position = new Vector2(100,100);
					iTween.MoveTo(m_rabbit,iTween.Hash("y",-2.7f,"time",0.5f,"easetype",iTween.EaseType.linear));
					yield return new WaitForSeconds(0.5f);
					PassY();
				}
				yield break;
			}
		}
		// Wrong slot: input stays locked, the expected outline's child 0 flashes, and after 2 s
		// the test counts as failed.
		m_duringAnimation = true;
		StartCoroutine(StarFlash(m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).GetChild(0).gameObject));
		
		yield return new WaitForSeconds(2f);
		PassN();
	}
	#endregion
	#region JudgePositon2
	/// <summary>
	/// Judges level 1. The list is 0..7 in order and carriers arrive one by one, so piece m_click-1
	/// must sit on part m_click-1.
	/// </summary>
	IEnumerator JudgePositon2(GameObject gameobj)
	{
		m_isPass = false;
		if(m_rbcolor)
		{
			m_rabbit = m_rabbit1;
			m_whiterabbit = m_whiterabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
			m_whiterabbit = m_whiterabbit;
		}
		if(gameobj.transform.position.x.ToString("f1")==m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_click-1]).transform.position.x.ToString("f1"))
		{
			if(gameobj.transform.position.y.ToString("f1")==m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_click-1]).transform.position.y.ToString("f1"))
			{
				
				gameobj.transform.position = new Vector2(100,100);
				m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_click-1]).GetComponent<SpriteRenderer>().enabled = true;
				m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_click-1]).GetComponent<SpriteRenderer>().enabled = false;
				m_obj = null;
               
				iTween.MoveTo(m_listplane[m_click-1].gameObject,iTween.Hash("y",10,"time",1f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds(1.05f);
				// The eighth clone's collider stays enabled until that piece is released, so this
				// keeps bringing in carriers until the last piece is placed.
				if(m_listRabbitBody[7].GetComponent<BoxCollider2D>().enabled)
				{
					StartCoroutine(MovePlane(m_listplane[m_click]));
				}
				else
				{
					m_duringAnimation = true;
					m_whiterabbit.transform.position = new Vector2(100,100);
                   
					iTween.MoveTo(m_rabbit,iTween.Hash("y",-2.7f,"time",0.5f,"easetype",iTween.EaseType.linear));
					yield return new WaitForSeconds(0.5f);
					PassY();
				}
				yield break;
			}
		}
		// Wrong slot in level 1 costs nothing: the increment is undone and the piece goes back to
		// m_vec, draggable again.
		m_click--;
		gameobj.transform.position = m_vec;
		gameobj.GetComponent<BoxCollider2D>().enabled = true;
		m_obj = null;
		m_duringAnimation = false;
	}

    #endregion
  
	/// <summary>
	/// Judges the prompt-level test. ComparePosition only snapped onto the expected slot, so the
	/// check here is expected to match. After the first piece, m_yuan moves to the second target
	/// slot.
	/// </summary>
	IEnumerator JudgePositon3(GameObject gameobj)
	{
		m_isPass = false;
		if(m_rbcolor)
		{
			m_rabbit = m_rabbit1;
			m_whiterabbit = m_whiterabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
			m_whiterabbit = m_whiterabbit;
		}
		if(gameobj.transform.position.x.ToString("f1")==m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).transform.position.x.ToString("f1"))
		{
			if(gameobj.transform.position.y.ToString("f1")==m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).transform.position.y.ToString("f1"))
			{

				gameobj.transform.position = new Vector2(100,100);

				m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).GetComponent<SpriteRenderer>().enabled = true;
				m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).GetComponent<SpriteRenderer>().enabled = false;
				m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click-1]).GetComponent<SpriteRenderer>().sortingOrder = 6;
				if(m_click == 1)
				{
					m_yuan.transform.position = m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest*2+m_click]).transform.position;
				}
				m_obj = null;

				iTween.MoveTo(m_listplane[m_click-1].gameObject,iTween.Hash("y",10,"time",1f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds(1.05f);
				if(m_click == 1)
				{
					
					StartCoroutine(MovePlane(m_listplane[m_click]));
				}
				else
				{
					// After the second piece, the figure is hidden and the player walks to x 10
					// over 4 s. The prompt is then turned off and NewTest rebuilds the scene
					// without calling Finish, so m_currentTest stays 0.
					m_duringAnimation = true;
					m_yuan.transform.position = new Vector2(100,100);
					m_whiterabbit.transform.position = new Vector2(100,100);
					iTween.MoveTo(m_rabbit,iTween.Hash("y",-2.7f,"time",0.5f,"easetype",iTween.EaseType.linear));
					yield return new WaitForSeconds(0.5f);
					p_player.transform.position = new Vector2(m_rabbit.transform.position.x,  -3.4f);
					m_rabbit.SetActive(false);
					p_playerAnimator.SetInteger("walkstatus",1);
					p_beaconRight.transform.position = new Vector2(15,0);
					iTween.MoveTo(p_player,iTween.Hash("x",10,"time",4f,"easetype",iTween.EaseType.linear));
					yield return new WaitForSeconds(4.1f);
					p_playerAnimator.SetInteger("walkstatus",2);
					p_player.transform.position = new Vector2(-9,  3.4f);
					p_beaconRight.transform.position = new Vector2(11,0);
					ResourceManager.Instance.p_promptLevel = false;
					NewTest();
				}
				yield break;
			}
		}
		m_duringAnimation = true;
		yield return new WaitForSeconds(2f);
	}
	
	
	#region InitAllfont
	void InitAllfont()
	{
	}
	#endregion
	
	#region NewTest
	/// <summary>
	/// Destroys every per-test object and stops all coroutines and tweens, with tweens stopped
	/// before their objects are destroyed. It resets the drag counters and flags and turns the
	/// prompt off. BuildSectionUI then builds the next test for the current m_currentTest.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_back);
		Destroy(m_drawing);
		DesstroyList(m_listplane);
		
		if(m_rbcolor)
		{
			Destroy(m_rabbit1);
			Destroy(m_whiterabbit1);
		}
		else
		{
			Destroy(m_rabbit);
		
			Destroy(m_whiterabbit);
		}
		Destroy(m_plane);
		Destroy(m_back1);
		DesstroyList(m_listRabbitBody);
		DesstroyList(m_listWRabbitBody);
		m_listRabbitVec2.Clear();
		Destroy(m_finger);
		Destroy(m_shader);
		Destroy(m_yuan);
		StopAllCoroutines();
		if(m_down.GetComponent<iTween>()!=null)
		{
			iTween.Stop(m_down);					
		}
		if(m_drag.GetComponent<iTween>()!=null)
		{
			iTween.Stop(m_drag);
		}
		m_down.transform.position = new Vector2(100,100);
		m_drag.transform.position = new Vector2(100,100);
		Destroy(m_down);
		Destroy(m_drag);
		m_isUp = false;
		m_click = 0;
		m_enter = false;
		m_enter1 = false;
		m_isPass = false;
		ResourceManager.Instance.p_promptLevel = false;
		m_vec = new Vector2(3.852f,0.188f);
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	#endregion
	
	#region DesstroyList
	/// <summary>
	/// Destroys each object and empties the list so UploadRabbit can fill it again.
	/// </summary>
	void DesstroyList(List<GameObject>  list)
	{
		for(int i=0;i<list.Count;i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	#endregion
	
	#region UpdatePlayerOnFailure
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();  //call the parent implementation
	}
	#endregion
	
	#region StartAnimation
	void StartAnimation()
	{
		
	}
	#endregion
	
	#region Finish
	/// <summary>
	/// On success, completion is m_currentTest/m_maxTest after the increment; for example, the
	/// third correct test gives 3/6 = 0.5.
	/// </summary>
	void Finish()
	{
		if(m_currentTestIsCorrect)
		{			
			m_currentTest++;
			float levelCompletionPercentage = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();  //update the player's position
			UpdateStatusBarOnSuccess(levelCompletionPercentage);  //update the status bar
			
		}
		else
		{
			
			UpdatePlayerOnFailure();  //update the player's position
			UpdateStatusBarOnFailure();  //update the status bar
		}
		
	}
	#endregion
	#region WaitOnFailure
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	#endregion
	#region StarFlash 
	/// <summary>
	/// Toggles the renderer seven times, 0.2 s apart, ending visible. At 1.2 s in total, it
	/// finishes within the 2 s wait before PassN.
	/// </summary>
	IEnumerator StarFlash(GameObject obj)
	{
		obj.transform.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(0.2f);
		obj.transform.GetComponent<SpriteRenderer>().enabled = false;
		yield return new WaitForSeconds(0.2f);
		obj.transform.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(0.2f);
		obj.transform.GetComponent<SpriteRenderer>().enabled = false;
		yield return new WaitForSeconds(0.2f);
		obj.transform.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(0.2f);
		obj.transform.GetComponent<SpriteRenderer>().enabled = false;
		yield return new WaitForSeconds(0.2f);
		obj.transform.GetComponent<SpriteRenderer>().enabled = true;
	}
	#endregion
	
	/// <summary>
	/// Moves the left beacon to the player before reporting the failed test.
	/// </summary>
	void PassN()
	{
		
		m_currentTestIsCorrect = false;
		p_beaconLeft.transform.position = p_player.transform.position;
		Finish();
	}
	/// <summary>
	/// Puts the player where the figure stands and hides the figure. In level 1, m_currentTest is
	/// set to m_maxTest-1, so Finish's increment gives 6/6 = 1.0 after the single test.
	/// </summary>
	void PassY()
	{

		if(m_currentLevel == 0)
		{
			p_player.transform.position = new Vector2(m_rabbit.transform.position.x,  -3.4f);
			m_rabbit.SetActive(false);
			
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			m_duringAnimation = true;
			p_player.transform.position = new Vector2(m_rabbit.transform.position.x,  -3.4f);
			m_rabbit.SetActive(false);
			
			m_currentTestIsCorrect = true;
			m_currentTest = m_maxTest-1;
			Finish();
		}
	}
}
