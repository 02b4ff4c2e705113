/*
 * Runs a fraction-matching exercise over m_maxTest rounds. Each round shows a target fraction
 * written in Chinese numerals, and the player divides a cake on a pallet and then picks a number
 * of its slices. Start loads the prefab, fonts and the per-round numbers before it builds the
 * first round, and all objects for a round are spawned under one root so NewTest can discard them
 * together. Mouse events pass through MouseActions to MouseEnter, MouseExit and MouseDown, which
 * tell a division option from a slice by how deep the sender sits below that root. Clicking a
 * slice starts StartAnimation, which compares the two fractions, sets m_currentTestIsCorrect and
 * ends in Finish; input is ignored while m_duringAnimation is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class MatchFractionManager : SectionManager {

	/// <summary>
	/// The enum names are the Chinese numerals for 0 to 7, so casting an int and calling ToString
	/// yields its character; for example, (Chinese)3 gives 三.
	/// </summary>
	private enum Chinese {零,一,二,三,四,五,六,七}

	/// <summary>
	/// Root of every object built for the current round, so NewTest can clear the round with one
	/// Destroy. How far a sender sits below it tells the mouse handlers whether it is a pallet
	/// option or a slice of cakeGo.
	/// </summary>
	private GameObject ParentGo;
	/// <summary>
	/// Template source: its children Cake_Desk, Num_Desk, Pallet, Cake/N, NumBorder, Num, Ground
	/// and ChangeCake_1 are cloned for each round.
	/// </summary>
	private GameObject Section4_Prefab;
	/// <summary>
	/// Clone of the cake divided into the chosen number of slices. It is named after that count and
	/// placed directly under ParentGo.
	/// </summary>
	private GameObject cakeGo;
	/// <summary>
	/// Label shown above the hovered item. DownNum shows the slice count of a hovered division
	/// option, and UpNum shows how many slices are hovered.
	/// </summary>
	private GameObject numBorderGo;
	private GameObject SelectGo;
	private GameObject m_iOSConfirmButton;
	private List<GameObject> palletList = new List<GameObject>();
	private GameObject ChangeCakeGo;
	/// <summary>
	/// On tablets, the item last entered or pressed. It is acted on only when the confirm button is
	/// pressed.
	/// </summary>
	private GameObject m_confirmedResult;
	private int num_Int;
	private int down_Int;
	private int up_Int;
	/// <summary>
	/// Per-round values indexed by m_currentTest. typeNumArr selects the round layout, and 1 is the
	/// only layout handled; upNumArr and downNumArr hold the target numerator and denominator.
	/// </summary>
	private int[] typeNumArr;
	private int[] upNumArr;
	private int[] downNumArr;
	private int[] numArr;

	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set while a coroutine animates; MouseActions drops all input while it is true.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2 []linePoints = {Vector2.zero, Vector2.zero};
	VectorLine line;
	bool draw;


	void Start () {
		// Order matters here: InitAllfont reads the prefab that LoadAssetBundle assigns, and
		// BuildSectionUI indexes the arrays that InitGameVariables creates.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update () {

	}

	protected override void LoadAssetBundle() {
		this.Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
	}

	protected override void InitGameVariables () {

		m_currentLevel = GameController.Instance.currentLevel;
		upNumArr = new int[m_maxTest];
		downNumArr = new int[m_maxTest];
		typeNumArr = new int[m_maxTest];
		numArr = new int[m_maxTest];

		// Only level 0 fills the arrays; at other levels they keep their default zeros. Integer
		// Random.Range excludes its upper bound, so the denominator is 2 to 5 and the numerator
		// runs from 1 to one less than the denominator. For example, a denominator of 3 gives a
		// numerator of 1 or 2, so the target at level 0 is a proper fraction.
		for(int i=0;i<m_maxTest;i++) {
			if(m_currentLevel == 0) {
				downNumArr[i] = Random.Range(2,6);
				upNumArr[i] = Random.Range(1,downNumArr[i]);
				typeNumArr[i] = 1;
			}
		}
	}

	private void InitAllfont() {
		Font font = ResourceManager.Instance.defaultChineseFont;

		// Fonts are set on the prefab itself before anything is cloned from it, so every
		// instantiated text mesh carries the Chinese font and its material.
		Section4_Prefab.transform.Find("Cake_Desk/Chinese").GetComponent<TextMesh>().font = font;
		Section4_Prefab.transform.Find("Cake_Desk/Chinese").GetComponent<MeshRenderer>().material = font.material;

		Section4_Prefab.transform.Find("Num_Desk/Chinese").GetComponent<TextMesh>().font = font;
		Section4_Prefab.transform.Find("Num_Desk/Chinese").GetComponent<MeshRenderer>().material = font.material;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
		return;
	}

	protected override void BuildSectionUI() {
		// Builds one round from the values at m_currentTest. It is called from Start and again by
		// NewTest after the previous root has been destroyed.
		p_player.transform.position = new Vector3(-9.0f,-3.7f,0.0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section3_Bg");

		// Resets the per-round state; cakeGo is set again when the player divides the cake.
		m_duringAnimation = false;
		cakeGo = null;
		m_currentTestIsCorrect = true;
		ParentGo = new GameObject("Parent");
		GameObject go1 = Instantiate(Section4_Prefab.transform.Find("Cake_Desk").gameObject);
		go1.name = "Cake_Desk";
		go1.transform.position = new Vector3(-2.4f,-0.5f,0.0f);
		go1.transform.parent = ParentGo.transform;
		GameObject go2 = Instantiate(Section4_Prefab.transform.Find("Num_Desk").gameObject);
		go2.name = "Num_Desk";
		go2.transform.position = new Vector3(5.54f,-0.2f,0.0f);
		go2.transform.parent = ParentGo.transform;

		int upNum = upNumArr[m_currentTest];
		int downNum = downNumArr[m_currentTest];
		int num = numArr[m_currentTest];
		if(typeNumArr[m_currentTest] == 1) {
			// The text reads vertically as denominator, 分之, numerator, the Chinese order for
			// numerator over denominator; for example, 4 and 3 give 四 分 之 三 for 3/4. Equal values
			// collapse to 一, and a zero numerator collapses to 零.
			go2.transform.Find("Chinese").GetComponent<TextMesh>().text = ((Chinese)downNum).ToString()+"\n分\n之\n"+((Chinese)upNum).ToString();
			if(upNum == downNum) {
				go2.transform.Find("Chinese").GetComponent<TextMesh>().text = "一";
			}
			if(upNum == 0) {
				go2.transform.Find("Chinese").GetComponent<TextMesh>().text = "零";
			}

			GameObject go = Instantiate(Section4_Prefab.transform.Find("Pallet").gameObject);
			go.name = "Pallet";
			go.transform.position = new Vector3(-1.57f,-0.2f,0.0f);
			go.transform.parent = ParentGo.transform;
				// Undivided, half-transparent cake on the pallet. Its children are the division
				// options the player hovers over and clicks.
				GameObject go3 = Instantiate(Section4_Prefab.transform.Find("Cake/0").gameObject);
				go3.name = "Cake";
				go3.transform.parent = ParentGo.transform.Find("Pallet");
				go3.transform.localPosition = new Vector3(0f,0.5f,0f);
				go3.transform.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
			// Kept hidden until a hover positions it.
			numBorderGo = Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
			numBorderGo.transform.parent = ParentGo.transform;
			numBorderGo.SetActive(false);
		}
	}

	private void iOSMouseActions(GameObject sender, string eventString) {
		// Tablet input takes two steps. Entering an item moves the hover from the previous choice
		// to it and shows the confirm button; pressing the confirm button then applies MouseDown
		// to the stored choice.
		if(sender != p_iOSConfirmButton) {
			if(eventString == "enter") {
				if(m_confirmedResult) {
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}

			if(eventString == "down") {
				m_confirmedResult = sender;
			}
		}

		else if(sender == p_iOSConfirmButton && eventString == "down") {
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		// Input is dropped during animations, before the base class sees it.
		if(m_duringAnimation) {
			return;
		}

		base.MouseActions(sender,eventString);

		if(p_blocked) {
			return;
		}

		if(sender == this.p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Status-bar items are handled only by the base call above.
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if(ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		}
		else if(eventString == "enter") {
			MouseEnter(sender);
		}
		else if(eventString == "down") {
			MouseDown(sender);
		}
		else {
			MouseExit(sender);
		}
	}

	private void MouseDown(GameObject sender) {
		if(typeNumArr[m_currentTest] == 1) {
			// Three levels below ParentGo (ParentGo > Pallet > Cake > option) means a division
			// option on the pallet cake. Two levels (ParentGo > cakeGo > slice) means a slice of
			// the divided cake.
			if(sender.transform.parent.parent.parent == ParentGo.transform) {
				// Replaces the pallet cake with a clone divided into sender.name slices at the
				// same position, then hides the pallet cake.
				cakeGo = Instantiate(Section4_Prefab.transform.Find("Cake/"+sender.name).gameObject);
				cakeGo.name = sender.name;
				cakeGo.transform.Find("Enter").gameObject.SetActive(true);
				cakeGo.transform.parent = ParentGo.transform;
				cakeGo.transform.position = sender.transform.parent.position;
				sender.transform.parent.gameObject.SetActive(false);
				cakeGo.transform.Find("0").gameObject.SetActive(true);
				// Each slice and the whole-cake child "0" get a collider and OnMouseAction so they
				// raise mouse events. Slices other than "0" start half transparent.
				foreach(Transform child in cakeGo.transform) {
					if(child.name != "Enter") {
						child.gameObject.AddComponent<BoxCollider2D>();
						child.gameObject.AddComponent<OnMouseAction>();
						if(child.name != "0")
							child.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
					}
				}

				// The children are copied to a list first because reparenting them while
				// enumerating the Transform changes the collection being walked. They then move
				// under the new cake's Enter object.
				List<Transform> tempList = new List<Transform>();
				foreach(Transform child in sender.transform) {
					tempList.Add(child);
				}
				foreach(Transform child in tempList) {
					child.transform.parent = cakeGo.transform.Find("Enter");
				}

			}
			else if(sender.transform.parent.parent == ParentGo.transform) {
				// Clicking a slice of the divided cake submits the answer.
				StartCoroutine(StartAnimation(sender));
			}
		}
	}

	private void MouseExit(GameObject sender) {
		if(typeNumArr[m_currentTest] == 1) {
			if(sender.transform.parent.parent.parent == ParentGo.transform) {

				// Undoes the option hover from MouseEnter by hiding the highlight, the label and
				// the option's own children.
				sender.transform.parent.Find("Enter").gameObject.SetActive(false);
				numBorderGo.SetActive(false);

				foreach(Transform child in sender.transform) {
					child.gameObject.SetActive(false);
				}

			}
			else if(sender.transform.parent.parent == ParentGo.transform) {

				if(sender.name == "0") {
					sender.transform.Find("Enter").gameObject.SetActive(false);
				}
				else {
					// Fades slices 1 through the hovered index back to half alpha.
					for(int i=1;i<=int.Parse(sender.name);i++) {
						sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
					}
				}

				numBorderGo.SetActive(false);

			}
		}
	}

	private void MouseEnter(GameObject sender)
	{
		if(typeNumArr[m_currentTest] == 1) {
			if(sender.transform.parent.parent.parent == ParentGo.transform) {

				sender.transform.parent.Find("Enter").gameObject.SetActive(true);
				// Hides the markers of options 1 to 5 before showing this option's markers, so
				// only one option appears highlighted at a time.
				for(int i=1;i<6;i++) {
					foreach(Transform item in sender.transform.parent.Find(i.ToString())) {
						item.gameObject.SetActive(false);
					}
				}

				foreach(Transform child in sender.transform) {
					child.gameObject.SetActive(true);
				}

				numBorderGo.SetActive(true);
				numBorderGo.transform.Find("DownNum").GetComponent<TextMesh>().text = sender.name;
				// Places the label just above the cake: its y is the option's y plus half the
				// cake's height plus half the label's height.
				numBorderGo.transform.position = new Vector3(sender.transform.position.x,sender.transform.position.y+sender.transform.parent.GetComponent<SpriteRenderer>().bounds.size.y/2+numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0.0f);

			}
			else if(sender.transform.parent.parent == ParentGo.transform) {

				sender.transform.parent.Find("0/Enter").gameObject.SetActive(false);
				// The divided cake is named after its slice count, so this loop fades every slice
				// before slices 1 to sender.name are made opaque. For example, on a cake of 5
				// slices, hovering "3" shows slices 1 to 3 solid and 4 to 5 faded, and the label
				// reads 3.
				for(int i=1;i<=int.Parse(sender.transform.parent.name);i++) {
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
				}

				if(sender.name == "0") {
					sender.transform.Find("Enter").gameObject.SetActive(true);
				}
				else {
					for(int i=1;i<=int.Parse(sender.name);i++) {
						sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().color = Vector4.one;
					}
				}

				numBorderGo.SetActive(true);
				numBorderGo.transform.Find("UpNum").GetComponent<TextMesh>().text = sender.name;
				numBorderGo.transform.position = new Vector3(sender.transform.position.x,sender.transform.position.y+sender.transform.GetComponent<SpriteRenderer>().bounds.size.y/2+numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0.0f);

			}
		}
	}

	/// <summary>
	/// For "Big", raises slice 1's sorting order and scales the cake of palletList[num_Int+1] to
	/// 2.5 over 0.5 s, then places ChangeCake_1 3 units below it and releases input. For "Small",
	/// scales that cake back to 1 and then submits cakeGo through StartAnimation.
	/// </summary>
	private IEnumerator ChangeCake(string type) {
		m_duringAnimation = true;
		if(type == "Big") {
			palletList[num_Int+1].transform.Find("Cake/1").GetComponent<SpriteRenderer>().sortingOrder = 5;
			iTween.ScaleTo(palletList[num_Int+1].transform.Find("Cake").gameObject,iTween.Hash("x",2.5f,"y",2.5f,"easeType","Linear",
			                                                                                   "time",0.5f));
			yield return new WaitForSeconds(0.5f);

			ChangeCakeGo = Instantiate(Section4_Prefab.transform.Find("ChangeCake_1").gameObject);
			ChangeCakeGo.transform.position = new Vector3(palletList[num_Int+1].transform.position.x,palletList[num_Int+1].transform.position.y-3.0f,0.0f);
			ChangeCakeGo.transform.parent = ParentGo.transform;
			m_duringAnimation = false;
		}
		else if(type == "Small") {
			iTween.ScaleTo(palletList[num_Int+1].transform.Find("Cake").gameObject,iTween.Hash("x",1f,"y",1f,"easeType","Linear",
			                                                                                   "time",0.5f));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(StartAnimation(cakeGo));
		}
	}

	/// <summary>
	/// Freezes the chosen selection, then shows the target on a small cake split into the
	/// denominator. Lines link the denominator to every slice, then link the numerator to the first
	/// numerator slices, which then vanish while the rest fade. The small cake then moves and
	/// scales up beside the player's cake before the two fractions are compared.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender) {
		m_duringAnimation = true;
		if(typeNumArr[m_currentTest] == 1) {
			MouseEnter(sender);
			// Choosing "0" keeps the whole-cake child visible; otherwise it is hidden, along with
			// every slice above the chosen count.
			if(int.Parse(sender.name) != 0) {
				sender.transform.parent.Find("0").gameObject.SetActive(false);
			}
			sender.transform.parent.Find("Enter").gameObject.SetActive(false);
			for(int i=int.Parse(sender.name)+1;i<=int.Parse(sender.transform.parent.name);i++) {
				sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
			}
			numBorderGo.SetActive(false);
			

			GameObject _numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
			_numGo.transform.parent = ParentGo.transform;
			_numGo.transform.Find("UpNum").GetComponent<TextMesh>().text = upNumArr[m_currentTest].ToString();
			_numGo.transform.Find("DownNum").GetComponent<TextMesh>().text = downNumArr[m_currentTest].ToString();
			_numGo.transform.position = new Vector3(3.1f,0.0f,0.0f);
			yield return new WaitForSeconds(0.5f);
			GameObject go1 = Instantiate(Section4_Prefab.transform.Find("Cake/"+downNumArr[m_currentTest].ToString()).gameObject);
			go1.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
			go1.transform.parent = ParentGo.transform;
			go1.transform.position = new Vector3(6.7f,0.0f,0.0f);
			List<GameObject> array = new List<GameObject>();
			for(int i=1;i<=downNumArr[m_currentTest];i++) {
				array.Add(go1.transform.Find(i.ToString()).gameObject);
			}
			// A blue copy of the denominator rises to y 2 while the original fades to 30% alpha,
			// and the lines are drawn from this copy.
			GameObject gg = Instantiate(_numGo.transform.Find("DownNum").gameObject);
			gg.transform.position = _numGo.transform.Find("DownNum").position;
			gg.transform.parent = ParentGo.transform;
			_numGo.transform.Find("DownNum").GetComponent<TextMesh>().color = new Vector4(0,0,0,0.3f);
			_numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(0,0,0,0.3f);
			gg.transform.GetComponent<TextMesh>().color = new Vector4(1/255.0f,76/255.0f,188/255.0f,1.0f);
			iTween.MoveTo(gg,iTween.Hash("y",2,"easeType","Linear",
			                             "time",0.5f));
			yield return new WaitForSeconds(0.5f);
			drawBundleLines(array,gg,array.Count,0.4f,"1");
			yield return new WaitForSeconds(0.5f);
			Destroy(gg);

			gg = Instantiate(_numGo.transform.Find("UpNum").gameObject);
			gg.transform.position = _numGo.transform.Find("UpNum").position;
			gg.transform.parent = ParentGo.transform;
			_numGo.transform.Find("UpNum").GetComponent<TextMesh>().color = new Vector4(0,0,0,0.3f);
			gg.transform.GetComponent<TextMesh>().color = new Vector4(1/255.0f,76/255.0f,188/255.0f,1.0f);
			iTween.MoveTo(gg,iTween.Hash("y",2.0f,"easeType","Linear",
			                             "time",0.5f));
			yield return new WaitForSeconds(0.5f);
			drawBundleLines(array,gg,upNumArr[m_currentTest],0.4f,"1");
			for(int i=upNumArr[m_currentTest]+1;i<=downNumArr[m_currentTest];i++) {
				go1.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
			}
			yield return new WaitForSeconds(0.5f);
			for(int i=1;i<=upNumArr[m_currentTest];i++) {
				go1.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
			Destroy(gg);
			Destroy(_numGo);

			go1.transform.localScale = Vector3.one;
			// Measured at scale 1 because the cake ends at scale 1: this is the gap between the
			// right edge of slice upNum and the right edge of the chosen slice. Moving by that gap
			// while scaling to 1 lines up the two right edges at cakeGo's height.
			float x_distance = go1.transform.Find(upNumArr[m_currentTest].ToString()).position.x+go1.transform.Find(upNumArr[m_currentTest].ToString()).GetComponent<SpriteRenderer>().bounds.size.x/2-(sender.transform.position.x+sender.transform.GetComponent<SpriteRenderer>().bounds.size.x/2);
			go1.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
			iTween.MoveTo(go1,iTween.Hash("y",cakeGo.transform.position.y,"x",go1.transform.position.x-x_distance,"easeType","Linear",
			                              "time",0.5f));
			iTween.ScaleTo(go1,iTween.Hash("x",1,"y",1,"easeType","Linear",
			                               "time",0.5f));
			yield return new WaitForSeconds(1.0f);

			// Both sides are slice counts over totals; for example, choosing "2" on a cake of 4
			// gives 0.5, and a target of 1/2 gives 0.5. Equal real values divide to the same
			// float, so equivalent fractions compare equal.
			float num_left = float.Parse(sender.name) / float.Parse(sender.transform.parent.name);
			float num_right = (float)upNumArr[m_currentTest] / (float)downNumArr[m_currentTest];
			if(num_left == num_right) {
				m_currentTestIsCorrect = true;
				gg = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
				gg.transform.parent = ParentGo.transform;
				iTween.ColorFrom(gg,iTween.Hash("a",0,"easeType","Linear",
				                                "time",1.0f));
				yield return new WaitForSeconds(1.0f);
			}
			else {
				m_currentTestIsCorrect = false;
				// A wrong answer blinks the pallet's False marker twice, 0.2 s per phase.
				ParentGo.transform.Find("Pallet/False").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.2f);
				ParentGo.transform.Find("Pallet/False").gameObject.SetActive(false);
				yield return new WaitForSeconds(0.2f);
				ParentGo.transform.Find("Pallet/False").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.2f);
				ParentGo.transform.Find("Pallet/False").gameObject.SetActive(false);
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.5f);
		}
		Finish();
	}

	/// <summary>
	/// Replaces any existing lines with one line for each of the first num elements, so num must
	/// not exceed array.Count. Each line runs from num1 to the right of go to the element's top
	/// centre for type "1", or to the left edge of its child "1" otherwise. The first call switches
	/// the VectorCanvas to world space with sorting order 2, so the world positions used as points
	/// land on the sprites.
	/// </summary>
	private void drawBundleLines(List<GameObject> array, GameObject go,int num,float num1,string type) {
		for(int i=0;i<ListLines.Count;i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for(int i=0;i<num;i++) {
			linePoints [0] = new Vector2(go.transform.position.x+num1, go.transform.position.y);
			if(type == "1") {
				linePoints[1] = new Vector2(array[i].transform.position.x,array[i].transform.position.y+array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y/2);
			}
			else {
				linePoints[1] = new Vector2(array[i].transform.position.x-array[i].transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x/2,array[i].transform.position.y);
			}
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4(1/255.0f,76/255.0f,188/255.0f,1.0f));
			line.Draw ();
			ListLines.Add (line);
		}
		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject newcanvas = GameObject.Find ("VectorCanvas");
			newcanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			newcanvas.GetComponent<Canvas>().sortingOrder = 2;
		}
		// Removal is scheduled 0.5 s later, and that same coroutine resets draw.
		StartCoroutine (DestroyLines ());
	}

	private IEnumerator DestroyLines() {
		// Keeps input locked, then after 0.5 s removes the lines and lets the next drawBundleLines
		// call set up the canvas again.
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.5f);
		draw = false;
		VectorLine.Destroy (ListLines);
	}

	private void Finish() {
		if(m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress is rounds passed over m_maxTest; for example, the third correct round
			// reports 3/7, about 0.43.
			float percentage				= (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess (percentage);
			return;
		}
		else {
			// On failure the player ends at the left beacon, and the round index is not advanced.
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();

			return;
		}
	}

	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		OnTestFinished ();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}

	protected override void NewTest() {
		// Destroying ParentGo removes every clone of the round, including cakeGo and numBorderGo.
		// BuildSectionUI then rebuilds the round at the same m_currentTest.
		Destroy(ParentGo);
		palletList = new List<GameObject>();
		BuildSectionUI();
	}

	private void RedoCurrentTest() {
		// Ignored during animations. Otherwise it clears the tablet hover and the confirm button,
		// then rebuilds the round without changing m_currentTest; BuildSectionUI resets the round
		// flags.
		if(m_duringAnimation) {
			return;
		}
		if(m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		this.ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void InitBarrier() {
	}
}
