// Stand-in for Unity Gaming Services Authentication (Unity.Services.Authentication): signing in succeeds as a local player.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Unity.Services.Core;

namespace Unity.Services.Authentication
{
    public interface IAuthenticationService
    {
        event Action SignedIn;
        event Action SignedOut;
        event Action SessionTokenExpired;

        bool IsSignedIn { get; }
        bool IsAuthorized { get; }
        string PlayerId { get; }

        Task SignInAnonymouslyAsync();
        Task SignInWithCustomIdAsync(string customId);
        void SignOut(bool clearCredentials = false);
    }

    /// <summary>
    /// The authentication service: signs in on this machine, without a server.
    /// </summary>
    public static class AuthenticationService
    {
        public static IAuthenticationService Instance { get; } = new LocalAuthenticationService();
    }

    /// <summary>
    /// Signs in at once: a custom id always maps to the same player id; an anonymous player keeps
    /// its id until a sign-out clears the credentials. Engine.Reset forgets both.
    /// </summary>
    internal class LocalAuthenticationService : IAuthenticationService
    {
        private string anonymousPlayerId;

        public LocalAuthenticationService()
        {
            UnityEngine.Engine.Resetting += () =>
            {
                anonymousPlayerId = null;
                PlayerId = null;
            };
        }

        public event Action SignedIn;
        public event Action SignedOut;
        public event Action SessionTokenExpired;

        public bool IsSignedIn => PlayerId != null;

        /// <summary>
        /// IsAuthorized here only mirrors IsSignedIn, because this stub never lets a session expire
        /// and never raises SessionTokenExpired; in Unity's service a signed-in player stops being
        /// authorized once its access token expires.
        /// </summary>
        public bool IsAuthorized => IsSignedIn;

        public string PlayerId { get; private set; }

        public async Task SignInAnonymouslyAsync()
        {
            CheckInitialized();
            anonymousPlayerId ??= Guid.NewGuid().ToString("N").Substring(0, 28);
            SignIn(anonymousPlayerId);
        }

        public async Task SignInWithCustomIdAsync(string customId)
        {
            CheckInitialized();
            if (string.IsNullOrEmpty(customId))
            {
                throw new RequestFailedException(400, "A custom id is required to sign in.");
            }
            // No server is asked for the player id: it is the first 14 bytes of a SHA-256 of the
            // custom id, written as 28 hex digits, so the same custom id always gives the same
            // player.
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(customId));
                var id = new StringBuilder(28);
                for (int i = 0; i < 14; i++)
                {
                    id.Append(hash[i].ToString("x2"));
                }
                SignIn(id.ToString());
            }
        }

        public void SignOut(bool clearCredentials = false)
        {
            if (clearCredentials)
            {
                anonymousPlayerId = null;
            }
            if (PlayerId == null)
            {
                return;
            }
            PlayerId = null;
            SignedOut?.Invoke();
        }

        private void SignIn(string playerId)
        {
            PlayerId = playerId;
            SignedIn?.Invoke();
        }

        private static void CheckInitialized()
        {
            if (UnityServices.State != ServicesInitializationState.Initialized)
            {
                throw new ServicesInitializationException("UnityServices.InitializeAsync must complete before signing in.");
            }
        }
    }
}
