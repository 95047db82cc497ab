namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// A result 
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the Url.
        /// </summary>
        /// <value>The Url.</value>
        string Url { get; }

        /// <summary>
        /// Gets the TargetUrl.
        /// </summary>
        /// <value>The TargetUrl.</value>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the referer app that sent the AppLink
        /// </summary>
        /// <value>The referer app that sent the AppLink.</value>
        string Ref { get; }

        /// <summary>
        /// Gets extra information including the promo code if provided.
        /// </summary>
        /// <value>The extra data.</value>
        IDictionary<string, object> Extras { get; }
    }
}
