/*
 * Holds a key/value table parsed from comma-separated config text, plus server endpoint strings
 * built from one root. SetBind must run first: it rebuilds bind and useKeyCheck and picks the
 * user's language file and directory from the parsed entries. GetBind reads values and counts each
 * lookup in useKeyCheck. KeyCheck logs every counter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

namespace VelriNex
{
    public static class Server
    {
        public static Dictionary<string, string> bind;
        /// <summary>
        /// Holds the same keys as bind after SetBind, each starting at 0 and raised once per
        /// successful GetBind.
        /// </summary>
        public static Dictionary<string, int> useKeyCheck;

        //BackupJSON設定
        public static string SERVER_ROOT = "http://game-server.example/spapp_gp";
        /// <summary>
        /// These are built once from SERVER_ROOT during static initialisation, so assigning
        /// SERVER_ROOT later does not change them.
        /// </summary>
        public static string AMS_UPLOAD = SERVER_ROOT + "/upload.php";
        public static string AMS_DOWNLOAD = SERVER_ROOT + "/download.php";
        public static string AMS_TIME = SERVER_ROOT + "/time.php";
        public static string AMS_TIMEFORMAT = SERVER_ROOT + "/time_format.php";

        //鬼ごっこ設定
        public static string APP_ROOT_DIRECTORY = "onigokko";
        public static string APP_ROOT = SERVER_ROOT + "/" + APP_ROOT_DIRECTORY;

        public static string AMS_CHIP_API = SERVER_ROOT + "/" + APP_ROOT_DIRECTORY + "/chip_api.php";



        /// <summary>
        /// Parses "key,value" lines; CR is removed first so CRLF input splits the same as LF. Empty
        /// keys and lines without a comma are skipped; for duplicates the first value wins. A
        /// backslash in a value becomes a newline.
        /// </summary>
        public static void SetBind(string conf)
        {
            bind = new Dictionary<string, string>();
            useKeyCheck = new Dictionary<string, int>();
            string[] line = conf.Replace("\r", string.Empty).Split('\n');

            for (int i = 0; i < line.Length; i++)
            {
                // Only the second field is kept, so text after a second comma is dropped; for
                // example "a,b,c" stores "b" under "a".
                string[] tmp = line[i].Split(',');
                string key = tmp[0];

                if (key == string.Empty)
                    continue;

                if (tmp.Length < 2)
                {
                    Debug.Log("Failed SetBind length:" + key);
                    continue;
                }

                if (bind.ContainsKey(key))
                {
                    Debug.Log("Failed SetBind duplicate:" + key);
                }
                else
                {
                    bind.Add(key, tmp[1].Replace("\\", Environment.NewLine));
                    useKeyCheck.Add(key, 0);
                }
            }

            //==========================================
            string[] use_langs = bind["use_language"].Split('|');
            // The three keys must be present, since the dictionary indexer throws on a missing
            // key. The lists are matched by position, so entry n of each must describe the same
            // language.
            string[] use_langFiles = bind["language_file"].Split('|');
            string[] use_langDirs = bind["language_dir"].Split('|');

            int useLang = 0;
            // When nothing matches, the loop ends with useLang equal to use_langs.Length.
            for (useLang = 0; useLang < use_langs.Length; useLang++)
            {
                if (User.language == use_langs[useLang])
                {
                    break;
                }
            }

            // An unmatched User.language falls back to the first listed language.
            if (useLang == use_langs.Length)
            {
                useLang = 0;
            }

            User.languageFile = use_langFiles[useLang];
            User.languageDir = use_langDirs[useLang];
        }

        /// <summary>
        /// Counts uses per key; a requested key that is absent is recorded as -99999 so KeyCheck
        /// can list it.
        /// </summary>
        public static string GetBind(string key, int n = 0)
        {
            if (bind == null)
            {
                // A call before SetBind leaves empty tables that a later SetBind replaces, so
                // every lookup made before then returns empty.
                bind = new Dictionary<string, string>();
                useKeyCheck = new Dictionary<string, int>();
                Debug.Log("初期化される前に GetBindが呼び出されました");
                return string.Empty;
            }

            if (bind.ContainsKey(key))
            {
                useKeyCheck[key]++;
                return bind[key];
            }

            // Each miss writes -99999 again rather than adding to it, so the value marks a missing
            // key, not a count.
            useKeyCheck[key] = -99999;
            return string.Empty;
        }

        public static void KeyCheck()
        {
            StringBuilder sb = new StringBuilder();

            foreach (KeyValuePair<string, int> pair in useKeyCheck)
            {
                // Writes one "key,count" line per key.
                sb.AppendLine(pair.Key + "," + pair.Value);
            }

            Debug.Log(sb.ToString());
        }

    }
}
