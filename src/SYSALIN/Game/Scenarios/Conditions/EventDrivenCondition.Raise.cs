namespace SYSALIN.Game.Scenarios.Conditions
{
    public abstract partial class EventDrivenCondition
    {
        /// <summary>
        /// Sets the condition from the event just heard: true or false, as the event tells.
        /// </summary>
        public void RaiseEvent(bool value)
        {
            SetValue(value, BuildContext(this));
        }
    }
}
