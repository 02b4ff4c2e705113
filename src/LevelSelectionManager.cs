/*
 * Builds the level-selection screen for the current section and handles its input. It also starts
 * a chosen level once the server has answered. Start finds the section and calls BuildUI. BuildUI
 * creates the board, the side covers, the error dialog, the black cover and one box per selectable
 * level, four to a page. MouseActions routes input: on tablets to iOSMouseActions, which acts on a
 * "down" followed by an "up" on the same object, and elsewhere it acts at once on "down". Paging
 * slides every box with iTween and turns colliders off until AfterMoveLevels. ChangeStatus blocks
 * box input while a dialog or a level load is pending, and StartStatus polls
 * ResourceManager.startStatus to pick the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelectionManager : Manager {

	private GameObject m_returnToSections;

	private Section m_currentSection;

	/// <summary>
	/// Boxes in creation order. The list index is passed to LoadLevel as the level index, which
	/// matches because the levels that get no box are always at the end of the section.
	/// </summary>
	private List<GameObject> m_levelBoxes = new List<GameObject>();

	private GameObject m_leftLevel;
	private GameObject m_rightLevel;
	private GameObject m_leftCover;
	private GameObject m_rightCover;

	/// <summary>
	/// Current page, kept between 0 and m_maxViewIndex; each page is four boxes wide.
	/// </summary>
	private int m_viewIndex;

	private int m_maxViewIndex;

	/// <summary>
	/// Object that took the last "down" on tablets. An "up" acts only if it matches, so a press
	/// that starts on one object and ends on another does nothing.
	/// </summary>
	private GameObject m_onClickSender;

	/// <summary>
	/// Colour a box goes back to after the grey pressed tint.
	/// </summary>
	private Color m_color;

	private GameObject m_errorMsg;	
	private GameObject m_errorcancle;
	private GameObject m_blackCover;
	void Start () {
		Unit u = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit];
		m_currentSection = u.sections[GameController.Instance.currentSection];
		// BuildUI reads m_currentSection, so the section must be set first.
		BuildUI();

		m_color = new Color32(255,255,255,255);
	}


	void iOSMouseActions(GameObject sender, string eventString) {
		if (sender == m_returnToSections || sender == m_leftLevel || sender == m_rightLevel || sender == m_errorcancle) {

			if (eventString == "down") {
				m_onClickSender = sender;
			}

			if (eventString == "up" && sender == m_onClickSender) {
				if (sender == m_returnToSections) {
					GameController.Instance.LoadSectionSelection();
				}
				if (sender == m_errorcancle ) {
					m_blackCover.SetActive(false);
					m_errorMsg.SetActive(false);
					ChangeStatus(true);
				}

				if (sender == m_leftLevel) {
					m_viewIndex--;
					// Clamps at the first page and hides the left arrow. Any step back leaves a
					// page to the right, so the right arrow is shown again.
					if (m_viewIndex <= 0) {
						m_viewIndex = 0;
						m_leftLevel.SetActive(false);
					}
					m_rightLevel.SetActive(true);
					// A positive shift moves boxes right, bringing the earlier page into view.
					MoveLevels(11.9f);
				}

				if (sender == m_rightLevel) {
					m_viewIndex++;
					if (m_viewIndex >= m_maxViewIndex) {
						m_viewIndex = m_maxViewIndex;
						m_rightLevel.SetActive(false);
					}
					m_leftLevel.SetActive(true);
					MoveLevels(-11.9f);
				}

				m_onClickSender = null;
			}

			if (eventString == "exit" && sender == m_onClickSender){
				m_onClickSender = null;
			}
		}

		for (int i = 0; i < m_levelBoxes.Count; ++i) {
			if (sender == m_levelBoxes[i]) {
				if (eventString == "down") {
					m_onClickSender = sender;
					// Grey marks the box as held until "up" or "exit" restores m_color.
					sender.transform.GetComponent<Renderer>().material.color = Color.gray;
				}
				
				if (sender == m_onClickSender && eventString == "up") {
					// LoadLevel runs before the network check. With no network, the error dialog
					// shows over the black cover. Otherwise a user update is requested and
					// StartStatus waits for its result.
					GameController.Instance.LoadLevel(i);
					if (Application.internetReachability ==NetworkReachability.NotReachable)
					{
						m_blackCover.SetActive(true);
						m_errorMsg.transform.Find("text").GetComponent<TextMesh>().text = "网络异常"; 
						m_errorMsg.SetActive(true);
					}
					else
					{
						ResourceManager.Instance.StartUpdateUser();
						StartCoroutine("StartStatus");
					}

					// Removes box input and hides the arrows and return button. Cancelling the
					// dialog calls ChangeStatus(true) to bring them back.
					ChangeStatus(false);

					m_onClickSender = null;
					sender.transform.GetComponent<Renderer>().material.color = m_color;
				}

				if (eventString == "exit" && sender == m_onClickSender) {
					sender.transform.GetComponent<Renderer>().material.color = m_color;
					m_onClickSender = null;
				}
			}
		}
	}

	/// <summary>
	/// The non-tablet path acts on "down" alone, with no press tracking and no grey highlight.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString) {
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			if (sender == m_returnToSections && eventString == "down") {
					GameController.Instance.LoadSectionSelection();
			}

			if (sender == m_errorcancle && eventString == "down"){
				m_blackCover.SetActive(false);
				m_errorMsg.SetActive(false);

				ChangeStatus(true);
			}

			for (int i = 0; i < m_levelBoxes.Count; ++i) {
				if (sender == m_levelBoxes[i] && eventString == "down") {
					GameController.Instance.LoadLevel(i);
					if (Application.internetReachability ==NetworkReachability.NotReachable)
					{
						m_blackCover.SetActive(true);
						m_errorMsg.transform.Find("text").GetComponent<TextMesh>().text = "网络异常"; 
						m_errorMsg.SetActive(true);
					}
					else
					{
						ResourceManager.Instance.StartUpdateUser();
						StartCoroutine("StartStatus");
					}			

					ChangeStatus(false);					
				}
			}
			
			if (sender == m_leftLevel && eventString == "down") {
				m_viewIndex--;
				if (m_viewIndex <= 0) {
					m_viewIndex = 0;
					m_leftLevel.SetActive(false);
				}
				m_rightLevel.SetActive(true);
				MoveLevels(11.9f);
			}

			if (sender == m_rightLevel && eventString == "down") {
				m_viewIndex++;
				if (m_viewIndex >= m_maxViewIndex) {
					m_viewIndex = m_maxViewIndex;
					m_rightLevel.SetActive(false);
				}
				m_leftLevel.SetActive(true);
				MoveLevels(-11.9f);
			}
		}
	}

	void BuildUI() {
		GameObject.Find("Cover").SetActive(false);

		GameObject levelsBoard = Instantiate(ResourceManager.Instance.levelsBoardPrefab);
		levelsBoard.name = "LevelsBoard";

		// Destroy takes effect at the end of the frame, so childCount does not shrink during the
		// loop and every child is removed.
		for (int i = 0; i < GameObject.Find("Background").transform.childCount; ++i) {
			Destroy(GameObject.Find("Background").transform.GetChild(i).gameObject);
		}

		levelsBoard.transform.Find("Logo").gameObject.GetComponent<SpriteRenderer>().sprite = m_currentSection.sectionIcon;

		levelsBoard.transform.Find("Title").gameObject.GetComponent<TextMesh>().text = m_currentSection.sectionTitle;

		m_leftLevel = levelsBoard.transform.Find("Left").gameObject;
		m_rightLevel = levelsBoard.transform.Find("Right").gameObject;

		m_leftCover = Instantiate(ResourceManager.Instance.levelLeftCoverPrefab);
		m_leftCover.name = "LeftBg";
		m_leftCover.transform.position = new Vector3(-8.84f, 0, 0);
		m_rightCover = Instantiate(ResourceManager.Instance.levelRightCoverPrefab);
		m_rightCover.name = "RightBg";
		m_rightCover.transform.position = new Vector3(8.85f, 0, 0);

		// The dialog prefab is chosen by p_isMale; its "cancle" child closes it.
		if (ResourceManager.Instance.p_isMale) {
			m_errorMsg = Instantiate(ResourceManager.Instance.blueerrorMsgPrefab);
		}else{
			m_errorMsg = Instantiate(ResourceManager.Instance.pinkerrorMsgPrefab);
		}
		m_errorcancle = m_errorMsg.transform.Find("cancle").gameObject;
		m_errorMsg.SetActive(false);


		m_blackCover = Instantiate(ResourceManager.Instance.blackboardPrefab, new Vector3(0, 0, 0), Quaternion.identity);
		m_blackCover.SetActive(false);


		// Example in the active section with activeLevel 2 and 8 levels: levels 0–2 get active
		// boxes, with level 2 marked New; level 3 gets an inactive box; levels 4–7 get none.
		// Outside the active section, every level gets an active box.
		for (int i = 0; i < m_currentSection.totalLevelNumber; ++i) {
			GameObject levelBox = null;

			string name = (i+1).ToString();
			
			if (GameController.Instance.currentUnit == GameController.Instance.activeUnit && GameController.Instance.currentSection == GameController.Instance.activeSection) {
				if (i <= GameController.Instance.activeLevel) {
					levelBox = Instantiate(ResourceManager.Instance.activeLevelBoxPrefab);

					levelBox.transform.Find("Number").GetComponent<SpriteRenderer>().sprite = ResourceManager.Instance.numberSprites[i];

					if (i == GameController.Instance.activeLevel) {						
						levelBox.transform.Find("New").gameObject.SetActive(true);
						
						ResourceManager.Instance.p_promptLevel = true;
						Debug.Log(GameController.Instance.starNum + "star");
						if (GameController.Instance.starNum == 0){
							// Children from index starNum+1 through childCount-2 take the sprite
							// of child 1 of the inactive prefab. When starNum is 0 the range
							// starts at index 1. For example, starNum 1 with childCount 6 replaces
							// children 2, 3 and 4.
							for (int j = 1; j < levelBox.transform.childCount-1; ++j) {
								levelBox.transform.GetChild(j).GetComponent<SpriteRenderer>().sprite = ResourceManager.Instance.inactiveLevelBoxPrefab.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite;
							}
						}else{
							for (int j = GameController.Instance.starNum+1; j < levelBox.transform.childCount-1; ++j) {
								levelBox.transform.GetChild(j).GetComponent<SpriteRenderer>().sprite = ResourceManager.Instance.inactiveLevelBoxPrefab.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite;
							}
						}

					} else {
						levelBox.transform.Find("New").gameObject.SetActive(false);
					}

				} else if (i == GameController.Instance.activeLevel + 1){
					levelBox = Instantiate(ResourceManager.Instance.inactiveLevelBoxPrefab);
				}
			} else {
				levelBox = Instantiate(ResourceManager.Instance.activeLevelBoxPrefab);

				levelBox.transform.Find("Number").GetComponent<SpriteRenderer>().sprite = ResourceManager.Instance.numberSprites[i];

				levelBox.transform.Find("New").gameObject.SetActive(false);
			}

			if (levelBox != null) {
				levelBox.name = "Level" + name;

				float x, y;

				// The first page sits at x −3.9, −1.3, 1.3 and 3.9. Box 4 sits at 8.0, which one
				// 11.9 shift brings to −3.9, and box 7 sits at 15.8.
				if(i < 4) {
					x = -3.9f + i * 2.6f;
					y = 0.45f;
				} else {
					x = 8.0f + (i-4) * 2.6f;
					y = 0.45f;
				}

				levelBox.transform.position = new Vector3(x, y, 0);
				// The box is positioned before parenting, and SetParent keeps world position by
				// default.
				levelBox.transform.SetParent(levelsBoard.transform);

				m_levelBoxes.Add(levelBox);
			}
		}

		m_viewIndex = 0;
		// Integer division turns the box count into the last page index: 4 boxes give 0, 5 give 1,
		// and 0 boxes give (−1)/4 = 0 because C# truncates toward zero.
		m_maxViewIndex = (m_levelBoxes.Count-1)/4;
		if (m_maxViewIndex <= 0) {
			m_maxViewIndex = 0;
			m_rightLevel.SetActive(false);
		} else {
			m_rightLevel.SetActive(true);
		}

		// ChangeStatus toggles this button, so it must be found before the first dialog opens.
		m_returnToSections = levelsBoard.transform.Find("ReturnToSections").gameObject;
	}

	// move gameobjects
	void MoveLevels(float x) {
		// Colliders stay off while boxes slide, so no arrow or box can be clicked mid-tween.
		m_rightLevel.GetComponent<BoxCollider2D>().enabled = false;
		m_leftLevel.GetComponent<BoxCollider2D>().enabled = false;

		for (int i = 0; i < m_levelBoxes.Count; ++i) {
			if (m_levelBoxes[i].GetComponent<BoxCollider2D>()) {
				m_levelBoxes[i].GetComponent<BoxCollider2D>().enabled = false;
			}
		}

		for (int i = 0; i < m_levelBoxes.Count; ++i) {
			// Each box gets its own one-second relative tween, so AfterMoveLevels runs once per
			// box when the tweens finish.
			iTween.MoveAdd(
				m_levelBoxes[i],
				iTween.Hash(	"x", x,
				             	"time", 1.0f,
				             	"oncomplete", "AfterMoveLevels",
				             	"oncompletetarget", gameObject));
		}
	}

	void AfterMoveLevels() {
		m_rightLevel.GetComponent<BoxCollider2D>().enabled = true;
		m_leftLevel.GetComponent<BoxCollider2D>().enabled = true;

		for (int i = 0; i < m_levelBoxes.Count; ++i) {
			if (m_levelBoxes[i].GetComponent<BoxCollider2D>()) {
				m_levelBoxes[i].GetComponent<BoxCollider2D>().enabled = true;
			}
		}
	}

	/// <summary>
	/// A startStatus of -1 means no answer yet. It is polled every 0.1 s, and after reading it is
	/// reset to -1 so the next request waits again.
	/// </summary>
	IEnumerator StartStatus() {
		ResourceManager.Instance.waitingObject.SetActive(true);
		// Raises the waiting indicator above the board's sprites.
		ResourceManager.Instance.waitingObject.GetComponent<SpriteRenderer>().sortingOrder = 20;
		
		if (ResourceManager.Instance.startStatus == -1) {
			do {
				yield return new WaitForSeconds(0.1f);
			} while (ResourceManager.Instance.startStatus == -1);
		}

		int startStatus = ResourceManager.Instance.startStatus;
		ResourceManager.Instance.startStatus = -1;

		// Status 1, or experience mode, loads the game scene. Status 2 unloads this grade's unit
		// bundles while keeping their loaded assets, then returns to the start scene. Any other
		// status shows the error dialog with its current text and keeps input blocked.
		if (startStatus == 1 || ExperienceScripts.m_isExp) {
			GameController.Instance.LoadScene("basicgamescene");
		} else if (startStatus == 2 && !ExperienceScripts.m_isExp) {
			foreach (AssetBundle ab in ResourceManager.Instance.unitAssetBundles[ResourceManager.Instance.grade].Values) {
				if (ab) {
					ab.Unload(false);
				}
			}

			GameController.Instance.LoadScene("start");
		} else {
			ResourceManager.Instance.waitingObject.SetActive(false);

			m_errorMsg.SetActive(true);

			ChangeStatus(false);
		}
	}

	/// <summary>
	/// Adds or removes the mouse components on level boxes; arrows stay hidden at the first or last
	/// page regardless of isEnabled.
	/// </summary>
	void ChangeStatus(bool isEnabled) {
		if(isEnabled) {
			for (int i = 0; i < m_levelBoxes.Count; ++i) {
				// OnMouseAction and OnCursorFocus are always added and removed together, so
				// checking one stands for both.
				if (!m_levelBoxes[i].GetComponent<OnMouseAction>()) {
					m_levelBoxes[i].AddComponent<OnMouseAction>();
					m_levelBoxes[i].AddComponent<OnCursorFocus>();
				}
			}
		} else {
			for (int i = 0; i < m_levelBoxes.Count; ++i) {
				if (m_levelBoxes[i].GetComponent<OnMouseAction>()) {
					Destroy(m_levelBoxes[i].GetComponent<OnMouseAction>());
					Destroy(m_levelBoxes[i].GetComponent<OnCursorFocus>());
				}
			}
		}

		// The return button follows isEnabled directly. The arrows also depend on the page, as the
		// summary above describes.
		m_returnToSections.SetActive(isEnabled);
		if (m_viewIndex <= 0) {
			m_leftLevel.SetActive(false);
		} else {
			m_leftLevel.SetActive(isEnabled);
		}
		
		if (m_viewIndex >= m_maxViewIndex) {
			m_rightLevel.SetActive(false);
		} else {
			m_rightLevel.SetActive(isEnabled);
		}
	}
}
