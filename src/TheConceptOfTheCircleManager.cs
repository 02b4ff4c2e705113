/*
 * Runs a five-level circle quiz built from asset-bundle prefabs, with m_currentLevel (0 to 4)
 * choosing which branch each method takes. Start loads prefabs and fonts, pre-rolls random content
 * for all m_maxTest tests in InitGameVariables, and then has BuildSectionUI instantiate the
 * objects for test m_currentTest. Clicks arrive in MouseActions, which locks input through
 * m_duringAnimation and m_controlRedo and hands off to a level-specific coroutine or iTween chain
 * (JudgeRightWrong, StartDrawCircle, ScaleCircle, TurnShape or ShowSymmetry). Each chain sets
 * m_currentTestIsCorrect and calls Finish, which advances m_currentTest only on success before
 * calling the base reporting methods. NewTest destroys what BuildSectionUI made and rebuilds it,
 * and Update draws Vectrosity lines and samples the spinning radius while StartDrawCircle's flags
 * are set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Vectrosity;


/// <summary>
/// @The concept of the circle game.
/// </summary>
public class TheConceptOfTheCircleManager : SectionManager
{
	#region member signs

	// The status of the current test.
	private int m_currentTest;
	/// <summary>
	/// Written by each judging coroutine just before it calls Finish, which reads it to pick the
	/// success or failure path.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set in MouseActions when a choice is committed and by StartDrawCircle on level 0; cleared by
	/// NewTest and at the end of the level-0 drawing.
	/// </summary>
	private bool m_duringAnimation;			// if in animation, no user input is allowed

	// Game object.
	private GameObject m_circleCenter;
	private GameObject m_radius;
	private GameObject m_diameter;
	private GameObject m_circle;
	/// <summary>
	/// Created and destroyed inside StartDrawCircle; Update reads its transform while
	/// m_rotateRadius is true, so it must exist for that whole span.
	/// </summary>
	private GameObject m_rotate;			// radius that rotate a cycle.
	private GameObject m_parent;
	/// <summary>
	/// Level 0 only: one child, picked by m_randomNum, is activated and later moved onto the
	/// player's choice by JudgeRightWrong.
	/// </summary>
	private GameObject m_randomInfor;	// Mesh that display different number of infor.

	// define level0
	private GameObject m_circleCenter0;
	private GameObject m_blueCircle;
	private GameObject m_choiceSquare;
	private GameObject m_greenLine;
	private GameObject m_threeLevel;
	private GameObject m_fourLevel;
	private GameObject m_fiveLevel;
	private GameObject m_twoLevel;
	private GameObject m_choiceShape;
	private GameObject m_symmetryShape;
	private GameObject m_choiceNum;
	private GameObject m_findCircleCente;

	// reference to the prefab objects
	private Sprite m_BGPrefab;
	private GameObject m_circleCenterPrefab;
	private GameObject m_radiusPrefab;
	private GameObject m_diameterPrefab;
	private GameObject m_circlePrefab;
	private GameObject m_randomInforPrefab;
	private GameObject m_blueCirclePrefab;
	private GameObject m_blueRadiusPrefab;
	private GameObject m_choiceSquarePrefab;
	private GameObject m_greenLinePrefab;
	private GameObject m_threeLevelPrefab;
	private GameObject m_fourLevelPrefab;
	private GameObject m_fiveLevelPrefab;
	private GameObject m_twoLevelPrefab;
	private GameObject m_choiceShapePrefab;
	private GameObject m_symmetryShapePrefab;
	private GameObject m_choiceNumPrefab;
	private GameObject m_findCircleCentePrefab;

	// define some struct
	private struct Correct
	{
		public string name;			//begin or circle
		public float angel;		// square angel
		public string RightWrong;	// C or W
	}
	/// <summary>
	/// Shared scratch value, overwritten by every TurnShape or ScaleCircle run.
	/// </summary>
	private Correct m_c;

	// Game Level var.
	private int m_currentLevel;
	/// <summary>
	/// One entry per test, indexed by m_currentTest; levels 0, 1, 3 and 4 store a child index of
	/// that level's prefab here.
	/// </summary>
	private int[] m_randomNum;		// random use to select random shape.
	/// <summary>
	/// Level 1 only: selects which of the clicked candidate's children supplies the radius
	/// position, angle and length.
	/// </summary>
	private int[] m_randomABC;
	/// <summary>
	/// Level 2 only: three distinct child indices under the prefab's "Circle" node for each test.
	/// </summary>
	private List<int>[] m_randomSquare;
	/// <summary>
	/// Level 3 only: for each test, the three "Choice" positions of the prefab in shuffled order.
	/// </summary>
	private List<Vector3>[] m_shapePos;
	/// <summary>
	/// Level 4 only: four distinct digits from 0 to 9 per test, one for each ChoiceNum button.
	/// </summary>
	private List<int>[] m_randomNumList;

	// define some lists
	private List<GameObject> m_choiceList = new List<GameObject>();	// store current choice
	/// <summary>
	/// Sizes every per-test array and is the denominator of the progress ratio in Finish.
	/// </summary>
	private const int m_maxTest = 7;
	/// <summary>
	/// Paired with m_lineEndPos by index: drawBundleLines draws line i from this list's entry i to
	/// the end list's entry i.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();	// The start pos of line ,has many GameObject because a circle has many line.
	private List<GameObject> m_lineEndPos = new List<GameObject>();		// The end pos of line.
	/// <summary>
	/// While true, Update redraws all lines every frame; while false, Update destroys the
	/// VectorCanvas object.
	/// </summary>
	private bool m_isDrawLine;							// Determines is should drawLine.
	/// <summary>
	/// Filled by Update once per frame during the radius spin; StartDrawCircle later joins
	/// consecutive samples into chords of the circle.
	/// </summary>
	private List<Vector3> m_pointPosList = new List<Vector3>();			// Record radius angle.
	private List<float> m_pointAngleList = new List<float>();			// Same as above.
	/// <summary>
	/// Update samples the spinning radius tip only while this is true; StartDrawCircle sets it for
	/// the 1.55 s spin.
	/// </summary>
	private bool m_rotateRadius;						// Has finished rotating once or not.

	private VectorLine line;
	/// <summary>
	/// Emptied and rebuilt on every drawBundleLines call, so only the current frame's lines exist.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();		// The lines is draw by unity render line.
	private Vector2[] linePoints = new Vector2[2] {Vector2.zero, Vector2.zero};	// The Vectrosity test lines.

	/// <summary>
	/// While true, MouseActions ignores the redo button and drops events from p_returnToLevels,
	/// p_info and p_gold.
	/// </summary>
	private bool m_controlRedo;				// Control the redo button can work or not when choice the use to draw circle radius.
	/// <summary>
	/// On tablets a touch-down stores the object here, and only a later "up" while it is still set
	/// commits the choice; an "exit" from that object clears it.
	/// </summary>
	private GameObject m_iosObj;				// Control use move finger from a examinee to another examinee in pad.

	#endregion

	/// <summary>
	/// @The concept of the circle game constructor.
	/// </summary>
	public TheConceptOfTheCircleManager()
	{

	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// Order matters: LoadFont and InitGameVariables read prefabs that LoadAssetBundle fills,
		// and BuildSectionUI indexes the arrays InitGameVariables creates, using m_currentTest.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// p_blocked comes from the base class; while it is set, neither line drawing nor radius
		// sampling runs.
		if (p_blocked)
		{
			return;
		}
		else
		{
			if(m_isDrawLine)
			{
				// Redrawn each frame because iTween keeps moving the endpoint objects.
				drawBundleLines(m_lineStartPos, m_lineEndPos);				// Start draw circle radius method.
			}
			else
			{
				if(GameObject.Find("VectorCanvas"))
				{
					Destroy(GameObject.Find("VectorCanvas"));			// If the current Vector draws over, then destory it for good performance.
				}
			}
			if (m_rotateRadius)
			{
				// Tip = pivot + length × (cos z, sin z), with length measured from the pivot to
				// the "Point" child; e.g. pivot (0,0), length 2, z = 90° gives about (0, 2, 0).
				Vector3 m_temp = new Vector3((m_rotate.transform.position.x+Vector3.Distance(m_rotate.transform.Find("Point").position,m_rotate.transform.position)*
				                              Mathf.Cos(m_rotate.transform.eulerAngles.z*Mathf.Deg2Rad)),
				                             (m_rotate.transform.position.y+Vector3.Distance(m_rotate.transform.Find("Point").position,m_rotate.transform.position)*
				                              Mathf.Sin(m_rotate.transform.eulerAngles.z*Mathf.Deg2Rad)),0);										// calculate every angle radius point
				m_pointPosList.Add(m_temp);
				// Angles are kept in step with the positions so the chord pass can turn m_radius
				// to match each sampled point.
				m_pointAngleList.Add(m_rotate.transform.eulerAngles.z);							// rotate angle to list.
			}
		}
	}

	/// <summary>
	/// Loads the asset bundle.
	/// </summary>
	override protected void LoadAssetBundle()
	{
		// Every prefab used later comes from the base class's p_assetBundle; a missing name leaves
		// its field null.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
		m_circleCenterPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_CircleCenter");
		m_radiusPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Radius");
		m_diameterPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Diameter");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Circle");
		m_randomInforPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Random");
		m_blueCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BlueCircle");
		m_blueRadiusPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BlueRadius");
		m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceSquare");
		m_greenLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_GreenLine");
		m_threeLevelPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ThreeLevel");
		m_fourLevelPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_FourLevel");
		m_choiceShapePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceShape");
		m_symmetryShapePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_SymmetryShape");
		m_fiveLevelPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_FiveLevel");
		m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceNum");
		m_twoLevelPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_TwoLevel");
		m_findCircleCentePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_FindCircleCente");
	}

	/// <summary>
	/// Loads the font.
	/// </summary>
	protected void LoadFont()
	{
		// Fonts are set on the prefabs, so every instance made afterwards inherits them; the
		// renderer also gets the font's material because TextMesh draws its glyphs from that
		// material's texture.
		Font m_tempFont = ResourceManager.Instance.defaultChineseFont;
		m_twoLevelPrefab.GetComponent<TextMesh>().font = m_tempFont;
		m_twoLevelPrefab.GetComponent<MeshRenderer>().material = m_tempFont.material;
		m_threeLevelPrefab.GetComponent<TextMesh>().font = m_tempFont;
		m_threeLevelPrefab.GetComponent<MeshRenderer>().material = m_tempFont.material;
		m_fourLevelPrefab.GetComponent<TextMesh>().font = m_tempFont;
		m_fourLevelPrefab.GetComponent<MeshRenderer>().material = m_tempFont.material;
		m_fiveLevelPrefab.GetComponent<TextMesh>().font = m_tempFont;
		m_fiveLevelPrefab.GetComponent<MeshRenderer>().material = m_tempFont.material;
		// Each child of "W" is expected to have Num/0, Num/1 and Num/2; a missing path makes Find
		// return null and GetComponent then throws.
		for (int i = 0; i < m_findCircleCentePrefab.transform.Find("W").childCount; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				m_findCircleCentePrefab.transform.Find("W/"+i+"/Num/"+j).GetComponent<TextMesh>().font = m_tempFont;
				m_findCircleCentePrefab.transform.Find("W/"+i+"/Num/"+j).GetComponent<MeshRenderer>().material = m_tempFont.material;
			}
		}
		for (int i = 0; i < 3; i++)
		{
			m_findCircleCentePrefab.transform.Find("C/Num/"+i).GetComponent<TextMesh>().font = m_tempFont;
			m_findCircleCentePrefab.transform.Find("C/Num/"+i).GetComponent<MeshRenderer>().material = m_tempFont.material;
		}
	}

	/// <summary>
	/// Intial the game variable.
	/// </summary>
	override protected void InitGameVariables()
	{
		// Only levels 0 to 4 have branches below; any other level leaves every per-test entry at
		// its default.
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomNum = new int[m_maxTest];
		m_randomABC = new int[m_maxTest];
		m_randomSquare = new List<int>[m_maxTest];
		m_shapePos = new List<Vector3>[m_maxTest];
		m_randomNumList = new List<int>[m_maxTest];

		// Scratch values shared by the branches: temp is a random pick or count, temp2 and temp3
		// are tallies, temp4 is a found flag and temp5 holds used slots.
		int temp = 0;
		int temp2 = 0;
		int temp3 = 0;
		bool temp4 = false;
		List<int> temp5 = new List<int>();
		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel ==0)
			{
				// Random.Range with int arguments excludes the upper bound, so this picks a child
				// index from 0 to childCount - 1.
				m_randomNum[i] = UnityEngine.Random.Range(0, m_randomInforPrefab.transform.childCount);
				// If random shape is same to last one, then regenerate again.
				if ((i != 0) && 
				    (m_randomNum[i] == m_randomNum[i - 1]))
				{
					// Decrementing i and then continuing makes the for loop roll the same slot
					// again.
					i--;
					continue;
				}
			}
			else if (m_currentLevel == 1)
			{
				m_randomNum[i] = UnityEngine.Random.Range(0, m_findCircleCentePrefab.transform.Find("W").childCount);
				// Picks 0, 1 or 2.
				m_randomABC[i] = UnityEngine.Random.Range(0, 3);
				if ((i != 0 ) &&(m_randomNum[i]== m_randomNum[i-1]))
				{
					i--;
					continue;
				}
			}
			else if (m_currentLevel == 2)
			{
				temp2 = 0;
				temp3 = 0;
				m_randomSquare[i] = new List<int>();

				// Rejection sampling draws three distinct indices, so "Circle" needs at least
				// three children.
				for (int j = 0; j < 3; j++)
				{
					temp = UnityEngine.Random.Range(0, m_choiceSquarePrefab.transform.Find("Circle").childCount);
					while (m_randomSquare[i].Contains(temp))
					{
						temp = UnityEngine.Random.Range(0, m_choiceSquarePrefab.transform.Find("Circle").childCount);
					}
					m_randomSquare[i].Add(temp);
				}
				// temp2 counts chosen circles whose first child is named "W", and temp3 counts the
				// rest.
				for (int j = 0; j < m_randomSquare[i].Count; j++)
				{
					if (m_choiceSquarePrefab.transform.Find("Circle/"+m_randomSquare[i][j]).GetChild(0).name== "W")
					{
						temp2++;
					}
					else
					{
						temp3++;
					}
				}
				// Of the four possible tallies (3,0), (0,3), (2,1) and (1,2), only (2,1) survives,
				// so each kept test has exactly two "W" circles and one other.
				if ((temp2 == 3)
				    ||(temp3 == 3)
				    ||((temp2 == 1)&& (temp3 == 2)))
				{
					i--;
					continue;
				}
			}
			else if (m_currentLevel == 3)
			{
				temp = 0;
				m_shapePos[i] = new List<Vector3>();
				m_randomNum[i] = UnityEngine.Random.Range(0, m_choiceShapePrefab.transform.childCount);
				if ((i != 0) && (m_randomNum[i] == m_randomNum[i - 1]))
				{
					i--;
				}

				// Three distinct draws from 0 to 2 form a permutation, so the three Choice
				// positions are stored shuffled, e.g. draws 2, 0, 1 store the positions of
				// Choice/2, Choice/0 and Choice/1.
				temp5.Clear();
				for (int k = 0; k < 3; k++)
				{
					temp = UnityEngine.Random.Range(0, 3);
					while (temp5.Contains(temp))
					{
						temp = UnityEngine.Random.Range(0, 3);
					}
					temp5.Add(temp);
					m_shapePos[i].Add(m_choiceShapePrefab.transform.Find(m_randomNum[i] + "/Choice/" + temp).position);
				}
			}
			else if (m_currentLevel == 4)
			{
				temp4 = false;
				m_randomNumList[i] = new List<int>();
				// The exclusive upper bound of childCount - 1 means the prefab's last child is
				// never picked.
				m_randomNum[i] = UnityEngine.Random.Range(0, m_symmetryShapePrefab.transform.childCount-1);
				// Four distinct digits from 0 to 9 for the four answer buttons.
				for (int k = 0; k < 4; k++)
				{
					temp = UnityEngine.Random.Range(0, 10);
					while (m_randomNumList[i].Contains(temp))
					{
						temp = UnityEngine.Random.Range(0, 10);
					}
					m_randomNumList[i].Add(temp);
				}
				// temp now holds the chosen shape's child count, and temp4 records whether that
				// count is among the four digits.
				temp = m_symmetryShapePrefab.transform.Find(m_randomNum[i].ToString()).childCount;
				for (int k = 0; k < m_randomNumList[i].Count; k++)
				{
					if (m_randomNumList[i].Contains(temp))
					{
						temp4 = true;
						break;
					}
				}
				// && binds tighter than ||, so a roll is retried when it repeats the previous
				// shape, or on any index when the count is missing; e.g. a shape with 3 children
				// passes with {7,3,0,5} and retries with {1,2,4,6}.
				if ((i != 0) && 
				    (m_randomNum[i] == m_randomNum[i - 1])|| temp4 == false)
				{
					i--;
					continue;
				}
			}
		}
	}
	
	/// <summary>
	/// Build the section UI.
	/// </summary>
	override protected void BuildSectionUI()
	{
		// Runs from Start and again from each NewTest, and always builds test m_currentTest.
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3(p_player.transform.position.x, -4, 0);

		// Objects under m_parent are destroyed together by NewTest, and MouseActions treats any
		// direct child of it as a clickable choice.
		m_parent = new GameObject("Parent");
		// Instantiate the game symbol into game.
		if (m_currentLevel== 0)
		{
			m_circleCenter = Instantiate(m_circleCenterPrefab);
			m_circleCenter.name = "CircleCenter";
			m_circleCenter.transform.SetParent(m_parent.transform);
			// Alpha starts at 0 so StartDrawCircle can fade the center in with iTween.ColorTo.
			m_circleCenter.GetComponent<SpriteRenderer>().material.color = new Vector4(1, 1, 1, 0);
		}
		else if(m_currentLevel ==1)
		{
			m_twoLevel=Instantiate(m_twoLevelPrefab);
			m_twoLevel.name = "TwoLevel";

			m_findCircleCente= Instantiate(m_findCircleCentePrefab);
			m_findCircleCente.name = "FindCircleCente";

			// Only the chosen wrong candidate is activated; it and "C" get a collider and
			// OnMouseAction so they receive mouse events, and both are moved under m_parent only
			// after the path lookups that need them under m_findCircleCente.
			m_findCircleCente.transform.Find("W/"+m_randomNum[m_currentTest]).gameObject.SetActive(true);
			m_findCircleCente.transform.Find("C").gameObject.AddComponent<CircleCollider2D>();
			m_findCircleCente.transform.Find("C").gameObject.AddComponent<OnMouseAction>();
			m_findCircleCente.transform.Find("W/"+m_randomNum[m_currentTest]).gameObject.AddComponent<CircleCollider2D>();
			m_findCircleCente.transform.Find("W/"+m_randomNum[m_currentTest]).gameObject.AddComponent<OnMouseAction>();
			
			m_findCircleCente.transform.Find("C").SetParent(m_parent.transform);
			m_findCircleCente.transform.Find("W/"+m_randomNum[m_currentTest]).SetParent(m_parent.transform);

			m_blueCircle = Instantiate(m_blueCirclePrefab);
			m_blueCircle.name = "BlueCircle";
			m_blueCircle.transform.SetParent(m_parent.transform);
			m_blueCircle.SetActive(false);
			// Hidden until StartDrawCircle finishes on level 1, then scaled to the drawn radius.
			m_blueCircle.GetComponent<SpriteRenderer>().sortingOrder = 3;
		}
		else if (m_currentLevel == 2)
		{
			for (int i = 0; i < 3; i++)
			{
				m_choiceSquare = Instantiate(m_choiceSquarePrefab);
				m_choiceSquare.name = i.ToString();
				// x = (i - 1) × (width + 0.5) spaces the three squares around 0; with a width of 2
				// they sit at -2.5, 0 and 2.5, all at y = 2.5.
				m_choiceSquare.transform.position = new Vector3((i - 1) * (m_choiceSquare.GetComponent<SpriteRenderer>().bounds.size.x + 0.5f), 2.5f, 0);
				// Naming each square by its index lets ScaleCircle parse the name back into an
				// index into m_randomSquare.
				m_choiceSquare.transform.Find("Circle/"+m_randomSquare[m_currentTest][i]).gameObject.SetActive(true);
				m_choiceSquare.transform.SetParent(m_parent.transform);
				m_choiceList.Add(m_choiceSquare);
			}
			m_greenLine = Instantiate(m_greenLinePrefab);
			m_greenLine.name = "GreenLine";
			m_greenLine.SetActive(false);

			m_threeLevel = Instantiate(m_threeLevelPrefab);
			m_threeLevel.name = "ThreeLevel";
		}
		else if (m_currentLevel == 3)
		{
			m_fourLevel = Instantiate(m_fourLevelPrefab);
			m_fourLevel.name = "FourLevel";
			m_choiceShape = Instantiate(m_choiceShapePrefab);
			m_choiceShape.name = "ChoiceShape";
			
			m_choiceShape.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject.SetActive(true);
			for (int i = 0; i < 3; i++)
			{
				// Moves the three choices to their shuffled positions and makes each clickable;
				// m_choiceList lets MouseActions hide the ones not chosen.
				m_choiceShape.transform.Find(m_randomNum[m_currentTest]+"/Choice/" + i ).position = m_shapePos[m_currentTest][i];
				m_choiceShape.transform.Find(m_randomNum[m_currentTest] + "/Choice/" + i).gameObject.AddComponent<BoxCollider2D>();
				m_choiceShape.transform.Find(m_randomNum[m_currentTest] + "/Choice/" + i).gameObject.AddComponent<OnMouseAction>();
				m_choiceList.Add(m_choiceShape.transform.Find(m_randomNum[m_currentTest] + "/Choice/" + i).gameObject);
			}
		}
		else if (m_currentLevel == 4)
		{
			m_fiveLevel = Instantiate(m_fiveLevelPrefab);
			m_fiveLevel.name = "FiveLevel";
			m_symmetryShape = Instantiate(m_symmetryShapePrefab);
			m_symmetryShape.name = "SymmetryShape";
			m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject.SetActive(true);
			m_choiceNum = Instantiate(m_choiceNumPrefab);
			m_choiceNum.name = "ChoiceNum";
			for (int i = 0; i < 4; i++)
			{
				// Button i shows digit m_randomNumList[test][i]; the buttons keep their prefab
				// names "0" to "3", which ShowSymmetry parses back.
				m_choiceNum.transform.Find(i+"/Num/" + m_randomNumList[m_currentTest][i]).gameObject.SetActive(true);
				m_choiceList.Add(m_choiceNum.transform.Find(i+"").gameObject);
			}
		}
		
		if(m_currentLevel == 0)
		{
			m_radius = Instantiate(m_radiusPrefab);
			m_radius.name = "Radius";
			m_radius.SetActive(false);
			m_radius.transform.SetParent(m_parent.transform);
			
			m_diameter = Instantiate(m_diameterPrefab);
			m_diameter.name = "Diameter";
			m_diameter.GetComponent<SpriteRenderer>().material.color = new Vector4(1, 1, 1, 0);
			m_diameter.transform.SetParent(m_parent.transform);
		}
		else if (m_currentLevel == 1)
		{
			// Level 1 uses the blue radius, hidden until StartDrawCircle ends.
			m_radius = Instantiate(m_blueRadiusPrefab);
			m_radius.name = "Radius";
			m_radius.SetActive(false);
			m_radius.transform.SetParent(m_parent.transform);
		}
		if(m_currentLevel ==0)
		{
			m_circle = Instantiate(m_circlePrefab);
			m_circle.name = "Circle";
			m_circle.transform.SetParent(m_parent.transform);
			m_circle.SetActive(false);
		}
		if(m_currentLevel ==0)
		{
			m_randomInfor = Instantiate(m_randomInforPrefab);
			m_randomInfor.name = "RandomInfor";
			m_randomInfor.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject.SetActive(true);
			// The prompt stays hidden until the circle drawing ends and StartDrawCircle activates
			// it.
			m_randomInfor.SetActive(false);
		}
		// Level 0 starts the drawing at once with no sender; level 1 waits for a click and passes
		// the clicked candidate.
		if(m_currentLevel==0)
		{
			// Begin draw circle.
			StartCoroutine(StartDrawCircle(null));
		}
	}
	
	/// <summary>
	/// Mouse on trigger actions.
	/// </summary>
	/// <param name="sender">mouse enter/exit game object.</param>
	/// <param name="eventString">enter,exit or down.</param>
	override protected void MouseActions(GameObject sender, string eventString)
	{
		// Drops every event during an animation, and the navigation buttons while redo is locked,
		// before the base class sees them.
		if (m_duringAnimation || (m_controlRedo && (sender == p_returnToLevels || sender == p_info || sender == p_gold)))
		{
			return;
		}
		// The base handling may set p_blocked, so the check after it must come second.
		base.MouseActions(sender,eventString);
		if (p_blocked)
		{
			return;
		}
		else
		{
			if (sender == p_redo && eventString == "down" && !m_controlRedo)
			{
				RedoCurrentTest();
			}
			// Choices are direct children of m_parent (levels 0 to 2), of the shape's Choice node
			// (level 3) or of m_choiceNum (level 4); each needs an "Enter" child for its
			// highlight.
			if (sender.transform.parent == m_parent.transform
			    || (m_currentLevel==3 && sender.transform.parent== m_choiceShape.transform.Find(m_randomNum[m_currentTest].ToString()+"/Choice"))
			    || (m_currentLevel==4 && sender.transform.parent== m_choiceNum.transform))
			{
				// The hover highlight is shown only off tablets, where a pointer can hover.
				if (eventString == "enter" && !ResourceManager.Instance.isTablet)
				{
					sender.transform.Find("Enter").gameObject.SetActive(true);
				}
				if (eventString == "exit")
				{
					sender.transform.Find("Enter").gameObject.SetActive(false);
					if(ResourceManager.Instance.isTablet && sender == m_iosObj)
					{
						m_iosObj= null;
					}
				}
				// On tablets a press only highlights and records the object; the commit waits for
				// "up".
				if(ResourceManager.Instance.isTablet && eventString == "down")
				{
					sender.transform.Find("Enter").gameObject.SetActive(true);
					m_iosObj= sender;
				}
				else if((!ResourceManager.Instance.isTablet && eventString == "down")
				        || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
				{
					// Right answer can not use up instruction animation, wrong answer can use instruction animation.
					m_duringAnimation = true;	// block the user input.
					// Redo is locked as well as input; NewTest unlocks both.
					m_controlRedo = true;
					sender.transform.Find("Enter").gameObject.SetActive(false);

					if (m_currentLevel == 0)
					{
						// Level 0: shows the choice's "Show" overlay, then JudgeRightWrong
						// decides.
						sender.transform.Find("Show").gameObject.SetActive(true);
						StartCoroutine(JudgeRightWrong(sender));
					}
					else if(m_currentLevel ==1)
					{
						// Level 1: hides whichever candidate was not clicked.
						if(sender.name == "C")
						{
							m_parent.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject.SetActive(false);
						}
						else
						{
							m_parent.transform.Find("C").gameObject.SetActive(false);
						}
						// The radius copies the position and angle of the candidate's child
						// m_randomABC, and its x scale = length / prefab width + 0.02; e.g. length
						// 1.5 and width 1 give 1.52.
						m_radius.transform.position= sender.transform.GetChild(m_randomABC[m_currentTest]).position;
						m_blueCircle.transform.position = sender.transform.position;

						m_radius.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_radius.transform.localEulerAngles = sender.transform.GetChild(m_randomABC[m_currentTest]).localEulerAngles;
						m_radius.transform.localScale = new Vector3(Vector3.Distance(sender.transform.GetChild(m_randomABC[m_currentTest]).Find("Point").position, sender.transform.GetChild(m_randomABC[m_currentTest]).position)/m_blueRadiusPrefab.GetComponent<Renderer>().bounds.size.x + 0.02f, 1, 1);
						StartCoroutine(StartDrawCircle(sender));
					}
					else if (m_currentLevel == 2)
					{
						// Level 2: hides the other squares, then moves the chosen one to the
						// origin with ScaleCircle named as iTween's oncomplete callback on this
						// object.
						for (int i = 0; i < m_choiceList.Count; i++)
						{
							if (m_choiceList[i] != sender)
							{
								m_choiceList[i].SetActive(false);
							}
						}
						// Move the selected circle to point of origin in the coordinate system
						iTween.MoveTo(sender, iTween.Hash("x", 0, "y", 0, "time", 0.8f, "EaseType", "linear", "oncomplete", "ScaleCircle", "oncompletetarget", this.gameObject, "oncompleteparams", sender));
						
					}
					else if(m_currentLevel == 3)
					{	
						// Level 3: turns off colliders and mouse scripts on all choices so nothing
						// can be clicked twice; the chosen one hides only its own sprite while its
						// child 1 moves to "Base", with TurnShape as the completion callback.
						for (int i = 0; i < m_choiceList.Count; i++)
						{
							if (m_choiceList[i] != sender)
							{
								m_choiceList[i].SetActive(false);
							}
							else
							{
								m_choiceList[i].GetComponent<SpriteRenderer>().enabled= false;
							}
							m_choiceList[i].GetComponent<BoxCollider2D>().enabled = false;
							m_choiceList[i].GetComponent<OnMouseAction>().enabled = false;
						}
						iTween.MoveTo(sender.transform.GetChild(1).gameObject, iTween.Hash("position", m_choiceShape.transform.Find(m_randomNum[m_currentTest] + "/Base").position, "time", 0.8f, "EaseType", "linear", "oncomplete", "TurnShape", "oncompletetarget", this.gameObject, "oncompleteparams", sender.transform.GetChild(1).gameObject));
					}
					else if(m_currentLevel==4)
					{
						// Level 4: the same lock-out as level 3, then ShowSymmetry plays the
						// reveal.
						for (int i = 0; i < m_choiceList.Count; i++)
						{
							if (m_choiceList[i] != sender)
							{
								m_choiceList[i].SetActive(false);
							}
							else
							{
								m_choiceList[i].GetComponent<SpriteRenderer>().enabled= false;
							}
							m_choiceList[i].GetComponent<BoxCollider2D>().enabled = false;
							m_choiceList[i].GetComponent<OnMouseAction>().enabled = false;
						}
						StartCoroutine(ShowSymmetry(sender));
					}
				}
			}
		}
	}
	
	#region customized section methods
	/// <summary>
	/// m_currentTest is left unchanged, so the rebuilt test reuses the same pre-rolled content.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	
	/// <summary>
	/// Clears the lists so no choices or samples carry over, and clears both flags so input works
	/// again once the UI is rebuilt.
	/// </summary>
	override protected void NewTest()
	{
		Destroy(m_parent);
		Destroy(m_randomInfor);
		Destroy(m_greenLine);
		Destroy(m_choiceShape);
		Destroy(m_symmetryShape);
		Destroy(m_choiceNum);
		Destroy(m_threeLevel);
		Destroy(m_fourLevel);
		Destroy(m_fiveLevel);
		Destroy(m_twoLevel);
		Destroy(m_findCircleCente);

		m_choiceList.Clear();
		m_pointAngleList.Clear();
		m_pointPosList.Clear();

		m_duringAnimation = false;
		m_controlRedo = false;
		
		BuildSectionUI();
	}
	
	/// <summary>
	/// Calls straight through to the base implementation.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Progress = tests passed / m_maxTest; e.g. the third success gives 3 / 7 ≈ 0.43, and a
	/// failure leaves m_currentTest and the progress unchanged.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			
			float progress = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		// Play some animation on failure
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	
	/// <summary>
	/// Reveals each part of the chosen shape 0.5 s apart, hides their Bg and Num children, shows
	/// the ShowNum label named after the part count and flies it next to the chosen digit.
	/// </summary>
	IEnumerator ShowSymmetry(GameObject m_sender)
	{
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).childCount; i++)
		{
			m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).GetChild(i).gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
		}
		for (int i = 0; i < m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).childCount; i++)
		{
			m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).GetChild(i).Find("Bg").gameObject.SetActive(false);
			m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).GetChild(i).Find("Num").gameObject.SetActive(false);
		}
		m_symmetryShape.transform.Find("ShowNum/"+m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).childCount).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		// int.Parse(m_sender.name) turns the button name "0" to "3" into its index in
		// m_randomNumList.
		iTween.MoveTo(m_symmetryShape.transform.Find("ShowNum/"+m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).childCount).gameObject, iTween.Hash("x", m_choiceNum.transform.Find(m_sender.name+"/Num/"+m_randomNumList[m_currentTest][int.Parse(m_sender.name)]).position.x+0.5f,"y",m_choiceNum.transform.Find(m_sender.name+"/Num/"+m_randomNumList[m_currentTest][int.Parse(m_sender.name)]).position.y,"time",1f,"EaseType","linear"));
		yield return new WaitForSeconds(1.05f);

		// Both objects were found by name, so the names match exactly when the chosen digit equals
		// the part count; e.g. a 4-part shape and a button showing 4.
		if (m_choiceNum.transform.Find(m_sender.name+"/Num/"+m_randomNumList[m_currentTest][int.Parse(m_sender.name)]).gameObject.name == m_symmetryShape.transform.Find("ShowNum/"+m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).childCount).gameObject.name)
		{
			// On a match the label slides the last 0.5 units onto the digit.
			iTween.MoveTo(m_symmetryShape.transform.Find("ShowNum/"+m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).childCount).gameObject, iTween.Hash("x", m_choiceNum.transform.Find(m_sender.name+"/Num/"+m_randomNumList[m_currentTest][int.Parse(m_sender.name)]).position.x,"time",0.5f,"EaseType","linear"));
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			// On a mismatch the label drops off screen, and the beacon is placed 0.5 right of it.
			iTween.MoveTo(m_symmetryShape.transform.Find("ShowNum/"+m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).childCount).gameObject, iTween.Hash("y",-5f,"time",1f,"EaseType","linear"));
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_symmetryShape.transform.Find("ShowNum/"+m_symmetryShape.transform.Find(m_randomNum[m_currentTest].ToString()).childCount).position.x+0.5f,0,0);
			Finish();
		}
	}
	
	/// <summary>
	/// The sender's name must have the form "&lt;dir&gt;_&lt;C or W&gt;": "Right" flips around y,
	/// anything else flips around x, and "C" marks the answer correct; a name without '_' makes
	/// m_split[1] throw.
	/// </summary>
	IEnumerator TurnShape(GameObject m_sender)
	{
		string m_str = m_sender.name;
		string[] m_split = m_str.Split('_');
		m_c.name = m_split[0];
		m_c.RightWrong = m_split[1];
		
		if (m_c.name == "Right")
		{
			iTween.RotateTo(m_sender, iTween.Hash("y",-180,"time",1f,"EaseType","linear"));
		}
		else
		{
			iTween.RotateTo(m_sender, iTween.Hash("x",-180,"time",1f,"EaseType","linear"));
		}
		// Waiting 1.05 s outlasts the 1 s flip, so the result shows only after the turn.
		yield return new WaitForSeconds(1.05f);
		if(m_c.RightWrong =="C")
		{
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			m_sender.GetComponent<SpriteRenderer>().color = Color.red;
			iTween.MoveTo(m_sender, iTween.Hash("y",-5f,"time",1f,"EaseType","linear"));
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			if (m_c.name == "Right")
			{
				p_beaconMiddle.transform.position = new Vector3(m_sender.transform.position.x,0,0);
			}
			else
			{
				// Shapes not named "Right" get the beacon at their left edge plus 0.5.
				p_beaconMiddle.transform.position = new Vector3(m_sender.transform.position.x - m_sender.GetComponent<Renderer>().bounds.size.x * 0.5f +0.5f,0,0);
			}
			Finish();
		}
	}
	
	/// <summary>
	/// Parses the square's index from its name, hides its sprite and grows the chosen circle to
	/// scale 1 before the green line tests it.
	/// </summary>
	IEnumerator ScaleCircle(GameObject m_sender)
	{
		m_sender.GetComponent<SpriteRenderer>().enabled = false;
		int m_temp = int.Parse(m_sender.name);
		
		yield return new WaitForSeconds(0.3f);

		iTween.ScaleTo(m_sender.transform.Find("Circle/"+m_randomSquare[m_currentTest][m_temp]).gameObject, iTween.Hash("x", 1,"y",1, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.51f);

		m_greenLine.SetActive(true);
		// A first child named "W" always fails: the line turns to 90, drops to y = -3.5 and the
		// beacon goes to a fixed x of -1.37.
		if (m_sender.transform.Find("Circle/"+m_randomSquare[m_currentTest][m_temp]).GetChild(0).name== "W")
		{
			iTween.RotateTo(m_greenLine,iTween.Hash("z",90,"time",1f,"EaseType","linear"));
			yield return new WaitForSeconds(1f);
			iTween.MoveTo(m_greenLine, iTween.Hash("y", -3.5f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(-1.37f,0,0);
			Finish();
		}
		else
		{
			string m_str = m_sender.transform.Find("Circle/"+m_randomSquare[m_currentTest][m_temp]).GetChild(0).name;
			string[] m_split = m_str.Split('_');
			m_c.name = m_split[0];
			// Any other first child is named "<name>_<angle>", and the angle is brought into 0 to
			// 90 by subtracting a multiple of 90; e.g. 300 → 30, 200 → 20, 135 → 45, and exactly
			// 270 → 90.
			m_c.angel = float.Parse(m_split[1]);
			if (m_c.angel > 270)
			{
				iTween.RotateTo(m_greenLine, iTween.Hash("z", m_c.angel - 270, "time", 1f, "EaseType", "linear"));
			}
			else if(m_c.angel> 180)
			{
				iTween.RotateTo(m_greenLine, iTween.Hash("z", m_c.angel - 180, "time", 1f, "EaseType", "linear"));
			}
			else if(m_c.angel > 90)
			{
				iTween.RotateTo(m_greenLine, iTween.Hash("z", m_c.angel - 90, "time", 1f, "EaseType", "linear"));
			}
			else
			{
				iTween.RotateTo(m_greenLine, iTween.Hash("z", m_c.angel, "time", 1f, "EaseType", "linear"));
			}
			// Every non-"W" circle counts as correct once the line has turned.
			yield return new WaitForSeconds(1);
			m_currentTestIsCorrect = true;
			Finish();
		}
	}
	
	/// <summary>
	/// In phase one a temporary object moves from the radius pivot to its tip while Update draws
	/// the radius line, and a copy of the radius spins -360° while Update samples its tip; in phase
	/// two each sample becomes a chord whose end moves to the next sample, tracing the circle.
	/// </summary>
	IEnumerator StartDrawCircle(GameObject m_sender)
	{
		// Level 0 has no click to lock input, so it locks here and fades in the center first.
		if (m_currentLevel == 0 )
		{
			m_controlRedo=true;
			m_duringAnimation = true;
			iTween.ColorTo (m_circleCenter, iTween.Hash ("a",1,"time",0.5f));
			yield return new WaitForSeconds(0.51f);
		}
		
		// Create a temp GameObject in order to draw circle radius.
		GameObject m_temp = new GameObject();
		m_temp.transform.position = m_radius.transform.position;
		m_lineStartPos.Add(m_temp);
		m_lineEndPos.Add(m_radius);
		m_isDrawLine = true;
		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			iTween.MoveTo(m_lineStartPos[i], iTween.Hash("position", m_radius.transform.Find("Point").position, "time", 1.5f, "EaseType", "linear"));
		}
		
		// Start rotate radius
		if (m_currentLevel == 0)
		{
			m_rotate = Instantiate(m_radiusPrefab);
		}
		else if (m_currentLevel == 1)
		{
			m_rotate = Instantiate(m_blueRadiusPrefab);
		}

		// Order -1 draws the spinning copy below the other sprites.
		m_rotate.GetComponent<SpriteRenderer>().sortingOrder = -1;
		m_rotate.transform.position = m_radius.transform.position;
		m_rotate.transform.localEulerAngles = m_radius.transform.localEulerAngles;
		if (m_currentLevel == 1)
		{
			// Uses the same length formula as MouseActions, so the copy matches m_radius.
			m_rotate.transform.localScale = new Vector3(Vector3.Distance(m_sender.transform.GetChild(m_randomABC[m_currentTest]).Find("Point").position, m_sender.transform.GetChild(m_randomABC[m_currentTest]).position)/m_blueRadiusPrefab.GetComponent<Renderer>().bounds.size.x + 0.02f, 1, 1);
		}
		m_rotateRadius = true;
		iTween.RotateAdd(m_rotate, iTween.Hash("z", -360f, "time", 1.5f, "EaseType", "linear"));
		// 1.55 s lets the 1.5 s spin finish before sampling stops.
		yield return new WaitForSeconds(1.55f);
		Destroy(m_rotate);
	
		m_rotateRadius = false;
		m_radius.SetActive(true);
		m_isDrawLine = false;
		// Removes phase one's temporary start objects; m_radius was only an end and is kept.
		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();

		// Separate start and end objects per sample, so the starts stay fixed while the ends move.
		for (int i = 0; i < m_pointPosList.Count; i++)
		{
			m_temp= new GameObject(i.ToString());
			m_temp.transform.position= m_pointPosList[i];
			m_lineStartPos.Add(m_temp);
		}
		for (int i = 0; i < m_pointPosList.Count; i++)
		{
			GameObject m_Temp = new GameObject(i.ToString());
			m_Temp.transform.position= m_pointPosList[i];
			m_lineEndPos.Add(m_Temp);
		}
		m_isDrawLine = true;
		// One chord per sample, 0.05 s each, with the last one wrapping back to sample 0; e.g. 90
		// samples take about 4.5 s.
		for (int i = 0; i < m_lineEndPos.Count; i++)
		{
			if (i + 1 < m_pointPosList.Count)
			{
				iTween.MoveTo(m_lineEndPos[i], iTween.Hash("position", m_pointPosList[i + 1], "time", 0.05f, "EaseType", "linear"));
			}
			else
			{
				iTween.MoveTo(m_lineEndPos[i], iTween.Hash("position", m_pointPosList[0], "time", 0.05f, "EaseType", "linear"));
			}
			// m_radius follows the next sampled angle; there is no turn after the last sample.
			if (i < m_pointAngleList.Count - 1)
			{
				iTween.RotateTo(m_radius, iTween.Hash("z", m_pointAngleList[i + 1], "time", 0.05, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.05f);
		}
		
		// Draw circle animation end.
		if (m_currentLevel == 0)
		{
			// Level 0 enables the colliders on the center, radius, diameter and circle so they
			// become choices, then unlocks input.
			m_circle.SetActive(true);
			m_circleCenter.GetComponent<CircleCollider2D>().enabled = true;
			m_circleCenter.GetComponent<OnMouseAction>().enabled = true;
			m_radius.GetComponent<BoxCollider2D>().enabled = true;
			m_radius.GetComponent<OnMouseAction>().enabled = true;
			m_diameter.GetComponent<BoxCollider2D>().enabled = true;
			m_diameter.GetComponent<OnMouseAction>().enabled = true;
			m_circle.GetComponent<PolygonCollider2D>().enabled = true;
			m_circle.GetComponent<OnMouseAction>().enabled = true;
			m_controlRedo = false;
			m_duringAnimation = false;
		}
		else if(m_currentLevel == 1)
		{
			m_blueCircle.SetActive(true);
			// The circle's scale = radius length / blue radius sprite width + 0.03, and the
			// candidate and radius are reparented under it so they fall with it on failure.
			float m_radiusLength= Vector3.Distance(m_radius.transform.Find("Point").position, m_radius.transform.position);
			float m_radiusX = m_blueRadiusPrefab.GetComponent<Renderer>().bounds.size.x;
			float m_scale = m_radiusLength/m_radiusX;
			m_blueCircle.transform.localScale = new Vector3(m_scale +0.03f,m_scale+0.03f,1); 
			m_sender.transform.SetParent(m_blueCircle.transform);
			m_radius.transform.SetParent(m_blueCircle.transform);
		}

		// Removes phase two's endpoint objects.
		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		for (int i = 0; i < m_lineEndPos.Count; i++)
		{
			Destroy(m_lineEndPos[i]);
		}
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		
		if(m_currentLevel ==0)
		{
			// Level 0 fades the diameter in, then shows the prompt and waits for a click.
			iTween.ColorTo(m_diameter, iTween.Hash("a", 1, "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			m_randomInfor.SetActive(true);
		}
		else if(m_currentLevel==1)
		{
			// On level 1 only "C" is correct; any other candidate flashes red, blue, red, then
			// falls, with the beacon at the circle's left edge.
			if (m_sender.name == "C")
			{
				m_currentTestIsCorrect= true;
				Finish();
			}
			else
			{
				m_blueCircle.GetComponent<SpriteRenderer>().color = Color.red;
				yield return new WaitForSeconds(0.3f);
				m_blueCircle.GetComponent<SpriteRenderer>().color = Color.blue;
				yield return new WaitForSeconds(0.3f);
				m_blueCircle.GetComponent<SpriteRenderer>().color= Color.red;
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(m_blueCircle, iTween.Hash("y", -4f, "time", 1f, "EaseType", "linear"));
				yield return new WaitForSeconds(1f);
				m_currentTestIsCorrect= false;
				p_beaconMiddle.transform.position = new Vector3(m_blueCircle.transform.position.x - 0.5f * m_blueCircle.GetComponent<SpriteRenderer>().bounds.size.x,0,0);
				Finish();
			}
		}
	}
	
	/// <summary>
	/// Fades the choice's Show background, floats the prompt 0.5 above Show's first child, then
	/// compares names: the prompt was found by m_randomNum, so a match means the right child.
	/// </summary>
	IEnumerator JudgeRightWrong(GameObject m_sender)
	{
		iTween.ColorTo(m_sender.transform.Find("Show").Find("Bg").gameObject, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.5f);
		
		// Order 6 keeps the moving prompt above the choices.
		m_randomInfor.transform.Find(m_randomNum[m_currentTest].ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
		iTween.MoveTo(m_randomInfor.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject, iTween.Hash("x", m_sender.transform.Find("Show").GetChild(0).position.x, "y", m_sender.transform.Find("Show").GetChild(0).position.y + 0.5f, "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.85f);
		
		if (m_sender.transform.Find("Show").GetChild(0).gameObject.name == m_randomInfor.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject.name)
		{
			// On a match the prompt settles the last 0.5 onto the choice.
			iTween.MoveTo(m_randomInfor.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject, iTween.Hash("y", m_sender.transform.Find("Show").GetChild(0).position.y, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect= true;
			Finish();
		}
		else
		{
			// On a mismatch the prompt drops to y = -5.5, and the beacon is placed at its x.
			iTween.MoveTo(m_randomInfor.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 1f, "EaseType", "linear"));
			yield return new WaitForSeconds(1);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_randomInfor.transform.Find(m_randomNum[m_currentTest].ToString()).position.x,0,0);
			Finish();
		}
	}
	#endregion
	#region Vectrosity Draw Lines
	/// <summary>
	/// This method can draw more than one line in one time.Use to do some line animation.
	/// Use this method must have two list. tempStart store start GameObject, tempEnd store end GameObject
	/// </summary>
	/// <param name="tempStart">Temporary start.</param>
	/// <param name="tempEnd">Temporary end.</param>
	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		// Rebuilds every line each call, one per index of tempEnd, reading tempStart[i], so the
		// start list must be at least as long.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		// Level 0 uses purple at width 0.2 and level 1 uses blue at 0.075; other levels keep new
		// Color(), which is all zeros.
		Color lineColor = new Color();
		float lineWidth = 0.075f;
		if (m_currentLevel == 0)
		{
			lineColor= new Vector4(1, 0, 1, 1); // The Vectrosity line color is purple.
			lineWidth = 0.2f;
		}
		else if (m_currentLevel == 1)
		{
			lineColor = new Vector4(0, 0, 1, 1); // The Vectrosity line color is blue.
		}
		for (int i = 0; i < tempEnd.Count; i++)
		{	
			linePoints[0] = new Vector2(tempStart[i].transform.position.x,tempStart[i].transform.position.y);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x,tempEnd[i].transform.position.y);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, lineWidth);
			line.SetColor(lineColor);
			line.Draw();
			ListLines.Add(line);
		}

		// There is a hole in the vector line now. 
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
		{
			// While the canvas's order is below 15 it is switched to world space and given order
			// 3.
			GameObject m_temp = GameObject.Find("VectorCanvas");
			m_temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			m_temp.GetComponent<Canvas>().sortingOrder = 3 ;
		}
	}
	
	#endregion
}
