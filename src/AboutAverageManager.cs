/*
 * Runs a Unity mini-game about averages. Each test is a few rows of coloured squares, and the
 * player picks a row width, either by clicking a number line or by typing on an on-screen keypad.
 * Coroutines then pour the squares into rows of that width and check whether they fill exactly as
 * many rows as the data had. Start loads the template prefab, generates all seven tests into
 * numList at once and builds the first one. NewTest and RedoCurrentTest rebuild the scene for the
 * current index. Input flows from MouseActions into MouseEnter, MouseDown and MouseExit; a
 * committing MouseDown starts StartAnimation or StartAnimation1, which end in Finish, while Update
 * draws springs whenever isChange is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one test at a time. The current test's data is numList[m_currentTest], and every scene
/// object built for it hangs under parentGo.
/// </summary>
public class AboutAverageManager : SectionManager{
	
	/// <summary>
	/// Root of every object built for the current test, so NewTest clears the scene with one
	/// Destroy. Squares are its direct children, named "1" to num_name, and the animations look
	/// them up by those names.
	/// </summary>
	private GameObject parentGo;
	private GameObject frameGo;
	/// <summary>
	/// Clone of the prefab's Arrow. It holds the DownCollider number-line markers, the FullLine
	/// cursor, the Num label and arrows, the Transfer belt and the Change lift (Up and Down) that
	/// carries squares into the frame.
	/// </summary>
	private GameObject arrowGo;
	/// <summary>
	/// Keypad and answer box, created only on odd levels: the O_ variants on level 1, the T_
	/// variants with left and right slots otherwise.
	/// </summary>
	private GameObject keyboardGo;
	private GameObject numBorderGo;
	/// <summary>
	/// One array per test, filled once in InitGameVariables. Each Vector2 is one data row: x is the
	/// square sprite index (1 to 7, distinct within a test) and y is how many squares that row has.
	/// </summary>
	private List<UnityEngine.Vector2[]> numList = new List<UnityEngine.Vector2[]>();
	/// <summary>
	/// Count of squares built by BuildSectionUI (pieces on levels 2 and up), which is also the
	/// highest square name.
	/// </summary>
	private int num_name=0;
	/// <summary>
	/// While true, Update redraws the spring between the lift parts every frame. The animations set
	/// it around each lowering and raising of the lift.
	/// </summary>
	private bool isChange = false;
	private float hight;
	private bool isWalk;
	/// <summary>
	/// Keypad presses on level 3: the first press fills the left slot and the next one fills the
	/// right slot.
	/// </summary>
	private int clickNum;
	
	/// <summary>
	/// Index into numList. Only Finish on a correct answer advances it, so a retry rebuilds the
	/// same numbers.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Number of tests generated, and the denominator of the progress fraction sent to the status
	/// bar.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an animation coroutine starts. MouseActions and RedoCurrentTest ignore input while
	/// it is true, and only BuildSectionUI clears it again.
	/// </summary>
	private bool m_duringAnimation;
	
	/// <summary>
	/// Copied from GameController. Parity picks the answer mode (even: number line, odd: keypad);
	/// levels 2 and up split each square into one piece per row.
	/// </summary>
	private int m_currentLevel;
	
	private bool m_isDown;
	/// <summary>
	/// Object pressed in the odd-level tablet flow. A later release or exit only acts if it arrives
	/// on this same object.
	/// </summary>
	private GameObject m_obj;
	
	
	/// <summary>
	/// Template container loaded from the asset bundle. Every square, frame, arrow, spring and
	/// keypad is cloned from its children, and the width of Square/1 is the unit cell width.
	/// </summary>
	private GameObject Section_Prefab ;
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Last target highlighted in the even-level tablet flow; pressing the confirm button fires
	/// MouseDown on it.
	/// </summary>
	private GameObject m_confirmedResult;

	
	// Use this for initialization
	void Start () {

		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont ();
		
		// Order matters here: BuildSectionUI clones from Section_Prefab and reads
		// numList[m_currentTest], so the asset load, test generation and index reset must all come
		// first.
		InitGameVariables();
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	/// <summary>
	/// While isChange is set, draws the spring between the lift's Up and Down parts. Which child of
	/// Spring is shown depends on their vertical gap, one step per 1.5 units.
	/// </summary>
	void Update(){
		if(!p_blocked){
			if(isChange){
				int s_num ;
				// Truncating cast: a gap of 3.2 gives 3.2 / 1.5 = 2.13, so Spring/2 is used.
				s_num = (int)((arrowGo.transform.Find("Change/Up").position.y - arrowGo.transform.Find("Change/Down").position.y)/1.5f);
				GameObject gg;
				gg = parentGo.transform.Find("Spring/"+s_num.ToString()).gameObject;
				gg.SetActive(true);
				
				float L_a = 0;
				float b = 0;
				float z = 0;
				// Change is scaled to width*0.1, so widths of 2 or less get the flatter 0.7
				// height. Wider lifts get 0.9 height and a small length trim.
				if(arrowGo.transform.Find("Change").localScale.x<=0.2f){
					if(arrowGo.transform.Find("Change").localScale.x<0.1f){
						L_a = 0.7f;
						b = 5;
						z =0;
					}else{
						L_a = 0.7f;
						b = 1;
					}
				}else{
					L_a = 0.9f;
					b = 1;
					z = -0.01f;
				}
				// Stretch L from its own position to the Up anchor point, measured in widths of
				// the template spring sprite, so the spring always reaches the moving Up part.
				gg.transform.Find("L").localScale = new Vector3(Vector3.Distance(arrowGo.transform.Find("Change/Up/Point").position,gg.transform.Find("L").position)/
				                                                Section_Prefab.transform.Find("Spring/1/L/Spring").GetComponent<SpriteRenderer>().bounds.size.x+z,L_a,1F);
				gg.transform.Find ("R").localScale = gg.transform.Find("L").localScale;
				// Slope is the vertical offset from the spring centre to the Up anchor over the
				// horizontal gap between the two anchors; Atan turns it into a tilt in degrees. R
				// copies L's length and tilt, mirrored by the 180° Y rotation.
				float tan = (arrowGo.transform.Find("Change/Up/Point").position.y - gg.transform.position.y)/(arrowGo.transform.Find("Change/Up/Point").position.x - arrowGo.transform.Find("Change/Down/Point").position.x);
				gg.transform.Find("L").eulerAngles = new Vector3(0F,0F,Mathf.Atan(tan)*180f/Mathf.PI);
				gg.transform.Find("R").eulerAngles = new Vector3(0F,180f,gg.transform.Find("L").eulerAngles.z);
				// As the gap shrinks the index drops, so the segment one above is hidden. Segment
				// 4 is the last one and has no successor to hide.
				if(s_num <4 ){
					parentGo.transform.Find("Spring/"+(s_num+1).ToString()).gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Must run before BuildSectionUI and the animations, which all clone from Section_Prefab.
	/// </summary>
	protected override void LoadAssetBundle(){
		Section_Prefab = p_assetBundle.LoadAsset("Section1_Prefab") as GameObject;
	}
	
	/// <summary>
	/// Generates all m_maxTest tests up front. Rows per test: 2 to 6 below level 2, 2 to 4 on level
	/// 2, and always 2 above that, since Random.Range's int maximum is exclusive.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		for(int q=0;q<m_maxTest;q++){
			int k ;
			if(m_currentLevel<2){
				k = UnityEngine.Random.Range (2,7);
			}else if(m_currentLevel==2){
				k = UnityEngine.Random.Range (2,5);
			}else{
				k = 2;
			}
			UnityEngine.Vector2[] m = new Vector2[k];
			List<int> use_n = new List<int>();
			// Pool of sprite indices 1 to 7. Each row removes the one it takes, so no two rows
			// share a sprite, and six rows at most never empty the pool.
			for(int i =1;i<8;i++){
				use_n.Add (i);
			}
			int sum =0;
			for(int j=0;j<k;j++){
				int x_y;
				// Below level 2 the last row is chosen so the total is a multiple of the row
				// count, which makes the average whole. That count equals k - sum % k, so it lies
				// in 1..k. Example: k=3 with first rows 4 and 7 gives sum 11, then (11/3+1)*3-11 =
				// 1, a total of 12 and an average of 4.
				if(m_currentLevel<2){
				if(j!=k-1){
					x_y = UnityEngine.Random.Range(1,10);
					sum+=x_y;
				}else{
					x_y = (sum/k+1)*k-sum;
				}
				}else{
					x_y = UnityEngine.Random.Range (1,10);
				}
				int y_e = UnityEngine.Random.Range (0,use_n.Count);
				int y = use_n[y_e];
				use_n.Remove(y);
				m[j]= new Vector2(y,x_y);
				
			}
			numList.Add(m);
		}
	}
	
	private void InitAllfont()
	{
		

	}
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	
	/// <summary>
	/// Rebuilds the whole scene for numList[m_currentTest] under a fresh parentGo: number-line
	/// markers, frame rows and squares, plus the question text and keypad on odd levels. It also
	/// clears m_duringAnimation, which the animations leave set.
	/// </summary>
	protected override void BuildSectionUI(){
		p_player.transform.localPosition = new Vector3(-9f,-4.08f,0);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("Section1_Bg")as Sprite;
		m_duringAnimation = false;

		parentGo = new GameObject("Parent");
		//创建arrow
		arrowGo = Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);

		clickNum = 0;
		// Rows of the current test; List.Length is the row count used throughout below.
		UnityEngine.Vector2[] List = numList[m_currentTest];
		arrowGo.transform.parent = parentGo.transform;
		//创建下面的点击条
		if(m_currentLevel<2){
			// Whole-square levels get ten markers, one cell width apart right of DownCollider.
			// They are named 1 to 10 so MouseEnter and MouseDown can parse the chosen width from
			// the name.
			for(int j=1;j<=10;j++){
				GameObject gg = new GameObject(j.ToString());
			
				gg.transform.position = new Vector3(arrowGo.transform.Find("DownCollider").position.x+j*
			                                    Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x,
			                                    arrowGo.transform.Find("DownCollider").position.y,
			                                    0);
				// Only even levels make markers clickable. The collider is shifted back half a
				// cell, so each marker's hit box covers the cell that ends at the marker.
				if(m_currentLevel%2==0){
					gg.AddComponent<BoxCollider2D>();
					gg.AddComponent<OnMouseAction>();
					gg.transform.GetComponent<BoxCollider2D>().offset = new Vector2(-Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x/2,0);
					gg.transform.GetComponent<BoxCollider2D>().size = new Vector2(Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x,arrowGo.transform.Find("Transfer/Transfer").GetComponent<SpriteRenderer>().bounds.size.y);
				}
				gg.transform.parent = arrowGo.transform.Find("DownCollider");
			}
		}else{
			// Piece levels get Length*10 markers spaced one piece (cell width / Length) apart, and
			// marker n means n pieces. For example, 2 rows give 20 markers half a cell apart.
			for(int k=1;k<=List.Length*10;k++){
				GameObject gg = new GameObject(k.ToString());
				
				gg.transform.position = new Vector3(arrowGo.transform.Find("DownCollider").position.x+k*
				                                    Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x/List.Length,
				                                    arrowGo.transform.Find("DownCollider").position.y,
				                                    0);
				if(m_currentLevel%2==0){
					gg.AddComponent<BoxCollider2D>();
					gg.AddComponent<OnMouseAction>();
					gg.transform.GetComponent<BoxCollider2D>().offset = new Vector2(-Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x/2/List.Length,0);
					gg.transform.GetComponent<BoxCollider2D>().size = new Vector2(Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x/List.Length,arrowGo.transform.Find("Transfer/Transfer").GetComponent<SpriteRenderer>().bounds.size.y);
				}
				gg.transform.parent = arrowGo.transform.Find("DownCollider");
			}
		}
		//创建frame
		frameGo = Instantiate(Section_Prefab.transform.Find("Frame").gameObject);
		frameGo.transform.parent = parentGo.transform;
		//为frame创建背景虚线
		GameObject alphaLineGo = new GameObject("AlphaLine");
		alphaLineGo.transform.parent = frameGo.transform;
		for(int i = 1;i<=9;i++){
			GameObject ll = Instantiate(Section_Prefab.transform.Find ("AlphaLine").gameObject);
			ll.transform.position = frameGo.transform.Find(i.ToString()+"/Sprite").position;
			ll.transform.parent = alphaLineGo.transform;
			if(i>List.Length){
				frameGo.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
		}
		// The side bars scale with the row count, e.g. 0.3 of full height for three rows.
		frameGo.transform.Find("Left").localScale = new Vector3(1,List.Length/10.0f,0);
		frameGo.transform.Find("Right").localScale = new Vector3(1,List.Length/10.0f,0);
		//创建正文。
		num_name =0;
		// Squares are named 1, 2, 3… in creation order across rows. The animations rely on these
		// names and on num_name being the last one.
		if(m_currentLevel<2){
			for(int i=0;i<List.Length;i++){
				Vector2 v_qw = List[i];
				for(int j =0;j<v_qw.y;j++){
					num_name++;
					GameObject f_n = Instantiate(Section_Prefab.transform.Find ("Square/"+v_qw.x.ToString()).gameObject);
					float x_x;
					float y_y;
					// Squares start left-aligned at FullLine, j cells in, with the extra half cell
					// placing the centre.
					x_x = arrowGo.transform.Find("FullLine").position.x + (j+0.5f)*f_n.transform.GetComponent<SpriteRenderer>().bounds.size.x;
					// Data row 0 sits at a fixed offset below frame row 1. Data row i rests on the
					// top edge of frame row i, which puts it in frame row i+1.
					if(i==0){
						y_y = frameGo.transform.Find("1").position.y - 0.44f;
					}else{
						y_y = frameGo.transform.Find(i.ToString()).position.y+frameGo.transform.Find(i.ToString()+"/Sprite").GetComponent<SpriteRenderer>().bounds.size.y/2+
							f_n.transform.GetComponent<SpriteRenderer>().bounds.size.y/2;
					}
					f_n.name = num_name.ToString();
					f_n.transform.position = new Vector3(x_x,y_y,0);
					f_n.transform.parent = parentGo.transform;
					// Odd levels hide the squares until the typed answer triggers their reveal in
					// the animation.
					if(m_currentLevel%2==1){
						f_n.SetActive(false);
					}
				}
			
			}
		}else{
			for(int i=0;i<List.Length;i++){
				Vector2 v_qw = List[i];
				// Each square becomes Length pieces of width 1/Length. A row of y squares
				// therefore has y*Length pieces, and the total is always divisible by Length.
				for(int j =0;j<v_qw.y*List.Length;j++){
					num_name++;
					GameObject f_n = Instantiate(Section_Prefab.transform.Find ("Square/"+v_qw.x.ToString()).gameObject);
					f_n.transform.localScale= new Vector3(1F/List.Length,1,1);
					float x_x;
					float y_y;
					
					x_x = arrowGo.transform.Find("FullLine").position.x + (j+0.5f)*f_n.transform.GetComponent<SpriteRenderer>().bounds.size.x;
					y_y=0;
					// Widen each piece by 0.01 after its spacing was computed from the narrower
					// width, so neighbouring pieces overlap slightly.
					f_n.transform.localScale = new Vector3(f_n.transform.localScale.x + 0.01f,1,1);
					// Only the outer edges of each whole square keep a border. The first piece of
					// every run of Length keeps Left, stretched by Length; the last keeps Right;
					// middle pieces keep none. With Length 3, pieces 1, 4 and 7 show Left and 3, 6
					// and 9 show Right.
					if((num_name-1)%List.Length==0){
						f_n.transform.Find("Right").gameObject.SetActive(false);
						f_n.transform.Find("Left").localScale = new Vector3(List.Length,1,1);
					}else if((num_name-1)%List.Length==List.Length-1){
						f_n.transform.Find("Left").gameObject.SetActive(false);
						f_n.transform.Find("Right").localScale = new Vector3(List.Length,1,1);
					}else{
						f_n.transform.Find("Left").gameObject.SetActive(false);
						f_n.transform.Find("Right").gameObject.SetActive(false);
					}
					if(i==0){
						y_y = frameGo.transform.Find("1").position.y - 0.44f;
					}else{
						y_y = frameGo.transform.Find(i.ToString()).position.y+frameGo.transform.Find(i.ToString()+"/Sprite").GetComponent<SpriteRenderer>().bounds.size.y/2+
							f_n.transform.GetComponent<SpriteRenderer>().bounds.size.y/2;
					}
					f_n.name = num_name.ToString();
					f_n.transform.position = new Vector3(x_x,y_y,0);
					f_n.transform.parent = parentGo.transform;
					if(m_currentLevel%2==1){
						f_n.SetActive(false);
					}
				}
				
			}
		}
		// Keypad levels hide the arrow and frame and list the row counts as text instead. Each
		// count is followed by a comma, except the last, which is followed by a space.
		if(m_currentLevel%2==1){
			arrowGo.transform.Find ("FullLine").gameObject.SetActive(false);
			arrowGo.SetActive(false);
			frameGo.SetActive(false);
			GameObject QQ = Instantiate(Section_Prefab.transform.Find("Question").gameObject);
			QQ.transform.parent = parentGo.transform;
			QQ.name = "Question";
			QQ.transform.position = new Vector3(0,4,0);
			// Destroy only takes effect at the end of the frame, so Find("Num") inside the loop
			// still returns the template, and its text becomes the prefix of every clone.
			Destroy(QQ.transform.Find("Num").gameObject);
			for(int j = 0;j<List.Length;j++){
				GameObject NN = Instantiate(Section_Prefab.transform.Find("Question/Num").gameObject);
				NN.name =j.ToString();
				// Entries are one unit apart, and the last one sits 0.3 left of the question's
				// centre.
				NN.transform.position = new Vector3(QQ.transform.position.x-(List.Length-j)+0.7F,QQ.transform.position.y,0);
				NN.transform.parent = QQ.transform;
				if(j<List.Length-1){
					NN.transform.GetComponent<TextMesh>().text = QQ.transform.Find("Num").GetComponent<TextMesh>().text +List[j].y.ToString()+",";
				}else{
					NN.transform.GetComponent<TextMesh>().text = QQ.transform.Find("Num").GetComponent<TextMesh>().text +List[j].y.ToString()+" ";
				}
			}
            // Level 1 gets the single-slot keypad. Other odd levels get the two-slot one, with the
            // keypad placed over the left slot and key 0 disabled and greyed for the first entry.
            if (m_currentLevel == 1)
            {
                keyboardGo = Instantiate(Section_Prefab.transform.Find("KeyBoard/O_K").gameObject);
                keyboardGo.transform.parent = parentGo.transform;

                numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder/O_N").gameObject);
                numBorderGo.transform.parent = parentGo.transform;


                keyboardGo.transform.position = new Vector3(0f, 2.5f, 0f);
                numBorderGo.transform.position = new Vector3(0f, 1.3f, 0f);
            }
            else
            {
                keyboardGo = Instantiate(Section_Prefab.transform.Find("KeyBoard/T_K").gameObject);
                keyboardGo.transform.parent = parentGo.transform;

                numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder/T_N").gameObject);
                numBorderGo.transform.parent = parentGo.transform;
                numBorderGo.transform.position = new Vector3(0f,1.05f, 0f);

                keyboardGo.transform.position = new Vector3(numBorderGo.transform.Find("L").localPosition.x, 2.5f, 0f);
               
                keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
				keyboardGo.transform.Find ("0").GetComponent<SpriteRenderer>().color = new Vector4(200/255.0F,200/255.0f,200/255.0f,200/255.0f);
            }
		}
	}


	/// <summary>
	/// Tablet input. Even levels use hover then confirm: enter highlights a target (clearing the
	/// previous one) and shows the confirm button, and pressing that button sends MouseDown for the
	/// stored target. Odd levels use press and release: down highlights the object and records
	/// m_obj, and up or exit acts only if it comes from that same object.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString){
		if(m_currentLevel%2==0){
		if(sender!=p_iOSConfirmButton){
			if(eventString=="enter"){
				if(m_confirmedResult){
					MouseExit(m_confirmedResult);
				}
				
				MouseEnter(sender);
				m_confirmedResult = sender;
				base.ChangeiOSConfirmButton(true);
			}
			if(eventString=="down"){
				m_confirmedResult = sender;
			}
		}
		if(sender==p_iOSConfirmButton){
			if(eventString=="down"){
				MouseDown(m_confirmedResult);
				base.ChangeiOSConfirmButton(false);
			}
		}
		}else{
			if(eventString=="down"){
				MouseEnter(sender);
			}
			if(eventString=="up"){
				if(m_obj==sender){
				MouseDown(sender);
				}
			}
			if(eventString=="exit"){
				if(m_obj==sender){
				MouseExit(sender);
				}
			}

		}
	}
	
	/// <summary>
	/// Entry point for all pointer events. They are dropped during animations, passed to the base
	/// class first (which can set p_blocked), and checked for redo. Events from status-bar children
	/// stop after that.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if(m_duringAnimation){
			return;
		}
		base.MouseActions(sender, eventString);
		//exit block loop
		if(p_blocked){
			return;
		}
		
		if (sender == p_redo) {
			if(eventString == "down" ){
				RedoCurrentTest();
			}
		};

		if(sender.transform.parent==p_statusBar.transform){
			return;
		}

		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);
		}else{
			// Desktop: any event other than enter or down is treated as an exit.
			if(eventString == "enter"){
				MouseEnter(sender);
			}else if (eventString == "down"){
				MouseDown(sender);
			}else{
				MouseExit(sender);
			}
		}
	}
	
	/// <summary>
	/// Commits an answer. A number-line marker (parent DownCollider) starts StartAnimation on level
	/// 0 and StartAnimation1 otherwise. Any other sender is treated as a keypad key whose name is
	/// its digit.
	/// </summary>
	private void MouseDown(GameObject sender){
		if(sender.transform.parent.name == "DownCollider"){		
			if(m_currentLevel==0){
				StartCoroutine(StartAnimation(sender));
			}else{
				StartCoroutine(StartAnimation1(sender));
			}
		}else{
			
			// clickNum counts every key press, Back included; Back then resets it to 0.
			clickNum+=1;
			// Level 1 answers with one key: that digit becomes the row width passed to
			// StartAnimation.
			if(m_currentLevel==1){
				numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
				numBorderGo.transform.GetComponent<SpriteRenderer>().enabled = false;
				numBorderGo.transform.Find ("White").gameObject.SetActive(false);
				StartCoroutine(StartAnimation(sender));
			}else if(m_currentLevel==3){
				// Back clears the left slot, moves the keypad back over it and hides Back. The
				// loop re-enables keys 1 to 4 and 6 to 9, and key 0 is disabled and greyed again.
				if(sender.name=="Back"){
					numBorderGo.transform.Find("R/White").gameObject.SetActive(false);
					numBorderGo.transform.Find("R/Gray").gameObject.SetActive(true);
					numBorderGo.transform.Find("L/White").gameObject.SetActive(true);
					numBorderGo.transform.Find("L/Num").GetComponent<TextMesh>().text = null;
					Transform s_tr = keyboardGo.transform;
					Vector3 s_o = new Vector3(numBorderGo.transform.Find("L").localPosition.x, 2.5f, 0f);
					keyboardGo.transform.position = s_o;
					s_tr.position = s_o;
					keyboardGo.transform.Find("Back").gameObject.SetActive(false);
					clickNum =0;
					for(int g=0;g<10;g++){
						if(g!=0&&g!=5){
							keyboardGo.transform.Find(g.ToString()).GetComponent<BoxCollider2D>().enabled = true;
							keyboardGo.transform.Find(g.ToString()).GetComponent<SpriteRenderer>().color = Vector4.one;
						}
					}
					keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
					keyboardGo.transform.Find ("0").GetComponent<SpriteRenderer>().color = new Vector4(200/255.0F,200/255.0f,200/255.0f,200/255.0f);
				}else if(clickNum ==1){
					numBorderGo.transform.Find("R/White").gameObject.SetActive(true);
					numBorderGo.transform.Find("R/Gray").gameObject.SetActive(false);
					numBorderGo.transform.Find("L/White").gameObject.SetActive(false);
					numBorderGo.transform.Find("L/Num").GetComponent<TextMesh>().text = sender.name;
					keyboardGo.transform.Find("Back").gameObject.SetActive(true);
					Transform s_tr = keyboardGo.transform;
					Vector3 s_o = new Vector3(numBorderGo.transform.Find("R").localPosition.x, 2.5f, 0f);
					keyboardGo.transform.position =s_o;
					s_tr.position = s_o;
					for(int g=0;g<10;g++){
						if(g!=0&&g!=5){
							keyboardGo.transform.Find(g.ToString()).GetComponent<BoxCollider2D>().enabled = false;
							keyboardGo.transform.Find(g.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(200/255.0F,200/255.0f,200/255.0f,200/255.0f);
						}else{
							keyboardGo.transform.Find(g.ToString()).GetComponent<BoxCollider2D>().enabled = true;
							keyboardGo.transform.Find(g.ToString()).GetComponent<SpriteRenderer>().color = Vector4.one;
						}
					}
				}else{
					numBorderGo.transform.Find("R/Num").GetComponent<TextMesh>().text = sender.name;
					numBorderGo.transform.Find("R/White").gameObject.SetActive(false);
					keyboardGo.SetActive(false);
					numBorderGo.transform.GetComponent<SpriteRenderer>().enabled = false;
					StartCoroutine(StartAnimation1(sender));
				}
			}
		}
		
	}
	
	/// <summary>
	/// Clears the press state. Only keypad keys, whose grandparent is parentGo, have an Enter
	/// highlight to hide; markers sit under arrowGo's children and are left untouched.
	/// </summary>
	private void MouseExit(GameObject sender){
		m_isDown = false;
		m_obj = null;
		if(sender.transform.parent.parent==parentGo.transform){
			sender.transform.Find ("Enter").gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// For a marker, previews the answer: moves the FullLine cursor, label and arrow to it and
	/// scales the Change lift to the chosen width. For any other sender it only shows that sender's
	/// Enter highlight.
	/// </summary>
	private void MouseEnter(GameObject sender){
		m_isDown = true;
		m_obj = sender;
		if(sender.transform.parent.parent==arrowGo.transform){
			if(!arrowGo.transform.Find("Num/Arrow_H").gameObject.activeSelf){
				arrowGo.transform.Find("Num/Arrow_H").gameObject.SetActive(true);
			}
			if(!arrowGo.transform.Find("Num/Arrow_B").gameObject.activeSelf){
				arrowGo.transform.Find("Num/Arrow_B").gameObject.SetActive(true);
			}
			if(!arrowGo.transform.Find("Num/Right").gameObject.activeSelf){
				arrowGo.transform.Find("Num/Right").gameObject.SetActive(true);
			}
			arrowGo.transform.Find("FullLine").position = new Vector3(sender.transform.position.x,arrowGo.transform.Find("FullLine").position.y,0);
			arrowGo.transform.Find("Num/Right").GetComponent<TextMesh>().text = sender.name;
			
			// Whole-square levels: marker n means width n. The arrow body is 0.5*n wide and
			// centred between DownCollider and the marker, its head sits at the body's right end,
			// and Change is scaled to n/10.
			if(m_currentLevel==0||m_currentLevel==1){
				arrowGo.transform.Find("Num/Right").position = new Vector3(sender.transform.position.x+0.25f,arrowGo.transform.Find("Num/Right").position.y,0);
				arrowGo.transform.Find("Num/Arrow_B").localScale = new Vector3(0.5F*int.Parse(sender.name),1,0);
				arrowGo.transform.Find("Num/Arrow_B").position = new Vector3((sender.transform.position.x+sender.transform.parent.position.x)/2,
				                                                             arrowGo.transform.Find("Num/Arrow_B").position.y,0);
				arrowGo.transform.Find("Num/Arrow_H").position = new Vector3(arrowGo.transform.Find("Num/Arrow_B").position.x + 
				                                                             arrowGo.transform.Find ("Num/Arrow_B").GetComponent<SpriteRenderer>().bounds.size.x/2+
				                                                             arrowGo.transform.Find("Num/Arrow_H").GetComponent<SpriteRenderer>().bounds.size.x/2,
				                                                             arrowGo.transform.Find("Num/Arrow_H").position.y,0);
				arrowGo.transform.Find("Change").localScale = new Vector3(int.Parse(sender.name)*0.1F,1,1);
			}else{
				// Average = pieces / rows, cut to two decimals through a string: zeros are
				// appended, then the text is kept up to two digits past the dot. 7/2 gives
				// "3.50000" and then 3.5. With no dot, LastIndexOf returns -1, so only two
				// characters survive: 8/2 gives "40000", then 40, which is divided back to 4. Only
				// the last marker (average exactly 10) keeps "10" as is.
				string m =  (float.Parse(sender.name)/numList[m_currentTest].Length).ToString()+"0000";
				int dotIndex = m.LastIndexOf (".");
				float average = float.Parse (m.Substring(0,dotIndex+3));
				if(average>=10&&int.Parse(sender.name)!=numList[m_currentTest].Length*10){
					average/=10;
				}
				arrowGo.transform.Find("Num/Right").GetComponent<TextMesh>().text = average.ToString();
				if(numList[m_currentTest].Length==2){
					arrowGo.transform.Find("Num/Right").position = new Vector3(sender.transform.position.x+0.37f,arrowGo.transform.Find("Num/Right").position.y,0);
				}else{
					arrowGo.transform.Find("Num/Right").position = new Vector3(sender.transform.position.x+0.48f,arrowGo.transform.Find("Num/Right").position.y,0);
				}
				// The arrow body and the lift use the average in whole-square units, matching the
				// scale used on the integer levels.
				arrowGo.transform.Find("Num/Arrow_B").localScale = new Vector3(0.5F*average,1,0);
				arrowGo.transform.Find("Num/Arrow_B").position = new Vector3((sender.transform.position.x+sender.transform.parent.position.x)/2,
				                                                             arrowGo.transform.Find("Num/Arrow_B").position.y,0);
				arrowGo.transform.Find("Num/Arrow_H").position = new Vector3(arrowGo.transform.Find("Num/Arrow_B").position.x + 
				                                                             arrowGo.transform.Find ("Num/Arrow_B").GetComponent<SpriteRenderer>().bounds.size.x/2+
				                                                             arrowGo.transform.Find("Num/Arrow_H").GetComponent<SpriteRenderer>().bounds.size.x/2,
				                                                             arrowGo.transform.Find("Num/Arrow_H").position.y,0);
				arrowGo.transform.Find("Change").localScale = new Vector3(average*0.1F,1,1);
			}
		}else{
			sender.transform.Find ("Enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Plays out a whole-square answer of s_num squares per row and judges it. All squares are laid
	/// on the Transfer belt, then each pass lowers the lift to put the next s_num squares into a
	/// frame row, filling from the top. Correct means exactly l_num full rows. It leaves
	/// m_duringAnimation set and ends in Finish.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation = true;
		int s_num = int.Parse(sender.name);
		int l_num = numList[m_currentTest].Length;
		// Level 1 first reveals the data: each count flies from the question text to its frame
		// row, that row's squares appear, and the arrow is then shown at the typed width as if its
		// marker were hovered.
		if(m_currentLevel ==1){
			//发送号码。
			yield return new WaitForSeconds (0.1F);
			MouseExit(sender);
			keyboardGo.SetActive(false);
			iTween.MoveTo(numBorderGo,iTween.Hash("x",numBorderGo.transform.position.x+2,"easeType","Linear","time",0.3f));
			yield return new WaitForSeconds (0.3F);
			frameGo.SetActive(true);
			int n_a = 1;
			for(int i = 0;i<l_num;i++){
				GameObject gg = Instantiate(parentGo.transform.Find("Question/"+i.ToString()).gameObject);
				gg.transform.parent = parentGo.transform;
				gg.transform.GetComponent<TextMesh>().text = numList[m_currentTest][i].y.ToString()+"  ";
				gg.transform.position = parentGo.transform.Find("Question/"+i.ToString()).position;
				gg.transform.GetComponent<TextMesh>().color = new Vector4(0,1,1,1);
				iTween.MoveTo(gg,iTween.Hash("x",frameGo.transform.Find((i+1).ToString()).position.x+2,"y",frameGo.transform.Find((i+1).ToString()).position.y-0.4f,
				                             "easeType","Linear","time",0.5f));
				yield return new WaitForSeconds (0.6F);				
				Destroy(gg);
				// Squares are named consecutively, so data row i owns the names n_a to
				// n_a+count-1.
				for(int j = n_a;j<n_a+numList[m_currentTest][i].y;j++){
					parentGo.transform.Find(j.ToString()).gameObject.SetActive(true);
				}
				n_a+=(int )numList[m_currentTest][i].y;
			}
			parentGo.transform.Find("Question").gameObject.SetActive(false);
			arrowGo.SetActive(true);
			iTween.MoveTo(numBorderGo,iTween.Hash("x",arrowGo.transform.Find("Change").position.x+1,"y",arrowGo.transform.Find("Change").position.x+1,"easeType",
			                                      "Linear","time",0.5f));
			yield return new WaitForSeconds (0.6F);
			numBorderGo.SetActive(false);
			// Needs a DownCollider child named after the typed digit; markers 1 to 10 exist on
			// this level.
			MouseEnter(arrowGo.transform.Find("DownCollider/"+sender.name).gameObject);
			yield return new WaitForSeconds(0.5f);
		}
		arrowGo.transform.Find("FullLine").gameObject.SetActive(false);
		arrowGo.transform.Find("DownCollider").gameObject.SetActive(false);
		arrowGo.transform.Find("Alpha").gameObject.SetActive(false);
		arrowGo.transform.Find("Num").gameObject.SetActive(false);
		// Belt position: under the chosen marker on even levels, and just right of the lift on odd
		// levels.
		if(m_currentLevel%2==0){
			arrowGo.transform.Find("Transfer").position = new Vector3(sender.transform.position.x,arrowGo.transform.Find("Transfer").position.y,0);
		}else{
			arrowGo.transform.Find("Transfer").position = new Vector3(arrowGo.transform.Find("Change").position.x+arrowGo.transform.Find("Change/Down").
			                                                          GetComponent<SpriteRenderer>().bounds.size.x,arrowGo.transform.Find("Transfer").position.y,0);
		}
		yield return new WaitForSeconds(0.2f);
		arrowGo.transform.Find("Transfer").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.2f);
		
		GameObject allSquareGo = new GameObject("AllSquareGo");
		allSquareGo.transform.parent = parentGo.transform;
		// Line every square up on the belt in name order, then move them all into one holder so
		// the whole queue can slide as a unit.
		for(int i = 1;i<=num_name;i++){
			iTween.MoveTo(parentGo.transform.Find(i.ToString()).gameObject,iTween.Hash("x",arrowGo.transform.Find("Transfer").position.x+
			              (i-0.5F)*parentGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x,"y",
			              arrowGo.transform.Find("Transfer").position.y+arrowGo.transform.Find("Transfer/Transfer").GetComponent<SpriteRenderer>().bounds.size.y/2
			              +parentGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y/2,"easeType","Linear","time",0.5f));
			parentGo.transform.Find(i.ToString()).parent = allSquareGo.transform;
		}
		yield return new WaitForSeconds(0.5f);
		frameGo.transform.Find("Right").gameObject.SetActive(false);
		// Frame rows 1 to 9 shrink to the chosen width with scale 0.036 + s_num*0.0964. That is
		// 1.0 at width 10 and 0.4216 at width 4.
		for(int j=1;j<10;j++){
			frameGo.transform.Find(j.ToString()).localScale = new Vector3(0.036F+(s_num*0.964F)/10.0F,1,1);
		}
		
		yield return new WaitForSeconds(0.2f);
		int transNum = 0;
		string falseType = null;
		// Judged with integer division, e.g. 12 squares on 3 rows. Width 4: 12/4 = 3 exactly,
		// correct. Width 3: 4 > 3, "More", and only 3 rows are carried. Width 5: 2 remainder 2, 3
		// rows carried with the last partial, "Little". Width 6: 2 remainder 0, 2 rows carried,
		// wrong with no type, which later takes the same path as "Little".
		if(num_name/s_num>l_num||(num_name/s_num==l_num&&num_name%s_num!=0)){
			transNum = l_num;
			m_currentTestIsCorrect = false;
			falseType = "More";
		}else{
			transNum = num_name/s_num;
			if(num_name%s_num!=0){
				transNum+=1;
				falseType = "Little";
			}
			if(num_name/s_num==l_num&&num_name%s_num==0){
				m_currentTestIsCorrect = true;
			}else{
				m_currentTestIsCorrect = false;
			}
		}
		
		// Anchor points just inside the inner edges of Up and Down. They are parented so they move
		// with those parts, and Update finds them by the name Point to aim the spring.
		GameObject p_up = new GameObject ("Point");
		p_up.transform.position = new Vector3(arrowGo.transform.Find("Change/Up").position.x+arrowGo.transform.Find("Change/Up").GetComponent<SpriteRenderer>().bounds.size.x/2 - 0.1F,
		                                      arrowGo.transform.Find("Change/Up").position.y,0);
		p_up.transform.parent = arrowGo.transform.Find("Change/Up");
		GameObject p_down = new GameObject("Point");
		p_down.transform.position = new Vector3(arrowGo.transform.Find("Change/Down").position.x-arrowGo.transform.Find("Change/Down").GetComponent<SpriteRenderer>().bounds.size.x/2+0.1F,
		                                        arrowGo.transform.Find ("Change/Down").position.y , 0);
		p_down.transform.parent = arrowGo.transform.Find ("Change/Down");
		
		iTween.MoveTo(allSquareGo,iTween.Hash("x",allSquareGo.transform.position.x - s_num*Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x,
		                                      "easeType","Linear","time",0.5f));
		// Pass j takes squares (j-1)*s_num+1 to j*s_num, capped at num_name, onto the lift and
		// drops them into one frame row.
		for(int j =1;j<=transNum;j++){
			yield return new WaitForSeconds(0.7f);
			for(int k = 1;k<= s_num;k++){
				int kk = ((j-1)*s_num+k);
				if(kk<=num_name){
				allSquareGo.transform.Find(kk.ToString()).parent = arrowGo.transform.Find("Change/Up");
				}
			}
			// The spring set is built once, on the first pass, with every right half moved to the
			// Up anchor. Widths 1 and 2 get enlarged R_G and L_G parts.
			if(j==1){
				Vector3 m_3;
				Vector3 m_1;
				GameObject gg = Instantiate(Section_Prefab.transform.Find("Spring").gameObject);
				gg.transform.parent = parentGo.transform;
				gg.name = "Spring";
				for(int k = 0;k<=4;k++){
					m_1 = gg.transform.Find(k.ToString()+"/R").position;
					gg.transform.Find(k.ToString()+"/R").position = new Vector3(p_up.transform.position.x,m_1.y,0);
					if(k!=0){
						gg.transform.Find(k.ToString()+"/R_G").position = new Vector3(p_up.transform.position.x,gg.transform.Find(k.ToString()+"/R").position.y,0);
						if(s_num ==2){
							m_3 = new Vector3(1.5f,1.5f,0);
							gg.transform.Find(k.ToString()+"/R_G").localScale = m_3;
							gg.transform.Find(k.ToString()+"/L_G").localScale = m_3;
						}else if(s_num ==1){
							gg.transform.Find(k.ToString()+"/R_G").localScale = new Vector3(1.5f,1.5f,0);
							gg.transform.Find(k.ToString()+"/L_G").localScale = new Vector3(1.5f,1.5f,0);
						}
					}
				}
			}
			
			yield return new WaitForSeconds(0.2f);
			
			float original_y = arrowGo.transform.Find("Change/Up").position.y;
			
			// Rows fill from the top: with 3 rows, passes 1, 2 and 3 go to frame rows 3, 2 and 1.
			int row = l_num-j+1;
			
			float time;
			
			// Lower rows are farther away, so travel time grows by 0.3 s per row; row 3 takes 1.5
			// s.
			time = 0.6F+row*0.3F;
			// A row is reached by stopping on top of the row below it. Row 1 has no row below it, so it
			// uses a fixed depth.
			if(row!=1){
				iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject,iTween.Hash("y",frameGo.transform.Find((row-1).ToString()).position.y+
				                                                                         frameGo.transform.Find((row-1).ToString()+"/Sprite").GetComponent<SpriteRenderer>().bounds.size.y/2-
				                                                                         arrowGo.transform.Find("Change/Up").GetComponent<SpriteRenderer>().bounds.size.y/2-0.03f,
				                                                                         "easeType","Linear","time",time));
			}else{
				iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject,iTween.Hash("y",frameGo.transform.Find(row.ToString()).position.y-0.9f,
				                                                                         "easeType","Linear","time",time));
			}
			// Update draws the spring while the lift moves; the wait covers the move plus 0.1 s.
			isChange = true;
			yield return new WaitForSeconds(time+0.1f);
			for(int k = 1;k<= s_num;k++){
				int kk = ((j-1)*s_num+k);
				if(kk<=num_name){
					// Hand the carried squares to the frame row so they stay there when the lift
					// rises again.
					arrowGo.transform.Find("Change/Up/"+kk.ToString()).parent = frameGo.transform.Find(row.ToString());
				}
			}
			yield return new WaitForSeconds(0.2f);
			iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject,iTween.Hash("y",original_y,"easeType","Linear","time",time));
			yield return new WaitForSeconds (time+0.1f);
			isChange = false;
			
			// After each pass the remaining queue shifts left by one row's width.
			iTween.MoveTo(allSquareGo,iTween.Hash("x",allSquareGo.transform.position.x - s_num*Section_Prefab.transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x,
			                                      "easeType","Linear","time",0.5f));
		}
		
		yield return new WaitForSeconds(0.5f);
		if(m_currentTestIsCorrect){
			Finish();
		}else{
			if(falseType=="More"){
				// Too wide: the first square that did not fit, number s_num*l_num+1, gives the x
				// of p_beaconMiddle. That square exists because num_name exceeds s_num*l_num.
				// isWalk stops Finish from moving the player to the left beacon.
				p_beaconMiddle.transform.position = new Vector3(allSquareGo.transform.Find((s_num*l_num+1).ToString()).position.x,
				                                                0,0);
				isWalk = true;
				Finish();
			}else{
				List<GameObject> changeRedList = new List<GameObject>();
				// Short answer: every slot from num_name+1 to s_num*l_num gets a placeholder
				// square at the row and column it would have filled. Example: 12 squares, width 5,
				// 3 rows puts slots 13 to 15 in row 1, 0-based columns 2 to 4.
				for(int i = num_name+1;i<=s_num*l_num;i++){
					GameObject gg = Instantiate(Section_Prefab.transform.Find("Square/0").gameObject);
					gg.transform.parent = parentGo.transform;
					changeRedList.Add(gg);
					int row = l_num - (i-1)/s_num;
					
					if(row>1){
						gg.transform.position = new Vector3(arrowGo.transform.Find("Change").position.x+(((i-1)%s_num)+0.5f)*
						                                    gg.transform.GetComponent<SpriteRenderer>().bounds.size.x,
						                                    frameGo.transform.Find((row-1).ToString()).position.y+
						                                    frameGo.transform.Find((row-1).ToString()+"/Sprite").GetComponent<SpriteRenderer>().bounds.size.y/2+
						                                    gg.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,
						                                    0);	
					}else{
						gg.transform.position = new Vector3(arrowGo.transform.Find("Change").position.x+(((i-1)%s_num)+0.5f)*
						                                    gg.transform.GetComponent<SpriteRenderer>().bounds.size.x,
						                                    frameGo.transform.Find((row).ToString()).position.y- 0.44f,
						                                    0);
					}
				}
				isWalk = false;
				yield return new WaitForSeconds(0.2f);
				// Blink the placeholders red three times, ending on red, before Finish.
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.white;
				}
				yield return new WaitForSeconds(0.2f);
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.white;
				}
				yield return new WaitForSeconds(0.2f);
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				Finish();
			}
			
		}
	}
	/// <summary>
	/// Piece version of StartAnimation for levels 2 and up. Each square is Length pieces, so s_num
	/// counts pieces and every width and shift is divided by the row count. Level 3 first turns the
	/// two typed digits into a piece count.
	/// </summary>
	private IEnumerator StartAnimation1(GameObject sender){
		m_duringAnimation = true;
		int s_num = int.Parse(sender.name);
		int l_num = numList[m_currentTest].Length;
		if(m_currentLevel ==3){
			//发送号码。
			yield return new WaitForSeconds (0.1F);
			MouseExit(sender);
			iTween.MoveTo(numBorderGo,iTween.Hash("x",numBorderGo.transform.position.x+3,"easeType","Linear","time",0.3f));
			yield return new WaitForSeconds (0.3F);
			frameGo.SetActive(true);
			int n_a = 1;
			for(int i = 0;i<l_num;i++){
				GameObject gg = Instantiate(parentGo.transform.Find("Question/"+i.ToString()).gameObject);
				gg.transform.parent = parentGo.transform;
				gg.transform.GetComponent<TextMesh>().text = numList[m_currentTest][i].y.ToString()+"  ";
				gg.transform.position = parentGo.transform.Find("Question/"+i.ToString()).position;
				gg.transform.GetComponent<TextMesh>().color = new Vector4(0,1,1,1);
				iTween.MoveTo(gg,iTween.Hash("x",frameGo.transform.Find((i+1).ToString()).position.x+2,"y",frameGo.transform.Find((i+1).ToString()).position.y-0.4f,
				                             "easeType","Linear","time",0.5f));
				yield return new WaitForSeconds (0.6F);				
				Destroy(gg);
				// Here each data row has count*l_num pieces.
				for(int j = n_a;j<n_a+numList[m_currentTest][i].y*l_num;j++){
					parentGo.transform.Find(j.ToString()).gameObject.SetActive(true);
				}
				n_a+=(int )(numList[m_currentTest][i].y*l_num);
			}
			parentGo.transform.Find("Question").gameObject.SetActive(false);
			arrowGo.SetActive(true);
			iTween.MoveTo(numBorderGo,iTween.Hash("x",arrowGo.transform.Find("Change").position.x+1,"y",arrowGo.transform.Find("Change").position.x+1,"easeType",
			                                      "Linear","time",0.5f));
			yield return new WaitForSeconds (0.6F);
			numBorderGo.SetActive(false);
			// Convert the typed answer to pieces: left digit times row count, plus one unless the
			// second key was 0. For example, 2 rows with 3 then 5 typed give 3*2+1 = 7 pieces,
			// marker 7 and average 3.5.
			if(sender.name=="0"){
				s_num = int.Parse(numBorderGo.transform.Find("L/Num").GetComponent<TextMesh>().text)*numList[m_currentTest].Length;
			}else{
				s_num = int.Parse(numBorderGo.transform.Find("L/Num").GetComponent<TextMesh>().text)*numList[m_currentTest].Length+1;
			}
			MouseEnter(arrowGo.transform.Find("DownCollider/"+s_num).gameObject);
			yield return new WaitForSeconds(0.5f);
		}
		arrowGo.transform.Find("FullLine").gameObject.SetActive(false);
		arrowGo.transform.Find("DownCollider").gameObject.SetActive(false);
		arrowGo.transform.Find("Alpha").gameObject.SetActive(false);
		arrowGo.transform.Find("Num").gameObject.SetActive(false);
		if(m_currentLevel%2==0){
			arrowGo.transform.Find("Transfer").position = new Vector3(sender.transform.position.x,arrowGo.transform.Find("Transfer").position.y,0);
		}else{
			arrowGo.transform.Find("Transfer").position = new Vector3(arrowGo.transform.Find("Change").position.x+arrowGo.transform.Find("Change/Down").
			                                                          GetComponent<SpriteRenderer>().bounds.size.x,arrowGo.transform.Find("Transfer").position.y,0);
		}
		yield return new WaitForSeconds(0.2f);
		arrowGo.transform.Find("Transfer").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		
		GameObject allSquareGo = new GameObject("AllSquareGo");
		allSquareGo.transform.parent = parentGo.transform;
		for(int i = 1;i<=num_name;i++){
			// Pieces are spaced 0.008 less than their widened width, so they overlap slightly on
			// the belt.
			iTween.MoveTo(parentGo.transform.Find(i.ToString()).gameObject,iTween.Hash("x",arrowGo.transform.Find("Transfer").position.x+
			                                                                           (i-0.5F)*(parentGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x-0.008F),
			                                                                           "y",
			                                                                           arrowGo.transform.Find("Transfer").position.y+arrowGo.transform.Find("Transfer/Transfer").GetComponent<SpriteRenderer>().bounds.size.y/2
			                                                                           +parentGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y/2,
			                                                                           "easeType","Linear","time",0.5f));
			parentGo.transform.Find(i.ToString()).parent = allSquareGo.transform;
		}
		yield return new WaitForSeconds(0.5f);
		frameGo.transform.Find("Right").gameObject.SetActive(false);
		for(int j=1;j<10;j++){
			// Same frame scaling as whole squares, measured in squares: 7 pieces on 2 rows is 3.5
			// squares, giving 0.036 + 0.3374.
			frameGo.transform.Find(j.ToString()).localScale = new Vector3(0.036F+(s_num*0.964F)/10.0F/numList[m_currentTest].Length,1,1);
		}
		
		yield return new WaitForSeconds(0.2f);
		int transNum = 0;
		string falseType = null;
		if(num_name/s_num>l_num||(num_name/s_num==l_num&&num_name%s_num!=0)){
			transNum = l_num;
			m_currentTestIsCorrect = false;
			falseType = "More";
		}else{
			transNum = num_name/s_num;
			if(num_name%s_num!=0){
				transNum+=1;
				falseType = "Little";
			}
			if(num_name/s_num==l_num&&num_name%s_num==0){
				m_currentTestIsCorrect = true;
			}else{
				m_currentTestIsCorrect = false;
			}
		}
		GameObject p_up = new GameObject ("Point");
		p_up.transform.position = new Vector3(arrowGo.transform.Find("Change/Up").position.x+arrowGo.transform.Find("Change/Up").GetComponent<SpriteRenderer>().bounds.size.x/2 - 0.1F,
		                                      arrowGo.transform.Find("Change/Up").position.y,0);
		p_up.transform.parent = arrowGo.transform.Find("Change/Up");
		GameObject p_down = new GameObject("Point");
		p_down.transform.position = new Vector3(arrowGo.transform.Find("Change/Down").position.x-arrowGo.transform.Find("Change/Down").GetComponent<SpriteRenderer>().bounds.size.x/2+0.1F,
		                                        arrowGo.transform.Find ("Change/Down").position.y , 0);
		p_down.transform.parent = arrowGo.transform.Find ("Change/Down");
		
		iTween.MoveTo(allSquareGo,iTween.Hash("x",allSquareGo.transform.position.x - s_num*Section_Prefab.
		                                      transform.Find("Square/1").GetComponent<SpriteRenderer>().bounds.size.x/numList[m_currentTest].Length,
		                                      "easeType","Linear","time",0.5f));
		for(int j =1;j<=transNum;j++){
			yield return new WaitForSeconds(0.7f);
			for(int k = 1;k<= s_num;k++){
				int kk = ((j-1)*s_num+k);
				if(kk<=num_name){
					allSquareGo.transform.Find(kk.ToString()).parent = arrowGo.transform.Find("Change/Up");
				}
			}
			if(j==1){
				Vector3 m_3;
				Vector3 m_1;
				GameObject gg = Instantiate(Section_Prefab.transform.Find("Spring").gameObject);
				gg.transform.parent = parentGo.transform;
				gg.name = "Spring";
				for(int k = 0;k<=4;k++){
					m_1 = gg.transform.Find(k.ToString()+"/R").position;
					gg.transform.Find(k.ToString()+"/R").position = new Vector3(p_up.transform.position.x,m_1.y,0);
					if(k!=0){
						gg.transform.Find(k.ToString()+"/R_G").position = new Vector3(p_up.transform.position.x,gg.transform.Find(k.ToString()+"/R").position.y,0);
						if(s_num ==2){
							m_3 = new Vector3(1.5f,1.5f,0);
							gg.transform.Find(k.ToString()+"/R_G").localScale = m_3;
							gg.transform.Find(k.ToString()+"/L_G").localScale = m_3;
						}else if(s_num ==1){
							gg.transform.Find(k.ToString()+"/R_G").localScale = new Vector3(1.5f,1.5f,0);
							gg.transform.Find(k.ToString()+"/L_G").localScale = new Vector3(1.5f,1.5f,0);
						}
					}
				}
			}
			
			yield return new WaitForSeconds(0.2f);
			
			float original_y = arrowGo.transform.Find("Change/Up").position.y;
			
			int row = l_num-j+1;
			
			float time;
			
			time = 0.6F+row*0.3F;
			if(row!=1){
				iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject,iTween.Hash("y",frameGo.transform.Find((row-1).ToString()).position.y+
				                                                                         frameGo.transform.Find((row-1).ToString()+"/Sprite").GetComponent<SpriteRenderer>().bounds.size.y/2-
				                                                                         arrowGo.transform.Find("Change/Up").GetComponent<SpriteRenderer>().bounds.size.y/2-0.03f,
				                                                                         "easeType","Linear","time",time));
			}else{
				iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject,iTween.Hash("y",frameGo.transform.Find(row.ToString()).position.y-0.9f,
				                                                                         "easeType","Linear","time",time));
			}
			// Integer division: a width under one whole square (1 piece on 2 rows gives 0) does
			// not use the angled springs. Instead a single vertical Spring/0 is stretched in Y
			// down to the target row and shrunk back on the return.
			if(s_num/numList[m_currentTest].Length>=1){
				isChange = true;
			}else{
				GameObject gg_s = parentGo.transform.Find("Spring/0").gameObject;
				gg_s.SetActive(true);
				Vector3 o_s = new Vector3(0.6F,1F,1F);
				gg_s.transform.localScale = o_s;
				gg_s.transform.Find("R").gameObject.SetActive(false);
				gg_s.transform.Find("L").eulerAngles = new Vector3(0F,0F,90);
				gg_s.transform.Find("L").position = new Vector3(arrowGo.transform.Find("Change/Down").position.x,
				                                                gg_s.transform.position.y,
				                                                0);
				// o_y is measured at Y scale 1. After the scale drops to 0.044, the target Y scale
				// is the drop distance divided by o_y.
				float o_y = gg_s.transform.Find("L/Spring").GetComponent<SpriteRenderer>().bounds.size.y;
				gg_s.transform.localScale = new Vector3(0.6F,0.044F,1);
				if(row!=1){
				iTween.ScaleTo(gg_s,iTween.Hash("y",(frameGo.transform.Find((row-1).ToString()).position.y-gg_s.transform.position.y)/o_y,"easeType","Linear",
				                                "time",time));
				}else{
					iTween.ScaleTo(gg_s,iTween.Hash("y",(frameGo.transform.Find((row).ToString()).position.y- 0.9f-gg_s.transform.position.y)/o_y,"easeType","Linear",
					                                "time",time));
				}
			}
			yield return new WaitForSeconds(time+0.1f);
			for(int k = 1;k<= s_num;k++){
				int kk = ((j-1)*s_num+k);
				if(kk<=num_name){
					arrowGo.transform.Find("Change/Up/"+kk.ToString()).parent = frameGo.transform.Find(row.ToString());
				}
			}
			yield return new WaitForSeconds(0.2f);
			iTween.MoveTo(arrowGo.transform.Find("Change/Up").gameObject,iTween.Hash("y",original_y,"easeType","Linear","time",time));
			if(s_num/numList[m_currentTest].Length<1){
				iTween.ScaleTo(parentGo.transform.Find("Spring/0").gameObject,iTween.Hash("y",0.044f,"easeType","Linear","time",time));	
			}
			yield return new WaitForSeconds (time+0.1f);
			if(s_num/numList[m_currentTest].Length>=1){
				isChange = false;
			}
			
			iTween.MoveTo(allSquareGo,iTween.Hash("x",allSquareGo.transform.position.x - s_num*Section_Prefab.transform.Find("Square/1").
			                                      GetComponent<SpriteRenderer>().bounds.size.x/numList[m_currentTest].Length,
			                                      "easeType","Linear","time",0.5f));
		}
		
		yield return new WaitForSeconds(0.5f);
		if(m_currentTestIsCorrect){
			Finish();
		}else{
			if(falseType=="More"){
				p_beaconMiddle.transform.position = new Vector3(allSquareGo.transform.Find((s_num*l_num+1).ToString()).position.x,
				                                                0,0);
				isWalk = true;
				Finish();
				
			}else{
				List<GameObject> changeRedList = new List<GameObject>();
				// Placeholders here are pieces: they are scaled to 1/Length for positioning, then
				// widened by 0.01 like the real pieces.
				for(int i = num_name+1;i<=s_num*l_num;i++){
					GameObject gg = Instantiate(Section_Prefab.transform.Find("Square/0").gameObject);
					gg.transform.localScale = new Vector3(1F/numList[m_currentTest].Length,1,1);
					gg.transform.parent = parentGo.transform;
					changeRedList.Add(gg);
					int row = l_num - (i-1)/s_num;
					
					if(row>1){
						gg.transform.position = new Vector3(arrowGo.transform.Find("Change").position.x+(((i-1)%s_num)+0.5f)*
						                                    gg.transform.GetComponent<SpriteRenderer>().bounds.size.x,
						                                    frameGo.transform.Find((row-1).ToString()).position.y+
						                                    frameGo.transform.Find((row-1).ToString()+"/Sprite").GetComponent<SpriteRenderer>().bounds.size.y/2+
						                                    gg.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,
						                                    0);	
					}else{
						gg.transform.position = new Vector3(arrowGo.transform.Find("Change").position.x+(((i-1)%s_num)+0.5f)*
						                                    gg.transform.GetComponent<SpriteRenderer>().bounds.size.x,
						                                    frameGo.transform.Find((row).ToString()).position.y- 0.44f,
						                                    0);
					}
					gg.transform.localScale  = new Vector3(1F/numList[m_currentTest].Length+0.01F,1,1);
				}
				isWalk = false;
				yield return new WaitForSeconds(0.2f);
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.white;
				}
				yield return new WaitForSeconds(0.2f);
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.white;
				}
				yield return new WaitForSeconds(0.2f);
				foreach(GameObject gg in changeRedList){
					gg.transform.GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				Finish();
			}
			
		}
	}
	
	/// <summary>
	/// Records the outcome. Success advances to the next test and reports progress m_currentTest/7
	/// (0.43 after the third success); failure leaves m_currentTest unchanged.
	/// </summary>
	private void Finish(){
		if(m_currentTestIsCorrect){
			m_currentTest++;
			float pcg = (float)(m_currentTest)/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(pcg);
		}else{
			// Unless the answer was too wide, the player ends at the left beacon, since the second
			// assignment is the one that stays.
			if(!isWalk){
			p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		
		
		}
	}
	

	IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1);
		OnTestFinished();	
	}
	
	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Every object built for the previous test sits under parentGo, directly or through arrowGo
	/// and frameGo, so one Destroy clears them. BuildSectionUI then builds numList[m_currentTest]
	/// afresh.
	/// </summary>
	protected override void NewTest(){
		Destroy(parentGo);
		BuildSectionUI();
	}


	/// <summary>
	/// Ignored while an animation runs. It rebuilds the same test, because m_currentTest is left as
	/// it is, and hides the confirm button first.
	/// </summary>
	void RedoCurrentTest(){
		if(m_duringAnimation){
			return;
		}

		base.ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	
	void InitBarrier(){
		
	}
	
}
