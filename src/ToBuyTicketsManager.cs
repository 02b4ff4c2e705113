/*
 * Runs a ticket-buying arithmetic exercise. Each question shows ticket prices and ticket counts,
 * and the player answers by picking how many notes of each of six denominations to pay with. Start
 * generates all question data first, then builds the scene for the current question. MouseDown
 * records one pick per denomination column into priceDic. After the sixth pick, StartAnimation
 * adds up the payment, compares it as text with the hidden correct total, and Finish moves
 * progress forward or reports failure. NewTest destroys the whole parentGo hierarchy and rebuilds
 * it from dataArr at m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ToBuyTicketsManager : SectionManager {
	//导入预制件
    private GameObject Section_Prefab;
	/// <summary>
	/// Number of questions generated up front; also the denominator of the progress fraction in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7;
	private GameObject parentGo;
	//游览与成人与儿童
	private Dictionary<string, string>[] dataArr;
	//按钮面板
	private GameObject windowGo;
	//进行中排除选项
	private GameObject needExitGo;
	//待选择的价格其价格
	private Dictionary<string, int> priceDic;
	
	//点击次数
	private int clickNum;
	/// <summary>
	/// Chinese numerals one through nine, numbered from 1.
	/// </summary>
	private enum chineseText{一=1,二,三,四,五,六,七,八,九};
	
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private GameObject m_obj;
	
	//iOS版本
	private GameObject  m_iOSConfirmButton;
	private GameObject  m_confirmedResult;

    // Initialization
	void Start () {
		// Order matters here. LoadAssetBundle must set Section_Prefab, and InitGameVariables must
		// fill dataArr, before BuildSectionUI instantiates from the prefab and reads dataArr[0].
		BuildCommonUI();
        LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update () {
		
	}
	
	protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section6_Prefab");
    }
	
	
	/// <summary>
	/// Builds every question in advance. Level 0 asks for adult tickets only (type "1"), level 1
	/// fixes the adult count at one, and any other level randomises both counts from 1 to 9.
	/// </summary>
	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		dataArr = new Dictionary<string, string>[m_maxTest];
		for(int i=0;i<m_maxTest;i++){
			Dictionary<string, string> data = new Dictionary<string, string> ();
			// The integer Random.Range excludes the maximum, so this draws 10 to 99 and then
			// rounds down to an even number. For example, 37 becomes 18*2 = 36, so the child price
			// of 18 is exact.
			int normalPrice = Random.Range(10,100)/2*2;
			int childrenPrice = normalPrice/2;
			int normalNum =  Random.Range(1,10);
			if(m_currentLevel == 1){
				normalNum = 1;
			}
			int childrenNum =  Random.Range(1,10);
			data.Add("normalPrice",normalPrice + "");
			data.Add("childrenPrice", childrenPrice + "");
			data.Add("normalNum", normalNum + "");
			data.Add("childrenNum", childrenNum + "");
			if(m_currentLevel == 0){
				data.Add("type", "1");
			}else{
				data.Add("type", "2");
			}
			dataArr[i] = data;
		}
	}
	
	private void InitAllfont(){
	}
	
	//获取当前ios按钮的信息
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale){ 
	}
	
	protected override void BuildSectionUI()
	{
		// Resets per-question state, so calling it again after Destroy(parentGo) starts a question
		// fresh with no clicks and an empty priceDic.
		p_player.transform.position = new Vector3(-9f,-3.8f,0);
		m_duringAnimation = false;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section6_Bg");
		//整个物体群
		parentGo = new GameObject("Parent");
		//清空点击次数
		clickNum = 0;
		//初始化需要刷新的按钮
		priceDic = new Dictionary<string, int>();
		//提前读取该局游戏数据
		Dictionary<string, string> dataDic = dataArr[m_currentTest];
		//实例化右侧信息框
		windowGo = Instantiate(Section_Prefab.transform.Find("Window").gameObject);
		string type = dataDic["type"];
		if (type == "1"){
			windowGo.transform.Find("Condition").GetComponent<TextMesh>().text = dataDic["normalNum"] + "张成人票";
			// Computes the correct total and stores it in a hidden label. For example, 3 adult
			// tickets at 36 gives 108. StartAnimation later clones this label and compares its
			// text with the player's sum.
			windowGo.transform.Find("NeedPrice/Num").GetComponent<TextMesh>().text = (int.Parse(dataDic["normalNum"]) * int.Parse(dataDic["normalPrice"])) + "";
		}else{
			windowGo.transform.Find("Condition").GetComponent<TextMesh>().text = dataDic["normalNum"] + "张成人票, " + dataDic["childrenNum"] + "张儿童票";
			// Example: 3×36 + 4×18 = 108 + 72 = 180.
			windowGo.transform.Find("NeedPrice/Num").GetComponent<TextMesh>().text = (int.Parse(dataDic["normalNum"]) * int.Parse(dataDic["normalPrice"]) + int.Parse(dataDic["childrenNum"]) * int.Parse(dataDic["childrenPrice"])) + "";
		}
		windowGo.transform.Find("NeedPrice/Num").gameObject.SetActive(false);
		windowGo.transform.Find("Price/NormalPrice").GetComponent<TextMesh>().text = dataDic["normalPrice"] + "元/张";
		windowGo.transform.Find("Price/ChildrenPrice").GetComponent<TextMesh>().text = dataDic["childrenPrice"] + "元/张";
		
		windowGo.transform.position = new Vector3(-5.5f,1.2f,0);
		windowGo.transform.parent = parentGo.transform;
		// Each column's GameObject name is its denomination. StartAnimation parses these names to
		// multiply by the count picked.
		CreateButton("100", -2f);
		CreateButton("50", -0.2f);
		CreateButton("20", 1.6f);
		CreateButton("10", 3.4f);
		CreateButton("5", 5.2f);
		CreateButton("1", 7f);
	}
	
	/// <summary>
	/// Builds one column of ten items named "0" to "9". Item "0" sits alone at y = -4.6. Items 1 to
	/// 9 stack upward from -3.8 in steps of 0.83, so item 9 ends up at -3.8 + 0.83*8 = 2.84. An
	/// item's name is the count chosen by clicking it.
	/// </summary>
	private void CreateButton(string getName, float getX){
		//架子
		GameObject fatherGo = new GameObject(getName);
		fatherGo.transform.parent = parentGo.transform;
		for(int i=0;i<10;i++){
			GameObject childrenGo;
			if(i == 0){
				childrenGo = Instantiate(Section_Prefab.transform.Find("0").gameObject);
				childrenGo.transform.position = new Vector3(getX,-4.6f,0);
			}else{
				childrenGo = Instantiate(Section_Prefab.transform.Find(getName).gameObject);
				childrenGo.transform.position = new Vector3(getX,-3.8f+0.83f*(i-1),0);
			}
			childrenGo.transform.parent = fatherGo.transform;
			childrenGo.name = i+"";
		}
	}
	
	//iOS选择事件
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// On tablets, "enter" only previews a choice and enables the confirm button. The pick is
		// committed later, when the confirm button is pressed, by running MouseDown on the
		// remembered object.
		if(sender!=p_iOSConfirmButton){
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
		if(sender==p_iOSConfirmButton && eventString == "down"){
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
			m_confirmedResult = null;
		}
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored while a pick or the final animation is running. StartClick clears this
		// flag 0.1 s after each pick except the last.
		if (m_duringAnimation){
			return;
		}
	    base.MouseActions(sender, eventString);
		
	    if (p_blocked)
	    {
	        return;
	    }
		
	    if (sender == p_redo && eventString=="down"){
	        RedoCurrentTest();
	    }
		//状态条不响应
		
	    if (sender.transform.parent == p_statusBar.transform)
	    {
	        return;
	    }
	    
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);
			return;
		}
		
		if (eventString == "enter"){
			MouseEnter(sender);
		}
		if(eventString == "down"){
			MouseDown(sender);
		}
		if (eventString == "exit"){
			MouseExit(sender);
		}
	}
	
	/// <summary>
	/// Commits a count for one column. The column's colliders are turned off, so each column
	/// receives exactly one pick and priceDic gets one entry per denomination.
	/// </summary>
	void MouseDown(GameObject sender){
		clickNum ++;
		m_duringAnimation = true;
		MouseEnter(sender);
		for(int i=0;i<10;i++){
			sender.transform.parent.Find(i+"").GetComponent<BoxCollider2D>().enabled = false;
			// Items above the chosen count are hidden. For example, picking "3" leaves items 1 to
			// 3 visible.
			if(i > int.Parse(sender.name)){
				sender.transform.parent.Find(i+"").gameObject.SetActive(false);
			}
		}
		if(sender.name != "0"){
			sender.transform.parent.Find("0").gameObject.SetActive(false);
		}
		// Clearing this keeps MouseEnter from removing the committed column's highlight when the
		// pointer moves to another column.
		needExitGo = null;
		priceDic.Add(sender.transform.parent.name, int.Parse(sender.name));
		// Six columns means the sixth pick completes the payment and starts the evaluation.
		if(clickNum == 6){
			StartCoroutine(StartAnimation(sender));
		}else{
			Invoke("StartClick", 0.1f);
		}
	}
	
	void MouseExit(GameObject sender){
		m_obj = null;
		foreach(Transform t in sender.transform.parent){
			t.Find("Enter").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Removes the highlight from the previously hovered column, then highlights either "0" alone
	/// or items 1 through the hovered count.
	/// </summary>
	void MouseEnter(GameObject sender){
		m_obj = sender;
		if(needExitGo){
			foreach(Transform t in needExitGo.transform){
				t.Find("Enter").gameObject.SetActive(false);
			}
		}
		if(sender.name == "0"){
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}else{
			for (int i = 1;i<=int.Parse(sender.name);i++){
				sender.transform.parent.Find(i+"/Enter").gameObject.SetActive(true);
			}
		}
		needExitGo = sender.transform.parent.gameObject;
	}
	
	void StartClick(){
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Sums denomination × count over priceDic. For example, 100×1 + 20×2 + 1×3 = 143. It then
	/// animates each column's items into a single pile and shows a subtotal above each
	/// denomination.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation = true;
		int clickPrice = 0;
		List<GameObject> numList = new List<GameObject>();
		//表现使用面额道具------------------------
		//遍历使用面额
		foreach(KeyValuePair<string, int> data in priceDic){
			clickPrice += int.Parse(data.Key)*data.Value;
			if(data.Value != 0){
				// Columns with a count of zero are left in place, but they still get a subtotal
				// label of 0.
				foreach(Transform t in parentGo.transform.Find(data.Key)){
					//将所有物体移动至顶部
					iTween.MoveTo(t.gameObject, iTween.Hash("position",parentGo.transform.Find(data.Key + "/1").position,"easeType",iTween.EaseType.easeInSine,"time",0.5f));
					iTween.RotateTo(t.gameObject, iTween.Hash("z",0,"easeType","Linear","time",0.5f));
				}
			}
			
			GameObject numGo = Instantiate(Section_Prefab.transform.Find("Window/NeedPrice/Num").gameObject);
			numGo.transform.parent = parentGo.transform;
			numGo.GetComponent<TextMesh>().text = int.Parse(data.Key)*data.Value + "";
			numGo.GetComponent<TextMesh>().color = Color.black;
			numGo.transform.position = new Vector3(parentGo.transform.Find(data.Key + "/1").position.x,parentGo.transform.Find(data.Key + "/1").position.y+1,0);
			numList.Add(numGo);
			numGo.SetActive(false);
		}
		print(clickPrice);
		yield return new WaitForSeconds(0.6f);
		foreach(GameObject go in numList){
			go.SetActive(true);
		}
		for(int i=0;i<5;i++){
			GameObject numGo = Instantiate(numList[0]);
			numGo.transform.parent = parentGo.transform;
			numGo.GetComponent<TextMesh>().text = "+";
			// Columns are 1.8 apart, so an offset of 0.9 + 1.8*i puts each "+" midway between two
			// neighbouring columns.
			numGo.transform.position = new Vector3(parentGo.transform.Find("100/0").position.x+0.9f+1.8f*i,numList[0].transform.position.y,0);
			numList.Add(numGo);
		}
		
		yield return new WaitForSeconds(0.3f);
		
		GameObject numGo1 = Instantiate(numList[0]);
		numGo1.transform.parent = parentGo.transform;
		numGo1.GetComponent<TextMesh>().text = "=";
		// The "=" sign is rotated to stand vertically, so the sum reads upward toward the total
		// placed above it.
		numGo1.transform.eulerAngles = new Vector3(0,0,90);
		numGo1.transform.position = new Vector3(parentGo.transform.Find("100/0").position.x+0.9f+3.6f,numList[0].transform.position.y+1,0);
		numList.Add(numGo1);
		
		yield return new WaitForSeconds(0.3f);
		
		GameObject clickPriceGo = Instantiate(numList[0]);
		clickPriceGo.transform.parent = parentGo.transform;
		clickPriceGo.GetComponent<TextMesh>().text = clickPrice + "";
		clickPriceGo.transform.position = new Vector3(numGo1.transform.position.x,numGo1.transform.position.y+1,0);

        yield return new WaitForSeconds(0.3f);


		// A half-transparent copy stays behind as a trace while the real total moves into the
		// window's answer slot.
		GameObject fullGo = Instantiate(clickPriceGo);
		fullGo.transform.parent = parentGo.transform;
		fullGo.transform.position = clickPriceGo.transform.position;
		fullGo.GetComponent<TextMesh>().color =  new Vector4(0,0,0,0.5f);
		
		iTween.MoveTo(clickPriceGo,iTween.Hash("position",windowGo.transform.Find("NeedPrice/Num").position,"easeType","Linear","time",0.5f));
		
		yield return new WaitForSeconds(0.6f);
		
		Dictionary<string, string> dataDic = dataArr[m_currentTest];
		string type = dataDic["type"];
		//左侧成人与儿童计算
		GameObject equalLeftGo = Instantiate(numList[0]);
		Vector4 fontColor = Color.black;
		equalLeftGo.GetComponent<TextMesh>().color = fontColor;
		equalLeftGo.transform.parent = parentGo.transform;
		//设置计算文本
		if(type == "1"){//只有成年票
			equalLeftGo.GetComponent<TextMesh>().text = dataDic["normalNum"] + "×" + dataDic["normalPrice"] + "=";
		}else{
			equalLeftGo.GetComponent<TextMesh>().text = dataDic["normalNum"] + "×" + dataDic["normalPrice"] + " + " + dataDic["childrenNum"] + "×" + dataDic["childrenPrice"] + " = ";
		}
		//设置计算文本位置
		equalLeftGo.transform.position = new Vector3(fullGo.transform.position.x,2.5f,0);
		
		GameObject rightPriceGo = Instantiate(windowGo.transform.Find("NeedPrice/Num").gameObject);
		rightPriceGo.SetActive(true);
		rightPriceGo.GetComponent<TextMesh>().color = fontColor;
		rightPriceGo.transform.parent = parentGo.transform;
		//对应位置
		rightPriceGo.transform.position = new Vector3(equalLeftGo.transform.position.x + equalLeftGo.GetComponent<Renderer>().bounds.size.x/2f + rightPriceGo.GetComponent<Renderer>().bounds.size.x/2f,equalLeftGo.transform.position.y,0);

		fullGo = Instantiate(rightPriceGo);
		fullGo.GetComponent<TextMesh>().color =  new Vector4(0,0,0,0.5f);
		fullGo.transform.parent = parentGo.transform;
		fullGo.transform.position = rightPriceGo.transform.position;
		
		yield return new WaitForSeconds(0.5f);
			
		iTween.MoveTo(rightPriceGo,iTween.Hash("x",clickPriceGo.transform.position.x, "y", clickPriceGo.transform.position.y + 0.6f, "easeType","Linear","time",0.5f));
		
		yield return new WaitForSeconds(0.5f);
		//答题结束，重新修改正确答案
		if(clickPriceGo.GetComponent<TextMesh>().text == rightPriceGo.GetComponent<TextMesh>().text){
			m_currentTestIsCorrect = true;
			iTween.MoveTo(rightPriceGo,iTween.Hash("position",clickPriceGo.transform.position, "easeType","Linear","time",0.3f));
			yield return new WaitForSeconds(0.3f);
			//销毁右侧金额
			clickPriceGo.SetActive(false);
		}else{
			m_currentTestIsCorrect = false;
			iTween.MoveTo(rightPriceGo,iTween.Hash("position",clickPriceGo.transform.position, "easeType","Linear","time",0.2f));
			iTween.MoveTo(clickPriceGo,iTween.Hash("y", -5, "easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.8f);
			// On a wrong answer, the beacon is placed at the left edge of the player's dropped
			// total.
			p_beaconMiddle.transform.position = new Vector3(clickPriceGo.transform.position.x - clickPriceGo.GetComponent<Renderer>().bounds.size.x/2f,0f,0f);
		}
		Finish();
	}
	
	void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest ++;
			// Example: after the third correct answer, progress is 3/7 ≈ 0.43.
			float goalProgress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(goalProgress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure()
	{
	    base.UpdatePlayerOnFailure();
	}


	protected override void NewTest()
	{
		// m_currentTest is advanced only on a correct answer. So a rebuild after a failure or a
		// redo shows the same question again.
		Destroy(parentGo);
		BuildSectionUI();
	}
	
	
	void RedoCurrentTest(){
		// A redo during an animation is ignored, because the running coroutine would otherwise
		// keep using objects inside the destroyed parentGo.
		if (m_duringAnimation){
			return;
		}
		if(m_confirmedResult){
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	//赠送条
	private void InitBarrier()
	{
		
	}
}
