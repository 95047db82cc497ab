namespace Facebook.Unity
{
	/// <summary>
	/// Http Method to be used with CallFBAPI
	/// </summary>
	public enum HttpMethod
	{
		/// <summary>
		/// Fixed numbers 0 to 2, so the values stay stable when stored as integers.
		/// </summary>
		GET = 0,
		POST = 1,
		DELETE = 2
	}
}
