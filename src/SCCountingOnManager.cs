/*
 * Runs a counting-on exercise: a top row of consecutive numbered bottles has question slots at
 * every odd position after the first, and the player drags candidate bottles from a bottom row
 * onto the current slot. InitGameVariables picks per-level start numbers and bottom-bottle counts
 * for each of m_maxTest tests, BuildSectionUI builds both rows under one parent object, and
 * NewTest destroys that parent and rebuilds it. MouseEnter picks a bottle up, Update drags it
 * while the button is held, and MouseDown snaps it to the slot or returns it, starting
 * StartAnimation on a snap. StartAnimation judges the answer by object name, then Finish reports
 * success or failure to the base class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SCCountingOnManager : SectionManager
{
	private GameObject parentGo;
    private GameObject groundGo;

	/// <summary>
	/// Index into fullGoList of the slot the next drop must fill; MouseDown increments it before
	/// StartAnimation runs, so that coroutine reads clickNum - 1.
	/// </summary>
	private int clickNum = 0;
	private bool isMove = false;
	private GameObject moveGo = null;
	private Vector3 right_p;
	private Vector3 original_p;

	/// <summary>
	/// numArr holds each test's first top-row number and goNumArr its count of bottom bottles, both
	/// indexed by m_currentTest.
	/// </summary>
	private int[] numArr;
	private int[] goNumArr;

	private List<GameObject> fullGoList;
	private List<GameObject> milkGoList;

	private bool m_isDown;
	private GameObject m_confirmedResult;

	// Use this for initialization
	private int m_maxTest = 4;
	
	private void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (p_blocked) { return;}

        // While a bottle is held the mouse drags it, but only inside x in (-7, 7) and y in (-5,
        // 4); a pointer outside that box leaves the bottle at its last position inside and does
        // not set isMove.
        if (m_isDown && moveGo && Input.GetMouseButton(0))
		{
			var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			float mouseX = mousePos.x;
			float mouseY = mousePos.y;
			if(mouseX > -7f && mouseX < 7f && mouseY > -5 && mouseY <4.0f)
			{
				moveGo.transform.position = new Vector3(mouseX, mouseY, 0f);
				isMove = true;
			}
		}
		else if (m_isDown && !Input.GetMouseButton(0) && isMove && moveGo)
		{
			// Releasing after an actual drag drops the held bottle; a press and release without
			// movement never gets here because isMove stays false.
			MouseDown(moveGo);
		}
	}

	private int m_currentTest;
    private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
    private int m_currentLevel;

    // Preload Asset
    private GameObject Section_Prefab;
    protected override void LoadAssetBundle() {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
    }

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;  // 取得關卡
		goNumArr = new int[m_maxTest];
		numArr = new int[m_maxTest];

		// Every test gets 9 bottom bottles except on level 0, which uses 5 for the first half of
		// the tests and 6 for the rest; a level outside 0 to 5 leaves numArr at 0.
		for (int i=0 ; i<m_maxTest ; i++)
		{
			goNumArr[i] = 9;    // 瓶子數量

            // 第一關
			if(m_currentLevel == 0)
			{
				if (i < m_maxTest / 2) {
					goNumArr[i] = 5;
				}else {
					goNumArr[i] = 6;
				}
				numArr[i] = UnityEngine.Random.Range(1, 5);     // 隨機，不含上界(1~4)
			}
            // 第二關
			else if(m_currentLevel == 1) {
				numArr[i] = UnityEngine.Random.Range(3, 15);    // 隨機，不含上界(3~14)
			}
            // 第三關
            else if(m_currentLevel == 2) {
                numArr[i] = UnityEngine.Random.Range(21, 35);   // 隨機，不含上界(21~34)
            }

            // 第四關
            else if(m_currentLevel == 3) {
                numArr[i] = UnityEngine.Random.Range(41, 55);   // 隨機，不含上界(41~54)
            }

            // 第五關
            else if(m_currentLevel == 4) {
                numArr[i] = UnityEngine.Random.Range(61, 75);   // 隨機，不含上界(61~74)
            }

            // 第六關
            else if(m_currentLevel == 5) {
                numArr[i] = UnityEngine.Random.Range(81, 91);   // 隨機，不含上界(81~90)
            }
        }
	}

	private void InitAllfont()
	{
		Font f = ResourceManager.Instance.defaultChineseFont;
	}
	
	private GameObject m_iOSConfirmButton;
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{

	}


	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9f, -3.75f, 0f);

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");

		// Resets the per-test drag and answer state, so a rebuild through NewTest starts with
		// clickNum 0 and no held bottle.
		m_duringAnimation = false;
		milkGoList = new List<GameObject>();
		fullGoList = new List<GameObject>();
		clickNum = 0;
		isMove = false;
		m_isDown = false;
		parentGo = new GameObject("Parent");


		// 地板
		groundGo = Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;


		// 上方瓶子數量
		int num;
		// The first half of level 0's tests uses 5 top bottles, with slots at positions 3 and 5;
		// every other case uses 7, with slots at 3, 5 and 7.
		if (m_currentLevel == 0 && m_currentTest < m_maxTest/2) {
			num = 5;    // 第一關前兩次
		}else {
			num = 7;    // 其他
		}
		// Spreads bottles evenly between x = -7 and 7: with num 5, product is 14 / 6 ≈ 2.33, so
		// bottle 1 sits at about -4.67 and bottle 5 at about 4.67.
		float product = 14f / (num + 1);
		GameObject upBottleGo = new GameObject("Up_Bottle");
		upBottleGo.transform.parent = parentGo.transform;
		for (int i=1 ; i<=num ; i++)
		{
			GameObject go;
			// 題目是數字bottle
			if (m_currentLevel != 0)
            {
                // 複製瓶子顯示數字的圖片
				go = Instantiate(Section_Prefab.transform.Find("Bottle/1").gameObject);
				go.transform.Find("Star").gameObject.SetActive(false);      // 不顯示星星
                // 設定瓶子上的數字
				go.transform.Find("Num").GetComponent<TextMesh>().text = (numArr[m_currentTest] + i-1).ToString();
			}
            // 瓶子有圖示
            else {
				// Level 0 uses picture bottles, so the prefab needs a Bottle child named after
				// every number shown.
				go = Instantiate(Section_Prefab.transform.Find("Bottle/" + (numArr[m_currentTest] + i-1).ToString()).gameObject);
				go.transform.Find("Num").gameObject.SetActive(false);
			}
            // 物體名稱改為數字
			go.name = (numArr[m_currentTest] + i-1).ToString();
			go.transform.parent = upBottleGo.transform;
			go.transform.position = new Vector3(-7f + product * i, 0.6f, 0f);
			// 奇數且不是第一個 (不是正常數列)
			if (i != 1 && i % 2 == 1)
			{
                // 不顯示星星和數字
				go.transform.Find("Star").gameObject.SetActive(false);
				go.transform.Find("Num").gameObject.SetActive(false);
                // 顯示問號
				go.transform.Find("Full").gameObject.SetActive(true);
                // Hides the bottle's own sprite so only the question image shows in the slot.
                go.GetComponent<SpriteRenderer>().enabled = false;
                // 不顯示超過3的瓶子
				if (i > 3)
				{
					// Only the first slot starts visible; StartAnimation reveals each later slot
					// after the one before it is filled.
					go.SetActive(false);
				}
                // 加入清單
				fullGoList.Add(go);
			}
            // 偶數
			else if (i % 2 == 0)
			{
                // 顯示牛奶
				go.transform.Find("Milk").gameObject.SetActive(true);
                // 加入清單
				milkGoList.Add(go);
			}
		}
		
		int trueNum = num;  // 數字列的長度
        // 按鈕的數量
		num = goNumArr[m_currentTest];
		// 按鈕的數字亂數
		int[] numberArray = new int[num];
		// Buttons count up from numArr + 1, which covers the slot answers numArr + 2, + 4 and + 6.
		// With 9 buttons, trueNum 7 and numArr 10 the values are 11 to 17, then 18 or 19, then 9.
		// Level 0 never reaches index trueNum, so its buttons are a plain run.
		for (int i=0 ; i<num ; i++)
        {
			numberArray[i] = numArr[m_currentTest] + i + 1;
			if (i == trueNum) {
				numberArray[i] = numberArray[i] + UnityEngine.Random.Range(0, 2); // 隨機，不含上界(0~1)
			}else if (i == trueNum+1) {
				numberArray[i] = numArr[m_currentTest] - 1;
			}else if (i == trueNum+2) {
				numberArray[i] = numberArray[trueNum+1] - UnityEngine.Random.Range(1, 3); // 隨機，不含上界(1~2)
			}
		}
		// 打亂按鈕數字
		for (int i=0 ; i<numberArray.Length/2 +1 ; i++)
		{
			// Each round swaps a random index from the front part with position Length-1-i, for
			// Length/2 + 1 rounds; 9 buttons get 5 swaps.
			int r = UnityEngine.Random.Range(0, numberArray.Length - i);
			int tmp = numberArray[r];
			numberArray[r] = numberArray[numberArray.Length-1-i];
			numberArray[numberArray.Length-1-i] = tmp;
		}


		// 下方瓶子
		product = 14f / (num + 1);
		GameObject downBottleGo = new GameObject("Down_Bottle");
		downBottleGo.transform.parent = parentGo.transform;
		for (int i=1 ; i<=num ; i++)
		{
			GameObject go;

			if (m_currentLevel != 0)
			{
				go = Instantiate(Section_Prefab.transform.Find("Bottle/1").gameObject);
				go.transform.Find("Star").gameObject.SetActive(false);
				go.transform.Find("Num").GetComponent<TextMesh>().text = numberArray[i-1].ToString();
			}
			else {
				go = Instantiate(Section_Prefab.transform.Find("Bottle/" + numberArray[i-1].ToString()).gameObject);
				go.transform.Find("Num").gameObject.SetActive(false);
			}
			go.transform.parent = downBottleGo.transform;
			go.transform.position = new Vector3(-7f + product * i, -4f, 0f);
			go.name = numberArray[i-1].ToString();
			// 加入Collider和MouseAction
            go.AddComponent<BoxCollider2D>();
            // The collider and OnMouseAction make each bottom bottle a mouse target;
            // StartAnimation later disables these colliders to stop further input.
            go.AddComponent<OnMouseAction>();
		}
	}

    private void iOSMouseActions(GameObject sender, string eventString) {
        // On tablets the "down" event picks a bottle up, where the desktop branch uses "enter".
        if (eventString == "down") {
            MouseEnter(sender);
		}
		if (eventString == "up" && m_isDown)
		{
			MouseDown(sender);
		}
		if (eventString == "exit") {
			MouseExit(sender);
		}
    }

	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
        
        // base.MouseActions runs before the p_blocked check; redo reacts only to "down", and
        // events from status bar children go no further.
        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        if (sender == p_redo) {
            if (eventString == "down") {
                RedoCurrentTest();
            }
        }
        // 狀態列的按鈕不處理
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (ResourceManager.Instance.isTablet == true) {
            iOSMouseActions(sender, eventString);
        }else {
    		// 進入
    		if (eventString == "enter")
    		{
				MouseEnter(sender);

    		}
    		// 放開
    		if (eventString == "up" && m_isDown)
    		{
    			MouseDown(sender);
    		}
    		// 離開
    		if (eventString == "exit") {
                MouseExit(sender);
            }

        }
	}

	private void MouseDown(GameObject sender)
	{
		// isMove must be cleared before the MouseExit call below, whose reset runs only when not
		// moving.
		isMove = false;
		// A drop within one full sprite width and height of the current slot snaps to it, whatever
		// its number; the answer is judged in StartAnimation.
		right_p = fullGoList[clickNum].transform.position;
		
		// 移動中的物件是否碰到正常數列的物件
		if (Mathf.Abs(moveGo.transform.position.x - right_p.x) <= moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.x
			&& Mathf.Abs(moveGo.transform.position.y - right_p.y) <= moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y)
		{
			moveGo.transform.position = right_p;
			sender.transform.Find("Enter").gameObject.SetActive(false);
			clickNum++;
			// StartCoroutine runs StartAnimation up to its first yield at once; a correct
			// non-final answer sets m_isDown true there, and MouseExit below clears it again.
			StartCoroutine(StartAnimation(sender));
		}
		else
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
			moveGo.transform.position = original_p;
		}

		MouseExit(moveGo);
		// moveGo is cleared only after MouseExit, which needs it to match the dropped bottle.
		moveGo = null;
	}

	private void MouseExit(GameObject sender)
	{
		// Restores the resting sort orders 3, 5 and 4, only for the held bottle and not mid-drag,
		// and ends the hold.
		if (!isMove && sender == moveGo)
		{
			sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 3;
			sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 5;
			foreach (Transform trans in sender.transform.Find("Star"))
			{
				trans.transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
			}
			Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
			sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
			
			
			sender.transform.Find("Enter").gameObject.SetActive(false);
			m_isDown = false;
		}
	}

	private void MouseEnter(GameObject sender)
	{
		if (!isMove)
		{
			// Raises sort orders to 6, 8 and 7 so the picked bottle draws above its neighbours,
			// and records it and its start position for the drop.
			sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
			sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 8;
			foreach (Transform trans in sender.transform.Find("Star"))
			{
				trans.transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
			}
			// The number's order is set by replacing its SetSortingOrder component.
			Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
			sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 7;
			
			
			moveGo = sender;
			
			original_p = sender.transform.position;
			
			sender.transform.Find("Enter").gameObject.SetActive(true);
			m_isDown = true;
		}
	}
	
	IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		m_isDown = false;
		sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		// 正確
		if (sender.name == fullGoList[clickNum - 1].name)
		{
			m_currentTestIsCorrect = true;
			parentGo.transform.Find("Up_Bottle/" + sender.name).gameObject.SetActive(false);
			sender.transform.parent = parentGo.transform;

			// Finishes once the last slot is filled: 2 drops in the first half of level 0's tests,
			// 3 otherwise.
			if ((clickNum == 2 && m_currentLevel == 0 && m_currentTest < m_maxTest/2) || clickNum == 3)
			{
				// 關閉下方的瓶子
				foreach (Transform child in parentGo.transform.Find("Down_Bottle"))
				{
					child.GetComponent<BoxCollider2D>().enabled = false;
					child.gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.3f);
				Finish();
			}
			else
			{
				// Reveals the next slot; clickNum already points to it.
				fullGoList[clickNum].gameObject.SetActive(true);
				m_duringAnimation = false;
				m_isDown = true;
			}
		}
		// 錯誤
		else
		{
			m_duringAnimation = true;
			// 關閉所有瓶子碰撞体
			foreach (Transform child in parentGo.transform.Find("Down_Bottle"))
			{
				child.GetComponent<BoxCollider2D>().enabled = false;
				// 隱藏其他瓶子
				if (child.gameObject != sender)
				{
					child.gameObject.SetActive(false);
				}
			}
			// 關閉所有牛奶
			foreach (GameObject gg in milkGoList)
			{
				gg.transform.Find("Milk").gameObject.SetActive(false);
			}
			
			// 目前點擊的按鈕物件上移至動畫所需的空物件
			GameObject go = new GameObject("Go");
			// The pivot sits at the bottle's bottom centre, so the rotations tip the bottle over
			// on its base.
			go.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y - sender.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
			go.transform.parent = parentGo.transform;
			sender.transform.parent = go.transform;
			
			// 動畫
			iTween.RotateTo(go, iTween.Hash("z", -7, "easeType", "Linear", "time", .8f));
			yield return new WaitForSeconds(.8f);
			iTween.RotateTo(go, iTween.Hash("z", 15, "easeType", "Linear", "time", .8f));
			yield return new WaitForSeconds(.8f);
			// This 1 s rotation is waited on for only 0.4 s, so the drop to the ground's Up height
			// starts while it is still turning.
			iTween.RotateTo(go, iTween.Hash("z", -70, "easeType", "Linear", "time", 1.0f));
			yield return new WaitForSeconds(.4f);
			iTween.MoveTo(go, iTween.Hash("y", groundGo.transform.Find("Up").position.y, "easeType", "Linear", "time", .7f));
			yield return new WaitForSeconds(.7f);
			iTween.RotateTo(go, iTween.Hash("z", -90, "easeType", "Linear", "time", .3f));
			yield return new WaitForSeconds(.3f);
			
			// 關閉所有並做完動畫之後要結束Section
			m_currentTestIsCorrect = false;
			
			// Moves the beacon to just left of the fallen bottle.
			p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x - 0.5f, 0f, 0f);
			yield return new WaitForSeconds(.3f);
			
			Finish();
		}
	}
	
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			// Only a success advances the test; after the first test progress is 1 / 4 = 0.25, and
			// a failure leaves m_currentTest unchanged.
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
            // 更新狀態列
            UpdateStatusBarOnSuccess(progress);
        }
		else
		{
			UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
		}
    }

	// 失敗後延遲再結束測驗
	private IEnumerator WaitOnFailure()
	{
		// Waits one second, then calls OnTestFinished.
		yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	protected override void NewTest()
	{
		// Destroying parentGo removes both bottle rows and the ground; the rebuild reuses
		// numArr[m_currentTest], so the top numbers repeat while the button order and random
		// extras are drawn again.
		Destroy(parentGo);
		BuildSectionUI();
	}
	
	private void RedoCurrentTest()
	{
		// Redo is ignored while an animation runs.
		if (m_duringAnimation) {
			return;
		}
		// 清掉正解星星
		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		// 關閉重作按鈕
		ChangeiOSConfirmButton(false);
		// 設定為尚未答對
		m_currentTestIsCorrect = false;
		// 開啟新遊戲
		NewTest();
	}
	
	private void InitBarrier()
	{
	}
}
