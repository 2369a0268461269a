using System;

namespace translator.utils
{
    /// <summary>
    /// This class provides all sorts of helping methods for strings
    /// and characters. These methods are provided in the
    /// form of public static methods for a StringUtils class.
    /// </summary>
    public class StringUtils

    {
        #region Members

        /// <summary>
        /// Used to equate an empty string.
        /// </summary>
        public const string EMPTY_STRING = "";

        /// <summary>
        /// Used to equate an underscore string.
        /// </summary>
        public const string UNDERSCORE = "_";

        /// <summary>
        /// Used to equate a null character.
        /// </summary>
        public const char CHARACTER_NULL = '\0';
        #endregion

        #region Constructor

        /// <summary>
        /// All members are static, so there is no need to create an instance.
        /// </summary>
        public StringUtils()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method performs a case insensitive comparison of two strings.
        /// </summary>
        /// <param name="firstString">First of the two strings.</param>
        /// <param name="secondString">Second of the two strings.</param>
        /// <returns>Boolean containing if the strings are equal without regarded to case.</returns>
        public static bool EqualsIgnoreCase(string firstString, string secondString)
        {
            bool returnValue = false;

            // The third argument makes the comparison ignore case using the current culture. Two
            // nulls compare as equal, and a null against a non-null string compares as not equal.
            if(string.Compare(firstString, secondString, true) == 0)
            {
                returnValue = true;
            }

            return returnValue;
        }
        #endregion
    }
}
