/*
 * Runs a clock-reading exercise: a set of random times is drawn at start, each is shown as digits,
 * and the player sets an analog clock by committing an hour position and then a minute position.
 * Mouse events arrive in MouseActions, which previews hand rotations and passes commits to
 * MouseDown. The second commit locks input and hands off to SetTime and the MoveTime coroutine,
 * which slide a correctly set answer clock over the player's clock and flag wrong hands. Finish
 * then reports to the shared status bar and player, and NewTest destroys the rect root and
 * rebuilds the scene for m_currentTest.
 */
using UnityEngine;
public class GDTTellingTimeDigitalManager : SectionManager
{
	/// <summary>
	/// Pointer selects the label wording in the non-digital branch of CreateScene;
	/// InitGameVariables sets it to clock and nothing in this class changes it afterward.
	/// </summary>
	enum Pointer { clock, half, past, till };
	GameObject	Colliderboxs, rect,Player,Time2,InputTime,hours,minutes,m_dot,m_hours,m_minutes,InputBoxD,InputBoxX,FButton,HButton,moveNumH,moveNumM,RLabel;
	int			m_maxTest = 7;		// Must change this per section
	/// <summary>
	/// Indexes hour, minute and m_lv; it only advances in Finish on a correct answer, so a failed
	/// time is asked again.
	/// </summary>
	int			m_currentTest;
	int			m_currentLevel;
	/// <summary>
	/// Assigned by MouseDown on the second commit, cleared by MoveTime on a mismatch or by
	/// RedoCurrentTest, and read by Finish to choose success or failure reporting.
	/// </summary>
	bool		m_currentTestIsCorrect;
	/// <summary>
	/// True from the second commit until NewTest runs, so MouseActions drops every event while the
	/// answer is animated.
	/// </summary>
	bool		m_duringAnimation;
	int[]		hour;
	int[]		minute;
	/// <summary>
	/// Counts commits on the current clock: 0 before the hour is chosen, 1 after it, 2 once the
	/// minute is chosen; CreateScene resets it to 0.
	/// </summary>
	int			clicks;
	/// <summary>
	/// clicksNum1 holds the chosen hour in 1–12, and clicksNum2 holds the chosen minute as a
	/// multiple of 5.
	/// </summary>
	int			clicksNum2,clicksNum1;
	/// <summary>
	/// InitGameVariables fills every entry with 0 and this class never changes them, so CreateScene
	/// takes the digital-readout branch.
	/// </summary>
	int[]		m_lv;
	Pointer 	pointer;
	System.Collections.Generic.List <GameObject>		hourArray = new System.Collections.Generic.List <GameObject>();
	System.Collections.Generic.List <GameObject>		minuteArray = new System.Collections.Generic.List <GameObject>();
	/// <summary>
	/// Digit templates 0–9 sit at the index equal to their digit, followed by the "f" child at
	/// index 10.
	/// </summary>
	System.Collections.Generic.List <GameObject>		NumPrefab = new System.Collections.Generic.List <GameObject>();
	
	// Prefabs in asset bundle
	GameObject Time2Perfab, InputTimePrefab, hoursPrefab, minutesPrefab, ColliderboxsPrefab;
	
	GameObject m_BK;

	/// <summary>
	/// On tablets, the collider last previewed, kept until the confirm button commits it.
	/// </summary>
	GameObject m_iosClickObj;

	GameObject RLabelPrefab;
	/// <summary>
	/// Order matters: the asset bundle must be loaded before InitGameVariables reads m_BK, and the
	/// test data must exist before BuildSectionUI reads it for m_currentTest 0.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();

	}
	void Update(){
		
	}
	protected override void LoadAssetBundle()
	{
		Font defaultFont = ResourceManager.Instance.defaultChineseFont;
		//Numbers
		Time2Perfab 			= p_assetBundle.LoadAsset("time2") as GameObject;
		// The clock-face number children are named "1" to "12"; each gets the default font and
		// that font's material so the TextMesh renders with it.
		for(int i=1;i<13;i++){
			Time2Perfab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = defaultFont;
			Time2Perfab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = defaultFont.material;
		}
		InputTimePrefab 		= p_assetBundle.LoadAsset("InputTime") 	as GameObject;
        hoursPrefab 			= p_assetBundle.LoadAsset("hours") 		as GameObject;
		minutesPrefab 			= p_assetBundle.LoadAsset("minutes") 	as GameObject;
		ColliderboxsPrefab 		= p_assetBundle.LoadAsset("Colliderboxs") 	as GameObject;
		// ReplaceTheDigital indexes this list directly by digit value, so index i must hold digit
		// i and the extra "f" entry must come last.
		for(int i=0;i<10;i++){
			NumPrefab.Add(p_assetBundle.LoadAsset<GameObject>("Num2").transform.Find(i.ToString()).gameObject);
		}
		NumPrefab.Add(p_assetBundle.LoadAsset<GameObject>("Num2").transform.Find("f").gameObject);
		
		//Background
		m_BK 					= p_assetBundle.LoadAsset("1_2bj") as GameObject;
		RLabelPrefab			= p_assetBundle.LoadAsset("Rlabel") as GameObject;
		RLabelPrefab.GetComponent<TextMesh>().font 					= defaultFont;
		RLabelPrefab.GetComponent<MeshRenderer>().material 			= defaultFont.material;
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTestIsCorrect = true;
		hour 	= new int[m_maxTest];
		minute 	= new int[m_maxTest];
		m_lv 	= new int[m_maxTest];
		pointer 	= Pointer.clock;
		// Hours come from the integer overload of Random.Range with an exclusive upper bound,
		// giving 1–12.
		for(int i=0;i<m_maxTest;i++){
			hour[i]=Random.Range(1,13);

			m_lv[i]=0;
			if(hour[i]==13){hour[i]=12;}
			
			// Minutes are snapped down to the level's step: level 0 whole hours, 1 halves, 2
			// quarters, 3 tens, others fives; for example 37 becomes 30 at levels 1, 2 and 3 and
			// 35 at level 4.
			minute[i]=Random.Range(0,60);
			if(m_currentLevel==0){minute[i]=0;}
			else if(m_currentLevel==1){minute[i]=(minute[i]/30)*30;}
			else if(m_currentLevel==2){minute[i]=(minute[i]/15)*15;}
			else if(m_currentLevel==3){minute[i]=(minute[i]/10)*10;}
			else{minute[i]=(minute[i]/5)*5;}
			
			if(minute[i]==60){minute[i]=0;}
			
			// When a time equals the one just before it, i-- makes the loop redraw that slot; only
			// neighbouring tests are compared.
			if(i>0 && hour[i]==hour[i-1]&& minute[i]==minute[i-1]){i--;}
		}
		// The scene object named "Background" takes the sprite from the loaded background prefab.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI()
	{
		// The confirm button stays hidden until a tablet preview picks a collider.
		ChangeiOSConfirmButton(false);
		CreateScene();
		p_player.transform.position = new Vector3(-9, -4, 0);
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)  // Prevent double mouse event and possible out of index array
			return;
		
		base.MouseActions(sender, eventString);
		if(p_blocked)
			return;
		
		// Default controls
		if (sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}

		// Status-bar children need no clock handling here, and returning also keeps int.Parse
		// below from running on their names.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		
		if (ResourceManager.Instance.isTablet) {
			
			if (sender != p_iOSConfirmButton) {
				if (eventString == "enter" || eventString == "down") {
					// Collider names are numbers where name n stands for clock position n−1, so
					// "1" is the top; previews turn 30° clockwise (negative z) per position.
					int j = int.Parse(sender.name);
					if(clicks==0){
						// Before the first commit the hour hand follows the pointer; afterwards
						// the minute hand does, and the hour hand is offset 2.5° per minute
						// position (30° spread over 12), e.g. hour 3 with collider "7" gives −90 −
						// 15 = −105°.
						hours.transform.eulerAngles = new Vector3(0, 0, -(j-1)*30);
					}else{
						minutes.transform.eulerAngles = new Vector3(0, 0, -(j-1)*30);
						hours.transform.eulerAngles = new Vector3(0, 0, -clicksNum1*30-(j-1)*2.5f);
					}
					m_iosClickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			
			// The confirm tap commits the remembered collider, then hides the button and clears
			// the pending choice so a second tap does nothing.
			if (sender == p_iOSConfirmButton && eventString == "down" && m_iosClickObj) {
				MouseDown(m_iosClickObj);
				ChangeiOSConfirmButton(false);
				m_iosClickObj = null;
			}
		} else { // not tablet
			// Every sender reaching this branch must have an integer name, since it is parsed
			// before the event type is checked.
			int i = int.Parse(sender.name);
			if (eventString == "enter"){
				if(clicks==0){
					hours.transform.eulerAngles = new Vector3(0, 0, -(i-1)*30);
				}else{
					minutes.transform.eulerAngles = new Vector3(0, 0, -(i-1)*30);
					hours.transform.eulerAngles = new Vector3(0, 0, -clicksNum1*30-(i-1)*2.5f);
				}
			}else if (eventString == "exit"){
			}else if (eventString == "down"){
				MouseDown(sender);
			}
		}
	}

	protected override void NewTest()
	{
		// rect is the root of everything CreateScene and SetTime create, so destroying it removes
		// the clock, hands, readout and colliders in one step.
		if (rect)
			Destroy(rect);
		// Reopens the input that MouseDown locked on the second commit.
		m_duringAnimation = false;
		BuildSectionUI();
	}

	void RedoCurrentTest()
	{
		// MouseDown assigns this flag again on the next second commit.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void Finish()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// After the third correct answer, progress is 3/7 ≈ 0.43.
			float progress = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	void MouseDown(GameObject sender){
		int i = int.Parse(sender.name);
		clicks++;
		if(clicks==1){
			// Collider "1" gives 0, which is mapped to 12 so the choice matches the 1–12 range of
			// hour.
			clicksNum1=i-1;
			if(clicksNum1==0){
				clicksNum1=12;
			}
			// The minute hand is created only on the first commit, which is why previews can
			// rotate minutes only once clicks is above 0.
			minutes=Instantiate(minutesPrefab);minutes.transform.position = Time2.transform.position;minutes.transform.SetParent(rect.transform);
			minutes.transform.eulerAngles = new Vector3(0, 0, -(i-1)*30);
		}
		if(clicks==2){
			m_duringAnimation = true;
			// Collider "1" gives 0 minutes, "4" gives 15, "12" gives 55.
			clicksNum2=(i-1)*5;
			// Removing the colliders stops any further clicks on this clock.
			Destroy(Colliderboxs);
			if(clicksNum1==hour[m_currentTest] && clicksNum2==minute[m_currentTest]){
					m_currentTestIsCorrect = true;
			}else{
				m_currentTestIsCorrect = false;
			}
			SetTime(clicksNum1,clicksNum2);
		}
	}

	void CreateScene(){
		clicks=0;
		// Every object built for a test is parented under this root so NewTest can clear them
		// together.
		rect=new GameObject();rect.name="rect";
		Time2=Instantiate(Time2Perfab); Time2.transform.position = new Vector3(-2.9999998f, 1.7f, 0f); Time2.transform.SetParent(rect.transform);
		hours=Instantiate(hoursPrefab);hours.transform.position = Time2.transform.position;hours.transform.SetParent(rect.transform);
		hours.transform.eulerAngles = new Vector3(0, 0, 0);
		// The colliders sit at the clock face's local origin so they follow the face wherever it
		// is placed.
		Colliderboxs=Instantiate(ColliderboxsPrefab); Colliderboxs.transform.SetParent(Time2.transform);Colliderboxs.transform.localPosition = new Vector3(0, 0, 0);
		if(m_lv[m_currentTest]==0){
			InputTime=Instantiate(InputTimePrefab); InputTime.transform.position = new Vector3(4.3f, 3.75f, 0f); 
			// The readout prefab's placeholder children are hidden; ReplaceTheDigital then adds
			// hour digits under FRect and minute digits under HRect.
			InputTime.transform.Find("FRect").Find("FRect1").gameObject.SetActive(false);
			InputTime.transform.Find("FRect").Find("FRect2").gameObject.SetActive(false);
			InputTime.transform.Find("FRect").Find("FRect3").gameObject.SetActive(false);
			InputTime.transform.Find("Rect").gameObject.SetActive(false);
			InputTime.transform.Find("HRect").gameObject.SetActive(true);
			InputTime.transform.Find("HRect").Find("HRect1").gameObject.SetActive(false);
			InputTime.transform.Find("HRect").Find("HRect2").gameObject.SetActive(false);
			InputTime.transform.SetParent(rect.transform);
			ReplaceTheDigital();
		}else{
			RLabel=Instantiate(RLabelPrefab); RLabel.GetComponent<MeshRenderer>().enabled=true;
			RLabel.transform.Find("H").gameObject.SetActive(false);
			RLabel.transform.Find("M").gameObject.SetActive(false);
			RLabel.transform.position = new Vector3(4.3f, 3.5f, 0f);  RLabel.transform.SetParent(rect.transform);
			RLabel.GetComponent<TextMesh>().color = new Color32(123,216,236,255);
			// The label wording follows pointer, which stays clock in this class, so the " 点" text
			// is the one set.
			if(pointer == Pointer.till){
				RLabel.GetComponent<TextMesh>().text = " 点四十五";
			}
			if(pointer == Pointer.past){
				RLabel.GetComponent<TextMesh>().text = " 点三十";
			}
			if(pointer == Pointer.clock){
				RLabel.GetComponent<TextMesh>().text = " 点";
			}
			if(pointer == Pointer.half){
				RLabel.GetComponent<TextMesh>().text = " 点半";
			}
			moveNumH=Instantiate(RLabelPrefab); moveNumH.GetComponent<MeshRenderer>().enabled=true;
			moveNumH.transform.Find("H").gameObject.SetActive(false);
			moveNumH.transform.Find("M").gameObject.SetActive(false);
			moveNumH.transform.SetParent(rect.transform); moveNumH.GetComponent<TextMesh>().color = new Color32(123,216,236,255);
			moveNumH.GetComponent<TextMesh>().text = hour[m_currentTest].ToString();
			// The hour number sits left of the label, 0.8 units away for the short clock wording
			// and 1.5 for the others.
			if(pointer == Pointer.clock){
				RLabel.transform.position = new Vector3(4.7000003f, 3.5f, 0f); 
				moveNumH.transform.position = new Vector3(RLabel.transform.position.x-0.8f, RLabel.transform.position.y, 0f);
			}else{
				RLabel.transform.position = new Vector3(5.1000004f, 3.5f, 0f); 
				moveNumH.transform.position = new Vector3(RLabel.transform.position.x-1.5f, RLabel.transform.position.y, 0f);
			}
			
		}
	}
	void ReplaceTheDigital(){
		hourArray.Clear();
		minuteArray.Clear();
		// Hours (F1.png String)
		GameObject m_num;		
		// A one-digit hour shows one digit at local x 0.6; a two-digit hour puts the tens digit at
		// −0.35 and the units digit at 0.6, so 11 uses NumPrefab[1] twice.
		if(hour[m_currentTest]<10)
		{
			m_num = Instantiate(NumPrefab[hour[m_currentTest]]);
			m_num.transform.SetParent(InputTime.transform.Find("FRect"));
			m_num.transform.localPosition = new Vector3(0.6f,0,0);
			
			SpriteRenderer theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			// Each digit's "t" child is drawn one sorting step below its prefab value.
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			hourArray.Add(m_num);
		}
		else
		{
			m_num = Instantiate(NumPrefab[hour[m_currentTest]/10]);	// 10的位置
			m_num.transform.SetParent(InputTime.transform.Find("FRect"));
			m_num.transform.localPosition = new Vector3(-0.35f,0,0);
			
			SpriteRenderer theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			hourArray.Add(m_num);
			
			m_num = Instantiate(NumPrefab[hour[m_currentTest]%10]);		// 1 的位置
			m_num.transform.SetParent(InputTime.transform.Find("FRect"));
			m_num.transform.localPosition = new Vector3(0.6f,0,0);
			
			theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			hourArray.Add(m_num);
		}
		
		// Minutes always show two digits: 5 becomes NumPrefab[0] at −0.6 and NumPrefab[5] at 0.45.
		if(minute[m_currentTest]<10)
		{
			// 左边加0让分钟看起来像是 01 02 08 09
			m_num = Instantiate(NumPrefab[0]);
			m_num.transform.SetParent(InputTime.transform.Find("HRect"));
			m_num.transform.localPosition = new Vector3(-0.6f,0,0);
			
			SpriteRenderer theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			minuteArray.Add(m_num);
			
			m_num = Instantiate(NumPrefab[minute[m_currentTest]]);	// 1 的位置
			m_num.transform.SetParent(InputTime.transform.Find("HRect"));
			m_num.transform.localPosition = new Vector3(0.45f,0,0);
			
			theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			minuteArray.Add(m_num);
		}
		else
		{
			m_num = Instantiate(NumPrefab[minute[m_currentTest]/10]);
			m_num.transform.SetParent(InputTime.transform.Find("HRect"));
			m_num.transform.localPosition = new Vector3(-0.6f,0,0);
			
			SpriteRenderer theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			minuteArray.Add(m_num);

			m_num = Instantiate(NumPrefab[minute[m_currentTest]%10]);
			m_num.transform.SetParent(InputTime.transform.Find("HRect"));
			m_num.transform.localPosition = new Vector3(0.45f,0,0);
			
			theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			minuteArray.Add(m_num);
		}
	}
	/// <summary>
	/// Places half-scale digits at world positions around tepH and tepM instead of fixed local
	/// offsets; a two-digit hour is split ±0.25 around tepH.x, and NumPrefab[10] is put before the
	/// minute digits at tepM.x − 0.6.
	/// </summary>
	void ReplaceTheDigital(Vector3 tepH,Vector3 tepM){
		hourArray.Clear();
		minuteArray.Clear();
		// Hours (F1.png String)
		GameObject m_num;		
		if(hour[m_currentTest]<10)
		{
			m_num = Instantiate(NumPrefab[hour[m_currentTest]]);
			m_num.transform.SetParent(InputTime.transform.Find("FRect"));
			m_num.transform.localScale = new Vector3(0.5f,0.5f,1);
			m_num.transform.position = new Vector3(tepH.x,tepH.y,0);
			
			SpriteRenderer theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			hourArray.Add(m_num);
		}
		else
		{
			m_num = Instantiate(NumPrefab[hour[m_currentTest]/10]);	// 10的位置
			m_num.transform.SetParent(InputTime.transform.Find("FRect"));
			m_num.transform.localScale = new Vector3(0.5f,0.5f,1);
			m_num.transform.position = new Vector3(tepH.x - 0.25f,tepH.y,0);
			
			SpriteRenderer theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			hourArray.Add(m_num);
			
			m_num = Instantiate(NumPrefab[hour[m_currentTest]%10]);		// 1 的位置
			m_num.transform.SetParent(InputTime.transform.Find("FRect"));
			m_num.transform.localScale = new Vector3(0.5f,0.5f,1);
			m_num.transform.position = new Vector3(tepH.x + 0.25f,tepH.y,0);
			
			theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			hourArray.Add(m_num);
		}
		
		m_num = Instantiate(NumPrefab[10]);
		m_num.transform.SetParent(InputTime.transform.Find("HRect"));
		m_num.transform.localScale = new Vector3(0.5f,0.5f,1);
		m_num.transform.position = new Vector3(tepM.x - 0.6f,tepM.y,0);
		
		SpriteRenderer theSprite1 = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
		theSprite1.sortingOrder = theSprite1.sortingOrder - 1;
		
		minuteArray.Add(m_num);
		
		if(minute[m_currentTest]<10)
		{	
			m_num = Instantiate(NumPrefab[0]);
			m_num.transform.SetParent(InputTime.transform.Find("HRect"));
			m_num.transform.localScale = new Vector3(0.5f,0.5f,1);
			m_num.transform.position = new Vector3(tepM.x - 0.2f,tepM.y,0);
			
			SpriteRenderer theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			minuteArray.Add(m_num);
			
			m_num = Instantiate(NumPrefab[minute[m_currentTest]]);	// 1 的位置
			m_num.transform.SetParent(InputTime.transform.Find("HRect"));
			m_num.transform.localScale = new Vector3(0.5f,0.5f,1);
			m_num.transform.position = new Vector3(tepM.x + 0.3f,tepM.y,0);
			
			theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			minuteArray.Add(m_num);
		}
		else
		{

			m_num = Instantiate(NumPrefab[minute[m_currentTest]/10]);
			m_num.transform.SetParent(InputTime.transform.Find("HRect"));
			m_num.transform.localScale = new Vector3(0.5f,0.5f,1);
			m_num.transform.position = new Vector3(tepM.x - 0.2f,tepM.y,0);
			
			SpriteRenderer theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			minuteArray.Add(m_num);

			m_num = Instantiate(NumPrefab[minute[m_currentTest]%10]);
			m_num.transform.SetParent(InputTime.transform.Find("HRect"));
			m_num.transform.localScale = new Vector3(0.5f,0.5f,1);
			m_num.transform.position = new Vector3(tepM.x + 0.3f,tepM.y,0);
			
			theSprite = m_num.transform.Find("t").GetComponent<SpriteRenderer>();
			theSprite.sortingOrder = theSprite.sortingOrder - 1;
			
			minuteArray.Add(m_num);
			
		}
	}
	void SetTime(int H,int M){
		// The answer clock at (4.3, 1) is built from clones of the player's hands, then the clones
		// are turned to the correct time rather than to H and M.
		m_hours=Instantiate(hours);m_hours.transform.SetParent(rect.transform); m_hours.transform.position = new Vector3(4.3f,1f);
		// Hour angle is 360 − 30·hour − 0.5·minute, so 3:30 gives 360 − 90 − 15 = 255°; the minute
		// angle 360 − 6·minute gives 180° for 30.
		m_hours.transform.eulerAngles = new Vector3(0, 0, 360-hour[m_currentTest]*30-minute[m_currentTest]*0.5f);
		m_minutes=Instantiate(minutes);m_minutes.transform.SetParent(rect.transform); m_minutes.transform.position = new Vector3(4.3f,1f);
		m_minutes.transform.eulerAngles = new Vector3(0, 0, 360-minute[m_currentTest]*6);
		// The centre dot is cloned from the player's clock face so the answer clock has one too.
		m_dot=Instantiate(Time2.transform.Find("dot").gameObject);m_dot.transform.SetParent(rect.transform);m_dot.transform.position = new Vector3(4.3f,1f);
		StartCoroutine(MoveTime(H,M));
	}
	System.Collections.IEnumerator MoveTime(int H,int M){
		yield return new WaitForSeconds(0.5f);

		// The answer hands and dot slide over 1 s onto the player's clock centre, laying the
		// correct time over the player's hands; the 1.1 s wait lets the tweens end before judging.
		iTween.MoveTo(m_hours,iTween.Hash("x",hours.transform.position.x,"y",hours.transform.position.y,"easeType","linear","time",1.0f));
		iTween.MoveTo(m_minutes,iTween.Hash("x",minutes.transform.position.x,"y",minutes.transform.position.y,"easeType","linear","time",1.0f));
		iTween.MoveTo(m_dot,iTween.Hash("x",minutes.transform.position.x,"y",minutes.transform.position.y,"easeType","linear","time",1.0f));
		yield return new WaitForSeconds(1.1f);

		// H and M are the player's choices; each wrong hand is tinted red through its "enter"
		// child, then drops to y −5.2 while turning to −90°, with the beacon moved beside the
		// clock.
		if(H!=hour[m_currentTest] || M!=minute[m_currentTest]){
			m_currentTestIsCorrect = false;
			if(H!=hour[m_currentTest]){hours.transform.Find("enter").GetComponent<SpriteRenderer>().color=Color.red;}
			if(M!=minute[m_currentTest]){minutes.transform.Find("enter").GetComponent<SpriteRenderer>().color=Color.red;}
			yield return new WaitForSeconds(0.5f);
			p_beaconMiddle.transform.position=new Vector3(hours.transform.position.x-0.5f,0f,0f);
			if(H!=hour[m_currentTest]){iTween.MoveTo(hours, iTween.Hash("y",-5.2f,"easeType","linear","time",1));iTween.RotateTo(hours, iTween.Hash("z",-90f,"easeType","linear","time",1));}
			if(M!=minute[m_currentTest]){iTween.MoveTo(minutes, iTween.Hash("y",-5.2f,"easeType","linear","time",1));iTween.RotateTo(minutes, iTween.Hash("z",-90f,"easeType","linear","time",1));}
		}
		// On failure an extra second lets the falling hands finish before Finish reports.
		if(m_currentTestIsCorrect){
			Finish();
		}else{
			yield return new WaitForSeconds(1.0f);
			Finish();
		}
	}
}
