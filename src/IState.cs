/*
 * State contract: entered with an optional parameter, updated, then exited.
 */
using UnityEngine;

public interface IState
{
	void OnEnter( object param = null );
	void Update();
	void OnExit();
}
