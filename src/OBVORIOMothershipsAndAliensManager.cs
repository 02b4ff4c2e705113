/*
 * Runs one counting round at a time. Each round shows a row of empty tubes of ten slots, with
 * loose ten-bundles and single balls scattered below them. The player picks a tube slot, and the
 * running count up to that slot (tube × 10 + slot) appears in a floating border. Start draws all
 * seven targets once, then builds the first round. NewTest destroys the round's root object and
 * rebuilds it for the current index. Clicking a slot runs StartAnimation, which packs the loose
 * items into the tubes, flashes any excess or shortfall, records whether the pick matched, and
 * calls Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reads the inherited p_ members (player, asset bundle, beacons, redo button, status bar, confirm
/// button, blocked flag) and the inherited update methods that Finish calls.
/// </summary>
public class OBVORIOMothershipsAndAliensManager : SectionManager {
	private GameObject parentGo;
	private GameObject buttonGo;
	private GameObject allBallGo;
	private GameObject tubeGo;
	private GameObject numBorderGo;
	
	/// <summary>
	/// Read by Finish after a wrong answer. When false, the player is sent to the left beacon; when
	/// true, the player stays where StartAnimation placed it, beside the leftmost item left over.
	/// </summary>
	private bool isMove;
	/// <summary>
	/// Target count per round, indexed by m_currentTest. typeArr selects the layout: "One" uses
	/// only single balls, and any other value uses ten-bundles plus singles.
	/// </summary>
	private int[] numArr;
	private string[] typeArr;
	/// <summary>
	/// Advanced only by Finish on a correct pick. Progress is m_currentTest / m_maxTest, so after
	/// three correct rounds it is 3/7 ≈ 0.43.
	/// </summary>
	private int m_currentTest;
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an answer animation starts and cleared only by BuildSectionUI, so all input,
	/// including redo, is ignored from the click until the round is rebuilt.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Object most recently entered; tablet "up" and "exit" events act only when they come from
	/// this same object.
	/// </summary>
	private GameObject m_obj;
	
	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet selection waiting for the confirm button; MouseDown is applied to it when the confirm
	/// button is pressed.
	/// </summary>
	private GameObject m_confirmedResult;
	
	/// <summary>
	/// BuildSectionUI reads Section_Prefab and the target arrays filled by the calls above it, so
	/// it has to run last.
	/// </summary>
	private void Start(){
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	
	private void Update(){
	
	}
	
	protected override void LoadAssetBundle(){
		// Prefab whose children (BarBg, Tube, NumBorder, Ball, Sprite_Ball) are found by name and
		// cloned or sampled throughout the round.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}
	
	//初始化遊戲Ｖ
	protected override void InitGameVariables(){
		// Integer Random.Range excludes its upper bound. Level 0 gives 1–20, levels 1–2 give
		// 21–50, and higher levels give 51–100. These ranges match the 2, 5 or 10 tubes built
		// later, so the tubes can always hold the target.
		m_currentLevel = GameController.Instance.currentLevel;
		
		numArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				numArr[i] = Random.Range(1, 21);
				typeArr[i] = "Ten";
			}
			else if (m_currentLevel == 1 || m_currentLevel == 2) {
				numArr[i] = Random.Range(21, 51);
				typeArr[i] = "Ten";
			}
			else {
				numArr[i] = Random.Range(51, 101);
				typeArr[i] = "Ten";
			}
		}
	}
	
	
	//套中文字型Ｖ
	private void InitAllfont(){
		Font targetFont = ResourceManager.Instance.defaultChineseFont;
		
	}
	
	//初始化操作面板Ｖ
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	}
	
	
	//初始化場景上需要控制的ＵＩＶ
	protected override void BuildSectionUI(){
		// The player starts at the left edge and gets a high sorting order so it draws above tubes
		// and balls.
		p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
		p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 99;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");
		
		// Per-round resets; clearing m_duringAnimation here is what re-enables input after an
		// answer.
		m_duringAnimation = false;
		m_obj = null;
		isMove = true;
		
		// Every object of the round is parented under this root, so a single Destroy in NewTest
		// removes the whole round.
		parentGo = new GameObject("Parent");
		
		// 背景
		GameObject barGoBg = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		barGoBg.transform.position = new Vector3(0f, 5.625f, 0f);
		barGoBg.name = "BarBg";
		barGoBg.transform.parent = parentGo.transform;
	
		tubeGo = new GameObject("AllTube");
		tubeGo.transform.parent = parentGo.transform;
		
		// Same level-to-tube-count rule as in MouseEnter and StartAnimation; all three look up
		// tubes by the names 1..numOfTub, so they must agree.
		int numOfTub = 2;
		if(m_currentLevel == 1 || m_currentLevel == 2){
			numOfTub = 5;
		}
		else if(m_currentLevel > 2){
			numOfTub = 10;
		}
		
		// Spreads the tubes evenly around x = 0. With 5 tubes, Pos = 3.75 and the spacing is 1.25,
		// giving x = -2.5, -1.25, 0, 1.25, 2.5. With 2 tubes, x = -0.5 and 0.5.
		float Pos = (1.5f * numOfTub) / 2;
		float sceneLine = (Pos * 2) / (numOfTub + 1);
		for(int i = 1; i <= numOfTub; ++i){
			GameObject tubeObj = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
			// The names "1", "2", … are the path keys for later lookups such as "3/Ball/4/Enter".
			tubeObj.name = i.ToString();
			tubeObj.transform.position = new Vector3(-Pos + (sceneLine * i), 2.2f, 0f);
			tubeObj.transform.parent = tubeGo.transform;
		}
		
		// Hidden until MouseEnter writes a count into it; StartAnimation later parses that text
		// back as the player's answer.
		numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
		numBorderGo.transform.parent = parentGo.transform;
		numBorderGo.SetActive(false);
		
		allBallGo = new GameObject("AllBall");
		allBallGo.transform.parent = parentGo.transform;

		List<GameObject> list = new List<GameObject>();

		if (typeArr[m_currentTest] == "One") {
			for (int i = 0; i < numArr[m_currentTest]; i++) {
				GameObject obj = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
				obj.transform.parent = allBallGo.transform;
				obj.name = (i + 1).ToString();
				
				list.Add(obj);
			}
		}
		else {
			// Splits the target into ten-bundles named 10, 20, … and singles named 1..remainder.
			// For example, 47 gives bundles 10–40 and singles 1–7. StartAnimation finds bundles by
			// i*10 and singles by i, and RandomTarget treats names of 10 or more as bundles.
			for (int i = 0; i < (numArr[m_currentTest] / 10); i++) {
				GameObject obj = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
				obj.transform.Find("TextPic").gameObject.SetActive(true);
				
				for (int j = 1; j <= 10; j++) {
					GameObject subobj = obj.transform.Find("Ball/" + j.ToString()).gameObject;
					// Bundle balls lose their colliders, so only tube slots and loose singles
					// react to the pointer.
					subobj.transform.GetComponent<BoxCollider2D>().enabled = false;
					subobj.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
					subobj.transform.GetComponent<SpriteRenderer>().sortingOrder = 8;
				}
				
				obj.transform.parent = allBallGo.transform;
				obj.name = ((i + 1) * 10).ToString();
				
				list.Add(obj);
			}
			
			for (int i = 0; i < (numArr[m_currentTest] % 10); i++) {
				GameObject obj = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
				obj.transform.parent = allBallGo.transform;
				obj.name = (i + 1).ToString();
				
				list.Add(obj);
			}
			
			// Scatters the loose items below the tubes, with x between -7 and 7 and y between -6
			// and -0.6.
			RandomTarget(list, new Vector2(-7f, 7f), new Vector2(-6f, -0.6f));
		}	
		
	}
	
	//已知GameObject,亂數設定其分布位置
	private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y) {
		// Chooses positions by rejection sampling: each item draws random x and y until it clears
		// every item already placed. The chosen coordinates go into a and b and are applied only
		// at the end.
		float[] a = new float[Ist.Count];
		float[] b = new float[Ist.Count];
		bool loop = false;
		
		for (int i = 0; i < Ist.Count; i++) {
			// Narrows the x range by half the item's width on both sides, and raises the bottom of
			// the y range by half its height, so the item stays inside the area.
			Vector2 r1 = new Vector2(Pos_x.x + (Ist[i].GetComponent<Renderer>().bounds.size.x / 2), Pos_x.y - (Ist[i].GetComponent<Renderer>().bounds.size.x / 2));
			Vector2 r2 = new Vector2(Pos_y.x + (Ist[i].GetComponent<Renderer>().bounds.size.y / 2), Pos_y.y);
			
			if (int.Parse(Ist[i].name) >= 10 && typeArr[m_currentTest] == "Ten") {
				// In the tens layout, bundles are held to a y band between -2.6 and -3.6.
				r2 = new Vector2(-2.6f, -3.6f);
			}
			
			loop = true;
			
			while (loop) {
				bool Flag = true;
				bool flag1 = true;
				bool flag2 = true;
				
				float tempa = Random.Range(r1.x, r1.y);
				float tempb = Random.Range(r2.x, r2.y);
				
				if (i == 0) {
					a[i] = tempa;
					b[i] = tempb;
					loop = false;
				}
				else if (i > 0) {
					for (int j = 0; j < i; j++) {
						float SAx;
					
						// Uses the larger width and height of the two items being compared as the
						// clearance on each axis.
						if (Ist[i].GetComponent<Renderer>().bounds.size.x >= Ist[j].GetComponent<Renderer>().bounds.size.x) {
							SAx = Ist[i].GetComponent<Renderer>().bounds.size.x;
						}
						else {
							SAx = Ist[j].GetComponent<Renderer>().bounds.size.x;
						}
						
						float SAy;
					
						if (Ist[i].GetComponent<Renderer>().bounds.size.y >= Ist[j].GetComponent<Renderer>().bounds.size.y) {
							SAy = Ist[i].GetComponent<Renderer>().bounds.size.y;
						}
						else {
							SAy = Ist[j].GetComponent<Renderer>().bounds.size.y;
						}
							
						// Marks an x clash when the candidate lies within SAx + 0.2 of an earlier
						// item. For example, with a[j] = 0 and SAx = 1, any tempa from -1.2 to 1.2
						// clashes.
						if (!(a[j] + SAx + 0.2f < tempa) && !(a[j] - SAx - 0.2f > tempa)) {
							flag1 = false;
						}
						
						if (!(b[j] + SAy + 0.2f < tempb) && !(b[j] - SAy - 0.2f > tempb)) {
							flag2 = false;
						}
						
						// A candidate is rejected only if it clashes on both axes with the same
						// earlier item; clearing either axis is enough.
						if ((flag1 == false) && (flag2 == false)) {
							Flag = false;
							break;
						}
						
						// Resets the per-axis flags before testing against the next earlier item.
						flag1 = true;
						flag2 = true;	
					}
				
				}
				
				if (Flag == true) {
					a[i] = tempa;
					b[i] = tempb;
					loop = false;
				}	
			}
		
		}
		
		for (int k = 0; k < Ist.Count; k++) {
			Ist[k].transform.position = new Vector3(a[k], b[k], 0f);
		}
	}
	
	private void iOSMouseActions(GameObject sender, string eventString){
		// Tablet flow for loose items: "down" records and enters the item, and the matching "up"
		// or "exit" from the same item clicks or leaves it.
		if(sender.transform.parent == allBallGo.transform){
			if(eventString == "down"){
				MouseEnter(sender);	
			}
			
			if(eventString == "up" && sender == m_obj){
				MouseDown(sender);
			}
			
			if(eventString == "exit" && sender == m_obj){
				MouseExit(sender);	
			}
		}
		else{
			// Tablet flow for tube slots works in two steps. Entering a slot highlights it,
			// un-highlights the previous selection, stores it and shows the confirm button.
			// Pressing the confirm button then clicks the stored slot.
			if(sender != p_iOSConfirmButton){
				if(eventString == "enter"){
					if(m_confirmedResult){
						MouseExit(m_confirmedResult);
					}

					MouseEnter(sender);

					m_confirmedResult = sender;

					ChangeiOSConfirmButton(true);
				}
				if(eventString == "down"){
					m_confirmedResult = sender;
				}
			}
			if(sender == p_iOSConfirmButton){
				if(eventString == "down"){
					MouseDown(m_confirmedResult);
					ChangeiOSConfirmButton(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Checks run in order: the animation lock, then base handling, then the base's blocked flag,
	/// then redo. Status-bar children stop here before any game handling.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if(m_duringAnimation){
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked){
			return;
		}
		
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}

		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);
		}
		else{
			// Desktop mapping: enter hovers, down clicks, up does nothing, and any other event
			// string counts as leaving.
			if(eventString == "enter"){
				MouseEnter(sender);
			}
			else if(eventString == "down"){
				MouseDown(sender);
			}
			else if(eventString == "up"){
				//nothing
			}
			else{
				MouseExit(sender);
			}
		}
	}
	
	private void MouseDown(GameObject sender){
		// A slot ball sits at tubeGo/tube/Ball/slot, so its third ancestor is tubeGo. Clicking a
		// slot submits the answer.
		if(sender.transform.parent.parent.parent == tubeGo.transform){
			StartCoroutine(StartAnimation(sender));
		}
		else if(sender.transform.parent == allBallGo.transform){
			// A clicked loose ball is highlighted and loses its collider, so it cannot be clicked
			// again.
			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	
	private void MouseExit(GameObject sender){
		m_obj = null;
		if(sender.transform.parent.parent.parent == tubeGo.transform){		
			// Clears highlights up to the left slot. For tube 3, slot 4, that means all ten slots
			// of tubes 1 and 2 and slots 1–4 of tube 3.
			int num = int.Parse(sender.transform.parent.parent.name);
			
			for (int i = 1; i <= num; i++) {
				if (i == num) {
					for (int j = 1; j <= int.Parse(sender.name); j++) {
						tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
					}
				}
				else {
					for (int j = 1; j <= 10; j++) {
						tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
					}
				}
			}
			
			numBorderGo.SetActive(false);
		}
		else if(sender.transform.parent == allBallGo.transform){
		}
	}
	
	
	private void MouseEnter(GameObject sender){
		m_obj = sender;
		
		// Clears every tube's highlight first, so moving from a higher slot to a lower one leaves
		// no stale marks.
		if(sender.transform.parent.parent.parent == tubeGo.transform){
			int numOfTub = 2;
			if(m_currentLevel == 1 || m_currentLevel == 2){
				numOfTub = 5;
			}
			else if(m_currentLevel > 2){
				numOfTub = 10;
			}
			
			for (int i = 1; i <= numOfTub; i++) {
				for (int j = 1; j <= 10; j++) {
					tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
				}
			}
			
			int num = int.Parse(sender.transform.parent.parent.name);
			
			for (int i = 1; i <= num; i++) {
				if (i == num) {
					for (int j = 1; j <= int.Parse(sender.name); j++) {
						tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(true);
					}
				} 
				else {
					for (int j = 1; j <= 10; j++) {
						tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(true);
					}
				}
			}
			
			numBorderGo.transform.position = new Vector3(sender.transform.parent.parent.position.x - 0.55f, sender.transform.position.y, 0f);
			// Count = (tube − 1) × 10 + slot, so tube 3, slot 4 gives 24. The border sits 0.55
			// left of the tube at the slot's height, and a three-digit 100 is scaled to 0.7.
			int a = (num - 1) * 10 + int.Parse(sender.name);
			numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = a.ToString();
			if(a == 100){
				numBorderGo.transform.Find("Num").localScale = new Vector3(0.7f, 0.7f, 0.0f);
			}
			else{
				numBorderGo.transform.Find("Num").localScale = Vector3.one;
			}
			numBorderGo.SetActive(true);
		}
		else if(sender.transform.parent == allBallGo.transform){
		}
	}
	
	
	//拿取數量, 作相呼應的操作
	private IEnumerator StartAnimation(GameObject sender) {
		// Locks input for the rest of the round; the lock is not released here.
		m_duringAnimation = true;
		// The answer is the count that MouseEnter last wrote into the border.
		int s_num = int.Parse(numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text);
		int right_num = numArr[m_currentTest];
		
		int allOfTubeNum = 2;
		if(m_currentLevel == 1 || m_currentLevel == 2){
			allOfTubeNum = 5;
		}
		else if(m_currentLevel > 2){
			allOfTubeNum = 10;
		}
		
		// 把底下的一球管關掉, 釘扣取消
		int oneBallNum;
		// Singles are named 1..oneBallNum, which is the whole target in the "One" layout and its
		// remainder otherwise. Each single loses its highlight and collider before items start
		// moving.
		if (typeArr[m_currentTest] == "One") {
			oneBallNum = right_num;
		}
		else {
			oneBallNum = right_num % 10;
		}
		
		for (int i = 1; i <= oneBallNum; i++) {
			allBallGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
			allBallGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		
		numBorderGo.SetActive(false);
		
		Transform pp_tf = sender.transform.parent.parent;
		
		// Hides every tube to the right of the chosen one. Picking tube 3 of 5 hides tubes 4 and
		// 5.
		for (int i = int.Parse(pp_tf.name) + 1; i <= allOfTubeNum; i++) {
			tubeGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}
		
		// Disables every slot collider so no second answer can be picked during the animation.
		for (int i = 1; i <= allOfTubeNum; i++) {
			for (int j = 1; j <= 10; j++) {
				tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString()).GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		
		// For a partly filled pick, hides the slots above the chosen one and scales the body to
		// slot/10 (slot 4 gives 0.4). It then moves the Up cap to the top of the shortened body's
		// Left part.
		if(s_num % 10 != 0){
			for (int i = int.Parse(sender.name) + 1; i <= 10; i++) {
				sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
			}
			
			pp_tf.Find("Body").localScale = new Vector3(1f, int.Parse(sender.name) / 10.0f, 0f);
			pp_tf.Find("Up").position = new Vector3(pp_tf.Find("Up").position.x, pp_tf.Find("Body/Left").position.y + (pp_tf.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y / 2), 0f);
		}
		
		if (typeArr[m_currentTest] == "One") {
			// Moves the exact target when the pick is large enough. Otherwise it moves one ball
			// past the pick, and that extra ball is then shown failing to fit.
			int move_num;
			if (s_num >= right_num) {
				move_num = right_num;
			}
			else {
				move_num = s_num + 1;
			}

			for (int i = 1; i <= move_num; i++) {
				GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
				
				gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
				gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
				
				// Ball i goes to tube ((i − 1)/10) + 1, slot i % 10, with 0 read as 10. Ball 20
				// goes to tube 2, slot 10, and ball 21 to tube 3, slot 1.
				int t = ((i - 1) / 10) + 1;
				int o = i % 10;
				if (o == 0) {
					o = 10;
				}
				
				// When the pick ended on a full tube, the extra ball's tube is hidden, so the ball
				// is set on top of the previous tube instead.
				if (s_num % 10 == 0 && s_num < right_num && i == move_num) {
					iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((t - 1).ToString() + "/Up").position.x, "y", tubeGo.transform.Find((t - 1).ToString() + "/Up").position.y + 0.3f, 
					 "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f); 
					gg.transform.position = new Vector3(tubeGo.transform.Find((t - 1).ToString() + "/Up").position.x, tubeGo.transform.Find((t - 1).ToString() + "/Up").position.y + 0.455f, 0f);
					gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
					iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((t - 1).ToString() + "/Ball/10").position.x, "y", tubeGo.transform.Find((t - 1).ToString() + "/Ball/10").position.y + 0.455f, 
					 "easeType", "Linear", "speed", 5f));
				}
				else {
					// Each ball is raised five sorting layers and flown to 0.3 above the tube cap
					// in 0.5 s. It is then snapped there, lowered back, and slid into its slot at
					// speed 5. The wait makes the balls go one at a time.
					iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find(t.ToString() + "/Up").position.x, "y", tubeGo.transform.Find(t.ToString() + "/Up").position.y + 0.3f, 
					"easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f); 
					gg.transform.position = new Vector3(tubeGo.transform.Find(t.ToString() + "/Up").position.x, tubeGo.transform.Find(t.ToString() + "/Up").position.y + 0.3f, 0f);
					gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
					iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(t.ToString() + "/Ball/" + o.ToString()).position, 
					 "easeType", "Linear", "speed", 5f));
				}
			}
			
			yield return new WaitForSeconds(1f);
			
			// For an oversized pick, the False markers on the surplus slots flash on and off
			// twice. With a target of 7 and a pick of 10, slots 8–10 flash.
			if (s_num > right_num) {
				isMove = false;
				
				m_currentTestIsCorrect = false;
	
				for (int times = 0; times < 4; times++) {
					bool appearFalse;
					
					if (times % 2 == 0) {
						appearFalse = true;
					}
					else {
						appearFalse = false;
					}
					
					for (int i = move_num + 1; i <= s_num; i++) {
						int t = ((i - 1) / 10) + 1;
						int o = i % 10;
						if (o == 0) {
							o = 10;
						}
						tubeGo.transform.Find(t.ToString() + "/Ball/" + o.ToString() + "/False").gameObject.SetActive(appearFalse);
					}
					
					yield return new WaitForSeconds(0.2f);
				}
			}
			else if (s_num < right_num) {
				isMove = true;
				
				m_currentTestIsCorrect = false;
				
				GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
				
				for (int i = 0; i < 4; i++) {
					if(i % 2 == 0){
						change_ball.GetComponent<SpriteRenderer>().color = Color.red;
					}
					else{
						change_ball.GetComponent<SpriteRenderer>().color = Color.white;
					}

					yield return new WaitForSeconds(0.2f);
				}
				
				iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.37f, "y", change_ball.transform.position.y - 0.1f, 
				"easeType", "Linear", "time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
				
				yield return new WaitForSeconds(0.5f); 
				
				change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
				change_ball.transform.eulerAngles = Vector3.zero;
				
				// Finds the leftmost ball still on the floor. The player is lined up bottom to
				// bottom with it at x = -9, and the middle beacon is moved to its x.
				Vector3 mostLeft_p = change_ball.transform.position;
				
				for (int i = s_num + 1; i <= right_num; i++) {
					if (mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x) {
						mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
					}
				}
				
				p_player.transform.position = new Vector3(-9f, mostLeft_p.y - (Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2) + (p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2), 0f);
				p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0f, 0f);
			}
			else {
				m_currentTestIsCorrect = true;
			}	
		}
		else if (typeArr[m_currentTest] == "Ten") {
			// Number of bundles to move. A large enough pick moves all target/10 bundles (47 → 4,
			// 40 → 4). A pick in a lower ten moves one bundle per tube it touches, so 24 against
			// 47 moves 3. A pick in the same ten moves pick/10 bundles, or one more when the pick
			// is a multiple of ten.
			int move_num;
			if (s_num >= right_num) {
				if (right_num % 10 == 0) {
					move_num = ((right_num - 1) / 10) + 1;
				}
				else {
					move_num = ((right_num - 1) / 10);
				}
			}
			else {
				if (right_num / 10 > s_num / 10) {
					move_num = ((s_num - 1) / 10) + 1;
				}
				else if (right_num / 10 == s_num / 10 && s_num % 10 == 0) {
					move_num = ((s_num - 1) / 10) + 1;
				}
				else {
					move_num = ((s_num - 1) / 10);
				}
			}
			
			for (int i = 1; i <= move_num; i++) {
				GameObject gg = allBallGo.transform.Find((i * 10).ToString()).gameObject;
				
				// Bundle "i×10" flies to tube i, with a 0.3 s stagger between bundles.
				iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(i.ToString()).position, "easeType", "Linear", "time", 0.5f));
			
				yield return new WaitForSeconds(0.3f); 
			}
			
			yield return new WaitForSeconds(0.7f); 
			
			// The singles phase runs only when the pick reaches the target's ten. Singles go to
			// tube ((target − 1)/10) + 1, the tube holding the partial ten. For example, with a
			// target of 47 they go to tube 5.
			if (right_num / 10 <= s_num / 10) {
				if (right_num <= s_num) {
					move_num = right_num % 10;
				}
				else {
					move_num = (s_num % 10) + 1;
				}

				for (int i = 1; i <= move_num; i++) {
					GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
					
					gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
					gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
					
					int t = ((right_num - 1) / 10) + 1;
					int o = i % 10;
					if (o == 0) {
						o = 10;
					}
					
					if (s_num % 10 == 0 && s_num < right_num && i == move_num) {
						iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((t - 1).ToString() + "/Up").position.x, "y", tubeGo.transform.Find((t - 1).ToString() + "/Up").position.y + 0.3f, 
						"easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds(0.5f); 
						gg.transform.position = new Vector3(tubeGo.transform.Find((t - 1).ToString() + "/Up").position.x, tubeGo.transform.Find((t - 1).ToString() + "/Up").position.y + 0.455f, 0f);
						gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
						iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((t - 1).ToString() + "/Ball/10").position.x, "y", tubeGo.transform.Find((t - 1).ToString() + "/Ball/10").position.y + 0.455f, 
						"easeType", "Linear", "speed", 5f));
					}
					else {
						iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find(t.ToString() + "/Up").position.x, "y", tubeGo.transform.Find(t.ToString() + "/Up").position.y + 0.3f, 
						"easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds(0.5f); 
						gg.transform.position = new Vector3(tubeGo.transform.Find(t.ToString() + "/Up").position.x, tubeGo.transform.Find(t.ToString() + "/Up").position.y + 0.3f, 0f);
						gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
						iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(t.ToString() + "/Ball/" + o.ToString()).position, "easeType", "Linear", "speed", 5f));
					}
				}
				
				// Same surplus flashing as the "One" layout, over the values target + 1 .. pick.
				// For a target of 47 and a pick of 52, slots 8–10 of tube 5 and slots 1–2 of tube
				// 6 flash.
				yield return new WaitForSeconds(1f);
				
				if (s_num > right_num) {
					isMove = false;
					m_currentTestIsCorrect = false;
					
					for (int times = 0; times < 4; times++) {
						bool appearFalse;
						if (times % 2 == 0) {
							appearFalse = true;
						}
						else {
							appearFalse = false;
						}
						
						for (int i = right_num + 1; i <= s_num; i++) {
							int t = ((i - 1) / 10) + 1;
							int o = i % 10;
							if (o == 0) {
								o = 10;
							}
							tubeGo.transform.Find(t.ToString() + "/Ball/" + o.ToString() + "/False").gameObject.SetActive(appearFalse);
						}
						
						yield return new WaitForSeconds(0.2f);
					}
				}
				else if (s_num < right_num) {
					isMove = true;
					m_currentTestIsCorrect = false;
					
					GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
					
					for (int i = 0; i < 4; i++) {
						if(i % 2 == 0){
							change_ball.GetComponent<SpriteRenderer>().color = Color.red;
						} else {
							change_ball.GetComponent<SpriteRenderer>().color = Color.white;
						}
						yield return new WaitForSeconds(0.2f);
					}
					
					iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));
					iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.37f, "y", change_ball.transform.position.y - 0.1f, 
					"easeType", "Linear", "time", 0.5f));
					
					yield return new WaitForSeconds(0.5f);
					
					iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
				
					yield return new WaitForSeconds(0.5f); 
					
					change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
					change_ball.transform.eulerAngles = Vector3.zero;
					
					Vector3 mostLeft_p = change_ball.transform.position;
					// Singles left on the floor are numbered from pick % 10 + 1 to target % 10.
					for (int i = (s_num % 10) + 1; i <= right_num % 10; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x) {
							mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
						}
					}
					
					p_player.transform.position = new Vector3(-9f, mostLeft_p.y + (p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2), 0f);
					p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0f, 0f);
				}
				else {
					m_currentTestIsCorrect = true;
				}	
			}
			else {
				// Too few tens were picked. When the last tube was cut, the balls of the moved
				// bundle above the cut flash red. A pick of 24 flashes balls 5–10 of bundle "30".
				m_currentTestIsCorrect = false;

				if (s_num % 10 != 0) {
					for (int times = 0; times < 4; times++) {
						for (int i = (s_num % 10) + 1; i <= 10; i++) {				
							if(times % 2 == 0){
								allBallGo.transform.Find((move_num * 10).ToString() + "/Ball/" + i.ToString()).GetComponent<SpriteRenderer>().color = Color.red;
							}
							else{
								allBallGo.transform.Find((move_num * 10).ToString() + "/Ball/" + i.ToString()).GetComponent<SpriteRenderer>().color = Color.white;
							}
						}
						yield return new WaitForSeconds(0.2f);
					}	
				}
				
				// For example, a target of 40 and a pick of 34 moves all four bundles, which
				// leaves nothing on the floor to place the player beside.
				if ((right_num % 10 == 0) && ((right_num / 10) - 1 == s_num / 10) && s_num % 10 != 0) {
					isMove = false;
				} else {
					isMove = true;
					
					// The search starts from x = 8 and covers the remaining singles and the
					// unmoved bundles from ((pick − 1)/10) + 2 to target/10. isLarge records that
					// a bundle ended up leftmost, which changes the player's vertical offset.
					Vector3 mostLeft_p = new Vector3(8f, 0f, 0f);
					bool isLarge = false;
					
					for (int i = 1; i <= right_num % 10; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x) {
							mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
						}
					}
				
					for (int i = ((s_num - 1) / 10) + 2; i <= right_num / 10; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find((i * 10).ToString()).position.x) {
							mostLeft_p = allBallGo.transform.Find((i * 10).ToString()).position;
							isLarge = true;
						}
					}
					
					if (isLarge) {
						p_player.transform.position = new Vector3(-9f, mostLeft_p.y - 0.5f, 0f);
					}
					else {
						p_player.transform.position = new Vector3(-9f, mostLeft_p.y - (Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2) + (p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2), 0f);
					}
					
					p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0f, 0f);
				}
			}
		}				
			
		// Any mismatch is marked wrong, whatever the branches above set.
		if (s_num != right_num) {
			m_currentTestIsCorrect = false;
		}
		
		yield return new WaitForSeconds(0.5f);

		Finish();
	}

	private void Finish(){
		// On success, the round index advances before the progress fraction is computed. On
		// failure with isMove false, the player ends at the left beacon.
		if(m_currentTestIsCorrect){
			m_currentTest ++;
			float percent = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percent);
		}
		else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
			
			if(isMove == false) {
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
		}
	}
	
	
	private IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	
	
	//新測試
	protected override void NewTest(){
		// Rebuilds from m_currentTest, so the next round follows a success and the same target is
		// rebuilt on redo.
		Destroy(parentGo);
		BuildSectionUI();
	}
	
	//重做本次測試
	private void RedoCurrentTest(){
		if(m_duringAnimation){
			return;
		}
		
		// Clears any tablet selection and hides the confirm button before the round is torn down.
		if(m_confirmedResult){
			MouseExit(m_confirmedResult);	
		}

		ChangeiOSConfirmButton(false);
		
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	//初始化每個section有不一樣的barrier
	private void InitBarrier(){
	}
}
