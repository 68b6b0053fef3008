namespace SYSALIN.Game.Scenarios.Actions
{
    public partial class Timer
    {
        /// <summary>
        /// The context the timer was last invoked with; dropped from the registry when it stops.
        /// </summary>
        public Classifier.ClassifierContext _context;
    }
}
