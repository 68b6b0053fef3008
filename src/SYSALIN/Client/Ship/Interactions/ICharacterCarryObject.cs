namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// Marks the component through which a character carries an object, so a grabbable held by a
    /// character can tell it apart from one held by a socket or a machine.
    /// </summary>
    public interface ICharacterCarryObject
    {
    }
}
