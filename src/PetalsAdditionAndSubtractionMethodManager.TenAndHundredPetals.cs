/*
 * Animates the tens and hundreds columns of a petal subtraction exercise. Each coroutine pairs the
 * red-meshed augend pieces with addend pieces, then checks the remaining addend pieces against the
 * flowers in m_clickFlowerArray. First it fades the augend pieces and shows their RedMesh. Then
 * each RedMesh flies onto a paired addend piece, pops a red balloon, lifts away and is hidden.
 * Surplus addend pieces, surplus click flowers or, when the augend outnumbers the addend, surplus
 * augend pieces are appended to m_errorFlowerArray. Each branch ends by starting a timing-only
 * iTween whose oncomplete calls ShowNumButton on an exact match or MoveErrorObject otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PetalsAdditionAndSubtractionMethodManager : SectionManager
{
	/// <summary>
	/// Coroutine, so it must be driven by StartCoroutine. Its yields wait for each 0.5 s tween
	/// stage before the next one starts. When the augend list is non-empty and no longer than the
	/// addend list, the pairing stage takes 0.2 + 0.5 + 0.5 + 0.5 = 1.7 s. Every lookup uses
	/// m_color[m_currentTest] as the child name of a piece's coloured sprite, so that index must be
	/// valid and the child must exist, or Find returns null and the access throws.
	/// </summary>
	IEnumerator MoveTenPetals()
	{
		m_subSign.transform.Find("BlueTenSub").gameObject.SetActive(false);
		
		// Every augend piece gets its RedMesh shown and its coloured sprite faded to half alpha
		// over 0.1 s before any branching. In the else branch, the unpaired augend pieces
		// therefore carry a visible RedMesh into m_errorFlowerArray.
		if(m_augendTenArray.Count != 0)
		{
			for(int i = 0; i < m_augendTenArray.Count; i++)
			{
				iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject , iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				
				m_augendTenArray[i].transform.Find( "RedMesh" ).gameObject.SetActive(true);
			}
		}
		
		// With at least as many addend pieces as augend pieces, every augend piece is paired with
		// one of the last augendCount addend pieces. Otherwise the else branch pairs only the
		// first addendCount augend pieces.
		if( m_addendTenArray.Count >= m_augendTenArray.Count )
		{
			if(m_augendTenArray.Count != 0)
			{
				// The 0.2 s pause lets the 0.1 s fade above finish before the RedMeshes start
				// moving.
				yield return new WaitForSeconds(0.2f);			
				for(int i = 0 ; i < m_augendTenArray.Count; i++)
				{
					// The index Count - 1 - augendCount + i + 1 reduces to addendCount -
					// augendCount + i, which pairs augends with the tail of the addend list. With
					// 5 addends and 2 augends, augend 0 goes to addend 3 and augend 1 to addend 4.
					// Only x and y are tweened, so z is kept.
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1 ].transform.Find("RedMesh").position.x , "y", m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1 ].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				
				yield return new WaitForSeconds(0.5f);
				
				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					// The balloon's order is the augend's coloured sprite order plus i + 1, so
					// each balloon renders above that sprite. Where the base orders are equal,
					// later balloons also stack above earlier ones.
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					// The balloon grows to 3x over 0.5 s; the hundreds version uses 2.5x.
					iTween.ScaleTo( m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash( "x",3f, "y",3f, "time", 0.5f, "easeType", "linear" ) );				
				}
				
				yield return new WaitForSeconds(0.5f);
				
				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					// The target y is read from the RedMesh's current position, which is where the
					// pairing move left it, so it rises 4 world units from there. The whole paired
					// addend piece fades to half alpha over the same step.
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash( "y", m_augendTenArray[i].transform.Find( "RedMesh" ).position.y + 4.0f ,"time", 0.5f, "easeType", "linear" ) );				
					iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1 ], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}
				
				yield return new WaitForSeconds(0.5f);
				
				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					// RedMeshes are switched off only after the 0.5 s lift has carried them away
					// from their pairs.
					m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}				
			}

			// d = addendCount - augendCount is the number of unpaired addend pieces, taken from
			// the front of the list (indices 0 to d - 1). Equality with the number of click
			// flowers gives one petal per flower and leads to ShowNumButton.
			if(m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count)
			{
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{			
					// The nested child carrying the same colour name is the petal that flies out.
					// It is activated first so that the tweens below act on a visible object.
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					
					// Petal i lands on click flower i and takes its z rotation, so the order of
					// m_clickFlowerArray decides where each petal ends.
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
																																	"y",m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
				
					
					// When the augend list is empty or there are fewer than nine addend pieces,
					// the petal scales to its flower's localScale plus an offset. Otherwise it
					// scales to a fixed 0.8.
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						// From index 5 on, the y offset is -0.38 instead of +0.38. With flower
						// scale (1,1,1), i = 2 ends at (1.38,1.38,1) and i = 6 at (1.38,0.62,1).
						// In the fixed branch below, y becomes -0.8, which mirrors those petals
						// vertically.
						if( i < 5 )
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, 
									   		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),"time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, 
									   		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),"time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						if( i < 5 )
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("x",0.8f,"y", 0.8f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("x",0.8f,"y", -0.8f, "time", 0.5f, "easeType", "linear"));
						}
					}
				
					// The piece's outer coloured sprite drops to half alpha while the flying petal
					// is set to full alpha at once (time 0), so only the moving petal stays fully
					// visible.
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,
								   iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject,
								   iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				
				// This MoveTo has no target position, so it only serves as a 0.5 s timer. iTween
				// then calls ShowNumButton by name on this gameObject, once the petals' 0.5 s
				// tweens have run.
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5, "oncomplete","ShowNumButton", "onCompleteTarget",this.gameObject));
			}
			else if( m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count )
			{
				// There are more leftover addend pieces than flowers, and m_tempNum is the
				// surplus. For example, 7 addends, 2 augends and 3 flowers give d = 5 and
				// m_tempNum = 2.
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
				
				// The bound d - m_tempNum equals m_clickFlowerArray.Count, so every flower gets a
				// petal; in the example these are indices 0 to 2.
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i++)
				{			
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
																																	"y",m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
				
					
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if( i < 5 )
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, 
									   		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),"time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, 
									   		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),"time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						// In this branch the fallback scale is a uniform 1 for every index, with
						// no flip from index 5.
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("x",1f,"y",1f, "time", 0.5f, "easeType", "linear"));
					}
				
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,
								   iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject,
								   iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}
				
				// The addend pieces left without a flower (indices 3 and 4 in the example) are
				// queued in m_errorFlowerArray before the MoveErrorObject callback fires.
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendTenArray[i]);
				}
				
				// Same timing-only tween as above, this time calling MoveErrorObject after 0.5 s.
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f, "oncomplete","MoveErrorObject", "onCompleteTarget",this.gameObject));
			
				yield return new WaitForSeconds(0.5f);
				
				// After the 0.5 s the petals need to land, every click flower is hidden, since
				// each one received a petal.
				for(int i = 0; i < m_clickFlowerArray.Count; i++)
				{
					m_clickFlowerArray[i].SetActive(false);
				}		
			}
			else
			{
				// There are fewer leftover addend pieces than flowers, and d may be 0 here, so
				// only the first d flowers receive petals.
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{			
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
																																	"y",m_clickFlowerArray[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
				
					
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if( i < 5 )
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, 
									   		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),"time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, 
									   		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),"time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						if( i < 5 )
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("x",0.8f,"y", 0.8f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject, iTween.Hash("x",0.8f,"y", -0.8f, "time", 0.5f, "easeType", "linear"));
						}
					}
				
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,
								   iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find( m_color[m_currentTest]).gameObject,
								   iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
				}

				// Flowers d through Count - 1 got no petal and are queued as errors. For example,
				// d = 2 with 4 flowers queues flowers 2 and 3.
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f, "oncomplete","MoveErrorObject", "onCompleteTarget",this.gameObject));
				
				yield return new WaitForSeconds(0.5f);
				
				// Only the d flowers that received petals are hidden; the queued ones stay active.
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_clickFlowerArray[i].SetActive(false);
				}		
			}		
		}
		else
		{
			// The augend outnumbers the addend and m_tempNum is the surplus, so the loops below
			// stop at augendCount - m_tempNum, which equals addendCount. For example, 5 augends
			// and 3 addends pair augends 0-2 with addends 0-2.
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			
			yield return new WaitForSeconds(0.2f);			
			for(int i = 0 ; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				// Pairing here is by equal index from the front of both lists, not from the tail
				// of the addend list.
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x", m_addendTenArray[i].transform.Find("RedMesh").position.x , "y", m_addendTenArray[i].transform.Find("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
			
				iTween.ScaleTo( m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash( "x",3f, "y",3f, "time", 0.5f, "easeType", "linear" ) );
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash( "y", m_augendTenArray[i].transform.Find( "RedMesh" ).position.y + 4.0f ,"time", 0.5f, "easeType", "linear" ) );				
				// Every addend piece is faded here, since each one has a partner.
				iTween.ColorTo(m_addendTenArray[i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}	
			
			// Augend pieces from index addendCount upward have no partner and are queued as
			// errors; with 5 augends and 3 addends these are augends 3 and 4. No click flower is
			// touched in this branch.
			for(int i = m_augendTenArray.Count - m_tempNum; i < m_augendTenArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendTenArray[i]);
			}
			
			iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f, "oncomplete","MoveErrorObject", "onCompleteTarget",this.gameObject));
		}
	}


	/// <summary>
	/// Follows the same flow as MoveTenPetals over the hundreds lists and the BlueHundredSub sign.
	/// The differences are that balloons grow to 2.5x and flying petals always scale to a uniform
	/// 0.6. Also, the two error branches taken when the addend count is not below the augend count
	/// use a 1 s timer and neither wait nor hide any click flower.
	/// </summary>
	IEnumerator MoveHundredPetals()
	{
		m_subSign.transform.Find("BlueHundredSub").gameObject.SetActive(false);
		
		if ( m_augendHundredArray.Count != 0 )
		{
			for ( int i = 0; i < m_augendHundredArray.Count; i++ )
			{
				iTween.ColorTo( m_augendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "a", 0.5f, "time", 0.1f, "easeType", "linear" ) );
				m_augendHundredArray[ i ].transform.Find( "RedMesh" ).gameObject.SetActive( true );
			}
		}
		
		if ( m_addendHundredArray.Count >= m_augendHundredArray.Count )
		{
			if ( m_augendHundredArray.Count != 0 )
			{
				yield return new WaitForSeconds( 0.2f );
				
				for ( int i = 0; i < m_augendHundredArray.Count; i++ )
				{
					// Tail pairing as in the tens version: with 6 hundred addends and 4 augends,
					// augends 0-3 fly to addends 2-5.
					iTween.MoveTo( m_augendHundredArray[ i ].transform.Find( "RedMesh" ).gameObject, iTween.Hash( "x", m_addendHundredArray[ m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1 ].transform.Find( "RedMesh" ).position.x, "y", m_addendHundredArray[ m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1 ].transform.Find( "RedMesh" ).position.y, "easeType", "linear", "time", 0.5f ) );
				}
				yield return new WaitForSeconds( 0.5f );
				
				for ( int i = 0; i < m_augendHundredArray.Count; i++ )
				{
					m_augendHundredArray[ i ].transform.Find( "RedMesh" ).Find( "RedBalloon" ).gameObject.SetActive( true );
					// The offset i + 1 keeps each balloon above its own coloured sprite, as in the
					// tens version.
					m_augendHundredArray[ i ].transform.Find( "RedMesh" ).Find( "RedBalloon" ).GetComponent< SpriteRenderer >().sortingOrder = m_augendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).GetComponent< SpriteRenderer >().sortingOrder + i + 1;
					
					iTween.ScaleTo( m_augendHundredArray[ i ].transform.Find( "RedMesh" ).Find( "RedBalloon" ).gameObject, iTween.Hash( "x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear" ) );
				}
				yield return new WaitForSeconds( 0.5f );
				
				for ( int i = 0; i < m_augendHundredArray.Count; i++ )
				{
					iTween.MoveTo( m_augendHundredArray[ i ].transform.Find( "RedMesh" ).gameObject, iTween.Hash( "y", m_augendHundredArray[ i ].transform.Find( "RedMesh" ).position.y + 4.0f, "time", 0.5f, "easeType", "linear" ) );
					iTween.ColorTo( m_addendHundredArray[ m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1 ], iTween.Hash( "a", 0.5f, "time", 0.1f, "easeType", "linear" ) );
				}
				yield return new WaitForSeconds( 0.5f );
				
				for ( int i = 0; i < m_augendHundredArray.Count; i++ )
				{
					m_augendHundredArray[ i ].transform.Find( "RedMesh" ).gameObject.SetActive( false );
				}				
			}
			
			// Equal counts mean each unpaired hundred addend, indices 0 to d - 1, has exactly one
			// flower to fly to.
			if ( m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count )
			{
				for ( int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++ )
				{			
					m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject.SetActive( true );
					
					iTween.MoveTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "x", m_clickFlowerArray[ i ].transform.position.x,
					                                                                                                                                                "y", m_clickFlowerArray[ i ].transform.position.y, "time", 0.5f, "easeType", "linear" ) );
					iTween.RotateTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "z", m_clickFlowerArray[ i ].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear" ) );
					
					// Fixed 0.6 in x and y for every index, whatever the flower's scale or the
					// counts involved.
					iTween.ScaleTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear" ) );
				
					
					iTween.ColorTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).gameObject,
								   iTween.Hash( "a", 0.5f, "time", 0.1f, "easeType", "linear" ) );
					iTween.ColorTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject,
								   iTween.Hash( "a", 1, "time", 0, "easeType", "linear" ) );
				}
				
				// Timing-only tween; ShowNumButton is called after 0.5 s.
				iTween.MoveTo( this.gameObject, iTween.Hash( "time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", this.gameObject ) );
			}
			else if ( m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count )
			{
				// Surplus of unpaired hundred addends over flowers. For example, 8 addends, 3
				// augends and 2 flowers give d = 5 and m_tempNum = 3, so petals go to flowers 0
				// and 1.
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				
				for ( int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i++ )
				{			
					m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject.SetActive( true );
					
					iTween.MoveTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "x", m_clickFlowerArray[ i ].transform.position.x,
					                                                                                                                                                "y", m_clickFlowerArray[ i ].transform.position.y, "time", 0.5f, "easeType", "linear" ) );
					iTween.RotateTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "z", m_clickFlowerArray[ i ].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear" ) );
					
					iTween.ScaleTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear" ) );
					
					iTween.ColorTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).gameObject,
					                iTween.Hash( "a", 0.5f, "time", 0.1f, "easeType", "linear" ) );
					iTween.ColorTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject,
					                iTween.Hash( "a", 1, "time", 0, "easeType", "linear" ) );
				}
				
				// Hundred addends with index from Count of flowers to d - 1 have no flower and are
				// queued as errors; in the example these are indices 2 to 4.
				for ( int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++ )
				{
					m_errorFlowerArray.Add( m_addendHundredArray[ i ] );
				}
				
				// A 1 s timer here, and all click flowers are left active in this branch.
				iTween.MoveTo( this.gameObject, iTween.Hash( "time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject ) );
			}
			else
			{
				for(int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{			
					m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject.SetActive( true );
					
					iTween.MoveTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "x", m_clickFlowerArray[ i ].transform.position.x,
					                                                                                                                                                "y", m_clickFlowerArray[ i ].transform.position.y, "time", 0.5f, "easeType", "linear" ) );
					iTween.RotateTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "z", m_clickFlowerArray[ i ].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear" ) );
					
					iTween.ScaleTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject, iTween.Hash( "x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear" ) );
					
					iTween.ColorTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).gameObject,
					                iTween.Hash( "a", 0.5f, "time", 0.1f, "easeType", "linear" ) );
					iTween.ColorTo( m_addendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).Find( m_color[ m_currentTest ] ).gameObject,
					                iTween.Hash( "a", 1, "time", 0, "easeType", "linear" ) );
				}
				
				// Flowers from index d upward received no petal and are queued as errors.
				for ( int i = m_addendHundredArray.Count - m_augendHundredArray.Count; i < m_clickFlowerArray.Count; i++ )
				{
					m_errorFlowerArray.Add( m_clickFlowerArray[ i ] );
				}
				
				// A 1 s timer; even the flowers that received petals stay active here.
				iTween.MoveTo( this.gameObject, iTween.Hash( "time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject ) );
			}		
		}
		else
		{
			// The augend surplus is m_tempNum, so augend and addend pieces pair by equal index for
			// the first addendCount entries.
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			
			yield return new WaitForSeconds( 0.2f );
			
			for ( int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++ )
			{
				iTween.MoveTo( m_augendHundredArray[ i ].transform.Find( "RedMesh" ).gameObject, iTween.Hash( "x", m_addendHundredArray[ i ].transform.Find( "RedMesh" ).position.x, "y", m_addendHundredArray[ i ].transform.Find( "RedMesh" ).position.y, "easeType", "linear", "time", 0.5f ) );
			}
			
			yield return new WaitForSeconds( 0.5f );
			
			for ( int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++ )
			{
				m_augendHundredArray[ i ].transform.Find( "RedMesh" ).Find( "RedBalloon" ).gameObject.SetActive( true );
				m_augendHundredArray[ i ].transform.Find( "RedMesh" ).Find( "RedBalloon" ).GetComponent< SpriteRenderer >().sortingOrder = m_augendHundredArray[ i ].transform.Find( m_color[ m_currentTest ] ).GetComponent< SpriteRenderer >().sortingOrder + i + 1;
				
				iTween.ScaleTo( m_augendHundredArray[ i ].transform.Find( "RedMesh" ).Find( "RedBalloon" ).gameObject, iTween.Hash("x", 2.5f,"y", 2.5f, "time", 0.5f, "easeType", "linear" ) );
			}
			
			yield return new WaitForSeconds( 0.5f );
			
			for ( int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++ )
			{
				iTween.MoveTo( m_augendHundredArray[ i ].transform.Find( "RedMesh" ).gameObject, iTween.Hash( "y", m_augendHundredArray[ i ].transform.Find( "RedMesh" ).position.y + 4.0f ,"time", 0.5f, "easeType", "linear" ) );				
				// Every hundred addend piece has a partner in this branch and fades to half alpha.
				iTween.ColorTo( m_addendHundredArray[ i ], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear" ) );
			}
			
			yield return new WaitForSeconds( 0.5f );
			
			for ( int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++ )
			{
				m_augendHundredArray[ i ].transform.Find( "RedMesh" ).gameObject.SetActive( false );
			}
			
			// Unpaired hundred augends, from index addendCount upward, keep their shown RedMesh
			// and are queued as errors.
			for ( int i = m_augendHundredArray.Count - m_tempNum; i < m_augendHundredArray.Count; i++ )
			{
				m_errorFlowerArray.Add( m_augendHundredArray[ i ] );
			}
			
			// A 0.5 s timer, the same as the matching branch of the tens version.
			iTween.MoveTo( this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject ) );
		}
	}
}
