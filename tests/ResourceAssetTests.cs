using ResourceAssets;
using UnityEngine;
using Xunit;

/// <summary>
/// The resource-asset system: a container finds its defs by id, a ref resolves to them, and a
/// defaultable container falls back to its first listing when no default is set.
/// </summary>
public class ResourceAssetTests
{
    public ResourceAssetTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void ContainerFindsARegisteredFlashlightByItsIdAndTheDefaultRefResolvesToIt()
    {
        var container = ScriptableObject.CreateInstance<PlayerFlashlightContainer>();
        var first = ScriptableObject.CreateInstance<PlayerFlashlight>();
        first.name = "FLASHLIGHT-BASIC";
        var second = ScriptableObject.CreateInstance<PlayerFlashlight>();
        second.name = "FLASHLIGHT-WIDE";
        Assert.True(container.TryRegisterAsset(first));
        Assert.True(container.TryRegisterAsset(second));

        var wide = GUIDUnion.Parse("FLASHLIGHT-WIDE");
        Assert.Same(second, container.Get(wide).resource);
        Assert.Same(first, container.GetDefault().resource);

        container.defaultAsset = new ResourceAssetRef(wide);
        Assert.Same(second, container.GetDefault().resource);
    }

    [Fact]
    public void GuidParsesBackToTheSameIdAndAnEmptyRefResolvesToNothing()
    {
        var id = GUIDUnion.Parse("SHIP-ENMY-COM-CUTES-01");
        Assert.Equal(id, GUIDUnion.Parse(id.ToString()));
        Assert.NotEqual(id, GUIDUnion.Parse("SHIP-ENMY-COM-CUTES-02"));
        Assert.False(new ResourceAssetRef());
        Assert.Null(new ResourceAssetRef().GetAsset());
    }
}
