/*
 * Runs a row of tabs with one selected at a time. A click restyles the previously selected tab to
 * the unselected sprite, color, scale and effect, applies the selected look to the clicked tab and
 * tells a receiver by message. On the first enable the tags are indexed, given the unselected
 * scale and sprite, and tab 0 is selected. Each enable adds the click handlers and OnDisable
 * removes them, so they do not pile up.
 */
using UnityEngine;

public class UITags : MonoBehaviour 
{
	public string m_SelectedSpriteName;
	public string m_UnSelecedSpriteName;
	
	public Color m_SelectedLabelColor = Color.white;
	public Color m_UnSelectedLabelColor = Color.black;
	
	public Vector3 m_SelectedSize;
	public Vector3 m_UnSelectedSize;
	public UITag[] m_tags;
	public float dur = 0.5f;
	public GameObject m_receiver;
	
	public bool m_changeFontEffect;
	public UILabel.Effect m_selectEffect;
	public UILabel.Effect m_unSelectEffect;
	
	public int m_curTag = -1;
	
	public Color m_selectEffectColor = Color.black;
	public Vector2 m_selectDistance = Vector2.one;
	public Color m_unSelectEffectColor = Color.black;
	public Vector2 m_unSelectDistance = Vector2.one;
	
	bool isInited = false;
	
	public int CurTag
	{
		set
		{
			// -1 means nothing has been selected yet, so there is no previous tab to restyle.
			if( m_curTag != -1 )
			{
				SetSize(m_tags[m_curTag].m_transform, m_UnSelectedSize);
				m_tags[m_curTag].m_backGround.spriteName = m_UnSelecedSpriteName;
				m_tags[m_curTag].m_backGround.MakePixelPerfect();
				m_tags[m_curTag].SetLabelColor( m_UnSelectedLabelColor );
				if(m_changeFontEffect)
					m_tags[m_curTag].SetLableEffect( m_unSelectEffect,m_unSelectEffectColor, m_unSelectDistance );
				m_tags[m_curTag].SetSelected( false );
			}
			
			// The value is not range-checked and must index into m_tags.
			m_curTag = value;
			SetSize(m_tags[m_curTag].m_transform, m_SelectedSize);
			m_tags[m_curTag].m_backGround.spriteName = m_SelectedSpriteName;
			m_tags[m_curTag].m_backGround.MakePixelPerfect();
			m_tags[m_curTag].SetLabelColor( m_SelectedLabelColor );
			if(m_changeFontEffect)
				m_tags[m_curTag].SetLableEffect( m_selectEffect, m_selectEffectColor,m_selectDistance );
			m_tags[m_curTag].SetSelected( true );
		}
		get
		{
			return m_curTag;
		}
	}
	
	void OnEnable()
	{
		// An empty inspector array falls back to the active UITag components under this object, in
		// hierarchy order.
		if(m_tags.Length==0)
			m_tags = transform.GetComponentsInChildren<UITag>();
		Init();
	}
	
	void Init()
	{
		for(int i=0; i<m_tags.Length;i++)
		{
			// Indexing and the first styling run only once; later enables just add the click
			// handler back.
			if(!isInited)
			{
				m_tags[i].m_Index = i;
				SetSize(m_tags[i].m_transform, m_UnSelectedSize);
				m_tags[i].m_backGround.spriteName = m_UnSelecedSpriteName;
			}
			UIEventListener.Get(m_tags[i].gameObject).onClick+=OnClick;
		}
		if(!isInited)
		{
			CurTag = 0;
			isInited = true;
		}
		
		
	}
	
	void OnDisable()
	{
		if(m_tags!=null)
		{
			for(int i=0; i<m_tags.Length;i++)
			{
				UITag tag = m_tags[i];
				if(tag!=null)
				{
					UIEventListener.Get(tag.gameObject).onClick-=OnClick;
				}
			}
		}
	}
	
	void SetSize(Transform _trans, Vector3 _size)
	{
		// Scale changes are tweened over dur seconds instead of being applied at once.
		TweenScale.Begin(_trans.gameObject, dur, _size);
	}
	void SetPosition(Transform _trans, Vector3 _position)
	{
		TweenPosition.Begin(_trans.gameObject, dur, _position);
	}
	
	void OnClick(GameObject go)
	{
		UITag item = go.GetComponent<UITag>();
		if(item==null)
			return;
		// Clicking the tab that is already selected does nothing and sends no message.
		if(CurTag==  item.m_Index)
			return;
		CurTag = item.m_Index;
		// The receiver gets a method named from the clicked object plus OnTagClick, so a tab named
		// Shop calls ShopOnTagClick; a missing method is ignored.
		if(m_receiver!=null)
		{
			// send messge
			m_receiver.SendMessage(go.name +"OnTagClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
