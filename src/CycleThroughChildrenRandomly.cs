using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Script to cycle through all GameObjects that are childeren to this GameObject
/// letting them render for a specified amount of time
/// </summary>
public class CycleThroughChildrenRandomly : MonoBehaviour
{
    [SerializeField] public float cycleTime;
    [SerializeField] public float randomTime;

    public int index;
    public float timer = 0.0f;
    public List<GameObject> _candidates;
    public GameObject _lastCandidate;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
        // Children are captured once at Start and all start hidden. Children added later are
        // ignored.
        _candidates = new List<GameObject>();
        
        for (var ctr = 0; ctr < transform.childCount; ctr++)
        {
            var child = transform.GetChild(ctr);
            child.gameObject.SetActive(false);

            _candidates.Add(child.gameObject);
        }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Update()
    {
        timer += Time.deltaTime;

        // A cycleTime of zero or less switches every frame.
        if (cycleTime <= 0.0f || timer >= cycleTime)
        {
            var realCycleTime = cycleTime + Random.Range(0, randomTime);

            timer = cycleTime - realCycleTime;

            // If there are more than 1 candidats the index needs to be chosen otherwise the first one will do
            if (_candidates.Count > 1)
            {
                index = Random.Range(0, _candidates.Count);

                // Landing on the last shown child bumps to the next, so no child is shown twice in
                // a row.
                if (_candidates[index] == _lastCandidate)
                {
                    index = (index + 1) % _candidates.Count;
                }

                if (_lastCandidate != null)
                {
                    // The previous child is only hidden in the multi-child branch.
                    _lastCandidate.SetActive(false);
                }
            }
            else
            {
                // A single child simply stays shown. With no children, _candidates[0] throws.
                index = 0;
            }

            _lastCandidate = _candidates[index];
            _lastCandidate.SetActive(true);
        }
    }
}
