using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Common base for movement actions, holding the movement controller and the transform being
    /// moved.
    /// </summary>
    [Serializable]
    public abstract class ActBaseMove : BaseAction
    {
        public MovementController MC;
        public Transform          Transform;
    }
}
