/*
 * Generates seven arithmetic questions for the current level and lays each one out as a line of
 * stops: a start value, one or two operator markers, and a target value. The player types the
 * missing end value on a two-digit pad. An animated UFO then carries the start value through each
 * operator and compares its result with the target. Start loads and prepares prefabs, generates
 * every question, then builds the scene for m_currentTest. MouseActions routes input to MouseDown,
 * whose second digit starts the MoveUFO coroutine; that coroutine sets m_currentTestIsCorrect and
 * calls Finish. NewTest rebuilds the scene for whatever m_currentTest then holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LinearTransformManager : SectionManager {

	/// <summary>
	/// Root for the objects BuildSectionUI creates, so NewTest can clear a whole test by destroying
	/// this one object.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_downBK;
	private GameObject m_line;
	private GameObject m_UFO;

	private GameObject m_digitButton;
	private List<GameObject> m_inputBox = new List<GameObject>();

	/// <summary>
	/// Stops in travel order: line point "1", one or two operator markers, then line point "4".
	/// Count is 3 for levels 0–1 and 4 above, and MoveUFO relies on that to decide whether a second
	/// operation exists.
	/// </summary>
	private List<GameObject> m_UFOPath = new List<GameObject>();

	/// <summary>
	/// Used on tablets only: the object from the last "down" event, kept highlighted until the
	/// pointer leaves it or is released.
	/// </summary>
	private GameObject m_clickObj;

	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set once the second digit is entered and cleared only by NewTest; while it is set,
	/// MouseActions discards every event.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// Per test, the operands in order with the result as the last element: [a, b, result] for
	/// levels 0–1 and [a, b, c, result] above.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// The one or two operators as full-width characters; MoveUFO later finds the operator by
	/// splitting marker text on these exact characters.
	/// </summary>
	private string[][] m_sign;
	/// <summary>
	/// Which end the player fills: 1 means the start value at point "1", and 4 means the result at
	/// point "4".
	/// </summary>
	private int[] m_inputNum;
	
	private GameObject m_BKPrefab;
	private GameObject m_DownBKPrefab;
	private GameObject m_digitButtonPrefab;
	private GameObject m_inputPrefab;
	private GameObject m_linePrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_showNumPrefab;
	private GameObject m_UFOPrefab;
	
	// Use this for initialization
	void Start () {
		// Order matters: InitGameVariables uses the background prefabs loaded here, and
		// BuildSectionUI reads the questions generated just before it.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Font and material edits are made on the loaded prefab assets themselves, so every later
	/// Instantiate inherits them. Each MeshRenderer gets the font's own material so the glyph
	/// texture matches the assigned font.
	/// </summary>
	protected override void LoadAssetBundle () {
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
		
		m_BKPrefab = p_assetBundle.LoadAsset ("Section3_BK") as GameObject;
		
		m_DownBKPrefab = p_assetBundle.LoadAsset ("Section3_DownBK") as GameObject;

		m_digitButtonPrefab = p_assetBundle.LoadAsset ("Section3_digitButton") as GameObject;
		m_digitButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
		m_digitButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		// The pad has keys named "0" to "9"; MouseDown writes a key's name into the input box as
		// the digit.
		for(int i = 0; i < 10; i++){
			m_digitButtonPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
			m_digitButtonPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		}
		
		m_inputPrefab = p_assetBundle.LoadAsset ("Section3_input") as GameObject;
		m_inputPrefab.transform.Find("ten").Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
		m_inputPrefab.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		m_inputPrefab.transform.Find("one").Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
		m_inputPrefab.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		
		m_linePrefab = p_assetBundle.LoadAsset ("Section3_line") as GameObject;
		m_linePrefab.transform.Find("1").Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
		m_linePrefab.transform.Find("1").Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		m_linePrefab.transform.Find("4").Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
		m_linePrefab.transform.Find("4").Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

		m_showNumPrefab = p_assetBundle.LoadAsset("Section3_ShowNum") as GameObject;
		m_showNumPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
		m_showNumPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

		m_buttonPrefab = p_assetBundle.LoadAsset("Section3_button") as GameObject;
		m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
		m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;

		m_UFOPrefab = p_assetBundle.LoadAsset("Section3_UFO") as GameObject;
		m_UFOPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
		m_UFOPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
	}

	/// <summary>
	/// Every question is fixed up front. The integer Random.Range excludes its maximum, so each
	/// operand is at most 5 and the largest value that can be asked is 30 (5 × 5 + 5), which fits
	/// the two-digit input.
	/// </summary>
	protected override void InitGameVariables () {

		m_currentLevel = GameController.Instance.currentLevel;
		m_duringAnimation = false;

		m_Num = new int[m_maxTest][];
		m_sign = new string[m_maxTest][];
		m_inputNum = new int[m_maxTest];

		for(int i = 0; i < m_maxTest; i++){
			if(m_currentLevel < 2){
				m_Num[i] = new int[3];
				m_sign[i] = new string[1];
				if(m_currentLevel == 0){
					if(Random.Range(0,10) < 5){
						m_sign[i][0] = "＋";
						m_Num[i][0] = Random.Range(0,6);
						m_Num[i][1] = Random.Range(0,6);
						m_Num[i][2] = m_Num[i][0] + m_Num[i][1];
					}else{
						// Subtraction is built backwards from two random values so the answer is
						// never negative; for example b = 3 and c = 2 give 5 − 3 = 2.
						m_sign[i][0] = "－";
						m_Num[i][1] = Random.Range(0,6);
						m_Num[i][2] = Random.Range(0,6);
						m_Num[i][0] = m_Num[i][1] + m_Num[i][2];
					}
				}
				else if(m_currentLevel == 1){
					if(Random.Range(0,10) < 5){
						// Division is likewise built from a product so it is always exact: b = 4
						// and c = 3 give 12 ÷ 4 = 3.
						m_sign[i][0] = "÷";
						m_Num[i][1] = Random.Range(1,6);
						m_Num[i][2] = Random.Range(1,6);
						m_Num[i][0] = m_Num[i][1] * m_Num[i][2];
					}else{
						m_sign[i][0] = "×";
						m_Num[i][0] = Random.Range(1,6);
						m_Num[i][1] = Random.Range(1,6);
						m_Num[i][2] = m_Num[i][0] * m_Num[i][1];
					}
				}
			}
			else{
				m_Num[i] = new int[4];
				m_sign[i] = new string[2];
				// Levels above 1 chain two operations with four equally likely patterns.
				switch(Random.Range(0,4)){
				case 0:
					m_sign[i][0] = "×";
					m_sign[i][1] = "＋";
					m_Num[i][0] = Random.Range(0,6);
					m_Num[i][1] = Random.Range(0,6);
					m_Num[i][2] = Random.Range(0,6);
					m_Num[i][3] = m_Num[i][0] * m_Num[i][1] + m_Num[i][2];
					break;
				case 1:
					m_sign[i][0] = "×";
					m_sign[i][1] = "－";
					m_Num[i][0] = Random.Range(0,6);
					m_Num[i][1] = Random.Range(0,6);
					// The upper bound is excluded, so c < a × b and the result is at least 1. For
					// example a = 3, b = 4 gives c in 0..11. When a × b is 0, Range(0, 0) returns
					// 0.
					m_Num[i][2] = Random.Range(0,m_Num[i][0] * m_Num[i][1]);
					m_Num[i][3] = m_Num[i][0] * m_Num[i][1] - m_Num[i][2];
					break;
				case 2:
					m_sign[i][0] = "÷";
					m_sign[i][1] = "＋";
					m_Num[i][0] = Random.Range(1,6);
					m_Num[i][1] = Random.Range(1,6);
					// a is replaced by a × b so the division is exact: a = 2, b = 5 gives 10 ÷ 5 +
					// c.
					m_Num[i][0] = m_Num[i][0] * m_Num[i][1];
					m_Num[i][2] = Random.Range(0,6);
					m_Num[i][3] = m_Num[i][0] / m_Num[i][1] + m_Num[i][2];
					break;
				case 3:
					m_sign[i][0] = "÷";
					m_sign[i][1] = "－";
					m_Num[i][0] = Random.Range(1,6);
					m_Num[i][1] = Random.Range(1,6);
					m_Num[i][0] = m_Num[i][0] * m_Num[i][1];
					m_Num[i][2] = Random.Range(0,m_Num[i][0] / m_Num[i][1]);
					m_Num[i][3] = m_Num[i][0] / m_Num[i][1] - m_Num[i][2];
					break;
				default:
					break;
				}
			}
			// When the first operator is division, the player always enters the result. In every
			// other case it is a 50/50 choice.
			if(Random.Range(0,10) < 5 || m_sign[i][0] == "÷"){
				m_inputNum[i] = 4;
			}else{
				m_inputNum[i] = 1;
			}
		}

		// The lower background is not parented under m_parent, so it persists across NewTest.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		m_downBK = Instantiate(m_DownBKPrefab);
		m_downBK.transform.position = new Vector3(0,-5.6f,0);
		
	}

	protected override void BuildSectionUI () {
		m_parent = new GameObject("Parent");

		m_UFO = Instantiate(m_UFOPrefab);
		m_UFO.transform.position = new Vector3(-6,4.2f,0);
		m_UFO.transform.SetParent(m_parent.transform);

		m_line = Instantiate(m_linePrefab);
		m_line.transform.SetParent(m_parent.transform);
		// Point "1" holds the start value, whether it is shown or typed by the player.
		m_UFOPath.Add(m_line.transform.Find("1").gameObject);

		m_UFOPath.Add(Instantiate(m_showNumPrefab));
		m_UFOPath[1].transform.position = m_line.transform.Find("2").position;
		m_UFOPath[1].transform.SetParent(m_parent.transform);
		// Marker text is always one operator character followed by the operand, for example "×4";
		// MoveUFO parses exactly this format. Yellow backs + and −, and green backs × and ÷.
		m_UFOPath[1].transform.Find("text").gameObject.SetActive(true);
		if(m_sign[m_currentTest][0] == "＋"){
			m_UFOPath[1].transform.Find("yellow").gameObject.SetActive(true);
			m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text = "＋" + m_Num[m_currentTest][1].ToString();
		}
		else if(m_sign[m_currentTest][0] == "－"){
			m_UFOPath[1].transform.Find("yellow").gameObject.SetActive(true);
			m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text = "－" + m_Num[m_currentTest][1].ToString();
		}
		else if(m_sign[m_currentTest][0] == "×"){
			m_UFOPath[1].transform.Find("green").gameObject.SetActive(true);
			m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text = "×" + m_Num[m_currentTest][1].ToString();
		}
		else if(m_sign[m_currentTest][0] == "÷"){
			m_UFOPath[1].transform.Find("green").gameObject.SetActive(true);
			m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text = "÷" + m_Num[m_currentTest][1].ToString();
		}

		// A second marker at point "3", built from the second sign and third number, exists only
		// above level 1.
		if(m_currentLevel > 1){
			m_UFOPath.Add(Instantiate(m_showNumPrefab));
			m_UFOPath[2].transform.position = m_line.transform.Find("3").position;
			m_UFOPath[2].transform.SetParent(m_parent.transform);
			m_UFOPath[2].transform.Find("text").gameObject.SetActive(true);
			if(m_sign[m_currentTest][1] == "＋"){
				m_UFOPath[2].transform.Find("yellow").gameObject.SetActive(true);
				m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text = "＋" + m_Num[m_currentTest][2].ToString();
			}
			else if(m_sign[m_currentTest][1] == "－"){
				m_UFOPath[2].transform.Find("yellow").gameObject.SetActive(true);
				m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text = "－" + m_Num[m_currentTest][2].ToString();
			}
			else if(m_sign[m_currentTest][1] == "×"){
				m_UFOPath[2].transform.Find("green").gameObject.SetActive(true);
				m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text = "×" + m_Num[m_currentTest][2].ToString();
			}
			else if(m_sign[m_currentTest][1] == "÷"){
				m_UFOPath[2].transform.Find("green").gameObject.SetActive(true);
				m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text = "÷" + m_Num[m_currentTest][2].ToString();
			}	
		}
		
		m_UFOPath.Add(m_line.transform.Find("4").gameObject);

		m_digitButton = Instantiate(m_digitButtonPrefab);
		m_digitButton.transform.SetParent(m_parent.transform);

		m_inputBox.Add(Instantiate(m_inputPrefab));
		m_inputBox[0].transform.SetParent(m_parent.transform);
		// The input box sits on the unknown end, and the other end shows its known value (the last
		// m_Num element or the first). The digit pad is placed at the matching side.
		if(m_inputNum[m_currentTest] == 1){
			m_inputBox[0].transform.position = m_line.transform.Find("1").position;
			m_line.transform.Find("4").Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][(m_Num[m_currentTest].Length-1)].ToString();
			m_digitButton.transform.position = new Vector3(-5.5f,0.3f,0);
		}else{
			m_inputBox[0].transform.position = m_line.transform.Find("4").position;
			m_line.transform.Find("1").Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
			m_digitButton.transform.position = new Vector3(5.5f,-2.7f,0);
		}
		// Aligns the pad's pointer with the tens slot; MouseDown moves it to the ones slot.
		m_digitButton.transform.Find("index").position = new Vector3(m_inputBox[0].transform.Find("ten").position.x,m_digitButton.transform.Find("index").position.y,0);

		p_player.SetActive(false);
		// The player stays hidden until Finish and rests on the lower background: its y is the
		// background centre plus half of both heights, minus a 0.1 overlap.
		p_player.transform.position = new Vector3(-9,m_downBK.transform.position.y + (m_downBK.GetComponent<Renderer>().bounds.size.y + p_player.GetComponent<Renderer>().bounds.size.y)/2 - 0.1f,0);
	}

	/// <summary>
	/// Events are dropped entirely during the animation. The base handler runs next and may set
	/// p_blocked. Status-bar children never reach the answer logic.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString) {
		if(m_duringAnimation){
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked){
			return;
		}
		if(sender == p_redo && eventString == "down" && !m_duringAnimation){
			RedoCurrentTest();
		}
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		// On tablets a press only highlights and arms m_clickObj. Leaving that object disarms it,
		// and a release commits it through MouseDown. On other devices, hover highlights and a
		// press commits at once.
		if(ResourceManager.Instance.isTablet){
			if(sender != p_iOSConfirmButton){
				if(eventString == "down"){
					if(m_clickObj){
						MouseExit(m_clickObj);
					}
					m_clickObj = sender;
					MouseEnetr(sender);
				}
				if(eventString == "exit" && m_clickObj && sender == m_clickObj){
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
				if(eventString == "up" && m_clickObj){
					MouseExit(m_clickObj);
					MouseDown(m_clickObj);
				}
			}
		}
		else{
			if(eventString == "enter"){
				MouseEnetr(sender);
			}
			if(eventString == "exit"){
				MouseExit(sender);
			}
			if(eventString == "down"){
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Works as a two-step entry keyed on which digit text is still empty. Any sender other than
	/// "back" contributes its name as a digit.
	/// </summary>
	private void MouseDown(GameObject sender){
		// Clears both digits and returns the pad to the tens step.
		if(sender.name == "back"){
			m_inputBox[0].transform.Find("ten").Find("enter").gameObject.SetActive(false);
			m_inputBox[0].transform.Find("one").Find("enter").gameObject.SetActive(true);
			m_inputBox[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = string.Empty;
			m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;
			m_digitButton.transform.Find("back").gameObject.SetActive(false);
			m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "十位";
			m_digitButton.transform.Find("index").position = new Vector3(m_inputBox[0].transform.Find("ten").position.x,m_digitButton.transform.Find("index").position.y,0);
		}
		else if(m_inputBox[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text == string.Empty){
			m_inputBox[0].transform.Find("ten").Find("enter").gameObject.SetActive(false);
			m_inputBox[0].transform.Find("one").Find("enter").gameObject.SetActive(false);
			m_inputBox[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
			m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;
			m_digitButton.transform.Find("back").gameObject.SetActive(true);
			m_digitButton.transform.Find("back").Find("enter").gameObject.SetActive(false);
			m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "个位";
			m_digitButton.transform.Find("index").position = new Vector3(m_inputBox[0].transform.Find("one").position.x,m_digitButton.transform.Find("index").position.y,0);
		}
		else if(m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text == string.Empty){
			m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;
			// Input is locked here and the pad destroyed before the animation starts, so no
			// further digit can arrive.
			m_duringAnimation = true;
			Destroy(m_digitButton);
			// int.Parse drops a leading zero ("0" + "7" gives "7"). That matters because MoveUFO
			// compares this text with a result formatted by ToString.
			string input = m_inputBox[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text.ToString() + m_inputBox[0].transform.Find("one").Find("text").GetComponent<TextMesh>().text;
			if(m_inputNum[m_currentTest] == 1){
				m_line.transform.Find("1").Find("text").GetComponent<TextMesh>().text = int.Parse(input).ToString();
			}
			else{
				m_line.transform.Find("4").Find("text").GetComponent<TextMesh>().text = int.Parse(input).ToString();
			}
			Destroy(m_inputBox[0]);
			StartCoroutine(MoveUFO());
		}
	}

	/// <summary>
	/// Highlighting relies on each interactive object having an "enter" child.
	/// </summary>
	private void MouseEnetr(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	private void MouseExit(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(false);
	}

	/// <summary>
	/// The lists are cleared because they hold references into the destroyed hierarchy, and
	/// BuildSectionUI fills them from index 0. Input is re-enabled only after the rebuild.
	/// </summary>
	protected override void NewTest () {
		Destroy(m_parent);
		m_inputBox.Clear();
		m_UFOPath.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}

	/// <summary>
	/// m_currentTest is unchanged, so the same question is rebuilt.
	/// </summary>
	private void RedoCurrentTest () {
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Progress advances only on success; after the third correct answer it is 3 / 7, about 0.43.
	/// </summary>
	private void Finish () {
		p_player.SetActive(true);
		if(m_currentTestIsCorrect){
			m_currentTest++;
			float newLevelProgress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(newLevelProgress);
		}
		else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Each wait is slightly longer than the tween it follows (0.5 s tween, 0.55 s wait), so the
	/// motion has finished before positions are read again.
	/// </summary>
	IEnumerator MoveUFO(){
		float A = 0.0f, B = 0.0f, C = 0.0f;
		m_UFO.GetComponent<SpriteRenderer>().color = Color.white;
		iTween.MoveTo(m_UFO,iTween.Hash("position",m_UFOPath[0].transform.position,"easeType","linear","time",0.5));
		yield return new WaitForSeconds(0.55f);
		// The UFO takes the start value from point "1" as its number.
		m_UFO.transform.Find("text").GetComponent<TextMesh>().text = m_UFOPath[0].transform.Find("text").GetComponent<TextMesh>().text;
		m_UFOPath[0].SetActive(false);
		
		iTween.MoveTo(m_UFO,iTween.Hash("x",m_UFOPath[1].transform.position.x,"y",m_UFOPath[1].transform.position.y - 0.2f,"easeType","linear","time",0.75));
		yield return new WaitForSeconds(0.8f);
		// The UFO's number slides up and left, with the shift growing by 0.1 per character, and
		// the operator text rises 1 unit, so the two line up as an equation.
		iTween.MoveBy(m_UFO.transform.Find("text").gameObject,iTween.Hash("x",-0.65f - m_UFO.transform.Find("text").GetComponent<TextMesh>().text.Length * 0.1f,"y",1.8f,"easeType","linear","time",0.5));
		iTween.MoveBy(m_UFOPath[1].transform.Find("text").gameObject,iTween.Hash("y",1f,"easeType","linear","time",0.5));
		
		yield return new WaitForSeconds(0.55f);
		GameObject MoveText = Instantiate(m_UFO.transform.Find("text").gameObject);
		// Instantiate appends "(Clone)" to the name; renaming to "text" lets later Find("text")
		// calls on the UFO locate this object once it is parented there.
		MoveText.name = "text";
		MoveText.transform.position = new Vector3(m_UFOPath[1].transform.Find("text").position.x + 0.95f,m_UFOPath[1].transform.Find("text").position.y,0);
		
		string[] Str;
		// Split returns the whole string when the character is absent, and then Str[0] has at
		// least two characters. When the character leads the text, Str[0] is empty. For example,
		// "×4" split on '÷' gives ["×4"], so the next test runs, and split on '×' gives ["", "4"],
		// so multiplication is chosen with Str[1] = "4".
		Str = m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'÷'});
		if(Str[0].Length > 1){
			Str = m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'×'});
			if(Str[0].Length > 1){
				Str = m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'＋'});
				if(Str[0].Length > 1){
					Str = m_UFOPath[1].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'－'});
					A = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
					B = float.Parse(Str[1]);
					C = A - B;
				}
				else{
					A = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
					B = float.Parse(Str[1]);
					C = A + B;
				}
			}
			else{
				A = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
				B = float.Parse(Str[1]);
				C = A * B;
			}
		}
		else{
			A = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
			B = float.Parse(Str[1]);
			// Exact, because the division questions were generated from products.
			C = A / B;
		}
		MoveText.GetComponent<TextMesh>().text = "＝" + C.ToString();
		// Wider results are shifted right by 0.1 per character: C = 12 gives "＝12", three
		// characters, so the text moves 0.3.
		if(C > 9){
			MoveText.transform.position = new Vector3(MoveText.transform.position.x + 0.1f * MoveText.GetComponent<TextMesh>().text.Length,MoveText.transform.position.y,0);
		}
		// The old number is moved onto the marker so it is hidden with the marker below.
		m_UFO.transform.Find("text").SetParent(m_UFOPath[1].transform);
		yield return new WaitForSeconds(0.25f);
		iTween.MoveTo(MoveText,iTween.Hash("x",m_UFO.transform.position.x,"y",m_UFO.transform.position.y+0.2f,"easeType","linear","time",0.5));
		yield return new WaitForSeconds(0.55f);
		// Dropping "＝" leaves the plain value, which becomes the UFO's new number for the next
		// leg.
		MoveText.GetComponent<TextMesh>().text = C.ToString();
		MoveText.transform.SetParent(m_UFO.transform);
		m_UFOPath[1].SetActive(false);
		yield return new WaitForSeconds(0.25f);
		
		// The second operator is only ever + or −, so only those two are tested.
		if(m_UFOPath.Count > 3){
			
			iTween.MoveTo(m_UFO,iTween.Hash("x",m_UFOPath[2].transform.position.x,"y",m_UFOPath[2].transform.position.y - 0.2f,"easeType","linear","time",0.75));
			yield return new WaitForSeconds(0.8f);
			iTween.MoveBy(m_UFO.transform.Find("text").gameObject,iTween.Hash("x",-0.65f - m_UFO.transform.Find("text").GetComponent<TextMesh>().text.Length * 0.1f,"y",1.8f,"easeType","linear","time",0.5));
			iTween.MoveBy(m_UFOPath[2].transform.Find("text").gameObject,iTween.Hash("y",1f,"easeType","linear","time",0.5));
			
			yield return new WaitForSeconds(0.55f);
			MoveText = Instantiate(m_UFO.transform.Find("text").gameObject);
			MoveText.name = "text";
			MoveText.transform.position = new Vector3(m_UFOPath[2].transform.Find("text").position.x + 0.95f,m_UFOPath[2].transform.Find("text").position.y,0);
			Str = m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'＋'});
			if(Str[0].Length > 1){
				Str = m_UFOPath[2].transform.Find("text").GetComponent<TextMesh>().text.Split(new char[]{'－'});
				A = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
				B = float.Parse(Str[1]);
				C = A - B;
			}
			else{
				A = float.Parse(m_UFO.transform.Find("text").GetComponent<TextMesh>().text);
				B = float.Parse(Str[1]);
				C = A + B;
			}
			MoveText.GetComponent<TextMesh>().text = "＝" + C.ToString();
			if(C > 9){
				MoveText.transform.position = new Vector3(MoveText.transform.position.x + 0.1f * MoveText.GetComponent<TextMesh>().text.Length,MoveText.transform.position.y,0);
			}
			m_UFO.transform.Find("text").SetParent(m_UFOPath[2].transform);
			yield return new WaitForSeconds(0.25f);
			iTween.MoveTo(MoveText,iTween.Hash("x",m_UFO.transform.position.x,"y",m_UFO.transform.position.y+0.2f,"easeType","linear","time",0.5));
			yield return new WaitForSeconds(0.55f);
			MoveText.GetComponent<TextMesh>().text = C.ToString();
			MoveText.transform.SetParent(m_UFO.transform);
			m_UFOPath[2].SetActive(false);
			yield return new WaitForSeconds(0.25f);
		}
		
		// Both texts are plain integer strings: the target comes from int.ToString or int.Parse,
		// and a whole-valued float's ToString has the same digits.
		if(MoveText.GetComponent<TextMesh>().text == m_UFOPath[m_UFOPath.Count-1].transform.Find("text").GetComponent<TextMesh>().text){
			m_currentTestIsCorrect = true;
			iTween.MoveTo(m_UFO,iTween.Hash("position",m_UFOPath[m_UFOPath.Count - 1].transform.position,"easeType","linear","time",0.75));
			yield return new WaitForSeconds(0.8f);
			m_UFOPath[m_UFOPath.Count - 1].SetActive(false);
			Finish();
		}
		else{
			m_currentTestIsCorrect = false;
			// Half the sum of both widths puts the UFO's right edge against the target's left
			// edge.
			float X = m_UFOPath[m_UFOPath.Count-1].GetComponent<Renderer>().bounds.size.x + m_UFO.GetComponent<Renderer>().bounds.size.x;
			iTween.MoveTo(m_UFO,iTween.Hash("x",m_UFOPath[m_UFOPath.Count-1].transform.position.x - X/2,"y",m_UFOPath[m_UFOPath.Count-1].transform.position.y,"easeType","linear","time",0.75));
			yield return new WaitForSeconds(0.75f);
			MoveText.GetComponent<TextMesh>().color = Color.red;
			// On failure the result turns red, the UFO drops to the ground, and the beacon is
			// placed at the UFO's left edge.
			iTween.MoveTo(m_UFO,iTween.Hash("y",-4.65f,"easeType","linear","time",0.75));
			yield return new WaitForSeconds(0.8f);
			p_beaconMiddle.transform.position = new Vector3(m_UFO.transform.position.x - m_UFO.GetComponent<Renderer>().bounds.size.x/2,0,0);
			Finish();
		}
	}
}
