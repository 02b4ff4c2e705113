/*
 * Runs a seven-round equal-areas exercise. At start it generates every round at once: each round
 * gets 2 or 4 cut points per square, the index of the correct square, and random cut positions in
 * which only the correct square's points are mirrored through the centre. BuildSectionUI and
 * CreateSquare lay out the current round's squares and their cut lines under a fresh parent.
 * MouseActions turns hover and click, or tablet press and release, into a choice. StartAnimation
 * then cuts the chosen square into mesh pieces, sets them on bridge segments, lowers each segment
 * by its piece's area and judges the choice, and Finish either advances the round or reports
 * failure through SectionManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EqualAreasManager : SectionManager
{
	/// <summary>
	/// Root for the round's squares and bridge; destroying it in NewTest removes everything built
	/// for the round, including the cut pieces parented under bridge segments.
	/// </summary>
	GameObject parentGo;
	GameObject bridgeGo;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Per round, "2" or "4": the number of cut points per square, kept as a string and parsed
	/// wherever it is used.
	/// </summary>
	string[] typeArr;
	/// <summary>
	/// Per round, the index of the square whose cut gives equal areas; it is compared with the
	/// chosen square's name.
	/// </summary>
	int[] rightArr;
	List<GameObject> squareList = new List<GameObject>();
	/// <summary>
	/// One array per round holding typeNum normalized coordinates for each square back to back, so
	/// square i's values start at index i * typeNum.
	/// </summary>
	List<float[]> pointList = new List<float[]>();
	int m_maxTest = 7;
	/// <summary>
	/// Set while a choice is animated; MouseActions and RedoCurrentTest ignore input until
	/// BuildSectionUI clears it.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	bool m_isDown;

	/// <summary>
	/// Square highlighted by the last tablet press; a release or exit only counts on this same
	/// object.
	/// </summary>
	GameObject m_obj;
	GameObject Section1_Prefab;
	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;
	/// <summary>
	/// Order matters: the asset bundle must be loaded and all rounds generated before
	/// BuildSectionUI reads Section1_Prefab and typeArr for round 0.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update()
	{
	}

	protected override void LoadAssetBundle()
	{
		Section1_Prefab = (GameObject)p_assetBundle.LoadAsset("Section1_Prefab");

	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		typeArr = new string[m_maxTest];
		rightArr = new int[m_maxTest];
		// Every round is generated up front; level 0 uses two squares per round and any other
		// level four, which sets the array sizes.
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				// Random.Range(1, 3) on ints returns 1 or 2, so the type is "2" or "4".
				typeArr [i] = (UnityEngine.Random.Range (1, 3) * 2).ToString ();
				int tempRandom = UnityEngine.Random.Range (0, 2);
				rightArr [i] = tempRandom;
				float[] tempArr = new float[2 * int.Parse (typeArr [i])];
				for (int j = 0; j < 2 * int.Parse (typeArr [i]); j++) {
					// Truncating the scaled value gives a whole number in -90..90, and the loop
					// rejects -9..9, so each stored coordinate is 0.10 to 0.90 in magnitude, e.g.
					// 0.457 becomes 45 and then 0.45.
					int temp = (int)(UnityEngine.Random.Range (-0.9f, 0.9f) * 100);
					while (temp < 10 && temp > -10) {
						temp = (int)(UnityEngine.Random.Range (-0.9f, 0.9f) * 100);
					}
					tempArr [j] = temp / 100.0f;
				}
				// Only the correct square is mirrored. With four points, bottom and top x are a
				// and -a, and left and right y are -a and a, so both cuts pass through the centre
				// and cross at right angles on a square sprite, giving four equal quarters. With
				// two points the second value is -a, so one cut through the centre halves the
				// square.
				if (int.Parse (typeArr [i]) == 4) {
					tempArr [tempRandom * int.Parse (typeArr [i]) + 1] = -tempArr [tempRandom * int.Parse (typeArr [i])];
					tempArr [tempRandom * int.Parse (typeArr [i]) + 2] = -tempArr [tempRandom * int.Parse (typeArr [i])];
					tempArr [tempRandom * int.Parse (typeArr [i]) + 3] = tempArr [tempRandom * int.Parse (typeArr [i])];
				} else {
					tempArr [tempRandom * int.Parse (typeArr [i]) + 1] = -tempArr [tempRandom * int.Parse (typeArr [i])];
				}
				pointList.Add (tempArr);
			} else {
				// Other levels pick the correct square from 0..3 and need four squares' worth of
				// values.
				int temp = UnityEngine.Random.Range (0, 4);
				rightArr [i] = temp;
				typeArr [i] = (UnityEngine.Random.Range (1, 3) * 2).ToString ();
				float[] tempArr = new float[4 * int.Parse (typeArr [i])];
				for (int j = 0; j < 4 * int.Parse (typeArr [i]); j++) {
					int temp1 = (int)(UnityEngine.Random.Range (-0.9f, 0.9f) * 100);
					while (temp1 < 10 && temp1 > -10) {
						temp1 = (int)(UnityEngine.Random.Range (-0.9f, 0.9f) * 100);
					}
					tempArr [j] = temp1 / 100.0f;
				}
				if (int.Parse (typeArr [i]) == 4) {
					tempArr [temp * int.Parse (typeArr [i]) + 1] = -tempArr [temp * int.Parse (typeArr [i])];
					tempArr [temp * int.Parse (typeArr [i]) + 2] = -tempArr [temp * int.Parse (typeArr [i])];
					tempArr [temp * int.Parse (typeArr [i]) + 3] = tempArr [temp * int.Parse (typeArr [i])];
				} else {
					tempArr [temp * int.Parse (typeArr [i]) + 1] = -tempArr [temp * int.Parse (typeArr [i])];
				}
				pointList.Add (tempArr);
			}
		}
	}

	void InitAllfont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{        
	}

	/// <summary>
	/// Builds the visible round for m_currentTest; clearing m_duringAnimation here is what
	/// re-enables input after a choice.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9, -3.7f, 0);
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section1_Bg");

		m_duringAnimation = false;
		parentGo = new GameObject ("Parent");
		// The bridge prefab follows the round type: "Bridge" for four pieces and "Bridge1" for
		// two. StartAnimation later looks up its children by piece index.
		if (typeArr [m_currentTest] == "4") {
			bridgeGo = GameObject.Instantiate (Section1_Prefab.transform.Find ("Bridge").gameObject);
		} else {
			bridgeGo = GameObject.Instantiate (Section1_Prefab.transform.Find ("Bridge1").gameObject);
		}
		bridgeGo.transform.parent = parentGo.transform;
		CreateSquare ();
		// The parent is moved after its children are attached, so the squares placed at y 2.5 end
		// up at 3.5 and the bridge also shifts up by 1.
		parentGo.transform.position = new Vector3 (0, 1, 0);
	}

	/// <summary>
	/// Instantiates the round's squares, each named by its index so the name can be parsed back as
	/// the square number, and draws each square's cut lines in its local space from the round's
	/// point array.
	/// </summary>
	void CreateSquare()
	{
		int squareNum;
		if (m_currentLevel == 0) {
			squareNum = 2;
		} else {
			squareNum = 4;
		}
		int typeNum = int.Parse (typeArr [m_currentTest]);
		// Squares are spread over 12 units and centred on x 0: four squares step 3 and sit at
		// -4.5, -1.5, 1.5 and 4.5, while two squares step 6 and sit at -3 and 3.
		float step = 12 / (float)squareNum;//每个正方形的移动步幅
		Vector3[] tempPoint = new Vector3[typeNum];
		GameObject go;
		float[] tempArr = pointList [m_currentTest];
		for (int i = 0; i < squareNum; i++) {
			go = GameObject.Instantiate (Section1_Prefab.transform.Find ("Square").gameObject);
			go.name = i.ToString ();
			go.transform.position = new Vector3 (0 - (squareNum / 2 - 0.5f) * step + i * step, 2.5f, 0);
			go.transform.parent = parentGo.transform;
			squareList.Add (go);

			// Cut points are scaled by half the sprite size, so a normalized value of ±1 would lie
			// on an edge and 0 on the centre line.
			float width = go.transform.GetComponent<SpriteRenderer> ().bounds.size.x;
			float hight = go.transform.GetComponent<SpriteRenderer> ().bounds.size.y;
			for (int j = 0; j < typeNum; j++) {
				// With two points, even squares are cut from the bottom edge (j 0) to the top edge
				// (j 1), taking x from the array, and odd squares from the left edge to the right
				// edge, taking y. With four points, points 0 and 1 are bottom and top, and 2 and 3
				// are left and right.
				if (typeNum == 2) {
					if (i % 2 == 0) {
						tempPoint [j] = new Vector3 (width / 2 * tempArr [i * typeNum + j], hight / 2 * (-1 + j * 2), 0);
					} else {
						tempPoint [j] = new Vector3 (width / 2 * (-1 + j * 2), hight / 2 * tempArr [i * typeNum + j], 0);
					}
				} else {
					if (j < 2) {
						tempPoint [j] = new Vector3 (width / 2 * tempArr [i * typeNum + j], hight / 2 * (-1 + j * 2), 0);
					} else {
						tempPoint [j] = new Vector3 (width / 2 * (-1 + (j - 2) * 2), hight / 2 * tempArr [i * typeNum + j], 0);
					}
				}
			}
			if (typeNum == 4) {
				// Each cut is drawn from its first point: the arctangent of the slope, in degrees,
				// sets the rotation, and the x scale stretches the line sprite to the distance
				// between the two points.
				float line1 = (tempPoint [0].y - tempPoint [1].y) / (tempPoint [0].x - tempPoint [1].x);
				float line2 = (tempPoint [2].y - tempPoint [3].y) / (tempPoint [2].x - tempPoint [3].x);
				float rotation1 = 180 * Mathf.Atan (line1) / Mathf.PI;
				float rotation2 = 180 * Mathf.Atan (line2) / Mathf.PI;
				GameObject cut = GameObject.Instantiate (Section1_Prefab.transform.Find ("Line").gameObject);
				cut.transform.parent = go.transform;
				cut.transform.localPosition = tempPoint [0];
				cut.transform.localScale = new Vector3 (Vector3.Distance (tempPoint [0], tempPoint [1]) / cut.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.x, 1, 1);
				// Atan gives -90..90, and adding 180 to a negative angle keeps the direction
				// pointing from the bottom point up to the top point. The second cut runs left to
				// right, which atan already covers.
				if (rotation1 < 0)
					rotation1 += 180;
				cut.transform.eulerAngles = new Vector3 (0, 0, rotation1);
				cut.name = "Line1";
				cut = GameObject.Instantiate (Section1_Prefab.transform.Find ("Line").gameObject);
				cut.transform.parent = go.transform;
				cut.transform.localPosition = tempPoint [2];
				cut.transform.localScale = new Vector3 (Vector3.Distance (tempPoint [2], tempPoint [3]) / cut.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.x, 1, 1);
				cut.transform.eulerAngles = new Vector3 (0, 0, rotation2);
				cut.name = "Line2";
			} else {
				float line1 = (tempPoint [0].y - tempPoint [1].y) / (tempPoint [0].x - tempPoint [1].x);
				float rotation1 = 180 * Mathf.Atan (line1) / Mathf.PI;
				GameObject cut = GameObject.Instantiate (Section1_Prefab.transform.Find ("Line").gameObject);
				cut.transform.parent = go.transform;
				cut.transform.localPosition = tempPoint [0];
				cut.transform.localScale = new Vector3 (Vector3.Distance (tempPoint [0], tempPoint [1]) / cut.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.x, 1, 1);
				// Only even squares run bottom to top and need the flip; odd squares run left to
				// right.
				if (rotation1 < 0 && i % 2 == 0)
					rotation1 += 180;
				cut.transform.eulerAngles = new Vector3 (0, 0, rotation1);
				cut.name = "Line1";
			}
		}
	}

	/// <summary>
	/// Tablet input takes two steps: a press highlights the square and remembers it, and only a
	/// release on that same square selects it. Leaving that square clears the highlight.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (eventString == "down") {
			MouseEnter (sender);
		}

		if (eventString == "up") {
			if (m_obj == sender) {
				m_obj = null;
				MouseDown (sender);
			}
		}
		if (eventString == "exit") {
			if (m_obj == sender) {
				MouseExit (sender);
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{

		// While a choice is animated, input stops here, before the base class sees it.
		if (m_duringAnimation)
			return;
		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;

		if (sender == this.p_redo)
		{
			if (eventString == "down")
			{
				RedoCurrentTest();
			}
		}

		// Status bar children end here, after the base class and the redo check, and never reach
		// the square logic.
		if(sender.transform.parent == p_statusBar.transform)
			return;



		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		}else {
			// On desktop, hovering highlights, a click selects, and any other event clears the
			// highlight.
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if (eventString == "down")
			{			
				MouseDown(sender);
			}
			else
			{			
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// Shows the pressed state and starts StartAnimation, which locks input until the round is
	/// rebuilt.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		sender.transform.Find ("Enter").gameObject.SetActive (false);
		sender.transform.Find("Down").gameObject.SetActive(true);
		StartCoroutine (StartAnimation(sender));
	}

	void MouseExit(GameObject sender)
	{
		m_isDown = false;
		m_obj = null;
		sender.transform.Find ("Enter").gameObject.SetActive (false);
		sender.transform.Find ("Down").gameObject.SetActive (false);
	}

	void MouseEnter(GameObject sender)
	{
		m_isDown = true;
		m_obj = sender;
		sender.transform.Find ("Enter").gameObject.SetActive (true);
	}

	IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		// Other squares are hidden. The chosen one only loses its collider and sprite, so its cut
		// lines, which are child objects, stay visible until the square is deactivated half a
		// second later.
		foreach (GameObject gg in squareList) {
			if (gg != sender) {
				gg.SetActive (false);
			} else {
				gg.GetComponent<BoxCollider2D>().enabled = false;
				gg.transform.GetComponent<SpriteRenderer> ().enabled = false;
			}
		}
		float width = sender.transform.GetComponent<SpriteRenderer> ().bounds.size.x;
		float hight = sender.transform.GetComponent<SpriteRenderer> ().bounds.size.y;
		int typeNum = int.Parse (typeArr [m_currentTest]);
		float[] tempArr = pointList [m_currentTest];
		List<GameObject> cutGoList = new List<GameObject>();
		List<float> areaList = new List<float>();
		if (typeArr [m_currentTest] == "4") {
			Vector3[] pointArr = new Vector3[9];
			Vector3[] p_Arr = new Vector3[4];
			for (int i = 0; i < 4; i++) {
				if (i < 2) {
					p_Arr [i] = new Vector3 (width / 2 * tempArr [int.Parse (sender.name) * typeNum + i], hight / 2 * (-1 + i * 2), 0);
				} else {
					p_Arr [i] = new Vector3 (width / 2 * (-1 + (i - 2) * 2), hight / 2 * tempArr [int.Parse (sender.name) * typeNum + i], 0);
				}
			}
			// The two cuts meet where y = k x + b holds for both lines, at x = (b1 - b2) / (k2 -
			// k1). For the correct square both b values are 0, so the point is the centre, 0, 0.
			float k1 = (p_Arr[0].y - p_Arr[1].y) / (p_Arr[0].x - p_Arr[1].x);
			float k2 = (p_Arr[2].y - p_Arr[3].y) / (p_Arr[2].x - p_Arr[3].x);
			float b1 = p_Arr[0].y - k1 * p_Arr[0].x;
			float b2 = p_Arr[2].y - k2 * p_Arr[2].x;
			float p_x = (b1 - b2) / (k2 - k1);
			float p_y = k1 * p_x + b1;
			Debug.Log ("k1 = " + k1 + "||k2 = " + k2 + "||b1 = " + b1 + "||b2 = " + b2);
			Debug.Log ("交点:x:" + p_x + "||y:" + p_y);
			// Boundary points go around the square in order: top cut point, top-left corner, left
			// cut point, bottom-left, bottom cut point, bottom-right, right cut point, top-right.
			// The intersection is stored at index 8.
			pointArr [0] = new Vector3(p_Arr[1].x, p_Arr[1].y, 0f);
			pointArr [1] = new Vector3(-width / 2, hight / 2, 0f);
			pointArr [2] = new Vector3(p_Arr[2].x, p_Arr[2].y, 0f);
			pointArr [3] = new Vector3(-width / 2, -hight / 2, 0f);
			pointArr [4] = new Vector3(p_Arr[0].x, p_Arr[0].y, 0f);
			pointArr [5] = new Vector3(width / 2, -hight / 2, 0f);
			pointArr [6] = new Vector3(p_Arr[3].x, p_Arr[3].y, 0f);
			pointArr [7] = new Vector3(width / 2, hight / 2, 0f);
			pointArr [8] = new Vector3 (p_x, p_y, 0f);

			// Piece i is the quadrilateral pointArr[2i], pointArr[2i+1], pointArr[2i+2] plus the
			// intersection; piece 3 wraps its third vertex back to the top cut point. Dividing by
			// the sprite size puts the vertices in -0.5..0.5.
			for (int i = 0; i < 4; ++i) {
				GameObject go = GameObject.Instantiate (Section1_Prefab.transform.Find ("CutSquare").gameObject);
				Vector3[] _vertices = new Vector3[4];
				for (int j = 0; j < 4; j++) {
					if (j == 3) {
						_vertices[j] = new Vector3(pointArr[8].x / width, pointArr[8].y / hight, 0f);
					} else {
						if (i == 3 && j == 2) {
							_vertices[j] = new Vector3(pointArr[0].x / width, pointArr[0].y / hight, 0f);
						} else {
							_vertices[j] = new Vector3(pointArr[i * 2 + j].x / width, pointArr[i * 2 + j].y / hight, 0f);
						}
					}
				}
				// Adding 0.5 maps each vertex onto 0..1 texture coordinates, so each piece shows
				// its own part of the square texture. The two triangles share the edge from the
				// corner (1) to the intersection (3).
				Vector2[] _uv = new Vector2[4];
				for (int j = 0; j < 4; j++) 
				{
					_uv[j] = new Vector3(0.5f + _vertices[j].x, 0.5f + _vertices[j].y);
				}
				int[] _triangles = new int[]{ 0, 3, 1, 3, 2, 1 };
				go.transform.GetComponent<MeshRenderer>().material.mainTexture =  Section1_Prefab.transform.Find ("Square").GetComponent<SpriteRenderer> ().sprite.texture;
				go.transform.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
				go.transform.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
				Mesh mesh = new Mesh();
				mesh.vertices = _vertices;
				mesh.uv = _uv;
				mesh.triangles = _triangles;
				go.transform.GetComponent<MeshFilter>().mesh = mesh;
				go.transform.localScale = new Vector3(1.95f, 1.95f, 0);
				go.transform.parent = bridgeGo.transform.Find (i.ToString ());
				cutGoList.Add (go);
				go.transform.position = sender.transform.position;
				float area1 = 0;
				float area2 = 0;
				// Each piece is two triangles with their apex at the intersection: each base is a
				// stretch of a square edge, and the height is the intersection's distance to that
				// edge. With the intersection at the centre, the two bases sum to 1 and each
				// height is 0.5, so the piece is 0.25 of the square, then scaled by width * hight.
				if (i == 0) {
					area1 = (0.5f - _vertices [3].y) * (Vector3.Distance (_vertices [0], _vertices [1]) / 2f);
					area2 = (0.5f + _vertices [3].x) * (Vector3.Distance (_vertices [1], _vertices [2]) / 2f);
				} else if (i == 1) {
					area1 = (0.5f + _vertices [3].x) * (Vector3.Distance (_vertices [0], _vertices [1]) / 2f);
					area2 = (0.5f + _vertices [3].y) * (Vector3.Distance (_vertices [1], _vertices [2]) / 2f);
				} else if (i == 2) {
					area1 = (0.5f + _vertices [3].y) * (Vector3.Distance (_vertices [0], _vertices [1]) / 2f);
					area2 = (0.5f - _vertices [3].x) * (Vector3.Distance (_vertices [1], _vertices [2]) / 2f);
				} else {
					area1 = (0.5f - _vertices [3].x) * (Vector3.Distance (_vertices [0], _vertices [1]) / 2f);
					area2 = (0.5f - _vertices [3].y) * (Vector3.Distance (_vertices [1], _vertices [2]) / 2f);
				}
				areaList.Add ((area1 + area2) * width * hight);
			}
			// After a pause with the cut lines visible, the square is hidden. Each piece then
			// moves onto the lower part of bridge segment i while turning to 90 - 90 * i degrees.
			yield return new WaitForSeconds (0.5f);
			sender.SetActive (false);
			for (int i = 0; i < 4; i ++) {
				GameObject go = cutGoList [i];
				iTween.MoveTo (go, iTween.Hash ("x", bridgeGo.transform.Find (i.ToString () + "/Down").position.x, "y", bridgeGo.transform.Find (i.ToString () + "/Down").position.y - bridgeGo.transform.Find (i.ToString () + "/Down").GetComponent<SpriteRenderer> ().bounds.size.y / 2 + Section1_Prefab.transform.Find ("Square").GetComponent<SpriteRenderer> ().bounds.size.x / 2 + 0.48f, "easeType", "Linear", "time", 1f));
				iTween.RotateTo (cutGoList [i], iTween.Hash ("z", 90 + i * -90, "easeType", "Linear", "time", 1f));
			}
		} else if(typeArr[m_currentTest] == "2") {
			// In a two-point round, the six boundary points go around the square starting from one
			// cut point. Piece 0 takes that point and the next three, and piece 1 takes that
			// point, the other cut point and the last two corners.
			Vector3[] pointArr = new Vector3[6]; 
			Vector3[] p_Arr = new Vector3[2];
			for (int i = 0; i < typeNum; i++) {
				if (int.Parse (sender.name) % 2 == 0) {
					p_Arr [i] = new Vector3 (width / 2 * tempArr [int.Parse (sender.name) * typeNum + i], hight / 2 * (-1 + i * 2), 0);
				} else {
					p_Arr [i] = new Vector3 (width / 2 * (-1 + i * 2), hight / 2 * tempArr [int.Parse (sender.name) * typeNum + i], 0);
				}
			}
			// Even squares are cut top to bottom, giving a left and then a right piece; odd
			// squares are cut left to right, giving a bottom and then a top piece.
			if (int.Parse (sender.name) % 2 == 0) {
				pointArr [0] = p_Arr [1];
				pointArr [1] = new Vector3 (-width / 2, hight / 2, 0);
				pointArr [2] = new Vector3 (-width / 2, -hight / 2, 0);
				pointArr [3] = p_Arr [0];
				pointArr [4] = new Vector3 (width / 2, -hight / 2, 0);
				pointArr [5] = new Vector3 (width / 2, hight / 2, 0);
			} else {
				pointArr [0] = p_Arr [0];
				pointArr [1] = new Vector3 (-width / 2, -hight / 2, 0);
				pointArr [2] = new Vector3 (width / 2, -hight / 2, 0);       
				pointArr [3] = p_Arr [1];
				pointArr [4] = new Vector3 (width / 2, hight / 2, 0);
				pointArr [5] = new Vector3 (-width / 2, hight / 2, 0);
			}

			for (int i = 0; i < 2; ++i) {
				GameObject go = GameObject.Instantiate (Section1_Prefab.transform.Find ("CutSquare").gameObject);
				Vector3[] _vertices = new Vector3[4];
				for (int j = 0; j < 4; j++) {
					if (j == 0) {
						_vertices[j] = new Vector3(pointArr[0].x / width, pointArr[0].y / hight, 0f);
					} else {
						_vertices[j] = new Vector3(pointArr[i * 2 + j].x / width, pointArr[i * 2 + j].y / hight, 0f);
					}
				}
				Vector2[] _uv = new Vector2[4];
				for (int j = 0; j < 4; j++) 
				{
					_uv[j] = new Vector3(0.5f + _vertices[j].x, 0.5f + _vertices[j].y);
				}
				int[] _triangles = new int[]{ 0, 3, 1, 3, 2, 1 };
				go.transform.GetComponent<MeshRenderer>().material.mainTexture =  Section1_Prefab.transform.Find ("Square").GetComponent<SpriteRenderer> ().sprite.texture;
				go.transform.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
				go.transform.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
				Mesh mesh = new Mesh();
				mesh.vertices = _vertices;
				mesh.uv = _uv;
				mesh.triangles = _triangles;
				go.transform.GetComponent<MeshFilter>().mesh = mesh;
				go.transform.localScale = new Vector3(1.95f, 1.95f, 0);
				go.transform.parent = bridgeGo.transform.Find (i.ToString ());
				cutGoList.Add (go);
				go.transform.position = sender.transform.position;
				float area = 0;
				// Each piece is a trapezoid whose parallel sides are its two stretches of square
				// edge, so the area is their sum times width, divided by 2.
				if (i == 0) {
					area = ((Vector3.Distance (_vertices [0], _vertices [1]) + Vector3.Distance (_vertices [2], _vertices [3])) * width) / 2;
				} else {
					area = ((Vector3.Distance (_vertices [0], _vertices [3]) + Vector3.Distance (_vertices [2], _vertices [1])) * width) / 2;
				}
				areaList.Add (area);
			}
			yield return new WaitForSeconds (0.5f);
			sender.SetActive (false);
			for (int i = 0; i < 2; i ++) {
				GameObject go = cutGoList [i];
				iTween.MoveTo (go, iTween.Hash ("x", bridgeGo.transform.Find (i.ToString () + "/Down").position.x, "y", bridgeGo.transform.Find (i.ToString () + "/Down").position.y - bridgeGo.transform.Find (i.ToString () + "/Down").GetComponent<SpriteRenderer> ().bounds.size.y / 2 + Section1_Prefab.transform.Find ("Square").GetComponent<SpriteRenderer> ().bounds.size.x / 2 + 0.48f, "easeType", "Linear", "time", 1f));
				// Rotation is 90 - 90 * (square index mod 2) - 180 * piece, which gives 90 and -90
				// for even squares and 0 and -180 for odd ones.
				iTween.RotateTo (cutGoList [i], iTween.Hash ("z", 90 + (int.Parse (sender.name)) % 2 * -90 - i * 180f, "easeType", "Linear", "time", 1f));
			}

		}

		// Once the pieces land, each bridge segment, with the piece parented under it, sinks by
		// area / (width * hight) times 6. In a four-piece round a quarter sinks 1.5 units, so
		// equal pieces leave the segments level.
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < areaList.Count; i++) {
			GameObject go = bridgeGo.transform.Find (i.ToString ()).gameObject;
			iTween.MoveTo (go, iTween.Hash ("y", bridgeGo.transform.Find (i.ToString ()).position.y - areaList [i] / (width * hight) * 6f, "easeType", "Linear", "time", 0.5f));
		}
		yield return new WaitForSeconds (1f);
		// The player is placed on top of segment 0 before the result is shown.
		p_player.transform.position = new Vector3 (-9, bridgeGo.transform.Find ("0/Up").position.y + p_player.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
		// The square's name is its index, so the choice is right when it matches rightArr. On
		// success every segment shows its Up/Big child; on failure the beacon marks the right edge
		// of segment 0.
		if (int.Parse (sender.name) == rightArr [m_currentTest]) {
			m_currentTestIsCorrect = true;
			foreach (Transform tf in bridgeGo.transform) {
				tf.Find ("Up/Big").gameObject.SetActive (true);
			}
		} else {
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (bridgeGo.transform.Find ("0/Up").position.x+bridgeGo.transform.Find ("0/Up").GetComponent<SpriteRenderer> ().bounds.size.x/2, 0f,0);
		}
		Finish ();
	}

	/// <summary>
	/// Only a correct choice advances m_currentTest; progress is rounds done over m_maxTest, e.g. 3
	/// / 7 ≈ 0.43. After a wrong choice the index stays put, so any rebuild uses the same round.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);					
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then hands over to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();

	}

	/// <summary>
	/// Destroying parentGo removes the squares, bridge and cut pieces together. squareList is
	/// replaced so StartAnimation does not iterate destroyed squares, and then the round at
	/// m_currentTest is built.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (parentGo);
		squareList = new List<GameObject> ();
		BuildSectionUI ();
	}

	/// <summary>
	/// Refused while a choice is animated. Otherwise it clears any confirmed square's highlight,
	/// hides the confirm button, marks the round as not correct and rebuilds it from the same
	/// generated data.
	/// </summary>
	void RedoCurrentTest()
	{
		if (m_duringAnimation)
			return;
		if (m_confirmedResult){
			MouseExit (m_confirmedResult);
		}			
		ChangeiOSConfirmButton(false);

		m_currentTestIsCorrect = false;

		NewTest();
	}

	void InitBarrier()
	{
	}

}
