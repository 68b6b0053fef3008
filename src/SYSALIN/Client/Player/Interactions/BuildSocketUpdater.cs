/*
 * Recomputes which options each of the six sockets the socket manager exposes to the camera
 * offers, and pushes the result to that socket. The shop supplies the socket's paired sockets.
 * When the opposite one is in Backlight mode the socket gets the shared empty options; otherwise
 * it gets a fixed list of six options that all target the opposite socket. Faces without a socket
 * are skipped.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Hull;
using SYSALIN.Client.Player.Interactions.Build;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using SYSALIN.Core;
using SYSALIN.Game;
using SYSALIN.Objects;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /**
     * This class serves as the central authority for what actions
     * any given build socket can offer to the player. 
     */
    public static class BuildSocketUpdater
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateSockets()
        {
            // One entry per face, matching the loop bound of 6; entries are filled only while the
            // radial trigger is active.
            bool[] hasBuildBoxLookup = { false, false, false, false, false, false };

            for (int face = 0; face < 6; face++)
            {
                BuildSocket buildSocket = BuildSocketManager.Instance.GetSocketOnCamera(face);

                if (buildSocket is null)
                    continue;

                ShopManager.GetSockets(
                    buildSocket, 
                    out BuildSocket sameModuleSocket,
                    out BuildSocket oppositeModuleSocket
                    );

                // Also true when there is no opposite socket: the null-conditional comparison
                // yields false, and negating it gives true.
                bool isSocketValid = !(oppositeModuleSocket?.BuildMode == BuildMode.Backlight);

                // Starts from the shared NONE options, so an invalid socket still receives a
                // value.
                SocketOption[] options = SocketOption.NONE;

                if (isSocketValid)
                {
                    // A fresh array is built for each valid face on every call. Each option
                    // carries its type, a short label, a fixed second label, the opposite socket
                    // as target, a longer label and its HUD text.
                    options = new[]
                    {
                        new SocketOption(SocketOptionType.Demolish, "Demolish", "Busted", oppositeModuleSocket, "Demolish", DataManager.HUDTextData.Demolish),
                        new SocketOption(SocketOptionType.Upgrade, "Upgrade", "Busted", oppositeModuleSocket, "Upgrade", DataManager.HUDTextData.Upgrade),
                        new SocketOption(SocketOptionType.ConstructDoor, "Door", "Busted", oppositeModuleSocket, "Construct Door", DataManager.HUDTextData.ConstructDoor),
                        new SocketOption(SocketOptionType.ConstructAirlock, "Airlock", "Busted", oppositeModuleSocket, "Construct Airlock", DataManager.HUDTextData.ConstructAirlock),
                        new SocketOption(SocketOptionType.EnableFlugs, "Flugs", "Busted", oppositeModuleSocket, "Flugs", DataManager.HUDTextData.EnableFlug),
                        new SocketOption(SocketOptionType.InsertDrone, "Drone", "Busted", oppositeModuleSocket, "", DataManager.HUDTextData.InsertDrone), 
                    };
                }

                // The inventory lookup runs only while the radial trigger is active and either the
                // socket is valid or it is in Build or Backlight mode with a drone inventory
                // available.
                if (PlayerInputManager.Instance.CurrentTrigger == PlayerInputTrigger.Radial &&
                    (isSocketValid || (buildSocket.BuildMode is BuildMode.Build or BuildMode.Backlight && DroneManager.Instance.TryGetDroneInventory(out DroneInventory _))))
                {
                    if (!hasBuildBoxLookup[face])
                    {
                        if(Grid.LocalPlayer.TryGetComponent(out PlayerBuildBoxInventory inventory))
                        {
                            hasBuildBoxLookup[face] = inventory.Items.Count > 0;
                        }
                        else
                        {
                            hasBuildBoxLookup[face] = false;
                        }
                    }
                    
                    options ??= SocketOption.NONE;
                }

                // Every socket found receives an options array on every call, replacing what it
                // had.
                buildSocket.SetSocketOptions(options);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanPlayersBuildBoxBeInserted(BuildSocket socket)
        {
            return false;
        }
    }
}
