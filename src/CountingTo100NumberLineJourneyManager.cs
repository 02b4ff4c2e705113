/*
 * Runs a number-line exercise in which the child finds a target number by scrolling a ruler of
 * ticks from 0 to 100, then taps the matching tick. Start loads the prefabs, draws seven random
 * targets for the current level and builds the scene. Mouse or tablet events feed MouseActions,
 * which either turns a page or commits a pick. A pick runs StartAnimation, which judges the
 * answer, shows the chosen number flying to the target slot and ends in Finish. NewTest tears down
 * every per-test object and rebuilds, while the _reset flag lets a redo keep the same number and
 * page. _duringAnimation blocks input while any coroutine is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CountingTo100NumberLineJourneyManager : SectionManager
{
	//################################################------Variables------##########################
	private GameObject                   _bgAndGo;
	private GameObject                   _headGo;
	private GameObject                   _numGo;
	private GameObject                   _pageUpGo;
	private GameObject                   _pageDownGo;
	private GameObject                   _chanceGo;
	/// <summary>
	/// Holds the children of the chance prefab. Each page turn destroys the last entry, so its
	/// count is the number of page turns left.
	/// </summary>
	private List<GameObject>             _chanceList = new List<GameObject>();
	private int                          _originalNum;
	/// <summary>
	/// While true, Update grows the flying number's text a little each frame.
	/// </summary>
	private bool                         _change;
	private int                          _currectPage;
	private bool                         _reset;
	/// <summary>
	/// Remembers the page chosen for the current target, so that a redo can restore it.
	/// </summary>
	private int                          _storePage;
	private int[] numArr;
	/// <summary>
	/// Number of targets per run, and the denominator of the progress fraction in Finish.
	/// </summary>
	int _maxTest = 7;
	private int _currentTest;
	private bool _currentTestIsCorrect;
	/// <summary>
	/// Input lock set for the whole length of PageAnimation and StartAnimation.
	/// </summary>
	private bool _duringAnimation;
	private int _currentLevel;

	//################################################------End of Variables------###################
	
	//################################################------Prefabs------#############################

	private GameObject HeadPrefab;
	private GameObject NumberPrefab1;
	private GameObject Prefab1_2;
	private GameObject PagePrefab;
	private GameObject ChancePrefab;
	private bool m_isDown;
	/// <summary>
	/// Object that received the last MouseEnter; on tablets a page button only fires if "up"
	/// arrives on this same object.
	/// </summary>
	private GameObject m_obj;
	private int[] m_upOrDown;
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tick chosen on a tablet, held until the confirm button commits it.
	/// </summary>
	private GameObject m_confirmedResult;

	private Vector2[] m_playerPos;

	
	//##############################################------End of Prefabs------########################
	
	//##############################################------Sections------###############################
	void Start()
	{
		// LoadAssetBundle must run before BuildSectionUI because it fills the prefab fields.
		// InitGameVariables must also run first because it fills numArr, which CreateOriginalNum
		// reads.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update()
	{
		if (!p_blocked)
		{
			// The size step is applied once per frame, so the growth speed follows the frame rate.
			ChangeNumSize();
		}
	}
	
	protected override void LoadAssetBundle()
	{
		HeadPrefab         = p_assetBundle.LoadAsset("HeadPrefab") as GameObject;
		NumberPrefab1       = p_assetBundle.LoadAsset("NumberPrefab1") as GameObject;
		Prefab1_2          = p_assetBundle.LoadAsset("Prefab1_2") as GameObject;
		PagePrefab         = p_assetBundle.LoadAsset("PagePrefab") as GameObject;
		ChancePrefab       = p_assetBundle.LoadAsset("ChancePrefab") as GameObject;
	}
	
	/// <summary>
	/// Fills numArr with one target per test. Random.Range with int arguments excludes the upper
	/// bound, so level 0 gives 0 to 35, level 1 gives 0 to 60, and higher levels give 0 to 100.
	/// Duplicates are possible.
	/// </summary>
	protected override void InitGameVariables()
	{
		_currentLevel = GameController.Instance.currentLevel;
		numArr = new int[_maxTest];
		for (int i = 0; i < _maxTest; i++)
		{
			if (_currentLevel == 0)
			{
				numArr[i] = Random.Range(0, 36);
			}
			else if (_currentLevel == 1)
			{
				numArr[i] = Random.Range(0, 61);
			}
			else
			{
				numArr[i] = Random.Range(0, 101);
			}
		}
	}
	
	private void InitAllfont()
	{
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	
	/// <summary>
	/// Rebuilds the whole test scene. CreateOriginalNum must run before CreateCurrentPage, because
	/// CreateCurrentPage clears _reset and CreateOriginalNum reads it.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.localPosition = new Vector3(-8.85f, -7.8f, 0f);
		_duringAnimation = false;
		_bgAndGo = Instantiate(Prefab1_2);
		CreateOriginalNum();
		CreateCurrentPage();
		_chanceGo = Instantiate(ChancePrefab);
		foreach (Transform child in _chanceGo.transform)
		{
			_chanceList.Add(child.gameObject);
		}
		CreatePageGo();
		// Each page is 14 units wide, so the ruler container is shifted left by 14 times the
		// starting page.
		_bgAndGo.transform.Find("Parent").localPosition = new Vector3(-14f * _currectPage, 0f, 0f);
		
		_headGo = Instantiate(HeadPrefab);
		_headGo.transform.localPosition = new Vector3(-7f, _headGo.transform.localPosition.y, 0f);
		_headGo.SetActive(false);
	}
	
	/// <summary>
	/// Picks the starting ruler page. Levels 0 and 1 always start at page 0. Higher levels start
	/// within five pages of the target's tens page, clamped to 0 to 9. For example, a target of 87
	/// gives tens 8, an upper bound of 13 clamped to 9 and a lower bound of 3, so the page is 3 to
	/// 9 inclusive.
	/// </summary>
	private void CreateCurrentPage()
	{
		if (!_reset)
		{
			if (_currentLevel == 0 || _currentLevel == 1)
			{
				_currectPage = 0;
			}
			else
			{
				int temp = _originalNum / 10;
				int higherBound = temp + 5;
				if (higherBound > 9)
				{
					higherBound = 9;
				}
				int lowerBound = temp - 5;
				if (lowerBound < 0)
				{
					lowerBound = 0;
				}
				_currectPage = Random.Range(lowerBound, higherBound + 1);
			}
			
			_storePage = _currectPage;
		}
		else
		{
			_currectPage = _storePage;
			// _reset is true on this branch, so toggling it clears the flag and the next rebuild
			// picks a fresh page.
			_reset = !_reset;
		}
	}
	
	private void CreateOriginalNum()
	{
		// Despite its name this holds the target value itself, not an index. On a redo
		// _currentTest is unchanged, so the shown number stays the same.
		int numArrIdx = numArr[_currentTest];
		if (!_reset)
		{
			_originalNum = numArrIdx;
		}
		_bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = _originalNum.ToString();
	}
	
	private void CreatePageGo()
	{
		_pageDownGo = Instantiate(PagePrefab);
		_pageDownGo.name = "PageDown";
		_pageUpGo = Instantiate(PagePrefab);
		_pageUpGo.name = "PageUp";
		// The up button reuses the page prefab, turned around and placed on the left. The two
		// buttons are told apart only by the names set above.
		_pageUpGo.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
		_pageUpGo.transform.localPosition = new Vector3(-7f, _pageDownGo.transform.localPosition.y, 0f);
		
		if (_currectPage == 0)
		{
			_pageUpGo.SetActive(false);
		}
	}
	#region Mouse Events
	/// <summary>
	/// Tablet flow. Page buttons highlight on "down" and fire on "up" only if the finger is still
	/// on the same button, and "exit" clears the highlight. Any other object is highlighted on
	/// "enter" and remembered, and the pick is committed only when the confirm button gets "down".
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender.name == "PageDown" || sender.name == "PageUp")
		{
			ChangeiOSConfirmButton(false);
			if (eventString == "down")
			{
				MouseEnter(sender);
			}
			if (eventString == "up" && sender == m_obj)
			{
				MouseDown(sender);
			}
			if (eventString == "exit" && m_obj)
			{
				MouseExit(sender);
			}
		}
		
		else
		{
			if (sender != p_iOSConfirmButton)
			{
				if (eventString == "enter")
				{
					// Clears any page-button highlight, so that only the tick being hovered
					// appears selected.
					MouseExit(_pageDownGo);
					MouseExit(_pageUpGo);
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
	}
	
	/// <summary>
	/// Input is ignored during animations. The base handler runs first and may set p_blocked.
	/// Presses on status bar children are handled only by the base and the redo check.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (_duringAnimation)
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
			else
			{
				// On desktop, any event other than "enter" or "down" is treated as an exit.
				MouseExit(sender);
			}
		}	
	}
	
	
	/// <summary>
	/// A page button hides every control and scrolls. Any other sender is taken to be a tick
	/// hotspot, whose parent is named after its number. The head marker is moved over it, the pick
	/// is judged and the answer animation starts.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		if (sender.name == "PageDown" || sender.name == "PageUp")
		{
			MouseExit(sender);
			_pageDownGo.SetActive(false);
			_pageUpGo.SetActive(false);
			_headGo.SetActive(false);
			StartCoroutine(PageAnimation(sender, 2f));
		}
		else
		{
			_headGo.SetActive(true);
			Transform parent = sender.transform.parent;
			Transform childNum = parent.Find("Num");
			// Unparenting keeps the world position, so localPosition now reads the tick number's
			// world position. Reparenting afterwards restores the hierarchy without moving it.
			childNum.transform.parent = null;
			Vector3 temp = childNum.localPosition;
			childNum.parent = parent;
			_headGo.transform.localPosition = new Vector3(temp.x, _headGo.transform.localPosition.y, 0f);
			Judge(sender);
			_pageDownGo.SetActive(false);
			_pageUpGo.SetActive(false);
			_chanceGo.SetActive(false);
			StartCoroutine(StartAnimation(sender, 1f));
		}
	}
	
	private void MouseExit(GameObject sender)
	{
		m_obj = null;
		m_isDown = false;
		if (sender.name == "PageDown" || sender.name == "PageUp")
		{
			sender.transform.GetComponent<SpriteRenderer>().color = Color.white;
		}
	}
	
	/// <summary>
	/// Highlights page buttons in blue. For ticks it moves the head marker over the hovered number,
	/// using the same unparent trick as MouseDown.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		m_isDown = true;
		m_obj = sender;
		if (sender.name == "PageDown" || sender.name == "PageUp")
		{
			sender.transform.GetComponent<SpriteRenderer>().color = Color.blue;
		}
		else
		{
			_headGo.SetActive(true);
			Transform parent = sender.transform.parent;
			Transform childNum = parent.Find("Num");
			childNum.transform.parent = null;
			Vector3 temp = childNum.localPosition;
			childNum.parent = parent;
			_headGo.transform.localPosition = new Vector3(temp.x, _headGo.transform.localPosition.y, 0f);
		}
	}
	#endregion
	
	/// <summary>
	/// The tick object's name is its number, so the pick is correct when that name equals the
	/// target as text.
	/// </summary>
	private void Judge(GameObject go)
	{
		if (go.transform.parent.name == _originalNum.ToString())
		{
			_currentTestIsCorrect = true;
		}
		else
		{
			_currentTestIsCorrect = false;
		}
	}
	
	private void CreateNumGo(GameObject go, GameObject gg)
	{
		// Spawns a copy of the picked number in blue at the tick's world position. Its small
		// starting size of 0.05 is what ChangeNumSize grows from.
		_numGo = Instantiate(NumberPrefab1);
		string text = go.transform.parent.name;
		_numGo.transform.Find("Num").GetComponent<TextMesh>().text = text;
		
		_numGo.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0.0f / 255f, 155f / 255f, 255.0f / 255.0f, 1f);
		_numGo.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.05f;
		Transform parent = go.transform.parent;
		Transform childNum = parent.Find("Num");
		childNum.transform.parent = null;
		Vector3 temp = childNum.localPosition;
		childNum.parent = parent;
		_numGo.transform.localPosition = new Vector3(temp.x, temp.y, 0f);
	}
	
	/// <summary>
	/// Adds 0.001 per frame until the size reaches about 0.099, so growing from 0.05 takes roughly
	/// fifty frames.
	/// </summary>
	private void ChangeNumSize()
	{
		if (_change)
		{
			_numGo.transform.Find("Num").GetComponent<TextMesh>().characterSize += 0.001f;
			if (_numGo.transform.Find("Num").GetComponent<TextMesh>().characterSize >= 0.099)
			{
				_change = false;
			}
		}
	}
	
	private IEnumerator PageAnimation(GameObject sender, float time)
	{
		// Level 0 scrolls by half a page per turn, and other levels scroll by a full 14-unit page.
		_duringAnimation = true;
		int offset;
		if (_currentLevel == 0)
		{
			offset = 7;
		}
		else
		{
			offset = 14;
		}
		if (sender.name == "PageDown")
		{
			iTween.MoveTo(_bgAndGo.transform.Find("Parent").gameObject, iTween.Hash("x", _bgAndGo.transform.Find("Parent").localPosition.x - offset, //双引号内部不能换为单引号
			                                                                       "time", time));
		}
		else
		{
			iTween.MoveTo(_bgAndGo.transform.Find("Parent").gameObject, iTween.Hash("x", _bgAndGo.transform.Find("Parent").localPosition.x + offset,
			                                                                       "time", time));
		}
		yield return new WaitForSeconds(time);
		
		_pageDownGo.SetActive(true);
		_pageUpGo.SetActive(true);
		if (sender.name == "PageDown")
		{
			_currectPage++;
			// Every turn, in either direction, uses up one chance by destroying the last chance
			// object.
			GameObject go = _chanceList[_chanceList.Count - 1];
			_chanceList.Remove(go);
			Destroy(go);
			if (_currectPage > 0)
			{
				_pageUpGo.SetActive(true);
			}
			// With no chances left, both buttons stay hidden, and the child can only pick from the
			// ticks on screen.
			if (_chanceList.Count == 0)
			{
				_pageUpGo.SetActive(false);
				_pageDownGo.SetActive(false);
			}
		}
		else if (sender.name == "PageUp")
		{
			_currectPage--;
			GameObject go = _chanceList[_chanceList.Count - 1];
			_chanceList.Remove(go);
			Destroy(go);
			// Page 0 is the left edge, so the up button is hidden there.
			if (_currectPage == 0)
			{
				_pageUpGo.SetActive(false);
			}
			if (_chanceList.Count == 0)
			{
				_pageUpGo.SetActive(false);
				_pageDownGo.SetActive(false);
			}
		}
		_duringAnimation = false;
	}
	
	/// <summary>
	/// Plays the result of a pick and then calls Finish. The picked number flies to just below the
	/// target slot while it grows. A correct pick settles into the slot, turns green, and the
	/// player walks off. A wrong pick turns red and drops toward the player.
	/// </summary>
	private IEnumerator StartAnimation(GameObject obj, float time)
	{
		_duringAnimation = true;
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		GameObject returnGo = _bgAndGo.transform.Find("Parent").gameObject;
		_headGo.transform.parent = returnGo.transform; 
		GameObject gg = null;
		CreateNumGo(obj, gg);
		
		for (int i = 0; i < 10; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				// Each ruler i holds ticks i*10 to i*10+10, so ruler 3 has ticks 30 to 40, and
				// every hotspot is disabled so no second pick can be made.
				returnGo.transform.Find("NumberRuler" + i.ToString() + "/" + (i * 10 + j).ToString() + "/Enter").GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		_numGo.transform.GetComponent<SpriteRenderer>().enabled = false;
		
		Vector3 rect = _bgAndGo.transform.Find("Num").localPosition;
		iTween.MoveTo(_numGo, iTween.Hash("x", rect.x, 
		                                 "y", rect.y - 1f, 
		                                 "easeType", "linear",
		                                 "time", 1
		                                 ));		
		_change = true;
		yield return new WaitForSeconds(1f);
		if (_currentTestIsCorrect)
		{
			iTween.MoveTo(_numGo, iTween.Hash("y", rect.y, 
			                                 "time", 0.5f
			                                 ));
			yield return new WaitForSeconds(0.3f);
			// Clears the target text so that the flown-in number appears to take its place.
			_bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = null;
			yield return new WaitForSeconds(0.2f);
			p_player.transform.localPosition = new Vector3(-8.85f, -4.2f, 0f);
			iTween.MoveTo(returnGo, iTween.Hash("y", returnGo.transform.localPosition.y + 2f,
			                                    "time", time
			                                    ));
			_numGo.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0.0f / 255f, 200.0f / 255f, 50.0f / 255.0f, 1f);
			yield return new WaitForSeconds(time);
			p_playerAnimator.SetInteger("walkstatus", 1);
			iTween.MoveTo(p_player, iTween.Hash("x", 6,
			                                    "easeType", "linear",
			                                    "time", 4f
			                                    ));
			yield return new WaitForSeconds(3f);
			Finish();
		}
		else//error
		{
			// Single-digit picks have no tens digit to compare, so the whole number is rejected at
			// once.
			if (int.Parse(obj.transform.parent.name) < 10)  
			{
				iTween.MoveTo(_numGo, iTween.Hash("y", _numGo.transform.localPosition.y + 0.3f, 
				                                 "time", 0.3f
				                                 ));
				yield return new WaitForSeconds(0.3f);
				p_player.transform.localPosition = new Vector3(-8.85f, -4.2f, 0f);
				_numGo.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(255f / 255f,100.0f / 255f, 100.0f / 255.0f, 1f);				
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(_numGo, iTween.Hash("y", p_player.transform.localPosition.y - 0.5f, 
				                                 "time", time
				                                 ));
				iTween.MoveTo(returnGo, iTween.Hash("y", returnGo.transform.localPosition.y + 2f,
				                                    "time", time
				                                    )); //回位
				yield return new WaitForSeconds(time);
			}
			else
			{
				// Splits the pick into a tens digit and a ones digit, so that a partly right
				// answer can be shown. For example, picking 43 gives "4" and "3".
				GameObject gg1 = Instantiate(NumberPrefab1);
				gg1.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.1f;
				gg1.transform.Find("Num").GetComponent<TextMesh>().text = (int.Parse(obj.transform.parent.name) / 10).ToString();
				gg1.transform.localPosition = new Vector3(-0.31f, _numGo.transform.localPosition.y, 0f);
				
				gg1.transform.GetComponent<SpriteRenderer>().enabled = false;
				gg1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0.0f / 255f, 200.0f / 255f, 50.0f / 255.0f, 1f);
				
				GameObject gg2 = Instantiate(NumberPrefab1);
				gg2.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.1f;
				gg2.transform.Find("Num").GetComponent<TextMesh>().text = (int.Parse(obj.transform.parent.name) % 10).ToString();
				gg2.transform.localPosition = new Vector3(0.3f, _numGo.transform.localPosition.y, 0f);
				
				gg2.transform.GetComponent<SpriteRenderer>().enabled = false;
				gg2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0.0f / 255f, 200.0f / 255f, 50.0f / 255.0f, 1f);
				_numGo.SetActive(false);
				
				string text1 = gg1.transform.Find("Num").GetComponent<TextMesh>().text;
				string text2 = gg2.transform.Find("Num").GetComponent<TextMesh>().text;
				string oriText1 = (_originalNum / 10).ToString();
				string oriText2 = (_originalNum % 10).ToString();
				
				// Only the ones digit is wrong. For a target of 47 and a pick of 43, the tens
				// digit "4" flies up into the slot. The target text keeps only "7" after spaces,
				// and the red "3" drops. Any other wrong pick, such as 74 for 47, or 15 for a
				// target of 5 (tens "1" against "0"), drops both digits in red.
				if (oriText1 == text1  && oriText2 != text2)
				{
					iTween.MoveTo(gg1, iTween.Hash("y", 4.39f,
					                               "easeType", "linear",
					                               "time", 0.3f
					                               ));
					iTween.MoveTo(gg2, iTween.Hash("y", gg2.transform.localPosition.y + 0.3f, 
					                               "time", 0.3f
					                               ));
					yield return new WaitForSeconds(0.3f);
					_bgAndGo.transform.Find("Num").GetComponent<TextMesh>().text = "  " + (_originalNum % 10).ToString();
					p_player.transform.localPosition = new Vector3(-8.85f, -4.2f, 0f);
					gg2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(255f / 255f, 100f / 255f, 100.0f / 255.0f, 1f);
					
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(gg2, iTween.Hash("y", p_player.transform.localPosition.y - 0.5f, 
					                               "time", time
					                               ));
					iTween.MoveTo(returnGo, iTween.Hash("y", returnGo.transform.localPosition.y + 2f,
					                                    "time", time
					                                    ));
				}
				else
				{
					iTween.MoveTo(gg1, iTween.Hash("y", gg2.transform.localPosition.y + 0.3f, 
					                               "time", 0.3f
					                               ));
					iTween.MoveTo(gg2, iTween.Hash("y", gg2.transform.localPosition.y + 0.3f, 
					                               "time", 0.3f
					                               ));
					yield return new WaitForSeconds(0.3f);
					p_player.transform.localPosition = new Vector3(-8.85f, -4.2f, 0f);
					gg1.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(255f / 255f, 100f / 255f, 100.0f / 255.0f, 1f);
					gg2.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(255f / 255f, 100f / 255f, 100.0f / 255.0f, 1f);
					
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(gg1, iTween.Hash("y", p_player.transform.localPosition.y - 0.5f, 
					                               "time", time
					                               ));
					iTween.MoveTo(gg2, iTween.Hash("y", p_player.transform.localPosition.y - 0.5f, 
					                               "time", time
					                               ));
					iTween.MoveTo(returnGo, iTween.Hash("y", returnGo.transform.localPosition.y + 2f,
					                                    "time", time
					                                    ));
				}
				yield return new WaitForSeconds(time);
				// Reparenting under _bgAndGo makes NewTest's destroy of _bgAndGo remove these
				// digits too.
				gg1.transform.parent = _bgAndGo.transform;
				gg2.transform.parent = _bgAndGo.transform;
			}
			Finish();
		}
	}			
	
	/// <summary>
	/// Only a correct answer moves to the next target. After the third success the progress is 3 /
	/// 7, about 0.43. A failure leaves _currentTest unchanged.
	/// </summary>
	private void Finish()
	{
		if (_currentTestIsCorrect)
		{
			_currentTest++;
			float progress = (float)_currentTest / (float)_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();                
		}
	}                                                                  
	
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	
	/// <summary>
	/// Hides the base method with new, and only forwards to it, so the behavior is the same as the
	/// base.
	/// </summary>
	private new void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Destroys every object made for the last test and starts a new chance list, since its old
	/// entries belong to the destroyed chance object. It then rebuilds the scene for the target at
	/// _currentTest.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(_bgAndGo);
		Destroy(_headGo);
		Destroy(_numGo);
		Destroy(_chanceGo);
		Destroy(_pageUpGo);
		Destroy(_pageDownGo);
		_chanceList = new List<GameObject>();
		BuildSectionUI();
	}
	
	private void RedoCurrentTest()
	{
		if (_duringAnimation)
		{
			return;
		}
		// Setting _reset before the rebuild makes CreateOriginalNum keep the number and
		// CreateCurrentPage restore the stored page. CreateCurrentPage then clears the flag.
		_reset = true;
		_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void InitBarrier()
	{
	}
}
