/*
 * Contract for SDK hooks: pass server data, toggle logging and GM, reset resource URL.
 */
using UnityEngine;
public interface ISDKExtension
{
	void SetServerData(string content);
	void enableLog(bool isEnable);
	void enableGM(bool isEnable);
	void resetResUrl(string resUrl);
	void informUnity(string content);
	void setGameParams();
}
