/*
 * Builds the whole scene for one round of this section, based on two indices: m_currentLevel picks
 * which props and interactions appear, and m_currentTest picks how many brown thousand squares,
 * bars and small squares are shown. The brown blocks are laid out from the first thousand square,
 * so their loops must run in order: thousand squares first, then bars, then squares. Every brown
 * and yellow block, and every small choice piece, is parented under one "Parent" object and added
 * to a member list, which the rest of the class reads. The answer widget depends on the level:
 * levels 0 and 2 get small draggable-looking piles of choice pieces and start MoveChoiceSquare,
 * levels 1 and 3 get a number picker over a TenAndOne display, and every other level gets the
 * picker over a Show display. Levels above 1 end with every brown block's collider and
 * OnMouseAction switched off.
 */
using UnityEngine;

public partial class BuildingBlocksTo1000Manager : SectionManager
{
    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);

        // Replaces the sprite on the scene object named "Background" with m_bgPrefab.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;

        // Keeps the player's x and moves it down to y = -3.4.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.4f, 0);

        // The balloon is switched to its thousand variant: the ten-based square, number and line
        // are hidden and the thousand ones are shown.
        m_rightBalloon = GameObject.Instantiate(m_rightBalloonPrefab);
        m_rightBalloon.name = "RightBalloon";
        m_rightBalloon.transform.Find("TenSquare").gameObject.SetActive(false);
        m_rightBalloon.transform.Find("Num").gameObject.SetActive(false);
        m_rightBalloon.transform.Find("ThousandSquare").gameObject.SetActive(true);
        m_rightBalloon.transform.Find("ThousandNum").gameObject.SetActive(true);
        m_rightBalloon.transform.Find("Line").gameObject.SetActive(false);
        m_rightBalloon.transform.Find("ThousandLine").gameObject.SetActive(true);

        m_bgForMenu = GameObject.Instantiate(m_bgForMenuPrefab);
        m_bgForMenu.name = "BgForMenu";

        m_sepLine = GameObject.Instantiate(m_sepLinePrefab);
        m_sepLine.name = "SepLine";

        m_plus = GameObject.Instantiate(m_plusPrefab);
        m_plus.name = "Plus";
        // -6 is the default for every level; only level 4 moves the plus sign, to x = -4.
        m_plus.transform.position = new Vector3(-6, 0, 0);
        if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            m_plus.transform.position = new Vector3(-6, 0, 0);
        }
        else if (m_currentLevel == 4)
        {
            m_plus.transform.position = new Vector3(-4, 0, 0);
        }

        m_zeroButton = GameObject.Instantiate(m_zeroButtonPrefab);
        m_zeroButton.name = "ZeroButton";
        // The zero button starts fully transparent (alpha 0) with its collider and OnMouseAction
        // off, so it can't be seen or clicked. On levels 1, 3 and 4 it is also deactivated.
        m_zeroButton.GetComponent<SpriteRenderer>().material.color = new Vector4(1, 1, 1, 0);
        m_zeroButton.GetComponent<BoxCollider2D>().enabled = false;
        m_zeroButton.GetComponent<OnMouseAction>().enabled = false;
        if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            m_zeroButton.SetActive(false);
        }

        // Common parent for all brown, yellow and choice pieces created below.
        m_parent = new GameObject("Parent");

        for (int i = 0; i < m_brownThousandSquareNum[m_currentTest]; i++)
        {
            m_thousandBrownSquare = GameObject.Instantiate(m_thousandBrownSquarePrefab);
            m_thousandBrownSquare.name = "ThousandBrownSquare" + i;
            // Lays squares out right to left from x = -2.5, so the last one ends at -2.5. With 3
            // squares and width w: i = 0 sits at -2.5 - 2w, i = 1 at -2.5 - w, i = 2 at -2.5.
            m_thousandBrownSquare.transform.position = new Vector3(-2.5f - (m_brownThousandSquareNum[m_currentTest] - 1 - i) * m_squareWidth, -2.75f, 0);

            // Order is count - i + 1, so the leftmost square draws on top. With 3 squares the
            // orders are 4, 3, 2.
            m_thousandBrownSquare.transform.Find("Rotate").GetComponent<SpriteRenderer>().sortingOrder = m_brownThousandSquareNum[m_currentTest] - i + 1;
            m_thousandBrownSquare.transform.Find("Rotate").gameObject.AddComponent<PolygonCollider2D>().isTrigger = true;
            m_thousandBrownSquare.transform.Find("Rotate").gameObject.AddComponent<OnMouseAction>();

            m_brownThousandSquareList.Add(m_thousandBrownSquare.gameObject);

            m_thousandBrownSquare.transform.SetParent(m_parent.transform);

            // On levels 2 to 4 the brown blocks are built but hidden. The loops below still use
            // their positions and sorting orders.
            if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                m_thousandBrownSquare.SetActive(false);
            }
        }

        for (int i = 0; i < m_brownBarNum[m_currentTest]; i++)
        {
            m_brownBar = GameObject.Instantiate(m_brownBarPrefab);
            m_brownBar.name = "BrownBar" + i;
            m_brownBar.GetComponent<SpriteRenderer>().enabled = false;
            m_brownBar.transform.Find("BrownBar").gameObject.SetActive(true);
            // Bars sit one square width left of the first thousand square and stack downward from
            // y = -1.155 in steps of m_barHeight. This indexes m_brownThousandSquareList[0], so
            // the list must already hold at least one square.
            m_brownBar.transform.position = new Vector3(m_brownThousandSquareList[0].transform.position.x - m_squareWidth, -1.155f - i * m_barHeight, 0);

            // Bars draw 10 or more above the first thousand square, and the first bar is highest.
            // With that square at order 4 and 2 bars: i = 0 gets 4 + 10 + 1 = 15, i = 1 gets 14.
            m_brownBar.transform.Find("BrownBar").GetComponent<SpriteRenderer>().sortingOrder = m_brownThousandSquareList[0].transform.Find("Rotate").GetComponent<SpriteRenderer>().sortingOrder + 10 + (m_brownBarNum[m_currentTest] - 1 - i);
            m_brownBar.transform.Find("BrownBar").gameObject.AddComponent<PolygonCollider2D>().isTrigger = true;
            m_brownBar.transform.Find("BrownBar").gameObject.AddComponent<OnMouseAction>();

            m_brownBar.transform.SetParent(m_parent.transform);

            m_brownBarList.Add(m_brownBar.gameObject);

            if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                m_brownBar.SetActive(false);
            }
        }

        for (int i = 0; i < m_brownSquareNum[m_currentTest]; i++)
        {
            m_brownSquare = GameObject.Instantiate(m_brownSquarePrefab);
            m_brownSquare.name = "BrownSquare" + i;
            m_brownSquare.GetComponent<SpriteRenderer>().enabled = false;
            m_brownSquare.transform.Find("BrownSquare").gameObject.SetActive(true);
            // Each small square takes the position of the child named i under the first thousand
            // square's "SquarePos", moved down by the total height of all bars. Child objects "0"
            // up to count - 1 must exist.
            m_brownSquare.transform.position = new Vector3(m_brownThousandSquareList[0].transform.Find("SquarePos").Find(i.ToString()).position.x, m_brownThousandSquareList[0].transform.Find("SquarePos").Find(i.ToString()).position.y - m_brownBarList.Count * m_barHeight, 0);
            // Ordered just below the last bar, with later squares higher. The last bar must exist.
            // With the last bar at 14 and 3 squares: i = 0 gets 14 - 1 - 2 = 11, i = 2 gets 13.
            m_brownSquare.transform.Find("BrownSquare").GetComponent<SpriteRenderer>().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].transform.Find("BrownBar").GetComponent<SpriteRenderer>().sortingOrder - 1 - (m_brownSquareNum[m_currentTest] - 1 - i);
            m_brownSquare.transform.Find("BrownSquare").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            m_brownSquare.transform.Find("BrownSquare").gameObject.AddComponent<OnMouseAction>();

            m_brownSquare.transform.SetParent(m_parent.transform);

            m_brownSquareList.Add(m_brownSquare.gameObject);

            if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
            {
                m_brownSquare.SetActive(false);
            }
        }

        // Levels 2 to 4 show an equation whose right side is fixed at "1000". Its Hundred, Ten and
        // One digits are the counts of brown thousand squares, bars and small squares for this
        // test. The Num renderer is turned off while its digit children are turned on.
        if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            m_addNum = GameObject.Instantiate(m_addNumPrefab);
            m_addNum.name = "AddNum";
            m_addNum.transform.Find("Num").GetComponent<MeshRenderer>().enabled = false;
            m_addNum.transform.Find("Num").position = new Vector3(-5, 0, 0);
            m_addNum.transform.Find("Num").GetComponent<TextMesh>().fontSize = 100;
            m_addNum.transform.Find("Equal").position = new Vector3(-4, 0, 0);
            m_addNum.transform.Find("Last").position = new Vector3(-3, 0, 0);
            m_addNum.transform.Find("Last").GetComponent<TextMesh>().fontSize = 100;
            m_addNum.transform.Find("Last").GetComponent<TextMesh>().text = "1000";
            m_addNum.transform.Find("Num").Find("Hundred").gameObject.SetActive(true);
            m_addNum.transform.Find("Num").Find("Ten").gameObject.SetActive(true);
            m_addNum.transform.Find("Num").Find("One").gameObject.SetActive(true);
            m_addNum.transform.Find("Num").Find("Hundred").GetComponent<TextMesh>().text = m_brownThousandSquareNum[m_currentTest].ToString();
            m_addNum.transform.Find("Num").Find("Ten").GetComponent<TextMesh>().text = m_brownBarNum[m_currentTest].ToString();
            m_addNum.transform.Find("Num").Find("One").GetComponent<TextMesh>().text = m_brownSquareNum[m_currentTest].ToString();

            // Level 4 moves the three parts 2 units to the right, from -5/-4/-3 to -3/-2/-1.
            if (m_currentLevel == 4)
            {
                m_addNum.transform.Find("Num").position = new Vector3(-3.0f, 0, 0);
                m_addNum.transform.Find("Equal").position = new Vector3(-2.0f, 0, 0);
                m_addNum.transform.Find("Last").position = new Vector3(-1.0f, 0, 0);
            }

            // Moves the root to the origin; the parts above were placed in world space first.
            m_addNum.transform.position = new Vector3(0, 0, 0);
        }

        // Shows the same three counts as the equation, but starts hidden.
        m_showNum = GameObject.Instantiate(m_showNumPrefab);
        m_showNum.name = "ShowNum";
        m_showNum.transform.position = new Vector3(-0.93f, -3.5f, 0);
        m_showNum.transform.Find("HundredNum").GetComponent<TextMesh>().text = m_brownThousandSquareNum[m_currentTest].ToString();
        m_showNum.transform.Find("TenNum").GetComponent<TextMesh>().text = m_brownBarNum[m_currentTest].ToString();
        m_showNum.transform.Find("OneNum").GetComponent<TextMesh>().text = m_brownSquareNum[m_currentTest].ToString();
        m_showNum.SetActive(false);

        // Ten hidden yellow pieces of each kind. The thousand squares overlap by 0.005 per step
        // from x = -6, the bars stack upward from y = 1.5, and the small squares form a row at y =
        // 2 from x = -5.5.
        for (int i = 0; i < 10; i++)
        {
            m_thousandYellowSquare = GameObject.Instantiate(m_thousandYellowSquarePrefab);
            m_thousandYellowSquare.name = "ThousandYellowSquare" + i;
            m_thousandYellowSquare.transform.position = new Vector3(-6 + i * (m_squareWidth - 0.005f), 2.75f, 0);
            // Order 2i + 2 for all three kinds, so later pieces draw over earlier ones.
            m_thousandYellowSquare.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1 + 1;
            m_thousandYellowSquare.SetActive(false);
            m_thousandYellowSquare.transform.SetParent(m_parent.transform);
            m_yellowThousandSquareList.Add(m_thousandYellowSquare);

            m_yellowBar = GameObject.Instantiate(m_yellowBarPrefab);
            m_yellowBar.name = "YellowBar" + i;
            m_yellowBar.transform.position = new Vector3(-4, i * m_barHeight + 1.5f, 0);
            m_yellowBar.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1 + 1;
            m_yellowBar.SetActive(false);
            m_yellowBar.transform.SetParent(m_parent.transform);
            m_yellowBarList.Add(m_yellowBar);

            m_yellowSquare = GameObject.Instantiate(m_yellowSquarePrefab);
            m_yellowSquare.name = "YellowSquare" + i;
            m_yellowSquare.transform.position = new Vector3(i * m_squareWidth - 5.5f, 2, 0);
            m_yellowSquare.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1 + 1;
            m_yellowSquare.SetActive(false);
            m_yellowSquare.transform.SetParent(m_parent.transform);
            m_yellowSquareList.Add(m_yellowSquare);
        }

        // Choice pieces are built at quarter scale in the top-left corner, using the same spacing
        // as the yellow pieces scaled by 0.25.
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            for (int i = 0; i < 10; i++)
            {
                m_choiceThousandSquare = GameObject.Instantiate(m_choiceThousandSquarePrefab);
                m_choiceThousandSquare.name = "ChoiceThousandSquare" + i;
                m_choiceThousandSquare.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                m_choiceThousandSquare.transform.position = new Vector3(i * (m_squareWidth - 0.005f) * 0.25f - 7.5f, 3, 0);
                m_choiceThousandSquare.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1;
                // Only the tenth choice thousand square (i = 9) keeps its PolygonCollider2D. The
                // other nine lose it for good, while OnMouseAction is only disabled on all ten.
                if (i < 9)
                {
                    Destroy(m_choiceThousandSquare.GetComponent<PolygonCollider2D>());
                }
                m_choiceThousandSquare.GetComponent<OnMouseAction>().enabled = false;
                m_choiceThousandSquare.transform.SetParent(m_parent.transform);
                m_choiceThousandSquareList.Add(m_choiceThousandSquare);

                m_choiceBar = GameObject.Instantiate(m_choiceBarPrefab);
                m_choiceBar.name = "ChoiceBar" + i;
                m_choiceBar.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                // Every bar shares one x: half of nine scaled steps, which is the midpoint between
                // the first and last choice thousand squares. The bars stack upward from y = 4.
                m_choiceBar.transform.position = new Vector3(((m_squareWidth - 0.005f) * 0.25f * 9) * 0.5f - 7.5f, 4 + i * m_barHeight * 0.25f, 0);
                m_choiceBar.GetComponent<SpriteRenderer>().sortingOrder = i * 2 + 1;
                m_choiceBar.GetComponent<PolygonCollider2D>().enabled = false;
                m_choiceBar.GetComponent<OnMouseAction>().enabled = false;
                m_choiceBar.transform.SetParent(m_parent.transform);
                m_choiceBarList.Add(m_choiceBar);

                m_choiceSquare = GameObject.Instantiate(m_choiceSquarePrefab);
                m_choiceSquare.name = "ChoiceSquare" + i;
                m_choiceSquare.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                m_choiceSquare.transform.position = new Vector3(i * (m_squareWidth - 0.005f) * 0.25f - 7.5f, 5, 0);
                // Order is this index's bar order + 1 + i, which is 3i + 2. For i = 9 the bar has
                // 19 and the square has 29, so squares draw above all bars.
                m_choiceSquare.GetComponent<SpriteRenderer>().sortingOrder = m_choiceBar.GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
                m_choiceSquare.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceSquare.GetComponent<OnMouseAction>().enabled = false;
                m_choiceSquare.transform.SetParent(m_parent.transform);
                m_choiceSquareList.Add(m_choiceSquare);
            }

            // Started only after all thirty choice pieces exist and are listed.
            StartCoroutine(MoveChoiceSquare());
        }
        else if (m_currentLevel == 1 || m_currentLevel == 3)
        {
            m_tenAndOne = GameObject.Instantiate(m_tenAndOnePrefab);
            m_tenAndOne.name = "TenAndOne";
            m_tenAndOne.transform.position = new Vector3(-2, 1.5f, 0);

            m_choiceNum = GameObject.Instantiate(m_choiceNumPrefab);
            m_choiceNum.name = "ChoiceNum";
            // The picker is placed on the "One" child of TenAndOne, and only its "Top" part stays
            // visible.
            m_choiceNum.transform.position = m_tenAndOne.transform.Find("One").position;
            m_choiceNum.transform.Find("Bottom").gameObject.SetActive(false);
            m_choiceNum.transform.Find("Top").gameObject.SetActive(true);
            m_choiceNum.transform.Find("Bg").gameObject.SetActive(false);
            m_choiceNum.transform.Find("Num").gameObject.SetActive(false);
            m_choiceNum.transform.Find("ShowUnit").gameObject.SetActive(false);

            // Collects the digit objects under Top/Num into m_numList in child order.
            for (int i = 0; i < m_choiceNum.transform.Find("Top").Find("Num").childCount; i++)
            {
                m_numList.Add(m_choiceNum.transform.Find("Top").Find("Num").GetChild(i).gameObject);
            }
        }
        else
        {
            m_show = GameObject.Instantiate(m_showPrefab);
            m_show.name = "Show";
            m_show.transform.position = new Vector3(-5, 0, 0);

            m_choiceNum = GameObject.Instantiate(m_choiceNumPrefab);
            m_choiceNum.name = "ChoiceNum";
            m_choiceNum.transform.position = m_show.transform.position;
            m_choiceNum.transform.Find("Bottom").gameObject.SetActive(false);
            m_choiceNum.transform.Find("Top").gameObject.SetActive(true);
            m_choiceNum.transform.Find("Bg").gameObject.SetActive(false);
            m_choiceNum.transform.Find("Num").gameObject.SetActive(false);
            m_choiceNum.transform.Find("ShowUnit").gameObject.SetActive(false);
            // Only the picker's Top/Point is moved. Its x is aligned with Show's "One" child and
            // its y is kept.
            m_choiceNum.transform.Find("Top/Point").position = new Vector3(m_show.transform.Find("One").position.x, m_choiceNum.transform.Find("Top/Point").position.y, 0);

            for (int i = 0; i < m_choiceNum.transform.Find("Top").Find("Num").childCount; i++)
            {
                m_numList.Add(m_choiceNum.transform.Find("Top").Find("Num").GetChild(i).gameObject);
            }
        }

        // For levels 2 and above, every brown block's collider and OnMouseAction are disabled. The
        // blocks are already inactive on levels 2 to 4, so this keeps them from reacting if they
        // are shown again later.
        if (m_currentLevel > 1)
        {
            for (int i = 0; i < m_brownThousandSquareList.Count; i++)
            {
                m_brownThousandSquareList[i].transform.Find("Rotate").GetComponent<PolygonCollider2D>().enabled = false;
                m_brownThousandSquareList[i].transform.Find("Rotate").GetComponent<OnMouseAction>().enabled = false;
            }

            for (int i = 0; i < m_brownBarList.Count; i++)
            {
                m_brownBarList[i].transform.Find("BrownBar").GetComponent<PolygonCollider2D>().enabled = false;
                m_brownBarList[i].transform.Find("BrownBar").GetComponent<OnMouseAction>().enabled = false;
            }

            for (int i = 0; i < m_brownSquareList.Count; i++)
            {
                m_brownSquareList[i].transform.Find("BrownSquare").GetComponent<BoxCollider2D>().enabled = false;
                m_brownSquareList[i].transform.Find("BrownSquare").GetComponent<OnMouseAction>().enabled = false;
            }
        }
    }
}
