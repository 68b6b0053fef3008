using System;
using System.Collections.Generic;
using Code.Gameplay;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;

/// <summary>
/// One sector of the running session: the sector definition it was made from, its place in the
/// session, the space objects now in it and whether the crew has cleared it.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The sector the local client's ship is in.
    /// </summary>
    public static GameSessionSector ClientSector { get; set; }

    /// <summary>
    /// Same as <see cref="ClientSector"/>, as the missions name it.
    /// </summary>
    public static GameSessionSector Sector => ClientSector;

    /// <summary>
    /// The definition this sector was made from; may be null for generated sectors.
    /// </summary>
    public Code.Gameplay.Sector Definition;

    public string SectorName;
    public int SectorIndex;

    /// <summary>
    /// The objects now in the sector, in the order they entered it.
    /// </summary>
    public readonly List<OrbitObject> spaceObjects = new List<OrbitObject>();

    /// <summary>
    /// Sector points picked for this run, one entry per placed point.
    /// </summary>
    public List<Code.Gameplay.Sector.SectorPointReference> randomizedSectorPoints = new List<Code.Gameplay.Sector.SectorPointReference>();

    private bool _isClear;
    private bool _jumpCancelled;
    private readonly Dictionary<CsObjectReference, List<OrbitObject>> _objectReferences = new Dictionary<CsObjectReference, List<OrbitObject>>();

    public event Action<GameSessionSector, OrbitObject> SectorOrbitObjectAdded;
    public event Action<GameSessionSector, OrbitObject> SectorOrbitObjectRemoved;
    private event Action<IOrbitObject, GameSessionSector> SpaceObjectDestroyed;

    public GameSessionSector()
    {
    }

    public GameSessionSector(string sectorName, int sectorIndex, Code.Gameplay.Sector definition = null)
    {
        SectorName = sectorName;
        SectorIndex = sectorIndex;
        Definition = definition;
    }

    /// <summary>
    /// The players' damage receivers in this sector, told of every hit; they add themselves.
    /// </summary>
    public readonly List<IDamageReceiver> playersDamageReceivers = new List<IDamageReceiver>();

    public IEnumerable<IDamageReceiver> AllPlayersDamageReceivers() => playersDamageReceivers;

    public List<OrbitObject> SpaceObjects => spaceObjects;
    public int Index => SectorIndex;
    public bool IsClear => _isClear;

    /// <summary>
    /// Marks the sector cleared; the first time, its completion is recorded for the tally.
    /// </summary>
    public void MarkClear()
    {
        if (!_isClear)
            CompletionInfo.Add(new SectorCompletionInfo { CompletionStatus = SectorCompletionStatus.Completed });
        _isClear = true;
    }

    /// <summary>
    /// Puts the object in this sector (once) and tells the listeners.
    /// </summary>
    public void AddOrbitObject(OrbitObject orbitObject)
    {
        if (orbitObject == null || spaceObjects.Contains(orbitObject)) return;
        spaceObjects.Add(orbitObject);
        orbitObject.sector = this;
        SectorOrbitObjectAdded?.Invoke(this, orbitObject);
    }

    /// <summary>
    /// Takes the object out of this sector and tells the listeners; false when it was not here.
    /// </summary>
    public bool RemoveOrbitObject(OrbitObject orbitObject)
    {
        if (!spaceObjects.Remove(orbitObject)) return false;
        if (orbitObject.sector == this) orbitObject.sector = null;
        SectorOrbitObjectRemoved?.Invoke(this, orbitObject);
        return true;
    }

    /// <summary>
    /// Takes every entry of the object out of this sector and out of the named references.
    /// </summary>
    public void RemoveAllOrbitObject(OrbitObject orbitObject)
    {
        while (RemoveOrbitObject(orbitObject))
        {
        }
        foreach (var list in _objectReferences.Values)
        {
            list.RemoveAll(o => o == orbitObject);
        }
    }

    public List<T> GetAllMyOrbitObjects<T>() where T : OrbitObject
    {
        var result = new List<T>();
        foreach (var orbitObject in spaceObjects)
        {
            if (orbitObject is T typed) result.Add(typed);
        }
        return result;
    }

    /// <summary>
    /// Reports a destroyed object: it leaves the sector and the destroyed listeners are told.
    /// </summary>
    public void SpaceObjectWasDestroyed(OrbitObject orbitObject)
    {
        RemoveAllOrbitObject(orbitObject);
        SpaceObjectDestroyed?.Invoke(orbitObject, this);
    }

    public void AddListener_OnSpaceObjectDestroyed(Action<IOrbitObject, GameSessionSector> listener)
    {
        SpaceObjectDestroyed += listener;
    }

    public void RemoveListener_OnSpaceObjectDestroyed(Action<IOrbitObject, GameSessionSector> listener)
    {
        SpaceObjectDestroyed -= listener;
    }

    public void AttachSpaceObjectDestroyedListener(Action<IOrbitObject, GameSessionSector> listener)
    {
        AddListener_OnSpaceObjectDestroyed(listener);
    }

    public void RemoveSpaceObjectDestroyedListener(Action<IOrbitObject, GameSessionSector> listener)
    {
        RemoveListener_OnSpaceObjectDestroyed(listener);
    }

    /// <summary>
    /// Files a spawned object under the scenario's reference to it.
    /// </summary>
    public void AddObjectReference(CsObjectReference reference, OrbitObject orbitObject)
    {
        if (!_objectReferences.TryGetValue(reference, out var list))
        {
            list = new List<OrbitObject>();
            _objectReferences[reference] = list;
        }
        list.Add(orbitObject);
    }

    public bool GetObjectReferences(CsObjectReference objectRef, out List<OrbitObject> list)
    {
        list = null;
        return objectRef != null && _objectReferences.TryGetValue(objectRef, out list);
    }

    /// <summary>
    /// Marks that a jump into this sector was called off; the next ask answers true once.
    /// </summary>
    public void CancelJump()
    {
        _jumpCancelled = true;
    }

    public bool JumpCancelled()
    {
        bool cancelled = _jumpCancelled;
        _jumpCancelled = false;
        return cancelled;
    }

    public override string ToString()
    {
        return $"{SectorName} ({SectorIndex})";
    }
}
