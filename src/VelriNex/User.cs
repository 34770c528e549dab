/*
 * Holds static language settings and the chip count; Init sets language to the system language's
 * enum name, such as English, and the file and folder names start empty.
 */
using UnityEngine;

namespace VelriNex
{
    public static class User
    {
        public static string language = string.Empty;
        public static string languageFile = string.Empty;
        public static string languageDir = string.Empty;
        public static long chip = 0;

        /// <summary>
        /// Server.SetBind matches language against use_language.
        /// </summary>
        public static void Init()
        {
            language = Application.systemLanguage.ToString();
        }
    }
}
