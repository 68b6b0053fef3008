namespace UI.PersonalLoadout
{
  public partial class PlayerRenderer
  {
    /// <summary>
    /// Drops the static references of the renderer that is going away, so the next one sets its own camera.
    /// </summary>
    public static void Cleanup()
    {
      playerRenderCamera = null;
      playerCharacterCustomization = null;
      playerCharacterRenderCameraController = null;
      animator = null;
      characterInstance = null;
    }
  }
}
