/*
 * Internal contract with one read-only isSingletonObject flag per object.
 */
using UnityEngine;

internal interface ISingletonMonoBehaviour
{
	bool isSingletonObject
	{
		get;
	}
}
