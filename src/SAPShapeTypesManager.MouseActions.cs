/*
 * Handles pointer events for a shape-choice exercise with two button groups. Below level 2, the
 * quadrilateral options under m_choiceBorder are used; above level 1, the angle and side options
 * under m_choiceAngleIsoOrEquil are used. Committing an option dims the other visible options'
 * descriptions, disables every option in its group and passes the choice to MouseDown or
 * MouseDown1. A later confirm then starts the MyAnimation coroutine: on desktop by clicking
 * BgCollider, on tablet by pressing p_iOSConfirmButton with the stored choice. The shared flags
 * m_duringAnimation, m_controlRodo and m_controlUpdate gate which input is accepted.
 */
using UnityEngine;

public partial class SAPShapeTypesManager : SectionManager
{
	/// <summary>
	/// Called with the object that raised the event and an event name ("enter", "exit", "down" or
	/// "up"). Guards run first, then the base handler, then the option and confirm handling below.
	/// Each matching block runs in turn within a single call, so the order of the blocks matters.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// While an animation is flagged as running, all input is dropped, including the base
		// handler's buttons. The choice blocks below set this flag when an option is committed.
		if(m_duringAnimation){	
			return;
		}

		// Once a choice is committed (m_controlRodo true), the return, info and gold buttons are
		// swallowed here, before the base class can act on them.
		if (m_controlRodo && (sender == p_returnToLevels || sender == p_info || sender == p_gold))
			return;

		// The base handler runs before the p_blocked test, so base-level handling still happens
		// when this section is blocked.
		base.MouseActions (sender, eventString);


		if (p_blocked) {
			return;
		}


		// Redo reacts only to "down" and only while no choice has been committed in the current
		// round.
		if (sender == p_redo && eventString == "down" && m_controlRodo == false) {
			RedoCurrentTest ();
									
		}

		if (m_currentLevel < 2) {
			// Only direct children of m_choiceBorder are treated as quadrilateral options; other
			// senders skip this whole block.
			if (sender.transform.parent == m_choiceBorder.transform) {
				// Hover highlight through the option's "Enter" child is desktop-only, because
				// tablets produce no meaningful hover.
				if (eventString == "enter" && !ResourceManager.Instance.isTablet)
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				// On tablet, sliding off the pressed option clears m_iosObj. The following "up"
				// then fails the commit test, which cancels the press.
				if (eventString == "exit") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					if (ResourceManager.Instance.isTablet) {
						if (sender == m_iosObj)
							m_iosObj = null;
					}
				}
				if (ResourceManager.Instance.isTablet) {
					// On tablet a press only highlights the option and remembers it. The commit
					// happens on release, in the condition below.
					if (eventString == "down") {
						sender.transform.Find ("Enter").gameObject.SetActive (true);	
						m_iosObj = sender;
					} 		
				}

				// Desktop commits on "down". Tablet commits on "up", and only while a pressed
				// object is still recorded in m_iosObj.
				if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
					// m_index advances by one for each committed choice.
					m_index++;
					// Both flags stay set after this handler returns. From here on, redo, return,
					// info and gold are ignored, and every event is dropped at the top until the
					// flags are cleared again.
					m_controlRodo = true;
					m_duringAnimation = true;
					// On tablet the chosen option is kept in m_iosClick. The confirm-button branch
					// at the end of this method later passes it to MyAnimation.
					if (ResourceManager.Instance.isTablet) 
						m_iosClick = sender;

					// Each case sets the description text of the other options to white at half
					// alpha. The chosen option keeps its colour and stands out. Rectangle,
					// Rhombus, Parallelogram and Square are dimmed only if their sprite is
					// currently shown. A sender name matching no case dims nothing but is still
					// disabled below.
					switch (sender.name) {
					case "Square":			
						if (m_choiceBorder.transform.Find ("Rectangle").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rectangle").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceBorder.transform.Find ("Rhombus").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rhombus").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						// Trapezoid's description is dimmed without checking its SpriteRenderer,
						// unlike the options tested above.
						m_choiceBorder.transform.Find ("Trapezoid").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);

						if (m_choiceBorder.transform.Find ("Parallelogram").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Parallelogram").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						// Otherquadrilateral is likewise dimmed unconditionally in the Square,
						// Rectangle, Rhombus, Trapezoid and Parallelogram cases.
						m_choiceBorder.transform.Find ("Otherquadrilateral").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						break;
					case "Rectangle":
						if (m_choiceBorder.transform.Find ("Square").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Square").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceBorder.transform.Find ("Rhombus").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rhombus").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						m_choiceBorder.transform.Find ("Trapezoid").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);

						if (m_choiceBorder.transform.Find ("Parallelogram").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Parallelogram").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						m_choiceBorder.transform.Find ("Otherquadrilateral").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						break;
					case "Rhombus":
						if (m_choiceBorder.transform.Find ("Rectangle").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rectangle").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceBorder.transform.Find ("Square").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Square").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						m_choiceBorder.transform.Find ("Trapezoid").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						if (m_choiceBorder.transform.Find ("Parallelogram").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Parallelogram").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						m_choiceBorder.transform.Find ("Otherquadrilateral").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						break;
					// Picking Trapezoid dims Rectangle, Rhombus, Square and Parallelogram only if
					// shown, and Otherquadrilateral always.
					case "Trapezoid":
						if (m_choiceBorder.transform.Find ("Rectangle").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rectangle").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceBorder.transform.Find ("Rhombus").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rhombus").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceBorder.transform.Find ("Square").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Square").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceBorder.transform.Find ("Parallelogram").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Parallelogram").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						m_choiceBorder.transform.Find ("Otherquadrilateral").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						break;
					case "Parallelogram":
						if (m_choiceBorder.transform.Find ("Rectangle").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rectangle").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceBorder.transform.Find ("Rhombus").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rhombus").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
					
						m_choiceBorder.transform.Find ("Trapezoid").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						if (m_choiceBorder.transform.Find ("Square").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Square").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						m_choiceBorder.transform.Find ("Otherquadrilateral").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						break;
					// In this case Trapezoid is the only option dimmed without a visibility check,
					// since Otherquadrilateral is the sender itself.
					case "Otherquadrilateral":
						if (m_choiceBorder.transform.Find ("Rectangle").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rectangle").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceBorder.transform.Find ("Rhombus").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Rhombus").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						m_choiceBorder.transform.Find ("Trapezoid").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						if (m_choiceBorder.transform.Find ("Parallelogram").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Parallelogram").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceBorder.transform.Find ("Square").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceBorder.transform.Find ("Square").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}	
						break;


					}

					// All six options lose their collider, mouse handler and sprite, including the
					// chosen one, so a second choice cannot be made. This must stay after the
					// switch, because the switch reads SpriteRenderer.enabled to decide what to
					// dim. Run first, every visibility test would read false, leaving only
					// Trapezoid and Otherquadrilateral dimmed.
					m_choiceBorder.transform.Find ("Square").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceBorder.transform.Find ("Square").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceBorder.transform.Find ("Square").GetComponent<SpriteRenderer> ().enabled = false;


					m_choiceBorder.transform.Find ("Rectangle").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceBorder.transform.Find ("Rectangle").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceBorder.transform.Find ("Rectangle").GetComponent<SpriteRenderer> ().enabled = false;


					m_choiceBorder.transform.Find ("Rhombus").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceBorder.transform.Find ("Rhombus").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceBorder.transform.Find ("Rhombus").GetComponent<SpriteRenderer> ().enabled = false;

					m_choiceBorder.transform.Find ("Trapezoid").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceBorder.transform.Find ("Trapezoid").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceBorder.transform.Find ("Trapezoid").GetComponent<SpriteRenderer> ().enabled = false;


					m_choiceBorder.transform.Find ("Parallelogram").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceBorder.transform.Find ("Parallelogram").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceBorder.transform.Find ("Parallelogram").GetComponent<SpriteRenderer> ().enabled = false;


					m_choiceBorder.transform.Find ("Otherquadrilateral").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceBorder.transform.Find ("Otherquadrilateral").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceBorder.transform.Find ("Otherquadrilateral").GetComponent<SpriteRenderer> ().enabled = false;

					// Hands the committed option to MouseDown, after the group has been disabled
					// and the flags set.
					MouseDown (sender);
				}
			}
		}
		// Angle and side options under m_choiceAngleIsoOrEquil, used from level 2 upward. The
		// hover, exit and commit rules mirror the quadrilateral block, with the differences noted
		// below.
		if (m_currentLevel > 1) {
			if (sender.transform.parent == m_choiceAngleIsoOrEquil.transform) {
			
				// Desktop-only hover highlight, as in the quadrilateral group.
				if (eventString == "enter" && !ResourceManager.Instance.isTablet)
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				// Leaving the pressed option on tablet forgets it, so the release will not commit.
				if (eventString == "exit") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					if (ResourceManager.Instance.isTablet) {
						if (sender == m_iosObj)
							m_iosObj = null;
					}
				}
				if (ResourceManager.Instance.isTablet) {
					if (eventString == "down") {
						// Unlike the quadrilateral group, a tablet press here turns the "Enter"
						// highlight off rather than on, while still recording the pressed object.
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						m_iosObj = sender;
					} 		
				}

				// The same commit rule as the first group: desktop "down", or tablet "up" with a
				// recorded press.
				if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
					// m_index advances and input is locked in the same way as for quadrilateral
					// choices.
					m_index++;
					m_controlRodo = true;
					m_duringAnimation = true;
					// On tablet, this group also shows the confirm button at commit time, and
					// stores the choice for it in m_iosClick.
					if (ResourceManager.Instance.isTablet) {
						ChangeiOSConfirmButton (true);
						m_iosClick = sender;
					}

					// Each case dims the other four options' descriptions to half-alpha white.
					// Here every dimming is conditional on that option's sprite being shown. For
					// example, a tablet press and release on "Acute" dims Right, Obtuse,
					// Equilateral and Isosceles if visible, then leaves Acute at full colour.
					switch (sender.name) {
					case "Right":
						if (m_choiceAngleIsoOrEquil.transform.Find ("Acute").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Acute").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						break;
					case "Acute":
						if (m_choiceAngleIsoOrEquil.transform.Find ("Right").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Right").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);

						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						break;
					case "Obtuse":
						if (m_choiceAngleIsoOrEquil.transform.Find ("Right").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Right").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Acute").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Acute").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						break;
					case "Isosceles":
						if (m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Acute").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Acute").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Right").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Right").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						break;
					case "Equilateral":
						if (m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Acute").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Acute").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}
						if (m_choiceAngleIsoOrEquil.transform.Find ("Right").GetComponent<SpriteRenderer> ().enabled == true) {
							m_choiceAngleIsoOrEquil.transform.Find ("Right").Find ("Description").GetComponent<TextMesh> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
						}

						break;
					}

					// All five options are disabled after the switch, for the same ordering reason
					// as in the quadrilateral group: the switch depends on the renderers still
					// being enabled.
					m_choiceAngleIsoOrEquil.transform.Find ("Right").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Right").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Right").GetComponent<SpriteRenderer> ().enabled = false;

					m_choiceAngleIsoOrEquil.transform.Find ("Acute").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Acute").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Acute").GetComponent<SpriteRenderer> ().enabled = false;		

					m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Obtuse").GetComponent<SpriteRenderer> ().enabled = false;		

					m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Isosceles").GetComponent<SpriteRenderer> ().enabled = false;		

					m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").GetComponent<BoxCollider2D> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").GetComponent<OnMouseAction> ().enabled = false;
					m_choiceAngleIsoOrEquil.transform.Find ("Equilateral").GetComponent<SpriteRenderer> ().enabled = false;		

					// Passes the committed angle or side option to MouseDown1.
					MouseDown1 (sender);
				}
			}
		}


		// Desktop confirm: a "down" on an object named BgCollider starts MyAnimation with that
		// collider as its argument. It also clears m_controlUpdate and re-asserts the input locks.
		// No stored choice is required for this path.
		if (!ResourceManager.Instance.isTablet && sender.name == "BgCollider" && eventString == "down") {
			m_duringAnimation = true;
			m_controlUpdate = false;
			m_controlRodo = true;
			StartCoroutine (MyAnimation (sender));
		}

		// Tablet confirm works only after an option was committed and stored in m_iosClick.
		// Without one, the confirm button does nothing.
		if (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick) {
			m_duringAnimation = true;
			m_controlUpdate = false;
			m_controlRodo = true;	
			// The confirm button is hidden before the animation starts, so it cannot be pressed
			// again during it.
			ChangeiOSConfirmButton (false);
			// The sender is replaced with the stored option, so MyAnimation receives the chosen
			// shape rather than the confirm button. In the "Acute" example above, MyAnimation
			// receives the Acute object.
			sender = m_iosClick;
			StartCoroutine (MyAnimation (sender));
		
		}
	}
}
