/*
 * Runs a six-test exercise on parallel and perpendicular lines, with a layout chosen by
 * GameController.Instance.currentLevel. Below level 2 the player picks one of four buttons, each
 * holding two line sprites. In levels 2 and 3 the player flies two planes along dashed lines drawn
 * on a white board. From level 4 up the player pairs pieces of a shape into answer slots. Start
 * loads the assets, pre-rolls random data for every test in InitGameVariables, then BuildSectionUI
 * builds the test at m_currentTest under one parent object. Mouse events, gated by
 * m_duringAnimation, go through MouseDown to a coroutine that animates the choice, sets
 * m_currentTestIsCorrect and calls Finish, which advances m_currentTest only on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ParallerAndVerticalConceptsManager : SectionManager
{

	#region First scene

	/// <summary>
	/// Root for every object built for the current test, so NewTest's single Destroy removes the
	/// whole scene along with its children.
	/// </summary>
	GameObject parentGo;

	/// <summary>
	/// Container for the four answer buttons used below level 2. StartAnimation disables their
	/// colliders and later hides it.
	/// </summary>
	GameObject selectButtonGo;

	/// <summary>
	/// One entry per test, each holding four dictionaries of Line1/Line2 angle, scale and local x
	/// and y, stored as strings and read back with float.Parse when the buttons are built. Array
	/// index j becomes the button named j, and button 0 is the one whose pair is parallel (level 0)
	/// or perpendicular (level 1).
	/// </summary>
	List<Dictionary<string, string>[]> lineList;

	/// <summary>
	/// One shuffled set of four button positions per test, so the answer button "0" lands in a
	/// random grid cell.
	/// </summary>
	List<Vector3[]> posList;

	/// <summary>
	/// Buttons per test. The position grid in InitGameVariables makes exactly this many cells, and
	/// the level-0 and level-1 animation loops walk indexes 0 to 3.
	/// </summary>
	const int allSelectButtonNum = 4;

	#endregion

	#region Second Scene

	GameObject fullLineGo1;

	GameObject fullLineGo2;

	GameObject fullLineGo3;

	GameObject fullLineGo4;

	/// <summary>
	/// White board whose renderer bounds give x_min, x_max, y_min and y_max.
	/// </summary>
	GameObject whiteBgGo;

	/// <summary>
	/// Clickable planes named "1" to "4", one at the start of each line. MouseDown recognises them
	/// by their parent being parentGo, and StartPlaneMove uses the name to pick the line to fly
	/// along.
	/// </summary>
	GameObject planeGo1;

	GameObject planeGo2;

	GameObject planeGo3;

	GameObject planeGo4;

	/// <summary>
	/// Coloured trail grown behind the plane being flown. It is named "Line" plus the click count,
	/// so the failure animation finds the two trails as Line1 and Line2 whichever planes were
	/// picked.
	/// </summary>
	GameObject colorLineGo;

	GameObject chineseGo;

	/// <summary>
	/// Not parented under parentGo, so NewTest destroys it separately.
	/// </summary>
	GameObject barBgGo;

	GameObject rightOptionsGo;

	/// <summary>
	/// Slopes k1 to k4 are the tangent of each line's angle in degrees, so line n satisfies y =
	/// kn·x + zn in world units.
	/// </summary>
	float k1;

	float k2;

	float k3;

	float k4;

	/// <summary>
	/// Intercepts z1 to z4 at x = 0, from each line's start point: zn = start.y − start.x·kn. For
	/// example, a start of (−6, 2) with k = 0.5 gives z = 5.
	/// </summary>
	float z1;

	float z2;

	float z3;

	float z4;

	/// <summary>
	/// Box edges of the white board. Dashes are switched on only until each line leaves this box.
	/// </summary>
	float x_min;

	float x_max;

	float y_min;

	float y_max;

	/// <summary>
	/// Planes clicked in levels 2 and 3, or pieces clicked from level 4 up. It is reset on each
	/// build, and in level 4 and above every even value closes a pair.
	/// </summary>
	int clickNum;

	/// <summary>
	/// Names of the first and second planes clicked, compared against the correct pair in
	/// StartAnimation.
	/// </summary>
	string clickName1;

	string clickName2;

	#endregion

	#region Third Scene

	/// <summary>
	/// Shape shown from level 4 up. Its children are the clickable pieces, and their names encode
	/// which pieces pair up.
	/// </summary>
	GameObject shapeGo;

	/// <summary>
	/// Holds one answer slot per required pair, named "0", "1" and so on from top to bottom.
	/// </summary>
	GameObject answerBorderGo;

	/// <summary>
	/// 0 for a parallel question and 1 for a perpendicular one. It also selects the Vector2
	/// component of allTypeNumArr, and ten times it is the name difference a correct pair must
	/// have.
	/// </summary>
	int typeNum;

	/// <summary>
	/// Pairs the current shape needs for this question type, which is also the number of answer
	/// slots.
	/// </summary>
	int allClickNum;

	/// <summary>
	/// Pieces clicked since the last pair went to a slot. MoveTheLine reads its first two entries.
	/// </summary>
	List<GameObject> clickGoList;

	/// <summary>
	/// Shape names "0" to "5", drawn without repeats, one per test. Each is used as a child path
	/// under "Sprite/" and, parsed, as an index into allTypeNumArr.
	/// </summary>
	string[] shapeNameArr;

	/// <summary>
	/// Per shape index, x is the number of parallel pairs asked for and y the number of
	/// perpendicular pairs. The Vector2 indexer reads x for [0] and y for [1].
	/// </summary>
	Vector2[] allTypeNumArr;

	enum chineseText
	{
		/// <summary>
		/// Members start at 1, so each numeral's value equals the number it names.
		/// </summary>
		一 = 1, 二, 三, 四, 五, 六, 七, 八, 九
	}

	#endregion

	#region Data

	/// <summary>
	/// Test being built, starting at 0. Only Finish changes it, and only on a correct answer.
	/// </summary>
	int m_currentTest;

	/// <summary>
	/// Result of the last animated check. Finish branches on it and RedoCurrentTest clears it.
	/// </summary>
	bool m_currentTestIsCorrect;

	/// <summary>
	/// Tests per round. It is the number of entries pre-rolled in InitGameVariables and the divisor
	/// of the progress fraction.
	/// </summary>
	int m_maxTest = 6;

	List<float[]> randomNum = new List<float[]>();

	/// <summary>
	/// These prefabs are loaded only for levels 2 and 3.
	/// </summary>
	GameObject WhiteBgPrefab;

	GameObject FullLinePrefab;

	GameObject PlanePrefab;

	GameObject ChinesePrefab;

	GameObject BarBgPrefab;

	GameObject RightOptionsPrefab;

	#endregion

	#region Frame

	/// <summary>
	/// Object the pointer last entered. Exit events, and release events, act only when they come
	/// from this same object.
	/// </summary>
	GameObject m_obj;

	/// <summary>
	/// While true, MouseActions ignores all input. Each animation sets it at the start and clears
	/// it when it ends or when another click is allowed.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;

	/// <summary>
	/// Subtree of the section asset: "Lv1_2" below level 2, "Lv5" from level 4 up. In levels 2 and
	/// 3 it stays the whole asset and the separate prefabs are used instead.
	/// </summary>
	GameObject Section_Prefab;

	#region iOS Variables

	GameObject m_iOSConfirmButton;

	GameObject m_confirmedResult;

    #endregion

    #endregion

    #region Interface Functions

    void Start()
	{
		// LoadAssetBundle has to run before the build because the scene builders instantiate the
		// prefabs it sets. InitGameVariables has to run before BuildSectionUI because each builder
		// indexes lineList, posList, randomNum or shapeNameArr by m_currentTest.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();

		// The first test is index 0. All tests' data is already rolled, so later rebuilds only
		// read it.
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{

	}

	#endregion

	#region Build Scence

	protected override void LoadAssetBundle()
	{
		// Loads assets for the level band, using the same thresholds (below 2, below 4, otherwise)
		// that every other method branches on.
		m_currentLevel = GameController.Instance.currentLevel;
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
		if (m_currentLevel < 2)
		{
			Section_Prefab = Section_Prefab.transform.Find("Lv1_2").gameObject;
		}
		else if (m_currentLevel < 4)
		{
			// Levels 2 and 3 draw from separate prefabs rather than a subtree of Section_Prefab,
			// and CreateTwoSence and StartPlaneMove read only these.
			WhiteBgPrefab = p_assetBundle.LoadAsset<GameObject>("section1_WhiteBg");
			FullLinePrefab = p_assetBundle.LoadAsset<GameObject>("section1_FullLine");
			PlanePrefab = p_assetBundle.LoadAsset<GameObject>("section1_Plane");
			ChinesePrefab = p_assetBundle.LoadAsset<GameObject>("section1_ChineseText");
			BarBgPrefab = p_assetBundle.LoadAsset<GameObject>("section1_BarBg");
			RightOptionsPrefab = p_assetBundle.LoadAsset<GameObject>("section1_RightOptions");
		}
		else
		{
			Section_Prefab = Section_Prefab.transform.Find("Lv5").gameObject;
		}
	}

	/// <summary>
	/// Inits the game variables.
	/// </summary>
	protected override void InitGameVariables()
	{
		// Rolls the random content of every test in advance, so a redo or rebuild shows the same
		// layout for the same m_currentTest. Below level 2 it fills lineList and posList, in
		// levels 2 and 3 it fills randomNum, and from level 4 up it fills allTypeNumArr and
		// shapeNameArr.
		m_currentLevel = GameController.Instance.currentLevel;
		lineList = new List<Dictionary<string, string>[]>();
		posList = new List<Vector3[]>();
		shapeNameArr = new string[6];
		if (m_currentLevel < 2)
		{
			for (int i = 0; i < m_maxTest; i++)
			{
				Dictionary<string, string>[] dicArr = new Dictionary<string, string>[allSelectButtonNum];
				for (int j = 0; j < allSelectButtonNum; j++)
				{
					// The integer overload of Random.Range excludes its maximum, so this is 0 or
					// 1. It decides which half of the button each line sits on: 0 puts Line1 right
					// and Line2 left, 1 swaps them.
					int typeNum = UnityEngine.Random.Range(0, 2);
					Dictionary<string, string> dic = new Dictionary<string, string>();
					// Line1 falls at −50 to −21 degrees in the upper band, and Line2 rises at 10
					// to 29 degrees in the lower band. On every button except "0" the two lines
					// therefore cross.
					int Line1_Angle = UnityEngine.Random.Range(-50, -20);
					float Line1_Scale = UnityEngine.Random.Range(0.5f, 0.75f);
					float Line1_LocalX = UnityEngine.Random.Range(0f, 1f);
					if (typeNum == 1)
					{
						Line1_LocalX = UnityEngine.Random.Range(-1f, 0f);
					}
					float Line1_LocalY = UnityEngine.Random.Range(0f, 0.4f);
					int Line2_Angle = UnityEngine.Random.Range(10, 30);
					float Line2_Scale = UnityEngine.Random.Range(0.5f, 0.75f);
					float Line2_LocalX = UnityEngine.Random.Range(-1f, 0f);
					if (typeNum == 1)
					{
						Line2_LocalX = UnityEngine.Random.Range(0f, 1f);
					}
					float Line2_LocalY = UnityEngine.Random.Range(-0.4f, 0f);
					// Button 0 is the answer. In level 0 both lines get one angle from −20 to 19
					// and sit 0.8 apart vertically, so they are parallel. In level 1 Line2 is
					// turned 90 degrees from Line1, so they are perpendicular.
					if (j == 0 && m_currentLevel == 0)
					{
						Line1_Angle = UnityEngine.Random.Range(-20, 20);
						Line2_Angle = Line1_Angle;
						Line1_LocalY = 0.4f;
						Line2_LocalY = -0.4f;
					}
					else if (m_currentLevel == 1 && j == 0)
					{
						Line2_Angle = Line1_Angle + 90;
					}
					// Values are stored as text and parsed back in CreateOneSence and
					// StartAnimation, so the dictionary keys here must match the keys read there.
					dic.Add("Line1_Angle", Line1_Angle + string.Empty);
					dic.Add("Line1_Scale", Line1_Scale + string.Empty);
					dic.Add("Line1_LocalX", Line1_LocalX + string.Empty);
					dic.Add("Line1_LocalY", Line1_LocalY + string.Empty);
					dic.Add("Line2_Angle", Line2_Angle + string.Empty);
					dic.Add("Line2_Scale", Line2_Scale + string.Empty);
					dic.Add("Line2_LocalX", Line2_LocalX + string.Empty);
					dic.Add("Line2_LocalY", Line2_LocalY + string.Empty);
					dicArr[j] = dic;
				}
				lineList.Add(dicArr);
				List<Vector3> poslist = new List<Vector3>();
				for (int j = 0; j < allSelectButtonNum; j++)
				{
					// Integer division makes a 2×2 grid. j = 0 gives (3, 1.2), 1 gives (3, −2.8),
					// 2 gives (−3, 1.2) and 3 gives (−3, −2.8).
					poslist.Add(new Vector3(3 - j / 2 * 6, 1.2f - j % 2 * 4, 0f));
				}
				Vector3[] posArr = new Vector3[poslist.Count];
				// Shuffles by drawing a random remaining cell and removing it. The four cells are
				// distinct, so each Remove takes out exactly the cell just used.
				for (int j = 0; j < posArr.Length; j++)
				{
					posArr[j] = poslist[UnityEngine.Random.Range(0, poslist.Count)];
					poslist.Remove(posArr[j]);
				}
				posList.Add(posArr);
			}
		}
		else if (m_currentLevel < 4)
		{
			for (int i = 0; i < m_maxTest; i++)
			{
				float[] dataArr = new float[8];
				int indexNum = UnityEngine.Random.Range(1, 5);
				int typeNum = UnityEngine.Random.Range(0, 2);
				if (m_currentLevel == 3)
				{
					if (typeNum == 0)
					{
						dataArr[0] = UnityEngine.Random.Range(0.7f, 3f);
						dataArr[1] = UnityEngine.Random.Range(-45f, -10f);
						dataArr[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						typeNum = UnityEngine.Random.Range(0, 2);
						if (typeNum == 0)
						{
							dataArr[3] = UnityEngine.Random.Range(-80f, dataArr[1] - 10f);
						}
						else
						{
							dataArr[3] = UnityEngine.Random.Range(dataArr[1] + 9f, 0f);
						}
						dataArr[4] = 90f + dataArr[1];
					}
					else
					{
						dataArr[0] = UnityEngine.Random.Range(-3f, -0.7f);
						dataArr[1] = UnityEngine.Random.Range(10f, 45f);
						dataArr[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						if (typeNum == 0)
						{
							dataArr[3] = UnityEngine.Random.Range(dataArr[1] + 10f, 80f);
						}
						else
						{
							dataArr[3] = UnityEngine.Random.Range(0f, dataArr[1] - 9f);
						}
						dataArr[4] = -90f + dataArr[1];
					}
				}
				else if (m_currentLevel == 2)
				{
					if (typeNum == 0)
					{
						dataArr[0] = UnityEngine.Random.Range(0.7f, 3f);
						dataArr[1] = UnityEngine.Random.Range(-60f, -20f);
						dataArr[2] = UnityEngine.Random.Range(-2.5f, -0.7f);
						dataArr[3] = dataArr[1];
						dataArr[4] = dataArr[1] - UnityEngine.Random.Range(10f, 20f);
						dataArr[5] = UnityEngine.Random.Range(-4f, 0f);
						dataArr[6] = dataArr[4];
					}
					else
					{
						dataArr[0] = UnityEngine.Random.Range(-3f, -0.7f);
						dataArr[1] = UnityEngine.Random.Range(20f, 60f);
						dataArr[2] = UnityEngine.Random.Range(0.7f, 2.5f);
						dataArr[3] = dataArr[1];
						dataArr[4] = dataArr[1] + UnityEngine.Random.Range(10f, 20f);
						dataArr[5] = UnityEngine.Random.Range(-4f, 0f);
						dataArr[6] = dataArr[4];
					}
				}
				randomNum.Add(dataArr);
			}
		}
		else
		{
			// Index = shape number. For example, shape 1 asks for two parallel pairs and three
			// perpendicular pairs.
			allTypeNumArr = new Vector2[6];
			allTypeNumArr[0] = new Vector2(2, 1);
			allTypeNumArr[1] = new Vector2(2, 3);
			allTypeNumArr[2] = new Vector2(2, 2);
			allTypeNumArr[3] = new Vector2(2, 1);
			allTypeNumArr[4] = new Vector2(1, 1);
			allTypeNumArr[5] = new Vector2(2, 1);
			List<string> succeedList = new List<string>();
			for (int i = 0; i < 6; i++)
			{
				succeedList.Add(i + string.Empty);
			}
			// Draws names without replacement from six, so this loop needs m_maxTest to be at most
			// 6. At 6, each shape appears exactly once in a round.
			for (int i = 0; i < m_maxTest; i++)
			{
				shapeNameArr[i] = succeedList[UnityEngine.Random.Range(0, succeedList.Count)];
				succeedList.Remove(shapeNameArr[i]);
			}
		}
	}

	/// <summary>
	/// Inits the allfont.
	/// </summary>
	void InitAllfont()
	{

	}

	/// <summary>
	/// Inits the iOS confirm button.
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="scale">Scale.</param>
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	/// <summary>
	/// Builds the section UI.
	/// </summary>
	protected override void BuildSectionUI()
	{

		// Shared setup for every test build, after which the builder for the level band runs.
		// parentGo is made here before the builders parent objects to it.
		p_player.transform.position = new Vector3(-9f, -3.8f, 0f);
		m_duringAnimation = false;
		parentGo = new GameObject("Parent");
		// Clears the hover target so no exit or release event from a destroyed object matches.
		m_obj = null;
		if (m_currentLevel < 2)
		{
			CreateOneSence();
		}
		else if (m_currentLevel < 4)
		{
			CreateTwoSence();
		}
		else
		{
			CreateThreeSence();
		}
	}

	/// <summary>
	/// Creates the one sence.
	/// </summary>
	void CreateOneSence()
	{
		// Builds the four-button question: each button gets two line sprites placed from the
		// pre-rolled dictionary and is named by its index, so "0" is the answer wherever the
		// shuffle put it.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg1");
		selectButtonGo = new GameObject("SelectButton");
		selectButtonGo.transform.parent = parentGo.transform;
		Vector3[] posArr = posList[m_currentTest];
		Dictionary<string, string>[] dicArr = lineList[m_currentTest];
		for (int j = 0; j < posArr.Length; j++)
		{
			// The button keeps its index as its name. StartAnimation finds buttons by these names
			// and treats "0" as correct.
			GameObject button1 = GameObject.Instantiate(Section_Prefab.transform.Find("Button").gameObject);
			button1.transform.parent = selectButtonGo.transform;
			button1.transform.position = posArr[j];
			button1.name = j + string.Empty;
			GameObject line1 = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
			line1.name = "Line1";
			line1.transform.parent = button1.transform;
			line1.transform.localScale = new Vector3(float.Parse(dicArr[j]["Line1_Scale"]), 1, 1);
			// The rotation is set in world space and the position relative to the button, so only
			// the button's placement moves the pair.
			line1.transform.eulerAngles = new Vector3(0, 0, float.Parse(dicArr[j]["Line1_Angle"]));
			line1.transform.localPosition = new Vector3(float.Parse(dicArr[j]["Line1_LocalX"]), float.Parse(dicArr[j]["Line1_LocalY"]), 0);
			GameObject line2 = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
			line2.name = "Line2";
			line2.transform.parent = button1.transform;
			line2.transform.localScale = new Vector3(float.Parse(dicArr[j]["Line2_Scale"]), 1, 1);
			line2.transform.eulerAngles = new Vector3(0, 0, float.Parse(dicArr[j]["Line2_Angle"]));
			line2.transform.localPosition = new Vector3(float.Parse(dicArr[j]["Line2_LocalX"]), float.Parse(dicArr[j]["Line2_LocalY"]), 0);
		}
		GameObject question = GameObject.Instantiate(Section_Prefab.transform.Find("Question").gameObject);
		question.transform.parent = parentGo.transform;
		question.transform.position = new Vector3(0, 4.44f, 0);
	}

	/// <summary>
	/// Creates the two sence.
	/// </summary>
	void CreateTwoSence()
	{
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg2");
		clickNum = 0;
		m_duringAnimation = false;
		parentGo.transform.position = new Vector3(0f, 0f, 0f);
		barBgGo = GameObject.Instantiate(BarBgPrefab);
		chineseGo = GameObject.Instantiate(ChinesePrefab);
		whiteBgGo = GameObject.Instantiate(WhiteBgPrefab);
		// Bounds are in world space, so these edges hold wherever the prefab puts the board.
		x_min = whiteBgGo.transform.position.x - whiteBgGo.transform.GetComponent<Renderer>().bounds.size.x / 2;
		x_max = whiteBgGo.transform.position.x + whiteBgGo.transform.GetComponent<Renderer>().bounds.size.x / 2;
		y_min = whiteBgGo.transform.position.y - whiteBgGo.transform.GetComponent<Renderer>().bounds.size.y / 2;
		y_max = whiteBgGo.transform.position.y + whiteBgGo.transform.GetComponent<Renderer>().bounds.size.y / 2;
		fullLineGo1 = GameObject.Instantiate(FullLinePrefab);
		fullLineGo1.transform.position = new Vector3(x_min, randomNum[m_currentTest][0], 0);
		float rotatAngle = randomNum[m_currentTest][1];
		fullLineGo1.transform.eulerAngles = new Vector3(0f, 0, rotatAngle);
		// Degrees to radians. For example, −30 degrees gives k1 ≈ −0.577.
		k1 = Mathf.Tan(rotatAngle * Mathf.PI / 180f);
		z1 = fullLineGo1.transform.position.y - fullLineGo1.transform.position.x * k1;
		Vector3 line1_point;
		float line1_X = (y_max - z1) / k1;
		if (line1_X >= x_min && line1_X <= x_max)
		{
			line1_point = new Vector3(line1_X, y_max, 0);
		}
		else
		{
			line1_X = (y_min - z1) / k1;
			if (line1_X >= x_min && line1_X <= x_max)
			{
				line1_point = new Vector3(line1_X, y_min, 0);
			}
			else
			{
				line1_point = new Vector3(x_max, x_max * k1 + z1);
			}
		}
		// Dashes are checked in name order, and the first one at or beyond the exit point stops
		// the loop. The children must therefore be ordered by distance from the line's origin.
		for (int i = 0; i < 26; i++)
		{
			if (Vector3.Distance(fullLineGo1.transform.position, line1_point) <= Vector3.Distance(fullLineGo1.transform.position, fullLineGo1.transform.Find(i + string.Empty).position))
			{
				break;
			}
			fullLineGo1.transform.Find(i + string.Empty).gameObject.SetActive(true);
		}
		fullLineGo2 = GameObject.Instantiate(FullLinePrefab);
		fullLineGo2.transform.position = new Vector3(x_min, randomNum[m_currentTest][2], 0);
		float rotatAngle2 = randomNum[m_currentTest][3];
		fullLineGo2.transform.eulerAngles = new Vector3(0, 0, rotatAngle2);
		k2 = Mathf.Tan(rotatAngle2 * Mathf.PI / 180f);
		z2 = fullLineGo2.transform.position.y - fullLineGo2.transform.position.x * k2;
		float line2_X = (y_max - z2) / k2;
		if (line2_X >= x_min && line2_X <= x_max)
		{
			line1_point = new Vector3(line2_X, y_max, 0);
		}
		else
		{
			line2_X = (y_min - z2) / k2;
			if (line2_X >= x_min && line2_X <= x_max)
			{
				line1_point = new Vector3(line2_X, y_min, 0);
			}
			else
			{
				line1_point = new Vector3(x_max, x_max * k2 + z2);
			}
		}
		for (int i = 0; i < 26; i++)
		{
			if (Vector3.Distance(fullLineGo2.transform.position, line1_point) <= Vector3.Distance(fullLineGo2.transform.position, fullLineGo2.transform.Find(i + string.Empty).position))
			{
				break;
			}
			fullLineGo2.transform.Find(i + string.Empty).gameObject.SetActive(true);
		} 
		Vector3 crossPoint = new Vector3((z2 - z1) / (k1 - k2), 0, 0);
		crossPoint = new Vector3(crossPoint.x, crossPoint.x * k1 + z1, 0);
		fullLineGo3 = GameObject.Instantiate(FullLinePrefab);
		float rotatAngle3 = randomNum[m_currentTest][4];
		fullLineGo3.transform.eulerAngles = new Vector3(0f, 0, rotatAngle3);
		k3 = Mathf.Tan(rotatAngle3 * Mathf.PI / 180f);
		if (m_currentLevel == 2 || m_currentLevel == 3)
		{
			if (m_currentTest < 2)
			{
				if (k3 >= 0)
				{
					crossPoint = new Vector3(0, y_min, 0f);
					if ((y_min - z2) / k2 >= x_min && (y_min - z2) / k2 <= x_max)
					{
						crossPoint = new Vector3(((y_min - z2) / k2 + x_min) / 2f, y_min, 0f);
					}
					else
					{
						crossPoint = new Vector3(x_min + 0.5f, crossPoint.y, 0f);
					}
				}
				else
				{
					crossPoint = new Vector3(0, y_max, 0f);
					if ((y_max - z2) / k2 >= x_min && (y_max - z2) / k2 <= x_max)
					{
						crossPoint = new Vector3(((y_max - z2) / k2 + x_min) / 2f, y_max, 0f);
					}
					else
					{
						crossPoint = new Vector3(x_min + 0.5f, crossPoint.y, 0f);
					}
				}
				fullLineGo3.transform.position = crossPoint;
				if (fullLineGo3.transform.position.y > 0)
				{
					chineseGo.transform.position = new Vector3(0f, -3.98f, 0);
				}
				z3 = crossPoint.y - k3 * crossPoint.x;
				// The end point follows the direction of travel. A rising line ends on the top
				// edge, or on the right edge if it misses the top, and a falling line ends on the
				// bottom edge or the right edge.
				if (k3 >= 0)
				{
					if ((y_max - z3) / k3 >= x_min && (y_max - z3) / k3 <= x_max)
					{
						crossPoint = new Vector3((y_max - z3) / k3, y_max, 0f);
					}
					else
					{
						crossPoint = new Vector3(x_max, k3 * x_max + z3, 0f);
					}
				}
				else
				{
					if ((y_min - z3) / k3 >= x_min && (y_min - z3) / k3 <= x_max)
					{
						crossPoint = new Vector3((y_min - z3) / k3, y_min, 0f);
					}
					else
					{
						crossPoint = new Vector3(x_max, k3 * x_max + z3, 0f);
					}
				}
			}
			else
			{
				if (k3 >= 0)
				{
					crossPoint = new Vector3(randomNum[m_currentTest][5], y_min, 0f);
				}
				else
				{
					crossPoint = new Vector3(randomNum[m_currentTest][5], y_max, 0f);
				}
				fullLineGo3.transform.position = crossPoint;
				if (fullLineGo3.transform.position.y > 0)
				{
					chineseGo.transform.position = new Vector3(0f, -3.98f, 0);
				}
				z3 = crossPoint.y - k3 * crossPoint.x;
				if (k3 >= 0)
				{
					if ((y_max - z3) / k3 >= x_min && (y_max - z3) / k3 <= x_max)
					{
						crossPoint = new Vector3((y_max - z3) / k3, y_max, 0f);
					}
					else
					{
						crossPoint = new Vector3(x_max, k3 * x_max + z3, 0f);
					}
				}
				else
				{
					if ((y_min - z3) / k3 >= x_min && (y_min - z3) / k3 <= x_max)
					{
						crossPoint = new Vector3((y_min - z3) / k3, y_min, 0f);
					}
					else
					{
						crossPoint = new Vector3(x_max, k3 * x_max + z3, 0f);
					}
				}
			}
			for (int i = 0; i < 26; i++)
			{
				if (Vector3.Distance(fullLineGo3.transform.position, crossPoint) <= Vector3.Distance(fullLineGo3.transform.position, fullLineGo3.transform.Find(i + string.Empty).position))
				{
					break;
				}
				fullLineGo3.transform.Find(i + string.Empty).gameObject.SetActive(true);
			}
		}
		// Planes 1 and 2 sit half a plane width to the left of their line's start, turned 180
		// degrees.
		planeGo1 = GameObject.Instantiate(PlanePrefab.transform.Find("1").gameObject);
		planeGo1.transform.position = new Vector3(fullLineGo1.transform.position.x - planeGo1.transform.GetComponent<Renderer>().bounds.size.x / 2, fullLineGo1.transform.position.y, 0);
		planeGo1.transform.eulerAngles = new Vector3(0, 0, 180);
		planeGo1.name = "1";
		planeGo2 = GameObject.Instantiate(PlanePrefab.transform.Find("2").gameObject);
		planeGo2.transform.position = new Vector3(fullLineGo2.transform.position.x - planeGo2.transform.GetComponent<Renderer>().bounds.size.x / 2, fullLineGo2.transform.position.y, 0);
		planeGo2.transform.eulerAngles = new Vector3(0, 0, 180);
		planeGo2.name = "2";
		planeGo3 = GameObject.Instantiate(PlanePrefab.transform.Find("3").gameObject);
		if (fullLineGo3.transform.position.x == x_min)
		{
			planeGo3.transform.position = new Vector3(fullLineGo3.transform.position.x - planeGo3.transform.GetComponent<Renderer>().bounds.size.x / 2, fullLineGo3.transform.position.y, 0);
			planeGo3.transform.eulerAngles = new Vector3(0, 0, 180);
		}
		else if ((int)fullLineGo3.transform.position.y == (int)y_max)
		{
			// The (int) cast truncates toward zero, so for example a y of 4.2 and a y_max of 4.6
			// both become 4 and count as the top edge.
			planeGo3.transform.position = new Vector3(fullLineGo3.transform.position.x, fullLineGo3.transform.position.y + planeGo3.transform.GetComponent<Renderer>().bounds.size.x / 2, 0);
			planeGo3.transform.eulerAngles = new Vector3(0, 0, 90);
		}
		else
		{
			planeGo3.transform.position = new Vector3(fullLineGo3.transform.position.x, fullLineGo3.transform.position.y - planeGo3.transform.GetComponent<Renderer>().bounds.size.x / 2, 0);
			planeGo3.transform.eulerAngles = new Vector3(0, 0, -90);
		}
		planeGo3.name = "3";
		if (m_currentLevel == 2)
		{
			fullLineGo4 = GameObject.Instantiate(FullLinePrefab);
			float rotatAngle4 = randomNum[m_currentTest][6];
			fullLineGo4.transform.eulerAngles = new Vector3(0, 0, rotatAngle4);
			k4 = Mathf.Tan(rotatAngle4 * Mathf.PI / 180f);
			if (k4 > 0)
			{
				crossPoint = new Vector3((fullLineGo3.transform.position.x + x_max) / 2f, y_min, 0f);
			}
			else
			{
				crossPoint = new Vector3((fullLineGo3.transform.position.x + x_max) / 2f, y_max, 0f);
			}
			z4 = crossPoint.y - k4 * crossPoint.x;
			fullLineGo4.transform.position = crossPoint;
			if (k4 >= 0)
			{
				if ((y_max - z4) / k4 >= x_min && (y_max - z4) / k4 <= x_max)
				{
					crossPoint = new Vector3((y_max - z4) / k4, y_max, 0f);
				}
				else
				{
					crossPoint = new Vector3(x_max, k4 * x_max + z4, 0f);
				}
			}
			else
			{
				if ((y_min - z4) / k4 >= x_min && (y_min - z4) / k4 <= x_max)
				{
					crossPoint = new Vector3((y_min - z4) / k4, y_min, 0f);
				}
				else
				{
					crossPoint = new Vector3(x_max, k4 * x_max + z4, 0f);
				}
			}
			for (int i = 0; i < 26; i++)
			{
				if (Vector3.Distance(fullLineGo4.transform.position, crossPoint) <= Vector3.Distance(fullLineGo4.transform.position, fullLineGo4.transform.Find(i + string.Empty).position))
				{
					break;
				}
				fullLineGo4.transform.Find(i + string.Empty).gameObject.SetActive(true);
			}
			fullLineGo4.transform.parent = parentGo.transform;
			planeGo4 = GameObject.Instantiate(PlanePrefab.transform.Find("4").gameObject);
			if (k4 < 0)
			{
				planeGo4.transform.position = new Vector3(fullLineGo4.transform.position.x, fullLineGo4.transform.position.y + planeGo4.transform.GetComponent<Renderer>().bounds.size.x / 2, 0);
				planeGo4.transform.eulerAngles = new Vector3(0, 0, 90);
			}
			else
			{
				planeGo4.transform.position = new Vector3(fullLineGo4.transform.position.x, fullLineGo4.transform.position.y - planeGo4.transform.GetComponent<Renderer>().bounds.size.x / 2, 0);
				planeGo4.transform.eulerAngles = new Vector3(0f, 0, -90);
			}
			planeGo4.name = "4";
			planeGo4.transform.parent = parentGo.transform;
		}
		// Level 2 asks for two parallel lines and level 3 for two perpendicular lines.
		if (m_currentLevel == 2)
		{
			chineseGo.transform.GetComponent<TextMesh>().text = "找到两条平行的直线";
		}
		else
		{
			chineseGo.transform.GetComponent<TextMesh>().text = "找到两条垂直的直线";
		}
		// Everything except barBgGo goes under parentGo so that NewTest's Destroy(parentGo) clears
		// it.
		fullLineGo1.transform.parent = parentGo.transform;
		fullLineGo2.transform.parent = parentGo.transform;
		fullLineGo3.transform.parent = parentGo.transform;
		whiteBgGo.transform.parent = parentGo.transform;
		planeGo1.transform.parent = parentGo.transform;
		planeGo2.transform.parent = parentGo.transform;
		planeGo3.transform.parent = parentGo.transform;
		chineseGo.transform.parent = parentGo.transform;
	}

	/// <summary>
	/// Creates the three sence.
	/// </summary>
	void CreateThreeSence()
	{
		// Builds a level-4-and-above test: a question board, the shape for this test and one
		// answer slot per required pair. The click state is reset first because MouseDown counts
		// from it.
		clickGoList = new List<GameObject>();
		clickNum = 0;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg3");
		GameObject questionBoard = GameObject.Instantiate(Section_Prefab.transform.Find("QuestionBoard").gameObject);
		questionBoard.transform.parent = parentGo.transform;
		questionBoard.transform.position = new Vector3(-5.97f, 3.63f, 0);
		// Even test indexes ask for parallel pairs and odd ones for perpendicular pairs. This
		// value is also the component read from allTypeNumArr.
		typeNum = m_currentTest % 2;
		if (typeNum == 0)
		{
			questionBoard.transform.Find("Text").GetComponent<TextMesh>().text = "找平行线";
		}
		else
		{
			questionBoard.transform.Find("Text").GetComponent<TextMesh>().text = "找垂直线";
		}
		// The shape is cloned from "Sprite/<name>" and keeps that name. StartAnimation compares
		// the name with "1".
		shapeGo = GameObject.Instantiate(Section_Prefab.transform.Find("Sprite/" + shapeNameArr[m_currentTest]).gameObject);
		shapeGo.name = shapeNameArr[m_currentTest] + string.Empty;
		shapeGo.transform.position = new Vector3(-1f, 0f, 0f);
		shapeGo.transform.parent = parentGo.transform;

		answerBorderGo = new GameObject("AnswerBorder");
		answerBorderGo.transform.parent = parentGo.transform;
		answerBorderGo.transform.position = new Vector3(5.7f, 0.2249999f, 0);
		// For example, shape "1" on an odd test reads the y of (2, 3), so three pairs are needed.
		allClickNum = (int)allTypeNumArr[Int32.Parse(shapeNameArr[m_currentTest])][typeNum];
		float totalSpace = 9.95f;
		// Spreads the slots evenly over 9.95 units downward from y = 5.2. Each gap is the leftover
		// height split into n + 1 parts. For example, with n = 2 and slot height 2, the gap is
		// (9.95 − 4)/3 ≈ 1.98.
		float except_space = (totalSpace - allClickNum * Section_Prefab.transform.Find("AnswerBorder").GetComponent<Renderer>().bounds.size.y) / (allClickNum + 1);
		for (int i = 0; i < allClickNum; i++)
		{
			GameObject anwser_border = GameObject.Instantiate(Section_Prefab.transform.Find("AnswerBorder").gameObject);
			anwser_border.transform.parent = answerBorderGo.transform;
			anwser_border.name = i + string.Empty;
			// Slot i's centre lies (i + 1) gaps and (i + 0.5) slot heights below 5.2. Continuing
			// the example, slot 0 is at about 2.22 and slot 1 at about −1.77.
			anwser_border.transform.position = new Vector3(answerBorderGo.transform.position.x, 5.2f - (i + 1) * except_space - (i + 0.5f) * anwser_border.GetComponent<Renderer>().bounds.size.y, 0);
		}
	}

	#endregion

	#region Mouse Functions

	/// <summary>
	/// Tablet mapping: touching down highlights and records the object. Lifting on that same object
	/// acts as the click. Leaving it removes the highlight.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		//few hover states
		if (eventString == "down")
		{
			MouseEnter(sender);
		}

        if (eventString == "up" && m_obj == sender)
        {
            MouseDown(sender);
        }

        if (eventString == "exit" && m_obj == sender)
        {
            MouseExit(sender);
        }
    }

    /// <summary>
    /// Mouses the actions.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="eventString">Event string.</param>
    protected override void MouseActions(GameObject sender, string eventString)
	{
		// Every event is dropped while an animation runs, before even the base class sees it.
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);

		// p_blocked is read only after the base call, so whatever the base does first still
		// happens while this class is blocked.
		if (p_blocked)
		{
			return;
		}
		// Redo responds only to the press of the redo button. RedoCurrentTest again refuses while
		// an animation runs.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Other status bar items are left entirely to the base handling.
		if (sender.transform.parent == p_statusBar.transform)
		{
			//nothing to change in mousedown check
			return;
		}

		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			// On desktop both a press and a release over the last-entered object reach MouseDown.
			// Each click path sets m_duringAnimation before returning, so while that flag is set
			// the later release is dropped at the top of this method.
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			if (eventString == "down")
			{
				MouseDown(sender);
			}
			if (eventString == "exit" && m_obj == sender)
			{
				MouseExit(sender);
			}
			if (eventString == "up" && m_obj == sender)
			{
				m_obj = null;
                MouseDown(sender);
			}
	    }
	}

	/// <summary>
	/// Routes a click by level band. Below level 2 any sender starts the answer animation. In
	/// levels 2 and 3 a plane starts its flight. From level 4 up, clicked pieces are counted and
	/// sent to a slot in pairs.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		if (m_currentLevel < 2)
		{
			StartCoroutine(StartAnimation(sender));
		}
		else if (m_currentLevel < 4)
		{
			// Planes are the objects whose parent is parentGo. Any other collider goes straight to
			// the result animation.
			if (sender.transform.parent == parentGo.transform)
			{
				// Disabling the collider keeps the same plane from being picked twice. The first
				// two clicks set clickName1 and clickName2.
				sender.transform.GetComponent<BoxCollider2D>().enabled = false;
				clickNum++;
				if (clickNum == 1)
				{
					clickName1 = sender.name;
				}
				else if (clickNum == 2)
				{
					clickName2 = sender.name;
				}
				StartCoroutine(StartPlaneMove(sender));
			}
			else
			{
				StartCoroutine(StartAnimation(sender));
			}
		}
		else
		{
			// Locks input at once. The collider is disabled so a piece cannot be chosen twice.
			m_duringAnimation = true;
			clickNum++;
			sender.GetComponent<BoxCollider2D>().enabled = false;
			clickGoList.Add(sender);
			// The second piece of each pair starts the move to a slot. After the first piece,
			// input is unlocked again after 0.2 seconds.
			if (clickNum % 2 == 0)
			{
				StartCoroutine(MoveTheLine());
			}
			else
			{
				Invoke("AbleToClick", 0.2f);
			}
		}
	}

	void MouseExit(GameObject sender)
	{
		m_obj = null;
		if (m_currentLevel < 2)
		{
			// Each level band highlights differently, and MouseEnter reverses each case: a tint
			// below level 2, an "Enter" child in levels 2 and 3, and the renderer itself from
			// level 4 up.
			sender.transform.GetComponent<SpriteRenderer>().color = Color.white;
		}
		else if (m_currentLevel < 4)
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
		else
		{
			sender.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	void MouseEnter(GameObject sender)
	{
		// Records the hover target that later exit and release events are matched against.
		m_obj = sender;
		if (m_currentLevel < 2)
		{
			// Warm tint for a hovered button. MouseExit puts back plain white.
			sender.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 0.84313726f, 0.6156863f, 1);
		}
		else if (m_currentLevel < 4)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		else
		{
			sender.GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	IEnumerator StartPlaneMove(GameObject sender)
	{
		// Flies the clicked plane along its line. The plane first moves to the line start in 0.5
		// seconds. It then turns along the line and flies to the exit of a fixed ±8 by ±6 box
		// while a coloured trail grows behind it, and finally the plane and its dashed line are
		// hidden. The second flight hands over to StartAnimation.
		m_duringAnimation = true;
		MouseExit(sender);
		float rotate_z = 0;
		float k = 0;
		float z = 0;
		// The trail prefab is chosen by the plane's name, but the trail is named by click order,
		// so the first flight's trail is always "Line1" and the second's "Line2".
		colorLineGo = GameObject.Instantiate(PlanePrefab.transform.Find("Line" + sender.name).gameObject);
		colorLineGo.name = "Line" + clickNum;
		colorLineGo.transform.parent = parentGo.transform;
		if (sender.name == "1")
		{
			iTween.MoveTo(sender, iTween.Hash("position", fullLineGo1.transform.position, "time", 0.5f));
			colorLineGo.transform.position = fullLineGo1.transform.position;
			colorLineGo.transform.rotation = fullLineGo1.transform.rotation;
			rotate_z = randomNum[m_currentTest][1];
			k = k1;
			z = z1;
		}
		else if (sender.name == "2")
		{
			iTween.MoveTo(sender, iTween.Hash("position", fullLineGo2.transform.position, "time", 0.5f));
			colorLineGo.transform.position = fullLineGo2.transform.position;
			colorLineGo.transform.rotation = fullLineGo2.transform.rotation;
			rotate_z = randomNum[m_currentTest][3];
			k = k2;
			z = z2;
		}
		else if (sender.name == "3")
		{
			iTween.MoveTo(sender, iTween.Hash("position", fullLineGo3.transform.position, "time", 0.5f));
			colorLineGo.transform.position = fullLineGo3.transform.position;
			colorLineGo.transform.rotation = fullLineGo3.transform.rotation;
			rotate_z = randomNum[m_currentTest][4];
			k = k3;
			z = z3;
		}
		else
		{
			iTween.MoveTo(sender, iTween.Hash("position", fullLineGo4.transform.position, "time", 0.5f));
			colorLineGo.transform.position = fullLineGo4.transform.position;
			colorLineGo.transform.rotation = fullLineGo4.transform.rotation;
			rotate_z = randomNum[m_currentTest][6];
			k = k4;
			z = z4;
		}
		// The trail starts with zero length and is stretched by the ScaleTo below.
		colorLineGo.transform.localScale = new Vector3(0, 1, 0);
		yield return new WaitForSeconds(0.5f);
		// The plane sprite is turned 180 degrees from the line angle.
		sender.transform.eulerAngles = new Vector3(0, 0, rotate_z + 180);
		Vector3 point = new Vector3(0, 0, 0);
		// Exit of the fixed box x in [−8, 8], y in [−6, 6], picked by angle quadrant. For angles 0
		// to 90 it tries the right side, then the top. For example, k ≈ 0.577 and z = 1 give y ≈
		// 5.62 at x = 8, inside the box, so the point is (8, 5.62). If no side matches, the point
		// stays at the origin.
		if (rotate_z >= 0 && rotate_z <= 90)
		{
			if (k * 8 + z >= -6 && k * 8 + z <= 6)
			{
				point = new Vector3(8, k * 8 + z, 0);
			}
			else if ((6 - z) / k >= -8 && (6 - z) / k <= 8)
			{
				point = new Vector3((6 - z) / k, 6, 0);
			}

		}
		else if (rotate_z > 90 && rotate_z <= 180)
		{
			if (k * -8 + z >= -6 && k * -8 + z <= 6)
			{
				point = new Vector3(-8, k * -8 + z, 0);
			}
			else if ((6 - z) / k >= -8 && (6 - z) / k <= 8)
			{
				point = new Vector3((6 - z) / k, 6, 0);
			}
		}
		else if (rotate_z < 0 && rotate_z >= -90)
		{
			if (k * 8 + z >= -6 && k * 8 + z <= 6)
			{
				point = new Vector3(8, k * 8 + z, 0);
			}
			else if ((-6 - z) / k >= -8 && (-6 - z) / k <= 8)
			{
				point = new Vector3((-6 - z) / k, -6, 0);
			}
		}
		else
		{
			if (k * -8 + z >= -6 && k * -8 + z <= 6)
			{
				point = new Vector3(-8, k * -8 + z, 0);
			}
			else if ((-6 - z) / k >= -8 && (-6 - z) / k <= 8)
			{
				point = new Vector3((-6 - z) / k, -6, 0);
			}
		}
		// The distance is used as a duration divided by 6, so the plane moves at 6 units per
		// second. For example, 9 units take 1.5 seconds.
		float moveTime = Vector3.Distance(sender.transform.position, point);
		iTween.MoveTo(sender, iTween.Hash("position", point, "easeType", "Linear", "time", moveTime / 6));
		// Stretches the trail to the same distance, measured in units of the line sprite's width,
		// over the same time, so it stays level with the plane.
		iTween.ScaleTo(colorLineGo, iTween.Hash("x", moveTime / PlanePrefab.transform.Find("Line1/GameObject").GetComponent<Renderer>().bounds.size.x, "easeType", "Linear", "time", moveTime / 6));
		yield return new WaitForSeconds(moveTime / 6);
		sender.SetActive(false);
		if (sender.name == "1")
		{
			fullLineGo1.SetActive(false);
		}
		else if (sender.name == "2")
		{
			fullLineGo2.SetActive(false);
		}
		else if (sender.name == "3")
		{
			fullLineGo3.SetActive(false);
		}
		else
		{
			fullLineGo4.SetActive(false);
		}
		// After the second flight every plane is locked and the pair is judged. After the first,
		// input is unlocked for the next pick.
		if (clickNum == 2)
		{
			planeGo1.transform.GetComponent<BoxCollider2D>().enabled = false;
			planeGo2.transform.GetComponent<BoxCollider2D>().enabled = false;
			planeGo3.transform.GetComponent<BoxCollider2D>().enabled = false;
			if (m_currentLevel == 2)
			{
				planeGo4.transform.GetComponent<BoxCollider2D>().enabled = false;
			}
			StartCoroutine(StartAnimation(sender));
		}
		else
		{
			m_duringAnimation = false;
		}
	}

	void AbleToClick()
	{
		// Called by name through Invoke in MouseDown, so renaming it breaks that call without a
		// compile error.
		m_duringAnimation = false;
	}

	IEnumerator MoveTheLine()
	{
		// Moves copies of the two clicked pieces into the next answer slot. The originals stay in
		// the shape, and the copies keep their names because StartAnimation judges the pair by
		// those names.
		m_duringAnimation = true;
		GameObject p_go = new GameObject("AllLine");
		p_go.transform.parent = parentGo.transform;
		// The group is centred between the two pieces so it shrinks around their midpoint while
		// travelling.
		p_go.transform.position = new Vector3((clickGoList[0].transform.position.x + clickGoList[1].transform.position.x) / 2, (clickGoList[0].transform.position.y + clickGoList[1].transform.position.y) / 2, 0);
		for (int i = 0; i < clickGoList.Count; i++)
		{
			GameObject go1 = GameObject.Instantiate(clickGoList[i]);
			go1.transform.position = clickGoList[i].transform.position;
			go1.name = clickGoList[i].name;
			go1.transform.parent = p_go.transform;
		}
		// The slot index follows the click count. For example, after the fourth click the pair
		// goes to slot "1".
		iTween.MoveTo(p_go, iTween.Hash("position", answerBorderGo.transform.Find((clickNum / 2 - 1) + string.Empty).position, "time", 0.5f, "easeType", "Linear"));
		iTween.ScaleTo(p_go, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0f), "time", 0.5f, "easeType", "Linear"));
		yield return new WaitForSeconds(0.55f);
		// The group is parented to its slot, where StartAnimation later finds it as "AllLine".
		p_go.transform.parent = answerBorderGo.transform.Find((clickNum / 2 - 1) + string.Empty);
		// If slots are still empty, the click list is reset and input is unlocked. After the last
		// pair, the whole answer is judged.
		if (clickNum / 2 < allClickNum)
		{
			clickGoList = new List<GameObject>();
			m_duringAnimation = false;
		}
		else
		{
			StartCoroutine(StartAnimation(p_go));
		}
	}

	#endregion

	#region Events

	/// <summary>
	/// Judges and animates a finished answer for the current level band, sets
	/// m_currentTestIsCorrect, then calls Finish. Input stays locked throughout.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		if (m_currentLevel < 2)
		{
			// All buttons are locked so no second answer can start during the animation.
			foreach (Transform child in selectButtonGo.transform)
			{
				child.GetComponent<PolygonCollider2D>().enabled = false;
			}
			Dictionary<string, string>[] lineDicArr = lineList[m_currentTest];
			if (m_currentLevel == 0)
			{
				// Level 0 starts at button 1 because button 0's lines are parallel and have no
				// meeting point. Each other button's two lines are extended to where they cross,
				// marked with a point, and grouped as "Shape" for the fall used on a wrong answer.
				for (int i = 1; i < 4; i++)
				{
					GameObject go = selectButtonGo.transform.Find(i + string.Empty).gameObject;
					GameObject leftGo = null;
					GameObject rightGo = null;
					// The line whose centre is further left is handled as the left line, whichever
					// of Line1 or Line2 it is.
					if (go.transform.Find("Line1").position.x < go.transform.Find("Line2").position.x)
					{
						leftGo = go.transform.Find("Line1").gameObject;
						rightGo = go.transform.Find("Line2").gameObject;
					}
					else
					{
						leftGo = go.transform.Find("Line2").gameObject;
						rightGo = go.transform.Find("Line1").gameObject;
					}
					Vector3 l_leftPoint = leftGo.transform.Find("Left").position;
					Vector3 l_rightPoint = leftGo.transform.Find("Right").position;
					// Each line's equation comes from the world positions of its "Left" and
					// "Right" end children.
					float left_k = (l_leftPoint.y - l_rightPoint.y) / (l_leftPoint.x - l_rightPoint.x);
					float left_b = l_leftPoint.y - left_k * l_leftPoint.x;
					Vector3 r_leftPoint = rightGo.transform.Find("Left").position;
					Vector3 r_rightPoint = rightGo.transform.Find("Right").position;
					float right_k = (r_leftPoint.y - r_rightPoint.y) / (r_leftPoint.x - r_rightPoint.x);
					float right_b = r_leftPoint.y - right_k * r_leftPoint.x;
					// The crossing of y = left_k·x + left_b and y = right_k·x + right_b. For
					// example, slopes −1 and 0.5 with intercepts 2 and −1 give x = (−1 − 2)/(−1 −
					// 0.5) = 2 and y = 0.
					float public_x = (right_b - left_b) / (left_k - right_k);
					float public_y = left_k * public_x + left_b;
					Vector3 publicPoint = new Vector3(public_x, public_y, 0);
					// When a line stops short of the crossing, it is reparented to a temporary
					// pivot at its far end and that pivot is scaled along x. The line then grows
					// toward the crossing while the far end stays still. The scale is the needed
					// length divided by the line sprite's width.
					if (l_rightPoint.x < public_x)
					{
						GameObject t_parentGo = new GameObject("temporary");
						t_parentGo.transform.eulerAngles = leftGo.transform.eulerAngles;
						t_parentGo.transform.localScale = leftGo.transform.localScale;
						t_parentGo.transform.parent = parentGo.transform;
						t_parentGo.transform.position = l_leftPoint;
						leftGo.transform.parent = t_parentGo.transform;
						iTween.ScaleTo(t_parentGo, iTween.Hash("x", Vector3.Distance(l_leftPoint, publicPoint) / Section_Prefab.transform.Find("Line").GetComponent<Renderer>().bounds.size.x
							, "easeType", iTween.EaseType.linear
							, "time", 0.3f));
					}
					if (r_rightPoint.x < public_x)
					{
						GameObject t_parentGo = new GameObject("temporary");
						t_parentGo.transform.eulerAngles = rightGo.transform.eulerAngles;
						t_parentGo.transform.localScale = rightGo.transform.localScale;
						t_parentGo.transform.parent = parentGo.transform;
						t_parentGo.transform.position = r_leftPoint;
						rightGo.transform.parent = t_parentGo.transform;
						iTween.ScaleTo(t_parentGo, iTween.Hash("x", Vector3.Distance(r_leftPoint, publicPoint) / Section_Prefab.transform.Find("Line").GetComponent<Renderer>().bounds.size.x
																	, "easeType", iTween.EaseType.linear
																	, "time", 0.3f));
					}
					// A right-hand line starting past the crossing grows leftward, pivoting on its
					// right end.
					if (r_leftPoint.x > public_x)
					{
						GameObject t_parentGo = new GameObject("temporary");
						t_parentGo.transform.eulerAngles = rightGo.transform.eulerAngles;
						t_parentGo.transform.localScale = rightGo.transform.localScale;
						t_parentGo.transform.parent = parentGo.transform;
						t_parentGo.transform.position = r_rightPoint;
						rightGo.transform.parent = t_parentGo.transform;
						iTween.ScaleTo(t_parentGo, iTween.Hash("x", Vector3.Distance(r_rightPoint, publicPoint) / Section_Prefab.transform.Find("Line").GetComponent<Renderer>().bounds.size.x
																	, "easeType", iTween.EaseType.linear
																	, "time", 0.3f));
					}
					yield return new WaitForSeconds(0.35f);
					// The meeting point fades in from transparent.
					GameObject pointGo = GameObject.Instantiate(Section_Prefab.transform.Find("FalsePoint").gameObject);
					pointGo.transform.parent = parentGo.transform;
					pointGo.transform.position = publicPoint;
					iTween.ColorFrom(pointGo, iTween.Hash("a", 0
										, "easeType", iTween.EaseType.linear
										, "time", 0.3f));
					yield return new WaitForSeconds(0.35f);
					// Grouping both lines and the point lets a wrong choice drop them as one
					// object, centred on the crossing.
					GameObject shapeGo = new GameObject("Shape");
					shapeGo.transform.position = publicPoint;
					shapeGo.transform.parent = go.transform;
					leftGo.transform.parent = shapeGo.transform;
					rightGo.transform.parent = shapeGo.transform;
					pointGo.transform.parent = shapeGo.transform;
				}
				// When the correct button was chosen, both parallel lines slide to the button's
				// centre, first along x, then along y.
				if (sender.name == "0")
				{
					GameObject line1 = sender.transform.Find("Line1").gameObject;
					GameObject line2 = sender.transform.Find("Line2").gameObject;
					iTween.MoveTo(line1, iTween.Hash("x", sender.transform.position.x
							, "easeType", iTween.EaseType.linear
							, "time", 0.3f));
					iTween.MoveTo(line2, iTween.Hash("x", sender.transform.position.x
									, "easeType", iTween.EaseType.linear
									, "time", 0.3f));
					yield return new WaitForSeconds(0.35f);
					iTween.MoveTo(line1, iTween.Hash("y", sender.transform.position.y
								, "easeType", iTween.EaseType.linear
								, "time", 0.3f));
					iTween.MoveTo(line2, iTween.Hash("y", sender.transform.position.y
								, "easeType", iTween.EaseType.linear
								, "time", 0.3f));
					yield return new WaitForSeconds(0.35f);
				}
			}
			if (m_currentLevel == 1)
			{
				// Level 1 includes button 0 because its perpendicular lines also cross. Each line
				// is extended 0.5 past the crossing, and an angle marker is added there.
				for (int i = 0; i < 4; i++)
				{
					GameObject go = selectButtonGo.transform.Find(i + string.Empty).gameObject;
					GameObject leftGo = null;
					GameObject rightGo = null;
					if (go.transform.Find("Line1").position.x < go.transform.Find("Line2").position.x)
					{
						leftGo = go.transform.Find("Line1").gameObject;
						rightGo = go.transform.Find("Line2").gameObject;
					}
					else
					{
						leftGo = go.transform.Find("Line2").gameObject;
						rightGo = go.transform.Find("Line1").gameObject;
					}
					Vector3 l_leftPoint = leftGo.transform.Find("Left").position;
					Vector3 l_rightPoint = leftGo.transform.Find("Right").position;
					float left_k = (l_leftPoint.y - l_rightPoint.y) / (l_leftPoint.x - l_rightPoint.x);
					float left_b = l_leftPoint.y - left_k * l_leftPoint.x;
					Vector3 r_leftPoint = rightGo.transform.Find("Left").position;
					Vector3 r_rightPoint = rightGo.transform.Find("Right").position;
					float right_k = (r_leftPoint.y - r_rightPoint.y) / (r_leftPoint.x - r_rightPoint.x);
					float right_b = r_leftPoint.y - right_k * r_leftPoint.x;
					float public_x = (right_b - left_b) / (left_k - right_k);
					float public_y = left_k * public_x + left_b;
					Vector3 publicPoint = new Vector3(public_x, public_y, 0);
					if (l_rightPoint.x < public_x)
					{
						GameObject t_parentGo = new GameObject("temporary");
						t_parentGo.transform.eulerAngles = leftGo.transform.eulerAngles;
						t_parentGo.transform.localScale = leftGo.transform.localScale;
						t_parentGo.transform.parent = parentGo.transform;
						t_parentGo.transform.position = l_leftPoint;
						leftGo.transform.parent = t_parentGo.transform;
						iTween.ScaleTo(t_parentGo, iTween.Hash("x", (Vector3.Distance(l_leftPoint, publicPoint) + 0.5f) / Section_Prefab.transform.Find("Line").GetComponent<Renderer>().bounds.size.x
							, "easeType", iTween.EaseType.linear
							, "time", 0.3f));
					}
					if (r_rightPoint.x < public_x)
					{
						GameObject t_parentGo = new GameObject("temporary");
						t_parentGo.transform.eulerAngles = rightGo.transform.eulerAngles;
						t_parentGo.transform.localScale = rightGo.transform.localScale;
						t_parentGo.transform.parent = parentGo.transform;
						t_parentGo.transform.position = r_leftPoint;
						rightGo.transform.parent = t_parentGo.transform;
						iTween.ScaleTo(t_parentGo, iTween.Hash("x", (Vector3.Distance(r_leftPoint, publicPoint) + 0.5f) / Section_Prefab.transform.Find("Line").GetComponent<Renderer>().bounds.size.x
																	, "easeType", iTween.EaseType.linear
																	, "time", 0.3f));
					}
					if (r_leftPoint.x > public_x)
					{
						GameObject t_parentGo = new GameObject("temporary");
						t_parentGo.transform.eulerAngles = rightGo.transform.eulerAngles;
						t_parentGo.transform.localScale = rightGo.transform.localScale;
						t_parentGo.transform.parent = parentGo.transform;
						t_parentGo.transform.position = r_rightPoint;
						rightGo.transform.parent = t_parentGo.transform;
						iTween.ScaleTo(t_parentGo, iTween.Hash("x", (Vector3.Distance(r_rightPoint, publicPoint) + 0.5f) / Section_Prefab.transform.Find("Line").GetComponent<Renderer>().bounds.size.x
																	, "easeType", iTween.EaseType.linear
																	, "time", 0.3f));
					}
					yield return new WaitForSeconds(0.35f);
					// Button 0 gets the right-angle marker, and the others get a marker that shows
					// a number.
					GameObject angleGo = null;
					if (i == 0)
					{
						angleGo = GameObject.Instantiate(Section_Prefab.transform.Find("VerticalAngle").gameObject);
					}
					else
					{
						angleGo = GameObject.Instantiate(Section_Prefab.transform.Find("NormalAngle").gameObject);
					}
					angleGo.transform.parent = parentGo.transform;
					angleGo.transform.position = publicPoint;
					// The marker is rotated by the sum of both angles plus 90, or plus 270 when
					// Line2 is the left line.
					if (leftGo.name == "Line1")
					{
						angleGo.transform.eulerAngles = new Vector3(0, 0, float.Parse(lineDicArr[i]["Line1_Angle"]) + float.Parse(lineDicArr[i]["Line2_Angle"]) + 90);
					}
					else
					{
						angleGo.transform.eulerAngles = new Vector3(0, 0, float.Parse(lineDicArr[i]["Line1_Angle"]) + float.Parse(lineDicArr[i]["Line2_Angle"]) + 270);
					}
					if (i != 0)
					{
						// The label shows 180 minus the two angles' absolute values. Line1 is
						// always negative and Line2 positive here, so this is the supplement of
						// their difference. For example, −35 and 20 give 125°.
						angleGo.transform.Find("Angle").GetComponent<TextMesh>().text = (int)(180 - Mathf.Abs(float.Parse(lineDicArr[i]["Line1_Angle"])) - Mathf.Abs(float.Parse(lineDicArr[i]["Line2_Angle"]))) + "°";
					}
					else
					{
						// The right-angle marker is turned back by the mean of the two line
						// angles.
						float z_more = (float.Parse(lineDicArr[i]["Line1_Angle"]) + float.Parse(lineDicArr[i]["Line2_Angle"])) / 2;
						angleGo.transform.eulerAngles = new Vector3(0, 0, angleGo.transform.eulerAngles.z - z_more);
					}

					// Keeps the label readable: a world angle between 90 and 270 is turned a
					// further 180. For example, 200 becomes 380, which is 20.
					if (angleGo.transform.Find("Angle").eulerAngles.z > 90 && angleGo.transform.Find("Angle").eulerAngles.z < 270)
					{
						angleGo.transform.Find("Angle").eulerAngles = new Vector3(0f, 0, angleGo.transform.Find("Angle").eulerAngles.z + 180);
					}
					iTween.ColorFrom(angleGo, iTween.Hash("a", 0
										, "easeType", iTween.EaseType.linear
										, "time", 0.3f));
					yield return new WaitForSeconds(0.35f);
					GameObject shapeGo = new GameObject("Shape");
					shapeGo.transform.position = publicPoint;
					shapeGo.transform.parent = go.transform;
					leftGo.transform.parent = shapeGo.transform;
					rightGo.transform.parent = shapeGo.transform;
					angleGo.transform.parent = shapeGo.transform;
				}
			}
			yield return new WaitForSeconds(0.5f);
			// Correct: the other buttons shrink away and the chosen one moves to the centre. It is
			// reparented to parentGo before selectButtonGo is hidden, so it stays visible.
			if (sender.name == "0")
			{
				m_currentTestIsCorrect = true;
				for (int i = 1; i < 4; i++)
				{
					GameObject go = selectButtonGo.transform.Find(i + string.Empty).gameObject;
					iTween.ScaleTo(go, iTween.Hash("x", 0, "y", 0
												, "easeType", iTween.EaseType.easeOutBack
												, "time", 0.7f));
				}
				yield return new WaitForSeconds(0.8f);
				iTween.MoveTo(sender, iTween.Hash("position", Vector3.zero
											, "easeType", iTween.EaseType.easeOutBack
											, "time", 0.8f));
				yield return new WaitForSeconds(0.9f);
				sender.transform.parent = parentGo.transform;
				selectButtonGo.SetActive(false);
			}
			else
			{
				m_currentTestIsCorrect = false;
				// Wrong: the chosen button's "Shape" group, built in the loops above, drops so
				// that its lowest line end lands at y = −5.5. For example, a lowest end at −2
				// means a drop of 3.5.
				GameObject fallDownGo = sender.transform.Find("Shape").gameObject;
				List<float> all_y = new List<float>();
				all_y.Add(fallDownGo.transform.Find("Line1/Left").position.y);
				all_y.Add(fallDownGo.transform.Find("Line1/Right").position.y);
				all_y.Add(fallDownGo.transform.Find("Line2/Left").position.y);
				all_y.Add(fallDownGo.transform.Find("Line2/Right").position.y);
				// Starting at 6 means an end above y = 6 is never taken as the lowest.
				float min_y = 6;
				foreach (float item in all_y)
				{
					if (item < min_y)
					{
						min_y = item;
					}
				}
				iTween.MoveTo(fallDownGo, iTween.Hash("y", fallDownGo.transform.position.y - (min_y - -5.5f)
													, "easeType", iTween.EaseType.easeInSine
													, "time", 0.7f));
				yield return new WaitForSeconds(0.8f);
				float l1_x = fallDownGo.transform.Find("Line1/Left").position.x;
				float l2_x = fallDownGo.transform.Find("Line2/Left").position.x;
				// p_beaconMiddle is set to the leftmost x of the two lines' left ends.
				if (l1_x > l2_x)
				{
					p_beaconMiddle.transform.position = new Vector3(l2_x, 0, 0);
				}
				else
				{
					p_beaconMiddle.transform.position = new Vector3(l1_x, 0, 0);
				}
			}
			Finish();
		}
		if (m_currentLevel >= 2 && m_currentLevel < 4)
		{
			// For levels 2 and 3 the verdict depends only on the two clicked plane names, in
			// either order.
			Vector3 point = new Vector3(0, 0, 0);
			if (m_currentLevel == 3)
			{
				if (clickName1 == "1" && clickName2 == "3" || clickName1 == "3" && clickName2 == "1")
				{
					m_currentTestIsCorrect = true;
					GameObject ZJ = GameObject.Instantiate(PlanePrefab.transform.Find("ZJ").gameObject);
					point = new Vector3((z1 - z3) / (k3 - k1), 0, 0);
					point = new Vector3(point.x, k1 * point.x + z1, 0);
					ZJ.transform.position = Vector3.zero;
					iTween.MoveTo(ZJ, iTween.Hash("position", point, "easeType", "Linear", "time", 0.5f));
					iTween.RotateTo(ZJ, iTween.Hash("z", randomNum[m_currentTest][1], "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					ZJ.transform.parent = parentGo.transform;
					// The "perpendicular" label goes 1.5 below the crossing, drawn at sorting
					// order 10.
					GameObject text = GameObject.Instantiate(ChinesePrefab);
					text.transform.GetComponent<TextMesh>().text = "垂直";
					text.transform.position = new Vector3(point.x, point.y - 1.5f, 0);
					text.transform.parent = parentGo.transform;
					text.transform.GetComponent<SetSortingOrder>().sortingOrder = 10;
					yield return new WaitForSeconds(1);
				}
				else
				{
					// The trails are found by click-order names, get the false-line sprite, then
					// blink by fading out and in twice at 0.2 seconds per step.
					m_currentTestIsCorrect = false;
					GameObject go1 = parentGo.transform.Find("Line1").gameObject;
					GameObject go2 = parentGo.transform.Find("Line2").gameObject;
					yield return new WaitForSeconds(0.5f);
					go1.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
					go2.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
					iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
					iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
					iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
					iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds(0.2f);
				}
			}
			else if (m_currentLevel == 2)
			{
				if (clickName1 == "1" && clickName2 == "2" || clickName1 == "2" && clickName2 == "1")
				{
					m_currentTestIsCorrect = true;
					GameObject PX = GameObject.Instantiate(PlanePrefab.transform.Find("PX").gameObject);
					PX.transform.parent = parentGo.transform;
					float length = PX.transform.Find("PX").GetComponent<Renderer>().bounds.size.x;
					float a1 = randomNum[m_currentTest][1];
					if (a1 > 0)
					{
						PX.transform.position = fullLineGo1.transform.position;
						PX.transform.eulerAngles = new Vector3(0, 0, a1 + 90);
						if (k1 * x_max + z1 >= y_min && k1 * x_max + z1 <= y_max)
						{
							point = new Vector3(x_max, k1 * x_max + z1, 0);
						}
						else
						{
							point = new Vector3((y_max - z1) / k1, y_max, 0);
						}
					}
					else
					{
						PX.transform.position = fullLineGo1.transform.position;
						PX.transform.eulerAngles = new Vector3(0, 0, -90 + a1);
						if (k1 * x_max + z1 >= y_min && k1 * x_max + z1 <= y_max)
						{
							point = new Vector3(x_max, k1 * x_max + z1, 0);
						}
						else
						{
							point = new Vector3((y_min - z1) / k1, y_min, 0);
						}
					}
					// The marker's inner bar is scaled to the distance between the parallel lines,
					// |z1 − z2| / √(k1² + 1), in units of its own width. For example, k1 = −0.577
					// with z1 = 2 and z2 = −1 gives 3/1.155 ≈ 2.6.
					PX.transform.Find("PX").localScale = new Vector3(Mathf.Abs(z1 - z2) / Mathf.Sqrt(k1 * k1 + 1) / length, PX.transform.localScale.y, 0);
					PX.transform.Find("PX").localPosition = new Vector3(0.845f * PX.transform.Find("PX").localScale.x, 0, 0);
					iTween.MoveTo(PX, iTween.Hash("x", point.x, "y", point.y, "easeType", "Linear", "time", 1f));
					yield return new WaitForSeconds(1f);
					GameObject text = GameObject.Instantiate(chineseGo);
					text.transform.parent = parentGo.transform;
					text.transform.GetComponent<TextMesh>().text = "平行";
					text.transform.GetComponent<SetSortingOrder>().sortingOrder = 10;
					// The "parallel" label goes one unit left and one unit toward the board's
					// centre from the marker's end.
					if (point.y > 0)
					{
						text.transform.position = new Vector3(point.x - 1, point.y - 1, 0);
					}
					else
					{
						text.transform.position = new Vector3(point.x - 1, point.y + 1, 0);
					}
					yield return new WaitForSeconds(1f);
				}
				else if (clickName1 == "3" && clickName2 == "4" || clickName1 == "4" && clickName2 == "3")
				{
					m_currentTestIsCorrect = true;
					GameObject PX = GameObject.Instantiate(PlanePrefab.transform.Find("PX").gameObject);
					PX.transform.parent = parentGo.transform;
					float length = PX.transform.Find("PX").GetComponent<Renderer>().bounds.size.x;
					float a1 = randomNum[m_currentTest][4];
					if (a1 > 0)
					{
						PX.transform.position = fullLineGo3.transform.position;
						PX.transform.eulerAngles = new Vector3(0, 0, a1 - 90);
						if (k3 * x_max + z3 >= y_min && k3 * x_max + z3 <= y_max)
						{
							point = new Vector3(x_max, k3 * x_max + z3, 0);
						}
						else
						{
							point = new Vector3((y_max - z3) / k3, y_max, 0);
						}
					}
					else
					{
						PX.transform.position = fullLineGo3.transform.position;
						PX.transform.eulerAngles = new Vector3(0, 0, 90 + a1);
						if (k3 * x_max + z3 >= y_min && k3 * x_max + z3 <= y_max)
						{
							point = new Vector3(x_max, k3 * x_max + z3, 0);
						}
						else
						{
							point = new Vector3((y_min - z3) / k3, y_min, 0);
						}
					}
					PX.transform.Find("PX").localScale = new Vector3(Mathf.Abs(z3 - z4) / Mathf.Sqrt(k3 * k3 + 1) / length, PX.transform.localScale.y, 0);
					PX.transform.Find("PX").localPosition = new Vector3(0.845f * PX.transform.Find("PX").localScale.x, 0, 0);
					iTween.MoveTo(PX, iTween.Hash("x", point.x, "y", point.y, "easeType", "Linear", "time", 1f));
					yield return new WaitForSeconds(1f);
					GameObject text = GameObject.Instantiate(chineseGo);
					text.transform.parent = parentGo.transform;
					text.transform.GetComponent<TextMesh>().text = "平行";
					text.transform.GetComponent<SetSortingOrder>().sortingOrder = 10;
					if (point.y > 0)
					{
						text.transform.position = new Vector3(point.x - 1, point.y - 1, 0);
					}
					else
					{
						text.transform.position = new Vector3(point.x - 1, point.y + 1, 0);
					}
					yield return new WaitForSeconds(1f);
				}
				else
				{
					m_currentTestIsCorrect = false;
					GameObject go1 = parentGo.transform.Find("Line1").gameObject;
					GameObject go2 = parentGo.transform.Find("Line2").gameObject;
					yield return new WaitForSeconds(0.5f);
					go1.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
					go2.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
					iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
					iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
					iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds(0.2f);
					iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
					iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds(0.2f);
				}
			}
			Finish();
		}
		if (m_currentLevel >= 4)
		{
			// Locks the shape's pieces, then checks slots top to bottom. Both pieces slide to the
			// slot centre, along x and then y, and their names are compared. The loop stops at the
			// first wrong slot, so the result is true only if every slot passed.
			foreach (Transform child in shapeGo.transform)
			{
				child.GetComponent<BoxCollider2D>().enabled = false;
			}
			GameObject falseGo = null;
			foreach (Transform item in answerBorderGo.transform)
			{
				iTween.MoveTo(item.Find("AllLine").GetChild(0).gameObject, iTween.Hash("x", item.position.x, "easeType", "Linear", "time", 0.3f));
				iTween.MoveTo(item.Find("AllLine").GetChild(1).gameObject, iTween.Hash("x", item.position.x, "easeType", "Linear", "time", 0.3f));
				yield return new WaitForSeconds(0.4f);
				iTween.MoveTo(item.Find("AllLine").GetChild(0).gameObject, iTween.Hash("y", item.position.y, "easeType", "Linear", "time", 0.3f));
				iTween.MoveTo(item.Find("AllLine").GetChild(1).gameObject, iTween.Hash("y", item.position.y, "easeType", "Linear", "time", 0.3f));
				yield return new WaitForSeconds(0.4f);
				string name0 = item.Find("AllLine").GetChild(0).name;
				string name1 = item.Find("AllLine").GetChild(1).name;
				// A correct pair's names differ by this amount. For a parallel question it is 0,
				// so the names must be equal. For a perpendicular one it is 10, for example "3"
				// with "13".
				int subNum = typeNum * 10;
				// A piece named "2_22" counts as both 2 and 22. The pair passes if either part
				// fits, so for a perpendicular question "12" and "32" both match it.
				if (name0 == "2_22" || name1 == "2_22")
				{
					if (name0 == "2_22")
					{
						m_currentTestIsCorrect = false;
						string[] nam_Arr = name0.Split('_');
						for (int i = 0; i < nam_Arr.Length; i++)
						{
							if (Mathf.Abs(Int32.Parse(nam_Arr[i]) - Int32.Parse(name1)) == subNum)
							{
								m_currentTestIsCorrect = true;
							}
						}
					}
					else
					{
						m_currentTestIsCorrect = false;
						string[] nam_Arr = name1.Split('_');
						for (int i = 0; i < nam_Arr.Length; i++)
						{
							if (Mathf.Abs(Int32.Parse(nam_Arr[i]) - Int32.Parse(name0)) == subNum)
							{
								m_currentTestIsCorrect = true;
							}
						}
					}
				}
				else
				{
					if (Mathf.Abs(Int32.Parse(name0) - Int32.Parse(name1)) == subNum)
					{
						m_currentTestIsCorrect = true;
					}
					else
					{
						m_currentTestIsCorrect = false;
					}
				}
				// The first wrong slot's group is kept for the failure animation, and the
				// remaining slots are not checked.
				if (!m_currentTestIsCorrect)
				{
					falseGo = item.transform.Find("AllLine").gameObject;
					break;
				}
				else
				{
					// A correct perpendicular pair gets a fading right-angle marker in its slot.
					// On shape "1" the pair "1" and "11" gets that marker turned −45 degrees.
					if (subNum == 10)
					{
						GameObject verticalAngle = GameObject.Instantiate(Section_Prefab.transform.Find("VerticalAngle").gameObject);
						verticalAngle.transform.position = item.transform.position;
						verticalAngle.transform.parent = item.transform;
						if (shapeGo.name == "1")
						{
							if (name0 == "1" && name1 == "11" || name0 == "11" && name1 == "1")
							{
								verticalAngle.transform.eulerAngles = new Vector3(0, 0, -45);
							}
						}
						iTween.ColorFrom(verticalAngle, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds(0.5f);
					}
				}
			}
			if (!m_currentTestIsCorrect)
			{
				// Five steps alternate red and dark brown, 0.2 seconds apart, so the wrong pieces
				// end red. Their sorting order is raised once, on the first step, to draw above
				// the rest.
				for (int tt = 0; tt < 5; tt++)
				{
					Vector4 g_color;
					if (tt % 2 == 0)
					{
						g_color = Color.red;
					}
					else
					{
						g_color = new Vector4(0.22745098f, 0.13725491f, 0.07058824f, 1);
					}
					foreach (Transform item in falseGo.transform)
					{
						item.GetComponent<SpriteRenderer>().color = g_color;
						if (tt == 0)
						{
							item.GetComponent<SpriteRenderer>().sortingOrder++;
						}
					}
					yield return new WaitForSeconds(0.2f);
				}
				// After blinking, the wrong pair drops to y = −5, and p_beaconMiddle is set to (5,
				// 0, 0).
				iTween.MoveTo(falseGo, iTween.Hash("y", -5
						, "easeType", iTween.EaseType.easeInSine
						, "time", 0.7f));
				yield return new WaitForSeconds(0.7f);
				p_beaconMiddle.transform.position = new Vector3(5, 0, 0);
			}
			Finish();
		}
	}

	void Finish()
	{
		// On success the test index advances, so the next build reads the next pre-rolled entry.
		// On failure it stays, so a rebuild reads the same entry.
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// For example, after the third correct answer the progress is 3/6 = 0.5.
			float roundProgress = (float)m_currentTest / (float)m_maxTest;
			if (m_currentLevel >= 2 && m_currentLevel < 4)
			{
				// In levels 2 and 3 the player is moved to the right beacon before the base
				// success updates.
				p_player.transform.position = p_beaconRight.transform.position;
			}
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(roundProgress);
		}
		else
		{
			if (m_currentLevel >= 2 && m_currentLevel < 4)
			{
				// In levels 2 and 3 the player ends at the left beacon's position before the base
				// failure updates.
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
    }

	IEnumerator WaitOnFailure()
	{
		// Waits one second, then hands control to the base's OnTestFinished.
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	void UpdatePlayerOnFailure()
	{
		// Delegates entirely to the base implementation. Finish calls it on a wrong answer.
		base.UpdatePlayerOnFailure();
	}

	protected override void NewTest()
	{
		// Everything the builders parented under parentGo goes with it. barBgGo and rightOptionsGo
		// are destroyed separately because they are not parented there. BuildSectionUI then makes
		// a new parent and rebuilds from the data at m_currentTest.
		Destroy(parentGo);
		Destroy(barBgGo);
		Destroy(rightOptionsGo);
		BuildSectionUI();
	}

	void RedoCurrentTest()
	{
		// No redo while an animation runs, because its coroutine still refers to the objects
		// NewTest destroys.
		if (m_duringAnimation)
		{
			return;
		}
		// Uses Unity's implicit bool conversion on the GameObject, so a null or destroyed
		// reference skips the exit call.
		if (m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		// Clears the result before rebuilding. The test index is unchanged, so the same layout
		// comes back.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	void InitBarrier()
	{
		
	}



	#endregion
}
