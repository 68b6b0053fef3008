namespace SYSALIN.Client
{
    /// <summary>
    /// The post-game feedback nodes that PostGameManager activates and lights.
    /// </summary>
    public enum CompositeNewsFeedback
    {
        BulletinNode
    }
}
