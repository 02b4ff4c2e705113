/*
 * Persistent singleton that carries navigation and progress state across reloads of the one scene
 * basicgamescene. Each navigation method stores a manager name in sceneManagerName, with
 * isSectionManager true only for a level, and then reloads that scene. The current fields name the
 * unit, section and level being played, while the active fields hold progress and advance only
 * when the played level equals them. FinishGame records the result and, on success with a network,
 * starts PassStatus, which waits for ResourceManager's pass status and picks nextSceneManagerName
 * for FinishLevel to load later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
		private static GameController m_instance;
		public static GameController Instance {
				get {
						// Lazily finds an existing GameController, or else creates one on a new
						// object that is kept across scene loads.
						if (m_instance == null) {					
								m_instance = GameObject.FindObjectOfType (typeof(GameController)) as GameController;
								if (m_instance == null) {
										GameObject container = new GameObject ("GameController");
										GameObject.DontDestroyOnLoad (container);
										m_instance = container.AddComponent<GameController> ();
								}
						}
						return m_instance;
				}
		}
	
		[HideInInspector]
		public string sceneManagerName;
		[HideInInspector]
		public bool isSectionManager;
		/// <summary>
		/// Set by FinishGame or PassStatus, and only applied when FinishLevel runs.
		/// </summary>
		private string nextSceneManagerName;

		[HideInInspector]
		public int activeUnit;
		[HideInInspector]
		public int activeSection;
		[HideInInspector]
		public int activeLevel;

		[HideInInspector]
		public int currentUnit;
		[HideInInspector]
		public int currentSection;
		[HideInInspector]
		public int currentLevel;

		[HideInInspector]
		public bool currentLevelSuccess;
		[HideInInspector]
		public float currentLevelPercentage;

		[HideInInspector]
		public bool isNewUser;

		// stars for a certain level
		[HideInInspector]
		public int starNum;
		

		public int TotalLevelNumber {
				get {
						// Indexes by grade, then currentUnit, then currentSection, so all three
						// must be valid for the loaded units.
						return ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [currentUnit].sections [currentSection].totalLevelNumber; 
				}
		}
		
		public void LoadScene (string name)
		{
				SceneManager.LoadScene (name);
		}
		
		public void LoadUnitSelection ()
		{
				isSectionManager = false;
				sceneManagerName = "UnitSelectionManager";
				LoadScene ("basicgamescene");
		}
			
		public void LoadUnit (int unitNumber)
		{
				currentUnit = unitNumber;
				ResourceManager.Instance.DownloadUnit (unitNumber);
				LoadSectionSelection ();
		}	

	
		public void LoadSectionSelection ()
		{
				isSectionManager = false;
				sceneManagerName = "SectionSelectionManager";
				LoadScene ("basicgamescene");
		}	
	
		public void LoadSection (int sectionNumber)
		{
				currentSection = sectionNumber;
				LoadLevelSelection ();
		}	
		
		public void LoadLevelSelection ()
		{
				isSectionManager = false;
				sceneManagerName = "LevelSelectionManager";
				// Restores the star count that FinishGame saved.
				starNum = PlayerPrefs.GetInt ("starNum");
				LoadScene ("basicgamescene");
		}	
		
		public void LoadLevel (int levelNumber)
		{
				currentLevel = levelNumber;
				isSectionManager = true;
				// Unlike the other Load methods this loads no scene; it only selects the section's
				// own manager.
				sceneManagerName = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [currentUnit].sections [currentSection].sectionManagerName;
		}
		[HideInInspector]
		public int gcpassStatus = -1;
		[HideInInspector]
		public bool isNet = true;
		[HideInInspector]
		public bool isAddGold = false;
		[HideInInspector]
		public int badgeShowNum=0;
		int unitsPerBadgePiece = 0;
		public void FinishGame (float percentage)
		{
				currentLevelSuccess = (percentage == 1.0f);
				currentLevelPercentage = percentage;
				isSectionManager = false;
				sceneManagerName = "LevelFinishManager";
			
				// A full score gives 0 stars, 0.6 up to just below 1 gives 3, and under 0.6 keeps
				// an earlier 3 or more, otherwise 0; for example, 0.75 stores 3, then a later 0.4
				// still stores 3.
				if (percentage == 1.0f) {
					starNum = 0;
				} else if (percentage >= 0.6) {
					starNum = 3;
				} else if (percentage < 0.6) {
					if (starNum >= 3) {
						;//nothing
					} else {
						starNum = 0;
					}
				}
				if (currentLevelSuccess) {
					// Offline, nothing is sent and the return goes straight to level selection;
					// online, PassStatus picks the next manager after the user update.
					if (Application.internetReachability == NetworkReachability.NotReachable) {
						isNet = false;
						nextSceneManagerName = "LevelSelectionManager";
					} else {
						isNet = true;
						ResourceManager.Instance.UpdateUser ();
						StartCoroutine (PassStatus ());
					}
					starNum = 0;
				} else {
					nextSceneManagerName = "LevelSelectionManager";
				}

				PlayerPrefs.SetInt ("starNum", starNum);
				LoadScene ("basicgamescene");
		}
		
		public IEnumerator PassStatus ()
		{
				// Polls every 0.1 s until the update sets a status other than -1, then resets it
				// to -1 so the next wait blocks again.
				if (ResourceManager.Instance.passStatus == -1) {
						do {
								yield return new WaitForSeconds (0.1f);
						} while(ResourceManager.Instance.passStatus == -1);
				}
				gcpassStatus = ResourceManager.Instance.passStatus;
				ResourceManager.Instance.passStatus = -1;
				if (gcpassStatus == 1) {
						// Only passing the active level grants gold and advances progress; passing
						// an earlier level returns to level selection.
						if (currentLevel == activeLevel && currentSection == activeSection && currentUnit == activeUnit) {
								isAddGold = true;
								// update active level
								int totalLevelNumber = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [currentUnit].sections [currentSection].totalLevelNumber;
								int totalSectionNumber = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [currentUnit].sections.Count;
								int totalUnitNumber = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade].Count;
								activeLevel++;
								nextSceneManagerName = "LevelSelectionManager";
								// For example, with 5 levels, passing level 4 makes activeLevel 5,
								// which wraps to 0 and moves on to the next section.
								if (activeLevel == totalLevelNumber) {
									//next section
									activeLevel = 0;
									activeSection++;
									nextSceneManagerName = "SectionSelectionManager";
									if (activeSection == totalSectionNumber) {
											//current unit finish
											//check whether the unit need badge
											unitsPerBadgePiece = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade].Count / 4;
											// A badge follows each quarter of the grade's units
											// and the last unit; with 8 units there are 2 per
											// piece, so finishing units 2, 4, 6 and 8 shows badges
											// 1 to 4, where unit 8 passes only through the
											// last-unit test because 8/2 is 4.
											if ((activeUnit + 1) / unitsPerBadgePiece >= 1 && ((activeUnit + 1) % unitsPerBadgePiece == 0 && (activeUnit + 1) / unitsPerBadgePiece != 4 || activeUnit + 1 == ResourceManager.Instance.allUnits [ResourceManager.Instance.grade].Count)) {
												badgeShowNum = (activeUnit+1)/unitsPerBadgePiece;
												activeSection = 0;
												activeUnit++;
												nextSceneManagerName = "BadgeManager";
											} else {
												activeSection = 0;
												activeUnit++;
												nextSceneManagerName = "UnitSelectionManager";
											}
									}
								}
						} else {
								nextSceneManagerName = "LevelSelectionManager";
						}
				} else {
						// play back
						nextSceneManagerName = "LevelSelectionManager";
				}
				
		}
		
		public void FinishLevel ()
		{
				isSectionManager = false;
				// Uses whichever name FinishGame or PassStatus set last, so it should run after
				// PassStatus has completed.
				sceneManagerName = nextSceneManagerName;
				LoadScene ("basicgamescene");
		}
		
		public void FinishBadgeShow ()
		{
				isSectionManager = false;
				sceneManagerName = "UnitSelectionManager";
				LoadScene ("basicgamescene");
		}



		public void Quit ()
		{
				Application.Quit ();
		}      
}
