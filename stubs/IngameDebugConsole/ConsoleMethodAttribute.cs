// Stand-in for In-game Debug Console (IngameDebugConsole): the attribute that marks a static method as a console command.
using System;

namespace IngameDebugConsole
{
    /// <summary>
    /// Marks a static method as the console command of the given name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = true)]
    public class ConsoleMethodAttribute : Attribute
    {
        public ConsoleMethodAttribute(string command, string description, params string[] parameterNames)
        {
            Command = command;
            Description = description;
            ParameterNames = parameterNames;
        }

        public string Command { get; }
        public string Description { get; }
        public string[] ParameterNames { get; }
    }
}
