/*
 * Inserts spaces before capital letters to turn identifiers into readable text; null or empty
 * input returns an empty string.
 */
using System.Text;

namespace VelraVel.Common.ExtensionMethods.Runtime
{
    public static class StringExtension
    {
        #region Public Methods

        public static string AddSpaceBeforeCapitalLetter(this string text, bool preserveAcronyms = true)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var newText = new StringBuilder(text.Length * 2);
            newText.Append(text[0]);

            for (var i = 1; i < text.Length; i++)
            {
                if (!char.IsUpper(text[i]))
                {
                    newText.Append(text[i]);
                    continue;
                }

                // A space goes before a capital that follows a character that is neither a space
                // nor a capital. When acronyms are preserved, a space also goes before the last
                // capital of an uppercase run that is followed by a lowercase letter, so
                // "HTMLPage" becomes "HTML Page".
                if ((text[i - 1] != ' ' && !char.IsUpper(text[i - 1])) ||
                    (preserveAcronyms && char.IsUpper(text[i - 1]) && i < text.Length - 1 && !char.IsUpper(text[i + 1])))
                {
                    newText.Append(' ');
                }

                newText.Append(text[i]);
            }

            return newText.ToString();
        }

        #endregion
    }
}
