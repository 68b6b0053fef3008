using PlayFab.DataModels;

/// <summary>
/// Game objects as PlayFab's entity objects.
/// </summary>
public static class DataModel
{
    /// <summary>
    /// Holds the entity object a value is saved as.
    /// </summary>
    public abstract class EntityObjectHolder
    {
        public SetObject ObjectModel { get; protected set; }
    }

    /// <summary>
    /// A preserved game session as the entity object it is saved under, named after its type.
    /// </summary>
    public class ObjectModel : EntityObjectHolder
    {
        public ObjectModel(PreservedGameSession session)
        {
            base.ObjectModel = new SetObject
            {
                ObjectName = nameof(PreservedGameSession),
                DataObject = session
            };
        }
    }
}
