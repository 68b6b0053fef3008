// Stand-in for Unity Gaming Services Core (Unity.Services.Core, .Environments): initialising succeeds on this machine.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Unity.Services.Core
{
    public enum ServicesInitializationState
    {
        Uninitialized,
        Initializing,
        Initialized
    }

    /// <summary>
    /// The options initialising was asked with, kept by key.
    /// </summary>
    public class InitializationOptions
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public InitializationOptions SetOption(string key, object value)
        {
            Values[key] = value;
            return this;
        }

        public bool TryGetOption<T>(string key, out T option)
        {
            if (Values.TryGetValue(key, out object value) && value is T typed)
            {
                option = typed;
                return true;
            }
            option = default;
            return false;
        }
    }

    /// <summary>
    /// The services' entry: initialising completes at once; there is no service to reach.
    /// Engine.Reset makes them uninitialised again.
    /// </summary>
    public static class UnityServices
    {
        static UnityServices()
        {
            UnityEngine.Engine.Resetting += () =>
            {
                State = ServicesInitializationState.Uninitialized;
                Options = null;
            };
        }

        public static ServicesInitializationState State { get; private set; }

        /// <summary>
        /// The options of the last initialisation.
        /// </summary>
        public static InitializationOptions Options { get; private set; }

        public static Task InitializeAsync()
        {
            return InitializeAsync(new InitializationOptions());
        }

        public static Task InitializeAsync(InitializationOptions options)
        {
            Options = options ?? new InitializationOptions();
            State = ServicesInitializationState.Initialized;
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// A service request that failed, with the service's error code.
    /// </summary>
    public class RequestFailedException : Exception
    {
        public RequestFailedException(int errorCode, string message)
            : this(errorCode, message, null)
        {
        }

        public RequestFailedException(int errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    /// <summary>
    /// A service was used before UnityServices was initialised.
    /// </summary>
    public class ServicesInitializationException : Exception
    {
        public ServicesInitializationException(string message)
            : base(message)
        {
        }
    }
}
