using System.Collections.Generic;

namespace SYSALIN.Network
{
    /// <summary>
    /// The bus that streams clone star objects: it keeps the models registered for streaming and
    /// the ids of the channels that have subscribers, whose values are then streamed.
    /// </summary>
    public partial class ModelStreamingManager : AbstractBus
    {
        public readonly HashSet<string> activeChannels = new HashSet<string>();

        public readonly List<AbstractCloneStarObject> models = new List<AbstractCloneStarObject>();

        public void ActivateChannel(string id)
        {
            activeChannels.Add(id);
        }

        public void DeactivateChannel(string id)
        {
            activeChannels.Remove(id);
        }

        public void AddModel(AbstractCloneStarObject model)
        {
            if (model != null && !models.Contains(model))
                models.Add(model);
        }

        public void RemoveModel(AbstractCloneStarObject model)
        {
            models.Remove(model);
        }
    }
}
