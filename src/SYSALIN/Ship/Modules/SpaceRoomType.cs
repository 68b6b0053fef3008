namespace Gameplay.Atmosphere
{
    /// <summary>
    /// What kind of space a room is, as life support treats it: an ordinary room, a spacewalk
    /// area it does not serve, or a radiation zone it serves only with the scrubber on.
    /// </summary>
    public enum SpaceRoomType
    {
        Normal,
        Spacewalk,
        Radiation
    }
}
