/*
 * Drives a Unity Animator from a parent Character's animation-state events, playing the state
 * named after each enum value. Start finds the Character, subscribes AnimationStateChanged, takes
 * the Animator on this object and registers itself on the character. For ass_ground_right_0 it
 * looks up that clip's length in the controller, and after that many seconds it deals 1000 damage
 * to its own character.
 */
using UnityEngine;
using System.Collections;

namespace ZendaRa.StrategyGameKit
{
    public class AnimationBridgeForAnimator : MonoBehaviour
    {
        public Animator Animator
        {
            get
            {
                return animator;
            }
        }

        protected Animator animator;

        protected Character character;

        private void Start()
        {
            // Start runs after every Awake, so the Character and its event exist by then. Both
            // lookups search this object and then its parents.
            character = GetComponentInParent<Character>();
            if (character == null)
            {
                character = GetComponentInParent<Character>();
            }
            character.ChangeAnimationState += AnimationStateChanged;
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }
            character.AnimationBridgeForAnimator = this;
        }

        private void OnDestroy()
        {
            if (character != null)
            {
                character.ChangeAnimationState -= AnimationStateChanged;
            }
        }

        protected void AnimationStateChanged(object sender, AnimationEventArgs args)
        {
            string animName = args.State.AsString();
            if (animator != null)
            {
                // Play takes the state name, and the clip-length lookup below uses the same text
                // as a clip name, so the state and its clip must share a name.
                animator.Play(animName);
                switch (animName)
                {
               
                    case "ass_ground_right_0":
                        StartCoroutine(FinishAss(GetClipLength(animator, animName)));
                        break;
                   
           
                    default:
                        break;
                }
            }
        }
        /// <summary>  
        /// 获取指定Animator的动画长度  
        /// </summary>  
        public float GetClipLength(Animator animator, string clipName)
        {
            if (null == animator || string.IsNullOrEmpty(clipName) || null == animator.runtimeAnimatorController)
            {
                return 0;
            }
            RuntimeAnimatorController ac = animator.runtimeAnimatorController;  //动画控制器  
            AnimationClip[] acs = ac.animationClips;//动画片段  
            if (acs == null || acs.Length <= 0)
            {
                return 0;
            }
            for (int i = 0, len = acs.Length; i < len; i++)
            {
                AnimationClip animationClip = ac.animationClips[i]; //动画片段  
                if (null != animationClip && animationClip.name == clipName)
                {
                    return animationClip.length;
                }
            }
            return 0;
        }

        

        public void Update()
        {
        }
        

        private IEnumerator FinishAss(float time)
        {
            yield return new WaitForSeconds(time);
            character.Damage(null, 1000, Character.DeadType.Normal);
        }

        private IEnumerator FinishTakeOutGun(float time)
        {
            yield return new WaitForSeconds(time);
        }
    }
}
