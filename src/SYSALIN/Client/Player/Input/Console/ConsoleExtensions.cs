using System.Collections;
using UnityEngine;

namespace SYSALIN.Client.Player.Input
{
    /// <summary>
    /// Helpers the console commands call on values: in-game logging, whitespace checks,
    /// running a routine on the command runner.
    /// </summary>
    public static class ConsoleExtensions
    {
        public static bool IsNullOrWhitespace(this string s) => string.IsNullOrWhiteSpace(s);

        /// <summary>
        /// Logs the value to the in-game console and returns it.
        /// </summary>
        public static T LogInGame<T>(this T value)
        {
            var text = value is IDictionary dictionary ? DictionaryText(dictionary) : value?.ToString() ?? "null";
            CloudPrinter.Log(text);
            return value;
        }

        private static string DictionaryText(IDictionary dictionary)
        {
            var parts = new System.Collections.Generic.List<string>();
            foreach (DictionaryEntry e in dictionary)
            {
                parts.Add($"{e.Key}={e.Value}");
            }
            return "{" + string.Join(", ", parts) + "}";
        }

        /// <summary>
        /// Runs the routine on the console's runner object.
        /// </summary>
        public static Coroutine Start(this IEnumerator routine) => ConsoleRoutineRunner.Instance.StartCoroutine(routine);

        public static T AddComponentWithReturn<T>(this GameObject go) where T : Component => go.AddComponent<T>();
    }

    /// <summary>
    /// The object console routines run on; made when first needed.
    /// </summary>
    public class ConsoleRoutineRunner : MonoBehaviour
    {
        private static ConsoleRoutineRunner s_instance;

        public static ConsoleRoutineRunner Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new GameObject("ConsoleRoutineRunner").AddComponent<ConsoleRoutineRunner>();
                    DontDestroyOnLoad(s_instance.gameObject);
                }
                return s_instance;
            }
        }
    }

    public static class PlayerTallyDataExtensions
    {
        /// <summary>
        /// The tally with its last <paramref name="filledSlots"/> entries given their times.
        /// </summary>
        public static MissionSystem.Core.SectorMission.PlayerTallyData[] TallyUpdate(this MissionSystem.Core.SectorMission.PlayerTallyData[] tally, int filledSlots)
        {
            for (var i = System.Math.Max(0, tally.Length - filledSlots); i < tally.Length; i++)
            {
                if (tally[i] != null)
                {
                    tally[i].time = Time.time;
                }
            }
            return tally;
        }
    }
}
