// Stand-in for the engine's UnityEngine.EventSystems namespace; the game names it in using lines only.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
