using UnityEngine;

/// <summary>
/// The free experience's scene: logs in the experience account and opens the unit selection, where only
/// the first unit is open, and where levels start without the server's start check.
/// </summary>
public class ExperienceScripts : MonoBehaviour
{
	// The player came in through the free experience.
	public static bool m_isExp = false;
	// The next unit selection opens the first unit only.
	public static bool m_expericence = false;

	void Start()
	{
		m_isExp = true;
		m_expericence = true;
		ResourceManager.Instance.StartDownload();
		ResourceManager.Instance.userReady = false;
		ResourceManager.Instance.waitingObject.SetActive(true);
		ResourceManager.Instance.LoginUser("experience", "experience");
	}

	void Update()
	{
		if (ResourceManager.Instance.basicGameSceneBundleReady && ResourceManager.Instance.commonResourcesReady && ResourceManager.Instance.userReady)
		{
			ResourceManager.Instance.loginStatus = -1;
			ResourceManager.Instance.waitingObject.SetActive(false);
			GameController.Instance.LoadUnitSelection();
		}
	}
}
