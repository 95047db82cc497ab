/*
 * Drag-and-drop slot base shared by bag and equip cells: it shows the held star's effect,
 * quality-coloured name, tinted backgrounds and level label, and turns clicks into OnClickItem.
 * Subclasses override Replace, CanReplace and SlotIndex; this base version accepts every item
 * unchanged and reports index -1.
 */
using UnityEngine;
using System;

public class AstrologySlot : GUIDragSlotBase {

	#region 显示控件
	public UILabel m_name;
	public UILabel m_level;
	#endregion
	
	private Transform m_starVFX;
	public Transform m_starroot;

	/// <summary>
	/// Raised with the held star when a non-empty slot is clicked.
	/// </summary>
	public Action<AstrologyData> OnClickItem;

	/// <summary>
	/// Raised by subclasses after a successful drop, with the receiving slot first and the source
	/// slot second.
	/// </summary>
	public Action<AstrologySlot, AstrologySlot> OnChangeAction;

	#region Members

	/// <summary>
	/// Starts at -1 so the first refresh always writes the label, since no real level equals -1.
	/// </summary>
	int mLastLevel = -1;
	
	#endregion
	
	#region Property
	int LastLevel 
	{ 
		get
		{
			return mLastLevel;
		}
		set
		{
			// Level 0 shows no text; level 3, for example, shows "Lv3".
			if (value == 0)
			{
				m_level.text = string.Empty;
			}
			else
			{
				m_level.text = "Lv" + value.ToString();
			}
			mLastLevel =  value;
		}
	}
	
	virtual public AstrologyData RealItem
	{
		get
		{
			return (AstrologyData)m_item;
		}
	}

	static public AstrologyData s_DrageAstrology
	{
		get
		{
			// Null when nothing is being dragged or the dragged item is not an AstrologyData.
			return GUIDragSlotBase.s_DragItem as AstrologyData;
		}
	}

	#endregion
	
	#region Unity Handle
	void Awake()
	{
		if (m_name != null)
		{
			m_name.text = string.Empty;
		}
	}
	#endregion

	protected override DragItemBase Replace (DragItemBase item)
	{
		return item;
	}
	
	protected override bool CanReplace (DragItemBase item)
	{
		return true;
	}

	public override int SlotIndex {
		get
		{
			return -1;
		}
	}

	protected override void OnClick ()
	{
		if (RealItem == null)
		{
			return;
		}
		
		if (OnClickItem != null)
		{
			OnClickItem(RealItem);
		}
	}

	protected override void OnSlotUpdate ()
	{
		base.OnSlotUpdate();
		
		if (m_starVFX != null)
		{
			// The previous star effect is removed on every update before a new one is attached.
			UnityEngine.Object.Destroy(m_starVFX.gameObject);
		}
		
		if (m_item != null)
		{	
			// A fresh root is created under m_starroot at zero offset, identity rotation and unit
			// scale for each non-empty update.
			GameObject starRoot = new GameObject("StarRoot");
			Transform root = starRoot.transform;
			root.parent = m_starroot.transform;
			root.localPosition = Vector3.zero;
			root.localRotation = Quaternion.identity;
			root.localScale = Vector3.one;
			
			GameObject vfxGO =  GUIHelper.AttachStarVFX(m_item.IconName,root,m_item.ItemColor);
			if(vfxGO!= null)
			{
				m_starVFX = vfxGO.transform;
			}
		}
		
		if (m_name != null)
		{
			// The name is coloured by the star's configured quality and cleared when the slot is
			// empty.
			m_name.text = RealItem  != null? GUIHelper.SetQulityItemColor(RealItem.name, (int)RealItem.cfg.quality) : string.Empty;
		}
	}

	protected override void UpdateCursor ()
	{
		if (GUIDragSlotBase.s_DragItem != null)
		{
			// While dragging, the cursor takes the dragged item's icon and colour.
			UICursor.Set(GUIDragSlotBase.s_DragItem.IconAtlas, GUIDragSlotBase.s_DragItem.IconName, GUIDragSlotBase.s_DragItem.ItemColor, UICursor.E_Type.Unknow);
		}
		else
		{
			UICursor.Clear();
		}
	}

	protected override void SlotUpdate ()
	{		
		base.SlotUpdate();
		
		if (m_backgrounds != null && m_backgrounds.Length > 0)
		{//背景
			foreach (UISprite n in m_backgrounds)
			{
				if (m_item != null)
				{
					n.enabled = true;
					// Backgrounds take the held star's colour and are hidden when the slot is
					// empty.
					n.color = m_item != null ? m_item.ItemColor : Color.white;
				}
				else
				{
					n.enabled = false;
				}
			}
		}

		RefreshLevelLabel();
	}	
	
	void RefreshLevelLabel()
	{
		if (m_level != null)
		{
			if (RealItem != null)
			{
				if (RealItem.level > 0)
				{
					// Writes only when the level changes, going through the LastLevel setter that
					// formats the label.
					if (RealItem.level != LastLevel)
					{
						LastLevel = RealItem.level;
					}
				}
				else
				{
					// Level 0 or less and an empty slot both clear the label once.
					if (LastLevel != 0)
					{
						LastLevel = 0;
					}
				}
			}
			else
			{
				if (LastLevel != 0)
				{
					LastLevel = 0;
				}
			}
		}		
	}
}
