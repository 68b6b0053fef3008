using System;
using UnityEngine;

public abstract partial class CrypticCore
{
    /// <summary>
    /// Whether the puzzle may be played now; a fail while it is disabled asks for nothing.
    /// </summary>
    [NonSerialized]
    public bool Enabled = true;

    /// <summary>
    /// The range that grades a success: a longest run of correct inputs at minFailureTime or
    /// below is the lowest grade, at maxFailureTime or above the highest.
    /// </summary>
    [SerializeField] public float minFailureTime;
    [SerializeField] public float maxFailureTime;

    /// <summary>
    /// The longest run of correct inputs in the current attempt.
    /// </summary>
    [NonSerialized]
    public int LongestSuccessiveCorrects;

    /// <summary>
    /// Starts a fresh attempt: not completed, no run of correct inputs.
    /// </summary>
    public void Reset()
    {
        _completionSuccess = false;
        LongestSuccessiveCorrects = 0;
        SuccessiveCorrects = 0;
    }

    /// <summary>
    /// The run of correct inputs going on now; a fail breaks it.
    /// </summary>
    [NonSerialized]
    public int SuccessiveCorrects;

    /// <summary>
    /// Counts a correct input into the current run, and the run into the longest.
    /// </summary>
    public void CountCorrectInput()
    {
        SuccessiveCorrects++;
        LongestSuccessiveCorrects = Math.Max(LongestSuccessiveCorrects, SuccessiveCorrects);
    }
}
