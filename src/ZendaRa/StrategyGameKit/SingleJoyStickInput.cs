/*
 * Supplies player input through the BaseInput interface, from an on-screen joystick and touch
 * buttons, or from keyboard axes when isKeyboard is set. Awake publishes the component as the
 * static Instance. Init must run before any input property is read, because it finds the joystick
 * and buttons by name under the fight scene view, builds the combined action list and enables the
 * touch controller. The axis properties read either the joystick vector or keyboardDir, and
 * keyboardDir is refreshed only when JoystickInputVector is read in keyboard mode. Button
 * properties pass the touch buttons' states through, and weapon reads consume a DOWN press.
 */
using UnityEngine;
using System.Collections.Generic;
namespace ZendaRa.StrategyGameKit
{
    public class SingleJoyStickInput : BaseInput
    {
        /// <summary>
        /// The component that wakes last replaces any earlier Instance.
        /// </summary>
        public static SingleJoyStickInput Instance;
        /// <summary>
        /// Chooses the source for every axis read except UnNormalizedInputVector, which always
        /// reads the joystick.
        /// </summary>
        public bool isKeyboard = false;

        public SingleJoystick singleJoystick;
        //movement buttons
        public TouchButton rollingButton;
        //attack buttons
        public TouchButton shootButton;
        public TouchButton bulletTimeButton;
        public TouchButton assassinateButton;
        //weapons
        public List<TouchButton> weaponButtons;

        /// <summary>
        /// Indices: rolling 0, shoot 1, bullet time 2, assassinate 3, weapons 4 to 10, as used by
        /// GetActionButtonState.
        /// </summary>
        protected List<TouchButton> actionButtons;

        /// <summary>
        /// Written only by JoystickInputVector in keyboard mode; the keyboard axis properties
        /// return whatever it last stored.
        /// </summary>
        public Vector3 keyboardDir;

        void Awake()
        {
            Instance = this;
        }


        /// <summary>
        /// Every path must match a child name under the fight scene view: Transform.Find returns
        /// null for a missing name, and the GetComponent call that follows then fails.
        /// </summary>
        public  void  Init()
        {
            rollingButton = FightSceneView.Instance.transform.Find("Rolling Button").GetComponent<TouchButton>();
            shootButton = FightSceneView.Instance.transform.Find("Shoot Button").GetComponent<TouchButton>();
            bulletTimeButton = FightSceneView.Instance.transform.Find("Button Time Button").GetComponent<TouchButton>();
            assassinateButton = FightSceneView.Instance.transform.Find("Ass Button").GetComponent<TouchButton>();
            singleJoystick = FightSceneView.Instance.transform.Find("Single Joystick").GetComponent<SingleJoystick>();
            // Weapon indices 0 to 6 map to "Weapon Button" and then "Weapon Button2" through
            // "Weapon Button7".
            weaponButtons = new List<TouchButton>() { FightSceneView.Instance.transform.Find("weapon/Weapon Button").GetComponent<TouchButton>(), FightSceneView.Instance.transform.Find("weapon/Weapon Button2").GetComponent<TouchButton>(), FightSceneView.Instance.transform.Find("weapon/Weapon Button3").GetComponent<TouchButton>(), FightSceneView.Instance.transform.Find("weapon/Weapon Button4").GetComponent<TouchButton>(), FightSceneView.Instance.transform.Find("weapon/Weapon Button5").GetComponent<TouchButton>(), FightSceneView.Instance.transform.Find("weapon/Weapon Button6").GetComponent<TouchButton>(), FightSceneView.Instance.transform.Find("weapon/Weapon Button7").GetComponent<TouchButton>() };

            // Built only after the fields are assigned, so the list holds the found buttons; the
            // weapons are appended after the four action buttons.
            actionButtons = new List<TouchButton>() { rollingButton,shootButton, bulletTimeButton, assassinateButton };
            actionButtons.AddRange(weaponButtons);

            // The background image is assigned before the controller is enabled.
            gameObject.GetComponent<SingleJoystickTouchController>().singleJoystickBackgroundImage = FightSceneView.Instance.transform.Find("Single Joystick").GetComponent<UnityEngine.UI.Image>();
            gameObject.GetComponent<SingleJoystickTouchController>().enabled = true;
        }

        void Start()
        {

         }

        public override float HorizontalAxis
        {
            get { return (isKeyboard ? keyboardDir.x : singleJoystick.InputVector.x); }
        }

        public override float VerticalAxis
        {
            get { return (isKeyboard ? keyboardDir.y : singleJoystick.InputVector.y); }
        }

        /// <summary>
        /// Only the sign is kept: 0.3 gives 1, -0.01 gives -1, and exactly 0 gives 0.
        /// </summary>
        public override int HorizontalAxisDigital
        {
            get
            {
                if (!isKeyboard)
                {
                    if (singleJoystick.InputVector.x > 0)
                        return 1;
                    else if (singleJoystick.InputVector.x < 0)
                        return -1;
                }
                else
                {
                    if (keyboardDir.x > 0)
                        return 1;
                    else if (keyboardDir.x < 0)
                        return -1;
                }
                return 0;
            }
        }

        public override int VerticalAxisDigital
        {
            get
            {
                if (!isKeyboard)
                {
                    if (singleJoystick.InputVector.y > 0)
                        return 1;
                    else if (singleJoystick.InputVector.y < 0)
                        return -1;
                }
                else
                {
                    if (keyboardDir.y > 0)
                        return 1;
                    else if (keyboardDir.y < 0)
                        return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// In keyboard mode this reads Unity's "Horizontal" and "Vertical" axes and stores them in
        /// keyboardDir. Reading this property first refreshes the values the other keyboard axis
        /// properties report.
        /// </summary>
        public virtual Vector3 JoystickInputVector
        {
            get
            {
                Vector3 vec3 = Vector3.zero;
                if (!isKeyboard)
                    vec3 = singleJoystick.InputVector;
                else
                {
                    float horizontal = Input.GetAxis("Horizontal");
                    float vertical = Input.GetAxis("Vertical");
                    vec3 = new Vector3(horizontal, vertical, 0);
                    keyboardDir = vec3;
                }
                return vec3;
            }
        }

        public virtual Vector3 UnNormalizedInputVector
        {
            get { return singleJoystick.UnNormalizedInput; }
        }

        public override ButtonState RollingButton
        {
            get { return rollingButton.ButtonState; }
        }

        public override ButtonState ShootButton
        {
            get { return shootButton.ButtonState; }
        }

        public override ButtonState BulletTimeButton
        {
            get { return bulletTimeButton.ButtonState; }
            // Lets callers overwrite the button's state, for example to clear a press.
            set { bulletTimeButton.ButtonState = value; }
        }

        public ButtonState AssassinateButton
        {
            get { return assassinateButton.ButtonState; }
            set { assassinateButton.ButtonState = value; }
        }

        /// <summary>
        /// -1 means no weapon and returns NONE; any other index must be 0 to 6. A DOWN state is
        /// reset to NONE after it is read, so a press is reported once and a second read in the
        /// same frame gets NONE.
        /// </summary>
        public ButtonState GetWeaponAction(int index)
        {

            if (index != -1)
            {

                ButtonState buttonState = weaponButtons[index].ButtonState;
                if (buttonState == ButtonState.DOWN) weaponButtons[index].ButtonState = ButtonState.NONE;
                return buttonState;
            }
            else return ButtonState.NONE;
        }

        public override ButtonState GetActionButtonState(int index)
        {
            // Returns NONE before Init or when out of range; for example, index 11 is past the 11
            // buttons.
            if ((actionButtons == null) || (index < 0 || index >= actionButtons.Count))
                return ButtonState.NONE;
            return actionButtons[index].ButtonState;
        }
    }
}
