/*
 * Runs a fraction multiplication exercise. Six problems are drawn up front, and each is shown as
 * an equation whose answer is hidden. The player picks how many cells of a brown grid match the
 * answer's top number by hovering over a cell, which selects every cell up to it, and then
 * clicking (desktop) or pressing confirm (tablet). Committing starts a coroutine that builds cell
 * models of the two factors, moves the product cells onto the grid and compares their count with
 * the selection, then calls PassTrouble or Failing, which both end in Finish. Level 0 multiplies
 * by a whole number, level 1 by a fraction, level 2 by tenths shown as a decimal, and level 3
 * rotates through these by m_currentTest % 3. NewTest destroys everything built for a test and
 * calls BuildSectionUI to build the next one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// The p_ members used here (p_assetBundle, p_player, p_redo, p_statusBar, p_iOSConfirmButton, the
/// beacons) are not declared in this class and come from SectionManager or above.
/// </summary>
public class ScoresMultiplicationOperationManager : SectionManager 
{
	
	/// <summary>
	/// Scene copies of the loaded prefabs, made in BuildSectionUI at (100,100), the spot this file
	/// uses to park objects out of the way; they act as templates for Instantiate, and NewTest
	/// destroys them and makes a fresh set for each test.
	/// </summary>
	private GameObject m_bj;
	private GameObject m_wire;
	private GameObject m_cube;
	private GameObject m_grade;
	private GameObject m_text;
	private GameObject m_target;
	
	/// <summary>
	/// Hint sprites for the guided first test: m_down marks where to press and m_drag slides toward
	/// m_target.
	/// </summary>
	private GameObject m_down;
	private GameObject m_drag;
	
	/// <summary>
	/// m_obj is the last sender other than the confirm button; m_obj2 is the cell whose name gives
	/// the selected count when the choice is committed, so a confirm press relies on a cell having
	/// been entered first.
	/// </summary>
	private GameObject m_obj;
	private GameObject m_obj2;
	/// <summary>
	/// Index of the current problem, 0 to m_maxTest - 1, into the four problem lists; at level 3 it
	/// also picks the problem kind through % 3.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops all input; set when a choice is committed or a result is
	/// reached, cleared by NewTest, by the hint coroutines and by the guided retry path.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	
	private GameObject m_bjPrefabs;
	private GameObject m_wirePrefabs;
	private GameObject m_cubePrefabs;
	private GameObject m_gradePrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_targetPrefabs;
	
	private GameObject m_downPrefabs;
	private GameObject m_dragPrefabs;
	
	/// <summary>
	/// Empty parent objects created for each equation row and cell model, kept so NewTest can
	/// destroy them with their children.
	/// </summary>
	private List<GameObject> m_listEmpty = new List<GameObject>();
	private List<GameObject> m_listWire = new List<GameObject>();
	private List<GameObject> m_listGrade = new List<GameObject>();
	/// <summary>
	/// m_listCube is the player's selection grid in the order of its CC names; m_listCube1 and
	/// m_listCube2 are the left and middle models built during a check; m_listCube3 collects the
	/// overlap cells taken from m_listCube1.
	/// </summary>
	private List<GameObject> m_listCube = new List<GameObject>();
	private List<GameObject> m_listCube1 = new List<GameObject>();
	private List<GameObject> m_listCube2 = new List<GameObject>();
	private List<GameObject> m_listCube3 = new List<GameObject>();
	/// <summary>
	/// m_listText holds the five equation items in order: first factor, ×, second factor, =,
	/// result; code relies on indices 3 and 4 being the hidden pair. m_listText1 holds the copies
	/// that fly over the models.
	/// </summary>
	private List<GameObject> m_listText = new List<GameObject>();
	private List<GameObject> m_listText1 = new List<GameObject>();
	
	/// <summary>
	/// Problem operands, one set per test; list 1 is for the first factor and list 2 for the
	/// second, and InitGrade shows which drawn value lands in which list.
	/// </summary>
	private List<int> m_listdenominator1 = new List<int>();
	private List<int> m_listdenominator2 = new List<int>();
	private List<int> m_listmolecular1 = new List<int>();
	private List<int> m_listmolecular2 = new List<int>();
	/// <summary>
	/// Number of problems drawn per session; Finish divides by it to get progress.
	/// </summary>
	private int m_maxTest = 6;
	
	private List<Vector2> m_listvecStop = new List<Vector2>();
	private List<Vector2> m_listvecStart = new List<Vector2>();
	private Vector2[] linePoints = new Vector2[2]{Vector2.zero,Vector2.zero};
	private List<VectorLine> ListLines = new List<VectorLine>();
	private List<VectorLine> ListParatline = new List<VectorLine>();
	private VectorLine line;	
	
	
	
	/// <summary>
	/// Guards the one-time VectorCanvas setup in drawBundleLines; NewTest sets it to true.
	/// </summary>
	private bool draw = false;
	
	/// <summary>
	/// Order matters: the bundle is loaded before prefabs are read, all problems are drawn before
	/// any is shown, and the text prefab's font is set before BuildSectionUI instantiates m_text
	/// from it.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();		
		InitGameVariables();
		
		m_currentTest = 0;		
		InitAllfont();
		BuildSectionUI();
	}
	
	void Update()
	{
	}
	
	protected override void LoadAssetBundle()
	{
		// Loads each prefab from p_assetBundle by name; these loaded objects are only read here
		// and copied in BuildSectionUI.
		m_bjPrefabs = (GameObject)p_assetBundle.LoadAsset("BG_section1_bj");
		m_wirePrefabs = (GameObject)p_assetBundle.LoadAsset("section1_wire");
		m_cubePrefabs = (GameObject)p_assetBundle.LoadAsset("section1_cube");
		m_gradePrefabs = (GameObject)p_assetBundle.LoadAsset("section1_grade");
		m_textPrefabs = (GameObject)p_assetBundle.LoadAsset("section1_text");
		m_targetPrefabs = (GameObject)p_assetBundle.LoadAsset("section_target");
		
		m_downPrefabs = (GameObject)p_assetBundle.LoadAsset("section_down");
		m_dragPrefabs = (GameObject)p_assetBundle.LoadAsset("section_drag");
	}
	
	protected override void InitGameVariables()
	{
		// The level is read once and fixes the problem kind for the whole session: 0 fraction ×
		// whole number, 1 fraction × fraction, 2 fraction × tenths, 3 mixed.
		m_currentLevel = GameController.Instance.currentLevel;
		// All m_maxTest problems are drawn now, so a redo or a repeated test reuses the same
		// numbers.
		for(int i = 0;i<m_maxTest;i++)
		{
			InitGrade();		
		}
	}
	
	private void InitGrade()
	{
		// Random.Range with int arguments excludes the upper bound, so the first denominator is 2
		// to 10 and its partner is 1 to denominator - 1, a proper fraction.
		int denominator1 = Random.Range(2,11);
		int molecular1 = Random.Range(1,denominator1);
		// m_listdenominator1 receives the smaller drawn value and m_listmolecular1 the larger;
		// display code writes m_listdenominator1 into child 0 and m_listmolecular1 into child 1 of
		// the fraction prefab, and the grids use m_listmolecular1 as row width. Example: drawing 5
		// then 2 stores 2 in m_listdenominator1 and 5 in m_listmolecular1.
		m_listdenominator1.Add(molecular1);
		m_listmolecular1.Add(denominator1);
		// Whole-number case, stored as a value of 2 to 10 over 1, so dividing by the 1 in
		// GradeToInteger returns the integer. Level 3 matches this block and both blocks below, so
		// at level 3 one call appends to the second pair of lists once per block.
		if(m_currentLevel==0||m_currentLevel==3)
		{
			int denominator2 = 1;
			int molecular2 = Random.Range(2,11);	
			m_listdenominator2.Add(molecular2);
			m_listmolecular2.Add(denominator2);
		}
		if(m_currentLevel==1||m_currentLevel==3)
		{
			// A proper fraction for the second factor, with the same ranges as the first.
			int denominator2 = Random.Range(2,11);
			int molecular2 = Random.Range(1,denominator2);	
			m_listdenominator2.Add(molecular2);
			m_listmolecular2.Add(denominator2);
		}
		if(m_currentLevel==2||m_currentLevel==3)
		{
			// Tenths: 1 to 9 over a fixed 10, which GradeToDecimal prints as 0.1 to 0.9.
			int denominator2 = 10;
			int molecular2 = Random.Range(1,10);	
			m_listdenominator2.Add(molecular2);
			m_listmolecular2.Add(denominator2);
		}
	}
	
	private void InitTopic()
	{
		// Exactly one of the three checks matches for levels 0 to 3: a fixed level picks its kind,
		// and level 3 maps test 0 to integer, 1 to fraction, 2 to decimal, 3 to integer again, and
		// so on.
		if(m_currentLevel==0||(m_currentLevel==3&&m_currentTest%3==0))
		{
			GradeToInteger();
		}
		if(m_currentLevel==1||(m_currentLevel==3&&m_currentTest%3==1))
		{
			GradeToGrade();
		}
		if(m_currentLevel==2||(m_currentLevel==3&&m_currentTest%3==2))
		{
			GradeToDecimal();
		}
	}
	
	/// <summary>
	/// Builds the row first × second = result under a new parent; result child 0 is the product of
	/// the two m_listdenominator values and child 1 the product of the two m_listmolecular values,
	/// not reduced, e.g. 2 and 4 with 2 and 3 give 4 and 12.
	/// </summary>
	private void GradeToGrade()
	{
		GameObject topic = new GameObject();
		m_listEmpty.Add(topic);
		GameObject molecular1 = Instantiate(m_grade);
		molecular1.transform.GetChild(0).GetComponent<TextMesh>().text = m_listdenominator1[m_currentTest].ToString();
		molecular1.transform.GetChild(1).GetComponent<TextMesh>().text = m_listmolecular1[m_currentTest].ToString();
		m_listText.Add(molecular1);
		
		GameObject mul = Instantiate(m_text);
		mul.GetComponent<TextMesh>().text = "×";
		m_listText.Add(mul);			
		
		GameObject molecular2 = Instantiate(m_grade);
		molecular2.transform.GetChild(0).GetComponent<TextMesh>().text = m_listdenominator2[m_currentTest].ToString();
		molecular2.transform.GetChild(1).GetComponent<TextMesh>().text = m_listmolecular2[m_currentTest].ToString();
		m_listText.Add(molecular2);
		
		GameObject equal = Instantiate(m_text);
		equal.GetComponent<TextMesh>().text = "=";
		m_listText.Add(equal);			
		
		GameObject result = Instantiate(m_grade);
		result.transform.GetChild(0).GetComponent<TextMesh>().text = (m_listdenominator1[m_currentTest]*m_listdenominator2[m_currentTest]).ToString();
		result.transform.GetChild(1).GetComponent<TextMesh>().text = (m_listmolecular1[m_currentTest]*m_listmolecular2[m_currentTest]).ToString();//1/3 1/4 1/12
		m_listText.Add(result);
		// Lays the five items left to right, one unit apart from x = -2 at y = 3.5; this assumes
		// m_listText was cleared and holds only this row.
		for(int i = 0;i<m_listText.Count;i++)
		{
			m_listText[i].transform.parent = topic.transform;
			m_listText[i].transform.position = new Vector2(-2+i,3.5f);
		}
		// Hides = and the result until MoveCube or MoveCube1 shows them at commit time.
		for(int i = 3;i<5;i++)
		{
			m_listText[i].transform.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same row as GradeToGrade, but the second factor is a plain number and the result keeps the
	/// first denominator, e.g. 2 over 5 times 3 shows 6 over 5.
	/// </summary>
	private void GradeToInteger()
	{
		GameObject topic = new GameObject();
		topic.name = "topic";
		m_listEmpty.Add(topic);
		GameObject molecular1 = Instantiate(m_grade);
		molecular1.transform.GetChild(0).GetComponent<TextMesh>().text = m_listdenominator1[m_currentTest].ToString();
		molecular1.transform.GetChild(1).GetComponent<TextMesh>().text = m_listmolecular1[m_currentTest].ToString();
		m_listText.Add(molecular1);
		
		GameObject mul = Instantiate(m_text);
		mul.GetComponent<TextMesh>().text = "×";
		m_listText.Add(mul);			
		
		GameObject molecular2 = Instantiate(m_text);
		// Integer division of the stored value by its 1, so the whole number prints with no
		// fraction part.
		molecular2.GetComponent<TextMesh>().text = (m_listdenominator2[m_currentTest]/m_listmolecular2[m_currentTest]).ToString();
		m_listText.Add(molecular2);
		
		GameObject equal = Instantiate(m_text);
		equal.GetComponent<TextMesh>().text = "=";
		m_listText.Add(equal);			
		
		GameObject result = Instantiate(m_grade);
		// The multiplication runs before the division by 1, giving m_listdenominator1 × integer,
		// the count the player must select.
		result.transform.GetChild(0).GetComponent<TextMesh>().text = (m_listdenominator1[m_currentTest]*m_listdenominator2[m_currentTest]/m_listmolecular2[m_currentTest]).ToString();
		result.transform.GetChild(1).GetComponent<TextMesh>().text = m_listmolecular1[m_currentTest].ToString();
		m_listText.Add(result);
		for(int i = 0;i<m_listText.Count;i++)
		{
			m_listText[i].transform.parent = topic.transform;
			m_listText[i].transform.position = new Vector2(-2+i,3.5f);
		}
		for(int i = 3;i<5;i++)
		{
			m_listText[i].transform.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same row again with the second factor printed as a decimal and the result over the unreduced
	/// product, e.g. 2 over 5 times 0.3 gives 6 over 50.
	/// </summary>
	private void GradeToDecimal()
	{
		GameObject topic = new GameObject();
		m_listEmpty.Add(topic);
		GameObject molecular1 = Instantiate(m_grade);
		molecular1.transform.GetChild(0).GetComponent<TextMesh>().text = m_listdenominator1[m_currentTest].ToString();
		molecular1.transform.GetChild(1).GetComponent<TextMesh>().text = m_listmolecular1[m_currentTest].ToString();
		m_listText.Add(molecular1);
		
		GameObject mul = Instantiate(m_text);
		mul.GetComponent<TextMesh>().text = "×";
		m_listText.Add(mul);			
		
		GameObject molecular2 = Instantiate(m_text);
		// Float division of the tenths value by 10, printed with float ToString, e.g. 3 / 10 gives
		// 0.3.
		molecular2.GetComponent<TextMesh>().text = ((float)m_listdenominator2[m_currentTest]/(float)m_listmolecular2[m_currentTest]).ToString();
		m_listText.Add(molecular2);
		
		GameObject equal = Instantiate(m_text);
		equal.GetComponent<TextMesh>().text = "=";
		m_listText.Add(equal);			
		
		GameObject result = Instantiate(m_grade);
		result.transform.GetChild(0).GetComponent<TextMesh>().text = (m_listdenominator1[m_currentTest]*m_listdenominator2[m_currentTest]).ToString();
		result.transform.GetChild(1).GetComponent<TextMesh>().text = (m_listmolecular1[m_currentTest]*m_listmolecular2[m_currentTest]).ToString();
		m_listText.Add(result);
		for(int i = 0;i<m_listText.Count;i++)
		{
			m_listText[i].transform.parent = topic.transform;
			// Items sit 1.2 units apart here instead of 1, so the row spans x = -2 to 2.8.
			m_listText[i].transform.position = new Vector2(-2+i*1.2f,3.5f);
		}
		for(int i = 3;i<5;i++)
		{
			m_listText[i].transform.gameObject.SetActive(false);
		}
	}
	
	private void InitCubeGradeToInteger()
	{
		GameObject shape = new GameObject();
		m_listEmpty.Add(shape);
		// Grid size is m_listmolecular1 × integer, e.g. 5 × 3 = 15 cells, so it can hold every
		// count up to the full product.
		int num = m_listmolecular1[m_currentTest]*m_listdenominator2[m_currentTest]/m_listmolecular2[m_currentTest];
		for(int i = 0;i < num;i ++)
		{
			GameObject cube = Instantiate(m_cube);
			cube.transform.parent = shape.transform;
			m_listCube.Add(cube);
		}
		for(int i = 0;i < m_listCube.Count;i ++)
		{
			// Rows are m_listmolecular1 cells wide, 0.62 apart across and 0.65 down; the left edge
			// uses integer division of the width by 2, so width 5 puts column 0 at 0.3 - 2 × 0.62
			// = -0.94, and cell i sits in column i % 5, row i / 5.
			m_listCube[i].transform.position = new Vector2(0.3f - m_listmolecular1[m_currentTest]/2*0.62f + 0.62f*(i%m_listmolecular1[m_currentTest]),1 - i/m_listmolecular1[m_currentTest]*0.65f);
			m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(88, 58, 30, 255);
			// The name CC plus the 1-based index is how the mouse handlers learn the selected
			// count: entering CC7 selects cells 0 to 6.
			m_listCube[i].name = "CC" + (i+1);
			// Colliders start on; committing a choice turns them all off, and the hover reset only
			// recolors cells whose collider is still on.
			m_listCube[i].GetComponent<BoxCollider2D>().enabled = true;
		}
	}
	
	private void InitCubeGradeToGrade()
	{
		GameObject shape = new GameObject();
		m_listEmpty.Add(shape);
		// Grid size is the product of the two m_listmolecular values, e.g. 5 × 3 = 15, the same as
		// the area models built in MoveCube1; level 2 also uses this, giving width × 10 cells.
		int num = m_listmolecular1[m_currentTest]*m_listmolecular2[m_currentTest];
		for(int i = 0;i<num;i++)
		{
			GameObject cube = Instantiate(m_cube);
			cube.transform.parent = shape.transform;
			m_listCube.Add(cube);
		}
		for(int i = 0;i<m_listCube.Count;i++)
		{
			// Same layout as InitCubeGradeToInteger but with row step 0.61, which MoveCube1 also
			// uses when it shrinks the grid.
			m_listCube[i].transform.position = new Vector2(0.3f - m_listmolecular1[m_currentTest]/2*0.62f + 0.62f*(i%m_listmolecular1[m_currentTest]),1 - i/m_listmolecular1[m_currentTest]*0.61f);
			m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(88, 58, 30, 255);
			m_listCube[i].name = "CC" + (i+1);
			m_listCube[i].GetComponent<BoxCollider2D>().enabled = true;
		}
	}
	
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector2(-9.0f,-4.0f);
		m_bj = Instantiate(m_bjPrefabs, new Vector2(100,100), Quaternion.identity);
		// Only the sprite of m_bj is used: it is copied onto the scene object named Background,
		// which must exist for this lookup to succeed.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		m_wire = Instantiate(m_wirePrefabs, new Vector2(100,100), Quaternion.identity);
		m_cube = Instantiate(m_cubePrefabs, new Vector2(100,100), Quaternion.identity);
		m_grade = Instantiate(m_gradePrefabs, new Vector2(100,100), Quaternion.identity);
		m_text = Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.identity);
		m_target = Instantiate(m_targetPrefabs, new Vector2(100,100), Quaternion.identity);
		m_down = Instantiate(m_downPrefabs, new Vector2(100,100), Quaternion.identity);
		m_drag = Instantiate(m_dragPrefabs, new Vector2(100,100), Quaternion.identity);
		// The equation row is built before the grid, and the grid before the hint, since the hint
		// reads positions from m_listCube.
		InitTopic();
		if(m_currentLevel==0||(m_currentLevel==3&&m_currentTest%3==0))
		{
			InitCubeGradeToInteger();
		}
		if(m_currentLevel==1||(m_currentLevel==3&&m_currentTest%3==1))
		{
			InitCubeGradeToGrade();
		}
		if(m_currentLevel==2||(m_currentLevel==3&&m_currentTest%3==2))
		{
			InitCubeGradeToGrade();
		}
		// Guided mode runs only on the first level-0 test while the prompt flag is set; NewTest
		// clears that flag, so tests built through NewTest are not guided.
		if(m_currentLevel==0&&m_currentTest==0&&ResourceManager.Instance.p_promptLevel)
		{
			// The target is the cell whose 1-based index equals the correct count, e.g. 2 over 5
			// times 3 targets index 5, the cell named CC6.
			m_target.transform.position = m_listCube[m_listdenominator1[m_currentTest]*m_listdenominator2[m_currentTest]-1].transform.position;
            StartCoroutine(Move1());
		}
	}	
	
	/// <summary>
	/// Tablet hint that points at the confirm button: the marker grows from zero over 0.5 s, input
	/// is unlocked, then it tilts 20° and back every 0.8 s.
	/// </summary>
	private IEnumerator Move()
	{
		yield return new WaitForSeconds(0.1f);
		m_down.transform.position = p_iOSConfirmButton.transform.position;
		m_down.transform.localScale = new Vector2(0,0);
		iTween.ScaleTo(m_down,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		m_duringAnimation = false;
		int i = 0;
		// The counter is reset at 999, so the loop never ends by itself and runs until a
		// StopAllCoroutines call in the handlers or in NewTest.
		while(i < 1000)
		{
			m_down.transform.Rotate(20,0,0);
			yield return new WaitForSeconds(0.2f);
			m_down.transform.Rotate(-20,0,0);
			yield return new WaitForSeconds(0.6f);	
			if(i == 999)
			{
				i = 0;
			}
			i++;
		}
	}
	
	/// <summary>
	/// Guided drag demo: the marker appears on the first cell, then each 1.75 s cycle swaps it for
	/// m_drag, slides m_drag to m_target over 0.8 s, parks it and puts the marker back on the first
	/// cell.
	/// </summary>
	private IEnumerator Move1()
	{
		yield return new WaitForSeconds(0.1f);
		m_down.transform.position = m_listCube[0].transform.position;
		m_down.transform.localScale = new Vector2(0,0);
		iTween.ScaleTo(m_down,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		m_duringAnimation = false;
		int i = 0;
		while(i < 1000)
		{
			m_down.transform.Rotate(20,0,0);
			yield return new WaitForSeconds(0.2f);
			// m_drag starts where the marker was and the marker is parked, so only one of the two
			// is visible during the slide.
			m_drag.transform.position = m_down.transform.position;
			m_down.transform.position = new Vector2(100,100);
			iTween.MoveTo(m_drag,iTween.Hash("x",m_target.transform.position.x,"y",m_target.transform.position.y,"time",0.8f,"easetype",iTween.EaseType.linear));
			m_down.transform.Rotate(-20,0,0);
			yield return new WaitForSeconds(0.85f);
			m_drag.transform.position = new Vector2(100,100);
			m_down.transform.position = m_listCube[0].transform.position;
			yield return new WaitForSeconds(0.7f);		
			if(i == 999)
			{
				i = 0;
			}
			i++;
		}
	}
	
	/// <summary>
	/// Restarts the drag demo with no delay or scale-in; rotation and scale are reset first because
	/// it follows a StopAllCoroutines that can leave the marker mid-tilt or mid-scale.
	/// </summary>
	private IEnumerator Move3()
	{
		m_down.transform.position = m_listCube[0].transform.position;
		m_down.transform.rotation = Quaternion.Euler(0,0,0);
		m_down.transform.localScale = new Vector2(1,1);
		int i = 0;
		while(i < 1000)
		{
			m_down.transform.Rotate(20,0,0);
			yield return new WaitForSeconds(0.2f);
			m_drag.transform.position = m_down.transform.position;
			m_down.transform.position = new Vector2(100,100);
			iTween.MoveTo(m_drag,iTween.Hash("x",m_target.transform.position.x,"y",m_target.transform.position.y,"time",0.8f,"easetype",iTween.EaseType.linear));
			m_down.transform.Rotate(-20,0,0);
			yield return new WaitForSeconds(0.85f);
			m_drag.transform.position = new Vector2(100,100);
			m_down.transform.position = m_listCube[0].transform.position;
			yield return new WaitForSeconds(0.7f);		
			if(i == 999)
			{
				i = 0;
			}
			i++;
		}
	}
	
	/// <summary>
	/// m_currentTest is unchanged, so NewTest rebuilds the same problem with the same numbers.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Tablet input: hovering a cell previews the selection and enables confirm, and a confirm
	/// press commits the last previewed cell.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if(sender != p_iOSConfirmButton)
		{
			m_obj = sender;
		}
		// Reads the first two characters of the sender's name, so every sender reaching here needs
		// a name at least two characters long.
		string st = sender.name.Substring(0,2);
		if(sender != p_iOSConfirmButton&&st == "CC")
		{
			if(eventString == "enter")
			{
				// Clears the previous preview on cells still selectable before coloring the new
				// prefix.
				for(int i = 0;i < m_listCube.Count; i++)
				{
					if(m_listCube[i].GetComponent<BoxCollider2D>().enabled == true)
					{
						m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(88, 58, 30, 255);
					}
				}
				m_obj = sender;
				// The number after CC is the selected count; cells 0 to count - 1 turn green, e.g.
				// CC4 colors four cells.
				int num = int.Parse(m_obj.name.Substring(2,m_obj.name.Length - 2));
				for(int i = 0;i < num; i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(100, 161, 83, 255);
				}
				m_obj2 = m_obj;
				// In guided mode confirm is enabled only for the correct count, and Move then
				// points at it; any other count leaves it disabled.
				if(m_currentLevel==0&&m_currentTest==0&&ResourceManager.Instance.p_promptLevel)
				{
					StopAllCoroutines();
					if(m_down.GetComponent<iTween>() != null)
					{
						iTween.Stop(m_down);
					}
					if(m_drag.GetComponent<iTween>() != null)
					{
						iTween.Stop(m_drag);
					}
					m_down.transform.position = new Vector2(100,100);
					m_drag.transform.position = new Vector2(100,100);
					if(num == m_listdenominator1[m_currentTest]*m_listdenominator2[m_currentTest])
					{	
						ChangeiOSConfirmButton(true);
						StartCoroutine(Move());
					}
					else
					{
						ChangeiOSConfirmButton(false);
					}
				}
				else
				{
					ChangeiOSConfirmButton(true);
				}
			}
			if(eventString == "exit")
			{
				// When the pointer leaves a wrong cell in guided mode, the drag demo restarts.
				if(m_currentLevel==0&&m_currentTest==0&&ResourceManager.Instance.p_promptLevel)
				{
					if(int.Parse(m_obj.name.Substring(2,m_obj.name.Length - 2)) != m_listdenominator1[m_currentTest]*m_listdenominator2[m_currentTest])
					{
						StartCoroutine(Move3());
					}
				}
			}
		}
		if(sender == p_iOSConfirmButton)
		{
			// Confirm uses m_obj2, the last entered cell, so an enter must have set it earlier.
			st = m_obj2.name.Substring(0,2);
			if(st == "CC"&&eventString == "down")
			{
				ChangeiOSConfirmButton(false);
				// Locks input and turns off every cell collider so the selection cannot change
				// while the check runs.
				m_duringAnimation = true;
				int num = int.Parse(m_obj2.name.Substring(2,m_obj2.name.Length - 2));
				for(int i = 0;i < num; i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(100, 161, 83, 255);
				}
				for(int i = 0;i < m_listCube.Count; i++)
				{
					m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				if(m_currentLevel==0||(m_currentLevel==3&&m_currentTest%3==0))
				{
					// This stop has to come before MoveCube starts, since StopAllCoroutines would
					// end MoveCube as well.
					if(m_currentTest==0&&ResourceManager.Instance.p_promptLevel)
					{
						m_target.transform.position = new Vector2(100,100);
						StopAllCoroutines();
						if(m_down.GetComponent<iTween>() != null)
						{
							iTween.Stop(m_down);
						}
						if(m_drag.GetComponent<iTween>() != null)
						{
							iTween.Stop(m_drag);
						}
						m_down.transform.position = new Vector2(100,100);
						m_drag.transform.position = new Vector2(100,100);
						
					}
					StartCoroutine(MoveCube(m_obj2));
				}
				if(m_currentLevel==1||(m_currentLevel==3&&m_currentTest%3==1))
				{
					StartCoroutine(MoveCube1(m_obj2));
				}
				if(m_currentLevel==2||(m_currentLevel==3&&m_currentTest%3==2))
				{
					StartCoroutine(MoveCube1(m_obj2));
				}
			}
		}
	}
	
	/// <summary>
	/// Entry point for pointer events: input is dropped during animations, the base class handles
	/// shared UI first, and p_blocked ends processing after that.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}
		
		// Redo rebuilds the current problem and leaves confirm disabled until a new cell is
		// chosen.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		
		// Events from status bar children go no further in this method.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		// Tablets take the hover-and-confirm path; the rest of this method is the direct click
		// path.
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
			return;
		}
		string st = sender.name.Substring(0,2);
		if(st == "CC")
		{
			// Hover preview colors the prefix up to the entered cell; unlike the tablet path it
			// does not clear first, and relies on exit to reset colors.
			if(eventString == "enter")
			{
				m_obj = sender;
				int num = int.Parse(m_obj.name.Substring(2,m_obj.name.Length - 2));
				for(int i = 0;i < num; i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(100, 161, 83, 255);
				}
				m_obj2 = m_obj;
				// In guided mode hovering stops the drag demo; exit restarts it through Move3.
				if(m_currentLevel==0&&m_currentTest==0&&ResourceManager.Instance.p_promptLevel)
				{
					StopAllCoroutines();
					if(m_down.GetComponent<iTween>() != null)
					{
						iTween.Stop(m_down);
					}
					if(m_drag.GetComponent<iTween>() != null)
					{
						iTween.Stop(m_drag);
					}
					m_down.transform.position = new Vector2(100,100);
					m_drag.transform.position = new Vector2(100,100);
				}
			}
			if(eventString == "down")
			{
				// A click commits: it locks input, colors the selection and turns off every
				// collider.
				m_duringAnimation = true;	
				m_obj2 = sender;
				int num = int.Parse(m_obj2.name.Substring(2,m_obj2.name.Length - 2));
				for(int i = 0;i < num; i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(100, 161, 83, 255);
				}
				for(int i = 0;i < m_listCube.Count; i++)
				{
					m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				if(m_currentLevel==0||(m_currentLevel==3&&m_currentTest%3==0))
				{
					if(m_currentTest==0&&ResourceManager.Instance.p_promptLevel)
					{
						// In guided mode a wrong count does not fail: colliders and input are
						// restored so the player can try again, and only the correct count starts
						// MoveCube.
						if(num == m_listdenominator1[m_currentTest]*m_listdenominator2[m_currentTest])
						{
							m_target.transform.position = new Vector2(100,100);
							StartCoroutine(MoveCube(m_obj2));
						}
						else
						{
							for(int i = 0;i < m_listCube.Count; i++)
							{
								m_listCube[i].GetComponent<BoxCollider2D>().enabled = true;
							}
							m_duringAnimation = false;
						}
					}
					else
					{
						StartCoroutine(MoveCube(m_obj2));
					}
				}
				// Levels 1 and 2 share MoveCube1, which branches on m_currentLevel only for text
				// placement.
				if(m_currentLevel==1||(m_currentLevel==3&&m_currentTest%3==1))
				{
					StartCoroutine(MoveCube1(m_obj2));
				}
				if(m_currentLevel==2||(m_currentLevel==3&&m_currentTest%3==2))
				{
					StartCoroutine(MoveCube1(m_obj2));
				}
			}
			if(eventString == "exit")
			{
				// Resets only cells still selectable, so after a commit the committed colors stay.
				for(int i = 0;i < m_listCube.Count; i++)
				{
					if(m_listCube[i].GetComponent<BoxCollider2D>().enabled == true)
					{
						m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(88, 58, 30, 255);
					}
				}
				if(m_currentLevel==0&&m_currentTest==0&&ResourceManager.Instance.p_promptLevel)
				{
					StartCoroutine(Move3());
				}
			}
		}
	}
	
	/// <summary>
	/// Check for whole-number problems: it shrinks the grid to the right, builds a bar of the first
	/// fraction on the left, stacks one row per unit of the integer in the middle, then moves those
	/// green cells onto the grid and compares their count with the selection.
	/// </summary>
	private IEnumerator MoveCube(GameObject gameobj)
	{
		for(int j = 3; j < 5; j++)
		{
			m_listText[j].gameObject.SetActive(true);
		}
		int num = int.Parse(gameobj.name.Substring(2,gameobj.name.Length - 2));
		yield return new WaitForSeconds(0.1f);
		for(int i = 0;i < m_listCube.Count; i++)
		{
			// 0.49600002 is 0.62 × 0.8 and the row step is 0.65 × 0.8, so the grid keeps its
			// layout at 0.8 scale with its left column at x = 3.21.
			iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("x",3.21f + 0.49600002f*(i%m_listmolecular1[m_currentTest]),"y",0.16f - i/m_listmolecular1[m_currentTest]*0.65f*0.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo(m_listCube[i].gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(0.55f);
		GameObject text1 = Instantiate(m_listText[0].gameObject);
		m_listText1.Add(text1);
		// The offset uses integer division of the width by 2, e.g. width 5 gives -7.87 + 2 × 0.496
		// ≈ -6.88.
		iTween.MoveTo(text1,iTween.Hash("x",-7.87f + m_listmolecular1[m_currentTest]/2*0.8f*0.62f,"y",2.23f,"time",0.6f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.65f);
		InitGradeCube();
		yield return new WaitForSeconds(0.2f);
		GameObject text2 = Instantiate(m_listText[2].gameObject);
		m_listText1.Add(text2);
		iTween.MoveTo(text2,iTween.Hash("x",-2.3f + m_listdenominator1[m_currentTest]/2*0.8f*0.62f,"y",2.23f,"time",0.6f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.65f);
		StartCoroutine(InitGradeCube0());
		// InitGradeCube0 shows one row every 0.25 s and there is one row per unit of the integer,
		// so this waits 0.25 × integer seconds, e.g. 0.75 s for × 3.
		yield return new WaitForSeconds(0.25f*m_listdenominator2[m_currentTest]/m_listmolecular2[m_currentTest]);
		// Text copies and the bar are parked rather than destroyed; NewTest destroys them through
		// their lists.
		for(int i = 0;i< m_listText1.Count;i++)
		{
			m_listText1[i].transform.position = new Vector2(100,100);
		}
		for(int i = 0;i< m_listCube1.Count;i++)
		{
			m_listCube1[i].transform.position = new Vector2(100,100);
		}
		for(int i = 0;i< m_listCube2.Count;i++)
		{
			// Product cell i goes to grid cell i; the product has m_listdenominator1 × integer
			// cells and the grid m_listmolecular1 × integer, so every index exists.
			iTween.MoveTo(m_listCube2[i].gameObject,iTween.Hash("x",m_listCube[i].transform.position.x,"y",m_listCube[i].transform.position.y,"time",0.7f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.7f + 0.1f * m_listCube2.Count);
		int num1 = m_listCube2.Count;
		// num1 is the correct count and num the committed one; equal counts pass.
		if(num1 == num)
		{
			PassTrouble();
		}
		else 
		{
			// Too few selected: the product cells past the selection, indices num to num1 - 1,
			// blink red and green, and the test fails.
			if(num1 > num)
			{
				for(int i = num;i < num1;i++)
				{
					m_listCube2[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num;i < num1;i++)
				{
					m_listCube2[i].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num;i < num1;i++)
				{
					m_listCube2[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num;i < num1;i++)
				{
					m_listCube2[i].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
				}
				// This loop runs right after the green one with no wait, so the cells end red.
				for(int i = num;i < num1;i++)
				{
					m_listCube2[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				Failing();
				p_beaconLeft.transform.position = new Vector2(-4,100);
				p_player.transform.position = new Vector2(0,100);
				p_beaconMiddle.transform.position = new Vector2(3,100);
			}
			// Too many selected: grid cells num1 to num - 1, which no product cell covers, blink
			// the same way and the test fails.
			if(num1 < num)
			{
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
				}
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				Failing();
				p_beaconLeft.transform.position = new Vector2(-4,100);
				p_player.transform.position = new Vector2(0,100);
				p_beaconMiddle.transform.position = new Vector2(3,100);
			}
		}
	}
	
	/// <summary>
	/// Bar of the first fraction: one row of m_listmolecular1 cells at 0.8 scale on the left with
	/// the first m_listdenominator1 cells green; the row term is always 0 because i stays below the
	/// width.
	/// </summary>
	private void InitGradeCube()
	{
		GameObject empty = new GameObject();
		m_listEmpty.Add(empty);
		for(int i = 0;i < m_listmolecular1[m_currentTest];i++)
		{
			GameObject cube = Instantiate(m_cube);
			cube.transform.localScale = new Vector2(0.8f,0.8f);
			cube.transform.position = new Vector2(-7.69f + 0.49600002f*(i%m_listmolecular1[m_currentTest]),0.16f - i/m_listmolecular1[m_currentTest]*0.65f*0.8f);
			cube.transform.parent = empty.transform;
			cube.GetComponent<SpriteRenderer>().color = new Color32(88, 58, 30, 255);
			m_listCube1.Add(cube);
		}
		for(int i = 0;i < m_listdenominator1[m_currentTest]; i++)
		{
			m_listCube1[i].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
		}
	}
	
	/// <summary>
	/// Product model for whole-number problems: m_listdenominator1 × integer green cells in rows
	/// that wide, created inactive and drawn with sortingOrder 3 above the grid.
	/// </summary>
	private IEnumerator InitGradeCube0()
	{
		GameObject empty = new GameObject();
		m_listEmpty.Add(empty);
		int num = m_listdenominator1[m_currentTest]*m_listdenominator2[m_currentTest]/m_listmolecular2[m_currentTest];
		for(int i = 0;i < num;i++)
		{
			GameObject cube = Instantiate(m_cube);
			cube.SetActive(false);
			cube.GetComponent<SpriteRenderer>().sortingOrder = 3;
			cube.transform.parent = empty.transform;
			cube.transform.localScale = new Vector2(0.8f,0.8f);
			m_listCube2.Add(cube);
			cube.transform.position = new Vector2(-1.9f + 0.49600002f*(i%m_listdenominator1[m_currentTest]),0.16f - i/m_listdenominator1[m_currentTest]*0.65f*0.8f);		
			cube.GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
		}
		// At the first cell of each row it activates everything up to the end of that row, then
		// waits 0.25 s, e.g. width 2 and × 3 shows 2, then 4, then 6 cells.
		for(int i = 0;i< m_listCube2.Count;i++)
		{
			if(i%m_listdenominator1[m_currentTest] == 0)
			{
				for(int j = 0;j < i+m_listdenominator1[m_currentTest];j++)
				{
					m_listCube2[j].gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.25f);
			}
		}
	}
	
	/// <summary>
	/// Check for fraction and decimal problems: the first fraction is built as shaded columns and
	/// the second as shaded rows, the two are overlaid, and the overlap cells are packed into the
	/// first grid cells and counted against the selection.
	/// </summary>
	private IEnumerator MoveCube1(GameObject gameobj)
	{
		for(int j = 3; j < 5; j++)
		{
			m_listText[j].gameObject.SetActive(true);
		}
		int num = int.Parse(gameobj.name.Substring(2,gameobj.name.Length - 2));
		yield return new WaitForSeconds(0.1f);
		for(int i = 0;i < m_listCube.Count; i++)
		{
			iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("x",3.21f + 0.49600002f*(i%m_listmolecular1[m_currentTest]),"y",0.16f - i/m_listmolecular1[m_currentTest]*0.61f*0.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo(m_listCube[i].gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(0.55f);
		GameObject text1 = Instantiate(m_listText[0].gameObject);
		m_listText1.Add(text1);
		iTween.MoveTo(text1,iTween.Hash("x",-7.87f + m_listmolecular1[m_currentTest]/2*0.8f*0.62f,"y",2.23f,"time",0.6f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.65f);
		InitGradeCube1();
		yield return new WaitForSeconds(0.2f);
		GameObject text2 = Instantiate(m_listText[2].gameObject);
		m_listText1.Add(text2);
		// Text placement covers levels 1 and 2 only; at level 3 neither branch runs, so the copy
		// stays where it was created.
		if(m_currentLevel == 1)
		{
			iTween.MoveTo(text2,iTween.Hash("x",-1.9f + m_listdenominator2[m_currentTest]/2*0.8f*0.62f,"y",2.23f,"time",0.6f,"easetype",iTween.EaseType.linear));
		}
		if(m_currentLevel == 2)
		{
			iTween.MoveTo(text2,iTween.Hash("x",-2.8f + m_listdenominator2[m_currentTest]/2*0.8f*0.62f,"y",2.23f,"time",0.6f,"easetype",iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(0.65f);
		InitGradeCube10();
		yield return new WaitForSeconds(0.2f);
		for(int i = 0;i< m_listText1.Count;i++)
		{
			m_listText1[i].transform.position = new Vector2(100,100);
		}
		// Both models have the same cell count, so cell i of the rows model lands on cell i of the
		// columns model.
		for(int i = 0;i< m_listCube2.Count;i++)
		{
			iTween.MoveTo(m_listCube2[i].gameObject,iTween.Hash("x",m_listCube1[i].transform.position.x,"y",m_listCube1[i].transform.position.y,"time",0.7f,"easetype",iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(0.75f);
		int bb = 0;
		// The overlap is the first m_listdenominator2 rows by the first m_listdenominator1
		// columns, walked as row × width + column; e.g. 2 over 5 times 1 over 3 in a 5-wide grid
		// collects cells 0 and 1. The new names start with C but not CC, so the handlers' CC check
		// does not match them.
		for(int i = 0;i < m_listdenominator2[m_currentTest]; i++)
		{
			for(int j = 0;j < m_listdenominator1[m_currentTest]; j++)
			{
				bb++;
				m_listCube1[i*m_listmolecular1[m_currentTest] + j].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
				m_listCube1[i*m_listmolecular1[m_currentTest] + j].name = "C" + bb;
				m_listCube3.Add(m_listCube1[i*m_listmolecular1[m_currentTest] + j].gameObject);
			}
		}
		yield return new WaitForSeconds(0.1f);
		for(int i = 0;i < m_listCube2.Count;i++)
		{
			// Both models slide onto the grid over 1.2 s and are then hidden; the overlap cells
			// belong to m_listCube1, so they are shown again right after.
			iTween.MoveTo(m_listCube2[i].gameObject,iTween.Hash("x",m_listCube[i].transform.position.x,"y",m_listCube[i].transform.position.y,"time",1.2f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(m_listCube1[i].gameObject,iTween.Hash("x",m_listCube[i].transform.position.x,"y",m_listCube[i].transform.position.y,"time",1.2f,"easetype",iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(1.25f);
		for(int i = 0;i < m_listCube1.Count; i++)
		{
			m_listCube1[i].gameObject.SetActive(false);
			m_listCube2[i].gameObject.SetActive(false);
		}
		for(int i = 0;i < m_listCube3.Count; i++)
		{
			m_listCube3[i].gameObject.SetActive(true);
		}
		for(int i = 0;i < m_listCube3.Count; i++)
		{
			// The overlap cells pack into the first grid cells in order, so a correct selection is
			// covered exactly.
			iTween.MoveTo(m_listCube3[i].gameObject,iTween.Hash("x",m_listCube[i].transform.position.x,"y",m_listCube[i].transform.position.y,"time",0.3f,"easetype",iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(0.4f);
		// Same blink-and-fail handling as MoveCube, with a 0.1 s pause first.
		int num1 = m_listCube3.Count;
		if(num1 == num)
		{
			PassTrouble();
		}
		else 
		{
			if(num1 > num)
			{
				yield return new WaitForSeconds(0.1f);
				for(int i = num;i < num1;i++)
				{
					m_listCube3[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num;i < num1;i++)
				{
					m_listCube3[i].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num;i < num1;i++)
				{
					m_listCube3[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num;i < num1;i++)
				{
					m_listCube3[i].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
				}
				for(int i = num;i < num1;i++)
				{
					m_listCube3[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				Failing();
				p_beaconLeft.transform.position = new Vector2(-4,100);
				p_player.transform.position = new Vector2(0,100);
				p_beaconMiddle.transform.position = new Vector2(3,100);
			}
			if(num1 < num)
			{
				yield return new WaitForSeconds(0.1f);
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = new Color32(83, 201, 93, 255);
				}
				for(int i = num1;i < num;i++)
				{
					m_listCube[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				Failing();
				p_beaconLeft.transform.position = new Vector2(-4,100);
				p_player.transform.position = new Vector2(0,100);
				p_beaconMiddle.transform.position = new Vector2(3,100);
			}
		}
	}
	
	/// <summary>
	/// Columns model of the first fraction: a grid the size of the main grid on the left, where
	/// cells whose column is below m_listdenominator1 get translucent green and sortingOrder 3,
	/// e.g. width 5 and columns 0 and 1 shaded.
	/// </summary>
	private void InitGradeCube1()
	{
		GameObject empty = new GameObject();
		m_listEmpty.Add(empty);
		int num = m_listmolecular1[m_currentTest]*m_listmolecular2[m_currentTest];
		for(int i = 0;i < num;i++)
		{
			GameObject cube = Instantiate(m_cube);
			cube.transform.localScale = new Vector2(0.8f,0.8f);
			cube.transform.position = new Vector2(-7.69f + 0.49600002f*(i%m_listmolecular1[m_currentTest]),0.16f - i/m_listmolecular1[m_currentTest]*0.6f*0.8f);
			cube.transform.parent = empty.transform;
			cube.GetComponent<SpriteRenderer>().color = new Color32(88, 58, 30, 255);
			m_listCube1.Add(cube);
			// The name stores the index so the shading loop can recover the column as index %
			// width.
			cube.name = i + "";
		}
		num = m_listdenominator1[m_currentTest]*m_listmolecular2[m_currentTest];
		for(int i = 0;i < m_listCube1.Count; i++)
		{
			int index = int.Parse(m_listCube1[i].name);
			if(index %m_listmolecular1[m_currentTest] < m_listdenominator1[m_currentTest])
			{
				m_listCube1[i].GetComponent<SpriteRenderer>().sortingOrder = 3;
				m_listCube1[i].GetComponent<SpriteRenderer>().color = new Color32(85, 144, 68, 180);
			}
			// Child sprites 2 and 3 are turned off here, while InitGradeCube10 turns off 0 and 1,
			// so the two overlaid models show different children.
			m_listCube1[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			m_listCube1[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Rows model of the second fraction, the same size in the middle, with its first
	/// m_listdenominator2 full rows shaded, e.g. one row of 5 cells for a second factor of 1 over
	/// 3.
	/// </summary>
	private void InitGradeCube10()
	{
		GameObject empty = new GameObject();
		m_listEmpty.Add(empty);
		int num = m_listmolecular1[m_currentTest]*m_listmolecular2[m_currentTest];
		for(int i = 0;i < num;i++)
		{
			GameObject cube = Instantiate(m_cube);
			cube.transform.localScale = new Vector2(0.8f,0.8f);
			cube.transform.position = new Vector2(-1.9f + 0.49600002f*(i%m_listmolecular1[m_currentTest]),0.16f - i/m_listmolecular1[m_currentTest]*0.6f*0.8f);
			cube.transform.parent = empty.transform;
			cube.GetComponent<SpriteRenderer>().color = new Color32(88, 58, 30, 255);
			m_listCube2.Add(cube);
		}
		int num1 = m_listdenominator2[m_currentTest]*m_listmolecular1[m_currentTest];
		for(int i = 0;i < num1;i++)
		{
			m_listCube2[i].GetComponent<SpriteRenderer>().color = new Color32(85, 144, 68, 180);
		}
		for(int i = 0;i < m_listCube2.Count; i++)
		{
			m_listCube2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_listCube2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;			
		}
	}
	
	/// <summary>
	/// Keeps input locked after a result for both pass and fail; only NewTest clears the lock.
	/// </summary>
	private void PassTrouble()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}
	
	private void Failing()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		 Finish();
	}
	
	/// <summary>
	/// Sets the font on the loaded text prefab itself, so every copy made afterwards, m_text
	/// included, gets it.
	/// </summary>
	private void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font =ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// <summary>
	/// Tears down everything built for the current test and rebuilds for m_currentTest, which
	/// Finish may have advanced.
	/// </summary>
	protected override void NewTest()
	{
		DesstroyList(m_listEmpty);
		DesstroyList(m_listWire);
		DesstroyList(m_listGrade);
		DesstroyList(m_listCube);
		DesstroyList(m_listCube1);
		DesstroyList(m_listCube2);
		DesstroyList(m_listCube3);
		DesstroyList(m_listText);
		DesstroyList(m_listText1);
		// Ends the hint loops and any check animation still running.
		StopAllCoroutines();
		if(m_down.GetComponent<iTween>() != null)
		{
			iTween.Stop(m_down);
		}
		if(m_drag.GetComponent<iTween>() != null)
		{
			iTween.Stop(m_drag);
		}
		m_down.transform.position = new Vector2(100,100);
		m_drag.transform.position = new Vector2(100,100);
		// The templates are destroyed too, since BuildSectionUI instantiates a fresh set each
		// time.
		Destroy(m_target);
		Destroy(m_down);
		Destroy(m_drag);
		Destroy(m_bj);
		Destroy(m_wire);
		Destroy(m_cube);
		Destroy(m_grade);
		Destroy(m_text);
		ResourceManager.Instance.p_promptLevel = false;
		if(GameObject.Find("VectorCanvas"))
		{
			Destroy(GameObject.Find("VectorCanvas"));
		}
		// Clearing the lock here is what lets the new test take input after a pass or fail.
		draw = true;
		m_duringAnimation = false;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Destroys each object, then empties the list; the clear matters because builders index these
	/// lists from 0, as with m_listText[3].
	/// </summary>
	private void DesstroyList(List<GameObject> list)
	{
		for(int i = 0;i < list.Count;i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
			
	/// <summary>
	/// Forwards to the base class version.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation()
	{
		
	}
	
	private void Finish()
	{
		//If session korrekt
		if(m_currentTestIsCorrect)
		{
			// m_currentTest stays at 0 for the guided first test, so its success does not count
			// toward progress.
			if(ResourceManager.Instance.p_promptLevel&&m_currentLevel == 0&&m_currentTest==0)
			{}
			else
			{
				m_currentTest++;
			}
			// Progress is completed tests over m_maxTest, e.g. 3 / 6 = 0.5.
			float currentProgress = (float)m_currentTest/(float)m_maxTest;
	
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(currentProgress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	
	
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
	private void drawBundleLines(List<Vector2> list1,List<Vector2> list2)
	{
		for (int i =0 ;i <ListLines.Count ;i++ )
		{
			VectorLine.Destroy(ListLines);
		}

		ListLines.Clear();
		for (int i = 0; i <m_listvecStop.Count ;i++ )
		{
			linePoints[0] = m_listvecStart[i];
			linePoints[1] = m_listvecStop[i];
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(43,42,42,255));
			line.Draw();
			ListLines.Add(line);
		}
		
		// The canvas is switched to world space with sortingOrder 10 only while draw is false.
		if(GameObject.Find("VectorCanvas")&&!draw)
		{
			draw = true;
			GameObject canvas = GameObject.Find("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
}
