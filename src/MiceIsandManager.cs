/*
 * Runs a seven-task exercise in which pupils add or subtract carrots between a store and one or
 * two cars, with five layouts chosen by m_currentLevel 0 to 4. Start loads the prefabs, generates
 * every task's operands into parallel arrays indexed by m_currentTest, and builds the scene for
 * task 0. Input events reach the MouseActions override, which routes hover, exit and click events
 * to MouseEnter, MouseExit and MouseDown; tablets on levels 0 and 1 use a confirm-button flow
 * instead. A completed pick or typed input starts the ScaleStoreAndCar coroutine. It animates
 * counting lines, numerals and carrot moves, compares the picked or typed counts with the
 * generated ones, and calls Finish. Update polls m_isDrawLine to redraw or remove the counting
 * lines, and NewTest destroys the task's objects and rebuilds the scene from the current index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class MiceIsandManager : SectionManager
{
  //============Section UI variable============
  private GameObject m_store, m_ground, m_car, m_numeral, m_addAndSub, m_leftNumObject;
  /// <summary>
  /// The operand, sign, equals and sum objects are all parented to m_addAndSub in BuildSectionUI.
  /// NewTest therefore removes them with one Destroy, and ScaleStoreAndCar raises the whole
  /// equation with one tween.
  /// </summary>
  private GameObject m_rightNumObject, m_rightNumObject1, m_sumNumObject, m_sign, m_sign1;
  /// <summary>
  /// m_carrot is a scratch reference reassigned by every instantiating loop in BuildSectionUI. The
  /// carrots themselves are kept in the three carrot lists, which NewTest walks to destroy them.
  /// </summary>
  private GameObject m_equalSign, m_carrot;
  /// <summary>
  /// m_moveNum and m_moveSign are the flying copies created and destroyed inside ScaleStoreAndCar.
  /// A wrong answer leaves the last pair alive, which is why NewTest destroys them if present. The
  /// three choice fields are created only on levels 2 to 4, and the input handlers test them
  /// against null before comparing parents.
  /// </summary>
  private GameObject m_moveNum, m_moveSign, m_choiceSign, m_choiceNum, m_choiceNum1;
  /// <summary>
  /// On tablets outside the confirm flow, m_iosObj remembers the object that got the last down
  /// event, so that a following up event counts as a click. An exit on that object clears it, and
  /// so does a sign choice.
  /// </summary>
  private GameObject m_iosObj;

  //============Section prefabs============
  private GameObject m_storePrefab, m_groundPrefab, m_carPrefab, m_numeralPrefab, m_carrotPrefab;
  /// <summary>
  /// m_choiceNumPrefab comes from the asset named ButtonBk1. It is instantiated twice on level 4,
  /// once as ChoiceNum and once as ChoiceNum1.
  /// </summary>
  private GameObject m_choiceSignPrefab, m_choiceNumPrefab;

  //============Section variable============
  private bool m_isDrawLine, m_currentTestIsCorrect, m_duringAnimation;
  /// <summary>
  /// m_currentTest indexes every per-task array, and only Finish advances it. m_currentLevel is
  /// copied once from GameController in InitGameVariables and selects among the five layouts, 0 to
  /// 4, everywhere else.
  /// </summary>
  private int m_currentTest, m_currentLevel;
  /// <summary>
  /// Sets the length of every per-task array and the denominator of the progress fraction in
  /// Finish, so changing it changes both together.
  /// </summary>
  private int m_maxTest = 7;
  /// <summary>
  /// m_storeWidth holds the y size of the store's bounds after the 0.6 scale, and m_carHeight holds
  /// the y size of the shown car at 0.8 scale. ScaleStoreAndCar compares each with the prefab's
  /// size to compute the y target as they grow to scale 1.
  /// </summary>
  private float m_storeWidth, m_carHeight;
  /// <summary>
  /// Parallel arrays with one entry per task. m_rightNum1 is filled only on levels 1 and 4 and
  /// stays 0 elsewhere. On levels 3 and 4 ScaleStoreAndCar overwrites m_rightNum and m_rightNum1
  /// with the typed values during the check.
  /// </summary>
  private int[] m_leftNum, m_rightNum, m_rightNum1, m_sumNum;
  /// <summary>
  /// Carrot prefab renderer sizes. BuildSectionUI uses them as the column and row pitch of the
  /// store and car grids.
  /// </summary>
  private float m_carrotWidth, m_carrotHeight;
  /// <summary>
  /// _add makes the first operand a sum and _sub a difference. On levels 1 and 4 the second operand
  /// always takes the other one.
  /// </summary>
  private enum m_addAndAugend {_add, _sub};
  /// <summary>
  /// Operation per task, drawn in InitGameVariables. It picks the shown car, the sign numerals, the
  /// carrot colours and which list sits on which car.
  /// </summary>
  private m_addAndAugend[] m_aAA;
  /// <summary>
  /// Every use of these entries goes through Instantiate, so the entries themselves are never
  /// placed in the scene.
  /// </summary>
  private List<GameObject> m_numArrayList = new List<GameObject>(); //Store all the number gameobject
  /// <summary>
  /// Temporary Point objects, one per counting line, created and destroyed within a single counting
  /// pass. iTween moves them toward the counting numeral while Update redraws the lines.
  /// </summary>
  private List<GameObject> m_lineStartPos = new List<GameObject>();
  /// <summary>
  /// Line end targets, which are the carrots themselves. Entry i pairs with entry i of
  /// m_lineStartPos.
  /// </summary>
  private List<GameObject> m_lineEndPos = new List<GameObject>();
  /// <summary>
  /// Car carrots for the first operand: 25 clickable placeholders on levels 0 and 1, or exactly
  /// m_rightNum carrots on levels 2 to 4. Each carrot's index equals its name.
  /// </summary>
  private List<GameObject> m_rightCarrotList = new List<GameObject> ();
  /// <summary>
  /// Car carrots for the second operand. They are filled only on levels 1 and 4 and sit on the car
  /// opposite to m_rightCarrotList.
  /// </summary>
  private List<GameObject> m_rightCarrotList1 = new List<GameObject> ();
  /// <summary>
  /// Store carrots. ScaleStoreAndCar appends, inserts and removes entries as carrots arrive or
  /// leave, keeping the list in grid order for each counting pass.
  /// </summary>
  private List<GameObject> m_leftCarrotList = new List<GameObject> ();
  /// <summary>
  /// Store carrot positions, captured once per answer before any carrot moves. The level 1 and 4
  /// return path refills vacated slots from this list.
  /// </summary>
  private List<Vector3> m_carrotPosList = new List<Vector3> ();
  /// <summary>
  /// The VectorLine objects drawn in the latest drawBundleLines call. The next call destroys them
  /// before drawing new ones.
  /// </summary>
  private List<VectorLine> ListLines = new List<VectorLine> ();
  /// <summary>
  /// Two-point buffer, rewritten for each line in drawBundleLines.
  /// </summary>
  Vector2[] linePoints = new [] {Vector2.zero, Vector2.zero};
  private List<VectorLine> ListLines1 = new List<VectorLine> ();
  Vector2[] linePoints1 = new [] {Vector2.zero, Vector2.zero};
  /// <summary>
  /// Counts picks in the current task. Car picks on level 1 count up to 2 before the animation
  /// starts. On levels 3 and 4 ChoiceNum sets it to 1 on a digit and 2 on the cancel click, which
  /// resets it to 0. Level 0 never changes it.
  /// </summary>
  private int m_click;
  /// <summary>
  /// On level 1 this holds the carrot index of the first car pick, or -1 for a Button. On levels 3
  /// and 4 it holds the typed digit value, not an index.
  /// </summary>
  private int m_firstClick;
  /// <summary>
  /// The second pick's counterpart of m_firstClick, with the same meanings per level.
  /// </summary>
  private int m_secondClick;
  private int m_index;
  /// <summary>
  /// Generated operand values, copied at the end of BuildSectionUI and zeroed by NewTest.
  /// </summary>
  private int m_initNum;
  private int m_initNum0;

  /// <summary>
  /// Background sprite, assigned to the scene's Background object in InitGameVariables.
  /// </summary>
  private Sprite m_BKPrefab;

  //iOS Device varibales
  private GameObject m_confirmedResult;

  /// <summary>
  /// line holds the VectorLine most recently created in drawBundleLines. Each one is also added to
  /// ListLines, which keeps it for destruction.
  /// </summary>
  private VectorLine line, line1;

  /// <summary>
  /// Order matters: InitGameVariables needs the carrot prefab loaded by LoadAssetBundle, and
  /// BuildSectionUI reads the arrays it fills for m_currentTest.
  /// </summary>
  void Start()
  {
    BuildCommonUI ();
    LoadAssetBundle ();
    InitGameVariables ();
    // The index is reset after generation and before the first build, so task 0 is the first one
    // shown.
    m_currentTest = 0;
    BuildSectionUI ();
  }

  /// <summary>
  /// While p_blocked is set the lines are neither redrawn nor cleared. Otherwise the canvas holding
  /// old lines is destroyed whenever no counting pass is running.
  /// </summary>
  void Update()
  {
    if (!p_blocked)
    {
      if (m_isDrawLine)
      {
        drawBundleLines(m_lineStartPos, m_lineEndPos);
      }
      else
      {
        // GameObject.Find runs each frame while no counting pass is active. Once the canvas is
        // gone it finds nothing and this branch does nothing.
        if (GameObject.Find ("VectorCanvas"))
        {
          // Destroying the canvas removes all drawn lines together. ListLines still refers to them
          // until the next drawBundleLines call passes them to VectorLine.Destroy.
          Destroy (GameObject.Find ("VectorCanvas"));
        }
      }
    }
  }

  /// <summary>
  /// m_numArrayList gets numerals 0 to 25 at their own index, then "+" at 26, "-" at 27 and "=" at
  /// 28. Code elsewhere indexes numbers by value and signs by these positions.
  /// </summary>
  protected override void LoadAssetBundle()
  {
    Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;

    // Each asset is looked up by name in p_assetBundle. A name that is not found leaves the field
    // null, and the first Instantiate or GetComponent on it then fails.
    m_BKPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
    m_storePrefab = p_assetBundle.LoadAsset<GameObject>("Store");
    m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Ground");
    m_carPrefab = p_assetBundle.LoadAsset<GameObject>("Car");
  m_carrotPrefab = p_assetBundle.LoadAsset<GameObject>("Carrot");
  m_choiceSignPrefab = p_assetBundle.LoadAsset<GameObject>("ChoiceSign");
  m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject> ("ButtonBk1");

  // The bound is inclusive, so 26 numerals, 0 to 25, are added, each at the index equal to its
  // value. The largest count a car pick can produce is 25, from carrot index 24.
  for (int i = 0; i <= 25; ++i)
  {
  // The numeral asset is loaded again on every pass, and the child with the matching name is taken
  // rather than the asset root.
  m_numArrayList.Add (p_assetBundle.LoadAsset<GameObject> ("numeral").
                      transform.Find (i.ToString ()).gameObject);
  }
  // The signs follow the numerals in the order plus, minus, equals. Inserting anything earlier
  // would shift the fixed indices 26, 27 and 28 used across the class.
  m_numArrayList.Add (p_assetBundle.LoadAsset<GameObject> ("numeral").
                      transform.Find ("+").gameObject);
  m_numArrayList.Add (p_assetBundle.LoadAsset<GameObject> ("numeral").
                      transform.Find ("-").gameObject);
  m_numArrayList.Add (p_assetBundle.LoadAsset<GameObject> ("numeral").
                      transform.Find ("=").gameObject);
  }

  /// <summary>
  /// Generates all seven tasks up front. Random.Range with ints excludes the upper bound, so left
  /// is 5 to 9 and right is 1 to 4. Each sign is a 50/50 draw. Sums stay between 1 and 13, and on
  /// levels 1 and 4 between 2 and 12. Every value is a valid m_numArrayList index.
  /// </summary>
  protected override void InitGameVariables()
  {
    // The level is read once here. BuildSectionUI and every input handler branch on this copy.
    m_currentLevel = GameController.Instance.currentLevel;

    // Update the Background.
    GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab;

    // Carrot sizes come from the prefab's renderer and are reused as the grid pitch when carrots
    // are laid out.
    m_carrotWidth = m_carrotPrefab.GetComponent<Renderer>().bounds.size.x;
    m_carrotHeight = m_carrotPrefab.GetComponent<Renderer>().bounds.size.y;

    // The arrays are sized to m_maxTest and filled in order. The loop may revisit an index several
    // times when it redraws a repeated task.
    m_leftNum = new int[m_maxTest];
    m_rightNum = new int[m_maxTest];
    m_rightNum1 = new int[m_maxTest];
    m_sumNum = new int[m_maxTest];
    m_aAA = new m_addAndAugend[m_maxTest];

    for (int i = 0; i < m_maxTest; ++i)
    {
      // Levels 0, 2 and 3 have one operand after the first number.
      if ((m_currentLevel == 0) || (m_currentLevel == 2)
                                || (m_currentLevel == 3)) //The Scene 1-1 or 1-3 or 1-4
      {
        if (Random.Range(0, 10) < 5)
        {
          m_aAA[i] = m_addAndAugend._add;
        }
        else
        {
          m_aAA[i] = m_addAndAugend._sub;
        }

        m_leftNum[i] = Random.Range(5, 10);
        m_rightNum[i] = Random.Range(1, 5);

        if (m_aAA[i] == m_addAndAugend._add)
        {
          // Example: left 7 and right 3 give 10 with _add and 4 with _sub.
          m_sumNum[i] = m_leftNum[i] + m_rightNum[i];
        }
        else {
          m_sumNum[i] = m_leftNum[i] - m_rightNum[i];
        }

        // A task equal in operands to the previous one is redrawn: i-- with continue repeats this
        // index. The sign is not compared.
        if((i != 0) && (m_leftNum[i] == m_leftNum[i - 1]) && (m_rightNum[i] == m_rightNum[i - 1]))
        {
          i--;
          continue;
        }
      }
      else if ((m_currentLevel == 1) || (m_currentLevel == 4)) //The Scene 1-2 or 1-5
      {
        if (Random.Range(0, 10) < 5)
        {
          m_aAA[i] = m_addAndAugend._add;
        }
        else
        {
          m_aAA[i] = m_addAndAugend._sub;
        }

        m_leftNum[i] = Random.Range(5, 10);
        m_rightNum[i] = Random.Range(1, 5);
        // The second operand is drawn only on these levels, so m_rightNum1 stays 0 on the others.
        m_rightNum1[i] = Random.Range(1, 5);

        if (m_aAA[i] == m_addAndAugend._add)
        {
          // On levels 1 and 4 the second operand always has the opposite sign to the first.
          // Example: 7 + 3 - 2 = 8.
          m_sumNum[i] = m_leftNum[i] + m_rightNum[i] - m_rightNum1[i];
        }
        else {
          // Example: _sub with 6, 2 and 3 gives 6 - 2 + 3 = 7.
          m_sumNum[i] = m_leftNum[i] - m_rightNum[i] + m_rightNum1[i];
        }

        // Here all three operands must match the previous task before a redraw. The sign is again
        // not compared.
        if((i != 0) && (m_leftNum[i] == m_leftNum[i - 1]) && (m_rightNum[i] == m_rightNum[i - 1]) &&
                       (m_rightNum1[i] == m_rightNum1[i - 1]))
        {
          i--;
          continue;
        }
      }
    }
  }

  /// <summary>
  /// Builds one task's scene from m_currentTest. NewTest calls this again after destroying the
  /// previous objects.
  /// </summary>
  protected override void BuildSectionUI()
  {
    // Each build starts with the confirm button switched off, the same state iOSMouseActions
    // leaves after applying a choice.
    ChangeiOSConfirmButton(false);
    // A correct answer moves the player to y 0 in ScaleStoreAndCar, so each build puts it back at
    // y -3.5 while keeping its x.
    p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.5f, 0);
    m_store = Instantiate(m_storePrefab);
    m_store.name = "Store";
    // The store starts at 0.6 scale and is raised so its base stays in place. ScaleStoreAndCar
    // reverses this shift when it grows back to 1.
    m_store.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
    // Measured after the 0.6 scale is applied, while the prefab's bounds give the full-size
    // reference. ScaleStoreAndCar uses both values again to undo the shift.
    m_storeWidth = m_store.GetComponent<Renderer>().bounds.size.y;
    m_store.transform.position = new Vector3(m_store.transform.position.x,
                                             m_store.transform.position.y +
                                             (m_storeWidth - m_storePrefab.GetComponent<Renderer>().bounds.size.y) *
                                             0.5f + 0.1f, 0.0f);

    m_ground = Instantiate (m_groundPrefab);
    m_ground.name = "Ground";

    m_car = Instantiate (m_carPrefab);
    m_car.name = "Car";

    // Levels 0, 2 and 3 show only the car that matches m_aAA. Levels 1 and 4 show both cars.
    if ((m_currentLevel == 0) || (m_currentLevel == 2) || (m_currentLevel == 3))
    {
      if (m_aAA[m_currentTest] == m_addAndAugend._add)
      {
        // The car prefab holds both a Left and a Right car. Only the one that matches the
        // operation is shown on these levels.
        if(m_car.transform.Find("Right").gameObject.activeSelf)
        {
          // The swap runs only while Right is active, so a prefab already showing Left is left as
          // it is.
          m_car.transform.Find("Right").gameObject.SetActive(false);
          m_car.transform.Find("Left").gameObject.SetActive(true);
        }

        // Levels 2 and 3 hide the car's Button, since carrot counts are not picked there.
        if ((m_currentLevel == 2) || (m_currentLevel == 3))
        {
          // On level 0 the Left Button stays visible, so the pupil can pick zero carrots.
          m_car.transform.Find("Left").Find("Button").gameObject.SetActive(false);
        }

        // The car starts at 0.8 scale at x -6. ScaleStoreAndCar grows it to 1, moves it to x
        // -10.2, and later drives it to x -5 when it carries carrots to add.
        m_car.transform.Find("Left").localScale = new Vector3(0.8f, 0.8f, 1.0f);
        // Measured at 0.8 scale, after the scale set on the line above.
        m_carHeight = m_car.transform.Find("Left").GetComponent<Renderer>().bounds.size.y;
        m_car.transform.Find("Left").position = new Vector3(-6.0f, m_car.transform.Find("Left").position.y, 0);
      }
      else
      {
        if (m_car.transform.Find("Left").gameObject.activeSelf)
        {
          m_car.transform.Find("Left").gameObject.SetActive(false);
          m_car.transform.Find("Right").gameObject.SetActive(true);
        }

        if ((m_currentLevel == 2) || (m_currentLevel == 3))
        {
          m_car.transform.Find("Right").Find("Button").gameObject.SetActive(false);
        }

        m_car.transform.Find("Right").localScale = new Vector3(0.8f, 0.8f, 1.0f);
        m_carHeight = m_car.transform.Find("Right").GetComponent<Renderer>().bounds.size.y;
        // The Right car starts at x 4, the same offset its carrot grid adds below.
        // ScaleStoreAndCar later shifts it 1.5 to the right.
        m_car.transform.Find("Right").position = new Vector3(4.0f, m_car.transform.Find("Right").position.y, 0);
      }
    }
    else if ((m_currentLevel == 1) || (m_currentLevel == 4))
    {
      // Both cars are shown on levels 1 and 4, one per operand, and both of their Buttons are
      // hidden.
      m_car.transform.Find("Right").gameObject.SetActive(true);
      m_car.transform.Find("Left").Find("Button").gameObject.SetActive(false);
      m_car.transform.Find("Left").localScale = new Vector3(0.8f, 0.8f, 1.0f);
      m_carHeight = m_car.transform.Find("Left").GetComponent<Renderer>().bounds.size.y;
      m_car.transform.Find("Left").position = new Vector3(-6.0f, m_car.transform.Find("Left").position.y, 0);
      m_car.transform.Find("Right").Find("Button").gameObject.SetActive(false);
      m_car.transform.Find("Right").localScale = new Vector3(0.8f, 0.8f, 1.0f);
      // m_carHeight is overwritten here, so it ends as the Right car's height.
      m_carHeight = m_car.transform.Find("Right").GetComponent<Renderer>().bounds.size.y;
      m_car.transform.Find("Right").position = new Vector3(4.0f, m_car.transform.Find("Right").position.y, 0);
    }

    // Children are placed at world y 2 in x steps of 1.5 before they are parented. Moving this
    // parent at the end then shifts them all together.
    m_addAndSub = new GameObject ("AddAndSub");

    // The left operand numeral is instantiated from the index equal to its value and placed in the
    // first slot.
    m_leftNumObject = Instantiate (m_numArrayList[m_leftNum[m_currentTest]]);
    m_leftNumObject.name = "LeftNum";
    m_leftNumObject.transform.position =  new Vector3 (0.0f, 2.0f, 0.0f);
    m_leftNumObject.transform.SetParent (m_addAndSub.transform);

    // Levels 2 and 3 let the pupil choose the sign, so they get a ChoiceSign instead of a fixed
    // sign. Level 3 starts it greyed until a number is chosen.
    if ((m_currentLevel == 0) || (m_currentLevel == 1) || (m_currentLevel == 4))
    {
      // The fixed sign comes from m_aAA: index 26 is plus and 27 is minus.
      if (m_aAA[m_currentTest] == m_addAndAugend._add)
      {
        m_sign = Instantiate (m_numArrayList[26]);
        m_sign.name = "+";
        m_sign.transform.position = new Vector3 (1.5f, 2.0f, 0.0f);
      }
      else
      {
        m_sign = Instantiate (m_numArrayList[27]);
        m_sign.name = "-";
        m_sign.transform.position = new Vector3 (1.5f, 2.0f, 0.0f);
      }

      m_sign.transform.SetParent (m_addAndSub.transform);
    }
    else if ((m_currentLevel == 2) || (m_currentLevel == 3))
    {
      // ChoiceSign sits in the sign slot. MouseDown hides it and instantiates the chosen sign in
      // its place.
      m_choiceSign = Instantiate(m_choiceSignPrefab);
      m_choiceSign.name = "ChoiceSign";
      m_choiceSign.transform.position = new Vector3 (1.5f, 2.0f, 0.0f);
      m_choiceSign.transform.SetParent (m_addAndSub.transform);

      if (m_currentLevel == 3)
      {
        // The Bg, Add and Sub children and the object's own sprite are hidden, and Grey is shown.
        // MouseDown undoes exactly these five changes after the first typed digit and redoes them
        // on cancel.
        m_choiceSign.transform.Find("Bg").gameObject.SetActive(false);
        m_choiceSign.transform.Find("Add").gameObject.SetActive(false);
        m_choiceSign.transform.Find("Sub").gameObject.SetActive(false);
        m_choiceSign.GetComponent<SpriteRenderer>().enabled = false;
        m_choiceSign.transform.Find("Grey").gameObject.SetActive(true);
      }
        }

    // Levels 3 and 4 type the first operand through ChoiceNum instead of showing it.
    if (m_currentLevel < 3)
    {
      // m_rightNumObject exists from the start only below level 3. On levels 3 and 4 MouseDown
      // creates it after the first typed digit, and ScaleStoreAndCar reads its position as the
      // target slot.
      m_rightNumObject = Instantiate (m_numArrayList[m_rightNum[m_currentTest]]);
      m_rightNumObject.name = "RightNum";
      m_rightNumObject.transform.position =  new Vector3 (3.0f, 2.0f, 0.0f);
      m_rightNumObject.transform.SetParent (m_addAndSub.transform);
    }
    else if ((m_currentLevel == 3) || (m_currentLevel == 4))
    {
      // The picker takes the place of the first operand's numeral. Its digit children carry the
      // values the pupil types.
      m_choiceNum = Instantiate(m_choiceNumPrefab);
      m_choiceNum.name = "ChoiceNum";
      m_choiceNum.transform.position =  new Vector3 (3.0f, 3.55f, 0.0f);
      m_choiceNum.transform.SetParent (m_addAndSub.transform);
    }

    if ((m_currentLevel == 0) || (m_currentLevel == 2) || (m_currentLevel == 3))
    {
      // Index 28 is the equals sign.
      m_equalSign = Instantiate (m_numArrayList[28]);
      m_equalSign.name = "EqualSign";
      m_equalSign.transform.position =  new Vector3 (4.5f, 2.0f, 0.0f);
      m_equalSign.transform.SetParent (m_addAndSub.transform);

      // The sum numeral is shown from the start on every level, taken from the generated m_sumNum.
      m_sumNumObject = Instantiate (m_numArrayList[m_sumNum[m_currentTest]]);
      m_sumNumObject.name = "SumSign";
      m_sumNumObject.transform.position =  new Vector3 (6.0f, 2.0f, 0.0f);
      m_sumNumObject.transform.SetParent (m_addAndSub.transform);

      // With the parent at x -3, the slots land at world x -3, -1.5, 0, 1.5 and 3 for left
      // operand, sign, right operand, equals and sum.
      m_addAndSub.transform.position = new Vector3 (-3.0f, 0.0f, 0.0f);
    }
    else if ((m_currentLevel == 1) || (m_currentLevel == 4))
    {
      // m_sign1 is the opposite of m_aAA: minus for a sum, plus for a difference.
      if (m_aAA[m_currentTest] == m_addAndAugend._add)
      {
        m_sign1 = Instantiate (m_numArrayList[27]);
        m_sign1.name = "-";
        m_sign1.transform.position = new Vector3 (4.5f, 2.0f, 0.0f);
      }
      else
      {
        m_sign1 = Instantiate (m_numArrayList[26]);
        m_sign1.name = "+";
        m_sign1.transform.position = new Vector3 (4.5f, 2.0f, 0.0f);
      }

      m_sign1.transform.SetParent (m_addAndSub.transform);

      // Level 4 also types the second operand. Its picker starts hidden and greyed until the first
      // is chosen.
      if (m_currentLevel == 1)
      {
        // On level 1 the second operand is a fixed numeral.
        m_rightNumObject1 = Instantiate (m_numArrayList[m_rightNum1[m_currentTest]]);
        m_rightNumObject1.name = "RightNum1";
        m_rightNumObject1.transform.position =  new Vector3 (6.0f, 2.0f, 0.0f);
        m_rightNumObject1.transform.SetParent (m_addAndSub.transform);
      }
      else if (m_currentLevel == 4)
      {
        m_choiceNum1 = Instantiate(m_choiceNumPrefab);
        m_choiceNum1.name = "ChoiceNum1";
        m_choiceNum1.transform.position =  new Vector3 (6.0f, 3.55f, 0.0f);
        m_choiceNum1.transform.SetParent (m_addAndSub.transform);

        m_choiceNum1.transform.Find("Grey").gameObject.SetActive(true);
        // The digit children are named 0 to 9, and MouseDown parses the clicked child's name as
        // the typed value.
        for (int i = 0; i < 10; ++i)
        {
          m_choiceNum1.transform.Find(i.ToString()).gameObject.SetActive(false);
        }
        m_choiceNum1.GetComponent<SpriteRenderer>().enabled = false;
        m_choiceNum1.transform.Find("sum").gameObject.SetActive(false);
        m_choiceNum1.transform.Find("Cursor").gameObject.SetActive(false);
        m_choiceNum1.transform.Find("inputBK").GetComponent<SpriteRenderer>().enabled = false;
        m_choiceNum1.transform.Find("inputBK").Find("inputBox").gameObject.SetActive(false);
      }

      // On levels 1 and 4 the equals sign and the sum sit two slots further right, to make room
      // for the second operand.
      m_equalSign = Instantiate (m_numArrayList[28]);
      m_equalSign.name = "EqualSign";
      m_equalSign.transform.position =  new Vector3 (7.5f, 2.0f, 0.0f);
      m_equalSign.transform.SetParent (m_addAndSub.transform);

      m_sumNumObject = Instantiate (m_numArrayList[m_sumNum[m_currentTest]]);
      m_sumNumObject.name = "SumSign";
      m_sumNumObject.transform.position =  new Vector3 (9.0f, 2.0f, 0.0f);
      m_sumNumObject.transform.SetParent (m_addAndSub.transform);

      // With the parent at x -4.5, the slots land at -4.5, -3, -1.5, 0, 1.5, 3 and 4.5. MouseDown
      // places typed numerals at -1.5 and 1.5 to match.
      m_addAndSub.transform.position = new Vector3 (-4.5f, 0.0f, 0.0f);
    }

    // The store shows the left operand as 10-per-row carrots, overlapping by 0.165. Their mouse
    // handler is removed so they cannot be clicked.
    for (int i = 0; i < m_leftNum[m_currentTest]; ++i)
    {
      // Carrots are named by their index, so the store list order equals the grid order.
      m_carrot = Instantiate (m_carrotPrefab);
      m_carrot.name = i.ToString ();
      // The carrot's base sprite is hidden and only its Orange child is shown.
      m_carrot.GetComponent<SpriteRenderer>().enabled = false;
      m_carrot.transform.Find ("Orange").gameObject.SetActive (true);
      m_carrot.transform.Find ("White").gameObject.SetActive (false);
      // Example: i = 12 is column 2, row 1. x moves left by 2 * (m_carrotWidth - 0.165) and y
      // moves up by one (m_carrotHeight - 0.165), plus the fixed +1.25 in x and -0.5 in y.
      m_carrot.transform.position = new Vector3 (m_carrot.transform.position.x - (m_carrotWidth - 0.165f) * (i % 10) + 1.25f,
                                                 m_carrot.transform.position.y + (m_carrotHeight - 0.165f) * (i / 10) - 0.5f, 0);
      Destroy (m_carrot.transform.GetComponent<OnMouseAction> ());

      // Parenting to the store makes these carrots grow with it when ScaleStoreAndCar scales the
      // store to 1.
      m_carrot.transform.SetParent (m_store.transform);
      m_leftCarrotList.Add (m_carrot);
    }

    // Levels 0 and 1 show 25 clickable placeholder carrots (5 per row) on the car for the first
    // operand. Hovering and clicking pick a count by index. Their names "0" to "24" are parsed as
    // that index.
    if ((m_currentLevel == 1) || (m_currentLevel == 0))
    {
      for (int i = 0; i < 25; ++i)
      {
        m_carrot = Instantiate (m_carrotPrefab);
        m_carrot.name = i.ToString ();
        // For a sum the placeholders go on the Left car with their White child shown. For a
        // difference they go on the Right car with their Black child shown.
        if (m_aAA[m_currentTest] == m_addAndAugend._add)
        {
          m_carrot.transform.Find ("White").gameObject.SetActive (true);
          // Car grids use the full carrot width and height with no overlap and start at x -6 or
          // +4. Example: i = 7 is column 2, row 1.
          m_carrot.transform.position = new Vector3 (m_carrot.transform.position.x -  m_carrotWidth * (i % 5) - 6.0f,
                                                     m_carrot.transform.position.y + m_carrotHeight * (i / 5), 0);
          m_carrot.transform.SetParent (m_car.transform.Find("Left"));
        }
        else
        {
          m_carrot.transform.Find ("Black").gameObject.SetActive (true);
          m_carrot.transform.position = new Vector3 (m_carrot.transform.position.x -  m_carrotWidth * (i % 5) + 4.0f,
                                                     m_carrot.transform.position.y + m_carrotHeight * (i / 5), 0);
          m_carrot.transform.SetParent (m_car.transform.Find("Right"));
        }

        // The list index equals the carrot's name, which MouseEnter and MouseDown parse to index
        // into this list.
        m_rightCarrotList.Add (m_carrot);
      }
    }

    // Level 1 adds a second set of 25 for the second operand, on the other car.
    if (m_currentLevel == 1)
    {
      for (int i = 0; i < 25; ++i)
      {
        m_carrot = Instantiate (m_carrotPrefab);
        m_carrot.name = i.ToString ();
        // The car mapping is reversed from the first set, so the second operand's carrots sit on
        // the other car.
        if (m_aAA[m_currentTest] == m_addAndAugend._sub)
        {
          m_carrot.transform.Find ("White").gameObject.SetActive (true);
          m_carrot.transform.position = new Vector3 (m_carrot.transform.position.x -  m_carrotWidth * (i % 5) - 6.0f,
                                                     m_carrot.transform.position.y + m_carrotHeight * (i / 5), 0);
          m_carrot.transform.SetParent (m_car.transform.Find("Left"));
        }
        else
        {
          m_carrot.transform.Find ("Black").gameObject.SetActive (true);
          m_carrot.transform.position = new Vector3 (m_carrot.transform.position.x -  m_carrotWidth * (i % 5) + 4.0f,
                                                     m_carrot.transform.position.y + m_carrotHeight * (i / 5), 0);
          m_carrot.transform.SetParent (m_car.transform.Find("Right"));
        }

        m_rightCarrotList1.Add (m_carrot);
      }
    }

    // On levels 2 to 4 the car already holds exactly the operand's carrots. They are not
    // clickable, since the count is given or typed.
    if ((m_currentLevel == 2) || (m_currentLevel == 3) || (m_currentLevel == 4))
    {
      for (int i = 0; i < m_rightNum[m_currentTest]; ++i)
      {
        m_carrot = Instantiate (m_carrotPrefab);
        m_carrot.name = i.ToString ();
        // Both the handler and the collider are removed. The store carrots keep their collider and
        // lose only the handler.
        Destroy (m_carrot.GetComponent<OnMouseAction>());
        Destroy (m_carrot.GetComponent<BoxCollider2D>());
        m_carrot.GetComponent<SpriteRenderer>().enabled = false;
        // A sum puts Orange carrots on the Left car. A difference puts Red carrots on the Right
        // car.
        if (m_aAA[m_currentTest] == m_addAndAugend._add)
        {
          m_carrot.transform.Find ("Orange").gameObject.SetActive (true);
          m_carrot.transform.position = new Vector3 (m_carrot.transform.position.x -  m_carrotWidth * (i % 5) - 6.0f,
                                                     m_carrot.transform.position.y + m_carrotHeight * (i / 5), 0);
          m_carrot.transform.SetParent (m_car.transform.Find("Left"));
        }
        else
        {
          m_carrot.transform.Find ("Red").gameObject.SetActive (true);
          m_carrot.transform.position = new Vector3 (m_carrot.transform.position.x -  m_carrotWidth * (i % 5) + 4.0f,
                                                     m_carrot.transform.position.y + m_carrotHeight * (i / 5), 0);
          m_carrot.transform.SetParent (m_car.transform.Find("Right"));
        }

        m_rightCarrotList.Add (m_carrot);
      }

      if (m_currentLevel == 4)
      {
        // The second operand's carrots go on the opposite car, again exactly m_rightNum1 of them.
        for (int i = 0; i < m_rightNum1[m_currentTest]; ++i)
        {
          m_carrot = Instantiate (m_carrotPrefab);
          m_carrot.name = i.ToString ();
          Destroy (m_carrot.GetComponent<OnMouseAction>());
          Destroy (m_carrot.GetComponent<BoxCollider2D>());
          m_carrot.GetComponent<SpriteRenderer>().enabled = false;
          if (m_aAA[m_currentTest] == m_addAndAugend._sub)
          {
            m_carrot.transform.Find ("Orange").gameObject.SetActive (true);
            m_carrot.transform.position = new Vector3 (m_carrot.transform.position.x -  m_carrotWidth * (i % 5) - 6.0f,
                                                       m_carrot.transform.position.y + m_carrotHeight * (i / 5), 0);
            m_carrot.transform.SetParent (m_car.transform.Find("Left"));
          }
          else
          {
            m_carrot.transform.Find ("Red").gameObject.SetActive (true);
            m_carrot.transform.position = new Vector3 (m_carrot.transform.position.x -  m_carrotWidth * (i % 5) + 4.0f,
                                                       m_carrot.transform.position.y + m_carrotHeight * (i / 5), 0);
            m_carrot.transform.SetParent (m_car.transform.Find("Right"));
          }

          m_rightCarrotList1.Add (m_carrot);
        }
      }
    }

    // Generated operands are kept so a wrong answer on levels 3 and 4 can restore them after
    // ScaleStoreAndCar overwrote them.
    m_initNum = m_rightNum[m_currentTest];
    // m_initNum0 is 0 on levels without a second operand, matching that array entry, which stays 0
    // there.
    m_initNum0 = m_rightNum1[m_currentTest];
  }

  /// <summary>
  /// Tablet flow for levels 0 and 1: "enter" only previews and arms the confirm button. The choice
  /// is applied by MouseDown only after the confirm button is pressed.
  /// </summary>
  private void iOSMouseActions(GameObject sender, string eventString)
  {
    // Any object other than the confirm button only previews and sets the pending choice.
    if (sender != p_iOSConfirmButton)
    {
      if (eventString == "enter")
      {
        // Before a new preview, earlier highlights are cleared: on both cars for the first pick,
        // only on the touched car for the second.
        if (sender.transform.parent.parent == m_car.transform)
        {
          // m_click 0 means no car pick yet, so both cars are cleared. Level 0 never increments
          // m_click and always takes this path.
          if (m_click == 0)
          {
            for (int i = 0; i < m_car.transform.Find ("Left").childCount; ++i)
            {
              // The Button child is skipped; only carrot children get these highlights turned off.
              if(m_car.transform.Find ("Left").GetChild (i).name != "Button")
              {
                m_car.transform.Find ("Left").GetChild (i).Find ("Orange").gameObject.SetActive(false);
                m_car.transform.Find ("Left").GetChild (i).Find ("Grey").gameObject.SetActive(false);
                m_car.transform.Find ("Left").GetChild (i).Find("ShowNum").gameObject.SetActive(false);
              }
            }

            for (int i = 0; i < m_car.transform.Find ("Right").childCount; ++i)
            {
              if(m_car.transform.Find ("Right").GetChild (i).name != "Button")
              {
                m_car.transform.Find ("Right").GetChild (i).Find ("Red").gameObject.SetActive(false);
                m_car.transform.Find ("Right").GetChild (i).Find ("Grey").gameObject.SetActive(false);
                m_car.transform.Find ("Right").GetChild (i).Find("ShowNum").gameObject.SetActive(false);
              }
            }
          }
          else //m_click == 1
          {
            // After one level 1 pick only the touched car is cleared, so the picked carrots on the
            // other car keep their look.
            for (int i = 0; i < sender.transform.parent.childCount; ++i)
            {
              if(sender.transform.parent.GetChild (i).name != "Button")
              {
                sender.transform.parent.GetChild (i).Find ("Orange").gameObject.SetActive(false);
                sender.transform.parent.GetChild (i).Find ("Grey").gameObject.SetActive(false);
                sender.transform.parent.GetChild (i).Find("ShowNum").gameObject.SetActive(false);
                sender.transform.parent.GetChild (i).Find ("Red").gameObject.SetActive(false);
              }
            }
          }

          // Both Buttons' Bg children are hidden, so no earlier Button preview remains.
          m_car.transform.Find ("Left").Find ("Button").Find ("Bg").gameObject.SetActive (false);
          m_car.transform.Find ("Right").Find ("Button").Find ("Bg").gameObject.SetActive (false);
        }

        if ((m_choiceSign != null) && (sender.transform.parent == m_choiceSign.transform))
        {
          m_choiceSign.transform.Find("Add").Find("Bg").gameObject.SetActive (false);
          m_choiceSign.transform.Find("Sub").Find("Bg").gameObject.SetActive (false);
        }

        if ((m_choiceNum != null) && (sender.transform.parent == m_choiceNum.transform))
        {
          if (m_click == 0)
          {
            for (int i = 0; i < m_choiceNum.transform.childCount; ++i)
            {
              if(m_choiceNum.transform.GetChild (i).Find("button2") != null)
              {
                m_choiceNum.transform.GetChild (i).Find("button2").gameObject.SetActive(false);
              }
            }
          }
        }

        if ((m_choiceNum != null) && (sender.name == "inputBK"))
        {
          for (int i = 0; i < m_choiceNum1.transform.childCount; ++i)
          {
            if(m_choiceNum1.transform.GetChild (i).Find ("button2") != null)
            {
              m_choiceNum1.transform.GetChild (i).Find ("button2").gameObject.SetActive(false);
            }
          }
        }

        if ((m_choiceNum1 != null) && (sender.transform.parent == m_choiceNum1.transform))
        {
          for (int i = 0; i < m_choiceNum1.transform.childCount; ++i)
          {
            if(m_choiceNum1.transform.GetChild (i).Find("button2") != null)
            {
              m_choiceNum1.transform.GetChild (i).Find("button2").gameObject.SetActive(false);
            }
          }
        }

        // MouseEnter then lights the new preview on top of the cleared state.
        MouseEnter(sender);

        // The previewed object becomes the pending choice. A later enter on another object
        // replaces it before confirm.
        m_confirmedResult = sender;
        ChangeiOSConfirmButton(true);
      }

      // A down event sets the pending choice without lighting a new preview.
      if (eventString == "down")
      {
        m_confirmedResult = sender;
      }
    }

    // Pressing confirm applies the pending choice through the same MouseDown that desktop clicks
    // use.
    if (sender == p_iOSConfirmButton)
    {
      if (eventString == "down")
      {
        MouseDown(m_confirmedResult);
        // The button is turned off, so one confirm applies one choice. The next enter turns it
        // back on.
        ChangeiOSConfirmButton(false);
      }
    }
  }

  /// <summary>
  /// All input is ignored while an answer animation runs. This blocks double picks.
  /// </summary>
  override protected void MouseActions(GameObject sender, string eventString)
  {
    if (m_duringAnimation)
    {
      return;
    }

    // The base class gets the event before the p_blocked check, so it still sees input while the
    // section is blocked.
    base.MouseActions (sender, eventString);

    if (p_blocked)
    {
      return;
    }

    // Redo is handled before the status bar return below.
    if (sender == p_redo && eventString == "down")
    {
      RedoCurrentTest();
    }

    // Status bar objects stop here and never reach the pick handlers.
    if (sender.transform.parent == p_statusBar.transform)
    {
      return;
    }

    // Tablets on levels 0 and 1 use the confirm flow. Tablets on other levels treat "down" then
    // "up" on the same object as a click, with m_iosObj cleared on "exit".
    if (ResourceManager.Instance.isTablet && m_currentLevel < 2)
    {
      iOSMouseActions(sender, eventString);
    }
    else
    {
      if (eventString == "enter")
      {
        // Tablets get no hover preview here. They show pressed feedback on down instead.
        if (!ResourceManager.Instance.isTablet)
        {
          MouseEnter(sender);
        }
      }

      // Exit is handled on both device types, so a preview lit by MouseEnter is removed.
      if (eventString == "exit")
      {
        MouseExit(sender);
        if (ResourceManager.Instance.isTablet && (m_iosObj == sender))
        {
          m_iosObj = null;
        }
      }

      // On tablets a down shows the ChoiceSign Bg child or the ChoiceNum button2 child directly,
      // in place of the hover state.
      if (ResourceManager.Instance.isTablet && eventString == "down")
      {
        if ((m_choiceSign != null) && (sender.transform.parent == m_choiceSign.transform))
        {
          sender.transform.Find("Bg").gameObject.SetActive (true);
        }

        if ((m_choiceNum != null) && (sender.transform.parent == m_choiceNum.transform))
        {
          if (m_click == 0)
          {
            sender.transform.Find("button2").gameObject.SetActive(true);
          }
        }

        m_iosObj = sender;
      }
      if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
          (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
      {
        // Example: on a tablet, a down on Add stores it and the up then calls MouseDown. Sliding
        // off first fires exit, which clears m_iosObj, so the up does nothing.
        MouseDown(sender);
      }
    }
  }

  /// <summary>
  /// Hover preview: lights carrots 0 to the hovered index and shows the running count, index + 1,
  /// on the hovered carrot. Which list a car uses depends on the operation: the first operand's
  /// list sits on the Left car for a sum and on the Right car for a difference.
  /// </summary>
  private void MouseEnter(GameObject sender)
  {
    // Car children other than the Button are named 0 to 24 by BuildSectionUI, and int.Parse reads
    // that name as the list index.
    if (sender.transform.parent.parent == m_car.transform && sender.name != "Button")
    {
      // Example: hovering the carrot named 3 lights entries 0 to 3 and writes 4 on entry 3.
      int temp = int.Parse (sender.name);
      if (m_aAA[m_currentTest] == m_addAndAugend._add)
      {
        for (int i = 0; i < temp + 1; ++i)
        {
          if ( sender.transform.parent == m_car.transform.Find("Left") )
          {
            // Orange and Grey together form the preview. MouseDown later turns Grey off and keeps
            // the colour child as the picked look.
            m_rightCarrotList[i].transform.Find ("Orange").gameObject.SetActive (true);
            m_rightCarrotList[i].transform.Find ("Grey").gameObject.SetActive (true);
            if (i == temp)
            {
              m_rightCarrotList[i].transform.Find ("ShowNum").gameObject.SetActive (true);
              m_rightCarrotList[i].transform.Find ("ShowNum").Find("Num").GetComponent<TextMesh>().text = (temp + 1).ToString();
            }
          }
          else if( sender.transform.parent == m_car.transform.Find("Right") )
          {
            // For a sum the Right car holds the second operand's list, which is lit Red.
            m_rightCarrotList1[i].transform.Find ("Red").gameObject.SetActive (true);
            m_rightCarrotList1[i].transform.Find ("Grey").gameObject.SetActive (true);
            if (i == temp)
            {
              m_rightCarrotList1[i].transform.Find ("ShowNum").gameObject.SetActive (true);
              m_rightCarrotList1[i].transform.Find ("ShowNum").Find("Num").GetComponent<TextMesh>().text = (temp + 1).ToString();
            }
          }
        }
      }
      else if (m_aAA[m_currentTest] == m_addAndAugend._sub)
      {
        for (int i = 0; i < temp + 1; ++i)
        {
          // For a difference the first operand's list sits on the Right car and is lit Red. The
          // second operand's list on the Left car is lit Orange.
          if ( sender.transform.parent == m_car.transform.Find("Right") )
          {
            m_rightCarrotList[i].transform.Find ("Red").gameObject.SetActive (true);
            m_rightCarrotList[i].transform.Find ("Grey").gameObject.SetActive (true);
            if (i == temp)
            {
              m_rightCarrotList[i].transform.Find ("ShowNum").gameObject.SetActive (true);
              m_rightCarrotList[i].transform.Find ("ShowNum").Find("Num").GetComponent<TextMesh>().text = (temp + 1).ToString();
            }
          }
          else if( sender.transform.parent == m_car.transform.Find("Left") )
          {
            m_rightCarrotList1[i].transform.Find ("Orange").gameObject.SetActive (true);
            m_rightCarrotList1[i].transform.Find ("Grey").gameObject.SetActive (true);
            if (i == temp)
            {
              m_rightCarrotList1[i].transform.Find ("ShowNum").gameObject.SetActive (true);
              m_rightCarrotList1[i].transform.Find ("ShowNum").Find("Num").GetComponent<TextMesh>().text = (temp + 1).ToString();
            }
          }
        }
      }
    }

    if (sender.transform.parent.parent == m_car.transform && sender.name == "Button")
    {
      // The Button's Bg child is shown on hover and hidden again by MouseExit.
      sender.transform.Find ("Bg").gameObject.SetActive (true);
    }

    if ((m_choiceSign != null) && (sender.transform.parent == m_choiceSign.transform))
    {
      sender.transform.Find("Bg").gameObject.SetActive (true);
    }

    if ((m_choiceNum != null) && (sender.transform.parent == m_choiceNum.transform))
    {
      // ChoiceNum digits get hover feedback only before the first digit is chosen. After that
      // m_click is 1 and hovering lights nothing.
      if (m_click == 0)
      {
        sender.transform.Find("button2").gameObject.SetActive(true);
      }
    }

    if ((m_choiceNum1 != null) && (sender.transform.parent == m_choiceNum1.transform))
    {
      // ChoiceNum1 digits always get hover feedback.
      sender.transform.Find("button2").gameObject.SetActive(true);
    }
  }

  /// <summary>
  /// Reverses MouseEnter for the same sender. It turns off the same children over the same index
  /// range, so an enter and exit pair leaves each list as it was.
  /// </summary>
  private void MouseExit(GameObject sender)
  {
    if (sender.transform.parent.parent == m_car.transform && sender.name != "Button")
    {
      int temp = int.Parse (sender.name);
      if (m_aAA[m_currentTest] == m_addAndAugend._add)
      {
        if ( sender.transform.parent == m_car.transform.Find("Left") )
        {
          for (int i = 0; i < temp + 1; ++i)
          {
            m_rightCarrotList[i].transform.Find ("Orange").gameObject.SetActive (false);
            m_rightCarrotList[i].transform.Find ("Grey").gameObject.SetActive (false);
            if (i == temp)
            {
              m_rightCarrotList[i].transform.Find ("ShowNum").gameObject.SetActive (false);
            }
          }
        }
        else if( sender.transform.parent == m_car.transform.Find("Right") )
        {
          for (int i = 0; i < temp + 1; ++i)
          {
            m_rightCarrotList1[i].transform.Find ("Red").gameObject.SetActive (false);
            m_rightCarrotList1[i].transform.Find ("Grey").gameObject.SetActive (false);
            if (i == temp)
            {
              m_rightCarrotList1[i].transform.Find ("ShowNum").gameObject.SetActive (false);
            }
          }
        }
      }
      else if (m_aAA[m_currentTest] == m_addAndAugend._sub)
      {
        for (int i = 0; i < temp + 1; ++i)
        {
          if ( sender.transform.parent == m_car.transform.Find("Right") )
          {
            m_rightCarrotList[i].transform.Find ("Red").gameObject.SetActive (false);
            m_rightCarrotList[i].transform.Find ("Grey").gameObject.SetActive (false);
            if (i == temp)
            {
              m_rightCarrotList[i].transform.Find ("ShowNum").gameObject.SetActive (false);
            }
          }
          else if( sender.transform.parent == m_car.transform.Find("Left") )
          {
            m_rightCarrotList1[i].transform.Find ("Orange").gameObject.SetActive (false);
            m_rightCarrotList1[i].transform.Find ("Grey").gameObject.SetActive (false);
            if (i == temp)
            {
              m_rightCarrotList1[i].transform.Find ("ShowNum").gameObject.SetActive (false);
            }
          }
        }
      }
    }

    if (sender.transform.parent.parent == m_car.transform && sender.name == "Button")
    {
      sender.transform.Find ("Bg").gameObject.SetActive (false);
    }

    if ((m_choiceSign != null) && (sender.transform.parent == m_choiceSign.transform))
    {
      sender.transform.Find("Bg").gameObject.SetActive (false);
    }

    if ((m_choiceNum != null) && (sender.transform.parent == m_choiceNum.transform))
    {
      // Once a digit is chosen, its button2 child stays on and marks the choice, since m_click is
      // no longer 0.
      if (m_click == 0)
      {
        sender.transform.Find("button2").gameObject.SetActive(false);
      }
    }

    if ((m_choiceNum1 != null) && (sender.transform.parent == m_choiceNum1.transform))
    {
      sender.transform.Find("button2").gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Applies a pick. m_firstClick and m_secondClick store the index per click, and the Button
  /// stores -1. On level 1 the animation starts only after the second pick, with the arguments
  /// ordered so the first-operand car comes first.
  /// </summary>
  private void MouseDown(GameObject sender)
  {
    if (sender.transform.parent.parent == m_car.transform && sender.name != "Button")
    {
      // The parsed name is the carrot index; the count it stands for is temp + 1.
      int temp = int.Parse (sender.name);
      // m_click is still 0 here on level 0 and before level 1's first pick, so the index lands in
      // m_firstClick.
      if (m_click == 0)
      {
        m_firstClick = temp;
      }
      else if (m_click == 1)
      {
        m_secondClick = temp;
      }
      if (m_aAA[m_currentTest] == m_addAndAugend._add)
      {
        if (m_currentLevel == 0)
        {
          // Level 0 hides the unpicked carrots and starts the animation at once.
          m_duringAnimation = true;
          // The hover label on the picked carrot is hidden before the animation takes over.
          m_rightCarrotList[temp].transform.Find ("ShowNum").gameObject.SetActive (false);
          m_car.transform.Find ("Left").Find ("Button").gameObject.SetActive (false);

          // Picked carrots, entries 0 to temp, keep their colour child but lose Grey and the base
          // sprite. Later entries are deactivated, not removed, so the list keeps all 25 and only
          // entries 0 to temp are used afterward.
          for (int i = 0; i < temp + 1; ++i)
          {
            m_rightCarrotList[i].transform.Find ("Grey").gameObject.SetActive (false);
            m_rightCarrotList[i].GetComponent<SpriteRenderer>().enabled = false;
          }
          for (int i = temp + 1; i < m_rightCarrotList.Count; ++i)
          {
            m_rightCarrotList[i].SetActive (false);
          }

          // The second argument is not read on level 0.
          StartCoroutine (ScaleStoreAndCar (temp, 0));
        }
        else if (m_currentLevel == 1)
        {
          // m_click rises before the car test, so the second pick on either car sees 2 below.
          m_click++;
          if( sender.transform.parent == m_car.transform.Find("Left") )
          {
            m_rightCarrotList[temp].transform.Find ("ShowNum").gameObject.SetActive (false);
            m_car.transform.Find ("Left").Find ("Button").gameObject.SetActive (false);

            for (int i = 0; i < temp + 1; ++i)
            {
              m_rightCarrotList[i].transform.Find ("Grey").gameObject.SetActive (false);
              m_rightCarrotList[i].GetComponent<SpriteRenderer>().enabled = false;

              // The collider is disabled at once, since Destroy takes effect only at the end of
              // the frame.
              m_rightCarrotList[i].GetComponent<BoxCollider2D>().enabled = false;
              Destroy (m_rightCarrotList[i].GetComponent<OnMouseAction>());
              Destroy (m_rightCarrotList[i].GetComponent<BoxCollider2D>());
            }
            for (int i = temp + 1; i < m_rightCarrotList.Count; ++i)
            {
              m_rightCarrotList[i].SetActive (false);
            }

            // Reaching 2 here means the Left car, which holds the first operand, was picked
            // second. Its index sits in m_secondClick and is passed first.
            if (m_click == 2)
            {
              m_duringAnimation = true;
              // Example: Right picked first at index 1, then Left at index 4, gives
              // ScaleStoreAndCar(4, 1), checked as counts 5 and 2.
              StartCoroutine (ScaleStoreAndCar (m_secondClick, m_firstClick));
            }
          }
          else if( sender.transform.parent == m_car.transform.Find("Right") )
          {
            m_rightCarrotList1[temp].transform.Find ("ShowNum").gameObject.SetActive (false);
            m_car.transform.Find ("Right").Find ("Button").gameObject.SetActive (false);

            for (int i = 0; i < temp + 1; ++i)
            {
              m_rightCarrotList1[i].transform.Find ("Grey").gameObject.SetActive (false);
              m_rightCarrotList1[i].GetComponent<SpriteRenderer>().enabled = false;
              Destroy (m_rightCarrotList1[i].GetComponent<OnMouseAction>());
              Destroy (m_rightCarrotList1[i].GetComponent<BoxCollider2D>());
            }
            for (int i = temp + 1; i < m_rightCarrotList1.Count; ++i)
            {
              m_rightCarrotList1[i].SetActive (false);
            }

            // Reaching 2 here means the Right car, which holds the second operand, was picked
            // second, so the order stays m_firstClick, m_secondClick.
            if (m_click == 2)
            {
              m_duringAnimation = true;
              StartCoroutine (ScaleStoreAndCar (m_firstClick, m_secondClick));
            }
          }
        }
      }
      else if (m_aAA[m_currentTest] == m_addAndAugend._sub)
      {
        if (m_currentLevel == 0)
        {
          m_duringAnimation = true;
          m_rightCarrotList[temp].transform.Find ("ShowNum").gameObject.SetActive (false);
          m_car.transform.Find ("Right").Find ("Button").gameObject.SetActive (false);

          for (int i = 0; i < temp + 1; ++i)
          {
            m_rightCarrotList[i].transform.Find ("Grey").gameObject.SetActive (false);
            m_rightCarrotList[i].GetComponent<SpriteRenderer>().enabled = false;
          }
          for (int i = temp + 1; i < m_rightCarrotList.Count; ++i)
          {
            m_rightCarrotList[i].SetActive (false);
          }

          StartCoroutine (ScaleStoreAndCar (temp, 0));
        }
        else if (m_currentLevel == 1)
        {
          m_click++;
          // For a difference the lists swap cars: the Left car holds m_rightCarrotList1, the
          // second operand.
          if( sender.transform.parent == m_car.transform.Find("Left") )
          {
            m_rightCarrotList1[temp].transform.Find ("ShowNum").gameObject.SetActive (false);
            m_car.transform.Find ("Left").Find ("Button").gameObject.SetActive (false);

            for (int i = 0; i < temp + 1; ++i)
            {
              m_rightCarrotList1[i].transform.Find ("Grey").gameObject.SetActive (false);
              m_rightCarrotList1[i].GetComponent<SpriteRenderer>().enabled = false;
              Destroy (m_rightCarrotList1[i].GetComponent<OnMouseAction>());
              Destroy (m_rightCarrotList1[i].GetComponent<BoxCollider2D>());
            }
            for (int i = temp + 1; i < m_rightCarrotList1.Count; ++i)
            {
              m_rightCarrotList1[i].SetActive (false);
            }

            if (m_click == 2)
            {
              m_duringAnimation = true;
              StartCoroutine (ScaleStoreAndCar (m_firstClick, m_secondClick));
            }
          }
          else if( sender.transform.parent == m_car.transform.Find("Right") )
          {
            m_rightCarrotList[temp].transform.Find ("ShowNum").gameObject.SetActive (false);
            m_car.transform.Find ("Right").Find ("Button").gameObject.SetActive (false);

            for (int i = 0; i < temp + 1; ++i)
            {
              m_rightCarrotList[i].transform.Find ("Grey").gameObject.SetActive (false);
              m_rightCarrotList[i].GetComponent<SpriteRenderer>().enabled = false;
              Destroy (m_rightCarrotList[i].GetComponent<OnMouseAction>());
              Destroy (m_rightCarrotList[i].GetComponent<BoxCollider2D>());
            }
            for (int i = temp + 1; i < m_rightCarrotList.Count; ++i)
            {
              m_rightCarrotList[i].SetActive (false);
            }

            if (m_click == 2)
            {
              m_duringAnimation = true;
              StartCoroutine (ScaleStoreAndCar (m_secondClick, m_firstClick));
            }
          }
        }
      }
    }

    // The Button means zero carrots: the car's carrots are destroyed and -1 is passed, so the
    // count is 0.
    if (sender.transform.parent.parent == m_car.transform && sender.name == "Button")
    {
      // Destroying and clearing the list leaves Count 0. ScaleStoreAndCar reads that to skip the
      // carrot move and to place the numeral above the car.
      if (m_currentLevel == 0)
      {
        for (int i = 0; i < m_rightCarrotList.Count; ++i)
        {
          Destroy (m_rightCarrotList[i]);
        }
        m_rightCarrotList.Clear ();
        m_duringAnimation = true;
        // The Button hides itself after the pick.
        sender.SetActive (false);
        StartCoroutine (ScaleStoreAndCar (-1, 0));
      }
      else if (m_currentLevel == 1)
      {
        // m_click rises first, so 1 here means this Button is the first pick.
        m_click++;
        if (m_click == 1)
        {
          m_firstClick = -1;
        }
        else if (m_click == 2)
        {
          m_secondClick = -1;
        }
        // Which list is destroyed follows the same car-to-list mapping as the carrot branches
        // above.
        if (m_aAA[m_currentTest] == m_addAndAugend._add)
        {
          if( sender.transform.parent == m_car.transform.Find("Left") )
          {
            for (int i = 0; i < m_rightCarrotList.Count; ++i)
            {
              Destroy (m_rightCarrotList[i]);
            }
            m_rightCarrotList.Clear ();
            sender.SetActive (false);

            if (m_click == 2)
            {
              m_duringAnimation = true;
              StartCoroutine (ScaleStoreAndCar (m_secondClick, m_firstClick));
            }
          }
          else if( sender.transform.parent == m_car.transform.Find("Right") )
          {
            for (int i = 0; i < m_rightCarrotList1.Count; ++i)
            {
              Destroy (m_rightCarrotList1[i]);
            }
            m_rightCarrotList1.Clear ();
            sender.SetActive (false);

            if (m_click == 2)
            {
              m_duringAnimation = true;
              StartCoroutine (ScaleStoreAndCar (m_firstClick, m_secondClick));
            }
          }
        }
        else
        {
          if( sender.transform.parent == m_car.transform.Find("Left") )
          {
            for (int i = 0; i < m_rightCarrotList1.Count; ++i)
            {
              Destroy (m_rightCarrotList1[i]);
            }
            m_rightCarrotList1.Clear ();
            sender.SetActive (false);

            if (m_click == 2)
            {
              m_duringAnimation = true;
              StartCoroutine (ScaleStoreAndCar (m_firstClick, m_secondClick));
            }
          }
          else if( sender.transform.parent == m_car.transform.Find("Right") )
          {
            for (int i = 0; i < m_rightCarrotList.Count; ++i)
            {
              Destroy (m_rightCarrotList[i]);
            }
            m_rightCarrotList.Clear ();
            sender.SetActive (false);

            if (m_click == 2)
            {
              m_duringAnimation = true;
              StartCoroutine (ScaleStoreAndCar (m_secondClick, m_firstClick));
            }
          }
        }
      }
    }

    // Choosing a sign places it in the equation and starts the animation with the generated first
    // operand.
    if ((m_choiceSign != null) && (sender.transform.parent == m_choiceSign.transform))
    {
      // Clearing m_iosObj stops the later up event from reaching MouseDown a second time.
      if (ResourceManager.Instance.isTablet)
      {
        m_iosObj = null;
      }

      m_duringAnimation = true;
      // The chosen sign goes to world x -1.5, which is the sign slot under the parent offset of -3
      // set in BuildSectionUI.
      m_choiceSign.SetActive(false);
      if (m_currentLevel == 3)
      {
        // On level 3 the number picker's input box is hidden once the sign completes the input.
        m_choiceNum.transform.Find("inputBK").Find("inputBox").gameObject.SetActive(false);
      }

      if (sender.name == "Add")
      {
        m_sign = Instantiate (m_numArrayList[26]);
        m_sign.name = "+";
        m_sign.transform.position = new Vector3 (-1.5f, 2.0f, 0.0f);
        m_sign.transform.SetParent (m_addAndSub.transform);
        // The generated operand minus one is passed. On level 2 m_rightNum is not overwritten, so
        // the count check always passes and only the chosen sign decides. On level 3 the typed
        // digit replaces m_rightNum first.
        StartCoroutine (ScaleStoreAndCar (m_rightNum[m_currentTest] - 1, 0));
      }
      else if (sender.name == "Sub")
      {
        m_sign = Instantiate (m_numArrayList[27]);
        m_sign.name = "-";
        m_sign.transform.position = new Vector3 (-1.5f, 2.0f, 0.0f);
        m_sign.transform.SetParent (m_addAndSub.transform);
        StartCoroutine (ScaleStoreAndCar (m_rightNum[m_currentTest] - 1, 0));
      }
    }

    // ChoiceNum needs two clicks: the first shows the typed number and unlocks the next control,
    // and a second click cancels and restores the picker.
    if ((m_choiceNum != null) && (sender.transform.parent == m_choiceNum.transform))
    {
      m_click++;
      if (m_click == 1)
      {
        // The digit child's name is its value, so this is the typed number itself, not an index,
        // and no minus one applies.
        m_firstClick = int.Parse (sender.name);
        for (int i = 0; i < 10; ++i)
        {
          m_choiceNum.transform.Find(i.ToString()).gameObject.SetActive(false);
        }

        m_choiceNum.GetComponent<SpriteRenderer>().enabled = false;
        m_choiceNum.transform.Find("sum").gameObject.SetActive(false);
        m_choiceNum.transform.Find("Cursor").gameObject.SetActive(false);
        m_choiceNum.transform.Find("inputBK").GetComponent<SpriteRenderer>().enabled = false;
        m_choiceNum.transform.Find("inputBK").Find("inputBox").Find("Button_4").gameObject.SetActive(false);
        // Adding a collider and handler makes inputBK clickable. Because inputBK is a child of
        // ChoiceNum, its click re-enters this branch with m_click 2, which cancels the digit.
        m_choiceNum.transform.Find("inputBK").gameObject.AddComponent<BoxCollider2D>();
        m_choiceNum.transform.Find("inputBK").gameObject.AddComponent<OnMouseAction>();

        // The typed numeral goes into the operand slot: world x 0 on level 3 and -1.5 on level 4,
        // matching the parent offsets from BuildSectionUI.
        m_rightNumObject = Instantiate (m_numArrayList[int.Parse (sender.name)]);
        m_rightNumObject.name = "RightNum";
        if (m_currentLevel == 3)
        {
          m_rightNumObject.transform.position = new Vector3(0.0f, 2.0f, 0.0f);
        }
        else
        {
          m_rightNumObject.transform.position = new Vector3(-1.5f, 2.0f, 0.0f);
        }
        m_rightNumObject.transform.SetParent (m_addAndSub.transform);

        // On level 3 this reverses the greying of ChoiceSign made in BuildSectionUI, so the sign
        // can now be chosen.
        if (m_currentLevel == 3)
        {
          m_choiceSign.transform.Find("Bg").gameObject.SetActive(true);
          m_choiceSign.transform.Find("Add").gameObject.SetActive(true);
          m_choiceSign.transform.Find("Sub").gameObject.SetActive(true);
          m_choiceSign.GetComponent<SpriteRenderer>().enabled = true;
      	  m_choiceSign.transform.Find("Grey").gameObject.SetActive(false);
        }
        else if (m_currentLevel == 4)
        {
          // On level 4 the second picker is unlocked, reversing the state BuildSectionUI set.
          m_choiceNum1.transform.Find("Grey").gameObject.SetActive(false);
          for (int i = 0; i < 10; ++i)
          {
            m_choiceNum1.transform.Find(i.ToString()).gameObject.SetActive(true);
          }
          m_choiceNum1.GetComponent<SpriteRenderer>().enabled = true;
          m_choiceNum1.transform.Find("sum").gameObject.SetActive(true);
          m_choiceNum1.transform.Find("Cursor").gameObject.SetActive(true);
          m_choiceNum1.transform.Find("inputBK").GetComponent<SpriteRenderer>().enabled = true;
          m_choiceNum1.transform.Find("inputBK").Find("inputBox").gameObject.SetActive(true);
        }
      }
      else if (m_click == 2)
      {
        m_duringAnimation = false;
        // Resetting m_click to 0 makes the next digit a first choice again and brings back
        // ChoiceNum hover feedback.
        m_click = 0;
        for (int i = 0; i < 10; ++i)
        {
          m_choiceNum.transform.Find(i.ToString()).gameObject.SetActive(true);
        }

        m_choiceNum.GetComponent<SpriteRenderer>().enabled = true;
        m_choiceNum.transform.Find("sum").gameObject.SetActive(true);
        m_choiceNum.transform.Find("Cursor").gameObject.SetActive(true);
        m_choiceNum.transform.Find("inputBK").GetComponent<SpriteRenderer>().enabled = true;
        m_choiceNum.transform.Find("inputBK").Find("inputBox").Find("Button_4").gameObject.SetActive(true);
        // The numeral shown by the first click is removed, and inputBK loses the collider and
        // handler added then.
        Destroy (m_rightNumObject);
        Destroy (m_choiceNum.transform.Find("inputBK").gameObject.GetComponent<BoxCollider2D>());
        Destroy (m_choiceNum.transform.Find("inputBK").gameObject.GetComponent<OnMouseAction>());

        // The next control is locked again, restoring the state BuildSectionUI left it in.
        if (m_currentLevel == 3)
        {
          m_choiceSign.transform.Find("Bg").gameObject.SetActive(false);
          m_choiceSign.transform.Find("Add").gameObject.SetActive(false);
          m_choiceSign.transform.Find("Sub").gameObject.SetActive(false);
          m_choiceSign.GetComponent<SpriteRenderer>().enabled = false;
          m_choiceSign.transform.Find("Grey").gameObject.SetActive(true);
        }
        else if (m_currentLevel == 4)
        {
          m_choiceNum1.transform.Find("Grey").gameObject.SetActive(true);
          for (int i = 0; i < 10; ++i)
          {
            m_choiceNum1.transform.Find(i.ToString()).gameObject.SetActive(false);
          }
          m_choiceNum1.GetComponent<SpriteRenderer>().enabled = false;
          m_choiceNum1.transform.Find("sum").gameObject.SetActive(false);
          m_choiceNum1.transform.Find("Cursor").gameObject.SetActive(false);
          m_choiceNum1.transform.Find("inputBK").GetComponent<SpriteRenderer>().enabled = false;
          m_choiceNum1.transform.Find("inputBK").Find("inputBox").gameObject.SetActive(false);
        }
      }
    }

    // The level 4 second operand completes the input and starts the animation with both generated
    // values.
    if ((m_choiceNum1 != null) && (sender.transform.parent == m_choiceNum1.transform))
    {
      // Input is locked for the rest of the answer.
      m_duringAnimation = true;
      // The typed second value, parsed from the digit's name like the first.
      m_secondClick = int.Parse (sender.name);
      for (int i = 0; i < 10; ++i)
      {
        m_choiceNum1.transform.Find(i.ToString()).gameObject.SetActive(false);
      }
      m_choiceNum1.GetComponent<SpriteRenderer>().enabled = false;
      m_choiceNum1.transform.Find("sum").gameObject.SetActive(false);
      m_choiceNum1.transform.Find("Cursor").gameObject.SetActive(false);
      m_choiceNum1.transform.Find("inputBK").GetComponent<SpriteRenderer>().enabled = false;
      m_choiceNum1.transform.Find("inputBK").Find("inputBox").Find("Button_4").gameObject.SetActive(false);
      // inputBK on ChoiceNum loses its collider and handler, so it no longer takes clicks and the
      // first digit can no longer be cancelled.
      Destroy (m_choiceNum.transform.Find("inputBK").gameObject.GetComponent<BoxCollider2D>());
      Destroy (m_choiceNum.transform.Find("inputBK").gameObject.GetComponent<OnMouseAction>());

      m_rightNumObject1 = Instantiate (m_numArrayList[int.Parse (sender.name)]);
      m_rightNumObject1.name = "RightNum1";
      // World x 1.5 is the second operand's slot under the level 4 parent offset.
      m_rightNumObject1.transform.position = new Vector3(1.5f, 2.0f, 0.0f);
      m_rightNumObject1.transform.SetParent (m_addAndSub.transform);

      m_choiceNum.transform.Find("inputBK").Find("inputBox").gameObject.SetActive(false);
      m_choiceNum1.transform.Find("inputBK").Find("inputBox").gameObject.SetActive(false);

      // Example: generated 3 and 2, typed 3 and 4. The values 2 and 1 are passed and the arrays
      // get 3 and 4, so the first line passes and the second fails.
      StartCoroutine (ScaleStoreAndCar (m_rightNum[m_currentTest] - 1, m_rightNum1[m_currentTest] - 1));
    }
  }

  /// <summary>
  /// Clears every object the task created, then rebuilds. It also serves redo, since m_currentTest
  /// changes only in Finish.
  /// </summary>
  protected override void NewTest()
  {
    // Destroying m_addAndSub also removes every equation child, including the signs and typed
    // numerals added by MouseDown.
    Destroy (m_addAndSub);
    Destroy (m_car);
    Destroy (m_store);
    Destroy (m_ground);
    // Moving numerals can remain after a wrong answer, since the failure paths call Finish without
    // destroying them.
    if (m_moveNum)
    {
      Destroy (m_moveNum);
    }
    if (m_moveSign)
    {
      Destroy (m_moveSign);
    }

    // Carrots may sit under a car or under the store, so each list is destroyed entry by entry
    // instead of relying on a parent.
    for (int i = 0; i < m_rightCarrotList.Count; ++i)
    {
      Destroy (m_rightCarrotList[i]);
    }
    for (int i = 0; i < m_rightCarrotList1.Count; ++i)
    {
      Destroy (m_rightCarrotList1[i]);
    }
    for (int i = 0; i < m_leftCarrotList.Count; ++i)
    {
      Destroy (m_leftCarrotList[i]);
    }
    m_leftCarrotList.Clear ();
    m_rightCarrotList.Clear ();
    m_rightCarrotList1.Clear ();
    // m_carrotPosList is cleared here because ScaleStoreAndCar only appends to it.
    m_carrotPosList.Clear ();
    m_initNum = 0;
    m_initNum0 = 0;
    // Resetting m_click gives the rebuilt task a fresh pick count.
    m_click = 0;
    BuildSectionUI ();
    m_duringAnimation = false;
  }

  /// <summary>
  /// Rebuilds the same task after marking it not correct. m_currentTest is unchanged, so the same
  /// operands return.
  /// </summary>
  private void RedoCurrentTest()
  {
    m_currentTestIsCorrect = false;
    NewTest();
  }

  /// <summary>
  /// Only a correct answer advances the test. Progress is the share of tests done, for example 3 of
  /// 7 gives about 0.43.
  /// </summary>
  private void Finish()
  {
    if (m_currentTestIsCorrect)
    {
      // Advancing the index makes the next BuildSectionUI read the next task's operands.
      m_currentTest++;

      // Compute how much of the progress bar should have been filled
      float progressPercent = ((float)(m_currentTest) / (float)(m_maxTest));
      UpdatePlayerOnSuccess();
      UpdateStatusBarOnSuccess(progressPercent);

    }
    else
    {
      UpdatePlayerOnFailure();
      UpdateStatusBarOnFailure();
    }
  }

  /// <summary>
  /// Plays the whole answer animation and decides right or wrong. m_temp and m_temp1 are the last
  /// carrot index picked on each line, so the count is index + 1, and -1 means the car's Button
  /// (zero carrots). The number sprite is m_numArrayList[count], so a count of 0 uses the numeral
  /// 0. Example: picking the carrot named "2" passes 2, which shows and checks as 3.
  /// </summary>
  private IEnumerator ScaleStoreAndCar(int m_temp, int m_temp1)
  {
    // On levels 3 and 4 the pupil typed the numbers, so the chosen values overwrite the generated
    // ones. The caller has already passed the generated values (minus one) as m_temp and m_temp1,
    // so the checks below compare the generated count with the typed one. On a wrong answer
    // m_initNum and m_initNum0 put the generated values back.
    if ((m_currentLevel == 4) || (m_currentLevel == 3))
    {
      m_rightNum[m_currentTest] = m_firstClick;
      m_rightNum1[m_currentTest] = m_secondClick;
    }

    // Short pause so the click's visual change shows before the scene starts moving.
    yield return new WaitForSeconds (0.5f);

    // The store grows from 0.6 to 1 over 1 s, while the move below runs in parallel.
    iTween.ScaleTo(m_store,iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f, "easeType", "linear"));
    // Undoes the upward shift made in BuildSectionUI, so the store settles back at its full-scale
    // position as it grows to scale 1.
    iTween.MoveTo(m_store, iTween.Hash("y", m_store.transform.position.y +
                                       (m_storePrefab.GetComponent<Renderer>().bounds.size.y - m_storeWidth) * 0.5f - 0.1f,
                                       "time", 1.0f, "easeType", "linear"));

    // Only the car that matches the operation was shown on these levels. A sum brings the left car
    // in, a difference brings the right car in.
    if ((m_currentLevel == 0) || (m_currentLevel == 2) || (m_currentLevel == 3))
    {
      if (m_aAA[m_currentTest] == m_addAndAugend._add)
      {
        // The car grows to 1 and moves to x -10.2. The y target adds half the difference between
        // the prefab height and m_carHeight, less 0.1.
        iTween.ScaleTo(m_car.transform.Find ("Left").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f, "easeType", "linear"));
        iTween.MoveTo(m_car.transform.Find ("Left").gameObject, iTween.Hash("x", -10.2f, "y", m_car.transform.Find ("Left").position.y +
                                                                            (m_carPrefab.transform.Find("Left").GetComponent<Renderer>().bounds.size.y -
                                                                             m_carHeight) * 0.5f - 0.1f, "time", 1.0f, "easeType", "linear"));
      }
      else
      {
        iTween.ScaleTo(m_car.transform.Find ("Right").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f, "easeType", "linear"));
        // The y target is taken from the Left car even for the Right car, so both cars end at the
        // same height.
        iTween.MoveTo(m_car.transform.Find ("Right").gameObject, iTween.Hash("x", m_car.transform.Find ("Right").position.x + 1.5f, "y", m_car.transform.Find ("Left").position.y +
                                                                             (m_carPrefab.transform.Find("Left").GetComponent<Renderer>().bounds.size.y -
                                                                              m_carHeight) * 0.5f - 0.1f, "time", 1.0f, "easeType", "linear"));
      }
    }
    else if ((m_currentLevel == 1) || (m_currentLevel == 4))
    {
      // On levels 1 and 4 both cars grow and move, with the same targets as above.
      iTween.ScaleTo(m_car.transform.Find ("Left").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f, "easeType", "linear"));
      iTween.MoveTo(m_car.transform.Find ("Left").gameObject, iTween.Hash("x", -10.2f, "y", m_car.transform.Find ("Left").position.y +
                                                                          (m_carPrefab.transform.Find("Left").GetComponent<Renderer>().bounds.size.y -
                                                                           m_carHeight) * 0.5f - 0.1f, "time", 1.0f, "easeType", "linear"));

      iTween.ScaleTo(m_car.transform.Find ("Right").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f, "easeType", "linear"));
      iTween.MoveTo(m_car.transform.Find ("Right").gameObject, iTween.Hash("x", m_car.transform.Find ("Right").position.x + 1.5f, "y", m_car.transform.Find ("Left").position.y +
                                                                           (m_carPrefab.transform.Find("Left").GetComponent<Renderer>().bounds.size.y -
                                                                            m_carHeight) * 0.5f - 0.1f, "time", 1.0f, "easeType", "linear"));
    }

    // The equation group rises to y 1.5 alongside the other 1 s tweens.
    iTween.MoveTo(m_addAndSub, iTween.Hash("y", 1.5f, "time", 1.0f, "easeType", "linear"));

    // Waits a little longer than the 1 s tweens so positions are final before they are recorded
    // below.
    yield return new WaitForSeconds (1.1f);

    // These are the store positions of the left carrots, recorded before any carrot moves. The
    // level 1 and 4 sum branch later sends returned carrots back to these slots.
    for (int i = 0; i < m_leftCarrotList.Count; ++i)
    {
      m_carrotPosList.Add(m_leftCarrotList[i].transform.position);
    }

    // The first counting numeral shows the generated left operand.
    m_moveNum = Instantiate (m_numArrayList[m_leftNum[m_currentTest]]);
    m_moveNum.name = "LeftMoveNum";
    // Its base sprite is hidden and its h child is drawn at sortingOrder 5. The same steps recur
    // for every moving numeral below.
    m_moveNum.GetComponent<SpriteRenderer>().enabled = false;
    m_moveNum.transform.Find("h").gameObject.SetActive(true);
    m_moveNum.transform.Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
    // Places the counting number centred over the left carrot row and 2 units above the last
    // carrot.
    m_moveNum.transform.position = new Vector3(m_leftCarrotList[0].transform.position.x +
                                                (m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.x -
                                                  m_leftCarrotList[0].transform.position.x) * 0.5f,
                                                m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.y + 2.0f, 0);
    // Kept hidden until the counting lines reach it.
    m_moveNum.SetActive(false);

    // Each counting line runs from a temporary "Point" object to a carrot. Moving the points
    // toward the number makes the lines converge on it. Update redraws the lines every frame while
    // m_isDrawLine is true.
    for (int i = 0; i < m_leftCarrotList.Count; ++i)
    {
      // Each Point starts half a White-child height above its carrot, the same offset
      // drawBundleLines adds at the end. Each line therefore starts at zero length and stretches
      // as the Point moves.
      GameObject temp = new GameObject("Point");
      temp.transform.position = m_leftCarrotList[i].transform.position
                                + new Vector3(0.0f, m_carrotPrefab.transform.Find("White").GetComponent<Renderer>().bounds.size.y * 0.5f, 0.0f);
      m_lineStartPos.Add(temp);
    }
    // The end list must be index-aligned with the start list, because drawBundleLines pairs them
    // by index.
    for (int i = 0; i < m_lineStartPos.Count; ++i)
    {
      m_lineEndPos.Add(m_leftCarrotList[i]);
    }
    m_isDrawLine = true;

    for(int i = 0; i < m_lineStartPos.Count; ++i)
    {
      // Every Point ends 0.6 below the numeral, so the lines converge under it.
      iTween.MoveTo(m_lineStartPos[i], iTween.Hash( "x", m_moveNum.transform.position.x,
                                                    "y", m_moveNum.transform.position.y - 0.6f,
                                                    "time", 0.5f, "easeType", "linear"));
    }

    // The 0.55 s wait is just over the 0.5 s tween, so the number appears after the lines arrive.
    yield return new WaitForSeconds(0.55f);
    // The numeral appears, and 0.3 s later the lines are dropped.
    m_moveNum.SetActive(true);
    yield return new WaitForSeconds(0.3f);
    // Clearing the flag lets Update destroy the VectorCanvas, which removes the drawn lines.
    m_isDrawLine = false;

    // The Point objects are created per counting pass, so they must be destroyed and both lists
    // emptied. Otherwise the next pass would draw stale lines.
    for (int i = 0; i < m_lineStartPos.Count; ++i)
    {
      Destroy (m_lineStartPos[i]);
    }
    m_lineStartPos.Clear ();
    m_lineEndPos.Clear ();

    yield return new WaitForSeconds(0.3f);

    // The number first travels below its slot in the equation and then rises into it. The later
    // checks use the same two-stage path.
    iTween.MoveTo(m_moveNum, iTween.Hash("x", m_leftNumObject.transform.position.x, "y", m_leftNumObject.transform.position.y - 1.0f,
                                         "time", 0.5f, "easeType", "linear"));
    // The 0.55 s wait lets the 0.5 s tween finish before the rise starts.
    yield return new WaitForSeconds(0.55f);
    iTween.MoveTo(m_moveNum, iTween.Hash("y", m_leftNumObject.transform.position.y,
                                         "time", 0.5f, "easeType", "linear"));

    // Waits for the rise to end before the lit child replaces the numeral.
    yield return new WaitForSeconds(0.5f);

    Destroy (m_moveNum);
    m_leftNumObject.GetComponent<SpriteRenderer>().enabled = false;
    // The "_l" child of the numeral is its lit variant and replaces the plain sprite.
    m_leftNumObject.transform.Find(m_leftNum[m_currentTest] + "_l").gameObject.SetActive(true);

    // For a difference, the picked number of store carrots fly onto the right car's carrot slots
    // and are reparented so they leave with that car. If more were picked than the store holds,
    // only the available carrots move.
    if (m_aAA[m_currentTest] == m_addAndAugend._sub)
    {
      // Example: with 6 carrots in the store and index 3 picked, store entries 0 to 3 move onto
      // the first four car slots.
      if(m_temp + 1 <= m_leftCarrotList.Count)
      {
        for (int i = 0; i < m_temp + 1; ++i)
        {
          iTween.MoveTo(m_leftCarrotList[i],iTween.Hash("position", m_rightCarrotList[i].transform.position,
                                                        "time", 1.0f, "easeType", "linear"));
          iTween.ScaleTo(m_leftCarrotList[i], iTween.Hash("scale", m_rightCarrotList[i].transform.localScale,
                         "time", 1.0f, "easeType", "linear"));
          m_leftCarrotList[i].transform.SetParent (m_car.transform.Find("Right"));
        }
      }
      else
      {
        for (int i = 0; i < m_leftCarrotList.Count; ++i)
        {
          iTween.MoveTo(m_leftCarrotList[i],iTween.Hash("position", m_rightCarrotList[i].transform.position,
                                                        "time", 1.0f, "easeType", "linear"));
          iTween.ScaleTo(m_leftCarrotList[i], iTween.Hash("scale", m_rightCarrotList[i].transform.localScale,
                         "time", 1.0f, "easeType", "linear"));
          m_leftCarrotList[i].transform.SetParent (m_car.transform.Find("Right"));
        }
      }
    }
    else
    {
      // For a sum the Left car drives to x -5 instead.
      iTween.MoveTo(m_car.transform.Find ("Left").gameObject, iTween.Hash("x", -5.0f, "time", 1.0f, "easeType", "linear"));
    }

    // This waits for the carrot or car move. It is skipped only for a difference with the Button
    // picked, where nothing moved.
    if ((m_rightCarrotList.Count > 0) ||
        (m_aAA[m_currentTest] == m_addAndAugend._add))
    {
      yield return new WaitForSeconds (1.1f);
    }

    // The count is m_temp + 1, so a Button pick of -1 instantiates numeral 0.
    m_moveNum = Instantiate (m_numArrayList[m_temp + 1]);
    m_moveNum.name = "RightMoveNum";
    // Numbers of 10 and above are two-digit prefabs with children "1" and "0", so each digit's
    // highlight child must be enabled separately.
    if (m_temp + 1 < 10)
    {
      m_moveNum.GetComponent<SpriteRenderer>().enabled = false;
      m_moveNum.transform.Find("h").gameObject.SetActive(true);
      m_moveNum.transform.Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
    }
    else
    {
      m_moveNum.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;
      m_moveNum.transform.Find("0").GetComponent<SpriteRenderer>().enabled = false;
      m_moveNum.transform.Find("1").Find("h").gameObject.SetActive(true);
      m_moveNum.transform.Find("0").Find("h").gameObject.SetActive(true);
      m_moveNum.transform.Find("1").Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
      m_moveNum.transform.Find("0").Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
    }
    // Up to 5 picked carrots fit in one row of the car (5 per row), so the number is centred over
    // the picked row. Otherwise it is centred over the full first row, indices 0 to 4. With no
    // carrots (Button), it is placed just above the car body instead.
    if (m_temp < 5)
    {
      // Count is 0 only when a Button pick cleared this list.
      if (m_rightCarrotList.Count > 0)
      {
        // Example: m_temp 3 centres x between entries 0 and 3 and places the numeral 2 above entry
        // 3.
        m_moveNum.transform.position = new Vector3(m_rightCarrotList[0].transform.position.x +
                                                   (m_rightCarrotList[m_temp].transform.position.x -
                                                    m_rightCarrotList[0].transform.position.x) * 0.5f,
                                                    m_rightCarrotList[m_temp].transform.position.y + 2.0f, 0);
      }
      else if (m_aAA[m_currentTest] == m_addAndAugend._add)
      {
        m_moveNum.transform.position = new Vector3(m_car.transform.Find ("Left").position.x - 0.1f,
                                                 m_car.transform.Find ("Left").position.y + m_car.transform.Find ("Left").GetComponent<Renderer>().bounds.size.y * 0.2f, 0);
      }
      else if (m_aAA[m_currentTest] == m_addAndAugend._sub)
      {
        m_moveNum.transform.position = new Vector3(m_car.transform.Find ("Right").position.x - 0.1f,
                                                 m_car.transform.Find ("Right").position.y + m_car.transform.Find ("Left").GetComponent<Renderer>().bounds.size.y * 0.2f, 0);
      }
    }
    else
    {
      // For m_temp 5 or more, x comes from entries 0 and 4, the full first row, and y from entry
      // m_temp in a higher row.
      m_moveNum.transform.position = new Vector3(m_rightCarrotList[0].transform.position.x +
                                                 (m_rightCarrotList[4].transform.position.x -
                                                  m_rightCarrotList[0].transform.position.x) * 0.5f,
                                                  m_rightCarrotList[m_temp].transform.position.y + 2.0f, 0);
    }
    m_moveNum.SetActive(false);

    // The moving sign comes from m_aAA, the generated operation. Comparing it with m_sign later is
    // what checks a sign chosen on levels 2 and 3.
    if (m_aAA[m_currentTest] == m_addAndAugend._add)
    {
      m_moveSign = Instantiate (m_numArrayList[26]);
      m_moveSign.name = "+";
    }
    else if (m_aAA[m_currentTest] == m_addAndAugend._sub)
    {
      m_moveSign = Instantiate (m_numArrayList[27]);
      m_moveSign.name = "-";
    }
    // The sign travels 1.5 units to the left of the number, matching the spacing of the equation
    // slots.
    m_moveSign.transform.position = m_moveNum.transform.position - new Vector3(1.5f, 0, 0);
    m_moveSign.GetComponent<SpriteRenderer>().enabled = false;
    m_moveSign.transform.Find("h").gameObject.SetActive(true);
    m_moveSign.transform.Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
    m_moveSign.SetActive(false);

    // Lines are drawn only to the picked carrots, indices 0 to m_temp. With the Button picked (-1)
    // no lines are drawn.
    for (int i = 0; i < m_temp + 1; ++i)
    {
      GameObject temp = new GameObject("Point");
      temp.transform.position = m_rightCarrotList[i].transform.position
                                + new Vector3(0.0f,m_carrotPrefab.transform.Find("White").GetComponent<Renderer>().bounds.size.y * 0.5f, 0.0f);
      m_lineStartPos.Add(temp);
    }
    for (int i = 0; i < m_lineStartPos.Count; ++i)
    {
      m_lineEndPos.Add(m_rightCarrotList[i]);
    }
    m_isDrawLine = true;
    for(int i=0;i<m_lineStartPos.Count;i++)
    {
      iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_moveNum.transform.position.x, "y", m_moveNum.transform.position.y - 0.6f,
                                                   "time", 0.5f, "easeType", "linear"));
    }

    yield return new WaitForSeconds(0.55f);
    // The numeral and the sign appear together once the lines converge.
    m_moveNum.SetActive(true);
    m_moveSign.SetActive(true);
    yield return new WaitForSeconds(0.3f);
    m_isDrawLine = false;

    for (int i = 0; i < m_lineStartPos.Count; ++i)
    {
      Destroy (m_lineStartPos[i]);
    }
    m_lineStartPos.Clear ();
    m_lineEndPos.Clear ();

    yield return new WaitForSeconds(0.3f);

    // First stage: both move to 1 below the right operand slot, with the sign 1.5 to its left.
    iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject.transform.position.x, "y", m_rightNumObject.transform.position.y - 1.0f,
                                         "time", 0.5f, "easeType", "linear"));

    iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject.transform.position.x - 1.5f, "y", m_rightNumObject.transform.position.y - 1.0f,
                                          "time", 0.5f, "easeType", "linear"));

    yield return new WaitForSeconds(0.55f);

    // The answer is right only if the count matches the operand and the moving sign matches the
    // equation sign. On level 2 and 3 the sign is the one the pupil chose, on other levels it is
    // fixed by m_aAA.
    if(m_temp + 1 == m_rightNum[m_currentTest]
       && m_sign.name == m_moveSign.name)
    {
      // Second stage: both rise into the slot, where the lit children then replace them.
      iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject.transform.position.x, "y", m_rightNumObject.transform.position.y,
                                          "time", 0.5f, "easeType", "linear"));

      iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject.transform.position.x - 1.5f, "y", m_rightNumObject.transform.position.y,
                                            "time", 0.5f, "easeType", "linear"));
      yield return new WaitForSeconds (0.5f);
      Destroy (m_moveNum);
      Destroy (m_moveSign);
      m_rightNumObject.GetComponent<SpriteRenderer>().enabled = false;
      // Writes the expected value to the Unity console.
      print (m_rightNum[m_currentTest]);
      // On levels 3 and 4 m_rightNum holds the typed value here, which equals the generated one
      // since the check passed.
      m_rightNumObject.transform.Find(m_rightNum[m_currentTest] + "_l").gameObject.SetActive(true);
      m_sign.GetComponent<SpriteRenderer>().enabled = false;
      m_sign.transform.Find("h").gameObject.SetActive(false);
      // The sign's h child is turned off, and the child named from m_sign.name plus _l is shown.
      m_sign.transform.Find(m_sign.name + "_l").gameObject.SetActive(true);

      // The added carrots join the store grid, which holds 10 per row with a 0.165 overlap. They
      // continue the current row while it has space. The 10th slot starts the second row at the
      // first column (0.25 raised). Later ones continue leftward along that second row. Example: 8
      // store carrots plus 3 gives indices 0 and 1 in row one, and index 2 at the start of row
      // two.
      if (m_aAA[m_currentTest] == m_addAndAugend._add)
      {
        for (int i = 0; i < m_temp + 1; ++i)
        {
          if(i + m_leftCarrotList.Count < 10)
          {
          // Same row: x steps left from the last store carrot by (i + 1) pitches of the White
          // width less 0.165, at that carrot's y.
          iTween.MoveTo(m_rightCarrotList[i],iTween.Hash("x", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.x -
                                                         (m_leftCarrotList[m_leftCarrotList.Count - 1].transform.Find("White").GetComponent<Renderer>().bounds.size.x
                                                          - 0.165f) * (i + 1), "y", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.y, "time", 0.5f,
                                                         "easeType", "linear"));
          iTween.ScaleTo(m_rightCarrotList[i], iTween.Hash("scale", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.localScale,
                         "time", 0.5f, "easeType", "linear"));
        }
          else if(i + m_leftCarrotList.Count == 10)
          {
            iTween.MoveTo(m_rightCarrotList[i],iTween.Hash("x", m_leftCarrotList[0].transform.position.x, "y", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.y +
                                                         (m_leftCarrotList[m_leftCarrotList.Count - 1].transform.Find("White").GetComponent<Renderer>().bounds.size.y
                                                          - 0.165f) + 0.25f, "time", 0.5f,
                                                         "easeType", "linear"));
            iTween.ScaleTo(m_rightCarrotList[i], iTween.Hash("scale", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.localScale,
                           "time", 0.5f, "easeType", "linear"));
          }
          else
          {
            // Example: with 8 in the store and 4 added, i = 3 gives 3 + 8 - 10 = 1, one pitch left
            // of entry 0 on row two.
            iTween.MoveTo(m_rightCarrotList[i],iTween.Hash("x", m_leftCarrotList[0].transform.position.x -
                                                         (m_leftCarrotList[0].transform.Find("White").GetComponent<Renderer>().bounds.size.x
                                                          - 0.165f) * (i + m_leftCarrotList.Count - 10), "y", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.y +
                                                           (m_leftCarrotList[m_leftCarrotList.Count - 1].transform.Find("White").GetComponent<Renderer>().bounds.size.y
                                                           - 0.165f) + 0.25f, "time", 0.5f,
                                                         "easeType", "linear"));
            iTween.ScaleTo(m_rightCarrotList[i], iTween.Hash("scale", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.localScale,
                           "time", 0.5f, "easeType", "linear"));
          }
        }
        // Waits for the 0.5 s tweens before the list is changed.
        yield return new WaitForSeconds (0.55f);

        // The carrots are appended only after the tween, so the list order matches the grid order
        // for the later counting pass.
        for (int i = 0; i < m_temp + 1; ++i)
        {
          m_leftCarrotList.Add (m_rightCarrotList[i]);
        }
      }
      else if (m_aAA[m_currentTest] == m_addAndAugend._sub)
      {
        // The right car drives off screen carrying the removed carrots. The store list then drops
        // the same number from its front, matching the carrots moved at the start of the
        // difference.
        iTween.MoveTo(m_car.transform.Find ("Right").gameObject, iTween.Hash("x", 10.5f, "time", 1.0f, "easeType", "linear"));
        // Waits for the 1 s drive before dropping the entries.
        yield return new WaitForSeconds (1.0f);
        for (int i = 0; i < m_temp + 1; ++i)
        {
          m_leftCarrotList.Remove (m_leftCarrotList[0]);
        }
      }

      //Next line
      if ((m_currentLevel == 1) || (m_currentLevel == 4))
      {
        // Short pause between the first and the second line.
        yield return new WaitForSeconds (0.5f);

        if (m_aAA[m_currentTest] == m_addAndAugend._add)
        {
          // Subtracting on the second line: carrots go from the store to the right car. If the
          // store spans two rows (more than 10), carrots are taken from the end of the second row
          // first, then from the front of the first row. This mirrors the removal order further
          // down.
          if (m_temp1 + 1 <= m_leftCarrotList.Count)
          {
            // A store of 10 or fewer carrots is one row, so carrots go from the front, entries 0
            // to m_temp1.
            if (m_leftCarrotList.Count <= 10)
            {
              for (int i = 0; i < m_temp1 + 1; ++i)
              {
                iTween.MoveTo(m_leftCarrotList[i],iTween.Hash("position", m_rightCarrotList1[i].transform.position,
                                                              "time", 1.0f, "easeType", "linear"));
                iTween.ScaleTo(m_leftCarrotList[i], iTween.Hash("scale", m_rightCarrotList1[i].transform.localScale,
                               "time", 1.0f, "easeType", "linear"));
                m_leftCarrotList[i].transform.SetParent (m_car.transform.Find("Right"));
              }
            }
            else
            {
              // Logs the row-two length and the number of carrots to remove.
              print (m_leftCarrotList.Count - 10);
              print (m_temp1 + 1);
              // Example: 13 carrots and 2 to remove leaves 3 on row two, which is at least 2, so
              // indices 12 and 11 go to car slots 0 and 1.
              if (m_leftCarrotList.Count - 10 >= m_temp1 + 1)
              {
                for (int i = m_leftCarrotList.Count - 1; i >= m_leftCarrotList.Count - (m_temp1 + 1); i--)
                {
                  iTween.MoveTo(m_leftCarrotList[i],iTween.Hash("position", m_rightCarrotList1[m_leftCarrotList.Count - 1 - i].transform.position,
                                                                "time", 1.0f, "easeType", "linear"));
                  iTween.ScaleTo(m_leftCarrotList[i], iTween.Hash("scale", m_rightCarrotList1[m_leftCarrotList.Count - 1 - i].transform.localScale,
                                 "time", 1.0f, "easeType", "linear"));
                  m_leftCarrotList[i].transform.SetParent (m_car.transform.Find("Right"));
                }
              }
              else
              {
                // Example: 12 in the store and 4 to remove. Entries 11 and 10 go to car slots 0
                // and 1, then entries 0 and 1 go to slots 2 and 3.
                for (int i = m_leftCarrotList.Count - 1; i >= 10; i--)
                {
                  iTween.MoveTo(m_leftCarrotList[i],iTween.Hash("position", m_rightCarrotList1[m_leftCarrotList.Count - 1 - i].transform.position,
                                                               "time", 1.0f, "easeType", "linear"));
                  iTween.ScaleTo(m_leftCarrotList[i], iTween.Hash("scale", m_rightCarrotList1[m_leftCarrotList.Count - 1 - i].transform.localScale,
                                 "time", 1.0f, "easeType", "linear"));
                  m_leftCarrotList[i].transform.SetParent (m_car.transform.Find("Right"));
                }
                // When row two is too short, the rest come from the front of row one, filling the
                // car slots after those used by row two.
                for (int i = 0; i < m_temp1 + 1 - (m_leftCarrotList.Count - 10); ++i)
                {
                  iTween.MoveTo(m_leftCarrotList[i],iTween.Hash("position", m_rightCarrotList1[i + (m_leftCarrotList.Count - 10)].transform.position,
                                                                "time", 1.0f, "easeType", "linear"));
                  iTween.ScaleTo(m_leftCarrotList[i], iTween.Hash("scale", m_rightCarrotList1[i + (m_leftCarrotList.Count - 10)].transform.localScale,
                                 "time", 1.0f, "easeType", "linear"));
                  m_leftCarrotList[i].transform.SetParent (m_car.transform.Find("Right"));
                }
              }
            }
          }
          else
          {
            // The pupil picked more than the store holds, so every store carrot is sent across.
            if (m_leftCarrotList.Count <= 10)
            {
              for (int i = 0; i < m_leftCarrotList.Count; ++i)
              {
                iTween.MoveTo(m_leftCarrotList[i],iTween.Hash("position", m_rightCarrotList[i].transform.position,
                                                              "time", 1.0f, "easeType", "linear"));
                iTween.ScaleTo(m_leftCarrotList[i], iTween.Hash("scale", m_rightCarrotList[i].transform.localScale,
                               "time", 1.0f, "easeType", "linear"));
                m_leftCarrotList[i].transform.SetParent (m_car.transform.Find("Right"));
              }
            }
            else
            {
              // With two rows, row two goes first from its end, then all ten of row one, filling
              // car slots in order after row two's.
              for (int i = m_leftCarrotList.Count - 1; i >= 10; i--)
              {
                iTween.MoveTo(m_leftCarrotList[i],iTween.Hash("position", m_rightCarrotList1[m_leftCarrotList.Count - 1 - i].transform.position,
                                                              "time", 1.0f, "easeType", "linear"));
                iTween.ScaleTo(m_leftCarrotList[i], iTween.Hash("scale", m_rightCarrotList1[m_leftCarrotList.Count - 1 - i].transform.localScale,
                               "time", 1.0f, "easeType", "linear"));
                m_leftCarrotList[i].transform.SetParent (m_car.transform.Find("Right"));
              }
              for (int i = 0; i < 10; ++i)
              {
                iTween.MoveTo(m_leftCarrotList[i],iTween.Hash("position", m_rightCarrotList1[i + (m_leftCarrotList.Count - 10)].transform.position,
                                                              "time", 1.0f, "easeType", "linear"));
                iTween.ScaleTo(m_leftCarrotList[i], iTween.Hash("scale", m_rightCarrotList1[i + (m_leftCarrotList.Count - 10)].transform.localScale,
                               "time", 1.0f, "easeType", "linear"));
                m_leftCarrotList[i].transform.SetParent (m_car.transform.Find("Right"));
              }
            }
          }
          // Waits for the 1 s carrot tweens before counting the second line.
          yield return new WaitForSeconds (1.1f);

          // Second-line numeral with count m_temp1 + 1, built and placed like the first-line one.
          m_moveNum = Instantiate (m_numArrayList[m_temp1 + 1]);
          m_moveNum.name = "RightMoveNum";
          if (m_temp1 + 1 < 10)
          {
            m_moveNum.GetComponent<SpriteRenderer>().enabled = false;
            m_moveNum.transform.Find("h").gameObject.SetActive(true);
            m_moveNum.transform.Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
          }
          else
          {
            m_moveNum.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;
            m_moveNum.transform.Find("0").GetComponent<SpriteRenderer>().enabled = false;
            m_moveNum.transform.Find("1").Find("h").gameObject.SetActive(true);
            m_moveNum.transform.Find("0").Find("h").gameObject.SetActive(true);
            m_moveNum.transform.Find("1").Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
            m_moveNum.transform.Find("0").Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
          }
          // Same placement rule as the first line: the first row of up to 5, or above the car if
          // nothing was picked.
          if (m_temp1 < 5)
          {
            // Count is 0 only when a Button pick cleared this list.
            if (m_rightCarrotList1.Count > 0)
            {
              m_moveNum.transform.position = new Vector3(m_rightCarrotList1[0].transform.position.x +
                                                        (m_rightCarrotList1[m_temp1].transform.position.x -
                                                         m_rightCarrotList1[0].transform.position.x) * 0.5f,
                                                         m_rightCarrotList1[m_temp1].transform.position.y + 2.0f, 0);
            }
            else
            {
              m_moveNum.transform.position = new Vector3(m_car.transform.Find ("Right").position.x - 0.1f,
                                                       m_car.transform.Find ("Right").position.y + m_car.transform.Find ("Left").GetComponent<Renderer>().bounds.size.y * 0.2f, 0);
            }
          }
          else
          {
            m_moveNum.transform.position = new Vector3(m_rightCarrotList1[0].transform.position.x +
                                                       (m_rightCarrotList1[4].transform.position.x -
                                                        m_rightCarrotList1[0].transform.position.x) * 0.5f,
                                                        m_rightCarrotList1[m_temp1].transform.position.y + 2.0f, 0);
          }
          m_moveNum.SetActive(false);

          // The second line's sign is always minus in this branch, the opposite of the sum on line
          // one.
          m_moveSign = Instantiate (m_numArrayList[27]);
          m_moveSign.name = "-";
          m_moveSign.transform.position = m_moveNum.transform.position - new Vector3(1.5f, 0, 0);
          m_moveSign.GetComponent<SpriteRenderer>().enabled = false;
          m_moveSign.transform.Find("h").gameObject.SetActive(true);
          m_moveSign.transform.Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
          m_moveSign.SetActive(false);

          // Lines run to the second operand's carrots, entries 0 to m_temp1 of m_rightCarrotList1.
          for (int i = 0; i < m_temp1 + 1; ++i)
          {
            GameObject temp = new GameObject("Point");
            temp.transform.position = m_rightCarrotList1[i].transform.position
                                      + new Vector3( 0.0f, m_carrotPrefab.transform.Find("White").GetComponent<Renderer>().bounds.size.y * 0.5f, 0.0f);
            m_lineStartPos.Add(temp);
          }
          for (int i = 0; i < m_lineStartPos.Count; ++i)
          {
            m_lineEndPos.Add(m_rightCarrotList1[i]);
          }
          m_isDrawLine = true;
          for(int i=0;i<m_lineStartPos.Count;i++)
          {
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash( "x", m_moveNum.transform.position.x,
                                                          "y", m_moveNum.transform.position.y - 0.6f,
                                                          "time", 0.5f, "easeType", "linear"));
          }

          yield return new WaitForSeconds(0.55f);
          m_moveNum.SetActive(true);
          m_moveSign.SetActive(true);
          yield return new WaitForSeconds(0.3f);
          m_isDrawLine = false;

          for (int i = 0; i < m_lineStartPos.Count; ++i)
          {
            Destroy (m_lineStartPos[i]);
          }
          m_lineStartPos.Clear ();
          m_lineEndPos.Clear ();

          yield return new WaitForSeconds(0.3f);

          // First stage toward the second operand slot, 1 below it.
          iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject1.transform.position.x, "y", m_rightNumObject1.transform.position.y - 1.0f,
                                               "time", 0.5f, "easeType", "linear"));

          iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject1.transform.position.x - 1.5f, "y", m_rightNumObject1.transform.position.y - 1.0f,
                                                "time", 0.5f, "easeType", "linear"));

          yield return new WaitForSeconds(0.55f);

          // The second operand is checked the same way as the first: both the count and the sign
          // must match.
          if(m_temp1 + 1 == m_rightNum1[m_currentTest]
            && m_sign1.name == m_moveSign.name)
          {
            iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject1.transform.position.x, "y", m_rightNumObject1.transform.position.y,
                                                "time", 0.5f, "easeType", "linear"));

            iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject1.transform.position.x - 1.5f, "y", m_rightNumObject1.transform.position.y,
                                                  "time", 0.5f, "easeType", "linear"));
            yield return new WaitForSeconds (0.5f);
            Destroy (m_moveNum);
            Destroy (m_moveSign);
            m_rightNumObject1.GetComponent<SpriteRenderer>().enabled = false;
            // On level 4 m_rightNum1 holds the typed value here, which equals the generated one.
            m_rightNumObject1.transform.Find(m_rightNum1[m_currentTest] + "_l").gameObject.SetActive(true);
            m_sign1.GetComponent<SpriteRenderer>().enabled = false;
            m_sign1.transform.Find("h").gameObject.SetActive(false);
            m_sign1.transform.Find(m_sign1.name + "_l").gameObject.SetActive(true);

            // The Right car drives off to x 10.5, carrying the carrots reparented to it.
            iTween.MoveTo(m_car.transform.Find ("Right").gameObject, iTween.Hash("x", 10.5f, "time", 1.0f, "easeType", "linear"));
            yield return new WaitForSeconds (1.0f);

            // The original count is captured because the list shrinks inside the loop. Removal
            // takes from the end while row two still has carrots, then from the front. Example: 12
            // carrots, remove 3: removes indices 11 and 10, then index 0.
            int tempNum = m_leftCarrotList.Count;
            for (int i = 0; i < m_temp1 + 1; ++i)
            {
              // Row two alone covers the removal, so every removal takes the last entry.
              if ((tempNum - 10) >= (m_temp1 + 1))
              {
                m_leftCarrotList.Remove (m_leftCarrotList[m_leftCarrotList.Count - 1]);
              }
              else if (i < tempNum - 10)
              {
                m_leftCarrotList.Remove (m_leftCarrotList[m_leftCarrotList.Count - 1]);
              }
              else
              {
                m_leftCarrotList.Remove (m_leftCarrotList[0]);
              }
            }

          }
          else
          {
            // Wrong answer: the numeral and sign nudge 0.05 up from the first stage, then drop to
            // 1.5 below the slot, each move in 0.2 s.
            iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject1.transform.position.x,
                                                 "y", m_rightNumObject1.transform.position.y - 1.0f + 0.05f,
                                                 "time", 0.2f, "easeType", "linear"));

            iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject1.transform.position.x - 1.5f,
                                                  "y", m_rightNumObject1.transform.position.y - 1.0f + 0.05f, "time", 0.2f, "easeType", "linear"));

            yield return new WaitForSeconds (0.25f);

            iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject1.transform.position.x,
                                                 "y", m_rightNumObject1.transform.position.y - 1.5f,
                                                 "time", 0.2f, "easeType", "linear"));

            iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject1.transform.position.x - 1.5f,
                                                  "y", m_rightNumObject1.transform.position.y - 1.5f, "time", 0.2f, "easeType", "linear"));

            yield return new WaitForSeconds (0.25f);
            // The "_h1" children are the blinking highlight for the wrong value. Sorting order 6
            // draws them above the "h" layer set to 5.
            if (m_temp1 + 1 < 10)
            {
              // The name of the _h1 child is built from the picked count.
              m_moveNum.transform.Find((m_temp1 + 1) + "_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
            }
            else
            {
              m_moveNum.transform.Find("1").Find("1_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
              m_moveNum.transform.Find("0").Find("0_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
            }
            m_moveSign.transform.Find(m_moveSign.name + "_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
            // Even steps light the expected operand, odd steps light the wrong one, so 5 steps end
            // on the expected value.
            for (int i = 0; i < 5; ++i)
            {
              if (i % 2 == 0)
              {
                // The slot's _h child, named from the expected value, alternates with the moving
                // numeral's _h1 child every 0.3 s.
                m_rightNumObject1.transform.Find(m_rightNum1[m_currentTest] + "_h").gameObject.SetActive(true);
                m_sign1.transform.Find(m_sign1.name + "_h").gameObject.SetActive(true);
                if (m_temp1 + 1 < 10)
                {
                  m_moveNum.transform.Find((m_temp1 + 1) + "_h1").gameObject.SetActive(false);
                }
                else
                {
                  m_moveNum.transform.Find("1").Find("1_h1").gameObject.SetActive(false);
                  m_moveNum.transform.Find("0").Find("0_h1").gameObject.SetActive(false);
                }
                m_moveSign.transform.Find(m_moveSign.name + "_h1").gameObject.SetActive(false);
              }
              else
              {
                m_rightNumObject1.transform.Find(m_rightNum1[m_currentTest] + "_h").gameObject.SetActive(false);
                m_sign1.transform.Find(m_sign1.name + "_h").gameObject.SetActive(false);
                if (m_temp1 + 1 < 10)
                {
                  m_moveNum.transform.Find((m_temp1 + 1) + "_h1").gameObject.SetActive(true);
                }
                else
                {
                  m_moveNum.transform.Find("1").Find("1_h1").gameObject.SetActive(true);
                  m_moveNum.transform.Find("0").Find("0_h1").gameObject.SetActive(true);
                }
                m_moveSign.transform.Find(m_moveSign.name + "_h1").gameObject.SetActive(true);
              }
              yield return new WaitForSeconds (0.3f);
            }

            // Both arrays get the generated values back, so a redo compares against them again.
            m_currentTestIsCorrect = false;
            m_rightNum[m_currentTest] = m_initNum;
            m_rightNum1[m_currentTest] = m_initNum0;
            // Repositions the beacon for the failure feedback before Finish reports the failure.
            p_beaconMiddle.transform.position = new Vector3 (-8.0f, 0.0f, 0.0f);
            // Finish then reports the failure and leaves m_currentTest unchanged.
            Finish();
            // Stops the coroutine so the sum is never shown for a wrong answer.
            yield break;
          }
        }
        else
        {
          // When the first line is a difference, the second line adds: the Left car drives to x -5
          // with its carrots.
          iTween.MoveTo(m_car.transform.Find ("Left").gameObject, iTween.Hash("x", -5.0f, "time", 1.0f, "easeType", "linear"));
          // Waits past the 1 s drive before the second count starts.
          yield return new WaitForSeconds (1.1f);

          m_moveNum = Instantiate (m_numArrayList[m_temp1 + 1]);
          m_moveNum.name = "RightMoveNum";
          if (m_temp1 + 1 < 10)
          {
            m_moveNum.GetComponent<SpriteRenderer>().enabled = false;
            m_moveNum.transform.Find("h").gameObject.SetActive(true);
            m_moveNum.transform.Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
          }
          else
          {
            m_moveNum.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;
            m_moveNum.transform.Find("0").GetComponent<SpriteRenderer>().enabled = false;
            m_moveNum.transform.Find("1").Find("h").gameObject.SetActive(true);
            m_moveNum.transform.Find("0").Find("h").gameObject.SetActive(true);
            m_moveNum.transform.Find("1").Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
            m_moveNum.transform.Find("0").Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
          }
          // Same placement rule as the other lines. With no carrots the numeral sits above the
          // Left car, which holds this list for a difference.
          if (m_temp1 < 5)
          {
            if (m_rightCarrotList1.Count > 0)
            {
              m_moveNum.transform.position = new Vector3(m_rightCarrotList1[0].transform.position.x +
                                                        (m_rightCarrotList1[m_temp1].transform.position.x -
                                                         m_rightCarrotList1[0].transform.position.x) * 0.5f,
                                                         m_rightCarrotList1[m_temp1].transform.position.y + 2.0f, 0);
            }
            else
            {
              m_moveNum.transform.position = new Vector3(m_car.transform.Find ("Left").position.x - 0.1f,
                                                       m_car.transform.Find ("Left").position.y + m_car.transform.Find ("Left").GetComponent<Renderer>().bounds.size.y * 0.2f, 0);
            }
          }
          else
          {
            m_moveNum.transform.position = new Vector3(m_rightCarrotList1[0].transform.position.x +
                                                       (m_rightCarrotList1[4].transform.position.x -
                                                        m_rightCarrotList1[0].transform.position.x) * 0.5f,
                                                        m_rightCarrotList1[m_temp1].transform.position.y + 2.0f, 0);
          }
          m_moveNum.SetActive(false);

          // The second sign in this branch is always plus.
          m_moveSign = Instantiate (m_numArrayList[26]);
          m_moveSign.name = "+";
          m_moveSign.transform.position = m_moveNum.transform.position - new Vector3(1.5f, 0, 0);
          m_moveSign.GetComponent<SpriteRenderer>().enabled = false;
          m_moveSign.transform.Find("h").gameObject.SetActive(true);
          m_moveSign.transform.Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
          m_moveSign.SetActive(false);

          for (int i = 0; i < m_temp1 + 1; ++i)
          {
            GameObject temp = new GameObject("Point");
            temp.transform.position = m_rightCarrotList1[i].transform.position
                                      + new Vector3(0.0f, m_carrotPrefab.transform.Find("White").GetComponent<Renderer>().bounds.size.y * 0.5f, 0.0f);
            m_lineStartPos.Add(temp);
          }
          for (int i = 0; i < m_lineStartPos.Count; ++i)
          {
            m_lineEndPos.Add(m_rightCarrotList1[i]);
          }
          m_isDrawLine = true;
          for(int i = 0;i < m_lineStartPos.Count; ++i)
          {
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash( "x", m_moveNum.transform.position.x, "y", m_moveNum.transform.position.y - 0.6f,
                                                          "time", 0.5f, "easeType", "linear"));
          }

          yield return new WaitForSeconds(0.55f);
          m_moveNum.SetActive(true);
          m_moveSign.SetActive(true);
          yield return new WaitForSeconds(0.3f);
          m_isDrawLine = false;

          for (int i = 0; i < m_lineStartPos.Count; ++i)
          {
            Destroy (m_lineStartPos[i]);
          }
          m_lineStartPos.Clear ();
          m_lineEndPos.Clear ();

          yield return new WaitForSeconds(0.3f);

          iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject1.transform.position.x, "y", m_rightNumObject1.transform.position.y - 1.0f,
                                               "time", 0.5f, "easeType", "linear"));

          iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject1.transform.position.x - 1.5f, "y", m_rightNumObject1.transform.position.y - 1.0f,
                                                "time", 0.5f, "easeType", "linear"));

          yield return new WaitForSeconds(0.55f);

          // Only the count is compared here. In this branch m_moveSign is plus, and BuildSectionUI
          // made m_sign1 plus for a difference, so the signs agree anyway.
          if(m_temp1 + 1 == m_rightNum1[m_currentTest])
          {
            iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject1.transform.position.x, "y", m_rightNumObject1.transform.position.y,
                                                "time", 0.5f, "easeType", "linear"));

            iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject1.transform.position.x - 1.5f, "y", m_rightNumObject1.transform.position.y,
                                                  "time", 0.5f, "easeType", "linear"));
            yield return new WaitForSeconds (0.5f);
            Destroy (m_moveNum);
            Destroy (m_moveSign);
            m_rightNumObject1.GetComponent<SpriteRenderer>().enabled = false;
            m_rightNumObject1.transform.Find(m_rightNum1[m_currentTest] + "_l").gameObject.SetActive(true);
            m_sign1.GetComponent<SpriteRenderer>().enabled = false;
            m_sign1.transform.Find("h").gameObject.SetActive(false);
            m_sign1.transform.Find(m_sign1.name + "_l").gameObject.SetActive(true);

            // Returned carrots first refill the store slots emptied by line one, using the saved
            // m_carrotPosList. Any extra carrots continue the 10-per-row grid. The offset (i -
            // m_temp) skips the refilled slots.
            for (int i = 0; i < m_temp1 + 1; ++i)
            {
              // Example: 8 in the store, 3 removed on line one, 5 returned. i = 0 to 2 go back to
              // saved slots, then i = 3 and 4 land 1 and 2 pitches left of the last carrot, making
              // 10.
              if ((m_temp1 + 1) <= (m_temp + 1))
              {
                // The saved positions are indexed by i, matching the front entries removed on line
                // one.
                iTween.MoveTo(m_rightCarrotList1[i], iTween.Hash("position", m_carrotPosList[i], "time", 0.5f, "easeType", "linear"));
                iTween.ScaleTo(m_rightCarrotList1[i], iTween.Hash("scale", m_leftCarrotList[0].transform.localScale, "time", 0.5f, "easeType", "linear"));
              }
              else if (i < m_temp + 1)
              {
                iTween.MoveTo(m_rightCarrotList1[i], iTween.Hash("position", m_carrotPosList[i], "time", 0.5f, "easeType", "linear"));
                iTween.ScaleTo(m_rightCarrotList1[i], iTween.Hash("scale", m_leftCarrotList[0].transform.localScale, "time", 0.5f, "easeType", "linear"));
              }
              else if(i + m_leftCarrotList.Count < 10)
              {
                iTween.MoveTo(m_rightCarrotList1[i],iTween.Hash("x", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.x -
                                                                (m_leftCarrotList[m_leftCarrotList.Count - 1].transform.Find("White").GetComponent<Renderer>().bounds.size.x
                                                                 - 0.165f) * (i - m_temp), "y", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.y, "time", 0.5f,
                                                                "easeType", "linear"));
                iTween.ScaleTo(m_rightCarrotList1[i], iTween.Hash("scale", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.localScale,
                               "time", 0.5f, "easeType", "linear"));
              }
              else if(i + m_leftCarrotList.Count == 10)
              {
                iTween.MoveTo(m_rightCarrotList1[i],iTween.Hash("x", m_leftCarrotList[0].transform.position.x, "y", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.y +
                                                                (m_leftCarrotList[m_leftCarrotList.Count - 1].transform.Find("White").GetComponent<Renderer>().bounds.size.y
                                                                 - 0.165f) + 0.25f, "time", 0.5f,
                                                                "easeType", "linear"));
                iTween.ScaleTo(m_rightCarrotList1[i], iTween.Hash("scale", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.localScale,
                               "time", 0.5f, "easeType", "linear"));
              }
              else
              {
                iTween.MoveTo(m_rightCarrotList1[i],iTween.Hash("x", m_leftCarrotList[0].transform.position.x -
                                                                (m_leftCarrotList[0].transform.Find("White").GetComponent<Renderer>().bounds.size.x
                                                                 - 0.165f) * (i + m_leftCarrotList.Count - 10 - (m_temp + 1)), "y", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.y +
                                                                  (m_leftCarrotList[m_leftCarrotList.Count - 1].transform.Find("White").GetComponent<Renderer>().bounds.size.y
                                                                  - 0.165f) + 0.25f, "time", 0.5f,
                                                                "easeType", "linear"));
                iTween.ScaleTo(m_rightCarrotList1[i], iTween.Hash("scale", m_leftCarrotList[m_leftCarrotList.Count - 1].transform.localScale,
                               "time", 0.5f, "easeType", "linear"));
              }
            }
            yield return new WaitForSeconds (0.55f);

            // Refilled carrots are inserted at their original front indices and extra ones are
            // appended, so the list order keeps matching the grid.
            for (int i = 0; i < m_temp1 + 1; ++i)
            {
              if (i < m_temp + 1)
              {
                m_leftCarrotList.Insert (i, m_rightCarrotList1[i]);
              }
              else
              {
                m_leftCarrotList.Add (m_rightCarrotList1[i]);
              }
            }
          }
          else
          {
            // Wrong second operand in this branch: the same nudge, drop and blink as the other
            // failure paths.
            iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject1.transform.position.x,
                                                "y", m_rightNumObject1.transform.position.y - 1.0f + 0.05f,
                                                "time", 0.2f, "easeType", "linear"));

            iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject1.transform.position.x - 1.5f,
                                                  "y", m_rightNumObject1.transform.position.y - 1.0f + 0.05f, "time", 0.2f, "easeType", "linear"));

            yield return new WaitForSeconds (0.25f);

            iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject1.transform.position.x,
                                                "y", m_rightNumObject1.transform.position.y - 1.5f,
                                                "time", 0.2f, "easeType", "linear"));

            iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject1.transform.position.x - 1.5f,
                                                  "y", m_rightNumObject1.transform.position.y - 1.5f, "time", 0.2f, "easeType", "linear"));

            yield return new WaitForSeconds (0.25f);
            if (m_temp1 + 1 < 10)
            {
              m_moveNum.transform.Find((m_temp1 + 1) + "_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
            }
            else
            {
              m_moveNum.transform.Find("1").Find("1_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
              m_moveNum.transform.Find("0").Find("0_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
            }
            m_moveSign.transform.Find(m_moveSign.name + "_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
            for (int i = 0; i < 5; ++i)
            {
              if (i % 2 == 0)
              {
                m_rightNumObject1.transform.Find(m_rightNum1[m_currentTest] + "_h").gameObject.SetActive(true);
                m_sign1.transform.Find(m_sign1.name + "_h").gameObject.SetActive(true);
                if (m_temp1 + 1 < 10)
                {
                  m_moveNum.transform.Find((m_temp1 + 1) + "_h1").gameObject.SetActive(false);
                }
                else
                {
                  m_moveNum.transform.Find("1").Find("1_h1").gameObject.SetActive(false);
                  m_moveNum.transform.Find("0").Find("0_h1").gameObject.SetActive(false);
                }
                m_moveSign.transform.Find(m_moveSign.name + "_h1").gameObject.SetActive(false);
              }
              else
              {
                m_rightNumObject1.transform.Find(m_rightNum1[m_currentTest] + "_h").gameObject.SetActive(false);
                m_sign1.transform.Find(m_sign1.name + "_h").gameObject.SetActive(false);
                if (m_temp1 + 1 < 10)
                {
                  m_moveNum.transform.Find((m_temp1 + 1) + "_h1").gameObject.SetActive(true);
                }
                else
                {
                  m_moveNum.transform.Find("1").Find("1_h1").gameObject.SetActive(true);
                  m_moveNum.transform.Find("0").Find("0_h1").gameObject.SetActive(true);
                }
                m_moveSign.transform.Find(m_moveSign.name + "_h1").gameObject.SetActive(true);
              }
              yield return new WaitForSeconds (0.3f);
            }

            m_currentTestIsCorrect = false;
            m_rightNum[m_currentTest] = m_initNum;
            m_rightNum1[m_currentTest] = m_initNum0;
            p_beaconMiddle.transform.position = new Vector3 (-8.0f, 0.0f, 0.0f);
            Finish();
            yield break;
          }
        }
      }

      // The sum is always shown as the generated m_sumNum. A right answer means the store now
      // holds that many carrots.
      m_moveNum = Instantiate (m_numArrayList[m_sumNum[m_currentTest]]);
      // The numeral value comes from m_sumNum, not from counting the store list.
      m_moveNum.name = "SumMoveNum";
      if (m_sumNum[m_currentTest] >= 10)
      {
        m_moveNum.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;
        m_moveNum.transform.Find("0").GetComponent<SpriteRenderer>().enabled = false;
        m_moveNum.transform.Find("1").Find("h").gameObject.SetActive(true);
        m_moveNum.transform.Find("0").Find("h").gameObject.SetActive(true);
        m_moveNum.transform.Find("1").Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
        m_moveNum.transform.Find("0").Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
      }
      else
      {
        m_moveNum.GetComponent<SpriteRenderer>().enabled = false;
        m_moveNum.transform.Find("h").gameObject.SetActive(true);
        m_moveNum.transform.Find("h").GetComponent<SpriteRenderer>().sortingOrder = 5;
      }
      // Up to 10 carrots is one row, centred on first to last. More than 10 centres on the full
      // first row, indices 0 to 9.
      if (m_sumNum[m_currentTest] <= 10)
      {
        // Example: a sum of 7 centres between entries 0 and 6, 2 above entry 6.
        m_moveNum.transform.position = new Vector3(m_leftCarrotList[0].transform.position.x +
                                                  (m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.x -
                                                   m_leftCarrotList[0].transform.position.x) * 0.5f,
                                                  m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.y + 2.0f, 0);
      }
      else
      {
        // Entry 9 ends row one, and y comes from the last entry, which sits in row two.
        m_moveNum.transform.position = new Vector3(m_leftCarrotList[0].transform.position.x +
                                                  (m_leftCarrotList[9].transform.position.x -
                                                   m_leftCarrotList[0].transform.position.x) * 0.5f,
                                                  m_leftCarrotList[m_leftCarrotList.Count - 1].transform.position.y + 2.0f, 0);
      }
      m_moveNum.SetActive(false);

      // The final pass draws one line per entry left in m_leftCarrotList.
      for (int i = 0; i < m_leftCarrotList.Count; ++i)
      {
        GameObject temp = new GameObject("Point");
        temp.transform.position = m_leftCarrotList[i].transform.position
                                  + new Vector3(0.0f, m_carrotPrefab.transform.Find("White").GetComponent<Renderer>().bounds.size.y * 0.5f, 0.0f);
        m_lineStartPos.Add(temp);
      }
      for (int i = 0; i < m_lineStartPos.Count; ++i)
      {
        m_lineEndPos.Add(m_leftCarrotList[i]);
      }
      m_isDrawLine = true;

      for(int i = 0; i < m_lineStartPos.Count; ++i)
      {
        iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_moveNum.transform.position.x,
                                                      "y", m_moveNum.transform.position.y - 0.6f,
                                                      "time", 0.5f, "easeType", "linear"));
      }

      yield return new WaitForSeconds(0.55f);
      m_moveNum.SetActive(true);
      yield return new WaitForSeconds(0.3f);
      m_isDrawLine = false;

      for (int i = 0; i < m_lineStartPos.Count; ++i)
      {
        Destroy (m_lineStartPos[i]);
      }
      m_lineStartPos.Clear ();
      m_lineEndPos.Clear ();

      yield return new WaitForSeconds(0.3f);

      // Same two-stage path, into the sum slot.
      iTween.MoveTo(m_moveNum, iTween.Hash("x", m_sumNumObject.transform.position.x, "y", m_sumNumObject.transform.position.y - 1.0f,
                                           "time", 0.5f, "easeType", "linear"));
      yield return new WaitForSeconds(0.55f);

      iTween.MoveTo(m_moveNum, iTween.Hash("y", m_sumNumObject.transform.position.y,
                                           "time", 0.5f, "easeType", "linear"));

      yield return new WaitForSeconds(0.55f);

      Destroy (m_moveNum);
      if (m_sumNum[m_currentTest] >= 10)
      {
        m_sumNumObject.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;
        m_sumNumObject.transform.Find("0").GetComponent<SpriteRenderer>().enabled = false;
        m_sumNumObject.transform.Find("1").Find("1_l").gameObject.SetActive(true);
        m_sumNumObject.transform.Find("0").Find("0_l").gameObject.SetActive(true);
      }
      else
      {
        m_sumNumObject.GetComponent<SpriteRenderer>().enabled = false;
        m_sumNumObject.transform.Find(m_sumNum[m_currentTest] + "_l").gameObject.SetActive(true);
      }

      // Set only here, after the whole animation. Every wrong path sets it false before calling
      // Finish.
      m_currentTestIsCorrect = true;

      // Mirrors the player's x for the success feedback.
      p_player.transform.position = new Vector3 (-p_player.transform.position.x, 0, 0);
      Finish();
    }
    else
    {
      // Example: expected 3, counted 5. The numeral and sign shake and drop, then 3_h on the slot
      // and 5_h1 on the moving numeral alternate five times.
      iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject.transform.position.x,
                                           "y", m_rightNumObject.transform.position.y - 1.0f + 0.05f,
                                           "time", 0.2f, "easeType", "linear"));

      iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject.transform.position.x - 1.5f,
                                            "y", m_rightNumObject.transform.position.y - 1.0f + 0.05f, "time", 0.2f, "easeType", "linear"));

      yield return new WaitForSeconds (0.25f);

      iTween.MoveTo(m_moveNum, iTween.Hash("x", m_rightNumObject.transform.position.x, "y", m_rightNumObject.transform.position.y - 1.5f,
      "time", 0.2f, "easeType", "linear"));

      iTween.MoveTo(m_moveSign, iTween.Hash("x", m_rightNumObject.transform.position.x - 1.5f, "y", m_rightNumObject.transform.position.y - 1.5f,
      "time", 0.2f, "easeType", "linear"));

      yield return new WaitForSeconds (0.25f);
      if (m_temp + 1 < 10)
      {
        m_moveNum.transform.Find((m_temp + 1) + "_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
      }
      else
      {
        m_moveNum.transform.Find("1").Find("1_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
        m_moveNum.transform.Find("0").Find("0_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
      }
      m_moveSign.transform.Find(m_moveSign.name + "_h1").GetComponent<SpriteRenderer>().sortingOrder = 6;
      for (int i = 0; i < 5; ++i)
      {
        if (i % 2 == 0)
        {
          m_rightNumObject.transform.Find(m_rightNum[m_currentTest] + "_h").gameObject.SetActive(true);
          m_sign.transform.Find(m_sign.name + "_h").gameObject.SetActive(true);
          if (m_temp + 1 < 10)
          {
            m_moveNum.transform.Find((m_temp + 1) + "_h1").gameObject.SetActive(false);
          }
          else
          {
            m_moveNum.transform.Find("1").Find("1_h1").gameObject.SetActive(false);
            m_moveNum.transform.Find("0").Find("0_h1").gameObject.SetActive(false);
          }
          m_moveSign.transform.Find(m_moveSign.name + "_h1").gameObject.SetActive(false);
        }
        else
        {
          m_rightNumObject.transform.Find(m_rightNum[m_currentTest] + "_h").gameObject.SetActive(false);
          m_sign.transform.Find(m_sign.name + "_h").gameObject.SetActive(false);
          if (m_temp + 1 < 10)
          {
            m_moveNum.transform.Find((m_temp + 1) + "_h1").gameObject.SetActive(true);
          }
          else
          {
            m_moveNum.transform.Find("1").Find("1_h1").gameObject.SetActive(true);
            m_moveNum.transform.Find("0").Find("0_h1").gameObject.SetActive(true);
          }
          m_moveSign.transform.Find(m_moveSign.name + "_h1").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds (0.3f);
      }

      // The arrays get the generated values back, so a redo compares against them again.
      m_currentTestIsCorrect = false;
      m_rightNum[m_currentTest] = m_initNum;
      m_rightNum1[m_currentTest] = m_initNum0;
      // Resets the player and beacons to the failure positions before Finish reports the failure.
      p_player.transform.position = new Vector3 (-10.0f, -3.5f, 0f);
      p_beaconMiddle.transform.position = new Vector3 (-9.0f, 0.0f, 0.0f);
      p_beaconLeft.transform.position = new Vector3 (-11.5f, 0.0f, 0.0f);
      // Finish reports the failure, and m_currentTest stays where it is.
      Finish();
    }
  }

  /// <summary>
  /// Rebuilds every line each frame from the current point positions, since the Points are
  /// tweening. Old lines are destroyed first so they do not pile up. Start and end lists must have
  /// the same length and order.
  /// </summary>
  private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
  {
    VectorLine.Destroy(ListLines);
    ListLines.Clear ();

    // Loops over tempStart. ScaleStoreAndCar fills both lists to the same count, so every index is
    // valid in tempEnd.
    for (int i = 0; i < tempStart.Count; i++)
    {
      // Draw a line
      linePoints [0] = new Vector2 (tempStart [i].transform.position.x, tempStart [i].transform.position.y);
      // The line ends half a carrot height above the carrot's pivot.
      linePoints [1] = new Vector2 (tempEnd [i].transform.position.x, tempEnd [i].transform.position.y + m_carrotPrefab.transform.Find ("White").GetComponent<Renderer> ().bounds.size.y * 0.5f);
      // Each line uses p_defaultMaterial at width 0.05 and is coloured blue before drawing.
      line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.05f);
      line.SetColor (Color.blue);
      line.Draw ();
      ListLines.Add (line);
    }

    // VectorCanvas is switched to world space and sortingOrder 15 once, so the lines draw over the
    // scene sprites. The < 15 check avoids redoing it every frame.
    if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15)
    {
      GameObject tempObject = GameObject.Find ("VectorCanvas");
      tempObject.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
      tempObject.GetComponent<Canvas> ().sortingOrder = 15;
    }
  }
}
