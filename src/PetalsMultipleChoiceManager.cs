/*
 * Runs a place-value matching exercise of seven tests, each built around one of the quantities 1,
 * 10, 100 or 1000. At level 0 a number or character prompt is shown and the player picks one of
 * four figures (petal, flower, branch, nursery). At other levels a figure is shown and the player
 * picks one of four number buttons. A choice starts a chain of iTween completion callbacks: the
 * figure is whitened into empty slots, loose petals for the chosen or prompted count are spawned
 * and flown into the slots, then recolored or flashed, and Finish reports success or failure to
 * the base class. NewTest tears down the scene objects and calls BuildSectionUI again, and
 * m_duringAnimation blocks input from a choice until that rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one exercise section through the SectionManager members it uses: p_assetBundle, p_player,
/// p_redo, p_statusBar, p_blocked and p_beaconMiddle.
/// </summary>
public class PetalsMultipleChoiceManager : SectionManager
{
	#region Attributes

	// Prefabs objects
	private GameObject	m_obj						= null;
	/// <summary>
	/// The four level-0 answer buttons. MouseDown destroys all of them after a choice, and NewTest
	/// destroys any that remain before rebuilding.
	/// </summary>
	private GameObject	m_buttonLevelOneOne			= null;
	private GameObject	m_buttonLevelOneTen			= null;
	private GameObject	m_buttonLevelOneHundred		= null;
	private GameObject	m_buttonLevelOneThousand	= null;
	/// <summary>
	/// At level 0 this is the prompt text showing the target number. At other levels MouseDown
	/// points it at the chosen button's label instead, so the Destroy in InstantiatePetal removes
	/// whichever one is in use.
	/// </summary>
	private GameObject	m_tipsText					= null;
	/// <summary>
	/// Holds the figure being filled and every spawned petal, so MoveParentDown can lower them
	/// together and NewTest can remove them with one Destroy. Each BuildSectionUI call creates a
	/// new one.
	/// </summary>
	private GameObject	m_petalParent				= null;
	/// <summary>
	/// The whitened figure, set by SetFlowerColorToAshen and read by MoveParentDown and ToColor.
	/// </summary>
	private GameObject	m_testFlower				= null;
	/// <summary>
	/// Created once on the first build and kept inactive; afterwards only its top edge, stored in
	/// m_walkingPathPos, is used.
	/// </summary>
	private GameObject	m_walkingPath				= null;
	/// <summary>
	/// Figure shown as the prompt at levels other than 0; its name decides which label counts as
	/// correct.
	/// </summary>
	private GameObject 	m_tipsPetal					= null;
	/// <summary>
	/// On tablets, the object touched by the last "down" that has not yet been released or exited.
	/// </summary>
	private GameObject 	m_clickObj					= null;
	
	/// <summary>
	/// Index into m_randomPetal. Only Finish advances it, and only on a correct answer, so a failed
	/// test is replayed with the same quantity.
	/// </summary>
	private int			m_currentTest;
	/// <summary>
	/// Number of tests. m_maxTest / 2 is 3 by integer division, so tests 0 to 3 use digit labels
	/// and tests 4 to 6 use characters.
	/// </summary>
	private int			m_maxTest					= 7;
	/// <summary>
	/// Decided in MouseDown. Finish uses it to choose between success and failure, and NewTest uses
	/// it to decide whether to re-randomize layout and colors.
	/// </summary>
	private bool		m_currentTestIsCorrect;
	/// <summary>
	/// Set by MouseDown and cleared only at the end of NewTest; while it is set, MouseActions
	/// ignores all input.
	/// </summary>
	private bool 		m_duringAnimation;
	
	// Game variables
	private int			m_currentLevel;
	private int			m_int;
	/// <summary>
	/// Quantity (1, 10, 100 or 1000) for each test, filled once in InitGameVariables.
	/// </summary>
	private int[]		m_randomPetal;

	// List
	private List<GameObject>    m_buttonLevelTwo            = new List<GameObject> ();
	/// <summary>
	/// Empty slot sprites of the whitened figure, in the order SetFlowerColorToAshen finds them.
	/// MovePetal pairs slot i with m_petalObject[i].
	/// </summary>
	private List<GameObject> 	m_whitePetal				= new List<GameObject> ();
	/// <summary>
	/// Loose petals spawned by InstantiatePetal, in spawn order.
	/// </summary>
	private List<GameObject> 	m_petalObject				= new List<GameObject> ();
	/// <summary>
	/// Up to two random color names. Index 0 colors the single petal and a level-two Flower; index
	/// 1 colors the level-0 ten button. InstantiatePetal reads the same entries so loose petals
	/// match their figure.
	/// </summary>
	private List<string>		m_inestColorName			= new List<string> ();
	/// <summary>
	/// Permutation of the slots 0 to 3, one slot per answer button. It is kept after a wrong answer
	/// so a retry shows the same layout.
	/// </summary>
	private List<int>			m_randomPos					= new List<int> ();
	private List<Vector3>  		m_petalPos   				= new List<Vector3> ();
	/// <summary>
	/// Top edge of the walking path in world space; MoveParentDown rests the figure on this height.
	/// </summary>
	private Vector3				m_walkingPathPos			= Vector3.zero;
	
	#region Prefabs
	// Main features prefabs
	private GameObject	m_objPrefab						= null;
	
	// Level one prefabs
	private GameObject	m_buttonLevelOneOnePrefab		= null;
	private GameObject	m_buttonLevelOneTenPrefab		= null;
	private GameObject	m_buttonLevelOneHundredPrefab	= null;
	private GameObject	m_buttonLevelOneThousandPrefab	= null;
	/// <summary>
	/// Source of every loose petal, and of the color, White and Red sprites looked up by child
	/// name.
	/// </summary>
	private GameObject	m_petalPrefab					= null;
	private GameObject	m_tipsTextPrefab				= null;
	
	// Level two prefabs
	private GameObject	m_buttonLevelTwoPrefab	  		= null;
	private GameObject	m_walkingPathPrefab				= null;

	// BK
	private GameObject	m_BKPrefab						= null;
		
	#endregion

	// Size
	private float		m_size;
	
	#endregion
	
	#region Messages
	/// <summary>
	/// The order matters. Prefabs must be loaded before InitGameVariables reads the BK prefab, and
	/// m_currentTest must be 0 before BuildSectionUI indexes m_randomPetal with it.
	/// </summary>
	void Start()
	{
		BuildCommonUI ();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	#endregion
	
	#region Private Methods
	/// <summary>
	/// Fetches the prefabs by name from p_assetBundle. The default font is assigned to the text
	/// meshes on the prefab assets themselves, so every later Instantiate already carries that
	/// font.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Set default font for text mesh
		Font font = ResourceManager.Instance.defaultChineseFont;

		m_buttonLevelOneOnePrefab		= p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneOne");
		m_buttonLevelOneTenPrefab		= p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneTen");
		m_buttonLevelOneHundredPrefab	= p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneHundred");
		m_buttonLevelOneThousandPrefab	= p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneThousand");
		m_petalPrefab					= p_assetBundle.LoadAsset<GameObject>("Petal");
		m_tipsTextPrefab				= p_assetBundle.LoadAsset<GameObject>("TipsText");

		// Set text mesh font. The following are the same.
		m_tipsTextPrefab.GetComponent<TextMesh>().font					= font;
		// The renderer gets the font's material so its glyphs are drawn from the same font texture
		// the TextMesh uses.
		m_tipsTextPrefab.GetComponent<MeshRenderer>().material			= font.material;

		m_buttonLevelTwoPrefab = p_assetBundle.LoadAsset<GameObject> ("ButtonLevelTwo");
		m_buttonLevelTwoPrefab.transform.Find ("text").GetComponent<TextMesh> ().font = font;
		m_buttonLevelTwoPrefab.transform.Find ("text").GetComponent<MeshRenderer> ().material = font.material;

		
		m_walkingPathPrefab				= p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_BKPrefab						= p_assetBundle.LoadAsset<GameObject>("BK");  
	}
	
	/// <summary>
	/// Reads the level, draws a quantity for each of the m_maxTest tests, and replaces the scene
	/// background sprite with the one from the BK prefab.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel					= GameController.Instance.currentLevel;

		m_randomPetal					= new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
		{
			// Random.Range with ints excludes the upper bound, so petalType is 0 to 3, which maps
			// to 1, 10, 100 and 1000.
			int petalType = Random.Range(0, 4);
			switch (petalType)
			{
			case 0:
				m_randomPetal[i]			= 1;

				break;
			case 1:
				m_randomPetal[i]			= 10;

				break;
			case 2:
				m_randomPetal[i]			= 100;

				break;
			case 3:
				m_randomPetal[i]			= 1000;
				break;
			default:
				i--;
				break;
			}
			// Redraws entry i when it repeats the previous test's quantity, so two tests in a row
			// never ask for the same value. For example, a draw of 10 after 10 is discarded and
			// drawn again.
			if (i > 0 && m_randomPetal [i] == m_randomPetal [i - 1])
				i--;
		}

		m_currentTestIsCorrect			= true;


		
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
	}

	// On Message Functions
	#region Override On Message Functions
	protected override void BuildSectionUI()
	{
		// Builds one test from m_currentTest, m_randomPos and m_inestColorName. It runs at start
		// and again from NewTest after every test or redo.
		base.ChangeiOSConfirmButton(false);

		// A fresh parent for each test; NewTest destroys the previous one along with everything
		// inside it.
		m_petalParent = new GameObject ("Parent");

		// The walking path survives rebuilds, so it is only created on the first call.
		if (!m_walkingPath) 
		{
			m_walkingPath					= Instantiate (m_walkingPathPrefab);
			m_walkingPath.transform.position = new Vector3(0f, m_walkingPath.transform.position.y-1f, 0f);
			// Top of the path is its centre y plus half the renderer height. For example, a centre
			// at -3 and a height of 1 give -2.5.
			m_walkingPathPos = new Vector3 (m_walkingPath.transform.position.x, m_walkingPath.transform.position.y + (m_walkingPath.GetComponent<Renderer> ().bounds.size.y / 2f), 0);
			m_walkingPath.SetActive(false);
		}			

		// Random buttons position
		while (m_randomPos.Count < 4) 
		{
			// Rejection sampling draws until all four slot numbers 0 to 3 are in the list, giving
			// a random permutation. The loop only draws when NewTest has cleared the list after a
			// correct answer; otherwise the list is already full and the old layout is reused.
			int rand = Random.Range (0, 4);
			bool isNewRand = false;
			for (int i=0; i<m_randomPos.Count; i++)
			{
				if (m_randomPos [i] == rand)
					isNewRand = true;
			}
			if (!isNewRand)
				m_randomPos.Add (rand);
		}
		
		if (m_currentLevel == 0) 
		{
			m_buttonLevelOneOne = Instantiate (m_buttonLevelOneOnePrefab);
			m_buttonLevelOneOne.name = "one";
			// GetPetalColor draws a new color name only while fewer than two are stored. A fresh
			// test therefore gives one its own color at index 0 and ten its color at index 1, and
			// after a wrong answer the old colors return.
			GetPetalColor (m_buttonLevelOneOne);

			m_buttonLevelOneTen = Instantiate (m_buttonLevelOneTenPrefab);
			m_buttonLevelOneTen.name = "ten";
			GetPetalColor (m_buttonLevelOneTen);

			m_buttonLevelOneHundred	= Instantiate (m_buttonLevelOneHundredPrefab);
			m_buttonLevelOneHundred.name = "hundred";

			m_buttonLevelOneThousand = Instantiate (m_buttonLevelOneThousandPrefab);
			m_buttonLevelOneThousand.name = "thousand";

			// set buttons position
			float posx = m_buttonLevelOneOne.GetComponent <Renderer> ().bounds.size.x;
			float posy = m_buttonLevelOneOne.GetComponent <Renderer> ().bounds.size.y;

			// The slots form a 2x2 grid around x = 0, sized from the one button. A button 3 wide
			// and 2 tall gives x = -2 and 2, a top row at y = posy - 1 = 1 and a bottom row at
			// -1.5. Slots 0 and 1 are the top row, 2 and 3 the bottom row.
			float posx1 = -posx/2f - 0.5f;
			float posx2 = posx/2f + 0.5f;
			float posy1 = -0.5f + posy + 0.5f - 1;
			float posy2 = -1.5f;

			Vector3 pos00 = new Vector3 (posx1, posy1, 0);
			Vector3 pos01 = new Vector3 (posx2, posy1, 0);
			Vector3 pos02 = new Vector3 (posx1, posy2, 0);
			Vector3 pos03 = new Vector3 (posx2, posy2, 0);
			
			// Button i (one, ten, hundred, thousand in that order) goes to slot m_randomPos[i].
			// For example, {2, 0, 3, 1} puts one bottom-left, ten top-left, hundred bottom-right
			// and thousand top-right.
			for (int i=0; i<m_randomPos.Count; i++)
			{
				switch (m_randomPos [i]) {
				case 0:
					if (i == 0) 
						m_buttonLevelOneOne.transform.position = pos00;
					else if (i == 1) 
						m_buttonLevelOneTen.transform.position = pos00;
					else if (i == 2) 
						m_buttonLevelOneHundred.transform.position = pos00;
					else 
						m_buttonLevelOneThousand.transform.position = pos00;
					break;
				case 1:
					if (i == 0) 
						m_buttonLevelOneOne.transform.position = pos01;
					else if (i == 1) 
						m_buttonLevelOneTen.transform.position = pos01;
					else if (i == 2) 
						m_buttonLevelOneHundred.transform.position = pos01;
					else
						m_buttonLevelOneThousand.transform.position = pos01;
					break;
				case 2:
					if (i == 0) 
						m_buttonLevelOneOne.transform.position = pos02;
					else if (i == 1) 
						m_buttonLevelOneTen.transform.position = pos02;
					else if (i == 2) 
						m_buttonLevelOneHundred.transform.position = pos02;
					else 
						m_buttonLevelOneThousand.transform.position = pos02;
					break;
				case 3:
					if (i == 0) 
						m_buttonLevelOneOne.transform.position = pos03;
					else if (i == 1) 
						m_buttonLevelOneTen.transform.position = pos03;
					else if (i == 2) 
						m_buttonLevelOneHundred.transform.position = pos03;
					else 
						m_buttonLevelOneThousand.transform.position = pos03;
					break;
				}
			}

			m_tipsText = Instantiate (m_tipsTextPrefab);
			m_tipsText.transform.position = new Vector3(0, -5, 0);
			
			// Prompt for the current quantity: digits for tests 0 to 3, characters for later
			// tests. MouseDown and InstantiatePetal accept either form.
			switch (m_randomPetal[m_currentTest])
			{
			case 1:
				m_tipsText.transform.GetComponent<TextMesh> ().text = "个";
				if (m_currentTest <= m_maxTest / 2)
					m_tipsText.transform.GetComponent<TextMesh> ().text = "1";
				break;
			case 10:
				m_tipsText.transform.GetComponent<TextMesh> ().text = "十";
				if (m_currentTest <= m_maxTest / 2)
					m_tipsText.transform.GetComponent<TextMesh> ().text = "10";
				break;
			case 100:
				m_tipsText.transform.GetComponent<TextMesh> ().text = "百";
				if (m_currentTest <= m_maxTest / 2)
					m_tipsText.transform.GetComponent<TextMesh> ().text = "100";
				break;
			case 1000:
				m_tipsText.transform.GetComponent<TextMesh> ().text = "千";
				if (m_currentTest <= m_maxTest / 2)
					m_tipsText.transform.GetComponent<TextMesh> ().text = "1000";
				break;
			default:
				break;
			}

		} 
		// Else, level 2 buttons are: 1 10 100 1000
		else 
		{
			// The figure is copied from the child of the matching level-0 button prefab and named
			// so that the answer check and SetFlowerColorToAshen can recognise it.
			switch (m_randomPetal[m_currentTest])
			{
			case 1:
				m_tipsPetal = Instantiate (m_buttonLevelOneOnePrefab.transform.Find ("Petal").gameObject);
				m_tipsPetal.name = "Petal";				
				GetPetalColor(m_tipsPetal);
				break;
			case 10:
				m_tipsPetal = Instantiate (m_buttonLevelOneTenPrefab.transform.Find ("Flower").gameObject);
				m_tipsPetal.name = "Flower";				
				GetPetalColor(m_tipsPetal);			
				break;
			case 100:
				m_tipsPetal = Instantiate (m_buttonLevelOneHundredPrefab.transform.Find ("Branch").gameObject);
				m_tipsPetal.name = "Branch";				
				GetPetalColor(m_tipsPetal);
				break;
			case 1000:
				m_tipsPetal = Instantiate (m_buttonLevelOneThousandPrefab.transform.Find ("FlowerNursery").gameObject);
				m_tipsPetal.name = "FlowerNursery";				
				GetPetalColor(m_tipsPetal);
				break;
			default:
				break;
			}
			m_tipsPetal.transform.localScale = new Vector3 (1f, 1f, 0);
			m_tipsPetal.transform.position	 = new Vector3 (0, 0.5f, 0);
			m_tipsPetal.transform.SetParent (m_petalParent.transform);

			// This local hides the list field of the same name; the list is reached through
			// this.m_buttonLevelTwo below.
			GameObject m_buttonLevelTwo = null;
			for (int i=0; i<4; i++)
			{
				m_buttonLevelTwo = Instantiate (m_buttonLevelTwoPrefab);
				
				// With digit labels the Petal child sits at x 0.9. With character labels it sits
				// at x 0.3, and the text is moved left and drawn smaller.
				if (m_currentTest <= m_maxTest / 2) 
				{
					m_buttonLevelTwo.transform.Find ("Petal").localPosition		 = new Vector3 (0.9f, -0.3f, 0);
				}
				else
				{
					m_buttonLevelTwo.transform.Find ("Petal").localPosition		 = new Vector3 (0.3f, -0.3f, 0);
				}

				// Button i always carries the value 1, 10, 100 or 1000 for i = 0 to 3; only its
				// screen position is shuffled.
				switch (i)
				{
				case 0:
					if (m_currentTest <= m_maxTest / 2)
						m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().text = "1";
					else
                    {
						m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().text = "个";
                        m_buttonLevelTwo.transform.Find("text").localPosition = new Vector3(-0.2f, 0f, 0f);
                        m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().characterSize = 0.03f;
                    }
					break;
				case 1:
					if (m_currentTest <= m_maxTest/2)
						m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().text = "10";
					else 
                    {
						m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().text = "十";
                        m_buttonLevelTwo.transform.Find("text").localPosition = new Vector3(-0.2f, 0f, 0f);
                        m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().characterSize = 0.03f;
                    }
					break;
				case 2:
					if (m_currentTest <= m_maxTest/2)
						m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().text = "100";
					else
                    {
						m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().text = "百";
                        m_buttonLevelTwo.transform.Find("text").localPosition = new Vector3(-0.2f, 0f, 0f);
                        m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().characterSize = 0.03f;
                    }
					break;
				case 3:
					if (m_currentTest <= m_maxTest/2)
						m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().text = "1000";
					else 
                    {
						m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().text = "千";
                        m_buttonLevelTwo.transform.Find("text").localPosition = new Vector3(-0.2f, 0f, 0f);
                        m_buttonLevelTwo.transform.Find ("text").GetComponent<TextMesh> ().characterSize = 0.03f;
                    }
					break;
				default:
					break;
				}

				m_buttonLevelTwo.AddComponent <BoxCollider2D> ();
				m_buttonLevelTwo.AddComponent <OnMouseAction> ();
				m_buttonLevelTwo.name											 = "buttonLevelTwo";
				// x = -6 + 4 * slot, so slots 0 to 3 land at x = -6, -2, 2 and 6, all at y = -5.
				m_buttonLevelTwo.transform.position = new Vector3((-6 + m_randomPos[i]*4f), -5, 0);

				this.m_buttonLevelTwo.Add (m_buttonLevelTwo);
			}
		}

		// The player is reset to the left edge at 70% scale on every rebuild.
		p_player.transform.localScale   						= new Vector3(0.7f, 0.7f, 1);
		p_player.transform.position 							= new Vector3(-9, -4.5f, 0);
	}

	/// <summary>
	/// Routes pointer events. The base class handles each event first, and nothing more happens
	/// while an answer animation runs or while the base reports p_blocked.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
			return;

		base.MouseActions(sender, eventString);

		if (p_blocked) return;

		// Redo rebuilds the current test with its layout kept; see RedoCurrentTest.
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest ();
		}

		// Children of the status bar are not answer buttons, so they get no highlight or answer
		// handling.
		if (sender.transform.parent == p_statusBar.transform) return;

		//iOS MOUSEEXIT
		if (ResourceManager.Instance.isTablet) 
		{
			// On tablets a choice commits on release: "down" highlights the touched object, "exit"
			// over that same object cancels it, and "up" commits whatever is still held.
			if (eventString == "down") 
			{
				// Only one object is highlighted at a time, so a new touch first removes the
				// previous highlight.
				if(m_clickObj != null)
				{
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
				m_clickObj = sender;
				MouseEnter(sender);
			}

			if (eventString == "exit") 
			{
				if (m_clickObj && m_clickObj == sender) 
				{
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
			}

			if (eventString == "up" && m_clickObj) 
			{
				//add enter judge below to solve ios mouse down enter exit down exit up consequence problem
				MouseExit(m_clickObj);
				MouseDown(m_clickObj);
				m_clickObj = null;
			}
		} 
		else 
		{
			// With a mouse, hovering highlights a button and the press itself commits the answer.
			if (eventString == "enter") 
				MouseEnter(sender);
			if (eventString == "exit")
				MouseExit(sender);
			if(eventString == "down")
				MouseDown(sender);
		}

	}
	
	/// <summary>
	/// Judges the answer, removes the other choices and starts the animation chain. It sets
	/// m_duringAnimation, which only NewTest clears.
	/// </summary>
	private void MouseDown (GameObject sender)
	{
		m_duringAnimation = true;
		GameObject testFlower = null;
		if (m_currentLevel == 0)
		{
			// The answer is correct when the chosen button's name fits the prompt in its digit or
			// character form. For example, the "ten" button matches "10" or "十".
			if (sender.name == m_tipsText.GetComponent<TextMesh> ().text || sender.name == "one" && (m_tipsText.GetComponent<TextMesh> ().text == "1" || m_tipsText.GetComponent<TextMesh> ().text == "个") || 
			    sender.name == "ten" && (m_tipsText.GetComponent<TextMesh> ().text == "10" || m_tipsText.GetComponent<TextMesh> ().text == "十") || 
			    sender.name == "hundred" && (m_tipsText.GetComponent<TextMesh> ().text == "100" || m_tipsText.GetComponent<TextMesh> ().text == "百") || 
			    sender.name == "thousand" && (m_tipsText.GetComponent<TextMesh> ().text == "1000" || m_tipsText.GetComponent<TextMesh> ().text == "千")) 
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}

			// Destroy unchoosed petal
			if (sender != m_buttonLevelOneOne) 
			{
				Destroy (m_buttonLevelOneOne);
			} 
			else 
			{
				// The chosen button's figure child is moved under m_petalParent before its button
				// is destroyed, so it survives as testFlower. The other buttons are destroyed
				// whole.
				testFlower = m_buttonLevelOneOne.transform.Find ("Petal").gameObject;
				testFlower.transform.SetParent (m_petalParent.transform);
				Destroy (m_buttonLevelOneOne);
			}

			if (sender != m_buttonLevelOneTen) 
			{
				Destroy (m_buttonLevelOneTen);
			} 
			else 
			{
				testFlower = m_buttonLevelOneTen.transform.Find ("Flower").gameObject;
				testFlower.transform.SetParent (m_petalParent.transform);
				Destroy (m_buttonLevelOneTen);
			}

			if (sender != m_buttonLevelOneHundred) 
			{
				Destroy (m_buttonLevelOneHundred);
			} 
			else 
			{
				testFlower = m_buttonLevelOneHundred.transform.Find ("Branch").gameObject;
				testFlower.transform.SetParent (m_petalParent.transform);
				Destroy (m_buttonLevelOneHundred);
			}
			
			if (sender != m_buttonLevelOneThousand) 
			{
				Destroy (m_buttonLevelOneThousand);
			} 
			else 
			{
				testFlower = m_buttonLevelOneThousand.transform.Find ("FlowerNursery").gameObject;
				testFlower.transform.SetParent (m_petalParent.transform);
				Destroy (m_buttonLevelOneThousand);
			}

			// Grows the figure to full size and moves it to (0, 0.5) over 0.5 s. On completion
			// SetFlowerColorToAshen whitens it and continues the chain.
			iTween.ScaleTo (testFlower, iTween.Hash ("x", 1f, "y" , 1f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(testFlower, iTween.Hash ("x", 0, "y", 0.5f, "easeType", "linear", "time", 0.5f, "oncomplete", "SetFlowerColorToAshen", "onCompleteTarget", base.gameObject, "oncompleteparams", testFlower));
		}
		else 
		{
			// The chosen button's label is kept as testFlower and moved under m_petalParent, so it
			// outlives the four buttons destroyed next.
			testFlower = sender.transform.Find ("text").gameObject;
			testFlower.transform.SetParent (m_petalParent.transform);

			// Destroy unchoosed buttons
			for (int i=0; i<m_buttonLevelTwo.Count; i++)
			{
				Destroy (m_buttonLevelTwo[i]);
			}
			m_buttonLevelTwo.Clear ();

			// check if answer is correct
			if (m_tipsPetal.name == testFlower.GetComponent<TextMesh>().text || m_tipsPetal.name == "Petal" && (testFlower.GetComponent<TextMesh> ().text == "1" || testFlower.GetComponent<TextMesh> ().text == "个") || 
			    m_tipsPetal.name == "Flower" && (testFlower.GetComponent<TextMesh> ().text == "10" || testFlower.GetComponent<TextMesh> ().text == "十") || 
			    m_tipsPetal.name == "Branch" && (testFlower.GetComponent<TextMesh> ().text == "100" || testFlower.GetComponent<TextMesh> ().text == "百") || 
			    m_tipsPetal.name == "FlowerNursery" && (testFlower.GetComponent<TextMesh> ().text == "1000" || testFlower.GetComponent<TextMesh> ().text == "千")) 
			{
				// Reached when the label fits the shown figure in digit or character form: Petal
				// with 1, Flower with 10, Branch with 100, FlowerNursery with 1000.
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}

			// Storing the label here lets the Destroy(m_tipsText) in InstantiatePetal remove it
			// once the petals exist.
			m_tipsText = testFlower;
			// The shown figure is whitened at once. At this level SetFlowerColorToAshen does not
			// schedule InstantiatePetal, so the label tween below does that.
			SetFlowerColorToAshen (m_tipsPetal);
			// The label slides to (0, -5), where the petals will appear, and its text then sets
			// how many petals to spawn.
			iTween.MoveTo(testFlower, iTween.Hash ("x", 0, "y", -5, "easeType", "linear", "time", 0.5f, "oncomplete", "InstantiatePetal", "onCompleteTarget", base.gameObject, "oncompleteparams", testFlower.GetComponent<TextMesh>().text));
		}
	}
	
	/// <summary>
	/// Shows the sender's child named Enter as a highlight; every sender is expected to have that
	/// child.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		sender.transform.Find ("Enter").gameObject.SetActive (true);
	}
	
	private void MouseExit(GameObject sender)
	{
		sender.transform.Find ("Enter").gameObject.SetActive (false);
	}

	#endregion

	protected override void NewTest ()
	{
		// Removes the figure and all loose petals in one call.
		Destroy(m_petalParent);

		// After a correct answer, BuildSectionUI draws the button layout and colors again. After a
		// wrong answer or a redo they are kept, so the same test repeats unchanged.
		if (m_currentTestIsCorrect)
		{
			m_randomPos.Clear ();
            m_inestColorName.Clear();
		}
		// The slot and petal lists always restart, because the objects they referred to were
		// inside the destroyed parent.
		m_whitePetal.Clear ();
		m_petalObject.Clear ();

		// Buttons and prompt still exist when redo is pressed before any answer. Unity's bool
		// check is false for destroyed objects, so buttons that are already gone are skipped.
		if (m_buttonLevelOneOne) 
		{
			Destroy (m_buttonLevelOneOne);
		}
		if (m_buttonLevelOneTen) 
		{			
			Destroy (m_buttonLevelOneTen);
		}
		if (m_buttonLevelOneHundred)
		{
			Destroy (m_buttonLevelOneHundred);
		}
		if (m_buttonLevelOneThousand)
		{
			Destroy (m_buttonLevelOneThousand);
		}

		if (m_tipsText) 
		{
			Destroy (m_tipsText);
		}

		if (m_buttonLevelTwo.Count != 0) 
		{
			for (int i=0; i<m_buttonLevelTwo.Count; i++)
			{
				Destroy (m_buttonLevelTwo[i]);
			}
			m_buttonLevelTwo.Clear ();
		}

		// Input is re-enabled only after the new test is in place.
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Marks the test as failed so NewTest keeps the layout and colors, then rebuilds the same test
	/// without calling Finish or touching the status bar.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	/// <summary>
	/// Points p_beaconMiddle at the leftmost spawned petal, or at (-3.5, 0, 0) when none exist, and
	/// then runs the base failure handling. Finish calls this version directly.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		if (m_petalObject.Count > 0) 
		{
			Vector3 minPetalPos = m_petalObject [0].transform.position;  
			for (int i=1; i<m_petalObject.Count; i++)
			{
				if (m_petalObject [i].transform.position.x < minPetalPos.x) 
				{
					minPetalPos = m_petalObject [i].transform.position;
				}
			}

			p_beaconMiddle.transform.position = minPetalPos;
		} 
		else
		{
			p_beaconMiddle.transform.position = new Vector3 (-3.5f, 0, 0);
		}
			
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// End of every animation chain, reached through a timer from ToColor or from MoveParentDown.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect)
		{		
			m_currentTest++;
			// Share of tests passed. For example, the third correct answer gives 3 / 7 ≈ 0.43 and
			// the seventh gives 1.
			float passedRatio = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(passedRatio);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
		
	}

	/// <summary>
	/// Colors a petal-level figure or button from m_inestColorName, first adding a random color
	/// name while fewer than two are stored.
	/// </summary>
	void GetPetalColor(GameObject obj)
	{
		string colorName;
		int 	randColor;
		
		if (m_inestColorName.Count < 2)
		{
			colorName = string.Empty;
			// An int range of 0 to 5 yields 0 to 4, so one of five color names is added. The two
			// stored names may be equal.
			randColor = Random.Range (0, 5);
			switch (randColor)
			{
			case 0 : 			
				colorName = "Yellow";
				break;
			case 1:
				colorName = "Blue";
				break;
			case 2:
				colorName = "Orange";
				break;
			case 3:
				colorName = "Pink";
				break;
			case 4:
				colorName = "Purple";
				break;
			default :
				colorName = "Red";
				break;
			}
			m_inestColorName.Add (colorName);
		}
		
		// Petal and one use color index 0, a level-two Flower uses index 0 for its children "1" to
		// "10", and the ten button uses index 1. Any other name, such as Branch or FlowerNursery,
		// keeps its prefab colors.
		if (obj.name == "Petal") 
		{
			obj.GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find (m_inestColorName[0]).GetComponent<SpriteRenderer> ().sprite;
		}
		else if (obj.name == "one") 
		{
			obj.transform.Find ("Petal").GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find (m_inestColorName[0]).GetComponent<SpriteRenderer> ().sprite;
		}
		else if (obj.name == "Flower")
		{
			for (int i=0; i<10; i++)
			{
				obj.transform.Find ((i+1).ToString()).GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find (m_inestColorName[0]).GetComponent<SpriteRenderer> ().sprite;
			}
		}
		else if (obj.name == "ten") 
		{
			for (int i=0; i<10; i++)
			{
				obj.transform.Find ("Flower").Find ((i+1).ToString ()).GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find (m_inestColorName[1]).GetComponent<SpriteRenderer> ().sprite;
			}
		} 
	}

	/// <summary>
	/// Turns the figure into empty white slots and records each slot in m_whitePetal in a fixed
	/// order: 1 for Petal, 10 for Flower, 10 x 10 = 100 for Branch and 10 x 10 x 10 = 1000 for
	/// FlowerNursery. MovePetal compares this count with the number of spawned petals.
	/// </summary>
	void SetFlowerColorToAshen (GameObject temp)
	{
		m_testFlower = temp;
		switch (temp.name)
		{
		case "Petal":
			temp.GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
			this.m_whitePetal.Add(temp);
			break;
		case "Flower":
			// Colored parts are hidden and gray variants shown; ToColor reverses these same
			// switches.
			temp.transform.Find ("Yellow").gameObject.SetActive (false);
			for (int i=0; i<10; i++)
			{
				temp.transform.Find ((i+1).ToString ()).GetComponent <SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
				this.m_whitePetal.Add(temp.transform.Find ((i+1).ToString ()).gameObject);
			}
			break;
		case "Branch":
			temp.transform.Find ("GrayBranch").gameObject.SetActive (true);
			temp.transform.Find ("GreenBranch").gameObject.SetActive (false);
			for (int j=0; j<10; j++)
			{
				temp.transform.Find ("Flower" + (j + 1).ToString ()).Find("Yellow").gameObject.SetActive (false);
				for (int i=0; i<10; i++)
				{
					temp.transform.Find ("Flower" + (j + 1).ToString ()).Find ((i+1).ToString()).GetComponent <SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
					this.m_whitePetal.Add(temp.transform.Find ("Flower" + (j + 1).ToString ()).Find ((i+1).ToString ()).gameObject);

				}
			}
			break;
		case "FlowerNursery":
			temp.transform.Find ("White").gameObject.SetActive (true);
			temp.transform.Find ("Green").gameObject.SetActive (false);
			for (int k=0; k<10; k++)
			{
				temp.transform.Find ("Branch"+(k+1).ToString()).Find ("GrayBranch").gameObject.SetActive (true);
				temp.transform.Find ("Branch" + (k+1).ToString ()).Find ("GreenBranch").gameObject.SetActive (false);
				for (int j=0; j<10; j++)
				{
					temp.transform.Find ("Branch" + (k + 1).ToString ()).Find ("Flower" + (j + 1).ToString ()).Find("Yellow").gameObject.SetActive (false);
					for (int i=0; i<10; i++)
					{
						temp.transform.Find ("Branch" + (k + 1).ToString ()).Find ("Flower" + (j + 1).ToString ()).Find((i + 1).ToString()).GetComponent <SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
						this.m_whitePetal.Add(temp.transform.Find ("Branch" + (k + 1).ToString ()).Find ("Flower" + (j + 1).ToString ()).Find((i + 1).ToString()).gameObject);
					}
				}
			}
			break;
		default:
			temp.GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
			break;	
		}

		// At level 0, a 0.5 s iTween on the manager itself with no target coordinates acts as a
		// timer. When it completes, it calls InstantiatePetal with the prompt text.
		if (m_currentLevel == 0) 
		{
			iTween.MoveTo(base.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "InstantiatePetal", "onCompleteTarget", base.gameObject, "oncompleteparams", m_tipsText.GetComponent<TextMesh>().text));
		}
	}

	/// <summary>
	/// Spawns one loose petal per unit of the quantity under m_petalParent, colored and piled near
	/// y = -5. It then destroys m_tipsText and schedules MovePetal.
	/// </summary>
	void InstantiatePetal(string petalNum)
	{
		int petal = 0;

		// The digit and character forms map to the same count; any other text leaves petal at 0
		// and nothing is spawned.
		switch (petalNum)
		{
		case "1" :
			petal = 1; 
			break;
		case "个" :
			petal = 1;
			break;
		case "10" :
			petal = 10; 
			break;
		case "十" :
			petal = 10;
			break;
		case "100" :
			petal = 100; 
			break;
		case "百" :
			petal = 100;
			break;
		case "1000" :
			petal = 1000; 
			break;
		case "千" :
			petal = 1000;
			break;
		default :
			break;
		}
		
		int petalColor=0;

		for (int i = 0; i < petal; i ++)
		{
			m_obj							= Instantiate (m_petalPrefab);
			
			// Each color child is drawn one sorting order above its prefab value. All of them are
			// then hidden so that exactly one can be switched on below.
			m_obj.transform.Find ("Yellow").GetComponent <SpriteRenderer> ().sortingOrder ++;
			m_obj.transform.Find ("Blue").GetComponent <SpriteRenderer> ().sortingOrder ++;
			m_obj.transform.Find ("Orange").GetComponent <SpriteRenderer> ().sortingOrder ++;
			m_obj.transform.Find ("Pink").GetComponent <SpriteRenderer> ().sortingOrder ++;
			m_obj.transform.Find ("Red").GetComponent <SpriteRenderer> ().sortingOrder ++;
			m_obj.transform.Find ("Purple").GetComponent <SpriteRenderer> ().sortingOrder ++;
			m_obj.transform.Find ("Gray").GetComponent <SpriteRenderer> ().sortingOrder ++;
			m_obj.transform.Find ("White").GetComponent <SpriteRenderer> ().sortingOrder ++;

			m_obj.transform.Find ("Yellow").gameObject.SetActive (false);
			m_obj.transform.Find ("Blue").gameObject.SetActive (false);
			m_obj.transform.Find ("Orange").gameObject.SetActive (false);
			m_obj.transform.Find ("Pink").gameObject.SetActive (false);
			m_obj.transform.Find ("Red").gameObject.SetActive (false);
			m_obj.transform.Find ("Purple").gameObject.SetActive (false);
			m_obj.transform.Find ("Gray").gameObject.SetActive (false);
			m_obj.transform.Find ("White").gameObject.SetActive (false);

			// A single petal uses color 0. Up to ten petals use the color of the figure they
			// match: index 1 for the level-0 ten button, index 0 otherwise. Larger counts use
			// bands of ten per color.
			if (petal == 1)
			{
				m_obj.transform.Find (m_inestColorName[0]).gameObject.SetActive (true);
			}
			else if (petal < 11)
			{
				if (m_currentLevel == 0)
				{
					m_obj.transform.Find (m_inestColorName[1]).gameObject.SetActive (true);
				}
				else
				{
					m_obj.transform.Find (m_inestColorName[0]).gameObject.SetActive (true);
				}
			}
			else
			{
				// For counts above ten, petalColor equals i % 100, giving ten petals each of pink,
				// orange, yellow, blue and purple, then the same again. For example, the 25th
				// petal (petalColor 24) is yellow and the 55th is pink.
				if (petalColor == 100)
					petalColor = 0;

				if (petalColor < 10 || (petalColor >= 50 && petalColor < 60))
					m_obj.transform.Find ("Pink").gameObject.SetActive (true);
				else if (petalColor < 20 || (petalColor >= 60 && petalColor < 70))
					m_obj.transform.Find ("Orange").gameObject.SetActive (true);
				else if (petalColor < 30 || (petalColor >= 70 && petalColor < 80))
					m_obj.transform.Find ("Yellow").gameObject.SetActive (true);
				else if (petalColor < 40 || (petalColor >= 80 && petalColor < 90))
					m_obj.transform.Find ("Blue").gameObject.SetActive (true);
				else m_obj.transform.Find ("Purple").gameObject.SetActive (true);

				petalColor++;
			}
			
			// Name is (i + 1) / 10 + (i + 1) % 10; for example, i = 24 gives 2 + 5 = 7.
			m_obj.name = ((i + 1) / 10 + (i + 1) % 10).ToString ();
			m_obj.transform.eulerAngles = new Vector3 (0f, 0f, Random.Range (0f, 360f));
			m_obj.transform.localScale = new Vector3 (0.25f, 0.25f, 0f);
			if (petal > 100)
			{
				m_obj.transform.localScale = new Vector3 (0.25f, 0.25f, 0f);
			}
			// The first petal sits at the label's spot (0, -5); the rest form a pile whose rows
			// narrow as they rise.
			if (i == 0)
			{
				m_obj.transform.position = new Vector3(0, -5, 0);
			}
			else if (petal < 11)
			{
				// For up to ten petals, i picks the row: i from 1 to 4 at y -5.5, 5 to 7 at -5.3,
				// and 8 and 9 at -5.1.
				if (i < 5) 
				{
					m_obj.transform.position = new Vector3 (Random.Range (-0.9f, 0.9f), -5.5f + Random.Range(0f, 0f), 0f);
				}
				else if (i < 8)
				{
					m_obj.transform.position = new Vector3(Random.Range(-0.6f, 0.6f), -5.3f + Random.Range(0f, 0f), 0f);
				}
				else
				{
					m_obj.transform.position = new Vector3(Random.Range(-0.3f, 0.3f), -5.1f + Random.Range(0f, 0f), 0f);
				}
			}
			else if (petal < 101)
			{
				// Above ten, petalColor has already been incremented here, so it runs from 1 to
				// 100. Values below 30 take the bottom row at y -5.5, below 55 the row at -5.3,
				// and so on up to -4.2, each row narrower. Counts over 100 repeat this pattern per
				// hundred at a wider spread.
				if (petalColor < 30)
				{
					m_obj.transform.position = new Vector3(Random.Range(-2.0f, 2.0f), (-5.5f + Random.Range(-0.2f, 0.2f)), 0f);
				}
				else if (petalColor < 55)
				{
					m_obj.transform.position = new Vector3(Random.Range( -1.75f, 1.75f), (-5.3f + Random.Range(-0.2f, 0.2f)), 0f);
				}
				else if (petalColor < 75)
				{
					m_obj.transform.position = new Vector3(Random.Range(-1.5f, 1.5f), (-5.1f + Random.Range (-0.2f, 0.2f)), 0f);	
				}
				else if (petalColor < 90)
				{
					m_obj.transform.position = new Vector3 (Random.Range (-1.25f, 1.25f), (-4.8f + Random.Range (-0.2f, 0.2f)), 0f);
				}
				else if (petalColor < 95)
				{
					m_obj.transform.position = new Vector3 (Random.Range(-1.0f, 1.0f), (-4.5f + Random.Range(-0.2f, 0.2f)), 0f);
				}
				else
				{
					m_obj.transform.position = new Vector3 (Random.Range(-0.75f, 0.75f), (-4.2f + Random.Range(-0.2f, 0.2f)), 0f);
				}
			}
			else
			{
				if (petalColor < 30)
				{
					m_obj.transform.position = new Vector3(Random.Range(-4.0f, 4.0f), (-5.5f + Random.Range(-0.2f, 0.2f)), 0f);
				}
				else if (petalColor < 55)
				{
					m_obj.transform.position = new Vector3(Random.Range(-3.5f, 3.5f), (-5.3f + Random.Range(-0.2f, 0.2f)), 0f);
				}
				else if (petalColor < 75)
				{
					m_obj.transform.position = new Vector3(Random.Range(-3.0f, 3.0f), (-5.1f + Random.Range(-0.2f, 0.2f)), 0f);	
				}
				else if (petalColor < 90)
				{
					m_obj.transform.position = new Vector3(Random.Range(-2.5f, 2.5f), (-4.8f + Random.Range(-0.2f, 0.2f)), 0f);
				}
				else if (petalColor < 95)
				{
					m_obj.transform.position = new Vector3(Random.Range(-2.0f, 2.0f), ( -4.5f + Random.Range(-0.2f, 0.2f)), 0f);
				}
				else
				{
					m_obj.transform.position = new Vector3(Random.Range(-1.7f, 1.7f), ( -4.2f + Random.Range (-0.2f, 0.2f)), 0f);
				}
			}

			// Spawn order in m_petalObject is the order MovePetal pairs with m_whitePetal.
			m_petalObject.Add (m_obj);
			this.m_petalPos.Add (m_obj.transform.position);
			
			m_obj.transform.SetParent(m_petalParent.transform);
		}
		// Removes the prompt at level 0, or the moved label at other levels, now replaced by the
		// petals.
		Destroy (m_tipsText);
		// A 0.5 s timer on the manager starts MovePetal after the pile appears.
		iTween.MoveTo (base.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MovePetal", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Flies petal i to white slot i, matching its scale, rotation and position over 0.5 s. Petals
	/// start in batches, with a 0.01 s pause after every tenth, and the chain then branches on how
	/// the two counts compare.
	/// </summary>
	IEnumerator MovePetal ()
	{
		// Equal counts mean every slot is filled, so ToColor restores the figure's colors.
		if (m_petalObject.Count == m_whitePetal.Count) {
			for (int i = 0; i < m_whitePetal.Count; i++) {
				iTween.ScaleTo (m_petalObject [i], iTween.Hash ("x", m_whitePetal [i].transform.lossyScale.x, "y", m_whitePetal [i].transform.lossyScale.y,
								"easeType", "linear", "time", 0.5f)); 
				iTween.RotateTo (m_petalObject [i], iTween.Hash ("z", m_whitePetal [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo (m_petalObject [i], iTween.Hash ("x", m_whitePetal [i].transform.position.x, "y",
					m_whitePetal [i].transform.position.y, "easeType", "linear", "time", 0.5f));
				if (i % 10 == 0) {
					yield return new WaitForSeconds (0.01f);
				}
				if (i + 1 == m_whitePetal.Count) {
					iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ToColor", "onCompleteTarget", this.gameObject));
				}
			}
		} 
		else if (m_petalObject.Count > m_whitePetal.Count) 
		{
			// More petals than slots: the extra petals stay in the pile, and ToColor is scheduled
			// once the index reaches the last slot.
			for (int i = 0; i < m_petalObject.Count; i++) {
				if (i < m_whitePetal.Count) {
					iTween.ScaleTo (m_petalObject [i], iTween.Hash ("x", m_whitePetal [i].transform.lossyScale.x, "y", m_whitePetal [i].transform.lossyScale.y,
					"easeType", "linear", "time", 0.5f)); 
					iTween.RotateTo (m_petalObject [i], iTween.Hash ("z", m_whitePetal [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo (m_petalObject [i], iTween.Hash ("x", m_whitePetal [i].transform.position.x, "y",
                        m_whitePetal [i].transform.position.y, "easeType", "linear", "time", 0.5f));
					if (i % 10 == 0) { 
						yield return new WaitForSeconds (0.01f); 
					}
				}
				if (i+1 == m_whitePetal.Count)
				{
					iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "ToColor", "onCompleteTarget", this.gameObject));
				}
			}
		} 
		else 
		{
			// Fewer petals than slots: the empty slots are collected. After the fill settles, they
			// flash red and white four times, 0.4 s per flash, and then MoveParentDown lowers the
			// figure without recoloring it.
			List <GameObject> flickerObject = new List <GameObject>();
			for (int i = 0; i < m_whitePetal.Count; i ++)
			{
				if (i < m_petalObject.Count) 
				{
					iTween.ScaleTo (m_petalObject [i], iTween.Hash ("x", m_whitePetal [i].transform.lossyScale.x, "y", m_whitePetal [i].transform.lossyScale.y,
					"easeType", "linear", "time", 0.5f)); 
					iTween.RotateTo (m_petalObject [i], iTween.Hash ("z", m_whitePetal [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo (m_petalObject [i], iTween.Hash ("x", m_whitePetal [i].transform.position.x, "y",
                        m_whitePetal [i].transform.position.y, "easeType", "linear", "time", 0.5f));
					
					if (i % 10 == 0) { 
						yield return new WaitForSeconds (0.01f); 
					}
				}
				else
				{
					flickerObject.Add(m_whitePetal[i]);
				}
			}

			yield return new WaitForSeconds(0.6f);

			int flickerNum = 4;
			while (flickerNum > 0)
			{
				flickerNum --;

				for (int i = 0; i < flickerObject.Count; i ++)
					flickerObject [i].GetComponent <SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("Red").GetComponent <SpriteRenderer> ().sprite;
				yield return new WaitForSeconds(0.2f);
				
				for (int i = 0; i < flickerObject.Count; i ++)
					flickerObject [i].GetComponent <SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent <SpriteRenderer> ().sprite;
				yield return new WaitForSeconds(0.2f);

			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveParentDown", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// Lowers m_petalParent so the figure rests on the walking path, at target y =
	/// m_walkingPathPos.y + bucketHeight - the figure's local y. For example, a path top of -2.5, a
	/// Flower whose petal "1" is 1 tall and a local y of 0.5 give -2.0. A 0.8 s timer then calls
	/// Finish.
	/// </summary>
	void MoveParentDown()
	{
		float bucketHeight = 0f;
		switch (m_testFlower.name)
		{
		case "Petal":
			break;
		case "Flower":
			bucketHeight = m_testFlower.transform.Find ("1").GetComponent <Renderer> ().bounds.size.y;
			break;
		case "Branch":
			bucketHeight = m_testFlower.transform.Find ("GrayBranch").GetComponent <Renderer> ().bounds.size.y/2;
			break;
		case "FlowerNursery":
			bucketHeight = m_testFlower.transform.Find ("White").GetComponent <Renderer> ().bounds.size.y/2;
			break;
		}
		iTween.MoveTo (m_petalParent, iTween.Hash ("y", m_walkingPathPos.y + bucketHeight - m_testFlower.transform.localPosition.y, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.8f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Reverses the gray switches of SetFlowerColorToAshen for Flower, Branch and FlowerNursery; a
	/// single Petal is left as it is. Finish follows after a 0.5 s timer.
	/// </summary>
	void ToColor()
	{		
		switch (m_testFlower.name)
		{
		case "Petal":
			break;
		case "Flower":
			m_testFlower.transform.Find ("Yellow").gameObject.SetActive (true);
			break;
		case "Branch":
			m_testFlower.transform.Find ("GrayBranch").gameObject.SetActive (false);
			m_testFlower.transform.Find ("GreenBranch").gameObject.SetActive (true);
			for (int j=0; j<10; j++)
			{
				m_testFlower.transform.Find ("Flower" + (j + 1).ToString ()).Find("Yellow").gameObject.SetActive (true);
			}
			break;
		case "FlowerNursery":
			m_testFlower.transform.Find ("White").gameObject.SetActive (false);
			m_testFlower.transform.Find ("Green").gameObject.SetActive (true);
			for (int k=0; k<10; k++)
			{
				m_testFlower.transform.Find ("Branch"+(k+1).ToString()).Find ("GrayBranch").gameObject.SetActive (false);
				m_testFlower.transform.Find ("Branch"+(k+1).ToString()).Find ("GreenBranch").gameObject.SetActive (true);
				for (int j=0; j<10; j++)
				{
					m_testFlower.transform.Find ("Branch" + (k + 1).ToString ()).Find ("Flower" + (j + 1).ToString ()).Find("Yellow").gameObject.SetActive (true);
				}
			}
			break;
		default:
			m_testFlower.GetComponent<SpriteRenderer> ().sprite = m_petalPrefab.transform.Find ("White").GetComponent<SpriteRenderer> ().sprite;
			break;
		}
		iTween.MoveTo (base.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", base.gameObject));
	}
	#endregion
}
