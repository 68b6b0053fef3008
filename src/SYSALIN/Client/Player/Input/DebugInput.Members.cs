using System.Collections;
using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Client.Player.Input
{
    public static partial class DebugInput
    {
        /// <summary>
        /// The local player's reference, as the commands name it (<c>Player.PlayerRef</c>).
        /// </summary>
        public static class Player
        {
            public static SYSALIN.Client.Player.PlayerRef PlayerRef => SYSALIN.Client.Player.PlayerRef.Local;
        }

        /// <summary>
        /// System.Math for the commands: inside SYSALIN, <c>Math</c> names the SYSALIN.Math namespace.
        /// </summary>
        public static class Math
        {
            public static double Min(double a, double b) => System.Math.Min(a, b);
        }

        /// <summary>
        /// The sector connection that the spawn and destroy commands act on (the space manager's
        /// default sector).
        /// </summary>
        public static SectorConnection connection => SectorConnection.Current;

        /// <summary>
        /// Spawnable objects by name: those registered with the sector connection, then the
        /// clone-star objects of the loaded asset containers.
        /// </summary>
        public static Dictionary<string, AbstractCloneStarObject> connectedObjects
        {
            get
            {
                var objects = SectorConnection.Current.ConnectedObjects;
                foreach (var def in AssetStore.All<CloneStarObjectDef>())
                {
                    if (def.Asset != null && !objects.ContainsKey(def.Asset.name))
                    {
                        objects.Add(def.Asset.name, def.Asset);
                    }
                }
                return objects;
            }
        }

        /// <summary>
        /// Module socket holders that upgrade_closest_module rebuilds by name.
        /// </summary>
        public static readonly string[] holderArray = { "weaponssocket", "Engine", "Shield", "Helm" };

        /// <summary>
        /// Set by engine_input: while on, the ship's engines take <see cref="hackThrust"/> and
        /// <see cref="hackTorque"/> instead of the pilot's input.
        /// </summary>
        public static bool enableInputHack;
        public static Vector3 hackThrust;
        public static Vector3 hackTorque;

        /// <summary>
        /// Label that insert_mod sets to the inserted mod's name.
        /// </summary>
        public static TranslationLabel translationLabel = new TranslationLabel();

        /// <summary>
        /// The asset name of the weapon mod of this type ("Scope" gives "Mod_Scope"); the inverse
        /// of AssetPaths.SplitClassNameFromType.
        /// </summary>
        public static string OptionModForType(string modType) => "Mod_" + modType;

        /// <summary>
        /// Readies every defect system for fixing: defect_fix_all sets each system's timer after it.
        /// </summary>
        public static void defectGo()
        {
            foreach (var s in PlanetSystem.Instance.defectShipSystems)
            {
                s.GetTimer();
            }
        }

        /// <summary>
        /// After a win's reward, waits a moment and lets the local player receive an item again.
        /// </summary>
        public static IEnumerator Waiting()
        {
            yield return new WaitForSeconds(5f);
            SYSALIN.Client.Player.PlayerRef.Local.itemReceived = false;
        }
    }

    /// <summary>
    /// A label whose key a command sets.
    /// </summary>
    public class TranslationLabel
    {
        public string LabelName;
    }
}
