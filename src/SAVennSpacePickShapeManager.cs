using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class SAVennSpacePickShapeManager : SectionManager
{
    /*==============New Section============*/
    /**
     * @intrudoction: The component for animation: include parentGo, upGo, downGo, groundGo
     **/
    private GameObject parentGo;//Control visibility
    private GameObject upGo;
    private GameObject downGo;
    private GameObject groundGo;
    /**
     * @intrudoction: Giving Animation 
     * @isMove is framework logic
     **/
    private bool isMove;//Check
    private GameObject moveGo;//sender
    private Vector3 o_p;
    /**
     * @circleTypeArr: The mapping between level(index) and the type of circle, 2 or 3
     * @rightNameArr: For each test(index), the name of right section of circle
     * shapeNameList: The generated shape names in left circle(locked)
     * selectionList: The generated pictures in up space(selected correct or wrong)
     * shape_sList: The generated shapes in right circle(selected)
     **/
    private int[] circleTypeArr;
    private int[] rightNameArr;
    private List<int[]> shapeNameList;
    private List<int[]> selectionList;
    private List<int[]> shape_sList;
    /*****End*****/

    private int m_maxTest = 7;
    //This index started from 0
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    //Duration for Tile-Completed animation
    private bool m_duringAnimation;
    //To skip to sections in test
    private int m_currentLevel;
    //If the down object go down
    private GameObject m_isDown;
    /**
     * @intrudoction: The SectionPrefab.
     **/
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
    }

    /*
	 * Load section's own asset bundle.
	 * 
	 * ========
	 * Note: UI components loaded in SectionManager.cs, will not load here.
	 */
    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }

    /*
	 * Initiate all variables for section framework and UI here.
	 */
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        circleTypeArr = new int[m_maxTest];
        rightNameArr = new int[m_maxTest];
        selectionList = new List<int[]>();
        shapeNameList = new List<int[]>();
        shape_sList = new List<int[]>();
        for (int i = 0; i < m_maxTest; i++)
        {
            // With m_maxTest = 7, (7 - 1) / 2 = 3, so tests 0 to 2 use two circles and tests 3 to
            // 6 use three circles.
            if (i < ((m_maxTest - 1) / 2))
                circleTypeArr[i] = 2;
            else
                circleTypeArr[i] = 3;
            //Generate the ramdom rightNameArr[i] by cicleTypeArr[i]
            if (circleTypeArr[i] == 2)
                rightNameArr[i] = Random.Range(1, (circleTypeArr[i] + 1 + 1));
            else if (circleTypeArr[i] == 3)
            {
                // For three circles the right region is drawn from 1 to 7; the upper bound 3 + 4 +
                // 1 = 8 is excluded.
                rightNameArr[i] = Random.Range(1, (circleTypeArr[i] + 4 + 1));
            }
            //Selection 
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                // One card more than the circle count: three cards for two circles, four cards for
                // three circles.
                int[] tmpList = new int[circleTypeArr[i] + 1];//Grab number by circleTypeArr
                List<int> exceptionList = new List<int>();//The candidates
                // The candidate count is n*n - (n - 1): for two circles 4 - 1 = 3 regions, for
                // three circles 9 - 2 = 7 regions.
                for (int k = 1; k <= (circleTypeArr[i] * circleTypeArr[i] - (circleTypeArr[i] - 1)); k++)
                {
                    exceptionList.Add(k);
                }
                // The right region is taken out so no wrong card can repeat it at this step.
                exceptionList.Remove(rightNameArr[i]);
                /*
                * @ForLevel0:
                * rightNameArr[i]
                * GenerateTrueFalse() From two candidates
                */

                tmpList[0] = rightNameArr[i];
                /*
                * @ForLevel0:
                * tmlist[1], temlist[2]
                */
                if (m_currentLevel == 0)
                {
                    // Each wrong card is removed from the pool after it is drawn, so the cards of
                    // one test never repeat a region.
                    for (int k = 1; k < circleTypeArr[i] + 1; k++)
                    {
                        tmpList[k] = exceptionList[Random.Range(0, exceptionList.Count)];
                        exceptionList.Remove(tmpList[k]);
                    }
                }
                else
                {
                    // At level 2 the right region fills two slots and one wrong region fills the
                    // rest, so the cards hold duplicates here.
                    tmpList[1] = rightNameArr[i];
                    tmpList[2] = exceptionList[Random.Range(0, exceptionList.Count)];//Wrong answer
                    if (tmpList.Length == 4)
                    {
                        // With four cards the last slot copies the wrong region, so a three-circle
                        // level 2 test shows each of two regions twice.
                        tmpList[3] = tmpList[2];
                    }
                }
                // Only the first two slots are swapped with a random later slot, so the order is
                // partly mixed rather than a full shuffle.
                for (int k = 0; k < 2; k++)
                {
                    // The lower bound k keeps slots already settled out of the draw; the upper
                    // bound is the exclusive array length.
                    int rnd = Random.Range(k, tmpList.Length);
                    int temp = tmpList[k];
                    tmpList[k] = tmpList[rnd];
                    tmpList[rnd] = temp;
                }
                // The list index matches the test index only because every test adds one entry at
                // levels 0 and 2.
                selectionList.Add(tmpList);
                /*
                * @Post: Disslove the temporary parameters for gabbage collection
                */
                tmpList = null;
                exceptionList = null;
            }
            /********End**********/
            /*
            * 6.f: Generate the random shape to up box. No one same
            */
            if (m_currentLevel == 1 || m_currentLevel == 2)
            {
                // The pool holds the three shape ids 1 to 3; each draw removes its pick, so no
                // shape repeats within one test.
                List<int> exceptionList = new List<int>();//Generate three random shapes
                int[] tmpList2 = new int[circleTypeArr[i]];
                for (int k = 1; k <= 3; k++)    //Three shapes
                {
                    exceptionList.Add(k);
                }
                for (int k = 0; k < circleTypeArr[i]; k++)//Randomly choose in shape array, from 2 to 3, one can only select once
                {
                    tmpList2[k] = exceptionList[Random.Range(0, exceptionList.Count)];
                    exceptionList.Remove(tmpList2[k]);
                }
                // For two circles only two of the three shapes are used, one per circle.
                shapeNameList.Add(tmpList2);
                /*
                * @Post
                */
                exceptionList = new List<int>();
                tmpList2 = new int[circleTypeArr[i] + 1];
                for (int k = 1; k <= (circleTypeArr[i] * circleTypeArr[i] - (circleTypeArr[i] - 1)); k++)
                {
                    exceptionList.Add(k);
                }
                exceptionList.Remove(rightNameArr[i]);
                // Region 7 is only dropped when more than three wrong candidates remain, which
                // happens only for three circles.
                if (rightNameArr[i] != 7 && exceptionList.Count > 3)//To be no question for user which one is right
                {
                    exceptionList.Remove(7);
                }
                // Slot 0 holds the right region before the partial shuffle moves it.
                tmpList2[0] = rightNameArr[i];
                for (int k = 1; k < circleTypeArr[i] + 1; k++)
                {
                    tmpList2[k] = exceptionList[Random.Range(0, exceptionList.Count)];
                    exceptionList.Remove(tmpList2[k]);
                }
                for (int k = 0; k < 2; k++)
                {
                    int rnd = Random.Range(k, tmpList2.Length);
                    int temp = tmpList2[k];
                    tmpList2[k] = tmpList2[rnd];
                    tmpList2[rnd] = temp;
                }
                shape_sList.Add(tmpList2);
                /*
                * @Post: Disslove the temporary parameters for gabbage collection
                */
                tmpList2 = null;
                exceptionList = null;

            }
            /*
            * 6.f: For level2: Make the right names in left bottom circle can be objects one by one in selecting array
            * For example if right name is 2, the lock names are 2 3. And the  correspondent objects must be the same.
            **/
            if (m_currentLevel == 2)
            {
                // These arrays are the same objects already stored in the lists, so the swaps
                // below change the stored data directly.
                int[] tmpList3 = selectionList[i];
                int[] tmp2List = shape_sList[i];
                // One random slot is chosen for the right region, and both arrays move it to that
                // same slot so picture and shape agree.
                int rndIndex3 = Random.Range(0, circleTypeArr[i] + 1);
                for (int k = 0; k < circleTypeArr[i] + 1; k++)
                {
                    if (tmpList3[k] == rightNameArr[i])
                    {
                        tmpList3[k] = tmpList3[rndIndex3];
                        tmpList3[rndIndex3] = rightNameArr[i];
                    }
                    if (tmp2List[k] == rightNameArr[i])     //The object color is still unsure
                    {
                        tmp2List[k] = tmp2List[rndIndex3];
                        tmp2List[rndIndex3] = rightNameArr[i];
                    }
                    //Avoid ? appear in object mark
                    if (rightNameArr[i] != 7 && tmp2List[k] == 7)
                    {
                        for (int count = 0; count < tmpList3.Length; count++)
                        {
                            if (tmpList3[count] < 4 || tmpList3[count] > 6)
                            {
                                tmp2List[k] = tmp2List[count];
                                tmp2List[count] = 7;
                                // Only the first such slot is used; the loop stops after one swap.
                                break;
                            }
                        }
                    }
                }
            }

            /***********End************/
        }
    }

    private void InitAllfont()
    {
        Font _defaultFont = ResourceManager.Instance.defaultChineseFont;

    }
    //Init confirm button for iOS devices
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    /*
	 * Initiate UI component in current section.
	 * Use variables in framework and instantiate assetbundle.
	 */
    protected override void BuildSectionUI()
    {
        // The player starts at a fixed spot on the left at the ground line.
        p_player.transform.position = new Vector3(-9f, -3.04f, 0.0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");

        //Init
        m_duringAnimation = false;
        isMove = false;
        parentGo = new GameObject("Parent");
        // The lower box, upper box and ground all sit under parentGo, so destroying parentGo in
        // NewTest clears a whole test at once.
        downGo = Instantiate(Section_Prefab.transform.Find("DownBg").gameObject);
        downGo.transform.parent = parentGo.transform;
        upGo = Instantiate(Section_Prefab.transform.Find("UpBg").gameObject);
        // The upper box sprite and its Up and Down children start hidden.
        upGo.GetComponent<SpriteRenderer>().enabled = false;
        upGo.transform.Find("Up").gameObject.SetActive(false);
        upGo.transform.Find("Down").gameObject.SetActive(false);
        upGo.transform.parent = parentGo.transform;
        groundGo = Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
        groundGo.transform.parent = parentGo.transform;
        /*
        * 6.e: Build circle and right sprite
        * @Pre: Get number of rightname and type of circle(3 or 2) in array-index[m_curentTest]
        * @Post: Build circle and right shape in down box
        * @<From here to the up shape building, is the process of building shapes in down box.>: )
        */
        int circleType = circleTypeArr[m_currentTest];
        int rightName = rightNameArr[m_currentTest];
        GameObject circle = Instantiate(Section_Prefab.transform.Find("Circle_" + circleType).gameObject);
        circle.transform.name = "Circle";
        circle.transform.parent = downGo.transform;
        circle.transform.localPosition = Vector3.zero;
        // Only the child named after the right region is switched on, which highlights that region
        // of the diagram.
        circle.transform.Find(rightName.ToString()).gameObject.SetActive(true);
        // Shape in left circle
        float posX = 7f;//5.0
        // The x span from -7 to 7 is split into one slot per card: for two circles 14 / 3 is about
        // 4.67 units, for three circles 14 / 4 = 3.5.
        float space = posX * 2 / (circleType + 1);//The space betwen two objects in the up box
        /**********End************/

        //Get list in array-index[m_currentTest] of each level
        int[] _selectionList = null; //Selection list for each test index
        int[] _shapeNameList = null;//generated in ramdom for each test index
        int[] _shape_sList = null;//generated in ramdom for each test index
        // Level 0 builds no shape arrays, so those stay null there; level 1 builds no pictures.
        if (m_currentLevel != 0)
        {
            _shapeNameList = shapeNameList[m_currentTest];

            _shape_sList = shape_sList[m_currentTest];
        }
        if (m_currentLevel != 1)
        {
            _selectionList = selectionList[m_currentTest];
        }
        /*
	 	* 6.d: For position which unknown
	 	* Build the left circle in supplement box. Up and down part. From the Function list to choose the correct order
	 	* logic: if circleType = 3 -> right, up, dowm
	 	* logic: if circleType = 2 -> up, down
	 	**/

        if (m_currentLevel != 0)
        {
            if (circleType == 3)
            {
                // Each circle other than the right one gets its own shape, placed at that circle's
                // anchor.
                for (int k = 1; k <= 3; k++)
                {
                    if (k != rightName)
                    {
                        GameObject tmp = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[k - 1]).gameObject);
                        // The shape takes its world position from circle k's anchor and is then
                        // parented under the right region.
                        Vector3 _posTemp = circle.transform.Find(k.ToString() + "/GameObject").position;//The temporary position
                        tmp.transform.position = _posTemp;
                        tmp.transform.parent = circle.transform.Find(rightName.ToString());
                    }
                    else
                    {
                        // Region 7, where all three circles overlap, is the anchor for the three
                        // shapes built when k equals the right region.
                        GameObject rightPos = circle.transform.Find(7 + "/GameObject").gameObject;//Build position in circle of right shape
                        GameObject shape_1T = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[0]).gameObject);
                        // The three shapes are offset by half their sprite size, up left, up right
                        // and below, so they cluster around the anchor.
                        shape_1T.transform.position = new Vector3(rightPos.transform.position.x - shape_1T.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, rightPos.transform.position.y + shape_1T.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        GameObject shape_2T = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[1]).gameObject);
                        shape_2T.transform.position = new Vector3(rightPos.transform.position.x + shape_2T.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, rightPos.transform.position.y + shape_2T.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        GameObject shape_3T = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[2]).gameObject);
                        shape_3T.transform.position = new Vector3(rightPos.transform.position.x, rightPos.transform.position.y - shape_3T.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        // The three shapes are parented to the right region object after placing
                        // them, so they show and hide with it.
                        rightPos = circle.transform.Find(rightName.ToString()).gameObject;
                        shape_1T.transform.parent = rightPos.transform;
                        shape_2T.transform.parent = rightPos.transform;
                        shape_3T.transform.parent = rightPos.transform;
                    }
                }

            }
            else
            {
                for (int k = 1; k <= 2; k++)
                {
                    if (k != rightName)
                    {
                        GameObject tmp = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[k - 1]).gameObject);
                        Vector3 _posTemp = circle.transform.Find(k.ToString() + "/GameObject").position;//The temporary position
                        tmp.transform.position = _posTemp;
                        tmp.transform.parent = circle.transform.Find(rightName.ToString());
                    }
                    else
                    {
                        // In the two-circle diagram region 3 is the overlap, and its anchor takes
                        // the two stacked shapes.
                        GameObject rightPos = circle.transform.Find(3 + "/GameObject").gameObject;//Build position in circle of right shape
                        GameObject shape_1T = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[0]).gameObject);
                        shape_1T.transform.position = new Vector3(rightPos.transform.position.x, rightPos.transform.position.y + shape_1T.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        GameObject shape_2T = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[1]).gameObject);
                        shape_2T.transform.position = new Vector3(rightPos.transform.position.x, rightPos.transform.position.y - shape_2T.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        rightPos = circle.transform.Find(rightName.ToString()).gameObject;
                        shape_1T.transform.parent = rightPos.transform;
                        shape_2T.transform.parent = rightPos.transform;
                    }
                }

            }
        }
        /**********End************/
        /*
        * 6.f: Build the shapes(2 or 3, start from left) in up box
        **/
        for (int i = 0; i < (circleType + 1); i++)
        {
            // Each card sits in the middle of its slot: for four cards the x values are -5.25,
            // -1.75, 1.75 and 5.25.
            float tmpX = -posX + (i + 0.5f) * space;//Get position in x axis
            float tmpY = upGo.transform.position.y;//Get position in y axis

            GameObject newGo;//New generated

            //Currently display pic in ...font box
            if (m_currentLevel == 0)
            {
                newGo = Instantiate(Section_Prefab.transform.Find("Sprite_" + circleType + "/" + _selectionList[i]).gameObject);//Locked
                newGo.transform.localScale = Section_Prefab.transform.Find("Sprite_" + circleType).localScale;
                newGo.transform.name = _selectionList[i].ToString();
                newGo.transform.position = new Vector3(tmpX, tmpY, 0);//Up box position
                newGo.AddComponent<OnMouseAction>();
                // The picture's own polygon collider is turned off so only the box collider on the
                // added parent gets clicks.
                newGo.transform.GetComponent<PolygonCollider2D>().enabled = false; //Disable polygon collider of grandpa
                //Set up 2d collider box for father
                GameObject tmp2Go = Instantiate(Section_Prefab.transform.Find("OneUp").gameObject);
                tmp2Go.transform.name = newGo.transform.name;
                tmp2Go.transform.position = newGo.transform.position;
                tmp2Go.AddComponent<BoxCollider2D>();
                // A 2.1 by 2.1 box gives every card the same hit area whatever its picture.
                tmp2Go.GetComponent<BoxCollider2D>().size = new Vector2(2.1f, 2.1f);
                tmp2Go.AddComponent<OnMouseAction>();

                // The parent box takes the picture's name, which StartAnimation later compares
                // with the right region.
                tmp2Go.transform.parent = upGo.transform.Find("P_g");
                newGo.transform.parent = tmp2Go.transform;
                // The child is renamed "SH" after the parent takes its name; StartAnimation finds
                // the contents by this name.
                newGo.transform.name = "SH";
            }
            else if (m_currentLevel == 1)
            {
                int tmpShape = _shape_sList[i];//Get id of each up box shape
                /*
                * For three circles
                * 7: null
                * 1 2 3 -> (tmpShape - 1)
                * 4 5 6 -> (tmpShape - 3 - 1) = (tmpShape - 4)
                * -1 -> (tmpShape - 0 - 1) = tmpShape - 1
                * for two circles
                * 1 2 -> (tmpShape - 1)
                * 3 -> tmpShape - 3 + 3 - 2 = (tmpShape - 2)
                **/
                newGo = new GameObject(tmpShape.ToString());
                newGo.transform.position = new Vector3(tmpX, tmpY, 0);
                GameObject tmp2Go = Instantiate(Section_Prefab.transform.Find("OneUp").gameObject);
                tmp2Go.transform.name = newGo.transform.name;
                tmp2Go.transform.position = newGo.transform.position;
                tmp2Go.AddComponent<BoxCollider2D>();
                tmp2Go.GetComponent<BoxCollider2D>().size = new Vector2(2.1f, 2.1f);
                tmp2Go.AddComponent<OnMouseAction>();
                tmp2Go.transform.parent = upGo.transform.Find("P_g");

                newGo.transform.parent = tmp2Go.transform;
                newGo.transform.name = "SH";
                if (circleType == 3)
                {
                    // Regions 1 to 3 of three circles each show the one shape of that circle.
                    if (tmpShape <= (circleType))
                    {
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[tmpShape - 1]).gameObject);
                        tmpShape1.transform.parent = newGo.transform;
                        tmpShape1.transform.localPosition = Vector3.zero;
                        SpriteRenderer _tmpSp = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        // Raising the sorting order draws the shape above the card background.
                        _tmpSp.sortingOrder += 1;
                    }
                    else if (tmpShape <= 6)
                    {
                        int _tmp1;
                        int _tmp2;
                        if (tmpShape != 6)
                        {
                            // For regions 4 and 5 the two shapes are circles 1 and 2, or 2 and 3;
                            // for example region 5 gives 5 - 3 = 2 and 5 - 2 = 3.
                            _tmp1 = tmpShape - (circleType);
                            _tmp2 = tmpShape - (circleType - 1);
                        }
                        else
                        {
                            // Region 6 pairs circles 1 and 3: 6 - 5 = 1 and 6 - 3 = 3.
                            _tmp1 = tmpShape - (circleType * 2 - 1);
                            _tmp2 = tmpShape - (circleType);
                        }
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[_tmp1 - 1]).gameObject);
                        tmpShape1.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y + tmpShape1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape1.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp1 = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        _tmpSp1.sortingOrder += 1;
                        GameObject tmpShape2 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[_tmp2 - 1]).gameObject);
                        tmpShape2.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y - tmpShape2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape2.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp2 = tmpShape2.transform.GetComponent<SpriteRenderer>();
                        _tmpSp2.sortingOrder += 1;
                    }
                    else
                    {
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[0]).gameObject);
                        tmpShape1.transform.position = new Vector3(newGo.transform.position.x - tmpShape1.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, newGo.transform.position.y + tmpShape1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape1.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp1 = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        _tmpSp1.sortingOrder += 1;
                        GameObject tmpShape2 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[1]).gameObject);
                        tmpShape2.transform.position = new Vector3(newGo.transform.position.x + tmpShape2.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, newGo.transform.position.y + tmpShape2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape2.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp2 = tmpShape2.transform.GetComponent<SpriteRenderer>();
                        _tmpSp2.sortingOrder += 1;
                        GameObject tmpShape3 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[2]).gameObject);
                        tmpShape3.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y - tmpShape3.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        SpriteRenderer _tmpSp3 = tmpShape3.transform.GetComponent<SpriteRenderer>();
                        _tmpSp3.sortingOrder += 1;
                        tmpShape3.transform.parent = newGo.transform;
                    }

                }
                else
                {
                    if (tmpShape <= circleType)
                    {
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[tmpShape - 1]).gameObject);
                        tmpShape1.transform.parent = newGo.transform;
                        tmpShape1.transform.localPosition = Vector3.zero;
                        SpriteRenderer _tmpSp = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        _tmpSp.sortingOrder += 1;
                    }
                    else
                    {
                        // For two circles the offsets are 2 and 1, so region 3 gives shape indices
                        // 0 and 1, both circles' shapes.
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[tmpShape - ((circleType - 1) * 3 - 1) - 1]).gameObject);
                        tmpShape1.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y + tmpShape1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape1.transform.parent = newGo.transform;

                        SpriteRenderer _tmpSp1 = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        _tmpSp1.sortingOrder += 1;

                        GameObject tmpShape2 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[tmpShape - ((circleType - 1) * 3 - 2) - 1]).gameObject);
                        tmpShape2.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y - tmpShape2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape2.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp2 = tmpShape2.transform.GetComponent<SpriteRenderer>();
                        _tmpSp2.sortingOrder += 1;
                    }
                }
                // The card contents are enlarged to 1.6; StartAnimation later scales them back to
                // the inverse of the card scale.
                newGo.transform.localScale = new Vector3(1.6f, 1.6f, 0);
            }
            /*
             * Build objects along with supplement box.
             */
            else if (m_currentLevel == 2)
            {
                newGo = Instantiate(Section_Prefab.transform.Find("Sprite_" + circleType + "/" + _selectionList[i]).gameObject);//Locked
                newGo.transform.localScale = Section_Prefab.transform.Find("Sprite_" + circleType).localScale;
                newGo.transform.parent = upGo.transform.Find("P_g");
                newGo.transform.name = _selectionList[i].ToString();
                newGo.transform.position = new Vector3(tmpX, tmpY, 0);//Up box position
                newGo.AddComponent<OnMouseAction>();
                /*
                * 7.a: Convert m_curentTest to actual generated name. For example, if m_currentTest is 3, since m_currentTest starts from 0,
                * then _selectionList[2] is random generated 2. By doing this, the names will be unregardful, and the solutions will maintain( 2 ) 
                * the same and fixed as m_currentTest. Here, m_currentTest is only an array index. That's why I can make it fixed. Also, it can 
                * make the shape in lockedBox can be accessed in a fixed number(but can be hide by m_currentTestIsCorrect variable), e.g. the right name is 2.
                **/
                SpriteRenderer tmpSr = newGo.transform.Find("Enter").GetComponent<SpriteRenderer>();//One more layer
                // The Enter sprite is raised by three orders so it draws above the card and the
                // shapes stacked into it.
                tmpSr.sortingOrder += 3;
                /**********End************/
                /*
                * @@:
                * 7.b: Define the Grandpa and father object, to concat them together. This series of process is to make them can be dragged together
                * influenced by grandpa node and displayed by grandchild node. Only let the location of outline in father node is just the same as grandchild node.
                * Let the location of shape in father node is just the same as the node in dawer(m_isDown. Also, Since lots of kind of layer position are used, it will be more complex
                * when using another rendering ways.
                **/

                newGo.transform.GetComponent<PolygonCollider2D>().enabled = false; //Disable polygon collider of grandpa
                //Set up 2d collider box for father
                GameObject tmp2Go = Instantiate(Section_Prefab.transform.Find("OneUp").gameObject);
                tmp2Go.transform.name = newGo.transform.name;
                tmp2Go.transform.position = newGo.transform.position;
                tmp2Go.AddComponent<BoxCollider2D>();
                tmp2Go.GetComponent<BoxCollider2D>().size = new Vector2(2.1f, 2.1f);
                tmp2Go.AddComponent<OnMouseAction>();
                tmp2Go.transform.parent = upGo.transform.Find("P_g");


                newGo.transform.parent = tmp2Go.transform;

                /*
                * 7.g: Build hanging point for objects in up space(selected)
                * @Because @7.b, shape in up box which is grandpa node will be last displayed and shape in downbox which belongs to father will be displayed firstly.
                * Then we need to build new hanging point to make the position of grandchild node(shape in insert selection) will be just the same as shape in downbox.
                **/
                GameObject tmp3Go = newGo;

                // New create point for self's son
                GameObject _tmpChildPos = new GameObject("point");
                _tmpChildPos.transform.parent = tmp3Go.transform;
                // The "point" child copies the local position of the matching region's anchor in
                // the diagram, so the shapes line up with the region after the card drops into
                // place.
                _tmpChildPos.transform.localPosition = downGo.transform.Find("Circle/" + tmp3Go.transform.name + "/GameObject").localPosition;
                /**********End************/

                //The following code is build the position of the shape in the down box
                newGo.transform.name = "SH";//shape
                /**********End************/
                int tmpShape = _shape_sList[i];

                // This new object holds the shapes of the card's shape region and ends up as a
                // child of the picture.
                newGo = new GameObject(tmpShape.ToString());//Shape
                newGo.transform.position = _tmpChildPos.transform.position;

                if (circleType == 3)
                {
                    if (tmpShape <= (circleType))
                    {
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[tmpShape - 1]).gameObject);
                        tmpShape1.transform.parent = newGo.transform;
                        tmpShape1.transform.localPosition = Vector3.zero;
                        SpriteRenderer _tmpSp = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        // The shapes are raised by three orders to draw on the same layer as the
                        // Enter sprite.
                        _tmpSp.sortingOrder += 3;
                    }
                    else if (tmpShape <= 6)
                    {
                        int _tmp1;
                        int _tmp2;
                        if (tmpShape != 6)
                        {
                            _tmp1 = tmpShape - (circleType);
                            _tmp2 = tmpShape - (circleType - 1);
                        }
                        else
                        {
                            _tmp1 = tmpShape - (circleType * 2 - 1);
                            _tmp2 = tmpShape - (circleType);
                        }
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[_tmp1 - 1]).gameObject);
                        tmpShape1.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y + tmpShape1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape1.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp1 = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        _tmpSp1.sortingOrder += 3;
                        GameObject tmpShape2 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[_tmp2 - 1]).gameObject);
                        tmpShape2.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y - tmpShape2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape2.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp2 = tmpShape2.transform.GetComponent<SpriteRenderer>();
                        _tmpSp2.sortingOrder += 3;
                    }
                    else
                    {
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[0]).gameObject);
                        tmpShape1.transform.position = new Vector3(newGo.transform.position.x - tmpShape1.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, newGo.transform.position.y + tmpShape1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape1.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp1 = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        _tmpSp1.sortingOrder += 3;
                        GameObject tmpShape2 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[1]).gameObject);
                        tmpShape2.transform.position = new Vector3(newGo.transform.position.x + tmpShape2.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, newGo.transform.position.y + tmpShape2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape2.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp2 = tmpShape2.transform.GetComponent<SpriteRenderer>();
                        _tmpSp2.sortingOrder += 3;
                        GameObject tmpShape3 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[2]).gameObject);
                        tmpShape3.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y - tmpShape3.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        SpriteRenderer _tmpSp3 = tmpShape3.transform.GetComponent<SpriteRenderer>();
                        _tmpSp3.sortingOrder += 3;
                        tmpShape3.transform.parent = newGo.transform;
                    }
                }
                else
                {
                    if (tmpShape <= circleType)
                    {
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[tmpShape - 1]).gameObject);
                        tmpShape1.transform.parent = newGo.transform;
                        tmpShape1.transform.localPosition = Vector3.zero;
                        SpriteRenderer _tmpSp = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        _tmpSp.sortingOrder += 3;
                    }
                    else
                    {
                        GameObject tmpShape1 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[tmpShape - ((circleType - 1) * 3 - 1) - 1]).gameObject);
                        tmpShape1.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y + tmpShape1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape1.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp1 = tmpShape1.transform.GetComponent<SpriteRenderer>();
                        _tmpSp1.sortingOrder += 3;
                        GameObject tmpShape2 = Instantiate(Section_Prefab.transform.Find("Shape/" + _shapeNameList[tmpShape - ((circleType - 1) * 3 - 2) - 1]).gameObject);
                        tmpShape2.transform.position = new Vector3(newGo.transform.position.x, newGo.transform.position.y - tmpShape2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                        tmpShape2.transform.parent = newGo.transform;
                        SpriteRenderer _tmpSp2 = tmpShape2.transform.GetComponent<SpriteRenderer>();
                        _tmpSp2.sortingOrder += 3;
                    }
                }
                // Shapes attached under the picture move with it when the card is dragged into the
                // diagram.
                newGo.transform.parent = tmp3Go.transform;
            }
        }
    }

    //Mouse action for iOS devices
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // On tablets a press selects the card and a release with something selected starts the
        // move.
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        // m_isDown must be set by a press or enter first, or the release does nothing.
        if (eventString == "up" && m_isDown)
        {
            MouseDown(sender);
        }
        // Exit only resets the card that was pressed, so leaving another card does not clear the
        // selection.
        if (eventString == "exit" && sender == m_isDown)
        {
            MouseExit(sender);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        //One of the exceptions of "MouseAction" is that it calls the function
        //from the events of the beacons. Therefore, beacons shouldn't be affected
        //by the animation.
        if (m_duringAnimation)
            return;
        //Call parent class's m_player mouse actions ?
        base.MouseActions(sender, eventString);
        //Check agin
        if (p_blocked)
            return;
        //Handle general cases
        if (sender == p_redo && eventString == "down")
            RedoCurrentTest();
        // Clicks on the status bar are handled only by the base class.
        if (sender.transform.parent == p_statusBar.transform)
            return;
        
        //Mouse action for iOS devices
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
        //Handle mouse input
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "up" && m_isDown)
            {
                MouseDown(sender);
            }
            else if (eventString != "down")
            {
                MouseExit(sender);
            }
        }
    }
    
    //Mouse button actions
    private void MouseDown(GameObject sender)
    {
        isMove = false; //Check
        // arriveRect here is not used; StartAnimation works out the target again.
        Vector3 arriveRect = downGo.transform.Find("Circle/" + rightNameArr[m_currentTest].ToString()).position; //Get the right shape position
        StartCoroutine(StartAnimation(sender));//Process the movements after down
    }
    
    //Mouse exit action
    private void MouseExit(GameObject sender)
    {
        m_isDown = null;
        sender.transform.localScale = new Vector3(1.42f, 1.42f, 0);
    }

    //Mouse Action
    private void MouseEnter(GameObject sender)
    {
        m_isDown = sender;
        moveGo = sender;
        sender.transform.localScale = new Vector3(1.6f, 1.6f, 0);
    }

    private IEnumerator StartAnimation(GameObject sender)
    {
        // The flag blocks all mouse input until a new test rebuilds the UI.
        m_duringAnimation = true;
        m_isDown = null;
        sender.transform.localScale = new Vector3(1.4f, 1.4f, 0);
        // The card is moved out of the upper box before that box is hidden, so it stays visible.
        sender.transform.parent = parentGo.transform;
        (sender.GetComponent<BoxCollider2D>()).enabled = false;
        upGo.SetActive(false);
        sender.transform.Find("White").gameObject.SetActive(false);
        sender.transform.Find("Border").gameObject.SetActive(false);

        if (m_currentLevel != 1)
            sender.transform.Find("SH/Enter").gameObject.SetActive(true);
        else
            downGo.transform.Find("Circle/" + rightNameArr[m_currentTest].ToString() + "/GameObject").gameObject.SetActive(false);
        //Delay
        yield return new WaitForSeconds(0.5f);
        //Get the id of right pos in downbox, different in lv1 and 2
        Vector3 arriveRect;
        if (m_currentLevel != 1)
            arriveRect = downGo.transform.Find("Circle/" + rightNameArr[m_currentTest].ToString()).position;
        else
        {
            arriveRect = downGo.transform.Find("Circle/" + rightNameArr[m_currentTest].ToString() + "/GameObject").position;
        }
        iTween.MoveTo(sender, iTween.Hash("position", arriveRect, "easeType", "Linear", "time", 0.7f));
        if (m_currentLevel == 1)
        {
            GameObject tmpGo = sender.transform.Find("SH").gameObject;
            // Scaling "SH" to the inverse of the card scale, 1 / 1.4, undoes the card scale so the
            // shapes arrive at their drawn size.
            iTween.ScaleTo(tmpGo, iTween.Hash("x", 1 / sender.transform.localScale.x, "y", 1 / sender.transform.localScale.y, "easeType", "Linear", "time", 0.7f));
        }
        //Delay
        yield return new WaitForSeconds(1.0f);

        bool isTrue = false;
        // Only the last child sets isTrue, so the result depends on the last shape object under
        // "SH".
        foreach (Transform child in sender.transform.Find("SH"))
        {
            if (child.name == sender.name)
            {
                isTrue = true;
            }
            else
            {
                isTrue = false;
            }
        }
        // Below level 2 only the card name is checked.
        if (m_currentLevel < 2)
        {
            isTrue = true;
        }
        // A right pick needs the card name to equal the right region and, at level 2, the shape
        // check to pass.
        if ((sender.name == rightNameArr[m_currentTest].ToString()) && isTrue) {
			//		( 2 ) currentTest is fixed
			sender.transform.parent = downGo.transform;
			m_currentTestIsCorrect = true; //* 7.i: To m/f collection
			// The lower box slides to y = 2 over 0.5 s in both outcomes.
			iTween.MoveTo (downGo, iTween.Hash ("y", 2, "time", 0.5f, "easeType", "Linear"));//Watch attention!!! the speed parameters!!
			yield return new WaitForSeconds (.5f);
		}
		else {
			m_currentTestIsCorrect = false;
            if (m_currentLevel != 1)
            {
                Vector4 o_color = sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color;
                sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = Color.red;
                yield return new WaitForSeconds(0.2f);
                sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = o_color;
                yield return new WaitForSeconds(0.2f);
                sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = Color.red;
                yield return new WaitForSeconds(0.2f);
                sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = o_color;
                yield return new WaitForSeconds(0.2f);
                sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = Color.red;
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                // At level 1 the "False" marks on each shape blink instead of a colour change.
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
            }
			// A wrong card falls so its centre lands at the top edge of the ground, half the
			// ground height above its centre.
			iTween.MoveTo (sender, iTween.Hash ("y", groundGo.transform.position.y + groundGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2, "easeType", "Linear", "time", 0.7f));
			iTween.MoveTo (downGo, iTween.Hash ("y", 2, "time", 0.5f, "easeType", "Linear"));
            yield return new WaitForSeconds(1.0f);
			m_currentTestIsCorrect = false;
            // The middle beacon is placed at the fallen card, at its left edge at levels 0 and 2.
            if (m_currentLevel != 1)
            {
                p_beaconMiddle.transform.position = new Vector3(sender.transform.Find("SH/Enter").position.x -
                    sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2, 0, 0);
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x, 0, 0);
            }
        }
		Finish();
	}

	//After the finish of an animation
	private void Finish(){
		// A wrong pick leaves m_currentTest unchanged, so the same test is shown again.
		if (m_currentTestIsCorrect) {
			// Progress counts finished tests: after the first right pick the rate is 1 / 7.
			m_currentTest+=1;//Update the process
			float rate = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (rate);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	//On failure
	private IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	//Update the player condition on failure
	private void UpdatePlayerOnFailure(){
        base.UpdatePlayerOnFailure();
	}

	//Create the new test
	protected override void NewTest(){
		/*
		 * 6.a: ( 3 ) level and currentTest are fixed
		 * 
		 * 6.b: Detroy the child only 1 layer, m/f collection
		 **/ 
		Destroy (parentGo);
		/*********End*******/
		BuildSectionUI ();//Go to Reguide
	}

	//After redo
	private void RedoCurrentTest()
    {
        // Redo is ignored while a card is moving.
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
        // The random data for every test was made once in Start, so rebuilding shows the same test
        // again.
        NewTest();
    }
    //Init barrier base on collectcion part
    private void InitBarrier()
    {

    }
}
