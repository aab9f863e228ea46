// Stand-in for Unity's UnityEngine.Renderer and SpriteRenderer: components the project only looks up.
namespace UnityEngine
{
    /// <summary>Draws its object; nothing is drawn on this machine.</summary>
    public class Renderer : Component
    {
    }

    /// <summary>Draws a sprite; the project only keeps a reference to it.</summary>
    public class SpriteRenderer : Renderer
    {
    }
}
