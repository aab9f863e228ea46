/*
 * Draws an editor gizmo in m_Color over the 2D collider on the same object. A BoxCollider2D gets a
 * four-line outline and a CircleCollider2D gets a solid sphere. OnEnable chooses the collider once
 * and prefers the box when both exist. OnDrawGizmos reads the current size, offset or radius on
 * every draw, so edits to the collider show at once. Drawing uses the object's local space, so the
 * transform's position, rotation and scale all apply to the shape.
 */
using UnityEngine;

/// <summary>
/// 绘制DamageBox的显示范围
/// </summary>
public class DamageBoxGizmo : MonoBehaviour
{
    public Color m_Color = Color.red;
    //BoxCollider2D
    private BoxCollider2D boxCollider2D;
    //CircleCollider2D
    private CircleCollider2D circleCollider2D;
    //是否是box
    private bool isBoxCollider;
    //大小
    private Vector2 size;
    //偏移
    private Vector2 offset;
    //gizmo起点 
    private Vector3 beginPoint;
    //gizmo终点
    private Vector3 endPoint;

    /// <summary>
    /// If neither collider is present, both references stay null and isBoxCollider stays false, so
    /// OnDrawGizmos draws nothing.
    /// </summary>
    void OnEnable()
    {
        if (transform.HasComponent<BoxCollider2D>())
        {
            boxCollider2D = GetComponent<BoxCollider2D>();
            isBoxCollider = true;
        }
        else if (transform.HasComponent<CircleCollider2D>())
        {
            circleCollider2D = GetComponent<CircleCollider2D>();
            isBoxCollider = false;
        }
    }

    void OnDrawGizmos()
    {
        //备份旧矩阵
        var tempMatrix = Gizmos.matrix;
        //保存当前操作对象本身的矩阵
        Gizmos.matrix = transform.localToWorldMatrix;

        // Gizmos.color is global state, so the old value is kept here and put back at the end for
        // gizmos drawn after this one.
        var oldColor = Gizmos.color;
        Gizmos.color = m_Color;
        if (isBoxCollider)
        {
            size = boxCollider2D.size;
            offset = boxCollider2D.offset;

            // Corners are offset plus or minus half the size. For size (2, 1) and offset (0, 0),
            // the edges run from (-1,-0.5) to (1,-0.5), then to (1,0.5), then to (-1,0.5), and
            // back to the start.
            beginPoint = new Vector3(offset.x - (size.x / 2), offset.y - (size.y / 2), 0);
            endPoint = new Vector3(offset.x + (size.x / 2), offset.y - (size.y / 2), 0);
            Gizmos.DrawLine(beginPoint, endPoint);

            beginPoint = new Vector3(offset.x + (size.x / 2), offset.y - (size.y / 2), 0);
            endPoint = new Vector3(offset.x + (size.x / 2), offset.y + (size.y / 2), 0);
            Gizmos.DrawLine(beginPoint, endPoint);

            beginPoint = new Vector3(offset.x + (size.x / 2), offset.y + (size.y / 2), 0);
            endPoint = new Vector3(offset.x - (size.x / 2), offset.y + (size.y / 2), 0);
            Gizmos.DrawLine(beginPoint, endPoint);

            beginPoint = new Vector3(offset.x - (size.x / 2), offset.y + (size.y / 2), 0);
            endPoint = new Vector3(offset.x - (size.x / 2), offset.y - (size.y / 2), 0);
            Gizmos.DrawLine(beginPoint, endPoint);
        }
        else if (circleCollider2D != null)
        {
            offset = circleCollider2D.offset;
            // The sphere is drawn through the local matrix, so a non-uniform scale stretches it.
            Gizmos.DrawSphere(offset, circleCollider2D.radius);
        }

        // Both the color and the matrix are restored, which leaves the shared Gizmos state as it
        // was on entry.
        Gizmos.color = oldColor;
        Gizmos.matrix = tempMatrix;
    }
}
