/*
 * Drives the preload step shown behind the loading screen. OnEnter shows the loading UI, checks
 * network reachability and starts RSA initialisation. On Wi-Fi or mobile data it starts a short
 * delayed coroutine that loads the version data, which calls preloadComplete when done; with no
 * network it shows a message box whose OK button retries the check. Each frame, Update moves the
 * loading slider until preloadComplete sets the done flag. Then a one-time coroutine initialises
 * the singletons, hides the loading screen and switches to Login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStatePreload : GameStateBase
{
	/// <summary>
	/// Set once the completion coroutine has been started, so Update starts it only once.
	/// </summary>
	private bool m_bCompleted;

	/// <summary>
	/// Becomes 1 in preloadComplete; Update reads it to see that loading has finished.
	/// </summary>
	private int m_preloadComplete;

	public override EGameState GetGameState()
	{
		return EGameState.Preload;
	}

	public override void OnEnter(object param)
	{
		this.m_preloadComplete = 0;
		this.m_bCompleted = false;
		ComponentSingleton<LoadingUI>.Ins.Show();
		this.checkConnection();
		this.m_bCompleted = false;
		MComm.CommIns.BeginInitRsa();
	}

	/// <summary>
	/// Runs again through the message box OK callback each time the device is offline, so the user
	/// can retry until a network appears.
	/// </summary>
	private void checkConnection()
	{
		if (Logger.ms_bEnabled)
		{
			Logger.Log(Application.internetReachability.ToString(), null);
		}
		NetworkReachability internetReachability = Application.internetReachability;
		if (internetReachability != NetworkReachability.NotReachable)
		{
			if (internetReachability != NetworkReachability.ReachableViaCarrierDataNetwork)
			{
				if (internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
				{
					GameDirector.Instance().StartCoroutine(this._DelayLoadVersion());
				}
			}
			else
			{
				// On mobile data a hint is shown first, and loading then goes ahead as it does on
				// LAN.
				HintBoxUI.Ins.CreateHintBox(GUIHelper.ParseStringTable(1050106, new object[0]), 0.5f, 2f);
				GameDirector.Instance().StartCoroutine(this._DelayLoadVersion());
			}
		}
		else
		{
			MSGBoxUI.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1050105, new object[0]));
			MSGBoxUI.Ins.delegateOnOK = new Action(this.checkConnection);
		}
	}

	/// <summary>
	/// Waits one frame and then three 0.2 s steps, about 0.6 s in all, before the version load
	/// starts.
	/// </summary>
	private IEnumerator _DelayLoadVersion()
	{
		yield return null;
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.2f);
		AssetBundleHelper.loadVersion(new Action<object>(this.preloadComplete));
		yield break;
	}

	public override void Update()
	{
		if (LoadingUI.Ins.IsShow)
		{
			// The else branch also runs after completion has started, so the slider keeps being
			// refreshed from the computed progress.
			if (this.m_preloadComplete >= 1 && !this.m_bCompleted)
			{
				this.m_bCompleted = true;
				GameDirector.Instance().StartCoroutine(this.delayCompleteFunc());
			}
			else
			{
				float progress = (float)AssetBundleDownloader.Instance().getPackLoadPercent() / 100f;
				// Fake early progress for the first two seconds. At Time.time = 1 s this gives
				// 0.05, which is shown while the real pack percent is still lower.
				float earlyProgress = Time.time / 20f;
				if (earlyProgress < 0.1f && earlyProgress > progress)
				{
					progress = earlyProgress;
				}
				// Until RSA is ready the bar stops at 0.9. A pack percent of 100 gives 1.0, which
				// is held at 0.9.
				if (!MComm.CommIns.IsRSAInited)
				{
					progress = Mathf.Min(0.9f, progress);
				}
				GUIGlobalEvent.Instance().RefreshLoadingSlider(progress, int.MinValue, false);
			}
		}
	}

	public override void OnExit()
	{
		HintBoxUI.Ins.Hide(true);
	}

	private void preloadComplete(object param)
	{
		AudioController.PlayMusic("denglu");
		AssetBundleHelper.preloadComplete();
		this.m_preloadComplete = 1;
		GUIGlobalEvent.Instance().RefreshLoadingSlider(1f, int.MinValue, false);
	}

	private IEnumerator delayCompleteFunc()
	{
		// The state changes to Login only after InitSingletons has finished, because the coroutine
		// waits on it first.
		yield return GameDirector.Instance().StartCoroutine(GameDirector.Instance().InitSingletons());
		LoadingUI.Ins.Hide(true);
		GameDirector.Instance().ChangeGameState(EGameState.Login, null);
		yield break;
	}

	private void _PlayVideo(string strPath)
	{
	}
}
