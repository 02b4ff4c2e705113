/*
 * Runs a two-mode ratio exercise. On level 0 the player sorts scattered items of two kinds into
 * equal bundles by choosing how many of each kind go in one bundle. On higher levels the player
 * types a total, fills two bars to match two target fractions and, when both match, watches the
 * chosen counts reduced by their greatest common divisor. Start loads prefabs, generates all seven
 * tests in InitGameVariables and builds the scene for m_currentTest. Input flows from MouseActions
 * (through iOSMouseActions on tablets) into MouseEnter, MouseExit and MouseDown, which start
 * FinishKeyboard or StartAnimation; these coroutines hold m_duringAnimation while they run and end
 * in Finish, and NewTest destroys the scene roots and rebuilds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

/// <summary>
/// Level 0 builds its scene from root objects woodBgGo and optionsGo plus the item lists; levels 1
/// and up put everything under parentGo. NewTest destroys all of these roots before rebuilding.
/// </summary>
public class ReductionRatioManager : SectionManager {

	GameObject woodBgGo;//木版容器
	GameObject optionsGo;//选项卡容器
	GameObject UpGo;//pos的容器
	GameObject DownGo;//neg的容器
	GameObject keyboardGo;//键盘
	GameObject printBorderGo;//格子
	GameObject parentGo;//容器
	GameObject whitePillarGo;//白柱子
	GameObject numBorder;//数量容器
	GameObject selectButtonGo;//选择按钮
	GameObject leftShieldGo;//左边遮罩
	GameObject rightShieldGo;//右边遮罩
	GameObject sureButtonGo;//确认按钮

	List<GameObject> upGoList = new List<GameObject>();//包装的pos底物
	List<GameObject> downGoList = new List<GameObject>();//包装的neg底物
	/// <summary>
	/// Holds both kinds together so RandomTarget can space every item against every other, whatever
	/// its kind.
	/// </summary>
	List<GameObject> allGoList = new List<GameObject>();//放置底物的数组

	/// <summary>
	/// Set in FinishKeyboard from the two typed digits. The keyboard refuses 00, so the value is 1
	/// to 99 and can be used as a divisor and as a line count.
	/// </summary>
	int allOfNum = 0;//所有格子的数量
	/// <summary>
	/// Has two uses. On level 0 it counts MouseDown calls, and the second call starts
	/// StartAnimation. On higher levels it is the index of the digit slot being filled: 0 for tens,
	/// 1 for ones.
	/// </summary>
	int clickNum = 0;//点击选项的次数
	/// <summary>
	/// Level 0 pick for the Up row, stored as the slot index plus one, so touching slot 2 means
	/// three Up items per bundle.
	/// </summary>
	int clickUpNum = 0;
	int clickDownNum = 0;

	int[] max_num;//底物上限
	/// <summary>
	/// Multiplier k for each test. The board shows k times each side of the reduced ratio, so k is
	/// also the number of bundles the player must form.
	/// </summary>
	int[] typeUpNum;//等分部分
	/// <summary>
	/// Sprite index from 0 to 13 for the Up kind. BuildSectionUI pairs it with its even/odd
	/// neighbour to get the Down kind.
	/// </summary>
	int[] typeUpName;//底物名字
	/// <summary>
	/// Reduced ratio for each test as "a/b" text. BuildSectionUI splits it and multiplies both
	/// parts by typeUpNum to get item counts.
	/// </summary>
	string[] decimalNum;//score分数

	// === Lv1  and Lv2 ==================
	int m_maxTest = 7;//总测试
	/// <summary>
	/// Level 1 and up: the left target fraction for each test, stored as "numerator/denominator"
	/// text.
	/// </summary>
	string[] leftDecimalArr;
	/// <summary>
	/// Right target fraction for each test. It is generated so that its value always differs from
	/// the left one.
	/// </summary>
	string[] rightDecimalArr;

	int m_currentTest;//当前测试
	bool m_currentTestIsCorrect;//当前测试是否正确
	bool m_duringAnimation;//动画进行中
	int m_currentLevel;//当前等级

	/// <summary>
	/// Object currently hovered or pressed. On higher levels the tablet path completes a tap only
	/// when the release comes from this same object.
	/// </summary>
	GameObject m_obj;//当前物体
	GameObject WoodBgPrefab;
	GameObject OptionsPrefab;
	GameObject SpritePrefab;
	GameObject Lv2Prefab;

	GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet level 0 choice that is highlighted but not yet committed; the confirm button hands it
	/// to MouseDown.
	/// </summary>
	GameObject m_confirmedResult;

	/// <summary>
	/// Vectrosity line state, read and written only by drawBundleLines and DestroyLines.
	/// </summary>
	VectorLine line;
	/// <summary>
	/// Set once the VectorCanvas has been switched to world space. It is cleared when the lines are
	/// destroyed, so the next drawBundleLines call reapplies the canvas settings.
	/// </summary>
	bool draw;
	List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Start and end points, written before each VectorLine is constructed in drawBundleLines.
	/// </summary>
	Vector2[] linePoints = new Vector2[] {
		Vector2.zero,
		Vector2.zero
	};

	// ====== methods =================

	void Start () {
		// Order matters here. The prefabs must be loaded and the current level's test data
		// generated before BuildSectionUI clones and reads them.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		// Play starts at the first test. Finish advances this index on success, and NewTest
		// rebuilds the scene from whatever value it holds.
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update () {

	}
	
	/// <summary>
	/// Caches the prefabs that BuildSectionUI, FinishKeyboard and StartAnimation clone from.
	/// p_assetBundle is supplied by the base class.
	/// </summary>
	protected override void LoadAssetBundle() {
		WoodBgPrefab = p_assetBundle.LoadAsset<GameObject>("section1_WoodBg");
		OptionsPrefab = p_assetBundle.LoadAsset<GameObject>("section1_Options");
		SpritePrefab = p_assetBundle.LoadAsset<GameObject>("section1_Sprite");
		Lv2Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Lv2");
	}
	
	/// <summary>
	/// Generates every test up front, so a redo replays the same numbers. Level 0 fills the ratio,
	/// multiplier and sprite arrays; other levels fill the two fraction-string arrays.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		if(m_currentLevel == 0) {
			typeUpNum = new int[m_maxTest];
			typeUpName = new int[m_maxTest];
			decimalNum = new string[m_maxTest];
			max_num = new int[m_maxTest];
		}else if(m_currentLevel >= 1) {
			leftDecimalArr = new string[m_maxTest];
			rightDecimalArr = new string[m_maxTest];
		}

		for(int i=0; i<m_maxTest; i++) {
			if(m_currentLevel == 0) {
				// The int overload of Random.Range excludes its upper bound, so this gives 0 to
				// 13, and the two ratio sides below are 1 to 5.
				typeUpName[i] = UnityEngine.Random.Range(0, 14);
				int num_type1 = UnityEngine.Random.Range(1, 6);
				int num_type2 = UnityEngine.Random.Range(1, 6);
				// Redraws the second side until it differs from the first. If they still match at
				// the last of 100 passes, the second side is forced to an adjacent value: 5 and 5
				// becomes 5 and 4, and 3 and 3 becomes 3 and 4.
				for(int j=0; j<100; j++) {
					if(num_type2 == num_type1) {
						num_type2 = UnityEngine.Random.Range(1, 6);
					}else {
						break;
					}

					if(j == 99) {
						if(num_type1 < 5) {
							num_type2 = num_type1 + 1;
						}else {
							num_type2 = num_type1 - 1;
						}
					}


				}

				// Among distinct values from 1 to 5, only 2 and 4 share a factor. After this
				// rewrite the ratio is therefore always in lowest terms; for example, 4/2 becomes
				// 2/1.
				if(num_type1 == 2 && num_type2 == 4) {
					num_type1 = 1;
					num_type2 = 2;
				}else if(num_type1 == 4 && num_type2  ==2) {
					num_type1 = 2;
					num_type2 = 1;
				}

				decimalNum[i] = num_type1.ToString() + "/" + num_type2.ToString();

				// Picks k so the board never holds more than 20 items. A side sum of 3 or 4 allows
				// k up to 5, a sum of 5 up to 4, a sum of 6 up to 3, sums of 7 and 8 up to 2, and
				// 9 allows only 1. For 2/3 with k = 3 the board shows 6 Up and 9 Down items.
				if(num_type1 + num_type2 < 5) {
					typeUpNum[i] = UnityEngine.Random.Range(1, 6);
				}else if(num_type1 + num_type2 == 5) {
					typeUpNum[i] = UnityEngine.Random.Range(1, 5);
				}else if(num_type1 + num_type2 == 6) {
					typeUpNum[i] = UnityEngine.Random.Range(1, 4);
				}else if((num_type1 + num_type2 == 7) || (num_type1 + num_type2 == 8)) {
					typeUpNum[i] = UnityEngine.Random.Range(1, 3);
				}else if(num_type1 + num_type2 == 9) {
					typeUpNum[i] = UnityEngine.Random.Range(1, 2);
				}
			}else if(m_currentLevel == 1) {
				int num_lN = 0;
				int num_lD = 0;
				int num_rN = 0;
				int num_rD = 0;

				// Level 1 fractions are proper: the numerator is 1 to 8 and the denominator lies
				// strictly above it, up to 9. For example, a numerator of 3 gets a denominator
				// from 4 to 9.
				num_lN = UnityEngine.Random.Range(1, 9);
				num_lD = UnityEngine.Random.Range(num_lN + 1, 10);
				leftDecimalArr[i] = num_lN.ToString() + "/" + num_lD.ToString();
				// Retry loop. When the two values are equal, j-- cancels the loop increment so the
				// draw repeats; the loop exits only once the right value differs, so pairs like
				// 1/2 and 2/4 never appear.
				for(int j =0; j<1; j++) {
					num_rN = UnityEngine.Random.Range(1, 9);
					num_rD = UnityEngine.Random.Range(num_rN + 1, 10);

					if((float)num_lN/(float)num_lD == (float)num_rN/(float)num_rD) {
						j--;
					}else {
						break;
					}
				}
				rightDecimalArr[i] = num_rN.ToString() + "/" + num_rD.ToString();
			}else {
				int num_lN = 0;
				int num_lD = 0;
				int num_rN = 0;
				int num_rD = 0;

				// Levels 2 and up use tenths only: n/10 with n from 1 to 9, which BuildSectionUI
				// shows as decimals.
				num_lN = UnityEngine.Random.Range(1, 10);
				num_lD = 10;
				leftDecimalArr[i] = num_lN.ToString() + "/" + num_lD.ToString();
				for(int j =0; j<1; j++) {
					num_rN = UnityEngine.Random.Range(1, 10);
					num_rD = 10;

					if((float)num_lN/(float)num_lD == (float)num_rN/(float)num_rD) {
						j--;
					}else {
						break;
					}
				}
				rightDecimalArr[i] = num_rN.ToString() + "/" + num_rD.ToString();
			}
		}
	}
	
	void InitAllfont() {
	}
	
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}

	/// <summary>
	/// Builds the scene for m_currentTest from Start and again from NewTest. Everything made here
	/// hangs under woodBgGo, optionsGo or parentGo, which NewTest destroys.
	/// </summary>
	protected override void BuildSectionUI() {

		//设置人位置
		p_player.transform.position = new Vector3(-9f, -4.05f, 0f);
		// Draws the player above the board sprites, which use lower sorting orders such as 7 and
		// 15.
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

		if(m_currentLevel == 0) {
			GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");
		}else {
			GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section2_Bg");
		}

		// Resets input state for every build, so a redo starts with input open and no clicks
		// counted.
		m_duringAnimation = false;
		clickNum = 0;
		if(m_currentLevel == 0) {
			// Up and Down kinds are neighbouring sprite indices: 4 pairs with 5, and 7 pairs with
			// 6.
			int typeName_level1 = typeUpName[m_currentTest];
			int typeName_level2 = 0;
			if(typeName_level1 % 2 == 0) {
				typeName_level2 = typeName_level1 + 1;
			}else {
				typeName_level2 = typeName_level1 - 1;
			}

			//选择一个底物来展示
			string[] split_String = decimalNum[m_currentTest].Split('/');
			int data_num1 = 0;
			int data_num2 = 0;
			if(m_currentLevel == 0) {
				// These are the actual item counts on the board. For 2/3 with k = 3 they are 6 and
				// 9.
				data_num1 = int.Parse(split_String[0]) * typeUpNum[m_currentTest];
				data_num2 = int.Parse(split_String[1]) * typeUpNum[m_currentTest];
			}

			//创建木版和选项卡
			woodBgGo = Instantiate(WoodBgPrefab);
			optionsGo = Instantiate(OptionsPrefab);
			// Moves the option rows to a fixed height while keeping the prefab's x position.
			optionsGo.transform.position = new Vector3(optionsGo.transform.position.x, -3.4f, 0f);
			
			//创建可点击的选择框
			for(int i=0; i<10; i++) {
				optionsGo.transform.Find("Up/" + i.ToString()).GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(typeName_level1.ToString()).GetComponent<SpriteRenderer>().sprite;
				optionsGo.transform.Find("Up/" + i.ToString()).localScale = SpritePrefab.transform.Find(typeName_level1.ToString()).localScale;
				optionsGo.transform.Find("Up/" + i.ToString()).gameObject.AddComponent<BoxCollider2D>();
				optionsGo.transform.Find("Up/" + i.ToString()).gameObject.AddComponent<OnMouseAction>();
				optionsGo.transform.Find("Up/" + i.ToString() + "/Enter").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(typeName_level1.ToString() + "/Sprite").GetComponent<SpriteRenderer>().sprite;
				optionsGo.transform.Find("Up/" + i.ToString() + "/Sprite").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(typeName_level1.ToString() + "/Enter").GetComponent<SpriteRenderer>().sprite;
			}
			// Same set-up for the Down row, using the paired sprite kind.
			for(int i=0; i<10; i++) {
				optionsGo.transform.Find("Down/" + i.ToString()).GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(typeName_level2.ToString()).GetComponent<SpriteRenderer>().sprite;
				optionsGo.transform.Find("Down/" + i.ToString()).localScale = SpritePrefab.transform.Find(typeName_level2.ToString()).localScale;
				optionsGo.transform.Find("Down/" + i.ToString()).gameObject.AddComponent<BoxCollider2D>();
				optionsGo.transform.Find("Down/" + i.ToString()).gameObject.AddComponent<OnMouseAction>();
				optionsGo.transform.Find("Down/" + i.ToString() + "/Enter").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(typeName_level2.ToString() + "/Sprite").GetComponent<SpriteRenderer>().sprite;
				optionsGo.transform.Find("Down/" + i.ToString()  + "/Sprite").GetComponent<SpriteRenderer>().sprite = SpritePrefab.transform.Find(typeName_level2.ToString() + "/Enter").GetComponent<SpriteRenderer>().sprite;
			}

			//创建放置的底物
			if(m_currentLevel == 0) {
				// Items are parented to woodBgGo, so destroying the board in NewTest removes them
				// too. The Up and Down lists keep the order that StartAnimation later slices into
				// bundles.
				for(int i = 0; i < data_num1; i++) {
					GameObject firstGo = Instantiate(SpritePrefab.transform.Find(typeName_level1.ToString() + "/Sprite").gameObject);
					firstGo.transform.parent = woodBgGo.transform;
					firstGo.transform.localScale = SpritePrefab.transform.Find(typeName_level1.ToString()).localScale;
					upGoList.Add(firstGo);
					allGoList.Add(firstGo);
				}
				for(int i = 0; i < data_num2; i++) {
					GameObject secondGo = Instantiate(SpritePrefab.transform.Find(typeName_level2.ToString() + "/Sprite").gameObject);
					secondGo.transform.parent = woodBgGo.transform;
					secondGo.transform.localScale = SpritePrefab.transform.Find(typeName_level2.ToString()).localScale;
					downGoList.Add(secondGo);
					allGoList.Add(secondGo);
				}
			}

			//隐藏或显示选择框
			if(m_currentLevel == 0) {
				// Only five slots per row are used. Slot spacing is 0.9, so the first five shift
				// right by (10 - 5) × 0.45 = 2.25, half the width of the hidden slots, to stay
				// centred; slots 5 to 9 are hidden. Picks therefore range from 1 to 5.
				int select_num = 5;
				for(int i=0; i<10; i++) {
					if(i < select_num) {
						optionsGo.transform.Find("Up/" + i.ToString()).position = new Vector3(optionsGo.transform.Find("Up/" + i.ToString()).position.x + (10 - select_num) * 0.45f,
						                                                                      optionsGo.transform.Find("Up/" + i.ToString()).position.y,
						                                                                      0f);
						optionsGo.transform.Find("Down/" + i.ToString()).position = new Vector3(optionsGo.transform.Find("Down/" + i.ToString()).position.x + (10 - select_num) * 0.45f,
						                                                                        optionsGo.transform.Find("Down/" + i.ToString()).position.y,
						                                                                        0f);
					}else {
						optionsGo.transform.Find("Up/" + i.ToString()).gameObject.SetActive(false);
						optionsGo.transform.Find("Down/" + i.ToString()).gameObject.SetActive(false);
					}
				}
				// Scales the divider line against its current rendered width, aiming at five slot
				// spacings of 0.9 multiplied by 2.1.
				optionsGo.transform.Find ("Line").localScale = new Vector3((select_num * 0.9f / optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x) * 2.1f,
				                                                           1f,
				                                                           1f);
			}

			//摆放格子
			if(m_currentLevel == 0) {
				// Scatters every item inside x from -1.3 to 5.3 and y between 4 and -1.8, keeping
				// them apart.
				RandomTarget(allGoList, new Vector2(-1.3f, 5.3f), new Vector2(4f, -1.8f));
			}
		}else if(m_currentLevel >= 1) {
			//lv2
			sureButtonGo = null;
			//这个容器用来整合场景
			parentGo = new GameObject("Parent");
			//创建场景
			GameObject ground = Instantiate(Lv2Prefab.transform.Find("Ground").gameObject);
			// Named so that StartAnimation can look the ground up again under parentGo when it
			// drops the error blocks.
			ground.name = "Ground";
			ground.transform.parent = parentGo.transform;
			// The white pillar holds the two bars (Left and Right), their shared top (Up), and the
			// line containers that FinishKeyboard adds later.
			whitePillarGo = Instantiate(Lv2Prefab.transform.Find("WhitePillar").gameObject);
			whitePillarGo.transform.parent = parentGo.transform;
			//创建格子和底部
			numBorder = Instantiate(Lv2Prefab.transform.Find("NumBorder").gameObject);
			// numBorder holds the two digit slots, "0" for tens and "1" for ones. Each slot has
			// White, Gray and Num children that the keyboard toggles and fills.
			numBorder.transform.parent = parentGo.transform;

			//创建键盘
			keyboardGo = Instantiate(Lv2Prefab.transform.Find("Keyboard").gameObject);
			// The keyboard starts above the tens slot. MouseDown moves it to whichever slot
			// clickNum points at.
			keyboardGo.transform.position = new Vector3(numBorder.transform.Find("0").position.x, numBorder.transform.position.y + 1.5f, 0f);
			keyboardGo.transform.parent = parentGo.transform;

			//创建比例框
			GameObject ratioBgGo = Instantiate(Lv2Prefab.transform.Find("RatioBg").gameObject);
			// Named so that StartAnimation can find the ratio panel under parentGo.
			ratioBgGo.name = "RatioBg";
			ratioBgGo.transform.parent = parentGo.transform;
			ratioBgGo.transform.Find("Fraction").gameObject.SetActive(true);
			// Target fractions are written into TextMesh fields here. StartAnimation reads its
			// numerators and denominators back from these same texts.
			string[] leftNum_Array = leftDecimalArr[m_currentTest].Split('/');
			ratioBgGo.transform.Find("Fraction/Left/Up").GetComponent<TextMesh>().text = leftNum_Array[0];
			ratioBgGo.transform.Find("Fraction/Left/Down").GetComponent<TextMesh>().text = leftNum_Array[1];
			string[] rightNum_Array = rightDecimalArr[m_currentTest].Split('/');
			ratioBgGo.transform.Find("Fraction/Right/Up").GetComponent<TextMesh>().text = rightNum_Array[0];
			ratioBgGo.transform.Find("Fraction/Right/Down").GetComponent<TextMesh>().text = rightNum_Array[1];

			//隐藏分数
			if(m_currentLevel > 1) {
				// Levels 2 and up hide the fraction and show its decimal instead; for example,
				// 3/10 displays as 0.3. The fraction halves are moved out to ±1.7 for the later
				// reveal.
				ratioBgGo.transform.Find("Fraction").gameObject.SetActive(false);
				ratioBgGo.transform.Find("Fraction/Left").transform.localPosition = new Vector3(-1.7f, ratioBgGo.transform.Find("Fraction/Left").transform.localPosition.y, 0f);
				ratioBgGo.transform.Find("Fraction/Right").transform.localPosition = new Vector3(1.7f, ratioBgGo.transform.Find("Fraction/Right").transform.localPosition.y, 0f);
				ratioBgGo.transform.Find("Decimal").gameObject.SetActive(true);
				ratioBgGo.transform.Find ("Decimal/Left").GetComponent<TextMesh>().text = (float.Parse(leftNum_Array[0])/float.Parse(leftNum_Array[1])).ToString();
				ratioBgGo.transform.Find ("Decimal/Right").GetComponent<TextMesh>().text = (float.Parse(rightNum_Array[0])/float.Parse(rightNum_Array[1])).ToString();
			}

		}
	}

	//随机排布底物位置
	void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y) {
		// Uses rejection sampling. Each item keeps drawing random points until one clears every
		// item placed before it, and all positions are applied together at the end.
		float[] arrayPosX = new float[Ist.Count];
		float[] arrayPosY = new float[Ist.Count];
		bool isRandom = false;

		bool canTouch;
		bool is1 = true;
		bool is2 = true;


		for(int g=0; g<Ist.Count; g++) {
			isRandom = true;
			while(isRandom) {
				canTouch = true;
				is1 = true;
				is2 = true;
				float num_Px;
				float num_Py;
				num_Px = UnityEngine.Random.Range(Pos_x.x, Pos_x.y);
				num_Py = UnityEngine.Random.Range(Pos_y.x, Pos_y.y);
				// The first item has nothing to clash with and is accepted as drawn.
				if(g == 0) {
					arrayPosX[g] = num_Px;
					arrayPosY[g] = num_Py;
					isRandom = false;
				}else if(g > 0) {
					for(int i=0; i<g; i++) {
						// A clash needs both axes to be close: within the current item's width
						// plus 0.2 in x and its height plus 0.2 in y. Overlap on just one axis is
						// allowed. Bounds size does not depend on position, so the not-yet-moved
						// item can be measured here.
						if(arrayPosX[i] + Ist[g].GetComponent<Renderer>().bounds.size.x + 0.2f >=  num_Px) {
							if(arrayPosX[i] - Ist[g].GetComponent<Renderer>().bounds.size.x - 0.2f <=  num_Px) {
								is1 = false;
							}
						}
						if(arrayPosY[i] + Ist[g].GetComponent<Renderer>().bounds.size.y + 0.2f >=  num_Py) {
							if(arrayPosY[i] - Ist[g].GetComponent<Renderer>().bounds.size.y - 0.2f <=  num_Py) {
								is2 = false;
							}
						}
						// Resets the axis flags after each earlier item, so every earlier item is
						// tested on its own.
						if(is1 == false && is2 == false) {
							canTouch = false;
							break;
						}else {
							is1 = true;
							is2 = true;
						}
					}
				}
				if(canTouch == true) {
					arrayPosX[g] = num_Px;
					arrayPosY[g] = num_Py;
					isRandom = false;
				}
			}
		}

		// Positions are written only after all have been chosen, at z 0.
		for(int h=0; h<Ist.Count; h++) {
			Ist[h].transform.position = new Vector3(arrayPosX[h], arrayPosY[h], 0f);
		}
	}
	
	/// <summary>
	/// Tablet routing. On level 0 a touch only previews a choice, and the confirm button commits
	/// it. On higher levels a press highlights, and a release on the same object counts as a tap.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString) {
		if(m_currentLevel == 0) {
			if(sender != p_iOSConfirmButton) {
				if(eventString == "enter") {
					// Clears the previous preview's highlight before showing the new one, so only
					// one choice is lit at a time.
					if(m_confirmedResult) {
						MouseExit(m_confirmedResult);
					}
					MouseEnter(sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton(true);
				}
				if(eventString == "down") {
					m_confirmedResult = sender;
				}
			}
			// Commits the pending choice through the normal MouseDown path and hides the confirm
			// button until the next preview.
			if((sender == p_iOSConfirmButton)) {
				if(eventString == "down") {
					MouseDown(m_confirmedResult);
					ChangeiOSConfirmButton(false);
				}
			}
		}else {
			if(eventString == "down") {
				MouseEnter(sender);
			}
			// The release counts only if m_obj still holds this sender, which means the touch
			// never left it.
			if(eventString == "up") {
				if(m_obj == sender) {
					MouseExit(sender);
					MouseDown(sender);
				}
			}
			if(eventString == "exit") {
				if(m_obj == sender) {
					MouseExit(sender);
				}
			}
		}
	}
	
	/// <summary>
	/// Filters events in this order: ignored during animations, then base handling, blocked state,
	/// the redo button and status-bar children, and finally routed to the tablet or desktop path.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked) {
			return;
		}
		if(sender == p_redo) {
			if(eventString == "down") {
				RedoCurrentTest();
			}
		}
		// Status-bar children stop here, after the base class has already seen them.
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if(ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		}else {
			// On desktop, any event other than enter or down, such as up or exit, is treated as
			// leaving the object.
			if(eventString == "enter") {
				MouseEnter(sender);
			}else if(eventString == "down") {
				MouseDown(sender);
			}else {
				MouseExit(sender);
			}
		}
	}
	
	/// <summary>
	/// Level 0 records one row pick per click. Higher levels handle the digit keyboard and the
	/// Add/Sub steppers; any other object is taken as the confirm press.
	/// </summary>
	void MouseDown(GameObject sender) {
		if(m_currentLevel == 0) {
			//lv1
			clickNum++;
			// Only option slots are recorded. A slot's name is its index, so the count stored is
			// index + 1.
			if(sender.transform.parent.parent == optionsGo.transform) {
				if(sender.transform.parent == optionsGo.transform.Find("Up")) {
					clickUpNum = int.Parse(sender.name) + 1;
				}else {
					clickDownNum = int.Parse(sender.name) + 1;
				}
				// Locks the whole row after one pick and hides the slots past the choice, so each
				// row can be chosen once per test.
				for(int i=0; i<10; i++) {
					sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
				}
				for(int i=(int.Parse(sender.name) + 1); i<10; i++) {
					sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
				}
			}
			// The check starts on the second MouseDown call.
			if(clickNum == 2) {
				StartCoroutine(StartAnimation());
			}
		}else {
			// Keyboard input: clickNum is the digit slot being filled, 0 for tens and 1 for ones.
			if(sender.transform.parent == keyboardGo.transform) {
				// Back steps from the ones slot to the tens slot and clears it. It re-enables the
				// 0 key when the tens digit being cleared was 0.
				if(sender.name == "Back") {
					if(clickNum > 0) {
						numBorder.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(false);
						numBorder.transform.Find(clickNum.ToString() + "/Gray").gameObject.SetActive(true);
						clickNum --;
						// Reads the tens digit before it is cleared below.
						if(numBorder.transform.Find(clickNum.ToString() + "/Num").GetComponent<TextMesh>().text == "0") {
							keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
							keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = Color.white;
							keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = Color.black;
						}
						numBorder.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(true);
						numBorder.transform.Find(clickNum.ToString() + "/Num").GetComponent<TextMesh>().text = null;
						keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
						keyboardGo.transform.position = new Vector3(numBorder.transform.Find(clickNum.ToString()).position.x, keyboardGo.transform.position.y, 0f);
						keyboardGo.transform.Find("Back").gameObject.SetActive(false);
						keyboardGo.transform.Find("Back/Enter").gameObject.SetActive(false);
					}
				}else {
					// Writes the pressed key's name as the digit, since each key is named after
					// its digit.
					numBorder.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(false);
					numBorder.transform.Find(clickNum.ToString() + "/Num").GetComponent<TextMesh>().text = sender.name;
					clickNum++;
					if(clickNum < 2) {
						// A leading 0 disables the 0 key, so the total can never be 00; the number
						// always ends up between 1 and 99.
						if(numBorder.transform.Find("0/Num").GetComponent<TextMesh>().text == "0") {
							keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
							keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
							keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
						}
						numBorder.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(true);
						numBorder.transform.Find(clickNum.ToString() + "/Gray").gameObject.SetActive(false);
						keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
						keyboardGo.transform.position = new Vector3(numBorder.transform.Find(clickNum.ToString()).position.x, keyboardGo.transform.position.y, 0f);
						keyboardGo.transform.Find("Back").gameObject.SetActive(true);
					}else {
						// Once the second digit is entered, the keyboard closes and FinishKeyboard
						// rules the bars from the number.
						keyboardGo.SetActive(false);
						StartCoroutine(FinishKeyboard());
					}
				}
			}else if(sender.name == "Add" || sender.name == "Sub") {
				// Add and Sub sit under a "10" or "1" stepper whose name is the step size. The
				// tens stepper's Num text therefore holds a multiple of 10, and the total is a
				// plain sum, e.g. 20 + 3 = 23.
				GameObject go = sender.transform.parent.gameObject;
				if(sender.name == "Add") {
					go.transform.Find ("Num").GetComponent<TextMesh>().text = (int.Parse(go.transform.Find("Num").GetComponent<TextMesh>().text) + int.Parse(go.name)).ToString();
				}else {
					go.transform.Find ("Num").GetComponent<TextMesh>().text = (int.Parse(go.transform.Find("Num").GetComponent<TextMesh>().text) - int.Parse(go.name)).ToString();
				}
				int total_num = int.Parse(go.transform.parent.Find("10/Num").GetComponent<TextMesh>().text) + int.Parse(go.transform.parent.Find("1/Num").GetComponent<TextMesh>().text);
				// Hides any Add button that would push past allOfNum. With allOfNum 12 and 11
				// chosen, only one unit remains, so the tens Add hides and the ones Add stays.
				if(allOfNum - total_num < 10) {
					go.transform.parent.Find("10/Add").gameObject.SetActive(false);
				}else {
					go.transform.parent.Find("10/Add").gameObject.SetActive(true);
				}
				if(allOfNum - total_num < 1) {
					go.transform.parent.Find("1/Add").gameObject.SetActive(false);
				}else {
					go.transform.parent.Find("1/Add").gameObject.SetActive(true);
				}
				if(int.Parse(go.transform.Find("Num").GetComponent<TextMesh>().text) > 0) {
					go.transform.Find("Sub").gameObject.SetActive(true);
				}else {
					go.transform.Find("Sub").gameObject.SetActive(false);
				}
				// Caps the ones stepper at 9, so the units value never reaches ten.
				if(int.Parse(go.transform.parent.Find("1/Num").GetComponent<TextMesh>().text) >= 9) {
					go.transform.parent.Find("1/Add").gameObject.SetActive(false);
				}
				sender.transform.Find("Enter").gameObject.SetActive(false);

				//控制遮罩
				if(go.transform.parent.name == "Left") {
					// Shield height tracks the chosen share; for example, 9 of 12 gives a y scale
					// of 0.75.
					leftShieldGo.transform.localScale = new Vector3(1f, (float)total_num/(float)allOfNum, 1f);
				}else {
					rightShieldGo.transform.localScale = new Vector3(1f, (float)total_num/(float)allOfNum, 1f);
				}



				//control sure btn active
				int left_selectNum = int.Parse(selectButtonGo.transform.Find("Left/10/Num").GetComponent<TextMesh>().text) + int.Parse(selectButtonGo.transform.Find("Left/1/Num").GetComponent<TextMesh>().text);
				int right_selectNum = int.Parse(selectButtonGo.transform.Find("Right/10/Num").GetComponent<TextMesh>().text) + int.Parse(selectButtonGo.transform.Find("Right/1/Num").GetComponent<TextMesh>().text);
				// The confirm button is created the first time both sides are non-zero. After that
				// it is shown or hidden on every step.
				if(sureButtonGo == null) {
					if(left_selectNum != 0 && right_selectNum != 0) {
						sureButtonGo = Instantiate(Lv2Prefab.transform.Find("SureButton").gameObject);
						sureButtonGo.name = "Sure";
						sureButtonGo.transform.parent = parentGo.transform;
						sureButtonGo.transform.position = new Vector3(0, -4, 0);
					}
				}
				if(sureButtonGo) {
					if(left_selectNum != 0 && right_selectNum != 0) {
						sureButtonGo.SetActive(true);
					}else {
						sureButtonGo.SetActive(false);
					}
				}
			}else {
				// Any other sender on these levels is treated as the confirm press. It hides
				// itself and starts the check.
				sender.SetActive(false);
				StartCoroutine(StartAnimation());
			}
		}
	}

	/// <summary>
	/// Clears m_obj. On higher levels it also hides the sender's Enter child.
	/// </summary>
	void MouseExit(GameObject sender) {
		m_obj = null;
		if(m_currentLevel > 0) {
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// On level 0 it lights slots 0 through the hovered one to preview a count. Before the first
	/// pick both rows are cleared; afterwards only the hovered row is cleared, so the picked row
	/// keeps its highlight.
	/// </summary>
	void MouseEnter(GameObject sender) {
		m_obj = sender;
		if(m_currentLevel == 0) {
			if(sender.transform.parent.parent == optionsGo.transform) {
				if(clickNum == 0) {
					for(int i=0; i<10; i++) {
						optionsGo.transform.Find("Up/" + i.ToString() + "/Enter").gameObject.SetActive(false);
					}
					for(int i=0; i<10; i++) {
						optionsGo.transform.Find("Down/" + i.ToString() + "/Enter").gameObject.SetActive(false);
					}
				}else {
					for(int i=0; i<10; i++) {
						sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
					}
				}
				for(int i=0; i<int.Parse(sender.name) + 1; i++) {
					sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
			}
		}else {
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Destroys the previous lines, then draws one cyan line from 0.4 below go to each object in
	/// the list. It switches the VectorCanvas to world space on the first draw and schedules
	/// removal after one second.
	/// </summary>
	void drawBundleLines( List<GameObject> array, GameObject go) {
		//remove last lines
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		
		for (int i = 0; i < array.Count; i++) {
			linePoints[0] = new Vector2 (go.transform.position.x, go.transform.position.y -0.4f);//Lines point
			linePoints[1] = new Vector2 (array[i].transform.position.x, array[i].transform.position.y);
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor ( new Vector4(47f/255f, 227f/255f, 1f, 1f) );
			line.Draw();
			ListLines.Add(line);
		}
		if (GameObject.Find ("VectorCanvas")) {
			if(!draw) {
				draw = true;
				GameObject _vectorCanvas = GameObject.Find ("VectorCanvas");
				_vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				_vectorCanvas.GetComponent<Canvas>().sortingOrder = 2;
			}
		}
		StartCoroutine(DestroyLines());
	}
	/// <summary>
	/// Sets m_duringAnimation so MouseActions ignores input, waits one second, then clears draw and
	/// destroys the listed lines.
	/// </summary>
	IEnumerator DestroyLines() {
		m_duringAnimation = true;
		yield return new WaitForSeconds(1f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}

	/// <summary>
	/// Turns the typed digits into allOfNum and rules both bars into that many cells. It fades the
	/// digit slots, then builds the steppers and the two shields before reopening input.
	/// </summary>
	IEnumerator FinishKeyboard() {
		m_duringAnimation = true;
		// Joins the tens and ones text before parsing, so "0" and "7" give 7, and "1" and "2" give
		// 12.
		int num = int.Parse(numBorder.transform.Find("0/Num").GetComponent<TextMesh>().text + numBorder.transform.Find("1/Num").GetComponent<TextMesh>().text);
		allOfNum = num;

		//创建格子
		for(int j=0; j<2; j++) {
			GameObject p_go;
			if(j == 0) {
				p_go = whitePillarGo.transform.Find("Left").gameObject;
			}else {
				p_go = whitePillarGo.transform.Find("Right").gameObject;
			}
			// Container named LeftLine or RightLine. StartAnimation finds individual lines by this
			// path plus the line number.
			GameObject go = new GameObject(p_go.name + "Line");
			go.transform.parent = whitePillarGo.transform;
			// Cell height is the bar length divided by the total: with a length of 6 and 12 cells,
			// each cell is 0.5. Lines are named 1 to 11, so later code can find the line at any
			// count.
			float distance = (whitePillarGo.transform.Find ("Up").position.y - p_go.transform.position.y) / num;
			for(int i=1; i<num; i++) {
				GameObject lineGo = Instantiate(Lv2Prefab.transform.Find("Line").gameObject);
				lineGo.transform.position = new Vector3(p_go.transform.position.x, p_go.transform.position.y + i * distance, 0f);
				lineGo.transform.parent = go.transform;
				lineGo.name = i.ToString();
				iTween.ColorFrom(lineGo, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.8f));
			}
		}
		iTween.ColorTo(numBorder, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.8f));
		iTween.ColorTo(numBorder.transform.Find("0/Num").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.8f));
		iTween.ColorTo(numBorder.transform.Find("1/Num").gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.8f));
		yield return new WaitForSeconds(1f);

		//创建选择框等
		selectButtonGo = Instantiate(Lv2Prefab.transform.Find("SelectButton").gameObject);
		selectButtonGo.transform.parent = parentGo.transform;
		// Totals under 10 need no tens stepper.
		if(allOfNum < 10) {
			selectButtonGo.transform.Find ("Left/10").gameObject.SetActive(false);
			selectButtonGo.transform.Find ("Right/10").gameObject.SetActive(false);
		}
		// Nothing is chosen yet, so every Sub button starts hidden.
		selectButtonGo.transform.Find ("Left/10/Sub").gameObject.SetActive(false);
		selectButtonGo.transform.Find ("Left/1/Sub").gameObject.SetActive(false);
		selectButtonGo.transform.Find ("Right/10/Sub").gameObject.SetActive(false);
		selectButtonGo.transform.Find ("Right/1/Sub").gameObject.SetActive(false);

		//创建遮罩
		leftShieldGo = Instantiate(Lv2Prefab.transform.Find("Square").gameObject);
		// Shields start at zero height on each bar and grow with the chosen amount in MouseDown.
		leftShieldGo.transform.parent = parentGo.transform;
		leftShieldGo.transform.position = whitePillarGo.transform.Find ("Left").position;
		leftShieldGo.transform.localScale = new Vector3(1, 0, 1);
		rightShieldGo = Instantiate(Lv2Prefab.transform.Find("Square").gameObject);
		rightShieldGo.transform.parent = parentGo.transform;
		rightShieldGo.transform.position = whitePillarGo.transform.Find ("Right").position;
		rightShieldGo.transform.localScale = new Vector3(1, 0, 1);

		m_duringAnimation = false;
	}

	/// <summary>
	/// Checks the answer and plays the result. Level 0 compares the picks with the generated ratio;
	/// higher levels compare both chosen shares with the target fractions. Both paths end in
	/// Finish.
	/// </summary>
	IEnumerator StartAnimation() {
		m_duringAnimation = true;

		if(m_currentLevel == 0) {
			//lv1
			int select_num = 5;
			// Passes only for the reduced ratio. With k = 3, 6 Up and 9 Down items, picks of 2 and
			// 3 pass; a pick of 4 fails because 4 × 3 is not 6.
			if(clickUpNum * typeUpNum[m_currentTest] == upGoList.Count && clickDownNum * typeUpNum[m_currentTest] == downGoList.Count) {
				m_currentTestIsCorrect = true;
				// Reveals the picked slots and recentres each row by 0.45 for every unused slot
				// out of five.
				for(int i=0; i<clickUpNum; i++) {
					optionsGo.transform.Find("Up/" + i.ToString() + "/Sprite").gameObject.SetActive(true);
					iTween.MoveTo(optionsGo.transform.Find("Up/" + i.ToString()).gameObject,
					              iTween.Hash("x", optionsGo.transform.Find("Up/" + i.ToString()).position.x + (select_num - clickUpNum) * 0.45f,
					            "easeType", "Linear", "time", 0.5f));
				}
				for(int i=0; i<clickDownNum; i++) {
					optionsGo.transform.Find("Down/" + i.ToString() + "/Sprite").gameObject.SetActive(true);
					iTween.MoveTo(optionsGo.transform.Find("Down/" + i.ToString()).gameObject,
					              iTween.Hash("x", optionsGo.transform.Find("Down/" + i.ToString()).position.x + (select_num - clickDownNum) * 0.45f,
					            "easeType", "Linear", "time", 0.5f));
				}
				// Resizes the divider to the longer row. It is left unchanged when that row
				// already uses all five slots.
				if(clickUpNum >= clickDownNum) {
					if(clickUpNum != select_num) {
						float line_scale = (clickUpNum * 0.9f)/optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * optionsGo.transform.Find("Line").localScale.x;
						iTween.ScaleTo(optionsGo.transform.Find("Line").gameObject, iTween.Hash("x", line_scale, "easeType", "Linear", "time", 0.5f));
					}
				}else {
					if(clickDownNum != select_num) {
						float line_scale = (clickDownNum * 0.9f)/optionsGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * optionsGo.transform.Find("Line").localScale.x;
						iTween.ScaleTo(optionsGo.transform.Find("Line").gameObject, iTween.Hash("x", line_scale, "easeType", "Linear", "time", 0.5f));
					}
				}
				yield return new WaitForSeconds(0.5f);
			}else {
				m_currentTestIsCorrect = false;
			}
			
			
			// Runs one pass per bundle, and upGoList.Count / clickUpNum equals k. Each pass clones
			// the option rows as a bundle holder and flies the next clickUpNum Up items and
			// clickDownNum Down items onto the matching slots.
			if(m_currentTestIsCorrect) {
				//check the result is correct, move the biggest number of link
				for(int j=0; j<upGoList.Count/clickUpNum; j++) {
					optionsGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
					yield return new WaitForSeconds(0.2f);
					GameObject go = Instantiate(optionsGo);
					go.transform.parent = woodBgGo.transform;
					for(int i=0; i<clickUpNum; i++) {
						upGoList[j*clickUpNum + i].transform.parent = go.transform;
						// The modulo reduces to i, so item i of each batch lands on slot i.
						iTween.MoveTo(upGoList[j*clickUpNum + i], iTween.Hash("position", optionsGo.transform.Find("Up/" + ((j*clickUpNum + i) % clickUpNum).ToString()).position, "easeType", "Linear", "time", 0.5f));
					}
					for(int i=0; i<clickDownNum; i++) {
						downGoList[j*clickDownNum + i].transform.parent = go.transform;
						iTween.MoveTo(downGoList[j*clickDownNum + i], iTween.Hash("position", optionsGo.transform.Find("Down/" + ((j*clickDownNum + i) % clickDownNum).ToString()).position, "easeType", "Linear", "time", 0.5f));					
					}
					yield return new WaitForSeconds(0.5f);

					// The divider hides after the last bundle and is dimmed to half alpha between
					// bundles.
					if(j == upGoList.Count/clickUpNum - 1) {
						optionsGo.transform.Find("Line").gameObject.SetActive(false);
					}else {
						optionsGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
					}
					//小纸片
					GameObject go1 = Instantiate(SpritePrefab.transform.Find("SmallPaper").gameObject);
					// Fewer than 4 bundles stack at y = 3, 0 and -3. Otherwise half-size papers
					// fill columns of three; for example, bundle 4 sits at x = -5.9 + 1 × 1.8 =
					// -4.1, y = 2.5 - 2.5 × 1 = 0.
					if(upGoList.Count/clickUpNum < 4) {
						go1.transform.position = new Vector3(go1.transform.position.x, 3 - 3 * j, 0f);
					}else {
						go1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
						go1.transform.position = new Vector3(-5.9f + j/3*1.8f, 2.5f - 2.5f * (j%3), 0f);
					}
					go1.transform.parent = woodBgGo.transform;
					go1.SetActive(false);
					
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(go, iTween.Hash("x", go1.transform.position.x, "y", go1.transform.position.y, "easeType", "Linear", "time", 0.5f));
					float scaleNum;
					// Scales the bundle so its longer row fits the paper: paper width / pick count
					// × 0.9 × 0.8, capped at 1.
					if(clickUpNum >= clickDownNum) {
						scaleNum = go1.transform.GetComponent<Renderer>().bounds.size.x / (clickUpNum) * 0.9f * 0.8f;
					}else {
						scaleNum = go1.transform.GetComponent<Renderer>().bounds.size.x / (clickDownNum) * 0.9f * 0.8f;
					}
					if(scaleNum > 1) {
						scaleNum = 1f;
					}
					iTween.ScaleTo(go, iTween.Hash("x", scaleNum, "y", scaleNum, "easeType", "Linear", "time", 0.5f));
					// After the last bundle, the original option rows shrink to nothing.
					if(j == upGoList.Count/clickUpNum - 1) {
						iTween.ScaleTo(optionsGo, iTween.Hash("x", 0, "y", 0, "easeType", "Linear", "time", 0.5f));
					}
					
					yield return new WaitForSeconds(0.5f);
					go1.SetActive(true);
				}
			}else if(m_currentTestIsCorrect == false) {
				//the result is false
				//turn red
				for(int i=0; i<clickUpNum; i++) {
					// On a wrong answer, the picked slots flash red, white, then red, drawn above
					// the board at sorting order 7 with their highlights off.
					optionsGo.transform.Find("Up/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 30f/255f, 30f/255f, 200f/255f);
					optionsGo.transform.Find("Up/" + i.ToString() + "/Enter").gameObject.SetActive(false);
					optionsGo.transform.Find("Up/" + i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 7 ;
				}
				for(int i=0; i<clickDownNum; i++) {
					optionsGo.transform.Find("Down/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 30f/255f, 30f/255f, 200f/255f);
					optionsGo.transform.Find("Down/" + i.ToString() + "/Enter").gameObject.SetActive(false);
					optionsGo.transform.Find("Down/" + i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 7 ;
				}
				yield return new WaitForSeconds(0.2f);

				//turn white
				for(int i=0; i<clickUpNum; i++) {
					optionsGo.transform.Find("Up/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
				}
				for(int i=0; i<clickDownNum; i++) {
					optionsGo.transform.Find("Down/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
				}
				yield return new WaitForSeconds(0.2f);
				
				//turn red
				for(int i=0; i<clickUpNum; i++) {
					optionsGo.transform.Find("Up/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 30f/255f, 30f/255f, 200f/255f);
				}
				for(int i=0; i<clickDownNum; i++) {
					optionsGo.transform.Find("Down/" + i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 30f/255f, 30f/255f, 200f/255f);
				}
			}

			yield return new WaitForSeconds(0.5f);
			if(m_currentTestIsCorrect) {
				// On success, a fixed paper animation plays in 0.25 s steps; both papers are then
				// destroyed before Finish.
				woodBgGo.transform.Find("Paper_LeftUp").gameObject.SetActive(true);
				iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 1.5f, "y", 3.44f, "easeType", "Linear", "time", 0.25f));
				iTween.RotateTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("z", -60, "easeType", "Linear", "time", 0.25f));
				iTween.ScaleTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 2f, "y", 9f, "easeType", "Linear", "time", 0.25f));
				yield return new WaitForSeconds(0.25f);
				
				iTween.ScaleTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x",2f, "y", 1.5f, "easeType", "Linear", "time", 0.25f));
				iTween.MoveTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x", 5.21f, "y", -1.06f, "easeType", "Linear", "time", 0.25f));
				iTween.RotateTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("z", 20, "easeType", "Linear", "time", 0.25f));
				
				iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 3.45f, "y", -0.21f, "easeType", "Linear", "time", 0.25f));
				iTween.RotateTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("z", -70, "easeType", "Linear", "time", 0.25f));
				iTween.ScaleTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 4f, "y", 12f, "easeType", "Linear", "time", 0.25f));
				yield return new WaitForSeconds(0.25f);
				
				iTween.ScaleTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x",5f, "y", 4.3f, "easeType", "Linear", "time", 0.25f));
				iTween.MoveTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x",4.51f, "y", -6.16f, "easeType", "Linear", "time", 0.25f));
				iTween.RotateTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("z", 25, "easeType", "Linear", "time", 0.25f));
				
				iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 5.87f, "y", -3.27f, "easeType", "Linear", "time", 0.25f));
				iTween.RotateTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("z", -65, "easeType", "Linear", "time", 0.25f));
				iTween.ScaleTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 8f, "y", 15f, "easeType", "Linear", "time", 0.25f));
				yield return new WaitForSeconds(0.25f);
				
				iTween.MoveTo(woodBgGo.transform.Find("Paper_LeftUp").gameObject, iTween.Hash("x", 5.82f, "y", -5.12f, "easeType", "Linear", "time", 0.25f));
				iTween.MoveTo(woodBgGo.transform.Find("Paper_RightUp").gameObject, iTween.Hash("x", 4.5f, "y", -8.03f, "easeType", "Linear", "time", 0.25f));
				yield return new WaitForSeconds(0.25f);
				
				Destroy(woodBgGo.transform.Find("Paper_LeftUp").gameObject);
				Destroy(woodBgGo.transform.Find("Paper_RightUp").gameObject);
				Finish();
			}else {
				Finish();
			}
		}else if(m_currentLevel >= 1) {
			//lv2
			int a_leftNum = int.Parse(selectButtonGo.transform.Find("Left/10/Num").GetComponent<TextMesh>().text) + int.Parse(selectButtonGo.transform.Find("Left/1/Num").GetComponent<TextMesh>().text);
			// Chosen amounts are read back from the stepper texts as tens plus ones.
			int a_rightNum = int.Parse(selectButtonGo.transform.Find("Right/10/Num").GetComponent<TextMesh>().text) + int.Parse(selectButtonGo.transform.Find("Right/1/Num").GetComponent<TextMesh>().text);
			selectButtonGo.SetActive(false);

			//去掉多余的线
			whitePillarGo.transform.Find("Left").localScale = leftShieldGo.transform.localScale;
			// Each bar takes its shield's height, and the lines above the chosen count are hidden.
			for(int i=(a_leftNum + 1); i<allOfNum; i++) {
				whitePillarGo.transform.Find("LeftLine/" + i.ToString()).gameObject.SetActive(false);
			}
			whitePillarGo.transform.Find("Right").localScale = rightShieldGo.transform.localScale;
			for(int i=(a_rightNum + 1); i<allOfNum; i++) {
				whitePillarGo.transform.Find("RightLine/" + i.ToString()).gameObject.SetActive(false);
			}

			//创建数字
			GameObject leftNumGo = Instantiate(Lv2Prefab.transform.Find("RatioBg/Fraction/Left").gameObject);
			// Labels each bar with chosen/allOfNum and slides the label to the line at that count,
			// or to the top when the whole bar was chosen.
			leftNumGo.transform.Find("Up").GetComponent<TextMesh>().text = a_leftNum.ToString();
			leftNumGo.transform.Find("Down").GetComponent<TextMesh>().text = allOfNum.ToString();
			leftNumGo.transform.parent = parentGo.transform;
			leftNumGo.transform.position = new Vector3(-6.6f, -4.05f, 0f);
			GameObject rightNumGo = Instantiate(leftNumGo);
			rightNumGo.transform.Find("Up").GetComponent<TextMesh>().text = a_rightNum.ToString();
			rightNumGo.transform.Find("Down").GetComponent<TextMesh>().text = allOfNum.ToString();
			rightNumGo.transform.parent = parentGo.transform;
			rightNumGo.transform.position = new Vector3(6.6f, -4.05f, 0f);
			//缩小数字框
			if(allOfNum >= 10) {
				// Totals of 10 or more shrink the fraction line's y scale to 0.6.
				leftNumGo.transform.Find("Line").localScale = new Vector3(1f, 0.6f, 1f);
				rightNumGo.transform.Find("Line").localScale = new Vector3(1f, 0.6f, 1f);
			}

			//移动到所选的数量
			if(a_leftNum == allOfNum) {
				iTween.MoveTo(leftNumGo, iTween.Hash("y", whitePillarGo.transform.Find("Up").position.y, "easeType", "Linear", "time", 0.5f));
			}else {
				iTween.MoveTo(leftNumGo, iTween.Hash("y", whitePillarGo.transform.Find("LeftLine/" + a_leftNum.ToString()).position.y, "easeType", "Linear", "time", 0.5f));
			}
			if(a_rightNum == allOfNum) {
				iTween.MoveTo(rightNumGo, iTween.Hash("y", whitePillarGo.transform.Find("Up").position.y, "easeType", "Linear", "time", 0.5f));
			}else {
				iTween.MoveTo(rightNumGo, iTween.Hash("y", whitePillarGo.transform.Find("RightLine/" + a_rightNum.ToString()).position.y, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds(0.6f);
			GameObject ratioBgGo = parentGo.transform.Find("RatioBg").gameObject;
			// Higher levels reveal the fraction behind the decimal; after that, both level groups
			// continue the same way.
			if(m_currentLevel > 1) {
				ratioBgGo.transform.Find("Decimal/Left/Equal").gameObject.SetActive(true);
				ratioBgGo.transform.Find("Decimal/Right/Equal").gameObject.SetActive(true);
				ratioBgGo.transform.Find("Fraction").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.6f);
				ratioBgGo.transform.Find("Decimal").gameObject.SetActive(false);
			}
			iTween.MoveTo(ratioBgGo.transform.Find("Fraction/Left").gameObject, iTween.Hash("x", -1.3f, "y", -0.5f, "easeType", "Linear", "time", 0.5f));
			iTween.MoveTo(ratioBgGo.transform.Find("Fraction/Right").gameObject, iTween.Hash("x", 1.3f, "y", -0.5f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.6f);

			//创建正确的柱子
			GameObject left_correctGo = Instantiate(Lv2Prefab.transform.Find("WhitePillar/Left").gameObject);
			// Reference bars at ±3.3 are ruled into the target denominators, so the target
			// fraction can be read off their lines.
			left_correctGo.transform.parent = parentGo.transform;
			left_correctGo.transform.position = new Vector3(-3.3f, left_correctGo.transform.position.y, 0f);
			GameObject right_correctGo = Instantiate(Lv2Prefab.transform.Find("WhitePillar/Right").gameObject);
			right_correctGo.transform.parent = parentGo.transform;
			right_correctGo.transform.position = new Vector3(3.3f, right_correctGo.transform.position.y, 0f);
			for(int j=0; j<2; j++) {
				GameObject p_go;
				GameObject go;
				int num;
				if(j == 0) {
					p_go = left_correctGo;
					go = new GameObject("LeftLine");
					num = int.Parse(ratioBgGo.transform.Find("Fraction/Left/Down").GetComponent<TextMesh>().text);
				}else {
					p_go = right_correctGo;
					go = new GameObject("RightLine");
					num = int.Parse(ratioBgGo.transform.Find("Fraction/Right/Down").GetComponent<TextMesh>().text);
				}
				go.transform.parent = parentGo.transform;
				float distance = (whitePillarGo.transform.Find ("Up").position.y - p_go.transform.position.y) / num;
				for(int i=1; i<num; i++) {
					GameObject lineGo = Instantiate(Lv2Prefab.transform.Find("Line").gameObject);
					lineGo.transform.position = new Vector3(p_go.transform.position.x, p_go.transform.position.y + i * distance, 0f);
					lineGo.transform.parent = go.transform;
					lineGo.name = i.ToString();
					iTween.ColorFrom(lineGo, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.8f));
				}
			}
			yield return new WaitForSeconds(0.8f);

			//比例移动
			int left_up = int.Parse(ratioBgGo.transform.Find("Fraction/Left/Up").GetComponent<TextMesh>().text);
			int left_down = int.Parse(ratioBgGo.transform.Find("Fraction/Left/Down").GetComponent<TextMesh>().text);
			int right_up = int.Parse(ratioBgGo.transform.Find("Fraction/Right/Up").GetComponent<TextMesh>().text);
			int right_down = int.Parse(ratioBgGo.transform.Find("Fraction/Right/Down").GetComponent<TextMesh>().text);
			float move_y;
			// Each target label moves to its numerator's line, or to the top when the numerator
			// equals the denominator.
			if(left_up != left_down) {
				move_y = parentGo.transform.Find ("LeftLine/" + left_up.ToString()).position.y;
			}else {
				move_y = whitePillarGo.transform.Find("Up").position.y;
			}
			iTween.MoveTo(ratioBgGo.transform.Find("Fraction/Left").gameObject, iTween.Hash("x", -2.4f, "y", move_y, "easeType", "Linear", "time", 0.5f));
			if(right_up != right_down) {
				move_y = parentGo.transform.Find ("RightLine/" + right_up.ToString()).position.y;
			}else {
				move_y = whitePillarGo.transform.Find("Up").position.y;
			}
			iTween.MoveTo(ratioBgGo.transform.Find("Fraction/Right").gameObject, iTween.Hash("x", 2.4f, "y", move_y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);

			//修改两个正确条的大小和数量
			left_correctGo.transform.localScale = new Vector3(1, (float)left_up/(float)left_down, 1);
			// Reference bars shrink to the target share and are tinted. Lines above the numerator
			// hide, and the line containers are then moved under the bars.
			left_correctGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(233f/255f, 213f/255f, 247f/255f, 1f);
			for(int i=(left_up + 1); i<left_down; i++) {
				parentGo.transform.Find("LeftLine/" + i.ToString()).gameObject.SetActive(false);
			}
			right_correctGo.transform.localScale = new Vector3(1, (float)right_up/(float)right_down, 1);
			right_correctGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(233f/255f, 213f/255f, 247f/255f, 1f);
			for(int i=(right_up + 1); i<right_down; i++) {
				parentGo.transform.Find("RightLine/" + i.ToString()).gameObject.SetActive(false);
			}

			parentGo.transform.Find("LeftLine").parent = left_correctGo.transform;
			parentGo.transform.Find("RightLine").parent = right_correctGo.transform;

			yield return new WaitForSeconds(0.3f);

			//创建对比线
			GameObject compare_leftLine = Instantiate(Lv2Prefab.transform.Find("WhitePillar/Up").gameObject);
			compare_leftLine.transform.parent = parentGo.transform;
			compare_leftLine.transform.localScale = new Vector3(0.21f, 1, 1);
			compare_leftLine.transform.position = new Vector3(-4.45f, ratioBgGo.transform.Find("Fraction/Left").position.y, 0f);
			GameObject compare_rightLine = Instantiate(compare_leftLine);
			compare_rightLine.transform.parent = parentGo.transform;
			compare_rightLine.transform.position = new Vector3(4.45f, ratioBgGo.transform.Find("Fraction/Right").position.y, 0f);
			yield return new WaitForSeconds(1f);

			//判断对错
			if((float)a_leftNum/(float)allOfNum == (float)left_up/(float)left_down && (float)a_rightNum/(float)allOfNum == (float)right_up/(float)right_down) {
				// Reached when both chosen shares equal their targets. Float division of small
				// integers is correctly rounded, so equal true ratios give equal floats: 9/12 and
				// 3/4 both yield 0.75.
				m_currentTestIsCorrect = true;
			}else {
				m_currentTestIsCorrect = false;
			}

			if(m_currentTestIsCorrect) {
				//对:合并两个correct
				//隐藏多余的
				compare_leftLine.SetActive(false);
				compare_rightLine.SetActive(false);
				left_correctGo.SetActive(false);
				right_correctGo.SetActive(false);
				ratioBgGo.transform.Find("Fraction/Right").gameObject.SetActive(false);
				ratioBgGo.transform.Find("Fraction/Left").gameObject.SetActive(false);
				yield return new WaitForSeconds(0.3f);

				// On a correct answer, the comparison pieces are cleared, the labels show their
				// descriptions, and the shared top drops to the first cell line while its number
				// hides.
				leftNumGo.transform.Find("Des").gameObject.SetActive(true);
				rightNumGo.transform.Find("Des").gameObject.SetActive(true);
				iTween.MoveTo(whitePillarGo.transform.Find("Up").gameObject, iTween.Hash("y", whitePillarGo.transform.Find("LeftLine/1").position.y, "easeType", "Linear", "time", 0.7f));
				whitePillarGo.transform.Find("Num").gameObject.SetActive(false);
				yield return new WaitForSeconds(0.7f);
				leftNumGo.transform.Find("Des").gameObject.SetActive(false);
				leftNumGo.transform.Find("Down").gameObject.SetActive(false);
				leftNumGo.transform.Find("Line").gameObject.SetActive(false);
				leftNumGo.transform.Find("Up").localPosition = Vector3.zero;
				rightNumGo.transform.Find("Des").gameObject.SetActive(false);
				rightNumGo.transform.Find("Down").gameObject.SetActive(false);
				rightNumGo.transform.Find("Line").gameObject.SetActive(false);
				rightNumGo.transform.Find("Up").localPosition = Vector3.zero;

				yield return new WaitForSeconds(1f);
				whitePillarGo.transform.Find("Up").gameObject.SetActive(false);

				//获取最大公约数
				int left_n = int.Parse(leftNumGo.transform.Find("Up").GetComponent<TextMesh>().text);
				int right_n = int.Parse(rightNumGo.transform.Find("Up").GetComponent<TextMesh>().text);
				int gys_n = 1;
				int min_n;
				if(left_n < right_n) {
					min_n = left_n;
				}else {
					min_n = right_n;
				}
				// Finds the greatest common divisor by trial: the largest i up to the smaller
				// count that divides both. For example, 9 and 6 give 3.
				for(int i=1; i<=min_n; i++) {
					if(left_n % i == 0 && right_n % i == 0) {
						gys_n = i;
					}
				}

				// The counts are already coprime, so they are the reduced ratio and move to the
				// centre unchanged.
				if(gys_n == 1) {
					iTween.MoveTo(leftNumGo, iTween.Hash("x", -0.55f, "y", 2, "easeType", "Linear", "time", 0.5f));
					iTween.MoveTo(rightNumGo, iTween.Hash("x", 0.55f, "y", 2, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.6f);
					Finish();
				}else {
					//创建柱子
					GameObject left_g = Instantiate(Lv2Prefab.transform.Find("WhitePillar/Left").gameObject);
					// left_g and right_g are hidden templates gys_n cells tall. Every block on
					// either side is cloned from left_g, while right_g only marks the right-hand
					// destination.
					left_g.transform.parent = parentGo.transform;
					left_g.transform.position = new Vector3(left_g.transform.position.x + 2f, left_g.transform.position.y, 0f);
					left_g.transform.localScale = new Vector3(1, (float)gys_n /(float)allOfNum, 1);
					left_g.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(230f/255f, 245f/255f, 184f/255f, 1f);
					left_g.SetActive(false);
					GameObject right_g = Instantiate(Lv2Prefab.transform.Find("WhitePillar/Right").gameObject);
					right_g.transform.parent = parentGo.transform;
					right_g.transform.position = new Vector3(right_g.transform.position.x - 2f, right_g.transform.position.y, 0f);
					right_g.transform.localScale = new Vector3(1, (float)gys_n /(float)allOfNum, 1);
					right_g.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(230f/255f, 245f/255f, 184f/255f, 1f);
					right_g.SetActive(false);
					//创建格子
					for(int j=0; j<2; j++) {
						GameObject p_go;
						if(j == 0) {
							p_go = left_g;
						}else {
							p_go = right_g;
						}
						GameObject go = new GameObject(p_go.name + "Line");
						go.transform.parent = p_go.transform;
						float distance = (Lv2Prefab.transform.Find ("WhitePillar/Up").position.y - p_go.transform.position.y) / allOfNum;
						for(int i=0; i<=gys_n; i++) {
							GameObject lineGo = Instantiate(Lv2Prefab.transform.Find("Line").gameObject);
							lineGo.transform.position = new Vector3(p_go.transform.position.x, p_go.transform.position.y + i * distance, 0f);
							lineGo.transform.parent = go.transform;
							lineGo.name = i.ToString();
						}
					}

					//创建最大公约数标
					GameObject left_NumGo = Instantiate(leftNumGo.transform.Find("Up").gameObject);
					// Step counters under each side start empty and are filled with the step
					// number as blocks are removed.
					left_NumGo.transform.parent = parentGo.transform;
					left_NumGo.GetComponent<TextMesh>().text = null;
					left_NumGo.transform.position = new Vector3(-2.7f, -4.3f, 0f);
					GameObject right_NumGo = Instantiate(left_NumGo);
					right_NumGo.transform.parent = parentGo.transform;
					right_NumGo.transform.position = new Vector3(2.7f, -4.3f, 0f);

					//去除最大的数
					GameObject max_go = null;
					// The larger count drives the loop. On a tie, the right side is treated as the
					// larger.
					GameObject min_go = null;
					string max_s = null;
					string min_s = null;
					int max_n;
					if(left_n > right_n) {
						max_n = left_n;
						max_go = whitePillarGo.transform.Find("Left").gameObject;
						max_s = "Left";
						min_go = whitePillarGo.transform.Find("Right").gameObject;
						min_s = "Right";
					}else {
						max_n = right_n;
						max_go = whitePillarGo.transform.Find("Right").gameObject;
						max_s = "Right";
						min_go = whitePillarGo.transform.Find("Left").gameObject;
						min_s = "Left";
					}

					//移动重新赋值
					for(int i=1; i<=max_n/gys_n; i++) {
						// Each step cuts one gys_n-cell block off the top of each bar and flies it
						// to that side's template spot. With left 9, right 6 and a gcd of 3, the
						// loop runs three times: the left bar goes 6, 3, 0 and the right bar 3, 0.
						GameObject maxgo = null;
						GameObject mingo = null;
						maxgo = Instantiate(left_g);
						maxgo.transform.parent = parentGo.transform;
						maxgo.SetActive(true);

						// Before the last step, the block is placed at the new top, the bar,
						// shield and label shrink by gys_n cells, and the lines inside the removed
						// block hide. On the last step, the bar, its shield and its label are
						// hidden instead.
						if(i != max_n/gys_n) {
							maxgo.transform.position = new Vector3(max_go.transform.position.x, max_go.transform.parent.Find(max_s + "Line/" + (max_n - i * gys_n).ToString()).position.y, 0f);
							max_go.transform.localScale = new Vector3(1, (float)(max_n - i * gys_n)/(float)allOfNum, 1);
							if(max_s == "Left") {
								leftShieldGo.transform.localScale = max_go.transform.localScale;
								leftNumGo.transform.Find("Up").GetComponent<TextMesh>().text = (int.Parse(leftNumGo.transform.Find("Up").GetComponent<TextMesh>().text) - gys_n).ToString();
								leftNumGo.transform.position = new Vector3(leftNumGo.transform.position.x, maxgo.transform.position.y, 0f);
							}else {
								rightShieldGo.transform.localScale = max_go.transform.localScale;
								rightNumGo.transform.Find("Up").GetComponent<TextMesh>().text = (int.Parse(rightNumGo.transform.Find("Up").GetComponent<TextMesh>().text) - gys_n).ToString();
								rightNumGo.transform.position = new Vector3(rightNumGo.transform.position.x, maxgo.transform.position.y, 0f);
							}

							for(int j=1; j<=gys_n; j++) {
								max_go.transform.parent.Find(max_s + "Line/" + (max_n - i * gys_n + j).ToString()).gameObject.SetActive(false);
							}
						}else {
							maxgo.transform.position = new Vector3(max_go.transform.position.x, max_go.transform.position.y, 0f);
							max_go.SetActive(false);
							max_go.transform.parent.Find(max_s + "Line/").gameObject.SetActive(false);
							if(max_s == "Left") {
								leftShieldGo.SetActive(false);
								leftNumGo.SetActive(false);
							}else {
								rightShieldGo.SetActive(false);
								rightNumGo.SetActive(false);
							}
						}
						
						// The smaller side runs out after min_n / gys_n steps and adds no blocks
						// after that.
						if(i <= min_n/gys_n) {
							//the other pillar
							mingo = Instantiate(left_g);
							mingo.transform.parent = parentGo.transform;
							mingo.SetActive(true);

							if(i != min_n/gys_n) {
								mingo.transform.position = new Vector3(min_go.transform.position.x, min_go.transform.parent.Find(min_s + "Line/" + (min_n - i * gys_n).ToString()).position.y, 0f);
								min_go.transform.localScale = new Vector3(1, (float)(min_n - i * gys_n)/(float)allOfNum, 1);
								if(min_s == "Left") {
									leftShieldGo.transform.localScale = min_go.transform.localScale;
									leftNumGo.transform.Find("Up").GetComponent<TextMesh>().text = (int.Parse(leftNumGo.transform.Find("Up").GetComponent<TextMesh>().text) - gys_n).ToString();
									leftNumGo.transform.position = new Vector3(leftNumGo.transform.position.x, mingo.transform.position.y, 0f);
								}else {
									rightShieldGo.transform.localScale = min_go.transform.localScale;
									rightNumGo.transform.Find("Up").GetComponent<TextMesh>().text = (int.Parse(rightNumGo.transform.Find("Up").GetComponent<TextMesh>().text) - gys_n).ToString();
									rightNumGo.transform.position = new Vector3(rightNumGo.transform.position.x, mingo.transform.position.y, 0f);
								}
								
								for(int j=1; j<=gys_n; j++) {
									min_go.transform.parent.Find(min_s + "Line/" + (min_n - i * gys_n + j).ToString()).gameObject.SetActive(false);
								}
							}else {
								mingo.transform.position = new Vector3(min_go.transform.position.x, min_go.transform.position.y, 0f);
								min_go.SetActive(false);
								min_go.transform.parent.Find(min_s + "Line/").gameObject.SetActive(false);
								if(min_s == "Left") {
									leftShieldGo.SetActive(false);
									leftNumGo.SetActive(false);
								}else {
									rightShieldGo.SetActive(false);
									rightNumGo.SetActive(false);
								}
							}
						}
						// Counters show the step number, so they end at max_n / gys_n and min_n /
						// gys_n; for 9 and 6 that is 3 and 2.
						if(max_s == "Left") {
							iTween.MoveTo(maxgo, iTween.Hash("position", left_g.transform.position, "easeType", "Linear", "time", 0.5f));
							left_NumGo.GetComponent<TextMesh>().text = i.ToString();
							if(mingo) {
								iTween.MoveTo(mingo, iTween.Hash("position", right_g.transform.position, "easeType", "Linear", "time", 0.5f));
								right_NumGo.GetComponent<TextMesh>().text = i.ToString();
							}
						}else {
							iTween.MoveTo(maxgo, iTween.Hash("position", right_g.transform.position, "easeType", "Linear", "time", 0.5f));
							right_NumGo.GetComponent<TextMesh>().text = i.ToString();
							if(mingo) {
								iTween.MoveTo(mingo, iTween.Hash("position", left_g.transform.position, "easeType", "Linear", "time", 0.5f));
								left_NumGo.GetComponent<TextMesh>().text = i.ToString();
							}
						}
						yield return new WaitForSeconds(0.6f);
					}


					iTween.MoveTo(left_NumGo, iTween.Hash("x", -0.55f, "y", 2, "easeType", "Linear", "time", 0.5f));
					iTween.MoveTo(right_NumGo, iTween.Hash("x", 0.55f, "y", 2, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.6f);
					Finish();
				}
			}else {
				//错: 应该多了或者少了
				GameObject go_leftFalse = null; 
				GameObject go_rightFalse = null;
				// On a wrong answer, each mismatched side gets a block sized to the gap: target
				// share minus chosen share. A chosen share above the target gives a negative
				// height.
				if((float)a_leftNum/(float)allOfNum != (float)left_up/(float)left_down) {
					go_leftFalse = Instantiate(Lv2Prefab.transform.Find("Square").gameObject);
					go_leftFalse.transform.localScale = new Vector3(1, (float)left_up/(float)left_down - (float)a_leftNum/(float)allOfNum, 0f);
					go_leftFalse.transform.position = new Vector3(whitePillarGo.transform.Find("Left").position.x, leftNumGo.transform.position.y, 0f);
					go_leftFalse.transform.Find("0").GetComponent<SpriteRenderer>().sortingOrder = 15;
					go_leftFalse.transform.parent = parentGo.transform;
				}
				if((float)a_rightNum/(float)allOfNum != (float)right_up/(float)right_down) {
					go_rightFalse = Instantiate(Lv2Prefab.transform.Find("Square").gameObject);
					go_rightFalse.transform.localScale = new Vector3(1, (float)right_up/(float)right_down - (float)a_rightNum/(float)allOfNum, 0f);
					go_rightFalse.transform.position = new Vector3(whitePillarGo.transform.Find("Right").position.x, rightNumGo.transform.position.y, 0f);
					go_rightFalse.transform.Find("0").GetComponent<SpriteRenderer>().sortingOrder = 15;
					go_rightFalse.transform.parent = parentGo.transform;
				}
				// Blinks five times at 0.2 s, visible on even passes, so the blocks end up shown.
				for(int i=0; i<5; i++) {
					bool isAppear;
					if(i % 2 == 0) {
						isAppear = true;
					}else {
						isAppear = false;
					}
					if(go_leftFalse) {
						go_leftFalse.transform.Find("0").GetComponent<SpriteRenderer>().color = Color.red;
						go_leftFalse.SetActive(isAppear);
					}
					if(go_rightFalse) {
						go_rightFalse.transform.Find("0").GetComponent<SpriteRenderer>().color = Color.red;
						go_rightFalse.SetActive(isAppear);
					}
					yield return new WaitForSeconds(0.2f);
				}
				if(go_leftFalse) {
					// Drops each block to the ground at x ±1.7 and sets p_beaconMiddle to the
					// block's left edge. When both sides are wrong, the left block sets it.
					iTween.MoveTo(go_leftFalse.transform.Find("0").gameObject, iTween.Hash("x", -1.7f, "y", parentGo.transform.Find("Ground").position.y + go_leftFalse.transform.Find("0").GetComponent<SpriteRenderer>().bounds.size.y / 2, "easeType", "Linear", "time", 0.5f));
					p_beaconMiddle.transform.position = new Vector3(-1.7f - go_leftFalse.transform.Find("0").GetComponent<SpriteRenderer>().bounds.size.x / 2, 0, 0);
				}
				if(go_rightFalse) {
					iTween.MoveTo(go_rightFalse.transform.Find("0").gameObject, iTween.Hash("x", 1.7f, "y", parentGo.transform.Find("Ground").position.y + go_rightFalse.transform.Find("0").GetComponent<SpriteRenderer>().bounds.size.y / 2, "easeType", "Linear", "time", 0.5f));
					if(go_leftFalse == null) {
						p_beaconMiddle.transform.position = new Vector3(1.7f - go_rightFalse.transform.Find("0").GetComponent<SpriteRenderer>().bounds.size.x / 2, 0, 0);
					}
				}
				yield return new WaitForSeconds(0.8f);
				Finish();
			}
		}
	}

	/// <summary>
	/// On success, m_currentTest advances and progress is reported as a share of seven; for
	/// example, 3 of 7 fills about 0.43. On failure the index stays put. On level 0 the player
	/// moves to the right beacon on success and ends at the left beacon on failure.
	/// </summary>
	void Finish() {
		if(m_currentTestIsCorrect) {
			if(m_currentLevel == 0) {
				p_player.transform.position = GameObject.Find("BeaconRight").transform.position;	
			}
			m_currentTest++;
			float fillAmount = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(fillAmount);
		}else {
			if(m_currentLevel == 0) {
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then hands over to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Destroys the scene roots and rebuilds the current test.
	/// </summary>
	protected override void NewTest() {
		Destroy(woodBgGo);
		Destroy(optionsGo);
		Destroy(keyboardGo);
		Destroy(printBorderGo);
		Destroy(parentGo);

		// The lists are replaced because their objects were children of woodBgGo and went with it.
		upGoList = new List<GameObject>();
		downGoList = new List<GameObject>();
		allGoList = new List<GameObject>();
		BuildSectionUI();
	}
	
	/// <summary>
	/// Ignored during animations. It clears any pending tablet choice and hides the confirm button,
	/// then rebuilds the same test; the numbers repeat because they were generated once.
	/// </summary>
	void RedoCurrentTest() {
		if(m_duringAnimation) {
			return;
		}
		if(m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void InitBarrier() {
	}
}
