/*
 * Runs a number-line round. A target from 0 to 20 is shown on the Num label of the instantiated
 * prefab, and the player answers either by clicking a tick on the ruler or by first clicking a
 * left or right magnifier, which checks the tens digit and then zooms that half of the ruler.
 * Input arrives through MouseActions: tablet touches go through a select-then-confirm step, and PC
 * events go straight to MouseEnter, MouseDown and MouseExit. MouseDown starts FDJAnimation for a
 * magnifier, or Judge plus StartAnimation for a tick; the tick path and a failed magnifier check
 * end in Finish, which reports to the base class. The zoom is not a coroutine: FDJAnimation sets
 * _scale, and Update then calls Scale every unblocked frame until the background reaches scale 2.
 * _duringAnimation is the shared lock that makes MouseActions and RedoCurrentTest ignore input
 * while any of this plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from SectionManager, whose p_ members (player, asset bundle, redo and confirm buttons,
/// status bar, blocked flag) and UpdatePlayer and UpdateStatusBar calls it drives; the scene
/// objects are rebuilt for each question.
/// </summary>
public class NumberLineZoomManager : SectionManager {
	/// <summary>
	/// Target of the current question, taken from numArr; it is kept unchanged across a redo so the
	/// same number is asked again.
	/// </summary>
	private int _originalNum;
	private bool _change;
	/// <summary>
	/// Set when the tens digit from a magnifier matched; while it is true, Update calls Scale each
	/// frame, and Scale clears it once the zoom is complete.
	/// </summary>
	private bool _scale;			//Num变大完成
	/// <summary>
	/// Which magnifier was clicked, LeftFDJ or RightFDJ; Scale uses it to pick the half of the
	/// ruler to enlarge and the edges to keep fixed.
	/// </summary>
	private string _fdjName;		//放大镜名字
	/// <summary>
	/// While true, ChangeNumSize grows the two flying digits each frame; both animations set it,
	/// and it is cleared when the first digit reaches size 0.098.
	/// </summary>
	private bool _change1;
	/// <summary>
	/// Set by RedoCurrentTest and consumed by CreateOriginalNum, which then keeps the old target
	/// instead of reading numArr.
	/// </summary>
	private bool _reset;			//重置
	/// <summary>
	/// True once a zoom has finished; StartAnimation then skips the leading-zero display and
	/// colours a matching tens digit green early.
	/// </summary>
	private bool _isScale;			//数轴变化
	
	private GameObject _bgAndGo;	//背景带重新生成的数轴Parent
	private GameObject _headGo;		//头图片
	private GameObject _numGo;		//名字带值标
	/// <summary>
	/// Each animation instantiates this pair afresh; for values of 10 and above it holds the tens
	/// digit and the ones digit.
	/// </summary>
	private GameObject _numberGo1;	//左边数字
	private GameObject _numberGo2; //右边数字

	/// <summary>
	/// One random target per question, indexed by _currentTest; it is filled once in
	/// InitGameVariables, so values may repeat.
	/// </summary>
	private int[] numArr;
	/// <summary>
	/// Number of questions; it is also the denominator of the progress value in Finish.
	/// </summary>
	private int _maxTest = 7;

	private int _currentTest;
	private bool _currentTestIsCorrect;
	/// <summary>
	/// Input lock: while it is true, MouseActions and RedoCurrentTest return at once.
	/// </summary>
	private bool _duringAnimation;

	private int _currentLevel;
	private int[] m_upOrDown; //数轴上下翻转
	private Vector2[] m_playerPos; //player位置

	private GameObject Prefab3_1; 
	private GameObject HeadPrefab; 
	private GameObject NumberPrefab1; 
	
	private GameObject m_iOSConfirmButton;	//iPad确认按钮
	private GameObject m_confirmedResult; 	//确认的结果


	/// <summary>
	/// Order matters: prefabs must be loaded and numArr filled before BuildSectionUI instantiates
	/// Prefab3_1 and CreateOriginalNum reads numArr[_currentTest].
	/// </summary>
	private void Start() {
		this.BuildCommonUI();
		this.LoadAssetBundle();
		this.InitAllfont();
		this.InitGameVariables();
		
		this._currentTest = 0;

		this.BuildSectionUI();
	}

	/*
	 * 每帧调用方法Scale
	 */
	private void Update() {
		// Both per-frame steps pause while the base class marks input as blocked; ChangeNumSize
		// and Scale each do nothing unless their own flag is set.
		if (!this.p_blocked) {
			this.ChangeNumSize();
			this.Scale(_fdjName);
		}
	}
	
	/// <summary>
	/// Loads the three prefabs by name; BuildSectionUI, both animations and CreateNumGo instantiate
	/// them later, so this must run first.
	/// </summary>
	protected override void LoadAssetBundle() {
		this.Prefab3_1 = this.p_assetBundle.LoadAsset<GameObject>("Prefab3_1");
		this.HeadPrefab = this.p_assetBundle.LoadAsset<GameObject>("HeadPrefab");
		this.NumberPrefab1 = this.p_assetBundle.LoadAsset<GameObject>("NumberPrefab1");
	}

	protected override void InitGameVariables() {
		_currentLevel = GameController.Instance.currentLevel; //得到当前等级
		numArr = new int[_maxTest];
		for (int i = 0; i < _maxTest; i++) {
			// The int overload of Random.Range excludes the upper bound, so targets fall in 0..20,
			// matching the ticks named 0 to 20 on the ruler.
			numArr[i] = Random.Range(0, 21);
		}
	}

	private void InitAllfont() {

	
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
		
		
	}

	protected override void BuildSectionUI() {
		// The player is reset to its start spot and size for each question, since both animations
		// move it.
		this.p_player.transform.localPosition = new Vector3(-8.85f, -7.8f, 0.0f);
		this.p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

		this._isScale = false;			//一开始设为false，数轴不缩放
		this._duringAnimation = false;  //动画初始设为false
				
		//实例化一个数轴Parent
		this._bgAndGo = Instantiate(this.Prefab3_1);	
		// Needs _bgAndGo to exist already, because it writes into its Num child.
		CreateOriginalNum();
						
		//头图片长在正中间
		this._headGo = Instantiate(this.HeadPrefab);
		// Only x is set here and y comes from the prefab; MouseEnter later moves the head over the
		// hovered tick.
		this._headGo.transform.localPosition = new Vector3(-7f, this._headGo.transform.localPosition.y, 0);
		this._headGo.SetActive(false);
	}

	private void CreateOriginalNum() {
		//如果点击redo,_reset为true，不更新原始num,因为原始num不变，否则更新numArr中的num
		if (!this._reset) {
			// Example: on the third question _currentTest is 2, so the target becomes numArr[2].
			int n = numArr[_currentTest];
			this._originalNum = n;
		} else {
			this._reset = false;
		}
		
		//修改坐在车上的值
		this._bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = this._originalNum.ToString();	
	}

	/// <summary>
	/// Tablet input takes two steps. Touching a tick or magnifier only highlights it, remembers it
	/// and shows the confirm button; pressing the confirm button then runs MouseDown on the
	/// remembered object.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {
		if (sender != p_iOSConfirmButton) {
			
			// iPad touch选择结果
			if (eventString == "enter") {
				
				//隐藏鼠标图片
				this._headGo.SetActive(false);		
			
				// Touches bring no exit event, so both magnifiers are shrunk back to their resting
				// size before the newly touched object is highlighted.
				this._bgAndGo.transform.Find("Parent/NumberRuler/LeftFDJ").localScale = new Vector3(0.25f, 0.25f, 0.25f);
				this._bgAndGo.transform.Find("Parent/NumberRuler/RightFDJ").localScale = new Vector3(0.25f, 0.25f, 0.25f);
				
				MouseEnter(sender);
				
				this.m_confirmedResult = sender;
				
				//显示iOS确认按钮
				this.ChangeiOSConfirmButton(true);
			}
			
			if (eventString == "down") {
				// A press on a non-confirm object updates the remembered choice without
				// highlighting it.
				this.m_confirmedResult = sender;
			}
			
		}
		
		
		if (sender == p_iOSConfirmButton && eventString == "down" ) {
			this.MouseDown(this.m_confirmedResult);
			
			//隐藏iOS确认按钮
			this.ChangeiOSConfirmButton(false);
		}
	}
	
	/// <summary>
	/// Animations swallow all input before the base class sees it. The base handler runs next, and
	/// only if it leaves p_blocked false are redo, status-bar and answer events handled here.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (this._duringAnimation) {
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if (this.p_blocked) {
			return;
		}
		
		// -------- deal with the tag value: iPad or PC ---------
 		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		
		// Objects under the status bar are handled by the base class only and never count as
		// answers.
		if (sender.transform.parent == p_statusBar.transform) {
			return ;
		}


		if (ResourceManager.Instance.isTablet) {  // iPad
			iOSMouseActions(sender, eventString);
		} else {
		
			if (eventString == "enter") {
				MouseEnter(sender);
			} 
			else if(eventString == "down") {
				MouseDown(sender);
			}
			else {
				// Every event string other than enter and down is treated as leaving the object.
				MouseExit(sender);			
			}
		}

	}

	/// <summary>
	/// A magnifier click hides both magnifiers, so no second zoom can be started until the scene is
	/// rebuilt, and it stores the name for Scale. Any other sender is treated as a tick and judged
	/// before its animation starts.
	/// </summary>
	private void MouseDown(GameObject sender) {
		if (sender.name == "LeftFDJ" || sender.name == "RightFDJ") {
			this._fdjName = sender.name;
			this._bgAndGo.transform.Find("Parent/NumberRuler/LeftFDJ").gameObject.SetActive(false);
			this._bgAndGo.transform.Find("Parent/NumberRuler/RightFDJ").gameObject.SetActive(false);
			
			StartCoroutine(this.FDJAnimation(sender.name, 2.0f));
		} else {
			this.Judge(sender);
			StartCoroutine(this.StartAnimation(sender, 1.0f));
		}
	}

	private void MouseExit(GameObject sender) {
		if (sender.name == "LeftFDJ" || sender.name == "RightFDJ") {
			// 0.25 is the resting size of a magnifier; MouseEnter enlarges it to 0.35.
			sender.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		}
	}

	private void MouseEnter(GameObject sender) {
		if (sender.name == "LeftFDJ" || sender.name == "RightFDJ") {
			sender.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
			this._headGo.SetActive(false);
		} else {
			// For a tick, the head marker is shown and moved to the tick's x.
			this._headGo.SetActive(true);

			// head的x坐标不能和鼠标的一样, 因为它和object不在同一个层级    set the parent null and do it, then parent back
			Transform parent = sender.transform.parent;
			sender.transform.parent = null;
			this._headGo.transform.localPosition = new Vector3(sender.transform.localPosition.x,
			                                                   this._headGo.transform.localPosition.y, 0);
			sender.transform.parent = parent; 
		}
	}

	private void Judge(GameObject go) {
		// The clicked object is a child of a tick named after its value, so comparing the parent
		// name with the target text decides the answer; for example, target 14 is right only for
		// the tick named "14".
		if (go.transform.parent.name == this._originalNum.ToString()) {
			this._currentTestIsCorrect = true;
		} else {
			this._currentTestIsCorrect = false;
		}
	}
	
	/*
	 * 创建数字标识值
	 * go 是被点击的数字图片
	 * gg 是数轴放大前对应的数轴
	 */
	private void CreateNumGo(GameObject go, GameObject gg){
		// Builds a blue label showing the clicked tick's value.
		this._numGo = Instantiate(this.NumberPrefab1);
		
		string goName = go.transform.parent.name;
		this._numGo.transform.Find("Num").GetComponent<TextMesh>().text = goName;
		this._numGo.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 155.0f/255.0f, 1, 1);
		
		//放大情况下
		if (_currentLevel != 0) {
			this._numGo.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.05f;
			// Detaching the tick's Num child makes its localPosition equal to its scene position,
			// which is where the label goes; the child is reattached right away.
			Transform parent = go.transform.parent;
			Transform tem = parent.Find("Num");
			tem.parent = null;
			Vector3 pos = tem.localPosition;
			tem.parent = parent;
			this._numGo.transform.localPosition = new Vector3(pos.x, pos.y, 0);
		} else {
			// At level 0 the clicked object itself is detached to read its scene position, then
			// reattached under the tick of the same name found under gg; the label sits 0.48 below
			// it.
			go.transform.parent = null;
			Vector3 pos = go.transform.localPosition;
			go.transform.parent = gg.transform.Find(goName);
			
			this._numGo.transform.localPosition = new Vector3(pos.x, 
			                                                  pos.y - 0.48f, 0);			
		}
	}
	
	/// <summary>
	/// Example: starting from the 0.05 set by the animations, adding 0.002 per frame reaches 0.098
	/// after about 24 frames.
	/// </summary>
	private void ChangeNumSize(){
		if(this._change1){
			this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().characterSize += 0.002f;
			this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().characterSize += 0.002f;
			if( this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().characterSize >= 0.098f){
				this._change1 = false;
			}
		}
	}
	
	//拿到数轴上的背景，变大的核心在于重新绘制
	private void Scale(string fdjName){
		// Each call is one zoom step. Background and ruler grow by 0.02 in scale and are shifted
		// to keep one corner in place, then the grid and tick labels are adjusted; after enough
		// frames the check at the end stops the zoom.
		if(this._scale){
			this._duringAnimation = true;
			
			//获得当前Background的大小
			Vector3 bgWidthHigh  = this._bgAndGo.transform.Find("Parent/Bg").GetComponent<Renderer>().bounds.size;
			//获得当前NumberRuler的大小
			Vector3 rulerWidthHigh = this._bgAndGo.transform.Find("Parent/NumberRuler").GetComponent<Renderer>().bounds.size;
			GameObject bgGo = this._bgAndGo.transform.Find("Parent/Bg").gameObject;
			GameObject rulerGo = this._bgAndGo.transform.Find("Parent/NumberRuler").gameObject;
			
			Transform tt;
			if(fdjName == "LeftFDJ"){
				// The end tick of the zoomed half (0 for left, 20 for right) is detached so this
				// step's scaling does not enlarge it; it is put back at the end of the step.
				tt = rulerGo.transform.Find("0");
			}else{
				tt = rulerGo.transform.Find("20");
			}
			tt.parent = null;
			
			//绘制新的背景和数轴
			float bgScale = bgGo.transform.localScale.x;
			// Example: a background at scale 1.50 becomes 1.52, and the ruler copies the same
			// scale so the two stay aligned.
			bgGo.transform.localScale = new Vector3(bgScale + 0.02f, bgScale + 0.02f, bgScale + 0.02f);
			rulerGo.transform.localScale = bgGo.transform.localScale;
			// Left: moving by half the growth keeps the left and bottom edges where they were. If
			// the width grows from 10 to 10.2, x moves by +0.1, so the left edge x - 5 becomes x +
			// 0.1 - 5.1, unchanged. The right branch subtracts instead, keeping the right and top
			// edges fixed.
			if(fdjName == "LeftFDJ"){
				//调整背景的摆放位置
				bgGo.transform.localPosition = new Vector3(bgGo.transform.localPosition.x + 
				                                           bgGo.transform.GetComponent<Renderer>().bounds.size.x / 2 - 
				                                           bgWidthHigh.x / 2,
				                                           bgGo.transform.localPosition.y +
				                                           bgGo.transform.GetComponent<Renderer>().bounds.size.y / 2 -
				                                           bgWidthHigh.y / 2, 0);
				//调整数轴的摆放位置
				rulerGo.transform.localPosition = new Vector3(rulerGo.transform.localPosition.x + 
				                                              rulerGo.transform.GetComponent<Renderer>().bounds.size.x / 2 - 
				                                              rulerWidthHigh.x / 2,
				                                              rulerGo.transform.localPosition.y +
				                                              rulerGo.transform.GetComponent<Renderer>().bounds.size.y / 2 -
				                                              rulerWidthHigh.y / 2, 0);			
			} else {
				//调整背景的摆放位置
				bgGo.transform.localPosition = new Vector3(bgGo.transform.localPosition.x - 
				                                           bgGo.transform.GetComponent<Renderer>().bounds.size.x / 2 +
				                                           bgWidthHigh.x / 2, 
				                                           bgGo.transform.localPosition.y - 
				                                           bgGo.transform.GetComponent<Renderer>().bounds.size.y / 2 +
				                                           bgWidthHigh.y / 2, 0);
				//调整数轴的摆放位置
				rulerGo.transform.localPosition = new Vector3(rulerGo.transform.localPosition.x -
				                                              rulerGo.transform.GetComponent<Renderer>().bounds.size.x / 2 +
				                                              rulerWidthHigh.x / 2,
				                                              rulerGo.transform.localPosition.y -
				                                              rulerGo.transform.GetComponent<Renderer>().bounds.size.y / 2 +
				                                              rulerWidthHigh.y / 2, 0);
			}
			
			//重新绘制背景网格
			for(int i = 1; i < 12; i++){
				// Grid pieces Bg1 to Bg10 are placed 1.0 above the ruler's y and Bg11 0.49 above
				// it, each lifted by half its own height. Each piece is detached so its position
				// is set in scene coordinates, then reattached where it was placed.
				Transform tem = bgGo.transform.Find("Bg" + i);
				tem.parent = null;
				
				if(i < 11){
					tem.transform.localPosition = new Vector3(tem.transform.localPosition.x,
					                                          rulerGo.transform.localPosition.y + 1.0f +
					                                          tem.GetComponent<Renderer>().bounds.size.y / 2 , 0);
				}else{
					tem.transform.localPosition = new Vector3(tem.transform.localPosition.x, 
					                                          rulerGo.transform.localPosition.y + 0.49f + 
					                                          tem.GetComponent<Renderer>().bounds.size.y / 2 , 0);
				}
               

				tem.parent = bgGo.transform;			
			}
			
			//放大数字
			//根据点击的不同位置，做不一样的数字放大
			for(int i = 1; i < 10; i++){
				Transform tt1; 
				if(fdjName == "LeftFDJ"){
					// A left zoom enlarges ticks 1 to 9 and a right zoom ticks 11 to 19, by 0.009
					// per frame; tick 10 shrinks by 0.01 per frame, using its x scale for all
					// three axes.
					tt1 = rulerGo.transform.Find(i.ToString());
				}else{
					tt1 = rulerGo.transform.Find((i+10).ToString());
				}
				tt1.localScale = new Vector3(tt1.localScale.x + 0.009f, tt1.localScale.y + 0.009f, tt1.localScale.z + 0.009f);
			}
			Vector3 temp = rulerGo.transform.Find("10").localScale;
			rulerGo.transform.Find("10").localScale = new Vector3(temp.x - 0.01f, temp.x - 0.01f, temp.x - 0.01f);
		
			
			//刚刚消失的0，重新出现在放大后的数轴上
			tt.parent = rulerGo.transform;
			// Reattaching keeps the end tick's size and place in the scene; its local y is then
			// set to 0 so it sits on the ruler.
			tt.transform.localPosition = new Vector3(tt.transform.localPosition.x, 0, 0);
			
			// bgScale is the value read before this step's increment, so the final step leaves the
			// background at about 2.02 or a little more; the lock is then released and the zoom is
			// recorded in _isScale.
			if(bgScale >= 2 ){
				this._scale = false;
				this._duringAnimation = false;
				
				this._isScale = true; //表示已经进行了一次数轴变化
			}
		}
	}
	
	
	/*
	 * 起始动画
	 * 只有真正得到了正确的结果，才进行下一轮的测试
	 */
	private IEnumerator FDJAnimation(string name, float time) {
		//显示出两个大数字
		this._duringAnimation = true;
		this._numberGo1 = Instantiate(this.NumberPrefab1);
		this._numberGo2 = Instantiate(this.NumberPrefab1);
		// The left magnifier stands for tens digit 0 and shows 0 and 0 at the prefab's position.
		// The right stands for 1 and shows 1 and 0, split around tick 10, whose scene x is read by
		// briefly detaching it.
		if (name == "LeftFDJ") {
			this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().text = "0";
			this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().text = "0";
		} else {
			this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().text = "1";
			this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().text = "0";
			
			GameObject tem = this._bgAndGo.transform.Find("Parent/NumberRuler/10").gameObject;
			Transform parent = tem.transform.parent;
			tem.transform.parent = null;
			this._numberGo1.transform.localPosition = new Vector3(tem.transform.localPosition.x - 0.14f, 
			                                                      this._numberGo1.transform.localPosition.y - 0.04f, 
			                                                      0);
			this._numberGo2.transform.localPosition = new Vector3(tem.transform.localPosition.x + 0.14f, 
			                                                      this._numberGo1.transform.localPosition.y, 
			                                                      0);
			tem.transform.parent = parent;
		}
		
		this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.05f;
		this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.05f;
		this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 155.0f/255.0f, 1, 1);
		this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 155.0f/255.0f, 1, 1);
		yield return new WaitForSeconds(0.5f);
		
		// A one-digit target gets a leading zero so the display has two digits like the flying
		// pair; for example, 7 shows as 07.
		if (this._originalNum < 10) {
			this._bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = "0" + this._originalNum.ToString();	
		}
		this._numberGo1.GetComponent<SpriteRenderer>().enabled = false;
		this._numberGo2.GetComponent<SpriteRenderer>().enabled = false;
		this._change1 = true;
		// Both digits fly to the same spots StartAnimation uses, forming a two-digit number at y 3
		// while ChangeNumSize grows them.
		iTween.MoveTo(this._numberGo1, iTween.Hash("x", -0.275f, "y", 3, "time", 0.5f));
		iTween.MoveTo(this._numberGo2, iTween.Hash("x", 0.28f, "y", 3, "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		
			// The tens digit shown over the chosen magnifier is checked against the target first
			// (20 belongs to the right half); only a match lets the zoom start, and the ones digit
			// is checked later by a tick click.
			if (this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().text == (this._originalNum == 20 ? 1 : this._originalNum / 10).ToString()) {
				// This changes the text only for target 20: the right magnifier showed 1, and here
				// it becomes 2.
				this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().text = (this._originalNum / 10).ToString();
				this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 155.0f/255.0f, 1, 0.3f);
				iTween.MoveTo(this._numberGo1, iTween.Hash("y", 4.39f, "easeType","linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 200.0f/255.0f, 50/255.0f, 1);
				// The display now shows only the ones digit, with spaces where the tens digit sat;
				// for example, 14 becomes "  4". The green tens digit is parented under _bgAndGo,
				// so it is destroyed along with it.
				this._bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = "  " + (this._originalNum % 10).ToString();
				Destroy(this._numberGo2);
				this._numberGo1.transform.parent = this._bgAndGo.transform;
				
				this._duringAnimation = false;
				// Hands over to Update: Scale starts on the next unblocked frame.
				this._scale = true;
			} else {
				// Mismatch, for example target 14 with the left magnifier, where 0 is not 1: the
				// answer counts as wrong, the red digit falls to the player, the ruler parent
				// rises 2 units and Finish reports the failure.
				GameObject tem = this._bgAndGo.transform.Find("Parent").gameObject;
				this._currentTestIsCorrect = false;
				iTween.MoveTo(this._numberGo1, iTween.Hash("y", this._numberGo2.transform.localPosition.y + 0.7f,
						"time", 0.3f));
				yield return new WaitForSeconds(0.3f);
					
				Destroy(this._numberGo2);
					
				this.p_player.transform.localPosition = new Vector3(-8.85f, -4.5f, 0.0f);
					
				this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(255/255f, 100/255.0f, 100/255.0f, 1);
					
				iTween.MoveTo(this._numberGo1, iTween.Hash("y", this.p_player.transform.localPosition.y - 0.5f, "time", time));
				iTween.MoveTo(tem, iTween.Hash("y", tem.transform.localPosition.y + 2,
					"time", time));
				yield return new WaitForSeconds(time);
					
				this._numberGo1.transform.parent = this._bgAndGo.transform;
					
				this.Finish();
			}	
	}

	/// <summary>
	/// Plays the answer after Judge has set _currentTestIsCorrect; the digit split and colours
	/// depend on the tick's value and on whether a zoom happened.
	/// </summary>
	private IEnumerator StartAnimation(GameObject obj, float time) {
		this._duringAnimation = true;
		GameObject gg = this._bgAndGo.transform.Find("Parent").gameObject;
		// Parenting the head to the ruler parent makes it move with the ruler when that is raised
		// below.
		this._headGo.transform.parent = gg.transform;
	 	
		//实例化数字和数轴
		GameObject rulerGO = null;		
		rulerGO = gg.transform.Find("NumberRuler").gameObject;
	
		this._numberGo1 = Instantiate(this.NumberPrefab1);
		this._numberGo2 = Instantiate(this.NumberPrefab1);
		
		// A tick under 10 shows its single digit in both objects at the same spot. A tick of 10 or
		// above is split into tens and ones placed 0.14 either side of the tick; for example, 17
		// gives 1 and 7.
		if (int.Parse(obj.transform.parent.name) < 10) {
			this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().text = obj.transform.parent.name;
			this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().text = obj.transform.parent.name;		
		} else {
			this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().text = (int.Parse(obj.transform.parent.name) / 10).ToString();
			this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().text = (int.Parse(obj.transform.parent.name) % 10).ToString();
		}

		GameObject tem = obj.transform.parent.gameObject; 
		Transform parent = tem.transform.parent;
		tem.transform.parent = null;
		if (int.Parse(obj.transform.parent.name) >= 10) {
			this._numberGo1.transform.localPosition = new Vector3(tem.transform.localPosition.x - 0.14f, 
			                                                      this._numberGo1.transform.localPosition.y - 0.04f, 
			                                                      0);
			this._numberGo2.transform.localPosition = new Vector3(tem.transform.localPosition.x + 0.14f, 
			                                                      this._numberGo1.transform.localPosition.y, 
			                                                      0);
		} else {
			this._numberGo1.transform.localPosition = new Vector3(tem.transform.localPosition.x,
			                                                  this._numberGo1.transform.localPosition.y, 0);
			this._numberGo2.transform.localPosition = this._numberGo1.transform.localPosition;
		}
		
		this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.05f;
		this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.05f;
		this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 155.0f/255.0f, 1, 1);
		this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 155.0f/255.0f, 1, 1);
		
		tem.transform.parent = parent;
		
		// All 21 tick colliders are disabled so no further answer can be clicked until the scene
		// is replaced.
		for(int j = 0 ; j < 21; j++){
			rulerGO.transform.Find(j + "/Enter").GetComponent<BoxCollider2D>().enabled = false;
		}
		yield return new WaitForSeconds(0.5f);
		
		this._headGo.SetActive(false);
		// After a zoom, FDJAnimation has already set the display to the ones digit, so no leading
		// zero is added.
		if (this._originalNum < 10 && !this._isScale) {
			this._bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = "0" + this._originalNum.ToString();	
		}
		this._numberGo1.GetComponent<SpriteRenderer>().enabled = false;
		this._numberGo2.GetComponent<SpriteRenderer>().enabled = false;
		this._change1 = true;
		iTween.MoveTo(this._numberGo1, iTween.Hash("x", -0.275f, "y", 3, "time", 0.5f));
		iTween.MoveTo(this._numberGo2, iTween.Hash("x", 0.28f, "y", 3, "time", 0.5f));
		yield return new WaitForSeconds(0.1f);
		
		// After a zoom, a correct tens digit turns green at once; for example, target 14 and tick
		// 17 give 1 == 1.
		if (_isScale && int.Parse(obj.transform.parent.name) / 10 == _originalNum / 10) {
			this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 200.0f/255.0f, 50/255.0f, 1);
		}

		if (int.Parse(obj.transform.parent.name) < 10) {
			// For a one-digit tick the left object becomes 0, so clicking 7 shows 0 and 7.
			this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().text = "0";
		}
		yield return new WaitForSeconds(0.5f);
		
		// Correct: both digits rise onto the display at y 4.39 and turn green, the display text is
		// cleared, the ruler rises 2 units, and the player walks to x 7 before Finish.
		if(this._currentTestIsCorrect){
			iTween.MoveTo(this._numberGo1, iTween.Hash("y", 4.39f, "easeType","linear", "time", 0.5f));
			iTween.MoveTo(this._numberGo2, iTween.Hash("y", 4.39f, "easeType","linear", "time", 0.5f));
			this._numberGo1.transform.parent = this._bgAndGo.transform;
			this._numberGo2.transform.parent = this._bgAndGo.transform;
			yield return new WaitForSeconds(0.3f);
			
			this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 200.0f/255.0f, 50/255.0f, 1);
			this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 200.0f/255.0f, 50/255.0f, 1);
			yield return new WaitForSeconds(0.2f);
			
			this._bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = null;
			
			this.p_player.transform.localPosition = new Vector3(-8.85f, -4.2f, 0.0f);
			iTween.MoveTo(gg, iTween.Hash("y", gg.transform.localPosition.y + 2,
				"time", time));
			yield return new WaitForSeconds(time);
			
			//小鼠changjin向车的动画
			this.p_playerAnimator.SetInteger ("walkstatus", 1);
			iTween.MoveTo(this.p_player, iTween.Hash("x", 7, "easeType", "linear", "time", 4f));
			yield return new WaitForSeconds(3.0f);
			
			this.Finish();
		}else{
			//得到两个标识数字，和数轴上对应的两个大数字
			string temText1 = this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().text;
			string temText2 = this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().text; 
			
			//获得正确得到结果的两个数字
			string oriText1 = (this._originalNum / 10).ToString();
			string oriText2 = (this._originalNum % 10).ToString();
							
			if(oriText1 == temText1 && oriText2 != temText2){
				iTween.MoveTo(this._numberGo1, iTween.Hash("y", 4.39f, "easeType","linear", "time", 0.5f));
				iTween.MoveTo(this._numberGo2, iTween.Hash("y", this._numberGo2.transform.localPosition.y + 0.7f,
					"time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				this._bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = "  " + (_originalNum % 10).ToString();	
				this.p_player.transform.localPosition = new Vector3(-8.85f, -4.2f, 0.0f);
				this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0, 200.0f/255.0f, 50/255.0f, 1);
				this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(255/255f, 100/255.0f, 100/255.0f, 1);
				yield return new WaitForSeconds(0.5f);
				
				iTween.MoveTo(this._numberGo2, iTween.Hash("y", this.p_player.transform.localPosition.y - 0.5f, "time", time));
				iTween.MoveTo(gg, iTween.Hash("y", gg.transform.localPosition.y + 2,
					"time", time));
			}else if(oriText1 != temText1 && oriText2 != temText2){
				iTween.MoveTo(this._numberGo1, iTween.Hash("y", this._numberGo2.transform.localPosition.y + 0.7f,
					"time", 0.3f));
				iTween.MoveTo(this._numberGo2, iTween.Hash("y", this._numberGo2.transform.localPosition.y + 0.7f,
					"time", 0.3f));
				yield return new WaitForSeconds(0.3f);
				
				this.p_player.transform.localPosition = new Vector3(-8.85f, -4.2f, 0.0f);
				
				this._numberGo1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(255/255f, 100/255.0f, 100/255.0f, 1);
				this._numberGo2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(255/255f, 100/255.0f, 100/255.0f, 1);

				yield return new WaitForSeconds(0.5f);
				
				iTween.MoveTo(this._numberGo1, iTween.Hash("y", this.p_player.transform.localPosition.y - 0.5f, "time", time));
				iTween.MoveTo(this._numberGo2, iTween.Hash("y", this.p_player.transform.localPosition.y - 0.5f, "time", time));
				iTween.MoveTo(gg, iTween.Hash("y", gg.transform.localPosition.y + 2,
					"time", time));
			}
			
			// Every wrong case waits the same time, then reparents both digits under _bgAndGo, so
			// destroying it removes them, and reports the failure.
			yield return new WaitForSeconds(time);
			this._numberGo1.transform.parent = this._bgAndGo.transform;
			this._numberGo2.transform.parent = this._bgAndGo.transform;
			this.Finish();
		}				
	}

	/// <summary>
	/// Only a correct answer advances _currentTest. The progress passed on is the share of
	/// questions solved, so 3 of 7 gives about 0.43. A wrong answer leaves the index as it is, so a
	/// later rebuild reads the same slot of numArr.
	/// </summary>
	private void Finish() {
		if (this._currentTestIsCorrect) {
			//当前测试，如果回答正确
			this._currentTest++;
			
			float _progressBarValue = (float)(this._currentTest) / (float)(this._maxTest);
			
			this.UpdatePlayerOnSuccess();
			this.UpdateStatusBarOnSuccess(_progressBarValue);


		} else {
			this.UpdatePlayerOnFailure();
			this.UpdateStatusBarOnFailure();

		}
	}

	/// <summary>
	/// Waits one second and then calls OnTestFinished from the base class.
	/// </summary>
	private IEnumerator WaitOnFailure() { 
		yield return new WaitForSeconds(1.0f);
		this.OnTestFinished();
	 }
	
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	 }
	
	/// <summary>
	/// Destroys the previous question's scene objects, including digits reparented under _bgAndGo,
	/// and builds new ones; the target comes from numArr[_currentTest] unless _reset is set.
	/// </summary>
	protected override void NewTest(){ 
		Destroy(this._bgAndGo);
		Destroy(this._headGo);
		Destroy(this._numGo);

		this.BuildSectionUI();
	}

	//redo 就是认为当前是错的，重置设置，数据从原始数据重新创建，更换OriginalNum
	private void RedoCurrentTest(){
		// Ignored during animations. Otherwise the answer is marked wrong and the scene is rebuilt
		// with _reset set, so CreateOriginalNum keeps the same target.
		if (this._duringAnimation) {
			return;
		}
		
		//隐藏iOS确认按钮
		this.ChangeiOSConfirmButton(false);
		
		this._reset = true;
		this._currentTestIsCorrect = false;
		this.NewTest();
	}

	private void ResetGame() {}

	private void InitBarrier() {}
}
