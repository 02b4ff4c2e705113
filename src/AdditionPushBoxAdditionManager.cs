/*
 * Runs a counting game in which the player guesses how many fish two groups hold together, left
 * count plus right count, by picking one of ten numbered fish buttons. InitGameVariables draws
 * every round's pair of counts up front, and BuildSectionUI builds the scene for the round at
 * m_currentTest under one "Parent" object. Hovering lights buttons 1 to n, and a click (or, on
 * tablets, a hover and then the confirm button) starts StartAnimation, which swims each fish onto
 * a button slot, shows the result and calls Finish. m_duringAnimation blocks all input from that
 * click until the scene is rebuilt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdditionPushBoxAdditionManager : SectionManager
{
	GameObject parentGo;
	GameObject borderGo;
	GameObject buttonGo;
	/// <summary>
	/// Current tilt in degrees about z for the swimming fish. Update bounces it between -7.5 and
	/// 7.5, and moveType ("up" or "down") gives the direction.
	/// </summary>
	float move_z = 0;
	string moveType;
	/// <summary>
	/// True while a fish is travelling in StartAnimation; only then does Update wobble leftMoveGo
	/// or rightMoveGo.
	/// </summary>
	bool isMove = false;
	GameObject leftMoveGo;
	GameObject rightMoveGo;

	int[] leftNumArr;
	int[] rightNumArr;
	int[] middleNumArr;

	int m_currentTest = 0;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	bool m_isDown;
	GameObject Section_Prefab;
	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;
	/// <summary>
	/// Number of rounds. It sizes the number arrays and divides the status bar progress.
	/// </summary>
	int m_maxTest = 7;

	/// <summary>
	/// Order matters: the prefab must be loaded and the number arrays filled before BuildSectionUI
	/// reads Section_Prefab and leftNumArr[m_currentTest].
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}
	void Update()
	{
		// The tilt steps once per frame, not per second, so the wobble speed follows the frame
		// rate. From 0 the tilt goes 1.5, 3, 4.5, 6, 7.5 and then turns back down.
		if(isMove && !p_blocked)
		{
			if(moveType == "up")
			{
				move_z += 1.5f;	
			}
			else
			{
				move_z -= 1.5f;	
			}

			if(move_z >= 7.5f)
			{
				moveType = "down";
			}

			if(move_z <= -7.5f)
			{
				moveType = "up";
			}

			if(leftMoveGo)
			{
				leftMoveGo.transform.eulerAngles = new Vector3(0,0,move_z);
			}

			if(rightMoveGo)
			{
				// Right fish keep their 180 degree y turn so they still face left while wobbling.
				rightMoveGo.transform.eulerAngles = new Vector3(0,180,move_z);
			}
		}
	}

	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound. Level 0 gives a right count of 1 or 2,
	/// level 1 gives 3 or 4, and higher levels give 5 or 6, while the left count runs from 1 to 10
	/// minus the right count. Every sum is therefore between 2 and 10, within the ten buttons; for
	/// example, a right count of 2 lets the left count be 1 to 8.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		leftNumArr = new int[m_maxTest];
		rightNumArr = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++)
		{
			if(m_currentLevel == 0)
			{
				rightNumArr[i] = Random.Range(1,3);
				leftNumArr[i] = Random.Range(1,11-rightNumArr[i]);
			}
			else if(m_currentLevel == 1)
			{
				rightNumArr[i] = Random.Range(3,5);
				leftNumArr[i] = Random.Range(1,11-rightNumArr[i]);
			}
			else
			{
				rightNumArr[i] = Random.Range(5,7);
				leftNumArr[i] = Random.Range(1,11-rightNumArr[i]);
			}
		}
	}
	void InitAllfont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
	}
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	/// <summary>
	/// Every object made here hangs under parentGo, so NewTest can remove a whole round with one
	/// Destroy. The child names "1", "2", ... are what the later Find and int.Parse calls rely on.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");
		// Resetting the flag here is what unblocks input after StartAnimation, which never clears
		// it itself.
		m_duringAnimation = false;
		move_z = 0;
		moveType = "up";
		isMove = false;
		parentGo = new GameObject("Parent");
		borderGo = new GameObject("Border");
		borderGo.transform.parent = parentGo.transform;
		GameObject upGo = Instantiate(Section_Prefab.transform.Find("Border").gameObject);
		upGo.name = "Up";
		upGo.transform.position = new Vector3(0f,1f,0f);
		upGo.transform.parent = borderGo.transform;
		GameObject downGo = Instantiate(Section_Prefab.transform.Find("Border").gameObject);
		downGo.name = "Down";
		downGo.transform.position = new Vector3(0f,-1f,0f);
		// The lower border is the upper one flipped about x and placed below the centre.
		downGo.transform.eulerAngles = new Vector3(180f,0f,0f);
		downGo.transform.parent = borderGo.transform;

		GameObject leftGo = new GameObject("LeftFish");
		leftGo.transform.parent = parentGo.transform;
		for(int i = 0; i < leftNumArr[m_currentTest]; i++)
		{
			GameObject fishGo = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
			fishGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
			fishGo.name = (i+1).ToString();

			fishGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;

			// Left fish fill a grid three wide, spreading left from x = -4.2 and down from y = 0
			// in 0.9 steps. Fish 5 (i = 4) sits at column 1, row 1, at (-5.1, -0.9).
			fishGo.transform.position = new Vector3(-4.2f - (i%3)*0.9f,0f - (i/3)*0.9f, 0f);
			fishGo.transform.parent = leftGo.transform;
		}
		GameObject rightGo = new GameObject("RightFish");
		rightGo.transform.parent = parentGo.transform;
		for(int i = 0; i < rightNumArr[m_currentTest]; i++)
		{
			GameObject fishGo = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
			fishGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
			fishGo.name = (i+1).ToString();
			// Right fish are turned 180 degrees about y and laid out the mirror way, spreading
			// right from x = 4.2.
			fishGo.transform.eulerAngles = new Vector3(0,180f,0);

			fishGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			fishGo.transform.position = new Vector3(4.2f + (i%3)*0.9f,0f - (i/3)*0.9f, 0f);
			fishGo.transform.parent = rightGo.transform;
		}

		buttonGo = new GameObject("FishButton");
		buttonGo.transform.parent = parentGo.transform;

		float distanceX = 0;
		float buttonW = 4.7f;
		float row = 5;
		float buttonW_per = buttonW/row;
		for(int i = 0; i < 10; i++)
		{
			GameObject fishGo = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
			// The ten buttons sit in two rows of five, 0.94 apart and centred on x = 0. Buttons i
			// = 0 to 4 sit at x = -1.88 to 1.88 with y = 0.6, and i = 5 to 9 repeat those x values
			// at y = -0.6.
			fishGo.transform.position = new Vector3(distanceX - buttonW_per*(row-1)/2+ (i%row)*buttonW_per, 0.6f - (i/5)*1.2f);
			// The collider gives each button a hit area for mouse events, and the name set below
			// is the number the button stands for.
			fishGo.AddComponent<BoxCollider2D>();
			fishGo.AddComponent<OnMouseAction>();
			fishGo.transform.parent = buttonGo.transform;
			fishGo.name = (i+1).ToString();
		}
	}

	/// <summary>
	/// Tablet flow works in two steps. Hovering a number highlights it, remembers it as
	/// m_confirmedResult and shows the confirm button. Pressing the confirm button then runs the
	/// click on that remembered number and hides the button again. A plain press on a number only
	/// remembers it.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if(sender != p_iOSConfirmButton) 
		{
			if(eventString == "enter") 
			{
				// Clears the highlight of the previous choice before lighting the new one.
				if(m_confirmedResult)
				{
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
				return;
			}
			
			if(eventString == "down") 
			{
				m_confirmedResult = sender; 
				return;
			}
			return;
		}
		if(sender == p_iOSConfirmButton)
		{
			if(eventString == "down")
			{
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
				return;
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) 
	{
		// Input is dropped before the base handling too, so nothing reacts while fish swim.
		if(m_duringAnimation) return;
		base.MouseActions(sender, eventString); 
		if(p_blocked) return;

		if(sender == p_redo)
		{
			if(eventString == "down")
			{
				RedoCurrentTest();
			}
		}

		// Status bar children get only the base handling above.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		if(ResourceManager.Instance.isTablet) 
		{
			iOSMouseActions(sender, eventString); return;
		}
		// On desktop, hovering highlights and pressing starts the round's animation. Releasing
		// does nothing, and any other event, such as leaving, clears the highlight.
		if(eventString == "enter") 
		{
			MouseEnter(sender);
			return;
		}
		
		if(eventString == "down") 
		{
			MouseDown(sender);
			return;
		}

		if(eventString == "up") 
		{
			return;
		}
		
		MouseExit(sender);
	}

	void MouseDown(GameObject sender)
	{
		StartCoroutine(StartAnimation(sender));
	}
	/// <summary>
	/// Hides the highlight for buttons 1 up to the sender's number, so sender names must parse as
	/// integers.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		m_isDown = false;
		for(int i = 1;i <= int.Parse(sender.name); i++)
		{
			buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// All highlights go off before buttons 1 to n come on, so moving from button 7 to button 3
	/// leaves only 1 to 3 lit.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		m_isDown = true;
		foreach(Transform go in buttonGo.transform)
		{
			go.Find("Enter").gameObject.SetActive(false);
		}
		for(int i = 1;i <= int.Parse(sender.name); i++)
		{
			buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sets m_duringAnimation and leaves it set. The flag is cleared only when BuildSectionUI runs
	/// for the next or repeated round.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender)
	{
		MouseExit(sender);

		m_duringAnimation = true;
		int s_num = int.Parse(sender.name);
		int left_num = leftNumArr[m_currentTest];
		int right_num = rightNumArr[m_currentTest];
		int middle_num = 0;
		int l_num = left_num + middle_num;

		GameObject leftFish = parentGo.transform.Find("LeftFish").gameObject;
		GameObject rightFish = parentGo.transform.Find("RightFish").gameObject;
		GameObject middleFish = null;

		// Buttons above the chosen number vanish, so fish still fill slots 1 to the sum but only
		// the chosen slots stay visible.
		for(int i = s_num+1;i <= 10;i++)
		{
			buttonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}

		// When the choice reaches past the left group, the slots the right fish will take are
		// turned to face the same way as those fish.
		if(s_num > l_num)
		{
			for(int i = l_num+1;i <= l_num + right_num;i++)
			{
				buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0,180f,0);
			}
		}

		yield return new WaitForSeconds(0.2f);
		List<GameObject> fishList = new List<GameObject>();
		// Fish move one at a time, the left group first, each into slot i. Each leg waits for its
		// tween by using distance divided by the tween speed of 5. For example, a fish at (-5.1,
		// -0.9) travels about 1.92 units to (-3.4, 0), so the coroutine waits about 0.38 s.
		for(int i = 1; i <= l_num + right_num; i++)
		{
			rightMoveGo = null;
			leftMoveGo = null;
			isMove = true;

			if(i <= left_num)
			{
				leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				Vector3 enter_p = new Vector3(-3.4f,0,0);
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5f;	
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				time = 0.3f - 0.02f;
				// The second leg moves only x, to -2, for a fixed 0.28 s before the fish heads for
				// its slot.
				iTween.MoveTo(leftMoveGo,iTween.Hash("x",-2f,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				time = Vector3.Distance(leftMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				isMove = false;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
				// A landed fish stops wobbling and is set upright; right fish keep their y turn
				// below.
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				fishList.Add(leftMoveGo);
			}
			else if(i > left_num && i <= l_num)
			{
				leftMoveGo = middleFish.transform.Find((i - left_num).ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				Vector3 enter_p = new Vector3(-3.4f,0,0);
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5f;	
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				time = 0.3f - 0.02f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("x",-2f,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				time = Vector3.Distance(leftMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				isMove = false;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				fishList.Add(leftMoveGo);
			}
			else
			{
				rightMoveGo = rightFish.transform.Find((i - l_num).ToString()).gameObject;
				rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				Vector3 enter_p = new Vector3(3.4f,0,0);
				float time = Vector3.Distance(rightMoveGo.transform.position,enter_p)/5f;
				iTween.MoveTo(rightMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				time = 0.3f - 0.02f;
				iTween.MoveTo(rightMoveGo,iTween.Hash("x",2,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				time = Vector3.Distance(rightMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5f;
				iTween.MoveTo(rightMoveGo,iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				isMove = false;
				rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
				rightMoveGo.transform.eulerAngles = new Vector3(0f,180f,0f);
				fishList.Add(rightMoveGo);
			}

		}
		yield return new WaitForSeconds(0.3f);

		// The outcome comes from comparing the chosen number with left plus right.
		if(l_num + right_num == s_num)
		{
			m_currentTestIsCorrect = true;
			// On a correct answer, the 56 points on each border switch to their yellow child, one
			// pair every 0.03 s, about 1.7 s in all.
			for(int i = 1;i <= 56; i++)
			{
				borderGo.transform.Find("Up/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
				borderGo.transform.Find("Up/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
				borderGo.transform.Find("Down/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
				borderGo.transform.Find("Down/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.03f);
			}
		}
		else if(s_num < l_num + right_num)
		{
			m_currentTestIsCorrect = false;
			// If the chosen number is too small, the extra fish are those from index s_num onward,
			// because fishList holds fish in slot order. With 3 left, 2 right and a choice of 4,
			// only the fifth fish blinks red twice.
			for(int i=s_num;i < fishList.Count;i++)
			{
				fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(1f, 7f / 255f, 36f / 255f , 1f);
				fishList[i].transform.Find("Enter").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			for(int i=s_num;i < fishList.Count;i++)
			{
				fishList[i].transform.Find("Enter").gameObject.SetActive(false);
			}

			yield return new WaitForSeconds(0.2f);
			for(int i=s_num;i < fishList.Count;i++)
			{
				fishList[i].transform.Find("Enter").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			for(int i=s_num;i < fishList.Count;i++)
			{
				fishList[i].transform.Find("Enter").gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.2f);
		}
		else
		{
			m_currentTestIsCorrect = false;
			// If the chosen number is too large, the empty slots from sum + 1 up to the choice
			// blink red twice. A sum of 5 with a choice of 7 blinks buttons 6 and 7.
			for(int i = l_num+right_num+1;i <=s_num;i++)
			{
				buttonGo.transform.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().color = new Vector4(1f, 7f / 255f, 36f / 255f , 1f);
				buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			for(int i = l_num+right_num+1;i <=s_num;i++)
			{
				buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
			}

			yield return new WaitForSeconds(0.2f);
			for(int i = l_num+right_num+1;i <=s_num;i++)
			{
				buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			for(int i = l_num+right_num+1;i <=s_num;i++)
			{
				buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.2f);
		}

		Finish();

		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// A correct answer advances m_currentTest and reports progress as a fraction of m_maxTest, so
	/// the first success gives 1/7, about 0.14. A wrong answer keeps the same round and moves the
	/// player to the left beacon.
	/// </summary>
	void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			p_player.transform.position = p_beaconRight.transform.position;
			float statusProgress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(statusProgress);
		}
		else
		{
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	/// <summary>
	/// The old round's tree is destroyed before BuildSectionUI creates one for m_currentTest, so
	/// the old buttons and fish do not remain beside the new ones.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		BuildSectionUI();
	}
	/// <summary>
	/// Rebuilds the same round, because m_currentTest is unchanged and the numbers come from the
	/// arrays drawn at start. Clicks during the animation are ignored. Any remembered tablet choice
	/// first loses its highlight, and the confirm button is hidden.
	/// </summary>
	void RedoCurrentTest()
	{
		if(m_duringAnimation) return;
		if(m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	void InitBarrier()
	{

	}
}
