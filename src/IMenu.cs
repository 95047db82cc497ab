/*
 * Contract for a menu window: show or hide it, query its objects and names, and set guide buttons
 * by name.
 */
using System;
using UnityEngine;

public interface IMenu
{
	void Show();
	void Hide( bool _destroy );
	bool IsShowAndActive();
	string GetWinObjName();
	UnityEngine.GameObject GetWinObj();
	string GetComponentName();
	void ShowGuideButton( string name, bool show, EShowButtonType showbuttonType, System.Action ac );
	void ActiveGuideButtons(string[] names, bool active);
	GameObject GetLogicCtrObj();
}
