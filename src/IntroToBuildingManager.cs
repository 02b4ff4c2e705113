/*
 * Runs a seven-question exercise in which the player completes a row of brown squares, or a column
 * of brown ten-bars, to ten by choosing how many yellow pieces to add. Start loads the assets,
 * rolls every question's numbers up front and builds the scene. MouseActions takes the answer from
 * a choice slot, the zero button or a digit button, locks input with m_duringAnimation and hands
 * off to CreateYellowSquare and then MoveBrownSquare through iTween timings and oncomplete
 * callbacks. MoveBrownSquare gathers the counted pieces into m_sumList, compares the count with
 * 10, animates success or failure and calls Finish. NewTest rebuilds the scene for m_currentTest,
 * and while m_isDrawLine is set, Update draws Vectrosity lines from the numeral to the yellow
 * pieces.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;


public class IntroToBuildingManager : SectionManager
{
	/// <summary>
	/// Templates filled by LoadAssetBundle; they are only passed to Instantiate or read for
	/// renderer bounds, never placed in the scene themselves.
	/// </summary>
	private Sprite m_bgPrefab;
	private GameObject m_brownSquarePrefab;
	private GameObject m_choiceNumPrefab;
	private GameObject m_choiceSquarePrefab;
	private GameObject m_sepLinePrefab;
	private GameObject m_yellowSquarePrefab;
	private GameObject m_rightBalloonPrefab;
	private GameObject m_zeroButtonPrefab;
	private GameObject m_addNumPrefab;
	private GameObject m_plusPrefab;
	private GameObject m_bgForMenuPrefab;
	private GameObject m_brownBarPrefab;
	private GameObject m_choiceBarPrefab;
	private GameObject m_yellowBarPrefab;

	//ReservedParts
	private GameObject m_brownSquare;
	/// <summary>
	/// Scene instances built by BuildSectionUI and destroyed by NewTest. m_brownSquare,
	/// m_yellowSquare and the bar fields further down only hold the latest instance made inside the
	/// build loops.
	/// </summary>
	private GameObject m_choiceNum;
	private GameObject m_choiceSquare;
	private GameObject m_sepLine;
	private GameObject m_yellowSquare;
	private GameObject m_rightBalloon;
	private GameObject m_zeroButton;
	private GameObject m_addNum;
	private GameObject m_plus;

	/// <summary>
	/// Number of questions; it sizes m_brownNum and m_randomNum and is the denominator of the
	/// progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index into both per-question arrays. It advances only in Finish on a correct answer, so a
	/// wrong or redone question is rebuilt with the same numbers.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Outcome read by Finish; MoveBrownSquare sets it from the piece count just before calling
	/// Finish.
	/// </summary>
	private bool m_currentTestIsCorrect = true;
	/// <summary>
	/// Set when an answer is committed and cleared at the end of NewTest; while it is true,
	/// MouseActions drops every event, so a second answer cannot start during the coroutines and
	/// tweens.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	/// <summary>
	/// Spacing between neighbouring squares (x) and stacked bars (y). Both come from the choice
	/// square sprite's bounds minus 0.13, so neighbouring pieces overlap slightly.
	/// </summary>
	private float m_squareWidth;
	private float m_barHeight;
	/// <summary>
	/// m_choiceList holds the ten answer slots and m_yellowList the ten yellow pieces at the same
	/// positions, index for index. m_brownList holds the given pieces. m_sumList gathers the
	/// counted pieces, yellows first and then browns, and m_errorList holds the red fillers shown
	/// when the sum falls short.
	/// </summary>
	private List<GameObject> m_choiceList = new List<GameObject>();
	private List<GameObject> m_yellowList = new List<GameObject>();
	private List<GameObject> m_brownList = new List<GameObject>();
	private List<GameObject> m_sumList = new List<GameObject>();
	private List<GameObject> m_errorList = new List<GameObject>();
	/// <summary>
	/// Per question, a brown count from 1 to 10 and a roll from 0 to 9. For levels 2 and up, the
	/// parity of the roll picks the layout: even gives a row of squares and odd a column of bars.
	/// </summary>
	private int[] m_brownNum;
	private int[] m_randomNum;

	private GameObject m_parent;
	/// <summary>
	/// On tablets, the slot or zero button tapped first that is waiting for the confirm button;
	/// null when nothing is pending.
	/// </summary>
	private GameObject m_iosClick;
	private GameObject m_errorSquare;
	/// <summary>
	/// Digit buttons under the choice number, taken from its Bottom/Num children; child index i is
	/// treated as digit i.
	/// </summary>
	private List<GameObject> m_numList = new List<GameObject> ();

	/// <summary>
	/// While true, Update redraws every frame one line from the first start anchor to each end
	/// object.
	/// </summary>
	private bool m_isDrawLine;
	private List<GameObject> m_lineStartPos = new List<GameObject> ();
	private List<GameObject> m_lineEndPos = new List<GameObject> ();
	/// <summary>
	/// Digit last committed; drawBundleLines uses zero versus non-zero to choose the endpoint
	/// offsets.
	/// </summary>
	private int m_num;

	VectorLine line;
	/// <summary>
	/// Lines drawn in the current frame; drawBundleLines destroys and recreates all of them on each
	/// call, filling the two-point linePoints array for each one.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	private GameObject m_bgForMenu;
	private GameObject m_brownBar;
	private GameObject m_chocieBar;
	private GameObject m_yellowBar;
	/// <summary>
	/// On tablets, the digit button that received a down and has not yet been released or exited.
	/// </summary>
	private GameObject m_iosObj;
	/// <summary>
	/// Extra "0" placed beside the choice number for tens questions at level 6 and up. While it
	/// exists, MouseActions displays the picked digit times ten.
	/// </summary>
	private GameObject m_tempNum;

	// Use this for initialization
	void Start ()
	{
		// Order matters: InitGameVariables reads the choice square prefab's bounds, so
		// LoadAssetBundle must run first, and BuildSectionUI reads the arrays that
		// InitGameVariables fills.
		BuildCommonUI ();

		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();

		m_currentTest = 0;
		BuildSectionUI ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (!p_blocked)
		{
			if (m_isDrawLine)
			{
				drawBundleLines(m_lineStartPos, m_lineEndPos);
			}
			else
			{
				// With no lines pending, the canvas Vectrosity creates is destroyed so the lines
				// vanish. drawBundleLines adjusts the next fresh canvas again.
				if (GameObject.Find("VectorCanvas"))
					Destroy (GameObject.Find ("VectorCanvas"));
			}
		}
	}

	/// <summary>
	/// Pulls each template out of p_assetBundle by its asset name. InitGameVariables and
	/// BuildSectionUI depend on these fields being set.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite> ("Bg_section3");

		m_plusPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Plus");
		m_brownSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_BrownSquare");
		m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_ChoiceNum");
		m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_ChoiceSquare");
		m_sepLinePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_SepLine");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_YellowSquare");
		m_rightBalloonPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_RightBalloon");

		m_zeroButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("ZeroButton");
		m_addNumPrefab = p_assetBundle.LoadAsset<GameObject> ("AddNum");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject> ("BgForMenu");

		m_brownBarPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_BrownBar");
		m_choiceBarPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_ChoiceBar");
		m_yellowBarPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_YellowBar");
	}

	protected void LoadFont()
	{
		Font tempFont = ResourceManager.Instance.defaultChineseFont;
	}

	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
	
		// The two spacings are measured from the prefab, so they follow its sprite size. The
		// prefab is never instantiated for this measurement.
		m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer> ().bounds.size.x - 0.13f;
		m_barHeight = m_choiceSquarePrefab.GetComponent<Renderer> ().bounds.size.y - 0.13f;

		// All seven questions are rolled at once. Random.Range with int arguments excludes the
		// upper bound, so brown counts run from 1 to 10 and the parity roll from 0 to 9.
		m_brownNum = new int[m_maxTest];
		m_randomNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
		{
			m_brownNum [i] = Random.Range (1, 11);
			m_randomNum [i] = Random.Range (0, 10);
			// When a brown count repeats the one before it, i steps back and both values for that
			// slot are rolled again; for example, 4, 4 becomes 4 followed by something other than
			// 4. Only neighbours are compared, so 4, 7, 4 is kept.
			if (i != 0)
			{
				if (m_brownNum [i] == m_brownNum [i - 1])
				{
					i--;
				}
			}
		}
	}

	/// <summary>
	/// Builds one question from m_currentTest and m_currentLevel. Levels 0 to 2 answer by hovering
	/// and clicking a slot or the zero button, and levels 3 and up answer with digit buttons. From
	/// level 6 up, the given amount appears as a numeral instead of brown pieces until after the
	/// answer.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		ChangeiOSConfirmButton (false);

		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bgPrefab;

		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.4f, 0f);

		m_plus = Instantiate (m_plusPrefab);
		m_plus.name = "Plus";
		m_plus.transform.position = new Vector3 (-4f, 0f, 0f);

		if (m_currentLevel > 2)
		{
			m_choiceNum = Instantiate (m_choiceNumPrefab);
			m_choiceNum.name = "ChoiceNum";
			// Levels 3 to 5 put the choice number at x = -3, and levels 6 and up put it at -5,
			// which leaves room for the AddNum sum beside it.
			if (m_currentLevel < 6)
				m_choiceNum.transform.position = new Vector3 (-3f, 0f, 0f);
			else
				m_choiceNum.transform.position = new Vector3 (-5f, 0f, 0f);
			
			for (int i = 0; i < m_choiceNum.transform.Find ("Bottom").Find ("Num").childCount; i++)
			{
				m_numList.Add (m_choiceNum.transform.Find ("Bottom").Find ("Num").GetChild (i).gameObject);
			}

			if (m_currentLevel > 5)
			{
				m_choiceNum.transform.Find ("Num").GetComponent<TextMesh> ().fontSize = 150;
				m_addNum = Instantiate (m_addNumPrefab);
				m_addNum.name = "AddNum";
				m_addNum.transform.Find ("Num").position = new Vector3 (-3f, 0f, 0f);
				m_addNum.transform.Find ("Equal").position = new Vector3 (-2f, 0f, 0f);
				m_addNum.transform.Find ("Last").position = new Vector3 (-1f, 0f, 0f);

				// For an even roll, the numeral shows the brown count, for example 7. For an odd
				// roll it shows ten times the count, for example 70, the target reads 100, and a
				// cloned "0" sits 0.6 units to the right of the digit.
				if (m_randomNum [m_currentTest] % 2 == 0)
					m_addNum.transform.Find ("Num").GetComponent<TextMesh> ().text = m_brownNum [m_currentTest].ToString ();
				else
				{
					m_addNum.transform.Find ("Num").GetComponent<TextMesh> ().text = (m_brownNum [m_currentTest] * 10).ToString ();
					m_addNum.transform.Find ("Last").GetComponent<TextMesh> ().text = "100";
					m_choiceNum.transform.position = new Vector3 (-5.3f, 0f, 0f);

					m_tempNum = Instantiate (m_choiceNum.transform.Find ("Num").gameObject);
					m_tempNum.transform.position = m_choiceNum.transform.Find ("Num").position + new Vector3 (0.6f, 0f, 0f);
					m_tempNum.GetComponent<TextMesh> ().text = "0";
				}
			}
		}

		m_parent = new GameObject ("Parent");
		// && binds tighter than ||, so this branch is taken for level 0, or for level 2 and up
		// with an even roll. The else branch takes level 1, and level 2 and up with an odd roll. A
		// negative level matches neither branch and leaves the lists empty.
		if (m_currentLevel == 0 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5)) && m_randomNum [m_currentTest] % 2 == 0)
		{
			for (int i = 0; i < 10; i++)
			{
				m_choiceSquare = Instantiate (m_choiceSquarePrefab);
				m_choiceSquare.name = i.ToString ();
				// Slot i sits at x = i*w - 5.5 on y = -2. Sorting orders 2i+1 for the slot and
				// 2i+2 for its yellow piece keep each yellow above its own slot and each later
				// pair above the earlier ones.
				m_choiceSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, -2f, 0f);
				m_choiceSquare.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1;
				m_choiceList.Add (m_choiceSquare);
				m_choiceSquare.transform.SetParent (m_parent.transform);
				// From level 3 the slots stay hidden. They remain only as the target positions for
				// the yellow pieces in CreateYellowSquare.
				if (m_currentLevel > 2 && m_currentLevel < 6 || m_currentLevel > 5)
				{
					m_choiceSquare.SetActive (false);
				}

				m_yellowSquare = Instantiate (m_yellowSquarePrefab);
				m_yellowSquare.name = "YellowSquare" + i.ToString ();
				m_yellowSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, -2f, 0f);
				m_yellowSquare.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1 + 1;
				m_yellowSquare.SetActive (false);
				m_yellowList.Add (m_yellowSquare);
				m_yellowSquare.transform.SetParent (m_parent.transform);
			}

			// Brown pieces stand at y = 2, above the slots with matching x. Only the last one
			// shows its running count, so the given amount is shown once.
			for (int i = 0; i < m_brownNum [m_currentTest]; i++)
			{
				m_brownSquare = Instantiate (m_brownSquarePrefab);
				m_brownSquare.name = "BrowSquare" + i.ToString ();
				m_brownSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, 2f, 0f);
				m_brownSquare.GetComponent<SpriteRenderer>().sortingOrder = i + 1;
				m_brownList.Add (m_brownSquare);
				m_brownSquare.transform.SetParent (m_parent.transform);
				// From level 6 up, the brown pieces stay hidden until CreateYellowSquare has moved
				// the numeral onto them.
				if (m_currentLevel > 5)
				{
					m_brownSquare.SetActive (false);
				}

				if (i == m_brownNum [m_currentTest] - 1)
				{
					m_brownSquare.transform.Find ("ShowNumBg").gameObject.SetActive (true);
					m_brownSquare.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString ();
				}
			}
		}
		else if (m_currentLevel == 1 || ((m_currentLevel == 2 || m_currentLevel > 2 && m_currentLevel < 6 || m_currentLevel > 5) && m_randomNum [m_currentTest] % 2 != 0))
		{
			for (int i = 0; i < 10; i++)
			{
				m_chocieBar = Instantiate (m_choiceBarPrefab);
				m_chocieBar.name = i.ToString ();
				// Bars stack upward at x = -2 from y = -2.5. Brown bars form a column at x = -6
				// starting at y = 0, and their label counts in tens, so 3 bars read 30.
				m_chocieBar.transform.position = new Vector3 (-2f, i * m_barHeight - 2.5f, 0f);
				m_chocieBar.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1;
				m_choiceList.Add (m_chocieBar);
				m_chocieBar.transform.SetParent (m_parent.transform);
				if (m_currentLevel > 2 && m_currentLevel < 6 || m_currentLevel > 5)
				{
					m_chocieBar.SetActive (false);
				}

				m_yellowBar = Instantiate (m_yellowBarPrefab);
				m_yellowBar.name = "YellowSquare" + i.ToString ();
				m_yellowBar.transform.position = new Vector3 (-2f, i * m_barHeight - 2.5f, 0f);
				m_yellowBar.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1 + 1;
				m_yellowBar.SetActive (false);
				m_yellowList.Add (m_yellowBar);
				m_yellowBar.transform.SetParent (m_parent.transform);
			}

			for (int i = 0; i < m_brownNum [m_currentTest]; i++)
			{
				m_brownBar = Instantiate (m_brownBarPrefab);
				m_brownBar.name = "BrowSquare" + i.ToString ();
				m_brownBar.transform.position = new Vector3 (-6f, i * m_barHeight, 0f);
				m_brownBar.GetComponent<SpriteRenderer>().sortingOrder = i + 1;
				m_brownList.Add (m_brownBar);
				m_brownBar.transform.SetParent (m_parent.transform);
				if (m_currentLevel > 5)
				{
					m_brownBar.SetActive (false);
				}

				if (i == m_brownNum [m_currentTest] - 1)
				{
					m_brownBar.transform.Find ("ShowNumBg").gameObject.SetActive (true);
					m_brownBar.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().fontSize = 60;
					m_brownBar.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = ((i + 1) * 10).ToString ();
				}
			}
		}

		m_sepLine = Instantiate (m_sepLinePrefab);
		m_sepLine.name = "SepLine";

		m_rightBalloon = Instantiate (m_rightBalloonPrefab);
		m_rightBalloon.name = "RightBalloon";
		// In the bar layout, the balloon swaps its square target, line and number for the hundred
		// set. MouseActions later checks whether Num is still active to choose between unit labels
		// and tens labels.
		if (m_currentLevel == 1 || ((m_currentLevel == 2 || m_currentLevel > 2 && m_currentLevel < 6 || m_currentLevel > 5) && m_randomNum [m_currentTest] % 2 != 0))
		{
			m_rightBalloon.transform.Find ("TenSquare").gameObject.SetActive (false);
			m_rightBalloon.transform.Find ("Line").gameObject.SetActive (false);
			m_rightBalloon.transform.Find ("Num").gameObject.SetActive (false);
			m_rightBalloon.transform.Find ("HundredSquare").gameObject.SetActive (true);
			m_rightBalloon.transform.Find ("TenLine").gameObject.SetActive (true);
			m_rightBalloon.transform.Find ("TenNum").gameObject.SetActive (true);
		}

		m_bgForMenu = Instantiate (m_bgForMenuPrefab);
		m_bgForMenu.name = "BgForMenu";

		// Only levels 0 to 2 get a zero button, so m_zeroButton stays null at higher levels. It is
		// placed 0.6 left of the first slot, and for bars also 1.2 lower.
		if (m_currentLevel < 3)
		{
			m_zeroButton = Instantiate (m_zeroButtonPrefab);
			m_zeroButton.name = "ZeroButton";
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum [m_currentTest] % 2 == 0))
			{
				m_zeroButton.transform.position = new Vector3 (m_choiceList [0].transform.position.x - 0.6f, 
					m_choiceList [0].transform.position.y, 0f);
			}
			else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum [m_currentTest] % 2 != 0))
			{
				m_zeroButton.transform.position = new Vector3 (m_choiceList [0].transform.position.x - 0.6f, 
					m_choiceList [0].transform.position.y - 1.2f, 0f);
			}
		}
	}

	/// <summary>
	/// Routes pointer events after the base class. On desktop, enter and exit preview an answer and
	/// down commits it. On tablets (isTablet), the first touch previews the answer and stores its
	/// target in m_iosClick, and a down on p_iOSConfirmButton commits it.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Checked before the base call, so the base handling is skipped during an animation as
		// well.
		if (m_duringAnimation)
		{
			return;
		}

		base.MouseActions(sender, eventString);

		if (p_blocked)
		{
			return;
		}

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		for (int i = 0; i < m_choiceList.Count; i++)
		{
			if (sender == m_choiceList [i] && eventString == "enter")
			{
				// A pending tablet selection is cleared first, including a highlighted zero
				// button, so only one preview shows at a time.
				if (m_iosClick)
				{
					for (int j = 0; j < m_yellowList.Count; j++)
					{
						m_yellowList [j].SetActive (false);
						m_yellowList [j].transform.Find ("ShowNumBg").gameObject.SetActive (false);
					}
					m_zeroButton.transform.Find ("Button").gameObject.SetActive (false);
					m_zeroButton.transform.Find ("ShowNum").gameObject.SetActive (false);
				}
				// Hovering slot i previews an answer of i+1 by lighting yellow pieces 0 to i; slot
				// 3 lights four.
				for (int j = 0; j <= i; j++)
				{
					m_yellowList [j].SetActive (true);
				}

				m_yellowList [i].transform.Find ("ShowNumBg").gameObject.SetActive (true);
				// The balloon's Num is active only in the square layout, so slot 3 is labelled 4
				// for units or 40 for tens.
				if (m_rightBalloon.transform.Find ("Num").gameObject.activeSelf)
				{
					m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString ();
				}
				else
				{
					m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = ((i + 1) * 10).ToString ();
					m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().fontSize = 60;
				}
				m_yellowList [i].transform.Find ("ShowNumBg").GetComponent<SpriteRenderer>().sortingOrder 
				= m_yellowList [i].GetComponent<SpriteRenderer>().sortingOrder + 1;
				// The label's SetSortingOrder component is replaced, so the label sorts two above
				// this yellow piece and one above its background.
				Destroy (m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<SetSortingOrder> ());
				m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder 
				= m_yellowList [i].GetComponent<SpriteRenderer>().sortingOrder + 2;

				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton (true);
					m_iosClick = sender;
				}
			}

			if (sender == m_choiceList [i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				for (int j = 0; j <= i; j++)
				{
					m_yellowList [j].SetActive (false);
				}

				m_yellowList [i].transform.Find ("ShowNumBg").gameObject.SetActive (false);
			}

			// Commits slot i: on desktop through a down on the slot itself, and on a tablet
			// through the confirm button while this slot is the pending one.
			if ((sender == m_choiceList [i] && eventString == "down" && !ResourceManager.Instance.isTablet) ||
				(sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_choiceList [i] && ResourceManager.Instance.isTablet))
			{
				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton (false);
					// Nulling m_iosClick here also stops the zero-button block below from treating
					// the same confirm press as a second commit.
					sender = m_iosClick;
					m_iosClick = null;
				}

				m_duringAnimation = true;

				m_zeroButton.SetActive (false);
				m_yellowList [i].transform.Find ("ShowNumBg").gameObject.SetActive (false);
				m_brownList [m_brownNum [m_currentTest] - 1].transform.Find ("ShowNumBg").gameObject.SetActive (false);

				for (int j = 0; j < m_choiceList.Count; j++)
				{
					m_choiceList[j].SetActive (false);
				}

				// Yellow pieces 0 to i enter m_sumList ahead of the browns that MoveBrownSquare
				// appends later.
				for (int j = 0; j <= i; j++)
				{
					m_sumList.Add (m_yellowList [j]);
				}

				// When the separator's 0.5 s alpha fade ends, MoveBrownSquare is called with the
				// answer i+1. This path skips CreateYellowSquare because the yellow pieces are
				// already in place.
				iTween.ColorTo (m_sepLine, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", 
					"oncompletetarget",gameObject, "oncompleteparams", i + 1));
				iTween.ColorTo (m_plus, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
			}
		}

		// The confirm button also enters this block. When a slot is pending, the slot loop above
		// has already consumed the press and nulled m_iosClick.
		if (sender == m_zeroButton || sender == p_iOSConfirmButton)
		{
			if (eventString == "enter" && sender != p_iOSConfirmButton)
			{
				if (m_iosClick)
				{
					sender.transform.Find ("Button").gameObject.SetActive (false);
					sender.transform.Find ("ShowNum").gameObject.SetActive (false);

					for (int j = 0; j < m_yellowList.Count; j++)
					{
						m_yellowList [j].SetActive (false);
						m_yellowList [j].transform.Find ("ShowNumBg").gameObject.SetActive (false);
					}
				}
				sender.transform.Find ("Button").gameObject.SetActive (true);
				sender.transform.Find ("ShowNum").gameObject.SetActive (true);

				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton (true);
					m_iosClick = sender;
				}
			}

			if (eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find ("Button").gameObject.SetActive (false);
				sender.transform.Find ("ShowNum").gameObject.SetActive (false);
			}

			// Commits zero. Nothing is added to m_sumList, so MoveBrownSquare counts only the
			// browns: 10 browns succeed, while 7 leave three red fillers.
			if ((eventString == "down" && !ResourceManager.Instance.isTablet) ||
				(ResourceManager.Instance.isTablet &&
					eventString == "down" && sender == p_iOSConfirmButton && m_iosClick))
			{
				m_duringAnimation = true;

				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton (false);
					sender = m_iosClick;
					m_iosClick = null;
				}

				m_zeroButton.SetActive (false);
				m_brownList [m_brownNum [m_currentTest] - 1].transform.Find ("ShowNumBg").gameObject.SetActive (false);

				for (int j = 0; j < m_choiceList.Count; j++)
				{
					m_choiceList[j].SetActive (false);
				}

				iTween.ColorTo (m_sepLine, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", 
					"oncompletetarget",gameObject, "oncompleteparams", 0));
				iTween.ColorTo (m_plus, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
			}
		}

		for (int i = 0; i < m_numList.Count; i++)
		{
			if (sender == m_numList [i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find ("Enter").gameObject.SetActive (true);	
			}

			if (sender == m_numList [i] && eventString == "exit")
			{
				sender.transform.Find ("Enter").gameObject.SetActive (false);	

				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}

			if (sender == m_numList [i] && eventString == "down" && ResourceManager.Instance.isTablet)
			{
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				m_iosObj = sender;
			}

			// A tablet commits on the release (up) of the button that received the down, as long
			// as the touch did not exit, because an exit clears m_iosObj. Desktop commits on down.
			if ((sender == m_numList [i] && eventString == "down" && !ResourceManager.Instance.isTablet) ||
				(ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj == m_numList [i]))
			{
				m_duringAnimation = true;

				m_num = i;

				m_choiceNum.transform.Find ("Bg").gameObject.SetActive (false);

				// m_tempNum exists only for tens questions at level 6 and up. Destroying it and
				// writing i*10 leaves a single numeral, for example 30 for digit 3.
				if(m_tempNum == null)
				{
					m_choiceNum.transform.Find ("Num").GetComponent<TextMesh> ().text = i.ToString ();
				}
				else
				{
					Destroy (m_tempNum);
					m_choiceNum.transform.Find ("Num").GetComponent<TextMesh> ().text = (i * 10).ToString ();
				}
		
				m_choiceNum.transform.Find ("Bottom").gameObject.SetActive (false);

				m_brownList [m_brownNum [m_currentTest] - 1].transform.Find ("ShowNumBg").gameObject.SetActive (false);

				if (m_currentLevel > 5)
				{
					m_addNum.transform.Find ("Equal").gameObject.SetActive (false);
					m_addNum.transform.Find ("Last").gameObject.SetActive (false);
				}

				// The digit itself is passed on, not ten times it, because the yellow pieces count
				// squares or bars either way.
				StartCoroutine (CreateYellowSquare (i));
			}
		}
	}

	/// <summary>
	/// Marks the question as failed and rebuilds it with the same numbers, since m_currentTest does
	/// not advance. MoveBrownSquare sets the flag again when the rebuilt question is answered.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// Destroys the question's scene objects. Pieces and fillers go with m_parent, and pieces moved
	/// into the balloon go with m_rightBalloon. Every list is then cleared so BuildSectionUI can
	/// append fresh entries, and m_duringAnimation is cleared last, which reopens input.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (m_parent);
		Destroy (m_plus);
		Destroy (m_sepLine);
		Destroy (m_bgForMenu);
		Destroy (m_zeroButton);
		Destroy (m_choiceNum);
		Destroy (m_addNum);
		Destroy (m_tempNum);
		Destroy (m_rightBalloon);

		m_brownList.Clear ();
		m_choiceList.Clear ();
		m_errorList.Clear ();
		m_sumList.Clear ();
		m_yellowList.Clear ();
		m_numList.Clear ();

		BuildSectionUI ();

		m_duringAnimation = false;
	}

	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Lifts the player to sorting order 1 at least, then reports the result. On success,
	/// m_currentTest advances and the status bar gets the fraction done, for example 3/7 ≈ 0.43
	/// after the third correct answer. On failure, the failure updates run and the index stays the
	/// same.
	/// </summary>
	private void Finish()
	{
		if (p_player.GetComponent<SpriteRenderer> ().sortingOrder <= 0)
		{
			p_player.GetComponent<SpriteRenderer> ().sortingOrder = 1;
		}

		if (m_currentTestIsCorrect)
		{
			m_currentTest ++;

			float testProportion = (float)m_currentTest / m_maxTest;

			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (testProportion);
		}
		else
		{
			UpdatePlayerOnFailure ();

			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Waits one second before calling OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1.0f);
		OnTestFinished ();
	}

	/// <summary>
	/// Animates a digit answer m_para at level 3 and up. The numeral drops to (-4, -1), the yellow
	/// pieces fan out from it with lines attached, and then they move into the hidden slots. At
	/// level 6 and up, the AddNum numeral then merges into the brown pieces. Each wait is slightly
	/// longer than its 0.5 s tween, so the next step starts from the final positions.
	/// </summary>
	private IEnumerator CreateYellowSquare(int m_para)
	{
		yield return new WaitForSeconds (0.5f);

		iTween.MoveTo (m_choiceNum, iTween.Hash ("x", -4f, "y", -1f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.55f);

		if (m_para != 0)
		{
			for (int i = 0; i < m_para; i++)
			{
				// Before fanning out, pieces are stacked on the numeral's x for squares, or just
				// above its y for bars.
				m_sumList.Add (m_yellowList[i]);
				m_yellowList [i].SetActive (true);
				if (m_randomNum [m_currentTest] % 2 == 0)
				{
					m_yellowList [i].transform.position = new Vector3(m_choiceNum.transform.position.x, m_yellowList [i].transform.position.y, 0f);
				}
				else
				{
					m_yellowList [i].transform.position = new Vector3(m_yellowList [i].transform.position.x, 
						m_choiceNum.transform.position.y + 0.4f * m_yellowBarPrefab.GetComponent<Renderer>().bounds.size.y, 0f);
				}
			}
			
			// One empty anchor is made per piece, all at the same spot: under the numeral for
			// squares, to its right for bars. drawBundleLines draws only from the first anchor;
			// the others keep the start and end lists the same length.
			for (int i = 0; i < m_para; i++)
			{
				GameObject m_temp = new GameObject (i.ToString ());

				if (m_randomNum [m_currentTest] % 2 == 0)
				{
					m_temp.transform.position = new Vector3(m_choiceNum.transform.position.x, m_choiceNum.transform.position.y - 0.25f, 0f);
				}
				else
				{
					m_temp.transform.position = new Vector3(m_choiceNum.transform.position.x + 0.45f, m_choiceNum.transform.position.y, 0f);
				}

				m_lineStartPos.Add (m_temp);
			}

			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_yellowList [i]);
			}
			m_isDrawLine = true;

			// The targets centre the group on the numeral with offset (i - m_para/2 + 0.5) *
			// spacing. For m_para = 3 the offsets are -1, 0 and +1 spacing; for 2 they are -0.5
			// and +0.5.
			Vector3[] m_movePos = new Vector3[m_para];
			for (int i = 0; i < m_para; i++)
			{
				if (m_randomNum [m_currentTest] % 2 == 0)
				{
					m_movePos[i] = new Vector3 (m_choiceNum.transform.position.x + i * m_squareWidth - 0.5f * m_para * m_squareWidth + 0.5f * m_squareWidth, 
						m_yellowList [i].transform.position.y, 0f);
				}
				else
				{
					m_movePos[i] = new Vector3 (m_yellowList [i].transform.position.x, 
						m_yellowList [i].transform.position.y + i * m_barHeight - 0.5f * m_para * m_barHeight + 0.5f * m_barHeight, 0f);
				}
			}
			
			for (int i = 0; i < m_lineEndPos.Count; i++)
			{
				iTween.MoveTo (m_lineEndPos[i], iTween.Hash ("position", m_movePos [i], "time", 0.5f, "EaseType", "linear"));
				
			}
			yield return new WaitForSeconds (0.55f);
		}
		else
		{
			// In the zero case, yellow piece 0 serves only as a position marker and never joins
			// m_sumList. The single line ends at the numeral, and its anchor travels toward the
			// marker, so the line grows outward from the numeral.
			for (int i = 0; i < 1; i++)
			{
				m_yellowList [i].SetActive (true);
				if (m_randomNum [m_currentTest] % 2 == 0)
				{
					m_yellowList [i].transform.position = new Vector3(m_choiceNum.transform.position.x, m_yellowList [i].transform.position.y, 0f);
				}
				else
				{
					m_yellowList [i].transform.position = new Vector3(m_yellowList [i].transform.position.x, 
						m_choiceNum.transform.position.y + 0.4f * m_yellowBarPrefab.GetComponent<Renderer>().bounds.size.y, 0f);
				}
			}
			
			for (int i = 0; i < 1; i++)
			{
				GameObject m_temp = new GameObject (i.ToString ());

				if (m_randomNum [m_currentTest] % 2 == 0)
				{
					m_temp.transform.position = new Vector3(m_choiceNum.transform.position.x, m_choiceNum.transform.position.y - 0.25f, 0f);
				}
				else
				{
					m_temp.transform.position = new Vector3(m_choiceNum.transform.position.x + 0.45f, m_choiceNum.transform.position.y, 0f);
				}

				m_lineStartPos.Add (m_temp);
			}
			
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_choiceNum);
			}
			m_isDrawLine = true;
			
			if (m_randomNum [m_currentTest] % 2 == 0)
			{
				iTween.MoveTo (m_lineStartPos [0], iTween.Hash ("x", m_yellowList [0].transform.position.x, "y", 
					m_yellowList [0].transform.position.y + 0.5f * m_barHeight, "time", 0.5f, "EaseType", "linear"));
			}
			else
			{
				iTween.MoveTo (m_lineStartPos [0], iTween.Hash ("x", m_yellowList [0].transform.position.x - 0.75f, "y", 
					m_yellowList [0].transform.position.y - 0.6f, "time", 0.5f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.55f);
		}

		// The lines stop with this flag. The anchors served only as line endpoints, so they are
		// destroyed and both lists are cleared for the next answer.
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();

		if (m_para != 0)
		{
			Destroy (m_choiceNum);
			
			// Each yellow piece moves onto slot i's position. At level 3 and up, that is the
			// hidden slot BuildSectionUI left in place.
			for (int i = 0; i < m_para; i++)
			{
				iTween.MoveTo (m_yellowList [i], iTween.Hash ("position", m_choiceList [i].transform.position, 
					"time", 0.5f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.55f);
		}
		else
		{
			m_yellowList [0].SetActive (false);
			
			yield return new WaitForSeconds (0.3f);
			Destroy (m_choiceNum);
		}

		// At level 6 and up, the numeral slides to the middle of the hidden brown row (mid x) or
		// column (mid y) and is then replaced by the pieces themselves, so MoveBrownSquare finds
		// them active.
		if (m_currentLevel > 5)
		{
			if (m_randomNum [m_currentTest] % 2 == 0)
			{
				iTween.MoveTo (m_addNum.transform.Find ("Num").gameObject, iTween.Hash ("x", m_brownList [0].transform.position.x + 
					(m_brownList[m_brownList.Count - 1].transform.position.x - m_brownList[0].transform.position.x) * 0.5f, 
					"y", m_brownList [0].transform.position.y, "time", 0.5f, "EaseType", "linear"));
			}
			else
			{
				iTween.MoveTo (m_addNum.transform.Find ("Num").gameObject, iTween.Hash ("x", m_brownList [0].transform.position.x, 
					"y", m_brownList [0].transform.position.y + (m_brownList[m_brownList.Count - 1].transform.position.y - 
						m_brownList[0].transform.position.y) * 0.5f, "time", 0.5f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (0.51f);
			m_addNum.transform.Find ("Num").gameObject.SetActive (false);

			for (int i = 0; i < m_brownList.Count; i++)
			{
				m_brownList [i].SetActive (true);
			}
		}

		// Same hand-off as a slot click: when the fade completes, MoveBrownSquare is called with
		// the number of yellow pieces.
		iTween.ColorTo (m_sepLine, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", 
			"oncompletetarget",gameObject, "oncompleteparams", m_para));
		iTween.ColorTo (m_plus, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
	}

	/// <summary>
	/// Appends the brown pieces after the m_yellowNum yellows, compares the total in m_sumList with
	/// 10, and plays one of three endings before calling Finish.
	/// </summary>
	private IEnumerator MoveBrownSquare(int m_yellowNum)
	{
		// The activeSelf test skips the move while the browns are hidden; at level 6 and up,
		// CreateYellowSquare shows them before this runs.
		if (m_brownList.Count > 0 && m_brownList [0].activeSelf)
		{
			for (int i = 0; i < m_brownList.Count; i++)
			{
				m_sumList.Add (m_brownList [i]);

				if (m_yellowNum > 0)
				{
					// Browns sort above the last yellow, each above the one before: after 3
					// yellows with orders 2, 4 and 6, the browns get 7, 8, 9 and so on.
					m_brownList [i].GetComponent<SpriteRenderer>().sortingOrder = m_yellowList [m_yellowNum - 1].GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
				}

				if (m_currentLevel == 0 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5)) && m_randomNum [m_currentTest] % 2 == 0)
				{
					// Brown i lands in slot m_yellowNum + i, directly after the yellows; 4 yellows
					// and 6 browns fill slots 0 to 9.
					iTween.MoveTo (m_brownList [i], iTween.Hash ("x", m_choiceList [0].transform.position.x + 
						(m_yellowNum + i) * m_squareWidth, "y", m_choiceList [0].transform.position.y, 
						"time", 0.6f, "EaseType", "linear"));
				}
				else if (m_currentLevel == 1 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5) && m_randomNum [m_currentTest] % 2 != 0))
				{
					iTween.MoveTo (m_brownList [i], iTween.Hash ("x", m_choiceList [0].transform.position.x , "y", 
						m_choiceList [0].transform.position.y + (m_yellowNum + i) * m_barHeight, "time", 0.6f, "EaseType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.7f);
		}

		m_rightBalloon.transform.Find ("Num").gameObject.SetActive (false);
		m_rightBalloon.transform.Find ("TenNum").gameObject.SetActive (false);

		// Exactly ten: every piece flies into the balloon, is parented to it and rises with it to
		// y = 15, and the answer counts as correct.
		if (m_sumList.Count == 10)
		{
			for (int i = 0; i < m_sumList.Count; i++)
			{
				if (m_currentLevel == 0 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5)) && m_randomNum [m_currentTest] % 2 == 0)
				{
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.x + 
						i * m_squareWidth, "y", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.y, "time",  1.0f, "EaseType", "linear"));
				}
				else if (m_currentLevel == 1 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5) && m_randomNum [m_currentTest] % 2 != 0))
				{
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, 
						"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + i * m_barHeight, "time",  1.0f, "EaseType", "linear"));
				}
			}

			// The balloon's outline and frame are raised just above the top piece so they draw
			// over the pieces inside.
			m_rightBalloon.transform.Find ("Line").Find ("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
			m_rightBalloon.transform.Find ("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
			m_rightBalloon.transform.Find ("TenLine").Find ("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
			m_rightBalloon.transform.Find ("HundredSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
			yield return new WaitForSeconds (1.05f);
			for (int i = 0; i < m_sumList.Count; i++)
			{
				m_sumList [i].transform.SetParent (m_rightBalloon.transform);
			}
			
			iTween.MoveTo (m_rightBalloon, iTween.Hash ("y", 15, "time", 2f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.5f);

			m_currentTestIsCorrect = true;
			Finish ();
		}
		else if (m_sumList.Count > 10)
		{
			// Too many: only the last ten entries fit, and the first Count - 10, yellows first,
			// drop to y = -4.75. For example, 4 yellows plus 8 browns make 12: entries 2 to 11 go
			// up, and yellows 0 and 1 fall.
			for (int i = m_sumList.Count - 10; i < m_sumList.Count; i++)
			{
				if (m_currentLevel == 0 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5)) && m_randomNum [m_currentTest] % 2 == 0)
				{
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.x + 
						(i - (m_sumList.Count - 10)) * m_squareWidth, "y", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.y, 
						"time", 1.0f, "EaseType", "linear"));
				}
				else if (m_currentLevel == 1 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5) && m_randomNum [m_currentTest] % 2 != 0))
				{
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, 
						"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (i - (m_sumList.Count - 10)) * m_barHeight, 
						"time", 1.0f, "EaseType", "linear"));
				}
			}
			
			m_rightBalloon.transform.Find ("Line").Find ("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
			m_rightBalloon.transform.Find ("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
			m_rightBalloon.transform.Find ("TenLine").Find ("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
			m_rightBalloon.transform.Find ("HundredSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
			yield return new WaitForSeconds (1.05f);
			for (int i = m_sumList.Count - 10; i < m_sumList.Count; i++)
			{
				m_sumList [i].transform.SetParent (m_rightBalloon.transform);
			}
			
			iTween.MoveTo (m_rightBalloon, iTween.Hash ("y", 15, "time", 2f, "EaseType", "linear"));
			
			if (m_currentLevel == 0 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5)) && m_randomNum [m_currentTest] % 2 == 0)
			{
				for (int i = 0; i < m_sumList.Count - 10; i++)
				{
					iTween.MoveTo (m_sumList [i], iTween.Hash ("y", -4.75f        , "time",  0.8f, "EaseType", "linear"));
				}
			}
			else if (m_currentLevel == 1 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5) && m_randomNum [m_currentTest] % 2 != 0))
			{
				for (int i = 0; i < m_sumList.Count - 10; i++)
				{
					iTween.MoveTo (m_sumList [i], iTween.Hash ("y", -4.75f + i * m_barHeight , "time",  0.8f, "EaseType", "linear"));
				}
			}
			
			yield return new WaitForSeconds (0.8f);
			
			
			m_currentTestIsCorrect = false;

			// The player is placed one sorting order under the first piece, and the beacon moves
			// to 0.25 right of that piece's x.
			p_player.GetComponent<SpriteRenderer>().sortingOrder = m_sumList [0].GetComponent<SpriteRenderer>().sortingOrder - 1;
			p_beaconMiddle.transform.position = new Vector3 (m_sumList [0].transform.position.x + 0.25f, 0, 0);

			Finish ();
		}
		else
		{
			// Too few: the pieces fill the balloon from its start, and 10 - Count fillers made
			// from the choice prefab fill the gap. Their colliders and OnMouseAction are disabled,
			// so they take no clicks. For example, 3 + 5 = 8 adds two fillers.
			for (int i = 0; i < m_sumList.Count; i++)
			{
				if (m_currentLevel == 0 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5)) && m_randomNum [m_currentTest] % 2 == 0)
				{
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.x + 
						i * m_squareWidth, "y", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.y, "time",  1.0f, "EaseType", "linear"));
				}
				else if (m_currentLevel == 1 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5) && m_randomNum [m_currentTest] % 2 != 0))
				{
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, 
						"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + i * m_barHeight, "time",  1.0f, "EaseType", "linear"));
				}
			}
			
			m_rightBalloon.transform.Find ("Line").Find ("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
			m_rightBalloon.transform.Find ("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
			m_rightBalloon.transform.Find ("TenLine").Find ("2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
			m_rightBalloon.transform.Find ("HundredSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList [m_sumList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
			yield return new WaitForSeconds (1.05f);
			
			for (int i = 0; i < 10 - m_sumList.Count; i++)
			{
				if (m_currentLevel == 0 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5)) && m_randomNum [m_currentTest] % 2 == 0)
				{
					m_errorSquare = Instantiate (m_choiceSquarePrefab);
					m_errorSquare.name = i.ToString ();
					m_errorSquare.transform.position = new Vector3 (m_sumList[m_sumList.Count-1].transform.position.x + 
						(i + 1) * m_squareWidth, m_sumList[m_sumList.Count-1].transform.position.y, 0f);
					m_errorSquare.GetComponent<BoxCollider2D>().enabled = false;
					m_errorSquare.GetComponent<OnMouseAction>().enabled = false;
				}
				else if (m_currentLevel == 1 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5) && m_randomNum [m_currentTest] % 2 != 0))
				{
					m_errorSquare = Instantiate (m_choiceBarPrefab);
					m_errorSquare.name = i.ToString ();
					m_errorSquare.transform.position = new Vector3 (m_sumList[m_sumList.Count-1].transform.position.x, 
						m_sumList[m_sumList.Count-1].transform.position.y + (i + 1) * m_barHeight, 0f);
					m_errorSquare.GetComponent<PolygonCollider2D>().enabled = false;
					m_errorSquare.GetComponent<OnMouseAction>().enabled = false;
				}
				
				m_errorSquare.GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				m_errorSquare.transform.SetParent (m_parent.transform);
				m_errorList.Add (m_errorSquare);
			}
			
			m_rightBalloon.transform.Find ("Line").Find ("2").GetComponent<SpriteRenderer>().sortingOrder = m_errorList [m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
			m_rightBalloon.transform.Find ("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_errorList [m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
			m_rightBalloon.transform.Find ("TenLine").Find ("2").GetComponent<SpriteRenderer>().sortingOrder = m_errorList [m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 2;
			m_rightBalloon.transform.Find ("HundredSquare").GetComponent<SpriteRenderer>().sortingOrder = m_errorList [m_errorList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1;
			yield return new WaitForSeconds (0.3f);
			
			// The fillers blink red, white and red at 0.3 s steps and are left red.
			for (int i = 0; i < m_errorList.Count; i++)
			{
				m_errorList [i].GetComponent<SpriteRenderer>().color = Color.red;
			}
			yield return new WaitForSeconds (0.3f);
			for (int i = 0; i < m_errorList.Count; i++)
			{
				m_errorList [i].GetComponent<SpriteRenderer>().color = Color.white;
			}
			yield return new WaitForSeconds (0.3f);
			for (int i = 0; i < m_errorList.Count; i++)
			{
				m_errorList [i].GetComponent<SpriteRenderer>().color = Color.red;
			}
			yield return new WaitForSeconds (0.3f);

			for (int i = 0; i < m_sumList.Count; i++)
			{
				m_sumList [i].transform.SetParent (m_rightBalloon.transform);
			}
			// Only in the square layout does the balloon rise, to y = 10, with the counted pieces
			// while the fillers drop to y = -4.75. In the bar layout, everything stays where it
			// is.
			if (m_currentLevel == 0 || ((m_currentLevel == 2 || (m_currentLevel > 2 && m_currentLevel < 6) || m_currentLevel > 5)) && m_randomNum [m_currentTest] % 2 == 0)
			{
				iTween.MoveTo (m_rightBalloon, iTween.Hash ("y", 10, "time", 2f, "EaseType", "linear"));
				for (int i = 0; i < m_errorList.Count; i++)
				{
					iTween.MoveTo (m_errorList[i], iTween.Hash ("y", -4.75f, "time",  0.8f, "EaseType", "linear"));
				}
				yield return new WaitForSeconds (0.85f);
			}

			m_currentTestIsCorrect = false;

			p_player.GetComponent<SpriteRenderer>().sortingOrder = m_sumList [0].GetComponent<SpriteRenderer>().sortingOrder - 1;
			// Here the beacon marks the first filler instead of the first piece.
			p_beaconMiddle.transform.position = new Vector3 (m_errorList [0].transform.position.x + 0.25f, 0, 0);

			Finish ();
		}
	}

	/// <summary>
	/// Called every frame while m_isDrawLine is set. It destroys the previous frame's lines and
	/// draws one blue line, 0.05 wide, from tempStart[0] to each end object. With a non-zero m_num,
	/// the end is a yellow square's top edge (half the bar spacing up) or, for bars, a point 0.75
	/// left and 0.6 below. With zero, the end is the numeral, offset the same way as the anchors
	/// were.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();

		for (int i = 0; i < tempEnd.Count; i++)
		{
			linePoints[0] = new Vector2(tempStart[0].transform.position.x, tempStart[0].transform.position.y);
			if (m_num != 0)
			{
				if (m_randomNum [m_currentTest] % 2 == 0)
				{
					linePoints [1] = new Vector2 (tempEnd [i].transform.position.x, tempEnd [i].transform.position.y +  0.5f * m_barHeight);
				}
				else
				{
					linePoints [1] = new Vector2 (tempEnd [i].transform.position.x - 0.75f, tempEnd [i].transform.position.y - 0.6f);
				}
			}
			else
			{
				if (m_randomNum [m_currentTest] % 2 == 0)
				{
					linePoints [1] = new Vector2 (tempEnd [i].transform.position.x, tempEnd [i].transform.position.y - 0.25f);
				}
				else
				{
					linePoints [1] = new Vector2 (tempEnd [i].transform.position.x + 0.45f, tempEnd [i].transform.position.y);
				}
			}
			
			line = new VectorLine("Line", linePoints, null, 0.05f);
			
			line.SetColor(Color.blue);
			
			line.Draw();
			
			ListLines.Add (line);
		}
		
		// Because of the sortingOrder < 15 test, the canvas is switched to world space with order
		// 20 only once. Update destroys it between answers, so each new canvas gets the change
		// again.
		if (GameObject.Find ("VectorCanvas") 
			&& GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15)
		{
			GameObject tempVectorCanvas = GameObject.Find ("VectorCanvas");
			tempVectorCanvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			tempVectorCanvas.GetComponent<Canvas> ().sortingOrder = 20;
		}
	}

}
