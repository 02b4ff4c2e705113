/*
 * Shows a percentage and a moving marker while resources download, then loads unit selection once
 * the scene bundle, common resources and user are all ready. Start records the lowest download
 * progress as a baseline. Update rescales later progress from that baseline so the bar starts at
 * 0%. Once everything is ready, it counts up to 100 and moves on.
 */
using UnityEngine;

public class LoadingManager : Manager {

	// UI
	private GameObject m_success;
	private GameObject m_progress;

	private float m_initProgress;
	private float m_progressDigit;
	private GameObject m_progressPoint;

	/// <summary>
	/// On iPhone, an entry of exactly 0.5 is treated as 0 at start and skipped later, so this array
	/// keeps each entry's last other value.
	/// </summary>
	private float[] m_downloadProgress = new float[3];

	void Start () {
		m_success = GameObject.Find("Success");
		if (GameController.Instance.isNewUser) {
			m_success.GetComponent<TextMesh>().text = "注册成功";
		}

		m_progress = GameObject.Find("Progress").gameObject;

		m_progressPoint = GameObject.Find("ProgressPoint").gameObject;

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			for (int i = 0; i < ResourceManager.Instance.downloadProgress.Length; i++) {
				if (ResourceManager.Instance.downloadProgress[i] == 0.5f) {
					m_downloadProgress[i] = 0;
				} else {
					m_downloadProgress[i] = ResourceManager.Instance.downloadProgress[i];
				}
			}
			// Using the minimum as the baseline makes the slowest download drive the bar.
			m_initProgress = Mathf.Min(m_downloadProgress);
		} else {
			m_initProgress = Mathf.Min(ResourceManager.Instance.downloadProgress);
		}
	}

	void Update () {
		bool isReady = 	ResourceManager.Instance.basicGameSceneBundleReady &&
						ResourceManager.Instance.commonResourcesReady &&
						ResourceManager.Instance.userReady;

		if (isReady) {
			// Adds 2 per frame, so going from 0 to 100 takes 50 frames.
			m_progressDigit += 2.0f;
			m_progressDigit = Mathf.Min(m_progressDigit, 100.0f);
		} else if (m_initProgress == 1.0f) {
			m_progressDigit = 100.0f;
		}else {
			float progress;
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				for (int i = 0; i < ResourceManager.Instance.downloadProgress.Length; i++) {
					if (ResourceManager.Instance.downloadProgress[i] != 0.5f) {
						m_downloadProgress[i] = ResourceManager.Instance.downloadProgress[i];
					}
				}
				// Example: a baseline of 0.2 and a current minimum of 0.6 give (0.4 / 0.8) × 100 =
				// 50.
				progress = ((Mathf.Min(m_downloadProgress) - m_initProgress) / (1.0f - m_initProgress)) * 100.0f;
			} else {
				progress = ((Mathf.Min(ResourceManager.Instance.downloadProgress) - m_initProgress) / (1.0f - m_initProgress)) * 100.0f;
			}

			m_progressDigit = Mathf.Round(progress);
		}
		m_progress.GetComponent<TextMesh>().text = m_progressDigit.ToString() + "%";

		// The marker runs from x −3.5 at 0% to 3.5 at 100%.
		m_progressPoint.transform.position = new Vector3(-3.5f + 7.0f * (m_progressDigit / 100.0f), 0.83f, 1.0f);

		// Both conditions are needed: reaching 100 from a full baseline still waits until
		// everything is ready.
		if (m_progressDigit == 100.0f && isReady) {
			GameController.Instance.LoadUnitSelection();
		}
	}

	protected override void MouseActions (GameObject sender, string eventString) {
	
	}
}
