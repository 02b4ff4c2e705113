/*
 * Runs a multiplication and division fact-family exercise. Each test shows two factors, their
 * product, and the × and ÷ operators as clickable tokens. The player fills an equation frame
 * reading number, operator, number, sign, number. InitGameVariables rolls the numbers for every
 * test up front, and BuildSectionUI lays out the tokens and the frame. MouseActions routes input
 * to MouseDown, which fills the four slots and tweens tokens into them. Once all four slots are
 * filled, ContinueClick lifts the equation and SetRect starts Cheng or Chu to draw proportional
 * bars. MoveRect then judges the equation and parks it on the ground. SetScene rebuilds the board
 * for the next equation, or calls Finish after the fourth; iTween callbacks named by string chain
 * these stages while m_duringAnimation blocks input.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Vectrosity;


/// <summary>
/// Inherits p_assetBundle, p_player, p_redo, p_statusBar, p_blocked, p_beaconMiddle,
/// p_iOSConfirmButton, p_defaultMaterial and the success/failure hooks from SectionManager; the
/// overrides here plug into its lifecycle.
/// </summary>
public class MultiplicationDivisionFactFamilyManager : SectionManager
{
	// ========================================================================
	// GUI
	// ========================================================================
	private GameObject m_parent;
	/// <summary>
	/// Created once in BuildSectionUI and never destroyed here, so it survives every rebuild. Its
	/// children "L", "R" and "1" anchor where finished equations are parked.
	/// </summary>
	private GameObject m_ground;
	/// <summary>
	/// Instance of the equation prefab: child slots "0" to "3" each carry an "enter" marker showing
	/// the next slot to fill, and a "sign" child shows the relation.
	/// </summary>
	private GameObject m_equation;

	/// <summary>
	/// Tokens occupying slots "0" to "3". Slots one, three and four take numbers; slot two takes ×
	/// or ÷. They are only set to null when a token is clicked back out. Once m_parent is
	/// destroyed, Unity's overloaded == makes them test equal to null, which empties the slots for
	/// the next equation.
	/// </summary>
	private GameObject m_clickRect1;
	private GameObject m_clickRect2;
	private GameObject m_clickRect3;
	private GameObject m_clickRect4;
	/// <summary>
	/// Each token's board position, recorded before it tweens into the frame, so clicking it again
	/// sends it back there.
	/// </summary>
	private Vector3    m_clickPos1;
	private Vector3    m_clickPos2;
	private Vector3    m_clickPos3;
	private Vector3    m_clickPos4;

	/// <summary>
	/// Holds at index 0 the bar built for the slot-four value by Cheng or Chu. MoveRect and
	/// SetScene read that entry; it is cleared between equations.
	/// </summary>
	private List<GameObject> m_clickRect = new List<GameObject>();
	/// <summary>
	/// One list per parked equation, filled in order 1 to 4 by MoveRect. Entry 0 is the result bar
	/// and the rest are its pieces, parented under it. The names of entries 0 and 1 are compared to
	/// reject a repeated equation.
	/// </summary>
	private List<GameObject> m_setRect1  = new List<GameObject>();
	private List<GameObject> m_setRect2  = new List<GameObject>();
	private List<GameObject> m_setRect3  = new List<GameObject>();
	private List<GameObject> m_setRect4  = new List<GameObject>();
	/// <summary>
	/// Pieces produced for the current equation: r1 copies of the slot-three bar in Cheng, or the
	/// single remaining piece in Chu.
	/// </summary>
	private List<GameObject> m_moveRect  = new List<GameObject>();

	/// <summary>
	/// Copy of the equation sign that travels alongside the result bar during MoveRect and is
	/// destroyed once the verdict is shown.
	/// </summary>
	GameObject m_moveSign;
	/// <summary>
	/// Text copy that Update draws lines to while Cheng spreads the copies apart; null or destroyed
	/// otherwise.
	/// </summary>
	GameObject m_moveText;

	// IOS
	GameObject m_iosClickObj;
	// ========================================================================
	
	
	// ========================================================================
	// Game Setup Parameters
	// ========================================================================
	int  	m_maxTest = 3; 
	/// <summary>
	/// Index into m_Num, m_multiplier, m_multiplier1 and m_product; it advances only in Finish
	/// after a correct test.
	/// </summary>
	int  	m_currentTest;
	/// <summary>
	/// Cleared when MoveRect judges an equation wrong or a duplicate; Finish uses it to pick
	/// success or failure.
	/// </summary>
	bool 	m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input, including redo. It is set at the start of every
	/// click and cleared only when a tween or coroutine stage ends.
	/// </summary>
	bool	m_duringAnimation;
	int		m_currentLevel;

	/// <summary>
	/// Per test, a slot index 0 to 4 for each of the five tokens: entries 0 to 2 for the two
	/// factors and the product, entries 3 and 4 for × and ÷.
	/// </summary>
	int[][]	m_Num;
	/// <summary>
	/// Factor pairs and products for each test, kept distinct and rolled by InitGameVariables.
	/// </summary>
	int[]	m_multiplier;
	int[]	m_multiplier1;
	int[]	m_product;
	/// <summary>
	/// Height step for the label of a narrow division piece. It starts at 1, rises after each
	/// division, and NewTest resets it.
	/// </summary>
	int		m_JSDivide;
	
	/// <summary>
	/// Gate for Update's per-frame line redraw; only Cheng turns it on.
	/// </summary>
	bool 	m_isDrawLines;
	// ========================================================================

	// ========================================================================
	//  PreFabs
	// ========================================================================
	private GameObject m_diPrefab;
	/// <summary>
	/// Bar prefabs with children "L", "M", "R" and "text". M is scaled along x to set the bar's
	/// length. Cheng and Chu choose the prefab by comparing the two values involved.
	/// </summary>
	private GameObject m_changPrefab;
	private GameObject m_zhongPrefab;
	private GameObject m_duanPrefab;
	/// <summary>
	/// Prefab for number tokens; the rect prefab below is used for the operator tokens.
	/// </summary>
	private GameObject m_quanPrefab;
	private GameObject m_rectPrefab;
	private GameObject m_moveTextPrefab;
	private GameObject m_equationPrefab;

	/// <summary>
	/// Only its sprite is used, copied onto the scene's Background in InitGameVariables.
	/// </summary>
	private GameObject m_BK;
	// ========================================================================
	
	
	// ========================================================================
	// Vectrosity things
	// ========================================================================
	Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	/// <summary>
	/// Most recently created line; each one is also stored in ListLines so DestroyLine can remove
	/// them all together.
	/// </summary>
	VectorLine line;
	List<VectorLine> ListLines = new List<VectorLine>();
	// ========================================================================



	// ========================================================================
	// Unity setup functions
	// ========================================================================
	void Start()
	{
		// Order matters: LoadAssetBundle must fill the prefab fields that InitGameVariables (m_BK)
		// and BuildSectionUI need.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		// m_currentTest is zeroed before the first build because BuildSectionUI indexes the
		// per-test arrays with it.
		BuildSectionUI();
	}
    
    
	void Update () 
	{
		// Redraws lines from the moving text to each copy every frame, but only while Cheng has
		// m_isDrawLines on. The List overload clears the previous frame's lines first.
		if (m_moveRect.Count > 0)
			if (m_isDrawLines == true)
				if(m_moveText != null && p_blocked == false)
					drawBundleLines(m_moveRect, m_moveText);
	}
	// ========================================================================
	
	
	// ========================================================================
	// Loading Bundle and Setup variables
	// ========================================================================
	protected override void LoadAssetBundle()
	{
		// The same font is assigned to the TextMesh of every prefab below. Each prefab's
		// MeshRenderer gets the font's material, which TextMesh needs to render the glyphs.
		Font font = ResourceManager.Instance.defaultChineseFont;
		
		// These edits are made to the loaded prefab objects, so every later Instantiate inherits
		// the font.
		m_diPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Di");
		
		m_changPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_chang");
		m_changPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_changPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

		m_zhongPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_zhong");
		m_zhongPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_zhongPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

		m_duanPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_duan");
		m_duanPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_duanPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
		
		m_quanPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_quan");
		m_quanPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_quanPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");
		m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
		
		m_moveTextPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_moveText");
		m_moveTextPrefab.GetComponent<TextMesh>().font = font;
		m_moveTextPrefab.GetComponent<MeshRenderer>().material = font.material;

		m_equationPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_equation");
		m_equationPrefab.transform.Find("sign").GetComponent<TextMesh>().font = font;
		m_equationPrefab.transform.Find("sign").GetComponent<MeshRenderer>().material = font.material;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BK");
	}
	
	
	/// <summary>
	/// Rolls all tests at once, so the numbers stay the same across redo and across the four
	/// equations of a test.
	/// </summary>
	protected override void InitGameVariables()
	{
		// Level below 2 allows the forced 5 or 10 factors below; higher levels always reroll both
		// factors.
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_Num = new int[m_maxTest][];
		// Builds a slot permutation per test. The first three picks are limited to Temp indices
		// below Count-2, so the last two remaining values are always 3 and 4. The numbers always
		// land in slots 0 to 2 in shuffled order, and the operators land in slots 3 and 4 in
		// random order.
		for (int i = 0; i < m_maxTest; i++) //每题都要不一样
		{
			m_Num[i] = new int[5];

			List<int> Temp = new List<int>();
			for (int j = 0; j < 5; j++)
				Temp.Add(j);

			for (int k = 0; k < 5; k++)
				if (k < 3)
				{
					// Range with ints excludes the top. With Count 5, 4, 3 this gives index ranges
					// 0..2, 0..1 and 0..0.
					int t = UnityEngine.Random.Range(0, Temp.Count - 2);
					m_Num[i][k] = Temp[t];
					Temp.Remove(Temp[t]);
				}
				else
				{
					int l = UnityEngine.Random.Range(0, Temp.Count);
					m_Num[i][k] = Temp[l];
					Temp.Remove(Temp[l]);
				}
		}



		m_multiplier   = new int[m_maxTest];
		m_multiplier1  = new int[m_maxTest];
		m_product      = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) 
		{
			// Initial picks are 2 to 10. The branches below then either force one factor to 10 or
			// 5 or reroll both in 2 to 9.
			m_multiplier[i]  = UnityEngine.Random.Range(2, 11);
			m_multiplier1[i] = UnityEngine.Random.Range(2, 11);
			// A is 0 to 20: 16 to 20 forces a 10, 11 to 15 forces a 5, and anything else rerolls.
			// The forcing only applies at levels 0 and 1.
			int A = UnityEngine.Random.Range(0, 21);
			if (A > 15 && m_currentLevel < 2)
			{
				if (UnityEngine.Random.Range(0, 10) < 5)
					m_multiplier[i] = 10;
				else
					m_multiplier1[i] = 10;
			}
			else if (A > 10 && m_currentLevel < 2)
			{
				if (UnityEngine.Random.Range(0, 10) < 5)
					m_multiplier[i] = 5;
				else
					m_multiplier1[i] = 5;
			}
			else
			{
				m_multiplier[i] = UnityEngine.Random.Range(2, 10);
				m_multiplier1[i] = UnityEngine.Random.Range(2, 10);
			}

			// Example: factors 3 and 4 give product 12.
			m_product[i] = m_multiplier[i] * m_multiplier1[i];
			// Equal factors repeat this index, so the two factors always differ. The product line
			// above is simply recomputed on the retry.
			if (m_multiplier[i] == m_multiplier1[i])
				i--;
		}

		// Division labels start one step up; NewTest restores this value.
		m_JSDivide = 1;
		m_currentTestIsCorrect = true;
		
		// Scene lookup by name; it requires an object called Background with a SpriteRenderer.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	// ========================================================================


	// ========================================================================
	// Build functions
	// ========================================================================
	protected override void BuildSectionUI()
	{
		// Fresh holder for this equation's tokens, sign and bars. Destroying it clears the board
		// while parked equations, which are unparented, survive.
		m_parent = new GameObject("Parend");

		// Unity's bool conversion on m_ground keeps the ground from being duplicated when the UI
		// is rebuilt for later equations.
		if (!m_ground) 
		{
			m_ground = Instantiate(m_diPrefab);
			m_ground.transform.position = new Vector3(0, -6, 0);
		}

		m_isDrawLines = false;
		m_duringAnimation = false;
		// Tokens 0 to 2 are number circles showing the two factors and the product; tokens 3 and 4
		// are the × and ÷ rects. Each is named by its displayed text, and Cheng, Chu and MoveRect
		// parse those names back into numbers.
		for (int i = 0; i < 5; i++)
		{
			GameObject T;
			if (i < 3) 
			{
				T = Instantiate(m_quanPrefab);
				if (i == 0)
				{
					T.transform.Find("text").GetComponent<TextMesh>().text = m_multiplier[m_currentTest].ToString();
					T.name = m_multiplier[m_currentTest].ToString();
				}
				else if (i == 1)
				{
					T.transform.Find("text").GetComponent<TextMesh>().text = m_multiplier1[m_currentTest].ToString();
					T.name = m_multiplier1[m_currentTest].ToString();
				}
				else
				{
					T.transform.Find("text").GetComponent<TextMesh>().text = m_product[m_currentTest].ToString();
					T.name = m_product[m_currentTest].ToString();
				}

				T.AddComponent<OnMouseAction>();
				T.transform.SetParent(m_parent.transform);
				// Slot s maps to x = -4 + 2s: slots 0 to 4 give x -4, -2, 0, 2, 4 on row y=4.
				T.transform.position = new Vector3(-4 + m_Num[m_currentTest][i] * 2, 4, 0);
			}
			else
			{
				T = Instantiate(m_rectPrefab);
				if (i == 3) 
				{
					T.transform.Find("text").GetComponent<TextMesh>().text = "×";
					T.name = "×";
				}
				else 
				{
					T.transform.Find("text").GetComponent<TextMesh>().text = "÷";
					T.name = "÷";
				}

				T.AddComponent<OnMouseAction>();
				T.transform.SetParent(m_parent.transform);
				T.transform.position = new Vector3(-4 + m_Num[m_currentTest][i] * 2, 4, 0);
			}
		}
		// Stretches the ground by moving its right cap. The result is L's x, plus two M widths of
		// the chang prefab, plus m/p and m1/p of one M width, plus R's own width. For 3, 4 and 12
		// that adds 0.25 and 0.333 of an M width.
		float length = m_ground.transform.Find("L").position.x + m_changPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x * 2;
		length += m_multiplier[m_currentTest] * (1.0f / m_product[m_currentTest]) * m_changPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		length += m_multiplier1[m_currentTest] * (1.0f / m_product[m_currentTest]) * m_changPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		length += m_ground.transform.Find("R").GetComponent<Renderer>().bounds.size.x;
		m_ground.transform.Find("R").position = new Vector3(length, m_ground.transform.Find("R").position.y, 0);



		m_equation = Instantiate(m_equationPrefab);
		m_equation.transform.position = new Vector3 (0, 1, 0);
		// Slot "0" is marked as the first slot to fill.
		m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);

		// Every new equation starts out assumed correct; MoveRect may clear the flag.
		m_currentTestIsCorrect = true;
		p_player.transform.localScale= new Vector3(0.6f, 0.6f, 0);
		// Stands the player on ground L: L's top edge plus half the player's height, lowered by
		// 0.05.
		p_player.transform.position = new Vector3(-7, m_ground.transform.Find("L").position.y + m_ground.transform.Find("L").GetComponent<Renderer>().bounds.size.y / 2 + p_player.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	// ========================================================================

	// ========================================================================
	// General Mouse Actions
	// ========================================================================
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Returns before the base handler and before the redo check, so redo is also ignored while
		// anything is animating.
		if (m_duringAnimation == true) return;
		
		base.MouseActions(sender, eventString);
		if(p_blocked) return;

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Status bar buttons are left to the base handler.
		if (sender.transform.parent == p_statusBar.transform) return;
		
		// Mouse Event on IOS Devices
		if(ResourceManager.Instance.isTablet)
		{
			// The confirm button is skipped so it never becomes the remembered token.
			if(sender != p_iOSConfirmButton)
			{
				if (eventString == "down") 
				{
					// Only one token stays enlarged: the earlier one is shrunk before the new one
					// grows.
					if (m_iosClickObj)
						MouseExit(m_iosClickObj);
					MouseEnter(sender);
					m_iosClickObj = sender;
				} 
				if (eventString == "exit")
				{
					if (m_iosClickObj)
						if (sender == m_iosClickObj) 
						{
							MouseExit(sender);
							m_iosClickObj = null;
						}
				} 
				if (eventString == "up") 
				{
					if (m_iosClickObj)
					{
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
			}
		} 
		else 
		{
			// On desktop, hover enter and exit scale the token, and a press activates it at once.
			if (eventString == "enter") 
			{
				MouseEnter(sender);
			} 
			else if (eventString == "exit") 
			{
				MouseExit(sender);
			}
			else if (eventString == "down") 
			{
				MouseDown(sender);
			}
		}
	}
	// ========================================================================
	
	
	// ========================================================================
	// Mouse Actions
	// ========================================================================
	private void MouseDown(GameObject sender)
	{
		// Locks input until ContinueClick or the rejection branches below release it.
		m_duringAnimation = true;
		sender.transform.localScale = new Vector3(1, 1, 1);

		// Hides every slot marker; the branches below re-show exactly one.
		foreach (Transform T in m_equation.transform)
		{
			if (T.name != "sign")
			{
				T.transform.Find("enter").gameObject.SetActive(false);
			}
		}

		// A token not yet in the frame goes to the first empty slot in order 1 to 4. Clicking a
		// token already in the frame sends it back.
		if (sender != m_clickRect1 && sender != m_clickRect2 && sender != m_clickRect3 && sender != m_clickRect4)
		{
			if (m_clickRect1 == null)
			{
				// Slot "0" only takes a number. An operator is rejected by re-marking the slot and
				// unlocking, without moving anything.
				if (sender.name != "×" && sender.name != "÷")
				{
					m_clickRect1 = sender;
					m_clickPos1  = sender.transform.position;

					// Marks the next still-empty slot. Slots can be emptied out of order, so every
					// other slot is checked.
					if (m_clickRect2 == null)
						m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
					else if (m_clickRect3 == null)
						m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);
					else if (m_clickRect4 == null)
						m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);

					// On arrival ContinueClick either unlocks input or, once all four slots are
					// filled, builds the bars.
					iTween.MoveTo(sender, iTween.Hash("x", m_equation.transform.Find("0").position.x, "y", m_equation.transform.Find("0").position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
				}
				else 
				{
					m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
					m_duringAnimation = false;
				}
			}
			else if (m_clickRect2 == null)
			{
				// Slot "1" is the only slot that takes an operator.
				if (sender.name == "×" || sender.name == "÷")
				{
					m_clickRect2 = sender;
					m_clickPos2  = sender.transform.position;

					if (m_clickRect1 == null)
						m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
					else if (m_clickRect3 == null)
						m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);
					else if (m_clickRect4 == null)
						m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);

					iTween.MoveTo(sender, iTween.Hash("x", m_equation.transform.Find("1").position.x, "y", m_equation.transform.Find("1").position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
				}
				else 
				{
					m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
					m_duringAnimation = false;
				}
			}
			else if (m_clickRect3 == null)
			{
				if (sender.name != "×" && sender.name != "÷")
				{
					m_clickRect3 = sender;
					m_clickPos3  = sender.transform.position;

					if (m_clickRect1 == null)
						m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
					else if (m_clickRect2 == null)
						m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
					else if (m_clickRect4 == null)
						m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);

					iTween.MoveTo(sender, iTween.Hash("x", m_equation.transform.Find("2").position.x, "y", m_equation.transform.Find("2").position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
				}
				else 
				{
					m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);
					m_duringAnimation = false;
				}
			}
			else if (m_clickRect4 == null)
			{
				if (sender.name != "×" && sender.name != "÷")
				{
					m_clickRect4 = sender;
					m_clickPos4  = sender.transform.position;

					if (m_clickRect1 == null)
						m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
					else if (m_clickRect2 == null)
						m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
					else if (m_clickRect3 == null)
						m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);

					iTween.MoveTo(sender, iTween.Hash("x", m_equation.transform.Find("3").position.x, "y", m_equation.transform.Find("3").position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
				}
				else 
				{
					m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);
					m_duringAnimation = false;
				}
			}
		}
		else 
		{
			// Clearing the slot before the tween means ContinueClick sees an incomplete equation
			// and unlocks.
			if (sender == m_clickRect1)
			{
				m_clickRect1 = null;
				iTween.MoveTo(sender, iTween.Hash("x", m_clickPos1.x, "y", m_clickPos1.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
			}
			else if (sender == m_clickRect2)
			{
				m_clickRect2 = null;
				iTween.MoveTo(sender, iTween.Hash("x", m_clickPos2.x, "y", m_clickPos2.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
			}
			else if (sender == m_clickRect3)
			{
				m_clickRect3 = null;
				iTween.MoveTo(sender, iTween.Hash("x", m_clickPos3.x, "y", m_clickPos3.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
			}
			else if (sender == m_clickRect4)
			{
				m_clickRect4 = null;
				iTween.MoveTo(sender, iTween.Hash("x", m_clickPos4.x, "y", m_clickPos4.y, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
			}

			// The marker moves to the first empty slot, which the next valid click will fill.
			if (m_clickRect1 == null)
			{
				m_equation.transform.Find("0").Find("enter").gameObject.SetActive(true);
			}
			else if (m_clickRect2 == null)
			{
				m_equation.transform.Find("1").Find("enter").gameObject.SetActive(true);
			}
			else if (m_clickRect3 == null)
			{
				m_equation.transform.Find("2").Find("enter").gameObject.SetActive(true);
			}
			else if (m_clickRect4 == null)
			{
				m_equation.transform.Find("3").Find("enter").gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Hover feedback: grow to 1.1; MouseExit and MouseDown restore 1.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		sender.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
	}
	
	private void MouseExit(GameObject sender)
	{
		sender.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	// ========================================================================



	// ========================================================================
	// New Test and Redo
	// ========================================================================
	protected override void NewTest()
	{
		// Full reset of the current test: board, frame and all parked equations. The per-test
		// numbers are left as they are.
		Destroy(m_parent);
		
		m_clickRect.Clear();
		m_moveRect.Clear();
		if (m_equation)
		{
			Destroy(m_equation);
		}
			
		// Destroying entry 0 also removes its pieces, which MoveRect parented under it.
		if (m_setRect1.Count > 0)
			Destroy(m_setRect1[0]);
		m_setRect1.Clear();

		if (m_setRect2.Count > 0)
			Destroy(m_setRect2[0]);
		m_setRect2.Clear();

		if (m_setRect3.Count > 0)
			Destroy(m_setRect3[0]);
		m_setRect3.Clear();
		
		if (m_setRect4.Count > 0)
			Destroy(m_setRect4[0]);
		m_setRect4.Clear();
		
		m_JSDivide = 1;

		m_duringAnimation = false;
		// Rebuilds with the same m_currentTest, so the same numbers return.
		BuildSectionUI();
	}
	
	private void RedoCurrentTest()
	{
		// Resets the tablet confirm button before the rebuild.
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Passes straight through to the base implementation.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Reached from MoveRect when an equation is wrong or repeated, or from SetScene after the
	/// fourth correct equation.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the fraction of tests done: after the first of 3 it is 1/3 ≈ 0.333.
			float statusBarProg = 1.0f * m_currentTest / m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(statusBarProg);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	// ========================================================================



	// ========================================================================
	// Setup Funtions
	// ========================================================================
	private void ContinueClick()
	{
		// Called after every token tween; any empty slot just releases the input lock.
		if (m_clickRect1 == null || m_clickRect2 == null || m_clickRect3 == null || m_clickRect4 == null)
		{
			m_duringAnimation = false;
		}
		else 
		{
			// With four tokens placed, the unused token is destroyed. The placed ones keep only
			// their text visible, since their sprites are turned off. Destroy is deferred, so
			// removing children inside this foreach is allowed.
			foreach (Transform T in m_parent.transform)
			{
				if (T.gameObject != m_clickRect1 && T.gameObject != m_clickRect2 && T.gameObject != m_clickRect3 && T.gameObject != m_clickRect4)
					Destroy(T.gameObject);
				else 
					T.GetComponent<SpriteRenderer>().enabled = false;
			}

			// The frame's sign is moved under m_parent before the frame is destroyed, so it
			// survives and later moves with the equation.
			m_equation.transform.Find("sign").Find("sign").gameObject.SetActive(true);
			m_equation.transform.Find("sign").GetComponent<MeshRenderer>().enabled = false;
			m_equation.transform.Find("sign").SetParent(m_parent.transform);
			Destroy(m_equation);

			// Raises the whole equation to y=2 to make room for bars below it, then SetRect runs.
			iTween.MoveTo(m_parent, iTween.Hash("y", 2, "easeType", "linear", "time", 0.5f, "oncomplete", "SetRect", "onCompleteTarget", gameObject));
		}
	}

	private void SetRect()
	{
		// Cheng runs only when slot two holds ×; anything else goes to Chu.
		if (m_clickRect2.name == "×")
		{
			StartCoroutine(Cheng());
		}
		else
		{
			StartCoroutine(Chu());
		}
	}

	IEnumerator Chu()
	{
		// Max is the largest of the three numbers, and each bar's M scale is value/Max. Example:
		// 12 ÷ 3 = 4 gives 12/12 = 1 for the slot-one bar and 4/12 ≈ 0.333 for the slot-four bar.
		float Max = float.Parse(m_clickRect1.name);

		if (Max < float.Parse(m_clickRect3.name))
			Max = float.Parse(m_clickRect3.name);
		if (Max < float.Parse(m_clickRect4.name))
			Max = float.Parse(m_clickRect4.name);

		// The slot-four bar's prefab depends on whether slot three's value is below slot four's.
		if (int.Parse(m_clickRect3.name) < int.Parse(m_clickRect4.name))
			m_clickRect.Add(Instantiate(m_zhongPrefab));
		else
			m_clickRect.Add(Instantiate(m_duanPrefab));
		
		m_clickRect[0].transform.SetParent(m_parent.transform);
		m_clickRect[0].transform.Find("M").localScale = new Vector3(float.Parse(m_clickRect4.name) * (1.0f / Max), 1, 1);
		// Centres the bar under its token and 1.5 below. The bar's x is its left edge, which is
		// why half the M width is subtracted.
		m_clickRect[0].transform.position = new Vector3(m_clickRect4.transform.position.x - m_clickRect[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, m_clickRect4.transform.position.y - 1.5f, 0);
		m_clickRect[0].transform.Find("L").transform.position = SetRectLine(m_clickRect[0], "L");
		m_clickRect[0].transform.Find("R").transform.position = SetRectLine(m_clickRect[0], "R");
		m_clickRect[0].transform.Find("text").transform.position = SetRectLine(m_clickRect[0], "text");
		m_clickRect[0].transform.Find("text").GetComponent<TextMesh>().text = m_clickRect4.name;
		m_clickRect[0].name = m_clickRect4.name;
		
		GameObject Temp = Instantiate(m_changPrefab);
		Temp.transform.SetParent(m_parent.transform);
		Temp.transform.Find("M").localScale = new Vector3(float.Parse(m_clickRect1.name) * (1.0f / Max), 1, 1);
		Temp.transform.position = new Vector3(m_clickRect1.transform.position.x - Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, m_clickRect1.transform.position.y - 1.5f, 0);
		Temp.transform.Find("L").transform.position = SetRectLine(Temp, "L");
		Temp.transform.Find("R").transform.position = SetRectLine(Temp, "R");
		Temp.transform.Find("text").transform.position = SetRectLine(Temp, "text");
		Temp.transform.Find("text").GetComponent<TextMesh>().text = m_clickRect1.name;
		Temp.name = m_clickRect1.name;

		// Draws one line per unit from each token to its bar, for example 12 lines to the slot-one
		// bar.
		drawBundleLines(m_clickRect4, m_clickRect[0]);
		drawBundleLines(m_clickRect1, Temp);

		yield return new WaitForSeconds(1.0f);
		DestroyLine();

		m_clickRect4.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_clickRect1.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

		// Blue copies of the operator and the slot-three number are made for the animation, and
		// the originals turn gray.
		GameObject MoveText = Instantiate(m_clickRect2.transform.Find("text").gameObject);
		MoveText.transform.position = m_clickRect2.transform.position;
		MoveText.GetComponent<TextMesh>().color = Color.blue;
		m_clickRect2.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

		GameObject T = Instantiate(m_clickRect3.transform.Find("text").gameObject);
		T.transform.position = m_clickRect3.transform.position;
		T.GetComponent<TextMesh>().color = Color.blue;
		m_clickRect3.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

		yield return new WaitForSeconds(0.5f);

		// The two copies meet above the slot-one bar's centre, 0.5 either side, at y=0.
		iTween.MoveTo(MoveText, iTween.Hash("x", Temp.transform.position.x - 0.5f + Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", 0, "easeType", "linear", "time", 1.0f));
		iTween.MoveTo(T, iTween.Hash("x", Temp.transform.position.x + 0.5f + Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", 0, "easeType", "linear", "time", 1.0f));

		yield return new WaitForSeconds(1.05f);

		T.transform.SetParent(MoveText.transform);

		List<GameObject> TempList = new List<GameObject>();
		// Cuts the slot-one bar into r3 pieces. The bounds terms cancel, so each piece's M scale
		// is the original divided by r3: 1 ÷ 3 ≈ 0.333. Pieces sit end to end from the bar's left
		// edge.
		for (int i = 0; i < int.Parse(m_clickRect3.name); i++)
		{
			TempList.Add(Instantiate(Temp));
			TempList[i].transform.Find("M").localScale = new Vector3(TempList[i].transform.Find("M").localScale.x * (TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / float.Parse(m_clickRect3.name) / TempList[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x), 1, 1);
			TempList[i].transform.Find("L").transform.position = SetRectLine(TempList[i], "L");
			TempList[i].transform.Find("R").transform.position = SetRectLine(TempList[i], "R");
			Destroy(TempList[i].transform.Find("text").gameObject);
			TempList[i].transform.position = new Vector3(Temp.transform.position.x + i * TempList[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x, Temp.transform.position.y, 0);
		}

		// The label is moved to the first piece before the bar is destroyed, so that label
		// survives.
		Temp.transform.Find("text").SetParent(TempList[0].transform);
		
		Destroy(Temp);

		drawBundleLines(TempList, MoveText);


		yield return new WaitForSeconds(0.75f);

		// The first piece is relabelled with the expression, for example "12÷3". MoveRect and the
		// duplicate check later rely on that name.
		TempList[0].transform.Find("text").GetComponent<TextMesh>().text = m_clickRect1.name + m_clickRect2.name + m_clickRect3.name;
		TempList[0].name = m_clickRect1.name+ m_clickRect2.name + m_clickRect3.name;

		// Centres the label on the piece. Pieces narrower than scale 0.4 have their label lifted
		// by m_JSDivide × 0.75, so successive narrow labels do not overlap.
		TempList[0].transform.Find("text").localPosition = new Vector3(TempList[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, TempList[0].transform.Find("M").localScale.x >= 0.4f ? 0 : m_JSDivide * 0.75f, 0);
		DestroyLine();
		Destroy(MoveText);

		int count = TempList.Count;
		// Keeps only the first piece. Each removal shifts the list, so i and count step back
		// together; from [p0,p1,p2] the loop destroys p1 and then p2.
		for (int i = 1; i < count; i++)
		{
			Destroy(TempList[i]);
			TempList.Remove(TempList[i]);
			i--;
			count--;
		}
		
		m_JSDivide ++;
		m_moveRect = TempList;
		
		StartCoroutine(MoveRect());
	}

	IEnumerator Cheng()
	{
		// Same scale rule as Chu. For 3 × 4 = 12, Max is 12: the slot-four bar has scale 1 and the
		// slot-three bar has scale 4/12.
		float Max = float.Parse(m_clickRect1.name);
		if (Max < float.Parse(m_clickRect3.name))
			Max = float.Parse(m_clickRect3.name);
		if (Max < float.Parse(m_clickRect4.name))
			Max = float.Parse(m_clickRect4.name);
		
		m_clickRect.Add(Instantiate(m_changPrefab));

		m_clickRect[0].transform.SetParent(m_parent.transform);
		m_clickRect[0].transform.Find("M").localScale = new Vector3(float.Parse(m_clickRect4.name) * (1.0f / Max), 1, 1);
		// The slot-four bar sits under its token, shifted right by 0.5.
		m_clickRect[0].transform.position = new Vector3(m_clickRect4.transform.position.x - m_clickRect[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2 + 0.5f, m_clickRect4.transform.position.y - 1.5f, 0);
		m_clickRect[0].transform.Find("L").transform.position = SetRectLine(m_clickRect[0], "L");
		m_clickRect[0].transform.Find("R").transform.position = SetRectLine(m_clickRect[0], "R");
		m_clickRect[0].transform.Find("text").transform.position = SetRectLine(m_clickRect[0], "text");
		m_clickRect[0].transform.Find("text").GetComponent<TextMesh>().text = m_clickRect4.name;
		m_clickRect[0].name = m_clickRect4.name;
		
		GameObject Temp;
		// The slot-three bar's prefab depends on whether slot one's value is below slot three's.
		// The bar is placed so its right end falls 0.5 short of the slot-four bar's left edge.
		if (int.Parse(m_clickRect1.name) < int.Parse(m_clickRect3.name))
			Temp = Instantiate(m_zhongPrefab);
		else
			Temp = Instantiate(m_duanPrefab);
		
		Temp.transform.SetParent(m_parent.transform);
		Temp.transform.Find("M").localScale = new Vector3(float.Parse(m_clickRect3.name) * (1.0f / Max), 1, 1);
		Temp.transform.position = new Vector3(m_clickRect[0].transform.position.x - Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x - 0.5f, m_clickRect3.transform.position.y - 1.5f, 0);
		Temp.transform.Find("L").transform.position = SetRectLine(Temp, "L");
		Temp.transform.Find("R").transform.position = SetRectLine(Temp, "R");
		Temp.transform.Find("text").transform.position = SetRectLine(Temp, "text");
		Temp.transform.Find("text").GetComponent<TextMesh>().text = m_clickRect3.name;
		Temp.name = m_clickRect3.name;

		drawBundleLines(m_clickRect4, m_clickRect[0]);
		drawBundleLines(m_clickRect3, Temp);

		yield return new WaitForSeconds(1.0f);
		DestroyLine();

		m_clickRect4.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_clickRect3.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

		// Here the slot-one number and the operator are the blue copies that travel above the
		// slot-three bar.
		GameObject MoveText = Instantiate(m_clickRect1.transform.Find("text").gameObject);
		MoveText.transform.position = m_clickRect1.transform.position;
		MoveText.GetComponent<TextMesh>().color = Color.blue;
		m_clickRect1.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		
		GameObject T = Instantiate(m_clickRect2.transform.Find("text").gameObject);
		T.transform.position = m_clickRect2.transform.position;
		T.GetComponent<TextMesh>().color = Color.blue;
		m_clickRect2.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(MoveText, iTween.Hash("x", Temp.transform.position.x - 0.5f + Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", 0, "easeType", "linear", "time", 1.0f));
		iTween.MoveTo(T, iTween.Hash("x", Temp.transform.position.x + 0.5f + Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, "y", 0, "easeType", "linear", "time", 1.0f));
		
		yield return new WaitForSeconds(1.05f);
		
		T.transform.SetParent(MoveText.transform);
		
		List<GameObject> TempList = new List<GameObject>();
		TempList.Add(Temp);
		// Makes r1 bars in total: the original plus r1-1 copies stacked on it, all under m_parent.
		for (int i = 0; i < int.Parse(m_clickRect1.name) - 1; i++)
		{
			TempList.Add(Instantiate(Temp));
			TempList[TempList.Count - 1].transform.position = Temp.transform.position;
			TempList[TempList.Count - 1].name = Temp.name;
			TempList[TempList.Count - 1].transform.SetParent(Temp.transform.parent);
		}
		
		// Hands the copies and the text to Update, which keeps lines drawn to them while they
		// spread.
		m_moveRect = TempList;
		m_moveText = MoveText;
		m_isDrawLines = true;
		float tempX = Temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		// Copy i slides left by i bar widths, laying r1 bars end to end leftward. Three bars of
		// 4/12 cover 12/12, the slot-four bar's length.
		for (int i = 0; i < TempList.Count; i++)
			iTween.MoveTo(TempList[i], iTween.Hash("x", Temp.transform.position.x - i * tempX, "easeType", "linear", "time", 1.0f));
		
		// Waits past the 1.0s spread before Update's redraw is turned off.
		yield return new WaitForSeconds(1.5f);

		m_isDrawLines = false;
		Destroy(m_moveText);
		DestroyLine();

		StartCoroutine(MoveRect());
	}

	IEnumerator MoveRect()
	{
		// The travelling sign is a copy of the equation's sign with its "BSign" child shown
		// instead of "sign".
		m_moveSign = Instantiate(m_parent.transform.Find("sign").gameObject);
		m_moveSign.transform.position = m_parent.transform.Find("sign").position;
		m_moveSign.transform.Find("sign").gameObject.SetActive(false);
		m_moveSign.transform.Find("BSign").gameObject.SetActive(true);

		// First it moves to just left of the slot-four bar.
		iTween.MoveTo(m_moveSign, iTween.Hash("x", m_clickRect[0].transform.position.x - 0.25f, "y", m_clickRect[0].transform.position.y, "easeType", "linear", "time", 0.5f));

		yield return new WaitForSeconds(0.55f);

		// Raises the slot-four bar above the other bars while it moves. The text's SetSortingOrder
		// component is replaced rather than edited; SetScene later lowers these orders again.
		m_clickRect[0].transform.Find("L").GetComponent<SpriteRenderer>().sortingOrder = 6;
		m_clickRect[0].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = 6;
		m_clickRect[0].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = 5;
		
		Destroy(m_clickRect[0].transform.Find("text").GetComponent<SetSortingOrder>());
		m_clickRect[0].transform.Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;

		// Moves the slot-four bar, with the sign 0.5 to its left, to one bar height below the last
		// piece. In Cheng that piece is the leftmost copy, so both lengths start at the same x for
		// comparison.
		iTween.MoveTo(m_moveSign, iTween.Hash("x", m_moveRect[m_moveRect.Count - 1].transform.position.x - 0.5f, "y", m_moveRect[m_moveRect.Count - 1].transform.position.y - m_moveRect[m_moveRect.Count - 1].transform.Find("M").GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 1.0f));
		iTween.MoveTo(m_clickRect[0], iTween.Hash("x", m_moveRect[m_moveRect.Count - 1].transform.position.x, "y", m_moveRect[m_moveRect.Count - 1].transform.position.y - m_moveRect[m_moveRect.Count - 1].transform.Find("M").GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 1.0f));
		
		yield return new WaitForSeconds(1.05f);
		
		m_moveSign.transform.Find("sign").gameObject.SetActive(false);
		m_moveSign.transform.Find("BSign").gameObject.SetActive(false);
		m_moveSign.GetComponent<TextMesh>().color = Color.blue;
		m_parent.transform.Find("sign").Find("sign").gameObject.SetActive(false);

		// Multiplication is checked as r1 × r3 == r4, division as r1 / r3 == r4 with integer
		// division. Example: 12 ÷ 3 = 4 is correct, while 4 ÷ 12 gives 0.
		if(m_clickRect2.name == "×")
			if (int.Parse(m_clickRect1.name) * int.Parse(m_clickRect3.name) == int.Parse(m_clickRect4.name))
			{ 
				m_currentTestIsCorrect = true;
				// A correct equation shows a gray "=", a wrong one a red "≠". The same symbol
				// appears on the travelling sign.
				m_parent.transform.Find("sign").GetComponent<TextMesh>().text = "=";
				m_parent.transform.Find("sign").GetComponent<MeshRenderer>().enabled = true;
				m_parent.transform.Find("sign").GetComponent<TextMesh>().color = Color.gray;
				
				m_moveSign.GetComponent<TextMesh>().text = "=";
				m_moveSign.GetComponent<MeshRenderer>().enabled = true;
			}
			else
			{ 
				m_currentTestIsCorrect = false;
				m_parent.transform.Find("sign").GetComponent<TextMesh>().text = "≠";
				m_parent.transform.Find("sign").GetComponent<MeshRenderer>().enabled = true;
				m_parent.transform.Find("sign").GetComponent<TextMesh>().color = Color.red;
				
				m_moveSign.GetComponent<TextMesh>().text = "≠";
				m_moveSign.GetComponent<MeshRenderer>().enabled = true;
			}
		else 
			if (int.Parse(m_clickRect1.name) / int.Parse(m_clickRect3.name) == int.Parse(m_clickRect4.name))
		{ 
			m_currentTestIsCorrect = true;
			m_parent.transform.Find("sign").GetComponent<TextMesh>().text = "=";
			m_parent.transform.Find("sign").GetComponent<MeshRenderer>().enabled = true;
			m_parent.transform.Find("sign").GetComponent<TextMesh>().color = Color.gray;

			m_moveSign.GetComponent<TextMesh>().text = "=";
			m_moveSign.GetComponent<MeshRenderer>().enabled = true;
		}
		else
		{ 
			m_currentTestIsCorrect = false;
			m_parent.transform.Find("sign").GetComponent<TextMesh>().text = "≠";
			m_parent.transform.Find("sign").GetComponent<MeshRenderer>().enabled = true;
			m_parent.transform.Find("sign").GetComponent<TextMesh>().color = Color.red;

			m_moveSign.GetComponent<TextMesh>().text = "≠";
			m_moveSign.GetComponent<MeshRenderer>().enabled = true;
		}

		yield return new WaitForSeconds(0.5f);
		
		Destroy(m_moveSign);

		// Parks the equation in the first empty set. The slot-four bar becomes the root and the
		// pieces are parented to it, so they move and are destroyed together.
		if (m_setRect1.Count < 1)
		{
			m_setRect1.Add(m_clickRect[0]);
			m_setRect1[0].transform.parent = null;
			
			for (int i = 0; i < m_moveRect.Count; i++)
			{
				m_setRect1.Add(m_moveRect[i]);
				m_moveRect[i].transform.SetParent(m_setRect1[0].transform);
			}
			
			// Y puts the bar's centre on top of ground piece "1": half the ground's height plus
			// half the bar's.
			float Y = m_ground.transform.Find("1").GetComponent<Renderer>().bounds.size.y / 2 + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2;
			
			if (m_currentTestIsCorrect)
			{
				// A correct first equation goes to the ground's left end, and SetScene follows.
				iTween.MoveTo(m_setRect1[0], iTween.Hash("x", m_ground.transform.Find("L").position.x, "y", m_ground.transform.Find("1").position.y + Y, "easeType", "linear", "time", 1.0f, "oncomplete", "SetScene", "onCompleteTarget", gameObject));
			}
			else
			{
				// A wrong equation moves the beacon next to where it lands and then calls Finish.
				// A × equation floats at twice the offset.
				p_beaconMiddle.transform.position = new Vector3(m_ground.transform.Find("L").position.x + 0.5f, 0f, 0f);
				iTween.MoveTo(m_setRect1[0], iTween.Hash("x", m_ground.transform.Find("L").position.x, "y", m_ground.transform.Find("1").position.y + Y * (m_clickRect2.name == "×" ? 2 : 1), "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}
		}
		else if (m_setRect2.Count < 1)
		{
			m_setRect2.Add(m_clickRect[0]);
			m_setRect2[0].transform.parent = null;
			
			for (int i = 0; i < m_moveRect.Count; i++)
			{
				m_setRect2.Add(m_moveRect[i]);
				m_moveRect[i].transform.SetParent(m_setRect2[0].transform);
			}
			
			float Y = m_ground.transform.Find("1").GetComponent<Renderer>().bounds.size.y / 2 + m_setRect2[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2;
			// Each later equation starts where the previous one's M ends, so parked bars line up
			// end to end.
			float X = m_setRect1[0].transform.position.x + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x;
			
			if (m_currentTestIsCorrect)
			{
				// The same result-bar name and first-piece name as an earlier set count as a
				// repeat. The repeat is marked wrong, stacked two bar heights above the matching
				// set, and Finish is called.
				if (m_setRect1[0].name == m_setRect2[0].name && m_setRect1[1].name == m_setRect2[1].name)
				{
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3(m_ground.transform.Find("L").position.x + 0.5f, 0f, 0f);
					iTween.MoveTo(m_setRect2[0], iTween.Hash("x", m_setRect1[0].transform.position.x, "y", m_setRect1[0].transform.position.y + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
				}
				else
					iTween.MoveTo(m_setRect2[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y, "easeType", "linear", "time", 1.0f, "oncomplete", "SetScene", "onCompleteTarget", gameObject));
			}
			else
			{
				p_beaconMiddle.transform.position = new Vector3(X + 0.5f, 0f, 0f);
				iTween.MoveTo(m_setRect2[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y * (m_clickRect2.name == "×" ? 2 : 1), "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}
		}
		else if (m_setRect3.Count < 1)
		{
			m_setRect3.Add(m_clickRect[0]);
			m_setRect3[0].transform.parent = null;
			
			for (int i = 0; i < m_moveRect.Count; i++)
			{
				m_setRect3.Add(m_moveRect[i]);
				m_moveRect[i].transform.SetParent(m_setRect3[0].transform);
			}
			
			float Y = m_ground.transform.Find("1").GetComponent<Renderer>().bounds.size.y / 2 + m_setRect3[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2;
			float X = m_setRect2[0].transform.position.x + m_setRect2[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x;
			
			if (m_currentTestIsCorrect)
			{
				if (m_setRect1[0].name == m_setRect3[0].name && m_setRect1[1].name == m_setRect3[1].name)
				{
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3(m_ground.transform.Find("L").position.x + 0.5f, 0f, 0f);
					iTween.MoveTo(m_setRect3[0], iTween.Hash("x", m_setRect1[0].transform.position.x, "y", m_setRect1[0].transform.position.y + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
				}
				else if (m_setRect2[0].name == m_setRect3[0].name && m_setRect2[1].name == m_setRect3[1].name)
				{
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3(m_setRect2[0].transform.position.x + 0.5f, 0f, 0f);
					iTween.MoveTo(m_setRect3[0], iTween.Hash("x", m_setRect2[0].transform.position.x, "y", m_setRect2[0].transform.position.y + m_setRect2[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
				}
				else
					iTween.MoveTo(m_setRect3[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y, "easeType", "linear", "time", 1.0f, "oncomplete", "SetScene", "onCompleteTarget", gameObject));
			}
			else
			{
				p_beaconMiddle.transform.position = new Vector3(X + 0.5f, 0f, 0f);
				iTween.MoveTo(m_setRect3[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y * (m_clickRect2.name == "×" ? 2 : 1), "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}
		}
		else if (m_setRect4.Count < 1)
		{
			m_setRect4.Add(m_clickRect[0]);
			m_setRect4[0].transform.parent = null;
			
			for (int i = 0; i < m_moveRect.Count; i++)
			{
				m_setRect4.Add(m_moveRect[i]);
				m_moveRect[i].transform.SetParent(m_setRect4[0].transform);
			}
			
			float Y = m_ground.transform.Find("1").GetComponent<Renderer>().bounds.size.y / 2 + m_setRect4[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2;
			float X = m_setRect3[0].transform.position.x + m_setRect3[0].transform.Find("M").GetComponent<Renderer>().bounds.size.x;
			
			if (m_currentTestIsCorrect)
			{
				if (m_setRect1[0].name == m_setRect4[0].name && m_setRect1[1].name == m_setRect4[1].name)
				{
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3(m_ground.transform.Find("L").position.x + 0.5f, 0f, 0f);
					iTween.MoveTo(m_setRect4[0], iTween.Hash("x", m_setRect1[0].transform.position.x, "y", m_setRect1[0].transform.position.y + m_setRect1[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
				}
				else if (m_setRect2[0].name == m_setRect4[0].name && m_setRect2[1].name == m_setRect4[1].name)
				{
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3(m_setRect2[0].transform.position.x + 0.5f, 0f, 0f);
					iTween.MoveTo(m_setRect4[0], iTween.Hash("x", m_setRect2[0].transform.position.x, "y", m_setRect2[0].transform.position.y + m_setRect2[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
				}
				else if (m_setRect3[0].name == m_setRect4[0].name && m_setRect3[1].name == m_setRect4[1].name)
				{
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3(m_setRect3[0].transform.position.x + 0.5f, 0f, 0f);
					iTween.MoveTo(m_setRect4[0], iTween.Hash("x", m_setRect3[0].transform.position.x, "y", m_setRect3[0].transform.position.y + m_setRect3[0].transform.Find("M").GetComponent<Renderer>().bounds.size.y * 2, "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
				}
				else
					iTween.MoveTo(m_setRect4[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y, "easeType", "linear", "time", 1.0f, "oncomplete", "SetScene", "onCompleteTarget", gameObject));
			}
			else
			{
				p_beaconMiddle.transform.position = new Vector3(X + 0.5f, 0f, 0f);
				iTween.MoveTo(m_setRect4[0], iTween.Hash("x", X, "y", m_ground.transform.Find("1").position.y + Y * (m_clickRect2.name == "×" ? 2 : 1), "easeType", "linear", "time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}
		}
	}

	/// <summary>
	/// Returns a world position along child M of temp: "L" sits 0.01 inside M's left edge, "R" sits
	/// 0.01 inside its right edge, and "text" sits at the centre, all at M's y. Any other key gives
	/// Vector3.zero.
	/// </summary>
	private Vector3 SetRectLine(GameObject temp, string str)
	{
		Vector3 V = Vector3.zero;
		
		if (str == "L")
		{
			V = new Vector3(temp.transform.Find("M").position.x + 0.01f, temp.transform.Find("M").position.y, 0);
		}
		else if (str == "R")
		{
			V = new Vector3(temp.transform.Find("M").position.x - 0.01f + temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x, temp.transform.Find("M").position.y, 0);
		}
		else if (str == "text")
		{
			V = new Vector3(temp.transform.Find("M").position.x + temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, temp.transform.Find("M").position.y, 0);
		}

		return V;
	}
	
	/// <summary>
	/// Runs only after a correct equation is parked. It drops the bar back to low sorting orders (M
	/// 1, caps and text 2).
	/// </summary>
	private void SetScene()
	{
		m_clickRect[0].transform.Find("L").GetComponent<SpriteRenderer>().sortingOrder = 2;
		m_clickRect[0].transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = 2;
		m_clickRect[0].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = 1;
		
		Destroy(m_clickRect[0].transform.Find("text").GetComponent<SetSortingOrder>());
		m_clickRect[0].transform.Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 2;

		if(m_clickRect2.name == "÷")
		{
			// A division label still above y=-3 is grayed, such as one raised by the m_JSDivide
			// offset.
			if(m_moveRect[0].transform.Find("text").position.y > -3)
			{
				m_moveRect[0].transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
			}
		}
		
		// Until all four sets exist, the board is cleared and rebuilt with the same test's numbers
		// for the next equation; the fourth correct equation calls Finish.
		if (m_setRect4.Count < 1)
		{
			Destroy(m_parent);
			
			m_clickRect.Clear();
			m_moveRect.Clear();
			
			BuildSectionUI();
		}
		else
		{
			Finish();
		}
	}

	/// <summary>
	/// Draws int(t1.name) lines from 0.5 below t1 to evenly spaced points on top of t2's M.
	/// Example: width 3 and name "4" give spacing 0.75, with ends at 0.375, 1.125, 1.875 and 2.625
	/// from t2's x.
	/// </summary>
	void drawBundleLines(GameObject t1, GameObject t2)
	{
		float moveDistance = t2.transform.Find("M").GetComponent<Renderer>().bounds.size.x / (float.Parse(t1.name));

		for (int i = 0; i < int.Parse(t1.name); i++)
		{
			linePoints[0] = new Vector2(t1.transform.position.x, t1.transform.position.y - 0.5f);
			linePoints[1] = new Vector2(t2.transform.position.x + moveDistance / 2 + i * moveDistance, t2.transform.position.y + t2.transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}

		// Switches the object named VectorCanvas to world space at sorting order 4, so the lines
		// sort among the sprites.
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject canvas = GameObject.Find("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 4;
		}
	}

	/// <summary>
	/// Clears earlier lines first, so Update can call this every frame. It then draws one line from
	/// just up and right of t2 to the bottom centre of each bar in t1.
	/// </summary>
	void drawBundleLines(List<GameObject> t1, GameObject t2)
	{
		DestroyLine();
		for (int i = 0; i < t1.Count; i++)
		{	
			linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y + 0.5f);
			linePoints[1] = new Vector2(t1[i].transform.position.x + t1[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2, t1[i].transform.position.y - t1[i].transform.Find("M").GetComponent<Renderer>().bounds.size.y / 2);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}

		if(GameObject.Find("VectorCanvas"))
		{
			GameObject canvas = GameObject.Find("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 4;
		}
	}

	/// <summary>
	/// Used between animation stages and before each redraw; after it, ListLines is empty, so lines
	/// never pile up across stages.
	/// </summary>
	void DestroyLine()
	{
		for (int i = 0; i < ListLines.Count; i++)
		{
			// VectorLine.Destroy receives the whole list.
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
	}
	
	// ========================================================================
}
