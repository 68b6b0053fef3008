/*
 * Each enable schedules Toggle after time seconds, setting the component's enabled to setEnableTo.
 * Repeated enables queue repeated calls.
 */
using UnityEngine;

public class ToggleComponentAfterTime : MonoBehaviour
{
    [SerializeField] public MonoBehaviour component;
    [SerializeField] public float time;
    [SerializeField] public bool setEnableTo;

    public void OnEnable()
    {
        Invoke(nameof(Toggle), time);
    }

    public void Toggle()
    {
        component.enabled = setEnableTo;
    }
}
