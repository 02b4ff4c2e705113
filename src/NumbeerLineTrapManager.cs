/*
 * Runs a number-line fraction round: the player drags to aim a cannon, which places a bomb where
 * the aim line meets the number line, then fires. The shot animates cutting the line into
 * down-number squares and counting up-number squares to show where the fraction lies, and it hits
 * when that point falls inside the bomb's width. InitGameVariables builds every test's fractions
 * once at Start, stored flat as test*go_Num+bomb. BuildSectionUI builds the scene for
 * m_currentTest under one parent, and NewTest destroys and rebuilds it. Update aims each frame
 * until m_duringAnimation blocks it, and MouseDown starts StartAnimation, which loads the next
 * bomb or calls Finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class NumbeerLineTrapManager : SectionManager{
    GameObject cannonGo;
    GameObject groundGo;
	GameObject bombGo;
	GameObject numBorderGo;
	GameObject numGo;
    GameObject numberLineGo;
    GameObject parentGo;
	GameObject frontNumGo;

	// game variables
	int go_Num;
	/// <summary>
	/// One-based count of bombs fired in the current test, so the bomb just fired is at index
	/// m_currentTest*go_Num+clickNum-1; BuildSectionUI resets it to 0.
	/// </summary>
	int clickNum;
	/// <summary>
	/// Starting value only; InitGameVariables overwrites it for levels 0 to 2.
	/// </summary>
	int m_maxTest = 7;
	int[] frontNum;
	/// <summary>
	/// Numerator and denominator tables, each of length m_maxTest*go_Num, filled once in
	/// InitGameVariables and read by the UI and the animation.
	/// </summary>
	int[] upNum;
	int[] downNum;

	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// True from the moment a shot starts until the next bomb is ready or the section is rebuilt;
	/// while true, input and aiming are ignored.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;
	/// <summary>
	/// Point on the number line (y = 0) where the bomb will land, set by iOSMove and used as the
	/// flight target in StartAnimation.
	/// </summary>
	Vector3 p_bomb;

	GameObject Section4_Prefab;
	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;
	List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer refilled before each VectorLine is created in drawBundleLines.
	/// </summary>
	Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	VectorLine line;
	/// <summary>
	/// Makes sure the Vectrosity canvas is set to world space once per line-drawing pass;
	/// DestroyLines clears it.
	/// </summary>
	bool draw = false;
	

	// Use this for initialization
	void Start () {
		// Steps run in this order because BuildSectionUI reads Section4_Prefab from
		// LoadAssetBundle and the fraction arrays from InitGameVariables.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
        m_currentTest = 0;
		BuildSectionUI();
    }
    void Update(){
        // Aiming runs every frame while the base class leaves the section unblocked; the
        // mouse-button and animation checks are inside iOSMove.
        if (p_blocked==false){
            iOSMove();
		}	
	}
    protected override void LoadAssetBundle(){
		Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
	}
	
	protected override void InitGameVariables(){	
		// Level picks the bombs per test (go_Num), the test count and the kind of fraction; a
		// level other than 0, 1 or 2 leaves the arrays unallocated.
		m_currentLevel = GameController.Instance.currentLevel;	

		if(m_currentLevel == 0){
			go_Num = 3;
			m_maxTest = 5;
			upNum = new int[m_maxTest * go_Num];
			downNum = new int[m_maxTest * go_Num];
		}else if(m_currentLevel == 1){
			go_Num = 3;
			m_maxTest = 6;
			upNum = new int[m_maxTest * go_Num];
			downNum = new int[m_maxTest * go_Num];
		}else if(m_currentLevel == 2){
			go_Num = 2;//total bomb number in one numberline of one round
			m_maxTest = 6;
			upNum = new int[m_maxTest * go_Num];//all test case's up number
			downNum = new int[m_maxTest * go_Num];//all test case's down number
			frontNum = new int[m_maxTest * go_Num];
		}

		for(int i=0;i<m_maxTest;i++){
			// cross	
			// test case
			if(m_currentLevel == 0){
				for(int j=0;j<go_Num;j++){
					// Level 0 uses unit fractions whose denominators double per bomb: test i=1
					// gives 1/2, 1/4, 1/8.
					upNum[i*go_Num+j] = 1;
					downNum[i*go_Num+j] = (i+1)*(int)Mathf.Pow(2,j);
				}
			}
			// multiple
			else if(m_currentLevel == 1){
				// Level 1 picks one denominator from 3 to 10 (the int upper bound is exclusive)
				// and draws go_Num distinct numerators without replacement from 1..denominator,
				// e.g. denominator 5 might give 2/5, 5/5, 1/5.
				int multipleNum = Random.Range(3, 11);
				List<int> iNum = new List<int>(); 

				for(int iCount=1; iCount < multipleNum+1; iCount++){
					iNum.Add(iCount);
				}
				for(int j=0;j<go_Num;j++){
					int randomNum = Random.Range(0,iNum.Count);
					downNum[i*go_Num+j] = multipleNum;
					upNum[i*go_Num+j] = iNum[randomNum];
					iNum.Remove(iNum[randomNum]);
				}
			}	
			// dragon
			else if(m_currentLevel == 2){
				// Level 2 uses a line from 0 to 3, so numerators may exceed the denominator: Num
				// is from 1 to 3*distance-2, and the bomb pair is Num/distance and
				// (Num+1)/distance. The largest numerator, 3*distance-1, still lands left of 3.
				int distance = Random.Range(3,7);// 3-6   down frame number
				int Num = Random.Range(1,distance*3-1);
				for(int j=0;j<go_Num;j++){
					downNum[i * go_Num +j]  = distance;
					upNum[i*go_Num+j] = Num + j;
				}

			}
		}
	}

    void InitAllfont(){
    }
    void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
    }
    protected override void BuildSectionUI(){
		// Everything built below is parented to parentGo so that NewTest can remove the whole
		// round with one Destroy.
		p_player.transform.position = new Vector3(-9f, 0.89f, 0);		

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section4_Bg");
		m_duringAnimation = false;
		clickNum = 0;
		p_bomb = Vector3.zero;

        parentGo = new GameObject("Parent");
		

        cannonGo = Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
		cannonGo.transform.position = new Vector3(0,-5.46f,0);
        cannonGo.transform.parent = parentGo.transform;

		numberLineGo = Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
		numberLineGo.transform.position = Vector3.zero;
		numberLineGo.transform.parent = parentGo.transform;
		if(m_currentLevel == 1){
			// Level 1 adds unlabeled ticks that split the 15-unit line (x from -7.5 to 7.5) into
			// denominator parts: denominator 5 puts ticks at -4.5, -1.5, 1.5 and 4.5.
			for(int i=1;i<downNum[m_currentTest * go_Num];i++){
				GameObject gg = Instantiate(numberLineGo.transform.Find("0").gameObject);
				gg.transform.Find("Num").GetComponent<TextMesh>().text = null;
				gg.transform.position = new Vector3(-7.5f + 15.0f/downNum[m_currentTest * go_Num]*i, numberLineGo.transform.Find("0").position.y , 0);
				gg.transform.parent = numberLineGo.transform;
				gg.transform.localScale = new Vector3(0.1f,1,1);
			}
		}else if(m_currentLevel > 1){
			// Level 2 relabels the end tick as 3 and adds ticks 1 and 2 at x = -2.5 and 2.5, so
			// each whole unit is 5 world units long.
			numberLineGo.transform.Find("10/Num").GetComponent<TextMesh>().text = "3";
			for(int i=1;i<3;i++){
				GameObject gg = Instantiate(numberLineGo.transform.Find("0").gameObject );
				gg.transform.position = new Vector3(-7.5f + 5.0f*i, numberLineGo.transform.Find("0").position.y ,0);
				gg.transform.parent = numberLineGo.transform;
				gg.transform.localScale = new Vector3(0.1f,2,1);
				gg.transform.Find("Num").GetComponent<TextMesh>().text = (i).ToString();
			}
		}
		
		numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject );
		// Shows the fraction for the test's first bomb; StartAnimation updates the text for later
		// bombs.
		numGo.transform.Find("Up").GetComponent<TextMesh>().text = upNum[m_currentTest * go_Num].ToString();
		numGo.transform.Find("Down").GetComponent<TextMesh>().text = downNum[m_currentTest * go_Num].ToString();
		numGo.transform.position = new Vector3(0,3.25f,0);
		numGo.transform.parent = parentGo.transform;
		
		bombGo = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
		// Half alpha marks the bomb as an aiming preview; StartAnimation makes it opaque when the
		// shot is fired.
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
		bombGo.transform.position = Vector3.zero;
		bombGo.transform.parent = parentGo.transform;

		// Of the 14 aiming-line segments, the first 6 start visible; iOSMove then shows only those
		// short of the bomb.
		for(int i=0;i<6;i++){
			cannonGo.transform.Find("Up/FullLine/"+i.ToString()).gameObject.SetActive(true);
		}
    }
    void iOSMove(){
		
		Vector3 CameraPosition=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		float X=CameraPosition.x;
		float Y=CameraPosition.y;
		if(Input.GetMouseButton(0) && !m_duringAnimation ) {
			// Aiming responds only while the cursor is between y = -5 and 5 in world space.
			bool preset_x1=(Y<5.0f);
			bool preset_x2=(Y>-5.0f);
			bool preset_x = preset_x1&&preset_x2;

			if (preset_x){
				Vector3 position = cannonGo.transform.Find("Up").position;	
				Vector3 Goal=new Vector3(X,Y,0);
				float m;
				if(X==0){
					m=0;
				}else{
					// Builds the line y = m*x + b through the cannon's Up pivot and the cursor.
					// Its x-intercept, -b/m, is where the aim crosses the number line at y = 0.
					m=(position.y-Goal.y)/(position.x-Goal.x);
				}
								
				float b=position.y-position.x*m;
				
				// An intercept beyond either end is moved to the nearer end. A negative slope
				// (cursor up and to the left of the pivot) snaps to -7.5, and any other slope
				// snaps to 7.5. The line is then recomputed through that end.
				if(-b/m<-7.5f || -b/m>7.5f){
					if(m<0){
						Goal=new Vector3(-7.5f,0,0);
					}else{
					Goal=new Vector3(7.5f,0,0);
					}
					
					m=(position.y-Goal.y)/(position.x-Goal.x);
					
					b=position.y-position.x*m;			
				}

				// Example: pivot at (0,-5) and cursor at (-3,0) give m = -5/3, b = -5, and a
				// landing x of -3.
				p_bomb = new Vector3(-b/m,0,0);		// final position
				bombGo.transform.position = p_bomb;
				
				float Angle;
				// Converts the slope to a rotation from straight up: m = -5/3 gives atan about -59
				// degrees, plus 90 makes 31, tilting the barrel left; a zero slope leaves it
				// upright.
				if(m<0){
					Angle=Mathf.Atan(m)*180/Mathf.PI+90;
				}else if(m>0){
					Angle=Mathf.Atan(m)*180/Mathf.PI-90;
				}else{
					Angle=0;
				}
				
				cannonGo.transform.Find("Up").eulerAngles = new Vector3(0,0,Angle);
				
				for(int i=0;i<14;i++){
					
					// A segment stays visible only while its far edge (centre distance plus half
					// its height) is closer to the pivot than the bomb's near edge, so the dotted
					// line stops just short of the bomb.
					float distanceColl = Vector3.Distance(cannonGo.transform.Find("Up/FullLine/"+i.ToString()).position,position)+cannonGo.transform.Find("Up/FullLine/"+i.ToString()).GetComponent<Renderer>().bounds.size.y/2f;
					float distanceBomb = Vector3.Distance(bombGo.transform.position,position)-bombGo.transform.GetComponent<Renderer>().bounds.size.y/2f;
					if(distanceColl<distanceBomb){
						cannonGo.transform.Find("Up/FullLine/"+i.ToString()).gameObject.SetActive(true);
					}else{
						cannonGo.transform.Find("Up/FullLine/"+i.ToString()).gameObject.SetActive(false);
					}
				}
                ChangeiOSConfirmButton(true);

			}
		}
	}
    void iOSMouseActions(GameObject sender, string eventString){
        // Tablet flow: tapping or hovering records the selection and enables the confirm button,
        // and pressing the button fires.
        if (sender!=p_iOSConfirmButton){ // for other objects
			if (eventString=="enter"){
				if (m_confirmedResult){ // last selected object
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult=sender;

                ChangeiOSConfirmButton(true);
			}
			if (eventString=="down"){ // for iOS compatibility. when directly tap on object
				m_confirmedResult = sender; // assign current selected object
			}
		}else{ // click on iOSConfirmButton
			if (eventString=="down"){
				// Routes the press through MouseDown with the cannon's Up child box, whose
				// grandparent is the cannon, so it passes the check there.
				m_confirmedResult = cannonGo.transform.Find("Up/GameObject").gameObject; // The Up's box
				MouseDown(m_confirmedResult);  // trigger end of game
				ChangeiOSConfirmButton(false); // make button grey
			}
		}
    }

    protected override void MouseActions(GameObject sender, string eventString){
		if(m_duringAnimation){
			return;
		}
		base.MouseActions(sender,eventString);
        if (p_blocked==true){
            return;
        }		
		if (sender==p_redo && eventString=="down"){
				RedoCurrentTest();
		}	
		// Clicks on status-bar children are left to the base class.
		if(sender.transform.parent==p_statusBar.transform){
			return;
		}	

		if(ResourceManager.Instance.isTablet == true){
			iOSMouseActions(sender, eventString);
		}else{
			if (eventString=="enter"){
				MouseEnter(sender);
			}else if(eventString=="down"){
				MouseDown(sender);
			}else{
				MouseExit(sender);
			}
		}
    }
    void MouseDown(GameObject sender){
		
		// Only a child of a direct child of the cannon (such as Up/GameObject) fires; other
		// objects do nothing.
		if(sender.transform.parent.parent == cannonGo.transform){
			
			clickNum ++;			
			// clickNum is incremented before the coroutine starts, so StartAnimation reads the
			// current bomb at clickNum-1 and the next one at clickNum.
			StartCoroutine(StartAnimation());
		}
	}
	void MouseExit(GameObject sender){
	}
	void MouseEnter(GameObject sender){
	}
	// Link connecting effect
	void drawBundleLines(List<GameObject> array, GameObject go, int num){
		// Removes the previous pass's lines before drawing num new ones from just below the
		// floating number to the top centre of each of the first num squares.
		for(int i=0;i<ListLines.Count;i++){
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for(int i=0;i<num;i++){
			linePoints[0] =  new Vector2(go.transform.position.x,go.transform.position.y-0.4f);
			linePoints[1] = new Vector2(array[i].transform.position.x,array[i].transform.position.y+array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2f);
			line = new VectorLine("Line", linePoints, null, 0.05f);

			line.SetColor(new Vector4(121/255f, 165/255f, 159/255f, 1));
			line.Draw();
			ListLines.Add(line);
		}
		
		if(GameObject.Find("VectorCanvas")&&!draw){
			draw = true;
			GameObject Canvas = GameObject.Find("VectorCanvas");
			Canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			Canvas.GetComponent<Canvas>().sortingOrder = 2;
		}
		// Scheduling DestroyLines also keeps m_duringAnimation true while the lines are shown.
		StartCoroutine(DestroyLines());
	}
	IEnumerator DestroyLines(){
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}

	IEnumerator StartAnimation(){
		// Blocks input and aiming at once; only the path that loads another bomb clears this, and
		// on the last bomb or a miss it stays set until BuildSectionUI runs.
		m_duringAnimation = true;
		// The bomb restarts hidden at the muzzle, and its flight begins after the cannon's
		// squash-and-restore, which takes 0.5 s.
		bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
		bombGo.SetActive(false);
		cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
		
		// Cannon magnify effect
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject,iTween.Hash("x",1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
		yield return new WaitForSeconds(0.3f);
		// Cannon shrink effect
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject,iTween.Hash("x",1f, "y", 1f,"easeType", "Linear", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		bombGo.SetActive(true);
		iTween.MoveTo(bombGo,iTween.Hash("position",p_bomb, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		if(m_currentLevel <2){
			
			yield return new WaitForSeconds(0.2f);
			List<GameObject> squareList = new List<GameObject>();	// list objcts of squares
			List<GameObject> squareList1 = new List<GameObject>();	// list objcts of squares
			float distance = 0;	// distance of two adjecnt squares
			int num = 0;		// quantity of squares
			// Levels 0 and 1 cut the whole line into down equal squares: down 4 gives squares 3.75
			// units wide.
			num = downNum[m_currentTest * go_Num + clickNum - 1];		// squares' number according to number of down
			distance = 15.0f/num;								// distance of two adjecnt squares according to number of down

			// number appear in square effect
			// change font color of down number to gray
			numGo.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61/255.0f,46/255.0f,49/255.0f, 0.3f);
			numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1, 0.3f);
			// init the down number, which are shown above numberline
			GameObject Text = Instantiate(numGo.transform.Find("Down").gameObject);
			Text.transform.position = numGo.transform.Find("Down").position;
			Text.transform.GetComponent<TextMesh>().color = new Vector4(121/255f, 165/255f, 159/255f, 1);
			iTween.MoveTo(Text,iTween.Hash("x",0, "y", 2, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			

			// 生成线上面的Square
			for(int i=0;i<num;i++){
				GameObject square=Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
				square.transform.Find("GameObject").localScale = new Vector3(distance/square.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x,1,1);
				square.transform.position = new Vector3(-7.5f+(i+0.5f)*distance, numberLineGo.transform.position.y + square.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y/2, 0f);
				square.transform.Find("Left").position = new Vector3(square.transform.position.x-square.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x/2, square.transform.Find("Left").position.y, 0);
				square.transform.Find("Right").position = new Vector3(square.transform.position.x+square.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x/2, square.transform.Find("Left").position.y, 0);
				squareList.Add(square);
			}
			
			// draw lines
			drawBundleLines(squareList, Text, downNum[m_currentTest * go_Num + clickNum - 1]);
			yield return new WaitForSeconds(0.6f);

			// change font color of up number to white
			numGo.transform.Find("Up").GetComponent<TextMesh>().color = numGo.transform.Find("Down").GetComponent<TextMesh>().color;
			Text.transform.GetComponent<TextMesh>().text = numGo.transform.Find("Up").GetComponent<TextMesh>().text;
			Text.transform.position = numGo.transform.Find("Up").position;
			iTween.MoveTo(Text,iTween.Hash("x",0, "y", 2, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			// 小飞机吃up个格子
			for(int i=0;i<upNum[m_currentTest * go_Num + clickNum - 1];i++){
				// Shades the first up squares, which marks the fraction's length from the left
				// end.
				squareList[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().color = new Vector4(171/255f, 198/255f, 195/255f, 1);
			}

			drawBundleLines(squareList, Text, upNum[m_currentTest * go_Num + clickNum - 1]);
			yield return new WaitForSeconds(0.6f);

			// destory middle number and square
			Destroy(Text);
			foreach(GameObject go in squareList){
				Destroy(go);
			}

			numBorderGo = Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
			// Marks the fraction's true point: up 1, down 4 gives -7.5 + 3.75 = -3.75, with a
			// small copy of the fraction shown in the marker's box.
			numBorderGo.transform.position = new Vector3(-7.5f+upNum[m_currentTest * go_Num + clickNum - 1]*distance, numberLineGo.transform.position.y , 0);
			numBorderGo.transform.parent = parentGo.transform;
			GameObject gg = Instantiate(numGo);
			gg.transform.parent = numBorderGo.transform.Find("Box");
			gg.transform.Find("Up").GetComponent<TextMesh>().color = new Vector4(61/255.0f,46/255.0f,49/255.0f, 1);
			gg.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61/255.0f,46/255.0f,49/255.0f, 1);
			gg.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1, 1);
			gg.transform.localScale = new Vector3(0.3f,0.3f,0);
			gg.transform.localPosition = Vector3.zero;
			numGo.SetActive(false);
			
			// A hit needs the true point to lie between the bomb's left edge and 0.09 short of its
			// right edge. Example: bomb at -3.6 and 0.6 wide gives -3.9 to -3.39, so -3.75 hits.
			if( -7.5f+upNum[m_currentTest * go_Num + clickNum - 1] * distance <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2.0f-0.09f ){
				if( -7.5f+upNum[m_currentTest * go_Num + clickNum - 1] * distance >= bombGo.transform.position.x-bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2.0f ){
				m_currentTestIsCorrect = true;
				}else m_currentTestIsCorrect = false;
			}else m_currentTestIsCorrect = false;

		}else{
			
			yield return new WaitForSeconds(0.2f);
			// 设置小飞机落下去的数字为灰色
			numGo.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61/255.0f,46/255.0f,49/255.0f, 0.3f);
			numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1, 0.3f);
			GameObject Text = Instantiate(numGo.transform.Find("Down").gameObject);
			Text.transform.position = numGo.transform.Find("Down").position;
			Text.transform.GetComponent<TextMesh>().color = new Vector4(121/255f, 165/255f, 159/255f, 1);
			iTween.MoveTo(Text,iTween.Hash("x",0, "y", 2, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			List<GameObject> squareList = new List<GameObject>();	
			float distance = 0;
			int num = 0;
			// Level 2 cuts the 0-to-3 line into 3*down squares but first shows only the first down
			// of them, which is one whole unit.
			num = downNum[m_currentTest * go_Num + clickNum - 1] * 3;
			distance = 15.0f/num;

			for(int i=0;i<num;i++){
				GameObject square=Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
				square.transform.Find("GameObject").localScale = new Vector3(distance/square.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x,1,1);
				square.transform.position = new Vector3(-7.5f+(i+0.5f)*distance, numberLineGo.transform.position.y + square.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y/2, 0f);
				square.transform.Find("Left").position = new Vector3(square.transform.position.x-square.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x/2, square.transform.Find("Left").position.y, 0);
				square.transform.Find("Right").position = new Vector3(square.transform.position.x+square.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x/2, square.transform.Find("Left").position.y, 0);
				if(i>=downNum[m_currentTest * go_Num + clickNum - 1]){
					square.SetActive(false);
				}
				squareList.Add(square);
			}
			
			// draw lines
			drawBundleLines(squareList, Text, downNum[m_currentTest * go_Num + clickNum - 1]);
			yield return new WaitForSeconds(0.6f);

			numGo.transform.Find("Up").GetComponent<TextMesh>().color = numGo.transform.Find("Down").GetComponent<TextMesh>().color;
			Text.transform.GetComponent<TextMesh>().text = numGo.transform.Find("Up").GetComponent<TextMesh>().text;
			Text.transform.position = numGo.transform.Find("Up").position;
			iTween.MoveTo(Text,iTween.Hash("x",0, "y", 2, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0;i<upNum[m_currentTest * go_Num + clickNum - 1];i++){
				// Turning on the first up squares can extend past one unit for fractions above 1.
				squareList[i].SetActive(true);
				squareList[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().color = new Vector4(171/255f, 198/255f, 195/255f, 1);
			}
			drawBundleLines(squareList, Text, upNum[m_currentTest * go_Num + clickNum - 1]);
			yield return new WaitForSeconds(0.6f);
			Destroy(Text);
			foreach(GameObject go in squareList){
				Destroy(go);
			}
			numBorderGo = Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
			// Example: down 4 and up 5 give squares 1.25 wide and a point at -1.25, which is 5/4
			// on the 0-to-3 scale.
			numBorderGo.transform.position = new Vector3(-7.5f+upNum[m_currentTest * go_Num + clickNum - 1]*distance, numberLineGo.transform.position.y , 0);
			numBorderGo.transform.parent = parentGo.transform;
			GameObject gg = Instantiate(numGo);
			gg.transform.parent = numBorderGo.transform.Find("Box");
			gg.transform.Find("Up").GetComponent<TextMesh>().color = new Vector4(61/255.0f,46/255.0f,49/255.0f, 1);
			gg.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61/255.0f,46/255.0f,49/255.0f, 1);
			gg.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1, 1);
			gg.transform.localScale = new Vector3(0.3f,0.3f,0);
			gg.transform.localPosition = new Vector3(0,0,0);
			numGo.SetActive(false);

			if(-7.5f+upNum[m_currentTest * go_Num + clickNum - 1] * distance <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2.0f-0.09f ){
				
				if(-7.5f+upNum[m_currentTest * go_Num + clickNum - 1] * distance >= bombGo.transform.position.x-bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2.0f){
				m_currentTestIsCorrect = true;
				}else m_currentTestIsCorrect = false;
			}else m_currentTestIsCorrect = false;
		}

		if(m_currentTestIsCorrect){
			// bomb explode infront of line
			bombGo.transform.Find("Explode").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			// change to explode sprite
			bombGo.transform.Find("Explode").gameObject.SetActive(false);
			// After the burst effect, the bomb takes the burst sprite, then grows and fades over
			// 0.5 s before it is destroyed.
			bombGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
			// fade out effect
			iTween.ScaleTo(bombGo,iTween.Hash("x",1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo(bombGo,iTween.Hash("a",0, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			Destroy(bombGo);
			// More bombs remain in this test: a new preview bomb is made, the aim line and cannon
			// are reset, and the fraction for index base+clickNum is shown. Otherwise the test
			// ends as a success.
			if(clickNum < go_Num){
				// new bomb
				bombGo = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
				bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
				bombGo.transform.position = Vector3.zero;
				bombGo.transform.parent = parentGo.transform;
				for(int i=0;i<14;i++){
					if(i<6)
						cannonGo.transform.Find("Up/FullLine/"+i.ToString()).gameObject.SetActive(true);
					else cannonGo.transform.Find("Up/FullLine/"+i.ToString()).gameObject.SetActive(false);
				}
				cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(true);
				cannonGo.transform.Find("Up").eulerAngles = new Vector3(0,0,0);
				numGo.SetActive(true);
				numGo.transform.Find("Up").GetComponent<TextMesh>().color = new Vector4(61/255.0f,46/255.0f,49/255.0f, 1);
				numGo.transform.Find("Up").GetComponent<TextMesh>().text = upNum[m_currentTest * go_Num + clickNum].ToString();
				numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1, 1);
				numGo.transform.Find("Down").GetComponent<TextMesh>().color = new Vector4(61/255.0f,46/255.0f,49/255.0f, 1);
				numGo.transform.Find("Down").GetComponent<TextMesh>().text = downNum[m_currentTest * go_Num + clickNum].ToString();
				p_bomb = Vector3.zero;
                m_duringAnimation = false;
			}else{
				yield return new WaitForSeconds(1f);
				Finish();
			}
		}else{
			
			// A miss ends the whole test immediately, even if more bombs remain; the bomb drops to
			// the ground's height before Finish.
			groundGo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			iTween.MoveTo(bombGo,iTween.Hash("y",groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			yield return new WaitForSeconds(1f);
			Finish();
		}
		
	}
	void Finish(){
		if(m_currentTestIsCorrect){

			// Success moves the player to the right beacon, advances the test and fills the bar by
			// the tests done, e.g. 3 of 6 gives 0.5.
			p_player.transform.position = p_beaconRight.transform.position;
			UpdatePlayerOnSuccess();
			m_currentTest++;
			
			float barValue = (float)m_currentTest/(float)m_maxTest;
			base.UpdateStatusBarOnSuccess(barValue);
			
		}else{
			// Failure leaves m_currentTest unchanged, so a rebuild replays the same fractions.
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();

			base.UpdateStatusBarOnFailure();
		}

	}
	/// <summary>
	/// Waits one second, then hands the end of the test to the base class.
	/// </summary>
	IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1f);
		base.OnTestFinished();
	}
	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	
	protected override void NewTest(){
        // Destroying the parent removes the cannon, number line, bombs, markers and ground
        // together; BuildSectionUI then rebuilds them for m_currentTest with clickNum at 0.
        Destroy(parentGo);
		BuildSectionUI();
	}
	void RedoCurrentTest(){
		// Redo is ignored during a shot. Otherwise it clears the selection, greys the confirm
		// button and restarts the current test from its first bomb.
		if(m_duringAnimation){
			return;
		}
		if (m_confirmedResult){ // last selected object
			MouseExit(m_confirmedResult);
		}	
		ChangeiOSConfirmButton(false);

		m_currentTestIsCorrect = false;
		NewTest();
	}

	void InitBarrier(){
		
	}
	
}
