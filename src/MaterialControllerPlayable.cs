using UnityEngine.Playables;

/// <summary>
/// A clip of a build box timeline's material track: it drives the materials of the bound object.
/// </summary>
public class MaterialControllerPlayableAsset : PlayableAsset
{
}

/// <summary>
/// The playing part of a material clip.
/// </summary>
public class MaterialControllerPlayable : PlayableBehaviour
{
}
