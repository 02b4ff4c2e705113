/*
 * Runs one ordering mini-game section in which each test shows two to four walls carrying 1 to 10
 * stars, arrows that swap neighbouring walls, and a bouncing screw that starts the check when
 * clicked. InitGameVariables draws the star counts and start side for all tests up front into
 * numList and isRight, and BuildSectionUI builds the current test's objects under one parent
 * object. MouseActions routes arrow clicks to MoveAnimation, which swaps two walls on screen and
 * in wallList, and screw clicks to StartAnimation. StartAnimation compares the walls' star counts
 * in wallList order, plays a climb, hole or fall sequence and passes the result to Finish. Update
 * bobs the screw while isJump is set, and m_duringAnimation shuts out input while a coroutine is
 * moving things.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Depends on members inherited from SectionManager (p_assetBundle, p_player, p_statusBar, p_redo,
/// p_blocked and the success and failure update methods), so their setup in the base class must be
/// in place before BuildSectionUI runs.
/// </summary>
public class MCOrderSortManager : SectionManager {
	
	/// <summary>
	/// Root object for every object of the current test (bar, hole, walls, screw, arrows); NewTest
	/// destroys it as a whole, so anything built for a test must be parented here to be cleared.
	/// </summary>
	GameObject parentGo;
	
	/// <summary>
	/// Hole whose x position is the target of the screw's final hops in the success and failure
	/// animations.
	/// </summary>
	GameObject holeGo;
	
	/// <summary>
	/// Holds the wall most recently instantiated by the BuildSectionUI loop; wallList is what later
	/// code reads.
	/// </summary>
	GameObject wallGo;
	
	GameObject screwGo;
	
	/// <summary>
	/// Counts presses handled by MouseDown; BuildSectionUI resets it to 0 for each test.
	/// </summary>
	int clickNum;
	
	/// <summary>
	/// While true and the base class is not blocking, Update moves every object in jumpList up and
	/// down; StartAnimation clears it before moving the screw with iTween so the two motions do not
	/// fight.
	/// </summary>
	bool isJump;
	
	/// <summary>
	/// Lower bound of the bounce in Update. BuildSectionUI starts it at the screw's start height,
	/// and each wall climb in StartAnimation resets it to the screw's new height so later code can
	/// snap the screw back to it.
	/// </summary>
	float o_y;
	
	/// <summary>
	/// Bounce height above o_y; BuildSectionUI sets it to 1.2.
	/// </summary>
	float hight;
	
	/// <summary>
	/// Objects that Update bobs; index i lines up with isUp[i]. Only the screw is added.
	/// </summary>
	List<GameObject> jumpList;
	
	/// <summary>
	/// Walls in vertical slot order: index i sits at y = -1 + 2i (or -1 + 1.5i for the four-wall
	/// level). Each wall's name is its star count, which is what every order check parses.
	/// </summary>
	List<GameObject> wallList;
	
	/// <summary>
	/// One array per test holding distinct star counts drawn from 1 to 10; the array length is 2, 3
	/// or 4 depending on the level, and the order is the bottom-to-top order in which walls are
	/// first built.
	/// </summary>
	List<int[]> numList;
	
	/// <summary>
	/// Direction flag per jumpList entry: true moves the object up this frame, false moves it down.
	/// </summary>
	List<bool> isUp;
	
	/// <summary>
	/// Per-test coin flip deciding which side the screw starts on and which way walls fan out and
	/// stars are cleared.
	/// </summary>
	bool[] isRight;
	
	int m_currentTest;
	
	/// <summary>
	/// Number of tests in the section; Finish divides the completed count by it for the status bar
	/// percentage.
	/// </summary>
	int m_maxTest = 7;
	
	/// <summary>
	/// Result of the screw's run, set by StartAnimation just before it calls Finish.
	/// </summary>
	bool m_currentTestIsCorrect;
	
	/// <summary>
	/// Set while MoveAnimation or StartAnimation runs; MouseActions and RedoCurrentTest ignore
	/// input while it is true. BuildSectionUI clears it.
	/// </summary>
	bool m_duringAnimation;
	
	/// <summary>
	/// Level read from GameController: 0 gives two walls, 1 gives three, and any other value takes
	/// the four-wall branches.
	/// </summary>
	int m_currentLevel;
	
	/// <summary>
	/// Object the pointer last entered; the tablet path only turns a release into a click while
	/// this is set, and only an exit from this same object clears it.
	/// </summary>
	GameObject m_isDown;
	
	/// <summary>
	/// Prefab from the asset bundle whose named children (BarBg, Hole, Wall, Screw, Arrow) are
	/// cloned to build each test.
	/// </summary>
	GameObject Section_Prefab;
	
	GameObject m_iOSConfirmButton;
	
	/// <summary>
	/// When set, RedoCurrentTest clears its highlight before rebuilding.
	/// </summary>
	GameObject m_confirmedResult;
	
	#region initial functions
	
	/// <summary>
	/// Order matters: the common UI and asset bundle must be ready before BuildSectionUI uses
	/// p_assetBundle and Section_Prefab, and InitGameVariables must fill numList and isRight before
	/// BuildSectionUI indexes them with m_currentTest.
	/// </summary>
	void Start() {
		// Build Status Bar;
		base.BuildCommonUI();
		// Load asset bundle
		this.LoadAssetBundle();
		// Init font
		this.InitAllfont();
		// Init game variables
		this.InitGameVariables();
		// Start first test
		this.m_currentTest = 0;
		this.BuildSectionUI();
	}
	
	void Update() {
		// Bobbing is frame-based, at 0.025 units per frame. With o_y = -3.74 and hight = 1.2, the
		// screw climbs until y >= -2.54, then falls until y <= -3.74, then turns again.
		if (this.isJump && !this.p_blocked) {
			for (int i = 0; i < this.jumpList.Count; ++i) {
				GameObject go = this.jumpList[i];
				// Moves first and then tests the bounds, so the object can pass a bound by up to
				// one step before its direction flips.
				if (this.isUp[i]) {
					go.transform.position = new Vector3(go.transform.position.x,go.transform.position.y + 0.025f,0);
				} else {
					go.transform.position = new Vector3(go.transform.position.x,go.transform.position.y - 0.025f,0);
				}
				float p_y = go.transform.position.y;
				// The else-if means that on a frame where both bounds somehow hold, only the top
				// test is applied.
				if (p_y >= this.o_y+this.hight) {
					this.isUp[i] = false;
				} else if (p_y <= this.o_y) {
					this.isUp[i] = true;
				} 
			}
		}
	}
	
	protected override void LoadAssetBundle() {
		// Only the prefab is loaded here; the background sprite is loaded each time BuildSectionUI
		// runs.
		this.Section_Prefab = this.p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}
	
	protected override void InitGameVariables() {
		// Load Level
		this.m_currentLevel = GameController.Instance.currentLevel;
		// Load Test
		this.numList = new List<int[]>();
		// One side flag per test, sized to m_maxTest, filled in the same loop as numList so both
		// are indexed by m_currentTest.
		this.isRight = new bool[this.m_maxTest];
		// The three branches differ only in how many numbers they draw (2, 3 or 4); every branch
		// draws the side flag first.
		for (int i = 0; i < this.m_maxTest; ++i) {
			if (this.m_currentLevel == 0) {
				// The integer overload of Random.Range excludes its maximum, so this yields 0 or
				// 1, an even coin flip for isRight.
				int a = Random.Range(0, 2);
				if (a == 1) {
					this.isRight[i] = true;
				} else {
					this.isRight[i] = false;
				}
				// A fresh pool of 1 to 10 is built for every test. Each drawn value is removed
				// before the next draw, so a test never repeats a star count; for example, drawing
				// 7 leaves nine values, so nums[1] can be anything but 7.
				List<int> randomList = new List<int>();
				int[] nums = new int[2];
				for (int his = 1; his <= 10; ++his) {
					randomList.Add(his);
				}
				// Random.Range with integers picks an index from 0 to Count - 1, so every
				// remaining value is equally likely.
				nums[0] = randomList[UnityEngine.Random.Range(0, randomList.Count)];
				randomList.Remove(nums[0]);
				nums[1] = randomList[UnityEngine.Random.Range(0, randomList.Count)];
				this.numList.Add(nums);
			} else if (this.m_currentLevel == 1) {
				int a = Random.Range(0, 2);
				if (a == 1) {
					this.isRight[i] = true;
				} else {
					this.isRight[i] = false;
				}
				List<int> randomList = new List<int>();
				// Three distinct counts for the three-wall level, drawn the same way as the
				// two-wall case with one more removal.
				int[] nums = new int[3];
				for (int his = 1; his <= 10; ++his) {
					randomList.Add(his);
				}
				nums[0] = randomList[UnityEngine.Random.Range(0, randomList.Count)];
				randomList.Remove(nums[0]);
				nums[1] = randomList[UnityEngine.Random.Range(0, randomList.Count)];
				randomList.Remove(nums[1]);
				nums[2] = randomList[UnityEngine.Random.Range(0, randomList.Count)];
				this.numList.Add(nums);
			} else {
				int a = Random.Range(0, 2);
				if (a == 1) {
					this.isRight[i] = true;
				} else {
					this.isRight[i] = false;
				}
				List<int> randomList = new List<int>();
				// Four distinct counts, drawn from a pool shrinking from 10 to 7 entries.
				int[] nums = new int[4];
				for (int his = 1; his <= 10; ++his) {
					randomList.Add(his);
				}
				nums[0] = randomList[UnityEngine.Random.Range(0, randomList.Count)];
				randomList.Remove(nums[0]);
				nums[1] = randomList[UnityEngine.Random.Range(0, randomList.Count)];
				randomList.Remove(nums[1]);
				nums[2] = randomList[UnityEngine.Random.Range(0, randomList.Count)];
				randomList.Remove(nums[2]);
				nums[3] = randomList[UnityEngine.Random.Range(0, randomList.Count)];
				this.numList.Add(nums);
			}
		}
	}
	
	private void InitAllfont() {
		Font defaultChinese = ResourceManager.Instance.defaultChineseFont;
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}
	#endregion
	
	#region build game section
	
	/// <summary>
	/// Rebuilds the whole test from numList[m_currentTest] and isRight[m_currentTest] and resets
	/// the per-test state, so a rebuild after a failure (which leaves m_currentTest unchanged)
	/// shows the same numbers in their original order and the screw on the same side.
	/// </summary>
	protected override void BuildSectionUI() {
		// Puts the player at a fixed start position for each test.
		this.p_player.transform.position = new Vector3(-9f,-4.46f+1.42f,0);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");
		this.m_duringAnimation = false;
		this.isJump = false;
		this.isUp = new List<bool>();
		this.jumpList = new List<GameObject>();
		this.wallList = new List<GameObject>();
		this.hight = 1.2f;
		this.clickNum = 0;
		// Every object below is parented to this root so NewTest can remove the test with one
		// Destroy.
		this.parentGo = new GameObject("Parent");
		GameObject barGo = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		barGo.transform.parent = this.parentGo.transform;
		this.holeGo = Instantiate(Section_Prefab.transform.Find("Hole").gameObject);
		this.holeGo.transform.parent = this.parentGo.transform;
		int[] nums = this.numList[this.m_currentTest];
		for (int i = 0; i < nums.Length; ++i) {
			// Walls are created bottom to top. For level 0 the loop places them at y = -1 and y =
			// 1; for level 1 at -1, 1 and 3.
			this.wallGo = Instantiate(Section_Prefab.transform.Find("Wall").gameObject);
			// The star count is stored as the wall's name because StartAnimation and the sort read
			// the values back with int.Parse on the name.
			this.wallGo.name = nums[i].ToString();
			// Activates child stars 1 through nums[i] under the Star child, so a wall named 4
			// shows stars 1 to 4.
			for (int j = 1; j <= nums[i]; ++j) {
				this.wallGo.transform.Find("Star/"+j.ToString()).gameObject.SetActive(true);
			}
			float x = 0;
			float y = -1f + i*2f;
			// The four-wall level shrinks walls to 0.7 and packs them tighter, giving y = -1, 0.5,
			// 2 and 3.5 so all four fit.
			if (this.m_currentLevel > 1) {
				this.wallGo.transform.localScale = new Vector3(0.7f,0.7f,0);
				y = -1f + i*1.5f;
			}
			this.wallGo.transform.position = new Vector3(x,y,0);
			this.wallGo.transform.parent = this.parentGo.transform;
			this.wallList.Add(this.wallGo);
		}
		this.screwGo = Instantiate(Section_Prefab.transform.Find("Screw").gameObject);
		this.screwGo.name = "Screw";
		this.screwGo.transform.parent = this.parentGo.transform;
		// The screw starts at half alpha; MouseEnter raises it to full and MouseExit sets it back
		// to half as a hover cue.
		this.screwGo.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
		this.screwGo.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
		// The collider gives the screw a clickable area; StartAnimation disables it so the screw
		// cannot start a second run.
		this.screwGo.AddComponent<BoxCollider2D>();
		this.screwGo.AddComponent<OnMouseAction>();
		// isRight true places the screw at x = -6.8 and false at x = 6.8, both at the y that o_y
		// is set to below, so the bounce starts from the screw's resting height.
		if (this.isRight[this.m_currentTest]) {
			this.screwGo.transform.position = new Vector3(-6.8f,-3.74f,0);
		} else {
			this.screwGo.transform.position = new Vector3(6.8f,-3.74f,0);
		}
		this.jumpList.Add(this.screwGo);
		this.o_y = -3.74f;
		// Starts the screw moving up, matching its position at the bottom bound.
		this.isUp.Add(true);
		GameObject arGo = Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
		// Each arrow sits at x = 4.7, halfway between two neighbouring walls; with walls at y = -1
		// and 1 this first arrow is at y = 0. The name "0_1" is the pair of wallList indices that
		// MoveAnimation parses to decide which walls to swap.
		arGo.transform.position = new Vector3(4.7f,(this.wallList[0].transform.position.y+this.wallList[1].transform.position.y)/2f,0);
		arGo.transform.parent = this.parentGo.transform;
		arGo.name = "0_1";
		// Adds one more arrow per extra wall, named by the wallList indices it swaps; for level 1
		// with walls at 1 and 3, arrow "1_2" sits at y = 2.
		if (this.m_currentLevel == 1) {
			GameObject ar2Go = Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
			ar2Go.transform.position = new Vector3(4.7f,(this.wallList[1].transform.position.y+this.wallList[2].transform.position.y)/2f,0);
			ar2Go.transform.parent = this.parentGo.transform;
			ar2Go.name = "1_2";
		} else if (this.m_currentLevel == 2) {
			GameObject ar2Go = Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
			ar2Go.transform.position = new Vector3(4.7f,(this.wallList[1].transform.position.y+this.wallList[2].transform.position.y)/2f,0);
			ar2Go.transform.parent = this.parentGo.transform;
			ar2Go.name = "1_2";
			GameObject ar3Go = Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
			ar3Go.transform.position = new Vector3(4.7f,(this.wallList[2].transform.position.y+this.wallList[3].transform.position.y)/2f,0);
			ar3Go.transform.parent = this.parentGo.transform;
			ar3Go.name = "2_3";
		}
		// Bobbing starts only after the screw, o_y and isUp are all set, since Update reads all
		// three.
		this.isJump = true;
	}
	
	/// <summary>
	/// Tablet input path: a press ("down") only highlights and records the object, a release ("up")
	/// while some object is recorded performs the click, and an exit from the recorded object
	/// clears the highlight and the record.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {
		if (eventString == "down") {
			// mouse move enter game object
			this.MouseEnter(sender);
		} 
		// Checks only that some object is recorded, not that it is the sender, so the release
		// itself decides which object is clicked.
		if (eventString == "up" && this.m_isDown) {
			// mouse down select
			this.MouseDown(sender);
		}
		if (eventString == "exit" && this.m_isDown == sender) {
			// mouse exit game object area
			this.MouseExit(sender);
			this.m_isDown = null;
		}
	}
	
	/// <summary>
	/// Input gate: ignores everything during an animation, gives the base class the event first,
	/// then stops if the base class has blocked input. After that, the redo button is handled and
	/// status bar children are skipped before game objects are dispatched by platform.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		//if this point is determined as wrong; or mouse is during animation; no more interaction. 
		if (this.m_duringAnimation) {
			return;
		}
		// Runs before the p_blocked check so the base class still sees events that this section
		// then ignores.
		base.MouseActions(sender, eventString);		
		//	if test is ongoing; no more interaction.
		if (this.p_blocked) {
			return;
		}
		// Redo fires on "down" and then falls through; since the redo button is expected under the
		// status bar, the next check returns before it reaches the game-object handlers.
		if (sender == this.p_redo && eventString == "down") {
			this.RedoCurrentTest();
		}
		// Status bar elements are handled only by the base class and the redo check above.
		if (sender.transform.parent == this.p_statusBar.transform) {
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			this.iOSMouseActions(sender, eventString);
		} else {
			// Desktop path: hover highlights, press clicks at once, release does nothing, and any
			// other event string (exit) removes the highlight.
			if (eventString == "enter") {
				// mouse move enter game object
				this.MouseEnter(sender);
			} else if (eventString == "down") {
				// mouse down select
				this.MouseDown(sender);
			} else if (eventString == "up") {
				
			} else {
				// mouse exit game object area
				this.MouseExit(sender);
			}
		}
	}
	
	/// <summary>
	/// Only the object named "Screw" starts the check; every other clickable object is taken to be
	/// an arrow whose name has the "a_b" form that MoveAnimation parses.
	/// </summary>
	void MouseDown(GameObject sender) {
		this.clickNum ++;
		if (sender.name == "Screw") {
			StartCoroutine(this.StartAnimation(sender));
		} else {
			StartCoroutine(this.MoveAnimation(sender));
		}
	}
	
	/// <summary>
	/// Arrows show hover through an "Enter" child object; the screw shows it by raising the alpha
	/// of its Head and Foot sprites, so each kind has its own highlight reset.
	/// </summary>
	void MouseExit(GameObject sender) {
		if (sender.name != "Screw") {
			sender.transform.Find("Enter").gameObject.SetActive(false);
		} else {
			sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
			sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
		}
	}
	
	/// <summary>
	/// Records the sender as the current pointer target before highlighting, which the tablet path
	/// needs in order to accept the release.
	/// </summary>
	void MouseEnter(GameObject sender) {
		this.m_isDown = sender;
		if (sender.name != "Screw") {
			sender.transform.Find("Enter").gameObject.SetActive(true);
		} else {
			sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = Vector4.one;
			sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = Vector4.one;
		}
	}
	
	/// <summary>
	/// Swaps the two walls named by the arrow in about one second: both first meet at the midpoint
	/// height, one at x = -2 and one at x = 2, then each moves to the other's old position. For
	/// arrow "1_2" on level 1 the walls start at y = 1 and y = 3, meet at y = 2, then end at y = 3
	/// and y = 1.
	/// </summary>
	IEnumerator MoveAnimation(GameObject sender) {
		// Clears the arrow's highlight first, since input is blocked and no exit event will be
		// handled during the animation.
		this.MouseExit(sender);
		this.m_duringAnimation = true;
		string[] nameArr = sender.name.Split('_');
		int n1 = int.Parse(nameArr[0]);
		// The start positions are captured before any movement so the second leg can send each
		// wall to the other's exact original spot.
		Vector3 p1 = this.wallList[n1].transform.position;
		int n2 = int.Parse(nameArr[1]);
		Vector3 p2 = this.wallList[n2].transform.position;
		iTween.MoveTo(this.wallList[n1],iTween.Hash("x",-2,"y",(p2.y+p1.y)/2f,"easeType","Linear","time",0.5f));
		iTween.MoveTo(this.wallList[n2],iTween.Hash("x",2,"y",(p2.y+p1.y)/2f,"easeType","Linear","time",0.5f));
		// The wait matches the 0.5 second tween, so the second leg starts only after the first has
		// finished.
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(this.wallList[n1],iTween.Hash("position",p2,"easeType","Linear","time",0.5f));
		iTween.MoveTo(this.wallList[n2],iTween.Hash("position",p1,"easeType","Linear","time",0.5f));
		yield return new WaitForSeconds(0.5f);
		// Swapping the list entries keeps the invariant that wallList[i] is the wall now in
		// vertical slot i, which the arrow midpoints and every order check in StartAnimation rely
		// on.
		GameObject go = this.wallList[n1];
		this.wallList[n1] = this.wallList[n2];
		this.wallList[n2] = go;
		// Input opens again only after both legs and the list swap are done, so a second swap
		// cannot start on half-moved walls.
		this.m_duringAnimation = false;
	}
	
	/// <summary>
	/// Runs the screw's whole check. It hides the arrows and fans the walls out sideways, then for
	/// each level picks a branch by comparing star counts (the wall names) in wallList order. A
	/// fully ascending order from bottom to top gives a climb over every wall into the hole and a
	/// correct result; other orders give a partial climb or a hop toward the hole, then a sad face
	/// and a fall, and an incorrect result. Each branch ends by calling Finish.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender) {
		// Stays true for the rest of the test; BuildSectionUI clears it when the next test is
		// built.
		this.m_duringAnimation = true;
		sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		bool _isRight = this.isRight[this.m_currentTest];
		GameObject moveGo = sender;
		// Sorted copy of the walls, filled only in the three- and four-wall fan-out branches; the
		// four-wall result checks below compare against it by reference.
		List<GameObject> s_b = new List<GameObject>();
		if (this.m_currentLevel == 0) {
			this.parentGo.transform.Find("0_1").gameObject.SetActive(false);
			// Two walls: the smaller-count wall moves to x = -3 when isRight is true and to x = 3
			// when false, so the walls spread left to right (or right to left) in ascending order
			// whatever their vertical order.
			if ((int.Parse(this.wallList[0].name) < int.Parse(this.wallList[1].name) && _isRight) || (int.Parse(this.wallList[0].name) > int.Parse(this.wallList[1].name) && !_isRight)) {
				iTween.MoveTo(this.wallList[0],iTween.Hash("x",-3f,"easeType","Linear","time",0.5f));
				iTween.MoveTo(this.wallList[1],iTween.Hash("x",3f,"easeType","Linear","time",0.5f));
			} else {
				iTween.MoveTo(this.wallList[0],iTween.Hash("x",3f,"easeType","Linear","time",0.5f));
				iTween.MoveTo(this.wallList[1],iTween.Hash("x",-3f,"easeType","Linear","time",0.5f));
			}
			// Waits 0.55 seconds, a little past the 0.5 second tween, so the walls have settled
			// before any position is read below.
			yield return new WaitForSeconds(0.55f);
		} else if (this.m_currentLevel == 1) {
			this.parentGo.transform.Find("0_1").gameObject.SetActive(false);
			this.parentGo.transform.Find("1_2").gameObject.SetActive(false);
			s_b = new List<GameObject>();
			for (int i = 0; i < this.wallList.Count; ++i) {
				s_b.Add(this.wallList[i]);
			}
			// Exchange sort of the copy by star count, ascending. For names 7, 2, 5 it first swaps
			// to 2, 7, 5, then to 2, 5, 7.
			for (int i = 0; i < s_b.Count-1; ++i) {
				for (int j = i+1; j < s_b.Count; ++j) {
					if (int.Parse(s_b[i].name) > int.Parse(s_b[j].name)) {
						GameObject go = s_b[i];
						s_b[i] = s_b[j];
						s_b[j] = go;
					}
				}
			}
			// Places walls by sorted rank: isRight gives x = -3.5, 0 and 3.5 for ranks 0 to 2,
			// otherwise 3.5, 0 and -3.5. Only x is tweened, so each wall keeps its height.
			if (_isRight) {
				for (int i = 0; i < s_b.Count; ++i) {
					iTween.MoveTo(s_b[i],iTween.Hash("x",-3.5f+i*3.5f,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.55f);
			} else {
				for (int i = 0; i < s_b.Count; ++i) {
					iTween.MoveTo(s_b[i],iTween.Hash("x",3.5f-i*3.5f,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.55f);
			}
		} else {
			this.parentGo.transform.Find("0_1").gameObject.SetActive(false);
			this.parentGo.transform.Find("1_2").gameObject.SetActive(false);
			this.parentGo.transform.Find("2_3").gameObject.SetActive(false);
			s_b = new List<GameObject>();
			for (int i = 0; i < this.wallList.Count; ++i) {
				s_b.Add(this.wallList[i]);
			}
			for (int i = 0; i < s_b.Count-1; ++i) {
				for (int j = i+1; j < s_b.Count; ++j) {
					if (int.Parse(s_b[i].name) > int.Parse(s_b[j].name)) {
						GameObject go = s_b[i];
						s_b[i] = s_b[j];
						s_b[j] = go;
					}
				}
			}
			// Four walls are spaced 2.5 apart: isRight gives x = -3.5, -1, 1.5 and 4 by rank,
			// otherwise the mirror image.
			if (_isRight) {
				for (int i = 0; i < s_b.Count; ++i) {
					iTween.MoveTo(s_b[i],iTween.Hash("x",-3.5f+i*2.5f,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.55f);
			} else {
				for (int i = 0; i < s_b.Count; ++i) {
					iTween.MoveTo(s_b[i],iTween.Hash("x",3.5f-i*2.5f,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.55f);
			}
		}
		// The screw's happy face is shown for every outcome and swapped for the sad one only on
		// the failing paths.
		moveGo.transform.Find("Happy").gameObject.SetActive(true);
		int allNum;
		// if there are only two walls.
		if (this.m_currentLevel == 0) {		
			// allNum is the total stars of the test; each wall climbed grows the screw in
			// proportion to its share of that total.
			allNum = this.numList[this.m_currentTest][0] + this.numList[this.m_currentTest][1];
			// Bottom wall smaller than top wall is the correct order for two walls. wallList
			// order, not the fan-out x positions, decides the result.
			if (int.Parse(this.wallList[0].name) < int.Parse(this.wallList[1].name)) {
				for (int i = 0 ; i < 2; ++i) {
					// Stops the Update bounce and snaps the screw to o_y so each climb starts from
					// a known height.
					this.isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,this.o_y,0);
					Vector3 pos = this.wallList[i].transform.position;
					// Target height is the wall's centre plus half the screw sprite's height, so
					// the screw lands resting on the wall.
					float y = pos.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					float x;
					float distance;
					float x1;
					// Start and end are 1.6 in from the wall centre, pulled in by 0.4 times the
					// screw's x scale. With scale 1 and isRight, x = wall.x - 1.2 and distance =
					// 2.4; without isRight the run goes the other way and distance is -2.4. x1 is
					// a point 0.5 further out for the approach jump.
					if (_isRight) {
						x = this.wallList[i].transform.position.x - 1.6f + 0.4f*moveGo.transform.localScale.x;
						float xEnd = this.wallList[i].transform.position.x + 1.6f - 0.4f*moveGo.transform.localScale.x;
						distance = xEnd - (this.wallList[i].transform.position.x - 1.6f + 0.4f*moveGo.transform.localScale.x);
						x1 = x - 0.5f;
					} else {
						x = this.wallList[i].transform.position.x + 1.6f - 0.4f*moveGo.transform.localScale.x;
						float xEnd = this.wallList[i].transform.position.x - 1.6f + 0.4f*moveGo.transform.localScale.x;
						distance = xEnd - (this.wallList[i].transform.position.x + 1.6f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					// Two-stage landing: a 0.5 second arc to a point 0.5 above and outside the
					// start, then a 0.3 second drop onto the start.
					iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
					yield return new WaitForSeconds(0.3f);
					// Star pairs are cleared in travel order, (1,6) then (2,7), (3,8), (4,9) and
					// (5,10) for isRight, and the reverse without it; the middle pair (3,8) is the
					// same either way.
					if (_isRight) {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					GameObject go = moveGo;
					// Each of the four hops covers a quarter of distance, alternately 0.5 up and
					// 0.5 down. The 0.2 plus 0.31 second waits total 0.51 seconds, just past the
					// 0.5 second tween, and clear a star pair partway through each hop.
					iTween.MoveTo(go,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go2 = moveGo;
					iTween.MoveTo(go2,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y-0.5,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go3 = moveGo;
					iTween.MoveTo(go3, iTween.Hash("x",x+distance/4f*3f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go4 = moveGo;
					iTween.MoveTo(go4, iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					// Wobbles the screw by ±5 degrees for 0.4 seconds before it grows.
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					// A temporary pivot is placed at the screw's bottom edge and the screw is made
					// its child, so scaling the pivot grows the screw upward from where it stands
					// and not about its centre.
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					// Adds the wall's share of all stars times 0.7 to the scale; with walls of 3
					// and 7 stars (allNum 10), the first climb adds 0.21 and the second 0.49.
					iTween.ScaleTo(p,iTween.Hash("x",p.transform.localScale.x + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"y",p.transform.localScale.y + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					// After the last wall the pivot is set to exactly 1.7, fixing the screw's
					// final size whatever the summed growth.
					if (i == 1) {
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					// Setting transform.parent keeps the world position and scale, so the screw
					// keeps its grown size after it is moved back under parentGo and the pivot is
					// destroyed.
					moveGo.transform.parent = this.parentGo.transform;
					// The screw's new height becomes the snap height for the next wall's climb.
					this.o_y = moveGo.transform.position.y;
					GameObject.Destroy(p);
				}
				// Ground height for the walk to the hole: a fixed floor line plus half the screw's
				// now larger height.
				float y2 = -4.62f+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				float x2 = 0;
				if (_isRight) {
					x2 = 6.5f;
				} else {
					x2 = -6.5f;
				}
				GameObject go5 = moveGo;
				// Short hop up, then a drop to the floor at x = ±6.5; only the sign depends on
				// isRight.
				iTween.MoveTo(go5, iTween.Hash("x",x2-0.3f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.3f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo,iTween.Hash("x",x2,"y",y2,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.55f);
				float distance1 = 0f;
				if (_isRight) {
					// A quarter of the horizontal gap to the hole, signed toward it; both branches
					// use the same formula, so the sign comes only from which side of the hole the
					// screw is on.
					distance1 = (moveGo.transform.position.x - this.holeGo.transform.position.x) / (-4f);
				} else {
					distance1 = (moveGo.transform.position.x - this.holeGo.transform.position.x) / (-4f);
				}
				// Four hops of distance1 each, so the fourth lands exactly on the hole's x. The i
				// % 2 term raises odd hops by 0.5, so the last hop ends at floor height.
				for (int i = 1; i <= 4; ++i) {
					iTween.MoveTo(moveGo,iTween.Hash("x",x2+i*distance1,"y",y2+i%2*0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				// Sinks the screw until its top is just 0.02 above the floor line, so it drops
				// into the hole.
				y2 = -4.62f-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				iTween.MoveTo(moveGo,iTween.Hash("y",y2+0.02f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				this.m_currentTestIsCorrect = true;
				this.Finish();
			} else {
				// Wrong order for two walls: the screw hops toward the hole without climbing.
				this.isJump = false;
				// One sixth of the gap to the hole, so the six hops below end on the hole's x.
				float distance = (moveGo.transform.position.x - this.holeGo.transform.position.x) / (-6f);
				moveGo.transform.position = new Vector3(moveGo.transform.position.x,this.o_y,0);
				float x = moveGo.transform.position.x;
				float y = moveGo.transform.position.y;
				float newAdd = 0;
				// newAdd pushes the first hops further in the screw's travel direction and tapers
				// to zero. If the hole is 6 units to the right (distance 1, newAdd 0.4), hops land
				// at +1.4, +2.8, +3.6, +4.4, +5.2 and +6.
				if (_isRight) {
					newAdd = 0.4f;
				} else {
					newAdd = -0.4f;
				}
				for (int i = 1; i <= 6; ++i) {
					if (i <= 2) {
						// The first hop rises 3 above the start (i % 2 is 1) and the second comes
						// back to start height; the later odd hops rise only 0.5.
						iTween.MoveTo(moveGo,iTween.Hash("x",x+i*(distance+newAdd),"y",y+i%2*3,"easeType","Linear","time",0.5f));
					} else {
						iTween.MoveTo(moveGo,iTween.Hash("x",x+i*distance+newAdd*(6-i)*2f/4f,"y",y+i%2*0.5f,"easeType","Linear","time",0.5f));
					}
					yield return new WaitForSeconds(0.52f);
				}
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				// Falls to y = -7, then records a failure.
				iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				this.m_currentTestIsCorrect = false;
				this.Finish();
			}
		} 
		//	else there are three walls.
		else if (this.m_currentLevel == 1) {
			// Three walls: allNum sums all three star counts for the growth shares.
			allNum = this.numList[this.m_currentTest][0] + this.numList[this.m_currentTest][1] + this.numList[this.m_currentTest][2];
			//	if ascending order.
			if (int.Parse(this.wallList[0].name) < int.Parse(this.wallList[1].name) && 
			    int.Parse(this.wallList[1].name) < int.Parse(this.wallList[2].name)) {
				//	screw pass all walls and increase the wall
				for (int i = 0 ; i < 3; ++i) {
					this.isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,this.o_y,0);
					Vector3 pos = this.wallList[i].transform.position;
					float y = pos.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					float x;
					float distance;
					float x1;
					if (_isRight) {
						Vector3 pos2 = this.wallList[i].transform.position;
						x = pos2.x - 1.6f + 0.4f*moveGo.transform.localScale.x;
						Vector3 pos3 = this.wallList[i].transform.position;
						float xEnd = pos3.x + 1.6f - 0.4f*moveGo.transform.localScale.x;
						Vector3 pos4 = this.wallList[i].transform.position;
						distance = xEnd - (pos4.x - 1.6f + 0.4f*moveGo.transform.localScale.x);
						x1 = x - 0.5f;
					} else {
						Vector3 pos2 = this.wallList[i].transform.position;
						x = pos2.x + 1.6f - 0.4f*moveGo.transform.localScale.x;
						Vector3 pos3 = this.wallList[i].transform.position;
						float xEnd = pos3.x - 1.6f + 0.4f*moveGo.transform.localScale.x;
						Vector3 pos4 = this.wallList[i].transform.position;
						distance = xEnd - (pos4.x + 1.6f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
					yield return new WaitForSeconds(0.3f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					GameObject go = moveGo;
					iTween.MoveTo(go,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go2 = moveGo;
					iTween.MoveTo(go2,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y-0.5,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go3 = moveGo;
					iTween.MoveTo(go3,iTween.Hash("x",x+distance/4f*3f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go4 = moveGo;
					iTween.MoveTo(go4,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					iTween.ScaleTo(p,iTween.Hash("x",p.transform.localScale.x + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"y",p.transform.localScale.y + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					// On the third wall the pivot is set to 1.7, the same final size as the
					// two-wall case.
					if (i == 2) {
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					moveGo.transform.parent = this.parentGo.transform;
					this.o_y = moveGo.transform.position.y;
					GameObject.Destroy(p);
				}
				// Same walk to the hole as for two walls, but starting from x = ±6.3.
				float y2 = -4.62f+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				float x2 = 0;
				if (_isRight) {
					x2 = 6.3f;
				} else {
					x2 = -6.3f;
				}
				GameObject go5 = moveGo;
				iTween.MoveTo(go5, iTween.Hash("x",x2-0.3f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.3f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo,iTween.Hash("x",x2,"y",y2,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.55f);
				float distance1 = 0f;
				if (_isRight) {
					distance1 = (moveGo.transform.position.x - this.holeGo.transform.position.x) / (-4f);
				} else {
					distance1 = (moveGo.transform.position.x - this.holeGo.transform.position.x) / (-4f);
				}
				for (int i = 1; i <= 4; ++i) {
					iTween.MoveTo(moveGo,iTween.Hash("x",x2+i*distance1,"y",y2+i%2*0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				y2 = -4.62f-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				iTween.MoveTo(moveGo,iTween.Hash("y",y2+0.02f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				this.m_currentTestIsCorrect = true;
				this.Finish();
			} else if (int.Parse(this.wallList[0].name) < int.Parse (this.wallList[1].name) &&
			           int.Parse(this.wallList[2].name) < int.Parse (this.wallList[1].name) &&
			           int.Parse(this.wallList[0].name) < int.Parse (this.wallList[2].name)) {
				// one wall
				for (int i = 0 ; i < 1; ++i) {
					this.isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,this.o_y,0);
					Vector3 pos = this.wallList[i].transform.position;
					float y = pos.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					float x;
					float distance;
					float x1;
					if (_isRight) {
						Vector3 pos2 = this.wallList[i].transform.position;
						x = pos2.x - 1.6f + 0.4f*moveGo.transform.localScale.x;
						Vector3 pos3 = this.wallList[i].transform.position;
						float x2 = pos3.x + 1.6f - 0.4f*moveGo.transform.localScale.x;
						Vector3 pos4 = this.wallList[i].transform.position;
						distance = x2 - (pos4.x - 1.6f + 0.4f*moveGo.transform.localScale.x);
						x1 = x - 0.5f;
					} else {
						Vector3 pos2 = this.wallList[i].transform.position;
						x = pos2.x + 1.6f - 0.4f*moveGo.transform.localScale.x;
						Vector3 pos3 = this.wallList[i].transform.position;
						float x2 = pos3.x - 1.6f + 0.4f*moveGo.transform.localScale.x;
						Vector3 pos4 = this.wallList[i].transform.position;
						distance = x2 - (pos4.x + 1.6f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
					yield return new WaitForSeconds(0.3f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					GameObject go = moveGo;
					iTween.MoveTo(go,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go2 = moveGo;
					iTween.MoveTo(go2,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y-0.5,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go3 = moveGo;
					iTween.MoveTo(go3,iTween.Hash("x",x+distance/4f*3f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go4 = moveGo;
					iTween.MoveTo(go4,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					iTween.ScaleTo(p,iTween.Hash("x",p.transform.localScale.x + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"y",p.transform.localScale.y + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					if (i == 2) {
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					moveGo.transform.parent = this.parentGo.transform;
					this.o_y = moveGo.transform.position.y;
					GameObject.Destroy(p);
				}
				// After the one climb the screw moves to x = 0, one unit higher, shows the sad
				// face and falls to y = -7 over 0.8 seconds.
				GameObject go5 = moveGo;
				iTween.MoveTo(go5,iTween.Hash("x",0,"y",moveGo.transform.position.y+1f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.8f));
				yield return new WaitForSeconds(0.8f);
				this.m_currentTestIsCorrect = false;
				this.Finish();
			} else {
				// Every other three-wall order gives the same six-hop run and fall as the two-wall
				// failure.
				this.isJump = false;
				float distance = (moveGo.transform.position.x - this.holeGo.transform.position.x) / (-6f);
				moveGo.transform.position = new Vector3(moveGo.transform.position.x,this.o_y,0);
				float x = moveGo.transform.position.x;
				float y = moveGo.transform.position.y;
				float newAdd = 0;
				if (_isRight) {
					newAdd = 0.4f;
				} else {
					newAdd = -0.4f;
				}
				for (int i = 1; i <= 6; ++i) {
					if (i <= 2) {
						iTween.MoveTo(moveGo,iTween.Hash("x",x+i*(distance+newAdd),"y",y+i%2*3,"easeType","Linear","time",0.5f));
					} else {
						iTween.MoveTo(moveGo,iTween.Hash("x",x+i*distance+newAdd*(6-i)*2f/4f,"y",y+i%2*0.5f,"easeType","Linear","time",0.5f));
					}
					yield return new WaitForSeconds(0.52f);
				}
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				this.m_currentTestIsCorrect = false;
				this.Finish();
			}
		} else {
			// Four walls: allNum is the sum of all four star counts.
			allNum = this.numList[this.m_currentTest][0]+this.numList[this.m_currentTest][1]+this.numList[this.m_currentTest][2]+this.numList[this.m_currentTest][3];
			// Strictly ascending bottom to top is the only correct four-wall order.
			if (int.Parse(this.wallList[0].name) < int.Parse (this.wallList[1].name) &&
			    int.Parse(this.wallList[1].name) < int.Parse (this.wallList[2].name) &&
			    int.Parse(this.wallList[2].name) < int.Parse (this.wallList[3].name)) {
				//	screw pass all walls and increase the wall
				for (int i = 0 ; i < 4; ++i) {
					this.isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,this.o_y,0);
					Vector3 pos = this.wallList[i].transform.position;
					float y = pos.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					float x;
					float distance;
					float x1;
					if (_isRight) {
						Vector3 pos2 = this.wallList[i].transform.position;
						// The four-wall level uses a 1.1 inset in place of 1.6 because the walls
						// are scaled to 0.7; with screw scale 1 and isRight, x = wall.x - 0.7 and
						// distance = 1.4.
						x = pos2.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
						Vector3 pos3 = this.wallList[i].transform.position;
						float xEnd = pos3.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
						Vector3 pos4 = this.wallList[i].transform.position;
						distance = xEnd - (pos4.x - 1.1f + 0.4f*moveGo.transform.localScale.x);
						x1 = x - 0.5f;
					} else {
						Vector3 pos2 = this.wallList[i].transform.position;
						x = pos2.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
						Vector3 pos3 = this.wallList[i].transform.position;
						float xEnd = pos3.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
						Vector3 pos4 = this.wallList[i].transform.position;
						distance = xEnd - (pos4.x + 1.1f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
					yield return new WaitForSeconds(0.3f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					GameObject go = moveGo;
					iTween.MoveTo(go,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go2 = moveGo;
					iTween.MoveTo(go2,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y-0.5,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go3 = moveGo;
					iTween.MoveTo(go3,iTween.Hash("x",x+distance/4f*3f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go4 = moveGo;
					iTween.MoveTo(go4,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					iTween.ScaleTo(p,iTween.Hash("x",p.transform.localScale.x + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"y",p.transform.localScale.y + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					// After the fourth wall the screw's size is fixed at 1.7.
					if (i == 3) {
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					moveGo.transform.parent = this.parentGo.transform;
					this.o_y = moveGo.transform.position.y;
					GameObject.Destroy(p);
				}
				float y2 = -4.62f+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				float x2 = 0;
				if (_isRight) {
					x2 = 6.3f;
				} else {
					x2 = -6.3f;
				}
				GameObject go5 = moveGo;
				iTween.MoveTo(go5, iTween.Hash("x",x2-0.3f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.3f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo,iTween.Hash("x",x2,"y",y2,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.55f);
				float distance1 = 0f;
				if (_isRight) {
					distance1 = (moveGo.transform.position.x - this.holeGo.transform.position.x) / (-4f);
				} else {
					distance1 = (moveGo.transform.position.x - this.holeGo.transform.position.x) / (-4f);
				}
				for (int i = 1; i <= 4; ++i) {
					iTween.MoveTo(moveGo,iTween.Hash("x",x2+i*distance1,"y",y2+i%2*0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				y2 = -4.62f-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				iTween.MoveTo(moveGo,iTween.Hash("y",y2+0.02f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				this.m_currentTestIsCorrect = true;
				this.Finish();
			} else if (this.wallList[0] == s_b[0]) {
				// The loop runs once, for the bottom wall only.
				for (int i = 0 ; i < 1; ++i) {
					this.isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,this.o_y,0);
					Vector3 pos = this.wallList[i].transform.position;
					float y = pos.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					float x;
					float distance;
					float x1;
					if (_isRight) {
						Vector3 pos2 = this.wallList[i].transform.position;
						x = pos2.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
						Vector3 pos3 = this.wallList[i].transform.position;
						float x2 = pos3.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
						Vector3 pos4 = this.wallList[i].transform.position;
						distance = x2 - (pos4.x - 1.1f + 0.4f*moveGo.transform.localScale.x);
						x1 = x - 0.5f;
					} else {
						Vector3 pos2 = this.wallList[i].transform.position;
						x = pos2.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
						Vector3 pos3 = this.wallList[i].transform.position;
						float x2 = pos3.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
						Vector3 pos4 = this.wallList[i].transform.position;
						distance = x2 - (pos4.x + 1.1f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
					yield return new WaitForSeconds(0.3f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					GameObject go = moveGo;
					iTween.MoveTo(go,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go2 = moveGo;
					iTween.MoveTo(go2,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y-0.5,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go3 = moveGo;
					iTween.MoveTo(go3,iTween.Hash("x",x+distance/4f*3f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					GameObject go4 = moveGo;
					iTween.MoveTo(go4,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight) {
						this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					} else {
						this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					iTween.ScaleTo(p,iTween.Hash("x",p.transform.localScale.x + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"y",p.transform.localScale.y + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					if (i == 3) {
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					moveGo.transform.parent = this.parentGo.transform;
					this.o_y = moveGo.transform.position.y;
					GameObject.Destroy(p);
				}
				// If the second wall is also the second smallest, the screw climbs it too and then
				// fails on the walk; otherwise it stops after one wall.
				if (this.wallList[1] == s_b[1]) {
					for (int i = 1 ; i < 2; ++i) {
						this.isJump = false;
						moveGo.transform.position = new Vector3(moveGo.transform.position.x,this.o_y,0);
						Vector3 pos = this.wallList[i].transform.position;
						float y = pos.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
						float x;
						float distance;
						float x1;
						if (_isRight) {
							Vector3 pos2 = this.wallList[i].transform.position;
							x = pos2.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
							Vector3 pos3 = this.wallList[i].transform.position;
							float x2 = pos3.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
							Vector3 pos4 = this.wallList[i].transform.position;
							distance = x2 - (pos4.x - 1.1f + 0.4f*moveGo.transform.localScale.x);
							x1 = x - 0.5f;
						} else {
							Vector3 pos2 = this.wallList[i].transform.position;
							x = pos2.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
							Vector3 pos3 = this.wallList[i].transform.position;
							float x2 = pos3.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
							Vector3 pos4 = this.wallList[i].transform.position;
							distance = x2 - (pos4.x + 1.1f - 0.4f*moveGo.transform.localScale.x);
							x1 = x + 0.5f;
						}
						iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y+0.5f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.5f);
						iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
						yield return new WaitForSeconds(0.3f);
						if (_isRight) {
							this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
						} else {
							this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
						}
						GameObject go = moveGo;
						iTween.MoveTo(go,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.2f);
						if (_isRight) {
							this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
						} else {
							this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
						}
						yield return new WaitForSeconds(0.31f);
						GameObject go2 = moveGo;
						iTween.MoveTo(go2,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y-0.5,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.2f);
						if (_isRight) {
							this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
						} else {
							this.wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
						}
						yield return new WaitForSeconds(0.31f);
						GameObject go3 = moveGo;
						iTween.MoveTo(go3,iTween.Hash("x",x+distance/4f*3f,"y",moveGo.transform.position.y + 0.5f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.2f);
						if (_isRight) {
							this.wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
						} else {
							this.wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
						}
						yield return new WaitForSeconds(0.31f);
						GameObject go4 = moveGo;
						iTween.MoveTo(go4,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.2f);
						if (_isRight) {
							this.wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
						} else {
							this.wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
							this.wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
						}
						yield return new WaitForSeconds(0.31f);
						moveGo.transform.eulerAngles = new Vector3(0,0,5);
						yield return new WaitForSeconds(0.1f);
						moveGo.transform.eulerAngles = new Vector3(0,0,-5);
						yield return new WaitForSeconds(0.1f);
						moveGo.transform.eulerAngles = new Vector3(0,0,5);
						yield return new WaitForSeconds(0.1f);
						moveGo.transform.eulerAngles = new Vector3(0,0,-5);
						yield return new WaitForSeconds(0.1f);
						moveGo.transform.eulerAngles = Vector3.zero;
						GameObject p = new GameObject("p");
						p.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
						p.transform.localScale = moveGo.transform.localScale;
						moveGo.transform.parent = p.transform;
						iTween.ScaleTo(p,iTween.Hash("x",p.transform.localScale.x + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"y",p.transform.localScale.y + int.Parse(this.wallList[i].name) / (float)allNum * 0.7f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.5f);
						if (i == 3) {
							p.transform.localScale = new Vector3(1.7f,1.7f,0);
						}
						moveGo.transform.parent = this.parentGo.transform;
						this.o_y = moveGo.transform.position.y;
						GameObject.Destroy(p);
					}
					// After two walls the screw moves to x = 1.5 (isRight) or -1.5, 0.7 higher,
					// drops to the floor, hops once to the hole's x, then shows the sad face and
					// falls to y = -7.
					if (_isRight) {
						GameObject go5 = moveGo;
						iTween.MoveTo(go5, iTween.Hash("x",1.5f,"y",moveGo.transform.position.y+0.7f,"easeType","Linear","time",0.5f));
					} else {
						GameObject go5 = moveGo;
						iTween.MoveTo(go5, iTween.Hash("x",-1.5f,"y",moveGo.transform.position.y+0.7f,"easeType","Linear","time",0.5f));
					}
					yield return new WaitForSeconds(0.5f);
					// Floor height from the screw's current, grown size, the same formula as the
					// success walk.
					float y2 = -4.62f + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					iTween.MoveTo(moveGo,iTween.Hash("y",y2,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.55f);
					GameObject go6 = moveGo;
					iTween.MoveTo(go6,iTween.Hash("x",this.holeGo.transform.position.x,"y",y2+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.52f);
					moveGo.transform.Find("Happy").gameObject.SetActive(false);
					moveGo.transform.Find("Sad").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.8f));
					yield return new WaitForSeconds(0.8f);
					this.m_currentTestIsCorrect = false;
					this.Finish();
				} else {
					// Only the bottom wall was in sorted position: the screw moves to x = 0, one
					// unit up, turns sad and falls.
					GameObject go5 = moveGo;
					iTween.MoveTo(go5,iTween.Hash("x",0,"y",moveGo.transform.position.y+1f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					moveGo.transform.Find("Happy").gameObject.SetActive(false);
					moveGo.transform.Find("Sad").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.8f));
					yield return new WaitForSeconds(0.8f);
					this.m_currentTestIsCorrect = false;
					this.Finish();
				}
			} else {
				// The bottom wall is not the smallest: the same six-hop run and fall as the other
				// levels' failure.
				this.isJump = false;
				float distance = (moveGo.transform.position.x - this.holeGo.transform.position.x) / (-6f);
				moveGo.transform.position = new Vector3(moveGo.transform.position.x,this.o_y,0);
				float x = moveGo.transform.position.x;
				float y = moveGo.transform.position.y;
				float newAdd = 0;
				if (_isRight) {
					newAdd = 0.4f;
				} else {
					newAdd = -0.4f;
				}
				for (int i = 1; i <= 6; ++i) {
					if (i <= 2) {
						iTween.MoveTo(moveGo,iTween.Hash("x",x+i*(distance+newAdd),"y",y+i%2*3,"easeType","Linear","time",0.5f));
					} else {
						iTween.MoveTo(moveGo,iTween.Hash("x",x+i*distance+newAdd*(6-i)*2f/4f,"y",y+i%2*0.5f,"easeType","Linear","time",0.5f));
					}
					yield return new WaitForSeconds(0.52f);
				}
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				this.m_currentTestIsCorrect = false;
				this.Finish();
			}
		}
	}
	
	/// <summary>
	/// Hands the result to the base class. A success advances m_currentTest, so the next build uses
	/// the next numList entry, and reports progress; after the first success percent is 1/7, about
	/// 0.143. A failure leaves m_currentTest unchanged, so the same test's numbers are used again.
	/// </summary>
	void Finish() {
		// if this test is correct or test is failed; which stops the test.
		if (this.m_currentTestIsCorrect) {
			this.m_currentTest++;
			float percent = (float)this.m_currentTest/(float)this.m_maxTest;
			// update player position
			this.UpdatePlayerOnSuccess();
			// update status bar
			this.UpdateStatusBarOnSuccess(percent);
		} else {
			// update position of player
			this.UpdatePlayerOnFailure();
			// display failure animation on status bar
			this.UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then reports the test as finished to the base class.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1f);
		this.OnTestFinished();
	}
	
	/// <summary>
	/// Forwards straight to the base class version.
	/// </summary>
	void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// Destroying the root removes every per-test object. m_isDown is cleared so the tablet path
	/// cannot act on an object that no longer exists, and BuildSectionUI then rebuilds from
	/// m_currentTest.
	/// </summary>
	protected override void NewTest() {
		// destroy all gameobjects of the current test
		Destroy(this.parentGo);
		this.m_isDown = null;
		// rebuild new tests
		this.BuildSectionUI();
	}

	/// <summary>
	/// Redo is ignored mid-animation so a rebuild cannot destroy objects a coroutine is still
	/// moving. Otherwise it clears any highlight and the result flag and rebuilds the current test
	/// from its stored numbers.
	/// </summary>
	void RedoCurrentTest() {
		if (this.m_duringAnimation) {
			return;
		}
		if (this.m_confirmedResult) {
			this.MouseExit(this.m_confirmedResult);
		}
		this.ChangeiOSConfirmButton(false);
		this.m_currentTestIsCorrect = false;
		this.NewTest();
	}


	#endregion
	
	void InitBarrier() {
	}
}
