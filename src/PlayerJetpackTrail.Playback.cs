using ResourceAssets;
using UnityEngine;
using UnityEngine.VFX;

public partial class PlayerJetpackTrail
{
    /// <summary>
    /// Takes the trail cosmetic: its id, and its trail object, put under this one; the trail's
    /// visual effect is the one that object carries.
    /// </summary>
    public void SetTrailData(PlayerJetpackTrailDef trailDef)
    {
        if (trailDef == null)
        {
            return;
        }
        guid = trailDef.assetGuid;
        trailPrefab = trailDef.Asset != null ? trailDef.Asset.gameObject : null;
        if (trailPrefab != null)
        {
            var instance = Instantiate(trailPrefab, transform, false);
            trailVFX = instance.GetComponentInChildren<VisualEffect>();
        }
    }

    public void Play()
    {
        if (trailVFX != null)
        {
            trailVFX.Play();
        }
    }

    public void Stop()
    {
        if (trailVFX != null)
        {
            trailVFX.Stop();
        }
    }
}
