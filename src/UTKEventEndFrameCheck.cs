/*
 * Each LateUpdate asks UTKSceneEventRegister to check its end-of-frame events.
 */
using UnityEngine;

public class UTKEventEndFrameCheck : MonoBehaviour
{
    public void LateUpdate()
    {
        UTKSceneEventRegister.CheckEndFrameEvents();
    }
}
