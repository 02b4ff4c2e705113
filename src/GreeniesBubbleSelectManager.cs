/*
 * Runs a seven-question place-value exercise: each question is a number from 0 to 999 that the
 * player builds out of hundreds, tens and ones mushroom columns. An animation then splits the
 * number into place values and checks each column in turn. At level 0 the number is shown and the
 * player picks a count in each column by clicking its items. At other levels the columns are
 * preset from a random number and the player types the number on a three-slot keyboard.
 * MouseActions routes input to MouseEnter, MouseDown and MouseExit, through iOSMouseActions on
 * tablets; the third pick or third typed digit starts StartAnimation, which ends in Finish, and
 * the objects made for a question sit under parentGo so NewTest can destroy and rebuild them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Inherits p_assetBundle, p_player, p_beaconMiddle, p_redo, p_statusBar, p_blocked,
/// p_iOSConfirmButton and the success and failure updates; this class supplies the question UI, the
/// input handling and the checking animation.
/// </summary>
public class GreeniesBubbleSelectManager : SectionManager {


	#region FIELDS

	//Custom Fields
	private bool _isHundreds=false;
	/// <summary>
	/// _isHundreds, _isTens and _isOnes turn true once a count is picked in that column; MouseEnter
	/// then stops clearing that column's highlight, so a chosen stack stays lit while other columns
	/// are hovered. NewTest clears them.
	/// </summary>
	private bool _isTens=false;
	private bool _isOnes=false;

	/// <summary>
	/// Counts picked per column, 0 to 9: a child named "k" stands for k+1 items and the child named
	/// "Zero" for none, so clicking tens child "3" gives _tensNum 4. StartAnimation compares them
	/// with the target digits.
	/// </summary>
	private int _hundredsNum=0;
	private int _tensNum=0;
	private int _onesNum=0;
	/// <summary>
	/// Has two uses. At level 0 it counts column picks, and reaching 3 starts the check. At other
	/// levels BuildSectionUI sets it to -3 so the three simulated picks bring it back to 0 without
	/// hitting 3; it then counts typed digits from 0 to 3 and steps back on Back.
	/// </summary>
	private int _clickNum=0;
	/// <summary>
	/// Per-question column instances; the mouse handlers compare a child's parent with these
	/// references to tell which column was clicked.
	/// </summary>
	private GameObject hundredsGo=null;
	private GameObject tensGo=null;
	private GameObject onesGo=null;
	/// <summary>
	/// Tag showing the value of the hovered stack, e.g. 300 for hundreds child "2"; MouseEnter
	/// shows and places it, MouseDown hides it.
	/// </summary>
	private GameObject numBorderGo=null;
	private GameObject numberGo=null;
	/// <summary>
	/// Root of the question's objects; destroying it in NewTest removes them together.
	/// </summary>
	private GameObject parentGo=null;
	/// <summary>
	/// At level 0 this holds an inactive KeyboardNum copy, giving the keyboardGo.transform
	/// comparisons in the handlers an object to read; at other levels it is replaced by the key
	/// panel, and keyboardNumGo holds the H, T and O digit slots.
	/// </summary>
	private GameObject keyboardGo=null;
	private GameObject keyboardNumGo=null;
	/// <summary>
	/// Target number per question, 0 to 999. At level 0 it is drawn up front; at other levels it
	/// stays 0 until the typed digits are stored into it.
	/// </summary>
	private int[] numberArr ;
	/// <summary>
	/// Preset number per question at levels other than 0, used to fill the columns before the
	/// player types.
	/// </summary>
	private int[] downArr;

	/// <summary>
	/// Lines drawn from the ones label to each single item, rebuilt on each drawBundleLines call.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer for each line: the start near the label, the end at one item.
	/// </summary>
	private Vector2[] linePoints = new Vector2 [2]{Vector2.zero,Vector2.zero};
	private VectorLine line = default(VectorLine);


	///////////////////////////////////Variables that control sections
	private int m_currentTest=0;
	/// <summary>
	/// Questions per session; sizes both arrays and is the denominator of progress in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Result of the last check, read by Finish; set by StartAnimation and cleared by
	/// RedoCurrentTest.
	/// </summary>
	private bool m_currentTestIsCorrect = false;
	/// <summary>
	/// True from the start of StartAnimation until the next BuildSectionUI; while set, MouseActions
	/// and RedoCurrentTest ignore input.
	/// </summary>
	private bool m_duringAnimation = false;
	/// <summary>
	/// Copied from GameController at start; 0 selects the click-to-build mode, any other value the
	/// preset-and-type mode.
	/// </summary>
	private int m_currentLevel;

	//prefab
	private GameObject HundredsPrefab;
	/// <summary>
	/// Prefabs loaded by name in LoadAssetBundle and instantiated by BuildSectionUI and
	/// StartAnimation.
	/// </summary>
	private GameObject TensPrefab;
	private GameObject OnesPrefab;
	private GameObject NumBorderPrefab;
	private GameObject NumberPrefab;
	private GameObject H_MushroomPrefab;
	private GameObject T_MushroomPrefab;
	private GameObject KeyboardPrefab;
	private GameObject KeyboardNumPrefab;

	//draw line
	private bool draw=false;
	#endregion
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult = null;



	/// <summary>
	/// Order matters: BuildSectionUI instantiates the prefabs LoadAssetBundle loads and reads the
	/// arrays InitGameVariables fills, so neither of those can move after it.
	/// </summary>
	private void Start () 
	{
		BuildCommonUI(); 
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();

	}
	private void Update ()
	{
	}
	#region initialize functions//////////////////////////////
	protected override void LoadAssetBundle()
	{

		// Asset names must match the bundle; Unity's LoadAsset gives null for a name it does not
		// find.
		HundredsPrefab = p_assetBundle.LoadAsset<GameObject>("Hundreds");
		TensPrefab = p_assetBundle.LoadAsset<GameObject>("Tens");
		OnesPrefab = p_assetBundle.LoadAsset<GameObject>("Ones");
		NumBorderPrefab = p_assetBundle.LoadAsset<GameObject>("NumBorder");
		NumberPrefab = p_assetBundle.LoadAsset<GameObject>("Number");
		H_MushroomPrefab = p_assetBundle.LoadAsset<GameObject>("H_Mushroom");
		T_MushroomPrefab = p_assetBundle.LoadAsset<GameObject>("T_Mushroom");
		KeyboardPrefab = p_assetBundle.LoadAsset<GameObject>("Keyboard");
		KeyboardNumPrefab = p_assetBundle.LoadAsset<GameObject>("KeyboardNum");
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so each number is 0 to 999. Only
	/// the array for the current mode is filled, but both are sized to m_maxTest so indexing by
	/// m_currentTest works either way.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		numberArr = new int [m_maxTest];
		downArr=new int [m_maxTest];
		if(m_currentLevel==0)//sec1
		{
			for(int i=0;i<m_maxTest;i++)
			{
				numberArr[i]=Random.Range(0,1000);
			}
		}
		else
		{
			for(int i=0;i<m_maxTest;i++)
			{
				downArr[i]=Random.Range(0,1000);
			}
		}
	}
	void InitAllfont()
	{
	}
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
		
	}
	/// <summary>
	/// Builds the question at m_currentTest: resets the player, beacon and background, instantiates
	/// the columns, value tag and number display under a new parentGo, then at levels other than 0
	/// presets the columns and adds the keyboard. Resetting m_duringAnimation and _clickNum here is
	/// what reopens input after an animation.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// The checking animation later moves the beacon to the column that failed, so it starts
		// each question at the origin.
		p_player.transform.localPosition = new Vector3(-9f, -3.7f, 0f);
		p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 99;
        p_beaconMiddle.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite= p_assetBundle.LoadAsset<Sprite>("BG_1");
		m_duringAnimation = false;
		_clickNum=0;
		// Instantiate gives clones a "(Clone)" suffix; the columns are given plain names.
		hundredsGo=Instantiate(HundredsPrefab);
		hundredsGo.name="Hundreds";
		tensGo=Instantiate(TensPrefab);
		tensGo.name="Tens";
		onesGo=Instantiate(OnesPrefab);
		onesGo.name="Ones";
		numBorderGo=Instantiate(NumBorderPrefab);
		numBorderGo.SetActive(false);
		numberGo=Instantiate(NumberPrefab);
		// Only one of NumH, NumT and NumO is switched on, by digit count, with the digits split by
		// place: for 472, H gets 4, T gets 472%100/10 = 7 and O gets 472%100%10 = 2.
		// StartAnimation picks the same child by the same digits.
		if(m_currentLevel==0)
		{
			if(numberArr[m_currentTest]>99)
			{
				numberGo.transform.Find("NumH").gameObject.SetActive(true);
				numberGo.transform.Find("NumH").GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
				numberGo.transform.Find("NumH/H").GetComponent<TextMesh>().text=(numberArr[m_currentTest]/100).ToString();
				numberGo.transform.Find("NumH/T").GetComponent<TextMesh>().text=(numberArr[m_currentTest]%100/10).ToString();
				numberGo.transform.Find("NumH/O").GetComponent<TextMesh>().text=(numberArr[m_currentTest]%100%10).ToString();
			}
			else if(numberArr[m_currentTest]>9)
			{
				numberGo.transform.Find("NumT").gameObject.SetActive(true);
				numberGo.transform.Find("NumT").GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
				numberGo.transform.Find("NumT/T").GetComponent<TextMesh>().text=(numberArr[m_currentTest]/10).ToString();
				numberGo.transform.Find("NumT/O").GetComponent<TextMesh>().text=(numberArr[m_currentTest]%10).ToString();
			}
			else
			{
				numberGo.transform.Find("NumO").gameObject.SetActive(true);
				numberGo.transform.Find("NumO").GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
				numberGo.transform.Find("NumO/O").GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
			}
		}
		

		// This question's objects are parented here, so NewTest can destroy them in one call.
		parentGo=new GameObject("Parent");
		hundredsGo.transform.parent=parentGo.transform;
		tensGo.transform.parent=parentGo.transform;
		onesGo.transform.parent=parentGo.transform;
		numBorderGo.transform.parent=parentGo.transform;
		numberGo.transform.parent=parentGo.transform;
		// The inactive KeyboardNum copy is held in keyboardGo so MouseEnter and MouseDown,
		// including the preset calls below, can compare parents against keyboardGo.transform.
		keyboardGo=Instantiate(KeyboardNumPrefab);
		keyboardGo.transform.parent=parentGo.transform;
		keyboardGo.SetActive(false);
		if(m_currentLevel!=0){
		Debug.Log(downArr[m_currentTest]);
		numberGo.SetActive(false);
		// Offsets the three simulated picks below so _clickNum ends at 0, not 3, and the check
		// waits for the typed answer.
		_clickNum=_clickNum-3;
		// Splits the preset the same way as the display, e.g. 508 gives h 5, t 0, o 8.
		int h=downArr[m_currentTest]/100;
		int t=downArr[m_currentTest]%100/10;
		int o=downArr[m_currentTest]%100%10;
		// A nonzero digit d is preset by hovering and then clicking child d-1, which leaves the
		// first d items in their picked state and locks the column. A zero digit clicks "Zero",
		// hiding items 0 to 8, and then hides the Zero child itself.
		if(h!=0)
		{
			MouseEnter(hundredsGo.transform.Find((h-1).ToString()).gameObject);
			MouseDown(hundredsGo.transform.Find((h-1).ToString()).gameObject);
		}
		else 
		{
			MouseDown(hundredsGo.transform.Find("Zero").gameObject);
			hundredsGo.transform.Find("Zero").gameObject.SetActive(false);
		}
		if(t!=0)
		{
			MouseEnter(tensGo.transform.Find((t-1).ToString()).gameObject);
			MouseDown(tensGo.transform.Find((t-1).ToString()).gameObject);
		}
		else
		{
			MouseDown(tensGo.transform.Find("Zero").gameObject);
			tensGo.transform.Find("Zero").gameObject.SetActive(false);
		}
		if(o!=0)
		{
			MouseEnter(onesGo.transform.Find((o-1).ToString()).gameObject);
			MouseDown(onesGo.transform.Find((o-1).ToString()).gameObject);
		}
		else
		{
			MouseDown(onesGo.transform.Find("Zero").gameObject);
			onesGo.transform.Find("Zero").gameObject.SetActive(false);
		}
		// The key panel replaces the inactive copy in keyboardGo, and keyboardNumGo holds the H, T
		// and O slots the typed digits fill.
		keyboardGo=Instantiate(KeyboardPrefab);
		keyboardGo.transform.parent=parentGo.transform;
		keyboardNumGo=Instantiate(KeyboardNumPrefab);
		keyboardNumGo.transform.parent=parentGo.transform;
		}


	}
	#endregion
	#region mouse actions//////////////////////////////////
	 /// <summary>
	 /// Tablet input, where a pick is held in m_confirmedResult before it is applied. Hovering a
	 /// column item previews it, records it and enables the confirm button; pressing the confirm
	 /// button then runs MouseDown on the recorded item. Keyboard keys apply on release instead: a
	 /// press highlights and records the key, leaving it drops the record, and release runs
	 /// MouseDown on the recorded key.
	 /// </summary>
	 void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton)
		{
			if (sender.transform.parent != keyboardGo.transform)
			{
				if (eventString == "enter")
				{
					MouseEnter(sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton(true);
				}
				if (eventString == "down")
				{
					m_confirmedResult = sender;
				}
			}
			else
			{
				if (eventString == "down")
				{
					MouseEnter(sender);
					m_confirmedResult = sender;
				}
				// Only an exit from the pressed key clears it, so sliding off a key before release
				// cancels that press.
				if (eventString == "exit" && sender == m_confirmedResult )
				{
					MouseExit(m_confirmedResult);
					m_confirmedResult = null;
				}
				if (eventString == "up" && m_confirmedResult!=null)
				{
					MouseDown(m_confirmedResult);
				}
			}
			
		}
		else
		{
			//sender==p_iOSConfirmButton
			if (eventString == "down")
			{
				if (m_confirmedResult!=null && m_confirmedResult.transform.parent==keyboardGo.transform)
				{
					MouseExit(m_confirmedResult);
				}
				// Whatever is recorded is applied, and the confirm button is switched off until
				// the next hover.
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
			
		}
		
	}
	/// <summary>
	/// Order of checks: input during an animation is dropped before the base handler sees it; the
	/// base handler runs next and may set p_blocked; Redo is checked before the status-bar filter,
	/// so it runs even if p_redo is a child of p_statusBar. On tablets the rest goes to
	/// iOSMouseActions; otherwise "enter" and "down" map to MouseEnter and MouseDown and any other
	/// event string to MouseExit.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation) {return;}
		base.MouseActions(sender, eventString);
		if (p_blocked) {return;}
		if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }
		if (sender.transform.parent == p_statusBar.transform) {return;} //If mouse action on the status bar, ignore rest of function
		if (ResourceManager.Instance.isTablet) {iOSMouseActions(sender, eventString);return;} 


		if(eventString == "enter") {
			MouseEnter(sender);
		}
		else if(eventString == "down") {
			MouseDown(sender);
		}
		else {
			MouseExit(sender);
		}
		
	}
	/// <summary>
	/// Applies a click. For a column child it records the count, locks the column and counts the
	/// pick; the third pick hides all Zero children and starts StartAnimation. For a keyboard key
	/// it removes the last typed digit on "Back" or fills the next H, T or O slot, moving the
	/// Arrows marker and the White and Gray slot states along.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		if(sender.transform.parent!=keyboardGo.transform)//choose num
		{
			_clickNum++;
			numBorderGo.SetActive(false);
			if(sender.transform.parent==hundredsGo.transform)
			{
				_isHundreds=true;
				if(sender.name=="Zero")
				{
					_hundredsNum=0;
				}
				else
				{
					// Items are named by zero-based index, so child "k" counts k+1: child "0" is 1
					// and child "8" is 9.
					_hundredsNum=int.Parse(sender.name)+1;
				}
				
			}
			if(sender.transform.parent==tensGo.transform)
			{
				_isTens=true;
				if(sender.name=="Zero")
				{
					_tensNum=0;
				}
				else
				{
					_tensNum=int.Parse(sender.name)+1;
				}

			}
			if(sender.transform.parent==onesGo.transform)
			{
				_isOnes=true;
				if(sender.name=="Zero")
				{
					_onesNum=0;
				}
				else
				{
					_onesNum=int.Parse(sender.name)+1;
				}
			}
			// Zero hides all nine items and disables its own collider; a count hides the items
			// above it and disables every collider in the column. Either way the column cannot be
			// picked twice, so three picks mean three different columns.
			if(sender.name=="Zero")
			{
				for(int i=0;i<9;i++)
				{
					sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
				}
				sender.transform.GetComponent<BoxCollider2D>().enabled=false;
			}
			else
			{
				// E.g. child "3", a count of 4: items 4 to 8 are hidden and items 0 to 3 keep only
				// their highlight look.
				DownAndChange(sender.transform.parent.gameObject,false,8.ToString(),sender.name);
			}


			

			// Reached only at level 0, since at other levels the preset leaves _clickNum at 0.
			if(_clickNum==3)
			{
				hundredsGo.transform.Find("Zero").gameObject.SetActive(false);
				tensGo.transform.Find("Zero").gameObject.SetActive(false);
				onesGo.transform.Find("Zero").gameObject.SetActive(false);
				StartCoroutine(StartAnimation());
			}
		}
		else if(sender.transform.parent==keyboardGo.transform)
		{
			MouseExit(sender);
			if(sender.name=="Back")//删除
			{
				// With no digit typed, Back does nothing. It only sees 1 or 2 in practice, because
				// the third digit hides the keyboard; the last filled slot is cleared and the
				// Arrows marker and White/Gray states return to it.
				if(_clickNum>0)
				{
					if(_clickNum==2)
					{
						keyboardGo.transform.Find("Arrows").position=new Vector3(keyboardNumGo.transform.Find("T").position.x,keyboardGo.transform.Find("Arrows").position.y,0);
						keyboardNumGo.transform.Find("T/Num").GetComponent<TextMesh>().text=string.Empty;
						keyboardNumGo.transform.Find("T/White").gameObject.SetActive(true);
						keyboardNumGo.transform.Find("O/White").gameObject.SetActive(false);
						keyboardNumGo.transform.Find("O/Gray").gameObject.SetActive(true);
					}
					else if(_clickNum==1)
					{
						// Back is hidden once no digit remains and shown again when the first
						// digit is typed.
						keyboardGo.transform.Find("Back").gameObject.SetActive(false);
						keyboardGo.transform.Find("Arrows").position=new Vector3(keyboardNumGo.transform.Find("H").position.x,keyboardGo.transform.Find("Arrows").position.y,0);
						keyboardNumGo.transform.Find("H/Num").GetComponent<TextMesh>().text=string.Empty;
						keyboardNumGo.transform.Find("H/White").gameObject.SetActive(true);
						keyboardNumGo.transform.Find("T/White").gameObject.SetActive(false);
						keyboardNumGo.transform.Find("T/Gray").gameObject.SetActive(true);
					}
					_clickNum--;

				}
			}
			else
			{
				// Each key's object name is the digit it types and is written straight into the
				// slot.
				_clickNum++;
				if(_clickNum==1)
				{
					keyboardGo.transform.Find("Back").gameObject.SetActive(true);
					keyboardGo.transform.Find("Arrows").position=new Vector3(keyboardNumGo.transform.Find("T").position.x,keyboardGo.transform.Find("Arrows").position.y,0);
					keyboardNumGo.transform.Find("H/Num").GetComponent<TextMesh>().text=sender.name;
					keyboardNumGo.transform.Find("H/White").gameObject.SetActive(false);
					keyboardNumGo.transform.Find("T/White").gameObject.SetActive(true);
					keyboardNumGo.transform.Find("T/Gray").gameObject.SetActive(false);
				}
				else if(_clickNum==2)
				{
					keyboardGo.transform.Find("Arrows").position=new Vector3(keyboardNumGo.transform.Find("O").position.x,keyboardGo.transform.Find("Arrows").position.y,0);
					keyboardNumGo.transform.Find("T/Num").GetComponent<TextMesh>().text=sender.name;
					keyboardNumGo.transform.Find("T/White").gameObject.SetActive(false);
					keyboardNumGo.transform.Find("O/White").gameObject.SetActive(true);
					keyboardNumGo.transform.Find("O/Gray").gameObject.SetActive(false);
				}
				else if(_clickNum==3)
				{
					keyboardNumGo.transform.Find("O/Num").GetComponent<TextMesh>().text=sender.name;
					keyboardNumGo.transform.Find("O/White").gameObject.SetActive(false);
					keyboardGo.SetActive(false);
					keyboardNumGo.SetActive(false);
				    // The three slot texts are recombined into the target, e.g. 4, 0 and 7 give
				    // 4*100+0*10+7 = 407, replacing the numberArr entry so StartAnimation checks
				    // it against the preset columns.
				    numberArr[m_currentTest]=int.Parse(keyboardNumGo.transform.Find("H/Num").GetComponent<TextMesh>().text)*100+int.Parse(keyboardNumGo.transform.Find("T/Num").GetComponent<TextMesh>().text)*10+int.Parse(keyboardNumGo.transform.Find("O/Num").GetComponent<TextMesh>().text);
					numberGo.SetActive(true);
					// Same display split as in the level-0 branch of BuildSectionUI.
					if(numberArr[m_currentTest]>99)
					{
						numberGo.transform.Find("NumH").gameObject.SetActive(true);
						numberGo.transform.Find("NumH").GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
						numberGo.transform.Find("NumH/H").GetComponent<TextMesh>().text=(numberArr[m_currentTest]/100).ToString();
						numberGo.transform.Find("NumH/T").GetComponent<TextMesh>().text=(numberArr[m_currentTest]%100/10).ToString();
						numberGo.transform.Find("NumH/O").GetComponent<TextMesh>().text=(numberArr[m_currentTest]%100%10).ToString();
					}
					else if(numberArr[m_currentTest]>9)
					{
						numberGo.transform.Find("NumT").gameObject.SetActive(true);
						numberGo.transform.Find("NumT").GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
						numberGo.transform.Find("NumT/T").GetComponent<TextMesh>().text=(numberArr[m_currentTest]/10).ToString();
						numberGo.transform.Find("NumT/O").GetComponent<TextMesh>().text=(numberArr[m_currentTest]%10).ToString();
					}
					else
					{
						numberGo.transform.Find("NumO").gameObject.SetActive(true);
						numberGo.transform.Find("NumO").GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
						numberGo.transform.Find("NumO/O").GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
					}
					StartCoroutine(StartAnimation());
				}

			}
		}

	}
	/// <summary>
	/// Only keyboard keys react to exit, by hiding their Enter highlight; column highlights are
	/// reset on the next column hover.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		if(sender.transform.parent==keyboardGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Previews a hover. For a column item it clears the highlights of columns not yet picked,
	/// places the value tag beside the item and lights items 0 up to the hovered one, or the Zero
	/// child alone. For a keyboard key it shows the key's Enter highlight.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		if(sender.transform.parent!=keyboardGo.transform)//choose num
		{
		if(!_isHundreds)
		{
			AppearOrDisappear(hundredsGo,false,8.ToString(),0.ToString());
			hundredsGo.transform.Find("Zero/Enter").gameObject.SetActive(false);
		}
		if(!_isTens)
		{
			AppearOrDisappear(tensGo,false,8.ToString(),0.ToString());
			tensGo.transform.Find("Zero/Enter").gameObject.SetActive(false);
		}
		if(!_isOnes)
		{
			AppearOrDisappear(onesGo,false,8.ToString(),0.ToString());
			onesGo.transform.Find("Zero/Enter").gameObject.SetActive(false);
		}
		// Rotation is reset on each hover because the ones branch turns the tag by 90 degrees; its
		// Num text is kept upright.
		numBorderGo.SetActive(true);
		numBorderGo.transform.eulerAngles=new Vector3(0,0,0);
		numBorderGo.transform.Find("Num").eulerAngles=new Vector3(0,0,0);
		if(sender.transform.parent==hundredsGo.transform)
		{
			if(sender.name=="Zero")
				{
					numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text="000";
					numBorderGo.transform.position=new Vector3(sender.transform.position.x,sender.transform.position.y+numBorderGo.transform.GetComponent<Renderer>().bounds.size.y/2+sender.transform.GetComponent<Renderer>().bounds.size.y/2,0f);
				}
				else
				{
					// The tag shows (k+1)*100 for child "k", e.g. "2" shows 300, and Zero shows
					// 000. It is raised above the item's Mushroom, or above the Zero child, by
					// half heights taken from the renderers' bounds.
					numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text=((int.Parse(sender.name)+1)*100).ToString();
					numBorderGo.transform.position=new Vector3(sender.transform.Find("Mushroom").position.x,sender.transform.Find("Mushroom").position.y+numBorderGo.transform.GetComponent<Renderer>().bounds.size.y/2,0f);
				}
		}
		else if(sender.transform.parent==tensGo.transform)
		{
			if(sender.name=="Zero")
				{
					numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text="00";
					numBorderGo.transform.position=new Vector3(sender.transform.position.x,sender.transform.position.y+numBorderGo.transform.GetComponent<Renderer>().bounds.size.y/2+sender.transform.GetComponent<Renderer>().bounds.size.y/2,0f);
				}
				else
				{
					numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text=((int.Parse(sender.name)+1)*10).ToString();
					numBorderGo.transform.position=new Vector3(sender.transform.Find("Mushroom").position.x,sender.transform.Find("Mushroom").position.y+numBorderGo.transform.GetComponent<Renderer>().bounds.size.y/2,0f);
				}
		}
		else
		{
			// The ones tag is turned 90 degrees and set to the left of the item, so its offset
			// along x uses half its bounds height.
			numBorderGo.transform.eulerAngles=new Vector3(0,0,90);
			numBorderGo.transform.Find("Num").eulerAngles=new Vector3(0,0,0);
			if(sender.name=="Zero")
				{
					numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text="0";
					numBorderGo.transform.position=new Vector3(sender.transform.position.x-numBorderGo.transform.GetComponent<Renderer>().bounds.size.y/2-sender.transform.GetComponent<Renderer>().bounds.size.y/2,sender.transform.position.y,0f);
				}
				else
				{
					numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text=(int.Parse(sender.name)+1).ToString();
					numBorderGo.transform.position=new Vector3(sender.transform.position.x-numBorderGo.transform.GetComponent<Renderer>().bounds.size.y/2,sender.transform.position.y,0f);
				}
		}
		if(sender.name=="Zero")
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);

		}
		else
		{
		// Lights items 0 to the hovered index, e.g. hovering "3" lights items 0, 1, 2 and 3.
		AppearOrDisappear(sender.transform.parent.gameObject,true,sender.name,0.ToString());
		}
		}
		else if(sender.transform.parent==keyboardGo.transform)//choose keyboard
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}


	}
	/// <summary>
	/// Sets the Enter child of items number2 to number1 inclusive on or off; both bounds are
	/// strings parsed to ints, e.g. ("8", "0") covers items 0 to 8.
	/// </summary>
	void AppearOrDisappear(GameObject go,bool isOn,string number1,string number2)
	{
		for(int i=int.Parse(number2); i<int.Parse(number1)+1; i++)
		{
			go.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isOn);
		}
	}
	/// <summary>
	/// Locks in a pick of item number2 in column go. Items above it up to number1 are set to isOn,
	/// and items 0 to number2 lose their sprite and border so only their Enter look remains; ones
	/// items also swap Enter/GameObject for Enter/Black. Then every direct child's BoxCollider2D is
	/// disabled, so each child is expected to carry one, and Zero is hidden.
	/// </summary>
	void DownAndChange(GameObject go,bool isOn,string number1,string number2)
	{
		for(int i=int.Parse(number2)+1; i<int.Parse(number1)+1; i++)
		{
			go.transform.Find(i.ToString()).gameObject.SetActive(isOn);
		}
		for(int i=0;i<=int.Parse(number2);i++)
		{
			go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().enabled=false;
			go.transform.Find(i.ToString()+"/Enter/Border").gameObject.SetActive(false);
			if(go==onesGo)
			{
				go.transform.Find(i.ToString()+"/Enter/GameObject").gameObject.SetActive(false);
				go.transform.Find(i.ToString()+"/Enter/Black").gameObject.SetActive(true);
			}
		}
		foreach(Transform child in go.transform)
		{
			child.GetComponent<BoxCollider2D>().enabled=false;
		}
		go.transform.Find("Zero").gameObject.SetActive(false);
	}
#endregion
	////////////////////////////////////////////////////////////////////////Corouties for actions
	IEnumerator StartAnimation()
	{
		// Checks the picks against the target's digits, hundreds, then tens, then ones. Each phase
		// drops a blue label of that place's value out of the number display and compares the
		// picked count with the digit. Too many or too few sets m_currentTestIsCorrect false,
		// moves p_beaconMiddle to that column, calls Finish and ends the coroutine; a match goes
		// on to the next place. Only when all three places match is the flag set true before
		// Finish.
		m_duringAnimation=true;
		GameObject go_Num=null;
		GameObject go_H=null;
		GameObject go_T=null;
		GameObject go_O=null;
		// E.g. 305 gives h_num 3, t_num 0, o_num 5.
		int h_num = numberArr[m_currentTest]/100;
		int t_num = numberArr[m_currentTest]%100/10;
		int o_num = numberArr[m_currentTest]%100%10;
		// Picks the same display child BuildSectionUI switched on, by digit count.
		if(h_num==0&&t_num==0)
		{
			go_Num =numberGo.transform.Find("NumO").gameObject;
		}
		else if(h_num==0)
		{
			go_Num =numberGo.transform.Find("NumT").gameObject;
		}
		else
		{
			go_Num =numberGo.transform.Find("NumH").gameObject;
		}

		// Clones the display's Num text as the label, e.g. 300 for h_num 3, and drops it 2 units
		// over one second. It then fades to translucent white while an H_Mushroom group appears.
		if(h_num!=0)//not 0
		{
			go_Num.transform.Find("H").gameObject.SetActive(true);
			go_H=Instantiate(go_Num.transform.Find("Num").gameObject);
			go_H.transform.GetComponent<TextMesh>().text=(h_num*100).ToString();
			go_H.transform.GetComponent<TextMesh>().color=new Vector4(40f/255f,150f/255f,215f/255f,255f/255f);
			go_H.transform.position=go_Num.transform.Find("Num").position;
			go_H.transform.parent=parentGo.transform;
			iTween.MoveTo(go_H,iTween.Hash("y",go_H.transform.position.y-2,"easeType","Linear","time",1));
			yield return new WaitForSeconds(1f);
			go_H.transform.GetComponent<TextMesh>().color=new Vector4(1f,1f,1f,0.4f);
			GameObject h_Mushroom=Instantiate(H_MushroomPrefab);
			h_Mushroom.transform.parent=parentGo.transform;
			// Hides group items h_num to 8, so h_num items remain, e.g. 3 leaves items 0, 1 and 2.
			for(int i=h_num;i<9;i++)
			{
				h_Mushroom.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.5f);

			// More picked than the digit: each of the h_num group items flies onto the matching
			// column slot, those slots' Mushroom children are shown, and the beacon goes to the
			// left edge of group item 0.
			if(_hundredsNum>h_num)//plus
			{
				for(int i=0;i<h_num;i++)
				{
					iTween.MoveTo(h_Mushroom.transform.Find(i.ToString()).gameObject,iTween.Hash("position",hundredsGo.transform.Find(i.ToString()+"/Mushroom").position,"easeType","Linear","time",1));
				}
				m_currentTestIsCorrect=false;
				yield return new WaitForSeconds(1f);
				h_Mushroom.SetActive(false);
				for(int i=0;i<h_num;i++)
				{
					hundredsGo.transform.Find(i.ToString()+"/Mushroom").gameObject.SetActive(true);
				}
				p_beaconMiddle.transform.position=new Vector3(h_Mushroom.transform.Find("0").position.x-h_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.x/2f,0f,0f);
				Finish();
				yield break;

			}
			else if(_hundredsNum<h_num)//minus
			{
				// Too few picked: only the first _hundredsNum group items fly into place. The
				// column is then raised by the shortfall in item heights, and the leftover items
				// are stacked at the old slot-0 position.
				for(int i=0;i<_hundredsNum;i++)
				{
					iTween.MoveTo(h_Mushroom.transform.Find(i.ToString()).gameObject,iTween.Hash("position",hundredsGo.transform.Find(i.ToString()+"/Mushroom").position,"easeType","Linear","time",1));
				}
				m_currentTestIsCorrect=false;
				yield return new WaitForSeconds(1f);
				for(int i=0;i<_hundredsNum;i++)
				{
					h_Mushroom.transform.Find(i.ToString()).gameObject.SetActive(false);
				}

				for(int i=0;i<h_num;i++)
				{
					hundredsGo.transform.Find(i.ToString()+"/Mushroom").gameObject.SetActive(true);
				}
				// Slot 0's position is taken before the lift. Leftover item i lands at
				// v3.y+(i-_hundredsNum-0.7)*height, e.g. h_num 5 and a pick of 3: the column rises
				// 2 heights and items 3 and 4 land 0.7 below and 0.3 above v3.
				Vector3 v3=hundredsGo.transform.Find("0").position;
				iTween.MoveTo(hundredsGo,iTween.Hash("y",hundredsGo.transform.position.y+(h_num-_hundredsNum)*h_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.y,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				for(int i=_hundredsNum;i<h_num;i++)
				{
					iTween.MoveTo(h_Mushroom.transform.Find(i.ToString()).gameObject,iTween.Hash("x",v3.x,"y",v3.y+(i-_hundredsNum-0.7f)*h_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.y,"easeType","Linear","time",1));
				}
				yield return new WaitForSeconds(1f);
				p_beaconMiddle.transform.position=new Vector3(v3.x-h_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.x/2f,0f,0f);
				Finish();
				yield break;

			}
			else//equals
			{
				// Match: the group items fill the column and the label turns black and moves under
				// slot 0. It is then parented to the column so the following lift of 2 item
				// heights carries it along.
				for(int i=0;i<h_num;i++)
				{
				iTween.MoveTo(h_Mushroom.transform.Find(i.ToString()).gameObject,iTween.Hash("position",hundredsGo.transform.Find(i.ToString()+"/Mushroom").position,"easeType","Linear","time",1));
				}
				yield return new WaitForSeconds(1f);
				for(int i=0;i<h_num;i++)
				{
					hundredsGo.transform.Find(i.ToString()+"/Mushroom").gameObject.SetActive(true);
				}
				h_Mushroom.SetActive(false);
				go_H.transform.GetComponent<TextMesh>().color=Color.black;
				iTween.MoveTo(go_H,iTween.Hash("x",hundredsGo.transform.Find("0").position.x,"y",hundredsGo.transform.Find("0").position.y-hundredsGo.transform.Find("0").GetComponent<Renderer>().bounds.size.y/1.4f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				go_H.transform.parent=hundredsGo.transform;
				iTween.MoveTo(hundredsGo,iTween.Hash("y",hundredsGo.transform.position.y+2*h_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.y,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
			}

		}
		else//0
		{
			// Zero hundreds: a "000" label drops, flies into slot 0 and is hidden. Any nonzero
			// hundreds pick fails here, with the beacon at the left edge of slot 0's Mushroom.
			go_H=Instantiate(go_Num.transform.Find("Num").gameObject);
			go_H.transform.GetComponent<TextMesh>().text="000";
			go_H.transform.GetComponent<TextMesh>().color=new Vector4(40f/255f,150f/255f,215f/255f,255f/255f);
			go_H.transform.position=go_Num.transform.Find("Num").position;
			go_H.transform.parent=parentGo.transform;
			iTween.MoveTo(go_H,iTween.Hash("y",go_H.transform.position.y-2,"easeType","Linear","time",1));
			yield return new WaitForSeconds(1f);
			iTween.MoveTo(go_H,iTween.Hash("position",hundredsGo.transform.Find("0").position,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			go_H.SetActive(false);
			if(_hundredsNum!=h_num)
			{
				m_currentTestIsCorrect=false;
				p_beaconMiddle.transform.position=new Vector3(hundredsGo.transform.Find("0/Mushroom").position.x-hundredsGo.transform.Find("0/Mushroom").GetComponent<Renderer>().bounds.size.x/2f,0f,0f);
				Finish();
				yield break;
			}

		}

		//////////top is hundreds
		if(t_num!=0)//not 0
		{
			// Same three outcomes as the hundreds phase, using T_Mushroom and a label of t_num*10;
			// the two leading spaces shift the text to the right, and the label and lift get small
			// extra offsets of -0.25 and -0.09.
			go_Num.transform.Find("T").gameObject.SetActive(true);
			go_T=Instantiate(go_Num.transform.Find("Num").gameObject);

			go_T.transform.GetComponent<TextMesh>().text="  "+(t_num*10).ToString();
			go_T.transform.GetComponent<TextMesh>().color=new Vector4(40f/255f,150f/255f,215f/255f,255f/255f);
			go_T.transform.position=go_Num.transform.Find("Num").position;
			go_T.transform.parent=parentGo.transform;
			iTween.MoveTo(go_T,iTween.Hash("y",go_T.transform.position.y-2,"easeType","Linear","time",1));
			yield return new WaitForSeconds(1f);
			go_T.transform.GetComponent<TextMesh>().color=new Vector4(1f,1f,1f,0.4f);
			GameObject t_Mushroom=Instantiate(T_MushroomPrefab);
			t_Mushroom.transform.parent=parentGo.transform;
			for(int i=t_num;i<9;i++)
			{
				t_Mushroom.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.5f);



			if(_tensNum>t_num)//plus
			{
				for(int i=0;i<t_num;i++)
				{
					iTween.MoveTo(t_Mushroom.transform.Find(i.ToString()).gameObject,iTween.Hash("position",tensGo.transform.Find(i.ToString()+"/Mushroom").position,"easeType","Linear","time",1));
				}

				m_currentTestIsCorrect=false;
				yield return new WaitForSeconds(1f);
				t_Mushroom.SetActive(false);
				for(int i=0;i<t_num;i++)
				{
					tensGo.transform.Find(i.ToString()+"/Mushroom").gameObject.SetActive(true);
				}
				p_beaconMiddle.transform.position=new Vector3(t_Mushroom.transform.Find("0").position.x-t_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.x/2f,0f,0f);
				Finish();
				yield break;

			}
			else if(_tensNum<t_num)//minus
			{
				for(int i=0;i<_tensNum;i++)
				{
					iTween.MoveTo(t_Mushroom.transform.Find(i.ToString()).gameObject,iTween.Hash("position",tensGo.transform.Find(i.ToString()+"/Mushroom").position,"easeType","Linear","time",1));
				}

				m_currentTestIsCorrect=false;
				yield return new WaitForSeconds(1f);
				for(int i=0;i<_tensNum;i++)
				{
					t_Mushroom.transform.Find(i.ToString()).gameObject.SetActive(false);
				}

				for(int i=0;i<t_num;i++)
				{
					tensGo.transform.Find(i.ToString()+"/Mushroom").gameObject.SetActive(true);
				}
				Vector3 v3=tensGo.transform.Find("0").position;
				iTween.MoveTo(tensGo,iTween.Hash("y",tensGo.transform.position.y+(t_num-_tensNum)*t_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.y,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				for(int i=_tensNum;i<t_num;i++)
				{
					iTween.MoveTo(t_Mushroom.transform.Find(i.ToString()).gameObject,iTween.Hash("x",v3.x,"y",v3.y+(i-_tensNum-0.7f)*t_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.y,"easeType","Linear","time",1));
				}
				yield return new WaitForSeconds(1f);
				p_beaconMiddle.transform.position=new Vector3(v3.x-t_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.x/2f,0f,0f);
				Finish();
				yield break;

			}
			else//equals
			{
				for(int i=0;i<t_num;i++)
				{
					iTween.MoveTo(t_Mushroom.transform.Find(i.ToString()).gameObject,iTween.Hash("position",tensGo.transform.Find(i.ToString()+"/Mushroom").position,"easeType","Linear","time",1));
				}
				yield return new WaitForSeconds(1f);
				for(int i=0;i<t_num;i++)
				{
					tensGo.transform.Find(i.ToString()+"/Mushroom").gameObject.SetActive(true);
				}
				t_Mushroom.SetActive(false);
				go_T.transform.GetComponent<TextMesh>().color=Color.black;
				iTween.MoveTo(go_T,iTween.Hash("x",tensGo.transform.Find("0").position.x-0.25f,"y",tensGo.transform.Find("0").position.y-tensGo.transform.Find("0").GetComponent<Renderer>().bounds.size.y/1.4f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				go_T.transform.parent=tensGo.transform;
				iTween.MoveTo(tensGo,iTween.Hash("y",tensGo.transform.position.y+2*t_Mushroom.transform.Find("0").GetComponent<Renderer>().bounds.size.y-0.09f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
			}

		}
		else//0
		{
			// With t_num 0, h_num 0 means go_Num is NumO, so the T lookup is made only when h_num
			// is nonzero.
			if(h_num!=0)
			{
				go_Num.transform.Find("T").gameObject.SetActive(true);
			}
			
			go_T=Instantiate(go_Num.transform.Find("Num").gameObject);
			go_T.transform.GetComponent<TextMesh>().text="00";
			go_T.transform.GetComponent<TextMesh>().color=new Vector4(40f/255f,150f/255f,215f/255f,255f/255f);
			go_T.transform.position=go_Num.transform.Find("Num").position;
			go_T.transform.parent=parentGo.transform;
			iTween.MoveTo(go_T,iTween.Hash("y",go_T.transform.position.y-2,"easeType","Linear","time",1));
			yield return new WaitForSeconds(1f);
			iTween.MoveTo(go_T,iTween.Hash("position",tensGo.transform.Find("0").position,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			go_T.SetActive(false);
			if(_tensNum!=t_num)
			{
				m_currentTestIsCorrect=false;
				p_beaconMiddle.transform.position=new Vector3(tensGo.transform.Find("0/Mushroom").position.x-tensGo.transform.Find("0/Mushroom").GetComponent<Renderer>().bounds.size.x/2f,0f,0f);
				Finish();
				yield break;
			}
		}

		//////////top is Tens
		if(o_num!=0)//not 0
		{
			// Ones are shown as single items rather than a mushroom group. The label drops and
			// slides 3 units right, and o_num copies of the ones item's Enter/GameObject are
			// stacked at the ones column's x beside it. Bundle lines join them to the label and
			// vanish after 0.2 seconds.
			go_Num.transform.Find("O").gameObject.SetActive(true);
			go_O=Instantiate(go_Num.transform.Find("Num").gameObject);

			go_O.transform.GetComponent<TextMesh>().text="    "+o_num.ToString();
			go_O.transform.GetComponent<TextMesh>().color=new Vector4(40f/255f,150f/255f,215f/255f,255f/255f);
			go_O.transform.position=go_Num.transform.Find("Num").position;
			go_O.transform.parent=parentGo.transform;
			iTween.MoveTo(go_O,iTween.Hash("y",go_O.transform.position.y-1.5f,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(go_O,iTween.Hash("x",go_O.transform.position.x+3f,"y",go_O.transform.position.y-2f,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			List<GameObject> ListOne=new List<GameObject>();
			GameObject go=null;
			for(int i=0;i<o_num;i++)
			{
				go=Instantiate(OnesPrefab.transform.Find("0/Enter/GameObject").gameObject);
				go.name=i.ToString();
				// The stack is centred on the label: offset (i - o_num/2) heights with integer
				// division, less 0.03 per item below the top, e.g. o_num 5 gives offsets -2 to 2
				// heights with 0.03 gaps.
				go.transform.position=new Vector3(onesGo.transform.Find("0").position.x,go_O.transform.position.y+(i-o_num/2)*go.transform.GetComponent<Renderer>().bounds.size.y-0.03f*(o_num-1-i),0f);
				go.transform.parent=parentGo.transform;
				ListOne.Add(go);
			}
			drawBundleLines(ListOne,go_O);//直线 故意的
			yield return new WaitForSeconds(0.2f);

			// Slot 0 of the ones column; failing ones checks put the beacon at its x without the
			// half-width offset used for the other columns.
			Vector3 v3=onesGo.transform.Find("0").position;
			// Too many or too few ones fail, as a wrong hundreds or tens count does: the flag is
			// set false, the beacon moves and Finish runs.
			if(_onesNum>o_num)
			{
				for(int i=0;i<ListOne.Count;i++)
				{
					// Each item moves to the height of column child i and is parented to onesGo,
					// so later moves of the column carry it.
					iTween.MoveTo(ListOne[i].transform.gameObject,iTween.Hash("y",onesGo.transform.Find(i.ToString()).position.y,"easeType","Linear","time",1));
					ListOne[i].transform.parent=onesGo.transform;
				}
				m_currentTestIsCorrect=false;
				yield return new WaitForSeconds(1f);
				p_beaconMiddle.transform.position=new Vector3(v3.x,0f,0f);
				Finish();
				yield break;
			}
			else if(_onesNum<o_num)
			{
				// Too few: the first _onesNum items drop into place and the column is raised by
				// the shortfall in item heights plus 0.03 gaps. The rest stack upward from v3.y
				// with the same spacing, using the last created item's height.
				for(int i=0;i<_onesNum;i++)
				{
					iTween.MoveTo(ListOne[i].transform.gameObject,iTween.Hash("y",onesGo.transform.Find(i.ToString()).position.y,"easeType","Linear","time",1));
					ListOne[i].transform.parent=onesGo.transform;
				}
				m_currentTestIsCorrect=false;
				yield return new WaitForSeconds(1f);
				iTween.MoveTo(onesGo,iTween.Hash("y",onesGo.transform.position.y+(o_num-_onesNum)*(onesGo.transform.Find("0/Enter/GameObject").GetComponent<Renderer>().bounds.size.y+0.03f),"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				for(int i=_onesNum;i<o_num;i++)
				{
					iTween.MoveTo(ListOne[i].transform.gameObject,iTween.Hash("y",v3.y+(i-_onesNum)*(go.transform.GetComponent<Renderer>().bounds.size.y+0.03f),"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				p_beaconMiddle.transform.position=new Vector3(v3.x,0f,0f);
				Finish();
				yield break;

			}
			else
			{
				// Match: the items settle into the column and the label turns black and moves
				// under slot 0. It is parented to the column, and the column is lifted by 4 item
				// heights plus 0.15.
				for(int i=0;i<ListOne.Count;i++)
				{
					iTween.MoveTo(ListOne[i].transform.gameObject,iTween.Hash("y",onesGo.transform.Find(i.ToString()).position.y,"easeType","Linear","time",1));
					ListOne[i].transform.parent=onesGo.transform;
				}
				yield return new WaitForSeconds(1f);
				go_O.transform.GetComponent<TextMesh>().color=Color.black;
				iTween.MoveTo(go_O,iTween.Hash("x",onesGo.transform.Find("0").position.x-0.5f,"y",onesGo.transform.Find("0").position.y-2*onesGo.transform.Find("0").GetComponent<Renderer>().bounds.size.y,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				go_O.transform.parent=onesGo.transform;//room to plus
				iTween.MoveTo(onesGo,iTween.Hash("y",onesGo.transform.position.y+4*onesGo.transform.Find("0").GetComponent<Renderer>().bounds.size.y+0.15f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);

				// Builds the equation row, e.g. for 305: "300 + 5 = 305". "=" and the result are
				// cloned Num texts; plus signs go midway between neighbouring nonzero place
				// labels, "=" 2 units right of the last label and the result 2 units further. With
				// one nonzero place, "=" and the result are hidden.
				GameObject equalGo=Instantiate(NumberPrefab.transform.Find("NumH/Num").gameObject);
				equalGo.transform.GetComponent<TextMesh>().text="=";
				equalGo.transform.parent=parentGo.transform;
				GameObject resultGo=Instantiate(numberGo.transform.Find("NumH/Num").gameObject);
				resultGo.transform.GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
				resultGo.transform.parent=parentGo.transform;
				if(h_num!=0)
				{
					if(t_num!=0)
					{
					GameObject go1=Instantiate(numberGo.transform.Find("NumH/Num").gameObject);
					go1.transform.parent=parentGo.transform;
					go1.transform.GetComponent<TextMesh>().text="+";
					go1.transform.position=new Vector3((go_H.transform.position.x+go_T.transform.position.x+0.25f)/2f,go_H.transform.position.y,0f);
					if(o_num!=0)
					{
						GameObject go2=Instantiate(numberGo.transform.Find("NumH/Num").gameObject);
						go2.transform.parent=parentGo.transform;
						go2.transform.GetComponent<TextMesh>().text="+";
						go2.transform.position=new Vector3((go_T.transform.position.x+go_O.transform.position.x+0.75f)/2f,go_H.transform.position.y,0f);

						equalGo.transform.position=new Vector3(go_O.transform.position.x+2f,go1.transform.position.y,0f);
						resultGo.transform.position=new Vector3(equalGo.transform.position.x+2f,equalGo.transform.position.y,0f);
					}
					else if(o_num==0)
					{
						equalGo.transform.position=new Vector3(go_T.transform.position.x+2f,go1.transform.position.y,0f);
						resultGo.transform.position=new Vector3(equalGo.transform.position.x+2f,equalGo.transform.position.y,0f);
					}
					}
					else if(t_num==0)//t
					{
						if(o_num!=0)
						{
						GameObject go1=Instantiate(numberGo.transform.Find("NumH/Num").gameObject);
						go1.transform.parent=parentGo.transform;
						go1.transform.GetComponent<TextMesh>().text="+";
						go1.transform.position=new Vector3((go_H.transform.position.x+go_O.transform.position.x+0.25f)/2f,go_H.transform.position.y,0f);
						equalGo.transform.position=new Vector3(go_O.transform.position.x+2f,go1.transform.position.y,0f);
						resultGo.transform.position=new Vector3(equalGo.transform.position.x+2f,equalGo.transform.position.y,0f);
						}
						else if(o_num==0)
						{
							equalGo.SetActive(false);
							resultGo.SetActive(false);
						}
					}

				}
				else if(h_num==0)
				{
					if(t_num!=0)
						{
							if(o_num!=0)
							{
							GameObject go2=Instantiate(numberGo.transform.Find("NumH/Num").gameObject);
							go2.transform.parent=parentGo.transform;
							go2.transform.GetComponent<TextMesh>().text="+";
							go2.transform.position=new Vector3((go_T.transform.position.x+go_O.transform.position.x+0.75f)/2f,go_T.transform.position.y,0f);
							equalGo.transform.position=new Vector3(go_O.transform.position.x+2f,go_T.transform.position.y,0f);
							resultGo.transform.position=new Vector3(equalGo.transform.position.x+2f,equalGo.transform.position.y,0f);
							}
							else if(o_num==0)
							{
								equalGo.SetActive(false);
								resultGo.SetActive(false);
							}
						}
						else if(t_num==0)
						{
							equalGo.SetActive(false);
							resultGo.SetActive(false);
						}

				}

				// All three places matched, so the question counts as correct.
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect=true;
				Finish();
				yield break;
			}


		}
		else//0
		{
			// Zero ones: a "    0" label drops into slot 0 and is hidden, and a nonzero ones pick
			// fails here.
			go_Num.transform.Find("O").gameObject.SetActive(true);
			go_O=Instantiate(go_Num.transform.Find("Num").gameObject);
			go_O.transform.GetComponent<TextMesh>().text="    0";
			go_O.transform.GetComponent<TextMesh>().color=new Vector4(40f/255f,150f/255f,215f/255f,255f/255f);
			go_O.transform.position=go_Num.transform.Find("Num").position;
			go_O.transform.parent=parentGo.transform;
			iTween.MoveTo(go_O,iTween.Hash("y",go_O.transform.position.y-2,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(go_O,iTween.Hash("position",onesGo.transform.Find("0").position,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			go_O.SetActive(false);
			if(_onesNum!=o_num)
			{
				m_currentTestIsCorrect=false;
				p_beaconMiddle.transform.position=new Vector3(onesGo.transform.Find("0").position.x,0f,0f);
				Finish();
				yield break;
			}
			else//when equals
			{
				// For a zero ones digit only a number with nonzero hundreds and tens, such as 450,
				// gets an equation, "400 + 50 = 450"; otherwise "=" and the result are hidden.
				GameObject equalGo=Instantiate(NumberPrefab.transform.Find("NumH/Num").gameObject);
				equalGo.transform.GetComponent<TextMesh>().text="=";
				equalGo.transform.parent=parentGo.transform;
				GameObject resultGo=Instantiate(numberGo.transform.Find("NumH/Num").gameObject);
				resultGo.transform.GetComponent<TextMesh>().text=numberArr[m_currentTest].ToString();
				resultGo.transform.parent=parentGo.transform;
				if(h_num!=0)
				{
					if(t_num!=0)
					{
					GameObject go1=Instantiate(numberGo.transform.Find("NumH/Num").gameObject);
					go1.transform.parent=parentGo.transform;
					go1.transform.GetComponent<TextMesh>().text="+";
					go1.transform.position=new Vector3((go_H.transform.position.x+go_T.transform.position.x+0.25f)/2f,go_H.transform.position.y,0f);
						equalGo.transform.position=new Vector3(go_T.transform.position.x+2f,go1.transform.position.y,0f);
						resultGo.transform.position=new Vector3(equalGo.transform.position.x+2f,equalGo.transform.position.y,0f);
					}
					else if(t_num==0)
					{
						equalGo.SetActive(false);
						resultGo.SetActive(false);

					}

				}
				else
				{
					equalGo.SetActive(false);
					resultGo.SetActive(false);
				}
			}
			// Reached only when the ones pick matched, since earlier phases return on any
			// mismatch.
			m_currentTestIsCorrect=true;
			Finish();
			yield break;

		}



	}
	/// <summary>
	/// Clears lines left from a previous call and draws one Vectrosity line from 0.5 units right of
	/// label gg to each item in goList. It then schedules DestroyLines to remove them. When a
	/// VectorCanvas object exists and draw is false, that canvas is switched to world space with
	/// sorting order 2.
	/// </summary>
	void drawBundleLines(List<GameObject> goList,GameObject gg)
	{
		#region Vector2
		for(int i=0; i<ListLines.Count; i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear ();
		for(int i=0; i<goList.Count; i++)
		{
			linePoints[0]=new Vector2(gg.transform.position.x+0.5f, gg.transform.position.y);
			linePoints[1]=new Vector2(goList[i].transform.position.x, goList[i].transform.position.y);

			// 0.05 is passed as the line width; each line is kept in ListLines so DestroyLines can
			// remove them together.
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4(222f/255f,237f/255f,169f/255f,255f/255f));
			line.Draw();
			ListLines.Add (line);
			}
		

		if(GameObject.Find("VectorCanvas")&&!draw)
		{
			GameObject go=GameObject.Find("VectorCanvas");
			go.GetComponent<Canvas>().renderMode=RenderMode.WorldSpace;
			go.GetComponent<Canvas>().sortingOrder=2;
		}
		StartCoroutine(DestroyLines());
		#endregion
	}
	
	IEnumerator DestroyLines()
	{
		m_duringAnimation=true;
		yield return new WaitForSeconds(0.2f);
		VectorLine.Destroy(ListLines);
	}
	/// <summary>
	/// Reports a checked question to the base class. A correct answer advances m_currentTest and
	/// passes progress as a fraction, e.g. 3 of 7 gives about 0.43. A wrong one leaves
	/// m_currentTest unchanged.
	/// </summary>
	void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;

			float progress = (float) m_currentTest/ (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} 
		else 
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	/// <summary>
	/// Forwards to the base implementation; Finish calls this method.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	/// <summary>
	/// Destroying parentGo removes the previous question's objects at once; the pick flags and
	/// pending tablet pick are reset before BuildSectionUI rebuilds for m_currentTest. The
	/// per-column counts are not reset, because each column's pick writes its count again before
	/// the next check.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		_isHundreds=false;
		_isTens=false;
		_isOnes=false;
		m_confirmedResult=null;

		BuildSectionUI();
	}
	/// <summary>
	/// Ignored during an animation. Otherwise it switches the tablet confirm button off, marks the
	/// answer incorrect and rebuilds the same question, since m_currentTest is unchanged; at levels
	/// other than 0 the columns come back with the same preset from downArr.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (m_duringAnimation) {return;}
		ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
	}
	void InitBarrier()
	{
	}
}
