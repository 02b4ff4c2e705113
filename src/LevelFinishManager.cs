using UnityEngine;
using System.Collections;

/// <summary>
/// The end of a level: shows pass or fail from GameController's result. After a pass sent to the
/// server it waits for the pass status, and shows the gold when the pass added some. Continue goes on
/// with GameController.FinishLevel().
/// </summary>
public class LevelFinishManager : Manager
{
	private GameObject m_levelFinish;
	private GameObject m_message;
	private GameObject m_continue;

	void Start()
	{
		GameController gc = GameController.Instance;
		GameObject.Find("Cover").SetActive(false);

		m_levelFinish = Instantiate(ResourceManager.Instance.levelFinishPrefab);
		m_levelFinish.name = "LevelFinish";
		GameObject result = Instantiate(gc.currentLevelSuccess ? ResourceManager.Instance.passPrefab : ResourceManager.Instance.failPrefab);
		result.name = gc.currentLevelSuccess ? "Pass" : "Fail";
		result.transform.SetParent(m_levelFinish.transform);
		if (gc.currentLevelSuccess) {
			GameObject fireworks = Instantiate(ResourceManager.Instance.fireworksPrefab);
			fireworks.name = "Fireworks";
		}
		m_levelFinish.transform.Find("Percentage").GetComponent<TextMesh>().text = Mathf.RoundToInt(gc.currentLevelPercentage * 100f).ToString() + "%";
		m_message = m_levelFinish.transform.Find("Message").gameObject;
		m_continue = m_levelFinish.transform.Find("Continue").gameObject;
		m_continue.SetActive(false);

		StartCoroutine(WaitForPassStatus());
	}

	/// <summary>
	/// A pass made offline was not sent. A pass sent to the server is settled when GameController's
	/// pass status leaves -1; it is reset to -1 after reading, so the next pass waits for its own.
	/// </summary>
	IEnumerator WaitForPassStatus()
	{
		GameController gc = GameController.Instance;
		if (gc.currentLevelSuccess && !gc.isNet) {
			m_message.GetComponent<TextMesh>().text = "网络异常";
		} else if (gc.currentLevelSuccess) {
			ResourceManager.Instance.waitingObject.SetActive(true);
			while (gc.gcpassStatus == -1) {
				yield return new WaitForSeconds(0.1f);
			}
			ResourceManager.Instance.waitingObject.SetActive(false);
			if (gc.gcpassStatus != 1) {
				m_message.GetComponent<TextMesh>().text = "网络异常";
			} else if (gc.isAddGold) {
				m_message.GetComponent<TextMesh>().text = "金币 " + ResourceManager.Instance.goldData.ToString();
				gc.isAddGold = false;
			}
			gc.gcpassStatus = -1;
		}
		m_continue.SetActive(true);
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (sender == m_continue && eventString == "down") {
			GameController.Instance.FinishLevel();
		}
	}
}
