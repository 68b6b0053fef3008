/*
 * Lights a row of diodes as a progress bar over a set duration. A coroutine feeds normalized time
 * to UpdateProgression; forward mode lights the row from the start, and backward mode lights its
 * tail. StartConstruction and StartDeconstruction set every diode and the direction without
 * running the bar.
 */
using Code.Utilities;
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    public partial class ProgressDiodes : MonoBehaviour
    {
        public Diode[] diodes;
        public float stages;
        public int lastStage;
        public bool progressForward;

        public void Awake()
        {
            stages = diodes.Length;
        }

        public void RunProgress(bool forward, float duration)
        {
            progressForward = forward;

            // Stops any running progress before starting the new one.
            StopAllCoroutines();
            StartCoroutine(DoProgress(duration));
        }

        public IEnumerator DoProgress(float duration)
        {
            float time = 0;

            while (time <= 1)
            {
                time += Time.deltaTime / duration;
                // Yields before each update, so the first update comes one frame later and the
                // last one receives a value slightly above 1.
                yield return null;

                UpdateProgression(time);
            }
        }

        public void UpdateProgression(float value)
        {
            // Example: with 4 diodes, a value of 0.3 gives Lerp 1.2 and ceil 2, so forward powers
            // indices 0 to 2 and backward powers 2 and 3. Lerp clamps the value, so anything above
            // 1 gives the full count.
            int stage = Mathf.CeilToInt(Mathf.Lerp(0, stages, value));

            // Diodes are refreshed only on a stage change; because lastStage starts at 0, a first
            // value of stage 0 changes nothing.
            if (stage != lastStage)
            {
                for (int i = 0; i < diodes.Length; i++)
                    diodes[i].SetPowerState(progressForward ? i <= stage : i >= stage);
            }

            lastStage = stage;
        }

        public void StartConstruction()
        {
            progressForward = false;

            for (int i = 0; i < diodes.Length; i++)
                diodes[i].SetPowerState(true);
        }

        public void StartDeconstruction()
        {
            progressForward = true;

            for (int i = 0; i < diodes.Length; i++)
                diodes[i].SetPowerState(false);
        }

        public void Stop()
        {
            StopAllCoroutines();
        }

        public void TurnOnAllDiodes()
        {
            for (int i = 0; i < diodes.Length; i++)
                diodes[i].SetPowerState(true);
        }
    }
}
