/*
 * Builds the whole scene for one test of the petal column arithmetic exercise. It lays out the
 * white answer board, the hundreds, tens and ones blocks and the linking line and operator sign,
 * then spawns petals and flowers for the current test's digits. m_currentLevel picks what is shown
 * and how it is placed: levels 0 and 2 use the addition prefabs, 1 and 3 the subtraction ones,
 * levels below 2 hide the hundreds column, and level 3 adds the compose buttons. Most pieces are
 * parented under m_fixedParent so the group can be shifted sideways as one. Spawned petals go
 * under a separate m_removeParent and into the per-digit lists.
 */
using UnityEngine;
using Vectrosity;

public partial class PetalsAdditionAndSubtractionMethodManager : SectionManager
{

    //建立物件
    protected override void BuildSectionUI()
    {
        // Runs first on every rebuild, before any object below is created or placed.
        ChangeiOSConfirmButton(false);
        //BK
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        //走路用的底線
        if (!m_walkingPath)
        {
            // The walking path is created only once and kept across rebuilds; the first instance
            // keeps the prefab's own position.
            m_walkingPath = Instantiate(m_walkingPathPrefab);
        }
        else
        {
            // On later rebuilds the existing path is put back at y -7.5 instead of making another
            // copy.
            m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
        }

        // A new group parent and a new white board are created on every call, so every offset
        // below starts from the prefab's layout.
        m_fixedParent = new GameObject("Parent");
        m_whiteBox = Instantiate(m_whiteBoxPrefab);
        // Width of the yellow box measured on the fresh board before anything is moved or scaled;
        // it is the column width for every digit position below. Worked example: a width of 1.2
        // puts the tens column 1.2 left of the ones column and the hundreds column 2.4 left of it.
        m_YellowBoxSizeX = m_whiteBox.transform.Find("YellowBox").GetComponent<Renderer>().bounds.size.x;


        //白色框框和一些東西的位置調整
        if (m_currentLevel < 2)
        {
            // Two-column layout: the yellow box's centre sits half a column right of the board
            // centre, so its left edge lines up with the board's x.
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.position.x + m_YellowBoxSizeX / 2, m_whiteBox.transform.Find("YellowBox").position.y, 0);
            m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX / 2, -1.5f, 0);
            // The line's x scale is set to the ratio of column width to the line's current
            // rendered width, times 3. For example, column 1.2 and line width 2.4 give a scale of
            // 1.5.
            m_whiteBox.transform.Find("Line").localScale = new Vector3(m_YellowBoxSizeX / m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 3, m_whiteBox.transform.Find("Line").localScale.y, 1);
            m_whiteBox.transform.Find("TenToOneBorrowBg").position = new Vector3(m_whiteBox.transform.position.x, m_whiteBox.transform.position.y + 3.8f, 0);
            // The plain yellow box is hidden here, but its position is still read later as the
            // anchor of the ones column.
            m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
            m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(true);
            // Narrows the crossed yellow box to 70 percent of its prefab width for the two-column
            // layout.
            m_whiteBox.transform.Find("CrossYellowBox").localScale = new Vector3(0.7f * m_whiteBox.transform.Find("CrossYellowBox").localScale.x, m_whiteBox.transform.Find("CrossYellowBox").localScale.y, 1);
            m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
            GameObject YellowBox = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
            YellowBox.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.05f, m_whiteBox.transform.position.y + 1.2f, 0);
            // The up button box is placed 1.8 above the crossed yellow box, so the yellow box must
            // be moved first.
            m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.position.x + 0.1f, YellowBox.transform.position.y + 1.8f, 0);
            GameObject GuideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
            // The guide is shifted relative to its current position; this only gives the intended
            // offset because the board was just instantiated.
            GuideUp.transform.position = new Vector3(GuideUp.transform.position.x + 0.5f, GuideUp.transform.position.y, 0);

        }
        else
        {
            // Three-column layout: the yellow box moves one more column to the right than in the
            // two-column case, leaving room for the hundreds column.
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.position.x + m_YellowBoxSizeX / 2 + m_YellowBoxSizeX, m_whiteBox.transform.Find("YellowBox").position.y, 0);
            m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX / 2 , -1.5f, 0);
            // Same scaling rule as the two-column case, but spanning four column widths.
            m_whiteBox.transform.Find("Line").localScale = new Vector3(m_YellowBoxSizeX / m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x *4, m_whiteBox.transform.Find("Line").localScale.y, 1);
            // Both borrow backgrounds are shown for levels 2 and above; level 2 hides them again
            // right below.
            m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(true);
            m_whiteBox.transform.Find("TenToOneBorrowBg").position = new Vector3(m_whiteBox.transform.position.x + 1.2f, m_whiteBox.transform.position.y + 3.8f, 0);
            m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(true);
            m_whiteBox.transform.Find("HundredToTenBorrowBg").position = new Vector3(m_whiteBox.transform.position.x + 0.1f, m_whiteBox.transform.position.y + 3.8f, 0);
            

            // Level 2 swaps back to the crossed yellow box and the up button box, like the lower
            // levels but offset for three columns.
            if (m_currentLevel == 2)
            {
                m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
                m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(true);
                m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                GameObject YellowBox = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
                YellowBox.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.55f, m_whiteBox.transform.position.y + 1.2f, 0);
                m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.position.x + 0.1f, YellowBox.transform.position.y + 1.8f, 0);
                GameObject GuideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                // Level 2 shifts the guide by 1.6 instead of 0.5, matching the wider board.
                GuideUp.transform.position = new Vector3(GuideUp.transform.position.x + 1.6f, GuideUp.transform.position.y, 0);
            }
        }

        // The sum row is set in local coordinates from the yellow box's local x, while the rows
        // below use world positions derived from that same box.
        m_whiteBox.transform.Find("SumOneNum").localPosition = new Vector3(m_whiteBox.transform.Find("YellowBox").localPosition.x, -2.45f, 0);
        // The sum digits start empty and are filled in later by the answer input.
        m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = string.Empty;
        //個位數的算式呈現和輸入
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            // Rows are spaced in column widths from a base of -2.45: the addend row at 3.6 widths
            // up and the augend row at 1.8. With a width of 1, addend sits at y 1.15 and augend at
            // y -0.65.
            m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
            m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
            // In levels 0 and 1 the printed digits are hidden and the input objects take their
            // places, so the operands are entered rather than shown.
            m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubOne").position = m_whiteBox.transform.Find("AddendOneNum").position;
            m_whiteBox.transform.Find("InputMinuOne").position = m_whiteBox.transform.Find("AugendOneNum").position;
            // Pushes the ones input's sprite behind default-order sprites and turns on its dotted
            // line and text box.
            m_whiteBox.transform.Find("InputSubOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
            m_whiteBox.transform.Find("InputSubOne").transform.Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubOne").transform.Find("TextBox").gameObject.SetActive(true);
            //十位數的算式呈現和輸入
            m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubTen").position = m_whiteBox.transform.Find("AddendTenNum").position;
            m_whiteBox.transform.Find("InputMinuTen").position = m_whiteBox.transform.Find("AugendTenNum").position;
            m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0);
            m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;

            // Blanks the tens digit when the number has no tens and no hundreds, so 7 shows as 7
            // and not 07. A number like 105 keeps its 0.
            if (m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
            if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
        }
        else if (m_currentLevel == 2)
        {
            // Level 2 repeats the ones and tens setup of levels 0 and 1, then adds the hundreds
            // column.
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
            //十位數的算式呈現和輸入
            m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubTen").position = m_whiteBox.transform.Find("AddendTenNum").position;
            m_whiteBox.transform.Find("InputMinuTen").position = m_whiteBox.transform.Find("AugendTenNum").position;
            m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0);
            m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;
            // Same leading-zero rule as the lower levels: the tens text is emptied only when both
            // hundreds and tens are zero.
            if (m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
            if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
            //百位數的算式呈現和輸入
            m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AddendTenNum").position.y, 0);
            m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AugendTenNum").position.y, 0);
            m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputSubHundred").position = m_whiteBox.transform.Find("AddendHundredNum").position;
            m_whiteBox.transform.Find("InputMinuHundred").position = m_whiteBox.transform.Find("AugendHundredNum").position;
            m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("SumTenNum").position.y, 0);
            m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = string.Empty;
            // A zero hundreds digit is always blanked, since it can only be a leading zero.
            if (m_addendHundred[m_currentTest] == 0)
                m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = string.Empty;
            if (m_augendHundred[m_currentTest] == 0)
                m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = string.Empty;
        }
        else
        {
            //個位數的算式呈現和輸入
            m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
            // Remaining levels print the operand digits as text from the current test's arrays
            // instead of using input objects.
            m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
            m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
            m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
            //十位數的算式呈現和輸入
            m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
            m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0);
            m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
            m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0);
            m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;

            // The digits are written first and then cleared where they would be leading zeros, so
            // the order of these two steps matters.
            if (m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
            if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;

            //百位數的算式呈現和輸入
            m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AddendTenNum").position.y, 0);
            m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
            m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AugendTenNum").position.y, 0);
            m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
            m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("SumTenNum").position.y, 0);
            m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = string.Empty;
            // Same rule for hundreds: 0 becomes an empty string.
            if (m_addendHundred[m_currentTest] == 0)
                m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = string.Empty;
            if (m_augendHundred[m_currentTest] == 0)
                m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = string.Empty;
        }

        //輸入答案的按鈕
        m_whiteBox.transform.Find("InputBoxOne").position = m_whiteBox.transform.Find("SumOneNum").position;
        m_whiteBox.transform.Find("InputBoxTen").position = m_whiteBox.transform.Find("SumTenNum").position;
        // For levels 0 and 1 the hundreds sum is never positioned above; the box only copies its
        // prefab position and is hidden just below.
        m_whiteBox.transform.Find("InputBoxHundred").position = m_whiteBox.transform.Find("SumHundredNum").position;
        //是否一開始要隱藏百位數的厚層
        if (m_currentLevel < 2)
        {
            // Levels below 2 work with two-digit numbers only, so every hundreds element of the
            // board is turned off.
            m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
            m_whiteBox.transform.Find("SumHundredNum").gameObject.SetActive(false);
        }
        else
        {
            // The operator sign goes one column left of the augend hundreds digit, on the augend
            // row.
            m_whiteBox.transform.Find("Sign").position = new Vector3(m_whiteBox.transform.Find("AugendHundredNum").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendHundredNum").position.y, 0);
        }
        //檢查、清除按鈕的位置
        m_whiteBox.transform.Find("ButtonBoxDown").localPosition = new Vector3(0, -3.95f, 0);
        // The check and clear buttons start hidden under the board.
        m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(false);
        //花瓣用的百位數剛好10格的模型(不能拆開放，因為生成要一起生成)
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            // The three block instances are created together because the next lines read sizes
            // from all three; levels outside 0 to 3 create none here.
            m_hundred = Instantiate(m_hundredPrefab);
            m_ten = Instantiate(m_tenPrefab);
            m_one = Instantiate(m_onePrefab);
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3)
        {
            m_hundred = Instantiate(m_subHundredPrefab);
            m_ten = Instantiate(m_subTenPrefab);
            m_one = Instantiate(m_subOnePrefab);
        }
        // All four ones-block children are turned on before measuring; the levels below switch
        // some of them off again.
        m_one.transform.Find("Up").gameObject.SetActive(true);
        m_one.transform.Find("Down").gameObject.SetActive(true);
        m_one.transform.Find("Zero").gameObject.SetActive(true);
        m_one.transform.Find("Flower").gameObject.SetActive(true);
        // Block sizes are measured once, while m_oX is still 0, and then reused on every rebuild.
        // They come from each block's TransparentUp renderer bounds, so all levels' prefabs are
        // assumed to share these sizes.
        if (m_oX == 0)
        {
            m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
            m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
            m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        }
        // Blocks are laid left to right with edges touching: hundreds centred on the board's left
        // edge, then tens and ones. With a board width of 8, hX 3, tX 3, oX 2: hundreds at -4,
        // tens at -1, ones at 1.5.
        m_hundred.transform.position = new Vector3(-m_whiteBox.GetComponent<Renderer>().bounds.size.x / 2, -0.85f, 0);
        m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.85f, 0);
        m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.85f, 0);
        // Parenting happens before m_fixedParent is moved, so the shift below carries the blocks
        // with it.
        m_hundred.transform.SetParent(m_fixedParent.transform);
        m_ten.transform.SetParent(m_fixedParent.transform);
        m_one.transform.SetParent(m_fixedParent.transform);

        //生成連結花瓣的線和運算符號
        m_line = Instantiate(m_linePrefab);
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            // Levels other than 0 and 2 use the subtraction sign, and only they copy its sprite
            // onto the board's Sign.
            m_subSign = Instantiate(m_addPrefab);
        }
        else
        {
            m_subSign = Instantiate(m_subPrefab);
           m_whiteBox.transform.Find("Sign").GetComponent<SpriteRenderer>().sprite = m_subSign.GetComponent<SpriteRenderer>().sprite;
        }
        // y of the middle of the gap between the Up block's bottom edge and the Down block's top
        // edge. Example: Up at y 2 with oY 2 has its bottom at 1; Down at y -2 with height 2 has
        // its top at -1; the gap is 2, so lineY is 0.
        float lineY = m_one.transform.Find("TransparentUp").position.y - (m_oY / 2) - (((m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - (m_oY / 2)) - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) / 2);
        if (m_currentLevel < 2)
        {

            // Without hundreds, the group shifts left by half of all three block widths, pulling
            // the tens and ones toward the centre; with hundreds it shifts only by half of tens
            // and ones.
            m_hundred.SetActive(false);
            m_fixedParent.transform.position = new Vector3(-m_hX / 2 - m_tX / 2 - m_oX / 2, 0, 0);
            m_line.transform.localScale = new Vector3(1.4f, 1, 1);
            // The sign sits 0.5 left of the leftmost visible block and 1 above the linking line.
            m_subSign.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2 - 0.5f, lineY + 1, 0);
        }
        else
        {
            m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2 , 0, 0);
            m_line.transform.localScale = new Vector3(2.3f, 1, 1);
            // In three-column levels the sign moves to the left of the hundreds block with a
            // smaller gap of 0.3.
            m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 - 0.3f, lineY + 1, 0);
        }
        // The line's position is set at the ones block's right edge after the group shift, then
        // parented so it keeps that world position.
        m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, lineY, 0);
        m_line.transform.SetParent(m_fixedParent.transform);
        m_subSign.transform.SetParent(m_fixedParent.transform);

        //舞台上運算的提示
        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.SetParent(m_fixedParent.transform);
        // The tips object starts hidden inside the group.
        m_tips.SetActive(false);

        if (m_currentLevel == 3)
        {
            // Level 3 adds clickable compose buttons: a 2D box collider plus OnMouseAction make
            // them react to the mouse.
            m_composeTen = Instantiate(m_composeTenPrefab);
            m_composeTen.name = "ComposeTen";
            m_composeTen.AddComponent<BoxCollider2D>();
            m_composeTen.AddComponent<OnMouseAction>();
            // The button sits at the left edge of the ones block and 0.1 above the top of its
            // TransparentUp part, measured from its own rendered height.
            m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
            m_composeTen.transform.SetParent(m_fixedParent.transform);
            m_composeHundred = Instantiate(m_composeHundredPrefab);
            m_composeHundred.name = "ComposeHundred";
            if (m_currentLevel > 0)
            {
                m_composeHundred.AddComponent<BoxCollider2D>();
                m_composeHundred.AddComponent<OnMouseAction>();
            }
            // The hundreds compose button uses the same rule against the tens block.
            m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
            m_composeHundred.transform.SetParent(m_fixedParent.transform);
            // It is turned off here and switched back on for level 3 further down, so the net
            // effect at level 3 is that it is shown.
            m_composeHundred.SetActive(false);
        }
        if (m_currentLevel < 2)
        {
            // In levels 0 to 2 the ones block shows its top panel instead of the Up and Down
            // parts; level 2 also shows the hundreds top.
            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);
            m_one.transform.Find("OneTop").gameObject.SetActive(true);
            m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(true);
            m_ten.transform.Find("TenTop").gameObject.SetActive(true);
        }
        else if (m_currentLevel == 2)
        {
            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);
            m_one.transform.Find("OneTop").gameObject.SetActive(true);
            m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(true);
            m_ten.transform.Find("TenTop").gameObject.SetActive(true);
            m_hundred.transform.Find("HundredTop").gameObject.SetActive(true);
        }
        else if (m_currentLevel == 3)
        {
            m_composeHundred.SetActive(true);
        }


        //生成花瓣並排列位置
        m_removeParent = new GameObject("RemoveObj");
        GameObject currentPetal = null;
        // Petal positions are read from the blocks after the group shift, so this loop must stay
        // after the m_fixedParent move.
        for (int i = 0; i < m_addendOne[m_currentTest]; i++)
        {
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                currentPetal = Instantiate(m_petalPrefab);
            }
            else if (m_currentLevel == 1 || m_currentLevel == 3)
            {
                currentPetal = Instantiate(m_subPetalPrefab);
            }
            // Petals fill rows of five, each row oY/8 lower, starting oY/8 below the top edge plus
            // a 0.3 lift. Column step is oX/6: with oX 3 and i = 7, the petal goes to row 1,
            // column 2, offset 1.0 from the left edge.
            float moveY = (m_one.transform.Find("TransparentUp").position.y + 0.3f) + (m_oY / 2) - ((m_oY / 2) / 2 / 2) - ((m_oY / 2) / 2 / 2) * (i / 5) - currentPetal.GetComponent<Renderer>().bounds.size.y / 2;
            float moveX = (m_one.transform.Find("TransparentUp").position.x) - (m_oX / 2) + ((m_oX / 2) / 2 / 1.5f) * (i % 5) + currentPetal.GetComponent<Renderer>().bounds.size.x / 2;
            currentPetal.transform.position = new Vector3(moveX, moveY, 0);
            // m_color for this test names the child to switch on, so every petal prefab needs a
            // child with that name.
            currentPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendOneArray.Add(currentPetal);
            currentPetal.transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendOne[m_currentTest]; i++)
        {
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                currentPetal = Instantiate(m_petalPrefab);
            }
            else if (m_currentLevel == 1 || m_currentLevel == 3)
            {
                currentPetal = Instantiate(m_subPetalPrefab);
            }
            // Augend petals use the same grid but start half a block height lower, so the second
            // operand fills the lower half of the Up area.
            float moveY = (m_one.transform.Find("TransparentUp").position.y + 0.3f) - ((m_oY / 2) / 2 / 2) - ((m_oY / 2) / 2 / 2) * (i / 5) - currentPetal.GetComponent<Renderer>().bounds.size.y / 2;
            float moveX = (m_one.transform.Find("TransparentUp").position.x) - (m_oX / 2) + ((m_oX / 2) / 2 / 1.5f) * (i % 5) + currentPetal.GetComponent<Renderer>().bounds.size.x / 2;
            currentPetal.transform.position = new Vector3(moveX, moveY, 0);
            currentPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendOneArray.Add(currentPetal);
            currentPetal.transform.SetParent(m_removeParent.transform);
        }
        GameObject currentFlower = null;
        for (int i = 0; i < m_addendTen[m_currentTest]; i++)
        {
            currentFlower = Instantiate(m_flowerPrefab);
            // Tens flowers fill rows of three. The first sits tX/6 + 0.15 from the left edge, and
            // each further column adds tX/3 - 0.15. With tX 3 and i = 4, the flower goes to row 1,
            // column 1.
            float moveY = (m_ten.transform.Find("TransparentUp").position.y + m_tY / 2) - ((m_tY / 2 / 3 / 2) + 0.15f) - ((m_tY / 2 / 3) - 0.15f) * (i / 3);
            float moveX = (m_ten.transform.Find("TransparentUp").position.x) - (m_tX / 2) + ((m_tX / 3 / 2) + 0.15f) + ((m_tX / 3) - 0.15f) * (i % 3);
            currentFlower.transform.position = new Vector3(moveX, moveY, 0); currentFlower.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendTenArray.Add(currentFlower);
            currentFlower.transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendTen[m_currentTest]; i++)
        {
            currentFlower = Instantiate(m_flowerPrefab);
            // Augend flowers start at the block's centre height instead of its top edge, placing
            // them below the addend flowers.
            float moveY = (m_ten.transform.Find("TransparentUp").position.y) - ((m_tY / 2 / 3 / 2) + 0.15f) - ((m_tY / 2 / 3) - 0.15f) * (i / 3);
            float moveX = (m_ten.transform.Find("TransparentUp").position.x) - (m_tX / 2) + ((m_tX / 3 / 2) + 0.15f) + ((m_tX / 3) - 0.15f) * (i % 3);
            currentFlower.transform.position = new Vector3(moveX, moveY, 0);
            currentFlower.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendTenArray.Add(currentFlower);
            currentFlower.transform.SetParent(m_removeParent.transform);
        }

        // Hundreds flowers exist only from level 2 on, using the bound-flower prefab and the same
        // three-wide grid lifted by 0.2.
        if (m_currentLevel > 1)
        {
            for (int i = 0; i < m_addendHundred[m_currentTest]; i++)
            {
                currentFlower = Instantiate(m_flowerBindPrefab);
                float moveY = (m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2) - ((m_hY / 2 / 3 / 2) + 0.15f) - ((m_hY / 2 / 3) - 0.15f) * (i / 3);
                float moveX = (m_hundred.transform.Find("TransparentUp").position.x) - (m_hX / 2) + ((m_hX / 3 / 2) + 0.15f) + ((m_hX / 3) - 0.15f) * (i % 3);
                currentFlower.transform.position = new Vector3(moveX, moveY + 0.2f, 0); currentFlower.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                m_addendHundredArray.Add(currentFlower);
                currentFlower.transform.SetParent(m_removeParent.transform);
            }
            for (int i = 0; i < m_augendHundred[m_currentTest]; i++)
            {
                currentFlower = Instantiate(m_flowerBindPrefab);
                float moveY = (m_hundred.transform.Find("TransparentUp").position.y) - ((m_hY / 2 / 3 / 2) + 0.15f) - ((m_hY / 2 / 3) - 0.15f) * (i / 3);
                float moveX = (m_hundred.transform.Find("TransparentUp").position.x) - (m_hX / 2) + ((m_hX / 3 / 2) + 0.15f) + ((m_hX / 3) - 0.15f) * (i % 3);
                currentFlower.transform.position = new Vector3(moveX, moveY + 0.2f, 0);
                currentFlower.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                m_augendHundredArray.Add(currentFlower);
                currentFlower.transform.SetParent(m_removeParent.transform);
            }
        }
        // Outside level 3 the Zero and Flower parts of the ones block are hidden, and Zero's
        // collider is disabled so it cannot be clicked.
        if (m_currentLevel != 3)
        {
            m_one.transform.Find("Zero").gameObject.SetActive(false);
            m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = false;
            m_one.transform.Find("Flower").gameObject.SetActive(false);
        }
        if (m_currentLevel == 1)
        {
            // Children named 1 to 9 must exist under Flower; Transform.Find returns null for a
            // missing name and the GetComponent call would then throw.
            for (int i = 1; i < 10; i++)
            {
                m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
        else if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            // Levels 0 and 2 expect children 1 to 19 and disable their colliders.
            for (int i = 1; i < 20; i++)
            {
                m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
     
        // The board joins the group only after the shift, so it keeps its centred world position
        // and is not offset with the blocks.
        m_whiteBox.transform.SetParent(m_fixedParent.transform);
        // Click counters restart for the new test.
        m_clickNum = 0;
        m_clickComposeButton = false;



        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        // The player is scaled to 70 percent and stands on the walking path: its y is the path's y
        // plus the path's rendered height.
        p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);


    }
}
