using UnityEngine;

/// <summary>
/// Shows the badge earned by finishing a quarter of the grade's units, in the player's colour: the
/// grade's badge has four pieces and badgeShowNum of them are earned. Continue goes on with
/// GameController.FinishBadgeShow().
/// </summary>
public class BadgeManager : Manager
{
	private GameObject m_continue;

	void Start()
	{
		GameObject.Find("Cover").SetActive(false);

		GameObject menu = Instantiate(ResourceManager.Instance.badgeShowMenuPrefab);
		menu.name = "BadgeShowMenu";
		GameObject badge = Instantiate(ResourceManager.Instance.p_isMale ? ResourceManager.Instance.blueBadgePrefab : ResourceManager.Instance.pinkBadgePrefab);
		badge.name = "Badge";
		badge.transform.SetParent(menu.transform);

		Transform gradeBadge = badge.transform.GetChild(ResourceManager.Instance.grade);
		gradeBadge.gameObject.SetActive(true);
		for (int i = 0; i < 4; i++) {
			gradeBadge.GetChild(i).gameObject.SetActive(i < GameController.Instance.badgeShowNum);
		}
		m_continue = menu.transform.Find("Continue").gameObject;
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (sender == m_continue && eventString == "down") {
			GameController.Instance.FinishBadgeShow();
		}
	}
}
