namespace SYSALIN.Space
{
    /// <summary>
    /// The side the object fights on: the players' ship is on the player side unless set otherwise.
    /// </summary>
    public partial class OrbitObject
    {
        private ConflictSide? _conflictSide;

        public ConflictSide ConflictSide
        {
            get => _conflictSide ?? (ObjectType == ESpaceObjectType.PlayerShip ? ConflictSide.Player : ConflictSide.None);
            set => _conflictSide = value;
        }
    }
}
