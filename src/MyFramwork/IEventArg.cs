/*
 * Marker for the listener wrappers EventManager stores under one dictionary, whatever their
 * argument form.
 */
namespace MyFramwork
{
    public interface IEventArg
    {
    }
}
