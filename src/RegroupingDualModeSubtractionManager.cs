/*
 * Sets up one subtraction section. On Start it builds the shared UI, loads prefabs from the asset
 * bundle and puts the default Chinese font on the text meshes of the tips and white-box prefabs.
 * It then generates seven random subtraction problems of up to three digits for the current level
 * and builds the section UI. Each problem's digits live in parallel per-place arrays that share
 * one problem index. The addend arrays hold the number subtracted from and the augend arrays the
 * number subtracted, since generation rejects any problem whose difference would be negative.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public partial class RegroupingDualModeSubtractionManager : SectionManager {
    private GameObject m_walkingPath,
        m_hundred,
        m_ten,
        m_one,
        m_line,
        m_subSign,
        m_tips,
        m_fixedParent,
        m_removeParent,
        m_composeThousand,
        m_composeTen,
        m_composeHundred,
        m_sumNum,
        m_flowerIsZero,
        m_hundredFlowerIsZero,
        m_OneFlowerToZero;

    private List<GameObject> m_addendOneArray = new List<GameObject>(),
        m_augendOneArray = new List<GameObject>(),
        m_addendTenArray = new List<GameObject>(),
        m_augendTenArray = new List<GameObject>(),
        m_addendHundredArray = new List<GameObject>(),
        m_augendHundredArray = new List<GameObject>(),
        m_clickFlowerArray = new List<GameObject>(),
        m_moveFlowerArray = new List<GameObject>(),
        m_errorFlowerArray = new List<GameObject>();
    private int m_TempNum;

    private Vector2[] linePoints = new[] { Vector2.zero, Vector2.zero };

    private GameObject m_addendOneNum,
        m_augendOneNum,
        m_addendTenNum,
        m_augendTenNum,
        m_addendHundredNum,
        m_augendHundredNum,
        m_sumOne,
        m_sumTen,
        m_sumhundred,
        m_whiteBox,
        m_backGround,
        m_backGroundPrefab,
        m_clickObj,
        m_iosObj;

    /// <summary>
    /// Index of the problem on screen; Start resets it to 0 before BuildSectionUI runs.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Number of problems per session; InitGameVariables sizes every per-problem array from it, and
    /// the index bands in the default level branch cover exactly indices 0 to 6.
    /// </summary>
    private int m_maxTest = 7;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
    /// <summary>
    /// Copied from GameController.Instance.currentLevel; 0 takes the two-digit branch, 1 to 3 have
    /// their own digit ranges, and any higher value uses the default branch.
    /// </summary>
    private int m_currentLevel;
    private int[] m_randomPetal;
    private float m_hY;
    private float m_hX;
    private float m_tY;
    private float m_tX;
    private float m_oY;
    private float m_oX;
    private float m_YellowBoxSizeX;
    /// <summary>
    /// Digits of the number subtracted from, one entry per problem, matched by index with the
    /// m_augend arrays.
    /// </summary>
    private int[] m_addendOne;
    private int[] m_addendTen;
    private int[] m_addendHundred;
    /// <summary>
    /// Digits of the number subtracted; InitGameVariables redraws a problem until this total is no
    /// larger than the matching addend total.
    /// </summary>
    private int[] m_augendOne;
    private int[] m_augendTen;
    private int[] m_augendHundred;
    /// <summary>
    /// Color name chosen per problem alongside its digits.
    /// </summary>
    private string[] m_color;
    private int m_clickNum;
    private bool m_clickComposeButton;
    private bool m_controlRodo;
    private List<VectorLine> ListLines = new List<VectorLine>();

    private GameObject m_walkingPathPrefab,
        m_hundredPrefab,
        m_tenPrefab,
        m_onePrefab,
        m_flowerBindPrefab,
        m_flowerPrefab,
        m_petalPrefab,
        m_linePrefab,
        m_addPrefab,
        m_composeThousandPrefab,
        m_composeTenPrefab,
        m_composeHundredPrefab,
        m_tipsPrefab,
        m_whiteBoxPrefab,
        m_flowerIsZeroPrefab,
        m_hundredFlowerIsZeroPrefab;

    private VectorLine line;
    // Use this for initialization
    void Start() {
        // Common UI is built first so the section-specific setup below can rely on it.
        base.BuildCommonUI();

        // LoadFont edits prefabs that this call fills in, so the two must stay in this order.
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();
        m_currentTest = 0;
        // Runs last, after prefabs, fonts and the problem arrays are ready.
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Each prefab is looked up by its asset name, and a name missing from the bundle leaves its
    /// field null. A null Tips or WhiteBox prefab makes LoadFont throw.
    /// </summary>
    protected override void LoadAssetBundle() {
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
        m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
        m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
        m_onePrefab = p_assetBundle.LoadAsset<GameObject>("One");

        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
        m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Sub");

        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");

        m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
        m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
        m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
        m_whiteBoxPrefab = p_assetBundle.LoadAsset<GameObject>("WhiteBox");

        m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerIsZeroBg");
        m_hundredFlowerIsZeroPrefab =
            p_assetBundle.LoadAsset<GameObject>("HundredFlowerIsZeroBg");

        m_backGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG");
    }

    /// <summary>
    /// Changes the prefab assets themselves, so objects instantiated from them later already carry
    /// the font. Both TextMesh.font and the MeshRenderer material are set because a TextMesh draws
    /// with its renderer's material, and changing only the font would leave the old font texture.
    /// </summary>
    protected void LoadFont() {
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = font;
        m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = font.material;

        // The keypad buttons under ButtonBoxUp and ButtonBoxDown are children named "0" to "9",
        // found by the loop index.
        for (int i = 0; i < 10; i++) {
            m_whiteBoxPrefab.transform.Find("ButtonBoxUp")
                .Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = font;
            m_whiteBoxPrefab.transform.Find("ButtonBoxUp")
                .Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = font.material;

            m_whiteBoxPrefab.transform.Find("ButtonBoxDown")
                .Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = font;
            m_whiteBoxPrefab.transform.Find("ButtonBoxDown")
                .Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = font.material;
        }

        // Digit labels and their MoveText, Remainder and ShowMoveText children are updated one by
        // one, so a renamed child in the prefab needs a matching change here.
        m_whiteBoxPrefab.transform.Find("AddendOneNum").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AddendOneNum").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("AddendOneNum").Find("MoveText").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AddendOneNum").Find("MoveText").GetComponent<MeshRenderer>().material = font.material;

        m_whiteBoxPrefab.transform.Find("AddendTenNum").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AddendTenNum").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("MoveText").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("MoveText").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("Remainder").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<MeshRenderer>().material = font.material;

        m_whiteBoxPrefab.transform.Find("AddendHundredNum").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AddendHundredNum").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("MoveText").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("MoveText").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("Remainder").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("Remainder").GetComponent<MeshRenderer>().material = font.material;

        m_whiteBoxPrefab.transform.Find("AugendOneNum").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AugendOneNum").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("AugendTenNum").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AugendTenNum").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("AugendHundredNum").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("AugendHundredNum").GetComponent<MeshRenderer>().material = font.material;

        m_whiteBoxPrefab.transform.Find("SumOneNum").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("SumOneNum").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("SumTenNum").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("SumTenNum").GetComponent<MeshRenderer>().material = font.material;
        m_whiteBoxPrefab.transform.Find("SumHundredNum").GetComponent<TextMesh>().font = font;
        m_whiteBoxPrefab.transform.Find("SumHundredNum").GetComponent<MeshRenderer>().material = font.material;
    }

    /// <summary>
    /// Fills the per-problem arrays by drawing random digits in ranges set by the level, then
    /// redraws any problem that repeats the one before it or would give a negative difference.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;

        m_addendOne = new int[m_maxTest];
        m_addendTen = new int[m_maxTest];
        m_addendHundred = new int[m_maxTest];
        m_augendOne = new int[m_maxTest];
        m_augendTen = new int[m_maxTest];
        m_augendHundred = new int[m_maxTest];
        m_color = new string[m_maxTest];

        // m_TempNum is reset to 0 alongside the new problem set.
        m_TempNum = 0;
        int ranNum = 0;
        // A rejected problem decrements i, so the loop's i++ regenerates the same index, color
        // included.
        for (int i = 0; i < m_maxTest; i++) {
            // The integer overload of Random.Range excludes its upper bound, so this draws 0 to 4
            // and picks one of five colors.
            switch (Random.Range(0, 5)) {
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

            if (m_currentLevel > 0) {
                switch (m_currentLevel) {
                    case 1:
                        // Level 1 subtracts a one-digit number from one of at least 111, for
                        // example 345 minus 7.
                        m_augendOne[i] = Random.Range(1, 10);
                        m_addendOne[i] = Random.Range(1, 10);
                        m_addendTen[i] = Random.Range(1, 5);
                        m_augendTen[i] = 0;
                        ranNum = Random.Range(1, 5);
                        m_addendHundred[i] = ranNum;
                        m_augendHundred[i] = 0;
                    break;

                    case 2:
                        // Level 2 adds a subtracted tens digit of 1 to 5 while hundreds are still
                        // only on the addend side.
                        m_augendOne[i] = Random.Range(1, 10);
                        m_addendOne[i] = Random.Range(1, 10);
                        m_addendTen[i] = Random.Range(1, 5);
                        m_augendTen[i] = Random.Range(1, 6);
                        ranNum = Random.Range(1, 5);
                        m_addendHundred[i] = ranNum;
                        m_augendHundred[i] = 0;
                    break;

                    case 3:
                        // Level 3 subtracts hundreds as well, and augendHundred stays below
                        // addendHundred; for example ranNum 2 forces augendHundred to 1.
                        m_augendOne[i] = Random.Range(1, 10);
                        m_addendOne[i] = Random.Range(1, 10);
                        m_addendTen[i] = Random.Range(1, 5);
                        m_augendTen[i] = Random.Range(1, 6);
                        ranNum = Random.Range(2, 6);
                        m_addendHundred[i] = ranNum;
                        m_augendHundred[i] = Random.Range(1, ranNum);
                    break;

                    default:
                        // Levels above 3 use fixed patterns by problem index; the addend tens
                        // digit is always 0 while the augend tens digit is 1 to 5, so every
                        // problem borrows from the hundreds.
                        m_augendOne[i] = Random.Range(1, 10);

                        #region 控制是否有十位數
                        // Indices 0-1 and 4-5 give the addend no ones or tens, and indices 2-3 and
                        // 6 give it only a ones digit; 702 minus 135 is one possible result.
                        if (i < 2) {
                            m_addendOne[i] = 0;
                            m_addendTen[i] = 0;
                        } else if (i < 4) {
                            m_addendOne[i] = Random.Range(1, 10);
                            m_addendTen[i] = 0;
                        } else if (i < 6) {
                            m_addendOne[i] = 0;
                            m_addendTen[i] = 0;
                        } else if (i < 7) {
                            m_addendOne[i] = Random.Range(1, 10);
                            m_addendTen[i] = 0;
                        }
                        #endregion
                        // ranNum is 2 to 4 here, so augendHundred is 1 to ranNum minus 1.
                        m_augendTen[i] = Random.Range(1, 6);
                        ranNum = Random.Range(2, 5);
                        m_addendHundred[i] = ranNum;
                        m_augendHundred[i] = Random.Range(1, ranNum);
                    break;
                }

                // The repeat test compares only ones and tens with the previous problem, not
                // hundreds. For levels 1 to 3 and above, a larger addend hundreds digit outweighs
                // at most 59 below it, so mostly the repeat test triggers redraws there.
                if ((i != 0
                    && m_augendOne[i] == m_augendOne[i - 1]
                    && m_addendOne[i] == m_addendOne[i - 1]
                    && m_augendTen[i] == m_augendTen[i - 1]
                    && m_addendTen[i] == m_addendTen[i - 1])
                    || m_addendOne[i] + m_addendTen[i] * 10 + m_addendHundred[i] * 100 - (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100) < 0)
                    i--;
            } else {
                // Level 0 builds two-digit problems with the hundreds left at the array default of
                // 0.
                m_augendOne[i] = Random.Range(1, 10);
                m_addendOne[i] = Random.Range(1, 10);

                // When the two ones digits sum to less than 10, each is replaced by 10 minus
                // itself. For example 3 and 4, summing 7, become 7 and 6, summing 13, so the new
                // sum is always above 10.
                if (m_augendOne[i] + m_addendOne[i] < 10) {
                    m_augendOne[i] = 10 - m_augendOne[i];
                    m_addendOne[i] = 10 - m_addendOne[i];
                }

                // augendTen is drawn below addendTen, e.g. addendTen 5 gives 1 to 4. When ranNum
                // is 1, Random.Range(1, 1) returns 1 and the tens digits are equal.
                ranNum = Random.Range(1, 10);
                m_addendTen[i] = ranNum;
                m_augendTen[i] = Random.Range(1, ranNum);

                // With equal tens digits the ones decide: addend ones 3 and augend ones 8 give 13
                // minus 18, which is negative, so the problem is redrawn.
                if ((i != 0
                    && m_augendOne[i] == m_augendOne[i - 1]
                    && m_addendOne[i] == m_addendOne[i - 1]
                    && m_augendTen[i] == m_augendTen[i - 1]
                    && m_addendTen[i] == m_addendTen[i - 1])
                    || m_addendOne[i] + m_addendTen[i] * 10 + m_addendHundred[i] * 100 - (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100) < 0)
                    i--;
            }
        }
    }
}
