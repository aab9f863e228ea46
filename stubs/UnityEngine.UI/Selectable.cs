// Stand-in for Unity's UnityEngine.UI.Selectable: a UI control that can be made non-interactable.
namespace UnityEngine.UI
{
    /// <summary>Base of the UI controls; a non-interactable control takes no clicks.</summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }
}
