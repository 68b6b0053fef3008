namespace SYSALIN.GameLoopStateMachine
{
    public partial class GameStateMachine
    {
        /// <summary>
        /// The game loop lives in the main game scene: its name is the one the debug pages compare
        /// the active scene with.
        /// </summary>
        public override void Start()
        {
            SceneService.Get.MainGameSceneName = gameObject.scene.name;
            base.Start();
        }
    }
}
