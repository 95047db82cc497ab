namespace Facebook.Unity
{
	/// <summary>
	/// Callback to handle when the Unity is hidden on mobile.
	/// </summary>
	/// <param name="isUnityShown">If set to <c>true</c> is unity shown.</param>
	public delegate void HideUnityDelegate(bool isUnityShown);
}
