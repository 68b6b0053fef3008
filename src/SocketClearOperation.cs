/*
 * A state machine that clears a socket's carryable. RunProcess steps once per frame from a
 * pre-destroy wait, through network destruction with particles and sound, to a post-destroy wait,
 * and then ends at Idle. Optional callbacks fire before destruction, after the post wait and at
 * the end. OnOwnerChange can send an operation in the Destroy state to Idle, which ends the loop.
 */
using System.Collections;
using Gameplay.Carryables;
using ResourceAssets;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class SocketClearOperation
{
    public ICarryablesSocket carrier;
    /// <summary>
    /// Extra lifetime given to the destroy particles beyond postDestroyTime.
    /// </summary>
    public const float PostDestroyBufferTime = 0.5f;
    public enum ClearState
    {
        Idle,
        PreDestroyWait,
        Destroy,
        PostDestroyWait,
    }
    public ClearState CurrentState
    {
        get => currentState;
        set
        {
            currentState = value;
        }
    }
    /// <summary>
    /// Seconds accumulated in PreDestroyWait, compared against 2.2.
    /// </summary>
    public float preDestroyTimer;
    /// <summary>
    /// Seconds to wait after destruction; this value also sets the particle lifetime.
    /// </summary>
    public float postDestroyTime;
    public System.Action preClearCallback;
    public System.Action postClearCallback;
    public System.Action endCallback;

    public ClearState currentState;

    public IEnumerator RunProcess()
    {
        do
        {
            // Each pass first waits for the end of the frame; the loop ends after any pass that
            // leaves the state Idle, so an operation that starts Idle runs a single empty pass.
            yield return new WaitForEndOfFrame();
            
            switch (CurrentState)
            {
                case ClearState.Idle:
                    break;
                case ClearState.PreDestroyWait:
                    preDestroyTimer += UnityEngine.Time.deltaTime;

                    // The pre-destroy wait is fixed at 2.2 seconds of summed frame time, about 132
                    // frames at 60 fps, and does not depend on postDestroyTime.
                    if (preDestroyTimer >= 2.2f)
                    {
                        if (preClearCallback != null)
                            preClearCallback();

                        CurrentState = ClearState.Destroy;
                    }
                    break;
                case ClearState.Destroy:
                {
                    // With no socket, the state stays Destroy and this case repeats every frame.
                    if (carrier is null)
                        break;
                    carrier.OnObjectReleased();

                    if (carrier.Carryable is null)
                    {
                        UnityEngine.Debug.LogError("Carryable was null made it to destroy state?");
                        // continue jumps to the loop condition; with the state still Destroy, the
                        // next frame tries again and calls OnObjectReleased again.
                        continue;
                    }

                    // The carryable is looked up by its view id; if no view is found the state
                    // stays Destroy, a warning is logged and the step repeats next frame.
                    PhotonView viewRes = PhotonNetwork.GetPhotonView(carrier.Carryable.photonView.ViewID);
                    if (viewRes != null)
                    {
                        GameObject particles = CloneInstance.Instantiate(GameAssets.ObjectDestroyedParticles);
                        particles.transform.position = carrier.Carryable.transform.position;
                        var rotation = particles.transform.rotation;
                        // The particles are turned to face the main camera, so Camera.main must
                        // exist at this point.
                        rotation.SetLookRotation(Camera.main!.transform.position - particles.transform.position);
                        particles.transform.rotation = rotation;
                        var main = particles.GetComponent<ParticleSystem>().main;
                        // The particle lifetime covers the post-destroy wait plus the 0.5 s
                        // buffer, e.g. 2 s becomes 2.5 s.
                        main.startLifetime = postDestroyTime + PostDestroyBufferTime;
                        PhotonNetwork.Destroy(viewRes.gameObject);
                        CurrentState = ClearState.PostDestroyWait;
                    
                        AudioSystem.PlayOneShot(GameAssets.CarryableDestroySFX, particles.transform.position);
                    }
                    else
                        UnityEngine.Debug.LogWarning("Carryable was not deleted on server");
                }
                    break;
                case ClearState.PostDestroyWait:
                    // The whole post-destroy time is waited in one yield; then the state becomes
                    // Idle, so the loop ends after this pass.
                    yield return new WaitForSeconds(postDestroyTime);

                    if (postClearCallback != null)
                        postClearCallback();

                    CurrentState = ClearState.Idle;
                    endCallback?.Invoke();
                    break;
            }
        }
        while (CurrentState != ClearState.Idle);
    }

    public void OnOwnerChange(Player newOwner)
    {
        // A null owner changes nothing.
        if (newOwner == null)
        {
            return;
        }
        // The clear is dropped only when the session host's local player becomes owner during
        // Destroy: the state goes to Idle and the carryable's interaction is declared false.
        if (CurrentState == ClearState.Destroy &&
            newOwner == ClientSideSimulation.SessionHost.LocalPlayer)
        {
            CurrentState = ClearState.Idle;
            carrier.Carryable.Manipulation.DeclareInteraction(false);
        }
    }
}
