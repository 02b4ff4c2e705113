/*
 * Runs a place-value exercise of seven tests. A pile of petals appears at the bottom: 1–9 ones, or
 * a digit times 10, 100 or 1000. A bee shows the leading digit, and the player picks a Thousand,
 * Hundred, Ten or One button. MouseDown clones that button's gray unit template once per digit,
 * and each clone registers its empty petal slots in m_whitePetal. A chain of iTween oncomplete
 * callbacks on this object then runs MoveBeeToCentre, MoveBee, StartDrawLines, RemoveLines and the
 * MovePetal coroutine, which ends in Finish directly or through ToColor or MoveParentDown. The
 * answer is judged only by comparing the petal count with the slot count, and m_duringAnimation
 * blocks input from the click until NewTest rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class PlaceValueConcepsBeePetalsManager : SectionManager {
	
	// Persistent game objects //
	
	private GameObject m_hundredButton;
	private GameObject m_thousandButton;
	private GameObject m_tenButton;
	private GameObject m_oneButton;
	private GameObject m_bee;
	private GameObject m_petalParent;
	
	/// <summary>
	/// The selected button's bee, moved out of the button so it survives the button's Destroy;
	/// m_beeText is its Text child, which MoveBee detaches in turn.
	/// </summary>
	private GameObject m_moveBee;
    private GameObject m_beeText;

    /// <summary>
    /// Tablet only: the button currently previewed by a touch-down, which a touch-up commits.
    /// </summary>
    private GameObject m_iosButton;

	/// <summary>
	/// Index into the per-test arrays below; only Finish advances it, on a correct answer, so a
	/// failed or redone test keeps its numbers.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set by ToColor and cleared on every failing path and by RedoCurrentTest; Finish reads it to
	/// pick success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Set at the click in MouseDown and cleared only at the end of NewTest; while it is true,
	/// MouseActions drops every event, redo included.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	
	/// <summary>
	/// Petal count per test, e.g. 700 on a hundreds test.
	/// </summary>
	private int[] m_randomPetal;
	/// <summary>
	/// Leading digit of m_randomPetal (700 gives 7). It is the text on the bees and the number of
	/// unit clones MouseDown makes.
	/// </summary>
	private int[] m_randomTipsNum;
	/// <summary>
	/// Colour index 0–4 per test, read only when the count is below 10.
	/// </summary>
	private int[] m_randomColor;

	/// <summary>
	/// Empty slots of the gray clones, added by SetFlowerColorToAshen in child order; the count is
	/// digit × unit size.
	/// </summary>
	private List<GameObject> m_whitePetal = new List<GameObject>();
	/// <summary>
	/// Petals made by InstantiatePetal; MovePetal pairs petal i with slot i.
	/// </summary>
	private List<GameObject> m_petalObject = new List<GameObject>();
	private List<GameObject> m_errorPetalArray = new List<GameObject>();

	private List<GameObject> m_composeThousandArray = new List<GameObject>();
	private List<GameObject> m_composeHundredArray = new List<GameObject>();
	private List<GameObject> m_composeTenArray = new List<GameObject>();
	private List<GameObject> m_composeOneArray = new List<GameObject>();

	/// <summary>
	/// Refers to whichever compose list the chosen button filled (set in MoveBeeToCentre); it is
	/// the same list, not a copy.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	
	/// <summary>
	/// Tests per round; it also sizes the per-test arrays and is the divisor of the progress
	/// fraction.
	/// </summary>
	private int m_maxTest = 7;
	private List<Vector3> m_petalPos = new List<Vector3>();
	private List<Vector3> m_petalRotation = new List<Vector3>();
	private List<Vector3> m_petalScale = new List<Vector3>();

	/// <summary>
	/// True from StartDrawLines to RemoveLines; while it is set, Update redraws the connecting
	/// lines every frame.
	/// </summary>
	private bool m_isDrawLine;

	private GameObject m_hundredButtonPrefab;
	private GameObject m_tenButtonPrefab;
	private GameObject m_oneButtonPrefab;

	private GameObject m_petalPrefab;
	private GameObject m_beePrefab;
	private GameObject m_flowerBindPrefab;
	private GameObject m_flowerPrefab;
	private GameObject m_petalLPrefab;
	private GameObject m_thousandPrefab;
	private GameObject m_flowerNurseryPrefab;

	private GameObject m_Bk;
	/// <summary>
	/// Holds the previous frame's lines, which drawBundleLines destroys and rebuilds; linePoints is
	/// a single two-point buffer reused for every line.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private VectorLine line;
	private Vector2[] linePoints = new Vector2[] {Vector2.zero, Vector2.zero};

	static private Dictionary<string, int> cnm;
	static private Dictionary<string, int> cnn; 

	/// <summary>
	/// Order matters. Prefabs and m_Bk must be loaded before InitGameVariables and BuildSectionUI
	/// use them, and m_currentTest must be 0 before BuildSectionUI indexes the per-test arrays.
	/// </summary>
	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// While the clones slide into their grid, the lines are rebuilt each frame so their ends
	/// follow the moving objects; nothing is drawn while p_blocked is set.
	/// </summary>
	void Update() {
		if (p_blocked == false && m_isDrawLine == true) {
			drawBundleLines(m_lineStartPos, m_beeText);
		}
	}
	
	/// <summary>
	/// Fetches each prefab from p_assetBundle and gives every prefab TextMesh the default font plus
	/// that font's material. A TextMesh needs the font's material on its MeshRenderer to show
	/// glyphs, and because the prefab itself is changed, every later instance inherits the setting.
	/// </summary>
	protected override void LoadAssetBundle() {
        Font f = ResourceManager.Instance.defaultChineseFont;

        m_hundredButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
        m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = f;
        m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = f.material;
        
        m_tenButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
		m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = f;
		m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = f.material;
		
        m_oneButtonPrefab = p_assetBundle.LoadAsset<GameObject>("One");
		m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = f;
		m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = f.material;

		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Bee");
		m_beePrefab.transform.Find("Text").GetComponent<TextMesh>().font = f;
		m_beePrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = f.material;

		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_petalLPrefab = p_assetBundle.LoadAsset<GameObject>("PetalL");

		m_thousandPrefab = p_assetBundle.LoadAsset<GameObject>("Thousand");
		m_thousandPrefab.transform.Find("text").GetComponent<TextMesh>().font = f;
		m_thousandPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = f.material;

		m_flowerNurseryPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerNursery");
		m_Bk = p_assetBundle.LoadAsset<GameObject>("BK");
	}
	
	/// <summary>
	/// Fills the three per-test arrays. Level 0 rolls 0–1 (ones or tens), level 1 rolls 0–2 (adding
	/// hundreds), and higher levels roll 0–5, where 3, 4 and 5 all give thousands, so thousands
	/// come up half the time. Example: a roll of 2 with digit 7 gives 700 petals and tip 7.
	/// Thousands use digits 1–4 only, because the upper bound of the int Random.Range is exclusive.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[m_maxTest];
		m_randomTipsNum = new int[m_maxTest];
		m_randomColor = new int[m_maxTest];
		int tempNum = 0;
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				tempNum = Random.Range(0, 2);
			} else if (m_currentLevel == 1) {
				tempNum = Random.Range(0, 3);
			} else {
				tempNum = Random.Range(0, 6);
			}
			if (tempNum == 0) {
				m_randomPetal[i] = Random.Range(1, 10);
				m_randomTipsNum[i] = m_randomPetal[i];
			} else if (tempNum == 1) {
				m_randomPetal[i] = Random.Range(1, 10) * 10;
				m_randomTipsNum[i] = m_randomPetal[i] / 10;
			} else if (tempNum == 2) {
				m_randomPetal[i] = Random.Range(1, 10) * 100;
				m_randomTipsNum[i] = m_randomPetal[i] / 100;
			} else {
				m_randomPetal[i] = Random.Range(1, 5) * 1000;
				m_randomTipsNum[i] = m_randomPetal[i] / 1000;
			}
			// A value equal to the previous test's is rolled again by stepping i back, so
			// neighbouring tests never repeat. The colour drawn in that pass lands on the previous
			// slot, which simply re-rolls it.
			if (i > 0 && m_randomPetal[i] == m_randomPetal[i - 1]) {
				i--;
			}
			m_randomColor[i] = Random.Range(0, 5);
		}
		// Swaps the scene's Background sprite for the one from the bundle.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_Bk.GetComponent<SpriteRenderer>().sprite;
	}
	
	/// <summary>
	/// Builds one test: a fresh Parent object that owns everything NewTest later destroys in one
	/// call, the main bee, four unit buttons in a row and the petal pile. Each button gets a hidden
	/// copy of the bee and a sample unit named flower for hover, plus a hidden template that
	/// MouseDown clones.
	/// </summary>
	protected override void BuildSectionUI() {
		m_petalParent = new GameObject("Parent");
		// Unity's overloaded == treats a destroyed or unset object as false, so the bee is built
		// once and reused across tests.
		if (m_bee == false) {
			m_bee = Instantiate(m_beePrefab);
		}
		else {
			m_bee.SetActive(true);
		}
		m_bee.transform.position = new Vector3(0.0f, 4.3f, 0.0f);
		m_bee.transform.Find("Enter").gameObject.SetActive(false);
		m_bee.transform.Find("Exit").gameObject.SetActive(false);
		m_bee.transform.Find("Up").gameObject.SetActive(true);
		m_bee.transform.Find("Text").gameObject.SetActive(true);
		m_bee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();

		m_hundredButton = Instantiate(m_hundredButtonPrefab);
        m_hundredButton.name = m_hundredButtonPrefab.name;
        m_hundredButton.transform.position = new Vector3(-1.5f, 0.5f, 0.0f);

        // The button's Line child is placed 0.15 left of the button's left edge; all four buttons
        // do the same.
        m_hundredButton.transform.Find("Line").transform.localScale = new Vector3(1.0f, 0.65f, 0.0f);
        m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.15f, 0.0f, 0.0f);
		m_hundredButton.transform.Find("Indicate").gameObject.SetActive(false);

		m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_hundredButton.transform.Find("text").localPosition = new Vector3(0.0f, -3.0f, 0.0f);

		// Hover copy of the bee with all of its children hidden. MouseEnter shows its Text and
		// Enter, and MouseDown takes it as the bee that flies.
		GameObject tempBee = Instantiate(m_beePrefab);
		tempBee.transform.Find("Enter").gameObject.SetActive(false);
		tempBee.transform.Find("Exit").gameObject.SetActive(false);
		tempBee.transform.Find("Up").gameObject.SetActive(false);
		tempBee.transform.Find("Text").gameObject.SetActive(false);
		tempBee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		tempBee.name = "Bee";
        tempBee.transform.position = new Vector3(m_hundredButton.transform.position.x, 2.5f, 0.0f);
        tempBee.transform.SetParent(m_hundredButton.transform);

		GameObject tempFlower = Instantiate(m_flowerBindPrefab);
		tempFlower.name = "flower";
		tempFlower.transform.SetParent(m_hundredButton.transform);
		tempFlower.transform.localPosition = new Vector3(0.0f, -1.5f, 0.0f);
		tempFlower.transform.localScale = new Vector3(0.7f, 0.7f, 0.0f);
		// The sample loses its collider and OnMouseAction so that clicks land on the button
		// itself.
		Destroy(tempFlower.GetComponent<BoxCollider2D>());
		Destroy(tempFlower.GetComponent<OnMouseAction>());
		// The template is aligned with the sample and then hidden; MouseDown clones it from here.
		m_hundredButton.transform.Find("Branch").transform.position = tempFlower.transform.position;
		m_hundredButton.transform.Find("Branch").transform.localScale = tempFlower.transform.localScale;
		m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);

		// Hundreds are offered from level 1 and thousands from level 2, matching the units
		// InitGameVariables can roll.
		if (m_currentLevel < 1) {
			m_hundredButton.SetActive(false);
		}

		m_thousandButton = Instantiate(m_thousandPrefab);
        m_thousandButton.name = m_thousandPrefab.name;

        // Buttons sit edge to edge with a 0.3 gap, so the distance between centres is half of both
        // widths plus 0.3. Example: widths of 2 and 2 put Thousand at -1.5 - 2 - 0.3 = -3.8.
        float thousandPos = m_hundredButton.transform.position.x - (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_thousandButton.GetComponent<Renderer>().bounds.size.x) / 2.0f - 0.3f;
        m_thousandButton.transform.position = new Vector3(thousandPos, 0.5f, 0.0f);

        m_thousandButton.transform.Find("Line").transform.localScale = new Vector3(1.0f, 0.65f, 0.0f);
        m_thousandButton.transform.Find("Line").transform.position = new Vector3(m_thousandButton.transform.position.x - m_thousandButton.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.15f, 0.0f, 0.0f);
        m_thousandButton.transform.Find("Indicate").gameObject.SetActive(false);

		m_thousandButton.transform.Find("text").GetComponent<TextMesh>().text = "1000";
		m_thousandButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_thousandButton.transform.Find("text").localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		
		m_thousandButton.GetComponent<SpriteRenderer>().enabled = false;

		tempBee = Instantiate(m_beePrefab);
		tempBee.transform.Find("Enter").gameObject.SetActive(false);
		tempBee.transform.Find("Exit").gameObject.SetActive(false);
		tempBee.transform.Find("Up").gameObject.SetActive(false);
		tempBee.transform.Find("Text").gameObject.SetActive(false);
		tempBee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		tempBee.name = "Bee";
        tempBee.transform.position = new Vector3(m_thousandButton.transform.position.x, 2.5f, 0.0f);
        tempBee.transform.SetParent(m_thousandButton.transform);

		tempFlower = Instantiate(m_flowerNurseryPrefab);
		tempFlower.name = "flower";
		Destroy(tempFlower.GetComponent<BoxCollider2D>());
		tempFlower.transform.SetParent(m_thousandButton.transform);
		tempFlower.transform.localScale = new Vector3(0.8f, 0.8f, 0.0f);
		tempFlower.transform.localPosition = new Vector3(0.0f, -1.5f, 0.0f);
		m_thousandButton.transform.Find("FlowerNursery").transform.position = tempFlower.transform.position;
		m_thousandButton.transform.Find("FlowerNursery").transform.localScale = new Vector3(0.4f, 0.5f, 0.0f);
		// Grays the template up front so its clones start gray. This also adds 1000 entries to
		// m_whitePetal, which MouseDown clears before counting.
		SetFlowerColorToAshen(m_thousandButton.transform.Find("FlowerNursery").gameObject);
		m_thousandButton.transform.Find("FlowerNursery").gameObject.SetActive(false);

		if (m_currentLevel < 2) {
			m_thousandButton.SetActive(false);
		}

		m_tenButton = Instantiate(m_tenButtonPrefab);
        m_tenButton.name = m_tenButtonPrefab.name;

        float tenPos = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2.0f + 0.3f;
        // The sprite is hidden only after its bounds were read for the Ten position; Ten is
        // handled the same way before One is placed.
        m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
        m_tenButton.transform.position = new Vector3(tenPos, 0.5f, 0.0f);

        m_tenButton.transform.Find("Line").transform.localScale = new Vector3(1.0f, 0.65f, 0.0f);
        m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.15f, 0.0f, 0.0f);
        m_tenButton.transform.Find("Indicate").gameObject.SetActive(false);

		m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_tenButton.transform.Find("text").localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		
		tempBee = Instantiate(m_beePrefab);
		tempBee.transform.Find("Enter").gameObject.SetActive(false);
		tempBee.transform.Find("Exit").gameObject.SetActive(false);
		tempBee.transform.Find("Up").gameObject.SetActive(false);
		tempBee.transform.Find("Text").gameObject.SetActive(false);
		tempBee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		tempBee.name = "Bee";
        tempBee.transform.position = new Vector3(m_tenButton.transform.position.x, 2.5f, 0.0f);
        tempBee.transform.SetParent(m_tenButton.transform);
		
		tempFlower = Instantiate(m_flowerPrefab);
		tempFlower.name = "flower";
        tempFlower.transform.SetParent(m_tenButton.transform);
		tempFlower.transform.localPosition = new Vector3(0.0f, -1.5f, 0.0f);
		tempFlower.transform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
		Destroy(tempFlower.GetComponent<BoxCollider2D>());
		Destroy(tempFlower.GetComponent<OnMouseAction>());
		m_tenButton.transform.Find("Flower").transform.position = tempFlower.transform.position;
		m_tenButton.transform.Find("Flower").transform.localScale = tempFlower.transform.localScale;
		m_tenButton.transform.Find("Flower").gameObject.SetActive(false);
		
		m_oneButton = Instantiate(m_oneButtonPrefab);
        m_oneButton.name = m_oneButtonPrefab.name;

        float onePos = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2.0f + 0.3f;
        m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
        m_oneButton.transform.position = new Vector3(onePos, 0.5f, 0.0f);

        m_oneButton.transform.Find("Line").transform.localScale = new Vector3(1.0f, 0.65f, 0.0f);
        m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.15f, 0.0f, 0.0f);
        m_oneButton.transform.Find("Indicate").gameObject.SetActive(false);

		m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_oneButton.transform.Find("text").localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		
		m_oneButton.GetComponent<SpriteRenderer>().enabled = false;

		tempBee = Instantiate(m_beePrefab);
		tempBee.transform.Find("Enter").gameObject.SetActive(false);
		tempBee.transform.Find("Exit").gameObject.SetActive(false);
		tempBee.transform.Find("Up").gameObject.SetActive(false);
		tempBee.transform.Find("Text").gameObject.SetActive(false);
		tempBee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		tempBee.name = "Bee";
        tempBee.transform.position = new Vector3(m_oneButton.transform.position.x, 2.5f, 0.0f);
        tempBee.transform.SetParent(m_oneButton.transform);
		
		tempFlower = Instantiate(m_petalLPrefab);
		tempFlower.name = "flower";
        tempFlower.transform.SetParent(m_oneButton.transform);
		// The single petal sits lower than the other samples by its own height.
		tempFlower.transform.localPosition = new Vector3(0.0f, -1.5f - tempFlower.GetComponent<Renderer>().bounds.size.y, 0.0f);
		tempFlower.transform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
		Destroy(tempFlower.GetComponent<BoxCollider2D>());
		Destroy(tempFlower.GetComponent<OnMouseAction>());
		m_oneButton.transform.Find("Petal").transform.position = tempFlower.transform.position;
		m_oneButton.transform.Find("Petal").transform.localScale = tempFlower.transform.localScale;
		m_oneButton.transform.Find("Petal").gameObject.SetActive(false);

		// Shrinks the player and parks it at the bottom left.
		p_player.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		p_player.transform.position = new Vector3(-6.5f, -4.5f, 0.0f);
		// Created last, once m_petalParent exists to hold the petals.
		InstantiatePetal(m_randomPetal[m_currentTest]);
	}
	
	/// <summary>
	/// Routes input. Nothing happens while animating; otherwise the base handler runs first, and
	/// the method stops if p_blocked is set. Status bar items stop here, after a possible redo. On
	/// tablets a touch-down only previews a button, a touch-up commits the previewed one, and
	/// sliding off cancels it; the confirm button is left to the base. Elsewhere, enter, exit and
	/// down map straight to hover, unhover and choose.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation == true)
			return;
		base.MouseActions(sender, eventString);
		if (p_blocked == true)
			return;
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					// A new touch moves the preview, so the old button is unhovered first and only
					// one button shows its bee.
					if (m_iosButton) {
						MouseExit(m_iosButton);
					}
					MouseEnter(sender);
					m_iosButton = sender;
				}
				else if (eventString == "exit") {
					if (m_iosButton && sender == m_iosButton) {
						MouseExit(m_iosButton);
						m_iosButton = null;
					}
				}
                else if(eventString == "up")
                {
					if (m_iosButton) {
						MouseDown(m_iosButton);
						m_iosButton = null;
					}
				}
			}
		}
		else {
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			
			if (eventString == "exit") {
				MouseExit(sender);
			}
			
			if (eventString == "down") {
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Hover preview: hides the main bee and shows the button's sprite, the sample's Colour child
	/// and the button's own bee with its digit. It relies on the children named flower and Bee that
	/// BuildSectionUI adds.
	/// </summary>
	private void MouseEnter(GameObject sender) {
		m_bee.SetActive(false);
		sender.GetComponent<SpriteRenderer>().enabled = true;
		sender.transform.Find("flower").Find("Colour").gameObject.SetActive(true);
        Transform temp = sender.transform.Find("Bee");
        temp.Find("Text").gameObject.SetActive(true);
        temp.Find("Enter").gameObject.SetActive(true);
        temp.Find("Exit").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Undoes MouseEnter, including hiding both Enter and Exit on the button's bee.
	/// </summary>
	private void MouseExit(GameObject sender) {
		m_bee.SetActive(true);
		sender.GetComponent<SpriteRenderer>().enabled = false;
		sender.transform.Find("flower").Find("Colour").gameObject.SetActive(false);
        Transform temp = sender.transform.Find("Bee");
        temp.Find("Text").gameObject.SetActive(false);
        temp.Find("Enter").gameObject.SetActive(false);
        temp.Find("Exit").gameObject.SetActive(false);
	}

	/// <summary>
	/// Commits the choice: locks input, keeps the button's bee, and makes one gray clone of the
	/// chosen unit per leading digit, all under m_petalParent. Each clone is renamed because
	/// Instantiate appends (Clone) and SetFlowerColorToAshen switches on the name. Example: 300
	/// petals with Ten pressed gives 3 Flower clones, which means 30 slots against 300 petals.
	/// </summary>
	private void MouseDown(GameObject sender) {
		m_duringAnimation = true;
		// Saved now, because the button is destroyed before MoveBeeToCentre reads the name.
		string temp = sender.name;
		m_moveBee = sender.transform.Find("Bee").gameObject;
		m_moveBee.transform.SetParent(m_petalParent.transform);

		// Drops the entries left by graying the thousand template in BuildSectionUI, so the slot
		// count reflects only this choice.
		m_whitePetal.Clear();
		for (int i = 0; i < m_randomTipsNum[m_currentTest]; i++) {
			// 生成1000-0 0-100组合体
			if (sender.name == "Thousand") {
				// The list is indexed with i, so it must be empty when the loop starts.
				m_composeThousandArray.Add(Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject));
				m_composeThousandArray[i].transform.SetParent(m_petalParent.transform);
				m_composeThousandArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeThousandArray[i].SetActive(true);
				m_composeThousandArray[i].name = "FlowerNursery";
				SetFlowerColorToAshen(m_composeThousandArray[i]);
			}
			else if (sender.name == "Hundred") {
				m_composeHundredArray.Add(Instantiate(m_hundredButton.transform.Find("Branch").gameObject));
				m_composeHundredArray[i].transform.SetParent(m_petalParent.transform);
				m_composeHundredArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeHundredArray[i].SetActive(true);
				m_composeHundredArray[i].name = "Branch";
				SetFlowerColorToAshen(m_composeHundredArray[i]);
			}
			// 生成 1 - 10 的组合体
			else if (sender.name == "Ten") {
				m_composeTenArray.Add(Instantiate(m_tenButton.transform.Find("Flower").gameObject));
				m_composeTenArray[i].transform.SetParent(m_petalParent.transform);
				m_composeTenArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeTenArray[i].transform.localScale = new Vector3(0.6f, 0.6f, 0.0f);
				m_composeTenArray[i].SetActive(true);
				m_composeTenArray[i].name = "Flower";
				SetFlowerColorToAshen(m_composeTenArray[i]);
			}
			else {
				m_composeOneArray.Add(Instantiate(m_oneButton.transform.Find("Petal").gameObject));
				m_composeOneArray[i].transform.SetParent(m_petalParent.transform);
				m_composeOneArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeOneArray[i].SetActive(true);
				m_composeOneArray[i].name = "Petal";
				SetFlowerColorToAshen(m_composeOneArray[i]);
			}
		}
        // All four buttons are removed; the clones and the bee were reparented out of them first,
        // so they survive.
        Destroy(m_thousandButton);
        Destroy(m_hundredButton);
        Destroy(m_tenButton);
        Destroy(m_oneButton);
		MoveBeeToCentre(temp);
	}

	/// <summary>
	/// Clears one test. Destroying m_petalParent takes the petals, clones, templates and leftover
	/// bee parts with it, surviving buttons are destroyed, the lists named here are emptied, and
	/// BuildSectionUI builds the test at m_currentTest. Input is unlocked only at the very end.
	/// </summary>
	protected override void NewTest() {
		Destroy(m_petalParent);
        if (m_hundredButton) {
		    Destroy(m_hundredButton);
        }
        if (m_thousandButton) {
		    Destroy(m_thousandButton);
        }
        if (m_tenButton) {
		    Destroy(m_tenButton);
        }
        if (m_oneButton) {
            Destroy(m_oneButton);
        }
		m_whitePetal.Clear();
		m_petalObject.Clear();
		m_errorPetalArray.Clear();
		
		m_composeHundredArray.Clear();
		m_composeTenArray.Clear();
		m_composeOneArray.Clear();
		
		m_lineStartPos.Clear();
		m_petalPos.Clear();
		m_petalRotation.Clear();
		m_petalScale.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}

	/// <summary>
	/// Rebuilds the same test, since m_currentTest is unchanged, so the count and digit stay the
	/// same.
	/// </summary>
	private void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Points p_beaconMiddle at the leftmost petal still in m_petalObject. After MovePetal that
	/// list holds only petals that got no slot; when none are left, the beacon goes 0.5 left of the
	/// first clone. Example: leftovers at x -2.1 and -3.4 put the beacon at -3.4.
	/// </summary>
	private void UpdatePlayerOnFailure() {
		if (m_petalObject.Count > 0) {
			Vector3 minPos = m_petalObject[0].transform.position;
			for(int i = 1; i < m_petalObject.Count; i++) {
				if (m_petalObject[i].transform.position.x < minPos.x) {
					minPos = m_petalObject[i].transform.position;
				}
			}
			p_beaconMiddle.transform.position = minPos;
		}
		else {
			p_beaconMiddle.transform.position = new Vector3(m_lineStartPos[0].transform.position.x - 0.5f, 0.0f, 0.0f);
		}
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Runs after each judged test. On success the test counter advances and the status bar
	/// receives the share done, e.g. 3 / 7 ≈ 0.43 after the third correct test; on failure the
	/// counter stays.
	/// </summary>
	private void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float t = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(t);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	#region GameProgram
	//专门生成花瓣，第0个花瓣、数字个花瓣以及其位于中间美观位置
	// Instantiate Petal
	private void InstantiatePetal(int petalNum) {
		// Makes petalNum petals under m_petalParent. Each petal has eight coloured children, all
		// set to sortingOrder 8 and hidden, and then exactly one is shown. Petal 0 sits at (0,
		// -5); the rest spread in a mound whose rows get narrower and higher, twice as wide for
		// counts of 100 and up. Each petal's position, rotation and scale are recorded in the
		// three lists.
		GameObject petalObject;
		int i1 = 0;
		for (int i = 0; i < petalNum; i++) {
			petalObject = Instantiate(m_petalPrefab);
			// 定义花瓣颜色
			petalObject.transform.Find("Yellow").GetComponent<SpriteRenderer>().sortingOrder = 8;
			petalObject.transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder = 8;
			petalObject.transform.Find("Orange").GetComponent<SpriteRenderer>().sortingOrder = 8;
			petalObject.transform.Find("Pink").GetComponent<SpriteRenderer>().sortingOrder = 8;
			petalObject.transform.Find("Red").GetComponent<SpriteRenderer>().sortingOrder = 8;
			petalObject.transform.Find("Purple").GetComponent<SpriteRenderer>().sortingOrder = 8;
			petalObject.transform.Find("Gray").GetComponent<SpriteRenderer>().sortingOrder = 8;
			petalObject.transform.Find("White").GetComponent<SpriteRenderer>().sortingOrder = 8;
			
			petalObject.transform.Find("Yellow").gameObject.SetActive(false);
			petalObject.transform.Find("Blue").gameObject.SetActive(false);
			petalObject.transform.Find("Orange").gameObject.SetActive(false);
			petalObject.transform.Find("Pink").gameObject.SetActive(false);
			petalObject.transform.Find("Red").gameObject.SetActive(false);
			petalObject.transform.Find("Purple").gameObject.SetActive(false);
			petalObject.transform.Find("Gray").gameObject.SetActive(false);
			petalObject.transform.Find("White").gameObject.SetActive(false);
			
			// i1 counts 0–99 and then wraps, so the colour bands and mound rows repeat for every
			// hundred petals.
			if (i1 == 100) {
				i1 = 0;
			}

			// Below 10, every petal shares the test's colour. From 10 up, the colour changes every
			// ten petals: 0–9 pink, 10–19 orange, 20–29 yellow, 30–39 blue, 40–49 purple, and the
			// cycle restarts at 50. Example: petal 57 has i1 = 57 and is pink.
			if (petalNum < 10) {
				int tempNum = m_randomColor[m_currentTest];
				switch (tempNum) {
				case 0:
					petalObject.transform.Find("Yellow").gameObject.SetActive(true);
					break;
				case 1:
					petalObject.transform.Find("Blue").gameObject.SetActive(true);
					break;
				case 2:
					petalObject.transform.Find("Orange").gameObject.SetActive(true);
					break;
				case 3:
					petalObject.transform.Find("Pink").gameObject.SetActive(true);
					break;
				case 4:
					petalObject.transform.Find("Purple").gameObject.SetActive(true);
					break;
				}
			}
			else {
				if (i1 < 10 || (i1 >= 50 && i1 < 60)) {
					petalObject.transform.Find("Pink").gameObject.SetActive(true);
				}
				else if (i1 < 20 || (i1 >= 60 && i1 < 70)) {
					petalObject.transform.Find("Orange").gameObject.SetActive(true);
				}
				else if (i1 < 30 || (i1 >= 70 && i1 < 80)) {
					petalObject.transform.Find("Yellow").gameObject.SetActive(true);
				}
				else if (i1 < 40 || (i1 >= 80 && i1 < 90)) {
					petalObject.transform.Find("Blue").gameObject.SetActive(true);
				}
				else {
					petalObject.transform.Find("Purple").gameObject.SetActive(true);
				}
			}
		
			
			
			// i1 is raised before the position bands, so those bands compare against 1–100 rather
			// than 0–99.
			i1++;
			petalObject.name = i.ToString();
			// Replaces the index name with (i+1)/10 + (i+1)%10; e.g. i = 24 gives 2 + 5 = 7, and i
			// = 124 gives 12 + 5 = 17.
			petalObject.name = ((i + 1) / 10 + (i + 1) % 10).ToString();
			petalObject.transform.eulerAngles = new Vector3(0.0f, 0.0f, Random.Range(-90.0f, 90.0f));
			petalObject.transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);

			// Thousand-sized piles use smaller petals.
			if (petalNum > 999) {
				petalObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.0f);
			}

			if (i == 0) {
				petalObject.transform.position = new Vector3(0.0f, -5.0f, 0.0f);
			}
			else if (petalNum < 10) {
				if (i < 5) {
					petalObject.transform.position = new Vector3(Random.Range(-0.9f, 0.9f), -5.5f + Random.Range(0.0f, 0.0f), 0.0f);
				}
				else if (i < 8) {
					petalObject.transform.position = new Vector3(Random.Range(-0.6f, 0.6f), -5.3f + Random.Range(0.0f, 0.0f), 0.0f);
				}
				else {
					petalObject.transform.position = new Vector3(Random.Range(-0.3f, 0.3f), -5.1f + Random.Range(0.0f, 0.0f), 0.0f);
				}
			}
			else if (petalNum < 100) {
				if (i1 < 30) {
					petalObject.transform.position = new Vector3(Random.Range(-2.0f, 2.0f), -5.5f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else if (i1 < 55) {
					petalObject.transform.position = new Vector3(Random.Range(-1.75f, 1.75f), -5.3f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else if (i1 < 75) {
					petalObject.transform.position = new Vector3(Random.Range(-1.5f, 1.5f), -5.1f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else if (i1 < 90) {
					petalObject.transform.position = new Vector3(Random.Range(-1.25f, 1.25f), -4.8f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else if (i1 < 95) {
					petalObject.transform.position = new Vector3(Random.Range(-1.0f, 1.0f), -4.5f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else {
					petalObject.transform.position = new Vector3(Random.Range(-0.75f, 0.75f), -4.2f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
			}
			else {
				if (i1 < 30) {
					petalObject.transform.position = new Vector3(Random.Range(-4.0f, 4.0f), -5.5f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else if (i1 < 55) {
					petalObject.transform.position = new Vector3(Random.Range(-3.5f, 3.5f), -5.3f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else if (i1 < 75) {
					petalObject.transform.position = new Vector3(Random.Range(-3.0f, 3.0f), -5.1f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else if (i1 < 90) {
					petalObject.transform.position = new Vector3(Random.Range(-2.5f, 2.5f), -4.8f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else if (i1 < 95) {
					petalObject.transform.position = new Vector3(Random.Range(-2.0f, 2.0f), -4.5f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
				else {
					petalObject.transform.position = new Vector3(Random.Range(-1.7f, 1.7f), -4.2f + Random.Range(-0.2f, 0.2f), 0.0f);
				}
			}
			m_petalObject.Add(petalObject);
			m_petalPos.Add(petalObject.transform.position);
			m_petalRotation.Add(petalObject.transform.eulerAngles);
			m_petalScale.Add(petalObject.transform.localScale);
			// Parented last, after the world position is set; destroying the parent in NewTest
			// removes every petal.
			petalObject.transform.SetParent(m_petalParent.transform);
		}
	}

	/// <summary>
	/// Grays a unit and lists its empty petal slots in m_whitePetal in child order. Petal adds 1,
	/// Flower adds 10 (children 1–10), Branch adds 100 (Flower1–10 × 10) and FlowerNursery adds
	/// 1000 (Branch1–10 × Flower1–10 × 10). Slot petals take the White sprite from m_petalPrefab,
	/// while Yellow children and green parts are hidden. Any other name only gets the white sprite
	/// and adds no slot. The switch matches the exact name, so callers must set the name first.
	/// </summary>
	private void SetFlowerColorToAshen(GameObject temp) {
		switch (temp.name) {
		case "Petal":
			temp.transform.Find("White").gameObject.SetActive(true);
			m_whitePetal.Add(temp.transform.Find("White").gameObject);
			break;
		case "Flower":
			temp.transform.Find("Yellow").gameObject.SetActive(false);
			for (int i = 0; i < 10; i++) {
				temp.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				m_whitePetal.Add(temp.transform.Find((i + 1).ToString()).gameObject);
			}
			break;
		case "Branch":
			temp.transform.Find("GrayBranch").gameObject.SetActive(true);
			temp.transform.Find("GreenBranch").gameObject.SetActive(false);
			for (int i = 0; i < 10; i++) {
				temp.transform.Find("Flower" + (i + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
				for (int j = 0; j < 10; j++) {
					temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
					m_whitePetal.Add(temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).gameObject);
				}
			}
			break;
		case "FlowerNursery":
			temp.transform.Find("White").gameObject.SetActive(true);
			temp.transform.Find("Green").gameObject.SetActive(false);
			for (int i = 0; i < 10; i++) {
				temp.transform.Find("Branch" + (i + 1).ToString()).transform.Find("GrayBranch").gameObject.SetActive(true);
				temp.transform.Find("Branch" + (i + 1).ToString()).transform.Find("GreenBranch").gameObject.SetActive(false);
				for (int j = 0; j < 10; j++) {
					temp.transform.Find("Branch" + (i + 1).ToString()).transform.Find("Flower" + (j + 1).ToString()).transform.Find("Yellow").gameObject.SetActive(false);
					for (int k = 0; k < 10; k++) {
						temp.transform.Find("Branch" + (i + 1).ToString()).transform.Find("Flower" + (j + 1).ToString()).transform.Find((k + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
						m_whitePetal.Add(temp.transform.Find("Branch" + (i + 1).ToString()).transform.Find("Flower" + (j + 1).ToString()).transform.Find((k + 1).ToString()).gameObject);
					}
				}
			}
			break;
		default:
			temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}
	}

	// 移动小蜜蜂到中间，对应生成用于组合的花瓣到中心位置
	private void MoveBeeToCentre(string str) {
		// Points m_lineStartPos at the chosen clone list and, for every unit except Hundred,
		// slides the bee and the clones to x = 0. The last tween on this object has no target
		// position and only serves as a timer whose oncomplete calls MoveBee: 0.5 s after a 0.3 s
		// slide, 0.8 s after a 0.6 s slide, and 0.2 s for Hundred.
		if (str == "Thousand") {
			m_lineStartPos = m_composeThousandArray;
			iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			for (int i = 0; i < m_composeThousandArray.Count; i++) {
				iTween.MoveTo(m_composeThousandArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
		}
		else if (str == "Hundred") {
			m_lineStartPos = m_composeHundredArray;
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.2f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
		}
		else if (str == "Ten") {
			m_lineStartPos = m_composeTenArray;
			iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				iTween.MoveTo(m_composeTenArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
		}
		else {
			m_lineStartPos = m_composeOneArray;
			iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.6f));
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				iTween.MoveTo(m_composeOneArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.6f));
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
		}
	}
	// 移动小蜜蜂
	private void MoveBee() {
        // The bee's Text is detached where it stands and the bee drops to the text's height;
        // StartDrawLines runs when the move ends.
        m_beeText = m_moveBee.transform.Find("Text").gameObject;
		m_beeText.transform.SetParent(m_petalParent.transform);
		iTween.MoveTo(m_moveBee, iTween.Hash("y", m_beeText.transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "StartDrawLines", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Colours the text to match the lines, sends the bee up and away, and turns on per-frame line
	/// drawing. Meanwhile the clones shrink (Branch to 0.5, FlowerNursery to 0.3) and move into a
	/// grid for their count of 1 to 9, with columns 3.5 apart and rows 2 apart; i / 3 is integer
	/// division. Example for 5: i = 3 goes to x -1.75 + 0 × 3.5 = -1.75 and y 1 - 1 × 2 = -1, so
	/// the lower row of two sits between the three above. Counts outside 1–9 only log an error, and
	/// RemoveLines runs 0.8 s later.
	/// </summary>
	private void StartDrawLines() {
		m_beeText.GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
		BeeMoveUp();
		m_isDrawLine = true;
        if (m_lineStartPos[0].name == "Branch") {
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				iTween.ScaleTo(m_lineStartPos[i], iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "linear", "time", 0.8f));
			}
		}
		if (m_lineStartPos[0].name == "FlowerNursery") {
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				iTween.ScaleTo(m_lineStartPos[i], iTween.Hash("x", 0.3f, "y", 0.3f, "easeType", "linear", "time", 0.8f));
			}
		}
		switch (m_lineStartPos.Count) {
		case 1:
			iTween.MoveTo(m_lineStartPos[0], iTween.Hash("x", 0, "y", -1, "easeType", "linear", "time", 0.8f));
			break;
		case 2:
			iTween.MoveTo(m_lineStartPos[0], iTween.Hash("x", -1.75f, "y", -0.5f, "easeType", "linear", "time", 0.8f));
			iTween.MoveTo(m_lineStartPos[1], iTween.Hash("x", 1.75f, "y", -0.5f, "easeType", "linear", "time", 0.8f));
			break;
		case 3:
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + i % 3 * 3.5f, "y", -0.5f, "easeType", "linear", "time", 0.8f));
			}
			break;
		case 4:
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -1.75f + i % 2 * 3.5f, "y", 1.0f - i / 2 * 2, "easeType", "linear", "time", 0.8f));
			}
			break;
		case 5:
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				if (i < 3) {
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + i % 3 * 3.5f, "y", 1.0f - i / 3 * 2, "easeType", "linear", "time", 0.8f));
				}
				else {
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -1.75f + i % 3 * 3.5f, "y", 1.0f - i / 3 * 2, "easeType", "linear", "time", 0.8f));
				}
			}
			break;
		case 6:
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + i % 3 * 3.5f, "y", 1.0f - i / 3 * 2, "easeType", "linear", "time", 0.8f));
			}
			break;
		case 7:
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				if (i < 6) {
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + i % 3 * 3.5f, "y", 1.5f - i / 3 * 2, "easeType", "linear", "time", 0.8f));
				}
				else {
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", 0, "y", 1.5f - i / 3 * 2, "easeType", "linear", "time", 0.8f));
				}
			}
			break;
		case 8:
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				if (i < 6) {
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + i % 3 * 3.5f, "y", 1.0f - i / 3 * 2, "easeType", "linear", "time", 0.8f));
				}
				else {
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -1.75f + i % 3 * 3.5f, "y", 1.0f - i / 3 * 2, "easeType", "linear", "time", 0.8f));
				}
			}
			break;
		case 9:
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + i % 3 * 3.5f, "y", 1.5f - i / 3 * 2, "easeType", "linear", "time", 0.8f));
			}
			break;
		default:
			Debug.LogError("m_lineStartPos长度错误");
			break;
		}
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "oncomplete", "RemoveLines", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Stops Update from redrawing before the lines and the detached text are destroyed, so that
	/// Update no longer reads m_beeText.
	/// </summary>
	private void RemoveLines() {
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		Destroy(m_beeText);
		ListLines.Clear ();
        StartCoroutine(MovePetal());
	}

	/// <summary>
	/// Lifts the bee to 2 above the detached text; RemoveBee destroys it on arrival.
	/// </summary>
	private void BeeMoveUp() {
		iTween.MoveTo(m_moveBee, iTween.Hash("y", m_beeText.transform.position.y + 2.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveBee", "onCompleteTarget", gameObject));
	}

	private void RemoveBee() {
		Destroy(m_moveBee);
	}
    //移动所有花瓣到指定的位置，显示红色闪烁四次
	private IEnumerator MovePetal() {
		// Judges the choice by counts alone. Each petal i tweens to slot i's world scale, z
		// rotation and position over 0.5 s, yielding 0.01 s after every tenth petal so large piles
		// start in waves. With equal counts, ToColor runs 0.5 s later. With more petals, the
		// matched petals move and are dropped from m_petalObject, and Finish runs as a failure.
		// With fewer petals, the empty slots flash red before MoveParentDown runs.
		if (m_petalObject.Count == m_whitePetal.Count) {
			for (int i = 0; i < m_whitePetal.Count; i++) {
				iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
				if (i % 10 == 0) {
					yield return new WaitForSeconds(0.01f);
				}
				if (i + 1 == m_whitePetal.Count) {
					iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ToColor", "onCompleteTarget", gameObject));
				}
			}
		}
		else if(m_petalObject.Count > m_whitePetal.Count) {
			// Example: 300 petals against 30 slots moves petals 0–29, then removes 30 from the
			// front of the list, leaving the 270 unmatched petals for the failure beacon.
			int temp = m_petalObject.Count;
			for (int i = 0; i < temp; i++) {
				if (i < m_whitePetal.Count) {
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					if (i % 10 == 0) {
						yield return new WaitForSeconds(0.01f);
					}
				}
			}
			
			for (int i = 0; i < temp; i++) {
				if (i < m_whitePetal.Count) {
					m_petalObject.Remove(m_petalObject[0]);
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect = false;
			Finish();
		}
		else {
			List<GameObject> flickerObject = new List<GameObject>();
			for (int i = 0; i < m_whitePetal.Count; i++) {
				if (i < m_petalObject.Count) {
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					if (i % 10 == 0) {
						yield return new WaitForSeconds(0.01f);
					}
				}
				else {
					flickerObject.Add(m_whitePetal[i]);
				}
			}

			yield return new WaitForSeconds(0.6f);
			// The moved petals become children of their slots with unit local scale, so they ride
			// along when MoveParentDown shifts the clones.
			for (int i = 0; i < m_petalObject.Count; i++) {
				m_petalObject[i].transform.SetParent(m_whitePetal[i].transform);
				m_petalObject[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}

			// Four red-white cycles of 0.2 s per phase, 1.6 s in total, on the unfilled slots
			// only.
			int flickerNum = 4;
			while (flickerNum > 0) {
				flickerNum--;
				for (int i = 0; i < flickerObject.Count; i++) {
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds(0.2f);
				for (int i = 0; i < flickerObject.Count; i++) {
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds(0.2f);
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveParentDown", "onCompleteTarget", gameObject));
		}
	}
	// 移动整个组合体到底部
	private void MoveParentDown() {
		// Both branches send every clone to y -4.75. m_petalObject is cleared so that
		// UpdatePlayerOnFailure falls back to the first clone's position, and Finish runs 0.8 s
		// later as a failure.
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			if (m_lineStartPos[0].name == "FlowerNursery") {
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("y", -4.75f, "easeType", "linear", "time", 0.5f));
			}
			else {
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("y", -4.75f, "easeType", "linear", "time", 0.5f));
			}
		}
		m_currentTestIsCorrect = false;
		m_petalObject.Clear();

		iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Correct answer: turns the clones from gray to colour by switching Yellow children back on
	/// and swapping gray parts for green ones. Petal clones need no change, and names not listed
	/// only get the white sprite. The test is then marked correct, and Finish runs 0.5 s later.
	/// </summary>
	private void ToColor() {
		switch (m_lineStartPos[0].name) {
		case "Petal":
			break;
		case "Flower":
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				m_lineStartPos[i].transform.Find("Yellow").gameObject.SetActive(true);
			}
			break;
		case "Branch":
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				m_lineStartPos[i].transform.Find("GrayBranch").gameObject.SetActive(false);
				m_lineStartPos[i].transform.Find("GreenBranch").gameObject.SetActive(true);
				for (int j = 0; j < 10; j++) {
					m_lineStartPos[i].transform.Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(true);
				}
			}
			break;
		case "FlowerNursery":
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				m_lineStartPos[i].transform.Find("White").gameObject.SetActive(false);
				m_lineStartPos[i].transform.Find("Green").gameObject.SetActive(true);
				for (int j = 1; j <= 10; j++) {
					for (int k = 1; k <= 10; k++) {
						m_lineStartPos[i].transform.Find("Branch" + j.ToString()).Find("Flower" + k.ToString()).Find("Yellow").gameObject.SetActive(true);
					}
				}
			}
			break;
		default:
			m_lineStartPos[0].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}
		m_currentTestIsCorrect = true;
		m_petalObject.Clear();

		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Replaces the previous frame's lines with one line per clone, drawn in the same blue as the
	/// text. Each line runs from the clone to 0.4 below the text; Petal clones start the line
	/// higher by the height of their White child. Whenever the Vectrosity canvas is found below
	/// sortingOrder 7, it is switched to world space with order 8, the order the petals use.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd) {
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		float tempDistanceX = 0.0f;
		float tempDistanceY = 0.0f;
		if (tempStart[0].name == "Petal") {
			tempDistanceY = tempStart[0].transform.Find("White").GetComponent<Renderer>().bounds.size.y;
		}
		for (int i = 0; i < tempStart.Count; i++) {
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + tempDistanceX, tempStart[i].transform.position.y + tempDistanceY);
			linePoints[1] = new Vector2(tempEnd.transform.position.x, tempEnd.transform.position.y - 0.4f);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(7, 120, 229, 255));
			line.Draw();
			ListLines.Add(line);
		}
		if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7) {
			GameObject tempObject = GameObject.Find("VectorCanvas");
			tempObject.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			tempObject.GetComponent<Canvas>().sortingOrder = 8;
		}
	}
	#endregion
}
