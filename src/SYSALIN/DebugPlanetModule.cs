/*
 * Debug menu page that, on entering, takes a snapshot of every active PlanetLogic in the loaded
 * scenes. On each GUI pass it draws a scrollable list with one toggle per planet, bound to that
 * planet's dangerous field. Planets created after entering appear only when the page is entered
 * again; destroyed ones are dropped by Update and UpdateIntervaled, and OnExit empties the list.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Debug page listing the planets of the scene, each with its danger flag to switch.
    /// </summary>
    public class DebugPlanetModule : IDebug
    {
        public string MenuName => "Planet Module";

        public readonly List<PlanetLogic> Planets = new List<PlanetLogic>();
        public Vector2 _scrollPosition = Vector2.zero;

        public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput)
        {
            Planets.Clear();
            Planets.AddRange(UnityEngine.Object.FindObjectsOfType<PlanetLogic>());
        }

        public void OnExit()
        {
            Planets.Clear();
        }

        public void OnGUI()
        {
            _scrollPosition = GUILayout.BeginScrollView(_scrollPosition, GUILayout.ExpandHeight(true), GUILayout.ExpandWidth(true));
            foreach (PlanetLogic planet in Planets)
            {
                // Unity's overloaded null check also catches a planet destroyed since the last
                // cleanup, which is then skipped rather than read.
                if (planet == null)
                {
                    continue;
                }

                planet.dangerous = GUILayout.Toggle(planet.dangerous, $"{planet.name} dangerous");
            }

            GUILayout.EndScrollView();
        }

        public void Update()
        {
            Planets.RemoveAll(planet => planet == null);
        }

        public void UpdateIntervaled()
        {
            Planets.RemoveAll(planet => planet == null);
        }

        public bool EnabledInActiveScene(string activeSceneName)
        {
            return true;
        }
    }
}
