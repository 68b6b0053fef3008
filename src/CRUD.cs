/// <summary>
/// The kinds of change a networked value can report.
/// </summary>
public enum CRUD
{
    Create,
    Read,
    Update,
    Delete
}
