/*
 * Runs a train-filling puzzle: the user picks a left and a right transform (a color swap, a shape
 * swap, grow or shrink), and an object with a generated shape_color sprite slides through two
 * stations that apply them. Each pair is then stored in train cars, one car per distinct
 * transform. MouseActions routes input to MouseDown, and WaitForTime coroutines, keyed by a type
 * string, stage each selection: they move selectors, spawn the right column and the object, and
 * raise flags. Update polls those flags every frame, so ScaleChange and ColorOrShapeStartChange
 * animate the object and hand over to EnterTheTrain, whose car assignment drives the type "4"
 * stage and, once the stored types match the train length, the train's exit and Finish. Almost all
 * coordination runs through shared fields (_selectGo1, _selectGo2, _OriginalGo, _originalStr,
 * _selectTypeNumber and the bool flags), so the stages must run in this order. NewTest tears the
 * scene down and rebuilds it through BuildSectionUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Subclass of SectionManager that supplies LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest. It relies on the base's p_assetBundle, p_player, p_beaconLeft, p_redo
/// and p_blocked.
/// </summary>
public class MultipleSlideTransformManager : SectionManager
{
		#region Private Variables

		/// <remarks>
		/// The _isReplay value is used to determine whether it is a replay
		/// If the current test is replayed _isReplay is true
		/// </remarks>
		private bool _isReplay;

		/// <remarks>
		/// The _isOne value is used to judge which part was pitched by the boy
		/// If both of the parts was pitched ,the function was contious after _isOne change
		/// </remarks>
		private bool _isOne;

		/// <remarks>
		/// The _isScale value is used to strat change the original size
		/// </remarks>
		private bool _isScale;

		/// <remarks>
		/// The _isntOther value is used to judge if it is no need to do the other two animations
		/// for example:when the exhibited sketch is the change scale ,it is no need to do the color change or shape change 
		/// </remarks>
		private bool _isntOther;

		/// <remarks>
		/// The _isCopy value is used to find out if the original one has been copy
		/// </remarks>
		private bool _isCopy;

		/// <remarks>
		/// The _isChange value is used to check if the original one change has been finish	
		/// </remarks>
		private bool _isChange;

		/// <remarks>
		/// The _scaleType value is used to get the current change state(from small to big || big to small)
		/// </remarks>
		private string _scaleType;

		/// <remarks>
		/// The _otherType value is used to get the current change state of color shape(color to shape || shape to color)
		/// </remarks>
		private string _otherType;

		/// <remarks>
		/// The _rightStr value is use to change the original one 
		/// </remarks>
		private string _rightStr;

		/// <remarks>
		/// The _originalIsFinish value is use to change the original one 
		/// </remarks>
		private bool _originalIsFinish;

		/// <remarks>
		/// The _instantiateLeftGoName value is used to instantiante a new select type gameobject for another click
		/// </remarks>
		private string _instantiateLeftGoName;

		/// <remarks>
		/// The _instantiateRightGoName value is used to instantiante a new select type gameobject for another click
		/// </remarks>
		private string _instantiateRightGoName;

		/// <remarks>
		/// The _leftNumberOfTrain value is used to get the the train link number of the left part has been pitched
		/// </remarks>
		private string _leftNumberOfTrain;

		/// <remarks>
		/// The _rightNumberOfTrain value is use to get the the train link number of the right part has been pitched
		/// </remarks>
		private string _rightNumberOfTrain;

		/// <remarks>
		/// The _trainNumber value is used to get the train number of this test
		/// </remarks>
		private int _trainNumber;

		/// <remarks>
		/// The _isChangeColor value is use to check if it is to the animation of the train links
		/// </remarks>
		private bool _isChangeColor;	
		
		/// <remarks>
		/// The _originalStr value is used to record the original state of the boy
		/// </remarks>
		private string _originalStr;

		/// <remarks>
		/// The _selectTypeNumber value is used in the animation to judge which one part was pitched
		/// </remarks>
		private int _selectTypeNumber;

		/// <remarks>
		/// The _leftTypeStr2 value is used to find out what is the left part in the first test
		/// </remarks>
		private string _leftTypeStr2;

		/// <remarks>
		/// The _oneChangeStr value
		/// </remarks>
		private string _oneChangeStr;

		/// <remarks>
		/// The _twoChangeStr value
		/// </remarks>
		private string _twoChangeStr;


		/// <remarks>
		/// The _onePosition value is used to record the one part have pitched position
		/// </remarks>
		private Vector3 _onePosition;

		/// <remarks>
		/// The _twoPosition value is used to record the other part have pitched position
		/// </remarks>
		private Vector3 _twoPosition;


		/// <remarks>
		/// The _ColorSelectGo1 record the gameobject of left color change that you select
		/// </remarks>
		private GameObject _ColorSelectGo1;

		/// <remarks>
		/// The _ShapeSelectGo1 record the gameobject of left shape change that you select
		/// </remarks>
		private GameObject _ShapeSelectGo1;

		/// <remarks>
		/// The _SmallChangeBigGo1 record the gameobject of left SmallChangeBig that you select
		/// </remarks>
		private GameObject _SmallChangeBigGo1;

		/// <remarks>
		/// The _BigChangeSmallGo1 record the gameobject of left BigChangeSmall that you select
		/// </remarks>
		private GameObject _BigChangeSmallGo1;

		/// <remarks>
		/// The _ColorSelectGo2 record the gameobject of right color change that you select
		/// </remarks>
		private GameObject _ColorSelectGo2;

		/// <remarks>
		/// The _ShapeSelectGo2 record the gameobject of right shape change that you select
		/// </remarks>
		private GameObject _ShapeSelectGo2;

		/// <remarks>
		/// The _SmallChangeBigGo2 record the gameobject of right SmallChangeBig that you select
		/// </remarks>
		private GameObject _SmallChangeBigGo2;

		/// <remarks>
		/// The _BigChangeSmallGo2 record the gameobject of right small change big that you select
		/// </remarks>
		private GameObject _BigChangeSmallGo2;


		/// <remarks>
		/// The _MidSprite3Go record the gameobject of midground
		/// </remarks>
		private GameObject _MidSprite3Go;

		/// <remarks>
		/// The _TrainGo record the gameobject of TrainGo
		/// </remarks>
		private GameObject _TrainGo;

		/// <remarks>
		/// The _SelectTypeBorderGo record the border gameobject of the selected type
		/// </remarks>
		private GameObject _SelectTypeBorderGo;

		/// <remarks>
		/// The _OriginalGo record the light group gameobject 
		/// </remarks>
		private GameObject _OriginalGo;

		/// <remarks>
		/// The _selectGo1 record the gameobject of first pitch gameobject 
		/// </remarks>
		private GameObject _selectGo1;

		/// <remarks>
		/// The _selectGo2 record the gameobject of last pitch gameobject
		/// </remarks>
		private GameObject _selectGo2;

		/// <remarks>
		/// The _copyOriginalGo1 record the gameobject of copy the original gameobject in the left
		/// </remarks>
		private GameObject _copyOriginalGo1;

		/// <remarks>
		/// The _copyOriginalGo2 record the gameobject of copy the original gameobject in the right
		/// </remarks>
		private GameObject _copyOriginalGo2;


		/// <remarks>
		/// List to share the various element that was selected  in the left
		/// </remarks>
		private List<GameObject> _selectLeftTypeList = new List<GameObject>();

		/// <remarks>
		/// List to share the various element that was selected in the right
		/// </remarks>
		private List<GameObject> _selectRightTypeList = new List<GameObject>();

		/// <remarks>
		/// List to share the train link number has choosed
		/// </remarks>
		private List<string> _trainTypeList = new List<string>();

		/// <remarks>
		/// List to share the all the object which need iOS mouse actions
		/// </remarks>
		private List<GameObject> _iOSEnterOrDownEffectList = new List<GameObject>();
		
		/// <remarks>
		/// Array to store all the color string
		/// </remarks>
		private string[] colorStringArray = new string[] {"Yellow", "Green", "Blue", "Red"};

		/// <remarks>
		/// Array to store all the shape string
		/// </remarks>
		private string[] shapeStringArray = new string[] {"Circle", "Triangle", "Square"};
		
		/// <remarks>
		/// The _currentTest value is used to get how many times this game needs to be repeated
		/// </remarks>
		private int _currentTest;

		/// <remarks>
		/// The _currentTestIsCorrect value is used to get whether the current test was correct
		/// </remarks>
		private bool _currentTestIsCorrect;

		/// <remarks>
		/// The _maxTest value is used to the max number of tests
		/// </remarks>
		private int _maxTest = 3;

		/// <remarks>
		/// The _duringAnimation value is used to  to get whether is it is during the animation
		/// </remarks>
		private bool _duringAnimation;

		/// <remarks>
		/// The _currentLevel value is used to get the difficulity of this game
		/// </remarks>
		private int _currentLevel;

		#endregion

		#region Serialized Variables

		#endregion

		#region Private Variables For Fix Mouse Enter And Up Problem In Ipad
		/// <summary>
		/// The m_isDown.
		/// </summary>
		private GameObject m_isDown;
		/// <summary>
		/// The m_up or down.
		/// </summary>
		private int[] m_upOrDown;
		/// <summary>
		/// The m_player position.
		/// </summary>
		private Vector2[] m_playerPos;
		#endregion

		#region Private Prefab

		/// <remarks>
		/// ColorSelectPrefab
		/// </remarks>
		private GameObject _colorSelectPrefab;

		/// <remarks>
		/// ShapeSelectPrefab
		/// </remarks>
		private GameObject _shapeSelectPrefab;

		/// <remarks>
		/// SmallChangeBigPrefab
		/// </remarks>
		private GameObject _smallChangeBigPrefab;

		/// <remarks>
		/// BigChangeSmallPrefab
		/// </remarks>
		private GameObject _bigChangeSmallPrefab;

		/// <remarks>
		/// TrainPrefab
		/// </remarks>
		private GameObject _trainPrefab;

		/// <remarks>
		/// MidSprite3Prefab
		/// </remarks>
		private GameObject _midSprite3Prefab;

		/// <remarks>
		/// SelectTypeBorderPrefab
		/// </remarks>
		private GameObject _selectTypeBorderPrefab;

		/// <remarks>
		/// OriginalGameobjectPrefab
		/// </remarks>
		private GameObject _originalGameobjectPrefab;

		/// <remarks>
		/// The result object.
		/// </remarks>
		private GameObject m_confirmedResult;
		#endregion

		#region Sections Section
		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start() 
        {
			BuildCommonUI();
			// Prefabs must be loaded and _currentLevel set by InitGameVariables before
			// BuildSectionUI instantiates and reads them, so this order is required.
			LoadAssetBundle();
			InitAllfont();
			InitGameVariables();
			// Counts completed tests; Finish divides it by _maxTest for the status bar.
			_currentTest = 0;
			BuildSectionUI();
		}

        /// <summary>
        /// Update this instance.
        /// </summary>
	    private void Update()
        {
		    // While p_blocked is set nothing advances. Otherwise each driver returns at once
		    // unless its own flag (_isScale, _isntOther cleared, or _isChangeColor) has been
		    // raised by a WaitForTime stage.
		    if (!p_blocked)
            {
				// ScaleChange and ColorOrShapeStartChange hand over to each other between stations
				// by setting the other's flag and _selectTypeNumber to 2, so both are called every
				// frame.
				ScaleChange (_scaleType, _selectTypeNumber);

				ColorOrShapeStartChange (_otherType, _rightStr, _originalStr, _selectTypeNumber);

		        ChangeAndDestroy();
            }
		}
		#endregion

		#region AssetBundle
		/// <summary>
		/// Load the assetbudle
		/// </summary>
		protected override void LoadAssetBundle()
		{
			// Fills every prefab reference used by BuildSectionUI, WaitForTime and the respawn
			// code; each name must match an asset in p_assetBundle.
			_colorSelectPrefab = p_assetBundle.LoadAsset<GameObject>("ColorSelectPrefab");
			_shapeSelectPrefab = p_assetBundle.LoadAsset<GameObject> ("ShapeSelectPrefab");
			_smallChangeBigPrefab = p_assetBundle.LoadAsset<GameObject> ("SmallChangeBigPrefab");
			_bigChangeSmallPrefab = p_assetBundle.LoadAsset<GameObject> ("BigChangeSmallPrefab");
			_trainPrefab = p_assetBundle.LoadAsset<GameObject> ("TrainPrefab");
			_midSprite3Prefab = p_assetBundle.LoadAsset<GameObject> ("MidSprite3Prefab");
			_selectTypeBorderPrefab = p_assetBundle.LoadAsset<GameObject> ("SelectTypeBorderPrefab");
			_originalGameobjectPrefab = p_assetBundle.LoadAsset<GameObject> ("OriginalGameobjectPrefab");

		}
		#endregion

		#region Init
		/// <summary>
		/// Init some common variable 
		/// </summary>
		protected override void InitGameVariables()
		{
			// BuildSectionUI builds puzzle objects only for levels 0, 1 and 2.
			_currentLevel = GameController.Instance.currentLevel;
		}

		/// <summary>
		/// Initialize the ui information
		/// </summary>
		private void InitAllfont()
		{
		}

		/// <summary>
		/// Builds the section UI.
		/// </summary>
		protected override void BuildSectionUI()
		{
			// Background sprite and starting positions for the beacon and p_player are set on
			// every build, so a replay starts from the same place.
			GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite> ("Bg1&&3");

			p_beaconLeft.transform.position = new Vector3(-11f,0,0);

			p_player.transform.position = new Vector2(-9f, -3.8f);

			// Reset so each new or replayed test starts as correct; Finish reads this flag.
			_currentTestIsCorrect = true;

			ChangeiOSConfirmButton (false);

			// The three levels share one layout and differ only in the train length drawn below.
			if (_currentLevel == 0 || _currentLevel == 1 || _currentLevel == 2) 
			{
					_MidSprite3Go = Instantiate (_midSprite3Prefab);
					_MidSprite3Go.name = "MidSprite3";
						
					Vector3 modelRightPosition = _MidSprite3Go.transform.Find ("ChangeType1").localPosition;

					// Left column of four selectors at x = -2.5, stacked at y 0.6 (shape), 1.8
					// (color), 3 (grow) and 4.2 (shrink). The list lets
					// HideOrAppearOtherSelectTypeGameobject hide the ones not picked.
					_ColorSelectGo1 = Instantiate (_colorSelectPrefab);
					_ColorSelectGo1.name = "ColorSelect1";
					_ColorSelectGo1.transform.localPosition = new Vector3 (-2.5f, 1.8f, 0);
					_selectLeftTypeList.Add (_ColorSelectGo1);
		
					_ShapeSelectGo1 = Instantiate (_shapeSelectPrefab);
					_ShapeSelectGo1.name = "ShapeSelect1";
					_ShapeSelectGo1.transform.localPosition = new Vector3 (-2.5f, 0.6f, 0);
					_selectLeftTypeList.Add (_ShapeSelectGo1);


					_SmallChangeBigGo1 = Instantiate (_smallChangeBigPrefab);
					_SmallChangeBigGo1.name = "SmallChangeBig1";
					_SmallChangeBigGo1.transform.localPosition = new Vector3 (-2.5f, 3, 0);
					_selectLeftTypeList.Add (_SmallChangeBigGo1);

					_BigChangeSmallGo1 = Instantiate (_bigChangeSmallPrefab);
					_BigChangeSmallGo1.name = "BigChangeSmall1";
					_BigChangeSmallGo1.transform.localPosition = new Vector3 (-2.5f, 4.2f, 0);
					_selectLeftTypeList.Add (_BigChangeSmallGo1);

		
			// Selectors and every palette item under ColorType and Shapes are registered in
			// _iOSEnterOrDownEffectList. DeleteAllChildGiveList and the type "4" stage take
			// entries out when those objects are destroyed or moved into the train.
			_iOSEnterOrDownEffectList.Add (_ColorSelectGo1);
			_iOSEnterOrDownEffectList.Add (_ShapeSelectGo1);
			_iOSEnterOrDownEffectList.Add (_SmallChangeBigGo1);
			_iOSEnterOrDownEffectList.Add (_BigChangeSmallGo1);
			GetAllChildGiveList (_ColorSelectGo1.transform.Find ("ColorType").gameObject, _iOSEnterOrDownEffectList);
			GetAllChildGiveList (_ShapeSelectGo1.transform.Find ("Shapes").gameObject, _iOSEnterOrDownEffectList);

					_TrainGo = Instantiate (_trainPrefab);
					_TrainGo.name = "Train";
						
					// Fresh selection state: the next palette click sets a "from" value, no
					// animation flag is raised, and the first ghost copy and sprite swap are
					// armed.
					_isOne = true;
					_isScale = false;
					_isntOther = true;
					_isCopy = true;
					_isChange = true;
					_isChangeColor = false;
					_duringAnimation = false;
					_selectTypeNumber = 0;

					// A replay keeps the previous _trainNumber, so the same train length is
					// rebuilt. The flag is consumed here, after NewTest has already read it.
					if (!_isReplay) 
					{	

						// The int overload of Random.Range excludes its max, so level 0 gives 2 or
						// 3 cars, level 1 gives 4 or 5, and level 2 gives 5 or 6.
						if (_currentLevel == 0) 
						{
							_trainNumber = UnityEngine.Random.Range (1, 3) + 1;
						} 
						else if (_currentLevel == 1) 
						{
							_trainNumber = UnityEngine.Random.Range (3, 5) + 1;
						} 
						else if (_currentLevel == 2) 
						{
							_trainNumber = UnityEngine.Random.Range (4, 6) + 1;
						}
					} 
					else 
					{
						_isReplay = false;
					}

					// _trainTypeList is empty at every build, so this holds whenever the train has
					// more than two cars. The first left pick is then limited to grow or shrink,
					// with color and shape dimmed to 30% alpha and unclickable until the type "4"
					// stage reshows the left column with true.
					if (_trainTypeList.Count == 0 && _trainNumber != 2) 
					{
						_ColorSelectGo1.transform.GetComponent<BoxCollider2D> ().enabled = false;
						_ColorSelectGo1.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.3f);
						_ShapeSelectGo1.transform.GetComponent<BoxCollider2D> ().enabled = false;
						_ShapeSelectGo1.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.3f);
					}

					// Car children are named Body plus an index, and splitting on 'y' leaves the
					// index, e.g. "Body3" gives "3". Cars with an index above _trainNumber - 1 are
					// hidden, so Body0 through Body(_trainNumber - 1) remain, one per car.
					foreach (Transform go in _TrainGo.transform) 
					{
						if (go.name != "Head") 
						{
							string[] bodyArray = go.name.Split ('y');
							if (int.Parse (bodyArray [1]) > _trainNumber - 1) 
							{
								go.gameObject.SetActive (false);
							}
						}
					}

					Vector3 headSize = _TrainGo.transform.Find ("Head").GetComponent<Renderer> ().bounds.size;
					Vector3 bodySize = _TrainGo.transform.Find ("Body0/CheXiang").GetComponent<Renderer> ().bounds.size;
			
					// Shifts the train right by half a car width for each car fewer than six. With
					// _trainNumber 4 and a car 2 units wide it moves 2 * 2 / 2 = 2.
					_TrainGo.transform.localPosition = new Vector3 (_TrainGo.transform.localPosition.x + bodySize.x * (6 - _trainNumber) / 2, 0, 0);
				}
				
		}

		/// <summary>
		/// Gets all child give list.
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="a">The alpha component.</param>
		private void GetAllChildGiveList(GameObject go, List<GameObject> a)
		{
			// Adds direct children only, not deeper descendants.
			foreach (Transform b in go.transform) 
			{
				a.Add (b.gameObject);
			}
		}

		/// <summary>
		/// Deletes all child give list.
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="a">The alpha component.</param>
		private void DeleteAllChildGiveList(GameObject go, List<GameObject> a)
		{
			// Removes each direct child; List.Remove drops one occurrence and ignores a child that
			// is not in the list.
			foreach (Transform b in go.transform) 
			{
				a.Remove (b.gameObject);
			}
		}
		#endregion

		#region iOS Mouse Actions
		/// <summary>
		/// Mouses the actions IOS.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="eventString">Event string.</param>
		private void iOSMouseActions(GameObject sender, string eventString)
		{
			// Touch has no hover, so a touch down shows the highlight and records the object in
			// m_isDown, and the click itself fires on the following up.
			if (eventString == "down") 
			{
				MouseEnter (sender);
			}

			// m_isDown is a UnityEngine.Object and tests false when unset or destroyed. The click
			// goes to the object that raised the up event, and clearing m_isDown limits one down
			// to at most one click.
			if (eventString == "up" && m_isDown) 
			{
				MouseDown(sender);
				m_isDown = null;
			}

			// Leaving an object cancels the pending click only if it is the one that was pressed.
			if (eventString == "exit") 
			{
				MouseExit (sender);
				if (sender == m_isDown) 
				{
					m_isDown = null;
				}
			}
		}
		#endregion

		#region Mouse Actions
		/// <summary>
		/// Mouses the actions.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="eventString">Event string.</param>
		protected override void MouseActions(GameObject sender, string eventString)
        {
			// All input, including base handling and the redo button, is dropped while a
			// WaitForTime stage holds _duringAnimation.
			if (_duringAnimation)
			{
				return;
			}

            base.MouseActions(sender, eventString);

			if (p_blocked)
			{
				return;
			}

			// Redo is handled here, and the same event still passes into the hover and click
			// routing below.
			if (sender == p_redo&&eventString == "down")
			{
				RedoCurrentTest();
			}

			if (ResourceManager.Instance.isTablet) 
			{
				iOSMouseActions (sender, eventString);

			} 
			else {

				// On desktop any event other than enter or down, such as up, clears the highlight.
				if (eventString == "enter")
				{
					MouseEnter (sender);
				} 
				else if (eventString == "down") 
				{
					MouseDown(sender);
				} 
				else 
				{
					MouseExit (sender);	
				}
			}
		}

		/// <summary>
		/// Mouses the down.
		/// </summary>
		/// <param name="sender">Sender.</param>
		private void MouseDown(GameObject sender)
		{
			// Selector names ending in 1 are the left column and those ending in 2 the right.
			// Palette item names are the color and shape names, which also serve as sprite names
			// in p_assetBundle.
			switch (sender.name)
			{
				case "ColorSelect1":
					// Saved so the type "4" stage can spawn a replacement selector at this spot
					// after this one is carried into the train.
					_onePosition = sender.transform.localPosition;
					HideOrAppearOtherSelectTypeGameobject (sender, false , _selectLeftTypeList);
					OnClickColor (sender);
					break;

				case "ShapeSelect1":
					_onePosition = sender.transform.localPosition;
					HideOrAppearOtherSelectTypeGameobject (sender, false , _selectLeftTypeList);
					OnClickShape(sender);
					break;

				case "SmallChangeBig1":
					_onePosition = sender.transform.localPosition;
					HideOrAppearOtherSelectTypeGameobject (sender, false , _selectLeftTypeList);

					// Grow and shrink skip the palette. The selector slides down to the middle
					// sprite's height and the type "2" stage runs after the same 3 seconds, with
					// its collider off so it cannot be picked twice.
					iTween.MoveTo(sender, iTween.Hash("y", _MidSprite3Go.transform.localPosition.y, "time", 3));
					_selectGo1 = sender;
					sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
					StartCoroutine (WaitForTime (3, sender, "2"));
					break;

				case "BigChangeSmall1":
					_onePosition = sender.transform.localPosition;
					HideOrAppearOtherSelectTypeGameobject (sender, false , _selectLeftTypeList);

					// Same flow as grow, but the move and the wait both last 4 seconds.
					iTween.MoveTo(sender, iTween.Hash("y", _MidSprite3Go.transform.localPosition.y, "time", 4));
					_selectGo1 = sender;
					sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
					StartCoroutine (WaitForTime (4, sender, "2"));
					break;

				case "ColorSelect2":
					// Right-column picks save _twoPosition and end up in _selectGo2, either here
					// or inside OnClickColor and OnClickShape.
					_twoPosition = sender.transform.localPosition;
					HideOrAppearOtherSelectTypeGameobject (sender, false , _selectRightTypeList);
					OnClickColor (sender);
					break;

				case "ShapeSelect2":
					_twoPosition = sender.transform.localPosition;
					HideOrAppearOtherSelectTypeGameobject (sender, false , _selectRightTypeList);
					OnClickShape(sender);
					break;

				case "SmallChangeBig2":
					_twoPosition = sender.transform.localPosition;
					HideOrAppearOtherSelectTypeGameobject (sender, false , _selectRightTypeList);
					iTween.MoveTo(sender, iTween.Hash("y", _MidSprite3Go.transform.localPosition.y, "time", 3));
					_selectGo2 = sender;
					sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
					StartCoroutine (WaitForTime (3, sender, "2"));
					break;

				case "BigChangeSmall2":
					_twoPosition = sender.transform.localPosition;
					HideOrAppearOtherSelectTypeGameobject (sender, false , _selectRightTypeList);
					iTween.MoveTo(sender, iTween.Hash("y", _MidSprite3Go.transform.localPosition.y, "time", 3));
					_selectGo2 = sender;
					sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
					// The move lasts 3 seconds and the wait 4, so the type "2" stage starts one
					// second after the selector stops.
					StartCoroutine (WaitForTime (4, sender, "2"));
					break;

				case "Yellow":
					// Palette items sit under ColorType or Shapes inside a selector, so the
					// grandparent is the selector. _isOne alternates: the first click picks the
					// "from" value and the second the "to" value, leaving it true again for the
					// next selector.
					GameObject yellowFatherGo = sender.transform.parent.transform.parent.gameObject;
					if (_isOne == true) 
					{
						ColorOrShapeOneChange (sender, yellowFatherGo);
						_isOne = false;
					} 
					else 
					{
						ColorOrShapeTwoChange (sender, yellowFatherGo);
						_isOne = true;
					}
					break;

				case "Blue":
					GameObject blueFatherGo = sender.transform.parent.transform.parent.gameObject;
					if (_isOne == true) 
					{
						ColorOrShapeOneChange (sender, blueFatherGo);
						_isOne = false;
					} 
					else 
					{
						ColorOrShapeTwoChange (sender, blueFatherGo);
						_isOne = true;
					}
					break;

				case "Red":
					GameObject redFatherGo = sender.transform.parent.transform.parent.gameObject;
					if (_isOne == true) 
					{
						ColorOrShapeOneChange (sender,redFatherGo);
						_isOne = false;
					} 
					else 
					{
						ColorOrShapeTwoChange (sender, redFatherGo);
						_isOne = true;
					}
					break;

				case "Green":
					GameObject greenFatherGo = sender.transform.parent.transform.parent.gameObject;
					if (_isOne == true) 
					{
						ColorOrShapeOneChange (sender,greenFatherGo);
						_isOne = false;
					} 
					else 
					{
						ColorOrShapeTwoChange (sender,greenFatherGo);
						_isOne = true;
					}
					break;

				case "Triangle":
					GameObject triangleGo = sender.transform.parent.transform.parent.gameObject;
					if (_isOne == true) 
					{
						ColorOrShapeOneChange (sender,triangleGo);
						_isOne = false;
					} 
					else 
					{
						ColorOrShapeTwoChange (sender,triangleGo);
						_isOne = true;
					}
					break;

				case "Square":
					GameObject squareGo = sender.transform.parent.transform.parent.gameObject;
					if (_isOne == true) 
					{
						ColorOrShapeOneChange (sender,squareGo);
						_isOne = false;
					} 
					else 
					{
						ColorOrShapeTwoChange (sender,squareGo);
						_isOne = true;
					}
					break;

				case "Circle":
					GameObject circleGo = sender.transform.parent.transform.parent.gameObject;
					if (_isOne == true) 
					{
						ColorOrShapeOneChange (sender,circleGo);
						_isOne = false;
					} 
					else 
					{
						ColorOrShapeTwoChange (sender,circleGo);
						_isOne = true;
					}
					break;
			}
		}

		/// <summary>
		/// Mouses the exit.
		/// </summary>
		/// <param name="sender">Sender.</param>
		private void MouseExit(GameObject sender)
		{
			// Every interactive name turns its EnterEffect child off; other senders are ignored.
			switch (sender.name)
			{
				case "ColorSelect1":
				case "ShapeSelect1":
				case "SmallChangeBig1":
				case "BigChangeSmall1":
				case "ColorSelect2":
				case "ShapeSelect2":
				case "SmallChangeBig2":
				case "BigChangeSmall2":
				case "Yellow":
				case "Blue":
				case "Red":
				case "Green":
				case "Triangle":
				case "Square":
				case "Circle":
					HideOrAppearOneChildGameobject (sender, false, "EnterEffect");
					break;	
			}
		}

		/// <summary>
		/// Mouses the enter.
		/// </summary>
		/// <param name="sender">Sender.</param>
		private void MouseEnter(GameObject sender)
		{
			// Recorded for any sender; on tablets the next up then calls MouseDown, which ignores
			// names it does not list.
			m_isDown = sender;

			switch (sender.name)
			{
				case "ColorSelect1":
				case "ShapeSelect1":
				case "SmallChangeBig1":
				case "BigChangeSmall1":
				case "ColorSelect2":
				case "ShapeSelect2":
				case "SmallChangeBig2":
				case "BigChangeSmall2":
				case "Yellow":
				case "Blue":
				case "Red":
				case "Green":
				case "Triangle":
				case "Square":
				case "Circle":
					HideOrAppearOneChildGameobject (sender, true, "EnterEffect");
					break;	
			}
		}
		#endregion

		#region Color Shape Selection
		/// <summary>
		/// Ons the color click.
		/// </summary>
		/// <param name="sender">Sender.</param>
		private void OnClickColor(GameObject sender)
		{
			// The collider goes off at once so the palette cannot be opened twice for one
			// selector.
			sender.transform.GetComponent<BoxCollider2D> ().enabled = false;

			// Any color selector other than ColorSelect1 is treated as the right pick.
			if (sender.name == "ColorSelect1") 
			{
				_selectGo1 = sender;
			} 
			else 
			{
				_selectGo2 = sender;
			}

			// A new border is made on each pick. ColorOrShapeTwoChange destroys it once the "to"
			// value is chosen, and NewTest does so on a replay.
			_SelectTypeBorderGo = Instantiate (_selectTypeBorderPrefab);
			_SelectTypeBorderGo.name = "SelectTypeBorder";

			Vector3 objectVector = sender.transform.localPosition;
			Vector3 objectSize = sender.transform.GetComponent<Renderer> ().bounds.size;
			// The border sits one sprite height above the selector. The palette slides to 0.15
			// above the border over 1 second, after which the type "1" stage makes its items
			// clickable.
			_SelectTypeBorderGo.transform.localPosition = new Vector3 (objectVector.x, objectVector.y + objectSize.y, 0);
			_SelectTypeBorderGo.transform.localScale = new Vector3 (1.05f, 1.05f, 1.05f);

			GameObject objectGo = sender.transform.Find("ColorType").gameObject;
			iTween.MoveTo (objectGo.gameObject, iTween.Hash ("y", _SelectTypeBorderGo.transform.localPosition.y + 0.15f, "time", 1f));
			StartCoroutine (WaitForTime (1, sender, "1"));
		}

		/// <summary>
		/// Ons the shape click.
		/// </summary>
		/// <param name="sender">Sender.</param>
		private void OnClickShape(GameObject sender)
		{
			// Same steps as OnClickColor, but for the Shapes palette and with ShapeSelect1 marking
			// the left pick.
			sender.transform.GetComponent<BoxCollider2D> ().enabled = false;

			if (sender.name == "ShapeSelect1") 
			{
				_selectGo1 = sender;
			} 
			else 
			{
				_selectGo2 = sender;
			}
				
			_SelectTypeBorderGo = Instantiate (_selectTypeBorderPrefab);
			_SelectTypeBorderGo.name = "SelectTypeBorder";

			Vector3 objectVector = sender.transform.localPosition;
			Vector3 objectSize = sender.transform.GetComponent<Renderer> ().bounds.size;
			_SelectTypeBorderGo.transform.localPosition = new Vector3 (objectVector.x, objectVector.y + objectSize.y, 0);
			_SelectTypeBorderGo.transform.localScale = new Vector3 (1.05f, 1.05f, 1.05f);

			GameObject objectGo = sender.transform.Find("Shapes").gameObject;
			iTween.MoveTo (objectGo.gameObject, iTween.Hash ("y", _SelectTypeBorderGo.transform.localPosition.y + 0.15f, "time", 1f));
			StartCoroutine (WaitForTime (1, sender, "1"));
		}

		#endregion

		#region Repalce Animation

		#region Hide Or Appear Gameobject
		/// <summary>
		/// Hides the or appear other select type gameobject.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="isAppear">If set to <c>true</c> is appear.</param>
		/// <param name="selectTypeList">Select type list.</param>
		private void HideOrAppearOtherSelectTypeGameobject(GameObject sender, bool isAppear, List<GameObject> selectTypeList)
		{
			// Acts on every selector in the list except sender. True shows them with colliders on;
			// false hides them. Alpha is reset to 1 either way, which undoes the 30% dimming from
			// BuildSectionUI or the type "2" stage.
			foreach (GameObject go in selectTypeList) 
			{
				if (go != sender) 
				{
					go.SetActive (isAppear);
					go.transform.GetComponent<BoxCollider2D> ().enabled = isAppear;
					go.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
				}
			}
		}

		/// <summary>
		/// Hides the or appear one childgameobject.
		/// </summary>
		/// <param name="fatherGameobject">Father gameobject.</param>
		/// <param name="state">State.</param>
		/// <param name="childName">Child name.</param>
		private void HideOrAppearOneChildGameobject(GameObject fatherGameobject, bool state, string childName)
		{
			// Transform.Find returns null for a missing child, so every object passed here needs a
			// child with that name.
			fatherGameobject.transform.Find (childName).gameObject.SetActive(state);
		}
		#endregion

		#region WaitForTime
		/// <summary>
		/// Waits for time.
		/// </summary>
		/// <returns>The for the time.</returns>
		/// <param name="second">Second.</param>
		/// <param name="go">Go.</param>
		/// <param name="type">Type.</param>
		private IEnumerator WaitForTime(float second, GameObject go, string type)
		{
			// One coroutine serves several stages chosen by type. The blocks are plain ifs in
			// sequence, so a stage that reassigns type and second (type "2" to "3", type "4" to
			// "5") falls straight into the next block in the same run. _duringAnimation is held
			// true across each wait so MouseActions ignores input.
			if (type == "1") 
			{
				_duringAnimation = true;

				yield return new WaitForSeconds(second);
		
				_duringAnimation = false;
		
				// Once the palette has slid up, the "from" slot is shown and palette items become
				// clickable.
				go.transform.Find("LeftSelect").gameObject.SetActive(true);

				GameObject changeGameobject;
		
				if (go.name == "ColorSelect1" || go.name == "ColorSelect2") 
				{
					changeGameobject = go.transform.Find ("ColorType").gameObject;
				} 
				else 
				{
					changeGameobject = go.transform.Find ("Shapes").gameObject;	
				}
		
				// && binds tighter than ||, so this reads as right color after left color, or
				// right shape after left shape. The right transform must then start from the left
				// one's result: only the item named _leftTypeStr2 gets a collider and the rest
				// drop to 60% alpha. If the left was Red to Blue, only Blue can be the right
				// "from" value.
				if (go.name == "ColorSelect2" && _selectGo1.name == "ColorSelect1" || go.name == "ShapeSelect2" && _selectGo1.name == "ShapeSelect1") 
				{	
					foreach (Transform childGo in changeGameobject.transform) 
					{
						if (childGo.name != _leftTypeStr2) 
						{
							childGo.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.6f);
						} 
						else 
						{
							childGo.GetComponent<BoxCollider2D> ().enabled = true;		
						}
					}
				} 
				else 
				{
					// In every other case any item may be picked.
					foreach (Transform childGo in changeGameobject.transform) 
					{
						childGo.GetComponent<BoxCollider2D> ().enabled = true;		
					}
				}
			}

			if (type == "2") 
			{
				_duringAnimation = true;
		
				yield return new WaitForSeconds(second);
		
				_duringAnimation = false;

				// The selector that finished moving is compared by reference to tell whether the
				// left or the right pick has arrived.
				if (go == _selectGo1) 
				{
					// The right column is built only on the first left pick of a test. Later, the
					// replacements that the type "4" stage left hidden are shown again instead.
					if (_selectRightTypeList.Count == 0) 
					{
						Vector3 modelRightPosition = _MidSprite3Go.transform.Find ("ChangeType2").localPosition;

						// The right column mirrors the left at x = 2.5 with the same heights.
						_ColorSelectGo2 = Instantiate (_colorSelectPrefab);
						_ColorSelectGo2.name = "ColorSelect2";
						_ColorSelectGo2.transform.localPosition = new Vector3 (2.5f, 1.8f, 0);
						_selectRightTypeList.Add (_ColorSelectGo2);

						_ShapeSelectGo2 = Instantiate (_shapeSelectPrefab);
						_ShapeSelectGo2.name = "ShapeSelect2";
						_ShapeSelectGo2.transform.localPosition = new Vector3 (2.5f, 0.6f, 0);
						_selectRightTypeList.Add (_ShapeSelectGo2);

						_SmallChangeBigGo2 = Instantiate (_smallChangeBigPrefab);
						_SmallChangeBigGo2.name = "SmallChangeBig2";
						_SmallChangeBigGo2.transform.localPosition = new Vector3 (2.5f, 3, 0);
						_selectRightTypeList.Add (_SmallChangeBigGo2);

						_BigChangeSmallGo2 = Instantiate (_bigChangeSmallPrefab);
						_BigChangeSmallGo2.name = "BigChangeSmall2";
						_BigChangeSmallGo2.transform.localPosition = new Vector3 (2.5f, 4.2f, 0);
						_selectRightTypeList.Add (_BigChangeSmallGo2);

						_iOSEnterOrDownEffectList.Add (_ColorSelectGo2);
						_iOSEnterOrDownEffectList.Add (_ShapeSelectGo2);
						_iOSEnterOrDownEffectList.Add (_SmallChangeBigGo2);
						_iOSEnterOrDownEffectList.Add (_BigChangeSmallGo2);
						GetAllChildGiveList (_ColorSelectGo2.transform.Find ("ColorType").gameObject, _iOSEnterOrDownEffectList);
						GetAllChildGiveList (_ShapeSelectGo2.transform.Find ("Shapes").gameObject, _iOSEnterOrDownEffectList);
					} 
					else 
					{
						// _selectGo1 is not in the right list, so every right selector is shown
						// with its collider on and full alpha.
						GameObject hideGo = _selectGo1;
						HideOrAppearOtherSelectTypeGameobject (hideGo, true, _selectRightTypeList);
					}

					// When exactly one car is left unfilled, the left pick is keyed the way
					// EnterTheTrain keys it ("from-to" sprite names, or SmallChangeBig /
					// BigChangeSmall) and looked up in _trainTypeList.
					if (_trainTypeList.Count == _trainNumber - 1 && _trainTypeList.Count != 0) 
					{
						GameObject sg = _selectGo1;
						string oneType = null;

						if (sg.name == "ColorSelect1" || sg.name == "ShapeSelect1") 
						{
							string h = sg.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name;
							string i = sg.transform.Find ("RightSelect").GetComponent<SpriteRenderer> ().sprite.name;
							oneType = h + "-" + i;					
						} 	
						else if (sg.name == "SmallChangeBig1") 
						{
							oneType = "SmallChangeBig";	
						} 
						else if (sg.name == "BigChangeSmall1") 
						{
							oneType = "BigChangeSmall";	
						}

						int n = 0;
						foreach (string type1 in _trainTypeList) 
						{
							if (type1 == oneType) 
							{
								break;
							}
							n++;
						}
							
						// n equals Count only when the left key is new and will take the last car.
						// If the first car then holds a scale type, every right selector but the
						// matching one is dimmed and disabled, so the right pick reuses that car.
						// With _trainNumber 3 and list [SmallChangeBig, Red-Blue], a new left key
						// leaves only SmallChangeBig2 clickable.
						if (n == _trainTypeList.Count) 
						{
							if (_trainTypeList [0] == "SmallChangeBig") 
							{
								foreach (GameObject child in _selectRightTypeList) 
								{
									if (child.name != "SmallChangeBig2") 
									{
										child.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.3f);
										child.transform.GetComponent<BoxCollider2D> ().enabled = false;
									}
								}
							}

							if (_trainTypeList[0] == "BigChangeSmall") 
							{
								foreach (GameObject child in _selectRightTypeList) 
								{
									if (child.name != "BigChangeSmall2") 
									{
										child.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.3f);
										child.transform.GetComponent<BoxCollider2D> ().enabled = false;
									}
								}
							}
						}
					}

					// _originalStr is the starting object's sprite name in shape_color form. A
					// left color pick fixes the color to its "from" value with a random shape,
					// e.g. "Circle_Red". A left shape pick fixes the shape with a random color,
					// and a grow or shrink pick draws both.
					if (go.name == "ColorSelect1") 
					{
						string leftStr = go.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name;

						// Range(0, 3) yields 0 to 2, one index per entry of shapeStringArray;
						// Range(0, 4) yields 0 to 3 for colorStringArray.
						int random = UnityEngine.Random.Range (0, 3);

						_originalStr = shapeStringArray [random];
						_originalStr = _originalStr + "_" + leftStr;
					} 
					else if (go.name == "ShapeSelect1") 
					{
						string leftStr =  go.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name;

						int random1 = UnityEngine.Random.Range (0, 4);

						_originalStr = colorStringArray [random1];
						_originalStr =  leftStr + "_" + _originalStr;
					} 
					else 
					{						
						int randomShape = UnityEngine.Random.Range (0, 3);
						int randomColor = UnityEngine.Random.Range (0, 4);

						_originalStr = shapeStringArray [randomShape] + "_" + colorStringArray [randomColor];
					}
				}		
		
				// Both picks are in. The object is created and its sprite set so that it carries
				// the "from" value of each side that is a color or shape transform.
				if (go == _selectGo2) 
				{
					// Stays true until the type "4" stage, after the object has passed both
					// stations.
					_duringAnimation = true;

					_OriginalGo = Instantiate (_originalGameobjectPrefab);
			
					GameObject gg = _selectGo1;

					// Same-kind pairs use _originalStr unchanged, since the right "from" value was
					// already forced to the left's result.
					if (go.name == "ColorSelect2" && gg.name == "ColorSelect1") 
					{
						_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (_originalStr);
					} 
					else if (go.name == "ShapeSelect2" && gg.name == "ShapeSelect1") 
					{
						_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (_originalStr);
					} 
					else 
					{
						// Right color after a left grow or shrink keeps the shape part and takes
						// the color from the right "from" slot.
						if (go.name == "ColorSelect2") 
						{
							if (gg.name == "SmallChangeBig1" || gg.name == "BigChangeSmall1") 
							{
								string[] orginalArray = _originalStr.Split ('_');
								_originalStr = orginalArray [0] + "_" + go.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name;
								_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (_originalStr);
								Debug.Log (_originalStr + "!!!!!!!!!!!!!!!!!!!!!!!!!!!");
							}
						} 

						// Right shape after a left grow or shrink takes the shape from the right
						// "from" slot and keeps the color part.
						if (go.name == "ShapeSelect2") 
						{
							if (gg.name == "SmallChangeBig1" || gg.name == "BigChangeSmall1") 
							{
								string[] originalArray = _originalStr.Split ('_');
								_originalStr = go.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name  + "_" + originalArray [1];
								_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (_originalStr);
							}
						}

						// Mixed pairs take the shape from whichever selector is the shape one and
						// the color from the color one.
						if (go.name == "ShapeSelect2" && gg.name== "ColorSelect1") 
						{
							_originalStr = go.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name + "_" + gg.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name;
							_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (_originalStr);
						} 
						else if (go.name == "ColorSelect2" && gg.name == "ShapeSelect1") 
						{
							_originalStr =  gg.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name + "_" + go.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name;
							_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (_originalStr);
						} 
						else 
						{
							// A left color or shape pick with a right grow or shrink puts the left
							// "from" value in its part of _originalStr.
							if (gg.name == "ColorSelect1") 
							{
								if (go.name == "SmallChangeBig2" || go.name == "BigChangeSmall2") 
								{
									string[] originalArray = _originalStr.Split ('_');
									_originalStr = originalArray [0] + "_" + gg.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name;
									_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (_originalStr);
									Debug.Log ("物体的原始种类名" + _originalStr);
								} 
							} 

							if (gg.name == "ShapeSelect1") 
							{
								if (go.name == "SmallChangeBig2" || go.name == "BigChangeSmall2") 
								{
									string[] originalArray = _originalStr.Split ('_');
									_originalStr =  gg.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name + "_" + originalArray [1];
									_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (_originalStr);
								}
							}

							// Grow or shrink on both sides loads a fresh random shape_color sprite
							// without storing it in _originalStr.
							if (_selectGo1.name == "BigChangeSmall1" || _selectGo1.name == "SmallChangeBig1") 
							{
								if (_selectGo2.name == "BigChangeSmall2" || _selectGo2.name == "SmallChangeBig2") 
								{
									int randomShape = UnityEngine.Random.Range (0, 3);
									int randomColor = UnityEngine.Random.Range (0, 4);

									_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (shapeStringArray [randomShape] + "_" + colorStringArray [randomColor]);
								}
							}
						}
					}

					_OriginalGo.name = "Original";
					// Int arguments select the int overload, so this is 50 to 99 and the scale
					// below runs from 1.0 to 1.98.
					float scaleNumber = UnityEngine.Random.Range (50, 100);
			
					// A left shrink starts at scale 2 and a left grow at 1.2; every other pick
					// gets the random scale.
					if (_selectGo1.name == "BigChangeSmall1") 
					{
						_OriginalGo.transform.localScale = new Vector3 (2f, 2f, 2f);
					} 
					else if (_selectGo1.name=="SmallChangeBig1") 
					{
						_OriginalGo.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
					} 
					else 
					{
						_OriginalGo.transform.localScale = new Vector3 (scaleNumber / 50f, scaleNumber / 50f, scaleNumber / 50f);
					}


					// The object rises over 2 seconds to sit on top of ChangeType1: half its own
					// height, plus the middle sprite's y, plus half that station's height.
					var time = 2;
					// 1:move
					iTween.MoveTo (_OriginalGo.gameObject,iTween.Hash ("y", _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.y / 2 + _MidSprite3Go.transform.localPosition.y + _MidSprite3Go.transform.Find ("ChangeType1").GetComponent<Renderer> ().bounds.size.y / 2, "time", time));  
					// Switching type here makes the type "3" block below run after a 2 second wait
					// in this same coroutine.
					type="3";
					second = time;
				}
			}

			if (type == "3") 
			{
				int time = 3;

				yield return new WaitForSeconds(second);

				GameObject changeType1 = _selectGo1;
				GameObject changeType2 = _selectGo2;

				// Arms the Update-driven animation for the left pick. Color and shape clear
				// _isntOther and pass the "to" value in _rightStr, grow and shrink raise _isScale,
				// and _selectTypeNumber 1 marks the first station.
				switch (changeType1.name) 
				{
					case "ColorSelect1":
						string right = changeType1.transform.Find ("RightSelect").GetComponent<SpriteRenderer> ().sprite.name;
						_isntOther = false;
						_otherType = "color";
						_rightStr = right;
						_selectTypeNumber = 1;
						break;

					case "ShapeSelect1":
						string right1 = changeType1.transform.Find ("RightSelect").GetComponent<SpriteRenderer> ().sprite.name;
						_isntOther = false;
						_otherType = "shape";
						_rightStr = right1;
						_selectTypeNumber = 1;
						break;

					case "SmallChangeBig1":
						_isScale = true;
						_scaleType = "big";
						_selectTypeNumber = 1;
						break;

					case "BigChangeSmall1":
						_isScale = true;
						_scaleType = "small";
						_selectTypeNumber = 1;
						break;
				}
			}

			// Entered from EnterTheTrain with the right selector. Both selectors fly to the
			// ChangeType slot of their assigned cars over second seconds, carrying their ghost
			// copies, and the right one also carries _OriginalGo while ChangeAndDestroy fades it.
			if (type == "4") 
			{
				GameObject gg = _selectGo1;
				_instantiateLeftGoName = gg.name;
				GameObject copy1Go = _copyOriginalGo1;
				copy1Go.transform.parent = gg.transform;
				GameObject arriveGo1 = _TrainGo.transform.Find ("Body" + _leftNumberOfTrain + "/CheXiang/ChangeType").gameObject;
				// The slot is detached for a moment so its localPosition and localScale read as
				// world values, then put back under its car.
				arriveGo1.transform.parent = null;
				Vector3 arriveRect = arriveGo1.transform.localPosition;
				Vector3 arriveScale = arriveGo1.transform.localScale;
				arriveGo1.transform.parent = _TrainGo.transform.Find ("Body" + _leftNumberOfTrain + "/CheXiang").transform;

				iTween.MoveTo (gg, iTween.Hash ("x", arriveRect.x, "y", arriveRect.y, "z", arriveRect.z, "time", second));
				iTween.ScaleTo (gg, iTween.Hash ("x", arriveScale.x, "y", arriveScale.y, "z", arriveScale.z, "time", second));

				// Starts the fade in ChangeAndDestroy; setting it again below changes nothing.
				_isChangeColor = true;

				GameObject gg1 = _selectGo2;
				_instantiateRightGoName = gg1.name;
				GameObject copy2Go = _copyOriginalGo2;
				copy2Go.transform.parent = gg1.transform;

				// Parenting _OriginalGo under the right selector makes it travel with that
				// selector until the fade destroys it.
				GameObject originalGo = _OriginalGo;
				originalGo.transform.parent = gg1.transform;

				GameObject arriveGo2 = _TrainGo.transform.Find("Body" + _rightNumberOfTrain + "/CheXiang/ChangeType").gameObject;
				arriveGo2.transform.parent = null;
				Vector3 arriveRect2 = arriveGo2.transform.localPosition;
				Vector3 arriveScale2 = arriveGo2.transform.localScale;
				arriveGo2.transform.parent = _TrainGo.transform.Find ("Body" + _rightNumberOfTrain + "/CheXiang").transform;

				iTween.MoveTo (gg1, iTween.Hash ("x", arriveRect2.x, "y", arriveRect2.y, "z", arriveRect2.z, "time", second));
				iTween.ScaleTo (gg1, iTween.Hash ("x", arriveScale2.x, "y", arriveScale2.y, "z", arriveScale2.z, "time", second));

				_isChangeColor = true;

				yield return new WaitForSeconds(second);

				_duringAnimation = false;

				// Once in place the selectors can no longer be picked. They leave the lists,
				// become children of their cars, and each target car's Color child is shown.
				_selectLeftTypeList.Remove(gg);
				_selectRightTypeList.Remove(gg1);
				_iOSEnterOrDownEffectList.Remove(gg);
				_iOSEnterOrDownEffectList.Remove(gg1);

				gg.transform.parent = _TrainGo.transform.Find ("Body" + _leftNumberOfTrain + "/CheXiang").transform;
				gg1.transform.parent = _TrainGo.transform.Find ("Body" + _rightNumberOfTrain + "/CheXiang").transform;

				_TrainGo.transform.Find ("Body" + _leftNumberOfTrain + "/CheXiang/Color").gameObject.SetActive (true);
				_TrainGo.transform.Find ("Body" + _rightNumberOfTrain + "/CheXiang/Color").gameObject.SetActive (true);


				// While cars remain unfilled, a fresh selector of the same kind replaces each used
				// one at its saved position. The left replacement is shown at once; the right one
				// starts hidden until the next left pick reaches the type "2" stage.
				if (_trainNumber != _trainTypeList.Count) 
				{	

					switch (_instantiateLeftGoName) 
					{
						case "ColorSelect1":
							_ColorSelectGo1 = Instantiate (_colorSelectPrefab);
							_ColorSelectGo1.name = "ColorSelect1";
							_ColorSelectGo1.transform.localPosition = _onePosition;
							_selectLeftTypeList.Add (_ColorSelectGo1);
							_iOSEnterOrDownEffectList.Add (_ColorSelectGo1);
							GetAllChildGiveList (_ColorSelectGo1.transform.Find ("ColorType").gameObject, _iOSEnterOrDownEffectList);
							// Showing with true also restores any left selectors dimmed in
							// BuildSectionUI.
							HideOrAppearOtherSelectTypeGameobject (_ColorSelectGo1, true, _selectLeftTypeList);
							break;

						case "ShapeSelect1":
							_ShapeSelectGo1 = Instantiate (_shapeSelectPrefab);
							_ShapeSelectGo1.name = "ShapeSelect1";
							_ShapeSelectGo1.transform.localPosition = _onePosition;
							_selectLeftTypeList.Add (_ShapeSelectGo1);
							_iOSEnterOrDownEffectList.Add (_ShapeSelectGo1);
							GetAllChildGiveList (_ShapeSelectGo1.transform.Find ("Shapes").gameObject, _iOSEnterOrDownEffectList);
							HideOrAppearOtherSelectTypeGameobject (_ShapeSelectGo1, true, _selectLeftTypeList);
							break;

						case "SmallChangeBig1":
							_SmallChangeBigGo1 = Instantiate (_smallChangeBigPrefab);
							_SmallChangeBigGo1.name = "SmallChangeBig1";
							_SmallChangeBigGo1.transform.localPosition = _onePosition;
							_selectLeftTypeList.Add (_SmallChangeBigGo1);
							_iOSEnterOrDownEffectList.Add (_SmallChangeBigGo1);
							HideOrAppearOtherSelectTypeGameobject (_SmallChangeBigGo1, true, _selectLeftTypeList);
							break;

						case "BigChangeSmall1":
							_BigChangeSmallGo1 = Instantiate (_bigChangeSmallPrefab);
							_BigChangeSmallGo1.name = "BigChangeSmall1";
							_BigChangeSmallGo1.transform.localPosition = _onePosition;
							_selectLeftTypeList.Add (_BigChangeSmallGo1);
							_iOSEnterOrDownEffectList.Add (_BigChangeSmallGo1);
							HideOrAppearOtherSelectTypeGameobject (_BigChangeSmallGo1, true, _selectLeftTypeList);
							break;
					}

					switch (_instantiateRightGoName) 
					{
						case "ColorSelect2":
							_ColorSelectGo2 = Instantiate (_colorSelectPrefab);
							_ColorSelectGo2.name = "ColorSelect2";
							_ColorSelectGo2.transform.localPosition = _twoPosition;
							_selectRightTypeList.Add (_ColorSelectGo2);
							_iOSEnterOrDownEffectList.Add (_ColorSelectGo2);
							GetAllChildGiveList (_ColorSelectGo2.transform.Find ("ColorType").gameObject, _iOSEnterOrDownEffectList);
							_ColorSelectGo2.SetActive (false);
							break;

						case "ShapeSelect2":
							_ShapeSelectGo2 = Instantiate (_shapeSelectPrefab);
							_ShapeSelectGo2.name = "ShapeSelect2";
							_ShapeSelectGo2.transform.localPosition = _twoPosition;
							_selectRightTypeList.Add (_ShapeSelectGo2);
							_iOSEnterOrDownEffectList.Add (_ShapeSelectGo2);
							GetAllChildGiveList (_ShapeSelectGo2.transform.Find ("Shapes").gameObject, _iOSEnterOrDownEffectList);
							_ShapeSelectGo2.SetActive (false);
							break;

						case "SmallChangeBig2":
							_SmallChangeBigGo2 = Instantiate (_smallChangeBigPrefab);
							_SmallChangeBigGo2.name = "SmallChangeBig2";
							_SmallChangeBigGo2.transform.localPosition = _twoPosition;
							_selectRightTypeList.Add (_SmallChangeBigGo2);
							_iOSEnterOrDownEffectList.Add (_SmallChangeBigGo2);
							_SmallChangeBigGo2.SetActive (false);
							break;

						case "BigChangeSmall2":
							_BigChangeSmallGo2 = Instantiate (_bigChangeSmallPrefab);
							_BigChangeSmallGo2.name = "BigChangeSmall2";
							_BigChangeSmallGo2.transform.localPosition = _twoPosition;
							_selectRightTypeList.Add (_BigChangeSmallGo2);
							_iOSEnterOrDownEffectList.Add (_BigChangeSmallGo2);
							_BigChangeSmallGo2.SetActive (false);
							break;
					}
				}

				// Every car holds a type, so the train drives left linearly over _trainNumber
				// seconds to x = -6 - car width * (n - 1) - LianZi width * (n - 2). With 3 cars,
				// width 2 and LianZi width 0.5 that is -6 - 4 - 0.5 = -10.5. The type "5" block
				// then waits the same time.
				if (_trainNumber == _trainTypeList.Count) 
				{
					second = _trainNumber;
					type = "5";

					Vector3 headSize = _TrainGo.transform.Find ("Head").GetComponent<Renderer> ().bounds.size;
					Vector3 bodySize = _TrainGo.transform.Find ("Body0/CheXiang").GetComponent<Renderer> ().bounds.size;
					Vector3 lianziSize = _TrainGo.transform.Find ("Body0/LianZi").GetComponent<Renderer> ().bounds.size;

					iTween.MoveTo (_TrainGo, iTween.Hash ("x",-6 - bodySize.x * (_trainNumber - 1) - lianziSize.x * (_trainNumber - 2),"easeType","linear","time",second));
				}
			}

			// Locks input for the departure, then reports the test as correct through Finish.
			if (type == "5") 
			{
				_duringAnimation = true;

				yield return new WaitForSeconds(second);

				_currentTestIsCorrect = true;
				Finish();
			}
		}


		/// <summary>
		/// Colors the or shape one change.
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="fatherGo">Father go.</param>
		private void ColorOrShapeOneChange(GameObject go, GameObject fatherGo)
		{
			// Sets the "from" value. The clicked item is dimmed and disabled so the "to" value
			// must differ.
			go.transform.GetComponent<BoxCollider2D> ().enabled = false;
			go.transform.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.3f);



			// On a right selector every other item is re-enabled at full alpha, lifting the
			// single-item limit set by the type "1" stage once the matching item has been picked.
			if (fatherGo.name == "ColorSelect2") 
			{
				foreach (Transform childGo in fatherGo.transform.Find("ColorType").transform) 
				{
					if (childGo.name != go.name) 
					{
						childGo.transform.GetComponent<BoxCollider2D> ().enabled = true;
						childGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
					}
				}
			}

			if (fatherGo.name == "ShapeSelect2") 
			{
				foreach (Transform childGo in fatherGo.transform.Find("Shapes").transform) 
				{
					if (childGo.name != go.name) 
					{
						childGo.transform.GetComponent<BoxCollider2D> ().enabled = true;
						childGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
					}
				}
			}

			// The border takes the SC_35 sprite, the LeftSelect slot shows the picked item at
			// scale 2, and RightSelect is revealed for the next click.
			_SelectTypeBorderGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("SC_35");

			GameObject left = fatherGo.transform.Find ("LeftSelect").gameObject;
			left.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (go.name);
			left.transform.localScale = new Vector3 (2, 2, 2);		

			fatherGo.transform.Find ("RightSelect").gameObject.SetActive (true);	
		}

		/// <summary>
		/// Colors the or shape two change.
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="fatherGo">Father go.</param>
		private void ColorOrShapeTwoChange(GameObject go, GameObject fatherGo)
		{
			// Sets the "to" value and closes the palette.
			GameObject right = fatherGo.transform.Find ("RightSelect").gameObject;
			right.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (go.name);

			// Only the left "to" value is kept; the type "1" stage uses it to limit a same-kind
			// right pick.
			if (fatherGo == _selectGo1) 
			{
				_leftTypeStr2 = go.name;
			}
			
			right.transform.localScale = new Vector3 (2, 2, 2);
		

			Destroy (_SelectTypeBorderGo);
			int oriScaleNumber;
			GameObject objectGo;

			// Color selectors descend over 2 seconds and shape selectors over 1, and the type "2"
			// stage waits the same time.
			if (fatherGo.name == "ColorSelect1" || fatherGo.name == "ColorSelect2") 
			{
				objectGo = fatherGo.transform.Find("ColorType").gameObject;	
				oriScaleNumber = 2;
			} 
			else 
			{
				objectGo = fatherGo.transform.Find("Shapes").gameObject;
				oriScaleNumber = 1;
			}
			// Palette items leave the list before the palette is destroyed, so the list keeps no
			// destroyed entries.
			DeleteAllChildGiveList(objectGo, _iOSEnterOrDownEffectList);
			Destroy (objectGo);

			iTween.MoveTo (fatherGo.gameObject, iTween.Hash ("y", _MidSprite3Go.transform.localPosition.y, "time", oriScaleNumber));
			StartCoroutine (WaitForTime(oriScaleNumber,fatherGo,"2"));
		}
		#endregion

		#region Scale Change
		/// <summary>
		/// Scales the change.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="number">Number.</param>
		private void ScaleChange(string type, int number)
		{
			// Runs each frame while _isScale is set. Stage 1 handles a left grow or shrink and
			// stage 2 (_selectTypeNumber 2) a right one. The object moves right at 2 units per
			// second, and its y is recomputed each frame so it stays on top of ChangeType1 while
			// its size changes.
			if (_isScale == true) 
			{
				if (_selectGo1.name == "BigChangeSmall1" || _selectGo1.name == "SmallChangeBig1") 
				{
					if (number == 1) 
					{
						_OriginalGo.transform.localPosition = new Vector3 (_OriginalGo.transform.localPosition.x + Time.deltaTime * 2, _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.y / 2 + _MidSprite3Go.transform.localPosition.y + _MidSprite3Go.transform.Find ("ChangeType1").GetComponent<Renderer> ().bounds.size.y / 2, 0);

						// Fires once the object's right edge reaches the station's left edge:
						// station x minus half the station's width minus half the object's width.
						if (_OriginalGo.transform.localPosition.x >= _MidSprite3Go.transform.Find ("ChangeType1").localPosition.x - _MidSprite3Go.transform.Find ("ChangeType1").GetComponent<Renderer> ().bounds.size.x / 2 - _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.x / 2) 
						{

							// The first frame at the station leaves a 30% alpha copy behind;
							// _isCopy limits this to one copy per station.
							if (_isCopy == true) 
							{
								_copyOriginalGo1 = Instantiate (_OriginalGo);
								_copyOriginalGo1.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.3f);
								_isCopy = false;
							}

							// Scale changes by one third per second in x and y for as long as the
							// object is past the entry edge.
							if (type == "big") 
							{
								_OriginalGo.transform.localScale = new Vector3 (_OriginalGo.transform.localScale.x + Time.deltaTime / 3, _OriginalGo.transform.localScale.y + Time.deltaTime / 3, 0);
							}

							if (type == "small") 
							{
								_OriginalGo.transform.localScale = new Vector3 (_OriginalGo.transform.localScale.x - Time.deltaTime / 3, _OriginalGo.transform.localScale.y - Time.deltaTime / 3, 0);
							}
						}

						// When the object's left edge passes the station's right edge, stage 1
						// ends. A right color or shape pick hands over to ColorOrShapeStartChange
						// by clearing _isntOther; otherwise _isScale stays on. Either way the next
						// driver continues at stage 2.
						if (_OriginalGo.transform.localPosition.x >= _MidSprite3Go.transform.Find ("ChangeType1").localPosition.x + _MidSprite3Go.transform.Find ("ChangeType1").GetComponent<Renderer> ().bounds.size.x / 2 + _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.x / 2) 
						{
							_isScale = false;
							_isCopy = true;

							string select2 = _selectGo2.name;

							if (select2 == "ColorSelect2" || select2 == "ShapeSelect2") 
							{
								_isntOther = false;
							} 
							else 
							{
								_isScale = true;
							}

							_selectTypeNumber = 2;
						}
					}
				}

				if (_selectTypeNumber == 2) 
				{
					_OriginalGo.transform.localPosition = new Vector3 (_OriginalGo.transform.localPosition.x + Time.deltaTime * 2, _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.y / 2 + _MidSprite3Go.transform.localPosition.y + _MidSprite3Go.transform.Find ("ChangeType1").GetComponent<Renderer> ().bounds.size.y / 2, 0);

					// The entry test uses ChangeType2's position with ChangeType1's width; the
					// exit test below uses ChangeType2's width.
					if (_OriginalGo.transform.localPosition.x >= _MidSprite3Go.transform.Find ("ChangeType2").localPosition.x - _MidSprite3Go.transform.Find  ("ChangeType1").GetComponent<Renderer> ().bounds.size.x / 2 - _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.x / 2) 
					{

						if (_isCopy == true) 
						{
							_copyOriginalGo2 = Instantiate (_OriginalGo);
							_copyOriginalGo2.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.3f);
							_isCopy = false;
						}

						GameObject gg = _selectGo2.gameObject;

						// SmallChangeBig2 grows the object and any other right pick shrinks it.
						if (gg.name == "SmallChangeBig2") 
						{
							_OriginalGo.transform.localScale = new Vector3 (_OriginalGo.transform.localScale.x + Time.deltaTime / 3, _OriginalGo.transform.localScale.y + Time.deltaTime / 3, 0);	
						} 
						else 
						{
							_OriginalGo.transform.localScale = new Vector3 (_OriginalGo.transform.localScale.x - Time.deltaTime / 3, _OriginalGo.transform.localScale.y - Time.deltaTime / 3, 0);
						}	
					}

					// Leaving the second station ends the animation, resets the stage to 1 and
					// hands over to EnterTheTrain.
					if (_OriginalGo.transform.localPosition.x >= _MidSprite3Go.transform.Find ("ChangeType2").localPosition.x + _MidSprite3Go.transform.Find ("ChangeType2").GetComponent<Renderer> ().bounds.size.x / 2 + _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.x / 2) 
					{
						_isScale = false;
						_isCopy = true;

						string select2 = _selectGo2.name;

						_selectTypeNumber = 1;

						EnterTheTrain ();
					}
				}
			}
		}
		#endregion

		#region Color Or Shape Change
		/// <summary>
		/// Colors the or shape start change.
		/// </summary>
		/// <param name="typeStr">Type string.</param>
		/// <param name="rightStr">Right string.</param>
		/// <param name="originalStr">Original string.</param>
		/// <param name="number">Number.</param>
		private void ColorOrShapeStartChange(string typeStr, string rightStr, string originalStr, int number)
		{

			// Counterpart of ScaleChange for color and shape swaps, running while _isntOther is
			// false, with the same 2 units per second slide and ghost copies.
			if (_isntOther == false) 
			{

				if (_selectGo1.name == "ColorSelect1" || _selectGo1.name == "ShapeSelect1") 
				{
					if (number == 1) 
					{
						_OriginalGo.transform.localPosition = new Vector3 (_OriginalGo.transform.localPosition.x + Time.deltaTime * 2, 
							_OriginalGo.transform.GetComponent<Renderer> ().bounds.size.y / 2 +
							_MidSprite3Go.transform.localPosition.y + _MidSprite3Go.transform.Find ("ChangeType1").GetComponent<Renderer> ().bounds.size.y / 2, 0);

						if (_OriginalGo.transform.localPosition.x >= _MidSprite3Go.transform.Find ("ChangeType1").localPosition.x - _MidSprite3Go.transform.Find ("ChangeType1").GetComponent<Renderer> ().bounds.size.x / 2 - _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.x / 2) {
							if (_isCopy == true) 
							{
								_copyOriginalGo1 = Instantiate (_OriginalGo);
								_copyOriginalGo1.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.3f);
								_isCopy = false;
							}
						}

						// At the station's center the sprite is swapped once, guarded by
						// _isChange. A color swap keeps the shape part of originalStr and appends
						// the "to" value, so "Circle_Red" with rightStr "Blue" becomes
						// "Circle_Blue". A shape swap keeps the color part instead.
						if (_OriginalGo.transform.localPosition.x >= _MidSprite3Go.transform.Find ("ChangeType1").localPosition.x) 
						{
						

							if (_isChange == true) 
							{
								if (typeStr == "color") 
								{
									string[] originalArray = originalStr.Split ('_');
									string original = originalArray [0];

									string rightChange = original + "_" + rightStr;

									_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (rightChange);
								} 
								else 
								{
									string[] originalArray = originalStr.Split ('_');
									string original = originalArray [1];

									string rightChange = rightStr + "_" + original;

									_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (rightChange);
								}
								_isChange = false;
							}
						}
					

						// Stage 1 ends as the object's right edge reaches ChangeType2, and the
						// right pick decides which driver takes stage 2.
						if (_OriginalGo.transform.localPosition.x >= _MidSprite3Go.transform.Find ("ChangeType2").localPosition.x - _MidSprite3Go.transform.Find ("ChangeType2").GetComponent<Renderer> ().bounds.size.x / 2 - _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.x / 2) 
						{
							_isntOther = true;
							_isCopy = true;
							_isChange = true;

							string select2 = _selectGo2.name;

							if (select2 == "ColorSelect2" || select2 == "ShapeSelect2") 
							{
								_isntOther = false;
							} 
							else 
							{
								_isScale = true;
							}

							_selectTypeNumber = 2;
						}
					}
				}

				if (_selectTypeNumber == 2) 
				{
					_OriginalGo.transform.localPosition = new Vector3 (_OriginalGo.transform.localPosition.x + Time.deltaTime * 2, 
						_OriginalGo.transform.GetComponent<Renderer> ().bounds.size.y / 2 + _MidSprite3Go.transform.localPosition.y + _MidSprite3Go.transform.Find ("ChangeType1").GetComponent<Renderer> ().bounds.size.y / 2, 0);

					// In this stage the copy is made on the first frame, with no edge test.
					if (_isCopy == true) 
					{
						_copyOriginalGo2 = Instantiate (_OriginalGo);
						_copyOriginalGo2.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.3f);
						_isCopy = false;
					}


					// The second swap reads the current sprite name, so it builds on the first
					// station's result. ColorSelect2 replaces the color part and any other right
					// pick replaces the shape part, using the right "to" value.
					if (_OriginalGo.transform.localPosition.x >= _MidSprite3Go.transform.Find ("ChangeType2").localPosition.x) 
					{
						if (_isChange == true) 
						{
 
							GameObject gg = _selectGo2.gameObject;

							if (gg.name == "ColorSelect2") 
							{
								string[] originalArray = _OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite.name.Split ('_');
								string original = originalArray [0];

								string right = gg.transform.Find ("RightSelect").GetComponent<SpriteRenderer> ().sprite.name;

								string rightChange = original + "_" + right;
								Debug.Log (rightChange + "!!!!!!!!!!!!!!!!!!!!");

								_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (rightChange);	

								typeStr = "color";
							} 
							else 
							{
								string[] originalArray = _OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite.name.Split ('_');
								string original = originalArray [1];

								string right = gg.transform.Find ("RightSelect").GetComponent<SpriteRenderer> ().sprite.name;

								string rightChange = right + "_" + original;

								_OriginalGo.transform.GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> (rightChange);	

								Debug.Log (rightChange + "!!!!!!!!!!!!!!!!!!!!");

								typeStr = "shape";
							}

							_isChange = false;
						}
					}

					// Past ChangeType2 the flags are reset for the next pair, and EnterTheTrain
					// assigns cars.
					if (_OriginalGo.transform.localPosition.x >= _MidSprite3Go.transform.Find ("ChangeType2").localPosition.x + _MidSprite3Go.transform.Find ("ChangeType2").GetComponent<Renderer> ().bounds.size.x / 2 + _OriginalGo.transform.GetComponent<Renderer> ().bounds.size.x / 2) 
					{
						_isntOther = true;
						_isCopy = true;
						_isChange = true;

						string select2 = _selectGo2.name;

						_selectTypeNumber = 1;

						EnterTheTrain ();
					}
				}
			}
		}
		#endregion

		#region Enter The Train
		/// <summary>
		/// Enters the train.
		/// </summary>
		private void EnterTheTrain()
		{	
			// Keys each pick by its transform. A color or shape pick becomes its "from" and "to"
			// sprite names joined by "-", e.g. "Red-Blue"; grow and shrink use fixed keys. Each
			// distinct key owns one car, indexed by its position in _trainTypeList.
			string leftType = null;
			string rightType = null;

			GameObject changeType1 = _selectGo1 ;
	
			if (changeType1.name == "ColorSelect1" || changeType1.name == "ShapeSelect1") 
			{		
				string  leftImage = changeType1.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name;
				string rightImage = changeType1.transform.Find ("RightSelect").GetComponent<SpriteRenderer> ().sprite.name;

				leftType = leftImage + "-" + rightImage;
			} 
			else if (changeType1.name == "SmallChangeBig1") 
			{
				leftType = "SmallChangeBig";
			} 
			else if (changeType1.name == "BigChangeSmall1") 
			{
				leftType = "BigChangeSmall";		
			}

			GameObject changeType2 = _selectGo2;

			if (changeType2.name == "ColorSelect2" || changeType2.name == "ShapeSelect2") 
			{
				string leftImage = changeType2.transform.Find ("LeftSelect").GetComponent<SpriteRenderer> ().sprite.name;
				string rightImage = changeType2.transform.Find ("RightSelect").GetComponent<SpriteRenderer> ().sprite.name;

				rightType = leftImage + "-" + rightImage;	
			} 
			else if (changeType2.name == "SmallChangeBig2") 
			{
				rightType = "SmallChangeBig";
			}
			else if (changeType2.name == "BigChangeSmall2") 
			{
				rightType = "BigChangeSmall";		
			}

			Debug.Log (leftType+ "!!!!!!!!!!!!!!!" +rightType);

			// First pair: equal keys share car 0, and different keys take cars 0 and 1.
			if (_trainTypeList.Count == 0) 
			{
				if (leftType == rightType) 
				{
					_leftNumberOfTrain = 0.ToString ();
					_rightNumberOfTrain = 0.ToString ();

					_trainTypeList.Add (leftType);
				}

				if (leftType != rightType) 
				{
					_leftNumberOfTrain = 0.ToString ();
					_rightNumberOfTrain = 1.ToString ();

					_trainTypeList.Add (leftType);
					_trainTypeList.Add (rightType);
				}
			} 
			else 
			{
				if (leftType != rightType) 
				{
					// A key found at i takes car i. Otherwise, at the last element the key is
					// appended with the old Count as its car, and the loop then meets the appended
					// entry and breaks with the same index. With list [SmallChangeBig] and key
					// "Red-Blue", i = 0 misses, car 1 is assigned and the key added, then i = 1
					// matches.
					for (int i = 0; i < _trainTypeList.Count; i++) 
					{
						if (leftType == _trainTypeList [i]) 
						{
							_leftNumberOfTrain = i.ToString();				
							break;
						}
						else if (_trainTypeList.Count == i + 1)
						{
							_leftNumberOfTrain = _trainTypeList.Count.ToString();

							_trainTypeList.Add (leftType);
						}
					}

					for (int i = 0; i < _trainTypeList.Count; i++) 
					{
						if (rightType == _trainTypeList [i]) 
						{
							_rightNumberOfTrain = i.ToString();							
							break;
						}
						else if (_trainTypeList.Count == i + 1)
						{
							_rightNumberOfTrain = _trainTypeList.Count.ToString();

							_trainTypeList.Add (rightType);
						}
					}
					
				} 
				else 
				{
					// Equal keys share one car, whether it already exists or is new.
					for (int i = 0; i < _trainTypeList.Count; i++) 
					{
						if (leftType == _trainTypeList [i]) 
						{
							_leftNumberOfTrain = i.ToString();
							_rightNumberOfTrain = i.ToString();
							
							break;
						}
						else if (_trainTypeList.Count == i + 1)
						{
							_leftNumberOfTrain = _trainTypeList.Count.ToString();
							_rightNumberOfTrain = _trainTypeList.Count.ToString();

							_trainTypeList.Add (leftType);
						}
					}
				}
				
			}
			// Hands the right selector to the type "4" stage, which moves both selectors over 2
			// seconds.
			StartCoroutine (WaitForTime (2, changeType2, "4"));
		}
		#endregion

		#region Color Change
		/// <summary>
		/// The _isOneChange.
		/// </summary>
		private float _isOneChange = 1;

		/// <summary>
		/// Changes the and destroy.
		/// </summary>
		private void ChangeAndDestroy()
		{
			// _isOneChange starts at 1, serves as the object's alpha and drops by the frame time.
			// When it reaches 0.3, about 0.7 seconds in, the object and both ghost copies are
			// destroyed and the timer is reset for the next pair.
			if (_isChangeColor == true) 
			{
				GameObject destroyGo = _OriginalGo;
				_isOneChange -= Time.deltaTime;
				if (_isOneChange <= 0.3f) 
				{
					Destroy (destroyGo);
					Destroy (_copyOriginalGo1);
					Destroy (_copyOriginalGo2);
		
					_isChangeColor = false;
					_isOneChange = 1;
				} 
				else 
				{
					destroyGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, _isOneChange);
				}
			}
		}
		#endregion
	
		#endregion

		#region Section Events Handlers
		/// <summary>
		/// Finish this instance.
		/// </summary>
		private void Finish()
		{
			if (_currentTestIsCorrect)
			{
				_currentTest++;

				// Progress is _currentTest / 3, e.g. 1/3 after the first test and 1 after the
				// third.
				float progressFrac = _currentTest / (float)_maxTest;

				UpdateStatusBarOnSuccess(progressFrac);

				// p_player is moved far above the scene, and 0.7 seconds later GetInformation
				// places it at BeaconRight.
				p_player.transform.position = new Vector3(0, 100, 0);

				// Invoke finds GetInformation by its name string, so renaming that method breaks
				// this call without a compile error.
				Invoke ("GetInformation", 0.7f);
			}
			else 
			{
				UpdatePlayerOnFailure();
				UpdateStatusBarOnFailure();
			}
		}

		/// <summary>
		/// Gets the information.
		/// </summary>
		private void GetInformation()
		{
			// Looks up BeaconRight by name on each call.
			p_player.transform.position = GameObject.Find("BeaconRight").transform.position;
		}

		/// <summary>
		/// Waits the on failure.
		/// </summary>
		/// <returns>The WaitOnFailure.</returns>
		private IEnumerator WaitOnFailure()
		{	
			// Waits one second before OnTestFinished.
			yield return new WaitForSeconds(1);
			OnTestFinished ();
		}

		/// <summary>
		/// Updates the player on failure.
		/// </summary>
		private void UpdatePlayerOnFailure()
		{
			// A private method with the base's name that only forwards to the base version.
			base.UpdatePlayerOnFailure ();
		}

		/// <summary>
		/// News the test.
		/// </summary>
		protected override void NewTest()
		{
			// A replay can interrupt a selection whose border is still up, so that border is
			// destroyed first.
			if (_isReplay == true) 
			{
				Destroy (_SelectTypeBorderGo);
			}

					// Destroying _TrainGo also removes the selectors already parented into its
					// cars.
					Destroy (_MidSprite3Go);
					Destroy (_ColorSelectGo1);
					Destroy (_ShapeSelectGo1);
					Destroy (_SmallChangeBigGo1);
					Destroy (_BigChangeSmallGo1);
					Destroy (_ColorSelectGo2);
					Destroy (_ShapeSelectGo2);
					Destroy (_SmallChangeBigGo2);
					Destroy (_BigChangeSmallGo2);
					Destroy (_TrainGo);

					// The lists are replaced, not cleared; BuildSectionUI refills them and relies
					// on _trainTypeList being empty.
					_selectLeftTypeList = new List<GameObject>();
					_selectRightTypeList = new List<GameObject>();
					_trainTypeList = new List<string>();
					_iOSEnterOrDownEffectList = new List<GameObject> ();

					BuildSectionUI();
		}

		/// <summary>
		/// Redoes the current test.
		/// </summary>
		private void RedoCurrentTest()
        {
			// Same guard as in MouseActions.
			if (_duringAnimation)
			{
				return;
			}

			_currentTestIsCorrect = true;
			// _isReplay makes NewTest destroy the border and makes BuildSectionUI keep the current
			// _trainNumber.
			_isReplay = true;
		    NewTest();
		}
		#endregion

		#region End Game Methods

		/// <summary>
		/// Inits the barrier.
		/// </summary>
		private void InitBarrier()
		{
		}
		#endregion
}
