/*
 * Runs a seven-round drag-and-drop Venn diagram exercise. Each round shows a two- or three-circle
 * diagram with one region marked, and the player drags the matching option onto that region. Start
 * loads the section prefab, then InitGameVariables rolls every round's data up front into arrays
 * and lists indexed by m_currentTest, and only then does BuildSectionUI build the current round
 * under one root object. The level from GameController picks the mode: 0 uses numbered region
 * sprites, 1 uses composed shape groups, and 2 attaches a shape group to each region sprite, so
 * both must match. MouseEnter picks an option, Update drags it, and MouseDown judges the drop,
 * either snapping the option back or starting StartAnimation, which marks the round correct and
 * calls Finish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Uses p_blocked, p_assetBundle, p_player, p_redo and p_statusBar from SectionManager, and
/// overrides its asset, variable, UI, mouse and test hooks.
/// </summary>
public class SACVennSpaceManager : SectionManager
{

	//=======================================
	// Private variables  
	//=======================================

	//---------------------
	// Constants
	//---------------------
	private int m_maxTest = 7;

	/// <summary>
	/// Root of every object built for a round. NewTest destroys it, so anything parented beneath it
	/// is removed between rounds.
	/// </summary>
	GameObject parentGo;
	/// <summary>
	/// Holds the option pieces. It is hidden once a correct drop starts the round-end animation.
	/// </summary>
	GameObject upGo;
	/// <summary>
	/// Holds the diagram. A correct piece is reparented under it, and it is tweened upward at round
	/// end.
	/// </summary>
	GameObject downGo;
	GameObject groundGo;

	/// <summary>
	/// Set once Update has moved the held piece. While it is true, MouseEnter and MouseExit do
	/// nothing, so the selection cannot change mid-drag. On release it hands the piece to
	/// MouseDown, which clears it.
	/// </summary>
	bool isMove;//判断是否绘制
	/// <summary>
	/// The option being dragged and judged, set together with m_isDown in MouseEnter.
	/// </summary>
	GameObject moveGo;
	/// <summary>
	/// World position of moveGo when it was picked, used to send a wrong drop back.
	/// </summary>
	Vector3 o_p;
	//---------------------


	//-----------------------
	// Game Play 
	//-----------------------

	int[] 	circleTypeArr;
	/// <summary>
	/// Correct region number per round: 1 to 3 with two circles, 1 to 7 with three. It is compared
	/// with option object names and names the diagram child used as the drop target.
	/// </summary>
	int[] 	rightNameArr;

	/// <summary>
	/// Per round, the distinct shape ids from 1 to 3 given to each circle in circle order. Filled
	/// only at levels 1 and 2.
	/// </summary>
	List<int[]> 	shapeNameList;
	/// <summary>
	/// Per round, the region numbers shown as options. Filled only at levels 0 and 2, so entry i
	/// belongs to round i only in those levels.
	/// </summary>
	List<int[]>		selectionList;
	/// <summary>
	/// Per round, the region numbers whose shape groups are built as options. Filled only at levels
	/// 1 and 2.
	/// </summary>
	List<int[]>		shape_sList;

	/// <summary>
	/// Advanced by Finish. It indexes all per-round data, so it must stay below m_maxTest whenever
	/// BuildSectionUI runs.
	/// </summary>
	int	 	m_currentTest;		// starts with 0
	bool 	m_currentTestIsCorrect;
	/// <summary>
	/// True from a correct drop until BuildSectionUI clears it. While it is set, MouseActions and
	/// RedoCurrentTest ignore input.
	/// </summary>
	bool 	m_duringAnimation;
	/// <summary>
	/// Mode from GameController: 0, 1 or 2 selects the option style and the drop check.
	/// </summary>
	int		m_currentLevel;
	/// <summary>
	/// The option currently picked. Null means nothing is held, which stops Update from dragging
	/// and MouseActions from judging an up event.
	/// </summary>
	GameObject m_isDown;
	//---------------------

	//-----------------------
	// Assets 
	//-----------------------
	GameObject Section_Prefab;
	//---------------------



	private	GameObject m_iOSConfirmButton  = null;
	private GameObject m_confirmedResult   = null;

	//=======================================
	// Start of Функции 
	//======================================= 

	// Use this for initialization
	void Start () 
	{
		BuildCommonUI();
		// Fills Section_Prefab, which BuildSectionUI instantiates from, so this call must come
		// before it.
		LoadAssetBundle();
		InitAllfont();
		
		// All seven rounds are rolled here once. NewTest and RedoCurrentTest only rebuild from
		// this data, so a redo shows the same puzzle.
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();

	}
	
	// Update is called once per frame
	void Update () 
	{

		// Dragging is handled here each frame, but only when the section is not blocked and an
		// option has been picked.
		if(!p_blocked)
		{
			if(m_isDown)
			{
				if (Input.GetMouseButton (0)) 
				{
					// Drag the selected piece with the mouse
					Vector2 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					float mousePosX = mousePos.x;
					float mousePosY = mousePos.y;
					// Pointer positions outside this box are ignored, so the piece stays at its
					// last accepted point rather than following the pointer off the desk.
					if(mousePosX<7 && mousePosX>-7 && mousePosY<4 && mousePosY>-5)			// desk boundaries
					{
						moveGo.transform.position = new Vector3(mousePosX,mousePosY,0);
						// Drag scale: level 1 pieces shrink from the hover size 2 to 1, and level
						// 2 pieces from 1.6 to 1.4. Level 0 pieces are left as they are.
						if(m_currentLevel ==1)
						{
							moveGo.transform.localScale = new Vector3(1,1,1);
						}
						else if(m_currentLevel ==2)
						{
							moveGo.transform.localScale = new Vector3(1.4f,1.4f,0);
						}
						isMove = true;

					}
				
				}
				else if(!Input.GetMouseButton (0) &&isMove)
				{
					if(moveGo)
						MouseDown(moveGo);
				}
					
				
				
			}
		}
	}

	#region Load from assetBundle
	protected override void LoadAssetBundle()
	{
		// Every later lookup of DownBg, UpBg, Ground, Circle_n, Sprite_n and Shape/n is a child of
		// this prefab.
		Section_Prefab = 	p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}
	#endregion
	
	#region Assign game constants.
	protected override void InitGameVariables()
	{
		// Read once here. The level decides which per-round lists below get filled.
		m_currentLevel = GameController.Instance.currentLevel;
		circleTypeArr = new int[m_maxTest];
		rightNameArr = new int[m_maxTest];
		selectionList = new List<int[]>();
		shapeNameList = new List<int[]>();
		shape_sList = new List<int[]>();

		// For each round in order: circle count, then correct region, then the level-specific
		// option data.
		for(int i=0;i<m_maxTest;i++)
		{
			//决定圆圈个数
			if(i<3)
			{
				// Rounds 0 to 2 use two circles, and rounds 3 to 6 use three.
				circleTypeArr[i] = 2;
			}else
			{
				circleTypeArr[i] = 3;
			}
			//决定最后答案数字
			if(circleTypeArr[i] ==2)
			{
				// The integer Random.Range excludes its upper bound, giving 1 to 3 for the three
				// regions of two circles and 1 to 7 for the seven regions of three.
				rightNameArr[i] = UnityEngine.Random.Range (1, 4);
			}else
			{
				rightNameArr[i] = UnityEngine.Random.Range (1, 8);
			}
			//决定生成随机数给各圈 等级模式不同
			if(m_currentLevel ==0 || m_currentLevel ==2)
			{
				// One option more than the circle count: 3 options with two circles, 4 with three.
				int[] selectionArr = new int[circleTypeArr[i] + 1];

				List<int> 	nameList = new List<int>();
				//生成数字集合
				for(int j=1;j<=(circleTypeArr[i] * circleTypeArr[i] -(circleTypeArr[i] -1));j++)
				{
					nameList.Add(j);
				}
				//去掉正确答案
				nameList.Remove(rightNameArr[i]);

				// Slot 0 always holds the answer before shuffling.
				selectionArr[0] = rightNameArr[i];
				if(m_currentLevel==0)
				{
					// Level 0 draws n distinct wrong regions. The pool left after removing the
					// answer holds 2 or 6 entries, enough for 2 or 3 picks.
					for(int k=1;k<circleTypeArr[i]+1;k++)
					{
						selectionArr[k] = nameList[UnityEngine.Random.Range (0, nameList.Count)];
						nameList.Remove(selectionArr[k]);
					}
				}else //等级模式2 数字会重复
				{
					// Level 2 puts the answer in two slots and one wrong region in the rest, so
					// two circles give [r, r, w] and three give [r, r, w, w].
					selectionArr[1] = rightNameArr[i];
					selectionArr[2] = nameList[UnityEngine.Random.Range (0, nameList.Count)];
					if(selectionArr.Length ==4)
					{
						selectionArr[3] = selectionArr[2];
					}
				}
				//打乱顺序
				for(int j=0;j<2;j++)
				{
					int indexA = UnityEngine.Random.Range(j,selectionArr.Length);
					int temp = selectionArr[j];
					selectionArr[j] = selectionArr[indexA];
					selectionArr[indexA] = temp;
				}
				selectionList.Add(selectionArr);
				selectionArr = null;
				nameList = null;
			}
			//决定形状产生问题
			if(m_currentLevel ==1 ||  m_currentLevel ==2)
			{
				//圆圈上图形
				List<int> 	nameList = new List<int>();
				// One shape id per circle, drawn without repeats from 1 to 3. Three circles use
				// every shape once, and two circles use two of them.
				int[] shapeArr = new int[circleTypeArr[i]];

				for(int j=1;j<=3;j++)
					nameList.Add(j);

				for(int j=0;j<circleTypeArr[i];j++)
				{
					shapeArr[j] = nameList[UnityEngine.Random.Range (0, nameList.Count)];
					nameList.Remove(shapeArr[j]);
				}
				shapeNameList.Add(shapeArr);

				//待选图片
				nameList = new List<int>();
				shapeArr = new int[circleTypeArr[i]+1];

				//生成数字集合
				for(int j=1;j<=(circleTypeArr[i] * circleTypeArr[i] -(circleTypeArr[i] -1));j++)
				{
					nameList.Add(j);
				}
				//去掉正确答案
				nameList.Remove(rightNameArr[i]);

				// When the answer is not 7, region 7 is dropped from the three-circle pool (6
				// entries, more than 3). The two-circle pool of 2 never contains 7.
				if(rightNameArr[i] != 7)
				{
					if(nameList.Count>3)
					{
						nameList.Remove(7);
					}
				}
				// As with the region options, slot 0 holds the answer, n distinct wrong regions
				// follow, and then the first two slots are shuffled.
				shapeArr[0] = rightNameArr[i];

				for(int k=1;k<circleTypeArr[i]+1;k++)
				{
					shapeArr[k] = nameList[UnityEngine.Random.Range (0, nameList.Count)];
					nameList.Remove(shapeArr[k]);
				}
				//打乱顺序
				for(int j=0;j<2;j++)
				{
					int indexA = UnityEngine.Random.Range(j,shapeArr.Length);
					int temp = shapeArr[j];
					shapeArr[j] = shapeArr[indexA];
					shapeArr[indexA] = temp;
				}
				shape_sList.Add(shapeArr);


				shapeArr = null;
				nameList = null;
			}


			//等级模式2 会出现选项不含答案
			if(m_currentLevel ==2)
			{
				// Both lists got this round's entry above at level 2, which is why index i is
				// valid here.
				int[] selection = selectionList[i];
				int[] shape_s = shape_sList[i];
				//打乱顺序 不然位置一直不变
				int index2 = UnityEngine.Random.Range (0, circleTypeArr[i]+1);
				for(int j=0;j<circleTypeArr[i]+1;j++)
				{
					if(selection[j] == rightNameArr[i])
					{
						selection[j] = selection[index2];
						selection[index2] = rightNameArr[i];
					}
					if(shape_s[j] == rightNameArr[i])
					{
						shape_s[j] = shape_s[index2];
						shape_s[index2] = rightNameArr[i];
					}
					// When the answer is not 7, a 7 met in shape_s is swapped into the first slot
					// whose region option is below 4 or above 6.
					if(rightNameArr[i] != 7)
					{
						if(shape_s[j] == 7)
						{
							for(int j2=0;j2<selection.Length;j2++)
							{
								if(selection[j2]<4 || selection[j2]>6)
								{
									shape_s[j] = shape_s[j2];
									shape_s[j2] = 7;
									break;
								}
							}
						}
					}
				}
			}
		}
	}
	#endregion
	
	#region Load assets.
	void InitAllfont()
	{
		Font	defaultFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
		
	}
	#endregion
	
	#region UI Generation and Handling.
	protected override void BuildSectionUI()
	{
		//---------------------
		// BG物体设置
		//---------------------
		p_player.transform.position = new Vector3(-9, -3.04f,0);
		// The background sprite is replaced from the bundle on every rebuild.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");

		// Clearing these ends the lock set by StartAnimation, so input resumes once the new round
		// is built.
		m_duringAnimation = false;
		isMove = false;


		// A new root each round. Everything created below ends up beneath it and is destroyed by
		// NewTest.
		parentGo = new GameObject("Parent");
		//---------------------

		downGo = GameObject.Instantiate(Section_Prefab.transform.Find("DownBg").gameObject);
		downGo.transform.parent = parentGo.transform;

		upGo = GameObject.Instantiate(Section_Prefab.transform.Find("UpBg").gameObject);
		upGo.transform.parent = parentGo.transform;

		groundGo = GameObject.Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;



		//---------------------
		int circleType = circleTypeArr[m_currentTest];
		int rightName = rightNameArr[m_currentTest];
		//生成圈圈
		GameObject circleGo = GameObject.Instantiate(Section_Prefab.transform.Find("Circle_"+circleType).gameObject);
		circleGo.name = "Circle";
		circleGo.transform.parent = downGo.transform;
		circleGo.transform.localPosition = Vector3.zero;

		circleGo.transform.Find(rightName.ToString()).gameObject.SetActive(true);
		//-------------------------决定圈圈中交叉位置
		float resetSize = 6.30f;//边界值可获取距离  右半布局左半
		float diatance = (resetSize * 2 / (circleType + 1));
		//---------------------
		
		int[] selectionArr = null;
		int[] shapeArr = null;
		int[] shape_sArr = null;
		//-------------------图片生成
		//先生成圈圈上的图片
		if(m_currentLevel !=0)
		{
			shapeArr = shapeNameList[m_currentTest];
			shape_sArr = shape_sList[m_currentTest];
			if(circleType == 3)
			{
				// Each circle whose number differs from the answer gets its own shape at its
				// anchor. For the circle equal to the answer, all three shapes are grouped at the
				// region 7 anchor instead. When the answer is 4 to 7, no circle matches, so every
				// circle shows its own shape.
				for(int i=1;i<=3;i++)
				{
					if(i != rightName) //是否在交叉部分直接生成 否为空格
					{
						GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[i-1]).gameObject);
						Vector3 vv = circleGo.transform.Find(i.ToString()+"/GameObject").position;
						go.transform.position = vv;
						// Shapes are parented under the activated answer marker, not under their
						// own circle's region.
						go.transform.parent = circleGo.transform.Find(rightName.ToString());

					}else//交叉生成为3图片 3个或者2个
					{
						//交叉中位置
						GameObject pGo = circleGo.transform.Find("7/GameObject").gameObject;
						//交叉图片
						GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[0]).gameObject);
						// Half-size offsets place the first two shapes up-left and up-right of the
						// centre anchor and the third shape below it.
						go.transform.position = new Vector3(pGo.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                    , pGo.transform.position.y + go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						GameObject go1 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[1]).gameObject);
						go1.transform.position = new Vector3(pGo.transform.position.x + go1.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                     , pGo.transform.position.y + go1.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						GameObject go2 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[2]).gameObject);
						go2.transform.position = new Vector3(pGo.transform.position.x 
						                                     , pGo.transform.position.y - go2.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						pGo = circleGo.transform.Find(rightName.ToString()).gameObject;
						go.transform.parent = pGo.transform;
						go1.transform.parent = pGo.transform;
						go2.transform.parent = pGo.transform;
					}
				}
			}else
			{
				// The two-circle case mirrors this, using region 3 as the centre and stacking the
				// two shapes above and below it.
				for(int i=1;i<=2;i++)
				{
					if(i != rightName) 
					{
						GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[i-1]).gameObject);
						Vector3 vv = circleGo.transform.Find(i.ToString()+"/GameObject").position;
						go.transform.position = vv;
						go.transform.parent = circleGo.transform.Find(rightName.ToString());
						
					}else
					{
						//交叉中位置
						GameObject pGo = circleGo.transform.Find("3/GameObject").gameObject;
						//交叉图片
						GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[0]).gameObject);
						go.transform.position = new Vector3(pGo.transform.position.x
						                                    , pGo.transform.position.y + go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						GameObject go2 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[1]).gameObject);
						go2.transform.position = new Vector3(pGo.transform.position.x 
						                                     , pGo.transform.position.y - go2.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						pGo = circleGo.transform.Find(rightName.ToString()).gameObject;
						go.transform.parent = pGo.transform;
						go2.transform.parent = pGo.transform;
					}
				}
			}
		}
		//圈圈下 图片
		if(m_currentLevel !=1)
		{
			// Levels 0 and 2 read the region options; level 1 uses only shape_sArr.
			selectionArr = selectionList[m_currentTest];
		}
		for(int i=0;i<circleType+1;i++)
		{
			float h = -resetSize+((i+(float)0.5) * diatance);
			float v = upGo.transform.position.y;
			GameObject openGo;
			//获取选项图片
			if(m_currentLevel ==0)
			{
				// Level 0 options are copies of the numbered region sprites, named by region
				// number so MouseDown can compare the name with the answer.
				openGo = GameObject.Instantiate(Section_Prefab.transform.Find("Sprite_"+circleType+"/"+selectionArr[i]).gameObject);
				openGo.transform.localScale = Section_Prefab.transform.Find("Sprite_"+circleType).localScale;
				openGo.transform.parent = upGo.transform;
				openGo.name = selectionArr[i].ToString();
				openGo.transform.position =new Vector3(h, v, 0);
				openGo.AddComponent<OnMouseAction>();
			}
			//获取选项图片
			else if(m_currentLevel == 1)
			{
				int sint = shape_sArr[i];
				// Level 1 options are empty holders named by region number. Their child shapes
				// show which circles form that region.
				openGo = new GameObject(sint+"");//存储选项
				openGo.transform.position = new Vector3(h, v, 0);
				if(circleType == 3)
				{
					// Region codes map to shapes: 1 to 3 are single circles (shapeArr[code-1]), 4
					// pairs circles 1 and 2, 5 pairs 2 and 3, 6 pairs 1 and 3, and 7 shows all
					// three. For example, code 5 gives first 2 and second 3.
					if(sint <=3)//最里面
					{
						GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[sint-1]).gameObject);
						go.transform.parent = openGo.transform;
						go.transform.localPosition = Vector3.zero;
						// Collider size follows the group: 0.5x0.5 for one shape, 0.5x1 for a
						// stacked pair and 1x1 for three, so the whole group can be picked.
						openGo.AddComponent<BoxCollider2D>().size = new Vector2((float)0.5,(float)0.5);
						openGo.AddComponent<OnMouseAction>();
						SpriteRenderer c= go.transform.GetComponent<SpriteRenderer>();
						c.sortingOrder +=1;
					}else if(sint >3 && sint <=6)
					{
						int first,second;
						if(sint==6)
						{first = sint-5;second = sint-3;}
						else
						{first = sint-3;second = sint-2;}
						
						GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[first-1]).gameObject);
						go.transform.position = new Vector3(openGo.transform.position.x, 
						                                    openGo.transform.position.y+ go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						go.transform.parent = openGo.transform;
						SpriteRenderer c= go.transform.GetComponent<SpriteRenderer>();
						c.sortingOrder +=1;
						GameObject go1 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[second-1]).gameObject);
						go1.transform.position = new Vector3(openGo.transform.position.x , 
						                                    openGo.transform.position.y- go1.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						go1.transform.parent = openGo.transform;
						SpriteRenderer c1= go1.transform.GetComponent<SpriteRenderer>();
						c1.sortingOrder +=1;
						openGo.AddComponent<BoxCollider2D>().size = new Vector2((float)0.5,(float)1);
						openGo.AddComponent<OnMouseAction>();
					}else
					{
						GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[0]).gameObject);
						go.transform.position = new Vector3(openGo.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                    , openGo.transform.position.y + go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						go.transform.parent = openGo.transform;
						SpriteRenderer c= go.transform.GetComponent<SpriteRenderer>();
						c.sortingOrder +=1;						
						GameObject go1 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[1]).gameObject);
						go1.transform.position = new Vector3(openGo.transform.position.x + go1.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                     , openGo.transform.position.y + go1.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						go1.transform.parent = openGo.transform;
						SpriteRenderer c1= go1.transform.GetComponent<SpriteRenderer>();
						c1.sortingOrder +=1;						
						GameObject go2 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[2]).gameObject);
						go2.transform.position = new Vector3(openGo.transform.position.x 
						                                     , openGo.transform.position.y - go2.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						SpriteRenderer c2= go2.transform.GetComponent<SpriteRenderer>();
						c2.sortingOrder +=1;go2.transform.parent = openGo.transform;
						openGo.AddComponent<BoxCollider2D>().size = new Vector2((float)1,(float)1);
						openGo.AddComponent<OnMouseAction>();
						
					}
				}else
				{
					// With two circles, codes 1 and 2 are single shapes and code 3 stacks both.
					if(sint <=2)//两个图片
					{
						GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[sint-1]).gameObject);
						go.transform.parent = openGo.transform;
						go.transform.localPosition = Vector3.zero;
						SpriteRenderer c= go.transform.GetComponent<SpriteRenderer>();
						c.sortingOrder +=1;
						openGo.AddComponent<BoxCollider2D>().size = new Vector2((float)0.5,(float)0.5);
						openGo.AddComponent<OnMouseAction>();
					}else
					{
						GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[0]).gameObject);
						go.transform.position = new Vector3(openGo.transform.position.x, 
						                                    openGo.transform.position.y+ go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						go.transform.parent = openGo.transform;
						SpriteRenderer c= go.transform.GetComponent<SpriteRenderer>();
						c.sortingOrder +=1;
						GameObject go2 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[1]).gameObject);
						go2.transform.position = new Vector3(openGo.transform.position.x , 
						                                     openGo.transform.position.y- go2.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						go2.transform.parent = openGo.transform;
						SpriteRenderer c1= go2.transform.GetComponent<SpriteRenderer>();
						c1.sortingOrder +=1;
						openGo.AddComponent<BoxCollider2D>().size = new Vector2((float)0.5,(float)1);
						openGo.AddComponent<OnMouseAction>();
					}
				}
				// Holders go under the P_g child of the option panel at scale 1.6, the rest size
				// that MouseExit restores.
				openGo.transform.parent = upGo.transform.Find("P_g");
				openGo.transform.localScale = new Vector3(1.6f, 1.6f, 0);
			}else if(m_currentLevel == 2)
			{
				// Level 2 builds a region sprite as level 0 does, then adds a shape group, so each
				// option carries both a region number and a shape code.
				openGo = GameObject.Instantiate(Section_Prefab.transform.Find("Sprite_"+circleType+"/"+selectionArr[i]).gameObject);
				openGo.transform.localScale = Section_Prefab.transform.Find("Sprite_"+circleType).localScale;
				openGo.transform.parent = upGo.transform.Find("P_g");
				openGo.name = selectionArr[i].ToString();
				openGo.transform.position =new Vector3(h, v, 0);
				openGo.AddComponent<OnMouseAction>();
				SpriteRenderer c= openGo.transform.Find("Enter").GetComponent<SpriteRenderer>();
				c.sortingOrder +=3;

				GameObject go = openGo;

				GameObject pointGo = new GameObject("point");
				pointGo.transform.parent = go.transform;
				// point takes the local offset that the same-numbered region's anchor has in the
				// diagram, and the shape group is placed at point's world position.
				pointGo.transform.localPosition = downGo.transform.Find("Circle/"+go.name+"/GameObject").localPosition;
				int sint = shape_sArr[i];
				// Named by shape code; MouseDown compares this name with the option's region name.
				openGo = new GameObject(sint+"");//存储选项
				openGo.transform.position = pointGo.transform.position;

				if(circleType == 3)
				{
					if(sint <=3)//最里面
					{
						GameObject goo = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[sint-1]).gameObject);
						goo.transform.parent = openGo.transform;
						goo.transform.localPosition = Vector3.zero;
						SpriteRenderer c2= goo.transform.GetComponent<SpriteRenderer>();
						c2.sortingOrder +=3;
					}else if(sint >3 && sint <=6)
					{
						int first,second;
						if(sint==6)
						{first = sint-5;second = sint-3;}
						else
						{first = sint-3;second = sint-2;}
						
						GameObject goo = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[first-1]).gameObject);
						goo.transform.position = new Vector3(openGo.transform.position.x, 
						                                     openGo.transform.position.y+ goo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						goo.transform.parent = openGo.transform;
						SpriteRenderer c2= goo.transform.GetComponent<SpriteRenderer>();
						c2.sortingOrder +=3;						
						GameObject goo1 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[second-1]).gameObject);
						goo1.transform.position = new Vector3(openGo.transform.position.x , 
						                                     openGo.transform.position.y- goo1.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						SpriteRenderer c3= goo1.transform.GetComponent<SpriteRenderer>();
						c3.sortingOrder +=3;
						goo1.transform.parent = openGo.transform;
					}else
					{
						GameObject goo = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[0]).gameObject);
						goo.transform.position = new Vector3(openGo.transform.position.x - goo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                    , openGo.transform.position.y + goo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						goo.transform.parent = openGo.transform;
						SpriteRenderer c2= goo.transform.GetComponent<SpriteRenderer>();
						c2.sortingOrder +=3;
						GameObject goo1 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[1]).gameObject);
						goo1.transform.position = new Vector3(openGo.transform.position.x + goo1.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                     , openGo.transform.position.y + goo1.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						goo1.transform.parent = openGo.transform;
						SpriteRenderer c21= goo1.transform.GetComponent<SpriteRenderer>();
						c21.sortingOrder +=3;
						GameObject goo2 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[2]).gameObject);
						goo2.transform.position = new Vector3(openGo.transform.position.x 
						                                     , openGo.transform.position.y - goo2.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						SpriteRenderer c3= goo2.transform.GetComponent<SpriteRenderer>();
						c3.sortingOrder +=3;
						goo2.transform.parent = openGo.transform;
					}
				}else
				{
					if(sint <=2)//两个图片
					{
						GameObject goo = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[sint-1]).gameObject);
						goo.transform.parent = openGo.transform;
						goo.transform.localPosition = Vector3.zero;
						SpriteRenderer c2= goo.transform.GetComponent<SpriteRenderer>();
						c2.sortingOrder +=3;
					}else
					{
						GameObject goo = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[0]).gameObject);
						goo.transform.position = new Vector3(openGo.transform.position.x, 
						                                    openGo.transform.position.y+ goo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						goo.transform.parent = openGo.transform;
						SpriteRenderer c2= goo.transform.GetComponent<SpriteRenderer>();
						c2.sortingOrder +=3;
						GameObject goo1 = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeArr[1]).gameObject);
						goo1.transform.position = new Vector3(openGo.transform.position.x , 
						                                      openGo.transform.position.y- goo1.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						goo1.transform.parent = openGo.transform;
						SpriteRenderer c21= goo1.transform.GetComponent<SpriteRenderer>();
						c21.sortingOrder +=3;
					}
				}
				
				// Attached last, the group becomes the option's final child, which the isRight
				// loop in MouseDown depends on.
				openGo.transform.parent = go.transform;
			}
		}
	}

	/// <summary>
	/// On tablets, a press picks an option, a release judges the held option, and leaving unpicks
	/// only if the sender is the one held.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if(eventString == "down")
		{
			MouseEnter(sender);
		}
		
		if(eventString == "up" && m_isDown)//选项
		{
			MouseDown(sender);
			// Cleared after judging, so a second release does nothing until a new press.
			m_isDown = null;
		}
		
		if(eventString == "exit")
		{	
			if(sender == m_isDown)
				MouseExit(sender);
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{

		// Input is dropped while the round-end animation runs.
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}
		
		//-------------------
		// Global scope buttons
		//-------------------
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Status bar buttons get no option handling beyond the base handler.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		//-------------------
		
		if(ResourceManager.Instance.isTablet)
			iOSMouseActions(sender, eventString);
		else if(eventString == "enter")
		{
			MouseEnter(sender);
		}
		else if(eventString == "up" && m_isDown)//选项
		{
			MouseDown(sender);
		}
		else if(eventString != "down")
		{	
			MouseExit(sender);
		}
	}


	/// <summary>
	/// Judges where moveGo landed against the answer region. A correct drop snaps to the region and
	/// starts StartAnimation; any other drop returns the piece to o_p. sender is used only for its
	/// Enter child and the animation, and Update passes moveGo itself.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		isMove = false;
		// Target is the answer's marker in the diagram; level 1 narrows it to that marker's anchor
		// below.
		Vector3 p = downGo.transform.Find("Circle/"+rightNameArr[m_currentTest]).position;
		bool isRight = false;
		if(m_currentLevel ==0)
		{
			Vector3 p2 = moveGo.transform.position;
			
			// Level 0 accepts a drop within one sprite width horizontally and one sprite height
			// vertically of the target. A 1.2-wide sprite may land up to 1.2 to either side.
			if(Mathf.Abs(p2.x - p.x) <=moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.x)
			{
				Vector3 p3 = moveGo.transform.position;
				if(Mathf.Abs(p3.y - p.y) <=moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y)
				{
					if(moveGo.name == rightNameArr[m_currentTest].ToString())
					{
						moveGo.transform.position = p;
						sender.transform.Find("Enter").gameObject.SetActive(false);		
						StartCoroutine(StartAnimation(sender));
					}else
					{
						sender.transform.Find("Enter").gameObject.SetActive(false);
						moveGo.transform.position = o_p;
					}
				}else
				{
					sender.transform.Find("Enter").gameObject.SetActive(false);
					moveGo.transform.position = o_p;
				}				
			}else
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				moveGo.transform.position = o_p;
			}
		}else if(m_currentLevel ==1)
		{
			p = downGo.transform.Find("Circle/"+rightNameArr[m_currentTest]+"/GameObject").position;
			Vector3 p2 = moveGo.transform.position;
			// Level 1 holders have no sprite of their own, so a fixed tolerance of 0.5 on each
			// axis is used.
			if(Mathf.Abs(p2.x - p.x) <=0.5f)
			{
				Vector3 p3 = moveGo.transform.position;
				if(Mathf.Abs(p3.y - p.y) <=0.5f)
				{
					if(moveGo.name == rightNameArr[m_currentTest].ToString())
					{
						moveGo.transform.position = p;
						// The anchor is switched off once the group has snapped onto it.
						downGo.transform.Find("Circle/"+rightNameArr[m_currentTest]+"/GameObject").gameObject.SetActive(false);
						StartCoroutine(StartAnimation(sender));
					}else
					{
						moveGo.transform.position = o_p;
					}
				}else
				{
					moveGo.transform.position = o_p;
				}				
			}else
			{
				moveGo.transform.position = o_p;
			}
		}else
		{
			isRight = false;
			// Each pass overwrites isRight, so only the last child counts. That child is the shape
			// group attached last in BuildSectionUI, so isRight means the shape code equals the
			// region number.
			foreach(Transform t in moveGo.transform)
			{
				if(t.name == moveGo.name)
					isRight = true;
				else
					isRight = false;
			}
			if(Mathf.Abs(moveGo.transform.position.x -p.x) <=moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.x)
			{
				if(Mathf.Abs(moveGo.transform.position.y -p.y) <=moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y)
				{
					// Both the region sprite and its shape group must name the answer.
					if(moveGo.name == rightNameArr[m_currentTest].ToString() && isRight)
					{
						moveGo.transform.position = p;
						sender.transform.Find("Enter").gameObject.SetActive(false);
						StartCoroutine(StartAnimation(sender));
					}else
					{
						sender.transform.Find("Enter").gameObject.SetActive(false);
						moveGo.transform.position = o_p;
					}
				}else
				{
					sender.transform.Find("Enter").gameObject.SetActive(false);
					moveGo.transform.position = o_p;
				}
			}else
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				moveGo.transform.position = o_p;
			}
		}
	}
	
	void MouseExit(GameObject sender)
	{
		// Ignored mid-drag, so moving off the piece while dragging keeps it picked.
		if(!isMove)
		{
			m_isDown = null;
			if(m_currentLevel ==0)
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
			}else if(m_currentLevel ==1)
			{
				sender.transform.localScale = new Vector3(1.6f, 1.6f, 0);
			}else
			{
				// Level 2 resets what MouseEnter raised: Enter to order 8, the group shapes to 9,
				// and the scale back to 1.4.
				sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 8;
				foreach(Transform t in sender.transform)
				{
					// Skips the highlight and the point marker. Every other child is treated as a
					// group whose children carry SpriteRenderers.
					if(t.name != "Enter" && t.name!="point")
					{
						foreach(Transform t1 in t)
						{
							t1.GetComponent<SpriteRenderer>().sortingOrder = 9;
						}
					}
				}
				sender.transform.localScale = new Vector3(1.4f, 1.4f, 0);
				sender.transform.Find("Enter").gameObject.SetActive(false);
			}
		}
	}
	
	void MouseEnter(GameObject sender)
	{
		// Picks sender only when no drag is under way, recording its position so a wrong drop can
		// return it.
		if(!isMove)
		{
			m_isDown = sender;
			moveGo = sender;
			o_p = moveGo.transform.position;
			if(m_currentLevel ==0)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}else if(m_currentLevel ==1)
			{
				sender.transform.localScale = new Vector3(2, 2, 0);
			}else
			{
				// Orders 10 and 11 lift the picked level 2 option and its shapes above unpicked
				// ones, which sit at 8 and 9 after MouseExit.
				sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 10;
				foreach(Transform t in sender.transform)
				{
					if(t.name != "Enter" && t.name!="point")
					{
						foreach(Transform t1 in t)
						{
							t1.GetComponent<SpriteRenderer>().sortingOrder = 11;
						}
					}
				}
				sender.transform.localScale = new Vector3(1.6f, 1.6f, 0);
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
		}
	}

	
	#region Mouse Actions.
	IEnumerator StartAnimation(GameObject sender)
	{
		// Blocks input until BuildSectionUI clears the flag.
		m_duringAnimation = true;
		m_isDown = null;
		if(m_currentLevel != 1)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		// Reparenting under the diagram makes the piece move with it in the tween and keeps it
		// visible after upGo is hidden.
		sender.transform.parent = downGo.transform;
		yield return new WaitForSeconds(0.5f);

		upGo.SetActive(false);
		// Moves the diagram to y = 2 over half a second, matching the wait that follows.
		iTween.MoveTo(downGo, iTween.Hash("y",2,"time",0.5f,"easeType","Linear"));
		yield return new WaitForSeconds(0.5f);
		// The round counts as correct only after both waits, and Finish then reports it.
		m_currentTestIsCorrect = true;
		Finish();
		
	}
	
	
	
	void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is rounds done over seven; after the third correct round it is 3/7, about
			// 0.43.
			float percentComplete = (float)m_currentTest/m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	
	void UpdatePlayerOnFailure()
	{
		// Forwards to the base version without adding anything.
		base.UpdatePlayerOnFailure();
	}
	
	
	
	#endregion
	
	#region Test Handling.
	/// <summary>
	/// Destroying parentGo removes the whole previous round before it is rebuilt for the current
	/// m_currentTest.
	/// </summary>
	protected override void NewTest()
	{
		//----------
		// Next test
		//----------
		GameObject.Destroy(parentGo);

		//----------
		BuildSectionUI();
		// Cleared after the rebuild so no option from the destroyed round stays picked.
		m_isDown = null;
	}
	
	void RedoCurrentTest()
	{
		// Refused during the round-end animation.
		if(m_duringAnimation)
		{
			return;
		}
		
		if(m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		
		ChangeiOSConfirmButton(false);
		
		// m_currentTest is left unchanged and the rolled data is reused, so the same round is
		// rebuilt.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	#endregion

    void InitBarrier()
    {

    }
	#endregion
}
