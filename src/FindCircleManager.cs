/*
 * Plays out the result of dropping pieces onto a car in one test. MoveGraph reads how many pieces
 * the current test uses, moves each dropped piece in m_listObjDown onto a child slot of the first
 * car in m_listcar, and then picks success or failure from the pieces' GameObject names. In every
 * success path GG1 ends on child 3 and GG2 on child 1. A correct fit hides the dropped sprites,
 * calls TurnOffEmpty, shows the car's own child sprites, drives every car to x = 30 and then calls
 * PassTrouble. A wrong fit starts the Fail coroutine once or twice and then calls Failing after a
 * pause, while counts of three or more are handed to TwoCar. The waits are longer than the 0.8 s
 * iTween moves, so sprites are swapped only after the motion ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class FindCircleManager : SectionManager
{
    /// <summary>
    /// This is a coroutine, so it must be started with StartCoroutine. Every step below is spaced
    /// out by WaitForSeconds yields, and m_listObjDown and m_listcar are read again each time it
    /// resumes.
    /// </summary>
    IEnumerator MoveGraph()
    {
        // A short pause before any animation starts.
        yield return new WaitForSeconds(0.1f);
        // Counts below 3 are handled in this branch. Any such count other than 1, including 2,
        // takes the two-piece branch, which reads entries 0 and 1 of m_listObjDown.
        if (m_listwheelCount[m_currentTest] < 3)
        {
            // One-piece test: only entry 0 is moved and judged.
            if (m_listwheelCount[m_currentTest] == 1)
            {
                //canh to se tu an
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                // The piece moves to the world x and y of the first car's child 3 in 0.8 s, while
                // the RotateTo above levels it to zero rotation in 0.5 s. Only x and y are given
                // in the hash.
                iTween.MoveTo(m_listObjDown[0].gameObject,
                              iTween.Hash(
                                 "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                 "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                             "time", 0.8f, "easetype", iTween.EaseType.linear));
                // 0.85 s is longer than the 0.8 s move, so the name check and sprite swap below
                // happen with the piece already at rest on the slot.
                yield return new WaitForSeconds(0.85f);
                // Only a piece named GG1 counts as correct on child 3; any other name takes the
                // failure path.
                if (m_listObjDown[0].name == "GG1")
                {

                    // Every dropped piece is hidden, not only entry 0, so none stays drawn over
                    // the car.
                    for (int i = 0; i < m_listObjDown.Count; i++)
                    {
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    TurnOffEmpty();

                    // The car's own child 3 sprite is shown where the piece landed. Because it is
                    // a child of the car, it moves with the car when the car drives off.
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // Child 4 is shown 0.2 s after the slot sprite.
                    yield return new WaitForSeconds(0.2f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Every car in m_listcar drives off, not only the one that was built, and each
                    // departure is 0.1 s after the previous one.
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        // The move targets x = 30 at speed 4 units per second, so each car's
                        // travel time depends on where it starts. For example, a car at x = 18
                        // takes (30 − 18) / 4 = 3 s.
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                    }
                    // This is a fixed 3 s wait before PassTrouble and does not check whether the
                    // cars have reached x = 30.
                    yield return new WaitForSeconds(3f);
                    PassTrouble();
                }
                else
                {
                    // Fail(0, 2) runs as its own coroutine alongside this one. The second argument
                    // is 2 wherever the wrong piece sits on child 3, as it does here.
                    StartCoroutine(Fail(0, 2));
                    // Failing is called 2 s after Fail starts, so the two always begin in that
                    // order.
                    yield return new WaitForSeconds(2f);
                    Failing();
                }

            }
            else
            {


                // Two-piece test. The four checks on entry 0's name are separate ifs, not
                // else-ifs. A name equals at most one of GG1, GG2, GC1 and GC2, so at most one
                // block matches. If entry 0 has none of these names, nothing more runs and the
                // coroutine ends with neither PassTrouble nor Failing.
                if (m_listObjDown[0].name == "GG1")
                {
                    //canh to se tu an
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 is GG1, so it goes to its own slot, child 3, before entry 1 is
                    // examined.
                    iTween.MoveTo(m_listObjDown[0].gameObject,
                                  iTween.Hash(
                                      "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                      "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                    // Only 0.1 s: entry 1 starts moving while entry 0 is still moving, so the two
                    // animations overlap.
                    yield return new WaitForSeconds(0.1f);
                    // GG1 followed by GG2 fills both slots correctly. If entry 1 is neither GG2
                    // nor a GC piece, for example a second GG1, this block ends without a pass or
                    // a fail.
                    if (m_listObjDown[1].name == "GG2")
                    {
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        // GG2 goes to child 1, its slot in the correct layout.
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(1).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(1).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        // 1 s covers both moves: entry 1 started 0.1 s after entry 0, so both have
                        // finished 0.9 s after entry 0 started.
                        yield return new WaitForSeconds(1f);
                        // This is the same success sequence as the one-piece case, except that
                        // both the child 1 and child 3 sprites are shown.
                        for (int i = 0; i < m_listObjDown.Count; i++)
                        {
                            m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                        }
                        TurnOffEmpty();

                        m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        yield return new WaitForSeconds(0.2f);
                        m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                        for (int i = 0; i < m_listcar.Count; i++)
                        {
                            iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.linear));
                            yield return new WaitForSeconds(0.1f);
                        }
                        yield return new WaitForSeconds(3f);
                        PassTrouble();
                    }
                    else if (m_listObjDown[1].name == "GC1" || m_listObjDown[1].name == "GC2")
                    {
                        //canh to se tu an
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        // The GC piece is still placed on child 1, the slot GG2 would take, before
                        // the failure plays.
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(1).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(1).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        // Waits until both overlapping moves have finished.
                        yield return new WaitForSeconds(1f);
                        // Only entry 0, the correct GG1, is replaced by the car's child 3 sprite.
                        // The GC piece on child 1 stays visible as the wrong one.
                        m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                        m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                        yield return new WaitForSeconds(0.2f);
                        // The wrong piece is on child 1, so the second argument is 0.
                        StartCoroutine(Fail(0, 0));
                        // Failing follows after 1 s here, compared with 2 s in the one-piece case.
                        yield return new WaitForSeconds(1f);
                        Failing();
                    }
                }


                // This mirrors the GG1 block with the slots swapped: GG2 first goes to child 1,
                // its own slot.
                if (m_listObjDown[0].name == "GG2")
                {
                    //canh to se tu an
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[0].gameObject,
                                  iTween.Hash(
                                      "x", m_listcar[0].transform.GetChild(1).transform.position.x,
                                      "y", m_listcar[0].transform.GetChild(1).transform.position.y,
                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    // GG2 followed by GG1 is also a correct fit, so the order in which the two
                    // were dropped does not matter.
                    if (m_listObjDown[1].name == "GG1")
                    {
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(1f);
                        for (int i = 0; i < m_listObjDown.Count; i++)
                        {
                            m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                        }
                        TurnOffEmpty();

                        // Both slot sprites are shown, then child 4, then the same drive-off and
                        // PassTrouble as the other success paths.
                        m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        yield return new WaitForSeconds(0.2f);
                        m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                        for (int i = 0; i < m_listcar.Count; i++)
                        {
                            iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.linear));
                            yield return new WaitForSeconds(0.1f);
                        }
                        yield return new WaitForSeconds(3f);
                        PassTrouble();
                    }
                    else if (m_listObjDown[1].name == "GC1" || m_listObjDown[1].name == "GC2")
                    {
                        //canh to se tu an
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        // The wrong GC piece takes child 3, the slot GG1 fills in a correct fit.
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(1f);
                        // Only the correct GG2 is replaced by the car's child 1 sprite, and the GC
                        // piece stays visible.
                        m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                        m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                        yield return new WaitForSeconds(0.2f);
                        // The wrong piece is on child 3, so the second argument is 2.
                        StartCoroutine(Fail(0, 2));
                        yield return new WaitForSeconds(1f);
                        Failing();
                    }
                }

                // Entry 0 is GC1, so every path in this block fails. Entry 0 has no fixed slot and
                // goes to whichever slot entry 1 leaves free.
                if (m_listObjDown[0].name == "GC1")
                {
                    // GG1 as entry 1 takes its own slot, child 3, so GC1 is sent to child 1.
                    if (m_listObjDown[1].name == "GG1")
                    {
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        // Entry 0 starts 0.1 s after entry 1, so the two moves overlap.
                        yield return new WaitForSeconds(0.1f);
                        //canh to se tu an
                        iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[0].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(1).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(1).transform.position.y,
                                          "time", 0.8f, "easetype", iTween.EaseType.linear));
                        // The pauses add up to 0.1 + 0.85 = 0.95 s after entry 1 started, and both
                        // moves ended by 0.9 s.
                        yield return new WaitForSeconds(0.85f);
                        // The correct GG1 is replaced by the car's child 3 sprite, and GC1 stays
                        // where it is on child 1.
                        m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                        m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                        yield return new WaitForSeconds(1f);

                        // The wrong piece is on child 1, so the call is Fail(0, 0). Unlike the
                        // GG-first failure paths, child 4 is not shown here.
                        StartCoroutine(Fail(0, 0));
                    }
                    else if (m_listObjDown[1].name == "GG2")
                    {
                        // GG2 as entry 1 takes child 1, so GC1 is sent to child 3.
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(1).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(1).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                        //canh to se tu an
                        iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[0].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                          "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.85f);
                        // GG2 is replaced by the car's child 1 sprite.
                        m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                        m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        yield return new WaitForSeconds(1f);

                        // The wrong piece is on child 3, so the second argument is 2.
                        StartCoroutine(Fail(0, 2));

                    }
                    else if (m_listObjDown[1].name == "GC2")
                    {
                        // Both pieces are GC: entry 1 goes to child 3 and entry 0 to child 1, so
                        // both slots hold wrong pieces.
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                        //canh to se tu an
                        iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[0].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(1).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(1).transform.position.y,
                                          "time", 0.8f, "easetype", iTween.EaseType.linear));
                        // No sprite is swapped here, because neither piece is correct.
                        yield return new WaitForSeconds(1f);
                        // Both slots are wrong, so Fail is started twice, with 2 for child 3 and
                        // with 0 for child 1, and the two coroutines run side by side.
                        StartCoroutine(Fail(0, 2));
                        StartCoroutine(Fail(0, 0));
                    }
                    // Every GC1-first path reaches this point. That includes an entry 1 matching
                    // none of the three names, which arrives with no piece moved and no Fail
                    // started. Failing is called 2 s later.
                    yield return new WaitForSeconds(2f);
                    Failing();
                }

                // Same pattern as the GC1 block with GC2 in front, but the last pause before
                // Failing is 1 s instead of 2 s.
                if (m_listObjDown[0].name == "GC2")
                {
                    if (m_listObjDown[1].name == "GG1")
                    {
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                        //canh to se tu an
                        iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        // GC2 goes to child 1, leaving child 3 for GG1.
                        iTween.MoveTo(m_listObjDown[0].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(1).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(1).transform.position.y,
                                          "time", 0.8f, "easetype", iTween.EaseType.linear));
                        // The pauses add up to 0.95 s, which is after the later move ends at 0.9
                        // s.
                        yield return new WaitForSeconds(0.85f);
                        m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                        m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                        yield return new WaitForSeconds(1f);

                        StartCoroutine(Fail(0, 0));
                    }
                    else if (m_listObjDown[1].name == "GG2")
                    {
                        // With GG2 second, entry 0 (GC2) is moved first, to child 3, and GG2
                        // follows to child 1 0.1 s later. The order is reversed, but the pieces
                        // end in the same slots as in the GC1 + GG2 case.
                        iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[0].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                        //canh to se tu an
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(1).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(1).transform.position.y,
                                          "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.85f);
                        // GG2 is entry 1 here, so entry 1 is the sprite hidden and child 1 is the
                        // car sprite shown.
                        m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                        m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        yield return new WaitForSeconds(1f);
                        // The wrong piece is on child 3, so the second argument is 2.
                        StartCoroutine(Fail(0, 2));
                    }
                    else if (m_listObjDown[1].name == "GC1")
                    {
                        // Two wrong pieces: GC1 goes to child 3 and GC2 to child 1.
                        iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[1].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(3).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                                                      "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                        //canh to se tu an
                        iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listObjDown[0].gameObject,
                                      iTween.Hash(
                                          "x", m_listcar[0].transform.GetChild(1).transform.position.x,
                                          "y", m_listcar[0].transform.GetChild(1).transform.position.y,
                                          "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(1f);
                        // One Fail is started for each wrong slot, as in the GC1 + GC2 case.
                        StartCoroutine(Fail(0, 2));
                        StartCoroutine(Fail(0, 0));
                    }
                    // Every GC2-first path reaches this point, including an unmatched entry 1,
                    // which arrives here without any movement or Fail call.
                    yield return new WaitForSeconds(1f);
                    Failing();
                }
            }
        }//end test
        else
        {
            // Three or more pieces: this only starts TwoCar and ends without waiting for it, so
            // TwoCar runs on its own afterwards.
            StartCoroutine(TwoCar());
        }
    }
}
