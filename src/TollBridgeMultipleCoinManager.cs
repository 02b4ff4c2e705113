/*
 * Runs a coin-comparison round on a toll bridge in six tests: two coins sit on two fragments, the
 * player may swap them with a change button, then presses OK to have the spike animation judge the
 * order. Start loads prefabs, pre-draws coin indexes for every test and builds the scene through
 * BuildSectionUI. Input flows from MouseActions, or iOSMouseActions on tablets, into the
 * ChangeMoney or MoveFragment coroutines, while m_duringAnimation blocks further input.
 * MoveFragment ends in PassTrouble or Failing, which call Finish. NewTest destroys every instance
 * and rebuilds the scene for the current test, so a failed or redone test shows the same coins
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TollBridgeMultipleCoinManager : SectionManager
{
	/// <summary>
	/// Scene instances made by BuildSectionUI; those parked at (100,100) are off-screen and only
	/// serve as clone templates or, for m_bj, as a sprite source.
	/// </summary>
	private GameObject m_bj;
	private GameObject m_spike;
	private GameObject m_fragment;
	private GameObject m_ground;
	private GameObject m_change;
	private GameObject m_ok;
	private GameObject m_money;
	
	/// <summary>
	/// Prefabs loaded once from the asset bundle; NewTest destroys only the instances, so these
	/// stay valid for every rebuild.
	/// </summary>
	private GameObject m_bjPrefabs;
	private GameObject m_spikePrefabs;
	private GameObject m_fragmentPrefabs;
	private GameObject m_groundPrefabs;
	private GameObject m_changePrefabs;
	private GameObject m_okPrefabs;
	private GameObject m_moneyPrefabs;

    /// <summary>
    /// Size of the fragment template's first child sprite, measured in BuildSectionUI before
    /// InitMoney needs it to rest coins on fragments; NewTest zeroes them and they are measured
    /// again.
    /// </summary>
    private float m_fragW;
    private float m_fragH;
	
	private bool m_enter;
	private bool m_enter1;

	/// <summary>
	/// m_listMoney1 keeps the coins made by InitMoney so NewTest can destroy them.
	/// </summary>
	private List<GameObject> m_listMoney1 = new List<GameObject>();
	private List<GameObject> m_listMoney2 = new List<GameObject>();
	private List<GameObject> m_listMoney3 = new List<GameObject>();

	/// <summary>
	/// m_listempty holds one holder object per fragment; each holder's child 0 is its fragment and
	/// child 1 is its coin, and ChangeMoney and MoveFragment find coins through GetChild(1).
	/// </summary>
	private List<GameObject> m_listfragemnt = new List<GameObject>();
	private List<GameObject> m_listchange = new List<GameObject>();
	private List<GameObject> m_listempty = new List<GameObject>();

	/// <summary>
	/// Filled once at start with three values per test (18 in all); test n reads indexes 3n and
	/// 3n+1.
	/// </summary>
	private List<int> m_listmoneynumber = new List<int>();

	/// <summary>
	/// m_obj is the button last pressed (tablet) or hovered (desktop); m_obj2 is the desktop button
	/// that was clicked or last hovered.
	/// </summary>
	private GameObject m_obj;
	private GameObject m_obj2;

    /// <summary>
    /// Advances only in Finish on a pass, so after a failure or redo the rebuilt scene reads the
    /// same coin indexes.
    /// </summary>
    private int m_currentTest;
	private int m_maxTest = 6;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input; ChangeMoney and NewTest clear it.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	
	/// <summary>
	/// InitGameVariables must run before BuildSectionUI, because InitMoney indexes
	/// m_listmoneynumber, and LoadAssetBundle must run before it so the prefabs exist.
	/// </summary>
	private void Start () {
		BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
		InitAllfont();
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
	
	protected override void LoadAssetBundle()
	{
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
		m_spikePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_spike");
		m_fragmentPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_fragment");
		m_groundPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_ground");
		m_changePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_change");
		m_okPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_ok");
		m_moneyPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_money");
	}
	/// <summary>
	/// Draws coin indexes for all m_maxTest tests up front, so NewTest only has to rebuild objects.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		for(int i = 0 ; i < m_maxTest ; i++)
		{
			InitMoneyNumber();
		}
	}

	/// <summary>
	/// Each value lies in 0..20 because the integer Random.Range excludes its maximum; the loop
	/// redraws until all three differ, e.g. 4, 9, 4 is rejected and 4, 9, 13 is appended.
	/// </summary>
	private void InitMoneyNumber()
	{
		int a = 0, b = 0, c = 0;
		do
		{
			a = Random.Range(0,21);
			b = Random.Range(0,21);
			c = Random.Range(0,21);
		}
		while((a == b) || (a == c) || (b == c));

		m_listmoneynumber.Add(a);
		m_listmoneynumber.Add(b);
		m_listmoneynumber.Add(c);
	}

	/// <summary>
	/// Clones the off-screen fragment template num times; BuildSectionUI positions the clones
	/// afterwards.
	/// </summary>
	private void InitFragment(int num)
	{
		for(int i = 0 ; i < num ; i++)
		{
			GameObject obj = Instantiate(m_fragment);
			m_listfragemnt.Add(obj);
		}
	}

	/// <summary>
	/// Names clones "CC1", "CC2" and so on; MouseActions matches the "CC" prefix and ChangeMoney
	/// reads the third character to pick which holders to swap.
	/// </summary>
	private void InitChange(int num)
	{
		for(int i = 0 ; i < num ; i++)
		{
			GameObject obj = Instantiate(m_change);
			obj.name = "CC" + (i+1);
			m_listchange.Add(obj);
		}
	}

	/// <summary>
	/// Clones two children of the money template chosen by the current test's indexes, e.g.
	/// m_currentTest 2 reads entries 6 and 7; the template therefore needs at least 21 children,
	/// because indexes reach 20.
	/// </summary>
	private void InitMoney()
	{
		for(int i = 0 ; i < 2 ; i++)
		{
			GameObject obj = Instantiate(m_money.transform.GetChild(m_listmoneynumber[m_currentTest*3+i]).gameObject);
			// The coin is shifted two fragment widths right of its fragment; its y is the
			// fragment's y plus fragH plus half the coin's height, so the coin's bottom edge sits
			// fragH above the fragment's center.
			obj.transform.position = new Vector2(m_listfragemnt[i].transform.position.x + m_fragW*2.0f,m_listfragemnt[i].transform.position.y + obj.transform.GetComponent<SpriteRenderer>().bounds.size.y/2.0f + m_fragH);
			// Becomes child 1 of the holder, because BuildSectionUI already made the fragment
			// child 0.
			obj.transform.parent = m_listempty[i].transform;
			m_listMoney1.Add(obj);
		}
	}
	/// <summary>
	/// Builds the whole scene; Start and NewTest both call it, and NewTest destroys everything
	/// first.
	/// </summary>
	protected override void BuildSectionUI ()
	{	
		p_player.transform.position = new Vector2(-9.0f, -3.21f);
		
		// The background instance stays off-screen; only its sprite is copied onto the existing
		// Background object.
		m_bj = Instantiate(m_bjPrefabs, new Vector2(100.0f, 100.0f), Quaternion.identity);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		
		m_spike = Instantiate(m_spikePrefabs, new Vector2(-7.4f, -4.68f), Quaternion.identity);

		m_fragment = Instantiate(m_fragmentPrefabs, new Vector2(100.0f, 100.0f), Quaternion.identity);

		m_ground = Instantiate(m_groundPrefabs, new Vector2(0.0f, -5.15f), Quaternion.identity);
		m_ground.transform.GetChild(0).transform.position = new Vector2(-1.629f, -5.15f);
		m_ground.transform.GetChild(1).transform.position = new Vector2(1.61f, -5.15f);

		m_change = Instantiate(m_changePrefabs, new Vector2(100.0f, 100.0f), Quaternion.identity);

		m_ok = Instantiate(m_okPrefabs, new Vector2(7.34f, -4.37f), Quaternion.identity);
        m_ok.name = "OK";

		m_money = Instantiate(m_moneyPrefabs, new Vector2(100.0f, 100.0f), Quaternion.identity);

        // Measured here, before InitMoney runs, since coin placement depends on these sizes.
        m_fragW = m_fragment.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
        m_fragH = m_fragment.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;

		InitFragment(2);
		InitChange(1);
	
		// Creates one holder at the origin per fragment; fragment i is placed at x = -5 + 6i (so
		// -5 and 1), y -2, and parented as the holder's first child.
		for(int i = 0 ; i < m_listfragemnt.Count ; i++)
		{
			GameObject obj = new GameObject();
			obj.transform.position = Vector2.zero;
			m_listempty.Add(obj);

			m_listfragemnt[i].transform.position = new Vector2(-5 + i * 6 , -2.0f);
			m_listfragemnt[i].transform.parent = obj.transform;
		}

		// The change button sits between the two fragments; InitMoney runs last because it needs
		// the holders and the fragment positions.
		m_listchange[0].transform.position = new Vector2(-0.41f, -2.0f);
		InitMoney();

	}
	
	/// <summary>
	/// Marks the test as not correct and rebuilds it; m_currentTest is unchanged, so the same coins
	/// return.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	/// <summary>
	/// Tablet input: a press records the object and lights its highlight (child 1 on change
	/// buttons, child 0 on OK), a release on the same object acts, and exit cancels.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		string name = sender.name.Substring(0 , 2);

		if(name == "CC")
		{
			if(eventString == "down")
			{
				m_enter = true;
				m_obj = sender;
				m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			}
			// Acting only when the released object matches the pressed one means dragging off a
			// button and releasing does nothing.
			if(eventString == "up" && sender == m_obj)
			{
				m_duringAnimation = true;
				m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				StartCoroutine(ChangeMoney(m_obj));
			}
			
			if(eventString == "exit" && sender == m_obj)
			{
				m_obj = null;
				m_enter = false;
				
				for(int i = 0 ; i < m_listchange.Count ; i++)
				{
					m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}

		if(name == "OK")
		{
			if(eventString == "down")
			{
				m_enter1 = true;
				m_obj = sender;
				
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				
			}
			if(eventString == "up" && sender == m_obj)
			{
				// Disabling the OK collider and every change button's collider stops further swaps
				// or judgments until NewTest creates fresh objects.
				m_duringAnimation = true;
				m_obj.GetComponent<BoxCollider2D>().enabled = false;
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

				for(int i = 0 ; i < m_listchange.Count ; i++)
				{
					m_listchange[i].transform.GetComponent<BoxCollider2D>().enabled = false;
				}
				StartCoroutine(MoveFragment(m_obj));
			}
			if(eventString == "exit" && sender == m_obj)
			{
				m_enter1 = false;
				
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_obj = null;
			}
		}
	}
	/// <summary>
	/// Input is filtered in order: any running animation, then base handling, then p_blocked, then
	/// the redo button, then status-bar children, before routing by platform.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if(m_duringAnimation) return;
		base.MouseActions(sender, eventString);
		
		if(p_blocked) return;
		
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}

        // Status-bar children get only the base handling above.
        if(sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
		
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{		
			// Desktop input: hovering lights the highlight and clicking acts at once; the first
			// two characters of the name pick the handler.
			string name = sender.name.Substring(0 , 2);

			if(name == "CC")
			{
				if(eventString == "enter")
				{
					m_obj = sender;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					m_obj2 = m_obj;
				}
				if(eventString == "down" )
				{
					m_duringAnimation = true;
					m_obj2 = sender;
					m_obj2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					StartCoroutine(ChangeMoney(m_obj2));
				}
				
				if(eventString == "exit")
				{
					for(int i = 0 ; i < m_listchange.Count ; i++)
					{
						m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}

			if(name == "OK")
			{
				if(eventString == "enter")
				{
					m_obj = sender;
					
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_obj2 = m_obj;
					
				}

				if(eventString == "down")
				{
					m_duringAnimation = true;
					m_obj2 = sender;
					m_obj2.GetComponent<BoxCollider2D>().enabled = false;
					m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					
					for(int i = 0 ; i < m_listchange.Count ; i++)
					{
						m_listchange[i].transform.GetComponent<BoxCollider2D>().enabled = false;
					}
					
					StartCoroutine(MoveFragment(m_obj2));
				}

				if(eventString == "exit")
				{
					m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Swaps the coins of two neighbouring holders with a tween, then swaps their parents so each
	/// coin still sits at child index 1.
	/// </summary>
	private IEnumerator ChangeMoney(GameObject gameobj)
	{
		yield return new WaitForSeconds(0.1f);
		// Third character of the button name, e.g. "CC1" gives "1".
		string num = gameobj.name.Substring(2,1);

		if(num == "1")
		{
			// Each coin moves linearly to the other coin's x over 0.7 seconds, and y is unchanged.
			iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[1].transform.GetChild(1).transform.position.x ,"time" , 0.7f ,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[0].transform.GetChild(1).transform.position.x ,"time" , 0.7f ,"easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.7f);

			// Order matters: reparenting appends to the end. After this line holder 1 has
			// fragment, its own coin and the new coin, so GetChild(1) on the next line is still
			// holder 1's original coin, and moving it leaves each holder with its coin at index 1.
			m_listempty[0].transform.GetChild(1).gameObject.transform.parent = m_listempty[1].transform;
			m_listempty[1].transform.GetChild(1).gameObject.transform.parent = m_listempty[0].transform;

			yield return new WaitForSeconds(0.1f);	
			// Input returns about 0.9 seconds after the swap started.
			m_duringAnimation = false;

		}
		// A name whose third character is "2" swaps holders 1 and 2 in the same way.
		if(num == "2")
		{
			iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[2].transform.GetChild(1).transform.position.x ,"time" , 0.7f ,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[1].transform.GetChild(1).transform.position.x ,"time" , 0.7f ,"easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.7f);

			m_listempty[1].transform.GetChild(1).gameObject.transform.parent = m_listempty[2].transform;
			m_listempty[2].transform.GetChild(1).gameObject.transform.parent = m_listempty[1].transform;

			yield return new WaitForSeconds(0.1f);	
			m_duringAnimation = false;
		}
	}

	/// <summary>
	/// Judges the current order: the holders' coin values decide which fragments drop, then the
	/// spike sequence plays and the test ends in PassTrouble or Failing.
	/// </summary>
	private IEnumerator MoveFragment(GameObject gameobj)
	{
		// Hides both sprite children of every change button while the judgment plays.
		for(int i = 0 ; i < m_listchange.Count ; i++)
		{
			m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_listchange[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		}
		yield return new WaitForSeconds(0.1f);

		// Reads the first four characters of each coin's name as an integer; Instantiate names a
		// clone after its source child plus "(Clone)", so the money template's child names must
		// start with four characters int.Parse accepts, otherwise it throws.
		int a = int.Parse(m_listempty[0].transform.GetChild(1).name.Substring(0,4));
		int b = int.Parse(m_listempty[1].transform.GetChild(1).name.Substring(0,4));
		// Left value smaller than right: the left fragment drops to -4.09 and the right one to
		// -2.22, and the sequence ends in PassTrouble.
		if(a<b)
		{
			iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y" , -4.09f ,"time" , 0.5f ,"easetype", iTween.EaseType.linear));
			// Uses the same y formula as InitMoney, so the coin keeps resting on its fragment as
			// the fragment moves.
			iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y" , (-4.09f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y/2.0f),"time" , 0.5f ,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y" , -2.22f ,"time" , 0.5f	 ,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("y" , (-2.22f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y/2.0f) ,"time" , 0.5f ,"easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.55f);

			iTween.MoveTo(m_spike, iTween.Hash("x" , -5.53f , "time" , 0.6f ,"easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.65f);
			iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time" , 0.2f,"easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.2f);
			iTween.MoveTo(m_spike, iTween.Hash("x", -5.05f , "y" , (-3.36f) , "time", 0.3f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.35f);
			iTween.MoveTo(m_spike, iTween.Hash("x" , -4.73f, "y", (-3.76f), "time" , 0.2f , "easetype", iTween.EaseType.linear));
			// The coin is tweened to the position of the spike's first grandchild under child 0,
			// then scaled to zero below.
			iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject ,iTween.Hash("x" , m_spike.transform.GetChild(0).GetChild(0).position.x , "y" , m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f , "time" , 0.3f , "easetype" , iTween.EaseType.linear));

			yield return new WaitForSeconds(0.35f);
			iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x" , 0 , "y" , 0 , "time" , 0.5f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.55f);
			iTween.ScaleTo(m_spike,iTween.Hash("x" , 1.5f , "y" , 1.5f , "z" , 1.5f , "time" , 0.5f , "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.52f);

			iTween.MoveTo(m_spike, iTween.Hash("x" , -2.39f , "time" , 0.5f , "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.55f);

			// This tween uses "speed" instead of "time", so its duration depends on the distance
			// to y 2.55.
			iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y" , 2.55f , "speed" , 4, "easetype" , iTween.EaseType.linear));
			iTween.MoveTo(m_spike,iTween.Hash("x" , 0.98f , "y" , -1.245f , "time" , 0.5f ));

			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_spike,iTween.Hash("x" , 1.378f , "y" , -1.905f , "time" , 0.5f ));
			yield return new WaitForSeconds(0.55f);

			iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject ,iTween.Hash("x" , m_spike.transform.GetChild(0).GetChild(0).position.x , "y" , m_spike.transform.GetChild(0).GetChild(0).position.y  , "time" , 0.3f , "easetype" , iTween.EaseType.linear));

			yield return new WaitForSeconds(0.35f);
			iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x" , 0 , "y" , 0 , "time" , 0.5f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.55f);
			iTween.ScaleTo(m_spike,iTween.Hash("x" , 2.5f , "y" , 2.5f , "z" , 2.5f , "time" , 0.5f , "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.55f);

			iTween.MoveTo(m_spike,iTween.Hash("x" , 5.71f , "time" , 0.5f , "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.55f);

			iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y" , 2.55f , "speed" , 5, "easetype" , iTween.EaseType.linear));
			iTween.MoveTo(m_spike,iTween.Hash("y" , -4.68f , "time" , 0.7f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.75f);
			iTween.MoveTo(m_spike, iTween.Hash("x" , 0 , "time" , 0.8f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.85f);
			iTween.MoveTo(m_spike,iTween.Hash("y" , -9.14f , "time" , 0.7f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.75f);
			// Pass visuals: under the spike's child 1, the sprite at index 2 is hidden and the one
			// at index 0 is shown.
			m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

			yield return new WaitForSeconds(0.1f);
			PassTrouble();
		}
		// Left value larger: the drops are reversed, the left coin rises with its fragment instead
		// of being scaled away, and the sequence ends in Failing.
		if(a>b)
		{
			iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y" , -2.22f ,"time" , 0.5f ,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y" , (-2.22f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y/2.0f),"time" , 0.5f ,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y" , -4.09f ,"time" , 0.5f ,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("y" , (-4.09f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y/2.0f) ,"time" , 0.5f ,"easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.55f);

			iTween.MoveTo(m_spike, iTween.Hash("x" , -5.53f , "time" , 0.6f ,"easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.65f);
			iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time" , 0.2f,"easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.2f);
			iTween.MoveTo(m_spike, iTween.Hash("x", -5.07f , "y" , (-4.32f) , "time", 0.2f));

			yield return new WaitForSeconds(0.25f);
			iTween.MoveTo(m_spike, iTween.Hash("x" , -4.74f, "y", (-4.69f), "time" , 0.3f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.35f);
			iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y" , 2.55f , "speed" , 4, "easetype" , iTween.EaseType.linear));
			iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y" , (2.55f  + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y/2.0f) ,"speed" , 4, "easetype" , iTween.EaseType.linear));
			
			iTween.MoveTo(m_spike, iTween.Hash("x", -0.979f,  "time" , 0.8f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.85f);
			iTween.MoveTo(m_spike,iTween.Hash("y" , -6.45f , "time" , 0.8f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.85f);
			// Failure visuals: indexes 2 and 0 are hidden and index 1 is shown.
			m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

			yield return new WaitForSeconds(0.1f);
			Failing();
		}
		// Equal values: both fragments drop to -4.09; the pass sequence plays with different spike
		// waypoints and still ends in PassTrouble.
		if(a == b)
		{
			iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y" , -4.09f ,"time" , 0.5f ,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y" , (-4.09f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y/2.0f),"time" , 0.5f ,"easetype", iTween.EaseType.linear));
			
			iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y" , -4.09f ,"time" , 0.5f ,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("y" , (-4.09f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y/2.0f) ,"time" , 0.5f ,"easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.55f);
			iTween.MoveTo(m_spike, iTween.Hash("x" , -5.53f , "time" , 0.6f ,"easetype", iTween.EaseType.linear));
			

			yield return new WaitForSeconds(0.65f);
			iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time" , 0.2f,"easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.2f);
			iTween.MoveTo(m_spike, iTween.Hash("x", -5.05f , "y" , (-3.36f) , "time", 0.3f , "easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.35f);
			iTween.MoveTo(m_spike, iTween.Hash("x" , -4.73f, "y", (-3.76f), "time" , 0.2f , "easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject ,iTween.Hash("x" , m_spike.transform.GetChild(0).GetChild(0).position.x , "y" , m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f , "time" , 0.3f , "easetype" , iTween.EaseType.linear));

			yield return new WaitForSeconds(0.35f);
			iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x" , 0 , "y" , 0 , "time" , 0.5f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.55f);
			iTween.ScaleTo(m_spike,iTween.Hash("x" , 1.5f , "y" , 1.5f , "z" , 1.5f , "time" , 0.5f , "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.52f);

			iTween.MoveTo(m_spike, iTween.Hash("x" , -2.39f , "time" , 0.5f , "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.55f);

			iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y" , 2.55f , "speed" , 4, "easetype" , iTween.EaseType.linear));
			iTween.MoveTo(m_spike,iTween.Hash("x" , -0.25f , "y" , -2.23f , "time" , 0.6f ));

			yield return new WaitForSeconds(0.6f);
			iTween.MoveTo(m_spike,iTween.Hash("x" , 1.378f , "y" , -3.74f , "time" , 0.6f ));
			yield return new WaitForSeconds(0.65f);

			iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject ,iTween.Hash("x" , m_spike.transform.GetChild(0).GetChild(0).position.x , "y" , m_spike.transform.GetChild(0).GetChild(0).position.y  , "time" , 0.3f , "easetype" , iTween.EaseType.linear));

			yield return new WaitForSeconds(0.35f);
			iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x" , 0 , "y" , 0 , "time" , 0.5f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.55f);
			iTween.ScaleTo(m_spike,iTween.Hash("x" , 2.5f , "y" , 2.5f , "z" , 2.5f , "time" , 0.5f , "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.55f);

			iTween.MoveTo(m_spike,iTween.Hash("x" , 5.71f , "time" , 0.5f , "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.55f);

			iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y" , 2.55f , "speed" , 5, "easetype" , iTween.EaseType.linear));
			iTween.MoveTo(m_spike,iTween.Hash("y" , -4.68f , "time" , 0.4f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.75f);
			iTween.MoveTo(m_spike, iTween.Hash("x" , 0 , "time" , 0.8f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.85f);
			iTween.MoveTo(m_spike,iTween.Hash("y" , -9.14f , "time" , 0.7f , "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(0.75f);
			m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

			yield return new WaitForSeconds(0.1f);
			PassTrouble();
		}
	}

	/// <summary>
	/// Keeps input blocked, records a pass and hands off to Finish.
	/// </summary>
	private void PassTrouble()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}
	/// <summary>
	/// Keeps input blocked, records a failure and hands off to Finish.
	/// </summary>
	private void Failing()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}

	private void InitAllfont()
	{

	}

	/// <summary>
	/// Destroys every instance and list entry, then rebuilds, so colliders disabled by OK and
	/// sprites hidden during the judgment come back from the prefabs. m_listmoneynumber and
	/// m_currentTest are kept, so the rebuild shows the current test's coins.
	/// </summary>
	protected override void NewTest ()
	{
		DesstroyList(m_listMoney1);
		DesstroyList(m_listMoney2);
		DesstroyList(m_listMoney3);

		DesstroyList(m_listfragemnt);
		DesstroyList(m_listchange);
		DesstroyList(m_listempty);

		Destroy(m_bj);
		Destroy(m_spike);
		Destroy(m_fragment);
		Destroy(m_ground);
		Destroy(m_change);
		Destroy(m_ok);
		Destroy(m_money);

        m_fragW = 0;
        m_fragH = 0;

		m_enter = false;
		m_enter1 = false;
		// Clearing the flag lets input reach the rebuilt scene.
		m_duringAnimation = false;
		
		BuildSectionUI();
        ChangeiOSConfirmButton(false);
	}

	/// <summary>
	/// Destroys each object, then clears the list, so BuildSectionUI's Add calls start again at
	/// index 0 and holder indexes 0 and 1 refer to the new objects.
	/// </summary>
	private void DesstroyList(List<GameObject> list)
	{
		for(int i = 0 ; i < list.Count ; i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	/// <summary>
	/// Declares a method with the base name that forwards to the base version; Finish calls it on
	/// failure.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation()
	{
		
	}
	
	// Used to indicate, done with current test, set things up for button handlers.
	private void Finish()
	{	
		// On a pass the progress is the number of passed tests over m_maxTest; e.g. m_currentTest
		// going from 2 to 3 gives 3 / 6 = 0.5, and the float cast keeps integer division from
		// giving 0.
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			
			float normalizedProgress = (float)m_currentTest / m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(normalizedProgress);
		}
		else
		{
            // On failure m_currentTest stays, so the next build repeats the same coins.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
}
