/*
 * Runs a three-digit weighing quiz inside the shared section framework: Start loads prefabs from
 * the asset bundle, sets their fonts, pre-draws random object choices for all tests and builds the
 * first scene. BuildSectionUI shows a balance ("Call") with objects whose labelled weights depend
 * on the level, plus one object on a scale ("Expression") whose weight the player enters digit by
 * digit on a number pad ("Choice"). MouseActions moves the pad along the three slots and, on the
 * third digit, locks input and starts MyAnimation. MyAnimation flies the reference label onto the
 * entered answer, compares the two strings, and reports through Finish. NewTest tears the scene
 * down and rebuilds it from the same per-test data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MeasureWeightWithObjectsManager : SectionManager {

	/// <summary>
	/// Per-test instances created by BuildSectionUI and destroyed by NewTest; m_object ends up
	/// pointing at the copy placed on the scale.
	/// </summary>
	private GameObject m_call;
	private GameObject m_expression;
	private GameObject m_choice;
	private GameObject m_object;
	private GameObject m_num;

	/// <summary>
	/// Number-pad buttons, filled in child order of Choice/Num so their names are the digits they
	/// enter.
	/// </summary>
	private List<GameObject> m_choiceList = new List<GameObject>();
	/// <summary>
	/// Half-weight labels created in level 1; MyAnimation later appends the balance's right label
	/// in levels 0 and 2, so element 0 is always the label that gets compared.
	/// </summary>
	private List<GameObject> m_numList = new List<GameObject>();
	
	/// <summary>
	/// On tablets, the button pressed "down" and not yet released or exited; a press only counts on
	/// "up" while this is set.
	/// </summary>
	private GameObject m_iosObj;

	// sprite prefabs
	private Sprite m_BGPrefab;
	
	// UI prefabs
	private GameObject m_callPrefab;
	private GameObject m_expressionPrefab;
	private GameObject m_choicePrefab;
	private GameObject m_objectPrefab;
	private GameObject m_object0Prefab;
	
	// game variables
	private int m_currentTest;
	/// <summary>
	/// Number of tests per play; all per-test arrays are sized from it and the status bar fraction
	/// divides by it.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set while the answer animation runs; MouseActions ignores all input while it is true.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Set once the third digit is entered; blocks redo and the return, info and gold buttons until
	/// NewTest clears it.
	/// </summary>
	private bool m_controlRedo;
	
	/// <summary>
	/// Per-test random picks made once in InitGameVariables and indexed by m_currentTest, so a redo
	/// rebuilds the same question.
	/// </summary>
	private int[] m_randomGram;
	private List<int>[] m_randomObject;
	private int[] m_leftNum;
	private int[] m_rigtNum;
	/// <summary>
	/// Number of digits entered so far (0 to 3); selects which expression slot the pad points at.
	/// </summary>
	private int m_index;
	/// <summary>
	/// Digits entered in slots 0, 1 and 2, joined into the answer string once the third one
	/// arrives.
	/// </summary>
	private string m_str0 = string.Empty;
	private string m_str1 = string.Empty;
	private string m_str2 = string.Empty;
	//---------------------------------------------
	// MagicMonoBehaviour
	//---------------------------------------------
	private void Start(){
		// Order matters: the prefabs must be loaded before LoadFont edits them and before
		// InitGameVariables reads their child counts.
		base.BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	private void Update(){
	}
	
	//---------------------------------------------
	// load Asset
	//---------------------------------------------
	protected override void LoadAssetBundle(){
		// Only asset lookups by name; every prefab used later comes from here.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section6");
		m_callPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Call");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Expression");
		m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Choice");
		m_objectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Object");
		m_object0Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Object0");
	}
	
	/// <summary>
	/// Sets fonts on the prefab assets rather than on instances, so every later Instantiate already
	/// carries the right TextMesh font and material.
	/// </summary>
	protected void LoadFont(){
		Font font;
		font = ResourceManager.Instance.defaultChineseFont;
		
		// A TextMesh needs both the font and the font's material on its MeshRenderer, otherwise
		// glyphs render with the wrong texture.
		m_callPrefab.transform.Find("0/Left/Num").GetComponent<TextMesh>().font = font;
		m_callPrefab.transform.Find("0/Left/Num").GetComponent<MeshRenderer>().material = font.material;
				
		for(int i = 0; i < 3; i++){
			m_expressionPrefab.transform.Find("Right/" + i + "/Num").GetComponent<TextMesh>().font = font;
			m_expressionPrefab.transform.Find("Right/" + i + "/Num").GetComponent<MeshRenderer>().material = font.material;
		}

		m_expressionPrefab.transform.Find("Gram").GetComponent<TextMesh>().font = font;
		m_expressionPrefab.transform.Find("Gram").GetComponent<MeshRenderer>().material = font.material;

		for(int i = 0; i < m_choicePrefab.transform.Find("Num").childCount; i++){
			m_choicePrefab.transform.Find("Num/" + i + "/Num").GetComponent<TextMesh>().font = font;
			m_choicePrefab.transform.Find("Num/" + i + "/Num").GetComponent<MeshRenderer>().material = font.material;
		}

	}
	
	//---------------------------------------------
	// initialization
	//---------------------------------------------
	protected override void InitGameVariables(){
		// Pre-draws the question for every test; for levels other than 0, 1 and 2 the arrays stay
		// zero-filled and m_randomObject entries stay null.
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_randomGram = new int[m_maxTest];
		m_randomObject = new List<int>[m_maxTest];
		m_leftNum = new int[m_maxTest];
		m_rigtNum = new int[m_maxTest];
		
		int index = 0;
		
		for(int i = 0; i < m_maxTest; i++){
			if(m_currentLevel == 0){
				// Random.Range with ints excludes the upper bound, so this is a valid child index
				// of the object prefab.
				m_randomGram[i] = Random.Range(0, m_objectPrefab.transform.childCount);
				m_randomObject[i] = new List<int>();
				
				for(int j = 0; j < 2; j++){
					// Rejection sampling for two distinct object indices in the chosen group; the
					// group needs at least two children, otherwise the while loop never exits.
					index = Random.Range(0, m_objectPrefab.transform.GetChild(m_randomGram[i]).childCount);
					// The indices are later used as child names via ToString, so the group's
					// children are looked up by names "0", "1", and so on.
					while(m_randomObject[i].Contains(index)){
						index = Random.Range(0, m_objectPrefab.transform.GetChild(m_randomGram[i]).childCount);
					}
					m_randomObject[i].Add(index);
				}
			}
			else if(m_currentLevel == 1 || m_currentLevel == 2){
				// Levels 1 and 2 share one draw: a group, one of its Left children and one of its
				// Right children.
				m_randomGram[i] = Random.Range(0, m_object0Prefab.transform.childCount);
				m_leftNum[i] = Random.Range(0, m_object0Prefab.transform.GetChild(m_randomGram[i]).Find("Left").childCount);
				m_rigtNum[i] = Random.Range(0, m_object0Prefab.transform.GetChild(m_randomGram[i]).Find("Right").childCount);
			}
		}
	}
	
	//---------------------------------------------
	// UI builder
	//---------------------------------------------
	protected override void BuildSectionUI(){
		//background
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		//player
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.4f, 0);
		
		//"问题"里的部分
		m_call = Instantiate(m_callPrefab);
		m_call.name = "Call";
		// The right-hand weight label starts fully transparent; MyAnimation fades it in and uses
		// it as the reference answer.
		m_call.transform.Find("0/Right/Num").GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0);
		
		//settings
		m_expression = Instantiate(m_expressionPrefab);
		m_expression.name = "Expression";
		
		//settings
		m_choice = Instantiate(m_choicePrefab);
		m_choice.name = "Choice";
		//可选数字
		for(int i = 0; i < m_choice.transform.Find("Num").childCount; i++){
			m_choiceList.Add(m_choice.transform.Find("Num/" + i).gameObject);
		}
		// Aligns the pad under slot 0, the first digit to be entered.
		m_choice.transform.position = new Vector3(m_expression.transform.Find("Right/0").position.x, 
			m_choice.transform.position.y, 0);
		
		//"问题部分
		float num0 = 0, num1 = 0;
		
		// num0 and num1 are heights read from the prefab renderers, used to lift each object so
		// its base sits 0.15 units below its pan point; for example a height of 1.0 gives an
		// offset of 0.5 - 0.15 = 0.35.
		if(m_currentLevel == 0){
			num0 = m_objectPrefab.transform.GetChild(m_randomGram[m_currentTest]).Find(m_randomObject[m_currentTest][0].ToString()).GetComponent<Renderer>().bounds.size.y;
			num1 = m_objectPrefab.transform.GetChild(m_randomGram[m_currentTest]).Find(m_randomObject[m_currentTest][1].ToString()).GetComponent<Renderer>().bounds.size.y;
			
			m_object = Instantiate(m_objectPrefab);
			m_object.name = "Object";
			
			// Both pans show the same weight, the group's child name plus "g"; a group named "300"
			// shows "300g", which is also the string the typed answer must equal.
			m_call.transform.Find("0/Left/Num").GetComponent<TextMesh>().text = m_object.transform.GetChild(m_randomGram[m_currentTest]).name + "g";
			m_call.transform.Find("0/Right/Num").GetComponent<TextMesh>().text = m_object.transform.GetChild(m_randomGram[m_currentTest]).name + "g";
			
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find(m_randomObject[m_currentTest][0].ToString()).gameObject.SetActive(true);
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find(m_randomObject[m_currentTest][0].ToString()).position = 
				m_call.transform.Find("0/Left/Point").position + new Vector3(0, num0 * 0.5f - 0.15f, 0);
			
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find(m_randomObject[m_currentTest][1].ToString()).gameObject.SetActive(true);
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find(m_randomObject[m_currentTest][1].ToString()).position = 
				m_call.transform.Find("0/Right/Point").position + new Vector3(0, num1 * 0.5f - 0.15f, 0);
			
			// Parenting to the balance means destroying m_call in NewTest also removes this whole
			// prefab copy.
			m_object.transform.SetParent(m_call.transform);
			
			//秤上的
			m_object = Instantiate(m_objectPrefab.transform.GetChild(m_randomGram[m_currentTest]).Find(m_randomObject[m_currentTest][1].ToString()).gameObject);
			// The copy on the scale is the right-pan object, so the answer equals the label on the
			// right pan.
			m_object.SetActive(true);
			m_object.transform.position = m_expression.transform.Find("Point0").position;
			m_object.transform.SetParent(m_expression.transform);
		}
		else if(m_currentLevel == 1){
			// In level 1 the right pan holds a group whose children "0" and "1" are two items;
			// num1 is the height of item 0.
			num0 = m_object0Prefab.transform.GetChild(m_randomGram[m_currentTest]).Find("Left/" + m_leftNum[m_currentTest]).GetComponent<Renderer>().bounds.size.y;
			num1 = m_object0Prefab.transform.GetChild(m_randomGram[m_currentTest]).Find("Right/" + m_rigtNum[m_currentTest] + "/0").GetComponent<Renderer>().bounds.size.y;
			
			m_object = Instantiate(m_object0Prefab);
			m_object.name = "Object";
			
			// Both pans carry the group weight, since the left single object balances the two
			// right items together.
			m_call.transform.Find("0/Left/Num").GetComponent<TextMesh>().text = m_object.transform.GetChild(m_randomGram[m_currentTest]).name + "g";
			m_call.transform.Find("0/Right/Num").GetComponent<TextMesh>().text = m_object.transform.GetChild(m_randomGram[m_currentTest]).name + "g";
			
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find("Left/" + m_leftNum[m_currentTest]).gameObject.SetActive(true);
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find("Left/" + m_leftNum[m_currentTest]).position = 
				m_call.transform.Find("0/Left/Point").position + new Vector3(0, num0 * 0.5f - 0.15f, 0);
			
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find("Right/" + m_rigtNum[m_currentTest]).gameObject.SetActive(true);
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find("Right/" + m_rigtNum[m_currentTest]).position = 
				m_call.transform.Find("0/Right/Point").position + new Vector3(0, num1 * 0.5f - 0.15f, 0);
			
			m_object.transform.SetParent(m_call.transform);
			
			//数字
			for(int i = 0; i < 2; i++){
				// Each label is a clone of the balance's right label; it is positioned above one
				// of the two right items and shows half the group weight.
				m_num = Instantiate(m_call.transform.Find("0/Right/Num").gameObject);
				m_num.name = i.ToString();
				m_num.transform.position = m_object.transform.GetChild(m_randomGram[m_currentTest]).Find
					("Right/" + m_rigtNum[m_currentTest] + "/" + i).position + new Vector3(0, num1 * 0.5f + 0.25f, 0);
				// The group name is parsed as a number and halved, e.g. "200" gives "100g"; typing
				// 1, 0, 0 then matches it exactly.
				m_num.GetComponent<TextMesh>().text = (float.Parse(m_object.transform.GetChild(m_randomGram[m_currentTest]).name) * 0.5f).ToString() + "g";
				
				// These labels are not parented to the balance, so NewTest destroys them through
				// m_numList.
				m_numList.Add(m_num);
			}
			
			//秤上的
			m_object = Instantiate(m_object0Prefab.transform.GetChild(m_randomGram[m_currentTest]).Find
				("Right/" + m_rigtNum[m_currentTest] + "/0").gameObject);
			// The scale shows a single right item, so the expected answer is the half-weight
			// label, which is m_numList[0] in MyAnimation.
			m_object.SetActive(true);
			m_object.transform.position = m_expression.transform.Find("Point0").position;
			m_object.transform.SetParent(m_expression.transform);
		}
		else if(m_currentLevel == 2){
			// Level 2 swaps the sides: the right group is drawn on the left pan and the single
			// left object on the right pan, so num0 and num1 are read the other way round.
			num0 = m_object0Prefab.transform.GetChild(m_randomGram[m_currentTest]).Find("Right/" + m_rigtNum[m_currentTest] + "/0").GetComponent<Renderer>().bounds.size.y;
			num1 = m_object0Prefab.transform.GetChild(m_randomGram[m_currentTest]).Find("Left/" + m_leftNum[m_currentTest]).GetComponent<Renderer>().bounds.size.y;
			
			m_object = Instantiate(m_object0Prefab);
			m_object.name = "Object";
			
			// Only the right pan shows a weight; the left stays blank.
			m_call.transform.Find("0/Right/Num").GetComponent<TextMesh>().text = m_object.transform.GetChild(m_randomGram[m_currentTest]).name + "g";
			m_call.transform.Find("0/Left/Num").GetComponent<TextMesh>().text = string.Empty;
			
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find("Right/" + m_rigtNum[m_currentTest]).gameObject.SetActive(true);
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find("Right/" + m_rigtNum[m_currentTest]).position = 
				m_call.transform.Find("0/Left/Point").position + new Vector3(0, num0 * 0.5f - 0.15f, 0);
			
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find("Left/" + m_leftNum[m_currentTest]).gameObject.SetActive(true);
			m_object.transform.GetChild(m_randomGram[m_currentTest]).Find("Left/" + m_leftNum[m_currentTest]).position = 
				m_call.transform.Find("0/Right/Point").position + new Vector3(0, num1 * 0.5f - 0.15f, 0);
			
			m_object.transform.SetParent(m_call.transform);
			
			//数字
			for(int i = 0; i < 2; i++){
				// Labels go over the two items of the group, now sitting on the left pan.
				m_num = Instantiate(m_call.transform.Find("0/Right/Num").gameObject);
				m_num.name = i.ToString();
				m_num.transform.position = m_object.transform.GetChild(m_randomGram[m_currentTest]).Find
					("Right/" + m_rigtNum[m_currentTest] + "/" + i).position + new Vector3(0, num1 * 0.5f + 0.25f, 0);
				m_num.GetComponent<TextMesh>().text = (float.Parse(m_object.transform.GetChild(m_randomGram[m_currentTest]).name) * 0.5f).ToString() + "g";
				
				// Unlike level 1, these labels are made opaque at once and are parented to the
				// balance, so they are never added to m_numList.
				m_num.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 1);
				
				m_num.transform.SetParent(m_call.transform);

			}
			
			//秤上的
			m_object = Instantiate(m_object0Prefab.transform.GetChild(m_randomGram[m_currentTest]).Find
				("Left/" + m_leftNum[m_currentTest]).gameObject);
			// The single object goes on the scale; its answer is the right-pan label, which
			// MyAnimation appends to m_numList.
			m_object.SetActive(true);
			m_object.transform.position = m_expression.transform.Find("Point0").position;
			m_object.transform.SetParent(m_expression.transform);
		}
	}
	
	//---------------------------------------------
	// mouse actions
	//---------------------------------------------
	protected override void MouseActions(GameObject sender, string eventString){
		// Drops every event while the answer is being animated.
		if(m_duringAnimation){
			return;
		}
		// After the third digit the test is settled, so leaving or opening info or gold is refused
		// until the next test starts.
		if(m_controlRedo){
			if(sender == p_returnToLevels 
			|| sender == p_info
			|| sender == p_gold){
				return;
			}
		}
		
		// The base handles its shared buttons first and may set p_blocked, after which nothing
		// here reacts.
		base.MouseActions(sender, eventString);
		
		if(p_blocked){
			return;
		}
		
		// Redo reacts to "down" only, and not once an answer has been committed.
		if(sender == p_redo 
			&& eventString == "down"
			&& !m_controlRedo){
			RedoCurrentTest();
		}
		
		for(int i = 0; i < m_choiceList.Count; i++){
			if(sender == m_choiceList[i]
				&& eventString == "enter"
				&& !ResourceManager.Instance.isTablet){
				// Hover highlight only exists with a mouse; tablets show it on "down" instead.
				m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
			}
			
			if(sender == m_choiceList[i]
				&& eventString == "exit"){
				m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
				
				// On a tablet, sliding off the pressed button cancels the press, so a later "up"
				// no longer counts.
				if(ResourceManager.Instance.isTablet && sender == m_iosObj){
					m_iosObj = null;
				}
			}
			
			if(ResourceManager.Instance.isTablet && sender == m_choiceList[i]
				&& eventString == "down"){
				m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			// A digit counts on mouse "down", or on tablet "up" after a "down" that was not
			// cancelled.
			if((!ResourceManager.Instance.isTablet
				&& sender == m_choiceList[i]
				&& eventString == "down")
			|| (ResourceManager.Instance.isTablet 
				&& sender == m_choiceList[i]
				&& eventString == "up"
				&& m_iosObj)){
				// Incremented before the branch, so the branch describes the slot just filled: 1
				// means slot 0 was filled.
				m_index++;
				if(ResourceManager.Instance.isTablet){
					m_iosObj = null;
				}
				
				// Slot 0 is filled: its box art is hidden, the digit is shown, and the pad moves
				// to slot 1, whose "Down" marker becomes visible.
				if(m_index == 1){
					m_expression.transform.Find("Right/0").GetComponent<SpriteRenderer>().enabled = false;
					m_expression.transform.Find("Right/0/Border").GetComponent<SpriteRenderer>().enabled = false;
					m_expression.transform.Find("Right/0/Bg").GetComponent<SpriteRenderer>().enabled = false;
					m_choice.transform.position = new Vector3(m_expression.transform.Find("Right/1").position.x, 
						m_choice.transform.position.y, 0);
					m_expression.transform.Find("Right/0/Num").GetComponent<TextMesh>().text = 
						m_choiceList[i].name;
					m_str0 = m_choiceList[i].name;
					
					m_expression.transform.Find("Right/1").GetComponent<SpriteRenderer>().enabled = false;
					m_expression.transform.Find("Right/1/Border").GetComponent<SpriteRenderer>().enabled = false;
					m_expression.transform.Find("Right/1/Down").gameObject.SetActive(true);
				}
				else if(m_index == 2){
					// Slot 1 is filled and the pad moves on to slot 2.
					m_expression.transform.Find("Right/1/Down").gameObject.SetActive(false);
					m_choice.transform.position = new Vector3(m_expression.transform.Find("Right/2").position.x, 
						m_choice.transform.position.y, 0);
					m_expression.transform.Find("Right/1/Num").GetComponent<TextMesh>().text = 
						m_choiceList[i].name;
					m_str1 = m_choiceList[i].name;
					
					m_expression.transform.Find("Right/2").GetComponent<SpriteRenderer>().enabled = false;
					m_expression.transform.Find("Right/2/Border").GetComponent<SpriteRenderer>().enabled = false;
					m_expression.transform.Find("Right/2/Down").gameObject.SetActive(true);
				}
				else if(m_index == 3){
					// Third digit: input is locked, all slot visuals and the "Gram" unit are
					// hidden, and the parent "Right" TextMesh shows the whole answer.
					m_duringAnimation = true;
					m_controlRedo = true;
					for(int j = 0; j < m_expression.transform.Find("Right").childCount; j++){
						m_expression.transform.Find("Right/" + j 
						                            ).gameObject.SetActive(false);
					}
					m_expression.transform.Find("Gram").gameObject.SetActive(false);
					
					m_str2 = m_choiceList[i].name;
					// Leading zeros are dropped so the answer can match a label like "75g": 0,7,5
					// gives "75g", 0,0,7 gives "7g" and 0,0,0 gives "0g"; with a non-zero first
					// digit all three digits are kept, e.g. 1,0,0 gives "100g".
					if(m_str0 == "0"){
						m_expression.transform.Find("Right").GetComponent<TextMesh>().text =  m_str1 + m_str2 + "g";
						if(m_str1 == "0"){
							m_expression.transform.Find("Right").GetComponent<TextMesh>().text =  m_str2 + "g";
							if(m_str2 == "0"){
								m_expression.transform.Find("Right").GetComponent<TextMesh>().text =  "0g";
							}
						}
					}
					else{
						m_expression.transform.Find("Right").GetComponent<TextMesh>().text = 
							m_str0 + m_str1 + m_str2 + "g";
					}
					
					// Hiding the pad prevents further digits while the animation runs.
					m_choice.SetActive(false);
					
					StartCoroutine(MyAnimation());
				}
			}
		}	
		
		// The back key undoes one digit; its hover and tablet handling mirror the digit buttons.
		if(sender == m_choice.transform.Find("Back").gameObject){
			if(eventString == "enter"
				&& !ResourceManager.Instance.isTablet){
				m_choice.transform.Find("Back/Enter").gameObject.SetActive(true);
			}
			
			if(eventString == "exit"){
				m_choice.transform.Find("Back/Enter").gameObject.SetActive(false);
				
				if(ResourceManager.Instance.isTablet && sender == m_iosObj){
					m_iosObj = null;
				}
			}
			
			if(ResourceManager.Instance.isTablet && eventString == "down"){
				m_choice.transform.Find("Back/Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			if((!ResourceManager.Instance.isTablet
			    && eventString == "down")
			   || (ResourceManager.Instance.isTablet 
			    && eventString == "up"
			    && m_iosObj)){
				// m_index never goes below 0; pressing back at 0 just re-applies the slot 0 state.
				if(m_index > 0){
					m_index--;
				} 
				if(ResourceManager.Instance.isTablet){
					m_iosObj = null;
				}
				
				// Back to nothing entered: slots 0 and 1 get their box art back and the pad
				// returns to slot 0.
				if(m_index == 0){
					m_expression.transform.Find("Right/0").GetComponent<SpriteRenderer>().enabled = true;
					m_expression.transform.Find("Right/0/Border").GetComponent<SpriteRenderer>().enabled = true;
					m_expression.transform.Find("Right/0/Bg").GetComponent<SpriteRenderer>().enabled = true;
					m_choice.transform.position = new Vector3(m_expression.transform.Find("Right/0").position.x, m_choice.transform.position.y, 0);
					
					m_expression.transform.Find("Right/1").GetComponent<SpriteRenderer>().enabled = true;
					m_expression.transform.Find("Right/1/Border").GetComponent<SpriteRenderer>().enabled = true;
					m_expression.transform.Find("Right/1/Down").gameObject.SetActive(false);
				}
				else if(m_index == 1){
					// Back to one digit entered: slot 2 gets its box art back and the pad returns
					// to slot 1.
					m_expression.transform.Find("Right/1/Down").gameObject.SetActive(true);
					m_choice.transform.position = new Vector3(m_expression.transform.Find("Right/1").position.x, 
						m_choice.transform.position.y, 0);
					
					m_expression.transform.Find("Right/2").GetComponent<SpriteRenderer>().enabled = true;
					m_expression.transform.Find("Right/2/Border").GetComponent<SpriteRenderer>().enabled = true;
					m_expression.transform.Find("Right/2/Down").gameObject.SetActive(false);
				}
			}
		}
	}
	
	//---------------------------------------------
	// tests
	//---------------------------------------------
	private void RedoCurrentTest(){
		// A redo counts as not correct and rebuilds the same question, because m_currentTest is
		// unchanged.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	protected override void NewTest(){
		// Destroying the balance also removes the objects and level 2 labels parented to it.
		Destroy(m_call);
		Destroy(m_expression);
		Destroy(m_choice);
		// Here m_object is the copy on the scale, which is a child of m_expression.
		Destroy(m_object);
		for(int i = 0; i < m_numList.Count; i++){
			Destroy(m_numList[i]);
		}

		m_choiceList.Clear();
		m_numList.Clear();
		// The per-test flags are reset only after the rebuild, so MouseActions keeps ignoring
		// input until the new scene exists.
		BuildSectionUI();
		m_duringAnimation = false;
		m_controlRedo = false;
		m_index = 0;
	}
	
	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Reports the result to the base class; only a correct answer advances m_currentTest.
	/// </summary>
	private void Finish(){
		if(m_currentTestIsCorrect){
			m_currentTest++;
			
			// Progress as a fraction of all tests, e.g. 3 correct out of 7 gives about 0.43.
			float statusUpTo = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(statusUpTo);			
		}
		else{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure(){
		// Waits one second before handing control back to the base with OnTestFinished.
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}
	
	private IEnumerator MyAnimation(){
		// Fades in the hidden right label and any half-weight labels, then waits slightly longer
		// than the 0.5 s fade.
		iTween.ColorTo(m_call.transform.Find("0/Right/Num").gameObject, iTween.Hash("a", 1, "time", 0.5f));
		for(int i = 0; i < m_numList.Count; i++){
			iTween.ColorTo(m_numList[i], iTween.Hash("a", 1, "time", 0.5f));
		}
		
		yield return new WaitForSeconds(0.6f);
		
		string m_strTemp = string.Empty;
		string m_strTemp0 = string.Empty;
		
		if(m_currentLevel == 0 || m_currentLevel == 2){
			// In levels 0 and 2 m_numList holds no labels yet, so this makes the balance's right
			// label element 0; in level 1 element 0 is the first half-weight label.
			m_numList.Add(m_call.transform.Find("0/Right/Num").gameObject);
		}

		// Flies the reference label to one unit below the typed answer and scales it to 1, then
		// waits for the 0.8 s move to finish.
		iTween.MoveTo(m_numList[0], iTween.Hash(
			"x", m_expression.transform.Find("Right").position.x,
			"y", m_expression.transform.Find("Right").position.y - 1.0f,
			"time", 0.8f,
			"EaseType", "linear"));
		iTween.ScaleTo(m_numList[0], iTween.Hash("x", 1, "y", 1, "time", 0.8f, "EaseType", "linear"));
		
		yield return new WaitForSeconds(1.0f);
		// The check is a plain string comparison of two texts, both ending in "g", so "100g" typed
		// as 1,0,0 matches a "100g" label.
		m_strTemp = m_numList[0].GetComponent<TextMesh>().text;
		m_strTemp0 = m_expression.transform.Find("Right").GetComponent<TextMesh>().text;
		// On a match the label slides up onto the answer before the test is reported as correct.
		if(m_strTemp == m_strTemp0){
			iTween.MoveTo(m_numList[0], iTween.Hash(
				"y", m_expression.transform.Find("Right").position.y, 
				"time", 0.5f,
				"EaseType", "linear"));
			yield return new WaitForSeconds(0.5f);
			
			m_currentTestIsCorrect = true;
			Finish();
		}
		else{
			// On a mismatch the label bounces up and back, turns red and drops to y = -4.7.
			iTween.MoveTo(m_numList[0], iTween.Hash(
				"y", m_expression.transform.Find("Right").position.y - 0.5f, 
				"time", 0.5f,
				"EaseType", "linear"));
			yield return new WaitForSeconds(0.5f);
			
			iTween.MoveTo(m_numList[0], iTween.Hash(
				"y", m_expression.transform.Find("Right").position.y - 1.0f, 
				"time", 0.5f,
				"EaseType", "linear"));
			yield return new WaitForSeconds(0.5f);
			
			m_numList[0].GetComponent<TextMesh>().color = Color.red;
			
			iTween.MoveTo(m_numList[0], iTween.Hash("y", -4.7f, "time", 0.8f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.8f);
			
			m_currentTestIsCorrect = false;
			// The beacon is placed just to the right of the balance's right label before failure
			// is reported.
			p_beaconMiddle.transform.position = new Vector3(m_call.transform.Find("0/Right/Num").position.x + 0.25f, 0, 0);
			Finish();
		}
	}
}
