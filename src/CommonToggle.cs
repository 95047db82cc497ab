/*
 * A click reports this object's EType through callback only while its UIToggle is on; a missing
 * toggle is fetched from the same object.
 */
using UnityEngine;
using System;

public class CommonToggle : MonoBehaviour {
	public enum EType{
    	type000,
        type111,
        type222,
        type333
    }
    public EType type = EType.type000;
    
    public UIToggle toggle;
	public System.Action<EType> callback;

    public void SetToggle()
    {
		if (toggle == null)
			toggle = GetComponent<UIToggle>();
		
		if (toggle == null)
			return;

		if (toggle.value && callback != null)
			callback(type);
    }
	
	private void OnClick()
	{
		SetToggle();
	}
}
