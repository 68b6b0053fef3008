using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Utils.SimpleFsm;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    /// <summary>
    /// Reports the pending impulse command's outcome on entry and resets the command when the
    /// result arrives.
    /// </summary>
    public partial class EscapeStateLogic : AbstractStateLogic {
        public readonly NpcImpulseJumper _npcImpulseJumper;
        public ImpulseCommand _command;

        // If the enters within reach of this state via impulse command, no commands will be set through the NPC logic
        public override void LogicEnter() {
            _npcImpulseJumper.CommandResultCallback(new ImpulseCommandResult(
                _command,
                Time.time,
                result => {
                    // A failure is only logged; the command is reset to default in every case.
                    if (result.Result == ImpulseCommandResultEnum.Failure)
                        Debug.LogWarning($"Impulse command failed: {_command}");
                    _command = default;
                }
            ));
        }
    }
}
