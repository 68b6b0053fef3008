using UnityEngine;

public partial class CloneTube
{
    [SerializeField] public Transform _pointPlayerInside;

    /// <summary>
    /// Where a character inside the tube stands; the spawn position when none is set.
    /// </summary>
    public Transform pointPlayerInside => _pointPlayerInside != null ? _pointPlayerInside : SpawnPosition;

    /// <summary>
    /// The character's in-tube ability started: the tube counts as occupied.
    /// </summary>
    public void OnAbilityStarted()
    {
        onOccupiedStart?.Invoke();
    }

    public void OnAbilityStopped()
    {
        onOccupiedEnded?.Invoke();
    }
}
