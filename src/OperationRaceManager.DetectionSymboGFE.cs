/*
 * Builds an animated, step-by-step working of the current test's expression from three graph
 * values and four counts. It reads the sortingOrder of the three symbol objects to decide which
 * rows of working to add. Each row places a left number, a symbol and a right number, then "=" and
 * the value returned by CountNumber. Later rows copy an earlier row's result text and combine it
 * with the next operand. Progress lives in shared fields: the m_bl* flags and the enter* values
 * stop rows from being rebuilt on later calls, m_listTextH collects text objects in creation order
 * and is indexed by position, and m_duringAnimation is raised while a row animates. After the
 * third row a large copy of the result moves to the right, then MoveFactor and PassTrouble run;
 * failing slot patterns call CloudPosition and then Failing a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class OperationRaceManager : SectionManager
{
    /// <summary>
    /// Runs as a Unity coroutine because it yields WaitForSeconds. Each pass acts on one snapshot
    /// of state taken at entry. It does nothing when s1 and s2 match neither outer pattern.
    /// </summary>
    IEnumerator DetectionSymboGFE()
    {
        // m_listtopicgraph holds three graph values per test and m_listtopiccount holds four
        // counts per test; for m_currentTest = 2 the graph values come from indices 6, 7 and 8,
        // and the counts used below come from indices 8 to 11.
        int s1 = m_listtopicgraph[m_currentTest * 3];
        int s2 = m_listtopicgraph[m_currentTest * 3 + 1];
        int s3 = m_listtopicgraph[m_currentTest * 3 + 2];

        // The sortingOrder of each symbol object is read once here; every branch below tests these
        // snapshots, so a block that runs earlier in the same call never changes which later
        // blocks match, even across its yields.
        int s01 = m_listSymbolGraph1[0].GetComponent<SpriteRenderer>().sortingOrder;
        int s02 = m_listSymbolGraph1[1].GetComponent<SpriteRenderer>().sortingOrder;
        int s03 = m_listSymbolGraph1[2].GetComponent<SpriteRenderer>().sortingOrder;

        // count starts at 0 and is passed as the last argument of each CountNumber call, whose
        // return value then replaces it.
        int count = 0;
        // First pattern (s1 is 2, s2 is 3). Two chains follow: the enter3 chain builds from
        // position 0 then 1, the enter4 chain from position 1 then 0. Whichever first-row block
        // runs sets the other chain's field to 50, so that chain is skipped while the value stays
        // 50.
        if (s1 == 2 && s2 == 3)
        {
            // An enter3 value of 50 skips this whole chain; the m_bl3 block further down is what
            // sets it.
            if (enter3 == 50) { }
            else if (s01 == -10 && s02 != -10 && s03 != -10)
            {
                // First row, taken when only position 0 has sortingOrder -10; m_bl keeps it to a
                // single run, and enter4 = 50 switches off the second chain.
                if (m_bl == false)
                {
                    // m_direction's y steps -3.1, -2.3 and -1.5 for rows one to three, while row
                    // text sits at y -2.8, -2 and -1.2; columns are x -2.48 (left), -0.79
                    // (symbol), 0.88 (right), 1.66 ("=") and 2.48 (result).
                    m_direction.transform.position = new Vector2(-3, -3.1f);
                    m_duringAnimation = true;


                    m_bl = true;
                    enter4 = 50;

                    // The three parts start together with last arguments 0, 1 and 2; the 0.55 s
                    // wait holds the "=" back until they have had time to appear.
                    StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -2.8f), 0));
                    StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -2.8f), 1));
                    StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(0.88f, -2.8f), 2));
                    yield return new WaitForSeconds(0.55f);

                    InitTextNumber("=", new Vector2(1.66f, -2.8f));
                    // Scales entry 3 to full size, so m_listTextH must already hold at least four
                    // entries here.
                    m_listTextH[3].transform.localScale = new Vector2(1, 1);
                    // Operands are the test's first two counts and its first graph value; with
                    // m_currentTest = 1 these are count indices 4 and 5 and graph index 3.
                    count = CountNumber(m_listtopiccount[m_currentTest * 4], m_listtopiccount[m_currentTest * 4 + 1],
                        m_listtopicgraph[m_currentTest * 3], count);
                    // The result is written as text because the next row reads it back with
                    // int.Parse.
                    InitTextNumber(count + string.Empty, new Vector2(2.48f, -2.8f));
                    yield return new WaitForSeconds(0.1f);
                    // Moves the newest entry to the y of entry 0 and brings it to scale 1 over 0.2
                    // s.
                    iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                    // Cleared only after the closing 0.5 s wait, so the flag covers the whole row
                    // animation.
                    m_duringAnimation = false;
                }
            }
            else if (s01 == -10 && s02 == -10 && s03 != -10)
            {
                // Second row, taken when positions 0 and 1 are -10 and position 2 is not; m_bl2
                // keeps it to a single run.
                if (m_bl2 == false)
                {
                    m_duringAnimation = true;
                    m_direction.transform.position = new Vector2(-3, -2.3f);
                    m_bl2 = true;
                    // Reads row one's result from the newest entry. int.Parse throws a
                    // FormatException unless that text is a plain integer, so this block relies on
                    // the result text having been appended last.
                    int count4 = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
                    // A copy of that result becomes row two's left operand; it is appended before
                    // any of the calls below run.
                    GameObject obj = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
                    obj.name = "1111";
                    m_listTextH.Add(obj);
                    iTween.MoveTo(obj, iTween.Hash("x", -2.48f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    obj.transform.localScale = new Vector2(1, 1);
                    // The 0.55 s wait matches the 0.5 s slide of the copy into the left column.
                    yield return new WaitForSeconds(0.55f);
                    // Row two uses the second graph value and the third count, with last arguments
                    // 6, 7 and then 8 for the result; the 0.1 s gaps stagger them.
                    StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -2f), 6));
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(0.88f, -2f), 7));
                    yield return new WaitForSeconds(0.55f);

                    InitTextNumber("=", new Vector2(1.66f, -2f));
                    yield return new WaitForSeconds(0.1f);
                    iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(0.1f);

                    // Combines count4 (row one's result) with the third count and the second graph
                    // value; for m_currentTest = 0 that is count index 2 and graph index 1.
                    count = CountNumber(count4, m_listtopiccount[m_currentTest * 4 + 2],
                        m_listtopicgraph[m_currentTest * 3 + 1], count);
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -2f), 8));
                    yield return new WaitForSeconds(0.1f);
                    // Aligns the newest entry with the y of entry 7 and brings it to full scale
                    // over 0.2 s.
                    iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[7].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                    m_duringAnimation = false;
                }
            }
            else if (s01 == -10 && s02 == -10 && s03 == -10)
            {
                // Third row when all three positions are -10. It has no once-only guard, so it
                // runs on each call made in that state while enter3 is not 50.
                m_duringAnimation = true;
                m_direction.transform.position = new Vector2(-3, -1.5f);
                // As in row two, the left operand is the previous result, read from the newest
                // entry and copied.
                int count4 = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
                GameObject obj = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
                obj.name = "1111";
                m_listTextH.Add(obj);
                iTween.MoveTo(obj, iTween.Hash("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                obj.transform.localScale = new Vector2(1, 1);
                yield return new WaitForSeconds(0.55f);
                // Row three uses the third graph value and the fourth count, with last arguments
                // 11, 12 and 14.
                StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -1.2f), 11));
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -1.2f), 12));
                yield return new WaitForSeconds(0.55f);

                InitTextNumber("=", new Vector2(1.66f, -1.2f));
                yield return new WaitForSeconds(0.1f);
                // Scales entry 9 by fixed position. This and the fixed positions 13 and 14 below
                // assume the entry counts that rows one and two leave in m_listTextH.
                iTween.ScaleTo(m_listTextH[9].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(0.1f);
                count = CountNumber(count4, m_listtopiccount[m_currentTest * 4 + 3],
                    m_listtopicgraph[m_currentTest * 3 + 2], count);
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -1.2f), 14));
                yield return new WaitForSeconds(0.6f);
                m_listTextH[m_listTextH.Count - 1].transform.localScale = new Vector2(1, 1);
                m_listTextH[13].transform.localScale = new Vector2(1, 1);
                // A new "=" made from the m_text template is placed at (5.65, -3.39). After 0.5 s
                // a copy of entry 14 slides to (6.97, -3.39) and grows to 2.5 times its size.
                GameObject obj1 = Instantiate(m_text);
                obj1.name = "222";
                obj1.GetComponent<TextMesh>().text = "=";
                obj1.transform.position = new Vector2(5.65f, -3.39f);
                yield return new WaitForSeconds(0.5f);
                GameObject obj2 = Instantiate(m_listTextH[14].gameObject);
                iTween.MoveTo(obj2, iTween.Hash("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(obj2, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
                // The copy and the "=" are appended only after entry 14 has been read, so the
                // fixed positions used above are unaffected.
                m_listTextH.Add(obj2);
                m_listTextH.Add(obj1);
                yield return new WaitForSeconds(0.8f);
                // MoveFactor is called once the 0.8 s wait covers the 0.5 s move. After 0.65 s
                // PassTrouble is called with m_duringAnimation left true.
                MoveFactor();

                yield return new WaitForSeconds(0.65f);
                m_duringAnimation = true;
                PassTrouble();
            }
            // Second chain of the first pattern, evaluated in the same call right after the first
            // chain and skipped while enter4 is 50.
            if (enter4 == 50) { }
            else if (s02 == -10 && s01 != -10 && s03 != -10)
            {
                // First row starting from position 1, taken when only position 1 is -10. It uses
                // counts 1 and 2 with the second graph value at the same places and last arguments
                // 0 to 2 as the first chain. enter3 = 50 switches off the first chain.
                if (m_bl3 == false)
                {
                    m_direction.transform.position = new Vector2(-3, -3.1f);
                    m_duringAnimation = true;

                    m_bl3 = true;
                    enter3 = 50;
                    StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(-2.48f, -2.8f), 0));
                    StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -2.8f), 1));
                    StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(0.88f, -2.8f), 2));
                    yield return new WaitForSeconds(0.55f);

                    InitTextNumber("=", new Vector2(1.66f, -2.8f));
                    m_listTextH[3].transform.localScale = new Vector2(1, 1);
                    count = CountNumber(m_listtopiccount[m_currentTest * 4 + 1], m_listtopiccount[m_currentTest * 4 + 2],
                        m_listtopicgraph[m_currentTest * 3 + 1], count);
                    InitTextNumber(count + string.Empty, new Vector2(2.48f, -2.8f));
                    yield return new WaitForSeconds(0.1f);
                    iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);
                    m_duringAnimation = false;
                }
            }
            else if (s02 == -10 && s01 == -10 && s03 != -10)
            {

                // Second row of this chain, taken when positions 0 and 1 are done and 2 is not.
                // Row one's result goes to the right column (x 0.88) and the first count to the
                // left (x -2.48), with the first graph value between them.
                if (m_bl4 == false)
                {
                    m_duringAnimation = true;
                    m_direction.transform.position = new Vector2(-3, -2.3f);
                    m_bl4 = true;
                    int count4 = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
                    GameObject obj = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
                    obj.name = "1111";
                    m_listTextH.Add(obj);
                    iTween.MoveTo(obj, iTween.Hash("x", 0.88f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    obj.transform.localScale = new Vector2(1, 1);
                    yield return new WaitForSeconds(0.55f);
                    StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -2f), 6));
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -2f), 7));
                    yield return new WaitForSeconds(0.55f);

                    InitTextNumber("=", new Vector2(1.66f, -2f));
                    yield return new WaitForSeconds(0.1f);
                    iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(0.1f);

                    // Operands are the copied result, the first count and the first graph value;
                    // m_currentTest = 3 reads count index 12 and graph index 9.
                    count = CountNumber(count4, m_listtopiccount[m_currentTest * 4],
                        m_listtopicgraph[m_currentTest * 3], count);
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -2f), 8));
                    yield return new WaitForSeconds(0.1f);
                    // Aligned with the y of entry 5, where the first chain uses entry 7.
                    iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject,
                        iTween.Hash("y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.6f);
                    m_duringAnimation = false;
                }
            }
            else if (s02 == -10 && s01 == -10 && s03 == -10)
            {
                // Third row for this chain, built the same way as the first chain's third row and
                // likewise without a once-only guard; it runs while enter4 is not 50.
                m_duringAnimation = true;
                m_direction.transform.position = new Vector2(-3, -1.5f);

                int count4 = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);

                GameObject obj = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
                obj.name = "1111";
                m_listTextH.Add(obj);
                iTween.MoveTo(obj, iTween.Hash("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                obj.transform.localScale = new Vector2(1, 1);
                yield return new WaitForSeconds(0.55f);
                StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -1.2f), 11));
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -1.2f), 12));
                yield return new WaitForSeconds(0.55f);

                InitTextNumber("=", new Vector2(1.66f, -1.2f));
                yield return new WaitForSeconds(0.1f);
                iTween.ScaleTo(m_listTextH[9].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(0.1f);
                count = CountNumber(count4, m_listtopiccount[m_currentTest * 4 + 3],
                    m_listtopicgraph[m_currentTest * 3 + 2], count);
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -1.2f), 14));
                yield return new WaitForSeconds(0.6f);
                m_listTextH[m_listTextH.Count - 1].transform.localScale = new Vector2(1, 1);
                m_listTextH[13].transform.localScale = new Vector2(1, 1);
                GameObject obj1 = Instantiate(m_text);
                obj1.name = "222";
                obj1.GetComponent<TextMesh>().text = "=";
                obj1.transform.position = new Vector2(5.65f, -3.39f);
                yield return new WaitForSeconds(0.5f);
                GameObject obj2 = Instantiate(m_listTextH[14].gameObject);
                iTween.MoveTo(obj2, iTween.Hash("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(obj2, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
                m_listTextH.Add(obj2);
                m_listTextH.Add(obj1);
                yield return new WaitForSeconds(0.8f);
                MoveFactor();

                yield return new WaitForSeconds(0.6f);
                m_duringAnimation = true;
                PassTrouble();
            }
            // Failing patterns, checked after both chains in the same call. If position 2 is -10
            // while position 0 is not, CloudPosition(0, 2) is called. If positions 0 and 2 are -10
            // while position 1 is not, CloudPosition(1, 2) is called. Each then waits 1 s and
            // calls Failing; all three at -10 matches neither.
            if (s01 != -10 && s03 == -10)
            {
                CloudPosition(0, 2);
                yield return new WaitForSeconds(1.0f);
                Failing();
            }
            else if (s01 == -10 && s02 != -10 && s03 == -10)
            {
                CloudPosition(1, 2);
                yield return new WaitForSeconds(1.0f);
                Failing();
            }
        }
        else if ((s1 == 2 && s2 == 4) || (s1 == 3))
        {
            // Left-to-right row one from counts 0 and 1 and the first graph value; m_bl5 keeps it
            // to a single run.
            if (s01 == -10 && s02 != -10 && s03 != -10 && m_bl5 == false)
            {
                m_direction.transform.position = new Vector2(-3, -3.1f);
                m_duringAnimation = true;

                m_bl5 = true;
                StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4], new Vector2(-2.48f, -2.8f), 0));
                StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3], new Vector2(-0.79f, -2.8f), 1));
                StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 1], new Vector2(0.88f, -2.8f), 2));
                yield return new WaitForSeconds(0.55f);

                InitTextNumber("=", new Vector2(1.66f, -2.8f));
                m_listTextH[3].transform.localScale = new Vector2(1, 1);
                count = CountNumber(m_listtopiccount[m_currentTest * 4], m_listtopiccount[m_currentTest * 4 + 1],
                    m_listtopicgraph[m_currentTest * 3], count);
                InitTextNumber(count + string.Empty, new Vector2(2.48f, -2.8f));
                yield return new WaitForSeconds(0.1f);
                iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[0].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.6f);
                m_duringAnimation = false;
            }
            // Row two from the second graph value and third count, guarded by m_bl6. Setting
            // enter5 = 50 enables the full-row block that follows.
            if (s01 == -10 && s02 == -10 && s03 != -10 && m_bl6 == false)
            {
                m_direction.transform.position = new Vector2(-3, -2.3f);
                m_duringAnimation = true;
                m_bl6 = true;
                enter5 = 50;
                // Uses the newest entry as row one's result, so the same int.Parse requirement as
                // in the first pattern holds.
                int count4 = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
                GameObject obj = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
                obj.name = "1111";
                m_listTextH.Add(obj);
                iTween.MoveTo(obj, iTween.Hash("x", -2.48f, "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                obj.transform.localScale = new Vector2(1, 1);
                yield return new WaitForSeconds(0.55f);
                StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -2f), 6));
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(0.88f, -2f), 7));
                yield return new WaitForSeconds(0.55f);

                InitTextNumber("=", new Vector2(1.66f, -2f));
                yield return new WaitForSeconds(0.1f);
                iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(0.1f);

                count = CountNumber(count4, m_listtopiccount[m_currentTest * 4 + 2],
                    m_listtopicgraph[m_currentTest * 3 + 1], count);
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -2f), 8));
                yield return new WaitForSeconds(0.1f);
                iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("y", m_listTextH[7].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.6f);
                m_duringAnimation = false;
            }
            // Third row of the left-to-right path. It needs enter5 from the m_bl6 block and has no
            // once-only guard, so each call with all three positions at -10 repeats it.
            if (enter5 == 50 && s01 == -10 && s02 == -10 && s03 == -10)
            {
                m_direction.transform.position = new Vector2(-3, -1.5f);
                m_duringAnimation = true;
                int count4 = int.Parse(m_listTextH[m_listTextH.Count - 1].GetComponent<TextMesh>().text);
                GameObject obj = Instantiate(m_listTextH[m_listTextH.Count - 1].gameObject);
                obj.name = "1111";
                m_listTextH.Add(obj);
                iTween.MoveTo(obj, iTween.Hash("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                obj.transform.localScale = new Vector2(1, 1);
                yield return new WaitForSeconds(0.55f);
                StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -1.2f), 11));
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -1.2f), 12));
                yield return new WaitForSeconds(0.55f);

                InitTextNumber("=", new Vector2(1.66f, -1.2f));
                yield return new WaitForSeconds(0.1f);
                iTween.ScaleTo(m_listTextH[9].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(0.1f);
                count = CountNumber(count4, m_listtopiccount[m_currentTest * 4 + 3],
                    m_listtopicgraph[m_currentTest * 3 + 2], count);
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -1.2f), 14));
                yield return new WaitForSeconds(0.6f);
                m_listTextH[m_listTextH.Count - 1].transform.localScale = new Vector2(1, 1);
                m_listTextH[13].transform.localScale = new Vector2(1, 1);
                GameObject obj1 = Instantiate(m_text);
                obj1.name = "222";
                obj1.GetComponent<TextMesh>().text = "=";
                obj1.transform.position = new Vector2(5.65f, -3.39f);
                yield return new WaitForSeconds(0.5f);
                GameObject obj2 = Instantiate(m_listTextH[14].gameObject);
                iTween.MoveTo(obj2, iTween.Hash("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(obj2, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
                m_listTextH.Add(obj2);
                m_listTextH.Add(obj1);
                yield return new WaitForSeconds(0.8f);
                MoveFactor();

                yield return new WaitForSeconds(0.6f);
                m_duringAnimation = true;
                PassTrouble();
            }
            // Other order, taken when positions 0 and 2 are done but not 1. The right part (counts
            // 2 and 3 with the third graph value) is built at row-two height with last arguments
            // 5, 6 and 7, and entry 8 is scaled. enter6 = 50 enables the combining block.
            if (s01 == -10 && s03 == -10 && s02 != -10 && m_bl7 == false)
            {
                m_direction.transform.position = new Vector2(-3, -2.3f);
                m_duringAnimation = true;
                m_bl7 = true;
                enter6 = 50;
                StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 2], new Vector2(-2.48f, -2f), 5));
                StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 2], new Vector2(-0.79f, -2f), 6));
                StartCoroutine(FactorCountNumber(m_listtopiccount[m_currentTest * 4 + 3], new Vector2(0.88f, -2f), 7));
                yield return new WaitForSeconds(0.55f);

                InitTextNumber("=", new Vector2(1.66f, -2f));
                m_listTextH[8].transform.localScale = new Vector2(1, 1);
                count = CountNumber(m_listtopiccount[m_currentTest * 4 + 2], m_listtopiccount[m_currentTest * 4 + 3],
                    m_listtopicgraph[m_currentTest * 3 + 2], count);
                InitTextNumber(count + string.Empty, new Vector2(2.48f, -2f));
                yield return new WaitForSeconds(0.1f);
                // Aligns the result with the y of entry 5.
                iTween.MoveTo(m_listTextH[m_listTextH.Count - 1].gameObject,
                    iTween.Hash("y", m_listTextH[5].transform.position.y, "time", 0.2f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(m_listTextH[m_listTextH.Count - 1].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.5f);
                m_duringAnimation = false;
            }
            // Final step for that order: the earlier results at entries 4 and 9 are read, copied
            // into row three's left and right columns, and combined with the second graph value.
            if (enter6 == 50 && s01 == -10 && s02 == -10 && s03 == -10)
            {
                m_direction.transform.position = new Vector2(-3, -1.5f);
                m_duringAnimation = true;
                // Both reads use fixed positions 4 and 9, so they rely on the earlier rows having
                // put their results exactly there; int.Parse throws if either text is not an
                // integer.
                int count1 = int.Parse(m_listTextH[4].GetComponent<TextMesh>().text);
                int count4 = int.Parse(m_listTextH[9].GetComponent<TextMesh>().text);
                GameObject obj = Instantiate(m_listTextH[4].gameObject);
                obj.name = "1111";

                iTween.MoveTo(obj, iTween.Hash("x", -2.48f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                obj.transform.localScale = new Vector2(1, 1);
                GameObject obj01 = Instantiate(m_listTextH[9].gameObject);
                obj01.name = "1110";
                iTween.MoveTo(obj01, iTween.Hash("x", 0.88f, "y", -1.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                obj01.transform.localScale = new Vector2(1, 1);
                yield return new WaitForSeconds(0.55f);
                StartCoroutine(FactorCountSymbol(m_listtopicgraph[m_currentTest * 3 + 1], new Vector2(-0.79f, -1.2f), 10));
                yield return new WaitForSeconds(0.1f);

                InitTextNumber("=", new Vector2(1.66f, -1.2f));
                yield return new WaitForSeconds(0.1f);
                iTween.ScaleTo(m_listTextH[11].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.1f);
                // count4, the right part's result, is passed first and count1 second; with entry 4
                // reading 3 and entry 9 reading 5, the call is CountNumber(5, 3, graph, 0).
                count = CountNumber(count4, count1, m_listtopicgraph[m_currentTest * 3 + 1], count);

                yield return new WaitForSeconds(0.1f);
                // The result uses last argument 12. After 0.6 s, entry 12 is the one copied to the
                // right side.
                StartCoroutine(FactorCountNumber(count, new Vector2(2.48f, -1.2f), 12));
                yield return new WaitForSeconds(0.6f);
                GameObject obj1 = Instantiate(m_text);
                obj1.name = "222";
                obj1.GetComponent<TextMesh>().text = "=";
                obj1.transform.position = new Vector2(5.65f, -3.39f);
                yield return new WaitForSeconds(0.1f);
                GameObject obj2 = Instantiate(m_listTextH[12].gameObject);
                iTween.MoveTo(obj2, iTween.Hash("x", 6.97f, "y", -3.39f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(obj2, iTween.Hash("x", 2.5f, "y", 2.5f, "time", 0.45f, "easetype", iTween.EaseType.linear));
                // The two operand copies are appended only now, after entries 11 and 12 were read,
                // so those positions don't shift; the large copy and "=" follow them.
                m_listTextH.Add(obj);
                m_listTextH.Add(obj01);
                m_listTextH.Add(obj2);
                m_listTextH.Add(obj1);
                yield return new WaitForSeconds(0.8f);
                MoveFactor();
                yield return new WaitForSeconds(0.65f);
                m_duringAnimation = true;
                PassTrouble();
            }
            // Failing patterns for the second pattern. Only position 1 at -10 calls
            // CloudPosition(0, 1), and only position 2 at -10 calls CloudPosition(0, 2). Each then
            // waits 1 s and calls Failing.
            if (s01 != -10 && s02 == -10 && s03 != -10)
            {
                CloudPosition(0, 1);
                yield return new WaitForSeconds(1.0f);
                Failing();
            }
            else if (s01 != -10 && s02 != -10 && s03 == -10)
            {
                CloudPosition(0, 2);
                yield return new WaitForSeconds(1.0f);
                Failing();
            }
        }
    }
}
