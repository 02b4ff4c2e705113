/*
 * Plays the coroutine animations that show a subtraction worked in flower petals, one coroutine
 * for the ten column and one for the hundred column. Both share state on the manager: the augend
 * and addend lists for the column, the clicked-flower list, the error list and the child name
 * chosen by m_color[m_currentTest]. Each one first pairs augend petals with addend petals and pops
 * them with a red balloon. It then compares what is left of the addend with the clicked flowers
 * and flies petals onto those flowers. Unmatched petals or flowers are collected in
 * m_errorFlowerArray, and an iTween callback on this object then runs either ShowNumButton or
 * MoveErrorObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PetalsAdditionAndSubtractionsMethodManager : SectionManager {
	
	/// <summary>
	/// Coroutine for the ten column. Which branch runs depends on how the augend, addend and
	/// clicked-flower counts compare. The waits are timed to match the 0.5 s tweens, so each step
	/// starts only after the one before has finished on screen.
	/// </summary>
	IEnumerator MoveTenPetals() {
		
		// Hides the blue ten-column sub marker on m_subSign before the animation starts.
		m_subSign.transform.Find ("BlueTenSub").gameObject.SetActive (false);
		
		// Each augend petal fades its coloured child to half alpha and shows its RedMesh child,
		// which is the part that moves during the pairing.
		if (m_augendTenArray.Count != 0) {
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				iTween.ColorTo (m_augendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
		
				m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		
		// When the addend has at least as many petals as the augend, every augend petal can be
		// paired and the leftover addend petals go to the clicked flowers. Otherwise the surplus
		// augend petals become errors, in the final else.
		if (m_addendTenArray.Count >= m_augendTenArray.Count) {
			if (m_augendTenArray.Count != 0) {
				// The short pause lets the 0.1 s alpha fade above finish before the red meshes
				// start moving.
				yield return new WaitForSeconds (0.2f);
		
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					// The index simplifies to addendCount - augendCount + i, so augend petals pair
					// with the last augendCount addend petals. Example: with 5 addend and 2 augend
					// petals, augend 0 goes to addend 3 and augend 1 to addend 4. Addend indices 0
					// to 2 stay free for the clicked flowers below.
					iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.x, "y", m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				
				yield return new WaitForSeconds (0.5f);
				
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					// Sorting the balloon at the coloured sprite's order plus i + 1 draws it above
					// that sprite, and each later balloon sits one layer higher than the one
					// before it.
					m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
					// Balloons grow to scale 3 here, while the hundred column uses 2.5.
					iTween.ScaleTo (m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 3f, "y", 3f, "time", 0.5f, "easeType", "linear"));
		
				}
		
				yield return new WaitForSeconds (0.5f);
				
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					// Each red mesh rises 4 units from its paired position, and the addend petal
					// it was paired with fades to half alpha at the same time.
					iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray [i].transform.Find ("RedMesh").position.y + 4,"time",0.5f,"easeType","linear"));
					iTween.ColorTo (m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}
		
				yield return new WaitForSeconds (0.5f);
				// The red meshes are hidden only after the 0.5 s rise has finished, so the lift
				// stays visible.
				for (int i = 0; i < m_augendTenArray.Count;i++){
					m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				}
			}
		
			// The leftover addend count (addend minus augend) is compared with the number of
			// clicked flowers. Equal counts mean the answer is right and every leftover petal has
			// exactly one flower to land on.
			if (m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count) {
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					// The nested child with the same name as its parent is the copy that flies
					// out. Its parent stays in place and is faded at the end of this loop.
					m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					// Each leftover petal i moves to clicked flower i and takes that flower's z
					// rotation, so list order decides the pairing.
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					
					// This test picks between two scale rules. If addend and augend counts are
					// equal, or there is no augend, or fewer than 9 addend petals, the petal
					// copies the flower's scale. Otherwise it gets a fixed scale.
					if(m_addendTenArray.Count==m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count<9){
						if(i<5){
							// The first five petals take the flower's scale plus 0.38 on x and y.
							// From index 5 on, the y offset is -0.38 instead.
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale+new Vector3(0.38f,0.38f,0),"time",0.5f,"easeType","linear"));
						}else{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale+new Vector3(0.38f,-0.38f,0),"time",0.5f,"easeType","linear"));
						}
					}else{
						if(i<5){
							// Fixed-size case: the first five petals go to 0.8, and later petals
							// get y = -0.8, which mirrors them vertically.
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easeType","linear"));
						}else{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.8f,"y",-0.8f,"time",0.5f,"easeType","linear"));
						}
				}
				
				// The source petal drops to half alpha while its flying copy is set to full alpha
				// at once (time 0), so the copy stands out against the faded original.
				iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
				iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
			}

			// This tween has no target coordinates. It is used for its 0.5 s duration and its
			// oncomplete callback, which calls ShowNumButton on this object once the petals have
			// landed.
			iTween.MoveTo (base.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", base.gameObject));

			} else if (m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count) {
				// The surplus is the number of leftover addend petals that have no clicked flower.
				// Example: addend 7, augend 2 and 3 clicks give 5 leftover petals and a surplus of
				// 2.
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
		
				// The loop bound simplifies to the clicked-flower count, so every clicked flower
				// gets one petal. In the example above, petals 0 to 2 fly.
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i++) {
					m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					
					if(m_addendTenArray.Count==m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count<9){
						if(i<5){
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale+new Vector3(0.38f,0.38f,0),"time",0.5f,"easeType","linear"));
						}else{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale+new Vector3(0.38f,-0.38f,0),"time",0.5f,"easeType","linear"));
						}
					}else{
						// In this branch, the fixed-size case uses scale 1 with no flip for every
						// index.
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easeType","linear"));
					}
					
					
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
		
				// The leftover petals past the clicked-flower count become errors. In the example,
				// addend indices 3 and 4 are added; indices 5 and 6 were already paired with the
				// augend.
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum;i<m_addendTenArray.Count - m_augendTenArray.Count;i++){
					m_errorFlowerArray.Add(m_addendTenArray[i]);
				}
				// Uses the same callback-only tween as the correct case, but after 0.5 s it runs
				// MoveErrorObject to handle the collected errors.
				iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
				yield return new WaitForSeconds (0.5f);
				// After the flight, all clicked-flower markers are hidden because each one now has
				// a petal on it.
				for (int i = 0; i < m_clickFlowerArray.Count; i++) {
					m_clickFlowerArray [i].SetActive (false);
				}
			} else {
				// Fewer leftover petals than clicks: every leftover petal has a flower, so the
				// loop runs over the leftover count. Example: addend 4, augend 1 and 5 clicks fly
				// petals 0 to 2.
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					
					if(m_addendTenArray.Count==m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count<9){
						if(i<5){
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale+new Vector3(0.38f,0.38f,0),"time",0.5f,"easeType","linear"));
						}else{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale+new Vector3(0.38f,-0.38f,0),"time",0.5f,"easeType","linear"));
						}
					}else{
						if(i<5){
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easeType","linear"));
						}else{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.8f,"y",-0.8f,"time",0.5f,"easeType","linear"));
						}
					}
					
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				// The extra clicked flowers become the errors instead of petals. In the example,
				// click indices 3 and 4 are added.
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count;i<m_clickFlowerArray.Count;i++){
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
				yield return new WaitForSeconds (0.5f);
				// Only the flowers that received a petal are hidden, so the extra flowers in the
				// error list stay visible.
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					m_clickFlowerArray [i].SetActive (false);
				}
			}
		} else {
			// The augend has more petals than the addend. m_tempNum is that surplus, and the loops
			// below pair only as many petals as the addend holds. Example: augend 5, addend 3
			// gives a surplus of 2, pairs 0 to 2 and leaves augend 3 and 4.
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			
			yield return new WaitForSeconds (0.2f);
			
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				// Unlike the branch above, augend i pairs with addend i at the same index, because
				// here every addend petal is used.
				iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendTenArray [i].transform.Find ("RedMesh").position.x, "y", m_addendTenArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			
			yield return new WaitForSeconds (0.5f);
			
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
				
				iTween.ScaleTo (m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 3f, "y", 3f, "time", 0.5f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds (0.5f);
			
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendTenArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			}
			
			// The unpaired augend petals at the end of the list are the errors. Clicked flowers
			// are not touched in this case.
			for(int i = m_augendTenArray.Count - m_tempNum;i<m_augendTenArray.Count;i++){
				m_errorFlowerArray.Add(m_augendTenArray[i]);
			}

			// Hands the augend surplus to MoveErrorObject after 0.5 s. ShowNumButton is never
			// reached from this branch.
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}
		
	}
	
	
	/// <summary>
	/// Coroutine for the hundred column, with the same flow as the ten column. The differences:
	/// balloons scale to 2.5, petals always land at a fixed scale of 0.6 with no flip, the error
	/// branches wait 1 s before MoveErrorObject, and the clicked-flower markers are not hidden
	/// here.
	/// </summary>
	IEnumerator MoveHundredPetals() {
		
		// Hides the blue hundred-column sub marker before the animation starts.
		m_subSign.transform.Find ("BlueHundredSub").gameObject.SetActive (false);
		
		if (m_augendHundredArray.Count != 0) {
			for (int i = 0; i < m_augendHundredArray.Count; i++) {
				iTween.ColorTo (m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				
				m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		
		// Same three-way split as the ten column: pair augend with addend first, then compare the
		// leftover addend count with the clicked flowers.
		if (m_addendHundredArray.Count >= m_augendHundredArray.Count) {
			if (m_augendHundredArray.Count != 0) {
				yield return new WaitForSeconds (0.2f);
				
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					// Pairs augend i with addend addendCount - augendCount + i, so the lowest
					// addend indices stay free for the clicked flowers.
					iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.x, "y", m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				
				yield return new WaitForSeconds (0.5f);
				
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
					// Hundred-column balloons stop at scale 2.5 instead of 3.
					iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
					
				}
				
				yield return new WaitForSeconds (0.5f);
				
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray [i].transform.Find ("RedMesh").position.y + 4,"time",0.5f,"easeType","linear"));
					iTween.ColorTo (m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}
				
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count;i++){
					m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				}
			}
			
			// Equal counts mean the leftover hundred petals match the clicked flowers one for one,
			// which is the path that ends in ShowNumButton.
			if (m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count) {
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) {
					m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					// Every hundred petal lands at a fixed 0.6 scale and keeps the flower's
					// position and rotation. It does not copy the flower's scale.
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				
				// A target-less 0.5 s tween whose oncomplete calls ShowNumButton on this object.
				iTween.MoveTo (base.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", base.gameObject));
				
			} else if (m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count) {
				// Number of leftover hundred petals beyond the clicked flowers. Only the first
				// clickCount petals fly in the loop below.
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i++) {
					m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				
				// The hundred petals that got no flower are added to the error list for
				// MoveErrorObject.
				for(int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i<m_addendHundredArray.Count - m_augendHundredArray.Count;i++){
					m_errorFlowerArray.Add(m_addendHundredArray[i]);
				}
				// The 1 s tween lets the 0.5 s flights finish before MoveErrorObject runs. This
				// coroutine does not yield here and leaves the clicked-flower markers active.
				iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			} else {
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) {
					m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				
				// Clicked flowers beyond the leftover petal count become errors. Because leftover
				// < clickCount in this branch, the range is never empty.
				for(int i = m_addendHundredArray.Count - m_augendHundredArray.Count;i<m_clickFlowerArray.Count;i++){
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				// Calls MoveErrorObject after 1 s for the extra clicked flowers.
				iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
		} else {
			// Augend surplus for the hundred column. Only the first addendCount augend petals are
			// paired, by matching index.
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			
			yield return new WaitForSeconds (0.2f);
			
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				// Augend i moves onto addend i's RedMesh, because every addend petal is consumed
				// when the augend is larger.
				iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendHundredArray [i].transform.Find ("RedMesh").position.x, "y", m_addendHundredArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			
			yield return new WaitForSeconds (0.5f);
			
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder = m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
				iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
				
			}
			
			yield return new WaitForSeconds (0.5f);
			
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendHundredArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			}
			
			// The unpaired tail of the hundred augend list is added as errors.
			for(int i = m_augendHundredArray.Count - m_tempNum;i<m_augendHundredArray.Count;i++){
				m_errorFlowerArray.Add(m_augendHundredArray[i]);
			}
			
			// Calls MoveErrorObject after 0.5 s with the augend surplus now in the error list.
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}
	}

}
