using UnityEngine;

/// <summary>
/// Marks a carryable as a datalog: a recorded log the crew can collect and read.
/// </summary>
public class Datalog : MonoBehaviour
{
}
