/*
 * Attaches this scene's manager component to this object, choosing the type by the name
 * GameController holds. Outside section mode the type is resolved at once. In section mode a
 * coroutine first waits for the current unit's asset bundle and shows the download percent on the
 * "DownloadProgress" text. When loading from an assembly, it then takes the type from assembly
 * bytes stored in that bundle.
 */
using UnityEngine;
using System.Collections;

public class MetaManager : MonoBehaviour
{
	void Start()
	{
		if (!GameController.Instance.isSectionManager) {
			gameObject.AddComponent (System.Type.GetType (GameController.Instance.sceneManagerName));
		} else 
		{
			StartCoroutine (LoadAssembly ());
		}
	}
		
	IEnumerator LoadAssembly()
	{
		GameObject downloadProgress = GameObject.Find ("DownloadProgress");
		int currentUnit = GameController.Instance.currentUnit;
		// Progress already reached on entry is the baseline, so the shown percent counts only what
		// downloads after this point.
		float initProgress = ResourceManager.Instance.unitDownloadProgress [ResourceManager.Instance.grade] [currentUnit];
		ResourceManager.Instance.waitingObject.SetActive (true);
		while (!ResourceManager.Instance.unitAssetBundles [ResourceManager.Instance.grade].ContainsKey (currentUnit)) {
			float progress = ResourceManager.Instance.unitDownloadProgress [ResourceManager.Instance.grade] [currentUnit];
			float progressDigit;
			if (initProgress == 1f) {
				progressDigit = 100f;
			} else {
				// Rescales the remaining progress to 0-100. With initProgress 0.4 and progress
				// 0.7, (0.3/0.6)*100 gives 50; values below the baseline clamp to 0.
				progressDigit = (progress - initProgress) / (1f - initProgress) * 100f;
				if (progressDigit < 0f) {
					progressDigit = 0f;
				} 
				progressDigit = Mathf.Round (progressDigit);
			}
			downloadProgress.GetComponent<TextMesh> ().text = progressDigit.ToString();
			yield return new WaitForSeconds (0.1f);
		}
		ResourceManager.Instance.waitingObject.SetActive (false);
		downloadProgress.GetComponent<TextMesh> ().text = string.Empty;
		if (ResourceManager.Instance.loadFromAssembly)
		{
			string unitName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade] [currentUnit].unitName;
			AssetBundle bundle = ResourceManager.Instance.unitAssetBundles [ResourceManager.Instance.grade] [currentUnit];
			// The bundle holds a text asset named after the unit, and its bytes are the assembly
			// image.
			TextAsset txt = bundle.LoadAsset<TextAsset> (unitName);
			System.Reflection.Assembly assembly = System.Reflection.Assembly.Load (txt.bytes);
			gameObject.AddComponent (assembly.GetType (GameController.Instance.sceneManagerName));
		}
		else
		{
			gameObject.AddComponent (System.Type.GetType (GameController.Instance.sceneManagerName));
		}
	}
}
