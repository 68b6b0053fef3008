using Client.Player.Interactions;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// A model made from a context info as a resource list shows it: a count, and the names and
    /// descriptions read from the model itself.
    /// </summary>
    public partial class ContextInfoViewModel
    {
        /// <summary>
        /// How many of the item the entry stands for.
        /// </summary>
        public int Count = 1;

        /// <summary>
        /// The model read as a definition (Name, Description, LocalizedName).
        /// </summary>
        public ContextInfoViewModel Def => this;

        /// <summary>
        /// The name of the context info asset; the header when there is none.
        /// </summary>
        public string Name => contextInfo != null ? contextInfo.name : Header;

        public string Description => Body;

        public string LocalizedName => Header;

        public string LocalizedDescription => Body;

        public ContextInfo GetContextInfo()
        {
            return contextInfo;
        }

        /// <summary>
        /// A model of one item with the header, body and icon of the given context info.
        /// </summary>
        public static ContextInfoViewModel FromContextInfo(ContextInfo info)
        {
            var model = new ContextInfoViewModel
            {
                contextInfo = info,
            };
            if (info != null)
            {
                model.Header = info.HeaderText;
                model.Body = info.BodyText;
                model.Icon = info.Icon;
            }
            return model;
        }
    }
}
