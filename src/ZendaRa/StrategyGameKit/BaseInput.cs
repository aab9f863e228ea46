/*
 * Base input source whose axes report 0 and whose button getters report ButtonState.NONE, so a
 * subclass overrides only the members it supports while the rest stay idle.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// Base input defining common usages for different 
	/// input functions.
	/// 
	/// Note the virtual functions in this class will be 
	/// over-ridden in the inheriting classes.
	/// </summary>
    public class BaseInput : MonoBehaviour
	{
		public BaseInput(){}

		public virtual float HorizontalAxis{get{return 0;}}
		public virtual int HorizontalAxisDigital{get{return 0;}}
		public virtual ButtonState HorizontalAxisState{get{return ButtonState.NONE;}}
		public virtual float VerticalAxis{get{return 0;}}
		public virtual int VerticalAxisDigital{get{return 0;}}
		public virtual ButtonState VerticalAxisState{get{return ButtonState.NONE;}}
        public virtual ButtonState JumpButton { get { return ButtonState.NONE; } }
		public virtual ButtonState RunButton{get{return ButtonState.NONE;}}
		public virtual ButtonState ActionButton{get{return ButtonState.NONE;}}
		public virtual ButtonState RollingButton{get{return ButtonState.NONE;}}


        public virtual ButtonState ShootButton
        {
            get
            {

                return ButtonState.NONE; 
            }
        }

        /// <summary>
        /// Auto-property with no initializer, so it is null until assigned and must be set before
        /// anything indexes it.
        /// </summary>
        public virtual ButtonState[] WeaponButton
        {
            get;
            set;
        }

        /// <summary>
        /// Also an auto-property, so until assigned it holds the enum's zero value rather than an
        /// explicit NONE.
        /// </summary>
        public virtual ButtonState BulletTimeButton
        {
            get;
            set;
        }

        public virtual ButtonState GetActionButtonState(int index)
        {
           return ButtonState.NONE;
        }

		/// <summary>
		/// Unlike the other defaults this returns true for every index, so a subclass that does not
		/// override it reports every button as pressed.
		/// </summary>
		public virtual bool GetButtonDown(int index){return true;}
		

	}
}
