using UnityEngine;
using Vectrosity;

public partial class PetalsAdditionAndSubtractionMethodManager : SectionManager {
    /// <summary>
    /// Guards run in a fixed order: animation lock, post-commit button filter, base handling, then
    /// the block flag. Only after these does the sender get routed to one of three branches: number
    /// buttons, Zero/compose/borrow controls, or numbered flowers.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
		// Every event is dropped while an animation runs, so the tweens started below cannot be
		// interrupted or started twice by a repeated click.
		if (m_duringAnimation)
			return;
		// Once an answer has been committed, the return-to-levels, info and gold buttons are
		// ignored here, before the base handler ever sees them.
		if (m_controlRodo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}
		// p_blocked is read after the base call, so a block set during that call already applies
		// to this same event.
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		// Redo responds only to "down" and only while no answer has been committed in this test.
		if (sender == p_redo && eventString == "down" && !m_controlRodo) {
			RedoCurrentTest();
		}
		// Buttons parented under ButtonBoxDown or ButtonBoxUp are handled entirely in this branch,
		// which always returns, so they never reach the flower logic; the confirm button is
		// excluded so it falls through to the later branches.
		if (sender != p_iOSConfirmButton && (sender.transform.parent.name == "ButtonBoxDown" || sender.transform.parent.name == "ButtonBoxUp")) {
				// The "Enter" child is the hover highlight; hovering is shown on desktop only,
				// because tablets have no hover and light the highlight on "down" instead.
				if (eventString == "enter" && ResourceManager.Instance.isTablet == false) {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				}
				if (eventString == "exit") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					// Sliding a finger off the pressed button clears m_iosObj, so the later "up"
					// no longer commits: dragging off cancels the press.
					if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
						m_iosObj = null;
					}
				}

				// Tablet answers need a press on the button followed by a release while m_iosObj
				// is still set.
				if (ResourceManager.Instance.isTablet) {
					if (eventString == "down") {
						sender.transform.Find ("Enter").gameObject.SetActive (true);
						m_iosObj = sender;
					}
					// A commit sets m_controlRodo, which from now on blocks redo and the
					// navigation buttons, and bumps m_TempNum before JudgeInputNun inspects the
					// chosen button.
					if (eventString == "up" && m_iosObj) {
						m_controlRodo = true;
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						m_TempNum++;
						JudgeInputNun (sender);
					}
				} else {
					// On desktop the press itself is the commit, with the same steps as the tablet
					// release.
					if (eventString == "down") {
						m_controlRodo = true;
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						m_TempNum++;
						JudgeInputNun (sender);
					}
				}
				return;
		}

		// This branch takes the compose buttons, any object named Zero, the two borrow backgrounds
		// inside m_whiteBox, and the tablet confirm button while the pending choice is a Zero;
		// every other sender falls to the flower branch at the end.
		if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || sender.name == "Zero" || (sender == p_iOSConfirmButton && m_clickObj != null && m_clickObj.name == "Zero") ||
			(sender == m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject || sender == m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject)) {
			// Compose and borrow controls only get hover feedback here; their commit is handled in
			// the tablet and desktop blocks that follow this one.
			if (sender.name != "Zero" && sender != p_iOSConfirmButton) {
				if (eventString == "enter" && ResourceManager.Instance.isTablet == false) {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				}
				if (eventString == "exit") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					// Any tablet exit from a compose or borrow control drops the pending press,
					// whichever object was pressed.
					if (ResourceManager.Instance.isTablet) {
						m_iosObj = null;
					}
				}
				}else{
				// Entering Zero previews the answer 0: any flower preview left by the previous
				// pending choice is undone first, then the tip shows "0".
				if (eventString == "enter" && sender != p_iOSConfirmButton) {
						
						// The undo mirrors the "exit" handling of the flower branch: ones and tens
						// hide the coloured marker child, the hundreds swap back to the plain
						// sprite and hide the nursery overlays.
						if (m_clickObj != null && m_clickObj.name != "Zero") {
								// With compose already used, flowers 1 to 10 are represented by
								// the composed ten, so the range starts at 11; for example a
								// pending "14" clears flowers 11 to 14.
								int beginNum = 1;
								if (m_clickComposeButton) {
									beginNum = 11;
								}
								for (int i = beginNum; i <= int.Parse (m_clickObj.name); i++) {
										if (m_clickNum == 0) {
											m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
										} else if (m_clickNum == 1) {
											m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
											if (i > 10) {
													// In the tens column a count above 10 had pushed the
													// first ten flowers behind FlowerBg; here their
													// sorting order goes back to 6 and FlowerBg's colour
													// is hidden again.
													for (int j = 1; j < 11; j++) {
											((SpriteRenderer)m_ten.transform.Find ("Flower").Find (j.ToString ()).gameObject.GetComponent (typeof(SpriteRenderer))).sortingOrder = 6;
											m_clickObj.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
													}
									m_ten.transform.Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
											}
										} else {
											m_clickObj.transform.parent.Find (i.ToString ()).gameObject.GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
											if (i < 10 && m_clickObj.transform.parent.parent.Find ("Nursery1")) {
												m_clickObj.transform.parent.parent.Find ("Nursery1").gameObject.SetActive (false);
											}
											if (i < 20 && m_clickObj.transform.parent.parent.Find ("Nursery2")) {
												m_clickObj.transform.parent.parent.Find ("Nursery2").gameObject.SetActive (false);
											}
										}

								}
						}
					// The tip is placed in the column selected by m_clickNum: 0 for ones, 1 for
					// tens, 2 for hundreds.
					sender.transform.Find ("Enter").gameObject.SetActive (true);
					m_tips.SetActive(true);
					if(m_clickNum == 0){
						// The tip's top-left corner is aligned with the top-left corner of the
						// column's TransparentDown: for a box centred at x = 0 with width 4 and a
						// tip of width 1, x = 0 - 2 + 0.5 = -1.5.
						m_tips.transform.position =new Vector3( m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").gameObject.GetComponent<Renderer>().bounds.size.x/2 + m_tips.GetComponent<Renderer>().bounds.size.x/2,
							m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").gameObject.GetComponent<Renderer>().bounds.size.y/2 - m_tips.GetComponent<Renderer>().bounds.size.y/2);
					}
					if(m_clickNum == 1){
						m_tips.transform.position =new Vector3( m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").gameObject.GetComponent<Renderer>().bounds.size.x/2 + m_tips.GetComponent<Renderer>().bounds.size.x/2,
							m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").gameObject.GetComponent<Renderer>().bounds.size.y/2 - m_tips.GetComponent<Renderer>().bounds.size.y/2);
					}
					if(m_clickNum == 2){
						m_tips.transform.position =new Vector3( m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").gameObject.GetComponent<Renderer>().bounds.size.x/2 + m_tips.GetComponent<Renderer>().bounds.size.x/2,
							m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").gameObject.GetComponent<Renderer>().bounds.size.y/2 - m_tips.GetComponent<Renderer>().bounds.size.y/2);
					}
					m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = "0";
					// On tablet the Zero becomes the pending choice and the confirm button is
					// armed; the commit happens when that button is pressed and the Zero is still
					// m_clickObj.
					if (ResourceManager.Instance.isTablet) {
						ChangeiOSConfirmButton(true);
						m_clickObj = sender;
					}
				}
				// Desktop only, since tablets clear highlights on their own press and release
				// paths.
				if (eventString == "exit" && ResourceManager.Instance.isTablet == false) {
						sender.transform.Find ("Enter").gameObject.SetActive (false);
				}

			}

				// Tablet press and release on a compose or borrow control; on desktop these
				// controls skip this block and commit on "down" in the else branch below.
				if (ResourceManager.Instance.isTablet && sender.name != "Zero" && sender != p_iOSConfirmButton) {
						// The press lights the control, records it in m_iosObj, withdraws any
						// pending confirm and tip, and clears the coloured markers of the current
						// column so no flower preview stays visible.
						if (eventString == "down") {
								sender.transform.Find ("Enter").gameObject.SetActive (true);
				m_iosObj = sender;
				ChangeiOSConfirmButton(false);
				m_tips.SetActive(false);
								if (m_clickNum == 0) {
										for (int i = 1; i <= m_one.transform.Find("Flower").childCount; i++) {
												m_one.transform.Find ("Flower").Find (i.ToString ()).Find (m_color [m_currentTest].ToString ()).gameObject.SetActive (false);
										}

								} else if (m_clickNum == 1) {
										for (int i = 1; i < m_ten.transform.Find("Flower").childCount; i++) {
												m_ten.transform.Find ("Flower").Find (i.ToString ()).Find (m_color [m_currentTest].ToString ()).gameObject.SetActive (false);
										}
								} else {
										for (int i = 1; i < m_hundred.transform.Find("Flower").childCount; i++) {
												m_hundred.transform.Find ("Flower").Find (i.ToString ()).Find (m_color [m_currentTest].ToString ()).gameObject.SetActive (false);
										}
								}
						}
						// Release commits the compose or borrow move only if the press was not
						// cancelled by an exit.
						if (eventString == "up" && m_iosObj) {
								m_controlRodo = true;
								if (sender.name != "Zero") {
										sender.transform.Find ("Enter").gameObject.SetActive (false);
										// The used control is hidden, and m_clickComposeButton
										// makes every later flower range start at 11.
										sender.SetActive (false);
										m_clickComposeButton = true;
								}
								// A compose button and the borrow background for the same column
								// both end hidden: the sender is deactivated above and its partner
								// here.
								if (sender.name == "ComposeTen" || sender.name == "TenToOneBorrowBg") {
										if (sender.name == "ComposeTen") {
												m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (false);
										} else {
												m_composeTen.SetActive (false);
										}
	
										// With an addend ten available, the last one is tweened to
										// the ones column at x of TransparentUp and twice its y in
										// 0.5 s; MoveComposeFloaer receives the sender's name so
										// it knows which control started the move.
										if (m_addendTenArray.Count != 0) {
												iTween.MoveTo (m_addendTenArray [m_addendTenArray.Count-1], iTween.Hash ("x", m_one.transform.Find ("TransparentUp").position.x, "y", m_one.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f,
									"oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
												// At the same time the tens digit shows a red strike
												// line and its MoveText rises by one unit, with
												// MoveNum called when that tween ends.
												m_whiteBox.transform.Find ("AddendTenNum").Find ("RedLine").gameObject.SetActive (true);
												m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject.SetActive (true);
												iTween.MoveTo (m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendTenNum").position.y + 1f, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
										} else {
												// With no addend ten, both compose buttons are shown
												// again but their colliders are disabled, so they
												// stay visible without taking clicks while the zero
												// animation plays.
												m_composeTen.SetActive (true);
												m_composeHundred.SetActive (true);
												((BoxCollider2D)m_composeTen.GetComponent (typeof(BoxCollider2D))).enabled = false;
												((BoxCollider2D)m_composeHundred.GetComponent (typeof(BoxCollider2D))).enabled = false;
												// The zero marker is placed half a unit below twice
												// the height of the tens TransparentUp, and its
												// child starts half a unit right and up from there;
												// for TransparentUp at (2, 1.5) the parent sits at
												// (2, 2.5), and the child slides from (2.5, 3) to
												// (2, 2.5).
												m_flowerIsZero = Instantiate (m_flowerIsZeroPrefab);
												m_flowerIsZero.transform.position = new Vector3 (m_ten.transform.Find ("TransparentUp").position.x, m_ten.transform.Find ("TransparentUp").position.y * 2 - 0.5f, 0);
												m_flowerIsZero.transform.Find ("FlowerIsZero").position = new Vector3 (m_ten.transform.Find ("TransparentUp").position.x + 0.5f, m_ten.transform.Find ("TransparentUp").position.y * 2, 0);
												iTween.MoveTo (m_flowerIsZero.transform.Find ("FlowerIsZero").gameObject, iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y * 2 - 0.5f, "easeType", "linear", "time", 0.5f, "oncomplete", "TenFlowerIsZero", "onCompleteTarget", this.gameObject));
										}
								} else if (sender.name == "ComposeHundred" || sender.name == "HundredToTenBorrowBg") {
										if (sender.name == "ComposeHundred") {
												m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (false);
										} else {
												m_composeHundred.SetActive (false);
										}

										// The hundreds move mirrors the tens move one column
										// higher: the last addend hundred travels to the tens
										// column.
										if (m_addendHundredArray.Count != 0) {
												iTween.MoveTo (m_addendHundredArray [m_addendHundredArray.Count-1], iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f,
													"oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
												m_whiteBox.transform.Find ("AddendHundredNum").Find ("RedLine").gameObject.SetActive (true);
												m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject.SetActive (true);
												// The tens digit's ShowMoveText is set to 1 for the
												// ten carried down from the hundreds.
												m_whiteBox.transform.Find ("AddendTenNum").Find ("ShowMoveText").gameObject.GetComponent<TextMesh> ().text = 1.ToString ();
												iTween.MoveTo (m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendHundredNum").position.y + 1f, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
										} else {
												// Only the hundreds compose button is shown again,
												// with its collider disabled.
												m_composeHundred.SetActive (true);
												((BoxCollider2D)m_composeHundred.GetComponent (typeof(BoxCollider2D))).enabled = false;
												// The child starts half a unit right and up from the
												// parent and is tweened back onto the parent's
												// position, the same slide as the tens zero marker.
												m_hundredFlowerIsZero = Instantiate (m_hundredFlowerIsZeroPrefab);
							m_hundredFlowerIsZero.transform.position =  new Vector3 (m_hundred.transform.Find ("TransparentUp").position.x, m_hundred.transform.Find ("TransparentUp").position.y * 2, 0);
							m_hundredFlowerIsZero.transform.Find ("HundredFlowerIsZero").position = new Vector3 (m_hundred.transform.Find ("TransparentUp").position.x + 0.5f, m_hundred.transform.Find ("TransparentUp").position.y * 2 + 0.5f, 0);

												iTween.MoveTo (m_hundredFlowerIsZero.transform.Find ("HundredFlowerIsZero").gameObject, iTween.Hash ("x", m_hundred.transform.Find ("TransparentUp").position.x, "y", m_hundred.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "HundredFlowerIsZero", "onCompleteTarget", this.gameObject));
										}
								}
						}
				} else {
						// The commit path for desktop "down" on any control in this branch, and
						// for the tablet confirm button while a Zero is pending.
						if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj.name == "Zero")) {
								m_controlRodo = true;
								m_tips.SetActive(false);
								if (ResourceManager.Instance.isTablet) {
										ChangeiOSConfirmButton(false);
										// On tablet the confirm button stands in for the pending
										// choice, so the rest of the block works on the stored
										// Zero and the pending state is cleared.
										sender = m_clickObj;
						m_clickObj = null;
								}
								// Compose and borrow commits follow the same steps as the tablet
								// release above.
								if (sender.name != "Zero") {
										sender.transform.Find ("Enter").gameObject.SetActive (false);
										sender.SetActive (false);
										m_clickComposeButton = true;
								}
								if (sender.name == "ComposeTen" || sender.name == "TenToOneBorrowBg") {
										if (sender.name == "ComposeTen") {
												m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (false);
										} else {
												m_composeTen.SetActive (false);
										}

										if (m_addendTenArray.Count != 0) {
												iTween.MoveTo (m_addendTenArray [m_addendTenArray.Count-1], iTween.Hash ("x", m_one.transform.Find ("TransparentUp").position.x, "y", m_one.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f,
										"oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
												m_whiteBox.transform.Find ("AddendTenNum").Find ("RedLine").gameObject.SetActive (true);
												m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject.SetActive (true);
												iTween.MoveTo (m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendTenNum").position.y + 1f, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
										} else {
												m_composeTen.SetActive (true);
												m_composeHundred.SetActive (true);
												((BoxCollider2D)m_composeTen.GetComponent (typeof(BoxCollider2D))).enabled = false;
												((BoxCollider2D)m_composeHundred.GetComponent (typeof(BoxCollider2D))).enabled = false;
												m_flowerIsZero = Instantiate (m_flowerIsZeroPrefab);
												m_flowerIsZero.transform.position = new Vector3 (m_ten.transform.Find ("TransparentUp").position.x, m_ten.transform.Find ("TransparentUp").position.y * 2 - 0.5f, 0);
												m_flowerIsZero.transform.Find ("FlowerIsZero").position = new Vector3 (m_ten.transform.Find ("TransparentUp").position.x + 0.5f, m_ten.transform.Find ("TransparentUp").position.y * 2, 0);
												iTween.MoveTo (m_flowerIsZero.transform.Find ("FlowerIsZero").gameObject, iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y * 2 - 0.5f, "easeType", "linear", "time", 0.5f, "oncomplete", "TenFlowerIsZero", "onCompleteTarget", this.gameObject));
										}
								} else if (sender.name == "ComposeHundred" || sender.name == "HundredToTenBorrowBg") {
										if (sender.name == "ComposeHundred") {
												m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (false);
										} else {
												m_composeHundred.SetActive (false);
										}

										if (m_addendHundredArray.Count != 0) {

				iTween.MoveTo (m_addendHundredArray [m_addendHundredArray.Count-1], iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f,
						"oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
												m_whiteBox.transform.Find ("AddendHundredNum").Find ("RedLine").gameObject.SetActive (true);
												m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject.SetActive (true);
												m_whiteBox.transform.Find ("AddendTenNum").Find ("ShowMoveText").gameObject.GetComponent<TextMesh> ().text = 1.ToString ();
												iTween.MoveTo (m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendHundredNum").position.y + 1f, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
										} else {
												m_composeHundred.SetActive (true);
												((BoxCollider2D)m_composeHundred.GetComponent (typeof(BoxCollider2D))).enabled = false;
												m_hundredFlowerIsZero = Instantiate (m_hundredFlowerIsZeroPrefab);
						m_hundredFlowerIsZero.transform.position = new Vector3 (m_hundred.transform.Find ("TransparentUp").position.x, m_hundred.transform.Find ("TransparentUp").position.y * 2, 0);
						m_hundredFlowerIsZero.transform.Find ("HundredFlowerIsZero").position = new Vector3 (m_hundred.transform.Find ("TransparentUp").position.x + 0.5f, m_hundred.transform.Find ("TransparentUp").position.y * 2 + 0.5f, 0);
												iTween.MoveTo (m_hundredFlowerIsZero.transform.Find ("HundredFlowerIsZero").gameObject, iTween.Hash ("x", m_hundred.transform.Find ("TransparentUp").position.x, "y", m_hundred.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "HundredFlowerIsZero", "onCompleteTarget", this.gameObject));
										}
								} else if (sender.name == "Zero") {
										// m_clickNum is raised before the column is chosen, so a
										// Zero committed while answering the ones column gives 1
										// and hides the ones column.
										m_clickNum++;
										// Removing the collider and the OnMouseAction component
										// makes this Zero unclickable from now on.
										GameObject.Destroy (sender.GetComponent<BoxCollider2D> ());
										GameObject.Destroy (sender.GetComponent<OnMouseAction> ());
										if (m_currentLevel == 3) {
												m_composeTen.SetActive (false);
												m_composeHundred.SetActive (false);
										}
										// Both borrow backgrounds are hidden after any committed
										// answer.
										m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (false);
										m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (false);
										// Mapping after the increment: 1 is the ones column, 2 the
										// tens, and any other value the hundreds.
										if (m_clickNum == 1) {
												m_one.transform.Find ("Flower").gameObject.SetActive (false);
												m_one.transform.Find ("Zero").gameObject.SetActive (false);
										} else if (m_clickNum == 2) {
												m_ten.transform.Find ("Flower").gameObject.SetActive (false);
												m_ten.transform.Find ("Zero").gameObject.SetActive (false);
										} else {
												m_hundred.transform.Find ("Flower").gameObject.SetActive (false);
												m_hundred.transform.Find ("Zero").gameObject.SetActive (false);
										}

										// Each column's judge runs only after its flowers and Zero
										// have been hidden.
										if (m_clickNum == 1) {
												ClickOneJudge ();
										} else if (m_clickNum == 2) {
												ClickTenJudge ();
										} else {
												ClickHundredJudge ();
										}
								}
						}
				}
		} else {
				// Outside the tablet confirm press, only senders named "1" to "20" continue; any
				// other name returns here, and the tip is moved to the current column as in the
				// Zero branch.
				if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
						int senderIsFlower = 0;
						for (int i = 1; i <= 20; i++) {
								if (i.ToString () == sender.name) {
										senderIsFlower = 1;
								}
						}
						if (senderIsFlower == 0) {
								return;
						}
						if (m_clickNum == 0) {
								m_tips.transform.position = new Vector3 (m_one.transform .Find ("TransparentDown").position.x - m_one.transform .Find ("TransparentDown").gameObject.GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2,
										m_one.transform .Find ("TransparentDown").position.y + m_one.transform .Find ("TransparentDown").gameObject.GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2);
						}
						if (m_clickNum == 1) {
								m_tips.transform.position = new Vector3 (m_ten.transform .Find ("TransparentDown").position.x - m_ten.transform .Find ("TransparentDown").gameObject.GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2,
										m_ten.transform .Find ("TransparentDown").position.y + m_ten.transform .Find ("TransparentDown").gameObject.GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2);
						}
						if (m_clickNum == 2) {
								m_tips.transform.position = new Vector3 (m_hundred .transform .Find ("TransparentDown").position.x - m_hundred .transform .Find ("TransparentDown").gameObject.GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2,
										m_hundred .transform .Find ("TransparentDown").position.y + m_hundred .transform .Find ("TransparentDown").gameObject.GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2);
						}
				}
				// Levels 0 and 2 use flowers numbered up to 20 and honour m_clickComposeButton;
				// levels 1 and 3 are handled further down.
				if (m_currentLevel == 0 || m_currentLevel == 2) {
						// A preview starts on desktop hover or on a tablet press of a flower.
						if ((eventString == "enter" && (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)) || 
								(eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton)) {
								int beginNum = 1;
								if (m_clickComposeButton) {
										beginNum = 11;
								}
				// Before the new preview, the previous pending choice is undone: a pending Zero
				// loses its highlight and the tip text returns to "0", and a pending flower has
				// its range cleared.
				if(m_clickObj){
					if(m_clickObj.name == "Zero"){
						m_clickObj.transform.Find ("Enter").gameObject.SetActive (false);
						m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = "0";
					}else{
										for (int i = beginNum; i <= int.Parse (m_clickObj.name); i++) {
												if (m_clickNum == 0) {
														sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
												} else if (m_clickNum == 1) {
														sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
														if (i > 10) {
																for (int j = 1; j < 11; j++) {
										((SpriteRenderer)m_ten.transform.Find ("Flower").Find (j.ToString ()).gameObject.GetComponent (typeof(SpriteRenderer))).sortingOrder = 6;
										sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
																}
												m_ten.transform.Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
														}
												} else {
														sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
														if (i < 10 && sender.transform.parent.parent.Find ("Nursery1")) {
																sender.transform.parent.parent.Find ("Nursery1").gameObject.SetActive (false);
														}
														if (i < 20 && sender.transform.parent.parent.Find ("Nursery2")) {
																sender.transform.parent.parent.Find ("Nursery2").gameObject.SetActive (false);
														}
												}

										}
					}
				}
										// The preview colours flowers from beginNum up to the
										// sender's number. In the tens column, any number above 10
										// hides the first ten flowers behind FlowerBg, which is
										// drawn as one ten-block.
										for (int i = beginNum; i <= int.Parse (sender.name); i++) {
												if (m_clickNum == 0) {
														sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
												} else if (m_clickNum == 1) {
														sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
														if (i > 10) {

																// Sorting order -1 sends the first ten tens flowers
																// behind FlowerBg while the preview is shown; the
																// clearing and exit paths set it back to 6.
																for (int j = 1; j < 11; j++) {
										((SpriteRenderer)m_ten.transform.Find ("Flower").Find (j.ToString ()).gameObject.GetComponent (typeof(SpriteRenderer))).sortingOrder = -1;
										sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
																}
																m_ten.transform.Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (true);
														}
												} else {
														sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).gameObject.GetComponent<SpriteRenderer> ().sprite;
														if (i == 10 && sender.transform.parent.parent.Find ("Nursery1")) {
																sender.transform.parent.parent.Find ("Nursery1").gameObject.SetActive (true);
														}
														if (i == 20 && sender.transform.parent.parent.Find ("Nursery2")) {
																sender.transform.parent.parent.Find ("Nursery2").gameObject.SetActive (true);
														}
												}
										}

				    						// With compose used the tip shows the count past ten,
				    						// and a multiple of ten shows "10": sender "13" shows
				    						// 3 and sender "20" shows 10.
				    						m_tips.SetActive (true);
					if (m_clickComposeButton) {
						m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = (int.Parse (sender.name) % 10).ToString ();
						if (int.Parse (sender.name) % 10 == 0) {
												m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = "10";
										}
									}else{
									m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = sender.name;
									}
									// On tablet the flower becomes the pending choice and the
									// confirm button is armed.
									if (ResourceManager.Instance.isTablet) {
						
						m_clickObj = sender;
						ChangeiOSConfirmButton(true);
									}
				}
						// Leaving a flower on desktop removes the preview for the same range:
						// markers hidden, sorting order back to 6, FlowerBg colour hidden,
						// hundreds sprites restored and the nursery overlays hidden.
						if (eventString == "exit" && ResourceManager.Instance.isTablet == false) {
								int beginNum = 1;
								if (m_clickComposeButton) {
										beginNum = 11;
								}

								for (int i = beginNum; i <= int.Parse (sender.name); i++) {
										if (m_clickNum == 0) {
												sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
										} else if (m_clickNum == 1) {
												sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
												if (i > 10) {
														for (int j = 1; j < 11; j++) {
								((SpriteRenderer)m_ten.transform.Find ("Flower").Find (j.ToString ()).gameObject.GetComponent (typeof(SpriteRenderer))).sortingOrder = 6;
								sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
														}
										m_ten.transform.Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
												}
										} else {
												sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
												if (i < 10 && sender.transform.parent.parent.Find ("Nursery1")) {
														sender.transform.parent.parent.Find ("Nursery1").gameObject.SetActive (false);
												}
												if (i < 20 && sender.transform.parent.parent.Find ("Nursery2")) {
														sender.transform.parent.parent.Find ("Nursery2").gameObject.SetActive (false);
												}
										}

								}

						}
						// Commit on desktop "down" or on the tablet confirm press while a choice
						// is pending; on tablet the pending flower replaces the confirm button as
						// sender.
						if (((!ResourceManager.Instance.isTablet && eventString == "down")) || 
							(eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj)) {
								m_controlRodo = true;
								if (ResourceManager.Instance.isTablet) {
										sender = m_clickObj;
										m_clickObj = null;
										ChangeiOSConfirmButton(false);
								}
								m_tips.SetActive (false);
								if (m_currentLevel == 3) {
										m_composeTen.SetActive (false);
										m_composeHundred.SetActive (false);
								}
								m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (false);
								m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (false);
								// The increment moves on to the next column, and the column's Zero
								// option is hidden since a flower was chosen instead.
								m_clickNum++;
								sender.transform.parent.parent.Find ("Zero").gameObject.SetActive (false);
								// Flowers above the chosen number are destroyed and the rest lose
								// their click handling and are collected in m_clickFlowerArray;
								// with compose used only 11 to 20 are visited, otherwise 1 to 20.
								// For sender "7" without compose, flowers 8 to 20 are destroyed
								// and 1 to 7 are kept.
								if (m_clickComposeButton) {
										for (int i = 11; i <= 20; i++) {
												if (i > int.Parse (sender.name)) {
														GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
												} else {
														GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<OnMouseAction> ());
														// A flower without a BoxCollider2D has its
														// PolygonCollider2D removed instead.
														if (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<BoxCollider2D> () == false) {
																GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<PolygonCollider2D> ());
														} else {
																GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<OnMouseAction> ());
														}
														m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
												}
										}
								} else { 
										for (int i = 1; i <= 20; i++) {
												if (i > int.Parse (sender.name)) {
														GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
												} else {
														GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<OnMouseAction> ());
														if (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<BoxCollider2D> () == false) {
																GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<PolygonCollider2D> ());
														} else {
																GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<OnMouseAction> ());
														}
														m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
												}
										}
								}
								// With m_clickNum now 1 or 2 (ones or tens just committed) the
								// coloured markers are hidden; after the hundreds the sprites
								// return to the plain one.
								for (int i = 0; i < m_clickFlowerArray.Count; i++) {
										if (m_clickNum <= 2) {
												m_clickFlowerArray [i].transform.Find (m_color [m_currentTest]).gameObject.SetActive (false);
										}else{
													m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
										}
								}

								// The judge for the column just answered runs last, after the
								// flowers are frozen.
								if (m_clickNum == 1) {
										ClickOneJudge ();
								} else if (m_clickNum == 2) {
										ClickTenJudge ();
								} else {
										ClickHundredJudge ();
								}
						}
				} else if (m_currentLevel == 1 || m_currentLevel == 3) {
						// Levels 1 and 3 always count flowers from 1 and ignore the compose
						// offset, and the ones and tens (m_clickNum below 2) use marker children
						// while the hundreds use sprite swaps.
						if (eventString == "enter") {
								if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
					if(m_clickObj){
						if(m_clickObj.name == "Zero"){
							m_clickObj.transform.Find ("Enter").gameObject.SetActive (false);
							m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = "0";
						}else{
						// The previous pending flower's range 1 to n is cleared before the new
						// preview is drawn.
						for (int i = 1; i <= int.Parse (m_clickObj.name); i++) {
							if (m_clickNum < 2) {
								m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
							} else {
								m_clickObj.transform.parent.Find (i.ToString ()).gameObject.GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
								if (i < 10 && sender.transform.parent.parent.Find ("Nursery1")) {
									m_clickObj.transform.parent.parent.Find ("Nursery1").gameObject.SetActive (false);
								}
								if (i < 20 && sender.transform.parent.parent.Find ("Nursery2")) {
									m_clickObj.transform.parent.parent.Find ("Nursery2").gameObject.SetActive (false);
								}
							}
							
						}
					}
					}
					// The preview colours flowers 1 to the sender's number; in the hundreds the
					// tenth and twentieth flowers also show Nursery1 and Nursery2.
					for (int i = 1; i <= int.Parse (sender.name); i++) {
						if (m_clickNum < 2) {
							sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
						} else {
							sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).gameObject.GetComponent<SpriteRenderer> ().sprite;
							if (i == 10 && sender.transform.parent.parent.Find ("Nursery1")) {
								sender.transform.parent.parent.Find ("Nursery1").gameObject.SetActive (true);
							}
							if (i == 20 && sender.transform.parent.parent.Find ("Nursery2")) {
								sender.transform.parent.parent.Find ("Nursery2").gameObject.SetActive (true);
							}
						}
					}
					m_tips.SetActive (true);
					if (m_clickComposeButton) {
						m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = (int.Parse (sender.name) % 10).ToString ();
						if (int.Parse (sender.name) % 10 == 0) {
							m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = "10";
						}
					} else {
						m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = sender.name;
					}
					if (ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton(true);
					}
				}
			}
						// Unlike levels 0 and 2, leaving a flower here also hides the tip.
						if (eventString == "exit" && ResourceManager.Instance.isTablet == false) {

								for (int i = 1; i <= int.Parse (sender.name); i++) {
										if (m_clickNum < 2) {
												sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
										} else {
												sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
												if (i < 10 && sender.transform.parent.parent.Find ("Nursery1")) {
														sender.transform.parent.parent.Find ("Nursery1").gameObject.SetActive (false);
												}
												if (i < 20 && sender.transform.parent.parent.Find ("Nursery2")) {
														sender.transform.parent.parent.Find ("Nursery2").gameObject.SetActive (false);
												}
										}

								}
								m_tips.SetActive(false);
								
						}
						// Tablet press previews the flower and makes it the pending choice for the
						// confirm button.
						if (eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton) {
					
								for (int i = 1; i <= int.Parse (sender.name); i++) {
										if (m_clickNum < 2) {
												sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
										} else {
												sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).gameObject.GetComponent<SpriteRenderer> ().sprite;
												if (i == 10 && sender.transform.parent.parent.Find ("Nursery1")) {
														sender.transform.parent.parent.Find ("Nursery1").gameObject.SetActive (true);
												}
												if (i == 20 && sender.transform.parent.parent.Find ("Nursery2")) {
														sender.transform.parent.parent.Find ("Nursery2").gameObject.SetActive (true);
												}
										}
						
								}
				m_tips.SetActive (true);
								if (m_clickComposeButton) {
										m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = (int.Parse (sender.name) % 10).ToString ();
										if (int.Parse (sender.name) % 10 == 0) {
												m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = "10";
										}
								} else {
										m_tips.transform.Find ("Text").gameObject.GetComponent<TextMesh> ().text = sender.name;
								}
								if (ResourceManager.Instance.isTablet) {
										m_clickObj = sender;
										ChangeiOSConfirmButton(true);
								}
						
						}
						// Commit works as in levels 0 and 2, and level 3 also hides both compose
						// buttons.
						if ((!ResourceManager.Instance.isTablet && eventString == "down") || 
							(eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj)) {

								m_controlRodo = true;
								if (ResourceManager.Instance.isTablet) {
										sender = m_clickObj;
										m_clickObj = null;
										ChangeiOSConfirmButton(false);
								}
								m_tips.SetActive (false);
								if (m_currentLevel == 3) {
										m_composeTen.SetActive (false);
										m_composeHundred.SetActive (false);
								}
								m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (false);
								m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (false);
								m_clickNum++;
								sender.transform.parent.parent.Find ("Zero").gameObject.SetActive (false);

								// Only flowers 1 to 9 are visited here: for sender "4", flowers 5
								// to 9 are destroyed and 1 to 4 are frozen and collected.
								for (int i = 1; i < 10; i++) {
										if (i > int.Parse (sender.name)) {
												GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
										} else {
												GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<OnMouseAction> ());
												if (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<BoxCollider2D> () == false) {
														GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<PolygonCollider2D> ());
												} else {
														GameObject.Destroy (sender.transform.parent.Find (i.ToString ()).gameObject.GetComponent<OnMouseAction> ());
												}
												m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
										}
								}
								
								// Markers are hidden or sprites reset by the same m_clickNum rule
								// as in levels 0 and 2.
								for (int i = 0; i < m_clickFlowerArray.Count; i++) {
										if (m_clickNum <= 2) {
												m_clickFlowerArray [i].transform.Find (m_color [m_currentTest]).gameObject.SetActive (false);
										}else{
											m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
										}
								}

								// The column's judge is called after the increment, with the same
								// mapping as the Zero commit.
								if (m_clickNum == 1) {
										ClickOneJudge ();
								} else if (m_clickNum == 2) {
										ClickTenJudge ();
								} else {
										ClickHundredJudge ();
								}
						}
				}
		}
}
}
