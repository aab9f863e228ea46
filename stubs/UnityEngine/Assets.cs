// Stand-in for Unity's asset types: ScriptableObject, TextAsset, and the art placeholders Sprite and AudioClip.
namespace UnityEngine
{
    /// <summary>A data object that lives outside scenes (a .asset file).</summary>
    public class ScriptableObject : Object { }

    /// <summary>The contents of a text file in Resources.</summary>
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    /// <summary>Art placeholder: carries only its name.</summary>
    public class Sprite : Object { }

    /// <summary>Sound placeholder: carries only its name.</summary>
    public class AudioClip : Object { }
}
