/*
 * Runs a balance-scale exercise of seven rounds. In each round the player moves pieces worth 1,
 * 0.5 or 0.25 from four tray columns onto one pan of a tilting beam until it matches the preset
 * pieces on the other pan. Start loads prefabs from p_assetBundle, rolls the per-round preset
 * counts into m_Num, m_Num1 and m_Num2, then BuildSectionUI lays out trays, presets and beam for
 * the current level and round. Each click on a tray button or placed piece starts an iTween move
 * whose completion calls Jude, which sums piece values, tilts the beam and records whether the
 * round balances. Clicking the ok object hands that result to Finish, and NewTest tears down
 * m_parent and m_rotation and rebuilds from the same lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Relies on the SectionManager members prefixed p_ (asset bundle, player, beacon, redo button and
/// status bar) and on its overridable hooks for loading, setup, input and new rounds.
/// </summary>
public class BalancePiesManager : SectionManager
{
	#region Private Fields

	/// <summary>
	/// Holds every tray button, tray piece and the ok object for one round, so NewTest can remove
	/// them all with a single Destroy. Pieces on the beam are instead children of m_rotation's L or
	/// R and go away with that object.
	/// </summary>
	private GameObject m_parent;

	/// <summary>
	/// Created once and kept across rounds because it is a child of neither m_parent nor
	/// m_rotation; its y of 2.5 sets the height of the tray row.
	/// </summary>
	private GameObject m_LvTiao;
	/// <summary>
	/// Beam instance from m_rotationPrefab; it must have children L and R, each with a child Rect
	/// whose position anchors where placed pieces land.
	/// </summary>
	private GameObject m_rotation;
	/// <summary>
	/// Clickable object at the beam centre that submits the round through Finish.
	/// </summary>
	private GameObject m_ok;

	/// <summary>
	/// On tablets, the object pressed by the last down event; a later up applies MouseDown to it
	/// unless an exit on that same object cleared it first.
	/// </summary>
	private GameObject m_iosClickObj;

	/// <summary>
	/// Index of the current round, 0 to m_maxTest-1, advanced only by a balanced Finish. It picks
	/// the row in the three count arrays and, through m_currentTest / m_maxTest &lt; 0.5, which of
	/// two layouts or piece sets the round uses.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set false when a round is built and by any unbalanced Jude result, and true only when Jude
	/// finds both sums equal; Finish reads it.
	/// </summary>
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Gate for MouseActions: set by MouseDown and cleared at the end of Jude or by NewTest, so
	/// input waits for the move and tilt to end.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// Copied from GameController in InitGameVariables; 0, 1 and 2 select Scene1 to Scene3, and any
	/// other value selects Scene4.
	/// </summary>
	private int m_currentLevel;

	/// <summary>
	/// Per-round preset counts: m_Num counts whole pieces in levels 0, 2 and 3 and half pieces in
	/// level 1. m_Num1 counts halves and m_Num2 quarters, only in the levels that fill them.
	/// </summary>
	private int[] m_Num;
	private int[] m_Num1;
	private int[] m_Num2;

	private GameObject m_BK;
	private GameObject m_BK_Up;
	private GameObject m_LvTiaoPrefab;
	private GameObject m_rotationPrefab;
	private GameObject m_quarterPrefab;
	private GameObject m_halfPrefab;
	private GameObject m_onePrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_okPrefab;

	/// <summary>
	/// Tray columns 1 to 4: index 0 is always the column's button, and indices 1 onward are the
	/// pieces still waiting in the tray. A button click always takes the piece at index 1.
	/// </summary>
	private List<GameObject> m_rUp1 = new List<GameObject>();
	private List<GameObject> m_rUp2 = new List<GameObject>();
	private List<GameObject> m_rUp3 = new List<GameObject>();
	private List<GameObject> m_rUp4 = new List<GameObject>();
	/// <summary>
	/// Preset pieces, at most one per list, one list per column slot; Jude adds their values into
	/// L.
	/// </summary>
	private List<GameObject> m_lD1 = new List<GameObject>();
	private List<GameObject> m_lD2 = new List<GameObject>();
	private List<GameObject> m_lD3 = new List<GameObject>();
	private List<GameObject> m_lD4 = new List<GameObject>();
	/// <summary>
	/// Pieces the player has moved onto the beam from tray column 1 to 4; Jude adds their values
	/// into R, and a click on one sends it back to the same column.
	/// </summary>
	private List<GameObject> m_rD1 = new List<GameObject>();
	private List<GameObject> m_rD2 = new List<GameObject>();
	private List<GameObject> m_rD3 = new List<GameObject>();
	private List<GameObject> m_rD4 = new List<GameObject>();

	/// <summary>
	/// Number of rounds and the length of the three count arrays. With 7, rounds 0 to 3 give a
	/// fraction below 0.5 (3/7 ≈ 0.43) and rounds 4 to 6 do not.
	/// </summary>
	private int m_maxTest = 7;
	#endregion

	#region Unity Standard Methods

	// Use this for initialization
	private void Start()
	{
		// BuildCommonUI comes from the base class. LoadAssetBundle must run before
		// InitGameVariables, which reads m_BK, and before BuildSectionUI, which instantiates the
		// prefabs.
		BuildCommonUI();

		LoadAssetBundle();

		InitGameVariables();

		m_currentTest = 0;
		// Round 0 is built here; later builds go through NewTest.
		BuildSectionUI();
	}

	// Update is called once per frame
	private void Update()
	{

	}

	#endregion

	/// <summary>
	/// Pulls the backgrounds, tray bar, beam, button, ok and the three piece prefabs from
	/// p_assetBundle by name. The piece prefabs need children enter, line and line1, a
	/// PolygonCollider2D and an OnMouseAction, since other methods look these up.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BK_0");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section1_BK_1");
		m_LvTiaoPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_lvtiao");
		m_rotationPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rotation");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");
		m_okPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ok");
		// Changes the collider on the loaded prefab itself, so every ok instantiated afterwards
		// gets a 0.75 by 0.75 hit area.
		m_okPrefab.GetComponent<BoxCollider2D>().size = new Vector2(0.75f, 0.75f);
		m_quarterPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_25");
		m_halfPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5");
		m_onePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1");
	}

	/// <summary>
	/// Rolls the preset counts for all seven rounds up front, stepping i back with i-- to redraw a
	/// round whenever its roll is rejected, then sets the backgrounds. The loop ends only because
	/// each level has acceptable rolls that differ from the previous round's.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		m_Num2 = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel == 0)
			{
				// Random.Range with ints excludes 17, so 4..16 divided by 4 gives 1 for 4-7, 2 for
				// 8-11, 3 for 12-15 and 4 only for 16. Each of 1, 2 and 3 therefore has odds of 4
				// in 13, and 4 has odds of 1 in 13.
				m_Num[i] = Random.Range(4, 17) / 4;
			}
			if (m_currentLevel == 1)
			{
				m_Num[i] = Random.Range(4, 17) / 4;
			}
			if (m_currentLevel == 2)
			{
				// Level 2 draws 1 or 2 whole pieces and 0 to 2 halves.
				m_Num[i] = Random.Range(1, 3);
				m_Num1[i] = Random.Range(0, 3);
				// && binds tighter than ||, so a roll is redrawn when it is in rounds 0 to 3 with
				// both counts above 1, or has two wholes with any half. Together the pairs kept
				// are (1,0), (1,1), (1,2) and (2,0), which total at most 2.
				if ((float)i/(float)m_maxTest<0.5f&&m_Num[i] > 1 && m_Num1[i] > 1 || m_Num[i] == 2 && m_Num1[i] > 0)
				{
					i--;
				}
				else if (i > 0 && m_Num[i] == m_Num[i - 1] && m_Num1[i] == m_Num1[i - 1])
				{
					// Redraws a round that repeats the previous round's exact pair; i > 0 keeps
					// round 0 from reading index -1.
					i--;
				}
			}
			if (m_currentLevel == 3)
			{
				// Level 3 draws 0 to 2 each of wholes, halves and quarters.
				m_Num[i] = Random.Range(0, 3);
				m_Num1[i] = Random.Range(0, 3);
				m_Num2[i] = Random.Range(0, 3);

				// Redraws an empty pan or more than four pieces. Keeping the count at four or
				// fewer lets Scene4 give every preset one of its four slots; for example, 2, 1, 1
				// fills all four.
				if (m_Num[i] == 0 && m_Num1[i] == 0 && m_Num2[i] == 0 || m_Num[i] + m_Num1[i] + m_Num2[i] > 4)
				{
					i--;
				}
			}

			// Levels 0 and 1 redraw a count equal to the previous round's, so consecutive rounds
			// always differ.
			if (m_currentLevel < 2 && i > 0 && m_Num[i] == m_Num[i - 1])
			{
				i--;
			}
		}

		// BuildSectionUI sets this back to false before play.
		m_currentTestIsCorrect = true;

		// Swaps the sprite of the scene object named Background for the one on m_BK. The upper
		// layer is a separate instance at y 5.6 that nothing here keeps a reference to.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		var tempBK = Instantiate(m_BK_Up);
		tempBK.transform.position = new Vector3(0f, 5.6f, 0);
	}

	/// <summary>
	/// Builds one round. Buttons come first so each tray list has its button at index 0; then the
	/// level's Scene method adds tray pieces at index 1 onward plus the presets. Only then is the
	/// beam tilted, because the Scene methods place pieces in world space on an unrotated beam.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// New container for this round's tray objects; NewTest destroys the previous one before
		// calling this again.
		m_parent = new GameObject("Parent");
		// The tray bar survives NewTest, so it is created only on the first build.
		if (!m_LvTiao)
		{
			m_LvTiao = Instantiate(m_LvTiaoPrefab);
			m_LvTiao.transform.position = new Vector3(4.1f, 2.5f);

		}

		m_rotation = Instantiate(m_rotationPrefab);
		m_rotation.transform.position = new Vector3(0, 1f);
		// The zero angle matters: preset and tray pieces below are positioned by world coordinates
		// before any tilt is applied.
		m_rotation.transform.eulerAngles = new Vector3(0, 0, 0);

		m_rUp1.Add(Instantiate(m_buttonPrefab));
		m_rUp1[0].transform.SetParent(m_parent.transform);
		// Level 0 rounds 0 to 3 mirror the layout, with buttons from x -6.2 and the player's pan
		// on L. Otherwise buttons start at x 2 and the player's pan is R. The same test repeats
		// wherever this split matters.
		if (m_currentLevel == 0&& (float)m_currentTest / (float)m_maxTest<0.5f)
		{
			m_rUp1[0].transform.position = new Vector3(-6.2f, m_LvTiao.transform.position.y);
		}
		else
		{
			m_rUp1[0].transform.position = new Vector3(2f, m_LvTiao.transform.position.y);
		}

		m_rUp2.Add(Instantiate(m_buttonPrefab));
		m_rUp2[0].transform.SetParent(m_parent.transform);
		if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp2[0].transform.position = new Vector3(-6.2f + 1.4f, m_LvTiao.transform.position.y);
		}
		else
		{
			m_rUp2[0].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y);
		}

		m_rUp3.Add(Instantiate(m_buttonPrefab));
		m_rUp3[0].transform.SetParent(m_parent.transform);
		if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp3[0].transform.position = new Vector3(-6.2f + 2.8f, m_LvTiao.transform.position.y);
		}
		else
		{
			m_rUp3[0].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y);
		}

		m_rUp4.Add(Instantiate(m_buttonPrefab));
		m_rUp4[0].transform.SetParent(m_parent.transform);
		if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp4[0].transform.position = new Vector3(-6.2f + 4.2f, m_LvTiao.transform.position.y);
		}
		else
		{
			m_rUp4[0].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y);
		}

		// Levels above 2 all use Scene4.
		if (m_currentLevel == 0)
		{
			Scene1();
		}
		else if (m_currentLevel == 1)
		{
			Scene2();
		}
		else if (m_currentLevel == 2)
		{
			Scene3();
		}
		else
		{
			Scene4();
		}
		// Tilts the beam 15 degrees so the preset pan, which starts heavier because the player's
		// pan is empty, sits lower. The mirrored level-0 layout has its presets on the right, so
		// it tilts the other way.
		m_rotation.transform.eulerAngles = new Vector3(0, 0, 15);
		if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rotation.transform.eulerAngles = new Vector3(0, 0, -15);
		}
		// Sets the pans' world angle back to zero so they hang level while the beam is tilted.
		m_rotation.transform.Find("L").eulerAngles = new Vector3(0, 0, 0);
		m_rotation.transform.Find("R").eulerAngles = new Vector3(0, 0, 0);

		// The ok object sits at the beam centre and is parented to m_parent so it is destroyed
		// with the round.
		m_ok = Instantiate(m_okPrefab);
		m_ok.transform.position = m_rotation.transform.position;
		m_ok.transform.SetParent(m_parent.transform);
		// A new round starts unbalanced, since the player's pan is empty and every roll gives at
		// least one preset.
		m_currentTestIsCorrect = false;
		// Starts p_beaconMiddle at x -6.3 for every layout; Jude later moves it to -6.3 or 1.6.
		p_beaconMiddle.transform.position = new Vector3(-6.3f, 0, 0);

		// Shrinks the player sprite, puts it at the lower left and raises its sortingOrder to 100.
		p_player.transform.localScale = new Vector3(0.75f, 0.75f);
		p_player.transform.position = new Vector3(-9f - 0, -4.35f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	/// <summary>
	/// Filters input before it reaches MouseEnter, MouseExit and MouseDown. Nothing passes during
	/// an animation or while p_blocked is set, redo restarts the round, and status-bar children go
	/// no further than the base class. Tablets get a press-and-release model; other platforms map
	/// enter, exit and down directly.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Checked before base.MouseActions, so during an animation even the base class sees no
		// event.
		if(m_duringAnimation)
		{
			return;
		}

		base.MouseActions(sender, eventString);

		if (p_blocked)
		{
			return;
		}

		// RedoCurrentTest rebuilds the round and clears m_duringAnimation through NewTest.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Status-bar children were already handled by base.MouseActions and must not reach
		// MouseEnter, which looks for an enter child.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		if (ResourceManager.Instance.isTablet)
		{
			// The confirm button is left to other code; every other sender follows the press
			// tracking below.
			if (sender != p_iOSConfirmButton)
			{
				// A new press moves the highlight: the previously pressed object is unhighlighted
				// first, so at most one shows its enter child.
				if (eventString == "down")
				{
					if (m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);

					m_iosClickObj = sender;
				}

				// Sliding off the pressed object cancels the press, so the later up does nothing.
				if (eventString == "exit" && m_iosClickObj)
				{
					if (sender == m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;
					}
				}

				// Release acts on the remembered object even when the up comes from another
				// sender, then forgets it.
				if (eventString == "up" && m_iosClickObj)
				{
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		}
		else
		{
			// With a mouse, hover shows the highlight and a down acts at once.
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}

			if (eventString == "exit")
			{
				MouseExit(sender);
			}

			if (eventString == "down")
			{			
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Highlights by showing the child named enter; every sender that can reach here needs that
	/// child, since Find returns null without it and the call then throws.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	private void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
	}

	/// <summary>
	/// Performs a click. The ok object finishes the round, a tray button sends its column's next
	/// piece to the player's pan, and a piece on the pan goes back to its tray column. Each move
	/// ends with iTween calling Jude.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);

		// Blocks further input until Jude or NewTest clears it. The ok path starts no move, so
		// after it input stays blocked until NewTest runs.
		m_duringAnimation = true;

		if (sender == m_ok)
		{
			// Finish reads the result Jude last stored, so it reflects the pan as it stood after
			// the last completed move.
			Finish();

			// After submitting, every piece on either pan shows enter and line and hides line1.
			for (int i = 0; i < m_rD4.Count; i++)
			{
				m_rD4[i].transform.Find("enter").gameObject.SetActive(true);
				m_rD4[i].transform.Find("line").gameObject.SetActive(true);
				m_rD4[i].transform.Find("line1").gameObject.SetActive(false);
			}
			for (int i = 0; i < m_rD3.Count; i++)
			{
				m_rD3[i].transform.Find("enter").gameObject.SetActive(true);
				m_rD3[i].transform.Find("line").gameObject.SetActive(true);
				m_rD3[i].transform.Find("line1").gameObject.SetActive(false);
			}
			for (int i = 0; i < m_rD2.Count; i++)
			{
				m_rD2[i].transform.Find("enter").gameObject.SetActive(true);
				m_rD2[i].transform.Find("line").gameObject.SetActive(true);
				m_rD2[i].transform.Find("line1").gameObject.SetActive(false);
			}
			for (int i = 0; i < m_rD1.Count; i++)
			{
				m_rD1[i].transform.Find("enter").gameObject.SetActive(true);
				m_rD1[i].transform.Find("line").gameObject.SetActive(true);
				m_rD1[i].transform.Find("line1").gameObject.SetActive(false);
			}
			for (int i = 0; i < m_lD4.Count; i++)
			{
				m_lD4[i].transform.Find("enter").gameObject.SetActive(true);
				m_lD4[i].transform.Find("line").gameObject.SetActive(true);
				m_lD4[i].transform.Find("line1").gameObject.SetActive(false);
			}
			for (int i = 0; i < m_lD3.Count; i++)
			{
				m_lD3[i].transform.Find("enter").gameObject.SetActive(true);
				m_lD3[i].transform.Find("line").gameObject.SetActive(true);
				m_lD3[i].transform.Find("line1").gameObject.SetActive(false);
			}
			for (int i = 0; i < m_lD2.Count; i++)
			{
				m_lD2[i].transform.Find("enter").gameObject.SetActive(true);
				m_lD2[i].transform.Find("line").gameObject.SetActive(true);
				m_lD2[i].transform.Find("line1").gameObject.SetActive(false);
			}
			for (int i = 0; i < m_lD1.Count; i++)
			{
				m_lD1[i].transform.Find("enter").gameObject.SetActive(true);
				m_lD1[i].transform.Find("line").gameObject.SetActive(true);
				m_lD1[i].transform.Find("line1").gameObject.SetActive(false);
			}
		}

		// Tray button of column 1 moves the piece at index 1 into m_rD1. The button can be clicked
		// only while a piece remains, because it is hidden as soon as the column empties.
		if (sender == m_rUp1[0])
		{
			m_rD1.Add(m_rUp1[1]);
			m_rUp1.Remove(m_rUp1[1]);
			// A count of 1 means only the button is left, so the button is hidden; returning a
			// piece reactivates it.
			if (m_rUp1.Count < 2)
			{
				m_rUp1[0].SetActive(false);
			}
			// Placed pieces get their collider and OnMouseAction turned on, so the player can
			// click them to send them back.
			m_rD1[m_rD1.Count - 1].GetComponent<PolygonCollider2D>().enabled = true;
			m_rD1[m_rD1.Count - 1].GetComponent<OnMouseAction>().enabled = true;
			// Parenting to L or R before the move makes the piece follow the pan when the beam
			// rotates.
			if (m_currentLevel==0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
			{
				m_rD1[m_rD1.Count - 1].transform.SetParent(m_rotation.transform.Find("L"));
				// The target is the pan's Rect shifted by -2.1 in x and -1.05 in y, plus 1.4 per
				// column; for example, column 3 lands at Rect.x - 2.1 + 2.8 = Rect.x + 0.7. When
				// the half-second move ends, iTween calls Jude on this object.
				iTween.MoveTo(m_rD1[m_rD1.Count - 1], iTween.Hash("x", m_rotation.transform.Find("L").Find("Rect").position.x -
					2.1f, "y", m_rotation.transform.Find("L").Find("Rect").position.y-1.05f, "easeType", "linear", "time", .5,
					"oncomplete", "Jude", "onCompleteTarget", this.gameObject));
			}
			else
			{
				m_rD1[m_rD1.Count - 1].transform.SetParent(m_rotation.transform.Find("R"));
				iTween.MoveTo(m_rD1[m_rD1.Count - 1], iTween.Hash("x", m_rotation.transform.Find("R").Find("Rect").transform.position.x -2.1f,
					"y", m_rotation.transform.Find("R").Find("Rect").transform.position.y-1.05f, "easeType", "linear", "time", .5, 
					"oncomplete", "Jude", "onCompleteTarget", this.gameObject));
			}

		}
		// Columns 2 to 4 repeat the column-1 steps with their own lists and x offsets of 1.4, 2.8
		// and 4.2.
		if (sender == m_rUp2[0])
		{
			m_rD2.Add(m_rUp2[1]);
			m_rUp2.Remove(m_rUp2[1]);
			if (m_rUp2.Count < 2)
			{
				m_rUp2[0].SetActive(false);
			}
			m_rD2[m_rD2.Count - 1].GetComponent<PolygonCollider2D>().enabled = true;
			m_rD2[m_rD2.Count - 1].GetComponent<OnMouseAction>().enabled = true;
			if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
			{
				m_rD2[m_rD2.Count - 1].transform.SetParent(m_rotation.transform.Find("L"));
				iTween.MoveTo(m_rD2[m_rD2.Count - 1], iTween.Hash("x", m_rotation.transform.Find("L").Find("Rect").position.x - 2.1f + 1.4f,
					"y", m_rotation.transform.Find("L").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
			}
			else
			{
				m_rD2[m_rD2.Count - 1].transform.SetParent(m_rotation.transform.Find("R"));
				iTween.MoveTo(m_rD2[m_rD2.Count - 1], iTween.Hash("x", m_rotation.transform.Find("R").Find("Rect").position.x - 2.1f + 1.4f,
					"y", m_rotation.transform.Find("R").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
			}
		}
		if (sender == m_rUp3[0])
		{
			m_rD3.Add(m_rUp3[1]);
			m_rUp3.Remove(m_rUp3[1]);
			if (m_rUp3.Count < 2)
			{
				m_rUp3[0].SetActive(false);
			}
			m_rD3[m_rD3.Count - 1].GetComponent<PolygonCollider2D>().enabled = true;
			m_rD3[m_rD3.Count - 1].GetComponent<OnMouseAction>().enabled = true;
			if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
			{
				m_rD3[m_rD3.Count - 1].transform.SetParent(m_rotation.transform.Find("L"));
				iTween.MoveTo(m_rD3[m_rD3.Count - 1], iTween.Hash("x", m_rotation.transform.Find("L").Find("Rect").position.x - 2.1f + 2.8f,
					"y", m_rotation.transform.Find("L").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
			}
			else
			{
				m_rD3[m_rD3.Count - 1].transform.SetParent(m_rotation.transform.Find("R"));
				iTween.MoveTo(m_rD3[m_rD3.Count - 1], iTween.Hash("x", m_rotation.transform.Find("R").Find("Rect").position.x -2.1f + 2.8f,
					"y", m_rotation.transform.Find("R").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
			}
		}
		if (sender == m_rUp4[0])
		{
			m_rD4.Add(m_rUp4[1]);
			m_rUp4.Remove(m_rUp4[1]);
			if (m_rUp4.Count < 2)
			{
				m_rUp4[0].SetActive(false);
			}
			m_rD4[m_rD4.Count - 1].GetComponent<PolygonCollider2D>().enabled = true;
			m_rD4[m_rD4.Count - 1].GetComponent<OnMouseAction>().enabled = true;
			if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
			{
				m_rD4[m_rD4.Count - 1].transform.SetParent(m_rotation.transform.Find("L"));
				iTween.MoveTo(m_rD4[m_rD4.Count - 1], iTween.Hash("x", m_rotation.transform.Find("L").Find("Rect").position.x - 2.1f+4.2f,
					"y", m_rotation.transform.Find("L").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
			}
			else
			{
				m_rD4[m_rD4.Count - 1].transform.SetParent(m_rotation.transform.Find("R"));
				iTween.MoveTo(m_rD4[m_rD4.Count - 1], iTween.Hash("x", m_rotation.transform.Find("R").Find("Rect").position.x -2.1f+4.2f,
					"y", m_rotation.transform.Find("R").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
			}
		}

		// A click on a placed piece is matched against each column's pan list; the piece returns
		// to the end of that column's tray list.
		for (int i = 0; i < m_rD1.Count; i++)
		{
			if (sender == m_rD1[i])
			{
				m_rUp1.Add(m_rD1[i]);
				m_rD1.Remove(m_rD1[i]);
				// Shows the button again in case this column had been emptied.
				m_rUp1[0].SetActive(true);
				// Pieces back in the tray lose their collider and OnMouseAction, so only the
				// button moves them again.
				m_rUp1[m_rUp1.Count - 1].GetComponent<PolygonCollider2D>().enabled = false;
				m_rUp1[m_rUp1.Count - 1].GetComponent<OnMouseAction>().enabled = false;
				// Reparenting to m_parent detaches the piece from the pan, so it no longer turns
				// with the beam and is removed with this round's tray objects.
				m_rUp1[m_rUp1.Count - 1].transform.SetParent(m_parent.transform);
				// The return target is the column's tray spot: x of -6.2 or 2 plus the column
				// offset, and y 0.58 above the bar, the same spot the Scene methods use.
				if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
				{
					iTween.MoveTo(m_rUp1[m_rUp1.Count - 1], iTween.Hash("x", -6.2f, "y", m_LvTiao.transform.position.y + .58f,
						"easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
				}
				else
				{
					iTween.MoveTo(m_rUp1[m_rUp1.Count - 1], iTween.Hash("x", 2f, "y", m_LvTiao.transform.position.y + .58f,
						"easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
				}


			}
		}
		// Columns 2 to 4 repeat the column-1 return with offsets 1.4, 2.8 and 4.2.
		for (int i = 0; i < m_rD2.Count; i++)
		{
			if (sender == m_rD2[i])
			{
				m_rUp2.Add(m_rD2[i]);
				m_rD2.Remove(m_rD2[i]);
				m_rUp2[0].SetActive(true);
				m_rUp2[m_rUp2.Count - 1].GetComponent<PolygonCollider2D>().enabled = false;
				m_rUp2[m_rUp2.Count - 1].GetComponent<OnMouseAction>().enabled = false;
				m_rUp2[m_rUp2.Count - 1].transform.SetParent(m_parent.transform);
				if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
				{
					iTween.MoveTo(m_rUp2[m_rUp2.Count - 1], iTween.Hash("x", -6.2f+1.4f, "y", m_LvTiao.transform.position.y + .58f, 
						"easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
				}
				else
				{
					iTween.MoveTo(m_rUp2[m_rUp2.Count - 1], iTween.Hash("x", 2f+1.4f, "y", m_LvTiao.transform.position.y + .58f,
					"easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
				}

			}
		}
		for (int i = 0; i < m_rD3.Count; i++)
		{
			if (sender == m_rD3[i])
			{
				m_rUp3.Add(m_rD3[i]);
				m_rD3.Remove(m_rD3[i]);
				m_rUp3[0].SetActive(true);
				m_rUp3[m_rUp3.Count - 1].GetComponent<PolygonCollider2D>().enabled = false;
				m_rUp3[m_rUp3.Count - 1].GetComponent<OnMouseAction>().enabled = false;
				m_rUp3[m_rUp3.Count - 1].transform.SetParent(m_parent.transform);
				if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
				{
					iTween.MoveTo(m_rUp3[m_rUp3.Count - 1], iTween.Hash("x", -6.2f + 2.8f, "y", m_LvTiao.transform.position.y + .58f, 
						"easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
				}
				else
				{
					iTween.MoveTo(m_rUp3[m_rUp3.Count - 1], iTween.Hash("x", 2f + 2.8f, "y", m_LvTiao.transform.position.y + .58f,
					"easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
				}
			}
		}
		for (int i = 0; i < m_rD4.Count; i++)
		{
			if (sender == m_rD4[i])
			{
				m_rUp4.Add(m_rD4[i]);
				m_rD4.Remove(m_rD4[i]);
				m_rUp4[0].SetActive(true);
				m_rUp4[m_rUp4.Count - 1].GetComponent<PolygonCollider2D>().enabled = false;
				m_rUp4[m_rUp4.Count - 1].GetComponent<OnMouseAction>().enabled = false;
				m_rUp4[m_rUp4.Count - 1].transform.SetParent(m_parent.transform);
				if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
				{
					iTween.MoveTo(m_rUp4[m_rUp4.Count - 1], iTween.Hash("x", -6.2f + 4.2f, "y", m_LvTiao.transform.position.y + .58f, 
						"easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
				}
				else
				{
					iTween.MoveTo(m_rUp4[m_rUp4.Count - 1], iTween.Hash("x", 2f+ 4.2f, "y", m_LvTiao.transform.position.y + .58f,
						"easeType", "linear", "time", .5, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the round for the current m_currentTest. Destroying m_parent and m_rotation removes
	/// the trays, the ok object, the beam and every piece on it. The lists are cleared so they hold
	/// no references to destroyed objects before BuildSectionUI refills them.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		Destroy(m_rotation);
		m_rUp1.Clear();
		m_rUp2.Clear();
		m_rUp3.Clear();
		m_rUp4.Clear();
		m_rD1.Clear();
		m_rD2.Clear();
		m_rD3.Clear();
		m_rD4.Clear();
		m_lD1.Clear();
		m_lD2.Clear();
		m_lD3.Clear();
		m_lD4.Clear();

		BuildSectionUI();
		// Input reopens only after the new layout exists.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Discards the player's moves and rebuilds the same round; on tablets the confirm button is
	/// first switched off through ChangeiOSConfirmButton.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Reports the round. A balance advances m_currentTest and passes the new progress fraction to
	/// the status bar; anything else reports failure and keeps the same round.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive (true);
		if (m_currentTestIsCorrect)
		{
			++m_currentTest;
			// Both values are cast to float so the fraction is not cut to 0 by integer division;
			// for example, a balanced round 2 makes m_currentTest 3 and the checkpoint 3/7 ≈ 0.43.
			float checkpoint = (float)m_currentTest /(float)(m_maxTest);
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(checkpoint);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	/// <summary>
	/// Runs when a piece's move ends. It sums the values of the preset pieces into L and of the
	/// player's pieces into R, tilts the beam by how far they differ and stores whether they match.
	/// After the tilt has had time to finish, it updates the line1 markers and reopens input.
	/// </summary>
	private IEnumerator Jude()
	{
		// L always holds the preset side and R the player side, whichever physical pan they sit
		// on.
		float L=0, R=0;
		// The outer loop repeats the sums four times, so L and R are each four times the pan
		// totals. The comparison and the ratio used for the tilt come out the same as with single
		// totals.
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < m_lD1.Count; j++)
			{
				// A piece's value is its name, which the Scene methods set to 1, 0.5 or 0.25.
				L = L + float.Parse(m_lD1[j].name);
			}
			for (int j = 0; j < m_lD2.Count; j++)
			{
				L = L + float.Parse(m_lD2[j].name);
			}
			for (int j = 0; j < m_lD3.Count; j++)
			{
				L = L + float.Parse(m_lD3[j].name);
			}
			for (int j = 0; j < m_lD4.Count; j++)
			{
				L = L + float.Parse(m_lD4[j].name);
			}
			for (int j = 0; j < m_rD1.Count; j++)
			{
				R = R + float.Parse(m_rD1[j].name);
			}
			for (int j = 0; j < m_rD2.Count; j++)
			{
				R = R + float.Parse(m_rD2[j].name);
			}
			for (int j = 0; j < m_rD3.Count; j++)
			{
				R = R + float.Parse(m_rD3[j].name);
			}
			for (int j = 0; j < m_rD4.Count; j++)
			{
				R = R + float.Parse(m_rD4[j].name);
			}
		}

		// Preset side heavier.
		if (L > R)
		{
			m_currentTestIsCorrect = false;
			// In the mirrored level-0 layout the player's pan is L, so the angle is scaled by the
			// player sum R.
			if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
			{
				p_beaconMiddle.transform.position =new Vector3(1.6f, 0, 0);
				// Here R - L is negative, so h is negative; for example, presets 2 and player 1
				// give 15/1*(1-2) = -15. With an empty player pan, R is 0 and 15/R is infinite,
				// giving an infinitely negative value that the clamp turns into -15.
				float h = 15 / R * (R - L);
				// Clamps the tilt to the same ±15 degree range the round starts at.
				if (h < -15)
				{
					h = -15;
				}
				if (h > 15)
				{
					h = 15;
				}
				iTween.RotateTo(m_rotation, iTween.Hash("z", h, "easeType", "linear", "time", .5));
			}
			else
			{
				// Otherwise the preset pan is L. For example, L 3 and R 1 give 15/3*(3-1) = 10
				// degrees; L is never 0 here because it is the larger sum.
				p_beaconMiddle.transform.position = new Vector3(-6.3f, 0, 0);
				float h = 15 / L * (L - R);
				if (h < -15)
				{
					h = -15;
				}
				if (h > 15)
				{
					h = 15;
				}
				iTween.RotateTo(m_rotation, iTween.Hash ("z", h ,"easeType", "linear", "time", .5));
			}
			// The pans are turned back to level along with the beam.
			iTween.RotateTo(m_rotation.transform.Find("L").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", .5));
			iTween.RotateTo(m_rotation.transform.Find("R").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", .5));
		}
		else if (L < R)
		{
			// Player side heavier; the same two formulas are reused with the layouts' roles
			// swapped.
			m_currentTestIsCorrect = false;
			if (m_currentLevel == 0 && (float)m_currentTest / (float)m_maxTest < 0.5f)
			{
				p_beaconMiddle.transform.position = new Vector3(-6.3f, 0, 0);
				// Here R > L ≥ 0, so R is positive and the angle is positive; for example, L 1 and
				// R 2 give 15/2*1 = 7.5.
				float h = 15 / R * (R - L);
				if (h < -15)
				{
					h = -15;
				}
				if (h > 15)
				{
					h = 15;
				}
				iTween.RotateTo (m_rotation, iTween.Hash ("z", h ,"easeType", "linear", "time", .5));
			}
			else
			{
				p_beaconMiddle.transform.position = new Vector3(1.6f, 0, 0);
				// L is positive in this branch because levels 1 to 3 and level 0's later rounds
				// always roll at least one preset. For example, L 1 and R 4 give 15*(1-4) = -45,
				// which is clamped to -15.
				float h = 15 / L * (L - R);
				if (h < -15)
				{
					h = -15;
				}
				if (h > 15)
				{
					h = 15;
				}
				iTween.RotateTo(m_rotation, iTween.Hash("z", h, "easeType", "linear", "time", .5));
			}
			iTween.RotateTo(m_rotation.transform.Find("L").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", .5));
			iTween.RotateTo(m_rotation.transform.Find("R").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", .5));
		}
		else if (L == R)
		{
			// Equal sums are the only result that marks the round correct. The values 1, 0.5 and
			// 0.25 are exact in binary floating point, so equal totals compare equal.
			m_currentTestIsCorrect = true;
			iTween.RotateTo(m_rotation, iTween.Hash("z", 0, "easeType", "linear", "time", .5));
			iTween.RotateTo(m_rotation.transform.Find("L").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", .5));
			iTween.RotateTo(m_rotation.transform.Find("R").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", .5));
		}

		// Waits 0.55 s, just past the 0.5 s rotation, before touching the markers and reopening
		// input.
		yield return new WaitForSeconds(.55f);
		// On each player pan list only the last piece shows line1.
		for (int i = 0; i < m_rD1.Count; i++)
		{
			if (i == m_rD1.Count - 1)
			{
				m_rD1[i].transform.Find("line1").gameObject.SetActive(true);
			}
			else
			{
				m_rD1[i].transform.Find("line1").gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < m_rD2.Count; i++)
		{
			if (i == m_rD2.Count - 1)
			{
				m_rD2[i].transform.Find("line1").gameObject.SetActive(true);
			}
			else
			{
				m_rD2[i].transform.Find("line1").gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < m_rD3.Count; i++)
		{
			if (i == m_rD3.Count - 1)
			{
				m_rD3[i].transform.Find("line1").gameObject.SetActive(true);
			}
			else
			{
				m_rD3[i].transform.Find("line1").gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < m_rD4.Count; i++)
		{
			if (i == m_rD4.Count - 1)
			{
				m_rD4[i].transform.Find("line1").gameObject.SetActive(true);
			}
			else
			{
				m_rD4[i].transform.Find("line1").gameObject.SetActive(false);
			}
		}
		// The same rule applies on the tray lists, skipping index 0, which is the button.
		for (int i = 0; i < m_rUp1.Count; i++)
		{
			if (i > 0)
			{
				if (i == m_rUp1.Count - 1)
				{
					m_rUp1[i].transform.Find("line1").gameObject.SetActive(true);
				}
				else
				{
					m_rUp1[i].transform.Find("line1").gameObject.SetActive(false);
				}
			}
		}
		for (int i = 0; i < m_rUp2.Count; i++)
		{
			if (i > 0)
			{
				if (i == m_rUp2.Count - 1)
				{
					m_rUp2[i].transform.Find("line1").gameObject.SetActive(true);
				}
				else
				{
					m_rUp2[i].transform.Find("line1").gameObject.SetActive(false);
				}
			}
		}
		for (int i = 0; i < m_rUp3.Count; i++)
		{
			if (i > 0)
			{
				if (i == m_rUp3.Count - 1)
				{
					m_rUp3[i].transform.Find("line1").gameObject.SetActive(true);
				}
				else
				{
					m_rUp3[i].transform.Find("line1").gameObject.SetActive(false);
				}
			}
		}
		for (int i = 0; i < m_rUp4.Count; i++)
		{
			if (i > 0)
			{
				if (i == m_rUp4.Count - 1)
				{
					m_rUp4[i].transform.Find("line1").gameObject.SetActive(true);
				}
				else
				{
					m_rUp4[i].transform.Find("line1").gameObject.SetActive(false);
				}
			}
		}
		// Forces the pans exactly level after the rotations.
		m_rotation.transform.Find("L").eulerAngles = Vector3.zero;
		m_rotation.transform.Find("R").eulerAngles = Vector3.zero;

		// Reopens the input that MouseDown closed.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Level 0 puts one whole piece in each tray column and m_Num[m_currentTest] whole presets, one
	/// per slot. Below 0.5, h puts the tray at x -6.2 and the presets on R starting at x 2;
	/// otherwise the sides are reversed.
	/// </summary>
	private void Scene1()
	{
		// Progress fraction; for example, 2/7 ≈ 0.29 for round 2, which picks the mirrored layout.
		float h = (float)m_currentTest / (float)m_maxTest;
		// Index 1 in each tray list is the piece, because index 0 is already the button from
		// BuildSectionUI.
		m_rUp1.Add(Instantiate(m_onePrefab));
		m_rUp1[1].name = "1";
		m_rUp1[1].transform.SetParent(m_parent.transform);
		// The y is 0.58 above the tray bar, and x steps by 1.4 per column.
		m_rUp1[1].transform.position = new Vector3(h<0.5f?-6.2f : 2f, m_LvTiao.transform.position.y + .58f);

		m_rUp2.Add(Instantiate(m_onePrefab));
		m_rUp2[1].name = "1";
		m_rUp2[1].transform.SetParent(m_parent.transform);
		m_rUp2[1].transform.position = new Vector3((h < 0.5f ? -6.2f : 2f)+1.4f, m_LvTiao.transform.position.y + .58f);

		m_rUp3.Add(Instantiate(m_onePrefab));
		m_rUp3[1].name = "1";
		m_rUp3[1].transform.SetParent(m_parent.transform);
		m_rUp3[1].transform.position = new Vector3((h < 0.5f ? -6.2f : 2f)+2.8f, m_LvTiao.transform.position.y + .58f);

		m_rUp4.Add(Instantiate(m_onePrefab));
		m_rUp4[1].name = "1";
		m_rUp4[1].transform.SetParent(m_parent.transform);
		m_rUp4[1].transform.position = new Vector3((h < 0.5f ? -6.2f : 2f)+4.2f, m_LvTiao.transform.position.y + .58f);


		// One preset per list, with slot i at x base + 1.4*i; for example, m_Num 3 fills m_lD1 to
		// m_lD3 at 2, 3.4 and 4.8 in the mirrored layout.
		for (int i = 0; i < m_Num[m_currentTest]; i++)
		{
			if (i == 0)
			{
				m_lD1.Add(Instantiate(m_onePrefab));
				m_lD1[0].name = "1";
				m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
				if (h < 0.5f)
				{
					// Presets go on the pan opposite the player's, which is R in the mirrored
					// layout.
					m_lD1[0].transform.SetParent(m_rotation.transform.Find("R"));
				}
				else
				{
					m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));
				}
				// The y is the negative of the tray pieces' y. It reads m_rUp1[1], so column 1's
				// tray piece must already exist.
				m_lD1[0].transform.position = new Vector3((h < 0.5f ? 2f : -6.2f) + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 1)
			{
				m_lD2.Add(Instantiate(m_onePrefab));
				m_lD2[0].name = "1";
				m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
				if (h < 0.5f)
				{
					m_lD2[0].transform.SetParent(m_rotation.transform.Find("R"));
				}
				else
				{
					m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));
				}
				m_lD2[0].transform.position = new Vector3((h < 0.5f ? 2f : -6.2f) + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 2)
			{
				m_lD3.Add(Instantiate(m_onePrefab));
				m_lD3[0].name = "1";
				m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
				if (h < 0.5f)
				{
					m_lD3[0].transform.SetParent(m_rotation.transform.Find("R"));
				}
				else
				{
					m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));
				}
				m_lD3[0].transform.position = new Vector3((h < 0.5f ? 2f : -6.2f) + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 3)
			{
				m_lD4.Add(Instantiate(m_onePrefab));
				m_lD4[0].name = "1";
				m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
				if (h < 0.5f)
				{
					m_lD4[0].transform.SetParent(m_rotation.transform.Find("R"));
				}
				else
				{
					m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));
				}
				m_lD4[0].transform.position = new Vector3((h < 0.5f ? 2f : -6.2f) + i * 1.4f, -m_rUp1[1].transform.position.y);
			}

		}
	}
	/// <summary>
	/// Level 1 puts m_Num halves on L as presets, and the tray holds halves. In rounds 0 to 3 every
	/// column has two halves; in rounds 4 to 6 column 1 has one half and columns 2 to 4 a whole
	/// each. Presets total 0.5 to 2, so either tray can match them.
	/// </summary>
	private void Scene2()
	{
		m_rUp1.Add(Instantiate(m_halfPrefab));
		m_rUp1[1].name = "0.5";
		m_rUp1[1].transform.SetParent(m_parent.transform);
		m_rUp1[1].transform.position = new Vector3(2f, m_LvTiao.transform.position.y + .58f);
		// The second half in a column is turned 180 degrees with line1 shown, and sits on the same
		// spot as the first.
		if ((float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp1.Add(Instantiate(m_halfPrefab));
			m_rUp1[2].name = "0.5";
			m_rUp1[2].transform.Find("line1").gameObject.SetActive(true);
			m_rUp1[2].transform.eulerAngles = new Vector3(0, 0, 180);
			m_rUp1[2].transform.SetParent(m_parent.transform);
			m_rUp1[2].transform.position = new Vector3(2f, m_LvTiao.transform.position.y + .58f);
		}

		if ((float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp2.Add(Instantiate(m_halfPrefab));
			m_rUp2[1].name = "0.5";
			m_rUp2[1].transform.SetParent(m_parent.transform);
			m_rUp2[1].transform.position = new Vector3(2f+1.4f, m_LvTiao.transform.position.y + .58f);
			m_rUp2.Add(Instantiate(m_halfPrefab));
			m_rUp2[2].name = "0.5";
			m_rUp2[2].transform.Find("line1").gameObject.SetActive(true);
			m_rUp2[2].transform.eulerAngles = new Vector3(0, 0, 180);
			m_rUp2[2].transform.SetParent(m_parent.transform);
			m_rUp2[2].transform.position = new Vector3(2f + 1.4f, m_LvTiao.transform.position.y + .58f);
		}
		else
		{
			// Later rounds replace the two halves with one whole piece in columns 2 to 4.
			m_rUp2.Add(Instantiate(m_onePrefab));
			m_rUp2[1].name = "1";
			m_rUp2[1].transform.SetParent(m_parent.transform);
			m_rUp2[1].transform.position = new Vector3(2f+1.4f, m_LvTiao.transform.position.y + .58f);
		}

		if ((float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp3.Add(Instantiate(m_halfPrefab));
			m_rUp3[1].name = "0.5";
			m_rUp3[1].transform.SetParent(m_parent.transform);
			m_rUp3[1].transform.position = new Vector3(2f+2.8f, m_LvTiao.transform.position.y + .58f);
			m_rUp3.Add(Instantiate(m_halfPrefab));
			m_rUp3[2].name = "0.5";
			m_rUp3[2].transform.Find("line1").gameObject.SetActive(true);
			m_rUp3[2].transform.eulerAngles = new Vector3(0, 0, 180);
			m_rUp3[2].transform.SetParent(m_parent.transform);
			m_rUp3[2].transform.position = new Vector3(2f + 2.8f, m_LvTiao.transform.position.y + .58f);
		}
		else
		{
			m_rUp3.Add(Instantiate(m_onePrefab));
			m_rUp3[1].name = "1";
			m_rUp3[1].transform.SetParent(m_parent.transform);
			m_rUp3[1].transform.position = new Vector3(2f+2.8f, m_LvTiao.transform.position.y + .58f);
		}

		if ((float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp4.Add(Instantiate(m_halfPrefab));
			m_rUp4[1].name = "0.5";
			m_rUp4[1].transform.SetParent(m_parent.transform);
			m_rUp4[1].transform.position = new Vector3(2f + 4.2f, m_LvTiao.transform.position.y + .58f);
			m_rUp4.Add(Instantiate(m_halfPrefab));
			m_rUp4[2].name = "0.5";
			m_rUp4[2].transform.Find("line1").gameObject.SetActive(true);
			m_rUp4[2].transform.eulerAngles = new Vector3(0, 0, 180);
			m_rUp4[2].transform.SetParent(m_parent.transform);
			m_rUp4[2].transform.position = new Vector3(2f + 4.2f, m_LvTiao.transform.position.y + .58f);
		}
		else
		{
			m_rUp4.Add(Instantiate(m_onePrefab));
			m_rUp4[1].name = "1";
			m_rUp4[1].transform.SetParent(m_parent.transform);
			m_rUp4[1].transform.position = new Vector3(2 + 4.2f,m_LvTiao.transform.position.y + .58f);
		}


		// Half presets always go on L from x -6.2, since only level 0 mirrors.
		for (int i = 0; i < m_Num[m_currentTest]; i++)
		{
			if (i == 0)
			{
				m_lD1.Add(Instantiate(m_halfPrefab));
				m_lD1[0].name = "0.5";
				m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD1[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 1)
			{
				m_lD2.Add(Instantiate(m_halfPrefab));
				m_lD2[0].name = "0.5";
				m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
					m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD2[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 2)
			{
				m_lD3.Add(Instantiate(m_halfPrefab));
				m_lD3[0].name = "0.5";
				m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
					m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD3[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 3)
			{
				m_lD4.Add(Instantiate(m_halfPrefab));
				m_lD4[0].name = "0.5";
				m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
					m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD4[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}

		}
	}
	/// <summary>
	/// Level 2 presets combine m_Num wholes and m_Num1 halves on L. Tray column 1 has one half, and
	/// columns 2 to 4 have a half each in rounds 0 to 3 and a whole each in rounds 4 to 6. That
	/// gives tray totals of 2 and 3.5 against preset totals of at most 2.
	/// </summary>
	private void Scene3()
	{
		m_rUp1.Add(Instantiate(m_halfPrefab));
		m_rUp1[1].name = "0.5";
		m_rUp1[1].transform.SetParent(m_parent.transform);
		m_rUp1[1].transform.position = new Vector3(2f, m_LvTiao.transform.position.y + .58f);
		if ((float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp2.Add(Instantiate(m_halfPrefab));
			m_rUp2[1].name = "0.5";
			m_rUp2[1].transform.SetParent(m_parent.transform);
			m_rUp2[1].transform.position = new Vector3(2f + 1.4f, m_LvTiao.transform.position.y + .58f);
		}
		else
		{
			m_rUp2.Add(Instantiate(m_onePrefab));
			m_rUp2[1].name = "1";
			m_rUp2[1].transform.SetParent(m_parent.transform);
			m_rUp2[1].transform.position = new Vector3(2f + 1.4f, m_LvTiao.transform.position.y + .58f);
		}

		if ((float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp3.Add(Instantiate(m_halfPrefab));
			m_rUp3[1].name = "0.5";
			m_rUp3[1].transform.SetParent(m_parent.transform);
			m_rUp3[1].transform.position = new Vector3(2f + 2.8f, m_LvTiao.transform.position.y + .58f);
		}
		else
		{
			m_rUp3.Add(Instantiate(m_onePrefab));
			m_rUp3[1].name = "1";
			m_rUp3[1].transform.SetParent(m_parent.transform);
			m_rUp3[1].transform.position = new Vector3(2 + 2.8f, m_LvTiao.transform.position.y + .58f);
		}

		if ((float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			m_rUp4.Add(Instantiate(m_halfPrefab));
			m_rUp4[1].name = "0.5";
			m_rUp4[1].transform.SetParent(m_parent.transform);
			m_rUp4[1].transform.position = new Vector3(2 + 4.2f, m_LvTiao.transform.position.y + .58f);
		}
		else
		{
			m_rUp4.Add(Instantiate(m_onePrefab));
			m_rUp4[1].name = "1";
			m_rUp4[1].transform.SetParent(m_parent.transform);
			m_rUp4[1].transform.position = new Vector3(2 + 4.2f, m_LvTiao.transform.position.y + .58f);
		}

		// Whole presets take the first m_Num slots.
		for (int i = 0; i < m_Num[m_currentTest]; i++)
		{
			if (i == 0)
			{
				m_lD1.Add(Instantiate(m_onePrefab));
				m_lD1[0].name = "1";
				m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD1[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 1)
			{
				m_lD2.Add(Instantiate(m_onePrefab));
				m_lD2[0].name = "1";
				m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD2[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 2)
			{
				m_lD3.Add(Instantiate(m_onePrefab));
				m_lD3[0].name = "1";
				m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD3[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 3)
			{
				m_lD4.Add(Instantiate(m_onePrefab));
				m_lD4[0].name = "1";
				m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD4[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}

		}
		// Each half takes the first empty slot, so one whole and two halves give slots of 1, 0.5
		// and 0.5. A half would be skipped if every slot were full, but the rolls allow at most
		// three presets here.
		for (int i = 0; i < m_Num1[m_currentTest]; i++)
		{
			if (m_lD1.Count < 1)
			{
				m_lD1.Add(Instantiate(m_halfPrefab));
				m_lD1[0].name = "0.5";
				m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD1[0].transform.position = new Vector3(-6.2f, -m_rUp1[1].transform.position.y);
			}
			else if (m_lD2.Count < 1)
			{
				m_lD2.Add(Instantiate(m_halfPrefab));
				m_lD2[0].name = "0.5";
				m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD2[0].transform.position = new Vector3(-6.2f + 1.4f, -m_rUp1[1].transform.position.y);
			}
			else if (m_lD3.Count < 1)
			{
				m_lD3.Add(Instantiate(m_halfPrefab));
				m_lD3[0].name = "0.5";
				m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD3[0].transform.position = new Vector3(-6.2f + 2.8f, -m_rUp1[1].transform.position.y);
			}
			else if (m_lD4.Count < 1)
			{
				m_lD4.Add(Instantiate(m_halfPrefab));
				m_lD4[0].name = "0.5";
				m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD4[0].transform.position = new Vector3(-6.2f + 4.2f, -m_rUp1[1].transform.position.y);
			}

		}
	}
	/// <summary>
	/// Level 3 and any higher level put m_Num wholes, then m_Num1 halves, then m_Num2 quarters on
	/// L, each in the next empty slot. In rounds 0 to 3 every tray column holds four quarters; in
	/// rounds 4 to 6 column 1 holds three quarters and columns 2 to 4 a whole each.
	/// </summary>
	private void Scene4()
	{
		if ((float)m_currentTest / (float)m_maxTest < 0.5f)
		{
			// Each pass adds one quarter to every column, rotated 0, -90, -180 and -270 degrees,
			// so the four share one spot.
			for (int i = 0; i < 4; i++)
			{
				m_rUp1.Add(Instantiate(m_quarterPrefab));
				m_rUp1[m_rUp1.Count - 1].name = "0.25";
				m_rUp1[m_rUp1.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
				m_rUp1[m_rUp1.Count - 1].transform.Find("line1").gameObject.SetActive(false);
				m_rUp1[m_rUp1.Count - 1].transform.SetParent(m_parent.transform);
				m_rUp1[m_rUp1.Count - 1].transform.position = new Vector3(2f, m_LvTiao.transform.position.y + .58f);

				m_rUp2.Add(Instantiate(m_quarterPrefab));
				m_rUp2[m_rUp2.Count - 1].name = "0.25";
				m_rUp2[m_rUp2.Count - 1].transform.Find("line1").gameObject.SetActive(false);
				m_rUp2[m_rUp2.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
				m_rUp2[m_rUp2.Count - 1].transform.SetParent(m_parent.transform);
				m_rUp2[m_rUp2.Count - 1].transform.position = new Vector3(2f + 1.4f, m_LvTiao.transform.position.y + .58f);

				m_rUp3.Add(Instantiate(m_quarterPrefab));
				m_rUp3[m_rUp3.Count - 1].name = "0.25";
				m_rUp3[m_rUp3.Count - 1].transform.Find("line1").gameObject.SetActive(false);
				m_rUp3[m_rUp3.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
				m_rUp3[m_rUp3.Count - 1].transform.SetParent(m_parent.transform);
				m_rUp3[m_rUp3.Count - 1].transform.position = new Vector3(2f + 2.8f, m_LvTiao.transform.position.y + .58f);

				m_rUp4.Add(Instantiate(m_quarterPrefab));
				m_rUp4[m_rUp4.Count - 1].name = "0.25";
				m_rUp4[m_rUp4.Count - 1].transform.Find("line1").gameObject.SetActive(false);
				m_rUp4[m_rUp4.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
				m_rUp4[m_rUp4.Count - 1].transform.SetParent(m_parent.transform);
				m_rUp4[m_rUp4.Count - 1].transform.position = new Vector3(2f + 4.2f, m_LvTiao.transform.position.y + .58f);
			}
			// line1 is shown only on each column's last quarter.
			m_rUp4[m_rUp4.Count - 1].transform.Find("line1").gameObject.SetActive(true);
			m_rUp3[m_rUp3.Count - 1].transform.Find("line1").gameObject.SetActive(true);
			m_rUp2[m_rUp2.Count - 1].transform.Find("line1").gameObject.SetActive(true);
			m_rUp1[m_rUp1.Count - 1].transform.Find("line1").gameObject.SetActive(true);
		}
		else
		{
			// Three quarters make 0.75 in column 1; with three wholes the tray totals 3.75.
			for (int i = 0; i < 3; i++)
			{
				m_rUp1.Add(Instantiate(m_quarterPrefab));
				m_rUp1[m_rUp1.Count - 1].name = "0.25";
				m_rUp1[m_rUp1.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
				m_rUp1[m_rUp1.Count - 1].transform.SetParent(m_parent.transform);
				m_rUp1[m_rUp1.Count - 1].transform.position = new Vector3(2f, m_LvTiao.transform.position.y + .58f);
			}
			m_rUp1[m_rUp1.Count - 1].transform.Find("line1").gameObject.SetActive(true);


			// Whole pieces for columns 2 to 4 go at index 1, after the button.
			m_rUp2.Add(Instantiate(m_onePrefab));
			m_rUp2[1].name = "1";
			m_rUp2[1].transform.SetParent(m_parent.transform);
			m_rUp2[1].transform.position = new Vector3(2f + 1.4f, m_LvTiao.transform.position.y + .58f);

			m_rUp3.Add(Instantiate(m_onePrefab));
			m_rUp3[1].name = "1";
			m_rUp3[1].transform.SetParent(m_parent.transform);
			m_rUp3[1].transform.position = new Vector3(2f + 2.8f, m_LvTiao.transform.position.y + .58f);

			m_rUp4.Add(Instantiate(m_onePrefab));
			m_rUp4[1].name = "1";
			m_rUp4[1].transform.SetParent(m_parent.transform);
			m_rUp4[1].transform.position = new Vector3(2f + 4.2f, m_LvTiao.transform.position.y + .58f);
		}

		// Whole presets come first, then halves and quarters fill the remaining slots.
		for (int i = 0; i < m_Num[m_currentTest]; i++)
		{
			if (i == 0)
			{
				m_lD1.Add(Instantiate(m_onePrefab));
				m_lD1[0].name = "1";
				m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD1[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 1)
			{
				m_lD2.Add(Instantiate(m_onePrefab));
				m_lD2[0].name = "1";
				m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD2[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 2)
			{
				m_lD3.Add(Instantiate(m_onePrefab));
				m_lD3[0].name = "1";
				m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD3[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
			if (i == 3)
			{
				m_lD4.Add(Instantiate(m_onePrefab));
				m_lD4[0].name = "1";
				m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD4[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
			}
		}
		// Halves take the first empty slots after the wholes.
		for (int i = 0; i < m_Num1[m_currentTest]; i++)
		{
			if (m_lD1.Count < 1)
			{
				m_lD1.Add(Instantiate(m_halfPrefab));
				m_lD1[0].name = "0.5";
				m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD1[0].transform.position = new Vector3(-6.2f, -m_rUp1[1].transform.position.y);
			}
			else if (m_lD2.Count < 1)
			{
				m_lD2.Add(Instantiate(m_halfPrefab));
				m_lD2[0].name = "0.5";
				m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD2[0].transform.position = new Vector3(-6.2f + 1.4f, -m_rUp1[1].transform.position.y);
			}
			else if (m_lD3.Count < 1)
			{
				m_lD3.Add(Instantiate(m_halfPrefab));
				m_lD3[0].name = "0.5";
				m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD3[0].transform.position = new Vector3(-6.2f + 2.8f, -m_rUp1[1].transform.position.y);
			}
			else if (m_lD4.Count < 1)
			{
				m_lD4.Add(Instantiate(m_halfPrefab));
				m_lD4[0].name = "0.5";
				m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD4[0].transform.position = new Vector3(-6.2f + 4.2f, -m_rUp1[1].transform.position.y);
			}

		}
		// Quarters fill in after the halves; for example, rolls 1, 1, 2 give slots of 1, 0.5, 0.25
		// and 0.25, a total of 2.
		for (int i = 0; i < m_Num2[m_currentTest]; i++)
		{
			if (m_lD1.Count < 1)
			{
				m_lD1.Add(Instantiate(m_quarterPrefab));
				m_lD1[0].name = "0.25";
				m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD1[0].transform.position = new Vector3(-6.2f, -m_rUp1[1].transform.position.y);
			}
			else if (m_lD2.Count < 1)
			{
				m_lD2.Add(Instantiate(m_quarterPrefab));
				m_lD2[0].name = "0.25";
				m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD2[0].transform.position = new Vector3(-6.2f + 1.4f, -m_rUp1[1].transform.position.y);
			}
			else if (m_lD3.Count < 1)
			{
				m_lD3.Add(Instantiate(m_quarterPrefab));
				m_lD3[0].name = "0.25";
				m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD3[0].transform.position = new Vector3(-6.2f + 2.8f, -m_rUp1[1].transform.position.y);
			}
			else if (m_lD4.Count < 1)
			{
				m_lD4.Add(Instantiate(m_quarterPrefab));
				m_lD4[0].name = "0.25";
				m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
				m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
				m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));
				m_lD4[0].transform.position = new Vector3(-6.2f + 4.2f, -m_rUp1[1].transform.position.y);
			}

		}
	}
}
