/*
 * Runs a seven-round counting exercise with qingwa objects in a Unity scene. Start loads
 * templates, audio and backgrounds from p_assetBundle, and InitGameVariables draws every round's
 * count and template picks up front. BuildSectionUI then clones the current round's objects under
 * one parent. Update turns clicks on those clones into a running count with audio and numeral
 * labels. From level 2 up, the MoveQingWa, RemoveQingWa and MoveNum coroutines build an equation
 * around that count. Finish reports the round through WaitOnFailure, and m_duringAnimation blocks
 * clicks while any coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Keeps one round's state in fields that BuildSectionUI resets and NewTest rebuilds; m_currentTest
/// advances only in WaitOnFailure, after a round with no redo.
/// </summary>
public class BatteryCountingManager : SectionManager

{
    private GameObject m_testPrefabs;
    private GameObject m_tests;
    private GameObject m_equation;
    private GameObject m_parentObj;
	private GameObject m_Audio;
	
    /// <summary>
    /// Number of rounds; it sizes every per-round array and is the denominator of the progress
    /// passed to UpdateStatusBarOnSuccess.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
    private int m_currentLevel;
	
	

    /// <summary>
    /// Templates taken from children "1" to "11" of m_tests; index k is the child named k+1, and
    /// its "text" sprite doubles as the numeral for k+1 in labels and in SetSprite.
    /// </summary>
    private List<GameObject> m_qingwaPrefabs = new List<GameObject>();
    private int[] m_num;
    /// <summary>
    /// For each round, the template index used for each clone.
    /// </summary>
    private int[][] m_PrefabsIndex;
    /// <summary>
    /// Count of clicks accepted in the current round; it picks the next audio clip and numeral, and
    /// is compared with m_addQingwa.Count and m_add1 to end the round or start MoveQingWa.
    /// </summary>
    private int m_index;
    /// <summary>
    /// Lets the level 0 intro in SetBJ play only for the first round built.
    /// </summary>
    private bool m_isOne = true;
    private List<GameObject> _Audio = new List<GameObject>();
    private RaycastHit m_hit;
    private Ray m_ray;
    /// <summary>
    /// Clones for the current round, parented under m_parentObj so that NewTest's single Destroy
    /// removes them.
    /// </summary>
    private List<GameObject> m_addQingwa = new List<GameObject>();
    private Camera m_camera;
    private GameObject m_BJ1Prefab;
    private GameObject m_BJ2Prefab;
    /// <summary>
    /// At level 2, m_add1 is the first group and m_add2 the second, with m_add1 + m_add2 = m_num;
    /// above level 2, m_add1 is how many clones RemoveQingWa takes away.
    /// </summary>
    private int[] m_add1;
    private int[] m_add2;
    private GameObject m_lastObj;
    public Material m_materual;


    void Start()
    {
        // Reconfigures the main camera to draw only layer 0 on a solid colour, then drops its tag,
        // so later Camera.main calls resolve to another camera tagged MainCamera, if any.
        Camera.main.depth = 1;
        Camera.main.cullingMask = 1;
        Camera.main.clearFlags = CameraClearFlags.SolidColor;
        Camera.main.gameObject.tag = "Untagged";
		BuildCommonUI();
        // Order matters: InitGameVariables looks up the BJ1 and BJ2 objects LoadAssetBundle
        // creates, and BuildSectionUI reads the arrays InitGameVariables fills, indexed by
        // m_currentTest.
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
		
        BuildSectionUI();
    }

    void Update()
    {

        // Clicks are ignored while the base class blocks input or any coroutine holds
        // m_duringAnimation.
        if (Input.GetMouseButtonDown(0) && !p_blocked && !m_duringAnimation)
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_hit))
            {
                // _isClick stops the same clone from being counted twice in a round.
                if (m_hit.collider.gameObject.name == "qingwa_fbx" && !m_hit.collider.gameObject.GetComponent<ADD>()._isClick)
                {
                    GameObject obj = m_hit.collider.gameObject;

                    // Only clones of the current round are accepted, matched through the hit
                    // collider's parent.
                    for (int i = 0; i < m_addQingwa.Count; i++)
                    {
                        if (obj.transform.parent.gameObject == m_addQingwa[i])
                        {
                            obj.GetComponent<ADD>()._isClick = true;
                            obj.GetComponent<ADD>().Jump();
                            // _Audio[k] is the audio child named k+1, so the click taken while
                            // m_index is k plays the clip for the count just reached.
                            m_Audio.GetComponent<AudioSource>().clip = _Audio[m_index].GetComponent<AudioSource>().clip;
                            m_Audio.GetComponent<AudioSource>().Play();
                            m_index++;
                            // The label shows the running count, not a fixed number per clone:
                            // after the third click m_index is 3 and the sprite comes from
                            // m_qingwaPrefabs[2], the child named "3".
                            obj.transform.parent.Find("text").GetComponent<SpriteRenderer>().sprite = m_qingwaPrefabs[m_index - 1].transform.Find("text").GetComponent<SpriteRenderer>().sprite;
                            m_addQingwa[i].transform.Find("text").gameObject.SetActive(true);

                            // Levels 0 and 1 end the round on the last click; higher levels first
                            // fly the last label into the equation through MoveNum, which calls
                            // Finish itself.
                            if (m_index >= m_addQingwa.Count)
                            {
                                if (m_currentLevel < 2)
                                {
                                    Finish();
                                }
                                else
                                {
                                    m_lastObj = m_addQingwa[i];
                                    StartCoroutine(MoveNum());

                                }

                            }
                            // At level 2, reaching the first group's size (for example 2 in 2 + 3)
                            // slides the equation and the second group into view; m_add1 is below
                            // m_num, so this never coincides with the round's end.
                            if (m_currentLevel == 2 && m_index == m_add1[m_currentTest])
                            {
                                StartCoroutine(MoveQingWa());
                            }
                        }
                    }
                }
            }



        }


    }

    /// <summary>
    /// Performs one counting step with a camera move: the camera goes 1 unit forward along z, obj
    /// jumps and shows the next count as in Update, and the camera moves back; then the round
    /// finishes if all clones are counted, otherwise m_duringAnimation is flipped.
    /// </summary>
    IEnumerator MoveCamera(GameObject obj)
    {

        iTween.MoveTo(m_camera.gameObject, iTween.Hash("z", m_camera.transform.position.z - 1f, "easeType", "linear", "time", 1f));
        yield return new WaitForSeconds(1.1f);
        obj.GetComponent<ADD>().Jump();
        m_Audio.GetComponent<AudioSource>().clip = _Audio[m_index].GetComponent<AudioSource>().clip;
        m_Audio.GetComponent<AudioSource>().Play();
        m_index++;
        obj.transform.parent.Find("text").GetComponent<SpriteRenderer>().sprite = m_qingwaPrefabs[m_index - 1].transform.Find("text").GetComponent<SpriteRenderer>().sprite;
        obj.transform.parent.Find("text").gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(m_camera.gameObject, iTween.Hash("z", m_camera.transform.position.z + 1f, "easeType", "linear", "time", 1f));
        yield return new WaitForSeconds(1.1f);

        if (m_index >= m_addQingwa.Count)
        {
            Finish();
        }
        else
        {
            m_duringAnimation = !m_duringAnimation;
        }
    }

    protected override void LoadAssetBundle()
    {
        m_testPrefabs = p_assetBundle.LoadAsset<GameObject>("test");
        m_BJ1Prefab = p_assetBundle.LoadAsset<GameObject>("BJ1");
        m_BJ2Prefab = p_assetBundle.LoadAsset<GameObject>("BJ2");
		m_materual = p_assetBundle.LoadAsset<Material>("Clear Sky");
        RenderSettings.skybox = m_materual;
        // The instantiated "test" hierarchy holds both the templates and the "sum" equation object
        // used from level 2 up.
        m_tests = Instantiate(m_testPrefabs);
        m_tests.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        GameObject getAudio = p_assetBundle.LoadAsset<GameObject>("Audio");
        // Eleven templates and eleven audio children are collected; templates and their labels
        // start hidden and appear only on clones.
        for (int i = 0; i < 11; i++)
        {
            m_qingwaPrefabs.Add(m_tests.transform.Find((i + 1).ToString()).gameObject);
            m_qingwaPrefabs[i].transform.Find("text").gameObject.SetActive(false);

            m_qingwaPrefabs[i].SetActive(false);
            _Audio.Add(getAudio.transform.Find(i.ToString()).gameObject);
        }
        // Dropping the child named "0" shifts the list so _Audio[k] is the child named k+1,
        // leaving ten clips for counts 1 to 10; the first is also cloned as the one AudioSource
        // all counting audio plays through.
        _Audio.Remove(_Audio[0]);
        m_Audio = Instantiate(_Audio[0]);
        GameObject getCamera = p_assetBundle.LoadAsset<GameObject>("Camera");
        m_camera = Instantiate(getCamera).GetComponent<Camera>();
        GameObject BJ1 = Instantiate(m_BJ1Prefab);
        // The names let GameObject.Find in InitGameVariables and SetBJ locate these instances
        // instead of "(Clone)" names.
        BJ1.name = "BJ1";
        GameObject BJ2 = Instantiate(m_BJ2Prefab);
        BJ2.name = "BJ2";
        // Text pieces start fully transparent so SetBJ can fade them in one by one.
        for (int i = 0; i <= 13; i++)
        {
            BJ1.transform.Find("text").Find("BJText_" + i.ToString()).GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
        }
        for (int i = 0; i <= 15; i++)
        {
            BJ2.transform.Find("text").Find("BJ1Text_" + i.ToString()).GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
        }
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_num = new int[m_maxTest];
        m_add1 = new int[m_maxTest];
        m_add2 = new int[m_maxTest];
        m_PrefabsIndex = new int[m_maxTest][];

        // Random.Range with ints excludes the upper bound, so counts are 1 to 5 at level 0, 1 to
        // 10 at level 1 and 2 to 5 above; the do-while redraws until a round differs from the
        // previous one.
        for (int i = 0; i < m_maxTest; i++)
        {
            do
            {
                if (m_currentLevel == 0)
                {
                    m_num[i] = UnityEngine.Random.Range(1, 6);
                }
                else if (m_currentLevel == 1)
                {
                    m_num[i] = UnityEngine.Random.Range(1, 11);
                }
                else
                {
                    m_num[i] = UnityEngine.Random.Range(2, 6);
                }
            } while (i > 0 && m_num[i] == m_num[i - 1]);  //确保相邻两个数字不会一样

            m_PrefabsIndex[i] = new int[m_num[i]];
            // The first five clones draw templates 6 to 10 and any further ones 0 to 5, all
            // distinct within a round; a duplicate decrements j so the outer loop redraws that
            // slot, and since earlier slots are already distinct this happens at most once per
            // draw.
            if (m_currentLevel < 2)
            {
                for (int j = 0; j < m_num[i]; j++)
                {
                    if (j < 5)
                    {

                        m_PrefabsIndex[i][j] = UnityEngine.Random.Range(6, 11);
                    }
                    else
                    {

                        m_PrefabsIndex[i][j] = UnityEngine.Random.Range(0, 6);
                    }


                    if (j > 0)
                    {
                        for (int n = 0; n < j; n++)
                        {
                            if (m_PrefabsIndex[i][j] == m_PrefabsIndex[i][n])
                            {
                                j--;
                            }
                        }
                    }


                }
            }
            else      //随机生成一个相加之前的数a，和增加的数b
            {
                // Splits the count into two parts of at least one each: for m_num 4, m_add1 is 1
                // to 3 and m_add2 the rest; templates are used in order from index 6.
                m_add1[i] = UnityEngine.Random.Range(1, m_num[i]);
                m_add2[i] = m_num[i] - m_add1[i];
                for (int j = 0; j < m_num[i]; j++)
                {

                    m_PrefabsIndex[i][j] = j + 6;

                }

            }
        }
        // The intro backgrounds are kept only at level 0, where SetBJ plays them.
        if (m_currentLevel != 0)
        {
            GameObject.Find("BJ1").SetActive(false);
            GameObject.Find("BJ2").SetActive(false);
        }
        GameObject.Find("Background").SetActive(false);
    }

    protected override void BuildSectionUI()
    {
        // Runs for every round and resets per-round state, so RedoCurrentTest must set the failure
        // flag after it.
        m_currentTestIsCorrect = true;
        m_duringAnimation = false;
        m_index = 0;

        p_player.SetActive(false);
        // All clones of the round go under this new parent on layer 8.
        m_parentObj = new GameObject("obj");
        m_parentObj.layer = 8;


        for (int i = 0; i < m_num[m_currentTest]; i++)
        {
            m_addQingwa.Add(Instantiate(m_qingwaPrefabs[m_PrefabsIndex[m_currentTest][i]]));
            m_addQingwa[i].SetActive(true);
            m_addQingwa[i].AddComponent<MoveHeye>();
            // ADD on the mesh child carries the _isClick flag and the Jump that Update and the
            // coroutines use.
            m_addQingwa[i].transform.Find("qingwa_fbx").gameObject.AddComponent<ADD>();
            m_addQingwa[i].transform.SetParent(m_parentObj.transform);

            if (m_currentLevel == 0)
            {
                // At level 0, clone audio stays off until SetBJ finishes the intro.
                m_addQingwa[i].transform.Find("qingwa_fbx").GetComponent<AudioSource>().enabled = false;
            }
        }
        // The intro plays only on the first build at level 0 and blocks clicks until SetBJ clears
        // m_duringAnimation; otherwise camera audio starts at once.
        if (m_isOne && m_currentLevel == 0)
        {
            m_isOne = false;
            m_duringAnimation = true;
            StartCoroutine(SetBJ());
        }
        else
        {
            m_camera.GetComponent<AudioSource>().enabled = true;
        }

        if (m_currentLevel > 1)
        {
            m_equation = m_tests.transform.Find("sum").gameObject;
            m_equation.SetActive(true);
            // The x position is reset each round because MoveQingWa and RemoveQingWa each shift
            // the equation 1.5 units left.
            m_equation.transform.localPosition = new Vector3(-78.5f, m_equation.transform.localPosition.y, m_equation.transform.localPosition.z);
            // The result slot starts as the "?" sprite and, like the operators and second number,
            // stays hidden until a coroutine reveals it.
            m_equation.transform.Find("sum").GetComponent<SpriteRenderer>().sprite = m_equation.transform.Find("?").GetComponent<SpriteRenderer>().sprite;
            m_equation.transform.Find("-").gameObject.SetActive(false);
            m_equation.transform.Find("+").gameObject.SetActive(false);

            m_equation.transform.Find("add1").gameObject.SetActive(false);
            m_equation.transform.Find("sum").gameObject.SetActive(false);
            m_equation.transform.Find("=").gameObject.SetActive(false);
            if (m_currentLevel == 2)
            {
                // Level 2 shows addition, with the first part in add and the second in add1;
                // clones from index m_add1 onward start 7 units right so the two groups stand
                // apart.
                m_equation.transform.Find("add").GetComponent<SpriteRenderer>().sprite = SetSprite(m_add1[m_currentTest]);
                m_equation.transform.Find("add1").GetComponent<SpriteRenderer>().sprite = SetSprite(m_add2[m_currentTest]);
                for (int i = 0; i < m_num[m_currentTest]; i++)
                {
                    if (i >= m_add1[m_currentTest])
                    {

                        m_addQingwa[i].transform.position = new Vector3(m_addQingwa[i].transform.position.x + 7, m_addQingwa[i].transform.position.y, m_addQingwa[i].transform.position.z);
                    }
                }




            }
            else
            {
                // Above level 2 the total shows in add and the removed amount in add1, and
                // RemoveQingWa takes away the first m_add1 clones before counting; for 5 with 2
                // removed, three remain to count.
                m_equation.transform.Find("add").GetComponent<SpriteRenderer>().sprite = SetSprite(m_num[m_currentTest]);
                m_equation.transform.Find("add1").GetComponent<SpriteRenderer>().sprite = SetSprite(m_add1[m_currentTest]);

                m_duringAnimation = true;
                StartCoroutine(RemoveQingWa());

			}
			}
    }

    /// <summary>
    /// Plays the level 0 intro: BJ1 grows while its 14 text pieces fade in every 0.5 s, then fades
    /// out, and BJ2 does the same with 16 pieces, about 21.5 s in all before clicks unlock.
    /// </summary>
    IEnumerator SetBJ()
    {
        GameObject bj1 = GameObject.Find("BJ1");
        GameObject bj2 = GameObject.Find("BJ2");

        iTween.ScaleTo(bj1.transform.Find("sprite").gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "easeType", "linear", "time", 10f));
        for (int i = 0; i <= 13; i++)
        {
            iTween.ColorTo(bj1.transform.Find("text").Find("BJText_" + i.ToString()).gameObject, iTween.Hash("a", 1f, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
        }


        yield return new WaitForSeconds(2f);
        iTween.ColorTo(bj1, iTween.Hash("a", 0f, "easeType", "linear", "time", 1f));
        yield return new WaitForSeconds(1.5f);

        iTween.ScaleTo(bj2.transform.Find("sprite").gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "easeType", "linear", "time", 10.5f));
        for (int i = 0; i <= 15; i++)
        {
            iTween.ColorTo(bj2.transform.Find("text").Find("BJ1Text_" + i.ToString()).gameObject, iTween.Hash("a", 1f, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(2f);
        iTween.ColorTo(bj2, iTween.Hash("a", 0f, "time", 1f));
        // Camera and clone audio are turned on only once the intro is over.
        m_camera.GetComponent<AudioSource>().enabled = true;
        for (int i = 0; i < m_addQingwa.Count; i++)
        {
            m_addQingwa[i].transform.Find("qingwa_fbx").GetComponent<AudioSource>().enabled = true;
        }
        yield return new WaitForSeconds(1f);
        m_duringAnimation = false;
    }



    /// <summary>
    /// Does nothing during animations; after the base handler runs, any blackboard clone is
    /// widened, and a press on p_redo rebuilds the round unless input is blocked.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (GameObject.Find("blackboard(Clone)"))
        {

            GameObject.Find("blackboard(Clone)").transform.localScale = new Vector3(1.5f, 1.0f, 1.0f); ;
        }

        if (p_blocked) return;

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
    }

    private void RedoCurrentTest()
    {
        // A redo marks the round as failed, so the round that follows it reports a failure and
        // m_currentTest stays the same. The flag is set after rebuilding, because BuildSectionUI
        // resets it.
        NewTest();
        m_currentTestIsCorrect = false;
    }

    /// <summary>
    /// Rebuilds the round at the same m_currentTest: destroying the parent removes every clone, and
    /// clearing the list drops their references before BuildSectionUI adds new ones.
    /// </summary>
    protected override void NewTest()
    {

        Destroy(m_parentObj);
        m_addQingwa.Clear();
        m_duringAnimation = false;
        BuildSectionUI();
    }

    private void Finish()
    {

        // Locks clicks at once so nothing is counted during the delay before the round is
        // reported.
        m_duringAnimation = true;

        StartCoroutine(WaitOnFailure());
    }

    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        // Only a round with no redo advances m_currentTest; after the third such round the
        // progress is 3 / 7, about 0.43.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentage = (float)m_currentTest / m_maxTest;
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdateStatusBarOnFailure();
        }

        yield return new WaitForSeconds(2.0f);
        OnTestFinished();

        p_player.SetActive(false);
    }
    /// <summary>
    /// Returns the numeral sprite for num from the template named num, so SetSprite(3) reads
    /// m_qingwaPrefabs[2]; values outside 1 to 11 give null.
    /// </summary>
    private Sprite SetSprite(int num)
    {
        if (num > 0 && num <= m_qingwaPrefabs.Count)
        {
            return m_qingwaPrefabs[num - 1].transform.Find("text").GetComponent<SpriteRenderer>().sprite;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Brings in the second group at level 2: the equation slides 1.5 units left, and uncounted
    /// clones still at local x above -75 slide 7 units back left over 3 s. The plus, second number,
    /// equals sign and "?" result then appear in turn before clicks unlock.
    /// </summary>
    IEnumerator MoveQingWa()
    {
        m_duringAnimation = true;
        iTween.MoveBy(m_equation, iTween.Hash("x", -1.5f, "easeType", "linear", "time", 2f));
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < m_num[m_currentTest]; i++)
        {
            if (i >= m_index)
            {
                if (m_addQingwa[i].transform.localPosition.x > -75)
                {
                    Vector3 v3 = new Vector3(m_addQingwa[i].transform.position.x - 7, m_addQingwa[i].transform.position.y, m_addQingwa[i].transform.position.z);
                    iTween.MoveTo(m_addQingwa[i], iTween.Hash("position", v3, "easeType", "linear", "time", 3f));
                }
            }
        }
        yield return new WaitForSeconds(0.5f);
        m_equation.transform.Find("+").gameObject.SetActive(true);
        m_equation.transform.Find("add1").gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        m_equation.transform.Find("=").gameObject.SetActive(true);
        m_equation.transform.Find("sum").gameObject.SetActive(true);
        m_duringAnimation = false;
    }

    /// <summary>
    /// Jumps the first m_add1 clones one per second and drops them from m_addQingwa, so Update
    /// counts only the rest and the round ends after m_num minus m_add1 clicks; then the equation
    /// slides left and the minus, second number, equals sign and result slot appear.
    /// </summary>
    IEnumerator RemoveQingWa()
    {
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < m_add1[m_currentTest]; i++)
        {
            m_addQingwa[0].transform.Find("qingwa_fbx").GetComponent<ADD>().Jump();
            m_addQingwa.Remove(m_addQingwa[0]);
            yield return new WaitForSeconds(1.0f);
        }
        iTween.MoveBy(m_equation, iTween.Hash("x", -1.5f, "easeType", "linear", "time", 2f));
        yield return new WaitForSeconds(2f);
        m_equation.transform.Find("-").gameObject.SetActive(true);
        m_equation.transform.Find("add1").gameObject.SetActive(true);
        m_equation.transform.Find("=").gameObject.SetActive(true);
        m_equation.transform.Find("sum").gameObject.SetActive(true);
        m_duringAnimation = false;
    }


    /// <summary>
    /// Ends rounds from level 2 up: the result slot is emptied, and the last clicked clone's label,
    /// which shows the final count, moves onto it and shrinks to 0.18 scale. The other listed
    /// clones fade out, then Finish reports the round.
    /// </summary>
    IEnumerator MoveNum()
    {
        m_duringAnimation = true;
        m_equation.transform.Find("sum").GetComponent<SpriteRenderer>().sprite = null;

        yield return new WaitForSeconds(1);
        Vector3 v3 = m_equation.transform.Find("sum").position;
        iTween.MoveTo(m_lastObj.transform.Find("text").gameObject, iTween.Hash("position", v3, "easeType", "linear", "time", 1));
        iTween.ScaleTo(m_lastObj.transform.Find("text").gameObject, iTween.Hash("x", 0.18f, "y", 0.18f, "easeType", "linear", "time", 1));
        for (int i = 0; i < m_addQingwa.Count; i++)
        {
            if (m_addQingwa[i] != m_lastObj)
            {
                iTween.ColorTo(m_addQingwa[i], iTween.Hash("a", 0f, "easeType", "linear", "time", 1f));
            }

        }
       
        yield return new WaitForSeconds(1f);
		Finish();
    }




}

/// <summary>
/// The component BuildSectionUI adds to each frog. Nothing calls or reads it, so it adds no behaviour.
/// </summary>
public class MoveHeye : MonoBehaviour
{
}
