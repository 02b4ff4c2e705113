/*
 * Runs a quadrilateral-classification exercise: each test shows one randomly picked shape, the
 * player picks Square, Rectangle or Trapezoid, then drags the pointer to draw that kind at the
 * shape's size, and the drawing is graded against numbers parsed from the shape's child name.
 * Start loads assets and fonts, draws m_maxTest shape indices and builds the scene. A choice in
 * MouseActions leads through MouseDown and MoveConsult, which turn on the Update drag loop and the
 * BgCollider. Clicking that collider, or the tablet confirm button, runs MyAnimation, which
 * compares the m_gv* values left by Update with m_tri and starts CorrectAnimation or
 * ErrorAnimation, both ending in Finish. m_duringAnimation, m_controlUpdate and m_controlRodo gate
 * input between these stages, and NewTest rebuilds everything for the current test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The p_* fields and buttons, the asset bundle and the success and failure hooks used below are
/// not declared here and come from SectionManager.
/// </summary>
public class ShapeTypesIIManager : SectionManager {
	/// <summary>
	/// Live instances built by BuildSectionUI from the prefabs below and destroyed by NewTest.
	/// </summary>
	private GameObject m_choiceBorder;
	private GameObject m_bgCollider;
	/// <summary>
	/// The player's drawing; it is parented under m_consult, so destroying m_consult removes it
	/// too.
	/// </summary>
	private GameObject m_quadrilateral;
	private GameObject m_consult;
	/// <summary>
	/// Holds every candidate shape as a child named by its index; only the child for the current
	/// test is set active.
	/// </summary>
	private GameObject m_randomQuadrilateral;
	private GameObject m_tempQuad;
	
	/// <summary>
	/// Assets loaded once by LoadAssetBundle; their unscaled sizes, such as the Bottom/1 bounds,
	/// serve as reference lengths because the instances get rescaled.
	/// </summary>
	private Sprite m_BGPrefab;
	private GameObject m_choiceBorderPrefab;
	private GameObject m_bgColliderPrefab;
	private GameObject m_quadrilateralPrefab;
	private GameObject m_consultPrefab;
	private GameObject m_randomQuadrilateralPrefab;
	
	/// <summary>
	/// Index into m_randomQuadNum; Finish raises it only after a correct answer, so a failed or
	/// redone test rebuilds the same shape.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Number of tests in the round; sizes the random arrays and is the denominator of the progress
	/// fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;	
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when grading starts; MouseActions ignores every event while it is true.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	/// <summary>
	/// Lets Update reshape the drawing; MoveConsult turns it on and the grading trigger turns it
	/// off.
	/// </summary>
	private bool m_controlUpdate;
	/// <summary>
	/// Chosen kind (Square, Rectangle or Trapezoid), copied from the clicked option's name in
	/// MoveConsult; Update and MyAnimation branch on it.
	/// </summary>
	private string m_description;
	/// <summary>
	/// Left side angle in degrees for the trapezoid, copied from m_tri on each Update frame and
	/// reused by MyAnimation.
	/// </summary>
	private float m_trapeAngle;
	
	/// <summary>
	/// Child index of the shape used by each test, filled by InitGameVariables.
	/// </summary>
	private int[] m_randomQuadNum;
	private int[] m_randomOtherQuadNum;
	private string[] m_quadName;
	
	private int[] m_randomTriNum;
	private int[] m_acuteNum;
	private string[] m_triName;
	
	/// <summary>
	/// The player's drawing as last computed by Update, with sizes in world units and the angle in
	/// degrees; MyAnimation grades these values.
	/// </summary>
	private float m_gvPosx;
	private float m_gvPosy;
	private float m_gvAngle;
	private float m_gvLeftAngle;
	
	/// <summary>
	/// Data of the current shape, parsed from its child's name in BuildSectionUI.
	/// </summary>
	private m_triStruct m_tri = new m_triStruct();
	
	/// <summary>
	/// Count of choices committed in this test; MyAnimation compares it with m_clickIndex to decide
	/// whether a right answer still needs another choice.
	/// </summary>
	private int m_index;
	/// <summary>
	/// Number of correct choices the current shape needs; set by kind in BuildSectionUI and zeroed
	/// in NewTest.
	/// </summary>
	private int m_clickIndex;
	
	/// <summary>
	/// On tablets, m_iosObj is the option pressed but not yet released, and m_iosClick is the
	/// committed option that the confirm button hands to MyAnimation.
	/// </summary>
	private GameObject m_iosClick;
	private GameObject m_iosObj;
	
	/// <summary>
	/// True from the moment an option is chosen until drawing is enabled or the test restarts;
	/// while set, redo and the return, info and gold buttons are ignored.
	/// </summary>
	private bool m_controlRodo;
	
	/// <summary>
	/// Shape data read from name tokens; lengths are compared with world distances and angles are
	/// in degrees, as the Update and MyAnimation math uses them.
	/// </summary>
	private struct m_triStruct
	{
		 public string name;
		 public float m_leftAngle;
		 public float m_bottomLength;
		 public float m_leftLength;
		 public float m_rotateAngel;
		 public float m_angle;
		 public float m_rightLength;
		 public float m_topLength;
         public int m_clickIndex;
	}
	
	/// <summary>
	/// Order matters: LoadFont edits the loaded prefab, InitGameVariables needs the
	/// RandomQuadrilateral prefab's child count, and BuildSectionUI reads m_randomQuadNum at
	/// m_currentTest.
	/// </summary>
	void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables ();		
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	/// <summary>
	/// Turns the pointer position into the player's drawing for the chosen kind and stores the
	/// sizes and angle that MyAnimation will grade.
	/// </summary>
	void Update () {
		if(!p_blocked && m_controlUpdate)
		{		
			// Passing minus the camera's z as depth puts the point on the z = 0 plane for a camera
			// looking along +z.
			var mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-Camera.main.transform.position.z));
		
			float m_myPosX = 0f;
			float m_myPosY = 0f;
			float m_scalePosX = 0f;
			float m_scalePosY = 0f;
		
			float m_widthX = 0f;
			float m_widthY = 0f;
			float m_tempX = 0f;
		
			float tmep_bottomScaleX = 0f;
			float tmep_leftScaleX = 0f;
			float tmep_rightScaleX = 0f;
			float tmep_topScaleX = 0f;
			
			// On tablets, touches above world y 4.5 are ignored and leave the drawing unchanged.
			if(ResourceManager.Instance.isTablet && mousePos.y>4.5f)
			{
				return;
			}
			
		    // The square's side follows only the pointer's x distance from the left corner circle,
		    // less 1.5 widths of the Bottom/0 piece; e.g. 3.5 units right with a 0.2-wide piece
		    // gives 3.5 - 0.3 = 3.2, used for every side.
		    if(m_description=="Square")
			{
			 	m_widthX = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_myPosX = mousePos.x - m_quadrilateral.transform.Find("Left").Find("Circle").position.x - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				m_myPosY = m_myPosX;
			
				m_gvAngle = 90;
			
				// These are stored before the quadrant check, so grading sees the last pointer
				// value even when the drawing was not redrawn.
				m_gvPosx = m_myPosX;
				m_gvPosy = m_myPosY;
			
				// Redrawing happens only while the pointer is above and to the right of the left
				// corner, which keeps the scales positive.
				if(mousePos.x > m_quadrilateral.transform.Find("Left").Find("Circle").position.x)
				{
					if(mousePos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y)
					{
						// Dividing by the prefab's Bottom/1 width turns a length into a scale;
						// with a reference width of 0.5, a side of 3.2 gives scale 6.4.
						m_scalePosX = m_myPosX / m_widthX;
						m_scalePosY = m_scalePosX;
						tmep_rightScaleX = m_scalePosX;
						tmep_leftScaleX = m_scalePosX;
						tmep_topScaleX = m_scalePosX;
						m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_scalePosX,1f,1f);
						m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(tmep_leftScaleX,1f,1f);
						m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(tmep_rightScaleX,1f,1f);
						m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(tmep_topScaleX,1f,1f);
						// After scaling, the end pieces and the Right and Top groups are moved to
						// the new segment ends; each step reads positions set by the previous
						// ones, and Top goes last because it uses Left/2.
						m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
						m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
						m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Top").Find("2").position.y,0f);
						// Left and Right scale along local x but are measured with bounds.size.y,
						// so they run vertically in the scene.
						m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x,m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y,0f);
						m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x,m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y,0f);
						m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
					}
				}
			}
			
			// Width and height follow the pointer's x and y distances from the left corner
			// separately, each less 1.5 widths of Bottom/0.
			if(m_description=="Rectangle")
			{
				m_widthX = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_widthY = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
				
				m_gvAngle = 90;
			
				m_tempX = m_widthX;
				m_scalePosY = m_widthY;
				m_myPosX = mousePos.x - m_quadrilateral.transform.Find("Left").Find("Circle").position.x - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				m_myPosY = mousePos.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y - 1.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				m_gvPosx = m_myPosX;
				m_gvPosy = m_myPosY;
				
				if(mousePos.x > m_quadrilateral.transform.Find("Left").Find("Circle").position.x)
				{
					if(mousePos.y > m_quadrilateral.transform.Find("Left").Find("Circle").position.y)
					{
						tmep_bottomScaleX = m_myPosX / m_widthX;
						tmep_topScaleX = tmep_bottomScaleX;
						// Height scale uses the prefab's Left/1 height; a height of 2.4 with a 0.6
						// reference gives scale 4.
						tmep_leftScaleX = m_myPosY / m_widthY;
						tmep_rightScaleX = tmep_leftScaleX;
						m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(tmep_bottomScaleX,1f,1f);
						m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(tmep_leftScaleX,1f,1f);
						m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(tmep_rightScaleX,1f,1f);
						m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(tmep_topScaleX,1f,1f);
						m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
						m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
						m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Top").Find("2").position.y,0f);
						m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x,m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y,0f);
						m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x,m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y,0f);
						m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
					}
				}
			}
			// The bottom length and the left angle come from the shape; the pointer sets the right
			// side's direction and length, and the top length is whatever closes the figure.
			if(m_description=="Trapezoid")
			{
				m_widthX = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_widthY = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
				m_tempX = m_quadrilateralPrefab.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x;
				m_scalePosY = m_quadrilateralPrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y;
			
				m_trapeAngle = m_tri.m_leftAngle;
			
			
                // Direction of the line from the Right group's position to the pointer, in
                // degrees; Atan of the slope lies between -90 and 90.
                float angle0 = Mathf.Atan((mousePos.y - m_quadrilateral.transform.Find("Right").position.y) / (mousePos.x - m_quadrilateral.transform.Find("Right").position.x)) * 180 / Mathf.PI;
			
			
				
				float tempX = 0f;
				float tempY = 0f;
				float tempX0 = 0f;
				float tempY0 = 0f;
				
				float m_gvMyPosX = 0f;
				float m_gvMyPosY = 0f;
				
				// Folding negatives by 180 maps the line into 0 to 180: a pointer 1 right and 1 up
				// gives 45, while 1 left and 1 up gives -45 and then 135.
				if(angle0 < 0)
				{
					angle0 = 180 + angle0;
				}
			
				m_gvAngle = angle0;
			
				// Both branches give the same values, since -sin(a - 90) = cos a and cos(a - 90) =
				// sin a; tempX and tempY are the left side's unit vector, tempX0 and tempY0 the
				// right side's.
				if(angle0 < 90)
				{
					tempX = Mathf.Cos(m_trapeAngle * Mathf.PI / 180);  
			        tempY = Mathf.Sin(m_trapeAngle * Mathf.PI / 180);  
			        tempX0 = Mathf.Cos(angle0 * Mathf.PI / 180);  
			        tempY0 = Mathf.Sin(angle0 * Mathf.PI / 180); 
				}
				else
				{
					tempX = -Mathf.Sin((m_trapeAngle - 90) * Mathf.PI / 180);
					tempY = Mathf.Cos((m_trapeAngle-90) * Mathf.PI / 180);
					tempX0 = -Mathf.Sin((angle0 - 90) * Mathf.PI / 180);
					tempY0 = Mathf.Cos((angle0 - 90 ) * Mathf.PI / 180);
				}
			
				
				// The bottom length is taken from the consult bar, which MouseDown scaled to the
				// shape's bottom, less half a Bottom/0 width.
				m_myPosX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
				// The left length is the pointer's height above the left corner divided by the
				// sine of the left angle: 2 units up at 60 degrees gives 2 / 0.866 ≈ 2.31 before
				// the 1.5-piece offset.
				m_myPosY = (mousePos.y - m_quadrilateral.transform.Find("Left").Find("Circle").position.y ) / tempY - 1.5f * m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;
				// The right length likewise uses the height above the right corner and the sine of
				// angle0, with a 0.5-piece offset.
				m_gvMyPosY = (mousePos.y - m_quadrilateral.transform.Find("Right").Find("Circle").position.y) / tempY0 - 0.5f * m_quadrilateralPrefab.transform.Find("Left").Find("0").GetComponent<Renderer>().bounds.size.y;
				
				// Top length = bottom - left side's horizontal run + right side's horizontal run;
				// when angle0 is above 90 its cosine is negative, so the top comes out shorter
				// than the bottom.
				m_gvMyPosX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x - m_myPosY * tempX + m_gvMyPosY * tempX0;
			    m_gvPosx = m_gvMyPosX;
			    m_gvPosy = m_gvMyPosY;
			
				tmep_bottomScaleX = m_myPosX / m_widthX;
				tmep_leftScaleX = m_myPosY / m_widthY;
				// Each scale divides by the matching prefab segment size; here m_tempX and
				// m_scalePosY hold the Top and Right reference sizes.
				tmep_topScaleX = m_gvMyPosX / m_tempX;
				tmep_rightScaleX = m_gvMyPosY / m_scalePosY;
			
				
				if(mousePos.y>m_quadrilateral.transform.Find("Left").Find("Circle").position.y)
				{
					
					// Redrawing needs the pointer above the left corner and right of the top
					// corner circle, with a non-negative top scale; otherwise the drawing stays as
					// it is, though the m_gv* values were already updated.
					if(mousePos.x > m_quadrilateral.transform.Find("Top").Find("Circle").position.x && tmep_topScaleX>=0)
					{			
							
						// Left turns to the fixed left angle and Right to angle0 - 90, so Right
						// has no rotation when angle0 is 90.
						m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0f,0f,m_trapeAngle);
						m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0f,0f,angle0 - 90);
						m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(tmep_bottomScaleX,1f,1f);
						m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(tmep_leftScaleX,1f,1f);
						m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(tmep_rightScaleX,1f,1f);
						m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(tmep_topScaleX,1f,1f);
						m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
						m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
						m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Top").Find("2").position.y,0f);
						// Both upper corners take the right side's rise (tempY0 times the right
						// length) as their height, which keeps the top edge level.
						m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX * m_myPosY,m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY0 * m_gvMyPosY,0f);
						m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX0 * m_gvMyPosY,m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY0 * m_gvMyPosY,0f);
						m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Asset names must match entries in p_assetBundle; LoadAsset returns null for a missing name,
	/// and the failure then shows up where the field is used.
	/// </summary>
	protected override void LoadAssetBundle () 
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section2");	
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceBorder");
		m_bgColliderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BgCollider");
		m_quadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Quadrilateral");
		m_consultPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Consult");
		m_randomQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_RandomQuadrilateral");
	}
	
	/// <summary>
	/// Sets the font on the loaded ChoiceBorder prefab itself, so every later Instantiate copy,
	/// including those made by NewTest, carries it; the MeshRenderer material changes with the font
	/// so the TextMesh renders its glyphs.
	/// </summary>
	protected void LoadFont()
	{
		Font myFont = ResourceManager.Instance.defaultChineseFont;
		
		m_choiceBorderPrefab.transform.Find("Square/Description").GetComponent<TextMesh>().font = myFont;
		m_choiceBorderPrefab.transform.Find("Square/Description").GetComponent<MeshRenderer>().material = myFont.material;
		m_choiceBorderPrefab.transform.Find("Rectangle/Description").GetComponent<TextMesh>().font = myFont;
		m_choiceBorderPrefab.transform.Find("Rectangle/Description").GetComponent<MeshRenderer>().material = myFont.material;
		m_choiceBorderPrefab.transform.Find("Trapezoid/Description").GetComponent<TextMesh>().font = myFont;
		m_choiceBorderPrefab.transform.Find("Trapezoid/Description").GetComponent<MeshRenderer>().material = myFont.material;
	}
	
	/// <summary>
	/// Draws one shape index per test up front; the int form of Random.Range excludes its upper
	/// bound, so with 5 children the values are 0 to 4.
	/// </summary>
	protected override void InitGameVariables () 
	{	
		m_currentLevel=GameController.Instance.currentLevel;
		
		m_randomQuadNum = new int[m_maxTest];
		
		m_quadName = new string[m_maxTest];
		
		m_randomTriNum = new int[m_maxTest];
		
		m_triName = new string[m_maxTest];
		
		m_acuteNum = new int[m_maxTest];
		
		for (int i = 0; i < m_maxTest; i++) 
		{		
			m_randomQuadNum[i] = Random.Range(0, m_randomQuadrilateralPrefab.transform.childCount);		
			// At level 0, index 1 is never used; it is rerolled until another index comes up.
			if(m_currentLevel == 0)
			{
				while(m_randomQuadNum[i]==1)
				{
					m_randomQuadNum[i] = Random.Range(0, m_randomQuadrilateralPrefab.transform.childCount);
				}
			}
			// A draw equal to the previous test's is discarded by stepping i back, so the same
			// shape never appears twice in a row, though repeats further apart are allowed.
			if (i != 0) 
			{
				if (m_randomQuadNum[i] == m_randomQuadNum [i - 1]) 
				{
					i--;
				}
			}			
	    }
	}
	
	/// <summary>
	/// Builds the scene for m_currentTest; Start calls it, and NewTest calls it again after
	/// destroying the old instances.
	/// </summary>
	protected override void BuildSectionUI () 
	{
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		p_player.transform.position = new Vector3(p_player.transform.position.x, -4.1f, 0f);
		
		// On tablets the confirm button stays hidden until MoveConsult shows it.
		ChangeiOSConfirmButton(false);
		
		m_choiceBorder = Instantiate(m_choiceBorderPrefab);
		m_choiceBorder.name = "ChoiceBorder";
		// Level 0 offers two options, so Rectangle is hidden and the other two move to -1.4 and
		// 1.4 to fill the row.
		if(m_currentLevel==0)
		{
			m_choiceBorder.transform.Find("Rectangle").gameObject.SetActive(false);
			m_choiceBorder.transform.Find("Square").localPosition = new Vector3(-1.4f,0f,0f);
			m_choiceBorder.transform.Find("Trapezoid").localPosition = new Vector3(1.4f,0f,0f); 
		}
			 
		// BgCollider stays inactive until MoveConsult, so the grading click cannot happen before a
		// kind is chosen.
		m_bgCollider = Instantiate(m_bgColliderPrefab);
		m_bgCollider.name = "BgCollider";
		m_bgCollider.SetActive(false);
		m_consult = Instantiate(m_consultPrefab);
		m_consult.name="Consult";
		m_quadrilateral = Instantiate(m_quadrilateralPrefab);
		m_quadrilateral.name="Quadrilateral";
		// The drawing sits 0.2 above the consult and moves with it as a child; once MoveConsult
		// puts the consult at (2, -2), this is the (2, -1.8) spot the grading animations send the
		// outline to.
		m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0f,.2f,0f);
		m_quadrilateral.transform.SetParent(m_consult.transform);
		m_consult.SetActive(false);
		m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
		m_randomQuadrilateral.name="RandomQuadrilateral";
		m_randomQuadrilateral.transform.position = new Vector3(-3f,0f,0f);
		// A random integer tilt of 0 to 89 degrees goes on the parent; MouseDown later sets the
		// chosen child's world rotation.
		m_randomQuadrilateral.transform.Rotate(new Vector3(0f,0f,Random.Range(0,90)));
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).gameObject.SetActive(true);
		// The chosen shape's first child encodes its data in its name, split on '_'. The fields
		// are: kind, left angle, bottom length, rotation, then left length. Trapezoids add top
		// length, right length and angle. float.Parse throws on a malformed field and always
		// reads a point as the decimal separator.
		string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).name;
		string[] m_splitStr = m_tempStr.Split(new char[]{'_'});
		
		m_tri.name = m_splitStr[0];
		
		m_tri.m_leftAngle = float.Parse(m_splitStr[1], CultureInfo.InvariantCulture);
		m_tri.m_bottomLength = float.Parse(m_splitStr[2], CultureInfo.InvariantCulture);
		m_tri.m_rotateAngel = float.Parse(m_splitStr[3], CultureInfo.InvariantCulture);
		
		// Above level 0 a square needs two correct choices (square and rectangle), otherwise one;
		// a rectangle needs one, and other kinds leave m_clickIndex as it was.
		if(m_tri.name == "Square")
		{
			if(m_currentLevel==0)
			{
				m_clickIndex = 1;
			}
			else
			{
				m_clickIndex = 2;
			}
		
		    m_tri.m_leftLength = float.Parse(m_splitStr[4], CultureInfo.InvariantCulture);
		}
		if(m_tri.name == "Rectangle")
		{
			m_clickIndex = 1;
		
			m_tri.m_leftLength = float.Parse(m_splitStr[4], CultureInfo.InvariantCulture);
		}
		if(m_tri.name == "Trapezoid")
		{
			m_tri.m_leftLength = float.Parse(m_splitStr[4], CultureInfo.InvariantCulture);
			m_tri.m_topLength = float.Parse(m_splitStr[5], CultureInfo.InvariantCulture);
			m_tri.m_rightLength = float.Parse(m_splitStr[6], CultureInfo.InvariantCulture);
			
			m_tri.m_angle = float.Parse(m_splitStr[7], CultureInfo.InvariantCulture);
		}
	}	
	
	/// <summary>
	/// Routes pointer events: hover and press on options, committing a choice, redo, and the
	/// grading trigger (BgCollider on desktop, confirm button on tablets).
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation) 
		{
			return;
		}
		
		// While a choice is in progress, these navigation buttons are swallowed before the base
		// handler sees them.
		if(m_controlRodo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}
		
		// The base handler runs first; if it leaves p_blocked set, the section's own handling
		// stops here.
		base.MouseActions (sender, eventString);
		
		if (p_blocked) 
		{
			return;
		}
		
		if(sender==p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
		}
		// Only the three option objects, children of the choice border, reach this block.
		if (sender.transform.parent == m_choiceBorder.transform) 
		{
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) 
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
			
			if (eventString == "exit") 
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
                if(ResourceManager.Instance.isTablet)
                {
                    // Leaving the pressed option clears m_iosObj, which cancels the tablet commit
                    // on release.
                    if(sender==m_iosObj)
                    {
                        m_iosObj = null;
                    }
                }
			}
			
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			
			// && binds tighter than ||: desktop commits on "down", while a tablet commits on "up"
			// only while a press is still recorded in m_iosObj.
			if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
			{			
				// Each commit raises m_index, which MyAnimation compares with m_clickIndex.
				m_index++;
				
				m_controlRodo = true;
				
				if(ResourceManager.Instance.isTablet)
				{
					m_iosClick = sender;
				}
				
			    // The other options' labels fade to half-alpha white; Square and Rectangle labels
			    // fade only if their sprite is still on, while the Trapezoid label always fades
			    // when another option is chosen.
			    switch(sender.name)
				{
                    case "Square":
					    if(m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled)
					    {
						    m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1f,1f,1f,0.5f);	
					    }
					    m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1f,1f,1f,0.5f);	
					    break;
					
                    case "Rectangle":
					    if(m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled)
						{
					        m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1f,1f,1f,0.5f);	
					    }
					    m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(1f,1f,1f,0.5f);	    	
					    break;
					
                    case "Trapezoid":
					    if(m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled)
					    {
						    m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(1f,1f,1f,0.5f);	
					    }
					    if(m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled)
					    {
						    m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(1f,1f,1f,0.5f);	
					    }
					    break;
				}
				// All three options are then switched off (collider, handler and sprite) until
				// MyAnimation's partial-success path turns some back on or NewTest rebuilds them.
				m_choiceBorder.transform.Find("Square").GetComponent<BoxCollider2D>().enabled = false;
				m_choiceBorder.transform.Find("Square").GetComponent<OnMouseAction>().enabled = false;
				m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled = false;
				
				m_choiceBorder.transform.Find("Rectangle").GetComponent<BoxCollider2D>().enabled = false;
				m_choiceBorder.transform.Find("Rectangle").GetComponent<OnMouseAction>().enabled = false;
				m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled = false;
				
				m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = false;
				m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = false;
				m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = false;
				MouseDown(sender);
			}
		}
		
		// Grading starts: input and drawing stop, and MyAnimation reads the m_gv* values left by
		// the last Update.
		if(!ResourceManager.Instance.isTablet && sender.name == "BgCollider" && eventString == "down")
		{
			m_duringAnimation = true;
			m_controlUpdate = false;			
			m_controlRodo = true;
			StartCoroutine ("MyAnimation", sender);
		}
		
		// Tablets grade only after a committed choice; MyAnimation receives the chosen option
		// rather than the button.
		if(ResourceManager.Instance.isTablet && sender==p_iOSConfirmButton && eventString == "down" && m_iosClick)
		{
			m_duringAnimation = true;
			m_controlUpdate = false;
			m_controlRodo = true;
			ChangeiOSConfirmButton(false);
			sender=m_iosClick;
			StartCoroutine ("MyAnimation", sender);
		}
	}
	
	/// <summary>
	/// Prepares the reference for drawing: the shape is turned to its data rotation and shown as
	/// its White outline, and the consult bar is placed on it and scaled from the shape's bottom
	/// length.
	/// </summary>
	protected void MouseDown(GameObject sender)
	{
		// eulerAngles is the world rotation, so this overrides the random tilt that BuildSectionUI
		// gave the parent.
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).eulerAngles = new Vector3(0,0,m_tri.m_rotateAngel);
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject.SetActive(true);
		
		m_consult.SetActive(true);		
		m_consult.transform.position = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).position;		
		// The bar's scale grows linearly with m_bottomLength; Update and MyAnimation later read
		// this bar's width as the trapezoid's bottom length.
		m_consult.transform.Find("Square").Find("1").localScale = new Vector3(m_tri.m_bottomLength / m_consultPrefab.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x * 7.01f,1f,1f);		
		// End piece 2 is moved to the end of the rescaled bar.
		m_consult.transform.Find("Square").Find("2").position = new Vector3(m_consult.transform.Find("Square").Find("1").position.x + m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x,m_consult.transform.Find("Square").Find("2").position.y,0f);

		StartCoroutine(MoveConsult(sender));
	}
	
	/// <summary>
	/// Waits 0.5 s, slides the consult to (2, -2) over 0.5 s, then waits 0.55 s so the tween has
	/// ended before drawing is enabled.
	/// </summary>
	IEnumerator MoveConsult(GameObject m_sender)
	{		
		yield return new WaitForSeconds(0.5f);		
		iTween.MoveTo(m_consult,iTween.Hash("x",2f,"y",-2f,"time",0.5f,"EaseType","linear"));		
		yield return new WaitForSeconds(0.55f);		
		m_quadrilateral.SetActive(true);
		m_controlUpdate = true;
		m_controlRodo = false;
		// The chosen option's name sets the kind that Update and MyAnimation use.
		m_description = m_sender.name;
		// Activating BgCollider arms the desktop grading click; tablets get the confirm button
		// instead.
		m_bgCollider.SetActive(true);
        if(ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(true);
        }
	}
	
	/// <summary>
	/// Restarts the same test without changing the progress counters.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	/// <summary>
	/// Tears down the per-test objects and rebuilds them for m_currentTest, resetting the choice
	/// counters so the next attempt starts with no choices made.
	/// </summary>
	protected override void NewTest () 
	{
		Destroy(m_bgCollider);
		Destroy(m_choiceBorder);
		Destroy(m_randomQuadrilateral);
		Destroy(m_consult);
		Destroy(m_tempQuad);
		m_index = 0;
		m_clickIndex = 0;
		BuildSectionUI();
		// The input flags clear only after the rebuild, so clicks reach the new options.
		m_duringAnimation = false;
		m_controlRodo = false;
	}
	/// <summary>
	/// Forwards to the base implementation; Finish calls it for a wrong answer.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Reports the result: a correct answer advances m_currentTest and sends the fraction done,
	/// e.g. 3 of 7 ≈ 0.43, while a wrong one leaves the test index unchanged.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			
			// The casts are needed; integer division would give 0 until the last test.
			float percentageComplete = (float)m_currentTest/(float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(percentageComplete);
		} else 
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then hands control back through the base class's OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure ()  
	{
		yield return new WaitForSeconds (1f);
		base.OnTestFinished ();
	}
	
	/// <summary>
	/// Slides the outline onto the drawing at (2, -1.8), tints it brown, then fades the consult
	/// with the shape reparented under it, and reports success.
	/// </summary>
	IEnumerator CorrectAnimation()
	{
		iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject
			,iTween.Hash("x",2f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
		
		yield return new WaitForSeconds(0.5f);
		
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White")
			.GetComponent<SpriteRenderer>().color = new Vector4(100f/255f,60f/255f,0f,1f);
		
		yield return new WaitForSeconds(0.3f);
		
		// Reparenting puts the shape under m_consult, so the fade on m_consult and a later Destroy
		// of it cover the shape as well.
		m_randomQuadrilateral.transform.SetParent(m_consult.transform);
		
		iTween.ColorTo(m_consult,iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));		
		
		yield return new WaitForSeconds(0.5f);
		// Finish reads this flag, so it must be set before the call.
		m_currentTestIsCorrect = true;
		Finish ();
	}
	
	/// <summary>
	/// Slides the outline onto the drawing, turns it red, drops it to y -5.35, then places
	/// p_beaconMiddle 0.5 to the right of where it landed and reports failure.
	/// </summary>
	IEnumerator ErrorAnimation()
	{
		iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject
			,iTween.Hash("x",2f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
		
		// 0.55 s outlasts the 0.5 s move, so the colour change happens after the outline arrives.
		yield return new WaitForSeconds(0.55f);
			
		m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White")
			.GetComponent<SpriteRenderer>().color = Color.red;
		
		iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject
			,iTween.Hash("y",-5.35f,"time",0.8f,"EaseType","linear"));
		
		yield return new WaitForSeconds(0.8f);
		m_currentTestIsCorrect = false;
		// Only the outline's x is used; the beacon is set at y 0.
		p_beaconMiddle.transform.position = new Vector3(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").position.x + .5f, 0, 0f);
			
		Finish ();
	}
	
	/// <summary>
	/// Grades the drawing after a 0.5 s pause, by kind: sizes must match within 0.15 units and the
	/// trapezoid's right-side angle within 10 degrees. On a pass the drawing snaps to the exact
	/// shape, and any failed check starts ErrorAnimation.
	/// </summary>
	IEnumerator MyAnimation(GameObject m_sender)
	{
		yield return new WaitForSeconds(0.5f);
		
		float m_bottomLength = 0f;
		float m_topLength = 0f;
		float m_leftLength = 0f;
		float m_rightLength = 0f;
		
		float m_bottomWidth = 0f;
		float m_topWidth = 0f;
		float m_leftWidth= 0f;
		float m_rightWidth = 0f;
		
		float m_posX = 0f;
		float m_posY = 0f;
		
		float m_bottomScaleX = 0f;
		float m_topScaleX = 0f;
		float m_leftScaleX = 0f;
		float m_rightScaleX = 0f;
		
		// Expected side = bottom length - half a Bottom/0 width; e.g. bottom 3.0 with a 0.2 piece
		// gives 2.9, so a drawn 3.0 passes (difference 0.1) and 3.1 fails (0.2).
		if(m_description=="Square")
		{
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_bottomWidth;
			m_leftWidth = m_bottomWidth;
			m_topWidth = m_bottomWidth;
			
			m_posX = m_tri.m_bottomLength - 0.5f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_posY = m_posX;
			
			if(m_gvPosy - m_posY >-0.15f && m_gvPosy - m_posY<0.15f)
			{
				// The shape's own left length must also be within 0.15 of that side, so only
				// shapes with equal sides pass, along with an exact 90-degree left angle and a
				// name outside Otherquadrilateral0 to 5.
				if(m_tri.m_leftLength - m_posY<0.15f && m_tri.m_leftLength - m_posY >-0.15f)
				{
					if(m_tri.m_leftAngle==90f)
					{
						if(m_tri.name!="Otherquadrilateral0" && m_tri.name!="Otherquadrilateral1"  && m_tri.name!="Otherquadrilateral2"  && m_tri.name!="Otherquadrilateral3" 
						   && m_tri.name!="Otherquadrilateral4" && m_tri.name!="Otherquadrilateral5")
						{
							m_bottomScaleX = m_posX / m_bottomWidth;
							m_rightScaleX = m_bottomScaleX;
							m_leftScaleX = m_rightScaleX;
							m_topScaleX = m_rightScaleX;
							
							m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX,1f,1f);
							m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX,1f,1f);
							m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX,1f,1f);
							m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX,1f,1f);
							m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
							m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
							m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Top").Find("2").position.y,0f);
							m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x,m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y,0f);
							m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x,m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y,0f);
							m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
				
							// More correct choices are still needed: the shape is shown as done,
							// then the scene is rebuilt in place so the player can pick again,
							// with Square left switched off.
							if(m_index<m_clickIndex)
							{
								iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject
									,iTween.Hash("x",2f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
								
								yield return new WaitForSeconds(0.5f);
								
								m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White")
									.GetComponent<SpriteRenderer>().color = new Vector4(100f/255f,60f/255f,0f,1f);
								
								yield return new WaitForSeconds(0.3f);
								
								m_randomQuadrilateral.transform.SetParent(m_consult.transform);
								
								iTween.ColorTo(m_consult,iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));		
								
								yield return new WaitForSeconds(0.5f);
								Destroy (m_randomQuadrilateral);
								Destroy (m_quadrilateral);
				
								Vector4 m_myColor = new Vector4(107f/255f,57f/255f,0f,1f);
								
								// Rectangle comes back unless its label already has the brown
								// colour this block assigns.
								if(m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color.r!=m_myColor.x)
								{	
									m_choiceBorder.transform.Find("Rectangle").GetComponent<SpriteRenderer>().enabled = true;
									m_choiceBorder.transform.Find("Rectangle").GetComponent<BoxCollider2D>().enabled = true;
									m_choiceBorder.transform.Find("Rectangle").GetComponent<OnMouseAction>().enabled = true;
									m_choiceBorder.transform.Find("Rectangle").Find("Description").GetComponent<TextMesh>().color = new Vector4(107f/255f,57f/255f,0f,1f);	
								}
				
								m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = true;
								m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = true;
								m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = true;
								m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(107f/255f,57f/255f,0f,1f);	
				
								// A fresh drawing is built under the consult, in the same place
								// BuildSectionUI puts it.
								m_quadrilateral = Instantiate(m_quadrilateralPrefab);
								m_quadrilateral.name="Quadrilateral";
								m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0f,.2f,0f);
								m_quadrilateral.transform.SetParent(m_consult.transform);
								
								// A zero-time ColorTo restores full alpha after the fade, so the
								// consult is visible the next time it is activated.
								iTween.ColorTo(m_consult,iTween.Hash("a",1,"time",0f));	
								
								m_consult.SetActive(false);
								// The shape is rebuilt without the random tilt; only the name,
								// left angle, bottom length and rotation are parsed again, and the
								// other m_tri fields keep their earlier values.
								m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
								m_randomQuadrilateral.name="RandomQuadrilateral";
								m_randomQuadrilateral.transform.position = new Vector3(-3f,0f,0f);
								m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).gameObject.SetActive(true);
								string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).name;
								string[] m_splitStr = m_tempStr.Split(new char[]{'_'});
								
								m_tri.name = m_splitStr[0];
								
								m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
								m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
								m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
								
								// Input reopens here; m_controlUpdate stays off until the next
								// choice runs MoveConsult.
								m_duringAnimation = false;
								m_controlRodo = false;
								m_bgCollider.SetActive(false);
							}
							else
							{
				                StartCoroutine("CorrectAnimation");
							}
						}
						else
						{
							StartCoroutine("ErrorAnimation");
						}
					}
					else
					{
						StartCoroutine("ErrorAnimation");
					}
				}
				else
				{
					StartCoroutine("ErrorAnimation");
				}
			}
			else
			{		
				StartCoroutine("ErrorAnimation");			
			}
		}
		
		
		// Expected width and height are the shape's bottom and left lengths, each less one
		// Bottom/0 width: bottom 4.0, left 2.5 and a 0.2 piece give 3.8 and 2.3, and the drawn
		// values must each fall within 0.15 of these.
		if(m_description=="Rectangle")
		{
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
			m_topWidth = m_bottomWidth;
			m_rightWidth = m_leftWidth;
			
			m_posX = m_tri.m_bottomLength - 1f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_posY = m_tri.m_leftLength - 1f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			
			m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_topScaleX = m_bottomScaleX;
			m_rightScaleX = m_leftScaleX;
			
			if(m_gvPosx - m_posX > -0.15f && m_gvPosx - m_posX < 0.15f)
			{
				if(m_gvPosy - m_posY > -0.15f && m_gvPosy - m_posY < 0.15f)
				{
					if(m_tri.m_leftAngle==90f)
					{
				    	if(m_tri.name!="Otherquadrilateral0" && m_tri.name!="Otherquadrilateral1"  && m_tri.name!="Otherquadrilateral2"  && m_tri.name!="Otherquadrilateral3" 
						   && m_tri.name!="Otherquadrilateral4" && m_tri.name!="Otherquadrilateral5")
						{
							m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX,1f,1f);
							m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX,1f,1f);
							m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX,1f,1f);
							m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX,1f,1f);
							m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
							m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
							m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Top").Find("2").position.y,0f);
							m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("1").position.x,m_quadrilateral.transform.Find("Left").Find("1").position.y + m_quadrilateral.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y,0f);
							m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x,m_quadrilateral.transform.Find("Right").Find("1").position.y + m_quadrilateral.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y,0f);
							m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
				
							// Same flow as the square's partial success, but with Square brought
							// back instead of Rectangle.
							if(m_index<m_clickIndex)
							{
								iTween.MoveTo(m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White").gameObject
									,iTween.Hash("x",2f,"y",-1.8f,"time",0.5f,"EaseType","linear"));
								
								yield return new WaitForSeconds(0.5f);
								
								m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).Find("White")
									.GetComponent<SpriteRenderer>().color = new Vector4(100f/255f,60f/255f,0f,1f);
								
								yield return new WaitForSeconds(0.3f);
								
								m_randomQuadrilateral.transform.SetParent(m_consult.transform);
								
								iTween.ColorTo(m_consult,iTween.Hash("a",0,"time",0.5f,"EaseType","linear"));		
								
								yield return new WaitForSeconds(0.5f);
								Destroy (m_randomQuadrilateral);
								Destroy (m_quadrilateral);
								
								Vector4 m_myColor = new Vector4(107f/255f,57f/255f,0f,1f);
								
								if(m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color.r!=m_myColor.x)
								{
									m_choiceBorder.transform.Find("Square").GetComponent<SpriteRenderer>().enabled = true;
									m_choiceBorder.transform.Find("Square").GetComponent<BoxCollider2D>().enabled = true;
									m_choiceBorder.transform.Find("Square").GetComponent<OnMouseAction>().enabled = true;
									m_choiceBorder.transform.Find("Square").Find("Description").GetComponent<TextMesh>().color = new Vector4(107f/255f,57f/255f,0f,1f);	
								}
								
								m_choiceBorder.transform.Find("Trapezoid").GetComponent<SpriteRenderer>().enabled = true;
								m_choiceBorder.transform.Find("Trapezoid").GetComponent<BoxCollider2D>().enabled = true;
								m_choiceBorder.transform.Find("Trapezoid").GetComponent<OnMouseAction>().enabled = true;
								m_choiceBorder.transform.Find("Trapezoid").Find("Description").GetComponent<TextMesh>().color = new Vector4(107f/255f,57f/255f,0f,1f);	
								
								m_quadrilateral = Instantiate(m_quadrilateralPrefab);
								m_quadrilateral.name="Quadrilateral";
								m_quadrilateral.transform.position = m_consult.transform.position + new Vector3(0f,.2f,0f);
								m_quadrilateral.transform.SetParent(m_consult.transform);
								
								iTween.ColorTo(m_consult,iTween.Hash("a",1,"time",0f));	
								
								m_consult.SetActive(false);
								m_randomQuadrilateral = Instantiate(m_randomQuadrilateralPrefab);
								m_randomQuadrilateral.name="RandomQuadrilateral";
								m_randomQuadrilateral.transform.position = new Vector3(-3f,0f,0f);
								m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).gameObject.SetActive(true);
								string m_tempStr = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).name;
								string[] m_splitStr = m_tempStr.Split(new char[]{'_'});
								
								m_tri.name = m_splitStr[0];
								
								m_tri.m_leftAngle = float.Parse(m_splitStr[1]);
								m_tri.m_bottomLength = float.Parse(m_splitStr[2]);
								m_tri.m_rotateAngel = float.Parse(m_splitStr[3]);
								
								m_duringAnimation = false;
								m_controlRodo = false;
								m_bgCollider.SetActive(false);
							}
							else
							{
				                StartCoroutine("CorrectAnimation");
							}
						}
						else
						{
							StartCoroutine("ErrorAnimation");
						}
					}
					else
					{
						StartCoroutine("ErrorAnimation");
				    }
				}
				else
				{
					StartCoroutine("ErrorAnimation");
				}
			}
			else
			{
				StartCoroutine("ErrorAnimation");		
			}
		}
		
		
		// Expected right-side angle is 180 - m_angle - 2.2, so m_angle 60 gives 117.8; the drawn
		// right length must be within 0.15 of m_rightLength and the drawn angle within 10 degrees,
		// while the left and top lengths are not checked.
		if(m_description=="Trapezoid")
		{
			m_bottomWidth = m_quadrilateralPrefab.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_leftWidth = m_quadrilateralPrefab.transform.Find("Left").Find("1").GetComponent<Renderer>().bounds.size.y;
			m_topWidth = m_quadrilateralPrefab.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x;
			m_rightWidth = m_quadrilateralPrefab.transform.Find("Right").Find("1").GetComponent<Renderer>().bounds.size.y;
			
			var angle0 = 180 - m_tri.m_angle - 2.2f;
			
			
			float tempX = 0f;
			float tempY = 0f;
			float tempX0 = 0f;
			float tempY0 = 0f;
			
			float m_posX0 = 0f;
			float m_posY0 = 0f;
			
			// Only an m_angle above 177.8 makes this negative, and it is then folded by 180.
			if(angle0<0)
			{
				angle0 = 180+angle0;
			}
			
			if(angle0<90)
			{
				tempX = Mathf.Cos(m_trapeAngle * Mathf.PI / 180);  
			    tempY = Mathf.Sin(m_trapeAngle * Mathf.PI / 180);  
			    tempX0 = Mathf.Cos(angle0 * Mathf.PI / 180);  
			    tempY0 = Mathf.Sin(angle0 * Mathf.PI / 180); 
			}
			else
			{
				tempX = -Mathf.Sin((m_trapeAngle - 90) * Mathf.PI / 180);
				tempY = Mathf.Cos((m_trapeAngle-90) * Mathf.PI / 180);
				tempX0 = -Mathf.Sin((angle0 - 90) * Mathf.PI / 180);
				tempY0 = Mathf.Cos((angle0 - 90 ) * Mathf.PI / 180);
			}
			
			
			// For the snapped drawing, the bottom comes from the consult bar and the left, top and
			// right lengths come straight from the shape data.
			m_posX = m_consult.transform.Find("Square").Find("1").GetComponent<Renderer>().bounds.size.x - 1f * m_quadrilateralPrefab.transform.Find("Bottom").Find("0").GetComponent<Renderer>().bounds.size.x;
			m_posY = m_tri.m_leftLength;
			
			m_posX0 = m_tri.m_topLength;
			m_posY0 = m_tri.m_rightLength;
			
		    m_bottomScaleX = m_posX / m_bottomWidth;
			m_leftScaleX = m_posY / m_leftWidth;
			m_topScaleX = m_posX0 / m_topWidth;
			m_rightScaleX = m_posY0 / m_rightWidth;
			
			if(m_gvPosy - m_posY0 > -0.15f && m_gvPosy - m_posY0 < 0.15f)
			{
				if(m_gvAngle - angle0 > -10f && m_gvAngle - angle0 < 10f)
				{
				    // Only shapes named Trapezoid pass; this branch has no m_index check, so a
				    // pass always ends the test.
				    if(m_tri.name=="Trapezoid")
				    {
				    	if(m_tri.name!="Otherquadrilateral0" && m_tri.name!="Otherquadrilateral1"  && m_tri.name!="Otherquadrilateral2"  && m_tri.name!="Otherquadrilateral3" 
						   && m_tri.name!="Otherquadrilateral4" && m_tri.name!="Otherquadrilateral5")
						{
							m_quadrilateral.transform.Find("Left").localEulerAngles = new Vector3(0f,0f,m_trapeAngle);
							m_quadrilateral.transform.Find("Right").localEulerAngles = new Vector3(0f,0f,angle0 - 90);
							m_quadrilateral.transform.Find("Bottom").Find("1").localScale = new Vector3(m_bottomScaleX,1f,1f);
							m_quadrilateral.transform.Find("Left").Find("1").localScale = new Vector3(m_leftScaleX,1f,1f);
							m_quadrilateral.transform.Find("Right").Find("1").localScale = new Vector3(m_rightScaleX,1f,1f);
							m_quadrilateral.transform.Find("Top").Find("1").localScale = new Vector3(m_topScaleX,1f,1f);
							m_quadrilateral.transform.Find("Bottom").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
							m_quadrilateral.transform.Find("Right").position = new Vector3(m_quadrilateral.transform.Find("Bottom").Find("1").position.x + m_quadrilateral.transform.Find("Bottom").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Bottom").Find("2").position.y,0f);
							m_quadrilateral.transform.Find("Top").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Top").Find("1").position.x + m_quadrilateral.transform.Find("Top").Find("1").GetComponent<Renderer>().bounds.size.x,m_quadrilateral.transform.Find("Top").Find("2").position.y,0f);
							// Same corner placement as in Update, using the shape's own lengths
							// and the expected angle0.
							m_quadrilateral.transform.Find("Left").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Left").Find("Circle").position.x + tempX * m_posY,m_quadrilateral.transform.Find("Left").Find("Circle").position.y + tempY0 * m_posY0,0f);
							m_quadrilateral.transform.Find("Right").Find("2").position = new Vector3(m_quadrilateral.transform.Find("Right").Find("1").position.x + tempX0 * m_posY0,m_quadrilateral.transform.Find("Right").Find("1").position.y + tempY0 * m_posY0,0f);
							m_quadrilateral.transform.Find("Top").position = m_quadrilateral.transform.Find("Left").Find("2").position;
							
							StartCoroutine("CorrectAnimation");
						}
				        else
				        {
					        StartCoroutine("ErrorAnimation");
				        } 
					}
					else
					{
						StartCoroutine("ErrorAnimation");
				    }
				}
				else
				{
					StartCoroutine("ErrorAnimation");
				}
			}
			else
			{
				StartCoroutine("ErrorAnimation");		
			}
		}
	}
}
