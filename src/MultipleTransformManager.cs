/*
 * Runs a puzzle where a start sprite named Shape_Color moves right through two machines (levels 0
 * and 1) or three (level 2), each applying the card the player dropped into it. BuildSectionUI
 * lays out the machines, the start and finish sprites and one row of four cards per machine;
 * OtherOptionDone or ThreeGameObjectDone then fills the decoys and snapshots the layout. Picks
 * pass through MouseActions, MouseDown and WaitForTime, which either reveals the next row or sets
 * _isMove, and Update then runs MoveAndChange each frame until Finish scores the answer. A redo
 * rebuilds the same puzzle from the snapshot through RestoreSence.
 */
using UnityEngine;
using System.Collections;

public class MultipleTransformManager : SectionManager
{

	/// <summary>
	/// Private fileds
	/// </summary>
	private bool _isReplay;
	/// <summary>
	/// When true, MoveAndChange advances the start object every frame. WaitForTime sets it once the
	/// last machine has its card; a mismatch at a machine, a wrong judgement or reaching the finish
	/// clears it.
	/// </summary>
	private bool _isMove;
	private string _leftOption;
	private string _rightOption;
	/// <summary>
	/// Names of the correct card for machines 1 and 2, each one of "Color", "Shape", "Small" or
	/// "Big". BuildSectionUI uses them to pick _correctGo1 and _correctGo2 and to derive the finish
	/// sprite and scale.
	/// </summary>
	private string _typeName1;
	private string _typeName2;
	/// <summary>
	/// Card the player placed in machine 1. MoveAndChange reads its name to choose the
	/// transformation, and JudgeTrueOrFalse compares the object reference itself against
	/// _correctGo1.
	/// </summary>
	private GameObject _selectOption1;
	private GameObject _selectOption2;
	private Vector3 _originalScale;
	/// <summary>
	/// Cards 1 to 4 form the row for machine 1 and cards 5 to 8 the row for machine 2. Each row is
	/// created in the fixed name order Color, Shape, Big, Small, and the snapshot and RestoreSence
	/// depend on that order.
	/// </summary>
	private GameObject _optionGo1;
	private GameObject _optionGo2;
	private GameObject _optionGo3;
	private GameObject _optionGo4;
	private GameObject _optionGo5;
	private GameObject _optionGo6;
	private GameObject _optionGo7;
	private GameObject _optionGo8;
	private GameObject _machineGo1;
	private GameObject _machineGo2;
	private GameObject _startGo;
	private GameObject _finishGo;
	/// <summary>
	/// Third-machine counterparts of _isChange and _isJudge, used only on level 2.
	/// </summary>
	private bool _isChange3;
	private bool _isJudge3;
	/// <summary>
	/// On level 2, the machine (1, 2 or 3) that the next clicked card goes into. MouseDown advances
	/// it and wraps 3 back to 1, and WaitForTime reads the advanced value to tell which machine was
	/// just filled.
	/// </summary>
	private int _selectNum;
	private string _typeName3;
	private GameObject _selectOption3;
	private GameObject _optionGo9;
	private GameObject _optionGo10;
	private GameObject _optionGo11;
	private GameObject _optionGo12;
	private GameObject _machineGo3;


	/// <summary>
	/// On levels 0 and 1, true means the next clicked card goes into machine 1. MouseDown flips it
	/// after each pick, so it is true again after the second pick, which is how WaitForTime knows
	/// to start the run.
	/// </summary>
	private bool _isOneDown = true;
	/// <summary>
	/// One-shot guards: _isChange lets machine 1 transform the start object only once per run, and
	/// _isJudge lets it check its input only once. The "2" variants do the same for machine 2.
	/// Without them the change would repeat on every frame while the start object is past the
	/// trigger point.
	/// </summary>
	private bool _isChange = true;
	private bool _isChange2 = true;
	private bool _isJudge = true;
	private bool _isJudge2 = true;
	/// <summary>
	/// Count of tests solved correctly; Finish divides it by _maxTest to get the status bar
	/// fraction.
	/// </summary>
	private int _currentTest = 0;
	private bool _currentTestIsCorrect;
	/// <summary>
	/// Blocks MouseActions and RedoCurrentTest while true. WaitForTime sets it during the card
	/// tween and the failure sequence, and MoveAndChange keeps setting it while the start object
	/// moves.
	/// </summary>
	private bool m_duringAnimation = false;
	private int _currentLevel;
	/// <summary>
	/// Object last highlighted. On tablets, a release or an exit only counts when it happens on
	/// this same object.
	/// </summary>
	private GameObject m_obj = null;
	private int[] m_upOrDown;
	private Vector2[] m_playerPos;
	private System.Collections.Generic.List<GameObject> _optionList3 = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Four card slot positions along y = -4.5. BuildSectionUI appends the slots, so the list must
	/// be empty before each build; NewTest ensures this by replacing the list.
	/// </summary>
	private System.Collections.Generic.List<Vector3> _rectList = new System.Collections.Generic.List<Vector3> ();
	private System.Collections.Generic.List<GameObject> _optionList1 = new System.Collections.Generic.List<GameObject>();
	private System.Collections.Generic.List<GameObject> _optionList2 = new System.Collections.Generic.List<GameObject>();
	private System.Collections.Generic.List<string> _numOfTypeList = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Receives the slots in random draw order during the shuffles in BuildSectionUI.
	/// </summary>
	private System.Collections.Generic.List<Vector3> _randomRectList = new System.Collections.Generic.List<Vector3>();
	private System.Collections.Generic.List<GameObject> _iOSEnterOrDownEffectList = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Snapshot of every card's position in list order, row after row at four entries per row, read
	/// by RestoreSence. NewTest clears it only on the non-replay path.
	/// </summary>
	private System.Collections.Generic.List<Vector3> _allOptionRectList = new System.Collections.Generic.List<Vector3>();
	/// <summary>
	/// Snapshot of the left and right sprite names of each row's Color and Shape cards, four names
	/// per row. RestoreSence replays them in the same order.
	/// </summary>
	private System.Collections.Generic.List<string> _allLeftAndRightStrList = new System.Collections.Generic.List<string>();
	private System.Collections.Generic.List<string> _allOptionTagList = new System.Collections.Generic.List<string>();
	

	/// <summary>
	/// Sprite names combine entries of these two arrays as Shape_Color, for example "Circle_Red".
	/// MoveAndChange splits on '_' and expects the shape first and the colour second.
	/// </summary>
	private string[] colorStringArray = new string[] { "Yellow", "Green", "Blue", "Red" };
	private string[] shapeStringArray = new string[]{ "Circle", "Triangle", "Square" };
	/// <summary>
	/// Level 2 shuffles this array in place. BuildSectionUI and RestoreSence therefore restore the
	/// order Color, Shape, Small, Big before each use, because levels 0 and 1 index it assuming
	/// that order.
	/// </summary>
	private string[] optionTypeNameArray = new string[]{ "Color", "Shape", "Small", "Big" };
	private GameObject _BigChangeSmallOptionPrefab;
	private GameObject _SmallChangeBigOptionPrefab;
	private GameObject _ColorOrShapeOptionPrefab;
	private GameObject _MachinePrefab;
	private GameObject _StartOrFinishPrefab;
	private GameObject m_confirmedResult = null;
	
	/// <summary>
	/// Number of correct tests that fills the status bar.
	/// </summary>
	private int _maxTest = 7;
	/// <summary>
	/// Snapshot of the start and finish objects' sprite name, position and scale. It is taken at
	/// the end of a build and reapplied by RestoreSence on a redo.
	/// </summary>
	private string _startSpriteName;
	private Vector3 _startPosition;
	private Vector3 _startScale;
	private string _finalSpriteName;
	private Vector3 _finalPosition;
	private Vector3 _finalScale;
	/// <summary>
	/// The correct card object for each machine. JudgeTrueOrFalse compares by reference, so
	/// RestoreSence must reassign these fields to the newly created cards.
	/// </summary>
	private GameObject _correctGo1;
	private GameObject _correctGo2;
	private GameObject _correctGo3;
	/// <summary>
	/// Index (0 to 3) of the correct card within its row's list. The build records it so
	/// RestoreSence can tell which recreated card is correct.
	/// </summary>
	private int corNum1;
	private int corNum2;
	private int corNum3;


    #region Unity lifecircle
	/// <summary>
	/// Order matters here: the prefabs must be loaded and _currentLevel read before BuildSectionUI
	/// instantiates objects and branches on the level.
	/// </summary>
	void Start(){
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update()
	{
		// Movement and the per-machine checks run only while the base class leaves the section
		// unblocked.
		if(!p_blocked)
		{
			MoveAndChange();
		}
	}
	#endregion

    #region Init
	/// <summary>
	/// Scenes的配置文件集合
	/// </summary>
	override protected void LoadAssetBundle()
	{
		// Loads the prefabs from the section's bundle by asset name. BuildSectionUI and
		// RestoreSence instantiate from these fields, so a renamed asset leaves a field null.
		this._BigChangeSmallOptionPrefab = p_assetBundle.LoadAsset<GameObject>("BigChangeSmallOptionPrefab");
		this._SmallChangeBigOptionPrefab = p_assetBundle.LoadAsset<GameObject>("SmallChangeBigOptionPrefab");
		this._ColorOrShapeOptionPrefab = p_assetBundle.LoadAsset<GameObject>("ColorOrShapeOptionPrefab");
		this._MachinePrefab = p_assetBundle.LoadAsset<GameObject>("MachinePrefab");
		this._StartOrFinishPrefab = p_assetBundle.LoadAsset<GameObject>("StartOrFinishPrefab");

	}

	/// <summary>
	/// Inits the game variables.
	/// 设置该场景中会用到的变量的初始值
	/// </summary>
	override protected void InitGameVariables()
	{
		// Levels 0 and 1 build two machines and level 2 builds three; any other value builds
		// neither branch.
		_currentLevel = GameController.Instance.currentLevel;
	}

	/// <summary>
	/// Inits difference fonts in the different languages
	/// </summary>
	void InitAllfont(){
	}
	#endregion


    #region BuildSectionUI

	protected override void BuildSectionUI()
	{
		// Sets up a fresh random puzzle. NewTest calls it again for each new test after clearing
		// the lists.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Bg2&&4");
		m_duringAnimation = false;
		ChangeiOSConfirmButton (false);

		this.p_beaconLeft.transform.position = new Vector3 (-12f, 0, 0);
		this.p_beaconMiddle.transform.position = new Vector2 (0, 0);

		this.p_player.transform.position = new Vector2 (-9f, -3.8f);
		// Undoes any in-place shuffle left by a previous level-2 build.
		optionTypeNameArray[0] = "Color";
		optionTypeNameArray[1] = "Shape";
		optionTypeNameArray[2] = "Small";
		optionTypeNameArray[3] = "Big";
		
		// Re-arms the one-shot flags so each machine transforms and checks once in the coming run.
		_isMove = false;
		_isChange = true;
		_isChange2 = true;
		_isJudge = true;
		_isJudge2 = true;

		this._originalScale = new Vector3 (0.8f, 0.8f, 0.8f);

		this._machineGo1 = Instantiate(_MachinePrefab);
		_machineGo1.name="Machine1";
		this._machineGo1.transform.localScale=this._originalScale;
		
		this._machineGo2 = Instantiate(_MachinePrefab);
		_machineGo2.name="Machine2";
		this._machineGo2.transform.localScale=this._originalScale;

		// Slot spacing comes from the width w of the machine's Option sprite. The gap is d = (8 -
		// 2w) / 2.5, and the slots sit at x = (i - 1.5) * (w + d) for i = 0..3, centred on 0. For
		// example, w = 1.6 gives d = 1.92, a step of 3.52, and slots at -5.28, -1.76, 1.76 and
		// 5.28.
		Vector3 optionSize = _machineGo1.transform.Find ("Option").GetComponent<Renderer> ().bounds.size;
		float optionDistance = (8 - optionSize.x * 2) / 2.5f;
		for(int i=0;i<4;i++)
		{
			this._rectList.Add(new Vector3(((float)i-1.5f)*(optionSize.x+optionDistance),-4.5f,0));
		}


		this._startGo = Instantiate(_StartOrFinishPrefab);
		_startGo.name = "Start";
		// Picks a random start colour (index 0..3) and shape (index 0..2); the sprite is then
		// looked up as Shape_Color.
		string startColorName = colorStringArray[Random.Range(0, 4)];
		string startShapeName = shapeStringArray[Random.Range(0, 3)];
		_startGo.transform.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(startShapeName+"_"+startColorName);
		_startGo.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
		// Adding half the rendered height rests the sprite's bottom on y = -0.87. The same formula
		// is reapplied whenever the scale changes.
		_startGo.transform.localPosition = new Vector3(-7f, -0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);

		// Levels 0 and 1: two machines, a row of four cards for each, and two correct cards.
		if (_currentLevel == 0 || _currentLevel == 1) {
			this._machineGo1.transform.localPosition = new Vector3 (-4.2f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);
			this._machineGo2.transform.localPosition = new Vector3 (1.2f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);


			// Draws the four slots without replacement. Each pass picks a random index among the i
			// slots left, so _rectList ends empty and _randomRectList holds a random order. Remove
			// deletes the first equal vector, which is the drawn one because all slots differ.
			for (int i = 4; i > 0; i--) {
				int ranNum = Random.Range (0, i);
				this._randomRectList.Add (this._rectList [ranNum]);
				this._rectList.Remove (this._rectList [ranNum]);
			}

			// Row 1 cards take the shuffled slots in the fixed order Color, Shape, Big, Small.
			this._optionGo1 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo1.name = "Color";
			this._optionGo1.transform.localPosition = _randomRectList [0];
			this._optionGo1.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo1);


			this._optionGo2 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo2.name = "Shape";
			this._optionGo2.transform.localPosition = _randomRectList [1];
			this._optionGo2.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo2);

			this._optionGo3 = Instantiate (_SmallChangeBigOptionPrefab);
			_optionGo3.name = "Big";
			this._optionGo3.transform.localPosition = _randomRectList [2];
			this._optionGo3.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo3);

			this._optionGo4 = Instantiate (_BigChangeSmallOptionPrefab);
			_optionGo4.name = "Small";
			this._optionGo4.transform.localPosition = _randomRectList [3];
			this._optionGo4.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo4);

			// A second draw moves the slots back into _rectList in a new random order for row 2.
			// Row 2 reuses the same four positions and stays hidden until machine 1 is filled.
			for (int i = 4; i > 0; i--) {
				int ranNum = Random.Range (0, i);
				this._rectList.Add (this._randomRectList [ranNum]);
				this._randomRectList.Remove (this._randomRectList [ranNum]);
			}

			this._optionGo5 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo5.name = "Color";
			this._optionGo5.transform.localPosition = _rectList [0];
			this._optionGo5.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo5);

			this._optionGo6 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo6.name = "Shape";
			this._optionGo6.transform.localPosition = _rectList [1];
			this._optionGo6.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo6);

			this._optionGo7 = Instantiate (_SmallChangeBigOptionPrefab);
			_optionGo7.name = "Big";
			this._optionGo7.transform.localPosition = _rectList [2];
			this._optionGo7.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo7);

			this._optionGo8 = Instantiate (_BigChangeSmallOptionPrefab);
			_optionGo8.name = "Small";
			this._optionGo8.transform.localPosition = _rectList [3];
			this._optionGo8.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo8);

			// Collects every card of the current test; NewTest replaces the list before each
			// rebuild.
			_iOSEnterOrDownEffectList.Add (_optionGo1);
			_iOSEnterOrDownEffectList.Add (_optionGo2);
			_iOSEnterOrDownEffectList.Add (_optionGo3);
			_iOSEnterOrDownEffectList.Add (_optionGo4);
			_iOSEnterOrDownEffectList.Add (_optionGo5);
			_iOSEnterOrDownEffectList.Add (_optionGo6);
			_iOSEnterOrDownEffectList.Add (_optionGo7);
			_iOSEnterOrDownEffectList.Add (_optionGo8);


		
			this._finishGo = Instantiate (_StartOrFinishPrefab);
			_finishGo.name = "Finish";

			//确定正确选项的名称
			int typeNameNum = Random.Range (0, 4);
			// Picks the first correct type from all four names.
			this._typeName1 = optionTypeNameArray [typeNameNum];

			// When the first type is Color or Shape, a second, different type is drawn. If that
			// draw is a size, the two are swapped so the size belongs to machine 1.
			if (_typeName1 != "Small" && _typeName1 != "Big") {
				_typeName2 = RandomGetString (_typeName1, optionTypeNameArray);
				if (_typeName2 == "Small" || _typeName2 == "Big") {
					string asss = _typeName1;
					_typeName1 = _typeName2;
					_typeName2 = asss;
				}
			}
			// Whenever machine 1 holds a size, machine 2 gets Color or Shape (index 0 or 1),
			// replacing any value left by the swap above. The pair is therefore either Color and
			// Shape in some order, or a size followed by Color or Shape, but never two sizes.
			if (_typeName1 == "Big" || _typeName1 == "Small") {
				int typeNameNum2 = Random.Range (0, 2);
				this._typeName2 = optionTypeNameArray [typeNameNum2];
			}

			//---------------------------------------------------------
			string finishShapeName=null;
			string finishColorName=null;
			
			// No size is involved in this case: one machine changes the colour and the other the
			// shape, so the finish has a new colour, a new shape and the start's scale.
			if (_typeName1 != "Small" && _typeName1 != "Big") {
				//确定正确选项
				foreach (GameObject go in this._optionList1) {
					if (go.name == _typeName1) {
						_correctGo1=go;
						if (go.name == "Color") {
							// The correct colour card maps the start colour (left sprite) to a
							// different random colour (right sprite), and that right colour
							// becomes the finish colour. For example, start "Circle_Red" with a
							// Red-to-Blue card gives finish colour Blue.
							string randomColorStr = RandomGetString (startColorName, colorStringArray);
							go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (startColorName);
							go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
							finishColorName = randomColorStr;
						} else if (go.name == "Shape") {
							string randomShapeStr = RandomGetString (startShapeName, shapeStringArray);
							go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (startShapeName);
							go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
							finishShapeName = randomShapeStr;
						}
						break;
					}
				}
				
				// Applies the same pairing to machine 2's correct card. Its type differs from
				// machine 1's, so it sets the other finish attribute.
				foreach (GameObject go in this._optionList2) {
					if (go.name == _typeName2) {
						_correctGo2=go;
						if (go.name == "Color") {
							string randomColorStr = RandomGetString (startColorName, colorStringArray);
							go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (startColorName);
							go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
							finishColorName = randomColorStr;
						} else if (go.name == "Shape") {
							string randomShapeStr = RandomGetString (startShapeName, shapeStringArray);
							go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (startShapeName);
							go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
							finishShapeName = randomShapeStr;
						}
						break;
					}
				}
				// Neither card resizes, so the finish keeps the start's scale.
				_finishGo.transform.localScale = _startGo.transform.localScale;
			}

			
			if (_typeName1 == "Small" || _typeName1 == "Big") {
				if (_typeName1 == "Small") {
					// The start scale is 1.4, and a Small or Big card changes it by 0.7, giving
					// 0.7 or 2.1.
					_finishGo.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
				} else if (_typeName1 == "Big") {
					_finishGo.transform.localScale = new Vector3 (2.1f, 2.1f, 2.1f);
				}
				
				foreach (GameObject go in this._optionList1) {
					if (go.name == _typeName1) {
						_correctGo1=go;
					}
				}
				// With a size first, machine 2's correct card changes one attribute away from the
				// start value. The other finish attribute is set equal to the start's.
				foreach (GameObject go in this._optionList2) {
					if (go.name == _typeName2) {
						_correctGo2=go;
						if (go.name == "Color") {
							string randomColorStr = RandomGetString (startColorName, colorStringArray);
							go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (startColorName);
							go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
							finishShapeName = startShapeName;
							finishColorName = randomColorStr;
						} else if (go.name == "Shape") {
							string randomShapeStr = RandomGetString (startShapeName, shapeStringArray);
							go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (startShapeName);
							go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
							finishColorName = startColorName;
							finishShapeName = randomShapeStr;
						}
						break;
					}
				}
			}
			// Builds the finish sprite name the same way as the start's; each case above sets both
			// the shape and the colour part.
			_finishGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(finishShapeName+"_"+finishColorName);
			// Places the finish at x = 7 on the same baseline as the start.
			_finishGo.transform.localPosition = new Vector3 (7f, -0.87f+_finishGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);


			// Fills the decoy cards and records the snapshot used by a redo; it needs _correctGo1
			// and _correctGo2 to be set first.
			OtherOptionDone ();
		}



		// Level 2: three machines and three rows, with the correct types chosen by shuffling
		// optionTypeNameArray.
		if (_currentLevel == 2) {
			
			this._isChange3 = true;
			this._isJudge3 = true;
			this._selectNum = 1;
			
			this._machineGo3 = Instantiate (_MachinePrefab);
			_machineGo3.name = "Machine3";
			this._machineGo3.transform.localScale = this._originalScale;
			
			this._machineGo1.transform.localPosition = new Vector3 (-3.5f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);
			this._machineGo2.transform.localPosition = new Vector3 (0.5f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);
			this._machineGo3.transform.localPosition = new Vector3 (4.5f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);
			// Three draws move the slots back and forth between the two lists: row 1 uses the
			// first order, row 2 the second and row 3 the third.
			for (int i = 4; i > 0; i--) {
				int ranNum = Random.Range (0, i);
				this._randomRectList.Add (this._rectList [ranNum]);
				this._rectList.Remove (this._rectList [ranNum]);
			}
			
			this._optionGo1 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo1.name = "Color";
			this._optionGo1.transform.localPosition = _randomRectList [0];
			this._optionGo1.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo1);
			
			
			this._optionGo2 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo2.name = "Shape";
			this._optionGo2.transform.localPosition = _randomRectList [1];
			this._optionGo2.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo2);
			
			this._optionGo3 = Instantiate (_SmallChangeBigOptionPrefab);
			_optionGo3.name = "Big";
			this._optionGo3.transform.localPosition = _randomRectList [2];
			this._optionGo3.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo3);
			
			this._optionGo4 = Instantiate (_BigChangeSmallOptionPrefab);
			_optionGo4.name = "Small";
			this._optionGo4.transform.localPosition = _randomRectList [3];
			this._optionGo4.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo4);
			
			for (int i = 4; i > 0; i--) {
				int ranNum = Random.Range (0, i);
				this._rectList.Add (this._randomRectList [ranNum]);
				this._randomRectList.Remove (this._randomRectList [ranNum]);
			}
			
			this._optionGo5 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo5.name = "Color";
			this._optionGo5.transform.localPosition = _rectList [0];
			this._optionGo5.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo5);
			
			this._optionGo6 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo6.name = "Shape";
			this._optionGo6.transform.localPosition = _rectList [1];
			this._optionGo6.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo6);
			
			this._optionGo7 = Instantiate (_SmallChangeBigOptionPrefab);
			_optionGo7.name = "Big";
			this._optionGo7.transform.localPosition = _rectList [2];
			this._optionGo7.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo7);
			
			this._optionGo8 = Instantiate (_BigChangeSmallOptionPrefab);
			_optionGo8.name = "Small";
			this._optionGo8.transform.localPosition = _rectList [3];
			this._optionGo8.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo8);
			
			for (int i = 4; i > 0; i--) {
				int ranNum = Random.Range (0, i);
				this._randomRectList.Add (this._rectList [ranNum]);
				this._rectList.Remove (this._rectList [ranNum]);
			}
			
			this._optionGo9 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo9.name = "Color";
			this._optionGo9.transform.localPosition = _randomRectList [0];
			this._optionGo9.transform.localScale = this._originalScale;
			this._optionList3.Add (this._optionGo9);
			
			this._optionGo10 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo10.name = "Shape";
			this._optionGo10.transform.localPosition = _randomRectList [1];
			this._optionGo10.transform.localScale = this._originalScale;
			this._optionList3.Add (this._optionGo10);
			
			this._optionGo11 = Instantiate (_SmallChangeBigOptionPrefab);
			_optionGo11.name = "Big";
			this._optionGo11.transform.localPosition = _randomRectList [2];
			this._optionGo11.transform.localScale = this._originalScale;
			this._optionList3.Add (this._optionGo11);
			
			this._optionGo12 = Instantiate (_BigChangeSmallOptionPrefab);
			_optionGo12.name = "Small";
			this._optionGo12.transform.localPosition = _randomRectList [3];
			this._optionGo12.transform.localScale = this._originalScale;
			this._optionList3.Add (this._optionGo12);


			_iOSEnterOrDownEffectList.Add (_optionGo1);
			_iOSEnterOrDownEffectList.Add (_optionGo2);
			_iOSEnterOrDownEffectList.Add (_optionGo3);
			_iOSEnterOrDownEffectList.Add (_optionGo4);
			_iOSEnterOrDownEffectList.Add (_optionGo5);
			_iOSEnterOrDownEffectList.Add (_optionGo6);
			_iOSEnterOrDownEffectList.Add (_optionGo7);
			_iOSEnterOrDownEffectList.Add (_optionGo8);
			_iOSEnterOrDownEffectList.Add (_optionGo9);
			_iOSEnterOrDownEffectList.Add (_optionGo10);
			_iOSEnterOrDownEffectList.Add (_optionGo11);
			_iOSEnterOrDownEffectList.Add (_optionGo12);
		
			this._finishGo = Instantiate (_StartOrFinishPrefab);
			_finishGo.name = "Finish";
			
			//确定正确选项的名称
			//交换排在第一位的值和其余两个值得位置
			getRandomArray (optionTypeNameArray);
			// After getRandomArray, indices 0..2 hold Color, Shape and one size in some order.
			// Moving the size to index 0 makes machine 1 the resizing machine, while machines 2
			// and 3 change colour and shape. For example, [Big, Shape, Color, Small] needs no swap
			// and gives Big, Shape, Color.
			if (optionTypeNameArray [1] == "Small" || optionTypeNameArray [1] == "Big") {
				string tempStr = optionTypeNameArray [1];
				optionTypeNameArray [1] = optionTypeNameArray [0];
				optionTypeNameArray [0] = tempStr;
			} else if (optionTypeNameArray [2] == "Small" || optionTypeNameArray [2] == "Big") {
				string tempStr = optionTypeNameArray [2];
				optionTypeNameArray [2] = optionTypeNameArray [0];
				optionTypeNameArray [0] = tempStr;
			}
			
			this._typeName1 = optionTypeNameArray [0];
			this._typeName2 = optionTypeNameArray [1];
			this._typeName3 = optionTypeNameArray [2];
			
			//---------------------------------------------------------
			
			//确定正确选项
			foreach (GameObject go in this._optionList1) {
				// No break is needed here because each row has exactly one card per name.
				if (go.name == _typeName1) {
					_correctGo1=go;
				}
			}
			foreach (GameObject go in this._optionList2) {
				if (go.name == _typeName2) {
					_correctGo2=go;
				}
			}
			foreach (GameObject go in this._optionList3) {
				if (go.name == _typeName3) {
					_correctGo3=go;
				}
			}
			
			
			// ThreeGameObjectDone derives the finish and all the card sprites from the start
			// sprite, rather than pairing cards here.
			ThreeGameObjectDone ();

		}

	}

	#endregion

	/// <summary>
	/// Touch variant: a press highlights the object and remembers it, and the pick happens only
	/// when the release lands on that same object. An exit from it removes the highlight.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString){
		if (eventString == "down") {
			this.MouseEnter (sender);
		}
		if (eventString == "up" && m_obj == sender) {
			this.MouseDown (sender);
		}
		if (eventString == "exit" && m_obj == sender) {
			this.MouseExit (sender);
		}
	}
	#region MouseActions
	override protected void MouseActions(GameObject sender, string eventString)
	{
		// Ignores all input, including redo, while a tween or a run is in progress.
		if (m_duringAnimation) {
			return;
		}
		
		//this is necessary to preserver the template's functionality
		base.MouseActions(sender, eventString);
		
		//blocked wont be true, your commands wont be reached unless you set it in code
		if(p_blocked) {
			return;
		}

		// Handles redo before the pick dispatch.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		// On desktop, entering highlights a card, pressing picks it, and any other event removes
		// the highlight.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			if (eventString == "enter") {
				this.MouseEnter (sender);
			} else if (eventString == "down") {
				this.MouseDown (sender);
				
			} else {
				this.MouseExit (sender);
			}
		}
	}
	
	private void MouseDown(GameObject sender){
		// Only cards react; any other sender falls through the switch unchanged.
		switch (sender.name) {
		case "Option1":
		case "Option2":
		case "Option3":
		case "Option4":
		case "Big":
		case "Small":
		case "Original":
		case "Color":
		case "Shape":
			Vector3 selectPos = new Vector3(0,0,0);
			if(_currentLevel==0||_currentLevel==1){
				if(_isOneDown){
					this._selectOption1 = sender;
					//将点击的图形从Machine（父框）中脱离出来
					GameObject tempSprite = _machineGo1.transform.Find("Option").gameObject;
					// Detaching the machine's Option child makes its localPosition equal its world
					// position, which becomes the card's destination. Reparenting keeps that world
					// position, so the machine is left as it was.
					tempSprite.transform.parent = null;
					selectPos = tempSprite.transform.localPosition;
					tempSprite.transform.parent = _machineGo1.transform;
					// Destroys the other three cards in the row, leaving only the pick; the list
					// still holds the destroyed references.
					DestroyOtherOptionGameobject(sender, _optionList1);
					_isOneDown = false;
				}else{
					this._selectOption2 = sender;
					GameObject tempSprite = _machineGo2.transform.Find("Option").gameObject;
					tempSprite.transform.parent = null;
					selectPos = tempSprite.transform.localPosition;
					tempSprite.transform.parent = _machineGo2.transform;
					DestroyOtherOptionGameobject(sender, _optionList2);
					_isOneDown = true;
				}
			}
			// Level 2 fills machines 1, 2 and 3 in turn. _selectNum is advanced here, before
			// WaitForTime reads it.
			if(_currentLevel==2){
				Debug.Log (_selectNum+"!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				if(_selectNum==1){
					this._selectOption1 = sender;
					//将点击的图形从Machine（父框）中脱离出来
					GameObject tempSprite = _machineGo1.transform.Find("Option").gameObject;
					tempSprite.transform.parent = null;
					selectPos = tempSprite.transform.localPosition;
					tempSprite.transform.parent = _machineGo1.transform;
					DestroyOtherOptionGameobject(sender, _optionList1);
					_selectNum+=1;
				}else if(_selectNum==2){
					this._selectOption2 = sender;
					GameObject tempSprite = _machineGo2.transform.Find("Option").gameObject;
					tempSprite.transform.parent = null;
					selectPos = tempSprite.transform.localPosition;
					tempSprite.transform.parent = _machineGo2.transform;
					DestroyOtherOptionGameobject(sender, _optionList2);
					_selectNum+=1;
				}else if(_selectNum==3){
					this._selectOption3 = sender;
					GameObject tempSprite = _machineGo3.transform.Find("Option").gameObject;
					tempSprite.transform.parent = null;
					selectPos = tempSprite.transform.localPosition;
					tempSprite.transform.parent = _machineGo3.transform;
					DestroyOtherOptionGameobject(sender, _optionList3);
					_selectNum=1;
				}
			}

			// Disabling the collider stops the card from being picked again while it flies into
			// the machine over three seconds. WaitForTime waits the same three seconds before
			// continuing.
			sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
			iTween.MoveTo(sender, iTween.Hash("x",selectPos.x,"y",selectPos.y,"z",selectPos.z,"time",3));
			StartCoroutine(WaitForTime(3,sender,"1"));

			break;
		}
	}
	
	/// <summary>
	/// Clears m_obj for any sender, so a later tablet release is ignored until a new press.
	/// </summary>
	private void MouseExit(GameObject sender){
		m_obj = null;
		switch (sender.name) {
		case "Option1":
		case "Option2":
		case "Option3":
		case "Option4":
		case "Big":
		case "Small":
		case "Original":
		case "Color":
		case "Shape":
			sender.transform.Find("EnterEffect").gameObject.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Shows the card's EnterEffect child for the same set of names that MouseDown accepts.
	/// </summary>
	private void MouseEnter(GameObject sender){
		m_obj = sender;
		switch (sender.name) {
		case "Option1":
		case "Option2":
		case "Option3":
		case "Option4":
		case "Big":
		case "Small":
		case "Original":
		case "Color":
		case "Shape":
			sender.transform.Find("EnterEffect").gameObject.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Shuffles in place. First, with even odds, it swaps the last two entries (Small and Big in
	/// the starting order). Then it swaps one random pair of distinct indices among 0..2. Index 3
	/// never moves in the second step, so one size is always left out of the first three. For
	/// example, a draw of 3 turns Color, Shape, Small, Big into Color, Shape, Big, Small.
	/// </summary>
	private void getRandomArray(string[] array){
		int randomNum = Random.Range (2, 4);
		if (randomNum == 3) {
			string temptStr = array [randomNum];
			array [randomNum] = array [randomNum - 1];
			array [randomNum - 1] = temptStr;
		}
		// Retries until two different indices are drawn, at most 1000 times; the first distinct
		// pair is swapped and the loop ends.
		for (int i = 0; i < 1000; i++) {
			int firstNum = Random.Range (0, 3);
			int secondNum = Random.Range (0, 3);
			if (firstNum != secondNum) {
				string temptStr = array [firstNum];
				array [firstNum] = array [secondNum];
				array [secondNum] = temptStr;
				break;
			}
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, and the list itself is not modified.
	/// </summary>
	private void DestroyOtherOptionGameobject(GameObject sender, System.Collections.Generic.List<GameObject> optionList){
		foreach (GameObject go in optionList) {
			if(go!=sender){
				Destroy(go);
			}
		}

	}
	
	/// <summary>
	/// Hidden cards stay in their lists and keep their positions, so showing them again needs no
	/// rebuild.
	/// </summary>
	private void appearOrDisappearGo(bool isAppear, System.Collections.Generic.List<GameObject> list1){
		foreach (GameObject go in list1) {
			go.SetActive(isAppear);
		}
	}
	
	/// <summary>
	/// Returns a random element different from giveStr, retrying up to 1000 times. It returns null
	/// only if every draw hits giveStr, for example when the array holds giveStr alone. With four
	/// colours, each draw succeeds with a chance of 3/4.
	/// </summary>
	private string RandomGetString(string giveStr, string[] giveArray){
		string returnString = null;
		for(int i=0;i<1000;i++){
			int randomNum = Random.Range(0,giveArray.Length);
			if(giveArray[randomNum]!=giveStr){
				returnString = giveArray[randomNum];
				break;
			}
		}
		return returnString;
	}
	
	/// <summary>
	/// 点击选项，等待3秒
	/// </summary>
	/// <param name="second">Second.</param>
	/// <param name="go">Go.</param>
	IEnumerator WaitForTime(float second,GameObject go,string type){
		// Sets m_duringAnimation on entry. Type "1" finishes a card pick. Type "2" flashes a
		// machine's mistake effect and then continues as type "3". Type "3" drops the start object
		// and ends the test through Finish.
		this.m_duringAnimation = true;
		if(type=="1"){
			yield return new WaitForSeconds(second);
			this.m_duringAnimation = false;

			// After the first pick _isOneDown is false, so row 2 is revealed; after the second
			// pick it is true again and the run starts.
			if(_currentLevel==0||_currentLevel==1){
				if(!_isOneDown){
					appearOrDisappearGo(true,_optionList2);
				}else{
					_isMove = true;
				}
			}
			// _selectNum has already advanced: 2 means machine 1 was just filled, 3 means machine
			// 2, and 1 means machine 3. Parenting the card to its machine makes it travel with the
			// machine, since machines slide left on level 2.
			if(_currentLevel == 2)
			{
				if(_selectNum==2){
					go.transform.parent = _machineGo1.transform;
					appearOrDisappearGo(true,_optionList2);
				}else if(_selectNum==3){
					go.transform.parent = _machineGo2.transform;
					appearOrDisappearGo(true,_optionList3);
				}else{
					go.transform.parent = _machineGo3.transform;
					// Input stays blocked from the third pick onward, because the run starts at
					// once.
					m_duringAnimation = true;
					_isMove = true;
				}
			}
		}
		// The caller has already shown MistakeEffect. With second = 0.2 it stays on for 0.2 s,
		// goes off, comes back on, and ends off after 0.6 s.
		if(type=="2"){
			//闪烁
			yield return new WaitForSeconds(second);
			go.transform.Find("MistakeEffect").gameObject.SetActive(false);
			yield return new WaitForSeconds(second);
			go.transform.Find("MistakeEffect").gameObject.SetActive(true);
			yield return new WaitForSeconds(second);
			go.transform.Find("MistakeEffect").gameObject.SetActive(false);
			type="3";
			second=3.0f;
		}
		// Waits one second, then tweens the start object down until its bottom reaches y = -5.28.
		// The tween lasts second - 1 seconds, which is 2 s for both callers, before the test is
		// scored.
		if(type=="3"){
			//再回到原来位置
			yield return new WaitForSeconds(1);
			iTween.MoveTo(_startGo,iTween.Hash("y",-5.28f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2,"time",second-1));
			yield return new WaitForSeconds(second-1);

			// Moves the middle beacon to the start object's left edge before calling Finish.
			this.p_beaconMiddle.transform.position = new Vector2(_startGo.transform.localPosition.x - _startGo.transform.GetComponent<Renderer> ().bounds.size.x/2, 0);
			Finish ();
		}
	}
	
	/// <summary>
	/// 判断是否移动
	/// </summary>
	void MoveAndChange(){
		// Runs the per-frame logic: the start object moves right, and each machine first checks
		// the input when the start object reaches the machine's left edge, then transforms it when
		// the start object's centre passes the machine's centre. The level 2 branch repeats these
		// steps and also slides the machines left.
		if(_currentLevel==0||_currentLevel==1){
			if(_isMove){
				m_duringAnimation = true;
				// Moves right at 2 units per second and is re-based on y = -0.87 every frame, so
				// scale changes keep it grounded.
				_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x+Time.deltaTime*2.0f, -0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
				//左边
				if(_selectOption1.name=="Color"||_selectOption1.name=="Shape"){
					// Fires when the start object's right edge has gone 0.26 past the machine's
					// left edge: start.x >= machine.x - machineHalfWidth - startHalfWidth + 0.26.
					// Size cards skip this check.
					if(_startGo.transform.localPosition.x>=_machineGo1.transform.localPosition.x-_machineGo1.transform.GetComponent<Renderer> ().bounds.size.x/2 - _startGo.transform.GetComponent<Renderer>().bounds.size.x/2+0.26f&&_isJudge){
						// The sprite name is Shape_Color, so index 0 is the shape and index 1 the
						// colour.
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						
						// A colour card accepts only an input whose colour matches its left
						// sprite. Otherwise the machine flashes, the run stops, and the test is
						// lost through WaitForTime type "2".
						if(_selectOption1.name == "Color"&&startObjectStr[1]!=_selectOption1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo1.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo1,"2"));
						}
						if(_selectOption1.name == "Shape"&&startObjectStr[0]!=_selectOption1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo1.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo1,"2"));
						}
						_isJudge = false;
					}
				}
				
				// Fires once, when the start object's centre reaches the machine's centre.
				if(_startGo.transform.localPosition.x>=_machineGo1.transform.localPosition.x&&_isChange){
					if(_selectOption1.name=="Color"||_selectOption1.name=="Shape"){
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						string sss = _selectOption1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
						
						if(_selectOption1.name=="Color"){
							// Keeps the shape and replaces the colour with the card's right
							// sprite: "Circle_Red" through a Red-to-Blue card becomes
							// "Circle_Blue".
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(startObjectStr[0]+"_"+sss);
						}
						
						if(_selectOption1.name=="Shape"){
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(sss+"_"+startObjectStr[1]);
						}
					}
					
					
					// Big adds 0.7 and Small subtracts 0.7 on every axis, so 1.4 becomes 2.1 or
					// 0.7. The y position is then re-based because the rendered height has
					// changed.
					Vector3 lSca = _startGo.transform.localScale;
					if(_selectOption1.name=="Big"){
						_startGo.transform.localScale = new Vector3(lSca.x+0.7f,lSca.y+0.7f,lSca.z+0.7f);
						_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
					}else if(_selectOption1.name=="Small"){
						_startGo.transform.localScale = new Vector3(lSca.x-0.7f,lSca.y-0.7f,lSca.z-0.7f);
						_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
					}else if(_selectOption1.name=="Original"){
					}
					_isChange = false;
				}

				// Machine 2 repeats the input check with its own one-shot flag.
				if(_selectOption2.name=="Color"||_selectOption2.name=="Shape"){
					if(_startGo.transform.localPosition.x>=_machineGo2.transform.localPosition.x-_machineGo2.transform.GetComponent<Renderer> ().bounds.size.x/2 - _startGo.transform.GetComponent<Renderer>().bounds.size.x/2+0.26f&&_isJudge2){
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						
						if(_selectOption2.name == "Color"&&startObjectStr[1]!=_selectOption2.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo2.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo2,"2"));
						}
						if(_selectOption2.name == "Shape"&&startObjectStr[0]!=_selectOption2.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo2.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo2,"2"));
						}
						_isJudge2 = false;
					}
				}
				
				if(_startGo.transform.localPosition.x>=_machineGo2.transform.localPosition.x&&_isChange2){
					if(_selectOption2.name=="Color"||_selectOption2.name=="Shape"){
						
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						string sss = _selectOption2.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
						
						if(_selectOption2.name=="Color"){
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(startObjectStr[0]+"_"+sss);
						}
						
						if(_selectOption2.name=="Shape"){
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(sss+"_"+startObjectStr[1]);
						}
					}
					
					Vector3 lSca = _startGo.transform.localScale;
					// Big in machine 2 adds 0.7 whatever machine 1 did.
					if(_selectOption2.name=="Big"){
						_startGo.transform.localScale = new Vector3(lSca.x+0.7f,lSca.y+0.7f,lSca.z+0.7f);
						_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
					}else if(_selectOption2.name=="Small"){
						// Small in machine 2 shrinks by 0.3 only when machine 1 also held Small
						// (1.4 to 0.7 to 0.4); otherwise the scale is unchanged.
						if(_selectOption1.name=="Small"){
							_startGo.transform.localScale = new Vector3(lSca.x-0.3f,lSca.y-0.3f,lSca.z-0.3f);
							_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
						}
					}else if(_selectOption2.name=="Original"){
					}
					_isChange2 = false;
				}
				
				// Once the two sprites touch, with the centre gap no more than the sum of their
				// half widths, the selection is judged. For a correct answer this repeats every
				// frame while they touch, setting the same flags again.
				if((_finishGo.transform.localPosition.x-_startGo.transform.localPosition.x)<=(_startGo.transform.GetComponent<Renderer>().bounds.size.x/2+_finishGo.transform.GetComponent<Renderer> ().bounds.size.x/2)){
					JudgeTrueOrFalse();
				}
				
				// A correct run continues until the start object's centre reaches the finish's
				// centre, then stops and is scored.
				if(_startGo.transform.localPosition.x>=_finishGo.transform.localPosition.x){
					_isMove = false;
					_isChange = true;
					_isJudge = true;
					Finish();
				}
			}
		}
		// Level 2 applies the same checks for three machines.
		if(_currentLevel == 2)
		{
			if(_isMove){
				m_duringAnimation = true;
				_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x+Time.deltaTime*2.0f,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
				// Machine 1 moves left at the same speed, so the start object and the machine
				// close at 4 units per second. Cards parented to the machine move with it.
				_machineGo1.transform.localPosition = new Vector3(_machineGo1.transform.localPosition.x-Time.deltaTime*2.0f, _machineGo1.transform.localPosition.y, 0);
				//左边
				if(_selectOption1.name=="Color"||_selectOption1.name=="Shape"){
					if(_startGo.transform.localPosition.x>=_machineGo1.transform.localPosition.x-_machineGo1.transform.GetComponent<Renderer> ().bounds.size.x/2 - _startGo.transform.GetComponent<Renderer>().bounds.size.x/2+0.26f&&_isJudge){
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						
						if(_selectOption1.name == "Color"&&startObjectStr[1]!=_selectOption1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo1.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo1,"2"));
						}
						if(_selectOption1.name == "Shape"&&startObjectStr[0]!=_selectOption1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo1.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo1,"2"));
						}
						_isJudge = false;
					}
				}
				
				if(_startGo.transform.localPosition.x>=_machineGo1.transform.localPosition.x&&_isChange){
					if(_selectOption1.name=="Color"||_selectOption1.name=="Shape"){
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						string sss = _selectOption1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
						
						if(_selectOption1.name=="Color"){
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(startObjectStr[0]+"_"+sss);
						}
						
						if(_selectOption1.name=="Shape"){
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(sss+"_"+startObjectStr[1]);
						}
					}
					
					
					Vector3 lSca = _startGo.transform.localScale;
					if(_selectOption1.name=="Big"){
						_startGo.transform.localScale = new Vector3(lSca.x+0.7f,lSca.y+0.7f,lSca.z+0.7f);
						_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
					}else if(_selectOption1.name=="Small"){
						_startGo.transform.localScale = new Vector3(lSca.x-0.7f,lSca.y-0.7f,lSca.z-0.7f);
						_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
					}else if(_selectOption1.name=="Original"){
					}
					_isChange = false;
				}
				
				// Machine 2 starts sliding left only after the start object has fully cleared
				// machine 1, meaning the centre gap is at least the sum of the half widths. It
				// also takes machine 1's y.
				if(_startGo.transform.localPosition.x-_machineGo1.transform.localPosition.x>=
				   (_startGo.transform.GetComponent<Renderer>().bounds.size.x/2+_machineGo1.transform.GetComponent<Renderer>().bounds.size.x/2)){
					_machineGo2.transform.localPosition = new Vector3(
						_machineGo2.transform.localPosition.x-Time.deltaTime*2.0f, _machineGo1.transform.localPosition.y, 0);
				}
				
				if(_selectOption2.name=="Color"||_selectOption2.name=="Shape"){
					if(_startGo.transform.localPosition.x>=_machineGo2.transform.localPosition.x-_machineGo2.transform.GetComponent<Renderer> ().bounds.size.x/2 - _startGo.transform.GetComponent<Renderer>().bounds.size.x/2+0.26f&&_isJudge2){
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						
						if(_selectOption2.name == "Color"&&startObjectStr[1]!=_selectOption2.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo2.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo2,"2"));
						}
						if(_selectOption2.name == "Shape"&&startObjectStr[0]!=_selectOption2.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo2.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo2,"2"));
						}
						_isJudge2 = false;
					}
				}
				if(_startGo.transform.localPosition.x>=_machineGo2.transform.localPosition.x&&_isChange2){
					if(_selectOption2.name=="Color"||_selectOption2.name=="Shape"){
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						string sss = _selectOption2.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
						
						if(_selectOption2.name=="Color"){
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(startObjectStr[0]+"_"+sss);
						}
						
						if(_selectOption2.name=="Shape"){
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(sss+"_"+startObjectStr[1]);
						}
					}
					
					Vector3 lSca = _startGo.transform.localScale;
					// Big in machine 2 again adds 0.7 regardless of machine 1.
					if(_selectOption2.name=="Big"){
						_startGo.transform.localScale = new Vector3(lSca.x+0.7f,lSca.y+0.7f,lSca.z+0.7f);
						_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
					}else if(_selectOption2.name=="Small"){
						// Here Small shrinks by 0.3 after a Small in machine 1 and by 0.7
						// otherwise. For example, Big then Small gives 1.4 to 2.1 to 1.4.
						if(_selectOption1.name=="Small"){
							_startGo.transform.localScale = new Vector3(lSca.x-0.3f,lSca.y-0.3f,lSca.z-0.3f);
							_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
						}else{
							_startGo.transform.localScale = new Vector3(lSca.x-0.7f,lSca.y-0.7f,lSca.z-0.7f);
							_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
						}
					}else if(_selectOption2.name=="Original"){
					}
					_isChange2 = false;
				}
				
				// Machine 3 likewise starts sliding only after the start object clears machine 2.
				if(_startGo.transform.localPosition.x-_machineGo2.transform.localPosition.x>=
				   (_startGo.transform.GetComponent<Renderer>().bounds.size.x/2+_machineGo2.transform.GetComponent<Renderer>().bounds.size.x/2)){
					_machineGo3.transform.localPosition = new Vector3(
						_machineGo3.transform.localPosition.x-Time.deltaTime*2.0f, _machineGo3.transform.localPosition.y, 0);
				}
				
				//左边
				if(_selectOption3.name=="Color"||_selectOption3.name=="Shape"){
					// Machine 3 checks its input against the start object as machines 1 and 2 have
					// already changed it.
					if(_startGo.transform.localPosition.x>=_machineGo3.transform.localPosition.x-_machineGo3.transform.GetComponent<Renderer> ().bounds.size.x/2 - _startGo.transform.GetComponent<Renderer>().bounds.size.x/2+0.26f&&_isJudge3){
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						
						if(_selectOption3.name == "Color"&&startObjectStr[1]!=_selectOption3.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo3.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo3,"2"));
						}
						if(_selectOption3.name == "Shape"&&startObjectStr[0]!=_selectOption3.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name){
							_machineGo3.transform.Find("MistakeEffect").gameObject.SetActive(true);
							_currentTestIsCorrect=false;
							_isMove = false;
							StartCoroutine(WaitForTime(0.2f,_machineGo3,"2"));
						}
						_isJudge3 = false;
					}
				}
				
				if(_startGo.transform.localPosition.x>=_machineGo3.transform.localPosition.x&&_isChange3){
					if(_selectOption3.name=="Color"||_selectOption3.name=="Shape"){
						string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
						string sss = _selectOption3.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
						
						if(_selectOption3.name=="Color"){
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(startObjectStr[0]+"_"+sss);
						}
						
						if(_selectOption3.name=="Shape"){
							_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(sss+"_"+startObjectStr[1]);
						}
					}
					
					Vector3 lSca = _startGo.transform.localScale;
					// Big in machine 3 is skipped when both earlier cards were Big, adds 0.3 when
					// both were Small, and adds 0.7 otherwise. For example, Small, Small, Big
					// gives 1.4 to 0.7 to 0.4 to 0.7.
					if(_selectOption3.name=="Big"){
						if(_selectOption1.name!="Big"||_selectOption2.name!="Big"){
							if(_selectOption1.name=="Small"&&_selectOption2.name=="Small"){
								_startGo.transform.localScale = new Vector3(lSca.x+0.3f,lSca.y+0.3f,lSca.z+0.3f);
								_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
							}else{
								_startGo.transform.localScale = new Vector3(lSca.x+0.7f,lSca.y+0.7f,lSca.z+0.7f);
								_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
							}
						}
					}else if(_selectOption3.name=="Small"){
						// Small in machine 3 subtracts 0.7 when neither earlier card was Small.
						// The next test subtracts 0.3 when one earlier card was Small and the
						// other was not Big. The two tests exclude each other, and a Small paired
						// with a Big leaves the scale unchanged. For example, Small, Color, Small
						// gives 1.4 to 0.7 to 0.4.
						if(_selectOption1.name!="Small"&&_selectOption2.name!="Small"){
							_startGo.transform.localScale = new Vector3(lSca.x-0.7f,lSca.y-0.7f,lSca.z-0.7f);
							_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
						}
						if(_selectOption1.name=="Small"&&_selectOption2.name!="Big" || _selectOption1.name!="Big"&&_selectOption2.name=="Small"){
							_startGo.transform.localScale = new Vector3(lSca.x-0.3f,lSca.y-0.3f,lSca.z-0.3f);
							_startGo.transform.localPosition = new Vector3(_startGo.transform.localPosition.x,-0.87f+_startGo.transform.GetComponent<Renderer> ().bounds.size.y/2, 0);
						}
					}else if(_selectOption3.name=="Original"){
						
					}
					
					_isChange3 = false;
				}
				
				// Uses the same judging and stopping rules as levels 0 and 1.
				if((_finishGo.transform.localPosition.x-_startGo.transform.localPosition.x)<=(_startGo.transform.GetComponent<Renderer>().bounds.size.x/2+_finishGo.transform.GetComponent<Renderer> ().bounds.size.x/2)){
					JudgeTrueOrFalse();
				}
				
				if(_startGo.transform.localPosition.x>=_finishGo.transform.localPosition.x){
					_isMove = false;
					_isChange = true;
					_isJudge = true;
					Finish();
				}
				
			}
		}

	}


	/// <summary>
	/// Levels 0 and 1: gives left and right sprites to the Color and Shape cards that are not
	/// correct, then hides row 2 and records the snapshot. A row-1 decoy is redrawn until its pair
	/// differs from the correct row-2 card of the same kind, for up to 1000 tries.
	/// </summary>
	private void OtherOptionDone(){
		string randomShapeStr=null;
		string randomColorStr=null;
		string randomStr3=null;
		string randomStr4=null;
		// A colour change first means machine 2's correct card is Shape. Row 1's Shape card and
		// row 2's Color card are therefore the decoys.
		if(_typeName1=="Color"){
			foreach(GameObject go in this._optionList1){
				if(go.name != _typeName1){
					if(go.name=="Shape"){
						// Reads the correct Shape card's pair into randomStr3 and randomStr4 for
						// the comparison below.
						foreach(GameObject subGo in this._optionList2){
							if(subGo == this._correctGo2){
								randomStr3 = subGo.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name;
								randomStr4 = subGo.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
								break;
							}
						}
						// Redraws while the decoy pair equals the correct pair. Despite its name,
						// randomColorStr holds a second shape here.
						for(int i=0;i<1000;i++){
							int ranNum = Random.Range(0,3);
							randomShapeStr = shapeStringArray[ranNum];
							randomColorStr = RandomGetString(randomShapeStr, shapeStringArray);
							if(randomShapeStr!=randomStr3||randomColorStr!=randomStr4){
								break;
							}
						}
						
						go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
						go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
					}else{
						continue;
					}
				}
			}
			// Row 2's Color card becomes a decoy with any two different colours; it is not
			// compared against row 1's correct card.
			foreach (GameObject go in this._optionList2) {
				if(go.name=="Color"){
					int ranNum = Random.Range(0,4);
					randomShapeStr = colorStringArray[ranNum];
					randomColorStr = RandomGetString(randomShapeStr, colorStringArray);
					go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
					go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
					break;
				}
			}
		}
		// Mirror of the colour case: the decoys are row 1's Color card and row 2's Shape card, and
		// randomShapeStr holds colours in the loop below.
		if(_typeName1=="Shape"){
			foreach(GameObject go in this._optionList1){
				if(go.name != _typeName1){
					if(go.name=="Color"){
						foreach(GameObject subGo in this._optionList2){
							if(subGo == this._correctGo2){
								randomStr3 = subGo.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name;
								randomStr4 = subGo.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
								break;
							}
						}
						for(int i=0;i<1000;i++){
							int ranNum = Random.Range(0,4);
							randomShapeStr = colorStringArray[ranNum];
							randomColorStr = RandomGetString(randomShapeStr, colorStringArray);
							if(randomShapeStr!=randomStr3||randomColorStr!=randomStr4){
								break;
							}
						}

						go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
						go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
					}else{
						continue;
					}
				}
			}
			foreach (GameObject go in this._optionList2) {
				if(go.name=="Shape"){
					int ranNum = Random.Range(0,3);
					randomShapeStr = shapeStringArray[ranNum];
					randomColorStr = RandomGetString(randomShapeStr, shapeStringArray);
					go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
					go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
					break;
				}
			}
		}
		// With a size first, each of row 1's Color and Shape cards is a decoy. Whichever of row
		// 2's Color and Shape cards is not correct gets a random pair.
		if(_typeName1=="Small"||_typeName1=="Big"){
			foreach(GameObject go in this._optionList1){
				if(go.name=="Shape"){
					// Only when machine 2's correct card is Shape does this record its pair and
					// fill row 2's Color decoy. Otherwise randomStr3 and randomStr4 hold null or
					// colour names, so the first shape pair drawn is kept.
					foreach(GameObject subGo in this._optionList2){
						if(subGo == this._correctGo2 &&subGo.name=="Shape"){
							randomStr3 = subGo.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name;
							randomStr4 = subGo.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
							foreach(GameObject subGo2 in this._optionList2){
								if(subGo2.name=="Color"){
									int ranNum = Random.Range(0,4);
									randomShapeStr = colorStringArray[ranNum];
									randomColorStr = RandomGetString(randomShapeStr, colorStringArray);
									
									subGo2.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
									subGo2.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
									break;
								}
							}
							break;
						}
					}
					for(int i=0;i<1000;i++){
						int ranNum = Random.Range(0,3);
						randomShapeStr = shapeStringArray[ranNum];
						randomColorStr = RandomGetString(randomShapeStr, shapeStringArray);
						if(randomShapeStr!=randomStr3||randomColorStr!=randomStr4){
							break;
						}
					}
					
					go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
					go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
				}else if(go.name == "Color"){
					// Does the same for a correct Color card in row 2. This branch runs before the
					// Shape branch because Color comes first in the row.
					foreach(GameObject subGo in this._optionList2){
						if(subGo == this._correctGo2 &&subGo.name=="Color"){
							randomStr3 = subGo.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite.name;
							randomStr4 = subGo.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite.name;
							foreach(GameObject subGo2 in this._optionList2){
								if(subGo2.name=="Shape"){
									int ranNum = Random.Range(0,3);
									randomShapeStr = shapeStringArray[ranNum];
									randomColorStr = RandomGetString(randomShapeStr, shapeStringArray);
									subGo2.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
									subGo2.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
									break;
								}
							}
							break;
						}
					}
					for(int i=0;i<1000;i++){
						int ranNum = Random.Range(0,4);
						randomShapeStr = colorStringArray[ranNum];
						randomColorStr = RandomGetString(randomShapeStr, colorStringArray);
						if(randomShapeStr!=randomStr3||randomColorStr!=randomStr4){
							break;
						}
					}

					go.transform.Find ("LeftOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomShapeStr);
					go.transform.Find ("RightOption").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (randomColorStr);
				}
			}
		}
		// Row 2 stays hidden until WaitForTime reveals it after machine 1 is filled.
		appearOrDisappearGo (false, this._optionList2);

		// Records every card's position, row 1 then row 2 (indices 0..7), and the index of each
		// correct card within its row.
		for (int i = 0; i< _optionList1.Count; i++) {
			GameObject tempGo = _optionList1[i];
			_allOptionRectList.Add(tempGo.transform.localPosition);
			if(_correctGo1==tempGo){
				corNum1 = i;
			}
		}
		for (int i = 0; i< _optionList2.Count; i++) {
			GameObject tempGo = _optionList2[i];
			_allOptionRectList.Add(tempGo.transform.localPosition);
			if(_correctGo2==tempGo){
				corNum2 = i;
			}
		}
		
		// Only the Color and Shape cards carry sprite pairs. Their names are stored in the order
		// RestoreSence reads them back.
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo1, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo1, "RightOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo2, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo2, "RightOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo5, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo5, "RightOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo6, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo6, "RightOption"));


		// Taken after all sprites and scales are final, so a redo shows the same start and finish.
		this._startSpriteName = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name;
		this._startScale = _startGo.transform.localScale;
		this._startPosition = _startGo.transform.localPosition;
		
		this._finalSpriteName = _finishGo.transform.GetComponent<SpriteRenderer>().sprite.name;
		this._finalScale = _finishGo.transform.localScale;
		this._finalPosition = _finishGo.transform.localPosition;

	}

	/// <summary>
	/// Reads the sprite name of the named child; the child must exist and carry a SpriteRenderer
	/// with a sprite.
	/// </summary>
	private string getSpriteName(GameObject go, string str){
		string go1LeftStr = go.transform.Find (str).GetComponent<SpriteRenderer> ().sprite.name;
		return go1LeftStr;
	}

	/// <summary>
	/// Loads the named sprite from the bundle and assigns it to the named child's renderer.
	/// </summary>
	private void getSprite(GameObject go, string str1, string str2){
		go.transform.Find (str1).GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (str2);
	}
	
	
	/// <summary>
	/// 给另外2个选项赋值
	/// </summary>
	private void ThreeGameObjectDone(){
		// Level 2: derives the finish from the start sprite and fills every Color and Shape card.
		// For example, the start name "Circle_Red" splits into the shape "Circle" and the colour
		// "Red".
		string[] startObjectStr = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name.Split('_');
		string startShapeStr = startObjectStr [0];
		string startColorStr = startObjectStr [1];
		// The finish differs from the start in both colour and shape, one change for each of the
		// colour and shape machines.
		string finishColorStr=RandomGetString(startColorStr, colorStringArray);
		string finishShapeStr=RandomGetString(startShapeStr, shapeStringArray);

		Vector3 startScal = _startGo.transform.localScale;
		
		this._finishGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(finishShapeStr+"_"+finishColorStr);
		// The size machine changes the scale by 0.7, so the finish is 0.7 smaller or larger than
		// the start, giving 0.7 or 2.1 from 1.4.
		if(_typeName1=="Small"||_typeName2=="Small"||_typeName3=="Small"){
			this._finishGo.transform.localScale=new Vector3(startScal.x-0.7f,startScal.y-0.7f,startScal.z-0.7f);
		}else{
			this._finishGo.transform.localScale=new Vector3(startScal.x+0.7f,startScal.y+0.7f,startScal.z+0.7f);
		}
		this._finishGo.transform.localPosition = new Vector3 (6.92f, -0.87f + _finishGo.transform.GetComponent<Renderer> ().bounds.size.y / 2, 0);


		string[] randomStrArray = new string[]{string.Empty, string.Empty};
		string[] randomStrArray2 = new string[]{string.Empty, string.Empty};

		// Level 2's type selection always puts a size first, so this branch runs on every build.
		// Row 1's Color and Shape cards become decoys whose pairs avoid the exact start-to-finish
		// mapping.
		if(_typeName1=="Small"||_typeName1=="Big"){
			randomStrArray = getOtherArray(startColorStr, finishColorStr, colorStringArray);
			this._optionGo1.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray[0]);
			this._optionGo1.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray[1]);
			randomStrArray2 = getOtherArray(startShapeStr, finishShapeStr, shapeStringArray);
			this._optionGo2.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray2[0]);
			this._optionGo2.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray2[1]);

			// When machine 2 changes colour, row 2's Color card maps the start colour to the
			// finish colour and row 3's Shape card maps the start shape to the finish shape; the
			// other two cards are decoys. Machine 3 still sees the start shape because only the
			// colour has changed by then.
			if(_typeName2=="Color"){
				this._optionGo5.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(startColorStr);
				this._optionGo5.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(finishColorStr);
				randomStrArray2 = getOtherArray(startShapeStr, finishShapeStr, shapeStringArray);
				this._optionGo6.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray2[0]);
				this._optionGo6.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray2[1]);
				randomStrArray = getOtherArray(startColorStr, finishColorStr, colorStringArray);
				this._optionGo9.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray[0]);
				this._optionGo9.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray[1]);
				this._optionGo10.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(startShapeStr);
				this._optionGo10.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(finishShapeStr);
			}
			// When machine 2 changes shape, the roles are mirrored: row 2's Shape card and row 3's
			// Color card are correct.
			if(_typeName2=="Shape"){
				randomStrArray = getOtherArray(startColorStr, finishColorStr, colorStringArray);
				this._optionGo5.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray[0]);
				this._optionGo5.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray[1]);
				this._optionGo6.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(startShapeStr);
				this._optionGo6.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(finishShapeStr);
				this._optionGo9.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(startColorStr);
				this._optionGo9.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(finishColorStr);
				randomStrArray2 = getOtherArray(startShapeStr, finishShapeStr, shapeStringArray);
				this._optionGo10.transform.Find("LeftOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray2[0]);
				this._optionGo10.transform.Find("RightOption").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>(randomStrArray2[1]);
			}
		}

		// Rows 2 and 3 stay hidden until WaitForTime reveals each in turn.
		appearOrDisappearGo (false, this._optionList2);
		appearOrDisappearGo (false, this._optionList3);

		// Takes the same snapshot as levels 0 and 1, extended with row 3 at indices 8..11.
		for (int i = 0; i< _optionList1.Count; i++) {
			GameObject tempGo = _optionList1[i];
			_allOptionRectList.Add(tempGo.transform.localPosition);
			if(_correctGo1==tempGo){
				corNum1 = i;
			}
		}
		for (int i = 0; i< _optionList2.Count; i++) {
			GameObject tempGo = _optionList2[i];
			_allOptionRectList.Add(tempGo.transform.localPosition);
			if(_correctGo2==tempGo){
				corNum2 = i;
			}
		}
		for (int i = 0; i< _optionList3.Count; i++) {
			GameObject tempGo = _optionList3[i];
			_allOptionRectList.Add(tempGo.transform.localPosition);
			if(_correctGo3==tempGo){
				corNum3 = i;
			}
		}

		// Stores twelve names, four per row, in the order RestoreSence reads them.
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo1, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo1, "RightOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo2, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo2, "RightOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo5, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo5, "RightOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo6, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo6, "RightOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo9, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo9, "RightOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo10, "LeftOption"));
		_allLeftAndRightStrList.Add (getSpriteName (_optionGo10, "RightOption"));
		
		
		this._startSpriteName = _startGo.transform.GetComponent<SpriteRenderer>().sprite.name;
		this._startScale = _startGo.transform.localScale;
		this._startPosition = _startGo.transform.localPosition;
		
		this._finalSpriteName = _finishGo.transform.GetComponent<SpriteRenderer>().sprite.name;
		this._finalScale = _finishGo.transform.localScale;
		this._finalPosition = _finishGo.transform.localPosition;
	}

	/// <summary>
	/// Returns a random pair of different entries from c that is not exactly (a, b). For example,
	/// with a = Red and b = Blue, a draw of Red, Blue is rejected and Green, Red is accepted. If
	/// all 1000 tries fail, the initial array is returned unchanged.
	/// </summary>
	private string[] getOtherArray(string a, string b, string[] c){
		string[] returnString = new string[2]{ "1", "2" };
		for (int i = 0; i < 1000; i++) {
			string randomStr = c[Random.Range(0,c.Length)];
			string returnStr = RandomGetString(randomStr, c);
			// Rejects the pair only when both parts match; sharing one part is allowed.
			if(a!=randomStr||b!=returnStr){
				returnString[0]=randomStr;
				returnString[1]=returnStr;
				break;
			}
		}
		return returnString;
	}
	
	/// <summary>
	/// Blocks input, then compares the chosen cards with the correct ones by reference. A correct
	/// answer only sets _currentTestIsCorrect and lets the run continue to the finish. A wrong one
	/// stops the run, re-arms the one-shot flags, and plays the drop sequence that ends in Finish.
	/// </summary>
	private void JudgeTrueOrFalse(){
		this.m_duringAnimation = true;
		if(_currentLevel==0||_currentLevel==1)
		{
			if (_selectOption1 == _correctGo1&&_selectOption2 == _correctGo2) {
				_currentTestIsCorrect=true;
			} else {
				_isMove = false;
				_isChange = true;
				_isChange2 = true;
				_isJudge = true;
				_isJudge2 = true;
				_currentTestIsCorrect=false;
				StartCoroutine(WaitForTime(3,p_beaconMiddle,"3"));
			}
		}
		if(_currentLevel==2){
			if (_selectOption1 == _correctGo1&&_selectOption2 == _correctGo2&&_selectOption3 == _correctGo3) {
				_currentTestIsCorrect=true;
			} else {
				_isMove = false;
				_isChange = true;
				_isChange2 = true;
				_isChange3 = true;
				_isJudge = true;
				_isJudge2 = true;
				_isJudge3 = true;
				_currentTestIsCorrect=false;
				StartCoroutine(WaitForTime(3,p_beaconMiddle,"3"));
			}
		}
	}

	/// <summary>
	/// Scores the test from _currentTestIsCorrect. A correct answer advances the count and the
	/// status bar and parks the player off screen; a wrong one reports failure to the player and
	/// the status bar.
	/// </summary>
	private void Finish(){
		if(_currentTestIsCorrect)
		{
			//StatusBar increase
			_currentTest++;
			// Progress is a fraction: after the third correct test it is 3 / 7, about 0.43.
			float progress = (float)_currentTest/(float)_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);
			p_player.transform.position=new Vector3(0,100,0);
			// Invoke looks the method up by name, so renaming GetInformation breaks this call
			// without a compile error.
			Invoke("GetInformation",0.7f);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	private void GetInformation()
	{
		// Moves the player to the object named BeaconRight, which is looked up by name at call
		// time.
		p_player.transform.position=GameObject.Find("BeaconRight").transform.position;
	}
	
	/// <summary>
	/// Waits for on failure.wait 1s
	/// </summary>
	/// <returns>The on failure.</returns>
	IEnumerator WaitOnFailure()
	{
		// Waits one second before telling the base class that the test has finished.
		yield return new WaitForSeconds(1f);
		base.OnTestFinished();
	}
	
	//更新玩家AI 方法
	private void UpdatePlayerOnFailure()
	{
		// Private wrapper that forwards to the base method; Finish calls the unqualified name,
		// which resolves to this wrapper.
		base.UpdatePlayerOnFailure();
	}
	#endregion

	#region BuildNewTest
	/// <summary>
	/// On a replay, rebuilds the same puzzle from the snapshot; otherwise destroys the remaining
	/// objects and builds a fresh random puzzle.
	/// </summary>
	override protected void NewTest(){
		if(_isReplay){
			DestroyAllGoInList(_optionList1);
			DestroyAllGoInList(_optionList2);
			Destroy(_machineGo1);
			Destroy(_machineGo2);
			DestroyAllGoInList(_optionList3);
			Destroy(_startGo);
			Destroy(_finishGo);
			
			// The snapshot lists, the corNum values and the start and finish data are left intact
			// here, because RestoreSence reads them.
			_rectList = new System.Collections.Generic.List<Vector3> ();
			_optionList1 = new System.Collections.Generic.List<GameObject>();
			_optionList2 = new System.Collections.Generic.List<GameObject>();
			_optionList3 = new System.Collections.Generic.List<GameObject>();
			_numOfTypeList = new System.Collections.Generic.List<string>();
			_randomRectList = new System.Collections.Generic.List<Vector3>();
			_iOSEnterOrDownEffectList = new System.Collections.Generic.List<GameObject>();
			if(_currentLevel==2){
				Destroy(_machineGo3);
			}
			RestoreSence();
		}else{
			Destroy(_startGo);
			Destroy(_finishGo);
			
			Destroy(_selectOption1);
			Destroy(_selectOption2);
			Destroy(_selectOption3);

			Destroy(_machineGo1);
			Destroy(_machineGo2);
			Destroy(_machineGo3);
			
			_rectList = new System.Collections.Generic.List<Vector3> ();
			_optionList1 = new System.Collections.Generic.List<GameObject>();
			_optionList2 = new System.Collections.Generic.List<GameObject>();
			_optionList3 = new System.Collections.Generic.List<GameObject>();
			_numOfTypeList = new System.Collections.Generic.List<string>();
			_randomRectList = new System.Collections.Generic.List<Vector3>();
			_iOSEnterOrDownEffectList = new System.Collections.Generic.List<GameObject>();
			// The snapshot lists are cleared too, since BuildSectionUI records a new snapshot for
			// the new puzzle.
			_allLeftAndRightStrList = new System.Collections.Generic.List<string> ();
			
			_allOptionRectList = new System.Collections.Generic.List<Vector3> ();
			_allOptionTagList = new System.Collections.Generic.List<string>();

			BuildSectionUI();
		}
	}

	/// <summary>
	/// Destroys each object in the list; the list keeps its entries until NewTest replaces it.
	/// </summary>
	void DestroyAllGoInList(System.Collections.Generic.List<GameObject> list){
		foreach (GameObject go in list) {
			Destroy(go);
		}
	}
	/// <summary>
	/// Ignored during animation. Otherwise it marks the current test as not correct and rebuilds
	/// the same puzzle through NewTest's replay path.
	/// </summary>
	void RedoCurrentTest()
	{
		if(m_duringAnimation)
		{
			return;
		}
		_currentTestIsCorrect=false;
		_isReplay=true;
		ChangeiOSConfirmButton(false);
		NewTest();
	}

	/// <summary>
	/// Recreates the saved puzzle without random draws. The start and finish come from their saved
	/// sprite, position and scale, and the cards are created in the build's order, with positions
	/// and sprite names read back through running indices. It records no new snapshot, so a second
	/// redo restores the same puzzle again.
	/// </summary>
	private void RestoreSence(){
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Bg2&&4");
		_isReplay = false;
		
		optionTypeNameArray[0] = "Color";
		optionTypeNameArray[1] = "Shape";
		optionTypeNameArray[2] = "Small";
		optionTypeNameArray[3] = "Big";
		
		
		// Resets the run flags and the pick counter, so the replay starts with machine 1.
		_isMove = false;
		_isChange = true;
		_isChange2 = true;
		_isJudge = true;
		_isJudge2 = true;
		_isOneDown = true;
		
		this._originalScale = new Vector3 (0.8f, 0.8f, 0.8f);
		
		this._machineGo1 = Instantiate(_MachinePrefab);
		_machineGo1.name="Machine1";
		this._machineGo1.transform.localScale=this._originalScale;
		
		this._machineGo2 = Instantiate(_MachinePrefab);
		_machineGo2.name="Machine2";
		this._machineGo2.transform.localScale=this._originalScale;

		this._startGo = Instantiate(_StartOrFinishPrefab);
		_startGo.name = "Start";
		this._startGo.transform.localPosition = this._startPosition;
		this._startGo.transform.localScale = this._startScale;
		_startGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(this._startSpriteName);
		
		this._finishGo = Instantiate(_StartOrFinishPrefab);
		_finishGo.name = "Finish";
		this._finishGo.transform.localPosition = this._finalPosition;
		this._finishGo.transform.localScale = this._finalScale;
		_finishGo.transform.GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>(this._finalSpriteName);

		// opNum1 walks _allOptionRectList across all rows and opNum4 walks
		// _allLeftAndRightStrList. The creation order must match the build exactly, or positions
		// and sprites land on the wrong cards.
		int opNum1 = 0;
		int opNum4 = 0;

		if (_currentLevel == 2) {
			
			this._machineGo3 = Instantiate (_MachinePrefab);
			_machineGo3.name = "Machine3";
			this._machineGo3.transform.localScale = this._originalScale;
			
			this._machineGo1.transform.localPosition = new Vector3 (-3.5f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);
			this._machineGo2.transform.localPosition = new Vector3 (0.5f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);
			this._machineGo3.transform.localPosition = new Vector3 (4.5f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);
			
			this._selectNum=1;
			this._isJudge3 = true;
			this._isChange3 = true;

			this._optionGo1 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo1.name = "Color";
			// The correct-card check runs before opNum1 is incremented, so opNum1 equals the
			// card's global index at this point.
			if (opNum1 == corNum1) {
				_correctGo1 = _optionGo1;
			}
			this._optionGo1.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo1.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo1);
			
			
			this._optionGo2 = Instantiate (_ColorOrShapeOptionPrefab);
			if (opNum1 == corNum1) {
				_correctGo1 = _optionGo2;
			}
			_optionGo2.name = "Shape";
			this._optionGo2.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo2.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo2);

			this._optionGo3 = Instantiate (_SmallChangeBigOptionPrefab);
			if (opNum1 == corNum1) {
				_correctGo1 = _optionGo3;
			}
			_optionGo3.name = "Big";
			this._optionGo3.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo3.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo3);

			this._optionGo4 = Instantiate (_BigChangeSmallOptionPrefab);
			if (opNum1 == corNum1) {
				_correctGo1 = _optionGo4;
			}
			_optionGo4.name = "Small";
			this._optionGo4.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo4.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo4);

			this._optionGo5 = Instantiate (_ColorOrShapeOptionPrefab);
			// Row 2 entries start at global index 4, so corNum2 is offset by 4. For example,
			// corNum2 = 1 marks the Shape card _optionGo6 at index 5.
			if (opNum1 == corNum2+4) {
				_correctGo2 = _optionGo5;
			}
			_optionGo5.name = "Color";
			this._optionGo5.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo5.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo5);

			this._optionGo6 = Instantiate (_ColorOrShapeOptionPrefab);
			if (opNum1 == corNum2+4) {
				_correctGo2 = _optionGo6;
			}
			_optionGo6.name = "Shape";
			this._optionGo6.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo6.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo6);

			this._optionGo7 = Instantiate (_SmallChangeBigOptionPrefab);
			if (opNum1 == corNum2+4) {
				_correctGo2 = _optionGo7;
			}
			_optionGo7.name = "Big";
			this._optionGo7.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo7.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo7);

			this._optionGo8 = Instantiate (_BigChangeSmallOptionPrefab);
			if (opNum1 == corNum2+4) {
				_correctGo2 = _optionGo8;
			}
			_optionGo8.name = "Small";
			this._optionGo8.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo8.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo8);

			this._optionGo9 = Instantiate (_ColorOrShapeOptionPrefab);
			// Row 3 entries start at index 8, hence corNum3 + 8.
			if (opNum1 == corNum3+8) {
				_correctGo3 = _optionGo9;
			}
			_optionGo9.name = "Color";
			this._optionGo9.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo9.transform.localScale = this._originalScale;
			this._optionList3.Add (this._optionGo9);
			
			this._optionGo10 = Instantiate (_ColorOrShapeOptionPrefab);
			if (opNum1 == corNum3+8) {
				_correctGo3 = _optionGo10;
			}
			_optionGo10.name = "Shape";
			this._optionGo10.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo10.transform.localScale = this._originalScale;
			this._optionList3.Add (this._optionGo10);
			
			this._optionGo11 = Instantiate (_SmallChangeBigOptionPrefab);
			if (opNum1 == corNum3+8) {
				_correctGo3 = _optionGo11;
			}
			_optionGo11.name = "Big";
			this._optionGo11.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo11.transform.localScale = this._originalScale;
			this._optionList3.Add (this._optionGo11);
			
			this._optionGo12 = Instantiate (_BigChangeSmallOptionPrefab);
			if (opNum1 == corNum3+8) {
				_correctGo3 = _optionGo12;
			}
			_optionGo12.name = "Small";
			this._optionGo12.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo12.transform.localScale = this._originalScale;
			this._optionList3.Add (this._optionGo12);

			
			// Uses the snapshot's order: the Color card then the Shape card of each row, left
			// sprite before right.
			this.getSprite(_optionGo1, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo1, "RightOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo2, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo2, "RightOption", _allLeftAndRightStrList[opNum4++]);
			
			this.getSprite(_optionGo5, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo5, "RightOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo6, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo6, "RightOption", _allLeftAndRightStrList[opNum4++]);
			
			this.getSprite(_optionGo9, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo9, "RightOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo10, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo10, "RightOption", _allLeftAndRightStrList[opNum4++]);
			
			_iOSEnterOrDownEffectList.Add (_optionGo1);
			_iOSEnterOrDownEffectList.Add (_optionGo2);
			_iOSEnterOrDownEffectList.Add (_optionGo3);
			_iOSEnterOrDownEffectList.Add (_optionGo4);
			_iOSEnterOrDownEffectList.Add (_optionGo5);
			_iOSEnterOrDownEffectList.Add (_optionGo6);
			_iOSEnterOrDownEffectList.Add (_optionGo7);
			_iOSEnterOrDownEffectList.Add (_optionGo8);
			_iOSEnterOrDownEffectList.Add (_optionGo9);
			_iOSEnterOrDownEffectList.Add (_optionGo10);
			_iOSEnterOrDownEffectList.Add (_optionGo11);
			_iOSEnterOrDownEffectList.Add (_optionGo12);

			
			// Only row 1 is visible at the start, as in the build.
			appearOrDisappearGo (false, this._optionList2);
			appearOrDisappearGo (false, this._optionList3);
		} 
		else 
		{
			// Levels 0 and 1: two machines and two rows of four, with the same index rules for
			// corNum1 and corNum2.
			this._machineGo1.transform.localPosition = new Vector3 (-4.2f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);
			this._machineGo2.transform.localPosition = new Vector3 (1.2f, -0.87f + _machineGo1.transform.GetComponent<Renderer> ().bounds.size.y / 2 - 0.533f, 0);			

			this._optionGo1 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo1.name = "Color";
			if (opNum1 == corNum1) {
				_correctGo1 = _optionGo1;
			}
			this._optionGo1.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo1.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo1);
			
			
			this._optionGo2 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo2.name = "Shape";
			if (opNum1 == corNum1) {
				_correctGo1 = _optionGo2;
			}
			this._optionGo2.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo2.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo2);
			
			this._optionGo3 = Instantiate (_SmallChangeBigOptionPrefab);
			_optionGo3.name = "Big";
			if (opNum1 == corNum1) {
				_correctGo1 = _optionGo3;
			}
			this._optionGo3.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo3.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo3);
			
			this._optionGo4 = Instantiate (_BigChangeSmallOptionPrefab);
			_optionGo4.name = "Small";
			if (opNum1 == corNum1) {
				_correctGo1 = _optionGo4;
			}
			this._optionGo4.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo4.transform.localScale = this._originalScale;
			this._optionList1.Add (this._optionGo4);
			
			this._optionGo5 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo5.name = "Color";
			if (opNum1 == corNum2+4) {
				_correctGo2 = _optionGo5;
			}
			this._optionGo5.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo5.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo5);
			
			this._optionGo6 = Instantiate (_ColorOrShapeOptionPrefab);
			_optionGo6.name = "Shape";
			if (opNum1 == corNum2+4) {
				_correctGo2 = _optionGo6;
			}
			this._optionGo6.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo6.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo6);
			
			this._optionGo7 = Instantiate (_SmallChangeBigOptionPrefab);
			_optionGo7.name = "Big";
			if (opNum1 == corNum2+4) {
				_correctGo2 = _optionGo7;
			}
			this._optionGo7.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo7.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo7);
			
			this._optionGo8 = Instantiate (_BigChangeSmallOptionPrefab);
			_optionGo8.name = "Small";
			if (opNum1 == corNum2+4) {
				_correctGo2 = _optionGo8;
			}
			this._optionGo8.transform.localPosition = _allOptionRectList[opNum1++];
			this._optionGo8.transform.localScale = this._originalScale;
			this._optionList2.Add (this._optionGo8);
			
			
			_iOSEnterOrDownEffectList.Add (_optionGo1);
			_iOSEnterOrDownEffectList.Add (_optionGo2);
			_iOSEnterOrDownEffectList.Add (_optionGo3);
			_iOSEnterOrDownEffectList.Add (_optionGo4);
			_iOSEnterOrDownEffectList.Add (_optionGo5);
			_iOSEnterOrDownEffectList.Add (_optionGo6);
			_iOSEnterOrDownEffectList.Add (_optionGo7);
			_iOSEnterOrDownEffectList.Add (_optionGo8);
			
			this.getSprite(_optionGo1, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo1, "RightOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo2, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo2, "RightOption", _allLeftAndRightStrList[opNum4++]);
			
			this.getSprite(_optionGo5, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo5, "RightOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo6, "LeftOption", _allLeftAndRightStrList[opNum4++]);
			this.getSprite(_optionGo6, "RightOption", _allLeftAndRightStrList[opNum4++]);
			
			appearOrDisappearGo (false, this._optionList2);
		}
		
	}
	
	private void InitBarrier()
	{
	}
	#endregion
}
