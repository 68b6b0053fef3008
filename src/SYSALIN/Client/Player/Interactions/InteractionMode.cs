using System;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// Flags, so several modes can be combined. For example, Seated | ControllingShip is 0x3000.
    /// </summary>
    [Flags]
    public enum InteractionMode : long
    {
        //primary flags
        NotSet = 0,
        /// <summary>
        /// Flags start at bit 1. No named value uses 1 &lt;&lt; 0, and NotSet is 0.
        /// </summary>
        Regular = 1 << 1, // 0000_0010 Idle
        CarryObject = 1 << 2, // 0000_0100 CarryObject
        Deconstruct = 1 << 3, // 0000_1000 Deconstruct
        InSpace = 1 << 4, // 0001_0000 InSpace
        SchematicView = 1 << 5, // 0010_0000 SchematicView
        ExtraUIInfo = 1 << 6, // 0100_0000 ExtraUI (AKA holding down tab)
        Menu = 1 << 7, // 1000_0000 Menu
        /// <summary>
        /// From here on, the trailing comments give values in hex. Build is 256.
        /// </summary>
        Build = 1 << 8, // 0x0100 InBuildMode
        TerminalScreen = 1 << 9, // 0x0200 TerminalScreen
        WaitingForRespawn = 1 << 10, // 0x0400 WaitingForRespawn
        Booted = 1 << 11, // 0x0800 Booted from bridge
        ControllingShip = 1 << 12, // 0x1000 ControllingShip
        Seated = 1 << 13, // 0x2000 in helm seat
        Cryptic = 1 << 14, // 0x4000 controlling cryptic
        SeatedFreeLook = 1 << 15, // 0x8000 In helm seat, but can free cam a bit
        WearingJetPack = 1 << 16, // 0x10000 controlling Jetpack
        ControllingTurret = 1 << 17, // 0x20000 controlling Turret
        Dead = 1 << 18, // 0x40000 character is dead can't do anything really
        /// <summary>
        /// FlyingJetpack is set only while the jetpack is active. WearingJetPack marks that one is
        /// worn.
        /// </summary>
        FlyingJetpack = 1 << 19, // 0x80000 only set when JetPack is activated
        InCloneTube = 1 << 20, // 2^20 = 0x100000 between clone tubes
        SpaceMarkers = 1 << 21, // 0x200000
        ShipThirdPerson = 1 << 22, // 0x400000 camera outside the helm seat, but pilot blocked
        SwimZeroGrav = 1 << 23, // 0x800000 swimming in zero-G
        UsingPeriscope = 1 << 24, // 0x1000000 looking through a periscope
        /// <summary>
        /// The highest bit is 25, well inside the 31 bits an int flag can use.
        /// </summary>
        WorldSpaceUI = 1 << 25, // 0x2000000 World space UI, such as periscope screen
        Apartment = 1 << 26, // 0x4000000 in the apartment (hub) area
        Ship = 1 << 27, // 0x8000000 on board the ship
        ApartmentActive = 1 << 28, // 0x10000000 apartment interactions running
        ShipActive = 1 << 29, // 0x20000000 ship interactions running
        NoInteraction = 1 << 30, // 0x40000000 interactions switched off
        WorldNavigation = 1L << 31, // 0x80000000 navigating the world (PerformInputAction objectives wait while it is active)
        /// <summary>
        /// The free cursor is shown (the reticle reports keybind progress only in this mode); it
        /// takes the one bit no other mode uses.
        /// </summary>
        Cursor = 1 << 0, // 0x1 free cursor
        None = NotSet,
        Gamepad = 1L << 32, // playing with a gamepad
        MouseKeyboard = 1L << 33, // playing with mouse and keyboard
        Dogfight = 1L << 34, // piloting in combat
        Focus = 1L << 35, // focused on a target
        VirtualRealityWorldNav = 1L << 36, // navigating the world in VR
        VirtualRealityMechNav = 1L << 37, // piloting in VR
    }
}
