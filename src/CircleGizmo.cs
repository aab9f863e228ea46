/*
 * Draws a circle outline as a scene gizmo in the XY plane of m_Transform's local space. The
 * outline is built from straight segments, and m_Theta sets the angle step between them. Init sets
 * the target, radius, step and editor text. OnEnable builds the GUIStyle that SetStyle edits, so
 * SetStyle needs OnEnable to have run first.
 */
using UnityEngine;

public class CircleGizmo : PolygonGizmo {
    public Transform m_Transform;
    public Color m_Color = Color.yellow;
    public float m_Radius;
    /// <summary>
    /// Radians between sampled points; OnDrawGizmos raises any value under 0.0001 to that floor.
    /// </summary>
    public float m_Theta; // 0-2L 越小越精细
    private GUIStyle style;

    void OnEnable()
    {
        style = new GUIStyle();
        style.normal.textColor = Color.white;
        style.fontSize = 14;
    }
    /// <summary>
    /// m_Transform 中心点计算方法
    /// </summary>
    /// <param name="radius">半径</param>
    /// <param name="smoothFactor">平滑因子</param>
    public string Init(Transform transform,string text,float radius = 1f, float smoothFactor = 0.1f) {

        m_Transform = transform;
        m_Radius = radius;
        m_Theta = smoothFactor;
        this.EditorText=text;
        return  this.EditorText;
    }
    public string Init(Transform transform,Color color,string text,float radius = 1f, float smoothFactor = 0.1f) {
     
        m_Color=color;
        Init(transform, text,radius, smoothFactor);
        this.EditorText=text;
        return this.EditorText;

    }
    public void SetStyle(Color textColor,int fontSize){
        style.normal.textColor = textColor;//设置字体颜色
        style.fontSize = fontSize;

    }

    void OnDrawGizmos() {
        if (m_Transform == null)return;
        // A zero or negative step would never reach 2π, so the loop would not end.
        if (m_Theta < 0.0001f) {
            m_Theta = 0.0001f;
        }
        Matrix4x4 oldMatrix = Gizmos.matrix;
        Gizmos.matrix = m_Transform.localToWorldMatrix;//设置坐标转换系
        Color oldColor = Gizmos.color;
        Gizmos.color = m_Color;
        Vector3 beginPoint = Vector3.zero;
        Vector3 firstPoint = Vector3.zero;

        // With m_Theta 0.1, theta runs 0, 0.1, … up to about 6.2, which gives roughly 63 points
        // and 62 segments before the closing one.
        for (float theta = 0; theta < 2 *Mathf.PI;theta+=m_Theta) {
            float x = m_Radius * Mathf.Cos(theta);
            float y = m_Radius * Mathf.Sin(theta);
            Vector3 endPoint = new Vector3(x, y, 0);
            if (theta == 0) {
                firstPoint = endPoint;
            } else {
                Gizmos.DrawLine(beginPoint,endPoint);
            }
            beginPoint = endPoint;
        }
        // Closes the ring from the last sampled point back to the first.
        Gizmos.DrawLine(firstPoint, beginPoint);
        // Puts the earlier color and matrix back so later gizmos draw unaffected.
        Gizmos.color = oldColor;
        Gizmos.matrix = oldMatrix;
    }
}
