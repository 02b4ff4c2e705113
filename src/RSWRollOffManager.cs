/*
 * Animates one or two dragged pieces from m_listObjDown onto the first car in m_listcar, then
 * settles the attempt as a pass or a fail. It runs as a Unity coroutine, and the WaitForSeconds
 * pauses let each iTween move play out. The wheel count at m_currentTest and the names of the
 * first two pieces decide the path. A lone piece always goes to child 3. With two pieces, GG1 goes
 * to child 3, GG2 to child 1, and a GC piece takes the slot left over. Only GG pieces in every
 * filled slot lead to PassTrouble; otherwise Fail is started for each wrong slot and Failing
 * follows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class RSWRollOffManager : SectionManager
{

    /// <summary>
    /// Counts of 1 take the single-piece path, other counts below 3 take the two-piece path, and 3
    /// or more hand off to TwoCar.
    /// </summary>
    IEnumerator MoveGraph()
    {
        // This delay comes before every branch, the TwoCar hand-off included.
        yield return new WaitForSeconds(0.1f);
        if(m_listwheelCount[m_currentTest]<3)
        {
			// Single-piece case: the piece goes to child 3 whatever its name, and only the name
			// decides the outcome.
			if(m_listwheelCount[m_currentTest]==1)
			{
				// RotateTo and MoveTo run at the same time; the rotation returns to zero while the
				// piece travels.
				iTween.RotateTo(m_listObjDown[0].gameObject, 
	                            iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));

	            // Only x and y are given, so the piece keeps its own z; the target is child 3's
	            // position at the moment the tween starts.
	            iTween.MoveTo(m_listObjDown[0].gameObject, iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
                                                                        m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
	                                    "easetype", iTween.EaseType.easeInExpo));

			    // 0.85 s outlasts the 0.8 s move, so the sprite swap below happens after the piece
			    // has arrived.
			    yield return new WaitForSeconds(0.85f);
	          
				// Only GG1 passes here; any other name, GG2 included, fails.
				if(m_listObjDown[0].name == "GG1")
				{
					// Every piece in the list is hidden, not only the one that moved; the car's
					// own slot sprite then stands in for it.
					for(int i=0;i<m_listObjDown.Count;i++)
						m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;

					// TurnOffEmpty is called only on the pass paths.
					TurnOffEmpty();
					m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;

					// Child 4's sprite appears 0.2 s after the slot sprite.
					yield return new WaitForSeconds(0.2f);

					m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

	               
					// Each car is sent to x = 30 at speed 4, with starts 0.1 s apart; with speed
					// set, iTween derives the duration from the distance, e.g. a car at x = 6
					// takes (30 - 6) / 4 = 6 s.
					for(int i=0;i<m_listcar.Count;i++)
					{
						iTween.MoveTo(m_listcar[i].gameObject,iTween.Hash("x",30f,"speed",4,"easetype",iTween.EaseType.easeInQuint));
						yield return new WaitForSeconds(0.1f);
					}

					// PassTrouble is called 3 s after the last car starts, whether or not the cars
					// have reached x = 30.
					yield return new WaitForSeconds(3f);
	                PassTrouble();
				}
				else 
				{
                    // Fail runs alongside this coroutine. Across this method its second argument
                    // marks the wrong slot: 2 when child 3 holds a wrong piece, 0 when child 1
                    // does.
                    StartCoroutine(Fail(0, 2));

					yield return new WaitForSeconds(2f);

					Failing();
                }
            }
            else
            {
               
                // Two-piece case. The GG1, GG2 and GC1/GC2 blocks are separate ifs, but the first
                // piece has one name, so at most one of them runs.
                if (m_listObjDown[0].name == "GG1")
                {

					// GG1 goes to child 3, the same slot as in the single-piece case.
					iTween.RotateTo(m_listObjDown[0].gameObject, 
									iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
                    
					iTween.MoveTo(m_listObjDown[0].gameObject, 
									iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

                    // The second move starts only 0.1 s later, so the two tweens overlap; the 1 s
                    // wait after it covers both 0.8 s moves.
                    yield return new WaitForSeconds(0.1f);

					// GG1 first and GG2 second is one of the two passing orders.
					if(m_listObjDown[1].name=="GG2")
					{	
						iTween.RotateTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
						iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

						yield return new WaitForSeconds(1f);

					
						// Both slot sprites, children 3 and 1, are turned on because both slots
						// were filled correctly.
						for(int i=0;i<m_listObjDown.Count;i++)
							m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;
						TurnOffEmpty();
						m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
						m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

						yield return new WaitForSeconds(0.2f);

						m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

						for(int i=0;i<m_listcar.Count;i++)
						{
							iTween.MoveTo(m_listcar[i].gameObject,iTween.Hash("x",30f,"speed",4,"easetype",iTween.EaseType.easeInQuint));
							yield return new WaitForSeconds(0.1f);
						}

						yield return new WaitForSeconds(3f);
			            PassTrouble();
	                }
				else if(m_listObjDown[1].name=="GC1" ||m_listObjDown[1].name=="GC2")
				{
						// The GC piece takes child 1, the slot GG2 would have taken.
						iTween.RotateTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));

						iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

						yield return new WaitForSeconds(1f);

						// Only the correct GG1 piece is hidden and swapped for child 3's sprite.
						// The GC piece stays visible on child 1, and TurnOffEmpty is not called.
						m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
						m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
						m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

						yield return new WaitForSeconds(0.2f);

						 // Child 1 holds the wrong piece, so Fail gets 0.
						 StartCoroutine(Fail(0, 0));
						yield return new WaitForSeconds(1f);

						Failing();
				}

                                }
				
                // This block mirrors the GG1 block: GG2 goes to child 1, and the second piece is
                // checked for GG1.
                if(m_listObjDown[0].name=="GG2")
				{
                    iTween.RotateTo(m_listObjDown[0].gameObject, 
								        iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
				
				

					iTween.MoveTo(m_listObjDown[0].gameObject, 
								        iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
															  m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f,
								"easetype", iTween.EaseType.easeInExpo));

					yield return new WaitForSeconds(0.1f);

					// GG2 first and GG1 second is the other passing order; the pass steps match
					// the GG1-first pass.
					if(m_listObjDown[1].name=="GG1")
					{	
						iTween.RotateTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));

						iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
																			 m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
										"easetype", iTween.EaseType.easeInExpo));

						yield return new WaitForSeconds(1f);

						for(int i=0;i<m_listObjDown.Count;i++)
							m_listObjDown[i].GetComponent<SpriteRenderer>().enabled = false;

						TurnOffEmpty();

						m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
						m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

						yield return new WaitForSeconds(0.2f);

						m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

						for(int i=0;i<m_listcar.Count;i++)
						{
							iTween.MoveTo(m_listcar[i].gameObject,iTween.Hash("x",30f,"speed",4,"easetype",iTween.EaseType.easeInQuint));
							yield return new WaitForSeconds(0.1f);
						}

						yield return new WaitForSeconds(3f);

						PassTrouble();
	                }

				else if(m_listObjDown[1].name=="GC1" ||m_listObjDown[1].name=="GC2")
				{
						// Here the GC piece lands on child 3, so Fail gets 2, unlike the GG1-first
						// failure.
						iTween.RotateTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                
						iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

						yield return new WaitForSeconds(1f);

						// As in the GG1-first failure, only the correct piece is hidden; its slot
						// sprite and child 4 are shown, and the GC piece stays where it landed.
						m_listObjDown[0].GetComponent<SpriteRenderer>().enabled = false;
						m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listcar[0].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

						yield return new WaitForSeconds(0.2f);

                        StartCoroutine(Fail(0, 2));
						yield return new WaitForSeconds(1f);

						Failing();
				}

				}
				
                // GC1 first always ends in Failing. The wait and the Failing call after the inner
                // branches run for any second name, including one that none of the branches
                // matches.
                if(m_listObjDown[0].name=="GC1")
            {
					
					
	                // GG1 takes child 3 first, then GC1 takes child 1, so child 1 is the wrong
	                // slot.
	                if(m_listObjDown[1].name=="GG1")
						{
	                    iTween.RotateTo(m_listObjDown[1].gameObject, 
											iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                    
						iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

						yield return new WaitForSeconds(0.1f);

						iTween.RotateTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                    
						iTween.MoveTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

	                   
						// Both 0.8 s tweens have finished by this point, since the second one
						// started only 0.1 s after the first.
						yield return new WaitForSeconds(0.85f);
	                   
						// Only GG1 is swapped for child 3's sprite. GC1 stays visible and child 4
						// is not shown, unlike in the GG-first failures.
						m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
	                   
						m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;

						yield return new WaitForSeconds(1f);
	                    
						    StartCoroutine(Fail(0, 0));

	                }
				else if(m_listObjDown[1].name=="GG2")
						{
	                    // GG2 takes child 1 and GC1 goes to child 3, so Fail gets 2.
	                    iTween.RotateTo(m_listObjDown[1].gameObject, 
											iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                    
						iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

						yield return new WaitForSeconds(0.1f);

						iTween.RotateTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                    
						iTween.MoveTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

	                    
						yield return new WaitForSeconds(0.85f);
	                  
	                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
	                    
						m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

	                    yield return new WaitForSeconds(1f);

	                    StartCoroutine(Fail(0, 2));

	                }

				else if(m_listObjDown[1].name=="GC2")
						{
					
						// With two GC pieces, the second goes to child 3 and the first to child 1,
						// and no sprites are swapped.
						iTween.RotateTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));

						iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

						yield return new WaitForSeconds(0.1f);

						iTween.RotateTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                    
						iTween.MoveTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

	                    
						yield return new WaitForSeconds(1f);

						 // Both slots are wrong, so both Fail coroutines start at once.
						 StartCoroutine(Fail(0, 2));
						 StartCoroutine(Fail(0, 0));

				}

				// Time from the first tween to Failing depends on the branch, e.g. with GG1
				// second: 0.1 + 0.85 + 1 + 2 = 3.95 s.
				yield return new WaitForSeconds(2f);

					Failing();
			}

			else if(m_listObjDown[0].name=="GC2")
			{
				// GC2 first uses the same slots and Fail arguments as GC1 first, but waits 1 s
				// instead of 2 s before Failing.
				if(m_listObjDown[1].name=="GG1")
					{
					iTween.RotateTo(m_listObjDown[1].gameObject, 
									iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                     iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));
						yield return new WaitForSeconds(0.1f);
						
						iTween.RotateTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                     iTween.MoveTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

	                    
						yield return new WaitForSeconds(0.85f);
	                   m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
	                   m_listcar[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
	                    yield return new WaitForSeconds(1f);
	                    
						    StartCoroutine(Fail(0, 0));

	                }
					else if(m_listObjDown[1].name=="GG2")
						{
						 // Here the GC2 piece starts first, toward child 3, and GG2 follows to
						 // child 1; the end positions match the GC1-first case.
						 iTween.RotateTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                    
						iTween.MoveTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

						yield return new WaitForSeconds(0.1f);

						iTween.RotateTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                    
						iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

	                    
						yield return new WaitForSeconds(0.85f);
	                  
	                    m_listObjDown[1].GetComponent<SpriteRenderer>().enabled = false;
	                    
						m_listcar[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled  = true;

	                    yield return new WaitForSeconds(1f);

	                     // Child 3 holds GC2, so Fail gets 2.
	                     StartCoroutine(Fail(0, 2));

	                }

						else if(m_listObjDown[1].name=="GC1")
						{
					
						iTween.RotateTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));

						iTween.MoveTo(m_listObjDown[1].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(3).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(3).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

						yield return new WaitForSeconds(0.1f);

						iTween.RotateTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
	                    
						iTween.MoveTo(m_listObjDown[0].gameObject, 
										iTween.Hash("x", m_listcar[0].transform.GetChild(1).transform.position.x, "y",
				                                                          m_listcar[0].transform.GetChild(1).transform.position.y, "time", 0.8f,
				                        "easetype", iTween.EaseType.easeInExpo));

	                    yield return new WaitForSeconds(1f);

						 // Both slots hold GC pieces, so both Fail coroutines start together.
						 StartCoroutine(Fail(0, 2));
						 StartCoroutine(Fail(0, 0));


				}

				yield return new WaitForSeconds(1f);

					Failing();
			}

            }
        }
        else
        {
            // TwoCar is started as its own coroutine, and this one ends without waiting for it.
            StartCoroutine(TwoCar());
        }

    }
}
