using System.Collections.Generic;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// The outcomes the jumper owes for the impulse commands it was given.
    /// </summary>
    public partial class NpcImpulseJumper
    {
        private readonly List<ImpulseCommandResult> _pendingResults = new List<ImpulseCommandResult>();

        /// <summary>
        /// Keeps the result to be told the outcome of its command.
        /// </summary>
        public void CommandResultCallback(ImpulseCommandResult result)
        {
            if (result != null)
            {
                _pendingResults.Add(result);
            }
        }

        /// <summary>
        /// Tells every awaited result its command's outcome.
        /// </summary>
        public void ReportCommandResult(ImpulseCommandResultEnum outcome)
        {
            var results = new List<ImpulseCommandResult>(_pendingResults);
            _pendingResults.Clear();
            foreach (var result in results)
            {
                result.Resolve(outcome);
            }
        }
    }
}
