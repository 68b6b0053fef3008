using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FMODUnity;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Helpers on engine objects used across the game: components shared by a hit object and its body,
/// safe vector normalising, perspective angles of a rotation, FMOD instances from references and
/// UnityEvent listeners that are added only once.
/// </summary>
public static class EngineObjectExtensions
{
    private static readonly ConditionalWeakTable<object, List<System.Delegate>> OnceListeners =
        new ConditionalWeakTable<object, List<System.Delegate>>();

    /// <summary>
    /// The component of type T on the rigidbody's object or above it; null for a missing body
    /// (a collider without a rigidbody).
    /// </summary>
    public static T GetComponentOfAttachedRigidbody<T>(this Rigidbody rigidbody) where T : class
    {
        if (rigidbody == null)
        {
            return null;
        }

        return rigidbody.GetComponent<T>() ?? rigidbody.GetComponentInParent<T>();
    }

    /// <summary>
    /// The component of type T shared by the hit transform: on the transform itself, on its
    /// attached rigidbody's object, or on a parent.
    /// </summary>
    public static T SharedComponent<T>(this Transform transform) where T : class
    {
        if (transform == null)
        {
            return null;
        }

        if (transform.GetComponent<T>() is { } own)
        {
            return own;
        }

        var collider = transform.GetComponent<Collider>();
        if (collider != null && collider.attachedRigidbody != null && collider.attachedRigidbody.GetComponent<T>() is { } onBody)
        {
            return onBody;
        }

        return transform.GetComponentInParent<T>();
    }

    /// <summary>
    /// Takes the network object's ownership for this client unless it has it already.
    /// </summary>
    public static void EnsureOwnership(this Photon.Pun.MonoBehaviourPun behaviour)
    {
        var view = behaviour != null ? behaviour.photonView : null;
        if (view != null && !view.IsMine)
        {
            view.RequestOwnership();
        }
    }

    /// <summary>
    /// True for a missing or destroyed engine object (the engine's null).
    /// </summary>
    public static bool IsNull(this Object obj)
    {
        return obj == null;
    }

    public static bool IsNotNull(this Object obj)
    {
        return obj != null;
    }

    /// <summary>
    /// Writes the value to the stream as one serialized entry (its fields as JSON).
    /// </summary>
    public static void ToStream<T>(this Photon.Pun.PhotonStream stream, T value, Photon.Pun.PhotonMessageInfo info)
    {
        stream.SendNext(Newtonsoft.Json.JsonConvert.SerializeObject(value));
    }

    /// <summary>
    /// Reads back a value written with ToStream; byteCount is the length of the serialized entry.
    /// </summary>
    public static T FromStreamOdin<T>(this Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info, out int byteCount)
    {
        var serialized = stream.ReceiveNext() as string;
        byteCount = serialized?.Length ?? 0;
        return string.IsNullOrEmpty(serialized) ? default : Newtonsoft.Json.JsonConvert.DeserializeObject<T>(serialized);
    }

    /// <summary>
    /// Sets whether the collider is a trigger; nothing for a missing collider.
    /// </summary>
    public static void ChangeIsTrigger(this Collider collider, bool isTrigger)
    {
        if (collider != null)
        {
            collider.isTrigger = isTrigger;
        }
    }

    /// <summary>
    /// Runs the action on the object's component of type T when it has one.
    /// </summary>
    public static void With<T>(this GameObject gameObject, System.Action<T> action) where T : class
    {
        if (gameObject != null && gameObject.GetComponent<T>() is { } component)
        {
            action(component);
        }
    }

    /// <summary>
    /// The first component of type T anywhere under the transform's root (inactive objects
    /// included).
    /// </summary>
    public static T GetComponentWithinRoot<T>(this Transform transform) where T : class
    {
        return transform != null ? transform.root.GetComponentInChildren<T>(true) : null;
    }

    public static GameObject GetGameObject<T>(this T component) where T : Component
    {
        return component != null ? component.gameObject : null;
    }

    /// <summary>
    /// Normalises the vector; false (and zero) when it is too short to have a direction.
    /// </summary>
    public static bool TryNormalize(this Vector3 vector, out Vector3 normalized)
    {
        float magnitude = vector.magnitude;
        if (magnitude > 1E-05f)
        {
            normalized = vector / magnitude;
            return true;
        }

        normalized = Vector3.zero;
        return false;
    }

    /// <summary>
    /// Pitch (x) and yaw (y) in degrees of the rotation's forward direction, as Quaternion.Euler
    /// takes them back.
    /// </summary>
    public static Vector2 PerspectiveAngles(this Quaternion rotation)
    {
        Vector3 forward = rotation * Vector3.forward;
        float pitch = -Mathf.Asin(Mathf.Clamp(forward.y, -1f, 1f)) * Mathf.Rad2Deg;
        float yaw = Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
        return new Vector2(pitch, yaw);
    }

    /// <summary>
    /// The rotation that looks along the direction, keeping the world up; identity for a zero
    /// direction (where Quaternion.LookRotation has no answer).
    /// </summary>
    public static Quaternion LookRotationToRotationOnly(this Vector3 direction)
    {
        return direction.sqrMagnitude > 1E-10f ? Quaternion.LookRotation(direction) : Quaternion.identity;
    }

    /// <summary>
    /// A new FMOD event instance of the referenced event.
    /// </summary>
    public static FMOD.Studio.EventInstance EventInstance(this EventReference reference)
    {
        return RuntimeManager.CreateInstance(reference);
    }

    /// <summary>
    /// A new FMOD event instance of the event at the path ("event:/...").
    /// </summary>
    public static FMOD.Studio.EventInstance EventInstance(this string path)
    {
        return RuntimeManager.CreateInstance(path);
    }

    /// <summary>
    /// Adds the listener unless one calling the same method on the same target was already added
    /// this way, so repeated calls do not stack handlers.
    /// </summary>
    public static void AddListenerOnce(this UnityEvent unityEvent, UnityAction listener)
    {
        if (RememberOnce(unityEvent, listener))
        {
            unityEvent.AddListener(listener);
        }
    }

    public static void AddListenerOnce<T0>(this UnityEvent<T0> unityEvent, UnityAction<T0> listener)
    {
        if (RememberOnce(unityEvent, listener))
        {
            unityEvent.AddListener(listener);
        }
    }

    public static void AddListenerOnce<T0, T1>(this UnityEvent<T0, T1> unityEvent, UnityAction<T0, T1> listener)
    {
        if (RememberOnce(unityEvent, listener))
        {
            unityEvent.AddListener(listener);
        }
    }

    /// <summary>
    /// Records the listener for the event; false when one with the same method and target was
    /// recorded before.
    /// </summary>
    private static bool RememberOnce(object unityEvent, System.Delegate listener)
    {
        var added = OnceListeners.GetOrCreateValue(unityEvent);
        foreach (var existing in added)
        {
            if (existing.Method == listener.Method && Equals(existing.Target, listener.Target))
            {
                return false;
            }
        }

        added.Add(listener);
        return true;
    }
}
