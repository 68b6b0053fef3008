/*
 * Interaction kinds; None comes first, so it is the default value.
 */
using UnityEngine;

public enum CrypticInteractionType
{
    None,
    Repair,
    Hack
}
