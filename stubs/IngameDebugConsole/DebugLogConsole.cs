// Stand-in for In-game Debug Console (IngameDebugConsole): the command registry and the console's log, without its UI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace IngameDebugConsole
{
    /// <summary>
    /// The commands: every static method marked [ConsoleMethod] in the loaded assemblies (looked
    /// for again when more are loaded), plus those added by code. A command line runs the overload whose parameter count
    /// matches, its arguments parsed from the words after the command.
    /// </summary>
    public static class DebugLogConsole
    {
        /// <summary>
        /// One command: a method, the object it runs on (null for static) and its help text.
        /// </summary>
        public class ConsoleMethodInfo
        {
            public string Command;
            public string Description;
            public MethodInfo Method;
            public object Instance;
        }

        private static readonly object Gate = new object();
        private static readonly List<ConsoleMethodInfo> Methods = new List<ConsoleMethodInfo>();
        private static readonly List<string> LogLines = new List<string>();
        private static readonly HashSet<Assembly> ScannedAssemblies = new HashSet<Assembly>();

        /// <summary>
        /// Every line logged to the console, oldest first.
        /// </summary>
        public static IReadOnlyList<string> Lines
        {
            get
            {
                lock (Gate)
                {
                    return LogLines.ToArray();
                }
            }
        }

        public static IReadOnlyList<ConsoleMethodInfo> AllCommands
        {
            get
            {
                EnsureScanned();
                lock (Gate)
                {
                    return Methods.ToArray();
                }
            }
        }

        /// <summary>
        /// Writes a line to the console's log (and to the process output when echo is set).
        /// </summary>
        public static void Log(string message, bool echo = false)
        {
            lock (Gate)
            {
                LogLines.Add(message);
            }
            if (echo)
            {
                Console.WriteLine(message);
            }
        }

        public static void AddCommand(string command, string description, Action method)
        {
            AddCommand(command, description, method.Method, method.Target);
        }

        public static void AddCommand<T1>(string command, string description, Action<T1> method)
        {
            AddCommand(command, description, method.Method, method.Target);
        }

        public static void AddCommand(string command, string description, MethodInfo method, object instance = null)
        {
            EnsureScanned();
            lock (Gate)
            {
                Methods.Add(new ConsoleMethodInfo { Command = command, Description = description, Method = method, Instance = instance });
            }
        }

        public static void RemoveCommand(string command)
        {
            EnsureScanned();
            lock (Gate)
            {
                Methods.RemoveAll(method => string.Equals(method.Command, command, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Runs a command line; answers whether a command of that name and argument count ran.
        /// </summary>
        public static bool ExecuteCommand(string commandLine)
        {
            string[] words = (commandLine ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return false;
            }
            ConsoleMethodInfo match = AllCommands.FirstOrDefault(method =>
                string.Equals(method.Command, words[0], StringComparison.OrdinalIgnoreCase) &&
                method.Method.GetParameters().Length == words.Length - 1);
            if (match == null)
            {
                Log("Can't find command: " + words[0]);
                return false;
            }
            ParameterInfo[] parameters = match.Method.GetParameters();
            var arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (!TryParse(words[i + 1], parameters[i].ParameterType, out arguments[i]))
                {
                    Log("Can't parse " + words[i + 1] + " as " + parameters[i].ParameterType.Name);
                    return false;
                }
            }
            object result = match.Method.Invoke(match.Instance, arguments);
            if (result != null)
            {
                Log(result.ToString());
            }
            return true;
        }

        private static bool TryParse(string word, Type type, out object value)
        {
            value = null;
            try
            {
                if (type == typeof(string))
                {
                    value = word;
                }
                else if (type.IsEnum)
                {
                    value = Enum.Parse(type, word, true);
                }
                else if (type == typeof(bool) && (word == "1" || word == "0"))
                {
                    value = word == "1";
                }
                else
                {
                    value = Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
                }
                return true;
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is ArgumentException || exception is OverflowException)
            {
                return false;
            }
        }

        private static void EnsureScanned()
        {
            lock (Gate)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    // Only an assembly that references this library can hold a [ConsoleMethod].
                    string library = typeof(ConsoleMethodAttribute).Assembly.GetName().Name;
                    if (!ScannedAssemblies.Add(assembly) || !assembly.GetReferencedAssemblies().Any(reference => reference.Name == library))
                    {
                        continue;
                    }
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException exception)
                    {
                        types = exception.Types.Where(type => type != null).ToArray();
                    }
                    foreach (Type type in types)
                    {
                        foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
                        {
                            foreach (ConsoleMethodAttribute attribute in method.GetCustomAttributes<ConsoleMethodAttribute>(false))
                            {
                                Methods.Add(new ConsoleMethodInfo { Command = attribute.Command, Description = attribute.Description, Method = method });
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Whether the console is shown.
    /// </summary>
    public static class IngameDebugConsole
    {
        public static bool ConsoleActive { get; set; }
    }
}
