/*
 * Runs one fraction exercise on a horizontal line, with a ladder placed at a random distance of
 * numerator over denominator whole units from its left point. The player picks how many fraction
 * cards to use, and each card splits into denominator pieces. Each chosen card gives one piece,
 * and these pieces are laid end to end along the line. The answer is right when the number of
 * chosen cards equals the numerator; then the player walks to the ladder and climbs down.
 * BuildSectionUI builds the scene from the per-test arrays, MouseActions commits a choice, and
 * MoveNumCreateSquare animates it and ends in Finish. Update draws connector lines while
 * m_isDrawLine is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class JiJiCycleLIManager : SectionManager
{
	GameObject m_line;
	GameObject m_yellowSquare;
	GameObject m_choiceBorder;
	GameObject m_parent;
	GameObject m_squareParent;
	GameObject m_ladder;
	/// <summary>
	/// Card the player picked on a tablet but has not yet confirmed; while it is null the confirm
	/// button does nothing.
	/// </summary>
	GameObject m_clickObj;

	/// <summary>
	/// Cards in index order, and each card's GameObject name is that index. The list is cut down to
	/// the chosen count when a choice is committed.
	/// </summary>
	List<GameObject> m_choiceborderList = new List<GameObject>();
	/// <summary>
	/// Pieces in card-major order: the piece at index k belongs to card k / deno at slot k % deno.
	/// Pieces of removed cards stay at the tail and are never activated.
	/// </summary>
	List<GameObject> m_squareList = new List<GameObject>();
	/// <summary>
	/// Start and end points of the connector lines, paired by index; drawBundleLines expects the
	/// end list to be at least as long as the start list.
	/// </summary>
	List<GameObject> m_lineStartPos = new List<GameObject>();
	List<GameObject> m_lineEndPos = new List<GameObject>();

	Sprite m_BGPrefab;
	GameObject m_linePrefab;
	GameObject m_yellowSquarePrefab;
	GameObject m_choiceBorderPrefab;
	GameObject m_ladderPrefab;

	/// <summary>
	/// Number of tests in a run; the denominator and numerator arrays have this length, and
	/// progress is m_currentTest / m_maxTest.
	/// </summary>
	int m_maxTest = 7;
	int m_currentTest;

	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set from the moment a choice is committed until NewTest runs; while it is set, MouseActions
	/// ignores all input.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;
	int[] m_denoNum;
	int[] m_numerNum;

	bool m_isDrawLine;
	/// <summary>
	/// Vertical offset added to every line end, so a line can stop slightly above its target text.
	/// </summary>
	float m_yPos;
	VectorLine line;
	/// <summary>
	/// VectorLines drawn in the current frame; drawBundleLines destroys and rebuilds them each
	/// frame.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine> ();
	Vector2[] linePoints = { Vector2.zero, Vector2.zero };


	/// <summary>
	/// LoadFont edits the loaded prefabs, so it must run after LoadAssetBundle and before
	/// BuildSectionUI creates instances.
	/// </summary>
	void Start() 
	{
		BuildCommonUI();

		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// While drawing is on, the lines are redrawn every frame so they follow tweened start points.
	/// Otherwise the VectorCanvas is removed, which also makes drawBundleLines set it up again in
	/// the next drawing phase.
	/// </summary>
	void Update() 
	{
		if (!p_blocked)
		{
			if (m_isDrawLine)
			{
				drawBundleLines(m_lineStartPos, m_lineEndPos);
			}
			else
			{
				if (GameObject.Find("VectorCanvas"))
				{
					Destroy(GameObject.Find("VectorCanvas"));
				}
			}
		}
	}

	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_1");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowSquare");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_ChoiceBorder");
		m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Ladder");
	}

	/// <summary>
	/// Sets the font on the prefab assets themselves, so every instance made later uses it without
	/// further setup.
	/// </summary>
	protected void LoadFont()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;

		for (int i = 0; i < 4; i++)
		{
			m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<TextMesh>().font = chineseFont;
			m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;
		}

		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = chineseFont;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = chineseFont.material;

		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = chineseFont;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = chineseFont.material;

		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = chineseFont;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = chineseFont.material;
	}

	/// <summary>
	/// Picks a denominator and numerator for each test. Level 0 uses denominators 2 to 4 and
	/// numerators 1 to 4, level 1 uses 5 to 6 and 1 to 5, since the upper bound of the int
	/// Random.Range is exclusive. Any other level leaves both arrays at zero.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_denoNum = new int[m_maxTest];
		m_numerNum = new int[m_maxTest];

		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel == 0)
			{
				m_denoNum[i] = Random.Range(2, 5);
				m_numerNum[i] = Random.Range(1, 5);
				// A draw is rejected when it repeats the previous test's numerator or denominator,
				// so neighbouring tests always differ in both.
				if (i != 0)
				{
					if (m_numerNum[i] == m_numerNum[i-1] ||
						m_denoNum[i] == m_denoNum[i-1] ||
						m_numerNum[i] / m_denoNum[i] > 2)
					{
						// Stepping back makes the loop redraw the same slot; it repeats until the
						// draw is accepted.
						i--;
					}
				}
			}
			else if(m_currentLevel == 1)
			{
				m_denoNum[i] = Random.Range(5, 7);
				m_numerNum[i] = Random.Range(1, 6);
				if (i != 0)
				{
					if (m_numerNum[i] == m_numerNum[i-1] ||
						m_denoNum[i] == m_denoNum[i-1] ||
						m_numerNum[i] / m_denoNum[i] > 2)
					{
						i--;
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds one test from m_denoNum and m_numerNum at m_currentTest. It is called again by
	/// NewTest after the previous objects are destroyed.
	/// </summary>
	protected override void BuildSectionUI()
	{
		ChangeiOSConfirmButton (false);

		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

		m_line = Instantiate(m_linePrefab);
		m_line.name = "Line";
		m_line.transform.position = new Vector3(0, -1, 0);
		Destroy(m_line.GetComponent<BoxCollider2D>());
		Destroy(m_line.GetComponent<OnMouseAction>());
		m_line.transform.Find("Point4").gameObject.SetActive(false);
		m_line.transform.Find("Point3").gameObject.SetActive(false);
		// Sets the point x positions to -4.8, 0, 4.8 and 9.6, so one whole unit is 4.8 world
		// units.
		for (int i = 0; i < 4; i++)
		{
			m_line.transform.Find("Point" + i).position = new Vector3(-4.8f + i * 4.8f,
				                                                      m_line.transform.Find("Point" + i).position.y,
				                                                      0);
		}

		m_yellowSquare = Instantiate(m_yellowSquarePrefab);
		m_yellowSquare.name = "YellowSquare";
		m_yellowSquare.transform.Find("Bg").gameObject.SetActive(true);
		m_yellowSquare.GetComponent<SpriteRenderer>().enabled = false;
		// Sets y so the square's bottom edge sits on the Line.
		m_yellowSquare.transform.position = new Vector3(-8, 
		                                                m_line.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f,
		                                                0);
		// Uses the bounds from before the rescale, so the square becomes 3.2 units wide when its
		// current x scale is 1.
		m_yellowSquare.transform.localScale = new Vector3(3.2f / m_yellowSquare.GetComponent<Renderer>().bounds.size.x,
			1, 1);

		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		// Stands the player on the right part of the start square: with a 3.2-wide square, x = -8
		// + 3.2 - 0.3 = -5.1.
		p_player.transform.position = new Vector3(-8 + m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.3f,
			m_yellowSquare.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f + p_player.GetComponent<Renderer>().bounds.size.y * 0.5f - 0.05f,
			0);


		m_parent = new GameObject("Parent");
		int parentNum = 0;
		// Level 0 gets 4 cards and level 1 gets 5. Any other level gets none, and the later
		// m_squareList[0] lookup then has nothing to read.
		if (m_currentLevel == 0)
		{
			parentNum = 4;
		}
		else if(m_currentLevel == 1)
		{
			parentNum = 5;
		}
		for (int i = 0; i < parentNum; i++)
		{
			m_choiceBorder = Instantiate(m_choiceBorderPrefab);
			m_choiceBorder.name = "" + i;
			m_choiceBorder.transform.localScale = new Vector3(4.8f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
			// Lays the cards out in two columns, because parentNum / 2 is 2 for both counts. At
			// level 0 card 0 goes to (-5.3, 4.5), card 1 to (0, 4.5), card 2 to (-5.3, 3.5) and
			// card 3 to (0, 3.5). At level 1 card 4 starts a third row at y 2.5.
			m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % (parentNum / 2)).position.x - 0.5f + i % (parentNum / 2) * 0.5f,
				4.5f - i / (parentNum / 2) * 1f, 
				0);
			m_choiceBorder.transform.SetParent(m_parent.transform);
			m_choiceBorder.AddComponent<BoxCollider2D>();
			m_choiceBorder.AddComponent<OnMouseAction>();
			// Hand-set hit box for each card index. The first row's offsets are shifted down and
			// the second row's up.
			if (i == 0)
			{
				m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.7f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.86f, - 0.08f);
			}
			else if(i == 1)
			{
				m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(4.06f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.69f, -0.08f);
			}
			else if(i == 2)
			{
				m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.8f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.58f, -0.08f);
			}
			else if(i == 3)
			{
				m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.7f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.86f, 0.08f);
			}
			else if(i == 4)
			{
				m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(4.06f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.69f, 0.08f);
			}
			else if(i == 5)
			{
				m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.8f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.58f, 0.08f);
			}

			m_choiceBorder.transform.Find("Fraction").gameObject.SetActive(true);
			// Shifts the fraction text right by half the card width, about 2.4 after the 4.8
			// rescale.
			m_choiceBorder.transform.Find("Fraction").position = new Vector3(m_choiceBorder.transform.Find("Fraction").position.x + m_choiceBorder.GetComponent<Renderer>().bounds.size.x * 0.5f,
			                                                                m_choiceBorder.transform.Find("Fraction").position.y,
			                                                                0);
			m_choiceBorder.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().text = "" + m_denoNum[m_currentTest];

			m_choiceborderList.Add(m_choiceBorder);
		}

		m_squareParent = new GameObject("SquareParent");
		for (int i = 0; i < m_choiceborderList.Count; i++)
		{
			// Makes denominator pieces for every card now, even ones the player may later remove;
			// all start hidden.
			for (int j = 0; j < m_denoNum[m_currentTest]; j++)
			{
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = "" + i;
				// Each piece is about 4.8 / deno wide. Dividing by the width minus 0.01 makes it a
				// little wider, and stepping by that same reduced width makes neighbours overlap
				// slightly. With deno 3 the pieces are about 1.6 wide.
				m_yellowSquare.transform.localScale = new Vector3((4.8f) / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum[m_currentTest],
				                                                            1, 
				                                                            1);
				m_yellowSquare.transform.position = m_choiceborderList[i].transform.position + new Vector3((m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) * j,
					                                                                    0,
					                                                                    0);
				m_yellowSquare.transform.SetParent(m_squareParent.transform);
				m_yellowSquare.SetActive(false);
				m_squareList.Add(m_yellowSquare);
			}
		}

		m_ladder = Instantiate(m_ladderPrefab);
		m_ladder.name = "Ladder";
		// Puts the ladder numer piece widths right of Point0, so the target is numer/deno of a
		// whole unit. With deno 3 and numer 2 it sits at -4.8 + 2 * 1.6 = -1.6.
		m_ladder.transform.position = new Vector3(m_line.transform.Find("Point" + 0).position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x * m_numerNum[m_currentTest],
		                                          -0.35f,
		                                          0);
		// Half transparent until a correct answer makes it opaque.
		m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
	}

	protected override void MouseActions(GameObject sender, string eventString) 
	{
		// Checked before the base handler, so during animations neither the shared buttons nor the
		// cards react.
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Only the cards are children of m_parent. Each card's name is parsed to its index, and
		// choosing card num means using num + 1 cards.
		if (sender != p_iOSConfirmButton && sender.transform.parent == m_parent.transform)
		{
			int num = int.Parse(sender.name);
			if (eventString == "enter")
			{
				if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
				{
					if (m_clickObj != null)
					{
						for (int i = 0; i < m_choiceborderList.Count; i++)
						{
							m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
						}
					}

					// Highlights every card up to the one under the pointer, to show how many
					// cards the choice uses.
					for (int i = 0; i <= num; i++)
					{
						m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(true);
					}
					// On a tablet, hovering alone picks the card and shows the confirm button,
					// which commits it later.
					if (ResourceManager.Instance.isTablet)
					{
						m_clickObj = sender;
						ChangeiOSConfirmButton(true);
					}
				}
			}
			// Off a tablet, leaving a card clears all highlights.
			if (eventString == "exit")
			{
				if (!ResourceManager.Instance.isTablet)
				{
					for (int i = 0; i < m_choiceborderList.Count; i++)
					{
						m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
					}
					if (ResourceManager.Instance.isTablet)
					{
						m_clickObj = sender;
						ChangeiOSConfirmButton(false);
					}
				}
			}
			if (eventString == "down")
			{
				if (ResourceManager.Instance.isTablet)
				{
					if (m_clickObj != null)
					{
						for (int i = 0; i < m_choiceborderList.Count; i++)
						{
							m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
						}
					}

					for (int i = 0; i <= num; i++)
					{
						m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(true);
					}
					if (ResourceManager.Instance.isTablet)
					{
						m_clickObj = sender;
						ChangeiOSConfirmButton(true);
					}
				}
			}
			// Off a tablet, pressing a card commits at once. Later cards are destroyed and the
			// list is cut to num + 1 entries before the animation starts.
			if (eventString == "down" && !ResourceManager.Instance.isTablet)
			{
				m_duringAnimation = true;
				for (int i = num + 1; i < m_choiceborderList.Count; i++)
				{
					Destroy(m_choiceborderList[i]);
				}
				// The bound is fixed at the starting count, so the last entry is removed count -
				// num - 1 times. For example, 4 cards with num 1 leave 2.
				for (int i = m_choiceborderList.Count,j = num + 1; j < i; j++)
				{
					m_choiceborderList.Remove(m_choiceborderList[m_choiceborderList.Count - 1]);
				}
				StartCoroutine(MoveNumCreateSquare());
			}
		}
		else if(eventString == "down" && sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && m_clickObj)
		{
			// The tablet commit is the same trim and animation, using the card saved in
			// m_clickObj.
			m_duringAnimation = true;
			for (int i = int.Parse(m_clickObj.name) + 1; i < m_choiceborderList.Count; i++)
			{
				Destroy(m_choiceborderList[i]);
			}
			for (int i = m_choiceborderList.Count, j = int.Parse(m_clickObj.name) + 1; j < i; j++)
			{
				m_choiceborderList.Remove(m_choiceborderList[m_choiceborderList.Count - 1]);
			}
			StartCoroutine(MoveNumCreateSquare());
			if (ResourceManager.Instance.isTablet)
			{
				sender = m_clickObj;
				m_clickObj = null;
				ChangeiOSConfirmButton(false);
			}
		}
	}

	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Destroys the four root objects built by BuildSectionUI and rebuilds with the same
	/// m_currentTest. The animation flag is cleared only after the rebuild, so input stays blocked
	/// until the new cards exist.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_squareParent);
		Destroy(m_ladder);
		Destroy(m_line);
		Destroy(m_parent);
		m_squareList.Clear();
		m_choiceborderList.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Only a correct answer moves to the next test. Progress after the third correct test is 3 /
	/// 7, about 0.43.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float progresss = (float)m_currentTest / m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progresss);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Adds a one-second pause before OnTestFinished is called.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}

	/// <summary>
	/// Lays every entry of m_squareList along the Line, one every 0.85 seconds, and judges success
	/// by how many there are. MoveNumCreateSquare repeats this logic, counting chosen cards instead
	/// of all pieces.
	/// </summary>
	IEnumerator MyAnimation()
	{
		// On a wrong answer the ladder's sorting order is raised before the pieces move.
		if (m_squareList.Count != m_numerNum[m_currentTest])
		{
			m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
		}
		for (int i = 0; i < m_squareList.Count; i++)
		{
			iTween.MoveTo(m_squareList[i],
			              iTween.Hash("x", m_line.transform.Find("Point" + 0).position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, 
			             			"y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f,
			                        "time",0.8f, 
			              			"EaseType", "linear"));
			yield return new WaitForSeconds(0.85f);
		}
		
		if (m_squareList.Count == m_numerNum[m_currentTest])
		{
			m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
			p_playerAnimator.SetInteger ("walkstatus", 1);
			// Walk time is distance divided by the tween speed of 3.5, so a 3.5-unit walk waits 1
			// second.
			float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
			
			iTween.MoveBy(p_player, iTween.Hash("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds(m_distance/3.5f);
			p_playerAnimator.SetInteger ("walkstatus", 3);
			
			// Climb distance runs from a quarter of the player's height above its centre down to
			// the ladder's bottom edge.
			m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
			iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
			p_playerAnimator.SetInteger ("walkstatus", 4);
			yield return new WaitForSeconds(0.15f);
			m_currentTestIsCorrect = true;
			Finish ();
		}
		else
		{
			m_currentTestIsCorrect = false;
			// On failure the middle beacon is placed half a unit past the end of the laid pieces.
			p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point" + 0).position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
			Finish();
		}
	}

	/// <summary>
	/// Plays out a committed choice. The fractions drop, lines fan out from each divider to its
	/// card's pieces, and then each card is reduced to its first piece. Those pieces slide onto the
	/// Line, and the player walks to the ladder if the card count equals the numerator. Every wait
	/// is sized to the tween before it.
	/// </summary>
	IEnumerator MoveNumCreateSquare()
	{
		for (int i = 0; i < m_choiceborderList.Count; i++)
		{
			iTween.MoveTo(m_choiceborderList[i].transform.Find("Fraction").gameObject,
			              iTween.Hash("y", m_choiceborderList[i].transform.Find("Fraction").position.y - 1f,
			                          "time",0.8f, 
			                          "EaseType", "linear"));
		}
		
		// Waits slightly longer than the 0.8-second drop, so the divider positions read next are
		// final.
		yield return new WaitForSeconds(0.85f);

		for (int i = 0; i < m_choiceborderList.Count; i ++)
		{
			for (int j = 0; j < m_denoNum[m_currentTest]; j ++)
			{
				// One moving start point per piece, all starting at the card's divider. Their
				// order matches m_squareList, because the kept cards are the first entries.
				GameObject temp = new GameObject("" + j);
				temp.transform.position = m_choiceborderList[i].transform.Find("Fraction").Find("Sep").position;
				m_lineStartPos.Add(temp);
			}
		}

		for (int i = 0; i < m_choiceborderList.Count; i++)
		{
			for (int j = 0; j < m_denoNum[m_currentTest]; j++)
			{
				// Every line of a card ends on the same divider object, repeated deno times, to
				// pair by index with the start points.
				m_lineEndPos.Add(m_choiceborderList[i].transform.Find("Fraction").Find("Sep").gameObject);
			}
		}

		// With no offset, the lines end right on the dividers.
		m_yPos = 0;
		m_isDrawLine = true;


		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			// Each start point moves to the horizontal centre of its piece, so the lines fan out
			// from the divider.
			iTween.MoveTo(m_lineStartPos[i],
			              iTween.Hash("x", m_squareList[i].transform.position.x + m_squareList[i].GetComponent<Renderer>().bounds.size.x * 0.5f,
			            			  "y", m_squareList[i].transform.position.y,
			              			  "time",0.8f, 
			              			  "EaseType", "linear"));
		}
		yield return new WaitForSeconds(0.8f);
		for (int i = 0; i < m_choiceborderList.Count; i ++)
		{
			// Hides the card frame and greys the denominator once the pieces take its place.
			m_choiceborderList[i].GetComponent<SpriteRenderer>().enabled = false;
			m_choiceborderList[i].transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().color = Color.grey;
		}

		for (int i = 0; i < m_lineStartPos.Count; i ++)
		{
			m_squareList[i].SetActive(true);
			// Shows the divider mark on every piece except the first of each card, since the first
			// piece has no left neighbour inside the card.
			if (i % m_denoNum[m_currentTest] != 0)
			{
				m_squareList[i].transform.Find("Line").gameObject.SetActive(true);
			}
		}

		yield return new WaitForSeconds(0.3f);
		// Turning drawing off lets Update remove the canvas before the temporary start points are
		// destroyed.
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
			
		for (int i = 0; i < m_choiceborderList.Count; i ++)
		{
			GameObject temp = new GameObject("" + i);
			// Second fan: one line per card, from a point 0.18 above the numerator, back to that
			// same numerator, 0.18 up via m_yPos.
			temp.transform.position = m_choiceborderList[i].transform.Find("Fraction").Find("Numer").position + new Vector3(0, 0.18f, 0);
			m_lineStartPos.Add(temp);
		}
		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
			m_lineEndPos.Add(m_choiceborderList[i].transform.Find("Fraction").Find("Numer").gameObject);
		}
		// Offsets the line ends so they stop 0.18 above the numerator text, matching where the
		// start points begin.
		m_yPos = 0.18f;
		m_isDrawLine = true;

		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			// Each card's line goes to its first piece, at index i * deno. The width comes from
			// piece i, which is the same for all pieces.
			iTween.MoveTo(m_lineStartPos[i],
			              iTween.Hash("x",
			            			  m_squareList[i * m_denoNum[m_currentTest]].transform.position.x + m_squareList[i].GetComponent<Renderer>().bounds.size.x * 0.5f,
			            			  "y",
			            			  m_squareList[i * m_denoNum[m_currentTest]].transform.position.y,
			              			  "time",0.5f, 
			              			  "EaseType", "linear"));
		}
		
		yield return new WaitForSeconds(0.5f);

		// Keeps only the first piece of each card, shown through its Bg child instead of its
		// sprite.
		for (int i = 0; i < m_squareList.Count; i++)
		{
			if (i % m_denoNum[m_currentTest] != 0)
			{
				m_squareList[i].SetActive(false);
			}
			else
			{
				m_squareList[i].GetComponent<SpriteRenderer>().enabled = false;
				m_squareList[i].transform.Find("Bg").gameObject.SetActive(true);
			}
		}
		
		for (int i = 0; i < m_squareList.Count; i++)
		{

			m_squareList[i].transform.Find("Line").gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(0.3f);
		// Ends the second fan the same way as the first: drawing off, then the temporary points
		// destroyed and both lists cleared.
		m_isDrawLine = false;

		for (int i = 0; i < m_lineStartPos.Count; i ++)
		{
			Destroy(m_lineStartPos[i]);
		}
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		for (int i = 0; i < m_choiceborderList.Count; i++)
		{
			m_choiceborderList[i].SetActive(false);
		}


		yield return new WaitForSeconds(0.5f);
		// The answer is judged by the number of cards kept, which must equal the numerator.
		if (m_choiceborderList.Count != m_numerNum[m_currentTest])
		{
			m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
		}
		// Moves only the kept first pieces. The activeSelf check skips the pieces of removed
		// cards, which stay inactive at the tail of the list. j counts the moved pieces, so they
		// sit end to end.
		for (int i = 0, j = 0; i < m_squareList.Count; i++)
		{
			if (i % m_denoNum[m_currentTest] == 0 && m_squareList[i].activeSelf)
			{
				// Piece j goes to Point0.x + j * width - (j + 1) * 0.01. With width 1.6 that is
				// -4.81 for j = 0 and -3.22 for j = 1.
				iTween.MoveTo(m_squareList[i],
				              iTween.Hash("x", m_line.transform.Find("Point" + 0).position.x + j * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (j + 1) * 0.01f, 
				            			  "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f,
				                          "time",0.8f, 
				              			  "EaseType", "linear"));
				yield return new WaitForSeconds(0.85f);
				j++;
			}
		}
		
		if (m_choiceborderList.Count == m_numerNum[m_currentTest])
		{
			m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
			p_playerAnimator.SetInteger ("walkstatus", 1);
			float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;

			iTween.MoveBy(p_player, iTween.Hash("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds(m_distance/3.5f);
			p_playerAnimator.SetInteger ("walkstatus", 3);

			m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
			iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
			p_playerAnimator.SetInteger ("walkstatus", 4);
			yield return new WaitForSeconds(0.15f);
			m_currentTestIsCorrect = true;
			Finish ();
		}
		else
		{
			m_currentTestIsCorrect = false;
			// Places the middle beacon half a unit past the last moved piece, sized by the card
			// count.
			p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point" + 0).position.x + m_choiceborderList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
			Finish();
		}
	}

	/// <summary>
	/// Called every frame while drawing is on. It replaces last frame's lines with one blue line
	/// per index pair, ending m_yPos above each end point.
	/// </summary>
	void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		for (int i = 0; i < tempStart.Count; ++i)
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y + m_yPos);

			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			
			ListLines.Add(line);
		}
		
		// The canvas setup runs only when the canvas has an order below 15. After it is set to 15,
		// later frames skip this until Update destroys the canvas and a new one appears.
		if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
		{
			GameObject temp= GameObject.Find("VectorCanvas");
			
			temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temp.GetComponent<Canvas>().sortingOrder = 15;
		}
	}
}
