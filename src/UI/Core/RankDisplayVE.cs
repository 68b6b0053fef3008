/*
 * Shows a rank badge built from layered child elements whose look comes from USS classes, with an
 * optional shrink-and-grow animation and FMOD sounds. SetupContainers builds glow (which holds
 * tier), ornament, front and vertical. Show swaps the root's "rank-N" class, restarts the tier's
 * idle class, and calls Set. Set toggles the max-rank styling and whether vertical is in the
 * hierarchy. When animating, Show starts four sounds, shrinks the children, runs Set again and
 * grows them back. The Rank property and the UXML traits both call Show without animation.
 */
using Opsive.Shared.Audio;
using System;
using KernelTimes = System.Kernel.Times;
using UnityEngine;
using UnityEngine.UIElements;
using static UI.Core.Audio.UIAudioEventRef;
using FMODUnity;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using FMOD;
using Debug = UnityEngine.Debug;
using Symbol = Kernel.Collections.Symbol;
using DG.Tweening;

namespace UI.Core
{
    public partial class RankDisplayVE : StateVE
    {
        public const string RANK_PART = "rank-part";
        public const string RANK_FRONT_STYLE = "rank-front";
        public const string RANK_ORNAMENT_STYLE = "rank-ornament";
        public const string RANK_GLOW_STYLE = "rank-glow";
        public const string RANK_VERTICAL_STYLE = "rank-vertical";
        public const string RANK_TIER_STYLE = "rank-tier";
        public const string RANK_BACKGLOW_STYLE = "rank-backglow";

        public const string RANK_TIER_COLORED = "rank-tier-colored";
        public const string ANIM_STATE = "rank-anim";

        public const string AUDIO_RANK = "event:/SFX/UI/UI_Medal_Rank";
        public const string AUDIO_TIER = "event:/SFX/UI/UI_Medal_Tier1";
        public const string AUDIO_VERTICAL = "event:/SFX/UI/UI_Medal_Tier_2";
        public const string AUDIO_ORNAMENTAL = "event:/SFX/UI/UI_Medal_Tier_3";
        /// <summary>
        /// This stays -1 until the first assignment; Show clamps it, so -1 acts as rank 0 when the
        /// old class is removed.
        /// </summary>
        public int currentRank = -1;
        public VisualElement ornament;
        public VisualElement glow;
        public VisualElement front;
        public VisualElement vertical;
        public VisualElement tier;

        public int Rank {
            get {
                return currentRank;
            }

            set {
                // Show runs before currentRank is updated because it reads currentRank as the rank
                // to move away from.
                if (currentRank != value) {
                    Show(value, false);
                    currentRank = value;
                }
            }
        }

        public void SetupContainers()
        {

            glow = new VisualElement();
            glow.AddToClassList(RANK_GLOW_STYLE);

            tier = new VisualElement();
            tier.AddToClassList(RANK_TIER_STYLE);

            tier.AddToClassList(RANK_BACKGLOW_STYLE);
            glow.Add(tier);

            front = new VisualElement();
            front.AddToClassList(RANK_FRONT_STYLE);

            vertical = new VisualElement();
            vertical.AddToClassList(RANK_VERTICAL_STYLE);

            ornament = new VisualElement();
            ornament.AddToClassList(RANK_ORNAMENT_STYLE);
            ornament.AddToClassList(RANK_PART);

            Add(glow);
            Add(ornament);
            Add(front);
            Add(vertical);

        }

        public RankDisplayVE()
        {
            SetupContainers();
        }

        public void Show(int rank, bool isMaxRank, bool animate = false, KernelTimes t = default)
        {
            style.visibility = Visibility.Visible;

            IdleAnim();
            // With currentRank 7 and rank 2, from is 5 and to is 2, so "rank-2" is added and
            // "rank-5" removed. Show never writes currentRank itself, so only the Rank setter
            // advances it.
            var from = Mathf.Clamp(currentRank, 0, 5);
            var to = Mathf.Clamp(rank, 0, 5);
            UnityEngine.Profiling.Profiler.BeginSample("color 1");
            // The new class is added before the old one is removed; when from equals to, the old
            // class is kept.
            AddToClassList("rank-" + to.ToString());
            UnityEngine.Profiling.Profiler.EndSample();
            // Max-rank styling is applied at once, and again inside the AnimateOut callback before
            // the grow animation.
            Set(isMaxRank);
           

            if (animate)
            {
                Audio(t);
                UnityEngine.Profiling.Profiler.BeginSample("color 2");
                if (from != to) RemoveFromClassList("rank-" + from.ToString());
                UnityEngine.Profiling.Profiler.EndSample();
                  // The children shrink first, and the callback then restyles them and grows them
                  // back.
                  AnimateOut(() =>
                {
                    UnityEngine.Profiling.Profiler.BeginSample("color 6");
                    
                    UnityEngine.Profiling.Profiler.EndSample();
                    Set(isMaxRank);
                    AnimateIn(null, isMaxRank);              
                });
            }
            else {
                if (from != to) RemoveFromClassList("rank-" + from.ToString());
            }
           
        }

        public void Audio(KernelTimes t)
        {

            // Four FMOD event instances are placed at t.TemporalPosition and started. Each is
            // released right away, which lets FMOD free it once it stops playing.
            new Dispatch().Parallel((x) =>
            {
                var _f = RuntimeManager.CreateInstance(AUDIO_RANK);
                _f.set3DAttributes(RuntimeUtils.To3DAttributes(t.TemporalPosition));
                _f.start();
                _f.release();
            }
            , (x) =>
            {
                var _f = RuntimeManager.CreateInstance(AUDIO_TIER);
                _f.set3DAttributes(RuntimeUtils.To3DAttributes(t.TemporalPosition));
                _f.start();
                _f.release();
            },
            (x) =>
            {
                var _f = RuntimeManager.CreateInstance(AUDIO_VERTICAL);
                _f.set3DAttributes(RuntimeUtils.To3DAttributes(t.TemporalPosition));
                _f.start();
                _f.release();
            },

            (x) =>
            {
                var _f = RuntimeManager.CreateInstance(AUDIO_ORNAMENTAL);
                _f.set3DAttributes(RuntimeUtils.To3DAttributes(t.TemporalPosition));
                _f.start();
                _f.release();
            });

        }

        public void Set(bool isMaxRank)
        {
            if (isMaxRank)
            {
                // Add on an element that is already a child moves it to the last position.
                // Vertical therefore ends up drawn above its siblings.
                Add(vertical);
                tier.AddToClassList(RANK_TIER_COLORED);
                glow.RemoveFromClassList(RANK_BACKGLOW_STYLE);
                
            }
            else
            {
                // Outside max rank, vertical is detached completely rather than hidden.
                vertical.RemoveFromHierarchy();
                tier.RemoveFromClassList(RANK_TIER_COLORED);
                glow.AddToClassList(RANK_BACKGLOW_STYLE);
            }
        }

        public void AnimateOut(System.Action OnFinished)
        {

            
            foreach (var kid in Children())
            {
                // Vertical is never shrunk.
                if (kid == vertical)
                { 
                    continue;
                }

                DOTween.Kill(kid.GetInstanceID());

                // Each child shrinks to scale 0.1 over 0.25 s with an OutCubic ease.
                DOTween.To(() => kid.style.scale.value.value, (x) => kid.style.scale = new UnityEngine.UIElements.Scale(x), new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.OutCubic);
            }

            // The finish callback is timed on its own with the same 0.25 s as the tweens. It fires
            // even when no child was tweened.
            DOVirtual.DelayedCall(0.25f, () =>
            {               
                OnFinished?.Invoke();
            });
        }

        public void AnimateIn(System.Action OnFinished, bool isMaxRank)
        {          
             
            foreach (var kid in Children())
            {
                // Vertical grows only at max rank, which is when Set has put it back in the
                // hierarchy.
                if (kid == vertical && !isMaxRank)
                {
                    continue;
                }

                DOTween.Kill(kid.GetInstanceID());

                // The scale jumps to 0.35 first, so the grow runs from 0.35 to 1 over 0.55 s
                // rather than from the 0.1 that AnimateOut left.
                kid.style.scale = new Scale(new Vector3(0.35f, 0.35f, 0.35f));
                DOTween.To(() => kid.style.scale.value.value, (x) => kid.style.scale = new Scale(x), new Vector3(1f, 1f, 1f), 0.55f).SetEase(Ease.OutBack);

            }
           
        }

        /// <summary>
        /// The class is removed and then re-added 0.01 s later. The gap lets the style change
        /// register, so the animation tied to the class starts over.
        /// </summary>
        public void IdleAnim() =>
            new Dispatch().Call(x =>
            {
                tier.RemoveFromClassList("rank-anim");
            }).Call(x =>
            {
                tier.AddToClassList("rank-anim");
            }, delayBy: 0.01f);

        /// <summary>
        /// Dims the badge to 25% opacity and restores it after 0.1 s.
        /// </summary>
        public void Blink() =>
            new Dispatch().Call(x =>
            {
                style.opacity = 0.25f;
            }).Call(x =>
            {
                style.opacity = 1f;
            }, delayBy: 0.1f);

        public new class Traits : UxmlTraits
        {
            public UxmlIntAttributeDescription rank;
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                // The rank comes from the element's current Rank, not from a UXML attribute.
                var r = (ve as RankDisplayVE)?.Rank;
                // This requires UICore.Instance and the player's inventory to exist when the UXML
                // is built. The equipment's CustomData JSON is parsed on every Init.
                var max = UnityEngine.JsonUtility.FromJson<EquipmentInventory>(UICore.Instance.Player.PlayerBackpackInventory.GloabalItemOf<Equipment>().CustomData).GetEquipped().GetMaxRank();
                // The badge counts as max rank only when its rank equals the equipped item's max
                // rank.
                var isMaxRank = r != null ? r == max : false;

                (ve as RankDisplayVE).Show(r ?? 0, isMaxRank, false);


            }
        }
    }
}
