/*
 * Runs a weight-comparison quiz of m_maxTest rounds: each round shows two quantities in different
 * units, and the player picks More, Less or Equal for the relation between them. Start loads the
 * assets and fonts, then InitGameVariables generates every round's numbers, units and correct
 * answer up front into parallel arrays indexed by m_currentTest. BuildSectionUI turns the current
 * index into on-screen text. Picking a choice in MouseActions starts MoveNum, which animates both
 * quantities onto a tilting comparer, reveals the correct sign, checks the pick against it and
 * calls Finish. Redo and NewTest rebuild the scene from the same arrays.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The inherited p_ members and overridden hooks come from SectionManager; this class supplies the
/// round data, the scene objects and the answer animation.
/// </summary>
public class WeightComparisonManager : SectionManager {

	//Adjustable Elements
	[SerializeField] private GameObject m_expression;
	/// <summary>
	/// Parent instance whose children become m_choiceList; each child's name must be "More", "Less"
	/// or "Equal" to match the string MoveNum compares against.
	/// </summary>
	[SerializeField] private GameObject m_choice;
	/// <summary>
	/// Comparer instance with Left and Right anchors, a "0" child that tilts, and a Sign child
	/// holding the More, Less and Equal answer signs.
	/// </summary>
	[SerializeField] private GameObject m_compare;
	/// <summary>
	/// Conversion hint such as "3吨 = 3000千克", cloned from the expression prefab's Num0/Num text and
	/// kept hidden until MoveNum shows it.
	/// </summary>
	[SerializeField] private GameObject m_show;
	/// <summary>
	/// On tablets, the choice that received "down" and has not yet seen "exit" or a completed "up";
	/// a release only counts while this is set.
	/// </summary>
	[SerializeField] private GameObject m_iosObj;
	[SerializeField] private Sprite m_BGPrefab;
	[SerializeField] private GameObject m_expressionPrefab;
	[SerializeField] private GameObject m_choicePrefab;
	[SerializeField] private GameObject m_comparePrefab;	

    //Game Variables
    private enum m_compareSign {More,Less,Equal};
    /// <summary>
    /// Filled by BuildSectionUI from m_choice's children and cleared in NewTest, so its indices
    /// match the current instance's child order.
    /// </summary>
    private List<GameObject> m_choiceList = new List<GameObject>();
	/// <summary>
	/// Index of the round on screen, used in every per-round array; it only advances in Finish
	/// after a correct answer.
	/// </summary>
	[SerializeField] private int m_currentTest;
	/// <summary>
	/// Size of every per-round array and the denominator of the progress fraction, so it must be
	/// set before InitGameVariables runs.
	/// </summary>
	[SerializeField] private int m_maxTest = 7;
	[SerializeField] private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a choice is picked and cleared only by NewTest; while true, MouseActions ignores
	/// every input, so a second pick cannot start a second MoveNum.
	/// </summary>
	[SerializeField] private bool m_duringAnimation;
    [SerializeField] private int m_currentLevel;
    [SerializeField] private bool m_controlRedo;
    /// <summary>
    /// Per-round roll in 0 to 9 whose remainder mod 3 picks the answer: 0 is More, 1 is Less, 2 is
    /// Equal.
    /// </summary>
    [SerializeField] private int[] m_randomNum;
    [SerializeField] private int[] m_leftNum;
    [SerializeField] private int[] m_rightNum;
    /// <summary>
    /// Per-round roll whose parity decides layout: even puts the larger unit on the left (Num0),
    /// odd puts it on the right (Num1).
    /// </summary>
    [SerializeField] private int[] m_swapNum;
    /// <summary>
    /// Per-round roll whose parity picks labels for the ton and kilogram pairs: even uses Chinese
    /// unit words, odd uses symbols such as t, kg and g.
    /// </summary>
    [SerializeField] private int[] m_changeUnit;
    /// <summary>
    /// Per-round roll used only at level 3, where its remainder mod 3 picks the unit pair in the
    /// same way a fixed level would.
    /// </summary>
    [SerializeField] private int[] m_random;
    [SerializeField] private m_compareSign[] m_com;
	// Use this for initialization
	void Start () {
		// The order matters: prefabs must be loaded before LoadFont edits them, and the per-round
		// arrays must exist before BuildSectionUI indexes them with m_currentTest.
		BuildCommonUI ();
		LoadAssetBundle();
        LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	protected override void LoadAssetBundle()
	{
		// Keeps the loaded prefabs as assets; BuildSectionUI instantiates fresh copies of them for
		// every round.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section3");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Expression");
        m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Choice");
        m_comparePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Compare");
	}
    /// <summary>
    /// Edits the prefab assets, not instances, so every copy made later already has the default
    /// Chinese font and that font's material on its MeshRenderer. The TextMesh font and the
    /// renderer material are set together so the glyphs use the right texture.
    /// </summary>
    protected void LoadFont()
    {
        Font _font = ResourceManager.Instance.defaultChineseFont;
        // The same index i walks the choice prefab's children and the compare prefab's Sign
        // children, so Sign must have at least as many children as the choice prefab.
        for (int i = 0; i < m_choicePrefab.transform.childCount; i++)
        {
            m_choicePrefab.transform.GetChild(i).Find("Num").GetComponent<TextMesh>().font = _font;
            m_choicePrefab.transform.GetChild(i).Find("Num").GetComponent<MeshRenderer>().material = _font.material;
            m_comparePrefab.transform.Find("Sign").GetChild(i).GetComponent<TextMesh>().font = _font;
            m_comparePrefab.transform.Find("Sign").GetChild(i).GetComponent<MeshRenderer>().material = _font.material;
        }
        // Both the outer number text and its nested Num clone are set, because MoveNum moves the
        // nested one and m_show is cloned from Num0/Num.
        m_expressionPrefab.transform.Find("Num0").GetComponent<TextMesh>().font = _font;
        m_expressionPrefab.transform.Find("Num0").GetComponent<MeshRenderer>().material = _font.material;
        m_expressionPrefab.transform.Find("Num0/Num").GetComponent<TextMesh>().font = _font;
        m_expressionPrefab.transform.Find("Num0/Num").GetComponent<MeshRenderer>().material = _font.material;
        m_expressionPrefab.transform.Find("Num1").GetComponent<TextMesh>().font = _font;
        m_expressionPrefab.transform.Find("Num1").GetComponent<MeshRenderer>().material = _font.material;
        m_expressionPrefab.transform.Find("Num1/Num").GetComponent<TextMesh>().font = _font;
        m_expressionPrefab.transform.Find("Num1/Num").GetComponent<MeshRenderer>().material = _font.material;
    }
	/// <summary>
	/// Picks a unit pair and an answer for each round, then draws numbers that make that answer
	/// true. The larger-unit side is always 1 to 9, and the other side is in the smaller unit
	/// scaled by _ranNum. Random.Range with ints excludes its upper bound.
	/// </summary>
	protected override void InitGameVariables()
	{
        m_currentLevel = GameController.Instance.currentLevel;
        m_randomNum = new int[m_maxTest];
        m_leftNum = new int[m_maxTest];
        m_rightNum = new int[m_maxTest];
        m_swapNum = new int[m_maxTest];
        m_com = new m_compareSign[m_maxTest];
        m_changeUnit = new int[m_maxTest];
        m_random = new int[m_maxTest];
        int _ranNum = 0;
        for (int i = 0; i < m_maxTest; i++)
        {
            // All four rolls come from the same 0-to-9 range; only their remainders mod 3 or mod 2
            // are read later.
            m_randomNum[i] = UnityEngine.Random.Range(0, 10);
            m_swapNum[i] = UnityEngine.Random.Range(0, 10);
            m_changeUnit[i] = UnityEngine.Random.Range(0, 10);
            m_random[i] = UnityEngine.Random.Range(0, 10);
            // Factor 1000 covers levels 0 and 1 and level 3 with remainder 0 or 1 (ton to
            // kilogram, kilogram to gram). Factor 2 covers level 2 and level 3 with remainder 2
            // (公斤 to 斤). The same tests pick the labels in BuildSectionUI, so factor and labels
            // stay paired.
            if (m_currentLevel < 2 || m_currentLevel == 3 && m_random[i] % 3 == 0 || m_currentLevel == 3 && m_random[i] % 3 == 1)
            {
                _ranNum = 1000;
            }
            else if (m_currentLevel == 2 || m_currentLevel == 3 && m_random[i] % 3 == 2)
            {
                _ranNum = 2;
            }
            if (m_randomNum[i] % 3 == 0)
            {
                m_com[i] = m_compareSign.More;
                if (m_swapNum[i] % 2 == 0)
                {
                    // More with the larger unit on the left. For example, left = 3 with factor
                    // 1000 gives right in 1 to 2999, and 3000 exceeds every value in that range.
                    m_leftNum[i] = UnityEngine.Random.Range(1, 10);
                    m_rightNum[i] = UnityEngine.Random.Range(1, _ranNum * m_leftNum[i]);
                }
                else
                {
                    m_rightNum[i] = UnityEngine.Random.Range(1, 10);
                    // More with the larger unit on the right, so the left smaller-unit value must
                    // exceed factor × right. For example, right = 4 gives left in 4001 to 7999.
                    m_leftNum[i] = UnityEngine.Random.Range(_ranNum * m_rightNum[i] + 1, 2 * _ranNum * m_rightNum[i]);
                }
            }
            else if (m_randomNum[i] % 3 == 1)
            {
                m_com[i] = m_compareSign.Less;
                if (m_swapNum[i] % 2 == 0)
                {
                    m_leftNum[i] = UnityEngine.Random.Range(1, 10);
                    // Less mirrored: left = 3 with factor 2 gives right in 7 to 11 斤, all above 3
                    // × 2 = 6.
                    m_rightNum[i] = UnityEngine.Random.Range(_ranNum * m_leftNum[i] + 1, 2 * _ranNum * m_leftNum[i]);
                }
                else
                {
                    m_rightNum[i] = UnityEngine.Random.Range(1, 10);
                    // With factor 2 and right = 1 this is Range(1, 2), which can only return 1; 1
                    // 斤 is still less than 2 斤, so the answer holds.
                    m_leftNum[i] = UnityEngine.Random.Range(1, _ranNum * m_rightNum[i]);
                }
            }
            else
            {
                m_com[i] = m_compareSign.Equal;
                if (m_swapNum[i] % 2 == 0)
                {
                    m_leftNum[i] = UnityEngine.Random.Range(1, 10);
                    // Equal makes the smaller-unit side exactly factor × the larger one, for
                    // example 5 吨 against 5000 千克.
                    m_rightNum[i] = _ranNum * m_leftNum[i];
                }
                else
                {
                    m_rightNum[i] = UnityEngine.Random.Range(1, 10);
                    m_leftNum[i] = _ranNum * m_rightNum[i];
                }
            }
        }
	}

	/// <summary>
	/// Builds the scene for round m_currentTest from the stored arrays, so calling it again for the
	/// same index shows the same question. m_show, m_expression, m_choice and m_compare are created
	/// here, and NewTest destroys them first.
	/// </summary>
	protected override void BuildSectionUI()
	{
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		// Fixed vertical spot for the player in this section; x is kept.
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.4f, 0f);
        // Copying the prefab's nested Num text keeps its font, material and SetSortingOrder
        // component, and the lines below restyle it as a large centered hint.
        m_show = Instantiate(m_expressionPrefab.transform.Find("Num0/Num").gameObject);
        m_show.name = "Show";
        m_show.GetComponent<TextMesh>().color = new Color32(240, 156, 120, 255);
        m_show.GetComponent<TextMesh>().fontSize = 80;
        m_show.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
        m_show.GetComponent<SetSortingOrder>().sortingOrder = 3;
        // Stays hidden until MoveNum has moved the picked choice into place.
        m_show.SetActive(false);
		m_expression = Instantiate(m_expressionPrefab);
        m_expression.name = "Expression";
        // These conditions match the factor choice in InitGameVariables, so labels always agree
        // with how the numbers were generated. Each side's text is written to both the outer label
        // and its nested Num child, because the child is what MoveNum later carries onto the
        // comparer.
        if (m_currentLevel == 0 || m_currentLevel == 3 && m_random[m_currentTest] % 3 == 0)
        {
            if (m_swapNum[m_currentTest] % 2 == 0)
            {
                if (m_changeUnit[m_currentTest] % 2 == 0)
                {
                    m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "吨";
                    m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "吨";
                    m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "千克";
                    m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "千克";
                    // The hint converts the larger-unit side with the same factor: left 3 gives
                    // "3吨 = 3000千克".
                    m_show.GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "吨 = " + m_leftNum[m_currentTest] * 1000 + "千克";
                }
                else
                {
                    m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "t";
                    m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "t";
                    m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "kg";
                    m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "kg";
                    m_show.GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "t = " + m_leftNum[m_currentTest] * 1000 + "kg";
                }
                // The hint sits under whichever side holds the larger unit: down and left of Num0
                // here, down and right of Num1 in the swapped branch.
                m_show.transform.position = m_expression.transform.Find("Num0").position - new Vector3(0.5f, 1f, 0f);
            }
            else
            {
                if (m_changeUnit[m_currentTest] % 2 == 0)
                {
                    m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "千克";
                    m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "千克";
                    m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "吨";
                    m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "吨";
                    m_show.GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "吨 = " + m_rightNum[m_currentTest] * 1000 + "千克";
                }
                else
                {
                    m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "kg";
                    m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "kg";
                    m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "t";
                    m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "t";
                    m_show.GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "t = " + m_rightNum[m_currentTest] * 1000 + "kg";
                }
                m_show.transform.position = m_expression.transform.Find("Num1").position + new Vector3(0.5f, -1f, 0f);
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3 && m_random[m_currentTest] % 3 == 1)
        {
            if (m_swapNum[m_currentTest] % 2 == 0)
            {
                if (m_changeUnit[m_currentTest] % 2 == 0)
                {
                    m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "千克";
                    m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "千克";
                    m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "克";
                    m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "克";
                    m_show.GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "千克 = " + m_leftNum[m_currentTest] * 1000 + "克";
                }
                else
                {
                    m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "kg";
                    m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "kg";
                    m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "g";
                    m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "g";
                    m_show.GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "kg = " + m_leftNum[m_currentTest] * 1000 + "g";
                }
                m_show.transform.position = m_expression.transform.Find("Num0").position - new Vector3(0.5f, 1f, 0f);                
            }
            else
            {
                if (m_changeUnit[m_currentTest] % 2 == 0)
                {
                    m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "克";
                    m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "克";
                    m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "千克";
                    m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "千克";
                    m_show.GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "千克 = " + m_rightNum[m_currentTest] * 1000 + "克";
                }
                else
                {
                    m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "g";
                    m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "g";
                    m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "kg";
                    m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "kg";
                    m_show.GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "kg = " + m_rightNum[m_currentTest] * 1000 + "g";
                }
                 m_show.transform.position = m_expression.transform.Find("Num1").position + new Vector3(0.5f, -1f, 0f);
            }
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 && m_random[m_currentTest] % 3 == 2)
        {
            // The 公斤/斤 pair has no symbol form, so m_changeUnit is not read here and the factor is
            // 2.
            if (m_swapNum[m_currentTest] % 2 == 0)
            {
                m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "公斤";
                m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "公斤";
                m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "斤";
                m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "斤";
                m_show.GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "公斤 = " + m_leftNum[m_currentTest] * 2 + "斤";
                m_show.transform.position = m_expression.transform.Find("Num0").position - new Vector3(0.5f, 1f, 0f);                
            }
            else
            {
                m_expression.transform.Find("Num0").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "斤";
                m_expression.transform.Find("Num0/Num").GetComponent<TextMesh>().text = m_leftNum[m_currentTest].ToString() + "斤";
                m_expression.transform.Find("Num1").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "公斤";
                m_expression.transform.Find("Num1/Num").GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "公斤";
                m_show.GetComponent<TextMesh>().text = m_rightNum[m_currentTest].ToString() + "公斤 = " + m_rightNum[m_currentTest] * 2 + "斤";
                m_show.transform.position = m_expression.transform.Find("Num1").position + new Vector3(0.5f, -1f, 0f);
            }
        }
        m_choice = Instantiate(m_choicePrefab);
        m_choice.name = "Choice";
        // Appends to m_choiceList, so the list must be empty beforehand; NewTest clears it.
        for (int i = 0; i < m_choice.transform.childCount; i++)
        {
            m_choiceList.Add(m_choice.transform.GetChild(i).gameObject);
        }
        m_compare = Instantiate(m_comparePrefab);
        m_compare.name = "Compare";
        // The comparer and its tilting "0" child start fully transparent; MoveNum fades the
        // comparer in once the choice has arrived.
        m_compare.GetComponent<SpriteRenderer>().material.color = new Vector4(1, 1, 1, 0);
        m_compare.transform.Find("0").GetComponent<SpriteRenderer>().material.color = new Vector4(1, 1, 1, 0);
	}
	
	/// <summary>
	/// Input gate and choice handling. Nothing passes during the answer animation, and the return,
	/// info and gold buttons are also blocked while m_controlRedo is set. On desktop a choice
	/// commits on "down". On tablets, "down" only highlights and remembers it, and a later "up"
	/// commits while m_iosObj is still set.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
        if (m_duringAnimation)
            return;
        if (m_controlRedo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
                return;
        }
        // The base handler runs before p_blocked is checked, so the buttons it handles work even
        // when the section then stops here.
        base.MouseActions(sender, eventString);
		if (p_blocked)
			return;
        if (sender == p_redo && eventString == "down" && !m_controlRedo)
        {
            RedoCurrentTest();
        }
        for (int i = 0; i < m_choiceList.Count; i++)
        {
            if (sender == m_choiceList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                // Hover growth to 105% is for desktop only, since tablets have no hover.
                m_choiceList[i].transform.Find("Enter").localScale = new Vector3(1.05f, 1.05f, 1f);
            }
            if (sender == m_choiceList[i] && eventString == "exit")
            {
                m_choiceList[i].transform.Find("Enter").localScale = new Vector3(1f, 1f, 1f);
                // Leaving the pressed choice on a tablet cancels the press, so releasing elsewhere
                // does not commit it.
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
			if (ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down")
			{
				m_choiceList[i].transform.Find("Enter").localScale = new Vector3(1.05f, 1.05f, 1f);
				m_iosObj = sender;
			}
			// m_iosObj is tested through Unity's object-to-bool conversion, which is false for
			// null.
			if (!ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down" || ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "up" && m_iosObj)				
            {
                // Raising the flag first makes every later event return early until NewTest clears
                // it.
                m_duringAnimation = true;
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                m_choiceList[i].transform.Find("Down").gameObject.SetActive(true);
                // Hides every other choice so only the picked sign remains to travel to the
                // expression.
                for (int j = 0; j < m_choiceList.Count; j++)
                {
                    if (j != i)
                    {
                        m_choiceList[j].gameObject.SetActive(false);
                    }
                }
                StartCoroutine(MoveNum(i));
            }
        }
	}

	/// <summary>
	/// Rebuilds the same round, since m_currentTest and the stored numbers are unchanged, and
	/// clears the correct flag so a stale success is not carried over.
	/// </summary>
	private void RedoCurrentTest()
	{
        m_currentTestIsCorrect = false;
        NewTest();
	}

	protected override void NewTest()
	{
        Destroy(m_choice);
        Destroy(m_compare);
        Destroy(m_expression);
        Destroy(m_show);
        // Must run before BuildSectionUI, which appends the new choice children; otherwise old,
        // destroyed entries would stay in the list.
        m_choiceList.Clear();
		BuildSectionUI();
        m_duringAnimation = false;
        m_controlRedo = false;
	}

	private void UpdatePlayerOnFailure()
	{
        base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// On success, the round index advances before the progress fraction is computed: after the
	/// third correct round of 7 it is 3 / 7 ≈ 0.43. On failure the index stays, so the next build
	/// repeats the same round.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float _percentCompleted = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(_percentCompleted);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

    /// <summary>
    /// Waits one second and then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
    /// <summary>
    /// Runs the answer sequence for choice index m_temp. Each wait is a hair longer than the tween
    /// before it (0.81 s after a 0.8 s move), so each step starts from the finished position. It
    /// moves the pick to the sign slot, shows the hint and comparer, carries both quantities onto
    /// the comparer, tilts it to reveal the correct sign, then judges the pick by name.
    /// </summary>
    IEnumerator MoveNum(int m_temp)
    {
        yield return new WaitForSeconds(0.5f);
        // Clears the pressed look before the choice flies to the expression's Sign slot and its
        // Num grows to 1.5×.
        m_choiceList[m_temp].transform.Find("Down").gameObject.SetActive(false);
        iTween.MoveTo(m_choiceList[m_temp], iTween.Hash("position", m_expression.transform.Find("Sign").position, "time", 0.8f, "EaseType", "linear"));
        iTween.ScaleTo(m_choiceList[m_temp].transform.Find("Num").gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.81f);
        m_show.SetActive(true);
        iTween.ColorTo(m_compare, iTween.Hash("a", 1, "time", 0.5f));
        yield return new WaitForSeconds(0.51f);
        int m_length = 0;
        int m_length0 = 0;
        // Each carried text goes to the comparer's Left or Right anchor and is shifted inward by
        // its character count. For example, "3吨" has 2 characters and moves 1.0 right of Left, and
        // "2999kg" moves 6 × 0.4 = 2.4 left of Right. The 0.4 factor is used only for the
        // smaller-unit side when symbol labels are shown.
        if (m_swapNum[m_currentTest] % 2 == 0)
        {
            // Lengths are read from the outer labels, which hold the same text as the nested
            // children being moved.
            m_length0 = m_expression.transform.Find("Num0").GetComponent<TextMesh>().text.Length;
            m_length = m_expression.transform.Find("Num1").GetComponent<TextMesh>().text.Length;
            iTween.MoveTo(m_expression.transform.Find("Num0").GetChild(0).gameObject, iTween.Hash("position", m_compare.transform.Find("Left").position + new Vector3(0.5f * m_length0, 0f, 0f), "time", 0.8f, "EaseType", "linear"));
            if (m_changeUnit[m_currentTest] % 2 == 0)
            {
                iTween.MoveTo(m_expression.transform.Find("Num1").GetChild(0).gameObject, iTween.Hash("position", m_compare.transform.Find("Right").position - new Vector3(m_length * 0.5f, 0f, 0f), "time", 0.8f, "EaseType", "linear"));
            }
            else
            {
                iTween.MoveTo(m_expression.transform.Find("Num1").GetChild(0).gameObject, iTween.Hash("position", m_compare.transform.Find("Right").position - new Vector3(m_length * 0.4f, 0f, 0f), "time", 0.8f, "EaseType", "linear"));
            }
        }
        else
        {
            m_length0 = m_expression.transform.Find("Num1").GetComponent<TextMesh>().text.Length;
            m_length = m_expression.transform.Find("Num0").GetComponent<TextMesh>().text.Length;
            iTween.MoveTo(m_expression.transform.Find("Num1").GetChild(0).gameObject, iTween.Hash("position", m_compare.transform.Find("Right").position - new Vector3(0.5f * m_length0, 0f, 0f), "time", 0.8f, "EaseType", "linear"));
            if (m_changeUnit[m_currentTest] % 2 == 0)
            {
                iTween.MoveTo(m_expression.transform.Find("Num0").GetChild(0).gameObject, iTween.Hash("position", m_compare.transform.Find("Left").position + new Vector3(m_length * 0.5f, 0f, 0f), "time", 0.8f, "EaseType", "linear"));
            }
            else
            {
                iTween.MoveTo(m_expression.transform.Find("Num0").GetChild(0).gameObject, iTween.Hash("position", m_compare.transform.Find("Left").position + new Vector3(m_length * 0.4f, 0f, 0f), "time", 0.8f, "EaseType", "linear"));
            }
        }
        yield return new WaitForSeconds(0.81f);
        // After the first child is reparented, Num1 still has its own child at index 0, so both
        // lines each move one text. Parenting them under "0" makes them tilt along with it.
        m_expression.transform.Find("Num0").GetChild(0).SetParent(m_compare.transform.Find("0"));
        m_expression.transform.Find("Num1").GetChild(0).SetParent(m_compare.transform.Find("0"));
        string m_str = string.Empty;
        if (m_com[m_currentTest] == m_compareSign.More)
        {
            // More tilts "0" to +25 degrees and Less to −25; Equal does not tilt and only pauses
            // 0.3 s before showing the sign.
            iTween.RotateTo(m_compare.transform.Find("0").gameObject, iTween.Hash("z", 25, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.81f);
            m_compare.transform.Find("Sign/More").gameObject.SetActive(true);
            m_str = "More";
        }
        else if (m_com[m_currentTest] == m_compareSign.Less)
        {
            iTween.RotateTo(m_compare.transform.Find("0").gameObject, iTween.Hash("z", -25, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.81f);
            m_compare.transform.Find("Sign/Less").gameObject.SetActive(true);
            m_str = "Less";
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            m_compare.transform.Find("Sign/Equal").gameObject.SetActive(true);
            m_str = "Equal";
        }
        // The revealed sign first stops one unit below the expression's sign slot, so it can rise
        // into place on success or bob down and back on failure.
        iTween.MoveTo(m_compare.transform.Find("Sign/" + m_str).gameObject, iTween.Hash("position", m_expression.transform.Find("Sign").position + new Vector3(0, 0.15f, 0) - new Vector3(0,1f,0), "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.81f);
        // The check compares the picked choice's GameObject name with the revealed sign's name, so
        // the choice children must be named exactly More, Less or Equal.
        if (m_choiceList[m_temp].name == m_str)
        {
            iTween.MoveTo(m_compare.transform.Find("Sign/" + m_str).gameObject, iTween.Hash("position", m_expression.transform.Find("Sign").position + new Vector3(0, 0.15f, 0), "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            iTween.ColorTo(m_compare, iTween.Hash("a", 0, "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            // The flag is set just before Finish, which reads it to choose the success path.
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            iTween.MoveTo(m_compare.transform.Find("Sign/" + m_str).gameObject, iTween.Hash("position", m_expression.transform.Find("Sign").position + new Vector3(0, 0.15f, 0) - new Vector3(0, 0.5f, 0), "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            iTween.MoveTo(m_compare.transform.Find("Sign/" + m_str).gameObject, iTween.Hash("position", m_expression.transform.Find("Sign").position + new Vector3(0, 0.15f, 0) - new Vector3(0, 1f, 0), "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            // On a wrong pick the correct sign stays below the slot, turns red, and p_beaconMiddle
            // moves to the comparer's left x before Finish reports the failure.
            m_compare.transform.Find("Sign/" + m_str).GetComponent<TextMesh>().color = Color.red;
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_compare.transform.Find("Left").position.x, 0, 0);
            Finish();
        }
    }
}
