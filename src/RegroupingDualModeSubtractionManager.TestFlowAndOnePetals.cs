/*
 * Runs one regrouping subtraction test as animated flower pieces. It rebuilds the scene for each
 * test, borrows a ten or hundred group into ten smaller pieces, animates the written borrow in the
 * digit box, and cancels ones pieces against each other. MoveComposeFloaer breaks up the last
 * addend group and lays the pieces out, while MoveNum updates the digit text; both branch on the
 * same name checks against m_composeTen, m_composeHundred or the two borrow backgrounds.
 * MoveOnePetals pairs the ones pieces, then hands off to ShowNumButton or, after putting pieces on
 * m_errorFlowerArray, to MoveErrorObject through a 0.5 second iTween timer. Finish and
 * UpdatePlayerOnFailure place the player and beacon and report the result, and the coroutines
 * clear m_duringAnimation and m_controlRodo when their animations end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class RegroupingDualModeSubtractionManager : SectionManager
{
    /// <summary>
    /// Resets the scene for a new question. Both parents are destroyed and every piece list is
    /// emptied before BuildSectionUI, so the new layout is never mixed with references to the last
    /// test's objects. Unity carries out Destroy at the end of the frame, so the old objects still
    /// exist while the new UI is built.
    /// </summary>
    protected override void NewTest()
    {
        //重畫UI
        Destroy(m_fixedParent);
        Destroy(m_removeParent);

        // As MoveOnePetals uses them, the addend lists hold the pieces the result is taken from
        // and the augend lists hold the pieces taken away; MoveComposeFloaer appends borrowed
        // pieces to the addend lists.
        m_addendOneArray.Clear();
        m_addendTenArray.Clear();
        m_addendHundredArray.Clear();

        m_augendOneArray.Clear();
        m_augendTenArray.Clear();
        m_augendHundredArray.Clear();

        // Clicked, moved and error pieces belong to a single attempt, so they are emptied with the
        // rest.
        m_clickFlowerArray.Clear();
        m_moveFlowerArray.Clear();
        m_errorFlowerArray.Clear();

        BuildSectionUI();

        // Both flags are reset here too, so a flag left set by an interrupted animation does not
        // carry over into the rebuilt scene.
        m_duringAnimation = false;
        m_controlRodo = false;

        m_TempNum = 0;
    }

    /// <summary>
    /// Marks the attempt as not correct and rebuilds through NewTest; m_currentTest is left
    /// untouched, so the same color entry m_color[m_currentTest] is used again.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Places the beacon 0.3 to the right of an error piece before the base failure handling runs.
    /// The x comes from the first error piece, then from any piece that lies left of the piece
    /// before it in the list; y and z keep the beacon's own values. With error pieces at x 5, 3, 4
    /// the beacon ends at 3.3: piece 0 gives 5.3, piece 1 is left of piece 0 and gives 3.3, and
    /// piece 2 is not left of piece 1. With no error pieces the beacon stays where it is. Declared
    /// new, it hides the base method for calls made through this class, such as the one in Finish.
    /// </summary>
    private new void UpdatePlayerOnFailure()
    {

        Vector3 position = p_beaconMiddle.transform.position;
        
        for(int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            if (i == 0)
            {
                position.x = m_errorFlowerArray[i].transform.position.x + 0.3f;
            }
            else
            {
                if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i-1].transform.position.x)
                {
                    position.x = m_errorFlowerArray[i].transform.position.x + 0.3f;
                }
            }

        }

        

        p_beaconMiddle.transform.position = position;

        base.UpdatePlayerOnFailure();

    }

    /// <summary>
    /// Puts the player at a fixed x of -8.5, standing on top of the walking path (the path's y plus
    /// its rendered height), and then reports the result.
    /// </summary>
    private void Finish()
    {
        // 角色要移到的位置
        p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);

        if (m_currentTestIsCorrect)
        {
            //算下做到第幾題來算快樂值的增加
            m_currentTest++;

            // The count is raised before the rate is taken, and both values are cast to float, so
            // the third of ten tests gives 3 / 10 = 0.3 rather than the 0 that integer division
            // would give.
            float rate = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(rate);
        }
        else
        {
            // A wrong answer leaves m_currentTest as it is, so the rate grows only on success.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }

    }

    //控制輪子和本體的拆分
    private IEnumerator ControlRodo()
    {
        //動畫持續0.2秒
        yield return new WaitForSeconds(0.2f);
        // MoveComposeFloaer starts this right after scheduling its 0.5 second tweens, so the flag
        // clears 0.2 seconds in, while those tweens are still running.
        m_controlRodo = false;
    }

    /// <summary>
    /// 十位數借位邏輯判斷 錯誤情況用 算合當消除一朵花
    /// </summary>
    private void TenFlowerIsZero()
    {
        //將拿10朵的物件刪掉
        Destroy(m_flowerIsZero);
        // The compose-ten object joins the error list. iTween serves only as a 0.5 second timer on
        // this object: the Hash gives no target position, and its oncomplete sends MoveErrorObject
        // to this object when the timer ends.
        m_errorFlowerArray.Add(m_composeTen);
        iTween.MoveTo(base.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", base.gameObject));

    }

    private void HundredFlowerIsZero()
    {
        //將拿100朵的物件刪掉
        Destroy(m_hundredFlowerIsZero);
        // Same delayed hand-off as TenFlowerIsZero, for the hundreds group.
        m_errorFlowerArray.Add(m_composeHundred);
        iTween.MoveTo(base.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", base.gameObject));

    }

    //因爲點擊有正反雙向 因此做的動畫相同
    private IEnumerator MoveNum(string str)
    {

        // The compose-ten piece and the ten-to-one borrow background both lead here, so clicking
        // either plays the same borrow of a ten. Remainder is placed 1 unit above the tens digit.
        // Its text is the tens digit less one, plus ten when ShowMoveText reads 1. A tens digit of
        // 0 with ShowMoveText 1 gives 0 + 10 - 1 = 9; a tens digit of 5 with any other
        // ShowMoveText gives 4.
        if (str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name)
        {
            //將重新組合過的數字與原本十位數的數字做位置的調整
            m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x, m_whiteBox.transform.Find("AddendTenNum").position.y + 1f, 0);
            if (int.Parse(m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<TextMesh>().text) == 1)
            {
                //設個位上面的數字為(原個位數字+10-1)
                m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10 - 1).ToString();
            }
            else
            {
                //設個位上面的數字為(原個位數字-1)
                m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) - 1).ToString();
            }


            // MoveText slides 1 unit right over 0.5 seconds, and Remainder appears 0.05 seconds
            // in, so the new digit shows while the old one is still moving away.
            iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject, iTween.Hash("x", m_whiteBox.transform.Find("AddendTenNum").position.x + 1, "time", 0.5f, "easeType", "linear"));
            yield return new WaitForSeconds(0.05f);
            m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            //將十位數變成個位數隱藏的active 移動也隱藏active
            iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject, iTween.Hash("y", m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
            // MoveText is hidden 0.45 seconds into its 0.5 second rise, so it disappears while
            // still moving.
            yield return new WaitForSeconds(0.45f);
            m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject.SetActive(false);

            // The borrowed ten then shows as the ones MoveText, placed 0.3 left of and 0.5 above
            // the ones digit.
            m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").position = new Vector3(m_whiteBox.transform.Find("AddendOneNum").position.x - 0.3f, m_whiteBox.transform.Find("AddendOneNum").position.y + 0.5f, 0);
            m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").gameObject.SetActive(true);
        }
        else if (str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name)
        {
            //將重新組合過的數字與原本百位數的數字做位置的調整
            m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x, m_whiteBox.transform.Find("AddendHundredNum").position.y + 1f, 0);
            //設十位上面的數字為(原十位數字-1)
            m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text) - 1).ToString();


            // Same slide, reveal and rise as the tens branch, but on the hundreds digit, whose
            // Remainder is that digit less one; a hundreds digit of 3 leaves 2.
            iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject, iTween.Hash("x", m_whiteBox.transform.Find("AddendHundredNum").position.x + 1, "time", 0.5f, "easeType", "linear"));
            yield return new WaitForSeconds(0.05f);
            m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            //將百位數變成十位數隱藏的active 移動也隱藏active
            iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject, iTween.Hash("y", m_whiteBox.transform.Find("AddendHundredNum").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
            yield return new WaitForSeconds(0.45f);
            m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject.SetActive(false);

            // The borrowed hundred shows as the tens ShowMoveText, and the tens Remainder becomes
            // the tens digit plus nine, so a tens digit of 0 becomes 9 and a tens digit of 4
            // becomes 13.
            m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x - 0.3f, m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f, 0);
            m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").gameObject.SetActive(true);
            m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10 - 1).ToString();
        }

        // Cleared only after every wait above, which totals 0.05 + 0.5 + 0.45 = 1 second in either
        // branch; when str matches neither branch, the flag is cleared at once.
        m_duringAnimation = false;
    }

    /// <summary>
    /// 當操作是10個10個的減且正確情況出現時
    /// 將原本要10個10個減的拿出來添加用算合炸出10個一的出現
    /// 當操作是100個100個的減且正確情況出現時
    /// 將原本要100個100個減的拿出來添加用算合炸出10個10的出現
    /// </summary>
    private void MoveComposeFloaer(string str)
    {
        //初始化個位數透明方塊
        m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        // m_oY and m_oX take the rendered height and width of the ones area and are refreshed on
        // every call, before either branch lays pieces out.
        m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;


        // The last group in m_addendTenArray is the one borrowed. Ten pieces are made at its Pos1
        // to Pos10 children, so each starts where that part of the group is drawn. Each piece is
        // lit in this test's color, appended to m_addendOneArray and parented to m_removeParent
        // with its world position kept. The list must hold at least one group, because the Count -
        // 1 index throws on an empty list.
        if (str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name)
        {
            for (int count = 0; count < 10; count++)
            {
                //新建十個像花瓣的地方
                GameObject petal = Instantiate(m_petalPrefab);

                //讓位置、旋轉、大小跟沒有活著的十個地方一樣
                petal.transform.position = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (count + 1)).position;
                petal.transform.eulerAngles = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (count + 1)).eulerAngles;
                petal.transform.localScale = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (count + 1)).localScale;

                //讓拿的色花是亮的
                petal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

                //紀錄要按的花瓣
                m_addendOneArray.Add(petal);


                //拉清楚做的題目階層比較好看
                petal.transform.SetParent(m_removeParent.transform, true);
            }
            //將灰色的10個起來
            m_addendTenArray[m_addendTenArray.Count - 1].SetActive(false);
            // The group is hidden and then taken out of the list, so a second borrow takes the
            // next group from the end.
            m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);


            //將10個算和出來的花瓣按總數做排序
            for (int a = 0; a < m_addendOneArray.Count; a++)
            {
                //因為底色要12個位置配置 因此中間2個位置的球球要下移 因此要判定目前總數是不是10個
                float moveY, moveX;
                // The grid has 5 columns (a % 5) spaced m_oX / 6 apart and rows (a / 5) spaced
                // m_oY / 8 apart, so piece 7 goes to column 2, row 1. With exactly ten ones pieces
                // the grid sits 0.3 lower and 0.15 further right than with any other count.
                if (m_addendOneArray.Count == 10)
                {
                    //Y軸上方往下移
                    moveY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - (m_oY / 2 / 2 / 2) * (a / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
                    //X軸往向右移
                    moveX = m_one.transform.Find("TransparentUp").position.x + 0.15f - m_oX / 2 + (m_oX / 2 / 2 / 1.5f) * (a % 5) + (m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f);
                }
                else
                {
                    //Y軸上方往下移
                    moveY = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - (m_oY / 2 / 2 / 2) * (a / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
                    //X軸往向右移
                    moveX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + (m_oX / 2 / 2 / 1.5f) * (a % 5) + (m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f);
                }


                // Every ones piece, old and new, tweens to its slot over 0.5 seconds, while the
                // -30 degree tilt is applied at once.
                iTween.MoveTo(m_addendOneArray[a], iTween.Hash("x", moveX, "y", moveY, "time", 0.5f, "easeType", "linear"));
                m_addendOneArray[a].transform.eulerAngles = new Vector3(0, 0, -30f);
            }

            StartCoroutine(ControlRodo());
        }
        else if (str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name)
        {
            // A hundreds borrow works the same way: ten flower pieces from the last hundreds group
            // join m_addendTenArray, so the tens list then holds its old pieces plus ten.
            for (int count = 0; count < 10; count++)
            {
                //新建十個花的地方
                GameObject flower = Instantiate(m_flowerPrefab);

                //讓位置、旋轉、大小跟沒有活著的十個地方一樣
                flower.transform.position = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (count + 1)).position;
                flower.transform.eulerAngles = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (count + 1)).eulerAngles;
                flower.transform.localScale = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (count + 1)).localScale;

                //讓拿的色花是亮的
                flower.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

                //紀錄要按的花
                m_addendTenArray.Add(flower);


                //拉清楚做的題目階層比較好看
                flower.transform.SetParent(m_removeParent.transform, true);
            }
            //將灰色的100朵散花起來
            m_addendHundredArray[m_addendHundredArray.Count - 1].SetActive(false);
            m_addendHundredArray.Remove(m_addendHundredArray[m_addendHundredArray.Count - 1]);


            //讓底色恢復原本狀態
            float moveY, moveX;

            // The tens area is split in two: addend pieces fill downward from the top edge of
            // TransparentUp, and augend pieces fill downward from its centre. Above 16 addend
            // pieces the grid uses 5 columns and scale 0.2; otherwise it uses 4 columns and scale
            // 0.25. With 12 pieces, piece 6 goes to row 1, column 2. m_tX and m_tY are read as
            // already set and are not refreshed here.
            for (int i = 0; i < m_addendTenArray.Count; i++)
            {
                if (m_addendTenArray.Count > 16)
                {
                    moveY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f) * (i / 5);
                    moveX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.1f) * (i % 5);
                }
                else
                {
                    moveY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
                    moveX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
                }


                iTween.MoveTo(m_addendTenArray[i], iTween.Hash("x", moveX, "y", moveY, "time", 0.5f, "easeType", "linear"));
                if (m_addendTenArray.Count <= 16)
                    iTween.ScaleTo(m_addendTenArray[i], iTween.Hash("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
                else
                    iTween.ScaleTo(m_addendTenArray[i], iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
            }

            // The augend loop also tests m_addendTenArray.Count, so both halves use the same
            // column count and scale.
            for (int i = 0; i < m_augendTenArray.Count; i++)
            {
                if (m_addendTenArray.Count > 16)
                {
                    moveY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f) * (i / 5);
                    moveX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.1f) * (i % 5);
                }
                else
                {
                    moveY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.1f) * (i / 4);
                    moveX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.1f) * (i % 4);
                }


                iTween.MoveTo(m_augendTenArray[i], iTween.Hash("x", moveX, "y", moveY, "time", 0.5f, "easeType", "linear"));

                if (m_augendTenArray.Count != 0)
                {
                    if (m_addendTenArray.Count <= 16)
                        iTween.ScaleTo(m_augendTenArray[i], iTween.Hash("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
                    else
                        iTween.ScaleTo(m_augendTenArray[i], iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
                }
            }

            // As in the tens branch, the flag clears 0.2 seconds into the 0.5 second layout
            // tweens.
            StartCoroutine(ControlRodo());
        }
    }

    /// <summary>
    /// 移動個位數花的主要判斷
    /// </summary>
    private IEnumerator MoveOnePetals()
    {
        // Hides the blue sign, then marks every augend ones piece by fading its color child to
        // alpha 0.4 and showing its RedMesh, which later carries the piece away.
        m_subSign.transform.Find("BlueSub").gameObject.SetActive(false);

        if (m_augendOneArray.Count != 0)
        {
            for (int i = 0; i < m_augendOneArray.Count; i++)
            {
                iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
            }
        }
        // When there are at least as many addend as augend pieces, augend piece i pairs with
        // addend piece (addend count - augend count + i), which lies in the tail of the addend
        // list. With 9 addend and 4 augend pieces, the pairs use addend 5 to 8, and addend 0 to 4
        // are left as the result.
        if (m_addendOneArray.Count >= m_augendOneArray.Count) // 三種情況 1.剛好算合 2.算合小於且不夠算  3.算合大於可以折減
        {
            if (m_augendOneArray.Count != 0)
            {
                // The 0.2, 0.5, 0.5 and 0.5 second waits let each stage finish before the next:
                // the red marks fly onto their partners, the balloons grow, the marks rise 4 units
                // as the partners fade, and then the marks are hidden.
                yield return new WaitForSeconds(0.2f);

                for (int i = 0; i < m_augendOneArray.Count; i++)
                {
                    iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendOneArray[(m_addendOneArray.Count - 1) - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.x, "y", m_addendOneArray[(m_addendOneArray.Count - 1) - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
                }

                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < m_augendOneArray.Count; i++)
                {
                    m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
                    // Each balloon's sortingOrder is its color sprite's plus i + 1, so balloon 0
                    // draws one step above its piece and later balloons stack higher.
                    m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + (i + 1);
                    iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2f, "y", 2f, "time", 0.5f, "easeType", "linear"));
                }


                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < m_augendOneArray.Count; i++)
                {
                    iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo(m_addendOneArray[(m_addendOneArray.Count - 1) - m_augendOneArray.Count + i + 1], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
                }

                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < m_augendOneArray.Count; i++)
                {
                    m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
                }
            }

            //算合和被算合的數用一花模擬來判斷
            if ((m_addendOneArray.Count - m_augendOneArray.Count) == m_clickFlowerArray.Count)
            {
                // The remaining count is compared with the clicked flowers. In the equal case,
                // each remaining piece i sends the inner, same-named copy of its color child to
                // clicked flower i, matching that flower's position and z rotation at scale 1. The
                // outer copy fades to 0.4 while the inner one becomes fully opaque at once. With
                // no augend pieces, every addend piece counts as remaining.
                for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
                {
                    m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));

                }

                // After a 0.5 second iTween timer, ShowNumButton is sent to this object; nothing
                // goes to the error list in this case.
                iTween.MoveTo(base.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", base.gameObject));

            }
            else if ((m_addendOneArray.Count - m_augendOneArray.Count) > m_clickFlowerArray.Count)
            {
                // unclickedCount is how many remaining pieces the player did not click. With 7 remaining
                // and 5 clicks, pieces 0 to 4 fly to the clicks and pieces 5 and 6 become errors.
                int unclickedCount = (m_addendOneArray.Count - m_augendOneArray.Count) - m_clickFlowerArray.Count;
                // Only the first m_clickFlowerArray.Count pieces have a click to fly to, so this
                // loop bound reduces to the click count.
                for (int i = 0; i < (m_addendOneArray.Count - m_augendOneArray.Count) - unclickedCount; i++)
                {
                    m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                //將多的位置用錯誤的花收了
                for (int i = (m_addendOneArray.Count - m_augendOneArray.Count) - unclickedCount; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
                {
                    // These are result pieces the player left unclicked; MoveErrorObject receives
                    // them after the 0.5 second timer.
                    m_errorFlowerArray.Add(m_addendOneArray[i]);
                }

                iTween.MoveTo(base.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", base.gameObject));
            }
            else
            {

                // Here the clicks outnumber the remaining pieces. Every remaining piece flies to
                // one of the first clicks, and each click from the remaining count onward becomes
                // an error; with 3 remaining pieces and 5 clicks, clicks 3 and 4 go to the error
                // list.
                for (int i = 0; i < (m_addendOneArray.Count - m_augendOneArray.Count); i++)
                {
                    m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }
                for (int i = m_addendOneArray.Count - m_augendOneArray.Count; i < m_clickFlowerArray.Count; i++)
                {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }
                iTween.MoveTo(base.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", base.gameObject));
            }
        }
        else
        {
            // Here more pieces are subtracted than exist. With 7 augend and 4 addend pieces,
            // extraAugendCount is 3, only augend 0 to 3 pair with addend pieces and float away, and augend
            // 4 to 6 become errors.
            int extraAugendCount = m_augendOneArray.Count - m_addendOneArray.Count;
            yield return new WaitForSeconds(0.2f);

            for (int i = 0; i < m_augendOneArray.Count - extraAugendCount; i++)
            {
                // Unlike the branch above, augend piece i pairs with addend piece i from the front
                // of the list, because every addend piece is used up.
                iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendOneArray[i].transform.Find("RedMesh").position.x, "y", m_addendOneArray[i].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
            }

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_augendOneArray.Count - extraAugendCount; i++)
            {
                m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
                // Balloon layering and stage timing match the branch above, but only the paired
                // augend pieces get a balloon and float away.
                m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + (i + 1);
                iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2f, "y", 2f, "time", 0.5f, "easeType", "linear"));
            }


            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_augendOneArray.Count - extraAugendCount; i++)
            {
                iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
                iTween.ColorTo(m_addendOneArray[i], iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));
            }

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_augendOneArray.Count - extraAugendCount; i++)
            {
                m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
            }

            //算合和被算合的數用一花模擬來判斷 若有被算合的花多於算合的花 則會吐出來
            for (int i = m_augendOneArray.Count - extraAugendCount; i < m_augendOneArray.Count; i++)
            {
                // The unpaired augend pieces are the ones passed to MoveErrorObject after the 0.5
                // second timer.
                m_errorFlowerArray.Add(m_augendOneArray[i]);
            }

            iTween.MoveTo(base.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", base.gameObject));
        }

        // The flag is cleared as soon as the last timer is scheduled, so it is already false when
        // ShowNumButton or MoveErrorObject is sent 0.5 seconds later.
        m_duringAnimation = false;
    }
}
