/*
 * Runs a place-value counting exercise of seven tests, each with a target of 1, 10 or 100 shown as
 * a single petal, a ten-petal flower or a branch of ten such flowers. Below level 2 the player
 * picks the picture that matches a numeral or Chinese character; from level 2 a picture is shown
 * and the player picks one of three number buttons. MouseActions passes a committed pick to
 * MouseDown, which grades it and starts a chain of iTween callbacks. SetFlowerColorToAshen whitens
 * the shape, InstantiatePetal drops one coloured petal per unit, MovePetal flies them onto the
 * white petals, and ToColor or MoveParentDown lead to Finish. The shapes and petals of a round sit
 * under m_petalParent, which NewTest destroys along with leftover buttons before BuildSectionUI
 * builds the next round, keeping layout and colours when the last answer was wrong.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Relies on the SectionManager base for p_assetBundle, p_player, p_redo, p_statusBar, p_blocked,
/// p_beaconMiddle and the player and status-bar update calls used below.
/// </summary>
public class PVCMultipleChoicePetalsManager : SectionManager
{
	private GameObject m_obj;
	private GameObject m_buttonLevelOneOne;
	private GameObject m_buttonLevelOneTen;
	private GameObject m_buttonLevelOneHundred;
	private GameObject m_buttonLevelOneThousand;
	/// <summary>
	/// Level-two answer buttons, three per round; emptied when one is clicked and again in NewTest.
	/// </summary>
	private List<GameObject> m_buttonLevelTwo = new List<GameObject>();
	/// <summary>
	/// Below level 2 this holds the prompt text created in BuildSectionUI; from level 2 MouseDown
	/// points it at the chosen button's text, and InstantiatePetal destroys whichever it holds.
	/// </summary>
	private GameObject m_tipsText;
	/// <summary>
	/// Root for the round's shape, falling petals and chosen text; destroying it in NewTest removes
	/// them together, and MoveParentDown slides them as one unit.
	/// </summary>
	private GameObject m_petalParent;
	/// <summary>
	/// The shape last whitened by SetFlowerColorToAshen; ToColor and MoveParentDown branch on its
	/// name.
	/// </summary>
	private GameObject m_testFlower;
	private GameObject m_walkingPath;
	/// <summary>
	/// From level 2, the shape shown as the question; MouseDown grades against its name (Petal,
	/// Flower or Branch).
	/// </summary>
	private GameObject m_tipsPetal;
	/// <summary>
	/// On tablets, the button highlighted by the last press, committed on release.
	/// </summary>
	private GameObject m_clickObj;
	
	/// <summary>
	/// Tests per session; also the denominator of the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index into m_randomPetal; it advances only after a correct answer, so a wrong answer repeats
	/// the same target.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Read by NewTest to decide whether to reshuffle layout and colours, and by Finish to choose
	/// the success or failure path.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an answer is committed and cleared at the end of NewTest; all input is dropped in
	/// between.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	private int m_int;
	/// <summary>
	/// Up to two colour names: index 0 colours the single petal, index 1 the ten-petal flower on
	/// the level-one button; kept across a wrong answer.
	/// </summary>
	private List<string> m_inestColorName = new List<string>();
	/// <summary>
	/// Slot per answer button, a permutation of 0, 1 and 2; below level 2 the slots are left, right
	/// and middle, from level 2 they are x = -4, 0 and 4.
	/// </summary>
	private List<int> m_randomPos = new List<int>();
	private List<Vector3> m_petalPos = new List<Vector3>();
	/// <summary>
	/// Target value per test, each 1, 10 or 100.
	/// </summary>
	private int[] m_randomPetal;
	/// <summary>
	/// White petals of the shape in hierarchy order; MovePetal pairs them by index with
	/// m_petalObject.
	/// </summary>
	private List<GameObject> m_whitePetal = new List<GameObject>();
	/// <summary>
	/// Falling petals made by InstantiatePetal, in creation order.
	/// </summary>
	private List<GameObject> m_petalObject = new List<GameObject>();

	/// <summary>
	/// Top-centre of the walking path, the ground line MoveParentDown lowers the shape onto.
	/// </summary>
	private Vector3 m_walkingPathPos = Vector3.zero;
	private GameObject m_objPrefab;
	private GameObject m_buttonLevelOneOnePrefab;
	private GameObject m_buttonLevelOneTenPrefab;
	private GameObject m_buttonLevelOneHundredPrefab;
	private GameObject m_buttonLevelOneThousandPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_tipsTextPrefab;
	private GameObject m_buttonLevelTwoPrefab;
	private GameObject m_walkingPathPrefab;
	private GameObject m_BKPrefab;
	private float m_size;
	
	/// <summary>
	/// The order matters: prefabs must be loaded before InitGameVariables reads m_BKPrefab, and
	/// m_randomPetal must exist before BuildSectionUI indexes it with m_currentTest.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;		
		
		BuildSectionUI();

	}	
	
	/// <summary>
	/// Fetches prefabs by name from the base's asset bundle and sets the default Chinese font on
	/// the two text prefabs, so every instance made from them later already uses that font.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;

		m_buttonLevelOneOnePrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneOne"); 
		m_buttonLevelOneTenPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneTen"); 
		m_buttonLevelOneHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneHundred"); 
		m_buttonLevelOneThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneThousand"); 
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_tipsTextPrefab = p_assetBundle.LoadAsset<GameObject>("TipsText");
		// A TextMesh needs both the font and the font's material on its MeshRenderer for the
		// glyphs to draw.
		m_tipsTextPrefab.GetComponent<TextMesh>().font = chineseFont;
		m_tipsTextPrefab.GetComponent<MeshRenderer>().material = chineseFont.material;
		m_buttonLevelTwoPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelTwo"); 
		m_buttonLevelTwoPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_buttonLevelTwoPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath"); 
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");


	}

	/// <summary>
	/// Fills m_randomPetal with seven values from {1, 10, 100} such that no two neighbours are
	/// equal, by rejection: an unused draw or a repeat of the previous value steps i back so the
	/// same slot is drawn again.
	/// </summary>
	protected override void InitGameVariables()
	{	
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) 
		{
			// Range(0, 4) returns 0 to 3; the value 3 falls to the default branch and is retried.
			// For example, 10 then 10 is rejected at the second slot, while 10, 1, 10 is kept.
			int j = UnityEngine.Random.Range(0,4);
			switch (j)
			{
				case 0:
					m_randomPetal[i] = 1;
					break;
				case 1:
					m_randomPetal[i] = 10;
					break;
				case 2:
					m_randomPetal[i] = 100;
					break;
				default:
					i--;
					break;
			}
			// After a default-branch i-- this compares an already accepted pair, which differs, so
			// i never steps back twice; at i == -1 the check is skipped and the loop returns to
			// slot 0.
			if (i > 0)
			{
				if (m_randomPetal[i] == m_randomPetal[i - 1]) 
				{
					i--;
				}
			}
		}
		m_currentTestIsCorrect = true;
		// GameObject.Find needs an active scene object named Background; its sprite is replaced
		// with the BK prefab's sprite.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}
	
	/// <summary>
	/// Builds one test from m_randomPetal[m_currentTest]; it runs from Start and again from each
	/// NewTest. Everything created here except the walking path is either parented under
	/// m_petalParent or destroyed explicitly in NewTest.
	/// </summary>
	protected override void BuildSectionUI()
	{
		ChangeiOSConfirmButton(false);
		
		// A fresh root each round; the previous one was passed to Destroy in NewTest just before
		// this call.
		m_petalParent = new GameObject("Parent");

		// The path persists between rounds, so it is built once and then hidden; only its position
		// and bounds are used afterwards.
		if(!m_walkingPath) 
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
			m_walkingPath.transform.position = new Vector3(0,m_walkingPath.transform.position.y-1,0);
			// Centre y plus half the rendered height gives the top edge; e.g. a path at (0, -4)
			// with height 2 gives (0, -3, 0).
			m_walkingPathPos = new Vector3(m_walkingPath.transform.position.x,m_walkingPath.transform.position.y+m_walkingPath.GetComponent<Renderer>().bounds.size.y/2,0);
			m_walkingPath.SetActive(false);
		}

		// Rejection-samples a permutation of 0, 1, 2. NewTest clears it only after a correct
		// answer, so a retried test shows the same layout.
		while (m_randomPos.Count < 3)
		{
			int i = UnityEngine.Random.Range(0, 3);
			bool hasIt = false;

			for (int j = 0; j < m_randomPos.Count; j++)
			{
				if (m_randomPos[j] == i)
				{
					hasIt = true;
				}
			}
			if (!hasIt)
			{
				m_randomPos.Add(i);
			}
		}
		// Levels 0 and 1: three picture buttons and a text prompt naming the value.
		if (m_currentLevel < 2)
		{

			m_buttonLevelOneOne = Instantiate(m_buttonLevelOneOnePrefab);
			m_buttonLevelOneOne.name = "one";
			// The one button takes colour 0 and the ten button colour 1, each added on first use;
			// the hundred button keeps its prefab colours.
			GetPetalColor(m_buttonLevelOneOne);
			m_buttonLevelOneTen = Instantiate(m_buttonLevelOneTenPrefab);
			m_buttonLevelOneTen.name = "ten";
			GetPetalColor(m_buttonLevelOneTen);
			m_buttonLevelOneHundred = Instantiate(m_buttonLevelOneHundredPrefab);
			m_buttonLevelOneHundred.name = "hundred";

			// Despite their names, these hold the one button's rendered width and height. The side
			// slots sit half a width plus 0.5 off centre at y = height - 1; e.g. a 3 × 2 button
			// gives left (-2, 1) and right (2, 1), while the middle slot is fixed at (0, -1.5).
			float m_buttonleftPos = m_buttonLevelOneOne.GetComponent<Renderer>().bounds.size.x;
			float m_buttonRightPos = m_buttonLevelOneOne.GetComponent<Renderer>().bounds.size.y;
			Vector3 left = new Vector3(-m_buttonleftPos/2-0.5f,-0.5f + m_buttonRightPos + 0.5f - 1,0);
			Vector3 right = new Vector3(m_buttonleftPos/2+0.5f,-0.5f + m_buttonRightPos + 0.5f - 1,0);
			Vector3 middle = new Vector3(0,-1.5f,0);
			// Button i (0 one, 1 ten, 2 hundred) goes to slot m_randomPos[i]: 0 left, 1 right, 2
			// middle.
			for (int i = 0; i < m_randomPos.Count; i++)
			{
				switch (m_randomPos[i])
				{
				case 0:
					if (i == 0)
					{
						m_buttonLevelOneOne.transform.position = left;
					}
					else if (i == 1)
					{
						m_buttonLevelOneTen.transform.position = left;
					}
					else if (i == 2)
					{
						m_buttonLevelOneHundred.transform.position = left;
					}
					break;
				case 1:
					if (i == 0)
					{
						m_buttonLevelOneOne.transform.position = right;
					}
					else if (i == 1)
					{
						m_buttonLevelOneTen.transform.position = right;
					}
					else if (i == 2)
					{
						m_buttonLevelOneHundred.transform.position = right;
					}
					break;
				case 2:
					if (i == 0)
					{
						m_buttonLevelOneOne.transform.position = middle;
					}
					else if (i == 1)
					{
						m_buttonLevelOneTen.transform.position = middle;
					}
					else if (i == 2)
					{
						m_buttonLevelOneHundred.transform.position = middle;
					}
					break;
				}
			}
			
			m_tipsText = Instantiate(m_tipsTextPrefab);
			m_tipsText.transform.position = new Vector3(0, -5 ,0);

			// Level 0 shows digits and level 1 the Chinese character; MouseDown and
			// InstantiatePetal accept either form for the same value.
			switch (m_randomPetal[m_currentTest])
			{
			case 1:
				m_tipsText.transform.GetComponent<TextMesh>().text = "个";
				if(m_currentLevel == 0)
				{
					m_tipsText.transform.GetComponent<TextMesh>().text = "1";
				}
				break;
			case 10:
				m_tipsText.transform.GetComponent<TextMesh>().text = "十";
				if(m_currentLevel == 0)
				{
					m_tipsText.transform.GetComponent<TextMesh>().text = "10";
				}
				break;
			case 100:
				m_tipsText.transform.GetComponent<TextMesh>().text = "百";
				if(m_currentLevel == 0)
				{
					m_tipsText.transform.GetComponent<TextMesh>().text = "100";
				}
				break;
			default:
				break;
			}			
			
		}
		else
		{
			// Level 2 and above: a copy of the matching picture from a level-one button prefab
			// becomes the question. It is renamed to the child's name because GetPetalColor,
			// MouseDown and SetFlowerColorToAshen all branch on that name.
			switch (m_randomPetal[m_currentTest])
			{
			case 1:
				m_tipsPetal = Instantiate(m_buttonLevelOneOnePrefab.transform.Find("Petal").gameObject);
				m_tipsPetal.name = "Petal";
				GetPetalColor(m_tipsPetal);
				break;
			case 10:
				m_tipsPetal = Instantiate(m_buttonLevelOneTenPrefab.transform.Find("Flower").gameObject);
				m_tipsPetal.name = "Flower";
				GetPetalColor(m_tipsPetal);
				break;
			case 100:
				m_tipsPetal = Instantiate(m_buttonLevelOneHundredPrefab.transform.Find("Branch").gameObject);
				m_tipsPetal.name = "Branch";
				GetPetalColor(m_tipsPetal);
				break;
			default:
				break;
			}
			// Zero z scale flattens the copy. It sits at (0, 0.5), the same spot a level-one
			// picture is tweened to, inside the round's root.
			m_tipsPetal.transform.localScale = new Vector3 (1,1,0);
			m_tipsPetal.transform.position = new Vector3(0,0.5f,0);
			m_tipsPetal.transform.SetParent(m_petalParent.transform);
			// Three answer buttons in fixed value order: i = 0, 1, 2 for 1, 10, 100. Only their
			// positions are shuffled.
			for (int i = 0; i < 3; i++)
			{
				GameObject temp = Instantiate(m_buttonLevelTwoPrefab);
				// Level 2 shows digits with the petal icon at x 0.9; higher levels show the single
				// character, shifted left and shrunk, with the icon at x 0.3.
				if(m_currentLevel == 2)
				{
					temp.transform.Find("Petal").localPosition = new Vector3(0.9f,-0.3f,0);
				}
				else
				{
					temp.transform.Find("Petal").localPosition = new Vector3(0.3f,-0.3f,0);
				}
				switch (i)
				{
				case 0:
					if(m_currentLevel == 2)
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "1";
					}
					else
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "个";
						temp.transform.Find("text").localPosition = new Vector3(-0.2f,0,0);
						temp.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
					}
					break;
				case 1:
					if(m_currentLevel == 2)
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "10";
					}
					else
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "十";
						temp.transform.Find("text").localPosition = new Vector3(-0.2f,0,0);
						temp.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
					}
					break;
				case 2:
					if(m_currentLevel == 2)
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "100";
					}
					else
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "百";
						temp.transform.Find("text").localPosition = new Vector3(-0.2f,0,0);
						temp.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
					}
					break;
				default:
					break;
				}
				// The collider and OnMouseAction make the button clickable; MouseActions
				// recognises these buttons only by this name.
				temp.AddComponent<BoxCollider2D>();
				temp.AddComponent<OnMouseAction>();
				temp.name = "buttonLevelTwo";
				// Slot 0, 1, 2 maps to x = -4, 0, 4 on the row at y = -5.
				temp.transform.position = new Vector3(-4+m_randomPos[i]*4,-5,0);
				m_buttonLevelTwo.Add(temp);
			}
		}

		p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
		p_player.transform.position = new Vector3(-9,-4.5f,0);
	}

	/// <summary>
	/// Filters raw pointer events down to this round's answer buttons and turns them into highlight
	/// and commit calls. Input is dropped while an answer is animating and when the base sets
	/// p_blocked. Redo is handled first, children of the status bar go no further, and any other
	/// sender that is not a current answer button is ignored.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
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
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		if (m_currentLevel < 2)
		{
			if (sender != m_buttonLevelOneOne && sender != m_buttonLevelOneTen && sender != m_buttonLevelOneThousand && sender != m_buttonLevelOneHundred)
			{
				return;
			}
		}
		else
		{
			if (sender.name != "buttonLevelTwo")
			{
				return;
			}
		}

		
		// On tablets a press only highlights, replacing any earlier highlight; leaving the button
		// clears it, and release commits the highlighted button. With a mouse, hover highlights
		// and a press commits at once.
		if (ResourceManager.Instance.isTablet)
		{
			if (eventString == "down")
			{
				if (m_clickObj != null)
				{
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
				m_clickObj = sender;
				MouseEnter(sender);
			}
			if (eventString == "exit")
			{
				if (m_clickObj == sender)
				{
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
			}
			if (eventString == "up")
			{
				if(m_clickObj)
				{
					MouseDown(m_clickObj);
					m_clickObj = null;
				}
			}
		}
		else
		{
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
	/// Grades a committed answer, removes the other choices and starts the animation chain.
	/// m_duringAnimation stays set until NewTest, so no second answer is taken.
	/// </summary>
	private void MouseDown (GameObject sender)
	{
		m_duringAnimation = true;
		GameObject temp = null;

		if (m_currentLevel < 2)
		{
			// Compares the button's name with the prompt, accepting the digits or the character.
			// For example, the ten button against prompt 10 is correct, while against the hundred
			// character it is wrong.
			if (sender.name == m_tipsText.GetComponent<TextMesh>().text ||
				(sender.name == "one" && (m_tipsText.GetComponent<TextMesh>().text == "1" || m_tipsText.GetComponent<TextMesh>().text == "个"))||
				(sender.name == "ten" && (m_tipsText.GetComponent<TextMesh>().text == "10" || m_tipsText.GetComponent<TextMesh>().text == "十"))||
				(sender.name == "hundred" && (m_tipsText.GetComponent<TextMesh>().text == "100" || m_tipsText.GetComponent<TextMesh>().text == "百"))||
				(sender.name == "thousand" && (m_tipsText.GetComponent<TextMesh>().text == "1000" || m_tipsText.GetComponent<TextMesh>().text == "千")))
			{
				m_currentTestIsCorrect = true;
			} 
			else 
			{
				m_currentTestIsCorrect = false;
			}
			// Each button is destroyed, but the picked one first hands its picture child to
			// m_petalParent so it survives the Destroy and becomes temp, the shape to fill.
			if (sender != m_buttonLevelOneOne)
			{
				Destroy (m_buttonLevelOneOne);
			}
			else
			{
				temp = m_buttonLevelOneOne.transform.Find("Petal").gameObject;
				temp.transform.SetParent(m_petalParent.transform);
				Destroy (m_buttonLevelOneOne);
			}
			if (sender != m_buttonLevelOneTen)
			{
				Destroy (m_buttonLevelOneTen);
			}
			else
			{
				temp = m_buttonLevelOneTen.transform.Find("Flower").gameObject;
				temp.transform.SetParent(m_petalParent.transform);
				Destroy (m_buttonLevelOneTen);
			}
			if (sender != m_buttonLevelOneHundred)
			{
				Destroy (m_buttonLevelOneHundred);
			}
			else
			{
				temp = m_buttonLevelOneHundred.transform.Find("Branch").gameObject;
				temp.transform.SetParent(m_petalParent.transform);
				Destroy (m_buttonLevelOneHundred);
			}
			if (sender != m_buttonLevelOneThousand)
			{
				Destroy (m_buttonLevelOneThousand);
			}
			else
			{
				temp = m_buttonLevelOneThousand.transform.Find("FlowerNursery").gameObject;
				temp.transform.SetParent(m_petalParent.transform);
				Destroy (m_buttonLevelOneThousand);
			}

			// Grows the picture to full scale while moving it to (0, 0.5) over 0.5 s, then iTween
			// calls SetFlowerColorToAshen with it.
			iTween.ScaleTo (temp, iTween.Hash ("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo (temp, iTween.Hash ("x", 0, "y", 0.5f, "easeType", "linear", "time", 0.5, "oncomplete", "SetFlowerColorToAshen", "onCompleteTarget", gameObject, "oncompleteparams", temp));

		}
		else
		{
			// Level 2 and above: the chosen button's text is kept under m_petalParent before the
			// buttons are destroyed, then graded against the shown shape's name.
			temp = sender.transform.Find("text").gameObject;
			temp.transform.SetParent(m_petalParent.transform);
			for (int i = 0; i < m_buttonLevelTwo.Count; i++)
			{
				Destroy(m_buttonLevelTwo[i]);
			}
			m_buttonLevelTwo.Clear();
			if (m_tipsPetal.name == temp.GetComponent<TextMesh>().text ||
				(m_tipsPetal.name == "Petal" && (temp.GetComponent<TextMesh>().text == "1" || temp.GetComponent<TextMesh>().text == "个"))||
				(m_tipsPetal.name == "Flower" && (temp.GetComponent<TextMesh>().text == "10" || temp.GetComponent<TextMesh>().text == "十"))||
				(m_tipsPetal.name == "Branch" && (temp.GetComponent<TextMesh>().text == "100" || temp.GetComponent<TextMesh>().text == "百"))||
				(m_tipsPetal.name == "FlowerNursery" && (temp.GetComponent<TextMesh>().text == "1000" || temp.GetComponent<TextMesh>().text == "千")))
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
			// Holding the chosen text here lets InstantiatePetal destroy it once the petals exist.
			m_tipsText = temp;
			// The question shape is whitened at once, then the text slides to (0, -5) and hands
			// its own string to InstantiatePetal. At this level the petal count follows the
			// player's choice and the shape the target; below level 2 it is the other way round.
			SetFlowerColorToAshen(m_tipsPetal);
			iTween.MoveTo (temp, iTween.Hash ("x", 0, "y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "InstantiatePetal", "onCompleteTarget", gameObject, "oncompleteparams", temp.GetComponent<TextMesh>().text));
		}


	}

	/// <summary>
	/// Shows the button's Enter child as a highlight; MouseExit hides it again.
	/// </summary>
	private void MouseEnter (GameObject sender)
	{
		sender.transform.Find("Enter").gameObject.SetActive(true);
	}
	
	private void MouseExit (GameObject sender)
	{
		sender.transform.Find("Enter").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Tears down the current round and builds the next. On a correct answer layout and colours are
	/// cleared so BuildSectionUI draws new ones. Otherwise they are kept, and since m_currentTest
	/// has not advanced, the same target comes back looking the same.
	/// </summary>
	protected override void NewTest()
	{
		// Removes the shape, petals and any chosen text; the two lists cleared below only held
		// references into this root. Unity destroys it at the end of the frame, after
		// BuildSectionUI has already made a new root.
		Destroy(m_petalParent);
		if (m_currentTestIsCorrect)
		{
			m_randomPos.Clear();
			m_inestColorName.Clear();
		}
		m_whitePetal.Clear();
		m_petalObject.Clear();
		// The buttons may already be gone after an answer; Unity's bool conversion is false for
		// destroyed objects, so these guards skip them.
		if (m_buttonLevelOneOne)
		{
			Destroy(m_buttonLevelOneOne);
		}
		if (m_buttonLevelOneTen)
		{
			Destroy(m_buttonLevelOneTen);
		}
		if (m_buttonLevelOneHundred)
		{
			Destroy(m_buttonLevelOneHundred);
		}
		if (m_buttonLevelOneThousand)
		{
			Destroy(m_buttonLevelOneThousand);
		}
		if (m_tipsText)
		{
			Destroy(m_tipsText);
		}
		if (m_buttonLevelTwo.Count != 0)
		{
			for (int i = 0; i < m_buttonLevelTwo.Count; i++)
			{
				Destroy(m_buttonLevelTwo[i]);
			}
			m_buttonLevelTwo.Clear();
		}

		BuildSectionUI();
		// Input reopens only once the new round exists.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Flagging the test as wrong makes NewTest keep the layout and colours, so redo rebuilds the
	/// same question without touching progress.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Places the middle beacon at the leftmost falling petal, or at (-3.5, 0, 0) if none were
	/// made, before the base failure handling runs. Only x is compared, but the whole position of
	/// that petal is used.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		if (m_petalObject.Count > 0)
		{
			Vector3 min = m_petalObject[0].transform.position;
			for (int i = 1; i < m_petalObject.Count; i++)
			{
				if (m_petalObject[i].transform.position.x < min.x)
				{
					min = m_petalObject[i].transform.position;
				}
			}
			p_beaconMiddle.transform.position = min;
		}
		else
		{
			p_beaconMiddle.transform.position = new Vector3(-3.5f, 0, 0);
		}
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// End of the animation chain. A correct answer advances the counter and reports progress as a
	/// fraction of m_maxTest, e.g. the third correct test gives 3 / 7 ≈ 0.43. A wrong one leaves
	/// the counter unchanged.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float percentage = (float) m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Draws a colour name while fewer than two are stored, then paints obj by name. A lone petal,
	/// the one button and a Flower copy use colour 0, and the ten button's flower uses colour 1.
	/// Other names, such as Branch, only add a colour.
	/// </summary>
	private void GetPetalColor (GameObject obj)
	{
		if(m_inestColorName.Count < 2)
		{
			string name = string.Empty;
			// Range(0, 5) returns 0 to 4, so one of five names is picked and the default branch is
			// not reached; the two stored names may be equal.
			int num = UnityEngine.Random.Range(0,5);
			switch(num)
			{
			case 0:
				name = "Yellow";
				break;
			case 1:
				name = "Blue";
				break;
			case 2:
				name = "Orange";
				break;
			case 3:
				name = "Pink";
				break;
			case 4:
				name = "Purple";
				break;
			default:
				name = "Red";
				break;
			}
			m_inestColorName.Add(name);
		}

		if (obj.name == "Petal")
		{
			// Sprites come from the petal prefab, which holds one child per colour name.
			obj.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[0]).GetComponent<SpriteRenderer>().sprite;
		}
		else if (obj.name == "one")
		{
			obj.transform.Find("Petal").GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[0]).GetComponent<SpriteRenderer>().sprite;
		}
		else if (obj.name == "Flower")
		{
			// The flower's petals are children named 1 to 10.
			for (int i = 0; i < 10; i++)
			{
				obj.transform.Find((i+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[0]).GetComponent<SpriteRenderer>().sprite;
			}
		}
		else if (obj.name == "ten")
		{
			for (int i = 0; i < 10; i++)
			{
				obj.transform.Find("Flower").Find((i+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[1]).GetComponent<SpriteRenderer>().sprite;
			}
		}
		else
		{

		}
	}

	/// <summary>
	/// Turns the shape white and records each white petal in m_whitePetal in a fixed order: 1 for
	/// Petal, 10 for Flower, 100 for Branch (Flower1 to Flower10) and 1000 for FlowerNursery
	/// (Branch1 to Branch10). Yellow centres are hidden and green stems swapped for gray; ToColor
	/// reverses this.
	/// </summary>
	private void SetFlowerColorToAshen (GameObject temp)
	{
		m_testFlower = temp;
		switch (temp.name)
		{
		case "Petal":
			temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			m_whitePetal.Add(temp);
			break;
		case "Flower":
			temp.transform.Find("Yellow").gameObject.SetActive(false);
			for (int i = 0; i < 10; i++)
			{
				temp.transform.Find((i+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				m_whitePetal.Add(temp.transform.Find((i+1).ToString()).gameObject);
			}
			break;
		case "Branch":
			temp.transform.Find("GrayBranch").gameObject.SetActive(true);
			temp.transform.Find("GreenBranch").gameObject.SetActive(false);
			for (int i = 0; i < 10; i++)
			{
				temp.transform.Find("Flower"+(i+1)).Find("Yellow").gameObject.SetActive(false);
				for (int j = 0; j < 10; j++)
				{
					temp.transform.Find("Flower"+(i+1)).Find((j+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
					m_whitePetal.Add(temp.transform.Find("Flower"+(i+1)).Find((j+1).ToString()).gameObject);
				}
			}
			break;
		case "FlowerNursery":
			temp.transform.Find("White").gameObject.SetActive(true);
			temp.transform.Find("Green").gameObject.SetActive(false);
			for (int i = 0; i < 10; i++)
			{
				temp.transform.Find("Branch"+(i+1)).Find("GrayBranch").gameObject.SetActive(true);
				temp.transform.Find("Branch"+(i+1)).Find("GreenBranch").gameObject.SetActive(false);
				for (int j = 0; j < 10; j++)
				{
					temp.transform.Find("Branch"+(i+1)).Find("Flower"+(j+1)).Find("Yellow").gameObject.SetActive(false);
					for (int k = 0; k < 10; k++)
					{
						temp.transform.Find("Branch"+(i+1)).Find("Flower"+(j+1)).Find((k+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
						m_whitePetal.Add(temp.transform.Find("Branch"+(i+1)).Find("Flower"+(j+1)).Find((k+1).ToString()).gameObject);
					}
				}
			}
			break;
		default:
			temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}
		// Below level 2, an empty 0.5 s tween on this object acts as a timer and then passes the
		// prompt text to InstantiatePetal. From level 2, MouseDown schedules InstantiatePetal
		// itself.
		if(m_currentLevel < 2)
		{
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "InstantiatePetal", "onCompleteTarget", gameObject, "oncompleteparams", m_tipsText.GetComponent<TextMesh>().text));
		}
	}

	/// <summary>
	/// Creates one coloured petal per unit of petalNum under m_petalParent, piled below the shape;
	/// any string other than the listed digits and characters gives none. It then destroys
	/// m_tipsText and starts MovePetal after 0.5 s.
	/// </summary>
	private void InstantiatePetal (string petalNum)
	{
		int petalCount = 0;
		switch (petalNum)
		{
		case "1":
			petalCount = 1;
			break;
		case "个":
			petalCount = 1;
			break;
		case "10":
			petalCount = 10;
			break;
		case "十":
			petalCount = 10;
			break;
		case "100":
			petalCount = 100;
			break;
		case "百":
			petalCount = 100;
			break;
		case "1000":
			petalCount = 1000;
			break;
		case "千":
			petalCount = 1000;
			break;
		default:
			break;
		}

		int m_num = 0;
		for (int i = 0; i < petalCount; i++)
		{
			GameObject temp = Instantiate(m_petalPrefab);
			SpriteRenderer sprite1 = temp.transform.Find("Yellow").GetComponent<SpriteRenderer>();
			// Each colour child is drawn one sorting order above its prefab value; e.g. an order
			// of 2 becomes 3.
			sprite1.sortingOrder = sprite1.sortingOrder + 1;
			SpriteRenderer sprite2 = temp.transform.Find("Blue").GetComponent<SpriteRenderer>();
			sprite2.sortingOrder = sprite2.sortingOrder + 1;
			SpriteRenderer sprite3 = temp.transform.Find("Orange").GetComponent<SpriteRenderer>();
			sprite3.sortingOrder = sprite3.sortingOrder + 1;
			SpriteRenderer sprite4 = temp.transform.Find("Pink").GetComponent<SpriteRenderer>();
			sprite4.sortingOrder = sprite4.sortingOrder + 1;
			SpriteRenderer sprite5 = temp.transform.Find("Red").GetComponent<SpriteRenderer>();
			sprite5.sortingOrder = sprite5.sortingOrder + 1;
			SpriteRenderer sprite6 = temp.transform.Find("Purple").GetComponent<SpriteRenderer>();
			sprite6.sortingOrder = sprite6.sortingOrder + 1;
			SpriteRenderer sprite7 = temp.transform.Find("Gray").GetComponent<SpriteRenderer>();
			sprite7.sortingOrder = sprite7.sortingOrder + 1;
			SpriteRenderer sprite8 = temp.transform.Find("White").GetComponent<SpriteRenderer>();
			sprite8.sortingOrder = sprite8.sortingOrder + 1;
			
			// All eight colour children start hidden, and exactly one is shown below.
			temp.transform.Find("Yellow").gameObject.SetActive(false);
			temp.transform.Find("Blue").gameObject.SetActive(false);
			temp.transform.Find("Orange").gameObject.SetActive(false);
			temp.transform.Find("Pink").gameObject.SetActive(false);
			temp.transform.Find("Red").gameObject.SetActive(false);
			temp.transform.Find("Purple").gameObject.SetActive(false);
			temp.transform.Find("Gray").gameObject.SetActive(false);
			temp.transform.Find("White").gameObject.SetActive(false);
			// A single petal uses colour 0. Ten petals use colour 1 below level 2, matching the
			// ten button, and colour 0 from level 2, matching the question flower.
			if (petalCount == 1)
			{
				temp.transform.Find(m_inestColorName[0]).gameObject.SetActive(true);
			}
			else if (petalCount < 11)
			{
				if(m_currentLevel < 2)
				{
					temp.transform.Find(m_inestColorName[1]).gameObject.SetActive(true);
				}
				else
				{
					temp.transform.Find(m_inestColorName[0]).gameObject.SetActive(true);
				}
			}
			else
			{
				// For more than ten petals, m_num cycles through each hundred and picks colours in
				// bands of ten: 0–9 and 50–59 pink, 10–19 and 60–69 orange, 20–29 and 70–79
				// yellow, 30–39 and 80–89 blue, 40–49 and 90–99 purple. It is incremented here, so
				// the placement below sees 1–100.
				if(m_num == 100)
				{
					m_num = 0;
				}
				if(m_num < 10||(m_num >= 50 && m_num < 60))
				{
					temp.transform.Find("Pink").gameObject.SetActive(true);
				}
				else if(m_num < 20||(m_num >= 60 && m_num < 70))
				{
					temp.transform.Find("Orange").gameObject.SetActive(true);
				}
				else if(m_num < 30||(m_num >= 70 && m_num < 80))
				{
					temp.transform.Find("Yellow").gameObject.SetActive(true);
				}
				else if(m_num < 40||(m_num >= 80 && m_num < 90))
				{
					temp.transform.Find("Blue").gameObject.SetActive(true);
				}
				else
				{
					temp.transform.Find("Purple").gameObject.SetActive(true);
				}
				m_num ++;
			}

			// Sums the tens and units digits of i + 1; e.g. i = 11 gives 1 + 2 = 3, and i = 99
			// gives 10 + 0 = 10.
			temp.name = ((i+1)/10+(i+1)%10).ToString();
			temp.transform.eulerAngles = new Vector3(0,0,UnityEngine.Random.Range(0f,360f));
			temp.transform.localScale = new Vector3(0.25f,0.25f,0);
			if (petalCount > 100)
			{
				temp.transform.localScale = new Vector3(0.25f,0.25f,0);
			}
			// The first petal lands at (0, -5); the rest form a pile whose rows narrow as they
			// rise.
			if(i == 0)
			{
				temp.transform.position = new Vector3(0,-5,0);
			}
			else if(petalCount < 11)
			{		
				// For ten petals: petals 1–4 go on the lowest row at y -5.5 within x ±0.9, 5–7 at
				// -5.3 within ±0.6, and 8–9 at -5.1 within ±0.3. Range(0, 0) adds nothing.
				if(i < 5)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),-5.5f + UnityEngine.Random.Range(0,0),0);
				}
				else if(i < 8)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-0.6f,0.6f),-5.3f + UnityEngine.Random.Range(0,0),0);
				}
				else
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-0.3f,0.3f),-5.1f + UnityEngine.Random.Range(0,0),0);
				}
			}
			else if(petalCount < 101)
			{
				// For a hundred, m_num picks the row: below 30, 30–54, 55–74, 75–89, 90–94 and the
				// rest, each narrower and higher, with ±0.2 vertical jitter.
				if(m_num < 30)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-2f,2f),-5.5f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(m_num < 55)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-1.75f,1.75f),-5.3f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(m_num < 75)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-1.5f,1.5f),-5.1f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(m_num < 90)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-1.25f,1.25f),-4.8f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(m_num < 95)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-1f,1f),-4.5f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-0.75f,0.75f),-4.2f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
			}
			else
			{
				// For a thousand, the same row split repeats for each hundred because m_num
				// restarts, on wider rows.
				if(m_num < 30)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-4f,4f),-5.5f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(m_num < 55)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-3.5f,3.5f),-5.3f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(m_num < 75)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-3f,3f),-5.1f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(m_num < 90)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-2.5f,2.5f),-4.8f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(m_num < 95)
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-2f,2f),-4.5f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else
				{
					temp.transform.position = new Vector3(UnityEngine.Random.Range(-1.7f,1.7f),-4.2f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
			}
			// Creation order feeds MovePetal's index pairing and UpdatePlayerOnFailure's leftmost
			// search.
			m_petalObject.Add(temp);
			m_petalPos.Add(temp.transform.position);
			temp.transform.SetParent(m_petalParent.transform);
		}

		// The numeral text is removed once the petals stand for it.
		Destroy(m_tipsText);
		iTween.MoveTo (gameObject, iTween.Hash("time",0.5,"oncomplete","MovePetal","onCompleteTarget",gameObject));

	}

	/// <summary>
	/// Flies each falling petal onto the white petal with the same index, matching its world scale,
	/// z rotation and position over 0.5 s. It pauses 0.01 s after every tenth petal to stagger
	/// them. Which branch runs decides the outcome shown.
	/// </summary>
	private IEnumerator MovePetal ()
	{
		// Equal counts: every white petal is covered, and ToColor follows 0.5 s after the last one
		// is sent.
		if (m_petalObject.Count == m_whitePetal.Count)
		{
			for (int i = 0; i < m_whitePetal.Count; i++)
			{
				iTween.ScaleTo (m_petalObject[i], iTween.Hash ("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5));
				iTween.RotateTo (m_petalObject[i], iTween.Hash ("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				iTween.MoveTo (m_petalObject[i], iTween.Hash ("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5));
				if (i%10 == 0)
				{
					yield return new WaitForSeconds (0.01f);
				}
				if (i + 1 == m_whitePetal.Count)
				{
					iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ToColor", "onCompleteTarget", gameObject));
				}
			}
		}
		else if (m_petalObject.Count > m_whitePetal.Count)
		{
			// Too many petals: the first m_whitePetal.Count are placed and the rest stay on the
			// pile. ToColor is scheduled once the last white petal is paired, e.g. after i = 9 for
			// 100 petals on a ten-petal flower.
			for (int i = 0; i < m_petalObject.Count; i++)
			{
				if (i < m_whitePetal.Count)
				{
					iTween.ScaleTo (m_petalObject[i], iTween.Hash ("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5));
					iTween.RotateTo (m_petalObject[i], iTween.Hash ("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_petalObject[i], iTween.Hash ("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5));
					if (i%10 == 0)
					{
						yield return new WaitForSeconds (0.01f);
					}
				}
				if (i + 1 == m_whitePetal.Count)
				{
					iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ToColor", "onCompleteTarget", gameObject));
				}
			}
		}
		else
		{
			// Too few petals: the uncovered white petals are collected. After 0.6 s they flash red
			// and white four times, 0.4 s per flash, before MoveParentDown.
			List<GameObject> flickerObject = new List<GameObject>();
			for (int i = 0; i < m_whitePetal.Count; i++)
			{
				if (i < m_petalObject.Count)
				{
					iTween.ScaleTo (m_petalObject[i], iTween.Hash ("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5));
					iTween.RotateTo (m_petalObject[i], iTween.Hash ("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
					iTween.MoveTo (m_petalObject[i], iTween.Hash ("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5));
					if (i%10 == 0)
					{
						yield return new WaitForSeconds (0.01f);
					}
				}
				else
				{
					flickerObject.Add(m_whitePetal[i]);
				}
			}
			yield return new WaitForSeconds (0.6f);
			int flickerNum = 4;
			while (flickerNum > 0)
			{
				flickerNum --;
				for (int i = 0; i < flickerObject.Count; i++)
				{
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < flickerObject.Count; i++)
				{
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds (0.2f);
			}

			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "MoveParentDown", "onCompleteTarget", gameObject));

		}
	}

	/// <summary>
	/// Lowers the whole round so the shape rests on the walking path's top edge, then calls Finish
	/// after 0.8 s. The target y is m_walkingPathPos.y plus a per-shape offset minus the shape's
	/// local y. For example, with the path top at -3, a one-unit Flower petal and a local y of 0.5,
	/// the root goes to -2.5. Branch and FlowerNursery use half their stem or body height, and
	/// Petal needs no offset.
	/// </summary>
	void MoveParentDown ()
	{
		float m_flowerLength = 0;
		switch (m_testFlower.name)
		{
		case "Petal":
			break;
		case "Flower":
			m_flowerLength = m_testFlower.transform.Find("1").GetComponent<Renderer>().bounds.size.y;
			break;
		case "Branch":
			m_flowerLength = m_testFlower.transform.Find("GrayBranch").GetComponent<Renderer>().bounds.size.y/2;
			break;
		case "FlowerNursery":
			m_flowerLength = m_testFlower.transform.Find("White").GetComponent<Renderer>().bounds.size.y/2;
			break;
		}

		iTween.MoveTo (m_petalParent, iTween.Hash ("y", m_walkingPathPos.y + m_flowerLength - m_testFlower.transform.localPosition.y, "easeType", "linear", "time", 0.5));
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.8, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Restores the coloured parts that SetFlowerColorToAshen hid, leaving the petals, which the
	/// falling petals now cover, and schedules Finish after 0.5 s.
	/// </summary>
	private void ToColor ()
	{
		switch (m_testFlower.name)
		{
		case "Petal":
			break;
		case "Flower":
			m_testFlower.transform.Find("Yellow").gameObject.SetActive(true);
			break;
		case "Branch":
			m_testFlower.transform.Find("GrayBranch").gameObject.SetActive(false);
			m_testFlower.transform.Find("GreenBranch").gameObject.SetActive(true);
			for (int i = 0; i < 10; i++)
			{
				m_testFlower.transform.Find("Flower"+(i+1)).Find("Yellow").gameObject.SetActive(true);
			}
			break;
		case "FlowerNursery":
			m_testFlower.transform.Find("White").gameObject.SetActive(false);
			m_testFlower.transform.Find("Green").gameObject.SetActive(true);
			for (int i = 0; i < 10; i++)
			{
				m_testFlower.transform.Find("Branch"+(i+1)).Find("GrayBranch").gameObject.SetActive(false);
				m_testFlower.transform.Find("Branch"+(i+1)).Find("GreenBranch").gameObject.SetActive(true);
				for (int j = 0; j < 10; j++)
				{
					m_testFlower.transform.Find("Branch"+(i+1)).Find("Flower"+(j+1)).Find("Yellow").gameObject.SetActive(true);
				}
			}
			break;
		default:
			m_testFlower.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}

		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}
}
