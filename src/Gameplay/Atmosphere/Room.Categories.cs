namespace Gameplay.Atmosphere
{
    public partial class Room
    {
        /// <summary>
        /// The room's categories (inspector value).
        /// </summary>
        public RoomCategory Categories;

        public bool HasCategory(RoomCategory category)
        {
            return (Categories & category) != 0;
        }
    }
}
