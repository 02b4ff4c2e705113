/*
 * Once Enable is called, spins the object and shrinks it by 0.02 each physics step, then destroys
 * it when its scale drops below 0.1.
 */
using UnityEngine;

public class ImageRotate : MonoBehaviour
{
		float m_scale = 1f;
		bool m_enabled = false;
		void Start ()
		{
        
		}
    
		void FixedUpdate ()
		{
				if (m_enabled) {
						m_scale -= 0.02f;
				
						transform.rotation = Quaternion.Euler (0, 0, 1000 * Time.time); 
            transform.localScale = new Vector3 (m_scale, m_scale, 1f);              
				}
		}
		
		void Update ()
		{
            
				if (m_scale < 0.1f)
						Destroy (gameObject);
		}

		public void Enable ()
		{
				m_enabled = true;
		}

}
