/*
 * Runs a counting puzzle in which rows of fish pass through nets, and the player has to supply the
 * one missing quantity. Start loads the section prefab, generates five tests for the current level
 * and builds the first layout. Every layer is a named child of one root object, and each item in a
 * layer is named "1", "2" and so on, because the hover handlers and the animation coroutine look
 * items up by those names and parse them as counts. Clicking an item starts StartAnimation. The
 * coroutine moves fish layer by layer, compares the resulting count with the target row and hands
 * the outcome to Finish, which reports success or failure to the base section. The arrays are
 * indexed by m_currentTest, so that index must stay within the five generated tests whenever a
 * layout is built.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Fills in the SectionManager hooks. The p_ members used below (player, beacons, redo button,
/// status bar, confirm button, blocking flag, asset bundle) come from the base class.
/// </summary>
public class PushBoxMissingQuantityManager : SectionManager { 
	
	/// <summary>
	/// Root of the border and all layers for the current test. NewTest destroys it to clear the
	/// whole layout in one call, and StartAnimation finds the layers by name beneath it.
	/// </summary>
	GameObject parentGo;
	GameObject borderGo;
	GameObject buttonGo;
	/// <summary>
	/// Current wobble angle in degrees. Update applies it to the fish that is moving, and
	/// BuildSectionUI resets it to zero for each test.
	/// </summary>
	float move_z;
	/// <summary>
	/// Wobble direction. It only ever holds "up" or "down", and Update flips it at the ±7.5 limits.
	/// </summary>
	string moveType;
	/// <summary>
	/// True while StartAnimation has a fish in transit, which lets Update rock leftMoveGo.
	/// </summary>
	bool isMove;
	/// <summary>
	/// Counts answers submitted through MouseDown. BuildSectionUI sets it back to zero for each
	/// test.
	/// </summary>
	int clickNum;
	/// <summary>
	/// The fish that Update rotates around z. It is reassigned for each fish that StartAnimation
	/// moves.
	/// </summary>
	GameObject leftMoveGo;
	GameObject rightMoveGo;
	
	/// <summary>
	/// Per-test layer counts, one entry per test. The fourth array holds the target count shown in
	/// the FourFish row. Which of the other three the player must supply depends on typeArr.
	/// </summary>
	int[] oneNumArr;
	int[] twoNumArr;
	int[] threeNumArr;
	int[] fourNumArr;
	/// <summary>
	/// Per-test type: "addition2", "subtraction2" or "AandS". It selects both the layout in
	/// BuildSectionUI and the branch in StartAnimation, MouseEnter and MouseExit.
	/// </summary>
	string[] typeArr;
	
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Number of tests per level. It sizes every array, and Finish divides by it to get progress.
	/// </summary>
	private int m_maxTest = 5;
	/// <summary>
	/// Set while an answer is animating. MouseActions and RedoCurrentTest do nothing while it is
	/// true, and BuildSectionUI clears it when the next layout is built.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;// 0 1 2
	private bool m_isDown;
	
	private GameObject Section_Prefab;//加载AB中的资源
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet mode only: the item the player last hovered or pressed. It is submitted when the
	/// confirm button is pressed.
	/// </summary>
	private GameObject m_confirmedResult;
	
	/// <summary>
	/// Order matters here. The prefab must be loaded and the tests generated before BuildSectionUI,
	/// because the layout instantiates from Section_Prefab and reads the arrays at m_currentTest.
	/// </summary>
	void Start() {
		BuildCommonUI();
		
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
		// Rocks the moving fish only while a transit is active and the base section is not
		// blocked. The step is per frame: from 0 it reaches 7.5 in five frames, then takes ten
		// frames to swing to -7.5.
		if (isMove && !p_blocked)
		{
			if (moveType == "up") {
				move_z += 1.5f;
			} else {
				move_z -= 1.5f;
			}
			
			// Both checks run after the step, so the angle lands exactly on ±7.5 (multiples of
			// 1.5) before it turns back.
			if (move_z >= 7.5f) {
				moveType = "down";
			}
			if (move_z <= -7.5f) {
				moveType = "up";
			}
			
			if (leftMoveGo)
			{
				leftMoveGo.transform.eulerAngles = new Vector3(0,0,move_z);
			}
			
			if (rightMoveGo)
			{
				
				// A y rotation of 180 mirrors the sprite, so a fish assigned here rocks facing the
				// other way.
				rightMoveGo.transform.eulerAngles = new Vector3(0,180,move_z);
			}
		}
	}
	
	
	protected override void LoadAssetBundle()
	{
		// Only this one prefab is loaded. Every fish, net and border in the layouts is cloned from
		// its named children.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");//试题Prefab
	}
	
	protected override void InitGameVariables()
	{
		// The level read from GameController picks the generator: 0 addition, 1 subtraction, 2
		// mixed, and any other value picks one of the three at random for each test.
		m_currentLevel = GameController.Instance.currentLevel;
		
		oneNumArr = new int[m_maxTest];
		twoNumArr = new int[m_maxTest];
		threeNumArr = new int[m_maxTest];
		fourNumArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		
		// Unity's integer Random.Range excludes the upper bound, so every range below is one
		// shorter than its second argument.
		for (int i = 0; i< m_maxTest; i++)
		{
			if (m_currentLevel == 0)
			{
				// Example: one=3 gives two in 1..6. With two=4 and three=5, the target is 12. When
				// one is 8 or less, one+two stays at most 9 and three at most 10, so the target
				// fits the 20 FourFish slots.
				oneNumArr[i] = Random.Range(1, 10); 														//第一层个数
				twoNumArr[i] = Random.Range(1, 10 - oneNumArr[i]); 											//第二层个数
				threeNumArr[i] = Random.Range(1, 11); 												//第三层个数
				fourNumArr[i] = oneNumArr[i] + twoNumArr[i] + threeNumArr[i]; 								//第四层个数
				typeArr[i] = "addition2";
			} 
			else if (m_currentLevel == 1)
			{
				// Example: two=3 gives one in 9..19. With one=12, one-two=9, so the target is
				// drawn from 4..8. A target of 6 leaves three=3. Three always falls in 1..5, which
				// matches the five clickable nets of this layout.
				twoNumArr[i] = Random.Range(1, 6); 													//第二层个数
				oneNumArr[i] = Random.Range(twoNumArr[i] + 5 + 1, 20); 								//第一层个数
				fourNumArr[i] = Random.Range((oneNumArr[i] - twoNumArr[i] - 5), (oneNumArr[i] - twoNumArr[i])); //第四层个数
				threeNumArr[i] = oneNumArr[i] - twoNumArr[i] - fourNumArr[i]; 								//第三层个数
				typeArr[i] = "subtraction2";
			} 
			else if (m_currentLevel == 2)
			{
				// Because one and two are both at least 3, their sum is at least 6, so maxNum ends
				// up as 6, or 5 when one=3. Three is then drawn from 1..5 or 1..4. Example: one=3,
				// two=5, three=2 gives a target of 6.
				oneNumArr[i] = Random.Range(3, 9); 													//第一层个数
				twoNumArr[i] = Random.Range(3, 9); 													//第二层个数
				int maxNum = oneNumArr[i] + twoNumArr[i];
				if(maxNum > 6) 																				//第三层最大只到6
				    maxNum = 6;
				if(maxNum > oneNumArr[i] + 2) 																//第三层最大只到第一层+2
				    maxNum = oneNumArr[i] + 2;
				threeNumArr[i] = Random.Range (1, maxNum); 											//第三层个数
				fourNumArr[i] = oneNumArr[i] + twoNumArr[i] - threeNumArr[i]; 								//第四层个数
				typeArr[i] = "AandS";
			} 
			else
			{
				// Draws 1, 2 or 3 to choose the addition, subtraction or mixed generator for this
				// test only. The three branches copy the level-specific formulas above.
				int random = Random.Range(1, 4); 
				if (random == 1)
				{
					oneNumArr[i] = Random.Range(1, 10); 												//第一层个数
					twoNumArr[i] = Random.Range(1, 10 - oneNumArr[i]); 								//第二层个数
					threeNumArr[i] = Random.Range(1, 11); 											//第三层个数
					fourNumArr[i] = oneNumArr[i] + twoNumArr[i] + threeNumArr[i]; 							//第四层个数
					typeArr[i] = "addition2";
				} 
				else if (random == 2)
				{
					twoNumArr[i] = Random.Range(1, 6); 												//第二层个数
					oneNumArr[i] = Random.Range(twoNumArr[i] + 5 + 1, 20); 							//第一层个数
					fourNumArr[i] = Random.Range((oneNumArr[i] - twoNumArr[i] - 5), (oneNumArr[i] - twoNumArr[i])); //第四层个数
					threeNumArr[i] = oneNumArr[i] - twoNumArr[i] - fourNumArr[i]; 							//第三层个数
					typeArr[i] = "subtraction2";
				} 
				else
				{
					oneNumArr[i] = Random.Range(3, 9); 												//第一层个数
					twoNumArr[i] = Random.Range(3, 9); 												//第二层个数
					int maxNum = oneNumArr[i] + twoNumArr[i];
					if(maxNum > 6) 																			//第三层最大只到6
					    maxNum = 6;
					if(maxNum > oneNumArr[i] + 2)															//第三层最大只到第一层+2
					    maxNum = oneNumArr[i] + 2;
					threeNumArr[i] = Random.Range (1, maxNum); 										//第三层个数
					fourNumArr[i] = oneNumArr[i] + twoNumArr[i] - threeNumArr[i]; 							//第四层个数
					typeArr[i] = "AandS";
				}
			} 
		}
	}
	
	private void InitAllfont()
	{
		Font songRegularFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9,-3.04f,0);
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section4_Bg");//背景图片
		
		// Resets the per-test animation state. This clears the animation gate left set by the
		// previous StartAnimation, so input is accepted again.
		m_duringAnimation = false;
		move_z = 0;
		
		clickNum = 0;
		
		moveType = "up";
		isMove = false;
		
		
		// Every object created below is parented under this root, either directly or through a
		// layer, so a single Destroy in NewTest removes the whole test.
		parentGo = new GameObject("Parent");
		
		
		// Subtraction layout. Red fish start on the left, twoNum nets wait beside them, five
		// clickable nets on the right are the answer, and the target row sits at the far right.
		if (typeArr[m_currentTest] == "subtraction2")
		{
			//减2
			borderGo = new GameObject ("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject up = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			up.name = "Up";
			up.transform.position = new Vector3(0,1,0);
			up.transform.parent = borderGo.transform;
			GameObject down = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			down.name = "Down";
			down.transform.position = new Vector3(0,-1,0);
			down.transform.eulerAngles = new Vector3(180,0,0);
			down.transform.parent = borderGo.transform;
			
			
			// Two-column grid helpers. With totalX=2 and colNum=2, per_x is 1 and the column
			// centres lie 0.5 either side of starX.
			float starX = -5.6f;
			float totalX = 2f;
			int colNum = 2;
			float per_x = totalX/colNum;
			
			//第一层
			GameObject fish = new GameObject("OneFish");
			fish.transform.parent = parentGo.transform;
			
			for (int i = 0; i<oneNumArr[m_currentTest] ; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				kv.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				// Columns grow leftward from starX. Fish 0 sits at (-6.1, 4), fish 1 at (-7.1, 4)
				// and fish 2 at (-6.1, 3.1).
				kv.transform.position = new Vector3(starX-per_x*(colNum-1)/2 - i%colNum*per_x, 4f - i/colNum*0.9f);
				kv.transform.parent = fish.transform;
				kv.name = (i+1).ToString();
			}
			
			//第二层
			GameObject fishb = new GameObject ("TwoFish");
			fishb.transform.parent = parentGo.transform;
			
			// These nets catch the first twoNum fish in the first phase of the subtraction
			// animation.
			for (int i = 0; i<twoNumArr[m_currentTest] ; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				kv.name = (i+1).ToString();
				kv.transform.eulerAngles = new Vector3(0,180,0);
				kv.transform.position = new Vector3(-3.5f, -1.1f-i*0.9f, 0);
				kv.transform.parent = fishb.transform;
			}
			
			
			//第三层
			GameObject fishc = new GameObject ("ThreeFish");
			fishc.transform.parent = parentGo.transform;
			
			// The five answer nets. Only these get a collider and OnMouseAction, so they are the
			// only items that send hover and click events. Nets 1..N are highlighted as a count of
			// N.
			for (int i = 0; i<5; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				kv.name = (i+1).ToString();
				kv.transform.eulerAngles = new Vector3(0,180,0);
				kv.transform.position = new Vector3(3.7f, -1.1f-i*0.9f, 0);
				kv.transform.parent = fishc.transform;   
				kv.AddComponent<BoxCollider2D>();
				kv.AddComponent<OnMouseAction>();
			}
			
			starX = 6.5f;
			//第四层
			GameObject fishd = new GameObject ("FourFish");
			fishd.transform.parent = parentGo.transform;
			
			// Twenty target slots are created and only the first fourNumArr stay visible. The
			// hidden ones are still needed, because the failure blink finds their "Enter" children
			// by name.
			for (int i = 0; i<20; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				kv.transform.position = new Vector3(starX-per_x*(colNum-1)/2 + i%colNum*per_x, 4f - i/colNum*0.9f);
				kv.transform.parent = fishd.transform;
				kv.name = (i+1).ToString();
				if (i >= fourNumArr[m_currentTest])
				{
					kv.SetActive(false);
				}         
			}
			
			//第五层
			GameObject fishe = new GameObject ("FiveFish");
			fishe.transform.parent = parentGo.transform;
			
			// Hidden holding area for the fish that pass the first nets. The four-row grid places
			// slot i at column i/4 and row i%4, and sortingOrder+1 draws these fish above the
			// others.
			for (int i = 0; i<20; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				SpriteRenderer sprite = kv.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				kv.name = (i+1).ToString();
				kv.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				kv.transform.position = new Vector3(1.8f - i/4*0.9f, 1.1f - i%4*0.7f, 0);
				kv.transform.parent = fishe.transform;
				kv.SetActive(false);
			}
		}
		else if (typeArr[m_currentTest] == "addition2")
		{
			//加
			borderGo = new GameObject ("Border");
			// Addition layout. The border is shifted one unit left, red fish on the left and in a
			// 4×5 grid must flow into the answer column, and the target row is on the right.
			borderGo.transform.parent = parentGo.transform;
			GameObject up = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			up.name = "Up";
			up.transform.position = new Vector3(-1,1,0);
			up.transform.parent = borderGo.transform;
			GameObject down = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			down.name = "Down";
			down.transform.position = new Vector3(-1,-1,0);
			down.transform.eulerAngles = new Vector3(180,0,0);
			down.transform.parent = borderGo.transform;
			
			//第一层
			GameObject fish = new GameObject("OneFish");
			fish.transform.parent = parentGo.transform;
			
			// Sorted one step higher than default so these fish stay visible while they pass over
			// other layers.
			for (int i = 0; i<oneNumArr[m_currentTest] ; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				SpriteRenderer sprite = kv.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				kv.name = (i+1).ToString();
				kv.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				kv.transform.position = new Vector3(-4.8f - i%2*0.9f, 0f - i/2*0.9f, 0);
				kv.transform.parent = fish.transform;
			}
			
			//第二层
			GameObject fishb = new GameObject ("TwoFish");
			fishb.transform.parent = parentGo.transform;
			
			// Twenty slots, of which only the first twoNumArr are visible. The hidden slots beyond
			// them receive the OneFish fish during the animation.
			for (int i = 0; i<20 ; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				SpriteRenderer sprite = kv.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				kv.name = (i+1).ToString();
				kv.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				kv.transform.position = new Vector3(0.8f - i/4*0.9f, 1.1f - i%4*0.7f, 0);
				kv.transform.parent = fishb.transform;
				
				if (i > twoNumArr[m_currentTest]-1)
				{
					kv.SetActive(false);
				}
			}
			
			//第三层
			float starX = 3.5f;
			float totalX = 2f;
			int colNum = 2;
			float per_x = totalX/colNum;
			GameObject fishc = new GameObject ("ThreeFish");
			fishc.transform.parent = parentGo.transform;
			
			// Answer column: items 1..10 are visible and clickable. Items 11..20 stay hidden with
			// the red sprite and take in the fish that flow across from TwoFish.
			for (int i = 0; i<20; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				kv.transform.position = new Vector3(starX-per_x*(colNum-1)/2 + i%colNum*per_x, 4f - i/colNum*0.9f);
				kv.transform.parent = fishc.transform;
				kv.name = (i+1).ToString();
				if (i >= 10)
				{
					kv.SetActive(false);
					kv.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				}
				else
				{
					kv.AddComponent<BoxCollider2D>();
					kv.AddComponent<OnMouseAction>();
				}
			}
			
			//第四层
			starX = 6.5f;
			GameObject fishd = new GameObject ("FourFish");
			fishd.transform.parent = parentGo.transform;
			
			// Target column, laid out with the same grid as the answer column one unit further
			// right.
			for (int i = 0; i<20; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				kv.transform.position = new Vector3(starX-per_x*(colNum-1)/2 + i%colNum*per_x, 4f - i/colNum*0.9f);
				kv.transform.parent = fishd.transform;
				kv.name = (i+1).ToString();
				if (i >= fourNumArr[m_currentTest])
				{
					kv.SetActive(false);
				}
			}
		}
		else
		{
			// Mixed layout ("AandS"). Here the 4×5 grid in TwoFish is the answer, and threeNum
			// nets on the right remove fish before the target row.
			borderGo = new GameObject ("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject up = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			up.name = "Up";
			up.transform.position = new Vector3(-1,1,0);
			up.transform.parent = borderGo.transform;
			GameObject down = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			down.name = "Down";
			down.transform.position = new Vector3(-1,-1,0);
			down.transform.eulerAngles = new Vector3(180,0,0);
			down.transform.parent = borderGo.transform;
			
			//第一层
			GameObject fish = new GameObject("OneFish");
			fish.transform.parent = parentGo.transform;
			
			for (int i = 0; i<oneNumArr[m_currentTest] ; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				SpriteRenderer sprite = kv.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				kv.name = (i+1).ToString();
				kv.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				kv.transform.position = new Vector3(-4.8f - i%2*0.9f, 0f - i/2*0.9f, 0);
				kv.transform.parent = fish.transform;
			}
			
			
			//第二层
			GameObject fishb = new GameObject ("TwoFish");
			fishb.transform.parent = parentGo.transform;
			
			// Items 1..10 are the clickable answer. The hidden 11..20 are already red and are
			// filled by the OneFish fish when they arrive.
			for (int i = 0; i<20 ; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				SpriteRenderer sprite = kv.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				kv.name = (i+1).ToString();
				kv.transform.position = new Vector3(0.8f - i/4*0.9f, 1.1f - i%4*0.7f, 0);
				kv.transform.parent = fishb.transform;
				
				if (i >= 10)
				{
					kv.SetActive(false);
					kv.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				}
				else
				{
					kv.AddComponent<BoxCollider2D>();
					kv.AddComponent<OnMouseAction>();
				}
			}
			
			
			//第三层
			GameObject fishc = new GameObject ("ThreeFish");
			fishc.transform.parent = parentGo.transform;
			
			// Nets sit in two columns 1.3 apart. Net i is at column i%2 and row i/2, so net 2 is
			// at (2.7, -2.0).
			for (int i = 0; i<threeNumArr[m_currentTest]; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				kv.name = (i+1).ToString();
				kv.transform.eulerAngles = new Vector3(0,180,0);
				kv.transform.position = new Vector3(2.7f + i%2*1.3f, -1.1f-i/2*0.9f, 0);
				kv.transform.parent = fishc.transform;   
			}
			
			//第四层
			float starX = 6.5f;
			float totalX = 2f;
			int colNum = 2;
			float per_x = totalX/colNum;
			GameObject fishd = new GameObject ("FourFish");
			fishd.transform.parent = parentGo.transform;
			
			for (int i = 0; i<20; i++)
			{
				GameObject kv = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				kv.transform.position = new Vector3(starX-per_x*(colNum-1)/2 + i%colNum*per_x, 4f - i/colNum*0.9f);
				kv.transform.parent = fishd.transform;
				kv.name = (i+1).ToString();
				if (i >= fourNumArr[m_currentTest])
				{
					kv.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Two-step input for tablets. Hovering an item highlights it, remembers it and shows the
	/// confirm button, and pressing the confirm button submits the remembered item. A new hover
	/// first clears the previous highlight through MouseExit.
	/// </summary>
	void iOSMouseActions (GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton)
		{
			if (eventString == "enter")
			{
				if (m_confirmedResult)
				{
					MouseExit(m_confirmedResult);
				}
				
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			
			if (eventString == "down")
			{
				m_confirmedResult = sender;
			}
		}
		
		// Submitting consumes the remembered item and hides the button again, so a second press
		// has nothing to submit until the next hover.
		if (sender == p_iOSConfirmButton && eventString == "down")
		{
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
			m_confirmedResult = null;
		}
	}
	
	/// <summary>
	/// Routes hover and click events from the OnMouseAction components and base UI. The base
	/// handler always runs first, and only then are the blocking flag, the redo button, status bar
	/// items and the platform choice checked.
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
		
		// Items parented to the status bar are handled by the base class alone and never count as
		// an answer.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if (eventString == "down")
			{
				MouseDown(sender);
			}
			else if (eventString != "up")
			{
				MouseExit(sender);
			}
		}
	}
	
	
	/// <summary>
	/// Submits the item's name as the player's answer. The animation coroutine does all the
	/// scoring.
	/// </summary>
	void MouseDown (GameObject sender)
	{
		clickNum++;
		StartCoroutine( StartAnimation(sender));
	}
	
	/// <summary>
	/// Undoes MouseEnter for items 1..N of the sender's layer. N is the sender's name parsed as an
	/// int, so every sibling must carry a numeric name.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		m_isDown = false;
		if (typeArr[m_currentTest] == "addition2")
		{
			// In the addition layout this restores the default fish sprite. Subtraction nets are
			// reset to normal scale instead.
			for (int i = 1; i <= int.Parse(sender.name); i++)
			{
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
		}
		else if (typeArr[m_currentTest] == "subtraction2")
		{
			for (int i = 1; i <= int.Parse(sender.name); i++)
			{
				sender.transform.parent.Find(i.ToString()).localScale = Vector3.one;
			}
		}
		else
		{
			foreach (Transform kv in sender.transform.parent)
			{
				for (int i = 1; i <= int.Parse(sender.name); i++)
				{
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
				}
			}
		}
	}
	
	/// <summary>
	/// Previews a count. Every sibling is reset first, then items 1..N are marked. Example:
	/// hovering item "4" after item "7" leaves only items 1..4 marked.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		m_isDown = true;
		if (typeArr[m_currentTest] == "addition2")
		{
			foreach (Transform kv in sender.transform.parent)
			{
				kv.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
			
			for (int i = 1; i <= int.Parse(sender.name); i++)
			{
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			}
		}
		else if (typeArr[m_currentTest] == "subtraction2")
		{
			foreach (Transform kv in sender.transform.parent)
			{
				kv.localScale = Vector3.one;
			}
			
			// Subtraction nets are marked by enlarging them to 1.2 instead of recolouring them.
			for (int i = 1; i <= int.Parse(sender.name); i++)
			{
				sender.transform.parent.Find(i.ToString()).localScale = new Vector3(1.2f,1.2f,0);
			}
		}
		else
		{
			foreach (Transform kv in sender.transform.parent)
			{
				kv.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
			
			for (int i = 1; i <= int.Parse(sender.name); i++)
			{
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			}
		}
	}
	
	/// <summary>
	/// Holds the input gate closed for 0.2 seconds and then opens it.
	/// </summary>
	IEnumerator WaitStart (GameObject sender)
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.2f);
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Plays the chosen answer through the layers and scores it against the target. The gate is set
	/// first, so further clicks are ignored until the next layout is built.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		int s_num = int.Parse(sender.name);
		int oneNum = oneNumArr[m_currentTest];
		int twoNum = twoNumArr[m_currentTest];
		int threeNum = threeNumArr[m_currentTest];
		int fourNum = fourNumArr[m_currentTest];
		string type = typeArr[m_currentTest];
		
		GameObject oneFishGo = parentGo.transform.Find("OneFish").gameObject;
		GameObject twoFishGo = parentGo.transform.Find("TwoFish").gameObject;
		GameObject threeFishGo = parentGo.transform.Find("ThreeFish").gameObject;
		GameObject fourFishGo = parentGo.transform.Find("FourFish").gameObject;
		
		// Disables the colliders of items numbered up to 10, which are the only ones given a
		// collider, and hides every item numbered above the choice. Only the chosen count remains
		// in the answer layer.
		foreach(Transform child in sender.transform.parent)
		{
			if (int.Parse(child.name) <= 10)
			{
				child.GetComponent<BoxCollider2D>().enabled = false;
			}
			
			if (int.Parse(child.name) > s_num)
			{
				child.gameObject.SetActive(false);
			}
		}
		
		
		// Addition: the clicked count is the third addend, so the result is one + two + choice.
		if (type == "addition2")
		{
			threeNum = s_num;
			fourNum = oneNum + twoNum + threeNum;
			//A层 微风动水
			for (int i = 1; i <= oneNum; i++)
			{
				// Each OneFish fish drifts to the gap, goes through it and lands in the hidden
				// TwoFish slot twoNum+i. The fish then hides and the slot appears, so the TwoFish
				// grid ends with one+two fish.
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = oneFishGo.transform.Find(i.ToString()).gameObject;
				SpriteRenderer sprite = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				Vector3 enter_p = new Vector3 (-4.4f, 0, 0);
				// The wait is distance divided by the tween speed of 5, so the coroutine resumes
				// when the fish arrives. The fixed 0.28 seconds below is the 1.4 units from -4.4
				// to -3 at that speed.
				float time = (Vector3.Distance(leftMoveGo.transform.position, enter_p))/5f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p,"easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				// 吸上去~ 
				time = 0.28f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x", -3f, "easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				time = (Vector3.Distance(leftMoveGo.transform.position, twoFishGo.transform.Find((twoNum+i).ToString()).position))/5f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", twoFishGo.transform.Find((twoNum+i).ToString()).position, "easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				isMove = false;
				SpriteRenderer sprite1 = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sprite1.sortingOrder -= 1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				
				// The travelling copy is hidden and the prebuilt slot is shown, so each grid
				// position keeps a single object.
				leftMoveGo.SetActive(false);
				twoFishGo.transform.Find((twoNum+i).ToString()).gameObject.SetActive(true);
			}
			
			yield return new WaitForSeconds(0.2f);
			
			//B层 微风动水
			for (int i = 1; i <= oneNum+twoNum; i++)
			{
				// Second phase: all one+two fish move into answer slots after the clicked ones.
				// Slot choice+i is revealed and turned red, so the column shows the full sum.
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = twoFishGo.transform.Find(i.ToString()).gameObject;
				SpriteRenderer sprite = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				Vector3 enter_p = new Vector3 (1.05f, 0, 0);
				float time = (Vector3.Distance(leftMoveGo.transform.position, enter_p))/5f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p,"easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				// 吸上去~ 
				time = 0.27f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x", 2.4f, "easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				time = (Vector3.Distance(leftMoveGo.transform.position, threeFishGo.transform.Find((threeNum+i).ToString()).position))/5f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position",threeFishGo.transform.Find((threeNum+i).ToString()).position, "easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				isMove = false;
				SpriteRenderer sprite1 = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sprite1.sortingOrder -= 1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				leftMoveGo.SetActive(false);
				threeFishGo.transform.Find((threeNum+i).ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				threeFishGo.transform.Find((threeNum+i).ToString()).gameObject.SetActive(true);
			}
			
			yield return new WaitForSeconds(0.2f);
			// Moves the answer column to x=3, then waits so the move finishes before the result is
			// judged.
			iTween.MoveTo(threeFishGo, iTween.Hash("x", 3, "easeType","Linear","time", 0.6f));
			yield return new WaitForSeconds(1f);
			
			// Example: with one=3, two=4 and a target of 12, choosing 5 gives 12 and succeeds.
			// Choosing 3 gives 10, and target slots 11..12 blink red.
			if (fourNum < fourNumArr[m_currentTest])
			{
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				// Shows the "Enter" children on passes 0 and 2 and hides them on 1 and 3, 0.2
				// seconds apart, so the markers end hidden.
				for (int a = 0; a < 4; a++)
				{
					bool isAppear;
					if (a % 2 == 0)
					{
						isAppear = true;
					}
					else
					{
						isAppear = false;
					}
					
					for (int i = fourNum + 1; i <= fourNumArr[m_currentTest]; i++)
					{
						fourFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						fourFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
					}
					
					yield return new WaitForSeconds(0.2f);
				}
			}
			else if (fourNum > fourNumArr[m_currentTest])
			{
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int a = 0; a < 4; a++)
				{
					bool isAppear;
					if (a % 2 == 0)
					{
						isAppear = true;
					}
					else
					{
						isAppear = false;
					}
					
					for (int i = fourNumArr[m_currentTest] + 1; i <= fourNum; i++)
					{
						threeFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						threeFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
					}
					
					yield return new WaitForSeconds(0.2f);
				}
			}
			else
			{
				// A correct answer hides the target row and slides the answer column three more
				// units right before Finish.
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = true;
				fourFishGo.SetActive(false);
				m_currentTestIsCorrect = true;
				iTween.MoveTo(threeFishGo, iTween.Hash("x", threeFishGo.transform.position.x + 3, "easeType","Linear","time", 0.6f));
				yield return new WaitForSeconds(0.6f);
			}
		}
		else if (type == "subtraction2")
		{
			// Subtraction: the nets take away twoNum fish and then the chosen number of fish.
			GameObject fiveFish = parentGo.transform.Find("FiveFish").gameObject;
			threeNum = s_num;
			// Since one is at least two+6 and the choice is at most 5, this result is always at
			// least 1. Example: one=12, two=3, choice 3 gives 6.
			fourNum = oneNum - twoNum - threeNum;
			
			// Undoes the hover enlargement on the chosen nets before they move.
			foreach(Transform child in sender.transform.parent)
			{
				if (int.Parse(child.name) <= s_num)
				{
					child.localScale = Vector3.one;
				}
			}
			
			//A层 微风动水
			for (int i = 1; i <= oneNum; i++)
			{
				// The first twoNum fish are caught by the TwoFish nets. The rest cross into
				// FiveFish slot i-twoNum, so FiveFish ends with one-two fish.
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = oneFishGo.transform.Find(i.ToString()).gameObject;
				SpriteRenderer sprite = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				Vector3 enter_p = new Vector3 (-3.4f, 0, 0);
				float time = (Vector3.Distance(leftMoveGo.transform.position, enter_p))/5f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p,"easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				// Net i slides to the fish in 0.1 seconds and is snapped there. The fish becomes
				// its child so both rise together to y=4.8, and then the net, with the fish
				// inside, is hidden.
				if (i <= twoNum)
				{
					GameObject item = twoFishGo.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(item, iTween.Hash("x", -3.4f, "y", 0, "easeType","Linear", "time", 0.1f));
					yield return new WaitForSeconds(0.1f);
					item.transform.position = new Vector3(-3.4f,0,0);
					leftMoveGo.transform.parent = item.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(item, iTween.Hash("y", 4.8f, "easeType","Linear", "time", 0.7f));
					yield return new WaitForSeconds(0.7f);
					item.SetActive(false);
				}
				else 
				{
					// 吸上去~ 
					time = 0.28f;
					iTween.MoveTo(leftMoveGo, iTween.Hash("x", -2f, "easeType","Linear","speed", 5f));
					yield return new WaitForSeconds(time);
					time = (Vector3.Distance(leftMoveGo.transform.position, fiveFish.transform.Find((i-twoNum).ToString()).position))/5f;
					iTween.MoveTo(leftMoveGo, iTween.Hash("position", fiveFish.transform.Find((i-twoNum).ToString()).position, "easeType","Linear","speed", 5f));
					yield return new WaitForSeconds(time);
				
					isMove = false;
					SpriteRenderer sprite1 = leftMoveGo.transform.GetComponent<SpriteRenderer>();
					sprite1.sortingOrder -= 1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
				
					leftMoveGo.SetActive(false);
					fiveFish.transform.Find((i-twoNum).ToString()).gameObject.SetActive(true);
				}
			}
			
			
			// Pause between the two phases.
			yield return new WaitForSeconds(0.2f);
			
			//第二层 微风动水
			for (int i = 1; i <= oneNum-twoNum; i++)
			{
				// Second phase: FiveFish fish 1..one-two pass the chosen nets. The first threeNum
				// are caught, and the rest move onto target slots 1..(one-two-choice).
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = fiveFish.transform.Find(i.ToString()).gameObject;
				SpriteRenderer sprite = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				Vector3 enter_p = new Vector3 (2.05f, 0, 0);
				float time = (Vector3.Distance(leftMoveGo.transform.position, enter_p))/5f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p,"easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				// 吸上去~ 
				time = 0.31f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x", 3.7f, "easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				if (i <= threeNum)
				{
					GameObject item = threeFishGo.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(item, iTween.Hash("x", 3.7f, "y", 0, "easeType","Linear", "time", 0.1f));
					yield return new WaitForSeconds(0.1f);
					item.transform.position = new Vector3(3.7f,0,0);
					leftMoveGo.transform.parent = item.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(item, iTween.Hash("y", 4.8f, "easeType","Linear", "time", 0.7f));
					yield return new WaitForSeconds(0.7f);
					item.SetActive(false);
				}
				else 
				{
					// Fish that get through stay visible on top of the target slot they land on.
					time = (Vector3.Distance(leftMoveGo.transform.position, fourFishGo.transform.Find((i-threeNum).ToString()).position))/5f;
					iTween.MoveTo(leftMoveGo, iTween.Hash("position", fourFishGo.transform.Find((i-threeNum).ToString()).position, "easeType","Linear","speed", 5f));
					yield return new WaitForSeconds(time);
					isMove = false;
					SpriteRenderer sprite1 = leftMoveGo.transform.GetComponent<SpriteRenderer>();
					sprite1.sortingOrder -= 1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
				}
			}
			
			// Too few remaining fish makes the missing target slots blink. Too many makes FiveFish
			// markers blink, at indices offset by the number of caught fish.
			if (fourNumArr[m_currentTest] > fourNum)
			{
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int a = 0; a < 4; a++)
				{
					bool isAppear;
					if (a % 2 == 0)
					{
						isAppear = true;
					}
					else
					{
						isAppear = false;
					}
					
					for (int i = fourNum + 1; i <= fourNumArr[m_currentTest]; i++)
					{
						fourFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						fourFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
					}
					
					yield return new WaitForSeconds(0.2f);
				}
			}
			else
				if (fourNumArr[m_currentTest] < fourNum)
			{
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int a = 0; a < 4; a++)
				{
					bool isAppear;
					if (a % 2 == 0)
					{
						isAppear = true;
					}
					else
					{
						isAppear = false;
					}
					
					for (int i = fourNumArr[m_currentTest]+1+threeNum; i <= fourNum+1+threeNum; i++)
					{
						fiveFish.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						fiveFish.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
					}
					
					yield return new WaitForSeconds(0.2f);
				}
			}
			else
			{
				// A correct answer hides the target row and slides the FiveFish group three units
				// right.
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = true;
				fourFishGo.SetActive(false);
				m_currentTestIsCorrect = true;
				iTween.MoveTo(fiveFish, iTween.Hash("x", fiveFish.transform.position.x + 3, "easeType","Linear","time", 0.6f));
				yield return new WaitForSeconds(0.6f);
			}
		}
		else
		{
			// Mixed: the clicked count is the second addend, and the nets then subtract threeNum.
			// Example: one=3, three=2, target 6; choosing 5 gives 3+5-2=6.
			twoNum = s_num;
			fourNum = oneNum + twoNum - threeNum;
			
			
			
			//A层 微风动水
			for (int i = 1; i <= oneNum; i++)
			{
				// Same journey as the addition phase, but the arriving TwoFish slots are also set
				// red because the hidden slots of this layout start with the default sprite.
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = oneFishGo.transform.Find(i.ToString()).gameObject;
				SpriteRenderer sprite = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				Vector3 enter_p = new Vector3 (-4.4f, 0, 0);
				float time = (Vector3.Distance(leftMoveGo.transform.position, enter_p))/5f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p,"easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				// 吸上去~ 
				time = 0.28f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x", -3f, "easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				time = (Vector3.Distance(leftMoveGo.transform.position, twoFishGo.transform.Find((twoNum+i).ToString()).position))/5f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", twoFishGo.transform.Find((twoNum+i).ToString()).position, "easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				isMove = false;
				SpriteRenderer sprite1 = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sprite1.sortingOrder -= 1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				
				leftMoveGo.SetActive(false);
				twoFishGo.transform.Find((twoNum+i).ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				twoFishGo.transform.Find((twoNum+i).ToString()).gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			
			//B层 微风动水
			for (int i = 1; i <= oneNum+twoNum; i++)
			{
				// All one+choice fish in TwoFish pass the nets. The first threeNum are caught and
				// lifted away, and the rest land on target slots starting at 1.
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = twoFishGo.transform.Find(i.ToString()).gameObject;
				SpriteRenderer sprite = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sprite.sortingOrder += 1;
				Vector3 enter_p = new Vector3 (1.05f, 0, 0);
				float time = (Vector3.Distance(leftMoveGo.transform.position, enter_p))/5f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p,"easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				// 吸上去~ 
				time = 0.31f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x", 2.7f, "easeType","Linear","speed", 5f));
				yield return new WaitForSeconds(time);
				
				if (i <= threeNum)
				{
					GameObject item = threeFishGo.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(item, iTween.Hash("x", 2.7f,"y", 0, "easeType","Linear", "time", 0.1f));
					yield return new WaitForSeconds(0.1f);
					item.transform.position = new Vector3(2.7f,0,0);
					leftMoveGo.transform.parent = item.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(item, iTween.Hash("y", 4.8f, "easeType", "Linear", "time", 0.7f));
					yield return new WaitForSeconds(0.7f);
					item.SetActive(false);
				}
				else 
				{
					time = (Vector3.Distance(leftMoveGo.transform.position, fourFishGo.transform.Find((i-threeNum).ToString()).position))/5f;
					iTween.MoveTo(leftMoveGo, iTween.Hash("position", fourFishGo.transform.Find((i-threeNum).ToString()).position, "easeType","Linear","speed", 5f));
					yield return new WaitForSeconds(time);
					isMove = false;
					SpriteRenderer sprite1 = leftMoveGo.transform.GetComponent<SpriteRenderer>();
					sprite1.sortingOrder -= 1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
				}
			}
			
			// Same three-way verdict as the other types: blink the missing target slots, blink
			// surplus TwoFish markers, or accept.
			if (fourNum < fourNumArr[m_currentTest])
			{
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int a = 0; a < 4; a++)
				{
					bool isAppear;
					if (a % 2 == 0)
					{
						isAppear = true;
					}
					else
					{
						isAppear = false;
					}
					
					for (int i = fourNum + 1; i <= fourNumArr[m_currentTest]; i++)
					{
						fourFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						fourFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
					}
					
					yield return new WaitForSeconds(0.2f);
				}
			}
			else
				if (fourNum > fourNumArr[m_currentTest])
			{
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int a = 0; a < 4; a++)
				{
					bool isAppear;
					if (a % 2 == 0)
					{
						isAppear = true;
					}
					else
					{
						isAppear = false;
					}
					
					for (int i = fourNumArr[m_currentTest]+1+threeNum; i <= fourNum+1+threeNum; i++)
					{
						twoFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						twoFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
					}
					
					yield return new WaitForSeconds(0.2f);
				}
			}
			else
			{
				// On success TwoFish is sent to an x taken from the answer layer's position plus
				// 3.
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = true;
				fourFishGo.SetActive(false);
				m_currentTestIsCorrect = true;
				iTween.MoveTo(twoFishGo, iTween.Hash("x", threeFishGo.transform.position.x + 3, "easeType","Linear","time", 0.6f));
				yield return new WaitForSeconds(0.6f);
			}
		}
		// Reached at the end of every branch, so each submitted answer produces exactly one
		// success or failure report.
		Finish();
	}
	
	/// <summary>
	/// Turns the verdict into progress. Success advances m_currentTest, so the next build shows the
	/// next test; failure leaves it unchanged so the same test comes back.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			p_player.transform.position = p_beaconRight.transform.position;
			// Example: after the third success the progress is 3/5 = 0.6. The cast to float keeps
			// integer division from truncating it to 0.
			float percentage = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Calls OnTestFinished after a one-second pause.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
	/// <summary>
	/// Hides the base method with new. Calls made from this class reach this wrapper, which only
	/// forwards to the base.
	/// </summary>
	private new void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Rebuilds from the current arrays. Destroying the root first prevents the new layers from
	/// stacking on the old ones, and the name lookups in StartAnimation depend on that.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		BuildSectionUI();
	}
	
	/// <summary>
	/// Restarts the same test. It is ignored mid-animation, clears any tablet highlight and hides
	/// the confirm button before rebuilding.
	/// </summary>
	void RedoCurrentTest()
	{
		if (m_duringAnimation)
		{
			return;
		}
		
		if (m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		
		ChangeiOSConfirmButton(false);
		// Marked incorrect so that a stale verdict from an earlier animation cannot carry over
		// into the rebuilt test.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void InitBarrier()	
	{
	}
}
