/*
 * The state stack, kept in a StateModel whose top is the current state. ChangeState ends the
 * current state and puts the new one in its place; PushState pauses the current state and puts
 * the new one over it; PopState ends the current state and resumes the one below. A new state is
 * on the stack before its OnStart runs, so it is the current state there. UpdateCurrentState
 * runs the current state's OnUpdate once.
 */
public class StateManager
{
    private StateModel _stateModel = new StateModel();

    public StateManager()
    {

    }

    public void ChangeState(IState state)
    {
        IState current = _stateModel.Pop();
        if (current != null)
        {
            current.OnEnd();
        }
        _stateModel.Push(state);
        state.OnStart();
    }

    public void PushState(IState state)
    {
        IState current = _stateModel.Peek();
        if (current != null)
        {
            current.OnPause();
        }
        _stateModel.Push(state);
        state.OnStart();
    }

    public void PopState()
    {
        IState current = _stateModel.Pop();
        if (current != null)
        {
            current.OnEnd();
        }
        IState below = _stateModel.Peek();
        if (below != null)
        {
            below.OnResume();
        }
    }

    public IState GetCurrentState()
    {
        return _stateModel.Peek();
    }

    public void UpdateCurrentState()
    {
        IState current = _stateModel.Peek();
        if (current != null)
        {
            current.OnUpdate();
        }
    }
}
