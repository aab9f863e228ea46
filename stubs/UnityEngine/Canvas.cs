// Stand-in for Unity's UnityEngine.Canvas: the root of a screen's UI, under which graphics are hit by pointer raycasts.
namespace UnityEngine
{
    /// <summary>Marks the root of the UI; graphics under it take part in EventSystem raycasts.</summary>
    public class Canvas : Behaviour
    {
    }
}
