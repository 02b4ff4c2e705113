/*
 * Runs a figure-rotation exercise: each round shows a shape on the right that the player turns, by
 * holding a rotate button, around a pulsing pivot point, and at levels other than 0 a copy on the
 * left panel shows the angle to match. InitGameVariables picks every round's shape, target angle
 * and pivot offset up front. BuildSectionUI builds one round under a single parent, so NewTest can
 * destroy and rebuild it. Update turns the pivot while a button is held. Pressing Sure runs
 * StartAnimation, which judges the angle by the shape's symmetry, animates the result and reports
 * through Finish.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class RotationOfTheFiguresManager : SectionManager
{
    /// <summary>
    /// Number of rounds. Shapes are drawn without repeats from nine prefabs, so this must stay at 9
    /// or less, or InitGameVariables calls Random.Range on an empty list and indexes out of range.
    /// </summary>
    private int m_maxTest = 6;
    private GameObject parentGo;
    private GameObject rotateGo;
    private GameObject leftGo;
    private GameObject rightGo;
    private GameObject pointGo;
    private bool isDown;
    /// <summary>
    /// Direction of the pivot point's alpha pulse: true fades it in, false fades it out.
    /// </summary>
    private bool isAdd;
    private string buttonName;
    /// <summary>
    /// Per-round pivot offset from the shape's centre; numArr holds the left copy's angle and
    /// shapeArr the prefab index. All three are indexed by m_currentTest.
    /// </summary>
    private Vector2[] pointRangeArr;
    private int[] numArr;
    private int[] shapeArr;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Button currently pressed. On tablets an up or exit event only releases the button if it
    /// matches this.
    /// </summary>
    private GameObject m_obj;
    private enum chineseText
    {
        一 = 1,
        二,
        三,
        四,
        五,
        六,
        七,
        八,
        九
    }
    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;
    private void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    private void Update()
    {
        if (!p_blocked)
        {
            changePoint();
            changeRotateGo();
        }
    }
    /// <summary>
    /// Moves alpha by 0.02 per frame and turns at 0.2 and at 1, so the speed depends on frame rate.
    /// From 1, about 40 frames reach 0.2 again.
    /// </summary>
    private void changePoint()
    {
        if (pointGo && pointGo.activeSelf)
        {
            if (isAdd)
            {
                pointGo.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, pointGo.GetComponent<SpriteRenderer>().color.a + 0.02f);
            }
            else
            {
                pointGo.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, pointGo.GetComponent<SpriteRenderer>().color.a - 0.02f);
            }
            if (pointGo.GetComponent<SpriteRenderer>().color.a <= 0.2f)
            {
                isAdd = true;
            }
            if (pointGo.GetComponent<SpriteRenderer>().color.a >= 1)
            {
                isAdd = false;
            }
        }
    }
    /// <summary>
    /// Turns the pivot, not the shape, by 1 degree per frame while a button is held. Clockwise
    /// lowers z. Any other button name sets isDown but turns nothing.
    /// </summary>
    private void changeRotateGo()
    {
        if (isDown && rotateGo)
        {
            if (buttonName == "Clockwise")
            {
                rotateGo.transform.eulerAngles = new Vector3(0, 0, rotateGo.transform.eulerAngles.z - 1);
            }
            else if (buttonName == "Anitclockwise")
            {
                rotateGo.transform.eulerAngles = new Vector3(0, 0, rotateGo.transform.eulerAngles.z + 1);
            }
        }
    }
    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
    }
    /// <summary>
    /// Fills all rounds at once, so a failed round that is rebuilt gets the same shape, angle and
    /// pivot again. numArr is only set at level 1 and stays 0 at other levels.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        numArr = new int[m_maxTest];
        shapeArr = new int[m_maxTest];
        pointRangeArr = new Vector2[m_maxTest];
        List<int> shapeList = new List<int>();

        for (int i = 0; i < 9; i++)
        {
            shapeList.Add(i);
        }
        // Removing each pick from shapeList keeps the six shapes distinct.
        for (int j = 0; j < m_maxTest; j++)
        {
            int k = UnityEngine.Random.Range(0, shapeList.Count);
            shapeArr[j] = shapeList[k];
            shapeList.Remove(shapeList[k]);
            if (m_currentLevel == 1)
            {
                int i = UnityEngine.Random.Range(0, 2);
                if (i == 0)
                {
                    numArr[j] = UnityEngine.Random.Range(10, 170);
                }
                else
                {
                    numArr[j] = UnityEngine.Random.Range(-10, -170);
                }
            }
            // The pivot may fall up to 0.5 units outside the shape's bounds on each side. For a
            // shape 2 wide, x is drawn from -1.5 to 1.5.
            float x = Section_Prefab.transform.Find("Sprite/" + shapeArr[j]).GetComponent<Renderer>().bounds.size.x;
            float y = Section_Prefab.transform.Find("Sprite/" + shapeArr[j]).GetComponent<Renderer>().bounds.size.y;
            pointRangeArr[j] = new Vector2(UnityEngine.Random.Range(-x / 2 - 0.5f, x / 2 + 0.5f), UnityEngine.Random.Range(-y / 2 - 0.5f, y / 2 + 0.5f));
        }
    }
    private void InitAllfont()
    {
    }
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    /// <summary>
    /// Builds the current round under parentGo and locks input until OpenClick runs, 0.1 s after
    /// the left panel's slide-in ends.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9.0f, -3.8f, 0.0f);
        m_duringAnimation = true;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section3_Bg");
        parentGo = new GameObject("Parent");
        isAdd = false;
        isDown = false;
       
        rightGo = GameObject.Instantiate(Section_Prefab.transform.Find("RightBg").gameObject);
        rightGo.transform.parent = parentGo.transform;
        rightGo.transform.position = new Vector3(2.64f, 0.03f, 0f);
        GameObject shape = GameObject.Instantiate(Section_Prefab.transform.Find("Sprite/" + shapeArr[m_currentTest]).gameObject);
        shape.transform.parent = rightGo.transform;
        shape.transform.localPosition = Vector3.zero;
        shape.name = "Rotate";
        pointGo = GameObject.Instantiate(Section_Prefab.transform.Find("Point").gameObject);
        pointGo.transform.parent = rightGo.transform;
        // Places the pivot point at the shape's centre plus this round's random offset.
        pointGo.transform.position = new Vector3(shape.transform.position.x + pointRangeArr[m_currentTest].x, shape.transform.position.y + pointRangeArr[m_currentTest].y, 0);
        // The shape is reparented under an empty object at the pivot, so turning rotateGo spins
        // the shape around the point instead of its own centre. The shape keeps local rotation
        // zero, so its world z matches rotateGo's.
        rotateGo = new GameObject("RotateTarget");
        rotateGo.transform.position = pointGo.transform.position;
        shape.transform.parent = rotateGo.transform;
        rotateGo.transform.parent = parentGo.transform;

        leftGo = GameObject.Instantiate(Section_Prefab.transform.Find("Left").gameObject);
        // At level 0 there is no target to match: the left copy and Sure are hidden until a rotate
        // button is first pressed.
        if (m_currentLevel == 0)
        {
            leftGo.transform.Find("RotateButton/Sure").gameObject.SetActive(false);
            leftGo.transform.Find("Target").gameObject.SetActive(false);
            leftGo.transform.Find("RotateButton").localPosition = Vector3.zero;
        }
        else
        {
            // The copy is cloned from the shape before any rotation and turned to this round's
            // numArr angle.
            GameObject temp = GameObject.Instantiate(shape);
            temp.name = "Target";
            temp.GetComponent<SpriteRenderer>().sortingOrder  = 3;
            temp.transform.position = leftGo.transform.Find("Target/Bg").position;
            temp.transform.parent = leftGo.transform.Find("Target");
            temp.transform.eulerAngles = new Vector3(0, 0, numArr[m_currentTest]);
        }
        
        leftGo.transform.parent = parentGo.transform;
        leftGo.transform.position = new Vector3(-12.5f, 0f, 0f);
        float moveTime = 1;
        iTween.MoveTo(leftGo, iTween.Hash("x", -8, "easeType", iTween.EaseType.easeOutBack, "time", moveTime));
        Invoke("OpenClick", moveTime + 0.1f);
    }
    private void OpenClick()
    {
        m_duringAnimation = false;
    }
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
        {
            MouseEnter(sender);
            MouseDown(sender);
        }

        if (eventString == "up" && m_obj == sender)
        {
            MouseExit(sender);
        }

        if (eventString == "exit" && m_obj == sender)
        {
            MouseExit(sender);
        }
    }
    /// <summary>
    /// Input is ignored during animations. Redo is handled before the status-bar filter, and
    /// status-bar buttons never reach the rotate and confirm handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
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
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Tablets need the release to come from the button that was pressed. On other platforms
        // any up or exit stops rotation.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            if (eventString == "down")
            {
                MouseEnter(sender);
                MouseDown(sender);
            }

            if (eventString == "up")
            {
                MouseExit(sender);
            }

            if (eventString == "exit")
            {
                MouseExit(sender);
            }
        }
    }
    /// <summary>
    /// A press on any button other than Sure starts turning and reveals Sure, which matters at
    /// level 0, where Sure starts hidden.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        if (sender.name != "Sure")
        {
            leftGo.transform.Find("RotateButton/Sure").gameObject.SetActive(true);
            isDown = true;
            buttonName = sender.name;
        }
        else
        {
            StartCoroutine(StartAnimation(sender));
        }
    }
    private void MouseExit(GameObject sender)
    {
        isDown = false;
        m_obj = null;
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }
    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }
    /// <summary>
    /// Keeps m_duringAnimation true to the end. Only OpenClick, scheduled by the next
    /// BuildSectionUI, clears it.
    /// </summary>
    private IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.2f);
        sender.transform.Find("Enter").gameObject.SetActive(false);

        pointGo.SetActive(false);
        if (m_currentLevel == 0)
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            // Unity's eulerAngles.z lies in 0 to 360, so the absolute difference is under 360
            // before the modulo.
            float t_z = leftGo.transform.Find("Target/Target").eulerAngles.z;
            float r_z = rotateGo.transform.eulerAngles.z;
            int n_shape = shapeArr[m_currentTest];
            float arrowMistakeAngle = 10;
            if (n_shape != 5 && n_shape != 6 && n_shape != 8)
            {
                // Shapes other than 5, 6 and 8 only match after a full turn. A remainder near 360
                // counts as well as one near 0: with a target of 5 and a shape at 355, |5 - 355| %
                // 360 is 350, so it passes.
                if (Mathf.Abs(t_z - r_z) % 360 < arrowMistakeAngle || Mathf.Abs(t_z - r_z) % 360 > 360 - arrowMistakeAngle)
                {
                    m_currentTestIsCorrect = true;
                }
                else
                {
                    m_currentTestIsCorrect = false;
                }
            }
            else if (n_shape == 5 || n_shape == 8)
            {
                if (Mathf.Abs(t_z - r_z) % 180 < arrowMistakeAngle || Mathf.Abs(t_z - r_z) % 180 > 180 - arrowMistakeAngle)
                {
                    m_currentTestIsCorrect = true;
                }
                else
                {
                    m_currentTestIsCorrect = false;
                }
            }
            else
            {
                if (Mathf.Abs(t_z - r_z) % 90 < arrowMistakeAngle || Mathf.Abs(t_z - r_z) % 90 > 90 - arrowMistakeAngle)
                {
                    m_currentTestIsCorrect = true;
                }
                else
                {
                    m_currentTestIsCorrect = false;
                }
            }
            GameObject t_go = leftGo.transform.Find("Target/Target").gameObject;
            GameObject r_go = rotateGo.transform.Find("Rotate").gameObject;
            // Draws the left copy above the turned shape while it moves onto it.
            t_go.GetComponent<SpriteRenderer>().sortingOrder = r_go.GetComponent<SpriteRenderer>().sortingOrder + 1;
            if (m_currentTestIsCorrect)
            {
                iTween.MoveTo(t_go, iTween.Hash("Position", r_go.transform.position, "easeType", "Linear", "time", 0.8f));
                float ro_z = r_go.transform.eulerAngles.z;
                float ta_z = t_go.transform.eulerAngles.z;
                // A symmetric shape can match at an angle far from the copy's own. Shifting by 180
                // keeps the copy from spinning the long way. With shape 190 and copy 10, the
                // difference of 180 is over 20, so the copy rotates to 10.
                if (Mathf.Abs(ro_z - ta_z) > 20)
                {
                    if (ro_z < 0)
                    {
                        ro_z += 180;
                    }
                    else
                    {
                        ro_z -= 180;
                    }
                }
                iTween.RotateTo(t_go, iTween.Hash("z", ro_z, "easeType", "Linear", "time", 0.8f));
                yield return new WaitForSeconds(0.8f);

            }
            else
            {
                iTween.MoveTo(t_go, iTween.Hash("Position", r_go.transform.position, "easeType", "Linear", "time", 0.8f));
                yield return new WaitForSeconds(0.8f);
                // On failure the copy settles on the shape and then drops down, and the middle
                // beacon is set to the copy's left edge.
                iTween.MoveTo(t_go, iTween.Hash("y", -4.75f, "easeType", iTween.EaseType.easeInSine, "time", 0.5f));
                yield return new WaitForSeconds(0.7f);
                p_beaconMiddle.transform.position = new Vector3(t_go.transform.position.x - t_go.GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
            }
            Debug.Log ("左边角度:" + t_z + "||右边角度:" + r_z + "||" + n_shape + "||" + m_currentTestIsCorrect);
        }

        Finish();
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Progress is the count of passed rounds over m_maxTest. After the third pass it is 3 / 6 =
    /// 0.5. A failure leaves m_currentTest as it is, so the same round is built again.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest += 1;
            var t = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(t);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Waits one second, then lets the base class finish the round.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);

        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Destroying parentGo removes the right panel with its point, the pivot with the shape, and
    /// the left panel. The round is then rebuilt for m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        GameObject.Destroy(parentGo);
        BuildSectionUI();
    }
    /// <summary>
    /// Ignored during animations. Clears any highlighted button and the result flag before
    /// rebuilding the same round.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation)
        {
            return;
        }
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    private void InitBarrier()
    {
    }

}
