using System;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// How an impulse command ended.
    /// </summary>
    public enum ImpulseCommandResultEnum
    {
        Pending,
        Success,
        Failure
    }

    /// <summary>
    /// The outcome of one impulse command, awaited by whoever gave it: its callback is called once
    /// the outcome is known.
    /// </summary>
    public class ImpulseCommandResult
    {
        public readonly ImpulseCommand Command;

        /// <summary>
        /// When the outcome was asked for (game time, in seconds).
        /// </summary>
        public readonly float RequestTime;

        public ImpulseCommandResultEnum Result { get; private set; } = ImpulseCommandResultEnum.Pending;

        private readonly Action<ImpulseCommandResult> _callback;

        public ImpulseCommandResult(ImpulseCommand command, float requestTime, Action<ImpulseCommandResult> callback)
        {
            Command = command;
            RequestTime = requestTime;
            _callback = callback;
        }

        /// <summary>
        /// Sets the outcome and calls the callback; only the first outcome counts.
        /// </summary>
        public void Resolve(ImpulseCommandResultEnum result)
        {
            if (Result != ImpulseCommandResultEnum.Pending)
            {
                return;
            }
            Result = result;
            _callback?.Invoke(this);
        }
    }
}
