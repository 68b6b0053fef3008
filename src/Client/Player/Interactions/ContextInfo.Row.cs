using ResourceAssets;

namespace Client.Player.Interactions
{
    /// <summary>
    /// A context info made from a data row of the subtitle and context-info table.
    /// </summary>
    public partial class ContextInfo
    {
        public ContextInfo()
        {
        }

        /// <summary>
        /// The row's header, body and icon; an empty info for no row.
        /// </summary>
        public ContextInfo(SUB_CID_Row row)
        {
            if (row == null)
                return;

            icon = row.Icon;
            headerTextDefaultable.SetRaw(row.Header);
            bodyTextDefaultable.SetRaw(row.Body);
        }
    }
}
