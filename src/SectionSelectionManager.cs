/*
 * Builds the section-selection screen for the current unit and routes pointer events to section
 * loads or back to unit selection. The screen has a staircase of section buttons, a trophy above
 * the top step, the unit logo, a player figure and backgrounds. Start measures the camera view
 * first because the return button is placed from the view width, then reads the unit and builds
 * the UI. Steps the player has not reached keep their lock and lose their mouse components, so
 * they take no clicks. On tablets a press counts only if it is released on the same object it went
 * down on.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectionSelectionManager : Manager
{

	/// <summary>
	/// Number of steps built, taken from the unit's section list.
	/// </summary>
	int m_totalSectionNumber;
	Unit m_currentUnitObject;
	/// <summary>
	/// Press targets for each step in section order, so an index here is the section number passed
	/// to LoadSection.
	/// </summary>
	List<GameObject> m_sectionButtons = new List<GameObject>();
	float m_stairXOffset;
	float m_stairYOffset;
	float m_stairXStart;
	float m_stairYStart;
	GameObject m_returnToUnits;
	GameObject m_flowerBackground;
	GameObject m_player;
	GameObject m_background_bg;
	/// <summary>
	/// On tablets, the object that got "down" and has not yet had "up" or "exit"; null when no
	/// press is pending.
	/// </summary>
	GameObject m_onClickSender = null;
	GameObject m_rightCover;
	float m_width; // Width of the camera windows
	float m_height; // Height of the camera windows

	void Start()
	{
		CalcCameraWindowsSize ();
		m_currentUnitObject = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [GameController.Instance.currentUnit];
		m_totalSectionNumber = m_currentUnitObject.sections.Count;
		BuildUI ();
	}

	void CalcCameraWindowsSize()
	{
		float leftX;
		float rightX;
		float upY;
		float downY;
		// Viewport corner (1,1) at the camera's depth gives the world top-right point. Mirroring
		// it about the camera position gives the left and bottom edges, so the width is twice the
		// distance from the camera to the right edge.
		Vector3 rightTop = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Mathf.Abs(Camera.main.transform.position.z)));
		leftX = Camera.main.transform.position.x - (rightTop.x - Camera.main.transform.position.x);
		rightX = rightTop.x;
		upY = rightTop.y;
		downY = Camera.main.transform.position.y - (rightTop.y - Camera.main.transform.position.y);
		m_width = rightX - leftX;
		m_height = upY - downY;
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (ResourceManager.Instance.isTablet)
		{
			// On tablets, return fires on "up" only after a "down" on the same button, and "exit"
			// cancels the pending press.
			if (sender == m_returnToUnits.transform.Find("ReturnToUnits").gameObject && eventString == "down")
			{
				m_onClickSender = sender;
			}

			if (sender == m_returnToUnits.transform.Find("ReturnToUnits").gameObject && eventString == "up" && m_onClickSender)
			{
				//如果从体验视频回来
				if(ExperienceScripts.m_isExp){
					ExperienceScripts.m_expericence = true;
				}
				GameController.Instance.LoadUnitSelection ();
				m_onClickSender = null;
			}

			if (sender == m_returnToUnits.transform.Find("ReturnToUnits").gameObject && eventString == "exit" && sender == m_onClickSender)
			{
				m_onClickSender = null;
			}
		} else if(sender == m_returnToUnits.transform.Find("ReturnToUnits").gameObject && eventString == "down"){
			//如果从体验视频回来
			if(ExperienceScripts.m_isExp){
				ExperienceScripts.m_expericence = true;
			}
			GameController.Instance.LoadUnitSelection ();
		}

		for (int i = 0; i < m_sectionButtons.Count; i++)
		{
			if (!(ResourceManager.Instance.isTablet))
			{
				if (sender == m_sectionButtons[i] && eventString == "enter")
				{
					sender.transform.Find("Cover").gameObject.SetActive(true);
				}

				if (sender == m_sectionButtons[i] && eventString == "exit")
				{
					sender.transform.Find("Cover").gameObject.SetActive(false);
				}

				if (sender == m_sectionButtons[i] && eventString == "down")
				{
					GameController.Instance.LoadSection(i);
				}
			}
			else
			{
				// This check runs whatever i is. Once the pending press is cleared, later
				// iterations no longer match.
				if (sender == m_onClickSender && eventString == "exit")
				{
					sender.transform.Find("Cover").gameObject.SetActive(false);
					m_onClickSender = null;
				}

				if (sender == m_sectionButtons[i] && eventString == "down")
				{
					sender.transform.Find("Cover").gameObject.SetActive(true);
					m_onClickSender = sender;
				}

				if (sender == m_sectionButtons[i] && eventString == "up")
				{
					if (m_onClickSender == sender)
					{
						GameController.Instance.LoadSection(i);
						m_onClickSender = null;
					}
				}
			}
		}
	}

	void BuildUI()
	{
		m_returnToUnits = Instantiate (ResourceManager.Instance.returnToUnitsPrefab);
		m_returnToUnits.name = "ReturnToUnits";
		// Places the inner return button half a unit in from the left screen edge, keeping its
		// prefab height.
		m_returnToUnits.transform.Find ("ReturnToUnits").position = new Vector3(-m_width * 0.5f+0.5f, m_returnToUnits.transform.Find("ReturnToUnits").position.y, 0);

		m_flowerBackground = Instantiate (ResourceManager.Instance.flowerBackgroundPrefab);
		m_flowerBackground.name = "FlowerBackground";
		// Hides the first active object named "Cover" found in the scene at this point.
		GameObject.Find ("Cover").SetActive (false);
		if (ResourceManager.Instance.p_isMale)
		{
		m_player = Instantiate (ResourceManager.Instance.bluePlayerPrefab, new Vector3(-5.8f, -3.25f, 0), Quaternion.identity);
		}
		else
		{
			m_player = Instantiate (ResourceManager.Instance.pinkPlayerPrefab, new Vector3(-5.8f, -3.25f, 0), Quaternion.identity);
		}
		m_player.name = "Player";
		m_background_bg = Instantiate (ResourceManager.Instance.background_bgPrefab);
		m_background_bg.name = "Background_bg";

		GameObject stairPrefab = ResourceManager.Instance.sectionStairPrefab;
		m_stairXOffset = 1.5f;
		m_stairYOffset = 0.8f;
		m_stairXStart = 1.62f;
		m_stairYStart = -4.08f;
		for (int i = 0; i < m_totalSectionNumber; i++)
		{
			// Each step sits 1.5 right and 0.8 up from the one before it, so step 2 lands at
			// (4.62, -2.48).
			Vector3 position = new Vector3 (m_stairXStart + i * m_stairXOffset, m_stairYStart + i * m_stairYOffset, 0);
			GameObject stair = Instantiate (stairPrefab);
			stair.name = "Stair" + i.ToString ();
			foreach (var sp in stair.transform.GetComponentsInChildren<Renderer>())
				sp.sortingOrder += (i + 1);
			m_sectionButtons.Add (stair.transform.Find ("PushButton").gameObject);
			stair.transform.position = position;
			// stepsSprites is indexed by section number, so it needs at least as many entries as
			// the unit has sections.
			if (ResourceManager.Instance.stepsSprites [i] != null)
			{
				stair.transform.Find ("Lock").GetComponent<SpriteRenderer> ().sprite = 
					ResourceManager.Instance.stepsSprites [i];
			}
			// A step is open when the whole unit comes before the active unit, or when the section
			// is at or before the active section. Otherwise its icon hides and its press
			// components are removed.
			if (m_currentUnitObject.unitOrder < GameController.Instance.activeUnit || i <= GameController.Instance.activeSection)
			{
				stair.transform.Find ("Lock").gameObject.SetActive (false);
			} else
			{
				stair.transform.Find ("Icon").gameObject.SetActive (false);
				Destroy (stair.transform.Find ("PushButton").gameObject.GetComponent <OnCursorFocus>());
				Destroy (stair.transform.Find ("PushButton").gameObject.GetComponent <OnMouseAction>());
			}
			if (m_currentUnitObject.sections[i].sectionIcon != null)
			{
				stair.transform.Find ("Icon").gameObject.GetComponent<SpriteRenderer>().sprite = m_currentUnitObject.sections[i].sectionIcon;
			}
		}
		GameObject trophy = Instantiate (ResourceManager.Instance.trophyPrefab);
		trophy.name = "Trophy";
		// The trophy rests on the top step: the last step's center height plus half the step's
		// height and half the trophy's, lowered by 0.33. With no sections, (count-1) puts it one
		// step below the start.
		float trophyY = m_stairYStart + (m_totalSectionNumber - 1) * m_stairYOffset +
			stairPrefab.transform.Find("Stair").GetComponent<Renderer>().bounds.size.y / 2 +
			trophy.GetComponent<Renderer>().bounds.size.y / 2 - 0.33f;
		trophy.transform.position = new Vector3 (6.8f, trophyY, 0);

		GameObject unitLogo = Instantiate (ResourceManager.Instance.unitLogoPrefab);
		unitLogo.name = "UnitLogo";
		unitLogo.transform.Find ("UnitLogo").GetComponent<SpriteRenderer> ().sprite = 
			m_currentUnitObject.unitIcon_wood;
		unitLogo.transform.Find ("UnitLogo").Find ("Title").gameObject.GetComponent<TextMesh> ().text = m_currentUnitObject.unitTitle;


	}
}
