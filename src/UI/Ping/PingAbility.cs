/*
 * A ping wheel ability that can also make the cursor show. UseDefault selects the first entry of
 * DefaultPings and sends a Message_ShowCursor message, with this ability as data, to the cursor
 * manager for each further entry. GetPingInfo returns a default target info unless overridden.
 */
using UnityEngine;

namespace UI.Ping
{
    public abstract class PingAbility : Gameplay.WheelAbility, SYSALIN.Input.IShowCursorSource
    {
        public System.Collections.Generic.List<PingAction> DefaultPings;
        public override void UseDefault()
        {
            for (int i = 0; i < DefaultPings.Count; i++)
            {
                Message msg = new() { messageType = typeof(Message_ShowCursor), data = this };

                // Index 0 is selected instead of announced. An empty DefaultPings list does
                // nothing at all.
                if (i == 0)
                {
                    DefaultPings[i].Select();
                    continue;
                }

                msg.data = this;
                SYSALIN.Input.CursorManagerComponent.Get().NewMessage(msg);

            }
        }

        /// <summary>
        /// A selection whose first item is one of DefaultPings is swallowed; subclasses handle the
        /// rest.
        /// </summary>
        public override void ItemSelected(object obj)
        {
            foreach (PingAction action in DefaultPings)
            {
                if (obj is System.Tuple<WheelItem, WheelItem> a)
                {
                    if (action == a.Item1)
                        return;
                }
            }
        }

        /// <summary>
        /// Virtual; the base returns default(PingTargetInfo), so callers get the zeroed struct
        /// unless a subclass supplies more.
        /// </summary>
        public virtual PingComponent.PingTargetInfo GetPingInfo()
        {
            return default;
        }
    }
}
