/*
 * Tells a click from a drag: a press released with no drag in between calls Me_Click, while any
 * drag calls Me_OnDragIng and makes the release call Me_OnDragEnd.
 */
using UnityEngine;
using System;

/// <summary>
/// 游戏设置面板的事件判断
/// </summary>
public class SettingUIEventJudge : MonoBehaviour
{
	public Action Me_Click;
	public Action Me_OnDragEnd;
	public Action Me_OnDragIng;
	private bool _IsClick;
	
	void OnDrag()
	{
		_IsClick = false;
		if (Me_OnDragIng != null)
		{
			Me_OnDragIng( );
		}
	}
	
	void OnPress (bool press)
	{
		if (press)
		{
			_IsClick = true;
		}
		else
		{
			if (_IsClick)
			{
				if (Me_Click != null)
				{
					Me_Click( );
				}
			}
			else
			{
				if (Me_OnDragEnd != null)
				{
					Me_OnDragEnd( );
				}
			}
		}
	}
}
