using UnityEngine;

public class ExperienceScripts : MonoBehaviour
{
	// The player came in through the free experience: levels start without the server's start check.
	public static bool m_isExp = false;
	// The next unit selection opens the first unit only.
	public static bool m_expericence = false;
}
