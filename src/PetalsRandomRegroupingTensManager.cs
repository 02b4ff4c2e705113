/*
 * Runs a place-value exercise: it scatters hundred bundles, ten flowers and single petals on a
 * grid, lets the child type a count of up to three digits on a keypad, then animates regrouping
 * and checks the answer one place at a time. Start loads prefabs, rolls the counts for all seven
 * tests and builds the first scene. MouseActions collects digits until Ok, which starts a chain of
 * iTween oncomplete callbacks: OkRefresh, FlowerToFlowers, SetAlpha, StartLoopPetal,
 * PetalMoveCentre, StartLine, RemoveLines, MoveText, then SetTextColor or End. The string m_status
 * names the place being checked and steers each step of that chain, while Update draws lines only
 * while m_isDrawLine is set. Finish reports the result, and m_currentTestIsCorrect tells NewTest
 * whether to reroll the layout or replay the same one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/*********************************************************************
 * Name: PetalsRandomRegroupingTensManager                    
 * 
 * Description: The manager for the petals random regrouping tens section
 ********************************************************************/
 
public class PetalsRandomRegroupingTensManager : SectionManager 
{
    //section specific
    private int m_maxTest = 7;

	/// <summary>
	/// Live objects of each place value in the current scene. FlowerToFlowers moves ten items out
	/// of one list into a new object appended to the next list up, and RemoveLines empties the list
	/// of the place it has just checked.
	/// </summary>
	private List<GameObject> m_composeHundredArray = new List<GameObject> ();
	private List<GameObject> m_composeTenArray = new List<GameObject> ();
	private List<GameObject> m_composeOneArray = new List<GameObject> ();

	/// <summary>
	/// Keypad instance; its "Text" child holds TextHundred, TextTen and TextOne, which show the
	/// typed digits and are later compared against the counts.
	/// </summary>
	private GameObject m_figureButton;
	private GameObject m_petalParent;
	/// <summary>
	/// Clone of the keypad "Text" that shows the counted value for the place being checked; it is
	/// destroyed by SetTextColor or NewTest.
	/// </summary>
	private GameObject m_tipsText;
	private GameObject m_walkingPath;

	/// <summary>
	/// Alternates the two level-2 test types; because it starts true, the first level-2 test gets
	/// 10 to 14 ones.
	/// </summary>
	private bool m_flag = true;
	private int m_currentTest;
	/// <summary>
	/// True makes the next BuildSectionUI pick fresh random slots and rotations; false makes it
	/// replay the ones recorded in m_petalPos and m_petalRotation.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks every click while the answer check runs; it is set on Ok and cleared at the end of
	/// NewTest.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// While set, redo and the return, info and gold buttons are ignored.
	/// </summary>
	private bool m_controlRodo;
	/// <summary>
	/// On tablets, the keypad key pressed with "down", so that only a matching "up" commits it.
	/// </summary>
	private GameObject m_iosObj;

    private int m_currentLevel;

    
    /// <summary>
    /// Item counts per test, indexed by m_currentTest and filled once in InitGameVariables.
    /// </summary>
    private int[] m_randomHundredPetal;  
    private int[] m_randomOnePetal;
    private int[] m_randomTenPetal;  
    /// <summary>
    /// Slots and rotations in build order: hundreds first, then tens, then ones. Replay finds each
    /// item by its offset into these lists.
    /// </summary>
    private List<Vector3> m_petalPos = new List<Vector3>();
    private List<Vector3> m_petalRotation = new List<Vector3>();
    /// <summary>
    /// Number of digits typed so far, from 0 up to m_maxFigureClickNum.
    /// </summary>
    private int m_figureClickNum;   
 
    private int m_maxFigureClickNum; 
	/// <summary>
	/// Place under check, "Hundred", "Ten" or "One"; OkRefresh sets it before any step of the check
	/// reads it.
	/// </summary>
	private string m_status = "one";
	/// <summary>
	/// Grid slots computed once in InitGameVariables and copied per build.
	/// </summary>
	private List<Vector3> m_PosArray = new List<Vector3>();
	/// <summary>
	/// While true, Update rebuilds the lines from items to their moving markers on each frame.
	/// </summary>
	private bool m_isDrawLine;
	/// <summary>
	/// After StartLine this refers to the same list object as the group being checked, so clearing
	/// one clears the other.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject> ();
	private List<GameObject> m_lineEndPos = new List<GameObject> ();
	private VectorLine line;
	/// <summary>
	/// Lines drawn in the current frame; they are destroyed and rebuilt on each call to
	/// drawBundleLines.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[2]{Vector2.zero,Vector2.zero};

    //prefabs
    private GameObject m_figureButtonPrefab;
	private GameObject m_flowerBindPrefab;

    private GameObject m_petalLPrefab;
    private GameObject m_flowerPrefab;
    private GameObject m_walkingPathPrefab;
    private Sprite  m_BGPrefab;




    // Use this for initialization
    
    /*********************************************************************
     * Name: Start()                    
     * 
     * Description: Initialize the section
     ********************************************************************/
    void Start ()
	{
        // Order matters: InitGameVariables measures m_flowerBindPrefab for the grid, so the bundle
        // must be loaded first, and BuildSectionUI needs the counts and m_currentTest set to 0.
        BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI ();

    }
    void Update()
    {
        // Lines are only redrawn while the check animation runs and the base section is not
        // blocked.
        if (m_isDrawLine && !p_blocked)
        {
            //画线连接点
            drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
    }
    
    /*********************************************************************
    * Name: LoadAssetBundle()                    
    * 
    * Description: Load the section's asset bundle from resources
    ********************************************************************/
    override protected void LoadAssetBundle()
    {
        //load prefabs

        

		m_figureButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("FigureButton");

		// Usage below shows what each prefab stands for: FlowerBind is a hundred bundle,
		// BlueFlower a ten and PetalL a single one.
		m_petalLPrefab = p_assetBundle.LoadAsset<GameObject>("PetalL");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject> ("BlueFlower");
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject> ("WalkingPath");
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG");
   
    }

    /*********************************************************************
    * Name: InitGameVariables()                    
    * 
    * Description: Initialize the game variables
    ********************************************************************/
    override protected void InitGameVariables()
    {
        // The level picks which place gets the large count that forces a regroup.
        m_currentLevel = GameController.Instance.currentLevel;
      
        m_randomHundredPetal = new int[m_maxTest]; 
        m_randomOnePetal = new int[m_maxTest]; 
        m_randomTenPetal = new int[m_maxTest];

        //随机决定在某节点需要生成的Petal数量
        for (int i = 0; i < m_maxTest; i++)
        {
            int num0 = 0;
            int num1 = 0;
            int num2 = 0;

            if (m_currentLevel == 0)
            {
                // The integer Random.Range excludes its upper bound, so small counts are 1 to 4
                // and large ones 10 to 14. Level 0 therefore always has at least ten tens, and
                // those always regroup into a hundred.
                num0 = Random.Range(1, 5);
                num1 = Random.Range(1, 5);
                num2 = Random.Range(10, 15);
                m_randomOnePetal[i] = num1;
                m_randomTenPetal[i] = num2;
                m_randomHundredPetal[i] = num0;

            }
            else if (m_currentLevel == 1)
            {
                // Level 1 puts the large count on ones, so ten ones always regroup into a ten.
                num0 = Random.Range(1, 5);
                num1 = Random.Range(10, 15);
                num2 = Random.Range(1, 5);
                m_randomOnePetal[i] = num1;
                m_randomTenPetal[i] = num2;
                m_randomHundredPetal[i] = num0;
            }
            else if (m_currentLevel == 2)
            {
				// Level 2 alternates between the ones-heavy and the tens-heavy layout from test to
				// test.
				if (m_flag) {
					num0 = Random.Range(1, 5);
					num1 = Random.Range(10, 15);
					num2 = Random.Range(1, 5);
					m_flag = false;
				} else {
					num0 = Random.Range(1, 5);
					num1 = Random.Range(1, 5);
					num2 = Random.Range(10, 15);
					m_flag = true;
				}
				m_randomOnePetal[i] = num1;
				m_randomTenPetal[i] = num2;
				m_randomHundredPetal[i] = num0;
			}
			else if (m_currentLevel == 3) {
				// Random.Range(0, 10) yields 0 to 9, and five of those ten values are even, so
				// each test takes either layout with equal odds. Any level above 3 leaves all
				// counts at zero.
				if (Random.Range (0, 10) % 2 == 0) {
					num0 = Random.Range(1, 5);
					num1 = Random.Range(10, 15);
					num2 = Random.Range(1, 5);
				} else {
					num0 = Random.Range(1, 5);
					num1 = Random.Range(1, 5);
					num2 = Random.Range(10, 15);
				}
				m_randomOnePetal[i] = num1;
				m_randomTenPetal[i] = num2;
				m_randomHundredPetal[i] = num0;
			}
        }

   
        // Caps the keypad entry at three digits: hundreds, tens and ones.
        m_maxFigureClickNum = 3;
		//4行7列
		for (int row = 0; row < 4; row++) {
			for (int col = 0; col < 7; col++) {
				if (row == 3 && col == 0) {
					col++;
				}
				m_PosArray.Add(new Vector3(- 6.5f + (col * 0.1f + col * 4f * m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x), 3f - row*2f*m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.y - 0.8f, 0f));
			}
		}
		// True on the first build, so the first layout is rolled at random.
		m_currentTestIsCorrect = true;
       
    }

	override protected void BuildSectionUI()
    {
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
        //create and position the walking path
		if (!m_walkingPath) 
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
			m_walkingPath.transform.position = new Vector3(m_walkingPath.transform.position.x, m_walkingPath.transform.position.y - 0.7f, 0.0f);
		}

		m_petalParent = new GameObject ("Parent");
        //create and position the figure button
        m_figureButton = Instantiate(m_figureButtonPrefab);   
		m_figureButton.transform.position = new Vector3(m_figureButton.transform.position.x, m_figureButton.transform.position.y - 0.8f, 0.0f);

		// Raises the Ok key's background sorting order so it draws above the other sprites.
		m_figureButton.transform.Find ("Purple/Ok/Bg").GetComponent<SpriteRenderer> ().sortingOrder = 12;


		GameObject go;
		// Works on a copy so that removing used slots leaves m_PosArray intact for later tests.
		List<Vector3> tempArray = new List<Vector3> ();
		for (int i = 0; i < m_PosArray.Count; i++) {
			tempArray.Add (m_PosArray [i]);
		}
		//4行7列
		if (m_currentLevel == 0) {
            for (int i = 0; i < m_randomHundredPetal[m_currentTest]; i++)
            {
				go = Instantiate (m_flowerBindPrefab);
				Destroy (go.GetComponent<BoxCollider2D> ());
				Destroy (go.GetComponent<OnMouseAction> ());
				go.transform.Find ("Colour").gameObject.SetActive (true);
				go.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
				if (m_currentTestIsCorrect) {
					// Taking a random slot and then removing it means no two items share a slot;
					// the float Range gives a tilt between -90 and 90 degrees.
					int randomValue = Random.Range (0, tempArray.Count);
					go.transform.position = tempArray [randomValue];
					//记录偏移量
					go.transform.eulerAngles = new Vector3(0,0,Random.Range(-90f,90f));
					m_petalRotation.Add (go.transform.eulerAngles);

					m_petalPos.Add (tempArray [randomValue]);
					tempArray.Remove (tempArray [randomValue]);
				} else {
					// Replaying a redo: hundreds occupy the first entries of the recorded lists.
					go.transform.position = m_petalPos [i];
					go.transform.eulerAngles = m_petalRotation [i];
				}

				m_composeHundredArray.Add (go);
            }
            for (int i = 0; i < m_randomTenPetal[m_currentTest]; i++)
            {
				go = Instantiate (m_flowerPrefab);
				Destroy (go.GetComponent<BoxCollider2D>());
				Destroy (go.GetComponent<OnMouseAction>());
				go.transform.Find ("Colour").gameObject.SetActive (true);
				go.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
				if (m_currentTestIsCorrect) {
					int randomValue = Random.Range (0, tempArray.Count);
					go.transform.position = tempArray [randomValue];
					//记录偏移量
					go.transform.eulerAngles = new Vector3(0,0,Random.Range(-90f,90f));
					m_petalRotation.Add (go.transform.eulerAngles);

					m_petalPos.Add (tempArray [randomValue]);
					tempArray.Remove (tempArray [randomValue]);
				} else {
					// Tens follow the hundreds in the recorded lists; with 2 hundreds, ten number
					// 0 reads index 2.
					go.transform.position = m_petalPos [i + m_composeHundredArray.Count];
					go.transform.eulerAngles = m_petalRotation [i + m_composeHundredArray.Count];
				}

				m_composeTenArray.Add (go);
            }
            for (int i = 0; i < m_randomOnePetal[m_currentTest]; i++)
            {
				go = Instantiate (m_petalLPrefab);
				Destroy (go.GetComponent<BoxCollider2D>());
				Destroy (go.GetComponent<OnMouseAction>());
				go.transform.Find ("Colour").gameObject.SetActive (true);
				go.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
				if (m_currentTestIsCorrect) {
					int randomValue = Random.Range (0, tempArray.Count);
					go.transform.position = tempArray [randomValue];
					//记录偏移量
					go.transform.eulerAngles = new Vector3(0,0,Random.Range(-90f,90f));
					m_petalRotation.Add (go.transform.eulerAngles);

					m_petalPos.Add (tempArray [randomValue]);
					tempArray.Remove (tempArray [randomValue]);
				} else {
					// Ones come after hundreds and tens; with 2 hundreds and 12 tens, one number 0
					// reads index 14.
					go.transform.position = m_petalPos [i + m_composeHundredArray.Count +m_composeTenArray.Count];
					go.transform.eulerAngles = m_petalRotation [i + m_composeHundredArray.Count + m_composeTenArray.Count];
				}

				m_composeOneArray.Add (go);
            }
        } else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3) {
				  
            // Same as the level-0 branch: hundreds, tens and ones, each either new at random or
            // replayed by offset.
            for (int i = 0; i < m_randomHundredPetal[m_currentTest]; i++)
            {
				go = Instantiate (m_flowerBindPrefab);
				Destroy (go.GetComponent<BoxCollider2D>());
				Destroy (go.GetComponent<OnMouseAction>());
				go.transform.Find ("Colour").gameObject.SetActive (true);
				go.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
				if (m_currentTestIsCorrect) {
					int randomValue = Random.Range (0, tempArray.Count);
					go.transform.position = tempArray [randomValue];
					//记录偏移量
					go.transform.eulerAngles = new Vector3(0,0,Random.Range(-90f,90f));
					m_petalRotation.Add (go.transform.eulerAngles);

					m_petalPos.Add (tempArray [randomValue]);
					tempArray.Remove (tempArray [randomValue]);
				} else {
					go.transform.position = m_petalPos [i];
					go.transform.eulerAngles = m_petalRotation [i];
				}

				m_composeHundredArray.Add (go);
            }
            for (int i = 0; i < m_randomTenPetal[m_currentTest]; i++)
            {
				go = Instantiate (m_flowerPrefab);
				Destroy (go.GetComponent<BoxCollider2D>());
				Destroy (go.GetComponent<OnMouseAction>());
				go.transform.Find ("Colour").gameObject.SetActive (true);
				go.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
				if (m_currentTestIsCorrect) {
					int randomValue = Random.Range (0, tempArray.Count);
					go.transform.position = tempArray [randomValue];
					//记录偏移量
					go.transform.eulerAngles = new Vector3(0,0,Random.Range(-90f,90f));
					m_petalRotation.Add (go.transform.eulerAngles);

					m_petalPos.Add (tempArray [randomValue]);
					tempArray.Remove (tempArray [randomValue]);
				} else {
					go.transform.position = m_petalPos [i + m_composeHundredArray.Count];
					go.transform.eulerAngles = m_petalRotation [i + m_composeHundredArray.Count];
				}

				m_composeTenArray.Add (go);
            }
            for (int i = 0; i < m_randomOnePetal[m_currentTest]; i++)
            {
				go = Instantiate (m_petalLPrefab);
				Destroy (go.GetComponent<BoxCollider2D>());
				Destroy (go.GetComponent<OnMouseAction>());
				go.transform.Find ("Colour").gameObject.SetActive (true);
				go.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f); 
				if (m_currentTestIsCorrect) {
					int randomValue = Random.Range (0, tempArray.Count);
					go.transform.position = tempArray [randomValue];
					//记录偏移量
					go.transform.eulerAngles = new Vector3(0,0,Random.Range(-90f,90f));
					m_petalRotation.Add (go.transform.eulerAngles);

					m_petalPos.Add (tempArray [randomValue]);
					tempArray.Remove (tempArray [randomValue]);
				} else {
					go.transform.position = m_petalPos [i + m_composeHundredArray.Count + m_composeTenArray.Count];
					go.transform.eulerAngles = m_petalRotation [i + m_composeHundredArray.Count + m_composeTenArray.Count];
				}

				m_composeOneArray.Add (go);
			}
		}
		// Clears the digit counter for the new keypad, then scales the player and stands it on top
		// of the walking path.
		m_figureClickNum = 0;
		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3(-6.5f, m_walkingPath.transform.position.y + m_walkingPath.transform.GetComponent<Renderer>().bounds.size.y, 0);

    }
    /// <summary>
    /// Regroups in two passes: ten ones become one new ten, then ten tens (the new one included)
    /// become one new hundred. The ones pass waits 0.7 s and the tens pass 0.5 s before SetAlpha
    /// continues the chain. With 12 ones and 3 tens, the ones pass leaves 2 ones and 4 tens, and
    /// the tens pass is skipped.
    /// </summary>
    IEnumerator FlowerToFlowers()
    {
		if(m_composeOneArray.Count >= 10)
		{
			// The new ten starts hidden at the origin with its "Colour" child off; its Pos0 to
			// Pos9 children give the targets for the ten ones.
			GameObject inset = Instantiate (m_flowerPrefab);
			Destroy (inset.GetComponent<BoxCollider2D>());
			Destroy (inset.GetComponent<OnMouseAction>());
			inset.transform.Find ("Colour").gameObject.SetActive (false);
			inset.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
			inset.transform.position = new Vector3 (0, 0, 0);
			inset.SetActive (false);
			m_composeTenArray.Add (inset);

			// Moves, shrinks and turns the first ten ones onto the slots of the new ten over 0.5
			// s.
			for (int i = 0; i < 10; i++) {
				iTween.MoveTo (m_composeOneArray [i], iTween.Hash (
					"x", inset.transform.Find ("Pos" + i).position.x,
					"y", inset.transform.Find ("Pos" + i).position.y,
					"time", 0.5f,
					"easeType", "linear"
				));
				iTween.ScaleTo (m_composeOneArray [i], iTween.Hash (
					"x", inset.transform.Find ("Pos" + i).localScale.x*0.5f,
					"y", inset.transform.Find ("Pos" + i).localScale.y*0.5f,
					"time", 0.5f,
					"easeType", "linear"
				));
				iTween.RotateTo (m_composeOneArray [i], iTween.Hash (
					"z", inset.transform.Find ("Pos" + i).localEulerAngles.z,
					"time", 0.5f,
					"easeType", "linear"
				));
			}
			// Waits for the tweens, shows the new ten, and pauses briefly before the ones vanish.
			yield return new WaitForSeconds (0.5f);
			inset.SetActive (true);
			yield return new WaitForSeconds(0.2f);
			// Removing index 0 ten times drops exactly the first ten ones, the ones that were
			// animated.
			for (int i = 0; i < 10; i++) {
				Destroy (m_composeOneArray [0]);
				m_composeOneArray.Remove (m_composeOneArray [0]);
			}
			// Switches the new ten from its "Colour" look to its "Colour1" look once the ones are
			// gone.
			inset.transform.Find ("Colour1").gameObject.SetActive(true);

			inset.transform.Find ("Colour").gameObject.SetActive (false);
		}

		// The count includes a ten that may have just been made in the ones pass.
		if(m_composeTenArray.Count >= 10)
		{
			GameObject inset = Instantiate (m_flowerBindPrefab);
			Destroy (inset.GetComponent<BoxCollider2D>());
			Destroy (inset.GetComponent<OnMouseAction>());
			inset.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
			inset.transform.position = new Vector3 (0, 0, 0);
			// Sorting order -1 puts the bundle behind the tens flying into it until "Colour1" is
			// shown at order 3.
			inset.GetComponent<SpriteRenderer> ().sortingOrder = -1;
			inset.transform.Find("Colour").GetComponent<SpriteRenderer> ().sortingOrder = -1;
			m_composeHundredArray.Add (inset);

			for (int i = 0; i < 10; i++) {
				// Targets come from the bundle's Colour/Flower0 to Flower9 children: world
				// position, local scale and local z rotation.
				float targetX = inset.transform.Find ("Colour").Find ("Flower" + i).position.x;
				float targetY = inset.transform.Find ("Colour").Find ("Flower" + i).position.y;
				float m_scaleX = inset.transform.Find ("Colour").Find ("Flower" + i).localScale.x;
				float m_scaleY = inset.transform.Find ("Colour").Find ("Flower" + i).localScale.y;
				float m_rotateZ = inset.transform.Find ("Colour").Find ("Flower" + i).localEulerAngles.z;
				iTween.MoveTo (m_composeTenArray [i], iTween.Hash (
					"x", targetX,
					"y", targetY,
					"time", 0.5f,
					"easeType", "linear"
				));
				iTween.ScaleTo (m_composeTenArray [i], iTween.Hash (
					"x", m_scaleX,
					"y", m_scaleY,
					"time", 0.5f,
					"easeType", "linear"
				));
				iTween.RotateTo (m_composeTenArray [i], iTween.Hash (
					"z", m_rotateZ,
					"time", 0.5f,
					"easeType", "linear"
				));
			}

			// Parenting the ten tens to the bundle means they move with it until they are
			// destroyed below.
			for (int i = 0; i < 10; i++) {
				m_composeTenArray[i].transform.SetParent(inset.transform);
			}
			yield return new WaitForSeconds(0.5f);
			inset.transform.Find ("Colour1").gameObject.SetActive(true);
			inset.transform.Find ("Colour1").GetComponent<SpriteRenderer> ().sortingOrder = 3;

			// Again, removing index 0 ten times destroys exactly the tens that were animated into
			// the bundle.
			for (int i = 0; i < 10; i++) {
				Destroy (m_composeTenArray [0]);
				m_composeTenArray.Remove (m_composeTenArray [0]);
			}
		}

		// Continues the chain; m_status has already been set by OkRefresh.
		SetAlpha ();

    }

    
    /*********************************************************************
     * Name: MouseActions()                    
     * 
     * Description: The function that determines what happens when different
     *              objects are clicked
     * 
     * 
     * Paramters: GameObject sender - object that was clicked
     *            string eventString - the event that occurred
     ********************************************************************/
    override protected void MouseActions(GameObject sender, string eventString)
    {
		// Any click is ignored while the answer check is running.
		if (m_duringAnimation) {
			return;
		}
		if (m_controlRodo) {
            // During the check, navigation keys are dropped before the base class can act on them.
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
		}

        base.MouseActions(sender, eventString);

        if(p_blocked)
        {
            return;
        }
        
        // Redo only fires on press and only before Ok is accepted.
        if(sender == p_redo && eventString == "down" && !m_controlRodo)
        {
			RedoCurrentTest ();
        }
		// Keypad keys are children of "Purple". On desktop, "enter" and "exit" toggle the "Enter"
		// highlight; on a tablet, "down" highlights and records the key, and "exit" cancels it.
		if (sender.transform.parent != null && sender.transform.parent.name == "Purple") {
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find ("Enter").gameObject.SetActive (true);
			} else if (eventString == "exit") {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				if (ResourceManager.Instance.isTablet && sender == m_iosObj) {  
					m_iosObj = null;  
				}  

			} else if (eventString == "down" && ResourceManager.Instance.isTablet) {
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				m_iosObj = sender;

			}

			// Since && binds tighter than ||, this reads: a desktop "down", or a tablet "up" after
			// a recorded press, in either case with no more than three digits typed.
			if (!ResourceManager.Instance.isTablet && eventString == "down" && m_figureClickNum <= m_maxFigureClickNum || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj && m_figureClickNum <= m_maxFigureClickNum ) {
				if (ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					m_iosObj = null;
				}
				// Backspace shifts the digits right. With 2, 1, 4 shown in hundreds, tens and
				// ones, it leaves "", 2, 1 and the count drops from 3 to 2.
				if (sender.name == "Return") {
					if (m_figureClickNum > 0) {

						m_figureClickNum--;

						m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text;
						m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text;
						m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
					}
				} else if (sender.name == "Ok") {
					// Ok needs at least one digit. It locks input, hides the keypad keys and
					// slides the digit row to x = 0, and OkRefresh runs when that slide finishes.
					if (m_figureClickNum > 0) {
						m_controlRodo = true;

						m_duringAnimation = true;
						m_figureButton.transform.Find ("Purple").gameObject.SetActive (false);
						// Empty upper places become "0" when that group has items. For levels 0 to
						// 3 there is always at least one hundred, so the hundred place is never
						// empty after Ok.
						if (m_composeHundredArray.Count > 0 && m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text == string.Empty) {
							m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text = "0";
						}

						if (m_composeTenArray.Count > 0 && m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text == string.Empty) {
							m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text = "0";
						}
						iTween.MoveTo (m_figureButton.transform.Find ("Text").gameObject, 
							iTween.Hash (
								"x", 0, 
								"easeType", "linear",
								"time", 0.5, 
								"oncomplete", "OkRefresh", 
								"onCompleteTarget", this.gameObject
							));
					}
				} else {
					// Digits shift left as they are typed, so entering 2, 1, 4 ends with hundreds
					// 2, tens 1 and ones 4. A leading 0 is refused, and a fourth digit is ignored.
					if (m_figureClickNum < m_maxFigureClickNum) {
						if (m_figureClickNum == 0 && sender.name == "0") {
							return;
						}
						m_figureClickNum++;

						m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text;
						m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text = m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().text;
						m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().text = sender.name;

					}
				}
					

			}
		}


   
        

    }

	/// <summary>
	/// Marks the test as not passed so that NewTest keeps the recorded layout and rebuilds the same
	/// scene.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
    
    /*********************************************************************
     * Name: NewTest()                    
     * 
     * Description: Begins a new test after redoing or completing a test
     ********************************************************************/
    override protected void NewTest()
    {
		// Tears down everything one test created, except the walking path, before building the
		// next.
		if(m_tipsText)
		{
			Destroy (m_tipsText);
		}
        

		if (m_petalParent) {
			Destroy (m_petalParent);
		}

		if (m_figureButton)
		{
			Destroy(m_figureButton);
		}

        for(int i = 0; i < m_composeHundredArray.Count; i++)
        {
            Destroy(m_composeHundredArray[i]);
        }

        for(int i = 0; i < m_composeTenArray.Count; i++)
        {
            Destroy(m_composeTenArray[i]);
        }

        for(int i = 0; i < m_composeOneArray.Count; i++)
        {
            Destroy(m_composeOneArray[i]);
        }

		// The layout is forgotten only after a pass; after a redo or a failure, the same slots and
		// rotations are replayed.
		if (m_currentTestIsCorrect) {
			m_petalPos.Clear ();
			m_petalRotation.Clear ();
		}

        m_composeHundredArray.Clear();
        m_composeTenArray.Clear();
        m_composeOneArray.Clear();
        
       
        //Start the new test

        BuildSectionUI();
		// Input unlocks only after the new scene exists.
		m_duringAnimation = false;
        m_controlRodo = false;
    }
    

    /** Function: UpdatePlayerOnFailure
	   * -------------------------------------------------------------------------  
	   # Description: Update the player to a failure position
	   */
    private void UpdatePlayerOnFailure()
    {
        // Resets the middle beacon to the origin before the base failure handling runs; Finish
        // calls this version.
        p_beaconMiddle.transform.position = new Vector3(0, 0, 0);
        base.UpdatePlayerOnFailure();        
    }
    
    /** Function: Finish()
	   * -------------------------------------------------------------------------  
	   # Description: Complete the test and update the status bar correspondingly
	   */
    private void Finish()
    {
        // A pass advances the test and reports progress as a fraction of m_maxTest; after the
        // third pass that is 3 / 7 ≈ 0.43. A failure leaves m_currentTest unchanged.
        if(m_currentTestIsCorrect == true)
        {
            m_currentTest++;
            float percentage = (float)(m_currentTest)/(float)m_maxTest;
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
	/// Checking starts at the highest place that holds a digit; after Ok fills empty places with
	/// "0", that is Hundred whenever there are hundreds.
	/// </summary>
	private void OkRefresh()
	{
		

		if (m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().text != string.Empty) {
			m_status = "Hundred";
		} else if (m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text != string.Empty) {
			m_status = "Ten";
		} else {
			m_status = "One";
		}
		Destroy (m_petalParent);
		StartCoroutine(FlowerToFlowers ());
	}

	//高亮显示
	private void SetAlpha()
	{
		// Dims the lower places to half alpha so the place being checked stands out; for "One"
		// nothing is dimmed here.
		if (m_status == "Hundred") {
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
				m_composeTenArray [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			}
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
				m_composeOneArray [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			}
		} else if(m_status == "Ten") {
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				m_composeTenArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
				m_composeTenArray [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
			}
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				m_composeOneArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
				m_composeOneArray [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			}
		}
		StartLoopPetal ();

	}

	/// <summary>
	/// Makes the current group fully opaque and lines it up in the centre, with tighter spacing for
	/// smaller items.
	/// </summary>
	private void StartLoopPetal()
	{
			if (m_status == "Hundred") {
				PetalMoveCentre (m_composeHundredArray, 1.5f);
			} else if (m_status == "Ten") {
				for (int i = 0; i < m_composeTenArray.Count; i++) {
					m_composeTenArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					m_composeTenArray [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
				}
				PetalMoveCentre (m_composeTenArray, 1.4f);
			} else if (m_status == "One") {
				for (int i = 0; i < m_composeOneArray.Count; i++) {
					m_composeOneArray [i].transform.Find ("Colour").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					m_composeOneArray [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
				}
				PetalMoveCentre (m_composeOneArray, 0.7f);
			}

	}

	//Petal移动到距离中心最近的点
	private void PetalMoveCentre(List<GameObject> temp, float distance)
	{
		// Spreads n items evenly around x = 0. With 3 hundreds and spacing 1.5, the start is -(2 ×
		// 1.5) / 2 = -1.5, so x = -1.5, 0 and 1.5 at y = 0.5.
		float PetalCenter = 0 - (temp.Count - 1) * distance / 2;
		for (int i = 0; i < temp.Count; i++) {
			if (m_status == "Hundred") {
				iTween.ScaleTo (temp [i], 
					iTween.Hash (
						"x", 0.32,
						"y", 0.32f,
						"easeType", "linear",
						"time", 0.5
					));
			}
			// All items of the group move, and rotate back to 0, over 0.5 s.
			iTween.MoveTo (temp [i], 
				iTween.Hash (
					"x", PetalCenter + i * distance, 
					"y", 0.5f,
					"easeType", "linear",
					"time", 0.5
				));
			iTween.RotateTo (temp [i], 
				iTween.Hash (
					"z", 0, 
					"easeType", "linear",
					"time", 0.5
				));
		}

		// A tween with only a time acts as a 0.5 s timer that calls StartLine once the line-up is
		// done.
		iTween.MoveTo (this.gameObject, 
			iTween.Hash (
				"time", 0.5, 
				"oncomplete", "StartLine", 
				"onCompleteTarget", this.gameObject
		));
	}

	/// <summary>
	/// Shows the counted value above the row, sends one marker from each item towards the digit
	/// being checked while Update draws lines to it, lights that digit, and after 1 s hands over to
	/// RemoveLines.
	/// </summary>
	private IEnumerator StartLine()
	{
		
		
		if (m_status == "Hundred") {
			// The clone starts with fully transparent text so that it can fade in when the lines
			// arrive. For Hundred it reads count, 0, 0, so 3 bundles show as 300.
			m_tipsText = Instantiate (m_figureButton.transform.Find ("Text").gameObject);
			m_tipsText.transform.position = new Vector3 (m_tipsText.transform.position.x, 2f, 0);
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = m_composeHundredArray.Count.ToString ();
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = 0.ToString ();
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = 0.ToString ();
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = new Color (0, 0, 1, 0);
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color (0, 0, 1, 0);
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0, 0, 1, 0);

			// Shares the group's list; each marker starts at its item's position so that each line
			// begins with zero length.
			m_lineStartPos = m_composeHundredArray;
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				GameObject tp = new GameObject ("EndPos" + i);
				tp.transform.position = m_lineStartPos [i].transform.position;
				m_lineEndPos.Add (tp);
			}
		}
		if (m_status == "Ten") {
			m_tipsText = Instantiate (m_figureButton.transform.Find ("Text").gameObject);
			m_tipsText.transform.position = new Vector3 (m_tipsText.transform.position.x, 2f, 0);
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = m_composeTenArray.Count.ToString ();
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = 0.ToString ();
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color (0, 0, 1, 0);
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0, 0, 1, 0);

			m_lineStartPos = m_composeTenArray;
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				GameObject tp = new GameObject ("EndPos" + i);
				tp.transform.position = m_lineStartPos [i].transform.position;
				m_lineEndPos.Add (tp);
			}
		}
		if (m_status == "One") {
			m_tipsText = Instantiate (m_figureButton.transform.Find ("Text").gameObject);
			m_tipsText.transform.position = new Vector3 (m_tipsText.transform.position.x, 2f, 0);
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().text = string.Empty;
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().text = string.Empty;
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().text = m_composeOneArray.Count.ToString ();
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0, 0, 1, 0);
	
			m_lineStartPos = m_composeOneArray;
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				GameObject tp = new GameObject ("EndPos" + i);
				tp.transform.position = m_lineStartPos [i].transform.position;
				m_lineEndPos.Add (tp);
			}
		}

        // With an empty group, such as 0 tens after a regroup, no lines are drawn and there is no
        // wait.
        if (m_lineEndPos.Count > 0)
        {
            m_isDrawLine = true;
            for (int i = 0; i < m_lineEndPos.Count; i++)
            {
                if (m_status == "One") {
                    // Ones markers aim slightly left of and below the TextOne digit.
                    iTween.MoveTo(m_lineEndPos[i],
                        iTween.Hash(
                            "x", m_tipsText.transform.Find("TextOne").position.x - 0.16f,
                            "y", m_tipsText.transform.position.y - 0.75f,
                            "easeType", "linear",
                            "time", 0.8
                        ));
                }else{
                    // For both Hundred and Ten, the markers aim at the TextTen digit, 0.5 below
                    // the clone's row.
                    iTween.MoveTo(m_lineEndPos[i],
                        iTween.Hash(
                            "x", m_tipsText.transform.Find("TextTen").position.x,
                            "y", m_tipsText.transform.position.y - 0.5f,
                            "easeType", "linear",
                            "time", 0.8
                        ));
                }
            
            }          
            // Waits 0.5 s, shorter than the 0.8 s marker tween, before the digits light up.
            yield return new WaitForSeconds(0.5f);
        }

		// The checked digit becomes solid blue and the lower places half blue.
		if (m_status == "Hundred") {
			m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = Color.blue;
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = new Color (0, 0, 1, 0.5f);
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0, 0, 1, 0.5f);
		}
		if (m_status == "Ten") {
			m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = Color.blue;
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0, 0, 1, 0.5f);
		}
		if (m_status == "One") {
			m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.blue;
		}

		yield return new WaitForSeconds(1f);
		RemoveLines ();
	}

	/// <summary>
	/// Stops the line drawing, removes the checked group and its markers, then drops the value
	/// clone just under the keypad row and calls MoveText.
	/// </summary>
	private void RemoveLines()
	{
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
		ListLines.Clear ();
		switch (m_status) {
		case "Hundred":
			for (int i = 0; i < m_composeHundredArray.Count; i++) {
				Destroy (m_composeHundredArray [i]);
				// The markers were built one per item of this same group, so the indexes match.
				Destroy (m_lineEndPos [i]);
			}
			m_composeHundredArray.Clear ();
			break;
		case "Ten":
			for (int i = 0; i < m_composeTenArray.Count; i++) {
				Destroy (m_composeTenArray [i]);
				Destroy (m_lineEndPos [i]);
			}
			m_composeTenArray.Clear ();
			break;
		case "One":
			for (int i = 0; i < m_composeOneArray.Count; i++) {
				Destroy (m_composeOneArray [i]);
				Destroy (m_lineEndPos [i]);
			}
			m_composeOneArray.Clear ();
			break;
		}

		// Because of the shared list, this also clears the group list, which has already been
		// emptied above.
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();

        

       


		iTween.MoveTo (m_tipsText, 
			iTween.Hash (
				"y", m_figureButton.transform.Find ("Text").transform.position.y - 0.8f , 
				"easeType", "linear",
				"time", 0.5, 
				"oncomplete", "MoveText", 
				"onCompleteTarget", this.gameObject
			));	
	}

	/// <summary>
	/// Compares the counted digit with the typed digit for the current place. A match slides the
	/// counted digit onto the typed one and goes to SetTextColor; a mismatch turns the clone red,
	/// drops it to y = -4.95 and ends the test. Example: 2 hundreds, 12 tens and 3 ones regroup to
	/// 3, 2, 3, so typing 323 passes all three checks.
	/// </summary>
	private void MoveText()
	{

		switch (m_status) {
		case "Hundred":
			if(m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo (this.m_tipsText.transform.Find ("TextHundred").gameObject,
							iTween.Hash (
								"y", m_figureButton.transform.Find ("Text").Find ("TextHundred").transform.position.y,	
								"easeType", "linear",
								"time", 0.2, 
								"oncomplete", "SetTextColor", 
								"onCompleteTarget", this.gameObject));	
			}else{
				// Every digit of the clone turns red before it drops off screen.
				m_tipsText.transform.Find ("TextHundred").GetComponent<TextMesh> ().color = Color.red;
				m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = Color.red;
				m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;

				iTween.MoveTo (m_tipsText, iTween.Hash (
					"y", -4.95f,
					"easeType", "linear",
					"time", 0.5,
					"oncomplete", "End",
					"onCompleteTarget", this.gameObject
				));
			}
			break;
		case "Ten":
			if (m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().text == m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (this.m_tipsText.transform.Find ("TextTen").gameObject,
					iTween.Hash (
						"y", m_figureButton.transform.Find ("Text").Find ("TextTen").transform.position.y, 
						"easeType", "linear",
						"time", 0.2, 
						"oncomplete", "SetTextColor", 
						"onCompleteTarget", this.gameObject));	
			} else {
				m_tipsText.transform.Find ("TextTen").GetComponent<TextMesh> ().color = Color.red;
				m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;

				iTween.MoveTo (m_tipsText, iTween.Hash (
					"y", -4.95f,
					"easeType", "linear",
					"time", 0.5,
					"oncomplete", "End",
					"onCompleteTarget", this.gameObject
				));
			}
			break;
		case "One":
			if (m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().text == m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().text) {
				iTween.MoveTo (this.m_tipsText.transform.Find ("TextOne").gameObject,
					iTween.Hash (
						"y", m_figureButton.transform.Find ("Text").Find ("TextOne").transform.position.y, 
						"easeType", "linear",
						"time", 0.2, 
						"oncomplete", "SetTextColor", 
						"onCompleteTarget", this.gameObject));	
			} else  {
				m_tipsText.transform.Find ("TextOne").GetComponent<TextMesh> ().color = Color.red;
				iTween.MoveTo (m_tipsText, iTween.Hash (
					"y", -4.95f,
					"easeType", "linear",
					"time", 0.5,
					"oncomplete", "End",
					"onCompleteTarget", this.gameObject
				));
			}
			break;
		}

	}

	/// <summary>
	/// Any single wrong place fails the whole test.
	/// </summary>
	private void End()
	{
		m_currentTestIsCorrect = false;
		Finish ();
	}

	/// <summary>
	/// Marks the matched place dark green, removes the clone, and either moves on to the next lower
	/// place after a 0.5 s timer or, once the ones match, passes the test.
	/// </summary>
	private void SetTextColor()
	{
		switch (m_status) {
		case "Hundred":
			m_figureButton.transform.Find ("Text").Find ("TextHundred").GetComponent<TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			Destroy (m_tipsText);
			m_status = "Ten";

			iTween.MoveTo (this.gameObject, 
				iTween.Hash (
					"time", 0.5, 
					"oncomplete", "StartLoopPetal", 
					"onCompleteTarget", this.gameObject
				));		
			break;
		case "Ten":
			m_figureButton.transform.Find ("Text").Find ("TextTen").GetComponent<TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			Destroy (m_tipsText);
			m_status = "One";

			iTween.MoveTo (this.gameObject, 
				iTween.Hash (
					"time", 0.5, 
					"oncomplete", "StartLoopPetal", 
					"onCompleteTarget", this.gameObject
				));
			break;
		case "One":
			m_figureButton.transform.Find ("Text").Find ("TextOne").GetComponent<TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			Destroy (m_tipsText);
			m_currentTestIsCorrect = true;
			Finish (); 
			break;
		}
         
	}
    #region 绘制直线
    /// <summary>
    /// Rebuilds all lines from scratch on each call: each item is joined to the marker at the same
    /// index, so tempEnd must have at least as many entries as tempStart.
    /// </summary>
    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

		float hor = 0;
		float ver = 0;

		// For ones, both ends shift by half the size of the first petal's "Colour" sprite; the
		// other places use no offset.
		if (m_status == "One" && m_composeOneArray.Count > 0) {
			hor = m_composeOneArray[0].transform.Find ("Colour").GetComponent<Renderer> ().bounds.size.x / 2;
			ver = m_composeOneArray[0].transform.Find ("Colour").GetComponent<Renderer> ().bounds.size.y / 2;
		}
        //draw lines
        for (int i = 0; i < tempStart.Count; i++)
        {
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + hor, tempStart[i].transform.position.y  + ver);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x  + hor, tempEnd[i].transform.position.y + ver);
			// Each line is 0.05 wide, drawn in blue, and kept in ListLines so that the next frame
			// or RemoveLines can destroy it.
			line = new VectorLine("Line", linePoints, null, 0.05f);
     
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }
		// Keeps the line canvas in world space and at sorting order 15 or higher so the lines draw
		// over the scene's sprites.
		if (GameObject.Find ("VectorCanvas"))
		{
			if (GameObject.Find ("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
			{
				GameObject tp = GameObject.Find ("VectorCanvas");
				tp.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
				tp.GetComponent<Canvas> ().sortingOrder = 15;
			}
		}
        
    }
    #endregion
}
