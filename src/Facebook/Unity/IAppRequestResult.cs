namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Describes the result of an app request operation
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request ID.
        /// </summary>
        /// <remarks>This value identifies an app request.</remarks>
        /// <value>The request ID.</value>
        string RequestID { get; }

        /// <summary>
        /// Gets the people that the request was sent to.
        /// </summary>
        /// <remarks>
        /// This does not include people who declined the request.
        /// </remarks>
        /// <value>The people that the request was sent to.</value>
        IEnumerable<string> To { get; }
    }
}
