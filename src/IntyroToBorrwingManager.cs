using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Runs one lesson of seven subtraction problems. The top number's ones, tens and hundreds are
/// drawn as petals, flowers and flower bundles in three columns, and the subtracted number's items
/// are drawn below them. The child answers one column at a time, ones first, then tens, then
/// hundreds, and m_clickNum counts how many columns have been answered.
/// </summary>
public class IntyroToBorrwingManager : SectionManager 
{
	//變數
	private GameObject m_walkingPath;
	/// <summary>
	/// The three column frames. Each has TransparentUp and TransparentDown children whose renderer
	/// bounds drive every layout sum below, and Up, Down, Zero and Flower children that are
	/// switched on only while that column is the one being answered.
	/// </summary>
	private GameObject m_hundred;
	private GameObject m_ten;
	private GameObject m_one;
	/// <summary>
	/// m_line is the answer line under the columns. m_subSign holds the BlueSub, BlueTenSub and
	/// BlueHundredSub children, and each judge method slides one of them onto its column before the
	/// subtraction animation hides it.
	/// </summary>
	private GameObject m_line;
	private GameObject m_subSign;
	/// <summary>
	/// The count label. Its Text child shows the number being pointed at or chosen, and it is moved
	/// into the top-left corner of the active column's TransparentDown frame each time it is shown.
	/// </summary>
	private GameObject m_tips;
	/// <summary>
	/// m_fixedParent holds the frames, line, sign, tips and compose buttons. m_removeParent holds
	/// every petal, flower and bundle. Both are destroyed in NewTest and lifted to y 2.5 when a
	/// problem ends, so everything under them moves and dies together.
	/// </summary>
	private GameObject m_fixedParent;
	private GameObject m_removeParent;
	/// <summary>
	/// m_composeTen breaks one tens flower into ten ones petals, and m_composeHundred breaks one
	/// bundle into ten tens flowers. m_composeThousand is built and hidden in BuildSectionUI, has
	/// no collider added, and is matched alongside the other two in MouseActions.
	/// </summary>
	private GameObject m_composeThousand;
	private GameObject m_composeTen;
	private GameObject m_composeHundred;
	/// <summary>
	/// Hint objects shown when a break is asked for but the column to the left holds nothing to
	/// break. TenFlowerIsZero and HundredFlowerIsZero destroy them once their short tween ends.
	/// </summary>
	private GameObject m_flowerIsZero;
	private GameObject m_hundredFlowerIsZero;
	/// <summary>
	/// Instantiated once in InitGameVariables. NewTest does not destroy it, so it stays for the
	/// whole lesson.
	/// </summary>
	private GameObject m_bgForMenu;

	/// <summary>
	/// The number of problems in a lesson. It sizes every per-problem array and is the denominator
	/// of the progress value in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	/// <summary>
	/// Set true by ShowFlowerButton after each correct column, and set false by MoveErrorObject and
	/// RedoCurrentTest. Finish reads it to decide between success and failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// When true, MouseActions drops every event. It is set when a compose button acts, and cleared
	/// by the ControlRodo coroutine or by NewTest.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Copied from GameController in InitGameVariables. It picks the digit ranges for the problems,
	/// and any level above 0 also shows the compose buttons.
	/// </summary>
	private int m_currentLevel;

	private int[] m_randomPetal;
	/// <summary>
	/// The height and width of each column's TransparentUp frame, measured in BuildSectionUI. m_oX
	/// and m_oY are measured again in MoveComposeFloaer before the ones petals are laid out again.
	/// </summary>
	private float m_hY;
	private float m_hX;
	private float m_tY;
	private float m_tX;
	private float m_oY;
	private float m_oX;

	/// <summary>
	/// Per-problem digits, indexed by m_currentTest. The m_addend arrays are the top number, drawn
	/// in the upper half of each frame, and the m_augend arrays are the subtracted number, drawn in
	/// the lower half.
	/// </summary>
	private int[] m_addendOne;
	private int[] m_addendTen;
	private int[] m_addendHundred;
	private int[] m_augendOne;
	private int[] m_augendTen;
	private int[] m_augendHundred;
	/// <summary>
	/// One of five colour names per problem. Each item prefab has a child of that name, and finding
	/// and activating it colours the item.
	/// </summary>
	private string[] m_color;

	/// <summary>
	/// How many columns have been answered in the current problem: 0 before any answer, then 1, 2
	/// and 3 after the ones, tens and hundreds. It picks where the tips label goes, how answer
	/// items are lit, and which judge runs.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// True after a compose button has acted in the current column. While it is set the tips label
	/// shows the chosen name modulo 10. ShowFlowerButton and BuildSectionUI clear it.
	/// </summary>
	private bool m_clickComposeButton;

	/// <summary>
	/// Tablet selection state. m_clickObj is the answer item or Zero waiting for the confirm
	/// button, and m_iosObj is the compose button that was pressed down, which must still be set
	/// when the finger lifts for the button to act.
	/// </summary>
	private GameObject m_clickObj;
	private GameObject m_iosObj;

	/// <summary>
	/// The items on screen for each column. Breaking a ten or a hundred moves items from one list
	/// to the next column's list, and the judge methods compare the counts of these lists, not the
	/// digit arrays.
	/// </summary>
	private List<GameObject> m_addendOneArray = new List<GameObject>();
	private List<GameObject> m_augendOneArray = new List<GameObject>();
	private List<GameObject> m_addendTenArray = new List<GameObject>();
	private List<GameObject> m_augendTenArray = new List<GameObject>();
	private List<GameObject> m_addendHundredArray = new List<GameObject>();
	private List<GameObject> m_augendHundredArray = new List<GameObject>();
	/// <summary>
	/// The answer items kept after a numbered choice, in order 1..n, so index i is the item named i
	/// + 1. Each judge flies leftover items onto these by index.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject>();
	/// <summary>
	/// Destroyed and emptied in ShowFlowerButton, and emptied in NewTest.
	/// </summary>
	private List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Items that fall onto the path in MoveErrorObject. UpdatePlayerOnFailure also reads their x
	/// positions.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject>();

	/// <summary>
	/// Filled by LoadAssetBundle. m_flowerBindPrefab is also the sprite source when hundreds answer
	/// items are lit or greyed out, through its plain sprite and its coloured children.
	/// </summary>
	private GameObject m_walkingPathPrefab;
	private GameObject m_hundredPrefab;
	private GameObject m_tenPrefab;
	private GameObject m_onePrefab;
	private GameObject m_flowerBindPrefab;
	private GameObject m_flowerPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_linePrefab;
	private GameObject m_subPrefab;
	private GameObject m_composeThousandPrefab;
	private GameObject m_composeTenPrefab;
	private GameObject m_composeHundredPrefab;
	private GameObject m_tipsPrefab;
	private GameObject m_flowerIsZeroPrefab;
	private GameObject m_hundredFlowerIsZeroPrefab;
	private GameObject m_bgForMenuPrefab;
	private Sprite m_bgPrefab;

	/// <summary>
	/// While true, MouseActions ignores the return, info and gold buttons and the redo press. It is
	/// set when a column answer or a break starts, and cleared by ControlRodo, by ShowFlowerButton
	/// after the first two columns, and by NewTest.
	/// </summary>
	private bool m_controlRodo;
	/// <summary>
	/// Set once a hundred has been broken in the current problem, so the hundred button cannot
	/// break a second one. ShowFlowerButton reads it before showing that button again, and NewTest
	/// clears it.
	/// </summary>
	private bool m_clickFlag1;

	//物件運作的敘述們
	void Start()
	{
		// The order matters. LoadFont writes into m_tipsPrefab, so the bundle must already be
		// loaded. InitGameVariables must fill the problem arrays before BuildSectionUI reads them
		// through m_currentTest.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		// The index into every per-problem array. It only moves forward in Finish after a correct
		// answer, so a wrong answer rebuilds the same problem.
		m_currentTest = 0;
		BuildSectionUI();
	}

	//讀取AssetBundle裡的東西
	override protected void LoadAssetBundle()
	{
		// Each prefab is looked up by its name in p_assetBundle, so the names must match the
		// bundle exactly.
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("SubHundred");
		m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("SubTen");
		m_onePrefab = p_assetBundle.LoadAsset<GameObject>("SubOne");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
		m_subPrefab = p_assetBundle.LoadAsset<GameObject>("Sub");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("SubPetal");
		m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
		m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
		// The ten-breaking prefab is looked up under this spelling. BuildSectionUI renames the
		// instance to "ComposeTen", which is the name MouseActions and MoveComposeFloaer compare
		// against.
		m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerIsZeroBg");
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("HundredFlowerIsZeroBg");
		// This is loaded as a Sprite, not a GameObject, and InitGameVariables puts it on the
		// scene's Background renderer.
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
	}

	/// <summary>
	/// This edits the prefab itself, not an instance, so every tips object instantiated later
	/// already carries the font and its material.
	/// </summary>
	protected void LoadFont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		// If the Tips prefab has no Text child, Find returns null and this line throws, so Start
		// stops before the problems are drawn.
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = font;
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = font.material;
	}

	/// <summary>
	/// Sets the background, reads the level and fills all seven problem slots. A slot is drawn
	/// again when it repeats the ones and tens digits of the slot before it, or when the top number
	/// is smaller than the subtracted number.
	/// </summary>
	override protected void InitGameVariables()
	{
		//背景的圖片
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		
		//難易度(兩個關卡)
		m_currentLevel = GameController.Instance.currentLevel;

		// Problems are generated once per lesson, one slot per test. The arrays are indexed by
		// m_currentTest, which runs from 0 to m_maxTest - 1.
		m_addendOne = new int[m_maxTest];
		// Every array has m_maxTest slots, and the generation loop below writes each slot before
		// BuildSectionUI reads it.
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];
		// Holds the top hundreds digit while it is drawn, so the subtracted hundreds digit can be
		// drawn against it. At level 1 the top ones digit is 1..8 and the subtracted ones digit
		// runs from it to 9, the tens are 1..5 minus 0 and the hundreds 1..5 minus 0. For example
		// 253 minus 7 needs one borrow from the tens.
		int m_tempAugendOne = 0;

		// Random.Range with ints excludes its upper bound. So Range(1,9) gives 1..8, Range(1,10)
		// gives 1..9 and Range(0,5) gives 0..4.
		for(int i = 0; i < m_maxTest; i ++)
		{
			//亂數花朵
			switch(Random.Range(0,5))
			{
			// The colour is drawn before the digits, so a slot that is drawn again by stepping i
			// back also gets a new colour.
			case 0:
				m_color[i] = "Blue";
				break;
			case 1:
				m_color[i] = "Yellow";
				break;
			case 2:
				m_color[i] = "Pink";
				break;
			case 3:
				m_color[i] = "Orange";
				break;
			case 4:
				m_color[i] = "Purple";
				break;
			default:
				m_color[i] = "Red";
				break;
			}

			// Levels above 0 build problems that need borrowing. Level 0 builds problems where
			// each top digit is larger than the subtracted digit, so no borrowing is needed.
			if(m_currentLevel > 0)
			{
				//m_currentLevel為1，只會借一次位
				if(m_currentLevel == 1)
				{
					//5_c_

					//控制被借位者不會是0
					m_addendOne[i] = Random.Range(1,9);
					//個位數被減數一定大於個位數，所以要選取m_addendOne[i]為最小範圍
					//當被減數最大是9的時候，會出現0，但是取小值為9時，範圍又會浪費.....
					//減數個位數範圍是從小於被減數，到9
					m_augendOne[i] = Random.Range(m_addendOne[i],10);

					//控制被借位者不會是0
					m_addendTen[i] = Random.Range(1,6);
					//因被減數最大為5，所以m_augendTen一律為0
					m_augendTen[i] = 0;

					//控制被借位者不會是0
					m_tempAugendOne = Random.Range(1,6);
					// The hundreds digit is 1..5 and nothing is subtracted from it at this level.
					m_addendHundred[i] = m_tempAugendOne;
					//因被減數等於m_tempAugendOne，若調整範圍為m_tempAugendOne防止跑出花瓣，但要防止數字重複
					//若調整範圍為m_tempAugendOne 數字會重複出現
					m_augendHundred[i] = 0;
				}
				//m_currentLevel為2，百位數借一次位，十位數能夠借兩次位，前者要注意不能跑出花瓣，後者要注意不能借出現兩次的0
				else if(m_currentLevel == 2)
				{
					//5_d_

					//在被減數為零，且下一個位數借位時，因被減數會被借位，則會變為負數，所以被減數會從1開始 9(100 - 91)
					//建議被借位者是被減數，但被減數不能0->9

					//任意取被減數個位數(1,10)，導至直接進行個位數不能借的情況，而直接下一數調整為9
					m_addendOne[i] = Random.Range(1,10);
					// Both ones digits are 1..9 and drawn independently, so the ones column may or
					// may not need a borrow.
					m_augendOne[i] = Random.Range(1,10);

					//控制被借位者不會是0
					m_addendTen[i] = Random.Range(1,9);
					//被減數範圍不可小於m_addendTen[i](防止會跑出花瓣堆)
					m_augendTen[i] = Random.Range(m_addendTen[i],9);

					//正常取數
					m_tempAugendOne = Random.Range(1,6);
					// Level 2 example: ones 7 and 8, tens 3 and 5 (the subtracted tens digit is
					// drawn from 3..8), hundreds 4 and 0 give 437 minus 58. The ones borrow from
					// the tens, and then the tens, with 2 left, must borrow from the hundreds,
					// giving 379.
					m_addendHundred[i] = m_tempAugendOne;
					//因被減數等於m_tempAugendOne，若調整範圍為m_tempAugendOne防止跑出花瓣，但要防止數字重複
					//若調整範圍為m_tempAugendOne 數字會重複出現
					m_augendHundred[i] = 0;
				}

				//m_currentLevel為3，個位數、十位數和百位數均能夠借兩次位且能夠借一，且，百位數能夠借兩次位，前者&中要注意不能跑出花瓣，最後者要注意不能借出現兩次的0
				else if(m_currentLevel == 3)
				{
					//直接進行個位數不能借的情況( 100 12 )(直接下一數調整為9)
					//使其變成個位數可以借位的情況( 99 13 )
					
					//5_e_
					//被減數不會為0，會產生負數 ( 100 12 )
					m_addendOne[i] = Random.Range(1,10);
					// Both ones digits are 1..9, independently.
					m_augendOne[i] = Random.Range(1,10);
					
					//控制被借位者不會是0
					m_addendTen[i] = Random.Range(1,6);
					// Both tens digits are 1..5, so the tens column may need a borrow and stays
					// within the five-per-row layout.
					m_augendTen[i] = Random.Range(1,6);
					
					//正常取數
					//跑出花辦注意不可大於5
					m_tempAugendOne = Random.Range(2,6);
					// Level 3 example: hundreds 3 and 1 (the subtracted digit is drawn from 1..2),
					// tens 2 and 5, ones 4 and 3 give 324 minus 153 = 171, where only the tens
					// column needs a borrow.
					m_addendHundred[i] = m_tempAugendOne;
					//被減數範圍不可小於m_addendHundred[i](防止會跑出花瓣堆)、範圍不可等於m_addendHundred[i](因減數不為0，則此數取1)
					m_augendHundred[i] = Random.Range(1,m_tempAugendOne);
				}
				else
				{
					//5_f_

					//讓個位數可以產生借位
					m_augendOne[i] = Random.Range(1,10);
					// The top ones digit may be 0 here. That is the only level where it can be.
					m_addendOne[i] = Random.Range(0,10);
					
					//個位數已經借夠次數，所以十位數為0
					m_addendTen[i] = 0;
					//被減數範圍不可等於零(因當被減數設為1，則減數歸零1->0)，且不可大於五(防止會跑出花瓣堆)
					m_augendTen[i] = Random.Range(1,6);
					
					//正常取數
					//注意不可大於5
					m_tempAugendOne = Random.Range(2,5);
					// This branch covers every level above 3. Example: ones 5 and 8, tens 0 and 2,
					// hundreds 3 and 1 give 305 minus 128. The ones cannot borrow from an empty
					// tens column, so a hundred has to be broken first, and the result is 177.
					m_addendHundred[i] = m_tempAugendOne;
					//被減數範圍不可小於m_addendHundred[i](防止會跑出花瓣堆)，範圍不可等於m_addendHundred[i](因減數不為0，則此數取1)
					m_augendHundred[i] = Random.Range(1,m_tempAugendOne);
				}

				//增加避免重複
				if(i != 0 && m_augendOne[i] == m_augendOne[i-1] && m_addendOne[i] == m_addendOne[i-1]
				   && m_augendTen[i] == m_augendTen[i-1] && m_addendTen[i] == m_addendTen[i-1])
				{
					// Stepping i back means the for-loop's i++ returns to the same slot, so it is
					// filled again with fresh numbers. The same thing happens at the other i = i -
					// 1 lines.
					i = i -1;
				}
				else if(m_addendOne[i] + m_addendTen[i] * 10 + m_addendHundred[i] * 100
				        - (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100) < 0)
				{
					//因若發生相同事件後，會執行i-- 此時m_maxTest的自變數會跑掉，會使m_augendOne[m_augendOne.Length]的自變數超出範圍，要補償回來
					i = i -1;
				}
			}
			else
			{
				//0、1

				m_addendOne[i] = Random.Range(1,10);
				//讓個位數不會借位(被減數大於等於減數)
				m_augendOne[i] = Random.Range(1,m_addendOne[i]);

				// Level 0 example: 786 minus 342 = 444. When a top digit is 1, Random.Range(1,1)
				// returns 1, so the subtracted digit equals it and that column gives 0 without a
				// borrow.
				m_addendTen[i] = Random.Range(1,10);
				//讓十位數不會借位(被減數大於等於減數)
				m_augendTen[i] = Random.Range(1,m_addendTen[i]);

				// The top hundreds digit is 2..9 so the subtracted hundreds digit in Range(1, top)
				// has at least the value 1 to choose.
				m_tempAugendOne = Random.Range(2,10);
				// The top hundreds digit may reach 9 here, drawn as nine bundles in three rows of
				// three.
				m_addendHundred[i] = m_tempAugendOne;
				//讓百位數不會大於等於
				m_augendHundred[i] = Random.Range(1,m_tempAugendOne);

				//增加避免重複
				if(i != 0 && m_augendOne[i] == m_augendOne[i-1] && m_addendOne[i] == m_addendOne[i-1]
				   && m_augendTen[i] == m_augendTen[i-1] && m_addendTen[i] == m_addendTen[i-1])
				{
					// This i = i - 1 works like the one in the branch above: the slot is drawn
					// again on the next pass.
					i = i -1;
				}
				else if(m_addendOne[i] + m_addendTen[i] * 10 + m_addendHundred[i] * 100
				        - (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100) < 0)
				{
					//因若發生相同事件後，會執行i-- 此時m_maxTest的自變數會跑掉，會使m_augendOne[m_augendOne.Length]的自變數超出範圍，要補償回來
					i = i -1;
				}
			}
		}
	}

	/// <summary>
	/// Builds everything for problem m_currentTest. NewTest calls it again after destroying
	/// m_fixedParent and m_removeParent. The walking path is kept between calls and only moved back
	/// into place.
	/// </summary>
	override protected void BuildSectionUI()
	{
		//讓ios上的確認按鈕失效
		ChangeiOSConfirmButton(false);

		//跑步背景
		if(!m_walkingPath)
		{
			// The path is created on the first build only. Later builds reuse it and only move it
			// back into place.
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			// MoveErrorObject and ShowFlowerButton lift the path to -5.6 at the end of a problem,
			// so a rebuilt problem puts it back to its starting height.
			m_walkingPath.transform.position = new Vector3(0,-7.5f,0);
		}

		//將百/十/個位數數樹的GameObject放入一個GameObject為的所有子物件環境中，防止之後物件位移又要取值
		m_fixedParent = new GameObject("Parent");
		
		//產生百位數
		m_hundred = Instantiate(m_hundredPrefab);
		//產生十位數
		m_ten = Instantiate(m_tenPrefab);
		//產生個位數
		m_one = Instantiate(m_onePrefab);
		// Only the ones column starts with its answer row visible. ShowFlowerButton opens the tens
		// and then the hundreds column as each column before it is answered.
		m_one.transform.Find("Up").gameObject.SetActive(true);
		m_one.transform.Find("Down").gameObject.SetActive(true);
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		m_one.transform.Find("Flower").gameObject.SetActive(true);

		//這邊要去調整數數樹的菱形和數字物件位置
		m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		// The columns sit side by side. The tens centre is half a hundreds width plus half a tens
		// width to the right of the hundreds centre, and the ones centre follows the same rule.
		m_hundred.transform.position = new Vector3(0, 0 + 0.4f - 1.25f, 0);
		// The tens centre is m_hX/2 + m_tX/2 right of the hundreds centre, and the ones centre is
		// m_hX/2 + m_tX + m_oX/2. With every width 3, the centres are 0, 3 and 6.
		m_ten.transform.position = new Vector3(0 + m_hX / 2 + m_tX / 2, 0 + 0.4f - 1.25f, 0);
		m_one.transform.position = new Vector3(0 + m_hX / 2 + m_tX + m_oX/2, 0 + 0.4f - 1.25f, 0);
		//相關物件放入父子環境
		m_hundred.transform.SetParent(m_fixedParent.transform);
		m_ten.transform.SetParent(m_fixedParent.transform);
		m_one.transform.SetParent(m_fixedParent.transform);

		//設定要刪掉的物件父子環境
		m_removeParent = new GameObject("RemoveObj");

		//產生切線
		m_line = Instantiate(m_linePrefab);
		//產生減號
		m_subSign = Instantiate(m_subPrefab);

		//計算Line在Parent父子環境中的實際位置(上上個物件的底部-框內高/2 - (框和框中間縫上的可視寬度 - 下個白框框內的高)/2)
		//x和y在預置物中皆為0,0
		float m_lineYPos = m_one.transform.Find("TransparentUp").position.y - 
			m_oY / 2 - (m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2 -(m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2))/2;
		//父子環境位置
		m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0, 0);
		//切線大小
		m_line.transform.localScale = new Vector3(2.4f,1,1);
		//減號位置
		m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 - 0.5f, m_lineYPos + 1, 0);
		//切線位置
		m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, m_lineYPos, 0);
		//相關物件放入父子環境
		m_line.transform.SetParent(m_fixedParent.transform);
		// The line and the minus sign are placed from positions read after the parent has moved,
		// so they already line up with the shifted columns when they are parented.
		m_subSign.transform.SetParent(m_fixedParent.transform);

		//產生提示小隻嚕
		m_tips = Instantiate(m_tipsPrefab);
		// Parented so that it moves with the frames when the problem is lifted at its end, and is
		// destroyed with them in NewTest.
		m_tips.transform.SetParent(m_fixedParent.transform);
		// The tips label is hidden until a number or Zero is hovered or selected.
		m_tips.SetActive(false);
		
		//百/十/個位數的八方位小框框(default：0~9)

		//產生十位數小框框
		m_composeTen = Instantiate(m_composeTenPrefab);
		// MouseActions compares sender.name with "ComposeTen", and the break animation compares
		// its string parameter with this name, so the name must not change.
		m_composeTen.name = "ComposeTen";
		// The collider gives the button a hit area. ShowFlowerButton later turns this collider and
		// the OnMouseAction off to make the button unclickable without hiding it.
		m_composeTen.AddComponent<BoxCollider2D>();
		m_composeTen.AddComponent<OnMouseAction>();
		//x是個位數的最左邊扣掉框寬度往左繪製的定點，y是個位數的滴音扣掉切線往上繪製的定點
		m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
		//相關物件放入父子環境
		m_composeTen.transform.SetParent(m_fixedParent.transform);
		// Level 0 problems never need a borrow, so the ten-breaking button is hidden there.
		if(m_currentLevel == 0)
		{
			m_composeTen.SetActive(false);
		}

		//產生百位數小框框
		m_composeHundred = Instantiate(m_composeHundredPrefab);
		// Like the ten button, this name is compared in MouseActions and in MoveComposeFloaer.
		m_composeHundred.name = "ComposeHundred";
		m_composeHundred.AddComponent<BoxCollider2D>();
		m_composeHundred.AddComponent<OnMouseAction>();
		//x是十百數的最左邊扣掉框寬度往左繪製的定點，y是十位數的最頂點扣掉切線往上繪製的定點
		m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
		//相關物件放入父子環境
		m_composeHundred.transform.SetParent(m_fixedParent.transform);
		// Hidden here and shown again near the end of this method for levels above 0, after all
		// the items have been drawn.
		m_composeHundred.SetActive(false);

		//產生千位數小框框
		m_composeThousand = Instantiate(m_composeThousandPrefab);
		// Only the name and position are set on the thousand button, and it stays hidden.
		m_composeThousand.name = "ComposeThousand";
		//x是百位數的最左邊扣掉框寬度往左繪製的定點，y是百位數的滴音扣掉切線往上繪製的定點
		m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2, m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
		//相關物件放入父子環境
		m_composeThousand.transform.SetParent(m_fixedParent.transform);
		m_composeThousand.SetActive(false);

		
		//產生花瓣花朵Pos
		
		//個位數
		for(int i = 0; i < m_addendOne[m_currentTest]; i++)
		{
			//產生花瓣
			GameObject m_petalContinue = Instantiate(m_petalPrefab);

			//y是個位數的最頂點扣掉框框高除二會往下繪製的定點
			float m_v1 = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 8 - (m_oY / 8) * (i/5) - m_petalContinue.GetComponent<Renderer>().bounds.size.y/2;
			//x是個位數的最左邊扣掉框寬度會往左繪製的定點
			float m_h1 = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i%5) + m_petalContinue.GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;

			// Top petals sit in rows of five. Row i/5 moves down by m_oY/8, and column i%5 moves
			// right by m_oX/6. For example the eighth petal, i = 7, is in row 1 and column 2.
			m_petalContinue.transform.position = new Vector3(m_h1,m_v1,0);
			//花朵的顏色
			m_petalContinue.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			// Petals are added in drawing order. The judge pairs subtracted petals with the last
			// entries of this list and flies the first entries onto the answer items.
			m_addendOneArray.Add(m_petalContinue);
			m_petalContinue.transform.SetParent(m_removeParent.transform);

		}

		// The subtracted petals use the same five-per-row grid, but start from the middle of the
		// ones frame instead of its top. That puts them in the lower half.
		for(int i = 0; i < m_augendOne[m_currentTest]; i++)
		{
			//產生花瓣
			GameObject m_petalRemove = Instantiate(m_petalPrefab);

			//y是個位數的最頂點扣掉切線往下繪製的定點(注意：為了預防位置重複，會移動位置)
			float m_v1 = m_one.transform.Find("TransparentUp").position.y + 0.3f - m_oY/8 - (m_oY / 8) * (i/5) - m_petalRemove.GetComponent<Renderer>().bounds.size.y/2;
			// This uses the same column step as the top petals, so a subtracted petal lines up
			// under the top petal with the same index.
			float m_h1 = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i%5) + m_petalRemove.GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;

			m_petalRemove.transform.position = new Vector3(m_h1,m_v1,0);
			//花朵的顏色
			m_petalRemove.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			// The list order gives each subtracted petal its index, which the judge uses to pair
			// it with a top petal.
			m_augendOneArray.Add(m_petalRemove);
			m_petalRemove.transform.SetParent(m_removeParent.transform);

		}

		//十位數
		for(int i = 0; i < m_addendTen[m_currentTest]; i++)
		{
			//產生花朵
			GameObject m_flowerContinue = Instantiate(m_flowerPrefab);

			//y是個位數的最頂點扣掉框框高除二會往下繪製的定點
			float m_v1 = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 +0.15f) - (m_tY / 2 / 3 - 0.15f) * (i/3);
			//x是個位數的最左邊扣掉框寬度會往左繪製的定點
			float m_h1 = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i%3);

			// Tens flowers sit in rows of three. The column step is m_tX/3 - 0.15 and the row step
			// is m_tY/6 - 0.15, so the fifth flower, i = 4, is in row 1 and column 1.
			m_flowerContinue.transform.position = new Vector3(m_h1,m_v1,0);
			//花朵的顏色
			m_flowerContinue.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			// Breaking a hundred appends ten more flowers to this list, and MoveComposeFloaer then
			// lays out the whole list again.
			m_addendTenArray.Add(m_flowerContinue);
			m_flowerContinue.transform.SetParent(m_removeParent.transform);

		}

		// Subtracted tens flowers start at the centre of the tens frame instead of its top edge,
		// so they fill the lower half with the same three-per-row grid.
		for(int i = 0; i < m_augendTen[m_currentTest]; i++)
		{
			//產生花朵
			GameObject m_flowerRemove = Instantiate(m_flowerPrefab);

			//y是個位數的最頂點扣掉切線往下繪製的定點(注意：為了預防位置重複，會移動位置)
			float m_v1 = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 +0.15f) - (m_tY / 2 / 3 - 0.15f) * (i/3);
			float m_h1 = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i%3);

			m_flowerRemove.transform.position = new Vector3(m_h1,m_v1,0);
			//花朵的顏色
			m_flowerRemove.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			m_augendTenArray.Add(m_flowerRemove);
			m_flowerRemove.transform.SetParent(m_removeParent.transform);

		}

		//百位數
		for(int i = 0; i < m_addendHundred[m_currentTest]; i++)
		{
			//產生花朵
			GameObject m_flowerContinue = Instantiate(m_flowerBindPrefab);

			//y是個位數的最頂點扣掉切線往下繪製的定點(注意：為了預防位置重複，會移動位置)
			float m_v1 = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 +0.15f) - (m_hY / 2 / 3 - 0.15f) * (i/3);
			float m_h1 = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i%3);

			// Bundles use the three-per-row grid of the tens column, lifted by 0.2. At level 0
			// there can be up to nine, filling three rows.
			m_flowerContinue.transform.position = new Vector3(m_h1,m_v1 + 0.2f,0);
			//花朵的顏色
			m_flowerContinue.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			m_addendHundredArray.Add(m_flowerContinue);
			m_flowerContinue.transform.SetParent(m_removeParent.transform);

		}

		// Subtracted bundles mirror the top ones in the lower half. Only levels 3 and above and
		// level 0 draw any here, since levels 1 and 2 set the subtracted hundreds digit to 0.
		for(int i = 0; i < m_augendHundred[m_currentTest]; i++)
		{
			//產生花朵
			GameObject m_flowerRemove = Instantiate(m_flowerBindPrefab);

			//y是個位數的最頂點扣掉切線往下繪製的定點(注意：為了預防位置重複，會移動位置)
			float m_v1 = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 +0.15f) - (m_hY / 2 / 3 - 0.15f) * (i/3);
			float m_h1 = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i%3);

			m_flowerRemove.transform.position = new Vector3(m_h1,m_v1 + 0.2f,0);
			//花朵的顏色
			m_flowerRemove.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

			// Kept in order so that the hundreds judge can pair each entry with a top bundle by
			// index.
			m_augendHundredArray.Add(m_flowerRemove);
			m_flowerRemove.transform.SetParent(m_removeParent.transform);

		}

		//如果是被減數個位數 減數個位 則合併出現
		if(m_currentLevel > 0)
		{
			// Any level above 0 shows the hundred button from the start, so a hundred can be
			// broken into tens before the ones column is answered.
			m_composeHundred.SetActive(true);
		}
		
		// This resets the column counter and the ten-breaking flag for the new problem. The tips
		// text depends on that flag.
		m_clickNum = 0;
		m_clickComposeButton = false;

		//調整角色大小
		p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
		//調整位置
		p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y,0);
	}

	//當使用者點選時會發生的事件
	override protected void MouseActions(GameObject sender, string eventString)
	{
		//當動畫運行時
		if(m_duringAnimation)
		{
			// Returns before the base class sees the event, so even the shared menu buttons are
			// dead while a break animation runs.
			return;
		}

		// While flowers are being moved, the return, info and gold buttons are ignored before the
		// base class can act on them.
		if(m_controlRodo)
		{
			// Only these three shared buttons are filtered here. Every other event still reaches
			// base.MouseActions.
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		//呼叫父母原有的功能
		base.MouseActions(sender, eventString);

		//強制遮擋
		if(p_blocked)
		{
			// p_blocked is read after the base call, so the base class can still handle its own
			// buttons while the lesson's own input is blocked.
			return;
		}

		//當使用者點到重試時
		if(sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			// Redo reacts only to "down" and only while no items are moving, because NewTest
			// destroys the objects the running tweens act on.
			RedoCurrentTest();
		}

		//當使用者選擇nCm的時候
		if(sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
		{
			//使用者停留在上面時
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				// Hover highlight is shown on desktop only, since a tablet sends no hover before
				// the touch.
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}

			//使用者從_sender遮和物件移開時
			if(eventString == "exit")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				// Clearing m_iosObj when the finger leaves the button means a later "up" finds no
				// stored button and does nothing.
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}

			//判斷使用者若為平板則必須先按一次再按一次確定鍵來做到選擇的效果
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				//判斷當目前有選擇物件時，先將原選擇物件的亮粉筆關閉
				if(m_clickObj)
				{
					// Before the new highlight, the earlier choice stored in m_clickObj is undone.
					// A numbered choice lit items 1..n, so those are turned back off. Zero lit
					// nothing.
					int m_tempTipsPos = 0;
					if(m_clickObj.name == "Zero")
					{
						m_tempTipsPos = 0;
					}
					else
					{
						// Answer items are named by their count, "1" to "9", so the name gives how
						// many items the earlier choice lit.
						m_tempTipsPos = int.Parse(m_clickObj.name);
					}
					for(int i = 1; i <= m_tempTipsPos; i ++)
					{
						// In the ones and tens columns an item is lit by its colour child. In the
						// hundreds column (m_clickNum 2) it is lit by a sprite swap plus the
						// Nursery markers, so undoing it swaps the plain bundle sprite back.
						if(m_clickNum < 2)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else
						{
							//判斷接下來的是鮮花還是未放上練習的花骨朵
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							// The loop starts at 1, so on its first pass both i < 10 and i < 20
							// hold, and any Nursery1 or Nursery2 marker in the row is hidden.
							if(i < 10)
							{
								if(m_clickObj.transform.parent.Find("Nursery1"))
								{
									m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
								}
							}
							if(i < 20)
							{
								if(m_clickObj.transform.parent.Find("Nursery2"))
								{
									m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
								}
							}
						}
					}
					// The label and the Enter highlight of every column's Zero are cleared, since
					// the earlier choice may have been a Zero in any column.
					m_tips.SetActive(false);

					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
					//讓ios上的確認按鈕失效
					ChangeiOSConfirmButton(false);
				}

				// On a tablet the first touch only highlights and records the button. It acts when
				// the finger lifts, on the next branch.
				sender.transform.Find("Enter").gameObject.SetActive(true);

				//將被觸碰的物件紀錄下來
				m_iosObj = sender;

			}

			//判斷使用者若在平板下則會在放開時執行原先功能，電腦則是在點選時就執行原先功能
			//與下ios確認鍵做出差異，禁止「誤點」該物件
			if(!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
			{
				//讓遊戲在進行動畫時，無法進行其他事件運行(防止遊戲過程出錯)
				m_duringAnimation = true;

				// Reached on a desktop press, or on a tablet release while m_iosObj is set. The &&
				// operators bind before ||, so these are two separate cases. The button hides
				// itself once used.
				if(sender.name != "Zero")
				{
					sender.transform.Find("Enter").gameObject.SetActive(false);
					sender.SetActive(false);
					m_clickComposeButton = true;
				}

				//個位數讓十位數顯示
				if(sender.name == "ComposeTen")
				{
					//讓花造形可以移動
					m_controlRodo = true;
					
					// The last tens flower flies to above the ones column, to the ones frame's x
					// and twice its y, and on arrival MoveComposeFloaer gets the button's name and
					// breaks it into petals.
					if(m_addendTenArray.Count != 0)
					{
						//讓花瓣飛出模盒，移動到十位數的層級
						iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash
						              (
							"x", m_one.transform.Find("TransparentUp").position.x,
							"y", m_one.transform.Find("TransparentUp").position.y * 2,
							"easeType", "linear",
							"time", 0.5f,
							"oncomplete", "MoveComposeFloaer",
							"onCompleteTarget", this.gameObject,
							"oncompleteparams", sender.name
							));
					}
					else
					{
						// With no tens flower to break, both buttons are shown again with their
						// colliders off, and the hint runs for 0.5 s before TenFlowerIsZero treats
						// the column as wrong. m_duringAnimation is not cleared on this path, so
						// input stays off until NewTest runs.
						m_composeTen.SetActive(true);
						m_composeHundred.SetActive(true);
						m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
						m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
						//顯示十位數花瓣不足的提示圖案
						m_flowerIsZero = Instantiate(m_flowerIsZeroPrefab);
						m_flowerIsZero.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").position.x, m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f, 0);
						m_flowerIsZero.transform.Find("FlowerIsZero").position = 
							new Vector3(m_ten.transform.Find("TransparentUp").position.x + 0.5f, m_ten.transform.Find("TransparentUp").position.y * 2, 0);
						iTween.MoveTo(m_flowerIsZero.transform.Find("FlowerIsZero").gameObject, iTween.Hash
						              (
							"x", m_ten.transform.Find("TransparentUp").position.x,
							"y", m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f,
							"easeType", "linear",
							"time", 0.5f,
							"oncomplete", "TenFlowerIsZero",
							"onCompleteTarget", this.gameObject
							));
					}
				}

				//十位數讓百位數顯示
				else if(sender.name == "ComposeHundred" && !m_clickFlag1)
				{
					//讓花造形可以移動
					m_controlRodo = true;
					// The flag is set before the tween starts, so a second press during the flight
					// cannot start another break.
					m_clickFlag1 = true;

					// The last bundle flies to above the tens column, and MoveComposeFloaer breaks
					// it into ten tens flowers.
					if(m_addendHundredArray.Count != 0)
					{
						//讓花瓣飛出模盒
						iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash
						              (
							"x", m_ten.transform.Find("TransparentUp").position.x,
							"y", m_ten.transform.Find("TransparentUp").position.y * 2,
							"easeType", "linear",
							"time", 0.5f,
							"oncomplete", "MoveComposeFloaer",
							"onCompleteTarget", this.gameObject,
							"oncompleteparams", sender.name
							));
					}
					else
					{
						//顯示百位數花瓣不足的提示圖案
						m_composeHundred.SetActive(true);
						// With no bundle to break, the hundred button comes back with its collider
						// off and the hint slides in before HundredFlowerIsZero ends the problem
						// as wrong.
						m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
						m_hundredFlowerIsZero = Instantiate(m_hundredFlowerIsZeroPrefab);
						m_hundredFlowerIsZero.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x, m_hundred.transform.Find("TransparentUp").position.y * 2, 0);
						m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").position = 
							new Vector3(m_hundred.transform.Find("TransparentUp").position.x + 0.5f, m_hundred.transform.Find("TransparentUp").position.y * 2 + 0.5f, 0);
						iTween.MoveTo(m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").gameObject, iTween.Hash
						              (
							"x", m_hundred.transform.Find("TransparentUp").position.x,
							"y", m_hundred.transform.Find("TransparentUp").position.y * 2,
							"easeType", "linear",
							"time", 0.5f,
							"oncomplete", "HundredFlowerIsZero",
							"onCompleteTarget", this.gameObject
							));
					}
				}
			}
		}
		
		//如果電腦上的Zero被觸碰到時，或者，平板被按下ios確認鍵並且上一個按鈕為Zero按鈕的時候
		if(sender.name == "Zero" || sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero")
		{
			// This branch is reached from a Zero object itself, or from the tablet confirm button
			// when the pending choice is a Zero. The confirm button's own "enter" is skipped here.
			if(eventString == "enter" && sender != p_iOSConfirmButton)
			{
				//判斷若有上一個小隻嚕，則必須先將上一個小隻嚕的亮粉筆關掉
				if(m_clickObj)
				{
					// This undoes the earlier choice in the same way as the compose-button branch,
					// so only one choice is lit at a time.
					int m_tempTipsPos = 0;
					if(m_clickObj.name == "Zero")
					{
						m_tempTipsPos = 0;
					}
					else
					{
						m_tempTipsPos = int.Parse(m_clickObj.name);
					}
					for(int i = 1; i <= m_tempTipsPos; i ++)
					{
						if(m_clickNum < 2)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else
						{
							//判斷接下來的是鮮花還是未放上練習的花骨朵
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if(i < 10)
							{
								if(m_clickObj.transform.parent.Find("Nursery1"))
								{
									m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
								}
							}
							if(i < 20)
							{
								if(m_clickObj.transform.parent.Find("Nursery2"))
								{
									m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
								}
							}
						}
					}
					m_tips.SetActive(false);
					
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
				}

				// Unlike a number, Zero lights no items, only its own Enter highlight and the
				// label.
				sender.transform.Find("Enter").gameObject.SetActive(true);

				//判斷個/十/百位的透明框框大小
				if(m_clickNum == 0)
				{
					// The label's top-left corner is placed on the top-left corner of the column's
					// TransparentDown frame. It is offset right by half its own width from the
					// frame's left edge, and down by half its own height from the frame's top
					// edge.
					m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
					                                      m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				if(m_clickNum == 1)
				{
					m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
					                                      m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				if(m_clickNum == 2)
				{
					m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
					                                      m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				m_tips.SetActive(true);
				// Zero always shows "0", whatever the column.
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();
				//平板上按到這顆的話，則會開啟ios確認按鈕並記錄這次的點選
				if(ResourceManager.Instance.isTablet)
				{
					// On a tablet the Zero is only recorded here. The confirm button's "down" runs
					// the answer below.
					ChangeiOSConfirmButton(true);
					m_clickObj = sender;
				}
			}
			// On a desktop, moving off the Zero hides its highlight and the label. On a tablet
			// they stay until another choice or the confirm.
			if(eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				//將黃色的框和亮色粉筆關閉
				sender.transform.Find("Enter").gameObject.SetActive(false);
				m_tips.SetActive(false);
			}

			//判斷，當使用者在電腦上或者平板上，按下時所發生的事件
			//ios在按下確認鍵和最後一次點選物件為零時，發生事件
			if(!ResourceManager.Instance.isTablet && eventString == "down" || 
			   ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)
			{
				//將sender改回最後一次點選的物件，並將最後一次點選的物件設定為空
				if(ResourceManager.Instance.isTablet)
				{
					// The confirm button stands in for the recorded Zero, so sender becomes that
					// Zero again and the code below acts on it.
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton(false);
				}

				//紀錄按下的次數
				m_clickNum ++;

				//防止使用者在減法運算結束前做多餘的動作
				Destroy(sender.GetComponent<BoxCollider2D>());
				Destroy(sender.GetComponent<OnMouseAction>());
				// Both break buttons are hidden while a column is judged. ShowFlowerButton brings
				// back the ones that still apply.
				m_composeTen.SetActive(false);
				m_composeHundred.SetActive(false);
				m_tips.SetActive(false);
				sender.SetActive(false);

				//讓花造形可以移動
				m_controlRodo = true;
				
				// m_clickNum has already moved to the column just answered, 1 for ones, 2 for tens
				// or 3 for hundreds, and that column's Flower row and Zero are hidden.
				if(m_clickNum == 1)
				{
					m_one.transform.Find("Flower").gameObject.SetActive(false);
					m_one.transform.Find("Zero").gameObject.SetActive(false);
				}
				else if(m_clickNum == 2)
				{
					m_ten.transform.Find("Flower").gameObject.SetActive(false);
					m_ten.transform.Find("Zero").gameObject.SetActive(false);
				}
				else
				{
					m_hundred.transform.Find("Flower").gameObject.SetActive(false);
					m_hundred.transform.Find("Zero").gameObject.SetActive(false);

				}

				//判斷按了是個十百位數
				if(m_clickNum == 1)
				{
					// A Zero leaves m_clickFlowerArray empty, so the judge compares what is left
					// in the column with 0.
					ClickOneJudge();
				}
				else if(m_clickNum == 2)
				{
					ClickTenJudge();
				}
				else
				{
					ClickHundredJudge();
				}
			}


		}
		
		//執行1-9的行動
		
		//防止iOS點到確認鍵時會有大小判斷
		if(!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
		{
			//若非數字物件直接返回
			bool m_objType = false;
			// Only objects named "1" to "9" go on, because the code below runs int.Parse on
			// sender.name.
			for(int i = 1; i < 10; i ++)
			{
				// After the Zero branch has run for a tablet confirm, sender holds the Zero
				// object, so this check returns before the number handling.
				if(i.ToString() == sender.name)
				{
					m_objType = true;
				}
			}
			if(!m_objType)
			{
				return;
			}

			//判斷個/十/百位的透明框框大小
			if(m_clickNum == 0)
			{
				// The label is placed the same way as for Zero. This runs for every event on a
				// number, so the label position follows m_clickNum even on "exit" and "down".
				m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
				                                      m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			if(m_clickNum == 1)
			{
				m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
				                                      m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			if(m_clickNum == 2)
			{
				m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
				                                      m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
		}

		//當使用者選擇數字時
		if(eventString == "enter" && sender != p_iOSConfirmButton)
		{
			//判斷若有上一個小隻嚕，則必須先將上一個小隻嚕的亮粉筆關掉
			if(m_clickObj)
			{
				// Any earlier choice is undone before the new one is lit, so moving between
				// numbers never leaves two rows highlighted.
				int m_tempTipsPos = 0;
				if(m_clickObj.name == "Zero")
				{
					m_tempTipsPos = 0;
				}
				else
				{
					m_tempTipsPos = int.Parse(m_clickObj.name);
				}
				for(int i = 1; i <= m_tempTipsPos; i ++)
				{
					if(m_clickNum < 2)
					{
						m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
					else
					{
						//判斷接下來的是鮮花還是未放上練習的花骨朵
						m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
						if(i < 10)
						{
							if(m_clickObj.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
						}
						if(i < 20)
						{
							if(m_clickObj.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
				}
				m_tips.SetActive(false);
				
				m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
				m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
				m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
			}
			// Pointing at item n lights items 1 to n in its row. For example "4" lights items 1,
			// 2, 3 and 4. In the ones and tens columns this shows each item's colour child.
			for(int i = 1; i <= int.Parse(sender.name); i++)
			{
				if(m_clickNum < 2)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
				}
				else
				{
					// The hundreds answer items are lit by a sprite swap to the coloured bundle.
					// Nursery1 and Nursery2 are shown once the count reaches 10 or 20, if the row
					// has them.
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;

					if(i == 10)
					{
						//判斷是否已經超過十位或二十位
						if(sender.transform.parent.Find("Nursery1"))
						{
							sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
						}
					}
					if(i == 20)
					{
						//判斷是否已經超過十位或二十位
						if(sender.transform.parent.Find("Nursery2"))
						{
							sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
						}
					}
				}
			}
			
			// The label shows the count the child is about to answer with.
			m_tips.SetActive(true);
			// After a ten has been broken, the label shows the name modulo 10, with 0 replaced by
			// "10". For example, "13" shows 3 and "10" shows 10.
			if(m_clickComposeButton)
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
				//當花朵到十位數的時候，會回到0，所以必須做修正
				if(int.Parse(sender.name) % 10 == 0)
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
				}
			}
			else
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
			}
			// On a tablet the number waits in m_clickObj for the confirm button, which is switched
			// on here.
			if(ResourceManager.Instance.isTablet)
			{
				m_clickObj = sender;
				ChangeiOSConfirmButton(true);
			}
		}
		// On a desktop, moving off a number undoes its highlight. On a tablet the highlight stays
		// until another choice or the confirm.
		if(eventString == "exit" && !ResourceManager.Instance.isTablet)
		{
			// The same 1..n items lit on "enter" are turned back off on "exit".
			for(int i = 1; i <= int.Parse(sender.name); i++)
			{
				if(m_clickNum < 2)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				else
				{
					//判斷接下來的是鮮花還是未放上練習的花骨朵
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
					if(i < 10)
					{
						if(sender.transform.parent.Find("Nursery1"))
						{
							sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
						}
					}
					if(i < 20)
					{
						if(sender.transform.parent.Find("Nursery2"))
						{
							sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
						}
					}
				}
			}
			m_tips.SetActive(false);
		}

		//判斷，當使用者在電腦上或者平板上，按下時所發生的事件
		//ios在按下確認鍵和最後一次點選物件為數字時，發生事件
		if((eventString == "down" && !ResourceManager.Instance.isTablet) || 
		   (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj))
		{
			//將sender改回最後一次點選的物件，並將最後一次點選的物件設定為空
			if(ResourceManager.Instance.isTablet)
			{
				// The confirm button stands in for the recorded number, so sender becomes that
				// number's object again. m_clickObj is cleared so a second confirm does nothing.
				sender = m_clickObj;
				m_clickObj = null;
				ChangeiOSConfirmButton(false);
			}
			
			// The label and both break buttons are hidden while the column is judged. m_clickNum
			// then moves to the column being answered.
			m_tips.SetActive(false);
			m_composeTen.SetActive(false);
			m_composeHundred.SetActive(false);
			m_clickNum ++;
			// The answer row's Zero sits one level up, beside the row of numbers, and is hidden
			// once any number is chosen.
			sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
			// Items above the chosen count are destroyed. Items 1..n lose their input components
			// and are collected in m_clickFlowerArray. The judge compares that count with what the
			// column should have left.
			for(int i = 1; i < 10; i++)
			{
				//刪除不需要的花朵暨必須物件碰撞器
				if(i > int.Parse(sender.name))
				{
					Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
				}
				else
				{
					// A kept item loses its OnMouseAction so it no longer answers input. An item
					// without a BoxCollider2D also loses its PolygonCollider2D.
					Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
					if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
					{
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
					}
					else
					{
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
					}
					// Items are added in order 1..n, so m_clickFlowerArray.Count equals the chosen
					// number and index i is the item named i + 1.
					m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
				}
			}
			//建造花朵，引用點選花朵的物件
			for(int i = 0; i < m_clickFlowerArray.Count; i++)
			{
				// The kept answer items are greyed out again, and the judge's animation flies the
				// real petals or flowers onto them. The hundreds column (m_clickNum 3 here) does
				// it through the bundle sprite instead.
				if(m_clickNum <= 2)
				{
					m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				else
				{
					m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
				}
			}

			//讓花造形可以移動
			m_controlRodo = true;

			//判斷按了是個十百位數
			if(m_clickNum == 1)
			{
				// The judge is picked from the updated m_clickNum: 1 is the ones column, 2 the
				// tens and 3 the hundreds.
				ClickOneJudge();
			}
			else if(m_clickNum == 2)
			{
				ClickTenJudge();
			}
			else
			{
				ClickHundredJudge();
			}
		}
	}

	//讓孩子可以直接重設與回歸預設值
	private void RedoCurrentTest()
	{
		// Marks the problem as not solved before the rebuild. m_currentTest does not move, so the
		// same problem is built again.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	//創造新的關卡
	override protected void NewTest()
	{
		//刪掉用不到的物件
		Destroy(m_fixedParent);
		// Destroying the two parents removes every frame, button and item under them. The lists
		// are then cleared so they hold no references to destroyed objects.
		Destroy(m_removeParent);
		m_addendOneArray.Clear();
		m_addendTenArray.Clear();
		m_addendHundredArray.Clear();
		m_augendOneArray.Clear();
		m_augendTenArray.Clear();
		m_augendHundredArray.Clear();
		m_clickFlowerArray.Clear();
		m_moveFlowerArray.Clear();
		m_errorFlowerArray.Clear();
		// Clearing the flag lets the rebuilt problem break a hundred again.
		m_clickFlag1 = false;
		
		BuildSectionUI();
		// Input is allowed again only after the new problem's objects exist.
		m_duringAnimation = false;
		//讓按下去的花朵可以移動
		m_controlRodo = false;
	}

	/// <summary>
	/// The failure beacon is placed at the x of a fallen item. It takes the first item's x, and a
	/// later item replaces it whenever that item lies left of the item before it. With no fallen
	/// items the beacon stays where it is.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		Vector3 m_tempPlayerPos = p_beaconMiddle.transform.position;

		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			if(i == 0)
			{
				m_tempPlayerPos.x = m_errorFlowerArray[i].transform.position.x;
			}
			else
			{
				// Each x is compared only with the item just before it. For x values 3, 1 and 2
				// the beacon takes 3, then 1, and keeps 1, because 2 is not less than 1. For 1, 3
				// and 2 it ends at 2.
				if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i-1].transform.position.x)
				{
					m_tempPlayerPos.x = m_errorFlowerArray[i].transform.position.x;
				}
			}
		}
		p_beaconMiddle.transform.position = m_tempPlayerPos;
		
		//可以緊密繼承原有功能
		base.UpdatePlayerOnFailure();
	}
	
	//關卡結束
	private void Finish()
	{
		//調整位置
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y,0);
		
		// Only ShowFlowerButton sets this true, and a wrong column sets it false before reaching
		// here. Finish is reached on success only after the hundreds column, so true here means
		// every column was correct.
		if(m_currentTestIsCorrect)
		{
			// The index moves on only after a correct problem. After the seventh it equals
			// m_maxTest and the bar value is 1.
			m_currentTest ++;
			// Progress is the number of problems solved out of m_maxTest. For example, after the
			// third correct answer it is 3/7, about 0.43.
			float m_barValue = (float) m_currentTest / (float) m_maxTest;
			//可以緊密繼承原有功能
			UpdatePlayerOnSuccess();
			//可以緊密繼承原有功能
			UpdateStatusBarOnSuccess(m_barValue);
		}
		else
		{
			// A wrong answer leaves m_currentTest as it is, so the next build shows the same
			// problem.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	//若弄到上去沒有花朵(十位數)
	private void TenFlowerIsZero()
	{
		// The hint is destroyed and the ten button itself is added as the fallen item, so it is
		// what drops onto the path in MoveErrorObject.
		Destroy(m_flowerIsZero);
		m_errorFlowerArray.Add(m_composeTen);
		// A tween with only a time moves nothing here. It works as a 0.5 s timer before
		// MoveErrorObject runs.
		iTween.MoveTo(this.gameObject, iTween.Hash
		              (
			"time", 0.5f,
			"oncomplete", "MoveErrorObject",
			"onCompleteTarget", this.gameObject
			));
	}

	//若弄到上去沒有花朵(百位數)
	private void HundredFlowerIsZero()
	{
		// The hundred button is added as the fallen item, and after the same 0.5 s timer
		// MoveErrorObject ends the problem as wrong.
		Destroy(m_hundredFlowerIsZero);
		m_errorFlowerArray.Add(m_composeHundred);
		iTween.MoveTo(this.gameObject, iTween.Hash
		              (
			"time", 0.5f,
			"oncomplete", "MoveErrorObject",
			"onCompleteTarget", this.gameObject
			));
	}

	/// <summary>
	/// This waits a little longer than the 0.5 s tweens it follows, then allows input again.
	/// </summary>
	private IEnumerator ControlRodo()
	{
		// The 0.55 s wait lets the 0.5 s layout tweens started just before it finish before input
		// comes back.
		yield return new WaitForSeconds(0.55f);
		m_controlRodo = false;
		m_duringAnimation = false;
	}

	//十位數組合
	private void MoveComposeFloaer(string str)
	{
		// The ones frame size is measured again before the petals are laid out.
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		//當使用者在個位按下十位數時
		if(str == m_composeTen.name)
		{
			// The flown flower has children Pos1..Pos10. Ten petals are created at their position,
			// rotation and scale, so the flower seems to come apart into its petals.
			for(int i = 0; i < 10; i++)
			{
				// Each of the ten new petals copies the position, rotation and scale of one of the
				// flown flower's Pos1..Pos10 children. The flower must have all ten, or Find
				// returns null and this throws.
				GameObject m_petalContinue = Instantiate(m_petalPrefab);
				m_petalContinue.transform.position = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position;
				m_petalContinue.transform.eulerAngles = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).eulerAngles;
				m_petalContinue.transform.localScale = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale;
				m_petalContinue.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				
				// New petals go to the end of the ones list, after the original top petals, so the
				// originals keep the lowest indexes.
				m_addendOneArray.Add(m_petalContinue);
				m_petalContinue.transform.SetParent(m_removeParent.transform);
			}

			// The flower is hidden and taken out of the tens list, so the tens count drops by one
			// and the ones count rises by ten.
			m_addendTenArray[m_addendTenArray.Count -1].SetActive(false);
			// The flower is removed by reference, so the tens list keeps its other flowers in
			// order.
			m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);


			// Every ones petal, old and new, is tweened into the same five-per-row grid as in
			// BuildSectionUI. For example 3 petals plus 10 make 13, laid out in three rows, with
			// the last one at row 2 and column 2.
			for(int i = 0; i < m_addendOneArray.Count; i++)
			{
				float m_v1;
				float m_h1;
				//假如已經十個到個位數上層，則必須有所不同
				if(m_addendOneArray.Count == 10)
				{
					// Exactly ten petals means the top ones digit was 0, which is possible only at
					// levels above 3. That layout drops the 0.3 lift and shifts 0.15 to the right.
					m_v1 = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2/ 2 / 2 - m_oY / 2 / 2 / 2 * (i/5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y/2;
					m_h1 = m_one.transform.Find("TransparentUp").position.x + 0.15f - m_oX / 2 + m_oX / 2/ 2 / 1.5f * (i%5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;
				}
				else
				{
					m_v1 = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2/ 2 / 2 - m_oY / 2 / 2 / 2 * (i/5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y/2;
					m_h1 = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2/ 2 / 1.5f * (i%5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;
				}

				iTween.MoveTo(m_addendOneArray[i], iTween.Hash
					(
						"x", m_h1,
						"y", m_v1,
						"time", 0.5f,
						"easeType", "linear"
					));
				
				// The tilt is set at once, not tweened, so the petals turn as they start to move.
				m_addendOneArray[i].transform.eulerAngles = new Vector3(0, 0, -30);

			}

			// The break of a ten ends with ControlRodo, which clears both input flags after the
			// layout tweens.
			StartCoroutine(ControlRodo());
		}

		//當使用者在十位按下百位數時
		else if(str == m_composeHundred.name)
		{
			// This is the same break for a hundred. Ten tens flowers are made at the bundle's
			// Pos1..Pos10 and added to the tens list.
			for(int i = 0; i < 10; i++)
			{
				// The bundle must have Pos1..Pos10 children. Each new tens flower copies one
				// child's position, rotation and scale, and is added to the end of the tens list.
				GameObject m_flowerContinue = Instantiate(m_flowerPrefab);
				m_flowerContinue.transform.position = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position;
				m_flowerContinue.transform.eulerAngles = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).eulerAngles;
				m_flowerContinue.transform.localScale = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale;
				m_flowerContinue.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				
				m_addendTenArray.Add(m_flowerContinue);
				m_flowerContinue.transform.SetParent(m_removeParent.transform);
			}
			//關閉用於製作花朵的承載物
			m_addendHundredArray[m_addendHundredArray.Count - 1].SetActive(false);
			//將百位數的花朵容器容量減少
			m_addendHundredArray.Remove(m_addendHundredArray[m_addendHundredArray.Count - 1]);

			// Only the ten new flowers, the last ten in the list, are tilted.
			for(int i = m_addendTenArray.Count - 10; i < m_addendTenArray.Count; i++)
			{
				// The last ten entries are the flowers just added, because the loop above appends
				// them after the original tens flowers.
				m_addendTenArray[i].transform.localEulerAngles = new Vector3(0,0,30);
			}

			//花朵數量大於十六時，就開始縮小
			for(int i = 0; i < m_addendTenArray.Count; i++)
			{
				float m_v1;
				float m_h1;
				// With more than 16 flowers the tens column switches from four per row to five per
				// row and shrinks the flowers to 0.2 instead of 0.25. For example, 5 tens plus 10
				// borrowed makes 15, which uses four per row.
				if(m_addendTenArray.Count > 16)
				{
					// Five per row: the column step is m_tX/5 - 0.1 and the row step is m_tY/10 -
					// 0.1. At level 2 a top tens digit of 8 plus 10 gives 18 flowers, which uses
					// this layout.
					m_v1 = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2/ 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f)  * (i/5);
					m_h1 = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.1f) * (i%5);
				}
				else
				{
					// Four per row: the column step is m_tX/4 - 0.15. For example 15 flowers fill
					// four rows, and the last row holds three.
					m_v1 = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2/ 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i/4);
					m_h1 = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i%4);
				}
				
				iTween.MoveTo (m_addendTenArray[i], iTween.Hash
				               (
					"x", m_h1,
					"y", m_v1,
					"time", 0.5f,
					"easeType", "linear"
				));

				if(m_addendTenArray.Count <= 16)
				{
					// The scale follows the same 16-flower split as the layout, so denser rows use
					// smaller flowers.
					iTween.ScaleTo (m_addendTenArray[i], iTween.Hash
						(
							"x", 0.25f,
							"y", 0.25f,
							"time", 0.5f,
							"easeType", "linear"
						));
				}
				else
				{
					iTween.ScaleTo (m_addendTenArray[i], iTween.Hash
						(
							"x", 0.2f,
							"y", 0.2f,
							"time", 0.5f,
							"easeType", "linear"
						));
				}
			}

			//減數的調整與移動動作
			for(int i = 0; i < m_augendTenArray.Count; i++)
			{
				// The subtracted tens flowers are laid out again with the grid chosen by the top
				// count, so they stay lined up under the top flowers.
				float m_v1;
				float m_h1;
				if(m_addendTenArray.Count > 16)
				{
					m_v1 = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2/ 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f)  * (i/5);
					m_h1 = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.1f) * (i%5);
				}
				else
				{
					m_v1 = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2/ 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.1f)  * (i/4);
					m_h1 = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.1f) * (i%4);
				}
				
				iTween.MoveTo (m_augendTenArray[i], iTween.Hash
				               (
					"x", m_h1,
					"y", m_v1,
					"time", 0.5f,
					"easeType", "linear"
				));
				
				// Inside this loop the list has at least one entry, so the scaling is applied to
				// each subtracted flower.
				if(m_augendTenArray.Count != 0)
				{
					if(m_addendTenArray.Count <= 16)
					{
						iTween.ScaleTo(m_augendTenArray[i], iTween.Hash
						               (
							"x", 0.25f,
							"y", 0.25f,
							"time", 0.5f,
							"easeType", "linear"
						));
					}
					else
					{
						iTween.ScaleTo(m_augendTenArray[i], iTween.Hash
						               (
							"x", 0.2f,
							"y", 0.2f,
							"time", 0.5f,
							"easeType", "linear"
						));
					}
				}
			}
			// ControlRodo ends the hundred break as it ends the ten break.
			StartCoroutine(ControlRodo());
		}
	}

	//個位數的減法動畫與結果判斷
	private IEnumerator MoveOnePetals()
	{
		// The minus marker slid in by ClickOneJudge is hidden once the subtraction begins.
		m_subSign.transform.Find("BlueSub").gameObject.SetActive(false);
		if(m_augendOneArray.Count != 0)
		{
			for(int i = 0; i < m_augendOneArray.Count; i++)
			{
				// Every subtracted petal fades to 0.4 alpha and shows its RedMesh child, which
				// then travels to the top petal it cancels.
				iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
				               (
					"a", 0.4f,
					"time", 0.1f,
					"easeType", "linear"
				));
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		//假如被減數個數＞要刪除的個數
		if(m_addendOneArray.Count >= m_augendOneArray.Count)
		{
			if(m_augendOneArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_augendOneArray.Count; i++)
				{
					// Subtracted petal i pairs with top petal Count - subtracted Count + i, so the
					// last top petals are cancelled. For example 7 top and 3 subtracted pair with
					// top indexes 4, 5 and 6.
					iTween.MoveTo (m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
					               (
						"x", m_addendOneArray[m_addendOneArray.Count-1-m_augendOneArray.Count + 1 + i].transform.Find("RedMesh").position.x,
						"y", m_addendOneArray[m_addendOneArray.Count-1-m_augendOneArray.Count + 1 + i].transform.Find("RedMesh").position.y,
						"easeType", "linear",
						"time", 0.5f
					));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_augendOneArray.Count; i++)
				{
					// The balloons appear on the cancelled petals and grow to scale 2 over 0.5 s.
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					// The sorting order is raised per balloon so overlapping balloons draw in a
					// fixed order above the petal.
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder =
						m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
					iTween.ScaleTo (m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash
					                (
						"x", 2f,
						"y", 2f,
						"time", 0.5f,
						"easeType", "linear"
					));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_augendOneArray.Count; i++)
				{
					// The balloons rise by 4 while the cancelled top petals fade to 0.4 alpha.
					// They are hidden after the 0.5 s wait.
					iTween.MoveTo (m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
					               (
						"y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ColorTo(m_addendOneArray[m_addendOneArray.Count-1-m_augendOneArray.Count + 1 + i], iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_augendOneArray.Count; i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			// If what is left equals the chosen count, the answer is right. Each leftover petal
			// flies onto one answer item, and ShowFlowerButton opens the next column.
			if(m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count)
			{
				// The leftover petals are indexes 0 to left - 1. For example 253 minus 7, after a
				// ten is broken, has 13 ones petals, and 13 - 7 = 6 matches a choice of 6.
				for(int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					// Each petal's colour child has a child of the same name. That inner copy is
					// shown and flown onto answer item i, while the petal itself stays behind at
					// 0.4 alpha.
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"x", m_clickFlowerArray[i].transform.position.x,
						"y", m_clickFlowerArray[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.RotateTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                 (
						"z", m_clickFlowerArray[i].transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ScaleTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"x", 1,
						"y", 1,
						"time", 0.5f,
						"easeType", "linear"
					));
					//讓花瓣在被拉動時會順便變色
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
					iTween.ColorTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"a", 1,
						"time", 0,
						"easeType", "linear"
					));
				}
				// A timer of 0.5 s lets the fly tweens finish before ShowFlowerButton opens the
				// next column.
				iTween.MoveTo(this.gameObject, iTween.Hash
				              (
					"time", 0.5,
					"oncomplete", "ShowFlowerButton",
					"onCompleteTarget", this.gameObject
				));
			}
			else if(m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count)
			{
				// This is the number of leftover petals with no answer item. For example, 5 left
				// and 3 chosen gives 2.
				int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
				// The loop covers only as many leftover petals as there are chosen answer items.
				// Here 5 - 2 = 3, the chosen count.
				for(int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"x", m_clickFlowerArray[i].transform.position.x,
						"y", m_clickFlowerArray[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.RotateTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                 (
						"z", m_clickFlowerArray[i].transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ScaleTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"x", 1,
						"y", 1,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
					iTween.ColorTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"a", 1,
						"time", 0,
						"easeType", "linear"
					));
				}
				// The leftover petals that found no answer item, indexes 3 and 4 in the example,
				// are the ones that fall.
				for(int i = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendOneArray[i]);
				}
				iTween.MoveTo(this.gameObject, iTween.Hash
				              (
					"time", 0.5f,
					"oncomplete", "MoveErrorObject",
					"onCompleteTarget", this.gameObject
				));
				
			}
			else
			{
				// Here more items were chosen than petals are left. Every leftover petal flies to
				// an answer item, and the spare answer items are collected next.
				for(int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"x", m_clickFlowerArray[i].transform.position.x,
						"y", m_clickFlowerArray[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.RotateTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                 (
						"z", m_clickFlowerArray[i].transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ScaleTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"x", 1,
						"y", 1,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
					iTween.ColorTo (m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"a", 1,
						"time", 0,
						"easeType", "linear"
					));
				}
				// The chosen answer items past the leftover count fall. For example 2 left and 5
				// chosen drops the answer items at indexes 2, 3 and 4.
				for(int i = m_addendOneArray.Count - m_augendOneArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}

				iTween.MoveTo(this.gameObject, iTween.Hash
				              (
					"time", 0.5f,
					"oncomplete", "MoveErrorObject",
					"onCompleteTarget", this.gameObject
				));
			}
			
		}
		//假如被減數個位數＜減數個位數
		else
		{
			// This is the number of subtracted petals with no top petal to pair with. For example,
			// 6 subtracted and 2 top gives 4.
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			yield return new WaitForSeconds(0.2f);
			// Only the first top-count subtracted petals find a partner, each paired with the top
			// petal of the same index. For example 2 top and 6 subtracted pair indexes 0 and 1.
			for(int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo (m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
				               (
					"x", m_addendOneArray[i].transform.Find("RedMesh").position.x,
					"y", m_addendOneArray[i].transform.Find("RedMesh").position.y,
					"easeType", "linear",
					"time", 0.5f
				));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder =
					m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
				iTween.ScaleTo (m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash
				                (
					"x", 2f,
					"y", 2f,
					"time", 0.5f,
					"easeType", "linear"
				));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo (m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
				               (
					"y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4,
					"time", 0.5f,
					"easeType", "linear"
				));
				iTween.ColorTo(m_addendOneArray[i], iTween.Hash
				               (
					"a", 0.4f,
					"time", 0.1f,
					"easeType", "linear"
				));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}

			// The unpaired subtracted petals fall. In the example these are indexes 2 to 5. This
			// branch never reaches ShowFlowerButton, so the answer counts as wrong whatever was
			// chosen.
			for(int i = m_augendOneArray.Count - m_tempNum; i < m_augendOneArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendOneArray[i]);
			}

			iTween.MoveTo(this.gameObject, iTween.Hash
			              (
				"time", 0.5f,
				"oncomplete", "MoveErrorObject",
				"onCompleteTarget", this.gameObject
			));
		}
	}
	
	/// <summary>
	/// This is the tens column, following MoveOnePetals. The scaling differs because tens answer
	/// items are flowers, and those from index 5 on are flipped on y.
	/// </summary>
	private IEnumerator MoveTenPetals()
	{
		// The tens minus marker from ClickTenJudge is hidden. The fading, pairing and balloon
		// steps below follow the ones column, with balloons growing to 2.5.
		m_subSign.transform.Find("BlueTenSub").gameObject.SetActive(false);
		//同上方理論
		if(m_augendTenArray.Count != 0)
		{
			for(int i = 0; i < m_augendTenArray.Count; i++)
			{
				iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
				               (
					"a", 0.4f,
					"time", 0.1f,
					"easeType", "linear"
				));
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		//假如被減數個數＞要刪除的個數
		if(m_addendTenArray.Count >= m_augendTenArray.Count)
		{
			if(m_augendTenArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					// As in the ones column, subtracted flower i pairs with the last tens flowers.
					// After a hundred break these include the newly made flowers at the end of the
					// list.
					iTween.MoveTo (m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
					               (
						"x", m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count + 1 + i].transform.Find("RedMesh").position.x,
						"y", m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count + 1 + i].transform.Find("RedMesh").position.y,
						"easeType", "linear",
						"time", 0.5f
					));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder =
						m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
					iTween.ScaleTo (m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash
					                (
						"x", 2.5f,
						"y", 2.5f,
						"time", 0.5f,
						"easeType", "linear"
					));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					iTween.MoveTo (m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
					               (
						"y", m_augendTenArray[i].transform.Find("RedMesh").position.y + 4,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count + 1 + i], iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			
			// A match flies the leftover flowers onto the answer items and then goes to
			// ShowFlowerButton, which opens the hundreds column.
			if(m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count)
			{
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"x", m_clickFlowerArray[i].transform.position.x,
						"y", m_clickFlowerArray[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.RotateTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                 (
						"z", m_clickFlowerArray[i].transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"
					));
					// The answer flower's scale is copied, plus or minus 0.35 on y for the flipped
					// half. When nothing pairs up cleanly, a fixed 0.85 is used instead.
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if(i < 5)
						{
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, 0.35f, 0),
								"time", 0.5f,
								"easeType", "linear"
							));
						}
						else
						{
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, -0.35f, 0),
								"time", 0.5f,
								"easeType", "linear"
							));
						}
					}
					else
					{
						if(i < 5)
						{
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"x", 0.85f,
								"y", 0.85f,
								"time", 0.5f,
								"easeType", "linear"
							));
						}
						else
						{
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"x", 0.85f,
								"y", -0.85f,
								"time", 0.5f,
								"easeType", "linear"
							));
						}
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
					iTween.ColorTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"a", 1,
						"time", 0,
						"easeType", "linear"
					));
				}
				iTween.MoveTo(this.gameObject, iTween.Hash
				              (
					"time", 0.5,
					"oncomplete", "ShowFlowerButton",
					"onCompleteTarget", this.gameObject
				));
			}
			else if(m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count)
			{
				// This is the number of leftover flowers with no answer item. For example 6 left
				// and 4 chosen gives 2, and those 2 fall.
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"x", m_clickFlowerArray[i].transform.position.x,
						"y", m_clickFlowerArray[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.RotateTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                 (
						"z", m_clickFlowerArray[i].transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"
					));
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if(i < 5)
						{
							// In this branch the copied scale grows by 0.65 instead of the 0.35
							// used when the counts match.
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.65f, 0.65f, 0),
								"time", 0.5f,
								"easeType", "linear"
							));
						}
						else
						{
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.65f, -0.65f, 0),
								"time", 0.5f,
								"easeType", "linear"
							));
						}
					}
					else
					{
						// The fixed 0.85 in this branch is not flipped, so flowers from index 5 on
						// keep a positive y scale.
						iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
						                (
							"x", 0.85f,
							"y", 0.85f,
							"time", 0.5f,
							"easeType", "linear"
						));
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
					iTween.ColorTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"a", 1,
						"time", 0,
						"easeType", "linear"
					));
				}
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendTenArray[i]);
				}
				// The 1 s timer here is longer than the ones column's 0.5 s.
				iTween.MoveTo(this.gameObject, iTween.Hash
				              (
					"time", 1,
					"oncomplete", "MoveErrorObject",
					"onCompleteTarget", this.gameObject
				));
				
			}
			else
			{
				// Here more answer items were chosen than flowers are left. The leftover flowers
				// fly in first, then the spare answer items are collected to fall.
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"x", m_clickFlowerArray[i].transform.position.x,
						"y", m_clickFlowerArray[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.RotateTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                 (
						"z", m_clickFlowerArray[i].transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"
					));
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if(i < 5)
						{
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, 0.35f, 0),
								"time", 0.5f,
								"easeType", "linear"
							));
						}
						else
						{
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, -0.35f, 0),
								"time", 0.5f,
								"easeType", "linear"
							));
						}
					}
					else
					{
						if(i < 5)
						{
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"x", 0.85f,
								"y", 0.85f,
								"time", 0.5f,
								"easeType", "linear"
							));
						}
						else
						{
							iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
							                (
								"x", 0.85f,
								"y", -0.85f,
								"time", 0.5f,
								"easeType", "linear"
							));
						}
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
					iTween.ColorTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"a", 1,
						"time", 0,
						"easeType", "linear"
					));
				}
				// Answer items from index left to chosen - 1 fall. For example 3 left and 5 chosen
				// drops indexes 3 and 4.
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}

				iTween.MoveTo(this.gameObject, iTween.Hash
				              (
					"time", 1,
					"oncomplete", "MoveErrorObject",
					"onCompleteTarget", this.gameObject
				));
			}
		}
		else
		{
			// In this branch the top tens flowers are scaled by the answer items' scale, so the
			// loop reads m_clickFlowerArray by the same index.
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo (m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
				               (
					"x", m_addendTenArray[i].transform.Find("RedMesh").position.x,
					"y", m_addendTenArray[i].transform.Find("RedMesh").position.y,
					"easeType", "linear",
					"time", 0.5f
				));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder =
					m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
				// When fewer answer items were chosen than there are pairs, later pairs still get
				// their balloon, but their top flower is not scaled.
				if(i >= m_clickFlowerArray.Count)
				{
					continue;
				}
				if(i < 5)
				{
					iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, 0.38f, 0),
						"time", 0.5f,
						"easeType", "linear"
					));
				}
				else
				{
					iTween.ScaleTo (m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, -0.38f, 0),
						"time", 0.5f,
						"easeType", "linear"
					));
				}
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo (m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
				               (
					"y", m_augendTenArray[i].transform.Find("RedMesh").position.y + 4,
					"time", 0.5f,
					"easeType", "linear"
				));
				iTween.ColorTo(m_addendTenArray[i], iTween.Hash
				               (
					"a", 0.4f,
					"time", 0.1f,
					"easeType", "linear"
				));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			// The unpaired subtracted tens flowers fall, and the column counts as wrong.
			for(int i = m_augendTenArray.Count - m_tempNum; i < m_augendTenArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendTenArray[i]);
			}
			
			iTween.MoveTo(this.gameObject, iTween.Hash
			              (
				"time", 0.5f,
				"oncomplete", "MoveErrorObject",
				"onCompleteTarget", this.gameObject
			));
		}
	}

	/// <summary>
	/// This is the hundreds column, following MoveOnePetals. Leftover bundles shrink to 0.6 on the
	/// answer items, and a correct answer here ends the problem.
	/// </summary>
	private IEnumerator MoveHundredPetals()
	{
		// The hundreds minus marker from ClickHundredJudge is hidden. Pairing then works as in the
		// tens column.
		m_subSign.transform.Find("BlueHundredSub").gameObject.SetActive(false);
		if(m_augendHundredArray.Count != 0)
		{
			for(int i = 0; i < m_augendHundredArray.Count; i++)
			{
				iTween.ColorTo(m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
				               (
					"a", 0.4f,
					"time", 0.1f,
					"easeType", "linear"
				));
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		//假如被減數個數＞要刪除的個數
		if(m_addendHundredArray.Count >= m_augendHundredArray.Count)
		{
			if(m_augendHundredArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_augendHundredArray.Count; i++)
				{
					// Subtracted bundle i pairs with top bundle Count - subtracted Count + i. For
					// example 3 top and 1 subtracted pairs with index 2.
					iTween.MoveTo (m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
					               (
						"x", m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count + 1 + i].transform.Find("RedMesh").position.x,
						"y", m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count + 1 + i].transform.Find("RedMesh").position.y,
						"easeType", "linear",
						"time", 0.5f
					));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_augendHundredArray.Count; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder =
						m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
					iTween.ScaleTo (m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash
					                (
						"x", 2.5f,
						"y", 2.5f,
						"time", 0.5f,
						"easeType", "linear"
					));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_augendHundredArray.Count; i++)
				{
					iTween.MoveTo (m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
					               (
						"y", m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ColorTo(m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count + 1 + i], iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_augendHundredArray.Count; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			
			if(m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count)
			{
				for(int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"x", m_clickFlowerArray[i].transform.position.x,
						"y", m_clickFlowerArray[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.RotateTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                 (
						"z", m_clickFlowerArray[i].transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"
					));
					// Leftover bundles shrink to 0.6 as they land, not to a copy of the answer
					// item's scale.
					iTween.ScaleTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"x", 0.6f,
						"y", 0.6f,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
					iTween.ColorTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"a", 1,
						"time", 0,
						"easeType", "linear"
					));
				}
				// With m_clickNum at 3, ShowFlowerButton takes its last branch and ends the
				// problem as correct.
				iTween.MoveTo(this.gameObject, iTween.Hash
				              (
					"time", 0.5,
					"oncomplete", "ShowFlowerButton",
					"onCompleteTarget", this.gameObject
				));
			}
			else if(m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count)
			{
				// This is the number of leftover bundles with no answer item. Those bundles fall
				// once the 1 s timer ends.
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				for(int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"x", m_clickFlowerArray[i].transform.position.x,
						"y", m_clickFlowerArray[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.RotateTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                 (
						"z", m_clickFlowerArray[i].transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ScaleTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"x", 0.6f,
						"y", 0.6f,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
					iTween.ColorTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"a", 1,
						"time", 0,
						"easeType", "linear"
					));
				}
				for(int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendHundredArray[i]);
				}
				iTween.MoveTo(this.gameObject, iTween.Hash
				              (
					"time", 1,
					"oncomplete", "MoveErrorObject",
					"onCompleteTarget", this.gameObject
				));
				
			}
			else
			{
				for(int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"x", m_clickFlowerArray[i].transform.position.x,
						"y", m_clickFlowerArray[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.RotateTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                 (
						"z", m_clickFlowerArray[i].transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ScaleTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"x", 0.6f,
						"y", 0.6f,
						"time", 0.5f,
						"easeType", "linear"
					));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash
					               (
						"a", 0.4f,
						"time", 0.1f,
						"easeType", "linear"
					));
					iTween.ColorTo (m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash
					                (
						"a", 1,
						"time", 0,
						"easeType", "linear"
					));
				}
				// The chosen hundreds answer items past the leftover count fall onto the path.
				for(int i = m_addendHundredArray.Count - m_augendHundredArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				
				iTween.MoveTo(this.gameObject, iTween.Hash
				              (
					"time", 1,
					"oncomplete", "MoveErrorObject",
					"onCompleteTarget", this.gameObject
				));
			}
		}
		else
		{
			// This is the number of subtracted bundles with no top bundle to pair with. They fall,
			// and the problem counts as wrong.
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo (m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
				               (
					"x", m_addendHundredArray[i].transform.Find("RedMesh").position.x,
					"y", m_addendHundredArray[i].transform.Find("RedMesh").position.y,
					"easeType", "linear",
					"time", 0.5f
				));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder =
					m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
				iTween.ScaleTo (m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash
				                (
					"x", 2.5f,
					"y", 2.5f,
					"time", 0.5f,
					"easeType", "linear"
				));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo (m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash
				               (
					"y", m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4,
					"time", 0.5f,
					"easeType", "linear"
				));
				iTween.ColorTo(m_addendHundredArray[i], iTween.Hash
				               (
					"a", 0.4f,
					"time", 0.1f,
					"easeType", "linear"
				));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			for(int i = m_augendHundredArray.Count - m_tempNum; i < m_augendHundredArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendHundredArray[i]);
			}
			
			iTween.MoveTo(this.gameObject, iTween.Hash
			              (
				"time", 0.5f,
				"oncomplete", "MoveErrorObject",
				"onCompleteTarget", this.gameObject
			));
		}
	}

	//判斷使用者是否有選中或有沒有算錯的地方
	private void ClickOneJudge()
	{
		// The BlueSub marker slides to the ones frame's x and half its y over 0.5 s. Only then
		// does MoveOnePetals run, so the cancellation starts after the marker arrives.
		iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject, iTween.Hash
		              (
			"x", m_one.transform.Find("TransparentUp").position.x,
			"y", m_one.transform.Find("TransparentUp").position.y/2,
			"easeType", "linear",
			"time", 0.5f,
			"oncomplete", "MoveOnePetals",
			"onCompleteTarget", this.gameObject
		));
	}
	
	private void ClickTenJudge()
	{
		// The same slide is done for the tens column, ending in MoveTenPetals.
		iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject, iTween.Hash
		              (
			"x", m_ten.transform.Find("TransparentUp").position.x,
			"y", m_ten.transform.Find("TransparentUp").position.y/2,
			"easeType", "linear",
			"time", 0.5f,
			"oncomplete", "MoveTenPetals",
			"onCompleteTarget", this.gameObject
		));
	}

	private void ClickHundredJudge()
	{
		// The same slide is done for the hundreds column, ending in MoveHundredPetals.
		iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject, iTween.Hash
		              (
			"x", m_hundred.transform.Find("TransparentUp").position.x,
			"y", m_hundred.transform.Find("TransparentUp").position.y/2,
			"easeType", "linear",
			"time", 0.5f,
			"oncomplete", "MoveHundredPetals",
			"onCompleteTarget", this.gameObject
		));
	}

	//當使用者答錯時
	private void MoveErrorObject()
	{
		// Every wrong path ends here, so the flag is cleared before Finish reads it.
		m_currentTestIsCorrect = false;
		//除了移動Parent父子環境中的也要移動Remove父子環境的
		iTween.MoveTo(m_fixedParent, iTween.Hash
		              (
			"y", 2.5f,
			"easeType", "linear",
			"time", 0.5
		));
		iTween.MoveTo(m_removeParent, iTween.Hash
		              (
			"y", 2.5f,
			"easeType", "linear",
			"time", 0.5
		));
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			// In the ones column, when at most two items fall and they are numbered answer items
			// 1, 2, 11 or 12, the drop target takes in their own half-height so they rest on the
			// path.
			if(m_errorFlowerArray.Count < 3 && m_clickNum == 1)
			{
				// Only items with these four names get the half-height offset. Any other fallen
				// item uses one of the two targets below.
				if(m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || 
				   m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash
					              (
						"y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y/2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y,
						"easeType", "linear",
						"time", 0.5
					));
					continue;
				}
			}
			// Other items land on the path's top edge, 0.5 higher when no tens flowers remain.
			if(m_addendTenArray.Count != 0)
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash
				              (
					"y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y,
					"easeType", "linear",
					"time", 0.5
				));
			}
			else
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash
				              (
					"y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f,
					"easeType", "linear",
					"time", 0.5
				));
			}
		}
		// The path rises to -5.6 at the same time, to meet the falling items. BuildSectionUI sets
		// it back to -7.5 for the next problem.
		iTween.MoveTo(m_walkingPath, iTween.Hash
		              (
			"y", -5.6f,
			"easeType", "linear",
			"time", 0.5
		));

		// Finish waits 1 s, past the 0.5 s moves, so the player is placed after the scene has
		// settled.
		iTween.MoveTo(this.gameObject, iTween.Hash
		              (
			"time", 1,
			"oncomplete", "Finish",
			"onCompleteTarget", this.gameObject
		));
	}
	
	/// <summary>
	/// This runs when a column's answer is correct. It opens the next column, or ends the problem
	/// after the hundreds.
	/// </summary>
	private void ShowFlowerButton()
	{
		// The flag is set after each correct column. A later wrong column clears it again in
		// MoveErrorObject.
		m_currentTestIsCorrect = true;
		// The next column starts without a break, so its label shows plain names until a compose
		// button is used there.
		m_clickComposeButton = false;
		
		for(int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			// Every object collected in m_moveFlowerArray is destroyed before the list is emptied.
			Destroy(m_moveFlowerArray[i]);
		}
		m_moveFlowerArray.Clear();
		
		
		// After the ones column, the next column to answer is the tens.
		if(m_clickNum == 1)
		{
			//讓按下去的花朵可以轉換另外十位數
			m_controlRodo = false;
			// If the tens column holds more flowers than the problem started with, the last
			// flower's colour is shown.
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				// More tens flowers than drawn means a hundred was broken. The last flower's
				// colour child is shown.
				m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			// The hundred-breaking button comes back for the tens column only if no hundred has
			// been broken yet.
			if(m_currentLevel > 0 && !m_clickFlag1)
			{
				// If a hundred was already broken during the ones column, the button stays hidden.
				m_composeHundred.SetActive(true);
			}
			// If the two ones digits sum to less than 10, the ten-breaking button is made
			// unclickable. For example, 3 and 4 give 7.
			if(m_addendOne[m_currentTest] + m_augendOne[m_currentTest] < 10)
			{
				//將點選失效
				m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
				// The OnMouseAction is disabled too, not just the collider, so the button cannot
				// report events.
				m_composeTen.GetComponent<OnMouseAction>().enabled = false;
			}
			//調整個位數的Up和Down的顯示效果
			m_one.transform.Find("Up").gameObject.SetActive(false);
			// The ones column's Up and Down are hidden and the tens column's rows and Zero are
			// shown, so only one column takes answers at a time.
			m_one.transform.Find("Down").gameObject.SetActive(false);
			//顯示出十位數
			m_ten.transform.Find("Up").gameObject.SetActive(true);
			m_ten.transform.Find("Down").gameObject.SetActive(true);
			m_ten.transform.Find("Zero").gameObject.SetActive(true);
			m_ten.transform.Find("Flower").gameObject.SetActive(true);
		}
		else if(m_clickNum == 2)
		{
			//讓按下去的花朵可以轉換另外百位數
			m_controlRodo = false;
			// More bundles than drawn means the bundle list grew, and the last bundle's colour
			// child is shown.
			if(m_addendHundredArray.Count > m_addendHundred[m_currentTest])
			{
				m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			// The tens rows are hidden before the hundreds rows are shown, so the hundreds column
			// becomes the only active one.
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);
			// If the current tens flowers plus the subtracted tens digit are fewer than 10, the
			// hundred-breaking button is made unclickable.
			if(m_addendTenArray.Count + m_augendTen[m_currentTest] < 10)
			{
				//將點選失效
				m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
				// Like the ten button after the ones column, the hundred button keeps its place
				// but no longer reacts.
				m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
			}
			//顯示出百位數
			m_hundred.transform.Find("Up").gameObject.SetActive(true);
			m_hundred.transform.Find("Down").gameObject.SetActive(true);
			m_hundred.transform.Find("Zero").gameObject.SetActive(true);
			m_hundred.transform.Find("Flower").gameObject.SetActive(true);
		}
		else
		{
			// After the hundreds column the problem is solved. The scene lifts as in
			// MoveErrorObject, but m_currentTestIsCorrect stays true.
			m_hundred.transform.Find("Up").gameObject.SetActive(false);
			m_hundred.transform.Find("Down").gameObject.SetActive(false);
			iTween.MoveTo(m_fixedParent, iTween.Hash
			              (
				"y", 2.5f,
				"easeType", "linear",
				"time", 0.5
			));
			iTween.MoveTo(m_removeParent, iTween.Hash
			              (
				"y", 2.5f,
				"easeType", "linear",
				"time", 0.5
			));
			// Here Finish is started by the path tween's own completion after 0.5 s, with no
			// separate timer.
			iTween.MoveTo(m_walkingPath, iTween.Hash
			              (
				"y", -5.6f,
				"easeType", "linear",
				"time", 0.5,
				"oncomplete", "Finish",
				"onCompleteTarget", this.gameObject
			));
		}
		// The chosen answer items belong to the column just judged. The list is emptied so the
		// next column collects its own.
		m_clickFlowerArray.Clear();
	}
}
