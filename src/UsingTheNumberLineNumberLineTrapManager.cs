/*
 * Runs one number-line round: it draws a ruler with numbered bubbles, shows a random target
 * number, and checks the bubble the player picks against it. Start loads the prefabs, rolls all
 * seven targets up front, then builds the scene. A press on a bubble runs StartAnimation, which
 * floats and removes every bubble, plays a boat ride on a right answer or a fall into the sea on a
 * wrong one, then calls Finish. _duringAnimation blocks input from the press until BuildSectionUI
 * clears it. NewTest tears down the scene objects and rebuilds them for the next value of
 * _currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UsingTheNumberLineNumberLineTrapManager : SectionManager {
    #region Variable Declaration

    #region GameObject

    private GameObject _seaGo;
    /// <summary>
    /// Holds only the most recently created bubble; every bubble is tracked through _bubbleList.
    /// </summary>
    private GameObject _bubbleGo;

    private GameObject _ladderAndBoatGo;
    private GameObject _numberRulerGo;
    /// <summary>
    /// Bubbles ordered by ruler index; StartAnimation fades them, disables their colliders and
    /// destroys them all once a pick is made.
    /// </summary>
    private List<GameObject> _bubbleList = new List<GameObject>();
    private GameObject _numberGo;

    //for test
    private int[] numArr;

    /// <summary>
    /// Number of tests in the round; also the denominator for the progress value in Finish.
    /// </summary>
    private int _maxTest = 7;

    #endregion

    #region Test Variable

    private int _currentTest;
    private bool _currentTestIsCorrect;

    //during animation, can't do the op
	private bool _duringAnimation;

    private int _currentLevel;

    private int[] m_upOrDown;

    private Vector2[] m_playerPos;

    #endregion

    #region Prefab Asset

    private GameObject LadderAndBoatPrefab;
    
    private GameObject BubblePrefab;

    private GameObject NumberRulerPrefab;
    
    private GameObject SeaPrefab;
    
    private GameObject NumberPrefab;

    private GameObject NumberRulerPrefab3;

    #endregion
    #region iPad UI:
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet selection: the bubble pressed last, cleared when the pointer leaves it, and submitted
    /// through MouseDown on release.
    /// </summary>
    private GameObject m_confirmedResult;
    #endregion

    #endregion

    private void Start() {
        BuildCommonUI ();
        LoadAssetBundle ();
        InitAllfont ();
        InitGameVariables ();
        _currentTest = 0;
        BuildSectionUI ();
    }

    private void Update()
    {
    }

	#region override function

    protected override void LoadAssetBundle()
    {
        LadderAndBoatPrefab = p_assetBundle.LoadAsset<GameObject>("LadderAndBoatPrefab");
        BubblePrefab = p_assetBundle.LoadAsset<GameObject>("BubblePrefab");
        NumberRulerPrefab = p_assetBundle.LoadAsset<GameObject>("NumberRulerPrefab2_1");
        SeaPrefab = p_assetBundle.LoadAsset<GameObject>("SeaPrefab");
        NumberPrefab = p_assetBundle.LoadAsset<GameObject>("NumberPrefab");
        NumberRulerPrefab3 = p_assetBundle.LoadAsset<GameObject>("NumberRulerPrefab2_3");
    }

    protected override void InitGameVariables()
    {
        // Levels 0 and 1 use a ruler from 0 to 10, and any other level uses a ruler from 0 to 20.
        _currentLevel = GameController.Instance.currentLevel;
        numArr = new int[_maxTest];

        // Random.Range with int arguments excludes its upper bound, so targets span 0–10 or 0–20,
        // matching the bubble count that CreateBubbleGo makes.
        for (int i = 0; i < _maxTest; i++)
        {
            if(_currentLevel == 0 || _currentLevel == 1)
                numArr[i] = Random.Range (0, 11);
            else
                numArr[i] = Random.Range (0, 21);
        }
    }

    private void InitAllfont()
    {
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
        // Re-enables input after the previous test's animation, because NewTest calls this method
        // again.
        _duringAnimation = false;
        p_beaconMiddle.transform.localPosition = new Vector3(12,0,0);
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG");
        p_player.transform.localPosition = new Vector3(-9,-0.12f,0);
        p_player.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        if(_currentLevel == 0 || _currentLevel == 1)
        {
            _numberRulerGo = Instantiate (NumberRulerPrefab);

            // Level 1 shows the ruler with some labels hidden.
            if(_currentLevel == 1)
            {
                for(int i=0; i<10; i++)
                {
                    // With this extra increment the loop visits only odd values: i becomes 1, 3,
                    // 5, 7, 9, so the ruler marks for those numbers are hidden.
                    ++i;
                    _numberRulerGo.transform.Find(string.Format("Ruler/{0}", i)).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            _numberRulerGo = Instantiate (NumberRulerPrefab3);
        }
        
        _seaGo = Instantiate (SeaPrefab);

        _ladderAndBoatGo = Instantiate (LadderAndBoatPrefab);
        
        _ladderAndBoatGo.SetActive(false);

        CreateBubbleGo ();

        CreateNumberGo ();
    }

    private void CreateBubbleGo()
    {
        // Eleven bubbles for a 0–10 ruler and twenty-one for a 0–20 ruler; each bubble index is
        // also a ruler child name, so the ruler prefab must contain a matching "Ruler/i" child.
        int num = 0;
        if (_currentLevel == 1 || _currentLevel == 0 )
        {
            num = 11;
        }
        else
        {
            num = 21;
        }
        
        for (int i = 0; i < num; i++) {
            _bubbleGo = Instantiate (BubblePrefab);
            
            // Bubbles 0–10 use sprites present0–present10, and bubbles 11–20 reuse
            // present0–present9.
            if(i<11)
                _bubbleGo.transform.Find("Present").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("present"+i.ToString());
            else
                _bubbleGo.transform.Find("Present").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("present"+(i - 11).ToString());

            // The ruler mark is detached and then reattached under "Ruler"; its local x, measured
            // in the Ruler frame, becomes the bubble's x.
            GameObject go = _numberRulerGo.transform.Find("Ruler/" + i).gameObject;
            go.transform.parent = null;
            // This name encodes the bubble's number; MouseDown compares the part after "_" with
            // the target, and all three switch statements match on it.
            _bubbleGo.name = "Bubble_" + i;
            _bubbleList.Add (_bubbleGo);
            go.transform.parent = _numberRulerGo.transform.Find ("Ruler").transform;
            
            if(_currentLevel == 2)
            {
                // Level 2 bubbles are smaller and nudged 0.05 right; MouseExit and MouseEnter
                // repeat the 0.6 scale so hover states return to this size.
                _bubbleGo.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
                _bubbleGo.transform.localPosition = new Vector3 (go.transform.localPosition.x + 0.05f, 0.68f, 0f);
            }
            else
            {
                _bubbleGo.transform.localPosition = new Vector3 (go.transform.localPosition.x, 0.68f, 0f);
            }
        }
    }

    private void CreateNumberGo()
    {
        int num = numArr [_currentTest];
        _numberGo = Instantiate (NumberPrefab);
        // The name holds the target number as text; MouseDown compares bubble suffixes against it,
        // and StartAnimation parses it for the walk duration.
        _numberGo.name = num.ToString ();
        _numberGo.transform.GetComponent<TextMesh>().text = num.ToString();
        _numberGo.transform.GetComponent<TextMesh>().color = new Vector4(0.13333333f, 0.486274517f, 1, 1);

        _numberGo.transform.localScale = new Vector3 (1.8f, 1.8f, 1.8f);
        _numberGo.transform.localPosition = new Vector3 (0,_numberGo.transform.localPosition.y,0);
        
    }

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Presses on the confirm button are not treated as a bubble choice.
        if (sender == p_iOSConfirmButton)
            return;

        if (eventString == "down")
        {
            // Shrinks every bubble before enlarging the pressed one, so only one looks selected at
            // a time.
            foreach (GameObject g in _bubbleList)
            {
                MouseExit(g);
            }
            MouseEnter(sender);
            m_confirmedResult = sender;
        }

        if (eventString == "exit" && sender == m_confirmedResult)
        {
            m_confirmedResult = null;
            MouseExit(sender);
        }

        // Releasing the pointer submits whatever is still selected, so pressing a bubble, dragging
        // off it and then releasing submits nothing.
        if (eventString == "up" && m_confirmedResult != null)
        {
            MouseDown(m_confirmedResult);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Ignores all input, the redo button included, while a pick is being animated.
        if (_duringAnimation)
            return;

        base.MouseActions (sender, eventString);

        if (p_blocked)
            return;

        #region RedoButton

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        #endregion

        // Status bar children are handled by the base class and must not reach the bubble
        // handlers.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        if(ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            if(eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if(eventString == "down")
            {
                MouseDown(sender);
            }
            else
            {
                // On desktop any event other than "enter" or "down", such as "exit", restores the
                // normal size.
                MouseExit(sender);
            }
        }
    }

    private void MouseDown(GameObject sender)
    {
        switch (sender.name) 
        {
        case "Bubble_0":
        case "Bubble_1":
        case "Bubble_2":
        case "Bubble_3":
        case "Bubble_4":
        case "Bubble_5":
        case "Bubble_6":
        case "Bubble_7":
        case "Bubble_8":
        case "Bubble_9":
        case "Bubble_10":
        case "Bubble_11":
        case "Bubble_12":
        case "Bubble_13":
        case "Bubble_14":
        case "Bubble_15":
        case "Bubble_16":
        case "Bubble_17":
        case "Bubble_18":
        case "Bubble_19":
        case "Bubble_20":
            // Seconds the chosen bubble floats and fades before the result animation starts.
            float time = 2;

            string bubblename = sender.name.Split ('_') [1];
            // For example, pressing "Bubble_7" with target "7" counts as correct; the comparison
            // is on text, so the suffix and the number name must be formatted the same way.
            if (bubblename == _numberGo.name)
            {
                _currentTestIsCorrect = true;
            }
            else
            {
                _currentTestIsCorrect = false;
            }
            StartCoroutine (StartAnimation (sender, time));
            break;
        }
    }

    private void MouseExit(GameObject sender)
    {
        switch (sender.name) 
        {
        case "Bubble_0":
        case "Bubble_1":
        case "Bubble_2":
        case "Bubble_3":
        case "Bubble_4":
        case "Bubble_5":
        case "Bubble_6":
        case "Bubble_7":
        case "Bubble_8":
        case "Bubble_9":
        case "Bubble_10":
        case "Bubble_11":
        case "Bubble_12":
        case "Bubble_13":
        case "Bubble_14":
        case "Bubble_15":
        case "Bubble_16":
        case "Bubble_17":
        case "Bubble_18":
        case "Bubble_19":
        case "Bubble_20":
            // Restores the resting scale set in CreateBubbleGo: 1 normally, 0.6 on level 2.
            if(_currentLevel != 2)
                sender.transform.localScale = new Vector3 (1f, 1f, 1f);
            else
                sender.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
            break;
        }
    }

    private void MouseEnter(GameObject sender)
    {
        switch (sender.name) 
        {
        case "Bubble_0":
        case "Bubble_1":
        case "Bubble_2":
        case "Bubble_3":
        case "Bubble_4":
        case "Bubble_5":
        case "Bubble_6":
        case "Bubble_7":
        case "Bubble_8":
        case "Bubble_9":
        case "Bubble_10":
        case "Bubble_11":
        case "Bubble_12":
        case "Bubble_13":
        case "Bubble_14":
        case "Bubble_15":
        case "Bubble_16":
        case "Bubble_17":
        case "Bubble_18":
        case "Bubble_19":
        case "Bubble_20":
            // Hover scale: 1.2 normally, 0.75 on level 2.
            if(_currentLevel != 2)
                sender.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
            else
                sender.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
            break;
        }
    }
    
    /// <summary>
    /// Destroys the bubble objects but keeps the list; NewTest replaces the list with an empty one.
    /// </summary>
    private void DestroyBubble()
    {
        foreach (GameObject g in _bubbleList) {
            Destroy (g);
        }
    }
    
    private IEnumerator StartAnimation(GameObject obj, float time)
    {
        _duringAnimation = true;
        // Captured before the bubble moves, so the boat, ladder and player line up with the
        // bubble's original ruler position.
        float bubblepos_x = obj.transform.localPosition.x;
        // The last bubble also drifts 0.3 left as it rises.
        if(obj.name == "Bubble_20")
        {
            iTween.MoveTo (obj, iTween.Hash ("x",obj.transform.localPosition.x - 0.3f, "y", obj.transform.localPosition.y + 2, "time", time));
        }
        else
        {
            iTween.MoveTo (obj, iTween.Hash ("y", obj.transform.localPosition.y + 2, "time", time));
        }
        if(_currentLevel == 2)
            iTween.ScaleTo (obj, iTween.Hash ("x",1.2f, "y",1.2f, "z",1.2f, "time",time));
        else
            iTween.ScaleTo (obj, iTween.Hash ("x",1.5f, "y",1.5f, "z",1.5f, "time",time));
        iTween.ColorTo (obj, iTween.Hash ("a",0.5f, "time", time));

        // Disabling every collider stops further picks even though the bubbles stay visible until
        // they are destroyed.
        foreach(GameObject go in _bubbleList)
        {
            if(go != obj)
                iTween.ColorTo (go, iTween.Hash ("a",0.5f,"time",time));
            go.transform.GetComponent<BoxCollider2D>().enabled = false;
        }

        yield return new WaitForSeconds (time);
        DestroyBubble ();

        // Walking time is proportional to the target: target 6 on level 0 gives 6, and target 14
        // on level 2 gives 7; the player then walks for half that.
        if(_currentLevel != 2)
        {
            time = int.Parse (_numberGo.name);
        }
        else
        {
            time = int.Parse(_numberGo.name) / 2f;
        }

        if (_currentTestIsCorrect)
        {
            if(_currentLevel != 2)
            {
                // On levels 0 and 1 the boat sits 0.3 right of the bubble, except for 10; on level
                // 2 it sits at the bubble, except for 20, where it shifts 0.2 left.
                if (_numberGo.name != "10")
                {
                    _ladderAndBoatGo.transform.localPosition = new Vector3 (bubblepos_x + 0.3f, _ladderAndBoatGo.transform.localPosition.y, 0f);
                }
                else
                {
                    _ladderAndBoatGo.transform.localPosition = new Vector3 (bubblepos_x, _ladderAndBoatGo.transform.localPosition.y, 0f);
                }
            }
            else
            {
                if (_numberGo.name != "20")
                {
                    _ladderAndBoatGo.transform.localPosition = new Vector3 (bubblepos_x, _ladderAndBoatGo.transform.localPosition.y, 0f);
                }
                else
                {
                    _ladderAndBoatGo.transform.localPosition = new Vector3 (bubblepos_x - 0.2f, _ladderAndBoatGo.transform.localPosition.y, 0f);
                }
            }

            _ladderAndBoatGo.SetActive(true);
            // The walkstatus values 1–4 select the player animation for each phase: walk, climb
            // down, then the two following poses.
            p_playerAnimator.SetInteger("walkstatus", 1);
            // Target 0 would give a zero-length walk, so it is raised to 0.5 and the walk lasts
            // 0.25 s.
            if(time == 0)
                time = 0.5f;

            if(_currentLevel != 2)
            {
                if (_numberGo.name != "10")
                {
                    iTween.MoveTo(p_player, iTween.Hash("x", (bubblepos_x + 0.3f), "easeType", "linear", "time", time / 2));
                }
                else
                {
                    iTween.MoveTo(p_player, iTween.Hash("x", (bubblepos_x), "easeType", "linear", "time", time / 2));
                }
            }
            else
            {
                if(_numberGo.name != "20")
                {
                    iTween.MoveTo(p_player, iTween.Hash("x", (bubblepos_x), "easeType", "linear", "time", time / 2));
                }
                else
                {
                    iTween.MoveTo(p_player, iTween.Hash("x", (bubblepos_x), "easeType", "linear", "time", time / 2));
                }
            }
            yield return new WaitForSeconds(time / 2);
            p_playerAnimator.SetInteger("walkstatus", 3);
            // The player climbs down for 2.5 s to 1.75 below the boat group's y.
            iTween.MoveTo(p_player, iTween.Hash("y", _ladderAndBoatGo.transform.localPosition.y - 1.75f, "easeType", "linear", "time", 2.5f));
            yield return new WaitForSeconds(2.5f);
            p_playerAnimator.SetInteger("walkstatus", 4);
            yield return new WaitForSeconds(0.02f);

            _ladderAndBoatGo.transform.Find("Ladder").gameObject.SetActive(false);
            p_playerAnimator.SetInteger("walkstatus", 2);
            yield return new WaitForSeconds(0.02f);
            // Parenting the player to the boat group carries it along while the group moves.
            p_player.transform.parent = _ladderAndBoatGo.transform;
            // The sail takes (10.5 − time)/2 seconds, so longer walks get shorter sails: target 6
            // on level 0 sails 2.25 s, and target 20 on level 2 (time 10) sails 0.25 s.
            iTween.MoveTo(_ladderAndBoatGo, iTween.Hash("x", (8 + _ladderAndBoatGo.transform.Find("Boat").GetComponent<Renderer>().bounds.size.x / 2), "easeType", "linear", "time",(10.5f - time)/2));
            yield return new WaitForSeconds((float)((10.5 - time)/2));
            p_player.transform.parent = null;
        }
        else
        {
            _ladderAndBoatGo.SetActive(true);
            // On a wrong pick the boat waits at the correct ruler mark while the ladder stands at
            // the chosen bubble, which shows the distance between them.
            _ladderAndBoatGo.transform.Find("Boat").position = 
                new Vector3(_numberRulerGo.transform.Find("Ruler/" + numArr[_currentTest]).position.x, _ladderAndBoatGo.transform.Find("Boat").position.y, 0f);
            _ladderAndBoatGo.transform.Find("Ladder").position = new Vector3(bubblepos_x, _ladderAndBoatGo.transform.Find("Ladder").position.y, 0f);
            p_playerAnimator.SetInteger("walkstatus", 1);
            string name = obj.name.Split('_')[1];

            if(_currentLevel != 2)
            {
                // Here the walk time comes from the number of the chosen bubble, while the +0.3
                // offset below still depends on the target.
                time = int.Parse(name);
            }
            else
            {
                time = int.Parse(name) / 2f;
            }

            if(time == 0)
                time = 0.5f;

            if(_currentLevel != 2)
            {
                if (_numberGo.name != "10")
                {
                    iTween.MoveTo(p_player, iTween.Hash("x", (bubblepos_x + 0.3f), "easeType", "linear", "time", time / 2));
                }
                else
                {
                    iTween.MoveTo(p_player, iTween.Hash("x", (bubblepos_x), "easeType", "linear", "time", time / 2));
                }
            }
            else
            {
                if(_numberGo.name != "20")
                {
                    iTween.MoveTo(p_player, iTween.Hash("x", (bubblepos_x), "easeType", "linear", "time", time / 2));
                }
                else
                {
                    iTween.MoveTo(p_player, iTween.Hash("x", (bubblepos_x), "easeType", "linear", "time", time / 2));
                }
            }
            yield return new WaitForSeconds(time / 2);
            p_playerAnimator.SetInteger("walkstatus", 3);
            // The player drops to y = −6 instead of reaching the boat.
            iTween.MoveTo(p_player, iTween.Hash("y", -6, "easeType", "linear", "time", 2.5f));
            yield return new WaitForSeconds(2.5f);
        }
        Finish ();
    }

    private void Finish()
    {
        if (_currentTestIsCorrect)
        {
            // _currentTest only advances on a correct answer, so after a wrong answer the next
            // CreateNumberGo shows the same target again.
            p_player.transform.position = GameObject.Find("BeaconRight").transform.position;
            _currentTest++;
            // Progress is the fraction of tests passed, for example 3/7 ≈ 0.43 after the third
            // correct answer.
            float progression = (float)_currentTest / (float)_maxTest;
            UpdatePlayerOnSuccess ();
            UpdateStatusBarOnSuccess (progression);
        }
        else
        {
            p_player.transform.position = p_beaconLeft.transform.position;
            UpdatePlayerOnFailure ();
            UpdateStatusBarOnFailure ();
        }
    }
    
    /// <summary>
    /// Waits one second before reporting the test as finished to the base class.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds (1.0f);
		OnTestFinished ();
    }

    /// <summary>
    /// Delegates straight to the base class implementation.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // The bubbles were already destroyed in StartAnimation; these are the remaining per-test
        // objects that BuildSectionUI creates again.
        Destroy (_ladderAndBoatGo);
        Destroy (_seaGo);
        Destroy (_numberRulerGo);
        Destroy (_numberGo);
        m_confirmedResult = null;
        // A fresh list drops the references to the destroyed bubbles before CreateBubbleGo fills
        // it again.
        _bubbleList = new List<GameObject> ();
        BuildSectionUI ();
    }

    private void RedoCurrentTest()
    {
        // Redo is ignored mid-animation, although MouseActions already returns early in that
        // state.
        if (_duringAnimation)
            return;
        
        // Clears the answer flag and shrinks the tablet selection; m_confirmedResult itself stays
        // set, so a later release can still submit it.
        _currentTestIsCorrect = false;

        if(m_confirmedResult != null)
        {
            MouseExit(m_confirmedResult);
        }
    }

    private void InitBarrier()
    {
    }
    #endregion
}
