/*
 * Typed accessors for localized UI strings. Each nested class groups the terms of one category,
 * and every property looks up its term through Get, which hands the request to
 * LocalizationManager.GetTermTranslation. Nothing is stored, so each read performs a fresh lookup.
 */
using UnityEngine;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>
        /// Shortest form: no right-to-left fixing and a maximum line length of 0.
        /// </summary>
        public static string Get(string Term)
        {
            return Get(Term, false, 0);
        }

        public static string Get(string Term, bool FixForRTL)
        {
            return Get(Term, FixForRTL, 0);
        }

        /// <summary>
        /// Both shorter overloads end here, so this is the single point where terms reach
        /// LocalizationManager.
        /// </summary>
        public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL)
        {
            return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL);
        }

        /// <summary>
        /// Property names mirror the term text after the slash, with spaces and punctuation turned
        /// into underscores; Best_Distance_ reads the term that ends in a colon.
        /// </summary>
        public static class Game_Over_Screen
        {
            public static string Best_Distance_for
            {
                get
                {
                    return ScriptLocalization.Get("Game Over Screen/Best Distance for");
                }
            }
            public static string Best_Distance_
            {
                get
                {
                    return ScriptLocalization.Get("Game Over Screen/Best Distance:");
                }
            }
            public static string Best_Score_for
            {
                get
                {
                    return ScriptLocalization.Get("Game Over Screen/Best Score for");
                }
            }
            public static string Distance_
            {
                get
                {
                    return ScriptLocalization.Get("Game Over Screen/Distance:");
                }
            }
        }
        /// <summary>
        /// Terms of the Main Menu category; Recording___ reads the term ending in three dots.
        /// </summary>
        public static class Main_Menu
        {
            public static string New_High_Score
            {
                get
                {
                    return ScriptLocalization.Get("Main Menu/New High Score");
                }
            }
            public static string Record
            {
                get
                {
                    return ScriptLocalization.Get("Main Menu/Record");
                }
            }
            public static string Recording___
            {
                get
                {
                    return ScriptLocalization.Get("Main Menu/Recording...");
                }
            }
            public static string Screenshot
            {
                get
                {
                    return ScriptLocalization.Get("Main Menu/Screenshot");
                }
            }
        }
        public static class Mode_Select_Screen
        {
            public static string Loading
            {
                get
                {
                    return ScriptLocalization.Get("Mode Select Screen/Loading");
                }
            }
            public static string Share
            {
                get
                {
                    return ScriptLocalization.Get("Mode Select Screen/Share");
                }
            }
            public static string Best_Score_
            {
                get
                {
                    return ScriptLocalization.Get("Mode Select Screen/Best Score:");
                }
            }
        }
        /// <summary>
        /// Music_On and Music_Off return the two music labels of the Settings Menu category.
        /// </summary>
        public static class Settings_Menu
        {
            public static string Music_Off
            {
                get
                {
                    return ScriptLocalization.Get("Settings Menu/Music Off");
                }
            }
            public static string Music_On
            {
                get
                {
                    return ScriptLocalization.Get("Settings Menu/Music On");
                }
            }
        }
    }
}
