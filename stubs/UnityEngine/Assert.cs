// Stand-in for Unity's UnityEngine.Assertions: the namespace the project imports (no member of it is called).
namespace UnityEngine.Assertions
{
    /// <summary>Unity's assertion helpers; the project imports the namespace only.</summary>
    public static class Assert { }
}
