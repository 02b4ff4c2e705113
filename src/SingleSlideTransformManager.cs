/*
 * Runs a puzzle round in which the player loads a train by picking transformations (swap colour,
 * swap shape, enlarge, shrink) and watching a random shape pass through them. Pointer events
 * arrive through MouseActions, which routes clicks into MouseDown. There the picked panel moves to
 * the central sprite and the WaitForTime coroutine is started, whose string stage argument changes
 * as it runs so that one call can carry on through later stages. Stage flags set by that coroutine
 * are polled by Update, which slides the shape through the transformer frame by frame;
 * EnterTheTrain then sends the panel into the matching carriage. Once the number of distinct
 * transformations equals the number of visible carriages, the train drives off and Finish reports
 * success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SingleSlideTransformManager : SectionManager
{

    /// <summary>
    /// Set by RedoCurrentTest so that the next BuildSectionUI keeps the previous carriage count
    /// instead of drawing a new one; BuildSectionUI clears it again.
    /// </summary>
    bool _isReplay = false;
    /// <summary>
    /// True while the next colour or shape item click fills LeftSelect; false while it fills
    /// RightSelect. It flips on every item click.
    /// </summary>
    bool _isOne;
    /// <summary>
    /// Set while Update is enlarging or shrinking the shape; ScaleChange does nothing while it is
    /// false.
    /// </summary>
    bool _isScale;
    /// <summary>
    /// Read inverted: false means the colour or shape morph is running in Update, and true means it
    /// is idle.
    /// </summary>
    bool _isntOther;
    /// <summary>
    /// True until the faded copy of the shape has been made during the current pass; reset to true
    /// when the pass ends.
    /// </summary>
    bool _isCopy;
    /// <summary>
    /// True until the sprite swap has happened during the current colour or shape pass, so the swap
    /// runs once per pass.
    /// </summary>
    bool _isChange;
    /// <summary>
    /// Either "big" or "small", chosen in stage "3" of WaitForTime and passed to ScaleChange each
    /// frame.
    /// </summary>
    string _scaleType;
    string _otherType;
    /// <summary>
    /// Sprite name of the RightSelect choice, used as the target colour or shape when the sprite is
    /// swapped.
    /// </summary>
    string _rightStr;
    bool _originalIsFinish;

    /// <summary>
    /// Name of the panel that was just sent to the train, used to create a fresh panel of the same
    /// kind.
    /// </summary>
    string _instantiateGoName;
    /// <summary>
    /// Carriage index as a string, used to build paths such as "Body2/CheXiang".
    /// </summary>
    string _numberOfTrain;
    /// <summary>
    /// Number of carriages shown this round; the round ends once this many distinct transformations
    /// have been loaded.
    /// </summary>
    int _trainNumber;

    /// <summary>
    /// Panels that are hidden or shown together when one of them is picked; a panel is removed once
    /// it has entered the train.
    /// </summary>
    List<GameObject> _selectTypeList = new List<GameObject>();
    /// <summary>
    /// Distinct transformation tags in the order first loaded; a tag's index is the carriage it
    /// goes into, so repeated tags reuse a carriage.
    /// </summary>
    List<string> _trainTypeList = new List<string>();
    /// <summary>
    /// Collects the panels and their colour or shape items as they are created, and loses items and
    /// panels as they are consumed.
    /// </summary>
    List<GameObject> _iOSEnterOrDownEffectList = new List<GameObject>();

    /// <summary>
    /// Random shapes are made by combining one entry of each array into a sprite name of the form
    /// Shape_Color.
    /// </summary>
    string[] colorStringArray = { "Yellow", "Green", "Blue", "Red" };
    string[] shapeStringArray = { "Circle", "Triangle", "Square" };

    bool _isChangeColor;
    /// <summary>
    /// The half of the shape's sprite name that the transformation keeps, a shape after a colour
    /// pick or a colour after a shape pick.
    /// </summary>
    string _originalStr;

    GameObject _ColorSelectGo;
    GameObject _ShapeSelectGo;
    GameObject _SmallChangeBigGo;
    GameObject _BigChangeSmallGo;

    GameObject _MidSpriteGo;
    GameObject _TrainGo;
    GameObject _SelectTypeBorderGo;
    /// <summary>
    /// The shape that travels through the transformer; it is faded and destroyed by
    /// ChangeAndDestroy after it reaches the train.
    /// </summary>
    GameObject _OriginalGo;
    /// <summary>
    /// Faded copy of the shape left behind at the transformer's entrance, destroyed together with
    /// the shape.
    /// </summary>
    GameObject _copyOriginalGo;
    /// <summary>
    /// The panel currently being applied; stages "2" and "3" of WaitForTime and EnterTheTrain all
    /// read it.
    /// </summary>
    GameObject _selectGo;


    /// <summary>
    /// Count of solved tests, used with _maxTest to compute the status bar progress.
    /// </summary>
    int _currentTest = 0;
    int _maxTest = 3;
    bool _currentTestIsCorrect = false;
    /// <summary>
    /// While true, MouseActions ignores all input and RedoCurrentTest does nothing, so a stage
    /// cannot be started twice.
    /// </summary>
    bool _duringAnimation = false;
    int _currentLevel;

    private GameObject _colorSelectPrefab;
    private GameObject _shapeSelectPrefab;
    private GameObject _smallChangeBigPrefab;
    private GameObject _bigChangeSmallPrefab;
    private GameObject _trainPrefab;
    private GameObject _midSpritePrefab;
    private GameObject _selectTypeBorderPrefab;
    private GameObject _originalGameobjectPrefab;

    /// <summary>
    /// On tablets, the object that got the last "down"; an "up" only counts as a click while it is
    /// still set.
    /// </summary>
    private GameObject m_isDown;
    private int[] m_upOrDown;
    private Vector2[] m_playerPos;
    private GameObject m_confirmedResult;





    // Use this for initialization
    void Start()
    {
        // The asset bundle prefabs must be loaded and the level read before BuildSectionUI, which
        // instantiates those prefabs and branches on the level.
        BuildCommonUI();

        LoadAssetBundle();
        InitAllfont();

        InitGameVariables();

        _currentTest = 0;

        BuildSectionUI();


    }

    // Update is called once per frame
    void Update()
    {
        // All three calls run each frame but return at once unless WaitForTime has set their
        // flags, so at most one transformation animates at a time.
        if (!p_blocked)
        {
            ScaleChange(_scaleType);
            ColorOrShapeStartChange(_otherType, _rightStr, _originalStr);

            ChangeAndDestroy();

        }

    }

    /// <summary>
    /// Loads every prefab this section instantiates; BuildSectionUI and the WaitForTime stages rely
    /// on these fields being set.
    /// </summary>
    override protected void LoadAssetBundle()
    {
        _colorSelectPrefab = p_assetBundle.LoadAsset<GameObject>("ColorSelectPrefab");
        _shapeSelectPrefab = p_assetBundle.LoadAsset<GameObject>("ShapeSelectPrefab");
        _smallChangeBigPrefab = p_assetBundle.LoadAsset<GameObject>("SmallChangeBigPrefab");
        _bigChangeSmallPrefab = p_assetBundle.LoadAsset<GameObject>("BigChangeSmallPrefab");
        _trainPrefab = p_assetBundle.LoadAsset<GameObject>("TrainPrefab");
        _midSpritePrefab = p_assetBundle.LoadAsset<GameObject>("MidSpritePrefab");
        _selectTypeBorderPrefab = p_assetBundle.LoadAsset<GameObject>("SelectTypeBorderPrefab");
        _originalGameobjectPrefab = p_assetBundle.LoadAsset<GameObject>("OriginalGameobjectPrefab");
    }

    /// <summary>
    /// Caches the level once; BuildSectionUI uses it to choose the carriage count and builds the
    /// scene only for levels 0 to 2.
    /// </summary>
    override protected void InitGameVariables()
    {
        _currentLevel = GameController.Instance.currentLevel;
    }

    void InitAllfont()
    {

    }


    /// <summary>
    /// Builds a fresh round: the central transformer, four selection panels, and a train showing
    /// only _trainNumber carriages. It is called from Start and again from NewTest after the old
    /// objects are destroyed.
    /// </summary>
    override protected void BuildSectionUI()
    {

        // The scene must already contain an object named Background with a SpriteRenderer.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Bg1&&3");
        ChangeiOSConfirmButton(false);

        p_beaconLeft.transform.position = new Vector3(-11, 0, 0);
        p_player.transform.position = new Vector2(-9, -3.8f);


        // Any other level leaves the section with no panels or train.
        if (_currentLevel == 0 || _currentLevel == 1 || _currentLevel == 2)
        {
            _MidSpriteGo = Instantiate(_midSpritePrefab);
            _MidSpriteGo.name = "MidSprite";
            _ColorSelectGo = Instantiate(_colorSelectPrefab);
            _ColorSelectGo.name = "ColorSelect";
            _selectTypeList.Add(_ColorSelectGo);
            _iOSEnterOrDownEffectList.Add(_ColorSelectGo);
            _ShapeSelectGo = Instantiate(_shapeSelectPrefab);
            _ShapeSelectGo.name = "ShapeSelect";
            _selectTypeList.Add(_ShapeSelectGo);
            _iOSEnterOrDownEffectList.Add(_ShapeSelectGo);
            _SmallChangeBigGo = Instantiate(_smallChangeBigPrefab);
            _SmallChangeBigGo.name = "SmallChangeBig";
            _selectTypeList.Add(_SmallChangeBigGo);
            _iOSEnterOrDownEffectList.Add(_SmallChangeBigGo);
            _BigChangeSmallGo = Instantiate(_bigChangeSmallPrefab);
            _BigChangeSmallGo.name = "BigChangeSmall";
            _selectTypeList.Add(_BigChangeSmallGo);
            _iOSEnterOrDownEffectList.Add(_BigChangeSmallGo);

            getAllChildGiveList(_ColorSelectGo.transform.Find("ColorType").gameObject, _iOSEnterOrDownEffectList);
            getAllChildGiveList(_ShapeSelectGo.transform.Find("Shapes").gameObject, _iOSEnterOrDownEffectList);
            _TrainGo = Instantiate(_trainPrefab);
            _TrainGo.name = "Train";

            // Resets every stage flag, because a redo rebuilds the round without going through
            // Start again.
            _isOne = true;
            _isScale = false;
            _isntOther = true;
            _isCopy = true;
            _isChange = true;

            _isChangeColor = false;

            _duringAnimation = false;

            // On a redo the previous carriage count is kept, so the player retries the same puzzle
            // size.
            if (!_isReplay)
            {
                if (_currentLevel == 0)
                {
                    // The integer overload of Random.Range excludes its upper bound, so Range(0,
                    // 2) gives 0 or 1.
                    _trainNumber = Random.Range(0, 2) + 1; // 1-2
                }
                else if (_currentLevel == 1)
                {
                    _trainNumber = Random.Range(2, 4) + 1; // 3-4
                }
                else
                {
                    _trainNumber = Random.Range(4, 6) + 1; // 5-6
                }
            }
            else
            {
                _isReplay = false;
            }


            // Carriage children are expected to be named like Body0, Body1 and so on, with the
            // index after the letter y. For example, with _trainNumber 3, Body3 gives 3 > 2 and is
            // hidden, leaving Body0 to Body2.
            foreach (Transform child in _TrainGo.transform)
            {
                if (child.name != "Head")
                {
                    string[] newname = child.name.Split(new char[] { 'y' });
                    if (int.Parse(newname[1]) > _trainNumber - 1)
                    {
                        child.gameObject.SetActive(false);
                    }
                }

            }

            Vector3 _headSize = _TrainGo.transform.Find("Head").GetComponent<Renderer>().bounds.size;
            Vector3 _CheXiangSize = _TrainGo.transform.Find("Body0/CheXiang").GetComponent<Renderer>().bounds.size;

            // Shifts the train right by half of each missing carriage's width so the shorter train
            // stays centred. With 4 carriages 2 units wide, it moves by (6 - 4) * 2 / 2 = 2.
            _TrainGo.transform.localPosition = new Vector3(_TrainGo.transform.localPosition.x + ((6 - _trainNumber) * _CheXiangSize.x) / 2, 0, 0);





        }


    }

    /// <summary>
    /// Adds the direct children of go, one level only, to the given list.
    /// </summary>
    void getAllChildGiveList(GameObject go, List<GameObject> a)
    {
        foreach (Transform childGo in go.transform)
        {
            a.Add(childGo.gameObject);
        }
    }

    /// <summary>
    /// On touch screens "down" only highlights and records the object, and the click fires on "up".
    /// MouseDown receives the object of the "up" event, and "exit" on the recorded object cancels
    /// the pending click.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {

        if (eventString == "down")
        {
            MouseEnter(sender);
        }


        // m_isDown is tested with Unity's object truthiness, so a destroyed object counts as
        // unset.
        if (eventString == "up" && m_isDown)
        {
            MouseDown(sender);
            m_isDown = null;
        }


        if (eventString == "exit")
        {
            MouseExit(sender);
            if (sender == m_isDown)
            {
                m_isDown = null;
            }
        }
    }

    /// <summary>
    /// Input is dropped entirely during animations, before the base class sees it. After base
    /// handling, p_blocked can still stop the section's own handling.
    /// </summary>
    override protected void MouseActions(GameObject sender, string eventString)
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

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // On desktop any event other than "enter" or "down" is treated as an exit and removes
            // the highlight.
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


    }



    /// <summary>
    /// Dispatches a click by object name. A panel click hides the other panels and starts its
    /// animation. An item click fills the left slot and then the right slot in turn, using the
    /// shared _isOne toggle, which works because only one panel is open at a time.
    /// </summary>
    void MouseDown(GameObject sender)
    {

        switch (sender.name)
        {
            case "ColorSelect":
                HideOrAppearOtherSelectTypeGameobject(sender, false);
                OnClickColor(sender);
                break;
            case "ShapeSelect":
                HideOrAppearOtherSelectTypeGameobject(sender, false);
                OnClickShape(sender);
                break;
            case "SmallChangeBig":
                HideOrAppearOtherSelectTypeGameobject(sender, false);
                // Scale panels skip the two-pick step and go straight to the transformer. The
                // coroutine waits the same 3 seconds as this move before dropping in the shape.
                iTween.MoveTo(_SmallChangeBigGo, iTween.Hash("y", _MidSpriteGo.transform.localPosition.y, "time", 3));
                _selectGo = _SmallChangeBigGo;
                _SmallChangeBigGo.transform.GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(WaitForTime(3, _SmallChangeBigGo, "2"));
                break;
            case "BigChangeSmall":
                HideOrAppearOtherSelectTypeGameobject(sender, false);
                iTween.MoveTo(_BigChangeSmallGo, iTween.Hash("y", _MidSpriteGo.transform.localPosition.y, "time", 4));
                _selectGo = _BigChangeSmallGo;
                _BigChangeSmallGo.transform.GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(WaitForTime(4, _BigChangeSmallGo, "2"));
                break;
            // Colour items pass the colour panel as parent, and shape items below pass the shape
            // panel, so ColorOrShapeOneChange and ColorOrShapeTwoChange find the right LeftSelect
            // and RightSelect.
            case "Yellow":
                if (_isOne)
                {
                    ColorOrShapeOneChange(sender, _ColorSelectGo);
                    _isOne = false;
                }
                else
                {
                    ColorOrShapeTwoChange(sender, _ColorSelectGo);
                    _isOne = true;
                }
                break;
            case "Blue":
                if (_isOne)
                {
                    ColorOrShapeOneChange(sender, _ColorSelectGo);
                    _isOne = false;
                }
                else
                {
                    ColorOrShapeTwoChange(sender, _ColorSelectGo);
                    _isOne = true;
                }
                break;
            case "Red":
                if (_isOne)
                {
                    ColorOrShapeOneChange(sender, _ColorSelectGo);
                    _isOne = false;
                }
                else
                {
                    ColorOrShapeTwoChange(sender, _ColorSelectGo);
                    _isOne = true;
                }
                break;
            case "Green":
                if (_isOne)
                {
                    ColorOrShapeOneChange(sender, _ColorSelectGo);
                    _isOne = false;
                }
                else
                {
                    ColorOrShapeTwoChange(sender, _ColorSelectGo);
                    _isOne = true;
                }
                break;
            case "Triangle":
                if (_isOne)
                {
                    ColorOrShapeOneChange(sender, _ShapeSelectGo);
                    _isOne = false;
                }
                else
                {
                    ColorOrShapeTwoChange(sender, _ShapeSelectGo);
                    _isOne = true;
                }
                break;
            case "Square":
                if (_isOne)
                {
                    ColorOrShapeOneChange(sender, _ShapeSelectGo);
                    _isOne = false;
                }
                else
                {
                    ColorOrShapeTwoChange(sender, _ShapeSelectGo);
                    _isOne = true;
                }
                break;
            case "Circle":
                if (_isOne)
                {
                    ColorOrShapeOneChange(sender, _ShapeSelectGo);
                    _isOne = false;
                }
                else
                {
                    ColorOrShapeTwoChange(sender, _ShapeSelectGo);
                    _isOne = true;
                }
                break;
        }

    }

    /// <summary>
    /// Every listed object must have a child named EnterEffect, otherwise the Find in
    /// HideOrAppearOneChildGameobject returns null.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        switch (sender.name)
        {
            case "ColorSelect":
            case "ShapeSelect":
            case "SmallChangeBig":
            case "BigChangeSmall":
            case "Yellow":
            case "Blue":
            case "Red":
            case "Green":
            case "Triangle":
            case "Square":
            case "Circle":
                HideOrAppearOneChildGameobject(sender, false, "EnterEffect");
                break;
        }
    }

    /// <summary>
    /// Records the object as pressed before the highlight, which the tablet path needs for its up
    /// check.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        m_isDown = sender;

        switch (sender.name)
        {
            case "ColorSelect":
            case "ShapeSelect":
            case "SmallChangeBig":
            case "BigChangeSmall":
            case "Yellow":
            case "Blue":
            case "Red":
            case "Green":
            case "Triangle":
            case "Square":
            case "Circle":
                HideOrAppearOneChildGameobject(sender, true, "EnterEffect");
                break;
        }
    }

    /// <summary>
    /// Opens the colour panel for picking. Its own collider is disabled so it cannot be clicked
    /// again, and the row of colours slides up into a highlight border. Stage "1" of WaitForTime
    /// then enables the individual colours after the 1 second slide.
    /// </summary>
    void OnClickColor(GameObject sender)
    {

        sender.transform.GetComponent<BoxCollider2D>().enabled = false;

        _SelectTypeBorderGo = Instantiate(_selectTypeBorderPrefab);
        _SelectTypeBorderGo.name = "SelectTypeBorder";
        _SelectTypeBorderGo.transform.localPosition = new Vector3(0, 2.6f, 0);
        _SelectTypeBorderGo.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
        GameObject colorTypeGo = sender.transform.Find("ColorType").gameObject;
        // Targets 0.15 above the border's y, here 2.6 + 0.15 = 2.75.
        iTween.MoveTo(colorTypeGo.gameObject, iTween.Hash("y", _SelectTypeBorderGo.transform.localPosition.y + 0.15f, "time", 1));

        StartCoroutine(WaitForTime(1, sender, "1"));

    }

    /// <summary>
    /// Same as OnClickColor for the shape panel, with the border at y 1.4 and the shapes sliding to
    /// 1.55.
    /// </summary>
    void OnClickShape(GameObject sender)
    {
        sender.transform.GetComponent<BoxCollider2D>().enabled = false;
        _SelectTypeBorderGo = Instantiate(_selectTypeBorderPrefab);
        _SelectTypeBorderGo.name = "SelectTypeBorder";
        _SelectTypeBorderGo.transform.localPosition = new Vector3(0, 1.4f, 0);
        _SelectTypeBorderGo.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
        GameObject ShapesGo = sender.transform.Find("Shapes").gameObject;
        iTween.MoveTo(ShapesGo.gameObject, iTween.Hash("y", _SelectTypeBorderGo.transform.localPosition.y + 0.15f, "time", 1));

        StartCoroutine(WaitForTime(1, sender, "1"));
    }

    /// <summary>
    /// Sets the active state of every panel in _selectTypeList except sender, which is left as it
    /// is.
    /// </summary>
    void HideOrAppearOtherSelectTypeGameobject(GameObject sender, bool isAppear)
    {
        foreach (GameObject go in _selectTypeList)
        {
            if (go != sender)
            {

                go.SetActive(isAppear);
            }
            else
            {
                continue;
            }
        }
    }

    /// <summary>
    /// Finds the named child directly under the parent and sets its active state.
    /// </summary>
    void HideOrAppearOneChildGameobject(GameObject fatherGameobject, bool state, string childName)
    {
        fatherGameobject.transform.Find(childName).gameObject.SetActive(state);
    }

    /// <summary>
    /// One coroutine for every timed step, selected by type. Stage "2" reassigns type to "3" and
    /// stage "4" may reassign it to "5", so the later if blocks run in the same call after the
    /// earlier ones. second is reused as the wait for the next stage.
    /// </summary>
    IEnumerator WaitForTime(float second, GameObject go, string type)
    {
        // Stage "1" runs after a panel opens: it blocks input during the slide, then shows
        // LeftSelect and enables each item's collider.
        if (type == "1")
        {
            _duringAnimation = true;
            yield return new WaitForSeconds(second);
            _duringAnimation = false;
            go.transform.Find("LeftSelect").gameObject.SetActive(true);
            GameObject go1;
            if (go.name == "ColorSelect")
            {
                go1 = go.transform.Find("ColorType").gameObject;
            }
            else
            {
                go1 = go.transform.Find("Shapes").gameObject;
            }

            foreach (Transform childGo in go1.transform)
            {
                childGo.GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        // Stage "2" runs once the panel reaches the transformer. It creates the random shape, sets
        // _duringAnimation, and leaves it set until stage "4" finishes.
        if (type == "2")
        {
            _duringAnimation = true;
            yield return new WaitForSeconds(second);
            GameObject changeType = _selectGo;
            _OriginalGo = Instantiate(_originalGameobjectPrefab);
            if (changeType.name == "ColorSelect")
            {
                string leftStr = changeType.transform.Find("LeftSelect").GetComponent<SpriteRenderer>().sprite.name;
                // For a colour transformation, only the shape is random. The colour is the
                // LeftSelect choice, giving for example Triangle_Blue.
                int n = Random.Range(0, 3);
                _originalStr = shapeStringArray[n];
                _OriginalGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(_originalStr + "_" + leftStr);
            }
            else if (changeType.name == "ShapeSelect")
            {
                string leftStr = changeType.transform.Find("LeftSelect").GetComponent<SpriteRenderer>().sprite.name;
                int m = Random.Range(0, 4);
                _originalStr = colorStringArray[m];
                _OriginalGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(leftStr + "_" + _originalStr);
            }
            else
            {
                int n = Random.Range(0, 3);
                int m = Random.Range(0, 4);
                _OriginalGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(shapeStringArray[n] + "_" + colorStringArray[m]);
            }


            _OriginalGo.name = "Original";
            // The integer overload gives 50 to 120, so the scale runs from 1.0 to 2.4.
            float scaleNumber = Random.Range(50, 121);
            _OriginalGo.transform.localScale = new Vector3(scaleNumber / 50, scaleNumber / 50, 0);
            int time = 2;
            // Drops the shape so its bottom rests on top of the ChangeType sprite: its own half
            // height plus the transformer's y plus half of ChangeType's height.
            iTween.MoveTo(_OriginalGo.gameObject, iTween.Hash("y", _OriginalGo.transform.GetComponent<Renderer>().bounds.size.y / 2 + _MidSpriteGo.transform.localPosition.y + _MidSpriteGo.transform.Find("ChangeType").GetComponent<Renderer>().bounds.size.y / 2, "time", time));
            // Falls through to stage "3", waiting the same 2 seconds as the drop.
            type = "3";
            second = time;
        }

        // Stage "3" raises the Update flags that start the sliding animation, so ScaleChange or
        // ColorOrShapeStartChange takes over from here.
        if (type == "3")
        {
            int time = 3;

            yield return new WaitForSeconds(second);
            GameObject changeType = _selectGo;
            switch (changeType.name)
            {
                case "ColorSelect":
                    string right = changeType.transform.Find("RightSelect").GetComponent<SpriteRenderer>().sprite.name;
                    // Clearing this flag is what makes ColorOrShapeStartChange begin moving the
                    // shape.
                    _isntOther = false;
                    _otherType = "color";
                    _rightStr = right;
                    break;
                case "ShapeSelect":
                    string right1 = changeType.transform.Find("RightSelect").GetComponent<SpriteRenderer>().sprite.name;
                    _isntOther = false;
                    _otherType = "shape";
                    _rightStr = right1;
                    break;
                case "SmallChangeBig":
                    _isScale = true;
                    _scaleType = "big";
                    break;
                case "BigChangeSmall":
                    _isScale = true;
                    _scaleType = "small";
                    break;
            }

        }

        // Stage "4" runs from EnterTheTrain. It flies the panel, carrying the shape and its copy
        // as children, into its carriage, then either supplies a new panel or ends the round.
        if (type == "4")
        {
            Debug.Log(_iOSEnterOrDownEffectList.Count + "??????????????????");
            _instantiateGoName = go.name;
            GameObject copyGo = _copyOriginalGo;
            // Parenting both shapes to the panel makes them travel with it while ChangeAndDestroy
            // fades them out.
            copyGo.transform.parent = go.transform;
            GameObject originalGo = _OriginalGo;
            originalGo.transform.parent = go.transform;
            GameObject arriveGo = _TrainGo.transform.Find("Body" + _numberOfTrain + "/CheXiang/ChangeType").gameObject;
            // Briefly unparenting the ChangeType slot makes its localPosition and localScale read
            // as world values, which the root-level panel can tween to.
            arriveGo.transform.parent = null;
            Vector3 arriveRect = arriveGo.transform.localPosition;
            Vector3 arriveScale = arriveGo.transform.localScale;
            arriveGo.transform.parent = _TrainGo.transform.Find("Body" + _numberOfTrain + "/CheXiang").transform;

            iTween.MoveTo(go, iTween.Hash("x", arriveRect.x, "y", arriveRect.y, "z", arriveRect.z, "time", second));
            iTween.ScaleTo(go, iTween.Hash("x", arriveScale.x, "y", arriveScale.y, "z", arriveScale.z, "time", second));
            // Starts the fade in ChangeAndDestroy, which ends after about 0.7 seconds, well inside
            // this 2 second flight.
            _isChangeColor = true;
            yield return new WaitForSeconds(second);
            _duringAnimation = false;
            // The used panel stays in the carriage and leaves the hide and show list, so later
            // panel picks no longer toggle it.
            _selectTypeList.Remove(go);
            go.transform.parent = _TrainGo.transform.Find("Body" + _numberOfTrain + "/CheXiang").transform;
            //进入车机

            _TrainGo.transform.Find("Body" + _numberOfTrain + "/CheXiang/Color").gameObject.SetActive(true);

            // While fewer distinct transformations have been loaded than there are carriages, a
            // replacement panel of the same kind is created and all panels are shown again.
            if (_trainNumber != _trainTypeList.Count)
            {
                switch (_instantiateGoName)
                {
                    case "ColorSelect":
                        _ColorSelectGo = Instantiate(_colorSelectPrefab);
                        _ColorSelectGo.name = "ColorSelect";
                        _selectTypeList.Add(_ColorSelectGo);
                        getAllChildGiveList(_ColorSelectGo.transform.Find("ColorType").gameObject, _iOSEnterOrDownEffectList);
                        _iOSEnterOrDownEffectList.Add(_ColorSelectGo);
                        // Passing the new panel as sender shows every other panel, whose state is
                        // not changed for the new one.
                        HideOrAppearOtherSelectTypeGameobject(_ColorSelectGo, true);
                        break;
                    case "ShapeSelect":
                        _ShapeSelectGo = Instantiate(_shapeSelectPrefab);
                        _ShapeSelectGo.name = "ShapeSelect";
                        _selectTypeList.Add(_ShapeSelectGo);
                        getAllChildGiveList(_ShapeSelectGo.transform.Find("Shapes").gameObject, _iOSEnterOrDownEffectList);

                        _iOSEnterOrDownEffectList.Add(_ShapeSelectGo);
                        HideOrAppearOtherSelectTypeGameobject(_ShapeSelectGo, true);
                        break;
                    case "SmallChangeBig":
                        _SmallChangeBigGo = Instantiate(_smallChangeBigPrefab);
                        _SmallChangeBigGo.name = "SmallChangeBig";
                        _selectTypeList.Add(_SmallChangeBigGo);
                        _iOSEnterOrDownEffectList.Add(_SmallChangeBigGo);
                        HideOrAppearOtherSelectTypeGameobject(_SmallChangeBigGo, true);

                        break;
                    case "BigChangeSmall":
                        _BigChangeSmallGo = Instantiate(_bigChangeSmallPrefab);
                        _BigChangeSmallGo.name = "BigChangeSmall";
                        _selectTypeList.Add(_BigChangeSmallGo);
                        _iOSEnterOrDownEffectList.Add(_BigChangeSmallGo);
                        HideOrAppearOtherSelectTypeGameobject(_BigChangeSmallGo, true);
                        break;
                }
            }
            else
            {
                // The last carriage is filled: the train drives off for one second per carriage,
                // and stage "5" waits the same time.
                second = _trainNumber * 1;
                type = "5";
                Vector3 _headSize = _TrainGo.transform.Find("Head").GetComponent<Renderer>().bounds.size;
                Vector3 _CheXiangSize = _TrainGo.transform.Find("Body0/CheXiang").GetComponent<Renderer>().bounds.size;
                Vector3 _car = _TrainGo.transform.Find("Body0/LianZi").GetComponent<Renderer>().bounds.size;
                // Target x is -6 minus the carriages after the first minus the couplings between
                // them. With 3 carriages 2 units wide and 0.5 unit links, that is -6 - 4 - 0.5 =
                // -10.5.
                iTween.MoveTo(_TrainGo, iTween.Hash("x", -6 - (_CheXiangSize.x * (_trainNumber - 1)) - (_car.x * (_trainNumber - 2)), "easeType", "linear", "time", second));






            }

        }

        // Stage "5" blocks input until the train has left, then reports the test as solved.
        if (type == "5")
        {
            _duringAnimation = true;
            yield return new WaitForSeconds(second);
            _currentTestIsCorrect = true;
            Finish();
        }


    }

    /// <summary>
    /// Handles the first item pick: the item is dimmed to 30% alpha with its collider off, so it
    /// cannot be picked twice. Its sprite fills the panel's LeftSelect at double size, and
    /// RightSelect is revealed for the second pick.
    /// </summary>
    void ColorOrShapeOneChange(GameObject go, GameObject fatherGo)
    {
        go.transform.GetComponent<BoxCollider2D>().enabled = false;
        go.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
        _SelectTypeBorderGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("SC_35");
        GameObject leftGo = fatherGo.transform.Find("LeftSelect").gameObject;

        leftGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(go.name);
        leftGo.transform.localScale = new Vector3(2, 2, 2);
        fatherGo.transform.Find("RightSelect").gameObject.SetActive(true);
    }

    /// <summary>
    /// Handles the second item pick: it fills RightSelect, then destroys the border and the item
    /// row. The panel moves to the transformer, and stage "2" of WaitForTime starts when the move
    /// ends.
    /// </summary>
    void ColorOrShapeTwoChange(GameObject go, GameObject fatherGo)
    {
        GameObject rightGo = fatherGo.transform.Find("RightSelect").gameObject;
        rightGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(go.name);
        rightGo.transform.localScale = new Vector3(2, 2, 2);

        Destroy(_SelectTypeBorderGo);
        GameObject cheak;
        int _time;

        // The colour panel moves for 2 seconds and the shape panel for 1; the same value is the
        // coroutine's wait.
        if (fatherGo.name == "ColorSelect")
        {
            cheak = fatherGo.transform.Find("ColorType").gameObject;
            _time = 2;
        }
        else
        {
            cheak = fatherGo.transform.Find("Shapes").gameObject;
            _time = 1;
        }

        // The items are removed from the list before their container is destroyed, so the list
        // holds no destroyed objects.
        DeleteAllChildGiveList(cheak, _iOSEnterOrDownEffectList);
        _iOSEnterOrDownEffectList.Remove(fatherGo);
        Destroy(cheak);
        iTween.MoveTo(fatherGo.gameObject, iTween.Hash("y", _MidSpriteGo.transform.localPosition.y, "time", _time));
        _selectGo = fatherGo;
        StartCoroutine(WaitForTime(_time, fatherGo, "2"));

    }

    /// <summary>
    /// Removes each direct child of go from the list, the reverse of getAllChildGiveList.
    /// </summary>
    void DeleteAllChildGiveList(GameObject go, List<GameObject> a)
    {
        foreach (Transform childGo in go.transform)
        {
            a.Remove(childGo.gameObject);
        }
    }


    /// <summary>
    /// Per-frame enlarge or shrink. The shape slides right at 2 units per second with its bottom
    /// kept on ChangeType. It scales only while it overlaps the transformer, then is sent to the
    /// train once it has fully passed.
    /// </summary>
    void ScaleChange(string type)
    {
        if (_isScale)
        {
            // The y is recomputed every frame because the shape's height changes as it scales.
            _OriginalGo.transform.localPosition = new Vector3(_OriginalGo.transform.localPosition.x + Time.deltaTime * 2, _OriginalGo.transform.GetComponent<Renderer>().bounds.size.y / 2 + _MidSpriteGo.transform.localPosition.y + _MidSpriteGo.transform.Find("ChangeType").GetComponent<Renderer>().bounds.size.y / 2, 0);

            // True once the shape's right edge reaches ChangeType's left edge; this and every
            // later frame of the pass scale the shape.
            if (_OriginalGo.transform.localPosition.x >= _MidSpriteGo.transform.localPosition.x - _MidSpriteGo.transform.Find("ChangeType").GetComponent<Renderer>().bounds.size.x / 2 - _OriginalGo.transform.GetComponent<Renderer>().bounds.size.x / 2)
            {
                // The faded copy is made once per pass, at the entrance, so the original size
                // stays visible for comparison.
                if (_isCopy)
                {
                    _copyOriginalGo = Instantiate(_OriginalGo);
                    _copyOriginalGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.3f);
                    _isCopy = false;
                }


                // Scale changes by one third per second. For example, crossing a 3 unit wide
                // transformer with a 1 unit shape takes about 2 seconds, so the scale changes by
                // about 2/3.
                if (type == "big")
                {
                    _OriginalGo.transform.localScale = new Vector3(_OriginalGo.transform.localScale.x + (Time.deltaTime / 3), _OriginalGo.transform.localScale.y + (Time.deltaTime / 3), 0);
                }

                if (type == "small")
                {
                    _OriginalGo.transform.localScale = new Vector3(_OriginalGo.transform.localScale.x - (Time.deltaTime / 3), _OriginalGo.transform.localScale.y - (Time.deltaTime / 3), 0);
                }
            }

            // The pass ends once the shape's left edge is past ChangeType's right edge. The flags
            // are reset so the next panel's pass starts fresh.
            if (_OriginalGo.transform.localPosition.x >= _MidSpriteGo.transform.localPosition.x + _MidSpriteGo.transform.Find("ChangeType").GetComponent<Renderer>().bounds.size.x / 2 + _OriginalGo.transform.GetComponent<Renderer>().bounds.size.x / 2)
            {
                _isScale = false;
                _isCopy = true;//复制

                string _tag = _selectGo.name;


                //进入车机
                EnterTheTrain(_tag);
            }
        }
    }

    /// <summary>
    /// Per-frame colour or shape swap, moving like ScaleChange. It makes the faded copy at the
    /// entrance and swaps the sprite once when the shape's centre reaches the transformer's centre,
    /// then sends the panel to the train after the shape has fully passed.
    /// </summary>
    void ColorOrShapeStartChange(string typeStr, string rightStr, string originalStr)
    {
        //color or shape
        if (!_isntOther)
        {

            _OriginalGo.transform.localPosition = new Vector3(_OriginalGo.transform.localPosition.x + Time.deltaTime * 2, _OriginalGo.transform.GetComponent<Renderer>().bounds.size.y / 2 + _MidSpriteGo.transform.localPosition.y + _MidSpriteGo.transform.Find("ChangeType").GetComponent<Renderer>().bounds.size.y / 2, 0);

            // Because of the _isCopy check, this copy is made only on the first frame past the
            // entrance.
            if (_OriginalGo.transform.localPosition.x >= _MidSpriteGo.transform.localPosition.x - _MidSpriteGo.transform.Find("ChangeType").GetComponent<Renderer>().bounds.size.x / 2 - _OriginalGo.transform.GetComponent<Renderer>().bounds.size.x / 2 && _isCopy)
            {
                _copyOriginalGo = Instantiate(_OriginalGo);
                _copyOriginalGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.3f);
                _isCopy = false;
            }

            if (_OriginalGo.transform.localPosition.x >= _MidSpriteGo.transform.localPosition.x && _isChange)
            {

                // A colour swap keeps the shape and takes the new colour, while a shape swap keeps
                // the colour and takes the new shape, matching the Shape_Color sprite naming.
                if (typeStr == "color")
                {
                    string _changeStr = (originalStr + "_" + rightStr);
                    _OriginalGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(_changeStr);
                }
                else
                {
                    string _changeStr = (rightStr + "_" + originalStr);
                    _OriginalGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(_changeStr);
                }
                _isChange = false;
            }


            // Sets _isntOther back to true, which stops this method running on later frames until
            // stage "3" clears it again.
            if (_OriginalGo.transform.localPosition.x >= _MidSpriteGo.transform.localPosition.x + _MidSpriteGo.transform.Find("ChangeType").GetComponent<Renderer>().bounds.size.x / 2 + _OriginalGo.transform.GetComponent<Renderer>().bounds.size.x / 2)
            {
                _isntOther = true;
                _isCopy = true;
                _isChange = true;


                //进入车机
                EnterTheTrain(typeStr);

            }
        }
    }

    /// <summary>
    /// Works out which carriage the panel belongs in, then starts stage "4". Colour and shape swaps
    /// are tagged left-right by their two picked sprite names, and scale panels by their own name.
    /// A tag seen before reuses its carriage.
    /// </summary>
    void EnterTheTrain(string type)
    {
        GameObject selectGo = _selectGo;
        string tag;

        if (type == "color" || type == "shape")
        {
            string leftstr = selectGo.transform.Find("LeftSelect").GetComponent<SpriteRenderer>().sprite.name;
            string rightstr = selectGo.transform.Find("RightSelect").GetComponent<SpriteRenderer>().sprite.name;
            tag = leftstr + "-" + rightstr;
        }
        else
        {
            tag = selectGo.name;
        }

        // The first tag always takes carriage 0.
        if (_trainTypeList.Count == 0)
        {
            _numberOfTrain = 0 + "";
            _trainTypeList.Add(tag);
        }
        else
        {

            // When no earlier tag matches, the new one is appended on the last pass. The list has
            // then grown, so the loop runs once more and matches it at its new index. For example,
            // with ["A"] and tag "B", "B" is appended, _numberOfTrain is briefly "2", then i = 1
            // matches and it becomes "1".
            for (int i = 0; i < _trainTypeList.Count; i++)
            {

                if (tag == _trainTypeList[i])
                {

                    _numberOfTrain = i + "";

                    break;
                }

                if (_trainTypeList.Count == i + 1)
                {
                    _trainTypeList.Add(tag);
                    _numberOfTrain = _trainTypeList.Count + "";
                }
            }

        }




        // Stage "4" flies the panel for 2 seconds.
        StartCoroutine(WaitForTime(2, selectGo, "4"));
    }

    /// <summary>
    /// Current alpha of the fading shape; it is reset to 1 after each fade.
    /// </summary>
    float a = 1.0f;
    /// <summary>
    /// Fades the transformed shape by one alpha unit per second from 1. At or below 0.3, after
    /// about 0.7 seconds, both the shape and its copy are destroyed.
    /// </summary>
    void ChangeAndDestroy()
    {

        if (_isChangeColor)
        {
            GameObject _colorGo = _OriginalGo;

            a -= Time.deltaTime;
            if (a <= 0.3f)
            {
                Destroy(_colorGo);
                Destroy(_copyOriginalGo);
                _isChangeColor = false;
                a = 1.0f;
            }
            else
            {
                _colorGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, a);
            }

        }
    }

    void Finish()
    {
        if (_currentTestIsCorrect)
        {
            _currentTest++;
            // For example, after the first solved test progress is 1 / 3.
            float progress = (float)_currentTest / (float)_maxTest;
            UpdateStatusBarOnSuccess(progress);

            // Moves the player off screen, then GetInformation places it at BeaconRight after 0.7
            // seconds.
            p_player.transform.position = new Vector3(0, 100, 0);
            Invoke("GetInformation", 0.7f);

        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }


    /// <summary>
    /// Requires an object named BeaconRight in the scene.
    /// </summary>
    void GetInformation()
    {
        p_player.transform.position = GameObject.Find("BeaconRight").transform.position;
    }

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();

    }

    /// <summary>
    /// Tears down the current round's root objects and rebuilds it. The shape and panels already in
    /// carriages are children of the train, so destroying it removes them too.
    /// </summary>
    override protected void NewTest()
    {
        if (_isReplay)
        {
            // On a redo, a colour or shape panel may still have its highlight border open, which
            // is not under any destroyed object.
            Destroy(_SelectTypeBorderGo);
        }

        Destroy(_MidSpriteGo);
        Destroy(_ColorSelectGo);
        Destroy(_ShapeSelectGo);
        Destroy(_SmallChangeBigGo);
        Destroy(_BigChangeSmallGo);
        Destroy(_TrainGo);

        // New lists are needed because the old ones still reference the destroyed objects.
        _selectTypeList = new List<GameObject>();
        _trainTypeList = new List<string>();
        _iOSEnterOrDownEffectList = new List<GameObject>();

        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the current test with the same carriage count. It is ignored during animations so
    /// running coroutines do not act on destroyed objects.
    /// </summary>
    void RedoCurrentTest()
    {
        if (_duringAnimation)
        {
            return;
        }

        _isReplay = true;
        _currentTestIsCorrect = false;
        NewTest();
    }

    private void InitBarrier()
    {
    }
}
