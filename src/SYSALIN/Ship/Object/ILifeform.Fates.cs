namespace SYSALIN.Ship.Object
{
    public partial interface ILifeform
    {
        /// <summary>
        /// What befalls the lifeform: its state changes, who killed it last and its revive roll.
        /// </summary>
        LifeformFates _fates => LifeformFates.Of(this);
    }
}
