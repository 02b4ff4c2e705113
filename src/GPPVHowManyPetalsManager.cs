/*
 * Runs a place-value counting exercise. Each round scatters a random number of loose petals. The
 * player bundles them by clicking the Thousand, Hundred, Ten and One pots, types the total on a
 * digit pad and presses Ok. A pot click clones a grey group template and tweens petals into its
 * slots; the group is kept if every slot fills, or its empty slots flash red and the petals go
 * back. Ten groups of one place merge into one group of the next place. Ok starts OkRefresh, which
 * bundles any petals still loose and then checks the places from the highest filled field down,
 * drawing lines from the groups to a generated number and comparing it with the typed field. Most
 * steps are chained through iTween oncomplete callbacks and coroutines; m_duringAnimation blocks
 * input while they run, and the loose-petal list and its three saved-transform lists stay
 * index-aligned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class GPPVHowManyPetalsManager : SectionManager
{
	#region Public Variables
	#endregion
	
	#region Private Variables
	// Flower Pot
	private GameObject m_hundredButton;
	/// <summary>
	/// Place-value pots built in BuildSectionUI. Each keeps a hidden grey template child
	/// (FlowerNursery, Branch, Flower or Petal) that is cloned for every new group, plus anchors
	/// named Pos1, Pos2 and so on. A new clone goes to the anchor whose number equals the group
	/// count after it is added, so the first group of a place sits at Pos1.
	/// </summary>
	private GameObject m_thousandButton;
	private GameObject m_tenButton;
	private GameObject m_oneButton;
	
	// 花辦
	private GameObject m_petalParent;
	
	// 數字框
	private GameObject m_figureButton;
	
	/// <summary>
	/// Copy of the figure box's Text, made by StartLine to show the group count for the place being
	/// checked. It is destroyed by SetTextColor on a match and by NewTest.
	/// </summary>
	private GameObject m_tipsText;
	/// <summary>
	/// Tablet input only: the object last pressed. It gets hover visuals on the press and receives
	/// the click on the following release.
	/// </summary>
	private GameObject m_iosClickObj;
	/// <summary>
	/// Indexes m_randomPetal and m_randomColor. It is raised only in Finish after a correct answer,
	/// so RedoCurrentTest rebuilds the round with the same petal count.
	/// </summary>
	private int m_currentTest;		// 目前的題目數
	/// <summary>
	/// Read by Finish to pick success or failure. Only SetTextColor sets it true, after the ones
	/// place matches; End and RedoCurrentTest set it false.
	/// </summary>
	private bool m_currentTestIsCorrect;	// 當前題目是否正確
	/// <summary>
	/// Input lock: MouseActions drops every event while it is true. MouseDown sets it before a pot
	/// move or the Ok sequence. ShowFlowerExcept, PetalCombining, PetalFlicker and NewTest clear it
	/// when their step ends.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Copied from GameController in InitGameVariables. The values 0, 1 and 2 choose the petal
	/// range, the number of digits and which pots are shown.
	/// </summary>
	private int m_currentLevel;		// 目前的關卡
	
	// 各題目隨機決定
	private int[] m_randomPetal;			// 隨機花瓣數量的陣列
	/// <summary>
	/// Set on the first One click of a run when more than ten petals are loose. That many petals at
	/// the end of m_petalObject are left alone while single petals are taken from just before them
	/// (see MovePetal).
	/// </summary>
	private int m_remainder;				// 餘數
	/// <summary>
	/// One entry per round from Random.Range(0,5), so 0 to 4, turned into a colour child name
	/// (Yellow, Blue, Orange, Pink or Purple). It is only read at level 0; other levels always use
	/// Pink.
	/// </summary>
	private int[] m_randomColor;			// 隨機生成花瓣數的顏色
	
	// 使用者作答
	private int m_figureClickNum;			// 已填數字數
	/// <summary>
	/// Digit limit of the figure box: 2 at level 0, 3 at level 1 and 4 at level 2. These match the
	/// largest possible petal counts of 99, 999 and 4999.
	/// </summary>
	private int m_maxFigureClickNum;		// 當前所使用數字框的位數
	
	/// <summary>
	/// Grey slot objects collected by SetFlowerColorToAshen while the pot templates are greyed; the
	/// list is emptied in NewTest.
	/// </summary>
	private List<GameObject> m_whitePetal = new List<GameObject>();			// 塵灰花瓣
	/// <summary>
	/// Loose petals not yet in a finished group. Index i always matches entry i of m_petalPos,
	/// m_petalRotation and m_petalScale, so every removal below removes the same index from all
	/// four lists.
	/// </summary>
	private List<GameObject> m_petalObject = new List<GameObject>();			// 花瓣的GameObject
	/// <summary>
	/// Group clones per place, in creation order. The count also picks the next PosN anchor, and
	/// reaching ten groups triggers PetalCombining for that place.
	/// </summary>
	private List<GameObject> m_composeThousandArray = new List<GameObject>();
	private List<GameObject> m_composeHundredArray = new List<GameObject>();
	private List<GameObject> m_composeTenArray = new List<GameObject>();
	private List<GameObject> m_composeOneArray = new List<GameObject>();
	/// <summary>
	/// Slots of the newest group that had no petal to fill them. A non-empty list means the group
	/// was short, so PetalFlicker flashes these slots and sends the petals back.
	/// </summary>
	private List<GameObject> m_errorPetalArray = new List<GameObject>();
	
	/// <summary>
	/// Petal objects absorbed by the groups of each place, in slot order: a ten group holds 10, a
	/// hundred 100 and a thousand 1000. Combining appends the lower list's petals to the next list.
	/// OkRefresh finally copies their colour sprites onto the group slots and destroys them.
	/// </summary>
	private List<GameObject> m_composeTenPetalArray = new List<GameObject>();
	private List<GameObject> m_composeOnePetalArray = new List<GameObject>();
	private List<GameObject> m_composeHundredPetalArray = new List<GameObject>();
	private List<GameObject> m_composeThousandPetalArray = new List<GameObject>();
	
	/// <summary>
	/// Endpoints of the check lines. StartLine points m_lineStartPos at the current place's group
	/// list itself, not a copy. It fills m_lineEndPos with one temporary EndPos object per group
	/// and then tweens those objects toward the tips text.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	private List<GameObject> m_lineEndPos = new List<GameObject>();
	
	
	/// <summary>
	/// Rounds per session. It sets the length of the per-round arrays and is the denominator of the
	/// progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;		// 最大題目數
	
	/// <summary>
	/// Start transform of each loose petal, recorded by InstantiatePetal. PetalFlicker uses them to
	/// put petals back after a short group.
	/// </summary>
	private List<Vector3> m_petalPos = new List<Vector3>();						// 花瓣位置
	private List<Vector3> m_petalRotation = new List<Vector3>();				// 花瓣角度
	private List<Vector3> m_petalScale = new List<Vector3>();					// 花瓣比例
	/// <summary>
	/// Place being checked after Ok: Thousand, Hundred, Ten or One. OkRefresh sets it to the
	/// highest non-empty figure field, and SetTextColor steps it down one place per match. The
	/// initial value is overwritten before anything reads it.
	/// </summary>
	private string m_status = "one";
	/// <summary>
	/// Vectrosity lines currently on screen. drawBundleLines destroys and rebuilds them every frame
	/// while m_isDrawLine is set.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for every line's start and end.
	/// </summary>
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	private VectorLine line;
	/// <summary>
	/// Set by StartLine when there are lines to draw and cleared by RemoveLines; it gates the
	/// per-frame redraw in Update.
	/// </summary>
	bool m_isDrawLine;
	
	#endregion

	#region Prefabs and other objects
	/// <summary>
	/// Prefabs loaded in LoadAssetBundle. BuildSectionUI instantiates the pots and figure box from
	/// them, and InstantiatePetal clones m_petalPrefab. The petal prefab's White and Red children
	/// also supply the grey and red slot sprites.
	/// </summary>
	private GameObject m_hundredButtonPrefab;
	private GameObject m_tenButtonPrefab;
	private GameObject m_oneButtonPrefab; 
	private GameObject m_petalPrefab;
	// 數字框
	private GameObject m_figureButtonPrefab;
	private GameObject m_thousandButtonPrefab;
	/// <summary>
	/// Only its sprite is used; it is copied onto the scene's Background renderer.
	/// </summary>
	private GameObject m_BK;
	#endregion
	
	/// <summary>
	/// The order matters. The prefabs must be loaded and the per-round counts drawn before
	/// BuildSectionUI, which instantiates the prefabs and reads m_randomPetal at index
	/// m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update()
	{
		// Lines are only redrawn while the base class has not blocked the section.
		if(!p_blocked)
		{
			if (m_isDrawLine)
			{
				// Called every frame because the end markers are being tweened. Each call rebuilds
				// all lines from the current marker positions.
				drawBundleLines(m_lineStartPos, m_lineEndPos);
			}
		}
	}
	
	/// <summary>
	/// Puts the default Chinese font on every TextMesh in the loaded prefabs and gives each
	/// MeshRenderer the font's material, which a TextMesh needs to show its glyphs. The prefab
	/// assets themselves are changed, so every instance made later carries the font.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font f = ResourceManager.Instance.defaultChineseFont;
		m_thousandButtonPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyPetalsThousand");
		m_thousandButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = f;
		m_thousandButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = f.material;
		m_hundredButtonPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyPetalsHundred");
		m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = f;
		m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = f.material;
		m_tenButtonPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyPetalsTen");
		m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = f;
		m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = f.material;
		m_oneButtonPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyPetalsOne");
		m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = f;
		m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = f.material;
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_figureButtonPrefab = p_assetBundle.LoadAsset<GameObject>("FigureButton");
		m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().font = f;
		m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<MeshRenderer>().material = f.material;
		m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().font = f;
		m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<MeshRenderer>().material = f.material;
		m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().font = f;
		m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<MeshRenderer>().material = f.material;
		m_figureButtonPrefab.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().font = f;
		m_figureButtonPrefab.transform.Find("Text").Find("TextThousand").GetComponent<MeshRenderer>().material = f.material;
		// Digit keys are the children named 0 to 9 of the figure box's Purple panel. Their names
		// double as the digits typed in MouseDown.
		for(int i = 0; i < 10; i++)
		{
			m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = f;
			m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = f.material;
		}
		m_BK = p_assetBundle.LoadAsset<GameObject>("BK");
	}
	
	/// <summary>
	/// Draws the petal count and colour of every round up front, sets the digit limit and swaps the
	/// background sprite.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[m_maxTest];
		m_randomColor = new int[m_maxTest];
		for(int i=0;i<m_maxTest;i++)
		{
			int rand = 0;
			if (m_currentLevel == 0)
			{
				// Random.Range with ints excludes the upper bound, so level 0 gives 1 to 99, level
				// 1 gives 1 to 999 and level 2 gives 1 to 4999. Any other level leaves rand at 0.
				rand = UnityEngine.Random.Range(1,100);
			}
			else if (m_currentLevel == 1)
			{
				rand = UnityEngine.Random.Range(1,1000);
			}
			if (m_currentLevel == 2)
			{
				rand = UnityEngine.Random.Range(1,5000);
			}
			m_randomPetal[i] = rand;
			// If a draw equals the previous round's count, i is stepped back so the loop draws
			// that round again. Only neighbouring rounds are compared.
			if (i > 0 && m_randomPetal[i] == m_randomPetal[i - 1] ) i--;
			
			m_randomColor[i] = UnityEngine.Random.Range(0,5);
		}
		if (m_currentLevel < 1)
		{
			m_maxFigureClickNum = 2;
		}
		else if (m_currentLevel < 2)
		{
			m_maxFigureClickNum = 3;
		}
		else
		{
			m_maxFigureClickNum = 4;
		}
		
		// Background is looked up by name, so the scene needs an object with that name and a
		// SpriteRenderer.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	//--------------------------------------------------------//
	protected override void BuildSectionUI()
	{
		// Builds one round: an empty parent for the loose petals, the figure box, the four pots
		// and then the petals. NewTest calls it again after destroying the previous round's
		// objects, so whatever is created here has a matching Destroy there.
		m_petalParent = new GameObject("Parent");
		
		//數字框
		m_figureButton = Instantiate(m_figureButtonPrefab);
		
		//花棚
		m_hundredButton = Instantiate(m_hundredButtonPrefab);
		m_hundredButton.name = "Hundred";
		m_hundredButton.transform.position = new Vector3(-1.5f, -0.39999998f, 0);
		// Each pot's Line child is placed 0.15 left of the pot's left edge, measured from its
		// renderer width, at a fixed y of -0.32.
		m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f ,-0.32f, 0);
		// The template child is greyed and hidden. MouseEnter shows it while hovering, and
		// MovePetal clones it, so every new group starts grey.
		SetFlowerColorToAshen(m_hundredButton.transform.Find("Branch").gameObject);
		m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);
		m_hundredButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		
		m_tenButton = Instantiate(m_tenButtonPrefab);
		m_tenButton.name = "Ten";
		// Ten sits to the right of Hundred, with centres half their summed widths plus 0.3 apart.
		// For widths 2 and 1.6 the centre distance is 1.8 + 0.3 = 2.1. One is placed to the right
		// of Ten the same way.
		float x = (m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2f) + 0.3f;
		m_tenButton.transform.position = new Vector3(x, -0.39999998f, 0);
		m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f ,-0.32f, 0);
		SetFlowerColorToAshen(m_tenButton.transform.Find("Flower").gameObject);
		m_tenButton.transform.Find("Flower").gameObject.SetActive(false);
		m_tenButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		
		m_oneButton = Instantiate(m_oneButtonPrefab);
		m_oneButton.name = "One";
		 x = (m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2f) + 0.3f;
		// Each pot's own sprite is hidden only after its width has been read for its neighbour's
		// position. MouseEnter turns it back on while hovering.
		m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
		m_oneButton.transform.position = new Vector3(x, -0.39999998f, 0);
		m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f , -0.32f , 0);
		SetFlowerColorToAshen(m_oneButton.transform.Find("Petal").gameObject);
		m_oneButton.transform.Find("Petal").gameObject.SetActive(false);
		m_oneButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_oneButton.GetComponent<SpriteRenderer>().enabled = false;
		
		
		m_thousandButton = Instantiate(m_thousandButtonPrefab);
		m_thousandButton.name = "Thousand";
		// Thousand goes to the left of Hundred: the same centre distance, half the summed widths
		// plus 0.3, is subtracted instead of added.
		x = (m_hundredButton.transform.position.x - (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_thousandButton.GetComponent<Renderer>().bounds.size.x) / 2f) - 0.3f;
		m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
		m_thousandButton.transform.position = new Vector3(x, -0.4f, 0);
		m_thousandButton.transform.Find("Line").transform.position = new Vector3(m_thousandButton.transform.position.x - m_thousandButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, -0.32f, 0);
		SetFlowerColorToAshen(m_thousandButton.transform.Find("FlowerNursery").gameObject);
		m_thousandButton.transform.Find("FlowerNursery").gameObject.SetActive(false);
		m_thousandButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_thousandButton.transform.Find("text").GetComponent<TextMesh>().text = "1000";
		m_thousandButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_thousandButton.GetComponent<SpriteRenderer>().enabled = false;
		m_thousandButton.transform.Find("sprite").gameObject.SetActive(false);
		// Level 0 shows only Ten and One, level 1 adds Hundred, and level 2 shows all four. Hidden
		// pots still exist and still serve as templates for PetalCombining.
		if (m_currentLevel < 1)
		{
			m_hundredButton.SetActive(false);
		}
		if (m_currentLevel < 2)
		{
			m_thousandButton.SetActive(false);
		}
		
		m_figureClickNum = 0;
		
		p_player.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		p_player.transform.position = new Vector3(-7f, -4.5f, 0);
		
		// Petals for the current round, using the count drawn in InitGameVariables.
		InstantiatePetal(m_randomPetal[m_currentTest]);
	}
	
	/// <summary>
	/// Routes pointer events. While a group or check animation runs, events are dropped before they
	/// even reach the base class. Otherwise the base class handles them first and may block them.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		// 當所發送的Event被blocked時
		if (p_blocked)
		{
			return ;
		}
		
		// 當物體為重作按鈕時
		if (sender == p_redo)
		{
			// The redo button acts on press and rebuilds the current round.
			if (eventString == "down")
			{
				RedoCurrentTest();
			}
		}
		
		// 當發送的物體是player status時
		if (sender.transform.parent == p_statusBar.transform)
		{
			return ;
		}
		
		// Tablets have no hover. A press shows the hover state, lifting the finger performs the
		// click on the pressed object, and leaving that object first cancels it. On desktop,
		// enter, exit and down map straight to the handlers.
		if (ResourceManager.Instance.isTablet)
		{
			if (eventString == "down")
			{
				if (m_iosClickObj)
				{
					MouseExit(m_iosClickObj);
				}
				// Only one object can be in the pressed state; a new press first clears the old
				// object's hover.
				m_iosClickObj = sender;
				MouseEnter(sender);
			}
			
			// An exit cancels the press only when it comes from the pressed object itself.
			if (eventString == "exit" && m_iosClickObj)
			{
				if (sender == m_iosClickObj)
				{
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
			
			// The click goes to the object pressed earlier, whichever object reports the release.
			if (eventString == "up" && m_iosClickObj)
			{
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
			}
		}
		else
		{
			if( eventString == "enter" )
				MouseEnter (sender);
			
			if( eventString == "exit" )
				MouseExit (sender);
			
			if (eventString == "down" )
				MouseDown (sender);
		}
	}

	/// <summary>
	/// Hover. A pot lights up only while loose petals remain: its label turns black and its sprite,
	/// Indicate child and grey template preview appear. Keys of the Purple pad show their Enter
	/// highlight unless an animation is running.
	/// </summary>
	private void MouseEnter (GameObject sender)
	{
		if (sender.name == "Hundred" || sender.name == "Ten" || sender.name == "One" || sender.name == "Thousand")
		{
			// Pots stay dark once every petal is grouped.
			if (m_petalObject.Count > 0 )
			{
				sender.transform.Find("text").GetComponent<TextMesh>().color = Color.black;
				sender.GetComponent<SpriteRenderer>().enabled = true;
				sender.transform.Find("Indicate").gameObject.SetActive(true);
				switch (sender.name)
				{
				case "Thousand":
					sender.transform.Find("FlowerNursery").gameObject.SetActive(true);

					break;
				case "Hundred":
					sender.transform.Find("Branch").gameObject.SetActive(true);

					break;
				case "Ten":
					sender.transform.Find("Flower").gameObject.SetActive(true);

					break;
				case "One":
					sender.transform.Find("Petal").gameObject.SetActive(true);

					break;
				}
			}
		}
		
		if (m_duringAnimation)
		{
			return;
		}
		
		if (sender.transform.parent != null)
		{
			if (sender.transform.parent.name == "Purple")
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Undoes MouseEnter's pot highlight regardless of petal count, so ShowFlowerExcept can call it
	/// after a finished move. Key highlights are left alone during animations.
	/// </summary>
	private void MouseExit (GameObject sender)
	{
		if (sender.name == "Hundred" || sender.name == "Ten" || sender.name == "One" || sender.name == "Thousand")
		{
			sender.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
			sender.transform.Find("Indicate").gameObject.SetActive(false);
			sender.GetComponent<SpriteRenderer>().enabled = false;
			switch (sender.name)
			{
			case "Thousand":
				sender.transform.Find("FlowerNursery").gameObject.SetActive(false);
				break;
			case "Hundred":
				sender.transform.Find("Branch").gameObject.SetActive(false);
				break;
			case "Ten":
				sender.transform.Find("Flower").gameObject.SetActive(false);
				break;
			case "One":
				sender.transform.Find("Petal").gameObject.SetActive(false);
				break;
			}
		}
		if (m_duringAnimation)
		{
			return;
		}
		
		if (sender.transform.parent != null)
		{
			if (sender.transform.parent.name == "Purple")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Click handler. A pot with loose petals locks input and starts a group. Otherwise keys of the
	/// Purple pad edit the figure box, whose four text fields act as a right-aligned digit
	/// register.
	/// </summary>
	private void MouseDown (GameObject sender)
	{
		if (sender.name == "Hundred" || sender.name == "Ten" || sender.name == "One" || sender.name == "Thousand")
		{
			if (m_petalObject.Count > 0 )
			{
				// Input is locked before MovePetal, so the check just below returns and no further
				// click can start a second group until this one resolves.
				m_duringAnimation = true;
				MovePetal(sender);
			}
		}
		
		// After a pot click the lock set above returns here, so a pot is never also handled as a
		// key.
		if (m_duringAnimation)
		{
			return;
		}
		
		if (sender.transform.parent != null)
		{
			if (sender.transform.parent.name == "Purple")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				if (m_figureClickNum <= m_maxFigureClickNum)
				{
					//撤銷
					if (sender.name == "Return")
					{
						// Return deletes the last digit by shifting every field one place right.
						// For example, Thousand 1, Hundred 2, Ten 3, One 4 becomes Hundred 1, Ten
						// 2, One 3. The split drops the comma that the Thousand field carries.
						if (m_figureClickNum > 0)
						{
							m_figureClickNum--;
							m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
							m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
							
							if (m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != string.Empty)
							{
								string[] temp = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text.Split(new char[] { ',' });
								m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = temp[0];
							}
							else
							{
								m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text;
							}
							m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
						}
						
					}
					else if (sender.name == "Ok")
					{
						// Ok needs at least one digit. It hides the pad and writes 0 into the
						// empty fields of places that already hold groups, so a typed 7 with two
						// ten groups reads Ten 0 and fails that place later. It then slides the
						// text to x 0 and runs OkRefresh when the slide ends.
						if (m_figureClickNum > 0)
						{
							m_duringAnimation = true;
							m_figureButton.transform.Find("Purple").gameObject.SetActive(false);
							if (m_composeThousandArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text == string.Empty)
							{
								m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = "0, ";
							}
							if (m_composeHundredArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
							{
								m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
							}
							if (m_composeTenArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
							{
								m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
							}
							
							iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject, iTween.Hash ("x", 0, "easeType", "linear", "time",0.5f, "oncomplete", "OkRefresh", "onCompleteTarget", gameObject));
						}
					}
					else if (m_figureClickNum < m_maxFigureClickNum)
					{
						// A leading zero is ignored, so the first digit is always 1 to 9.
						if (m_figureClickNum == 0 && sender.name == "0")
						{
							return ;
						}
						m_figureClickNum++;
						// Typing shifts every field one place left and puts the new digit in One;
						// the Thousand field gets a comma and space after its digit. Typing 1, 2,
						// 3, 4 shows One 1, then Ten 1 One 2, then Hundred 1 Ten 2 One 3, and
						// finally Thousand 1, Hundred 2, Ten 3, One 4.
						m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text; 
						if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty)
						{
							m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text + ", ";
						}
						m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
						m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
						m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the current round from scratch with the same petal count and new random petal
	/// positions. Finish is not called.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Tears down everything BuildSectionUI and the Ok sequence created and empties all shared
	/// lists so their indices start over. It then rebuilds the round and unlocks input.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_thousandButton);
		Destroy(m_hundredButton);
		Destroy(m_tenButton);
		Destroy(m_oneButton);
		Destroy(m_petalParent);
		Destroy(m_tipsText);
		Destroy(m_figureButton);

		// Obj exists only after OkRefresh has moved the finished groups under it.
		if (GameObject.Find("Obj"))
		{
			Destroy(GameObject.Find("Obj"));
		}
		
		// Clearing m_lineStartPos also clears whichever group list StartLine last assigned to it,
		// because both names then hold the same list.
		m_whitePetal.Clear();
		m_petalObject.Clear();
		m_composeThousandArray.Clear();
		m_composeHundredArray.Clear();
		m_composeTenArray.Clear();
		m_composeOneArray.Clear();
		m_errorPetalArray.Clear();
		
		m_composeTenPetalArray.Clear();
		m_composeOnePetalArray.Clear();
		m_composeHundredPetalArray.Clear();
		m_composeThousandPetalArray.Clear();
		
		m_petalPos.Clear();
		m_petalRotation.Clear();
		m_petalScale.Clear();
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		
		BuildSectionUI();
		
		// Input is unlocked only after the new round exists.
		m_duringAnimation = false;
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Reports the round's result to the base class. On success the round index advances first, so
	/// progress is rounds done over m_maxTest: after the third correct round, 3 / 7 ≈ 0.43.
	/// </summary>
	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			
			m_currentTest++;
			float percentComplete = ((float)m_currentTest/(float)m_maxTest);
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Runs after Ok and then restarts itself once. While loose petals remain, it bundles them into
	/// thousands, hundreds, tens and ones, combining any place that reaches ten groups, then waits
	/// and restarts. With no loose petals left, it colours every group, picks the first place to
	/// check, removes the pots and starts the check through SetAlpha.
	/// </summary>
	private IEnumerator OkRefresh()
	{
		int i;
		
		// Chooses the phase: checking when nothing is loose, grouping the leftovers otherwise.
		if (m_petalObject.Count < 1)
		{
			string color = string.Empty;

				// The group colour repeats the choice InstantiatePetal made for the loose petals:
				// the round's random colour at level 0, Pink otherwise.
				if (m_currentLevel < 1)
				{
					i = m_randomColor[m_currentTest];
					switch (i) 
					{
					case 0: color = "Yellow"; break;
					case 1: color = "Blue"; break;
					case 2: color = "Orange"; break;
					case 3: color = "Pink"; break;
					case 4: color = "Purple"; break;
					}
				}
				else
				{
					color = "Pink";
				}

			// Groups are moved under a new Obj object so they survive the pots being destroyed
			// below. NewTest finds Obj by name.
			GameObject Obj = new GameObject("Obj");
			for (i = 0; i < m_composeThousandArray.Count; i++)
			{
				m_composeThousandArray[i].transform.SetParent(Obj.transform);
				// Each thousand group has 10 branches of 10 flowers of 10 slots. Each slot takes
				// the colour sprite of the next absorbed petal, which is then destroyed, so one
				// group uses up 1000 entries of m_composeThousandPetalArray from the front.
				for (int j = 1; j < 11; j++)
				{
					for (int k = 1; k < 11; k++)
					{
						for (int h = 1; h < 11; h++)
						{
							m_composeThousandArray[i].transform.Find("Branch" + j.ToString()).Find("Flower" + k.ToString()).Find(h.ToString()).GetComponent<SpriteRenderer>().sprite = m_composeThousandPetalArray[0].transform.Find(color).GetComponent<SpriteRenderer>().sprite;
							Destroy(m_composeThousandPetalArray[0]);
							m_composeThousandPetalArray.Remove(m_composeThousandPetalArray[0]);
						}
					}		
				}
				
			}
			for (i = 0; i < m_composeHundredArray.Count; i++)
			{
				m_composeHundredArray[i].transform.SetParent(Obj.transform);
				for (int j = 1; j < 11; j++)
				{
					for (int k = 1; k < 11; k++)
					{
						m_composeHundredArray[i].transform.Find("Flower" + j.ToString()).Find(k.ToString()).GetComponent<SpriteRenderer>().sprite = m_composeHundredPetalArray[0].transform.Find(color).GetComponent<SpriteRenderer>().sprite;
						Destroy(m_composeHundredPetalArray[0]);
						m_composeHundredPetalArray.Remove(m_composeHundredPetalArray[0]);
					}
				}
				
			}
			for (i = 0; i < m_composeTenArray.Count; i++)
			{
				m_composeTenArray[i].transform.SetParent(Obj.transform);
				for (int j = 1; j < 11; j++)
				{
					m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().sprite = m_composeTenPetalArray[0].transform.Find(color).GetComponent<SpriteRenderer>().sprite;
					Destroy(m_composeTenPetalArray[0]);
					m_composeTenPetalArray.Remove(m_composeTenPetalArray[0]);
				}
			}
			// One groups stay inactive while their petal lies on their anchor. Here each one is
			// activated with the colour child shown and its grey White child hidden, and one
			// absorbed petal is destroyed.
			for (i = 0; i < m_composeOneArray.Count; i++)
			{
				m_composeOneArray[i].transform.SetParent(Obj.transform);
				m_composeOneArray[i].SetActive(true);
				m_composeOneArray[i].transform.Find(color).gameObject.SetActive(true);
				m_composeOneArray[i].transform.Find("White").gameObject.SetActive(false);
				Destroy(m_composeOnePetalArray[0]);
				m_composeOnePetalArray.Remove(m_composeOnePetalArray[0]);
			}
			// Groups made by the auto-grouping after Ok also get "0" in their empty fields.
			if (m_composeThousandArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text == string.Empty)
			{
				m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = "0, ";
			}
			if (m_composeHundredArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
			{
				m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
			}
			if (m_composeTenArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
			{
				m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
			}
			// The first place to check is the highest field the child filled in, or that holds
			// groups.
			if (m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != string.Empty)
			{
				m_status = "Thousand";
			}
			else if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty)
			{
				// For example, typing 305 with 3 hundred groups fills Hundred 3, Ten 0 and One 5,
				// so checking starts at Hundred.
				m_status = "Hundred";
			}
			else if (m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text != string.Empty)
			{
				m_status = "Ten";
			}
			else
			{
				m_status = "One";
			}
			// The pots and the loose-petal parent are removed; the groups were already re-parented
			// to Obj.
			Destroy(m_thousandButton);
			Destroy(m_hundredButton);
			Destroy(m_tenButton);
			Destroy(m_oneButton);
			Destroy(m_petalParent);
			SetAlpha();
		}
		else
		{
			// Get the maximum per 1000
			int loop = m_petalObject.Count / 1000;
			int j;
			
			for(i = 0; i < loop; i++)
			{
				GameObject tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
				m_composeThousandArray.Add(tempIset);
				tempIset.transform.SetParent(m_thousandButton.transform);
				tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count).position;
				tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
				
				tempIset.SetActive(false);
				j = 0;
				int temp = 0;
				// Petal index a + (k - 1) * 100 goes to Branch k, Flower a / 10 + 1, slot a % 10 +
				// 1. For example, petal 537 has k 6 and a 37 and lands in Branch6, Flower4, slot
				// 8.
				for (int k = 1; k <= 10; k++)
				{
					for (int a = 0; a < 100; a++)
					{
						j = (a / 10) + 1;
						temp = a + ((k - 1) * 100);
						if (m_petalObject.Count > temp)
						{
							tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
							iTween.MoveTo(m_petalObject[a + ((k - 1) * 100)], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.y, "easeType", "linear", "time",0.5f));
							iTween.ScaleTo(m_petalObject[a + ((k - 1) * 100)], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time",0.5f));
							iTween.RotateTo(m_petalObject[a + ((k - 1) * 100)], iTween.Hash("z", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time",0.5f));
						}
					}
					// Even a tiny wait lasts at least one frame, so the 1000 tweens are set up
					// over ten frames, one branch per frame.
					yield return new WaitForSeconds(0.0005f);
				}
				// After the tweens end, the group turns green. The 1000 petals at the front of
				// m_petalObject move to m_composeThousandPetalArray, and their saved transforms
				// are dropped to keep the lists aligned.
				yield return new WaitForSeconds(0.6f);
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
				for (int k = 1; k <= 10; k++)
				{
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + k.ToString()).Find("GrayBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + k.ToString()).Find("RedBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + k.ToString()).Find("GreenBranch").gameObject.SetActive(true);
				}
				for (int k = 0; k < 1000; k++)
				{
					m_composeThousandPetalArray.Add(m_petalObject[0]);
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				m_composeThousandArray[m_composeThousandArray.Count - 1].SetActive(true);
			}
			
			// The thousands are gone, so fewer than 1000 petals remain; 345, for example, gives 3
			// hundred groups.
			int loop_2 = m_petalObject.Count % 1000 / 100;
			for (i = 0; i < loop_2; i++)
			{
				GameObject tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
				m_composeHundredArray.Add(tempIset);
				tempIset.transform.SetParent(m_hundredButton.transform);
				tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
				tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count).position;
				// Detaching slot 1 makes its local scale equal its world scale, because SetParent
				// keeps world transforms by default. That value becomes the scale target for every
				// petal, and then the slot is re-attached.
				GameObject tp = tempIset.transform.Find("Flower1").Find("1").gameObject;
				tp.transform.SetParent(null);
				float scaleX = tp.transform.localScale.x;
				float scaleY = tp.transform.localScale.y;
				tp.transform.SetParent(tempIset.transform.Find("Flower1"));
				
				tempIset.SetActive(false);
				j = 0;
				
				for (int a = 0; a < 100; a++)
				{
					j = (a / 10) + 1;
					iTween.MoveTo(m_petalObject[a], iTween.Hash("x", tempIset.transform.Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.y, "easeType", "linear", "time",0.5f));
					iTween.ScaleTo(m_petalObject[a], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time",0.5f));
					iTween.RotateTo(m_petalObject[a], iTween.Hash("z", tempIset.transform.Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time",0.5f));
					
				}
				// Hundred groups are made one at a time, each waiting 0.5 s before its branch
				// turns green.
				yield return new WaitForSeconds(0.5f);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
				for (int a = 0; a < 100; a++)
				{
					m_composeHundredPetalArray.Add(m_petalObject[0]);
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				m_composeHundredArray[m_composeHundredArray.Count - 1].SetActive(true);
				// Manual and automatic groups share the list. Seven hand-made hundreds plus three
				// made here reach ten and are merged into a thousand before the loop continues.
				if (m_composeHundredArray.Count >= 10)
				{
					yield return StartCoroutine(PetalCombining(m_hundredButton));
				}
			}
			
			int loop_3 = m_petalObject.Count % 100 / 10;
			for (i = 0; i < loop_3; i++)
			{
				GameObject tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);
				m_composeTenArray.Add(tempIset);
				tempIset.transform.SetParent(m_tenButton.transform);
				tempIset.transform.localScale = m_tenButton.transform.Find("Flower").localScale;
				tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count).position;
				GameObject tp = tempIset.transform.Find("1").gameObject;
				tp.transform.SetParent(null);
				float scaleX = tp.transform.localScale.x;
				float scaleY = tp.transform.localScale.y;
				tp.transform.SetParent(tempIset.transform);
				
				tempIset.SetActive(false);
				for (int a = 0; a < 10; a++)
				{
					iTween.MoveTo(m_petalObject[a], iTween.Hash("x", tempIset.transform.Find((a + 1).ToString()).position.x, "y", tempIset.transform.Find((a + 1).ToString()).position.y, "easeType", "linear", "time",0.5f));
					iTween.ScaleTo(m_petalObject[a], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time",0.5f));
					iTween.RotateTo(m_petalObject[a], iTween.Hash("z", tempIset.transform.Find((a + 1).ToString()).eulerAngles.z, "easeType", "linear", "time",0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				m_composeTenArray[m_composeTenArray.Count - 1].SetActive(true);
				m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
				for (int a = 0; a < 10; a++)
				{
					m_composeTenPetalArray.Add(m_petalObject[0]);
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				// Here PetalCombining is started without waiting on the coroutine, and the loop
				// resumes after a fixed 0.6 s.
				if (m_composeTenArray.Count >= 10)
				{
					StartCoroutine(PetalCombining(m_tenButton));
					yield return new WaitForSeconds(0.6f);
				}
			}
			
			// Fewer than ten petals are left. Each is moved on its own, always the current first
			// petal, with a 0.5 s wait.
			int loop_4 = m_petalObject.Count % 10;
			for (i = 0; i < loop_4; i++)
			{
				GameObject tempIset = Instantiate(m_oneButton.transform.Find("Petal").gameObject);
				tempIset.SetActive(false);
				m_composeOneArray.Add(tempIset);
				tempIset.transform.SetParent(m_oneButton.transform);
				tempIset.transform.localScale = m_oneButton.transform.Find("Petal").localScale;
				tempIset.transform.position = m_oneButton.transform.Find("Pos" + m_composeOneArray.Count).position;
				
				iTween.MoveTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time",0.5f));
				iTween.ScaleTo(m_petalObject[0], iTween.Hash("x", tempIset.transform.localScale.x, "y", tempIset.transform.localScale.y, "easeType", "linear", "time",0.5f));
				iTween.RotateTo(m_petalObject[0], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time",0.5f));
				
				yield return new WaitForSeconds(0.5f);
				m_composeOnePetalArray.Add(m_petalObject[0]);
				m_petalObject.Remove(m_petalObject[0]);
				m_petalPos.Remove(m_petalPos[0]);
				m_petalRotation.Remove(m_petalRotation[0]);
				m_petalScale.Remove(m_petalScale[0]);
				
				// A tenth single petal merges the ones into a ten group, which PetalCombining may
				// carry further up.
				if (m_composeOneArray.Count >= 10)
				{
					yield return StartCoroutine(PetalCombining(m_oneButton));
				}
			}
			// By now every loose petal has been grouped, so the restarted run takes the first
			// branch.
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(OkRefresh());
			
		}
		
		
	}
	
	/// <summary>
	/// Dims the groups of places below m_status to half alpha so the place being checked stands
	/// out. At Ten, the tens are set back to full alpha and only the ones are dimmed; at One
	/// nothing changes. It then starts the check of m_status.
	/// </summary>
	private void SetAlpha()
	{
		switch (m_status) 
		{
		case "Thousand": 
			for (int i = 0; i < m_composeHundredArray.Count; i++)
			{
				m_composeHundredArray[i].transform.Find("GreenBranch").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				for (int k = 1; k < 11; k++)
				{
					m_composeHundredArray[i].transform.Find("Flower" + k.ToString()).Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
					for (int j = 1; j < 11; j++)
					{
						m_composeHundredArray[i].transform.Find("Flower" + k.ToString()).Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
					}
				}
			}
			
			for (int i = 0; i < m_composeTenArray.Count; i++)
			{
				m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				for (int j = 1; j < 11; j++)
				{
					m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				}
			}
			for (int i = 0; i < m_composeOneArray.Count; i++)
			{
				m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
			break; 
		case "Hundred": 
			for (int i = 0; i < m_composeTenArray.Count; i++)
			{
				m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				for (int j = 1; j < 11; j++)
				{
					m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				}
			}
			for (int i = 0; i < m_composeOneArray.Count; i++)
			{
				m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
			break; 
		// At Ten only the ones stay dimmed.
		case "Ten": 
			for (int i = 0; i < m_composeTenArray.Count; i++)
			{
				m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				for (int j = 1; j < 11; j++)
				{
					m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				}
			}
			for (int i = 0; i < m_composeOneArray.Count; i++)
			{
				m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
			break; 
		case "One": 
			break; 
		} 


		StartLoopPetal();  
	}
	
	/// <summary>
	/// Begins checking one place. It restores full alpha on that place's groups and lines them up
	/// in the middle, and StartLine follows once they arrive. SetTextColor calls it again for each
	/// lower place.
	/// </summary>
	private void StartLoopPetal()
	{
		switch (m_status) 
		{
		// Thousand groups are never dimmed, so they need no alpha reset.
		case "Thousand": 
			PetalMoveCentre(m_composeThousandArray, 1.5f);  
			break; 
		case "Hundred": 
			for (int i = 0; i < m_composeHundredArray.Count; i++)
			{
				m_composeHundredArray[i].transform.Find("GreenBranch").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				for (int k = 1; k < 11; k++)
				{
					m_composeHundredArray[i].transform.Find("Flower" + k.ToString()).Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
					for (int j = 1; j < 11; j++)
					{
						m_composeHundredArray[i].transform.Find("Flower" + k.ToString()).Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
					}
				}
			}
			PetalMoveCentre(m_composeHundredArray, 1.5f);  
			break; 
		case "Ten": 
			for (int i = 0; i < m_composeTenArray.Count; i++)
			{
				m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				for (int j = 1; j < 11; j++)
				{
					m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				}
			}
			PetalMoveCentre(m_composeTenArray, 1.4f);  
			break; 
		case "One":
			for (int i = 0; i < m_composeOneArray.Count; i++)
			{
				m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			PetalMoveCentre(m_composeOneArray, 0.7f); 
			break; 
		} 
	}

	/// <summary>
	/// Centres a row of groups on x 0 at y 0 with the given spacing. firstPos is minus half the row
	/// length, so three groups 1.5 apart go to -1.5, 0 and 1.5. A tween on this object with only a
	/// time acts as a 0.5 s timer that calls StartLine after the groups arrive.
	/// </summary>
	private void PetalMoveCentre(List<GameObject> temp, float distance)
	{
		float firstPos = 0 - (temp.Count - 1) * distance / 2;
		for (int i = 0; i < temp.Count; i++)
		{
			iTween.MoveTo(temp[i], iTween.Hash("x", firstPos + (i * distance), "y", 0f, "easeType", "linear", "time", 0.5f));
		}
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "StartLine", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Shows the expected number for the current place and draws lines to it. A copy of the figure
	/// text is placed at y 2 with the group count in the current field and 0 in the lower fields.
	/// One end marker per group starts on its group and is tweened to just under the tip's TextOne
	/// (for ones) or TextTen (other places) while Update redraws the lines. The current digit is
	/// then set to full colour and lower digits to half alpha, and RemoveLines follows one second
	/// later.
	/// </summary>
	private IEnumerator StartLine()
	{
		switch (m_status) 
		{
		case "Thousand": 
			m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
			m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x , 2f, 0);
			// The thousand count is written with the same comma and space the figure box uses, so
			// MoveText can compare the strings directly; one group gives the text '1, '.
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = m_composeThousandArray.Count.ToString() + ", ";
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			// Assigns the group list itself, not a copy, so the lines follow the groups and
			// clearing either name empties both.
			m_lineStartPos = m_composeThousandArray;
			for(int i=0; i < m_lineStartPos.Count; i++)
			{
				GameObject tp = new GameObject("EndPos" + i);
				float X1 = 0f;
				float Y1 = 0f;
				// Thousand and One markers start above the group (half the Green height, or the
				// full White height) because drawBundleLines adds the same offsets to the start
				// points. Hundred and Ten markers start at the group's position. Either way, every
				// line begins with zero length.
				Y1 = m_composeThousandArray[0].transform.Find("Green").GetComponent<Renderer>().bounds.size.y/2;
				tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x + X1, m_lineStartPos[i].transform.position.y + Y1, 0 );
				m_lineEndPos.Add(tp);
			}
			break; 
		case "Hundred": 
			m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
			m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x , 2f, 0);
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			
			// The Hundred, Ten and One tips start fully transparent and only become visible in the
			// colour step below; the Thousand tip is coloured right away.
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0,0,1f, 0f);
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0,0,1f, 0f);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0,0,1f, 0f);
			m_lineStartPos = m_composeHundredArray;
			for(int i=0; i < m_lineStartPos.Count; i++)
			{
				GameObject tp = new GameObject("EndPos" + i);
				tp.transform.position = m_lineStartPos[i].transform.position;
				m_lineEndPos.Add(tp);
			}

			break; 
		case "Ten": 
			m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
			m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x , 2f, 0);
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0,0,1f, 0f);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0,0,1f, 0f);
			m_lineStartPos = m_composeTenArray;
			for(int i=0; i < m_lineStartPos.Count; i++)
			{
				GameObject tp = new GameObject("EndPos" + i);
				tp.transform.position = m_lineStartPos[i].transform.position;
				m_lineEndPos.Add(tp);
			}
			break; 
		case "One":
			m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
			m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x , 2f, 0);
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
			
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0,0,1f, 0f);
			m_lineStartPos = m_composeOneArray;
			for(int i=0; i < m_lineStartPos.Count; i++)
			{
				GameObject tp = new GameObject("EndPos" + i);
				float Y1 = 0f;
				Y1 = m_composeOneArray[0].transform.Find("White").GetComponent<Renderer>().bounds.size.y;
				tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x, m_lineStartPos[i].transform.position.y + Y1, 0 );
				m_lineEndPos.Add(tp);
			}
			break; 
		} 
		
		
		// A place can have no groups, such as the hundreds of 1045. Then no lines are drawn, the
		// tip shows 0, and checking goes straight to the colouring.
		if (m_lineEndPos.Count > 0)
		{
			m_isDrawLine = true;
			for(int i = 0; i < m_lineEndPos.Count; i++)
			{
				if (m_status == "One")
				{
					iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextOne").position.x, "y", m_tipsText.transform.position.y - 0.5f, "easeType", "linear", "time",0.8f));
				}
				else
				{
					iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextTen").position.x, "y", m_tipsText.transform.position.y - 0.5f, "easeType", "linear", "time",0.8f));
				}
			}
			// Only 0.5 s of the 0.8 s marker tween is waited before the colours change.
			yield return new WaitForSeconds(0.5f);
		}
		// The current place is shown at full alpha (255) and lower places at half (127).
		switch (m_status) 
		{
		case "Thousand":
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			break; 
		case "Hundred": 
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			break; 
		case "Ten": 
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
			break; 
		case "One": 
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
			break; 
		} 
		// The lines stay for one more second before RemoveLines.
		yield return new WaitForSeconds(1f);
		RemoveLines();
	}
	/// <summary>
	/// Stops the redraw and destroys the lines, the checked place's groups and their end markers,
	/// which pair up by index. It then lowers the tip to 0.8 below the typed text and calls
	/// MoveText.
	/// </summary>
	private void RemoveLines()
	{
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		// Only the checked place's groups are destroyed; lower places remain for their own check.
		switch (m_status) 
		{
		case "Thousand": 
			for (int i = 0; i < m_composeThousandArray.Count; i++) 
			{
				Destroy(m_composeThousandArray[i]);
				Destroy(m_lineEndPos[i]);
			}
			m_composeThousandArray.Clear();
			break; 
		case "Hundred": 
			for (int i = 0; i < m_composeHundredArray.Count; i++) 
			{
				Destroy(m_composeHundredArray[i]);
				Destroy(m_lineEndPos[i]);
			}
			m_composeHundredArray.Clear();
			break; 
		case "Ten": 
			for (int i = 0; i < m_composeTenArray.Count; i++) 
			{
				Destroy(m_composeTenArray[i]);
				Destroy(m_lineEndPos[i]);
			}
			m_composeTenArray.Clear();
			break; 
		case "One":
			for (int i = 0; i < m_composeOneArray.Count; i++)
			{
				Destroy(m_composeOneArray[i]);
				Destroy(m_lineEndPos[i]);
			}
			m_composeOneArray.Clear();
			break; 
		} 
		// Empties the group list aliased by m_lineStartPos and the list of destroyed end markers.
		m_lineStartPos.Clear();

		m_lineEndPos.Clear();
		// Lowering the tip under the typed text lines its digits up for the slide in MoveText.
		iTween.MoveTo(m_tipsText, iTween.Hash("y", m_figureButton.transform.Find("Text").transform.position.y - 0.8f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveText", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Compares the tip's digit for the current place with the typed field, as strings. On a match,
	/// that digit slides up onto the typed one and SetTextColor follows. Otherwise the shown digits
	/// turn red, the base-class p_beaconMiddle moves to the x of the wrong digit, the tip drops to
	/// y -5, and End reports failure.
	/// </summary>
	private void MoveText()
	{
		
		switch (m_status) 
		{
		case "Thousand": 
			// Both Thousand strings end in a comma and space, for example '2, ' from StartLine
			// against '2, ' typed.
			if (m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_tipsText.transform.Find("TextThousand").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextThousand").transform.position.y, "easeType", "linear", "time", 0.2f, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
			}
			else
			{
				m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = Color.red;
				m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
				m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
				m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextThousand").position.x, 0, 0);
				
				iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", gameObject));
			}
			break; 
		case "Hundred": 
			if (m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_tipsText.transform.Find("TextHundred").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextHundred").transform.position.y, "easeType", "linear", "time", 0.2f, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
			}
			else
			{
				m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
				m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
				m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextHundred").position.x, 0, 0);
				iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", gameObject));
			}
			break; 
		case "Ten": 
			if (m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_tipsText.transform.Find("TextTen").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextTen").transform.position.y, "easeType", "linear", "time", 0.2f, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
			}
			else
			{
				m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
				m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextTen").position.x, 0, 0);
				iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", gameObject));
			}
			break; 
		case "One":
		if (m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_tipsText.transform.Find("TextOne").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextOne").transform.position.y, "easeType", "linear", "time", 0.2f, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
			}
			else
			{
				m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextOne").position.x, 0, 0);
				iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5f, "oncomplete", "End", "onCompleteTarget", gameObject));
			}
			break; 
		} 
	}
	
	/// <summary>
	/// Failure path of MoveText: it clears the correct flag before Finish reports the result.
	/// </summary>
	private void End()
	{
		m_currentTestIsCorrect = false;
		Finish();
	}
	
	/// <summary>
	/// Runs after a matching place. It marks the typed digit green, removes the tip and steps
	/// m_status down one place, starting that place's check after a 0.5 s timer. A match in the
	/// ones place ends the round as correct.
	/// </summary>
	private void SetTextColor()
	{
		switch (m_status) 
		{
		case "Thousand":
			m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().color = new Color(0,0.5f,0,1);
			Destroy(m_tipsText);
			m_status = "Hundred";
			
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "StartLoopPetal", "onCompleteTarget", gameObject));
			break; 
		case "Hundred": 
			m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().color = new Color(0,0.5f,0,1);
			Destroy(m_tipsText);
			m_status = "Ten";
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "StartLoopPetal", "onCompleteTarget", gameObject));
			break; 
		case "Ten": 
			m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().color = new Color(0,0.5f,0,1);
			Destroy(m_tipsText);
			m_status = "One";
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "StartLoopPetal", "onCompleteTarget", gameObject));
			break; 
		case "One": 
			m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().color = new Color(0,0.5f,0,1);
			Destroy(m_tipsText);
			m_currentTestIsCorrect = true;
			Finish();
			break; 
		} 
	}
	
	
	/// <summary>
	/// Greys a pot template before it is hidden and cloned, choosing the structure by name. Petal
	/// shows its White child, and Flower replaces its 10 slot sprites with the white petal sprite.
	/// Branch does the same for 10 flowers (100 slots) and shows its grey branch; FlowerNursery
	/// does it for 10 branches (1000 slots). Every greyed slot is added to m_whitePetal, and any
	/// other name just gets the white sprite.
	/// </summary>
	private void SetFlowerColorToAshen(GameObject temp)
	{
		switch (temp.name)
		{
		case "Petal":
			temp.transform.Find("White").gameObject.SetActive(true);
			m_whitePetal.Add(temp.transform.Find("White").gameObject);
			break;
		case "Flower":
			temp.transform.Find("Yellow").gameObject.SetActive(false);
			for(int i=0; i < 10 ; i++)
			{
				temp.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				m_whitePetal.Add(temp.transform.Find((i + 1).ToString()).gameObject);
			}
			break;
		case "Branch":
			temp.transform.Find("GrayBranch").gameObject.SetActive(true);
			temp.transform.Find("GreenBranch").gameObject.SetActive(false);
			for(int j=0; j < 10 ; j++)
			{
				temp.transform.Find("Flower" + (j + 1)).Find("Yellow").gameObject.SetActive(false);
				for(int i=0; i < 10 ; i++)
				{
					temp.transform.Find("Flower" + (j + 1)).Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
					m_whitePetal.Add(temp.transform.Find("Flower" + (j + 1)).Find((i + 1).ToString()).gameObject);
				}
			}
			break;
		case "FlowerNursery":
			temp.transform.Find("White").gameObject.SetActive(true);
			temp.transform.Find("Green").gameObject.SetActive(false);
			for(int j=0; j < 10 ; j++)
			{
				temp.transform.Find("Branch" + (j + 1)).Find("GrayBranch").gameObject.SetActive(true);
				temp.transform.Find("Branch" + (j + 1)).Find("GreenBranch").gameObject.SetActive(false);
				for (int k = 0 ; k < 10 ; k++)
				{
					temp.transform.Find("Branch" + (j + 1)).Find("Flower" + (k + 1)).Find("Yellow").gameObject.SetActive(false);
					for(int i=0; i < 10 ; i++)
					{
						temp.transform.Find("Branch" + (j + 1)).Find("Flower" + (k + 1)).Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
						m_whitePetal.Add(temp.transform.Find("Branch" + (j + 1)).Find("Flower" + (k + 1)).Find((i + 1).ToString()).gameObject);
					}
				}
				
			}
			break;
		default:
			temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}
	}
	
	/// <summary>
	/// Creates petalNum loose petals in a heap at the bottom of the screen, each showing one colour
	/// child with a random tilt. Their start transforms are recorded in the three parallel lists.
	/// </summary>
	private void InstantiatePetal (int petalNum)
	{
		int cond = petalNum;
		GameObject petal;
		int petalColorNum = 0;
		for (int i = 0; i < petalNum; i++)
		{
			petal = Instantiate(m_petalPrefab);
			// Every colour child's sorting order is raised by one over the prefab value.
			petal.transform.Find("Yellow").GetComponent<SpriteRenderer>().sortingOrder += 1;
			petal.transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder += 1;
			petal.transform.Find("Orange").GetComponent<SpriteRenderer>().sortingOrder += 1;
			petal.transform.Find("Pink").GetComponent<SpriteRenderer>().sortingOrder += 1;
			petal.transform.Find("Red").GetComponent<SpriteRenderer>().sortingOrder += 1;
			petal.transform.Find("Purple").GetComponent<SpriteRenderer>().sortingOrder += 1;
			petal.transform.Find("Gray").GetComponent<SpriteRenderer>().sortingOrder += 1;
			petal.transform.Find("White").GetComponent<SpriteRenderer>().sortingOrder += 1;
			
			// All eight colour children are hidden, and then exactly one is shown below.
			petal.transform.Find("Yellow").gameObject.SetActive(false);
			petal.transform.Find("Blue").gameObject.SetActive(false);
			petal.transform.Find("Orange").gameObject.SetActive(false);
			petal.transform.Find("Pink").gameObject.SetActive(false);
			petal.transform.Find("Red").gameObject.SetActive(false);
			petal.transform.Find("Purple").gameObject.SetActive(false);
			petal.transform.Find("Gray").gameObject.SetActive(false);
			petal.transform.Find("White").gameObject.SetActive(false);
			
			// petalColorNum runs 1 to 100 and starts over, so the heap layout below repeats for
			// every block of 100 petals.
			if (petalColorNum == 100)
			{
				petalColorNum = 0;
			}
			string colorString = string.Empty;
				int colorNum;
			if (m_currentLevel < 1)
			{
				colorNum = m_randomColor[m_currentTest];
				switch (colorNum)
				{
					case 0: colorString = "Yellow"; break;
					case 1: colorString = "Blue"; break;
					case 2: colorString = "Orange"; break;
					case 3: colorString = "Pink"; break;
					case 4: colorString = "Purple"; break;
				}
			}
			else
			{
				colorString = "Pink";
				
			}
			petal.transform.Find(colorString).gameObject.SetActive(true);
			
			petalColorNum++;
			petal.name = ((i + 1)/10 + (i + 1)%10).ToString();
			petal.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
			petal.transform.localScale = new Vector3(0.25f, 0.25f, 0f);
			
			// Counts over 999 draw the petals slightly smaller, at 0.2 instead of 0.25.
			if (petalNum > 999)
			{
				petal.transform.localScale = new Vector3(0.2f, 0.2f, 0f);
			}
			// The first petal always sits at (0, -5).
			if (i == 0)
			{
				petal.transform.position = new Vector3(0f, -5f, 0f);
			}
			else if (cond < 10)
			{
				// Under 10 petals, the rest form short rows by index: 1 to 4 at y -5.5, 5 to 7 at
				// y -5.3 and 8 at y -5.1, each row narrower than the last.
				if (i < 5)
				{
					petal.transform.position = new Vector3(Random.Range(-0.9f,0.9f), -5.5f + Random.Range(0f,0f),0f);
				}
				else if (i < 8)
				{
					petal.transform.position = new Vector3(Random.Range(-0.6f,0.6f), -5.3f + Random.Range(0f,0f),0f);
				}
				else
				{
					petal.transform.position = new Vector3(Random.Range(-0.3f,0.3f), -5.1f + Random.Range(0f,0f),0f);
				}
			}
			else if (cond < 100)
			{
				// Within each block of 100, the rows hold 29, 25, 20, 15, 5 and 6 petals
				// (petalColorNum 1–29, 30–54, 55–74, 75–89, 90–94 and 95–100). The rows rise from
				// y -5.5 to -4.2 and narrow, with ±0.2 vertical jitter.
				if (petalColorNum < 30)
				{
					petal.transform.position = new Vector3(Random.Range(-2f,2f), -5.5f + Random.Range(-0.2f,0.2f),0f);
				}
				else if (petalColorNum < 55)
				{
					petal.transform.position = new Vector3(Random.Range(-1.75f,1.75f), -5.3f + Random.Range(-0.2f,0.2f),0f);
				}
				else if (petalColorNum < 75)
				{
					petal.transform.position = new Vector3(Random.Range(-1.5f,1.5f), -5.1f + Random.Range(-0.2f,0.2f),0f);
				}
				else if (petalColorNum < 90)
				{
					petal.transform.position = new Vector3(Random.Range(-1.25f,1.25f), -4.8f + Random.Range(-0.2f,0.2f),0f);
				}
				else if (petalColorNum < 95)
				{
					petal.transform.position = new Vector3(Random.Range(-1f,1f), -4.5f + Random.Range(-0.2f,0.2f),0f);
				}
				else
				{
					petal.transform.position = new Vector3(Random.Range(-0.75f,0.75f), -4.2f + Random.Range(-0.2f,0.2f),0f);
				}
			}
			else
			{
				// From 100 petals on, the same rows are twice as wide, except the top row at ±1.7.
				if (petalColorNum < 30)
				{
					petal.transform.position = new Vector3(Random.Range(-4f,4f), -5.5f + Random.Range(-0.2f,0.2f),0f);
				}
				else if (petalColorNum < 55)
				{
					petal.transform.position = new Vector3(Random.Range(-3.5f,3.5f), -5.3f + Random.Range(-0.2f,0.2f),0f);
				}
				else if (petalColorNum < 75)
				{
					petal.transform.position = new Vector3(Random.Range(-3f,3f), -5.1f + Random.Range(-0.2f,0.2f),0f);
				}
				else if (petalColorNum < 90)
				{
					petal.transform.position = new Vector3(Random.Range(-2.5f,2.5f), -4.8f + Random.Range(-0.2f,0.2f),0f);
				}
				else if (petalColorNum < 95)
				{
					petal.transform.position = new Vector3(Random.Range(-2f,2f), -4.5f + Random.Range(-0.2f,0.2f),0f);
				}
				else
				{
					petal.transform.position = new Vector3(Random.Range(-1.7f, 1.7f), -4.2f + Random.Range(-0.2f,0.2f),0f);
				}
			}
			
			// All four lists are appended together, keeping index i of each aligned.
			m_petalObject.Add(petal);
			m_petalPos.Add(petal.transform.position);
			m_petalRotation.Add(petal.transform.eulerAngles);
			m_petalScale.Add(petal.transform.localScale);
			petal.transform.SetParent(m_petalParent.transform);
			
		}
	}
	
	/// <summary>
	/// Fills a new thousand group from the first 1000 loose petals, slot by slot, and records any
	/// slot without a petal as an error. It pauses every ten petals to spread the tweens over
	/// frames, and after a final 0.5 s it hands over to ShowFlowerExcept with the pot.
	/// </summary>
	IEnumerator MoveThousandPetal (GameObject tempIset, GameObject petal)
	{
		
		int j = 0;
		int temp = 0;
		for (int k = 1; k <= 10; k++)
		{
			for (int a = 0; a < 100; a++)
			{
				j = (a / 10) + 1;
				temp = a + ((k - 1) * 100);
				if (m_petalObject.Count > temp)
				{
					tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
					iTween.MoveTo(m_petalObject[a + ((k - 1) * 100)], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_petalObject[a + ((k - 1) * 100)], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_petalObject[a + ((k - 1) * 100)], iTween.Hash("z", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
					// With 1000 petals this yields 100 times for 0.01 s, at least a second in all.
					if (a % 10 == 0)
					{
						yield return new WaitForSeconds(0.01f);
					}
					
				}
				else
				{
					// With too few petals, for example 640, Branch1 to Branch6 fill along with 4
					// flowers of Branch7, and the remaining 360 slots are flashed later.
					m_errorPetalArray.Add(tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).gameObject);
				}
				
			}
		}
		// After the stagger, a further 0.5 s lets the last tweens finish.
		yield return new WaitForSeconds(0.5f);
		ShowFlowerExcept(petal);
	}
	
	/// <summary>
	/// Starts a group for the clicked pot. It clones the grey template onto the next PosN anchor,
	/// hidden, and tweens up to one group's worth of loose petals from the front of the list into
	/// its slots, noting every slot left empty. Thousand runs as a coroutine; the other places
	/// finish through a 0.5 s timer tween.
	/// </summary>
	private void MovePetal (GameObject temp)
	{
		GameObject tempIset = null;
		switch (temp.name)
		{
		case "Thousand":
			tempIset = Instantiate(temp.transform.Find("FlowerNursery").gameObject);
			m_composeThousandArray.Add(tempIset);
			tempIset.transform.SetParent(temp.transform);
			tempIset.transform.position = temp.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
			tempIset.transform.localScale = temp.transform.Find("FlowerNursery").localScale;
			tempIset.SetActive(false);
			StartCoroutine(MoveThousandPetal(tempIset, temp));
			break;
		case "Hundred":
			tempIset = Instantiate(temp.transform.Find("Branch").gameObject);
			m_composeHundredArray.Add(tempIset);
			tempIset.transform.SetParent(temp.transform);
			tempIset.transform.localScale = temp.transform.Find("Branch").localScale;
			tempIset.transform.position = temp.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
			GameObject tp = tempIset.transform.Find("Flower1").Find("1").gameObject;
			tp.transform.SetParent(null);
			float scaleX = tp.transform.localScale.x;
			float scaleY = tp.transform.localScale.y;
			tp.transform.SetParent(tempIset.transform.Find("Flower1"));
			
			tempIset.SetActive(false);
			int j = 0;
			for (int i = 0; i < 100; i++)
			{
				j = (i / 10) + 1;
				if (m_petalObject.Count > i)
				{
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				else
				{
					// For example, 64 loose petals fill Flower1 to Flower6 and four slots of
					// Flower7. The other 36 slots become errors, and the group is rejected.
					m_errorPetalArray.Add(tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).gameObject);
				}
				
			}
			break;
		case "Ten":
			tempIset = Instantiate(temp.transform.Find("Flower").gameObject);
			m_composeTenArray.Add(tempIset);
			tempIset.transform.SetParent(temp.transform);
			tempIset.transform.position = temp.transform.Find("Pos" + m_composeTenArray.Count.ToString()).position;
			tempIset.transform.localScale = temp.transform.Find("Flower").localScale;
			tp = tempIset.transform.Find("1").gameObject;
			tp.transform.SetParent(null);
			scaleX = tp.transform.localScale.x;
			scaleY = tp.transform.localScale.y;
			tp.transform.SetParent(tempIset.transform);
			
			tempIset.SetActive(false);
			for (int i = 0; i < 10; i++)
			{
				if (m_petalObject.Count > i)
				{
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).position.x, "y", tempIset.transform.Find((i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", scaleX, "y", scaleY, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				else
				{
					m_errorPetalArray.Add(tempIset.transform.Find((i + 1).ToString()).gameObject);
				}
			}
			break;
		case "One":
			tempIset = Instantiate(temp.transform.Find("Petal").gameObject);
			tempIset.SetActive(false);
			m_composeOneArray.Add(tempIset);
			tempIset.transform.SetParent(temp.transform);
			tempIset.transform.position = temp.transform.Find("Pos" + m_composeOneArray.Count.ToString()).position;
			tempIset.transform.localScale = temp.transform.Find("Petal").localScale;
			
			// With more than ten loose petals, ones are taken from just before the last
			// m_remainder petals. For example, 23 loose petals give remainder 3 and index 19;
			// after that petal leaves, 22 remain and index 18 is next, so the last three petals
			// stay loose. With ten or fewer, the first petal is taken.
			if (m_petalObject.Count > 10 )
			{
				if (m_composeOneArray.Count == 1)
				{
					m_remainder = m_petalObject.Count % 10;
				} 
				// The tween targets are the new One group's own anchor position, scale and tilt.
				iTween.MoveTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
				iTween.ScaleTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", tempIset.transform.localScale.x, "y", tempIset.transform.localScale.y, "easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
			}
			else
			{
				iTween.MoveTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
				iTween.ScaleTo(m_petalObject[0], iTween.Hash("x", tempIset.transform.localScale.x, "y", tempIset.transform.localScale.y, "easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_petalObject[0], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
			}
			
			break;
		}
		// Thousand is excluded because MoveThousandPetal calls ShowFlowerExcept itself once its
		// staggered tweens end.
		if (temp.name != "Thousand")
		{
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerExcept", "onCompleteTarget", gameObject, "oncompleteparams", temp));
		}
	}
	
	/// <summary>
	/// Resolves a group once its petals have arrived. If any slot stayed empty, the group is shown
	/// grey and PetalFlicker rejects it. Otherwise it turns green, its petals leave m_petalObject
	/// for the place's petal list, and a tenth group triggers PetalCombining. Input is unlocked
	/// only when nothing else follows, and the pot's hover state is always cleared at the end.
	/// </summary>
	private void ShowFlowerExcept(GameObject temp)
	{
		switch(temp.name)
		{
		case "Thousand":
			m_composeThousandArray[m_composeThousandArray.Count - 1].SetActive(true);
			// The nursery stays grey, with White on and grey branches, while the error slots
			// flash.
			if (m_errorPetalArray.Count > 0)
			{
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(true);
				
				
				for (int i = 1; i <= 10; i++)
				{
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GrayBranch").gameObject.SetActive(true);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("RedBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GreenBranch").gameObject.SetActive(false);
				}
				StartCoroutine(PetalFlicker(temp));
			}
			else
			{
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
				for (int i = 1; i <= 10; i++)
				{
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GrayBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("RedBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GreenBranch").gameObject.SetActive(true);
				}
				// A full group always took the first 1000, 100 or 10 loose petals, so removing
				// index 0 that many times takes exactly those petals and their saved transforms.
				for (int k = 0; k < 1000; k++)
				{
					m_composeThousandPetalArray.Add(m_petalObject[0]);
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				m_duringAnimation = false;
			}
			break;
		case "Hundred":
			m_composeHundredArray[m_composeHundredArray.Count - 1].SetActive(true);
			if (m_errorPetalArray.Count > 0)
			{
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(true);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(false);
				StartCoroutine(PetalFlicker(temp));
			}
			else
			{
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
				for (int k = 0; k < 100; k++)
				{
					m_composeHundredPetalArray.Add(m_petalObject[0]);
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				// A tenth hundred group merges into a thousand; until then input is unlocked
				// straight away.
				if (m_composeHundredArray.Count >= 10)
				{
					StartCoroutine(PetalCombining(temp));
				}
				else
				{
					m_duringAnimation = false;
				}
			}
			break;
		case "Ten":
			m_composeTenArray[m_composeTenArray.Count - 1].SetActive(true);
			if (m_errorPetalArray.Count > 0)
			{
				m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(false);
				StartCoroutine(PetalFlicker(temp));
			}
			else
			{
				m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
				for (int k = 0; k < 10; k++)
				{
					m_composeTenPetalArray.Add(m_petalObject[0]);
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				if (m_composeTenArray.Count >= 10)
				{
					StartCoroutine(PetalCombining(temp));
				}
				else
				{
					m_duringAnimation = false;
				}
			}
			break;
		case "One":
			// Uses the same index MovePetal moved, since the loose count has not changed in
			// between.
			if (m_petalObject.Count > 10)
			{
				int index = m_petalObject.Count - m_remainder - 1;
				m_composeOnePetalArray.Add(m_petalObject[index]);
				m_petalObject.Remove(m_petalObject[index]);
				m_petalPos.Remove(m_petalPos[index]);
				m_petalRotation.Remove(m_petalRotation[index]);
				m_petalScale.Remove(m_petalScale[index]);
			}
			else
			{
				m_composeOnePetalArray.Add(m_petalObject[0]);
				m_petalObject.Remove(m_petalObject[0]);
				m_petalPos.Remove(m_petalPos[0]);
				m_petalRotation.Remove(m_petalRotation[0]);
				m_petalScale.Remove(m_petalScale[0]);
			}
			
			// One groups have no error case, and the tenth single petal merges them into a ten
			// group.
			if (m_composeOneArray.Count >= 10)
			{
				StartCoroutine(PetalCombining(temp));
			}
			else
			{
				m_duringAnimation = false;
			}
			break;
		}
		MouseExit(temp);
	}
	
	/// <summary>
	/// Merges ten groups of a place into one group of the next place and cascades upward. Hundred:
	/// the 1000 absorbed petals and the 10 branches tween into a new thousand group. Ten: the ten
	/// flowers are destroyed at once and their 100 petals fill a new branch, which may then
	/// complete a thousand. One: up to ten single petals fill a new flower, which may complete a
	/// hundred and then a thousand.
	/// </summary>
	IEnumerator PetalCombining(GameObject temp)
	{
		GameObject tempIset;
		int j;
		int tempNum;
		switch (temp.name)
		{
		case "Hundred":
			tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
			m_composeThousandArray.Add(tempIset);
			tempIset.transform.SetParent(m_thousandButton.transform);
			tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
			tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
			tempIset.SetActive(false);
			
			j = 0;
			tempNum = 0;
			for (int k = 1; k <= 10; k++)
			{
				for (int a = 0; a < 100; a++)
				{
					j = (a / 10) + 1;
					tempNum = a + ((k - 1) * 100);
					// Petal lists move up with their groups, so the thousand list keeps one entry
					// per filled slot in slot order, which OkRefresh later consumes from the
					// front.
					m_composeThousandPetalArray.Add(m_composeHundredPetalArray[tempNum]);
					
					tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
					iTween.MoveTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_composeHundredPetalArray[tempNum], iTween.Hash("z", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				// Each old branch is tweened onto the matching branch of the new nursery and
				// destroyed once the new group is shown.
				iTween.MoveTo(m_composeHundredArray[k - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).position.x, "y", tempIset.transform.Find("Branch" + k.ToString()).position.y, "easeType", "linear", "time", 0.5f));
				iTween.ScaleTo(m_composeHundredArray[k - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).lossyScale.x, "y", tempIset.transform.Find("Branch" + k.ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_composeHundredArray[k - 1], iTween.Hash("z", tempIset.transform.Find("Branch" + k.ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
			}
			// The 0.6 s wait covers the 0.5 s tweens before the new group replaces the moving
			// pieces.
			yield return new WaitForSeconds(0.6f);
			m_composeHundredPetalArray.Clear();
			tempIset.SetActive(true);
			
			m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
			m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
			for (int b = 1; b <= 10; b++)
			{
				Destroy(m_composeHundredArray[b - 1]);
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + b.ToString()).Find("GrayBranch").gameObject.SetActive(false);
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + b.ToString()).Find("RedBranch").gameObject.SetActive(false);
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + b.ToString()).Find("GreenBranch").gameObject.SetActive(true);
			}
			m_composeHundredArray.Clear();
			break;
		case "Ten":
			tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
			m_composeHundredArray.Add(tempIset);
			tempIset.transform.SetParent(m_hundredButton.transform);
			tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
			tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
			tempIset.SetActive(false);
			
			for (int i = 0; i < 10; i++)
			{
				Destroy(m_composeTenArray[i]);
			}
			j = 0;
			for (int i = 0; i < 100; i++)
			{
				j = (i / 10) + 1;
				iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
				iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
				// These 100 petals are appended after the petals of any existing hundred groups.
				m_composeHundredPetalArray.Add(m_composeTenPetalArray[i]);
			}
			yield return new WaitForSeconds(0.6f);
			m_composeTenArray.Clear();
			m_composeTenPetalArray.Clear();
			tempIset.SetActive(true);
			
			m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
			m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
			m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.25f);
			// A tenth hundred repeats the Hundred case above.
			if (m_composeHundredArray.Count >= 10)
			{
				tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
				m_composeThousandArray.Add(tempIset);
				tempIset.transform.SetParent(m_thousandButton.transform);
				tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
				tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
				tempIset.SetActive(false);
				
				j = 0;
				tempNum = 0;
				for (int k = 1; k <= 10; k++)
				{
					for (int a = 0; a < 100; a++)
					{
						j = (a / 10) + 1;
						tempNum = a + ((k - 1) * 100);
						m_composeThousandPetalArray.Add(m_composeHundredPetalArray[tempNum]);
						
						tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
						iTween.MoveTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
						iTween.RotateTo(m_composeHundredPetalArray[tempNum], iTween.Hash("z", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
					}
					iTween.MoveTo(m_composeHundredArray[k - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).position.x, "y", tempIset.transform.Find("Branch" + k.ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_composeHundredArray[k - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).lossyScale.x, "y", tempIset.transform.Find("Branch" + k.ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_composeHundredArray[k - 1], iTween.Hash("z", tempIset.transform.Find("Branch" + k.ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.6f);
				m_composeHundredPetalArray.Clear();
				tempIset.SetActive(true);
				
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
				for (int b = 1; b <= 10; b++)
				{
					Destroy(m_composeHundredArray[b - 1]);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + b.ToString()).Find("GrayBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + b.ToString()).Find("RedBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + b.ToString()).Find("GreenBranch").gameObject.SetActive(true);
				}
				m_composeHundredArray.Clear();
			}
			break;
		case "One":
			tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);
			m_composeTenArray.Add(tempIset);
			tempIset.transform.SetParent(m_tenButton.transform);
			tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count.ToString()).position;
			tempIset.transform.localScale = m_tenButton.transform.Find("Flower").localScale;
			tempIset.SetActive(false);
			
			for (int i = 0; i < 10; i++)
			{
				// Only the petals actually present are moved and their One groups destroyed, even
				// when fewer than ten were absorbed.
				if (m_composeOnePetalArray.Count > i)
				{
					Destroy(m_composeOneArray[i]);
					m_composeTenPetalArray.Add(m_composeOnePetalArray[i]);
					iTween.MoveTo(m_composeOnePetalArray[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).position.x, "y", tempIset.transform.Find((i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_composeOnePetalArray[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find((i + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_composeOnePetalArray[i], iTween.Hash("z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
			}
			yield return new WaitForSeconds(0.6f);
			m_composeOneArray.Clear();
			m_composeOnePetalArray.Clear();
			tempIset.SetActive(true);
			
			m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
			// The cascade can reach a thousand from one click. With 999 petals grouped as 9
			// hundreds, 9 tens and 9 ones, one more single petal completes a ten, then a hundred,
			// then a thousand.
			if (m_composeTenArray.Count >= 10)
			{
				tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
				m_composeHundredArray.Add(tempIset);
				tempIset.transform.SetParent(m_hundredButton.transform);
				tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
				tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
				tempIset.SetActive(false);
				
				
				for (int i = 0; i < 10; i++)
				{
					Destroy(m_composeTenArray[i]);
				}
				j = 0;
				for (int i = 0; i < 100; i++)
				{
					j = (i / 10) + 1;
					iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
					m_composeHundredPetalArray.Add(m_composeTenPetalArray[i]);
				}
				yield return new WaitForSeconds(0.6f);
				m_composeTenArray.Clear();
				m_composeTenPetalArray.Clear();
				tempIset.SetActive(true);
				
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.25f);
			if (m_composeHundredArray.Count >= 10)
			{
				tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
				m_composeThousandArray.Add(tempIset);
				tempIset.transform.SetParent(m_thousandButton.transform);
				tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
				tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
				tempIset.SetActive(false);
				
				j = 0;
				tempNum = 0;
				for (int k = 1; k <= 10; k++)
				{
					for (int a = 0; a < 100; a++)
					{
						j = (a / 10) + 1;
						tempNum = a + ((k - 1) * 100);
						m_composeThousandPetalArray.Add(m_composeHundredPetalArray[tempNum]);
						
						tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
						iTween.MoveTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
						iTween.RotateTo(m_composeHundredPetalArray[tempNum], iTween.Hash("z", tempIset.transform.Find("Branch" + k.ToString()).Find("Flower" + j.ToString()).Find((a % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
					}
					iTween.MoveTo(m_composeHundredArray[k - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).position.x, "y", tempIset.transform.Find("Branch" + k.ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_composeHundredArray[k - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + k.ToString()).lossyScale.x, "y", tempIset.transform.Find("Branch" + k.ToString()).lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_composeHundredArray[k - 1], iTween.Hash("z", tempIset.transform.Find("Branch" + k.ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				m_composeHundredPetalArray.Clear();
				tempIset.SetActive(true);
				
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
				m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
				for (int b = 1; b <= 10; b++)
				{
					Destroy(m_composeHundredArray[b - 1]);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + b.ToString()).Find("GrayBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + b.ToString()).Find("RedBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + b.ToString()).Find("GreenBranch").gameObject.SetActive(true);
				}
				m_composeHundredArray.Clear();
			}
			break;
		}
		// Every case reaches this line, including calls from OkRefresh.
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Rejects a short group. Its empty slots blink red and white four times (0.2 s each, 1.6 s in
	/// all). Then all loose petals, including those sitting in the group, are parented to it and
	/// carried down to (0, -5), put back at their saved start transforms, and the group is
	/// destroyed. One groups never record empty slots, so there is no One case.
	/// </summary>
	IEnumerator PetalFlicker(GameObject temp)
	{
		int flickerNum = 4;
		while(flickerNum > 0)
		{
			flickerNum--;
			for(int i = 0; i < m_errorPetalArray.Count; i++)
			{
				m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
			}
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_errorPetalArray.Count; i++)
			{
				m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			}
			yield return new WaitForSeconds(0.2f);
		}
		// The error list is emptied before the next group can start, so each group begins with an
		// empty list.
		m_errorPetalArray.Clear();
		switch (temp.name)
		{
		case "Thousand":
			// Parenting the petals to the group makes them ride along with its tween.
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_composeThousandArray[m_composeThousandArray.Count - 1].transform);
			}
			iTween.MoveTo(m_composeThousandArray[m_composeThousandArray.Count - 1], iTween.Hash("x", 0, "y", -5f, "easeType", "linear", "time",0.5f));
			yield return new WaitForSeconds(0.6f);
			// Restoration relies on m_petalObject and the saved-transform lists sharing indices.
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_petalParent.transform);
				m_petalObject[i].transform.position = m_petalPos[i];
				m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
				m_petalObject[i].transform.localScale = m_petalScale[i];
			}
			Destroy(m_composeThousandArray[m_composeThousandArray.Count - 1]);
			m_composeThousandArray.Remove(m_composeThousandArray[m_composeThousandArray.Count - 1]);
			break;
		case "Hundred":
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_composeHundredArray[m_composeHundredArray.Count - 1].transform);
			}
			iTween.MoveTo(m_composeHundredArray[m_composeHundredArray.Count - 1], iTween.Hash("x", 0, "y", -5f, "easeType", "linear", "time",0.5f));
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_petalParent.transform);
				m_petalObject[i].transform.position = m_petalPos[i];
				m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
				m_petalObject[i].transform.localScale = m_petalScale[i];
			}
			Destroy(m_composeHundredArray[m_composeHundredArray.Count - 1]);
			m_composeHundredArray.Remove(m_composeHundredArray[m_composeHundredArray.Count - 1]);
			break;
		case "Ten":
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_composeTenArray[m_composeTenArray.Count - 1].transform);
			}
			iTween.MoveTo(m_composeTenArray[m_composeTenArray.Count - 1], iTween.Hash("x", 0, "y", -5f, "easeType", "linear", "time",0.5f));
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_petalParent.transform);
				m_petalObject[i].transform.position = m_petalPos[i];
				m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
				m_petalObject[i].transform.localScale = m_petalScale[i];
			}
			Destroy(m_composeTenArray[m_composeTenArray.Count - 1]);
			m_composeTenArray.Remove(m_composeTenArray[m_composeTenArray.Count - 1]);
			
			break;
		}
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Rebuilds every check line from scratch. It destroys the previous lines and draws one line
	/// per group, from the group to its end marker, with width 0.05 in the tip colour.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		float X1 = 0f;
		float Y1 = 0f;
		// These offsets match the ones StartLine added to the end markers, so the lines start with
		// zero length and grow as the markers move. Only the first One group's White height is
		// used.
		if (m_status == "One" )
		{
			if (m_composeOneArray.Count > 0)
			{
				Y1 = m_composeOneArray[0].transform.Find("White").GetComponent<Renderer>().bounds.size.y;
			}
		}
		float X2 = 0f;
		float Y2 = 0f;
		if (m_status == "Thousand")
		{
			Y2 = m_composeThousandArray[0].transform.Find("Green").GetComponent<Renderer>().bounds.size.y/2;
		}
		for(int i=0; i < tempStart.Count; i++)
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + X1 + X2, tempStart[i].transform.position.y + Y1 + Y2);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y);
			
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(7, 120, 229, 255));
			line.Draw();
			
			ListLines.Add(line);
		}
		// If a canvas named VectorCanvas exists with a sorting order under 15, it is switched to
		// world space and raised to 15, above the sorting order 6 used for thousand slots.
		if (GameObject.Find("VectorCanvas"))
		{
			if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
			{
				GameObject tempCanvas = GameObject.Find("VectorCanvas");
				tempCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				tempCanvas.GetComponent<Canvas>().sortingOrder = 15;
			}
		}
	}
}
