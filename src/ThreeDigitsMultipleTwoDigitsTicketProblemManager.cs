/*
 * Runs a seven-round ticket-pricing exercise in which the player composes a payment from six note
 * denominations and checks it against a hidden total. InitGameVariables pre-generates every
 * round's prices and ticket counts as strings. BuildSectionUI then lays out one round under a
 * single parent object, taking the data at index m_currentTest. Mouse or touch events adjust the
 * per-denomination counters until "Sure" starts the StartAnimation coroutine. That coroutine
 * compares the player's sum with the hidden answer and hands off to Finish, which advances the
 * round index only on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThreeDigitsMultipleTwoDigitsTicketProblemManager : SectionManager {
	/// <summary>
	/// Members start at 1, so every value from Random.Range(1, 10), which yields 1 to 9, names one
	/// of the nine members.
	/// </summary>
	private enum placeText {
		北京 = 1 , 上海, 广州, 深圳, 重庆, 天津, 沈阳, 长春, 合肥
	}

	private GameObject
		parentGo,
		selectButtonGo;

	/// <summary>
	/// One dictionary per round, indexed by m_currentTest. Numbers are stored as strings and parsed
	/// back with int.Parse wherever arithmetic is needed.
	/// </summary>
	private Dictionary<string,string>[] dataArr;
	private GameObject windowGo;
	private GameObject needExitGo;
	private GameObject sureGo;
	/// <summary>
	/// Counts consecutive frames the mouse is held on a "+" or "-" control and drives auto-repeat
	/// in Update.
	/// </summary>
	private int clickNum;

	private int m_currentTest;
	private bool m_currentTestIsCorrect, m_duringAnimation;

	private int m_maxTest = 7;

	private int m_currentLevel;

	private GameObject m_obj,
		Section_Prefab;

	private GameObject
		m_iOSConfirmButton,
		m_confirmedResult;

	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Hold-to-repeat works like this: while the button stays pressed over a counter arrow,
	/// clickNum grows each frame. Past 50 frames, MouseDown fires again every frame. Releasing
	/// resets the count. The repeat depends on m_obj, which MouseEnter sets and MouseExit clears.
	/// </summary>
	void Update() {
		if (!p_blocked && m_obj) {
			if (m_obj.name == "-" || m_obj.name == "+") {
				if (Input.GetMouseButton(0)) {
					clickNum++;
					if (clickNum > 50) {
						MouseDown(m_obj);
					}
				} else {
					clickNum = 0;
				}
			} else if (!Input.GetMouseButton(0)) {
				clickNum = 0;
			}
		}
	}

	/// <summary>
	/// The collider size is set on the loaded prefab rather than on each copy, so every later
	/// Instantiate of "Button" inherits it. This must run before BuildSectionUI creates the
	/// buttons.
	/// </summary>
	protected override void LoadAssetBundle() {
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
		Section_Prefab.transform.Find("Button/+").GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		Section_Prefab.transform.Find("Button/-").GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		dataArr = new Dictionary<string, string>[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			Dictionary<string,string> dataDic = new Dictionary<string, string>();

			// Integer division then multiplication forces an even price in 100..198, so the half
			// price is exact. For example, 157 becomes 156, giving a children's price of 78.
			int normalPrice = Random.Range(100, 200) / 2 * 2;
			int childrenPrice = normalPrice / 2;
			int normalNum = Random.Range(10, 30);
			if (m_currentLevel == 1) {
				normalNum = 1;
			}
			int childrenNum = Random.Range(10, 30);
			int place01 = Random.Range(1, 10);
			int place02 = Random.Range(1, 10);
			while (place01 == place02) {
				place02 = Random.Range(1, 10);
			}

			dataDic.Add("normalPrice", normalPrice + "");
			dataDic.Add("childrenPrice", childrenPrice + "");
			dataDic.Add("normalNum", normalNum + "");
			dataDic.Add("childrenNum", childrenNum + "");
			dataDic.Add("place", placeText.GetName(typeof(placeText), place01) + "--"
					+placeText.GetName(typeof(placeText), place02));
			// Levels 0 and 1 produce single-kind rounds and later levels produce mixed rounds.
			// BuildSectionUI and StartAnimation both use the level to choose which ticket kind a
			// single-kind round asks about.
			if (m_currentLevel < 2) {
				dataDic.Add("type", "1");
			} else {
				dataDic.Add("type", "2");
			}

			dataArr[i] = dataDic;
		}
	}

	private void InitAllfont() {

	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {

	}

	/// <summary>
	/// Every object for a round is parented under parentGo, so NewTest can tear down the whole
	/// round with one Destroy before rebuilding.
	/// </summary>
	protected override void BuildSectionUI() {
		p_player.transform.position = new Vector3(-9, -3.8f, 0);

		m_duringAnimation = false;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section4_Bg");

		parentGo = new GameObject("Parent");
		clickNum = 0;
		m_obj = null;

		// The expected answer is computed here from this round's data. For a mixed round with 12
		// tickets at 156 and 20 at 78, the total is 1872 + 1560 = 3432.
		Dictionary<string, string> dataDic = dataArr[m_currentTest];

		selectButtonGo = new GameObject("SelectButton");
		selectButtonGo.transform.parent = parentGo.transform;

		windowGo = Instantiate(Section_Prefab.transform.Find("Window").gameObject);
		windowGo.transform.Find("Price").GetChild(0).GetComponent<TextMesh>().text = dataDic["place"];
		string type = dataDic["type"];
		if (type == "1") {
			if (m_currentLevel == 0) {
				windowGo.transform.Find("Condition").GetComponent<TextMesh>().text = dataDic["normalNum"] + "张普通票";
				windowGo.transform.Find("NeedPrice/Num").GetComponent<TextMesh>().text = 
					(int.Parse(dataDic["normalNum"]) * int.Parse(dataDic["normalPrice"])) + "";
			} else {
				windowGo.transform.Find("Condition").GetComponent<TextMesh>().text = dataDic["childrenNum"] + "张学生票";
				windowGo.transform.Find("NeedPrice/Num").GetComponent<TextMesh>().text = 
					(int.Parse(dataDic["childrenNum"]) * int.Parse(dataDic["childrenPrice"])) + "";
			}
		} else {
			windowGo.transform.Find("Condition").GetComponent<TextMesh>().text = dataDic["normalNum"] + "张普通票, " +
				dataDic["childrenNum"] + "张学生票";
			windowGo.transform.Find("NeedPrice/Num").GetComponent<TextMesh>().text = 
				((int.Parse(dataDic["normalNum"]) * int.Parse(dataDic["normalPrice"])) +
					(int.Parse(dataDic["childrenNum"]) * int.Parse(dataDic["childrenPrice"]))) + "";
		}
		// The correct total stays hidden until StartAnimation clones this object and reveals it
		// next to the formula.
		windowGo.transform.Find("NeedPrice/Num").gameObject.SetActive(false);
		windowGo.transform.Find("Price/NormalPrice").GetComponent<TextMesh>().text = dataDic["normalPrice"] + "元/张";
		windowGo.transform.Find("Price/ChildrenPrice").GetComponent<TextMesh>().text = dataDic["childrenPrice"] + "元/张";

		windowGo.transform.position = new Vector3(-5.5f, 1.2f, 0);
		windowGo.transform.parent = parentGo.transform;

		// Each column's name is its denomination, and StartAnimation parses child.name as the
		// multiplier. The x positions are spaced 1.8 apart, and the plus signs placed later rely
		// on that spacing.
		CreateButton("100", -2);
		CreateButton("50", -0.2f);
		CreateButton("20", 1.6f);
		CreateButton("10", 3.4f);
		CreateButton("5", 5.2f);
		CreateButton("1", 7);

		sureGo = Instantiate(Section_Prefab.transform.Find("Sure").gameObject);
		sureGo.transform.parent = parentGo.transform;
		sureGo.name = "Sure";
		sureGo.transform.position = new Vector3(7.1f, -4.04f, 0);
	}

	/// <summary>
	/// Builds a column as frontGo with two children: "Sprite" for the note image, and "Button",
	/// which holds the "+"/"-" arrows and the WhiteBg/Num counter. StartAnimation finds these parts
	/// through those exact child paths.
	/// </summary>
	private void CreateButton(string getName, float getX) {
		GameObject frontGo = new GameObject(getName);
		frontGo.transform.parent = selectButtonGo.transform;
		frontGo.transform.position = new Vector3(getX, -2, 0);
		GameObject spriteGo = Instantiate(Section_Prefab.transform.Find(getName).gameObject);
		spriteGo.transform.parent = frontGo.transform;
		spriteGo.transform.localPosition = Vector3.zero;
		spriteGo.name = "Sprite";
		GameObject buttonGo = Instantiate(Section_Prefab.transform.Find("Button").gameObject);
		buttonGo.transform.parent = frontGo.transform;
		buttonGo.transform.position = new Vector3(getX, spriteGo.transform.position.y - 1.0f, 0);
		buttonGo.name = "Button";
	}

	/// <summary>
	/// On tablets there is no hover, so a touch-down performs both enter (highlight and set m_obj)
	/// and down. Lifting the touch clears m_obj only if it is still the touched object, which stops
	/// the Update auto-repeat.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {
		if (eventString == "down") {
			MouseEnter(sender);
			MouseDown(sender);
		}
		if (eventString == "up") {
			if (m_obj == sender) {
				m_obj = null;
				MouseExit(sender);
			}
		}
		if (eventString == "exit") {
			if (m_obj == sender) {
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// Input is ignored while the result animation plays. After the base handler runs, p_blocked
	/// may stop further processing. Status-bar children are excluded after the redo check, so redo
	/// still works.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			if (eventString == "down") {
				MouseDown(sender);
			}
			
			if (eventString == "exit") {
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// The counter is clamped by comparing its text with "0" and "99". Repeated presses at either
	/// limit leave the value unchanged.
	/// </summary>
	private void MouseDown (GameObject sender) {
		if (sender.name == "Sure") {
			StartCoroutine(StartAnimation(sender));
		} else if (sender.name == "-") {
			string oldStr = sender.transform.parent.Find("WhiteBg/Num").GetComponent<TextMesh>().text;
			if (oldStr != "0") {
				int addY = int.Parse(oldStr) - 1;
				sender.transform.parent.Find("WhiteBg/Num").GetComponent<TextMesh>().text = addY + "";
			}
		} else if (sender.name == "+") {
			string oldStr = sender.transform.parent.Find("WhiteBg/Num").GetComponent<TextMesh>().text;
			if (oldStr != "99") {
				int addY = int.Parse(oldStr) + 1;
				sender.transform.parent.Find("WhiteBg/Num").GetComponent<TextMesh>().text = addY + "";
			}
		}
	}

	private void MouseExit(GameObject sender) {
		m_obj = null;
		sender.transform.localScale = Vector3.one;
		clickNum = 0;
	}

	private void MouseEnter(GameObject sender) {
		m_obj = sender;
		sender.transform.localScale = Vector3.one * 1.2f;
	}

	private void StartClick() {
		m_duringAnimation = false;
	}

	/// <summary>
	/// Sums denomination × count over the six columns. For example, three 100s, one 20 and two 1s
	/// give 322. The column loop also detaches each note sprite into a pivot object that spins
	/// once, and it prepares a hidden per-column product label.
	/// </summary>
	private IEnumerator StartAnimation (GameObject sender) {
		m_duringAnimation = true;
		sender.SetActive(false);
		int clickPrice = 0;
		List<GameObject> numList = new List<GameObject>();
		foreach (Transform child in selectButtonGo.transform) {
			clickPrice += (int.Parse(child.name) * int.Parse(child.Find("Button/WhiteBg/Num").GetComponent<TextMesh>().text));
			GameObject p_go = new GameObject("p_go");
			p_go.transform.parent = parentGo.transform;
			p_go.transform.position = child.Find("Button").position;
			child.Find("Sprite").parent = p_go.transform;
			child.Find("Button/+").gameObject.SetActive(false);
			child.Find("Button/-").gameObject.SetActive(false);
			iTween.RotateAdd(p_go, iTween.Hash(
				"z", 360,
				"easeType", iTween.EaseType.spring,
				"time", 1.0f)
			);

			// Copies the answer label prefab so the per-column products share its font and size.
			GameObject numGo = Instantiate(Section_Prefab.transform.Find("Window/NeedPrice/Num").gameObject);
			numGo.transform.parent = parentGo.transform;
			TextMesh tm = numGo.GetComponent<TextMesh>();
			int num = int.Parse(child.name) * int.Parse(child.Find("Button/WhiteBg/Num").GetComponent<TextMesh>().text);
			tm.text = num.ToString();
			numGo.GetComponent<TextMesh>().color = Color.black;
			numGo.transform.position = new Vector3(child.position.x, child.position.y + 1, 0);
			numList.Add(numGo);
			numGo.SetActive(false);
		}
		Debug.Log(clickPrice);

		yield return new WaitForSeconds(1.2f);
		selectButtonGo.SetActive(false);

		foreach (GameObject gg in numList) {
			gg.SetActive(true);
			iTween.ColorFrom(gg, iTween.Hash(
				"a", 0,
				"easeType", "Linear",
				"time", 0.7f)
			);
		}

		yield return new WaitForSeconds(0.8f);
		// The transform order matches creation order, so numList[0] is the leftmost column at x =
		// -2. Offsets of 0.9 + 1.8·i place the five plus signs midway between the six columns.
		for (int i = 0; i < 5; i++) {
			GameObject gg = Instantiate(numList[0]);
			gg.transform.parent = parentGo.transform;
			gg.GetComponent<TextMesh>().text = "+";
			gg.transform.position = new Vector3(numList[0].transform.position.x + 0.9f + (1.8f * i), numList[0].transform.position.y, 0);
			numList.Add(gg);
		}

		yield return new WaitForSeconds(0.3f);
		GameObject equalGo = Instantiate(numList[0]);
		equalGo.transform.parent = parentGo.transform;
		equalGo.GetComponent<TextMesh>().text = "=";
		equalGo.transform.eulerAngles = new Vector3(0, 0, 90);
		// The 3.6 shift puts the equals sign midway between the first and last columns (x = 2.5),
		// one unit above the products. The player's total then sits one unit above that.
		equalGo.transform.position = new Vector3(numList[0].transform.position.x + 0.9f + 3.6f, 
			numList[0].transform.position.y + 1, 0);
		numList.Add(equalGo);

		yield return new WaitForSeconds(0.3f);

		GameObject clickPriceGo = Instantiate(numList[0]);
		clickPriceGo.transform.parent = parentGo.transform;
		clickPriceGo.GetComponent<TextMesh>().text = clickPrice.ToString();
		clickPriceGo.transform.position = new Vector3(equalGo.transform.position.x, 
			equalGo.transform.position.y + 1, 0);

		yield return new WaitForSeconds(0.3f);
		GameObject fullGo = Instantiate(clickPriceGo);
		fullGo.transform.parent = parentGo.transform;
		fullGo.transform.position = clickPriceGo.transform.position;
		fullGo.GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
		// A half-transparent copy stays at the original position while the player's total glides
		// into the window's answer slot.
		iTween.MoveTo(clickPriceGo, iTween.Hash(
			"position", windowGo.transform.Find("NeedPrice/Num").position,
			"easeType", "Linear",
			"time", 0.5f)
		);

		yield return new WaitForSeconds(0.6f);

		// The formula text follows the same type/level branches as BuildSectionUI, so the written
		// expression matches the hidden answer.
		Dictionary<string, string> dataDic = dataArr[m_currentTest];
		string type = dataDic["type"];

		GameObject equalLeftGo = Instantiate(numList[0]);
		equalLeftGo.GetComponent<TextMesh>().color = Color.white;
		equalLeftGo.transform.parent = parentGo.transform;
		if (type == "1") {
			if (m_currentLevel == 0) {
				equalLeftGo.GetComponent<TextMesh>().text = dataDic["normalNum"] + "×" + dataDic["normalPrice"] + "=";
			} else {
				equalLeftGo.GetComponent<TextMesh>().text = dataDic["childrenNum"] + "×(" + dataDic["normalPrice"] + "÷2) = ";
			}
		} else {
			equalLeftGo.GetComponent<TextMesh>().text = dataDic["normalNum"] + "×" + dataDic["normalPrice"] 
				+ " + " + "(" + dataDic["normalPrice"] + "÷2)" + "×" + dataDic["childrenNum"] + " = ";
		}
		equalLeftGo.transform.position = new Vector3(fullGo.transform.position.x, 2.5f, 0);

		GameObject rightPriceGo = Instantiate(windowGo.transform.Find("NeedPrice/Num").gameObject);
		rightPriceGo.SetActive(true);
		rightPriceGo.transform.parent = parentGo.transform;
		// Half widths of both renderers are added so the revealed answer sits flush to the right
		// of the formula at the same height.
		rightPriceGo.transform.position = 
			new Vector3(equalLeftGo.transform.position.x + equalLeftGo.GetComponent<Renderer>().bounds.size.x / 2
			+ rightPriceGo.GetComponent<Renderer>().bounds.size.x / 2,
			equalLeftGo.transform.position.y
				, 0);

		fullGo = Instantiate(rightPriceGo);
		fullGo.GetComponent<TextMesh>().color = new Vector4(1, 1, 1, 0.5f);
		fullGo.transform.parent = parentGo.transform;
		fullGo.transform.position = rightPriceGo.transform.position;

		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(rightPriceGo, iTween.Hash(
			"x", clickPriceGo.transform.position.x,
			"y", clickPriceGo.transform.position.y + 0.6f,
			"easeType", "Linear",
			"time", 0.5f)
		);
		
		yield return new WaitForSeconds(0.5f);
		// Correctness is decided by comparing the displayed strings. Both are plain integer
		// renderings, so equal sums give equal text.
		if (clickPriceGo.GetComponent<TextMesh>().text == rightPriceGo.GetComponent<TextMesh>().text) {
			m_currentTestIsCorrect = true;
			iTween.MoveTo(rightPriceGo, iTween.Hash(
				"position", clickPriceGo.transform.position,
				"easeType", "Linear",
				"time", 0.3f)
			);
			yield return new WaitForSeconds(0.3f);
			clickPriceGo.SetActive(false);
		} else {
			m_currentTestIsCorrect = false;
			iTween.MoveTo(rightPriceGo, iTween.Hash(
				"position", clickPriceGo.transform.position,
				"easeType", "Linear",
				"time", 0.2f)
			);
			iTween.MoveTo(clickPriceGo, iTween.Hash(
				"y", -5,
				"easeType", "Linear",
				"time", 0.5f)
			);
			yield return new WaitForSeconds(0.8f);
			// On a wrong answer, the beacon moves to the left edge of the dropped total.
			p_beaconMiddle.transform.position = new Vector3(
				clickPriceGo.transform.position.x - clickPriceGo.GetComponent<Renderer>().bounds.size.x/2,
				0, 0
			);
		}
		Finish();
	}

	/// <summary>
	/// Only a correct answer advances m_currentTest, so a failure keeps the same data for the next
	/// build. For example, after the third success the progress is 3/7, about 0.43.
	/// </summary>
	private void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float progress = (float)m_currentTest / m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Delays the round-finished callback by one second.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Rebuilds from dataArr[m_currentTest]. After a success this is the next round; after a redo
	/// it is the same round.
	/// </summary>
	protected override void NewTest() {
		Destroy(parentGo);
		BuildSectionUI ();
	}

	/// <summary>
	/// A redo is refused mid-animation because StartAnimation still references objects that NewTest
	/// would destroy.
	/// </summary>
	private void RedoCurrentTest() {
		if (m_duringAnimation) {
			return;
		}
		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void InitBarrier() {
	}
}
