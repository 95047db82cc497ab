/*
 * Places a sprite right after a label, at the label's width plus offset, using a left pivot so the
 * sprite's left edge starts there. It can also set the icon, with an optional atlas swap and a
 * resize to native pixel size.
 */
using UnityEngine;
//用于图标跟随文本

[RequireComponent(typeof(UISprite))]
public class IconFollowLabel : MonoBehaviour
{
	public string IconName;
	public UILabel m_label;
	public float offset;
	public UISprite m_sprite;

	private void Start ()
	{
		if (m_sprite == null)
		{
			m_sprite = GetComponent<UISprite>();
		}
		m_sprite.pivot = UIWidget.Pivot.Left;
		Transform trans = transform;
		// Position is computed once in Start, so later label width changes do not move the icon.
		trans.localPosition = new Vector3(m_label.width + offset,0,0);
		if (false == string.IsNullOrEmpty(IconName))
		{
			SetIcon(IconName);
		}
	}
	
	public void SetIcon(string iconName, UIAtlas _atlas = null)
	{
		if (_atlas != null)
		{
			m_sprite.atlas = _atlas;
		}
		m_sprite.spriteName = iconName;
		m_sprite.MakePixelPerfect();
	}

}
