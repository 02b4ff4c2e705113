/*
 * Runs a place-value counting game with seven rounds, played in Unity. Each round scatters a
 * random number of coloured petals, which may be ones, whole tens or whole hundreds. The bee shows
 * a single digit, and the player picks the Hundred, Ten or One button to say which unit that digit
 * counts. The choice creates that many grey templates, with 100, 10 or 1 white slots each. Chained
 * iTween callbacks then run the animation in order: MoveBeeToCentre, MoveBee, StartDrawLines,
 * RemoveLines, MovePetal, and then ToColor or MoveParentDown, and finally Finish. The round passes
 * only when the number of petals equals the number of slots. m_duringAnimation blocks input until
 * NewTest rebuilds the scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class BeePetalsManager : SectionManager
{
	/// <summary>
	/// Button objects built fresh by BuildSectionUI on every round. MouseDown and NewTest destroy
	/// them.
	/// </summary>
	GameObject m_hundredButton;
	GameObject m_tenButton;
	GameObject m_oneButton;
	/// <summary>
	/// Bee at the top of the screen that shows the digit. It is created once and reactivated on
	/// later rounds rather than re-instantiated.
	/// </summary>
	GameObject m_bee;
	/// <summary>
	/// Root for everything the round spawns. BuildSectionUI creates a new one each round, and
	/// NewTest destroys it, which tears down the petals, templates and bee text in one call.
	/// </summary>
	GameObject m_petalParent;
	/// <summary>
	/// The chosen button's own "Bee" child, detached before the buttons are destroyed so it can be
	/// animated and then removed by RemoveBee.
	/// </summary>
	GameObject m_moveBee;
	GameObject m_beeText;
	/// <summary>
	/// Tablet only: the button highlighted by a "down" event, waiting for an "up" to commit the
	/// choice or an "exit" to cancel it.
	/// </summary>
	GameObject m_clickObj;
	/// <summary>
	/// White slots in the order SetFlowerColorToAshen appended them. MovePetal pairs slot i with
	/// petal i.
	/// </summary>
	List<GameObject> m_whitePetal = new List<GameObject>();
	/// <summary>
	/// Loose petals of the round. MovePetal and MoveParentDown shrink or clear this list, so what
	/// remains at Finish is the set of leftover petals.
	/// </summary>
	List<GameObject> m_petalObject = new List<GameObject>();
	List<GameObject> m_errorPetalArray = new List<GameObject>();
	List<GameObject> m_composeHundredArray = new List<GameObject>();
	List<GameObject> m_composeTenArray = new List<GameObject>();
	List<GameObject> m_composeOneArray = new List<GameObject>();
	/// <summary>
	/// Refers to the same list as one of the three compose lists, assigned in MoveBeeToCentre,
	/// rather than holding a copy.
	/// </summary>
	List<GameObject> m_lineStartPos = new List<GameObject>();

	int TOTAL_TEST = 7;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Petal count per round, for example 70.
	/// </summary>
	int[] m_randomPetal;
	/// <summary>
	/// Digit shown on the bee per round, for example 7 for 70.
	/// </summary>
	int[] m_randomTipsNum;
	/// <summary>
	/// Colour index 0 to 4, used only when the round's petal count is a single digit.
	/// </summary>
	int[] m_randomColor;
	List<Vector3> m_petalPos = new List<Vector3>();
	List<Vector3> m_petalRotation = new List<Vector3>();
	List<Vector3> m_petalScale = new List<Vector3>();
	VectorLine line;
	List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Reusable two-point buffer for building each bundle line.
	/// </summary>
	Vector2[] linePoints = new Vector2[2] {Vector2.zero, Vector2.zero};
	/// <summary>
	/// While true, Update redraws the bundle lines every frame so they follow the tweening objects.
	/// </summary>
	bool m_isDrawLine;

	GameObject m_hundredButtonPrefab;
	GameObject m_tenButtonPrefab;
	GameObject m_oneButtonPrefab;
	GameObject m_petalPrefab;
	GameObject m_beePrefab;
	GameObject m_flowerBindPrefab;
	GameObject m_flowerPrefab;
	GameObject m_petalLPrefab;
	GameObject m_BKPrefab;

	// Use this for initialization
	void Start()
	{
		// LoadAssetBundle must run before InitGameVariables, because InitGameVariables reads the
		// background sprite from m_BKPrefab.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;

		BuildSectionUI();
	}

	void Update()
	{
		if (p_blocked == false)
		{
			if (m_isDrawLine)
			{
				// Lines are rebuilt each frame because both the templates and the bee text are
				// moving under iTween.
				drawBundleLines(m_lineStartPos, m_beeText);
			}
		}

	}
	protected override void LoadAssetBundle()
	{
		Font tempGameFont = ResourceManager.Instance.defaultChineseFont;

		// The font and its material are set on the prefab assets themselves, so every later
		// instance inherits them. The MeshRenderer material must match the TextMesh font or the
		// glyphs render with the wrong texture.
		m_hundredButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
		m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = tempGameFont;
		m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tempGameFont.material;

		m_tenButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
		m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = tempGameFont;
		m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tempGameFont.material;

		m_oneButtonPrefab = p_assetBundle.LoadAsset<GameObject>("One");
		m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = tempGameFont;
		m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tempGameFont.material;


		//花瓣，小蜜蜂
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Bee");
		m_beePrefab.transform.Find("Text").GetComponent<TextMesh>().font = tempGameFont;
		m_beePrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = tempGameFont.material;

		//花
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_petalLPrefab = p_assetBundle.LoadAsset<GameObject>("PetalL");
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
	}
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomPetal = new int[TOTAL_TEST];
		m_randomTipsNum = new int[TOTAL_TEST];
		m_randomColor = new int[TOTAL_TEST];
		// Level 0 draws kind 0 or 1 only (ones or tens), because Random.Range with ints excludes
		// the upper bound. Higher levels also allow hundreds.
		int randomNum = 0;
		for (int i = 0; i < TOTAL_TEST; i++)
		{
			if (m_currentLevel == 0)
			{
				randomNum = UnityEngine.Random.Range(0, 2);
			}
			else
			{
				randomNum = UnityEngine.Random.Range(0, 3);
			}

			//个位数 随机生成花瓣数
			if (randomNum == 0)
			{
				// Ones give 1 to 9 petals, and the digit equals the count.
				m_randomPetal[i] = UnityEngine.Random.Range(1, 10);
				m_randomTipsNum[i] = m_randomPetal[i];
			}

			//整十数 随机生成花瓣数
			else if (randomNum == 1)
			{
				// Tens give 10 to 90 petals, for example 40 with digit 4.
				m_randomPetal[i] = UnityEngine.Random.Range(1, 10) * 10;
				m_randomTipsNum[i] = m_randomPetal[i] / 10;
			}
			else
			{
				// Hundreds give 100 to 900 petals, for example 300 with digit 3.
				m_randomPetal[i] = UnityEngine.Random.Range(1, 10) * 100;
				m_randomTipsNum[i] = m_randomPetal[i] / 100;
			}
			if (i > 0)
			{
				if (m_randomPetal[i] == m_randomPetal[i - 1])
				{
					i--;
				}
			}
			m_randomColor[i] = UnityEngine.Random.Range(0, 5);
		}
		// Reads the sprite from the background prefab loaded by LoadAssetBundle.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI()
	{

		ChangeiOSConfirmButton(false);
		// Created before InstantiatePetal and MouseDown, both of which parent objects to it.
		m_petalParent = new GameObject("Parent");
		if (!m_bee)
		{

			m_bee = Instantiate(m_beePrefab);
		}
		else
		{
			m_bee.SetActive(true);
		}
		// Resets the reused bee to its home position with the digit visible and the hover and exit
		// poses hidden.
		m_bee.transform.position = new Vector3(0.0f, 4.3f, 0.0f);
		m_bee.transform.Find("Enter").gameObject.SetActive(false);
		m_bee.transform.Find("Exit").gameObject.SetActive(false);
		m_bee.transform.Find("Up").gameObject.SetActive(true);
		m_bee.transform.Find("Text").gameObject.SetActive(true);

		m_bee.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();

		m_hundredButton = Instantiate(m_hundredButtonPrefab);
		m_hundredButton.name = m_hundredButtonPrefab.name;
		m_hundredButton.transform.position = new Vector3(-3.25f, 0.5f, 0.0f);
		m_hundredButton.transform.Find("Line").transform.localScale = new Vector3(1.0f, 0.65f, 0.0f);
		m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0.0f, 0.0f);
		m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_hundredButton.transform.Find("text").localPosition = new Vector3(0f, -3f, 0f);

		GameObject flower;

		// add the bee in the above of the button
		flower = Instantiate(m_beePrefab);
		flower.transform.Find("Enter").gameObject.SetActive(false);
		flower.transform.Find("Up").gameObject.SetActive(false);
		flower.transform.Find("Text").gameObject.SetActive(false);
		flower.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		flower.name = "Bee";
		// Reuses the variable for the button's bee and then for its preview.
		flower.transform.position = new Vector3(m_hundredButton.transform.position.x, 2.5f, 0.0f);
		flower.transform.SetParent(m_hundredButton.transform);

		flower = Instantiate(m_flowerBindPrefab);
		flower.name = "flower";
		flower.transform.SetParent(m_hundredButton.transform);
		flower.transform.localPosition = new Vector3(0f, -1.5f, 0f);
		flower.transform.localScale = new Vector3(0.7f, 0.7f, 0);
		// Collider and mouse handler are removed from the preview so clicks land on the button
		// rather than on the preview.
		Destroy(flower.GetComponent<BoxCollider2D>());
		Destroy(flower.GetComponent<OnMouseAction>());
		// The button's hidden "Branch" template is aligned to the preview's position and scale.
		// MouseDown clones this template, so each clone starts exactly where the preview sits.
		m_hundredButton.transform.Find("Branch").transform.position = flower.transform.position;
		m_hundredButton.transform.Find("Branch").transform.localScale = flower.transform.localScale;
		m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);
		// On level 0 the Hundred button is still built and laid out but hidden. The Ten button's
		// position is computed from it, so the layout does not shift.
		if (m_currentLevel < 1)
		{
			m_hundredButton.SetActive(false);
		}
		m_tenButton = Instantiate(m_tenButtonPrefab);
		m_tenButton.name = m_tenButtonPrefab.name;
		// Places Ten so its edge sits 0.3 right of Hundred's edge: centre distance is half of each
		// width plus 0.3. The widths are read before the renderers are hidden on the next line.
		float x = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
		m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
		m_tenButton.transform.position = new Vector3(x, 0.5f, 0.0f);
		m_tenButton.transform.Find("Line").transform.localScale = new Vector3(1.0f, 0.65f, 0.0f);
		m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0.0f, 0.0f);
		m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_tenButton.transform.Find("text").localPosition = new Vector3(0f, -3f, 0f);

		// add the bee in the above of the button
		flower = Instantiate(m_beePrefab);
		flower.transform.Find("Enter").gameObject.SetActive(false);
		flower.transform.Find("Up").gameObject.SetActive(false);
		flower.transform.Find("Text").gameObject.SetActive(false);
		flower.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		flower.name = "Bee";
		flower.transform.position = new Vector3(m_tenButton.transform.position.x, 2.5f, 0.0f);
		flower.transform.SetParent(m_tenButton.transform);

		flower = Instantiate(m_flowerPrefab);
		flower.name = "flower";
		flower.transform.SetParent(m_tenButton.transform);
		flower.transform.localPosition = new Vector3(0f, -1.5f, 0f);
		flower.transform.localScale = new Vector3(1, 1, 0);
		Destroy(flower.GetComponent<BoxCollider2D>());
		Destroy(flower.GetComponent<OnMouseAction>());
		// Same template alignment as the Hundred button, using the "Flower" template.
		m_tenButton.transform.Find("Flower").transform.position = flower.transform.position;
		m_tenButton.transform.Find("Flower").transform.localScale = flower.transform.localScale;
		m_tenButton.transform.Find("Flower").gameObject.SetActive(false);


		m_oneButton = Instantiate(m_oneButtonPrefab);
		m_oneButton.name = m_oneButtonPrefab.name;
		// Same edge-to-edge spacing of 0.3 between Ten and One.
		x = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
		m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
		m_oneButton.transform.position = new Vector3(x, 0.5f, 0.0f);
		m_oneButton.transform.Find("Line").transform.localScale = new Vector3(1.0f, 0.65f, 0.0f);
		m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0.0f, 0.0f);
		m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_oneButton.transform.Find("text").localPosition = new Vector3(0f, -3f, 0f);
		m_oneButton.GetComponent<SpriteRenderer>().enabled = false;

		// add the bee in the above of the button
		flower = Instantiate(m_beePrefab);
		flower.transform.Find("Enter").gameObject.SetActive(false);
		flower.transform.Find("Up").gameObject.SetActive(false);
		flower.transform.Find("Text").gameObject.SetActive(false);
		flower.transform.Find("Text").GetComponent<TextMesh>().text = m_randomTipsNum[m_currentTest].ToString();
		flower.name = "Bee";
		flower.transform.position = new Vector3(m_oneButton.transform.position.x, 2.5f, 0.0f);
		flower.transform.SetParent(m_oneButton.transform);

		flower = Instantiate(m_petalLPrefab);
		flower.name = "flower";
		flower.transform.SetParent(m_oneButton.transform);
		// The single petal preview sits one petal height lower than the other previews.
		flower.transform.localPosition = new Vector3(0f, -1.5f - flower.GetComponent<Renderer>().bounds.size.y, 0f);
		flower.transform.localScale = new Vector3(1, 1, 0);
		Destroy(flower.GetComponent<BoxCollider2D>());
		Destroy(flower.GetComponent<OnMouseAction>());
		m_oneButton.transform.Find("Petal").transform.position = flower.transform.position;
		m_oneButton.transform.Find("Petal").transform.localScale = flower.transform.localScale;
		m_oneButton.transform.Find("Petal").gameObject.SetActive(false);

		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3(-7.0f, -4.5f, 0);

		// Petals are spawned last, after m_petalParent exists.
		InstantiatePetal(m_randomPetal[m_currentTest]);

	}
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// All input is ignored from the moment a choice is made until NewTest clears the flag.
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);

		if (p_blocked)
		{
			return;
		}

		// Redo restarts the same round. m_currentTest is not advanced.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Status bar buttons are handled by the base class and must not reach the button logic
		// below.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		// Touch uses two steps: "down" highlights a button, replacing any earlier highlight, and
		// "up" commits whatever is still highlighted. Dragging off the highlighted button sends
		// "exit", which cancels it. With a mouse, hover highlights and "down" commits directly.
		if (ResourceManager.Instance.isTablet)
		{
			if (eventString == "down")
			{
				if (m_clickObj != null)
				{
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
				m_clickObj = sender;
				MouseEnter(sender);
				return;
			}
			if (eventString == "exit")
			{
				if (m_clickObj && m_clickObj == sender)
				{
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
			}
			if (eventString == "up")
			{
				if (m_clickObj)
				{
					MouseDown(m_clickObj);
					m_clickObj = null;
				}
			}
		}
		else
		{
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			if (eventString == "down")
			{
				MouseDown(sender);
			}
			if (eventString == "exit")
			{
				MouseExit(sender);
			}
		}

	}

	void MouseDown(GameObject sender)
	{
		// The flag stays set through the whole animation chain. Only NewTest resets it.
		m_duringAnimation = true;
		string tempStr = sender.name;
		// The bee is reparented before the buttons are destroyed below, so it survives them.
		m_moveBee = sender.transform.Find("Bee").gameObject;
		m_moveBee.transform.SetParent(m_petalParent.transform);
		// Creates one grey template per unit of the digit. Indexing with i after Add relies on the
		// compose lists being empty, which NewTest guarantees. For example, Ten with digit 4
		// yields four flowers and 40 white slots.
		for (int i = 0; i < m_randomTipsNum[m_currentTest]; i++)
		{
			if (sender.name == "Hundred")
			{
				// Clones the hidden template child of the Hundred button, so the clone copies its
				// aligned position and scale.
				m_composeHundredArray.Add(Instantiate(m_hundredButton.transform.Find("Branch").gameObject));
				m_composeHundredArray[i].transform.SetParent(m_petalParent.transform);
				m_composeHundredArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeHundredArray[i].SetActive(true);
				m_composeHundredArray[i].name = "Branch";
				SetFlowerColorToAshen(m_composeHundredArray[i]);
			}
			else if (sender.name == "Ten")
			{
				m_composeTenArray.Add(Instantiate(m_tenButton.transform.Find("Flower").gameObject));
				m_composeTenArray[i].transform.SetParent(m_petalParent.transform);
				m_composeTenArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeTenArray[i].transform.localScale = new Vector3(0.6f, 0.6f, 0);
				m_composeTenArray[i].SetActive(true);
				m_composeTenArray[i].name = "Flower";
				SetFlowerColorToAshen(m_composeTenArray[i]);
			}
			else
			{
				m_composeOneArray.Add(Instantiate(m_oneButton.transform.Find("Petal").gameObject));
				m_composeOneArray[i].transform.SetParent(m_petalParent.transform);
				m_composeOneArray[i].transform.position = sender.transform.Find("flower").position;
				m_composeOneArray[i].SetActive(true);
				m_composeOneArray[i].name = "Petal";
				SetFlowerColorToAshen(m_composeOneArray[i]);
			}
		}
		// All three buttons go away regardless of which one was chosen. NewTest rebuilds them.
		Destroy(m_hundredButton);
		Destroy(m_tenButton);
		Destroy(m_oneButton);
		MoveBeeToCentre(tempStr);
	}

	void MouseEnter(GameObject sender)
	{
		// Hides the top bee while the button's own bee shows the digit. MouseExit reverses every
		// step.
		m_bee.SetActive(false);
		sender.GetComponent<SpriteRenderer>().enabled = true;
		sender.transform.Find("flower").Find("Colour").gameObject.SetActive(true);
		Transform temp = sender.transform.Find("Bee");
		temp.Find("Text").gameObject.SetActive(true);
		temp.Find("Enter").gameObject.SetActive(true);
	}

	void MouseExit(GameObject sender)
	{
		m_bee.SetActive(true);
		sender.GetComponent<SpriteRenderer>().enabled = false;
		sender.transform.Find("flower").Find("Colour").gameObject.SetActive(false);
		Transform temp = sender.transform.Find("Bee");
		temp.Find("Text").gameObject.SetActive(false);
		temp.Find("Enter").gameObject.SetActive(false);
	}

	protected override void NewTest()
	{

		// Destroying the root removes the petals, templates and bee text. The lists below still
		// hold references to those destroyed objects, so they are cleared here.
		Destroy(m_petalParent);
		m_whitePetal.Clear();
		m_petalObject.Clear();
		m_errorPetalArray.Clear();
		m_composeHundredArray.Clear();
		m_composeTenArray.Clear();
		m_composeOneArray.Clear();
		m_lineStartPos.Clear();
		m_petalPos.Clear();
		m_petalRotation.Clear();
		m_petalScale.Clear();

		// The button checks cover a redo pressed before any choice was made, when the buttons
		// still exist.
		if (m_oneButton)
		{
			Destroy(m_oneButton);
		}
		if (m_tenButton)
		{
			Destroy(m_tenButton);
		}
		if (m_hundredButton)
		{
			Destroy(m_hundredButton);
		}
		BuildSectionUI();
		m_duringAnimation = false;

	}

	// handle all of the aspects of redoing the test if there's a mistake
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		// The round index is unchanged, so NewTest rebuilds the same petal count.
		NewTest();
	}

	void UpdatePlayerOnFailure()
	{
		// On failure the beacon points at the problem. If leftover petals remain, it points at the
		// one furthest left. If there are none (the too-few case, after MoveParentDown cleared the
		// list), it points at the first template's x at height 0.
		if (m_petalObject.Count > 0)
		{

			Vector3 temp = m_petalObject[0].transform.position;
			for (int i = 1; i < m_petalObject.Count; i++)//遍历
			{

				if (m_petalObject[i].transform.position.x < temp.x)
				{
					temp = m_petalObject[i].transform.position;
				}
			}
			p_beaconMiddle.transform.position = temp;
		}
		else
		{
			p_beaconMiddle.transform.position = new Vector3(m_lineStartPos[0].transform.position.x, 0, 0);
		}
		base.UpdatePlayerOnFailure();
	}
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress fraction, for example 3/7, about 0.43, after the third correct round.
			float num = (float)m_currentTest / (float)TOTAL_TEST;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(num);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	void InstantiatePetal(int petalNum)
	{
		// Keeps the total to choose the colour scheme and layout, while the loop index counts up.
		int langeOne = petalNum;
		GameObject tempGap;
		// Position within the current block of 100, reset at 100. Every hundred petals therefore
		// reuse the same colours and rows, stacked on top of each other.
		int j = 0;
		for (int i = 0; i < petalNum; i++)
		{
			tempGap = Instantiate(m_petalPrefab);
			var temp1 = tempGap.transform.Find("Yellow").GetComponent<SpriteRenderer>();
			// Each colour child is raised one sorting step, then all are hidden so exactly one can
			// be turned on below.
			temp1.sortingOrder = temp1.sortingOrder + 1;
			var temp2 = tempGap.transform.Find("Blue").GetComponent<SpriteRenderer>();
			temp2.sortingOrder = temp2.sortingOrder + 1;
			var temp3 = tempGap.transform.Find("Orange").GetComponent<SpriteRenderer>();
			temp3.sortingOrder = temp3.sortingOrder + 1;
			var temp4 = tempGap.transform.Find("Pink").GetComponent<SpriteRenderer>();
			temp4.sortingOrder = temp4.sortingOrder + 1;
			var temp5 = tempGap.transform.Find("Red").GetComponent<SpriteRenderer>();
			temp5.sortingOrder = temp5.sortingOrder + 1;
			var temp6 = tempGap.transform.Find("Purple").GetComponent<SpriteRenderer>();
			temp6.sortingOrder = temp6.sortingOrder + 1;
			var temp7 = tempGap.transform.Find("Gray").GetComponent<SpriteRenderer>();
			temp7.sortingOrder = temp7.sortingOrder + 1;
			var temp8 = tempGap.transform.Find("White").GetComponent<SpriteRenderer>();
			temp8.sortingOrder = temp8.sortingOrder + 1;
			tempGap.transform.Find("Yellow").gameObject.SetActive(false);
			tempGap.transform.Find("Blue").gameObject.SetActive(false);
			tempGap.transform.Find("Orange").gameObject.SetActive(false);
			tempGap.transform.Find("Pink").gameObject.SetActive(false);
			tempGap.transform.Find("Red").gameObject.SetActive(false);
			tempGap.transform.Find("Purple").gameObject.SetActive(false);
			tempGap.transform.Find("Gray").gameObject.SetActive(false);
			tempGap.transform.Find("White").gameObject.SetActive(false);
			if (j == 100)
			{
				j = 0;
			}
			if (langeOne < 10)
			{
				// Single-digit rounds use one colour for all petals, picked from five of the eight
				// children.
				switch (m_randomColor[m_currentTest])
				{
					case 0:
						tempGap.transform.Find("Yellow").gameObject.SetActive(true);
						break;
					case 1:
						tempGap.transform.Find("Blue").gameObject.SetActive(true);
						break;
					case 2:
						tempGap.transform.Find("Orange").gameObject.SetActive(true);
						break;
					case 3:
						tempGap.transform.Find("Pink").gameObject.SetActive(true);
						break;
					case 4:
						tempGap.transform.Find("Purple").gameObject.SetActive(true);
						break;
				}
			}
			else
			{
				// From 10 petals up, each run of ten consecutive petals shares a colour: pink,
				// orange, yellow, blue, purple, and then the same cycle again from j = 50. For
				// example, petals 0 to 9 are pink and 10 to 19 are orange.
				if (j < 10 || (j >= 50 && j < 60))
				{
					tempGap.transform.Find("Pink").gameObject.SetActive(true);
				}
				else if (j < 20 || (j >= 60 && j < 70))
				{
					tempGap.transform.Find("Orange").gameObject.SetActive(true);
				}
				else if (j < 30 || (j >= 70 && j < 80))
				{
					tempGap.transform.Find("Yellow").gameObject.SetActive(true);
				}
				else if (j < 40 || (j >= 80 && j < 90))
				{
					tempGap.transform.Find("Blue").gameObject.SetActive(true);
				}
				else
				{
					tempGap.transform.Find("Purple").gameObject.SetActive(true);
				}
			}
			// j is incremented before the layout checks below, so during placement it runs from 1
			// to 100.
			j++;
			tempGap.name = i.ToString();
			tempGap.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0f, 360.0f));
			tempGap.transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);
			if (langeOne > 100)
			{
				tempGap.transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);
			}
			// The first petal always sits at the centre, at (0, -5).
			if (i == 0)
			{
				tempGap.transform.position = new Vector3(0, -5f, 0);
			}
			else
			{
				if (langeOne < 10)
				{
					// Up to 9 petals form three narrowing rows. Indices 1 to 4 go in the lowest
					// and widest row, 5 to 7 in the middle row, and 8 at the top. The zero-width
					// random Y adds nothing.
					if (i < 5)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-0.9f, 0.9f), -5.5f + UnityEngine.Random.Range(0.0f, 0.0f), 0);
					}
					else if (i < 8)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-0.6f, 0.6f), -5.3f + UnityEngine.Random.Range(0.0f, 0.0f), 0);
					}
					else
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), -5.1f + UnityEngine.Random.Range(0.0f, 0.0f), 0);
					}
				}
				else if (langeOne < 100)
				{
					// Tens are piled in a mound of rows that rise and narrow as j grows: j 1 to 29
					// go in the bottom row, up to 55 in the next, and so on. For 90 petals the
					// last one, with j = 90, lands in the -4.5 row.
					if (j < 30)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-2f, 2.0f), -5.5f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else if (j < 55)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-1.75f, 1.75f), -5.3f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else if (j < 75)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), -5.1f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else if (j < 90)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-1.25f, 1.25f), -4.8f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else if (j < 95)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), -4.5f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-0.75f, 0.75f), -4.2f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
				}
				else
				{
					// Hundreds use the same row thresholds with about twice the width, so each
					// hundred spreads across a wider base.
					if (j < 30)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-4f, 4.0f), -5.5f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else if (j < 55)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-3.5f, 3.5f), -5.3f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else if (j < 75)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-3f, 3f), -5.1f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else if (j < 90)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), -4.8f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else if (j < 95)
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-2.0f, 2.0f), -4.5f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
					else
					{
						tempGap.transform.position = new Vector3(UnityEngine.Random.Range(-1.7f, 1.7f), -4.2f + UnityEngine.Random.Range(-0.2f, 0.2f), 0);
					}
				}

			}
			m_petalObject.Add(tempGap);
			// Records the spawn transform of each petal alongside it, index for index.
			m_petalPos.Add(tempGap.transform.position);
			m_petalRotation.Add(tempGap.transform.eulerAngles);
			m_petalScale.Add(tempGap.transform.localScale);
			// Parenting after placement keeps the world transform already set.
			tempGap.transform.SetParent(m_petalParent.transform);
		}
	}
	void SetFlowerColorToAshen(GameObject temp)
	{
		// Greys a template and appends its white slots to m_whitePetal in child order: 1 slot for
		// "Petal", 10 for "Flower", 100 for "Branch" and 1000 for "FlowerNursery". For example,
		// digit 3 with Hundred gives 300 slots.
		switch (temp.name)
		{
			case "Petal":
				temp.transform.Find("White").gameObject.SetActive(true);
				m_whitePetal.Add(temp.transform.Find("White").gameObject);
				break;
			case "Flower":
				temp.transform.Find("Yellow").gameObject.SetActive(false);
				for (int i = 0; i < 10; i++)
				{
					// Flower children are named "1" to "10". Each is given the white petal sprite
					// from the petal prefab.
					temp.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
					m_whitePetal.Add(temp.transform.Find((i + 1).ToString()).gameObject);
				}
				break;
			case "Branch":
				temp.transform.Find("GrayBranch").gameObject.SetActive(true);
				temp.transform.Find("GreenBranch").gameObject.SetActive(false);
				for (int i = 0; i < 10; i++)
				{
					// Branch children are "Flower1" to "Flower10", each with petals "1" to "10".
					// Its yellow centre is hidden until ToColor restores it.
					temp.transform.Find("Flower" + (i + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
					for (int j = 0; j < 10; j++)
					{
						temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
						m_whitePetal.Add(temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).gameObject);
					}
				}
				break;

			case "FlowerNursery":
				temp.transform.Find("White").gameObject.SetActive(true);
				temp.transform.Find("Green").gameObject.SetActive(false);
				for (int k = 0; k < 10; k++)
				{
					temp.transform.Find("Branch" + (k + 1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
					temp.transform.Find("Branch" + (k + 1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
					for (int i = 0; i < 10; i++)
					{
						temp.transform.Find("Branch" + (k + 1).ToString()).Find("Flower" + (i + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
						for (int j = 0; j < 10; j++)
						{
							temp.transform.Find("Branch" + (k + 1).ToString()).Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
							m_whitePetal.Add(temp.transform.Find("Branch" + (k + 1).ToString()).Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).gameObject);
						}
					}
				}
				break;
			default:
				// Other names only get their own sprite swapped to white and add no slot.
				temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				break;
		}
	}

	void MoveBeeToCentre(string str)
	{
		if (str == "Hundred")
		{
			// Ones tween over 0.6 seconds and the other choices over 0.3 seconds. Each branch
			// slides the bee and its templates to x = 0.
			m_lineStartPos = m_composeHundredArray;
			iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			for (int i = 0; i < m_composeHundredArray.Count; i++)
			{
				iTween.MoveTo(m_composeHundredArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			}

			// A tween on this object with only a time and an oncomplete serves as a timer. It
			// calls MoveBee after 0.5 seconds, once the slide has finished.
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveBee", "onCompleteTarget", this.gameObject));
		}
		else if (str == "Ten")
		{
			m_lineStartPos = m_composeTenArray;
			iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			for (int i = 0; i < m_composeTenArray.Count; i++)
			{
				iTween.MoveTo(m_composeTenArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.3f));
			}

			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveBee", "onCompleteTarget", this.gameObject));
		}
		else
		{
			m_lineStartPos = m_composeOneArray;
			iTween.MoveTo(m_moveBee, iTween.Hash("x", 0, "easeType", "linear", "time", 0.6f));
			for (int i = 0; i < m_composeOneArray.Count; i++)
			{
				iTween.MoveTo(m_composeOneArray[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.6f));
			}

			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.8f, "oncomplete", "MoveBee", "onCompleteTarget", this.gameObject));
		}
	}
	void MoveBee()
	{
		// The text is detached so it stays put as the line target while the bee itself carries on
		// moving.
		m_beeText = m_moveBee.transform.Find("Text").gameObject;
		m_beeText.transform.SetParent(m_petalParent.transform);
		// Drops the bee to the text's height, then calls StartDrawLines.
		iTween.MoveTo(m_moveBee, iTween.Hash("y", m_beeText.transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "StartDrawLines", "onCompleteTarget", this.gameObject));
	}
	void StartDrawLines()
	{
		m_beeText.GetComponent<TextMesh>().color = new Color32(0x07, 0x78, 0xE5, 0xFF);
		// The bee flies 2 units above the text and is destroyed by RemoveBee. Line drawing starts
		// at the same time.
		BeeMoveUp();
		m_isDrawLine = true;
		float scaleY = 0f;
		// Hundreds are halved in size so up to nine branches fit on screen.
		if (m_lineStartPos[0].name == "Branch")
		{
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				iTween.ScaleTo(m_lineStartPos[i], iTween.Hash(new object[] { "x", 0.5f, "y", 0.5f, "easeType", "linear", "time", 0.8f }));
			}
		}
		// Lays the templates out on a grid with columns at x = -3.5, 0 and 3.5 and rows 2.5 apart.
		// For example, with 5 templates, 0 to 2 go at y = 1.5 and 3 and 4 at x = -1.75 and 1.75
		// with y = -1. The digit is always 1 to 9, so the default case is not reached from
		// MouseDown.
		switch (m_lineStartPos.Count)
		{
			case 1:
				iTween.MoveTo(m_lineStartPos[0], iTween.Hash("x", 0, "y", -1.0f, "easeType", "linear", "time", 0.8f));
				break;
			case 2:
				iTween.MoveTo(m_lineStartPos[0], iTween.Hash("x", 1.75f, "y", -0.5f, "easeType", "linear", "time", 0.8f));
				iTween.MoveTo(m_lineStartPos[1], iTween.Hash("x", -1.75f, "y", -0.5f, "easeType", "linear", "time", 0.8f));
				break;
			case 3:
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", -0.5f, "easeType", "linear", "time", 0.8f));
				}
				break;
			case 4:
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -1.75f + (i % 2) * 3.5f, "y", 1.5f - (i / 2) * 2.5f, "easeType", "linear", "time", 0.8f));
				}
				break;
			case 5:
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					if (i < 3)
					{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", 1.5f - (i / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
					}
					else
					{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -1.75f + (i % 3) * 3.5f, "y", 1.5f - (i / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
					}
				}
				break;
			case 6:
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", 1.5f - (i / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
				}
				break;
			case 7:
				// With three rows, single petals start lower than flowers or branches, which are
				// taller.
				if (m_lineStartPos[0].name == "Petal")
				{
					scaleY = 2.0f;
				}
				else
				{
					scaleY = 3.0f;
				}
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					if (i < 6)
					{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", scaleY - (i / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
					}
					else
					{
						// The seventh template is centred on its own third row.
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", 0, "y", scaleY - (i / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
					}
				}
				break;
			case 8:
				if (m_lineStartPos[0].name == "Petal")
				{
					scaleY = 1.5f;
				}
				else
				{
					scaleY = 2.5f;
				}
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					if (i < 6)
					{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", scaleY - (i / 3) * 2.5, "easeType", "linear", "time", 0.8f));
					}
					else
					{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -1.75f + (i % 3) * 3.5f, "y", scaleY - (i / 3) * 2.5, "easeType", "linear", "time", 0.8f));
					}
				}
				break;
			case 9:
				if (m_lineStartPos[0].name == "Petal")
				{
					scaleY = 2.0f;
				}
				else
				{
					scaleY = 3.0f;
				}
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", -3.5f + (i % 3) * 3.5f, "y", scaleY - (i / 3) * 2.5f, "easeType", "linear", "time", 0.8f));
				}
				break;
			default:
				Debug.LogError("m_lineStartPos长度错误");
				break;
		}
		// Timer that calls RemoveLines once the 0.8-second layout tweens have finished.
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.8f, "oncomplete", "RemoveLines", "onCompleteTarget", this.gameObject));
	}

	void RemoveLines()
	{
		// Drawing stops first so Update does not recreate lines after they are destroyed.
		m_isDrawLine = false;
		VectorLine.Destroy(ListLines);
		Destroy(m_beeText);
		ListLines.Clear();
		// Runs as a coroutine because it yields between batches of tweens.
		StartCoroutine(MovePetal());
	}
	void BeeMoveUp()
	{
		iTween.MoveTo(m_moveBee, iTween.Hash("y", m_beeText.transform.position.y + 2f, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveBee", "onCompleteTarget", this.gameObject));
	}
	void RemoveBee()
	{
		Destroy(m_moveBee);
	}

	IEnumerator MovePetal()
	{
		// Equal counts mean the chosen unit matches. Each petal tweens to its slot's world scale,
		// rotation and position. For example, 30 petals with Ten and digit 3 fill 30 slots.
		if (m_petalObject.Count == m_whitePetal.Count)
		{
			for (int i = 0; i < m_whitePetal.Count; i++)
			{
				iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
				iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
				// Pauses briefly after every tenth petal, so a few hundred tweens start in batches
				// rather than all in one frame.
				if (i % 10 == 0)
				{
					yield return new WaitForSeconds(0.01f);
				}
				if (i + 1 == m_whitePetal.Count)
				{
					// Once the last petal is started, a 0.5-second timer calls ToColor.
					iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ToColor", "onCompleteTarget", this.gameObject));
				}
			}
		}
		else if (m_petalObject.Count > m_whitePetal.Count)
		{
			int temp = m_petalObject.Count;
			for (int i = 0; i < temp; i++)
			{
				if (i < m_whitePetal.Count)
				{
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					if (i % 10 == 0)
					{
						yield return new WaitForSeconds(0.01f);
					}
				}
			}
			for (int i = 0; i < temp; i++)
			{
				if (i < m_whitePetal.Count)
				{
					// Removes the front element once per filled slot. That drops exactly the
					// petals that were placed, leaving only the leftovers for
					// UpdatePlayerOnFailure.
					m_petalObject.Remove(m_petalObject[0]);
				}
			}
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect = false;
			Finish();

		}
		else
		{
			// Fewer petals than slots: every petal is placed, and the empty slots are gathered to
			// flicker. For example, 4 petals with Ten and digit 4 leave 36 of 40 slots empty.
			List<GameObject> flickerObject = new List<GameObject>();
			for (int i = 0; i < m_whitePetal.Count; i++)
			{
				if (i < m_petalObject.Count)
				{
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.lossyScale.x, "y", m_whitePetal[i].transform.lossyScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", m_whitePetal[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", m_whitePetal[i].transform.position.x, "y", m_whitePetal[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					if (i % 10 == 0)
					{
						yield return new WaitForSeconds(0.01f);
					}
				}
				else
				{
					flickerObject.Add(m_whitePetal[i]);
				}
			}
			yield return new WaitForSeconds(0.6f);
			for (int i = 0; i < m_petalObject.Count; i++)
			{
				// Waits for the 0.6-second wait to pass so the 0.5-second tweens have finished.
				// The petals are then parented to their slots. Each was already scaled to its
				// slot's world scale, so a local scale of 1 keeps its size.
				m_petalObject[i].transform.SetParent(m_whitePetal[i].transform);
				m_petalObject[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}

			// Four red and white cycles of 0.4 seconds each, 1.6 seconds in total.
			int flickerNum = 4;
			while (flickerNum > 0)
			{
				flickerNum--;
				for (int i = 0; i < flickerObject.Count; i++)
				{
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds(0.2f);

				for (int i = 0; i < flickerObject.Count; i++)
				{
					flickerObject[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				}
				yield return new WaitForSeconds(0.2f);
			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveParentDown", "onCompleteTarget", this.gameObject));

		}
	}
	void MoveParentDown()
	{

		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			// The templates sink toward the bottom before the failure result is shown.
			iTween.MoveTo(m_lineStartPos[i], iTween.Hash("y", -4.75f, "easeType", "linear", "time", 0.5f));
		}
		m_currentTestIsCorrect = false;
		// Clearing the petals makes UpdatePlayerOnFailure use the first template for the beacon.
		m_petalObject.Clear();
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.8f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}
	void ToColor()
	{
		// Restores colour to the filled templates: the yellow centre for a flower, and the green
		// stem plus ten yellow centres for a branch. Single petals need nothing, because each
		// filled slot already holds a coloured petal.
		switch (m_lineStartPos[0].name)
		{
			case "Petal":
				break;
			case "Flower":
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					m_lineStartPos[i].transform.Find("Yellow").gameObject.SetActive(true);
				}
				break;
			case "Branch":
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					m_lineStartPos[i].transform.Find("GrayBranch").gameObject.SetActive(false);
					m_lineStartPos[i].transform.Find("GreenBranch").gameObject.SetActive(true);
					for (int j = 0; j < 10; j++)
					{
						m_lineStartPos[i].transform.Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(true);
					}
				}
				break;
			default:
				m_lineStartPos[0].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				break;

		}
		// Only this path marks the round correct before Finish runs.
		m_currentTestIsCorrect = true;
		m_petalObject.Clear();
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}
	void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
	{
		// Every call rebuilds all lines from scratch, one per template, each ending 0.4 below the
		// bee text.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		float scaleY = 0f;
		// Single petals take their start point one white-petal height higher. Other templates
		// start at their own position.
		if (tempStart[0].name == "Petal")
		{
			scaleY = tempStart[0].transform.Find("White").GetComponent<Renderer>().bounds.size.y;
		}
		for (int i = 0; i < tempStart.Count; i++)
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y + scaleY);
			linePoints[1] = new Vector2(tempEnd.transform.position.x, tempEnd.transform.position.y - 0.4f);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(0x07, 0x78, 0xE5, 0xFF));
			line.Draw();
			ListLines.Add(line);
		}
		// The check on the sorting order makes this switch to world space with order 7 happen only
		// once, after the VectorCanvas exists.
		if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
		{
			GameObject.Find("VectorCanvas").GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder = 7;
		}
	}
}
