namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The object as a space object, for asking what kind it is.
        /// </summary>
        public OrbitObject SpaceObject => this;

        /// <summary>
        /// A craft that players fly is a PlayerShip, any other craft an NPCShip; everything else is Other.
        /// </summary>
        public ESpaceObjectType ObjectType
        {
            get
            {
                if (this is SpaceCraft craft)
                {
                    return craft.IsPlayerShip ? ESpaceObjectType.PlayerShip : ESpaceObjectType.NPCShip;
                }
                return ESpaceObjectType.Other;
            }
        }
    }
}
