/*
 * Plays the death and revive screen for the local player's lifeform. OnEnable makes the cover
 * background opaque and attaches OnLifeformStateChanged to the local lifeform's fates. Because
 * that handler is not part of _listeners it survives OnDisable, so a later state change can
 * re-activate this GameObject. A death or revival picks a message and passes it to Run, which
 * fades the foreground and background in, chains two text printers and schedules the background
 * fade-out. DisableAllGO ends a sequence by cancelling pending fades, clearing both layers and
 * deactivating the object.
 */
using SYSALIN.Game;
using SYSALIN.Ship.Object;
using DG.Tweening;
using System;
using System.Runtime.CompilerServices;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SYSALIN.Network;
using SYSALIN.Game.Missions;

namespace SYSALIN.Client.Player.HUD
{
    public class HUD_BootSequence : MonoBehaviour
    {
        [SerializeField]
        public float fadeInTime;
        [SerializeField]
        public float fadeOutTime;
        [SerializeField]
        public float backgroundFadeDelay;

        [SerializeField]
        public DefaultableLocalizedString[] deathMessagesDefaultable;
        [SerializeField]
        public DefaultableLocalizedString[] faithMessagesDefaultable;
        [SerializeField]
        public UnityEvent OnAlive;
        [SerializeField]
        public UnityEvent OnDead;
        
        public readonly AutoUnsubscribeCollection _listeners = new();

        public bool _isFirstTime = true;
        
        [SerializeField]
        public HUD_TextPrinterEffect[] textEffect;

        [SerializeField]
        public CanvasGroup imageBackground;

        [SerializeField]
        public DG.Tweening.Ease imageBackgroundEase;

        [SerializeField]
        public CanvasGroup foregroundGraphics;

        [SerializeField]
        public HUD_TextPrintMessage objectiveDefaultMessage;
        [SerializeField]
        public HUD_TextPrintMessage reviveDefaultMessage;
        [SerializeField]
        public HUD_TextPrintMessage deathDefaultMessage;

        /// <summary>
        /// These are shared so that Run, the alive branch and DisableAllGO can kill a running fade
        /// before starting or ending another.
        /// </summary>
        public DG.Tweening.Tweener _foregroundGraphicTween;
        public DG.Tweening.Tweener _backgroundTween;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            _listeners.UnsubscribeAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            imageBackground.SetAlpha(1);
            
            var lifeform = BetterPlayerControl.LocalLifeform;
            // Subscribed here on every enable; any earlier subscription is removed first so only
            // one handler stays attached.
            lifeform._fates.OnLifeformStateChanged -= OnLifeformStateChanged;
            lifeform._fates.OnLifeformStateChanged += OnLifeformStateChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HideText()
        {
            this.textEffect
                .ForEach(row => row.gameObject.SetActive(false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableAllGO()
        {
            _listeners.UnsubscribeAll();
            // Cancels a HideCoverBackground scheduled by Run or by the alive branch, so it cannot
            // start a new fade after both layers have been zeroed.
            CancelInvoke(nameof(HideCoverBackground));
            _backgroundTween?.Kill();
            _foregroundGraphicTween?.Kill();
            imageBackground.SetAlpha(0);
            foregroundGraphics.SetAlpha(0);
            gameObject.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HideCoverBackground()
        {
            // The fade is skipped while the object is inactive in the hierarchy, for instance
            // after DisableAllGO has run.
            if(gameObject.activeInHierarchy)
                _backgroundTween = imageBackground.DOFade(0, fadeOutTime).SetEase(imageBackgroundEase);
        }    

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnBootSequenceComplete()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnLifeformStateChanged(ILifeform lifeform, LifeState state, DeathCause cause)
        {
            switch (state)
            {
                case LifeState.Dead:
                {
                    OnDead.Invoke();

                    SFX.PlayTerminalKBClick();

                    if (lifeform == BetterPlayerControl.LocalLifeform)
                    {
                        // In connected multiplayer the death screen is shown only when
                        // RollForReviveMsg returns true. Otherwise it is shown every time.
                        var msg = lifeform._fates.RollForReviveMsg() || NetworkOperations.IsConnectedAndMultiPlayer == false;
                        if (!msg)
                        {
                            // On a failed roll the handler returns before activating the object,
                            // so no message, printer update or fallback runs.
                            return;
                        }
                        gameObject.SetActive(true);
                        foreach (var printer in textEffect)
                        {
                            // Each printer is given the dying lifeform and its last killer before
                            // any message plays.
                            printer.Lifeforms.Dying = lifeform;
                            printer.Lifeforms.Killer = lifeform._fates.FatesOfLastKillerPlayer;
                        }
                        // The death message is preferred, then the revive message. With neither
                        // assigned, only OnBootSequenceComplete is scheduled, after twice
                        // fadeInTime (3 s for a fadeInTime of 1.5).
                        if (deathDefaultMessage)
                        {
                            Run(deathDefaultMessage);
                        }
                        else if (reviveDefaultMessage)
                        {
                            Run(reviveDefaultMessage);
                        }
                        else
                        {
                            Invoke(nameof(OnBootSequenceComplete), fadeInTime * 2f);
                        }
                    }
                    break;
                }
                case LifeState.Alive:
                case LifeState.Disabled:
                {
                    if (lifeform == BetterPlayerControl.LocalLifeform)
                    {
                        foreach (var t in textEffect)
                        {
                            t.Lifeforms.Dying = lifeform;
                            t.Lifeforms.Killer = lifeform._fates.FatesOfLastKillerPlayer;
                        }
                        var message = reviveDefaultMessage;

                        OnAlive.Invoke();
                        // The object stays active only when a revive message exists. Without one
                        // it is deactivated here, and the fallback below fades the foreground out.
                        this.gameObject.SetActive(message != null);
                        if (message)
                        {
                            Run(message);
                        }
                        else
                        {
                            // Fallback with no revive message: the foreground jumps to full alpha,
                            // then fades to zero with InExpo easing over a quarter of fadeOutTime
                            // (0.5 s for a fadeOutTime of 2), then calls DisableAllGO. Meanwhile
                            // the background fade-out is scheduled after backgroundFadeDelay.
                            _isFirstTime = false;
                            Invoke(nameof(HideCoverBackground), backgroundFadeDelay);
                            foregroundGraphics.SetAlpha(1);
                            _foregroundGraphicTween.Kill();
                            _foregroundGraphicTween = foregroundGraphics.DOFade(0, fadeOutTime / 4f).SetEase(Ease.InExpo)
                                .OnComplete(DisableAllGO);
                        }
                    }
                    break;
                }
            }


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HUD_TextPrintMessage GetScenarioBootMessageText()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Run(HUD_TextPrintMessage msg, Action callback = null, bool addDeathAndFaithMessage = false)
        {
            float delay = 0;
            // The death message is recognised by reference. Any other message, including the
            // revive message, takes the alive path.
            var isAlive = msg != deathDefaultMessage;
            this.gameObject.SetActive(true);

            // if the HUD is still tweening when triggering Run, kill tweens so HUD's Run may execute everything properly.
            _foregroundGraphicTween?.Kill();

            // Check wether player is dead or alive
            if (isAlive)
            {
                // Alive path: the foreground starts transparent and fades in over half of
                // fadeInTime. While a scenario is running the method returns right after this,
                // skipping the background, the printers and the cover fade-out.
                foregroundGraphics.SetAlpha(0);

                _foregroundGraphicTween?.Kill();
                _backgroundTween?.Kill();
                _foregroundGraphicTween = foregroundGraphics.DOFade(1, fadeInTime / 2).SetEase(Ease.InExpo);

                if (Scenario.CurrentScenario != null) return;
                _backgroundTween = imageBackground.DOFade(1, fadeInTime / 2).SetEase(Ease.InExpo);
            }
            else
            {
                // Dead path: the foreground is shown at once and any tooltip is hidden. With no
                // scenario running, the background then fades in over half of fadeInTime.
                foregroundGraphics.SetAlpha(1);
                ToolTipPopup.Instance.Hide();

                if (Scenario.CurrentScenario != null) return;
                _backgroundTween?.Kill();
                _backgroundTween = imageBackground.DOFade(1, fadeInTime / 2).SetEase(Ease.InExpo);
            }

            delay += fadeInTime;

            // Reset the text effect to ensure messages shows up properly
            foreach (var t in textEffect)
            {
                // Printers left finished by an earlier sequence are marked unfinished so they play
                // again.
                t.isFinished = false;
            }

            // Requires at least two printers. The first prints msg, its completion callback makes
            // the second print the objective message, and that one's completion calls
            // DisableAllGO.
            textEffect[0].Play(msg, () => textEffect[1].Play(objectiveDefaultMessage, DisableAllGO), addDeathAndFaithMessage);

            // Schedule hiding cover background AFTER a certain amount of time passed
            // Only schedule event IF message delay + fading time is bigger than interrupt delay
            if (backgroundFadeDelay > delay && !Scenario.CurrentScenario)
            {
                // The delay to compare is fadeInTime. Example: with fadeInTime 1 and
                // backgroundFadeDelay 3, the fade-out is scheduled 3 s later. With
                // backgroundFadeDelay 0.5, which is not above 1, the background starts fading out
                // at once.
                Invoke(nameof(HideCoverBackground), backgroundFadeDelay);
            }
            else if (Scenario.CurrentScenario == default)
            {
                HideCoverBackground();
            }
        }
    }
}
