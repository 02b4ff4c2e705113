/*
 * Runs one section of a grams-and-kilograms game: it makes four tests at once, each with three
 * random masses written once with a unit symbol and once with the matching Chinese unit word.
 * Start loads assets and fonts, makes all the test data, then builds the first test. When the
 * level number is zero, the player taps three right-hand cards to flip each one to its other
 * notation. Otherwise the player drags a line from each left card to a right card, and
 * StartAnimation then checks each pair. Finish moves on to the next test or reports a failure, and
 * NewTest rebuilds the cards from the stored data for the current test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class RecognizeGramsAndKilogramsManager : SectionManager
{
	/// <summary>
	/// Maps the Chinese numerals one through nine to their integer values.
	/// </summary>
	enum chineseText
	{
		一 = 1,
		二 = 2,
		三 = 3,
		四 = 4,
		五 = 5,
		六 = 6,
		七 = 7,
		八 = 8,
		九 = 9
	}
	private GameObject parentGo;
	private GameObject leftSelectGo;
	private GameObject rightSelectGo;
	private GameObject lineGo;
	private GameObject _moveGo;
	private GameObject curSelectGo;

	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	/// <summary>
	/// True while the line being dragged has snapped onto a right-hand card (held in curSelectGo).
	/// </summary>
	bool _isRightConnect;
	/// <summary>
	/// Set when a drag starts in MouseEnter, so Update starts stretching _moveGo.
	/// </summary>
	bool _isDown;
	/// <summary>
	/// Counts finished connections, or finished flips when typeNum is zero.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Holds the current level and sets the number of left cards; zero switches to the tap-to-flip
	/// mode.
	/// </summary>
	private int typeNum;
	/// <summary>
	/// Each entry pairs a left card index (x) with the right card index (y) it was joined to, in
	/// the order they were joined.
	/// </summary>
	private List<Vector2> matchNum;
	/// <summary>
	/// Right cards that can still be chosen; a card leaves this list once it is connected.
	/// </summary>
	private List<GameObject> selectGoList;
	private List<string[]> rightDataList;
	private List<string[]> leftDataList;
	private List<Vector3[]> rightPosList;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	int m_maxTest = 4;
	/// <summary>
	/// The card under the pointer or pressed last; tablet input uses it to act only on that same
	/// card.
	/// </summary>
	GameObject m_obj;
	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	List<VectorLine> ListLines = new List<VectorLine>();
	VectorLine line;

	/// <summary>
	/// Makes the VectorCanvas set up only once per drawing pass; DestroyLines clears it.
	/// </summary>
	private bool draw;
	void Start()
	{

		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		//Build the test
		m_currentTest = 0;
		BuildSectionUI();
	}
		
	void Update()
	{
		// Only runs in connect mode while a drag is held; it needs the _moveGo that MouseEnter
		// created.
		if (!p_blocked)
		{
			if (_isDown && Input.GetMouseButton (0)) {
				Vector2 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				float mousePosX = mousePos.x;
				float mousePosY = mousePos.y;
				// All left cards share x = -3, so card "0" gives the left edge of the drag area.
				if (mousePosX > leftSelectGo.transform.Find ("0").position.x) {
					if (mousePosX < rightSelectGo.transform.Find ("0").position.x + rightSelectGo.transform.Find ("0").GetComponent<Renderer> ().bounds.size.x / 2 && mousePosY > -5.0f && mousePosY < 5.0f) {
						// Scale x = pointer distance / prefab line width, so the line, which
						// starts at the pivot, reaches the pointer; for example, distance 5 with a
						// line width 2 gives scale 2.5.
						_moveGo.transform.localScale = new Vector3 (Vector3.Distance (new Vector3 (mousePosX, mousePosY, 0), _moveGo.transform.position) / Section_Prefab.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.x, 1, 1);
						// Atan of the slope is enough here because the pointer is to the right of
						// the start, so the angle stays within -90 to 90 degrees.
						float tanAngle = (mousePosY - _moveGo.transform.position.y) / (mousePosX - _moveGo.transform.position.x);
						_moveGo.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan (tanAngle) * 180 / Mathf.PI);

						// The line snaps once the pointer passes the left edge of the right
						// column, whose cards share one x when typeNum is not zero.
						if (mousePosX >= rightSelectGo.transform.Find ("0").position.x - rightSelectGo.transform.Find ("0").GetComponent<Renderer> ().bounds.size.x / 2) {
							const float maxDistance = 3.0f;
							GameObject tmpGo = null;
							// Starts at 100 so that the nearest remaining right card is chosen.
							float tmpDistance = 100f;
							foreach (GameObject go in selectGoList) {
								if (Vector3.Distance (go.transform.position, new Vector3 (mousePosX, mousePosY, 0)) < tmpDistance) {
									tmpGo = go;
									tmpDistance = Vector3.Distance (go.transform.position, new Vector3 (mousePosX, mousePosY, 0));
								}
							}

							// Recomputes length and angle to end exactly at the chosen card's
							// centre, not at the pointer.
							_moveGo.transform.localScale = new Vector3 (Vector3.Distance (_moveGo.transform.position, tmpGo.transform.position) / Section_Prefab.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.x, 1, 1);
							float radialScal = (tmpGo.transform.position.y - _moveGo.transform.position.y) / (tmpGo.transform.position.x - _moveGo.transform.position.x);
							_moveGo.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan (radialScal) * 180 / Mathf.PI);
							_isRightConnect = true;
							curSelectGo = tmpGo;
						} else {
							_isRightConnect = false;
						}
					}
				}
			}
		}
	}

	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}

	protected override void InitGameVariables() {

		m_currentLevel = GameController.Instance.currentLevel;

		// Every test's data is made once here, so a redo of a test shows the same masses again.
		rightDataList = new List<string[]>();
		leftDataList = new List<string[]> ();
		rightPosList = new List<Vector3[]> ();
		typeNum = m_currentLevel;
		for (int i = 0; i < m_maxTest; i++)
		{
			List<string> unitList = new List<string> ();
			unitList.Add ("t");
			unitList.Add ("kg");
			unitList.Add ("g");

			Dictionary<string, string>[] dicArray = new Dictionary<string, string>[3];

			List<Vector3> tmpPosList = new List<Vector3> ();

			// The left array has typeNum entries, or three in flip mode, because each of the three
			// right cards needs a flip-side text.
			string[] _beginArr = new string[typeNum];
			if (typeNum == 0) {
				_beginArr = new string[3];
			}
			string[] _endArr = new string[3];
			for (int j = 0; j < 3; j++) {
				// About half the masses are grams and half kilograms, each a whole number from 1
				// to 999.
				int temp = Random.Range (0, 100);
				if (temp <= 49) {
					temp = Random.Range(1,1000);
					// A second coin flip picks which notation goes on the right card; the left
					// entry gets the other one, so index j on both sides is the same mass.
					int temp1 = Random.Range (0, 100);
					if (temp1 <= 49)
					{
						_endArr [j] = temp.ToString () + "g";
						// Only the first typeNum left entries are filled; in flip mode all three
						// are.
						if (j < typeNum || typeNum == 0) {
							_beginArr [j] = temp.ToString () + "克";
						}
					}
					else
					{
						_endArr [j] = temp.ToString () + "克";
						if (j < typeNum || typeNum == 0) {
							_beginArr [j] = temp.ToString () + "g";
						}
					}
				} else {
					int temp2 = Random.Range(1,1000);
					int temp1 = Random.Range (0, 100);
					if (temp1 <= 49)
					{
						_endArr [j] = temp2.ToString () + "kg";
						if (j < typeNum || typeNum == 0) {
							_beginArr [j] = temp2.ToString () + "千克";
						}
					}
					else
					{
						_endArr [j] = temp2.ToString () + "千克";
						if (j < typeNum || typeNum == 0) {
							_beginArr [j] = temp2.ToString () + "kg";
						}
					}
				}
				float num1 = 3.0f;
				float num = 3.0f;
				// Flip mode places the cards in a row at x = -4, 0, 4; connect mode stacks them at
				// x = 3, y = 3, 0, -3.
				if (typeNum == 0) {
					tmpPosList.Add (new Vector3 (-4 + j * 4, 0, 0));
				} else {
					tmpPosList.Add (new Vector3 (num1, (3 - j * 3), 0));
				}
			}
			rightDataList.Add (_endArr);
			leftDataList.Add (_beginArr);
			Vector3[] _arr = new Vector3[3];
			// Shuffles by taking random remaining positions, so right card j (which holds
			// _endArr[j]) lands in a random slot. The positions are distinct, so Remove takes out
			// the one that was picked.
			for (int j = 0; j < 3; j++) {
				int ran = Random.Range (0, tmpPosList.Count);
				_arr [j] = tmpPosList [ran];
				tmpPosList.Remove (tmpPosList [ran]);
			}
			rightPosList.Add (_arr);
		}
	}

	private void InitAllfont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		Section_Prefab.transform.Find("Button/Num").GetComponent<TextMesh>().font = font;
		Section_Prefab.transform.Find("Button/Num").GetComponent<MeshRenderer>().material = font.material;
		Section_Prefab.transform.Find("Text").GetComponent<TextMesh>().font = font;
		Section_Prefab.transform.Find("Text").GetComponent<MeshRenderer>().material = font.material;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}


	protected override void BuildSectionUI() {

		p_player.transform.position = new Vector3 (-9f, -3.8f, 0f);
		m_duringAnimation = false;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");

		parentGo = new GameObject ("Parent");
		clickNum = 0;
		// Reads the pregenerated data for m_currentTest; parentGo owns every object made here so
		// that NewTest can remove them all.
		string[] rightArr = rightDataList[m_currentTest];
		string[] leftArr = leftDataList [m_currentTest];
		Vector3[] rightPos = rightPosList [m_currentTest];

		selectGoList = new List<GameObject>();
		matchNum = new List<Vector2> ();

		leftSelectGo = new GameObject ("LeftSelect");
		leftSelectGo.transform.parent = parentGo.transform;
		for (int i = 0; i < typeNum; i++) {
			GameObject go = Instantiate (Section_Prefab.transform.Find ("Button").gameObject);
			go.transform.parent = leftSelectGo.transform;
			// Each card's name is its data index; matching and flipping later parse it back.
			go.name = i.ToString ();
			go.transform.Find ("Num").GetComponent<TextMesh> ().text = leftArr [i];
			float dis = 3.0f;
			// Centres the column on y = 0 with a 3-unit gap: typeNum 3 gives y = 3, 0, -3, and
			// typeNum 2 gives 1.5, -1.5.
			go.transform.position = new Vector3 (-3, (0) + ((typeNum / 2f - 0.5f) * dis) - (i * dis), 0);
		}

		rightSelectGo = new GameObject ("RightSelect");
		rightSelectGo.transform.parent = parentGo.transform;
		for (int i = 0; i < 3; i++) {
			GameObject go = Instantiate (Section_Prefab.transform.Find ("Button").gameObject);
			// In connect mode right cards are only drop targets, so they are shrunk and cannot be
			// clicked.
			if (typeNum != 0)
			{
				go.transform.localScale = new Vector3 (0.8f,0.8f,0f);
				go.GetComponent<CircleCollider2D> ().enabled = false;
			}
			go.transform.parent = rightSelectGo.transform;
			go.name = i.ToString ();
			go.transform.position = rightPos [i];
			go.transform.Find ("Num").GetComponent<TextMesh> ().text = rightArr [i];
			selectGoList.Add (go);
		}

		lineGo = new GameObject ("Line");
		lineGo.transform.parent = parentGo.transform;

		// Only flip mode shows the prompt text.
		if (typeNum == 0) {
			GameObject textGo = Instantiate (Section_Prefab.transform.Find ("Text").gameObject);
			textGo.transform.parent = parentGo.transform;
			textGo.transform.position = new Vector3 (0, 3.26f, 0);
		}
	}
		

	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// On tablets a press starts a drag and a release ends it. In flip mode a card flips only
		// if it is released while still the pressed one.
		if (typeNum != 0) {
			if (eventString == "down") {
				MouseEnter (sender);
			}
			if (eventString == "up") {
				MouseDown (sender);
			}
			if (eventString == "exit") {
				if (m_obj == sender) {
					MouseExit (sender);
				}
			}
		} else {
			if (eventString == "down") {
				MouseEnter (sender);
			}
			if (eventString == "up") {
				if (m_obj == sender) {
					MouseDown (sender);
				}
			}
			if (eventString == "exit") {
				if (m_obj == sender) {
					MouseExit (sender);
				}
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) {

		// Input is ignored during an animation, before the base class sees it.
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked)
		{
			return;
		}
		// Handle Redo Button
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Status bar buttons are handled by the base class alone.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		//check if game is running on ipad or ios
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);
			return;
		}

		// With a mouse, connect mode uses press and release; flip mode highlights on hover and
		// flips on click.
		if (typeNum != 0) {
			if (eventString == "down") {
				MouseEnter (sender);
			}
			if (eventString == "up") {
				MouseDown (sender);
			}
			if (eventString == "exit") {
				MouseExit (sender);
			}
		} else {
			if (eventString == "enter") {
				MouseEnter (sender);
			}
			if (eventString == "down") {
				MouseDown (sender);
			}
			if (eventString == "exit") {
				MouseExit (sender);
			}
		}
	}
		
	void MouseDown(GameObject sender) {

		if (typeNum != 0) {
			_isDown = false;
			sender.transform.localScale = new Vector3 (1f, 1f, 1f);
			if (_isRightConnect) {
				// The left index comes from the released card's name and the right index from the
				// snapped card's name.
				matchNum.Add (new Vector2 (float.Parse (sender.name), float.Parse (curSelectGo.name)));
				sender.GetComponent<CircleCollider2D> ().enabled = false;
				clickNum++;

				// Moving the line under lineGo keeps it in joining order, which matches matchNum
				// and which StartAnimation relies on.
				_moveGo.transform.parent = lineGo.transform;

				curSelectGo.transform.Find ("Bg").GetComponent<SpriteRenderer> ().color = new Vector4 (1, 0.83137256f, 0.76078431372f, 1);
				// Removing the card means later drags cannot snap onto it.
				selectGoList.Remove (curSelectGo);
				_isRightConnect = false;
				// The check starts once every left card has a connection.
				if (clickNum == typeNum) {
					StartCoroutine (StartAnimation (sender));
				} 
			} else {
				// A release that did not snap to a card throws the dangling line away.
				Destroy (_moveGo);
			}
		} else {
			// Flip mode: each click counts and flips the clicked card.
			clickNum++;
			StartCoroutine (StartAnimation (sender));

		}
	}

	void MouseExit(GameObject sender) {

		// Flip mode also clears the hover tint.
		m_obj = null;
		if (typeNum == 0) {
			sender.transform.Find ("Bg").GetComponent<SpriteRenderer> ().color = Vector4.one;
		}
	}

	void MouseEnter(GameObject sender) {

		m_obj = sender;
		if (typeNum != 0) {
			// Starts a drag by enlarging the card and creating a zero-length line anchored at it;
			// Update stretches it.
			sender.transform.localScale = new Vector3 (1.2f, 1.2f, 0f);
			_moveGo = new GameObject (sender.name);
			_moveGo.transform.parent = parentGo.transform;
			_moveGo.transform.position = sender.transform.position;
			GameObject lineChild = Instantiate (Section_Prefab.transform.Find ("Line").gameObject);
			lineChild.name = "Line";
			lineChild.transform.parent = _moveGo.transform;
			// Offsetting the line by half its width puts its left end on the pivot, so scaling x
			// grows it to the right only.
			lineChild.transform.position = new Vector3 (_moveGo.transform.position.x + lineChild.GetComponent<Renderer> ().bounds.size.x / 2, _moveGo.transform.position.y, 0);
			_moveGo.transform.localScale = new Vector3 (0f, 1f, 1f);
			_isDown = true;
		} else {
			sender.transform.Find ("Bg").GetComponent<SpriteRenderer> ().color = new Vector4 (1, 0.9764706f, 0.8509804f, 1);
		}
	}

	/// <summary>
	/// Draws one VectorLine from go to each array element from index num1 up to num - 1. When the
	/// level is above 1 and num1 is zero, each line ends at x = -7.6 rather than at the element.
	/// The lines are removed after 0.7 s.
	/// </summary>
	void drawBundleLines(List<GameObject> array, GameObject go, int num, int num1)
	{
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for (int i = num1; i < num; i++) {
			linePoints[0] = new Vector2(go.transform.position.x, (go.transform.position.y - 0.4f));
				if (m_currentLevel > 1 && num1 == 0) {
					linePoints[1] = new Vector2(-7.6f, (array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2));
				} else {
					linePoints[1] = new Vector2(array[i].transform.position.x, (array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2));
				}
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4(0.4745098f, 0.64705882f, 0.62352941f, 1));
			line.Draw();
			ListLines.Add(line);
		}

		// The VectorCanvas is switched to world space and drawn above the scene only once per
		// drawing pass.
		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject v = GameObject.Find("VectorCanvas");
			v.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			v.GetComponent<Canvas>().sortingOrder = 2;
		}

		StartCoroutine (DestroyLines ());

	}
	/// <summary>
	/// Blocks input, waits 0.7 s, then removes the drawn lines.
	/// </summary>
	IEnumerator DestroyLines()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.7f);
		draw = false;
		VectorLine.Destroy (ListLines);
		
	}
	IEnumerator StartAnimation (GameObject sender)
	{
		m_duringAnimation = true;

		if (typeNum != 0) {
			string[] rightArr = rightDataList [m_currentTest];
			// Flips each left card in turn to show rightArr at its own index, which is the same
			// mass in the right card's notation.
			foreach (Transform child in leftSelectGo.transform) {
				child.GetComponent<CircleCollider2D> ().enabled = false;
				iTween.RotateTo (child.gameObject, iTween.Hash ("y", 90, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				child.Find ("Num").GetComponent<TextMesh> ().text = rightArr [int.Parse (child.name)];
				iTween.RotateTo (child.gameObject, iTween.Hash ("y", 0, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
			}

			for (int i = 0; i < typeNum; i++) {
				GameObject circleGo = Instantiate (Section_Prefab.transform.Find ("Circle").gameObject);
				circleGo.transform.localScale = new Vector3 (0.3f, 0.3f, 0);
				circleGo.transform.parent = parentGo.transform;

				// Child i is the i-th line joined, so it pairs with matchNum[i].
				GameObject go = lineGo.transform.GetChild (i).gameObject;
				Vector3 o_scale = go.transform.localScale;
				Vector3 o_rotate = go.transform.eulerAngles;
				// Briefly reshapes the line to read where its "p" marker lands; that spot becomes
				// the circle's position.
				go.transform.localScale = new Vector3 (go.transform.localScale.x/3.95f, 1, 0);
				circleGo.transform.position = go.transform.Find ("Line/p").position;
				go.transform.eulerAngles = Vector3.one;
				// Stretches the line to the line width plus the circle width to read a second
				// marker point, the target for the right label, then restores rotation and scale.
				go.transform.localScale = new Vector3 ((go.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.x + circleGo.GetComponent<SpriteRenderer> ().bounds.size.x) / Section_Prefab.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.x, 1, 0);
				go.transform.eulerAngles = o_rotate;

				Vector3 arr_p1 = go.transform.Find ("Line/p").position;
				go.transform.localScale = o_scale;
				yield return new WaitForSeconds (0.2f);
				GameObject l_Go = leftSelectGo.transform.Find (matchNum[i].x + "/Num").gameObject;
				GameObject r_Go = rightSelectGo.transform.Find (matchNum[i].y + "/Num").gameObject;
				Vector3 l_scale = Vector3.zero;
				Vector3 r_scale = Vector3.zero;
				l_Go.transform.localScale = l_scale;
				r_Go.transform.localScale = r_scale;

				// Grows each label from zero in 0.01 steps, all in one frame, until it is 0.2
				// narrower than the circle, and records that fitting scale.
				while (l_Go.GetComponent<Renderer> ().bounds.size.x < circleGo.GetComponent<Renderer> ().bounds.size.x - 0.2f) {
					l_Go.transform.localScale = new Vector3 (l_Go.transform.localScale.x + 0.01f, l_Go.transform.localScale.y + 0.01f, 0);
					l_scale = l_Go.transform.localScale;
				}
				while (r_Go.GetComponent<Renderer> ().bounds.size.x < circleGo.GetComponent<Renderer> ().bounds.size.x - 0.2f) {
					r_Go.transform.localScale = new Vector3 (r_Go.transform.localScale.x + 0.01f, r_Go.transform.localScale.y + 0.01f, 0);
					r_scale = r_Go.transform.localScale;
				}

				// Resets both labels to full size so the tweens shrink them down to the fitted
				// scale.
				l_Go.transform.localScale = Vector3.one;
				r_Go.transform.localScale = Vector3.one;
			
				iTween.MoveTo (l_Go, iTween.Hash ("position", circleGo.transform.position, "easeType", "Linear", "time", 0.5f));
				iTween.ScaleTo (l_Go, iTween.Hash ("x", l_scale.x, "y", l_scale.y, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo (r_Go, iTween.Hash ("x", arr_p1.x, "y", arr_p1.y, "easeType", "Linear", "time", 1.5f));
				iTween.ScaleTo (r_Go, iTween.Hash ("x", r_scale.x, "y", r_scale.y, "easeType", "Linear", "time", 0.5f));

				yield return new WaitForSeconds (1.5f);
				// Left card i and right card i hold the same mass, so unequal indices mean a wrong
				// match.
				if (matchNum [i].x != matchNum [i].y) {
					// Five colour changes at 0.2 s each make the wrong label blink for one second
					// before it drops down.
					for (int j = 0; j < 5; j++) {
						Vector4 r_Go_color;
						if (j % 2 == 0) {
							r_Go_color = Color.red;
						} else {
							r_Go_color = new Vector4 (0.43137255f, 0.12549020f, 0.0f, 1f);
						}
						r_Go.GetComponent<TextMesh>().color = r_Go_color;
						yield return new WaitForSeconds (0.2f);
					}
					iTween.MoveTo (r_Go, iTween.Hash ("y", -5.05f, "easeType", "Linear", "time", 0.8f));
					iTween.ScaleTo (r_Go, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.8f));
					yield return new WaitForSeconds (0.8f);
					m_currentTestIsCorrect = false;
					// Puts the middle beacon at the left edge of the wrong label; the failure ends
					// the animation at once.
					p_beaconMiddle.transform.position = new Vector3 (r_Go.transform.position.x - r_Go.GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
					Finish ();
					yield break;
				}
				// A correct label moves into the circle and is hidden, then the next pair is
				// checked.
				iTween.MoveTo (r_Go, iTween.Hash ("position", circleGo.transform.position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				r_Go.SetActive (false);
			}

			m_currentTestIsCorrect = true;
			yield return new WaitForSeconds (0.2f);
			Finish ();
		} else {
			string[] leftArr = leftDataList [m_currentTest];

			sender.GetComponent<CircleCollider2D> ().enabled = false;
			iTween.RotateTo (sender, iTween.Hash ("y", 90, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			sender.transform.Find ("Num").GetComponent<TextMesh> ().text = leftArr [int.Parse (sender.name)];
			iTween.RotateTo (sender, iTween.Hash ("y", 0, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);

			// Flip mode unblocks input until all three cards have flipped, then counts the test as
			// correct.
			if (clickNum < 3) {
				m_duringAnimation = false;
			} else {
				m_currentTestIsCorrect = true;
				Finish ();
			}
		}
	}

	void Finish() {

		if (m_currentTestIsCorrect)
		{
			// In some games, you'll want to extend this to the other functions (OnSuccess, OnFailure) below
			m_currentTest += 1;
			// For example, the second success gives 2 / 4 = 0.5 complete.
			float percentComplete = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure() {

		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	protected override void NewTest()
	{
		// Destroying parentGo removes all cards, lines and circles before the current test is
		// rebuilt.
		Destroy(parentGo);
		BuildSectionUI();
	}
	private void RedoCurrentTest()
	{
		// A redo is refused during an animation, because the coroutines still use the objects that
		// NewTest would destroy.
		if (m_duringAnimation)
		{
			return;
		}
		if (m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
		
	void InitBarrier()
	{
	}

}
