/*
 * Runs an owner's current State<T> and an optional global state. The states are shared singletons,
 * so the owner is written into a state before each Enter, Execute and Exit. The initial state is
 * entered when the machine is created. ChangeState may be called from inside Execute or from event
 * handlers; it exits the old state and enters the new one at once.
 */
public class StateMachine<T>
{
    private T m_owner;
    private State<T> m_currentState;
    private State<T> m_globalState;

    public StateMachine(T owner, State<T> initial) : this(owner, initial, null)
    {
    }

    public StateMachine(T owner, State<T> initial, State<T> global)
    {
        m_owner = owner;
        m_globalState = global;
        m_currentState = initial;
        m_currentState.owner = m_owner;
        m_currentState.Enter();
    }

    /// <summary>
    /// Runs the global state first, then the current one.
    /// </summary>
    public void SMUpDate()
    {
        if (m_globalState != null)
        {
            m_globalState.owner = m_owner;
            m_globalState.Execute();
        }
        m_currentState.owner = m_owner;
        m_currentState.Execute();
    }

    public void ChangeState(State<T> newState)
    {
        m_currentState.owner = m_owner;
        m_currentState.Exit();
        m_currentState = newState;
        m_currentState.owner = m_owner;
        m_currentState.Enter();
    }
}
