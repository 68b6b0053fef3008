/*
 * Points at a change-responsive bool through a member reference; Invert picks between the labelled
 * modes "set when false" and "set when true".
 */
using System;
using Code.Utilities.Attributes;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    [Serializable]
    public class ObservedBool
    {
        public MemberReference<ChangeResponsiveBool> BoolReference;
        [BoolToggleButtons("Set when False", "Set when True")]
        public bool Invert;
    }
}
