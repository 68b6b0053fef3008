using Gameplay.Carryables;
using UnityEngine;

/// <summary>
/// Sits on the local player's character and knows the carrier that holds what the player
/// carries; the latest one awake is the instance.
/// </summary>
public class CarryableController : MonoBehaviour
{
    public static CarryableController Instance { get; private set; }

    [SerializeField] public Carrier carrier;

    public void Awake()
    {
        Instance = this;
        if (carrier == null)
            carrier = GetComponentInChildren<Carrier>();
    }

    public void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }
}
