/*
 * Kinds of objective mood; Exploratory is 0, the default value.
 */
using System;

namespace SYSALIN.Game.Scenarios
{
    [Serializable]
    public enum ObjectiveMood
    {
        Exploratory,
        Combat,
        Primary,
        Secondary
    }
}
