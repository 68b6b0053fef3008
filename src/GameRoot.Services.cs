using System.Collections;
using System.Threading.Tasks;
using Photon.Pun;
using UnityEngine.SceneManagement;

public partial class GameRoot
{
    public static readonly TutorialService TutorialManager = new TutorialService();

    public static readonly NetworkService NetworkManager = new NetworkService();

    /// <summary>
    /// The tutorial: whether it runs, and the menu steps it reacts to.
    /// </summary>
    public class TutorialService
    {
        public bool IsTutorialActive;

        public int MainMenuVisits { get; private set; }

        public bool HostGamePressed { get; private set; }

        public void HandleMainMenu() => MainMenuVisits++;

        public void HandleHostGameButton() => HostGamePressed = true;
    }

    /// <summary>
    /// The connection to the game's servers and the move to the hub.
    /// </summary>
    public class NetworkService
    {
        public const string HubScene = "Hub";

        public bool IsFullyConnected() => PhotonNetwork.IsConnectedAndReady;

        /// <summary>
        /// Connects with the app settings; done once connected (or at once when already so).
        /// </summary>
        public Task ConnectCurrentNetworkClient()
        {
            if (IsFullyConnected())
                return Task.CompletedTask;

            var done = new TaskCompletionSource<bool>();
            PhotonNetwork.ConnectUsingSettings();
            CoroutineHelper.Current.RunCoroutine(WaitForConnection(done));
            return done.Task;
        }

        private IEnumerator WaitForConnection(TaskCompletionSource<bool> done)
        {
            while (!IsFullyConnected() && PhotonNetwork.IsConnected)
                yield return null;
            done.TrySetResult(IsFullyConnected());
        }

        /// <summary>
        /// Loads the hub scene.
        /// </summary>
        public Task LoadHubMap(bool additive, bool keepPlayers, bool reportProgress)
        {
            SceneManager.LoadScene(HubScene, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            return Task.CompletedTask;
        }
    }
}
