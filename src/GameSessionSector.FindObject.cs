using System.Linq;

/// <summary>
/// Finding a space object of the sector by its type.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The first space object of the sector of type T, or null.
    /// </summary>
    public T FindObjectOfType<T>() where T : class
    {
        return spaceObjects.OfType<T>().FirstOrDefault();
    }
}
