using PlatformSystem;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The project's shared helpers, through the first-commit classes that use them.
/// </summary>
[Collection("Engine")]
public class SharedHelpersTests
{
    /// <summary>
    /// The boot screen subscribes to the bootstrap manager through AutoUnsubscribeCollection; once it
    /// is destroyed, authentication no longer reaches its handler.
    /// </summary>
    [Fact]
    public void BootScreenStopsHearingAuthenticationAfterItIsDestroyed()
    {
        Engine.Reset();
        new GameObject("GameManager").AddComponent<GameManager>();
        var bootstrap = new GameObject("BootstrapManager").AddComponent<BootstrapManager>();
        new GameObject("QueueController").AddComponent<QueueController>();
        new GameObject("PlatformManager").AddComponent<PlatformManager>();
        new GameObject("InteractableManager").AddComponent<InteractableManager>();

        var bootObject = new GameObject("Boot");
        var document = bootObject.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/BootSequenceController.uxml");
        var boot = bootObject.AddComponent<BootSequenceController>();
        Engine.RunFrames(5);
        var queuePanel = document.rootVisualElement.Q("QueuePanel");

        bootstrap.SetAuthenticated(true);
        Assert.True(queuePanel.ClassListContains(BootSequenceController.HIDDEN));

        queuePanel.RemoveFromClassList(BootSequenceController.HIDDEN);
        Object.Destroy(bootObject);
        Engine.RunFrames(2);
        bootstrap.SetAuthenticated(true);
        Assert.False(queuePanel.ClassListContains(BootSequenceController.HIDDEN));
    }
}
