using System;

public partial class CustomCharacterHealth
{
    /// <summary>
    /// The current value of the Health attribute; 0 before the attribute is found.
    /// </summary>
    public float HP => CharacterAttribute != null ? CharacterAttribute.Value : 0f;

    /// <summary>
    /// Raised with the previous and the new health whenever HP changes.
    /// </summary>
    public readonly HPChangedEvent OnHPChanged = new HPChangedEvent();

    private float _lastReportedHP;

    public void Update()
    {
        float hp = HP;
        if (hp != _lastReportedHP)
        {
            float previous = _lastReportedHP;
            _lastReportedHP = hp;
            OnHPChanged.Invoke(previous, hp);
        }
    }

    /// <summary>
    /// Listeners of a health change: the previous value, then the new one.
    /// </summary>
    public class HPChangedEvent
    {
        private Action<float, float> _listeners;

        public void SubscribeToAction(Action<float, float> action) => _listeners += action;

        public void UnsubscribeToAction(Action<float, float> action) => _listeners -= action;

        public void Invoke(float previous, float current) => _listeners?.Invoke(previous, current);
    }
}
