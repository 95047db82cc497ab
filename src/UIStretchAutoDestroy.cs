/*
 * Removes the paired UIStretch and then itself in the first frame after that stretch is found
 * disabled.
 */
using UnityEngine;

public class UIStretchAutoDestroy : MonoBehaviour {
	public UIStretch m_stretch;
	private void Start() {
		if (m_stretch == null) {
			m_stretch = GetComponent<UIStretch>();
		}
	}
	private void Update() {
		if (m_stretch && !m_stretch.enabled) {
			Destroy(m_stretch);
			Destroy(this);
		}
	}
}
