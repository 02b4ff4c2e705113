/*
 * Routes touch events for answering on a bead board one column at a time: a touch previews a
 * choice, and a separate confirm button commits it. An "enter" on a bead or zero object stores it
 * in m_hoveredObj and m_pickedObj, lights a preview of that many beads and shows the digit on a
 * label. A "down" on p_iOSConfirmButton then commits m_pickedObj for its column. Object names
 * carry the data: the first four characters pick the list, the fifth is the digit, and for zero
 * objects the sixth is the column index. Each commit locks the current column's colliders, unlocks
 * the next column's, and starts an add or multiply answer coroutine.
 */
using UnityEngine;
using Vectrosity;

public partial class ArithmeticAlgorithmManager : SectionManager {

	/// <summary>
	/// Takes the touched object and an event name. Only "enter" on board objects and "down" on the
	/// confirm button change the board; any other event on a board object only updates
	/// m_hoveredObj.
	/// </summary>
	void iOSMouseActions( GameObject sender, string eventString ){
		// m_hoveredObj follows every non-confirm sender for every event, but only an "enter"
		// copies it into m_pickedObj. Confirm therefore commits the last entered object, not
		// necessarily the last touched one.
		if( sender != p_iOSConfirmButton ){
			m_hoveredObj = sender;
		}

		if( sender != p_iOSConfirmButton ){
			// The four-character prefix selects the branch below. A name shorter than four
			// characters makes Substring throw, and an unmatched prefix still becomes m_pickedObj
			// but shows no preview.
			string check = sender.name.Substring( 0, 4 );

			// Every "enter" first restores each zero object whose collider is enabled to its idle
			// look: child 0 sprite on, child 1 off, and the child 3 label hidden and emptied. This
			// undoes an earlier zero preview before the new one is drawn.
			if( eventString == "enter" ){
				for( int i = 0; i < m_listZero.Count; i++ ){
					if( m_listZero[ i ].GetComponent< BoxCollider2D >().enabled ){
						m_listZero[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = true;
						m_listZero[ i ].transform.GetChild( 1 ).GetComponent< SpriteRenderer >().enabled = false;

						m_listZero[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
					}
				}

				// The bead branches share one pattern. Each turns on the confirm button, clears
				// the child 0 highlight and label on the list's clickable beads, then lights child
				// 0 on the first N beads, where N is the digit at name index 4. For example,
				// "Cent3" lights beads 0 to 2 of m_listBeadHundredthCenti and shows "3" on the
				// touched object's label.
				if( check == "Cent" ){
					ChangeiOSConfirmButton( true );
					m_hoveredObj = sender;

					// Only beads with an enabled collider are cleared, so committed beads in
					// earlier columns keep their sprites.
					for( int i = 0; i < m_listBeadTen.Count; i++ ){
						if( m_listBeadHundredthCenti[ i ].GetComponent< BoxCollider2D >().enabled ){
							m_listBeadHundredthCenti[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadHundredthCenti[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadHundredthCenti[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}
					}

					// int.Parse throws if the fifth character is not a digit. N must not exceed
					// the length of the list being lit.
					for( int i = 0; i < int.Parse( m_hoveredObj.name.Substring( 4, 1 ) ); i++ ){
						m_listBeadHundredthCenti[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = true;
					}

					// Child 3 is the label sprite, and the TextMesh on its first child receives
					// the digit, so the chosen count appears beside the touched object.
					m_hoveredObj.transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = true;
					m_hoveredObj.transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = m_hoveredObj.name.Substring( 4, 1 );
				}

				// Same preview as the Cent branch, applied to m_listBeadTenthDiec.
				if( check == "Diec" ){
					ChangeiOSConfirmButton( true );
					m_hoveredObj = sender;

					for( int i = 0; i < m_listBeadTen.Count; i++ ){
						if( m_listBeadTenthDiec[ i ].GetComponent< BoxCollider2D >().enabled ){
							m_listBeadTenthDiec[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadTenthDiec[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTenthDiec[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}
					}

					for( int i = 0; i < int.Parse( m_hoveredObj.name.Substring( 4, 1 ) ); i++ ){
						m_listBeadTenthDiec[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = true;
					}

					m_hoveredObj.transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = true;
					m_hoveredObj.transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = m_hoveredObj.name.Substring( 4, 1 );
				}

				// Same preview, applied to m_listBeadIndiviual.
				if( check == "Indi" ){
					ChangeiOSConfirmButton( true );
					m_hoveredObj = sender;

					for( int i = 0; i < m_listBeadTen.Count; i++ ){
						if( m_listBeadIndiviual[ i ].GetComponent< BoxCollider2D >().enabled ){
							m_listBeadIndiviual[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadIndiviual[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadIndiviual[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}
					}

					for( int i = 0; i < int.Parse( m_hoveredObj.name.Substring( 4, 1 ) ); i++ ){
						m_listBeadIndiviual[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = true;
					}

					m_hoveredObj.transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = true;
					m_hoveredObj.transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = m_hoveredObj.name.Substring( 4, 1 );
				}

				// Same preview, applied to m_listBeadTen.
				if( check == "Tenn" ){
					ChangeiOSConfirmButton( true );
					m_hoveredObj = sender;

					for( int i = 0; i < m_listBeadTen.Count; i++ ){
						if( m_listBeadTen[ i ].GetComponent< BoxCollider2D >().enabled ){
							m_listBeadTen[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadTen[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTen[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}
					}

					for( int i = 0; i < int.Parse( m_hoveredObj.name.Substring( 4, 1 ) ); i++ ){
						m_listBeadTen[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = true;
					}

					m_hoveredObj.transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = true;
					m_hoveredObj.transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = m_hoveredObj.name.Substring( 4, 1 );
				}

				// A zero object clears the preview on all four bead lists, not just its own
				// column, since choosing zero lights no beads. Only beads with an enabled collider
				// are reset.
				if( check == "zero" ){
					ChangeiOSConfirmButton( true );
					m_hoveredObj = sender;

					for( int i = 0; i < m_listBeadTen.Count; i++ ){
						if( m_listBeadHundredthCenti[ i ].GetComponent< BoxCollider2D >().enabled ){
							m_listBeadHundredthCenti[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadHundredthCenti[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadHundredthCenti[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}

						if( m_listBeadTenthDiec[ i ].GetComponent< BoxCollider2D >().enabled ){
							m_listBeadTenthDiec[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadTenthDiec[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTenthDiec[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}

						if( m_listBeadIndiviual[ i ].GetComponent< BoxCollider2D >().enabled ){
							m_listBeadIndiviual[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadIndiviual[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadIndiviual[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}

						if( m_listBeadTen[ i ].GetComponent< BoxCollider2D >().enabled ){
							m_listBeadTen[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadTen[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTen[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}
					}

					// Instead of lighting beads, the zero object switches on its own child 1
					// sprite. The reset at the top of the "enter" path turns it off again on the
					// next enter.
					m_hoveredObj.transform.GetChild( 1 ).GetComponent< SpriteRenderer >().enabled = true;

					m_hoveredObj.transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = true;
					// The label shows character 4 of the zero object's name, which the confirm
					// branch checks against "0".
					m_hoveredObj.transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = m_hoveredObj.name.Substring( 4, 1 );
				}

				// m_pickedObj keeps the choice that confirm will commit. If confirm is pressed before
				// any "enter", m_pickedObj is still unset and reading its name fails.
				m_pickedObj = m_hoveredObj;
			}
		}

		// Confirm acts on m_pickedObj, not on sender. Events other than "down" on the button do
		// nothing.
		if( sender == p_iOSConfirmButton ){
			string check = m_pickedObj.name.Substring( 0, 4 );
			if( eventString == "down" ){
				// m_click is incremented and m_duringAnimation is raised before any column check,
				// so both change even when m_pickedObj matches no column.
				m_click++;
				m_duringAnimation = true;

				// The four blocks below are separate ifs, one per column in the order Cent (0),
				// Diec (1), Indi (2), Tenn (3). A zero object picks its column by name index 5, so
				// "zero02" commits column 2. Only one block matches, because neither check nor
				// m_pickedObj changes between them.
				if( check == "Cent" || ( check == "zero" && m_pickedObj.name.Substring( 5, 1 ) == "0" ) ){
					ChangeiOSConfirmButton( false );

					// The column's equation text turns grey (141,141,141) once its digit is
					// committed.
					m_listTextEquation3[ 0 ].GetComponent< TextMesh >().color = new Color32( 141, 141, 141, 255 );

					if( check == "Cent" ){
						for( int i = 0; i < int.Parse( m_pickedObj.name.Substring( 4, 1 ) ); i++ ){
							// Committing swaps each previewed bead from its child 0 sprite to its
							// child 2 sprite and clears its label, so the first N beads keep the
							// committed look.
							m_listBeadHundredthCenti[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadHundredthCenti[ i ].transform.GetChild( 2 ).GetComponent< SpriteRenderer >().enabled = true;

							m_listBeadHundredthCenti[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadHundredthCenti[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}

						// The column's zero object gets its child 0 sprite back and loses its
						// label, since beads were chosen instead of zero.
						m_listZero[ 0 ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = true;

						m_listZero[ 0 ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 0 ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
					}else if( check == "zero" && m_pickedObj.name.Substring( 4, 1 ) == "0" ){
						m_listZero[ 0 ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 0 ].transform.GetChild( 2 ).GetComponent< SpriteRenderer >().enabled = true;

						m_listZero[ 0 ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 0 ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;

						for( int i = 0; i < m_listBeadHundredthCenti.Count; i++ ){
							m_listBeadHundredthCenti[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadHundredthCenti[ i ].transform.GetChild( 1 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadHundredthCenti[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadHundredthCenti[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}
					}

					// Control passes to the next column: this column's beads stop taking touches
					// and m_listBeadTenthDiec's beads start. The loop uses
					// m_listBeadHundredthCenti.Count for both lists.
					for( int i = 0; i < m_listBeadHundredthCenti.Count; i++ ){
						m_listBeadHundredthCenti[ i ].GetComponent< BoxCollider2D >().enabled = false;
						m_listBeadTenthDiec[ i ].GetComponent< BoxCollider2D >().enabled = true;
					}

					// The zero objects move forward in step, so m_listZero[1] becomes the
					// clickable zero for the next column.
					m_listZero[ 0 ].GetComponent< BoxCollider2D >().enabled = false;
					m_listZero[ 1 ].GetComponent< BoxCollider2D >().enabled = true;

					// Level 0, and odd-numbered tests on level 2, use the addition answer
					// coroutine; every other case uses the multiplication one. For example, level
					// 2 with test 3 gives 3 % 2 == 1 and runs EquationAddAnswer, while test 4 runs
					// EquationMulAnswer.
					if( 0 == m_currentLevel || ( 2 == m_currentLevel && 1 == m_currentTest % 2 ) )
						StartCoroutine( EquationAddAnswer() );
					else
						StartCoroutine( EquationMulAnswer() );
				}

				// Column 1 repeats the column 0 steps with m_listBeadTenthDiec and m_listZero[1].
				// It then hands off to m_listBeadIndiviual and m_listZero[2].
				if( check == "Diec" || ( check == "zero" && m_pickedObj.name.Substring( 5, 1 ) == "1" ) ){
					ChangeiOSConfirmButton( false );

					m_listTextEquation3[ 1 ].GetComponent< TextMesh >().color = new Color32( 141, 141, 141, 255 );

					if( check == "Diec" ){
						for( int i = 0; i < int.Parse( m_pickedObj.name.Substring( 4, 1 ) ); i++ ){
							m_listBeadTenthDiec[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTenthDiec[ i ].transform.GetChild( 2 ).GetComponent< SpriteRenderer >().enabled = true;

							m_listBeadTenthDiec[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTenthDiec[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}

						m_listZero[ 1 ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = true;

						m_listZero[ 1 ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 1 ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
					}else if( check == "zero" && m_pickedObj.name.Substring( 4, 1 ) == "0" ){
						m_listZero[ 1 ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 1 ].transform.GetChild( 2 ).GetComponent< SpriteRenderer >().enabled = true;

						m_listZero[ 1 ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 1 ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;

						for( int i = 0; i < m_listBeadTenthDiec.Count; i++ ){
							m_listBeadTenthDiec[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTenthDiec[ i ].transform.GetChild( 1 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadTenthDiec[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTenthDiec[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}
					}

					for( int i = 0; i < m_listBeadTenthDiec.Count; i++ ){
						m_listBeadTenthDiec[ i ].GetComponent< BoxCollider2D >().enabled = false;
						m_listBeadIndiviual[ i ].GetComponent< BoxCollider2D >().enabled = true;
					}

					m_listZero[ 1 ].GetComponent< BoxCollider2D >().enabled = false;
					m_listZero[ 2 ].GetComponent< BoxCollider2D >().enabled = true;

					if( 0 == m_currentLevel || ( 2 == m_currentLevel && 1 == m_currentTest % 2 ) )
						StartCoroutine( EquationAddAnswer1() );
					else
						StartCoroutine( EquationMulAnswer1() );
				}

				// Column 2 follows the same steps. Unlike the others, it also sets
				// m_listTextEquation3[2] dark (35,35,35) while greying index 3.
				if( check == "Indi" || ( check == "zero" && m_pickedObj.name.Substring( 5, 1 ) == "2" ) ){
					ChangeiOSConfirmButton( false );

					m_listTextEquation3[ 2 ].GetComponent< TextMesh >().color = new Color32( 35, 35, 35, 255 );
					m_listTextEquation3[ 3 ].GetComponent< TextMesh >().color = new Color32( 141, 141, 141, 255 );

					if( check == "Indi" ){
						for( int i = 0; i < int.Parse( m_pickedObj.name.Substring( 4, 1 ) ); i++ ){
							m_listBeadIndiviual[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadIndiviual[ i ].transform.GetChild( 2 ).GetComponent< SpriteRenderer >().enabled = true;

							m_listBeadIndiviual[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadIndiviual[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}

						m_listZero[ 2 ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = true;

						m_listZero[ 2 ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 2 ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
					}else if( check == "zero" && m_pickedObj.name.Substring( 4, 1 ) == "0" ){
						m_listZero[ 2 ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 2 ].transform.GetChild( 2 ).GetComponent< SpriteRenderer >().enabled = true;

						m_listZero[ 2 ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 2 ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;

						for( int i = 0; i < m_listBeadIndiviual.Count; i++ ){
							m_listBeadIndiviual[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadIndiviual[ i ].transform.GetChild( 1 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadIndiviual[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadIndiviual[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}
					}

					// Column 2 unlocks m_listBeadTen and m_listZero[3], the last column.
					for( int i = 0; i < m_listBeadIndiviual.Count; i++ ){
						m_listBeadIndiviual[ i ].GetComponent< BoxCollider2D >().enabled = false;
						m_listBeadTen[ i ].GetComponent< BoxCollider2D >().enabled = true;
					}

					m_listZero[ 2 ].GetComponent< BoxCollider2D >().enabled = false;
					m_listZero[ 3 ].GetComponent< BoxCollider2D >().enabled = true;

					if( 0 == m_currentLevel || ( 2 == m_currentLevel && 1 == m_currentTest % 2 ) )
						StartCoroutine( EquationAddAnswer2() );
					else
						StartCoroutine( EquationMulAnswer2() );
				}

				// The last column, Tenn or a zero whose name index 5 is "3", has no next column.
				// After committing, it only disables colliders and unlocks nothing.
				if( check == "Tenn" || ( check == "zero" && m_pickedObj.name.Substring( 5, 1 ) == "3" ) ){
					ChangeiOSConfirmButton( false );

					m_listTextEquation3[ 4 ].GetComponent< TextMesh >().color = new Color32( 141, 141, 141, 255 );

					if( check == "Tenn" ){
						for( int i = 0; i < int.Parse( m_pickedObj.name.Substring( 4, 1 ) ); i++ ){
							m_listBeadTen[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTen[ i ].transform.GetChild( 2 ).GetComponent< SpriteRenderer >().enabled = true;

							m_listBeadTen[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTen[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}

						m_listZero[ 3 ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = true;

						m_listZero[ 3 ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 3 ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
					}else if( check == "zero" && m_pickedObj.name.Substring( 4, 1 ) == "0" ){
						m_listZero[ 3 ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 3 ].transform.GetChild( 2 ).GetComponent< SpriteRenderer >().enabled = true;

						m_listZero[ 3 ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
						m_listZero[ 3 ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;

						for( int i = 0; i < m_listBeadIndiviual.Count; i++ ){
							m_listBeadTen[ i ].transform.GetChild( 0 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTen[ i ].transform.GetChild( 1 ).GetComponent< SpriteRenderer >().enabled = false;

							m_listBeadTen[ i ].transform.GetChild( 3 ).GetComponent< SpriteRenderer >().enabled = false;
							m_listBeadTen[ i ].transform.GetChild( 3 ).GetChild( 0 ).GetComponent< TextMesh >().text = null;
						}
					}

					// The loop runs to m_listBeadIndiviual.Count while switching off m_listBeadTen
					// colliders.
					for( int i = 0; i < m_listBeadIndiviual.Count; i++ ){
						m_listBeadTen[ i ].GetComponent< BoxCollider2D >().enabled = false;
					}

					// With m_listZero[3] also switched off, none of the zero objects or bead lists
					// handled here is left clickable by this method.
					m_listZero[ 3 ].GetComponent< BoxCollider2D >().enabled = false;

					// The same level and test rule picks EquationAddAnswer3 or EquationMulAnswer3
					// for the final column.
					if( 0 == m_currentLevel || ( 2 == m_currentLevel && 1 == m_currentTest % 2 ) )
						StartCoroutine( EquationAddAnswer3() );
					else
						StartCoroutine( EquationMulAnswer3() );
				}
			}
		}
	}
}
