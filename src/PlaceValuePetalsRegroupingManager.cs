	/*
	 * Sets up a place-value regrouping exercise. For each problem it picks the place digits of a
	 * number and a set of thousand, hundred, ten and one counts that add up to the same value,
	 * with at least one place traded into the next lower place. Start runs the shared UI step,
	 * loads prefabs from the section's asset bundle and points their text meshes at one font. It
	 * then generates the whole round of problems up front and only after that builds the section
	 * UI. Problems are kept in parallel per-place arrays indexed by problem number, so a problem's
	 * digits and counts sit at the same index.
	 */
	using UnityEngine;
	using System.Collections.Generic;

	public partial class PlaceValuePetalsRegroupingManager : SectionManager
	{
		// -----------------------[[ コンポーネント宣言部 ]]-------------------
		// ゲームオブジェクトの基本情報
		private GameObject m_greenGround;
		private GameObject m_randomNum;
		private GameObject m_oneArrow;
		private GameObject m_tenArrow;
		private GameObject m_hundredArrow;
		private GameObject m_thousandArrowFromTen;
		private GameObject m_thousandArrowFromHundred;
		private GameObject m_thousandPetals;
		private GameObject m_hundredPetals;
		private GameObject m_tenPetals;
		private GameObject m_onePetals;
		private GameObject m_rabbitGround;
		private GameObject m_arrow;
		private GameObject m_figureButton;
		private GameObject m_iosObj;

		private List<GameObject> m_thousandFlowersList = new List<GameObject> ();
		private List<GameObject> m_hundredFlowersList = new List<GameObject> ();
		private List<GameObject> m_tenFlowerList = new List<GameObject> ();
		private List<GameObject> m_onePetalList = new List<GameObject> ();
		private List<GameObject> m_arrowList = new List<GameObject> ();

		// -----------------------[[ 通常変数宣言部 ]]-------------------------
		// 広域変数
		private int m_currentTest;
		/// <summary>
		/// Number of problems per round. InitGameVariables sizes every per-problem array with it,
		/// so it must be set before that call runs.
		/// </summary>
		private int m_maxTest = 7;
		private bool m_currentTestIsCorrect;
		private bool m_duringAnimation;
		private int m_currentLevel;
		/// <summary>
		/// Digits of each problem's target number, one array per place, indexed by problem. For
		/// level 0, one of the lower three places is forced to zero.
		/// </summary>
		private int[] m_tempSaveThousandTest; // 一時
		private int[] m_tempSaveHundredTest;
		private int[] m_tempSaveTenTest;
		private int[] m_tempSaveOneTest;
		/// <summary>
		/// Regrouped counts per place for each problem. Weighted by 1000, 100, 10 and 1, they add
		/// up to the target built from the digits.
		/// </summary>
		private int[] m_saveThousandNum;
		private int[] m_saveHundredNum;
		private int[] m_saveTenNum;
		private int[] m_saveOneNum;
		/// <summary>
		/// Scratch values for the problem being generated. They are copied into the save arrays at
		/// the end of each loop pass.
		/// </summary>
		private int m_tempThousandNum;
		private int m_tempHundredNum;
		private int m_tempTenNum;
		private int m_tempOneNum;
		private int m_tempIndex;
		private int m_figureClickNum;
		private int m_maxFigureClickNum;

		private bool m_controlRodo;

		// -----------------------[[ プレハブの宣言部 ]]-----------------------
		private GameObject m_greenGroundPrefab;
		/// <summary>
		/// Prefab assets filled by LoadAssetBundle. LoadFont edits these assets directly, so
		/// anything later instantiated from them carries the font.
		/// </summary>
		private GameObject m_randomNumPrefab;
		private GameObject m_oneArrowPrefab;
		private GameObject m_tenArrowPrefab;
		private GameObject m_hundredArrowPrefab;
		private GameObject m_thousandPetalsPrefab;
		private GameObject m_hundredPetalsPrefab;
		private GameObject m_tenPetalsPrefab;
		private GameObject m_onePetalsPrefab;
		private GameObject m_rabbitGroundPrefab;
		private GameObject m_arrowPrefab;
		private GameObject m_figureButtonPrefab;
		private Sprite m_bgPrefab;

		// ----------------------[[ 通常関数宣言部 ]]----------------------
		// 開始処理
		void Start ()
		{   
			// 共通UIの表示
			BuildCommonUI ();
			// アセットバンドルからプレハブ読み込み
			LoadAssetBundle ();
			// フォントの読み込み
			LoadFont ();
			// ゲーム変数の初期化
			InitGameVariables ();
			// テスト回数の初期化
			m_currentTest = 0;

			// Runs last, after problem generation and the reset of the problem counter. LoadFont
			// must likewise follow LoadAssetBundle, because it dereferences the prefabs that call
			// loads.
			BuildSectionUI ();
		}

		// 更新処理
		void Update(){

		}

		// 表示オブジェクトの読み込み
		protected override void LoadAssetBundle(){
			// Asset names must match the bundle contents. LoadAsset returns null for a missing
			// name, which would show up later as an exception in LoadFont.
			m_greenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("PRGreenGround");
			m_randomNumPrefab = p_assetBundle.LoadAsset<GameObject>("PRRandomNum");
			m_oneArrowPrefab = p_assetBundle.LoadAsset<GameObject>("OneArrow");
			m_tenArrowPrefab = p_assetBundle.LoadAsset<GameObject>("TenArrow");
			m_hundredArrowPrefab = p_assetBundle.LoadAsset<GameObject>("HundredArrow");
			m_thousandPetalsPrefab = p_assetBundle.LoadAsset<GameObject>("ThousandFlowerBg");
			m_hundredPetalsPrefab = p_assetBundle.LoadAsset<GameObject>("PRFlowerBind");
			m_tenPetalsPrefab = p_assetBundle.LoadAsset<GameObject>("PRFlower");
			m_onePetalsPrefab = p_assetBundle.LoadAsset<GameObject>("PRPetal");
			m_rabbitGroundPrefab = p_assetBundle.LoadAsset<GameObject>("RabbitGround");
			m_arrowPrefab = p_assetBundle.LoadAsset<GameObject>("PRArrow");
			m_figureButtonPrefab = p_assetBundle.LoadAsset<GameObject>("FigureButton");
			m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
		}

		/// <summary>
		/// Gives every text mesh on the number-button, ground and number prefabs the shared default
		/// font. Each renderer also gets the font's material, because a TextMesh draws with its
		/// renderer's material and would otherwise use the wrong glyph texture.
		/// </summary>
		protected void LoadFont(){
			Font font = ResourceManager.Instance.defaultChineseFont;

			m_figureButtonPrefab.transform.Find ("Text/TextOne").GetComponent<TextMesh> ().font = font;
			m_figureButtonPrefab.transform.Find ("Text/TextOne").GetComponent<MeshRenderer> ().material = font.material;
			m_figureButtonPrefab.transform.Find ("Text/TextTen").GetComponent<TextMesh> ().font = font;
			m_figureButtonPrefab.transform.Find ("Text/TextTen").GetComponent<MeshRenderer> ().material = font.material;
			m_figureButtonPrefab.transform.Find ("Text/TextHundred").GetComponent<TextMesh> ().font = font;
			m_figureButtonPrefab.transform.Find ("Text/TextHundred").GetComponent<MeshRenderer> ().material = font.material;
			m_figureButtonPrefab.transform.Find ("Text/TextThousand").GetComponent<TextMesh> ().font = font;
			m_figureButtonPrefab.transform.Find ("Text/TextThousand").GetComponent<MeshRenderer> ().material = font.material;

			// Assumes the Purple child has at least ten children, each with a Text child. GetChild
			// throws for a missing index.
			for (int i = 0; i < 10; i++) {
				m_figureButtonPrefab.transform.Find ("Purple").GetChild (i).Find ("Text").GetComponent<TextMesh> ().font = font;
				m_figureButtonPrefab.transform.Find ("Purple").GetChild (i).Find ("Text").GetComponent<MeshRenderer> ().material = font.material;
			}

			m_greenGroundPrefab.transform.Find ("Hundred").GetComponent<TextMesh> ().font = font;
			m_greenGroundPrefab.transform.Find ("Hundred").GetComponent<MeshRenderer> ().material = font.material;
			m_greenGroundPrefab.transform.Find ("Ten").GetComponent<TextMesh> ().font = font;
			m_greenGroundPrefab.transform.Find ("Ten").GetComponent<MeshRenderer> ().material = font.material;
			m_greenGroundPrefab.transform.Find ("One").GetComponent<TextMesh> ().font = font;
			m_greenGroundPrefab.transform.Find ("One").GetComponent<MeshRenderer> ().material = font.material;
			m_greenGroundPrefab.transform.Find ("Thousand").GetComponent<TextMesh> ().font = font;
			m_greenGroundPrefab.transform.Find ("Thousand").GetComponent<MeshRenderer> ().material = font.material;
			m_greenGroundPrefab.transform.Find ("ShowTen").GetComponent<TextMesh> ().font = font;
			m_greenGroundPrefab.transform.Find ("ShowTen").GetComponent<MeshRenderer> ().material = font.material;
			m_greenGroundPrefab.transform.Find ("ShowOne").GetComponent<TextMesh> ().font = font;
			m_greenGroundPrefab.transform.Find ("ShowOne").GetComponent<MeshRenderer> ().material = font.material;
			m_greenGroundPrefab.transform.Find ("ShowHundred").GetComponent<TextMesh> ().font = font;
			m_greenGroundPrefab.transform.Find ("ShowHundred").GetComponent<MeshRenderer> ().material = font.material;
			m_greenGroundPrefab.transform.Find ("ShowThousand").GetComponent<TextMesh> ().font = font;
			m_greenGroundPrefab.transform.Find ("ShowThousand").GetComponent<MeshRenderer> ().material = font.material;

			m_randomNumPrefab.transform.Find ("Hundred").GetComponent<TextMesh> ().font = font;
			m_randomNumPrefab.transform.Find ("Hundred").GetComponent<MeshRenderer> ().material = font.material;
			m_randomNumPrefab.transform.Find ("Ten").GetComponent<TextMesh> ().font = font;
			m_randomNumPrefab.transform.Find ("Ten").GetComponent<MeshRenderer> ().material = font.material;
			m_randomNumPrefab.transform.Find ("One").GetComponent<TextMesh> ().font = font;
			m_randomNumPrefab.transform.Find ("One").GetComponent<MeshRenderer> ().material = font.material;
			m_randomNumPrefab.transform.Find ("BlueHundred").GetComponent<TextMesh> ().font = font;
			m_randomNumPrefab.transform.Find ("BlueHundred").GetComponent<MeshRenderer> ().material = font.material;
			m_randomNumPrefab.transform.Find ("BlueTen").GetComponent<TextMesh> ().font = font;
			m_randomNumPrefab.transform.Find ("BlueTen").GetComponent<MeshRenderer> ().material = font.material;
			m_randomNumPrefab.transform.Find ("BlueOne").GetComponent<TextMesh> ().font = font;
			m_randomNumPrefab.transform.Find ("BlueOne").GetComponent<MeshRenderer> ().material = font.material;
			m_randomNumPrefab.transform.Find ("BlueThousand").GetComponent<TextMesh> ().font = font;
			m_randomNumPrefab.transform.Find ("BlueThousand").GetComponent<MeshRenderer> ().material = font.material;
			m_randomNumPrefab.transform.Find ("Thousand").GetComponent<TextMesh> ().font = font;
			m_randomNumPrefab.transform.Find ("Thousand").GetComponent<MeshRenderer> ().material = font.material;
		}

		// ゲーム変数の初期化
		protected override void InitGameVariables(){
			// 現在の問題レベルを取得
			m_currentLevel = GameController.Instance.currentLevel;
			m_maxFigureClickNum = 3;

			// Every per-problem array is newly allocated here, so calling this again discards the
			// previous round's problems.
			m_tempSaveThousandTest = new int[m_maxTest];
			m_tempSaveHundredTest = new int[m_maxTest];
			m_tempSaveTenTest = new int[m_maxTest];
			m_tempSaveOneTest = new int[m_maxTest];
			m_tempSaveThousandTest = new int[m_maxTest];
			m_saveThousandNum = new int[m_maxTest];
			m_saveHundredNum = new int[m_maxTest];
			m_saveTenNum = new int[m_maxTest];
			m_saveOneNum = new int[m_maxTest];

			// Each pass fills index i. The level 2 branch can step i back to redo a problem, so
			// the loop ends only when every slot holds an accepted problem.
			for (int i = 0;i < m_maxTest ; i++) {
				if (m_currentLevel == 0) {
					// Unity's integer Random.Range excludes its upper bound, so this yields 0 to
					// 9. With % 3, case 0 comes from 0, 3, 6 and 9 and is picked four times in
					// ten, the other cases three times each.
					int Controlint = Random.Range (0, 10);
					switch(Controlint % 3){
					case 0:
						m_tempSaveThousandTest [i] = Random.Range (1, 10);
						m_tempSaveHundredTest [i] = 0;
						m_tempSaveTenTest [i] = Random.Range (1, 10);
						m_tempSaveOneTest [i] = Random.Range (1, 10);
						// Level 0 trades thousands into hundreds. For digits 4,0,7,2 a draw of 1
						// keeps 1 thousand and gives (4-1)*10 = 30 hundreds, so 1000 + 3000 + 70 +
						// 2 = 4072.
						m_tempThousandNum = Random.Range (0, m_tempSaveThousandTest [i]);
						m_tempHundredNum = (m_tempSaveThousandTest [i] - m_tempThousandNum)*10;
						m_tempTenNum = m_tempSaveTenTest [i];
						m_tempOneNum = m_tempSaveOneTest [i];
						break;
					case 1:
						m_tempSaveThousandTest [i] = Random.Range (1, 10);
						m_tempSaveHundredTest [i] = Random.Range (1, 10);
						m_tempSaveTenTest [i] = 0;
						m_tempSaveOneTest [i] = Random.Range (1, 10);
						m_tempThousandNum = m_tempSaveThousandTest [i];
						// The same trade one place lower, with the tens digit zeroed. Digits
						// 5,6,0,3 and a draw of 2 give 2 hundreds and 40 tens, still 5603.
						m_tempHundredNum = Random.Range (0, m_tempSaveHundredTest [i]);
						m_tempTenNum = (m_tempSaveHundredTest[i] - m_tempHundredNum) *10;
						m_tempOneNum = m_tempSaveOneTest [i];
						break;
					case 2:
						m_tempSaveThousandTest [i] = Random.Range (1, 10);
						m_tempSaveHundredTest [i] = Random.Range (1, 10);
						m_tempSaveTenTest [i] = Random.Range (1, 10);
						m_tempSaveOneTest [i] = 0;
						m_tempThousandNum = m_tempSaveThousandTest [i];
						m_tempHundredNum = m_tempSaveHundredTest [i];
						// Tens are traded into ones, with the ones digit zeroed. The draw runs
						// from 0 to the tens digit minus one, so at least ten ones are produced.
						m_tempTenNum = Random.Range (0, m_tempSaveTenTest [i]);
						m_tempOneNum = (m_tempSaveTenTest [i] - m_tempTenNum)*10;
						break;
					}
				} else if (m_currentLevel == 1) {
					int Controlint = Random.Range (0, 10);
					switch(Controlint % 3){
					case 0:
						m_tempSaveThousandTest [i] = Random.Range (1, 10);
						m_tempSaveHundredTest [i] = Random.Range (1, 10);
						m_tempSaveTenTest [i] = Random.Range (1, 10);
						m_tempSaveOneTest [i] = Random.Range (1, 10);
						// Level 1 borrows exactly one unit from a place. Digits 3,5,2,8 become 2
						// thousands and 15 hundreds, since 2000 + 1500 = 3500.
						m_tempThousandNum = m_tempSaveThousandTest [i]-1;
						m_tempHundredNum = 10+m_tempSaveHundredTest [i];
						m_tempTenNum = m_tempSaveTenTest [i];
						m_tempOneNum = m_tempSaveOneTest [i];
						break;
					case 1:
						m_tempSaveThousandTest [i] = Random.Range (1, 10);
						m_tempSaveHundredTest [i] = Random.Range (1, 10);
						m_tempSaveTenTest [i] = Random.Range (1, 10);
						m_tempSaveOneTest [i] = Random.Range (1, 10);
						m_tempThousandNum = m_tempSaveThousandTest [i];
						// A single borrow from hundreds into tens. For example, 6 hundreds and 2
						// tens become 5 hundreds and 12 tens.
						m_tempHundredNum = m_tempSaveHundredTest [i]-1;
						m_tempTenNum = m_tempSaveTenTest [i]+10;
						m_tempOneNum = m_tempSaveOneTest [i];
						break;
					case 2:
						m_tempSaveThousandTest [i] = Random.Range (1, 10);
						m_tempSaveHundredTest [i] = Random.Range (1, 10);
						m_tempSaveTenTest [i] = Random.Range (1, 10);
						m_tempSaveOneTest [i] = Random.Range (1, 10);
						m_tempThousandNum = m_tempSaveThousandTest [i];
						m_tempHundredNum = m_tempSaveHundredTest [i];
						// A single borrow from tens into ones. For example, 4 tens and 6 ones
						// become 3 tens and 16 ones.
						m_tempTenNum = m_tempSaveTenTest [i]-1;
						m_tempOneNum = m_tempSaveOneTest [i]+10;
						break;
					}
				} else if (m_currentLevel == 2) {
					int Controlint = Random.Range (0, 10);
					int TempInt = 0;
					switch(Controlint % 2){
					case 0:
						m_tempSaveThousandTest [i] = Random.Range (1, 10);
						m_tempSaveHundredTest [i] = Random.Range (1, 10);
						m_tempSaveTenTest [i] = Random.Range (1, 10);
						m_tempSaveOneTest [i] = Random.Range (1, 10);
						// Level 2 trades across two places: thousands into hundreds, then some
						// hundreds into tens. With digits 6,4,3,1, a thousands draw of 2 and a
						// TempInt of 1 give 41 hundreds and 3 + 30 = 33 tens, and 2000 + 4100 +
						// 330 + 1 = 6431.
						m_tempThousandNum = Random.Range (1, m_tempSaveThousandTest [i]);
						TempInt = Random.Range (1,m_tempSaveHundredTest[i]);
						m_tempHundredNum = (m_tempSaveThousandTest [i] - m_tempThousandNum)*10+TempInt;
						m_tempTenNum = m_tempSaveTenTest [i]+(m_tempSaveHundredTest[i]-TempInt)*10;
						m_tempOneNum = m_tempSaveOneTest [i];
						break;
					case 1:
						m_tempSaveThousandTest [i] = Random.Range (1, 10);
						m_tempSaveHundredTest [i] = Random.Range (1, 10);
						m_tempSaveTenTest [i] = Random.Range (1, 10);
						m_tempSaveOneTest [i] = Random.Range (1, 10);
						m_tempThousandNum = m_tempSaveThousandTest [i];
						// Hundreds go into tens and tens into ones. Digits 2,5,4,7 with a hundreds
						// draw of 3 and a TempInt of 2 give (5-3)*10+2 = 22 tens and 7 + 20 = 27
						// ones, still 2547.
						m_tempHundredNum = Random.Range (0, m_tempSaveHundredTest [i]);
						TempInt = Random.Range (1,m_tempSaveTenTest[i]);
						m_tempTenNum = (m_tempSaveHundredTest [i] - m_tempHundredNum)*10+TempInt;
						m_tempOneNum = m_tempSaveOneTest [i]+(m_tempSaveTenTest[i]-TempInt)*10;
						while(m_tempTenNum<20&& m_tempTenNum+m_tempOneNum/10>20){
							m_tempTenNum = (m_tempSaveHundredTest [i] - m_tempHundredNum)*10+TempInt;
							m_tempOneNum = m_tempSaveOneTest [i]+(m_tempSaveTenTest[i]-TempInt)*10;
						}
						break;
					}
					// Rejects a problem with more than 80 tens. Stepping i back and continuing
					// skips the save below, so the same slot is generated again.
					if(m_tempTenNum>80){
						i--;
						continue;
					}
				} else if (m_currentLevel == 3) {
					// Level 3 uses the same single borrows as level 1, but its drawn digits live
					// only in locals and only the counts are saved.
					int Controlint = Random.Range (0, 10);
					int TempInt1 = 0, TempInt2 = 0, TempInt3 = 0, TempInt4 = 0;
					switch(Controlint % 3){
					case 0:
						TempInt1 = Random.Range (1, 10);
						TempInt2 = Random.Range (1, 10);
						TempInt3 = Random.Range (1, 10);
						TempInt4 = Random.Range (1, 10);
						m_tempThousandNum = TempInt1-1;
						m_tempHundredNum = 10+TempInt2;
						m_tempTenNum = TempInt3;
						m_tempOneNum = TempInt4;
						break;
					case 1:
						TempInt1 = Random.Range (1, 10);
						TempInt2 = Random.Range (1, 10);
						TempInt3 = Random.Range (1, 10);
						TempInt4 = Random.Range (1, 10);
						m_tempThousandNum = TempInt1;
						m_tempHundredNum = TempInt2-1;
						m_tempTenNum = TempInt3+10;
						m_tempOneNum = TempInt4;
						break;
					case 2:
						TempInt1 = Random.Range (1, 10);
						TempInt2 = Random.Range (1, 10);
						TempInt3 = Random.Range (1, 10);
						TempInt4 = Random.Range (1, 10);
						m_tempThousandNum = TempInt1;
						m_tempHundredNum = TempInt2;
						m_tempTenNum = TempInt3-1;
						m_tempOneNum = TempInt4+10;
						break;
					}
				}
				// Every level branch sets all four scratch counts before this point. A level
				// outside 0 to 3 matches no branch, so the previous problem's counts, or zeros for
				// the first problem, are stored.
				m_saveThousandNum[i] = m_tempThousandNum;
				m_saveHundredNum[i] = m_tempHundredNum;
				m_saveTenNum[i] = m_tempTenNum;
				m_saveOneNum[i] = m_tempOneNum;
			}
			m_maxFigureClickNum = 4;
		}
	}
