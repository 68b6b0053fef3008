/*
 * Masks profanity in free text with asterisks. Censor does nothing when CensorActive is false or
 * the whole input is an exempt word. Otherwise it splits the text on single spaces and asks
 * CensorBadWordsInWord about each token; a flagged token is replaced everywhere it occurs in the
 * string by asterisks of the same length. Matching is a case-insensitive substring test against
 * CensoredWords, so harmless words that contain a listed entry are masked too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Code.Utilities
{
    public class WordFiltering
    {
        /// <summary>
        /// Global switch read on every Censor call; when it is false, the input is returned
        /// unchanged.
        /// </summary>
        public static bool CensorActive = true;

        /// <summary>
        /// Each entry is lowercased and tested as a substring of the lowercased token; the first
        /// hit ends the search, so the order only affects speed.
        /// </summary>
        public static readonly List<string> CensoredWords = new List<string>
            {
            "anal",
            "anus",
            "arse",
            "ass",
            "assfuck",
            "asshole",
            "assmunch",
            "auto erotic",
            "ballsack",
            "bastard",
            "bitch",
            "biatch",
            "blow job",
            "blowjob",
            "bollock",
            "boob",
            "boner",
            "boob",
            "buceta",
            "bugger",
            "bunny fucker",
            "butt plug",
            "circlejerk",
            "cock",
            "coon",
            "cum",
            "cunilingus",
            "cunillingus",
            "cunnilingus",
            "cunt",
            "cyka",
            "cawk",
            "chink",
            "crap",
            "crip",
            "cripple",
            "cumshot",
            "cyalis",
            "dick",
            "dildo",
            "dildoe",
            "doggiestyle",
            "doggy style",
            "doggystyle",
            "dog style",
            "ejaculate",
            "ejaculation",
            "enotuem",
            "enotum",
            "enotvam",
            "enoutvam",
            "erotic",
            "erotics",
            "faggot",
            "fag",
            "fanny",
            "fart",
            "felatio",
            "felching",
            "fist fuck",
            "fistfuck",
            "flange",
            "flog the log",
            "fuck",
            "fuk",
            "fook",
            "fuq",
            "f+u+c+k",
            "fuck",
            "fucking",
            "fudgepacker",
            "futanari",
            "genitals",
            "gloryhole",
            "gunt",
            "gyp",
            "handjob",
            "homoerotic",
            "hore",
            "hoe",
            "jelly donut",
            "jerk off",
            "jizz",
            "kike",
            "knobend",
            "knob end",
            "labia",
            "lmfao",
            "lust",
            "masturbate",
            "masturbating",
            "masterbating",
            "mothafucka",
            "mofo",
            "motherfucker",
            "nigger",
            "nignog",
            "nips",
            "nipples",
            "orgasm",
            "orgy",
            "paiki",
            "paki",
            "panties",
            "panty",
            "pecker",
            "penis",
            "pussy",
            "pussies",
            "pissed",
            "phalic",
            "phuck",
            "phucker",
            "phuk",
            "piss",
            "pisser",
            "pisses",
            "pole smoker",
            "polesmoker",
            "pong",
            "poop",
            "porn",
            "r3tard",
            "raper",
            "rape",
            "rapist",
            "renob",
            "rimjob",
            "rimming",
            "scank",
            "schlong",
            "scissoring",
            "semen",
            "sex",
            "sexo",
            "sh1t",
            "shaggin",
            "shagging",
            "shemale",
            "shit",
            "shithead",
            "shitter",
            "shitting",
            "shitty",
            "skank",
            "slut",
            "slutty",
            "smegma",
            "spaz",
            "spic",
            "spick",
            "stfu",
            "stupid",
            "suck",
            "sucks",
            "sucker",
            "swastika",
            "talibunny",
            "tarded",
            "teabag",
            "threesome",
            "topless",
            "trannie",
            "twatlips",
            "twat",
            "twink",
            "unidolasians",
            "vagina",
            "vibrator",
            "viagra",
            "vulva",
            "wank",
            "wankjob",
            "wetback",
            "whore",
            "wigger"
            };

        /// <summary>
        /// Compared against the whole input in Censor, not against single tokens, using
        /// case-insensitive equality in the current culture.
        /// </summary>
        public static readonly List<string> ExemptWords = new List<string>
        {
            "niggardly"
        };
        
        public static string Censor(string stringToCensor)
        {
            if (!CensorActive)
                return stringToCensor;

            if (IsExemptWord(stringToCensor))
                return stringToCensor;

            var censoredString = stringToCensor;
            // Only the space character splits, so punctuation stays in a token: "class," is one
            // 6-character token and becomes "******".
            var words = stringToCensor.Split(' ');

            foreach (var w in words)
            {
                if (CensorBadWordsInWord(w, out var censored))
                    censoredString = censoredString.Replace(w, censored);
            }

            return censoredString;
        }

        public static bool CensorBadWordsInWord(string word, out string censoredResult)
        {
            var isBadWord = false;

            // The test is case-sensitive: a token ending in lowercase "print" is returned
            // unchanged before the list is checked, while one ending in "PRINT" is still tested.
            if (word.EndsWith("print"))
            {
                censoredResult = word;
                return false;
            }

            for (var j = 0; j < CensoredWords.Count; j++)
            {
                // Example: "class" contains "ass", so it is flagged and becomes "*****".
                if (!word.ToLower().Contains(CensoredWords[j].ToLower()))
                    continue;

                isBadWord = true;
                break;
            }

            if (!isBadWord)
            {
                censoredResult = word;
                return false;
            }

            // The mask keeps the token's full length, including any punctuation in it.
            censoredResult = new string('*', word.Length);
            return true;
        }

        /// <summary>
        /// True only when the text equals an exempt entry exactly, ignoring case.
        /// </summary>
        public static bool IsExemptWord(string word)
        {
            for (var w = 0; w < ExemptWords.Count; w++)
            {
                if (!word.Equals(ExemptWords[w], StringComparison.CurrentCultureIgnoreCase))
                    continue;

                return true;
            }

            return false;
        }

    }
}
