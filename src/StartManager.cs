/*
 * Runs the start menu. It finds its buttons by name and shows Exit only on desktop players, where
 * the free-experience button is hidden. Presses map to scene loads, web pages or quitting. Play
 * first refreshes the version from ResourceManager. A null server version shows the offline
 * notice, an older app version opens a download page for the platform, and otherwise the login
 * scene loads. Escape quits the app.
 */
using UnityEngine;

public class StartManager : Manager
{
	GameObject m_startPlay;
	GameObject m_course;
	GameObject m_company;
	GameObject m_register;
	GameObject m_exit;
	GameObject m_offline;
	GameObject m_freeExp;


	void Start()
	{
		m_startPlay = GameObject.Find ("Play");
		m_course = GameObject.Find ("Course");
		m_company = GameObject.Find ("Company");
		m_register = GameObject.Find ("Register");
		m_exit = GameObject.Find ("Exit");
		// Found before being hidden, since GameObject.Find does not return inactive objects.
		m_offline = GameObject.Find ("offline");
		m_freeExp = GameObject.Find ("FreeExp");
		m_offline.SetActive (false);
		ResourceManager.Instance.GetVersion ();
		if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer) {
			m_exit.SetActive (true);
			m_freeExp.SetActive (false);
		} else {
			m_exit.SetActive (false);
		}

	}

	void Update()
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer || Application.platform != RuntimePlatform.Android || Application.platform != RuntimePlatform.WebGLPlayer)
		{
			bool isEscapeDown = Input.GetKeyDown(KeyCode.Escape);
			if (isEscapeDown)
			{
				GameController.Instance.Quit();
			}
		}
	}

	/// <summary>
	/// True when s1 is the same version as s2 or newer. "1.2" against "1.10" compares numerically,
	/// so it returns false. System.Version throws on strings it cannot parse.
	/// </summary>
	bool ComparingVersion(string s1, string s2)
	{
		System.Version v1 = new System.Version (s1);
		System.Version v2 = new System.Version (s2);
		if (v1 >= v2) {
			return true;
		}
		return false;
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (sender == m_startPlay && eventString == "down")
		{
				// The version is requested again on each press, and the checks below read
				// ServerVersion as it stands right after this call.
				ResourceManager.Instance.GetVersion ();
			if (ResourceManager.Instance.ServerVersion == null)
			{
				m_offline.SetActive (true);
				}
			else if (!ComparingVersion(Application.version,ResourceManager.Instance.ServerVersion)) 
				{
				m_offline.SetActive(false);
				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor) {
					Application.OpenURL ("http://www.mathlearning.example/download.html");
				}
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					Application.OpenURL("https://itunes.apple.com/cn/app/%E6%99%BA%E6%85%A7%E6%95%B0%E5%AD%A6/idYOUR_APP_ID?mt=8");
				}
				if (Application.platform == RuntimePlatform.Android) {
					Application.OpenURL("http://a.app.qq.com/o/simple.jsp?pkgname=YOUR_PACKAGE_NAME");
				}
			}else
			{
				m_offline.SetActive (false);
				GameController.Instance.LoadScene("LoginScene");
			}	
		}
		if (sender == m_course && eventString == "down")
		{
			GameController.Instance.LoadScene("course");
		}
		if (sender == m_company && eventString == "down")
		{
			GameController.Instance.LoadScene("company");
		}
		if (sender == m_register && eventString == "down")
		{
			Application.OpenURL ("http://www.mathlearning.example/register.html");
		}
		if (sender == m_exit && eventString == "down")
		{
			GameController.Instance.Quit();
		}
		if( sender == m_freeExp && eventString == "down" ){
			GameController.Instance.LoadScene ("ExperienceScene");
		}
	}
}
