/*
 * Runs a place-value counting exercise over seven tests. Each test scatters a pile of coloured
 * petals, and a bee shows a number. The player picks the unit (thousand, hundred, ten or one) for
 * which that many groups hold exactly the pile. Start rolls every test's values, and
 * BuildSectionUI lays out the four unit buttons and the pile. A click clones the chosen unit's
 * greyed template once per bee number and starts a chain of iTween callbacks that ends in Finish,
 * either directly or through ToColor or MoveParentDown. The answer is judged by comparing the
 * loose petal count with the white petal slots gathered while greying the clones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class GPPVBeePetalsManager : SectionManager
{
	/// <summary>
	/// White petal slots of the cloned groups, in fill order. SetFlowerColorToAshen appends to it
	/// and MovePetal sends the i-th loose petal to the i-th slot, so its count is the capacity of
	/// the player's answer.
	/// </summary>
	private List<GameObject> m_whitePetal = new List<GameObject>();
	/// <summary>
	/// Loose petals spawned by InstantiatePetal. After MovePetal it holds only the leftovers (too
	/// many petals) or is cleared, and UpdatePlayerOnFailure reads whatever remains.
	/// </summary>
	private List<GameObject> m_petalObject = new List<GameObject>();
	private List<GameObject> m_errorPetalArray = new List<GameObject>();
	/// <summary>
	/// Clones of the thousand, hundred, ten and one templates made by MouseDown, one per bee
	/// number. Within a test only the list for the clicked unit is filled.
	/// </summary>
	private List<GameObject> m_composeThousandArray = new List<GameObject>();
	private List<GameObject> m_composeHundredArray = new List<GameObject>();
	private List<GameObject> m_composeTenArray = new List<GameObject>();
	private List<GameObject> m_composeOneArray = new List<GameObject>();
	/// <summary>
	/// Set by MoveBeeToCentre to the very list object of the clicked unit, so layout, lines,
	/// colouring and the drop all act on the groups MouseDown made.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	
	private GameObject m_hundredButton;
	private GameObject m_thousandButton;
	private GameObject m_tenButton;
	private GameObject m_oneButton;
	private GameObject m_bee;
	private GameObject m_petalParent;
	private GameObject m_moveBee;
	/// <summary>
	/// The bee's text child, detached by MoveBee so it stays in place as the end point of the lines
	/// while the bee flies off.
	/// </summary>
	private GameObject m_beeText;
	/// <summary>
	/// Tablet only: the button pressed last. It is highlighted on "down" and committed on "up".
	/// </summary>
	private GameObject m_iosButton;

	/// <summary>
	/// Number of tests. It also sizes the three per-test arrays and is the divisor of the progress
	/// rate in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by MouseDown and cleared only at the end of NewTest. While it is true, MouseActions
	/// drops every event before even the base class sees it.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	
	/// <summary>
	/// Per test: total loose petals to spawn.
	/// </summary>
	private int[] m_randomPetal;
	/// <summary>
	/// Per test: the number shown on the bee, which is also how many groups MouseDown clones.
	/// </summary>
	private int[] m_randomTipsNum;
	/// <summary>
	/// Per test: a colour from 0 to 4, used by InstantiatePetal only for piles under ten petals.
	/// </summary>
	private int[] m_randomColor;
	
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
	/// Spawn position, rotation and scale of each loose petal, filled in step with m_petalObject
	/// and cleared by NewTest.
	/// </summary>
	private List<Vector3> m_petalPos = new List<Vector3>();
	private List<Vector3> m_petalRotation = new List<Vector3>();
	private List<Vector3> m_petalScale = new List<Vector3>();
	/// <summary>
	/// The lines of the current frame. drawBundleLines destroys and rebuilds them every frame, and
	/// RemoveLines destroys them for good.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private VectorLine line;
	/// <summary>
	/// Two-point buffer reused for every line: its start is at a group and its end is just under
	/// the bee text.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2] {Vector2.zero, Vector2.zero };
	private bool m_isDrawLine;
	
	static Dictionary<string, int> crt;
    static Dictionary<string, int> cru; 
	
	private void Start()
	{
		BuildCommonUI();    // Create status bar, buttons etc that is common through out all section

		LoadAssetBundle(); // Load the lesson's asset bundle
		// InitGameVariables needs m_Bk from the bundle, and BuildSectionUI needs both the prefabs
		// and the per-test arrays, so this order must hold.
		InitGameVariables();

        // Start from the first test. Finish advances this index only on a correct answer.
        m_currentTest = 0;
		BuildSectionUI();    // Build the section
	}
	private void Update(){
		
		// Between StartDrawLines and RemoveLines the lines are rebuilt every frame so they follow
		// the groups and the bee text while they tween. A blocked state pauses the redraw.
		if(!p_blocked && m_isDrawLine){ 
			
			drawBundleLines(m_lineStartPos, m_beeText);
			
		}
	}
	protected override void LoadAssetBundle(){ //Virtual function that is to be overriden by children classes to load the corresponding assetBundle
		// Fonts are set on the loaded prefabs rather than on instances, so every later Instantiate
		// of Hundred, Ten, One, Thousand and Bee inherits them. A TextMesh needs both the font and
		// that font's material on its MeshRenderer.
		Font myFont = ResourceManager.Instance.defaultChineseFont;
		
		m_hundredButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
		m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = myFont;
		m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = myFont.material;

		m_tenButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
		m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = myFont;
		m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = myFont.material;

		m_oneButtonPrefab = p_assetBundle.LoadAsset<GameObject>("One");
		m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = myFont;
		m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = myFont.material;

		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Bee");
		m_beePrefab.transform.Find("Text").GetComponent<TextMesh>().font = myFont;
		m_beePrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = myFont.material;
		
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_petalLPrefab = p_assetBundle.LoadAsset<GameObject>("PetalL");

		m_thousandPrefab = p_assetBundle.LoadAsset<GameObject>("Thousand");
		m_thousandPrefab.transform.Find("text").GetComponent<TextMesh>().font = myFont;
		m_thousandPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = myFont.material;

		m_flowerNurseryPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerNursery");
		// Only its sprite is used, as the section background in InitGameVariables.
		m_Bk = p_assetBundle.LoadAsset<GameObject>("BK");
	}
	
	protected override void InitGameVariables(){ //virtual function to be overriden by children classes
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[m_maxTest];
		m_randomTipsNum = new int[m_maxTest];
		m_randomColor = new int[m_maxTest];
		// k carries over between loop passes. Above level 0 it is re-rolled only on even i, so
		// each odd test reuses the unit of the test before it.
		int k = 0;
		for(int i = 0; i < m_maxTest; ++i){
			if(m_currentLevel == 0){                //test level
				// Test level: a unit from 0 to 3 (one, ten, hundred, thousand) is rolled for every
				// test. Integer Random.Range excludes its upper bound.
				k = Random.Range(0, 4);
			}
			else{                                   //higher level
				if(i % 2 == 0){
					// Higher levels never roll unit 0, so even tests there are always tens,
					// hundreds or thousands.
					k = Random.Range(1, 4);
				}
			}
			if(k == 0){
				// Ones: 1 to 9 petals, and the bee shows the same number.
				m_randomPetal[i] = Random.Range(1, 10);
				m_randomTipsNum[i] = m_randomPetal[i];
			}
			else if(k == 1){
				if(m_currentLevel == 0){
					// Tens: level 0 gives 10 to 90, higher levels give 10 to 40. The bee shows the
					// count of tens.
					m_randomPetal[i] = Random.Range(1, 10) * 10;
				}
				else{
					m_randomPetal[i] = Random.Range(1, 5) * 10;
				}
				m_randomTipsNum[i] = m_randomPetal[i] / 10;
				// Odd test above level 0: the pile is the same as the previous test's, but the bee
				// counts it in the next smaller unit. For example, 30 petals makes the bee show
				// 30.
				if(m_currentLevel > 0 && i % 2 == 1){
					m_randomPetal[i] = m_randomPetal[i - 1];
					m_randomTipsNum[i] = m_randomPetal[i - 1] / 1;
				}
			}
			else if(k == 2){
				if(m_currentLevel == 0){
					m_randomPetal[i] = Random.Range(1, 10) * 100;
				}
				else{
					m_randomPetal[i] = Random.Range(1, 5) * 100;
				}
				m_randomTipsNum[i] = m_randomPetal[i] / 100;
				// For example, a previous test of 300 petals with bee 3 gives this test 300 petals
				// with bee 30, which is thirty tens.
				if(m_currentLevel > 0 && i % 2 == 1){
					m_randomPetal[i] = m_randomPetal[i - 1];
					m_randomTipsNum[i] = m_randomPetal[i - 1] / 10;
				}
			}
			else{
				// Thousands at every level: 1000 to 4000 petals.
				m_randomPetal[i] = Random.Range(1, 5) * 1000;
				m_randomTipsNum[i] = m_randomPetal[i] / 1000;
				if(m_currentLevel > 0 && i % 2 == 1){
					m_randomPetal[i] = m_randomPetal[i - 1];
					m_randomTipsNum[i] = m_randomPetal[i - 1] / 100;
				}
			}
			
			m_randomColor[i] = Random.Range(0, 5);
		}
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_Bk.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI(){
		// Fresh container for the petals, the groups, the flying bee and its text. NewTest
		// destroys it, which removes all of them at once.
		m_petalParent = new GameObject("Parent");
		//bee
		if(!m_bee){
			m_bee = Instantiate(m_beePrefab);
		}else{
			m_bee.SetActive(true);
		}
		m_bee.transform.position = new Vector3(0f, 4.3f, 0f);
		m_bee.transform.Find("Enter").gameObject.SetActive(false);
		m_bee.transform.Find("Exit").gameObject.SetActive(false);
		m_bee.transform.Find("Up").gameObject.SetActive(true);
		m_bee.transform.Find("Text").gameObject.SetActive(true);
		m_bee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		
		////hundred button
		m_hundredButton = Instantiate(m_hundredButtonPrefab);
		m_hundredButton.name = m_hundredButtonPrefab.name;
		// The hundred button anchors the row at x -1.5. The thousand button goes to its left, and
		// ten and one go to its right.
		m_hundredButton.transform.position = new Vector3(-1.5f, 0.5f, 0f);
		m_hundredButton.transform.Find("Line").transform.localScale = new Vector3(1f, 0.65f, 0f);
		// The Line child sits 0.15 left of the button's left edge, at y 0.
		m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2f - 0.15f, 0f, 0f);
		m_hundredButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_hundredButton.transform.Find("text").localPosition = new Vector3(0f, -3f, 0f);

		// Each button gets its own hidden bee named "Bee" carrying the test number. MouseEnter
		// shows it, and MouseDown takes it as the bee that flies.
		GameObject temp = Instantiate(m_beePrefab);
		temp.transform.Find("Enter").gameObject.SetActive(false);
		temp.transform.Find("Exit").gameObject.SetActive(false);
		temp.transform.Find("Up").gameObject.SetActive(false);
		temp.transform.Find("Text").gameObject.SetActive(false);
		temp.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		temp.name = "Bee";
		temp.transform.position = new Vector3(m_hundredButton.transform.position.x, 2.5f, 0f);
		temp.transform.SetParent(m_hundredButton.transform);

		temp = Instantiate(m_flowerBindPrefab);
		temp.name = "flower";
		temp.transform.SetParent(m_hundredButton.transform);
		temp.transform.localPosition = new Vector3(0f, -1.5f, 0f);
		temp.transform.localScale = new Vector3(0.7f, 0.7f, 0f);
		// The preview loses its collider and OnMouseAction, so it raises no mouse events of its
		// own.
		Destroy(temp.GetComponent<BoxCollider2D>());
		Destroy(temp.GetComponent<OnMouseAction>());
		// The hidden Branch child is the template MouseDown clones for each hundred. It is placed
		// and scaled like the preview.
		m_hundredButton.transform.Find("Branch").transform.position = temp.transform.position;
		m_hundredButton.transform.Find("Branch").transform.localScale = temp.transform.localScale;
		m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);

		////thousand button
		m_thousandButton = Instantiate(m_thousandPrefab);
		m_thousandButton.name = m_thousandPrefab.name;
		// The thousand button's centre lies half of both widths plus a 0.3 gap left of the
		// hundred's centre. The widths come from renderer bounds, which are read before those
		// renderers are disabled.
		float buttonPos = m_hundredButton.transform.position.x - (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_thousandButton.GetComponent<Renderer>().bounds.size.x) / 2f - 0.3f;
		m_thousandButton.transform.position = new Vector3(buttonPos, 0.5f, 0f);
		m_thousandButton.transform.Find("Line").transform.localScale = new Vector3(1f, 0.65f, 0f);
		m_thousandButton.transform.Find("Line").transform.position = new Vector3(m_thousandButton.transform.position.x - m_thousandButton.GetComponent<Renderer>().bounds.size.x / 2f - 0.15f, 0f, 0f);
		m_thousandButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_thousandButton.transform.Find("text").GetComponent<TextMesh>().text = "1000";
		m_thousandButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_thousandButton.transform.Find("text").localPosition = new Vector3(0f, -3f, 0f);
		// Button sprites stay off until MouseEnter turns them on as a hover highlight.
		m_thousandButton.GetComponent<SpriteRenderer>().enabled = false;

		temp = Instantiate(m_beePrefab);
		temp.transform.Find("Enter").gameObject.SetActive(false);
		temp.transform.Find("Exit").gameObject.SetActive(false);
		temp.transform.Find("Up").gameObject.SetActive(false);
		temp.transform.Find("Text").gameObject.SetActive(false);
		temp.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		temp.name = "Bee";
		temp.transform.position = new Vector3(m_thousandButton.transform.position.x, 2.5f, 0f);
		temp.transform.SetParent(m_thousandButton.transform);

		temp = Instantiate(m_flowerNurseryPrefab);
		temp.name = "flower";
		Destroy(temp.GetComponent<BoxCollider2D>());
		temp.transform.SetParent(m_thousandButton.transform);
		temp.transform.localScale = new Vector3(0.8f, 0.8f, 0f);
		temp.transform.localPosition = new Vector3(0f, -1.5f, 0f);
		m_thousandButton.transform.Find("FlowerNursery").transform.position = temp.transform.position;
		m_thousandButton.transform.Find("FlowerNursery").transform.localScale = new Vector3(0.4f, 0.5f, 0f);
		// Greying this template adds its 1000 slots to m_whitePetal. MouseDown clears that list
		// before greying the clones, so these entries never count.
		SetFlowerColorToAshen(m_thousandButton.transform.Find("FlowerNursery").gameObject);
		m_thousandButton.transform.Find("FlowerNursery").gameObject.SetActive(false);
		
		////ten button
		m_tenButton = Instantiate(m_tenButtonPrefab);
		m_tenButton.name = m_tenButtonPrefab.name;
		// Mirror of the thousand spacing, to the right of the hundred button.
		buttonPos = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2f + 0.3f;
		// Disabled only after the hundred's width has been used for both neighbours.
		m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
		m_tenButton.transform.position = new Vector3(buttonPos, 0.5f, 0f);
		m_tenButton.transform.Find("Line").transform.localScale = new Vector3(1f, 0.65f, 0f);
		m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2f - 0.15f, 0f, 0f);
		m_tenButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_tenButton.transform.Find("text").localPosition = new Vector3(0f, -3f, 0f);

		temp = Instantiate(m_beePrefab);
		temp.transform.Find("Enter").gameObject.SetActive(false);
		temp.transform.Find("Exit").gameObject.SetActive(false);
		temp.transform.Find("Up").gameObject.SetActive(false);
		temp.transform.Find("Text").gameObject.SetActive(false);
		temp.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		temp.name = "Bee";
		temp.transform.position = new Vector3(m_tenButton.transform.position.x, 2.5f, 0f);
		temp.transform.SetParent(m_tenButton.transform);

		temp = Instantiate(m_flowerPrefab);
		temp.name = "flower";
		temp.transform.SetParent(m_tenButton.transform);
		temp.transform.localPosition = new Vector3(0f, -1.5f, 0f);
		temp.transform.localScale = new Vector3(1f, 1f, 0f);
		Destroy(temp.GetComponent<BoxCollider2D>());
		Destroy(temp.GetComponent<OnMouseAction>());
		m_tenButton.transform.Find("Flower").transform.position = temp.transform.position;
		m_tenButton.transform.Find("Flower").transform.localScale = temp.transform.localScale;
		m_tenButton.transform.Find("Flower").gameObject.SetActive(false);

		////one button
		m_oneButton = Instantiate(m_oneButtonPrefab);
		m_oneButton.name = m_oneButtonPrefab.name;
		// The one button is spaced from the ten button the same way.
		buttonPos = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2f + 0.3f;
		m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
		m_oneButton.transform.position = new Vector3(buttonPos, 0.5f, 0f);
		m_oneButton.transform.Find("Line").transform.localScale = new Vector3(1f, 0.65f, 0f);
		m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2f - 0.15f, 0f, 0f);
		m_oneButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_oneButton.transform.Find("text").localPosition = new Vector3(0f, -3f, 0f);
		m_oneButton.GetComponent<SpriteRenderer>().enabled = false;

		temp = Instantiate(m_beePrefab);
		temp.transform.Find("Enter").gameObject.SetActive(false);
		temp.transform.Find("Exit").gameObject.SetActive(false);
		temp.transform.Find("Up").gameObject.SetActive(false);
		temp.transform.Find("Text").gameObject.SetActive(false);
		temp.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		temp.name = "Bee";
		temp.transform.position = new Vector3(m_oneButton.transform.position.x, 2.5f, 0f);
		temp.transform.SetParent(m_oneButton.transform);

		temp = Instantiate(m_petalLPrefab);
		temp.name = "flower";
		temp.transform.SetParent(m_oneButton.transform);
		// The single-petal preview is dropped by its own height below the spot the other previews
		// use.
		temp.transform.localPosition = new Vector3(0f, -1.5f - temp.GetComponent<Renderer>().bounds.size.y, 0f);
		temp.transform.localScale = new Vector3(1f, 1f, 0f);
		Destroy(temp.GetComponent<BoxCollider2D>());
		Destroy(temp.GetComponent<OnMouseAction>());
		m_oneButton.transform.Find("Petal").transform.position = temp.transform.position;
		m_oneButton.transform.Find("Petal").transform.localScale = temp.transform.localScale;
		m_oneButton.transform.Find("Petal").gameObject.SetActive(false);
		//player
		p_player.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		// Shrinks the player marker and parks it bottom-left for this section.
		p_player.transform.position = new Vector3(-6.5f, -4.5f, 0f);
		//instantiate petal
		InstantiatePetal(m_randomPetal[m_currentTest]);
	}
	
	protected override void MouseActions(GameObject sender, string eventString){
		// Input is dropped for the whole answer animation, redo included.
		if(m_duringAnimation){
			return;
		}
        base.MouseActions(sender, eventString);

        if (p_blocked){
            return;
        }

        // Redo rebuilds the same test without advancing m_currentTest.
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }
		// Events from status bar buttons are left to the base class alone.
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		// Tablets have no hover. A press plays the hover highlight, sliding off clears it, and
		// lifting the finger commits the press. A new press first un-highlights the previously
		// pressed button.
		if(ResourceManager.Instance.isTablet){
			if(sender != p_iOSConfirmButton){
				if(eventString == "down"){
					if(m_iosButton){
						MouseExit(m_iosButton);//mouse exit last gameobject
					}
					MouseEnter(sender);
					m_iosButton = sender;
				}
				if(eventString == "exit" && m_iosButton && sender == m_iosButton){
					MouseExit(m_iosButton);
					m_iosButton = null;
				}
			
				// Commits m_iosButton, the last pressed object, whichever object reported the
				// "up".
				if(eventString == "up" && m_iosButton){
					MouseDown(m_iosButton);
					m_iosButton = null;
				}
			}
		}else{
			// On desktop, enter, exit and down map straight onto the handlers.
			if(eventString == "enter"){
				MouseEnter(sender);
			}
			if(eventString == "exit"){
				MouseExit(sender);
			}
			if(eventString == "down"){
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Highlight: hides the main bee, then shows the button sprite, the preview's Colour layer and
	/// the button's own bee with its number in the Enter pose. The sender must have "flower",
	/// "Colour" and "Bee" children, which only the four buttons have.
	/// </summary>
	private void MouseEnter(GameObject sender){
		m_bee.SetActive(false);
		sender.GetComponent<SpriteRenderer>().enabled = true;
		sender.transform.Find("flower").Find("Colour").gameObject.SetActive(true);
		Transform temp = sender.transform.Find("Bee");
		temp.Find("Text").gameObject.SetActive(true);
		temp.Find("Enter").gameObject.SetActive(true);
		temp.Find("Exit").gameObject.SetActive(false);
	}
	/// <summary>
	/// Undoes MouseEnter and brings back the main bee.
	/// </summary>
	private void MouseExit(GameObject sender){
		m_bee.SetActive(true);
		sender.GetComponent<SpriteRenderer>().enabled = false;
		sender.transform.Find("flower").Find("Colour").gameObject.SetActive(false);
		Transform temp = sender.transform.Find("Bee");
		temp.Find("Text").gameObject.SetActive(false);
		temp.Find("Exit").gameObject.SetActive(false);
		temp.Find("Enter").gameObject.SetActive(false);
	}
	private void MouseDown(GameObject sender){
		m_duringAnimation = true;
		string senderName = sender.name;
		
		// The button's bee is moved under the container before the buttons are destroyed below, so
		// it survives until NewTest destroys the container.
		m_moveBee = sender.transform.Find("Bee").gameObject;
		m_moveBee.transform.SetParent(m_petalParent.transform);
		
		// Drops the slots added while BuildSectionUI greyed the Thousand template, so the list
		// holds only this click's clones.
		m_whitePetal.Clear();

		// One clone per bee number, whatever unit was picked. For example, bee 3 on Hundred gives
		// 3 Branch clones and 300 white slots, while on Ten it gives 3 Flower clones and 30 slots.
		// Indexing by i relies on NewTest having emptied the lists.
		for(int i = 0; i < m_randomTipsNum[m_currentTest]; ++i){
			if(sender.name == "Thousand"){
				m_composeThousandArray.Add(Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject));
				m_composeThousandArray[i].transform.SetParent(m_petalParent.transform);
				m_composeThousandArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeThousandArray[i].SetActive(true);
				// Unity appends "(Clone)" to the name, so it is reset. SetFlowerColorToAshen,
				// StartDrawLines, ToColor and drawBundleLines all branch on this name.
				m_composeThousandArray[i].name = "FlowerNursery";
				SetFlowerColorToAshen(m_composeThousandArray[i]);
			}
			else if(sender.name == "Hundred"){
				m_composeHundredArray.Add(Instantiate(m_hundredButton.transform.Find("Branch").gameObject));
				m_composeHundredArray[i].transform.SetParent(m_petalParent.transform);
				m_composeHundredArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeHundredArray[i].SetActive(true);
				m_composeHundredArray[i].name = "Branch";
				SetFlowerColorToAshen(m_composeHundredArray[i]);
			}
			else if(sender.name == "Ten"){
				m_composeTenArray.Add(Instantiate(m_tenButton.transform.Find("Flower").gameObject));
				m_composeTenArray[i].transform.SetParent(m_petalParent.transform);
				m_composeTenArray[i].transform.position = sender.transform.Find("flower").position;
				// Ten-groups are shrunk to 0.6 of the template size.
				m_composeTenArray[i].transform.localScale = new Vector3(0.6f, 0.6f, 0f);
				m_composeTenArray[i].SetActive(true);
				m_composeTenArray[i].name = "Flower";
				SetFlowerColorToAshen(m_composeTenArray[i]);
			}
			else{
				m_composeOneArray.Add(Instantiate(m_oneButton.transform.Find("Petal").gameObject));
				m_composeOneArray[i].transform.SetParent(m_petalParent.transform);
				m_composeOneArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeOneArray[i].SetActive(true);
				m_composeOneArray[i].name = "Petal";
				SetFlowerColorToAshen(m_composeOneArray[i]);
			}
		}
		// All four buttons go; NewTest builds a new set.
		Destroy(m_thousandButton);
		Destroy(m_hundredButton);
		Destroy(m_tenButton);
		Destroy(m_oneButton);
		MoveBeeToCentre(senderName);
	}
	
	protected override void NewTest(){ //virtual function to be overriden by children classes
		// Destroying the container removes the petals, the groups, the flown bee and its text
		// together.
		Destroy(m_petalParent);
		// The buttons are normally already gone after MouseDown. These checks cover a redo made
		// before any click.
		if(m_hundredButton){
			Destroy(m_hundredButton);
		}
		if(m_thousandButton){
			Destroy(m_thousandButton);
		}
		if(m_tenButton){
			Destroy(m_tenButton);
		}
		if(m_oneButton){
			Destroy(m_oneButton);
		}
		m_whitePetal.Clear();
		m_petalObject.Clear();
		m_errorPetalArray.Clear();
		m_composeThousandArray.Clear();
		m_composeHundredArray.Clear();
		m_composeTenArray.Clear();
		m_composeOneArray.Clear();
		m_lineStartPos.Clear();
		m_petalPos.Clear();
		m_petalRotation.Clear();
		m_petalScale.Clear();
		// Rebuilds for m_currentTest, which Finish may have advanced.
		BuildSectionUI();
		// Input is released only after the new section exists.
		m_duringAnimation = false;
	}

	void RedoCurrentTest(){
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Places the failure beacon at the leftmost leftover loose petal. When none remain, as after
	/// MoveParentDown clears the list, it goes 0.5 left of the first group.
	/// </summary>
	void UpdatePlayerOnFailure(){
		if(m_petalObject.Count > 0){
			Vector3 pos = m_petalObject[0].transform.position;
			for(int k = 1; k < m_petalObject.Count; ++k){
				if(m_petalObject[k].transform.position.x < pos.x){
					pos = m_petalObject[k].transform.position;
				}
			}
			p_beaconMiddle.transform.position = pos;
		}
		else{
			p_beaconMiddle.transform.position = new Vector3(m_lineStartPos[0].transform.position.x - 0.5f, 0f, 0f);
		}
		base.UpdatePlayerOnFailure();
	}

	void Finish(){
		if(m_currentTestIsCorrect){
			m_currentTest ++;
			// Progress rate, for example 3 / 7 ≈ 0.43 after the third correct test. A wrong answer
			// does not advance the test.
			float rate = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(rate); //sound, star etc
		}
		else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	//instantiate petalNum
	private void InstantiatePetal(int petalNum){
		int controlColorNum;
		int maxPetalNum = petalNum;
		// Counts petals in blocks of 100 to choose both colour and pile tier. It wraps to 0 at the
		// start of every hundred.
		int colorIndex = 0;
		for(int i = 0; i < petalNum; ++i){
			GameObject temp = Instantiate(m_petalPrefab);
			// All eight colour layers are put at sorting order 8 and hidden. Exactly one of them
			// is shown below.
			temp.transform.Find("Yellow").GetComponent<SpriteRenderer>().sortingOrder = 8;
			temp.transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder = 8;
			temp.transform.Find("Orange").GetComponent<SpriteRenderer>().sortingOrder = 8;
			temp.transform.Find("Pink").GetComponent<SpriteRenderer>().sortingOrder = 8;
			temp.transform.Find("Red").GetComponent<SpriteRenderer>().sortingOrder = 8;
			temp.transform.Find("Purple").GetComponent<SpriteRenderer>().sortingOrder = 8;
			temp.transform.Find("Gray").GetComponent<SpriteRenderer>().sortingOrder = 8;
			temp.transform.Find("White").GetComponent<SpriteRenderer>().sortingOrder = 8;
			temp.transform.Find("Yellow").gameObject.SetActive(false);
			temp.transform.Find("Blue").gameObject.SetActive(false);
			temp.transform.Find("Orange").gameObject.SetActive(false);
			temp.transform.Find("Pink").gameObject.SetActive(false);
			temp.transform.Find("Red").gameObject.SetActive(false);
			temp.transform.Find("Purple").gameObject.SetActive(false);
			temp.transform.Find("Gray").gameObject.SetActive(false);
			temp.transform.Find("White").gameObject.SetActive(false);
			if(colorIndex == 100){
				colorIndex = 0;
			}
			// Under ten petals, one colour rolled per test covers the whole pile.
			if(maxPetalNum < 10){
				controlColorNum = m_randomColor[m_currentTest];
				switch(controlColorNum){
				case 0:
					temp.transform.Find("Yellow").gameObject.SetActive(true); break;
				case 1:
					temp.transform.Find("Blue").gameObject.SetActive(true); break;
				case 2:
					temp.transform.Find("Orange").gameObject.SetActive(true); break;
				case 3:
					temp.transform.Find("Pink").gameObject.SetActive(true); break;
				case 4:
					temp.transform.Find("Purple").gameObject.SetActive(true); break;
				}
			}
			else{
				// From ten petals up, the colour changes every ten petals, cycling pink, orange,
				// yellow, blue and purple twice per hundred. For example, index 37 is blue, 45
				// purple and 63 orange.
				if((colorIndex >= 0 && colorIndex < 10) || (colorIndex >= 50 && colorIndex < 60)){
					temp.transform.Find("Pink").gameObject.SetActive(true);
				}
				else if((colorIndex >= 10 && colorIndex < 20) || (colorIndex >= 60 && colorIndex < 70)){
					temp.transform.Find("Orange").gameObject.SetActive(true);
				}
				else if((colorIndex >= 20 && colorIndex < 30) || (colorIndex >= 70 && colorIndex < 80)){
					temp.transform.Find("Yellow").gameObject.SetActive(true);
				}
				else if((colorIndex >= 30 && colorIndex < 40) || (colorIndex >= 80 && colorIndex < 90)){
					temp.transform.Find("Blue").gameObject.SetActive(true);
				}
				else{
					temp.transform.Find("Purple").gameObject.SetActive(true);
				}
			}
			colorIndex++;
			temp.name = i.ToString();
			// The name becomes the digit sum of i + 1. For example, i = 24 gives 2 + 5 = "7", and
			// i = 99 gives 10 + 0 = "10".
			temp.name = (((i + 1) / 10 + (i + 1) % 10) ).ToString();
			temp.transform.eulerAngles = new Vector3(0f, 0f, Random.Range(-90f, 90f));
			temp.transform.localScale = new Vector3(0.25f, 0.25f, 0f);
			// Piles above 999 use smaller petals.
			if(petalNum > 999){
				temp.transform.localScale = new Vector3(0.2f, 0.2f, 0f);
			}
			// The first petal anchors the pile at (0, -5).
			if(i == 0){
				temp.transform.position = new Vector3(0f, -5f, 0f);
			}
			else if(maxPetalNum < 10){
				// Small piles form three rows narrowing upward. Indices up to 4 sit at y -5.5
				// within ±0.9, indices 5 to 7 at -5.3 within ±0.6, and index 8 at -5.1 within
				// ±0.3.
				if(i < 5){
					temp.transform.position = new Vector3(Random.Range(-0.9f, 0.9f), -5.5f + Random.Range(0f, 0f), 0f);
				}
				else if(i >= 5 && i < 8){
					temp.transform.position = new Vector3(Random.Range(-0.6f, 0.6f), -5.3f + Random.Range(0f, 0f), 0f);
				}
				else{
					temp.transform.position = new Vector3(Random.Range(-0.3f, 0.3f), -5.1f + Random.Range(0f, 0f), 0f);
				}
			}
			else if(maxPetalNum < 100){
				// colorIndex has already been incremented, so it runs 1 to 100 within each
				// hundred. The tiers 1–29, 30–54, 55–74, 75–89, 90–94 and 95–100 narrow from ±2 to
				// ±0.75 and rise from y -5.5 to -4.2, with ±0.2 jitter, forming a mound.
				if(colorIndex < 30){
					temp.transform.position = new Vector3(Random.Range(-2f, 2f), -5.5f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else if(colorIndex < 55){
					temp.transform.position = new Vector3(Random.Range(-1.75f, 1.75f), -5.3f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else if(colorIndex < 75){
					temp.transform.position = new Vector3(Random.Range(-1.5f, 1.5f), -5.1f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else if(colorIndex < 90){
					temp.transform.position = new Vector3(Random.Range(-1.25f, 1.25f), -4.8f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else if(colorIndex < 95){
					temp.transform.position = new Vector3(Random.Range(-1.0f, 1.0f), -4.5f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else{
					temp.transform.position = new Vector3(Random.Range(-0.75f, 0.75f), -4.2f + Random.Range(-0.2f, 0.2f), 0f);
				}
			}
			else{
				// From 100 petals up, the same tiers use wider bands, from ±4 down to ±1.7. Each
				// new hundred restarts at the bottom tier, so the hundreds pile onto one mound.
				if(colorIndex < 30){
					temp.transform.position = new Vector3(Random.Range(-4f, 4f), -5.5f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else if(colorIndex < 55){
					temp.transform.position = new Vector3(Random.Range(-3.5f, 3.5f), -5.3f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else if(colorIndex < 75){
					temp.transform.position = new Vector3(Random.Range(-3f, 3f), -5.1f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else if(colorIndex < 90){
					temp.transform.position = new Vector3(Random.Range(-2.5f, 2.5f), -4.8f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else if(colorIndex < 95){
					temp.transform.position = new Vector3(Random.Range(-2.0f, 2.0f), -4.5f + Random.Range(-0.2f, 0.2f), 0f);
				}
				else{
					temp.transform.position = new Vector3(Random.Range(-1.7f, 1.7f), -4.2f + Random.Range(-0.2f, 0.2f), 0f);
				}
			}
			
			m_petalObject.Add(temp);
			m_petalPos.Add(temp.transform.position);
			m_petalRotation.Add(temp.transform.eulerAngles);
			m_petalScale.Add(temp.transform.localScale);
			// Positions were recorded in world space before parenting, and parenting keeps the
			// petal where it was placed.
			temp.transform.SetParent(m_petalParent.transform);
		}
	}
	
	/// <summary>
	/// Greys a group and appends its petal slots to m_whitePetal in child order: Petal adds 1,
	/// Flower 10, Branch 10 flowers × 10 = 100, and FlowerNursery 10 branches × 10 × 10 = 1000. The
	/// children must be named exactly "1".."10", "FlowerN" and "BranchN".
	/// </summary>
	private void SetFlowerColorToAshen(GameObject temp){
		switch(temp.name){
		case "Petal":
			temp.transform.Find("White").gameObject.SetActive(true);
			m_whitePetal.Add(temp.transform.Find("White").gameObject);
			break;
		case "Flower":
			temp.transform.Find("Yellow").gameObject.SetActive(false);
			for(int i = 0; i < 10; ++i){
				// Each slot shows the white petal sprite taken from the Petal prefab.
				temp.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				m_whitePetal.Add(temp.transform.Find((i + 1).ToString()).gameObject);
			}
			break;
		case "Branch":
			temp.transform.Find("GrayBranch").gameObject.SetActive(true);
			temp.transform.Find("GreenBranch").gameObject.SetActive(false);
			for(int i = 0; i < 10; ++i){
				temp.transform.Find("Flower" + (i + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
				for(int j = 0; j < 10; ++j){
					temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
					m_whitePetal.Add(temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).gameObject);
				}
			}
			break;
		case "FlowerNursery":
			temp.transform.Find("White").gameObject.SetActive(true);
			temp.transform.Find("Green").gameObject.SetActive(false);
			for(int i = 0; i < 10; ++i){
				temp.transform.Find("Branch" + (i + 1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
				temp.transform.Find("Branch" + (i + 1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
				for(int j = 0; j < 10; ++j){
					temp.transform.Find("Branch" + (i + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
					for(int k = 0; k < 10; ++k){
						temp.transform.Find("Branch" + (i + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find((k + 1).ToString()).GetComponent<SpriteRenderer>().sprite = 
							m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
						m_whitePetal.Add(temp.transform.Find("Branch" + (i + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find((k + 1).ToString()).gameObject);
					}
				}
			}
			break;
		// Any other name only whitens the object's own sprite and adds no slot.
		default:
			temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}
	}

	//move the bee and the composed groups to the centre
	private void MoveBeeToCentre(string str){
		if(str == "Thousand"){
			// From here on m_lineStartPos and the thousand list are the same object.
			m_lineStartPos = m_composeThousandArray;
		
			// The bee and the groups slide horizontally to x 0 over 0.3 s.
			iTween.MoveTo(m_moveBee, iTween.Hash("x", 0 , "easeType", "linear", "time", 0.3f));
			
			for(int i = 0; i < m_composeThousandArray.Count; ++i){
				iTween.MoveTo(m_composeThousandArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			}

			// An iTween on this manager with only a time and a callback acts as a timer. It calls
			// MoveBee 0.5 s later, after the slide.
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
		}
		else if(str == "Hundred"){
			m_lineStartPos = m_composeHundredArray;
			// Hundred groups do not slide; MoveBee follows after 0.2 s.
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.2f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
		}
		else if(str == "Ten"){
			m_lineStartPos = m_composeTenArray;
		
			iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));

			for(int i = 0; i < m_composeTenArray.Count; ++i){
				iTween.MoveTo(m_composeTenArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			}

			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
		}
		else{
			m_lineStartPos = m_composeOneArray;
		
			// Ones slide more slowly, over 0.6 s, with MoveBee at 0.8 s.
			iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.6f));

			for(int i = 0; i < m_composeOneArray.Count; ++i){
				iTween.MoveTo(m_composeOneArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.6f));
			}
			
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "oncomplete", "MoveBee", "onCompleteTarget", gameObject));
		}
	}
	//when Bee reaches the buttom's position, bee starts to move upwards
	private void MoveBee(){
		//begin drawline
		m_beeText = m_moveBee.transform.Find("Text").gameObject;
		// The text is pulled out of the bee into the container so it stays put as the lines' end
		// point. The bee then moves vertically to the text's height and calls StartDrawLines.
		m_beeText.transform.SetParent(m_petalParent.transform);
		iTween.MoveTo(m_moveBee, iTween.Hash("y", m_beeText.transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "StartDrawLines", "onCompleteTarget", gameObject));
	}
	
	private void StartDrawLines(){
		// Same blue as the lines drawn by drawBundleLines.
		m_beeText.GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
		// The bee rises 2 above the text and RemoveBee destroys it on arrival.
		BeeMoveUp();
		// Turns on the per-frame line drawing in Update.
		m_isDrawLine = true;
		// With fewer than ten groups, Branch shrinks to 0.5 and FlowerNursery to 0.3, while Flower
		// and Petal keep their scale. With ten or more, the scales are 0.25, 0.15 and 0.4 for the
		// rest. The group count is the bee number: at most 9 at level 0, and 10 to 40 for odd
		// tests above it.
		if(m_lineStartPos.Count < 10){
			if(m_lineStartPos[0].name == "Branch"){
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.ScaleTo(m_lineStartPos[i], iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "linear", "time", 0.8f));
				}
			}
			if(m_lineStartPos[0].name == "FlowerNursery"){
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.ScaleTo(m_lineStartPos[i], iTween.Hash("x", 0.3f, "y", 0.3f, "easeType", "linear", "time", 0.8f));
				}
			}
		}
		else{
			if(m_lineStartPos[0].name == "Branch"){
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.ScaleTo(m_lineStartPos[i], iTween.Hash("x", 0.25f, "y", 0.25f, "easeType", "linear", "time", 0.8f));
				}
			}
			else if(m_lineStartPos[0].name == "FlowerNursery"){
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.ScaleTo(m_lineStartPos[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.8f));
				}
			}
			else{
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.ScaleTo(m_lineStartPos[i], iTween.Hash("x", 0.4f, "y", 0.4f, "easeType", "linear", "time", 0.8f));
				}
			}
		}
		
		// Layouts by count on a 3.5 grid. One group is centred at y -1, and two or three form a
		// row at -0.5. Four form a 2×2 block. Five and six use rows of three at y 1 and -1, with a
		// short bottom row at x ±1.75. Seven and nine start at y 1.5, and eight puts its last two
		// at y -3.
		switch(m_lineStartPos.Count){
			case 1:
				iTween.MoveTo(m_lineStartPos[0], iTween.Hash("x", 0f, "y", -1f, "easeType", "linear", "time", 0.8f));	break;
			case 2:
				iTween.MoveTo(m_lineStartPos[0], iTween.Hash("x", -1.75f, "y", -0.5f, "easeType", "linear", "time", 0.8f));	
				iTween.MoveTo(m_lineStartPos[1], iTween.Hash("x", 1.75f, "y", -0.5f, "easeType", "linear", "time", 0.8f));	break;
			case 3:
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", -0.5f, "easeType", "linear", "time", 0.8f));
				} break;
			case 4:
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -1.75f + (i % 2) * 3.5f, "y", 1f - (i / 2) * 2, "easeType", "linear", "time", 0.8f));
				} break;
			case 5:
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					if(i < 3){
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", 1f - (i / 3) * 2, "easeType", "linear", "time", 0.8f));
					}
					else{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -1.75f + (i % 3) * 3.5f, "y", 1f - (i / 3) * 2, "easeType", "linear", "time", 0.8f));
					}
				} break;
			case 6:
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", 1f - (i / 3) * 2, "easeType", "linear", "time", 0.8f));
				} break;
			case 7:
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					if(i < 6){
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", 1.5f - (i / 3) * 2, "easeType", "linear", "time", 0.8f));
					}
					else{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", 0f, "y", 1.5f - (i / 3) * 2, "easeType", "linear", "time", 0.8f));
					}
				} break;
			case 8:
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					if(i < 6){
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", 1f -(i / 3) * 2, "easeType", "linear", "time", 0.8f));
					}
					else{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -1.75f + (i % 3) * 3.5f, "y", 1f - (i / 3) * 2, "easeType", "linear", "time", 0.8f));
					}
				} break;
			case 9:
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", 1.5f - (i / 3) * 2, "easeType", "linear", "time", 0.8f));
				} break;
			default :
				// Ten or more groups are laid out in rows of eight, x from -6 to +6 in steps of
				// 12/7, y from 2.8 down by 1.5 per row. For example, index 9 is row 1, column 1,
				// at about (-4.29, 1.3).
				for(int i = 0; i < m_lineStartPos.Count; ++i){
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -6f + (i % 8) * 1.7142857f, "y", 1.5f - (i / 8) * 1.5f + 1.3f, "easeType", "linear", "time", 0.8f));
				} break;
		}
		// Timer for RemoveLines, matched to the 0.8 s layout tweens.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "oncomplete", "RemoveLines", "onCompleteTarget", gameObject));
	}
	
	private void RemoveLines(){
		// Drawing stops before the lines are destroyed, so Update cannot rebuild them.
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		Destroy(m_beeText);
		ListLines.Clear();
		StartCoroutine(MovePetal());
	}

	private void BeeMoveUp(){
		iTween.MoveTo(m_moveBee, iTween.Hash("y", m_beeText.transform.position.y + 2f, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveBee", "onCompleteTarget", gameObject));
	}
	private void RemoveBee(){
		// Called by BeeMoveUp's tween once the bee has flown above the text.
		Destroy(m_moveBee);
	}

	/// <summary>
	/// Sends loose petals into white slots by index, matching each slot's world scale, z rotation
	/// and position. A 0.01 s pause every tenth petal staggers the tweens. The count comparison
	/// picks the outcome.
	/// </summary>
	private IEnumerator MovePetal(){
		// Equal counts mean a correct answer, for example 300 petals with bee 3 on Hundred giving
		// 300 slots.
		if(m_petalObject.Count == m_whitePetal.Count){
			for(int i = 0; i < m_whitePetal.Count; ++i){
				iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, 	"easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
				
				iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
				if(i % 10 == 0){
					yield return new WaitForSeconds(0.01f);
				}
				// Once the last petal has started, ToColor runs 0.5 s later.
				if(i + 1 == m_whitePetal.Count){
					iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ToColor", "onCompleteTarget", gameObject));
				}
			}
		}
		else if(m_petalObject.Count > m_whitePetal.Count){
			int temp = m_petalObject.Count;
			for(int i = 0; i < temp; ++i){
				if(i < m_whitePetal.Count){
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, 	"easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					if(i % 10 == 0){
						yield return new WaitForSeconds(0.01f);
					}
				}
			}
			for(int i = 0; i < temp; ++i){
				if(i < m_whitePetal.Count){
					// Each pass removes the current first petal, whitePetal.Count times, so only
					// the unplaced leftovers remain for UpdatePlayerOnFailure.
					m_petalObject.Remove(m_petalObject[0]);
				}
			}
			
			// Waits for the 0.5 s tweens, then fails without colouring.
			yield return new WaitForSeconds(0.5f);
			
			m_currentTestIsCorrect = false;
			Finish();
		}
		else{
			// Fewer petals than slots, for example 300 petals on Thousand giving 3000 slots. The
			// petals fill what they can, and the empty slots are collected to flash.
			List<GameObject> flickerObject = new List<GameObject>();
			for(int i = 0; i < m_whitePetal.Count; ++i){
				if(i < m_petalObject.Count){
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					if(i % 10 == 0){
						yield return new WaitForSeconds(0.01f);
					}
				}
				else{
					flickerObject.Add(m_whitePetal[i]);
				}
			}
			
			// Waits just past the 0.5 s tweens.
			yield return new WaitForSeconds(0.6f);
			
			for(int i = 0; i < m_petalObject.Count; ++i){
				// Each placed petal becomes a child of its slot at unit local scale, so it follows
				// its group when MoveParentDown drops it.
				m_petalObject[i].transform.SetParent(m_whitePetal[i].transform);
				m_petalObject[i].transform.localScale = new Vector3(1f, 1f, 1f);
			}
			
			// The empty slots flash red and white four times, 1.6 s in all.
			int flickerNum = 4;
			while(flickerNum > 0){
				flickerNum --;
				for(int i = 0; i < flickerObject.Count; ++i){
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < flickerObject.Count; ++i){
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds(0.2f);
			}

			//move parent down
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveParentDown", "onCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// Drops the groups toward the bottom: FlowerNursery stops at y -4.75 and the others at -4.9.
	/// Only the first group's name is tested, since all groups share one unit.
	/// </summary>
	private void MoveParentDown(){
		for(int i = 0; i < m_lineStartPos.Count; ++i){
			if(m_lineStartPos[0].name == "FlowerNursery"){
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("y", -4.75f,
															 "easeType", "linear", "time", 0.5f));
			}
			else{
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("y", -4.9f,
                                                             "easeType", "linear", "time", 0.5f));
			}
		}
		m_currentTestIsCorrect = false;
		// With this list empty, UpdatePlayerOnFailure puts the beacon next to the first group.
		m_petalObject.Clear();
		// Finish runs 0.8 s later, after the drop.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.8f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	private void ToColor(){
		// Restores colour after a correct fill. Flower gets its yellow centre, and Branch and
		// FlowerNursery turn green with yellow flowers. Petal groups stay as they are, and any
		// other name only resets the first group's sprite.
		string str = m_lineStartPos[0].name;
		switch (str) {
		case "Petal":
			break;
		case "Flower":
			for(int i = 0; i < m_lineStartPos.Count; ++i){
				m_lineStartPos[i].transform.Find("Yellow").gameObject.SetActive(true);
			}
			break;
		case "Branch": 
			for(int i = 0; i < m_lineStartPos.Count; ++i){
				m_lineStartPos[i].transform.Find("GrayBranch").gameObject.SetActive(false);
				m_lineStartPos[i].transform.Find("GreenBranch").gameObject.SetActive(true);
				for(int j = 0; j < 10; ++j){
					m_lineStartPos[i].transform.Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(true);
				}
			}
			break;
		case "FlowerNursery":
			for(int i = 0; i < m_lineStartPos.Count; ++i){
				m_lineStartPos[i].transform.Find("White").gameObject.SetActive(false);
				m_lineStartPos[i].transform.Find("Green").gameObject.SetActive(true);
				for(int j = 1; j <= 10; ++j){
					m_lineStartPos[i].transform.Find("Branch" + j.ToString()).Find("GrayBranch").gameObject.SetActive(false);
					m_lineStartPos[i].transform.Find("Branch" + j.ToString()).Find("GreenBranch").gameObject.SetActive(true);
					for(int k = 1; k <= 10; ++k){
						m_lineStartPos[i].transform.Find("Branch" + j.ToString()).Find("Flower" + k.ToString()).Find("Yellow").gameObject.SetActive(true);
					}
				}
			}
			break;
		default:
				m_lineStartPos[0].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				break;
		}
		// Marks the test correct, so Finish advances to the next test.
		m_currentTestIsCorrect = true;
		m_petalObject.Clear();
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd){
		// The previous frame's lines are destroyed first, so only one set exists at a time.
		VectorLine.Destroy(ListLines);
		
		ListLines.Clear ();
		
		float distance = 0;
		float height = 0;
		// Petal groups start their line above the petal by the height of its White child. Other
		// groups start at their pivot, and distance stays 0.
		if(tempStart[0].name == "Petal"){
			height = tempStart[0].transform.Find("White").GetComponent<Renderer>().bounds.size.y;
		}
		
		for(int i = 0; i < tempStart.Count; ++i){
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + distance, tempStart[i].transform.position.y + height);
			// Every line ends 0.4 below the bee text.
			linePoints[1] = new Vector2(tempEnd.transform.position.x, tempEnd.transform.position.y - 0.4f);
			// Line width 0.05 with the section's default material.
			line = new VectorLine("Line", linePoints , p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(7, 120, 229, 255));
			line.Draw();
			ListLines.Add(line);
		}
		
		//Unity webgl compatiable
		if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7) {
			GameObject tempObj = GameObject.Find("VectorCanvas");
			tempObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			tempObj.GetComponent<Canvas>().sortingOrder = 8;
		}
	}
	
}
