/*
 * Base for control screens drawn on an in-world canvas. Awake caches the Canvas on the same
 * GameObject, keeping any inspector value and logging when none is found. Start is a virtual hook
 * that subclasses extend through base.Start().
 */
using SYSALIN.Client.Ship.Modules;
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using DG.Tweening;
using System.Runtime.CompilerServices;
using ResourceAssets;
using UnityEngine.AddressableAssets;
using UnityEngine.Events;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Analytics;
using FMODUnity;
using FMOD.Studio;

namespace SYSALIN.Client.Player.HUD
{
    public abstract class AbstractInWorldControlScreen : AbstractControlScreen
    {
        public Canvas canvas;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Awake()
        {
            if (TryGetComponent(out Canvas _canvas))
            {
                canvas = _canvas;
            }
            else
            {
                this.LogMessage("AbstractInWorldControlScreen: did not find a canvas!");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Start()
        {
        }
    }
}
