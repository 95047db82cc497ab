namespace Facebook.Unity
{
	/// <summary>
	/// Platforms that can be targeted with Unity
	/// </summary>
	public enum FacebookUnityPlatform
	{
		/// <summary>
		/// Unknown is 0, the default value when no platform is set.
		/// </summary>
		Unknown,
		Android,
		IOS,
		WebGL,
		WebPlayer
	}
}
