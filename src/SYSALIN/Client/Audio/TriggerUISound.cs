/*
 * Receives pointer enter and pointer down events on a UI object, and reports whether the
 * Selectable on the same GameObject, if there is one, currently accepts input.
 */
using FMODUnity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SYSALIN.Client.UI;

namespace SYSALIN.Client.Audio
{
    public class TriggerUISound : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler
    {
        public Selectable _selectable;

        public void Awake()
        {
            // Leaves _selectable null when the GameObject has no Selectable.
            TryGetComponent<Selectable>(out _selectable);
        }

        public void OnDestroy()
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {

        }

        public void OnPointerEnter(PointerEventData eventData)
        {

        }

        public void OnKeyValueChanged(string _) {}

        /// <summary>
        /// True when no Selectable was found; otherwise true only when it is active, enabled and
        /// interactable.
        /// </summary>
        public bool IsInteractive => _selectable == null || (_selectable.isActiveAndEnabled && _selectable.interactable);
    }
}
