using System;
using System.Collections.Generic;
using SYSALIN.Space;

/// <summary>
/// Named game-wide events that are not keyed by a message type.
/// </summary>
public static partial class EventBus
{
    /// <summary>
    /// Raised with the sector and the object whenever an object is added to a sector.
    /// </summary>
    public static event Action<GameSessionSector, OrbitObject> OnSpaceObjectAdded;

    public static void RaiseSpaceObjectAdded(GameSessionSector sector, OrbitObject orbitObject)
    {
        OnSpaceObjectAdded?.Invoke(sector, orbitObject);
    }

    /// <summary>
    /// The listener hubs, one per listener interface; the orbit-object hub is there from the
    /// start.
    /// </summary>
    public static readonly Dictionary<Type, object> _hubs = new Dictionary<Type, object>
    {
        { typeof(IOrbitObjectListener), new OrbitObjectListenerHub() },
        { typeof(ISpaceObjectListCallback), new SpaceObjectListCallbackHub() },
    };

    /// <summary>
    /// The hub registered for <typeparamref name="T"/>; null when none is.
    /// </summary>
    public static T Get<T>() where T : class
    {
        return _hubs.TryGetValue(typeof(T), out var hub) ? hub as T : null;
    }

    /// <summary>
    /// Registers (or replaces) the hub for <typeparamref name="T"/>.
    /// </summary>
    public static void Register<T>(T hub) where T : class
    {
        _hubs[typeof(T)] = hub;
    }

    /// <summary>
    /// Events about the objects in space.
    /// </summary>
    public static class SpaceObjectList
    {
        /// <summary>
        /// Raised with the object and its new health whenever an object's health changes.
        /// </summary>
        public static event Action<IDamageable, float> OnSpaceObjectHealthChanged;

        public static void RaiseSpaceObjectHealthChanged(IDamageable damageable, float health)
        {
            OnSpaceObjectHealthChanged?.Invoke(damageable, health);
        }
    }
}

/// <summary>
/// Events about orbit objects moving between sectors.
/// </summary>
public interface IOrbitObjectListener
{
    /// <summary>
    /// Raised with the object, the sector it left and the sector it entered.
    /// </summary>
    event Action<OrbitObject, GameSessionSector, GameSessionSector> OnSpaceObjectSectorChanged;

    void RaiseSpaceObjectSectorChanged(OrbitObject orbitObject, GameSessionSector fromSector, GameSessionSector toSector);
}

/// <summary>
/// The plain hub behind IOrbitObjectListener: raising hands the change to every subscriber.
/// </summary>
public class OrbitObjectListenerHub : IOrbitObjectListener
{
    public event Action<OrbitObject, GameSessionSector, GameSessionSector> OnSpaceObjectSectorChanged;

    public void RaiseSpaceObjectSectorChanged(OrbitObject orbitObject, GameSessionSector fromSector, GameSessionSector toSector)
    {
        OnSpaceObjectSectorChanged?.Invoke(orbitObject, fromSector, toSector);
    }
}

/// <summary>
/// Events about objects being added to or removed from a sector's object list.
/// </summary>
public interface ISpaceObjectListCallback
{
    event Action<GameSessionSector, OrbitObject> OnSpaceObjectAdded;
    event Action<GameSessionSector, OrbitObject> OnSpaceObjectRemoved;

    void RaiseSpaceObjectRemoved(GameSessionSector sector, OrbitObject orbitObject);
}

/// <summary>
/// The plain hub behind ISpaceObjectListCallback: additions are the game-wide
/// EventBus.OnSpaceObjectAdded event; removals are handed to every subscriber when raised.
/// </summary>
public class SpaceObjectListCallbackHub : ISpaceObjectListCallback
{
    public event Action<GameSessionSector, OrbitObject> OnSpaceObjectAdded
    {
        add => EventBus.OnSpaceObjectAdded += value;
        remove => EventBus.OnSpaceObjectAdded -= value;
    }

    public event Action<GameSessionSector, OrbitObject> OnSpaceObjectRemoved;

    public void RaiseSpaceObjectRemoved(GameSessionSector sector, OrbitObject orbitObject)
    {
        OnSpaceObjectRemoved?.Invoke(sector, orbitObject);
    }
}
