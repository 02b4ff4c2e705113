public partial class OperationRaceManager : SectionManager {
    /// <summary>
    /// Coroutine for one step of a three-operator expression: reads which operator sprites are
    /// marked (sortingOrder -10) and either animates the next partial result or marks the wrong
    /// operators and calls Failing. Only the combinations secondGraph==3,thirdGraph==2 and
    /// secondGraph==4 with thirdGraph 2 or 3 are handled; any other pair does nothing.
    /// </summary>
    private System.Collections.IEnumerator DetectionSymboEFG() {
        // With three operator entries and four number entries per question, m_currentTest selects
        // a slice of each list; for example, m_currentTest = 2 reads operators 6 to 8 and numbers
        // 8 to 11, so secondGraph is entry 7 and thirdGraph is entry 8.
        int secondGraph = m_listtopicgraph[m_currentTest * 3 + 1];
        int thirdGraph = m_listtopicgraph[m_currentTest * 3 + 2];
        // Each of the three operator sprites is tested against sortingOrder -10, giving eight
        // possible marked/unmarked combinations; the branches below match only some of them, and
        // any other combination falls through with no effect.
        int firstOrder = m_listSymbolGraph1[0].GetComponent<UnityEngine.SpriteRenderer>().sortingOrder;
        int secondOrder = m_listSymbolGraph1[1].GetComponent<UnityEngine.SpriteRenderer>().sortingOrder;
        int thirdOrder = m_listSymbolGraph1[2].GetComponent<UnityEngine.SpriteRenderer>().sortingOrder;
        // result starts at 0 and is passed into CountNumber as its last argument in every step, so
        // it is only meaningful within the step that computed it.
        int result = 0;
        // This pair is tested first, so the later else-if only sees thirdGraph 3, or thirdGraph 2
        // paired with a secondGraph other than 3. Here the middle operator must be marked first,
        // then the third, then the first.
        if (thirdGraph == 2 && secondGraph == 3) {
            // First step: only the middle operator is marked, so numbers 1 and 2 are combined with
            // operator 1.
            if (secondOrder == -10 && thirdOrder != -10 && firstOrder != -10) {
                // m_bl makes this step run once even if the coroutine is started again while the
                // same marking is still in place; it is set before the first yield, so a second
                // start during the animation already sees it.
                if (!m_bl) {
                    m_duringAnimation = true;
                    m_bl = true;
                    // m_direction is moved to the row being built; the rows sit at y -3.1, -2.3
                    // and -1.5, and the equations are drawn slightly above them at -2.8, -2 and
                    // -1.2.
                    m_direction.transform.position = new UnityEngine.Vector2(-3f, -3.1f);
                    // The three Factor coroutines run in parallel and are not awaited; the 0.55 s
                    // wait below is what lets their animations play before the "=" and the result
                    // appear. The columns are x -2.48 for the left operand, -0.79 for the
                    // operator, 0.88 for the right operand, 1.66 for "=" and 2.48 for the result.
                    base.StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new UnityEngine.Vector2(-2.48f, -2.8f), 0));
                    base.StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new UnityEngine.Vector2(-0.79f, -2.8f), 1));
                    base.StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new UnityEngine.Vector2(0.88f, -2.8f), 2));
                    yield return new UnityEngine.WaitForSeconds(0.55f);
                    InitTextNumber("=", new UnityEngine.Vector2(1.66f, -2.8f));
                    m_listTextH[3].transform.localScale = new UnityEngine.Vector2(1f, 1f);
                    // CountNumber receives both operands and the operator code, and its return
                    // value becomes the partial result written into the result column.
                    result = CountNumber(m_listtopiccount[m_currentTest * 4 + 1], m_listtopiccount[m_currentTest * 4 + 2], m_listtopicgraph[m_currentTest * 3 + 1], result);
                    // The string.Concat with an empty string turns the int into its text. From
                    // here on the code relies on the newest text being the last entry of
                    // m_listTextH.
                    InitTextNumber(string.Concat(result, string.Empty), new UnityEngine.Vector2(2.48f, -2.8f));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    // The newest entry is given the y of m_listTextH[0] and scaled to 1 over 0.2
                    // s, so the result lines up with the first entry of this row.
                    iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash(new object[]{"y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                    iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash(new object[]{"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                    yield return new UnityEngine.WaitForSeconds(0.5f);
                    // Marking operators is accepted again only after this flag is cleared, about
                    // 0.65 s after the step began.
                    m_duringAnimation = false;
                }
            } else if (secondOrder == -10 && thirdOrder == -10 && firstOrder != -10) {
                // Second step: the middle and third operators are marked. The previous result is
                // reused as the left operand of the new row and combined with number 3 through
                // operator 2.
                if (!m_bl2) {
                    m_direction.transform.position = new UnityEngine.Vector2(-3f, -2.3f);
                    m_duringAnimation = true;
                    m_bl2 = true;
                    // The previous result is read back from the last TextMesh in m_listTextH
                    // rather than from a stored variable, so that entry's text must be a plain
                    // integer or int.Parse throws.
                    int aa = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<UnityEngine.TextMesh>().text);
                    // The copy is added to m_listTextH and slides to the left operand column of
                    // row y -2, while the original stays in place in the row above.
                    UnityEngine.GameObject obj = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_listTextH[m_listTextH.Count - 1].gameObject);
                    obj.name = "1111";
                    m_listTextH.Add(obj);
                    iTween.MoveTo(obj, iTween.Hash(new object[]{"x", -2.48f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear}));
                    obj.transform.localScale = new UnityEngine.Vector2(1f, 1f);
                    yield return new UnityEngine.WaitForSeconds(0.55f);
                    // Only the operator and the right operand are animated here, because the left
                    // operand is the copied result.
                    base.StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new UnityEngine.Vector2(-0.79f, -2f), 6));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    base.StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new UnityEngine.Vector2(0.88f, -2f), 7));
                    yield return new UnityEngine.WaitForSeconds(0.55f);
                    InitTextNumber("=", new UnityEngine.Vector2(1.66f, -2f));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash(new object[]{"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    // aa, the carried-over result, is the first operand and number 3 the second.
                    result = CountNumber(aa, m_listtopiccount[m_currentTest * 4 + 3], m_listtopicgraph[m_currentTest * 3 + 2], result);
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    base.StartCoroutine(FactorCountNumber(result, new UnityEngine.Vector2(2.48f, -2f), 8));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    // m_listTextH[5] supplies the row height used to align the new result.
                    iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash(new object[]{"y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                    iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash(new object[]{"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                    yield return new UnityEngine.WaitForSeconds(0.5f);
                    m_duringAnimation = false;
                }
            } else if (secondOrder == -10 && thirdOrder == -10 && firstOrder == -10) {
                // Third step: all three operators are marked. The carried result goes to the right
                // operand column (x 0.88), and number 0 is placed on the left, so CountNumber gets
                // aa first and number 0 second while the row shows number 0 on the left.
                if (!m_bl3) {
                    m_direction.transform.position = new UnityEngine.Vector2(-3f, -1.5f);
                    m_bl3 = true;
                    m_duringAnimation = true;
                    // As in the previous step, this requires the last text in m_listTextH to parse
                    // as an integer.
                    int aa = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<UnityEngine.TextMesh>().text);
                    UnityEngine.GameObject obj = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_listTextH[m_listTextH.Count - 1].gameObject);
                    obj.name = "1111";
                    m_listTextH.Add(obj);
                    iTween.MoveTo(obj, iTween.Hash(new object[]{"x", 0.88f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear}));
                    obj.transform.localScale = new UnityEngine.Vector2(1f, 1f);
                    yield return new UnityEngine.WaitForSeconds(0.55f);
                    // Operator 0 and number 0 fill the left half of the bottom row at y -1.2.
                    base.StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new UnityEngine.Vector2(-0.79f, -1.2f), 11));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    base.StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new UnityEngine.Vector2(-2.48f, -1.2f), 12));
                    yield return new UnityEngine.WaitForSeconds(0.55f);
                    InitTextNumber("=", new UnityEngine.Vector2(1.66f, -1.2f));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    // These fixed indices into m_listTextH, here 9 and later 13 and 14, assume the
                    // list has grown by exactly the entries added in the two earlier steps.
                    iTween.ScaleTo(m_listTextH[9].gameObject, iTween.Hash(new object[]{"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    result = CountNumber(aa, m_listtopiccount[m_currentTest * 4], m_listtopicgraph[m_currentTest * 3], result);
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    base.StartCoroutine(FactorCountNumber(result, new UnityEngine.Vector2(2.48f, -1.2f), 14));
                    yield return new UnityEngine.WaitForSeconds(0.6f);
                    m_listTextH[m_listTextH.Count - 1].transform.localScale = new UnityEngine.Vector2(1f, 1f);
                    m_listTextH[13].transform.localScale = new UnityEngine.Vector2(1f, 1f);
                    // The final answer is shown apart from the rows: a new "=" from m_text at
                    // (5.65, -3.39), then a copy of m_listTextH[14] moving to (6.97, -3.39) while
                    // growing to scale 2.5.
                    UnityEngine.GameObject obj2 = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_text);
                    obj2.name = "222";
                    obj2.GetComponent<UnityEngine.TextMesh>().text = "=";
                    obj2.transform.position = new UnityEngine.Vector2(5.65f, -3.39f);
                    yield return new UnityEngine.WaitForSeconds(0.5f);
                    UnityEngine.GameObject obj1 = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_listTextH[14].gameObject);
                    iTween.MoveTo(obj1, iTween.Hash(new object[]{"x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear}));
                    iTween.ScaleTo(obj1, iTween.Hash(new object[]{"x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear}));
                    // The two new objects are added only after they are created and set moving, so
                    // until this point the last entry is still the bottom row's result.
                    m_listTextH.Add(obj1);
                    m_listTextH.Add(obj2);
                    yield return new UnityEngine.WaitForSeconds(0.8f);
                    // MoveFactor runs after a 0.8 s wait, once the answer has finished moving and
                    // scaling; PassTrouble follows 0.6 s later.
                    MoveFactor();
                    yield return new UnityEngine.WaitForSeconds(0.6f);
                    // m_duringAnimation is left true when PassTrouble is called, so input stays
                    // blocked on the way out of this question.
                    m_duringAnimation = true;
                    PassTrouble();
                }
            } else if (firstOrder == -10 && secondOrder != -10 && thirdOrder != -10) {
                // Each failure call passes two operator indices: first the one this order still
                // needed, then the one marked out of turn. Here only operator 0 is marked although
                // operator 1 had to come first, giving (1, 0).
                CloudPosition(1, 0);
                yield return new UnityEngine.WaitForSeconds(1f);
                Failing();
            } else if (secondOrder == -10 && firstOrder == -10 && thirdOrder != -10) {
                // The middle and first operators are marked but not the third, which had to come
                // before the first, giving (2, 0).
                CloudPosition(2, 0);
                yield return new UnityEngine.WaitForSeconds(1f);
                Failing();
            } else if (firstOrder != -10 && thirdOrder == -10 && secondOrder != -10) {
                // Only the third operator is marked although the middle one comes first, giving
                // (1, 2). Each failure waits 1 s before Failing.
                CloudPosition(1, 2);
                yield return new UnityEngine.WaitForSeconds(1f);
                Failing();
            }
        } else if (thirdGraph == 2 || thirdGraph == 3) {
            // For secondGraph 4 the order is reversed: operator 2 first, then operator 0, then
            // operator 1 to join the two partial results.
            if (secondGraph == 4) {
                // First step: numbers 2 and 3 are combined with operator 2 in row y -2.8,
                // following the same pattern as the first step above.
                if (thirdOrder == -10 && firstOrder != -10 && secondOrder != -10) {
                    if (!m_bl4) {
                        m_duringAnimation = true;
                        m_direction.transform.position = new UnityEngine.Vector2(-3f, -3.1f);
                        m_bl4 = true;
                        // The slot arguments 0, 1 and 2 match those of the other first-row step,
                        // so both branches build row one the same way.
                        base.StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new UnityEngine.Vector2(-2.48f, -2.8f), 0));
                        base.StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new UnityEngine.Vector2(-0.79f, -2.8f), 1));
                        base.StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new UnityEngine.Vector2(0.88f, -2.8f), 2));
                        yield return new UnityEngine.WaitForSeconds(0.55f);
                        InitTextNumber("=", new UnityEngine.Vector2(1.66f, -2.8f));
                        m_listTextH[3].transform.localScale = new UnityEngine.Vector2(1f, 1f);
                        result = CountNumber(m_listtopiccount[m_currentTest * 4 + 2], m_listtopiccount[m_currentTest * 4 + 3], m_listtopicgraph[m_currentTest * 3 + 2], result);
                        InitTextNumber(string.Concat(result, string.Empty), new UnityEngine.Vector2(2.48f, -2.8f));
                        yield return new UnityEngine.WaitForSeconds(0.1f);
                        iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash(new object[]{"y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                        iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash(new object[]{"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                        yield return new UnityEngine.WaitForSeconds(0.5f);
                        m_duringAnimation = false;
                    }
                } else if (thirdOrder == -10 && firstOrder == -10 && secondOrder != -10) {
                    // Second step: independent of row one, numbers 0 and 1 are combined with
                    // operator 0 in row y -2, so nothing is carried over from the previous row.
                    if (!m_bl5) {
                        m_duringAnimation = true;
                        m_direction.transform.position = new UnityEngine.Vector2(-3f, -2.3f);
                        m_bl5 = true;
                        base.StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new UnityEngine.Vector2(-2.48f, -2f), 5));
                        base.StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new UnityEngine.Vector2(-0.79f, -2f), 6));
                        base.StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new UnityEngine.Vector2(0.88f, -2f), 7));
                        yield return new UnityEngine.WaitForSeconds(0.55f);
                        InitTextNumber("=", new UnityEngine.Vector2(1.66f, -2f));
                        // m_listTextH[8] is shown at full scale right after the "=" is added,
                        // mirroring m_listTextH[3] in row one.
                        m_listTextH[8].transform.localScale = new UnityEngine.Vector2(1f, 1f);
                        // Because this row's operands come straight from the number list, no
                        // earlier text has to be parsed.
                        result = CountNumber(m_listtopiccount[m_currentTest * 4], m_listtopiccount[m_currentTest * 4 + 1], m_listtopicgraph[m_currentTest * 3], result);
                        InitTextNumber(string.Concat(result, string.Empty), new UnityEngine.Vector2(2.48f, -2f));
                        yield return new UnityEngine.WaitForSeconds(0.1f);
                        // This aligns the result with m_listTextH[5] in the same way as the first
                        // row uses m_listTextH[0].
                        iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash(new object[]{"y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                        iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash(new object[]{"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                        yield return new UnityEngine.WaitForSeconds(0.5f);
                        m_duringAnimation = false;
                    }
                } else if (thirdOrder == -10 && firstOrder == -10 && secondOrder == -10) {
                    // Final step. Unlike the other steps it has no once-only flag, so every start
                    // of this coroutine with all three operators marked replays it.
                    m_duringAnimation = true;
                    m_direction.transform.position = new UnityEngine.Vector2(-3f, -1.5f);
                    // m_listTextH[4] and m_listTextH[9] are taken as the two partial results from
                    // rows one and two; both must parse as integers.
                    int aa1 = int.Parse(m_listTextH[4].GetComponent<UnityEngine.TextMesh>().text);
                    int aa = int.Parse(m_listTextH[9].GetComponent<UnityEngine.TextMesh>().text);
                    // The row-one result is copied to the right operand column and the row-two
                    // result, below, to the left column, so the last row is drawn in the same
                    // order in which CountNumber receives them.
                    UnityEngine.GameObject obj = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_listTextH[4].gameObject);
                    obj.name = "1111";
                    iTween.MoveTo(obj, iTween.Hash(new object[]{"x", 0.88f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear}));
                    obj.transform.localScale = new UnityEngine.Vector2(1f, 1f);
                    UnityEngine.GameObject obj01 = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_listTextH[9].gameObject);
                    obj01.name = "1110";
                    iTween.MoveTo(obj01, iTween.Hash(new object[]{"x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear}));
                    obj01.transform.localScale = new UnityEngine.Vector2(1f, 1f);
                    yield return new UnityEngine.WaitForSeconds(0.55f);
                    // Operator 1 is the operator that joins the two partial results.
                    base.StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new UnityEngine.Vector2(-0.79f, -1.2f), 10));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    InitTextNumber("=", new UnityEngine.Vector2(1.66f, -1.2f));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    iTween.ScaleTo(m_listTextH[11].gameObject, iTween.Hash(new object[]{"x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear}));
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    // aa, the row-two result, is the first operand and aa1, the row-one result, is
                    // the second.
                    result = CountNumber(aa, aa1, m_listtopicgraph[m_currentTest * 3 + 1], result);
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    base.StartCoroutine(FactorCountNumber(result, new UnityEngine.Vector2(2.48f, -1.2f), 12));
                    yield return new UnityEngine.WaitForSeconds(0.6f);
                    // This final "=" and the enlarged answer are positioned like those of the
                    // other final step, but the answer here is copied from m_listTextH[12].
                    UnityEngine.GameObject obj2 = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_text);
                    obj2.name = "222";
                    obj2.GetComponent<UnityEngine.TextMesh>().text = "=";
                    obj2.transform.position = new UnityEngine.Vector2(5.65f, -3.39f);
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    UnityEngine.GameObject obj1 = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_listTextH[12].gameObject);
                    iTween.MoveTo(obj1, iTween.Hash(new object[]{"x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear}));
                    iTween.ScaleTo(obj1, iTween.Hash(new object[]{"x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear}));
                    // The four objects are added only after m_listTextH[11] and [12] have been
                    // used by index, so those indices still refer to entries added earlier.
                    m_listTextH.Add(obj);
                    m_listTextH.Add(obj01);
                    m_listTextH.Add(obj1);
                    m_listTextH.Add(obj2);
                    yield return new UnityEngine.WaitForSeconds(0.8f);
                    MoveFactor();
                    yield return new UnityEngine.WaitForSeconds(0.6f);
                    // As in the other final step, the flag stays set when control passes to
                    // PassTrouble.
                    m_duringAnimation = true;
                    PassTrouble();
                } else if (thirdOrder != -10 && firstOrder == -10 && secondOrder != -10) {
                    // Only operator 0 is marked although operator 2 had to be first, giving (2,
                    // 0).
                    CloudPosition(2, 0);
                    yield return new UnityEngine.WaitForSeconds(1f);
                    Failing();
                } else if (thirdOrder != -10 && secondOrder == -10 && firstOrder != -10) {
                    // Only the middle operator is marked, giving (2, 1).
                    CloudPosition(2, 1);
                    yield return new UnityEngine.WaitForSeconds(1f);
                    Failing();
                } else if (thirdOrder == -10 && secondOrder == -10 && firstOrder != -10) {
                    // Operators 2 and 1 are marked, but operator 0 had to follow operator 2,
                    // giving (0, 1).
                    CloudPosition(0, 1);
                    yield return new UnityEngine.WaitForSeconds(1f);
                    Failing();
                }
            }
        }
    }
}
