/*
 * Runs a transformation puzzle in which a start figure, whose sprite key names a shape and a
 * color, rolls right through a machine and must end up matching a finish figure. BuildSectionUI
 * lays out the machine, the start, the finish and three or four option cards for the current
 * level: 0 changes shape, 1 changes size, 2 changes color and 3 mixes all of these. It records the
 * one correct card in _correctGo. MouseDown flies the picked card into the machine, destroys the
 * others and, after three seconds, sets _isMove so that Update drives MoveAndChange every frame.
 * MoveAndChange checks the card's input side at the machine's edge, applies the card's change at
 * the machine's center and judges the result at the finish. WaitForTime chains the delays and
 * failure animations into Finish, which reports progress out of _maxTest, and NewTest tears the
 * scene down and rebuilds it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DataHashTable = System.Collections.Generic.Dictionary<string, object>;
using DataArrayList = System.Collections.Generic.List<object>;

/// <summary>
/// p_assetBundle, p_player, the beacons, p_blocked and the success and failure reporting used below
/// are inherited from SectionManager.
/// </summary>
public class AttributeTransformManager : SectionManager
{
  /// <summary>
  /// Set once the chosen card has reached the machine; while true, MoveAndChange advances the start
  /// figure every frame.
  /// </summary>
  private bool _isMove;
  /// <summary>
  /// In level 0 these hold the start and finish shapes, in level 2 the start and finish colors;
  /// they become the two faces of the correct card.
  /// </summary>
  private string _leftOption;
  private string _rightOption;
  /// <summary>
  /// Starts true so the card's change is applied only once, when the start figure reaches the
  /// machine's center; it is set back to true whenever a run stops.
  /// </summary>
  private bool _isChange = true;
  /// <summary>
  /// Limits the input-side check that color and shape cards get at the machine's left edge to a
  /// single frame.
  /// </summary>
  private bool _isJudge = true;

  /// <summary>
  /// The card the player picked; its name selects the transformation in MoveAndChange, after
  /// MouseDown renames it in levels 0 and 2.
  /// </summary>
  private GameObject _selectOption;
  private GameObject _optionGo1;
  private GameObject _optionGo2;
  private GameObject _optionGo3;
  private GameObject _optionGo4;
  private GameObject _machineGo;
  private GameObject _startGo;
  private GameObject _finishGo;
  private GameObject _enterGo;
  /// <summary>
  /// Compared by reference with _selectOption in JudgeTrueOrFalse to decide the outcome.
  /// </summary>
  private GameObject _correctGo;
  private int _currentTest;
  private bool _currentTestIsCorrect;
  /// <summary>
  /// Set when a card is picked and blocks input in MouseActions and RedoCurrentTest; only
  /// BuildSectionUI clears it, for the next test.
  /// </summary>
  private bool _duringAnimation;
  /// <summary>
  /// Four slot positions along y = -4.5, filled by BuildSectionUI; level 3 moves them all into
  /// _randomRectList in shuffled order.
  /// </summary>
  private List<Vector3> _rectList = new List<Vector3>();
  private List<GameObject> _optionList = new List<GameObject>();
  /// <summary>
  /// Pool of "Left-Right" decoy face pairs that the SpriteAndTag methods draw from without
  /// replacement.
  /// </summary>
  private List<string> _numOfTypeList = new List<string>();
  private List<Vector3> _randomRectList = new List<Vector3>();
  private List<GameObject> _iOSEnterOrDownEffectList = new List<GameObject>();
  /// <summary>
  /// These names are sprite keys: a lone name is a card face, and "Shape_Color" is a start or
  /// finish figure whose name MoveAndChange splits on '_'.
  /// </summary>
  private string[] colorStringArray = new string[]{
    "Yellow",
    "Green",
    "Blue",
    "Red"
  };
  private string[] shapeStringArray = new string[]{
    "Circle",
    "Triangle",
    "Square"
  };
  private int _currentLevel;
  /// <summary>
  /// Object last pressed or entered; on tablets a release selects a card only while this still
  /// refers to a live object.
  /// </summary>
  private GameObject m_isDown;

  private int[] m_upOrDown;
  private Vector2[] m_playerPos;
  /// <summary>
  /// Denominator of the progress value passed to the status bar in Finish.
  /// </summary>
  private int _maxTest = 7;
  private GameObject _BigChangeSmallOptionPrefab;
  private GameObject _SmallChangeBigOptionPrefab;
  private GameObject _ColorOrShapeOptionPrefab;
  private GameObject _MachinePrefab;
  private GameObject _StartOrFinishPrefab;
  private GameObject m_iOSConfirmButton;
  private GameObject m_confirmedResult;
  private static Dictionary<string, int> cfs;
  private static Dictionary<string, int> cft;
  private static Dictionary<string, int> cfu;

  /// <summary>
  /// LoadAssetBundle must run before BuildSectionUI, which instantiates the cached prefabs, and
  /// InitGameVariables must run before it because the layout branches on _currentLevel.
  /// </summary>
  private void Start()
  {
    BuildCommonUI();
    LoadAssetBundle();
    InitAllfont();
    InitGameVariables();
    _currentTest = 0;
    BuildSectionUI();
  }

  /// <summary>
  /// Nothing moves while p_blocked is set; otherwise the flags inside MoveAndChange decide whether
  /// the figure advances.
  /// </summary>
  private void Update()
  {
    if(!p_blocked)
      {
        MoveAndChange();
      }
  }

  /// <summary>
  /// Caches the five prefabs that BuildSectionUI instantiates for every test.
  /// </summary>
  protected override void LoadAssetBundle()
  {
    _BigChangeSmallOptionPrefab = p_assetBundle.LoadAsset<GameObject>("BigChangeSmallOptionPrefab");
    _SmallChangeBigOptionPrefab = p_assetBundle.LoadAsset<GameObject>("SmallChangeBigOptionPrefab");
    _ColorOrShapeOptionPrefab = p_assetBundle.LoadAsset<GameObject>("ColorOrShapeOptionPrefab");
    _MachinePrefab = p_assetBundle.LoadAsset<GameObject>("MachinePrefab");
    _StartOrFinishPrefab = p_assetBundle.LoadAsset<GameObject>("StartOrFinishPrefab");
  }

  protected override void InitGameVariables()
  {
    _currentLevel = GameController.Instance.currentLevel;
  }

  private void InitAllfont()
  {

  }

  /// <summary>
  /// Appends to _rectList and _optionList, so it expects empty lists: the field initializers on the
  /// first run and NewTest afterwards.
  /// </summary>
  protected override void BuildSectionUI()
  {
    GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Bg2&&4");

    _duringAnimation = false;
    ChangeiOSConfirmButton(false);
    p_beaconLeft.transform.position = new Vector3(-11,0,0);
    p_beaconMiddle.transform.position = new Vector2(0,0);
    p_player.transform.position = new Vector2(-9,-3.8f);
    _machineGo = Instantiate(_MachinePrefab);
    _machineGo.name = "Machine";
    // Slot spacing is derived from the rendered width of the machine's Option child.
    Vector3 selfSize = _machineGo.transform.Find("Option").GetComponent<Renderer>().bounds.size;
    float xOffset = ((float)(8 - selfSize.x * 2)) / 2.5f;//括號裡是橫軸距離
    // For a width of 1, xOffset is (8 - 2) / 2.5 = 2.4, so the slots sit 3.4 apart at x = -5.1,
    // -1.7, 1.7 and 5.1.
    for(int index = 0;index < 4;index ++)
      {
        _rectList.Add(new Vector3((index - 1.5f) * (selfSize.x + xOffset), -4.5f, 0));
      }

    _startGo = Instantiate(_StartOrFinishPrefab);
    _startGo.name = "Start";
    // A random color index from 0 to 3 and a shape index from 0 to 2 select one of twelve
    // "Shape_Color" start figures.
    string twoColumnRandomString = colorStringArray[UnityEngine.Random.Range(0, 4)];
    string twoRowRandomString = shapeStringArray[UnityEngine.Random.Range(0, 3)];
    _startGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(twoRowRandomString + "_" + twoColumnRandomString);
    // Setting y to -0.87 plus half the rendered height keeps the figure's bottom on the ground
    // line at y = -0.87; the same formula recurs wherever a figure is resized.
    _startGo.transform.localPosition = new Vector3(-5.0f, -0.87f + _startGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
    if(_currentLevel == 0 || _currentLevel == 2)
      {
        if(_currentLevel == 0)
          {
            _leftOption = twoRowRandomString;
            _finishGo = Instantiate(_StartOrFinishPrefab);
            _finishGo.name = "Finish";
            string twoRowRandomString1 = null;
            // Redraws until the finish shape differs from the start shape; if every one of the
            // 10000 draws matched, the last draw, equal to the start, would be kept.
            for(int index = 0;index < 10000;index ++)
              {
                twoRowRandomString1 = shapeStringArray[UnityEngine.Random.Range(0, 3)];
                if(twoRowRandomString1 != twoRowRandomString)
                  {
                    break;
                  }
              }
            _rightOption = twoRowRandomString1;
            _finishGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(twoRowRandomString1 + "_" + twoColumnRandomString);
            _finishGo.transform.localScale = _startGo.transform.localScale;
            _finishGo.transform.localPosition = new Vector3(5.0f, -0.87f + _finishGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
          }
        if(_currentLevel == 2)
          {
            // Level 2 mirrors level 0 with colors: the finish keeps the start's shape and takes a
            // different color.
            _leftOption = twoColumnRandomString;
            _finishGo = Instantiate(_StartOrFinishPrefab);
            _finishGo.name = "Finish";
            string twoColumnRandomString1 = null;
            for(int index = 0;index < 10000;index ++)
              {
                twoColumnRandomString1 = colorStringArray[UnityEngine.Random.Range(0, 4)];
                if(twoColumnRandomString1 != twoColumnRandomString)
                  {
                    break;
                  }
              }
            _rightOption = twoColumnRandomString1;
            _finishGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(twoRowRandomString + "_" + twoColumnRandomString1);
            _finishGo.transform.localScale = _startGo.transform.localScale;
            _finishGo.transform.localPosition = new Vector3(5.0f, -0.87f + _finishGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
          }
        // All four cards share one prefab; the level's SpriteAndTag method sets their faces
        // afterwards and picks _correctGo.
        _optionGo1 = Instantiate(_ColorOrShapeOptionPrefab);
        _optionGo1.name = "Option1";
        _optionGo1.transform.localPosition = _rectList[0];
        _optionList.Add(_optionGo1);
        _optionGo2 = Instantiate(_ColorOrShapeOptionPrefab);
        _optionGo2.name = "Option2";
        _optionGo2.transform.localPosition = _rectList[1];
        _optionList.Add(_optionGo2);
        _optionGo3 = Instantiate(_ColorOrShapeOptionPrefab);
        _optionGo3.name = "Option3";
        _optionGo3.transform.localPosition = _rectList[2];
        _optionList.Add(_optionGo3);
        _optionGo4 = Instantiate(_ColorOrShapeOptionPrefab);
        _optionGo4.name = "Option4";
        _optionGo4.transform.localPosition = _rectList[3];
        _optionList.Add(_optionGo4);
        if(_currentLevel == 0)
          {
            shapeOptionSpriteAndTag();
          }
        if(_currentLevel == 2)
          {
            colorOptionSpriteAndTag();
          }
      }
    if(_currentLevel == 1)
      {
        // Big comes from the SmallChangeBig prefab and Small from BigChangeSmall; Original reuses
        // BigChangeSmall with its Sprite child hidden, and the three slots are shifted right by 1,
        // 2 and 3 units.
        _optionGo1 = Instantiate(_SmallChangeBigOptionPrefab);
        _optionGo1.name = "Big";
        _optionGo1.transform.localPosition = new Vector3(_rectList[0].x + 1f, _rectList[0].y, _rectList[0].z);
        _optionList.Add(_optionGo1);
        _optionGo2 = Instantiate(_BigChangeSmallOptionPrefab);
        _optionGo2.name = "Small";
        _optionGo2.transform.localPosition = new Vector3(_rectList[1].x + 2f, _rectList[1].y, _rectList[1].z);
        _optionList.Add(_optionGo2);
        _optionGo3 = Instantiate(_BigChangeSmallOptionPrefab);
        _optionGo3.name = "Original";
        _optionGo3.transform.localPosition = new Vector3(_rectList[2].x + 3f, _rectList[2].y, _rectList[2].z);
        _optionGo3.transform.Find("Sprite").gameObject.SetActive(false);
        _optionList.Add(_optionGo3);

        _finishGo = Instantiate(_StartOrFinishPrefab);
        _finishGo.name = "Finish";
        _finishGo.transform.GetComponent<SpriteRenderer>().sprite = _startGo.transform.GetComponent<SpriteRenderer>().sprite;
        // randomNum values 0, 1 and 2 choose Small, Original and Big as correct, and the scale
        // below adds randomNum - 1 (-1, 0 or +1) to every axis to match that card's change.
        int randomNum = UnityEngine.Random.Range(0, 3);
        if(randomNum == 0)
          {
            _correctGo = _optionGo2;
          }
        else if(randomNum == 1)
          {
            _correctGo = _optionGo3;
          }
        else if(randomNum == 2)
          {
            _correctGo = _optionGo1;
          }
        Vector3 scale = _startGo.transform.localScale;
        _finishGo.transform.localScale = new Vector3(scale.x + (randomNum - 1), scale.y + (randomNum - 1), scale.z + (randomNum - 1));
        _finishGo.transform.localPosition = new Vector3(6, -0.87f + _finishGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
      }
    if(_currentLevel == 3)
      {
        // Each pass takes one of the index remaining slots, so the slots come out in random order
        // without repeats, and _rectList ends empty.
        for(int index = 4;index > 0;index --)
          {
            int randomNum = UnityEngine.Random.Range(0, index);
            _randomRectList.Add(_rectList[randomNum]);
            _rectList.Remove(_rectList[randomNum]);
          }
        _optionGo1 = Instantiate(_ColorOrShapeOptionPrefab);
        _optionGo1.name = "Color";
        _optionGo1.transform.localPosition = _randomRectList[0];
        _optionList.Add(_optionGo1);
        _optionGo2 = Instantiate(_ColorOrShapeOptionPrefab);
        _optionGo2.name = "Shape";
        _optionGo2.transform.localPosition = _randomRectList[1];
        _optionList.Add(_optionGo2);
        _optionGo3 = Instantiate(_SmallChangeBigOptionPrefab);
        _optionGo3.name = "Big";
        _optionGo3.transform.localPosition = _randomRectList[2];
        _optionList.Add(_optionGo3);
        _optionGo4 = Instantiate(_BigChangeSmallOptionPrefab);
        _optionGo4.name = "Small";
        _optionGo4.transform.localPosition = _randomRectList[3];
        _optionList.Add(_optionGo4);

        _finishGo = Instantiate(_StartOrFinishPrefab);
        _finishGo.name = "Finish";
        // One of the four cards is chosen as correct and the finish is derived from the start: a
        // new color or shape in its sprite key, or a scale one unit larger or smaller.
        int randomOption = UnityEngine.Random.Range(0, 4);
        GameObject firstOption = _optionList[randomOption];
        Vector3 startGoScale = _startGo.transform.localScale;
        if(firstOption.name == "Color")
          {
            _correctGo = _optionGo1;
            // The correct color card's left face is the start color and its right face a different
            // color, which the finish then shows.
            string randomStr = RandomGetString(twoColumnRandomString, colorStringArray);
            _optionGo1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(twoColumnRandomString);
            _optionGo1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr);
            _finishGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(twoRowRandomString + "_" + randomStr);
            _finishGo.transform.localPosition = new Vector3(6, -0.87f + _finishGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
          }
        else if(firstOption.name == "Shape")
          {
            _correctGo = _optionGo2;
            _optionGo2.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(twoRowRandomString);
            string randomStr = RandomGetString(twoRowRandomString, shapeStringArray);
            _optionGo2.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr);
            _finishGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr + "_" + twoColumnRandomString);
            _finishGo.transform.localPosition = new Vector3(6, -0.87f + _finishGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
          }
        else if(firstOption.name == "Big")
          {
            _correctGo = _optionGo3;
            _finishGo.transform.localScale = new Vector3(startGoScale.x + 1, startGoScale.y + 1, startGoScale.z + 1);
            _finishGo.transform.GetComponent<SpriteRenderer>().sprite = _startGo.transform.GetComponent<SpriteRenderer>().sprite;
            _finishGo.transform.localPosition = new Vector3(6, -0.87f + _finishGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
          }
        else if(firstOption.name == "Small")
          {
            _correctGo = _optionGo4;
            _finishGo.transform.localScale = new Vector3(startGoScale.x - 1, startGoScale.y - 1, startGoScale.z - 1);
            _finishGo.transform.GetComponent<SpriteRenderer>().sprite = _startGo.transform.GetComponent<SpriteRenderer>().sprite;
            _finishGo.transform.localPosition = new Vector3(6, -0.87f + _finishGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
          }
        // The correct card's faces are already set; this gives the remaining color or shape cards
        // random faces.
        OtherOptionDone(firstOption);
      }
    // This assigns the same list object, so both fields refer to one list.
    _iOSEnterOrDownEffectList = _optionList;
  }

  /// <summary>
  /// On touch, a press highlights and records the object, and a release selects an option while
  /// m_isDown is still live. Leaving the object clears the record if it was the pressed one and
  /// removes the highlight.
  /// </summary>
  private void iOSMouseActions(GameObject sender, string eventString)
  {
    if(eventString == "down")
      {
        MouseEnter(sender);
      }
    if(eventString == "up" && (bool)m_isDown)
      {
        MouseDown(sender);
      }
    if(eventString == "exit")
      {
        if(sender == m_isDown)
          {
            m_isDown = null;
          }
        MouseExit(sender);
      }
  }

  /// <summary>
  /// Input is dropped during a card animation, and also after the base handler whenever p_blocked
  /// is set. On desktop, enter highlights, down selects, and any other event removes the highlight.
  /// </summary>
  protected override void MouseActions(GameObject sender, string eventString)
  {
    if(_duringAnimation)
      {
        return;
      }
    base.MouseActions(sender, eventString);
    if(p_blocked)
      {
        return;
      }
    if(sender == p_redo && eventString == "down")
      {
        RedoCurrentTest();
      }
    if(ResourceManager.Instance.isTablet)
      {
        iOSMouseActions(sender, eventString);
      }
    else if(eventString == "enter")
      {
        MouseEnter(sender);
      }
    else if(eventString == "down")
      {
        MouseDown(sender);
      }
    else
      {
        MouseExit(sender);
      }
  }

  /// <summary>
  /// Only the listed option names react; clicks on any other object are ignored.
  /// </summary>
  private void MouseDown(GameObject sender)
  {
    switch(sender.name)
      {
      case "Option1":
      case "Option2":
      case "Option3":
      case "Option4":
      case "Big":
      case "Small":
      case "Original":
      case "Color":
      case "Shape":
      {
        _selectOption = sender;
        // Disabling the collider stops further pointer events on the card while it flies into the
        // machine.
        sender.transform.GetComponent<BoxCollider2D>().enabled = false;
        // In levels 0 and 2 the generic Option names are replaced so that MoveAndChange treats the
        // card as a shape or a color card.
        if(_currentLevel == 0)
          {
            _selectOption.transform.name = "Shape";
          }
        if(_currentLevel == 2)
          {
            _selectOption.transform.name = "Color";
          }
        GameObject containerGo = _machineGo.transform.Find("Option").gameObject;
        // Detaching the machine's Option slot makes its localPosition equal its world position,
        // which is read as the flight target before the slot is reparented.
        containerGo.transform.parent = null;
        Vector3 doneVector = containerGo.transform.localPosition;
        iTween.MoveTo(sender, iTween.Hash("x", doneVector.x, "y", doneVector.y, "z", doneVector.z, "time", 3));
        containerGo.transform.parent = _machineGo.transform;
        DestroyOtherOptionGameobject(sender);
        // After the three-second flight, WaitForTime sets _isMove and the start figure begins to
        // roll.
        StartCoroutine(WaitForTime(3, sender, "1"));
        break;
      }
      }
  }

  private void MouseExit(GameObject sender)
  {
    switch(sender.name)
      {
      case "Option1":
      case "Option2":
      case "Option3":
      case "Option4":
      case "Big":
      case "Small":
      case "Original":
      case "Color":
      case "Shape":
      {
        sender.transform.Find("EnterEffect").gameObject.SetActive(false);
        break;
      }
      }
  }

  /// <summary>
  /// m_isDown is recorded for any sender, while the highlight and _enterGo are set only for
  /// options.
  /// </summary>
  private void MouseEnter(GameObject sender)
  {
    m_isDown = sender;
    switch(sender.name)
      {
      case "Option1":
      case "Option2":
      case "Option3":
      case "Option4":
      case "Big":
      case "Small":
      case "Original":
      case "Color":
      case "Shape":
      {
        _enterGo = sender;
        sender.transform.Find("EnterEffect").gameObject.SetActive(true);
        break;
      }
      }
  }

  /// <summary>
  /// Destroyed cards stay in _optionList as destroyed references until NewTest replaces the list.
  /// </summary>
  private void DestroyOtherOptionGameobject(GameObject sender)
  {
    foreach(GameObject go in _optionList)
      {
        if(go != sender)
          {
            Destroy(go);
          }
      }
  }

  /// <summary>
  /// Returns a random element of giveArray that differs from giveStr, making up to 1000 draws; if
  /// none differs, for example when the array holds only giveStr, it returns null.
  /// </summary>
  private string RandomGetString(string giveStr, string[] giveArray)
  {
    string str = null;
    for(int index = 0;index < 1000;index ++)
    {
      int randomNum = UnityEngine.Random.Range(0, giveArray.Length);
      if(giveArray[randomNum] != giveStr)
      {
        str = giveArray[randomNum];
        return str;
      }
    }
    return str;
  }

  /// <summary>
  /// type picks a stage: "1" locks input and starts the roll after second seconds. "2" blinks go's
  /// MistakeEffect and then continues as "3" with second = 3. "3" sinks the start figure, moves
  /// p_beaconMiddle and calls Finish.
  /// </summary>
  IEnumerator WaitForTime(float second, GameObject go, string type)
  {
    if(type == "1")
      {
        _duringAnimation = true;
        yield return new WaitForSeconds(second);
        _isMove = true;
        _isJudge = true;
      }
    if(type == "2")
      {
        yield return new WaitForSeconds(second);
        go.transform.Find("MistakeEffect").gameObject.SetActive(false);
        // With the 0.2 seconds passed by MoveAndChange, the blink takes 0.6 seconds before the
        // sink begins.
        yield return new WaitForSeconds(second);
        go.transform.Find("MistakeEffect").gameObject.SetActive(true);
        yield return new WaitForSeconds(second);
        go.transform.Find("MistakeEffect").gameObject.SetActive(false);
        type = "3";
        second = 3;
      }
    if(type == "3")
      {
        yield return new WaitForSeconds(1);
        // The target puts the figure's bottom at y = -5.28, below the ground line; with second = 3
        // the wait is one second and the sink lasts two.
        iTween.MoveTo(_startGo, iTween.Hash("y", -5.28f + _startGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, "time", (second-1)));
        yield return new WaitForSeconds(second-1);
        // The middle beacon is placed at the sunken figure's left edge before the result is
        // reported.
        p_beaconMiddle.transform.position = new Vector2(_startGo.transform.localPosition.x - _startGo.transform.GetComponent<Renderer>().bounds.size.x / 2.0f, 0);
        Finish();
      }
  }

  private void MoveAndChange()
  {
    if(_isMove)
      {
        // The figure advances 2 units per second, independent of frame rate through
        // Time.deltaTime, and y is recomputed so its bottom stays on the ground line after any
        // rescale.
        _startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x + Time.deltaTime * 2, -0.87f + _startGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
        if(_selectOption.name == "Color" || _selectOption.name == "Shape")
          {
            // Fires once the start's right edge is 0.26 units past the machine's left edge, that
            // is x >= machineX - machineHalfWidth - startHalfWidth + 0.26.
            if(_startGo.transform.localPosition.x >= (_machineGo.transform.localPosition.x - _machineGo.transform.GetComponent<Renderer>().bounds.size.x / 2.0f - _startGo.transform.GetComponent<Renderer>().bounds.size.x / 2.0f + 0.26f) && _isJudge)
              {
                // Index 0 is the shape and index 1 the color. For example, Circle_Red meeting a
                // color card with a Blue left face fails here, stops the roll and starts the
                // mistake blink.
                string[] spriteString = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
                if(_selectOption.name == "Color" && spriteString[1] != _selectOption.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name)
                  {
                    _machineGo.transform.Find("MistakeEffect").gameObject.SetActive(true);
                    _currentTestIsCorrect = false;
                    _isMove = false;
                    StartCoroutine(WaitForTime(0.2f, _machineGo, "2"));
                  }
                if(_selectOption.name == "Shape" && spriteString[0] != _selectOption.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name)
                  {
                    _machineGo.transform.Find("MistakeEffect").gameObject.SetActive(true);
                    _currentTestIsCorrect = false;
                    _isMove = false;
                    StartCoroutine(WaitForTime(0.2f, _machineGo, "2"));
                  }
                _isJudge = false;
              }
          }
        // At the machine's center the card acts once. A color card turns Circle_Red with a
        // Red-to-Blue face into Circle_Blue, Big and Small add or subtract 1 on every scale axis,
        // and Original changes nothing.
        if(_startGo.transform.localPosition.x >= _machineGo.transform.localPosition.x && _isChange)
          {
            if(_selectOption.name == "Color" || _selectOption.name == "Shape")
              {
                string[] spriteString = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
                string rightOptionSprite = _selectOption.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
                if(_selectOption.name == "Color")
                  {
                    _startGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(spriteString[0] + "_" + rightOptionSprite);
                  }
                if(_selectOption.name == "Shape")
                  {
                    _startGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(rightOptionSprite + "_" + spriteString[1]);
                  }
              }
            Vector3 startGoScale = _startGo.transform.localScale;
            if(_selectOption.name == "Big")
              {
                _startGo.transform.localScale = new Vector3(startGoScale.x + 1, startGoScale.y + 1, startGoScale.z + 1);
                _startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x, -0.87f + _startGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
              }
            else if(_selectOption.name == "Small")
              {
                _startGo.transform.localScale = new Vector3(startGoScale.x - 1, startGoScale.y - 1, startGoScale.z - 1);
                _startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x, -0.87f + _startGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f, 0);
              }
            else if(_selectOption.name == "Original")
              {

              }
            _isChange = false;
          }
        // Runs on every frame while the two figures overlap horizontally, meaning the center gap
        // is at most the sum of their half widths; a wrong pick stops the roll on the first such
        // frame.
        if(_finishGo.transform.localPosition.x - _startGo.transform.localPosition.x <= (_startGo.transform.GetComponent<Renderer>().bounds.size.x / 2.0f + _finishGo.transform.GetComponent<Renderer>().bounds.size.x / 2.0f))
          {
            JudgeTrueOrFalse();
          }
        // Once the start passes the finish's center, the flags are reset for the next run and
        // Finish reports according to _currentTestIsCorrect.
        if(_startGo.transform.localPosition.x >= _finishGo.transform.localPosition.x)
          {
            _isMove = false;
            _isChange = true;
            _isJudge = true;
            Finish();
          }
      }
  }

  /// <summary>
  /// Fills the four level-0 cards: one card gets the correct shape pair and the other three get
  /// distinct wrong pairs.
  /// </summary>
  private void shapeOptionSpriteAndTag()
  {
    //Random.Range(0, 4)-->從四個option選擇
    int randomNum = UnityEngine.Random.Range(0, 4);
    // The chosen card gets the correct pair and is set aside so that the loops below fill only the
    // other three.
    GameObject go = _optionList[randomNum];
    go.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(_leftOption);
    go.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(_rightOption);
    _correctGo = go;
    _optionList.Remove(go);
    string combination = null;
    string randomKey = null;
    int numOfType = 0;
    // Collects every ordered pair of different shapes except the correct one, 9 - 3 - 1 = 5 pairs;
    // for Circle to Square these are Circle-Triangle, Triangle-Circle, Triangle-Square,
    // Square-Circle and Square-Triangle.
    for(int index1 = 0;index1 < 3;index1 ++)
      {
        for(int index2 = 0;index2 < 3;index2 ++)
          {
            if(shapeStringArray[index1] == shapeStringArray[index2] || (shapeStringArray[index1] == _leftOption && shapeStringArray[index2] == _rightOption))
              {
                continue;
              }
            combination = shapeStringArray[index1] + "-" +shapeStringArray[index2];
            _numOfTypeList.Add(combination);
            numOfType ++;
          }
      }
    // Each decoy draws and removes a pair, so no two decoys repeat and none equals the correct
    // card.
    for(int index = 0;index < 3;index ++)
      {
        int randomNum1 = UnityEngine.Random.Range(0, _numOfTypeList.Count);
        GameObject go1 = _optionList[index];
        string [] shape = _numOfTypeList[randomNum1].Split('-');
        _numOfTypeList.Remove(_numOfTypeList[randomNum1]);
        go1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(shape[0]);
        go1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(shape[1]);
      }
    // Re-adding the card puts it last in the list, while on-screen positions stay as set in
    // BuildSectionUI.
    _optionList.Add(go);
  }

  /// <summary>
  /// Works like the shape version but over four colors, which leaves 16 - 4 - 1 = 11 decoy pairs
  /// for the three wrong cards.
  /// </summary>
  private void colorOptionSpriteAndTag()
  {
    //Random.Range(0, 4)-->從四個option選擇
    int randomNum = UnityEngine.Random.Range(0, 4);
    GameObject go = _optionList[randomNum];
    go.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(_leftOption);
    go.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(_rightOption);
    _correctGo = go;
    _optionList.Remove(go);
    string combination = null;
    string randomKey = null;
    int numOfType = 0;
    for(int index1 = 0;index1 < 4;index1 ++)
      {
        for(int index2 = 0;index2 < 4;index2 ++)
          {
            if(colorStringArray[index1] == colorStringArray[index2] || (colorStringArray[index1] == _leftOption && colorStringArray[index2] == _rightOption))
              {
                continue;
              }
            combination = colorStringArray[index1] + "-" +colorStringArray[index2];
            _numOfTypeList.Add(combination);
            numOfType ++;
          }
      }
    for(int index = 0;index < 3;index ++)
      {
        int randomNum1 = UnityEngine.Random.Range(0, _numOfTypeList.Count);
        GameObject go1 = _optionList[index];
        string [] color = _numOfTypeList[randomNum1].Split('-');
        _numOfTypeList.Remove(_numOfTypeList[randomNum1]);
        go1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(color[0]);
        go1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(color[1]);
      }
    _optionList.Add(go);
  }

  /// <summary>
  /// In level 3, gives every Color or Shape card other than the correct one, go, a random left face
  /// and a different right face from RandomGetString.
  /// </summary>
  private void OtherOptionDone(GameObject go)
  {
    if(go.name == "Color")
      {
        foreach(GameObject go1 in _optionList)
          {
            if(go1.name != go.name && go1.name == "Shape")
              {
                int randomNum = UnityEngine.Random.Range(0, 3);
                string randomStr = shapeStringArray[randomNum];
                string randomStr1 = RandomGetString(randomStr, shapeStringArray);
                go1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr);
                go1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr1);
              }
            else
              {
                continue;
              }
          }
      }
    if(go.name == "Shape")
      {
        foreach(GameObject go1 in _optionList)
          {
            if(go1.name != go.name && go1.name == "Color")
              {
                int randomNum = UnityEngine.Random.Range(0, 4);
                string randomStr = colorStringArray[randomNum];
                string randomStr1 = RandomGetString(randomStr, colorStringArray);
                go1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr);
                go1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr1);
              }
            else
              {
                continue;
              }
          }
      }
    if(go.name == "Small" || go.name == "Big")
      {
        foreach (GameObject go1 in _optionList)
          {
            if(go1.name != go.name)
              {
                if(go1.name == "Shape")
                  {
                    int randomNum = UnityEngine.Random.Range(0, 3);
                    string randomStr = shapeStringArray[randomNum];
                    string randomStr1 = RandomGetString(randomStr, shapeStringArray);
                    go1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr);
                    go1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr1);
                  }
                else if(go1.name == "Color")
                  {
                    int randomNum = UnityEngine.Random.Range(0, 4);
                    string randomStr = colorStringArray[randomNum];
                    string randomStr1 = RandomGetString(randomStr, colorStringArray);
                    go1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr);
                    go1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStr1);
                  }
                else
                  {
                    continue;
                  }
              }
          }
      }
  }

  /// <summary>
  /// Correctness depends on which card was picked, compared by reference with _correctGo, not on
  /// how the transformed figure looks. A wrong pick stops the roll, resets the flags and runs the
  /// sink-and-finish stage of WaitForTime.
  /// </summary>
  private void JudgeTrueOrFalse()
  {
    if(_selectOption == _correctGo)
      {
        _currentTestIsCorrect = true;
      }
    else
      {
        _isMove = false;
        _isChange = true;
        _isJudge = true;
        _currentTestIsCorrect = false;
        StartCoroutine(WaitForTime(3, p_beaconMiddle, "3"));
      }
  }

  /// <summary>
  /// On success progress is _currentTest / 7, for example 3 / 7 ≈ 0.43. The player is parked off
  /// screen at y = 100 and moved to BeaconRight 0.7 seconds later.
  /// </summary>
  private void Finish()
  {
    if(_currentTestIsCorrect)
      {
        _currentTest++;
        float progress = (float) _currentTest / _maxTest;
        UpdatePlayerOnSuccess();
        UpdateStatusBarOnSuccess(progress);
        p_player.transform.position = new Vector3(0, 100, 0);
        // Invoke looks the method up by its name string, so renaming GetInformation requires
        // changing this string too.
        Invoke("GetInformation", 0.7f);
      }
    else
      {
        UpdatePlayerOnFailure();
        UpdateStatusBarOnFailure();
      }
  }

  private void GetInformation()
  {
    p_player.transform.position = GameObject.Find("BeaconRight").transform.position;
  }
  
  /// <summary>
  /// Waits one second, then signals the end of the test through OnTestFinished.
  /// </summary>
  private IEnumerator WaitOnFailure() {
    yield return new WaitForSeconds(1.0f);
    OnTestFinished();
  }

  /// <summary>
  /// Forwards to the SectionManager implementation.
  /// </summary>
  void UpdatePlayerOnFailure()
  {
    base.UpdatePlayerOnFailure();
  }
  
  /// <summary>
  /// Destroys the per-test objects, whose other cards were already destroyed at selection, and
  /// replaces every list before BuildSectionUI appends to them again.
  /// </summary>
  protected override void NewTest()
  {
    Destroy(_startGo);
    Destroy(_finishGo);
    Destroy(_machineGo);
    Destroy(_selectOption);

    _rectList = new List<Vector3>();
    _optionList = new List<GameObject>();
    _numOfTypeList = new List<string>();
    _randomRectList = new List<Vector3>();
    _iOSEnterOrDownEffectList = new List<GameObject>();
    m_isDown = null;
    BuildSectionUI();
  }
  /// <summary>
  /// Does nothing while a card animation runs; otherwise it only resets the confirm button with
  /// ChangeiOSConfirmButton(false).
  /// </summary>
  private void RedoCurrentTest()
  {
    if(_duringAnimation)
      {
        return;
      }
    ChangeiOSConfirmButton(false);
  }

  private void InitBarrier()
  {
  }
}
