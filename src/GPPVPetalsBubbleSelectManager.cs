/*
 * Runs a place-value counting exercise of seven tests. Each test draws a number for the current
 * level and lays out one item per unit of each digit on a 27-slot grid. The player types the
 * number on a keypad. Ok starts a chain of iTween completion callbacks (OkRefresh, SetAlpha,
 * StartLoopPetal, PetalMoveCentre, StartLine, RemoveLines, MoveText, SetTextColor) that checks one
 * place at a time, from the highest entered down to the ones. A match turns the digit green and
 * moves on; a mismatch fails the test through End and Finish. m_status names the place being
 * checked.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Vectrosity;

public class GPPVPetalsBubbleSelectManager : SectionManager
{
	#region Private Member Variables
	
	/// <summary>
	/// Number of tests in the section; InitGameVariables draws one target number per test, and
	/// Finish divides passed tests by it for the status bar.
	/// </summary>
	private int						m_maxTest				= 7;
	/// <summary>
	/// Index into m_randomPetal of the number on screen; only a correct answer advances it, so a
	/// failed test is replayed with the same number.
	/// </summary>
	private int						m_currentTest;
	/// <summary>
	/// True when the last finished test was answered correctly; BuildSectionUI and NewTest read it
	/// to choose between a fresh random layout and replaying the stored one.
	/// </summary>
	private bool					m_currentTestIsCorrect;
	/// <summary>
	/// Set when Ok starts the checking animation and cleared only at the end of NewTest, so
	/// MouseActions ignores every event in between.
	/// </summary>
	private bool					m_duringAnimation;
	private int						m_currentLevel;
	/// <summary>
	/// Target numbers, one per test, each non-zero, different from the one before it and with a
	/// digit sum of at most 27.
	/// </summary>
	private int[]					m_randomPetal;
	
	/// <summary>
	/// Keypad instance; its "Text" child holds four TextMesh slots (TextThousand, TextHundred,
	/// TextTen, TextOne) that act as a shift register of the typed digits.
	/// </summary>
	private GameObject				m_figureButton;
	/// <summary>
	/// Empty object created with each layout and destroyed in OkRefresh and NewTest.
	/// </summary>
	private GameObject				m_petalParent;
	/// <summary>
	/// Hint cloned from the keypad's Text object for the place being checked; created in StartLine
	/// and destroyed in SetTextColor or NewTest.
	/// </summary>
	private GameObject				m_tipsText;
	/// <summary>
	/// Digits currently typed, from 0 up to m_maxFigureClickNum.
	/// </summary>
	private int						m_figureClickNum;
	/// <summary>
	/// Longest answer the keypad accepts: 2 digits at level 0, 3 at level 1, 4 above that.
	/// </summary>
	private int						m_maxFigureClickNum;
	
	/// <summary>
	/// Grid slot of every item in build order (thousands, hundreds, tens, ones), so a replay puts
	/// each item back where it was.
	/// </summary>
	private List<Vector3>			m_petalPos				= new List<Vector3>();
	/// <summary>
	/// Z rotations of hundreds, tens and ones items in that order; thousands items are never
	/// rotated and store nothing here, so replay indexes for hundreds start at 0.
	/// </summary>
	private List<Vector3>			m_petalRotation			= new List<Vector3>();
	/// <summary>
	/// Place being checked, one of "Thousand", "Hundred", "Ten" or "One" once OkRefresh has run;
	/// the starting value matches none of these.
	/// </summary>
	private string					m_status				= "one";
	
	
	/// <summary>
	/// While true and the section isn't blocked, Update rebuilds the lines every frame.
	/// </summary>
	private bool					m_isDrawLine				= false;
	/// <summary>
	/// One list per place value: nursery items for thousands, bind items for hundreds, flower items
	/// for tens and petal items for ones, one object per unit of that digit.
	/// </summary>
	private List<GameObject>		m_composeThousandArray	= new List<GameObject>();
	private List<GameObject>		m_composeHundredArray	= new List<GameObject>();
	private List<GameObject>		m_composeTenArray		= new List<GameObject>();
	private List<GameObject>		m_composeOneArray		= new List<GameObject>();
	/// <summary>
	/// StartLine assigns one of the four group lists to this field, so it is then the same list
	/// object, and clearing either one clears both.
	/// </summary>
	private List<GameObject>		m_lineStartPos			= new List<GameObject>();
	/// <summary>
	/// Empty marker objects, one per item of the current group and in the same order; each line
	/// ends at its marker while iTween moves the marker towards the hint.
	/// </summary>
	private List<GameObject>		m_lineEndPos			= new List<GameObject>();
	/// <summary>
	/// The 27 grid slots built in InitGameVariables: three rows of seven and a fourth row of six.
	/// </summary>
	private List<Vector3> 			m_PosArray				= new List<Vector3>();
	
	#endregion
	
	#region Asset Bundle
	
	private GameObject				m_figureButtonPrefab;
	
	private GameObject				m_flowerBindPrefab;
	
	private GameObject				m_flowerPrefab;
	
	private GameObject				m_petalLPrefab;
	
	private GameObject				m_flowerNurseryPrefab;
	
	private GameObject				m_BK;
	
	#endregion
	
	/// <summary>
	/// Most recent line built by drawBundleLines; every line of the frame is also kept in ListLines
	/// so all can be destroyed together.
	/// </summary>
	private VectorLine 				line;
	private List<VectorLine>		ListLines					= new List<VectorLine>();
	/// <summary>
	/// Two-point buffer rewritten for each line in drawBundleLines.
	/// </summary>
	private Vector2[] 				linePoints 					= new Vector2[2] {Vector2.zero, Vector2.zero};
	
	//-----------------------------------
	// START
	//-----------------------------------
	void Start()
	{
		//Build common items and centre panel UI elements.
		BuildCommonUI();
		
		//Load asset bundle.
		LoadAssetBundle();
		
		//Init game variables.
		InitGameVariables();
		
		//Start at question 0.
		m_currentTest = 0;
		
		//Build active centre panel GameObjects.
		BuildSectionUI();
	}
	
	/// <summary>
	/// Redrawing each frame lets the lines follow the end markers while they tween; p_blocked
	/// pauses drawing without clearing the flag.
	/// </summary>
	void Update()
	{
		if (!p_blocked && m_isDrawLine)
		{
			drawBundleLines(m_lineStartPos, m_lineEndPos);
		}
	}
	
	/// <summary>
	/// Loads the prefabs and puts the default Chinese font and its material on the keypad prefab's
	/// four answer slots and ten key labels. Because these are set on the prefab, each keypad
	/// instantiated in BuildSectionUI carries them. This must run before InitGameVariables, which
	/// measures the FlowerBind prefab.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		//Load generic sprites.
		Font selFont = ResourceManager.Instance.defaultChineseFont;
		
		m_figureButtonPrefab = p_assetBundle.LoadAsset("FigureButton") as GameObject;
		
		m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().font = selFont;
		m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<MeshRenderer>().material = selFont.material;
		m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().font = selFont;
		m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<MeshRenderer>().material = selFont.material;
		m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().font = selFont;
		m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<MeshRenderer>().material = selFont.material;
		m_figureButtonPrefab.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().font = selFont;
		m_figureButtonPrefab.transform.Find("Text").Find("TextThousand").GetComponent<MeshRenderer>().material = selFont.material;
		// Keys are children of "Purple" named "0" to "9"; MouseDown uses the key's name as the
		// typed digit.
		for (int i = 0; i < 10; i++) 
		{
			m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = selFont;
			m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = selFont.material;
		}
		
		m_petalLPrefab = p_assetBundle.LoadAsset("PetalL") as GameObject;
		
		m_flowerBindPrefab = p_assetBundle.LoadAsset("FlowerBind") as GameObject;
		
		m_flowerPrefab = p_assetBundle.LoadAsset("Flower") as GameObject;
		
		m_flowerNurseryPrefab = p_assetBundle.LoadAsset("FlowerNursery") as GameObject;
		
		m_BK = p_assetBundle.LoadAsset("BK") as GameObject;
		
	}
	
	/// <summary>
	/// Draws the target numbers by rejection sampling, sets the keypad's digit limit from the level
	/// and builds the grid. The grid spacing depends on m_flowerBindPrefab, so LoadAssetBundle has
	/// to run first.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_randomPetal = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++) 
		{
			int tp = 0;
			//We want the petal number of the first group is a number group 
			//and may between 1 - 99.
			if (m_currentLevel == 0)
			{
				// The integer overload of Random.Range excludes its maximum, giving 1 to 99.
				tp = UnityEngine.Random.Range(1,100);
			}
			else if (m_currentLevel == 1) 
			{
				// Three digits of 0 to 9 each give 0 to 999; a draw of 0 is rejected below.
				tp = UnityEngine.Random.Range(0,10);
				tp = tp * 10 + UnityEngine.Random.Range(0,10);
				tp = tp * 10 + UnityEngine.Random.Range(0,10);
			}
			else if (m_currentLevel == 2) 
			{
				// A leading digit of 1 or 2 gives 1000 to 2999.
				tp = UnityEngine.Random.Range(1,3);
				tp = tp * 10 + UnityEngine.Random.Range(0,10);
				tp = tp * 10 + UnityEngine.Random.Range(0,10);
				tp = tp * 10 + UnityEngine.Random.Range(0,10);
			}
			else
			{
				// A leading digit of 0 to 4 gives 0 to 4999. One place chosen by k is then zeroed:
				// for example, 3456 with k = 1 keeps 3400 plus 6, giving 3406.
				tp = UnityEngine.Random.Range(0,5);
				tp = tp * 10 + UnityEngine.Random.Range(0,10);
				tp = tp * 10 + UnityEngine.Random.Range(0,10);
				tp = tp * 10 + UnityEngine.Random.Range(0,10);
				int k = UnityEngine.Random.Range(0,4);
				if (k == 0)
				{
					tp = (tp/10)*10;
				}
				else if (k == 1)
				{
					tp = (tp/100)*100 + tp%10;
				}
				else if (k == 2)
				{
					tp = (tp/1000)*1000 + tp%100;
				}
				else
				{
					tp = tp%1000;
				}
			}
			
			// The value is stored before it is tested; on rejection, stepping i back makes the
			// next pass overwrite this slot. The digit-sum limit exists because each unit of each
			// digit takes one of the 27 grid slots: 2999 sums to 29 and is redrawn.
			m_randomPetal[i] = tp;
			//We can't have the same numbers back-to-back in the same group.
			if (tp == 0 || (i > 0 && m_randomPetal[i-1] == m_randomPetal[i]) || tp/1000 + (tp%1000)/100 + (tp%100)/10 + tp%10 > 27)
			{
				i--;
			}
		}
		
		// The digit limit follows the widest number each level can draw: 99, 999, then 4999.
		if (m_currentLevel < 1)
		{
			m_maxFigureClickNum = 2;
		}
		else if(m_currentLevel < 2)
		{
			m_maxFigureClickNum = 3;
		}
		else
		{
			m_maxFigureClickNum = 4;
		}
		
		// Slots step right by 0.1 plus five thirds of the FlowerBind width and down by five thirds
		// of that width, starting at (-7, 2.5). If the width were 0.6, the steps would be 1.1
		// across and 1.0 down.
		for (int i = 0; i < 4; i++) 
		{
			for (int j = 0; j < 7; j++) 
			{
				// Bumping j skips column 0 of the last row only, which leaves 27 slots to match
				// the digit-sum limit.
				if (i == 3 && j == 0) 
				{
					j++;
				}
				m_PosArray.Add(new Vector3(-7 + (j * 0.1f + j * m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x / 3 * 5), 2.5f - i * m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x / 3 * 5, 0));
			}
		}
		
		// The first layout is random, because NewTest and BuildSectionUI treat true as a request
		// for a new layout.
		m_currentTestIsCorrect = true;
		
		// Replaces the scene Background's sprite with the one on the BK prefab.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	
	/// <summary>
	/// Creates the keypad and one item per unit of each digit of the current number. For 2305 this
	/// makes 2 nursery items, 3 bind items, no flower items and 5 petal items. For a new layout
	/// each item takes a random free slot, and its slot and rotation are recorded. On a replay each
	/// item reads them back by its offset in the stored lists.
	/// </summary>
	protected override void BuildSectionUI()
	{
		m_petalParent = new GameObject("Parent");
		
		m_figureButton = Instantiate(m_figureButtonPrefab);
		
		GameObject tp;
		
		// The slots are copied so that used ones can be removed, which keeps any two items from
		// sharing a slot.
		List<Vector3> tempPos = new List<Vector3>();
		for (int j = 0; j < m_PosArray.Count; j++) 
		{
			tempPos.Add(m_PosArray[j]);
		}
		
		for (int i = 0; i < m_randomPetal[m_currentTest] / 1000; i++) 
		{
			tp = Instantiate(m_flowerNurseryPrefab);
			tp.transform.Find("Colour").gameObject.SetActive(true);
			tp.transform.localScale = new Vector3(0.5f,0.5f,1);
			// New layout: take a random slot and record it. Replay: the thousands come first in
			// m_petalPos, so index i is used directly.
			if (m_currentTestIsCorrect) 
			{
				int k = UnityEngine.Random.Range(0,tempPos.Count);
				tp.transform.position = tempPos[k];
				
				m_petalPos.Add(tempPos[k]);
				tempPos.Remove(tempPos[k]);
			}
			else
			{
				tp.transform.position = m_petalPos[i];
			}
			
			m_composeThousandArray.Add(tp);
		}
		
		for (int i = 0; i < (m_randomPetal[m_currentTest] % 1000)/100; i++) 
		{
			tp = Instantiate(m_flowerBindPrefab);
			// These display copies lose their BoxCollider2D and OnMouseAction components; the
			// thousands items above keep theirs.
			Destroy(tp.GetComponent<BoxCollider2D>());
			Destroy(tp.GetComponent<OnMouseAction>());
			tp.transform.Find("Colour").gameObject.SetActive(true);
			tp.transform.localScale = new Vector3(0.4f,0.4f,1f);
			if (m_currentTestIsCorrect) 
			{
				int k = UnityEngine.Random.Range(0,tempPos.Count);
				tp.transform.position = tempPos[k];
				tp.transform.eulerAngles = new Vector3(0,0,UnityEngine.Random.Range(-30f,30f));
				
				m_petalRotation.Add(tp.transform.eulerAngles);
				
				m_petalPos.Add(tempPos[k]);
				tempPos.Remove(tempPos[k]);
				
			}
			else
			{
				// Hundreds follow the thousands in m_petalPos but start at 0 in m_petalRotation.
				// For 2305, the second hundreds item reads slot 1 + 2 = 3 and rotation 1.
				tp.transform.position = m_petalPos[i + m_composeThousandArray.Count];
				tp.transform.eulerAngles = m_petalRotation[i];
			}
			
			m_composeHundredArray.Add(tp);
		}
		
		for (int i = 0; i < (m_randomPetal[m_currentTest] % 100)/10; i++) 
		{
			tp = Instantiate(m_flowerPrefab);
			Destroy(tp.GetComponent<BoxCollider2D>());
			Destroy(tp.GetComponent<OnMouseAction>());
			tp.transform.Find("Colour").gameObject.SetActive(true);
			tp.transform.localScale = new Vector3(0.4f,0.4f,1f);
			if (m_currentTestIsCorrect) 
			{
				int k = UnityEngine.Random.Range(0,tempPos.Count);
				tp.transform.position = tempPos[k];
				tp.transform.eulerAngles = new Vector3(0,0,UnityEngine.Random.Range(-90f,90f));
				
				m_petalRotation.Add(tp.transform.eulerAngles);
				
				m_petalPos.Add(tempPos[k]);
				tempPos.Remove(tempPos[k]);
				
			}
			else
			{
				// Tens come after thousands and hundreds in the positions, but only after hundreds
				// in the rotations.
				tp.transform.position = m_petalPos[i + m_composeHundredArray.Count + m_composeThousandArray.Count];
				tp.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count];
			}
			
			m_composeTenArray.Add(tp);
		}
		
		for (int i = 0; i < m_randomPetal[m_currentTest] % 10; i++) 
		{
			tp = Instantiate(m_petalLPrefab);
			Destroy(tp.GetComponent<BoxCollider2D>());
			Destroy(tp.GetComponent<OnMouseAction>());
			tp.transform.Find("Colour").gameObject.SetActive(true);
			tp.transform.localScale = new Vector3(0.4f,0.4f,1f);
			if (m_currentTestIsCorrect) 
			{
				int k = UnityEngine.Random.Range(0,tempPos.Count);
				tp.transform.position = tempPos[k];
				tp.transform.eulerAngles = new Vector3(0,0,UnityEngine.Random.Range(-90f,90f));
				
				m_petalRotation.Add(tp.transform.eulerAngles);
				
				m_petalPos.Add(tempPos[k]);
				tempPos.Remove(tempPos[k]);
			}
			else
			{
				// Ones come last in both lists.
				tp.transform.position = m_petalPos[i + m_composeHundredArray.Count + m_composeTenArray.Count + m_composeThousandArray.Count];
				tp.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count + m_composeTenArray.Count];
			}
			
			m_composeOneArray.Add(tp);
		}
		
		// Resets the digit count to match the newly instantiated keypad.
		m_figureClickNum = 0;
		
		// The player avatar is shrunk and put in the bottom-left corner on every build.
		p_player.transform.localScale = new Vector3(0.7f,0.7f,1f);
		p_player.transform.position = new Vector3(-6.5f,-4.5f,0);
		
	}
	
	/// <summary>
	/// On tablets, the object that was pressed and highlighted but not yet released; a click fires
	/// only when "up" arrives while this is set.
	/// </summary>
	private GameObject		m_iosClickObj;
	/// <summary>
	/// Ignores all input during the checking animation, lets the base handle the event, handles
	/// Redo, and then routes keypad presses differently for touch and mouse.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
			return;
		
		base.MouseActions(sender, eventString);
		
		if (p_blocked)
			return;
		
		// Redo acts on press.
		if (sender == p_redo)
		{
			if (eventString == "down") 
			{
				RedoCurrentTest();
			}
		}
		
		// Status bar objects get no highlight or keypad handling here.
		if (sender.transform.parent == p_statusBar.transform)
			return;

		// Touch has no hover, so "down" highlights and remembers the object. "Up" then clicks the
		// remembered object wherever the release happens, while "exit" from that object cancels
		// it.
		if (ResourceManager.Instance.isTablet) 
		{
			if (eventString == "down") {
				if(m_iosClickObj)
				{
					MouseExit(m_iosClickObj);
				}
				m_iosClickObj = sender;
				
				MouseEnter(sender);
			}
			if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) 
			{
				MouseExit(sender);
				m_iosClickObj = null;
			}
			
			if (eventString == "up" && m_iosClickObj) 
			{
				MouseExit(m_iosClickObj);
				MouseDown(m_iosClickObj);
				
				m_iosClickObj = null;
			}
		}
		else 
		{
			// With a mouse, hover toggles the "Enter" highlight and a press acts at once.
			if (eventString == "enter")
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
			if (eventString == "exit")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
			}
			if (eventString == "down") 
			{
				MouseDown(sender);
			}
		}
	}
	
	private void MouseEnter (GameObject sender) 
	{
		sender.transform.Find("Enter").gameObject.SetActive(true);
	}
	
	private void MouseExit (GameObject sender) 
	{
		sender.transform.Find("Enter").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Handles the three kinds of key. Return deletes the last digit, Ok starts the check, and a
	/// digit key shifts the typed text left and appends the new digit.
	/// </summary>
	private void MouseDown (GameObject sender) 
	{
		if (m_figureClickNum <= m_maxFigureClickNum) 
		{
			// Return shifts right: one takes ten, ten takes hundred, and hundred takes the
			// thousands text before its comma. For example, "2, " "3" "0" "5" becomes "2" "3" "0",
			// with the thousands slot emptied.
			if (sender.name == "Return") 
			{
				if (m_figureClickNum > 0) 
				{
					m_figureClickNum--;
					m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
					m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
					if (m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != String.Empty) 
					{
						// Splitting on the comma drops the ", " suffix that was added when the
						// digit moved into the thousands slot.
						string[] tempString = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text.Split(","[0]);
						m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = tempString[0];
					}
					else
					{
						m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text;
					}
					m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = String.Empty;
				}
			}
			else if (sender.name == "Ok") 
			{
				// Ok with nothing typed does nothing.
				if (m_figureClickNum > 0) 
				{
					// Input stays locked from here until NewTest has rebuilt the scene.
					m_duringAnimation = true;
					m_figureButton.transform.Find("Purple").gameObject.SetActive(false);
					// Places that have items but no typed digit get a zero, so MoveText has a
					// digit to compare there. For 45 typed as "4", the ten becomes "0" and fails
					// against a hint of "4". The ones slot needs no fill, because any typed digit
					// sets it.
					if(m_composeThousandArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text == String.Empty)
					{
						m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = "0,";
					}
					if(m_composeHundredArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == String.Empty)
					{
						m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
					}
					if(m_composeTenArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == String.Empty)
					{
						m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
					}
					
					// Slides the answer text to x = 0 over 0.5 s; OkRefresh runs when it arrives.
					iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject, 
						iTween.Hash("x", 0,
						"easeType", "linear", 
						"time", 0.5,
						"oncomplete", "OkRefresh",
						"onCompleteTarget", gameObject));
				}
			}
			else if (m_figureClickNum < m_maxFigureClickNum) 
			{
				// A leading zero is ignored.
				if (m_figureClickNum == 0 && sender.name == "0") 
				{
					return;
				}
				m_figureClickNum++;
				// Each slot takes the one to its right; a digit entering the thousands slot gets
				// ", " appended. Typing 2, 3, 0, 5 ends with "2, ", "3", "0", "5". This is the
				// same form StartLine writes into the thousands hint, so the text comparison in
				// MoveText can match.
				m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
				if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != String.Empty) 
				{
					m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text + ", ";
				}
				m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
				m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
				m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
			}
		}
		
	}
	
	/// <summary>
	/// Marking the test as not correct makes NewTest keep the stored slots, so the same number is
	/// rebuilt in the same layout.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Destroys the hint, parent, keypad and every item, then rebuilds through BuildSectionUI.
	/// After a failure, m_currentTest is unchanged and the slots are kept, so the player retries
	/// the same number in the same layout.
	/// </summary>
	protected override void NewTest()
	{
		if (m_tipsText) 
		{
			Destroy(m_tipsText);
		}
		if (m_petalParent) 
		{
			Destroy(m_petalParent);
		}
		
		if (m_figureButton) 
		{
			Destroy(m_figureButton);
		}
		for (int i = 0; i < m_composeHundredArray.Count; i++) 
		{
			Destroy(m_composeHundredArray[i]);
		}
		
		for (int i = 0; i < m_composeTenArray.Count; i++) 
		{
			Destroy(m_composeTenArray[i]);
		}
		
		for (int i = 0; i < m_composeOneArray.Count; i++) 
		{
			Destroy(m_composeOneArray[i]);
		}
		
		for (int i = 0; i < m_composeThousandArray.Count; i++) 
		{
			Destroy(m_composeThousandArray[i]);
		}
		
		// Stored slots and rotations are cleared only after a correct test, so the next build
		// draws a new random layout.
		if (m_currentTestIsCorrect) 
		{
			m_petalPos.Clear();
			m_petalRotation.Clear();
		}
		
		m_composeHundredArray.Clear();
		
		m_composeTenArray.Clear();
		
		m_composeOneArray.Clear();
		
		m_composeThousandArray.Clear();
		
		BuildSectionUI();
		// Input is re-enabled only once the new scene exists.
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Moves p_beaconMiddle to the origin before the base failure animation runs.
	/// </summary>
	private void UpdatePlayerOnFailure() 
	{
		p_beaconMiddle.transform.position = new Vector3(0f, 0f, 0f);
		base.UpdatePlayerOnFailure();
	}
	
	
	private void Finish()
	{
		//Progress to next test.
		if (m_currentTestIsCorrect)
		{
			// Advancing before the ratio is computed counts this test; after the third pass the
			// bar gets 3 / 7 ≈ 0.43.
			m_currentTest++;
			
			//Calculate progress.
			float percentComplete = (float) m_currentTest / (float) m_maxTest;
			//Progress animations.
			base.UpdatePlayerOnSuccess();
			//Progress status bar and continue.
			//Param: percent from 0.00f to 1.00f
			base.UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			//Player failure animations.
			UpdatePlayerOnFailure();
			//Player failure and replay.
			base.UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Starts the check at the highest non-empty answer slot, after Ok's zero fill. For 2305 typed
	/// as "235", the thousands slot becomes "0,", so checking starts at thousands and fails there.
	/// </summary>
	private void OkRefresh()
	{
		if (m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != String.Empty)
		{
			m_status = "Thousand";
		}
		else if(m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != String.Empty)
		{
			m_status = "Hundred";
		}
		else if(m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text != String.Empty)
		{
			m_status = "Ten";
		}
		else
		{
			m_status = "One";
		}
		// The layout parent is no longer needed once checking begins.
		Destroy(m_petalParent);
		SetAlpha();
	}
	
	/// <summary>
	/// Dims the groups below the starting place to half alpha; the starting group and any above it
	/// keep full alpha. The "One" case needs no branch, because StartLoopPetal sets the active
	/// group to full alpha anyway.
	/// </summary>
	private void SetAlpha()
	{
		if (m_status == "Thousand") 
		{
			for (int i = 0; i < m_composeHundredArray.Count; i++) 
			{
				m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
				m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
			}
			
			for (int i = 0; i < m_composeTenArray.Count; i++) 
			{
				m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
				m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
			}
			
			for (int i = 0; i < m_composeOneArray.Count; i++) 
			{
				m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
				m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
			}
		}
		else if(m_status == "Hundred")
		{
			for (int i = 0; i < m_composeHundredArray.Count; i++) 
			{
				m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
				m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			}
			for (int i = 0; i < m_composeTenArray.Count; i++) 
			{
				m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
				m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
			}
			
			for (int i = 0; i < m_composeOneArray.Count; i++) 
			{
				m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
				m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
			}
		}
		else if(m_status == "Ten")
		{
			for (int i = 0; i < m_composeTenArray.Count; i++) 
			{
				m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
				m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
			}
			
			for (int i = 0; i < m_composeOneArray.Count; i++) 
			{
				m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
				m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
			}
		}
		StartLoopPetal();
	}
	
	/// <summary>
	/// Runs once for the starting place, then again from SetTextColor for each lower place. It
	/// restores the place's group to full alpha and lines it up at the centre with a spacing for
	/// that group. Thousands use the item width plus 0.2, or 1.5 when there are none.
	/// </summary>
	private void StartLoopPetal()
	{
		if (m_status == "Thousand") 
		{
			if (m_composeThousandArray.Count > 0)
			{
				PetalMoveCentre(m_composeThousandArray, m_composeThousandArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.x + 0.2f);
			}
			else
			{
				PetalMoveCentre(m_composeThousandArray, 1.5f);
			}
		}
		else if(m_status == "Hundred")
		{
			for (int i = 0; i < m_composeHundredArray.Count; i++) 
			{
				m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
				m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
			}
			PetalMoveCentre(m_composeHundredArray, 1.5f);
		}
		else if(m_status == "Ten")
		{
			for (int i = 0; i < m_composeTenArray.Count; i++) 
			{
				m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
				m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
			}
			
			PetalMoveCentre(m_composeTenArray, 1.4f);
		}
		else if(m_status == "One")
		{
			for (int i = 0; i < m_composeOneArray.Count; i++) 
			{
				m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
				m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1f);
			}
			
			PetalMoveCentre(m_composeOneArray, 0.7f);
		}
	}
	
	/// <summary>
	/// Centres the row on x = 0. With 3 items at spacing 1.4, startPos is -1.4 and the targets are
	/// -1.4, 0 and 1.4. Hundreds also shrink to 0.32, and all items rotate back to 0. An empty
	/// group moves nothing, but StartLine is still scheduled.
	/// </summary>
	private void PetalMoveCentre (List<GameObject> temp, float distance)
	{
		float startPos = 0-(temp.Count - 1) * distance / 2;
		for (int i = 0; i < temp.Count; i++) 
		{
			if (m_status == "Hundred") 
			{
				iTween.ScaleTo(temp[i], 
					iTween.Hash("x", 0.32,
					"y", 0.32f,
					"easeType", "linear", 
					"time", 0.5));
			}
			iTween.MoveTo(temp[i], 
					iTween.Hash("x", startPos + i * (distance),
					"y", 0f,
					"easeType", "linear", 
					"time", 0.5));
			iTween.RotateTo(temp[i], 
				iTween.Hash("z", 0,
				"easeType", "linear", 
				"time", 0.5));
		}
		// A tween on this object with only a time serves as a 0.5 s delay before StartLine.
		iTween.MoveTo(gameObject, 
			iTween.Hash("time", 0.5,
			"oncomplete", "StartLine",
			"onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Shows a hint with the place's item count, zeros below it and blanks above, all fully
	/// transparent at first. For 2 thousands items the hint reads "2, " "0" "0" "0". It then draws
	/// lines from the items to the hint, reveals the hint and after a further second hands over to
	/// RemoveLines.
	/// </summary>
	private IEnumerator StartLine()
	{
		if (m_status == "Thousand")
		{
			m_tipsText = GameObject.Instantiate(m_figureButton.transform.Find("Text").gameObject);
			m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = m_composeThousandArray.Count + ", ";
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color(0,0,1,0);
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0,0,1,0);
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0,0,1,0);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0,0,1,0);
			
			// From here m_lineStartPos and m_composeThousandArray are the same list.
			m_lineStartPos = m_composeThousandArray;
			for (int i = 0; i < m_lineStartPos.Count; i++) 
			{
				// Thousands and hundreds markers start half an item height above the item, ones
				// markers a full height above and tens markers at the item. drawBundleLines uses
				// the same offsets, so each line starts with zero length at its marker.
				GameObject tp = new GameObject("EndPos" + i);
				float X1 = 0;
				float Y1 = 0;
				
				Y1 = m_composeThousandArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y/2;
				
				tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x + X1, m_lineStartPos[i].transform.position.y + Y1, 0);
				m_lineEndPos.Add(tp);
			}
		}
		if (m_status == "Hundred")
		{
			m_tipsText = GameObject.Instantiate(m_figureButton.transform.Find("Text").gameObject);
			m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = String.Empty;
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0,0,1,0);
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0,0,1,0);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0,0,1,0);
			
			m_lineStartPos = m_composeHundredArray;
			for (int i = 0; i < m_lineStartPos.Count; i++) 
			{
				GameObject tp = new GameObject("EndPos" + i);
				float Y1 = 0;
				
				Y1 = m_composeHundredArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y/2;
				
				tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x, m_lineStartPos[i].transform.position.y + Y1, 0);
				
				m_lineEndPos.Add(tp);
			}
		}
		if (m_status == "Ten")
		{
			m_tipsText = GameObject.Instantiate(m_figureButton.transform.Find("Text").gameObject);
			m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = String.Empty;
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = String.Empty;
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0,0,1,0);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0,0,1,0);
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
			m_tipsText = GameObject.Instantiate(m_figureButton.transform.Find("Text").gameObject);
			m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = String.Empty;
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = String.Empty;
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = String.Empty;
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0,0,1,0);
			
			m_lineStartPos = m_composeOneArray;
			
			for (int i = 0; i < m_lineStartPos.Count; i++) 
			{
				GameObject tp = new GameObject("EndPos" + i);
				
				float X1 = 0;
				float Y1 = 0;
				
				Y1 = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y;
				
				tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x + X1, m_lineStartPos[i].transform.position.y + Y1, 0);
				
				m_lineEndPos.Add(tp);
			}
		}
		// An empty group, such as zero tens, skips the lines and the 0.5 s wait and goes straight
		// to the reveal.
		if(m_lineEndPos.Count > 0)
		{
			m_isDrawLine = true;
			for (int i = 0; i < m_lineEndPos.Count; i++) 
			{
				if (m_status == "One") 
				{
					// Ones lines converge just left of TextOne, and the other places converge
					// under TextTen, 0.5 below the hint.
					iTween.MoveTo(m_lineEndPos[i], 
						iTween.Hash("x", m_tipsText.transform.Find("TextOne").position.x - 0.15f,
						"y", m_tipsText.transform.position.y - 0.5f,
						"easeType", "linear", 
						"time", 0.8));
				}
				else
				{
					iTween.MoveTo(m_lineEndPos[i], 
						iTween.Hash("x", m_tipsText.transform.Find("TextTen").position.x,
						"y", m_tipsText.transform.position.y - 0.5f,
						"easeType", "linear", 
						"time", 0.8));
				}
			}
			// The hint is revealed 0.5 s into the 0.8 s marker move.
			yield return new WaitForSeconds(0.5f);
		}
		
		// The checked digit is shown in full-opacity blue and the lower zeros at half opacity.
		if (m_status == "Thousand") 
		{
			m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color32(7,120,229,255);
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7,120,229,127);
			
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7,120,229,127);
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7,120,229,127);
		}
		if (m_status == "Hundred")
		{
			m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7,120,229,255);
			
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7,120,229,127);
			
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7,120,229,127);
		}
		if (m_status == "Ten") 
		{
			m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7,120,229,255);
			
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7,120,229,127);
		}
		if (m_status == "One") 
		{
			m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7,120,229,255);
		}
		
		
		// The lines stay for one more second before RemoveLines.
		yield return new WaitForSeconds(1f);
		
		RemoveLines();
		
	}
	
	/// <summary>
	/// Stops drawing and destroys the lines, the checked group's items and their markers. Index i
	/// is valid for m_lineEndPos because StartLine made one marker per item. It then lowers the
	/// hint to 0.8 below the answer text and hands over to MoveText.
	/// </summary>
	private void RemoveLines()
	{
		m_isDrawLine = false;
		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		switch (m_status) 
		{
		case "Thousand":
			for (int i = 0; i < m_composeThousandArray.Count; i++) 
			{
				Destroy(m_composeThousandArray[i]);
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
		}
		
		// m_lineStartPos is the group list already cleared above; the destroyed markers stay in
		// m_lineEndPos until this clear.
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		iTween.MoveTo(m_tipsText, 
			iTween.Hash("y", m_figureButton.transform.Find("Text").transform.position.y - 0.8f,
			"easeType", "linear", 
			"time", 0.5,
			"oncomplete", "MoveText",
			"onCompleteTarget", gameObject));
		
	}
	
	/// <summary>
	/// Compares the hint's digit with the typed digit as text. A match lifts the hint digit to the
	/// answer's height over 0.2 s and calls SetTextColor. A mismatch turns the hint red, drops it
	/// to y = -5 and calls End. The thousands hint "2, " equals a typed "2, " but not the zero fill
	/// "0,".
	/// </summary>
	private void MoveText()
	{
		switch (m_status) 
		{
			case "Thousand":
				if (m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_tipsText.transform.Find("TextThousand").gameObject, 
						iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextThousand").transform.position.y,
						"easeType", "linear", 
						"time", 0.2,
						"oncomplete", "SetTextColor",
						"onCompleteTarget", gameObject));
				}
				else
				{
					m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = Color.red;
					m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
					m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
					m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
					iTween.MoveTo(m_tipsText, 
						iTween.Hash("y", -5f,
						"easeType", "linear", 
						"time", 0.5,
						"oncomplete", "End",
						"onCompleteTarget", gameObject));
				}
				break;
			case "Hundred":
				if (m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_tipsText.transform.Find("TextHundred").gameObject, 
						iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextHundred").transform.position.y,
						"easeType", "linear", 
						"time", 0.2,
						"oncomplete", "SetTextColor",
						"onCompleteTarget", gameObject));
				}
				else
				{
					m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
					m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
					m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
					iTween.MoveTo(m_tipsText, 
						iTween.Hash("y", -5f,
						"easeType", "linear", 
						"time", 0.5,
						"oncomplete", "End",
						"onCompleteTarget", gameObject));
				}
				break;
			case "Ten":
				if (m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_tipsText.transform.Find("TextTen").gameObject, 
						iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextTen").transform.position.y,
						"easeType", "linear", 
						"time", 0.2,
						"oncomplete", "SetTextColor",
						"onCompleteTarget", gameObject));
				}
				else
				{
					m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
					m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
					iTween.MoveTo(m_tipsText, 
						iTween.Hash("y", -5f,
						"easeType", "linear", 
						"time", 0.5,
						"oncomplete", "End",
						"onCompleteTarget", gameObject));
				}
				break;
		case "One":
				if (m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(m_tipsText.transform.Find("TextOne").gameObject, 
						iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextOne").transform.position.y,
						"easeType", "linear", 
						"time", 0.2,
						"oncomplete", "SetTextColor",
						"onCompleteTarget", gameObject));
				}
				else
				{
					m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
					iTween.MoveTo(m_tipsText, 
						iTween.Hash("y", -5f,
						"easeType", "linear", 
						"time", 0.5,
						"oncomplete", "End",
						"onCompleteTarget", gameObject));
				}
				break;
		}
	}
	
	/// <summary>
	/// Failure path: the test is marked wrong, so Finish plays the failure feedback and NewTest
	/// later replays the same number and layout.
	/// </summary>
	private void End()
	{
		m_currentTestIsCorrect = false;
		Finish();
	}
	
	/// <summary>
	/// Colours the matched digit green, removes the hint and steps to the next lower place after a
	/// 0.5 s delay. It calls StartLoopPetal rather than SetAlpha, so the remaining groups stay
	/// dimmed until their turn. A match at "One" completes the test as correct.
	/// </summary>
	private void SetTextColor()
	{
		switch (m_status) 
		{
			case "Thousand":
				m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0, 1);
				Destroy(m_tipsText);
				m_status = "Hundred";
				iTween.MoveTo(gameObject, 
					iTween.Hash("time", 0.5,
					"oncomplete", "StartLoopPetal",
					"onCompleteTarget", gameObject));
				break;
			case "Hundred":
				m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0, 1);
				Destroy(m_tipsText);
				m_status = "Ten";
				iTween.MoveTo(gameObject, 
					iTween.Hash("time", 0.5,
					"oncomplete", "StartLoopPetal",
					"onCompleteTarget", gameObject));
				break;
			case "Ten":
				m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0, 1);
				Destroy(m_tipsText);
				m_status = "One";
				iTween.MoveTo(gameObject, 
					iTween.Hash("time", 0.5,
					"oncomplete", "StartLoopPetal",
					"onCompleteTarget", gameObject));
				break;
			case "One":
				m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().color = new Color(0f, 0.5f, 0, 1);
				Destroy(m_tipsText);
				m_currentTestIsCorrect = true;
				Finish();
				break;
		}
	}
	
	/// <summary>
	/// Destroys and rebuilds every line each frame from each item to its marker, so the lines
	/// stretch as the markers move. The start offsets mirror the marker offsets used in StartLine.
	/// The index 0 reads are reached only while m_isDrawLine is set, which StartLine does only when
	/// the group has items.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd) 
	{
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		float X1 = 0;
		float Y1 = 0;
		
		if (m_status == "One" && m_composeOneArray.Count > 0)
		{
			Y1 = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y;
		}
		
		float X2 = 0;
		float Y2 = 0;
		
		if (m_status == "Thousand")
		{
			Y2 = m_composeThousandArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y/2;
		}
		if (m_status == "Hundred")
		{
			Y2 = m_composeHundredArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y/2;
		}
		
		// tempStart and tempEnd have equal length, because StartLine made one marker per item.
		for (int i = 0; i < tempStart.Count; i++) 
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + X1 + X2, tempStart[i].transform.position.y + Y1 + Y2);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y);
			
			// Each line is 0.05 wide and uses the section's default material.
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			
			line.SetColor(new Color32(7,120,229,255));
			line.Draw();
			ListLines.Add(line);
		}
		
		// On the first call, the VectorCanvas is switched to world space with sorting order 15;
		// later calls find order 15 already set and skip this.
		if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15) 
		{
			GameObject tempObj = GameObject.Find ("VectorCanvas");
			tempObj.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			tempObj.GetComponent<Canvas> ().sortingOrder = 15;
		}
	}
}
