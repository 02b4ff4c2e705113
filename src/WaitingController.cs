/*
 * Persistent spinner turning at 200 degrees per second; if another instance already exists, the
 * new one destroys itself.
 */
using UnityEngine;

public class WaitingController : MonoBehaviour
{
		float m_angle;
		void Awake ()
		{
				DontDestroyOnLoad (this);
				
				if (Resources.FindObjectsOfTypeAll (GetType ()).Length > 1) {
						Destroy (gameObject);
				}
		}
	
		void Start ()
		{      
				m_angle = 0.0f;

		}
	
		void Update ()
		{
				m_angle -= 200.0f * Time.deltaTime;
				gameObject.transform.localRotation = Quaternion.Euler (0f, 0f, m_angle);
		}



}
