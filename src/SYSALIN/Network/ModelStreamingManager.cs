using System.Collections.Generic;

namespace SYSALIN.Network
{
    /// <summary>
    /// The bus that streams the game model: it knows the clone star objects that take part and
    /// which of the object channels have subscribers, so only those are streamed.
    /// </summary>
    public class ModelStreamingManager : AbstractBus
    {
        private readonly HashSet<string> _activeChannels = new HashSet<string>();
        private readonly List<AbstractCloneStarObject> _models = new List<AbstractCloneStarObject>();

        public void ActivateChannel(string channelId)
        {
            _activeChannels.Add(channelId);
        }

        public void DeactivateChannel(string channelId)
        {
            _activeChannels.Remove(channelId);
        }

        public void AddModel(AbstractCloneStarObject model)
        {
            if (!_models.Contains(model))
                _models.Add(model);
        }

        public void RemoveModel(AbstractCloneStarObject model)
        {
            _models.Remove(model);
        }
    }
}
