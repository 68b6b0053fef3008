namespace PlatformAbstractionLayer
{
    /// <summary>
    /// A request to block (Block true) or unblock a user on the platform.
    /// </summary>
    public class BlockUser
    {
        public readonly bool Block;
        public readonly UserID User;

        public BlockUser(bool block, UserID user)
        {
            Block = block;
            User = user;
        }
    }
}
