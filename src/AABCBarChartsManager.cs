/*
 * Runs a seven-round bar-chart exercise with two difficulty levels. Start loads prefabs, fixes
 * their fonts, rolls all random round data once, then builds the scene for the current round. Each
 * round has six category counts, two of which are hidden. At level 0 the player draws the two
 * hidden bars by picking cells in a 6×10 grid. At level 1 the player types the two missing numbers
 * instead. MouseActions records the choices and starts a coroutine that checks them against the
 * rolled counts with animations, ending in Finish; NewTest tears the scene down and rebuilds it
 * from the same round data.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manager for the bar chart section.
/// </summary>
public class AABCBarChartsManager : SectionManager
{

	#region Prefabs
	/// <summary>
	/// Live scene objects made from the prefabs below. NewTest destroys them so the scene can be
	/// rebuilt.
	/// </summary>
	private GameObject m_coordinateAxis = null;
	private GameObject m_choiceSquare = null;
	private GameObject m_AnimalAndKind = null;
	private GameObject m_square = null;
	private GameObject m_choiceNum = null;
	private GameObject m_parent = null;
	private GameObject m_num = null;
	
	/// <summary>
	/// Assets loaded from the section's asset bundle. LoadFont and KindAnimation0/1 edit these
	/// loaded prefabs directly, so every instance made after an edit carries the change.
	/// </summary>
	private Sprite m_BGPrefab = null;
	private GameObject m_coordinateAxisPrefab = null;
	private GameObject m_choiceSquarePrefab = null;
	private GameObject m_AnimalAndKindPrefab = null;
	private GameObject m_squarePrefab = null;
	private GameObject m_choiceNumPrefab = null;
	private GameObject m_numPrefab = null;
	#endregion

	#region Instance members

	/// <summary>
	/// Index into m_kindNum and m_showCol for the round on screen. Only Finish advances it, and
	/// only after a correct answer, so a failed round is rebuilt with the same numbers.
	/// </summary>
	private int m_currentTest = 0;
	
	/// <summary>
	/// Grid cells of the first and second hidden column, in row order, so index i is the cell i
	/// rows up. At level 1 both lists hold every cell of all six columns.
	/// </summary>
	private List<GameObject> m_choiceSquareList0 = new List<GameObject>();
	private List<GameObject> m_choiceSquareList1 = new List<GameObject>();
	/// <summary>
	/// Border objects of the bar the player committed for each hidden column. The count is the
	/// chosen row index plus one.
	/// </summary>
	private List<GameObject> m_squareList0 = new List<GameObject>();
	private List<GameObject> m_squareList1 = new List<GameObject>();
	/// <summary>
	/// Squares spawned by KindAnimation0/1 for the true count of each hidden column. They are later
	/// parented to m_coordinateAxis, so destroying the axis removes them too.
	/// </summary>
	private List<GameObject> m_colorSquareList0 = new List<GameObject>();
	private List<GameObject> m_colorSquareList1 = new List<GameObject>();
	/// <summary>
	/// The two answer markers placed over the hidden table numbers at level 1, in sorted column
	/// order.
	/// </summary>
	private List<GameObject> m_choiceNumList = new List<GameObject>();
	
	/// <summary>
	/// Set by the checking coroutines just before Finish reads it. RedoCurrentTest clears it.
	/// </summary>
	private bool m_currentTestIsCorrect = false;

	/// <summary>
	/// While true, MouseActions ignores every event. It is set when an answer is committed and
	/// cleared by ChangeCollider or NewTest.
	/// </summary>
	private bool m_duringAnimation = false;
	
	private int m_currentLevel;
	/// <summary>
	/// For each round, six counts from UnityEngine.Random.Range(1, 10). Because the int overload
	/// excludes its upper bound, each count is 1 to 9 and always fits the ten-cell column.
	/// </summary>
	private List<int>[] m_kindNum;
	/// <summary>
	/// For each round, two distinct column indices from 0 to 5 marking the hidden categories.
	/// BuildSectionUI sorts them ascending, so index 0 is always the left one.
	/// </summary>
	private List<int>[] m_showCol;
	/// <summary>
	/// Number of level-1 answers committed this round, from 0 to 2. It picks which hidden slot the
	/// next answer fills.
	/// </summary>
	private int m_index = 0;

	/// <summary>
	/// Tablet only. The number button pressed down at level 1, so that only a release on that same
	/// button commits.
	/// </summary>
	private GameObject m_iosObj;
	/// <summary>
	/// Tablet only. The grid cell last entered at level 0, waiting for the confirm button. Its name
	/// is the row index of the bar top.
	/// </summary>
	private GameObject m_iosClick;
	
	#endregion
	
	/// <summary>
	/// Number of rounds. It sizes the random data arrays and is the divisor for progress.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// While true, the return, info and gold buttons are ignored and redo is blocked. It is raised
	/// together with m_duringAnimation.
	/// </summary>
	private bool m_controlRodo = false;
	
	// Use this for initialization
	private void Start ()
	{
		// DO NOT REMOVE THESE LINES.
		BuildCommonUI ();
		// Order matters. LoadFont edits the prefabs, so they must be loaded first.
		LoadAssetBundle (); LoadFont ();
		// All round data is rolled once here. BuildSectionUI indexes it by m_currentTest, so this
		// must run before any UI is built.
		InitGameVariables ();
		m_currentTest = 0;
		// Builds the first round. Later rounds are rebuilt through NewTest.
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
	
	/// <summary>
	/// Loads the prefabs from the corresponding asset bundle.
	/// </summary>
	protected override void LoadAssetBundle ()
	{	
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("Bg_section1");
		
		m_coordinateAxisPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_CoordinateAxis");

		m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section5_ChoiceSquare");

		m_AnimalAndKindPrefab = p_assetBundle.LoadAsset<GameObject> ("Section5_AnimalAndKind");

		m_squarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section5_Square");

		m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject> ("Section5_ChoiceNum");

		m_numPrefab = p_assetBundle.LoadAsset<GameObject> ("Section5_Num");
	}

	/// <summary>
	/// Loads the fonts.
	/// </summary>
	protected void LoadFont()
	{
		// Fonts are set on the prefabs rather than on instances, so every object spawned later
		// already uses the default Chinese font.
		Font font = ResourceManager.Instance.defaultChineseFont;
		
		m_coordinateAxisPrefab.transform.Find ("Xtext").GetComponent <TextMesh> ().font = font;
		// A TextMesh draws its glyphs from the font's material, so the renderer material is
		// swapped together with the font on every label.
		m_coordinateAxisPrefab.transform.Find ("Xtext").GetComponent <MeshRenderer> ().material = font.material;
		m_coordinateAxisPrefab.transform.Find ("Ytext").GetComponent <TextMesh> ().font = font;
		m_coordinateAxisPrefab.transform.Find ("Ytext").GetComponent <MeshRenderer> ().material = font.material;
		
		// The axis has eleven value labels, named "0" through "10".
		for (int i = 0; i < 11; i++)
		{
			m_coordinateAxisPrefab.transform.Find ("Num").Find(i.ToString ()).GetComponent <TextMesh> ().font = font;
			m_coordinateAxisPrefab.transform.Find ("Num").Find(i.ToString ()).GetComponent <MeshRenderer> ().material = font.material;
		}
		
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Bread").GetComponent <TextMesh> ().font = font;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Bread").GetComponent <MeshRenderer> ().material = font.material;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Ham").GetComponent <TextMesh> ().font = font;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Ham").GetComponent <MeshRenderer> ().material = font.material;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Milk").GetComponent <TextMesh> ().font = font;
		m_coordinateAxisPrefab.transform.Find ("Kind").Find ("Milk").GetComponent <MeshRenderer> ().material = font.material;

		// Category labels "Text0".."Text7" on the table prefab.
		for (int i = 0; i < 8; i++)
		{
			m_AnimalAndKindPrefab.transform.Find ("Text" + i.ToString ()).GetComponent <TextMesh> ().font = font;
			m_AnimalAndKindPrefab.transform.Find ("Text" + i.ToString ()).GetComponent <MeshRenderer> ().material = font.material;
		}

		// The six table numbers "Num0".."Num5" and the "Blue" copy under each one.
		// KindAnimation0/1 fly that copy toward the chart.
		for (int i = 0; i < 6; i++)
		{
			m_AnimalAndKindPrefab.transform.Find ("Num" + i.ToString ()).GetComponent <TextMesh> ().font = font;
			m_AnimalAndKindPrefab.transform.Find ("Num" + i.ToString ()).GetComponent <MeshRenderer> ().material = font.material;
			
			m_AnimalAndKindPrefab.transform.Find ("Num" + i.ToString ()).Find ("Blue").GetComponent <TextMesh> ().font = font;
			m_AnimalAndKindPrefab.transform.Find ("Num" + i.ToString ()).Find ("Blue").GetComponent <MeshRenderer> ().material = font.material;
		}

		// The floating number that NumAnimatiom spawns at level 1.
		m_numPrefab.GetComponent <TextMesh> ().font = font;
		m_numPrefab.GetComponent <MeshRenderer> ().material = font.material;
	}
	
	
	#region SectionManager related
	
	/// <summary>
	/// Sets the game variables based on the difficulty level.
	/// </summary>
	protected override void InitGameVariables ()
	{
		// The level picks the mode: 0 draws bars, 1 types numbers. BuildSectionUI and MouseActions
		// handle only these two values.
		m_currentLevel = GameController.Instance.currentLevel;

		// Arrays sized to the round count so every round's data exists before play starts.
		m_kindNum = new List<int>[m_maxTest];
		m_showCol = new List<int>[m_maxTest];

		int	temp = 0;

		for (int i = 0; i < m_maxTest; i++)
		{
			m_kindNum [i] = new List<int> ();
			m_showCol [i] = new List<int> ();

			// Six category counts, one per column and table slot.
			for (int j = 0; j < 6; j++)
			{
				temp = UnityEngine.Random.Range (1, 10);
				m_kindNum [i].Add (temp);
			}

			// Two hidden columns are drawn for each round.
			for (int j = 0; j < 2; j++)
			{
				temp = UnityEngine.Random.Range (0, 6);

				// Re-rolls until the second index differs from the first. With six choices this
				// ends quickly and the pair is always distinct.
				while (m_showCol [i].Contains (temp))
				{
					temp = UnityEngine.Random.Range (0, 6);
				}

				m_showCol [i].Add (temp);
			}
		}

	}
	
	/// <summary>
	/// Initializes the UI with the current test data
	/// </summary>
	protected override void BuildSectionUI ()
	{
		#region background
		// change the background image
		GameObject.Find ("Background").transform.GetComponent <SpriteRenderer> ().sprite = m_BGPrefab;
		
		// Fixes the player's height for this section while keeping its x position.
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -4.3f, 0);
		
		#endregion

		#region CoordinateAxis
		m_coordinateAxis = GameObject.Instantiate (m_coordinateAxisPrefab);
		m_coordinateAxis.name = "CoordinateAxis";
		
		// Sets the Y-axis caption for this chart.
		m_coordinateAxis.transform.Find ("Ytext").GetComponent <TextMesh> ().text = "种类";
		
		// Turns on the category labels under the axis, which the prefab keeps hidden.
		m_coordinateAxis.transform.Find ("Kind").gameObject.SetActive (true);
		#endregion

		#region choiceSquare
		m_choiceSquare = GameObject.Instantiate (m_choiceSquarePrefab);
		m_choiceSquare.name = "ChoiceSquare";

		// Loops over the six columns "Kind0".."Kind5", each with ten cells "0".."9" from bottom to
		// top.
		for (int i = 0; i < 6; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				// All cells start unclickable. The level-0 branch below then enables only the
				// first hidden column.
				m_choiceSquare.transform.Find ("Kind" + i.ToString ()).Find (j.ToString ()).GetComponent <BoxCollider2D> ().enabled = false;
				m_choiceSquare.transform.Find ("Kind" + i.ToString ()).Find (j.ToString ()).GetComponent <OnMouseAction> ().enabled = false;
			}

			// Level 0: visible columns show their bar, and the hidden ones become empty inputs.
			if (m_currentLevel == 0)
			{
				// This membership test does not depend on the order of m_showCol, so sorting it
				// partway through the loop does not change which columns count as hidden.
				if (i != m_showCol [m_currentTest][0] && i != m_showCol [m_currentTest][1])
				{
					// Draws a shown bar by turning on the border of each cell below its count. For
					// example, a count of 4 lights cells 0 to 3.
					for (int j = 0; j < m_kindNum [m_currentTest][i]; j++)
					{
						m_choiceSquare.transform.Find ("Kind" + i.ToString ()).Find (j.ToString ()).Find ("Border").gameObject.SetActive (true);
					}
				} 
				else
				{
					// Sorting makes the player fill the left hidden column first. This branch is
					// reached once for each of the two hidden columns; on the second visit the
					// list is already sorted.
					m_showCol [m_currentTest].Sort ();

					// The cursor marks the column the player fills now. MouseActions later moves
					// it to the second hidden column.
					m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).Find ("Cursor").gameObject.SetActive (true);

					// Each pass over this branch appends all ten cells of both hidden columns.
					// Only the first column's cells become clickable here; ChangeCollider unlocks
					// the second after the first bar is committed.
					for (int j = 0; j < 10; j++)
					{
						m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).Find (j.ToString ()).GetComponent <BoxCollider2D> ().enabled = true;
						m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).Find (j.ToString ()).GetComponent <OnMouseAction> ().enabled = true;

						m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).Find (j.ToString ()).Find ("Border").Find ("Bg").GetComponent <SpriteRenderer> ().color = Color.white;
						// Hidden columns get white cell backgrounds, which sets them apart as
						// input columns.
						m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][1].ToString ()).Find (j.ToString ()).Find ("Border").Find ("Bg").GetComponent <SpriteRenderer> ().color = Color.white;

						m_choiceSquareList0.Add (m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).Find (j.ToString ()).gameObject);
						m_choiceSquareList1.Add (m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][1].ToString ()).Find (j.ToString ()).gameObject);
					}
				}
			} 
			else if (m_currentLevel == 1)
			{
				// Level 1: every bar is drawn in full, and the missing values appear only in the
				// table.
				for (int j = 0; j < m_kindNum [m_currentTest][i]; j++)
				{
					m_choiceSquare.transform.Find ("Kind" + i.ToString ()).Find (j.ToString ()).Find ("Border").gameObject.SetActive (true);
				}

				// Both lists get the same sixty cells. At level 1 they are used only to be cleared
				// by NewTest.
				for (int j = 0; j < 10; j++)
				{
					m_choiceSquareList0.Add (m_choiceSquare.transform.Find ("Kind" + i.ToString ()).Find (j.ToString ()).gameObject);
					m_choiceSquareList1.Add (m_choiceSquare.transform.Find ("Kind" + i.ToString ()).Find (j.ToString ()).gameObject);
				}
			}
		}

		#endregion

		#region AnimalAndKind
		m_AnimalAndKind = GameObject.Instantiate (m_AnimalAndKindPrefab);
		m_AnimalAndKind.name = "AnimalAndKind";

		// Level 0 shows every count in the table, giving the player the target height for each
		// hidden bar.
		if (m_currentLevel == 0)
		{
			for (int i = 0; i < 6; i++)
			{
				m_AnimalAndKind.transform.Find ("Num" + i.ToString ()).GetComponent <TextMesh> ().text = m_kindNum [m_currentTest][i].ToString ();
			}
		} 
		else if (m_currentLevel == 1)
		{
			// Level 1 leaves the two hidden slots' text as it was and fills only the other four.
			for (int i = 0; i < 6; i++)
			{
				if (i != m_showCol [m_currentTest][0] && i != m_showCol [m_currentTest][1])
				{
					m_AnimalAndKind.transform.Find ("Num" + i.ToString ()).GetComponent <TextMesh> ().text = m_kindNum [m_currentTest][i].ToString ();
				}
			}

			// Sorted so m_choiceNumList[0] sits over the left hidden slot, matching the order
			// MouseActions fills them in.
			m_showCol [m_currentTest].Sort ();

			// A holder for the answer markers, so NewTest can remove both by destroying it.
			m_parent = new GameObject("Parent");

			for (int i = 0; i < 2; i++)
			{
				m_choiceNum = GameObject.Instantiate (m_choiceNumPrefab);
				m_choiceNum.name = "ChoiceNum" + i.ToString ();
				// Each marker is placed exactly over its hidden table number.
				m_choiceNum.transform.position = m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][i].ToString ()).position;
				
				if (i == 0)
				{
					// Only the first marker starts highlighted. MouseActions moves the highlight
					// to the second after the first answer.
					m_choiceNum.transform.Find ("Border").gameObject.SetActive (true);					
				}
				
				m_choiceNum.transform.SetParent (m_parent.transform);

				m_choiceNumList.Add (m_choiceNum);
			}
		}
		#endregion

	}
	
	#endregion
	
	
	/// <summary>
	/// Manage user interaction here (and extend SectionManager.cs when needed).
	/// </summary>
	/// <param name="sender">The GameObject which caused the event to call.</param>
	/// <param name="eventString">Will be "down", "up", "exit" or "enter".</param>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Input is dropped completely while a check or transition is running, including the base
		// class's handling.
		if (m_duringAnimation)
		{
			return;
		}

		// During a locked sequence, the navigation buttons are filtered out before the base class
		// can act on them.
		if (m_controlRodo)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		// The base class handles the shared UI and may set p_blocked.
		base.MouseActions (sender, eventString);

		if (p_blocked)
		{
			return;
		}

		// Redo rebuilds the round and is refused while an answer is being processed.
		if (sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest ();
		}

		if (m_currentLevel == 0)
		{
			// The confirm button is excluded here because its parent is not a grid column. Its
			// tablet path is handled below.
			if (sender != p_iOSConfirmButton)
			{
				// Reacts only to cells of the first hidden column, where the cell's name is its
				// row index.
				if (sender.transform.parent.name == "Kind" + m_showCol [m_currentTest][0].ToString ())
				{
					int	temp = int.Parse (sender.name);

					if (eventString == "enter")
					{
						// On a tablet, a pending choice in this column is cleared first, so that
						// moving to a lower row shrinks the highlighted bar.
						if (m_iosClick)
						{
							for (int i = 0; i <= int.Parse (m_iosClick.name); i++)
							{
								m_choiceSquareList0 [i].transform.Find ("Border").gameObject.SetActive (false);				
							}
						}

						// Highlights every cell from the bottom up to the hovered one as a preview
						// bar. For example, hovering cell "5" lights cells 0 to 5, a height of 6.
						for (int i = 0; i <= temp; i++)
						{
							m_choiceSquareList0 [i].transform.Find ("Border").gameObject.SetActive (true);
						}
						
						// A tablet has no hover, so the entered cell becomes pending and the
						// confirm button appears. A down event never commits here on a tablet.
						if (ResourceManager.Instance.isTablet)
						{
							ChangeiOSConfirmButton (true);
							
							m_iosClick = sender;
						}
					}

					// On desktop, leaving the cell removes the preview. On a tablet the preview
					// stays until it is confirmed or replaced.
					if (eventString == "exit" && !ResourceManager.Instance.isTablet)
					{
						for (int i = 0; i <= temp; i++)
						{
							m_choiceSquareList0 [i].transform.Find ("Border").gameObject.SetActive (false);
						}
					}

					// A desktop click commits the first bar. It locks input, moves the cursor to
					// the second hidden column, and records the preview cells as the player's bar.
					if (eventString == "down" && !ResourceManager.Instance.isTablet)
					{
						m_duringAnimation = true;
						m_controlRodo = true;

						m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).Find ("Cursor").gameObject.SetActive (false);
						m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][1].ToString ()).Find ("Cursor").gameObject.SetActive (true);

						for (int i = 0; i <= temp; i++)
						{
							m_squareList0.Add (m_choiceSquareList0 [i].transform.Find ("Border").gameObject);
						}

						// ChangeCollider swaps which column is clickable, then unlocks input after
						// a short delay.
						StartCoroutine(ChangeCollider ());
					}
				}
			}

			// Tablet commit for the first column. This is the same as the desktop click but uses
			// the pending cell.
			if (sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && eventString == "down")
			{
				if (m_iosClick.transform.parent.name == "Kind" + m_showCol [m_currentTest][0].ToString ())
				{	
					m_duringAnimation = true;
					m_controlRodo = true;

					ChangeiOSConfirmButton (false);
					
					// Swapping sender to the pending cell makes the later checks in this call
					// skip. Without it, the second-column confirm block below would read
					// m_iosClick after it was set to null.
					sender = m_iosClick;
					m_iosClick = null;

					m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).Find ("Cursor").gameObject.SetActive (false);
					m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][1].ToString ()).Find ("Cursor").gameObject.SetActive (true);
					
					for (int i = 0; i <= int.Parse (sender.name); i++)
					{
						m_squareList0.Add (m_choiceSquareList0 [i].transform.Find ("Border").gameObject);
					}

					StartCoroutine (ChangeCollider ());
				}
			}

			// Same preview, confirm and commit logic for the second hidden column, using
			// m_choiceSquareList1.
			if (sender != p_iOSConfirmButton)
			{
				if (sender.transform.parent.name == "Kind" + m_showCol [m_currentTest][1].ToString ())
				{
					int	temp = int.Parse (sender.name);

					if (eventString == "enter")
					{
						if (m_iosClick)
						{
							for (int i = 0; i <= int.Parse (m_iosClick.name); i++)
							{
								m_choiceSquareList1 [i].transform.Find ("Border").gameObject.SetActive (false);				
							}
						}

						for (int i = 0; i <= temp; i++)
						{
							m_choiceSquareList1 [i].transform.Find ("Border").gameObject.SetActive (true);
						}
						
						if (ResourceManager.Instance.isTablet)
						{
							ChangeiOSConfirmButton (true);
							
							m_iosClick = sender;
						}
					}

					if (eventString == "exit" && !ResourceManager.Instance.isTablet)
					{
						for (int i = 0; i <= temp; i++)
						{
							m_choiceSquareList1 [i].transform.Find ("Border").gameObject.SetActive (false);
						}
					}

					if (eventString == "down" && !ResourceManager.Instance.isTablet)
					{
						m_duringAnimation = true;
						m_controlRodo = true;

						// Hides the axis background once the second bar is committed and checking
						// begins.
						m_coordinateAxis.transform.Find ("Bg").gameObject.SetActive (false);

						m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][1].ToString ()).Find ("Cursor").gameObject.SetActive (false);

						for (int i = 0; i <= temp; i++)
						{
							m_squareList1.Add (m_choiceSquareList1 [i].transform.Find ("Border").gameObject);
						}

						// Locks the second column so the bar cannot change while KindAnimation0
						// compares both bars.
						for (int i = 0; i < m_choiceSquareList1.Count; i++)
						{
							m_choiceSquareList1 [i].GetComponent <BoxCollider2D> ().enabled = false;
							m_choiceSquareList1 [i].GetComponent <OnMouseAction> ().enabled = false;
						}

						StartCoroutine(KindAnimation0 ());
					}
				}
			}

			// Tablet commit for the second column. It runs only if the pending cell belongs to
			// that column; otherwise the block above has already consumed the confirm press.
			if (sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && eventString == "down")
			{
				if (m_iosClick.transform.parent.name == "Kind" + m_showCol [m_currentTest][1].ToString ())
				{
					m_duringAnimation = true;
					m_controlRodo = true;

					ChangeiOSConfirmButton (false);
					
					sender = m_iosClick;
					m_iosClick = null;

					m_coordinateAxis.transform.Find ("Bg").gameObject.SetActive (false);

					m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][1].ToString ()).Find ("Cursor").gameObject.SetActive (false);
					
					for (int i = 0; i <= int.Parse (sender.name); i++)
					{
						m_squareList1.Add (m_choiceSquareList1 [i].transform.Find ("Border").gameObject);
					}

					for (int i = 0; i < m_choiceSquareList1.Count; i++)
					{
						m_choiceSquareList1 [i].GetComponent <BoxCollider2D> ().enabled = false;
						m_choiceSquareList1 [i].GetComponent <OnMouseAction> ().enabled = false;
					}

					StartCoroutine (KindAnimation0 ());
				}
			}
		} 
		else if (m_currentLevel == 1)
		{
			// Level 1 reacts only to objects whose parent is named "Num". The pressed object's
			// name is taken as the number entered.
			if (sender.transform.parent.name == "Num")
			{
				// The hover highlight is shown only on desktop. On a tablet the down event shows
				// it.
				if (eventString == "enter" && ! ResourceManager.Instance.isTablet)
				{
					sender.transform.Find ("Bg").gameObject.SetActive (true);
				}

				if (eventString == "exit")
				{
					sender.transform.Find ("Bg").gameObject.SetActive (false);

					// Sliding off the pressed button on a tablet cancels the pending press, so the
					// release that follows does not commit.
					if (ResourceManager.Instance.isTablet && m_iosObj == sender)
					{
						m_iosObj = null;
					}
				}

				if (ResourceManager.Instance.isTablet && eventString == "down")
				{
					sender.transform.Find ("Bg").gameObject.SetActive (true);

					m_iosObj = sender;
				}

				// Because && binds tighter than ||, this reads as either a desktop down, or a
				// tablet up with a button still pending.
				if (! ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
				{
					// The first commit fills the left hidden slot and the second fills the right
					// one. Any further commits are prevented by the lock set on the second.
					m_index++;

					// Writes the entered number in blue into the first hidden slot and moves the
					// highlight to the second marker.
					if (m_index == 1)
					{
						m_choiceNumList [0].SetActive (false);
						m_choiceNumList [1].transform.Find ("Border").gameObject.SetActive (true);

						m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).GetComponent <TextMesh> ().color = Color.blue;
						m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).GetComponent <TextMesh> ().text = sender.name;
					} 
					else if (m_index == 2)
					{
						// The second answer locks input and starts the check in NumAnimatiom.
						m_controlRodo = true;
						m_duringAnimation = true;

						m_choiceNumList [1].SetActive (false);

						m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).GetComponent <TextMesh> ().color = Color.blue;
						m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).GetComponent <TextMesh> ().text = sender.name;
						
						m_coordinateAxis.transform.Find ("Bg").gameObject.SetActive (false);

						StartCoroutine(NumAnimatiom ());
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs between the first and second bar at level 0. It locks the first column's cells and
	/// unlocks the second's, iterating over the second list's count because both lists are the same
	/// length. The 0.1 s wait keeps the click that committed the first bar from also being handled
	/// by the newly enabled cells.
	/// </summary>
	private IEnumerator ChangeCollider ()
	{
		for (int i = 0; i < m_choiceSquareList1.Count; i++)
		{
			m_choiceSquareList0 [i].GetComponent <BoxCollider2D> ().enabled = false;
			m_choiceSquareList0 [i].GetComponent <OnMouseAction> ().enabled = false;

			m_choiceSquareList1 [i].GetComponent <BoxCollider2D> ().enabled = true;
			m_choiceSquareList1 [i].GetComponent <OnMouseAction> ().enabled = true;
		}

		yield return new WaitForSeconds (0.1f);

		m_duringAnimation = false;
		m_controlRodo = false;
	}
	
	/// <summary>
	/// Redoes the current test.
	/// </summary>
	private void RedoCurrentTest ()
	{
		// Clearing the flag keeps a redo from carrying a previous correct result into the rebuilt
		// round.
		m_currentTestIsCorrect = false;
		
		NewTest ();
	}
	
	/// <summary>
	/// Moves to the next test.
	/// </summary>
	protected override void NewTest ()
	{
		// Squares spawned during checking were parented to m_coordinateAxis and the answer markers
		// to m_parent, so these destroys also remove them.
		Destroy (m_coordinateAxis);
		Destroy (m_choiceSquare);
		Destroy (m_AnimalAndKind);
		Destroy (m_parent);

		if (m_num)
		{
			Destroy (m_num);
		}

		// The lists are cleared before rebuilding, because BuildSectionUI only appends to them.
		m_choiceSquareList0.Clear ();
		m_choiceSquareList1.Clear ();
		m_squareList0.Clear ();
		m_squareList1.Clear ();
		m_colorSquareList0.Clear ();
		m_colorSquareList1.Clear ();
		m_choiceNumList.Clear ();

		// Resets the level-1 answer counter and the pending tablet cell, so the rebuilt round
		// starts with no input.
		m_index = 0;
		m_iosClick = null;

		// Hides the tablet confirm button in case a choice was still pending.
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton (false);
		}
		
		// The rebuild reads m_kindNum and m_showCol at m_currentTest. After a failure this is the
		// same round again; after a success Finish has already advanced it.
		BuildSectionUI ();
		
		// Input is unlocked only after the new scene exists. Finish itself leaves both flags set.
		m_duringAnimation = false;
		m_controlRodo = false;
	}
	
	/// <summary>
	/// Updates the player accordingly after a false solution or inaction
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Reports the result of the check to the shared player and status bar logic. The checking
	/// coroutines set m_currentTestIsCorrect just before calling it.
	/// </summary>
	private void Finish ()
	{
		if (m_currentTestIsCorrect)
		{
			// The round counter advances before progress is computed. For example, after the third
			// correct round, progress is 3 / 7 ≈ 0.43, and after the last it is 7 / 7 = 1.
			m_currentTest++;
			
			float progress = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} 
		else
		{
			// On failure m_currentTest stays the same, so the rebuilt round repeats the same
			// counts and hidden columns.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Wait one second after failure. This is used to allow animations to play before loading the next test.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		
		OnTestFinished();
	}
	
	/// <summary>
	/// Level-1 check. For each hidden slot in turn, it flies the true count from the top of that
	/// column's bar to the typed number. A mismatch shakes the number, turns it red, drops it and
	/// fails. If both match, the chart fades to half alpha and the round succeeds.
	/// </summary>
	private IEnumerator NumAnimatiom ()
	{
		m_num = GameObject.Instantiate (m_numPrefab);
		m_num.name = "Num";

		// The number starts at the top of the true bar: cell 0's y plus the count times one cell
		// height. For example, a count of 4 with cells 0.5 high places it 2 units above cell 0.
		m_num.transform.position = new Vector3 (m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).position.x, m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).Find ("0").position.y +  m_kindNum [m_currentTest][m_showCol [m_currentTest][0]] * m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][0].ToString ()).Find ("0").Find ("Border").GetComponent <Renderer> ().bounds.size.y, 0);

		// The floating number shows the true count. The comparison below parses it back from this
		// text.
		m_num.GetComponent <TextMesh> ().text = m_kindNum [m_currentTest][m_showCol [m_currentTest][0]].ToString ();

		yield return new WaitForSeconds (0.3f);

		// Stops 0.5 to the right of the typed number so both stay readable. The 0.85 s wait lets
		// the 0.8 s move finish.
		iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).position.x + 0.5f, "y", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).position.y, "time", 0.8f, "EaseType", "linear"));

		yield return new WaitForSeconds (0.85f);

		// The typed value is read back from the slot's text, which MouseActions set from the
		// pressed button's name.
		int	m_numTemp = int.Parse (m_num.GetComponent <TextMesh> ().text);
		int m_animalAndKindTemp = int.Parse (m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).GetComponent <TextMesh> ().text);

		// Any difference fails the round on this slot, and the second slot is not checked.
		if (m_numTemp != m_animalAndKindTemp)
		{
			// Four 0.3 s moves between +0.15 and +0.5 shake the number beside the wrong answer.
			iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).position.x + 0.15f,
			               "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.3f);
			iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).position.x + 0.5f,
			               "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.3f);
			iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).position.x + 0.15f,
			               "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.3f);
			iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).position.x + 0.5f,
			               "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.3f);

			m_num.GetComponent <TextMesh> ().color = Color.red;

			// Drops the number to the floor height also used by the failing squares in
			// KindAnimation0/1.
			iTween.MoveTo (m_num, iTween.Hash ("y", -5.3f,
			               "time", 0.8f, "EaseType", "linear"));

			yield return new WaitForSeconds (0.8f);

			m_currentTestIsCorrect = false;

			// Moves the middle beacon to the fallen number before Finish reports the failure.
			p_beaconMiddle.transform.position = new Vector3 (m_num.transform.position.x + 0.5f, 0, 0);
			
			Finish ();
		} 
		else
		{
			// On a match the number slides onto the typed value and is destroyed. The slot then
			// turns from blue to black to mark it confirmed.
			iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).position.x,
			               "time", 0.3f, "EaseType", "linear"));

			yield return new WaitForSeconds (0.3f);

			Destroy (m_num);
			
			m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).GetComponent <TextMesh> ().color = Color.black;

			yield return new WaitForSeconds (0.3f);

			// Repeats the same flight and comparison for the second hidden slot.
			m_num = GameObject.Instantiate (m_numPrefab);
			m_num.name = "Num";

			m_num.transform.position = new Vector3 (m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][1].ToString ()).position.x, m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][1].ToString ()).Find ("0").position.y +  m_kindNum [m_currentTest][m_showCol [m_currentTest][1]] * m_choiceSquare.transform.Find ("Kind" + m_showCol [m_currentTest][1].ToString ()).Find ("0").Find ("Border").GetComponent <Renderer> ().bounds.size.y, 0);

			m_num.GetComponent <TextMesh> ().text = m_kindNum [m_currentTest][m_showCol [m_currentTest][1]].ToString ();

			yield return new WaitForSeconds (0.3f);

			iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).position.x + 0.5f, "y", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).position.y, "time", 0.8f, "EaseType", "linear"));

			yield return new WaitForSeconds (0.85f);

			m_numTemp = int.Parse (m_num.GetComponent <TextMesh> ().text);
			m_animalAndKindTemp = int.Parse (m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).GetComponent <TextMesh> ().text);

			if (m_numTemp != m_animalAndKindTemp)
			{
				iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).position.x + 0.15f,
				               "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.3f);
				iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).position.x + 0.5f,
				               "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.3f);
				iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).position.x + 0.15f,
				               "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.3f);
				iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).position.x + 0.5f,
				               "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.3f);

				m_num.GetComponent <TextMesh> ().color = Color.red;

				iTween.MoveTo (m_num, iTween.Hash ("y", -5.3f,
				               "time", 0.8f, "EaseType", "linear"));

				yield return new WaitForSeconds (0.8f);

				m_currentTestIsCorrect = false;

				p_beaconMiddle.transform.position = new Vector3 (m_num.transform.position.x + 0.5f, 0, 0);

				Finish ();
			} 
			else
			{
				iTween.MoveTo (m_num, iTween.Hash ("x", m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).position.x,
				               "time", 0.3f, "EaseType", "linear"));
				
				yield return new WaitForSeconds (0.3f);
				
				Destroy (m_num);
				
				m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).GetComponent <TextMesh> ().color = Color.black;
				
				yield return new WaitForSeconds (0.3f);

				// Both answers matched, so the axis and the grid fade to half alpha before success
				// is reported.
				iTween.ColorTo (m_coordinateAxis, iTween.Hash ("a", 0.5f,
				                                               "time", 0.3f, "EaseType", "linear"));

				iTween.ColorTo (m_choiceSquare, iTween.Hash ("a", 0.5f,
				                                             "time", 0.3f, "EaseType", "linear"));

				yield return new WaitForSeconds (0.3f);

				m_currentTestIsCorrect = true;

				Finish ();
			}
		}
	}

	/// <summary>
	/// Level-0 check of the first hidden column. It spawns one square per true count, stacks them
	/// onto the column, and compares their number with the player's bar. Extra true squares or
	/// extra player cells blink and drop. Only an exact match continues to KindAnimation1.
	/// </summary>
	private IEnumerator KindAnimation0 ()
	{
		// Highlights the table number and shows its blue copy, which then flies to x = -2.25,
		// where the squares are spawned.
		m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).Find ("Bg").gameObject.SetActive (true);
		m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).Find ("Blue").gameObject.SetActive (true);

		m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).Find ("Blue").GetComponent <TextMesh> ().text = m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).GetComponent <TextMesh> ().text;

		yield return new WaitForSeconds (0.3f);

		iTween.MoveTo (m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).Find ("Blue").gameObject, iTween.Hash ("x", -2.25f,
		                                                                                                                                         "time", 0.5f, "EaseType", "linear"));

		yield return new WaitForSeconds (0.55f);

		m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).Find ("Blue").gameObject.SetActive (false);

		// The true count is read back from the table text, which BuildSectionUI set from
		// m_kindNum.
		int temp = int.Parse (m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).GetComponent <TextMesh> ().text);

		// Even column indices get magenta squares and odd ones yellow. The color is written to the
		// prefab, so it applies to the squares instantiated next.
		if (m_showCol [m_currentTest][0] % 2 == 0)
		{
			m_squarePrefab.transform.Find ("Bg").GetComponent <SpriteRenderer> ().color = new Vector4 (1, 0, 1, 1);
		}
		else
		{
			m_squarePrefab.transform.Find ("Bg").GetComponent <SpriteRenderer> ().color = Color.yellow;
		}

		// Spawns the squares in a vertical stack, starting at y = 3 and stepping down one square
		// height each.
		for (int i = 0; i < temp; i++)
		{
			m_square = GameObject.Instantiate(m_squarePrefab);
			m_square.name = i.ToString ();
			// Square i sits i heights below y = 3, so square 0 is at the top of the stack.
			m_square.transform.position = new Vector3 (-2.25f, 3 - i * m_square.GetComponent <Renderer> ().bounds.size.y, 0);

			m_colorSquareList0.Add (m_square);
		}

		yield return new WaitForSeconds (0.3f);

		for (int i = 0; i < m_colorSquareList0.Count; i++)
		{
			// Reverses the stack onto the column: the last (lowest) spawned square goes to cell 0.
			// So square 0 ends on the highest cell, cell count-1.
			iTween.MoveTo (m_colorSquareList0 [m_colorSquareList0.Count - 1 - i], iTween.Hash ("position", m_choiceSquareList0 [i].transform.position,
			                                                                                 "time", 0.8f, "EaseType", "linear"));
		}

		yield return new WaitForSeconds (0.85f);

		// Parenting to the axis lets NewTest remove these squares by destroying m_coordinateAxis.
		for (int i = 0; i < m_colorSquareList0.Count; i++)
		{
			m_colorSquareList0 [i].transform.SetParent (m_coordinateAxis.transform);
		}

		// More true squares than player cells means the bar was drawn too short. The surplus
		// squares are indices 0 to diff-1, the top of the true bar.
		if (m_colorSquareList0.Count > m_squareList0.Count)
		{
			// Five 0.3 s phases alternate visible and hidden, starting and ending visible, so the
			// blinking lasts 1.5 s.
			for (int j = 0; j < 5; j++)
			{
				if (j % 2 == 0)
				{
					for (int i = 0; i < m_colorSquareList0.Count - m_squareList0.Count; i++)
					{
						
						m_colorSquareList0 [i].SetActive (true);
					}
				} 
				else
				{
					for (int i = 0; i < m_colorSquareList0.Count - m_squareList0.Count; i++)
					{
						
						m_colorSquareList0 [i].SetActive (false);
					}
				}	
				yield return new WaitForSeconds (0.3f);
			}

			// Raising the sorting order keeps the falling squares drawn in front of the grid.
			for (int i = 0; i < m_colorSquareList0.Count - m_squareList0.Count; i++)
			{
				m_colorSquareList0 [i].GetComponent <SpriteRenderer> ().sortingOrder = 7;
				m_colorSquareList0 [i].transform.Find ("Bg").GetComponent <SpriteRenderer> ().sortingOrder = 6;

				// Stacks the surplus on the floor with the top one highest. For example, true 7
				// against player 4 gives diff 3, and squares 0, 1 and 2 land at -5.3+2h, -5.3+h
				// and -5.3.
				iTween.MoveTo (m_colorSquareList0 [i], iTween.Hash ("y", -5.3f + (m_colorSquareList0.Count - m_squareList0.Count - 1 - i) * m_square.GetComponent <Renderer> ().bounds.size.y,
				               "time", 0.8f, "EaseType", "linear"));
			}

			yield return new WaitForSeconds (0.8f);

			m_currentTestIsCorrect = false;

			// Places the beacon at the column of the squares that fell.
			p_beaconMiddle.transform.position = new Vector3 (m_colorSquareList0 [0].transform.position.x + 0.25f, 0, 0);

			Finish ();
		} 
		else if (m_colorSquareList0.Count < m_squareList0.Count)
		{
			// Fewer true squares than player cells means the bar was drawn too tall. The surplus
			// is the player's top border cells, from index count to the player's count minus one.
			for (int j = 0; j < 5; j++)
			{
				if (j % 2 == 0)
				{
					for (int i = m_colorSquareList0.Count; i < m_squareList0.Count; i++)
					{
						
						m_squareList0 [i].SetActive (true);
					}
				} 
				else
				{
					for (int i = m_colorSquareList0.Count; i < m_squareList0.Count; i++)
					{
						
						m_squareList0 [i].SetActive (false);
					}
				}	
				yield return new WaitForSeconds (0.3f);
			}

			for (int i = m_colorSquareList0.Count; i < m_squareList0.Count; i++)
			{
				m_squareList0 [i].GetComponent <SpriteRenderer> ().sortingOrder = 7;
				m_squareList0 [i].transform.Find ("Bg").GetComponent <SpriteRenderer> ().sortingOrder = 6;

				// Drops the player's extra cells with the lowest one at the floor. For example,
				// true 3 against player 5 drops cells 3 and 4 to -5.3 and -5.3+h.
				iTween.MoveTo (m_squareList0 [i], iTween.Hash ("y", -5.3f + (i - m_colorSquareList0.Count) * m_squareList0 [0].GetComponent <Renderer> ().bounds.size.y,
				                                               "time", 0.8f, "EaseType", "linear"));
			}

			yield return new WaitForSeconds (0.8f);

			m_currentTestIsCorrect = false;

			p_beaconMiddle.transform.position = new Vector3 (m_squareList0 [0].transform.position.x + 0.25f, 0, 0);

			Finish ();
		} 
		else
		{
			// Heights match, so checking moves to the second hidden column. Finish is not called
			// for this column.
			StartCoroutine(KindAnimation1 ());
		}

	}

	/// <summary>
	/// Same check as KindAnimation0 for the second hidden column, using m_choiceSquareList1,
	/// m_squareList1 and m_colorSquareList1. An exact match here is the only way a level-0 round
	/// succeeds.
	/// </summary>
	private IEnumerator KindAnimation1 ()
	{
		// Moves the table highlight from the first hidden slot to the second.
		m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][0].ToString ()).Find ("Bg").gameObject.SetActive (false);
		m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).Find ("Bg").gameObject.SetActive (true);

		m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).Find ("Blue").gameObject.SetActive (true);
		
		m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).Find ("Blue").GetComponent <TextMesh> ().text = m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).GetComponent <TextMesh> ().text;
		
		yield return new WaitForSeconds (0.3f);
		
		iTween.MoveTo (m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).Find ("Blue").gameObject, iTween.Hash ("x", -2.25f,
		               "time", 0.5f, "EaseType", "linear"));
		
		yield return new WaitForSeconds (0.55f);
		
		m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).Find ("Blue").gameObject.SetActive (false);

		int temp = int.Parse (m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).GetComponent <TextMesh> ().text);

		// Picks the square color from the second column's index, reusing the prefab color rule of
		// KindAnimation0.
		if (m_showCol [m_currentTest][1] % 2 == 0)
		{
			m_squarePrefab.transform.Find ("Bg").GetComponent <SpriteRenderer> ().color = new Vector4 (1, 0, 1, 1);
		}
		else
		{
			m_squarePrefab.transform.Find ("Bg").GetComponent <SpriteRenderer> ().color = Color.yellow;
		}

		for (int i = 0; i < temp; i++)
		{
			m_square = GameObject.Instantiate(m_squarePrefab);
			m_square.name = i.ToString ();
			m_square.transform.position = new Vector3 (-2.25f, 3 - i * m_square.GetComponent <Renderer> ().bounds.size.y, 0);
		
			m_colorSquareList1.Add (m_square);
		}
		
		yield return new WaitForSeconds (0.3f);

		for (int i = 0; i < m_colorSquareList1.Count; i++)
		{
			iTween.MoveTo (m_colorSquareList1 [m_colorSquareList1.Count - 1 - i], iTween.Hash ("position", m_choiceSquareList1 [i].transform.position,
			                                                                                 "time", 0.8f, "EaseType", "linear"));
		}
		
		yield return new WaitForSeconds (0.85f);
		
		for (int i = 0; i < m_colorSquareList1.Count; i++)
		{
			m_colorSquareList1 [i].transform.SetParent (m_coordinateAxis.transform);
		}

		// Surplus true squares fall exactly as in KindAnimation0, including the floor stacking and
		// beacon placement.
		if (m_colorSquareList1.Count > m_squareList1.Count)
		{
			for (int j = 0; j < 5; j++)
			{
				if (j % 2 == 0)
				{
					for (int i = 0; i < m_colorSquareList1.Count - m_squareList1.Count; i++)
					{
						
						m_colorSquareList1 [i].SetActive (true);
					}
				} 
				else
				{
					for (int i = 0; i < m_colorSquareList1.Count - m_squareList1.Count; i++)
					{
						
						m_colorSquareList1 [i].SetActive (false);
					}
				}	
				yield return new WaitForSeconds (0.3f);
			}

			for (int i = 0; i < m_colorSquareList1.Count - m_squareList1.Count; i++)
			{
				m_colorSquareList1 [i].GetComponent <SpriteRenderer> ().sortingOrder = 7;
				m_colorSquareList1 [i].transform.Find ("Bg").GetComponent <SpriteRenderer> ().sortingOrder = 6;
				
				iTween.MoveTo (m_colorSquareList1 [i], iTween.Hash ("y", -5.3f + (m_colorSquareList1.Count - m_squareList1.Count - 1 - i) * m_square.GetComponent <Renderer> ().bounds.size.y,
				                                                    "time", 0.8f, "EaseType", "linear"));
			}

			yield return new WaitForSeconds (0.8f);

			m_currentTestIsCorrect = false;

			p_beaconMiddle.transform.position = new Vector3 (m_colorSquareList1 [0].transform.position.x + 0.25f, 0, 0);

			Finish ();
		} 
		else if (m_colorSquareList1.Count < m_squareList1.Count)
		{
			for (int j = 0; j < 5; j++)
			{
				if (j % 2 == 0)
				{
					for (int i = m_colorSquareList1.Count; i < m_squareList1.Count; i++)
					{
						
						m_squareList1 [i].SetActive (true);
					}
				} 
				else
				{
					for (int i = m_colorSquareList1.Count; i < m_squareList1.Count; i++)
					{
						
						m_squareList1 [i].SetActive (false);
					}
				}	
				yield return new WaitForSeconds (0.3f);
			}

			for (int i = m_colorSquareList1.Count; i < m_squareList1.Count; i++)
			{
				m_squareList1 [i].GetComponent <SpriteRenderer> ().sortingOrder = 7;
				m_squareList1 [i].transform.Find ("Bg").GetComponent <SpriteRenderer> ().sortingOrder = 6;
				
				iTween.MoveTo (m_squareList1 [i], iTween.Hash ("y", -5.3f + (i - m_colorSquareList1.Count) * m_squareList1 [0].GetComponent <Renderer> ().bounds.size.y,
				                                               "time", 0.8f, "EaseType", "linear"));
			}

			yield return new WaitForSeconds (0.8f);

			m_currentTestIsCorrect = false;

			p_beaconMiddle.transform.position = new Vector3 (m_squareList1 [0].transform.position.x + 0.25f, 0, 0);

			Finish ();
		} 
		else
		{
			
			// Both bars matched: the highlight is removed and the chart fades to half alpha before
			// success is reported.
			m_AnimalAndKind.transform.Find ("Num" + m_showCol [m_currentTest][1].ToString ()).Find ("Bg").gameObject.SetActive (false);
			
			iTween.ColorTo (m_coordinateAxis, iTween.Hash ("a", 0.5f,
			                                               "time", 0.3f, "EaseType", "linear"));
			
			iTween.ColorTo (m_choiceSquare, iTween.Hash ("a", 0.5f,
			                                             "time", 0.3f, "EaseType", "linear"));
			
			yield return new WaitForSeconds (0.3f);
			
			m_currentTestIsCorrect = true;
			
			Finish ();
		}
	}
	}
