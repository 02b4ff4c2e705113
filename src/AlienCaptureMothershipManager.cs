/*
 * Runs a counting exercise of m_maxTest rounds, each with 1 to 20 loose balls scattered near the
 * bottom of the screen. The player can click balls into a box and pack them ten at a time into
 * tubes, then answers either by hovering and clicking a tube slot (Enter rounds) or by typing two
 * digits (Click rounds). StartAnimation fills tubes up to the answer with packed or loose balls,
 * flashes surplus or missing balls, and Finish scores the round. Start must load the prefab and
 * the per-round arrays before BuildSectionUI runs. NewTest and redo rebuild everything under the
 * Parent object, and m_duringAnimation blocks input while a coroutine is animating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class AlienCaptureMothershipManager : SectionManager
{
		//variables game object
		private GameObject parentGo;
		private GameObject buttonGo;
		/// <summary>
		/// Holds the loose balls. Its children are named "1".."n", those names serve as ball
		/// numbers, and OneChangeToTen renames balls so the numbers follow the order they were
		/// moved.
		/// </summary>
		private GameObject allBallGo;
		/// <summary>
		/// Holds the answer tubes named "1", "2"... A tube slot is recognised when its parent's
		/// parent's parent is this object.
		/// </summary>
		private GameObject tubeGo;
		/// <summary>
		/// Enter rounds only: a label showing the count currently hovered on the tubes.
		/// </summary>
		private GameObject numBorderGo;
		private GameObject whiteBgGo;
		/// <summary>
		/// Digit keypad used in Click rounds. Each key is named by the digit it types, apart from
		/// "Back".
		/// </summary>
		private GameObject keyboardGo;
		/// <summary>
		/// Click rounds only: digit slots "1" (tens) and "2" (ones), plus the "Tens" tube and
		/// "Ones" ball icons that the answer animation starts from.
		/// </summary>
		private GameObject numberGo;
		/// <summary>
		/// Box that collects clicked balls. Its count is shown in its "Num" text, and its children
		/// Tens_1 and Tens_2 are the packing tubes.
		/// </summary>
		private GameObject squareOfBallGo;
		/// <summary>
		/// Number of loose balls moved into the box this round. It is also the name given to the
		/// ball being moved.
		/// </summary>
		private int clickNum1=0;
		/// <summary>
		/// Digits typed so far, from 0 to 2. Reaching 2 starts StartAnimation.
		/// </summary>
		private int clickNum=0;
		/// <summary>
		/// Packing tubes filled with ten balls, in fill order. Balls are packed oldest first, so
		/// entry k holds the balls named k*10+1 to k*10+10.
		/// </summary>
		private List<GameObject> tens_RightList;
		/// <summary>
		/// Read by Finish on a wrong answer: false sends the player to p_beaconLeft.
		/// </summary>
		private bool isMove;

		//game variables
		private int m_maxTest = 7;
		/// <summary>
		/// Target ball count per round, from 1 to 20. It is drawn once in InitGameVariables, so a
		/// redo keeps the same count.
		/// </summary>
		private int[] numArr;  
		/// <summary>
		/// Per-round answer mode, "Enter" or "Click", chosen from the level.
		/// </summary>
		private string[] typeArr; 
		private int m_currentTest;
		private bool m_currentTestIsCorrect;
		/// <summary>
		/// True while a coroutine animates. MouseActions and RedoCurrentTest ignore input while it
		/// is set.
		/// </summary>
		private bool m_duringAnimation;
		
		private int m_currentLevel;
		
		//useful gameobject
		private GameObject m_obj;
		/// <summary>
		/// Prefab root loaded from the asset bundle. The round's sprites, tubes and keypad are
		/// cloned from its named children.
		/// </summary>
		private GameObject Section_Prefab;
		private GameObject m_iOSConfirmButton;
		/// <summary>
		/// Tablet only: the tube slot last hovered, which is committed when the confirm button is
		/// pressed.
		/// </summary>
		private GameObject m_confirmedResult;

		//variables draw

		private List<GameObject> oneBallOfSquareList;


		/// <summary>
		/// Lines currently drawn by drawBundleLines. They are destroyed and rebuilt on each redraw.
		/// </summary>
		List<VectorLine> ListLines = new List<VectorLine>();
		/// <summary>
		/// Two-point buffer that is overwritten for each line drawBundleLines creates.
		/// </summary>
		Vector2[] linePoints = new [] { Vector2.zero, Vector2.zero };
		private VectorLine line;
		/// <summary>
		/// Set once the VectorCanvas has been configured, so that setup runs only once until
		/// DestroyLines clears the flag.
		/// </summary>
		private bool draw;






		// GAME SEQUENCES
		private void Start () {
				// Order matters here. LoadAssetBundle fills Section_Prefab and InitGameVariables
				// fills numArr and typeArr, and BuildSectionUI reads all of them for test 0.
				BuildCommonUI ();

				LoadAssetBundle ();

				InitAllfont ();

				InitGameVariables ();

				m_currentTest = 0;

				BuildSectionUI ();

		}

		private void Update () {

		}

		


		

		protected override void LoadAssetBundle () {
				Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Prefab");
		}

		protected override void InitGameVariables () {
				// Levels 0 and 2 give Enter rounds, while level 1 or any level above 2 gives Click
				// rounds. The integer Random.Range excludes its upper bound, so each count is 1 to
				// 20.
				m_currentLevel = GameController.Instance.currentLevel;
				numArr = new int[m_maxTest];
				typeArr = new string[m_maxTest];
				for (int i = 0; i < m_maxTest; i++) {
						if (m_currentLevel == 0 || m_currentLevel == 2) {

								numArr [i] = UnityEngine.Random.Range (1, 21);
								typeArr [i] = "Enter";

						} else if (m_currentLevel == 1 || m_currentLevel > 2) {

								numArr [i] = UnityEngine.Random.Range (1, 21);
								typeArr [i] = "Click";

						} 
				}
			

		}

	

		private void InitAllfont () {
				Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
	
		
		}
	
		

	

		private void InitiOSConfirmButton (Vector3 pos, Vector3 scale) {
		
		}




		protected override void BuildSectionUI () {

		
				// Player position and background are reset each time a round is built.
				p_player.transform.position = new Vector3 (-9, -3.04f, 0);
				p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 99;

				GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset <Sprite> ("Section1_Bg");
				

				// Per-round state is reset here because NewTest rebuilds the round through this
				// method.
				m_duringAnimation = false;
				clickNum1=0;
				clickNum=0;

				m_obj=null;
		
			
				tens_RightList=new List<GameObject>();
				isMove=true;


				// Everything built for the round hangs under this object, so one Destroy in
				// NewTest removes the whole round.
				parentGo=new GameObject("Parent");

				GameObject whiteBarGo = GameObject.Instantiate (Section_Prefab.transform.Find ("BarBg").gameObject);
				whiteBarGo.transform.position = new Vector3 (0, 5.625f, 0);
				whiteBarGo.name = "BarBg";
				whiteBarGo.transform.parent=parentGo.transform;
				oneBallOfSquareList=new List<GameObject>();

				//设置数字键盘
				keyboardGo=GameObject.Instantiate(Section_Prefab.transform.Find("Keyboard").gameObject);
				keyboardGo.transform.parent=parentGo.transform;

				//设置一根根铅笔
				tubeGo=new GameObject("AllTube");
				tubeGo.transform.parent=parentGo.transform;
				// Click round: hide the number box's own sprite and its Chinese child, and place
				// the digit slots at local x -0.75 and 0.75. A full Tens tube is centred between
				// them at x 0 and a single Ones ball sits at x 1.5, all highlighted and not
				// clickable.
				if(typeArr[m_currentTest]=="Click"){

						//实例化数字框
						numberGo=GameObject.Instantiate(Section_Prefab.transform.Find("Number").gameObject);
						numberGo.transform.position=new Vector3(0,0.5f,0);
						numberGo.transform.parent=parentGo.transform;
						numberGo.GetComponent<SpriteRenderer>().enabled=false;
						numberGo.transform.Find("Chinese").gameObject.SetActive(false);

						numberGo.transform.Find("1").localPosition=new Vector3(-0.75f,0f,0f);
						numberGo.transform.Find("2").localPosition=new Vector3(0.75f,0f,0f);

						
						GameObject tensTube=GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
						for(int j=1;j<=10;j++){
				
								tensTube.transform.Find("Ball/"+j+"/Enter").gameObject.SetActive(true);
								tensTube.transform.Find("Ball/"+j).GetComponent<BoxCollider2D>().enabled=false;
								
						}
						tensTube.transform.parent=numberGo.transform;
						tensTube.name="Tens";
						tensTube.transform.localPosition=new Vector3((numberGo.transform.Find("1").localPosition.x+numberGo.transform.Find("2").localPosition.x)/2,1.7f,0f);
						
						GameObject oneTube=GameObject.Instantiate(Section_Prefab.transform.Find ("Tube/Ball/1").gameObject);
						oneTube.transform.Find("Enter").gameObject.SetActive(true);
						oneTube.GetComponent<BoxCollider2D>().enabled=false;
						oneTube.transform.parent=numberGo.transform;
						oneTube.name="Ones";
						oneTube.transform.localPosition=new Vector3(numberGo.transform.Find("2").localPosition.x+0.75f,-0.285f,0);
						
						// The keypad starts under the tens slot, and MouseDown slides it to the
						// slot being typed.
						keyboardGo.transform.position=new Vector3(numberGo.transform.Find("1").position.x-0.1f,-0.6f,0);
						

				}else{
						//隐藏数字键盘
						keyboardGo.SetActive(false);
						

						//设置铅笔根数
						float half=1.5f;
						// With half 1.5 and two tubes, distance is 3/3 = 1, so tubes "1" and "2"
						// sit at x -0.5 and 0.5. Their names are the tube numbers used to compute
						// the hovered count.
						int num=2;
						float distance=half*2/(num+1);
						for(int i=1;i<=num;i++){
							GameObject tempTubeGo=GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
							tempTubeGo.name=i.ToString();
							tempTubeGo.transform.position=new Vector3(-half+distance*i,2.2f,0);
							tempTubeGo.transform.parent=tubeGo.transform;

						}

						//实例化NumBorder
						numBorderGo=GameObject.Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
						numBorderGo.transform.parent=parentGo.transform;
						// Shown only while a tube slot is hovered.
						numBorderGo.SetActive(false);
				}


				

				
				//设置一堆球
				allBallGo=new GameObject("AllBall");
				allBallGo.transform.parent=parentGo.transform;
				List<GameObject> ballIst=new List<GameObject>();
				// Balls are named 1..n here, and StartAnimation later looks balls up by these
				// numbers.
				for(int i=0;i<numArr[m_currentTest];i++){
						GameObject tempBallGo=GameObject.Instantiate(Section_Prefab.transform.Find ("Ball").gameObject);
						tempBallGo.transform.parent=allBallGo.transform;
						tempBallGo.name=(i+1).ToString();
						
						ballIst.Add(tempBallGo);
				}
				// Scatter the balls inside x -7..7 and y -6..-1.4 without overlap.
				RandomTarget(ballIst,new Vector2(-7,7),new Vector2(-6,-1.4f));

				squareOfBallGo=GameObject.Instantiate(Section_Prefab.transform.Find ("SquareOfBall").gameObject);
				squareOfBallGo.transform.position=new Vector3(6.3f,0.8f,0);
				squareOfBallGo.transform.parent=parentGo.transform;
				// The box stays invisible until the first ball is moved into it.
				squareOfBallGo.GetComponent<SpriteRenderer>().enabled=false;
				
				// Build two packing tubes at 0.6 scale, Tens_1 at local x -1.3 and Tens_2 at 1.3.
				// Their slot colliders are off, and an added collider plus OnMouseAction on the
				// tube makes the whole tube one click target.
				for(int i=1;i<=2;i++){
						GameObject ii=GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
						ii.name="Tens_"+i;
						for(int j=1;j<=10;j++){
								ii.transform.Find("Ball/"+j).GetComponent<BoxCollider2D>().enabled=false;
						}
						ii.AddComponent<BoxCollider2D>();
						ii.AddComponent<OnMouseAction>();
						ii.transform.parent=squareOfBallGo.transform;
						ii.transform.localScale=new Vector3(0.6f,0.6f,0);
						ii.transform.localPosition=new Vector3(-1.3f+(i-1)*2.6f,0.5f,0);
						ii.transform.Find("Body/Left").localScale=new Vector3(1.5f,1f,1);
						ii.transform.Find("Body/Right").localScale=new Vector3(1.5f,1f,1);
						ii.transform.Find("TextPic").gameObject.SetActive(true);
						
				}
		}

		/// <summary>
		/// Places each object by rejection sampling. A random point is drawn inside the ranges,
		/// shrunk by half the object's width on both x sides and by half its height at the bottom
		/// only, and is redrawn until it clears every earlier object. Positions are stored first
		/// and applied together at the end.
		/// </summary>
		private void RandomTarget(List<GameObject> Ist,Vector2 Pos_x,Vector2 Pos_y){
			float[] arr_x=new float[Ist.Count];
			float[] arr_y=new float[Ist.Count];
			
			bool temp_b=false;
			for(int i=0;i<Ist.Count;i++){
				Vector2 np_x=new Vector2(Pos_x.x+Ist[i].GetComponent<Renderer>().bounds.size.x/2,Pos_x.y-Ist[i].GetComponent<Renderer>().bounds.size.x/2);
				Vector2 np_y=new Vector2(Pos_y.x+Ist[i].GetComponent<Renderer>().bounds.size.y/2,Pos_y.y);
				temp_b=true;
				while(temp_b){
					bool _temp=true;
					bool _x_temp=true;
					bool _y_temp=true;
					
					float item_x=UnityEngine.Random.Range(np_x.x,np_x.y);
					float item_y=UnityEngine.Random.Range(np_y.x,np_y.y);
					
					// The first object has nothing to clash with, so it is accepted at once.
					if(i==0){
						arr_x[i]=item_x;
						arr_y[i]=item_y;
						temp_b=false;
						
					}else if(i>0){
						for(int j=0;j<i;j++){
							float width_temp;
							if(Ist[i].GetComponent<Renderer>().bounds.size.x>=Ist[j].GetComponent<Renderer>().bounds.size.x){
								width_temp=Ist[i].GetComponent<Renderer>().bounds.size.x;
							}else{
								width_temp=Ist[j].GetComponent<Renderer>().bounds.size.x;
							}
							float height_temp;
							if (Ist[i].GetComponent<Renderer>().bounds.size.y>=Ist[j].GetComponent<Renderer>().bounds.size.y) {
								height_temp=Ist[i].GetComponent<Renderer>().bounds.size.y;

							}else{
								height_temp=Ist[j].GetComponent<Renderer>().bounds.size.y;
							}
							// Two objects clash only when both the x gap and the y gap fall within
							// the larger width or height plus 0.2. For example, widths 0.5 and 0.6
							// reject x gaps up to 0.8.
							if(arr_x[j]+width_temp+0.2f>=item_x&&arr_x[j]-width_temp-0.2f<=item_x){
								_x_temp=false;
							}
							if(arr_y[j]+height_temp+0.2f>=item_y&&arr_y[j]-height_temp-0.2f<=item_y){
								_y_temp=false;
							}
							if(!_x_temp&&!_y_temp){
								_temp=false;
								break;
							}
							// Reset so that each earlier object is tested on its own.
							_x_temp=true;
							_y_temp=true;
						}
					}
					if(_temp){
						
						arr_x[i]=item_x;
						arr_y[i]=item_y;
						temp_b=false;
					}
				}
			}
			for(int i=0;i<Ist.Count;i++){
				Ist[i].transform.position=new Vector3(arr_x[i],arr_y[i],0);
			}
		}

		/// <summary>
		/// Tablet input. Balls, keys and packing tubes act on release: down highlights them and
		/// records m_obj, up acts only while m_obj is set, and exit clears it, so sliding off
		/// cancels the press. Other objects, such as tube slots, are highlighted on enter and kept
		/// as m_confirmedResult, and only a down on the confirm button commits the choice.
		/// </summary>
		private void iOSMouseActions (GameObject sender, string eventString) {
				if (sender.transform.parent == allBallGo.transform || sender.transform.parent == keyboardGo.transform || sender.transform.parent==squareOfBallGo.transform) {
						if (eventString == "down") {
				
								MouseEnter (sender);
						}
				
						if (eventString == "up" && m_obj) {
								
								MouseDown (sender);
						}
				
						if (eventString == "exit" && sender == m_obj) {
				
								MouseExit (sender);
						}

				} else {
						if (sender != p_iOSConfirmButton) {
								if (eventString == "enter") {
										// Clear the highlight of the previous pending choice
										// before switching to the new one.
										if (m_confirmedResult) {
												MouseExit (m_confirmedResult);
										}
										MouseEnter (sender);
										m_confirmedResult = sender;
										ChangeiOSConfirmButton (true);
								}
				
								if (eventString == "down") {
										m_confirmedResult = sender;
								}
						}
				
						if (sender == p_iOSConfirmButton && eventString == "down") {
								MouseDown (m_confirmedResult);
								ChangeiOSConfirmButton (false);
						}
				}
		
		}

		/// <summary>
		/// Checks run in this order: animation blocks everything, the base class handles shared
		/// controls and may set p_blocked, redo is handled, and status bar children stop here. On
		/// desktop, enter maps to MouseEnter and down to MouseDown, up is ignored, and any other
		/// event counts as an exit.
		/// </summary>
		protected override void MouseActions (GameObject sender, string eventString) {
				
				if (m_duringAnimation) {
						return;
				}
		
				base.MouseActions (sender, eventString);
		
				if (p_blocked) {
						return;
				}
		
				if (sender == p_redo && eventString == "down") {
						RedoCurrentTest ();
				}
		
				if (sender.transform.parent == p_statusBar.transform) {
						return;
				}
		
				
		
				if (ResourceManager.Instance.isTablet) {
						iOSMouseActions (sender, eventString);
				} else if (eventString == "enter") {
						MouseEnter (sender);
				} else if (eventString == "down") {
						MouseDown (sender);
				} else if (eventString != "up") {
						MouseExit (sender);
				}

		}

		private void MouseDown (GameObject sender) {
			
				//点击数字键盘后的反映
				if(sender.transform.parent==keyboardGo.transform){
						// A digit key writes its name into the next slot. After the first digit,
						// the highlight and keypad move to the ones slot.
						if(sender.name!="Back"){
								clickNum++;
								numberGo.transform.Find(clickNum+"/Num").GetComponent<TextMesh>().text=sender.name;
								numberGo.transform.Find(clickNum+"/White").gameObject.SetActive(false);
								if(clickNum<2){
										numberGo.transform.Find((clickNum+1)+"/Gray").gameObject.SetActive(false);
										numberGo.transform.Find((clickNum+1)+"/White").gameObject.SetActive(true);
										keyboardGo.transform.position=new Vector3(numberGo.transform.Find((clickNum+1)+"").position.x-0.1f,keyboardGo.transform.position.y,0);
										
										// A first digit of 0 greys out and disables the 0 key, so
										// "00" cannot be typed and a typed answer is never 0.
										if(sender.name=="0"){
												keyboardGo.transform.Find ("0").GetComponent<BoxCollider2D>().enabled=false;
												keyboardGo.transform.Find ("0").GetComponent<SpriteRenderer>().color=new Vector4(1,1,1,100.0f/255.0f);
												keyboardGo.transform.Find ("0/Num").GetComponent<TextMesh>().color=new Vector4(0,0,0,100.0f/255.0f);
										}
								}
						}else if(clickNum>0){
								// Back clears the last typed digit and highlights its slot again.
								// It greys the slot after it, moves the keypad back and re-enables
								// the 0 key.
								numberGo.transform.Find(clickNum+"/Num").GetComponent<TextMesh>().text=null;
								numberGo.transform.Find(clickNum+"/White").gameObject.SetActive(true);
								keyboardGo.transform.position=new Vector3(numberGo.transform.Find(clickNum+"").position.x-0.1f,keyboardGo.transform.position.y,0);
								numberGo.transform.Find ((clickNum + 1) + "/Gray").gameObject.SetActive (true);
								numberGo.transform.Find ((clickNum + 1) + "/White").gameObject.SetActive (false);
								keyboardGo.transform.Find ("0").GetComponent<BoxCollider2D> ().enabled = true;
								keyboardGo.transform.Find ("0").GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
								keyboardGo.transform.Find ("0/Num").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 1);
								clickNum--;
						}
						// Two digits complete the answer, and StartAnimation hides the keypad.
						if(clickNum==2){
						
								StartCoroutine(StartAnimation(sender));
						}
				
				
						
						//给一根根铅笔点击事件
				}else if(sender.transform.parent==allBallGo.transform){
						// The collider is turned off so that each ball is moved into the box only
						// once.
						sender.transform.GetComponent<BoxCollider2D>().enabled=false;
						clickNum1++;
						StartCoroutine(OneChangeToTen(sender));
				
				}else if(sender.transform.parent==squareOfBallGo.transform){
						StartCoroutine(OneChangeToTen(sender));
				
				}else if(sender.transform.parent.parent.parent==tubeGo.transform){
						// A tube slot (slot, then Ball, then tube, then AllTube) commits the
						// hovered value as the Enter answer.
						numBorderGo.SetActive(false);
						StartCoroutine(StartAnimation(sender));
				}
		
		}

		private void MouseExit (GameObject sender) {
		
				// Clearing m_obj also cancels a pending tablet press.
				m_obj = null;
				//移开铅笔
				if(sender.transform.parent==keyboardGo.transform){
								sender.transform.Find("Enter").gameObject.SetActive(false);
								sender.GetComponent<SpriteRenderer>().enabled=true;
								if(sender.name=="Back"){
										sender.transform.Find("Pic").GetComponent<SpriteRenderer>().color=Vector4.one;
								}
						
				
				}else if (sender.transform.parent.parent.parent==tubeGo.transform){
						// Undo the MouseEnter highlight: every slot of the earlier tubes, plus
						// slots 1 up to this one on the hovered tube.
						int num=int.Parse(sender.transform.parent.parent.name);
						for(int i=1;i<=num;i++){
								if(i!=num){
										for(int j=1;j<=10;j++){
												tubeGo.transform.Find(i+"/Ball/"+j+"/Enter").gameObject.SetActive(false);
										}
								}else{
										for(int j=1;j<=int.Parse(sender.name);j++){
												tubeGo.transform.Find(i+"/Ball/"+j+"/Enter").gameObject.SetActive(false);
										}
								}
						}
						numBorderGo.SetActive(false);
						
				}else if(sender.transform.parent==squareOfBallGo.transform){
						sender.transform.Find("Enter").gameObject.SetActive(false);
				
				}else if(sender.transform.parent==allBallGo.transform){
						sender.transform.Find("Enter").gameObject.SetActive(false);
				}
		
		}

		private void MouseEnter (GameObject sender) {
		
				m_obj = sender;
				//悬挂在铅笔上的变化
				if(sender.transform.parent==keyboardGo.transform){
						
						sender.transform.Find("Enter").gameObject.SetActive(true);
						sender.GetComponent<SpriteRenderer>().enabled=false;
						if(sender.name=="Back"){
								sender.transform.Find("Pic").GetComponent<SpriteRenderer>().color=new Vector4(0,105.0f/255.0f,184.0f/255.0f,1);
						}
				}else if(sender.transform.parent.parent.parent==tubeGo.transform){
						// Clear both tubes first, then light every slot up to the hovered one so
						// the chosen count shows as a run of balls.
						int istNum=2;
						for(int i=1;i<=istNum;i++){
								for(int j=1;j<=10;j++){
										tubeGo.transform.Find(i+"/Ball/"+j+"/Enter").gameObject.SetActive(false);
								}
						}
				
						int num=int.Parse(sender.transform.parent.parent.name);
						for(int i=1;i<=num;i++){
								if(i!=num){
										for(int j=1;j<=10;j++){
												tubeGo.transform.Find(i+"/Ball/"+j+"/Enter").gameObject.SetActive(true);
										}
								}else{
										for(int j=1;j<=int.Parse(sender.name);j++){
												tubeGo.transform.Find(i+"/Ball/"+j+"/Enter").gameObject.SetActive(true);
										}
								}
						}
				
						// The label sits 0.55 to the left of the tube, at the hovered slot's
						// height.
						numBorderGo.transform.position = new Vector3 (sender.transform.parent.parent.position.x - 0.55f, sender.transform.position.y, 0);
						// The count is (tube - 1) * 10 + slot; for example, slot 3 of tube 2 gives
						// 13.
						numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = ((num - 1) * 10 + (int.Parse (sender.name))).ToString ();
						numBorderGo.SetActive (true);
				
				}else if(sender.transform.parent==squareOfBallGo.transform){
						sender.transform.Find("Enter").gameObject.SetActive(true);
				
				}else if(sender.transform.parent==allBallGo.transform){
						sender.transform.Find("Enter").gameObject.SetActive(true);
				}
		
		}

		private IEnumerator OneChangeToTen(GameObject sender){
				// m_duringAnimation stays set for the whole coroutine, whichever branch runs.
				m_duringAnimation=true;
				if(sender.name=="Tens_1"||sender.name=="Tens_2"){
						sender.transform.Find("Enter").gameObject.SetActive(false);
						// With ten or more balls in the box, the first ten are lifted above the
						// tube's slots and dropped in. They are reparented and removed from
						// oneBallOfSquareList, and the tube becomes a packed tube that cannot be
						// clicked again.
						if (oneBallOfSquareList.Count >= 10) {
								for(int i=0;i<10;i++){
										iTween.MoveTo(oneBallOfSquareList[i],iTween.Hash("x",sender.transform.position.x,"y",sender.transform.Find("Ball/"+(i+1)).position.y+2.8f ,"easeType", "Linear", "time", 0.3f));
										iTween.ScaleTo(oneBallOfSquareList[i],iTween.Hash("x",0.6f,"y",0.6f, "easeType", "Linear", "time", 0.3f));
								}
								yield return new WaitForSeconds(0.3f);
								// If these were the last ten balls, the box and its count are
								// hidden.
								if(oneBallOfSquareList.Count==10){
										squareOfBallGo.transform.GetComponent<SpriteRenderer>().enabled=false;
										squareOfBallGo.transform.Find("Num").gameObject.SetActive(false);
								}
								squareOfBallGo.transform.Find("Num").GetComponent<TextMesh>().text=(int.Parse(squareOfBallGo.transform.Find("Num").GetComponent<TextMesh>().text)-10)+"";
								for(int i=0;i<10;i++){
										iTween.MoveTo(oneBallOfSquareList[i],iTween.Hash("y",sender.transform.Find("Ball/"+(i+1)).position.y,"easeType", "Linear", "time", 0.3f));
								}
								yield return new WaitForSeconds(0.3f);
								
								for(int i=0;i<10;i++){
										// Index 0 is used each time because Remove shifts the rest
										// down. Scale resets to one relative to the 0.6-scaled
										// tube.
										oneBallOfSquareList[0].transform.parent = sender.transform;
										oneBallOfSquareList[0].transform.localScale=Vector3.one;
										oneBallOfSquareList.Remove(oneBallOfSquareList[0]);
								}
								sender.GetComponent<BoxCollider2D>().enabled=false;
								tens_RightList.Add(sender);
						} else if (oneBallOfSquareList.Count != 0) {
								List<Vector3> p_List=new List<Vector3>();
								for(int i=0;i<oneBallOfSquareList.Count;i++){
								
										p_List.Add (oneBallOfSquareList [i].transform.position);
										iTween.MoveTo(oneBallOfSquareList[i],iTween.Hash("x",sender.transform.position.x,"y",sender.transform.Find("Ball/"+(i+1)).position.y+2.8f,"easeType", "Linear", "time", 0.3f));
										iTween.ScaleTo(oneBallOfSquareList[i],iTween.Hash("x",0.6f,"y",0.6f, "easeType", "Linear", "time", 0.3f));
								}
								yield return new WaitForSeconds(0.3f);
								squareOfBallGo.transform.GetComponent<SpriteRenderer>().enabled=false;
								squareOfBallGo.transform.Find("Num").gameObject.SetActive(false);
							
								for(int i=0;i<oneBallOfSquareList.Count;i++){
									iTween.MoveTo(oneBallOfSquareList[i],iTween.Hash("y",sender.transform.Find("Ball/"+(i+1)).position.y,"easeType", "Linear", "time", 0.3f));
								}
								yield return new WaitForSeconds(0.3f);
							
								// Four 0.2 s steps show, hide, show and hide the markers, giving
								// two blinks.
								for(int i=0;i<4;i++){
									bool isAppear;
									if(i%2==0){
											isAppear=true;
									}else{
											isAppear=false;
									}
									for(int j=oneBallOfSquareList.Count+1;j<=10;j++){
											sender.transform.Find("Ball/"+j+"/False").gameObject.SetActive(isAppear);
									}
									yield return new WaitForSeconds(0.2f);
								}

								for(int i=0;i<oneBallOfSquareList.Count;i++){
										iTween.MoveTo(oneBallOfSquareList[i],iTween.Hash("y",sender.transform.Find("Ball/"+(i+1)).position.y+2.8f,"easeType", "Linear", "time", 0.3f));
								}
								yield return new WaitForSeconds(0.3f);
								squareOfBallGo.transform.GetComponent<SpriteRenderer>().enabled=true;
								squareOfBallGo.transform.Find("Num").gameObject.SetActive(true);
							
								for(int i=0;i<oneBallOfSquareList.Count;i++){
									iTween.MoveTo(oneBallOfSquareList[i],iTween.Hash("position",p_List[i],"easeType", "Linear", "time", 0.3f));
									iTween.ScaleTo(oneBallOfSquareList[i],iTween.Hash("x",1,"y",1, "easeType", "Linear", "time", 0.3f));
								}
								yield return new WaitForSeconds(0.3f);
							
								for(int i=0;i<oneBallOfSquareList.Count;i++){
									oneBallOfSquareList[i].transform.position=p_List[i];
									oneBallOfSquareList[i].transform.localScale=Vector3.one;
								}
						} else {
										// Empty box: every slot of the tube blinks its False
										// marker.
										for(int i=0;i<4;i++){
												bool isAppear;
												if(i%2==0){
														isAppear=true;
												}else{
														isAppear=false;
												}
												for(int j=1;j<=10;j++){
														sender.transform.Find("Ball/"+j+"/False").gameObject.SetActive(isAppear);
												}
												yield return new WaitForSeconds(0.2f);
										}

						}
				
				}else{
						// Swap names with the ball currently called clickNum1, so balls in the box
						// are numbered in the order they were moved. For example, if the third
						// ball moved is named 7, it becomes 3 and the old ball 3 becomes 7.
						allBallGo.transform.Find(clickNum1+"").name=sender.name;
						sender.name=clickNum1+"";
					  
						sender.transform.Find("Enter").gameObject.SetActive(false);
						sender.GetComponent<SpriteRenderer>().sprite=Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
						squareOfBallGo.transform.GetComponent<SpriteRenderer>().enabled=true;
						squareOfBallGo.transform.Find("Num").gameObject.SetActive(true);
						// The target is random within the box bounds, inset by half a ball plus
						// 0.03, with y never below 0.657.
						float X_min=squareOfBallGo.transform.position.x-squareOfBallGo.GetComponent<SpriteRenderer>().bounds.size.x/2+sender.GetComponent<SpriteRenderer>().bounds.size.x/2+0.03f;
						float X_max=squareOfBallGo.transform.position.x+squareOfBallGo.GetComponent<SpriteRenderer>().bounds.size.x/2-sender.GetComponent<SpriteRenderer>().bounds.size.x/2-0.03f;			
						float Y_min=0.657f;
			
						float Y_max=squareOfBallGo.transform.position.y+squareOfBallGo.GetComponent<SpriteRenderer>().bounds.size.y/2-sender.GetComponent<SpriteRenderer>().bounds.size.y/2-0.03f;
				
						float temp_y=UnityEngine.Random.Range(Y_min,Y_max);
						float temp_x=UnityEngine.Random.Range(X_min,X_max);
						iTween.MoveTo(sender,iTween.Hash("x",temp_x,"y",temp_y,"easeType", "Linear", "time", 0.3f));
						yield return new WaitForSeconds(0.3f);
						// The ball joins the box list only after its move finishes. The shown
						// count becomes 1 when the text is still empty.
						oneBallOfSquareList.Add(sender);
						string num=squareOfBallGo.transform.Find("Num").GetComponent<TextMesh>().text;
						if(num==string.Empty){
								squareOfBallGo.transform.Find("Num").GetComponent<TextMesh>().text="1";
						}else{
								squareOfBallGo.transform.Find("Num").GetComponent<TextMesh>().text=(int.Parse(num)+1)+"";
						}
				}
				
				
				m_duringAnimation=false;
		}
		


		

		/// <summary>
		/// Each call redraws the connector lines: old lines are destroyed, then one line is drawn
		/// from go to each of the first length items. With isBig the line runs from 0.3 above go to
		/// 2.3 below the item, otherwise from 0.3 left of go to the item's right edge.
		/// </summary>
		private void drawBundleLines(List<GameObject> array,GameObject go ,int length,bool isBig){
			//画连线
			for (int i = 0; i < ListLines.Count; i++) {
				VectorLine.Destroy(ListLines);
			}
				ListLines.Clear();
				
				
				for(int i=0;i<length;i++){
						if(isBig){
								linePoints[0] = new Vector2 (go.transform.position.x, go.transform.position.y + 0.3f);
								linePoints[1] = new Vector2 (array[i].transform.position.x, array[i].transform.position.y - 2.3f);
						}else{
								linePoints[0] = new Vector2 (go.transform.position.x - 0.3f, go.transform.position.y);
								linePoints[1] = new Vector2 (array[i].transform.position.x+array[i].transform.GetComponent<SpriteRenderer>().bounds.size.x/2, array[i].transform.position.y);
						}
						line = new VectorLine ("Line", linePoints, null, 0.05f);
						line.SetColor (new Vector4 (255.0f/255.0f, 197.0f/255.0f, 45.0f/255.0f, 1));
						line.Draw ();
						ListLines.Add (line);
				}
				// The first time VectorCanvas exists, it is switched to world space with sorting
				// order 2 so the lines use world coordinates.
				if (GameObject.Find ("VectorCanvas") && !draw) {
						draw = true;
						var canvas = GameObject.Find ("VectorCanvas");
						canvas.GetComponent <Canvas>().renderMode=RenderMode.WorldSpace;
						canvas.GetComponent <Canvas>().sortingOrder=2;
				}
		}
		/// <summary>
		/// Clearing draw lets the next drawBundleLines configure the canvas again.
		/// </summary>
		private void DestroyLines(){
				draw=false;
				VectorLine.Destroy(ListLines);
		}
		//动画
		private IEnumerator StartAnimation(GameObject sender){
				// Plays out the chosen answer s_num against the round's count right_num, then sets
				// m_currentTestIsCorrect and calls Finish.
				m_duringAnimation=true;

				int s_num=0;//该动画的总数
				if(typeArr[m_currentTest]=="Enter"){
						s_num= int.Parse(numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text);
				}else{
						
						// Digits are joined before parsing, so "1" and "3" give 13, and "0" and
						// "7" give 7.
						s_num=int.Parse(numberGo.transform.Find("1/Num").GetComponent<TextMesh>().text+numberGo.transform.Find("2/Num").GetComponent<TextMesh>().text);
				}
				
				
				int right_num=numArr[m_currentTest];//正确数量
				int allOfTubeNum=2;//一共有多少根铅笔
				int oneBallNum=right_num;
				if(typeArr[m_currentTest]=="Click"){
						keyboardGo.SetActive(false);
						numberGo.transform.Find("Chinese").gameObject.SetActive(false);
						numberGo.GetComponent<SpriteRenderer>().enabled=false;
				
						// Tubes needed are (s_num-1)/10+1, so 13 and 20 both need 2 and 7 needs 1.
						// Half and distance set the spacing; for example, 2 tubes give half 0.75
						// and distance 0.5.
						int h_num=(s_num-1)/10+1;
						float half=0.75f*h_num/2;//根数
						float distance=half*2/(h_num+1);
				
						List<GameObject> t_List=new List<GameObject>();
						List<Vector3> p_List=new List<Vector3>();
						for(int i=1;i<=h_num;i++){
								GameObject gg=GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
								if(i!=h_num){
										
										
								}else{
										//最后一根铅笔
										if(s_num%10!=0){
												// A partial last tube is shortened to remainder/10
												// of its body height. Its Up cap moves to the body
												// top and slots above the remainder are hidden.
												gg.transform.Find("Body").localScale=new Vector3(1,(s_num%10)*0.1f,0);
												gg.transform.Find("Up").position=new Vector3(gg.transform.Find("Up").position.x,gg.transform.Find("Body/Left").position.y+gg.transform.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y/2,0);
												for(int j=(s_num%10)+1;j<=10;j++){
														gg.transform.Find("Ball/"+j).gameObject.SetActive(false);
												}
										}
								}
								foreach(Transform item in gg.transform.Find("Ball")){
										item.GetComponent<BoxCollider2D>().enabled=false;
										item.Find("Enter").gameObject.SetActive(true);
								}
			
								gg.name=i+"";
								// Full tubes line up leftwards from the Tens icon. For 13, tube 1
								// sits on the Tens icon and tube 2 moves to the Ones icon; for 20,
								// the tubes sit at Tens x - 0.5 and Tens x.
								float x_x=numberGo.transform.Find("Tens").position.x-distance*(h_num-i-1);
						 
								if(s_num%10==0){
										x_x=numberGo.transform.Find("Tens").position.x-distance*(h_num-i);
								}
			 
								gg.transform.position=new Vector3(x_x,2.2f,0);
			
								if(i==h_num&&s_num%10!=0){
										gg.transform.position=new Vector3(numberGo.transform.Find("Ones").position.x,2.2f,0);
								}
								gg.transform.parent=tubeGo.transform;
								// Tubes are built hidden and revealed by the animation below,
								// while p_List keeps each final position.
								gg.SetActive(false);
								t_List.Add(gg);
								p_List.Add(gg.transform.position);
						}
						//十根铅笔计算和动画
						if(s_num>=10){
								iTween.MoveTo(numberGo.transform.Find ("1").gameObject, iTween.Hash ("y", -0.7f, "easeType", "Linear", "time", 0.5f));
								yield return new WaitForSeconds (0.7f);
								// Number of full tubes to animate: all tubes when s_num is a
								// multiple of ten, otherwise all but the last.
								int temp_h_b=t_List.Count-1;
								float t_time=0.8f;
								if(s_num%10==0){
										temp_h_b=t_List.Count;
								}
								numberGo.transform.Find ("Tens").gameObject.SetActive (false);

								// Each tube starts on the Tens icon, then slides out to its place.
								foreach (GameObject gg in t_List) {
										gg.transform.position = new Vector3 (numberGo.transform.Find ("Tens").position.x, gg.transform.position.y, 0);
								}
								for(int i=0;i<temp_h_b;i++){
										t_List[i].SetActive(true);
										iTween.MoveTo(t_List[i],iTween.Hash("position",p_List[i],"easeType", "Linear", "time", t_time));
								}
								// t_time/0.01 gives about 80 redraws, one every 0.01 s, so the
								// lines follow the tubes during their 0.8 s move.
								for (int i = 0; i < t_time/0.01f; i++) {
									drawBundleLines (t_List, numberGo.transform.Find ("1/Num").gameObject, temp_h_b, true);
									
										yield return new WaitForSeconds (0.01f);
								}
								yield return new WaitForSeconds (0.5f);

								DestroyLines ();
								numberGo.transform.Find ("1").gameObject.SetActive (false);
								//一根铅笔计算和动画
								if (s_num % 10 != 0) {
								
										iTween.MoveTo(numberGo.transform.Find("2").gameObject,iTween.Hash("x",3f,"easeType", "Linear", "time", 0.5f));
										yield return new WaitForSeconds(0.7f);
					
										// The partial tube appears with its remainder balls
										// starting on the Ones icon and flying to their slots,
										// with lines drawn from the ones digit.
										GameObject gg=t_List[t_List.Count-1].gameObject;
										gg.transform.position=p_List[p_List.Count-1];
										t_List=new List<GameObject>();
										p_List=new List<Vector3>();
					
										for(int i=1;i<=s_num%10;i++){
												t_List.Add(gg.transform.Find("Ball/"+i).gameObject);
												p_List.Add(gg.transform.Find("Ball/"+i).position);
												gg.transform.Find("Ball/"+i).position=numberGo.transform.Find("Ones").position;
										}
										gg.SetActive(true);
					
					
										for(int i=0;i<t_List.Count;i++){
												iTween.MoveTo(t_List[i],iTween.Hash("position",p_List[i],"easeType", "Linear", "time", 0.8f));
										}
					
					
				
										for (int i = 0; i < t_time/0.01f; i++) {
											drawBundleLines (t_List, numberGo.transform.Find ("2/Num").gameObject, t_List.Count, false);
											
												yield return new WaitForSeconds (0.01f);
										}
										yield return new WaitForSeconds (0.5f);
										DestroyLines ();
										numberGo.transform.Find ("1").gameObject.SetActive (false);
										
								} else {
										// No remainder: the ones digit slides onto the Ones icon
										// and both fade out.
										iTween.MoveTo(numberGo.transform.Find("2").gameObject,iTween.Hash("position",numberGo.transform.Find("Ones").position,"easeType", "Linear", "time", 0.5f));
										iTween.ColorTo(numberGo.transform.Find("2/Num").gameObject,iTween.Hash("a",0,"easeType", "Linear", "time", 0.5f));
										iTween.ColorTo(numberGo.transform.Find("Ones").gameObject,iTween.Hash("a",0,"easeType", "Linear", "time", 0.5f));
										yield return new WaitForSeconds (0.5f);
								}
								
				
						}else{
								//跳过十根铅笔部分
								float t_time=0.8f;
								// Below ten there is no full tube. The tens digit slides onto the
								// Tens icon and fades with it, then the ones sequence runs.
								iTween.MoveTo(numberGo.transform.Find("1").gameObject,iTween.Hash("position",numberGo.transform.Find("Tens").position,"easeType", "Linear", "time", 0.5f));
								iTween.ColorTo(numberGo.transform.Find("1/Num").gameObject,iTween.Hash("a",0,"easeType", "Linear", "time", 0.5f));
								iTween.ColorTo(numberGo.transform.Find("Tens").gameObject,iTween.Hash("a",0,"easeType", "Linear", "time", 0.5f));
								yield return new WaitForSeconds (0.5f);

								iTween.MoveTo(numberGo.transform.Find("2").gameObject,iTween.Hash("x",3f,"easeType", "Linear", "time", 0.5f));
								yield return new WaitForSeconds(0.7f);
								GameObject gg=t_List[t_List.Count-1].gameObject;
								gg.transform.position=p_List[p_List.Count-1];
								t_List=new List<GameObject>();
								p_List=new List<Vector3>();
				
								for(int i=1;i<=s_num%10;i++){
										t_List.Add(gg.transform.Find("Ball/"+i).gameObject);
										p_List.Add(gg.transform.Find("Ball/"+i).position);
										gg.transform.Find("Ball/"+i).position=numberGo.transform.Find("Ones").position;
								}
								gg.SetActive(true);
				
				
								for(int i=0;i<t_List.Count;i++){
										iTween.MoveTo(t_List[i],iTween.Hash("position",p_List[i],"easeType", "Linear", "time", 0.8f));
								}
				
								for (int i = 0; i < t_time/0.01f; i++) {
									drawBundleLines (t_List, numberGo.transform.Find ("2/Num").gameObject, t_List.Count, false);

										yield return new WaitForSeconds (0.01f);
								}
								yield return new WaitForSeconds (0.5f);
								DestroyLines ();
								numberGo.transform.Find ("1").gameObject.SetActive (false);
						}
			
				
						numberGo.SetActive(false);
				
				}else{
						// Enter round: pp_tf is the clicked slot's tube. Later tubes are hidden
						// and, unless the value is a multiple of ten, the tube is cut down to the
						// chosen slot.
						Transform pp_tf=sender.transform.parent.parent;
						for(int i=int.Parse(pp_tf.name)+1;i<=allOfTubeNum;i++){
								tubeGo.transform.Find(i+"").gameObject.SetActive(false);
						}
						if(s_num%10!=0){
								for(int i=int.Parse(sender.name)+1;i<=10;i++){
										sender.transform.parent.Find(i+"").gameObject.SetActive(false);
								}
								pp_tf.Find("Body").localScale=new Vector3(1,(int.Parse(sender.name))/10f,0);
								pp_tf.Find("Up").position=new Vector3(pp_tf.Find("Up").position.x,pp_tf.Find("Body/Left").position.y+pp_tf.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						
						}
				}
		
		
				//播放左边框的球球变
				int n_m;
				// n_m is the number of packed tubes used, capped by the tubes the answer needs.
				// Each one flies to the matching answer tube at full scale.
				if(tens_RightList.Count>(s_num-1)/10+1){
						n_m=(s_num-1)/10+1;
				}else{
						n_m=tens_RightList.Count;
				}
				for(int i=0;i<n_m;i++){
						iTween.ScaleTo(tens_RightList[i],iTween.Hash("x",1,"y",1, "easeType", "Linear", "time", 0.5f));
						iTween.MoveTo(tens_RightList[i],iTween.Hash("position",tubeGo.transform.Find((i+1)+"").position,"easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds(0.6f);
				}
		
				//罐子的球球动画
				int move_num;
				// Balls to move: all right_num when the answer is large enough, otherwise one past
				// the answer, so that extra ball shows what does not fit.
				if(s_num>=right_num){
						move_num=right_num;
				}else{
						move_num=s_num+1;
				}
				int m_num=0;
				// Packed tubes already stand for the first tens_RightList.Count*10 balls, so
				// moving starts after them and looks up each ball by its number name.
				for(int i=(tens_RightList.Count)*10+1;i<=move_num;i++){
				
						GameObject gg=allBallGo.transform.Find(""+i).gameObject;
						gg.GetComponent<SpriteRenderer>().sprite=Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
						// The raised sorting order keeps the flying ball in front until it reaches
						// the tube's top.
						gg.GetComponent<SpriteRenderer>().sortingOrder+=5;
						// Ball i goes to tube (i-1)/10+1, slot i%10, with 0 read as 10. For
						// example, 13 goes to tube 2 slot 3 and 20 goes to tube 2 slot 10.
						int temp_a=(i-1)/10+1;
						int temp_b=i%10;
						if(temp_b==0){
								temp_b=10;
						}
						m_num++;
				
						float estimate_time;
						float estimate_speed;
						// The first ten balls move slowly and the rest faster.
						if(m_num>10){
								estimate_time=0.2f;
								estimate_speed=15;
						}else{
								estimate_time=0.5f;
								estimate_speed=5;
						}
						
						// When the answer is a too-small multiple of ten, the extra ball has no
						// slot and is parked above the last full tube instead. For example, answer
						// 10 with 12 balls puts ball 11 above tube 1.
						if(s_num%10==0&&s_num<right_num&&i==move_num){
								iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find((temp_a-1)+"/Up").position.x,"y",tubeGo.transform.Find((temp_a-1)+"/Up").position.y+0.3f,"easeType", "Linear", "time", estimate_time));
								yield return new WaitForSeconds(estimate_time);
								gg.transform.position=new Vector3(tubeGo.transform.Find((temp_a-1)+"/Up").position.x,tubeGo.transform.Find((temp_a-1)+"/Up").position.y+0.455f,0);
								gg.GetComponent<SpriteRenderer>().sortingOrder-=5;
						
								iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find((temp_a-1)+"/Ball/10").position.x,"y",tubeGo.transform.Find((temp_a-1)+"/Ball/10").position.y+0.455f,"easeType", "Linear", "speed", estimate_speed));
						}else{
								iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find((temp_a)+"/Up").position.x,"y",tubeGo.transform.Find((temp_a)+"/Up").position.y+0.3f,"easeType", "Linear", "time", estimate_time));
								yield return new WaitForSeconds(estimate_time);
								gg.transform.position=new Vector3(tubeGo.transform.Find((temp_a)+"/Up").position.x,tubeGo.transform.Find((temp_a)+"/Up").position.y+0.3f,0);
								gg.GetComponent<SpriteRenderer>().sortingOrder-=5;
						
								iTween.MoveTo(gg,iTween.Hash("position",tubeGo.transform.Find((temp_a)+"/Ball/"+temp_b).position,"easeType", "Linear", "speed", estimate_speed));
								
						}
						
			
						// While the box is visible, its count shows right_num - i.
						if(squareOfBallGo.transform.GetComponent<SpriteRenderer>().enabled){
								squareOfBallGo.transform.Find("Num").GetComponent<TextMesh>().text=(right_num-i)+"";
						}
				}
				yield return new WaitForSeconds(1f);
				// Too many: the surplus slots move_num+1..s_num blink their False markers. For
				// example, 12 balls answered as 15 blinks slots 3 to 5 of tube 2.
				if(s_num>right_num){
						//出现差多少
						isMove=false;
						m_currentTestIsCorrect=false;
						for(int j=0;j<4;j++){
								bool appearFalse;
								if(j%2==0){
										appearFalse=true;
								}else{
										appearFalse=false;
								}
								for(int i=move_num+1;i<=s_num;i++){
										int temp_a=(i-1)/10+1;
										int temp_b=i%10;
										if(temp_b==0){
												temp_b=10;
										}
										tubeGo.transform.Find(temp_a+"/Ball/"+temp_b+"/False").gameObject.SetActive(appearFalse);
								}
								yield return new WaitForSeconds(0.2f);
						}
						
						
				}else if(s_num<right_num){
						// When the answer's tens reach the packed tube count, the extra ball
						// blinks red, tips over and falls to y -3. The player is then lined up
						// with the leftmost of that ball and the balls numbered above the answer.
						if(s_num/10>=tens_RightList.Count){
								isMove=true;
								//十根铅笔被全部摆完
								m_currentTestIsCorrect=false;
								GameObject change_ball=allBallGo.transform.Find(""+move_num).gameObject;
								for(int i=0;i<4;i++){
										if(i%2==0){
												change_ball.GetComponent<SpriteRenderer>().color=Color.red;

										}else{
												change_ball.GetComponent<SpriteRenderer>().color=Color.white;
										}
										yield return new WaitForSeconds(0.2f);
								}
								iTween.RotateTo(change_ball,iTween.Hash("z",90,"easeType", "Linear", "time",0.5f));
								iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x-0.37f,"y",change_ball.transform.position.y-0.1f,"easeType", "Linear", "time",0.5f));
								yield return new WaitForSeconds(0.5f);
								iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x-0.5f,"y",-3,"easeType", "Linear", "time",0.5f));
								yield return new WaitForSeconds(0.5f);
								change_ball.GetComponent<SpriteRenderer>().sprite=Section_Prefab.transform.Find ("Ball").GetComponent<SpriteRenderer>().sprite;
								change_ball.transform.eulerAngles=Vector3.zero;
								Vector3 mostLeft_p=change_ball.transform.position;
								for(int i=s_num+1;i<=right_num;i++){
									if(mostLeft_p.x>allBallGo.transform.Find(i+"").position.x){
											mostLeft_p=allBallGo.transform.Find(i+"").position;
									}
								}
								// This player y sets the player's bottom level with the ball
								// sprite's bottom, and p_beaconMiddle marks the ball's x.
								p_player.transform.position=new Vector3(-9,mostLeft_p.y-Section_Prefab.transform.Find ("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y/2+p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
								p_beaconMiddle.transform.position=new Vector3(mostLeft_p.x,0,0);
						}else{
								// More tubes were packed than the answer uses, so the unused balls
								// of the last used packed tube blink red. For example, answer 13
								// blinks balls 14 to 20.
								if(s_num%10!=0){
										for(int j=0;j<4;j++){
												Vector4 g_color;
					
												if(j%2==0){
														g_color=Color.red;
												}else{
														g_color=Vector4.one;
												}
												for(int i=s_num+1;i<=((s_num/10)+1)*10;i++){//错误的开始x到结束x
														tens_RightList[n_m-1].transform.Find(i+"").GetComponent<SpriteRenderer>().color=g_color;
												}
												yield return new WaitForSeconds(0.2f);
										}
					
								}
				
								// Unused packed tubes get their sorting orders set and return to
								// random ground spots at full scale.
								for(int i=n_m;i<tens_RightList.Count;i++){
										tens_RightList[i].transform.Find("Body/Left").GetComponent<SpriteRenderer>().sortingOrder=10;
										tens_RightList[i].transform.Find("Body/Right").GetComponent<SpriteRenderer>().sortingOrder=10;
										tens_RightList[i].transform.Find("Down").GetComponent<SpriteRenderer>().sortingOrder=9;
										for(int j=i*10+1;j<=(i+1)*10;j++){
												tens_RightList[i].transform.Find(j+"").GetComponent<SpriteRenderer>().sortingOrder=9;
												if(j==i*10+1){
														tens_RightList[i].transform.Find(j+"").GetComponent<SpriteRenderer>().sortingOrder=10;
												}
				
										}
					
										iTween.MoveTo(tens_RightList[i],iTween.Hash("x",-4+(i-n_m)+1.0f*UnityEngine.Random.Range(0.6f,1.0f),"y", UnityEngine.Random.Range(-3.6f,-2.5f),"easeType", "Linear", "time",0.5f));
										iTween.ScaleTo(tens_RightList[i],iTween.Hash("x",1,"y",1,"easeType", "Linear", "time",0.5f));
								}
								yield return new WaitForSeconds(0.5f);
								
				
				
								if(tens_RightList.Count*10+1<=right_num){
										for(int i=tens_RightList.Count*10+1;i<=right_num;i++){
												GameObject gg=allBallGo.transform.Find(i+"").gameObject;
												// Balls above y 0 are still in the box and are
												// scattered back to the ground.
												if(gg.transform.position.y>0){
														iTween.MoveTo(gg,iTween.Hash("x",UnityEngine.Random.Range(-6f,6f),"y",UnityEngine.Random.Range(-5.4f,-1.4f),"easeType", "Linear", "time",0.5f));
												}
						
										}
										yield return new WaitForSeconds(0.5f);
								}
				
								// Find the leftmost leftover, whether a loose ball or a packed
								// tube, starting from x 8. isLarge records whether it is a tube,
								// which decides how the player is lined up.
								bool isLarge=true;
								Vector3 mostLeft_p=new Vector3(8,0,0);
								for(int i=tens_RightList.Count*10+1;i<=right_num;i++){
										
										if(mostLeft_p.x>allBallGo.transform.Find(i+"").position.x){
												mostLeft_p=allBallGo.transform.Find(i+"").position;
												isLarge=false;
										}
								}
								for(int i=n_m;i<tens_RightList.Count;i++){
								
										if (mostLeft_p.x > tens_RightList [i].transform.position.x) {
												mostLeft_p = tens_RightList [i].transform.position;
												isLarge = true;
										}
								}
				
								if(isLarge){
										p_player.transform.position=new Vector3(-9f,mostLeft_p.y-0.7f,0);
								}else{
										p_player.transform.position=new Vector3(-9,mostLeft_p.y-Section_Prefab.transform.Find ("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y/2+p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
								}
								p_beaconMiddle.transform.position=new Vector3(mostLeft_p.x,0,0);
								// An x still at 8 means no leftover was found, so isMove is
								// cleared.
								if(p_beaconMiddle.transform.position.x==8){
										isMove=false;
								}
						
						}
						print(1);
						
				}else{
						m_currentTestIsCorrect=true;
				}
				yield return new WaitForSeconds(0.5f);
				Finish();
		}

		private void Finish () {
		
				if (m_currentTestIsCorrect) {
				
						m_currentTest++;
				
						// Progress after the round; for example, 3 of 7 gives about 0.43.
						float i = (float)m_currentTest / (float)m_maxTest;
				
						UpdatePlayerOnSuccess ();
				
						UpdateStatusBarOnSuccess (i);
				
				} else {
				
						UpdatePlayerOnFailure ();
				
						UpdateStatusBarOnFailure ();
						// On failure with isMove false, the player ends at p_beaconLeft.
						if(!isMove){
								p_player.transform.position=p_beaconMiddle.transform.position;
								p_player.transform.position=p_beaconLeft.transform.position;
						}
				}
		
		}

		private IEnumerator WaitOnFailure () {
		
				// Waits one second, then reports the test as finished.
				yield return new WaitForSeconds (1.0f);
				
				OnTestFinished ();
		
				yield break;
		}

		private void UpdatePlayerOnFailure () {
		
				base.UpdatePlayerOnFailure ();
		
		
		}

		protected override void NewTest () {
		
				// Destroying the Parent object removes the round's objects before the same test
				// index is rebuilt.
				Destroy (parentGo);
		
				BuildSectionUI ();
		}

		private void RedoCurrentTest () {
		
				// Ignored during animations. Otherwise it clears a pending tablet choice and its
				// confirm button, then rebuilds the current round with the same ball count.
				if (m_duringAnimation) {
						return;
				}
		
				if (m_confirmedResult) {
						MouseExit (m_confirmedResult);
				}
		
				ChangeiOSConfirmButton (false);
		
				m_currentTestIsCorrect = false;
		
				
		
				NewTest ();
		}
		private void InitBarrier () {

		}
}
