/*
 * Stack of IState objects kept in a list whose last element is the top: Push appends, Pop and Peek
 * use the end, and Previous reads the entry below it.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateModel
{
    private List<IState> _states = new List<IState>();

    public StateModel ()
	{
    
    }

    public void Push(IState state) {
        _states.Add(state);
    }

    /// <summary>
    /// Gives null on an empty stack rather than throwing.
    /// </summary>
    public IState Pop() {
        if(_states.Count > 0) {
            IState returnState = _states[_states.Count  - 1];
            _states.RemoveAt(_states.Count - 1);
            return returnState;
        }
        return null;
    }

    public IState Peek() {
        if(_states.Count > 0) {
            return _states[_states.Count - 1];
        }
        return null;
    }

    public IState Previous() {
        if(_states.Count > 1) {
            return _states[_states.Count - 2];
        }
        return null;
    }

    public bool NotEmpty() {
        return _states.Count > 0;
    }

    /// <summary>
    /// Indexes from the bottom, so 0 is the first state pushed; an index at or past Count gives
    /// null.
    /// </summary>
    public IState GetStateAt(int index) {
        if (_states.Count > index) {
            return _states[index];
        }
        return null;
    }

    public int Count() {
        return _states.Count;
    }
}
