/*
 * Plays the closing animation when three dropped parts in m_listObjDown must fall onto the two
 * vehicles in m_listcar, and ends the round by calling PassTrouble or Failing. TwoCar is a
 * coroutine that branches on names: entry 0 picks one of five outer blocks, entry 1 an inner block
 * and entry 2 the leaf. Each leaf starts iTween moves that carry the parts onto child 1 or child 3
 * of a vehicle, waits, then swaps the loose part sprites for the vehicles' own child sprites. For
 * each wrong slot it starts a Fail coroutine, and it moves the vehicles before handing off. Both
 * lists are read again after every wait, so changing them elsewhere while this runs would change
 * what the later steps touch. The timings below count from the moment TwoCar starts, because the
 * first drop is always issued before any wait.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Collections;

public partial class RSWRollOffManager : SectionManager
{
    //**********************함수들*************************************
    private IEnumerator TwoCar() //차량이 2개 남았을 때
    {
        // Plays the ending once all three parts in m_listObjDown fall onto the two vehicles in
        // m_listcar. In every passing branch GG1 lands on vehicle 0's child 3, GG2 on vehicle 0's
        // child 1 and GG3 on vehicle 1's child 3. Any GC1 or GC2 in the list leads to Failing
        // instead of PassTrouble. Entries 0 to 2 of m_listObjDown and 0 to 1 of m_listcar are read
        // with no count check, so shorter lists throw ArgumentOutOfRangeException. Each vehicle
        // needs at least five children, because GetChild(4) is used. Names are compared exactly
        // and case-sensitively. If the first name is none of GG1, GG2, GG3, GC1 or GC2, no block
        // runs and the coroutine ends at once with neither outcome.
        if (m_listObjDown[0].transform.name == "GG1") 
        {
            #region GG1 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때
            // The checks on the second name are separate ifs, not else-ifs. A name can equal only
            // one literal, so at most one of them runs. A second name equal to the first, such as
            // GG1 twice, matches none of them, and the coroutine ends with nothing dropped.
            if (m_listObjDown[1].name == "GG2")
            {
                // Every drop resets rotation to zero over 0.5 seconds while the move takes 0.8
                // seconds, so the part is upright 0.3 seconds before it lands. Only x and y are
                // given, so the part keeps its own z. The target is the slot's position at the
                // moment the tween starts. The part does not follow the slot if the vehicle moves
                // afterwards.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                // Child 3 of vehicle 0 is GG1's slot in the passing branches, so GG1 can drop at
                // once.
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // The 0.1 second gaps stagger the drops. Parts start at 0, 0.1 and 0.2 seconds, so
                // with 0.8 second moves the last one lands at 1.0 second and the swap happens at
                // 2.9 seconds.
                yield return new WaitForSeconds(0.1f);
                // RotateTo and MoveTo on the same object run as two separate iTween tweens at the
                // same time, and neither waits for the other. Entry 1 starts at 0.1 seconds and
                // lands at 0.9 seconds.
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                // GG2 goes to vehicle 0's child 1, leaving only vehicle 1's child 3 open for the
                // third part.
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // WaitForSeconds ends on the first frame after the time has passed. Every time
                // quoted in this method is therefore a minimum and can run a frame late. Entry 2
                // is read after this wait, at 0.2 seconds.
                yield return new WaitForSeconds(0.1f);

                // The third name decides the outcome. If it is none of GG3, GC1 or GC2 (for
                // example a repeated GG1), the first two parts have already dropped and the
                // coroutine ends with neither PassTrouble nor Failing.
                if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 is the one name that sends a correct part to vehicle 1. In every passing
                    // order, vehicle 1 ends up holding exactly one part, on child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // The x and y come from Transform.position, which is a world-space value.
                    // iTween's MoveTo uses world coordinates unless it is told to use local ones.
                    // The third part starts at 0.2 seconds and lands at 1.0 second.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    // This wait is counted from the start of the last drop. That 0.8 second move
                    // has then been finished for 1.9 seconds, so every part is at rest before its
                    // sprite is swapped. A wait under 0.8 seconds would hide parts while they are
                    // still moving.
                    yield return new WaitForSeconds(2.7f);

                    // On a pass every dropped sprite is hidden, including any entry past index 2.
                    // The vehicles' own slot sprites take their place below. The dropped objects
                    // stay where they landed and do not ride along when the vehicles drive off.
                    for (int i = 0; i < m_listObjDown.Count; i++)
                    {
                        // Every dropped entry needs a SpriteRenderer. Otherwise GetComponent
                        // returns null and setting enabled throws NullReferenceException, which
                        // stops the coroutine before PassTrouble.
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    }

                    // The pass path calls TurnOffEmpty here. The failing paths instead switch off
                    // children 0 and 2 of the vehicle that moves.
                    TurnOffEmpty();

                    // Shows the built-in sprite for each filled slot: vehicle 0's children 3 and 1
                    // and vehicle 1's child 3. These are the same three targets the parts just
                    // dropped onto, so the hidden parts appear to stay in place.
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // Child 1 is where GG2 landed. Its sprite is switched on in the same frame the
                    // hide loop ran, with no yield in between, so the slot never shows empty for a
                    // frame.
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    // On a pass only child 3 is turned on for vehicle 1, and its child 4 is never
                    // set in any passing leaf. Vehicle 1's child 4 is switched on only in leaves
                    // where vehicle 1 alone drives off after a failure.
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // This 0.2 second pause lets the filled slots show before child 4 of vehicle 0
                    // comes on and the vehicles start.
                    yield return new WaitForSeconds(0.2f);

                    // Child 4 of vehicle 0 comes on at 3.1 seconds: 0.2 for the drops, 2.7 settle,
                    // 0.2 pause. This is the same frame in which the first vehicle is given its
                    // MoveTo.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Each vehicle heads for x 30 at a speed of 4 units per second, started 0.1
                    // seconds apart. Because speed is given instead of time, the travel time
                    // depends on where the vehicle starts. For example, a vehicle at x 2 has 28
                    // units to go, which takes 7 seconds.
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        // Only x is given, so each vehicle keeps its own y and z while it travels.
                        // A vehicle that already sat to the right of x 30 would travel left back
                        // to it.
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.linear));
                        // The wait sits inside the loop, so it also runs once after the last
                        // vehicle has started. With two vehicles the loop holds the coroutine for
                        // 0.2 seconds. Every extra vehicle in m_listcar would leave too and add
                        // another 0.1 seconds.
                        yield return new WaitForSeconds(0.1f);
                    }
                    // This 3 second wait is fixed and is not tied to either vehicle reaching x 30.
                    // PassTrouble runs 6.1 seconds after the last drop starts: 2.7 + 0.2 + 0.1 +
                    // 0.1 + 3.
                    yield return new WaitForSeconds(3f);

                    // PassTrouble is the only passing exit. It is reached only when the three
                    // names are GG1, GG2 and GG3 in some order.
                    PassTrouble();
                }
                
                // A separate if, not else-if, but it cannot match when the name is GG3. GG1 and
                // GG2 have filled vehicle 0, so the GC part takes the only open slot, vehicle 1's
                // child 3.
                if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // The wrong part gets the same upright turn and the same 0.8 second fall as a
                    // correct one. Right and wrong drops therefore look alike until the sprites
                    // are swapped at 2.9 seconds.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // The GC part starts at 0.2 seconds and lands at 1.0 second on the very spot
                    // where vehicle 1's child 3 sprite would appear on a pass.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    // Counted from the GC drop at 0.2 seconds, this puts the sprite swap and the
                    // Fail start at 2.9 seconds, the same moment as the swap on a pass.
                    yield return new WaitForSeconds(2.7f);

                    // On a fail, only the correctly placed parts are hidden and replaced by slot
                    // sprites. The wrong part stays visible as the dropped object sitting on its
                    // slot.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Hiding goes by list index. Entries 0 and 1 are GG1 and GG2 in this leaf,
                    // while entry 2, the GC part, is never hidden on this path.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // The two correct parts on vehicle 0 are replaced by its child 3 and child 1
                    // sprites. Vehicle 1's child 3 sprite stays off because the GC object sits
                    // there.
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // No loop over m_listObjDown runs and TurnOffEmpty is not called on this path.
                    // Entries past index 2, if the list has any, keep their sprites.
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    // Child 4 of vehicle 0 comes on at 2.9 seconds here. On a pass it waits for an
                    // extra 0.2 second pause after the slot sprites.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(1, 2) is started when the wrong part sits on vehicle 1's child 3. In
                    // most branches of this method, Fail(0, 0) goes with a wrong part on vehicle
                    // 0's child 1 and Fail(0, 2) with one on vehicle 0's child 3. Fail runs as its
                    // own coroutine alongside this one, and nothing here waits for it to finish.
                    StartCoroutine(Fail(1, 2));

                    // After 0.5 seconds the vehicle that holds only correct parts moves. Vehicle 1
                    // keeps the loose wrong part on its slot and stays put, since that dropped
                    // object would not move with it.
                    yield return new WaitForSeconds(0.5f);

                    // Child 4 of vehicle 0 was switched on before the 0.5 second wait, so this
                    // assignment leaves it on. It happens at 3.4 seconds.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Children 0 and 2 of the moving vehicle are switched off before it moves.
                    // This is done in each failing path that moves a vehicle.
                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    // These two assignments run in the same frame as the MoveTo below, so vehicle
                    // 0 starts its shift with children 0 and 2 already hidden.
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    // Vehicle 0 only shifts to x -1.1 over a fixed 0.3 seconds. In the failing
                    // paths where vehicle 1 is the correct one, it instead heads for x 30 at speed
                    // 4.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    // Failing runs 1.5 seconds after Fail starts: the 0.5 second wait before the
                    // move plus this 1 second.
                    yield return new WaitForSeconds(1f);

                    // Failing is called once per failing branch, after that branch's Fail
                    // coroutines have been started.
                    Failing();
                }
            }

            // With GG3 second, GG1 goes on vehicle 0's child 3 and GG3 on vehicle 1's child 3.
            // That leaves vehicle 0's child 1 for the third part.
            if (m_listObjDown[1].name == "GG3")
            {
                // Entry 0 is GG1 again and goes to the same slot as in the GG2-second block. Only
                // entry 1's target differs between the two inner blocks.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // After this wait, GG3 starts its fall at 0.1 seconds. Vehicle 1 is therefore
                // spoken for before the third name is read.
                yield return new WaitForSeconds(0.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                // GG3 reaches vehicle 1's child 3 at 0.9 seconds, while entry 2 is only just being
                // read.
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // Both leaves below send entry 2 to vehicle 0's child 1, since that is the one
                // slot the first two parts did not take.
                yield return new WaitForSeconds(0.1f);

                // GG2 fills the last open slot, vehicle 0's child 1, so this order (GG1, GG3, GG2)
                // passes.
                if (m_listObjDown[2].name == "GG2")
                {
                    // Entry 2 starts at 0.2 seconds and lands at 1.0 second, on the same schedule
                    // as every third drop in this method.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Child 1 of vehicle 0 is where GG2 goes in every passing order, whatever
                    // position GG2 has in the list.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    // Same 2.7 second settle as the first passing branch. The pass sequence below
                    // repeats it step for step, so a timing change has to be made in all six
                    // passing branches.
                    yield return new WaitForSeconds(2.7f);

                    // The loop runs to Count, so entries that were never dropped are hidden as
                    // well. With GG1, GG3, GG2 all three loose parts vanish in one frame.
                    for (int i = 0; i < m_listObjDown.Count; i++)
                    {
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    }

                    // TurnOffEmpty runs after the hide loop and before the three enables below,
                    // all in one frame. Whatever it does to those three children, the enables that
                    // follow decide their final state.
                    TurnOffEmpty();

                    // The same three children are switched on in every passing leaf. The slots are
                    // fixed by part name, not by the order in which the parts arrived.
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // This pause puts child 4 and the first vehicle move at 3.1 seconds, as in the
                    // other passing leaves.
                    yield return new WaitForSeconds(0.2f);

                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        // Vehicle 0 starts 0.1 seconds before vehicle 1, so at 4 units per second
                        // it gains a 0.4 unit lead while both are moving.
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                    }

                    // PassTrouble runs at 6.3 seconds. By then vehicle 0 has travelled at most
                    // 12.8 units and vehicle 1 at most 12.4, so a vehicle that started further
                    // left of x 30 is still moving when PassTrouble runs.
                    yield return new WaitForSeconds(3f);

                    // No flag or counter is set before this call. Whether TwoCar passes depends
                    // only on which leaf ran.
                    PassTrouble();
                }


                // Here the GC part lands on vehicle 0's child 1. Vehicle 0 is the wrong one, so
                // vehicle 1 drives off instead.
                if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // The GC part is entry 2. It falls last, at 0.2 seconds, into the one slot
                    // left after GG1 and GG3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    // The sprite swap and Fail(0, 0) happen at 2.9 seconds. The wrong part has
                    // been at rest since 1.0 second.
                    yield return new WaitForSeconds(2.7f);

                    // GG1 and GG3 are correct. They are hidden behind the slot sprites of vehicle
                    // 0's child 3 and vehicle 1's child 3, while the GC part stays visible on
                    // child 1.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entry 1 is GG3, which sits on vehicle 1. Hiding it together with the vehicle
                    // 1 child 3 enable below keeps that slot looking filled.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // Child 4 of vehicle 0 is switched on even though vehicle 0 is the failing
                    // vehicle that stays in place in this leaf.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 0) marks vehicle 0, whose child 1 holds the GC part.
                    StartCoroutine(Fail(0, 0));

                    // Fail(0, 0) is already running while this coroutine waits. The vehicle 1
                    // change below comes at 3.4 seconds, whether or not Fail has done anything
                    // yet.
                    yield return new WaitForSeconds(0.5f);

                    // Vehicle 1 carries only its correct GG3, so it is the one that leaves. Its
                    // children 0 and 2 go off and child 4 comes on first.
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    // Vehicle 1's child 4 is switched on only in leaves where vehicle 1 drives
                    // off. On a pass only vehicle 0's child 4 is set.
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves for x 30 at speed 4. Failing is called 1 second later
                    // whether or not it has arrived.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    // Vehicle 1 started at 3.4 seconds and has 1 second, or 4 units, before
                    // Failing. From x 26 or further left it has not reached x 30 yet.
                    yield return new WaitForSeconds(1f);

                    // Failing runs at 4.4 seconds: 0.2 for the drops, 2.7 settle, 0.5 pause and 1
                    // second of travel.
                    Failing();
                }
            }

            // With GC1 second, only GG1 is known to belong where it falls, so it drops now. The
            // GC1 part waits until the third name shows which slot is left for it.
            if (m_listObjDown[1].name == "GC1")
            {
                // GG1 starts at time 0 in every GG1-first inner block. Only the later drops depend
                // on the second and third names.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                // Entry 2 is read after this wait. In this block the GC1 part, entry 1, always
                // starts last, at 0.2 seconds.
                yield return new WaitForSeconds(0.1f);

                // GG2 takes vehicle 0's child 1, so GC1 goes to vehicle 1's child 3. The drop
                // order becomes entries 0, 2, 1, still 0.1 seconds apart.
                if (m_listObjDown[2].name == "GG2")
                {
                    // Entry 2, GG2, starts at 0.1 seconds, ahead of entry 1. The correct part
                    // therefore reaches its slot before the wrong one.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 1, the GC1 part, starts at 0.2 seconds and lands on vehicle 1's child
                    // 3 at 1.0 second.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    // The 2.7 seconds count from the GC1 drop, the last one started.
                    yield return new WaitForSeconds(2.7f);

                    // Entries 0 and 2 are the correct parts here, so only those two are hidden.
                    // Entry 1 stays on vehicle 1.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Hiding is by index. If the drop order were changed, these two indices would
                    // have to be changed to match the correct parts.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    // Child 4 of vehicle 0 comes on at 2.9 seconds and is set on again after the
                    // pause below.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Vehicle 1 holds the GC1 part on child 3, so Fail(1, 2) is used and vehicle 0
                    // is the one that shifts.
                    StartCoroutine(Fail(1, 2));

                    // The shift of vehicle 0 below starts at 3.4 seconds, while Fail(1, 2) runs
                    // alongside.
                    yield return new WaitForSeconds(0.5f);

                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Because time rather than speed is given, the shift always takes 0.3 seconds.
                    // Its speed grows with the distance to x -1.1, and it ends at 3.7 seconds.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    // Failing comes at 4.4 seconds, 0.7 seconds after vehicle 0 has stopped.
                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                // GG3 claims vehicle 1's child 3, so the GC1 part is sent to vehicle 0's child 1,
                // and it drops before GG3.
                if (m_listObjDown[2].name == "GG3")
                {
                    // The GC1 part, entry 1, starts at 0.1 seconds. The correct GG3 must wait for
                    // its own slot on vehicle 1.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Vehicle 0's child 1 is GG2's slot on a pass, so the wrong part sits on
                    // vehicle 0, and vehicle 0 stays behind.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    // This keeps the usual spacing: GC1 starts at 0.1 seconds and GG3 at 0.2.
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG3 lands on vehicle 1's child 3 at 1.0 second.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // GG1 and GG3 are hidden. The GC1 part on vehicle 0's child 1 stays visible.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entries 0 and 2, GG1 and GG3, are hidden. Each gets its own slot sprite just
                    // below, one on each vehicle.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0's child 4 comes on even though vehicle 0 stays. Vehicle 1's child
                    // 4 is set only after the 0.5 second pause.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 0): the wrong part is on vehicle 0's child 1, so vehicle 1 is the
                    // one that drives off.
                    StartCoroutine(Fail(0, 0));

                    // The vehicle 1 change below starts at 3.4 seconds.
                    yield return new WaitForSeconds(0.5f);

                    // Vehicle 1 loses children 0 and 2 just before it leaves, in the same way
                    // vehicle 0 does in leaves where vehicle 0 moves.
                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0 is not moved in this leaf. The two vehicles draw apart at 4 units
                    // per second until Failing at 4.4 seconds.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }

                // Both GC parts are present. GC1 goes to vehicle 0's child 1 and GC2 to vehicle
                // 1's child 3, so both vehicles hold a wrong part.
                if (m_listObjDown[2].name == "GC2")
                {
                    // Entry 1 starts at 0.1 seconds toward vehicle 0's child 1, and entry 2
                    // follows at 0.2 seconds toward vehicle 1's child 3.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    // After this wait the last part is sent, so it lands at 1.0 second.
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    // The sprite change and both Fail starts happen at 2.9 seconds.
                    yield return new WaitForSeconds(2.7f);
                    // Only GG1 is correct, so it alone is hidden and replaced by vehicle 0's child
                    // 3 sprite. Both GC parts stay visible.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Vehicle 0's child 1 and vehicle 1's child 3 are not touched, since GC
                    // objects cover both of them. Child 4 of vehicle 0 is not set in this leaf.
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;

                    // Both vehicles fail, so both Fail coroutines start in the same frame and
                    // neither vehicle moves. Failing follows 1 second later instead of 1.5.
                    StartCoroutine(Fail(0, 0));
                    // Fail(1, 2) starts right after Fail(0, 0), in the same frame. Neither waits
                    // for the other.
                    StartCoroutine(Fail(1, 2));

                    // With no vehicle moving, Failing comes at 3.9 seconds.
                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // Same layout as the GC1 case above with the two GC names swapped. GC1 and GC2 are
            // handled alike in this block.
            if (m_listObjDown[1].name == "GC2")
            {
                // As in the other GG1-first blocks, GG1 starts at time 0 toward vehicle 0's child
                // 3, before the third name is read.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                // After this wait entry 2 is read. Entry 1, the GC2 part, has not moved yet.
                yield return new WaitForSeconds(0.1f);

                // GG2 on vehicle 0's child 1 leaves vehicle 1's child 3 for the GC2 part, so
                // vehicle 1 fails.
                if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 starts at 0.1 seconds toward vehicle 0's child 1. The GC2 part follows
                    // at 0.2.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GC2 lands on vehicle 1's child 3 at 1.0 second, which makes vehicle 1 the
                    // failing one.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entry 2, GG2, is the second part hidden. Entry 1, GC2, stays visible on
                    // vehicle 1.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(1, 2) starts at 2.9 seconds, as in the matching GC1 leaf.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0 shifts from 3.4 to 3.7 seconds, and Failing follows at 4.4.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                // GG3 is due on vehicle 1's child 3, so GC2 drops first onto vehicle 0's child 1.
                if (m_listObjDown[2].name == "GG3")
                {
                    // Entry 1, GC2, starts at 0.1 seconds. It lands on vehicle 0's child 1 at 0.9
                    // seconds.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG3 is the last to fall, at 0.2 seconds, and lands on vehicle 1's child 3 at
                    // 1.0 second.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // With entries 0 and 2 hidden, the GC2 part on vehicle 0's child 1 is the only
                    // loose part still shown.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 0) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 sets off for x 30 at 3.4 seconds and has 1 second of travel before
                    // Failing.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }

                // GC2 goes to vehicle 0's child 1 and GC1 to vehicle 1's child 3. Both vehicles
                // fail and neither moves.
                if (m_listObjDown[2].name == "GC1")
                {
                    // Entry 1, GC2, starts at 0.1 seconds toward vehicle 0's child 1.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 2, GC1, takes vehicle 1's child 3 at 0.2 seconds. Each vehicle now
                    // holds one GC part.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(2.7f);
                    // GG1 is the only correct part, so it is the only one hidden. No child 4 is
                    // set in this leaf.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 0));
                    // Both Fail coroutines start in one frame at 2.9 seconds, and Failing follows
                    // at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            #endregion GG1 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때
        }

        // A separate if from the GG1 block. Since no block changes any name, at most one of the
        // outer blocks runs. transform.name and name both return the GameObject's name, so the
        // mixed forms compare the same value. GG2 first drops onto vehicle 0's child 1 in every
        // branch below.
        if (m_listObjDown[0].transform.name == "GG2")
        {
            #region GG2 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때
            // GG1 takes vehicle 0's child 3, leaving vehicle 1's child 3 for the third part.
            if (m_listObjDown[1].name == "GG1")
            {
                // Entry 0 is GG2 and goes straight to vehicle 0's child 1. In every GG2-first
                // order the first part lands on vehicle 0 at 0.8 seconds.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // The first wait happens inside each inner block. Entry 1's name has already been
                // tested by the enclosing if.
                yield return new WaitForSeconds(0.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                // GG1 starts at 0.1 seconds and lands on vehicle 0's child 3 at 0.9. Vehicle 0 is
                // full before entry 2 is read.
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // In this block the leaves are joined by else-if, so exactly one of them runs, or
                // none if entry 2 matches no name.
                yield return new WaitForSeconds(0.1f);

                // GG3 fills vehicle 1's child 3, completing the passing order GG2, GG1, GG3.
                if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 falls last, at 0.2 seconds, onto vehicle 1's child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    // The swap comes at 2.9 seconds, the same as in every other leaf.
                    yield return new WaitForSeconds(2.7f);

                    // Identical pass sequence to the GG1-first branches. All six passing copies
                    // must be kept in step.
                    for (int i = 0; i < m_listObjDown.Count; i++)
                    {
                        // Each pass through the loop looks up the SpriteRenderer again. An entry
                        // without one stops the loop at that entry.
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    }

                    // This follows the same order as every passing leaf: hide the loose parts,
                    // call TurnOffEmpty, then enable the slots.
                    TurnOffEmpty();

                    // The child indices must stay in step with the drop targets above: child 3 and
                    // child 1 on vehicle 0, child 3 on vehicle 1.
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // This pause puts child 4 and the first MoveTo at 3.1 seconds.
                    yield return new WaitForSeconds(0.2f);

                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // The loop uses m_listcar.Count, so every vehicle in the list leaves, not only
                    // the first two.
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        // Each vehicle's travel time is its distance to x 30 divided by 4. A
                        // vehicle at x -2 needs 8 seconds.
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                    }

                    // This wait ends at 6.3 seconds, and PassTrouble follows at once.
                    yield return new WaitForSeconds(3f);

                    PassTrouble();
                }
                else if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // The GC part lands on vehicle 1's child 3, so vehicle 1 fails and vehicle 0
                    // shifts.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // The GC part is sent to vehicle 1's child 3, the GG3 slot, at 0.2 seconds,
                    // and lands at 1.0 second.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    // The swap and Fail(1, 2) come at 2.9 seconds.
                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entry 1 is GG1. The vehicle 0 child 3 sprite enabled below stands in for it.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(1, 2): the wrong part sits on vehicle 1's child 3.
                    StartCoroutine(Fail(1, 2));

                    // Fail(1, 2) runs on its own for these 0.5 seconds before vehicle 0 changes.
                    yield return new WaitForSeconds(0.5f);

                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // The shift to x -1.1 starts at 3.4 seconds and ends at 3.7. Failing follows
                    // at 4.4.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // GG3 second fills vehicle 1's child 3, so the third part can only go to vehicle 0's
            // child 3.
            if (m_listObjDown[1].name == "GG3")
            {
                // Entry 0, GG2, starts at time 0 toward vehicle 0's child 1, the same as in the
                // GG1-second block.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(0.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                // GG3 starts at 0.1 seconds and lands on vehicle 1's child 3 at 0.9.
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // After this wait only vehicle 0's child 3 is free, and both leaves send entry 2
                // there.
                yield return new WaitForSeconds(0.1f);

                // GG1 completes the set in the order GG2, GG3, GG1, which passes.
                if (m_listObjDown[2].name == "GG1")
                {
                    // GG1 starts at 0.2 seconds toward vehicle 0's child 3. It is the part that
                    // completes vehicle 0.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // The loop runs to Count, so any entry past index 2 is hidden here even though
                    // it never fell.
                    for (int i = 0; i < m_listObjDown.Count; i++)
                    {
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    }

                    TurnOffEmpty();

                    // These enables come after TurnOffEmpty in the same frame, so these three
                    // children stay on whatever TurnOffEmpty did to them.
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);

                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        // With speed given, the travel time depends on distance. For example, 20
                        // units at 4 per second takes 5 seconds, which is longer than the 3 second
                        // wait below.
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                    }

                    // This fixed wait ends at 6.3 seconds, whatever the positions of the vehicles.
                    yield return new WaitForSeconds(3f);

                    PassTrouble();
                }
                else if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // The GC part takes vehicle 0's child 3. Vehicle 0 is wrong, so vehicle 1 with
                    // its correct GG3 drives off.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // The GC part lands on vehicle 0's child 3, GG1's slot on a pass, at 1.0
                    // second.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entry 1 is GG3 on vehicle 1. It is replaced by vehicle 1's child 3 sprite,
                    // enabled below.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 2) marks the wrong part on vehicle 0's child 3.
                    StartCoroutine(Fail(0, 2));

                    // Vehicle 1 starts its exit at 3.4 seconds.
                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0 is not moved in this leaf. It keeps its place with the wrong part
                    // on child 3, and Failing follows at 4.4 seconds.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // With GC1 second, GG2 drops now and GC1 waits for the third name to pick its slot.
            if (m_listObjDown[1].name == "GC1")
            {
                // GG2 starts at time 0 toward vehicle 0's child 1, before the third name is known.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                // After this wait entry 2 is read. The GC1 part, entry 1, is still where it
                // started.
                yield return new WaitForSeconds(0.1f);

                // In this leaf entry 2, GG1, is dropped second and the GC1 part last.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    // GC1 drops onto vehicle 1's child 3, so vehicle 1 is the failing one.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entries 0 and 2 are hidden, and vehicle 0's child 3 and child 1 sprites are
                    // enabled just below.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(1, 2) starts at 2.9 seconds, for the GC1 part on vehicle 1's child 3.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0 shifts from 3.4 to 3.7 seconds. Failing follows at 4.4.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 needs vehicle 1's child 3, so GC1 goes to vehicle 0's child 3 first.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // The GC1 part starts at 0.1 seconds and lands on vehicle 0's child 3 at 0.9.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG3 starts at 0.2 seconds and lands on vehicle 1's child 3 at 1.0 second.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entry 2, GG3, is the second part hidden. Its slot sprite on vehicle 1 comes
                    // on in the next line.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 2) for the GC1 part on vehicle 0's child 3. Vehicle 1 then drives
                    // off with GG3.
                    StartCoroutine(Fail(0, 2));

                    // Vehicle 1 starts for x 30 at 3.4 seconds.
                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Failing comes 1 second after this move starts, when vehicle 1 has gone at
                    // most 4 units.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    // With both GC parts, GC1 goes to vehicle 0's child 3 and GC2 to vehicle 1's
                    // child 3. Both vehicles fail and neither moves.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 1, GC1, starts at 0.1 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 2, GC2, starts at 0.2 seconds toward vehicle 1's child 3. Each vehicle
                    // now holds one wrong part.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Only GG2 is hidden. Vehicle 0's child 1 sprite replaces it.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0's child 4 comes on, although neither vehicle moves in this leaf.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 2));
                    // Both Fail calls start in the same frame at 2.9 seconds, and Failing follows
                    // at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // Same as the GC1 case above with the GC names swapped.
            if (m_listObjDown[1].name == "GC2")
            {
                // GG2 starts at time 0, before entry 2 decides where the GC2 part will go.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                // Entry 2 is read after this wait, at 0.1 seconds.
                yield return new WaitForSeconds(0.1f);

                // GG1 goes to vehicle 0's child 3 and the GC2 part to vehicle 1's child 3, so
                // vehicle 1 fails.
                if (m_listObjDown[2].name == "GG1")
                {
                    // GG1 starts at 0.1 seconds toward vehicle 0's child 3 and lands at 0.9.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // The GC2 part, entry 1, falls last at 0.2 seconds.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entries 0 and 2 are hidden, and entry 1 stays on vehicle 1's child 3.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(1, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0 shifts to x -1.1 from 3.4 to 3.7 seconds, and Failing follows at
                    // 4.4.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 is due on vehicle 1's child 3, so GC2 takes vehicle 0's child 3.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // The GC2 part starts at 0.1 seconds and lands on vehicle 0's child 3 at 0.9.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG3 starts at 0.2 seconds toward vehicle 1's child 3.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // GG2 and GG3 are hidden. GC2 stays visible on vehicle 0's child 3.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 2) starts at 2.9 seconds, for the wrong part on vehicle 0's child 3.
                    StartCoroutine(Fail(0, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and vehicle 0 stays with the wrong part.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // The GC2 part starts at 0.1 seconds toward vehicle 0's child 3, and GC1
                    // follows at 0.2 toward vehicle 1's child 3.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 2 lands on vehicle 1's child 3 at 1.0 second.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(2.7f);
                    // Only GG2 is correct, so entry 0 is the only part hidden.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Both vehicles get a Fail call and neither moves. Failing follows 1 second
                    // later.
                    StartCoroutine(Fail(1, 2));
                    // Here Fail(1, 2) starts before Fail(0, 2), the reverse of the GC1 version.
                    // Both start in the same frame at 2.9 seconds.
                    StartCoroutine(Fail(0, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }
            #endregion GG2 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때
        }

        // With GG3 first, it drops onto vehicle 1's child 3 in every branch below. So vehicle 1 is
        // never the wrong one here. Each failure below is on vehicle 0, and vehicle 1 is the one
        // that drives off.
        if (m_listObjDown[0].transform.name == "GG3")
        {
            #region GG3 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때
            // GG1 fills vehicle 0's child 3, leaving child 1 for the third part.
            if (m_listObjDown[1].name == "GG1")
            {
                // GG3 starts at time 0 toward vehicle 1's child 3, and vehicle 1 is full from the
                // first drop.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // Entry 1 is sent after this wait, at 0.1 seconds.
                yield return new WaitForSeconds(0.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                // GG1 starts at 0.1 seconds and lands on vehicle 0's child 3 at 0.9.
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // After this wait only vehicle 0's child 1 is free.
                yield return new WaitForSeconds(0.1f);

                // GG2 fills vehicle 0's child 1, completing the passing order GG3, GG1, GG2.
                if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 starts at 0.2 seconds and lands on vehicle 0's child 1 at 1.0 second.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    for (int i = 0; i < m_listObjDown.Count; i++)
                    {
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    }

                    // TurnOffEmpty again sits between the hide loop and the slot enables, all in
                    // one frame.
                    TurnOffEmpty();

                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // This pause puts child 4 and the first vehicle move at 3.1 seconds.
                    yield return new WaitForSeconds(0.2f);

                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    for (int i = 0; i < m_listcar.Count; i++)
                    {
                        // Vehicle 0 starts at 3.1 seconds and vehicle 1 at 3.2.
                        iTween.MoveTo(m_listcar[i].gameObject, iTween.Hash("x", 30f, "speed", 4, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.1f);
                    }

                    // PassTrouble runs at 6.3 seconds. By then vehicle 0 has travelled at most
                    // 12.8 units and vehicle 1 at most 12.4.
                    yield return new WaitForSeconds(3f);

                    PassTrouble();
                }
                else if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // The GC part lands on vehicle 0's child 1. Fail(0, 0) follows and vehicle 1
                    // leaves.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entries 0 and 1, GG3 and GG1, are hidden. Their slot sprites on vehicle 1's
                    // child 3 and vehicle 0's child 3 follow.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 0) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 sets off at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // GG2 fills vehicle 0's child 1, leaving child 3 for the third part.
            if (m_listObjDown[1].name == "GG2")
            {
                // This opens the same way as the GG1-second block: GG3 to vehicle 1's child 3 at
                // time 0.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(0.1f);
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                // GG2 starts at 0.1 seconds toward vehicle 0's child 1.
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                // After this wait only vehicle 0's child 3 remains free.
                yield return new WaitForSeconds(0.1f);

                // GG1 fills vehicle 0's child 3, completing the passing order GG3, GG2, GG1.
                if (m_listObjDown[2].name == "GG1")
                {
                    // GG1 starts at 0.2 seconds toward vehicle 0's child 3 and completes both
                    // vehicles.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // All entries are hidden in list order in one frame, so none shows on screen
                    // after this frame.
                    for (int i = 0; i < m_listObjDown.Count; i++)
                    {
                        m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
                    }

                    // TurnOffEmpty runs only on passing paths.
                    TurnOffEmpty();

                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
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
                else if (m_listObjDown[2].name == "GC1" || m_listObjDown[2].name == "GC2")
                {
                    // The GC part lands on vehicle 0's child 3, hence Fail(0, 2).
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entry 1, GG2, is hidden behind vehicle 0's child 1 sprite.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // With GC1 second, GG3 drops now and GC1 waits for the third name.
            if (m_listObjDown[1].name == "GC1")
            {
                // GG3 starts at time 0 toward vehicle 1's child 3. The GC1 part has not moved.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                // Entry 2 is read after this wait.
                yield return new WaitForSeconds(0.1f);

                // GG1 takes vehicle 0's child 3, so GC1 goes to child 1 and Fail(0, 0) follows.
                if (m_listObjDown[2].name == "GG1")
                {
                    // GG1 starts at 0.1 seconds toward vehicle 0's child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // The GC1 part starts at 0.2 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entry 2, GG1, is hidden, and entry 1, GC1, stays visible.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 0) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 is due on vehicle 0's child 1, so GC1 goes to child 3 and Fail(0, 2)
                    // follows.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG2 starts at 0.2 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // GG3 and GG2 are hidden. The GC1 part stays visible on vehicle 0's child 3.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    // Both GC parts land on vehicle 0, so both of its Fail calls start, and
                    // vehicle 1 with GG3 still drives off.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 2, GC2, starts at 0.2 seconds toward vehicle 0's child 1. Vehicle 0
                    // ends with no correct part.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Only GG3 is hidden here, replaced by vehicle 1's child 3 sprite.
                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Vehicle 0's child 1 and child 3 sprites are left as they were, since GC
                    // objects cover both slots.
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 0));
                    // Both Fail calls mark vehicle 0, one for each of its slots, and they start in
                    // the same frame at 2.9 seconds.
                    StartCoroutine(Fail(0, 2));

                    // Even with two wrong parts, the 0.5 second pause and vehicle 1's exit match
                    // the single-fail branches. Failing comes 1.5 seconds after the Fail calls.
                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds with its child 3 sprite on.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // Same as the GC1 case above with the GC names swapped.
            if (m_listObjDown[1].name == "GC2")
            {
                // GG3 starts at time 0 toward vehicle 1's child 3.
                iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.1f);

                // GG1 on vehicle 0's child 3 leaves child 1 for GC2, hence Fail(0, 0).
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG1 starts at 0.1 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // The GC2 part starts at 0.2 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Entries 0 and 2 are hidden, and the GC2 part stays visible.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 0) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 is due on vehicle 0's child 1, so GC2 takes child 3, hence Fail(0, 2).
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG2 starts at 0.2 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // GG3 and GG2 are hidden, and the GC2 part stays on vehicle 0's child 3.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // GC1 goes to vehicle 0's child 1 and GC2 to child 3, the reverse of the
                    // GC1-then-GC2 order above.
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 1 starts at 0.1 seconds toward vehicle 0's child 1, and entry 2
                    // follows at 0.2 toward child 3, so both of vehicle 0's slots get a wrong
                    // part.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
                    // Only vehicle 1's child 3 sprite is switched on. Vehicle 0's slots stay
                    // covered by the two GC objects.
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    // Here Fail(0, 2) starts before Fail(0, 0), in the same frame at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }
            #endregion GG3 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때
        }


        // A GC part first cannot be placed until the other names are known. In these branches
        // entry 0 therefore drops second or last, into whichever slot the correct parts leave
        // free. Every path in this block ends in Failing.
        if (m_listObjDown[0].transform.name == "GC1")
        {
            #region GC1 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때
            // GG1 second drops straight onto vehicle 0's child 3.
            if (m_listObjDown[1].name == "GG1")
            {
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.1f);

                // GG2 fills vehicle 0's child 1, so GC1 from entry 0 drops last onto vehicle 1's
                // child 3. Entries drop at 0, 0.1 and 0.2 seconds, Fail starts at 2.9, vehicle 0
                // shifts at 3.4 and Failing runs at 4.4.
                if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 starts at 0.1 seconds toward vehicle 0's child 1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0, the GC1 part, starts at 0.2 seconds and lands on vehicle 1's child
                    // 3 at 1.0 second.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Entries 1 and 2 are correct and are hidden. Entry 0 stays visible on vehicle
                    // 1.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // Hiding goes by index: entries 1 and 2 hold the correct parts in this block.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(1, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // The 0.3 second shift ends at 3.7 seconds, before Failing at 4.4.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 takes vehicle 1's child 3, so GC1 drops onto vehicle 0's child 1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 1, the slot left free
                    // once GG1 and GG3 are placed.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // GG1 and GG3 are hidden. Entry 0 stays on vehicle 0's child 1.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 0) for GC1 on vehicle 0's child 1. Vehicle 1, holding only GG3,
                    // drives off.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    // Both GC parts: GC2 goes to vehicle 1's child 3 and GC1 to vehicle 0's child
                    // 1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0, GC1, starts at 0.2 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Only GG1 is correct, so only entry 1 is hidden.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0's child 4 comes on, and neither vehicle moves afterwards.
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 0));
                    // Both Fail calls start at 2.9 seconds, and Failing follows at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // GG2 second drops straight onto vehicle 0's child 1.
            if (m_listObjDown[1].name == "GG2")
            {
                // GG2, entry 1, starts at time 0 toward vehicle 0's child 1. Entry 0 waits.
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.1f);

                // GG1 fills child 3, so GC1 drops last onto vehicle 1's child 3.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG1 starts at 0.1 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0, the GC1 part, starts at 0.2 seconds toward vehicle 1's child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(1, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0 shifts from 3.4 to 3.7 seconds, and Failing follows at 4.4.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 on vehicle 1's child 3 leaves vehicle 0's child 3 for GC1, hence Fail(0,
                    // 2).
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds and lands on vehicle 0's child 3 at 1.0
                    // second.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // GG2 and GG3 are hidden, and entry 0 stays visible on vehicle 0's child 3.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    // GC2 goes on vehicle 1's child 3 and GC1 on vehicle 0's child 3, so both
                    // vehicles fail.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 3, after GC2 has gone
                    // to vehicle 1 at 0.1.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(2.7f);
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // Among the part slots, only GG2's slot on vehicle 0's child 1 is switched on.
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 2));
                    // Both Fail calls start at 2.9 seconds, and Failing follows at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // GG3 second drops straight onto vehicle 1's child 3, so only vehicle 0 can fail in
            // this branch.
            if (m_listObjDown[1].name == "GG3")
            {
                // GG3, entry 1, starts at time 0 toward vehicle 1's child 3.
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.1f);

                // GG1 on child 3 leaves vehicle 0's child 1 for GC1.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG1 starts at 0.1 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // GG3 and GG1 are hidden, and entry 0 stays visible.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 0) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 on child 1 leaves vehicle 0's child 3 for GC1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // GG3 and GG2 are hidden, and entry 0 stays on vehicle 0's child 3.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC2")
                {
                    // GC2 goes on vehicle 0's child 1 and GC1 on child 3. Vehicle 0 gets both Fail
                    // calls, and vehicle 1 still drives off.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 3. Vehicle 0 then
                    // holds no correct part.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // Only vehicle 1's child 3 sprite is switched on among the slots.
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    // Both Fail calls on vehicle 0 start in the same frame at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // With GC1 and GC2 in the first two entries, nothing drops until the third name is
            // read. Then all three drop 0.1 seconds apart, the correct part first. Both GC parts
            // are wrong, so this block only ends in Failing.
            if (m_listObjDown[1].name == "GC2")
            {
                // GG1 goes on vehicle 0's child 3. GC1 takes child 1 and GC2 vehicle 1's child 3,
                // so both vehicles fail and neither moves.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0, GC1, starts at 0.1 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 1, GC2, falls last, at 0.2 seconds, toward vehicle 1's child 3.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Entry 2 is the only part hidden in this leaf.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 0));
                    // Both Fail calls start at 2.9 seconds, and Failing follows at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 goes on vehicle 0's child 1. GC1 takes vehicle 0's child 3 and GC2
                    // vehicle 1's child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG2 started at time 0, and GC1 follows at 0.1 seconds toward vehicle 0's
                    // child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GC2 starts at 0.2 seconds toward vehicle 1's child 3.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Only GG2 is hidden, and its slot sprite on vehicle 0's child 1 follows.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 2));
                    // Both Fail calls start at 2.9 seconds, and Failing follows at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 goes on vehicle 1's child 3. Both GC parts land on vehicle 0, so vehicle
                    // 1 still drives off.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG3 started at time 0, and GC1 follows at 0.1 seconds toward vehicle 0's
                    // child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GC2 starts at 0.2 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Only GG3 is hidden, and vehicle 1's child 3 sprite takes its place.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    // Both Fail calls on vehicle 0 start in the same frame at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }
            #endregion GC1 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때
        }


        // Same as the GC1-first block with GC1 and GC2 swapped. The slots depend only on which GG
        // names appear.
        if (m_listObjDown[0].transform.name == "GC2")
        {
            #region GC2 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때

            // GG1 second drops straight onto vehicle 0's child 3.
            if (m_listObjDown[1].name == "GG1")
            {
                // GG1, entry 1, starts at time 0 toward vehicle 0's child 3. The GC2 part in entry
                // 0 waits.
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.1f);

                // GG2 fills child 1, so GC2 drops last onto vehicle 1's child 3.
                if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 starts at 0.1 seconds toward vehicle 0's child 1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 1's child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // Entries 1 and 2 are hidden, and entry 0 stays on vehicle 1.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(1, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0 shifts from 3.4 to 3.7 seconds, and Failing follows at 4.4.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 takes vehicle 1's child 3, so GC2 drops onto vehicle 0's child 1.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // GG1 and GG3 are hidden, and entry 0 stays on vehicle 0's child 1.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 0) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // GC1 goes to vehicle 1's child 3 and GC2 to vehicle 0's child 1, so both
                    // vehicles fail.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 1, after GC1 has gone
                    // to vehicle 1 at 0.1.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Only GG1 is hidden, and vehicle 0's child 3 sprite takes its place.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 0));
                    // Both Fail calls start at 2.9 seconds, and Failing follows at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // GG2 second drops straight onto vehicle 0's child 1.
            if (m_listObjDown[1].name == "GG2")
            {
                // GG2, entry 1, starts at time 0 toward vehicle 0's child 1.
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                // Entry 2 is read after this wait.
                yield return new WaitForSeconds(0.1f);

                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG1 starts at 0.1 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 1's child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // Entries 1 and 2 are hidden, and entry 0 stays visible on vehicle 1.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(1, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 0 shifts from 3.4 to 3.7 seconds, and Failing follows at 4.4.
                    iTween.MoveTo(m_listcar[0].gameObject, iTween.Hash("x", -1.1f, "time", 0.3f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 on vehicle 1's child 3 leaves vehicle 0's child 3 for GC2, hence Fail(0,
                    // 2).
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // GG2 and GG3 are hidden, and entry 0 stays on vehicle 0's child 3.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // GC1 goes on vehicle 1's child 3 and GC2 on vehicle 0's child 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 3. GC1 went to
                    // vehicle 1 at 0.1.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(2.7f);
                    // Only GG2 is hidden, and its slot sprite on vehicle 0's child 1 follows.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 2));
                    // Both Fail calls start at 2.9 seconds, and Failing follows at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // GG3 second drops straight onto vehicle 1's child 3, so only vehicle 0 can fail here.
            if (m_listObjDown[1].name == "GG3")
            {
                // GG3, entry 1, starts at time 0 toward vehicle 1's child 3.
                iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.1f);

                // GG1 on child 3 leaves vehicle 0's child 1 for GC2.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // GG1 starts at 0.1 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // GG3 and GG1 are hidden, and entry 0 stays visible.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Fail(0, 0) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 on child 1 leaves vehicle 0's child 3 for GC2.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    // GG3 and GG2 are hidden, and entry 0 stays on vehicle 0's child 3.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    // Fail(0, 2) starts at 2.9 seconds.
                    StartCoroutine(Fail(0, 2));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GC1")
                {
                    // GC1 goes on vehicle 0's child 1 and GC2 on child 3. Vehicle 1 still drives
                    // off.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0 starts at 0.2 seconds toward vehicle 0's child 3. Vehicle 0 then
                    // holds two wrong parts.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Only GG3 is hidden, and vehicle 1's child 3 sprite takes its place.
                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    // Both Fail calls on vehicle 0 start in the same frame at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            // With GC2 and GC1 in the first two entries, nothing has dropped yet. Entry 2 picks
            // the leaf, and all three parts fall inside it, 0.1 seconds apart. This block ends
            // only in Failing.
            if (m_listObjDown[1].name == "GC1")
            {
                // GG1 goes on vehicle 0's child 3. GC2 takes child 1 and GC1 vehicle 1's child 3.
                if (m_listObjDown[2].name == "GG1")
                {
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0, GC2, starts at 0.1 seconds toward vehicle 0's child 1.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 1, GC1, falls last at 0.2 seconds toward vehicle 1's child 3.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Entry 2 is the only part hidden in this leaf.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 0));
                    // Both Fail calls start at 2.9 seconds, and Failing follows at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG2")
                {
                    // GG2 goes on vehicle 0's child 1. GC2 takes child 3 and GC1 vehicle 1's child
                    // 3.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0, GC2, starts at 0.1 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 1, GC1, starts at 0.2 seconds toward vehicle 1's child 3.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Only GG2 is hidden, and vehicle 0's child 1 sprite takes its place.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

                    StartCoroutine(Fail(0, 2));
                    // Both Fail calls start at 2.9 seconds, and Failing follows at 3.9.
                    StartCoroutine(Fail(1, 2));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
                else if (m_listObjDown[2].name == "GG3")
                {
                    // GG3 goes on vehicle 1's child 3. Both GC parts land on vehicle 0, so vehicle
                    // 1 still drives off.
                    iTween.RotateTo(m_listObjDown[2].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listObjDown[2].gameObject, iTween.Hash("x", m_listcar[1].transform.GetChild(3).transform.position.x, "y", m_listcar[1].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[0].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 0, GC2, starts at 0.1 seconds toward vehicle 0's child 3.
                    iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y", m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);
                    iTween.RotateTo(m_listObjDown[1].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    // Entry 1, GC1, starts at 0.2 seconds toward vehicle 0's child 1. Both wrong
                    // parts end on vehicle 0.
                    iTween.MoveTo(m_listObjDown[1].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y", m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(2.7f);

                    // Only GG3 is hidden, and vehicle 1's child 3 sprite takes its place.
                    m_listObjDown[2].GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    StartCoroutine(Fail(0, 2));
                    // Both Fail calls on vehicle 0 start in the same frame at 2.9 seconds.
                    StartCoroutine(Fail(0, 0));

                    yield return new WaitForSeconds(0.5f);

                    m_listcar[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_listcar[1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
                    // Vehicle 1 leaves at 3.4 seconds, and Failing comes at 4.4.
                    iTween.MoveTo(m_listcar[1].gameObject, iTween.Hash("x", 30f, "speed", 4f, "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(1f);

                    Failing();
                }
            }

            #endregion GC2 차량 1대 남았을때 맨 앞에 차량이 추락하게 될 때
        }
    }
}
