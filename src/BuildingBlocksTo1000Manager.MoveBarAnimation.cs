/*
 * Animates the bars into a column beside the right balloon, then hands off to MoveSquareAnimation.
 * All brown bars slide to one x, and any yellow bars stack above them. Sorting orders are then set
 * relative to the existing thousand squares so the bars draw beneath them. If at most nine bars
 * exist they all move to the column. Otherwise only enough brown bars to make ten do, and the
 * leftovers are restacked, made non-interactive and marked by the middle beacon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class BuildingBlocksTo1000Manager : SectionManager {


	/// <summary>
	/// Coroutine whose waits (0.55s or 1.05s) each slightly exceed the 0.5s or 1s tween before
	/// them, so every move finishes before the next step reads positions or reparents.
	/// </summary>
	IEnumerator MoveBarAnimation () {
		for (int i = 0; i < m_brownBarList.Count; i++) {
			// Only x is tweened, so the brown bars keep their heights and m_brownBarList[0]'s y
			// can serve as the base of the yellow stack below.
			iTween.MoveTo (m_brownBarList [i], iTween.Hash ("x", -0.943f, "time", 0.5f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.55f);
		if (m_yellowBarList.Count > 0) {
			for (int i = 0; i < m_yellowBarList.Count; i++) {
				// With ten or more thousand squares the bars drop out of the scene instead, so no
				// yellow sorting order is set.
				if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9) {
					if (m_yellowThousandSquareList.Count > 0) {
						// Reverse indexing gives the last yellow bar the highest order. For
						// example, with a reference of 50 the last yellow bar gets 40 and the one
						// before it 39.
						m_yellowBarList [m_yellowBarList.Count - 1 - i].transform.Find ("YellowBar").GetComponent<SpriteRenderer> ().sortingOrder = m_yellowThousandSquareList [0].GetComponent<SpriteRenderer> ().sortingOrder - 10 - i;
					} else {
						// This path reads the "Rotate/2" child of the first brown thousand square,
						// so that list must be non-empty whenever no yellow thousand squares
						// exist.
						m_yellowBarList [m_yellowBarList.Count - 1 - i].transform.Find ("YellowBar").GetComponent<SpriteRenderer> ().sortingOrder = m_brownThousandSquareList [0].transform.Find ("Rotate/2").GetComponent<SpriteRenderer> ().sortingOrder - 10 - i;
					}
				}
				// Yellow bar i lands (i + 1) bar heights above the first brown bar.
				iTween.MoveTo (m_yellowBarList [i], iTween.Hash ("y", m_brownBarList [0].transform.position.y + (i + 1) * m_barHeight, "time", 0.5f, "EaseType", "linear")); 
			}
		}
		for (int i = 0; i < m_brownBarList.Count; i++) {
			if (m_yellowBarList.Count > 0) {
				// Brown bars draw just below the first yellow bar, one step lower per index.
				m_brownBarList [i].transform.Find ("BrownBar/2").GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList [0].transform.Find ("YellowBar").GetComponent<SpriteRenderer> ().sortingOrder - 1 - i;
			} else if (m_yellowThousandSquareList.Count > 0) {
				m_brownBarList [i].transform.Find ("BrownBar/2").GetComponent<SpriteRenderer> ().sortingOrder = m_yellowThousandSquareList [0].GetComponent<SpriteRenderer> ().sortingOrder - 10 - i;
			} else {
				m_brownBarList [i].transform.Find ("BrownBar/2").GetComponent<SpriteRenderer> ().sortingOrder = m_brownThousandSquareList [0].transform.Find ("Rotate/2").GetComponent<SpriteRenderer> ().sortingOrder - 10 - i;
			}
		}
		if (m_yellowBarList.Count > 0) {
			yield return new WaitForSeconds (0.55f);
		}
		if (m_yellowBarList.Count + m_brownBarList.Count <= 9) {
			for (int i = 0; i < m_brownBarList.Count; i++) {
				if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9) {
					// Each existing thousand square shifts the column left by (m_squareWidth -
					// 0.005). For example, two squares with a width of 1 give BarPos.x - 1.99. The
					// reverse index puts the last brown bar at the bottom.
					iTween.MoveTo (m_brownBarList [m_brownBarList.Count - 1 - i], iTween.Hash ("x", m_rightBalloon.transform.Find ("ThousandSquare/BarPos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find ("ThousandSquare/BarPos").position.y + i * m_barHeight, "time", 1f, "EaseType", "linear"));
				} else {
					// At ten or more thousand squares only y changes, sending the bars down toward
					// -5.
					iTween.MoveTo (m_brownBarList [m_brownBarList.Count - 1 - i], iTween.Hash ("y", -5f + i * m_barHeight, "time", 1f, "EaseType", "linear"));
				}
			}
			for (int i = 0; i < m_yellowBarList.Count; i++) {
				if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9) {
					iTween.MoveTo (m_yellowBarList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("ThousandSquare/BarPos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find ("ThousandSquare/BarPos").position.y + (i + m_brownBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_yellowBarList [i], iTween.Hash ("y", -5f + (i + m_brownBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
				}
			}
			// Reparenting happens after arrival so the bars keep their new positions and then move
			// with the balloon.
			yield return new WaitForSeconds (1.05f);
			if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9) {
				for (int i = 0; i < m_brownBarList.Count; i++) {
					m_brownBarList [i].transform.SetParent (m_rightBalloon.transform);
				}
				for (int i = 0; i < m_yellowBarList.Count; i++) {
					m_yellowBarList [i].transform.SetParent (m_rightBalloon.transform);
				}
			}
			StartCoroutine (MoveSquareAnimation ());
		} else if (m_yellowBarList.Count + m_brownBarList.Count > 9) {
			if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9) {
				// The loop moves the first (10 - yellow count) brown bars. For example, with 3
				// yellow and 9 brown bars, i runs 2..8 and moves bars 6..0 to offsets 0..6.
				for (int i = m_brownBarList.Count - (10 - m_yellowBarList.Count); i < m_brownBarList.Count; i++) {
					iTween.MoveTo (m_brownBarList [m_brownBarList.Count - 1 - i], iTween.Hash ("x", m_rightBalloon.transform.Find ("ThousandSquare/BarPos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find ("ThousandSquare/BarPos").position.y + (i - (m_yellowBarList.Count + m_brownBarList.Count - 10)) * m_barHeight, "time", 1f, "EaseType", "linear"));
				}
			} else {
				for (int i = 0; i < m_brownBarList.Count; i++) {
					iTween.MoveTo (m_brownBarList [m_brownBarList.Count - 1 - i], iTween.Hash ("y", -5f + i * m_barHeight, "time", 1f, "EaseType", "linear"));
				}
			}
			for (int i = 0; i < m_yellowBarList.Count; i++) {
				if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9) {
					// Yellow bars take offsets from (10 - yellow count) up to 9, topping the
					// column at exactly ten.
					iTween.MoveTo (m_yellowBarList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("ThousandSquare/BarPos").position.x - (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f), "y", m_rightBalloon.transform.Find ("ThousandSquare/BarPos").position.y + (i + (10 - m_yellowBarList.Count)) * m_barHeight, "time", 1f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_yellowBarList [i], iTween.Hash ("y", -5f + (i + m_brownBarList.Count) * m_barHeight, "time", 1f, "EaseType", "linear"));
				}
			}
			yield return new WaitForSeconds (1.05f);
			if (m_yellowThousandSquareList.Count + m_brownThousandSquareList.Count <= 9) {
				for (int i = 0; i < 10 - m_yellowBarList.Count; i++) {
					m_brownBarList [i].transform.SetParent (m_rightBalloon.transform);
				}
				for (int i = 0; i < m_yellowBarList.Count; i++) {
					m_yellowBarList [i].transform.SetParent (m_rightBalloon.transform);
				}
				// The leftover brown bars lose their collider and mouse handler, draw above
				// p_player, and restack from y -4.75. With 3 yellow and 9 brown bars, bars 7 and 8
				// are disabled, and bar 8 goes to offset 0 while bar 7 goes to offset 1.
				for (int i = 10 - m_yellowBarList.Count; i < m_brownBarList.Count; i++) {
					m_brownBarList [i].transform.Find ("BrownBar").GetComponent<PolygonCollider2D> ().enabled = false;
					m_brownBarList [i].transform.Find ("BrownBar").GetComponent<OnMouseAction> ().enabled = false;
					m_brownBarList [m_brownBarList.Count - 1 -  (i - (10 - m_yellowBarList.Count))].transform.Find ("BrownBar/2").GetComponent<SpriteRenderer> ().sortingOrder = p_player.GetComponent<SpriteRenderer> ().sortingOrder + 1 + i;
					iTween.MoveTo (m_brownBarList [m_brownBarList.Count - 1 - (i - (10 - m_yellowBarList.Count))], iTween.Hash ("y", -4.75f + (i-(10 - m_yellowBarList.Count)) * m_barHeight, "time", 0.5f, "EaseType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.55f);
			// The beacon sits half a square to the right of the last brown bar's "BrownBar/2"
			// child, at y = 0 and z = 0.
			p_beaconMiddle.transform.position = new Vector3 (m_brownBarList [m_brownBarList.Count - 1].transform.Find ("BrownBar/2").position.x + 0.5f * m_squareWidth, 0f, 0f);
			// Reached in both the thousand-square cases of this branch, so the beacon is placed
			// even when no leftovers were restacked.
			StartCoroutine (MoveSquareAnimation ());
		}
	}


}
