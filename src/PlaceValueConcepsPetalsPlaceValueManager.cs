/*
 * Runs a place-value round: a target number is shown as text, and the player picks how many
 * thousands, hundreds, tens and ones items to take from four columns of stacked objects. Start
 * loads prefabs, draws seven target numbers and builds the first board. MouseActions previews and
 * commits one pick per column, and once all four are committed AdjustObj removes the unpicked
 * items. A chain driven by m_status then visits thousand, hundred, ten and one in that order:
 * StartDrawLines builds a moving number from the picked count, lines run from the picked items to
 * it, MoveText carries it under the target, and CompareText either advances to the next place or
 * fails the round. Each outcome ends in Finish, and NewTest or RedoCurrentTest tear the board down
 * and rebuild it for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Members prefixed p_, and the BuildCommonUI, ChangeiOSConfirmButton and Update*OnSuccess/Failure
/// helpers, are not declared in this class and are used as inherited from SectionManager.
/// </summary>
public class PlaceValueConcepsPetalsPlaceValueManager : SectionManager
{
	// Game Objects
	private GameObject m_petal;
	private GameObject m_flower;
	private GameObject m_flowerBind;
	/// <summary>
	/// Shared across rounds: created once under m_fixedParent, then moved under the column being
	/// checked and rescaled during the checking chain.
	/// </summary>
	private GameObject m_floor;
	private GameObject m_zero;
	/// <summary>
	/// Target number display. Its children TextThousand, TextHundred, TextTen and TextOne each hold
	/// one place, and its Floor child marks the place being checked.
	/// </summary>
	private GameObject m_text;
	/// <summary>
	/// Clone of m_text built for the place being checked. It carries the picked count and is
	/// destroyed after a matched place, or by NewTest after a failure.
	/// </summary>
	private GameObject m_moveText;
	/// <summary>
	/// Four hover labels, one per column, that show the count an item stands for. They are created
	/// once and hidden at the start of every round.
	/// </summary>
	private GameObject m_tipsOne;
	private GameObject m_tipsTen;
	private GameObject m_tipsHundred;
	private GameObject m_tipsThousand;
	private GameObject m_white;
	/// <summary>
	/// m_petalParent holds every object made for one round, so NewTest can remove the whole board
	/// with one Destroy. m_fixedParent holds the objects kept across rounds.
	/// </summary>
	private GameObject m_petalParent;
	private GameObject m_fixedParent;
	/// <summary>
	/// Column lists are rebuilt each round with ten entries. Index 0 is the zero option and index i
	/// is the item standing for i units of that place, so an item's index equals the count it
	/// represents.
	/// </summary>
	private List<GameObject> m_oneArray = new List<GameObject> ();
	private List<GameObject> m_tenArray = new List<GameObject> ();
	private List<GameObject> m_hundredArray = new List<GameObject> ();
	private List<GameObject> m_thousandArray = new List<GameObject> ();

	// Game Variables
	private int m_currentTest;
	/// <summary>
	/// Number of targets per session, and also the divisor of the success rate in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// The m_maxTest target numbers, drawn in InitGameVariables and indexed by m_currentTest.
	/// </summary>
	private int[] m_randomPetal;
	/// <summary>
	/// For each test, this gives the column slot (0 to 3) of each place: [test,0] thousands,
	/// [test,1] hundreds, [test,2] tens, [test,3] ones. Slot s is drawn at x = s * 3 - 3.5.
	/// </summary>
	private int[,] m_randomPetalPos;
	/// <summary>
	/// Items the player committed per place, running from index 1 up to the picked index. Their
	/// Count is the number carried to the moving text, and they are the only items AdjustObj keeps.
	/// </summary>
	private List<GameObject> m_composeThousandArray = new List<GameObject> ();
	private List<GameObject> m_composeHundredArray = new List<GameObject> ();
	private List<GameObject> m_composeTenArray = new List<GameObject> ();
	private List<GameObject> m_composeOneArray = new List<GameObject> ();
	/// <summary>
	/// Tablet only: the pending pick per column. m_clickObj3 is thousands, m_clickObj hundreds,
	/// m_clickObj1 tens and m_clickObj2 ones.
	/// </summary>
	private GameObject m_clickObj2;
	private GameObject m_clickObj1;
	private GameObject m_clickObj;
	private GameObject m_clickObj3;
	/// <summary>
	/// Columns still to commit. It is set to 4 per round and decremented on each commit, and
	/// AdjustObj runs when it drops below 1.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Phase of the checking chain: thousand, hundred, ten or one. The initial value matches no
	/// case in the switches; AdjustObj sets thousand before any use.
	/// </summary>
	private string m_status = "start";
	/// <summary>
	/// True while MoveDrawLines runs, which makes Update redraw the bundle lines each frame.
	/// </summary>
	private bool m_isDrawLine;
	/// <summary>
	/// The two lists are paired by index. Each start is a committed item, and each end is an empty
	/// object tweened toward the moving text.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject> ();
	private List<GameObject> m_lineEndPos = new List<GameObject> ();

	// Prefab Variables
	private GameObject m_petalPrefab;
	private GameObject m_flowerPrefab;
	private GameObject m_flowerBindPrefab;
	private GameObject m_FlowerNurseryPrefab;
	private GameObject m_floorPrefab;
	private GameObject m_zeroPrefab;
	private GameObject m_textPrefab;
	private GameObject m_tipsPrefab;
	private GameObject m_whitePrefab;
	private GameObject m_BKPrefab;

	private float m_size;
	private VectorLine line;
	/// <summary>
	/// VectorLines drawn for the current frame; drawBundleLines destroys and rebuilds them on every
	/// call. linePoints is a two-point buffer reused for each line.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine> ();
	Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

	// ================================ INHERITED FUNCTIONS ================================ //

	void Start ()
	{
		// Order matters here. Prefabs must be loaded before InitGameVariables reads m_BKPrefab,
		// and the targets must exist before BuildSectionUI reads m_randomPetal[m_currentTest].
		base.BuildCommonUI ();
		LoadAssetBundle ();
		this.InitGameVariables ();
		m_currentTest = 0;
		this.BuildSectionUI ();
	}

	void Update ()
	{
		// Lines are rebuilt every frame because their end objects are being tweened. This is
		// skipped while the section is blocked.
		if (!p_blocked && m_isDrawLine) {
			drawBundleLines (m_lineStartPos, m_lineEndPos);
		}
	}

	/// <summary>
	/// Loads the asset bundle.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		// The Chinese font is assigned to the prefab assets themselves, so every later Instantiate
		// of Text and Tips inherits it. Each TextMesh also gets the font's material on its
		// MeshRenderer so the glyphs render with that font.
		Font hFont = ResourceManager.Instance.defaultChineseFont;

		// The names must match entries in p_assetBundle. An unknown name leaves the prefab null,
		// and the failure shows up at its first use.
		this.m_petalPrefab = p_assetBundle.LoadAsset<GameObject> ("PetalL");
		this.m_flowerPrefab = p_assetBundle.LoadAsset<GameObject> ("Flower");
		this.m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerBind");
		this.m_FlowerNurseryPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerNursery");
		this.m_floorPrefab = p_assetBundle.LoadAsset<GameObject> ("Floor");
		this.m_zeroPrefab = p_assetBundle.LoadAsset<GameObject> ("Zero");
		this.m_textPrefab = p_assetBundle.LoadAsset<GameObject> ("Text");
		// The Text prefab must have children named TextOne, TextTen, TextHundred, TextThousand and
		// Floor; the rest of the class finds them by these names.
		m_textPrefab.transform.Find ("TextOne").GetComponent<TextMesh> ().font = hFont;
		m_textPrefab.transform.Find ("TextOne").GetComponent<MeshRenderer> ().material = hFont.material;
		m_textPrefab.transform.Find ("TextTen").GetComponent<TextMesh> ().font = hFont;
		m_textPrefab.transform.Find ("TextTen").GetComponent<MeshRenderer> ().material = hFont.material;
		m_textPrefab.transform.Find ("TextHundred").GetComponent<TextMesh> ().font = hFont;
		m_textPrefab.transform.Find ("TextHundred").GetComponent<MeshRenderer> ().material = hFont.material;
		m_textPrefab.transform.Find ("TextThousand").GetComponent<TextMesh> ().font = hFont;
		m_textPrefab.transform.Find ("TextThousand").GetComponent<MeshRenderer> ().material = hFont.material;
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject> ("Tips");
		m_tipsPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = hFont;
		m_tipsPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = hFont.material;
		m_whitePrefab = p_assetBundle.LoadAsset<GameObject> ("White");
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject> ("BK");
	}

	/// <summary>
	/// Initialises the game variables.
	/// </summary>
	protected override void InitGameVariables ()
	{
		// The level only changes how numbers are drawn (level 1) and whether column order is
		// shuffled (level 2).
		this.m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			// With int arguments Random.Range excludes the upper bound, so draws run from 1 to
			// 9999.
			this.m_randomPetal [i] = Random.Range (1, 10000);
			if (this.m_currentLevel == 1) {
				// A draw of 1 becomes 11 before reshaping. As a result, case 0 and case 2 both
				// yield 1 instead of 0, and case 1 yields 10.
				if (m_randomPetal [i] == 1) {
					m_randomPetal [i] = 11;
				}
				// Level 1 reshapes the draw. From 4567: case 0 drops the last digit (456), case 1
				// zeroes the ones (4560), and case 2 zeroes the tens (4507, since 4567 % 100 / 10
				// * 10 is 60). A single-digit draw under case 1 becomes 0 (7 - 7).
				switch (Random.Range (0, 3)) {
				case 0:
					m_randomPetal [i] = m_randomPetal [i] / 10;
					break;
				case 1:
					m_randomPetal [i] = m_randomPetal [i] - m_randomPetal [i] % 10;
					break;
				case 2:
					m_randomPetal [i] = m_randomPetal [i] - m_randomPetal [i] % 100 / 10 * 10;
					break;
				default:
					break;
				}
			}
			// Redraws when a number equals the one just before it. Only neighbours are compared,
			// so the same number can recur further along the list.
			if (i > 0 && m_randomPetal [i] == m_randomPetal [i - 1]) {
				i--;
			}
		}

		// Level 2 shuffles each row into a permutation of 0..3 by rejection: a slot already used
		// earlier in the row sends j back to retry.
		if (m_currentLevel == 2) {
			m_randomPetalPos = new int[m_maxTest, 4];
			for (int i = 0; i < m_maxTest; i++) {
				for (int j = 0; j < 4; j++) {
					int tempRandom = Random.Range (0, 4);
					bool isCompare = false;
					for (int k = 0; k < j; k++) {
						if (tempRandom == m_randomPetalPos [i, k]) {
							isCompare = true;
						}
					}

					if (!isCompare) {
						m_randomPetalPos [i, j] = tempRandom;
					} else {
						j--;
					}

				}
			}

		} else {
			// Other levels keep the fixed order: thousands in slot 0, hundreds 1, tens 2, ones 3.
			// That places the columns at x = -3.5, -0.5, 2.5 and 5.5.
			m_randomPetalPos = new int[m_maxTest, 4];
			for (int i = 0; i < m_maxTest; i++) {
				for (int j = 0; j < 4; j++) {
					m_randomPetalPos [i, j] = j;
				}
			}
		}
		// Needs a scene object named Background with a SpriteRenderer; without it Find returns
		// null and this line throws.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
	}

	/// <summary>
	/// Builds the section user interface.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		// Runs at Start and after every NewTest. The confirm button starts disabled until a tablet
		// player has a pending pick in all four columns.
		ChangeiOSConfirmButton (false);
		// A fresh container for this round's objects. NewTest destroys the previous one before
		// this runs again.
		m_petalParent = new GameObject ("Parent");
		// The shared objects are made only on the first build; later builds reuse them and reset
		// them below.
		if (!m_fixedParent) {
			m_fixedParent = new GameObject ("FixedParent");
			m_white = Instantiate (m_whitePrefab);
			m_white.transform.SetParent (m_fixedParent.transform);
			m_floor = Instantiate (m_floorPrefab);
			m_floor.transform.SetParent (m_fixedParent.transform);
			m_text = Instantiate (m_textPrefab);
			m_text.transform.SetParent (m_fixedParent.transform);
			m_tipsOne = Instantiate (m_tipsPrefab);
			m_tipsOne.transform.SetParent (m_fixedParent.transform);
			m_tipsOne.SetActive (false);
			m_tipsTen = Instantiate (m_tipsPrefab);
			m_tipsTen.transform.SetParent (m_fixedParent.transform);
			m_tipsTen.SetActive (false);
			m_tipsHundred = Instantiate (m_tipsPrefab);
			m_tipsHundred.transform.SetParent (m_fixedParent.transform);
			m_tipsHundred.SetActive (false);
			m_tipsThousand = Instantiate (m_tipsPrefab);
			m_tipsThousand.transform.SetParent (m_fixedParent.transform);
			m_tipsThousand.SetActive (false);
		}
		// Undoes what the previous checking chain left behind: the floors shown, tips visible, and
		// digits coloured green.
		m_floor.SetActive (false);
		m_tipsOne.SetActive (false);
		m_tipsTen.SetActive (false);
		m_tipsHundred.SetActive (false);
		m_tipsThousand.SetActive (false);
		m_text.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.black;
		m_text.transform.Find ("TextTen").GetComponent<TextMesh> ().color = Color.black;
		m_text.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = Color.black;
		m_text.transform.Find ("TextThousand").GetComponent<TextMesh> ().color = Color.black;
		m_text.transform.Find ("Floor").gameObject.SetActive (false);
		// Fills in the digits of the current target. For example, 4507 shows '4, ', '5', '0', '7',
		// while 45 leaves thousands and hundreds blank. A place is blank only when no higher place
		// is nonzero, so inner zeros still show.
		m_text.transform.Find ("TextOne").GetComponent<TextMesh> ().text = (m_randomPetal [m_currentTest] % 10).ToString ();
		// The combined test amounts to number < 10. Whenever n / 100 is 0, n / 1000 is 0 as well.
		if (m_randomPetal [m_currentTest] % 100 / 10 == 0 && m_randomPetal [m_currentTest] / 100 == 0 && m_randomPetal [m_currentTest] / 1000 == 0) {
			m_text.transform.Find ("TextTen").GetComponent<TextMesh> ().text = string.Empty;
		} else {
			m_text.transform.Find ("TextTen").GetComponent<TextMesh> ().text = (m_randomPetal [m_currentTest] % 100 / 10).ToString ();
		}
		if (m_randomPetal [m_currentTest] / 100 == 0 && m_randomPetal [m_currentTest] / 1000 == 0) {
			m_text.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
		} else {
			m_text.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = (m_randomPetal [m_currentTest] % 1000 / 100).ToString ();
		}
		if (m_randomPetal [m_currentTest] / 1000 == 0) {
			m_text.transform.Find ("TextThousand").GetComponent<TextMesh> ().text = string.Empty;
		} else {
			// The thousands digit carries a ', ' suffix. AdjustObj and StartDrawLines add the same
			// suffix, and CompareText compares whole strings, so all three must agree.
			m_text.transform.Find ("TextThousand").GetComponent<TextMesh> ().text = (m_randomPetal [m_currentTest] / 1000).ToString () + ", ";
		}

		// Builds ten rows per column. Row i = 0 adds the four zero options first, so that index 0
		// of each list is zero and index i stands for i units.
		for (int i = 0; i < 10; i++) {
			GameObject m_object ;
			if (i == 0) {
				m_object = Instantiate (m_zeroPrefab);
				// Each object goes into its place's slot from m_randomPetalPos. The zero options
				// sit below the stacks at y = -5.
				m_object.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 1] * 3 - 3.5f, -5, 0);
				m_object.name = "000";
				m_object.transform.SetParent (m_petalParent.transform);
				m_hundredArray.Add (m_object);

				m_object = Instantiate (m_zeroPrefab);
				m_object.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 2] * 3 - 3.5f, -5, 0);
				m_object.transform.SetParent (m_petalParent.transform);
				m_object.name = "00";
				m_tenArray.Add (m_object);

				m_object = Instantiate (m_zeroPrefab);
				m_object.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 3] * 3 - 3.5f, -5, 0);
				m_object.transform.SetParent (m_petalParent.transform);
				m_object.name = "0";
				m_oneArray.Add (m_object);

				m_object = Instantiate (m_zeroPrefab);
				m_object.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 0] * 3 - 3.5f, -5, 0);
				m_object.transform.SetParent (m_petalParent.transform);
				m_object.name = "0000";
				m_thousandArray.Add (m_object);
			} else {
				m_object = Instantiate (m_FlowerNurseryPrefab);
				m_object.transform.localScale = new Vector3 (0.25f, 0.25f, 0);
				// The stack rises 0.7125 per row, so row 9 sits at -3.75 + 8 * 0.7125 = 1.95.
				// Higher rows get sortingOrder 2 + (i - 1) * 2, with the Colour child one above,
				// so they draw over lower rows. z falls from 0.8 to 0.
				m_object.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 0] * 3 - 3.5f, -3.75f + (i - 1) * 0.7125f, 0.9f - (i * 0.1f));
				// Item names hold their value: i * 1000 here, i * 100 and i * 10 below, and plain
				// i for petals. The tips parse the name back and divide by the place value to show
				// the count.
				m_object.name = (i * 1000).ToString ();
				m_object.GetComponent<SpriteRenderer> ().sortingOrder = 2 + (i - 1) * 2;
				m_object.transform.Find ("Colour").GetComponent<SpriteRenderer> ().sortingOrder = m_object.GetComponent<SpriteRenderer> ().sortingOrder + 1;
				m_object.transform.SetParent (m_petalParent.transform);
				m_object.GetComponent<SpriteRenderer>().enabled = true;
				// Only the thousands items get OnMouseAction added here; the other prefabs are
				// used as they are.
				m_object.AddComponent<OnMouseAction>();
				m_thousandArray.Add (m_object);

				m_object = Instantiate (m_flowerBindPrefab);
				m_object.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 1] * 3 - 3.5f, -3.75f + (i - 1) * 0.7125f, 0);
				m_object.name = (i * 100).ToString ();
				m_object.transform.SetParent (m_petalParent.transform);
				m_hundredArray.Add (m_object);

				m_object = Instantiate (m_flowerPrefab);
				m_object.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 2] * 3 - 3.5f, -3.75f + (i - 1) * 0.7125f, 0);
				m_object.name = (i * 10).ToString ();
				m_object.transform.SetParent (m_petalParent.transform);
				m_tenArray.Add (m_object);

				m_object = Instantiate (m_petalPrefab);
				// Ones petals start a quarter unit lower than the other stacks, at y = -4.
				m_object.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 3] * 3 - 3.5f, -4 + (i - 1) * 0.7125f, 0);
				m_object.name = i.ToString ();
				m_object.transform.SetParent (m_petalParent.transform);
				m_oneArray.Add (m_object);
			}
		}
		// Four commits, one per column, must happen before AdjustObj runs.
		m_clickNum = 4;
		// The player figure is scaled down and moved to the lower left on every build.
		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		p_player.transform.position = new Vector3 (-9f, -4.5f, 0);
	}

	// Mouse Actions
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Once AdjustObj starts the checking chain, all input is ignored until NewTest clears the
		// flag.
		if (m_duringAnimation) {
			return;
		}
		// The base handles its own controls first and may set p_blocked, which stops everything
		// below.
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		// Redo rebuilds the board for the same target and discards any picks.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		// Any other status-bar control stops here, so it is never matched against the column
		// items.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// Each column follows the same pattern. Hover (or a tablet tap) previews a pick, exit
		// undoes the preview, and down (or the tablet confirm) commits it. Previewing index i
		// lights the Colour child of items 1 to i, so index 3 lights three items; index 0 shows
		// the zero object's R child instead.
		for (int i = 0; i < m_thousandArray.Count; i++) {
			// For thousands, a tablet tap also takes this preview path, because && binds tighter
			// than ||.
			if (eventString == "enter" && sender == m_thousandArray [i] || eventString == "down" && sender == m_thousandArray [i] && ResourceManager.Instance.isTablet) {
				// On tablet a new preview replaces the previous one, so the column's highlights
				// are cleared first and the item is recorded as the pending pick.
				if (ResourceManager.Instance.isTablet) {
					m_clickObj3 = sender;
					m_tipsThousand.SetActive (false);
					m_thousandArray [0].transform.Find ("R").gameObject.SetActive (false);
					for (int j = 1; j < m_thousandArray.Count; j++) {
						m_thousandArray [j].transform.Find ("Colour").gameObject.SetActive (false);
					}
				}
				if (i == 0) {
					m_thousandArray [0].transform.Find ("R").gameObject.SetActive (true);
				} else {
					m_tipsThousand.SetActive (true);
					m_tipsThousand.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (m_thousandArray [i].name) / 1000).ToString ();
					// Places the tip just left of the item, with a 0.05 gap measured from both
					// renderers' bounds, and 0.2 above the item's lower edge.
					m_tipsThousand.transform.position = new Vector3 (m_thousandArray [i].transform.position.x - 0.05f - m_thousandArray [i].GetComponent<Renderer> ().bounds.size.x / 2.0f - m_tipsThousand.GetComponent<Renderer> ().bounds.size.x / 2.0f, m_thousandArray [i].transform.position.y - m_thousandArray [i].GetComponent<Renderer> ().bounds.size.y / 2.0f + 0.2f, 0f);
				}
				for (int j = 1; j <= i; j++) {
					m_thousandArray [j].transform.Find ("Colour").gameObject.SetActive (true);
				}
			}

			if (eventString == "exit" && sender == m_thousandArray [i] && !ResourceManager.Instance.isTablet) {
				if (i == 0) {
					m_thousandArray [0].transform.Find ("R").gameObject.SetActive (false);
				} else {
					m_tipsThousand.SetActive (false);
				}
				for (int j = 1; j <= i; j++) {
					m_thousandArray [j].transform.Find ("Colour").gameObject.SetActive (false);
				}
			}

			// Commit. On desktop this is a click on the item; on tablet it is a tap on the confirm
			// button while this item is the pending pick. One confirm tap passes this test in
			// every column loop, so it commits all four pending picks together.
			if ((eventString == "down" && sender == m_thousandArray [i] && !ResourceManager.Instance.isTablet) || (eventString == "down" && sender == p_iOSConfirmButton && m_thousandArray [i] == m_clickObj3 && ResourceManager.Instance.isTablet)) {
				if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton (false);
				}
				m_clickNum--;
				// Picking zero keeps the zero object and strips OnMouseAction and BoxCollider2D
				// from the whole column so it stops reacting. Picking index i instead destroys the
				// zero object, strips the others and records items 1..i as the composed count.
				// Unpicked items stay until AdjustObj removes them.
				for (int j = m_thousandArray.Count, k = 0; k < j; k++) {
					if (i == 0) {
						if (k == 0) {
							Destroy (m_thousandArray [0].GetComponent<OnMouseAction> ());
							Destroy (m_thousandArray [0].GetComponent<BoxCollider2D> ());
						} else {
							Destroy (m_thousandArray [k].GetComponent<OnMouseAction> ());
							Destroy (m_thousandArray [k].GetComponent<BoxCollider2D> ());
						}
					} else {
						if (k == 0) {
							Destroy (m_thousandArray [0]);
						} else {
							Destroy (m_thousandArray [k].GetComponent<OnMouseAction> ());
							Destroy (m_thousandArray [k].GetComponent<BoxCollider2D> ());
							if (k <= i) {
								m_composeThousandArray.Add (m_thousandArray [k]);
							}
						}
					}
				}
				// AdjustObj empties every column list. That also ends this loop and the ones after
				// it, since their Count drops to 0.
				if (m_clickNum < 1) {
					AdjustObj ();
				}
			}
		}

		for (int i = 0; i < m_hundredArray.Count; i++) {
			// Unlike thousands, the hundreds preview here responds to enter only; tablet taps have
			// their own block below.
			if (eventString == "enter" && sender == m_hundredArray [i]) {
				if (ResourceManager.Instance.isTablet) {
					m_clickObj = sender;
					m_tipsHundred.SetActive (false);
					m_hundredArray [0].transform.Find ("R").gameObject.SetActive (false);
					for (int j = 1; j < m_hundredArray.Count; j++) {
						m_hundredArray [j].transform.Find ("Colour").gameObject.SetActive (false);
					}
				}

				if (i == 0) {
					m_hundredArray [0].transform.Find ("R").gameObject.SetActive (true);
				} else {
					m_tipsHundred.SetActive (true);
					m_tipsHundred.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (m_hundredArray [i].name) / 100).ToString ();
					// Tips for hundreds, tens and ones use fixed offsets from the item rather than
					// renderer bounds.
					m_tipsHundred.transform.position = new Vector3 (m_hundredArray [i].transform.position.x - 1.15f, m_hundredArray [i].transform.position.y - 0.4f, 0f);
				}
				for (int j = 1; j <= i; j++) {
					m_hundredArray [j].transform.Find ("Colour").gameObject.SetActive (true);
				}
			}

			if (eventString == "exit" && sender == m_hundredArray [i] && !ResourceManager.Instance.isTablet) {
				if (i == 0) {
					m_hundredArray [0].transform.Find ("R").gameObject.SetActive (false);
				} else {
					m_tipsHundred.SetActive (false);
				}
				for (int j = 1; j < m_hundredArray.Count; j++) {
					m_hundredArray [j].transform.Find ("Colour").gameObject.SetActive (false);
				}
			}

			// Tablet tap. It records the pending pick and redraws the preview from scratch,
			// lighting items 1..i and clearing the rest.
			if (eventString == "down" && sender == m_hundredArray [i] && ResourceManager.Instance.isTablet) {
				m_clickObj = sender;
				m_hundredArray [0].transform.Find ("R").gameObject.SetActive (false);
				for (int j = 1; j <= i; j++) {
					m_hundredArray [j].transform.Find ("Colour").gameObject.SetActive (false);
				}

				if (i == 0) {
					m_hundredArray [0].transform.Find ("R").gameObject.SetActive (true);
					m_tipsHundred.SetActive (false);
				} else {
					m_hundredArray [0].transform.Find ("R").gameObject.SetActive (false);
					m_tipsHundred.SetActive (true);
					m_tipsHundred.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (m_hundredArray [i].name) / 100).ToString ();
					m_tipsHundred.transform.position = new Vector3 (m_hundredArray [i].transform.position.x - 1.15f, m_hundredArray [i].transform.position.y - 0.4f, 0f);
				}

				for (int j = 1; j < m_hundredArray.Count; j++) {
					if (j <= i) {
						m_hundredArray [j].transform.Find ("Colour").gameObject.SetActive (true);
					} else {
						m_hundredArray [j].transform.Find ("Colour").gameObject.SetActive (false);
					}
				}
			}

			// Same commit rule as thousands. Choosing zero here also turns on the R marker so the
			// choice stays visible.
			if ((eventString == "down" && sender == m_hundredArray [i] && !ResourceManager.Instance.isTablet) || (eventString == "down" && sender == p_iOSConfirmButton && m_hundredArray [i] == m_clickObj && ResourceManager.Instance.isTablet)) {
				if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton (false);
				}
				m_clickNum--;
				for (int j = m_hundredArray.Count, k = 0; k < j; k++) {
					if (i == 0) {
						if (k == 0) {
							Destroy (m_hundredArray [0].GetComponent<OnMouseAction> ());
							Destroy (m_hundredArray [0].GetComponent<BoxCollider2D> ());
							m_hundredArray [0].transform.Find ("R").gameObject.SetActive (true);
						} else {
							Destroy (m_hundredArray [k].GetComponent<OnMouseAction> ());
							Destroy (m_hundredArray [k].GetComponent<BoxCollider2D> ());
						}
					} else {
						if (k == 0) {
							Destroy (m_hundredArray [0]);
						} else {
							Destroy (m_hundredArray [k].GetComponent<OnMouseAction> ());
							Destroy (m_hundredArray [k].GetComponent<BoxCollider2D> ());
							if (k <= i) {
								m_composeHundredArray.Add (m_hundredArray [k]);
							}
						}
					}
				}
				if (m_clickNum < 1) {
					AdjustObj ();
				}
			}
		}

		for (int i = 0; i < m_tenArray.Count; i++) {
			if (eventString == "enter" && sender == m_tenArray [i]) {
				if (ResourceManager.Instance.isTablet) {
					m_clickObj1 = sender;
					m_tipsTen.SetActive (false);
					m_tenArray [0].transform.Find ("R").gameObject.SetActive (false);
					for (int j = 1; j < m_tenArray.Count; j++) {
						m_tenArray [j].transform.Find ("Colour").gameObject.SetActive (false);
					}
				}

				if (i == 0) {
					m_tenArray [0].transform.Find ("R").gameObject.SetActive (true);
				} else {
					m_tipsTen.SetActive (true);
					m_tipsTen.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (m_tenArray [i].name) / 10).ToString ();
					m_tipsTen.transform.position = new Vector3 (m_tenArray [i].transform.position.x - 1f, m_tenArray [i].transform.position.y - 0.3f, 0f);
				}
				for (int j = 1; j <= i; j++) {
					m_tenArray [j].transform.Find ("Colour").gameObject.SetActive (true);
				}
			}

			if (eventString == "exit" && sender == m_tenArray [i] && !ResourceManager.Instance.isTablet) {
				if (i == 0) {
					m_tenArray [0].transform.Find ("R").gameObject.SetActive (false);
				} else {
					m_tipsTen.SetActive (false);
				}
				for (int j = 1; j <= i; j++) {
					m_tenArray [j].transform.Find ("Colour").gameObject.SetActive (false);
				}
			}

			if (eventString == "down" && sender == m_tenArray [i] && ResourceManager.Instance.isTablet) {
				m_clickObj1 = sender;
				m_tenArray [0].transform.Find ("R").gameObject.SetActive (false);
				for (int j = 1; j < m_tenArray.Count; j++) {
					m_tenArray [j].transform.Find ("Colour").gameObject.SetActive (false);
				}

				if (i == 0) {
					m_tipsTen.SetActive (false);
					m_tenArray [0].transform.Find ("R").gameObject.SetActive (true);
				} else {
					m_tenArray [0].transform.Find ("R").gameObject.SetActive (false);
					m_tipsTen.SetActive (true);
					m_tipsTen.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (m_tenArray [i].name) / 10).ToString ();
					m_tipsTen.transform.position = new Vector3 (m_tenArray [i].transform.position.x - 1f, m_tenArray [i].transform.position.y - 0.3f, 0f);
				}

				for (int j = 1; j < m_tenArray.Count; j++) {
					if (j <= i) {
						m_tenArray [j].transform.Find ("Colour").gameObject.SetActive (true);
					} else {
						m_tenArray [j].transform.Find ("Colour").gameObject.SetActive (false);
					}
				}
			}

			// Tens and ones also clear their pending pick on commit. This keeps the all-four check
			// at the end of this method false once the round is committed.
			if ((eventString == "down" && sender == m_tenArray [i] && !ResourceManager.Instance.isTablet) || (eventString == "down" && sender == p_iOSConfirmButton && m_tenArray [i] == m_clickObj1 && ResourceManager.Instance.isTablet)) {
				if (ResourceManager.Instance.isTablet) {
					m_clickObj1 = null;
					ChangeiOSConfirmButton (false);
				}
				m_clickNum--;
				for (int j = m_tenArray.Count, k = 0; k < j; k++) {
					if (i == 0) {
						if (k == 0) {
							Destroy (m_tenArray [0].GetComponent<OnMouseAction> ());
							Destroy (m_tenArray [0].GetComponent<BoxCollider2D> ());
							m_tenArray [0].transform.Find ("R").gameObject.SetActive (true);
						} else {
							Destroy (m_tenArray [k].GetComponent<OnMouseAction> ());
							Destroy (m_tenArray [k].GetComponent<BoxCollider2D> ());
						}

					} else {
						if (k == 0) {
							Destroy (m_tenArray [0]);
						} else {
							Destroy (m_tenArray [k].GetComponent<OnMouseAction> ());
							Destroy (m_tenArray [k].GetComponent<BoxCollider2D> ());
							if (k <= i) {
								m_composeTenArray.Add (m_tenArray [k]);
							}
						}
					}
				}
				if (m_clickNum < 1) {
					AdjustObj ();
				}
			}
		}

		for (int i = 0; i < m_oneArray.Count; i++) {
			if (eventString == "enter" && sender == m_oneArray [i]) {
				if (ResourceManager.Instance.isTablet) {
					m_clickObj2 = sender;
					m_tipsOne.SetActive (false);
					m_oneArray [0].transform.Find ("R").gameObject.SetActive (false);
					for (int j = 1; j < m_oneArray.Count; j++) {
						m_oneArray [j].transform.Find ("Colour").gameObject.SetActive (false);
					}
				}

				if (i == 0) {
					m_oneArray [0].transform.Find ("R").gameObject.SetActive (true);
				} else {
					m_tipsOne.SetActive (true);
					// Petal names are plain counts, so the tip shows the name directly without
					// division.
					m_tipsOne.transform.Find ("Text").GetComponent<TextMesh> ().text = (m_oneArray [i].name);
					m_tipsOne.transform.position = new Vector3 (m_oneArray [i].transform.position.x - 0.5f, m_oneArray [i].transform.position.y + 0.35f, 0f);
				}
				for (int j = 1; j <= i; j++) {
					m_oneArray [j].transform.Find ("Colour").gameObject.SetActive (true);
				}

			}

			if (eventString == "exit" && sender == m_oneArray [i] && !ResourceManager.Instance.isTablet) {
				if (i == 0) {
					m_oneArray [0].transform.Find ("R").gameObject.SetActive (false);
				} else {
					m_tipsOne.SetActive (false);
				}
				for (int j = 1; j <= i; j++) {
					m_oneArray [j].transform.Find ("Colour").gameObject.SetActive (false);
				}
			}

			if (eventString == "down" && sender == m_oneArray [i] && ResourceManager.Instance.isTablet) {
				m_clickObj2 = sender;
				m_oneArray [0].transform.Find ("R").gameObject.SetActive (false);
				for (int j = 1; j < m_oneArray.Count; j++) {
					m_oneArray [j].transform.Find ("Colour").gameObject.SetActive (false);
				}

				if (i == 0) {
					m_tipsOne.SetActive (false);
					m_oneArray [0].transform.Find ("R").gameObject.SetActive (true);
				} else {
					m_oneArray [0].transform.Find ("R").gameObject.SetActive (false);
					m_tipsOne.SetActive (true);
					m_tipsOne.transform.Find ("Text").GetComponent<TextMesh> ().text = (m_oneArray [i].name);
					m_tipsOne.transform.position = new Vector3 (m_oneArray [i].transform.position.x - 0.5f, m_oneArray [i].transform.position.y + 0.35f, 0f);
				}

				for (int j = 1; j < m_oneArray.Count; j++) {
					if (j <= i) {
						m_oneArray [j].transform.Find ("Colour").gameObject.SetActive (true);
					} else {
						m_oneArray [j].transform.Find ("Colour").gameObject.SetActive (false);
					}
				}
			}

			if ((eventString == "down" && sender == m_oneArray [i] && !ResourceManager.Instance.isTablet) || (eventString == "down" && sender == p_iOSConfirmButton && m_oneArray [i] == m_clickObj2 && ResourceManager.Instance.isTablet)) {
				if (ResourceManager.Instance.isTablet) {
					m_clickObj2 = null;
					ChangeiOSConfirmButton (false);
				}
				m_clickNum--;
				for (int j = m_oneArray.Count, k = 0; k < j; k++) {
					if (i == 0) {
						if (k == 0) {
							Destroy (m_oneArray [0].GetComponent<OnMouseAction> ());
							Destroy (m_oneArray [0].GetComponent<BoxCollider2D> ());
							m_oneArray [0].transform.Find ("R").gameObject.SetActive (true);
						} else {
							Destroy (m_oneArray [k].GetComponent<OnMouseAction> ());
							Destroy (m_oneArray [k].GetComponent<BoxCollider2D> ());
						}

					} else {
						if (k == 0) {
							Destroy (m_oneArray [0]);
						} else {
							Destroy (m_oneArray [k].GetComponent<OnMouseAction> ());
							Destroy (m_oneArray [k].GetComponent<BoxCollider2D> ());
							if (k <= i) {
								m_composeOneArray.Add (m_oneArray [k]);
							}
						}
					}
				}
				if (m_clickNum < 1) {
					AdjustObj ();
				}
			}
		}

		// The confirm button is enabled only when all four columns hold a pending pick.
		if (ResourceManager.Instance.isTablet) {
			if (m_clickObj && m_clickObj1 && m_clickObj2 && m_clickObj3) {
				ChangeiOSConfirmButton (true);
			}
		}
	}

	/// <summary>
	/// Prepares for a new test.
	/// </summary>
	protected override void NewTest ()
	{
		// Destroying the round container removes every column object, including the committed
		// items parented under it.
		Destroy (m_petalParent);
		m_clickObj = null;
		m_clickObj1 = null;
		m_clickObj2 = null;
		m_clickObj3 = null;
		for (int i = 0; i < m_composeThousandArray.Count; i++) {
			Destroy (m_composeThousandArray [i]);
		}
		for (int i = 0; i < m_composeHundredArray.Count; i++) {
			Destroy (m_composeHundredArray [i]);
		}
		for (int i = 0; i < m_composeTenArray.Count; i++) {
			Destroy (m_composeTenArray [i]);
		}
		for (int i = 0; i < m_composeOneArray.Count; i++) {
			Destroy (m_composeOneArray [i]);
		}
		// After a failed check the moving text is still alive. After a success SetTextColor has
		// already destroyed it, and Unity's null check skips it.
		if (m_moveText) {
			Destroy (m_moveText);
		}

		m_composeThousandArray.Clear ();
		m_composeHundredArray.Clear ();
		m_composeTenArray.Clear ();
		m_composeOneArray.Clear ();
		// All lists must be empty before BuildSectionUI runs, because it appends to them.
		m_oneArray.Clear ();
		m_tenArray.Clear ();
		m_hundredArray.Clear ();
		m_thousandArray.Clear ();
		this.BuildSectionUI ();
		// Input is released only after the new board exists.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Redo the current test.
	/// </summary>
	private void RedoCurrentTest ()
	{
		// Leaves m_currentTest unchanged, so the same target is rebuilt, and reports neither
		// success nor failure.
		m_currentTestIsCorrect = false;
		this.NewTest ();
	}

	/// <summary>
	/// Method called before starting new test.
	/// </summary>
	private void Finish ()
	{
		// Only success advances m_currentTest, so after a failure the next board uses the same
		// target. The rate counts completed targets; after the third success it is 3 / 7, about
		// 0.43.
		if (m_currentTestIsCorrect) {

			m_currentTest += 1;
			float successRate = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (successRate);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Runs once per round after the fourth commit. It sets m_duringAnimation so MouseActions
	/// ignores input until NewTest, removes every column object not in a compose list, and starts
	/// checking at thousands.
	/// </summary>
	private void AdjustObj ()
	{
		m_duringAnimation = true;
		m_tipsThousand.SetActive (false);
		m_tipsHundred.SetActive (false);
		m_tipsTen.SetActive (false);
		m_tipsOne.SetActive (false);
		// Each object is kept only if found in its compose list. Afterwards the column list is
		// cleared, leaving the compose lists as the only references to the kept items.
		for (int i = 0; i < m_thousandArray.Count; i++) {
			bool m_isCompare = false;
			for (int j = 0; j < m_composeThousandArray.Count; j++) {
				if (m_thousandArray [i] == m_composeThousandArray [j]) {
					m_isCompare = true;
				}
			}
			if (!m_isCompare) {
				Destroy (m_thousandArray [i]);
			}
		}
		m_thousandArray.Clear ();
		for (int i = 0; i < m_hundredArray.Count; i++) {
			bool m_isCompare = false;
			for (int j = 0; j < m_composeHundredArray.Count; j++) {
				if (m_hundredArray [i] == m_composeHundredArray [j]) {
					m_isCompare = true;
				}
			}
			if (!m_isCompare) {
				Destroy (m_hundredArray [i]);
			}
		}
		m_hundredArray.Clear ();
		for (int i = 0; i < m_tenArray.Count; i++) {
			bool m_isCompare = false;
			for (int j = 0; j < m_composeTenArray.Count; j++) {
				if (m_tenArray [i] == m_composeTenArray [j]) {
					m_isCompare = true;
				}
			}
			if (!m_isCompare) {
				Destroy (m_tenArray [i]);
			}
		}
		m_tenArray.Clear ();
		for (int i = 0; i < m_oneArray.Count; i++) {
			bool m_isCompare = false;
			for (int j = 0; j < m_composeOneArray.Count; j++) {
				if (m_oneArray [i] == m_composeOneArray [j]) {
					m_isCompare = true;
				}
			}
			if (!m_isCompare) {
				Destroy (m_oneArray [i]);
			}
		}
		m_oneArray.Clear ();

		// Blank places become zeros so every place can be compared; 45 now reads '0, ', '0', '4',
		// '5'. The thousands zero keeps the ', ' suffix to match the moving text's Count + ', '.
		if (m_text.transform.Find ("TextThousand").GetComponent<TextMesh> ().text == string.Empty) {
			m_text.transform.Find ("TextThousand").GetComponent<TextMesh> ().text = "0, ";
		}
		if (m_text.transform.Find ("TextHundred").GetComponent<TextMesh> ().text == string.Empty) {
			m_text.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = "0";
		}
		if (m_text.transform.Find ("TextTen").GetComponent<TextMesh> ().text == string.Empty) {
			m_text.transform.Find ("TextTen").GetComponent<TextMesh> ().text = "0";
		}
		if (m_text.transform.Find ("TextOne").GetComponent<TextMesh> ().text == string.Empty) {
			m_text.transform.Find ("TextOne").GetComponent<TextMesh> ().text = "0";
		}


		// The chain always starts at thousands and moves on to hundred, ten and one through
		// SetTextColor.
		m_status = "thousand";
		m_floor.SetActive (true);
		m_text.transform.Find ("Floor").gameObject.SetActive (true);
		StartDrawLines ();
	}

	/// <summary>
	/// Called by AdjustObj, and by name through iTween from SetTextColor. It builds the moving
	/// number for the place in m_status, dims the other places' items and creates line end points.
	/// Ten and one keep the floor scale set by hundred, so the phases must run in order.
	/// </summary>
	private void StartDrawLines ()
	{
		switch (m_status) {
		case "thousand":
			// The clone shows the picked count in this place with zeros below it; three thousands
			// items give '3, ', '0', '0', '0'. The current place is opaque blue and the lower
			// places half transparent.
			m_moveText = Instantiate (m_text);
			m_moveText.transform.Find ("Floor").gameObject.SetActive (false);
			m_moveText.transform.Find ("TextThousand").GetComponent<TextMesh> ().text = m_composeThousandArray.Count.ToString () + ", ";
			m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = "0";
			m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = "0";
			m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = "0";
			m_moveText.transform.Find ("TextThousand").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 255);
			m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 127);
			m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 127);
			m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 127);
			// A non-zero count sits 2.5 left of the column and is centred on the picked stack
			// using integer halving. Thousands use 0.55 per item: 3 items give -3.45 + 1 * 0.55 =
			// -2.9, and 4 give -3.45 + 2 * 0.55 - 0.275 = -2.625.
			float tempPosY = -2.45f;
			float tempPosX = m_randomPetalPos [m_currentTest, 0] * 3 - 3.5f - 2.5f;
			// A zero count starts at the column itself; MoveZeroText later slides it left, since
			// no lines are drawn.
			if (m_composeThousandArray.Count == 0) {
				m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = "0";
				tempPosY = -3.45f;
				tempPosX = m_randomPetalPos [m_currentTest, 0] * 3 - 3.5f;
			} else if (m_composeThousandArray.Count % 2 == 0) {
				tempPosY = -3.45f + m_composeThousandArray.Count / 2 * 0.55f - 0.275f;
			} else {
				tempPosY = -3.45f + m_composeThousandArray.Count / 2 * 0.55f;
			}
			m_moveText.transform.position = new Vector3 (tempPosX, tempPosY, 0);
			// Hidden until MoveDrawLines or MoveZeroText shows it.
			m_moveText.SetActive (false);
			m_floor.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 0] * 3 - 3.5f, m_floor.transform.position.y, 0);
			m_floor.transform.localScale = new Vector3 (0.8f, 0.8f, 0);
			// The target's Floor marker moves under the digit being checked.
			m_text.transform.Find ("Floor").position = m_text.transform.Find ("TextThousand").position;
			// Picked items become line starts. MoveDrawLines clears m_lineStartPos at its end, so
			// the list holds only this place's items.
			if (m_composeThousandArray.Count > 0) {
				for (int i = 0; i < m_composeThousandArray.Count; i++) {
					m_lineStartPos.Add (m_composeThousandArray [i]);
				}
			}
			// The current place's picked items are opaque and all others are at quarter alpha,
			// showing which place is being counted.
			for (int i = 0; i < m_composeThousandArray.Count; i++) {
				m_composeThousandArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				m_composeThousandArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
			}
			for (int i = 0; i < m_composeHundredArray.Count; i++) {
				m_composeHundredArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeHundredArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeTenArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeOneArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			break;
		case "hundred":
			m_moveText = Instantiate (m_text);
			m_moveText.transform.Find ("Floor").gameObject.SetActive (false);
			m_moveText.transform.Find ("TextThousand").GetComponent<TextMesh> ().text = string.Empty;
			m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = m_composeHundredArray.Count.ToString ();
			m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = "0";
			m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = "0";
			m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 255);
			m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 127);
			m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 127);
			// Hundreds, tens and ones centre on 0.7125 per item, the stack row spacing. For
			// example, 5 hundreds give -3.35 + 2 * 0.7125 = -1.925.
			tempPosY = -3.35f;
			tempPosX = m_randomPetalPos [m_currentTest, 1] * 3 - 3.5f - 2.5f;
			if (m_composeHundredArray.Count == 0) {
				m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = "0";
				tempPosY = -3.35f;
				tempPosX = m_randomPetalPos [m_currentTest, 1] * 3 - 3.5f;
			} else if (m_composeHundredArray.Count % 2 == 0) {
				tempPosY = -3.35f + m_composeHundredArray.Count / 2 * 0.7125f - 0.35625f;
			} else {
				tempPosY = -3.35f + m_composeHundredArray.Count / 2 * 0.7125f;
			}
			m_moveText.transform.position = new Vector3 (tempPosX, tempPosY, 0);
			m_moveText.SetActive (false);
			m_floor.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 1] * 3 - 3.5f, m_floor.transform.position.y, 0);
			// Hundreds narrows the floor; tens and ones set no scale and keep this one.
			m_floor.transform.localScale = new Vector3 (0.5f, 0.8f, 0);
			m_text.transform.Find ("Floor").position = m_text.transform.Find ("TextHundred").position;
			if (m_composeHundredArray.Count > 0) {
				for (int i = 0; i < m_composeHundredArray.Count; i++) {
					m_lineStartPos.Add (m_composeHundredArray [i]);
				}
			}
			for (int i = 0; i < m_composeThousandArray.Count; i++) {
				m_composeThousandArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeThousandArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			for (int i = 0; i < m_composeHundredArray.Count; i++) {
				m_composeHundredArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				m_composeHundredArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
			}
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeTenArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeOneArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			break;
		case "ten":
			m_moveText = Instantiate (m_text);
			m_moveText.transform.Find ("Floor").gameObject.SetActive (false);
			m_moveText.transform.Find ("TextThousand").GetComponent<TextMesh> ().text = string.Empty;
			m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
			m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = m_composeTenArray.Count.ToString ();
			m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = "0";
			m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 255);
			m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 127);
			tempPosY = -3.35f;
			tempPosX = m_randomPetalPos [m_currentTest, 2] * 3 - 3.5f - 2.5f;
			if (m_composeTenArray.Count == 0) {
				m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = "0";
				tempPosY = -3.35f;
				tempPosX = m_randomPetalPos [m_currentTest, 2] * 3 - 3.5f;
			} else if (m_composeTenArray.Count % 2 == 0) {
				tempPosY = -3.35f + m_composeTenArray.Count / 2 * 0.7125f - 0.35625f;
			} else {
				tempPosY = -3.35f + m_composeTenArray.Count / 2 * 0.7125f;
			}
			m_moveText.transform.position = new Vector3 (tempPosX, tempPosY, 0);
			m_moveText.SetActive (false);
			m_floor.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 2] * 3 - 3.5f, m_floor.transform.position.y, 0);
			m_text.transform.Find ("Floor").position = m_text.transform.Find ("TextTen").position;
			if (m_composeTenArray.Count > 0) {
				for (int i = 0; i < m_composeTenArray.Count; i++) {
					m_lineStartPos.Add (m_composeTenArray [i]);
				}
			}
			for (int i = 0; i < m_composeThousandArray.Count; i++) {
				m_composeThousandArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeThousandArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			for (int i = 0; i < m_composeHundredArray.Count; i++) {
				m_composeHundredArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeHundredArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				m_composeTenArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
			}
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeOneArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			break;
		case "one":
			m_moveText = Instantiate (m_text);
			m_moveText.transform.Find ("Floor").gameObject.SetActive (false);
			m_moveText.transform.Find ("TextThousand").GetComponent<TextMesh> ().text = string.Empty;
			m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
			m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = string.Empty;
			m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = m_composeOneArray.Count.ToString ();
			m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color32 (7, 120, 229, 255);
			// The ones zero case starts at -3.7, but non-zero ones counts centre from -3.35 like
			// tens.
			tempPosY = -3.7f;
			tempPosX = m_randomPetalPos [m_currentTest, 3] * 3 - 3.5f - 2.5f;
			if (m_composeOneArray.Count == 0) {
				m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = "0";
				tempPosY = -3.7f;
				tempPosX = m_randomPetalPos [m_currentTest, 3] * 3 - 3.5f;
			} else if (m_composeOneArray.Count % 2 == 0) {
				tempPosY = -3.35f + m_composeOneArray.Count / 2 * 0.7125f - 0.35625f;
			} else {
				tempPosY = -3.35f + m_composeOneArray.Count / 2 * 0.7125f;
			}
			m_moveText.transform.position = new Vector3 (tempPosX, tempPosY, 0);
			m_moveText.SetActive (false);
			m_floor.transform.position = new Vector3 (m_randomPetalPos [m_currentTest, 3] * 3 - 3.5f, m_floor.transform.position.y, 0);
			m_text.transform.Find ("Floor").position = m_text.transform.Find ("TextOne").position;
			if (m_composeOneArray.Count > 0) {
				for (int i = 0; i < m_composeOneArray.Count; i++) {
					m_lineStartPos.Add (m_composeOneArray [i]);
				}
			}
			for (int i = 0; i < m_composeThousandArray.Count; i++) {
				m_composeThousandArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeThousandArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			for (int i = 0; i < m_composeHundredArray.Count; i++) {
				m_composeHundredArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeHundredArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
				m_composeTenArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.25f);
			}
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				m_composeOneArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
			}
			break;
		default:
			break;
		}

		// Draw bundle lines
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			// One empty end object per start, named End0, End1 and so on, placed at the start so
			// each line begins with zero length. For thousands it is lowered by half the item's
			// height minus 0.2, matching the start offset drawBundleLines uses.
			GameObject m_object = new GameObject ("End" + i.ToString ());
			m_object.transform.position = m_lineStartPos[i].transform.position;
			if (m_status == "thousand") {
				m_object.transform.position = new Vector3 (m_lineStartPos [i].transform.position.x, m_lineStartPos [i].transform.position.y - m_lineStartPos [i].GetComponent<Renderer> ().bounds.size.y / 2.0f + 0.2f, 0f);
			}
			m_lineEndPos.Add (m_object);
		}
		// With no picked items there is nothing to draw, so the zero path goes straight to sliding
		// the text.
		if (m_lineStartPos.Count > 0) {
			StartCoroutine (MoveDrawLines ());
		} else {
			MoveZeroText ();
		}
	}

	/// <summary>
	/// Coroutine that lets Update draw lines while the end objects fly to the moving text, then
	/// cleans up and hands on to MoveText. The total wait is 1.5 s against a 0.8 s tween, so the
	/// lines reach the text and hold before removal.
	/// </summary>
	private IEnumerator MoveDrawLines ()
	{
		// Set only after m_lineStartPos is filled, because drawBundleLines reads tempStart[0].
		m_isDrawLine = true;
		// Move line ends next to the moving text
		for (int i = 0; i < m_lineEndPos.Count; i++) {
			// The end targets cancel drawBundleLines' offsets. For ones the y is lowered by the
			// half height it adds back; otherwise x is shifted right by the half width it
			// subtracts. Either way every line ends at (TextOne.x + 0.5, moving text y).
			if (m_status == "one") {
				iTween.MoveTo (m_lineEndPos [i], iTween.Hash ("x", m_moveText.transform.Find ("TextOne").position.x + 0.5f, "y", m_moveText.transform.position.y - m_lineStartPos [0].transform.Find ("Colour").GetComponent<Renderer> ().bounds.size.y / 2.0f, "easeType", "linear", "time", 0.8));
			} else {
				iTween.MoveTo (m_lineEndPos [i], iTween.Hash ("x", m_moveText.transform.Find ("TextOne").position.x + 0.5f + m_lineStartPos [0].transform.Find ("Colour").GetComponent<Renderer> ().bounds.size.x / 2.0f, "y", m_moveText.transform.position.y, "easeType", "linear", "time", 0.8));
			}
		}
		// The moving text appears while the lines are still travelling.
		yield return new WaitForSeconds (0.6f);
		m_moveText.SetActive (true);
		yield return new WaitForSeconds (0.9f);

		// Stops Update's redraw before the lines and end objects are destroyed.
		m_isDrawLine = false;
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		m_lineStartPos.Clear ();
		for (int i = 0; i < m_lineEndPos.Count; i++) {
			Destroy (m_lineEndPos [i]);
		}
		m_lineEndPos.Clear ();
		MoveText ();
	}

	/// <summary>
	/// Zero-count path: shows the text and slides it 2 units left before MoveText. iTween calls
	/// oncomplete methods by name on this object, so renaming MoveText, CompareText, End,
	/// SetTextColor or StartDrawLines needs the strings updated too.
	/// </summary>
	private void MoveZeroText ()
	{
		m_moveText.SetActive (true);
		// Move Text
		iTween.MoveTo (m_moveText, iTween.Hash ("x", m_moveText.transform.position.x - 2f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Carries the moving number to 0.8 below the target text, aligned on x, then CompareText
	/// checks it.
	/// </summary>
	private void MoveText ()
	{
		// Move Text
		iTween.MoveTo (m_moveText, iTween.Hash ("x", m_text.transform.position.x, "y", m_text.transform.position.y - 0.8f, "easeType", "linear", "time", 0.5, "oncomplete", "CompareText", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Compares only the current place's string on both texts; for target 4507 the hundred phase
	/// needs the picked hundreds count to read '5'. A match lifts that digit to the target's y and
	/// continues to SetTextColor. A mismatch turns this place and the lower places red, points
	/// p_beaconMiddle at the digit, drops the text to y -5 and ends in End.
	/// </summary>
	private void CompareText ()
	{
		switch (m_status) {
		case "thousand":
			if (m_moveText.transform.Find ("TextThousand").GetComponent<TextMesh> ().text == m_text.transform.Find ("TextThousand").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("TextThousand").gameObject, iTween.Hash ("y", m_text.transform.Find ("TextThousand").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
			} else {
				m_moveText.transform.Find ("TextThousand").GetComponent<TextMesh> ().color = Color.red;
				m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = Color.red;
				m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = Color.red;
				m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3 (m_moveText.transform.Find ("TextThousand").position.x, 0, 0);
				iTween.MoveTo (m_moveText, iTween.Hash ("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
			}
			break;
		case "hundred":
			if (m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text == m_text.transform.Find ("TextHundred").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("TextHundred").gameObject, iTween.Hash ("y", m_text.transform.Find ("TextHundred").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
			} else {
				m_moveText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = Color.red;
				m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = Color.red;
				m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3 (m_moveText.transform.Find ("TextHundred").position.x, 0, 0);
				iTween.MoveTo (m_moveText, iTween.Hash ("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
			}
			break;
		case "ten":
			if (m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().text == m_text.transform.Find ("TextTen").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("TextTen").gameObject, iTween.Hash ("y", m_text.transform.Find ("TextTen").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
			} else {
				m_moveText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = Color.red;
				m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3 (m_moveText.transform.Find ("TextTen").position.x, 0, 0);
				iTween.MoveTo (m_moveText, iTween.Hash ("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
			}
			break;
		case "one":
			if (m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().text == m_text.transform.Find ("TextOne").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (m_moveText.transform.Find ("TextOne").gameObject, iTween.Hash ("y", m_text.transform.Find ("TextOne").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
			} else {
				m_moveText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;
				p_beaconMiddle.transform.position = new Vector3 (m_moveText.transform.Find ("TextOne").position.x, 0, 0);
				iTween.MoveTo (m_moveText, iTween.Hash ("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Failure path: one wrong place ends the whole round as incorrect.
	/// </summary>
	private void End ()
	{
		m_currentTestIsCorrect = false;
		this.Finish ();
	}

	/// <summary>
	/// Marks the matched place dark green on the target, removes the moving text and advances
	/// m_status to the next place.
	/// </summary>
	private void SetTextColor ()
	{
		switch (m_status) {
		case "thousand":
			m_text.transform.Find ("TextThousand").GetComponent<TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			Destroy (m_moveText);
			m_status = "hundred";
			// A MoveTo on this object with only a time is used for its oncomplete, which calls
			// StartDrawLines by name after 0.5 s.
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "StartDrawLines", "onCompleteTarget", this.gameObject));
			break;
		case "hundred":
			m_text.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			Destroy (m_moveText);
			m_status = "ten";
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "StartDrawLines", "onCompleteTarget", this.gameObject));
			break;
		case "ten":
			m_text.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			Destroy (m_moveText);
			m_status = "one";
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "StartDrawLines", "onCompleteTarget", this.gameObject));
			break;
		// The last place restores full opacity on all picked items, hides both floor markers and
		// reports success.
		case "one":
			m_text.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			Destroy (m_moveText);

			for (int i = 0; i < m_composeThousandArray.Count; i++) {
				m_composeThousandArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				m_composeThousandArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1f);
			}
			for (int i = 0; i < m_composeHundredArray.Count; i++) {
				m_composeHundredArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				m_composeHundredArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1);
			}
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				m_composeTenArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1f);
			}
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				m_composeOneArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1f);
			}
			m_floor.SetActive (false);
			m_text.transform.Find ("Floor").gameObject.SetActive (false);
			m_currentTestIsCorrect = true;
			this.Finish ();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Called every frame from Update while m_isDrawLine holds. After destroying the previous
	/// frame's lines, it creates one 0.05-wide blue VectorLine per start/end pair. tempStart must
	/// not be empty, because its first item's Colour width sets the shared x offset.
	/// </summary>
	private void drawBundleLines (List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		float xOffset = 0;
		float yOffset = 0;
		// By default lines start at each item's left edge, half the Colour width from its centre.
		xOffset = - tempStart [0].transform.Find ("Colour").GetComponent<Renderer> ().bounds.size.x / 2.0f;
		// Ones instead start at the top centre of the petal.
		if (m_status == "one" && m_composeOneArray.Count > 0) {
			yOffset = m_composeOneArray [0].transform.Find ("Colour").GetComponent<Renderer> ().bounds.size.y / 2.0f;
			xOffset = 0f;
		}
		// Thousands start 0.2 above the item's lower edge (half its height below centre), the same
		// point their end objects began at.
		if (m_status == "thousand" && m_composeThousandArray.Count > 0) {
			yOffset = -m_composeThousandArray [0].GetComponent<Renderer> ().bounds.size.y / 2.0f + 0.2f;
		}
		for (int i = 0; i < tempStart.Count; i++) {
			if (m_status == "thousand") {
				linePoints [0] = new Vector2 (tempStart [i].transform.position.x + xOffset, tempStart [i].transform.position.y + yOffset);
				// Thousands end points take no y offset, because their end objects were already
				// lowered when created.
				linePoints [1] = new Vector2 (tempEnd [i].transform.position.x + xOffset, tempEnd [i].transform.position.y);
			} else {
				linePoints [0] = new Vector2 (tempStart [i].transform.position.x + xOffset, tempStart [i].transform.position.y + yOffset);
				linePoints [1] = new Vector2 (tempEnd [i].transform.position.x + xOffset, tempEnd [i].transform.position.y + yOffset);
			}
			line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor (new Color32 (7, 120, 229, 255));
			line.Draw ();
			ListLines.Add (line);
		}

		// The first time the line canvas is found below sorting order 15, it is switched to world
		// space and raised to 15; after that the check skips it.
		if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15) {
			GameObject m_canvas = GameObject.Find ("VectorCanvas");
			m_canvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			m_canvas.GetComponent<Canvas> ().sortingOrder = 15;
		}
	}
}
