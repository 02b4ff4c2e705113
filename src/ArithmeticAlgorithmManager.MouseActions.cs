/*
 * Routes pointer events for an exercise where the learner fills four bead columns in a fixed
 * order, previewing a count on hover and committing it on press. On tablets the event goes to
 * iOSMouseActions. On other devices the first four letters of the sender's name pick its column
 * (Cent, Diec, Indi, Tenn) or mark it as a zero marker, and the character after them gives the
 * bead count. Which column is live is held only in the BoxCollider2D.enabled flags of the beads
 * and of m_listZero, so each press turns its own column off and the next one on. A press also sets
 * m_duringAnimation and starts that column's add or multiply answer coroutine, and later events
 * are dropped while the flag stays set.
 */
using UnityEngine;

public partial class ArithmeticAlgorithmManager : SectionManager
{
	/// <summary>
	/// Reacts to the eventString values "enter", "down" and "exit" on the desktop path; any other
	/// string changes nothing there once the redo and status bar checks have run.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Checked before the base call, so while the flag is set not even the base handler sees
		// the event.
		if (this.m_duringAnimation) {
			return;
		}
		
		base.MouseActions (sender, eventString);
		
		// p_blocked is read only after the base handler has run, so the base still handles this
		// event even when the rest of the method is skipped.
		if (p_blocked) {
			return;
		}
		
		// Redo reacts only to the press, and there is no return here, so the redo object still
		// goes through the status bar and device checks below.
		if (sender == this.p_redo && eventString == "down") {
			this.RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		
		// Other children of the status bar get no bead handling.
		if (sender.transform.parent == this.p_statusBar.transform) {
			return;
		}
		// Tablets use a separate handler. Everything below is the pointer path, which has hover.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} 
		else {
			// Substring throws on names shorter than four characters, so every object that reaches
			// here needs at least four. The same name is read again at index 4 for the bead count
			// and, for zero markers, at index 5 for the column digit 0 to 3.
			string name2 = sender.name.Substring(0, 4);
			if (eventString == "enter") {
				// Each hover first returns the still-live zero markers to their idle look: child 0
				// on, hover child 1 off, and the bubble (child 3 with its TextMesh child) hidden
				// and emptied. Markers whose collider is off belong to committed columns and are
				// left alone.
				for (int i = 0; i < this.m_listZero.Count; i++) {
					if (this.m_listZero [i].GetComponent<BoxCollider2D> ().enabled) {
						this.m_listZero[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[i].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
					}
				}
				// The four column blocks share one shape. They clear the preview of beads in that
				// column whose collider is still on, then light child 0 of the first N beads and
				// show N in the sender's own bubble. For example, a sender with "3" at index 4
				// lights beads 0, 1 and 2.
				if (name2 == "Cent") {
					this.m_hoveredObj = sender;
					// The bound is m_listBeadTen.Count for every column here, so the four bead
					// lists are expected to hold the same number of beads.
					for (int i = 0; i < this.m_listBeadTen.Count; i++) {
						if (this.m_listBeadHundredthCenti[i].GetComponent<BoxCollider2D>().enabled) {
							this.m_listBeadHundredthCenti [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadHundredthCenti [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadHundredthCenti [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
					}
					// N is parsed from the single character at index 4, and int.Parse throws if
					// that character is not a digit. This lighting loop does not check colliders.
					for (int i = 0; i < int.Parse(this.m_hoveredObj.name.Substring(4, 1)); i++) {
						this.m_listBeadHundredthCenti[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
					// The hovered bead's bubble shows the same count as text, for example "3".
					this.m_hoveredObj.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
					this.m_hoveredObj.transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = this.m_hoveredObj.name.Substring(4, 1);
				}
				// Same steps for the second column, m_listBeadTenthDiec.
				if (name2 == "Diec") {
					this.m_hoveredObj = sender;
					for (int i = 0; i < this.m_listBeadTen.Count; i++) {
						if (this.m_listBeadTenthDiec[i].GetComponent<BoxCollider2D>().enabled) {
							this.m_listBeadTenthDiec [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadTenthDiec [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadTenthDiec [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
					}
					for (int i = 0; i < int.Parse(this.m_hoveredObj.name.Substring(4, 1)); i++) {
						this.m_listBeadTenthDiec[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
					this.m_hoveredObj.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
					this.m_hoveredObj.transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = this.m_hoveredObj.name.Substring(4, 1);
				}
				// Same steps for the third column, m_listBeadIndiviual.
				if (name2 == "Indi") {
					this.m_hoveredObj = sender;
					for (int i = 0; i < this.m_listBeadTen.Count; i++) {
						if (this.m_listBeadIndiviual[i].GetComponent<BoxCollider2D>().enabled) {
							this.m_listBeadIndiviual [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadIndiviual [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadIndiviual [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
					}
					for (int i = 0; i < int.Parse(this.m_hoveredObj.name.Substring(4, 1)); i++) {
						this.m_listBeadIndiviual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
					this.m_hoveredObj.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
					this.m_hoveredObj.transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = this.m_hoveredObj.name.Substring(4, 1);
				}
				// Same steps for the fourth column, m_listBeadTen.
				if (name2 == "Tenn") {
					this.m_hoveredObj = sender;
					for (int i = 0; i < this.m_listBeadTen.Count; i++) {
						if (this.m_listBeadTen[i].GetComponent<BoxCollider2D>().enabled) {
							this.m_listBeadTen [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadTen [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadTen [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
					}
					for (int i = 0; i < int.Parse(this.m_hoveredObj.name.Substring(4, 1)); i++) {
						this.m_listBeadTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
					this.m_hoveredObj.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
					this.m_hoveredObj.transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = this.m_hoveredObj.name.Substring(4, 1);
				}
				// Hovering a zero marker clears the previews in all four columns, skipping beads
				// whose collider is off, and lights no beads.
				if (name2 == "zero") {
					this.m_hoveredObj = sender;
					for (int i = 0; i < this.m_listBeadTen.Count; i++) {
						if (this.m_listBeadHundredthCenti[i].GetComponent<BoxCollider2D>().enabled) {
							this.m_listBeadHundredthCenti [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadHundredthCenti [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadHundredthCenti [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
						if (this.m_listBeadTenthDiec[i].GetComponent<BoxCollider2D>().enabled) {
							this.m_listBeadTenthDiec [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadTenthDiec [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadTenthDiec [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
						if (this.m_listBeadIndiviual[i].GetComponent<BoxCollider2D>().enabled) {
							this.m_listBeadIndiviual [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadIndiviual [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadIndiviual [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
						if (this.m_listBeadTen[i].GetComponent<BoxCollider2D>().enabled) {
							this.m_listBeadTen [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadTen [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
							this.m_listBeadTen [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
					}
					// Child 1 is the marker's hover sprite. The reset loop at the start of the
					// next enter turns it off again, and so does exit. The bubble shows the
					// character at index 4, which is "0" for the markers the press branches
					// accept.
					this.m_hoveredObj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					this.m_hoveredObj.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
					this.m_hoveredObj.transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = this.m_hoveredObj.name.Substring(4, 1);
				}
				// The hovered object is copied so that m_pickedObj always refers to the last previewed
				// item until a click replaces it.
				this.m_pickedObj = this.m_hoveredObj;
			}
			// A press commits the sender's column. Only one of the four blocks below can match,
			// because each one tests a different prefix or a different column digit at index 5.
			if (eventString == "down") {
				// m_duringAnimation is set before the sender is checked, so any press on this path
				// makes later calls return at the top of this method until the flag is cleared.
				this.m_click++;
				this.m_duringAnimation = true;
				// m_pickedObj now holds the pressed object, replacing whatever the last hover left
				// there.
				this.m_pickedObj = sender;
				// First column: a Cent bead, or a zero marker whose column digit at index 5 is
				// "0".
				if (name2 == "Cent" || (name2 == "zero" && this.m_pickedObj.name.Substring (5, 1) == "0")) {
					this.m_listTextEquation3[0].GetComponent<TextMesh> ().color = new Color32 ((byte)141, (byte)141, (byte)141, byte.MaxValue);
					if (name2 == "Cent") {
						// The first N beads swap the preview sprite (child 0) for the committed
						// sprite (child 2) and lose their bubble, while beads beyond N keep their
						// current state. The column's zero marker is then shown idle with child 0,
						// though its collider is turned off below.
						for (int i = 0; i < int.Parse(this.m_pickedObj.name.Substring(4, 1)); i++) {
							this.m_listBeadHundredthCenti[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadHundredthCenti[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
							this.m_listBeadHundredthCenti[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadHundredthCenti[i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
						this.m_listZero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[0].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
					} else if (name2 == "zero" && this.m_pickedObj.name.Substring(4, 1) == "0") {
						this.m_listZero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[0].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[0].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
						for (int i = 0; i < this.m_listBeadHundredthCenti.Count; i++) {
							this.m_listBeadHundredthCenti[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadHundredthCenti[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadHundredthCenti[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadHundredthCenti[i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
					}
					// Hands input to the next column: this column's beads stop taking events and
					// the second column's beads start. The loop runs to
					// m_listBeadHundredthCenti.Count and indexes m_listBeadTenthDiec with the same
					// index.
					for (int i = 0; i < this.m_listBeadHundredthCenti.Count; i++) {
						this.m_listBeadHundredthCenti [i].GetComponent<BoxCollider2D> ().enabled = false;
						this.m_listBeadTenthDiec [i].GetComponent<BoxCollider2D> ().enabled = true;
					}
					// Zero markers follow the same hand-off, index 0 off and index 1 on, so
					// m_listZero holds one marker per column in column order.
					this.m_listZero[0].GetComponent<BoxCollider2D>().enabled = false;
					this.m_listZero[1].GetComponent<BoxCollider2D>().enabled = true;
					// Picks the answer animation. Level 0 always adds, level 2 adds on odd tests
					// and multiplies on even ones, and every other level multiplies. For example,
					// level 2 test 3 gives 3 % 2 == 1 and runs EquationAddAnswer, while test 4
					// runs EquationMulAnswer.
					if (this.m_currentLevel == 0 || (this.m_currentLevel == 2 && this.m_currentTest % 2 == 1)) {
						StartCoroutine(this.EquationAddAnswer());
					} else {
						StartCoroutine(this.EquationMulAnswer());
					}
				}
				// Second column: the same steps as the first, with column digit "1" for zero
				// markers, a hand-off to the third column and the coroutines ending in 1.
				if (name2 == "Diec" || (name2 == "zero" && this.m_pickedObj.name.Substring (5, 1) == "1")) {
					this.m_listTextEquation3[1].GetComponent<TextMesh> ().color = new Color32 ((byte)141, (byte)141, (byte)141, byte.MaxValue);
					if (name2 == "Diec") {
						for (int i = 0; i < int.Parse(this.m_pickedObj.name.Substring(4, 1)); i++) {
							this.m_listBeadTenthDiec[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTenthDiec[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
							this.m_listBeadTenthDiec[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTenthDiec[i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
						this.m_listZero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[1].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
					} else if (name2 == "zero" && this.m_pickedObj.name.Substring(4, 1) == "0") {
						this.m_listZero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[1].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
						for (int i = 0; i < this.m_listBeadTenthDiec.Count; i++) {
							this.m_listBeadTenthDiec[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTenthDiec[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTenthDiec[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTenthDiec[i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
					}
					for (int i = 0; i < this.m_listBeadTenthDiec.Count; i++) {
						this.m_listBeadTenthDiec [i].GetComponent<BoxCollider2D> ().enabled = false;
						this.m_listBeadIndiviual [i].GetComponent<BoxCollider2D> ().enabled = true;
					}
					this.m_listZero[1].GetComponent<BoxCollider2D>().enabled = false;
					this.m_listZero[2].GetComponent<BoxCollider2D>().enabled = true;
					// Same add-or-multiply rule as the first column.
					if (this.m_currentLevel == 0 || (this.m_currentLevel == 2 && this.m_currentTest % 2 == 1)) {
						StartCoroutine(this.EquationAddAnswer1());
					} else {
						StartCoroutine(this.EquationMulAnswer1());
					}
				}
				// Third column. Unlike the others, it sets entry 2 of m_listTextEquation3 dark
				// (35,35,35) and entry 3 grey, then runs the usual steps and hands input to
				// m_listBeadTen and marker 3.
				if (name2 == "Indi" || (name2 == "zero" && this.m_pickedObj.name.Substring (5, 1) == "2")) {
					this.m_listTextEquation3[2].GetComponent<TextMesh> ().color = new Color32 ((byte)35, (byte)35, (byte)35, byte.MaxValue);
					this.m_listTextEquation3[3].GetComponent<TextMesh> ().color = new Color32 ((byte)141, (byte)141, (byte)141, byte.MaxValue);
					if (name2 == "Indi") {
						for (int i = 0; i < int.Parse(this.m_pickedObj.name.Substring(4, 1)); i++) {
							this.m_listBeadIndiviual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadIndiviual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
							this.m_listBeadIndiviual[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadIndiviual[i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
						this.m_listZero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[2].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[2].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
					} else if (name2 == "zero" && this.m_pickedObj.name.Substring(4, 1) == "0") {
						this.m_listZero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[2].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[2].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
						for (int i = 0; i < this.m_listBeadIndiviual.Count; i++) {
							this.m_listBeadIndiviual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadIndiviual[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadIndiviual[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadIndiviual[i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
					}
					for (int i = 0; i < this.m_listBeadIndiviual.Count; i++) {
						this.m_listBeadIndiviual [i].GetComponent<BoxCollider2D> ().enabled = false;
						this.m_listBeadTen [i].GetComponent<BoxCollider2D> ().enabled = true;
					}
					this.m_listZero[2].GetComponent<BoxCollider2D>().enabled = false;
					this.m_listZero[3].GetComponent<BoxCollider2D>().enabled = true;
					if (this.m_currentLevel == 0 || (this.m_currentLevel == 2 && this.m_currentTest % 2 == 1)) {
						StartCoroutine(this.EquationAddAnswer2());
					} else {
						StartCoroutine(this.EquationMulAnswer2());
					}
				}
				// Fourth and last column, with column digit "3". It turns off its own colliders
				// and enables none, so after this press no bead or zero marker on this path takes
				// input.
				if (name2 == "Tenn" || (name2 == "zero" && this.m_pickedObj.name.Substring (5, 1) == "3")) {
					this.m_listTextEquation3[4].GetComponent<TextMesh> ().color = new Color32 ((byte)141, (byte)141, (byte)141, byte.MaxValue);
					if (name2 == "Tenn") {
						for (int i = 0; i < int.Parse(this.m_pickedObj.name.Substring(4, 1)); i++) {
							this.m_listBeadTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
							this.m_listBeadTen[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTen[i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
						this.m_listZero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[3].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[3].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
					} else if (name2 == "zero" && this.m_pickedObj.name.Substring(4, 1) == "0") {
						this.m_listZero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[3].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[3].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[3].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
						// The loop bound comes from m_listBeadIndiviual while the beads it touches
						// are in m_listBeadTen, which relies on the lists having equal lengths.
						for (int i = 0; i < this.m_listBeadIndiviual.Count; i++) {
							this.m_listBeadTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTen[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTen[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
							this.m_listBeadTen[i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
						}
					}
					for (int i = 0; i < this.m_listBeadIndiviual.Count; i++) {
						this.m_listBeadTen [i].GetComponent<BoxCollider2D> ().enabled = false;
					}
					this.m_listZero[3].GetComponent<BoxCollider2D>().enabled = false;
					// Same add-or-multiply rule, choosing the coroutines ending in 3.
					if (this.m_currentLevel == 0 || (this.m_currentLevel == 2 && this.m_currentTest % 2 == 1)) {
						StartCoroutine(this.EquationAddAnswer3());
					} else {
						StartCoroutine(this.EquationMulAnswer3());
					}
				}
			}
			// Leaving an object undoes every preview. Beads with a live collider lose child 0 and
			// their bubble, and live zero markers go back to idle. Committed beads, whose
			// colliders are off, keep child 2.
			if (eventString == "exit") {
				for (int i = 0; i < this.m_listBeadTen.Count; i++) {
					if (this.m_listBeadHundredthCenti[i].GetComponent<BoxCollider2D>().enabled) {
						this.m_listBeadHundredthCenti [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						this.m_listBeadHundredthCenti [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
						this.m_listBeadHundredthCenti [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
					}
					if (this.m_listBeadTenthDiec[i].GetComponent<BoxCollider2D>().enabled) {
						this.m_listBeadTenthDiec [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						this.m_listBeadTenthDiec [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
						this.m_listBeadTenthDiec [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
					}
					if (this.m_listBeadIndiviual[i].GetComponent<BoxCollider2D>().enabled) {
						this.m_listBeadIndiviual [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						this.m_listBeadIndiviual [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
						this.m_listBeadIndiviual [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
					}
					if (this.m_listBeadTen[i].GetComponent<BoxCollider2D>().enabled) {
						this.m_listBeadTen [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						this.m_listBeadTen [i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
						this.m_listBeadTen [i].transform.GetChild (3).GetChild (0).GetComponent<TextMesh> ().text = null;
					}
				}
				for (int i = 0; i < this.m_listZero.Count; i++) {
					if (this.m_listZero [i].GetComponent<BoxCollider2D> ().enabled) {
						this.m_listZero[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						this.m_listZero[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						this.m_listZero[i].transform.GetChild(3).GetChild(0).GetComponent<TextMesh>().text = null;
					}
				}
			}
		}
	}
}
