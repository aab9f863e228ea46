/*
 * Draws an editor gizmo, green by default, over the 2D collider on the same object. A
 * BoxCollider2D becomes a four-line outline and a CircleCollider2D becomes a solid sphere.
 * OnEnable picks the collider once and prefers the box when both are present. Each OnDrawGizmos
 * call reads the live size, offset or radius. The shape is drawn under the object's
 * localToWorldMatrix, so it moves, turns and scales with the transform.
 */
using UnityEngine;

/// <summary>
/// 绘制ProjectileGizmo的显示范围
/// </summary>
public class ProjectileGizmo : MonoBehaviour
{
    public Color m_Color = Color.green;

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
    /// When the object has neither collider, both references stay null and isBoxCollider stays
    /// false, so no shape is drawn.
    /// </summary>
    void OnEnable()
    {
        if (transform.HasComponent<BoxCollider2D>())
        {
            boxCollider2D = GetComponent < BoxCollider2D >();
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

        // The global gizmo color is saved here and restored after drawing, so other gizmos keep
        // their own colors.
        var oldColor = Gizmos.color;
        Gizmos.color = m_Color;
        if (isBoxCollider)
        {
            size = boxCollider2D.size;
            offset = boxCollider2D.offset;

            // Each corner is offset plus or minus half the size. With size (4, 2) and offset (1,
            // 0), the edges are bottom (-1,-1) to (3,-1), right side up to (3,1), top back to
            // (-1,1), and left side down to the start.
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
            // The radius is in local units, so the transform's scale also applies to the sphere.
            Gizmos.DrawSphere(offset, circleCollider2D.radius);
        }

        // The color and the matrix are both restored, so later gizmo drawing starts from the same
        // state.
        Gizmos.color = oldColor;
        Gizmos.matrix = tempMatrix;
    }
}
