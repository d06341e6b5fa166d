using System;
using UnityEngine;

namespace GamePlatform
{
    /// <summary>
    /// Pn for android platform.
    /// </summary>
    public class AndroidPN : IPNProvider
    {
        private AndroidUtils mUtils;


        public AndroidPN()
        {
        }

        /// <summary>
        /// Init the specified utils.
        /// </summary>
        /// <param name="utils">Utils.</param>
        public void Init(IUtilsProvider utils)
        {
            // Any provider that is not AndroidUtils leaves mUtils null, and later calls then
            // throw.
            mUtils = utils as AndroidUtils;
        }

        /// <summary>
        /// Gets the registration identifier.
        /// </summary>
        /// <returns>The registration identifier.</returns>
        public string GetRegistrationId()
        {
            // Calls a static Java method on the activity class with no arguments.
            return mUtils.ActivityClassCaller.CallStatic<String>("remotepushGetRegistrationId", new System.Object[] { });
        }

        /// <summary>
        /// Sets the alias with tags.
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="tags">Tags.</param>
        public void SetAliasWithTags(String alias, String[] tags)
        {
            Utils.AssertNotNull(alias);
            Utils.AssertNotNull(tags);

            // The Java side receives the alias first, followed by the tags in order; e.g. alias a
            // with tags x,y becomes a,x,y.
            String[] array = new String[tags.Length+1];
            array[0] = alias;

            Array.Copy(tags, 0, array, 1, tags.Length);

            mUtils.ActivityClassCaller.CallStatic("remotepushSetAliasWithTags", mUtils.WrapCSharpStringArgs(array));
        }

    }
}
