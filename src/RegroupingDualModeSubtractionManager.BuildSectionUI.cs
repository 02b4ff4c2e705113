/*
 * Builds the scene for one subtraction problem, picked by m_currentTest from the per-test digit
 * arrays. It creates a layout with these parts: a column board (m_whiteBox) holding digit, sum and
 * input slots; hundred, ten and one containers placed edge to edge under m_fixedParent; a rule
 * line and a sign; compose buttons; and one item object per unit of every digit of both operands.
 * m_currentLevel selects the layout: below 1 gives two columns, 1 gives an input mode with digits
 * hidden, and anything else gives three columns with digits shown. Container sizes are cached in
 * m_hX..m_oY on the first call and reused later, and every item is appended to its list under
 * m_removeParent.
 */
using UnityEngine;
using Vectrosity;

public partial class RegroupingDualModeSubtractionManager : SectionManager
{
    /// <summary>
    /// Steps run in dependency order: m_YellowBoxSizeX must be measured before any column is
    /// placed, the Sum digit slots must be placed before the input boxes copy their positions, and
    /// the container sizes must be cached before the containers, line and items are positioned.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The walking path persists across calls and is created only when the field is unset or
        // the object was destroyed. Otherwise it is only moved back to y = -7.5.
        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
        }
        else
        {
            m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);

        }
        ChangeiOSConfirmButton(false);

        m_backGround = Instantiate(m_backGroundPrefab);
        m_backGround.name = "BackGround";

        m_fixedParent = new GameObject("Parent");

        m_whiteBox = Instantiate(m_whiteBoxPrefab);
        // World-space width of one column. Every column slot below steps left from the yellow box
        // by multiples of this width.
        m_YellowBoxSizeX = m_whiteBox.transform.Find("YellowBox").GetComponent<Renderer>().bounds.size.x;
        // The layout below level 1 has two columns. The yellow box's left edge sits on the board's
        // x, and the line's x is set to the yellow box's right edge.
        if (m_currentLevel < 1)
        {
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.position.x + m_YellowBoxSizeX / 2, m_whiteBox.transform.Find("YellowBox").position.y, 0f);
            m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX / 2, -1.5f, 0f);
            // The scale is set to 3 × column width ÷ the line's current rendered width. The result
            // spans exactly three columns only when its starting x scale is 1.
            m_whiteBox.transform.Find("Line").localScale = new Vector3(m_YellowBoxSizeX / m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 3, m_whiteBox.transform.Find("Line").localScale.y, 1f);
            m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(true);
            m_whiteBox.transform.Find("TenToOneBorrowBg").position = new Vector3(m_whiteBox.transform.position.x, m_whiteBox.transform.position.y + 3.8f, 0f);
        }
        else
        {
            // Levels 1 and up add a hundreds column, so the yellow (ones) box moves one extra
            // column right. With W = 1, the ones slot is at board x + 1.5, the tens at +0.5, the
            // hundreds at −0.5, and the sign at −1.5.
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.position.x + m_YellowBoxSizeX / 2 + m_YellowBoxSizeX, m_whiteBox.transform.Find("YellowBox").position.y, 0f);
            m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX / 2, -1.5f, 0f);
            m_whiteBox.transform.Find("Line").localScale = new Vector3(m_YellowBoxSizeX / m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 4, m_whiteBox.transform.Find("Line").localScale.y, 1f);
            m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(true);
            m_whiteBox.transform.Find("TenToOneBorrowBg").position = new Vector3(m_whiteBox.transform.position.x + 1.2f, m_whiteBox.transform.position.y + 3.8f, 0f);
            m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(true);
            m_whiteBox.transform.Find("HundredToTenBorrowBg").position = new Vector3(m_whiteBox.transform.position.x + 0.1f, m_whiteBox.transform.position.y + 3.8f, 0f);
            // Level 1 hides the yellow box, but its position is still read below to place every
            // column.
            if (m_currentLevel == 1)
            {
                m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
                m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);

                GameObject crossYellowBox = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
                crossYellowBox.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.55f, m_whiteBox.transform.position.y + 1.2f, 0f);
                m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.position.x + 0.1f, crossYellowBox.transform.position.y + 1.8f, 0f);

                GameObject guideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                // The offset is added to GuideUp's current position. That works once here because
                // m_whiteBox is a fresh instance on every call.
                guideUp.transform.position = new Vector3(guideUp.transform.position.x + 1.6f, guideUp.transform.position.y, 0f);
            }
        }
        // The ones sum slot uses the yellow box's local x and a local y of −2.45. The other slots
        // use world positions derived from it.
        m_whiteBox.transform.Find("SumOneNum").localPosition = new Vector3(m_whiteBox.transform.Find("YellowBox").localPosition.x, -2.45f, 0);
        m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = string.Empty;
        // Level 1 places the operand digit text objects but hides them, then puts input objects on
        // the same spots. The first operand row is 3.6 column widths above y −2.45 and the second
        // is 1.8 widths above it.
        if (m_currentLevel == 1)
        {

            m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0f);
            m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0f);
            m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(false);

            m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubOne").position = m_whiteBox.transform.Find("AddendOneNum").position;
            m_whiteBox.transform.Find("InputMinuOne").position = m_whiteBox.transform.Find("AugendOneNum").position;
            // Of the input objects, only the ones-column first-operand input gets sorting order −1
            // and its DottedLine and TextBox children switched on.
            m_whiteBox.transform.Find("InputSubOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_whiteBox.transform.Find("InputSubOne").transform.Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubOne").transform.Find("TextBox").gameObject.SetActive(true);

            m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0f);
            m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0f);
            m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(false);

            m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubTen").position = m_whiteBox.transform.Find("AddendTenNum").position;
            m_whiteBox.transform.Find("InputMinuTen").position = m_whiteBox.transform.Find("AugendTenNum").position;

            m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0f);
            m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;
            // Leading zeros are blanked. The tens digit is cleared only when both hundreds and
            // tens are 0, so 5 shows as "5" while 105 keeps its "0" in the tens.
            if (m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
            {
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
            }
            if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
            {
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
            }
            m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AddendTenNum").position.y, 0f);
            m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AugendTenNum").position.y, 0f);
            m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);

            m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubHundred").position = m_whiteBox.transform.Find("AddendHundredNum").position;
            m_whiteBox.transform.Find("InputMinuHundred").position = m_whiteBox.transform.Find("AugendHundredNum").position;

            m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("SumTenNum").position.y, 0f);
            m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = string.Empty;
            // The hundreds digit is cleared whenever it is 0.
            if (m_addendHundred[m_currentTest] == 0)
            {
                m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = string.Empty;
            }
            if (m_augendHundred[m_currentTest] == 0)
            {
                m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = string.Empty;
            }
        }
        else
        {
            m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0f);
            m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
            m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0f);
            m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();

            m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0f);
            m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
            m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0f);
            m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();

            m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0f);
            m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;
            if (m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
            {
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
            }
            if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
            {
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
            }
            m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AddendTenNum").position.y, 0f);
            m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
            m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AugendTenNum").position.y, 0f);
            m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();

            m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("SumTenNum").position.y, 0f);
            m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = string.Empty;
            if (m_addendHundred[m_currentTest] == 0)
            {
                m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = string.Empty;
            }
            if (m_augendHundred[m_currentTest] == 0)
            {
                m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = string.Empty;
            }
        }

        // The input boxes copy the sum slot positions, so they follow whichever column layout was
        // chosen above.
        m_whiteBox.transform.Find("InputBoxOne").position = m_whiteBox.transform.Find("SumOneNum").position;
        m_whiteBox.transform.Find("InputBoxTen").position = m_whiteBox.transform.Find("SumTenNum").position;
        m_whiteBox.transform.Find("InputBoxHundred").position = m_whiteBox.transform.Find("SumHundredNum").position;

        // In the two-column layout, the hundreds slots are hidden. The sign takes the
        // second-operand hundreds slot, one column left of the tens.
        if (m_currentLevel < 1)
        {
            m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
            m_whiteBox.transform.Find("SumHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("Sign").position = m_whiteBox.transform.Find("AugendHundredNum").position;
        }
        else
        {
            // With three columns, the sign moves one further column left of the hundreds slot.
            m_whiteBox.transform.Find("Sign").position = new Vector3(m_whiteBox.transform.Find("AugendHundredNum").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendHundredNum").position.y, 0f);
        }

        m_whiteBox.transform.Find("ButtonBoxDown").localPosition = new Vector3(0f, -3.95f, 0f);
        m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(false);

        m_hundred = Instantiate(m_hundredPrefab);

        m_ten = Instantiate(m_tenPrefab);

        m_one = Instantiate(m_onePrefab);
        m_one.transform.Find("Up").gameObject.SetActive(true);
        m_one.transform.Find("Down").gameObject.SetActive(true);
        m_one.transform.Find("Zero").gameObject.SetActive(true);
        m_one.transform.Find("Flower").gameObject.SetActive(true);

        // Zero means the sizes have not been measured yet. Later calls reuse the cached
        // world-space sizes of each container's TransparentUp area, taken while the containers are
        // still unparented at their prefab scale.
        if (m_oX == 0)
        {
            m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
            m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
            m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        }

        // Containers abut left to right: each center is the previous center plus half of each
        // width. With a board width of 6 and all widths 2, the centers are hundred −3, ten −1 and
        // one 1.
        m_hundred.transform.position = new Vector3(-m_whiteBox.GetComponent<Renderer>().bounds.size.x / 2f, -0.85f, 0f);
        m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.85f, 0f);
        m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.85f, 0f);
        m_hundred.transform.SetParent(m_fixedParent.transform);
        m_ten.transform.SetParent(m_fixedParent.transform);
        m_one.transform.SetParent(m_fixedParent.transform);

        m_line = Instantiate(m_linePrefab);
        m_subSign = Instantiate(m_addPrefab);
        // This is the midpoint between the bottom of the ones Up area and the top of its Down
        // area. With Up y 2, oY 2, Down y −1 and Down height 2, the bottom is 1, the top is 0, and
        // the line y is 0.5. The parent moves only in x, so the value stays valid.
        var lineYPoint = m_one.transform.Find("TransparentUp").position.y - m_oY / 2f - ((m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2F) - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2F) / 2;
        // Two-column layout: the parent shifts the containers left by half the sum of all three
        // widths. With widths of 2 that is −3, so tens moves from −1 to −4 and ones from 1 to −2.
        // The three-column branch shifts by half of the ten and one widths only.
        if (m_currentLevel < 1)
        {
            m_hundred.SetActive(false);
            m_fixedParent.transform.position = new Vector3(-m_hX / 2 - m_tX / 2 - m_oX / 2, 0f, 0f);
            m_line.transform.localScale = new Vector3(1.4f, 1f, 1f);
            // The sign is placed after the shift, 0.5 left of the tens container's left edge and 1
            // above the line. The three-column branch uses the hundreds edge with a 0.3 gap.
            m_subSign.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2 - 0.5F, lineYPoint + 1, 0F);
        }
        else
        {
            m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0f, 0f);
            m_line.transform.localScale = new Vector3(2.3f, 1f, 1f);
            m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 - 0.3F, lineYPoint + 1, 0F);
        }

        // The line's x is the ones container's right edge, read after the parent shift because the
        // line is attached afterwards.
        m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, lineYPoint, 0f);

        m_line.transform.SetParent(m_fixedParent.transform);
        m_subSign.transform.SetParent(m_fixedParent.transform);

        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.SetParent(m_fixedParent.transform);
        m_tips.SetActive(false);

        // Compose Ten gets a collider and OnMouseAction so it can be clicked. Its center sits on
        // the ones container's left edge, with its bottom 0.1 above the top of the Up area.
        m_composeTen = Instantiate(m_composeTenPrefab);
        m_composeTen.name = "ComposeTen";
        m_composeTen.AddComponent<BoxCollider2D>();
        m_composeTen.AddComponent<OnMouseAction>();
        m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0f);
        m_composeTen.transform.SetParent(m_fixedParent.transform);

        m_composeHundred = Instantiate(m_composeHundredPrefab);
        m_composeHundred.name = "ComposeHundred";
        // Compose Hundred gets a collider only at levels above 0. Compose Thousand never gets one
        // here.
        if (m_currentLevel > 0)
        {
            m_composeHundred.AddComponent<BoxCollider2D>();
            m_composeHundred.AddComponent<OnMouseAction>();
        }
        m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0f);
        m_composeHundred.transform.SetParent(m_fixedParent.transform);
        m_composeHundred.SetActive(false);

        m_composeThousand = Instantiate(m_composeThousandPrefab);
        m_composeThousand.name = "ComposeThousand";
        m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2, m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0f);
        m_composeThousand.transform.SetParent(m_fixedParent.transform);
        m_composeThousand.SetActive(false);

        // Level 1 hides both compose buttons and the ones Up/Down parts. It shows the top part of
        // each container instead.
        if (m_currentLevel == 1)
        {
            m_composeHundred.SetActive(false);
            m_composeTen.SetActive(false);
            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);
            m_one.transform.Find("OneTop").gameObject.SetActive(true);
            m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(true);
            m_ten.transform.Find("TenTop").gameObject.SetActive(true);
            m_hundred.transform.Find("HundredTop").gameObject.SetActive(true);
        }

        // All item objects share this root. Each instance is also appended to its list, which this
        // method never clears.
        m_removeParent = new GameObject("RemoveObj");
        GameObject gameObject;
        // Ones items form rows of five: column i % 5 steps oX/6 and row i / 5 steps oY/8. For
        // example, i = 7 is column 2, row 1. The first operand starts in the upper half of the Up
        // area.
        for (int i = 0; i < m_addendOne[m_currentTest]; ++i)
        {
            gameObject = Instantiate(m_petalPrefab);
            gameObject.transform.position = new Vector3(m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5F * (i % 5) + gameObject.GetComponent<Renderer>().bounds.size.x * 1.7F - 0.68F, m_one.transform.Find("TransparentUp").position.y + 0.3F + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - gameObject.GetComponent<Renderer>().bounds.size.y / 2, 0);
            // m_color[m_currentTest] names the child to activate, so every item in one problem
            // uses the same variant.
            gameObject.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendOneArray.Add(gameObject);
            gameObject.transform.SetParent(m_removeParent.transform);
        }
        // The same grid, but without the + oY/2 term, so the second operand's rows begin half the
        // Up height lower.
        for (int i = 0; i < m_augendOne[m_currentTest]; ++i)
        {
            gameObject = Instantiate(m_petalPrefab);
            gameObject.transform.position = new Vector3(m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5F * (i % 5) + gameObject.GetComponent<Renderer>().bounds.size.x * 1.7F - 0.68F, m_one.transform.Find("TransparentUp").position.y + 0.3F - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - gameObject.GetComponent<Renderer>().bounds.size.y / 2, 0);
            gameObject.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendOneArray.Add(gameObject);
            gameObject.transform.SetParent(m_removeParent.transform);
        }
        // Tens items form rows of three: column i % 3 steps tX/3 − 0.15 and row i / 3 steps tY/6 −
        // 0.15. For example, i = 4 is column 1, row 1.
        for (int i = 0; i < m_addendTen[m_currentTest]; ++i)
        {
            gameObject = Instantiate(m_flowerPrefab);
            gameObject.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3), m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3), 0);
            gameObject.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendTenArray.Add(gameObject);
            gameObject.transform.SetParent(m_removeParent.transform);
        }
        // The second operand's tens grid starts at the Up area's center y instead of its top.
        for (int i = 0; i < m_augendTen[m_currentTest]; ++i)
        {
            gameObject = Instantiate(m_flowerPrefab);
            gameObject.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3), m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3), 0);
            gameObject.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendTenArray.Add(gameObject);
            gameObject.transform.SetParent(m_removeParent.transform);
        }
        // Hundreds items exist only at levels above 0. They use the tens grid rule on the hundreds
        // container, raised by 0.2.
        if (m_currentLevel > 0)
        {
            for (int i = 0; i < m_addendHundred[m_currentTest]; ++i)
            {
                gameObject = Instantiate(m_flowerBindPrefab);
                gameObject.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3), m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3) + 0.2f, 0);
                gameObject.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                m_addendHundredArray.Add(gameObject);
                gameObject.transform.SetParent(m_removeParent.transform);
            }
            for (int i = 0; i < m_augendHundred[m_currentTest]; ++i)
            {
                gameObject = Instantiate(m_flowerBindPrefab);
                gameObject.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3), m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3) + 0.2f, 0);
                gameObject.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                m_augendHundredArray.Add(gameObject);
                gameObject.transform.SetParent(m_removeParent.transform);
            }
            if (m_currentLevel != 1)
            {
                m_composeHundred.SetActive(true);
            }
        }

        // Level 1 hides the ones Zero and Flower parts and disables their colliders, covering
        // children "1" through "9" inclusive.
        if (m_currentLevel == 1)
        {
            m_one.transform.Find("Zero").gameObject.SetActive(false);
            m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = false;
            m_one.transform.Find("Flower").gameObject.SetActive(false);
            for (int i = 1; i < 10; ++i)
            {
                m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
        // The board is attached last, after the parent has moved, so it keeps its world position.
        m_whiteBox.transform.SetParent(m_fixedParent.transform);

        // The click counter and compose flag restart for each problem.
        m_clickNum = 0;
        m_clickComposeButton = false;

        // The player's x is kept. Its y becomes the path's y plus the path's full rendered height,
        // at 0.7 scale.
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0F);
    }
}
