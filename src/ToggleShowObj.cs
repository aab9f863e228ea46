/*
 * Shows or hides front on request and ignores a null front; bg is not touched here.
 */
using UnityEngine;

public class ToggleShowObj : MonoBehaviour
{
    public GameObject bg;
    public GameObject front;

    public void Display(bool isShow)
    {
        if (front != null)
        {
            
            front.SetActive(isShow);
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
