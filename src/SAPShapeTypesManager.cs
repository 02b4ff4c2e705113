/*
 * Sets up one section of a shape-type exercise as a partial SectionManager, with fields for scene
 * objects, the prefab or sprite assets they come from, and test, level and animation state. Start
 * runs the setup in a fixed order: common UI, asset bundle, font, game variables, then the test
 * counter is reset before the section UI is built last.
 */
using UnityEngine;
using Vectrosity;

public partial class SAPShapeTypesManager : SectionManager
{
	// UI elements
	private GameObject m_choiceBorder;
	private GameObject m_bgCollider;

	private GameObject m_quadrilateral;
	private GameObject m_consult;
	private GameObject m_randomQuadrilateral;
	private GameObject m_otherQuad;
	private GameObject m_tempQuad;
	private GameObject m_randomTriangle;
	private GameObject m_triangle;
	private GameObject m_choiceAngleIsoOrEquil;
	private GameObject m_randomIsoOrEquilTriangle;

	// Assets
	private Sprite m_BGPrefab;
	private GameObject m_choiceBorderPrefab;
	private GameObject m_bgColliderPrefab;

	private GameObject m_quadrilateralPrefab;
	private GameObject m_consultPrefab;
	private GameObject m_randomQuadrilateralPrefab;
	private GameObject m_otherQuadPrefab;
	private GameObject m_randomTrianglePrefab;
	private GameObject m_trianglePrefab;
	private GameObject m_choiceAngleIsoOrEquilPrefab;
	private GameObject m_randomIsoOrEquilTrianglePrefab;

	// Game variables
	private int m_maxTest = 7;
	/// <summary>
	/// Zero-based counter of the current test, reset in Start; m_maxTest starts at 7.
	/// </summary>
	private int m_currentTest;
	
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;

	private int m_currentLevel;
	
	private bool m_controlUpdate;
	private string m_description;

	private float m_trapeAngle;

	private int[] m_randomQuadNum;
	private int[] m_randomOtherQuadNum;
	private string[] m_quadName;
	private int[] m_randomTriNum;
	private int[] m_acuteNum;

	private string[] m_triName ;

	/// <summary>
	/// Created by the field initializer, so it exists before Start runs.
	/// </summary>
	m_triStruct m_tri = new m_triStruct();

	
	
	private float m_gvPosx;
	private float m_gvPosy;
	private float m_gvAngle;
	private float m_gvLeftAngle;
	
	private int m_index;

	// variable for ios 
	private int m_clickIndex;
	private GameObject m_iosClick;
	private GameObject m_iosObj;
	private bool m_controlRodo;

	
	/// <summary>
	/// Unity calls Start once, before the object's first frame update.
	/// </summary>
	private void Start()
	{
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();

		// Reset before BuildSectionUI, so the section UI is built with the counter at the first
		// test.
		m_currentTest = 0;
		
		BuildSectionUI ();
	}
}
