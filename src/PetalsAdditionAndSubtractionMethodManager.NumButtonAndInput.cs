/*
 * Runs the digit-entry stage of a place-value exercise in which flowers are counted column by
 * column across ones, tens and hundreds. ShowNumButton runs once a column's flowers have been
 * clicked: it recolours them in the current test's colour, destroys the dragged copies and opens
 * the lower keypad on the ones, tens or hundreds sum field chosen by m_clickNum. JudgeInputNun
 * handles each keypad press: it hides the pressed keypad, writes the button's name into the active
 * TextMesh and compares that text with the Count of the matching flower list. For the upper
 * keypad, m_TempNum names the current step and the row of fields it checks, and a match opens the
 * next field while a mismatch calls AnotherMoveErrorNum. For the lower keypad, m_clickNum picks
 * the sum field, and a match calls ShowFlowerButton while a mismatch calls SetErrorNum.
 */
using UnityEngine;

public partial class PetalsAdditionAndSubtractionMethodManager : SectionManager
{
    /// <summary>
    /// Prepares the sum field for the column given by m_clickNum (1 ones, 2 tens, anything else
    /// hundreds), after colouring that column's clicked flowers and removing the moving copies.
    /// </summary>
    void ShowNumButton()
    {
        // Every clicked flower is recoloured with m_color[m_currentTest], which names a child
        // object under each flower and under the bind prefab.
        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            // For the first two columns the coloured child is switched on; from the third column
            // on, the flower's own sprite is replaced with the sprite of the prefab child of the
            // same colour.
            if (m_clickNum <= 2)
            {
                m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            else
            {
                m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
            }
        }
   
        // Only runs on the ones pass, and only when the tens list holds more entries than the
        // test's expected tens addend; for example, an expected count of 2 and a list of 3 colours
        // the entry at index 2, the last one added.
        if (m_addendTenArray.Count > m_addendTen[m_currentTest] && m_clickNum == 1)
        {
            m_addendTenArray[m_addendTenArray.Count-1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
        }
        // Same rule one column up: on the tens pass, the last hundreds entry is coloured when the
        // hundreds list exceeds m_addendHundred for this test.
        if (m_addendHundredArray.Count > m_addendHundred[m_currentTest] && m_clickNum == 2)
        {
            m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
        }

        // Destroys the GameObjects in m_moveFlowerArray; the list itself is not emptied here.
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        // The lower keypad is shown for every value of m_clickNum, and JudgeInputNun later reads
        // presses from it by its name "ButtonBoxDown".
        m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(true);
        if (m_clickNum == 1)
        {
            // m_controlRodo is cleared in all three branches before the input field is opened.
            m_controlRodo = false;
            // On level 3 the ones-compose object is hidden when the ones sum field opens.
            if (m_currentLevel == 3)
            {
                m_composeTen.SetActive(false);
            }

            m_one.transform.Find("WhiteBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(true);
            // The field's own sprite is turned off, so only the dotted line and text box show; its
            // Box child stays hidden until a lower-keypad digit arrives in JudgeInputNun.
            m_whiteBox.transform.Find("InputBoxOne").GetComponent<SpriteRenderer>().enabled=false;
            m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(false);

            // Keeps the guide's height and moves it to the input box's x; levels 0 and 1 place it
            // 0.05 further left on the ones column.
            if(m_currentLevel>1){
                m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxOne").position.x, m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
            }else{
                m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxOne").position.x - 0.05f, m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
            }
        }
        else if (m_clickNum == 2)
        {
            m_controlRodo = false;
            // On level 3 the hundreds-compose object is hidden when the tens sum field opens.
            if (m_currentLevel == 3)
            {
                m_composeHundred.SetActive(false);
            }
            m_ten.transform.Find("WhiteBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(false);

            // The guide follows the tens field's x, with no level-dependent offset.
            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxTen").position.x, m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
        }
        else
        {
            // This branch handles any m_clickNum other than 1 or 2, including 0, and always opens
            // the hundreds field.
            m_controlRodo = false;
            m_hundred.transform.Find("WhiteBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(false);

            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxHundred").position.x, m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
        }
    }
    /// <summary>
    /// Checks one keypad press, where the button's GameObject name is the digit entered, so keypad
    /// buttons must be named with the digit strings that Count.ToString() produces.
    /// </summary>
    void JudgeInputNun(GameObject buttonName)
	{

        // Hides the whole keypad that holds the pressed button; each success path below
        // reactivates ButtonBoxUp for the next field, while a mismatch leaves it hidden.
        buttonName.transform.parent.gameObject.SetActive(false);

        // Levels 0, 1 and 2 run the upper-row chain through m_TempNum; level 3 skips every branch
        // here and goes straight to the sum check below.
        if (m_TempNum == 1 && m_currentLevel != 3)
        {
            // Only a press from the upper keypad writes text; otherwise the field keeps whatever
            // it already holds.
            if (buttonName.transform.parent.name == "ButtonBoxUp")
            {
                m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = buttonName.name;
                m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(false);
            }

            // The comparison reads the field's current text, so it also runs when the press came
            // from the lower keypad; an empty field skips it entirely.
            if (m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // String comparison against the list's Count: a press on the button named "4"
                // succeeds only if m_addendOneArray holds exactly 4 items.
                if (m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text == m_addendOneArray.Count.ToString())
                {
                    m_controlRodo=false;
                    m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                    // Sorting order -1 puts the next field's sprite behind siblings at the default
                    // order 0, leaving its dotted line and text box in front.
                    m_whiteBox.transform.Find("InputSubTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
                    m_whiteBox.transform.Find("InputSubTen").transform.Find("DottedLine").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputSubTen").transform.Find("TextBox").gameObject.SetActive(true);
                    GameObject guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                   
                    // Moves the upper guide 1.15 left from wherever it is now, one column step
                    // from ones to tens.
                    guide.transform.position = new Vector3(guide.transform.position.x - 1.15f, guide.transform.position.y, 0);
                }
                else
                {
                    AnotherMoveErrorNum();
                }
            }
        }
        else if (m_TempNum == 2 && m_currentLevel != 3)
        {
            // Step 2 fills the tens field of the top row in the same way as step 1 fills the ones
            // field.
            if (buttonName.transform.parent.name == "ButtonBoxUp")
            {
                m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = buttonName.name;
            }

            if (m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text != string.Empty)
            {
                if (m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text == m_addendTenArray.Count.ToString())
                {
                    m_controlRodo = false;
                    // Level 2 goes on to the hundreds field of the top row; levels 0 and 1 have no
                    // hundreds and switch to the middle row.
                    if (m_currentLevel == 2)
                    {
                        m_hundred.transform.Find("HundredTop").Find("Bg").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("InputSubHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
                        m_whiteBox.transform.Find("InputSubHundred").transform.Find("DottedLine").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("InputSubHundred").transform.Find("TextBox").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                        GameObject guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                        guide.transform.position = new Vector3(guide.transform.position.x - 1.15f, guide.transform.position.y, 0);
                    }
                    else
                    {
                        m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(true);
                        // Hides the top-row backgrounds and shows the middle rows, highlighting
                        // the ones column first.
                        m_one.transform.Find("OneTop").gameObject.SetActive(false);
                        m_ten.transform.Find("TenTop").gameObject.SetActive(false);
                        m_one.transform.Find("OneMiddle").gameObject.SetActive(true);
                        m_ten.transform.Find("TenMiddle").gameObject.SetActive(true);
                        
                        m_whiteBox.transform.Find("InputMinuOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
                        m_whiteBox.transform.Find("InputMinuOne").transform.Find("DottedLine").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("InputMinuOne").transform.Find("TextBox").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                        GameObject crossYellow = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
                        // The yellow cross box is placed relative to m_whiteBox, 0.05 right and
                        // 0.8 down; the three-column layout uses 0.55 right instead.
                        crossYellow.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.05f, m_whiteBox.transform.position.y - 0.8f,0);

                        // Lowers the upper keypad by 2.0 from its current position, so each pass
                        // through this branch moves it a further 2.0.
                        m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.Find("ButtonBoxUp").position.x, m_whiteBox.transform.Find("ButtonBoxUp").position.y-2.0f, 0);
                        GameObject guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                        // Moves the guide 1.1 right, from the tens column back toward the ones
                        // column of the middle row.
                        guide.transform.position = new Vector3(guide.transform.position.x + 1.1f, guide.transform.position.y, 0);
                    }
                }
                else
                {
                    AnotherMoveErrorNum();
                }
            }
        }
        else if (m_TempNum == 3 && m_currentLevel != 3)
        {
            // Step 3 means the hundreds field of the top row on level 2, and the ones field of the
            // middle row on levels 0 and 1.
            if (m_currentLevel == 2)
            {
                if (buttonName.transform.parent.name == "ButtonBoxUp")
                {
                    m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(false);
                    m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = buttonName.name;
                    m_hundred.transform.Find("HundredTop").Find("Bg").gameObject.SetActive(false);
                }
                
                if (m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text != string.Empty)
                {
                    if (m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text == m_addendHundredArray.Count.ToString())
                    {
                        m_controlRodo = false;
                        m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(true);
                        m_one.transform.Find("OneTop").gameObject.SetActive(false);
                        m_ten.transform.Find("TenTop").gameObject.SetActive(false);
                        m_hundred.transform.Find("HundredTop").gameObject.SetActive(false);
                        m_one.transform.Find("OneMiddle").gameObject.SetActive(true);
                        m_ten.transform.Find("TenMiddle").gameObject.SetActive(true);
                        m_hundred.transform.Find("HundredMiddle").gameObject.SetActive(true);
                       
                        m_whiteBox.transform.Find("InputMinuOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
                        m_whiteBox.transform.Find("InputMinuOne").transform.Find("DottedLine").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("InputMinuOne").transform.Find("TextBox").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                        GameObject crossYellow = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
                        // Same switch to the middle rows as the two-column path, also showing the
                        // hundreds middle row.
                        crossYellow.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.55f, m_whiteBox.transform.position.y - 0.8f, 0);

                        m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.Find("ButtonBoxUp").position.x, m_whiteBox.transform.Find("ButtonBoxUp").position.y - 2.0f, 0);
                        GameObject guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                        // Two earlier 1.15 left shifts (ones to tens, tens to hundreds) add up to
                        // 2.3, so this brings the guide back to the ones column.
                        guide.transform.position = new Vector3(guide.transform.position.x + 2.3f, guide.transform.position.y, 0);
                    }
                    else
                    {
                        AnotherMoveErrorNum();
                    }
                }
            }
            else
            {
                // Levels 0 and 1 check the middle-row ones field against m_augendOneArray.
                if (buttonName.transform.parent.name == "ButtonBoxUp")
                {
                    m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(false);
                    m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = buttonName.name;
                    m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(false);
                }
                if (m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text != string.Empty)
                {
                    if (m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text == m_augendOneArray.Count.ToString())
                    {
                        m_controlRodo=false;
                        m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(true);
                      
                        m_whiteBox.transform.Find("InputMinuTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
                        m_whiteBox.transform.Find("InputMinuTen").transform.Find("DottedLine").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("InputMinuTen").transform.Find("TextBox").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                        GameObject guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                        // Guide shifts one column left again, from middle-row ones to middle-row
                        // tens.
                        guide.transform.position = new Vector3(guide.transform.position.x - 1.15f, guide.transform.position.y, 0);
                    }
                    else
                    {
                        AnotherMoveErrorNum();
                    }
                }
            }
        }
        else if (m_TempNum == 4 && m_currentLevel != 3)
        {
            // Step 4 is the middle-row ones field on level 2, and the last field, middle-row tens,
            // on levels 0 and 1.
            if (m_currentLevel == 2)
            {
                if (buttonName.transform.parent.name == "ButtonBoxUp")
                {
                    m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(false);
                    m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = buttonName.name;
                    m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(false);
                }
                if (m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text != string.Empty)
                {
                    if (m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text == m_augendOneArray.Count.ToString())
                    {
                        m_controlRodo = false;
                        m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(true);

                        m_whiteBox.transform.Find("InputMinuTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
                        m_whiteBox.transform.Find("InputMinuTen").transform.Find("DottedLine").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("InputMinuTen").transform.Find("TextBox").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                        GameObject guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                        guide.transform.position = new Vector3(guide.transform.position.x - 1.15f, guide.transform.position.y, 0);
                    }
                    else
                    {
                        AnotherMoveErrorNum();
                    }
                }
            }
            else
            {
                // Final field for levels 0 and 1: a match here ends the upper-row chain.
                if (buttonName.transform.parent.name == "ButtonBoxUp")
                {
                    m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(false);
                    m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = buttonName.name;
                    m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(false);
                }

                if (m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text != string.Empty)
                {
                    if (m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text == m_augendTenArray.Count.ToString())
                    {
                        m_controlRodo=false;
                        // Closes the entry stage: hides the keypad, cross box and all middle rows,
                        // then shows the Up, Down, Zero and Flower objects under m_one along with
                        // the yellow box.
                        m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(false);
                        m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(false);
                        m_one.transform.Find("OneMiddle").gameObject.SetActive(false);
                        m_ten.transform.Find("TenMiddle").gameObject.SetActive(false);
                        m_hundred.transform.Find("HundredMiddle").gameObject.SetActive(false);
                        m_one.transform.Find("Up").gameObject.SetActive(true);
                        m_one.transform.Find("Down").gameObject.SetActive(true);
                        m_one.transform.Find("Zero").gameObject.SetActive(true);
                        // Zero's BoxCollider2D is re-enabled, so it can take clicks again.
                        m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = true;
                        m_one.transform.Find("Flower").gameObject.SetActive(true);
                        m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(true);

                        // Enables clicks on the Flower children named "1" to "19" on level 0 and
                        // "1" to "9" on level 1; each such child must exist, since Transform.Find
                        // returns null for a missing name.
                        if (m_currentLevel == 0)
                        {
                            for (int i = 1; i < 20; i++)
                            {
                                m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = true;
                            }
                        }
                        else if(m_currentLevel == 1){
                            for (int i = 1; i < 10; i++)
                            {
                                m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = true;
                            }
                        }
                    }
                    else
                    {
                        AnotherMoveErrorNum();
                    }
                }
            }
        }
        else if (m_TempNum == 5 && m_currentLevel == 2)
        {
            if (buttonName.transform.parent.name == "ButtonBoxUp")
            {
                m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = buttonName.name;
                m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(false);
            }

            if (m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text != string.Empty)
            {
                if (m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text == m_augendTenArray.Count.ToString())
                {
                    m_controlRodo = false;
                    m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(true);
                    
                    m_whiteBox.transform.Find("InputMinuHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
                    m_whiteBox.transform.Find("InputMinuHundred").transform.Find("DottedLine").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputMinuHundred").transform.Find("TextBox").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                    GameObject guide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    // Guide moves one column left, from middle-row tens to middle-row hundreds.
                    guide.transform.position = new Vector3(guide.transform.position.x - 1.15f, guide.transform.position.y, 0);
                }
                else
                {
                    AnotherMoveErrorNum();
                }
            }
        }
        else if (m_TempNum == 6 && m_currentLevel == 2)
        {
            if (buttonName.transform.parent.name == "ButtonBoxUp")
            {
                m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(false);
                m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(true);
                m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = buttonName.name;
                m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(false);
            }

            if (m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text != string.Empty)
            {
                if (m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text == m_augendHundredArray.Count.ToString())
                {
                    // Final field for level 2, with the same closing steps as the two-column
                    // finish.
                    m_controlRodo = false;
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(false);
                    m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(false);
                    m_one.transform.Find("OneMiddle").gameObject.SetActive(false);
                    m_ten.transform.Find("TenMiddle").gameObject.SetActive(false);
                    m_hundred.transform.Find("HundredMiddle").gameObject.SetActive(false);
                    m_one.transform.Find("Up").gameObject.SetActive(true);
                    m_one.transform.Find("Down").gameObject.SetActive(true);
                    m_one.transform.Find("Zero").gameObject.SetActive(true);
                    m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = true;
                    m_one.transform.Find("Flower").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(true);
                    // Level 2 enables colliders on the Flower children named "1" to "20".
                    for (int i = 1; i < 21; i++)
                    {
                        m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = true;
                    }
                }
                else
                {
                    AnotherMoveErrorNum();
                }
            }
        }

        // Runs after the upper-row block on every call, whichever keypad was pressed, so an
        // upper-row press also re-checks the sum field for the current m_clickNum.
        if (m_clickNum == 1)
        {
            if (buttonName.transform.parent.name == "ButtonBoxDown")
            {
                m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(true);
                // The sum digit is written to SumOneNum, a separate TextMesh from the input box
                // whose Box frame was just shown.
                m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = buttonName.name;
            }
            if (m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // A match with the number of clicked flowers, for example "6" for six, moves on
                // through ShowFlowerButton; any other text calls SetErrorNum.
                if (m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
                {
                    ShowFlowerButton();
                }
                else
                {
                    SetErrorNum();
                }
            }
        }
        else if (m_clickNum == 2)
        {
            if (buttonName.transform.parent.name == "ButtonBoxDown")
            {
                m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(true);
                m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = buttonName.name;
            }
            // Levels 1 to 3 check only non-empty text. Level 0 always reaches the second branch,
            // as does level 1 with empty text. There, empty text never equals Count.ToString() and
            // calls SetErrorNum, while on levels 2 and 3 empty text does nothing.
            if (m_currentLevel > 0 && m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text != string.Empty)
            {
                if (m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
                {
                    ShowFlowerButton();
                }
                else
                {
                    SetErrorNum();
                }
            }
            else if (m_currentLevel <= 1)
            {
                if (m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
                {
                    ShowFlowerButton();
                }
                else
                {
                    SetErrorNum();
                }
            }
        }
        else if (m_clickNum == 3)
        {
            if (buttonName.transform.parent.name == "ButtonBoxDown")
            {
                m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(true);
                m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = buttonName.name;
            }
            // This check runs even when the field is empty, and empty text never matches a count,
            // so it goes to SetErrorNum.
            if (m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text ==m_clickFlowerArray.Count.ToString())
            {
                ShowFlowerButton();
            }
            else
            {
                SetErrorNum();
            }
        }
	}
}
