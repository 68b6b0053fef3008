/*
 * Drives the jetpack's animators, status diode and exhaust trails. In Ability mode, Update turns
 * the FlyJetpack input into movement parameters on every animator, the diode state and the trail
 * thrust. In Preview mode it keeps the trails playing, and Static mode does nothing per frame.
 * SetAsPreview runs a two-second wing fold-out ramp and then switches to the active look. Without
 * a flyJetpackAbility the component disables itself, whatever the mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Client.Ship.Views;
using UnityEngine;

public class JetpackAnimationController : MonoBehaviour
{
    [SerializeField] public Diode diode;
    [SerializeField] public JetpackVisualsController jetpackVisualsController;

#region OPSIVE SPECIFIC
    public FlyJetpack flyJetpackAbility;
#endregion OPSIVE SPECIFIC

    public const string HORIZONTAL_ANIM_ID = "HorizontalMovement";
    public const string FORWARD_ANIM_ID = "ForwardMovement";
    public const string HEIGHT_ANIM_ID = "Height";
    public const string FLYING_ANIM_ID = "Flying";

    /// <summary>
    /// The parameter hashes are computed once and shared, so the per-frame setters avoid string
    /// lookups.
    /// </summary>
    public static readonly int HorizontalMovementAnimId = Animator.StringToHash(HORIZONTAL_ANIM_ID);
    public static readonly int ForwardMovementAnimId = Animator.StringToHash(FORWARD_ANIM_ID);
    public static readonly int HeightAnimId = Animator.StringToHash(HEIGHT_ANIM_ID);
    public static readonly int FlyingAnimId = Animator.StringToHash(FLYING_ANIM_ID);
    public float thrusterAnimationTransitionSpeed = 1.0f;
    [SerializeField] public List<Animator> animators;

    /// <summary>
    /// Not serialized, so it is Vector3.one after each load until code changes it. In Ability mode,
    /// Update sends it to the trails.
    /// </summary>
    [NonSerialized] public Vector3 ThrusterAnimationSpeed = Vector3.one;
    public List<Animator> Animators => animators;
    
    public enum Mode
    {
        Ability,
        Static,
        Preview,
    }

    public Mode mode;

    public Coroutine foldOutWingsCoroutine;

#region DEFAULT
    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. The list then holds
    /// this object's own Animator, which is null if the object has none.
    /// </summary>
    public void Reset()
    {
        animators = new List<Animator>()
        {
            GetComponent<Animator>(),
        };
    }
#endregion DEFAULT

#region OPSIVE
    public void OnEnable()
    {
        if (flyJetpackAbility == null)
            enabled = false;
    }
    public void OnDisable()
    {
        // Trails are stopped on disable only in Ability mode, but the diode is switched off in
        // every mode.
        if (mode == Mode.Ability)
            jetpackVisualsController.StopTrails();
        
        if (diode)
            diode.SetActive(false);
    }
    
    public void Update()
    {
        if (flyJetpackAbility == null)
        {
            enabled = false;
            return;
        }

        switch (mode)
        {
            case Mode.Ability:
                // The thrust vector is (horizontal input, forward input, thrust up minus thrust
                // down); for example, up 1 and down 0 gives z = 1. AnimationUpdate already sends
                // this vector to the trails, and the next line then sends ThrusterAnimationSpeed,
                // so the trails are updated twice per frame.
                AnimationUpdate(new Vector3(flyJetpackAbility.InputHorizontal, flyJetpackAbility.InputVertical, flyJetpackAbility._thrustUp - flyJetpackAbility._thrustDown), flyJetpackAbility.IsDashActive);
                UpdateTrails(ThrusterAnimationSpeed);
                break;
            case Mode.Preview:
                jetpackVisualsController.StartTrails();
                break;
        }
    }
#endregion OPSIVE

    public void SetAsPreview()
    {
        // Stopping a running ramp first keeps two coroutines from writing Height at once.
        if (foldOutWingsCoroutine != null)
            StopCoroutine(foldOutWingsCoroutine);
        foldOutWingsCoroutine = StartCoroutine(FoldOutWingsCoroutine());
    }

    public IEnumerator FoldOutWingsCoroutine()
    {
        float startAnimTIme = Time.time;
        while (startAnimTIme + 2f > Time.time)
        {
            // t is the fraction of the two seconds that has elapsed, for example 0.5 after one
            // second. The loop ends before t reaches 1, so Height is set to exactly 1 afterwards.
            float t = (Time.time - startAnimTIme) / 2f;

            for (int i = 0; i < animators.Count; i++)
                animators[i].SetFloat(HeightAnimId, t);
            yield return null;
        }
        for (int i = 0; i < animators.Count; i++)
            animators[i].SetFloat(HeightAnimId, 1f);

        UpdateActivity(true);
    }
    
#region DEFAULT
    public void UpdateActivity(bool isActive)
    {
        if (diode)
        {
            diode.SetActive(isActive);
        }

        for(int i = 0; i < animators.Count; i++)
        {
            animators[i].SetBool(FlyingAnimId, isActive);
        }

        if (isActive)
            jetpackVisualsController.StartTrails();
        else
            jetpackVisualsController.StopTrails();
    }

    public void StopTrails()
    {
        jetpackVisualsController.StopTrails();
    }

    public void StartTrails()
    {
        jetpackVisualsController.StartTrails();
    }

    public void UpdateTrails(Vector3 thrust)
    {
        for (int i = 0; i < jetpackVisualsController.Trails.Count; i++)
            jetpackVisualsController.Trails[i].UpdateThrust(thrust);
    }

    public void UpdateDiode(bool active, bool dashActive)
    {
        if (!diode)
            return;

        // The diode is in its military state only while there is no thrust input, and it is
        // alerted while dashing.
        diode.SetMilitaryState(active == false);
        diode.SetActive(active);
        diode.SetAlerted(dashActive);
    }

    public void AnimationUpdate(Vector3 thrustInput, bool dashActive)
    {
        for (int i = 0; i < animators.Count; i++)
        {
            animators[i].SetFloat(HorizontalMovementAnimId, thrustInput.x);
            animators[i].SetFloat(ForwardMovementAnimId, thrustInput.y);
            animators[i].SetFloat(HeightAnimId, thrustInput.z);
        }

        UpdateTrails(thrustInput);
        // Any non-zero component of the input counts as active for the diode.
        UpdateDiode(thrustInput.magnitude > 0f, dashActive);
    }
#endregion DEFAULT
}
