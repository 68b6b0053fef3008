/*
 * Spins a shield generator part about a fixed axis, speeding up when the module turns on and
 * slowing when it turns off. changeOverTime ramps from 0 to 1 over one second and blends
 * acceleration against deceleration. Speed stays clamped between minSpeed and maxSpeed.
 */
using SYSALIN.Ship.Modules;
using UnityEngine;

public class ShieldGeneratorAnimator : MonoBehaviour
{
    [SerializeField]
    public float deacceleration;

    [SerializeField]
    public float acceleration;

    [SerializeField]
    public float minSpeed;

    [SerializeField]
    public float maxSpeed;

    [SerializeField]
    public Vector3 direction;

    public Transform trans;

    public float currentSpeed;
    public float changeOverTime;
    private bool turnedOn = true;

    public void Start()
    {
        trans = transform;
    }

    public void Update()
    {
        // changeOverTime blends deceleration into acceleration (reversed while off): with acceleration 5, deceleration
        // 3 and a blend of 0.5, speed changes by 2.5 − 1.5 = +1 per frame.
        float blend = turnedOn ? changeOverTime : 1f - changeOverTime;
        float calculatedSpeed = (acceleration * blend) - (deacceleration * (1f - blend));
        currentSpeed += calculatedSpeed;
        currentSpeed = Mathf.Clamp(currentSpeed, minSpeed, maxSpeed);

        changeOverTime = Mathf.Clamp01(changeOverTime + Time.deltaTime);

        trans.Rotate(direction, currentSpeed * Time.deltaTime);
    }

    public void SetIsOn(CellModule m, ModuleState newState) => SetIsOn(newState == ModuleState.On);

    public void SetIsOn(bool isOn)
    {
        if (isOn)
            TurnOn();
        else
            TurnOff();
    }

    public void TurnOn()
    {
        turnedOn = true;
        // Reflecting the blend keeps the mix continuous when switching. For example, turning off
        // at 0.3 gives 0.7, so the off blend 1 − 0.7 = 0.3 starts where the on blend was.
        changeOverTime = Mathf.Clamp01(1f - changeOverTime);
    }

    public void TurnOff()
    {
        turnedOn = false;
        changeOverTime = Mathf.Clamp01(1f - changeOverTime);
    }
}
