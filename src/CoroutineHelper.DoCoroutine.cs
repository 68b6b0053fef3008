using System.Collections;
using UnityEngine;

/// <summary>
/// CoroutineHelper running a routine on a given runner (the helper itself when none is given).
/// </summary>
public partial class CoroutineHelper
{
    public static Coroutine DoCoroutine(MonoBehaviour runner, IEnumerator routine)
    {
        return (runner != null ? runner : Current).StartCoroutine(routine);
    }
}
