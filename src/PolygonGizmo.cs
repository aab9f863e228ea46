/*
 * MonoBehaviour base holding an editor text string that CircleGizmo's Init sets.
 */
using UnityEngine;
public class PolygonGizmo : MonoBehaviour{

    public string EditorText;
}
