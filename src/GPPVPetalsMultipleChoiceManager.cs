/*
 * Runs a place-value choice game: the player matches one, ten, hundred or thousand to a petal,
 * flower, branch or flower nursery, then sees the match checked by moving loose petals onto the
 * chosen figure. Start loads prefabs, rolls a sequence of target values and builds the first test.
 * Level 0 shows a value as text and offers four picture buttons. Other levels show a picture and
 * offer four labelled buttons. A pick triggers a chain of iTween completion callbacks and waits:
 * SetFlowerColorToAshen, InstantiatePetal, MovePetal, then either ToColor or MoveParentDown, and
 * finally Finish, which reports success or failure to the base class. Input stays locked from the
 * pick until NewTest rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GPPVPetalsMultipleChoiceManager : SectionManager
{

	private GameObject m_obj;
	/// <summary>
	/// Level-two option buttons, one per place value, destroyed as a group once one is picked.
	/// </summary>
	private List<GameObject> m_buttonLevelTwo = new List<GameObject>();
	private GameObject m_buttonLevelOneOne;
	private GameObject m_buttonLevelOneTen;
	private GameObject m_buttonLevelOneHundred;
	private GameObject m_buttonLevelOneThousand;
	/// <summary>
	/// Target slots, meaning every white petal sprite of the greyed figure, in the order
	/// SetFlowerColorToAshen collects them. MovePetal pairs slot i with m_petalObject[i].
	/// </summary>
	private List<GameObject> m_whitePetal = new List<GameObject>();
	/// <summary>
	/// Loose petals spawned by InstantiatePetal, one per unit of the chosen value (1, 10, 100 or
	/// 1000).
	/// </summary>
	private List<GameObject> m_petalObject = new List<GameObject>();
	/// <summary>
	/// On level 0 this is the prompt label. On other levels MouseDown points it at the picked
	/// button's label, so NewTest or InstantiatePetal destroys it either way.
	/// </summary>
	private GameObject m_tipsText;
	private GameObject m_petalParent;
	private GameObject m_testFlower;
	private GameObject m_walkingPath;
	/// <summary>
	/// Picture shown as the question on levels above 0. Its object name ("Petal", "Flower",
	/// "Branch", "FlowerNursery") is what MouseDown compares against the picked label.
	/// </summary>
	private GameObject m_tipsPetal;
	/// <summary>
	/// Tablet only: the button pressed down and still highlighted. It is acted on when the finger
	/// lifts.
	/// </summary>
	private GameObject m_clickObj;
	private GameObject m_jinshouzhi;
	/// <summary>
	/// Index into m_randomPetal. Finish advances it only on a correct, non-prompt answer.
	/// </summary>
	private int m_currentTest = 0;
	private int m_maxTest = 7;
	/// <summary>
	/// Result of the last pick. NewTest also reads it to decide whether to reshuffle the layout and
	/// colours.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a choice is made and cleared by NewTest. While set, MouseActions ignores all input.
	/// </summary>
	private bool m_duringAnimation = false;
	private int m_currentLevel;
	/// <summary>
	/// Up to two colour names, each matching a child of the petal prefab. Index 0 colours the
	/// single petal and flower pictures. On level 0, index 1 colours the "ten" button's flower.
	/// </summary>
	private List<string> m_inestColorName = new List<string>();
	/// <summary>
	/// Random permutation of the slots 0–3. Entry i is the screen slot of option i (one, ten,
	/// hundred, thousand).
	/// </summary>
	private List<int> m_randomPos = new List<int>();
	private List<Vector3> m_petalPos = new List<Vector3>();
	private int m_int;
	/// <summary>
	/// Target value for each test, one of 1, 10, 100 or 1000, with no value repeated in two
	/// neighbouring tests.
	/// </summary>
	private int[] m_randomPetal;
	/// <summary>
	/// World point the figure group is lowered to in MoveParentDown: the walking path's position
	/// raised by half its renderer height.
	/// </summary>
	private Vector3 m_walkingPathPos = Vector3.zero;

	#region Prefabs
	private GameObject m_objPrefab;
	private GameObject m_buttonLevelOneOnePrefab;
	private GameObject m_buttonLevelOneTenPrefab;
	private GameObject m_buttonLevelOneHundredPrefab;
	private GameObject m_buttonLevelOneThousandPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_tipsTextPrefab;
	private GameObject m_buttonLevelTwoPrefab;
	private GameObject m_walkingPathPrefab;
	private GameObject m_BKPrefab;
	private float m_size;
	private GameObject m_jinshouzhiPrefab;
	#endregion
	
	/// <summary>
	/// The order matters: prefabs must be loaded before InitGameVariables reads m_BKPrefab, and the
	/// target values must exist before BuildSectionUI indexes m_randomPetal.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Loads every prefab this section needs from the base class's asset bundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font defaultFont = ResourceManager.Instance.defaultChineseFont;
		m_buttonLevelOneOnePrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneOne");
		m_buttonLevelOneTenPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneTen");
		m_buttonLevelOneHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneHundred");
		m_buttonLevelOneThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelOneThousand");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_tipsTextPrefab = p_assetBundle.LoadAsset<GameObject>("TipsText");
		// The font is set on the loaded prefab itself, so every label instantiated from it later
		// inherits the default Chinese font and its material.
		m_tipsTextPrefab.GetComponent<TextMesh>().font = defaultFont;
		m_tipsTextPrefab.GetComponent<MeshRenderer>().material = defaultFont.material;
		m_buttonLevelTwoPrefab = p_assetBundle.LoadAsset<GameObject>("ButtonLevelTwo");
		m_buttonLevelTwoPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont;
		m_buttonLevelTwoPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
		m_jinshouzhiPrefab = p_assetBundle.LoadAsset<GameObject>("jinshouzi");
	}
	
	/// <summary>
	/// Rolls all m_maxTest target values up front, turns on the prompt round for level 0, and swaps
	/// the scene background sprite.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++)
		{
			// Random.Range with ints excludes the upper bound, so t is 0–3 and the default branch
			// is never taken.
			int t = Random.Range(0,4);
			switch(t)
			{
			case 0:
				m_randomPetal[i] = 1;
				break;
			case 1:
				m_randomPetal[i] = 10;
				break;
			case 2:
				m_randomPetal[i] = 100;
				break;
			case 3:
				m_randomPetal[i] = 1000;
				break;
			default:
				i--;
				break;
			}
			// A value equal to its predecessor is re-rolled by stepping i back. For example, 10,
			// 10 makes slot 1 be drawn again, so a sequence such as 1, 10, 100, 10 is possible but
			// 1, 10, 10 is not.
			if(i > 0 && m_randomPetal[i] == m_randomPetal[i-1])
			{
				i--;
			}
		}

		// Level 0 starts with a prompt round, which shows the extra pulsing marker and does not
		// count towards progress (see Finish).
		if(m_currentLevel == 0)
		{
			ResourceManager.Instance.p_promptLevel = true;
		}
		m_currentTestIsCorrect = true;
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;

	}

	/// <summary>
	/// Builds one test: a fresh parent for the figures, a shuffled option layout, and either
	/// level-0 picture buttons or level-two labelled buttons. It runs from Start and again from
	/// every NewTest.
	/// </summary>
	protected override void BuildSectionUI()
	{
		ChangeiOSConfirmButton(false);
		// Every figure, loose petal and picked label is parented here, so NewTest can clear a
		// whole test by destroying this one object.
		m_petalParent = new GameObject("Parent");
		// The walking path is created once and kept across tests. It is hidden, and only its
		// computed top position is used.
		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
			m_walkingPath.transform.position = new Vector3(0, m_walkingPath.transform.position.y-1, 0);
			m_walkingPathPos = new Vector3(m_walkingPath.transform.position.x , m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y/2, 0 );
			m_walkingPath.SetActive(false);
		}

		//第一关按钮部分
		while(m_randomPos.Count < 4)
		{
			// New slots are drawn until all four distinct values are present. NewTest empties the
			// list only after a correct answer, so a retry keeps the same layout and this loop is
			// skipped.
			int t = Random.Range(0,4);
			bool isRepeat = false;
			for(int i = 0; i < m_randomPos.Count; i++)
			{
				if(m_randomPos[i] == t)
				{
					isRepeat = true;
				}
			}
			if(!isRepeat)
			{
				m_randomPos.Add(t);
			}
		}
		// Level 0: four picture buttons. The names "one"…"thousand" are what MouseDown and
		// GetPetalColor match on.
		if(m_currentLevel == 0)
		{
			m_buttonLevelOneOne = Instantiate(m_buttonLevelOneOnePrefab);
			m_buttonLevelOneOne.name = "one";
			// Called for "one" first and then "ten", so the first call records colour 0 and the
			// second records colour 1, unless the list already holds two names from a failed
			// attempt.
			GetPetalColor(m_buttonLevelOneOne);
			m_buttonLevelOneTen = Instantiate(m_buttonLevelOneTenPrefab);
			m_buttonLevelOneTen.name = "ten";
			GetPetalColor(m_buttonLevelOneTen);
			m_buttonLevelOneHundred = Instantiate(m_buttonLevelOneHundredPrefab);
			m_buttonLevelOneHundred.name = "hundred";
			m_buttonLevelOneThousand = Instantiate(m_buttonLevelOneThousandPrefab);
			m_buttonLevelOneThousand.name = "thousand";

			float t1x = m_buttonLevelOneOne.GetComponent<Renderer>().bounds.size.x;
			float t1y = m_buttonLevelOneOne.GetComponent<Renderer>().bounds.size.y;
			// The four slots form a 2×2 grid. posleft and posright are the upper row at y = t1y −
			// 1, and posdown and posup are the lower row at y = −1.5. Each column is offset by
			// half a button width plus 0.5 from the centre.
			Vector3 posleft = new Vector3(-t1x/2f-0.5f, -0.5f+t1y+0.5f-1f, 0);
			Vector3 posright = new Vector3(t1x/2f+0.5f, -0.5f+t1y+0.5f-1f, 0);
			Vector3 posdown = new Vector3(-t1x/2f-0.5f, -1.5f, 0);
			Vector3 posup = new Vector3(t1x/2f+0.5f, -1.5f, 0);
			// Button i goes to slot m_randomPos[i]. For example, with [2,0,3,1], "one" goes
			// lower-left, "ten" upper-left, "hundred" lower-right and "thousand" upper-right.
			for(int i = 0; i < m_randomPos.Count; i++)
			{
				switch(m_randomPos[i])
				{
				case 0:
					if(i == 0)
					{
						m_buttonLevelOneOne.transform.position = posleft;
					}else if(i == 1)
					{
						m_buttonLevelOneTen.transform.position = posleft;
					}else if(i == 2)
					{
						m_buttonLevelOneHundred.transform.position = posleft;
					}else
					{
						m_buttonLevelOneThousand.transform.position = posleft;
					}
					break;
				case 1:
					if(i == 0)
					{
						m_buttonLevelOneOne.transform.position = posright;
					}else if(i == 1)
					{
						m_buttonLevelOneTen.transform.position = posright;
					}
					else if(i == 2)
					{
						m_buttonLevelOneHundred.transform.position = posright;
					}else
					{
						m_buttonLevelOneThousand.transform.position = posright;
					}
					break;
				case 2:
					if(i == 0)
					{
						m_buttonLevelOneOne.transform.position = posdown;
					}else if(i == 1)
					{
						m_buttonLevelOneTen.transform.position = posdown;
					}else if(i == 2)
					{
						m_buttonLevelOneHundred.transform.position = posdown;
					}else
					{
						m_buttonLevelOneThousand.transform.position = posdown;
					}
					break;
				case 3:
					if(i == 0)
					{
						m_buttonLevelOneOne.transform.position = posup;
					}else if(i == 1)
					{
						m_buttonLevelOneTen.transform.position = posup;
					}
					else if(i == 2)
					{
						m_buttonLevelOneHundred.transform.position = posup;
					}else
					{
						m_buttonLevelOneThousand.transform.position = posup;
					}
					break;
				}
			}

			// The pulsing marker only exists during the prompt round, and it is placed on the
			// correct button below.
			if(ResourceManager.Instance.p_promptLevel)
			{
				m_jinshouzhi = Instantiate(m_jinshouzhiPrefab);
			}
			m_tipsText = Instantiate(m_tipsTextPrefab);
			m_tipsText.transform.position = new Vector3(0, -5, 0);
			switch(m_randomPetal[m_currentTest])
			{
			case 1:
				m_tipsText.transform.GetComponent<TextMesh>().text = "个";
				// m_maxTest/2 is 3 with integer division, so tests 0–3 show digits and tests 4–6
				// show the Chinese unit characters. The marker is only positioned in the digit
				// case.
				if(m_currentTest <= m_maxTest/2)
				{
					m_tipsText.transform.GetComponent<TextMesh>().text = "1";
					if(m_jinshouzhi)
					{
						m_jinshouzhi.transform.position = m_buttonLevelOneOne.transform.position;
					}
				}
				break;
			case 10:
				m_tipsText.transform.GetComponent<TextMesh>().text = "十";
				if(m_currentTest <= m_maxTest/2)
				{
					m_tipsText.transform.GetComponent<TextMesh>().text = "10";
					if(m_jinshouzhi)
					{
						m_jinshouzhi.transform.position = m_buttonLevelOneTen.transform.position;
					}
				}
				break;
			case 100:
				m_tipsText.transform.GetComponent<TextMesh>().text = "百";
				if(m_currentTest <= m_maxTest/2)
				{
					m_tipsText.transform.GetComponent<TextMesh>().text = "100";
					if(m_jinshouzhi)
					{
						m_jinshouzhi.transform.position = m_buttonLevelOneHundred.transform.position;
					}
				}
				break;

			case 1000:
				m_tipsText.transform.GetComponent<TextMesh>().text = "千";
				if(m_currentTest <= m_maxTest/2)
				{
					m_tipsText.transform.GetComponent<TextMesh>().text = "1000";
					if(m_jinshouzhi)
					{
						m_jinshouzhi.transform.position = m_buttonLevelOneThousand.transform.position;
					}
				}
				break;
			default:
				break;
			}
		}
		//其他关卡选项按钮部分
		else
		{
			// The question picture is a copy of the figure child inside the matching level-one
			// button prefab, renamed so that MouseDown and SetFlowerColorToAshen can branch on it.
			switch(m_randomPetal[m_currentTest])
			{
			case 1:
				m_tipsPetal = Instantiate(m_buttonLevelOneOnePrefab.transform.Find("Petal").gameObject);
				m_tipsPetal.name = "Petal";
				GetPetalColor(m_tipsPetal);
				break;
			case 10:
				m_tipsPetal = Instantiate(m_buttonLevelOneTenPrefab.transform.Find("Flower").gameObject);
				m_tipsPetal.name = "Flower";
				GetPetalColor(m_tipsPetal);
				break;
			case 100:
				m_tipsPetal = Instantiate(m_buttonLevelOneHundredPrefab.transform.Find("Branch").gameObject);
				m_tipsPetal.name = "Branch";
				GetPetalColor(m_tipsPetal);
				break;
			case 1000:
				m_tipsPetal = Instantiate(m_buttonLevelOneThousandPrefab.transform.Find("FlowerNursery").gameObject);
				m_tipsPetal.name = "FlowerNursery";
				GetPetalColor(m_tipsPetal);
				break;
			default:
				break;
			}
			// The z scale is flattened to 0 before the picture is placed above the options and
			// parented under the test's group.
			m_tipsPetal.transform.localScale = new Vector3(1, 1, 0);
			m_tipsPetal.transform.position = new Vector3(0, 0.5f, 0);
			m_tipsPetal.transform.SetParent(m_petalParent.transform);

			// Option i always carries value i (1, 10, 100, 1000). Only its screen slot is
			// shuffled.
			for(int i = 0; i < 4; i++)
			{
				GameObject temp = Instantiate(m_buttonLevelTwoPrefab);
				// Same digit/character split as level 0. The petal icon sits further right when
				// the wider digit labels are shown.
				if(m_currentTest <= m_maxTest/2)
				{
					temp.transform.Find("Petal").localPosition = new Vector3(0.9f,-0.3f,0);
				}else
				{
					temp.transform.Find("Petal").localPosition = new Vector3(0.3f,-0.3f,0);
				}
				switch(i)
				{
				case 0:
					if(m_currentTest <= m_maxTest/2)
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "1";
					}else
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "个";
						temp.transform.Find("text").localPosition = new Vector3(-0.2f,0,0);
						temp.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
					}
					break;
				case 1:
					if(m_currentTest <= m_maxTest/2)
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "10";
					}else
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "十";
						temp.transform.Find("text").localPosition = new Vector3(-0.2f,0,0);
						temp.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
					}
					break;
				case 2:
					if(m_currentTest <= m_maxTest/2)
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "100";
					}else
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "百";
						temp.transform.Find("text").localPosition = new Vector3(-0.2f,0,0);
						temp.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;
					}
					break;
				case 3:
					if(m_currentTest <= m_maxTest/2)
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "1000";
					}else
					{
						temp.transform.Find("text").GetComponent<TextMesh>().text = "千";
						temp.transform.Find("text").localPosition = new Vector3(-0.2f,0,0);
						temp.transform.Find("text").GetComponent<TextMesh>().characterSize = 0.03f;

					}
					break;
				default:
					break;
				}

				temp.AddComponent<BoxCollider2D>();
				temp.AddComponent<OnMouseAction>();
				temp.name = "buttonLevelTwo";
				// Slots 0–3 map to x = −6, −2, 2 and 6 along y = −5.
				temp.transform.position = new Vector3(-6 + m_randomPos[i]*4, -5, 0);
				m_buttonLevelTwo.Add(temp);
			}
		}
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3(-9, -4.5f, 0);
		// Started on every build. The coroutine ends at once when there is no marker.
		StartCoroutine(setjinshouzhi());
	}
	/// <summary>
	/// Pulses the marker between 0.9 and 1 scale, about 0.6 s per half-cycle, until it is
	/// destroyed. Unity's null check treats a destroyed object as false, which ends the loop.
	/// </summary>
	IEnumerator setjinshouzhi()
	{
		while(m_jinshouzhi)
		{
			if(m_jinshouzhi)
			{
				iTween.ScaleTo(m_jinshouzhi, iTween.Hash("x", 0.9f, "y", 0.9f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds(0.6f);
			}
			if(m_jinshouzhi)
			{
				iTween.ScaleTo(m_jinshouzhi, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
				yield return new WaitForSeconds(0.6f);
			}
		}
	}

	/// <summary>
	/// Routes pointer events after the base class has handled them. The redo button restarts the
	/// current test, and status-bar objects are otherwise ignored.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Blocks every event, including redo, while a choice is being animated.
		if(m_duringAnimation )
		{
			return;
		}

		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}
		//重新开始
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		// On tablets a press only highlights. Releasing triggers the choice on the object last
		// pressed, and sliding off it cancels the press.
		if(ResourceManager.Instance.isTablet)
		{
			if(eventString == "down")
			{
				if(m_clickObj != null)
				{
					this.MouseExit(m_clickObj);
					m_clickObj = null;
				}
				m_clickObj = sender;
				this.MouseEnter(sender);
			}
			if(eventString == "exit")
			{
				if(m_clickObj != null && sender == m_clickObj)
				{
					this.MouseExit(m_clickObj);
					m_clickObj = null;
				}
			}
			// The release acts on m_clickObj, not on sender, so the choice follows the object that
			// was pressed down.
			if(eventString == "up")
			{
				if(m_clickObj)
				{
					this.MouseExit(m_clickObj);
					this.MouseDown(m_clickObj);
					m_clickObj = null;
				}
			}
		}
		else
		{
			// With a mouse, hover highlights and a press chooses immediately.
			if(eventString == "enter")
			{
				this.MouseEnter(sender);
			}
			if(eventString == "exit")
			{
				this.MouseExit(sender);
			}
			if(eventString == "down")
			{
				this.MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Checks the picked option against the question, then starts the reveal chain. Input stays
	/// locked until NewTest.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		GameObject temp = null;
		//第一关的按钮部分
		if(m_currentLevel == 0)
		{
			// The direct name/text comparison never matches, because button names are words and
			// prompt texts are digits or characters. The alternatives pair each name with the
			// digit or Chinese form, for example "ten" with "10" or "十".
			if(sender.name == m_tipsText.GetComponent<TextMesh>().text
			   ||(sender.name == "one" &&(m_tipsText.GetComponent<TextMesh>().text == "1" || m_tipsText.GetComponent<TextMesh>().text == "个")
			 || (sender.name == "ten" && (m_tipsText.GetComponent<TextMesh>().text == "10" ||m_tipsText.GetComponent<TextMesh>().text == "十"))
				|| (sender.name == "hundred" && (m_tipsText.GetComponent<TextMesh>().text == "100" ||m_tipsText.GetComponent<TextMesh>().text == "百"))
				|| (sender.name == "thousand" && (m_tipsText.GetComponent<TextMesh>().text == "1000" ||m_tipsText.GetComponent<TextMesh>().text == "千"))))
			{
				m_currentTestIsCorrect = true;
			}else
			{
				m_currentTestIsCorrect = false;
			}
			// In the prompt round a wrong pick is simply ignored and input is unlocked, so that
			// round can only end with the correct choice.
			if(m_jinshouzhi)
			{
				if(m_currentTestIsCorrect)
				{
					Destroy(m_jinshouzhi);
				}else
				{
					m_duringAnimation = false;
					return;
				}
			}
			// All four buttons are destroyed. The picked one first hands its figure child to the
			// test's parent, so that child survives the Destroy.
			if(sender != m_buttonLevelOneOne)
			{
				Destroy(m_buttonLevelOneOne);
			}else
			{
				temp = m_buttonLevelOneOne.transform.Find("Petal").gameObject;
				temp.transform.SetParent(m_petalParent.transform);
				Destroy(m_buttonLevelOneOne);
			}
			if(sender != m_buttonLevelOneTen)
			{
				Destroy(m_buttonLevelOneTen);
			}else
			{
				temp = m_buttonLevelOneTen.transform.Find("Flower").gameObject;
				temp.transform.SetParent(m_petalParent.transform);
				Destroy(m_buttonLevelOneTen);
			}
			if(sender != m_buttonLevelOneHundred)
			{
				Destroy(m_buttonLevelOneHundred);
			}else
			{
				temp = m_buttonLevelOneHundred.transform.Find("Branch").gameObject;
				temp.transform.SetParent(m_petalParent.transform);
				Destroy(m_buttonLevelOneHundred);
			}
			if(sender != m_buttonLevelOneThousand)
			{
				Destroy(m_buttonLevelOneThousand);
			}else
			{
				temp = m_buttonLevelOneThousand.transform.Find("FlowerNursery").gameObject;
				temp.transform.SetParent(m_petalParent.transform);
				Destroy(m_buttonLevelOneThousand);
			}
			// Grows the kept figure to full size and slides it to (0, 0.5). Greying starts only
			// when this move finishes.
			iTween.ScaleTo(temp, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo(temp, iTween.Hash("x", 0, "y", 0.5f, "easeType", "linear", "time", 0.5, "oncomplete", "SetFlowerColorToAshen", "onCompleteTarget",gameObject, "oncompleteparams", temp));
		}
		else
		{
			// The picked button's label is detached before the buttons are destroyed, so the label
			// survives and can be animated.
			temp = sender.transform.Find("text").gameObject;
			temp.transform.SetParent(m_petalParent.transform);

			for(int i = 0; i < m_buttonLevelTwo.Count; i++)
			{
				Destroy(m_buttonLevelTwo[i]);
			}
			m_buttonLevelTwo.Clear();

			// The question picture's name is compared with the label. For example, "Branch"
			// matches "100" or "百".
			if(m_tipsPetal.name == temp.GetComponent<TextMesh>().text || (m_tipsPetal.name == "Petal" && (temp.GetComponent<TextMesh>().text == "1" || temp.GetComponent<TextMesh>().text == "个"))
			   || (m_tipsPetal.name == "Flower" && (temp.GetComponent<TextMesh>().text == "10" || temp.GetComponent<TextMesh>().text == "十"))
			   || (m_tipsPetal.name == "Branch" && (temp.GetComponent<TextMesh>().text == "100" || temp.GetComponent<TextMesh>().text == "百"))
			   || (m_tipsPetal.name == "FlowerNursery" && (temp.GetComponent<TextMesh>().text == "1000" || temp.GetComponent<TextMesh>().text == "千")))
			{
				m_currentTestIsCorrect = true;
			}else
			{
				m_currentTestIsCorrect = false;
			}
			// Re-pointing m_tipsText makes the picked label the object InstantiatePetal and
			// NewTest destroy.
			m_tipsText = temp;
			// Here the figure is greyed at once. On level 0 the same method runs only after the
			// move above, and it schedules InstantiatePetal itself.
			SetFlowerColorToAshen(m_tipsPetal);
			iTween.MoveTo(temp, iTween.Hash("x", 0, "y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "InstantiatePetal", "onCompleteTarget",gameObject, "oncompleteparams",temp.GetComponent<TextMesh>().text));
		
		}
	}

	/// <summary>
	/// Requires the sender to have a child named "Enter", which is used as the highlight.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		sender.transform.Find("Enter").gameObject.SetActive(true);
	}

	private void MouseExit(GameObject sender)
	{
		sender.transform.Find("Enter").gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears the finished or abandoned test and builds the next one. Destroying m_petalParent
	/// removes every figure, petal and label parented to it.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_petalParent);
		if(m_jinshouzhi)
		{
			Destroy(m_jinshouzhi);
		}
		if(ResourceManager.Instance.p_promptLevel)
		{
			ResourceManager.Instance.p_promptLevel = false;
		}
		// After a wrong answer or a redo, the shuffled layout and the petal colours are kept, so
		// the same test comes back unchanged.
		if(m_currentTestIsCorrect)
		{
			m_randomPos.Clear();
			m_inestColorName.Clear();
		}
		// Only the lists are emptied here. Their objects were children of the destroyed parent.
		m_whitePetal.Clear();
		m_petalObject.Clear();
		if(m_buttonLevelOneOne)
		{
			Destroy(m_buttonLevelOneOne);
		}
		if(m_buttonLevelOneTen)
		{
			Destroy(m_buttonLevelOneTen);
		}
		if(m_buttonLevelOneHundred)
		{
			Destroy(m_buttonLevelOneHundred);
		}
		if(m_buttonLevelOneThousand)
		{
			Destroy(m_buttonLevelOneThousand);
		}
		if(m_tipsText)
		{
			Destroy(m_tipsText);
		}
		if(m_buttonLevelTwo.Count != 0)
		{
			for(int i = 0; i < m_buttonLevelTwo.Count; i++)
			{
				Destroy(m_buttonLevelTwo[i]);
			}
			m_buttonLevelTwo.Clear();
		}
		// Input is unlocked only after the new test's objects exist.
		BuildSectionUI();
		m_duringAnimation = false;
	}

	/// <summary>
	/// Marking the test incorrect makes NewTest keep the layout and colours. m_currentTest is not
	/// changed, so the same target value is shown again.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Puts the middle beacon on the leftmost spawned petal, or at (−3.5, 0, 0) when none were
	/// spawned, before the base failure handling runs.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{

		if(m_petalObject.Count > 0)
		{
			Vector3 tempVector = m_petalObject[0].transform.position;
			for(int i = 1; i < m_petalObject.Count; i++)
			{
				if(m_petalObject[i].transform.position.x < tempVector.x)
				{
					tempVector = m_petalObject[i].transform.position;
				}
			}
			p_beaconMiddle.transform.position = tempVector;
		}else
		{
			p_beaconMiddle.transform.position = new Vector3(-3.5f , 0, 0);
		}
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Last step of the reveal chain: it reports success or failure to the base class.
	/// </summary>
	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			// A correct prompt round does not advance the test. Instead the first target is
			// re-rolled until it differs from the second, so the first counted test still avoids a
			// repeat.
			if(ResourceManager.Instance.p_promptLevel)
			{
				ResourceManager.Instance.p_promptLevel = false;
				do{
					int t = Random.Range(0,4);                
					switch(t)
					{
					case 0:
						m_randomPetal[0] = 1;
						break;
					case 1:
						m_randomPetal[0] = 10;
						break;
					case 2:
						m_randomPetal[0] = 100;
						break;
					case 3:
						m_randomPetal[0] = 1000;
						break;
					default:
						m_randomPetal[0] = 1;
						break;
					}
				}while(m_randomPetal[0] == m_randomPetal[1]);
			}else
			{
				m_currentTest++;
			}
			// Progress is the fraction of tests done. For example, after 3 counted answers it is
			// 3/7 ≈ 0.43, and after the prompt round it is 0.
			float t1 = (float)m_currentTest/(float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(t1);
		}else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	//选择花瓣颜色
	private void GetPetalColor(GameObject obj)
	{
		// Records a new random colour only while fewer than two are stored. A figure that is not
		// coloured here, such as "Branch", still uses up a colour slot. Random.Range(0,5) yields
		// 0–4, so "Red" is never chosen.
		if(m_inestColorName.Count < 2)
		{
			string colorName = string.Empty;
			int i = Random.Range(0,5);
			switch(i)
			{
			case 0:
				colorName = "Yellow";
				break;
			case 1:
				colorName = "Blue";
				break;
			case 2:
				colorName="Orange";
				break;
			case 3:
				colorName="Pink";
				break;
			case 4:
				colorName="Purple";
				break;
			default:
				colorName="Red";
				break;
			}
			m_inestColorName.Add(colorName);
		}

		if(obj.name == "Petal")
		{
			// Each colour name selects the sprite of the same-named child of the petal prefab. Any
			// name without a branch below is left uncoloured.
			obj.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[0]).GetComponent<SpriteRenderer>().sprite;
		}
		else if(obj.name == "one")
		{
			obj.transform.Find("Petal").GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[0]).GetComponent<SpriteRenderer>().sprite;
		}else if(obj.name == "Flower")
		{
			for(int i = 0; i < 10; i++)
			{
				obj.transform.Find((i+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[0]).GetComponent<SpriteRenderer>().sprite;
			}
		}else if(obj.name == "ten")
		{
			for(int i = 0; i < 10; i ++)
			{
				// The "ten" button uses the second colour, and InstantiatePetal's level-0
				// ten-petal case uses the same index.
				obj.transform.Find("Flower").Find((i+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find(m_inestColorName[1]).GetComponent<SpriteRenderer>().sprite;
			}
		}
	}

	//花朵变成灰色
	private void SetFlowerColorToAshen(GameObject temp)
	{
		// Remembers the figure for MoveParentDown and ToColor, swaps its coloured parts for white
		// or grey ones, and collects every petal into m_whitePetal. A Petal gives 1 slot, a Flower
		// 10, a Branch 10×10 = 100, and a FlowerNursery 10×10×10 = 1000.
		m_testFlower = temp;
		switch(temp.name)
		{
		case "Petal":
			temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			m_whitePetal.Add(temp);
			break;
		case "Flower":
			temp.transform.Find("Yellow").gameObject.SetActive(false);
			for(int i = 0; i < 10; i++)
			{
				temp.transform.Find((i+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				m_whitePetal.Add(temp.transform.Find((i+1).ToString()).gameObject);
			}
			break;
		case "Branch":
			temp.transform.Find("GrayBranch").gameObject.SetActive(true);
			temp.transform.Find("GreenBranch").gameObject.SetActive(false);
			for(int i = 0; i < 10; i++)
			{
				temp.transform.Find("Flower"+(i+1).ToString()).Find("Yellow").gameObject.SetActive(false);
				for(int j = 0; j < 10; j++)
				{
					temp.transform.Find("Flower"+(i+1).ToString()).Find((j+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
					m_whitePetal.Add(temp.transform.Find("Flower"+(i+1).ToString()).Find((j+1).ToString()).gameObject);
				}
			}
			break;
		case "FlowerNursery":
			temp.transform.Find("White").gameObject.SetActive(true);
			temp.transform.Find("Green").gameObject.SetActive(false);
			for(int i = 0; i < 10; i++)
			{
				temp.transform.Find("Branch"+(i+1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
				temp.transform.Find("Branch"+(i+1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
				for(int j = 0; j < 10; j++)
				{
					temp.transform.Find("Branch"+(i+1).ToString()).Find("Flower"+(j+1).ToString()).Find("Yellow").gameObject.SetActive(false);
					for(int k = 0; k < 10; k++)
					{
						temp.transform.Find("Branch"+(i+1).ToString()).Find("Flower"+(j+1).ToString()).Find((k+1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
						m_whitePetal.Add(temp.transform.Find("Branch"+(i+1).ToString()).Find("Flower"+(j+1).ToString()).Find((k+1).ToString()).gameObject);
					}
				}
			}
			break;
		default:
			// Any other name only gets the white sprite and adds no slot.
			temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}
		//第一关
		if(m_currentLevel == 0)
		{
			// A timing-only tween on this object works as a 0.5 s delay before petals are spawned
			// for the value shown in the prompt text.
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "InstantiatePetal", "onCompleteTarget",gameObject, "oncompleteparams",m_tipsText.GetComponent<TextMesh>().text));
		}
	}
	//实例化花瓣
	private void InstantiatePetal(string petalNum)
	{
		// Turns a label text (digit or Chinese unit) into a count and spawns that many loose
		// petals near y = −5. Unrecognised text gives 0 petals.
		int count1 = 0;
		//设置花瓣数目
		switch(petalNum)
		{
		case "1":
			count1 = 1;
			break;
		case "个":
			count1 = 1;
			break;
		case "10":
			count1 = 10;
			break;
		case "十":
			count1 = 10;
			break;
		case "100":
			count1 = 100;
			break;
		case "百":
			count1 = 100;
			break;
		case "1000":
			count1 = 1000;
			break;
		case "千":
			count1 = 1000;
			break;
		default:
			break;
		}
		int t = 0;
		// Each petal gets its eight colour children raised one sorting order and disabled, and
		// then exactly one child is turned back on.
		for(int i = 0; i < count1; i++)
		{
			GameObject temp3 = Instantiate(m_petalPrefab);

			temp3.transform.Find("Yellow").GetComponent<SpriteRenderer>().sortingOrder += 1;
			temp3.transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder += 1;
			temp3.transform.Find("Orange").GetComponent<SpriteRenderer>().sortingOrder += 1;
			temp3.transform.Find("Pink").GetComponent<SpriteRenderer>().sortingOrder += 1;
			temp3.transform.Find("Red").GetComponent<SpriteRenderer>().sortingOrder += 1;
			temp3.transform.Find("Purple").GetComponent<SpriteRenderer>().sortingOrder += 1;
			temp3.transform.Find("Gray").GetComponent<SpriteRenderer>().sortingOrder += 1;
			temp3.transform.Find("White").GetComponent<SpriteRenderer>().sortingOrder += 1;
			temp3.transform.Find("Yellow").gameObject.SetActive(false);
			temp3.transform.Find("Blue").gameObject.SetActive(false);
			temp3.transform.Find("Orange").gameObject.SetActive(false);
			temp3.transform.Find("Pink").gameObject.SetActive(false);
			temp3.transform.Find("Red").gameObject.SetActive(false);
			temp3.transform.Find("Purple").gameObject.SetActive(false);
			temp3.transform.Find("Gray").gameObject.SetActive(false);
			temp3.transform.Find("White").gameObject.SetActive(false);
			// A single petal uses colour 0, and ten petals use the same colour as their figure.
			// Larger counts cycle t through 0–99 in bands of ten: pink, orange, yellow, blue,
			// purple, then pink again from 50.
			if(count1 == 1)
			{
				temp3.transform.Find(m_inestColorName[0]).gameObject.SetActive(true);
			}else if(count1 < 11)
			{
				if(m_currentLevel == 0)
				{
					temp3.transform.Find(m_inestColorName[1]).gameObject.SetActive(true);
				}
				else
				{
					temp3.transform.Find(m_inestColorName[0]).gameObject.SetActive(true);
				}
			}else
			{
				if(t == 100)
				{
					t = 0;
				}
				if(t < 10 || (t>= 50 && t < 60) )
				{
					temp3.transform.Find("Pink").gameObject.SetActive(true);
				}else if(t < 20 || (t >= 60 && t < 70))
				{
					temp3.transform.Find("Orange").gameObject.SetActive(true);
				}else if(t < 30 || (t >= 70 && t < 80))
				{
					temp3.transform.Find("Yellow").gameObject.SetActive(true);
				}else if(t < 40 || (t >= 80 && t < 90))
				{
					temp3.transform.Find("Blue").gameObject.SetActive(true);
				}else
				{
					temp3.transform.Find("Purple").gameObject.SetActive(true);
				}
				t++;
			}
			// Integer arithmetic. For example, i = 0 gives "1", i = 9 gives 1+0 = "1", and i = 10
			// gives 1+1 = "2".
			temp3.name = ((i+1)/10 + (i+1)%10).ToString();
			temp3.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
			temp3.transform.localScale = new Vector3(0.25f, 0.25f, 0f);
			if(count1 > 100)
			{
				temp3.transform.localScale = new Vector3(0.25f, 0.25f, 0f);
			}
			// The first petal sits at (0, −5). The rest form a mound whose rows get higher and
			// narrower.
			if(i == 0)
			{
				temp3.transform.position = new Vector3(0, -5, 0);
			}else if(count1 < 11)
			{
				// Ten petals are tiered by index: petals 1–4 on the bottom row, 5–7 in the middle,
				// and 8–9 at the top.
				if(i < 5)
				{
					temp3.transform.position = new Vector3(Random.Range(-0.9f,0.9f), -5.5f +  Random.Range(0f,0f), 0);
				}else if(i < 8)
				{
					temp3.transform.position = new Vector3(Random.Range(-0.6f,0.6f), -5.3f + Random.Range(0f,0f), 0);
				}else
				{
					temp3.transform.position = new Vector3(Random.Range(-0.3f,0.3f), -5.1f+ Random.Range(0f,0f), 0);
				}
			}else if(count1 < 101)
			{
				// For 100 petals, tiers use t, already incremented by this point: 30 petals on the
				// widest bottom row, then 25, 20, 15, 5 and 5 upward. For 1000 petals the same
				// tiers repeat every 100 at twice the width.
				if(t < 30)
				{
					temp3.transform.position = new Vector3(Random.Range(-2f,2f), -5.5f + Random.Range(-0.2f,0.2f), 0);
				}else if(t < 55)
				{
					temp3.transform.position = new Vector3(Random.Range(-1.75f,1.75f), -5.3f + Random.Range(-0.2f,0.2f), 0);
				}else if(t < 75)
				{
					temp3.transform.position = new Vector3(Random.Range(-1.5f,1.5f), -5.1f+ Random.Range(-0.2f,0.2f), 0);
				}else if(t < 90)
				{
					temp3.transform.position = new Vector3(Random.Range(-1.25f,1.25f), -4.8f + Random.Range(-0.2f,0.2f), 0);
				}else if(t < 95)
				{
					temp3.transform.position = new Vector3(Random.Range(-1f,1f), -4.5f + Random.Range(-0.2f,0.2f), 0);
				}else
				{
					temp3.transform.position = new Vector3(Random.Range(-0.75f,0.75f), -4.2f + Random.Range(-0.2f,0.2f), 0);
				}
			}else
			{
				if(t < 30)
				{
					temp3.transform.position = new Vector3(Random.Range(-4f,4f), -5.5f + Random.Range(-0.2f,0.2f), 0);
					
				}else if(t < 55)
				{
					temp3.transform.position = new Vector3(Random.Range(-3.5f,3.5f), -5.3f + Random.Range(-0.2f,0.2f), 0);
				}else if(t < 75)
				{
					temp3.transform.position = new Vector3(Random.Range(-3f,3f), -5.1f + Random.Range(-0.2f,0.2f), 0);
				}else if(t < 90)
				{
					temp3.transform.position = new Vector3(Random.Range(-2.5f,2.5f), -4.8f + Random.Range(-0.2f,0.2f), 0);
				}else if(t < 95)
				{
					temp3.transform.position = new Vector3(Random.Range(-2f,2f), -4.5f + Random.Range(-0.2f,0.2f), 0);
				}else
				{
					temp3.transform.position = new Vector3(Random.Range(-1.7f,1.7f), -4.2f + Random.Range(-0.2f,0.2f), 0);
				}
			}
			//记录花瓣生成位置
			m_petalObject.Add(temp3);
			m_petalPos.Add(temp3.transform.position);
			temp3.transform.SetParent(m_petalParent.transform);
		}
		// The label that supplied the count is removed before the petals are moved.
		Destroy(m_tipsText);
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "MovePetal", "onCompleteTarget",gameObject));
	}
	//移动花瓣与颜色变亮
	IEnumerator MovePetal()
	{
		//花瓣数目相同
		if(m_petalObject.Count == m_whitePetal.Count)
		{
			// Pairs loose petal i with slot i and tweens it to that slot's world scale, rotation
			// and position over 0.5 s. A 0.01 s pause every tenth petal spreads large counts over
			// several frames.
			for(int i = 0; i < m_whitePetal.Count; i++)
			{
				iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", .5));
				iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", .5));
				iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", .5));
				if(i%10 == 0)
				{
					yield return new WaitForSeconds(0.01f);
				}
				if(i+1 == m_whitePetal.Count)
				{
					// Scheduled once the last pair has started. ToColor then runs after a further
					// 0.5 s.
					iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ToColor", "onCompleteTarget",gameObject));
				}
			}
		}
		else if(m_petalObject.Count > m_whitePetal.Count)
		{
			// With more petals than slots, the surplus petals stay in the mound and the figure is
			// still recoloured.
			for(int i = 0; i < m_petalObject.Count; i++)
			{
				if(i < m_whitePetal.Count)
				{
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", .5));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", .5));
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", .5));
					if(i%10 == 0)
					{
						yield return new WaitForSeconds(0.01f);
					}
				}
				if(i + 1 == m_whitePetal.Count)
				{
					iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ToColor", "onCompleteTarget",gameObject));
				}
			}
		}

		else
		{
			// With fewer petals than slots, the unfilled slots are collected and flashed red and
			// white four times (0.2 s each step) to show the shortfall.
			List<GameObject> flickerObject = new List<GameObject>();
			for(int i = 0; i < m_whitePetal.Count; i++)
			{
				if(i < m_petalObject.Count)
				{
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", .5));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", .5));
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", .5));
					if(i%10 == 0)
					{
						yield return new WaitForSeconds(0.01f);
					}
				}else
				{
					flickerObject.Add(m_whitePetal[i]);
				}
			}
			yield return new WaitForSeconds(0.6f);
			int flickerNum = 4;
			while(flickerNum > 0)
			{
				flickerNum --;
				for(int i = 0; i < flickerObject.Count; i++)
				{
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < flickerObject.Count; i++)
				{
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds(0.2f);
			}
			// A shortfall skips recolouring and lowers the figure group instead.
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "MoveParentDown", "onCompleteTarget",gameObject));
		}
	}
	//移动花朵花枝组
	private void MoveParentDown()
	{
		// Lowers the whole figure group onto the walking path. t adds an offset based on the
		// figure type: a petal's full height for a Flower, half the grey branch for a Branch, half
		// the white layer for a FlowerNursery, and nothing for a Petal.
		float t = 0f;
		switch(m_testFlower.name)
		{
		case "Petal":
			break;
		case "Flower":
			t = m_testFlower.transform.Find("1").GetComponent<Renderer>().bounds.size.y;
			break;
		case "Branch":
			t = m_testFlower.transform.Find("GrayBranch").GetComponent<Renderer>().bounds.size.y/2f;
			break;
		case "FlowerNursery":
			t = m_testFlower.transform.Find("White").GetComponent<Renderer>().bounds.size.y/2f;
			break;
		}
		iTween.MoveTo(m_petalParent, iTween.Hash("y", m_walkingPathPos.y + t - m_testFlower.transform.localPosition.y, "easeType", "linear", "time", 0.5 ));
		// Another timing-only tween. Finish runs 0.8 s later, after the 0.5 s lowering has ended.
		iTween.MoveTo(gameObject,iTween.Hash("time",0.8, "oncomplete", "Finish", "onCompleteTarget",gameObject));
	}

	/// <summary>
	/// Undoes the greying done by SetFlowerColorToAshen by re-enabling the yellow centres and green
	/// branches, then calls Finish after 0.5 s. A single petal is left white.
	/// </summary>
	private void ToColor()
	{
		switch(m_testFlower.name)
		{
		case "Petal":
			break;
		case "Flower":
			m_testFlower.transform.Find("Yellow").gameObject.SetActive(true);
			break;
		case "Branch":
			m_testFlower.transform.Find("GrayBranch").gameObject.SetActive(false);
			m_testFlower.transform.Find("GreenBranch").gameObject.SetActive(true);
			for(int i = 0; i < 10; i++)
			{
				m_testFlower.transform.Find("Flower"+(i+1).ToString()).Find("Yellow").gameObject.SetActive(true);
			}
			break;
		case "FlowerNursery":
			m_testFlower.transform.Find("White").gameObject.SetActive(false);
			m_testFlower.transform.Find("Green").gameObject.SetActive(true);
			for(int i = 0; i < 10; i++)
			{
				m_testFlower.transform.Find("Branch"+(i+1).ToString()).Find("GrayBranch").gameObject.SetActive(false);
				m_testFlower.transform.Find("Branch"+(i+1).ToString()).Find("GreenBranch").gameObject.SetActive(true);
				for(int j = 0; j < 10; j++)
				{
					m_testFlower.transform.Find("Branch"+(i+1).ToString()).Find("Flower"+(j+1).ToString()).Find("Yellow").gameObject.SetActive(true);

				}
			}
			break;
		default:
			m_testFlower.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget",gameObject));
	}
}
