/*
 * A VisualElement that records one value per named state and applies them through RemoveInList and
 * UpdateState. SetClassState first removes the old value of an existing state, then stores the new
 * one. RemoveState and the two clear methods call RemoveInList for the named keys but leave the
 * dictionary entries in place. HasClassState therefore keeps answering from the stored values.
 */
using UnityEngine.UIElements;

using System.Collections.Generic;

public partial class StateVE : VisualElement
{
    public string currentState = "";
    public Dictionary<string, string> states = new Dictionary<string, string>();

    public void SetClassState(string state, string value)
    {
        if(!states.ContainsKey(state))
        {
            states.Add(state, value);
        }
        else
        {
            RemoveInList(state);     
            states[state] = value;
        }

        UpdateState();
    }

    /// <summary>
    /// Returns false when the state has never been set.
    /// </summary>
    public bool HasClassState(string state, string value)
    {
        string tmp;

        if(states.TryGetValue(state, out tmp))
        {
            return tmp == value;
        }

        return false;
    }

    public void RemoveState(string state)
    {
        RemoveInList(state);   
        UpdateState();
    }

    public void ClearManagedStates()
    {
        foreach(var state in states)
        {
            RemoveInList(state.Key);
        }
        UpdateState();
    }

    public void ClearAllStates()
    {
        foreach(var i in states)
        {
            RemoveInList(i.Key);
        }
        UpdateState();
    }
}
