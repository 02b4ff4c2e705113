/*
 * Runs a five-question rounding exercise: each question shows a number and a number line of eleven
 * marks, and the player picks the mark the number rounds to. Start loads prefabs and fonts,
 * generates every question's number up front in InitGameVariables, then builds the scene for the
 * current question. Input flows through MouseActions to MouseEnter, MouseExit and MouseDown, or
 * through a tap-then-confirm path on tablets. MouseDown grades the pick and starts an iTween chain
 * (ShowIndex, then MoveErrorIndex and ToFinish or straight to MoveCar, then Finish), each step
 * named as the previous tween's oncomplete callback. m_duringAnimation blocks input from the pick
 * until NewTest clears it.
 */
using UnityEngine;

// Can user compare and round whole numbers to 1,000 to the nearest 10 and 100
public class RoundOffManager : SectionManager {
	private GameObject m_walkingPath;
	private GameObject m_roundOffLine;
	private GameObject m_roundOffRect;
	private GameObject m_roundOffIndex;
	private GameObject m_labelNum;

	/// <summary>
	/// Index into m_Num. Finish advances it only on a correct answer, so after a wrong answer the
	/// same number is asked again.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private int m_maxTest = 5;
	/// <summary>
	/// Set when a pick is committed and checked first in MouseActions, so clicks during the tween
	/// chain are ignored until NewTest resets it.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	private int[] m_Num;
	/// <summary>
	/// Either "ten" or "hundred". It picks both the scale used to place the pointer and the place
	/// value MouseDown rounds to.
	/// </summary>
	private string m_state;

	private GameObject m_walkingPathPrefab;
	private GameObject m_roundOffLinePrefab;
	private GameObject m_roundOffRectPrefab;
	private GameObject m_roundOffIndexPrefab;
	private GameObject m_labelPrefab;

	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	//---------------------------------------------------------
	// Mono Methods
	//---------------------------------------------------------
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();

		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update () {
	}
	
	//---------------------------------------------------------
	// Game Methods
	//---------------------------------------------------------

	protected override void LoadAssetBundle(){
		Font font = ResourceManager.Instance.defaultChineseFont;

		//---------------------------------------------------------
		// Load all the elements
		//---------------------------------------------------------
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("section5_WalkingPath");
		m_roundOffIndexPrefab = p_assetBundle.LoadAsset<GameObject>("section5_RoundOffIndex");
		m_roundOffLinePrefab = p_assetBundle.LoadAsset<GameObject>("section5_RoundOffLine");
		// The number line prefab has children named "0" to "10". The font is set on the loaded
		// prefab itself, so every instance made later in BuildSectionUI inherits it.
		for(int i = 0; i <= 10; i++){
			m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = font;
			m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = font.material;
		}
		m_roundOffRectPrefab = p_assetBundle.LoadAsset<GameObject>("section5_RoundOffRect");
		m_labelPrefab = p_assetBundle.LoadAsset<GameObject>("section5_label");
		// The label prefab's nested place-value children are set to the same font and material,
		// one child at a time.
		m_labelPrefab.GetComponent<TextMesh>().font = font;
		m_labelPrefab.GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material = font.material;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font = font;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material = font.material;
	}

	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++){
			// Random.Range on ints excludes the upper bound. Levels 0 and 1 give 1 to 99 and level
			// 2 gives 100 to 999. On level 3, even indices draw a new three-digit number and odd
			// indices repeat the previous one, so the same number is rounded to the hundred and
			// then to the ten.
			if(m_currentLevel < 2)
				m_Num[i] = Random.Range(1, 100);
			else if(m_currentLevel == 2)
				m_Num[i] = Random.Range(100, 1000);
			else if(m_currentLevel == 3){
				if(i % 2 == 0)
					m_Num[i] = Random.Range(100, 1000);
				else{
					m_Num[i] = m_Num[i-1];
				}
			}
		}
		// Starts true; MouseDown overwrites it for each pick.
		m_currentTestIsCorrect = true;
	}

	protected override void BuildSectionUI(){
		//Set Background
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section5");

		// The tablet confirm button stays hidden until a candidate mark has been tapped.
		ChangeiOSConfirmButton(false);
		
		//Input WalkingPath
		if(!m_walkingPath){
			m_walkingPath = Instantiate(m_walkingPathPrefab);
			m_walkingPath.transform.Find("walking").gameObject.SetActive(false);
			m_walkingPath.transform.localScale = new Vector3(1f, 1f, 1f);
			m_walkingPath.transform.position = new Vector3(0f, -5.4f, 0f);
		}
		
		// Input Player
		p_player.transform.position = new Vector3(-9, m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2, 0f);
		p_player.SetActive(false);

		m_labelNum = Instantiate(m_labelPrefab);
		m_labelNum.transform.localPosition = new Vector3(0, 4, 0);
		m_labelNum.GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
		m_labelNum.GetComponent<TextMesh>().color = Color.black;

		m_roundOffLine = Instantiate(m_roundOffLinePrefab);
		m_roundOffLine.transform.position = new Vector3(0f, -1f, 0f);
		// Marks read 0 to 100 in tens for numbers under 100, otherwise 0 to 1000 in hundreds. Odd
		// level-3 questions zoom in, e.g. 347 gives 300, 310, up to 400. "1000" is shown as
		// "1,000", which is why MouseDown strips commas.
		for(int i = 0 ; i < 11; i++){
			if(m_Num[m_currentTest] < 100)
				m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (i * 10).ToString();
			else
				m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (i * 100).ToString();
			if(m_currentLevel >= 3 && m_currentTest % 2 == 1)
				m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 100 * 100 + i * 10).ToString();
			if(m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text == "1000")
				m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000";
		}

		// "ten" covers both two-digit numbers and the zoomed-in level-3 repeats.
		if(m_Num[m_currentTest] < 100 || (m_currentLevel >= 3 && m_currentTest % 2 == 1))
			m_state = "ten";
		else
			m_state = "hundred";

		m_roundOffRect = Instantiate(m_roundOffRectPrefab);
		m_roundOffRect.transform.position = new Vector3(0, -5.07f, 0);
		// Interpolates between marks "0" and "10". In "ten" state only num % 100 counts, e.g. 347
		// sits 47/100 of the way along the 300–400 line. In "hundred" state, 347 sits 347/1000 of
		// the way.
		float newPos = 0;
		if(m_state == "ten")
			newPos = m_roundOffLine.transform.Find("0").position.x + ((m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / 100 * (m_Num[m_currentTest] % 100));
		else
			newPos = m_roundOffLine.transform.Find("0").position.x + ((m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / 1000 * m_Num[m_currentTest]);

		m_roundOffIndex = Instantiate(m_roundOffIndexPrefab);
		// The pointer is offset by half its width, less a small nudge, so its edge lines up with
		// newPos.
		m_roundOffIndex.transform.position = new Vector3(newPos + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, m_roundOffLine.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, 0);
		// Level 0 shows the pointer with the shrunken label above it from the start. Other levels
		// hide the pointer and leave the label at the top until MouseDown animates it down.
		if(m_currentLevel != 0){
			m_roundOffIndex.SetActive(false);
		}else{
			m_labelNum.transform.localScale = new Vector3(0.6f, 0.6f, 0);
			m_labelNum.transform.position = new Vector3(newPos + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, m_roundOffIndex.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 + 0.3f);
		}
	}

	/// <summary>
	/// On tablets the first tap ("enter") unbolds any earlier candidate, bolds this one and shows
	/// the confirm button. A confirm "down" then commits m_confirmedResult through MouseDown.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString){
		if(sender != p_iOSConfirmButton){
			if(eventString == "enter"){
				if(m_confirmedResult)
					MouseExit(m_confirmedResult);

				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			
			if(eventString == "down"){
				if(m_confirmedResult)
					MouseExit(m_confirmedResult);

				m_confirmedResult = sender;
			}
		}

		if(sender == p_iOSConfirmButton && eventString == "down"){
			m_duringAnimation = true;
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
	}
	
	/// <summary>
	/// Order matters: the animation guard comes before the base handler, and p_blocked, redo and
	/// status-bar children are handled before any mark logic runs.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if(m_duringAnimation)
			return;
		
		base.MouseActions (sender, eventString);


		if(p_blocked)
			return;
		
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		
		if(sender.transform.parent == p_statusBar.transform)
			return;

		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);
		}else{
			if(eventString == "enter")
				MouseEnter(sender);
			if(eventString == "exit")
				MouseExit(sender);
			if(eventString == "down")
				MouseDown(sender);
		}
	}

	/// <summary>
	/// Moves the car rect under the chosen mark. It then removes the collider from every mark, so
	/// no second pick can be made this question.
	/// </summary>
	private void MouseDown(GameObject sender){
		m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y);
		sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
		m_duringAnimation = true;
		for(int i = 0; i < 11; i++){
			Destroy(m_roundOffLine.transform.Find(i.ToString()).GetComponent<BoxCollider2D>());
		}
		float newPos = 0;
		if(m_currentLevel < 2 || m_state == "ten"){
			// Ones digit 5 or more rounds up, e.g. 47 rounds to 50. Only the round-up branch
			// strips commas, since only rounding up can reach 1000: 995 on a zoomed line compares
			// against "1,000".
			if(m_Num[m_currentTest] % 10 >= 5)
			{
				if(((m_Num[m_currentTest] / 10 + 1) * 10).ToString() == sender.transform.Find("text").GetComponent<TextMesh>().text.Replace(",", "")){
					m_currentTestIsCorrect = true;
				}else{
					m_currentTestIsCorrect = false;
				}
			}
			else{
				if((m_Num[m_currentTest] / 10 * 10).ToString() == sender.transform.Find("text").GetComponent<TextMesh>().text){
					m_currentTestIsCorrect = true;
				}else{
					m_currentTestIsCorrect = false;
				}
			}
			// Recomputes the true pointer position with the same formula BuildSectionUI used.
			newPos = m_roundOffLine.transform.Find("0").position.x + ((m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / 100 * (m_Num[m_currentTest] % 100));
		}else{
			string sender_text = sender.transform.Find("text").GetComponent<TextMesh>().text;
			if(sender_text == "1,000")
				sender_text = "1000";
			// Tens-and-ones part 50 or more rounds up, e.g. 650 rounds to 700 and 649 to 600.
			if(m_Num[m_currentTest] % 100 >= 50)
			{
				if(((m_Num[m_currentTest] / 100  + 1) * 100).ToString() == sender_text){
					m_currentTestIsCorrect = true;
				}else{
					m_currentTestIsCorrect = false;
				}
			}
			else{
				if((m_Num[m_currentTest] / 100 * 100).ToString() == sender_text){
					m_currentTestIsCorrect = true;
				}else{
					m_currentTestIsCorrect = false;
				}
			}
			newPos = m_roundOffLine.transform.Find("0").position.x + ((m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / 1000 * m_Num[m_currentTest]);
		}
		m_roundOffIndex.transform.position = new Vector3(newPos + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, m_roundOffIndex.transform.position.y);
		// Level 0 already shows the label, so it drops straight to ShowIndex. Other levels first
		// shrink and move the label over the pointer in 0.5 s.
		if(m_currentLevel == 0){
			ShowIndex();
		}else{
			iTween.ScaleTo(m_labelNum, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo(m_labelNum, iTween.Hash("x", newPos + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, "y", m_roundOffIndex.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 + 0.3f, "easeType", "linear", "time", 0.5, "oncomplete", "ShowIndex", "onCompleteTarget", this.gameObject));
		}
	}

	private void MouseEnter(GameObject sender){
		m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y);
		sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
	}
	
	private void MouseExit(GameObject sender){
		sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Normal;
	}
	
	/// <summary>
	/// Destroys the per-question objects and rebuilds them for m_currentTest, then re-enables
	/// input.
	/// </summary>
	protected override void NewTest(){
		Destroy(m_roundOffIndex);
		Destroy(m_roundOffLine);
		Destroy(m_roundOffRect);
		if(m_labelNum){
			Destroy(m_labelNum);
		}
		BuildSectionUI();
		m_duringAnimation = false;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	}
	
	/// <summary>
	/// Marking the question wrong before rebuilding keeps m_currentTestIsCorrect from carrying over
	/// from a correct pick.
	/// </summary>
	private void RedoCurrentTest(){
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	#region Game
	
	/// <summary>
	/// Puts the middle beacon at the pointer's x before the base failure handling runs.
	/// </summary>
	private void UpdatePlayerOnFailure(){
		p_beaconMiddle.transform.position = new Vector3(m_roundOffIndex.transform.position.x, 0f ,0f);
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// End of the tween chain. Progress is the count of questions answered correctly over the
	/// total, e.g. 3 / 5 = 0.6.
	/// </summary>
	private void Finish(){
		p_player.SetActive(true);
		
		if(m_currentTestIsCorrect){
			m_currentTest++;
			
			float progress = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Parenting the label to the pointer makes them move together. On a correct pick the pointer
	/// is parented to the rect and lowered onto it, so MoveCar carries both away.
	/// </summary>
	private void ShowIndex(){
		m_roundOffIndex.SetActive(true);
		m_labelNum.transform.parent = m_roundOffIndex.transform;
		if(m_currentTestIsCorrect){
			m_roundOffIndex.transform.parent = m_roundOffRect.transform;
			iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", this.gameObject));
		}else{
			// On a wrong pick, if the pointer's left edge overlaps the rect's right half, it lands
			// on the rect and then slides off through MoveErrorIndex. Otherwise it drops straight
			// to the path and the empty car leaves.
			if(m_roundOffIndex.transform.position.x > m_roundOffRect.transform.position.x
				 && m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2 > m_roundOffIndex.transform.position.x - m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2)
				iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveErrorIndex", "onCompleteTarget", this.gameObject));
			else
				iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// Moves the pointer just past the rect's right edge, down to the rect's bottom, then ToFinish
	/// drops it to the path.
	/// </summary>
	private void MoveErrorIndex(){
		iTween.MoveTo(m_roundOffIndex, iTween.Hash("x", m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2, "y", m_roundOffRect.transform.position.y - m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "ToFinish", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Drives the rect to x = 8 plus half its width; a pointer parented to it goes along. Finish
	/// runs when the move completes.
	/// </summary>
	private void MoveCar(){
		iTween.MoveTo(m_roundOffRect, iTween.Hash("x", 8 + m_roundOffRect.transform.GetComponent<Renderer>().bounds.size.x / 2, "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Lowers the pointer from beside the car onto the walking path before the car leaves.
	/// </summary>
	private void ToFinish(){
		iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 1, "oncomplete", "MoveCar", "onCompleteTarget", this.gameObject));
	}
	#endregion


}
