/*
 * Touch button that keeps a ButtonState and scales itself to 0.8 while that state is DOWN, and
 * back to 1 otherwise. On pointer down it resets the state to NONE, then sets HELD if the pointer
 * is inside bgImage's rect and moving, or DOWN if it is still; pointer up always sets UP. Only
 * assignments through the ButtonState property update the scale, so writing the public buttonState
 * field directly leaves the scale as it was.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// On-screen touch button that tracks its pressed state
	/// and shrinks while it is held down.
	/// </summary>
    public class TouchButton : MonoBehaviour, ITouchButton, IPointerUpHandler, IPointerDownHandler
    {
        public Image bgImage;
        private bool isDown = false;
        public ButtonState buttonState;

        public virtual ButtonState ButtonState
        {
            get
            {
                return buttonState;
            }
            set
            {
                buttonState = value;
                if (buttonState == ButtonState.DOWN)
                {
                    Debugx.Log("缩小");
                    transform.localScale = Vector3.one * 0.8f;
                }
                else {
                    transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// bgImage must be assigned, and the hit test uses Camera.main. A press that lands outside
        /// the rect leaves the state at NONE at normal scale.
        /// </summary>
        protected virtual void UpdateFingerState(PointerEventData ped)
        {
            //多点触摸个数
            int fingerCount = Input.touchCount;
            int touchIndex = -1;

            //移动端
            ButtonState = ButtonState.NONE;
            Vector2 infoPosition = Vector2.zero;

            if (RectTransformUtility.RectangleContainsScreenPoint(bgImage.rectTransform,
                                                                            ped.position,
                    Camera.main))
            {
                // A moving pointer counts as HELD, which keeps scale 1; only a stationary press
                // reaches DOWN and shrinks the button.
                if (ped.IsPointerMoving())
                {
                    ButtonState = ButtonState.HELD;
                }
                else
                {
                    ButtonState = ButtonState.DOWN;
                }
            }
        }

        protected virtual void Released()
        {

        }
        public virtual void OnPointerDown(PointerEventData ped)
        {
            UpdateFingerState(ped);
        }

        public virtual void OnPointerUp(PointerEventData ped)
        {
            // UP is not DOWN, so releasing always restores scale 1.
            ButtonState = ButtonState.UP;
        }
    }
}
