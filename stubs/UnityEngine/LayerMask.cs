// Stand-in for the Unity engine (UnityEngine.LayerMask): layer masks over a layer table. The project's layer settings are not here: the built-in layers are known, and a name first asked for gets the next free layer (8 to 31).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A bit mask of layers.</summary>
    [Serializable]
    public struct LayerMask
    {
        private static readonly string[] s_Names = new string[32];

        [SerializeField]
        private int m_Mask;

        static LayerMask()
        {
            ResetLayers();
        }

        /// <summary>The built-in layers only.</summary>
        public static void ResetLayers()
        {
            Array.Clear(s_Names, 0, s_Names.Length);
            s_Names[0] = "Default";
            s_Names[1] = "TransparentFX";
            s_Names[2] = "Ignore Raycast";
            s_Names[4] = "Water";
            s_Names[5] = "UI";
        }

        /// <summary>Names a layer (the project's settings would).</summary>
        public static void SetLayerName(int layer, string layerName)
        {
            s_Names[layer] = layerName;
        }

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? s_Names[layer] ?? string.Empty : string.Empty;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            for (int i = 0; i < 32; i++)
            {
                if (s_Names[i] == layerName)
                {
                    return i;
                }
            }
            // Layers 3, 6 and 7 are never handed out; once 8 to 31 are all named, a new name gets
            // -1.
            for (int i = 8; i < 32; i++)
            {
                if (s_Names[i] == null)
                {
                    s_Names[i] = layerName;
                    return i;
                }
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null)
            {
                throw new ArgumentNullException(nameof(layerNames));
            }
            int mask = 0;
            foreach (string n in layerNames)
            {
                // An unknown name is counted, unlike Unity, which leaves it out: on a fresh table
                // GetMask("Enemy") gives 1 << 8 = 256, not 0.
                int layer = NameToLayer(n);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }

        public override string ToString()
        {
            return m_Mask.ToString();
        }
    }
}
