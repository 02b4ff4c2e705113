/*
 * Turns a number's hundreds, tens and ones into yellow block groups and animates them into a
 * hundred-square row, a ten-bar column and a slot grid of unit squares. The coroutines trim the
 * pooled block lists to the wanted counts, fly digit labels from m_show or m_tenAndOne onto their
 * groups, and draw guide lines while m_isDrawLine is set. They then chain to the next step:
 * BuildBrownSquareAndBar, MoveYellowBar or CreateThousandYellowSquare. m_tempList is a shared
 * staging buffer, and MoveYellowSquare and MoveYellowBar read the chosen blocks from it, so
 * whatever runs before them must leave those blocks there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BuildingBlocksTo1000Manager : SectionManager
{
	/// <summary>
	/// Rebuilds the three block groups for a fixed number in one pass: keeps only the first
	/// onesCount unit squares, tensCount ten bars and hundredsCount hundred squares, places
	/// them, then flies each digit of m_show onto its column before starting the brown blocks.
	/// </summary>
	IEnumerator NumBuildSquareAndBar(int onesCount, int tensCount, int hundredsCount)
    {
		m_addNum.transform.Find ("Equal").gameObject.SetActive (false);
		m_addNum.transform.Find ("Last").gameObject.SetActive (false);
    	// Each count must not exceed its pooled list's length, or the indexing throws. The blocks
    	// past the count are only dropped from the list, not destroyed here, and m_tempList must
    	// start empty because items are appended to it.
    	for(int i = 0;i < onesCount;i++){
			m_tempList.Add(m_yellowSquareList[i]);
		}
		m_yellowSquareList.Clear();
		for(int i = 0;i < m_tempList.Count;i++){
			m_yellowSquareList.Add(m_tempList[i]);
		}
		m_tempList.Clear();
		for(int i = 0;i < tensCount;i++){
			m_tempList.Add(m_yellowBarList[i]);
		}
        m_yellowBarList.Clear();
		for(int i = 0;i < m_tempList.Count;i++){
			m_yellowBarList.Add(m_tempList[i]);
		}
		m_tempList.Clear();
    	for(int i = 0;i < hundredsCount;i++){
			m_tempList.Add(m_yellowThousandSquareList[i]);
		}
		m_yellowThousandSquareList.Clear();
		for(int i = 0;i < m_tempList.Count;i++){
			m_yellowThousandSquareList.Add(m_tempList[i]);
		}
		// The hundred squares line up to the left of the bar column at x -0.943 with the last one
		// nearest it, each overlapping the next by 0.005. With 3 squares of width w, i=2 sits at
		// -0.943-w and i=0 at -0.943-w-2(w-0.005).
		for(int i = 0;i < m_yellowThousandSquareList.Count;i++){
			m_yellowThousandSquareList[i].transform.position = new Vector3(-0.943f - m_squareWidth - (m_yellowThousandSquareList.Count - 1 - i) * (m_squareWidth - 0.005f),2.75f,0);
		}
		for(int i = 0;i < m_yellowBarList.Count;i++){
			// Each bar hides its own sprite and shows its "YellowBar" child instead, stacking up
			// from y 1.15. The rising sort order draws higher bars over lower ones.
			m_yellowBarList[i].GetComponent<SpriteRenderer>().enabled = false;
			m_yellowBarList[i].transform.Find("YellowBar").gameObject.SetActive(true);
			m_yellowBarList[i].transform.position = new Vector3(-0.943f,1.15f + i * m_barHeight,0);
			m_yellowBarList[i].transform.Find("YellowBar").GetComponent<SpriteRenderer>().sortingOrder = 2 + i;
		}
		// The slot prefab's children named "1", "2"... give the unit-square layout. Its root sits
		// just above the bar stack, at y 0.563 plus one bar height per bar, and square i>0 needs a
		// child named i.
		m_squarePos = Instantiate(m_squarePosPrefab);
		m_squarePos.transform.position = new Vector3(-1.5f,0.563f + m_yellowBarList.Count * m_barHeight,0);
		for(int i = 0;i < m_yellowSquareList.Count;i++){
			if(m_yellowSquareList.Count == 10){
				if(i == 0){
					m_yellowSquareList[i].transform.position = m_squarePos.transform.position;
				}
				else{
					m_yellowSquareList[i].transform.position = m_squarePos.transform.Find(i.ToString()).position;
				}
			}
			else{
				if(i == 0){
					m_yellowSquareList[i].transform.position = m_squarePos.transform.position;
				}
				else{
					m_yellowSquareList[i].transform.position = m_squarePos.transform.Find(i.ToString()).position;
				}
			}
			// The first square gets the highest order (9, then 8...), so it draws over later ones.
			m_yellowSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = 9 - i;
		}
		// Positions have already been copied onto the squares, so the temporary slot object can
		// go.
		Destroy(m_squarePos);
		// When hundreds exist, the orders are rebased so the bars draw above the last hundred
		// square and the squares above the top bar, or above the hundreds when there are no bars.
		// If the last hundred has order 5, with 2 bars and 3 squares: bars 6,7, then squares[2]=8,
		// squares[1]=9, squares[0]=10.
		if(m_yellowThousandSquareList.Count > 0){
			for(int i = 0;i < m_yellowBarList.Count;i++){
				m_yellowBarList[i].transform.Find("YellowBar").GetComponent<SpriteRenderer>().sortingOrder = m_yellowThousandSquareList[m_yellowThousandSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
			}
			if(m_yellowBarList.Count > 0){
				for(int i = 0;i < m_yellowSquareList.Count;i++){
					m_yellowSquareList[m_yellowSquareList.Count - 1 - i].GetComponent<SpriteRenderer>().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].transform.Find("YellowBar").GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
				}
			}
			else{
				for(int i = 0;i < m_yellowSquareList.Count;i++){
					m_yellowSquareList[m_yellowSquareList.Count - 1 - i].GetComponent<SpriteRenderer>().sortingOrder = m_yellowThousandSquareList[m_yellowThousandSquareList.Count - 1].GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
				}
			}
		}
		yield return new WaitForSeconds(0.3f);
		// A zero hundreds digit shows "000", while tens and ones below show plain values such as
		// "0". For 3 hundreds the label reads "300".
		if(hundredsCount != 0){
			m_show.transform.Find("HundredNum").Find("Hundred").GetComponent<TextMesh>().text = (hundredsCount * 100).ToString ();
		}
		else{
			m_show.transform.Find("HundredNum").Find("Hundred").GetComponent<TextMesh>().text = "000";
		}
		// The parent label is dimmed to half alpha (the Vector4 converts to a Color) while its
		// child copy flies off.
		m_show.transform.Find ("HundredNum").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
		iTween.MoveTo(m_show.transform.Find("HundredNum").Find("Hundred").gameObject,iTween.Hash("y",m_show.transform.Find("HundredNum").Find("Hundred").position.y + 0.5f,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds (0.5f);
		if (m_yellowThousandSquareList.Count > 0) {
			// The label lands over the middle hundred square, index (int)(Count*0.5): 3 squares
			// give 1 and 4 give 2. With no hundreds it goes to x -1.5.
			iTween.MoveTo(m_show.transform.Find("HundredNum").Find("Hundred").gameObject,iTween.Hash("x",m_yellowThousandSquareList[(int)(m_yellowThousandSquareList.Count * 0.5f)].transform.position.x,
				"y",2.75f,"time",0.5f,"EaseType","linear"));
		}
		else{
			iTween.MoveTo(m_show.transform.Find("HundredNum").Find("Hundred").gameObject,iTween.Hash("x",-1.5f,"y",2.75f,"time",0.5f,"EaseType","linear"));
		}
		// Waiting 0.55 s, a little longer than the 0.5 s tween, lets the label arrive before it is
		// hidden and the blocks appear in its place.
		yield return new WaitForSeconds (0.55f);
		m_show.transform.Find ("HundredNum").Find ("Hundred").gameObject.SetActive (false);
		for (int i = 0; i < m_yellowThousandSquareList.Count; i++) {
			m_yellowThousandSquareList [i].SetActive (true);
		}
		m_show.transform.Find("TenNum").Find("Ten").GetComponent<TextMesh>().text = (tensCount * 10).ToString ();
		m_show.transform.Find ("TenNum").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
		iTween.MoveTo(m_show.transform.Find("TenNum").Find("Ten").gameObject,iTween.Hash("y",m_show.transform.Find("TenNum").Find("Ten").position.y + 0.5f,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds (0.5f);
		// The target y is 1.5+(n-1)*barHeight/2-0.5, so with 3 bars it is 1.0+barHeight.
		iTween.MoveTo(m_show.transform.Find("TenNum").Find("Ten").gameObject,iTween.Hash("x",-0.943f,"y",1.5f + (m_yellowBarList.Count - 1) * m_barHeight * 0.5f - 0.5f,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds (0.5f);
		m_show.transform.Find ("TenNum").Find ("Ten").gameObject.SetActive (false);
		for (int i = 0; i < m_yellowBarList.Count; i++) {
			m_yellowBarList [i].SetActive (true);
		}
		m_show.transform.Find("OneNum").Find("One").GetComponent<TextMesh>().text = onesCount.ToString ();
		m_show.transform.Find ("OneNum").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
		iTween.MoveTo(m_show.transform.Find("OneNum").Find("One").gameObject,iTween.Hash("y",m_show.transform.Find("OneNum").Find("One").position.y + 0.5f,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds (0.5f);
		// The ones label aims at 1.5+(n-1)*barHeight, which is 1.5+2*barHeight for 3 bars.
		iTween.MoveTo(m_show.transform.Find("OneNum").Find("One").gameObject,iTween.Hash("x",-0.943f,"y",1.5f + (m_yellowBarList.Count - 1) * m_barHeight,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds (0.5f);
		m_show.transform.Find ("OneNum").Find ("One").gameObject.SetActive (false);
		for (int i = 0; i < m_yellowSquareList.Count; i++) {
			m_yellowSquareList [i].SetActive (true);
		}
		yield return new WaitForSeconds(0.3f);
		// Hands over to the brown-block step only after all three groups are shown.
		m_show.SetActive(false);
		StartCoroutine (BuildBrownSquareAndBar ());
	}

	/// <summary>
	/// Interactive version for the ones and tens: each digit splits into blocks with guide lines
	/// drawn from the digit to each block, then MoveYellowBar takes over with hundredsCount.
	/// </summary>
	IEnumerator BuildSquareAndBar(int onesCount,int tensCount,int hundredsCount){
		// Waiting 0.51 s lets the digit finish rising to y 1.6 before the squares spawn under it.
		iTween.MoveTo(m_tenAndOne.transform.Find("One").gameObject,iTween.Hash("y",1.6f,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds (0.51f);
		// The kept squares are activated and gathered at the digit's x, so they all start from one
		// point before spreading.
		for(int i = 0;i < onesCount;i++){
			m_tempList.Add(m_yellowSquareList[i]);
		}
		m_yellowSquareList.Clear();
		for(int i = 0;i < m_tempList.Count;i++){
			m_yellowSquareList.Add(m_tempList[i]);
			m_tempList[i].SetActive(true);
			m_tempList[i].transform.position = new Vector3(m_tenAndOne.transform.Find("One").position.x,0.6f,0);
		}
		m_tempList.Clear();
		// One empty anchor 0.25 below the digit is made per square. Index i in m_lineStartPos
		// pairs with square i in m_lineEndPos, so each guide line runs from the digit to a moving
		// square.
		for(int i = 0;i < onesCount;i++){
			GameObject m_temp = new GameObject(i.ToString());
			m_temp.transform.position = new Vector3(m_tenAndOne.transform.Find("One").position.x,m_tenAndOne.transform.Find("One").position.y - 0.25f,0);
			m_lineStartPos.Add(m_temp);
		}
		for(int i = 0;i < onesCount;i++){
			m_lineEndPos.Add(m_yellowSquareList[i]);
		}
		m_isDrawLine = true;
		Vector3[] m_movePos = new Vector3[onesCount];
		for(int i = 0;i < onesCount;i++){
			 // Spreads the squares evenly about the digit's x: x = digitX + (i - n/2 + 0.5)*w. For
			 // n=3 the offsets are -w, 0 and +w.
			 m_movePos[i] = new Vector3(m_tenAndOne.transform.Find("One").position.x + i * m_squareWidth - 0.5f * onesCount * m_squareWidth  + 0.5f * m_squareWidth ,0.6f,0);
		}
		for(int i = 0;i < m_lineEndPos.Count;i++){
			iTween.MoveTo(m_lineEndPos[i],iTween.Hash("position",m_movePos[i],"time",0.5f,"EaseType","linear"));
		}
		yield return new WaitForSeconds (0.55f);
		// The anchors are destroyed, but m_lineEndPos only held references to the squares, so it
		// is just cleared.
		m_isDrawLine = false;
		m_tenAndOne.transform.Find("One").gameObject.SetActive(false);
		for (int i = 0;i < m_lineStartPos.Count;i++) {
			Destroy(m_lineStartPos[i]);
		}
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		// Snaps the squares into the slot grid anchored at square 0's current spot. m_squarePos
		// stays alive so the grid can be reused below, and both blocks need a non-empty list.
		if(m_yellowSquareList.Count > 0){
			m_squarePos = Instantiate(m_squarePosPrefab);
			m_squarePos.transform.position = m_yellowSquareList[0].transform.position;
			for(int i = 0;i < m_yellowSquareList.Count;i++){
				m_yellowSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = 9 - i;
				if(i > 0){
					m_yellowSquareList[i].transform.position = m_squarePos.transform.Find(i.ToString()).position;
				}
				else{
					m_yellowSquareList[i].transform.position = m_squarePos.transform.position;
				}
			}
		}
		if(m_yellowSquareList.Count > 0){
			// Moving the grid to x -1.5, at the same height, turns each slot into a tween target,
			// and the grid is destroyed only once the squares arrive.
			m_squarePos.transform.position = new Vector3(-1.5f,m_squarePos.transform.position.y,0);
			for(int i = 0;i < m_yellowSquareList.Count;i++){
				if(m_yellowSquareList.Count == 10){
					if(i == 0){
						iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("position",m_squarePos.transform.position,"time",0.5f,"EaseType","linear"));
					}
					else{
						iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("position",m_squarePos.transform.Find(i.ToString()).position,"time",0.5f,"EaseType","linear"));
					}
				}
				else{
					if(i == 0){
						iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("position",m_squarePos.transform.position,"time",0.5f,"EaseType","linear"));
					}
					else{
						iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("position",m_squarePos.transform.Find(i.ToString()).position,"time",0.5f,"EaseType","linear"));
					}
				}
			}
			yield return new WaitForSeconds(0.55f);
			Destroy (m_squarePos);
		}
		iTween.MoveTo(m_tenAndOne.transform.Find("Ten").gameObject,iTween.Hash("x",-6.5f,"y",3,"time",0.5f,"EaseType","linear"));
		yield return new WaitForSeconds (0.55f);
		// The bars stay in m_tempList after this loop on purpose, because MoveYellowBar at the end
		// reads them from there.
		for (int i = 0; i < tensCount; i++) {
			m_tempList.Add (m_yellowBarList [i]);
		}
		m_yellowBarList.Clear ();
		for (int i = 0; i < m_tempList.Count; i++) {
			m_yellowBarList.Add (m_tempList [i]);
			m_tempList [i].SetActive (true);
			// The bars start at x -4 at the tens digit's height, and the line anchors sit 0.25 to
			// the right of the digit.
			m_tempList [i].transform.position = new Vector3 (-4f, m_tenAndOne.transform.Find ("Ten").position.y, 0);
		}
		for (int i = 0; i < tensCount; i++) {
			GameObject m_temp = new GameObject (i.ToString ());
			m_temp.transform.position = new Vector3 (m_tenAndOne.transform.Find ("Ten").position.x + 0.25f, m_tenAndOne.transform.Find ("Ten").position.y, 0);
			m_lineStartPos.Add (m_temp);
		}
		for (int i = 0; i < tensCount; i++) {
			m_lineEndPos.Add (m_yellowBarList [i]);
		}
		m_isDrawLine = true;
		Vector3[] m_movePos0 = new Vector3[tensCount];
		for(int i = 0;i < tensCount;i++){
			// Spreads the bars vertically about the digit: y = digitY + (i - n/2 + 0.5)*barHeight.
			// With 2 bars they land at plus and minus barHeight/2.
			m_movePos0[i] = new Vector3(-4f,m_tenAndOne.transform.Find ("Ten").position.y + i * m_barHeight - 0.5f * tensCount * m_barHeight + 0.5f * m_barHeight,0);
		}
		for(int i = 0;i < m_lineEndPos.Count;i++){
			iTween.MoveTo(m_lineEndPos[i],iTween.Hash("position",m_movePos0[i],"time",0.5f,"EaseType","linear"));
		}
		yield return new WaitForSeconds (0.51f);
		m_isDrawLine = false;
		m_tenAndOne.transform.Find("Ten").gameObject.SetActive(false);
		for (int i = 0;i < m_lineStartPos.Count;i++) {
			Destroy(m_lineStartPos[i]);
		}
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		StartCoroutine (MoveYellowBar (hundredsCount));
	}

	/// <summary>
	/// Locks the hundred-square choices, then lays the unit-square choices in a row at y 2 from x
	/// -5.5, makes them clickable, and fades the zero button in 0.8 to the left of the first
	/// choice.
	/// </summary>
	IEnumerator MoveChoiceSquare(){
		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i < m_choiceThousandSquareList.Count; i++) {
			m_choiceThousandSquareList [i].GetComponent<PolygonCollider2D> ().enabled = false;
			if (i == m_choiceThousandSquareList.Count - 1) {
				// Only the last hundred-square choice carries a second PolygonCollider2D, at index
				// 1, and it is switched off along with the first.
				m_choiceThousandSquareList [i].GetComponents<PolygonCollider2D> () [1].enabled = false;
			}
		}
		yield return new WaitForSeconds (0.3f);
		for(int i = 0;i < m_choiceSquareList.Count;i++){
			iTween.MoveTo(m_choiceSquareList[i],iTween.Hash("x",i * m_squareWidth - 5.5f,"y",2f,"time",0.5f,"EaseType","linear"));
			iTween.ScaleTo(m_choiceSquareList[i],iTween.Hash("x",1,"y",1,"time",0.5f,"EaseType","linear"));
		}
		// The wait is skipped when there are no choices, so an empty list moves on at once.
		if (m_choiceSquareList.Count > 0) {
			yield return new WaitForSeconds (0.5f);
		}
		for (int i = 0; i < m_choiceSquareList.Count; i++) {
			// Odd orders 1, 3, 5... draw later choices over earlier ones.
			m_choiceSquareList [i].GetComponent<SpriteRenderer> ().sortingOrder = 2 * i + 1;
			m_choiceSquareList [i].GetComponent<BoxCollider2D> ().enabled = true;
			m_choiceSquareList [i].GetComponent<OnMouseAction> ().enabled = true;
		}
		m_zeroButton.transform.position = new Vector3 (m_choiceSquareList [0].transform.position.x - 0.8f, m_choiceSquareList [0].transform.position.y, 0);
		iTween.ColorTo(m_zeroButton,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
		m_zeroButton.GetComponent<BoxCollider2D>().enabled = true;
		m_zeroButton.GetComponent<OnMouseAction>().enabled = true;
	}

	/// <summary>
	/// Expects the chosen unit squares in m_tempList. It snaps them into the slot grid, slides them
	/// right 4 units and down 4 bar heights, makes them the new m_yellowSquareList, then offers the
	/// ten-bar choices.
	/// </summary>
	IEnumerator MoveYellowSquare(){
		yield return new WaitForSeconds(0.01f);
		m_duringAnimation = false;
		if(m_tempList.Count > 0){
			m_squarePos = Instantiate(m_squarePosPrefab);
			m_squarePos.transform.position = m_tempList[0].transform.position;
			for(int i = 0;i < m_tempList.Count;i++){
				m_tempList[i].GetComponent<SpriteRenderer>().sortingOrder = 9 - i;
				if(i > 0){
					m_tempList[i].transform.position = m_squarePos.transform.Find(i.ToString()).position;
				}
				else{
					m_tempList[i].transform.position = m_squarePos.transform.position;
				}
			}
			Destroy (m_squarePos);
		}
		yield return new WaitForSeconds(0.5f);
		// m_yellowSquareList is replaced by the chosen squares before m_tempList is cleared.
		m_yellowSquareList.Clear();
		for(int i = 0;i < m_tempList.Count;i++){
			m_yellowSquareList.Add(m_tempList[i]);
			iTween.MoveTo(m_tempList[i],iTween.Hash("x",m_tempList[i].transform.position.x + 4f,"time",0.5f,"EaseType","linear"));
		}
		// Each wait runs only when squares moved, so an empty choice goes straight to the bar
		// choices.
		if(m_tempList.Count > 0){
			yield return new WaitForSeconds(0.55f);
		}
		for(int i = 0;i < m_tempList.Count;i++){
			iTween.MoveTo(m_tempList[i],iTween.Hash("y",m_tempList[i].transform.position.y - 4f * m_barHeight,"time",0.5f,"EaseType","linear"));
		}
		if(m_tempList.Count > 0){
			yield return new WaitForSeconds(0.55f);
		}
		m_controlRodo = false;
		m_tempList.Clear();
		for(int i = 0;i < m_choiceBarList.Count;i++){
			// The bar choices stack in a column at x -4 from y 1.5, one bar height apart, at full
			// scale.
			iTween.MoveTo(m_choiceBarList[i],iTween.Hash("x",-4,"y",i * m_barHeight + 1.5f,"time",0.5f,"EaseType","linear"));
			iTween.ScaleTo(m_choiceBarList[i],iTween.Hash("x",1,"y",1,"time",0.5f,"EaseType","linear"));
		}
		if(m_choiceBarList.Count > 0){
			yield return new WaitForSeconds(0.5f);
		}
		for(int i = 0;i < m_choiceBarList.Count;i++){
			m_choiceBarList[i].GetComponent<SpriteRenderer>().sortingOrder = 2 * i + 1;
			m_choiceBarList[i].GetComponent<PolygonCollider2D>().enabled = true;
			m_choiceBarList[i].GetComponent<OnMouseAction>().enabled = true;
		}
		// The zero button is reactivated with alpha 0 before the fade to 1, then placed 0.8 below
		// the first bar choice.
		m_zeroButton.SetActive(true);
		m_zeroButton.GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
		m_zeroButton.transform.position = new Vector3(m_choiceBarList[0].transform.position.x,m_choiceBarList[0].transform.position.y - 0.8f,0);
		iTween.ColorTo(m_zeroButton,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
		m_zeroButton.GetComponent<BoxCollider2D>().enabled = true;
		m_zeroButton.GetComponent<OnMouseAction>().enabled = true;
	}

	/// <summary>
	/// Expects the ten bars in m_tempList. It stacks them, fits them beside or under the unit
	/// squares, and then either offers hundred-square choices (levels 0 and 2) or builds more
	/// hundreds (levels 1 and 3) with hundredsCount.
	/// </summary>
	IEnumerator MoveYellowBar(int hundredsCount){
		yield return new WaitForSeconds(0.01f);
		m_duringAnimation = false;
		// Each bar's root sprite is swapped for its "YellowBar" child, stacked from y 1.5 with
		// rising orders 2, 3...
		for(int i = 0;i < m_tempList.Count;i++){
			m_tempList[i].GetComponent<SpriteRenderer>().enabled = false;
			m_tempList[i].transform.Find("YellowBar").gameObject.SetActive(true);
			m_tempList[i].transform.Find("YellowBar").GetComponent<SpriteRenderer>().sortingOrder = 2 + i;
		}
		for(int i = 0;i < m_tempList.Count;i++){
			iTween.MoveTo(m_tempList[i],iTween.Hash("y",1.5f + i * m_barHeight,"time",0.5f,"EaseType","linear"));
		}
		yield return new WaitForSeconds(0.51f);
		// Moves the squares above the top bar in reverse. With bars at 2 and 3 and three squares,
		// squares[2]=4, squares[1]=5, squares[0]=6.
		if(m_tempList.Count > 0){
			for(int i = 0;i < m_yellowSquareList.Count;i++){
				m_yellowSquareList[m_yellowSquareList.Count - 1 - i].
				GetComponent<SpriteRenderer>().sortingOrder = m_tempList[m_tempList.Count - 1].transform.Find("YellowBar").
					GetComponent<SpriteRenderer>().sortingOrder + 1 + i;
			}
		}
		// The anchor sits at square 0 offset by +0.557 x and +0.202 y, or at (-0.943, 0.563) with
		// no squares. Only its x is used, since each bar keeps the y it reached above.
		m_barPos = Instantiate(m_barPosPrefab);
		if(m_yellowSquareList.Count > 0){
			m_barPos.transform.position = m_yellowSquareList[0].transform.position - new Vector3(-0.557f,-0.202f,0);
		}
		else{
			m_barPos.transform.position = new Vector3(-0.943f,0.563f,0);
		}
		for(int i = 0;i < m_tempList.Count;i++){
			iTween.MoveTo(m_tempList[i],iTween.Hash("x",m_barPos.transform.position.x,"y",m_tempList[i].transform.position.y,"time",0.5f,"EaseType","linear"));
		}
		if (m_tempList.Count > 0) {
			for (int i = 0; i < m_yellowSquareList.Count; i++) {
				// The squares rise by (bars+1)*barHeight here and drop by one bar height later,
				// while the bars also drop one. The net effect is that 2 bars end at 1.5-barHeight
				// and 1.5, and the squares end 2*barHeight higher.
				iTween.MoveTo (m_yellowSquareList[i], iTween.Hash ("y", m_yellowSquareList [i].transform.position.y + m_tempList.Count * m_barHeight + m_barHeight, "time", 0.5f, "EaseType", "linear"));
			}
		}
		if(m_tempList.Count > 0){
			yield return new WaitForSeconds(0.55f);
		}
		Destroy(m_barPos);
		m_yellowBarList.Clear();
		for(int i = 0;i < m_tempList.Count;i++){
			m_yellowBarList.Add(m_tempList[i]);
			if (m_yellowSquareList.Count > 0) {
				// Also raises the order of each bar's hidden root sprite above the last square's.
				m_yellowBarList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowSquareList [m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
			}
			iTween.MoveTo(m_tempList[i],iTween.Hash("y",m_tempList[i].transform.position.y - m_barHeight,"time",0.5f,"EaseType","linear"));
		}
		if(m_tempList.Count > 0){
			for (int i = 0; i < m_yellowSquareList.Count; i++) {
				iTween.MoveTo (m_yellowSquareList[i],iTween.Hash ("y",m_yellowSquareList [i].transform.position.y - m_barHeight,"time",0.5f,"EaseType","linear"));
			}		
		}
		if(m_tempList.Count > 0){
			yield return new WaitForSeconds(0.51f);
		}
		// From here the bars live only in m_yellowBarList.
		m_tempList.Clear();
		// Levels 0 and 2 offer hundred-square choices in a row at y 2.75 from x -6, using the same
		// 0.005 overlap as the placed hundreds. The last choice also gets its second collider
		// back.
		if(m_currentLevel == 0 || m_currentLevel == 2){
			m_controlRodo = false;
			for(int i = 0;i < m_choiceThousandSquareList.Count;i++){
				iTween.MoveTo(m_choiceThousandSquareList[i],iTween.Hash("x",-6f + i * (m_squareWidth - 0.005f),"y",2.75f,"time",0.5f,"EaseType","linear"));
				iTween.ScaleTo(m_choiceThousandSquareList[i],iTween.Hash("x",1,"y",1,"time",0.5f,"EaseType","linear"));
			}
			if(m_choiceThousandSquareList.Count > 0){
				yield return new WaitForSeconds(0.5f);
			}
			for(int i = 0;i < m_choiceThousandSquareList.Count;i++){
				m_choiceThousandSquareList[i].GetComponent<SpriteRenderer>().sortingOrder = 2 * i + 1;
				m_choiceThousandSquareList[i].GetComponent<OnMouseAction>().enabled = true;
				m_choiceThousandSquareList[i].GetComponent<PolygonCollider2D>().enabled = true;
				if (i == m_choiceThousandSquareList.Count - 1) {
					m_choiceThousandSquareList [i].GetComponents<PolygonCollider2D> () [1].enabled = true;
				}
			}
			m_zeroButton.SetActive(true);
			m_zeroButton.GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
			// The zero button fades in 1.2 to the left of and 0.3 below the first hundred choice.
			m_zeroButton.transform.position = new Vector3(m_choiceThousandSquareList[0].transform.position.x - 1.2f,m_choiceThousandSquareList[0].transform.position.y - 0.3f,0);
			iTween.ColorTo(m_zeroButton,iTween.Hash("a",1,"time",0.5f,"EaseType","linear"));
			m_zeroButton.GetComponent<BoxCollider2D>().enabled = true;
			m_zeroButton.GetComponent<OnMouseAction>().enabled = true;
		}
		else if(m_currentLevel == 1 || m_currentLevel == 3){
			StartCoroutine(CreateThousandYellowSquare(hundredsCount));
		}
	}
}
