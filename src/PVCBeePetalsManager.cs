/*
 * Runs a seven-test place-value exercise. Each test scatters a number of coloured petals, for
 * example 40, the bee shows one digit (4), and the player picks Hundred, Ten or One to say which
 * unit that digit counts. A choice starts a chain of iTween callbacks: MouseDown, MoveBeeToCentre,
 * MoveBee, StartDrawLines, RemoveLines, then the MovePetal coroutine, which ends in ToColor or
 * MoveParentDown and then Finish. Grey slots are built as digit copies of the chosen unit, so the
 * outcome comes only from comparing the petal count with the slot count. m_petalParent holds every
 * object built for one test, and NewTest destroys it and clears the shared lists before
 * rebuilding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Reads base SectionManager members p_assetBundle, p_player, p_redo, p_statusBar, p_beaconMiddle,
/// p_blocked and p_defaultMaterial, and never assigns any of them.
/// </summary>
public class PVCBeePetalsManager : SectionManager {
	#region Game Objects
	/// <summary>
	/// BuildSectionUI creates the three answer buttons, MouseDown destroys them as soon as a choice
	/// is committed, and NewTest destroys any that are still alive.
	/// </summary>
	private GameObject m_hundredButton;
    private GameObject m_tenButton;
    private GameObject m_oneButton;
	/// <summary>
	/// m_bee is the resting bee at the top that shows the digit. It is created once and reused
	/// across tests, while m_moveBee is the chosen button's own bee, which flies after a choice and
	/// is destroyed by RemoveBee.
	/// </summary>
	private GameObject m_bee;
    /// <summary>
    /// Root for everything built during one test: petals, grey groups, the flying bee and its
    /// detached text. A single Destroy in NewTest removes all of them.
    /// </summary>
    private GameObject m_petalParent;
    private GameObject m_moveBee;
    /// <summary>
    /// The flying bee's label, detached in MoveBee so it can serve as the end point of the lines,
    /// then destroyed in RemoveLines.
    /// </summary>
    private GameObject m_beeText;
    /// <summary>
    /// Used on tablets only. It holds the button currently pressed, which is committed on release
    /// and dropped when the finger slides off.
    /// </summary>
    private GameObject m_clickObj;

    /// <summary>
    /// Grey slot objects, in the order SetFlowerColorToAshen adds them. MovePetal sends petal i to
    /// slot i, so the slot order decides where each petal lands.
    /// </summary>
    private List<GameObject> m_whitePetal = new List<GameObject>();
    /// <summary>
    /// Scattered petals in creation order. MovePetal trims the list to the surplus, and
    /// MoveParentDown or ToColor empties it. That changes what UpdatePlayerOnFailure points at.
    /// </summary>
    private List<GameObject> m_petalObject = new List<GameObject>();
    private List<GameObject> m_errorPetalArray = new List<GameObject>();
    /// <summary>
    /// Grey copies of the chosen unit, one per digit. In any test only the list that matches the
    /// chosen button gets entries.
    /// </summary>
    private List<GameObject> m_composeHundredArray = new List<GameObject>();
    private List<GameObject> m_composeTenArray = new List<GameObject>();
    private List<GameObject> m_composeOneArray = new List<GameObject>();
    /// <summary>
    /// MoveBeeToCentre assigns this the very list object of the chosen compose list, not a copy, so
    /// clearing either name in NewTest empties both.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    #endregion

    #region Tests, Variables
    /// <summary>
    /// Number of tests. It sizes the three random arrays and is the divisor of the progress ratio
    /// in Finish.
    /// </summary>
    private int m_maxTest = 7;
	/// <summary>
	/// Index into the random arrays. Only Finish advances it, and only on a correct answer, so a
	/// rebuild after a wrong answer or a Redo uses the same value again.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a choice is committed and cleared only at the end of NewTest. MouseActions drops
    /// every event while it is true.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;

    /// <summary>
    /// Per-test petal count, which is always 1 to 9, 10 to 90 or 100 to 900.
    /// </summary>
    private int[] m_randomPetal;
    /// <summary>
    /// Per-test digit shown by the bee, equal to the petal count divided by its unit. For example,
    /// 300 gives 3.
    /// </summary>
    private int[] m_randomTipsNum;
    /// <summary>
    /// Per-test colour index from 0 to 4. It is only used when the petal count is below 10.
    /// </summary>
    private int[] m_randomColor;
    /// <summary>
    /// Position, rotation and scale of each petal as created, kept index-aligned with
    /// m_petalObject.
    /// </summary>
    private List<Vector3> m_petalPos = new List<Vector3>();
    private List<Vector3> m_petalRotation = new List<Vector3>();
    private List<Vector3> m_petalScale = new List<Vector3>();
    /// <summary>
    /// Lines of the current frame. drawBundleLines destroys and rebuilds them every frame, and
    /// RemoveLines destroys the last set.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer filled again for each line: first the group end, then the end under the bee
    /// text.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    private VectorLine line;
    /// <summary>
    /// Turned on in StartDrawLines and off in RemoveLines, and Update draws only while it is true.
    /// </summary>
    private bool m_isDrawLine=false;
    #endregion

    #region Bundled Items
    /// <summary>
    /// Filled in LoadAssetBundle from p_assetBundle. Later code also reads the petal prefab as a
    /// sprite source, taking its White and Red children for grey slots and flickering.
    /// </summary>
    private GameObject m_hundredButtonPrefab;
    private GameObject m_tenButtonPrefab;
    private GameObject m_oneButtonPrefab;
    private GameObject m_petalPrefab;
    private GameObject m_beePrefab;
    private GameObject m_flowerBindPrefab;
    private GameObject m_flowerPrefab;
    private GameObject m_petalLPrefab;
    private GameObject m_BKPrefab;
    #endregion

    /// <summary>
    /// The order matters. InitGameVariables needs m_BKPrefab from LoadAssetBundle, and
    /// BuildSectionUI reads the random arrays at m_currentTest, so both have to run before it.
    /// </summary>
    void Start () {
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	/// <summary>
	/// Lines are drawn only between StartDrawLines and RemoveLines, and not while the section is
	/// blocked.
	/// </summary>
	void Update() {
		if (m_isDrawLine && !p_blocked) {
			// Passes the chosen groups and the detached bee text, both of which stay alive until
			// RemoveLines ends the drawing.
			drawBundleLines(m_lineStartPos, m_beeText);
		}
	}

	protected override void LoadAssetBundle () {
        // The font is set on the loaded prefab assets themselves, so every later Instantiate of a
        // button or bee copies the setting. Each label needs both the TextMesh font and the
        // renderer material taken from that same font.
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_hundredButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
        m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
        m_tenButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
        m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
        m_oneButtonPrefab = p_assetBundle.LoadAsset<GameObject>("One");
        m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
        // The bee prefab's label is looked up as Text, while the button labels are looked up as
        // text. Later Find calls keep the same spelling for each prefab.
        m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Bee");
        m_beePrefab.transform.Find("Text").GetComponent<TextMesh>().font = font;
        m_beePrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = font.material;
        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
        m_petalLPrefab = p_assetBundle.LoadAsset<GameObject>("PetalL");
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
    }

    protected override void InitGameVariables () {
		// The level is read once here. It decides both the value ranges drawn below and whether
		// BuildSectionUI hides the hundred button.
		m_currentLevel = GameController.Instance.currentLevel;

		// Each test gets a value, the digit the bee shows (always 1 to 9), and a colour index from
		// 0 to 4. Level 0 only draws ones or tens. Other levels also draw hundreds, for example
		// 700 with a tip of 7.
		m_randomPetal = new int [m_maxTest];
		m_randomTipsNum = new int[m_maxTest];
        m_randomColor = new int[m_maxTest];
        int num = 0;
        for (int i = 0; i < m_maxTest; i++) {
        	if (m_currentLevel == 0) {
				// Random.Range with int bounds excludes the upper bound. Level 0 therefore draws
				// num 0 or 1, other levels draw 0, 1 or 2, and Random.Range(1,10) below gives a
				// digit from 1 to 9.
				num = Random.Range(0, 2);
			} else {
				num = Random.Range(0, 3);
			}
        	if (num == 0){
        		m_randomPetal[i] = Random.Range(1,10);
        		m_randomTipsNum[i] = m_randomPetal[i];
			} else if (num == 1) {
				// For example, a digit of 4 gives 40 petals with a tip of 4.
				m_randomPetal[i] = Random.Range(1,10) * 10;
				m_randomTipsNum[i] = m_randomPetal[i]/10;
			} else {
				m_randomPetal[i] = Random.Range(1,10) * 100;	
				m_randomTipsNum[i] = m_randomPetal[i]/100;
			}

			// Redraws slot i when its value equals the previous one, so two consecutive tests are
			// never identical. The colour is written after the retry, so a redrawn slot also gets
			// a fresh colour.
			if (i > 0) {
				if (m_randomPetal[i] == m_randomPetal[i-1]) {
            		i--;
            	}
            }

            m_randomColor[i] = Random.Range(0, 5);
        }

		// GameObject.Find returns null when no active object has that name. The scene must
		// therefore contain an object named Background with a SpriteRenderer before this runs.
		GameObject.Find("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite; 
	}

	protected override void BuildSectionUI () {
        ChangeiOSConfirmButton(false);

        // A fresh root is made for every test. NewTest has already destroyed the previous one
        // before it calls this method.
        m_petalParent = new GameObject ("Parent");

		// Unity's bool check also treats a destroyed object as missing. The main bee is created
		// once and afterwards only reactivated, because MouseEnter may have left it hidden.
		if (!m_bee) {
			m_bee = Instantiate(m_beePrefab);
		} else {
			m_bee.SetActive(true);
		}
		m_bee.transform.position = new Vector3(0, 4.3f, 0);
		// The resting bee shows only its Up pose and the digit, and the Enter and Exit poses stay
		// off.
		m_bee.transform.Find("Enter").gameObject.SetActive (false);
		m_bee.transform.Find("Exit").gameObject.SetActive (false);
		m_bee.transform.Find("Up").gameObject.SetActive (true);
        m_bee.transform.Find("Text").gameObject.SetActive(true);
        m_bee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();

        // Each of the three buttons is built the same way. It gets a hidden highlight sprite, a
        // divider line to its left, a grey label below, and a hidden bee whose digit appears on
        // hover. It also gets a display flower of its unit and a hidden unit template lined up
        // with that flower, which MouseDown clones.
        m_hundredButton = Instantiate(m_hundredButtonPrefab);
		m_hundredButton.name = m_hundredButtonPrefab.name;
		m_hundredButton.transform.position = new Vector3 (-3.25f, 0.5f, 0);
		m_hundredButton.transform.Find("Line").transform.localScale = new Vector3(1f, 0.65f, 0);
        // The divider line sits 0.15 left of the button's edge, half of the 0.3 gap used between
        // buttons.
        m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0, 0);
        m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        m_hundredButton.transform.Find("text").localPosition = new Vector3(0, -3f, 0);

        // This bee stays inside the button until MouseDown reparents it. On hover, MouseEnter
        // shows its text and Enter pose.
        GameObject tempHundredbee = Instantiate(m_beePrefab);
        tempHundredbee.transform.Find("Enter").gameObject.SetActive(false);
        tempHundredbee.transform.Find("Up").gameObject.SetActive(false);
        tempHundredbee.transform.Find("Text").gameObject.SetActive(false);
        tempHundredbee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
        // MouseDown and MouseEnter find this child by the name Bee.
        tempHundredbee.name = "Bee";
        tempHundredbee.transform.position = new Vector3(m_hundredButton.transform.position.x, 2.5f, 0);
        tempHundredbee.transform.SetParent(m_hundredButton.transform);

        // The display flower is decorative. Removing its collider and OnMouseAction means it sends
        // no events of its own, and MouseActions acts only on senders named Hundred, Ten or One.
        GameObject flower = Instantiate(m_flowerBindPrefab);
        // MouseDown, MouseEnter and MouseExit all look this child up as flower.
        flower.name = "flower";
        flower.transform.SetParent(m_hundredButton.transform);
        flower.transform.localPosition = new Vector3(0, -1.5f, 0);
        flower.transform.localScale = new Vector3(0.7f, 0.7f, 0);
        Destroy(flower.GetComponent<BoxCollider2D>());
        Destroy(flower.GetComponent<OnMouseAction>());

        // The hidden Branch template takes the display flower's position and scale, so clones made
        // in MouseDown start exactly where that flower is drawn.
        m_hundredButton.transform.Find("Branch").transform.position = flower.transform.position;
        m_hundredButton.transform.Find("Branch").transform.localScale = flower.transform.localScale;
        m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);
        // Levels below 1 never draw hundreds, so the hundred button is hidden.
        if (m_currentLevel < 1) {
            m_hundredButton.SetActive(false);
        }

        m_tenButton = Instantiate(m_tenButtonPrefab);
        m_tenButton.name = m_tenButtonPrefab.name;
        // Places the ten button so the two button bounds are 0.3 apart. For example, widths of 3
        // and 3 put it 3.3 right of the hundred button.
        float movingDistance = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
        // The hundred button's sprite is hidden only after its width has gone into movingDistance.
        // It comes back as the hover highlight in MouseEnter.
        m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
        m_tenButton.transform.position = new Vector3(movingDistance, 0.5f, 0);
        m_tenButton.transform.Find("Line").transform.localScale = new Vector3(1f, 0.65f, 0);
        m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0, 0);
        m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        m_tenButton.transform.Find("text").localPosition = new Vector3(0, -3f, 0);

        GameObject tempTenbee = Instantiate(m_beePrefab);
        tempTenbee.transform.Find("Enter").gameObject.SetActive(false);
        tempTenbee.transform.Find("Up").gameObject.SetActive(false);
        tempTenbee.transform.Find("Text").gameObject.SetActive(false);
        tempTenbee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
        tempTenbee.name = "Bee";
        tempTenbee.transform.position = new Vector3(m_tenButton.transform.position.x, 2.5f, 0);
        tempTenbee.transform.SetParent(m_tenButton.transform);

        flower = Instantiate(m_flowerPrefab);
        flower.name = "flower";
        flower.transform.SetParent(m_tenButton.transform);
        flower.transform.localPosition = new Vector3(0, -1.5f ,0);
        flower.transform.localScale = new Vector3(1, 1, 0);
        Destroy(flower.GetComponent<BoxCollider2D>());
        Destroy(flower.GetComponent<OnMouseAction>());
        // The hidden Flower template is lined up with the ten button's display flower in the same
        // way as the Branch template above.
        m_tenButton.transform.Find("Flower").transform.position = flower.transform.position;
        m_tenButton.transform.Find("Flower").transform.localScale = flower.transform.localScale;
        m_tenButton.transform.Find("Flower").gameObject.SetActive(false);

        m_oneButton = Instantiate(m_oneButtonPrefab);
        m_oneButton.name = m_oneButtonPrefab.name;
        // The same spacing rule applies here. With two widths of 3, the one button lands 3.3 right
        // of the ten button.
        movingDistance = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x)/ 2 + 0.3f;
        m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
        m_oneButton.transform.position = new Vector3(movingDistance, 0.5f, 0);
        m_oneButton.transform.Find("Line").transform.localScale = new Vector3(1f, 0.65f, 0);
        m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0, 0);
        m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        m_oneButton.transform.Find("text").localPosition = new Vector3(0, -3f, 0);
        m_oneButton.GetComponent<SpriteRenderer>().enabled = false;

        GameObject tempOnebee = Instantiate(m_beePrefab);
        tempOnebee.transform.Find("Enter").gameObject.SetActive(false);
        tempOnebee.transform.Find("Up").gameObject.SetActive(false);
        tempOnebee.transform.Find("Text").gameObject.SetActive(false);
        tempOnebee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
        tempOnebee.name = "Bee";
        tempOnebee.transform.position = new Vector3(m_oneButton.transform.position.x, 2.5f, 0);
        tempOnebee.transform.SetParent(m_oneButton.transform);

        // The one button shows a single large petal, pushed below the usual flower spot by the
        // petal's own height.
        flower = Instantiate(m_petalLPrefab);
        flower.name = "flower";
        flower.transform.SetParent(m_oneButton.transform);
        flower.transform.localPosition = new Vector3(0, -1.5f - flower.GetComponent<Renderer>().bounds.size.y, 0);
        flower.transform.localScale = new Vector3(1, 1, 0);
        Destroy(flower.GetComponent<BoxCollider2D>());
        Destroy(flower.GetComponent<OnMouseAction>());
        // The hidden Petal template takes that lowered spot, so a ones clone starts on the
        // displayed petal.
        m_oneButton.transform.Find("Petal").transform.position = flower.transform.position;
        m_oneButton.transform.Find("Petal").transform.localScale = flower.transform.localScale;
        m_oneButton.transform.Find("Petal").gameObject.SetActive(false);

        // Shrinks p_player and parks it in the lower left for this section.
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3(-6.5f, -4.5f, 0);

        // Petals are built last, once m_petalParent exists, because each one is parented to it.
        InstantiatePetal(m_randomPetal[m_currentTest]);
    }

    /// <summary>
    /// Taps are ignored for the whole animation chain. m_duringAnimation is set in MouseDown and
    /// cleared only by NewTest.
    /// </summary>
    protected override void MouseActions (GameObject sender, string eventString){
        // This is checked before base.MouseActions, so the base handling is skipped as well during
        // the whole animation chain.
        if (m_duringAnimation) {
            return;
        }
		base.MouseActions(sender, eventString);
		// Input is ignored while p_blocked is set. Redo is handled next, before the button filter,
		// because the redo object is not one of the three buttons.
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

        // Status bar children are left to the base class and never reach the button logic.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (sender.name != "Hundred" && sender.name != "Ten" && sender.name != "One" ) {
            return;
        }
        // On a tablet, a press only highlights the button and the release commits it. Sliding off
        // cancels. On a desktop, hovering highlights and the press commits.
        if (ResourceManager.Instance.isTablet)
        {
            if (eventString == "down")
            {
                // A new press first clears the highlight of any button still held, so only one
                // button is highlighted at a time.
                if (m_clickObj != null)
                {
                    MouseExit(m_clickObj);
                    m_clickObj = null;
                }
                m_clickObj = sender;
                MouseEnter(sender);
            }

            if (eventString == "exit" && m_clickObj == sender)
            {
                MouseExit(m_clickObj);
                m_clickObj = null;
            }

            // A release commits the held button whichever of the three buttons sends the up event,
            // but only if nothing has cleared m_clickObj first.
            if (eventString == "up" && m_clickObj)
            {
                MouseDown(m_clickObj);
                m_clickObj = null;
            }
        }
        else
        {
            // On a desktop each event maps straight to its action, with no held state.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }

            if (eventString == "down")
            {
                MouseDown(sender);
            }

            if (eventString == "exit")
            {
                MouseExit(sender);
            }
        }
	}

	private void MouseDown(GameObject sender) {
        // Set first, so no further event is acted on while the choice is processed.
        m_duringAnimation = true;
        // The name is saved because the buttons, sender included, are destroyed before
        // MoveBeeToCentre needs it.
        string str = sender.name;
        // The button's own bee becomes the flying bee. Reparenting it to m_petalParent keeps it
        // alive when the buttons are destroyed below.
        m_moveBee = sender.transform.Find("Bee").gameObject;
        m_moveBee.transform.SetParent(m_petalParent.transform);

        // Builds one grey copy of the chosen unit per digit shown, so picking the wrong place
        // value produces too many or too few slots for the petals. For example, a tip of 3 on
        // "Ten" gives 3 flowers and 30 slots.
        for (int i = 0; i < m_randomTipsNum[m_currentTest]; i++)
        {
            if (sender.name == "Hundred")
            {
                // The prefab child is cloned before the buttons are destroyed below. The copies
                // live under m_petalParent, so NewTest's Destroy of that parent removes them.
                m_composeHundredArray.Add(Instantiate(m_hundredButton.transform.Find("Branch").gameObject));
                m_composeHundredArray[i].transform.SetParent(m_petalParent.transform);
                m_composeHundredArray[i].transform.position = sender.transform.Find("flower").position;
                m_composeHundredArray[i].SetActive(true);
                // Instantiate names a copy with a (Clone) suffix. The name is reset before
                // SetFlowerColorToAshen runs because that method switches on it, and so do
                // StartDrawLines, ToColor and drawBundleLines.
                m_composeHundredArray[i].name = "Branch";
                SetFlowerColorToAshen(m_composeHundredArray[i]);
            }
            else if (sender.name == "Ten")
            {
                m_composeTenArray.Add(Instantiate(m_tenButton.transform.Find("Flower").gameObject));
                m_composeTenArray[i].transform.SetParent(m_petalParent.transform);
                m_composeTenArray[i].transform.position = sender.transform.Find("flower").position;
                // Ten groups are scaled to 0.6 here, while branches are halved later in
                // StartDrawLines and petals keep their template scale.
                m_composeTenArray[i].transform.localScale = new Vector3(0.6f, 0.6f, 0);
                m_composeTenArray[i].SetActive(true);
                m_composeTenArray[i].name = "Flower";
                SetFlowerColorToAshen(m_composeTenArray[i]);
            }
            else
            {
                m_composeOneArray.Add(Instantiate(m_oneButton.transform.Find("Petal").gameObject));
                m_composeOneArray[i].transform.SetParent(m_petalParent.transform);
                m_composeOneArray[i].transform.position = sender.transform.Find("flower").position;
                m_composeOneArray[i].SetActive(true);
                m_composeOneArray[i].name = "Petal";
                SetFlowerColorToAshen(m_composeOneArray[i]);
            }
        }
        // The buttons are destroyed once a choice is made, so no second choice can occur during
        // the animation. m_duringAnimation also blocks input until NewTest clears it.
        Destroy(m_hundredButton);
        Destroy(m_tenButton);
        Destroy(m_oneButton);

		MoveBeeToCentre (str);
	}

	private void MouseEnter(GameObject sender) {
		// On hover the main bee is hidden and the button's own bee shows the digit, along with the
		// button highlight and the coloured part of its flower. MouseExit undoes each of these
		// steps.
		m_bee.SetActive (false);
		sender.GetComponent<SpriteRenderer> ().enabled = true;
		sender.transform.Find("flower").Find("Colour").gameObject.SetActive (true);
		Transform bee = sender.transform.Find ("Bee");
		bee.Find ("Text").gameObject.SetActive (true);
		bee.Find ("Enter").gameObject.SetActive (true);
	}

	private void MouseExit(GameObject sender) {
		m_bee.SetActive (true);
		sender.GetComponent<SpriteRenderer> ().enabled = false;
		sender.transform.Find("flower").Find("Colour").gameObject.SetActive (false);
		Transform bee = sender.transform.Find ("Bee");
		bee.Find ("Text").gameObject.SetActive (false);
		bee.Find ("Enter").gameObject.SetActive (false);
	}

	/// <summary>
	/// Everything from the previous round is cleared before rebuilding, because MouseDown and
	/// SetFlowerColorToAshen append to these lists. The buttons may already be destroyed, hence the
	/// checks.
	/// </summary>
	protected override void NewTest () {
        // Destroying the root removes every petal, grey group and any leftover bee or text. The
        // lists below still reference those objects, so they are cleared as well.
        Destroy(m_petalParent);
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

        if (m_oneButton) {
			Destroy (m_oneButton);
		}
        if (m_tenButton) {
			Destroy (m_tenButton);
		}
        if (m_hundredButton) {
			Destroy (m_hundredButton);
		}

        // Input is unblocked only once the new test is fully built.
        BuildSectionUI();
        m_duringAnimation = false;
	}

	private void RedoCurrentTest () {
		// m_currentTest does not change. The same value, digit and colour come back, but
		// InstantiatePetal draws new random petal positions and rotations.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// The beacon points at the leftmost surplus petal. When no surplus is left, as with a
	/// shortfall, after MoveParentDown clears the list, it points at the first group's x.
	/// </summary>
	private void UpdatePlayerOnFailure () {
        if (m_petalObject.Count > 0)
        {
            Vector3 tempLeftPos = m_petalObject[0].transform.position;
            // The strict comparison keeps the first petal found when two petals share the leftmost
            // x.
            for (int i = 1; i < m_petalObject.Count; i++)
            {
                if (m_petalObject[i].transform.position.x < tempLeftPos.x)
                {
                    tempLeftPos = m_petalObject[i].transform.position;
                }
            }
            p_beaconMiddle.transform.position = tempLeftPos;
        }
        else
        {
            // Uses the first group's x with y fixed at 0, after MoveParentDown has slid the groups
            // down.
            p_beaconMiddle.transform.position = new Vector3(m_lineStartPos[0].transform.position.x, 0, 0);
        }
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// On success the progress ratio uses the already incremented count. For example, after the
	/// third correct test it is 3 / 7.
	/// </summary>
	private void Finish () {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float progressRate = (float) m_currentTest / (float) m_maxTest;
			base.UpdatePlayerOnSuccess ();
            base.UpdateStatusBarOnSuccess(progressRate);
		} else {
			// This calls the local UpdatePlayerOnFailure, which places p_beaconMiddle before the
			// base version runs.
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}
	}

    private void InstantiatePetal(int petalNum)
    {
        // tempPetalNum holds the total and picks the layout branch. MoveCount counts petals within
        // each block of 100.
        int tempPetalNum = petalNum;
        GameObject tempPetal;
        int MoveCount = 0;
        for (int i = 0; i < petalNum; i++)
        {
            tempPetal = Instantiate(m_petalPrefab);
            // Every colour child is raised one sorting step and hidden, then exactly one colour is
            // shown below. White and Gray stay hidden on scattered petals.
            tempPetal.transform.Find("Yellow").GetComponent<SpriteRenderer>().sortingOrder += 1;
            tempPetal.transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder += 1;
            tempPetal.transform.Find("Orange").GetComponent<SpriteRenderer>().sortingOrder += 1;
            tempPetal.transform.Find("Pink").GetComponent<SpriteRenderer>().sortingOrder += 1;
            tempPetal.transform.Find("Red").GetComponent<SpriteRenderer>().sortingOrder += 1;
            tempPetal.transform.Find("Purple").GetComponent<SpriteRenderer>().sortingOrder += 1;
            tempPetal.transform.Find("Gray").GetComponent<SpriteRenderer>().sortingOrder += 1;
            tempPetal.transform.Find("White").GetComponent<SpriteRenderer>().sortingOrder += 1;
            tempPetal.transform.Find("Yellow").gameObject.SetActive(false);
            tempPetal.transform.Find("Blue").gameObject.SetActive(false);
            tempPetal.transform.Find("Orange").gameObject.SetActive(false);
            tempPetal.transform.Find("Pink").gameObject.SetActive(false);
            tempPetal.transform.Find("Red").gameObject.SetActive(false);
            tempPetal.transform.Find("Purple").gameObject.SetActive(false);
            tempPetal.transform.Find("Gray").gameObject.SetActive(false);
            tempPetal.transform.Find("White").gameObject.SetActive(false);

            // The colour bands repeat every 100 petals: 10 pink, 10 orange, 10 yellow, 10 blue,
            // then 10 purple. The same sequence fills 50 to 99. For example, petal 134 has
            // MoveCount 34 and is blue.
            if(MoveCount == 100)
            {
                MoveCount = 0;
            }
            // Values below 10 use the test's random colour for every petal. Larger values use the
            // banded colours so that tens stand out visually.
            if (petalNum < 10)
            {
                switch (m_randomColor[m_currentTest])
                {
                    case 0: tempPetal.transform.Find("Yellow").gameObject.SetActive(true); break;
                    case 1: tempPetal.transform.Find("Blue").gameObject.SetActive(true); break;
                    case 2: tempPetal.transform.Find("Orange").gameObject.SetActive(true); break;
                    case 3: tempPetal.transform.Find("Pink").gameObject.SetActive(true); break;
                    case 4: tempPetal.transform.Find("Purple").gameObject.SetActive(true); break;
                }
            } else if (MoveCount < 10 || (MoveCount >= 50 && MoveCount < 60))
            {
                tempPetal.transform.Find("Pink").gameObject.SetActive(true);
            } else if (MoveCount < 20 || (MoveCount >= 60 && MoveCount < 70))
            {
                tempPetal.transform.Find("Orange").gameObject.SetActive(true);
            } else if (MoveCount < 30 || (MoveCount >= 70 && MoveCount < 80))
            {
                tempPetal.transform.Find("Yellow").gameObject.SetActive(true);
            } else if (MoveCount < 40 || (MoveCount >= 80 && MoveCount < 90))
            {
                tempPetal.transform.Find("Blue").gameObject.SetActive(true);
            } else
            {
                tempPetal.transform.Find("Purple").gameObject.SetActive(true);
            }
            MoveCount += 1;
            // The name is the creation index, so it matches the petal's position in m_petalObject.
            tempPetal.name = i.ToString();
            // Each petal gets a random z rotation. MovePetal later turns it to its slot's angle.
            tempPetal.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
            tempPetal.transform.localScale = new Vector3(0.25f, 0.25f, 0);
            
            if (tempPetalNum > 100)
            {
                tempPetal.transform.localScale = new Vector3(0.25f, 0.25f, 0);
            }

            // The first petal always sits at (0, -5). The rest are placed in rows that narrow and
            // rise as the count grows, forming a heap. Hundreds use twice the width of tens.
            if (i == 0)
            {
                tempPetal.transform.position = new Vector3(0, -5f, 0);
            }
            else if (tempPetalNum < 10)
            {
                // For counts below 10 the row is chosen by index. Petals 1 to 4 go in the lowest,
                // widest row, 5 to 7 above them, and 8 on top.
                if (i < 5)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-0.9f, 0.9f),
                        -5.5f + Random.Range(0f, 0f), 0);
                }
                else if (i < 8)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-0.6f, 0.6f),
                        -5.3f + Random.Range(0f, 0f), 0);
                }
                else
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-0.3f, 0.3f),
                        -5.1f + Random.Range(0f, 0f), 0);
                }
            }
            else if (tempPetalNum < 100)
            {
                // This MoveCount has already been incremented, so it runs from 1 to 100 within
                // each block of 100 petals.
                if (MoveCount < 30)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-2f, 2f), -5.5f + Random.Range(-0.2f,0.2f), 0);
                }
                else if (MoveCount < 55)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-1.75f, 1.75f),
                        -5.3f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (MoveCount < 75)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-1.5f, 1.5f), -5.1f + Random.Range(-0.2f, 0.2f),
                        0);
                }
                else if (MoveCount < 90)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-1.25f, 1.25f),
                        -4.8f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (MoveCount < 95)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-1f, 1f), -4.5f + Random.Range(-0.2f, 0.2f), 0);
                }
                else
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-0.75f, 0.75f),
                        -4.2f + Random.Range(-0.2f, 0.2f), 0);
                }
            }
            else
            {
                // Hundreds use the same rows again for every block of 100, because MoveCount
                // resets at 100. A value of 700 therefore stacks seven blocks onto the same six
                // rows.
                if (MoveCount < 30)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-4f, 4f), -5.5f + Random.Range(-0.2f,0.2f), 0);
                }
                else if (MoveCount < 55)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-3.5f, 3.5f),
                        -5.3f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (MoveCount < 75)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-3f, 3f), -5.1f + Random.Range(-0.2f, 0.2f),
                        0);
                }
                else if (MoveCount < 90)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-2.5f, 2.5f),
                        -4.8f + Random.Range(-0.2f, 0.2f), 0);
                }
                else if (MoveCount < 95)
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-2f, 2f), -4.5f + Random.Range(-0.2f, 0.2f), 0);
                }
                else
                {
                    tempPetal.transform.position = new Vector3(Random.Range(-1.7f, 1.7f),
                        -4.2f + Random.Range(-0.2f, 0.2f), 0);
                }
            }
            // The four lists stay index-aligned with each other and with the petal names.
            m_petalObject.Add(tempPetal);
            m_petalPos.Add(tempPetal.transform.position);
            m_petalRotation.Add(tempPetal.transform.eulerAngles);
            m_petalScale.Add(tempPetal.transform.localScale);
            // Parenting comes after placement. SetParent keeps the world position by default, so
            // the placement is unaffected.
            tempPetal.transform.SetParent(m_petalParent.transform);
        }
    }

    /// <summary>
    /// Makes a cloned group grey and records each of its petal renderers in m_whitePetal in child
    /// order. Petal gives 1, Flower gives 10 and Branch gives 100. This order is the slot order
    /// that MovePetal fills.
    /// </summary>
    private void SetFlowerColorToAshen(GameObject temp)
    {
        switch (temp.name)
        {
            case "Petal":
                // A Petal group adds exactly one slot, its White child.
                temp.transform.Find("White").gameObject.SetActive(true);
                m_whitePetal.Add(temp.transform.Find("White").gameObject);
                break;
            case "Flower":
                // The Flower group hides its yellow centre and expects children named 1 to 10.
                // Each child gets the White sprite and is recorded, so every flower adds 10 slots.
                temp.transform.Find("Yellow").gameObject.SetActive(false);
                for (int j = 0; j < 10; j++) {
                    temp.transform.Find((j + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                    m_whitePetal.Add(temp.transform.Find((j + 1).ToString()).gameObject);
                }
                break;
            case "Branch":
                // A Branch shows its grey stem and walks Flower1 to Flower10, with petals 1 to 10
                // inside each one. That records 100 slots, flower by flower.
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
            // FlowerNursery walks Branch1 to Branch10 in the same nested way, which records 1000
            // slots.
            case "FlowerNursery":
                temp.transform.Find("White").gameObject.SetActive(true);
                temp.transform.Find("Green").gameObject.SetActive(false);
                for (int k = 0; k < 10; k++) {
                    temp.transform.Find("Branch" + (k + 1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
                    temp.transform.Find("Branch" + (k + 1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
                    for (int i = 0; i < 10; i++) {
                        temp.transform.Find("Branch" + (k + 1).ToString()).Find("Flower" + (i + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
                        for (int j = 0; j < 10; j++) {
                            temp.transform.Find("Branch" + (k + 1).ToString()).Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                            m_whitePetal.Add(temp.transform.Find("Branch" + (k + 1).ToString()).Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).gameObject);
                        }
                    }

                }
                break;
            default:
                // Any other name only swaps the object's own sprite to White and records no slot.
                temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                break;
        }
    }

    private void MoveBeeToCentre(string str)
    {
        if (str == "Hundred")
        {
            m_lineStartPos = m_composeHundredArray;
            // The bee and every group slide horizontally to x = 0 over 0.3 s and keep their y.
            iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
            for (int i = 0; i < m_composeHundredArray.Count; i++)
            {
                iTween.MoveTo(m_composeHundredArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
            }
            // A 0.5 s timer outlasts the 0.3 s slide, so MoveBee starts after the groups reach x =
            // 0.
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
        }
        else if (str == "Ten")
        {
            m_lineStartPos = m_composeTenArray;
            iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                iTween.MoveTo(m_composeTenArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
        }
        else
        {
            // Ones slide more slowly, over 0.6 s, and the timer at 0.8 s still outlasts the slide.
            m_lineStartPos = m_composeOneArray;
            iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.6f));
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                iTween.MoveTo(m_composeOneArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.6f));
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
        }
    }

    private void MoveBee()
    {
        // The text is detached before the bee flies off, so it stays as the end point for the
        // lines and survives RemoveBee.
        m_beeText = m_moveBee.transform.Find("Text").gameObject;
        m_beeText.transform.SetParent(m_petalParent.transform);
        // The bee moves vertically to where its detached text was left, and StartDrawLines runs
        // when it arrives.
        iTween.MoveTo(m_moveBee, iTween.Hash("y", m_beeText.transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "StartDrawLines", "onCompleteTarget", gameObject));
    }

    private void StartDrawLines()
    {
        // The detached text turns the same blue that drawBundleLines uses for the lines.
        m_beeText.GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
        // BeeMoveUp flies the bee 2 units above the text and then destroys it, while the text
        // stays in place.
        BeeMoveUp();
        // Drawing starts while the grid tweens below are still running, so Update keeps each line
        // attached to its moving group.
        m_isDrawLine = true;

        float tempY = 0f;
        // Branches are shrunk to half size so that up to nine of them fit in the grid below.
        if (m_lineStartPos[0].name == "Branch")
        {
            for (int i = 0; i < m_lineStartPos.Count; i++) {
                iTween.ScaleTo(m_lineStartPos[i], iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "linear", "time", 0.8f));
            }
        }

        // The grid layout depends on the group count, with columns 3.5 apart and rows 2.5 apart.
        // For example, in case 6, i = 4 goes to x = 0, y = -1. Petal groups sit one unit lower
        // than flowers or branches in cases 7 to 9. A count outside 1 to 9 gets no layout.
        switch (m_lineStartPos.Count) {
			case 1:
				iTween.MoveTo (m_lineStartPos[0], iTween.Hash ("x", 0, "y", -1.0f, "easeType", "linear", "time", 0.8f));
				break;
			case 2:
			iTween.MoveTo (m_lineStartPos [0], iTween.Hash ("x", 1.75f, "y", -0.5f, "easeType", "linear", "time", 0.8f));
			iTween.MoveTo (m_lineStartPos [1], iTween.Hash ("x", -1.75f, "y", -0.5f, "easeType", "linear", "time", 0.8f));
				break;
			case 3:
				for (int i = 0; i < m_lineStartPos.Count; i++) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", -3.5f + ((i) % 3) * 3.5f, "y", -0.5f, 
					"easeType", "linear", "time", 0.8f));
				}
				break;
			case 4:
				// Two rows of two. For example, i = 3 goes to x = -1.75 + 3.5 = 1.75 and y = 1.5 -
				// 2.5 = -1.
				for (int i = 0; i < m_lineStartPos.Count; i++) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", -1.75f + ((i) % 2) * 3.5f, 
					"y", 1.5f - ((i) / 2) * 2.5f, "easeType", "linear", "time", 0.8f));
				}
				break;
			case 5:
				for (int i = 0; i < m_lineStartPos.Count; i++) {
					// Three groups go on top at x = -3.5, 0 and 3.5. Then i = 3 and 4 are centred
					// beneath them at -1.75 and 1.75, with y = -1.
					if(i < 3)
					{
						iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", -3.5f + ((i) % 3) * 3.5f, 
						"y", 1.5f - ((i) / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
					}else {
						iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", -1.75f + ((i) % 3) * 3.5f, 
						"y", 1.5f - ((i) / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
					}
				}
				break;
			case 6:
				for (int i = 0; i < m_lineStartPos.Count; i++) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", -3.5f + ((i) % 3) * 3.5f, 
					"y", 1.5f - ((i) / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
				}
				break;
			case 7:
				// Rows start at tempY. For flowers and branches the rows sit at y = 3, 0.5 and -2,
				// and i = 6 sits alone at x = 0 in the third row.
				if(m_lineStartPos[0].name == "Petal") {
					tempY = 2f;
				}else{
					tempY = 3f;
				}
				for (int i = 0; i < m_lineStartPos.Count; i++) {
					if(i < 6)
					{
						iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", -3.5f + ((i) % 3) * 3.5f, 
						               "y", tempY - ((i) / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
					}else{
						iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", 0, "y", tempY - ((i) / 3) * 2.5f, 
						                                               "easeType", "linear", "time", 0.8f));
					}
				}
				break;
			case 8:
				if(m_lineStartPos[0].name == "Petal") {
					tempY = 1.5f;
				}else{
					tempY = 2.5f;
				}
				// The first six form two full rows. Then i = 6 and 7 go beneath the gaps at x =
				// -1.75 and 1.75.
				for (int i = 0; i < m_lineStartPos.Count; i++) {
					if(i < 6)
					{
						iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", -3.5f + ((i) % 3) * 3.5f, 
						                                               "y", tempY - ((i) / 3) *2.5, "easeType", "linear", "time", 0.8f));
					}else{
						iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", -1.75f + ((i) % 3) * 3.5f, 
						                                               "y", tempY - ((i) / 3) *2.5, "easeType", "linear", "time", 0.8f));
					}
				}
				break;
			case 9:
				if(m_lineStartPos[0].name == "Petal") {
					tempY = 2f;
				}else{
					tempY = 3f;
				}
				// A full 3 by 3 grid. For petals the rows sit at y = 2, -0.5 and -3.
				for (int i = 0; i < m_lineStartPos.Count; i++) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", -3.5f + ((i) % 3) * 3.5f, 
					       "y", tempY - ((i) / 3) * 2.5f,  "easeType", "linear", "time", 0.8f));
				}
				break;
			default:
			UnityEngine.Debug.LogError("m_lineStartPos长度错误");
				break;
		}

        // Lines are redrawn every frame in Update while the groups move for 0.8 s, then removed.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "oncomplete", "RemoveLines", "onCompleteTarget", gameObject));
    }

    private void RemoveLines()
    {
        // Drawing is switched off before the lines and text are destroyed, so Update stops
        // building new lines toward a text that is being removed.
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        Destroy(m_beeText);
        ListLines.Clear();

        // MovePetal starts only after the 0.8 s grid tweens, because it reads each slot's
        // position, angle and world scale at the moment a petal's tween starts.
        StartCoroutine(MovePetal());
    }

    private void BeeMoveUp()
    {
        // RemoveBee runs when the 0.5 s climb ends.
        iTween.MoveTo(m_moveBee, iTween.Hash("y", m_beeText.transform.position.y + 2, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveBee", "onCompleteTarget", gameObject));
    }

    private void RemoveBee()
    {
        // Only the bee is destroyed here. Its detached text is destroyed separately in
        // RemoveLines.
        Destroy(m_moveBee);
    }

    /// <summary>
    /// The outcome is decided only by comparing counts: scattered petals (m_petalObject) against
    /// grey slots (m_whitePetal). Equal counts mean an exact match, more petals mean a surplus, and
    /// fewer mean a shortfall.
    /// </summary>
    private IEnumerator MovePetal()
    {
        // Exact match. Petal i flies to slot i, taking on the slot's world scale, z rotation and
        // position. ToColor is called 0.5 s after the last tween starts.
        if (m_petalObject.Count == m_whitePetal.Count)
        {
            for (int i = 0; i < m_whitePetal.Count; i++)
            {
                iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
                iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                // Yields about every ten petals so a count of 900 is spread over roughly 90 frames
                // rather than all starting in one. For example, i = 0, 10, 20 and so on each wait
                // 0.01 s.
                if (i % 10 == 0)
                {
                    yield return new WaitForSeconds(0.01f);
                }
                if (i + 1 == m_whitePetal.Count)
                {
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ToColor", "onCompleteTarget", gameObject));
                }
            }
        }
        else if(m_petalObject.Count > m_whitePetal.Count)
        {
            // temp keeps the original count because the second loop below shrinks m_petalObject.
            int temp = m_petalObject.Count;
            for (int i = 0; i < temp; i++)
            {
                // Only the first m_whitePetal.Count petals fly, and the rest stay in the heap as
                // surplus. For example, a value of 300 answered as Ten gives 30 slots and leaves
                // 270 petals where they were.
                if (i < m_whitePetal.Count)
                {
                    iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    if (i % 10 == 0)
                    {
                        yield return new WaitForSeconds(0.01f);
                    }
                }
            }
            // Removes the front element m_whitePetal.Count times, which leaves only the unplaced
            // surplus in the list. For example, 30 petals and 10 slots leave petals 10 to 29.
            for (int i = 0; i < temp; i++)
            {
                if (i < m_whitePetal.Count)
                {
                    m_petalObject.Remove(m_petalObject[0]);
                }
            }

            // The last flights take 0.5 s, so Finish runs after they have landed, with the surplus
            // still in m_petalObject.
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = false;
            Finish();
        }
        else
        {
            // Slots past the last petal are collected for flickering. For example, a value of 3
            // answered as Ten gives 30 slots, so 3 are filled and 27 flicker.
            var flickerObject = new List<GameObject>();
            for (int i = 0; i < m_whitePetal.Count; i++)
            {
                if (i < m_petalObject.Count)
                {
                    iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    if (i % 10 == 0)
                    {
                        yield return new WaitForSeconds(0.01f);
                    }
                }else
                {
                    flickerObject.Add(m_whitePetal[i]);
                }
            }

            // Waits 0.6 s, longer than the 0.5 s flights, so every petal has arrived before it is
            // reparented.
            yield return new WaitForSeconds(0.6f);
            // After the flights finish, each petal is reparented under its slot so that it follows
            // the slot when MoveParentDown slides the groups. The local scale of 1 then matches
            // the slot's size.
            for (int i = 0; i < m_petalObject.Count; i ++)
            {
                m_petalObject[i].transform.SetParent(m_whitePetal[i].transform);
                m_petalObject[i].transform.localScale = new Vector3(1, 1, 1);
            }


            // Four red-then-white cycles of 0.2 s each, 1.6 s in total, before the groups move
            // down.
            int flickerNum = 4;
            while (flickerNum > 0)
            {
                flickerNum--;
                for (int i = 0; i < flickerObject.Count; i++)
                {
                    flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < flickerObject.Count; i++)
                {
                    flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                }
                yield return new WaitForSeconds(0.2f);
            }

            // MoveParentDown follows after another 0.5 s.
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveParentDown", "onCompleteTarget", gameObject));
        }
    }

    private void MoveParentDown()
    {
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            // Each group slides to y = -4.75 and keeps its x. Filled petals go with it because
            // they were reparented to their slots.
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("y", -4.75f, "easeType", "linear", "time", 0.5f));
        }
        m_currentTestIsCorrect = false;
        m_petalObject.Clear();
        // Finish runs after 0.8 s, which is longer than the 0.5 s slide.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Colouring is only reached on an exact match, so every grey slot now holds a petal. Flowers
    /// and branches switch their yellow centres or green stems back on.
    /// </summary>
    private void ToColor()
    {
        switch (m_lineStartPos[0].name)
        {
            // Petal groups need nothing here, because the coloured petals already cover their
            // White slots.
            case "Petal":
                break;
            case "Flower":
                for (int i = 0; i < m_lineStartPos.Count; i ++)
                {
                    // Turns back on the yellow centre that SetFlowerColorToAshen hid.
                    m_lineStartPos[i].transform.Find("Yellow").gameObject.SetActive(true);
                }
                break;
            case "Branch":
                for (int i = 0; i < m_lineStartPos.Count; i ++)
                {
                    m_lineStartPos[i].transform.Find("GrayBranch").gameObject.SetActive(false);
                    m_lineStartPos[i].transform.Find("GreenBranch").gameObject.SetActive(true);
                    for (int j = 0; j < 10; j ++)
                    {
                        m_lineStartPos[i].transform.Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(true);
                    }
                }
                break;
            default:
                m_lineStartPos[0].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                break;
        }

        // This is the only place the flag becomes true. Finish reads it 0.5 s later.
        m_currentTestIsCorrect = true;
        m_petalObject.Clear();
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
    {
        // Every frame's lines are destroyed and rebuilt, because the group positions change while
        // they tween.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        float petalLenth = 0;
        // Lines to a petal start at its tip, one sprite height above its pivot. Other groups start
        // at their pivot.
        if (tempStart[0].name == "Petal")
        {
            petalLenth = tempStart[0].transform.Find("White").GetComponent<Renderer>().bounds.size.y;
        }

        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x,
                 tempStart[i].transform.position.y + petalLenth);
            // Every line ends 0.4 below the text's pivot, so all lines meet at one point under the
            // digit.
            linePoints[1] = new Vector2(tempEnd.transform.position.x, tempEnd.transform.position.y - 0.4f);
            // Width 0.05 with p_defaultMaterial. The colour matches the text colour set in
            // StartDrawLines.
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(7, 120, 229, 255));
            line.Draw();
            ListLines.Add(line);
        }

        // The canvas Vectrosity creates is moved to world space with sorting order 7 once, so the
        // lines draw above the sprites. The check for an order below 7 prevents this from
        // repeating.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder<7) {
			GameObject tempCanvas = GameObject.Find("VectorCanvas");
			tempCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			tempCanvas.GetComponent<Canvas>().sortingOrder = 7;
		}
	}
}
