/*
 * Switches a set of child GameObjects active or inactive from an observed flag, with separate
 * inspector states for on, off and blocked. On Awake the base resolves its references first, then
 * the target list is rebuilt from the direct children. The base Start then applies the current
 * value.
 */
using System;
using System.Collections.Generic;
using Code.Utilities.Attributes;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    [Serializable]
    public class ChangeObservingObjectEnabler : ChangeObservingObject
    {
        [SerializeField] [BoolToggleButtons("Enabled", "Disabled")]
        public bool onState = true;
        [SerializeField] [BoolToggleButtons("Enabled", "Disabled")]
        public bool offState = false;
        [SerializeField] [BoolToggleButtons("Enabled", "Disabled")]
        public bool unavailableState = false;
        [SerializeField] public List<GameObject> targetGameObjects;

        public override void Awake()
        {
            base.Awake();
            InitializeTargetGameObjects();
        }

        public void InitializeTargetGameObjects()
        {
            // Replaces any list set in the inspector. Only direct children are collected, not
            // deeper descendants, and a childless object gets an empty list, so UpdateState then
            // does nothing.
            targetGameObjects = new List<GameObject>();
            for (int i = 0; i < transform.childCount; i++)
            {
                targetGameObjects.Add(transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// For example, with the defaults (onState true, offState false), b true enables every
        /// child, while b false or a blocked state disables them all.
        /// </summary>
        public override void UpdateState(bool b)
        {
            if (!isBlocked)
            {
                if (b == true)
                {
                    foreach (GameObject go in targetGameObjects)
                    {
                        go.SetActive(onState);
                    }
                }
                else
                {
                    foreach (GameObject go in targetGameObjects)
                    {
                        go.SetActive(offState);
                    }
                }
            }
            else
            {
                foreach (GameObject go in targetGameObjects)
                {
                    go.SetActive(unavailableState);
                }
            }
        }

        public override string ToString()
        {
            return $"{base.ToString()}, OnState = {onState}, offState = {offState}, unavailableState = {unavailableState}";
        }
    }
}
