/*
 * Reports this tab's EToggle value through callback when its UIToggle turns on; SettingUI sets
 * callback and picks the panel from that value.
 */
using UnityEngine;
using System;

public class TogglePlus : MonoBehaviour
{
	public EToggle type;
	public UIToggle toggle;
	
	public Action<EToggle> callback;
	public enum EToggle
	{
		t1,
		t2,
		t3,
		t4,
		t5,
	}
	
	void Start()
	{
		if (toggle == null)
		{
			toggle = GetComponent<UIToggle>();
			toggle.onChange.Add(new EventDelegate(this, "SetToggle"));
		}
	}

	public void SetToggle()
	{
		Start( );
		if (toggle == null)
		{
			return;
		}
		// Only the toggle that turns on calls back; the one turning off stays silent.
		if (toggle.value && callback != null)
		{
			callback(type);
		}
	}
}
