/*
 * Runs a place-value counting round: random petals are scattered, the learner bundles them by
 * place with buttons and types the total on a keypad. A press flows from MouseActions to
 * MovePetal, which tweens petals into a hidden bundle, then to ShowFlowerExcept, which accepts it
 * (moving petals out of the four parallel loose-petal lists, maybe merging ten bundles in
 * PetalCombining) or rejects it in PetalFlicker. Ok leads to OkRefresh, which bundles leftovers
 * and picks the first place to check. StartLine, MoveText and SetTextColor then check one place at
 * a time until Finish, while m_isClick and m_duringAnimation hold off input.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

/// <summary>
/// The p_ members used throughout (p_assetBundle, p_player, p_redo, p_blocked, p_beaconMiddle,
/// p_defaultMaterial) are not declared here, so they are inherited from SectionManager. The
/// overridden hooks LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions and NewTest
/// are the points where the base class hands control to this section.
/// </summary>
public class PlaceValueConcepsHowManyPetalsManager : SectionManager
{
    /// <summary>
    /// BuildSectionUI names the four place buttons Hundred, Thousand, Ten and One. MouseActions,
    /// MovePetal, ShowFlowerExcept, PetalCombining and PetalFlicker all switch on those names, so a
    /// rename has to be made in every switch at once.
    /// </summary>
    private GameObject m_hundredButton;
    private GameObject m_thousandButton;
    private GameObject m_tenButton;
    private GameObject m_oneButton;
    /// <summary>
    /// This is the parent of every loose petal made by InstantiatePetal. Destroying it in NewTest
    /// or OkRefresh takes every child petal still under it along with it. PetalFlicker also
    /// re-parents returned petals here.
    /// </summary>
    private GameObject m_petalParent;

    /// <summary>
    /// This is the keypad clone. Its Text child holds the four answer fields TextThousand,
    /// TextHundred, TextTen and TextOne, which MouseDown fills, OkRefresh pads with zeros and
    /// MoveText compares against. Its Purple child holds the keys.
    /// </summary>
    private GameObject m_figureButton;

    /// <summary>
    /// This is the per-place tip made in StartLine as a copy of the answer Text. SetTextColor
    /// destroys it after a match, and NewTest destroys whatever is left of it.
    /// </summary>
    private GameObject m_tipsText;
    /// <summary>
    /// Tablet only. This is the keypad key armed by the last press. Its Enter highlight stays on
    /// until the pointer leaves it or is released, and on release this key, not the release sender,
    /// is entered.
    /// </summary>
    private GameObject m_iosClickObj;

    /// <summary>
    /// This indexes m_randomPetal and m_randomColor. Only Finish advances it, and only after a
    /// correct round, so a rebuild after a failure or a redo uses the same count and colour again.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// SetTextColor sets this to true only when the ones digit matches. End and RedoCurrentTest set
    /// it to false, and Finish reads it to choose between success and failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// This is set when Ok is accepted and again in Finish. It is cleared only at the end of
    /// NewTest. While it is true, MouseActions returns before anything else runs.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// This is copied from GameController in InitGameVariables. Level 0 uses ones and tens, level 1
    /// adds hundreds and level 2 adds thousands. It also picks the count range, the digit limit and
    /// whether petals use a random colour or Pink.
    /// </summary>
    private int m_currentLevel;
    List<GameObject> m_whitePetal = new List<GameObject>();
    /// <summary>
    /// These are the petal counts for the rounds. There are m_maxTest entries, drawn once in
    /// InitGameVariables, and each round reads the entry at m_currentTest.
    /// </summary>
    private int[] m_randomPetal;
    /// <summary>
    /// This is the number of rounds. It sizes both random arrays and is the denominator of the
    /// progress fraction passed to the status bar in Finish.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// This is the number of trailing loose petals that the ones button skips. MovePetal captures
    /// it on the first ones bundle of a round, and ShowFlowerExcept uses it to remove the same
    /// index that was animated.
    /// </summary>
    private int m_remainder;
    /// <summary>
    /// These are the colour codes 0 to 4, one per round. InstantiatePetal and OkRefresh map them to
    /// the same child names, but only at level 0.
    /// </summary>
    private int[] m_randomColor;

    /// <summary>
    /// These are the loose petals not yet in an accepted bundle. m_petalPos, m_petalRotation and
    /// m_petalScale hold each petal's starting transform at the same index. Every removal must drop
    /// the same index from all four lists, or PetalFlicker will restore petals to the wrong spots.
    /// </summary>
    List<GameObject> m_petalObject = new List<GameObject>();
    List<Vector3> m_petalPos = new List<Vector3>();
    List<Vector3> m_petalRotation = new List<Vector3>();
    List<Vector3> m_petalScale = new List<Vector3>();

    /// <summary>
    /// This holds one list of bundle objects per place, in the order they were placed. After an
    /// Add, the list's Count names the PosN child the new bundle is placed at, so the third hundred
    /// bundle sits at Pos3 of the hundred button.
    /// </summary>
    List<GameObject> m_composeThousandArray = new List<GameObject>();//千块花瓶
    List<GameObject> m_composeHundredArray = new List<GameObject>();//百块花瓶
    List<GameObject> m_composeTenArray = new List<GameObject>();//十块花瓶
    List<GameObject> m_composeOneArray = new List<GameObject>();//个位花瓶

    /// <summary>
    /// These are the bundle slots that the last MovePetal or MoveThousandPetal could not fill. If
    /// ShowFlowerExcept finds any entry here, it rejects the bundle. PetalFlicker flashes the
    /// entries and then clears the list.
    /// </summary>
    List<GameObject> m_errorPetalArray = new List<GameObject>();

    /// <summary>
    /// These hold the petals taken in by accepted bundles, per place, in the order they were taken.
    /// PetalCombining reads them by index to move them up a place. OkRefresh consumes them from
    /// index 0 to give each bundle slot its colour sprite.
    /// </summary>
    List<GameObject> m_composeTenPetalArray = new List<GameObject>();
    List<GameObject> m_composeOnePetalArray = new List<GameObject>();
    List<GameObject> m_composeHundredPetalArray = new List<GameObject>();
    List<GameObject> m_composeThousandPetalArray = new List<GameObject>();

    /// <summary>
    /// This is the place currently being checked: Thousand, Hundred, Ten or One. OkRefresh assigns
    /// it before any check reads it, and SetTextColor moves it down one place after each matching
    /// digit.
    /// </summary>
    string m_status = "one";

    /// <summary>
    /// These are the line anchors, paired by index. StartLine makes m_lineStartPos refer to the
    /// current place's bundle list and creates one end marker per bundle in m_lineEndPos.
    /// drawBundleLines draws a line from each start to the end marker with the same index.
    /// </summary>
    List<GameObject> m_lineStartPos = new List<GameObject>();
    List<GameObject> m_lineEndPos = new List<GameObject>();
    /// <summary>
    /// These are the VectorLine objects drawn in the current frame. drawBundleLines and RemoveLines
    /// destroy them through VectorLine.Destroy before clearing the list, so that old lines do not
    /// build up.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// This is a two-point buffer reused for every line that drawBundleLines builds. It is
    /// rewritten for each bundle before a new VectorLine is made from it.
    /// </summary>
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };

    /// <summary>
    /// This is the count of digits typed, from 0 up to m_maxFigureClickNum. A digit key raises it
    /// and Return lowers it. Ok needs it above zero, and BuildSectionUI resets it for each new
    /// keypad.
    /// </summary>
    private int m_figureClickNum;
    private int m_maxFigureClickNum;

    /// <summary>
    /// StartLine sets this only when there are end markers, and RemoveLines clears it before the
    /// lines are destroyed. Update calls drawBundleLines only while it is set.
    /// </summary>
    private bool m_isDrawLine = false;
   
    /// <summary>
    /// BuildSectionUI also clears this, so a rebuilt round always starts out accepting presses on
    /// the place buttons.
    /// </summary>
    private bool m_isClick = false;


    // Prefabs
    private GameObject m_hundredButtonPrefab;
    /// <summary>
    /// Every prefab is loaded from the asset bundle in LoadAssetBundle. The text prefabs are given
    /// the font there, so that each clone made in BuildSectionUI already carries it.
    /// </summary>
    private GameObject m_tenButtonPrefab;
    private GameObject m_oneButtonPrefab;
    private GameObject m_petalPrefab;
    private GameObject m_figureButtonPrefab;
    private GameObject m_thousandButtonPrefab;
    /// <summary>
    /// Only the SpriteRenderer sprite of this asset is used. InitGameVariables copies it onto the
    /// scene object named Background.
    /// </summary>
    private GameObject m_BK;
    /// <summary>
    /// This is the line most recently built by drawBundleLines. Every line is also tracked in
    /// ListLines, which is what gets destroyed.
    /// </summary>
    VectorLine line;

    /// <summary>
    /// The order matters here. LoadAssetBundle must fill the prefabs, and InitGameVariables must
    /// fill the random arrays, before BuildSectionUI instantiates the prefabs and reads
    /// m_randomPetal at index m_currentTest.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        // This is reset before the first build, because BuildSectionUI indexes m_randomPetal with
        // it right away.
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
        // Lines are redrawn only while a check animation is running and the section is not
        // blocked.
        if(!p_blocked && m_isDrawLine)
        {
            // Both lists are passed by reference. m_lineStartPos is the bundle list of the current
            // place, and m_lineEndPos holds the markers that iTween is moving, so each frame's
            // lines use their live positions.
            drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
    }

    protected override void LoadAssetBundle()
    {
        // The prefabs are given the font before any instance is made, so every clone inherits the
        // font and its material.
        Font temp = ResourceManager.Instance.defaultChineseFont;

        // Each button prefab has a child named text whose TextMesh and MeshRenderer are both set.
        // The font's own material has to go on the renderer, or the glyphs will not come from the
        // new font's texture.
        m_thousandButtonPrefab = p_assetBundle.LoadAsset("HowManyPetalsThousand") as GameObject;
        m_thousandButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = temp;
        m_thousandButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = temp.material;

        m_hundredButtonPrefab = p_assetBundle.LoadAsset("HowManyPetalsHundred") as GameObject;
        m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = temp;
        m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = temp.material;

        m_tenButtonPrefab = p_assetBundle.LoadAsset("HowManyPetalsTen") as GameObject;
        m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = temp;
        m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = temp.material;

        m_oneButtonPrefab = p_assetBundle.LoadAsset("HowManyPetalsOne") as GameObject;
        m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = temp;
        m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = temp.material;

        // The petal prefab gets no font. Its colour children, such as White and Red, are used as
        // sprite sources by SetFlowerColorToAshen, PetalFlicker and OkRefresh, as well as being
        // the template for loose petals.
        m_petalPrefab = p_assetBundle.LoadAsset("Petal") as GameObject;

        // The four answer fields sit under the Text child. MouseDown, StartLine, MoveText and
        // SetTextColor find them by these exact names.
        m_figureButtonPrefab = p_assetBundle.LoadAsset("FigureButton") as GameObject;
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().font = temp;
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<MeshRenderer>().material = temp.material;

        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().font = temp;
        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<MeshRenderer>().material = temp.material;

        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().font = temp;
        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<MeshRenderer>().material = temp.material;

        m_figureButtonPrefab.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().font = temp;
        m_figureButtonPrefab.transform.Find("Text").Find("TextThousand").GetComponent<MeshRenderer>().material = temp.material;

        // The keypad keys are the children "0" to "9" under Purple. Their names are also the
        // digits entered by MouseDown.
        for (int i = 0; i < 10; i++)
        {
            m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = temp;
            m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = temp.material;
        }

        // This asset is only a carrier for the background sprite and is never instantiated.
        m_BK = p_assetBundle.LoadAsset("BK") as GameObject;
    }

    protected override void InitGameVariables()
    {
        // The level is read once per section. The value fixes the count range and digit limit for
        // every round drawn below.
        m_currentLevel = GameController.Instance.currentLevel;

        m_randomPetal = new int[m_maxTest];
        m_randomColor = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            int intTemp = 0;

            if (m_currentLevel == 0)
            {
                // The integer Random.Range excludes its upper bound, so level 0 gives 1..99, level
                // 1 gives 1..999 and level 2 gives 1..4999.
                intTemp = UnityEngine.Random.Range(1, 100);
            }
            else if (m_currentLevel == 1)
            {
                intTemp = UnityEngine.Random.Range(1, 1000);
            }
            if (m_currentLevel == 2)
            {
                intTemp = UnityEngine.Random.Range(1, 5000);
            }

            m_randomPetal[i] = intTemp;

            // When a value repeats the one just before it, i steps back and the slot is drawn
            // again. This keeps adjacent rounds from having the same count.
            if (i > 0)
            {
                if (m_randomPetal[i] == m_randomPetal[i - 1])
                {
                    i--;
                }
            }
            // The range is 0..4, which matches the five colour cases in InstantiatePetal and
            // OkRefresh.
            m_randomColor[i] = UnityEngine.Random.Range(0, 5); //设置花瓣颜色
        }

        // The digit limit follows the largest count per level: 99 needs 2 digits, 999 needs 3 and
        // 4999 needs 4.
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

        // This changes the scene background once per section, not once per round, since
        // InitGameVariables is called from Start only.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

	/// <summary>
	/// This builds one round: it clears m_isClick, makes a new petal parent and keypad, lays out
	/// the place buttons in a row at y = -0.4 in their grey idle look, hides places above the
	/// level, and scatters the petals. NewTest calls it again after destroying the previous round's
	/// objects.
	/// </summary>
	protected override void BuildSectionUI()
	{
        m_isClick = false;
        // A fresh empty object is made every round. It must exist before InstantiatePetal, which
        // parents each petal to it.
        m_petalParent = new GameObject("Parent");

        m_figureButton = Instantiate(m_figureButtonPrefab);

        m_hundredButton = Instantiate(m_hundredButtonPrefab);
        m_hundredButton.name = "Hundred";
        // The hundred button is the anchor at x = -1.5. The other three buttons are positioned
        // from its position and width.
        m_hundredButton.transform.position = new Vector3(-1.5f, -0.4f, 0);
        // The divider Line child is set 0.15 to the left of the button's left edge, at y = -0.32.
        // For a button 2 units wide at x = -1.5, that is -1.5 - 1 - 0.15 = -2.65.
        m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, -0.32f, 0);
        // The preview child is whitened before it is hidden. MovePetal and PetalCombining clone
        // this child, so every new bundle starts out white until it is accepted.
        SetFlowerColorToAshen(m_hundredButton.transform.Find("Branch").gameObject);
        // The preview child and the Indicate marker only show while the button is hovered or
        // pressed. MouseActions switches them on, and ShowFlowerExcept or an exit event switches
        // them off.
        m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);
        m_hundredButton.transform.Find("Indicate").gameObject.SetActive(false);
        m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

        m_tenButton = Instantiate(m_tenButtonPrefab);
        m_tenButton.name = "Ten";
        // The ten button sits to the right of the hundred button, edge to edge with a 0.3 gap. The
        // one button follows the same rule, and the thousand button is placed to the left.
        float addX = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
        // For example, with the hundred button 2 units wide and the ten button 1.6 wide, addX =
        // -1.5 + (2 + 1.6) / 2 + 0.3 = 0.6.
        m_tenButton.transform.position = new Vector3(addX, -0.4f, 0);
        m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, -0.32f, 0);
        SetFlowerColorToAshen(m_tenButton.transform.Find("Flower").gameObject);
        m_tenButton.transform.Find("Flower").gameObject.SetActive(false);
        m_tenButton.transform.Find("Indicate").gameObject.SetActive(false);
        m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

        m_oneButton = Instantiate(m_oneButtonPrefab);
        m_oneButton.name = "One";
        addX = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
        // The ten button's sprite is hidden only after its width has been used for the one
        // button's position. The hundred button's sprite is handled the same way once the thousand
        // button has been placed.
        m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
        m_oneButton.transform.position = new Vector3(addX, -0.4f, 0);
        m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, -0.32f, 0);
        SetFlowerColorToAshen(m_oneButton.transform.Find("Petal").gameObject);
        m_oneButton.transform.Find("Petal").gameObject.SetActive(false);
        m_oneButton.transform.Find("Indicate").gameObject.SetActive(false);
        m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        m_oneButton.GetComponent<SpriteRenderer>().enabled = false;

        m_thousandButton = Instantiate(m_thousandButtonPrefab);
        m_thousandButton.name = "Thousand";
        // The thousand button mirrors the rule to the left by subtracting the half widths and the
        // 0.3 gap from the hundred button's x.
        addX = m_hundredButton.transform.position.x - (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_thousandButton.GetComponent<Renderer>().bounds.size.x) / 2 - 0.3f;
        m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
        m_thousandButton.transform.position = new Vector3(addX, -0.4f, 0);
        m_thousandButton.transform.Find("Line").transform.position = new Vector3(m_thousandButton.transform.position.x - m_thousandButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, -0.32f, 0);
        SetFlowerColorToAshen(m_thousandButton.transform.Find("FlowerNursery").gameObject);
        m_thousandButton.transform.Find("FlowerNursery").gameObject.SetActive(false);
        m_thousandButton.transform.Find("Indicate").gameObject.SetActive(false);
        m_thousandButton.transform.Find("text").GetComponent<TextMesh>().text = "1000";
        m_thousandButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        m_thousandButton.GetComponent<SpriteRenderer>().enabled = false;
        m_thousandButton.transform.Find("sprite").gameObject.SetActive(false);

        // Level 0 shows ones and tens, level 1 adds hundreds and level 2 adds thousands.
        if (m_currentLevel < 1)
        {
            // The hidden buttons are deactivated, not destroyed, so the fields still point at live
            // objects during the round.
            m_hundredButton.SetActive(false);
        }
        if (m_currentLevel < 2)
        {
            m_thousandButton.SetActive(false);
        }

        // The keypad is a new clone each round, so the typed-digit count starts from zero to match
        // its empty fields.
        m_figureClickNum = 0;

        // For this section the player figure is shrunk to half size and placed in the lower left
        // corner.
        p_player.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        p_player.transform.position = new Vector3(-7f, -4.5f, 0f);

        // Petals are created last because InstantiatePetal parents them to m_petalParent, which
        // was made above.
        InstantiatePetal(m_randomPetal[m_currentTest]);
	}

    /// <summary>
    /// This receives every pointer event as a sender plus an event string: enter, exit, down or up.
    /// Place buttons use enter, exit and down. Keys under Purple use a hover path on desktop and an
    /// arm-on-press, enter-on-release path on tablets.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
	{
        // m_isClick stays set from the press on a place button until the bundle finishes. It is
        // cleared in ShowFlowerExcept, PetalCombining or PetalFlicker, so only one bundle moves at
        // a time.
        if (m_duringAnimation || m_isClick)
            return;

        // The base handler runs before p_blocked is tested, so the state it leaves is what the
        // test below sees.
        base.MouseActions(sender, eventString);

        if (p_blocked) // if blocked, exit function
		{
			return;
		}

        // Redo on press restarts the round through RedoCurrentTest. m_currentTest is not changed,
        // so the same count and colour come back.
        if (sender == this.p_redo && eventString == "down" && !m_isClick)
        {
            RedoCurrentTest();
        }

        // Dispatch is by object name. These four names are the ones BuildSectionUI gives the place
        // buttons.
        if (sender.name == "Hundred" || sender.name == "Ten" || sender.name == "One" || sender.name == "Thousand")
        {
            // Place buttons react only while loose petals remain. Without this, MovePetal would
            // index into an empty list.
            if (m_petalObject.Count > 0)
            {
                // Hovering shows the place's look: dark text, the button sprite, the Indicate
                // marker and the preview bundle for that place.
                if (eventString == "enter")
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
                        default:
                            break;
                    }
                }

                // While a bundle is moving, the m_isClick check at the top drops exit events. The
                // pressed button's highlight therefore stays on until ShowFlowerExcept resets it.
                if (eventString == "exit")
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
                        default:
                            break;
                    }
                }

                // A press shows the same look as hovering, so the result does not depend on an
                // enter event having come first.
                if (eventString == "down" && !m_isClick)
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
                        default:
                            break;
                    }
                    // This is set before MovePetal starts its tweens, so any event arriving while
                    // the petals are moving is dropped at the top of this method.
                    m_isClick = true;
                    // MovePetal starts the tweens. ShowFlowerExcept then decides whether the
                    // bundle is full or has to be returned.
                    MovePetal(sender);
                }
            }
        }


        // This is read again because the place-button branch above may have just set m_isClick.
        // That stops the same press from also reaching the keypad.
        if (m_duringAnimation || m_isClick == true)
        {
            return;
        }

        

        // The keys are the children of Purple on the keypad clone: digits 0 to 9, Return and Ok,
        // since MouseDown is only ever reached from here.
        if(sender.transform.parent != null && sender.transform.parent.name == "Purple")
        {
            // Desktop path: Enter lights up on hover and the key acts on press. Once the digit
            // limit is passed, presses are ignored.
            if(ResourceManager.Instance.isTablet == false)
            {
                if(eventString == "enter")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }

                if(eventString == "exit")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                }

                // Using <= rather than < lets Return and Ok through once the digit limit is
                // reached. MouseDown itself refuses any further digits.
                if(eventString == "down" && m_figureClickNum <= m_maxFigureClickNum)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    MouseDown(sender);
                }
            }
            else
            {
                // Tablet path: a press arms one key and lights it, sliding off that key disarms
                // it, and release enters it. A new press turns off the previous key's light, so
                // only one key is armed at a time. The digit limit is left to MouseDown.
                if(eventString == "down")
                {
                    if(m_iosClickObj)
                    {
                        m_iosClickObj.transform.Find("Enter").gameObject.SetActive(false);
                    }
                    m_iosClickObj = sender;
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }

                if(eventString == "exit")
                {
                    if(m_iosClickObj && m_iosClickObj == sender)
                    {
                        m_iosClickObj.transform.Find("Enter").gameObject.SetActive(false);
                        m_iosClickObj = null;
                    }
                }

                // On release, the armed key recorded at press time is entered, whichever key under
                // Purple sent the release.
                if(eventString == "up")
                {
                    if(m_iosClickObj)
                    {
                        m_iosClickObj.transform.Find("Enter").gameObject.SetActive(false);
                        MouseDown(m_iosClickObj);
                    }
                }
            }
        }
	}

    /// <summary>
    /// This applies one key to the four answer fields, which read thousand, hundred, ten, one from
    /// left to right. Return deletes the last digit, Ok starts the check, and any other key name is
    /// typed as a digit while the limit allows.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        // Return undoes one digit by shifting each field one place right, which is the reverse of
        // the digit entry below.
        if (sender.name == "Return")
        {
            // Return with no digits typed changes nothing, so the count cannot go below zero.
            if (m_figureClickNum > 0)
            {
                m_figureClickNum--;
                // Worked example: the fields "1, ", "2", "3", "4" become "", "1", "2", "3" after
                // one Return.
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;

                if (m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != string.Empty)
                {
                    // The thousands text has a comma suffix such as "1, ". Splitting on ','
                    // recovers just the digit before it is moved down into the hundreds field.
                    string[] numStr = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text.Split(',');
                    m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = numStr[0];
                }
                else
                {
                    // An empty thousands field copies an empty string down, which clears the
                    // hundreds field.
                    m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text;
                }
                m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
            }
        }
        else if (sender.name == "Ok")
        {
            // Ok is ignored until at least one digit has been typed.
            if (m_figureClickNum > 0)
            {
                // From here, input stays locked until NewTest clears this flag.
                m_duringAnimation = true;
                // Hiding the keys stops further entry, while the answer fields stay visible for
                // the check.
                m_figureButton.transform.Find("Purple").gameObject.SetActive(false);

                // Places that have bundles but no typed digit get a "0". This lets a place the
                // learner skipped be compared and shown as wrong, instead of being passed over by
                // the status choice in OkRefresh.
                if (m_composeThousandArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text == string.Empty)
                    m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = "0,";

                if (m_composeHundredArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
                    m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";

                if (m_composeTenArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
                    m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";

                // The answer text slides to x = 0, and OkRefresh runs only when this tween
                // completes.
                iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5, "oncomplete", "OkRefresh", "onCompleteTarget", this.gameObject));
            }
        }
        else if (m_figureClickNum < m_maxFigureClickNum)
        {
            // A leading zero is refused, so the first typed digit is always 1-9.
            if (m_figureClickNum == 0 && sender.name == "0")
                return;

            // Digits shift left as on a calculator, and the new digit lands in the ones field.
            // After typing 1, 2, 3, 4 the fields are Thousand "1, ", Hundred "2", Ten "3" and One
            // "4".
            m_figureClickNum++;
            // The thousands field first takes the old hundreds text. The comma suffix is added
            // only when that text is a digit, so an empty hundreds field leaves the thousands
            // field empty.
            m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
            if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty)
            {
                // The thousands field carries a ", " suffix. MoveText compares it literally with
                // the generated "N, " text, so the two formats must stay the same.
                m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text + ", ";
            }
            m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
            m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
            // The key's object name is the digit itself, so the name goes straight into the ones
            // field.
            m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
        }
    }

    /// <summary>
    /// This tears down one round and builds the next. RedoCurrentTest calls it, and as an override
    /// it can also be called by SectionManager. It destroys the buttons, the petal parent, the tip
    /// and the keypad, then empties every list before rebuilding.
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

        // "Obj" is the container OkRefresh builds for the coloured bundles, so it has to go before
        // the next round.
        if (GameObject.Find("Obj"))
            Destroy(GameObject.Find("Obj"));

        // Every list is emptied so the indexes and Pos slots of the next round start from zero.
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

        // This is cleared only after the UI is rebuilt, so no input gets through during the
        // teardown.
        m_duringAnimation = false;
    }

    /// <summary>
    /// This clears the correct flag and rebuilds without changing m_currentTest, so the same round
    /// starts over.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Finish ends a round. Success advances the round index and reports the progress fraction;
    /// failure reports through the player and status bar only.
    /// </summary>
    private void Finish()
    {
        // This blocks input until NewTest clears it.
        m_duringAnimation = true;
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            // This runs only after a correct round, so the progress fraction counts finished
            // rounds. For example, after the 3rd correct round it is 3/7 ≈ 0.43.
            float roundPercent = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(roundPercent);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// This has two passes. While loose petals remain, it bundles them automatically and then
    /// restarts itself. Once none remain, it colours every bundle, pads the answer zeros, picks the
    /// first place to check and hands over to SetAlpha.
    /// </summary>
    private IEnumerator OkRefresh()
    {
        // This branch runs once every petal has been bundled, either by the learner or by the
        // auto-bundling branch below.
        if (m_petalObject.Count < 1)
        {
            // The colour name is the child name used both on loose petals and on the bundle slots.
            string color = string.Empty;
            // Level 0 uses the round's random colour and higher levels always use Pink. This must
            // match the choice in InstantiatePetal so the bundles get the same colour as the loose
            // petals.
            if (m_currentLevel < 1)
            {
                switch (m_randomColor[m_currentTest])
                {
                    case 0:
                        color = "Yellow";
                        break;
                    case 1:
                        color = "Blue";
                        break;
                    case 2:
                        color = "Orange";
                        break;
                    case 3:
                        color = "Pink";
                        break;
                    case 4:
                        color = "Purple";
                        break;
                    default:
                        break;
                }
            }
            else
                color = "Pink";

            // A fresh root collects every bundle before the place buttons are destroyed below.
            // Without this re-parenting the bundles, being children of the buttons, would be
            // destroyed with them. NewTest later finds this root by name.
            GameObject Obj = new GameObject("Obj");

            // Each bundle slot takes the sprite of one loose petal, which is then destroyed. This
            // relies on the petal list holding exactly 1000 petals per thousand bundle, in slot
            // order.
            for (int i = 0; i < m_composeThousandArray.Count; i++)
            {
                m_composeThousandArray[i].transform.SetParent(Obj.transform);
                // The slot paths follow Branch1..10, then Flower1..10, then 1..10. That is 10 × 10
                // × 10 = 1000 slots for each thousand bundle.
                for (int j = 1; j < 11; j++)
                {
                    for (int k = 1; k < 11; k++)
                    {
                        for (int h = 1; h < 11; h++)
                        {
                            m_composeThousandArray[i].transform.Find("Branch" + j.ToString()).
                                Find("Flower" + k.ToString()).Find(h.ToString()).GetComponent<SpriteRenderer>().sprite =
                                m_composeThousandPetalArray[0].transform.Find(color).GetComponent<SpriteRenderer>().sprite;
                            // Index 0 is consumed each time, so the list is used as a queue in the
                            // order the petals were added.
                            Destroy(m_composeThousandPetalArray[0]);
                            m_composeThousandPetalArray.Remove(m_composeThousandPetalArray[0]);
                            
                        }
                    }
                }
            }


            for (int i = 0; i < m_composeHundredArray.Count; i++)
            {
                m_composeHundredArray[i].transform.SetParent(Obj.transform);
                for (int j = 1; j < 11; j++)
                {
                    for (int k = 1; k < 11; k++)
                    {
                        // A hundred bundle has Flower1..10 with slots 1..10 inside each, 100 slots
                        // in all.
                        m_composeHundredArray[i].transform.Find("Flower" + j.ToString()).
                            Find(k.ToString()).GetComponent<SpriteRenderer>().sprite =
                            m_composeHundredPetalArray[0].transform.Find(color).GetComponent<SpriteRenderer>().sprite;
                        Destroy(m_composeHundredPetalArray[0]);
                        m_composeHundredPetalArray.Remove(m_composeHundredPetalArray[0]);
                    }
                }
            }

            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.SetParent(Obj.transform);
                for (int j = 1; j < 11; j++)
                {
                    // A ten bundle has ten slots named 1 to 10 directly under it.
                    m_composeTenArray[i].transform.Find(j.ToString()).
                            GetComponent<SpriteRenderer>().sprite =
                            m_composeTenPetalArray[0].transform.Find(color).GetComponent<SpriteRenderer>().sprite;
                    Destroy(m_composeTenPetalArray[0]);
                    m_composeTenPetalArray.Remove(m_composeTenPetalArray[0]);
                }
            }

            // Ones keep their own prefab, so only the colour child is switched on and White is
            // hidden. The matching loose petal is then dropped.
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.SetParent(Obj.transform);
                // Ones bundles are created inactive both in MovePetal and in the automatic pass,
                // and this is where they are first shown.
                m_composeOneArray[i].SetActive(true);
                m_composeOneArray[i].transform.Find(color).gameObject.SetActive(true);
                m_composeOneArray[i].transform.Find("White").gameObject.SetActive(false);
                Destroy(m_composeOnePetalArray[0]);
                m_composeOnePetalArray.Remove(m_composeOnePetalArray[0]);
            }

            // This repeats the zero padding from Ok. It covers places that only got bundles from
            // the automatic pass, which runs after Ok was pressed.
            if (m_composeThousandArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text == string.Empty)
                m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = "0,";
            if (m_composeHundredArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
                m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
            if (m_composeTenArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";

            // The check starts at the highest place the learner typed in. A typed thousands digit
            // means the check begins at Thousand.
            if (m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != string.Empty)
            {
                m_status = "Thousand";
            }
            else if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty)
            {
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

            // From here on the place buttons are gone. The later check steps work only on the
            // bundle lists, the keypad's answer fields and the tip text.
            Destroy(m_thousandButton);
            Destroy(m_hundredButton);
            Destroy(m_tenButton);
            Destroy(m_oneButton);
            Destroy(m_petalParent);

            // SetAlpha dims the places below the current one, and then starts the first line
            // animation.
            SetAlpha();
        }
        else
        {
            // Any petals still loose when Ok is pressed are bundled automatically, largest place
            // first. With 2347 left over, this makes 2 thousands, 3 hundreds, 4 tens and 7 ones.
            int loop = m_petalObject.Count / 1000;
            GameObject tempIset;
            int j;
            int tempNum;
            for (int k = 0; k < loop; k++)
            {
                // The hidden bundle is cloned from the thousand button's preview child and placed
                // at the next Pos slot, as MovePetal does. Here at least 1000 petals are known to
                // remain.
                tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
                m_composeThousandArray.Add(tempIset);
                tempIset.transform.SetParent(m_thousandButton.transform);
                tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
                tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
                tempIset.SetActive(false);
                j = 0;
                tempNum = 0;
                for (int l = 1; l <= 10; l++)
                {
                    for (int i = 0; i < 100; i++)
                    {
                        j = i / 10 + 1;
                        // tempNum is the petal's flat index, and branch l covers indexes (l-1)*100
                        // up to (l-1)*100+99. For l = 3 and i = 45 it is 245, which goes to
                        // Branch3, Flower5, slot 6.
                        tempNum = i + (l - 1) * 100;
                        if (m_petalObject.Count > tempNum)
                        {
                            tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                            iTween.MoveTo(m_petalObject[i + (l - 1) * 100], iTween.Hash(
                            "x", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).position.x,
                            "y", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).position.y,
                            "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_petalObject[i + (l - 1) * 100], iTween.Hash(
                                "x", tempIset.transform.Find("Branch" + l.ToString()).
                                Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                "y", tempIset.transform.Find("Branch" + l.ToString()).
                                Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                            "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_petalObject[i + (l - 1) * 100], iTween.Hash(
                                "z", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                        }
                    }
                    // The short yield after each branch of 100 tweens spreads the work over
                    // frames.
                    yield return new WaitForSeconds(0.0005f);
                }
                // The wait outlasts the 0.5 s tweens, so the petals have landed before the bundle
                // turns green.
                yield return new WaitForSeconds(0.6f);

                m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
                m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);

                for (int h = 1; h <= 10; h++)
                {
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + h.ToString()).
                        Find("GrayBranch").gameObject.SetActive(false);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + h.ToString()).
                        Find("RedBranch").gameObject.SetActive(false);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + h.ToString()).
                        Find("GreenBranch").gameObject.SetActive(true);
                } 
                // The first 1000 loose petals are the ones just tweened. They move to the
                // thousands petal list, and their saved transforms are dropped at the same index.
                for (int i = 0; i < 1000; i++)
                {
                    m_composeThousandPetalArray.Add(m_petalObject[0]);
                    m_petalObject.Remove(m_petalObject[0]);
                    m_petalPos.Remove(m_petalPos[0]);
                    m_petalRotation.Remove(m_petalRotation[0]);
                    m_petalScale.Remove(m_petalScale[0]);
                }
                m_composeThousandArray[m_composeThousandArray.Count - 1].SetActive(true);
            }
            
            // Count is re-read after the thousands loop has removed its petals. So the modulo
            // works on what is left: 1347 % 1000 / 100 gives 3.
            int loop1 = m_petalObject.Count % 1000 / 100;
            for (int k = 0; k < loop1; k++)
            {
                // loop1 was computed so that at least 100 petals remain for each hundred bundle.
                // That is why, unlike MovePetal, this pass has no empty-slot check.
                tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
                m_composeHundredArray.Add(tempIset);
                tempIset.transform.SetParent(m_hundredButton.transform);
                tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
                tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
                // The slot's scale is read with it detached, so it reflects the slot's world size.
                // Every petal is then tweened to that scale.
                GameObject tp = tempIset.transform.Find("Flower1").Find("1").gameObject;
                tp.transform.SetParent(null);
                float scaleX = tp.transform.localScale.x;
                float scaleY = tp.transform.localScale.y;
                tp.transform.SetParent(tempIset.transform.Find("Flower1"));
                tempIset.SetActive(false);
                j = 0;
                for (int i = 0; i < 100; i++)
                {
                    j = i / 10 + 1;
                    iTween.MoveTo(m_petalObject[i], iTween.Hash(
                        "x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.x,
                        "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.y,
                        "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_petalObject[i], iTween.Hash(
                        "x", scaleX,
                        "y", scaleY,
                        "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_petalObject[i], iTween.Hash(
                        "z", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                }

                yield return new WaitForSeconds(0.5f);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
                for (int i = 0; i < 100; i++)
                {
                    m_composeHundredPetalArray.Add(m_petalObject[0]);
                    m_petalObject.Remove(m_petalObject[0]);
                    m_petalPos.Remove(m_petalPos[0]);
                    m_petalRotation.Remove(m_petalRotation[0]);
                    m_petalScale.Remove(m_petalScale[0]);
                }
                m_composeHundredArray[m_composeHundredArray.Count - 1].SetActive(true);
                // Reaching ten hundreds merges them into a thousand first. Yielding on
                // StartCoroutine waits until that merge is done before the next hundred is built.
                if (m_composeHundredArray.Count >= 10)
                {
                    yield return StartCoroutine(PetalCombining(m_hundredButton));
                }
            }

            // The result is the tens digit of what is left, for example 47 % 100 / 10 = 4.
            int loop2 = m_petalObject.Count % 100 / 10;
            for (int k = 0; k < loop2; k++)
            {
                tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);
                m_composeTenArray.Add(tempIset);
                tempIset.transform.SetParent(m_tenButton.transform);
                tempIset.transform.localScale = m_tenButton.transform.Find("Flower").localScale;
                tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count.ToString()).position;
                GameObject tp = tempIset.transform.Find("1").gameObject;
                tp.transform.SetParent(null);
                float scaleX = tp.transform.localScale.x;
                float scaleY = tp.transform.localScale.y;
                tp.transform.SetParent(tempIset.transform);
                tempIset.SetActive(false);
                for (int i = 0; i < 10; i++)
                {
                    iTween.MoveTo(m_petalObject[i], iTween.Hash(
                        "x", tempIset.transform.Find((i + 1).ToString()).position.x,
                        "y", tempIset.transform.Find((i + 1).ToString()).position.y,
                        "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_petalObject[i], iTween.Hash(
                        "x", scaleX,
                        "y", scaleY,
                        "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_petalObject[i], iTween.Hash(
                        "z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                yield return new WaitForSeconds(0.5f);
                m_composeTenArray[m_composeTenArray.Count - 1].SetActive(true);
                m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
                for (int i = 0; i < 10; i++)
                {
                    m_composeTenPetalArray.Add(m_petalObject[0]);
                    m_petalObject.Remove(m_petalObject[0]);
                    m_petalPos.Remove(m_petalPos[0]);
                    m_petalRotation.Remove(m_petalRotation[0]);
                    m_petalScale.Remove(m_petalScale[0]);
                }
                if (m_composeTenArray.Count >= 10)
                {
                    // Unlike the hundreds and ones, this merge is not awaited. The loop goes on
                    // after a fixed 0.6 s.
                    StartCoroutine(PetalCombining(m_tenButton));
                    yield return new WaitForSeconds(0.6f);
                }
            }

            // This is the ones left over, for example 7 out of 2347. Each one moves singly from
            // index 0, with a 0.5 s wait before it is removed from the four lists.
            int loop3 = m_petalObject.Count % 10;
            for (int k = 0; k < loop3; k++)
            {
                tempIset = Instantiate(m_oneButton.transform.Find("Petal").gameObject);
                tempIset.SetActive(false);
                m_composeOneArray.Add(tempIset);
                tempIset.transform.SetParent(m_oneButton.transform);
                tempIset.transform.localScale = m_oneButton.transform.Find("Petal").localScale;
                tempIset.transform.position = m_oneButton.transform.Find("Pos" + m_composeOneArray.Count.ToString()).position;
                iTween.MoveTo(m_petalObject[0], iTween.Hash(
                    "x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x,
                    "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y,
                    "easeType", "linear", "time", 0.5));
                iTween.ScaleTo(m_petalObject[0], iTween.Hash(
                    "x", tempIset.transform.localScale.x,
                    "y", tempIset.transform.localScale.y,
                    "easeType", "linear", "time", 0.5));
                iTween.RotateTo(m_petalObject[0], iTween.Hash(
                    "z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.5f);
                m_composeOnePetalArray.Add(m_petalObject[0]);
                m_petalObject.Remove(m_petalObject[0]);
                m_petalPos.Remove(m_petalPos[0]);
                m_petalRotation.Remove(m_petalRotation[0]);
                m_petalScale.Remove(m_petalScale[0]);
                if (m_composeOneArray.Count >= 10)
                {
                    // Ten ones are merged into a ten here and awaited, so a cascade up to hundreds
                    // or thousands is finished before the next one is placed.
                    yield return StartCoroutine(PetalCombining(m_oneButton));
                }
            }
            // The pause lets the last tweens settle before the second pass colours the bundles.
            yield return new WaitForSeconds(0.5f);
            // The method re-enters itself. With no petals left, the next pass takes the first
            // branch: it colours the bundles and starts the digit check.
            StartCoroutine(OkRefresh());
        }
    }
    //隐藏杂色花
    private void SetAlpha()
    {
        // Places below the current one are dimmed to alpha 0.5 and then restored in StartLoopPetal
        // as each comes up.
        if (m_status == "Thousand")
        {
            // A Thousand start dims every lower place. For each hundred that means the stem, each
            // flower's Yellow centre and all 100 petal slots.
            for (int i = 0; i < m_composeHundredArray.Count; i++)
            {
                m_composeHundredArray[i].transform.Find("GreenBranch").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                for (int j = 1; j < 11; j++)
                {
                    m_composeHundredArray[i].transform.Find("Flower" + j.ToString()).Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                    for (int k = 1; k < 11; k++)
                    {
                        m_composeHundredArray[i].transform.Find("Flower" + j.ToString()).Find(k.ToString()).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                    }
                }
            }
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                for (int j = 1; j < 11; j++)
                {
                    m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                }
            }
            // All five colour children of each ones bundle are dimmed. Only one of them is active,
            // and which one depends on the round's colour.
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        else if (m_status == "Hundred")
        {
            // A Hundred start dims the tens and ones in the same way.
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                for (int j = 1; j < 11; j++)
                {
                    m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                }
            }
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        else if (m_status == "Ten")
        {
            // The tens are kept at full alpha when the check starts at Ten, since they are the
            // current place.
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                for (int j = 1; j < 11; j++)
                {
                    m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                }
            }
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        // This is reached for every starting place. A One start dims nothing and goes straight to
        // centring.
        StartLoopPetal();
    }

    /// <summary>
    /// This is the entry for each place's check. SetAlpha calls it for the first place, and the
    /// timer tween in SetTextColor calls it for each later one. It restores full alpha for the
    /// current place and centres that place's bundles.
    /// </summary>
    private void StartLoopPetal()
    {
        if (m_status == "Thousand")
        {
            // Thousands are never dimmed, so they only need centring.
            PetalMoveCentre(m_composeThousandArray, 1.5f);
        }
        else if (m_status == "Hundred")
        {
            // The hundreds are set back to full alpha here because a Thousand pass dimmed them.
            for (int j = 0; j < m_composeHundredArray.Count; j++)
            {
                m_composeHundredArray[j].transform.Find("GreenBranch").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                for (int k = 1; k < 11; k++)
                {
                    m_composeHundredArray[j].transform.Find("Flower" + k.ToString()).Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    for (int l = 1; l < 11; l++)
                    {
                        m_composeHundredArray[j].transform.Find("Flower" + k.ToString()).Find(l.ToString()).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    }
                }
            }
            PetalMoveCentre(m_composeHundredArray, 1.5f);
        }
        else if (m_status == "Ten")
        {
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                for (int j = 1; j < 11; j++)
                {
                    m_composeTenArray[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
            }
            // The bundle spacing is 1.5 for thousands and hundreds, 1.4 for tens and 0.7 for ones.
            PetalMoveCentre(m_composeTenArray, 1.4f);
        }
        else if (m_status == "One")
        {
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Pink").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeOneArray[i].transform.Find("Yellow").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeOneArray[i].transform.Find("Orange").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeOneArray[i].transform.Find("Blue").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeOneArray[i].transform.Find("Purple").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            PetalMoveCentre(m_composeOneArray, 0.7f);
        }
    }

    /// <summary>
    /// A place with no bundles still runs through this path. The list is empty, so no bundle moves,
    /// but the timer still calls StartLine, where the tip shows 0 for that place and is compared
    /// with the typed digit.
    /// </summary>
    private void PetalMoveCentre(List<GameObject> temp, float distance)
    {
        // The bundles are centred on x = 0. For 3 bundles with a spacing of 1.4, lastPos is -1.4,
        // giving -1.4, 0 and 1.4.
        float lastPos = 0 - (temp.Count - 1) * distance / 2;
        for (int i = 0; i < temp.Count; i++)
        {
            iTween.MoveTo(temp[i], iTween.Hash(
                "x", lastPos + i * distance,
                "y", 0f,
                "easeType", "linear", "time", 0.5));
        }
        // This is a tween with only a time on this object, used as a 0.5 s timer so StartLine runs
        // after the bundles arrive.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLine", "onCompleteTarget", this.gameObject));
        
    }
    
    /// <summary>
    /// This draws a line from each bundle of the current place to that place's digit on a tip
    /// raised above the answer. It then fades the digit in, pauses and hands over to RemoveLines.
    /// </summary>
    IEnumerator StartLine()
    {
        if(m_status == "Thousand")
        {
            // The tip text is a clone of the answer text and is raised to y = 2. It shows the
            // count of the current place followed by zeros, for example "3" "0" "0" for three
            // hundreds.
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = m_composeThousandArray.Count.ToString() + ", ";//千
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";//十
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            // Unlike the other places, the thousands tip is fully visible at once. Its padding
            // digits are dimmed later, once the lines have arrived.
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);//色
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);//色
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);//色
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);//色
            // This assigns the bundle list itself, not a copy. Clearing m_lineStartPos in
            // RemoveLines or NewTest also empties m_composeThousandArray.
            m_lineStartPos = m_composeThousandArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                // There is one marker object per bundle, named EndPos plus its index. It starts at
                // the bundle and is tweened toward the digit, and the line's end follows it.
                GameObject tp = new GameObject("EndPos" + i);
                // X1 stays 0, so the only offset applied is the vertical one.
                float X1 = 0f;
                float Y1 = 0f;
                // Lines for thousands start at the middle of the Green sprite's height above the
                // bundle. drawBundleLines adds the same offset at its start points.
                Y1 = m_composeThousandArray[0].transform.Find("Green").GetComponent<Renderer>().bounds.size.y / 2;
                tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x + X1, m_lineStartPos[i].transform.position.y + Y1, 0);
                m_lineEndPos.Add(tp);
            }
        }
        if (m_status == "Hundred")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            // The digits start invisible with alpha 0 and appear after the lines have travelled.
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            // This shares the list with m_composeHundredArray, so clearing one clears the other.
            m_lineStartPos = m_composeHundredArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                // Hundred lines start at the bundle's own position, with no offset.
                tp.transform.position = m_lineStartPos[i].transform.position;
                m_lineEndPos.Add(tp);
            }
        }
        if (m_status == "Ten")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            // This shares the list with m_composeTenArray, so clearing one clears the other.
            m_lineStartPos = m_composeTenArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                tp.transform.position = m_lineStartPos[i].transform.position;
                m_lineEndPos.Add(tp);
            }
        }
        if (m_status == "One")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            // This shares the list with m_composeOneArray, so clearing one clears the other.
            m_lineStartPos = m_composeOneArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                float X1 = 0f;
                float Y1 = 0f;
                // Lines for ones start one White height above each petal, which matches the Y1
                // offset in drawBundleLines.
                Y1 = m_composeOneArray[0].transform.Find("White").GetComponent<Renderer>().bounds.size.y;
                tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x + X1, m_lineStartPos[i].transform.position.y + Y1, 0);
                m_lineEndPos.Add(tp);
            }
        }
        // If this place has no bundles there are no markers, so drawing and the 0.5 s wait are
        // skipped and the digit appears at once.
        if (m_lineEndPos.Count > 0)
        {
            // From here Update redraws the lines every frame. The lines follow the end markers
            // while those are tweened toward the digit.
            m_isDrawLine = true;

            for (int i = 0; i < m_lineEndPos.Count; i++)
            {
                if (m_status == "One")
                {
                    // Ones lines end 0.5 below the tip, at the x of the TextOne digit.
                    iTween.MoveTo(m_lineEndPos[i], iTween.Hash(
                    "x", m_tipsText.transform.Find("TextOne").position.x,
                    "y", m_tipsText.transform.position.y - 0.5f,
                    "easeType", "linear", "time", 0.8));
                }
                else
                {
                    // Every place except the ones points at the TextTen field of the tip text.
                    iTween.MoveTo(m_lineEndPos[i], iTween.Hash(
                    "x", m_tipsText.transform.Find("TextTen").position.x,
                    "y", m_tipsText.transform.position.y - 0.5f,
                    "easeType", "linear", "time", 0.8));
                }
            }
            // This wait is shorter than the 0.8 s marker tweens, so the digit fades in while the
            // lines are still travelling.
            yield return new WaitForSeconds(0.5f);
        }              

        if (m_status == "Thousand")
        {
            // The thousands digit is set to full colour again, and the three padding zeros drop to
            // half alpha.
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);//色
            // The current place is shown at full alpha and the padding zeros at half alpha (127).
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);//色
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);//色
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);//色
        }
        if (m_status == "Hundred")
        {
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);//色
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);//色
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);//色
        }
        if (m_status == "Ten")
        {
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);//色
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);//色
        }
        if (m_status == "One")
        {
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);//色
        }
        // The lines stay for 1 s before they and the bundles are removed.
        yield return new WaitForSeconds(1.0f); 
        // RemoveLines is called directly once the pause ends, not through a tween.
        RemoveLines();
    }

    private void RemoveLines()
    {
        m_isDrawLine = false;
        // Drawing must stop before the lines are destroyed. Otherwise Update would rebuild them
        // from markers that are about to be destroyed.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        // Only the current place's bundles are destroyed. Bundles of the lower places remain for
        // their own checks.
        switch (m_status)
        {
            case "Thousand":
                for (int i = 0; i < m_composeThousandArray.Count; i++)
                {
                    Destroy(m_composeThousandArray[i]);
                    // End markers were made one per bundle, so the same index covers both lists.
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
            default:
                break;
        }
        // m_lineStartPos refers to the compose list of the current status. This clear is a second
        // clear of that same list, which the switch has already emptied.
        m_lineStartPos.Clear();
        // The markers were already destroyed in the switch, and this only drops the references.
        m_lineEndPos.Clear();

        // The tip drops to 0.8 below the answer text. When it arrives, MoveText compares the
        // digits.
        iTween.MoveTo(m_tipsText, iTween.Hash(
                    "y", m_figureButton.transform.Find("Text").transform.position.y - 0.8f,
                    "easeType", "linear", "time", 0.5, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// This compares the tip digit of the current place with the typed field of the same place. A
    /// match drops the tip digit into the answer and continues in SetTextColor. A mismatch turns
    /// the tip red from this place down, moves the beacon there and ends the round as failed
    /// through End.
    /// </summary>
    private void MoveText()
    {
        switch(m_status)
        {
            case "Thousand":
                // The comparison is of strings. The tip's "N, " and a typed thousands digit with
                // its ", " suffix have to match exactly.
                if (m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextThousand").gameObject, iTween.Hash(
                        "y", m_figureButton.transform.Find("Text").Find("TextThousand").transform.position.y,
                        "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    // The beacon is moved to the wrong digit, then the tip drops off screen and
                    // the round ends as a failure.
                    p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextThousand").position.x, 0, 0);
                    iTween.MoveTo(m_tipsText, iTween.Hash(
                        "y", -5f,
                        "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "Hundred":
                // The tip digit is the number of hundred bundles as text, for example "3", and it
                // is compared with the single typed character.
                if (m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextHundred").gameObject, iTween.Hash(
                        "y", m_figureButton.transform.Find("Text").Find("TextHundred").transform.position.y,
                        "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextHundred").position.x, 0, 0);
                    iTween.MoveTo(m_tipsText, iTween.Hash(
                        "y", -5f,
                        "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "Ten":
                if (m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextTen").gameObject, iTween.Hash(
                        "y", m_figureButton.transform.Find("Text").Find("TextTen").transform.position.y,
                        "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextTen").position.x, 0, 0);
                    iTween.MoveTo(m_tipsText, iTween.Hash(
                        "y", -5f,
                        "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "One":
                if (m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextOne").gameObject, iTween.Hash(
                        "y", m_figureButton.transform.Find("Text").Find("TextOne").transform.position.y,
                        "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextOne").position.x, 0, 0);
                    iTween.MoveTo(m_tipsText, iTween.Hash(
                        "y", -5f,
                        "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// This is the failure exit, reached when the red tip finishes dropping off screen in MoveText.
    /// </summary>
    private void End()
    {
        m_currentTestIsCorrect = false;
        Finish();
    }
    /// <summary>
    /// This is reached after a matching tip digit has dropped into place. It marks that answer
    /// field, discards the tip, moves m_status down one place and restarts the loop through
    /// StartLoopPetal after a 0.5 s timer. At the ones place it ends the round as correct instead.
    /// </summary>
    private void SetTextColor()
    {
        switch (m_status)
        {
            case "Thousand":
                // The correct digit turns dark green. The check then moves one place down, after a
                // 0.5 s timer tween.
                m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "Hundred";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "Hundred":
                m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "Ten";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "Ten":
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "One";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "One":
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                // Only a correct ones digit ends the round as correct. Every earlier place has to
                // pass first.
                m_currentTestIsCorrect = true;
                Finish();
                break;
            default:
                break;
        }
    }
    //设置花朵杂色
    private void SetFlowerColorToAshen(GameObject temp)
    {
        // This whitens a preview bundle according to its object name: Petal, Flower, Branch or
        // FlowerNursery. Any other name only gets the white sprite on its own renderer.
        switch (temp.name)
        {
            case "Petal":
                    // For a single petal the White layer is switched on. OkRefresh later turns
                    // White off and the round's colour on.
                    temp.transform.Find("White").gameObject.SetActive(true);
                    // The White children are recorded in m_whitePetal. This list is never read in
                    // the shown code.
                    m_whitePetal.Add(temp.transform.Find("White").gameObject);
                break;
            case "Flower":
                    // For Flower, the yellow centre is hidden and all ten slots get the petal
                    // prefab's White sprite.
                    temp.transform.Find("Yellow").gameObject.SetActive(false);
                    for (int i = 0; i < 10; i++)
                    {
                        temp.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                        m_whitePetal.Add(temp.transform.Find((i + 1).ToString()).gameObject);
                    }
                break;
            case "Branch":
                    // For Branch, the grey stem is shown, the green stem is hidden, and each of
                    // the ten flowers is whitened, 100 slots in all.
                    temp.transform.Find("GrayBranch").gameObject.SetActive(true);
                    temp.transform.Find("GreenBranch").gameObject.SetActive(false);
                    for (int i = 0; i < 10; i++)
                    {
                        temp.transform.Find("Flower" + (i + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
                        for (int j = 0; j < 10; j++)
                        {
                            temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                            m_whitePetal.Add(temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).gameObject);
                        }
                    }
                    break;
            case "FlowerNursery":
                    // For FlowerNursery, the same steps are applied to each of the ten branches,
                    // whitening 1000 slots.
                    temp.transform.Find("White").gameObject.SetActive(true);
                    temp.transform.Find("Green").gameObject.SetActive(false);
                    for (int j = 0; j < 10; j++)
                    {
                        temp.transform.Find("Branch" + (j + 1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
                        temp.transform.Find("Branch" + (j + 1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
                        for (int i = 0; i < 10; i++)
                        {
                            temp.transform.Find("Branch" + (j + 1).ToString()).Find("Flower" + (i + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
                            for (int k = 0; k < 10; k++)
                            {
                                temp.transform.Find("Branch" + (j + 1).ToString()).Find("Flower" + (i + 1).ToString()).Find((k + 1).ToString()).GetComponent<SpriteRenderer>().sprite
                                = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                                m_whitePetal.Add(temp.transform.Find("Branch" + (j + 1).ToString()).Find("Flower" + (i + 1).ToString()).Find((k + 1).ToString()).gameObject);
                            }
                        }
                    }
                    break;
            default:
                temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                break;
        }
    }
    //实例花瓣
    private void InstantiatePetal(int petalNum)
    {
        // This creates petalNum loose petals. Each shows only the round's colour, gets a random
        // tilt and is scattered in a heap centred on x = 0 near y = -5. Each one is recorded in
        // the four parallel lists that bundling and PetalFlicker rely on.
        int tempNum = petalNum;
        GameObject tempIset;
        // tempg counts petals within a group of 100 and chooses the heap row. It wraps back after
        // 100, so every group of 100 is laid out as the same tiered heap.
        int tempg = 0;

        for (int i = 0; i < petalNum; i++)
        {
            tempIset = Instantiate(m_petalPrefab);
            SpriteRenderer temp = tempIset.transform.Find("Yellow").GetComponent<SpriteRenderer>();
            // Each colour layer is raised by one, which keeps loose petals drawn above the button
            // art.
            temp.sortingOrder = temp.sortingOrder + 1;
            SpriteRenderer temp2 = tempIset.transform.Find("Blue").GetComponent<SpriteRenderer>();
            temp2.sortingOrder = temp2.sortingOrder + 1;
            SpriteRenderer temp3 = tempIset.transform.Find("Orange").GetComponent<SpriteRenderer>();
            temp3.sortingOrder = temp3.sortingOrder + 1;
            SpriteRenderer temp4 = tempIset.transform.Find("Pink").GetComponent<SpriteRenderer>();
            temp4.sortingOrder = temp4.sortingOrder + 1;
            SpriteRenderer temp5 = tempIset.transform.Find("Red").GetComponent<SpriteRenderer>();
            temp5.sortingOrder = temp5.sortingOrder + 1;
            SpriteRenderer temp6 = tempIset.transform.Find("Purple").GetComponent<SpriteRenderer>();
            temp6.sortingOrder = temp6.sortingOrder + 1;
            SpriteRenderer temp7 = tempIset.transform.Find("Gray").GetComponent<SpriteRenderer>();
            temp7.sortingOrder = temp7.sortingOrder + 1;
            SpriteRenderer temp8 = tempIset.transform.Find("White").GetComponent<SpriteRenderer>();
            temp8.sortingOrder = temp8.sortingOrder + 1;
            // All colour layers are hidden first, so that exactly one can be shown below.
            tempIset.transform.Find("Yellow").gameObject.SetActive(false);
            tempIset.transform.Find("Blue").gameObject.SetActive(false);
            tempIset.transform.Find("Orange").gameObject.SetActive(false);
            tempIset.transform.Find("Pink").gameObject.SetActive(false);
            tempIset.transform.Find("Red").gameObject.SetActive(false);
            tempIset.transform.Find("Purple").gameObject.SetActive(false);
            tempIset.transform.Find("Gray").gameObject.SetActive(false);
            tempIset.transform.Find("White").gameObject.SetActive(false);
            //花瓣ID
            if (tempg == 100)
                tempg = 0;
            string color = string.Empty;
            if (m_currentLevel < 1)
            {
                switch (m_randomColor[m_currentTest])
                {
                    case 0:
                        color = "Yellow";
                        break;
                    case 1:
                        color = "Blue";
                        break;
                    case 2:
                        color = "Orange";
                        break;
                    case 3:
                        color = "Pink";
                        break;
                    case 4:
                        color = "Purple";
                        break;
                    default:
                        break;
                }
            }
            else
                color = "Pink";

            // Only the round's colour layer is left visible. At levels above 0 this is always
            // Pink.
            tempIset.transform.Find(color).gameObject.SetActive(true);
            tempg = tempg + 1;
            // The name is the digit sum of the petal's one-based index, for example i = 24 gives
            // 25 and so 2 + 5 = 7. Other code may look petals up by this name, so keep the formula
            // as it is.
            tempIset.name = ((i + 1) / 10 + (i + 1) % 10).ToString();
            // The tilt is random between -90 and 90 degrees. PetalFlicker restores this exact
            // angle from m_petalRotation.
            tempIset.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
            tempIset.transform.localScale = new Vector3(0.25f, 0.25f, 0);
            // Counts of 1000 or more use smaller petals so that the pile stays on screen.
            if(petalNum > 999)
            {
                tempIset.transform.localScale = new Vector3(0.2f, 0.2f, 0);
            }
            // The first petal always sits at (0, -5), the centre of the pile.
            if (i == 0)
            {
                tempIset.transform.position = new Vector3(0, -5, 0);
            }
            else
            {
                // tempNum is the total count, so the spread depends on the size of the pile: ±0.9
                // for fewer than 10, ±2 for fewer than 100 and ±4 otherwise.
                if (tempNum < 10)
                {
                    // For fewer than 10 petals, rows are chosen by index: 1 to 4 sit at y -5.5, 5
                    // to 7 at -5.3 and 8 to 9 at -5.1. Each row is narrower than the one before.
                    if (i < 5)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-0.9f, 0.9f), -5.5f + UnityEngine.Random.Range(0.0f, 0.0f), 0);
                    }
                    else if (i < 8)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-0.6f, 0.6f), -5.3f + UnityEngine.Random.Range(0.0f, 0.0f), 0);
                    }
                    else
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), -5.1f + UnityEngine.Random.Range(0.0f, 0.0f), 0);
                    }
                }
                else if (tempNum < 100)
                {
                    // tempg runs from 1 to 100 within each group, so the rows hold 29, 25, 20, 15,
                    // 5 and 6 petals. They rise from y -5.5 to -4.2, each with ±0.2 jitter, and
                    // narrow as they rise.
                    if (tempg < 30)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-2f, 2f), -5.5f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else if (tempg < 55)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-1.75f, 1.75f), -5.3f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else if (tempg < 75)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), -5.1f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else if (tempg < 90)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-1.25f, 1.25f), -4.8f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else if (tempg < 95)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), -4.5f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-0.75f, 0.75f), -4.2f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                }
                else
                {
                    // Counts of 100 or more use the same tiers at twice the width, from ±4 down to
                    // ±1.7.
                    if (tempg < 30)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-4f, 4f), -5.5f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else if (tempg < 55)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-3.5f, 3.5f), -5.3f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else if (tempg < 75)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-3f, 3f), -5.1f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else if (tempg < 90)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), -4.8f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else if (tempg < 95)
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-2f, 2f), -4.5f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                    else
                    {
                        tempIset.transform.position = new Vector3(UnityEngine.Random.Range(-1.7f, 1.7f), -4.2f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
                    }
                }
            }
            // These four lists are parallel. PetalFlicker restores the petals from them by index.
            m_petalObject.Add(tempIset);
            m_petalPos.Add(tempIset.transform.position);
            m_petalRotation.Add(tempIset.transform.eulerAngles);
            m_petalScale.Add(tempIset.transform.localScale);
            // SetParent keeps the world position by default, so the position just saved stays
            // valid for PetalFlicker.
            tempIset.transform.SetParent(m_petalParent.transform);

        }
    }

    /// <summary>
    /// This is the coroutine behind a thousand-button press. It tweens up to 1000 loose petals into
    /// the slots of the new bundle and records each slot with no petal in m_errorPetalArray. After
    /// a 0.5 s wait it calls ShowFlowerExcept with the button.
    /// </summary>
    private IEnumerator MoveThousandPetal(GameObject tempIset, GameObject petal)
    {
        int j = 0;
        int tempNum = 0;
        for (int l = 1; l <= 10; l++)
        {
            for (int i = 0; i < 100; i++)
            {
                j = i / 10 + 1;
                // The flat index is the same as in OkRefresh, so petal 245 goes to Branch3,
                // Flower5, slot 6.
                tempNum = i + (l - 1) * 100;
                // When fewer than 1000 petals remain, the empty slots are marked as errors instead
                // of being filled.
                if (m_petalObject.Count > tempNum)
                {
                    tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                        Find((i % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                    iTween.MoveTo(m_petalObject[i + (l - 1) * 100], iTween.Hash(
                    "x", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                        Find((i % 10 + 1).ToString()).position.x,
                    "y", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                        Find((i % 10 + 1).ToString()).position.y,
                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_petalObject[i + (l - 1) * 100], iTween.Hash(
                        "x", tempIset.transform.Find("Branch" + l.ToString()).
                        Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                        "y", tempIset.transform.Find("Branch" + l.ToString()).
                        Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                    "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_petalObject[i + (l - 1) * 100], iTween.Hash(
                        "z", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                        Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    // The coroutine yields once every 10 petals so that up to 1000 tweens are
                    // spread over frames.
                    if ((i % 10) == 0)
                        yield return new WaitForSeconds(0.01f);
                }
                else
                {
                    m_errorPetalArray.Add(tempIset.transform.Find("Branch" + l.ToString()).
                        Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).gameObject);
                }
            }
        }
        // This waits for the last 0.5 s tweens before the bundle is judged.
        yield return new WaitForSeconds(0.5f);
        ShowFlowerExcept(petal);
    }
    //向花站外移动花瓣
    private void MovePetal(GameObject temp)
    {
        // This starts one bundling attempt for the pressed button and tweens loose petals into a
        // hidden clone of that place's preview. It does not touch the parallel lists.
        // ShowFlowerExcept decides after the tweens and removes the petals used.
        switch (temp.name)
        {
            case "Thousand":
                #region Thousand
                // The bundle is a hidden clone of the button's preview child, placed at Pos1, Pos2
                // and so on by bundle count. Each button needs one Pos child for each bundle it
                // can hold.
                GameObject tempIset = Instantiate(temp.transform.Find("FlowerNursery").gameObject);
                m_composeThousandArray.Add(tempIset);
                tempIset.transform.SetParent(temp.transform);
                // Count is read after the Add, so the first bundle goes to Pos1 and the next one
                // to Pos2.
                tempIset.transform.position = temp.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
                tempIset.transform.localScale = temp.transform.Find("FlowerNursery").localScale;
                
                tempIset.SetActive(false);
                StartCoroutine(MoveThousandPetal(tempIset, temp));
                #endregion
                break;
            case "Hundred":
                #region Hundred
                tempIset = Instantiate(temp.transform.Find("Branch").gameObject);
                m_composeHundredArray.Add(tempIset);
                tempIset.transform.SetParent(temp.transform);
                tempIset.transform.localScale = temp.transform.Find("Branch").localScale;
                tempIset.transform.position = temp.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
                // The child is briefly detached to read its scale in world terms. Detaching and
                // re-attaching keep the world transform, so the hierarchy is left as it was.
                GameObject tp = tempIset.transform.Find("Flower1").Find("1").gameObject;
                tp.transform.SetParent(null);
                float scaleX = tp.transform.localScale.x;
                float scaleY = tp.transform.localScale.y;
                tp.transform.SetParent(tempIset.transform.Find("Flower1"));
                tempIset.SetActive(false);
                int j = 0;
                // Petals come from the front of the list. Index i goes to Flower(i/10+1), slot
                // (i%10+1), so index 37 lands in Flower4, slot 8.
                for (int i = 0; i < 100; i++)
                {
                    j = i / 10 + 1;
                    // Slots with no petal to fill are collected. Any entry here makes
                    // ShowFlowerExcept reject the bundle.
                    if (m_petalObject.Count > i)
                    {
                        iTween.MoveTo(m_petalObject[i], iTween.Hash(
                        "x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.x,
                        "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.y,
                        "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_petalObject[i], iTween.Hash(
                            "x", scaleX,
                            "y", scaleY,
                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_petalObject[i], iTween.Hash(
                            "z", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                    else
                    {
                        m_errorPetalArray.Add(tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).gameObject);
                    }
                }
                #endregion
                break;
            case "Ten":
                #region Ten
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
                // Petals 0 to 9 go to slots 1 to 10. With only 6 loose petals, slots 7 to 10 are
                // collected as errors.
                for (int i = 0; i < 10; i++)
                {
                    if (m_petalObject.Count > i)
                    {
                        iTween.MoveTo(m_petalObject[i], iTween.Hash(
                        "x", tempIset.transform.Find((i + 1).ToString()).position.x,
                        "y", tempIset.transform.Find((i + 1).ToString()).position.y,
                        "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_petalObject[i], iTween.Hash(
                            "x", scaleX,
                            "y", scaleY,
                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_petalObject[i], iTween.Hash(
                            "z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                    else
                    {
                        m_errorPetalArray.Add(tempIset.transform.Find((i + 1).ToString()).gameObject);
                    }
                }
                #endregion
                break;
            case "One":
                #region One
                tempIset = Instantiate(temp.transform.Find("Petal").gameObject);
                tempIset.SetActive(false);
                m_composeOneArray.Add(tempIset);
                tempIset.transform.SetParent(temp.transform);
                tempIset.transform.position = temp.transform.Find("Pos" + m_composeOneArray.Count.ToString()).position;
                tempIset.transform.localScale = temp.transform.Find("Petal").localScale;
                if (m_petalObject.Count > 10)
                {
                    // This is captured only on the first ones bundle of a round, so later clicks
                    // keep indexing against the same tail.
                    if (m_composeOneArray.Count == 1)
                        m_remainder = m_petalObject.Count % 10;
                    // The remainder is taken once, when the first ones slot is filled. The petal
                    // picked always sits just before the last m_remainder petals. With 23 petals
                    // the remainder is 3 and index 19 is picked, so the trailing three petals stay
                    // put while the earlier ones are used.
                    iTween.MoveTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash(
                        "x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x,
                        "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y,
                        "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash(
                        "x", tempIset.transform.localScale.x,
                        "y", tempIset.transform.localScale.y,
                        "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash(
                        "z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    // With 10 or fewer loose petals, the front petal moves, and ShowFlowerExcept
                    // then removes index 0 to match.
                    iTween.MoveTo(m_petalObject[0], iTween.Hash(
                        "x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x,
                        "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y,
                        "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_petalObject[0], iTween.Hash(
                        "x", tempIset.transform.localScale.x,
                        "y", tempIset.transform.localScale.y,
                        "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_petalObject[0], iTween.Hash(
                        "z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                #endregion
                break;
            default:
                break;
        }
        // Thousand bundles call ShowFlowerExcept from the end of MoveThousandPetal instead. The
        // others use a time-only tween on this object as a 0.5 s timer.
        if(temp.name != "Thousand")
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerExcept", "onCompleteTarget", this.gameObject, "oncompleteparams", temp));

    }
    //向下一个站移动完后的调用
    private void ShowFlowerExcept(GameObject temp)
    {
        // This resolves a bundling attempt for the pressed button. It first resets the button to
        // its idle look. It then shows the new bundle and either rejects it through PetalFlicker,
        // when slots stayed empty, or accepts it by moving the petals used out of the four
        // parallel lists.
        temp.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        temp.transform.Find("Indicate").gameObject.SetActive(false);
        temp.GetComponent<SpriteRenderer>().enabled = false;
        switch (temp.name)
        {
            case "Thousand":
                temp.transform.Find("FlowerNursery").gameObject.SetActive(false);
                break;
            case "Hundred":
                temp.transform.Find("Branch").gameObject.SetActive(false);
                break;
            case "Ten":
                temp.transform.Find("Flower").gameObject.SetActive(false);
                break;
            case "One":
                temp.transform.Find("Petal").gameObject.SetActive(false);
                break;
            default:
                break;
        }
        switch(temp.name)
        {
            case "Thousand":
                // The bundle is shown either way. A rejected bundle keeps its white and grey look
                // while PetalFlicker flashes its empty slots.
                m_composeThousandArray[m_composeThousandArray.Count - 1].SetActive(true);
                if (m_errorPetalArray.Count > 0)
                {
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(true);
                    for(int i = 1; i <= 10; i++)
                    {
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                        Find("GrayBranch").gameObject.SetActive(true);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("RedBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("GreenBranch").gameObject.SetActive(false);
                    }
                    // m_isClick stays set, and PetalFlicker clears it once the petals are back in
                    // place.
                    this.StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
                    for (int i = 1; i <= 10; i++)
                    {
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                        Find("GrayBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("RedBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("GreenBranch").gameObject.SetActive(true);
                    }
                    // Only a complete bundle reaches this point, so at least 1000 petals exist.
                    // Removing index 0 a thousand times takes the same petals that were tweened
                    // into the slots.
                    for (int i = 0; i < 1000; i++)
                    {
                        m_composeThousandPetalArray.Add(m_petalObject[0]);
                        m_petalObject.Remove(m_petalObject[0]);
                        m_petalPos.Remove(m_petalPos[0]);
                        m_petalRotation.Remove(m_petalRotation[0]);
                        m_petalScale.Remove(m_petalScale[0]);
                    }
                    // Thousands have no merge step because there is no higher place.
                    m_isClick = false;
                }
                break;
            case "Hundred":
                m_composeHundredArray[m_composeHundredArray.Count - 1].SetActive(true);
                if (m_errorPetalArray.Count > 0)
                {
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(true);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(false);
                    this.StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
                    // This removes the same first 100 petals that MovePetal animated. All four
                    // parallel lists lose index 0 together.
                    for (int i = 0; i < 100; i++)
                    {
                        m_composeHundredPetalArray.Add(m_petalObject[0]);
                        m_petalObject.Remove(m_petalObject[0]);
                        m_petalPos.Remove(m_petalPos[0]);
                        m_petalRotation.Remove(m_petalRotation[0]);
                        m_petalScale.Remove(m_petalScale[0]);
                    }
                    // A tenth hundred bundle makes PetalCombining merge them into a thousand. That
                    // coroutine clears m_isClick when it is done.
                    if (m_composeHundredArray.Count >= 10)
                    {
                        this.StartCoroutine(PetalCombining(temp));
                    }
                    else
                    {
                        m_isClick = false;
                    }
                }
                break;
            case "Ten":
                m_composeTenArray[m_composeTenArray.Count - 1].SetActive(true);
                if (m_errorPetalArray.Count > 0)
                {
                    m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(false);
                    this.StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
                    for (int i = 0; i < 10; i++)
                    {
                        m_composeTenPetalArray.Add(m_petalObject[0]);
                        m_petalObject.Remove(m_petalObject[0]);
                        m_petalPos.Remove(m_petalPos[0]);
                        m_petalRotation.Remove(m_petalRotation[0]);
                        m_petalScale.Remove(m_petalScale[0]);
                    }
                    if (m_composeTenArray.Count >= 10)
                    {
                        this.StartCoroutine(PetalCombining(temp));
                    }
                    else
                    {
                        m_isClick = false;
                    }
                }
                break;
            // Ones have no error path, since a place button only reacts while at least one loose
            // petal remains to fill the single slot.
            case "One":
                if (m_petalObject.Count > 10)
                {
                    // This must use the same index as MovePetal chose, so the petal that animated
                    // is the one removed. All four parallel lists lose the same index to stay
                    // aligned.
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
                // Ten ones bundles are merged into a ten. PetalCombining may cascade further up to
                // a thousand.
                if (m_composeOneArray.Count >= 10)
                {
                    this.StartCoroutine(PetalCombining(temp));
                }
                else
                {
                    m_isClick = false;
                }
                break;
        }
        
    }
    //种子收集，花和叶子的组合
    private IEnumerator PetalCombining(GameObject temp)
    {
        // This merges ten full bundles of one place into one bundle of the next place up, reusing
        // their petals. The lower place's petals are tweened into the new bundle's slots and
        // appended to the higher place's petal list. The One and Ten cases then check whether the
        // new place has reached ten and cascade upward.
        GameObject tempIset;
        int j;
        int tempNum;
        switch(temp.name)
        {
            case "Hundred":
                // Ten hundreds become one thousand, built as a hidden clone at the thousand
                // button's next Pos slot.
                tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
                m_composeThousandArray.Add(tempIset);
                tempIset.transform.SetParent(m_thousandButton.transform);
                tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
                tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
                tempIset.SetActive(false);
                j = 0;
                tempNum = 0;
                for (int l = 1; l <= 10; l++)
                {
                    for (int i = 0; i < 100; i++)
                    {
                        j = i / 10 + 1;
                        tempNum = i + (l - 1) * 100;
                        // The hundreds petal list is read in order, 100 per branch. It must hold
                        // exactly 1000 entries, in the order the ten hundred bundles were built.
                        m_composeThousandPetalArray.Add(m_composeHundredPetalArray[tempNum]);
                        tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                            Find((i % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                        iTween.MoveTo(m_composeHundredPetalArray[tempNum], iTween.Hash(
                            "x", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).position.x,
                            "y", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).position.y,
                            "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_composeHundredPetalArray[tempNum], iTween.Hash(
                            "x", tempIset.transform.Find("Branch" + l.ToString()).
                            Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                            "y", tempIset.transform.Find("Branch" + l.ToString()).
                            Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_composeHundredPetalArray[tempNum], iTween.Hash(
                            "z", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                            Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                    // Each hundred bundle travels to its branch slot inside the new thousand, then
                    // is destroyed after the 0.6 s wait.
                    iTween.MoveTo(m_composeHundredArray[l - 1], iTween.Hash(
                        "x", tempIset.transform.Find("Branch" + l.ToString()).position.x,
                        "y", tempIset.transform.Find("Branch" + l.ToString()).position.y,
                            "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_composeHundredArray[l - 1], iTween.Hash(
                        "x", tempIset.transform.Find("Branch" + l.ToString()).lossyScale.x,
                        "y", tempIset.transform.Find("Branch" + l.ToString()).lossyScale.y,
                        "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_composeHundredArray[l - 1], iTween.Hash(
                        "z", tempIset.transform.Find("Branch" + l.ToString()).eulerAngles.z, 
                        "easeType", "linear", "time", 0.5));
                }
                // The wait of 0.6 s is slightly longer than the 0.5 s tweens, so the petals arrive
                // before the real thousand bundle is shown.
                yield return new WaitForSeconds(0.6f);
                // All 1000 entries are now in the thousands petal list, so the hundreds list
                // starts over empty.
                m_composeHundredPetalArray.Clear();
                tempIset.SetActive(true);
                m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
                m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
                for (int i = 1; i <= 10; i++)
                {
                    // Each hundred bundle has slid onto its branch, and it is destroyed now that
                    // the real thousand bundle is shown in its place.
                    Destroy(m_composeHundredArray[i - 1]);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                        Find("GrayBranch").gameObject.SetActive(false);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                        Find("RedBranch").gameObject.SetActive(false);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                        Find("GreenBranch").gameObject.SetActive(true);
                }
                m_composeHundredArray.Clear();
                break;
            case "Ten":
                // Ten tens of 10 petals each supply the 100 entries that the loop below reads from
                // m_composeTenPetalArray.
                tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
                m_composeHundredArray.Add(tempIset);
                tempIset.transform.SetParent(m_hundredButton.transform);
                tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
                tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
                tempIset.SetActive(false);
                // The ten-bundles are destroyed at once, but their petals stay in
                // m_composeTenPetalArray and are moved into the hundred slots.
                for (int i = 0; i < 10; i++)
                {
                    Destroy(m_composeTenArray[i]);
                }

                j = 0;
                for (int i = 0; i < 100; i++)
                {
                    j = i / 10 + 1;
                    iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash(
                        "x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.x,
                        "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.y,
                        "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash(
                        "x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                        "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                        "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash(
                        "z", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    // The petals are appended in slot order, which keeps the hundreds petal list
                    // in the order that a later thousand merge reads.
                    m_composeHundredPetalArray.Add(m_composeTenPetalArray[i]);
                }
                yield return new WaitForSeconds(0.6f);
                m_composeTenArray.Clear();
                m_composeTenPetalArray.Clear();
                tempIset.SetActive(true);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
                
                // After forming a hundred, the hundreds may now number ten. In that case a
                // thousand is formed straight away.
                yield return new WaitForSeconds(0.25f);
                if(m_composeHundredArray.Count >= 10)
                {
                    tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
                    m_composeThousandArray.Add(tempIset);
                    tempIset.transform.SetParent(m_thousandButton.transform);
                    tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
                    tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
                    tempIset.SetActive(false);
                    j = 0;
                    tempNum = 0;
                    for (int l = 1; l <= 10; l++)
                    {
                        for (int i = 0; i < 100; i++)
                        {
                            j = i / 10 + 1;
                            tempNum = i + (l - 1) * 100;
                            m_composeThousandPetalArray.Add(m_composeHundredPetalArray[tempNum]);
                            tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                            iTween.MoveTo(m_composeHundredPetalArray[tempNum], iTween.Hash(
                                "x", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                    Find((i % 10 + 1).ToString()).position.x,
                                "y", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                    Find((i % 10 + 1).ToString()).position.y,
                                "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_composeHundredPetalArray[tempNum], iTween.Hash(
                                "x", tempIset.transform.Find("Branch" + l.ToString()).
                                Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                "y", tempIset.transform.Find("Branch" + l.ToString()).
                                Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                                "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_composeHundredPetalArray[tempNum], iTween.Hash(
                                "z", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                        }
                        iTween.MoveTo(m_composeHundredArray[l - 1], iTween.Hash(
                            "x", tempIset.transform.Find("Branch" + l.ToString()).position.x,
                            "y", tempIset.transform.Find("Branch" + l.ToString()).position.y,
                                "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_composeHundredArray[l - 1], iTween.Hash(
                            "x", tempIset.transform.Find("Branch" + l.ToString()).lossyScale.x,
                            "y", tempIset.transform.Find("Branch" + l.ToString()).lossyScale.y,
                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_composeHundredArray[l - 1], iTween.Hash(
                            "z", tempIset.transform.Find("Branch" + l.ToString()).eulerAngles.z,
                            "easeType", "linear", "time", 0.5));
                    }
                    yield return new WaitForSeconds(0.6f);
                    m_composeHundredPetalArray.Clear();
                    tempIset.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
                    for (int i = 1; i <= 10; i++)
                    {
                        Destroy(m_composeHundredArray[i - 1]);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("GrayBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("RedBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("GreenBranch").gameObject.SetActive(true);
                    }
                    m_composeHundredArray.Clear();
                }
                break;
            case "One":
                // Ten ones become one ten, built as a hidden clone at the ten button's next Pos
                // slot.
                tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);
                m_composeTenArray.Add(tempIset);
                tempIset.transform.SetParent(m_tenButton.transform);
                tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count.ToString()).position;
                tempIset.transform.localScale = m_tenButton.transform.Find("Flower").localScale;
                tempIset.SetActive(false);
                for (int i = 0; i < 10; i++)
                {
                    // This guards the case where fewer than ten petals were recorded for the ones,
                    // so a missing entry is skipped instead of indexed.
                    if (m_composeOnePetalArray.Count > i)
                    {
                        // Each ones bundle is destroyed as soon as its petal starts moving into
                        // the new ten.
                        Destroy(m_composeOneArray[i]);
                        m_composeTenPetalArray.Add(m_composeOnePetalArray[i]);
                        iTween.MoveTo(m_composeOnePetalArray[i], iTween.Hash(
                            "x", tempIset.transform.Find((i + 1).ToString()).position.x,
                            "y", tempIset.transform.Find((i + 1).ToString()).position.y,
                            "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_composeOnePetalArray[i], iTween.Hash(
                            "x", tempIset.transform.Find((i + 1).ToString()).lossyScale.x,
                            "y", tempIset.transform.Find((i + 1).ToString()).lossyScale.y,
                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_composeOnePetalArray[i], iTween.Hash(
                            "z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                }
                    
                yield return new WaitForSeconds(0.6f);
                
                m_composeOneArray.Clear();
                m_composeOnePetalArray.Clear();
                tempIset.SetActive(true);
                // The Yellow centre marks the new ten as complete.
                m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
                // Forming a ten can complete ten tens. From there the cascade may go on to a
                // thousand.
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
                        j = i / 10 + 1;
                        iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash(
                            "x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.x,
                            "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).position.y,
                            "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash(
                            "x", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                            "y", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash(
                            "z", tempIset.transform.Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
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
                // The hundreds check runs even when no hundred was formed in this call.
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
                    for (int l = 1; l <= 10; l++)
                    {
                        for (int i = 0; i < 100; i++)
                        {
                            j = i / 10 + 1;
                            tempNum = i + (l - 1) * 100;
                            m_composeThousandPetalArray.Add(m_composeHundredPetalArray[tempNum]);
                            tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                            iTween.MoveTo(m_composeHundredPetalArray[tempNum], iTween.Hash(
                                "x", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                    Find((i % 10 + 1).ToString()).position.x,
                                "y", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                    Find((i % 10 + 1).ToString()).position.y,
                                "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_composeHundredPetalArray[tempNum], iTween.Hash(
                                "x", tempIset.transform.Find("Branch" + l.ToString()).
                                Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                "y", tempIset.transform.Find("Branch" + l.ToString()).
                                Find("Flower" + j.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                                "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_composeHundredPetalArray[tempNum], iTween.Hash(
                                "z", tempIset.transform.Find("Branch" + l.ToString()).Find("Flower" + j.ToString()).
                                Find((i % 10 + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                        }
                        iTween.MoveTo(m_composeHundredArray[l - 1], iTween.Hash(
                            "x", tempIset.transform.Find("Branch" + l.ToString()).position.x,
                            "y", tempIset.transform.Find("Branch" + l.ToString()).position.y,
                                "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_composeHundredArray[l - 1], iTween.Hash(
                            "x", tempIset.transform.Find("Branch" + l.ToString()).lossyScale.x,
                            "y", tempIset.transform.Find("Branch" + l.ToString()).lossyScale.y,
                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_composeHundredArray[l - 1], iTween.Hash(
                            "z", tempIset.transform.Find("Branch" + l.ToString()).eulerAngles.z,
                            "easeType", "linear", "time", 0.5));
                    }
                    // This final step of the cascade waits 0.5 s, the length of the tweens.
                    yield return new WaitForSeconds(0.5f);
                    m_composeHundredPetalArray.Clear();
                    tempIset.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
                    for (int i = 1; i <= 10; i++)
                    {
                        Destroy(m_composeHundredArray[i - 1]);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("GrayBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("RedBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).
                            Find("GreenBranch").gameObject.SetActive(true);
                    }
                    m_composeHundredArray.Clear();
                }
                break;
        }
        // This is reached after every cascade step, which frees the place buttons again.
        m_isClick = false;
    }
    //种子收集后的设置
    private IEnumerator PetalFlicker(GameObject temp)
    {
        // The bundle flashes 4 times, red for 0.2 s and white for 0.2 s, for 1.6 s in total.
        int flickerNum = 4;
        // This rejects a bundle. It flashes the empty slots, slides the bundle down to (0, -5)
        // together with every loose petal, including those tweened into it, snaps each petal back
        // to its saved transform, and deletes the bundle.
        while(flickerNum > 0)
        {
            flickerNum--;

            for (int i = 0; i < m_errorPetalArray.Count; i++)
            {
                // The empty slots alternate between the petal prefab's Red and White sprites.
                m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
            }
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < m_errorPetalArray.Count; i++)
            {
                m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
            }
            yield return new WaitForSeconds(0.2f);
        }
        // Clearing the list here lets the next attempt start with no errors.
        m_errorPetalArray.Clear();
        // The ones case is never reached here, because a single petal cannot leave empty slots.
        switch (temp.name)
        {
            case "Thousand":
                // The loose petals are parented to the failed bundle so that they slide with it to
                // (0, -5).
                for (int i = 0; i < m_petalObject.Count; i++)
                {
                    m_petalObject[i].transform.SetParent(m_composeThousandArray[m_composeThousandArray.Count - 1].transform);
                }
                // The bundle moves to (0, -5), where the first loose petal was placed, taking its
                // child petals along with it.
                iTween.MoveTo(m_composeThousandArray[m_composeThousandArray.Count - 1], iTween.Hash(
                    "x", 0,
                    "y", -5f,
                    "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.6f);
                // Petals go back to the position, rotation and scale recorded when they were
                // created. The three saved lists must stay index-aligned with m_petalObject.
                for (int i = 0; i < m_petalObject.Count; i++)
                {
                    m_petalObject[i].transform.SetParent(m_petalParent.transform);
                    m_petalObject[i].transform.position = m_petalPos[i];
                    m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
                    m_petalObject[i].transform.localScale = m_petalScale[i];
                }
                // The rejected bundle is destroyed and removed, so the next Pos index is used
                // again by the next attempt.
                Destroy(m_composeThousandArray[m_composeThousandArray.Count - 1]);
                m_composeThousandArray.Remove(m_composeThousandArray[m_composeThousandArray.Count - 1]);
                break;
            case "Hundred":
                for (int i = 0; i < m_petalObject.Count; i++)
                {
                    m_petalObject[i].transform.SetParent(m_composeHundredArray[m_composeHundredArray.Count - 1].transform);
                }
                iTween.MoveTo(m_composeHundredArray[m_composeHundredArray.Count - 1], iTween.Hash(
                    "x", 0,
                    "y", -5f,
                    "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.6f);
                for (int i = 0; i < m_petalObject.Count; i++)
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
                for (int i = 0; i < m_petalObject.Count; i++)
                {
                    m_petalObject[i].transform.SetParent(m_composeTenArray[m_composeTenArray.Count - 1].transform);
                }
                iTween.MoveTo(m_composeTenArray[m_composeTenArray.Count - 1], iTween.Hash(
                    "x", 0,
                    "y", -5f,
                    "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.6f);
                for (int i = 0; i < m_petalObject.Count; i++)
                {
                    m_petalObject[i].transform.SetParent(m_petalParent.transform);
                    m_petalObject[i].transform.position = m_petalPos[i];
                    m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
                    m_petalObject[i].transform.localScale = m_petalScale[i];
                }
                Destroy(m_composeTenArray[m_composeTenArray.Count - 1]);
                m_composeTenArray.Remove(m_composeTenArray[m_composeTenArray.Count - 1]);
                break;
            default:
                break;
        }
        // The place buttons accept presses again only after the petals have been restored.
        m_isClick = false;
    }
    //画线 开始位置-结束位置
    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // The lines are rebuilt every frame from the current marker positions. Destroying the
        // previous frame's lines first keeps them from piling up.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        // X1 and X2 stay 0. Y1 is the ones offset, one White height, and Y2 is the thousands
        // offset, half a Green height. Each is non-zero only for its own place.
        float X1 = 0;
        float Y1 = 0;
        if(m_status == "One")
        {
            if (m_composeOneArray.Count > 0)
            {
                Y1 = m_composeOneArray[0].transform.Find("White").GetComponent<Renderer>().bounds.size.y;
            }
        }
        float X2 = 0;
        float Y2 = 0;
        if(m_status == "Thousand")
        {
            // This uses the same half-Green-height offset that StartLine gave the thousands end
            // markers.
            Y2 = m_composeThousandArray[0].transform.Find("Green").GetComponent<Renderer>().bounds.size.y / 2;
        }
        for (int i = 0; i < tempStart.Count; i++)
        {
            //线贴图
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + X1 + X2, tempStart[i].transform.position.y + Y1 + Y2);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y);
            // Each line is 0.05 wide, uses the base class's default material, and is coloured with
            // the same Color32 value as the tip digits.
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(7, 120, 229, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // The VectorCanvas is switched to world space with sorting order 15 once, so that the
        // lines draw above the sprites. Later frames skip this because the order is already 15.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
}
