/*
 * Runs a Unity place-value drill in which the pupil slides one number under another until their
 * digits share columns, then watches each column get checked. Start loads the assets and font,
 * draws the digits for every exercise up front, and builds the first exercise. BuildSectionUI
 * makes an interactive expression and a greyed copy, then starts ShowWhitBg, which animates the
 * numbers into place and unlocks input. Update moves RightNum in 0.6 column steps, MouseActions
 * submits through the collider, and MyAnimation compares slot positions column by column before
 * Finish reports to the base class. m_controlRodo is the shared lock: BuildSectionUI and a submit
 * set it, and only the end of ShowWhitBg clears it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This runs one place-value alignment section: build two numbers, let the pupil slide the second
/// one column by column, then check each column. There are m_maxTest exercises per session.
/// </summary>
public class PlaceValueAlignManager : SectionManager {
	/// <summary>
	/// BuildSectionUI's loop assigns each new instance here, so after a build this field refers to
	/// the copy at index 1. Every later step reaches the interactive expression through
	/// m_expressionList[0] rather than through this field, so reading it as the interactive one
	/// would act on the greyed copy instead.
	/// </summary>
	private GameObject m_expression;

	/// <summary>
	/// A fresh square is instantiated on every build. At the end of ShowWhitBg it is parented to
	/// RightNum so it rides along with the drag; a submit hides it, and NewTest destroys it before
	/// the next build.
	/// </summary>
	private GameObject m_moveSquare;
	/// <summary>
	/// This is the free-standing sign, separate from the Sign child inside each expression.
	/// BuildSectionUI swaps it to Add for an addition exercise, and NewTest destroys it on every
	/// rebuild.
	/// </summary>
	private GameObject m_sign;
	/// <summary>
	/// MouseActions compares the event sender with this object to detect a submit, so it must be
	/// the very instance BuildSectionUI made. It stays inactive through the intro, and a rebuild
	/// replaces it with a new instance.
	/// </summary>
	private GameObject m_collider;
	private GameObject m_clickObj;

	/// <summary>
	/// This holds a Sprite rather than a GameObject. BuildSectionUI assigns it to the scene's
	/// Background renderer on every build, including redos.
	/// </summary>
	private Sprite m_BGPrefab;
	/// <summary>
	/// The prefab fields below are filled by LoadAssetBundle and instantiated on every build.
	/// LoadFont edits this one in place, so each expression made after Start already carries the
	/// font without any per-instance work.
	/// </summary>
	private GameObject m_expressionPrefab;
	private GameObject m_moveSquarePrefab;
	private GameObject m_signPrefab;
	private GameObject m_colliderPrefab;
	
	
	// Session Random Data:
	private int m_maxTest = 7;
	/// <summary>
	/// This is the index of the exercise shown, from 0 to m_maxTest - 1. It advances only on a
	/// correct answer, in Finish.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// MyAnimation sets this before calling Finish, and RedoCurrentTest clears it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// NewTest resets this to false after each rebuild.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// This is compared with 0 and 1 throughout. Level 1 adds the places from hundreds up to
	/// millions.
	/// </summary>
	private int m_currentLevel;

	/// <summary>
	/// These hold the left number's digits, one array per place value, indexed by exercise.
	/// </summary>
	private int[] m_millionNum;
	private int[] m_hundredThousandNum;
	private int[] m_tenThousandNum;
	private int[] m_thousandNum;
	private int[] m_hundredsNum;
	private int[] m_tensNum;
	private int[] m_onesNum;
	private int[] m_tenthNum;
	private int[] m_hunredthNum;
	private int[] m_thousandthNum;

	/// <summary>
	/// These hold the second number's digits, per exercise.
	/// </summary>
	private int[] m_subMillionNum;
	private int[] m_subHundredThousandNum;
	private int[] m_subTenThousandNum;
	private int[] m_subThousandNum;
	private int[] m_subHundredsNum;
	private int[] m_subTensNum;
	private int[] m_subOnesNum;
	private int[] m_subTenthNum;
	private int[] m_subHundredthNum;
	private int[] m_subthousandthNum;
	/// <summary>
	/// This holds 1 to 3 per exercise; together with m_allRandomNum it decides addition or
	/// subtraction.
	/// </summary>
	private int[] m_randomNum;
	/// <summary>
	/// This holds 0 to 3 per exercise and sets the number's shape; see InitGameVariables.
	/// </summary>
	private int[] m_allRandomNum;
	/// <summary>
	/// This holds 0 to 2 per exercise on level 1 subtraction and sets the right number's shape.
	/// </summary>
	private int[] m_rightRandomNum;

	/// <summary>
	/// While this is true, Update lets the pointer move RightNum.
	/// </summary>
	private bool m_controlMousePos = false;
	/// <summary>
	/// This is the pointer x at the last snap; a step needs more than 0.6 of travel from here.
	/// </summary>
	private float m_tempMousePos;
	/// <summary>
	/// This is the width from the first to the last counted slot of RightNum, set in
	/// BuildSectionUI. Half of it offsets the pointer in Update.
	/// </summary>
	private float m_centerNum;
	/// <summary>
	/// When true, the next Update snaps to the pointer and resets m_tempMousePos.
	/// </summary>
	private bool m_controlPos = true;

	/// <summary>
	/// This is the input lock: while it is true, MouseActions ignores every event.
	/// </summary>
	private bool m_controlRodo = false;
	/// <summary>
	/// This counts tablet presses on the collider during the current exercise.
	/// </summary>
	private int m_index = 0;

	/// <summary>
	/// Index 0 is the interactive expression and index 1 the greyed copy; NewTest rebuilds both.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_expressionList = new System.Collections.Generic.List<GameObject>();

	/// <summary>
	/// The order matters. LoadFont edits the prefab that LoadAssetBundle loaded, and BuildSectionUI
	/// reads the digit arrays that InitGameVariables fills, at index m_currentTest.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		// InitGameVariables reads the level once, so every exercise in the session shares one
		// level, and its digits stay fixed for redos of the same exercise.
		InitGameVariables ();

		// BuildSectionUI indexes every digit and shape array with m_currentTest, so the index must
		// be valid before the build runs. Here 0 selects the first of the m_maxTest exercises.
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	/// <summary>
	/// This is the drag for the interactive expression, index 0. It runs only after ShowWhitBg has
	/// set m_controlMousePos, and never while the base class reports p_blocked. Only RightNum moves
	/// here; LeftNum stays where ShowWhitBg put it.
	/// </summary>
	void Update () {
		// p_blocked is read every frame, so a block from the base class pauses the drag at once
		// and leaves RightNum where it is. m_controlPos keeps its value across the pause, so the
		// drag resumes in the same snap or step state.
		if (m_controlMousePos && !p_blocked) {
			// The depth passed is the camera's distance to z = 0, for a camera at negative z
			// looking along +z. Only the x of the result is used.
			Vector3 inputPos = Camera.main.ScreenToWorldPoint ( new Vector3 (Input.mousePosition.x,Input.mousePosition.y, -Camera.main.transform.position.z) );

			// m_controlPos is true when this frame should snap and record a new reference. It
			// starts true and is set back to true after every single-column step.
			if(m_controlPos){
				// This is the reference for the step test below. Because it is set to the current
				// pointer x, the step test in this same frame sees a distance of 0 and does
				// nothing.
				m_tempMousePos=inputPos.x;
				// Clearing the flag means the following frames run only the step test below.
				// RightNum therefore cannot jump by several columns again until a single-column
				// step re-arms the snap.
				m_controlPos=false;
				// On the first frame of a drag, RightNum snaps toward the pointer by a whole
				// number of 0.6 columns. The pointer is first shifted left by half of m_centerNum,
				// so it stands for the middle of the shown digits rather than for RightNum's
				// origin. The cast truncates toward zero. With the pointer at 2.0, m_centerNum 2.4
				// and RightNum at -0.7, the offset is 2.0 - 1.2 + 0.7 = 1.5, and 1.5 / 0.6 = 2.5
				// gives k = 2. RightNum moves 1.2 and the remaining 0.3 is left unmoved.
				int k=Mathf.Abs((int) ((inputPos.x-m_centerNum*0.5f-m_expressionList[0].transform.Find("RightNum").position.x)/0.6f));
				// The direction is chosen here because k came from Mathf.Abs. Unlike the
				// single-column step below, this snap is not held to the -3.5 to 6 band.
				if(inputPos.x-m_centerNum*0.5f>m_expressionList[0].transform.Find("RightNum").position.x){
					// Both snap moves keep RightNum's y and force z to 0, so the drag only ever
					// changes x.
					m_expressionList[0].transform.Find("RightNum").position=new Vector3(m_expressionList[0].transform.Find("RightNum").position.x+0.6f*k,m_expressionList[0].transform.Find("RightNum").position.y,0);
													}
				else{
					// When the shifted pointer is left of RightNum's origin, k columns are
					// subtracted instead. With an offset of -1.5 rather than 1.5, k is still 2 and
					// RightNum moves by -1.2.
					m_expressionList[0].transform.Find("RightNum").position=new Vector3(m_expressionList[0].transform.Find("RightNum").position.x-0.6f*k,m_expressionList[0].transform.Find("RightNum").position.y,0);
				}
			}
			// After the snap, RightNum steps exactly one column once the pointer has moved more
			// than 0.6 from where it was at the last snap. This happens only while the pointer,
			// less half of m_centerNum, lies between -3.5 and 6. Moving only in 0.6 steps keeps
			// RightNum's slots on the same column grid as LeftNum's, and ComparePosXEqual relies
			// on that grid.
			if(inputPos.x-m_centerNum*0.5f>-3.5f&&inputPos.x-m_centerNum*0.5f<6&&Mathf.Abs(inputPos.x-m_tempMousePos)>0.6f){
				// The direction again compares the shifted pointer with RightNum's origin, not
				// with the reference x. With m_centerNum 3.0 the band test allows steps only while
				// the raw pointer lies between -2.0 and 7.5, because 1.5 is subtracted before the
				// -3.5 and 6 limits apply.
				if(inputPos.x-m_centerNum*0.5f > m_expressionList[0].transform.Find("RightNum").position.x){
					// Only one column moves per step, however far the pointer has gone. A pointer
					// 1.5 past its reference still moves RightNum by just 0.6, and the next frames
					// must record a new reference and see another 0.6 of travel before it moves
					// again.
					m_expressionList[0].transform.Find("RightNum").position=new Vector3(m_expressionList[0].transform.Find("RightNum").position.x+0.6f,m_expressionList[0].transform.Find("RightNum").position.y,0);
				}
				else{
					// This is the same single-column step to the left, keeping y and forcing z to
					// 0 as the snap does.
					m_expressionList[0].transform.Find("RightNum").position=new Vector3(m_expressionList[0].transform.Find("RightNum").position.x-0.6f,m_expressionList[0].transform.Find("RightNum").position.y,0);
				}
				// This re-arms the snap, so the next frame records a fresh reference x. The
				// pointer must then travel another 0.6 before RightNum steps again.
				m_controlPos=true;
			}	
		}
	}
	
	/// <summary>
	/// These asset names must exist in p_assetBundle. LoadFont edits m_expressionPrefab afterwards,
	/// so this has to run first.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// LoadAsset<T> looks the asset up by name and type in the bundle the base class provides.
		// A missing name leaves the field null, and the failure then surfaces later, where the
		// field is first used rather than here.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_1");
		// The expression prefab must hold LeftNum, RightNum and Sign children, with eleven named
		// slots under each number. LoadFont, BuildSectionUI, MyAnimation and ShowWhitBg all look
		// those slots up by name.
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Expression");
		m_moveSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_MoveSquare");
		m_signPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Sign");
		m_colliderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Collider");
	}

	/// <summary>
	/// The font is set on the prefab itself, so every instance made later inherits it. A TextMesh
	/// draws with its MeshRenderer's material, which must be the font's material, so both are set
	/// for every slot.
	/// </summary>
	protected void LoadFont ()
	{
		// The same font serves all 22 slots, eleven under each number. Each slot's renderer gets
		// the font's own material, so every digit and point draws from that one font.
		Font defaultFont  = ResourceManager.Instance.defaultChineseFont;

		// Transform.Find with a plain name looks only at direct children. "LeftNum" must therefore
		// be a child of the prefab root, and "Millions" a child of LeftNum. A renamed slot makes
		// Find return null, and the GetComponent call that follows then fails.
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Millions").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Millions").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("HundredThousands").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("HundredThousands").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("TenThousands").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("TenThousands").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("Thousands").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Thousands").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("Hundreds").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Hundreds").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("Tens").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Tens").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("Ones").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Ones").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("Hundredths").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Hundredths").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("Tenths").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Tenths").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("Thousandths").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Thousandths").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("LeftNum").Find ("Point").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("LeftNum").Find ("Point").GetComponent<MeshRenderer>().material = defaultFont.material;

		// RightNum's eleven slots get the same font and material, so both numbers draw with one
		// font when they are placed one above the other.
		m_expressionPrefab.transform.Find ("RightNum").Find ("Millions").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("Millions").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_expressionPrefab.transform.Find ("RightNum").Find ("HundredThousands").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("HundredThousands").GetComponent<MeshRenderer>().material = defaultFont.material;
		
		m_expressionPrefab.transform.Find ("RightNum").Find ("TenThousands").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("TenThousands").GetComponent<MeshRenderer>().material = defaultFont.material;
		
		m_expressionPrefab.transform.Find ("RightNum").Find ("Thousands").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("Thousands").GetComponent<MeshRenderer>().material = defaultFont.material;
		
		m_expressionPrefab.transform.Find ("RightNum").Find ("Hundreds").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("Hundreds").GetComponent<MeshRenderer>().material = defaultFont.material;
		
		m_expressionPrefab.transform.Find ("RightNum").Find ("Tens").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("Tens").GetComponent<MeshRenderer>().material = defaultFont.material;
		
		m_expressionPrefab.transform.Find ("RightNum").Find ("Ones").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("Ones").GetComponent<MeshRenderer>().material = defaultFont.material;
		
		m_expressionPrefab.transform.Find ("RightNum").Find ("Hundredths").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("Hundredths").GetComponent<MeshRenderer>().material = defaultFont.material;
		
		m_expressionPrefab.transform.Find ("RightNum").Find ("Tenths").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("Tenths").GetComponent<MeshRenderer>().material = defaultFont.material;
		
		m_expressionPrefab.transform.Find ("RightNum").Find ("Thousandths").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("Thousandths").GetComponent<MeshRenderer>().material = defaultFont.material;
		
		m_expressionPrefab.transform.Find ("RightNum").Find ("Point").GetComponent<TextMesh>().font = defaultFont;
		m_expressionPrefab.transform.Find ("RightNum").Find ("Point").GetComponent<MeshRenderer>().material = defaultFont.material;
	}

	/// <summary>
	/// This draws the digits for all m_maxTest exercises at once, one array entry per exercise, so
	/// a redo at the same m_currentTest shows the same numbers. Random.Range with int arguments
	/// excludes its upper bound: Range(1,10) yields 1 to 9. Place digits are therefore never 0,
	/// except the level 0 hundredths below. Arrays that a branch does not fill keep C#'s default of
	/// 0.
	/// </summary>
	protected override void InitGameVariables()
	{
		// Every level test in this class is against 0 or 1. Any other value takes the else
		// branches in this method but neither level branch of BuildSectionUI's RightNum code.
		m_currentLevel = GameController.Instance.currentLevel;

		m_millionNum = new int[m_maxTest];
		m_hundredThousandNum = new int[m_maxTest];
		m_tenThousandNum = new int[m_maxTest];
		m_thousandNum = new int[m_maxTest];
		m_hundredsNum = new int[m_maxTest];
		m_tensNum = new int[m_maxTest];
		m_onesNum = new int[m_maxTest];
		m_tenthNum = new int[m_maxTest];
		m_hunredthNum = new int[m_maxTest];
		m_thousandthNum = new int[m_maxTest];

		m_subMillionNum = new int[m_maxTest];
		m_subHundredThousandNum = new int[m_maxTest];
		m_subTenThousandNum = new int[m_maxTest];
		m_subThousandNum = new int[m_maxTest];
		m_subHundredsNum = new int[m_maxTest];
		m_subTensNum = new int[m_maxTest];
		m_subOnesNum = new int[m_maxTest];
		m_subTenthNum = new int[m_maxTest];
		m_subHundredthNum = new int[m_maxTest];
		m_subthousandthNum = new int[m_maxTest];
		m_randomNum = new int[m_maxTest];
		m_allRandomNum = new int[m_maxTest];
		m_rightRandomNum = new int[m_maxTest];

		// Each index gets its own draws, so an exercise's operation, shape and digits are
		// independent of the others. All m_maxTest exercises are fixed before the first one is
		// shown.
		for (int i=0; i<m_maxTest; ++i) {
			// The result is 1 to 3, and only 2 is even.
			m_randomNum [i] = Random.Range (1, 4);
			// The result is 0 to 3. For subtraction it picks how many places the left number
			// shows; for addition it only has to be nonzero.
			m_allRandomNum [i] = Random.Range (0,4);
			// This condition marks an addition. m_randomNum is 2 with chance 1/3 and
			// m_allRandomNum is nonzero with chance 3/4, so about 1 exercise in 4 is an addition.
			// The same test picks the layout in BuildSectionUI and ShowWhitBg, so all of these
			// places must change together.
			if(m_allRandomNum[i]!=0&&m_randomNum[i]%2==0){
				// Level 0 addition gives a left number like 3.57, with ones from 1 to 4, and a
				// right number like 26.418, with tens from 1 to 4.
				if(m_currentLevel==0){
					// Level 0 addition uses only ones, tenths and hundredths on the left. The
					// other left arrays at this index stay 0, and BuildSectionUI blanks or skips
					// their slots rather than reading them.
					m_onesNum[i] = Random.Range(1,5);

					m_tenthNum[i]= Random.Range(1,10);
					m_hunredthNum[i]= Random.Range(1,10);

					// With right tens from 1 to 4, ones from 1 to 9 and three decimals from 1 to
					// 9, the right number lies between 11.111 and 49.999. For example, tens 2,
					// ones 6, then 4, 1 and 8 give 26.418.
					m_subTensNum[i] = Random.Range(1,5);

					m_subOnesNum[i] = Random.Range(1,10);

					m_subTenthNum[i] = Random.Range(1,10);

					m_subHundredthNum[i] = Random.Range(1,10);

					m_subthousandthNum[i] =Random.Range(1,10);
				}
				else{
					// Level 1 addition draws ones digits from 5 to 9 and every other place from 1
					// to 9.
					m_tensNum[i] = Random.Range(1,10);
					// Range(5,10) puts the ones digit at 5 to 9 on both numbers in this branch,
					// while every other place is drawn from 1 to 9.
					m_onesNum[i] = Random.Range(5,10);
					
					m_tenthNum[i]= Random.Range(1,10);
					m_hunredthNum[i]= Random.Range(1,10);
					m_thousandthNum[i]= Random.Range(1,10);
					
					// All five higher right places are filled here, so whichever level 1 right
					// shape BuildSectionUI picks finds a nonzero digit in every slot it shows,
					// from millions down.
					m_subMillionNum[i]=Random.Range(1,10);
					m_subHundredThousandNum[i] = Random.Range(1,10);
					m_subTenThousandNum[i] = Random.Range(1,10);
					m_subThousandNum[i] = Random.Range(1,10);
					m_subHundredsNum[i] = Random.Range(1,10);
					m_subTensNum[i] = Random.Range(1,10);
					
					m_subOnesNum[i] = Random.Range(5,10);
					
					m_subTenthNum[i] = Random.Range(1,10);
					
					m_subHundredthNum[i] = Random.Range(1,10);

					m_subthousandthNum[i] =Random.Range(1,10);
				}
			}
			else{
				// For subtraction on both levels, the left number's tens to thousandths are always
				// drawn. m_allRandomNum later decides how many of them are shown.
				m_tensNum[i] = Random.Range(1,10);
				// The tens digit is always drawn, but level 0 shape 0 blanks it when building. The
				// ones digit is 5 to 9 here, as in level 1 addition.
				m_onesNum[i] = Random.Range(5,10);
				
				m_tenthNum[i]= Random.Range(1,10);
				m_hunredthNum[i]= Random.Range(1,10);
				m_thousandthNum[i]= Random.Range(1,10);
				if(m_currentLevel==1){
					// Only level 1 subtraction draws m_rightRandomNum, from 0 to 2, which picks
					// the right number's shape in BuildSectionUI. Every other entry stays 0.
					m_rightRandomNum[i] = Random.Range(0,3);
					// Left places from millions to hundreds are drawn only on level 1, the only
					// level whose layouts turn those slots on. On level 0 they stay 0 and no level
					// 0 layout reads them.
					m_millionNum[i]= Random.Range(1,10);
					m_hundredThousandNum[i] = Random.Range(1,10);
					m_tenThousandNum[i] = Random.Range(1,10);
					m_thousandNum[i] = Random.Range(1,10);
					m_hundredsNum[i] = Random.Range(1,10);
					// The right tens and thousandths are drawn only on level 1 subtraction. Level
					// 0 subtraction blanks both slots in BuildSectionUI, so their 0 entries are
					// never shown.
					m_subTensNum[i] = Random.Range(1,10);
					
					m_subthousandthNum[i] =Random.Range(1,10);
				}
				// The right ones and tenths are drawn on both levels from 1 to 9. Every
				// subtraction shape shows them, so the right number always has a digit just before
				// and just after its point.
				m_subOnesNum[i] = Random.Range(1,10);
				
				m_subTenthNum[i] = Random.Range(1,10);
				// Level 0 subtraction allows a hundredths digit of 0. BuildSectionUI shows that
				// digit as a blank, so the right number then has one decimal place.
				if(m_currentLevel==0){
					m_subHundredthNum[i] = Random.Range(0,10);
					// When m_allRandomNum is 0, the left number shows only tenths, as in 7.3.
					// Redrawing a 0 here keeps the right number at two decimal places, as in 4.56.
					// Each draw ends the loop with chance 9/10.
					while(m_allRandomNum[i]==0&&m_subHundredthNum[i]==0){
						m_subHundredthNum[i] = Random.Range(0,10);
					}
				}
				else{
					// On level 1 the hundredths digit is never 0, so the right shapes that include
					// hundredths always show a digit in that slot.
					m_subHundredthNum[i] = Random.Range(1,10);
				}
			}
		}
	}

	/// <summary>
	/// This builds one exercise from the arrays at m_currentTest. It makes two identical
	/// expressions: index 0 is the one the pupil moves, and index 1 stays in place as a greyed
	/// copy. Every digit slot sits on a 0.6 grid in local x, one column per place value. Input
	/// stays locked until ShowWhitBg finishes.
	/// </summary>
	protected override void BuildSectionUI()
	{	
		// GameObject.Find searches the whole scene by name on every build. An object called
		// Background with a SpriteRenderer must exist whenever this runs, including on redo.
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		// MyAnimation later moves the player to x 9 on this same y.
		p_player.transform.position = new Vector3( p_player.transform.position.x, -4.3f, 0);
		
		// NewTest destroys the previous square before this runs, so each build works with a new
		// square. It stays at the prefab's position until the level 1 shift below and the
		// parenting at the end of ShowWhitBg.
		m_moveSquare = Instantiate (m_moveSquarePrefab);
		m_moveSquare.name = "MoveSquare";
		// Level 1 shifts the square one 0.6 column right. It is later parented to RightNum and
		// moves with it.
		if(m_currentLevel==1){
			m_moveSquare.transform.position=new Vector3(m_moveSquare.transform.position.x+0.6f,m_moveSquare.transform.position.y,0);
		}
		
		m_sign = Instantiate (m_signPrefab);
		m_sign.name = "Sign";
		// For addition the free-standing sign shows Add; otherwise the prefab's sprite is left as
		// it is.
		if(m_allRandomNum[m_currentTest]!=0&&m_randomNum[m_currentTest]%2==0){
			m_sign.transform.Find("Sub").gameObject.SetActive(false);
			m_sign.transform.Find("Add").gameObject.SetActive(true);
		}


		// The collider stays inactive so it receives no input until ShowWhitBg activates it.
		m_collider = Instantiate (m_colliderPrefab);
		m_collider.name = "Collider";
		m_collider.SetActive (false);
		
		// Both passes read the same test data, so the copy gets the same text and layout as the
		// interactive expression.
		for (int i=0; i<2; i++) {
			// Each pass instantiates the prefab that LoadFont already edited. Both instances
			// therefore start with the font set and with whichever slots the prefab leaves active,
			// which the level 1 code below switches on.
			m_expression = Instantiate(m_expressionPrefab);
			// The names Expression0 and Expression1 tell the two apart in the hierarchy. The code
			// itself reaches them only through m_expressionList, in the order they are added.
			m_expression.name = "Expression"+i;
			// Background pieces 0 to 2 start fully transparent, and ShowWhitBg later fades the
			// chosen pieces to alpha 1. The higher places are cleared only on level 1, the only
			// level that turns those slots on. Reading .material gives each renderer its own
			// material copy, so this alpha applies to each slot separately.
			for(int j=0; j<3; ++j){
				m_expression.transform.Find("LeftNum").Find("Tens").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("LeftNum").Find("Ones").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("LeftNum").Find("Tenths").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("LeftNum").Find("Hundredths").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("LeftNum").Find("Thousandths").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("LeftNum").Find("Point").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				
				m_expression.transform.Find("RightNum").Find("Tens").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("RightNum").Find("Ones").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("RightNum").Find("Tenths").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("RightNum").Find("Hundredths").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("RightNum").Find("Thousandths").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				m_expression.transform.Find("RightNum").Find("Point").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				if(m_currentLevel==1){
					m_expression.transform.Find("LeftNum").Find("Millions").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
					m_expression.transform.Find("LeftNum").Find("HundredThousands").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
					m_expression.transform.Find("LeftNum").Find("TenThousands").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
					m_expression.transform.Find("LeftNum").Find("Thousands").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
					m_expression.transform.Find("LeftNum").Find("Hundreds").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
					
					
					
					m_expression.transform.Find("RightNum").Find("Millions").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
					m_expression.transform.Find("RightNum").Find("HundredThousands").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
					m_expression.transform.Find("RightNum").Find("TenThousands").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
					m_expression.transform.Find("RightNum").Find("Thousands").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
					m_expression.transform.Find("RightNum").Find("Hundreds").Find("Bg").Find(j.ToString()).GetComponent<SpriteRenderer>().material.color=new Vector4(1,1,1,0);
				}

			}

			// For addition, the level 0 left number is ones and two decimals, and the right number
			// is tens, ones and three decimals. Level 1 uses the m_rightRandomNum shapes below.
			if(m_allRandomNum[m_currentTest]!=0&&m_randomNum[m_currentTest]%2==0){
				// The expression's own Sign child switches to Add as well. ShowWhitBg later checks
				// which child of the copy's sign is active, and greys that one.
				m_expression.transform.Find("Sign").Find("Sub").gameObject.SetActive(false);
				m_expression.transform.Find("Sign").Find("Add").gameObject.SetActive(true);
				if(m_currentLevel==0){
					// With tens and thousandths blank, a left number such as 3.57 shows 3 in ones,
					// the point, then 5 and 7. The blank slots still keep their columns, so
					// MyAnimation can test them against the right number's digits.
					m_expression.transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text=string.Empty;
					m_expression.transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().text=m_onesNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text=m_tenthNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=m_hunredthNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
					
					// In this left layout, tenths sit at local 0 and each other place is one 0.6
					// column further left or right.
					m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(1.2f, 0, 0);
					m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(0.6f, 0, 0);
					m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(0, 0, 0);
					m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-0.6f, 0, 0);
					m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-1.2f, 0, 0);
					m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-1.8f, 0, 0);
					
					// All five right places show a digit here, because the level 0 addition draw
					// never gives them 0.
					m_expression.transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text=m_subTensNum[m_currentTest].ToString();
					m_expression.transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
					m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
					m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
					m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=m_subthousandthNum[m_currentTest].ToString();
					
					// In the right layout, ones sit at local 0, with slots running 0.6 apart from
					// tens at -0.6 to thousandths at 2.4.
					m_expression.transform.Find("RightNum").Find("Tens").localPosition = new Vector3(-0.6f, 0, 0);
					m_expression.transform.Find("RightNum").Find("Ones").localPosition = new Vector3(0, 0, 0);
					m_expression.transform.Find("RightNum").Find("Point").localPosition = new Vector3(0.6f, 0, 0);
					m_expression.transform.Find("RightNum").Find("Tenths").localPosition = new Vector3(1.2f, 0, 0);
					m_expression.transform.Find("RightNum").Find("Hundredths").localPosition = new Vector3(1.8f, 0, 0);
					m_expression.transform.Find("RightNum").Find("Thousandths").localPosition = new Vector3(2.4f, 0, 0);
				}
				else{
					// Level 1 turns on the five higher place slots. Blank text keeps the unused
					// ones empty while they still hold their columns.
					m_expression.transform.Find("LeftNum").Find("Millions").gameObject.SetActive(true);
					m_expression.transform.Find("LeftNum").Find("HundredThousands").gameObject.SetActive(true);
					m_expression.transform.Find("LeftNum").Find("TenThousands").gameObject.SetActive(true);
					m_expression.transform.Find("LeftNum").Find("Thousands").gameObject.SetActive(true);
					m_expression.transform.Find("LeftNum").Find("Hundreds").gameObject.SetActive(true);
					// Left shapes: 0 is ones and three decimals; 1 is tens, ones and two decimals;
					// 2 is tens, ones and three decimals. Cases 0 and 2 share positions, and case
					// 1 is shifted one column right.
					switch(m_rightRandomNum[m_currentTest]){
					case 0:
						m_expression.transform.Find("LeftNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("TenThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Thousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Hundreds").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text=m_subthousandthNum[m_currentTest].ToString();

						// In shape 0, thousandths sits at local 0, so LeftNum's origin is at its
						// last digit. Each larger place sits one 0.6 column further left, down to
						// millions at -6.
						m_expression.transform.Find("LeftNum").Find("Millions").localPosition = new Vector3(-6, 0, 0);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").localPosition = new Vector3(-5.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("TenThousands").localPosition = new Vector3(-4.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousands").localPosition = new Vector3(-4.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundreds").localPosition = new Vector3(-3.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(0, 0, 0);
						break;
					case 1:
						m_expression.transform.Find("LeftNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("TenThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Thousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Hundreds").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text=m_subTensNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
						
						// Shape 1 ends at hundredths, so hundredths takes local 0. Every slot then
						// lies one column right of where shape 0 puts it: millions at -5.4 and
						// thousandths at 0.6.
						m_expression.transform.Find("LeftNum").Find("Millions").localPosition = new Vector3(-5.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").localPosition = new Vector3(-4.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("TenThousands").localPosition = new Vector3(-4.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousands").localPosition = new Vector3(-3.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundreds").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(0.6f, 0, 0);
						break;
					case 2:
						m_expression.transform.Find("LeftNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("TenThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Thousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Hundreds").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text=m_subTensNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text=m_subthousandthNum[m_currentTest].ToString();

						// These values repeat shape 0, because both shapes end at thousandths.
						m_expression.transform.Find("LeftNum").Find("Millions").localPosition = new Vector3(-6, 0, 0);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").localPosition = new Vector3(-5.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("TenThousands").localPosition = new Vector3(-4.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousands").localPosition = new Vector3(-4.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundreds").localPosition = new Vector3(-3.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(0, 0, 0);
						break;
					}
				}
				// This is the span from RightNum's tens slot to its thousandths slot: 2.4 - (-0.6)
				// = 3.0 for the level 0 layout above. Update uses half of it to offset the
				// pointer. World positions can be read straight after setting localPosition
				// because Unity updates them at once. On level 1 the RightNum switch below
				// replaces this value.
				m_centerNum=m_expression.transform.Find("RightNum").Find("Thousandths").position.x-m_expression.transform.Find("RightNum").Find("Tens").position.x;
			}
			else{
				// For subtraction, m_allRandomNum picks the left number's shape. On level 0 the
				// shapes are: 0 ones and tenths; 1 tens, ones and tenths; 2 with two decimals; 3
				// with three decimals. On level 1 the leading place grows to thousands, hundred
				// thousands, ten thousands and millions.
				switch(m_allRandomNum[m_currentTest]){
				case 0:
					if(m_currentLevel==1){
						// On level 1 every subtraction shape switches the five higher slots on
						// first. Shape 0 then fills only thousands and hundreds and blanks the
						// three places above them.
						m_expression.transform.Find("LeftNum").Find("Millions").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("TenThousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("Thousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("Hundreds").gameObject.SetActive(true);
						
						m_expression.transform.Find("LeftNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("TenThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Thousands").GetComponent<TextMesh>().text=m_thousandNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Hundreds").GetComponent<TextMesh>().text=m_hundredsNum[m_currentTest].ToString();
					}
					// Tens is blanked here for both levels, and level 1 fills it again below.
					m_expression.transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text=string.Empty;
					m_expression.transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().text=m_onesNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text=m_tenthNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=string.Empty;
					m_expression.transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
					
					// Level 0 shape 0 puts tenths at local 0, so 7.3 has ones at -1.2, the point
					// at -0.6 and tenths at 0. The blank tens, hundredths and thousandths slots
					// sit at -1.8, 0.6 and 1.2.
					if(m_currentLevel==0){
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-1.8f, 0, 0);
				}
					else{
						// Level 1 case 0 keeps a tens digit, giving a number like 4327.5.
						m_expression.transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text=m_tensNum[m_currentTest].ToString();
						
						// Here tenths is again at local 0 and the whole part extends left. In
						// 4327.5, thousands is at -3 and hundreds at -2.4, while the three blank
						// higher slots run out to millions at -4.8.
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundreds").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousands").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("LeftNum").Find("TenThousands").localPosition = new Vector3(-3.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").localPosition = new Vector3(-4.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Millions").localPosition = new Vector3(-4.8f, 0, 0);
					}
					break;
				case 1:
					if(m_currentLevel==1){
						// Level 1 shape 1 fills hundred thousands down to hundreds and leaves only
						// millions blank.
						m_expression.transform.Find("LeftNum").Find("Millions").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("TenThousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("Thousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("Hundreds").gameObject.SetActive(true);

						m_expression.transform.Find("LeftNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("HundredThousands").GetComponent<TextMesh>().text=m_hundredThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("TenThousands").GetComponent<TextMesh>().text=m_tenThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Thousands").GetComponent<TextMesh>().text=m_thousandNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Hundreds").GetComponent<TextMesh>().text=m_hundredsNum[m_currentTest].ToString();
					}
					// Tens, ones and tenths are set here for both levels. On level 1 the branch
					// below blanks the point and tenths again, leaving a six-digit whole number.
					m_expression.transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text=m_tensNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().text=m_onesNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text=m_tenthNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=string.Empty;
					m_expression.transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
					
					if(m_currentLevel==0){
						// Level 0 shape 1, as in 47.3, uses the shape 0 positions with tens now
						// filled, so tenths still sits at local 0.
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-1.8f, 0, 0);
					}
					else{
						// Level 1 case 1 is a whole number. The point and tenths are blanked, and
						// ones sit at local 0 instead of tenths.
						m_expression.transform.Find("LeftNum").Find("Point").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text=string.Empty;
						// With ones at local 0, this whole number's last digit marks LeftNum's
						// origin. The blank point and decimal slots lie to its right, from 0.6 to
						// 2.4.
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(2.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundreds").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousands").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("TenThousands").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Millions").localPosition = new Vector3(-3.6f, 0, 0);
					}
					break;
				case 2:
					if(m_currentLevel==1){
						// Level 1 shape 2 fills ten thousands, thousands and hundreds, and leaves
						// the top two places blank.
						m_expression.transform.Find("LeftNum").Find("Millions").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("TenThousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("Thousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("Hundreds").gameObject.SetActive(true);

						m_expression.transform.Find("LeftNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("TenThousands").GetComponent<TextMesh>().text=m_tenThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Thousands").GetComponent<TextMesh>().text=m_thousandNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Hundreds").GetComponent<TextMesh>().text=m_hundredsNum[m_currentTest].ToString();
					}
					m_expression.transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text=m_tensNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().text=m_onesNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text=m_tenthNum[m_currentTest].ToString();
					// Shape 2 fills hundredths on both levels here. Level 1 blanks it again in its
					// branch below.
					m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=m_hunredthNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
					if(m_currentLevel==0){
						// Level 0 shape 2, as in 47.35, ends at hundredths, which takes local 0
						// with tenths at -0.6.
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-2.4f, 0, 0);
					}
					else{
						// Level 1 case 2 blanks the hundredths again, so the number ends at
						// tenths.
						m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=string.Empty;
						// These are the shape 0 positions, with tenths at 0, because on level 1
						// this number also ends at tenths.
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundreds").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousands").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("LeftNum").Find("TenThousands").localPosition = new Vector3(-3.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").localPosition = new Vector3(-4.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Millions").localPosition = new Vector3(-4.8f, 0, 0);
					}
					break;
				case 3:
					// Level 1 shape 3 fills every place from millions down to hundreds.
					if(m_currentLevel==1){
						m_expression.transform.Find("LeftNum").Find("Millions").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("TenThousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("Thousands").gameObject.SetActive(true);
						m_expression.transform.Find("LeftNum").Find("Hundreds").gameObject.SetActive(true);
						
						m_expression.transform.Find("LeftNum").Find("Millions").GetComponent<TextMesh>().text=m_millionNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("HundredThousands").GetComponent<TextMesh>().text=m_hundredThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("TenThousands").GetComponent<TextMesh>().text=m_tenThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Thousands").GetComponent<TextMesh>().text=m_thousandNum[m_currentTest].ToString();
						m_expression.transform.Find("LeftNum").Find("Hundreds").GetComponent<TextMesh>().text=m_hundredsNum[m_currentTest].ToString();
					}
					m_expression.transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text=m_tensNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().text=m_onesNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text=m_tenthNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=m_hunredthNum[m_currentTest].ToString();
					m_expression.transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text=m_thousandthNum[m_currentTest].ToString();
					if(m_currentLevel==0){
						// Level 0 shape 3, as in 47.352, ends at thousandths, which therefore
						// takes local 0.
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-3, 0, 0);
					}
					else{
						// Level 1 case 3 also ends at tenths; the millions digit is what sets it
						// apart.
						m_expression.transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
						// These are the shape 0 positions again, with tenths at 0 and millions at
						// -4.8.
						m_expression.transform.Find("LeftNum").Find("Thousandths").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundredths").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tenths").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Point").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Ones").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Tens").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Hundreds").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Thousands").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("LeftNum").Find("TenThousands").localPosition = new Vector3(-3.6f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("HundredThousands").localPosition = new Vector3(-4.2f, 0, 0);
						m_expression.transform.Find("LeftNum").Find("Millions").localPosition = new Vector3(-4.8f, 0, 0);
					}
					break;
				
				}
			}
			

			// This sets RightNum for level 0 subtraction. Addition already set it above, which is
			// why the first branch is empty.
			if(m_currentLevel==0){
				if(m_allRandomNum[m_currentTest]!=0&&m_randomNum[m_currentTest]%2==0){
				}
				else{
					// Tens and thousandths are blanked here, so a level 0 subtraction right number
					// reads like 4.56, or like 4.5 when the hundredths digit is 0.
					m_expression.transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text=string.Empty;
					m_expression.transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
					m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
					// The hundredths text is set first and blanked only when the digit is 0, so a
					// nonzero digit is shown as drawn.
					m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
					m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
					// A hundredths digit of 0 is shown as a blank, so the right number ends at
					// tenths.
					if(m_subHundredthNum[m_currentTest]==0){
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=string.Empty;
					}
					// This is the same right layout that level 0 addition uses, with ones at local
					// 0, so the drag starts from the same RightNum geometry for both operations on
					// level 0.
					m_expression.transform.Find("RightNum").Find("Tens").localPosition = new Vector3(-0.6f, 0, 0);
					m_expression.transform.Find("RightNum").Find("Ones").localPosition = new Vector3(0, 0, 0);
					m_expression.transform.Find("RightNum").Find("Point").localPosition = new Vector3(0.6f, 0, 0);
					m_expression.transform.Find("RightNum").Find("Tenths").localPosition = new Vector3(1.2f, 0, 0);
					m_expression.transform.Find("RightNum").Find("Hundredths").localPosition = new Vector3(1.8f, 0, 0);
					m_expression.transform.Find("RightNum").Find("Thousandths").localPosition = new Vector3(2.4f, 0, 0);
					
					// The span runs from ones to hundredths, 1.8 in this layout. When the
					// hundredths slot is blank it runs to tenths instead, giving 1.2.
					m_centerNum=m_expression.transform.Find("RightNum").Find("Hundredths").position.x-m_expression.transform.Find("RightNum").Find("Ones").position.x;
					if(m_subHundredthNum[m_currentTest]==0){
						m_centerNum=m_expression.transform.Find("RightNum").Find("Tenths").position.x-m_expression.transform.Find("RightNum").Find("Ones").position.x;
					}
				}
				
			}
			else if(m_currentLevel==1){
				// For level 1 addition, the right number's shape comes from m_allRandomNum, which
				// is 1 to 3 whenever this branch runs.
				if(m_allRandomNum[m_currentTest]!=0&&m_randomNum[m_currentTest]%2==0){
					// The five higher right slots are switched on before any shape fills or blanks
					// them. A slot given blank text stays active but shows nothing, and it still
					// holds its column for MyAnimation's test.
					m_expression.transform.Find("RightNum").Find("Millions").gameObject.SetActive(true);
					m_expression.transform.Find("RightNum").Find("HundredThousands").gameObject.SetActive(true);
					m_expression.transform.Find("RightNum").Find("TenThousands").gameObject.SetActive(true);
					m_expression.transform.Find("RightNum").Find("Thousands").gameObject.SetActive(true);
					m_expression.transform.Find("RightNum").Find("Hundreds").gameObject.SetActive(true);
					switch(m_allRandomNum[m_currentTest]){
					case 0:
						m_expression.transform.Find("RightNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("TenThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Thousands").GetComponent<TextMesh>().text=m_subThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundreds").GetComponent<TextMesh>().text=m_subHundredsNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text=m_subTensNum[m_currentTest].ToString();
						
						m_expression.transform.Find("RightNum").Find("Thousandths").localPosition = new Vector3(4.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundredths").localPosition = new Vector3(3.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tenths").localPosition = new Vector3(3, 0, 0);
						m_expression.transform.Find("RightNum").Find("Point").localPosition = new Vector3(2.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Ones").localPosition = new Vector3(1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tens").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundreds").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousands").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("RightNum").Find("TenThousands").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("HundredThousands").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Millions").localPosition = new Vector3(-1.8f, 0, 0);
						// The span is 3 - 0 = 3.0, from thousands to tenths.
						m_centerNum=m_expression.transform.Find("RightNum").Find("Tenths").position.x-m_expression.transform.Find("RightNum").Find("Thousands").position.x;
						break;
					case 1:
						// Shape 1 fills hundred thousands down to ones; only millions is blank
						// above them.
						m_expression.transform.Find("RightNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("HundredThousands").GetComponent<TextMesh>().text=m_subHundredThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("TenThousands").GetComponent<TextMesh>().text=m_subTenThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Thousands").GetComponent<TextMesh>().text=m_subThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundreds").GetComponent<TextMesh>().text=m_subHundredsNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text=m_subTensNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
						// Case 1 is a whole number. The point and tenths text are cleared after
						// being filled above, and the later assignment wins.
						m_expression.transform.Find("RightNum").Find("Point").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=string.Empty;

						// Hundred thousands sits at local 0 here. The blank point and decimal
						// slots still hold their columns, from 3.6 up to 5.4.
						m_expression.transform.Find("RightNum").Find("Thousandths").localPosition = new Vector3(5.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundredths").localPosition = new Vector3(4.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tenths").localPosition = new Vector3(4.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Point").localPosition = new Vector3(3.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Ones").localPosition = new Vector3(3, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tens").localPosition = new Vector3(2.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundreds").localPosition = new Vector3(1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousands").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("TenThousands").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("HundredThousands").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("RightNum").Find("Millions").localPosition = new Vector3(-0.6f, 0, 0);
						// The span runs from hundred thousands at 0 to the blanked tenths at 4.2.
						// m_centerNum is therefore 4.2, even though the last digit shown is ones
						// at 3.
						m_centerNum=m_expression.transform.Find("RightNum").Find("Tenths").position.x-m_expression.transform.Find("RightNum").Find("HundredThousands").position.x;
						break;
					case 2:
						m_expression.transform.Find("RightNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						// Shape 2 fills ten thousands down to tenths and leaves the top two places
						// blank.
						m_expression.transform.Find("RightNum").Find("TenThousands").GetComponent<TextMesh>().text=m_subTenThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Thousands").GetComponent<TextMesh>().text=m_subThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundreds").GetComponent<TextMesh>().text=m_subHundredsNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text=m_subTensNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
						// This overrides the hundredths text set a few lines up, so the number
						// ends at tenths.
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=string.Empty;

						// Ten thousands takes local 0 in this shape, so every slot sits one column
						// left of where shape 1 puts it.
						m_expression.transform.Find("RightNum").Find("Thousandths").localPosition = new Vector3(4.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundredths").localPosition = new Vector3(4.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tenths").localPosition = new Vector3(3.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Point").localPosition = new Vector3(3, 0, 0);
						m_expression.transform.Find("RightNum").Find("Ones").localPosition = new Vector3(2.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tens").localPosition = new Vector3(1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundreds").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousands").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("TenThousands").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("RightNum").Find("HundredThousands").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Millions").localPosition = new Vector3(-1.2f, 0, 0);
						// The span runs from ten thousands at 0 to the blanked hundredths at 4.2,
						// so m_centerNum is also 4.2 for this shape.
						m_centerNum=m_expression.transform.Find("RightNum").Find("Hundredths").position.x-m_expression.transform.Find("RightNum").Find("TenThousands").position.x;
						break;
					case 3:
						// Shape 3 fills all seven whole places. After the overrides below, it
						// shows millions down to tenths.
						m_expression.transform.Find("RightNum").Find("Millions").GetComponent<TextMesh>().text=m_subMillionNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("HundredThousands").GetComponent<TextMesh>().text=m_subHundredThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("TenThousands").GetComponent<TextMesh>().text=m_subTenThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Thousands").GetComponent<TextMesh>().text=m_subThousandNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundreds").GetComponent<TextMesh>().text=m_subHundredsNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text=m_subTensNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=m_subthousandthNum[m_currentTest].ToString();
						// This overrides the hundredths and thousandths set just above, so this
						// shape ends at tenths.
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;

						m_expression.transform.Find("RightNum").Find("Thousandths").localPosition = new Vector3(6, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundredths").localPosition = new Vector3(5.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tenths").localPosition = new Vector3(4.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Point").localPosition = new Vector3(4.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Ones").localPosition = new Vector3(3.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tens").localPosition = new Vector3(3, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundreds").localPosition = new Vector3(2.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousands").localPosition = new Vector3(1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("TenThousands").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("HundredThousands").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Millions").localPosition = new Vector3(0, 0, 0);
						// The span runs from millions at 0 to thousandths at 6, giving 6.0, even
						// though the last two slots are blank.
						m_centerNum=m_expression.transform.Find("RightNum").Find("Thousandths").position.x-m_expression.transform.Find("RightNum").Find("Millions").position.x;
						break;
					}
				}
				else{
					// For level 1 subtraction, the right number's shape comes from
					// m_rightRandomNum, which is 0 to 2.
					m_expression.transform.Find("RightNum").Find("Millions").gameObject.SetActive(true);
					m_expression.transform.Find("RightNum").Find("HundredThousands").gameObject.SetActive(true);
					m_expression.transform.Find("RightNum").Find("TenThousands").gameObject.SetActive(true);
					m_expression.transform.Find("RightNum").Find("Thousands").gameObject.SetActive(true);
					m_expression.transform.Find("RightNum").Find("Hundreds").gameObject.SetActive(true);
					switch(m_rightRandomNum[m_currentTest]){
					case 0:
						// Shape 0 blanks every place above ones, giving a number like 6.482.
						m_expression.transform.Find("RightNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("TenThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Thousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Hundreds").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=m_subthousandthNum[m_currentTest].ToString();
						
						// Ones sits at local 0 in this shape, with the higher blank slots
						// stretching left to millions at -3.6.
						m_expression.transform.Find("RightNum").Find("Millions").localPosition = new Vector3(-3.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("HundredThousands").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("RightNum").Find("TenThousands").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousands").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundreds").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tens").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Ones").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("RightNum").Find("Point").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tenths").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundredths").localPosition = new Vector3(1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousandths").localPosition = new Vector3(2.4f, 0, 0);
						// The span is 2.4 - 0 = 2.4, from ones to thousandths.
						m_centerNum=m_expression.transform.Find("RightNum").Find("Thousandths").position.x-m_expression.transform.Find("RightNum").Find("Ones").position.x;
						break;
					case 1:
						// Shape 1 shows tens, ones, tenths and hundredths, like 38.27.
						m_expression.transform.Find("RightNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("TenThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Thousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Hundreds").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text=m_subTensNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=string.Empty;
						
						// Tens sits at local 0 in shapes 1 and 2, so every slot lies one column
						// left of where shape 0 puts it.
						m_expression.transform.Find("RightNum").Find("Millions").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("RightNum").Find("HundredThousands").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("TenThousands").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousands").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundreds").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tens").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("RightNum").Find("Ones").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Point").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tenths").localPosition = new Vector3(1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundredths").localPosition = new Vector3(2.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousandths").localPosition = new Vector3(3, 0, 0);
						// The span is 2.4 - 0 = 2.4, from tens to hundredths.
						m_centerNum=m_expression.transform.Find("RightNum").Find("Hundredths").position.x-m_expression.transform.Find("RightNum").Find("Tens").position.x;
						break;
					case 2:
						// Shape 2 adds a thousandths digit to shape 1, like 38.275.
						m_expression.transform.Find("RightNum").Find("Millions").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("HundredThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("TenThousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Thousands").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Hundreds").GetComponent<TextMesh>().text=string.Empty;
						m_expression.transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text=m_subTensNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text=m_subOnesNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text=m_subTenthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text=m_subHundredthNum[m_currentTest].ToString();
						m_expression.transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text=m_subthousandthNum[m_currentTest].ToString();
						
						m_expression.transform.Find("RightNum").Find("Millions").localPosition = new Vector3(-3, 0, 0);
						m_expression.transform.Find("RightNum").Find("HundredThousands").localPosition = new Vector3(-2.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("TenThousands").localPosition = new Vector3(-1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousands").localPosition = new Vector3(-1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundreds").localPosition = new Vector3(-0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tens").localPosition = new Vector3(0, 0, 0);
						m_expression.transform.Find("RightNum").Find("Ones").localPosition = new Vector3(0.6f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Point").localPosition = new Vector3(1.2f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Tenths").localPosition = new Vector3(1.8f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Hundredths").localPosition = new Vector3(2.4f, 0, 0);
						m_expression.transform.Find("RightNum").Find("Thousandths").localPosition = new Vector3(3, 0, 0);
						// The span is 3 - 0 = 3.0, from tens to thousandths.
						m_centerNum=m_expression.transform.Find("RightNum").Find("Thousandths").position.x-m_expression.transform.Find("RightNum").Find("Tens").position.x;
						break;
					}
				}
			}
			

			
			// The first expression added is index 0, the one that Update, MouseActions,
			// MyAnimation and ShowWhitBg move and check.
			m_expressionList.Add(m_expression);
		}


		// This blocks MouseActions while ShowWhitBg runs; ShowWhitBg clears it at the end.
		m_controlRodo = true;
		// The coroutine runs on this component. Its waits add up to 3.2 seconds, and input stays
		// locked for at least that long.
		StartCoroutine (ShowWhitBg ());
	}
	
	/// <summary>
	/// This handles input passed on by the base class. Every event is ignored while m_controlRodo
	/// is set, which covers the intro in ShowWhitBg and the check in MyAnimation. On desktop the
	/// pointer drives the drag without a press, and a press on the collider submits. On a tablet
	/// the drag follows a press, and the release submits.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Because this return comes before the base call, the base class receives no events at all
		// while the lock is set.
		if (m_controlRodo) return;

		// The base class gets the event before the p_blocked test below.
		base.MouseActions (sender, eventString);

		// A blocked event has already reached the base class, but none of the redo, drag or submit
		// handling below runs for it.
		if (p_blocked)
		{
			return;
		}
		
		// Redo rebuilds the same exercise.
		if (sender == p_redo && eventString == "down")
		{
			// RedoCurrentTest rebuilds at once. After it, m_collider refers to the new, inactive
			// collider, and BuildSectionUI has set the lock again, so the rest of this call cannot
			// submit the new exercise.
			if(!m_controlRodo)RedoCurrentTest();
		}
		if (sender == m_collider)
		{
			// The desktop submit locks input, stops the drag, hides every highlight background on
			// expression 0 and the move square, then starts the check.
			if(eventString == "down"&&!ResourceManager.Instance.isTablet){
				// Locking first makes the top of this method drop every later event while
				// MyAnimation runs, including repeated presses on the collider.
				m_controlRodo = true;
				m_controlMousePos = false;
				// Hiding each Bg parent hides all three background pieces of a slot at once,
				// whatever alpha ShowWhitBg faded them to. During the check, only digits and the
				// yellow squares remain visible.
				m_expressionList[0].transform.Find("RightNum").Find("Millions").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("HundredThousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("TenThousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Thousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Hundreds").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Thousandths").Find("Bg").gameObject.SetActive(false);

				m_expressionList[0].transform.Find("LeftNum").Find("Millions").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("Bg").gameObject.SetActive(false);
				
				// The square is a child of RightNum by now, so hiding it leaves RightNum and its
				// slots where the pupil left them.
				m_moveSquare.SetActive(false);
				
				// MyAnimation reads RightNum's position as it is at this moment, because the drag
				// flag was cleared just above and Update no longer moves it.
				StartCoroutine(MyAnimation());
			}
			// On a tablet, the first collider event clears the follow flag that ShowWhitBg set, so
			// the drag does not track the touch position before the pupil presses. The "down" test
			// below turns it back on in the same call. m_index counts presses and is reset by
			// NewTest.
			if(ResourceManager.Instance.isTablet&&m_index==0){
				m_controlMousePos=false;
			}
			if(eventString=="down"&&ResourceManager.Instance.isTablet){
				m_controlMousePos = true;
				// After the first press m_index is no longer 0, so later collider events on the
				// same exercise stop clearing the follow flag before this press test.
				m_index=m_index+1;
			}
			// The tablet submits on release, with the same steps as the desktop path plus
			// ChangeiOSConfirmButton(false).
			if(eventString=="up"&&ResourceManager.Instance.isTablet){
				// The release locks input first, for the same reason as the desktop press, before
				// it hides the backgrounds and starts the check.
				m_controlRodo = true;
				m_controlMousePos = false;
				m_expressionList[0].transform.Find("RightNum").Find("Millions").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("HundredThousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("TenThousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Thousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Hundreds").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Thousandths").Find("Bg").gameObject.SetActive(false);
				
				m_expressionList[0].transform.Find("LeftNum").Find("Millions").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("Bg").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("Bg").gameObject.SetActive(false);

				m_moveSquare.SetActive(false);
				
				StartCoroutine(MyAnimation());
				ChangeiOSConfirmButton(false);
			}
		}
	}
	
	/// <summary>
	/// This marks the attempt wrong and rebuilds the same exercise. m_currentTest is unchanged, so
	/// the numbers are the same.
	/// </summary>
	private void RedoCurrentTest()
	{
		// Nothing is reported to the base class here; only Finish calls the base class's update
		// methods.
		m_currentTestIsCorrect = false;
		// NewTest rebuilds from the same arrays at the unchanged m_currentTest, so the shapes and
		// digits repeat exactly.
		NewTest ();
	}
	
	/// <summary>
	/// This tears down everything BuildSectionUI made and builds the exercise at m_currentTest
	/// again.
	/// </summary>
	protected override void NewTest()
	{
		// Unity defers Destroy to the end of the frame, so the old objects still exist while
		// BuildSectionUI runs. The code reaches the new ones only through the reassigned fields
		// and the cleared list.
		Destroy (m_collider);
		Destroy (m_sign);
		// Unity's bool check is false for a null or destroyed object. After ShowWhitBg the square
		// is a child of expression 0, so it also goes with that expression.
		if (m_moveSquare) Destroy (m_moveSquare);
		// Destroying an expression also takes all its children, and after ShowWhitBg that includes
		// the parented move square.
		for(int i=0; i<m_expressionList.Count; ++i){
			Destroy (m_expressionList[i]);
		}
		// Clearing the list lets the rebuild add new expressions at indexes 0 and 1 again.
		m_expressionList.Clear ();

		// The rebuild starts a fresh ShowWhitBg, so the new exercise runs the full intro and keeps
		// input locked until that intro ends.
		BuildSectionUI ();
		
		m_duringAnimation = false;
		// This resets the tablet press count that MouseActions uses.
		m_index = 0;
	}
	
	/// <summary>
	/// This only forwards to the base class.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{

		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// This reports the result to the base class. Only a correct answer advances m_currentTest; a
	/// wrong one leaves it, so the same exercise can be redone.
	/// </summary>
	private void Finish()
	{		
		if (m_currentTestIsCorrect) {
			// This moves to the next exercise's array entries. After the last correct answer it
			// equals m_maxTest, one past the last array index.
			m_currentTest++;
			// The cast avoids integer division. After the third correct answer this is 3/7, about
			// 0.43, and it reaches 1 after the seventh.
			float percentDone = (float)m_currentTest/m_maxTest;
			
			// percentDone is computed from the count already incremented above, so the first
			// correct answer reports 1/7 rather than 0.
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess( percentDone );
		}
		else {
			// The failure path goes through the local forwarder and passes no fraction, so
			// progress is reported to the status bar only on success.
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// This waits one second, then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		// WaitForSeconds counts scaled game time, so the delay before OnTestFinished stretches or
		// pauses with Time.timeScale.
		yield return new WaitForSeconds(1.0f);
		OnTestFinished ();
	}

	/// <summary>
	/// This returns true when the two world x values agree to within about 0.002. Each x is scaled
	/// to thousandths and truncated: 1.2000 and 1.1996 give 1200 and 1199, a difference of 1, so
	/// they match. Positions built from repeated 0.6 steps carry float error, so exact equality
	/// would fail. Slots are 0.6 apart, so a slot in the wrong column is never within this
	/// tolerance. The test is symmetric, so argument order does not matter.
	/// </summary>
	private bool ComparePosXEqual(GameObject T, GameObject T1){
		// Each x is truncated separately, so two very close values that straddle a thousandth
		// boundary can differ by 1, which the <= 1 allows. Around x = 0, truncation toward zero
		// maps both -0.0009 and 0.0009 to 0.
		if (Mathf.Abs ((int)(T.transform.position.x/0.001f)-(int)(T1.transform.position.x/0.001f)) <= 1) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// This checks the pupil's answer on expression 0, one column at a time from millions down to
	/// thousandths. For each column the left half square lights first. If the slots line up, it
	/// joins the right half; if not, it drops away and the test ends as wrong. The first misaligned
	/// column stops the whole check, and the test counts as correct only if every column passes.
	/// </summary>
	private IEnumerator MyAnimation(){
		// This pause lets the hidden backgrounds and the move square clear before the first column
		// lights up.
		yield return new WaitForSeconds(0.5f);
		// A column is checked when either number shows a digit in it, so a blank slot on one side
		// must still sit over the other number's digit. Only a column that is blank in both
		// numbers is skipped. The same block repeats for each place value below, from the largest
		// place to the smallest.
		if(m_expressionList[0].transform.Find("LeftNum").Find("Millions").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("Millions").GetComponent<TextMesh>().text!=string.Empty){
			// The yellow half square on the left slot lights first. The 0.5 s wait after it shows
			// which column is under test before the result appears.
			m_expressionList[0].transform.Find("LeftNum").Find("Millions").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			// Only world x is compared. After the intro, LeftNum sits at y 3 and RightNum at y
			// 0.55, so the two slots never share a y.
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("Millions").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("Millions").gameObject)){
				// On a match the right half square lights too, and the 0.3 s wait shows both
				// halves before they are replaced by the whole square.
				m_expressionList[0].transform.Find("RightNum").Find("Millions").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("Millions").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				// The half square is swapped for the whole square, and NumPos shows on both slots,
				// marking the column as aligned.
				m_expressionList[0].transform.Find("LeftNum").Find("Millions").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("Millions").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("Millions").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Millions").Find("NumPos").gameObject.SetActive(true);
				// The final 0.5 s holds the merged column on screen before the next column starts.
				yield return new WaitForSeconds(0.5f);
			}
			else{
				// For a wrong column, the left half square slides to y -5 over 0.8 s. The wait
				// below matches that time, so Finish runs only after the slide.
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("Millions").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				// The flag is set before Finish reads it. This also replaces a true left over from
				// the previous correct exercise, because only a redo or a failure clears it.
				m_currentTestIsCorrect = false;
				// The beacon marks the failing column. Only y was tweened, so the square's x is
				// still the column's x.
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("Millions").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				// Stopping here means later columns are not checked and Finish is called once
				// only.
				yield break;
			}
		}
		// In level 1 addition only the right number can show a digit in this column, because the
		// left shapes there start at tens or ones. The blank left slot must then sit exactly over
		// the right digit.
		if(m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("HundredThousands").GetComponent<TextMesh>().text!=string.Empty){
			m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("HundredThousands").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").gameObject)){
				m_expressionList[0].transform.Find("RightNum").Find("HundredThousands").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("HundredThousands").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("HundredThousands").Find("NumPos").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			else{
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				yield break;
			}
		}
		// On level 1 subtraction, left shape 2 against right shape 0 puts a left digit here over a
		// blank right slot, so the column is still tested.
		if(m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("TenThousands").GetComponent<TextMesh>().text!=string.Empty){
			m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("TenThousands").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").gameObject)){
				m_expressionList[0].transform.Find("RightNum").Find("TenThousands").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("TenThousands").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("TenThousands").Find("NumPos").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			else{
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				yield break;
			}
		}
		// In level 1 subtraction with left shape 0 and right shape 0, the left thousands digit
		// sits over a blank right slot. The right thousands slot at local -1.8 must meet the left
		// one at -3, so RightNum must end 1.2 left of LeftNum.
		if(m_expressionList[0].transform.Find("LeftNum").Find("Thousands").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("Thousands").GetComponent<TextMesh>().text!=string.Empty){
			m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("Thousands").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("Thousands").gameObject)){
				m_expressionList[0].transform.Find("RightNum").Find("Thousands").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("Thousands").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Thousands").Find("NumPos").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			else{
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				yield break;
			}
		}
		// A merged column keeps its whole square and NumPos visible while later columns are
		// tested. A failure further down therefore leaves the aligned columns above it still
		// marked.
		if(m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("Hundreds").GetComponent<TextMesh>().text!=string.Empty){
			m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("Hundreds").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").gameObject)){
				m_expressionList[0].transform.Find("RightNum").Find("Hundreds").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("Hundreds").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Hundreds").Find("NumPos").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			else{
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				yield break;
			}
		}
		// For level 0 addition with unscaled numbers, LeftNum is at x 4, so its blank tens slot at
		// local -1.8 lies at 2.2. The right tens slot at local -0.6 meets it once RightNum is at
		// 2.8, one 0.6 step right of where ShowWhitBg left it.
		if(m_expressionList[0].transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().text!=string.Empty){
			m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("Tens").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("Tens").gameObject)){
				m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("NumPos").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			else{
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				yield break;
			}
		}
		// In the same example, LeftNum's ones at -1.2 and RightNum's ones at 0 both come to 2.8.
		// The step that lined up the tens also lines up the ones.
		if(m_expressionList[0].transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().text!=string.Empty){
			m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("Ones").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("Ones").gameObject)){
				m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("NumPos").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			else{
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				yield break;
			}
		}
		// Tenths at local 0 on the left and 1.2 on the right meet at 4.0 when RightNum is at 2.8.
		// Because all slots share the grid, one correct offset aligns every column at once.
		if(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().text!=string.Empty){
			m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("Tenths").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("Tenths").gameObject)){
				m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("NumPos").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			else{
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				yield break;
			}
		}
		// A blank on one side still makes this column count. With left 7.3 against right 4.56, the
		// right 6 must sit where the left number's blank hundredths slot is.
		if(m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().text!=string.Empty){
			m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("Hundredths").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").gameObject)){
				m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("NumPos").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			else{
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				yield break;
			}
		}
		// In level 0 subtraction the right thousandths is always blank, so this column is tested
		// only when left shape 3 shows a thousandths digit.
		if(m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().text!=string.Empty||m_expressionList[0].transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().text!=string.Empty){
			m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			if(ComparePosXEqual(m_expressionList[0].transform.Find("RightNum").Find("Thousandths").gameObject,m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").gameObject)){
				m_expressionList[0].transform.Find("RightNum").Find("Thousandths").Find("YellowSquare").Find("Half").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.3f);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("YellowSquare").Find("Whole").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("NumPos").gameObject.SetActive(true);
				m_expressionList[0].transform.Find("RightNum").Find("Thousandths").Find("YellowSquare").Find("Half").gameObject.SetActive(false);
				m_expressionList[0].transform.Find("RightNum").Find("Thousandths").Find("NumPos").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			else{
				iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("YellowSquare").Find("Half").gameObject,iTween.Hash("y",-5f,"time",0.8f,"EaseType","linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position=new Vector3(m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("YellowSquare").Find("Half").position.x,0,0);
				Finish ();
				yield break;
			}
		}
		// This is reached only when no column failed, which includes the case where every column
		// was blank on both sides.
		m_currentTestIsCorrect = true;
		// The player moves to x 9 on the same y of -4.3 that BuildSectionUI set.
		p_player.transform.position = new Vector3(9, -4.3f, 0);
		// On success Finish is called once, here, after the player has moved.
		Finish ();
	}

	/// <summary>
	/// This is the intro for a new exercise. It highlights the left number on expression 0 and
	/// moves it to the working position, then does the same for the right number. Meanwhile the
	/// copy at index 1 is greyed in its original place. It ends by enabling the drag and input, so
	/// every step here must run before m_controlRodo is cleared.
	/// </summary>
	private IEnumerator ShowWhitBg(){
		// The half-second pause lets the freshly built expressions appear before any fade starts.
		yield return new WaitForSeconds(0.5f);
		// This replaces the copy's SetSortingOrder on each left slot with one set to 4.
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("Millions").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("HundredThousands").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("TenThousands").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("Thousands").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("Hundreds").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("Tens").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("Ones").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("Point").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("Tenths").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("Hundredths").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("LeftNum").Find("Thousandths").GetComponent<SetSortingOrder>());
		
		
		// Destroy on a component is also deferred to the end of the frame, so for the rest of this
		// frame each slot carries both the old and the new SetSortingOrder.
		m_expressionList[1].transform.Find("LeftNum").Find("Millions").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("HundredThousands").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("TenThousands").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("Thousands").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("Hundreds").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("Tens").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("Ones").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("Point").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("Tenths").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("Hundredths").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("LeftNum").Find("Thousandths").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;

		// This fades in the background pieces behind the left number's shown slots. Piece 0 goes
		// on the first slot, 1 on the inner slots and the point, and 2 on the last slot. The slots
		// picked must match the shape BuildSectionUI chose for the same test.
		if(m_allRandomNum [m_currentTest] !=0 &&m_randomNum[m_currentTest]%2==0){
			if(m_currentLevel==0){
				// The level 0 addition left number, like 3.57, gets the start piece on ones, inner
				// pieces on the point and tenths, and the end piece on hundredths.
				iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
			}
			else{
				// This uses m_rightRandomNum, the same value BuildSectionUI's level 1 addition
				// left switch read, so the pieces follow the shape built there.
				switch(m_rightRandomNum[m_currentTest]){
				case 0:
					// Shape 0 runs from ones to thousandths, so ones gets the start piece and
					// thousandths the end piece.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					break;
				case 1:
					// Shape 1 runs from tens to hundredths, so tens starts the run and hundredths
					// ends it.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					break;
				case 2:
					// Shape 2 runs from tens to thousandths, so ones and hundredths become inner
					// pieces.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					break;
				}
			}
		}
		else{
			switch(m_allRandomNum[m_currentTest]){
			case 0:
				if(m_currentLevel==0){
					// Level 0 shape 0, like 7.3, covers only ones, the point and tenths.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
				else{
					// Level 1 shape 0 starts at thousands and ends at tenths, matching a number
					// like 4327.5.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
				break;
			case 1:
				if(m_currentLevel==0){
					// Level 0 shape 1 adds tens as the start piece and still ends at tenths.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
				else{
					// The level 1 shape 1 whole number ends at ones, so ones gets the end piece,
					// and no piece goes on the blanked point or tenths.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
				break;
			case 2:
				if(m_currentLevel==0){
					// Level 0 shape 2 runs from tens to hundredths, with tenths now an inner
					// piece.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
				else{
					// Level 1 shape 2 starts at ten thousands and ends at tenths, skipping the
					// blanked hundredths.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
				break;
			case 3:
				if(m_currentLevel==0){
					// Level 0 shape 3 runs from tens all the way to thousandths.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundredths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Thousandths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
				else{
					// Level 1 shape 3 starts at millions and ends at tenths, because its
					// hundredths and thousandths are blank.
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Millions").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("HundredThousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("TenThousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Thousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Hundreds").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tens").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("LeftNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
				break;
				
			}
		}
		
		// This waits for the 0.5 s fades.
		yield return new WaitForSeconds(0.5f);
		// The copy's left number is greyed to black at 60% alpha; Vector4 converts to Color.
		m_expressionList[1].transform.Find("LeftNum").Find("Millions").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("HundredThousands").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("TenThousands").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("Thousands").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("Hundreds").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("Tens").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("Ones").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("Point").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("Tenths").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("Hundredths").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("LeftNum").Find("Thousandths").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		
		// Expression 0's LeftNum moves to world x 4, y 3 over 0.8 s. The 0.85 s wait leaves a
		// small margin so the tween ends before the next step.
		iTween.MoveTo(m_expressionList[0].transform.Find("LeftNum").gameObject,iTween.Hash("x",4f,"y",3f,"time",0.8f,"EaseType","linear"));
		yield return new WaitForSeconds(0.85f);
		// The same piece pattern is applied to the right number, and it must match the RightNum
		// shape chosen in BuildSectionUI.
		if(m_currentLevel==0){
			if(m_allRandomNum [m_currentTest] !=0 &&m_randomNum[m_currentTest]%2==0){
				// The level 0 addition right number, like 26.418, runs from tens, the start piece,
				// to thousandths, the end piece.
				iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Thousandths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
			}
			else{
				// Level 0 subtraction uses four pieces ending at hundredths, or three ending at
				// tenths when the hundredths digit is 0 and shown blank.
				if(m_subHundredthNum[m_currentTest]!=0){
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
				else if(m_subTenthNum[m_currentTest]!=0){
					// Three pieces cover a number like 4.5: ones, the point, and tenths as the end
					// piece.
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
				}
			}
		}
		else {
			// For level 1 addition the shape comes from m_allRandomNum.
			if(m_allRandomNum [m_currentTest] !=0 &&m_randomNum[m_currentTest]%2==0){
				switch(m_allRandomNum[m_currentTest]){
				case 0:
					if(m_currentLevel==0){
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					}
					else{
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Thousands").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundreds").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					}
					break;
				case 1:
					if(m_currentLevel==0){
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					}
					else{
						// The level 1 shape 1 whole number runs from hundred thousands to ones,
						// matching the point and tenths that BuildSectionUI blanked.
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("HundredThousands").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("TenThousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Thousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundreds").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					}
					break;
				case 2:
					if(m_currentLevel==0){
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					}
					else{
						// Shape 2 ends at tenths because BuildSectionUI blanked its hundredths
						// text.
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("TenThousands").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Thousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundreds").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					}
					break;
				case 3:
					if(m_currentLevel==0){
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Thousandths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					}
					else{
						// Shape 3 runs from millions to tenths, leaving the blanked hundredths and
						// thousandths without pieces.
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Millions").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("HundredThousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("TenThousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Thousands").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundreds").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
						iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					}
					break;
					
				}
			}
			else{
				// For level 1 subtraction the shape comes from m_rightRandomNum.
				switch(m_rightRandomNum[m_currentTest]){
				case 0:
					// Shape 0, like 6.482, runs from ones to thousandths.
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Thousandths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					break;
				case 1:
					// Shape 1, like 38.27, runs from tens to hundredths.
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					break;
				case 2:
					// Shape 2, like 38.275, runs from tens to thousandths.
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tenths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Hundredths").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Thousandths").Find("Bg").Find("2").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Point").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Ones").Find("Bg").Find("1").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					iTween.ColorTo(m_expressionList[0].transform.Find("RightNum").Find("Tens").Find("Bg").Find("0").gameObject,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
					break;
				}
			}
		}
		
		// This waits for the right number's 0.5 s fades before the copy's right number is changed.
		yield return new WaitForSeconds(0.5f);
		// The copy's right slots get the same sorting change as its left slots above.
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("Millions").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("HundredThousands").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("TenThousands").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("Thousands").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("Hundreds").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("Tens").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("Ones").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("Point").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("Tenths").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("Hundredths").GetComponent<SetSortingOrder>());
		Destroy(m_expressionList[1].transform.Find("RightNum").Find("Thousandths").GetComponent<SetSortingOrder>());
		
		m_expressionList[1].transform.Find("RightNum").Find("Millions").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("HundredThousands").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("TenThousands").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("Thousands").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("Hundreds").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("Tens").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("Ones").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("Point").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("Tenths").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("Hundredths").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		m_expressionList[1].transform.Find("RightNum").Find("Thousandths").gameObject.AddComponent<SetSortingOrder>().sortingOrder=4;
		
		// The copy's right digits get the same black at 60% alpha as its left digits, so the whole
		// copy reads as a faded reference of the exercise.
		m_expressionList[1].transform.Find("RightNum").Find("Millions").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("HundredThousands").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("TenThousands").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("Thousands").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("Hundreds").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("Tens").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("Ones").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("Point").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("Tenths").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("Hundredths").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);
		m_expressionList[1].transform.Find("RightNum").Find("Thousandths").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.6f);

		// Expression 0's sign is hidden so only its two numbers sit in the working area. The
		// copy's active sign, Sub or Add, is greyed to match its digits.
		m_expressionList[0].transform.Find("Sign").gameObject.SetActive(false);
		// activeSelf reads the child's own flag, so the child switched on in BuildSectionUI is the
		// one greyed. If neither child is active, no colour changes.
		if(m_expressionList[1].transform.Find("Sign").Find("Sub").gameObject.activeSelf){
			m_expressionList[1].transform.Find("Sign").Find("Sub").GetComponent<SpriteRenderer>().color=new Vector4(0,0,0,0.6f);
		}
		else if(m_expressionList[1].transform.Find("Sign").Find("Add").gameObject.activeSelf){
			m_expressionList[1].transform.Find("Sign").Find("Add").GetComponent<SpriteRenderer>().color=new Vector4(0,0,0,0.6f);
		}

		// RightNum moves to x 2.2, y 0.55, while LeftNum sits at x 4. The gap 4 - 2.2 = 1.8 is
		// three 0.6 columns. Every slot's local x is a multiple of 0.6, so the two numbers start a
		// whole number of columns apart. Whole-column drags in Update can therefore line them up.
		iTween.MoveTo(m_expressionList[0].transform.Find("RightNum").gameObject,iTween.Hash("x",2.2f,"y",0.55f,"time",0.8f,"EaseType","linear"));
		// As with LeftNum, the 0.85 s wait outlasts the 0.8 s tween, so RightNum is at rest before
		// the square is parented to it.
		yield return new WaitForSeconds(0.85f);
		
		// Parenting makes the square move with RightNum during the drag; SetParent keeps its world
		// position.
		m_moveSquare.transform.SetParent(m_expressionList[0].transform.Find("RightNum"));
		

		// The drag is turned on, the submit collider is activated, and input is unlocked last.
		m_controlMousePos = true;
		// Activating the collider only now means a submit can come only after both numbers have
		// reached their working positions.
		m_collider.SetActive (true);
		// Events that arrived during the intro were dropped at the top of MouseActions, not
		// queued, so input handling starts fresh from here.
		m_controlRodo = false;
	}
}
