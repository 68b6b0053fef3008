/*
 * Keeps exactly one child active at a time and steps to the next child every cycleTime seconds,
 * wrapping at the end. The first Update only shows the child at the current index. Later steps
 * advance the index, or with toggleOnce advance just once away from index 0.
 */
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Script to cycle through all GameObjects that are childeren to this GameObject
/// letting them render for a specified amount of time
/// </summary>
public class CycleThroughChildrenOverTime : MonoBehaviour
{
    [SerializeField][FormerlySerializedAs("_cycleTime")] public float cycleTime;
    [SerializeField] public float startDelay;
    [SerializeField] public float randomStartDelay;
    [SerializeField] public bool toggleOnce;
    [SerializeField] public bool restartOnEnable = false;

    public int index;
    public float timer = 0.0f;
    public bool firstTime = true;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Awake()
    {
        if (startDelay > 0.0f || randomStartDelay > 0.0f)
        {
            var rs = Random.Range(0, randomStartDelay);
            // Pre-loads the timer with startDelay plus a random amount up to randomStartDelay,
            // offsetting when the cycles fall.
            timer = startDelay + rs;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        if (restartOnEnable)
        {
            // Only the index is reset; the current child stays visible until the next cycle, which
            // then moves on to index 1.
            index = 0;
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateAndSetChildren()
    {
        for (var ctr = 0; ctr < transform.childCount; ctr++)
        {
            var child = transform.GetChild(ctr);
            // Activates only the child at index; if index is out of range, every child is hidden.
            child.gameObject.SetActive(index == ctr);
        }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Update()
    {
        timer += Time.deltaTime;
        // A cycleTime of 0 or less switches on every frame.
        if (firstTime || cycleTime <= 0.0f || timer >= cycleTime)
        {
            if (!firstTime)
            {
                timer = 0.0f;
            }

            if (firstTime)
            {
                firstTime = false;
                UpdateAndSetChildren();
            }
            else if (index == 0 || !toggleOnce)
            {
                // With three children, index 2 wraps to 0; with no children the index stays 0.
                index = transform.childCount > 0 ? (index + 1) % transform.childCount : 0;
                UpdateAndSetChildren();
            }
        }
    }
}
