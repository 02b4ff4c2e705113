/*
 * Runs a fraction word-problem quiz with equation cards. InitGameVariables draws every test's
 * numbers into dataList and a shuffled card layout into posList before anything is shown.
 * BuildSectionUI turns one dataList entry into a question line, four equation cards and, on level
 * 3, a fill-in line and a reference panel, all drawn one glyph at a time by TextAlign under
 * parentGo. Input flows from MouseActions to MouseDown, which starts the StartAnimation coroutine;
 * StartAnimation shows the worked answer, checks whether card "0" was picked and calls Finish to
 * report to the base class. m_currentTest, clickNum and m_duringAnimation are shared across these
 * methods, and Start must load the asset bundle before any UI is built.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Each test's state lives in a few fields that all methods share: m_currentTest selects the data,
/// clickNum tracks the level-3 step, and m_duringAnimation gates input. All visible objects hang
/// under parentGo, so NewTest can clear a test with one Destroy.
/// </summary>
public class ScoresDivisionApplicationManager : SectionManager {

    /// <summary>
    /// These objects are created again on every BuildSectionUI. parentGo is the root that NewTest
    /// destroys. The other four are its children and are read again by StartAnimation.
    /// </summary>
    GameObject parentGo, selectButtonGo,questionGo,selectTextGo,rightTextGo;
    /// <summary>
    /// clickNum only matters on level 3. There it selects which of the three step card sets and
    /// labels StartAnimation builds after a correct pick.
    /// </summary>
    int clickNum = 0;

    /// <summary>
    /// Holds one string array per test, indexed by m_currentTest. Each entry is an integer, a
    /// one-decimal number or a "numerator/denominator" fraction, and the entries are consumed in
    /// order by the "@" marks of the TextAlign templates.
    /// </summary>
    List<string[]> dataList;
    /// <summary>
    /// Holds four card positions per test, indexed first by m_currentTest and then by card number.
    /// Because the positions are shuffled, card "0" lands in a different slot each test.
    /// </summary>
    List<Vector3[]> posList;
    /// <summary>
    /// Only used to convert single digits to their Chinese names through the enum's ToString.
    /// Values outside 1 to 9 would print as a plain number instead of a name.
    /// </summary>
    enum chineseText
    {
        一=1,二=2,三=3,四=4,五=5,六=6,七=7,八=8,九=9
    }

    /// <summary>
    /// m_currentTest starts at 0 and only rises in Finish after a correct answer. It must stay
    /// below m_maxTest, because dataList and posList hold exactly m_maxTest entries.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// m_currentTestIsCorrect is set by StartAnimation just before Finish and decides which branch
    /// Finish takes.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// m_duringAnimation is set while a coroutine runs. MouseActions and RedoCurrentTest return
    /// early while it is true.
    /// </summary>
    bool m_duringAnimation;
    private int m_maxTest = 5;
    
    /// <summary>
    /// m_currentLevel is copied once from GameController in InitGameVariables. Every later branch
    /// on level uses this copy.
    /// </summary>
    private int m_currentLevel;
    
    
    /// <summary>
    /// m_obj holds the card under the pointer or finger. iOSMouseActions compares it with the
    /// sender to decide whether an "up" or "exit" applies to that card.
    /// </summary>
    GameObject m_obj;
    
    /// <summary>
    /// Section_Prefab is the template loaded from the asset bundle. Its "Font", "Button",
    /// "Button1", "Text" and "RightText" children are looked up and cloned by name throughout the
    /// class.
    /// </summary>
    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;

    /// <summary>
    /// Lines drawn by drawBundleLines are kept here so DestroyLines can remove them together.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    VectorLine line;
    /// <summary>
    /// linePoints is a two-point buffer that is overwritten for every line drawn in
    /// drawBundleLines.
    /// </summary>
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

    #region standard functions

    /// <summary>
    /// Unity calls Start once. The order matters: InitGameVariables must fill dataList and posList
    /// before BuildSectionUI indexes them with m_currentTest.
    /// </summary>
    void Start () {
        base.BuildCommonUI();
        // LoadAssetBundle must run before any code touches Section_Prefab, since every card, font
        // and text panel is cloned from it.
        LoadAssetBundle();
        InitAllfont();
        // All tests are generated here in one pass. A redo or a failed attempt therefore shows the
        // same numbers again instead of drawing new ones.
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update () {

    }
    #endregion
    #region private methods

    /// <summary>
    /// Reads the section prefab from p_assetBundle, which the base class supplies. If the name is
    /// not found, Section_Prefab stays null and the first Find on it throws.
    /// </summary>
    protected override void LoadAssetBundle() {		
        Section_Prefab = this.p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
    }
    

    /// <summary>
    /// Fills dataList and posList with m_maxTest entries, one per test. Each entry's contents
    /// depend on the level and the test index i, so the string layout for a given test is fixed by
    /// these branches. BuildSectionUI and StartAnimation rely on that layout through the dataArr
    /// indexes they use.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        dataList = new List<string[]>();
        posList = new List<Vector3[]>();
        // Level 3 has three multi-step tests; every other level has five single-choice tests.
        // m_maxTest is also the divisor for the progress ratio in Finish.
        if(m_currentLevel == 3)
        {
            m_maxTest = 3;
        }
        // Each pass builds one test. a and b are redrawn per pass, and several branches overwrite
        // them again, so their values only hold within one branch.
        for (int i = 0; i < m_maxTest; i++)
        {
            string[] key = null;
            int b,a;
            // Level 0 stores two values per test. For example a = 6 and b = 4 give the fraction
            // "4/6". Fractions are not reduced, so "2/4" and "1/2" can both appear.
            if(m_currentLevel == 0)
            {
                a = UnityEngine.Random.Range(2, 10);
                 // Random.Range with integers excludes the upper bound, so a is 2 to 9 and b is 1
                 // to a-1. The generated fraction b/a is therefore always proper and nonzero.
                 b = UnityEngine.Random.Range(1, a);
                // Test 1 on this level stores a and b as bare integers instead of a fraction.
                // BuildSectionUI and StartAnimation prefix them with "1/" where a rate is needed,
                // so a = 6 becomes "1/6".
                if(i == 0){ key = new string[2];key[0] = b+"/"+a;key[1] = UnityEngine.Random.Range(10,100).ToString();}
                else if(i == 1){key = new string[2];key[0] = a.ToString(); key[1] = b.ToString();}
                else if (i == 2){key = new string[2];key[0] = b + "/" + a; key[1] = UnityEngine.Random.Range(10, 100).ToString();}
                else if (i == 3) { key = new string[2]; key[1] = b + "/" + a; key[0] = UnityEngine.Random.Range(4, 10).ToString(); }
                else { key = new string[2]; key[1] = b + "/" + a; key[0] = UnityEngine.Random.Range(100, 500).ToString(); }
            }
            else if(m_currentLevel == 1)
            {
                // Level 1 stores two or three values per test. Tests 0, 3 and 4 use three entries,
                // and the question and card templates for those tests have matching "@" counts.
                a = UnityEngine.Random.Range(2, 10);
                b = UnityEngine.Random.Range(1, a);

                // In test 0 the second fraction's numerator is drawn from a/2 to a-1. For example,
                // a = 7 gives a numerator from 3 to 6, and a = 2 always gives 1/2. Test 3 divides
                // a one-digit draw by 10, so key[2] has one decimal place, such as "4.7".
                if (i == 0) { key = new string[3]; key[0] = "1/"+UnityEngine.Random.Range(4, 10).ToString(); key[1] = UnityEngine.Random.Range(a / 2, a)+"/"+a; key[2] = UnityEngine.Random.Range(10, 50).ToString(); }
                else if (i == 1) { key = new string[2]; key[1] = b + "/" + a; key[0] = UnityEngine.Random.Range(10, 90).ToString();}
                else if (i == 2) { key = new string[2]; key[1] = b + "/" + a; key[0] = UnityEngine.Random.Range(10, 30).ToString(); }
                else if (i == 3) {int te_n; key = new string[3]; a = UnityEngine.Random.Range(4, 10); te_n= UnityEngine.Random.Range(1,a-1); key[0] = "1/" + a; key[1] = UnityEngine.Random.Range(1,a-1-te_n)+"/"+(a-te_n); key[2] = (UnityEngine.Random.Range(10, 90)/10f).ToString(); }
                else { key = new string[3]; key[0] = UnityEngine.Random.Range(100,300).ToString(); key[1] = UnityEngine.Random.Range(100, 300).ToString(); key[2] = b+"/"+a; }
            }
            else if(m_currentLevel == 2)
            {
                // These a and b values feed only the tests that use them directly. Tests 0 and 3
                // redraw a, which replaces the shared draw.
                a = UnityEngine.Random.Range(2, 10);b = UnityEngine.Random.Range(1, a);
                // All five level-2 tests store three entries.
                if (i == 0)
                {
                    // Same construction as level 1, test 3: the first fraction is 1/a and the
                    // second has denominator a - te_b.
                    key = new string[3]; a = UnityEngine.Random.Range(4, 10);int te_b = UnityEngine.Random.Range(1,a-1);key[0] = "1/" + a;key[1] = UnityEngine.Random.Range(1,a-1-te_b) + "/" + (a-te_b);key[2] = UnityEngine.Random.Range(10, 30).ToString();
                }
                else if (i == 1) {
                    // key[1] uses the a and b drawn above. a is then redrawn, so key[0] = (a/2)/a
                    // is built from an independent denominator. Integer division makes it 1/2 for
                    // even a and just under half for odd a, for example 4/9.
                    key = new string[3]; key[1] = b + "/" + a;a = UnityEngine.Random.Range(2, 10);key[0] = (a/2) + "/"+a; key[2] = UnityEngine.Random.Range(100, 300).ToString();
                }
                else if(i == 2){
                    // key[2] is drawn separately from key[1], and nothing stops the two fractions
                    // from being equal here.
                    key = new string[3]; key[1] = b + "/" + a;key[0] = UnityEngine.Random.Range(10, 50).ToString();a = UnityEngine.Random.Range(2, 10); b = UnityEngine.Random.Range(1, a);key[2] = b + "/" + a;
                }
                else if (i == 3) {
                    // key[0]'s numerator is drawn from a/2+1 to a-1, so the fraction is always
                    // more than half. For example, a = 6 gives 4/6 or 5/6. The loop redraws key[1]
                    // until its text differs from key[0]. The test compares strings, so equal
                    // values written differently, such as "2/4" and "1/2", count as different.
                    key = new string[3]; a = UnityEngine.Random.Range(4, 10); int te_b = UnityEngine.Random.Range(1,a-1);key[0] = (UnityEngine.Random.Range(a / 2 +1, a))+ "/" + a;do { a = UnityEngine.Random.Range(2, 10);b = UnityEngine.Random.Range(1, a);key[1] = b + "/" + a; } while (key[1] == key[0]);key[2] = UnityEngine.Random.Range(100, 300).ToString();
                }
                else {
                    // key[0] uses the shared draw, and key[1] comes from a fresh a and b. key[2]
                    // is a four-digit count from 1000 to 2999.
                    key = new string[3]; key[0] = b + "/" + a;a = UnityEngine.Random.Range(2, 10);b = UnityEngine.Random.Range(1, a);key[1] = b + "/" + a;key[2] = UnityEngine.Random.Range(1000, 3000).ToString();
                }
            }
            else if(m_currentLevel == 3)
            {
                // Level 3 has three tests, and each stores a count followed by two fractions.
                a = UnityEngine.Random.Range(2, 10); b = UnityEngine.Random.Range(1, a);
                // Test 0's fractions are unit fractions 1/a and 1/_a with distinct denominators
                // from 2 to 9.
                if (i == 0)
                {
                    // Redraws until the two unit fractions 1/a and 1/_a have different
                    // denominators.
                    key = new string[3]; key[0] = UnityEngine.Random.Range(100, 300).ToString();key[1] = "1/" + a;int _a = UnityEngine.Random.Range(2, 10);while (_a == a) { _a = UnityEngine.Random.Range(2, 10);  }a = _a;key[2] = "1/" + a;
                }
                else if (i == 1) {
                    // Here a is drawn from 2 to 7. BuildSectionUI reads key[1]'s digits through
                    // chineseText, so they must stay within its 1 to 9 names. The loop keeps
                    // key[2]'s text different from key[1].
                    key = new string[3];key[0] = UnityEngine.Random.Range(30, 70).ToString();a = UnityEngine.Random.Range(2, 8);b = UnityEngine.Random.Range(1, a);key[1] = b + "/" + a;do { a = UnityEngine.Random.Range(2, 8);b = UnityEngine.Random.Range(1, a);key[2] = b + "/" + a; } while (key[2] == key[1]); }
                else if (i == 2) {
                    // key[2] is redrawn until its text differs from key[1]. key[1] uses the shared
                    // a and b drawn at the top of this level's branch.
                    key = new string[3]; key[0] = UnityEngine.Random.Range(1000, 3000).ToString(); key[1] = b + "/" + a;do { a = UnityEngine.Random.Range(2, 10);b = UnityEngine.Random.Range(1, a);key[2] = b + "/" + a; } while (key[2] == key[1]); }
            }
            // The list index equals i, which is the value m_currentTest will have when this test
            // is shown.
            dataList.Add(key);
            Vector3[] list = new Vector3[4];

            // posBecket starts with four candidate slots for this test, and the shuffle below
            // empties it.
            List<Vector3> posBecket = new List<Vector3>();
            // Levels below 3 lay the cards out in a horizontal row. Level 3 stacks them in a
            // column on the right.
            if (m_currentLevel < 3)
            {
                for (int j = 0; j < 4; j++)
                {
                    // The row slots are at x = -6, -2, 2 and 6, all at y = -1.88, so the cards are
                    // spaced 4 units apart.
                    posBecket.Add(new Vector3(-6f + j * 4f, -1.88f, 0));
                }
            }
            else
            {
                for (int j = 0; j < 4; j++)
                {
                    // The column slots are at x = 5.5 and y = 1, -0.5, -2 and -3.5.
                    posBecket.Add(new Vector3(5.5f, 1f-j*1.5f, 0));
                }
            }
                // Draws each of the four slot positions once in random order, so card i is placed
                // at a random distinct slot. The correct card "0" is therefore never in a fixed
                // place.
                for (int j = 0; j < 4; j++)
                {
                    // The draw range shrinks by one each pass: 4, 3, 2 and then 1 choice. Together
                    // these give a uniform random permutation of the slots.
                    int b1 = UnityEngine.Random.Range(0, posBecket.Count);
                    list[j] = posBecket[b1];
                    // Remove deletes the first element equal to the drawn one. The four slots are
                    // all different, so it removes exactly the drawn slot.
                    posBecket.Remove(posBecket[b1]);
                }

            posList.Add(list);
        }
    }

    private void InitAllfont()
    {

    }
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {

    }

    /// <summary>
    /// Builds the screen for m_currentTest from the stored data, in this order: question, card
    /// container, and on level 3 the fill-in line and reference panel. It creates a new parentGo
    /// without removing any old one, so callers other than Start must destroy the old parentGo
    /// first, as NewTest does.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // BuildSectionUI runs for each new test and redo. It resets the player position, the
        // animation lock and clickNum before building the question from that test's stored
        // numbers.
        this.p_player.transform.position = new Vector3(-9f, -3.8f, 0);
        m_duringAnimation = false;
        // The background sprite is set again on every build. Redoing a test therefore also
        // restores it.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = this.p_assetBundle.LoadAsset<Sprite>("section3_Bg");
        parentGo = new GameObject("Parent");
        clickNum = 0;
        // dataArr and posArr are fixed for this test. Every "@" in the templates below reads from
        // dataArr through TextAlign.
        string[] dataArr = dataList[m_currentTest];
        Vector3[] posArr = posList[m_currentTest];
        
        questionGo = new GameObject("Question");
        questionGo.transform.parent = parentGo.transform;
        // y = 3.1 is the default question height. Branches with wrapping text raise it further.
        questionGo.transform.position = new Vector3(0, 3.1f, 0);
        string text = null;
        if (m_currentLevel == 0)
        {
            if (m_currentTest == 0)
            {
                // In every question template, x is drawn literally as the unknown, and each "@"
                // takes the next dataArr entry. Here the two "@" marks take the fraction key[0]
                // and the page count key[1].
                text = "一本书有x页,第一天看了@,还剩@页。";
            }
            else if (m_currentTest == 1)
            {
                // The two "@" marks show the day counts a and b as whole numbers. The cards and
                // help text later turn them into the rates 1/a and 1/b.
                text = "一项工程,甲单独做@天完成,乙单独做@天完成,两人合作x天完成。";
            }
            else if (m_currentTest == 2)
            {
                text = "一桶水,用去它的@,用去了@千克,这桶水重x千克。";
            }
            else if (m_currentTest == 3)
            {
                // For this test dataArr[0] is the integer price and dataArr[1] the fraction, so
                // the text order of price then fraction matches the array order.
                text = "钢笔价格x,一本书价格为@元,正好是钢笔价格的@。";
            }
            else if (m_currentTest == 4)
            {
                // dataArr[0] is the count from 100 to 499, and dataArr[1] is the fraction.
                text = "六年级有学生@人,相当于五年级学生的@,五、六年级一共x人";
            }
        }
        else if(m_currentLevel == 1)
        {
            if(m_currentTest == 0)
            {
                // The three "@" marks take key[0] (1/n), key[1] (the fraction of the rest) and
                // key[2] (the page difference), in that order.
                text = "一本书有x页,第一天看了@,第二天看了余下的@,第二天比第一天多看@页。";
                // Longer questions that wrap are started higher so that every row fits above the
                // cards.
                questionGo.transform.position = new Vector3(0, 3.31f, 0);
            }
            else if(m_currentTest == 1)
            {
                text = "二月份用水@吨,比一月份节约了@,一月用水x吨。";
            }
            else if (m_currentTest == 2)
            {
                text = "一袋面粉,吃了@千克,正好是这袋面粉的@,面粉还剩x千克。";
            }
            else if (m_currentTest == 3)
            {
                // The third "@" shows the one-decimal length from key[2], such as 4.7.
                text = "一根电线截成三段,第一段占全长的@,第二段占全长的@,第三段长@米,这根电线长x米。";
                questionGo.transform.position = new Vector3(0, 3.31f, 0);
            }
            else if (m_currentTest == 4)
            {
                // The three "@" marks take the two counts key[0] and key[1], then the fraction
                // key[2].
                text = "小明今天上午练字@个,下午练字@个,今天练字个数相当于昨天的@,昨天练字x个";
                questionGo.transform.position = new Vector3(0, 3.31f, 0);
            }
        }
        else if(m_currentLevel == 2)
        {
            if(m_currentTest == 0)
            {
                // The data comes from the same construction as level 1 test 3. The first fraction
                // is 1/a, and the second has denominator a - te_b.
                text = "一本书有x页,第一天看了@,第二天看了@,第二天比第一天多看@页。";
            }
            else if (m_currentTest == 1)
            {
                // The first "@" shows (a/2)/a, which is the half or just-under-half fraction.
                text = "一批货物x吨,第一天运走@,第二天运走第一天的@,还剩@吨。";
            }
            else if (m_currentTest == 2)
            {
                // The "→→" pair forces a break before the third fraction, which is why this
                // question starts at the highest y.
                text = "美术组有@人,美术组人数是音乐组人数的@,音乐组人数是数学组人数→→的@,数学组有x人。";
                questionGo.transform.position = new Vector3(0, 3.52f, 0);
            }
            else if (m_currentTest == 3)
            {
                // The first fraction is always above one half, and the second is redrawn until it
                // differs.
                text = "一批零件有x个,甲加工了@,乙加工了余下的@,乙比甲少@个。";
            }
            else if (m_currentTest == 4)
            {
                text = "修一条x米长的路,第一天修了@,第二天修了余下的@,两天一共修了@米";
                questionGo.transform.position = new Vector3(0, 3.31f, 0);
            }
        }
        else if(m_currentLevel == 3)
        {
            if(m_currentTest ==0)
            {
                // The fractions are unit fractions with different denominators, and the count c is
                // from 100 to 299.
                text = "a种树x棵,c种树@棵,b是a、c种树的@,a是b、c种树的@。";
            }
            else if(m_currentTest == 1)
            {
                // The class size is from 30 to 69, and the two fractions have denominators from 2
                // to 7.
                text = "某班共有学生@人,男生x人,男生人数的@等于女生人数的@。";
            }
            else if(m_currentTest == 2)
            {
                // Here the count is four digits, and the last fraction is drawn until it differs
                // from the first.
                text = "一批书有x本,第一天卖出@本,第二天比第一天多卖@,余下的是总数→→的@,第三天卖完。";
                questionGo.transform.position = new Vector3(0,3.52f,0);
            }
        }
        
        // The question row is 12 units wide and centred on the question object's x = 0, with a
        // font size of 100 and a character size of 0.04.
        TextAlign(Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font, 100, new Vector4(0.14509805f, 0f, 0f, 1), 0.04f, "Middle", questionGo.transform.position, 12, 0, text, dataArr, questionGo);

        
        // StartAnimation walks this container's children as the set of cards. Only the four answer
        // cards may be parented here.
        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;
        if (m_currentLevel < 3)
        {
            // Each card and its text child are both named by i. The path "i/i" therefore reaches a
            // card's text, and "0/0" reaches the correct card's text.
            for (int i = 0; i < 4; i++)
            {
                GameObject go = Instantiate(Section_Prefab.transform.Find("Button").gameObject);
                go.transform.parent = selectButtonGo.transform;
                go.name = i.ToString();
                // posArr[i] is the shuffled slot from InitGameVariables, so card "0" can be
                // anywhere in the row.
                go.transform.position = posArr[i];
                string selectStr = null;
                string[] needStrArr_s = null;
                if (m_currentLevel == 0)
                {
                    if (m_currentTest == 0)
                    {
                        if (i == 0)
                        {
                            // On every test, the i == 0 branch holds the equation that counts as
                            // right, because StartAnimation compares the picked card's name with
                            // "0". The other three branches are distractors.
                            selectStr = "(1-@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "1-@x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "x-@=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "@x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] };
                        }
                    }
                    else if (m_currentTest == 1)
                    {
                        if (i == 0)
                        {
                            selectStr = "(@+@)x=1";
                            // The integers a and b become rates here, for example "1/6" and "1/4".
                            // Card 3 below uses the bare integers instead.
                            needStrArr_s = new string[] { "1/" + dataArr[0], "1/" + dataArr[1] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "@+@x=1";
                            needStrArr_s = new string[] { "1/" + dataArr[0], "1/" + dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "@x+@=1";
                            needStrArr_s = new string[] { "1/" + dataArr[0], "1/" + dataArr[1] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "@x+@x=1";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] };
                        }
                    }
                    else if (m_currentTest == 2)
                    {
                        if (i == 0)
                        {
                            selectStr = "@x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "1-@x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "@x-1=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "x-15=@";
                            // This template has one "@" and a literal 15, so only the first array
                            // entry, dataArr[1], is shown. TextAlign reads one entry per "@" and
                            // ignores any extra entries.
                            needStrArr_s = new string[] { dataArr[1], dataArr[0] };
                        }
                    }
                    else if (m_currentTest == 3)
                    {
                        if (i == 0)
                        {
                            selectStr = "@x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "(1-@)x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "(1+@)x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "@+@=x";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0] };
                        }
                    }
                    else if (m_currentTest == 4)
                    {
                        if (i == 0)
                        {
                            selectStr = "x-@=@÷@";
                            // dataArr[0] fills both the first and the second "@", so the count
                            // appears twice in the equation.
                            needStrArr_s = new string[] { dataArr[0], dataArr[0], dataArr[1] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "x+@=@÷@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[0], dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "x-@=@×@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[0], dataArr[1] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "x+@=@×@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[0], dataArr[1] };
                        }
                    }
                }
                else if (m_currentLevel == 1)
                {
                    if (m_currentTest == 0)
                    {
                        if (i == 0)
                        {
                            selectStr = "@×(x-@x)-@x=@";
                            // Four "@" marks take four entries: the second-day fraction, the
                            // first-day fraction twice and the page difference.
                            needStrArr_s = new string[] { dataArr[1], dataArr[0],dataArr[0], dataArr[2] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "@(x-@)=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0], dataArr[2] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "@×(1-x)=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[2] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "(@-@)x=@";
                            // This distractor puts the two fractions in their original order
                            // inside the bracket, while the correct card uses a different shape of
                            // equation.
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] ,dataArr[2]};
                        }
                    }
                    else if (m_currentTest == 1)
                    {
                        if (i == 0)
                        {
                            selectStr = "(1-@)x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0]};
                        }
                        else if (i == 1)
                        {
                            selectStr = "@x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0]};
                        }
                        else if (i == 2)
                        {
                            selectStr = "(1+@)x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "x÷@=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0] };
                        }
                    }
                    else if (m_currentTest == 2)
                    {
                        if (i == 0)
                        {
                            selectStr = "@+x=@÷@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[0], dataArr[1] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "@×@=x";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "x-@=@×@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[0],dataArr[1] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "@x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0] };
                        }
                    }
                    else if (m_currentTest == 3)
                    {
                        if (i == 0)
                        {
                            // The correct card subtracts both length fractions from 1 and sets the
                            // result equal to the third piece's length.
                            selectStr = "(1-@-@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1],dataArr[2] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "(1+@+@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[2] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "(1-@+@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[2] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "(1+@-@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[2]};
                        }
                    }
                    else if (m_currentTest == 4)
                    {
                        if (i == 0)
                        {
                            selectStr = "@x=@+@";
                            needStrArr_s = new string[] { dataArr[2], dataArr[0],dataArr[1] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "x÷@=@+@";
                            needStrArr_s = new string[] { dataArr[2], dataArr[0], dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "(1-@)x=@+@";
                            needStrArr_s = new string[] { dataArr[2], dataArr[0], dataArr[1] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "(1+@)x=@+@";
                            needStrArr_s = new string[] { dataArr[2], dataArr[0], dataArr[1] };
                        }
                    }
                }
                else if(m_currentLevel == 2)
                {
                    if (m_currentTest == 0)
                    {
                        if (i == 0)
                        {
                            // Cards 0 and 2 differ only in the order of the two fractions inside
                            // the bracket. Cards 1 and 3 do the same with the subtraction moved to
                            // the other side.
                            selectStr = "(@-@)x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0], dataArr[2] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "@-@=@x";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0], dataArr[2] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "(@-@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[2] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "@-@=@x";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[2] };
                        }
                    }
                    else if (m_currentTest == 1)
                    {
                        if (i == 0)
                        {
                            // The first fraction appears twice, once alone and once inside the
                            // product, and the tons left fill the last "@".
                            selectStr = "x-(@x+@×@x)=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[0],dataArr[2] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "(1-@-@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[2]};
                        }
                        else if (i == 2)
                        {
                            selectStr = "(@+@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[2] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "(1-@)×@x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[2] };
                        }
                    }
                    else if (m_currentTest == 2)
                    {
                        if (i == 0)
                        {
                            // The third fraction multiplies x, and the ratio of the given count to
                            // the first fraction fills the right-hand side.
                            selectStr = "@x=@÷@";
                            needStrArr_s = new string[] { dataArr[2], dataArr[0], dataArr[1] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "@x=@×@";
                            needStrArr_s = new string[] { dataArr[2], dataArr[0], dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "x÷@=@÷@";
                            needStrArr_s = new string[] { dataArr[2], dataArr[0], dataArr[1] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "x÷@=@×@";
                            needStrArr_s = new string[] { dataArr[2], dataArr[0], dataArr[1] };
                        }
                    }
                    else if (m_currentTest == 3)
                    {
                        if (i == 0)
                        {
                            // The first fraction again fills two "@" marks, as the worked help
                            // text for this test also does.
                            selectStr = "@x-@×(1-@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[0],dataArr[2] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "(@-@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[2] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "@-@×@x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[0], dataArr[2] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "(@-@)x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0], dataArr[2] };
                        }
                    }
                    else if (m_currentTest == 4)
                    {
                        if (i == 0)
                        {
                            // Four "@" marks take the first fraction, the second fraction, the
                            // first fraction again and the total.
                            selectStr = "@x+@×(1-@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[0], dataArr[2] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "(@+@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[1], dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "(@+@×@)x=@";
                            needStrArr_s = new string[] { dataArr[0], dataArr[0],dataArr[1], dataArr[2] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "(@-@)x=@";
                            needStrArr_s = new string[] { dataArr[1], dataArr[0], dataArr[2] };
                        }
                    }
                }
                else if(m_currentLevel == 3)
                {

                }
                // go1 holds the equation glyphs. Sharing the card's name is what lets
                // StartAnimation reach it with child.Find(child.name).
                GameObject go1 = new GameObject(i.ToString());
                go1.transform.parent = go.transform;
                go1.transform.localPosition = Vector3.zero;
                // c_size is the TextMesh character size. Smaller values shrink every glyph,
                // including the fraction parts.
                float c_size = 0.04f;
                // Longer equations get a smaller character size so they fit within the card width.
                if(m_currentLevel == 1 && m_currentTest == 0)
                {
                    c_size = 0.035f;
                }else if(m_currentLevel == 2)
                {
                    if(m_currentTest == 1 || m_currentTest == 3)
                    {
                        c_size = 0.035f;
                    }
                    else if (m_currentTest == 4)
                    {
                        c_size = 0.033f;
                    }
                }
                // The card sprite's world width is used as the row length, so the equation is
                // centred across the card. An equation wider than the card wraps onto a second row
                // and stays left-aligned.
                TextAlign(Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font, 100, new Vector4(0.14509805f, 0f, 0f, 1), c_size, "Middle", go1.transform.position, go.transform.GetComponent<SpriteRenderer>().bounds.size.x, 0, selectStr, needStrArr_s, go1);

            }
        }
        else
        {
            // On level 3 only the first step's cards are built here. Later steps reuse these same
            // card objects and give them new text in StartAnimation.
            for(int i = 0; i < 4; i++)
            {
                // Level 3 uses the "Button1" template, which is placed in the right-hand column.
                GameObject go = Instantiate(Section_Prefab.transform.Find("Button1").gameObject);
                go.transform.parent = selectButtonGo.transform;
                go.name = i.ToString();
                go.transform.position = posArr[i];
                string selectStr = null;
                string[] needStrArr = null;
                // clickNum was just reset to 0, so only the clickNum == 0 branches can run in this
                // method.
                if (m_currentTest == 0)
                {
                    if (clickNum == 0)
                    {
                        if (i == 0)
                        {  
                            // Correct step-one card for test 0: b's fraction times (x plus c's
                            // count).
                            selectStr = "@(x+@)";
                            needStrArr = new string[] {dataArr[1], dataArr[0]};
                        }
                        else if (i == 1)
                        {
                            selectStr = "@(x+@)";
                            needStrArr = new string[] { dataArr[2], dataArr[0] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "@x+@";
                            needStrArr = new string[] { dataArr[1], dataArr[0] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "@x+@";
                            needStrArr = new string[] { dataArr[2], dataArr[0] };
                        }
                    }
                }
                else if (m_currentTest == 1)
                {
                    if (clickNum == 0)
                    {
                        if (i == 0)
                        {
                            // Correct step-one card for test 1: the first fraction times x.
                            selectStr = "@x";
                            needStrArr = new string[] { dataArr[1] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "@×@";
                            needStrArr = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "@x";
                            needStrArr = new string[] { dataArr[2] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "@×@";
                            needStrArr = new string[] { dataArr[0],dataArr[2] };
                        }
                            
                    }
                }
                else if(m_currentTest == 2)
                {
                    if (clickNum == 0)
                    {
                        if (i == 0)
                        {
                            // Correct step-one card for test 2: the first-day count times (1 plus
                            // the fraction).
                            selectStr = "@×(1+@)";
                            needStrArr = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 1)
                        {
                            selectStr = "@×(1-@)";
                            needStrArr = new string[] { dataArr[0], dataArr[1] };
                        }
                        else if (i == 2)
                        {
                            selectStr = "@×(1+@)";
                            needStrArr = new string[] { dataArr[0], dataArr[2] };
                        }
                        else if (i == 3)
                        {
                            selectStr = "@×(1-@)";
                            needStrArr = new string[] { dataArr[0], dataArr[2] };
                        }
                    }
                }

                GameObject go1 = new GameObject(i.ToString());
                go1.transform.parent = go.transform;
                go1.transform.localPosition = Vector3.zero;
                float c_size = 0.04f;

                TextAlign(Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font, 100, new Vector4(0.14509805f, 0f, 0f, 1), c_size, "Middle", go1.transform.position, go.transform.GetComponent<SpriteRenderer>().bounds.size.x, 0, selectStr, needStrArr, go1);
            }
            // selectTextGo is the fill-in line. Its "Left" and "Right" labels frame a "Line" blank
            // that StartAnimation stretches to the width of the chosen answer.
            selectTextGo = Instantiate(Section_Prefab.transform.Find("Text").gameObject);
            selectTextGo.transform.parent = parentGo.transform;
            // The first step's line is placed at y = -0.5. Later steps are built lower, as
            // computed in StartAnimation.
            selectTextGo.transform.position = new Vector3(-0.8f,-0.5f,0);
            if (m_currentTest == 0)
            {
                if (clickNum == 0)
                {
                    selectTextGo.transform.Find("Left").GetComponent<TextMesh>().text = "b种树";
                    selectTextGo.transform.Find("Right").GetComponent<TextMesh>().text = "棵";
                }
            }else if(m_currentTest == 1)
            {
                if(clickNum == 0)
                {
                    string[] te_Arr = dataArr[1].Split('/');
                    // Turns a fraction such as "3/7" into the Chinese reading by casting each part
                    // to the chineseText enum, whose names are the digits 1 to 9. This relies on
                    // the numerator and denominator staying between 1 and 9, as the level-3
                    // generator guarantees with a from Range(2, 8).
                    selectTextGo.transform.Find("Left").GetComponent<TextMesh>().text = "男生人数的"+((chineseText)(int.Parse(te_Arr[1]))).ToString()+"分之"+((chineseText)(int.Parse(te_Arr[0]))).ToString()+"是";
                    selectTextGo.transform.Find("Right").GetComponent<TextMesh>().text = "人";
                }
            }else if(m_currentTest == 2)
            {
                if(clickNum == 0)
                {
                    selectTextGo.transform.Find("Left").GetComponent<TextMesh>().text = "第二天卖";
                    selectTextGo.transform.Find("Right").GetComponent<TextMesh>().text = "本";
                }
            }

            // rightTextGo is the reference panel that shows the correct expression for the step.
            // It waits off to the left at x = -10.9 until StartAnimation slides it in.
            rightTextGo = Instantiate(Section_Prefab.transform.Find("RightText").gameObject);
            rightTextGo.transform.parent = parentGo.transform;
            rightTextGo.transform.position = new Vector3(-10.9f, 1.4f, 0);
            string rightText = null;
            string[] rightStr = null;
            if (m_currentTest == 0)
            {
                if (clickNum == 0)
                {
                    // The panel text repeats the correct card's expression inside the step's
                    // labels, so it must use the same entries as card 0.
                    rightText = "b种树@(x+@)棵";
                    rightStr = new string[] { dataArr[1], dataArr[0] };
                }
            }
            else if (m_currentTest == 1)
            {
                if (clickNum == 0)
                {
                    string[] te_Arr = dataArr[1].Split('/');
                    rightText = "男生人数的"+((chineseText)(int.Parse(te_Arr[1]))).ToString()+"分之"+((chineseText)(int.Parse(te_Arr[0]))).ToString()+"是@x人";
                    // Only one entry is needed, because the first fraction is spelled out through
                    // chineseText and a single "@" remains.
                    rightStr = new string[] { dataArr[1]};
                }
            }else if(m_currentTest == 2)
            {
                if (clickNum == 0)
                {
                    rightText = "第二天卖@×(1+@)本";
                    rightStr = new string[] { dataArr[0], dataArr[1] };
                }
            }
            // This child must be named "Text". StartAnimation looks it up by that name both to
            // measure and copy it and to destroy it before the next step.
            GameObject right_GameObject = new GameObject("Text");
            right_GameObject.transform.parent = rightTextGo.transform;
            right_GameObject.transform.localPosition = Vector3.zero;
            // The reference text is centred across the panel sprite's width.
            TextAlign(Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font, 100, new Vector4(0.14509805f, 0f, 0f, 1), 0.04f, "Middle", right_GameObject.transform.position, rightTextGo.transform.GetComponent<SpriteRenderer>().bounds.size.x, 0, rightText, rightStr, right_GameObject);
        }
    }
	#endregion

    /// <summary>
    /// Handles touch input. A touch press highlights a card and records it in m_obj. Lifting on
    /// that same card commits the choice, and leaving it clears the highlight.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        // On tablets a choice is committed only when the finger is lifted on the same card it
        // pressed; m_obj records the card that was pressed.
        if (eventString == "up" && m_obj == sender)
        {
            // m_obj is cleared before MouseDown, so a second "up" on the same card cannot commit
            // again.
            m_obj = null;
            MouseDown(sender);
        }
        if (eventString == "exit" && m_obj == sender)
        {
            MouseExit(sender);
        }
    }
    
    /// <summary>
    /// Routes raw pointer events from the base class to the card handlers. The order of the checks
    /// decides which objects each event reaches.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        // Clicks are ignored during animations so a second card cannot start another
        // StartAnimation.
        if (m_duringAnimation)
        {
            return;
        }
        // The base handler runs first and may set p_blocked. The checks that follow read that
        // result, so this call must stay ahead of them.
        base.MouseActions(sender, eventString);
        if (this.p_blocked)
        {
            return;
        }
        // A redo is handled, and then the event still falls through. The redo object's parent
        // decides whether the checks below also see it.
        if (sender == this.p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status-bar objects are handled by the base class only and never reach the card handlers.
        if (sender.transform.parent == this.p_statusBar.transform)
        {
            return;
        }
        // Touch devices take their own path, where a choice is committed on release instead of on
        // press.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
            return;
        }
        // With a mouse, entering highlights a card and pressing commits it at once. Every other
        // event, including "exit" and "up", removes the highlight.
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
            MouseExit(sender);
        }
    }
    
    /// <summary>
    /// Commits the pick on the given card and starts its animation. It does not check which card
    /// was picked, because StartAnimation does that at the end.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        // clickNum counts the answers chosen in the current test. BuildSectionUI resets it to 0,
        // and the level-3 step texts depend on its value after this increment.
        clickNum++;
        StartCoroutine(StartAnimation(sender));       
    }
    /// <summary>
    /// "Enter" is the card's highlight child. Hiding it and clearing m_obj undoes MouseEnter.
    /// </summary>
    private void MouseExit(GameObject sender) {
        m_obj = null;
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }
    private void MouseEnter(GameObject sender) {
        m_obj = sender;
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }

    /// <summary>
    /// Draws connector lines from go to array elements num1 up to num - 1 and schedules their
    /// removal after 0.7 seconds.
    /// </summary>
    void drawBundleLines(List<GameObject> array, GameObject go, int num,int num1)
    {
        // Initial cleanup if there are any previous lines destroy then so there will be no problems with the lines
        for (int k = 0; k < ListLines.Count; k++)
            VectorLine.Destroy(ListLines);
        // After the clear, ListLines holds only the lines drawn in this call.
        ListLines.Clear();

        // One line is drawn for each array index from num1 up to, but not including, num. If num1
        // >= num, no line is drawn, but DestroyLines still runs.
        for (int i = num1; i < num; i++)
        {// Draw a line in code		
            // Each line starts 0.4 units below go's centre.
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            // From level 2 upward, lines starting at index 0 end at a fixed x of -7.6 instead of
            // at each target's x.
            if (m_currentLevel > 1 && num1 == 0)
            {
                linePoints[1] = new Vector2(-7.6f, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2);
            }
            else
            {
                // The end point sits at the target's y plus half the height of its "GameObject"
                // child sprite, which is that sprite's top edge when the target is centred on it.
                linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2);
            }
            // Each line is 0.05 units wide and has no material. The points are copied from
            // linePoints when the line is built here, so the buffer can be reused on the next
            // pass.
            line = new VectorLine("Line", linePoints, (Material)null, 0.05f);
            line.SetColor(new Vector4(0.4745098f, 0.64705884f, 0.62352943f, 1f));
            line.Draw();
            ListLines.Add(line);
        }
        {
            // The Vectrosity canvas is switched to world space once per drawing pass so the lines
            // sort above the sprites. The draw flag is cleared again in DestroyLines.
            if (GameObject.Find("VectorCanvas") && !draw)
            {
                // The canvas settings are applied only when draw is false, so repeated calls
                // before DestroyLines runs leave them alone.
                draw = true;
                GameObject goo = GameObject.Find("VectorCanvas");
                goo.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                goo.GetComponent<Canvas>().sortingOrder = 2;
            }
        }
        StartCoroutine (DestroyLines());
    }
    /// <summary>
    /// draw is true from the first canvas switch until DestroyLines clears it.
    /// </summary>
    bool draw;

        IEnumerator DestroyLines()
    {
        // DestroyLines sets m_duringAnimation but never clears it, so input stays blocked until
        // something else resets the flag.
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.7f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }

    /// <summary>
    /// Lays out needText one character per TextMesh under parent_Go. "@" marks are filled in order
    /// from needData, and "→" forces a line break. The "Left", "Middle" and "Right" types only
    /// change where a row begins relative to originalPoint.x.
    /// </summary>
    void TextAlign(Font _font, int _fontSize, Vector4 font_color, float _characterSize, string type, Vector3 originalPoint, float rowLength, float disdance, string needText,string[] needData, GameObject parent_Go)
    {
        // start and length only feed the one-character Substring, so each pass reads exactly one
        // character of needText.
        int start, length;
        // lineNum counts rows from 1. It decides both the y drop for each new row and whether the
        // final centring runs.
        int lineNum = 1;
        // strLength is the width of the current row only, because it resets on each wrap. The
        // centring after the loop uses it only when there was one row.
        float strLength = 0;

        float row_X = 0;
        float col_Y = 0;
        float te_x = 0, te_y = 0;
        // end is the index of the next needData entry to use, and it rises by one at each "@".
        int end = 0;
        if (type == "Middle")
        {
            // Despite the names, col_Y holds the starting x of a row and row_X holds the y of the
            // first row.
            col_Y = originalPoint.x - rowLength / 2;
        }
        else if (type == "Left")
        {
            // A "Left" text that fits on one row is still shifted by the final centring, so it is
            // centred between originalPoint.x and originalPoint.x + rowLength.
            col_Y = originalPoint.x;
        }
        else if (type == "Right")
        {
            col_Y = originalPoint.x - rowLength;
        }
        row_X = originalPoint.y;
        
        // te_x and te_y form the layout cursor. te_x moves right by each glyph's width, and te_y
        // steps down when a row wraps.
        te_x = col_Y;
        te_y = row_X;
        for (int i = 0; i < needText.Length; i++)
        {
            start = i;
            length = 1;
            string str = needText.Substring(i, length);
            // Each character gets its own object so that later code can recolour, measure or move
            // glyphs one at a time through the parent's children.
            GameObject go = new GameObject("Text");
            go.transform.parent = parent_Go.transform;
            // The last glyph is named "Finish". StartAnimation finds it to place the correct
            // equation right after the help text.
            if (i == needText.Length - 1)
            {
                // StartAnimation's Find("Finish") needs the last character to be a plain glyph. A
                // final "@" holding a fraction would be renamed "Fraction" below. The help
                // templates end in plain text.
                go.name = "Finish";
            }
            go.AddComponent<TextMesh>().font = _font;
            go.GetComponent<TextMesh>().text = str;
            go.GetComponent<TextMesh>().color = font_color;
            go.GetComponent<MeshRenderer>().material = _font.material;
            go.AddComponent<SetSortingOrder>();
            go.GetComponent<TextMesh>().characterSize = _characterSize;
            go.GetComponent<TextMesh>().fontSize = _fontSize;
            // The anchor is MiddleCenter, so the position set later is the glyph's centre. That is
            // why the cursor adds half the glyph's width when placing it.
            go.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
            go.GetComponent<TextMesh>().alignment = TextAlignment.Center;

            if (str == "@")
            {
                // needData is read in order, one entry per "@", so each array built for TextAlign
                // must hold exactly as many entries as its template has "@" marks. If it holds
                // fewer, the lookup goes past the end of the array and throws.
                str = needData[end];
                // Any "/" in the entry makes it a fraction. Whole numbers and decimals such as
                // "4.7" are drawn as plain text on one glyph object.
                bool IsFrection = false;
                for (int j = 0; j < str.Length; j++)
                {
                    string te_Str = str.Substring(j, 1);
                    if (te_Str == "/")
                    {
                        IsFrection = true;
                        break;
                    }
                }
                if (IsFrection)
                {
                    // The "Fraction" name is what the recolouring loops in StartAnimation check
                    // for before they also recolour the "Up" and "Down" children.
                    go.name = "Fraction";
                    // The host glyph shows the character "一", whose horizontal stroke serves as
                    // the fraction bar.
                    go.GetComponent<TextMesh>().text = "一";

                    string[] te_Arr = str.Split('/');
                    // The numerator starts as a copy of the bar glyph, so it shares the same font,
                    // size, colour and sorting component, and then gets its own text.
                    GameObject fraction_Up_go = Instantiate(go);
                    fraction_Up_go.name = "Up";
                    fraction_Up_go.GetComponent<TextMesh>().text = te_Arr[0];
                    // The host has not been placed yet. Up is offset half its own height above the
                    // host and Down half its height below, and both keep these offsets once
                    // parented.
                    fraction_Up_go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y + fraction_Up_go.GetComponent<Renderer>().bounds.size.y / 2, 0);
                    GameObject fraction_Down_go = Instantiate(fraction_Up_go);
                    fraction_Down_go.name = "Down";
                    fraction_Down_go.GetComponent<TextMesh>().text = te_Arr[1];
                    fraction_Down_go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y - fraction_Down_go.GetComponent<Renderer>().bounds.size.y / 2, 0);

                    int te_length = te_Arr[1].Length;
                    // The fraction bar is stretched by the denominator's digit count, so "3/25"
                    // gets a bar twice as wide as "1/5". This assumes the numerator is never wider
                    // than the denominator.
                    go.transform.localScale = new Vector3(1 * te_length, 1, 1);
                    // The numerator and denominator are parented after the bar is widened. Unity
                    // keeps their world size, and they move with the bar when it is placed at the
                    // end of the loop.
                    fraction_Up_go.transform.parent = go.transform;
                    fraction_Down_go.transform.parent = go.transform;
                }
                else
                {
                    go.GetComponent<TextMesh>().text = str;
                }
                end++;
            }
            // A new row starts when the cursor passes the right edge or a "→" marker is read. Each
            // extra row drops by one glyph height times (lineNum - 1). The wrap check runs before
            // the glyph is placed, so one glyph may overhang the row width.
            if (te_x > col_Y + rowLength || str == "→")
            {
                // On a wrap the cursor returns to the row start, and te_y is recomputed from the
                // first row's y. For example, on the third row, lineNum is 3 and the drop is two
                // glyph heights.
                lineNum++;
                strLength = 0;
                te_x = col_Y;
                te_y = row_X;
                te_y -= go.GetComponent<Renderer>().bounds.size.y * (lineNum - 1);
                // The "→" marker only forces a break and is never shown. The hidden object still
                // counts toward lineNum, so "→→" moves the text down two rows.
                if (str == "→")
                {
                    go.SetActive(false);
                    continue;
                }
            }
            // The glyph's left edge lands on te_x. A wide fraction host counts its widened bar in
            // the bounds, so the next glyph starts after the full bar.
            go.transform.position = new Vector3(te_x + go.GetComponent<Renderer>().bounds.size.x / 2, te_y, 0);
            // disdance is extra spacing after each glyph. Every caller in this class passes 0.
            te_x += go.GetComponent<Renderer>().bounds.size.x + disdance;
            go.transform.parent = parent_Go.transform;
            // The sum includes every glyph on the current row, fractions at their bar width.
            strLength += go.GetComponent<Renderer>().bounds.size.x;
        }
        // Single-row text is centred inside rowLength by shifting every child by half the unused
        // width. For example, rowLength 12 and strLength 8 move each glyph right by 2. Text that
        // wrapped stays left-aligned.
        if(lineNum == 1)
        {
           
            float te_distance = (rowLength - strLength)/2;
            foreach (Transform child in parent_Go.transform)
            {
                // Every child is shifted, including glyphs that are hidden, but those only exist
                // when a "→" forced a second row, in which case this block does not run.
                child.localPosition = new Vector3(child.localPosition.x+te_distance, child.localPosition.y, 0);
            }
        }
    }

    
    /// <summary>
    /// Plays the result of one pick. On levels 0 to 2 it flips away the other cards, slides in the
    /// worked solution and compares it with the picked card. On level 3 it fills the step's blank
    /// with the picked expression and either builds the next step or ends the test. Both paths
    /// finish by calling Finish, except for a correct level-3 step that is not the last.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        // The picked card's collider is turned off and m_duringAnimation blocks all input until
        // the sequence ends. On the multi-step level, only the rebuild after a correct step clears
        // the flag.
        sender.GetComponent<BoxCollider2D>().enabled = false;
        sender.transform.Find("Enter").gameObject.SetActive(false);
        
        // Levels 0 to 2 use a single pick per test. Level 3 takes the multi-step path in the else
        // branch.
        if(m_currentLevel < 3)
        {
            
            // Turning the other cards to y = 90 over 0.5 s leaves them edge-on, so the face can be
            // swapped without being seen.
            foreach (Transform child in selectButtonGo.transform)
            {
                if (child.gameObject != sender)
                {
                    iTween.RotateTo(child.gameObject, iTween.Hash("y", 90, "easeType", "Linear", "time", .5f));
                }
            }
            yield return new WaitForSeconds(0.5f);
            foreach (Transform child in selectButtonGo.transform)
            {
                if (child.gameObject != sender)
                {
                    // child.Find(child.name) is the card's text holder go1. Hiding it and showing
                    // "Back" turns the card face down while it is edge-on.
                    child.Find("Back").gameObject.SetActive(true);
                    child.Find(child.name).gameObject.SetActive(false);
                    iTween.RotateTo(child.gameObject, iTween.Hash("y", 180, "easeType", "Linear", "time", .5f));
                }
            }
            yield return new WaitForSeconds(0.5f);

            foreach (Transform child in selectButtonGo.transform)
            {
                if (child.gameObject != sender)
                {
                    // The remaining cards shrink to zero scale. They are not destroyed, so their
                    // children can still be found later.
                    iTween.ScaleTo(child.gameObject, iTween.Hash("x", 0, "y", 0, "easeType", "Linear", "time", .5f));
                }
            }
            yield return new WaitForSeconds(0.5f);
            // The chosen card moves to the right, where the correct equation will be placed under
            // it for comparison.
            iTween.MoveTo(sender, iTween.Hash("x", 5.9f, "y", 0.7f, "easeType", "Linear", "time", .8f));
            yield return new WaitForSeconds(1f);
            // This is the same dataList entry BuildSectionUI used, so the help text shows the same
            // numbers as the question.
            string[] dataArr = dataList[m_currentTest];
            GameObject helpTextGo = new GameObject("HelpText");
            helpTextGo.transform.parent = parentGo.transform;
            // The help text starts at x = -2.5, y = 0.8, laid out from the left in a 12-unit row.
            helpTextGo.transform.position = new Vector3(-2.5f, 0.8f, 0);
            string helpStr = null;
            string[] needStrArr = null;
            if (m_currentLevel == 0)
            {
                if (m_currentTest == 0)
                {
                    // Each "→→" in the help strings forces a break. The rows step down the screen
                    // and end with a word that introduces the correct equation appended after it.
                    helpStr = "第一天看了@x页→→剩下x-@x页→→所以x-@x=@→→即";
                    needStrArr = new string[] { dataArr[0], dataArr[0], dataArr[0], dataArr[1] };
                }
                else if (m_currentTest == 1)
                {
                    helpStr = "将工程总量看做1→→甲每天做1÷@=@→→乙每天做1÷@=@→→甲乙每天合作做@+@→→所以";
                    // Six "@" marks take six entries: each day count followed by its rate, then
                    // the two rates again for the combined rate.
                    needStrArr = new string[] { dataArr[0], "1/" + dataArr[0], dataArr[1], "1/" + dataArr[1], "1/" + dataArr[0], "1/" + dataArr[1] };
                }
                else if (m_currentTest == 2)
                {
                    helpStr = "用去水@x千克→→所以";
                    needStrArr = new string[] { dataArr[0] };
                }
                else if (m_currentTest == 3)
                {
                    helpStr = "书的价格为@元→→书的价格又为@x元→→所以";
                    needStrArr = new string[] { dataArr[0], dataArr[1] };
                }
                else if (m_currentTest == 4)
                {
                    helpStr = "五年级学生为x-@人→→五年级学生又为@÷@人→→所以";
                    needStrArr = new string[] { dataArr[0], dataArr[0], dataArr[1] };
                }
            }
            else if (m_currentLevel == 1)
            {
                if (m_currentTest == 0)
                { //一本书有x页,第一天看了@,第二天看了余下的@,第二天比第一天多看@页。
                    helpStr = "第一天看了@x页→→余下x-@x页→→第二天看了@×(x-@x)页→→所以";
                    // The template has four "@" marks, so only the first four of the eight entries
                    // are shown. TextAlign reads one entry per "@".
                    needStrArr = new string[] { dataArr[0], dataArr[0], dataArr[1], dataArr[0], dataArr[1], dataArr[0], dataArr[0], dataArr[2] };
                }
                else if (m_currentTest == 1)
                {//二月份用水@吨,比一月份节约了@,一月用水x吨。
                    helpStr = "一月份比二月份多用@x吨水→→二月份用水x-@x→→所以";
                    needStrArr = new string[] { dataArr[1], dataArr[1] };
                }
                else if (m_currentTest == 2)
                {//一袋面粉,吃了@千克,正好是这袋面粉的@,面粉还剩x千克。
                    helpStr = "面粉总量为@+x千克→→面粉总量又为@÷@→→所以";
                    needStrArr = new string[] { dataArr[0], dataArr[0], dataArr[1] };
                }
                else if (m_currentTest == 3)
                {//一根电线截成三段,第一段占全长的@,第二段占全长的@,第三段长@米,这根电线长x米。
                    helpStr = "第一段长@x米→→第二段长@x米→→第三段长x-@x-@x米→→所以";
                    // The first and second fractions each appear twice, once for their own piece
                    // and once in the third piece's expression.
                    needStrArr = new string[] { dataArr[0], dataArr[1], dataArr[0], dataArr[1] };
                }
                else if (m_currentTest == 4)
                {//小明今天上午练字@个,下午练字@个,今天练字个数相当于昨天的@,昨天练字x个
                    helpStr = "今天练字个数为@x个→→今天练字个数又为@+@个→→所以";
                    needStrArr = new string[] { dataArr[2], dataArr[0], dataArr[1] };
                }
            }
            else if (m_currentLevel == 2)
            {
                if (m_currentTest == 0)
                {//一本书有x页,第一天看了@,第二天看了@,第二天比第一天多看@页。
                    helpStr = "第一天看了@x页→→第二天看了@x页→→所以@x-@x=@→→即";
                    needStrArr = new string[] { dataArr[0], dataArr[1], dataArr[1], dataArr[0], dataArr[2] };
                }
                else if (m_currentTest == 1)
                {//一批货物x吨,第一天运走@,第二天运走第一天的@,还剩@吨。
                    helpStr = "第一天运走@x吨→→第二天运走@×@x吨→→剩下x-(@x+@×@x)吨→→所以";
                    // Six "@" marks take the first fraction, the second, the first again for the
                    // product, and then the same three inside the bracket.
                    needStrArr = new string[] { dataArr[0], dataArr[1], dataArr[0], dataArr[0], dataArr[1], dataArr[0] };
                }
                else if (m_currentTest == 2)
                {//美术组有@人,美术组人数是音乐组人数的@,音乐组人数是数学组人数的@,数学组有x人。
                    helpStr = "音乐组人数为@x→→音乐组人数又为@÷@→→所以";
                    needStrArr = new string[] { dataArr[2], dataArr[0], dataArr[1] };
                }
                else if (m_currentTest == 3)
                {//一批零件有x个,甲加工了@,乙加工了余下的@,乙比甲少加工了@个。
                    helpStr = "甲加工了@x个→→乙加工了@(1-@)x→→乙比甲少加工@x-@(1-@)x个→→所以";
                    needStrArr = new string[] { dataArr[0], dataArr[1], dataArr[0], dataArr[0], dataArr[1], dataArr[0] };
                }
                else if (m_currentTest == 4)
                {//修一条x米长的路,第一天修了@,第二天修了余下的@,两天一共修了@米
                    helpStr = "第一天修了@x米→→第二天修了@(1-@)x→→两天一共修了@x+@(1-@)x→→所以";
                    needStrArr = new string[] { dataArr[0], dataArr[1], dataArr[0], dataArr[0], dataArr[1], dataArr[0] };
                }
            }else if(m_currentLevel == 3)
            {
            }
            // With "→→" breaks the help text always wraps, so it stays left-aligned from x = -2.5
            // and the single-row centring does not apply.
            TextAlign(Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font, 100, new Vector4(0.14509805f, 0f, 0f, 1), 0.04f, "Left", helpTextGo.transform.position, 12, 0, helpStr, needStrArr, helpTextGo);
            Vector3 o_p = helpTextGo.transform.Find("Finish").position;
            // o_p is the last glyph's centre plus its full width. That places the answer half a
            // glyph past the glyph's right edge, which leaves a small gap.
            o_p = new Vector3(o_p.x + helpTextGo.transform.Find("Finish").GetComponent<Renderer>().bounds.size.x, o_p.y, 0);
            // Copies the text of the correct card ("0/0") and places it right after the last help
            // glyph, so the correct equation always appears as the worked answer, whatever the
            // pupil picked.
            GameObject rightGo = Instantiate(selectButtonGo.transform.Find("0/0").gameObject);
            rightGo.SetActive(true);
            rightGo.transform.parent = helpTextGo.transform;
            float rightStrLength = 0;
            // The copied equation's width is the sum of its glyph widths. Fraction hosts count at
            // their widened bar width.
            foreach (Transform child in rightGo.transform)
            {
                rightStrLength += child.GetComponent<Renderer>().bounds.size.x;
            }
            // Centring the copy half its width past o_p puts its left edge at o_p.
            rightGo.transform.position = new Vector3(o_p.x + rightStrLength / 2, o_p.y, 0);
            // MoveFrom starts the help text at x = -15 and springs it back to its place over 2 s.
            iTween.MoveFrom(helpTextGo, iTween.Hash("x", -15, "easeType", iTween.EaseType.spring, "time", 2f));
            // The wait gives the spring slide-in and the reading time before the correct equation
            // is compared with the chosen card.
            yield return new WaitForSeconds(6f);
            // A half-transparent copy stays at the end of the help text while the full-colour
            // original moves to the picked card.
            GameObject rightGo_a = Instantiate(rightGo);
            rightGo_a.transform.parent = parentGo.transform;
            rightGo_a.transform.position = rightGo.transform.position;
            foreach (Transform child in rightGo_a.transform)
            {
                child.GetComponent<TextMesh>().color = new Vector4(0.14509805f, 0f, 0f, 0.5f);
                if (child.name == "Fraction")
                {
                    child.Find("Up").GetComponent<TextMesh>().color = new Vector4(0.14509805f, 0f, 0f, 0.5f);
                    child.Find("Down").GetComponent<TextMesh>().color = new Vector4(0.14509805f, 0f, 0f, 0.5f);
                }
            }
            // The correct equation moves to one unit below the picked card's text, so the two can
            // be read one above the other.
            iTween.MoveTo(rightGo, iTween.Hash("x", sender.transform.Find(sender.name).position.x, "y", sender.transform.Find(sender.name).position.y - 1, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.7f);
            // Button "0" is always the correct card. Its position is shuffled per test in
            // InitGameVariables, so changing the order of the selectStr branches changes which
            // equation counts as right.
            if (sender.name == "0")
            {
                m_currentTestIsCorrect = true;
                // On a correct pick the equation slides up onto the card's own text, where it
                // covers the identical expression.
                iTween.MoveTo(rightGo, iTween.Hash("position", sender.transform.Find(sender.name).position, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                Finish();
            }
            else
            {
                // On a wrong pick, the picked card's own text blinks, and not the correct equation
                // that was moved below it.
                m_currentTestIsCorrect = false;
                // Five phases lasting 0.2 s each alternate red and the normal colour, so the wrong
                // choice blinks three times in red.
                for (int i = 0; i < 5; i++)
                {
                    Vector4 g_color;
                    if (i % 2 == 0)
                    {
                        g_color = (Vector4)Color.red;
                    }
                    else
                    {
                        g_color = new Vector4(0.14509805f, 0f, 0f, 1);

                    }
                    foreach (Transform child in sender.transform.Find(sender.name))
                    {
                        child.GetComponent<TextMesh>().color = g_color;
                        if(child.name == "Fraction")
                        {
                            child.Find("Up").GetComponent<TextMesh>().color =g_color;
                            child.Find("Down").GetComponent<TextMesh>().color = g_color;
                        }
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                // The wrong card drops to y = -4.83 before Finish reports the failure.
                iTween.MoveTo(sender, iTween.Hash("y", -4.83F, "easeType", "Linear", "time", 0.8f));
                yield return new WaitForSeconds(1f);
                // The beacon is moved before Finish, presumably for the failure player movement in
                // the base class.
                p_beaconMiddle.transform.position = new Vector3(4.1f,0,0);
                Finish();
            }
        }
        else
        {
            // Every card except the picked one loses its text and is hidden. Their text is rebuilt
            // if a next step follows.
            foreach(Transform child in selectButtonGo.transform)
            {
                if(child != sender.transform)
                {
                    Destroy(child.Find(child.name).gameObject);
                    child.gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.2f);
            // answerGo is the picked card's text holder, which becomes the pupil's answer on the
            // fill-in line.
            GameObject answerGo = sender.transform.Find(sender.name).gameObject;
            // Reparenting first keeps the answer visible when the card itself is hidden later.
            answerGo.transform.parent = parentGo.transform;
            // The answer moves to just above the blank, 0.6 units over the line's centre.
            iTween.MoveTo(answerGo, iTween.Hash("x", selectTextGo.transform.position.x, "y", selectTextGo.transform.position.y + 0.6f, "easeType", "Linear", "time", 0.6f));
            yield return new WaitForSeconds(0.6f);
            float lengthOfAnswer = 0;
            foreach (Transform child in answerGo.transform)
            {
                lengthOfAnswer += child.GetComponent<Renderer>().bounds.size.x;
            }
            // The blank line is scaled so its width matches the answer. For example, with a scale
            // of 1, a 3-unit answer over a 1.5-unit line gives a target x scale of 2.
            iTween.ScaleTo(selectTextGo.transform.Find("Line").gameObject, iTween.Hash("x", lengthOfAnswer / selectTextGo.transform.Find("Line").GetComponent<SpriteRenderer>().bounds.size.x, "easeType", "Linear", "time", 0.6f));
            // The two labels move to the answer's ends, opening a gap exactly as wide as the
            // answer.
            iTween.MoveTo(selectTextGo.transform.Find("Left").gameObject, iTween.Hash("x", selectTextGo.transform.position.x - lengthOfAnswer / 2, "easeType", "Linear", "time", 0.6f));
            iTween.MoveTo(selectTextGo.transform.Find("Right").gameObject, iTween.Hash("x", selectTextGo.transform.position.x + lengthOfAnswer / 2, "easeType", "Linear", "time", 0.6f));
            yield return new WaitForSeconds(0.6f);
            sender.SetActive(false);
            selectTextGo.transform.Find("Line").gameObject.SetActive(false);
            // With the line hidden, the answer drops onto the blank's own y.
            iTween.MoveTo(answerGo, iTween.Hash("y", selectTextGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.7f);
            // The answer now belongs to selectTextGo, so hiding selectTextGo after a correct step
            // hides it as well. The blue copy made below stays as the step's record.
            answerGo.transform.parent = selectTextGo.transform;
            // The reference panel slides in from x = -10.9 to -5.22 with a spring ease.
            iTween.MoveTo(rightTextGo, iTween.Hash("x", -5.22f, "easeType", iTween.EaseType.spring, "time", 0.8f));
            yield return new WaitForSeconds(1f);
            float rightLength = 0;
            // The panel's own text fades to half alpha and is measured in the same pass.
            // rightLength is used to align the copy that follows.
            foreach (Transform child in rightTextGo.transform.Find("Text"))
            {
                rightLength += child.GetComponent<Renderer>().bounds.size.x;
                child.GetComponent<TextMesh>().color = new Vector4(0.14509805f, 0f, 0f, 0.5f);
                if (child.name == "Fraction")
                {
                    child.Find("Up").GetComponent<TextMesh>().color = new Vector4(0.14509805f, 0f, 0f, 0.5f);
                    child.Find("Down").GetComponent<TextMesh>().color = new Vector4(0.14509805f, 0f, 0f, 0.5f);
                }
            }
            // Lines the faded copy of the reference text up with the left edge of the "Left" label
            // of the current step.
            float _x = selectTextGo.transform.Find("Left").position.x - selectTextGo.transform.Find("Left").GetComponent<Renderer>().bounds.size.x + rightLength / 2;
            // The copy is recoloured with the highlight colour and parented to parentGo, so it
            // outlives both the panel text and this step's line.
            GameObject r_textGo = Instantiate(rightTextGo.transform.Find("Text").gameObject);
            r_textGo.transform.parent = parentGo.transform;
            r_textGo.transform.position = rightTextGo.transform.Find("Text").position;
            foreach (Transform child in r_textGo.transform)
            {
                child.GetComponent<TextMesh>().color = new Vector4(0.050980393f, 0.5647059f, 1f, 1);
                if (child.name == "Fraction")
                {
                    child.Find("Up").GetComponent<TextMesh>().color = new Vector4(0.050980393f, 0.5647059f, 1f, 1);
                    child.Find("Down").GetComponent<TextMesh>().color = new Vector4(0.050980393f, 0.5647059f, 1f, 1);
                }
            }
            // The copy moves 0.8 units above the fill-in line, next to where the picked answer
            // sits.
            iTween.MoveTo(r_textGo, iTween.Hash("x", _x, "y", selectTextGo.transform.position.y + 0.8f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.7f);

            // On the three-step level, a correct choice for clickNum 1 or 2 rebuilds all four
            // cards for the next step and unlocks input. The third correct pick (clickNum 3) ends
            // the test through Finish.
            if (sender.name == "0")
            {
                m_currentTestIsCorrect = true;
                // On a correct pick, the highlighted reference text settles onto the line.
                iTween.MoveTo(r_textGo, iTween.Hash("y", selectTextGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);

                selectTextGo.SetActive(false);
                // The panel slides back out to x = -10.9, where BuildSectionUI placed it, so it
                // can slide in again on the next step.
                iTween.MoveTo(rightTextGo, iTween.Hash("x", -10.9f, "easeType", iTween.EaseType.linear, "time", 0.5f));
                yield return new WaitForSeconds(0.7f);
                
                // clickNum was already incremented in MouseDown, so values 1 and 2 select the
                // second and third step texts.
                if (clickNum < 3)
                {
                    string[] dataArr = dataList[m_currentTest];
                    for (int i = 0; i < 4; i++)
                    {
                        // Cards are found by name under the container. All four still exist,
                        // because the others were only hidden, and the picked one was hidden once
                        // its text moved out.
                        GameObject go = selectButtonGo.transform.Find(i.ToString()).gameObject;
                        // The collider was turned off only on the picked card at the start of the
                        // animation, so re-enabling it on all four makes every card clickable
                        // again.
                        go.GetComponent<BoxCollider2D>().enabled = true;
                        go.SetActive(true);
                        string selectStr = null;
                        string[] needStrArr = null;
                        if (m_currentTest == 0)
                        {
                            if (clickNum == 1)
                            {
                                if (i == 0)
                                {
                                    // Correct second-step card for test 0: c's fraction times the
                                    // sum of b's expression and c's count.
                                    selectStr = "@[@(x+@)+@]";
                                    needStrArr = new string[] { dataArr[2],dataArr[1], dataArr[0],dataArr[0] };
                                }
                                else if (i == 1)
                                {
                                    selectStr = "@[@(x+@)+@]";
                                    needStrArr = new string[] {dataArr[1],dataArr[2], dataArr[0],dataArr[0] };
                                }
                                else if (i == 2)
                                {
                                    selectStr = "@[@(x+@)-@]";
                                    needStrArr = new string[] { dataArr[2],dataArr[1],dataArr[0],dataArr[0] };
                                }
                                else if (i == 3)
                                {
                                    selectStr = "@[@(x+@)-@]";
                                    needStrArr = new string[] { dataArr[1], dataArr[2], dataArr[0], dataArr[0] };
                                }
                            }else if(clickNum == 2)
                            {
                                if (i == 0)
                                {
                                    // Correct third-step card for test 0: x equals the whole
                                    // second-step expression.
                                    selectStr = "x=@[@(x+@)+@]";
                                    needStrArr = new string[] { dataArr[2], dataArr[1], dataArr[0], dataArr[0] };
                                }
                                else if (i == 1)
                                {
                                    selectStr = "@x=@[@(x+@)+@]";
                                    needStrArr = new string[] { dataArr[1], dataArr[2],dataArr[1], dataArr[0], dataArr[0] };
                                }
                                else if (i == 2)
                                {
                                    selectStr = "@x=@[@(x+@)+@]";
                                    needStrArr = new string[] { dataArr[2],dataArr[2], dataArr[1], dataArr[0], dataArr[0] };
                                }
                                else if (i == 3)
                                {
                                    selectStr = "x+@=@[@(x+@)+@]";
                                    needStrArr = new string[] { dataArr[0], dataArr[2], dataArr[1], dataArr[0], dataArr[0] };
                                }
                            }
                        }
                        else if (m_currentTest == 1)
                        {
                            if (clickNum == 1)
                            {
                                if (i == 0)
                                {
                                    // Correct second-step card for test 1: the class total minus
                                    // x.
                                    selectStr = "@-x";
                                    needStrArr = new string[] { dataArr[0] };
                                }
                                else if (i == 1)
                                {
                                    selectStr = "@-@x";
                                    needStrArr = new string[] { dataArr[0], dataArr[1] };
                                }
                                else if (i == 2)
                                {
                                    selectStr = "@-@x";
                                    needStrArr = new string[] { dataArr[0], dataArr[2] };
                                }
                                else if (i == 3)
                                {
                                    selectStr = "@×";
                                    needStrArr = new string[] { dataArr[2]};
                                }
                            }else if(clickNum == 2)
                            {
                                if (i == 0)
                                {
                                    // Correct third-step card for test 1: the first fraction of x
                                    // equals the second fraction of (total minus x).
                                    selectStr = "@x=@(@-x)";
                                    needStrArr = new string[] { dataArr[1],dataArr[2], dataArr[0] };
                                }
                                else if (i == 1)
                                {
                                    selectStr = "@x=@(@-x)";
                                    needStrArr = new string[] { dataArr[2], dataArr[1], dataArr[0] };
                                }
                                else if (i == 2)
                                {
                                    selectStr = "@x=@x";
                                    needStrArr = new string[] { dataArr[1],dataArr[2]};
                                }
                                else if (i == 3)
                                {
                                    selectStr = "@×=@-x";
                                    needStrArr = new string[] { dataArr[1],dataArr[0] };
                                }
                            }
                            
                        }else if(m_currentTest == 2)
                        {
                            if (clickNum == 1)
                            {
                                if (i == 0)
                                {
                                    // Correct second-step card for test 2: the last fraction of x.
                                    selectStr = "@x";
                                    needStrArr = new string[] { dataArr[2]};
                                }
                                else if (i == 1)
                                {
                                    selectStr = "(1-@)x";
                                    needStrArr = new string[] {dataArr[2]};
                                }
                                else if (i == 2)
                                {
                                    selectStr = "@×@";
                                    needStrArr = new string[] { dataArr[0], dataArr[2]};
                                }
                                else if (i == 3)
                                {
                                    selectStr = "@×@";
                                    needStrArr = new string[] { dataArr[0], dataArr[1]};
                                }
                            }else if(clickNum == 2)
                            {
                                if (i == 0)
                                {//x-@=@×(1+@)+@x
                                    // Correct third-step card for test 2: x minus the first day's
                                    // count equals the second day's count plus the third day's
                                    // fraction of x.
                                    selectStr = "x-@=@×(1+@)+@x";
                                    needStrArr = new string[] { dataArr[0],dataArr[0], dataArr[1],dataArr[2] };
                                }
                                else if (i == 1)
                                {
                                    selectStr = "x=@×(1+@)+@x";
                                    needStrArr = new string[] { dataArr[0], dataArr[1], dataArr[2] };
                                }
                                else if (i == 2)
                                {
                                    selectStr = "x+@=@×(1+@)+@x";
                                    needStrArr = new string[] {dataArr[0],dataArr[0], dataArr[1],dataArr[2]};
                                }
                                else if (i == 3)
                                {
                                    selectStr = "x=@×(1+@)+@";
                                    needStrArr = new string[] { dataArr[0], dataArr[1], dataArr[0] };
                                }
                            }
                        }
                        
                        // New text holders are made for every card, each named by its card's
                        // number, so the "i/i" lookups keep working in later steps.
                        GameObject go1 = new GameObject(i.ToString());
                        go1.transform.parent = go.transform;
                        go1.transform.localPosition = Vector3.zero;
                        float c_size = 0.04f;

                        TextAlign(Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font, 100, new Vector4(0.14509805f, 0f, 0f, 1), c_size, "Middle", go1.transform.position, go.transform.GetComponent<SpriteRenderer>().bounds.size.x, 0, selectStr, needStrArr, go1);
                    }
                    // A fresh fill-in line is built for each step. The old one was hidden and
                    // stays under parentGo.
                    selectTextGo = Instantiate(Section_Prefab.transform.Find("Text").gameObject);
                    selectTextGo.transform.parent = parentGo.transform;
                    // Each further step's line is placed 1.5 units below the previous one, so
                    // earlier steps stay visible.
                    selectTextGo.transform.position = new Vector3(-0.8f, -0.5f - clickNum * 1.5f, 0);
                    if (m_currentTest == 0)
                    {
                        if (clickNum == 1)
                        {
                            selectTextGo.transform.Find("Left").GetComponent<TextMesh>().text = "a种树";
                            selectTextGo.transform.Find("Right").GetComponent<TextMesh>().text = "棵";
                        }
                        else if (clickNum == 2)
                        {
                            selectTextGo.transform.Find("Left").GetComponent<TextMesh>().text = "所以";
                            selectTextGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }else if(m_currentTest == 1)
                    {
                        if(clickNum == 1)
                        {
                            selectTextGo.transform.Find("Left").GetComponent<TextMesh>().text = "女生人数是";
                            selectTextGo.transform.Find("Right").GetComponent<TextMesh>().text = "人";
                        }else if(clickNum ==2)
                        {
                            selectTextGo.transform.Find("Left").GetComponent<TextMesh>().text = "所以";
                            selectTextGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }else if(m_currentTest == 2)
                    {
                        if(clickNum == 1)
                        {
                            selectTextGo.transform.Find("Left").GetComponent<TextMesh>().text = "第三天卖";
                            selectTextGo.transform.Find("Right").GetComponent<TextMesh>().text = "本";
                        }else if(clickNum == 2)
                        {
                            selectTextGo.transform.Find("Left").GetComponent<TextMesh>().text = "所以";
                            selectTextGo.transform.Find("Right").GetComponent<TextMesh>().text = string.Empty;
                        }
                    }

                    // The reference panel's old text is destroyed and rebuilt for the next step,
                    // so only the current step is shown there.
                    Destroy(rightTextGo.transform.Find("Text").gameObject);
                    string rightText = null;
                    string[] rightStr = null;
                    if (m_currentTest == 0)
                    {
                        if (clickNum == 1)
                        {
                            rightText = "a种树@[@(x+@)+@]棵";
                            rightStr = new string[] {dataArr[2],dataArr[1],dataArr[0],dataArr[0] };
                        }
                        else if (clickNum == 2)
                        {
                            rightText = "所以x=@[@(x+@)+@]";
                            rightStr = new string[] { dataArr[2], dataArr[1], dataArr[0], dataArr[0] };
                        }
                    }else if(m_currentTest == 1)
                    {
                        if (clickNum == 1)
                        {
                            rightText = "女生人数是@-x人";
                            rightStr = new string[] {dataArr[0] };
                        }
                        else if (clickNum == 2)
                        {
                            rightText = "所以@x=@(@-x)";
                            rightStr = new string[] { dataArr[1], dataArr[2], dataArr[0] };
                        }
                    }else if(m_currentTest == 2)
                    {
                        if (clickNum == 1)
                        {
                            rightText = "第三天卖@x本";
                            rightStr = new string[] { dataArr[2] };
                        }
                        else if (clickNum == 2)
                        {
                            rightText = "所以x-@=@×(1+@)+@x";
                            rightStr = new string[] { dataArr[0], dataArr[0], dataArr[1], dataArr[2] };
                        }
                    }
                    // The new panel text is named "Text" again, so the next step's lookups and
                    // destroy find it.
                    GameObject go2 = new GameObject("Text");
                    go2.transform.parent = rightTextGo.transform;
                    go2.transform.localPosition = Vector3.zero;
                    TextAlign(Section_Prefab.transform.Find("Font").GetComponent<TextMesh>().font, 100, new Vector4(0.14509805f, 0f, 0f, 1), 0.04f, "Middle", go2.transform.position, rightTextGo.transform.GetComponent<SpriteRenderer>().bounds.size.x, 0, rightText, rightStr, go2);
                    // Input is unlocked only after the next step's cards and panel are fully
                    // rebuilt.
                    m_duringAnimation = false;
                }
                else
                {
                    
                    Finish();
                }
                
            }
            else
            {
                // A wrong pick on any step ends the whole test as a failure.
                m_currentTestIsCorrect = false;
                for (int i = 0; i < 5; i++)
                {
                    Vector4 g_color;
                    if (i % 2 == 0)
                    {
                        g_color = (Vector4)Color.red;
                    }
                    else
                    {
                        // The blink alternates red with the half-transparent text colour, so the
                        // answer ends in the faded shade.
                        g_color = new Vector4(0.14509805f, 0f, 0f, 0.5f);

                    }
                    foreach (Transform child in answerGo.transform)
                    {
                        child.GetComponent<TextMesh>().color = g_color;
                        if (child.name == "Fraction")
                        {
                            child.Find("Up").GetComponent<TextMesh>().color = g_color;
                            child.Find("Down").GetComponent<TextMesh>().color = g_color;
                        }
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                // The wrong answer drops to y = -5.08 before the failure is reported.
                iTween.MoveTo(answerGo, iTween.Hash("y", -5.08f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.7f);
                // The beacon is placed at the left end of the dropped answer: its centre x minus
                // half its width.
                p_beaconMiddle.transform.position = new Vector3(answerGo.transform.position.x - lengthOfAnswer/2, 0, 0);
                Finish();
            }
            
        }

        
        
    }

    
    /// <summary>
    /// Reports the result of the current test to the base class. It reads only
    /// m_currentTestIsCorrect, so StartAnimation must set that flag before calling it.
    /// </summary>
    void Finish()
    {
        // Only a correct answer advances m_currentTest. A failure keeps the same generated numbers
        // for the retry.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress is the share of tests passed. For example, 2 of 5 gives 0.4.
            float status = (float)m_currentTest / (float)m_maxTest;
            // The player update runs before the status bar update, in that order on both branches.
            // For example, on level 3, after the first correct test, status is 1/3, about 0.33.
            this.UpdatePlayerOnSuccess();
            this.UpdateStatusBarOnSuccess(status);
        }
        else
        {
            this.UpdatePlayerOnFailure();
            this.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then calls the base class's OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        this.OnTestFinished();
    }

    /// <summary>
    /// Forwards directly to the base class implementation.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Destroying parentGo removes every object built for the test, since all UI is parented under
    /// it. BuildSectionUI then recreates it from the same dataList entry.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(parentGo);
        // m_currentTest is not changed here, so the rebuild shows either the next test after a
        // success or the same test after a failure.
        BuildSectionUI();
    }

    /// <summary>
    /// Restarts the current test from its first step with the same numbers. It clears the
    /// correctness flag and rebuilds through NewTest.
    /// </summary>
    private void RedoCurrentTest()
    {
        // A redo during an animation is ignored so a running coroutine never works on objects that
        // have been destroyed.
        if (m_duringAnimation)
        {
            return;
        }
        if (m_confirmedResult)
        {
            this.MouseExit(m_confirmedResult);
        }
        // ChangeiOSConfirmButton is a base-class method and is called with false on every redo.
        this.ChangeiOSConfirmButton(false);
        // The flag is cleared so that a stale success cannot reach Finish before a new pick is
        // made.
        m_currentTestIsCorrect = false;
        this.NewTest();
    }

    private void InitBarrier()
    {
        
    }
}
