/*
 * Turns a group of ten-flowers into one hundred-flower inside a single coroutine, and replays the
 * grouping with a warning when fewer than ten are on hand. Both paths create a hundred-flower from
 * the prefab, add it to m_hundredFlowersList and place it on a grid of columns two wide. They then
 * tween ten-flowers from m_tenFlowerList into the "Flower0".."Flower9" slots under its "Colour"
 * child. With ten or more, those ten-flowers are destroyed, the stored hundreds are re-laid out
 * and rescaled, and the on-screen counters are updated. With fewer, the empty slots blink red, and
 * the attempt is either undone or ends the round as wrong through Finish. Both paths share
 * m_duringAnimation, m_testEnded and the current level and test fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public partial class PPRPetalsRegroupingManager : SectionManager
{
	/// <summary>
	/// Coroutine that yields timed waits between tween stages, so each wait must outlast the 0.5s
	/// tweens started just before it. It relies on the hundred prefab having "Sprig", "Colour1",
	/// "Colour" and "Red" children, with "Flower0" to "Flower9" under both "Colour" and "Red".
	/// </summary>
	private IEnumerator TenToHundred ()
	{
		// Ten or more ten-flowers make a real regroup; any smaller count takes the failed-attempt
		// path below.
		if (m_tenFlowerList.Count >= 10) {
			//create a new hundred flower to sotre ten flowers
			m_hundredPetals = Instantiate (m_hundredPetalsPrefab);
			//decide the size of hundred flower

			if (m_hundredFlowersList.Count == 0) {
				// The first hundred-flower starts at scale 0.21, which is the largest size the
				// layout code below works with.
				m_hundredPetals.transform.localScale = new Vector3 (0.21f, 0.21f, 1f);
			} else {
				// Later hundreds copy the scale of element 0, so a new hundred matches one that
				// has already been shrunk to 0.1 or 0.05.
				m_hundredPetals.transform.localScale = m_hundredFlowersList [0].transform.localScale;
			}
			//add to hundredFlowerList
			m_hundredFlowersList.Add (m_hundredPetals);
			//position of hundred flowers
			if (m_hundredFlowersList.Count != 0) {
				// The grid index is Count - 1, the index of the hundred just added. When this test
				// stores at most ten hundreds, a two-column layout is used whatever the index;
				// otherwise the index chooses a band of twenty.
				if (m_saveHundredNum [m_currentTest] <= 10) {
					// Index 0 sits at (-2.3, 3.5), which is also what the general formula gives: 4
					// - 0 - 0.5.
					if (m_hundredFlowersList.Count - 1 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f, 3.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						// Odd indices go in the second column, one sprite width to the right, and
						// the row is index / 2 in integer division. Example with a sprite of size
						// 1 × 1: index 3 goes to (-1.3, 4 - 1 - 0.5) = (-1.3, 2.5).
						m_hundredPetals.transform.position = new Vector3 (-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f, 4 - (m_hundredFlowersList.Count - 1) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				} else if (m_hundredFlowersList.Count - 1 < 20) {
					if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f, 4 - (m_hundredFlowersList.Count - 1) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				} else if (m_hundredFlowersList.Count - 1 < 40) {
					if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						// From index 20 to 39 the flowers fill columns 2 and 3, and rows restart
						// at the top by subtracting 20. Example: index 21 gives column (1 % 2 + 2)
						// = 3 and row 0.
						m_hundredPetals.transform.position = new Vector3 (-2.3f + ((m_hundredFlowersList.Count - 1 - 20) % 2 + 2) * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1 - 20) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x, 4 - (m_hundredFlowersList.Count - 1 - 20) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				} else if (m_hundredFlowersList.Count - 1 < 60) {
					if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						// From index 40 to 59 the x uses columns 0 and 1 again, and the row is
						// still counted from index - 20.
						m_hundredPetals.transform.position = new Vector3 (-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1 - 20) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f, 4 - (m_hundredFlowersList.Count - 1 - 20) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				} else if (m_hundredFlowersList.Count - 1 < 80) {
					if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						// From index 60 to 79 the x uses columns 2 and 3, and the row is counted
						// from index - 40. Indices of 80 and above get no position here and stay
						// where Instantiate put them.
						m_hundredPetals.transform.position = new Vector3 (-2.3f + ((m_hundredFlowersList.Count - 1 - 20) % 2 + 2) * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1 - 40) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x, 4 - (m_hundredFlowersList.Count - 1 - 40) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				}
			} else {
				m_hundredPetals.transform.position = new Vector3 (-2.3f, 3.5f, 0f);
			}
			// The sorting order of -1 puts the hundred's own sprite behind its sprig (order 2)
			// while the ten-flowers fly in.
			m_hundredPetals.GetComponent<SpriteRenderer> ().sortingOrder = -1;
			//open the sprig flower
			m_hundredPetals.transform.Find ("Sprig").gameObject.SetActive (true);
			//fix the order of the sprig flower
			m_hundredPetals.transform.Find ("Sprig").GetComponent<SpriteRenderer> ().sortingOrder = 2;
			//close the coloured circle
			m_hundredPetals.transform.Find ("Colour1").gameObject.SetActive (false);

			// With exactly ten, every ten-flower moves. The list is walked in reverse, so the last
			// ten-flower lands in Flower0 and the first in Flower9.
			if (m_tenFlowerList.Count == 10) {
				//flower placement
				for (int i = 0; i < 10; ++i) {
					// Each slot is looked up on the newest entry of m_hundredFlowersList, which is
					// m_hundredPetals, so the targets are the slots' world positions right after
					// placement.
					iTween.MoveTo (m_tenFlowerList [9 - i],
						iTween.Hash ("x", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + i).transform.position.x,
							"y", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + i).transform.position.y,
							"time", 0.5f,
							"easeType", "linear"));
					// The target scale is the parent's local scale times the slot's local scale.
					// Example: a parent at 0.21 and a slot at 0.5 give a final scale of 0.105.
					iTween.ScaleTo (m_tenFlowerList [9 - i],
						iTween.Hash ("x", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.localScale.x * m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + i).transform.localScale.x,
							"y", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.localScale.y * m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + i).transform.localScale.y,
							"time", 0.5f,
							"easeType", "linear"));
					// Only the z rotation is tweened, so each ten-flower takes the 2D angle of its
					// slot.
					iTween.RotateTo (m_tenFlowerList [9 - i],
						iTween.Hash ("z", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + i).transform.eulerAngles.z,
							"time", 0.5f,
							"easeType", "linear"));
				}

				// Waiting 0.6s lets the 0.5s move, scale and rotate tweens end before the moving
				// objects are destroyed.
				yield return new WaitForSeconds (0.6f);

				// Removing index 0 ten times takes the ten oldest ten-flowers, which are exactly
				// the ones that just moved.
				for (int i = 0; i < 10; ++i) {
					//destroy ten flower's prefab to store ten flowers
					Destroy (m_tenFlowerList [0]);
					//remove
					m_tenFlowerList.Remove (m_tenFlowerList [0]);
				}
			} else if (m_tenFlowerList.Count > 10) {
				// With more than ten, only the last ten entries move, walking down from the end.
				// The slot is 9 - i % 10, so the slots wrap. Example with 13: index 12 goes to
				// Flower7, index 10 to Flower9, index 9 to Flower0 and index 3 to Flower6.
				for (int i = m_tenFlowerList.Count - 1; i > m_tenFlowerList.Count - 1 - 10; --i) {
					iTween.MoveTo (m_tenFlowerList [i],
						iTween.Hash ("x", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + (9 - i % 10)).transform.position.x,
							"y", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + (9 - i % 10)).transform.position.y,
							"time", 0.5f,
							"easeType", "linear"));
					iTween.ScaleTo (m_tenFlowerList [i],
						iTween.Hash ("x", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.localScale.x * m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + (9 - i % 10)).transform.localScale.x,
							"y", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.localScale.y * m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + (9 - i % 10)).transform.localScale.y,
							"time", 0.5f,
							"easeType", "linear"));
					iTween.RotateTo (m_tenFlowerList [i],
						iTween.Hash ("z", m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + (9 - i % 10)).transform.eulerAngles.z,
							"time", 0.5f,
							"easeType", "linear"));
				}

				yield return new WaitForSeconds (0.6f);

				// Here the ten-flowers are removed from the end of the list, matching the ten
				// entries that were tweened above.
				for (int i = 0; i < 10; ++i) {
					//destroy ten flower's prefab to store ten flowers
					Destroy (m_tenFlowerList [m_tenFlowerList.Count - 1]);
					//remove
					m_tenFlowerList.Remove (m_tenFlowerList [m_tenFlowerList.Count - 1]);
				}
			}

			//estimate if need to move
			bool m_flag = false;

			// When the new hundred is at index 10 or 40, the current layout has run out of room.
			// All hundreds are then moved and rescaled: to 0.1 for a four-column layout, or to
			// 0.05 once forty are passed.
			if (m_hundredFlowersList.Count - 1 == 10 || m_hundredFlowersList.Count - 1 == 40) {
				m_flag = true;
			}

			if (m_flag) {
				// The same banded grid as the placement above, but the cell size comes from
				// element 0's renderer bounds.
				for (int i = 0; i < m_hundredFlowersList.Count; ++i) {
					if (i < 20) {
						if (i % 2 != 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f + i % 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x,
									"y", 4f - i / 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						} else if (i % 2 == 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f,
									"y", 4 - i / 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						}
					} else if (i < 40) {
						if (i % 2 != 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f + ((i - 20) % 2 + 2) * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x,
									"y", 4 - (i - 20) / 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						} else if (i % 2 == 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f + 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x,
									"y", 4 - (i - 20) / 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						}
					} else if (i < 60) {
						if (i % 2 != 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f + i % 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x,
									"y", 4f - (i - 20) / 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						} else if (i % 2 == 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f,
									"y", 4 - (i - 20) / 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						}
					} else if (i < 80) {
						if (i % 2 != 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f + ((i - 20) % 2 + 2) * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x,
									"y", 4 - (i - 40) / 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						} else if (i % 2 == 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f + 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x,
									"y", 4 - (i - 40) / 2 * m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						}
					}

					// The scale is set right after each element's MoveTo call, inside the same
					// loop pass.
					if (m_hundredFlowersList.Count - 1 == 10) {
						m_hundredFlowersList [i].transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
					} else {
						m_hundredFlowersList [i].transform.localScale = new Vector3 (0.05f, 0.05f, 1f);
					}

				}
			}
				
			//in order to move hdundred flowers
			float m_tenFlowerWidth = 0;
			float m_tenFlowerHeight = 0;

			// m_tenFlowerWidth is taken from bounds.size.y and m_tenFlowerHeight from
			// bounds.size.x. Each is rescaled to the size the sprite would have at the target
			// scale of the layout below. The exact == checks can match because the scales were
			// assigned from the same 0.1f and 0.05f literals.
			if (m_hundredFlowersList.Count <= 10) {
				if (m_hundredFlowersList [0].transform.localScale.x == 0.1f) {
					// This rescales from 0.1 up to 0.21. Example: bounds.size.y of 0.5 at scale
					// 0.1 gives 0.5 × 0.21 / 0.1 = 1.05.
					m_tenFlowerWidth = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y * 0.21f / 0.1f;
					m_tenFlowerHeight = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x * 0.21f / 0.1f;
				} else if (m_hundredFlowersList [0].transform.localScale.x == 0.05f) {
					m_tenFlowerWidth = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y * 0.21f / 0.05f;
					m_tenFlowerHeight = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x * 0.21f / 0.05f;
				} else {
					m_tenFlowerWidth = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y;
					m_tenFlowerHeight = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x;
				}
			} else {
				if (m_hundredFlowersList.Count > 10) {
					// For more than ten hundreds the target scale is 0.1. Any scale other than 0.1
					// is treated as 0.05, and the bounds are doubled.
					if (m_hundredFlowersList [0].transform.localScale.x != 0.1f) {
						m_tenFlowerWidth = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y * 0.1f / 0.05f;
						m_tenFlowerHeight = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x * 0.1f / 0.05f;
					} else {
						m_tenFlowerWidth = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y;
						m_tenFlowerHeight = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x;
					}
				} else {
					m_tenFlowerWidth = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.y;
					m_tenFlowerHeight = m_hundredFlowersList [0].GetComponent<Renderer> ().bounds.size.x;
				}
			}




			//Adjust Hundred flowers
			if (m_hundredFlowersList.Count <= 10) {
				// At ten or fewer, every hundred is tweened back into two columns with the
				// rescaled cell size and grown to 0.21.
				for (int i = 0; i < m_hundredFlowersList.Count; ++i) {
					if (i == 0) {
						iTween.MoveTo (m_hundredFlowersList [i],
							iTween.Hash ("x", -2.3f,
								"y", 3.5f,
								"time", 0.5f,
								"easeType", "linear"));
					} else if (i % 2 != 0) {
						iTween.MoveTo (m_hundredFlowersList [i],
							iTween.Hash ("x", -2.3f + i % 2 * m_tenFlowerHeight,
								"y", 4f - i / 2 * m_tenFlowerWidth - 0.5f,
								"time", 0.5f,
								"easeType", "linear"));
					} else if (i % 2 == 0) {
						iTween.MoveTo (m_hundredFlowersList [i],
							iTween.Hash ("x", -2.3f,
								"y", 4 - i / 2 * m_tenFlowerWidth - 0.5f,
								"time", 0.5f,
								"easeType", "linear"));
					}

					// This scale target agrees with the 0.21 factor used in the cell-size
					// calculation above. Changing one without the other would make the cells the
					// wrong size for the sprites.
					iTween.ScaleTo (m_hundredFlowersList [i],
						iTween.Hash ("x", 0.21f,
							"y", 0.21f,
							"time", 0.5f,
							"easeType", "linear"));
				}
			} else if (m_hundredFlowersList.Count <= 40) {
				// From 11 to 40 hundreds, four columns are used at scale 0.1. Above 40 this block
				// makes no change, and the layout set by the rescale step above stays in place.
				for (int i = 0; i < m_hundredFlowersList.Count; ++i) {
					if (i < 20) {
						if (i % 2 != 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f + i % 2 * m_tenFlowerHeight,
									"y", 4f - i / 2 * m_tenFlowerWidth - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						} else if (i % 2 == 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f,
									"y", 4 - i / 2 * m_tenFlowerWidth - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						}
					} else if (i < 40) {
						if (i % 2 != 0) {
							// Indices 20 to 39 go in columns 2 and 3, and rows restart at index -
							// 20, measured in the rescaled cell size.
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f + ((i - 20) % 2 + 2) * m_tenFlowerHeight,
									"y", 4 - (i - 20) / 2 * m_tenFlowerWidth - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						} else if (i % 2 == 0) {
							iTween.MoveTo (m_hundredFlowersList [i],
								iTween.Hash ("x", -2.3f + 2 * m_tenFlowerHeight,
									"y", 4 - (i - 20) / 2 * m_tenFlowerWidth - 0.5f,
									"time", 0.5f,
									"easeType", "linear"));
						}
					}

					iTween.ScaleTo (m_hundredFlowersList [i],
						iTween.Hash ("x", 0.1f,
							"y", 0.1f,
							"time", 0.5f,
							"easeType", "linear"));
				}
			}	
			// After the regroup the sprig drops behind and "Colour1" is shown on top. All ten
			// "Flower" slots are hidden, so the finished hundred shows only its coloured state.
			m_hundredPetals.transform.Find ("Sprig").GetComponent<SpriteRenderer> ().sortingOrder = -1;
			m_hundredPetals.transform.Find ("Colour1").GetComponent<SpriteRenderer> ().sortingOrder = 2;
			m_hundredPetals.transform.Find ("Colour1").gameObject.SetActive (true);
			for (int i = 0; i < 10; ++i) {
				m_hundredPetals.transform.Find ("Colour").Find ("Flower" + i).gameObject.SetActive (false);
			}
			// The counters are read after the destroy loops and after the new hundred was added,
			// so they show the final counts.
			m_greenGround.transform.Find ("Ten").GetComponent<TextMesh> ().text = m_tenFlowerList.Count.ToString ();
			m_greenGround.transform.Find ("Hundred").GetComponent<TextMesh> ().text = m_hundredFlowersList.Count.ToString ();
			// At this point the caller can start the next animation. The shared tail below may
			// clear this flag again.
			m_duringAnimation = false;
		} else {
			// Failed-attempt path, used when fewer than ten ten-flowers exist. A hundred-flower is
			// still created and placed with the same rules, and it is only a display for the
			// warning.
			m_hundredPetals = Instantiate (m_hundredPetalsPrefab);
			//decide the size of hundred flower
			if (m_hundredFlowersList.Count == 0) {
				m_hundredPetals.transform.localScale = new Vector3 (0.21f, 0.21f, 1f);
			} else {
				m_hundredPetals.transform.localScale = m_hundredFlowersList [0].transform.localScale;
			}
			//add to hundredFlowerList
			m_hundredFlowersList.Add (m_hundredPetals);
			//position of hundred flowers
			if (m_hundredFlowersList.Count != 0) {
				if (m_saveHundredNum [m_currentTest] <= 10) {
					if (m_hundredFlowersList.Count - 1 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f, 3.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f, 4 - (m_hundredFlowersList.Count - 1) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				} else if (m_hundredFlowersList.Count - 1 < 20) {
					if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f, 4 - (m_hundredFlowersList.Count - 1) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				} else if (m_hundredFlowersList.Count - 1 < 40) {
					if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + ((m_hundredFlowersList.Count - 1 - 20) % 2 + 2) * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1 - 20) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x, 4 - (m_hundredFlowersList.Count - 1 - 20) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				} else if (m_hundredFlowersList.Count - 1 < 60) {
					if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + (m_hundredFlowersList.Count - 1) % 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1 - 20) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f, 4 - (m_hundredFlowersList.Count - 1 - 20) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				} else if (m_hundredFlowersList.Count - 1 < 80) {
					if ((m_hundredFlowersList.Count - 1) % 2 != 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + ((m_hundredFlowersList.Count - 1 - 20) % 2 + 2) * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x,
                            4 - (m_hundredFlowersList.Count - 1 - 40) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					} else if ((m_hundredFlowersList.Count - 1) % 2 == 0) {
						m_hundredPetals.transform.position = new Vector3 (-2.3f + 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.x, 4 - (m_hundredFlowersList.Count - 1 - 40) / 2 * m_hundredPetals.GetComponent<Renderer> ().bounds.size.y - 0.5f, 0f);
					}
				}
			} else {
				m_hundredPetals.transform.position = new Vector3 (-2.3f, 3.5f, 0f);
			}
			m_hundredPetals.transform.Find ("Sprig").gameObject.SetActive (true);
			m_hundredPetals.transform.Find ("Sprig").GetComponent<SpriteRenderer> ().sortingOrder = 2;
			m_hundredPetals.transform.Find ("Colour1").gameObject.SetActive (false);
			m_hundredPetals.GetComponent<SpriteRenderer> ().enabled = true;

			// Snapshots of position, scale and angle are taken before any tween, so that the
			// ten-flowers can be sent back to where they were.
			Vector3[] m_tempOnePetalPos = new Vector3[m_tenFlowerList.Count];
			Vector3[] m_tempOnePetalScale = new Vector3[m_tenFlowerList.Count];
			Vector3[] m_tempOnePetaleulerAngles = new Vector3[m_tenFlowerList.Count];
			for (int i = 0; i < m_tenFlowerList.Count; ++i) {
				m_tempOnePetalPos [i] = m_tenFlowerList [i].transform.position;
				m_tempOnePetalScale [i] = m_tenFlowerList [i].transform.localScale;
				m_tempOnePetaleulerAngles [i] = m_tenFlowerList [i].transform.eulerAngles;
			}
			//flower placement
			for (int i = 0; i < m_tenFlowerList.Count; ++i) {
				// Each of the existing ten-flowers goes to one slot, starting from the last list
				// entry at Flower0. Slots from Count upward stay empty.
				iTween.MoveTo (m_tenFlowerList [m_tenFlowerList.Count - 1 - i],
					iTween.Hash ("x", m_hundredPetals.transform.Find ("Colour").Find ("Flower" + i).transform.position.x,
						"y", m_hundredPetals.transform.Find ("Colour").Find ("Flower" + i).transform.position.y,
						"time", 0.5f,
						"easeType", "linear"));
				// The newest entry of m_hundredFlowersList is m_hundredPetals, so this is the same
				// parent scale times slot scale used on the full-regroup path.
				iTween.ScaleTo (m_tenFlowerList [m_tenFlowerList.Count - 1 - i],
					iTween.Hash ("x", m_hundredPetals.transform.localScale.x * m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + i).transform.localScale.x,
						"y", m_hundredPetals.transform.localScale.y * m_hundredFlowersList [m_hundredFlowersList.Count - 1].transform.Find ("Colour").Find ("Flower" + i).transform.localScale.y,
						"time", 0.5f,
						"easeType", "linear"));
				iTween.RotateTo (m_tenFlowerList [m_tenFlowerList.Count - 1 - i],
					iTween.Hash ("z", m_hundredPetals.transform.Find ("Colour").Find ("Flower" + i).transform.eulerAngles.z,
						"time", 0.5f,
						"easeType", "linear"));
			}
			//do something about the arrow
			if (m_currentLevel < 2) {
				// Below level 2, a failed attempt also hides the arrows, the rabbit ground and the
				// random number, and sets m_controlArrow.
				m_rabbitGround.SetActive (false);
				m_hundredArrow.SetActive (false);
				m_oneArrow.SetActive (false);
				m_tenArrow.SetActive (false);
				m_thousandArrowFromHundred.SetActive (false);
				m_thousandArrowFromTen.SetActive (false);
				m_randomNum.SetActive (false);

				m_controlArrow = true;
				// At level 1 the arrow objects are destroyed and the player's BoxCollider2D is
				// given a fixed size and offset.
				if (m_currentLevel == 1) {
					for (int i = 0; i < m_arrowList.Count; ++i) {
						Destroy (m_arrowList [i]);
					}
					p_player.GetComponent<BoxCollider2D> ().size = new Vector2 (1.18f, 2.97f);
					p_player.GetComponent<BoxCollider2D> ().offset = new Vector2 (0, 0.05f);
				}
			}
			// The 0.5s wait matches the tween time, so the blinking starts once the ten-flowers
			// are seated.
			yield return new WaitForSeconds (0.5f);

			// Only the empty slots, from index Count to 9, blink in red. Example: with 7
			// ten-flowers, Flower7, Flower8 and Flower9 blink. The three on/off cycles take 0.1s
			// per step.
			for (int i = m_tenFlowerList.Count; i < 10; ++i) {
				m_hundredPetals.transform.Find ("Red").Find ("Flower" + i).GetComponent<SpriteRenderer> ().enabled = true;
			}
			yield return new WaitForSeconds (0.1f);

			for (int i = m_tenFlowerList.Count; i < 10; ++i) {
				m_hundredPetals.transform.Find ("Red").Find ("Flower" + i).GetComponent<SpriteRenderer> ().enabled = false;
			}
			yield return new WaitForSeconds (0.1f);

			for (int i = m_tenFlowerList.Count; i < 10; ++i) {
				m_hundredPetals.transform.Find ("Red").Find ("Flower" + i).GetComponent<SpriteRenderer> ().enabled = true;
			}
			yield return new WaitForSeconds (0.1f);

			for (int i = m_tenFlowerList.Count; i < 10; ++i) {
				m_hundredPetals.transform.Find ("Red").Find ("Flower" + i).GetComponent<SpriteRenderer> ().enabled = false;
			}
			yield return new WaitForSeconds (0.1f);

			for (int i = m_tenFlowerList.Count; i < 10; ++i) {
				m_hundredPetals.transform.Find ("Red").Find ("Flower" + i).GetComponent<SpriteRenderer> ().enabled = true;
			}
			yield return new WaitForSeconds (0.1f);

			for (int i = m_tenFlowerList.Count; i < 10; ++i) {
				m_hundredPetals.transform.Find ("Red").Find ("Flower" + i).GetComponent<SpriteRenderer> ().enabled = false;
			}

			//aviod the first level
			if (m_currentLevel > 1) {
				// Above level 1 the attempt is undone. Each ten-flower tweens back to its
				// snapshot, and the temporary hundred is destroyed and removed from the list.
				for (int i = 0; i < m_tenFlowerList.Count; ++i) {
					iTween.MoveTo (m_tenFlowerList [i],
						iTween.Hash ("x", m_tempOnePetalPos [i].x,
							"y", m_tempOnePetalPos [i].y,
							"time", 0.5f,
							"easeType", "linear"));
					iTween.ScaleTo (m_tenFlowerList [i],
						iTween.Hash ("x", m_tempOnePetalScale [i].x,
							"y", m_tempOnePetalScale [i].y,
							"time", 0.5f,
							"easeType", "linear"));
					iTween.RotateTo (m_tenFlowerList [i],
						iTween.Hash ("z", m_tempOnePetaleulerAngles [i].z,
							"time", 0.5f,
							"easeType", "linear"));
				}

				// The hundred is destroyed at once, without waiting for the return tweens, because
				// the ten-flowers are not its children on this path.
				Destroy (m_hundredPetals);
				m_hundredFlowersList.Remove (m_hundredFlowersList [m_hundredFlowersList.Count - 1]);

				yield return new WaitForSeconds (0.5f);
				m_duringAnimation = false;
			} else {
				// At levels 0 and 1 the ten-flowers are parented to the hundred so that they move
				// with it.
				for (int i = 0; i < m_tenFlowerList.Count; ++i) {
					m_tenFlowerList [i].transform.SetParent (m_hundredPetals.transform);
					// Each flower takes the local scale of its slot, which mirrors the reversed
					// mapping used for the tweens. Under the parent's scale, this matches the
					// world scale they were tweened to.
					m_tenFlowerList [i].transform.localScale = m_hundredPetals.transform.Find ("Colour").Find ("Flower" + (m_tenFlowerList.Count - 1 - i)).localScale;
				}

				// The hundred and its ten-flowers slide down to y = -5.25 over 1s before the round
				// is finished.
				iTween.MoveTo (m_hundredPetals, 
					iTween.Hash ("y", -5.25f,
						"time", 1f,
						"easeType", "linear"));

				yield return new WaitForSeconds (1f);

				// m_testEnded stops the code at the end from handing control back after the round is
				// marked wrong and finished.
				m_testEnded = true;
				m_currentTestIsCorrect = false;
				// The beacon goes to the hundred's final x plus 0.15, with y and z set to 0.
				p_beaconMiddle.transform.position = new Vector3 (m_hundredPetals.transform.position.x + 0.15f, 0f, 0f);
				Finish ();
			}
		}

		// Shared tail for both paths: a last 0.5s pause before control may be handed back.
		yield return new WaitForSeconds (0.5f);

		// The && binds tighter than ||. Control is returned at every level other than 1, and at
		// level 1 only while m_tempIndex is below the number of arrows.
		if (m_currentLevel == 1 && m_tempIndex < m_arrowList.Count || m_currentLevel != 1) {
			// A finished round stays locked, so m_controlRodo and m_duringAnimation are not
			// cleared.
			if (!m_testEnded) {
				m_controlRodo = false;
				m_duringAnimation = false;
			}
		}
	}
}
