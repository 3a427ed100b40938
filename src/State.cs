/// <summary>
/// Abstract state bound to an owner of type T, with Enter, Execute and Exit hooks.
/// </summary>
public abstract class State<T>
{
    public T owner;
    public abstract void Enter();
    public abstract void Execute();
    public abstract void Exit();
}
