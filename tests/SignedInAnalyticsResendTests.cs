using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

/// <summary>
/// Core job J05: a failed analytics event is sent again with its header.
/// </summary>
[Collection("Engine")]
public class SignedInAnalyticsResendTests
{
    /// <summary>
    /// An event written while signed out fails; by the time its failure comes back the player has
    /// signed in, and the resend arrives once, with the shared header.
    /// </summary>
    [Fact]
    public void AnEventThatFailsOnceIsSentAgainWithItsHeader()
    {
        Engine.Reset();
        new GameObject("Main").AddComponent<Main>();
        new GameObject("MenuSystem").AddComponent<MenuSystem>();
        Engine.RunFrames(2);
        AnalyticsManager.Instance.AllowDataCollection = true;
        try
        {
            AnalyticsManager.Instance.SendLobbyJoined();
            PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "resend", CreateAccount = true }, _ => { }, _ => { });
            Engine.RunFrames(3);

            var sent = PlayFabLocalAccount.TelemetryEvents.Single(e => e.EventName == "LobbyJoined");
            Assert.Equal("0", sent.Body["teamId"]);
        }
        finally
        {
            AnalyticsManager.Instance.AllowDataCollection = false;
        }
    }
}
