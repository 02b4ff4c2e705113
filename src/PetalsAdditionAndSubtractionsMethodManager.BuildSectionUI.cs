/*
 * Builds the scene for one test of a column-based addition or subtraction exercise, with
 * `m_currentLevel` choosing the layout and `m_currentTest` indexing the per-test digit arrays
 * (`m_addendOne`, `m_augendTen`, `m_addendHundred` and the rest) and `m_color`. Levels 0 and 2 use
 * the add-named prefabs and levels 1 and 3 the sub-named ones; levels below 2 show only tens and
 * ones, while levels 2 and 3 add a hundreds column. The white board is laid out first, using the
 * yellow box width as the column unit: levels 0 to 2 place input slots in the digit rows, and
 * level 3 writes the digits as text. The place-value columns, line, sign, tips and level-3 compose
 * buttons are then built from cached column sizes and grouped under `m_fixedParent`, which is
 * shifted to centre the group. Petal, flower and bundle objects are created per digit count under
 * `m_removeParent`, and the white board is parented only once every world position has been
 * computed.
 */
using UnityEngine;

public partial class PetalsAdditionAndSubtractionsMethodManager : SectionManager {
    /// <summary>
    /// 界面初始化
    /// </summary>
    protected override void BuildSectionUI() {
        base.ChangeiOSConfirmButton(false);
        // `GameObject.Find` returns null when no active object named "Background" exists, so the
        // scene must contain one or the next line throws.
        GameObject background = GameObject.Find("Background");
        background.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Unity's bool conversion treats a destroyed object as false, so a path destroyed earlier
        // is re-created here. A surviving path is reused and snapped back to y = -7.5, while a new
        // one keeps the prefab's own position.
        if(!m_walkingPath) {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
        } else {
            m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
        }

        m_fixedParent = new GameObject("Parent");
        m_whiteBox = Instantiate(m_whiteBoxPrefab);

        //初始化白板位置
        m_YellowBoxSizeX = m_whiteBox.transform.Find("YellowBox").GetComponent<Renderer>().bounds.size.x;
        if (m_currentLevel < 2)
        {
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.position.x + m_YellowBoxSizeX / 2, m_whiteBox.transform.Find("YellowBox").position.y, 0);
            m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX / 2, -1.5f, 0);
            // The new x scale is the ratio of the yellow box width to the line's current rendered
            // width, times 3. It replaces the old scale instead of multiplying it, so the line
            // ends up three box widths long only when the prefab's x scale starts at 1. For
            // example, a box width of 1.2 and a line width of 0.6 give a scale of 6.
            m_whiteBox.transform.Find("Line").localScale = new Vector3((m_YellowBoxSizeX / m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x) * 3, m_whiteBox.transform.Find("Line").localScale.y, 1);
            m_whiteBox.transform.Find("TenToOneBorrowBg").position = new Vector3(m_whiteBox.transform.position.x, m_whiteBox.transform.position.y + 3.8f, 0);
            m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
            m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(true);
            // The x scale shrinks to 70% of its current value. Because `m_whiteBox` is freshly
            // instantiated on every build, the factor does not pile up across rebuilds.
            m_whiteBox.transform.Find("CrossYellowBox").localScale = new Vector3(0.7f * m_whiteBox.transform.Find("CrossYellowBox").localScale.x, m_whiteBox.transform.Find("CrossYellowBox").localScale.y, 1);
            m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);

            GameObject tempCrossYellowBox = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
            tempCrossYellowBox.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.05f, m_whiteBox.transform.position.y + 1.2f, 0);
            m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.position.x + 0.1f, tempCrossYellowBox.transform.position.y + 1.8f, 0);
            GameObject tempGuideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
            tempGuideUp.transform.position = new Vector3(tempGuideUp.transform.position.x + 0.5f, tempGuideUp.transform.position.y, 0);
        }
        else
        {
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.position.x + m_YellowBoxSizeX / 2 + m_YellowBoxSizeX, m_whiteBox.transform.Find("YellowBox").position.y, 0);
            m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX / 2, -1.5f, 0);
            m_whiteBox.transform.Find("Line").localScale = new Vector3((m_YellowBoxSizeX / m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x) * 4, m_whiteBox.transform.Find("Line").localScale.y, 1);
            m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(true);
            m_whiteBox.transform.Find("TenToOneBorrowBg").position = new Vector3(m_whiteBox.transform.position.x + 1.2f, m_whiteBox.transform.position.y + 3.8f, 0);
            m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(true);
            m_whiteBox.transform.Find("HundredToTenBorrowBg").position = new Vector3(m_whiteBox.transform.position.x + 0.1f, m_whiteBox.transform.position.y + 3.8f, 0);
            // Level 2 hides the two borrow backgrounds that were just shown and swaps in the cross
            // box, so only level 3 keeps the borrow backgrounds and the plain yellow box visible.
            if(m_currentLevel == 2)
            {
                m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
                m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(true);
                m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);

                GameObject tempCrossYellowBox = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
                tempCrossYellowBox.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.55f, m_whiteBox.transform.position.y + 1.2f, 0);
                m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.position.x + 0.1f, tempCrossYellowBox.transform.position.y + 1.8f, 0);
                GameObject tempGuideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                tempGuideUp.transform.position = new Vector3(tempGuideUp.transform.position.x + 1.6f, tempGuideUp.transform.position.y, 0);
            }
        }
        // The ones-sum text is aligned on the yellow box's local x rather than its world x and is
        // emptied, so the answer rows start blank at every level.
        m_whiteBox.transform.Find("SumOneNum").localPosition = new Vector3(m_whiteBox.transform.Find("YellowBox").localPosition.x, -2.45f, 0);
        m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = "";
        // Levels 0 and 1 hide the fixed digit texts and show input slots in their place. The tens
        // column sits one box width to the left.
        if (m_currentLevel == 0 || m_currentLevel ==1) {//加减
            // Digit rows are placed above y = -2.45: the addend row 3.6 box widths up and the
            // augend row 1.8 up. For example, a width of 1.0 gives an addend row at y 1.15 and an
            // augend row at y -0.65.
            m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
            m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
            m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubOne").position = m_whiteBox.transform.Find("AddendOneNum").position;
            m_whiteBox.transform.Find("InputMinuOne").position = m_whiteBox.transform.Find("AugendOneNum").position;
            // Giving the input slot sorting order -1 draws it behind other sprites at higher
            // orders in its sorting layer.
            m_whiteBox.transform.Find("InputSubOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_whiteBox.transform.Find("InputSubOne").transform.Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubOne").transform.Find("TextBox").gameObject.SetActive(true);

            m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubTen").position = m_whiteBox.transform.Find("AddendTenNum").position;
            m_whiteBox.transform.Find("InputMinuTen").position = m_whiteBox.transform.Find("AugendTenNum").position;

            m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0);
            m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = "";
            // Leading-zero rule: the tens text is cleared only when both the hundreds and tens
            // digits are 0. For example, 7 leaves the tens slot empty, while 105 keeps its "0".
            // The arrays are read at `m_currentTest` even at levels that never show hundreds, so
            // they must hold an entry there.
            if(m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = "";
            }
            if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = "";
            }
        }else if (m_currentLevel == 2) {
            m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
            m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
            m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubOne").position = m_whiteBox.transform.Find("AddendOneNum").position;
            m_whiteBox.transform.Find("InputMinuOne").position = m_whiteBox.transform.Find("AugendOneNum").position;
            m_whiteBox.transform.Find("InputSubOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_whiteBox.transform.Find("InputSubOne").transform.Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubOne").transform.Find("TextBox").gameObject.SetActive(true);

            m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubTen").position = m_whiteBox.transform.Find("AddendTenNum").position;
            m_whiteBox.transform.Find("InputMinuTen").position = m_whiteBox.transform.Find("AugendTenNum").position;

            m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0);
            m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = "";
            if(m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = "";
            }
            if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = "";
            }

            m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AddendTenNum").position.y, 0);
            m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AugendTenNum").position.y, 0);
            m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubHundred").position = m_whiteBox.transform.Find("AddendHundredNum").position;
            m_whiteBox.transform.Find("InputMinuHundred").position = m_whiteBox.transform.Find("AugendHundredNum").position;

            m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("SumTenNum").position.y, 0);
            m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = "";
            // A hundreds digit of 0 is blanked outright, since nothing can stand to its left.
            if (m_addendHundred[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = "";
            }
            if (m_augendHundred[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = "";
            }
        } else {
            m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
            // Concatenating with "" turns the int digit into its decimal text.
            m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = "" + m_addendOne[m_currentTest];
            m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
            m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = "" + m_augendOne[m_currentTest];

            m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = "" + m_addendTen[m_currentTest];
            m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = "" + m_augendTen[m_currentTest];

            m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0);
            m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = "";
            if (m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = "";
            }
            if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = "";
            }

            m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AddendTenNum").position.y, 0);
            m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = "" + m_addendHundred[m_currentTest];
            m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AugendTenNum").position.y, 0);
            m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = "" + m_augendHundred[m_currentTest];

            m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("SumTenNum").position.y, 0);
            m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = "";
            if (m_addendHundred[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = "";
            }
            if (m_augendHundred[m_currentTest] == 0) {
                m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = "";
            }
        }
        // The answer input boxes are stacked on the three sum-digit slots, which therefore have to
        // be positioned first.
        m_whiteBox.transform.Find("InputBoxOne").position = m_whiteBox.transform.Find("SumOneNum").position;
        m_whiteBox.transform.Find("InputBoxTen").position = m_whiteBox.transform.Find("SumTenNum").position;
        m_whiteBox.transform.Find("InputBoxHundred").position = m_whiteBox.transform.Find("SumHundredNum").position;
        // The hundreds red-line sprite is replaced with the tens one, so both columns use the same
        // strike mark.
        m_whiteBox.transform.Find("AddendHundredNum").Find("RedLine").GetComponent<SpriteRenderer>().sprite = m_whiteBox.transform.Find("AddendTenNum").Find("RedLine").GetComponent<SpriteRenderer>().sprite;
        // Below level 2, the hundreds rows and answer slot are hidden, even though their texts
        // were set up above.
        if (m_currentLevel < 2)
        {
            m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
            m_whiteBox.transform.Find("SumHundredNum").gameObject.SetActive(false);
        } else
        {
            // The operator sign goes one column to the left of the augend's hundreds digit. Below
            // level 2 it keeps its prefab position.
            m_whiteBox.transform.Find("Sign").position = new Vector3(m_whiteBox.transform.Find("AugendHundredNum").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendHundredNum").position.y, 0);
        }
        m_whiteBox.transform.Find("ButtonBoxDown").localPosition = new Vector3(0, -3.95f, 0);
        // The lower button box is placed 3.95 below the board centre in local space and starts
        // hidden.
        m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(false);

        //创建百十个三个框
        if (m_currentLevel == 0 || m_currentLevel == 2) {
            m_hundred = Instantiate(m_hundredPrefab);
            m_ten = Instantiate(m_tenPrefab);
            m_one = Instantiate(m_onePrefab);
        }else if(m_currentLevel == 1 || m_currentLevel == 3) {
            m_hundred = Instantiate(m_subHundredPrefab);
            m_ten = Instantiate(m_subTenPrefab);
            m_one = Instantiate(m_subOnePrefab);
        }
        m_one.transform.Find("Up").gameObject.SetActive(true);
        m_one.transform.Find("Down").gameObject.SetActive(true);
        m_one.transform.Find("Zero").gameObject.SetActive(true);
        m_one.transform.Find("Flower").gameObject.SetActive(true);
        // A zero `m_oX` means the sizes have not been measured yet. They are read once from each
        // column's TransparentUp bounds and reused on later rebuilds.
        if (m_oX == 0) {
            m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
            m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
            m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        }
        // The columns are placed edge to edge, starting with the hundreds column centred at minus
        // half the board width; each next centre is the previous one plus both half widths. For
        // example, a board width of 8 and column widths of 2 give centres of -4, -2 and 0.
        m_hundred.transform.position = new Vector3(- m_whiteBox.GetComponent<Renderer>().bounds.size.x / 2, -0.85f, 0);
        m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.85f, 0);
        m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.85f, 0);
        // Parenting after positioning keeps world positions, because `SetParent` preserves them by
        // default and the new parent still sits at the origin.
        m_hundred.transform.SetParent(m_fixedParent.transform);
        m_ten.transform.SetParent(m_fixedParent.transform);
        m_one.transform.SetParent(m_fixedParent.transform);

        //创建横线，加减号
        m_line = Instantiate(m_linePrefab);
        if (m_currentLevel == 0 || m_currentLevel == 2) {
            m_subSign = Instantiate(m_addPrefab);
        }else {
            m_subSign = Instantiate(m_subPrefab);
            m_whiteBox.transform.Find("Sign").GetComponent<SpriteRenderer>().sprite = m_subSign.GetComponent<SpriteRenderer>().sprite;
        }
        // `tempY` is the midpoint of the gap between the bottom edge of the ones TransparentUp and
        // the top edge of its TransparentDown. For example, an Up centre of 2 and height of 2 give
        // a bottom of 1, and a Down centre of -2 and height of 2 give a top of -1, so the gap is 2
        // and `tempY` is 0.
        float tempY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 - (m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2 - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 )/ 2;
        // With two columns, the hundreds column is hidden, the group moves left by half the summed
        // width of all three columns, and the line is drawn at 1.4 instead of 2.3. The sign ends
        // up 0.5 left of the tens column's left edge and 1.0 above `tempY`.
        if (m_currentLevel < 2)
        {
            m_hundred.SetActive(false);
            m_fixedParent.transform.position = new Vector3(-m_hX / 2 - m_tX / 2 - m_oX / 2, 0, 0);
            m_line.transform.localScale = new Vector3(1.4f, 1, 1);
            m_subSign.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2 - 0.5f, tempY + 1.0f, 0);
        } else
        {
            m_fixedParent.transform.position = new Vector3(- m_tX / 2 - m_oX / 2, 0, 0);
            m_line.transform.localScale = new Vector3(2.3f, 1, 1);
            // At levels 2 and 3, the sign sits 0.3 left of the hundreds column's left edge.
            m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 - 0.3f, tempY + 1.0f, 0);
        }
        
        // Positions here are read after the group has moved, so they are world coordinates, and
        // `SetParent` keeps them unchanged. The line's x is the right edge of the ones column.
        m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, tempY, 0);
        m_line.transform.SetParent(m_fixedParent.transform);
        m_subSign.transform.SetParent(m_fixedParent.transform);

        //创建tips
        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.SetParent(m_fixedParent.transform);
        // The tips object joins the group but starts hidden.
        m_tips.SetActive(false);

        //凑十，凑百
        if(m_currentLevel == 3) {
            m_composeTen = Instantiate(m_composeTenPrefab);
            m_composeTen.name = "ComposeTen";
            m_composeTen.AddComponent<BoxCollider2D>();
            m_composeTen.AddComponent<OnMouseAction>();
            m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX/2, m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
            m_composeTen.transform.SetParent(m_fixedParent.transform);

            m_composeHundred = Instantiate(m_composeHundredPrefab);
            m_composeHundred.name = "ComposeHundred";
            if(m_currentLevel > 0) {
                m_composeHundred.AddComponent<BoxCollider2D>();
                m_composeHundred.AddComponent<OnMouseAction>();
            }
            m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
            m_composeHundred.transform.SetParent(m_fixedParent.transform);
            m_composeHundred.SetActive(false);
        }

        //遮罩部分
        if (m_currentLevel < 2)
        {
            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);
            m_one.transform.Find("OneTop").gameObject.SetActive(true);
            m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(true);
            m_ten.transform.Find("TenTop").gameObject.SetActive(true);
        }else if(m_currentLevel == 2){
            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);
            m_one.transform.Find("OneTop").gameObject.SetActive(true);
            m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(true);
            m_ten.transform.Find("TenTop").gameObject.SetActive(true);
            m_hundred.transform.Find("HundredTop").gameObject.SetActive(true);
        }
        else if(m_currentLevel == 3) {
            m_composeHundred.SetActive(true);
        }

        // Every petal, flower and bundle created below is collected under this object and kept out
        // of `m_fixedParent`, so moving the group does not move them.
        m_removeParent = new GameObject("RemoveObj");
        GameObject petal = null;
        //创建个位部分
        for (int i=0;i< m_addendOne[m_currentTest];++i) {
            if (m_currentLevel == 0 || m_currentLevel == 2) {
                petal = Instantiate(m_petalPrefab);
            }else if(m_currentLevel == 1 || m_currentLevel == 3) {
                petal = Instantiate(m_subPetalPrefab);
            }
            float y = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2 - ((m_oY / 2) / 2) / 2 - ((m_oY / 2) / 2) / 2 * (i / 5) - petal.GetComponent<Renderer>().bounds.size.y / 2;
            float x = m_one.transform.Find("TransparentUp").position.x -m_oX/2 +(m_oX/2)/2/1.5f*(i%5) + petal.GetComponent<Renderer>().bounds.size.x/2;
            petal.transform.position = new Vector3(x, y, 0);
            // Only the child whose name equals `m_color[m_currentTest]` is switched on, so each
            // petal prefab must contain a child with that name or Find returns null and this
            // throws.
            petal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendOneArray.Add(petal);
            petal.transform.SetParent(m_removeParent.transform);
        }
        for(int i = 0; i < m_augendOne[m_currentTest]; ++i) {
            if (m_currentLevel == 0 || m_currentLevel == 2) {
                petal = Instantiate(m_petalPrefab);
            } else if (m_currentLevel == 1 || m_currentLevel == 3) {
                petal = Instantiate(m_subPetalPrefab);
            }
            float y = m_one.transform.Find("TransparentUp").position.y + 0.3f - ((m_oY / 2) / 2) / 2 - ((m_oY / 2) / 2) / 2 * (i / 5) - petal.GetComponent<Renderer>().bounds.size.y / 2;
            float x = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + (m_oX / 2) / 2 / 1.5f * (i % 5) + petal.GetComponent<Renderer>().bounds.size.x/2;
            petal.transform.position = new Vector3(x, y, 0);
            petal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendOneArray.Add(petal);
            petal.transform.SetParent(m_removeParent.transform);
        }
        //创建十位部分
        for (int i=0;i< m_addendTen[m_currentTest];++i) {
            petal = Instantiate(m_flowerPrefab);
            float y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - ((m_tY / 2) / 3 / 2 + 0.15f) - ((m_tY / 2) / 3 - 0.15f) * (i / 3);
            float x = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + ((m_tX / 3) / 2 + 0.15f) + ((m_tX / 3) - 0.15f) * (i % 3);
            petal.transform.position = new Vector3(x, y, 0);
            petal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendTenArray.Add(petal);
            petal.transform.SetParent(m_removeParent.transform);
        }
        for(int i = 0; i < m_augendTen[m_currentTest]; ++i) {
            petal = Instantiate(m_flowerPrefab);
            // The augend's tens grid starts at the Up centre line instead of its top edge, which
            // places it in the lower half.
            float y = m_ten.transform.Find("TransparentUp").position.y - ((m_tY / 2) / 3 / 2 + 0.15f) - ((m_tY / 2) / 3 - 0.15f) * (i / 3);
            float x = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + ((m_tX / 3) / 2 + 0.15f) + ((m_tX / 3) - 0.15f) * (i % 3);
            petal.transform.position = new Vector3(x, y, 0);
            petal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendTenArray.Add(petal);
            petal.transform.SetParent(m_removeParent.transform);
        }

        // Hundreds bundles exist only at levels 2 and 3, on the same three-wide grid formula
        // scaled by the hundreds column's size.
        if (m_currentLevel > 1) {
            for(int i = 0; i < m_addendHundred[m_currentTest]; ++i) {
                petal = Instantiate(m_flowerBindPrefab);
                float y = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - ((m_hY / 2) / 3 / 2 + 0.15f) - ((m_hY / 2) / 3 - 0.15f) * (i / 3);
                float x = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + ((m_hX / 3) / 2 + 0.15f) + ((m_hX / 3) - 0.15f) * (i % 3);
                petal.transform.position = new Vector3(x, y, 0);
                petal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                m_addendHundredArray.Add(petal);
                petal.transform.SetParent(m_removeParent.transform);
            }
            for(int i = 0; i < m_augendHundred[m_currentTest]; ++i) {
                petal = Instantiate(m_flowerBindPrefab);
                float y = m_hundred.transform.Find("TransparentUp").position.y - ((m_hY / 2) / 3 / 2 + 0.15f) - ((m_hY / 2) / 3 - 0.15f) * (i / 3);
                float x = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + ((m_hX / 3) / 2 + 0.15f) + ((m_hX / 3) - 0.15f) * (i % 3);
                petal.transform.position = new Vector3(x, y, 0);
                petal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                m_augendHundredArray.Add(petal);
                petal.transform.SetParent(m_removeParent.transform);
            }

        }

        // Every level except 3 hides the ones column's Zero and Flower parts and switches off
        // Zero's collider.
        if (m_currentLevel != 3)
        {
            m_one.transform.Find("Zero").gameObject.SetActive(false);
            m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = false;
            m_one.transform.Find("Flower").gameObject.SetActive(false);
        }
        
        // The Flower part's children named "1" to "9" at level 1, or "1" to "19" at levels 0 and
        // 2, lose their polygon colliders. Level 3 keeps them clickable. Each named child must
        // exist, or Find returns null and this throws.
        if (m_currentLevel == 1)
        {
            for(int i = 1; i < 10; ++i) {
                m_one.transform.Find("Flower").Find("" + i).GetComponent<PolygonCollider2D>().enabled = false;
            }
        }else if(m_currentLevel == 0 || m_currentLevel == 2)
        {
            for(int i = 1; i < 20; ++i) {
                m_one.transform.Find("Flower").Find("" + i).GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
        // The white board is parented last, after every position that reads it has been computed,
        // and it keeps its world position.
        m_whiteBox.transform.SetParent(m_fixedParent.transform);

        // The click count and compose-button flag reset for each fresh build.
        m_clickNum = 0;
        m_clickComposeButton = false;

        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
        // The player, scaled to 0.7, is placed at the walking path's y plus its full rendered
        // height. For example, a path at -7.5 with a height of 2 puts the player at y -5.5.
        p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
    }
}
