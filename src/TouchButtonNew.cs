/*
 * Restores the object's local scale to one whenever the pointer leaves it, undoing any scaling
 * applied elsewhere; the pointer entering changes nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class TouchButtonNew : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    #region IPointerExitHandler implementation

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }

    #endregion

    void Awake()
    {
    }

    #region IPointerEnterHandler implementation

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
    }

    #endregion
}
