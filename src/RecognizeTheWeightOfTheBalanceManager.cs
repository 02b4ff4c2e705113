/*
 * Runs a balance-scale exercise: for each of seven tests it picks two different items from the
 * object prefab, whose child names are parsed as gram weights, shows them on a scale tilted toward
 * the heavier side, and asks the player to pick the More, Less or Equal sign. Start loads assets
 * and fonts, rolls every test's item pair up front in InitGameVariables, then BuildSectionUI draws
 * the current test. A choice press in MouseActions locks input and starts MoveNum, which animates
 * the pick, reveals the hidden weights, shows the true sign and calls Finish with the result.
 * NewTest tears down the scene objects and rebuilds them for the current test index, which only a
 * correct answer advances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecognizeTheWeightOfTheBalanceManager : SectionManager
{
	// Regular variables
	#region public,private variables
	// GameObject
	GameObject m_call, m_choice, m_expression, m_object;
	/// <summary>
	/// On tablets, holds the choice pressed with "down" so that a later "up" counts as a selection;
	/// an "exit" from that choice and a completed selection clear it.
	/// </summary>
	GameObject m_iosObj = null;
	
	// Prefab,Material,Texture
	Sprite m_BGPrefab = null;
	GameObject m_callPrefab = null, m_choicePrefab = null, m_expressionPrefab = null, m_objectPrefab = null;
	
	/// <summary>
	/// Children of the instantiated choice object, in hierarchy order; MouseActions matches senders
	/// against it and MoveNum indexes it, so it must be cleared whenever m_choice is destroyed.
	/// </summary>
	List<GameObject> m_choiceList = new List<GameObject>();
	
	// Num
	int m_currentTest, m_maxTest = 7;
	
	// Bool
	bool m_currentTestIsCorrect = false, m_duringAnimation = false;
	
	// Array
	int[] m_leftNum = null, m_rightNum = null;
	
	// Level
	int m_currentLevel;
	/// <summary>
	/// While true, MouseActions ignores the return, info and gold buttons and the redo press;
	/// NewTest resets it to false.
	/// </summary>
	bool m_controlRedo = false;
	#endregion
	
	// Use this for initialization
	void Start()
	{
		// We build the right common items for our app
		BuildCommonUI();
		// We load our asset bundle
		LoadAssetBundle();
		// We need to load our font ( for asian languages this is a must )
		LoadFont();
		// We load our game objects
		InitGameVariables();
		// We set the current test to 0
		m_currentTest = 0;
		// We build the entire section
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	/*override methods*/
	#region override methods
	// We load our game assets in this method
	// Each section have it's own asset bundle
	protected override void LoadAssetBundle()
	{
		// textures and materials
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section6");
		
		// GameObject
		m_callPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Call");
		m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Choice");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Expression");
		// Its children are the weighable items: their names are parsed as integer weights and
		// their order defines the level bands in InitGameVariables.
		m_objectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Object");
	}
	
	protected void LoadFont()
	{
		
		// The font is set on the prefab assets, so every instance made later in BuildSectionUI
		// already carries it; each TextMesh also needs the font's material on its MeshRenderer to
		// draw the glyphs. This needs the prefabs that LoadAssetBundle fills in, hence the order
		// in Start.
		Font m_ChineseFont = ResourceManager.Instance.defaultChineseFont;
		m_callPrefab.transform.Find("0/Left/Num").GetComponent<TextMesh>().font = m_ChineseFont;
		m_callPrefab.transform.Find("0/Left/Num").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		
		m_callPrefab.transform.Find("0/Right/Num").GetComponent<TextMesh>().font = m_ChineseFont;
		m_callPrefab.transform.Find("0/Right/Num").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		
		m_choicePrefab.transform.Find("More/Num").GetComponent<TextMesh>().font = m_ChineseFont;
		m_choicePrefab.transform.Find("More/Num").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		m_choicePrefab.transform.Find("Less/Num").GetComponent<TextMesh>().font = m_ChineseFont;
		m_choicePrefab.transform.Find("Less/Num").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		m_choicePrefab.transform.Find("Equal/Num").GetComponent<TextMesh>().font = m_ChineseFont;
		m_choicePrefab.transform.Find("Equal/Num").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		
		m_expressionPrefab.transform.Find("Point1").GetComponent<TextMesh>().font = m_ChineseFont;
		m_expressionPrefab.transform.Find("Point1").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		m_expressionPrefab.transform.Find("Num/Num0").GetComponent<TextMesh>().font = m_ChineseFont;
		m_expressionPrefab.transform.Find("Num/Num0").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		m_expressionPrefab.transform.Find("Num/Num1").GetComponent<TextMesh>().font = m_ChineseFont;
		m_expressionPrefab.transform.Find("Num/Num1").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		m_expressionPrefab.transform.Find("Com/More").GetComponent<TextMesh>().font = m_ChineseFont;
		m_expressionPrefab.transform.Find("Com/More").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		m_expressionPrefab.transform.Find("Com/Less").GetComponent<TextMesh>().font = m_ChineseFont;
		m_expressionPrefab.transform.Find("Com/Less").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
		m_expressionPrefab.transform.Find("Com/Equal").GetComponent<TextMesh>().font = m_ChineseFont;
		m_expressionPrefab.transform.Find("Com/Equal").GetComponent<MeshRenderer>().material = m_ChineseFont.material;
	}
	
	// We initialize all game variables in this method
	// Set the initial variables values
	// Instantiate our game object
	// Add Listeners to our game object
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_leftNum = new int[m_maxTest];
		m_rightNum = new int[m_maxTest];
		
		// Both pan indices for all seven tests are chosen here, so a redo of the same test shows
		// the same pair.
		for( int i = 0; i < m_maxTest; i++ )
		{
			// Level 0 draws from indices below childCount-14, level 1 from the next seven, any
			// other level from the last seven; Random.Range excludes its upper bound, so with 21
			// children the bands are 0-6, 7-13 and 14-20.
			if( m_currentLevel == 0 )
			{
				m_leftNum[i] = Random.Range( 0, m_objectPrefab.transform.childCount - 14 );
				m_rightNum[i] = Random.Range( 0, m_objectPrefab.transform.childCount - 14 );
			}
			else if( m_currentLevel == 1 )
			{
				m_leftNum[i] = Random.Range( m_objectPrefab.transform.childCount - 14, m_objectPrefab.transform.childCount - 7 );
				m_rightNum[i] = Random.Range( m_objectPrefab.transform.childCount - 14, m_objectPrefab.transform.childCount - 7 );
			}
			else
			{
				m_leftNum[i] = Random.Range( m_objectPrefab.transform.childCount - 7, m_objectPrefab.transform.childCount );
				m_rightNum[i] = Random.Range( m_objectPrefab.transform.childCount - 7, m_objectPrefab.transform.childCount );
			}
			
			// A pair with the same index is rerolled by repeating this i, so the two pans always
			// hold different items; their named weights may still match, which the Equal sign
			// covers.
			if( m_leftNum[i] == m_rightNum[i])
			{
				i--;
			}
		}
	}
	
	protected override void BuildSectionUI()
	{
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3( p_player.transform.position.x, -3.4f, 0.0f );
		
		/*Build section*/
		m_call = Instantiate(m_callPrefab);
		m_call.name = "Call";
		// The right weight label starts fully transparent; MoveNum fades it in after the player
		// answers.
		m_call.transform.Find("0/Right/Num").GetComponent<MeshRenderer>().material.color = new Vector4( 1f, 1f, 1f, 0f);
		
		
		m_choice = Instantiate(m_choicePrefab);
		m_choice.name = "Choice";
		m_choice.transform.position = new Vector3( -3.5f, 1.35f, 0 );
		for( int i = 0; i < m_choice.transform.childCount; i++ )
		{
			
			m_choiceList.Add( m_choice.transform.GetChild(i).gameObject );
		}
		
		m_expression = Instantiate(m_expressionPrefab);
		m_expression.name = "Expression";
		m_expression.transform.position = new Vector3( 0, 3.5f, 0 );
		
		// The expression shows the left weight at Point1 and both weights under Num (right in
		// Num0, left in Num1); Num0 and Num1 are made transparent until MoveNum reveals them.
		m_expression.transform.Find("Point1").GetComponent<TextMesh>().text = ( m_objectPrefab.transform.GetChild(m_leftNum[m_currentTest]).name ) + "g";
		m_expression.transform.Find("Num/Num0").GetComponent<TextMesh>().text = ( m_objectPrefab.transform.GetChild(m_rightNum[m_currentTest]).name ) + "g";
		m_expression.transform.Find("Num/Num1").GetComponent<TextMesh>().text = ( m_objectPrefab.transform.GetChild(m_leftNum[m_currentTest]).name ) + "g";
		m_expression.transform.Find("Num/Num0").GetComponent<MeshRenderer>().material.color = new Color32( 82, 25, 0, 0 );
		m_expression.transform.Find("Num/Num1").GetComponent<MeshRenderer>().material.color = new Color32( 82, 25, 0, 0 );
		
		// Heights come from the prefab children so each item can be raised by half its height,
		// less 0.15, to sit on its pan's Point.
		float l = m_objectPrefab.transform.GetChild(m_leftNum[m_currentTest]).GetComponent<Renderer>().bounds.size.y;
		float r = m_objectPrefab.transform.GetChild(m_rightNum[m_currentTest]).GetComponent<Renderer>().bounds.size.y;
		
		m_object = Instantiate(m_objectPrefab);
		m_object.name = "Object";
		m_call.transform.Find("0/Left/Num").GetComponent<TextMesh>().text = ( m_object.transform.GetChild(m_leftNum[m_currentTest]).name ) + "g";
		m_call.transform.Find("0/Right/Num").GetComponent<TextMesh>().text = ( m_object.transform.GetChild(m_rightNum[m_currentTest]).name ) + "g";
		
		m_object.transform.GetChild(m_leftNum[m_currentTest]).gameObject.SetActive( true );
		m_object.transform.GetChild(m_leftNum[m_currentTest]).transform.position = m_call.transform.Find("0/Left/Point").position + new Vector3( 0.0f, (l*0.5f) - 0.15f , 0.0f );
		m_object.transform.GetChild(m_rightNum[m_currentTest]).gameObject.SetActive( true );
		m_object.transform.GetChild(m_rightNum[m_currentTest]).transform.position = m_call.transform.Find("0/Right/Point").position + new Vector3( 0.0f, (r*0.5f) - 0.15f , 0.0f );
		// Parenting under the call's "0" node makes the items tilt together with the beam rotated
		// below.
		m_object.transform.SetParent(m_call.transform.Find("0"));
		
		int m_left = int.Parse( m_object.transform.GetChild(m_leftNum[m_currentTest]).name );
		int m_right = int.Parse( m_object.transform.GetChild(m_rightNum[m_currentTest]).name );
		// A positive z angle lowers the left side: weights 50 and 20 give +15 degrees, 20 and 50
		// give -15, and equal weights leave the beam level.
		if( m_left > m_right )
		{
			m_call.transform.Find("0").localEulerAngles = new Vector3( 0f, 0f, 15f );
		}
		else if( m_left < m_right )
		{
			m_call.transform.Find("0").localEulerAngles = new Vector3( 0f, 0f, -15f );
		}
		
		// m_object now points to a copy of the right item placed beside the expression; the first
		// instance stays under m_call and is destroyed with it in NewTest.
		m_object = Instantiate(m_object.transform.GetChild(m_rightNum[m_currentTest]).gameObject);
		m_object.transform.position = m_expression.transform.Find("Point0").position;
		m_object.transform.SetParent(m_expression.transform);
	}
	
	// Mouse events through ButtonHandler class
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Ignores all input while MoveNum runs, so only one answer is handled per test.
		if( m_duringAnimation )
		{
			return;
		}
		if( m_controlRedo )
		{
			if( ( sender == p_returnToLevels || sender == p_info || sender == p_gold ) )
			{
				return;
			}
		}
		base.MouseActions(sender, eventString);
		
		// p_blocked is checked only after base.MouseActions has handled its own buttons.
		if (p_blocked) return;
		
		if (sender == p_redo && eventString == "down" && m_controlRedo == false)
		{
			RedoCurrentTest();
		}
		
		for( int i = 0; i < m_choiceList.Count; i++ )
		{
			if( sender == m_choiceList[i] && eventString == "enter" && ResourceManager.Instance.isTablet == false )
			{
				m_choiceList[i].transform.Find("Enter").localScale = new Vector3( 1.05f, 1.05f, 1f );
			}
			if( sender == m_choiceList[i] && eventString == "exit" )
			{
				m_choiceList[i].transform.Find("Enter").localScale = new Vector3( 1f, 1f, 1f );
				if( ResourceManager.Instance.isTablet && sender == m_iosObj  )
				{
					m_iosObj = null;
				}
			}
			if( ResourceManager.Instance.isTablet && sender == m_choiceList[i]  && eventString == "down")
			{
				m_choiceList[i].transform.Find("Enter").localScale = new Vector3( 1.05f, 1.05f, 1f );
				m_iosObj = sender;
			}
			// A selection fires on "down" with a mouse, but on tablets only on "up" while a press
			// is recorded in m_iosObj and not cancelled by an "exit", so dragging off a button
			// gives no answer.
			if( ( sender == m_choiceList[i] && eventString == "down" && ResourceManager.Instance.isTablet == false ) || ( ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "up" && m_iosObj ) )
			{
				m_duringAnimation = true;
				if( ResourceManager.Instance.isTablet )
				{
					m_iosObj = null;
				}
				m_choiceList[i].transform.Find("Enter").gameObject.SetActive( false );
				m_choiceList[i].transform.Find("Down").gameObject.SetActive( true );
				// The other choices are hidden so only the picked sign remains during the
				// animation.
				for( int j = 0; j < m_choiceList.Count; j++ )
				{
					if( j != i )
					{
						m_choiceList[j].gameObject.SetActive( false );
					}
				}
				StartCoroutine( MoveNum( i ) );
			}
		}
	}
	#endregion
	
	/*protected methods*/
	#region protected and/or intern methods
	// Redo current test
	// We don't need to change our NumberQuestion or check if we can redo because we don't give penalise in this section
	void RedoCurrentTest()
	{
		// m_currentTest is left unchanged, so the rebuilt test shows the same pair of items.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// We need to setup a new test and clean up our test visual objects
	/// The funcion must be protected or intern because we from other classes we will replace the method - child class
	/// </summary>
	protected override void NewTest()
	{
		// Destroying m_call also removes the scale items parented under it; m_object here is the
		// copy under m_expression.
		Destroy( m_call );
		Destroy( m_expression );
		Destroy( m_choice );
		Destroy( m_object );
		
		// Cleared before BuildSectionUI refills it, otherwise references to destroyed choices
		// would stay at the front of the list and shift every index.
		m_choiceList.Clear();
		
		BuildSectionUI();
		
		// Input unlocks only after the new scene exists, so no press can reach half-built objects.
		m_duringAnimation = false;
		m_controlRedo = false;
	}
	#endregion
	
	/*private methods*/
	/// <summary>
	/// Updates the UI on failure.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		// Delegates to the base class version; Finish calls it on a wrong answer.
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Logic end of test.
	/// </summary>
	void Finish()
	{
		
		if( m_currentTestIsCorrect )
		{
			m_currentTest++;
			// Progress is the share of tests passed: after the third correct answer it is 3/7,
			// about 0.43, and the seventh gives 1.
			float l_value = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess( l_value );
		}
		else
		{
			// A failure leaves m_currentTest unchanged, so the same pair comes back.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/*coroutines*/
	#region Coroutines
	/// <summary>
	/// Call it after a failure
	/// </summary>
	/// <returns>The test finish.</returns>
	IEnumerator WaitOnFailure()
	{
		// Waits one second before OnTestFinished so the failure feedback stays visible.
		yield return new WaitForSeconds(1.0f);
		
		OnTestFinished();
	}
	
	/// <summary>
	/// Determines if current test is correct.
	/// </summary>
	/// <returns>The current test.</returns>
	IEnumerator MoveNum( int m_temp )
	{
		// Lets the pressed Down state show briefly before the choice flies to the expression's
		// Sign.
		yield return new WaitForSeconds(0.2f);
		m_choiceList[m_temp].transform.Find("Down").gameObject.SetActive( false );
		Hashtable ht = new Hashtable();
		ht.Add( "position" , m_expression.transform.Find("Sign").position );
		ht.Add( "time" , 0.8f );
		ht.Add( "EaseType" , "linear" );
		iTween.MoveTo( m_choiceList[m_temp], ht );
		
		Hashtable ht1 = new Hashtable();
		ht1.Add( "x" , 1.5f );
		ht1.Add( "y" , 1.5f );
		ht1.Add( "time" , 0.8f );
		ht1.Add( "EaseType" , "linear" );
		iTween.ScaleTo( m_choiceList[m_temp].transform.Find("Num").gameObject , ht1 );
		// Each wait runs slightly longer than its tween so the next step starts after the tween
		// ends.
		yield return new WaitForSeconds(0.81f);
		
		Hashtable ht2 = new Hashtable();
		ht2.Add( "a" , 1 );
		ht2.Add( "time" , 0.5f );
		// Raising alpha to 1 reveals the right-pan label and the expression weights hidden in
		// BuildSectionUI.
		iTween.ColorTo( m_call.transform.Find("0/Right/Num").gameObject , ht2 );
		
		Hashtable ht3 = new Hashtable();
		ht3.Add( "a" , 1 );
		ht3.Add( "time" , 0.5f );
		iTween.ColorTo( m_expression.transform.Find("Num").gameObject , ht3 );
		yield return new WaitForSeconds(0.51f);
		
		// The names cross over: m_lastLeft holds the right pan's weight and m_lastRight the
		// left's, so right 50 against left 20 gives More, matching the expression's order.
		int m_lastLeft = int.Parse( m_objectPrefab.transform.GetChild(m_rightNum[m_currentTest]).name );
		int m_lastRight = int.Parse( m_objectPrefab.transform.GetChild(m_leftNum[m_currentTest]).name );
		GameObject m_lastObj = null;
		// The three branches cover every case, so m_lastObj is always set before it is used below.
		if( m_lastLeft == m_lastRight )
		{
			m_expression.transform.Find("Com/Equal").gameObject.SetActive( true );
			m_lastObj = m_expression.transform.Find("Com/Equal").gameObject;
		}
		else if( m_lastLeft > m_lastRight )
		{
			m_expression.transform.Find("Com/More").gameObject.SetActive( true );
			m_lastObj = m_expression.transform.Find("Com/More").gameObject;
		}
		else if( m_lastLeft < m_lastRight )
		{
			m_expression.transform.Find("Com/Less").gameObject.SetActive( true );
			m_lastObj = m_expression.transform.Find("Com/Less").gameObject;
		}
		
		// The answer is judged by text: the correct sign's TextMesh must read exactly like the
		// chosen button's Num label.
		if( m_lastObj.GetComponent<TextMesh>().text == m_choiceList[m_temp].transform.Find("Num").GetComponent<TextMesh>().text )
		{
			Hashtable ht8 = new Hashtable();
			// A correct sign rises slightly above Sign and grows to 1.5 before the success is
			// reported.
			ht8.Add( "position" , (m_expression.transform.Find("Sign").position + new Vector3( 0f, 0.15f, 0f ) ) );
			ht8.Add( "time" , 0.5f );
			ht8.Add( "EaseType" , "linear" );
			iTween.MoveTo( m_lastObj, ht8 );
			
			Hashtable ht9 = new Hashtable();
			ht9.Add( "x" , 1.5f );
			ht9.Add( "y" , 1.5f );
			ht9.Add( "time" , 0.5f );
			ht9.Add( "EaseType" , "linear" );
			iTween.ScaleTo( m_lastObj , ht9 );
			
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			Hashtable ht10 = new Hashtable();
			ht10.Add( "position" , ( m_expression.transform.Find("Sign").position - new Vector3( 0f, 0.1f, 0f ) ) );
			ht10.Add( "time" , 0.5f );
			ht10.Add( "EaseType" , "linear" );
			iTween.MoveTo( m_lastObj, ht10 );
			
			Hashtable ht11 = new Hashtable();
			ht11.Add( "x" , 1.5f );
			ht11.Add( "y" , 1.5f );
			ht11.Add( "time" , 0.5f );
			ht11.Add( "EaseType" , "linear" );
			iTween.ScaleTo( m_lastObj , ht11 );
			
			yield return new WaitForSeconds(0.5f);
			// A wrong sign turns red and drops to y -4.7 before the failure is reported.
			m_lastObj.GetComponent<TextMesh>().color = Color.red;
			Hashtable ht12 = new Hashtable();
			ht12.Add( "y" , -4.7f );
			ht12.Add( "time" , 0.8f );
			ht12.Add( "EaseType" , "linear" );
			iTween.MoveTo( m_lastObj, ht12 );
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			// The beacon follows the dropped sign, offset 0.25 to its right at y 0.
			p_beaconMiddle.transform.position = new Vector3( m_lastObj.transform.position.x + 0.25f, 0.0f, 0.0f );
			Finish();
		}
	}
	#endregion
}
