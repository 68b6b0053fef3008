/*
 * Abstract base for objectives that are met once every lever in _levers is toggled. Run registers
 * OnLeverChanged on each lever, and every lever change reruns CheckCompletionState. That check
 * resets a met state that no longer holds and evaluates whenever all levers are pulled. OnDestroy
 * removes the same callback. AddLever can fill the list before Run.
 */
using System.Collections.Generic;
using UnityEngine;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using Code.Utilities.Attributes;
using Opsive.UltimateCharacterController.Utility;
using UnityEngine.Assertions;

namespace SYSALIN.Game.Missions
{
    public abstract class PullLevers : MissionBehaviour
    {
        public List<Lever> _levers;

        #region MissionBehaviour

        public override void Run()
        {
            // Precondition: _levers must already be set, from the inspector or through AddLever.
            Assert.IsNotNull(_levers);

            foreach (Lever l in _levers)
            {
                l.RegisterCb(OnLeverChanged);
            }
        }

        /// <summary>
        /// Creates the list on first use and skips duplicates, so Run never registers the same
        /// lever twice.
        /// </summary>
        public void AddLever(Lever lever)
        {
            if (_levers == null)
            {
                _levers = new List<Lever>();
            }

            if (!_levers.Contains(lever))
            {
                _levers.Add(lever);
            }
        }

        /// <summary>
        /// The float argument is ignored. Each lever's state is read again through IsToggled.
        /// </summary>
        public void OnLeverChanged(float f)
        {
            CheckCompletionState();
        }

        public override void CheckCompletionState()
        {
            bool isCurrentStateFulfilled = AreAllLeversPulled();

            if (IsMet && !isCurrentStateFulfilled)
            {
                Reset();
            }

            if (isCurrentStateFulfilled)
            {
                Evaluate();
            }
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach (Lever lever in _levers)
            {
                yield return lever.transform;
            }
        }

        #endregion

        #region MonoBehaviour

        /// <summary>
        /// Unregisters the callbacks before the base teardown, so destroyed behaviours no longer
        /// receive lever changes.
        /// </summary>
        public override void OnDestroy()
        {
            foreach (Lever lever in _levers)
            {
                lever.UnregisterCb(OnLeverChanged);
            }

            base.OnDestroy();
        }

        #endregion

        #region Methods

        /// <summary>
        /// An empty list returns true, so an objective with no levers counts as met on its first
        /// check.
        /// </summary>
        public bool AreAllLeversPulled()
        {
            // If ANY lever is not pulled, this will exit early also
            foreach (Lever lever in _levers)
            {
                if (!IsLeverPulled(lever))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Static

        /// <summary>
        /// A lever counts as pulled exactly when IsToggled is true.
        /// </summary>
        public static bool IsLeverPulled(Lever lever)
        {
            return lever.IsToggled;
        }

        #endregion
    }
}
