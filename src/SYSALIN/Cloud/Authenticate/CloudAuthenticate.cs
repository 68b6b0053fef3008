using Cinemachine;
using System;
using System.Linq;
using System.Threading.Tasks;
using Unity.Services.Authentication;
using Unity.Services.Core;
using UnityEngine;
using UnityEngine.VFX;

namespace SYSALIN.Cloud.Authenticate
{
    /// <summary>
    /// Holds the cloud sign-in state for the scene: sign-in results reach StartTryWithPlatformLogIn
    /// through logInTask, set by SignedIn or SignInFail.
    /// </summary>
    public class CloudAuthenticate : MonoBehaviour
    {
        //Events to cause all components with a cloud dependency to react to events here. 
        private static Action onAuthenticated;
        private static Action onNotAuthenticated;

        [SerializeField]
        public VivoxSettings devVivoxSettings;
        [SerializeField]
        public VivoxSettings prodVivoxSettings;

        public int signInAttempts = 0;

        public TaskCompletionSource<bool> logInTask;

        public static bool IsAuthenticated { get; set; }

        //A reference to the main instance of the CloudAuthenticate class in the scene.
        public static CloudAuthenticate Instance { get; set; }

        public static event Action OnNotAuthenticated
        {
            // Duplicate subscriptions are ignored, so a handler added twice still runs once per
            // invoke. A null value is checked against the list before it is added.
            add { if (onNotAuthenticated == null || !onNotAuthenticated.GetInvocationList().Contains(value)) onNotAuthenticated += value; }
            remove { onNotAuthenticated -= value; }
        }

        //allows subscribers to trigger logic when cloud authentication is complete
        public static event Action OnAuthenticated
        {
            // Same duplicate guard as OnNotAuthenticated: each handler is stored at most once.
            add { if (onAuthenticated == null || !onAuthenticated.GetInvocationList().Contains(value)) onAuthenticated += value; }
            remove { onAuthenticated -= value; }
        }

        //Creates this CloudAuthenticate singleton and subscribes to the authentication events
        public void Awake()
        {
            // Reset on every Awake, so a second instance also clears the shared static flag.
            IsAuthenticated = false;

            //Assigns this class to the CloudAuthenticate singleton
            if (Instance == null)
            {
                // Only the first instance is kept; later instances still subscribe to the service
                // events below.
                Instance = this;
            }

            // This class is provided by Unity Services and runs most of the authentication service.
            AuthenticationService.Instance.SessionTokenExpired += SessionExpired;
            AuthenticationService.Instance.SignedOut += SignedOut;
            // Subscribed before Start runs SetUpServices, so the first SignedIn event can complete
            // logInTask.
            AuthenticationService.Instance.SignedIn += SignedIn;
        }

        //For timing the initialization of Unity services and the cloud authorization activity.
        public void Start()
        {
            SetUpServices();
        }

        //Prepare for cloud activity and do the first log in attempt.
        public async void SetUpServices()
        {
            //Loads the development voice chat token before cloud logins happen.
            if (devVivoxSettings != null)
            {
                // Token should not be committed to the repo.
                BasicSecureAssetStrings assetStrings = new BasicSecureAssetStrings();
                // Set before services initialize so the token is in place before any sign-in
                // starts.
                devVivoxSettings.serverToken = assetStrings.GetTempCloudDevAssetTokenString();
            }

            // Initializer of Unity services that is required before authentication process added when moving to ugs v1.
            await UnityServices.InitializeAsync();

            // Must come after InitializeAsync; the authentication service cannot sign in before
            // it.
            SignInToCloud();
        }

        public async void SignInToCloud()
        {
            //Tries to log in, taking the result after the login functions
            var t = await Task.WhenAny(Task.Run(async () =>
            {
                // Runs on a thread-pool task, so the sign-in continues off the Unity main thread.
                await StartTryWithPlatformLogIn();
                return PlatformAbstractionLayer.IsLoggedIn;
            }));
        }

        //The core of the Cloud Authentication class, which gets continues connection to the cloud services
        public async Task StartTryWithPlatformLogIn()
        {
            //perform proof of identity authentication with PAL
            var platformUserID = await PlatformAbstractionLayer.PALAuthenticate.EnsureValidIdAsync();

            //Sign-in logic on start-up.
            if (!AuthenticationService.Instance.IsAuthorized && !AuthenticationService.Instance.IsSignedIn)
            {
                try
                {
                    bool success;
                    // Counts every attempt, including retries started from SignInFail on a 502,
                    // and is never reset.
                    signInAttempts++;

                    // A fresh source for each attempt; SignedIn or SignInFail completes it, and
                    // the await below waits until one does.
                    logInTask = new TaskCompletionSource<bool>();

                    // Signs in with the platform user ID as the custom ID, so each platform
                    // account maps to one cloud player.
                    await AuthenticationService.Instance.SignInWithCustomIdAsync(platformUserID.GetUserID());

                    // If neither SignedIn nor SignInFail completes this source, this await never
                    // returns.
                    success = await logInTask.Task;

                    if (success)
                    {
                        IsAuthenticated = true;
                        // Listeners run on the thread that completed logInTask, not necessarily
                        // the main thread.
                        onAuthenticated?.Invoke();
                    }
                    else if (signInAttempts < 3)
                    {
                        //Loops through signin attempts if an error code is recieved that needs a retry.
                        SignInToCloud();
                    }
                    else if (signInAttempts >= 3)
                    {
                        Debug.Log("3+ Sign In Retries, Failed in Cloud auth");
                    }
                }
                catch (RequestFailedException exception)
                {
                    IsAuthenticated = false;
                    // The exception means the await on logInTask above was skipped, so SignInFail
                    // decides whether to retry.
                    SignInFail(exception);
                }
            }
        }

        //Called by a task when the sign in fails, passing the error to the CloudAuthenticate singleton
        public async void SignInFail(RequestFailedException error)
        {
            //Takes the sign-in error and triggers a proper call from the error code.
            if (PlatformAbstractionLayer.IsLoggedIn == false)
            {
                // Server errors other than 502 end the attempt as failed. Example: 503 sets false,
                // 502 retries.
                if (error.ErrorCode >= 500 && error.ErrorCode != 502)
                {
                    logInTask.SetResult(false);
                }
                else if (error.ErrorCode == 502 && signInAttempts < 3)
                {
                    // A 502 starts a new attempt while fewer than 3 have been made; after that it
                    // ends the attempt as failed like other errors.
                    SignInToCloud();
                }
                else
                {
                    logInTask.SetResult(false);
                }
            }
            else
            {
                logInTask.TrySetResult(false);
            }
        }

        //Triggered when cloud session expires.
        public void SessionExpired()
        {
            //Event can be triggered to wake other classes in the log-out state after sign-out
            Debug.Log("cloud session expired signing out...");
            
            IsAuthenticated = false;
        }

        //Triggered when the authentication service signs out
        public void SignedOut()
        {
            //Event can be triggered to wake other classes in the log-out state after sign-out
            Debug.Log("cloud signed out...");
           
            IsAuthenticated = false;
        }

        //Triggered when the authentication service signs in
        public void SignedIn()
        {
            //Event can be triggered to wake other classes in the log-in state after sign-in
            if (logInTask != null)
            {
                // TrySetResult is used because this event also fires for sign-ins this class did
                // not start, when the source may already be complete.
                logInTask.TrySetResult(true);
            }

            IsAuthenticated = true;
        }

        //on destroy makes sure that the sign out functions called in unity clean-up are successful
        public void OnDestroy()
        {
            try
            {
                Debug.LogError("OnDestroy - Attempting to signout of authentication...");
                // Sign out with the flag true also clears stored credentials, so the next launch
                // starts without a cached session.
                AuthenticationService.Instance.SignOut(true);

                Debug.LogError("Sign out succeeded?");

                // Unsubscribed after sign-out so that the SignedOut handler still runs for this
                // sign-out.
                AuthenticationService.Instance.SessionTokenExpired -= SessionExpired;
                AuthenticationService.Instance.SignedOut -= SignedOut;
                AuthenticationService.Instance.SignedIn -= SignedIn;
            }
            catch (Exception e)
            {
                Debug.LogError("OnDestroy - Sign out failed!");
            }
        }
    }
}
