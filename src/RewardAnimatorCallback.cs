/*
 * A MonoBehaviour whose Start and Update bodies are empty, so it does nothing.
 */
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

public class RewardAnimatorCallback : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }
}
