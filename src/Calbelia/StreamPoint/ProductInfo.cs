namespace Calbelia.StreamPoint
{
    /// <summary>
    /// Product information.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// Product version.
        /// </summary>
        public const string Version = "1.1.592.1";

        /// <summary>
        /// Product company.
        /// </summary>
        public const string Company = "Calbelia Inc.";

        /// <summary>
        /// Product name.
        /// </summary>
        public const string Product = "StreamPoint";

        /// <summary>
        /// Product copyright.
        /// </summary>
        public const string Copyright = "Copyright© Calbelia Inc. 2006. All rights reserved.";

        /// <summary>
        /// Product trademark.
        /// </summary>
        public const string Trademark = "Calbelia® and StreamPoint™ are registered trademarks of Calbelia Inc.";

        /// <summary>
        /// Build configuration.
        /// </summary>
        public const string Configuration = "Release";
    }
}
