/*
 * Runs a timed animation that places three picked objects onto two cars and then reports a pass or
 * a fail. TwoCar reads the names of m_listObjDown[0], [1] and [2] in that order. A GG1 object is
 * always sent to m_listcar[0] child 3, GG2 to m_listcar[0] child 1 and GG3 to m_listcar[1] child
 * 3, while a GC1 or GC2 object goes to whichever of those three slots is still free once the other
 * names are known. Only an order made of GG1, GG2 and GG3 reaches PassTrouble; each handled order
 * that contains a GC name starts Fail once for every slot holding a GC object and ends in Failing.
 * Between steps the coroutine yields on WaitForSeconds, so the staggered iTween tweens play while
 * it waits, and the shared lists m_listObjDown and m_listcar are only read here, never resized.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class FindCircleManager : SectionManager
{
    /// <summary>
    /// Branches first on the name of m_listObjDown[0], then on [1], then on [2]. The outer tests
    /// are separate ifs, so after a branch finishes with PassTrouble or Failing the remaining tests
    /// still run against the list. A repeated or unknown name stops the chain partway: GG1, GG2,
    /// GG2 flies the first two objects and then matches no test on [2], so neither PassTrouble nor
    /// Failing is reached. Indices 0 to 2 of m_listObjDown, indices 0 to 1 of m_listcar and
    /// children 0 to 4 of each car must exist, and each touched object needs a SpriteRenderer, or
    /// the indexer, GetChild or the null renderer throws.
    /// </summary>
    IEnumerator TwoCar()
    {
        // Entry 0 is read through .transform.name and the others through .name; on a Unity
        // component both return the name of its GameObject, so the same value is compared. With
        // GG1 first, [0] is flown to m_listcar[0] child 3 inside each inner branch, as soon as [1]
        // names a handled partner.
        if (m_listObjDown[0].transform.name == "GG1")
        {
            // GG1 then GG2 fills both slots of m_listcar[0], so the only slot left for the third
            // object is m_listcar[1] child 3. Both are flown before [2] is read because their
            // targets never depend on the third name.
            if (m_listObjDown[1].name == "GG2")
            {
                // Each placed object is rotated back to zero on all three axes over 0.5 s while
                // the MoveTo started in the same frame carries it over 0.8 s. MoveTo gets only x
                // and y, so the object keeps its z. The target is the slot's world position read
                // at the moment of the call, which is why every flight is started before any car
                // is moved.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                // The 0.1 s gaps stagger the flights: the first object leaves at 0 s, the second
                // at 0.1 s and the third at 0.2 s, so with 0.8 s flights the last one lands at 1.0
                // s.
                yield return new WaitForSeconds(.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG3 completes the set: every slot receives its matching object, which is the
                // case that leads to PassTrouble rather than Failing.
                if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 is flown to m_listcar[1] child 3, the slot it is sent to in every branch
                    // of this coroutine.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    // The third flight started at 0.2 s, so this wait ends at 2.9 s; the flight
                    // itself ended at 1.0 s, leaving the pieces resting on their slots for 1.9 s
                    // before the swap below.
                    yield return new WaitForSeconds(2.7f);

                    // The loop runs to Count, so every entry of m_listObjDown is hidden, not only
                    // the three that were flown. The cars are moved below but these objects never
                    // are, so their look is handed over to the cars' own child sprites before the
                    // cars leave.
                    for (int i = 0; i < m_listObjDown.Count; i++)
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    // TurnOffEmpty is called only on the success paths, after the picked objects
                    // are hidden and before the slot sprites are switched on.
                    TurnOffEmpty();
                    // Children 3 and 1 of m_listcar[0] and child 3 of m_listcar[1] are the very
                    // slots the objects were flown to, so turning their renderers on makes the
                    // pieces appear as parts of the cars in the same spot.
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // The 0.2 s pause splits the slot sprites from m_listcar[0] child 4, so the
                    // two visual changes show up one after the other.
                    yield return new WaitForSeconds(.2f);
                    // Child 4 of m_listcar[0] is shown here and on many fail paths too, but it is
                    // never a flight target; only children 3 and 1 of m_listcar[0] and child 3 of
                    // m_listcar[1] receive objects.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Every car in m_listcar is sent toward x = 30 at speed 4, 0.1 s apart. With
                    // speed instead of time, iTween sets the duration to distance divided by
                    // speed, so a car starting at x = 2 needs 28 / 4 = 7 s.
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.easeInOutExpo));
                        yield return new WaitForSeconds(.1f);
                    }
                    // With two cars the loop adds 0.2 s, so PassTrouble runs 2.9 + 0.2 + 0.2 + 3 =
                    // 6.3 s after TwoCar starts. A car whose trip needs more than about 3.1 s,
                    // that is one more than 12.4 units from x = 30 at speed 4, has not arrived by
                    // then.
                    yield return new WaitForSeconds(3f);
                    // PassTrouble is reached only when the three names are GG1, GG2 and GG3 in
                    // some order; GG1, GG2, GG3 is one of the six such orders handled below.
                    PassTrouble();
                }
                // A GC name third can only take the slot left after GG1 and GG2, m_listcar[1]
                // child 3. This test is a plain if after the GG3 test, but the two can't both
                // match the same name.
                if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // The GC object is flown to m_listcar[1] child 3 exactly as GG3 would be, so
                    // the mistake only shows once the shared 2.7 s wait is over.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only the two objects that reached their own slots are hidden and replaced by
                    // slot sprites; the GC object stays visible on m_listcar[1] child 3, and
                    // TurnOffEmpty is not called on any fail path.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    // Child 4 of m_listcar[0] is shown at once here, without the 0.2 s pause used
                    // on the success path.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail is started as its own coroutine, so its timing overlaps this one.
                    // Across all branches the arguments follow the slot that got a GC object: (1,
                    // 2) for m_listcar[1] child 3, (0, 0) for m_listcar[0] child 1 and (0, 2) for
                    // m_listcar[0] child 3.
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // m_listcar[0] holds both of its right pieces, so it is the car that hides
                    // children 0 and 2 and slides to x = -1.1 over 0.3 s; m_listcar[1], carrying
                    // the GC object, stays where it is.
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", iTween.EaseType.easeInOutExpo));
                    // Failing is called 2.9 + 0.5 + 1 = 4.4 s after TwoCar starts; the 0.3 s move
                    // of m_listcar[0], begun at 3.4 s, ended at 3.7 s.
                    yield return new WaitForSeconds(1);
                    Failing();

                }
            }
            // GG1 then GG3 fills m_listcar[0] child 3 and m_listcar[1] child 3, leaving
            // m_listcar[0] child 1 for the third object, which GG2 or a GC name will take.
            if (m_listObjDown[1].name == "GG3")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                // The second object here goes to m_listcar[1] child 3, not m_listcar[0] child 1 as
                // in the GG1, GG2 branch; the target follows the name, never the list position.
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);

                // GG1, GG3, GG2 is another success order; the steps after the flight match the
                // GG1, GG2, GG3 branch, including the 6.3 s timeline to PassTrouble.
                if (m_listObjDown[2].name == "GG2")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // As on every success path, the whole list is hidden before the slot sprites
                    // of both cars take over the picture.
                    for (int i = 0; i < m_listObjDown.Count; i++)
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    TurnOffEmpty();
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(.2f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.easeInOutExpo));
                        yield return new WaitForSeconds(.1f);
                    }
                    yield return new WaitForSeconds(3f);
                    PassTrouble();
                }
                // A GC object third lands on m_listcar[0] child 1, so here the car holding the
                // wrong piece is m_listcar[0], the opposite of the GG1, GG2 case above.
                if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // GG1 and GG3 are replaced by the sprites at m_listcar[0] child 3 and
                    // m_listcar[1] child 3; the GC object stays visible on m_listcar[0] child 1.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // (0, 0) is the pair used in every branch where m_listcar[0] child 1 holds a
                    // GC object.
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    // This time m_listcar[1], whose only slot is right, hides children 0 and 2,
                    // shows child 4 and heads for x = 30 at speed 4, while m_listcar[0] keeps the
                    // wrong piece.
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    // Failing runs 4.4 s after the start; the departing car started at 3.4 s, so
                    // if its trip needs more than 1 s, more than 4 units at speed 4, it is still
                    // moving then.
                    Failing();

                }
            }
            // With GC1 second, the slot for the GC1 object is unknown until [2] is read, so only
            // GG1 is flown now and the GC1 object is held back; each inner branch then flies [1]
            // and [2] into the two free slots.
            if (m_listObjDown[1].name == "GC1")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG1, GC1, GG2: GG2 takes m_listcar[0] child 1, so the held-back GC1 object gets
                // the last free slot, m_listcar[1] child 3. The GG object leaves first and the GC
                // object 0.1 s later.
                if (m_listObjDown[2].name == "GG2")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    // The flights started at 0, 0.1 and 0.2 s, as on the other paths, so this wait
                    // also ends at 2.9 s.
                    yield return new WaitForSeconds(2.7f);
                    // [0] and [2] are hidden because they hold GG1 and GG2; [1], the GC1 object,
                    // is left in view on m_listcar[1] child 3.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    // The result matches the GG1, GG2, GC branch: m_listcar[0] has both right
                    // pieces and is moved to x = -1.1, while m_listcar[1] keeps the GC1 object.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                // GG1, GC1, GG3: the free slots are m_listcar[0] child 1 and m_listcar[1] child 3;
                // GG3 claims the latter, so the GC1 object goes to m_listcar[0] child 1. Here [1]
                // is flown before [2], the reverse of the GG2 branch above, but the two still
                // leave 0.1 s apart.
                if (m_listObjDown[2].name == "GG3")
                {
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // [0] and [2] hold GG1 and GG3 and are swapped for slot sprites; [1] stays
                    // visible on m_listcar[0] child 1, the slot paired with Fail(0, 0) in every
                    // branch.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    // m_listcar[1] carries only GG3, which is right, so it is the car sent toward
                    // x = 30.
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                // GG1, GC1, GC2: only GG1 is right. The GC1 object is flown to m_listcar[0] child
                // 1 and the GC2 object to m_listcar[1] child 3.
                if (m_listObjDown[2].name == "GC2")
                {
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only [0], the GG1 object, is hidden and only m_listcar[0] child 3 is shown;
                    // both GC objects stay in sight, and child 4 of m_listcar[0] is not touched on
                    // this path.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // One Fail coroutine starts for each slot holding a GC object, both in the
                    // same frame, and no car moves because neither car has all its slots right.
                    StartCoroutine(Fail(0, 0));
                    StartCoroutine(Fail(1, 2));
                    // Failing follows at 2.9 + 1 = 3.9 s, half a second sooner than on the one-GC
                    // paths because no car is sent away.
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GC2 second works like GC1 second: the GC2 object waits until [2] shows which slot is
            // left. Here [2] = GC1 is the GC name handled, since GC2 would repeat.
            if (m_listObjDown[1].name == "GC2")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG1, GC2, GG2 runs the same steps as GG1, GC1, GG2; only the name of the
                // held-back object differs, and it ends on m_listcar[1] child 3.
                if (m_listObjDown[2].name == "GG2")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    // m_listcar[0] has GG1 and GG2 in place, so it is the car that hides children
                    // 0 and 2 and slides to x = -1.1 over 0.3 s.
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                // GG1, GC2, GG3: GG3 claims m_listcar[1] child 3, so the GC2 object is flown to
                // m_listcar[0] child 1, the slot paired with Fail(0, 0).
                if (m_listObjDown[2].name == "GG3")
                {
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    // With its single slot right, m_listcar[1] leaves toward x = 30 while the
                    // wrong piece stays on m_listcar[0].
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                // GG1, GC2, GC1: the GC2 object in [1] is flown to m_listcar[0] child 1 and the
                // GC1 object in [2] to m_listcar[1] child 3.
                if (m_listObjDown[2].name == "GC1")
                {
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 0) and Fail(1, 2) cover the two wrong slots; the order of the two
                    // StartCoroutine calls only decides which one begins first within the frame.
                    StartCoroutine(Fail(0, 0));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
        }
        // GG2 in first place always goes to m_listcar[0] child 1. The tests on [2] in this block
        // use else-if while those on [1] are plain ifs, but a name can match only one test, so the
        // path taken is the same either way.
        if (m_listObjDown[0].transform.name == "GG2")
        {
            // GG2, GG1 fills both slots of m_listcar[0], leaving m_listcar[1] child 3 for [2].
            if (m_listObjDown[1].name == "GG1")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                // [0] holds GG2, so it is flown to m_listcar[0] child 1 rather than child 3 as in
                // the GG1 block; [1], holding GG1, follows to child 3 0.1 s later.
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);

                // GG2, GG1, GG3 is another success order: the third flight lands at 1.0 s and the
                // same 6.3 s timeline to PassTrouble follows.
                if (m_listObjDown[2].name == "GG3")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // The hide loop walks all of m_listObjDown, so entries beyond index 2, which
                    // this coroutine never flies, are hidden as well.
                    for (int i = 0; i < m_listObjDown.Count; i++)
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    TurnOffEmpty();
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(.2f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.easeInOutExpo));
                        yield return new WaitForSeconds(.1f);
                    }
                    yield return new WaitForSeconds(3f);
                    PassTrouble();
                }
                else if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // With GC1 or GC2 third, the piece goes to m_listcar[1] child 3 as in the GG1,
                    // GG2 branch, and the later steps match it: Fail(1, 2), then m_listcar[0]
                    // moves to x = -1.1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();

                }
            }
            // GG2, GG3 fills m_listcar[0] child 1 and m_listcar[1] child 3, leaving m_listcar[0]
            // child 3 for the third object.
            if (m_listObjDown[1].name == "GG3")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG2, GG3, GG1 completes the set; GG1 is flown last to m_listcar[0] child 3 and
                // lands at 1.0 s.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    for (int i = 0; i < m_listObjDown.Count; i++)
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    TurnOffEmpty();
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(.2f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.easeInOutExpo));
                        yield return new WaitForSeconds(.1f);
                    }
                    yield return new WaitForSeconds(3f);
                    PassTrouble();
                }
                else if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // A GC object third is flown to m_listcar[0] child 3, the only free slot,
                    // which every branch pairs with Fail(0, 2).
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // GG2 and GG3 are hidden and replaced by m_listcar[0] child 1 and m_listcar[1]
                    // child 3; m_listcar[0] now holds one right piece and one wrong one.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    // m_listcar[1], the only car whose slots are all right, drives toward x = 30
                    // while m_listcar[0] stays.
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GG2, GC1: the GC1 object's slot depends on [2], so only GG2 is flown now. The three
            // inner tests are chained with else-if, so once one matches the others are skipped.
            if (m_listObjDown[1].name == "GC1")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG2, GC1, GG1: GG1 claims m_listcar[0] child 3, so the GC1 object goes to
                // m_listcar[1] child 3, which pairs with Fail(1, 2).
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Hiding [0] and [2] removes GG2 and GG1, whose places are taken by the
                    // sprites of m_listcar[0] children 1 and 3; the GC1 object remains on
                    // m_listcar[1].
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    // m_listcar[0] is full and right, so it is the one moved to x = -1.1; the move
                    // ends 0.3 s after the call, well before Failing at 4.4 s.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 2) marks the GC1 object on m_listcar[0] child 3; m_listcar[1], right
                    // with GG3, leaves after the 0.5 s pause.
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only GG2 is hidden; m_listcar[0] child 1 and child 4 are shown, and both GC
                    // objects stay visible on their slots.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Neither car has every slot right, so no car moves and Failing follows one
                    // second later, 3.9 s after the start.
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GG2, GC2 mirrors GG2, GC1: the GC2 object waits for [2], and GC1 is the only GC name
            // that can follow it here.
            if (m_listObjDown[1].name == "GC2")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                // This call and several below are wrapped over lines but pass the same hash keys
                // and values as the one-line calls.
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
                    m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG2, GC2, GG1: the GC2 object goes to m_listcar[1] child 3 and m_listcar[0] ends
                // with both right pieces, the same result as GG2, GC1, GG1.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject,
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject,
                        iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f,
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();

                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GG2, GC2, GG3: the GC2 object is flown to m_listcar[0] child 3 first, then
                    // GG3 to m_listcar[1] child 3 0.1 s later.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, 
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                        "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    // As in every case where m_listcar[1] is right and m_listcar[0] is not,
                    // m_listcar[1] hides children 0 and 2, shows child 4 and heads for x = 30.
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // GG2, GC2, GC1: the GC2 object takes m_listcar[0] child 3 and the GC1 object
                    // m_listcar[1] child 3.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // The two Fail calls start here in the order (1, 2) then (0, 2), the reverse
                    // of the GG2, GC1, GC2 branch, though the same two slots are wrong in both.
                    StartCoroutine(Fail(1, 2));
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
        }
        // GG3 in first place always goes to m_listcar[1] child 3, so in this block m_listcar[1] is
        // filled first and the other two objects head for m_listcar[0].
        if (m_listObjDown[0].transform.name == "GG3")
        {
            // GG3, GG1 leaves m_listcar[0] child 1 free for [2].
            if (m_listObjDown[1].name == "GG1")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                // GG3 is flown to m_listcar[1] child 3 and GG1 to m_listcar[0] child 3 0.1 s
                // later.
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG3, GG1, GG2 completes the set with GG2 landing on m_listcar[0] child 1.
                if (m_listObjDown[2].name == "GG2")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    for (int i = 0; i < m_listObjDown.Count; i++)
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    TurnOffEmpty();
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(.2f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Cars start in list order, m_listcar[0] first; the 0.1 s wait inside the loop
                    // makes the last car start (Count − 1) × 0.1 s after the first, 0.1 s with two
                    // cars.
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.easeInOutExpo));
                        yield return new WaitForSeconds(.1f);
                    }
                    yield return new WaitForSeconds(3f);
                    PassTrouble();
                }
                else if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // A GC object third is flown to m_listcar[0] child 1, so Fail(0, 0) follows
                    // and m_listcar[1], holding only GG3, is the car that leaves.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Failing runs at 4.4 s whether or not the car has reached x = 30, because its
                    // trip length depends on the distance left at speed 4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GG3, GG2 leaves m_listcar[0] child 3 free for [2].
            if (m_listObjDown[1].name == "GG2")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y",
                    m_listcar[1].transform.GetChild(3).transform.position.y,"time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype",
                    iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject,
                    iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
                    m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f,
                    "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG3, GG2, GG1 is the last of the six success orders, with GG1 flown last to
                // m_listcar[0] child 3.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    for (int i = 0; i < m_listObjDown.Count; i++)
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    TurnOffEmpty();
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(.2f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", 
                            iTween.EaseType.easeInOutExpo));
                        yield return new WaitForSeconds(.1f);
                    }
                    yield return new WaitForSeconds(3f);
                    // Every success branch has the same waits, so PassTrouble is reached 6.3 s
                    // after the start when m_listcar holds two cars.
                    PassTrouble();
                }
                else if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // A GC object third here goes to m_listcar[0] child 3, which pairs with
                    // Fail(0, 2).
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject,
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f,
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    // m_listcar[1] holds the right GG3 and drives off to x = 30; m_listcar[0]
                    // keeps GG2 and the GC object.
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();

                }
            }
            // GG3, GC1: the GC1 object is held back until [2] is read, and only GG3 is flown now.
            if (m_listObjDown[1].name == "GC1")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                    iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                    m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG3, GC1, GG1: GG1 takes m_listcar[0] child 3, leaving m_listcar[0] child 1 for
                // the GC1 object, so Fail(0, 0) follows.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject,
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // GG3 and GG1 are hidden and their slot sprites shown; the GC1 object stays on
                    // m_listcar[0] child 1.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();

                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GG3, GC1, GG2: GG2 takes m_listcar[0] child 1, so the GC1 object is flown
                    // first to m_listcar[0] child 3 and GG2 follows 0.1 s later.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",m_listcar[0].transform.GetChild(3).transform.position.y,
                        "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 2) marks the GC1 object on m_listcar[0] child 3; m_listcar[1], right
                    // with GG3, is sent away just after.
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();

                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    // GG3, GC1, GC2: both free slots are on m_listcar[0]; the GC1 object takes
                    // child 3 and the GC2 object child 1.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only GG3 is hidden and m_listcar[1] child 3 shown, so m_listcar[1] has its
                    // slot right while m_listcar[0] holds two GC objects.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Unlike the two-GC branches where GG1 or GG2 is the only right piece, this
                    // one still sends m_listcar[1] toward x = 30 after 0.5 s, because its only
                    // slot is right; Failing then runs at 4.4 s instead of 3.9 s.
                    StartCoroutine(Fail(0, 0));
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GG3, GC2 mirrors GG3, GC1, with the GC2 object held back until [2] is known.
            if (m_listObjDown[1].name == "GC2")
            {
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y",
                    m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GG3, GC2, GG1: GG1 is flown to m_listcar[0] child 3, then the GC2 object to
                // child 1.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject,
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject,
                        iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f,
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // (0, 0) because the GC2 object sits on m_listcar[0] child 1.
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();

                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GG3, GC2, GG2: the GC2 object goes to m_listcar[0] child 3 and GG2 to child
                    // 1, which gives Fail(0, 2).
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, 
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y,
                        "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // GG3, GC2, GC1: the GC2 object goes to m_listcar[0] child 1 and the GC1
                    // object to child 3, the same two slots as in GG3, GC1, GC2 with the names
                    // swapped.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 2) and Fail(0, 0) both point at m_listcar[0], and m_listcar[1], with
                    // GG3 on its slot, leaves after 0.5 s.
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
        }
        // GC1 in first place can't be placed until the later names are known, so in this block [0]
        // is flown only after every GG object in the list.
        if (m_listObjDown[0].transform.name == "GC1")
        {
            // GC1, GG1: GG1 is flown to m_listcar[0] child 3 at once because its slot never
            // depends on the other names.
            if (m_listObjDown[1].name == "GG1")
            {
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                    iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, 
                    "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, 
                    "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GC1, GG1, GG2: GG2 takes m_listcar[0] child 1, leaving m_listcar[1] child 3 for
                // the GC1 object, which leaves 0.1 s after GG2.
                if (m_listObjDown[2].name == "GG2")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject,
                        iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    // The three flights started at 0, 0.1 and 0.2 s, as elsewhere, so the same 2.9
                    // s passes before the swap.
                    yield return new WaitForSeconds(2.7f);
                    // Here [1] and [2] are the right pieces and are hidden, while [0], the GC1
                    // object, stays in view; in the GG-first blocks it was [0] that got hidden.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // m_listcar[0] has GG1 and GG2 in place and is moved to x = -1.1, as in every
                    // branch where Fail(1, 2) is the only Fail call.
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GC1, GG1, GG3: GG3 is flown to m_listcar[1] child 3, then the GC1 object to
                    // m_listcar[0] child 1, the only slot left.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, 
                        iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[1].transform.GetChild(3).transform.position.y,
                        "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, 
                        iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", 
                        m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f,
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 0) matches the GC1 object on m_listcar[0] child 1; m_listcar[1],
                    // right with GG3, is the car sent away.
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    // GC1, GG1, GC2: the GC2 object is flown to m_listcar[1] child 3 and then the
                    // GC1 object to m_listcar[0] child 1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only [1], the GG1 object, is hidden; m_listcar[0] children 3 and 4 are shown
                    // and both GC objects stay in view.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // No car moves because neither car holds only right pieces, so Failing follows
                    // one second after the two Fail coroutines start.
                    StartCoroutine(Fail(0, 0));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GC1, GG2: GG2 is flown to m_listcar[0] child 1 at once.
            if (m_listObjDown[1].name == "GG2")
            {
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, 
                    "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x",m_listcar[0].transform.GetChild(1).transform.position.x, "y",
                    m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, 
                    "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GC1, GG2, GG1: GG1 takes m_listcar[0] child 3, so the GC1 object goes to
                // m_listcar[1] child 3 and m_listcar[0] ends full and right.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, 
                        iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GC1, GG2, GG3: GG3 takes m_listcar[1] child 3 and the GC1 object the one
                    // slot left, m_listcar[0] child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, 
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // [2] is hidden before [1] here; the order of these two assignments makes no
                    // difference because both take effect in the same frame.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 2) for the GC1 object on m_listcar[0] child 3, then m_listcar[1]
                    // leaves after 0.5 s.
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, 
                        iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    // GC1, GG2, GC2: the GC2 object goes to m_listcar[1] child 3 and the GC1
                    // object to m_listcar[0] child 3, leaving GG2 the only right piece.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, 
                        iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only GG2 is hidden, and m_listcar[0] child 1 and child 4 are shown in its
                    // place.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Two Fail calls and no car move, so Failing runs 3.9 s after the start.
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GC1, GG3: GG3 is flown to m_listcar[1] child 3 at once, leaving both m_listcar[0]
            // slots for [2] and the GC1 object.
            if (m_listObjDown[1].name == "GG3")
            {
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GC1, GG3, GG1: GG1 takes m_listcar[0] child 3, so the GC1 object is flown to
                // child 1 of m_listcar[0].
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 0) marks m_listcar[0] child 1; m_listcar[1] is right and leaves
                    // next.
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GC1, GG3, GG2: GG2 takes m_listcar[0] child 1, so the GC1 object goes to
                    // child 3 and Fail(0, 2) follows.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    // GC1, GG3, GC2: the GC2 object goes to m_listcar[0] child 1 and the GC1
                    // object to child 3, so m_listcar[0] holds two wrong pieces while m_listcar[1]
                    // holds GG3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only GG3 is hidden; m_listcar[1] child 3 and m_listcar[0] child 4 are shown.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Both Fail calls name m_listcar[0] slots, and since m_listcar[1] is right it
                    // still drives off, so Failing comes at 4.4 s.
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GC1, GC2: both GC objects must wait for [2], so nothing is flown before the inner
            // test. Each inner branch then starts three flights at 0, 0.1 and 0.2 s, with [2]
            // first, [0] second and [1] last.
            if (m_listObjDown[1].name == "GC2")
            {
                // GC1, GC2, GG1: GG1 goes to m_listcar[0] child 3, the GC1 object to child 1 and
                // the GC2 object to m_listcar[1] child 3.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only [2], the GG1 object, is hidden; both GC objects stay visible on their
                    // slots.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Failing comes 3.9 s after the start: two Fail coroutines and no car move,
                    // because m_listcar[1] holds a GC object and m_listcar[0] only one right
                    // piece.
                    StartCoroutine(Fail(0, 0));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GC1, GC2, GG2: GG2 takes m_listcar[0] child 1; the GC1 object gets child 3
                    // and the GC2 object m_listcar[1] child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 2) and Fail(1, 2) for the two GC slots; no car moves.
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GC1, GC2, GG3: GG3 takes m_listcar[1] child 3 and both GC objects end on
                    // m_listcar[0], the GC1 object on child 3 and the GC2 object on child 1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // m_listcar[1] is right with GG3, so as in the other GG3 two-GC branches it
                    // still leaves toward x = 30 after both Fail coroutines start.
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
        }
        // GC2 in first place repeats the GC1 block with the GC names swapped: GG objects are flown
        // before [0], and GC1 is the GC name handled for [1] and [2].
        if (m_listObjDown[0].transform.name == "GC2")
        {
            // GC2, GG1: GG1 is sent to m_listcar[0] child 3 right away.
            if (m_listObjDown[1].name == "GG1")
            {
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                    iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, 
                    "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, 
                    "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GC2, GG1, GG2: the GC2 object gets m_listcar[1] child 3, the only slot left.
                if (m_listObjDown[2].name == "GG2")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x,
                        "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, 
                        iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(1, 2) alone, so m_listcar[0], full and right, is moved to x = -1.1.
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();

                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GC2, GG1, GG3: the GC2 object takes m_listcar[0] child 1 after GG3 leaves
                    // for m_listcar[1] child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, 
                        iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject,
                        iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", 
                        m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    // m_listcar[1] has GG3 and leaves toward x = 30; m_listcar[0] keeps GG1 and
                    // the GC2 object.
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject,
                        iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // GC2, GG1, GC1: the GC1 object goes to m_listcar[1] child 3 and the GC2
                    // object to m_listcar[0] child 1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype",
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject,
                        iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f,
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, 
                        "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only GG1 is hidden; the two GC objects stay in view and neither car moves.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 0));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GC2, GG2: GG2 is flown to m_listcar[0] child 1 at once.
            if (m_listObjDown[1].name == "GG2")
            {
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                    iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x",
                    m_listcar[0].transform.GetChild(1).transform.position.x, "y",
                    m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, 
                    "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GC2, GG2, GG1: GG1 takes m_listcar[0] child 3 and the GC2 object m_listcar[1]
                // child 3.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject,
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f,
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // m_listcar[0] is right and is slid to x = -1.1 over 0.3 s, ending before
                    // Failing at 4.4 s.
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", .3F, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GC2, GG2, GG3: GG3 takes m_listcar[1] child 3 and the GC2 object
                    // m_listcar[0] child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, 
                        iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, 
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f,
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 2) for the GC2 object on m_listcar[0] child 3, then m_listcar[1]
                    // leaves.
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // GC2, GG2, GC1: the GC1 object goes to m_listcar[1] child 3 and the GC2
                    // object to m_listcar[0] child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", 
                        m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, 
                        iTween.Hash("x",m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f,
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only GG2 is hidden; Failing comes at 3.9 s since no car is sent away.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GC2, GG3: GG3 is flown to m_listcar[1] child 3 at once, leaving both m_listcar[0]
            // slots open.
            if (m_listObjDown[1].name == "GG3")
            {
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                    iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y",
                    m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, 
                    "easetype", iTween.EaseType.easeInOutExpo));
                yield return new WaitForSeconds(.1f);
                // GC2, GG3, GG1: GG1 takes m_listcar[0] child 3 and the GC2 object child 1.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, 
                        iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // (0, 0) for the GC2 object on m_listcar[0] child 1.
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();

                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GC2, GG3, GG2: GG2 takes m_listcar[0] child 1 and the GC2 object child 3, so
                    // Fail(0, 2) follows.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x,
                        "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, 
                        iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject,
                        iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // GC2, GG3, GC1: the GC1 object takes m_listcar[0] child 1 and the GC2 object
                    // child 3; GG3 is the only right piece.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype",
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", 
                        m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, 
                        "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Both wrong slots are on m_listcar[0]; m_listcar[1] with GG3 still leaves, so
                    // Failing comes at 4.4 s.
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", 
                        iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
            // GC2, GC1: as in GC1, GC2, nothing moves until [2] is known, and then [2], [0] and
            // [1] are flown 0.1 s apart.
            if (m_listObjDown[1].name == "GC1")
            {
                // GC2, GC1, GG1: GG1 takes m_listcar[0] child 3, the GC2 object child 1 and the
                // GC1 object m_listcar[1] child 3.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    // Only the GG1 object is hidden and m_listcar[0] children 3 and 4 are shown.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 0));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GC2, GC1, GG2: GG2 takes m_listcar[0] child 1, the GC2 object child 3 and
                    // the GC1 object m_listcar[1] child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(1, 2));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GC2, GC1, GG3: GG3 takes m_listcar[1] child 3; the GC2 object goes to
                    // m_listcar[0] child 3 and the GC1 object to child 1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", .5f, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", .8f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Like the other GG3 two-GC cases, this branch starts two Fail coroutines for
                    // m_listcar[0] and then sends m_listcar[1] toward x = 30 before Failing at 4.4
                    // s.
                    StartCoroutine(Fail(0, 2));
                    StartCoroutine(Fail(0, 0));
                    yield return new WaitForSeconds(.5f);
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.easeInOutExpo));
                    yield return new WaitForSeconds(1);
                    Failing();
                }
            }
        }
    }
}
