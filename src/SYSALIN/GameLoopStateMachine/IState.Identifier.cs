namespace SYSALIN.GameLoopStateMachine
{
    public partial interface IState
    {
        /// <summary>
        /// The loop definition whose name is the state's name; None when there is none.
        /// </summary>
        GameLoopDefinition Identifier =>
            System.Enum.TryParse(StateName, out GameLoopDefinition identifier) ? identifier : GameLoopDefinition.None;
    }
}
