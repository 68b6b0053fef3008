using ToolClasses;

namespace SYSALIN.Client
{
    /// <summary>
    /// Keeps the local camera's view: first or third person, and whether the game manages it or
    /// the player does.
    /// </summary>
    public class CameraViewController : Singleton<CameraViewController>
    {
        public bool IsFirstPerson { get; private set; }

        public bool IsManaged { get; private set; }

        /// <summary>
        /// First person, with the view managed by the game.
        /// </summary>
        public void SetManagedFirstPerson()
        {
            IsFirstPerson = true;
            IsManaged = true;
        }
    }
}
