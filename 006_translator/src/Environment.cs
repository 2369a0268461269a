namespace translator
{
    using System;
    using System.Collections.Generic;
    using translator.utils;
    using translator.domains;

    /// <summary>
    /// Bach Environment base class
    /// </summary>
    public abstract class Environment
    {
        /// <summary>
        /// One shared instance for the whole environment hierarchy, filled in by a subclass.
        /// </summary>
        protected static Environment myInstance;

        protected Dictionary<String, JoinPoint> myJoinPoints = new Dictionary<String, JoinPoint>();

        /// <summary>
        /// Stays zero until SetPreferences is called.
        /// </summary>
        protected int myShadowRatio = 0;

        /// <summary>
        /// protected Environment constructor - template singleton
        /// </summary>
        protected Environment()
        {

        }

        /// <summary>
        /// Cleans up Environment upon Bach destruction
        /// </summary>
        public virtual void CleanUpEnvironment()
        {

        }

        /// <summary>
        /// Sets document preferences.
        /// </summary>
        /// <param name="domainConfiguration">The domain configuration object, from which to obtain them.</param>
        public void SetPreferences(XMLDomainConfiguration domainConfiguration)
        {
            // Parse throws if the shadow ratio preference is missing, empty or not an integer, and
            // the old value is then kept.
            this.myShadowRatio = Int32.Parse(domainConfiguration.Configuration.documentPreferences.shadowRatio);
        }

        /// <summary>
        /// Gets the shadow ratio of the document preferences.
        /// </summary>
        public int ShadowRatio
        {
            get
            {
                return this.myShadowRatio;
            }
        }
    }
}
