/*
 * Runs a place-value counting round: a pile of petals equal to a random number must be grouped by
 * clicking Thousand, Hundred, Ten and One buttons, which pull 1000, 100, 10 or 1 petals into a
 * nursery, branch, flower or single-petal slot. Start loads prefabs, draws seven numbers and
 * builds the first round, and NewTest tears a round down and rebuilds it for m_currentTest. A
 * click runs MouseActions, then MouseDown, then MovePetal, which tweens petals into a hidden
 * clone; ShowFlowerExcept then commits the group, possibly cascading through PetalCombining, or
 * hands empty slots to PetalFlicker. m_duringAnimation blocks input from the click until one of
 * those paths clears it, and m_petalObject, m_petalPos, m_petalRotation and m_petalScale must stay
 * index-aligned throughout. Outside level 0, each committed group uses up one arrow, and running
 * out with more than one petal left ends the round through Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GPPVPullingPetalsManager : SectionManager
{
	/// <summary>
	/// The four place-value buttons are created by BuildSectionUI and destroyed by NewTest each
	/// round; their names are copied from the prefabs, and the switch statements below dispatch on
	/// those names.
	/// </summary>
	private GameObject m_hundredButton;
	private GameObject m_thousandButton;
	private GameObject m_tenButton;
	private GameObject m_oneButton;
	/// <summary>
	/// Container for every petal of the round; NewTest destroys it, and the petals go with it, so
	/// all petals must be parented here.
	/// </summary>
	private GameObject m_petalParent;
	/// <summary>
	/// Created only once, together with the 30 arrows, and never destroyed by NewTest, so the
	/// arrows survive from round to round.
	/// </summary>
	private GameObject m_arrowsParent;
	/// <summary>
	/// On tablets, the button that was pressed and highlighted; it is committed on release or
	/// dropped when the touch leaves it.
	/// </summary>
	private GameObject m_iosClickObj;
	
	//這回合是第幾個測驗題
	private int m_currentTest;
	//這個測驗題，是否有答對
	private bool m_currentTestIsCorrect;
	//當有任何動畫時 防止使用者操控的bool
	private bool m_duringAnimation;

	/// <summary>
	/// Read once in InitGameVariables; 0 gives single-colour petals and no arrows, and 2 changes
	/// how the numbers are drawn.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Seven target numbers, one per round, indexed by m_currentTest; the number is both the petal
	/// count and the source of the arrow budget.
	/// </summary>
	private int[] m_randomPetal;
	/// <summary>
	/// Colour index 0 to 4 per round, consulted by InstantiatePetal only at level 0.
	/// </summary>
	private int[] m_randomColor;
	
	/// <summary>
	/// Collects every petal sprite whitened by SetFlowerColorToAshen for the current buttons;
	/// NewTest empties it.
	/// </summary>
	private List<GameObject> m_whitePetal = new List<GameObject>();
	/// <summary>
	/// Loose petals not yet committed to a group, in creation order. Thousand, Hundred and Ten take
	/// from the front and One takes near the end; each removal must also be made at the same index
	/// in the three transform lists.
	/// </summary>
	private List<GameObject> m_petalObject = new List<GameObject>();
	/// <summary>
	/// Clones placed on each button at slots Pos1, Pos2 and so on; a list's Count names the next
	/// slot and, on reaching 10, starts PetalCombining into the next unit.
	/// </summary>
	private List<GameObject> m_composeThousandArray = new List<GameObject>();
	private List<GameObject> m_composeHundredArray = new List<GameObject>();
	private List<GameObject> m_composeTenArray = new List<GameObject>();
	private List<GameObject> m_composeOneArray = new List<GameObject>();
	/// <summary>
	/// Clone slots that got no petal in the last move; a non-empty list marks the move as failed,
	/// and PetalFlicker flashes and then clears it.
	/// </summary>
	private List<GameObject> m_errorPetalArray = new List<GameObject>();
	/// <summary>
	/// Petals of committed groups, carried forward so PetalCombining can fly them into the next
	/// unit's clone; the hundred list must reach 1000 entries before a thousand is combined.
	/// </summary>
	private List<GameObject> m_composeTenPetalArray = new List<GameObject>();
	private List<GameObject> m_composeOnePetalArray = new List<GameObject>();
	private List<GameObject> m_composeHundredPetalArray = new List<GameObject>();
	/// <summary>
	/// Pool of 30 arrow objects reused across rounds; m_arrowsTemp holds the ones active this
	/// round, and entry 0 is the one animated on a move and removed when the move commits.
	/// </summary>
	private List<GameObject> m_arrows = new List<GameObject>();
	private List<GameObject> m_arrowsTemp = new List<GameObject>();
	/// <summary>
	/// Set on the first One click of a run to the loose count modulo 10, so single petals are taken
	/// just ahead of the trailing partial ten.
	/// </summary>
	private int m_remainder = 0;
	/// <summary>
	/// Number of rounds; it sizes the random arrays, and Finish divides by it for progress.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Start transform of each petal, index-aligned with m_petalObject, so PetalFlicker can put
	/// petals back after a failed move.
	/// </summary>
	private List<Vector3> m_petalPos = new List<Vector3>();
	private List<Vector3> m_petalRotation = new List<Vector3>();
	private List<Vector3> m_petalScale = new List<Vector3>();
	
	//Prefab
	private GameObject m_thousandPrefab;
	private GameObject m_hundredButtonPrefab;
	private GameObject m_tenButtonPrefab;
	private GameObject m_oneButtonPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_arrowsPrefab;
	/// <summary>
	/// Only its sprite is used, copied onto the scene's Background renderer.
	/// </summary>
	private GameObject m_BKPrefab;
	

	/// <summary>
	/// The order matters: prefabs must be loaded and the numbers drawn before BuildSectionUI reads
	/// them.
	/// </summary>
	private void Start ()
	{
		//這是一個區段的開始請呼叫我
		BuildCommonUI();
		
		//LoadResources之類
		LoadAssetBundle();
		
		//初始化你的遊戲，把物件都放到它生下來時應該在的地方
		InitGameVariables();
		
		// BuildSectionUI indexes m_randomPetal and m_randomColor with this, so it has to be set
		// first.
		m_currentTest = 0;
		
		//建立第一個測驗題
		BuildSectionUI();
	}
	
	
	private void Update ()
	{
	}

	/// <summary>
	/// Loads the seven prefabs by name from p_assetBundle and sets the default Chinese font on the
	/// text child of each button prefab.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font temp = ResourceManager.Instance.defaultChineseFont;
		m_thousandPrefab = p_assetBundle.LoadAsset("Thousand") as GameObject;
		// The font and its material are set on the loaded prefab itself, so every instance made
		// later in BuildSectionUI already shows it.
		m_thousandPrefab.transform.Find ("text").GetComponent<TextMesh>().font = temp;
		m_thousandPrefab.transform.Find ("text").GetComponent<MeshRenderer>().material = temp.material;
		m_hundredButtonPrefab = p_assetBundle.LoadAsset("Hundred") as GameObject;
		m_hundredButtonPrefab.transform.Find ("text").GetComponent<TextMesh>().font = temp;
		m_hundredButtonPrefab.transform.Find ("text").GetComponent<MeshRenderer>().material = temp.material;
		m_tenButtonPrefab = p_assetBundle.LoadAsset("Ten") as GameObject;
		m_tenButtonPrefab.transform.Find ("text").GetComponent<TextMesh>().font = temp;
		m_tenButtonPrefab.transform.Find ("text").GetComponent<MeshRenderer>().material = temp.material;
		m_oneButtonPrefab = p_assetBundle.LoadAsset("One") as GameObject;
		m_oneButtonPrefab.transform.Find ("text").GetComponent<TextMesh>().font = temp;
		m_oneButtonPrefab.transform.Find ("text").GetComponent<MeshRenderer>().material = temp.material;
		m_petalPrefab = p_assetBundle.LoadAsset("Petal") as GameObject;
		m_arrowsPrefab = p_assetBundle.LoadAsset("Arrows") as GameObject;
		m_BKPrefab = p_assetBundle.LoadAsset("BK") as GameObject;
	}
	
	//初始化，所有在Init准備時，該做的事情請幫我放這 = =
	protected override void InitGameVariables()
	{
		// Fills one number and one colour per round; the level decides the number range.
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[m_maxTest];
		m_randomColor = new int[m_maxTest];
		int temp = 0;
		for(int i = 0; i < m_maxTest; i++)
		{
			// Unity's integer Random.Range excludes the maximum, so the final round and every
			// level-2 round get 1000–2999 and the others get 100–999.
			if(i + 1 == m_maxTest || m_currentLevel == 2)
				temp = Random.Range(1000,3000);
			else
				temp = Random.Range(100,1000);
			if(m_currentLevel == 2)
			{
				// Level 2 reshapes the four-digit draw in one of three ways. With 2457: case 0
				// gives 245, case 1 clears the ones digit to give 2450, and case 2 clears the tens
				// digit to give 2407.
				switch(UnityEngine.Random.Range(0,3))
				{
				case 0:
					temp /= 10;
					break;
				case 1:
					temp -= temp % 10;
					break;
				case 2:
					// temp % 100 / 10 isolates the tens digit; for 2457, that is 57 / 10 = 5, so
					// 50 is subtracted.
					temp -= (((temp % 100) / 10) * 10);
					break;
				}
			}
			m_randomPetal[i] = temp;
			//避免測試題型重複
			if(i > 0)
			{
				// Only neighbouring rounds are compared. On a match, i steps back so the loop
				// increment lands on the same slot again and it is redrawn; the colour line below
				// runs with the stepped-back index.
				if(m_randomPetal[i] == m_randomPetal[i-1])
				{
					i--;
				}
			}
			// Range(0,5) yields 0 to 4, matching the five colour cases in InstantiatePetal.
			m_randomColor[i] = UnityEngine.Random.Range(0,5);
		}
		// Looks the background up by scene name on each call and replaces its sprite with the one
		// from the BK prefab.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}
	
	//以上2個是準備工作
	//BuildSectionUI 是讓遊戲正式開始的函式
	protected override void BuildSectionUI()
	{
		// New container for this round's petals; the old one was destroyed in NewTest.
		m_petalParent = new GameObject("Parent");

		m_hundredButton = Instantiate(m_hundredButtonPrefab);
		m_hundredButton.name = m_hundredButtonPrefab.name;
		// The hundred button is the anchor at x = -1.5; the thousand button goes to its left and
		// ten and one to its right, each spaced from renderer widths.
		m_hundredButton.transform.position = new Vector3(-1.5f,0.5f,0);
		// Puts the Line child 0.15 left of the button's left edge, at y = 0.6.
		m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - (m_hundredButton.GetComponent<Renderer>().bounds.size.x)/2 - 0.15f,0.6f,0);
		// The preview is whitened before being hidden, so MovePetal's clones of it start as empty
		// white slots that petals then cover.
		SetFlowerColorToAshen(m_hundredButton.transform.Find("Branch").gameObject);
		m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);
		m_hundredButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		
		m_thousandButton = Instantiate(m_thousandPrefab);
		m_thousandButton.name = m_thousandPrefab.name;
		// Centre distance is half of each width plus a 0.3 gap between edges. With both widths at
		// 2, x = -1.5 - 2 - 0.3 = -3.8.
		float temp = (m_hundredButton.transform.position.x - ((m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_thousandButton.GetComponent<Renderer>().bounds.size.x)/2)) - 0.3f;
		m_thousandButton.transform.position = new Vector3(temp ,0.5f,0);
		m_thousandButton.transform.Find("Line").transform.position = new Vector3(m_thousandButton.transform.position.x - (m_thousandButton.GetComponent<Renderer>().bounds.size.x)/2 - 0.15f,0.6f,0);
		SetFlowerColorToAshen(m_thousandButton.transform.Find("FlowerNursery").gameObject);
		m_thousandButton.transform.Find("FlowerNursery").gameObject.SetActive(false);
		m_thousandButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_thousandButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		// The button sprite stays hidden until hovered; MouseEnter turns it on.
		m_thousandButton.GetComponent<SpriteRenderer>().enabled = false;
		
		m_tenButton = Instantiate(m_tenButtonPrefab);
		m_tenButton.name = m_tenButtonPrefab.name;
		temp = (m_hundredButton.transform.position.x + ((m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x)/2)) + 0.3f;
		// The hundred sprite is turned off only after its bounds have been read for placing the
		// ten button.
		m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
		m_tenButton.transform.position = new Vector3(temp ,0.5f,0);
		m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - (m_tenButton.GetComponent<Renderer>().bounds.size.x)/2 - 0.15f,0.6f,0);
		SetFlowerColorToAshen(m_tenButton.transform.Find("Flower").gameObject);
		m_tenButton.transform.Find("Flower").gameObject.SetActive(false);
		m_tenButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		
		m_oneButton = Instantiate(m_oneButtonPrefab);
		m_oneButton.name = m_oneButtonPrefab.name;
		// Same spacing rule, this time measured from the ten button.
		temp = (m_tenButton.transform.position.x + ((m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x)/2)) + 0.3f;
		m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
		m_oneButton.transform.position = new Vector3(temp ,0.5f,0);
		m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - (m_oneButton.GetComponent<Renderer>().bounds.size.x)/2 - 0.15f,0.6f,0);
		SetFlowerColorToAshen(m_oneButton.transform.Find("Petal").gameObject);
		m_oneButton.transform.Find("Petal").gameObject.SetActive(false);
		m_oneButton.transform.Find("Indicate").gameObject.SetActive(false);
		m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_oneButton.GetComponent<SpriteRenderer>().enabled = false;
		
		// Level 0 gets no arrows, so m_arrowsTemp stays empty and the running-out-of-arrows check
		// never applies there.
		if(m_currentLevel != 0)
		{
			// The pool is built only the first time; later rounds reuse it because NewTest does
			// not clear m_arrows.
			if(m_arrows.Count < 1)
			{
				m_arrowsParent = new GameObject("arrowsParent");
				GameObject temp1;
				for(int i = 0; i < 30; i++)
				{
					temp1 = Instantiate(m_arrowsPrefab);
					// Five columns 0.5 apart, rows stepping down 0.5. For i = 7, x = -3 - 0.5·2 =
					// -4 and y = -0.5·1 = -0.5, before the parent moves to (-1.5, -4).
					temp1.transform.position = new Vector3(-3 -0.5f*(i%5),-0.5f*(i/5),0);
					m_arrows.Add(temp1);
					temp1.transform.SetParent(m_arrowsParent.transform);
				}
				m_arrowsParent.transform.position = new Vector3(-1.5f,-4,0);
			}
			
			for(int i = 0; i < m_arrows.Count; i++)
			{
				// Arrow budget = digit sum of the target, the fewest clicks needed without
				// combining. For 2407, that is 2+4+0+7 = 13 arrows; 2999 needs 29, within the pool
				// of 30.
				if(i < (m_randomPetal[m_currentTest]/1000 + (m_randomPetal[m_currentTest]%1000)/100 + (m_randomPetal[m_currentTest]%100)/10 + (m_randomPetal[m_currentTest]%10)))
				{
					// Arrows used in earlier rounds were rotated and shrunk to zero, so active
					// ones are reset before reuse.
					m_arrows[i].transform.eulerAngles = Vector3.zero;
					m_arrows[i].transform.localScale = new Vector3(1,1,1);
					m_arrows[i].SetActive(true);
					m_arrowsTemp.Add(m_arrows[i]);
				}
				else
				{
					m_arrows[i].SetActive(false);
				}
			}
			
		}
		// The player sprite is scaled and placed fresh each round.
		p_player.transform.localScale = new Vector3(0.5f,0.5f,1);
		p_player.transform.position = new Vector3(-7.3f,-5,0);
		// Builds the pile for the current number; it must run after m_petalParent exists.
		InstantiatePetal(m_randomPetal[m_currentTest]);
	}
	
	//開始遊戲後，如果被點了的話呼叫的方法
	protected override void MouseActions(GameObject sender,string eventString)
	{
		// Any input during an animation is ignored before the base class records it.
		if(m_duringAnimation == true) return;
		
		//這是SectionManager裡拿來記錄發生了什麼事用的
		base.MouseActions(sender,eventString);
		
		// The base class can block input through p_blocked after recording the event.
		if(p_blocked == true) return;
		
		//當按下了重作按鈕 呼叫你的reset
		if(sender == p_redo && eventString == "down" && m_duringAnimation == false)
		{
			RedoCurrentTest();
		}
		
		// Other status-bar controls get no button handling.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// Tablets have no hover, so a press highlights a button, and lifting the finger commits
		// whichever button is still highlighted.
		if(ResourceManager.Instance.isTablet == true)
		{
			if(m_duringAnimation == true) return;
			if(eventString == "down")
			{
				// Pressing a new button first clears the highlight left on the previous one.
				if (m_iosClickObj)
				{
					MouseExit(m_iosClickObj);
				}
				m_iosClickObj = sender;
				MouseEnter(sender);
			}
			// Sliding off the pressed button cancels it, so the following "up" commits nothing.
			if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
			{
				MouseExit(m_iosClickObj);
				m_iosClickObj = null;
			}
			if (eventString == "up" && m_iosClickObj)
			{
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
			}
		}
		else
		{
			// On desktop, hover highlights come straight from enter and exit, and a press commits.
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			
			if(eventString == "exit")
			{
				MouseExit(sender);
			}
			
			// Checked again after the hover handling, so highlights still update but a press
			// cannot start a second move during an animation.
			if(m_duringAnimation == true) return;
			
			//我把按下的動作放在這裡，這是怕萬一 假設等等你要叫出什麼移動動畫的時候 就不會繼續讓使用者操作了丫
			if(eventString == "down")
			{
				MouseDown(sender);
			}
			
		}
	}
	
	private void MouseEnter(GameObject sender)
	{
		// Assumes sender is one of the four buttons: it needs text and Indicate children, and the
		// name picks which preview to show.
		sender.transform.Find("text").GetComponent<TextMesh>().color = Color.black;
		sender.transform.Find("Indicate").gameObject.SetActive(true);
		sender.GetComponent<SpriteRenderer>().enabled = true;
		switch(sender.name)
		{
		case "Hundred":
			sender.transform.Find("Branch").gameObject.SetActive(true);
			break;
		case "Ten":
			sender.transform.Find("Flower").gameObject.SetActive(true);
			break;
		case "One":
			sender.transform.Find("Petal").gameObject.SetActive(true);
			break;
		case "Thousand":
			sender.transform.Find("FlowerNursery").gameObject.SetActive(true);
			break;
		}
	}
	/// <summary>
	/// Exact inverse of MouseEnter; ShowFlowerExcept also calls it to drop the highlight after a
	/// move.
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		sender.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		sender.transform.Find("Indicate").gameObject.SetActive(false);
		sender.GetComponent<SpriteRenderer>().enabled = false;
		switch(sender.name)
		{
		case "Hundred":
			sender.transform.Find("Branch").gameObject.SetActive(false);
			break;
		case "Ten":
			sender.transform.Find("Flower").gameObject.SetActive(false);
			break;
		case "One":
			sender.transform.Find("Petal").gameObject.SetActive(false);
			break;
		case "Thousand":
			sender.transform.Find("FlowerNursery").gameObject.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Sets the lock before MovePetal starts tweens; every path after it must eventually clear the
	/// lock or call Finish.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		MouseEnter(sender);
		m_duringAnimation = true;
		MovePetal(sender);
	}

	/// <summary>
	/// Marks the round as not passed before rebuilding it.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	protected override void NewTest()
	{
		//基本上就是準備進入下一回合了，刪干淨你的遊戲畫面物件
		Destroy(m_thousandButton);
		Destroy(m_hundredButton);
		Destroy(m_tenButton);
		Destroy(m_oneButton);
		Destroy (m_petalParent);
		m_whitePetal.Clear();
		m_petalObject.Clear();
		m_composeHundredArray.Clear();
		m_composeTenArray.Clear();
		m_composeOneArray.Clear();
		m_errorPetalArray.Clear();
		m_composeTenPetalArray.Clear();
		m_composeOnePetalArray.Clear();
		m_composeHundredPetalArray.Clear();
		m_composeThousandArray.Clear();
		m_petalPos.Clear();
		m_petalRotation.Clear();
		m_petalScale.Clear();
		// Arrows are not destroyed here; BuildSectionUI re-selects and resets them from the pool.
		m_arrowsTemp.Clear();
		//重新建構你的遊戲UI
		BuildSectionUI();
		// Cleared only after the rebuild, so no click reaches a half-built round.
		m_duringAnimation = false;
	}
	
	//跟UpdatePlayerOnSuccess相似，但他是控制失敗動畫的
	private void UpdatePlayerOnFailure()
	{
		// Finds the loose petal with the smallest x. If none remain, the beacon goes to the zero
		// vector.
		Vector3 minPosX = Vector3.zero;
		for(int i = 0 ; i < m_petalObject.Count; i++)
		{
			if(i == 0)
				minPosX = m_petalObject[i].transform.position;
			else if(minPosX.x > m_petalObject[i].transform.position.x)
				minPosX = m_petalObject[i].transform.position;
			
		}
		// The base failure animation is aimed at this beacon position.
		p_beaconMiddle.transform.position = minPosX;
		base.UpdatePlayerOnFailure();
	}
	
	//總是有一個"收尾"的方法，對吧
	private void Finish()
	{
		// m_currentTestIsCorrect is set by ShowFlowerExcept or PetalCombining just before they
		// call here.
		if (m_currentTestIsCorrect == true)
		{
			m_currentTest++;
			// Progress after the increment, e.g. 3 of 7 passed gives 3/7 ≈ 0.43 for the status
			// bar.
			float percentage = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			//趕快去更新你左下角的旗子
			base.UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			//減損你左下角的旗子
			base.UpdateStatusBarOnFailure();
		}
	}
	
	//Ashen 指的是灰暗的意思，把按鈕上的花瓣都變成白色
	private void SetFlowerColorToAshen(GameObject temp)
	{
		// Whitens every petal sprite in a button's preview and records each one in m_whitePetal;
		// the depth of the hierarchy depends on the object's name.
		switch(temp.name)
		{
		case "Petal":
			// A single petal has a separate White child that is switched on rather than
			// re-sprited.
			temp.transform.Find("White").gameObject.SetActive(true);
			m_whitePetal.Add(temp.transform.Find("White").gameObject);
			break;
		case "Flower":
			temp.transform.Find("Yellow").gameObject.SetActive(false);
			// A flower has ten petals named "1" to "10", and its yellow centre is hidden while
			// they are white.
			for(int i = 0; i < 10; i++)
			{
				temp.transform.Find((i+1).ToString()).GetComponent<SpriteRenderer>().sprite = 
					m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				m_whitePetal.Add(temp.transform.Find((i+1).ToString()).gameObject);
			}
			break;
		case "Branch":
			temp.transform.Find("GrayBranch").gameObject.SetActive(true);
			temp.transform.Find("GreenBranch").gameObject.SetActive(false);
			// A branch has Flower1 to Flower10, each with ten petals, so 100 petals are whitened
			// and the branch is swapped to its gray version.
			for(int i = 0; i < 10; i++)
			{
				temp.transform.Find("Flower" + (i+1).ToString()).Find("Yellow").gameObject.SetActive(false);
				for(int j = 0; j < 10; j++)
				{
					temp.transform.Find("Flower" + (i+1).ToString()).Find((j+1).ToString()).GetComponent<SpriteRenderer>().sprite = 
						m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
					m_whitePetal.Add(temp.transform.Find("Flower" + (i+1).ToString()).Find((j+1).ToString()).gameObject);
				}
			}
			break;
		case "FlowerNursery":
			temp.transform.Find("White").gameObject.SetActive(true);
			temp.transform.Find("Green").gameObject.SetActive(false);
			// A nursery has Branch1 to Branch10, each holding ten flowers of ten petals, so 1000
			// petals are whitened.
			for(int i = 0; i < 10; i++)
			{
				temp.transform.Find("Branch" + (i+1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
				temp.transform.Find("Branch" + (i+1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
				for(int j = 0; j < 10; j++)
				{
					temp.transform.Find("Branch" + (i+1).ToString()).Find("Flower" + (j+1).ToString()).Find("Yellow").gameObject.SetActive(false);
					for(int k = 0; k < 10; k++)
					{
						temp.transform.Find("Branch" + (i+1).ToString()).Find("Flower" + (j+1).ToString()).Find((k+1).ToString()).GetComponent<SpriteRenderer>().sprite = 
							m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
						m_whitePetal.Add(temp.transform.Find("Branch" + (i+1).ToString()).Find("Flower" + (j+1).ToString()).Find((k+1).ToString()).gameObject);
					}
				}
			}
			break;
		// Any other name is treated as a bare petal sprite.
		default:
			temp.GetComponent<SpriteRenderer>().sprite = 
				m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}
	}
	
	private void InstantiatePetal(int petalNum)
	{
		int tempPetalNum = petalNum;
		GameObject gameObject;
		int count = 0;
		// Makes one petal object per unit of the target number, adds each to m_petalObject in
		// order and saves its start transform.
		for(int i = 0; i < petalNum; i++)
		{
			gameObject = Instantiate(m_petalPrefab);
			SpriteRenderer tempIns = gameObject.transform.Find("Yellow").GetComponent<SpriteRenderer>();
			// Each colour child is raised one sorting step; then all are hidden and exactly one is
			// shown below.
			tempIns.sortingOrder += 1;
			tempIns = gameObject.transform.Find("Blue").GetComponent<SpriteRenderer>();
			tempIns.sortingOrder += 1;
			tempIns =gameObject.transform.Find("Orange").GetComponent<SpriteRenderer>();
			tempIns.sortingOrder += 1;
			tempIns = gameObject.transform.Find("Pink").GetComponent<SpriteRenderer>();
			tempIns.sortingOrder += 1;
			tempIns = gameObject.transform.Find("Red").GetComponent<SpriteRenderer>();
			tempIns.sortingOrder += 1;
			tempIns = gameObject.transform.Find("Purple").GetComponent<SpriteRenderer>();
			tempIns.sortingOrder += 1;
			tempIns = gameObject.transform.Find("Gray").GetComponent<SpriteRenderer>();
			tempIns.sortingOrder += 1;
			tempIns = gameObject.transform.Find("White").GetComponent<SpriteRenderer>();
			tempIns.sortingOrder += 1;
			gameObject.transform.Find("Yellow").gameObject.SetActive(false);
			gameObject.transform.Find("Blue").gameObject.SetActive(false);
			gameObject.transform.Find("Orange").gameObject.SetActive(false);
			gameObject.transform.Find("Pink").gameObject.SetActive(false);
			gameObject.transform.Find("Red").gameObject.SetActive(false);
			gameObject.transform.Find("Purple").gameObject.SetActive(false);
			gameObject.transform.Find("Gray").gameObject.SetActive(false);
			gameObject.transform.Find("White").gameObject.SetActive(false);
			// count cycles through 0–99 and restarts for every block of 100 petals.
			if(count == 100)
				count = 0;
			int temp;
			//設定顏色數量
			if(m_currentLevel == 0)
			{
				// Level 0 shows the whole pile in one colour, chosen per round: 0 yellow, 1 blue,
				// 2 orange, 3 pink, 4 purple.
				temp = m_randomColor[m_currentTest]; 
				switch(temp)
				{
				case 0:
					gameObject.transform.Find("Yellow").gameObject.SetActive(true);
					break;
				case 1:
					gameObject.transform.Find("Blue").gameObject.SetActive(true);
					break;
				case 2:
					gameObject.transform.Find("Orange").gameObject.SetActive(true);
					break;
				case 3:
					gameObject.transform.Find("Pink").gameObject.SetActive(true);
					break;
				case 4:
					gameObject.transform.Find("Purple").gameObject.SetActive(true);
					break;
				}
				
			}
			else
			{
				// Other levels colour runs of ten within each hundred: 0–9 and 50–59 pink, then
				// orange, yellow, blue and purple for the next tens. Any ten consecutive petals
				// therefore share a colour, matching what the Ten button takes from the front.
				if(count < 10 || (count >= 50 && count < 60))
					gameObject.transform.Find("Pink").gameObject.SetActive(true);
				else if(count < 20 || (count >= 60 && count < 70))
					gameObject.transform.Find("Orange").gameObject.SetActive(true);
				else if(count < 30 || (count >= 70 && count < 80))
					gameObject.transform.Find("Yellow").gameObject.SetActive(true);
				else if(count < 40 || (count >= 80 && count < 90))
					gameObject.transform.Find("Blue").gameObject.SetActive(true);
				else
					gameObject.transform.Find("Purple").gameObject.SetActive(true);
			}
			count++;
			// The name is the digit-style sum of i+1. For i = 23, 24 gives 2+4 = "6"; for i = 99,
			// 100 gives 10+0 = "10".
			gameObject.name = ((i+1)/10+(i+1)%10).ToString();
			gameObject.transform.eulerAngles = new Vector3(0,0,UnityEngine.Random.Range(-90f,90f));
			gameObject.transform.localScale = new Vector3(0.25f,0.25f,0);
			
			// Piles of 1000 or more use smaller petals.
			if(petalNum > 999)
				gameObject.transform.localScale = new Vector3(0.2f,0.2f,0);
			
			// The first petal marks the centre of the pile.
			if(i == 0)
			{
				gameObject.transform.position = new Vector3(0,-5,0);
			}
			else
			{
				// Piles under ten stack as a small mound: five along the base, three above, the
				// rest on top. Random.Range(-0f,0f) always adds zero.
				if (tempPetalNum < 10)
				{
					if(i < 5)
					{
						gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-0.9f,0.9f),-5f + UnityEngine.Random.Range(-0f,0f),0);
					}
					else if(i < 8)
					{
						gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-0.6f,0.6f),-4.8f + UnityEngine.Random.Range(-0f,0f),0);
					}
					else
					{
						gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-0.3f,0.3f),-4.6f + UnityEngine.Random.Range(-0f,0f),0);
					}
				}
				else if(count < 30)
				{
					gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-4f,4f),-5.2f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(count < 55)
				{
					gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-3.5f,3.5f),-5f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(count < 75)
				{
					gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-3f,3f),-4.8f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(count < 90)
				{
					gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-2.5f,2.5f),-4.6f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else if(count < 95)
				{
					gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-2f,2f),-4.4f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
				else
				{
					gameObject.transform.position = new Vector3(UnityEngine.Random.Range(-1.7f,1.7f),-4.2f + UnityEngine.Random.Range(-0.2f,0.2f),0);
				}
			}
			// These four adds keep the parallel lists index-aligned; every later removal must
			// match.
			m_petalObject.Add(gameObject);
			m_petalPos.Add(gameObject.transform.position);
			m_petalRotation.Add(gameObject.transform.eulerAngles);
			m_petalScale.Add(gameObject.transform.localScale);
			gameObject.transform.SetParent(m_petalParent.transform);
		}
		// Petals keep their world position when parented, so moving the container afterward shifts
		// the whole pile down by 0.5.
		m_petalParent.transform.position = new Vector3(0,-0.5f,0);
	}

	/// <summary>
	/// Flies up to 1000 loose petals into the thousand clone's slots. Branch j, flower i/10+1,
	/// petal i%10+1 takes loose petal i + (j-1)·100; for j = 3 and i = 47, petal 247 goes to
	/// Branch3/Flower5/8.
	/// </summary>
	private IEnumerator MoveThousandPetal(GameObject tempIset, GameObject petal)
	{
		int temp1 = 0;
		int temp = 0;
		for(int j = 1; j <= 10; j++)
		{
			for(int i = 0; i < 100; i++)
			{
				temp1 = i/10 + 1;
				temp = i + (j - 1)*100;
				if(m_petalObject.Count > temp)
				{
					// Slot sorting order 6 is set before the tween, so the petal arriving there is
					// not hidden behind it.
					tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
						Find((i%10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
					// Position, scale and z rotation tween together over 0.5 s. lossyScale is the
					// slot's world scale, because the clone is a scaled child of the button.
					iTween.MoveTo(m_petalObject[i + (j-1)*100],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).
					                                                       Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).position.x,
				                                                       "y",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
					                                                       Find((i%10 + 1).ToString()).position.y,
				                                                       "easeType","linear","time",0.5f));
					iTween.ScaleTo(m_petalObject[i + (j-1)*100],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).
				                                                    Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).lossyScale.x,
				                                                    "y",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
					                                                    Find((i%10 + 1).ToString()).lossyScale.y,
				                                                    "easeType","linear","time",0.5f));
					iTween.RotateTo(m_petalObject[i + (j-1)*100],iTween.Hash("z",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
					                                                         Find((i%10 + 1).ToString()).eulerAngles.z,
					                                                         "easeType","linear","time",0.5f));
					// Pausing after every tenth petal lets the flowers fill one after another
					// instead of all in the same frame.
					if(i % 10 == 0)
						yield return new WaitForSeconds(0.01f);
				}
				else
				{
					// Slots beyond the loose count stay empty and are recorded as errors. With 850
					// petals, slots 850–999 (150 of them) fail the move.
					m_errorPetalArray.Add(tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).gameObject);
				}
			}
		}
		// The current arrow spins and shrinks as if spent; PetalFlicker restores it if the move
		// fails.
		if(m_arrowsTemp.Count > 0)
		{
			iTween.RotateTo(m_arrowsTemp[0],iTween.Hash("z",-70f,"easeType","linear","time",0.5f));
			iTween.ScaleTo(m_arrowsTemp[0],iTween.Hash("x",0,
			                                           "y",0,
			                                           "easeType","linear","time",0.5f));
		}
		// Waits for the last tweens before judging the move, the same delay the timer tween gives
		// the other buttons.
		yield return new WaitForSeconds(0.5f);
		ShowFlowerExcept(petal);
	}

	/// <summary>
	/// Clones the button's hidden preview as the next group slot, fills it with tweens from the
	/// loose pile, and schedules ShowFlowerExcept to judge the move 0.5 s later.
	/// </summary>
	private void MovePetal(GameObject temp)
	{
		GameObject tempIset;
		int temp1 = 0;
		switch(temp.name)
		{
		case "Thousand":
			// The clone's position comes from the button's Pos child numbered by the list's new
			// Count, so the n-th group sits on slot Pos n. It stays hidden until ShowFlowerExcept
			// shows it.
			tempIset = Instantiate(temp.transform.Find("FlowerNursery").gameObject);
			m_composeThousandArray.Add(tempIset);
			tempIset.transform.SetParent(temp.transform);
			tempIset.transform.position = temp.transform.Find("Pos" + m_composeThousandArray.Count).position;
			tempIset.transform.localScale = temp.transform.Find("FlowerNursery").localScale;
			tempIset.SetActive(false);
			// Thousand moves run as a coroutine because they yield between flowers, and that
			// coroutine calls ShowFlowerExcept itself.
			StartCoroutine(MoveThousandPetal(tempIset,temp));
			break;
		case "Hundred":
			tempIset = Instantiate(temp.transform.Find("Branch").gameObject);
			m_composeHundredArray.Add(tempIset);
			tempIset.transform.SetParent(temp.transform);
			tempIset.transform.position = temp.transform.Find("Pos" + m_composeHundredArray.Count).position;
			tempIset.transform.localScale = temp.transform.Find("Branch").localScale;
			tempIset.SetActive(false);
			temp1 = 0;
			for(int i = 0; i < 100; i++)
			{
				// Maps loose petal i to Flower(i/10+1)/petal(i%10+1): i = 37 goes to Flower4/8.
				temp1 = i/10 + 1;
				if( m_petalObject.Count > i )
				{
					iTween.MoveTo(m_petalObject[i],iTween.Hash("x",tempIset.transform.Find("Flower" + temp1.ToString()).
					                                           Find((i%10 + 1).ToString()).position.x,
				                                           "y",tempIset.transform.Find("Flower" + temp1.ToString()).
					                                           Find((i%10 + 1).ToString()).position.y,
				                                           "easeType","linear","time",0.5f));
					iTween.ScaleTo(m_petalObject[i],iTween.Hash("x",tempIset.transform.Find("Flower" + temp1.ToString()).
				                                            Find((i%10 + 1).ToString()).lossyScale.x,
				                                            "y",tempIset.transform.Find("Flower" + temp1.ToString()).
					                                            Find((i%10 + 1).ToString()).lossyScale.y,
				                                            "easeType","linear","time",0.5f));
					iTween.RotateTo(m_petalObject[i],iTween.Hash("z",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).eulerAngles.z,
					                                             "easeType","linear","time",0.5f));
				}
				else
				{
					// With fewer than 100 loose petals, the unfilled slots become errors, which
					// fails the move.
					m_errorPetalArray.Add(tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).gameObject);
				}
			}
			break;
		case "Ten":
			tempIset = Instantiate(temp.transform.Find("Flower").gameObject);
			m_composeTenArray.Add(tempIset);
			tempIset.transform.SetParent(temp.transform);
			tempIset.transform.position = temp.transform.Find("Pos" + m_composeTenArray.Count).position;
			tempIset.transform.localScale = temp.transform.Find("Flower").localScale;
			tempIset.SetActive(false);
			// Ten takes the first ten loose petals, the same run of ten that shares a colour at
			// levels above 0.
			for(int i = 0; i < 10; i++)
			{
				if( m_petalObject.Count > i)
				{
					iTween.MoveTo(m_petalObject[i],iTween.Hash("x",tempIset.transform.Find((i+1).ToString()).position.x,
				                                           "y",tempIset.transform.Find((i+1).ToString()).position.y,
				                                           "easeType","linear","time",0.5f));
					iTween.ScaleTo(m_petalObject[i],iTween.Hash("x",tempIset.transform.Find((i+1).ToString()).lossyScale.x,
				                                            "y",tempIset.transform.Find((i+1).ToString()).lossyScale.y,
				                                            "easeType","linear","time",0.5f));
					iTween.RotateTo(m_petalObject[i],iTween.Hash("z",tempIset.transform.Find((i+1).ToString()).eulerAngles.z,
					                                             "easeType","linear","time",0.5f));
				}
				else
				{
					m_errorPetalArray.Add(tempIset.transform.Find((i+1).ToString()).gameObject);
				}
			}
			break;
		case "One":
			tempIset = Instantiate(temp.transform.Find("Petal").gameObject);
			tempIset.SetActive(false);
			m_composeOneArray.Add(tempIset);
			tempIset.transform.SetParent(temp.transform);
			tempIset.transform.position = temp.transform.Find("Pos" + m_composeOneArray.Count).position;
			tempIset.transform.localScale = temp.transform.Find("Petal").localScale;
			// With more than ten loose petals, single petals come from just before the trailing
			// partial ten. With 23 loose, the first One click sets m_remainder to 3 and takes
			// index 23-3-1 = 19; the next click, with 22 loose, takes 18.
			if( m_petalObject.Count > 10)
			{
				// m_remainder is recomputed only when this is the first single-petal slot;
				// PetalCombining empties the list after ten, so the next run recomputes it.
				if(m_composeOneArray.Count == 1)
				{
					m_remainder = m_petalObject.Count%10;
				}
				iTween.MoveTo(m_petalObject[m_petalObject.Count - m_remainder - 1],iTween.Hash("x",m_composeOneArray[m_composeOneArray.Count -1].transform.position.x,
				                                           "y",m_composeOneArray[m_composeOneArray.Count -1].transform.position.y,
				                                           "easeType","linear","time",0.5f));
				iTween.ScaleTo(m_petalObject[m_petalObject.Count - m_remainder - 1],iTween.Hash("x",m_composeOneArray[m_composeOneArray.Count -1].transform.lossyScale.x,
				                                            "y",m_composeOneArray[m_composeOneArray.Count -1].transform.lossyScale.y,
				                                            "easeType","linear","time",0.5f));
				iTween.RotateTo(m_petalObject[m_petalObject.Count - m_remainder - 1],iTween.Hash("z",m_composeOneArray[m_composeOneArray.Count -1].transform.eulerAngles.z,
				                                             "easeType","linear","time",0.5f));
			}
			else
			{
				// With ten or fewer loose petals, the first one is taken. There is no empty-slot
				// check, so a One move never fails.
				iTween.MoveTo(m_petalObject[0],iTween.Hash("x",m_composeOneArray[m_composeOneArray.Count -1].transform.position.x,
				                                           "y",m_composeOneArray[m_composeOneArray.Count -1].transform.position.y,
				                                           "easeType","linear","time",0.5f));
				iTween.ScaleTo(m_petalObject[0],iTween.Hash("x",m_composeOneArray[m_composeOneArray.Count -1].transform.lossyScale.x,
				                                            "y",m_composeOneArray[m_composeOneArray.Count -1].transform.lossyScale.y,
				                                            "easeType","linear","time",0.5f));
				iTween.RotateTo(m_petalObject[0],iTween.Hash("z",m_composeOneArray[m_composeOneArray.Count -1].transform.eulerAngles.z,
				                                             "easeType","linear","time",0.5f));
			}
			
			break;
		}
		// Thousand has its own delay and arrow animation inside MoveThousandPetal.
		if(temp.name != "Thousand")
		{
			if(m_arrowsTemp.Count > 0)
			{
				iTween.RotateTo(m_arrowsTemp[0],iTween.Hash("z",-70f,"easeType","linear","time",0.5f));
				iTween.ScaleTo(m_arrowsTemp[0],iTween.Hash("x",0,
				                                           "y",0,
				                                           "easeType","linear","time",0.5f));
			}
			// This tween gives no target coordinates, so it serves as a 0.5 s timer matching the
			// petal tweens; its oncomplete calls ShowFlowerExcept on this object with the pressed
			// button as argument.
			iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,
			                                          "oncomplete","ShowFlowerExcept",
			                                          "onCompleteTarget",this.gameObject,
			                                          "oncompleteparams",temp));
		}
	}

	/// <summary>
	/// Judges the move that MovePetal just animated. With errors it starts PetalFlicker; otherwise
	/// it commits the petals, uses up an arrow, and then ends the round, cascades through
	/// PetalCombining or unlocks input. The branch taken depends on the button name.
	/// </summary>
	private void ShowFlowerExcept(GameObject temp)
	{
		// The highlight is removed first, whatever the outcome.
		MouseExit(temp);
		switch(temp.name)
		{
		case "Thousand":
			m_composeThousandArray[m_composeThousandArray.Count-1].SetActive(true);
			// A failed thousand is shown whitened with gray branches while PetalFlicker flashes
			// the empty slots red.
			if(m_errorPetalArray.Count > 0)
			{
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("White").gameObject.SetActive(true);
				for(int i = 1; i <= 10; i++)
				{
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GrayBranch").gameObject.SetActive(true);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("RedBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GreenBranch").gameObject.SetActive(false);
				}
				StartCoroutine(PetalFlicker(temp));
			}
			else
			{
				if(m_arrowsTemp.Count > 0)
				{
					// A committed move uses up the front arrow, the one MovePetal animated.
					m_arrowsTemp.Remove(m_arrowsTemp[0]);
				}
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Green").gameObject.SetActive(true);
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("White").gameObject.SetActive(false);
				for(int i = 1; i <= 10; i++)
				{
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GrayBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("RedBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GreenBranch").gameObject.SetActive(true);
				}
				// The first 1000 loose petals are dropped from the parallel lists but left in the
				// scene on the nursery slots; there is no thousand-petal list to carry them.
				for(int i = 0; i < 1000; i++)
				{
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				// Outside level 0, with no arrows left and more than one petal still loose, the
				// round fails: the button colliders are destroyed so no more clicks land, and
				// Finish reports it.
				if(m_currentLevel > 0 && m_arrowsTemp.Count<1 && m_petalObject.Count>1)
				{
					m_currentTestIsCorrect = false;
					Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
					Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
					Destroy(m_tenButton.GetComponent<BoxCollider2D>());
					Destroy(m_oneButton.GetComponent<BoxCollider2D>());
					Finish();
				}
				else
				{
					// If petals remain, play continues. If the pile is empty, the round passes
					// with the same collider teardown.
					if(m_petalObject.Count > 0)
					{
						m_duringAnimation = false;
					}
					else
					{
						m_currentTestIsCorrect = true;
						Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
						Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
						Destroy(m_tenButton.GetComponent<BoxCollider2D>());
						Destroy(m_oneButton.GetComponent<BoxCollider2D>());
						Finish();
					}
				}
			}
			break;
		// Same judgement as for Thousand at one level down; the branch clone shows gray on failure
		// and green on success.
		case "Hundred":
			m_composeHundredArray[m_composeHundredArray.Count-1].SetActive(true);
			if(m_errorPetalArray.Count>0)
			{
				m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("GrayBranch").gameObject.SetActive(true);
				m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("GreenBranch").gameObject.SetActive(false);
				StartCoroutine(PetalFlicker(temp));
			}
			else
			{
				if(m_arrowsTemp.Count > 0)
				{
					m_arrowsTemp.Remove(m_arrowsTemp[0]);
				}
				m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("GrayBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("GreenBranch").gameObject.SetActive(true);
				for(int i = 0; i < 100; i++)
				{
					// The 100 committed petals move to m_composeHundredPetalArray so a later
					// thousand combination can fly them again.
					m_composeHundredPetalArray.Add(m_petalObject[0]);
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				if(m_currentLevel > 0 && m_arrowsTemp.Count<1 && m_petalObject.Count>1)
				{
					m_currentTestIsCorrect = false;
					Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
					Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
					Destroy(m_tenButton.GetComponent<BoxCollider2D>());
					Destroy(m_oneButton.GetComponent<BoxCollider2D>());
					Finish();
				}
				else
				{
					// The arrow check comes before the cascade, so a round that runs out of arrows
					// ends before ten hundreds can combine.
					if(m_composeHundredArray.Count >= 10)
					{
						StartCoroutine(PetalCombining(temp));
					}
					else
					{
						if(m_petalObject.Count > 0)
						{
							m_duringAnimation = false;
						}
						else
						{
							m_currentTestIsCorrect = true;
							Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
							Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
							Destroy(m_tenButton.GetComponent<BoxCollider2D>());
							Destroy(m_oneButton.GetComponent<BoxCollider2D>());
							Finish();
						}
					}
				}
				
			}
			break;
		case "Ten":
			m_composeTenArray[m_composeTenArray.Count-1].SetActive(true);
			if(m_errorPetalArray.Count>0)
			{
				// A failed flower keeps its yellow centre hidden; a committed flower shows it.
				m_composeTenArray[m_composeTenArray.Count-1].transform.Find("Yellow").gameObject.SetActive(false);
				StartCoroutine(PetalFlicker(temp));
			}
			else
			{
				if(m_arrowsTemp.Count > 0)
				{
					m_arrowsTemp.Remove(m_arrowsTemp[0]);
				}
				m_composeTenArray[m_composeTenArray.Count-1].transform.Find("Yellow").gameObject.SetActive(true);
				for(int i = 0; i < 10; i++)
				{
					// Always takes the front ten, the same petals MovePetal sent to this flower.
					m_composeTenPetalArray.Add(m_petalObject[0]);
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				if(m_currentLevel > 0 && m_arrowsTemp.Count<1 && m_petalObject.Count>1)
				{
					m_currentTestIsCorrect = false;
					Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
					Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
					Destroy(m_tenButton.GetComponent<BoxCollider2D>());
					Destroy(m_oneButton.GetComponent<BoxCollider2D>());
					Finish();
				}
				else
				{
					if(m_composeTenArray.Count >= 10)
					{
						StartCoroutine(PetalCombining(temp));
					}
					else
					{
						if(m_petalObject.Count > 0)
						{
							m_duringAnimation = false;
						}
						else
						{
							m_currentTestIsCorrect = true;
							Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
							Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
							Destroy(m_tenButton.GetComponent<BoxCollider2D>());
							Destroy(m_oneButton.GetComponent<BoxCollider2D>());
							Finish();
						}
					}
				}
			}
			break;
		case "One":
			
			if( m_petalObject.Count > 10)
			{
				// Recomputes the same index MovePetal used; nothing has changed the list in
				// between, so the same petal is committed.
				int index = m_petalObject.Count - m_remainder - 1;
				m_composeOnePetalArray.Add(m_petalObject[index]);
				m_petalObject.RemoveAt(index);
				m_petalPos.RemoveAt(index);
				m_petalRotation.RemoveAt(index);
				m_petalScale.RemoveAt(index);
			}
			else
			{
				m_composeOnePetalArray.Add(m_petalObject[0]);
				m_petalObject.Remove(m_petalObject[0]);
				m_petalPos.Remove(m_petalPos[0]);
				m_petalRotation.Remove(m_petalRotation[0]);
				m_petalScale.Remove(m_petalScale[0]);
			}
			// A One move has no failure path, so it always uses an arrow if one is left.
			if(m_arrowsTemp.Count > 0)
			{
				m_arrowsTemp.Remove(m_arrowsTemp[0]);
			}
			// Same end-of-arrows rule as the other units.
			if(m_currentLevel > 0 && m_arrowsTemp.Count<1 && m_petalObject.Count>1)
			{
				m_currentTestIsCorrect = false;
				Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
				Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
				Destroy(m_tenButton.GetComponent<BoxCollider2D>());
				Destroy(m_oneButton.GetComponent<BoxCollider2D>());
				Finish();
			}
			else
			{
				// The tenth single petal starts the combination into a flower.
				if(m_composeOneArray.Count>= 10)
				{
					StartCoroutine(PetalCombining(temp));
				}
				else
				{
					if(m_petalObject.Count > 0)
					{
						m_duringAnimation = false;
					}
					else
					{
						m_currentTestIsCorrect = true;
						Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
						Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
						Destroy(m_tenButton.GetComponent<BoxCollider2D>());
						Destroy(m_oneButton.GetComponent<BoxCollider2D>());
						Finish();
					}
				}
			}
			break;
		}
	}
	/// <summary>
	/// Folds ten complete groups of one unit into a single group of the next, tweening their petals
	/// into a new hidden clone on the next button. It repeats upward while the next unit also
	/// reaches ten, then unlocks input or passes the round when no loose petals remain.
	/// </summary>
	private IEnumerator PetalCombining(GameObject temp)
	{
		GameObject tempIset;
		int temp1 = 0;
		switch(temp.name)
		{
		case "Hundred":
			// Ten committed hundreds become one nursery on the next thousand slot.
			tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
			m_composeThousandArray.Add(tempIset);
			tempIset.transform.SetParent(m_thousandButton.transform);
			tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count).position;
			tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
			tempIset.SetActive(false);
			temp1 = 0;
			int temp2 = 0;
			for(int j = 1; j <= 10; j++)
			{
				for(int i = 0; i < 100; i++)
				{
					temp1 = i/10 + 1;
					// temp2 indexes the 1000 carried petals, which must number exactly 1000 here:
					// branch j takes entries (j-1)·100 to (j-1)·100+99.
					temp2 = i + (j - 1)*100;
					
					tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
						Find((i%10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
					iTween.MoveTo(m_composeHundredPetalArray[temp2],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).
					                                                                   Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).position.x,
				                                                       "y",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
					                                                                   Find((i%10 + 1).ToString()).position.y,
				                                                       "easeType","linear","time",0.5f));
					iTween.ScaleTo(m_composeHundredPetalArray[temp2],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).
				                                                    Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).lossyScale.x,
				                                                    "y",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
					                                                                   Find((i%10 + 1).ToString()).lossyScale.y,
				                                                    "easeType","linear","time",0.5f));
					iTween.RotateTo(m_composeHundredPetalArray[temp2],iTween.Hash("z",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
					                                                         Find((i%10 + 1).ToString()).eulerAngles.z,
					                                                         "easeType","linear","time",0.5f));
				}
				// Each old branch clone also flies onto its matching branch of the nursery, then
				// is destroyed after the wait.
				iTween.MoveTo(m_composeHundredArray[j-1],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).position.x,
				                                                               "y",tempIset.transform.Find("Branch" + j.ToString()).position.y,
				                                                               "easeType","linear","time",0.5f));
				iTween.ScaleTo(m_composeHundredArray[j-1],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).lossyScale.x,
				                                                                "y",tempIset.transform.Find("Branch" + j.ToString()).lossyScale.y,
				                                                                "easeType","linear","time",0.5f));
				iTween.RotateTo(m_composeHundredArray[j-1],iTween.Hash("z",tempIset.transform.Find("Branch" + j.ToString()).eulerAngles.z,
				                                                                 "easeType","linear","time",0.5f));
			}
			// The new clone is revealed only after the 0.5 s tweens end, so the petals appear to
			// form it.
			yield return new WaitForSeconds(0.5f);
			m_composeHundredPetalArray.Clear();
			tempIset.SetActive(true);
			m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Green").gameObject.SetActive(true);
			m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("White").gameObject.SetActive(false);
			for(int i = 1; i <= 10; i++)
			{
				// Destroying the branch clones leaves their petals, which are parented to
				// m_petalParent, not to the clones.
				Destroy(m_composeHundredArray[i-1]);
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GrayBranch").gameObject.SetActive(false);
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("RedBranch").gameObject.SetActive(false);
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GreenBranch").gameObject.SetActive(true);
			}
			m_composeHundredArray.Clear();
			break;
		case "Ten":
			// Ten committed flowers become one branch on the next hundred slot.
			tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
			m_composeHundredArray.Add(tempIset);
			tempIset.transform.SetParent(m_hundredButton.transform);
			tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count).position;
			tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
			tempIset.SetActive(false);
			for(int i = 0; i < 10; i++)
			{
				// The flower clones can go at once; their petals are parented elsewhere and are
				// about to be tweened.
				Destroy(m_composeTenArray[i]);
			}
			temp1 = 0;
			for(int i = 0; i < 100; i++)
			{
				temp1 = i/10 + 1;
				iTween.MoveTo(m_composeTenPetalArray[i],iTween.Hash("x",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).position.x,
				                                                       "y",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).position.y,
				                                                       "easeType","linear","time",0.5f));
				iTween.ScaleTo(m_composeTenPetalArray[i],iTween.Hash("x",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).lossyScale.x,
				                                                        "y",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).lossyScale.y,
				                                                        "easeType","linear","time",0.5f));
				iTween.RotateTo(m_composeTenPetalArray[i],iTween.Hash("z",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).eulerAngles.z,
				                                                         "easeType","linear","time",0.5f));
				// The 100 petals are appended to the hundred list, so it grows by 100 per branch
				// and reaches 1000 at ten branches.
				m_composeHundredPetalArray.Add(m_composeTenPetalArray[i]);
			}
			yield return new WaitForSeconds(0.5f);
			m_composeTenArray.Clear();
			m_composeTenPetalArray.Clear();
			tempIset.SetActive(true);
			m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("GrayBranch").gameObject.SetActive(false);
			m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("RedBranch").gameObject.SetActive(false);
			m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("GreenBranch").gameObject.SetActive(true);
			// A short pause shows the green branch before a possible thousand cascade.
			yield return new WaitForSeconds(0.25f);
			// If this branch is the tenth, the cascade repeats the thousand step with the same
			// slot mapping as the Hundred case.
			if(m_composeHundredArray.Count >= 10)
			{
				tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
				m_composeThousandArray.Add(tempIset);
				tempIset.transform.SetParent(m_thousandButton.transform);
				tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count).position;
				tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
				tempIset.SetActive(false);
				temp1 = 0;
				temp2 = 0;
				for(int j = 1; j <= 10; j++)
				{
					for(int i = 0; i < 100; i++)
					{
						temp1 = i/10 + 1;
						temp2 = i + (j - 1)*100;
						
						tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
							Find((i%10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
						iTween.MoveTo(m_composeHundredPetalArray[temp2],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).
						                                                            Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).position.x,
				                                                       "y",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
						                                                            Find((i%10 + 1).ToString()).position.y,
				                                                       "easeType","linear","time",0.5f));
						iTween.ScaleTo(m_composeHundredPetalArray[temp2],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).
				                                                    Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).lossyScale.x,
				                                                    "y",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
						                                                            Find((i%10 + 1).ToString()).lossyScale.y,
				                                                    "easeType","linear","time",0.5f));
						iTween.RotateTo(m_composeHundredPetalArray[temp2],iTween.Hash("z",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
						                                                         Find((i%10 + 1).ToString()).eulerAngles.z,
						                                                         "easeType","linear","time",0.5f));
					}
					iTween.MoveTo(m_composeHundredArray[j-1],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).position.x,
					                                                               "y",tempIset.transform.Find("Branch" + j.ToString()).position.y,
					                                                               "easeType","linear","time",0.5f));
					iTween.ScaleTo(m_composeHundredArray[j-1],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).lossyScale.x,
					                                                                "y",tempIset.transform.Find("Branch" + j.ToString()).lossyScale.y,
					                                                                "easeType","linear","time",0.5f));
					iTween.RotateTo(m_composeHundredArray[j-1],iTween.Hash("z",tempIset.transform.Find("Branch" + j.ToString()).eulerAngles.z,
					                                                                 "easeType","linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				m_composeHundredPetalArray.Clear();
				tempIset.SetActive(true);
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Green").gameObject.SetActive(true);
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("White").gameObject.SetActive(false);
				for(int i = 1; i <= 10; i++)
				{
					Destroy(m_composeHundredArray[i-1]);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GrayBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("RedBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GreenBranch").gameObject.SetActive(true);
				}
				m_composeHundredArray.Clear();
			}
			break;
		case "One":
			// Ten single petals become one flower on the next ten slot.
			tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);
			m_composeTenArray.Add(tempIset);
			tempIset.transform.SetParent(m_tenButton.transform);
			tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count).position;
			tempIset.transform.localScale = m_tenButton.transform.Find("Flower").localScale;
			tempIset.SetActive(false);
			for(int i = 0; i < 10; i++)
			{
				// Guards each index, though the caller starts this only once ten single slots
				// exist.
				if(m_composeOnePetalArray.Count>i)
				{
					Destroy(m_composeOneArray[i]);
					m_composeTenPetalArray.Add(m_composeOnePetalArray[i]);
					iTween.MoveTo(m_composeOnePetalArray[i],iTween.Hash("x",tempIset.transform.Find((i+1).ToString()).position.x,
					                                                "y",tempIset.transform.Find((i+1).ToString()).position.y,
					                                                "easeType","linear","time",0.5f));
					iTween.ScaleTo(m_composeOnePetalArray[i],iTween.Hash("x",tempIset.transform.Find((i+1).ToString()).lossyScale.x,
					                                                "y",tempIset.transform.Find((i+1).ToString()).lossyScale.y,
					                                                "easeType","linear","time",0.5f));
					iTween.RotateTo(m_composeOnePetalArray[i],iTween.Hash("z",tempIset.transform.Find((i+1).ToString()).eulerAngles.z,
					                                                "easeType","linear","time",0.5f));
				}
			}
			yield return new WaitForSeconds(0.5f);
			m_composeOneArray.Clear();
			m_composeOnePetalArray.Clear();
			tempIset.SetActive(true);
			m_composeTenArray[m_composeTenArray.Count-1].transform.Find("Yellow").gameObject.SetActive(true);
			// A chain can climb all the way up: with 9 hundreds, 9 tens and 9 ones committed, the
			// tenth one makes a ten, then a hundred, then a thousand.
			if(m_composeTenArray.Count >= 10)
			{
				tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
				m_composeHundredArray.Add(tempIset);
				tempIset.transform.SetParent(m_hundredButton.transform);
				tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count).position;
				tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
				tempIset.SetActive(false);
				for(int i = 0; i < 10; i++)
				{
					Destroy(m_composeTenArray[i]);
				}
				temp1 = 0;
				for(int i = 0; i < 100; i++)
				{
					temp1 = i/10 + 1;
					iTween.MoveTo(m_composeTenPetalArray[i],iTween.Hash("x",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).position.x,
					                                                        "y",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).position.y,
					                                                        "easeType","linear","time",0.5f));
					iTween.ScaleTo(m_composeTenPetalArray[i],iTween.Hash("x",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).lossyScale.x,
					                                                         "y",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).lossyScale.y,
					                                                         "easeType","linear","time",0.5f));
					iTween.RotateTo(m_composeTenPetalArray[i],iTween.Hash("z",tempIset.transform.Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).eulerAngles.z,
					                                                          "easeType","linear","time",0.5f));
					m_composeHundredPetalArray.Add(m_composeTenPetalArray[i]);
				}
				yield return new WaitForSeconds(0.5f);
				m_composeTenArray.Clear();
				m_composeTenPetalArray.Clear();
				tempIset.SetActive(true);
				m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("GrayBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count-1].transform.Find("GreenBranch").gameObject.SetActive(true);
			}
			// Runs whether or not a branch was just made, but it finds ten branches only when the
			// step above produced the tenth.
			yield return new WaitForSeconds(0.25f);
			if(m_composeHundredArray.Count >= 10)
			{
				tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
				m_composeThousandArray.Add(tempIset);
				tempIset.transform.SetParent(m_thousandButton.transform);
				tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count).position;
				tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
				tempIset.SetActive(false);
				temp1 = 0;
				temp2 = 0;
				for(int j = 1; j <= 10; j++)
				{
					for(int i = 0; i < 100; i++)
					{
						temp1 = i/10 + 1;
						temp2 = i + (j - 1)*100;
						
						tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
							Find((i%10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
						iTween.MoveTo(m_composeHundredPetalArray[temp2],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).
						                                                            Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).position.x,
				                                                       "y",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
						                                                            Find((i%10 + 1).ToString()).position.y,
				                                                       "easeType","linear","time",0.5f));
						iTween.ScaleTo(m_composeHundredPetalArray[temp2],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).
				                                                    Find("Flower" + temp1.ToString()).Find((i%10 + 1).ToString()).lossyScale.x,
				                                                    "y",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
						                                                            Find((i%10 + 1).ToString()).lossyScale.y,
				                                                    "easeType","linear","time",0.5f));
						iTween.RotateTo(m_composeHundredPetalArray[temp2],iTween.Hash("z",tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + temp1.ToString()).
						                                                         Find((i%10 + 1).ToString()).eulerAngles.z,
						                                                         "easeType","linear","time",0.5f));
					}
					iTween.MoveTo(m_composeHundredArray[j-1],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).position.x,
					                                                               "y",tempIset.transform.Find("Branch" + j.ToString()).position.y,
					                                                               "easeType","linear","time",0.5f));
					iTween.ScaleTo(m_composeHundredArray[j-1],iTween.Hash("x",tempIset.transform.Find("Branch" + j.ToString()).lossyScale.x,
					                                                                "y",tempIset.transform.Find("Branch" + j.ToString()).lossyScale.y,
					                                                                "easeType","linear","time",0.5f));
					iTween.RotateTo(m_composeHundredArray[j-1],iTween.Hash("z",tempIset.transform.Find("Branch" + j.ToString()).eulerAngles.z,
					                                                                 "easeType","linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				m_composeHundredPetalArray.Clear();
				tempIset.SetActive(true);
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Green").gameObject.SetActive(true);
				m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("White").gameObject.SetActive(false);
				for(int i = 1; i <= 10; i++)
				{
					Destroy(m_composeHundredArray[i-1]);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GrayBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("RedBranch").gameObject.SetActive(false);
					m_composeThousandArray[m_composeThousandArray.Count-1].transform.Find("Branch" + i).Find("GreenBranch").gameObject.SetActive(true);
				}
				m_composeHundredArray.Clear();
			}
			break;
		}
		// Combining uses no arrows. It ends like a committed move: unlock if petals remain,
		// otherwise the round passes.
		if(m_petalObject.Count>0)
		{
			m_duringAnimation = false;
		}
		else
		{
			Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
			Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
			Destroy(m_tenButton.GetComponent<BoxCollider2D>());
			Destroy(m_oneButton.GetComponent<BoxCollider2D>());
			m_currentTestIsCorrect = true;
			Finish();
		}
	}
	
	
	/// <summary>
	/// Failure feedback: it flashes the empty slots, returns the arrow, carries every loose petal
	/// away with the failed clone, and then puts each petal back where InstantiatePetal placed it.
	/// Input unlocks at the end.
	/// </summary>
	private IEnumerator PetalFlicker(GameObject temp)
	{
		// Four red/white cycles of 0.2 s each, 1.6 s in all.
		int flickerNum = 4;
		while (flickerNum > 0)
		{
			flickerNum--;
			for(int i = 0; i < m_errorPetalArray.Count; i++)
			{
				// Swaps the sprite on each error slot instead of toggling children; the same
				// approach whitens it again.
				m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
			}
			
			yield return new WaitForSeconds(0.2f);
			
			for(int i = 0; i < m_errorPetalArray.Count; i++)
			{
				m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			}
			
			yield return new WaitForSeconds(0.2f);
		}
		// Cleared so the next move starts with no errors.
		m_errorPetalArray.Clear();
		// The arrow was shrunk when the move began but never removed, so it is spun back and
		// regrown.
		if(m_arrowsTemp.Count > 0)
		{
			iTween.RotateTo(m_arrowsTemp[0],iTween.Hash("z",0f,"easeType","linear","time",0.5f));
			iTween.ScaleTo(m_arrowsTemp[0],iTween.Hash("x",1f,
			                                           "y",1f,
			                                           "easeType","linear","time",0.5f));
		}
		switch(temp.name)
		{
		case "Thousand":
			// Every loose petal, including those tweened onto the clone's slots, is reparented so
			// it travels with the clone while the clone slides to (0, -3.5).
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_composeThousandArray[m_composeThousandArray.Count-1].transform);
			}
			iTween.MoveTo(m_composeThousandArray[m_composeThousandArray.Count-1],iTween.Hash("x",0,
			                                                               "y",-3.5f,
			                                                               "easeType","linear","time",0.5f));
			yield return new WaitForSeconds(0.6f);
			// The saved lists are still aligned because nothing was removed on failure, so index i
			// restores petal i's parent, position, rotation and scale.
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_petalParent.transform);
				m_petalObject[i].transform.position = m_petalPos[i];
				m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
				m_petalObject[i].transform.localScale = m_petalScale[i];
			}
			// The failed clone is destroyed and dropped from its list, so the next attempt reuses
			// the same Pos slot.
			Destroy(m_composeThousandArray[m_composeThousandArray.Count-1]);
			m_composeThousandArray.Remove(m_composeThousandArray[m_composeThousandArray.Count-1]);
			break;
		case "Hundred":
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_composeHundredArray[m_composeHundredArray.Count-1].transform);
			}
			iTween.MoveTo(m_composeHundredArray[m_composeHundredArray.Count-1],iTween.Hash("x",0,"y",-4f,"easeType","linear","time",0.5f));
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_petalParent.transform);
				m_petalObject[i].transform.position = m_petalPos[i];
				m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
				m_petalObject[i].transform.localScale = m_petalScale[i];
			}
			Destroy(m_composeHundredArray[m_composeHundredArray.Count-1]);
			m_composeHundredArray.Remove(m_composeHundredArray[m_composeHundredArray.Count-1]);
			break;
		case "Ten":
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_composeTenArray[m_composeTenArray.Count-1].transform);
			}
			iTween.MoveTo(m_composeTenArray[m_composeTenArray.Count-1],iTween.Hash("x",0,"y",-4f,"easeType","linear","time",0.5f));
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				m_petalObject[i].transform.SetParent(m_petalParent.transform);
				m_petalObject[i].transform.position = m_petalPos[i];
				m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
				m_petalObject[i].transform.localScale = m_petalScale[i];
			}
			Destroy(m_composeTenArray[m_composeTenArray.Count-1]);
			m_composeTenArray.Remove(m_composeTenArray[m_composeTenArray.Count-1]);
			break;
		}
		// There is no One case because a One move never records errors; every failure path unlocks
		// here.
		m_duringAnimation = false;
	}
}
