/*
 * Runs a counting-by-tens lesson with two modes, chosen by the current level. Level 0 is a cannon
 * game: the player aims at a 0–100 number line, and firing splits the target number into tens
 * blocks whose end must fall inside the bomb. Higher levels show a sum such as "40 + 10 + 10", and
 * the player drags a balloon over the answer; firing draws one hop per addend. Start builds
 * variables before the UI. Update and the mouse handlers drive aiming. StartAnimation checks the
 * answer and hands off to Finish. NewTest and RedoCurrentTest destroy the shared parent object and
 * rebuild the UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class CountingByTensOnTheNumberLineManager : SectionManager {
    /// <summary>
    /// Receives one NumBorder marker per level-0 shot. It is replaced with an empty list in
    /// NewTest.
    /// </summary>
    private List<GameObject> borderList = new List<GameObject> ();
    private GameObject cannonGo;
    private GameObject groundGo;
    private GameObject bombGo;
    private GameObject numBorderGo;
    private GameObject numGo;
    private GameObject numberLineGo;
    private GameObject parentGo;
    private GameObject decimalGo;
    private GameObject ballonGo;

    /// <summary>
    /// Number of tests per session; also the length of numArr and typeArr and the denominator of
    /// the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;
    private bool isMove;
    /// <summary>
    /// Counts correct level-0 shots within a test. It sets how far the NumBorder line is stretched
    /// down, and BuildSectionUI resets it to 0.
    /// </summary>
    private int clickNum;
    /// <summary>
    /// Landing point of the bomb on y = 0, recomputed each frame while aiming and used as the
    /// flight target in StartAnimation.
    /// </summary>
    private Vector3 p_bomb;
    /// <summary>
    /// Vectrosity lines currently on screen, either the level-0 connector lines or the level-1+ hop
    /// arcs.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer filled with fresh endpoints before each VectorLine is built.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Target number per test, always a multiple of 10 between 10 and 90.
    /// </summary>
    private float[] numArr;
    /// <summary>
    /// Number of "+10" steps per test for levels above 0 (1 to 3, or always 1 on level 1); it stays
    /// 0 on level 0.
    /// </summary>
    private int[] typeArr;

    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Input lock: set at the start of StartAnimation and cleared only when BuildSectionUI runs
    /// again.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    private GameObject Section4_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;
    /// <summary>
    /// Makes the VectorCanvas setup run once per draw cycle; DestroyLines and DestroyLines1 clear
    /// it.
    /// </summary>
    private bool draw;
    private VectorLine line;

    private void Start ()
    {
        // Order matters: the asset bundle must be loaded before BuildSectionUI reads
        // Section4_Prefab, and InitGameVariables must fill numArr, typeArr and m_currentLevel
        // before the first test is built.
        BuildCommonUI ();
        LoadAssetBundle ();
        InitAllfont ();
        InitGameVariables ();
        m_currentTest = 0;
        BuildSectionUI ();
    }

    private void Update ()
    {
        // Aiming and balloon dragging pause while the base class reports the section as blocked.
        if (!p_blocked)
        {
            iOSMove ();
        }
    }

    protected override void LoadAssetBundle ()
    {
        Section4_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section4_Prefab");
    }

    protected override void InitGameVariables ()
    {
        // Level 0 picks only target numbers; other levels also pick how many tens get added.
        m_currentLevel = GameController.Instance.currentLevel;

        numArr = new float[m_maxTest];
        typeArr = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                // Unity's integer Random.Range excludes the upper bound, so this yields 1–9, or
                // 10–90 after scaling.
                numArr[i] = Random.Range (1, 10);
                numArr[i] = numArr[i] * 10;
                if (i > 0)
                {
                    // Re-rolls only while equal to the immediately preceding test, so the same
                    // number can come back two tests later.
                    while (numArr[i] == numArr[i - 1])
                    {
                        numArr[i] = Random.Range (1, 10);
                        numArr[i] = numArr[i] * 10;
                    }
                }
            } else
            {
                // type is 1, 2 or 3.
                var type = Random.Range (1, 4);
                if (m_currentLevel == 1)
                {
                    type = 1;
                }
                typeArr[i] = type;
                // The upper bound shrinks with type so the final answer stays at or below 90. For
                // example, with type 3 the range is 1–6, so the largest start is 60, and 60 + 3×10
                // = 90.
                numArr[i] = Random.Range (1, 10 - type);
                numArr[i] = numArr[i] * 10;
                if (i > 0)
                {
                    while (numArr[i] == numArr[i - 1])
                    {
                        numArr[i] = Random.Range (1, 10 - type);
                        numArr[i] = numArr[i] * 10;
                    }
                }
            }
        }
    }

    private void InitAllfont ()
    {

    }

    private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI ()
    {
        // Places the player on the start spot each time a test is built. Clearing
        // m_duringAnimation here is what unlocks input after a shot.
        p_player.transform.position = new Vector3 (-9, -3.7f, 0);
        m_duringAnimation = false;
        if (m_currentLevel == 0)
        {
            GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section4_Bg");
            clickNum = 0;
            p_bomb = Vector3.zero;
            // Every object built for a test hangs under this parent so that NewTest can remove
            // them with one Destroy.
            parentGo = new GameObject ("Parent");
            cannonGo = Object.Instantiate (Section4_Prefab.transform.Find ("Cannon").gameObject);
            cannonGo.transform.position = new Vector3 (0, -5.46f, 0);
            cannonGo.transform.parent = parentGo.transform;
            cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (true);
            // This collider is the fire target. MouseDown accepts a level-0 click only when the
            // sender's grandparent is the cannon, which matches this Up/GameObject child.
            cannonGo.transform.Find ("Up/GameObject").GetComponent<BoxCollider2D> ().enabled = true;

            // Hides all children of the fire target, leaving only its collider active.
            foreach (Transform tran in cannonGo.transform.Find ("Up/GameObject"))
            {
                tran.gameObject.SetActive (false);
            }

            numberLineGo = Object.Instantiate (Section4_Prefab.transform.Find ("NumberLine").gameObject);
            numberLineGo.transform.position = Vector3.zero;
            numberLineGo.transform.parent = parentGo.transform;
            if (m_currentLevel == 0)
            {
                // Copies mark 0's label onto marks 1–9 with texts 10–90; mark 10 reads 100.
                for (int i = 1; i <= 9; i++)
                {
                    numberLineGo.transform.Find (i.ToString ()).localScale = numberLineGo.transform.Find ("0").localScale;
                    GameObject go = Object.Instantiate (numberLineGo.transform.Find ("0/Num").gameObject);
                    go.name = "Num";
                    go.transform.parent = numberLineGo.transform.Find (i.ToString ());
                    go.transform.localPosition = numberLineGo.transform.Find ("0/Num").localPosition;
                    go.transform.localScale = numberLineGo.transform.Find ("0/Num").localScale;
                    numberLineGo.transform.Find (i + "/Num").GetComponent<TextMesh> ().text = (i * 10).ToString ();
                }
                numberLineGo.transform.Find ("10/Num").GetComponent<TextMesh> ().text = "100";

                for (int i = 0; i <= 10; i++)
                {
                    numberLineGo.transform.Find (i.ToString()).localScale = new Vector3 (0.06f, 1.2f, 0);
                }
            }
            numberLineGo.transform.parent = parentGo.transform;

            numGo = Object.Instantiate (Section4_Prefab.transform.Find ("Num").gameObject);
            numGo.GetComponent<TextMesh> ().text = numArr[m_currentTest].ToString ();
            numGo.transform.position = new Vector3 (0, 3.25f, 0);
            numGo.transform.parent = parentGo.transform;

            bombGo = Object.Instantiate (Section4_Prefab.transform.Find ("Bomb").gameObject);
            // The half-transparent bomb is the aiming preview that iOSMove slides along y = 0.
            bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
            bombGo.transform.position = Vector3.zero;
            bombGo.transform.parent = parentGo.transform;
            // Shows the first five trajectory dots before the player starts aiming; iOSMove then
            // recalculates all fourteen.
            for (int i = 0; i < 5; i++)
            {
                cannonGo.transform.Find ("Up/FullLine/" + i).gameObject.SetActive (true);
            }
        } else
        {
            isMove = false;
            GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section4_Bg1");
            parentGo = new GameObject ("Parent");

            GameObject bgGo = Object.Instantiate (Section4_Prefab.transform.Find ("BarBg").gameObject);
            bgGo.transform.parent = parentGo.transform;

            numberLineGo = Object.Instantiate (Section4_Prefab.transform.Find ("NumberOfLight").gameObject);
            numberLineGo.transform.parent = parentGo.transform;

            ballonGo = Object.Instantiate (Section4_Prefab.transform.Find ("Balloon").gameObject);
            ballonGo.transform.parent = parentGo.transform;

            numGo = new GameObject ("AddNum");
            numGo.transform.parent = parentGo.transform;
            float num_x = 1;
            // Centres the row of terms spaced 2 units apart. With num_x = 1 this becomes -type, so
            // for type 2 the terms sit at x = -2, 0 and 2, and the "+" signs sit at -1 and 1.
            float start_x = -(num_x * (typeArr[m_currentTest] * 2 + 1) - 1) / 2;
            for (int i = 0; i <= typeArr[m_currentTest]; i++)
            {
                GameObject go = Object.Instantiate (Section4_Prefab.transform.Find ("Num").gameObject);
                go.GetComponent<TextMesh> ().characterSize = 0.08f;
                if (i == 0)
                {
                    go.GetComponent<TextMesh> ().text = numArr[m_currentTest].ToString ();
                } else
                {
                    go.GetComponent<TextMesh> ().text = "10";
                }
                go.transform.position = new Vector3 (start_x + i * 2 * num_x, 4.3f, 0);
                go.transform.parent = numGo.transform;
                // Terms are named "0", "1", … and each later term owns an "Add" child.
                // StartAnimation finds both by these names.
                go.name = i.ToString ();
                if (i != 0)
                {
                    GameObject go1 = Object.Instantiate (go);
                    go1.name = "Add";
                    go1.GetComponent<TextMesh> ().text = "+";
                    go1.transform.position = new Vector3 (go.transform.position.x - num_x, 4.3f, 0);
                    go1.transform.parent = go.transform;
                }
            }
        }
    }

    void iOSMove ()
    {
        var mousePoint = (Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition);
        var position_x = mousePoint.x;
        var position_y = mousePoint.y;
        if (m_currentLevel == 0)
        {
            // Aims only while the button is held, nothing is animating, and the pointer is in the
            // vertical band between -5 and 5.
            if (Input.GetMouseButton ((0)) && !m_duringAnimation && position_y < 5 && position_y > -5)
            {
                ChangeiOSConfirmButton (true);
                Vector3 tra_pos = cannonGo.transform.Find ("Up").position;
                Vector3 click_pos = new Vector3 (position_x, position_y, 0);
                float k;
                if (position_x != 0)
                {
                    // k and b describe the line from the barrel pivot through the pointer, so -b /
                    // k is where that line crosses y = 0, the landing x for the bomb.
                    k = (tra_pos.y - click_pos.y) / (tra_pos.x - click_pos.x);
                } else
                {
                    // When the pointer x is exactly 0, k is 0 and -b / k is infinite, so the clamp
                    // below runs and sends the bomb to +7.5.
                    k = 0;
                }
                float b = tra_pos.y - tra_pos.x * k;
                // Keeps the landing point on the visible number line between -7.5 and 7.5; the aim
                // is redirected through the end the sign of k picks.
                if (-b / k < -7.5f || -b / k > 7.5f)
                {
                    if (k < 0)
                    {
                        click_pos = new Vector3 (-7.5f, 0, 0);
                    } else
                    {
                        click_pos = new Vector3 (7.5f, 0, 0);
                    }
                    k = (tra_pos.y - click_pos.y) / (tra_pos.x - click_pos.x);
                    b = tra_pos.y - tra_pos.x * k;
                } 
                p_bomb = new Vector3 (-b / k, 0, 0);
                bombGo.transform.position = p_bomb;

                float rotate_z;
                if (k < 0)
                {
                    // Turns the slope into a barrel angle so it points along the aim line. For
                    // example, k = 1 gives 45 − 90 = −45°, and k = −1 gives −45 + 90 = 45°.
                    rotate_z = Mathf.Atan (k) * 180 / Mathf.PI + 90;
                } else if (k > 0)
                {
                    rotate_z = Mathf.Atan (k) * 180 / Mathf.PI - 90;
                }else
                {
                    rotate_z = 0;
                }
                cannonGo.transform.Find ("Up").eulerAngles = new Vector3 (0, 0, rotate_z);

                // Shows each of the 14 trajectory dots only if its far edge is closer to the pivot
                // than the bomb's near edge, so the dotted path stops at the bomb.
                for (int i = 0; i < 14; i++)
                {
                    float dis_1 = Vector3.Distance (cannonGo.transform.Find ("Up/FullLine/" + i).position, tra_pos) + cannonGo.transform.Find ("Up/FullLine/" + i).GetComponent<Renderer> ().bounds.size.y / 2;
                    float dis_2 = Vector3.Distance (bombGo.transform.position, tra_pos) - bombGo.transform.GetComponent<Renderer> ().bounds.size.y / 2;
                    if (dis_1 < dis_2)
                    {
                        cannonGo.transform.Find ("Up/FullLine/" + i).gameObject.SetActive (true);
                    } else
                    {
                        cannonGo.transform.Find ("Up/FullLine/" + i).gameObject.SetActive (false);
                    }
                }
            }
        } else//如果不是第一关
        {
            // isMove is set by MouseEnter and cleared by MouseExit, so the balloon follows the
            // pointer horizontally only while hovered, limited to x between -7 and 7.
            if (isMove && !m_duringAnimation)
            {
                if (position_x >= 7)
                {
                    position_x = 7;
                }
                if (position_x <= -7)
                {
                    position_x = -7;
                }
                ballonGo.transform.position = new Vector3 (position_x, ballonGo.transform.position.y, 0);
            }
        }
    }

    private void iOSMouseActions (GameObject sender, string eventString)
    {

        // On tablets, hovering over an object selects it and shows the confirm button; nothing
        // fires until confirm is pressed.
        if (sender != p_iOSConfirmButton)
        {
            if (eventString == "enter")
            {
                if (m_confirmedResult)
                {
                    MouseExit (m_confirmedResult);
                }
                MouseEnter (sender);
                // Remembers the selection so that the next enter can un-hover it and confirm can
                // fire it.
                m_confirmedResult = sender;
                ChangeiOSConfirmButton (true);
            }

            if (eventString == "down")
            {
                m_confirmedResult = sender;
            }
        }
        if (sender == p_iOSConfirmButton && eventString == "down")
        {
            if (m_currentLevel == 0)
            {
                // On level 0 the confirm button always fires the cannon, whatever was last
                // touched.
                m_confirmedResult = cannonGo.transform.Find ("Up/GameObject").gameObject;
            }
            MouseDown (m_confirmedResult);

            ChangeiOSConfirmButton (false);
        }
    }

    protected override void MouseActions (GameObject sender, string eventString)
    {
        // Ignores all input, including redo, while a shot is running.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions (sender, eventString);

        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest ();
        }
        // Other status-bar buttons are left to the base handler.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions (sender, eventString);
        } else
        {
            //非移动平台
            if (eventString == "enter")
            {
                MouseEnter (sender);
            } else if (eventString == "down")
            {
                // On desktop a click fires directly, and any event other than enter or down counts
                // as exit.
                MouseDown (sender);
            } else
            {
                MouseExit (sender);
            }
        }
    }

    private void MouseDown (GameObject sender)
    {
        if (m_currentLevel == 0)
        {
            // Only the cannon's fire collider, whose grandparent is the cannon, starts a level-0
            // shot.
            if (sender.transform.parent.parent == cannonGo.transform)
            {
                StartCoroutine (StartAnimation ());
            }
        } else
        {
            // On other levels any clicked object fires, and the check uses the balloon's position
            // instead.
            StartCoroutine (StartAnimation ());
        }
    }

    private void MouseExit (GameObject sender)
    {
        if (m_currentLevel > 0)
        {
            isMove = false;
        }
    }

    private void MouseEnter (GameObject sender)
    {
        if (m_currentLevel > 0)
        {
            isMove = true;
        }
    }

    private void drawBundleLines (List<GameObject> array, GameObject go, int num)
    {
        // Removes lines left over from an earlier call before drawing new ones.
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy (ListLines);
        }
        ListLines.Clear ();
        //2D线条
        for (int i = 0; i < num; i++)
        {
            // Each line runs from 0.4 below the label down to the top edge of one square's sprite.
            linePoints[0] = new Vector2 (go.transform.position.x, go.transform.position.y - 0.4f);
            linePoints[1] = new Vector2 (array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find ("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
            line = new VectorLine ("Line", linePoints, null, 0.05f);
            line.SetColor (new Vector4 (0.4745098f, 0.64705884f, 0.62352943f, 1));
            line.Draw ();
            ListLines.Add (line);
        }
        // Sets the Vectrosity canvas to world space so lines scale with the scene; sort order 2
        // draws them above most sprites.
        if (GameObject.Find ("VectorCanvas") && draw == false)
        {
            draw = true;
            GameObject linesGo = GameObject.Find ("VectorCanvas");
            linesGo.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
            linesGo.GetComponent<Canvas> ().sortingOrder = 2;
        }
        // The connector lines last 0.7 seconds.
        StartCoroutine (DestroyLines ());
    }

    IEnumerator DestroyLines ()
    {
        m_duringAnimation = true;
        // Does not release the input lock; only BuildSectionUI clears m_duringAnimation.
        yield return new WaitForSeconds (0.7f);
        draw = false;
        VectorLine.Destroy (ListLines);
    }

    private void DestroyLines1 ()
    {
        // Clears the hop arcs that persist until NewTest calls this on levels above 0.
        m_duringAnimation = true;
        draw = false;
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy (ListLines);
        }
        ListLines.Clear ();
    }

    private void drawBundleLines1 (List<Vector3> array)
    {
        //2D线条
        for (int i = 0; i < array.Count - 1; i++)
        {
            linePoints[0] = new Vector2 (array[i].x, array[i].y);
            linePoints[1] = new Vector2 (array[i + 1].x, array[i + 1].y);
            line = new VectorLine ("Line", linePoints, null, 0.05f);
            line.SetColor (Vector4.one);
            line.Draw ();
            ListLines.Add (line);
        }
        if (GameObject.Find ("VectorCanvas") && draw == false)
        {
            draw = true;
            GameObject linesGo = GameObject.Find ("VectorCanvas");
            linesGo.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
            // Sort order 4 draws the arcs above the sort-order-2 lines used on level 0.
            linesGo.GetComponent<Canvas> ().sortingOrder = 4;
        }
    }

    IEnumerator StartAnimation ()
    {
        m_duringAnimation = true;
        if (m_currentLevel == 0)
        {
            // Moves the bomb to the barrel mouth and hides it during the recoil, then shows it
            // again to fly to the aimed point.
            bombGo.transform.position = cannonGo.transform.Find ("Up/FullLine/0").position;
            bombGo.SetActive (false);
            cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (false);
            bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
            iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
            yield return new WaitForSeconds (0.3f);
            iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
            yield return new WaitForSeconds (0.2f);
            bombGo.SetActive (true);
            iTween.MoveTo (bombGo, iTween.Hash ("position", p_bomb, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds (0.5f);

            //动画
            List<GameObject> squareList = new List<GameObject> ();
            float distance = 0;
            // Counts tens in the target. For example, 40 gives num = 4, and each ten covers 1.5
            // units from the line's left end at -7.5.
            int num = (int)numArr[m_currentTest] / 10;
            if (m_currentLevel == 0)
            {
                distance = 1.5f;
            }
            GameObject textGo = Object.Instantiate (numGo);
            textGo.transform.GetComponent<TextMesh> ().color = new Vector4 (0.39215687f, 0.78431374f, 1, 1);
            textGo.transform.parent = parentGo.transform;
            textGo.transform.position = numGo.transform.position;
            // Trailing spaces keep the tens digit where it sat in the full number, leaving room
            // for the "  0" shown later.
            textGo.transform.GetComponent<TextMesh> ().text = num.ToString () + "  ";

            // A gray copy stays at the original spot to show the tens digit has been taken out.
            GameObject tens_Go = Object.Instantiate (textGo);
            tens_Go.transform.parent = numGo.transform;
            tens_Go.transform.position = textGo.transform.position;
            tens_Go.transform.GetComponent<TextMesh> ().color = Color.gray;

            iTween.MoveTo (textGo, iTween.Hash ("y", textGo.transform.position.y - 1, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds (0.5f);
            
            GameObject chineseGo = Object.Instantiate (tens_Go);
            chineseGo.transform.GetComponent<TextMesh> ().color = new Vector4 (0.39215687f, 0.78431374f, 1, 1);
            chineseGo.transform.parent = textGo.transform;
            chineseGo.transform.GetComponent<TextMesh> ().characterSize = 0.08f;
            chineseGo.transform.GetComponent<TextMesh> ().text = "十位";
            chineseGo.transform.localPosition = new Vector3 (1.2f, 0, 0);

            // Centres the tens digit over its run of squares. For example, num = 4 moves it to x =
            // -7.5 + 4×1.5×0.5 = -4.5.
            iTween.MoveTo (textGo, iTween.Hash ("x", -7.5f + num * distance * 0.5f, "y", 2, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds (0.5f);
            for (int i = 0; i < num; i++)
            {
                GameObject go = Object.Instantiate (Section4_Prefab.transform.Find ("Square").gameObject);
                // Stretches each square to exactly 1.5 units wide, whatever its sprite width, and
                // the position sets it on top of the number line.
                go.transform.localScale = new Vector3 (distance / go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.x, 1, 1);
                go.transform.position = new Vector3 (-7.5f + (i + 0.5f) * distance, numberLineGo.transform.position.y + go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.y / 2, 0);
                squareList.Add (go);
            }
            drawBundleLines (squareList, textGo, squareList.Count);

            numBorderGo = Object.Instantiate (Section4_Prefab.transform.Find ("NumBorder").gameObject);
            // The marker sits at the end of the squares, x = -7.5 + 1.5×num, and shows the tens
            // value times ten.
            numBorderGo.transform.position = new Vector3 (-7.5f + distance * num, numberLineGo.transform.position.y, 1);
            numBorderGo.transform.parent = parentGo.transform;
            numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = (num * 10).ToString ();
            // The line is scaled to clickNum + 2 and shifted down by half its height times
            // clickNum + 1; the box and number are then placed just below it.
            numBorderGo.transform.Find ("Line").position = new Vector3 (numBorderGo.transform.Find ("Line").position.x, numBorderGo.transform.Find ("Line").position.y - numBorderGo.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.y / 2 * (clickNum + 2 - 1), 0);
            numBorderGo.transform.Find ("Line").localScale = new Vector3 (1, clickNum + 2, 0);
            numBorderGo.transform.Find ("Box").position = new Vector3 (numBorderGo.transform.Find ("Box").position.x, numBorderGo.transform.Find ("Line").position.y - numBorderGo.transform.Find ("Box").GetComponent<Renderer> ().bounds.size.y / 2 - numBorderGo.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.y / 2, 0);

            numBorderGo.transform.Find ("Num").position = numBorderGo.transform.Find ("Box").position;
            borderList.Add (numBorderGo);

            yield return new WaitForSeconds (0.8f);
            Destroy (textGo);
            textGo = Object.Instantiate (tens_Go);
            textGo.transform.position = numGo.transform.position;
            textGo.transform.GetComponent<TextMesh> ().color = new Vector4 (0.39215687f, 0.78431374f, 1, 1);
            textGo.transform.parent = parentGo.transform;
            // Leading spaces line the zero up under the ones place before it rises and fades.
            textGo.transform.GetComponent<TextMesh> ().text = "  0";

            chineseGo = Object.Instantiate (textGo);
            chineseGo.transform.GetComponent<TextMesh> ().color = new Vector4 (0.39215687f, 0.78431374f, 1, 1);
            chineseGo.transform.parent = textGo.transform;
            chineseGo.transform.GetComponent<TextMesh> ().characterSize = 0.08f;
            chineseGo.transform.GetComponent<TextMesh> ().text = "个位";
            chineseGo.transform.localPosition = new Vector3 (1.5f, 0, 0);

            iTween.MoveTo (textGo, iTween.Hash ("y", 2, "easeType", "Linear", "time", 0.5f));
            iTween.ColorTo (textGo, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
            numGo.GetComponent<TextMesh> ().color = Color.gray;
            yield return new WaitForSeconds (0.5f);
            Destroy (textGo);
            foreach (GameObject go in squareList)
            {
                Destroy (go);
            }
            numGo.SetActive (false);
            // The shot hits only when the end of the squares lies within the bomb sprite's width,
            // with the right edge pulled in by 0.09 times its x scale. For example, 40 ends at
            // -1.5, which must fall inside the bomb drawn at p_bomb.
            if (-7.5f + num * distance <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2 -
                0.09f * bombGo.transform.localScale.x)
            {

                if (-7.5f + num * distance >= bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2)
                {
                    m_currentTestIsCorrect = true;
                } else
                {
                    m_currentTestIsCorrect = false;
                }
            } else
            {
                m_currentTestIsCorrect = false;
            }
            if (m_currentTestIsCorrect)
            {
                //点击次数加1
                clickNum += 1;
                // Copies the counter once the hit is confirmed.
                int addClickNum = clickNum;
                //正确，爆炸
                bombGo.transform.Find ("Explode").gameObject.SetActive (true);
                yield return new WaitForSeconds (0.5f);
                bombGo.transform.Find ("Explode").gameObject.SetActive (false);
                // After the explosion frame, the bomb takes on the explosion sprite, grows to
                // double size and fades out.
                bombGo.transform.GetComponent<SpriteRenderer> ().sprite = bombGo.transform.Find ("Explode").GetComponent<SpriteRenderer> ().sprite;
                bombGo.transform.localScale = Vector3.one;
                iTween.ScaleTo (bombGo, iTween.Hash ("x", 2f, "y", 2f, "easeType", "Linear", "time", 0.5f));
                iTween.ColorTo (bombGo, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds (0.5f);

                bombGo.SetActive (false);
                yield return new WaitForSeconds (1);
                Finish ();
            } else
            {
                // 地面生成
                groundGo = Object.Instantiate (Section4_Prefab.transform.Find ("Ground").gameObject);
                groundGo.transform.parent = parentGo.transform;
                // On a miss the bomb drops until its bottom rests on the newly spawned ground.
                iTween.MoveTo (bombGo, iTween.Hash ("y", groundGo.transform.position.y + bombGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds (0.5f);
                //错误，炸弹停止。
                yield return new WaitForSeconds (1);
                Finish ();
            }
        } else
        {
            // Draws one hop per term: hop 0 runs from 0 to the start number, and each later hop
            // adds one ten.
            for (int i = 0; i <= typeArr[m_currentTest]; i++)
            {
                List<Vector3> pointOfLine = GetPointOfLine (i, 100);
                GameObject addNum = Object.Instantiate (numGo.transform.Find (i.ToString ()).gameObject);
                numGo.transform.Find (i.ToString ()).GetComponent<TextMesh> ().color = Color.gray;
                if (i != 0)
                {
                    
                    numGo.transform.Find (i + "/Add").GetComponent<TextMesh> ().color = Color.gray;
                }
                addNum.transform.position = numGo.transform.Find (i.ToString ()).position;
                addNum.transform.parent = parentGo.transform;

                // Index 49 of the 100 samples is just before the arc's middle, so the flying label
                // lands slightly above the peak.
                iTween.MoveTo (addNum, iTween.Hash ("x", pointOfLine[49].x, "y", pointOfLine[49].y + 0.3f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds (0.5f);
                if (i == 0)
                {
                    // After the first term, a copy of the "+" from term 1 is attached to it; every
                    // level above 0 has at least term 1, since type is at least 1.
                    GameObject add = Object.Instantiate (numGo.transform.Find ("1/Add").gameObject);
                    add.transform.parent = addNum.transform;
                    add.transform.localPosition = numGo.transform.Find ("1/Add").localPosition;
                }
                GameObject arrowGo = Object.Instantiate (Section4_Prefab.transform.Find ("Arrow").gameObject);

                arrowGo.transform.parent = parentGo.transform;
                arrowGo.transform.position = pointOfLine[pointOfLine.Count - 1];
                Vector3 p_1 = pointOfLine[pointOfLine.Count - 1];
                Vector3 p_2 = pointOfLine[pointOfLine.Count - 2];
                // Points the arrowhead along the last segment of the arc.
                float k = (p_1.y - p_2.y) / (p_1.x - p_2.x);
                float rotate_z = Mathf.Atan (k) * 180 / Mathf.PI;
                arrowGo.transform.eulerAngles = new Vector3 (0, 0, rotate_z);
                drawBundleLines1 (pointOfLine);
            }
            float click_x = ballonGo.transform.position.x;
            // The correct mark is named after the sum. For example, 40 with type 2 gives "60".
            float right_x = numberLineGo.transform.Find ((numArr[m_currentTest] + typeArr[m_currentTest] * 10).ToString ()).position.x;
            // Tolerance is half the width of the balloon's Down sprite on either side of the
            // correct mark.
            float allowError = ballonGo.transform.Find ("Down").GetComponent<SpriteRenderer> ().bounds.size.x / 2;
            if (Mathf.Abs (click_x - right_x) <= allowError)
            {
                m_currentTestIsCorrect = true;
                ballonGo.transform.Find ("Middle").gameObject.SetActive (true);
                GameObject AddnumGo = Object.Instantiate (numGo);
                AddnumGo.transform.localScale = new Vector3 (0.2f, 0.2f, 0);
                // The correct balloon carries a small copy of the sum as it floats away.
                AddnumGo.transform.parent = ballonGo.transform.Find ("Middle");
                AddnumGo.transform.localPosition = new Vector3 (0, -0.85f, 0);
                yield return new WaitForSeconds (0.2f);
                iTween.MoveTo (ballonGo, iTween.Hash ("y", 6, "easeType", "Linear", "time", 1f));
                yield return new WaitForSeconds (1f);
                ballonGo.SetActive (false);

            } else
            {
                GameObject go = ballonGo.transform.Find ("Up").gameObject;
                ballonGo.transform.Find ("Middle").gameObject.SetActive (true);
                // On a miss the Up part is detached from the balloon and floats up while the rest
                // falls to (0, -5).
                go.transform.parent = parentGo.transform;
                yield return new WaitForSeconds (0.2f);
                iTween.MoveTo (go, iTween.Hash ("y", 6, "easeType", "Linear", "time", 1f));
                iTween.MoveTo (ballonGo, iTween.Hash ("y", -5, "x", 0, "easeType", "Linear", "time", 1f));
                yield return new WaitForSeconds (1f);
                p_beaconMiddle.transform.position = new Vector3 (-1, 0, 0);
                m_currentTestIsCorrect = false;
            }
            Finish ();
        }
    }

    /// <summary>
    /// Builds a downward-opening parabola between two number-line marks, sampled at pointNum
    /// points.
    /// </summary>
    private List<Vector3> GetPointOfLine (float addNum, int pointNum)
    {
        List<Vector3> list_vector = new List<Vector3> ();
        //起始的点
        float start_x;
        if (addNum == 0)
        {
            start_x = 0;
        } else
        {
            start_x = numArr[m_currentTest] + (addNum - 1) * 10;
        }
        float end_x = numArr[m_currentTest] + addNum * 10;
        // Looks up marks by their number as text; a float such as 40 formats as "40", matching the
        // mark names.
        start_x = numberLineGo.transform.Find (start_x.ToString ()).position.x;
        end_x = numberLineGo.transform.Find (end_x.ToString ()).position.x;
        // Each later hop rises higher: hop 0 peaks at 1 − 1.1 = −0.1 and hop 2 at 3 − 1.1 = 1.9.
        float start_y = 0 + 1 * addNum + 1;
        float num_x = end_x - start_x;
        float num_y = start_y - 0;
        // a is chosen so the curve drops by start_y from its peak to each end, so both ends sit at
        // y = -1.1.
        float a = start_y / Mathf.Pow (num_x / 2, 2);
        for (int i = 0; i < pointNum; i++)
        {
            //设置x。
            Vector3 p_v = new Vector3 (start_x + num_x / pointNum * i, 0, 0);
            //设置y
            p_v = new Vector3 (p_v.x, -a * Mathf.Pow (p_v.x - (start_x + end_x) / 2, 2) + start_y - 1.1f, 0);
            list_vector.Add (p_v);
        }
        return list_vector;
    }

    private void Finish ()
    {
        if (m_currentTestIsCorrect)
        {
            if (m_currentLevel == 0)
            {
                p_player.transform.position = p_beaconRight.transform.position;
            }
            m_currentTest += 1;
            // Progress after the third correct test, for example, is 3/7 ≈ 0.43.
            var progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess ();
            UpdateStatusBarOnSuccess (progress);
        } else
        {
            if (m_currentLevel == 0)
            {
                p_player.transform.position = p_beaconMiddle.transform.position;
                p_player.transform.position = p_beaconLeft.transform.position;
            }
            UpdatePlayerOnFailure ();
            UpdateStatusBarOnFailure ();
        }
    }

    private IEnumerator WaitOnFailure ()
    {
        yield return new WaitForSeconds (1.0f);
        OnTestFinished ();
    }

    private void UpdatePlayerOnFailure ()
    {
        base.UpdatePlayerOnFailure ();
    }

    protected override void NewTest ()
    {
        // Destroying the parent removes every object built for this test, including markers,
        // ground, arrows and labels parented to it.
        Destroy (parentGo);
        if (m_currentLevel > 0)
        {
            DestroyLines1 ();
        }
        borderList = new List<GameObject>();
        // Rebuilds for m_currentTest, which Finish advances only after a correct answer, so a
        // failed test is rebuilt with the same number.
        BuildSectionUI ();
    }

    private void RedoCurrentTest ()
    {
        if (m_duringAnimation)
        {
            return;
        }
        // Un-hovers the tablet selection so the balloon stops following the pointer.
        if (m_confirmedResult)
        {
            MouseExit (m_confirmedResult);
        }
        ChangeiOSConfirmButton (false);
        m_currentTestIsCorrect = false;
        // Rebuilds the current test in place; m_currentTest is left unchanged.
        NewTest ();
    }

    private void InitBarrier ()
    {
    }
}
