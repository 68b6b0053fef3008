/*
 * Runs a ship module that, on the server and while powered, draws oxygen and pressurized air from
 * a shared Atmosphere into nearby rooms each frame and can pull room temperatures toward a set
 * value. Update picks which of the oxygen and temperature steps run from the switch mode, then
 * adds pressure in every mode. Each step calls GetRoomsWhere, which refills one shared buffer
 * list, so a caller must finish with that list before the next call. Turning the module off vents
 * a fixed amount of air and oxygen from the Atmosphere.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Gameplay.Atmosphere;
using Gameplay.Carryables;
using Gameplay.Tags;
using Gameplay.Utilities;
using Opsive.Shared.Events;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules
{
    public class LifeSupportModule : CellModule
    {
        /// <summary>
        /// Members take the values 0 to 4 in order, and the TemperatureSwitch byte is cast straight
        /// onto them.
        /// </summary>
        public enum SwitchMode : byte
        {
            Cold,
            AutoOxygen,
            Hot,
            AutoTemperature,
            FullAuto
        }

        /// <summary>
        /// Scratch list that GetRoomsWhere clears, fills and returns; every call overwrites the
        /// previous result.
        /// </summary>
        public readonly List<Room> _roomsBuffer = new List<Room>();
        public Atmosphere _atmosphere;

        public float OxygenChangePerSec = 0.1f;
        public float PressureChangePerSec = 0.05f;
        public float TemperatureChangePerSec = 0.05f;
        /// <summary>
        /// Scales the oxygen, pressure and breathing-heat amounts, but not the direct temperature
        /// step in RegulateTemperature.
        /// </summary>
        public ModifiableFloat Effectivity = 0.75f;

        public ChangeResponsiveByte TemperatureSwitch;

        public ChangeResponsiveBool RadiationScrubberSwitch;

        public SwitchMode _switchMode = SwitchMode.AutoOxygen;

        public float _temperatureTargetValue = 20f;

        /// <summary>
        /// How far the life support is spun up by warp travel: 0 outside warp. Visuals scale their
        /// speed with it.
        /// </summary>
        public float WarpEfficiency { get; set; }

        /// <summary>
        /// The share of one response pulse that turning the module off vents: it scales the 8000
        /// units of air and oxygen let out at once.
        /// </summary>
        public const float PULSE_RESPONSE = 1f;

        public override void Start()
        {
            base.Start();
            // The Atmosphere is looked up only when none was assigned and the room is linked to a
            // collection.
            if (_atmosphere == null && Room != null && Room.RoomCollection != null)
            {
                _atmosphere = Room.RoomCollection.FindRoomCollectionMonoBehaviour<Atmosphere>();
            }
            TemperatureSwitch.Bind(OnTemperatureSwitchChanged);
        }

        public void OnTemperatureSwitchChanged(byte value)
        {
            // A byte above 4 becomes an unnamed mode that matches no branch in Update, so only
            // pressure is added.
            _switchMode = (SwitchMode)value;
        }

        public void Update()
        {
            // A missing or destroyed Atmosphere counts as false under Unity's object check.
            if (!_atmosphere || !IsPowered || !NetworkManager.IsServer)
                return;

            if (_switchMode == SwitchMode.AutoOxygen || _switchMode == SwitchMode.FullAuto)
                ApplyOxygenIncrease();
            if (_switchMode == SwitchMode.AutoTemperature || _switchMode == SwitchMode.FullAuto)
                RegulateTemperature();
            // Pressure is added in every mode, including Cold and Hot, which run no other step
            // here.
            ApplyPressureIncrease();
        }

        public override void EnterStateOff()
        {
            base.EnterStateOff();

            if (_atmosphere)
            {
                _atmosphere.ExtractPressurizedAirVolume(PULSE_RESPONSE * 8000f);
                _atmosphere.ExtractOxygenVolume(PULSE_RESPONSE * 8000f);
            }
        }

        // apply increasing oxygen level to rooms with pressure and non-fire
        public void ApplyOxygenIncrease()
        {
            // Example at 60 fps: 0.1 × 0.0167 × 0.75 ≈ 0.00125 per room, while five times that is
            // drawn from the Atmosphere.
            float oxygenIncreaseVolume = OxygenChangePerSec * Time.deltaTime * Effectivity;
            if (_atmosphere.ExtractOxygenVolume(oxygenIncreaseVolume * 5f))
            {
                // The condition only filters rooms whose oxygen is exactly zero; rooms that
                // already have oxygen pass regardless.
                foreach (var r in GetRoomsWhere(r => r.IsRoomPressurized() && !r.OnFire, out _, false))
                {
                    // Radiation rooms get half the oxygen. The amount is divided by room volume,
                    // so a room of volume 10 gains one tenth as much level.
                    r._oxygenLevel +=
                        r._spaceRoomType == SpaceRoomType.Radiation
                            ? oxygenIncreaseVolume / 2f / r.Volume
                            : oxygenIncreaseVolume / r.Volume;
                }
            }
        }

        public void ApplyPressureIncrease()
        {
            float pressureIncreaseVolume = PressureChangePerSec * Time.deltaTime * Effectivity;
            if (_atmosphere.ExtractPressurizedAirVolume(pressureIncreaseVolume * 15f))
            {
                foreach (var r in GetRoomsWhere(r =>
                             r._spaceRoomType != SpaceRoomType.Spacewalk &&
                             (r._spaceRoomType != SpaceRoomType.Radiation || RadiationScrubberSwitch.Value), out _, false))
                {
                    // Converts the volume into a pressure level scaled by MAX_PRESSURE. Fifteen
                    // times the volume is drawn from the Atmosphere first.
                    r._pressureLevel += pressureIncreaseVolume / r.Volume * Atmosphere.MAX_PRESSURE;
                }
            }
        }

        public void RegulateTemperature()
        {
            float targetTemperature = 20f + (float)TemperatureSwitch.Value;
            // Only roomSizeTotal and the buffer are used, and the loop below must read the buffer
            // before the second call clears it.
            GetRoomsWhere(r => Mathf.Abs(r._temperatureLevel - targetTemperature) > 0.1f, out float roomSizeTotal, false);
            // Example: rooms totalling 100 at rate 0.05 and a 0.02 s frame give 100 × 0.05 × 0.02
            // × 500 = 50, so a room of volume 25 moves 2 degrees this frame.
            float energySum = roomSizeTotal * Mathf.Abs(TemperatureChangePerSec) * Time.deltaTime * 500f;

            foreach (var r in _roomsBuffer)
            {
                r._temperatureLevel = Mathf.MoveTowards(r._temperatureLevel,
                    20f + (float)TemperatureSwitch.Value, energySum / r.Volume);
            }

            const float breatheThreshold = 16.85f;
            // With ignoreOxygenLevel true, the threshold only decides which rooms pull in their
            // neighbours, not which direct neighbours are counted.
            GetRoomsWhere(r => r._temperatureLevel > breatheThreshold, out roomSizeTotal, true);
            float breathingEnergySum = roomSizeTotal * Mathf.Abs(TemperatureChangePerSec) * Time.deltaTime * Effectivity * 500f;

            // The first argument is the gap between the threshold and the Atmosphere's
            // temperature; the amount is spread over the Atmosphere's volume.
            _atmosphere.AddHeat(breatheThreshold - _atmosphere.Temperature, breathingEnergySum / _atmosphere.Volume);
        }

        public List<Room> GetRoomsWhere(Func<Room, bool> condition, out float roomSizeTotal,
            bool ignoreOxygenLevel)
        {
            _roomsBuffer.Clear();

            roomSizeTotal = 0;

            bool IsServedRoom(Room r)
            {
                // Rooms with negative oxygen fail this check unless ignoreOxygenLevel is set.
                return r._spaceRoomType != SpaceRoomType.Spacewalk && r.ConnectToLifeSupport &&
                       (ignoreOxygenLevel || (r._oxygenLevel == 0f && condition(r) || r._oxygenLevel > 0f)) &&
                       (r._spaceRoomType != SpaceRoomType.Radiation || RadiationScrubberSwitch.Value);
            }

            foreach (var r in Room.RoomCollection.Rooms)
            {
                // The first pass takes only served rooms directly adjacent to this module's room.
                if (IsServedRoom(r) && Room._adjacents.Contains(r))
                {
                    _roomsBuffer.Add(r);
                    roomSizeTotal += r.Volume;
                }
            }

            bool HasWarmerOxygenatedAdjacent(Room r)
            {
                foreach (var adjacent in r._adjacents)
                {
                    if (adjacent._temperatureLevel > r._temperatureLevel && adjacent._oxygenLevel > 0f)
                        return true;
                }

                return false;
            }

            int originalRoomCount = _roomsBuffer.Count;
            // The count is fixed beforehand so rooms added in this pass are not expanded again.
            for (int i = 0; i < originalRoomCount; i++)
            {
                if (condition(_roomsBuffer[i]))
                {
                    foreach (var adjacent in _roomsBuffer[i]._adjacents)
                    {
                        if (!IsServedRoom(adjacent) || _roomsBuffer.Contains(adjacent))
                            continue;
                        _roomsBuffer.Add(adjacent);
                        roomSizeTotal += adjacent.Volume;
                    }
                }
            }

            int roomCount = _roomsBuffer.Count;
            int iterationCount = 0;
            // Keeps adding served rooms that have a warmer, oxygenated neighbour until a pass adds
            // nothing, for at most 10 passes. The neighbour does not have to be in the buffer.
            while (iterationCount < 10)
            {
                foreach (var r in Room.RoomCollection.Rooms)
                {
                    if (IsServedRoom(r) && !_roomsBuffer.Contains(r) && HasWarmerOxygenatedAdjacent(r))
                    {
                        _roomsBuffer.Add(r);
                        roomSizeTotal += r.Volume;
                    }
                }

                if (_roomsBuffer.Count == roomCount)
                    break;
                roomCount = _roomsBuffer.Count;
                iterationCount++;
            }

            return _roomsBuffer;
        }
    }
}
