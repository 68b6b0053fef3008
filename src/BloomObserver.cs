// Concept: Change the bloom values based on the given quality settings.

using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

/// <summary>
/// Drives the Bloom override of a volume profile from the quality index in SystemSettingsData,
/// taking intensity and scatter from per-tier values.
/// </summary>
public class BloomObserver : MonoBehaviour
{
    [SerializeField] public Volume volume;
    [SerializeField] public Values IntensityValues;
    [SerializeField] public Values ScatterValues;

    public Bloom _bloom;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        // All three intensity tiers at zero leave nothing to drive, so the component removes
        // itself before subscribing.
        if (IntensityValues.High == 0 &&
            IntensityValues.Medium == 0 &&
            IntensityValues.Low == 0)
        {
            Destroy(this);
            return;
        }
        
        // With no Bloom override in the profile there is nothing to write, so it also removes
        // itself.
        if (!volume.profile.TryGet(out _bloom))
        {
            Destroy(this);
            return;
        }

        // Subscribes first, then applies once, so the current quality takes effect without waiting
        // for a change; OnDestroy unsubscribes.
        SystemSettingsData.Subscribe(OnSettingsChanged);
        OnSettingsChanged();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy() => SystemSettingsData.Unsubscribe(OnSettingsChanged);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSettingsChanged()
    {
        var index = SystemSettingsData.Instance.renderingData.Quality;
        _bloom.intensity.value = IntensityValues.GetValue(index);
        _bloom.scatter.value = ScatterValues.GetValue(index);
    }
    
    [System.Serializable]
    public struct Values
    {
        public float High;
        public float Medium;
        public float Low;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetValue(int index)
        {
            // Index 0 is Low, 1 is Medium and 2 is High; any other index, such as 3 or -1, falls
            // back to Medium.
            switch (index)
            {
                case 0:
                    return Low;
                case 1:
                    return Medium;
                case 2:
                    return High;
            }

            return Medium;
        }
    }
}
