/*
 * Builds and drives a paged unit-selection screen. Start measures the camera's visible world area,
 * then BuildUI creates the board, the covers and one unit box per unit of the current grade, and
 * locks any unit whose order is above the active unit. MouseActions receives input events: on
 * tablets it hands them to iOSMouseAction, which acts on release, and elsewhere it acts at once on
 * press. The arrows change m_viewIndex, and MoveUnits slides the holder 15 units per page with
 * colliders off until AfterMoveUnits turns them back on. The exit button slides in a return
 * dialog; its cancel restores input on the unit frames, and its confirm unloads the grade's asset
 * bundles and loads the "start" scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitSelectionManager : Manager
{
	private GameObject m_unitsBoard;
	private GameObject m_unitsHolder;
	private GameObject m_leftArrow;
	private GameObject m_rightArrow;
	private GameObject m_exitButton;
	private GameObject m_returnInterface;
	private GameObject m_blackCover;
	private GameObject m_leftCover;
	private GameObject m_rightCover;

	/// <summary>
	/// The "WhiteFrame" child of each unit box, in the order of allUnits[grade], so index i here is
	/// the i passed to LoadUnit.
	/// </summary>
	private List<GameObject> m_unitFrames = new List<GameObject> ();
	/// <summary>
	/// On the tablet path, the object that got the last "down"; a later "up" acts only if it comes
	/// from this same object.
	/// </summary>
	private GameObject m_onClickSender;

	/// <summary>
	/// The holder's position right after the units are built; each page's target is this position
	/// minus 15 units of x per page.
	/// </summary>
	private Vector3 m_unitsInitPosition;

	/// <summary>
	/// Current page of three units, kept between 0 and m_maxViewIndex.
	/// </summary>
	private int m_viewIndex;
	private int m_maxViewIndex;
	public Vector3 m_unitsAfterMovePosition;

	/// <summary>
	/// Visible world width and height from CalcCameraWindowsSize; BuildUI uses the width to place
	/// the exit button.
	/// </summary>
	private float m_width;
	private float m_height;//screen width and height
	/// <summary>
	/// Original material color of the first frame; the tablet path restores it when a press leaves
	/// a frame.
	/// </summary>
	private Color m_color;

	void Awake ()
	{
		Application.targetFrameRate = 60;
	}

	void Start ()
	{
		// Must run before BuildUI, which reads m_width to place the exit button.
		CalcCameraWindowsSize ();
		BuildUI ();

		// Reads the color only after BuildUI has filled m_unitFrames; with no units in the grade,
		// index 0 throws.
		m_color = m_unitFrames [0].transform.GetComponent<Renderer> ().material.color;
	}

	void Update ()
	{
	}

	/// <summary>
	/// Projects viewport corner (1,1) at the camera's depth to get the top-right world point, then
	/// mirrors it about the camera position to find the left and bottom edges. For example, camera
	/// x 0 and corner x 8.9 give a width of 17.8.
	/// </summary>
	private void CalcCameraWindowsSize ()
	{
		float _left;
		float _right;
		float _top;
		float _bottom;

		Vector3 _topRight = Camera.main.ViewportToWorldPoint (new Vector3 (1, 1, Mathf.Abs (Camera.main.transform.position.z)));	

		_left = Camera.main.transform.position.x - (_topRight.x - Camera.main.transform.position.x);
		_right = _topRight.x;
		_top = _topRight.y;
		_bottom = Camera.main.transform.position.y - (_topRight.y - Camera.main.transform.position.y);

		m_width = _right - _left;
		m_height = _top - _bottom;
	}

	void iOSMouseAction (GameObject sender, string eventString)
	{
		// The dialog buttons are matched by name because they are children of the instantiated
		// dialog; the arrows and the exit button are compared by reference.
		if (sender.name == "cancle" || sender.name == "confirm" || sender == m_leftArrow || sender == m_rightArrow || sender == m_exitButton) {
			if (eventString == "down") {
				m_onClickSender = sender;
			}

			if (eventString == "up" && sender == m_onClickSender) {
				if (sender.name == "cancle") {
					// Cancel slides the dialog back to y 8, where BuildUI spawned it, and hides
					// the dark cover.
					iTween.MoveTo (m_returnInterface, iTween.Hash ("y", 8.0f, "time", 0.8f, "easeType", iTween.EaseType.linear));
					m_blackCover.SetActive (false);

					// Outside experience mode, input components go back only on unlocked frames,
					// using the same unitOrder test as BuildUI; in experience mode every frame
					// gets them.
					if (!ExperienceScripts.m_isExp) {
						for (int i = 0; i < m_unitFrames.Count; i++) {
							if (ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [i].unitOrder <= GameController.Instance.activeUnit) {
								m_unitFrames [i].gameObject.AddComponent<OnMouseAction> ();
								m_unitFrames [i].gameObject.AddComponent<OnCursorFocus> ();
							}
						}
					} else {
						for (int i = 0; i < m_unitFrames.Count; i++) {
							m_unitFrames [i].gameObject.AddComponent<OnMouseAction> ();
							m_unitFrames [i].gameObject.AddComponent<OnCursorFocus> ();
						}

					}

					// An arrow gets input components only while it is visible and has none yet, so
					// it never gets a second OnMouseAction.
					if (m_leftArrow.activeSelf && !m_leftArrow.GetComponent<OnMouseAction> ()) {
						m_leftArrow.AddComponent<OnMouseAction> ();
						m_leftArrow.AddComponent<OnCursorFocus> ();
					}
					if (m_rightArrow.activeSelf && !m_rightArrow.GetComponent<OnMouseAction> ()) {
						m_rightArrow.AddComponent<OnMouseAction> ();
						m_rightArrow.AddComponent<OnCursorFocus> ();
					}
				}
				if (sender.name == "confirm") {
					// unload resources
					foreach (AssetBundle bundle in ResourceManager.Instance.unitAssetBundles[ResourceManager.Instance.grade].Values) {
						if (bundle) {
							bundle.Unload (false);
						}
					}
					GameController.Instance.LoadScene ("start");
				}
				if (sender == m_leftArrow) {
					// Stepping left clamps at page 0 and hides the left arrow there; the right
					// arrow is shown, since a page now lies to the right.
					m_viewIndex--;

					if (m_viewIndex <= 0) {
						m_viewIndex = 0;
						m_leftArrow.SetActive (false);
					}
					m_rightArrow.SetActive (true);

					MoveUnits ();
				}
				if (sender == m_rightArrow) {
					// Stepping right clamps at m_maxViewIndex and hides the right arrow there;
					// with 7 units the pages are 0, 1 and 2.
					m_viewIndex++;

					if (m_viewIndex >= m_maxViewIndex) {
						m_viewIndex = m_maxViewIndex;
						m_rightArrow.SetActive (false);
					}
					m_leftArrow.SetActive (true);

					MoveUnits ();
				}

				if (sender == m_exitButton) {
					// Exit shows the dark cover and strips input from the frames and arrows so
					// only the dialog responds, then slides the dialog down to y 0.
					m_blackCover.SetActive (true);
					for (int i = 0; i < m_unitFrames.Count; i++) {
						Destroy (m_unitFrames [i].GetComponent<OnMouseAction> ());
						Destroy (m_unitFrames [i].GetComponent<OnCursorFocus> ());
					}
					iTween.MoveTo (m_returnInterface, iTween.Hash ("y", 0.0f, "time", 0.8f, "easeType", iTween.EaseType.linear));
					for (int i = 0; i < m_returnInterface.transform.childCount; i++)
						m_returnInterface.transform.GetChild (i).gameObject.AddComponent<OnCursorFocus> ();

					if (m_leftArrow.activeSelf && m_leftArrow.GetComponent<OnMouseAction> ()) {	
						Destroy (m_leftArrow.GetComponent<OnMouseAction> ());
						Destroy (m_leftArrow.GetComponent<OnCursorFocus> ());
					}
					if (m_rightArrow.activeSelf && m_rightArrow.GetComponent<OnMouseAction> ()) {	
						Destroy (m_rightArrow.GetComponent<OnMouseAction> ());
						Destroy (m_rightArrow.GetComponent<OnCursorFocus> ());
					}
				}
				// Clears the tracked press after any release on these buttons, whether or not it
				// acted.
				m_onClickSender = null;
			}

			if (eventString == "exit" && sender == m_onClickSender) {
				m_onClickSender = null;
			}
		}
		for (int i = 0; i < m_unitFrames.Count; i++) {
			if (sender == m_unitFrames [i]) {
				// A press turns the frame gray as feedback and records it; releasing on the same
				// frame loads unit i, and leaving it restores m_color.
				if (eventString == "down") {
					sender.transform.GetComponent<Renderer> ().material.color = Color.gray;
					m_onClickSender = sender;
				}

				if (sender == m_onClickSender && eventString == "up") {
					GameController.Instance.LoadUnit (i);
					m_onClickSender = null;
				}

				if (sender == m_onClickSender && eventString == "exit") {
					sender.transform.GetComponent<Renderer> ().material.color = m_color;
					m_onClickSender = null;
				}
			}
		}
	}



	/// <summary>
	/// Desktop path acts on "down" with no release tracking, so a unit frame loads its unit as soon
	/// as it is pressed, without the gray feedback.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (ResourceManager.Instance.isTablet) {
			iOSMouseAction(sender,eventString);
			return ;
		}

		// Same cancel steps as the tablet path, fired on press.
		if (sender.name == "cancle" && eventString == "down") {
			iTween.MoveTo (m_returnInterface, iTween.Hash ("y", 8.0f, "time", 0.8f, "easeType", iTween.EaseType.linear));
			m_blackCover.SetActive (false);
			
			if (!ExperienceScripts.m_isExp) {
				for (int i = 0; i < m_unitFrames.Count; i++) {
					if (ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [i].unitOrder <= GameController.Instance.activeUnit) {
						m_unitFrames [i].gameObject.AddComponent<OnMouseAction> ();
						m_unitFrames [i].gameObject.AddComponent<OnCursorFocus> ();
					}
				}
			} else {
				for (int i = 0; i < m_unitFrames.Count; i++) {
					m_unitFrames [i].gameObject.AddComponent<OnMouseAction> ();
					m_unitFrames [i].gameObject.AddComponent<OnCursorFocus> ();
				}
				
			}
			
			if (m_leftArrow.activeSelf && !m_leftArrow.GetComponent<OnMouseAction> ()) {
				m_leftArrow.AddComponent<OnMouseAction> ();
				m_leftArrow.AddComponent<OnCursorFocus> ();
			}
			if (m_rightArrow.activeSelf && !m_rightArrow.GetComponent<OnMouseAction> ()) {
				m_rightArrow.AddComponent<OnMouseAction> ();
				m_rightArrow.AddComponent<OnCursorFocus> ();
			}
		}
		if (sender.name == "confirm" && eventString == "down") {
			// unload resources
			foreach (AssetBundle bundle in ResourceManager.Instance.unitAssetBundles[ResourceManager.Instance.grade].Values) {
				if (bundle) {
					bundle.Unload (false);
				}
			}
			GameController.Instance.LoadScene ("start");
		}
		if (sender == m_leftArrow && eventString == "down") {
			m_viewIndex--;
			
			if (m_viewIndex <= 0) {
				m_viewIndex = 0;
				m_leftArrow.SetActive (false);
			}
			m_rightArrow.SetActive (true);
			
			MoveUnits ();
		}
		if (sender == m_rightArrow && eventString == "down") {
			m_viewIndex++;
			
			if (m_viewIndex >= m_maxViewIndex) {
				m_viewIndex = m_maxViewIndex;
				m_rightArrow.SetActive (false);
			}
			m_leftArrow.SetActive (true);
			
			MoveUnits ();
		}
		
		// Same exit steps as the tablet path: dark cover, frame and arrow input removed, and the
		// dialog slid to y 0.
		if (sender == m_exitButton && eventString == "down") {
			m_blackCover.SetActive (true);
			
			if (!ExperienceScripts.m_isExp) {
				for (int i = 0; i < m_unitFrames.Count; i++) {
					Destroy (m_unitFrames [i].GetComponent<OnMouseAction> ());
					Destroy (m_unitFrames [i].GetComponent<OnCursorFocus> ());
				}
			} else {
				for (int i = 0; i < m_unitFrames.Count; i++) {
					Destroy (m_unitFrames [i].GetComponent<OnMouseAction> ());
					Destroy (m_unitFrames [i].GetComponent<OnCursorFocus> ());
				}
				
			}
			
			iTween.MoveTo (m_returnInterface, iTween.Hash ("y", 0.0f, "time", 0.8f, "easeType", iTween.EaseType.linear));
			for (int i = 0; i < m_returnInterface.transform.childCount; i++)
				m_returnInterface.transform.GetChild (i).gameObject.AddComponent<OnCursorFocus> ();
			
			if (m_leftArrow.activeSelf && m_leftArrow.GetComponent<OnMouseAction> ()) {	
				Destroy (m_leftArrow.GetComponent<OnMouseAction> ());
				Destroy (m_leftArrow.GetComponent<OnCursorFocus> ());
			}
			if (m_rightArrow.activeSelf && m_rightArrow.GetComponent<OnMouseAction> ()) {	
				Destroy (m_rightArrow.GetComponent<OnMouseAction> ());
				Destroy (m_rightArrow.GetComponent<OnCursorFocus> ());
			}
		}
		
		for (int i = 0; i < m_unitFrames.Count; i++) {
			if (sender == m_unitFrames [i] && eventString == "down") {
				GameController.Instance.LoadUnit (i);
			}
		}
	}
	
	private void BuildUI ()
	{
		// create unitboard
		m_unitsBoard = Instantiate (ResourceManager.Instance.unitsBoardPrefab);
		m_unitsBoard.name = "UnitsBoard";
		
		// set grade title
		if (ResourceManager.Instance.gradeSprites != null) {
			// The title sprite is picked by the current grade.
			m_unitsBoard.transform.Find ("Title").GetComponent<SpriteRenderer> ().sprite= ResourceManager.Instance.gradeSprites [ResourceManager.Instance.grade];
		}
		

			// The return dialog prefab is chosen by p_isMale and spawned at y 8; exit later slides
			// it to y 0.
			if(ResourceManager.Instance.p_isMale)
			m_returnInterface = Instantiate (ResourceManager.Instance.bluereturnInterfacePrefab, new Vector3 (0.0f, 8.0f, -1.0f), Quaternion.identity);
			else
				m_returnInterface = Instantiate (ResourceManager.Instance.pinkreturnInterfacePrefab, new Vector3 (0.0f, 8.0f, -1.0f), Quaternion.identity);
			
			
			m_returnInterface.SetActive (true);
		m_blackCover = Instantiate (ResourceManager.Instance.blackboardPrefab, new Vector3 (0.0f, 0.0f, 0.0f), Quaternion.identity);
		m_blackCover.SetActive (false);
		m_blackCover.transform.localScale = new Vector3 (1.51f, 1.0f, 1.0f);//for size
		
		// left right cover
		m_leftCover = Instantiate (ResourceManager.Instance.leftCoverPrefab);
		m_leftCover.name = "LeftBg";
		m_leftCover.transform.position = new Vector3 (-9.15f, 0.0f, 0.0f);
		
		m_rightCover = Instantiate (ResourceManager.Instance.rightCoverPrefab);
		m_rightCover.name = "RightBg";
		m_rightCover.transform.position = new Vector3 (9.14f, 0.0f, 0.0f);
		
		//get arrow
		m_leftArrow = GameObject.Find ("LeftArrow");
		m_rightArrow = GameObject.Find ("RightArrow");
		m_exitButton = GameObject.Find ("Exit");

		m_exitButton.transform.position = new Vector3 (-m_width * 0.5f + 0.5f, m_exitButton.transform.position.y, 0.0f);

		// remove the dark board
		GameObject.Find ("Cover").SetActive (false);
		m_leftArrow.SetActive (false);
		m_rightArrow.SetActive (false);

		
		// create units
		m_unitsHolder = new GameObject ("UnitsHolder");
		GameObject unit_box = ResourceManager.Instance.unitBoxPrefab;
		for (int i = 0; i < ResourceManager.Instance.allUnits[ResourceManager.Instance.grade].Count; i++) {
			// init unit
			GameObject unit = Instantiate (unit_box, new Vector3 (-3.45f + 4.5f * (i / 3) + 3.5f * i, -0.4f, 0.0f), Quaternion.identity);
			unit.name = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade] [i].unitName;
			
			// set unit title
			GameObject unit_title = unit.transform.Find ("UnitTitle").gameObject;
			unit_title.GetComponent<TextMesh> ().text = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade] [i].unitTitle;
			
			// unlock reached units, make the others unusable
			GameObject unit_frame = unit.transform.Find ("WhiteFrame").gameObject;
			// An unlocked unit loses its cover and lock; a locked one keeps them, and its frame
			// loses its input components so it cannot be chosen.
			if (ResourceManager.Instance.allUnits[ResourceManager.Instance.grade] [i].unitOrder <= GameController.Instance.activeUnit) {
				unit.transform.Find ("Cover").gameObject.SetActive (false);
				unit.transform.Find ("Lock").gameObject.SetActive (false);
			} else {
				Destroy (unit_frame.GetComponent<OnCursorFocus> ());
				Destroy (unit_frame.GetComponent<OnMouseAction> ());
			}
			
			// While m_expericence is set, every unit but the first is forced locked; the flag is
			// cleared when the loop reaches the last unit.
			if (ExperienceScripts.m_expericence && i != 0) {
				if (i == ResourceManager.Instance.allUnits[ResourceManager.Instance.grade].Count - 1) {
					ExperienceScripts.m_expericence = false;
				}
				unit.transform.Find ("Cover").gameObject.SetActive (true);
				unit.transform.Find ("Lock").gameObject.SetActive (true);
				Destroy (unit_frame.GetComponent<OnCursorFocus> ());
				Destroy (unit_frame.GetComponent<OnMouseAction> ());
			}
			
			// set unit icon
			GameObject unit_icon = unit.transform.Find ("Icon").gameObject;
			if (ResourceManager.Instance.allUnits[ResourceManager.Instance.grade] [i].unitIcon != null) {
				unit_icon.GetComponent<SpriteRenderer> ().sprite = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade] [i].unitIcon;
			}
			
			// add unit to holder
			unit.transform.SetParent (m_unitsHolder.transform);
			// Frames are added in unit order to keep the index match that LoadUnit(i) relies on.
			m_unitFrames.Add (unit_frame);
		}

		// remember the initial position of the holder
		m_unitsInitPosition = m_unitsHolder.transform.position;
		
		// init view number
		if (GameController.Instance.currentUnit != ResourceManager.Instance.allUnits[ResourceManager.Instance.grade].Count && GameController.Instance.currentUnit != 0) {
			m_viewIndex = GameController.Instance.currentUnit / 3;
		} else {
			m_viewIndex = 0;
		}
		if (m_viewIndex <= 0) {
			m_viewIndex = 0;
			m_leftArrow.SetActive (false);
		} else {
			m_leftArrow.SetActive (true);
		}
		
		// init maximum of view
		m_maxViewIndex = (ResourceManager.Instance.allUnits[ResourceManager.Instance.grade].Count - 1) / 3;
		if (m_maxViewIndex <= 0) {
			m_maxViewIndex = 0;
			m_rightArrow.SetActive (false);
		} else {
			m_rightArrow.SetActive (true);
		}
		
		// set the position of unitsholder
		if (m_viewIndex >= m_maxViewIndex) {
			m_viewIndex = m_maxViewIndex;
			m_rightArrow.SetActive (false);
		}
		
		// The first placement jumps straight to the page with no tween.
		m_unitsHolder.transform.position = m_unitsInitPosition - new Vector3 (m_viewIndex * 15.0f, 0.0f, 0.0f);
	}
	
	// move gameobjects to active units page
	private void MoveUnits ()
	{
		// Arrow and frame colliders stay off during the one-second slide so no click lands
		// mid-move; iTween calls AfterMoveUnits by name on this object when the slide finishes.
		m_rightArrow.GetComponent<BoxCollider2D> ().enabled = false;
		m_leftArrow.GetComponent<BoxCollider2D> ().enabled = false;
		
		for (int i = 0; i < m_unitFrames.Count; i++) {
			m_unitFrames [i].GetComponent<BoxCollider2D> ().enabled = false;
		}
		iTween.MoveTo (m_unitsHolder, iTween.Hash ("position", m_unitsInitPosition - new Vector3 (m_viewIndex * 15.0f, 0.0f, 0.0f), "time", 1.0f, "oncomplete", "AfterMoveUnits", "oncompleteTarget", this.gameObject));
	}
	
	private void AfterMoveUnits ()
	{
		// Turns every collider back on, including those of hidden arrows, which still get no
		// clicks while inactive.
		m_rightArrow.GetComponent<BoxCollider2D> ().enabled = true;
		m_leftArrow.GetComponent<BoxCollider2D> ().enabled = true;

		for (int i = 0; i < m_unitFrames.Count; i++) {
			m_unitFrames [i].GetComponent<BoxCollider2D> ().enabled = true;
		}
	}
}
