namespace TorneVik.Common
{
    /// <summary>
    /// Encapsulates logic for singleton services.
    /// </summary>
    /// <typeparam name="T">The actual type of the singleton</typeparam>
    public abstract class Singleton<T> where T : class, new()
    {
        #region Constructors
        /// <summary>
        /// Instantiates a new instance of the Singleton class.
        /// </summary>
        protected Singleton()
        {
        }
        /// <summary>
        /// Returns the singleton instance for this class.
        /// </summary>
        public static T Instance
        {
            // The new() constraint on T is not used by this getter, which never constructs T
            // itself.
            get
            {
                // No instance is cached here; every read asks the service factory, so the lifetime
                // of the instance depends on how T is registered there.
                return CommonServiceFactory.GetService<T>();
            }
        }
        #endregion
    }
}
