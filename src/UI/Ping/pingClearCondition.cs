/*
 * Conditions that take a ping off its item. Each binds in Init to an event on the pinged item's
 * container or its children. Its handler calls Pinged, which calls item.ClearPing either at once
 * or after checking the container's state. StartListeners is the entry point, and Dispose must
 * undo the same subscriptions. Defect and hull-breach conditions clear only once the fault is
 * gone; click, switch, grab and socket conditions clear on the event itself.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Objects;
using SYSALIN.Ship.Repair;
using Gameplay.Carryables;
using Gameplay.Defects;
using System;
using System.Collections;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public class ClickClearCondition : PingClearCondition
    {
        public ClickerInteractable clicker;

        public override void Init(PingableItem item)
        {
            base.Init(item);

            // Searched for in the container's children. A missing clicker is logged and leaves the
            // condition unhooked, which Dispose's null check tolerates.
            clicker = item.container.gameObject.GetComponentInChildren<ClickerInteractable>();

            if (clicker == null)
            {
                Debug.LogError("No ClickerInteractable found " + item.container.gameObject.name, item.container.gameObject);
                return;
            }

            // Both activation and deactivation clear the ping, so any click does.
            clicker.OnClickerActivated.AddListener(Pinged);
            clicker.OnClickerDeactivated.AddListener(Pinged);
        }

        public override void Pinged()
        {
            item.ClearPing();
        }

        public override void Dispose()
        {
            if (clicker == null) return;

            clicker.OnClickerActivated.RemoveListener(Pinged);
            clicker.OnClickerDeactivated.RemoveListener(Pinged);
        }
    }

    [Serializable]
    public class DefectClearCondition : PingClearCondition
    {
        public Defect d;

        public override void Init(PingableItem item)
        {
            base.Init(item);

            // The Defect must sit on the container itself, not on a child.
            d = item.container.GetComponent<Defect>();

            d.Repaired.AddListener(UpdatePing);
        }

        public void UpdatePing()
        {
            Pinged();
        }

        public override void Dispose()
        {
            d.Repaired.RemoveListener(UpdatePing);
        }

        public override void Pinged()
        {
            // The Unity truthiness check skips a destroyed defect. A Repaired event that leaves
            // the defect still active keeps the ping in place.
            if (d && !d.IsActive)
            {
                item.ClearPing();
            }
        }
    }


    [Serializable]
    public class GrabClearCondition : PingClearCondition
    {
        public CarryableObject obj;

        public override void Init(PingableItem item)
        {
            base.Init(item);

            obj = item.container.GetComponent<CarryableObject>();

            // Any carry by any carrier clears the ping; the carrier argument is ignored.
            obj.OnCarried += Carried;
        }

        public void Carried(ICarrier obj)
        {
            Pinged();
        }

        public override void Dispose()
        {
            obj.OnCarried -= Carried;
        }

        public override void Pinged()
        {
            item.ClearPing();
        }
    }

    [Serializable]
    public class HullBreachClearCondition : PingClearCondition
    {
        public HullBreach hullbreach;

        public override void Init(PingableItem item)
        {
            base.Init(item);

            // Looked up on the container itself.
            hullbreach = item.container.GetComponent<HullBreach>();

            hullbreach.Repaired += UpdatePing;
        }

        public void UpdatePing(HullBreach hullBreach)
        {
            Pinged();
        }

        public override void Dispose()
        {
            hullbreach.Repaired -= UpdatePing;
        }

        public override void Pinged()
        {
            // Only a breach back in NoBreach clears the ping; other repair events leave it.
            if (hullbreach && hullbreach.State == SYSALIN.Ship.BreachState.NoBreach)
            {
                item.ClearPing();
            }
        }
    }

    [Serializable]
    public abstract class PingClearCondition : IDisposable
    {
        /// <summary>
        /// Set by Init before any handler runs; every Pinged override reaches ClearPing through it.
        /// </summary>
        public PingableItem item;

        public virtual void Init(PingableItem item)
        {
            this.item = item;
        }

        //NullCheck is important because when a Ship is destroyed it does not call Dispose
        public abstract void Pinged();

        /// <summary>
        /// Hooks the condition to the pinged item; from then on the condition clears the item's
        /// ping (onCleared) once it is met.
        /// </summary>
        public void StartListeners(PingableItem pingedItem, Action onCleared)
        {
            // Init subscribes first, then one immediate Pinged call checks the current state. For
            // the defect and hull-breach conditions, this clears a ping whose fault is already
            // fixed.
            Init(pingedItem);
            Pinged();
        }

        public abstract void Dispose();
    }

    [Serializable]
    public class SocketClearCondition : PingClearCondition
    {
        [SerializeField] public Carrier socket;
        /// <summary>
        /// These flags choose the subscriptions made in Init and the removals made in Dispose, so
        /// they must not change in between, or a listener stays hooked.
        /// </summary>
        [SerializeField] public bool removeOnInsert;
        [SerializeField] public bool removeOnClear;

        public override void Init(PingableItem item)
        {
            base.Init(item);

            socket = item.container.GetComponentInChildren<Carrier>();

            if (socket == null)
            {
                Debug.LogError("No Carrier attached to " + item.container.gameObject.name, item.container.gameObject);
                return;
            }

            if (removeOnInsert)
            {
                socket.OnInserted.AddListener(ClearRemove);
            }

            if (removeOnClear)
            {
                socket.OnCleared.AddListener(Clear);
            }
        }

        /// <summary>
        /// ClearRemove and Clear both just route their socket event into Pinged.
        /// </summary>
        public void ClearRemove()
        {
            Pinged();
        }

        public void Clear()
        {
            Pinged();
        }

        public override void Pinged()
        {
            item.ClearPing();
        }

        public override void Dispose()
        {
            if (removeOnInsert)
            {
                socket.OnInserted.RemoveListener(ClearRemove);
            }

            if (removeOnClear)
            {
                socket.OnCleared.RemoveListener(Clear);
            }
        }
    }

    [Serializable]
    public class SwitchToggleCondition : PingClearCondition
    {
        public SwitchClicker clicker;

        public override void Init(PingableItem item)
        {
            base.Init(item);

            clicker = item.container.GetComponentInChildren<SwitchClicker>();
            // Found among the container's children; either toggle direction clears the ping.
            clicker.OnClickerActivated.AddListener(Toggle);
            clicker.OnClickerDeactivated.AddListener(Toggle);
        }

        public override void Pinged()
        {
            item.ClearPing();
        }

        public override void Dispose()
        {
            clicker.OnClickerActivated.RemoveListener(Toggle);
            clicker.OnClickerDeactivated.RemoveListener(Toggle);
        }

        public void Toggle()
        {
            Pinged();
        }
    }

    [Serializable]
    public class TimeoutClearCondition : PingClearCondition
    {
        public float Time;
        public Coroutine c;

        public override void Pinged()
        {
            // A pending Delay on the container is stopped before clearing, so the delayed clear
            // does not also fire.
            if (c != null)
            {
                item.container.StopCoroutine(c);
            }
            item.ClearPing();
        }

        public override void Dispose()
        {
            // Dispose only stops the pending coroutine; it clears nothing.
            if (c != null)
            {
                item.container.StopCoroutine(c);
            }
        }

        public IEnumerator Delay(float time)
        {
            // WaitForSeconds counts scaled time, so a lowered time scale stretches the delay
            // before the clear.
            yield return new WaitForSeconds(time);
            item.ClearPing();
        }
    }
}
