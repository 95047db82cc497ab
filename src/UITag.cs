/*
 * Holds the widgets of one tab and switches the icon between its selected and unselected looks.
 * Its owner also calls it to recolor the title and change its outline or shadow effect.
 */
using UnityEngine;

public class UITag : MonoBehaviour 
{
	/// <summary>
	/// Set by UITags.Init to this tab's position in the tag array, and read back on click to pick
	/// the selection.
	/// </summary>
	public int m_Index;
	public UISprite m_backGround;
	public UILabel m_title;
	public UISprite m_icon;
	
	public string m_iconNameSelected;
	public Vector3 m_iconSelectedOffset;
	public string m_iconNameUnSelected;
	public Vector3 m_iconUnSelectedOffset;
	
	Transform mtrans;
	public Transform m_transform
	{
		get
		{
			if(mtrans==null)
			{
				mtrans = transform;
			}
			return mtrans;
		}
	}
	
	public void SetSelected(bool selected)
	{
		if(m_icon==null)
			return;
		// The icon changes only when both sprite names are set, so a half-configured tab keeps its
		// icon.
		if(string.IsNullOrEmpty(m_iconNameSelected))
			return;
		if(string.IsNullOrEmpty(m_iconNameUnSelected))
			return;
		m_icon.spriteName = selected?m_iconNameSelected:m_iconNameUnSelected;
		m_icon.transform.localPosition = selected?m_iconSelectedOffset:m_iconUnSelectedOffset;
		// Resizes the icon to the new sprite's native size.
		m_icon.MakePixelPerfect();
	}
	
	public void SetLabelColor( Color _color )
	{
		if(m_title!=null)
		{
			m_title.color = _color;
		}
	}
	
	public void SetLableEffect(UILabel.Effect effectType, Color effectColor, Vector2 distance)
	{
		if(m_title)
		{
			m_title.effectStyle = effectType;
			// With Effect.None the color and distance are left as they were.
			if(effectType!=UILabel.Effect.None)
			{
				m_title.effectColor = effectColor;
				m_title.effectDistance = distance;
			}
		}
	}
}
