using System;
using UnityEngine;
using SYSALIN.Ship;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// The atmosphere as a reservoir that life support draws on: the air and oxygen its rooms hold
    /// by volume, taken out evenly from every room, and heat added to all rooms at once.
    /// </summary>
    public partial class Atmosphere
    {
        /// <summary>
        /// The summed volume of the rooms this atmosphere holds values for.
        /// </summary>
        public float Volume
        {
            get
            {
                float volume = 0f;
                if (this.RoomAtmospheres == null)
                {
                    return volume;
                }
                foreach (DictionarySerializable<Room, AtmosphereValues>.Pair pair in this.RoomAtmospheres.Pairs)
                {
                    if (pair.Key != null)
                    {
                        volume += pair.Key.Volume;
                    }
                }
                return volume;
            }
        }

        /// <summary>
        /// Takes the volume of oxygen out of the rooms, each losing the same share of its oxygen.
        /// False, and nothing taken, when the rooms hold less oxygen than that.
        /// </summary>
        public bool ExtractOxygenVolume(float volume)
        {
            return this.Extract(volume, v => v.Oxygen, (v, keep) => { v.Oxygen *= keep; return v; });
        }

        /// <summary>
        /// Takes the volume of air at full pressure out of the rooms, each losing the same share of
        /// its pressure. False, and nothing taken, when the rooms hold less air than that.
        /// </summary>
        public bool ExtractPressurizedAirVolume(float volume)
        {
            return this.Extract(volume, v => v.Pressure / MAX_PRESSURE, (v, keep) => { v.Pressure *= keep; return v; });
        }

        /// <summary>
        /// Moves the rooms' temperature by the difference, at most by the amount.
        /// </summary>
        public void AddHeat(float temperatureDifference, float amount)
        {
            if (!(amount > 0f) || temperatureDifference == 0f)
            {
                return;
            }
            this.Temperature += Mathf.Sign(temperatureDifference) * Mathf.Min(Mathf.Abs(temperatureDifference), amount);
        }

        private bool Extract(float volume, Func<AtmosphereValues, float> share, Func<AtmosphereValues, float, AtmosphereValues> scale)
        {
            if (volume <= 0f)
            {
                return true;
            }
            if (this.RoomAtmospheres == null)
            {
                return false;
            }
            float held = 0f;
            foreach (DictionarySerializable<Room, AtmosphereValues>.Pair pair in this.RoomAtmospheres.Pairs)
            {
                if (pair.Key != null)
                {
                    held += Mathf.Max(0f, share(pair.Value)) * pair.Key.Volume;
                }
            }
            if (held < volume)
            {
                return false;
            }
            float keep = 1f - volume / held;
            foreach (DictionarySerializable<Room, AtmosphereValues>.Pair pair in this.RoomAtmospheres.Pairs)
            {
                if (pair.Key != null)
                {
                    pair.Value = scale(pair.Value, keep);
                }
            }
            return true;
        }
    }
}
