/*
 * Static fields shared by all PlayerRenderer code, holding the preview camera, character, animator
 * and controllers; PersonalLoadoutTerminal.Start fills the camera, character and animator.
 */
using SYSALIN.Client.Player;
using SYSALIN.Client.Player.HUD;
using UnityEngine;

namespace UI.PersonalLoadout
{
  public partial class PlayerRenderer
  {
    public static Camera playerRenderCamera;
    public static PlayerCharacterCustomization playerCharacterCustomization;
    public static PlayerCharacterRenderCameraController playerCharacterRenderCameraController;
    public static Animator animator;
    public static GameObject characterInstance;
  }
}
