using System;
using System.Collections.Generic;
using SYSALIN.Game.Scenarios;

namespace Gameplay.Quests
{
    /// <summary>
    /// The quest's classifiers as scenario logic reads them: none before they are initialized.
    /// </summary>
    public partial class Quest
    {
        public IEnumerable<Classifier> GetClassifiers()
        {
            return Classifiers ?? (IEnumerable<Classifier>)Array.Empty<Classifier>();
        }
    }
}
