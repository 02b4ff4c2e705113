/*
 * Runs a number-line rounding exercise in which each of eight tests shows a random decimal above a
 * row of seven integer ticks, and the player picks the tick the value rounds to. Start must load
 * the prefabs and generate every value before BuildSectionUI draws the current test. MouseActions
 * routes pointer events, and on tablets it waits for a confirm button before acting. MouseDown
 * grades the pick into m_currentTestIsCorrect and starts StartAnimation, which drops a red square
 * at the value's exact spot and shows it landing in or missing a bowl under the chosen tick.
 * Finish then reports the outcome to the base class, and NewTest destroys the test's objects and
 * rebuilds them.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;

public class RDNumberFunnelsManager : SectionManager 
{

	GameObject groundGo;
	GameObject upTextGo;
	GameObject numGo;
	GameObject redSquareGo;
	GameObject numButtonGo;
	GameObject clickButtonGo;
	/// <summary>
	/// Index of the tick whose label equals the integer part of the current value, so the value
	/// always lies between this tick and the next one.
	/// </summary>
	int positionNum;
	int m_maxTest = 8;
	/// <summary>
	/// One value per test, indexed by m_currentTest and filled once in InitGameVariables, so a redo
	/// shows the same number again.
	/// </summary>
	float[] numArr;

	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops all input. BuildSectionUI is where it is set back to false.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;

	GameObject GroundPrefab;
	GameObject UpTextPrefab;
	GameObject NumPrefab;
	GameObject RedSquarePrefab;
	GameObject YellowBowlPrefab;
	GameObject NumButtonPrefab;

	GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets, the object the player last hovered or pressed, which is acted on when the
	/// confirm button is pressed.
	/// </summary>
	GameObject m_confirmedResult;

	// Use this for initialization
	void Start () 
	{
		BuildCommonUI();
		// Prefabs must be loaded and numArr filled before BuildSectionUI runs, because it
		// instantiates the prefabs and reads numArr.
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	protected override void LoadAssetBundle()
	{
		GroundPrefab = p_assetBundle.LoadAsset<GameObject>("section4_Ground");
		UpTextPrefab = p_assetBundle.LoadAsset<GameObject>("section4_UpText");
		NumPrefab = p_assetBundle.LoadAsset<GameObject>("section4_Num");
		RedSquarePrefab = p_assetBundle.LoadAsset<GameObject>("section4_RedSquare");
		YellowBowlPrefab = p_assetBundle.LoadAsset<GameObject>("section4_YellowBowl");
		NumButtonPrefab = p_assetBundle.LoadAsset<GameObject>("section4_NumButton");
	}

	protected override void InitGameVariables()
	{
		// Random.Range with int arguments excludes the upper bound, so both parts below range over
		// 1 to 9. Level 0 gives one decimal digit (1.1 to 9.9), and other levels give three (1.001
		// to 9.999).
		m_currentLevel = GameController.Instance.currentLevel;	
		numArr = new float[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel == 0)
				numArr[i] = Random.Range(1,10) + Random.Range(1,10) / 10f;
			else
				numArr[i] = Random.Range(1,10) + Random.Range(1,1000) / 1000f;
		}
	}

	void InitAllfont()
	{
		
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{

	}

	protected override void BuildSectionUI()
	{
		p_player.transform.localPosition = new Vector3(-9, -2.79f, 0);
		p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 15;
		// Resets the shared scene for this section: the player sprite's position and draw order,
		// and the background sprite.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section2");

		m_duringAnimation = false;

		groundGo = Instantiate(GroundPrefab);
		// Dashed is the hover marker that MouseEnter slides along the line.
		groundGo.transform.Find("Dashed").gameObject.SetActive(true);
		numGo = Instantiate(NumPrefab);
		upTextGo = Instantiate(UpTextPrefab);

		numGo.transform.GetComponent<TextMesh>().text = numArr[m_currentTest].ToString();

		if ((int)numArr[m_currentTest] == 0)
			positionNum = 0;
		else
		{
			// Caps the exclusive upper bound at 6, so positionNum falls in 1 to min(integer part,
			// 5). This keeps the lowest label at zero or above and leaves tick positionNum+1
			// inside the seven ticks. For 3.7, num is 4 and positionNum is 1, 2 or 3.
			int num = (int)numArr[m_currentTest] + 1;
			if (num > 6)
				num = 6;

			positionNum = Random.Range(1, num);
		}

		int sftNum=0;

		for (int i = 0; i < 7; i++)
		{
			// Labels run upward from integer part minus positionNum. For 3.7 with positionNum 2,
			// the ticks read 1 to 7, tick 2 reads "3" and tick 3 reads "4".
			sftNum = (int)numArr[m_currentTest] - positionNum;

			groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = (sftNum + i).ToString();
		} 
	}

	void iOSMouseActions(GameObject sender, string eventString)
	{
		// Touch flow: hovering a candidate selects and highlights it and shows the confirm button.
		// A press on a candidate only records it, and a press on the confirm button commits the
		// recorded choice.
		if (sender != p_iOSConfirmButton)
		{
			if (eventString == "enter")
			{
				// Clears the highlight on the previous selection before moving it.
				if (m_confirmedResult)
					MouseExit(m_confirmedResult);

				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if (eventString == "down")
			{
				m_confirmedResult = sender;
			}
		}

		if (sender == p_iOSConfirmButton && eventString == "down")
		{
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Blocks every input, including redo, while an animation coroutine is running.
		if (m_duringAnimation)
			return;

		// The base class handles shared UI first and may set p_blocked. The redo check comes after
		// that, and status-bar objects are filtered out only after it.
		base.MouseActions (sender, eventString);

		if (p_blocked) return;

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		if(sender.transform.parent == p_statusBar.transform)
			return;

		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			if (eventString == "enter") MouseEnter(sender);
			else if (eventString == "down") MouseDown(sender);
			else MouseExit(sender);
		}
	}

	void MouseDown(GameObject sender)
	{
		// Only the tick objects under groundGo's NumberOfLine child count as answers. Clicks on
		// anything else are ignored.
		if (sender.transform.parent.parent == groundGo.transform)
		{
			
			// The label at positionNum equals the integer part, so a is the fractional part. For
			// 3.7, a is 0.7 and the correct tick is positionNum+1 (label "4"). For 3.2, it is tick
			// positionNum.
			float a = numArr[m_currentTest] - float.Parse(sender.transform.parent.Find(positionNum.ToString() + "/Num").GetComponent<TextMesh>().text);
			// The correct tick is taken from the tick's object name, not from its label text. A
			// fraction of exactly 0.5 counts as rounding up.
			if (a < 0.5f)
			{
				if (sender.name == positionNum.ToString())
				{			
					m_currentTestIsCorrect = true;
				}
				else
				{
					m_currentTestIsCorrect = false;
				}
			}
			else
			{
				if(sender.name == (positionNum + 1).ToString())
				{
					m_currentTestIsCorrect = true;
				}
				else
				{
					m_currentTestIsCorrect = false;
				}
			}

			groundGo.transform.Find("Dashed").gameObject.SetActive(false);
			StartCoroutine(StartAnimation(sender));
		}
	}

	void MouseExit(GameObject sender)
	{

	}

	void MouseEnter(GameObject sender)
	{
		// Moves the dashed marker horizontally under the hovered tick and keeps its height.
		if (sender.transform.parent.parent == groundGo.transform)
		{
			groundGo.transform.Find("Dashed").position = new Vector3(sender.transform.position.x, 
			                                                         groundGo.transform.Find("Dashed").position.y, 0);
		}
	}

	IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;

		// Builds a label-only copy of the number line: blue squares hidden, numbers recoloured,
		// colliders off. The copy rises to y = 0 to act as a scale above the ground.
		GameObject go = Instantiate(groundGo.transform.Find("NumberOfLine").gameObject);
		go.transform.position = groundGo.transform.Find("NumberOfLine").position;
		for (int i = 0; i < 7; i++)
		{
			go.transform.Find(i.ToString() + "/BlueSquare").gameObject.SetActive(false);
			go.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().color = new Vector4(0f / 255f, 92f / 255f, 143f / 255f, 255f / 255f);
			go.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}

		iTween.MoveTo(go, iTween.Hash("y", 0, "easeType", "Linear", "time", 1));
		yield return new WaitForSeconds(1);

		go.transform.parent = upTextGo.transform;
		GameObject go2 = Instantiate(numGo);
		numGo.transform.GetComponent<TextMesh>().color = Color.gray;
		go2.transform.parent = upTextGo.transform;
		go2.transform.position = numGo.transform.position;
		// Places the copied value between ticks positionNum and positionNum+1 in proportion to its
		// fractional part. With those ticks at x 0 and 2, the value 3.7 goes to x = 2 × 0.7 + 0 =
		// 1.4.
		iTween.MoveTo(go2, iTween.Hash("x", (go.transform.Find((positionNum + 1).ToString()).position.x - go.transform.Find(positionNum.ToString()).position.x) * (numArr[m_currentTest] - (int)numArr[m_currentTest])+ go.transform.Find(positionNum.ToString()).position.x, 
		                          "y", go.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, 
		                          "easeType", "Linear", "time", 0.5f));
		iTween.ScaleTo(go2, iTween.Hash("x", 0.7f, "y", 0.7f, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.6f);
		// Snaps the value to the exact end point after the tween, in case the tween stopped short.
		go2.transform.position = new Vector3((go.transform.Find((positionNum + 1).ToString()).position.x - go.transform.Find(positionNum.ToString()).position.x) * (numArr[m_currentTest] - (int)numArr[m_currentTest]) + go.transform.Find(positionNum.ToString()).position.x, 
		                                     go.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, 0);
		redSquareGo = Instantiate(RedSquarePrefab);
		// The red square starts just above the copied line, at the value's x position.
		redSquareGo.transform.position = new Vector3(go2.transform.position.x, go.transform.Find((positionNum + 1).ToString()).position.y + 0.06f, 0);
		
		for (int i = 0; i < 7; i++)
		{
			// Turns off the colliders on the real ticks, so no second answer can be clicked during
			// the animation.
			groundGo.transform.Find("NumberOfLine/" + i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		
		sender.transform.Find("BlueSquare").GetComponent<SpriteRenderer>().sortingOrder = 6;
		groundGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;
		

		GameObject yellowBowl = Instantiate(YellowBowlPrefab);
		yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = false;
		// The bowl sits under the clicked tick. Its collider stays off unless the answer is right,
		// so a wrong square can never rest in it.
		yellowBowl.transform.position = new Vector3(sender.transform.position.x, -2f, 0);

		if (m_currentTestIsCorrect)
		{
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = true;
			// On a correct answer, physics takes over for two seconds and the square falls into
			// the bowl. The physics parts are then removed and the square is straightened and
			// tweened onto the clicked tick's blue square.
			redSquareGo.AddComponent<Rigidbody2D>();
			redSquareGo.AddComponent<BoxCollider2D>();
			yield return new WaitForSeconds(2);
			Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
			redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = false;
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = false;
			redSquareGo.transform.eulerAngles = new Vector3(0, 0, 0);
			redSquareGo.transform.position = new Vector3(yellowBowl.transform.position.x, 	-1.98f, 0);
			
			iTween.MoveTo(redSquareGo, iTween.Hash("position", sender.transform.Find("BlueSquare").position, "easeType", "Linear", 
			                                       "time", 1));
			yield return new WaitForSeconds(0.5f);
			redSquareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
			yield return new WaitForSeconds(0.5f);
			Destroy(yellowBowl);

			yield return new WaitForSeconds(0.5f);
		}
		else
		{	
			// Wrong pick at the upper tick, with the square's right edge over the bowl's left
			// edge: the square lifts above the bowl, rolls off its left side and drops to the blue
			// square's height. The beacon marks where the square ends up.
			if (int.Parse(sender.name) == positionNum + 1 &&
			    redSquareGo.transform.position.x + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f > yellowBowl.transform.position.x - yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2f)
			{
				iTween.MoveTo(redSquareGo, iTween.Hash("y", yellowBowl.transform.position.y + yellowBowl.transform.GetComponent<Renderer>().bounds.size.y / 2f + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				iTween.RotateTo(redSquareGo, iTween.Hash("z", 180, "time", 2f));
				iTween.MoveTo(redSquareGo, iTween.Hash("x", yellowBowl.transform.position.x - yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2f - redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f, "easeType", "Linear", "time", 0.2f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(redSquareGo, iTween.Hash("y", sender.transform.Find("BlueSquare").position.y + sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 1.7f));
				yield return new WaitForSeconds(1.7f);
				p_beaconMiddle.transform.position = new Vector3(redSquareGo.transform.position.x, 0, 0);
			}
			else if (int.Parse(sender.name) == positionNum &&
			         redSquareGo.transform.position.x - redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f < yellowBowl.transform.position.x + yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2f)
			{
				iTween.MoveTo(redSquareGo, iTween.Hash("y", yellowBowl.transform.position.y + yellowBowl.transform.GetComponent<Renderer>().bounds.size.y / 2f + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				iTween.RotateTo(redSquareGo, iTween.Hash("z", -180, "time", 2f));
				iTween.MoveTo(redSquareGo, iTween.Hash("x", yellowBowl.transform.position.x + yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2f + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2f, "easeType", "Linear", "time", 0.2f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(redSquareGo, iTween.Hash("y", sender.transform.Find("BlueSquare").position.y + sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 1.7f));
				yield return new WaitForSeconds(1.7f);
				p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x, 0, 0);
			}
			else
			{
				// Any other wrong pick: the square drops straight to the blue square's height, and
				// the beacon goes to the smaller x of the square and the blue square.
				iTween.MoveTo(redSquareGo, iTween.Hash("y", sender.transform.Find("BlueSquare").position.y + sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y, "easeType", "Linear", "time", 1.5f));
				yield return new WaitForSeconds(1.5f);
				
				float xPos=0;
				if (sender.transform.Find("BlueSquare").position.x < redSquareGo.transform.position.x)
					xPos = sender.transform.Find("BlueSquare").position.x;
				else
					xPos = redSquareGo.transform.position.x;
				
				p_beaconMiddle.transform.position = new Vector3(xPos, 0, 0);
			}

			yield return new WaitForSeconds(0.5f);
			Destroy(yellowBowl);
		}

		// m_duringAnimation is not cleared here, so input stays blocked until BuildSectionUI runs
		// for the next test.
		Finish();
		yield return new WaitForSeconds(1);
	}
	

	IEnumerator ClickAnimation()
	{
		m_duringAnimation = true;

		for (int i = 0; i < 6; i++)
		{
			numGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		

		if (m_currentTestIsCorrect)
		{
			GameObject go = Instantiate(upTextGo.transform.Find("Num").gameObject);
			go.transform.position = upTextGo.transform.Find("Num").position;
			go.transform.GetComponent<TextMesh>().color = new Vector4(0f / 255f, 92f / 255f, 143f / 255f, 255f / 255f);
			
			iTween.ScaleTo(go, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "Linear", "time", 0.2f));
			yield return new WaitForSeconds(0.3f);
			numGo.transform.Find("SelectSprite").gameObject.SetActive(false);
			upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;
			Destroy(go);
			
			go = Instantiate(groundGo.transform.Find("NumberOfLine").gameObject);
			go.transform.position = groundGo.transform.Find("NumberOfLine").position;
			for (int i = 0; i < 7; i++)
			{
				go.transform.Find(i.ToString() + "/BlueSquare").gameObject.SetActive(false);
				go.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().color = new Vector4(0f / 255f, 92f / 255f, 143f / 255f, 255f / 255f);				
				go.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
			}
			
			iTween.MoveTo(go, iTween.Hash("y", 0, "easeType", "Linear", "time", 1));
			yield return new WaitForSeconds(1);
			
			go.transform.parent = upTextGo.transform;
			numGo.transform.Find((4 - m_currentTest).ToString()).GetComponent<MeshRenderer>().enabled = false;
			GameObject go2 = Instantiate(numGo);
			numGo.transform.GetComponent<TextMesh>().color = Color.gray;
			go2.transform.parent = upTextGo.transform;
			go2.transform.position = numGo.transform.position;
			iTween.MoveTo(go2, iTween.Hash("x", (go.transform.Find((positionNum + 1).ToString()).position.x - go.transform.Find(positionNum.ToString()).position.x) * 
			                          		((numArr[m_currentLevel] % (int)Mathf.Pow(10, 4 - m_currentTest)) / 
			                          		 Mathf.Pow(10, 4 - m_currentTest)) + 
			                          		 go.transform.Find(positionNum.ToString()).position.x, 
			                          "y", go.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, 
			                          "easeType", "Linear", "time", 0.5f));
			iTween.ScaleTo(go2, iTween.Hash("x", 0.7f, "y", 0.7f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.6f);
			go2.transform.position = new Vector3((go.transform.Find((positionNum + 1).ToString()).position.x - go.transform.Find(positionNum.ToString()).position.x) * 
			                              		((numArr[m_currentLevel] % (int)Mathf.Pow(10, 4 - m_currentTest)) / 
			                              		 Mathf.Pow(10, 4 - m_currentTest)) + 
			                              		 go.transform.Find(positionNum.ToString()).position.x, 
			                                     go.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, 0);
			redSquareGo = Instantiate(RedSquarePrefab);
			redSquareGo.transform.position = new Vector3(go2.transform.position.x, go.transform.Find((positionNum + 1).ToString()).position.y + 0.06f, 0);
			
			groundGo.transform.Find("Dashed").gameObject.SetActive(true);
			m_duringAnimation = false;
		}
		else
		{
			GameObject go = Instantiate(upTextGo.transform.Find("Num").gameObject);
			go.transform.position = upTextGo.transform.Find("Num").position;
			go.transform.GetComponent<TextMesh>().color = new Vector4(0f / 255f, 92f / 255f, 143f / 255f, 255f / 255f);
			
			iTween.ScaleTo(go, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "Linear", "time", 0.2f));
			yield return new WaitForSeconds(0.3f);
			upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;
			
			iTween.MoveTo(go, iTween.Hash("x", numGo.transform.position.x, 
			                              "y", numGo.transform.position.y - 0.8f, 
			                              "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			
			for (int i = 0; i < m_currentTest + 2; i++)
			{
				go.transform.GetComponent<TextMesh>().text = "  " + go.transform.GetComponent<TextMesh>().text;
			}
			
			yield return new WaitForSeconds(0.5f);
			go.transform.parent = groundGo.transform;
			groundGo.SetActive(true);
			groundGo.transform.Find("NumberOfLine").gameObject.SetActive(false);
			
			iTween.MoveTo(go, iTween.Hash("y", -4, "easeType", "Linear", "time", 1f));
			yield return new WaitForSeconds(1);

			Finish();
		}
	}

	void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the share of tests passed, for example 3 / 8 = 0.375 after the third
			// correct answer.
			float currentProgress = (float)m_currentTest / m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(currentProgress);
		}
		else
		{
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

	protected override void NewTest()
	{
		// The copied line and the copied value are parented to upTextGo, so destroying it removes
		// them too. The red square has no parent and is destroyed on its own.
		Destroy(groundGo);
		Destroy(redSquareGo);
		Destroy(upTextGo);
		Destroy(numGo);

		// Rebuilding picks a new positionNum, so the same value can appear with different tick
		// labels.
		BuildSectionUI();
	}

	void RedoCurrentTest()
	{
		// Guards a direct call while an animation runs, in addition to the check in MouseActions.
		if (m_duringAnimation) return;

		ChangeiOSConfirmButton(false);
		// Clears the previous grade before the rebuild, so the new test starts out marked as not
		// correct.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	void InitBarrier()
	{

	}
}
