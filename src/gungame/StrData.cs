/*
 * Looks up UI strings by STR value in one of two tables from the game DB: the Chinese table when
 * the system language is any Chinese variant, and the English one otherwise. It also builds, once,
 * the set of characters those strings use. init must run before any lookup, since it creates the
 * table list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

namespace gungame
{
    public class StrData
    {
        static string allCharacters;

        private static List<string[]> strData;
        int language;

        const int CN = 0;
        const int EN = 1;

        public StrData() { }

        public static void init()
        {
            strData = new List<string[]>();
            strData.Add(MyGame.GameDB.strTable);
            // Order matters: position 0 must hold the Chinese table and position 1 the English
            // one, matching CN and EN.
            strData.Add(MyGame.GameDB.strTableEN);

            getAllCharacters();
        }

        static string[] GetStrData()
        {
            return strData[GetLanguage()];
        }


        static int GetLanguage()
        {
            return IsChinese() ? CN : EN;
        }

        public static bool IsChinese()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    return true;
            }
            return false;
        }


        public static string GetStr(STR index)
        {
            // The enum value is the array index, so both tables must list their strings in STR
            // order.
            return GetStrData()[(int)index];
        }

        public static string GetStr(STR index, object value)
        {
            string str = GetStrData()[(int)index];
            // Example: a table entry of Level {0} with value 5 gives Level 5.
            str = string.Format(str, value);

            return str;
        }

        public static string GetStr(STR index, object value, object value2)
        {
            string str = GetStrData()[(int)index];
            str = string.Format(str, value, value2);

            return str;
        }

        public static string getAllCharacters()
        {
            // Built once and cached, from the table of the language that is active at the first
            // call.
            if (allCharacters == null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string str in GetStrData())
                {
                    for (int i = 0; i < str.Length; i++)
                    {
                        char c = str[i];
                        // Each character is kept only the first time it appears, so ab and ba
                        // together give ab.
                        if (sb.ToString().IndexOf(c.ToString()) == -1)
                        {
                            sb.Append(c);
                        }
                    }
                }
                // The fixed extra characters are appended without the duplicate check.
                sb.Append("1234567890asdfghjklqwertyuiopzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM!@#$%^&*()_+{}|\":<>?,./;'[]\\=-`~~！@#￥%……&*（）——+=-~·{}|【】、：“；‘《》？，。/");
                allCharacters = sb.ToString();
                Debug.LogWarning(">>>" + allCharacters);
            }
            return allCharacters;
        }
    }
}
