using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    /// <summary>
    /// Turns context infos into the view models that tooltips and panels show.
    /// </summary>
    public static class ContextInfoControl
    {
        /// <summary>
        /// The view model of the context; null for no context.
        /// </summary>
        public static ContextInfoViewModel CreateOrUpdateModelFromContext(ContextInfo context)
        {
            return context == null ? null : context.GetViewModel();
        }
    }
}
