/*
 * Sets up the shape-type section: loads the background sprite and prefabs from the asset bundle,
 * gives the choice labels the Chinese font, draws a random shape index for each test, and builds
 * the scene objects for the current test. Level below 2 uses quadrilaterals with the quadrilateral
 * choice panel, while level 2 and up uses triangles with the isosceles or equilateral angle panel.
 * BuildSectionUI reads m_randomQuadNum or m_randomTriNum at m_currentTest, so InitGameVariables
 * must have filled them first. The shown shape's measurements come from the name of its first
 * child, split on underscores into m_tri.
 */
using UnityEngine;
using System;
using System.Globalization;

public partial class SAPShapeTypesManager : SectionManager
{
    /// <summary>
    /// Each asset is cast with as, so a missing or wrong-typed asset leaves its field null here
    /// instead of throwing.
    /// </summary>
    protected override void LoadAssetBundle()
    {
		m_BGPrefab = p_assetBundle.LoadAsset ("BG_section2") as Sprite;
		m_choiceBorderPrefab = p_assetBundle.LoadAsset ("Section2_ChoiceBorder") as GameObject;
		m_bgColliderPrefab = p_assetBundle.LoadAsset ("Section2_BgCollider") as GameObject;
		m_quadrilateralPrefab = p_assetBundle.LoadAsset ("Section2_Quadrilateral") as GameObject;
		m_consultPrefab = p_assetBundle.LoadAsset ("Section2_Consult") as GameObject;
        m_randomQuadrilateralPrefab = p_assetBundle.LoadAsset ("Section2_RandomQuadrilateral") as GameObject;
		m_otherQuadPrefab = p_assetBundle.LoadAsset ("Section2_OtherQuad") as GameObject;
		m_randomTrianglePrefab = p_assetBundle.LoadAsset ("Section2_RandomTriangle") as GameObject;
		m_trianglePrefab = p_assetBundle.LoadAsset ("Section2_Triangle") as GameObject;
		m_choiceAngleIsoOrEquilPrefab = p_assetBundle.LoadAsset ("Section2_ChoiceAngleIsoOrEquil") as GameObject;
        m_randomIsoOrEquilTrianglePrefab = p_assetBundle.LoadAsset ("Section2_RandomIsoOrEquilTriangle") as GameObject;
	}

	/// <summary>
	/// Changes the prefabs themselves, so objects instantiated from them afterwards already use the
	/// font; each child needs a "Description" child with a TextMesh and a MeshRenderer.
	/// </summary>
	protected void LoadFont()
	{
		Font tmp_font = ResourceManager.Instance.defaultChineseFont;
		for (int i=0;i<m_choiceBorderPrefab.transform.childCount;i++) {
			m_choiceBorderPrefab.transform.GetChild (i).Find("Description").GetComponent<TextMesh> ().font = tmp_font;
			// The renderer takes the font's material so the text draws with that font's glyph
			// texture.
			m_choiceBorderPrefab.transform.GetChild (i).Find ("Description").GetComponent<MeshRenderer> ().material = tmp_font.material;
		}
		for (int i=0;i<m_choiceAngleIsoOrEquilPrefab.transform.childCount;i++) {
			m_choiceAngleIsoOrEquilPrefab.transform.GetChild (i).Find("Description").GetComponent<TextMesh> ().font = tmp_font;
			m_choiceAngleIsoOrEquilPrefab.transform.GetChild (i).Find ("Description").GetComponent<MeshRenderer> ().material = tmp_font.material;
		}
	}

    protected override void InitGameVariables()
    {
		m_currentLevel = GameController.Instance.currentLevel;
		// One slot per test; only the quad or the triangle array is filled below, depending on
		// level.
		m_randomQuadNum = new int[m_maxTest];
		m_quadName = new string[m_maxTest];
		m_randomTriNum = new int[m_maxTest];
		m_triName = new string[m_maxTest];
		m_acuteNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel < 2) {
				//存储每次的随机数，判断和上一次随机数是否相同
				m_randomQuadNum [i] = UnityEngine.Random.Range(0, m_randomQuadrilateralPrefab.transform.childCount);
				// Stepping i back redraws the same slot, so two tests in a row never show the same
				// shape; draws 3, 3 redo the second slot until it differs, but 3, 5, 3 is kept.
				if (i != 0 && m_randomQuadNum [i] == m_randomQuadNum [i - 1]) {
					i--;
				}
			} else {
				m_randomTriNum [i] = UnityEngine.Random.Range (0, m_randomTrianglePrefab.transform.childCount);
				if (i != 0 && m_randomTriNum [i] == m_randomTriNum [i - 1]) {
					i--;
				}
			}
		}
    }

    protected override void BuildSectionUI()
    {
		base.ChangeiOSConfirmButton (false);
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3 (-9, -4.1f, 0);
		if (m_currentLevel < 2) {
			m_choiceBorder = Instantiate (m_choiceBorderPrefab);
			m_choiceBorder.name = "ChoiceBorder";
		} else {
			m_choiceAngleIsoOrEquil = Instantiate (m_choiceAngleIsoOrEquilPrefab);
			m_choiceAngleIsoOrEquil.name = "ChoiceAngleIsoOrEquil";
		}
		m_bgCollider = Instantiate (m_bgColliderPrefab);
		m_bgCollider.name = "BgCollider";
		// The background collider starts hidden.
		m_bgCollider.SetActive (false);

		m_consult = Instantiate (m_consultPrefab);
		m_consult.name = "Consult";
		if (m_currentLevel < 2) {
			m_quadrilateral = Instantiate (m_quadrilateralPrefab);
			m_quadrilateral.name = "Quadrilateral";
			// The shape sits 0.2 above the consult panel and is its child, so hiding m_consult
			// also hides it.
			m_quadrilateral.transform.position = m_consult.transform.position + new Vector3 (0, 0.2f, 0);
			m_quadrilateral.transform.SetParent (m_consult.transform);
			m_consult.SetActive (false);
			//随机出示的四边形
			m_randomQuadrilateral = Instantiate (m_randomQuadrilateralPrefab);
			m_randomQuadrilateral.name = "RandomQuadrilateral";
			m_randomQuadrilateral.transform.position = new Vector3 (-3, 0, 0);
			// Children are named by their index, so index 2 shows child "2".
			m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).gameObject.SetActive(true);

			string tmp_TriName = m_randomQuadrilateral.transform.Find(m_randomQuadNum[m_currentTest].ToString()).GetChild(0).name;
			// Name format is shape_leftAngle_bottomLength_rotateAngle plus shape-specific fields;
			// "Rectangle_90_3_0_2" gives a rectangle with left angle 90, bottom 3, rotation 0 and
			// left length 2.
			string[] tmp_temp = tmp_TriName.Split (new char[]{ '_' });
			m_tri.name = tmp_temp [0];
			// InvariantCulture keeps '.' as the decimal point whatever the device locale.
			m_tri.m_leftAngle = float.Parse (tmp_temp [1], CultureInfo.InvariantCulture);
			m_tri.m_bottomLength = float.Parse (tmp_temp [2], CultureInfo.InvariantCulture);
			m_tri.m_rotateAngel = float.Parse (tmp_temp [3], CultureInfo.InvariantCulture);
			// Square sets m_clickIndex to 4, rectangle and rhombus to 2; other shapes leave its
			// earlier value.
			if (m_tri.name == "Square") {
				m_clickIndex = 4;
				m_tri.m_leftLength = float.Parse (tmp_temp [4], CultureInfo.InvariantCulture);
			}
			if (m_tri.name == "Rectangle") {
				m_clickIndex = 2;
				m_tri.m_leftLength = float.Parse (tmp_temp [4], CultureInfo.InvariantCulture);
			}
			if (m_tri.name == "Rhombus") {
				m_clickIndex = 2;
				// Rhombus names carry no left length, since all sides equal the bottom.
				m_tri.m_leftLength = m_tri.m_bottomLength;
			}
			// Trapezoid names need eight fields, adding top and right lengths and a second angle.
			if (m_tri.name == "Trapezoid") {
				m_tri.m_leftLength = float.Parse (tmp_temp [4], CultureInfo.InvariantCulture);
				m_tri.m_topLength = float.Parse (tmp_temp [5], CultureInfo.InvariantCulture);
				m_tri.m_rightLength = float.Parse (tmp_temp [6], CultureInfo.InvariantCulture);
				m_tri.m_angle = float.Parse (tmp_temp [7], CultureInfo.InvariantCulture);
			}
			if (m_tri.name == "Parallelogram") {
				m_tri.m_leftLength = float.Parse (tmp_temp [4], CultureInfo.InvariantCulture);
			}
			//不为平行四边形的图形
			m_otherQuad = Instantiate (m_otherQuadPrefab);
			m_otherQuad.name = "OtherQuad";
		} else {
			m_triangle = Instantiate (m_trianglePrefab);
			m_triangle.name = "Triangle";
			m_triangle.transform.position = m_consult.transform.position + new Vector3 (0, 0.2f, 0);
			m_triangle.transform.SetParent (m_consult.transform);
			m_consult.SetActive (false);
			//随机出示的三角形
			m_randomTriangle = Instantiate (m_randomTrianglePrefab);
			m_randomTriangle.name = "RandomTriangle";
			m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).gameObject.SetActive(true);
			m_randomTriangle.transform.position = new Vector3 (-4, -1, 0);
			// Triangle names carry seven fields; the click index here goes into m_tri, not into
			// the manager's m_clickIndex.
			string tmp_TriName = m_randomTriangle.transform.Find(m_randomTriNum[m_currentTest].ToString()).GetChild(0).name;
			string[] tmp_temp = tmp_TriName.Split (new char[]{ '_' });
			m_tri.name = tmp_temp [0];
			m_tri.m_leftAngle = float.Parse (tmp_temp [1], CultureInfo.InvariantCulture);
			m_tri.m_bottomLength = float.Parse (tmp_temp [2], CultureInfo.InvariantCulture);
			m_tri.m_rotateAngel = float.Parse (tmp_temp [3], CultureInfo.InvariantCulture);
			m_tri.m_angle = float.Parse (tmp_temp [4], CultureInfo.InvariantCulture);
			m_tri.m_clickIndex = int.Parse (tmp_temp [5]);
			m_tri.m_leftLength = float.Parse (tmp_temp [6], CultureInfo.InvariantCulture);
		}
    }
}
