/*
 * Keeps one persistent component that downloads, decrypts and holds the game's asset bundles, and
 * that talks to the web service for login, progress, device binding and currency. StartDownload
 * picks a platform folder and base address, then starts coroutines for the basic game scene and
 * the common resources. Each of these waits for the cache, fetches a wrapper bundle, pulls out an
 * encrypted text asset, passes its bytes to EncryptionManager.Decrypte and loads the real bundle
 * from memory. A successful login or registration feeds LoadUnitsDataFromText, which fills
 * allUnits for the user's grade and then fetches that grade's icon bundle. Coroutines report
 * through public status fields and ready flags that other code polls, and a failed request waits
 * half a second and starts a fresh copy of itself.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;



/// <summary>
/// Holds downloaded prefabs, sprites and per-grade unit data as public fields, so other scripts
/// read them through Instance once the matching ready flag is true.
/// </summary>
public class ResourceManager : MonoBehaviour
{
	/// <summary>
	/// Backing field for Instance, filled lazily on first access.
	/// </summary>
	private static ResourceManager m_instance;
	

	//adjustable variables
	[HideInInspector]
	public bool isTablet;
	/// <summary>
	/// When true, the common and basic scene downloads use the bundle names with a "_debug" suffix.
	/// </summary>
	[HideInInspector]
	public bool isDebug = false;
	/// <summary>
	/// When true, bundles are read from local files under Application.dataPath, the basic scene
	/// download and the waiting object are skipped, and only the shared prefabs are taken from
	/// common resources.
	/// </summary>
	[HideInInspector]
	public bool developerOnly = false;
	/// <summary>
	/// StartDownload resets this to false whenever developerOnly is off.
	/// </summary>
	[HideInInspector]
	public bool loadFromAssembly = false;
	
	
	
	//common variables
	[HideInInspector]
	public int loginStatus = -1; //-1: nothing; 0: success; 1: no such user; 2: not the right combination; 3: server issue
	[HideInInspector]
	public bool updateSuccess = true;
	/// <summary>
	/// Code from the start request; stays -1 until the first answer and is not reset between
	/// requests.
	/// </summary>
	[HideInInspector]
	public int startStatus = -1;
	/// <summary>
	/// Code from the pass request; stays -1 until the first answer and is not reset between
	/// requests.
	/// </summary>
	[HideInInspector]
	public int passStatus = -1;
	[HideInInspector]
	public float[] downloadProgress = new float[3];
	/// <summary>
	/// Becomes true only after the icon sprites have been attached to every unit and section of the
	/// current grade.
	/// </summary>
	[HideInInspector]
	public bool userReady = false;
	[HideInInspector]
	public bool basicGameSceneBundleReady = false;
	[HideInInspector]
	public bool commonResourcesReady = false;
	
	
	/// <summary>
	/// Guards the platform setup and the download launch so they run once per component.
	/// </summary>
	private bool m_alreadyStartDownload = false;
	
	/// <summary>
	/// Ends with the platform folder and a slash, so bundle file names are appended directly.
	/// </summary>
	private string m_baseBundleURL;
	/// <summary>
	/// Set only outside developer mode; login, registration, unit and icon addresses are built on
	/// it.
	/// </summary>
	private string m_webURL;
	/// <summary>
	/// Platform folder name, shared by the main, unit and icon bundle addresses.
	/// </summary>
	private string m_targetFolder;
	[HideInInspector]
	public string ServerVersion;
	
	[HideInInspector]
	public GameObject waitingObject;
	
	private string m_username = ""; 
	private string m_password = "";
	private string m_logincode = "";
	/// <summary>
	/// Stays 0 until a login response is parsed; sent as "uid" with every later request.
	/// </summary>
	private int m_useruid = 0;
	private string m_usersex = "";
	private string m_usersign = "";
	/// <summary>
	/// Stays empty on WebGL and on unlisted platforms, because the switch in StartDownload sets it
	/// only for Windows, macOS, iOS and Android.
	/// </summary>
	private string m_system = "";
	[HideInInspector]
	public int grade;
	[HideInInspector]
	public List<Unit>[] allUnits = new List<Unit>[7];
	[HideInInspector]
	public Dictionary<int, AssetBundle>[] unitAssetBundles = new Dictionary<int, AssetBundle>[7];
	[HideInInspector]
	public Dictionary<int, float>[] unitDownloadProgress = new Dictionary<int, float>[7];
	/// <summary>
	/// Unit indices whose download was already started, per grade, so DownloadUnit never starts a
	/// second coroutine for the same unit.
	/// </summary>
	private List<int>[] m_unitAssetBundleAlreadyStartDownLoading = new List<int>[7];
	
	[HideInInspector]
	public Font defaultChineseFont;
	
	
	[HideInInspector]
	public AssetBundle basicGameSceneBundle;
	
	[HideInInspector]
	public GameObject beaconsPrefab;
	
	
	[HideInInspector]
	public GameObject pinkPlayerPrefab;
	[HideInInspector]
	public GameObject bluePlayerPrefab;
	[HideInInspector]
	public GameObject passSoundPrefab;
	[HideInInspector]
	public GameObject failSoundPrefab;
	[HideInInspector]
	public GameObject statusBarPrefab;
	[HideInInspector]
	public GameObject walkingPathPrefab;


	[HideInInspector]
	public GameObject pinkiOSConfirmButtonPrefab;
	[HideInInspector]
	public GameObject blueiOSConfirmButtonPrefab;

	//infointerface
	[HideInInspector]
	public GameObject blueinfoInterfacePrefab;
	[HideInInspector]
	public GameObject pinkinfoInterfacePrefab;

	//returninterface
	[HideInInspector]
	public GameObject bluereturnInterfacePrefab;
	[HideInInspector]
	public GameObject pinkreturnInterfacePrefab;
	
	[HideInInspector]
	public GameObject whiteboardPrefab;
	[HideInInspector]
	public GameObject blackboardPrefab;
	[HideInInspector]
	public GameObject bluewhiteboardPrefab;
	
	
	[HideInInspector]
	public GameObject unitsBoardPrefab;
	[HideInInspector]
	public GameObject unitBoxPrefab;
	[HideInInspector]
	public GameObject leftCoverPrefab;
	[HideInInspector]
	public GameObject rightCoverPrefab;
	[HideInInspector]
	public List<Sprite> gradeSprites;
	[HideInInspector]
	public GameObject unitLogoPrefab;
	[HideInInspector]
	public GameObject sectionStairPrefab;
	[HideInInspector]
	public GameObject trophyPrefab;
	[HideInInspector]
	public GameObject returnToUnitsPrefab;
	[HideInInspector]
	public List<Sprite> stepsSprites;
	[HideInInspector]
	public GameObject flowerBackgroundPrefab;
	[HideInInspector]
	public GameObject background_bgPrefab;
	
	
	[HideInInspector]
	public GameObject levelsBoardPrefab;
	[HideInInspector]
	public GameObject activeLevelBoxPrefab;
	[HideInInspector]
	public GameObject inactiveLevelBoxPrefab;
	[HideInInspector]
	public List<Sprite> numberSprites;
	[HideInInspector]
	public GameObject levelLeftCoverPrefab;
	[HideInInspector]
	public GameObject levelRightCoverPrefab;
	[HideInInspector]
	public GameObject levelFinishPrefab;
	[HideInInspector]
	public GameObject passPrefab;
	[HideInInspector]
	public GameObject failPrefab;
	[HideInInspector]
	public GameObject fireworksPrefab;
	
	
	[HideInInspector]
	public GameObject progressUnitPrefab;
	
	
	[HideInInspector]
	public GameObject badgeShowMenuPrefab;
	[HideInInspector]
	public GameObject blueBadgePrefab;
	[HideInInspector]
	public GameObject pinkBadgePrefab;
	/// <summary>
	/// Set by LoadUnitsDataFromText from the "sex" field of the profile.
	/// </summary>
	[HideInInspector]
	public bool p_isMale = false;
	

	[HideInInspector]
	public bool p_promptLevel = false;
	
	/// <summary>
	/// Code from the bind SMS request; -1 until an answer arrives.
	/// </summary>
	[HideInInspector]
	public int sendCode = -1;
	/// <summary>
	/// Code from the bind confirmation request; -1 until an answer arrives.
	/// </summary>
	[HideInInspector]
	public int submitCode = -1;

	/// <summary>
	/// Raw code from the get-point request, set whether or not it is 1.
	/// </summary>
	[HideInInspector]
	public int getGoldData = -1;
	[HideInInspector]
	public int goldData = 0;
	[HideInInspector]
	public int redData = 0;
	[HideInInspector]
	public int blueData = 0;
	[HideInInspector]
	public int diamondData = 0;

	/// <summary>
	/// Raw code from the exchange request; the four balances are refreshed only when it is 1.
	/// </summary>
	[HideInInspector]
	public int changeGoldData = -1;

	[HideInInspector]
	public GameObject blueerrorMsgPrefab;

	[HideInInspector]
	public GameObject pinkerrorMsgPrefab;


	/// <summary>
	/// Returns the component already in the scene if one exists; otherwise creates a new
	/// GameObject, marks it to survive scene loads and adds the component to it. An instance found
	/// in the scene is not marked to survive here.
	/// </summary>
	public static ResourceManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(ResourceManager)) as ResourceManager;
				if (m_instance == null)
				{
					GameObject obj = new GameObject("ResourceManager");
					DontDestroyOnLoad(obj);
					m_instance = obj.AddComponent<ResourceManager>();
				}
			}
			return m_instance;
		}
	}
	
	
	
	
	
	/// <summary>
	/// Sets up the per-grade containers, then on the first call only chooses the platform folder
	/// and bundle addresses and starts the downloads.
	/// </summary>
	public void StartDownload()
	{

		// The seven per-grade containers are created afresh on every call, before the guard below.
		for(int i = 0; i < 7; i ++)
		{
			unitAssetBundles[i] = new Dictionary<int, AssetBundle>();
			unitDownloadProgress[i] = new Dictionary<int, float>();
			allUnits[i] = new List<Unit>();
			m_unitAssetBundleAlreadyStartDownLoading[i] = new List<int>();
		}
		
		if (m_alreadyStartDownload)
		{
			
		}
		else
		{
			m_alreadyStartDownload = true;
						
			//check target folder
			switch (Application.platform)
			{
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.WindowsPlayer:
					m_targetFolder = "StandaloneWindows";
					m_system = "windows";
					break;
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
					m_targetFolder = "StandaloneOSX";
					m_system = "macosx";
					break;
				case RuntimePlatform.WebGLPlayer:
					m_targetFolder = "WebGL";
					break;
				case RuntimePlatform.IPhonePlayer:
					m_targetFolder = "iOS";
					m_system = "ios";
					break;
				case RuntimePlatform.Android:
					m_targetFolder = "Android";
					m_system = "android";
					break;
				default:
					m_targetFolder = "StandaloneWindows";
					break;
			}
			
			// Outside developer mode, tablet layout follows the platform: iOS and Android count as
			// tablets.
			if(!developerOnly)
			{
				loadFromAssembly = false;
				isTablet = (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android);
			}
			
			//initiate resource downloading
			if (developerOnly)
			{
				m_baseBundleURL = "file://" + Application.dataPath + "/EncryptedAssetBundles/" + m_targetFolder + "/";
			}
			else
			{
				m_webURL = "http://www.mathquest.example/files/";
				m_baseBundleURL = m_webURL + "static/unityserver/AssetBundles/Main/" + m_targetFolder + "/";
				// Clears cached bundles that are not in use, so the fixed version numbers passed
				// to LoadFromCacheOrDownload afterwards do not return copies from an earlier
				// session.
				Caching.CleanCache();
			}
			
			if (developerOnly)
			{
				// Only common resources are loaded in developer mode, so basicGameSceneBundleReady
				// stays false there.
				StartCoroutine(DownloadCommonResources(0));
			}
			else
			{
				// Needs an active object named "Waiting" in the current scene, because
				// GameObject.Find does not return inactive objects.
				waitingObject = GameObject.Find("Waiting");
				waitingObject.SetActive(false);			
				// Both downloads use version 0; together with the cache clean above, each session
				// fetches them anew.
				StartCoroutine(DownloadBasicGameScene(0));
				StartCoroutine(DownloadCommonResources(0));
			}
			
			// Assigned in the same frame the download coroutines start; they always yield before
			// LoadCommonResourcesFromBundle reads the font.
			defaultChineseFont = Resources.Load<Font>("Fonts/FZHTJT");;
		}
	}
	
	/// <summary>
	/// The wrappers below only start coroutines; callers poll the related public fields for the
	/// results.
	/// </summary>
	public void GetVersion()
	{
		StartCoroutine(GetVersionProfile());
	}

	public void GetGoldData()
	{
		StartCoroutine(GetGoldDataProfile());
	}

	public void ExchangeGold(string changeType, int num)
	{
		StartCoroutine(ExchangeGoldProfile(changeType, num));
	}
	
	public void LoginUser(string username, string password)
	{
		StartCoroutine(LoadUserProfile(username, password));
	}
	
	public void LoginUser(string logincode)
	{
		StartCoroutine(LoadUserProfile(logincode));
	}
	
	public void RegisterUser(string username, string password, string email, string code)
	{
		StartCoroutine(RegisterUserAndLoadProfile(username, password, email, code));
	}
	
	public void UpdateUser()
	{
		StartCoroutine(UpdateUserProfile());
	}
	
	public void StartUpdateUser()
	{
		StartCoroutine(StartUpdateUserProfile());
	}

	public void BindDevice()
	{
		StartCoroutine(BindDeviceProfile());
	}

	public void StartBindDevice(int verifycode)
	{
		StartCoroutine(StartBindDeviceProfile(verifycode));
	}
	
	/// <summary>
	/// Unit numbers are indices into allUnits[grade], so a login must have filled that list for the
	/// current grade first.
	/// </summary>
	public void DownloadUnit(int unitNumber)
	{
		if(!m_unitAssetBundleAlreadyStartDownLoading[grade].Contains(unitNumber))
		{
			m_unitAssetBundleAlreadyStartDownLoading[grade].Add(unitNumber);
			StartCoroutine(DownloadUnitResources(unitNumber));
		}
	}
	
	/// <summary>
	/// Sends uid and sign to request a verification code; on a connection error it retries every
	/// half second until it gets a reply.
	/// </summary>
	IEnumerator BindDeviceProfile()
	{
		string url = "http://api.mathquest.example/bindsms.html";
		
		WWWForm form = new WWWForm();
		form.AddField("uid", m_useruid); 
		form.AddField("sign", m_usersign);
		
		Debug.Log ("useruid" + m_useruid);
		
		using (WWW www = new WWW(url, form))
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log("connection error in code bind device profile: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(BindDeviceProfile());
			}
			else
			{
				JSONNode data = JSON.Parse(www.text);
				// The "code" value is converted from its string form, so a non-numeric code makes
				// Convert.ToInt32 throw.
				sendCode = Convert.ToInt32(data["code"]);
				Debug.Log(sendCode + "sendcode");
			}
		}
	}

	/// <summary>
	/// Submits the verification code with grade, system and the device identifier, and stores the
	/// returned code in submitCode.
	/// </summary>
	IEnumerator StartBindDeviceProfile(int verifycode)
	{
		string url = "http://api.mathquest.example/bind.html";
		
		WWWForm form = new WWWForm();
		form.AddField("uid", m_useruid); 
		form.AddField("sign", m_usersign);
		form.AddField("grade", grade);
		form.AddField("system", m_system);
		form.AddField("unique_id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("code", verifycode);
		
		using (WWW www = new WWW(url, form))
		{
			yield return www;
			Debug.Log(www.text);
			
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log("connection error in code bind device profile: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(StartBindDeviceProfile(verifycode));
			}
			else
			{
				JSONNode data = JSON.Parse(www.text);
				submitCode = Convert.ToInt32(data["code"]);

				Debug.Log(submitCode + "submitcode");
			}
		}
	}

	

	//Get Version
	IEnumerator GetVersionProfile() 
	{
		// ServerVersion changes only when the reply code is 1; any other code leaves the earlier
		// value in place.
		string url = "http://api.mathquest.example/version.html";
		using (WWW www = new WWW(url))
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("download error in getversion: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(GetVersionProfile());
			} 
			else
			{
				JSONNode data = JSON.Parse(www.text);
				
				if (data["code"].AsInt == 1)
				{
					ServerVersion = data["data"].Value;
				}
			}
		}
	}


	//Get Gold Data
	IEnumerator GetGoldDataProfile() 
	{
		// Fetches the balances for the current user and grade.
		string url = "http://api.mathquest.example/getpoint.html";
		
		WWWForm form = new WWWForm();
		form.AddField("uid", m_useruid); 
		form.AddField("sign", m_usersign);
		form.AddField("grade", grade);
		
		using (WWW www = new WWW(url, form))
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("connection error in code get golddata profile: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(GetGoldDataProfile());
			}
			else
			{
				JSONNode data = JSON.Parse(www.text);
				// Stored before the check so that callers also see codes other than 1.
				getGoldData = Convert.ToInt32(data["code"]);

				if (data["code"].AsInt == 1)
				{
					JSONNode gold_data = data["data"];
					
					goldData = gold_data["gold"].AsInt;
					redData = gold_data["red_gem"].AsInt;
					blueData = gold_data["blue_gem"].AsInt;
					diamondData = gold_data["diamond"].AsInt;
				}
			}
		}
	}
	

	//Exchange Gold
	IEnumerator ExchangeGoldProfile(string changeType, int num) 
	{
		// Posts an exchange of num units of changeType; on code 1 the reply carries the new
		// balances, which replace the local ones.
		string url = "http://api.mathquest.example/exchangepoint.html";
		
		WWWForm form = new WWWForm();
		form.AddField("type", changeType);
		form.AddField("num", num);
		form.AddField("uid", m_useruid); 
		form.AddField("sign", m_usersign);
		form.AddField("grade", grade);
		
		using (WWW www = new WWW(url, form))
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("connection error in code change gold profile: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(ExchangeGoldProfile(changeType, num));
			}
			else
			{
				JSONNode data = JSON.Parse(www.text);
				changeGoldData = Convert.ToInt32(data["code"]);

				if (changeGoldData == 1)
				{
					JSONNode gold_data = data["data"];
					goldData = gold_data["gold"].AsInt;
					redData = gold_data["red_gem"].AsInt;
					blueData = gold_data["blue_gem"].AsInt;
					diamondData = gold_data["diamond"].AsInt;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Reads a comma-separated version list, for example "3,5", which gives basic scene version 3
	/// and common resources version 5, and starts both downloads with them.
	/// </summary>
	IEnumerator DownloadResources() 
	{
		string url = m_webURL + "unityserver/resourceversion/";
		using (WWW www = new WWW(url))
		{
			yield return www;

			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("download error in resources: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(DownloadResources());
			} 
			else
			{
				string[] versions = www.text.Split(new char[]{','});
				int basicGameSceneVersion = Convert.ToInt32(versions[0]);
				int commonResourcesVersion = Convert.ToInt32(versions[1]);
				
				StartCoroutine(DownloadBasicGameScene(basicGameSceneVersion));
				StartCoroutine(DownloadCommonResources(commonResourcesVersion));
			}
		}
	}
	
	
	/// <summary>
	/// Developer mode reads the bundle straight from disk and throws on error; otherwise it
	/// downloads through the cache with retries and publishes progress in downloadProgress[0].
	/// </summary>
	IEnumerator DownloadCommonResources(int version)
	{
		if (developerOnly)
		{
			string bundleURL;
			string path = Application.dataPath + "/Common/EncryptedAssetBundles/" + m_targetFolder;
			// Prefers a per-platform subfolder and falls back to the shared folder when that
			// subfolder does not exist.
			if(Directory.Exists(path))
			{
				bundleURL = "file://" + path + "/commonresources.unity3d";
			}
			else
			{
				bundleURL = "file://" + Application.dataPath + "/Common/EncryptedAssetBundles/commonresources.unity3d";
			}
			using (WWW www = new WWW(bundleURL))
			{
				yield return www;
				
				if (!string.IsNullOrEmpty(www.error))
				{
					throw new Exception("WWW download for common resources:" + www.error);
				}
				
				StartCoroutine(LoadCommonResourcesFromBundle(www.assetBundle));
			}
		}
		else
		{
			// LoadFromCacheOrDownload may be called only after the cache reports ready.
			while (!Caching.ready)
			{
				yield return null;
			}
			
			string bundleURL;
			if(isDebug)
			{
				bundleURL = m_baseBundleURL + "commonresources_debug.unity3d";
			}
			else
			{
				bundleURL = m_baseBundleURL + "commonresources.unity3d";
			}
			
			downloadProgress[0] = 0;
			// The pair of URL and version is the cache key, so the same version reuses a cached
			// copy and a new version forces a download.
			using (WWW www = WWW.LoadFromCacheOrDownload(bundleURL, version))
			{
				// Polls instead of yielding the request, so progress can be published every frame.
				while (!www.isDone)
				{
					downloadProgress[0] = www.progress;
					yield return 0;
				}
				
				if (!string.IsNullOrEmpty(www.error)) 
				{
					Debug.Log("download error in common resources: " + www.error);
					yield return new WaitForSeconds(0.5f);
					StartCoroutine(DownloadCommonResources(version));
				} 
				else
				{
					StartCoroutine(LoadCommonResourcesFromBundle(www.assetBundle));
				}
			}
		}
	}
	
	/// <summary>
	/// Downloads the wrapper bundle, decrypts the embedded "basicgamescene" text asset and keeps
	/// the resulting bundle loaded in basicGameSceneBundle.
	/// </summary>
	IEnumerator DownloadBasicGameScene(int version)
	{
		while (!Caching.ready)
		{
			yield return null;
		}
		
		string bundleURL;
		if(isDebug)
		{
			bundleURL = m_baseBundleURL + "basicgamescene_debug.unity3d";
		}
		else
		{
			bundleURL = m_baseBundleURL + "basicgamescene.unity3d";
		}
		
		downloadProgress[1] = 0;
		using (WWW www = WWW.LoadFromCacheOrDownload(bundleURL, version))
		{
			while (!www.isDone)
			{
				downloadProgress[1] = www.progress;
				yield return 0;
			}
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("download error for basic game scene:" + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(DownloadBasicGameScene(version));
			} 
			else
			{
				//load encrypted byte[]
				TextAsset text = www.assetBundle.LoadAsset<TextAsset>("basicgamescene");
				// Unload(false) frees the wrapper but keeps the already loaded TextAsset and its
				// bytes usable.
				www.assetBundle.Unload(false);
				
				//decrypte data
				byte[] decryptedData = EncryptionManager.Decrypte(text.bytes);
				
				//load the real asset bundles
				AssetBundleCreateRequest acr = AssetBundle.LoadFromMemoryAsync(decryptedData);
				yield return acr;
				// This bundle is not unloaded here, so its scenes stay available to whoever reads
				// basicGameSceneBundle.
				basicGameSceneBundle = acr.assetBundle;
				
				basicGameSceneBundleReady = true;
			}
		}
	}
	
	
	//load user profile first: username, password and downloaded units 
	IEnumerator LoadUserProfile(string username, string password)
	{  
		// The reply is either profile JSON or a single character holding an error number; for
		// example "2" sets loginStatus to 2.
		string url = m_webURL + "unityserver/login/";
		WWWForm form = new WWWForm();
		form.AddField("username", username); 
		form.AddField("password", password);
		form.AddField("platform", Application.platform.ToString());
		
		using (WWW www = new WWW(url, form)) 
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("connection error in user profile: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(LoadUserProfile(username, password));
			}
			else
			{
				
				
				// Any reply longer than one character is treated as a successful profile.
				if (www.text.Length > 1)
				{
					loginStatus = 0;
					
					m_username = username;
					m_password = password;
					LoadUnitsDataFromText(www.text);
				}
				else
				{
					//a number indicating error
					loginStatus = Convert.ToInt32(www.text);
				}
			}
		}
	}
	
	/// <summary>
	/// Logs in with a code plus system, device identifier and IP address. Reply code 1 maps to
	/// loginStatus 0 and code 2 to loginStatus 2; both load the profile, and any other code is
	/// copied into loginStatus.
	/// </summary>
	IEnumerator LoadUserProfile(string logincode)
	{  
		string url = "http://api.mathquest.example/login.html";
		WWWForm form = new WWWForm();
		form.AddField("password", logincode); 
		form.AddField("system", m_system);
		form.AddField("unique_id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("ip", Network.player.ipAddress);
		
		using (WWW www = new WWW(url, form)) 
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("connection error in code login user profile: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(LoadUserProfile(logincode));
			}
			else
			{
				JSONNode data = JSON.Parse(www.text);

				if (data["code"].AsInt == 1 || data["code"].AsInt == 2)
				{
					if (data["code"].AsInt == 1)
					{
						loginStatus = 0;
					}
					else
					{
						loginStatus = 2;
					}
					m_logincode = logincode;
					
					LoadUnitsDataFromText(www.text);
				}
				else
				{
					loginStatus = Convert.ToInt32(data["code"]);
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the same reply convention as the username login: a long reply is the profile and a
	/// single character is an error number.
	/// </summary>
	IEnumerator RegisterUserAndLoadProfile(string username, string password, string email, string code) 
	{
		string url = m_webURL + "unityserver/register/";
		WWWForm form = new WWWForm();
		form.AddField("username", username); 
		form.AddField("password", password);
		form.AddField("email", email); 
		form.AddField("code", code);
		form.AddField("platform", Application.platform.ToString());
		
		using (WWW www = new WWW(url, form))
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("connection error in user registration: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(RegisterUserAndLoadProfile(username, password, email, code));
			}
			else
			{
				
				if (www.text.Length > 1)
				{
					loginStatus = 0;
					
					m_username = username;
					m_password = password;
					LoadUnitsDataFromText(www.text);
				}
				else
				{
					loginStatus = Convert.ToInt32(www.text);
				}
			}
		}
	}
	
	
	/// <summary>
	/// updateSuccess drops to false when the request starts and becomes true only on code 1, so a
	/// caller watching it sees false both while waiting and after a refusal.
	/// </summary>
	IEnumerator StartUpdateUserProfile()
	{   
		updateSuccess = false;
		
		string url = "http://api.mathquest.example/start.html";
		WWWForm form = new WWWForm();
		form.AddField("uid", m_useruid); 
		form.AddField("sign", m_usersign);
		form.AddField("grade", grade);
		// Unit, section and level are read from GameController when the request is built, not when
		// the reply arrives.
		form.AddField("unit", GameController.Instance.currentUnit);
		form.AddField("section", GameController.Instance.currentSection);
		form.AddField("stage", GameController.Instance.currentLevel);
		form.AddField("system", m_system);
		form.AddField("unique_id", SystemInfo.deviceUniqueIdentifier);
		using (WWW www = new WWW(url, form))
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("user update error: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(StartUpdateUserProfile());
			}
			else
			{
				JSONNode data = JSON.Parse(www.text);
				startStatus = data["code"].AsInt;
				
				if (startStatus == 1)
				{
					updateSuccess = true;
				}
				else
				{
					updateSuccess = false;
				}
			}
		}
	}

	/// <summary>
	/// Reports a passed stage for the current position; on code 1 it also takes the new gold total
	/// from the reply.
	/// </summary>
	IEnumerator UpdateUserProfile()
	{   
		updateSuccess = false;
		
		string url = "http://api.mathquest.example/pass.html";
		WWWForm form = new WWWForm();
		form.AddField("uid", m_useruid); 
		form.AddField("sign", m_usersign);
		form.AddField("grade", grade);
		form.AddField("unit", GameController.Instance.currentUnit);
		form.AddField("section", GameController.Instance.currentSection);
		form.AddField("stage", GameController.Instance.currentLevel);
		using (WWW www = new WWW(url, form))
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("user update error: " + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(UpdateUserProfile());
			}
			else
			{
				
				
				//return the result
				JSONNode data = JSON.Parse(www.text);
				passStatus = data["code"].AsInt;
				
				if (passStatus == 1)
				{
					Debug.Log ("ResourceManagerpassStatus"+passStatus);
					updateSuccess = true;
					goldData = data["data"]["gold"].AsInt;
				}
				else
				{
					updateSuccess = false;
				}
			}
		}
	}
	

	
	/// <summary>
	/// Resolves the unit's name from allUnits[grade], builds its bundle address, downloads it with
	/// progress tracking and hands the bundle to LoadUnitAssetBundle.
	/// </summary>
	IEnumerator DownloadUnitResources(int unitNumber)
	{  
		string unitName = allUnits[grade][unitNumber].unitName;
		
		string bundleURL;
		if (developerOnly)
		{
			// The path uses the grade number and the lowercased unit name, for example grade 2
			// gives "Grade2/<name>.unity3d".
			bundleURL = m_baseBundleURL + "/Grade" + grade + "/" + unitName.ToLower() + ".unity3d";
			
			using (WWW www = new WWW(bundleURL))
			{
				yield return www;

				if (!string.IsNullOrEmpty(www.error))
				{
					throw new Exception("WWW download for unit resources:" + www.error);
				}
				
				StartCoroutine(LoadUnitAssetBundle(www.assetBundle, unitNumber));
			}
		}
		else
		{
	
			// The folder uses the unit name as given, while the file name is lowercased.
			bundleURL = m_webURL + "static/unityserver/AssetBundles/Units/Grade" + grade
						+ "/" + unitName + "/" + m_targetFolder + "/" + unitName.ToLower() + ".unity3d";
			
						

			
			while (!Caching.ready)
			{
				yield return null;
			}
			
			// Resets an existing progress entry to 0 on a retry, or creates it on the first
			// attempt.
			if(unitDownloadProgress[grade].ContainsKey(unitNumber))
			{
				unitDownloadProgress[grade][unitNumber] = 0;
			}
			else
			{
				unitDownloadProgress[grade].Add(unitNumber, 0);
			}
			// The server's unitVersion is the cache version, so raising it on the server forces a
			// fresh download.
			using (WWW www = WWW.LoadFromCacheOrDownload(bundleURL, allUnits[grade][unitNumber].unitVersion))
			{
								
				while (!www.isDone)
				{
					unitDownloadProgress[grade][unitNumber] = www.progress;
					yield return 0;
				}
				
				if (!string.IsNullOrEmpty(www.error)) 
				{
					Debug.Log("download error in unit resources: " + bundleURL + "; error: " + www.error + " unit:" + unitNumber);
					yield return new WaitForSeconds(0.5f);
					// The unit stays in the started list during retries, so DownloadUnit does not
					// launch a parallel download.
					StartCoroutine(DownloadUnitResources(unitNumber));
				} 
				else
				{
					
					StartCoroutine(LoadUnitAssetBundle(www.assetBundle, unitNumber));
				}
			}
		}
	}
	
	/// <summary>
	/// Decrypts the common resources bundle, copies the needed prefabs and sprites into fields,
	/// then unloads the bundle while keeping the loaded objects.
	/// </summary>
	IEnumerator LoadCommonResourcesFromBundle(AssetBundle bundle)
	{
		//load encrypted byte[]
		TextAsset text = bundle.LoadAsset<TextAsset>("commonresources");
		bundle.Unload(false);
		
		//decrypte data
		byte[] decryptedData = EncryptionManager.Decrypte(text.bytes);
		
		//load the real asset bundles
		AssetBundleCreateRequest acr = AssetBundle.LoadFromMemoryAsync(decryptedData);
		yield return acr;
		AssetBundle assetBundle = acr.assetBundle;
		
		// Beacon
		beaconsPrefab = assetBundle.LoadAsset<GameObject>("Beacons");

		// Player
		bluePlayerPrefab = assetBundle.LoadAsset<GameObject>("BluePlayer");
		pinkPlayerPrefab = assetBundle.LoadAsset<GameObject>("PinkPlayer");

		// Sound
		passSoundPrefab = assetBundle.LoadAsset<GameObject>("PassSound");
		failSoundPrefab = assetBundle.LoadAsset<GameObject>("FailSound");

		// Others
		walkingPathPrefab = assetBundle.LoadAsset<GameObject>("WalkingPath");
		statusBarPrefab = assetBundle.LoadAsset<GameObject>("StatusBar");
		pinkiOSConfirmButtonPrefab = assetBundle.LoadAsset<GameObject>("pinkiOSConfirmButton");
		blueiOSConfirmButtonPrefab = assetBundle.LoadAsset<GameObject>("blueiOSConfirmButton");
		pinkinfoInterfacePrefab = assetBundle.LoadAsset<GameObject>("InfoInterfacePink");
		blueinfoInterfacePrefab = assetBundle.LoadAsset<GameObject>("InfoInterfaceBlue");
		bluereturnInterfacePrefab = assetBundle.LoadAsset<GameObject>("ReturnInterfaceBlue");
		pinkreturnInterfacePrefab = assetBundle.LoadAsset<GameObject>("ReturnInterfacePink");
		bluewhiteboardPrefab = assetBundle.LoadAsset<GameObject>("bluewhiteboard 1");
		whiteboardPrefab = assetBundle.LoadAsset<GameObject>("whiteboard");
		blackboardPrefab = assetBundle.LoadAsset<GameObject>("blackboard");

		// Units Page
		badgeShowMenuPrefab = assetBundle.LoadAsset<GameObject>("BadgeShowMenu");
		blueBadgePrefab = assetBundle.LoadAsset<GameObject>("BlueBadge");
		pinkBadgePrefab = assetBundle.LoadAsset<GameObject>("PinkBadge");
		blueerrorMsgPrefab = assetBundle.LoadAsset<GameObject>("blueerrorMessage");
		pinkerrorMsgPrefab = assetBundle.LoadAsset<GameObject>("pinkerrorMessage");

		// The page prefabs are loaded only outside developer mode, so they stay null in developer
		// builds.
		if (!developerOnly)
		{
			unitsBoardPrefab = assetBundle.LoadAsset<GameObject>("UnitsBoard");
			unitBoxPrefab = assetBundle.LoadAsset<GameObject>("UnitBox");
			// Changes the prefab asset itself, so every later instance of the unit box shows its
			// title in the default font.
			unitBoxPrefab.transform.Find("UnitTitle").GetComponent<TextMesh>().font = defaultChineseFont;
			unitBoxPrefab.transform.Find("UnitTitle").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
			leftCoverPrefab = assetBundle.LoadAsset<GameObject>("LeftCover");
			rightCoverPrefab = assetBundle.LoadAsset<GameObject>("RightCover");
			
			//select one of 7 to use
			gradeSprites = new List<Sprite>();
			// Loads the sprites "grade0" to "grade6"; a missing name adds null to the list.
			for (int i = 0; i < 7; i ++)
			{
				gradeSprites.Add(assetBundle.LoadAsset<Sprite>("grade" + i));
			}
			
			// Sections Page
			unitLogoPrefab = assetBundle.LoadAsset<GameObject>("UnitLogoWood");
			unitLogoPrefab.transform.FindChild("UnitLogo").FindChild("Title").GetComponent<TextMesh>().font = defaultChineseFont;
			unitLogoPrefab.transform.FindChild("UnitLogo").FindChild("Title").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
			sectionStairPrefab = assetBundle.LoadAsset<GameObject>("SectionStair");
			
			trophyPrefab = assetBundle.LoadAsset<GameObject>("Trophy");
			returnToUnitsPrefab = assetBundle.LoadAsset<GameObject>("ReturnToUnits");
			
			stepsSprites = new List<Sprite>();
			// Names run from "step1" to "step7", one higher than the loop index.
			for (int i = 0; i < 7; i ++)
			{
				stepsSprites.Add(assetBundle.LoadAsset<Sprite>("step" + (i + 1)));
			}
			flowerBackgroundPrefab = assetBundle.LoadAsset<GameObject>("FlowerBackground");
			background_bgPrefab = assetBundle.LoadAsset<GameObject>("Background_bg");
			
			// Levels Page
			levelsBoardPrefab = assetBundle.LoadAsset<GameObject>("LevelsBoard");
			levelsBoardPrefab.transform.Find("Title").GetComponent<TextMesh>().font = defaultChineseFont;
			levelsBoardPrefab.transform.Find("Title").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
			activeLevelBoxPrefab = assetBundle.LoadAsset<GameObject>("ActiveLevelBox");
			inactiveLevelBoxPrefab = assetBundle.LoadAsset<GameObject>("InactiveLevelBox");
			numberSprites = new List<Sprite>();
			levelLeftCoverPrefab = assetBundle.LoadAsset<GameObject>("LevelLeftCover");
			levelRightCoverPrefab = assetBundle.LoadAsset<GameObject>("LevelRightCover");
			for (int i = 0; i < 7; i ++)
			{
				numberSprites.Add(assetBundle.LoadAsset<Sprite>("number" + (i + 1)));
			}
			levelFinishPrefab = assetBundle.LoadAsset<GameObject>("LevelFinishNew");
			passPrefab = assetBundle.LoadAsset<GameObject>("Pass");
			failPrefab = assetBundle.LoadAsset<GameObject>("Fail");
			fireworksPrefab = assetBundle.LoadAsset<GameObject>("Fireworks");
			
			// Progress Page
			progressUnitPrefab = assetBundle.LoadAsset<GameObject>("ProgressUnit");
		}
		
		//unload the rest
		assetBundle.Unload(false);
		// Set only after every asset has been taken from the bundle; Unload(false) above keeps
		// those objects alive.
		commonResourcesReady = true;

		yield return null;
	}
	
	/// <summary>
	/// Decrypts the text asset named after the lowercased unit name and stores the real bundle.
	/// Dictionary.Add throws if the unit already has an entry, and DownloadUnit's started list
	/// keeps that from happening within one grade.
	/// </summary>
	IEnumerator LoadUnitAssetBundle(AssetBundle bundle, int unitNumber)
	{
		TextAsset text = bundle.LoadAsset<TextAsset>(allUnits[grade][unitNumber].unitName.ToLower());
		bundle.Unload(false);

		byte[] decryptedData = EncryptionManager.Decrypte(text.bytes);
		AssetBundleCreateRequest acr = AssetBundle.LoadFromMemoryAsync(decryptedData);
		yield return acr;
		unitAssetBundles[grade].Add(unitNumber, acr.assetBundle);
	}
	
	/// <summary>
	/// Parses the profile JSON, stores the user identity and grade, pushes the active unit, section
	/// and level into GameController, and appends one Unit with its Sections for each entry in
	/// "games".
	/// </summary>
	private void LoadUnitsDataFromText(string text)
	{
		JSONNode jsonDic = JSON.Parse(text);
		JSONNode jsonData = jsonDic["data"];
		
		m_useruid = jsonData["uid"].AsInt;
		m_usersex = jsonData["sex"];
		// Compares against a fixed literal; any other value, an absent field included, gives
		// false.
		if(m_usersex == "男")
		{
			p_isMale = true;
		}
		else
		{
			p_isMale = false;
		}

		m_usersign = jsonData["sign"];
		// Every later read of allUnits, unitAssetBundles and the started list uses this grade as
		// its index.
		grade = jsonData["grade"].AsInt;
		
		GameController.Instance.activeUnit = jsonData["active_unit"].AsInt;
		GameController.Instance.activeSection = jsonData["active_section"].AsInt;
		GameController.Instance.activeLevel = jsonData["active_level"].AsInt;
		
		//load and organize all units from database
		JSONArray gamesArray = jsonData["games"].AsArray;
		foreach (JSONNode gamesDic in gamesArray)
		{
			Unit unit = new Unit();
			unit.unitOrder = gamesDic["unit"].AsInt;
			unit.unitName = gamesDic["name"];
			unit.unitTitle = gamesDic["title"];
			unit.unitID = gamesDic["id"].AsInt;
			
			JSONArray sectionArray = gamesDic["section"].AsArray;
			foreach (JSONNode sectionDic in sectionArray)
			{
				Section section = new Section();
				section.sectionTitle = sectionDic["title"];
				section.sectionManagerName = sectionDic["name"];
				section.totalLevelNumber = sectionDic["number"].AsInt;
				section.sectionInfo = sectionDic["info"];
				
				unit.sections.Add(section);
			}
			
			// Units are appended without clearing, so a second parse for the same grade adds the
			// units again.
			allUnits[grade].Add(unit);
		}
		// List.Sort without a comparer uses Unit's own comparison and throws
		// InvalidOperationException if Unit provides none.
		allUnits[grade].Sort();
		
		//load icon asset bundles
		StartCoroutine(LoadIconResources());
	}
	
	/// <summary>
	/// Downloads the icon bundle for the current grade at fixed version 0 and attaches its sprites
	/// to the units and sections already in allUnits.
	/// </summary>
	IEnumerator LoadIconResources()
	{
		while (!Caching.ready)
		{
			yield return null;
		}
		
		// For grade 3 the file is "grade3icons.unity3d" inside the platform folder.
		string bundleURL = m_webURL + "static/unityserver/AssetBundles/Icons/" + m_targetFolder
						+ "/grade" + grade + "icons.unity3d";
		
		downloadProgress[2] = 0;
		using (WWW www = WWW.LoadFromCacheOrDownload(bundleURL, 0))
		{
			while (!www.isDone)
			{
				downloadProgress[2] = www.progress;
				yield return 0;
			}
			
			if (!string.IsNullOrEmpty(www.error)) 
			{
				Debug.Log("download error in icons download:" + www.error);
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(LoadIconResources());
			} 
			else
			{
				//load encrypted byte[]
				TextAsset text = www.assetBundle.LoadAsset<TextAsset>("grade" + grade + "icons");
				www.assetBundle.Unload(false);

				//decrypte data
				byte[] decryptedData = EncryptionManager.Decrypte(text.bytes);
				
				//load the real asset bundles
				AssetBundleCreateRequest acr = AssetBundle.LoadFromMemoryAsync(decryptedData);
				yield return acr;
				AssetBundle assetBundle = acr.assetBundle;

				//load icons into the units and sections
				for (int unitIndex = 0; unitIndex < allUnits[grade].Count; unitIndex ++)
				{
					string unitName = allUnits[grade][unitIndex].unitName.ToLower();
					int sectionCount = allUnits[grade][unitIndex].sections.Count;
					// Each unit takes the sprite named after its lowercased name plus one with
					// "_wood" appended, and each section takes the sprite named by its
					// sectionManagerName; missing names leave null.
					allUnits[grade][unitIndex].unitIcon = assetBundle.LoadAsset<Sprite>(unitName);
					
					allUnits[grade][unitIndex].unitIcon_wood = assetBundle.LoadAsset<Sprite>(unitName + "_wood");
					
					for (int sectionIndex = 0; sectionIndex < sectionCount; sectionIndex ++)
					{
						string sectionManagerName = allUnits[grade][unitIndex].sections[sectionIndex].sectionManagerName;
						allUnits[grade][unitIndex].sections[sectionIndex].sectionIcon = assetBundle.LoadAsset<Sprite>(sectionManagerName);
					}
				}
			
				assetBundle.Unload(false);
				// Raised last, after the icons are attached and the bundle is unloaded, so readers
				// of userReady find a complete allUnits.
				userReady = true;
			}
		}
	}
}
