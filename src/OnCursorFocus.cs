/*
 * Greys the material while the cursor hovers, and restores the colour captured at Start on press
 * or exit; all of this is skipped on tablets or when there is no Renderer.
 */
using UnityEngine;

public class OnCursorFocus : MonoBehaviour {
	Renderer m_renderer;
	Color m_color;
	bool m_isTablet;
	// Use this for initialization
	void Start () {
		m_renderer = GetComponent<Renderer>();
		if (m_renderer != null) {
			m_color = m_renderer.material.color;
		}
		m_isTablet = ResourceManager.Instance.isTablet;
	}
	
	void OnMouseEnter() {
			if (m_renderer != null && !m_isTablet) {
				m_renderer.material.color = Color.grey;
			}
	}

	void OnMouseDown() {
			if (m_renderer != null && !m_isTablet) {
					m_renderer.material.color = m_color;
			}
	}

	void OnMouseExit() {
			if (m_renderer != null && !m_isTablet) {
					m_renderer.material.color = m_color;
			}
	}

	public void Reset() {
			// Restores the original colour.
			OnMouseExit();
	}
}
