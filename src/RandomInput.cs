/*
 * Starts one coroutine on Start that waits 5 to 15 seconds and then calls itself again with a new
 * random direction, rotation and duration. It repeats for as long as the object keeps running
 * coroutines.
 */
using Gameplay.Ship;
using System.Collections;
using UnityEngine;

public class RandomInput : MonoBehaviour
{
	public ShipEngine engine;

    public void Start()
    {
        // Random.Range(-1f, 2f) gives components from -1 to 2, so rotations fall between -45 and
        // 90.
        StartCoroutine(FlyInDirection(
            new Vector3(
                Random.Range(-1f, 2f),
                Random.Range(-1f, 2f),
                Random.Range(-1f, 2f)),
            new Vector3(
                Random.Range(-1f, 2f) * 45f,
                Random.Range(-1f, 2f) * 45f,
                Random.Range(-1f, 2f) * 45f),
            10f));
    }

    public IEnumerator FlyInDirection(Vector3 dir, Vector3 rot, float time)
    {
        yield return new WaitForSeconds(Random.Range(5f, 15f));

        yield return FlyInDirection(
            new Vector3(
                Random.Range(-1f, 2f),
                Random.Range(-1f, 2f),
                Random.Range(-1f, 2f)),
            new Vector3(
                Random.Range(-1f, 2f) * 45f,
                Random.Range(-1f, 2f) * 45f,
                Random.Range(-1f, 2f) * 45f),
            Random.Range(10, 15));
    }
}
