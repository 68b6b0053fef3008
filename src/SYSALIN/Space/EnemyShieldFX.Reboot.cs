using UnityEngine;

namespace SYSALIN.Space
{
    public partial class EnemyShieldFX
    {
        /// <summary>
        /// Tints the shield by how far its reboot has come: from the look's low-health colour
        /// when the reboot starts to its base colour once it is done (or when none is running).
        /// </summary>
        public void UpdateShieldRebootColor(bool invulnerable)
        {
            var setting = invulnerable ? invulnerableShieldSetting : normalShieldSetting;
            if (setting == null || _materialCopy == null)
            {
                return;
            }

            float progress = 1f;
            if (_totalRebootTime > 0f && _timeStampToReboot > 0f)
            {
                float remaining = _timeStampToReboot - StarSystemOrbitManager.Instance.CurrentFixedUpdateTime;
                progress = Mathf.Clamp01(1f - remaining / _totalRebootTime);
            }

            _materialCopy.SetColor(EnemyShieldFXSetting.ColorTintID, Color.Lerp(setting.LowHealthColor, setting.BaseShieldColor, progress));
        }
    }
}
