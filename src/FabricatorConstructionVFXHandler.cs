/*
 * Ties a fabricator's laser and glow visuals to the factory's print and recycle state changes.
 * Start subscribes to the factory and the socket, and OnDestroy removes the same handlers. Update
 * enables the lasers only after the module's construction is complete. While a process runs, it
 * pulses the box emission and stretches each laser to the end point. Each state change recolors
 * the lasers and passes the relevant carryable to its construction material handler, either at
 * once or when the carryable lands in the socket.
 */
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using System.Collections.Generic;
using SYSALIN.Objects;
using SYSALIN.Space;
using Gameplay.Carryables;
using Gameplay.Factory;
using UnityEngine;
using UnityEngine.Events;

public class FabricatorConstructionVFXHandler : MonoBehaviour
{
    [SerializeField] public GameObject laserEndPoint;
    [SerializeField] public CarryablesSocket socket;
    [SerializeField] public List<LineRenderer> laserLines;
    [SerializeField] [ColorUsage(true,true)] public Color fabricationColor;
    [SerializeField] [ColorUsage(true,true)] public Color recyclingColor;
    [SerializeField] public GameObject hitPointVFX;
    [SerializeField] public Renderer fabricatorBoxEmissiveRenderer;
    public bool isFabricating = false;
    [SerializeField] public FabricatorModule fabModule;
    [SerializeField] public CarryableFactoryLogic factoryLogic;

    public UnityEvent FabricationAboutToStart;
    public UnityEvent FabricationStarted;
    public UnityEvent FabricationAboutToEnd;
    public UnityEvent FabricationStopped;
    
    public UnityEvent RecyclingAboutToStart;
    public UnityEvent RecyclingStarted;
    public UnityEvent RecyclingAboutToEnd;
    public UnityEvent RecyclingStopped;
    
    public void Start()
    {
        // Calling the handler with WARM_UP before subscribing sets isFabricating to false without
        // starting any materialization.
        FactoryLogicOnPrintStateChanged(CarryableFactoryProcessState.WARM_UP);
        factoryLogic.OnPrintStateChanged += FactoryLogicOnPrintStateChanged;
        factoryLogic.OnRecyclerStateChanged += FactoryLogicOnRecyclerStateChanged;
        socket.carryableAddedListeners+= OnCarryableAdded;
    }

    public void OnDestroy()
    {
        factoryLogic.OnPrintStateChanged -= FactoryLogicOnPrintStateChanged;
        factoryLogic.OnRecyclerStateChanged -= FactoryLogicOnRecyclerStateChanged;
        socket.carryableAddedListeners-= OnCarryableAdded;
    }

    public void FactoryLogicOnPrintStateChanged(CarryableFactoryProcessState state)
    {
        // Print and recycle changes both write the same isFabricating flag, so whichever event
        // came last decides whether Update shows the running effects.
        isFabricating = state == CarryableFactoryProcessState.STARTED;
        FabricationIsHappening(isFabricating);
    }
    
    public void FactoryLogicOnRecyclerStateChanged(CarryableFactoryProcessState state)
    {
        isFabricating = state == CarryableFactoryProcessState.STARTED;
        RecyclingIsHappening(isFabricating);
    }
    
    public void Update()
    {
        if (fabModule.isFabricatorConstructionComplete)
        {
            ActivateLasers(fabModule.isFabricatorConstructionComplete);
            if (isFabricating == true)
            {
                hitPointVFX.SetActive(true);
                // PingPong(Time.time*2, 0.5) swings from 0 to 0.5 and back, so the opacity cycles
                // between 0.5 and 1 once every half second.
                fabricatorBoxEmissiveRenderer.material.SetFloat("_EmOpacity", Mathf.PingPong(Time.time*2, 0.5f) + 0.5f);
                for (int i = 0; i < laserLines.Count; ++i)
                {
                    // Only the second point moves. It goes along Z at the distance from this
                    // object to laserEndPoint, so an end point 3 units away gives (0, 0, 3).
                    laserLines[i].SetPosition(1,new Vector3(0, 0, Vector3.Distance(transform.position, laserEndPoint.transform.position)));
                }
            }
        }
        else
        {
            ActivateLasers(fabModule.isFabricatorConstructionComplete);
        }
    }
    
    public void FabricationIsHappening(bool _isFabricating)
    {
        if (_isFabricating)
        {
            SetLaserColors(fabricationColor);
            StartMaterialization(_isFabricating);
        }
    }
    
    public void RecyclingIsHappening(bool _isFabricating)
    {
        if (_isFabricating)
        {
            SetLaserColors(recyclingColor);
            StartMaterialization(!_isFabricating);
        }
    }
    
    public void SetLaserColors(Color color)
    {
        for (int i = 0; i < laserLines.Count; ++i)
        {
            laserLines[i].material.SetColor("_UnlitColor", color);
        }
    }

    public void ResetLaserColors()
    {
        for (int i = 0; i < laserLines.Count; ++i)
        {
            laserLines[i].material.SetColor("_UnlitColor", fabricationColor);
        }
    }

    public void ActivateLasers(bool active)
    {
        for (int i = 0; i < laserLines.Count; ++i)
        {
            laserLines[i].enabled = active;
            // This sits inside the loop, so hitPointVFX is switched off only when laserLines is
            // non-empty. Update switches it back on right after, in the same frame, while
            // fabricating.
            hitPointVFX.SetActive(false);
        }
    }
    
    public void StartMaterialization(bool isFabricating)
    {
        // The HullSourceInteractor above the socket supplies the hull whose network object decides
        // which carryable to use. Without one, nothing happens.
        var srcInteractor = socket.transform.GetComponentInParent<HullSourceInteractor>();
                        
        if (srcInteractor == null) return;
        
        var hullNetObj = srcInteractor.hull.networkObject;

        CarryableObject carryable;
        // If the factory's vessel is this hull, the recycling carryable is used; otherwise the
        // fabricated one is.
        carryable = factoryLogic.factory._vesselNetObject == hullNetObj ? factoryLogic.recyclingCarryable : factoryLogic.fabricatedCarryable;
        if (carryable == null) return;

        // Fabrication disables the interactor and waits for the carryable's added event. Recycling
        // clears the socket payload, starts the effect at once, and then sets the payload again.
        if (isFabricating)
        {
            carryable.CarryableEvents.onCarryableAdded += OnCarryableAdded;
            srcInteractor.enabled = false;
        }
        else
        {
            socket.SetPayload(null);
            srcInteractor.enabled = true;
            StartMaterializationWithCarryable(isFabricating, carryable);
            socket.SetPayload(carryable);
        }
    }
    
    
    /// <summary>
    /// This re-enables the interactor and starts the effect with the current isFabricating flag,
    /// not with the state at the time of subscription.
    /// </summary>
    public void OnCarryableAdded(ICarrier _,CarryableObject carryable,ICarrier __)
    {
        var srcInteractor = socket.transform.GetComponentInParent<HullSourceInteractor>();
        if (srcInteractor != null) srcInteractor.enabled = true;
        StartMaterializationWithCarryable(isFabricating, carryable);
    }

    public void StartMaterializationWithCarryable(bool _isFabricating, CarryableObject carryable)
    {
        CarryableChildrenConstructionMaterialHandler cb;
        
        // Carryables without the material handler are ignored. An unfinished carryable plays the
        // fabricate or recycle effect in the matching color. A finished one gets its collisions
        // and nav blocker back, plus standard render settings when the module is in build mode.
        if (carryable.TryGetComponent<CarryableChildrenConstructionMaterialHandler>(out cb))
        {
            if (cb.isCarryableConstructionComplete == false)
            {
                cb.OnFabricate(_isFabricating, _isFabricating? fabricationColor:recyclingColor);
            }
            else
            {
                if (fabModule.IsInBuildMode)
                {
                    cb.ChangePassThroughRenderSettingsToStandard();
                }
                cb.EnableCollisionsAndNavBlocker();
            }
        }
    }
}
