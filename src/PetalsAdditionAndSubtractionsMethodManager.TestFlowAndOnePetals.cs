/*
 * Runs one test of a flower-and-petal subtraction exercise: it resets and rebuilds the scene
 * between tests, scores a finished test, and animates regrouping and the ones column. NewTest
 * destroys both parent objects and clears every tracking list before BuildSectionUI runs, so the
 * lists start empty for the new build. MoveComposeFloaer breaks the last addend ten or hundred
 * into ten smaller pieces and re-grids that column, while MoveNum animates the matching digit
 * borrow on m_whiteBox. MoveOnePetals pairs augend petals with addend petals. It then calls
 * ShowNumButton or MoveErrorObject after an iTween delay, and in the second case first collects
 * the mismatched objects in m_errorFlowerArray. Finish moves the player and advances m_currentTest
 * only when m_currentTestIsCorrect is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PetalsAdditionAndSubtractionsMethodManager : SectionManager
{
		/// <summary>
		/// NewTest itself leaves m_currentTestIsCorrect untouched, so this path clears it before
		/// rebuilding the same test.
		/// </summary>
		void RedoCurrentTest ()
		{
				m_currentTestIsCorrect = false;

				NewTest ();
		}

		protected override void NewTest ()
		{
				// Unity destroys these after the current update, so the old objects stay for the
				// rest of this frame while BuildSectionUI builds new ones; pieces spawned by
				// MoveComposeFloaer sit under m_removeParent and go with it.
				Destroy (m_fixedParent);
				Destroy (m_removeParent);

				// Clearing all nine lists drops references to objects under the destroyed parents
				// before BuildSectionUI fills them again.
				m_addendOneArray.Clear ();
				m_addendTenArray.Clear ();
				m_addendHundredArray.Clear ();

				m_augendOneArray.Clear ();
				m_augendTenArray.Clear ();
				m_augendHundredArray.Clear ();

				m_clickFlowerArray.Clear ();
				m_moveFlowerArray.Clear ();
				m_errorFlowerArray.Clear ();

				BuildSectionUI ();

				// These flags are reset after the build; m_duringAnimation and m_controlRodo are
				// also cleared by ControlRodo after a regroup.
				m_duringAnimation = false;
				m_controlRodo = false;
				m_clickFlag = false;

				m_TempNum = 0;
		}

		void UpdatePlayerOnFailure ()
		{
				// Starts from the beacon's own position and changes only x, so with an empty error
				// list the beacon does not move.
				Vector3 wrongPos = p_beaconMiddle.transform.position;
				// The first error object sets x; each later one replaces it only when it lies left
				// of the object just before it in the list, not left of the running value.
				// Example: x values 2, 3, 1 give 1; values 1, 3, 2 give 2.
				for (int i = 0; i < m_errorFlowerArray.Count; i++) {
						if (i == 0) {
								wrongPos.x = m_errorFlowerArray [i].transform.position.x;
						} else if (m_errorFlowerArray [i].transform.position.x < m_errorFlowerArray [i - 1].transform.position.x) {
								wrongPos.x = m_errorFlowerArray [i].transform.position.x;
						}
				}

				p_beaconMiddle.transform.position = wrongPos;

				// The base failure handling runs after the beacon has been moved.
				base.UpdatePlayerOnFailure ();
		}


		void Finish ()
		{
				// The player goes to fixed x -8.5 and to a y equal to the walking path's y plus
				// the full rendered height of the path.
				p_player.transform.position = new Vector3 (-8.5f, m_walkingPath.transform.position.y + 
						 m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0.0f);

				if (m_currentTestIsCorrect) {
						m_currentTest++;
						// The increment comes first, so progress includes the test just finished;
						// the float cast avoids integer division, e.g. 3 of 10 tests gives 0.3
						// rather than 0.
						float normalizedProgress = (float)m_currentTest / m_maxTest;

						base.UpdatePlayerOnSuccess ();
						base.UpdateStatusBarOnSuccess (normalizedProgress);		

				} else {

						// Calls this class's UpdatePlayerOnFailure, which moves the beacon and
						// then runs the base version.
						UpdatePlayerOnFailure ();					
						base.UpdateStatusBarOnFailure ();
				}
		}

		/// <summary>
		/// Clears both flags 0.2 s after it starts; MoveComposeFloaer starts it last, so they clear
		/// while that call's 0.5 s tweens are still running.
		/// </summary>
		IEnumerator ControlRodo(){
			yield return new WaitForSeconds (0.2f);
			m_controlRodo = false;
			m_duringAnimation = false;

		}

		/// <summary>
		/// Destroys m_flowerIsZero, marks m_composeTen as an error, and calls MoveErrorObject 0.5 s
		/// later through an iTween MoveTo that gives no position and is used for its oncomplete
		/// callback.
		/// </summary>
		void TenFlowerIsZero(){
			Destroy (m_flowerIsZero);
			m_errorFlowerArray.Add (m_composeTen);
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}

		/// <summary>
		/// Hundreds counterpart of TenFlowerIsZero, using m_hundredFlowerIsZero and
		/// m_composeHundred.
		/// </summary>
		void HundredFlowerIsZero(){
			Destroy (m_hundredFlowerIsZero);
			m_errorFlowerArray.Add (m_composeHundred);
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}

		/// <summary>
		/// str is compared with object names, so either the compose object or its borrow background
		/// runs the same branch, and any other string does nothing. Every lookup goes through
		/// Transform.Find by child name, so a missing or renamed child yields null and the
		/// following member access throws.
		/// </summary>
		IEnumerator MoveNum(string str){

			if(str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name){
				// The tens Remainder is placed one unit above the tens digit.
				m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").position = new Vector3 (m_whiteBox.transform.Find ("AddendTenNum").position.x, m_whiteBox.transform.Find ("AddendTenNum").position.y+1, 0);

				// When ShowMoveText reads 1, the tens digit counts as having received ten from the
				// hundreds, so the new value is digit + 10 - 1; otherwise it is digit - 1.
				// Example: tens "3" gives "12" or "2". int.Parse throws if either text is not an
				// integer.
				if (int.Parse (m_whiteBox.transform.Find ("AddendTenNum").Find ("ShowMoveText").GetComponent<TextMesh> ().text) == 1) {
						m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").GetComponent<TextMesh> ().text = (int.Parse (m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text) + 10 - 1).ToString ();
				} else {
				m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").GetComponent<TextMesh> ().text =(int.Parse (m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text)-1).ToString ();
			}

			// MoveText slides 1 unit right over 0.5 s, and Remainder appears 0.05 s in. MoveText
			// then rises 0.5 units and is hidden 0.45 s into that second tween.
			iTween.MoveTo (m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendTenNum").position.x+1,"time", 0.5f , "easeType", "linear"));
			yield return new WaitForSeconds (0.05f);
			m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").gameObject.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendTenNum").position.y+0.5f,"time", 0.5f , "easeType", "linear"));
			yield return new WaitForSeconds (0.45f);
			m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject.SetActive (false);

			// The ones digit's MoveText then appears 0.3 left of and 0.5 above the ones digit.
			m_whiteBox.transform.Find ("AddendOneNum").Find ("MoveText").position = new Vector3 (m_whiteBox.transform.Find ("AddendOneNum").position.x-0.3f, m_whiteBox.transform.Find ("AddendOneNum").position.y+0.5f, 0);
			m_whiteBox.transform.Find ("AddendOneNum").Find ("MoveText").gameObject.SetActive (true);
			

			}else if(str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name){

				// Same sequence one column up: the hundreds Remainder shows the hundreds digit
				// minus 1.
				m_whiteBox.transform.Find ("AddendHundredNum").Find ("Remainder").position = new Vector3 (m_whiteBox.transform.Find ("AddendHundredNum").position.x, m_whiteBox.transform.Find ("AddendHundredNum").position.y+1, 0);
				m_whiteBox.transform.Find ("AddendHundredNum").Find ("Remainder").GetComponent<TextMesh> ().text =(int.Parse (m_whiteBox.transform.Find ("AddendHundredNum").GetComponent<TextMesh> ().text)-1).ToString ();
				iTween.MoveTo (m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendHundredNum").position.x+1,"time", 0.5f , "easeType", "linear"));
				yield return new WaitForSeconds (0.05f);
				m_whiteBox.transform.Find ("AddendHundredNum").Find ("Remainder").gameObject.SetActive (true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo (m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendHundredNum").position.y+0.5f,"time", 0.5f , "easeType", "linear"));
				yield return new WaitForSeconds (0.45f);
				m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject.SetActive (false);

				// The tens ShowMoveText then appears at the same offset, and the tens Remainder
				// becomes digit + 10 - 1, e.g. "0" gives "9".
				m_whiteBox.transform.Find ("AddendTenNum").Find ("ShowMoveText").position = new Vector3 (m_whiteBox.transform.Find ("AddendTenNum").position.x-0.3f, m_whiteBox.transform.Find ("AddendTenNum").position.y+0.5f, 0);
				m_whiteBox.transform.Find ("AddendTenNum").Find ("ShowMoveText").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").GetComponent<TextMesh> ().text =(int.Parse (m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text) + 10-1).ToString ();
			}
		}


		/// <summary>
		/// Expects the last object in m_addendTenArray or m_addendHundredArray to have children
		/// Pos1 through Pos10, one per new piece.
		/// </summary>
		void MoveComposeFloaer(string str){

			// Re-measured on every call from the TransparentUp child of m_one; m_oY and m_oX set
			// the petal grid spacing below.
			m_oY = m_one.transform.Find ("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_oX = m_one.transform.Find ("TransparentUp").GetComponent<Renderer>().bounds.size.x;


			if(str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name){				
				
				for (int i = 0; i < 10; i++) {
						
						// Each petal copies the world position, rotation and local scale of its
						// Pos child and shows the colour child for the current test. It is
						// parented to m_removeParent, so NewTest destroys it.
						GameObject petal = Instantiate (m_petalPrefab);
						petal.transform.position = m_addendTenArray [m_addendTenArray.Count - 1].transform.Find ("Pos" + (i + 1).ToString ()).position;
						petal.transform.eulerAngles = m_addendTenArray [m_addendTenArray.Count - 1].transform.Find ("Pos" + (i + 1).ToString ()).eulerAngles;
						petal.transform.localScale = m_addendTenArray [m_addendTenArray.Count - 1].transform.Find ("Pos" + (i + 1).ToString ()).localScale;
						petal.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
						m_addendOneArray.Add (petal);
						petal.transform.SetParent (m_removeParent.transform);
				}

				// The broken ten is hidden and dropped from the list; List.Remove takes the first
				// element equal to it.
				m_addendTenArray [m_addendTenArray.Count - 1].SetActive (false);
				m_addendTenArray.Remove (m_addendTenArray [m_addendTenArray.Count - 1]);
					
				// Five-column grid: petal i goes to row i/5 and column i%5. Rows step down by
				// m_oY/8 and columns step right by m_oX/6. Example: i = 7 lands in row 1, column
				// 2.
				for (int i = 0; i < m_addendOneArray.Count; i++) {
					
					float tempY, tempX;
					// A count of exactly ten means no petals existed before this break; that
					// layout shifts 0.15 right, the other shifts 0.3 up, and both offset by petal
					// 0's rendered size.
					if(m_addendOneArray.Count == 10){
						tempY = m_one.transform.Find ("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - (m_oY) / 2 / 2 / 2 * (i / 5) - m_addendOneArray[0].GetComponent<Renderer> ().bounds.size.y / 2;
						tempX = m_one.transform.Find ("TransparentUp").position.x + 0.15f - m_oX / 2 + (m_oX) / 2 / 2 / 1.5f * (i % 5)  +m_addendOneArray[0].GetComponent<Renderer> ().bounds.size.x* 1.7f  - 0.68f ;

					}else{
						tempY = m_one.transform.Find ("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - (m_oY) / 2 / 2 / 2 * (i / 5) - m_addendOneArray[0].GetComponent<Renderer> ().bounds.size.y / 2;
						tempX = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + (m_oX) / 2 / 2 / 1.5f * (i % 5)   +m_addendOneArray[0].GetComponent<Renderer> ().bounds.size.x * 1.7f- 0.68f  ;
					}
						iTween.MoveTo (m_addendOneArray [i], iTween.Hash ("x", tempX, "y", tempY, "time", 0.5f, "easeType", "linear"));
						// The -30 rotation is applied at once, not tweened.
						m_addendOneArray [i].transform.eulerAngles = new Vector3 (0, 0, -30);

				}
			}else if(str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name){
				

				for (int i = 0; i < 10; i++) {
					// Same as the ten branch one level up: ten flowers built from the hundred's
					// Pos children join m_addendTenArray.
					GameObject flower = Instantiate (m_flowerPrefab);
					flower.transform.position = m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("Pos" + (i + 1).ToString ()).position;
					flower.transform.eulerAngles = m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("Pos" + (i + 1).ToString ()).eulerAngles;
					flower.transform.localScale = m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("Pos" + (i + 1).ToString ()).localScale;
					flower.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
					m_addendTenArray.Add (flower);
					flower.transform.SetParent (m_removeParent.transform);
				}

				m_addendHundredArray [m_addendHundredArray.Count - 1].SetActive (false);
				m_addendHundredArray.Remove (m_addendHundredArray [m_addendHundredArray.Count - 1]);

				// Only the ten new flowers, which are the last ten in the list, get the z rotation
				// of 30.
				for (int i = m_addendTenArray.Count - 10; i < m_addendTenArray.Count; i++) {
					m_addendTenArray [i].transform.localEulerAngles = new Vector3 (0, 0, 30);
				}

				float tempY = 0;
				float tempX = 0;

				// Above 16 flowers the grid uses 5 columns and scale 0.2; up to 16 (a 4 by 4 grid)
				// it uses 4 columns and scale 0.25. Example: with 18 flowers, i = 17 goes to row
				// 3, column 2. m_tX and m_tY set the spacing.
				for (int i = 0; i <m_addendTenArray.Count; i++) {

					if (m_addendTenArray.Count > 16) {
						
							tempY = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5-0.1f) * (i / 5);
							tempX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 +  (m_tX / 5 / 2 +0.15f) + (m_tX / 5-0.1f) * (i % 5) ;

					} else {
							tempY = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 4 / 2+ 0.15f) - (m_tY / 2 / 4 -0.15f) * (i / 4);
							tempX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + 
								(m_tX / 4 / 2+ 0.15f) + (m_tX / 4 - 0.15f) * (i % 4) ;
					}

					iTween.MoveTo (m_addendTenArray [i], iTween.Hash ("x", tempX, "y", tempY, "time", 0.5f, "easeType", "linear"));

					if (m_addendTenArray.Count <= 16) {
						iTween.ScaleTo (m_addendTenArray [i], iTween.Hash ("x", 0.25f,"y",0.25f,"time", 0.5f, "easeType", "linear"));
					} else {
						iTween.ScaleTo (m_addendTenArray [i], iTween.Hash ("x", 0.2f,"y",0.2f,"time", 0.5f, "easeType", "linear"));
					}
				}

				// Augend tens start from TransparentUp's centre y instead of its top, so they sit
				// below the addend grid; their column count and scale follow the addend count, so
				// both grids match.
				for (int i = 0; i <m_augendTenArray.Count; i++) {

					if (m_addendTenArray.Count > 16) {

						tempY = m_ten.transform.Find ("TransparentUp").position.y  - (m_tY / 2 / 5 / 2+ 0.15f) - (m_tY / 2 / 5-0.1f) * (i / 5);
						tempX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 +  
							(m_tX / 5/ 2+ 0.15f) + (m_tX / 5-0.1f) * (i % 5) ;

					} else {
						tempY = m_ten.transform.Find ("TransparentUp").position.y  - (m_tY / 2 / 4 / 2+0.15f) - (m_tY / 2 / 4 -0.1f) * (i / 4);
						tempX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + 
							(m_tX / 4 / 2+ 0.15f) + (m_tX / 4 -0.1f) * (i % 4);
					}

					iTween.MoveTo (m_augendTenArray [i], iTween.Hash ("x", tempX, "y", tempY, "time", 0.5f, "easeType", "linear"));
					if (m_augendTenArray.Count != 0) {


						if (m_addendTenArray.Count <= 16) {
							iTween.ScaleTo (m_augendTenArray [i], iTween.Hash ("x", 0.25f,"y",0.25f,"time", 0.5f, "easeType", "linear"));
						} else {
							iTween.ScaleTo (m_augendTenArray [i], iTween.Hash ("x", 0.2f,"y",0.2f,"time", 0.5f, "easeType", "linear"));
						}
					}
				}
			}
			// Started on every call, including when str matches neither branch.
			StartCoroutine (ControlRodo ());
		}

			/// <summary>
			/// Hides BlueSub, then fades each augend petal's colour child to half alpha and shows
			/// its RedMesh, the piece that later flies onto an addend petal.
			/// </summary>
			IEnumerator MoveOnePetals ()
			{
				m_subSign.transform.Find ("BlueSub").gameObject.SetActive (false);

				if(m_augendOneArray.Count != 0){
					for (int i = 0; i < m_augendOneArray.Count; i++){
							iTween.ColorTo (m_augendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
							m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
					}
				}


				// With at least as many addend petals as augend petals, each augend petal takes
				// one addend petal from the tail of the list; otherwise the branch at the end
				// pairs them from the front.
				if (m_addendOneArray.Count >= m_augendOneArray.Count) {
				
					if (m_augendOneArray.Count != 0) {
						yield return new WaitForSeconds (0.2f);
						for (int i = 0; i <m_augendOneArray.Count; i++){
							// Augend petal i targets addend index addendCount - augendCount + i,
							// the last augendCount petals. Example: 7 addend and 3 augend petals
							// target indices 4, 5 and 6.
							iTween.MoveTo (m_augendOneArray [i].transform.Find("RedMesh").gameObject, iTween.Hash ("x", m_addendOneArray [(m_addendOneArray.Count - 1) - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.x, "y", m_addendOneArray [(m_addendOneArray.Count - 1) - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.y,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.5f);
						for (int i = 0; i <m_augendOneArray.Count; i++){
							m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
							// Each balloon's sorting order is its petal's colour order plus i + 1,
							// so it draws over its own petal and later balloons draw over earlier
							// ones.
							m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + (i + 1);
							iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x",2f,"y",2f,"time", 0.5f, "easeType", "linear"));
						}
						yield return new WaitForSeconds (0.5f);
						for (int i = 0; i <m_augendOneArray.Count; i++){
							// RedMesh rises 4 units while the paired addend petal fades to half
							// alpha; 0.5 s later the RedMesh objects are hidden.
							iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
							iTween.ColorTo (m_addendOneArray [(m_addendOneArray.Count - 1) - m_augendOneArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
						}
						yield return new WaitForSeconds (0.5f);
						for (int i = 0; i <m_augendOneArray.Count; i++){
							m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
						}

					}

					// The petals left over, addend minus augend, are matched with clicked flowers
					// by index: left petal i goes to clicked flower i. Equal counts lead to
					// ShowNumButton after 0.5 s.
					if (m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count) {
						for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count ; i++) {							
					
								// The nested child with the same colour name flies to the clicked
								// flower's position and z rotation at unit scale. The outer child
								// fades to half alpha while the inner one is set to full alpha at
								// once.
								m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
							

								iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x,
							                                                                                                                          "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
								iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
							                                                                                                                             "time", 0.5f, "easeType", "linear"));
								iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
								iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
								iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));

						}
					
						iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));

					} else if (m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count) {

						// Fewer clicks than left petals: the first clickCount petals animate, and
						// the rest become errors. Example: 9 addend, 3 augend and 4 clicked give 6
						// left and 2 unclicked, so petals 0 to 3 animate and petals 4 and 5 are
						// errors.
						int unclickedCount = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
						for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count - unclickedCount; i++) {
						
							
							m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
							

							iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x,
						                                                                                                                          "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
							iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						                                                                                                                             "time", 0.5f, "easeType", "linear"));
							iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
							iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
							iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
	
						}

						for (int i = m_addendOneArray.Count - m_augendOneArray.Count - unclickedCount; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) {
							m_errorFlowerArray.Add (m_addendOneArray [i]);
						}
					
						iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));

					} else {
						// More clicks than left petals: every left petal animates, and the extra
						// clicked flowers from index leftCount upward become errors. Example: 3
						// left and 5 clicked mark clicked flowers 3 and 4.
						for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) {
						
							
							m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
							

							iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x,
							                                                                                                                         "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
							iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
							                                                                                                                            "time", 0.5f, "easeType", "linear"));
							iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
							iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
							iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
						}

						for (int i = m_addendOneArray.Count - m_augendOneArray.Count; i < m_clickFlowerArray.Count; i++) {
							m_errorFlowerArray.Add (m_clickFlowerArray [i]);
						}
						iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));

					}					

				} else {
						// The loop bound augendCount - extraAugendCount equals the addend count,
						// so augend petal i pairs with addend petal i from the front. The surplus
						// augend petals become errors and MoveErrorObject follows. Example: 5
						// augend and 3 addend pair indices 0 to 2 and mark 3 and 4.
						int extraAugendCount = m_augendOneArray.Count - m_addendOneArray.Count;
						yield return new WaitForSeconds (0.2f);
						for (int i = 0; i < m_augendOneArray.Count - extraAugendCount; i++) {
							iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendOneArray [i].transform.Find ("RedMesh").position.x,
							                                                                                        "y", m_addendOneArray [i].transform.Find ("RedMesh").position.y,"easeType", "linear", "time", 0.5f));
						}
						yield return new WaitForSeconds (0.5f);
						for (int i = 0; i <m_augendOneArray.Count -extraAugendCount; i++){
							m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
							m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + (i + 1);
							iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x",2,"y",2,"time", 0.5f, "easeType", "linear"));
						}
						yield return new WaitForSeconds (0.5f);
						for (int i = 0; i <m_augendOneArray.Count -extraAugendCount; i++){
							iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
							iTween.ColorTo (m_addendOneArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
						}
						yield return new WaitForSeconds (0.5f);
						for (int i = 0; i <m_augendOneArray.Count -extraAugendCount; i++){
							m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
						}
						for (int i = m_augendOneArray.Count -extraAugendCount; i < m_augendOneArray.Count; i++) {
							m_errorFlowerArray.Add (m_augendOneArray [i]);
						}

						iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
				}
			}
}
