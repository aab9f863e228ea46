/*
 * Drives a character's Spine skeletons from its animation-state events and runs the timed fight
 * sequences those clips start. Awake finds the Character on this object or a parent and subscribes
 * AnimationStateChanged to its ChangeAnimationState. It also registers itself as that character's
 * AnimationBridge, which lets other bridges read the player's current clip. AnimationStateChanged
 * sets clip names and looping on up to three skeletons, then starts coroutines timed by clip
 * lengths. ReturnIdle goes back to idle, DelayPlayAnimation plays an enemy's death with blood and
 * sounds, BossEffect puts blood on the scene's boss, and ChangeGround makes an entering enemy
 * shoot the player after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using ZendaRa.StrategyGameKit;
using System;

namespace ZendaRa.StrategyGameKit
{
    public class AnimationBridge : MonoBehaviour
    {
        /// <summary>
        /// Primary skeleton. If it is left unset, Awake takes the one on this object. Its track 0
        /// clip sets the length of the timed coroutines started below.
        /// </summary>
        public SkeletonAnimation skeletonAnimation;

        /// <summary>
        /// Secondary skeletons. skeletonAnimation2 mirrors the primary for idle, player death and
        /// entrance clips, and skeletonAnimation3 only receives replace_attackgun0. Neither one is
        /// looked up, so each must be assigned wherever those states can occur.
        /// </summary>
        public SkeletonAnimation skeletonAnimation2;
        public SkeletonAnimation skeletonAnimation3;

        protected Character character;

        public float rollRatio;

        /// <summary>
        /// Seconds to wait before the player's boss blood effect and before an enemy's death
        /// sequence.
        /// </summary>
        public float delayPlayTime = 0;

        public bool isChangeDir;

        private void Awake()
        {
            // Falling back to the parent lets the bridge sit on a child object that holds the
            // skeleton.
            character = GetComponent<Character>();
            if(character == null)
            {
                character = GetComponentInParent<Character>();
            }
            character.ChangeAnimationState += AnimationStateChanged;
            if(skeletonAnimation == null)
            {
                skeletonAnimation = GetComponent<SkeletonAnimation>();
            }
            // Spine events from the primary skeleton's state go to HandleAnimationEvent, and
            // OnDisable removes this handler.
            skeletonAnimation.state.Event += HandleAnimationEvent;
            // Registering here lets DelayPlayAnimation and BossEffect read the player's clip
            // through mainCharacter.AnimationBridge.
            character.AnimationBridge = this;
        }

        private  void HandleAnimationEvent(TrackEntry trackEntry, Spine.Event e) {
            string em = e.Data.name;

            if (character.ai == null)
            {
            }
		}

        public void FixedUpdate()
        {
        }

        private void OnDisable()
        {
      	  	skeletonAnimation.state.Event -= HandleAnimationEvent;  
        }

        private void OnDestroy()
        {
            if (character != null)
            {
                // Guarded because Awake may have found no Character.
                character.ChangeAnimationState -= AnimationStateChanged;  
            }
        }

        protected void AnimationStateChanged(object sender, AnimationEventArgs args)
        {
            // The enum name is used verbatim as the Spine clip name, so each handled state needs a
            // clip of the same name on the skeleton.
            string animName = args.State.AsString();
            // Two switches run in turn on the same state. No state appears in both, so at most one
            // case acts.
            switch (args.State)
            {
                case AnimationState.idle:
                    // Idle loops on both skeletons.
                    skeletonAnimation.loop = true;
                    skeletonAnimation.AnimationName = animName;
                    skeletonAnimation2.loop = true;
                    skeletonAnimation2.AnimationName = animName;
       
                    break;
                case AnimationState.attack0_0:
                case AnimationState.attack0_45:
                case AnimationState.attack0_80:
                case AnimationState.attack0_f20:
                case AnimationState.attack1_0:
                case AnimationState.attack1_45:
                case AnimationState.attack1_80:
                case AnimationState.attack1_f20:
                case AnimationState.attack2_0:
                case AnimationState.attack2_45:
                case AnimationState.attack2_80:
                case AnimationState.attack2_f20:
                case AnimationState.attack3_0:
                case AnimationState.attack3_45:
                case AnimationState.attack3_80:
                case AnimationState.attack3_f20:
                case AnimationState.attack4_0:
                case AnimationState.attack4_45:
                case AnimationState.attack4_80:
                case AnimationState.attack4_f20:
                case AnimationState.attack5_0:
                case AnimationState.attack5_45:
                case AnimationState.attack5_80:
                case AnimationState.attack5_f20:
                    // Only the player plays attack clips here, and enemies ignore these states.
                    // The duration is read from track 0 right after AnimationName is set, so
                    // ReturnIdle is timed by the new clip.
                    if (character.CharacterType == CharacterType.Player)
                    {
                        skeletonAnimation.loop = false;
                        skeletonAnimation.AnimationName = animName;
                        StartCoroutine(BossEffect(delayPlayTime));
                        StartCoroutine(ReturnIdle(skeletonAnimation.state.GetCurrent(0).animation.duration));
                    }
                    else
                    {
                    }

                    break;
                case AnimationState.attack_x:
                    // attack_x plays for any character type, on the primary skeleton only, and
                    // returns to idle after one play.
                    skeletonAnimation.loop = false;
                    skeletonAnimation.AnimationName = animName;
                    StartCoroutine(ReturnIdle(skeletonAnimation.state.GetCurrent(0).animation.duration));
                    break;
                default:
                    break;
            }
            switch (args.State)
            {
                case AnimationState.die0:
                case AnimationState.die1:
                case AnimationState.die2:
                case AnimationState.die3:
                    // Enemies wait delayPlayTime and then run DelayPlayAnimation, which picks its
                    // own die clip. The player instead plays a clip chosen by the recorded
                    // deadType.
                    if (character.CharacterType != CharacterType.Player)
                    {
                        StartCoroutine(DelayPlayAnimation(delayPlayTime, skeletonAnimation.AnimationName, false));

                    }
                else
                    {

                        if (CustomData.Instance.dataUnion.deadType == DeadType.Normal)
                        {
                            skeletonAnimation.loop = false;
                            // Integer Random.Range excludes its upper bound, so this yields
                            // attack3_failure or attack4_failure.
                            skeletonAnimation.AnimationName = "attack" + UnityEngine.Random.Range(3, 5) + "_failure";
                            skeletonAnimation2.loop = false;
                            skeletonAnimation2.AnimationName = skeletonAnimation.AnimationName;
                        }
                        // MonsterKill and KnifeKill both play the requested die clip on both
                        // skeletons. Any other deadType besides Normal leaves the clips unchanged.
                        if(CustomData.Instance.dataUnion.deadType == DeadType.MonsterKill)
                        {
                            skeletonAnimation.loop = false;
                            skeletonAnimation.AnimationName = animName;

                            skeletonAnimation2.loop = false;
                            skeletonAnimation2.AnimationName = animName;
                        }
                        if (CustomData.Instance.dataUnion.deadType == DeadType.KnifeKill)
                        {
                            skeletonAnimation.loop = false;
                            skeletonAnimation.AnimationName = animName;
                            skeletonAnimation2.loop = false;
                            skeletonAnimation2.AnimationName = animName;
                        }
                    }
                    break;
                case AnimationState.enter_stag:
                case AnimationState.enter_stage:
                    skeletonAnimation.loop = false;
                    skeletonAnimation.AnimationName = animName;
                    skeletonAnimation2.loop = false;
                    skeletonAnimation2.AnimationName = animName;
                    // ChangeGround is timed from the entrance clip's length.
                    StartCoroutine(ChangeGround(skeletonAnimation.state.GetCurrent(0).animation.duration));
                    break;
                case AnimationState.attackgun5:
                    // attackgun5 loops on the primary skeleton only.
                    skeletonAnimation.loop = true;
                    skeletonAnimation.AnimationName = animName;
                    break;
                case AnimationState.replace_attackgun0:
                    // String concatenation gives the enum name, the same text AsString returns.
                    // The wait below still uses the primary skeleton's clip length.
                    skeletonAnimation3.AnimationName = ""+args.State;
                    StartCoroutine(CanChangeWeapon(skeletonAnimation.state.GetCurrent(0).animation.duration));
                    break;
                default:
                    break;
            }
        }

        public void StartAttack(string name,bool isLoop)
        {
        }

        /// <summary>
        /// Enemy death sequence, started after delayPlayTime. After the wait it shows the player's
        /// muzzle flash at mainCharacter.shootPos, facing opposite this character's x scale, and
        /// plays the shot sound. It then adds voice, knife or blood effects according to this
        /// character's type.
        /// </summary>
        public IEnumerator DelayPlayAnimation(float time,string name,bool isLoop)
        {
            yield return new WaitForSeconds(time);
            Singleton<ParticleManager>.Instance.PlayEffect("Fight/SparkyMuzzleFire", CustomData.Instance.dataUnion.mainCharacter.shootPos.position, null, -(int)character.transform.localScale.x, false);
            AudioManager.Instance.PlayTone("NormalAttack");
            if (character.CharacterType == CharacterType.Opponent || character.CharacterType == CharacterType.Boss || character.CharacterType == CharacterType.Ragdoll)
            {
                if(character.isReverse)
                {
                    // isReverse picks the voice set: a woman variant 0 or 1, or a man variant 0 to
                    // 2, since integer Random.Range excludes its upper bound.
                    int r = UnityEngine.Random.Range(0, 2);
                    AudioManager.Instance.PlayTone("Woman_Dead" + r);
                }
                else
                {
                    int r = UnityEngine.Random.Range(0, 3);
                    AudioManager.Instance.PlayTone("Man_Dead" + r);
                }
                
            }
            // Knife characters get only a sound and a spark, and the die clip below is not played
            // for them.
            if(character.CharacterType == CharacterType.Knife)
            {
                AudioManager.Instance.PlayTone("Knife_Fly");
                Singleton<ParticleManager>.Instance.PlayEffect("EffectsData/Prefab/Small_Spark", character.transform.position, null, -(int)character.transform.localScale.x, false);
            }

            if (character.CharacterType == CharacterType.Opponent || character.CharacterType == CharacterType.Boss || character.CharacterType == CharacterType.Ragdoll)
            {
                Debugx.Log(character.GetComponent<OpponentDeathMovement>().ani.ToString());
                // The death movement is stopped before the die clip is chosen.
                character.GetComponent<OpponentDeathMovement>().isCanMove = false;
                float bloodOffsetScale = 1f;

                // The player's current clip decides the hit zone. An f20 attack puts blood at the
                // chest up to 1.5 units above (bloodOffsetScale 1 × 1.5) and plays die0 or die1. Any other
                // attack puts it up to 1.5 below the belly and plays die2 or die3.
                if (CustomData.Instance.dataUnion.mainCharacter.AnimationBridge.skeletonAnimation.AnimationName.Contains("f20"))
                {
                    Debugx.Log("chest play animation");
                    Singleton<ParticleManager>.Instance.PlayEffect("EffectsData/Prefab/Blood_1", character.chestPoint.position + Vector3.up * UnityEngine.Random.Range(0, bloodOffsetScale * 1.5f), null, -(int)character.transform.localScale.x, false);

                    
                    // AnimationStateChanged passes false for isLoop, so the die clip plays once.
                    skeletonAnimation.loop = isLoop;
                    skeletonAnimation.AnimationName = UnityEngine.Random.Range(0, 2) == 0 ? "die0" : "die1";

                }
                else
                {
                    Debugx.Log("belly play animation");
                    Singleton<ParticleManager>.Instance.PlayEffect("EffectsData/Prefab/Blood_1", character.bellyPoint.position + Vector3.up * UnityEngine.Random.Range(-bloodOffsetScale * 1.5f, 0), null, -(int)character.transform.localScale.x, false);
                      
                    skeletonAnimation.loop = isLoop;
                    skeletonAnimation.AnimationName = UnityEngine.Random.Range(0, 2) == 0 ? "die2" : "die3"; 

                }


            }

        }

        /// <summary>
        /// Ends the character's current attack through Attacks.FinishAttack once the given time has
        /// passed.
        /// </summary>
        private IEnumerator CountAnimationStop(float time)
        {
            yield return new WaitForSeconds(time);
     
            character.Attacks.FinishAttack();
        }

        private IEnumerator CanChangeWeapon(float time)
        {
            yield return new WaitForSeconds(time);
        }

        /// <summary>
        /// Started after delayPlayTime on a player attack. While the scene boss has Blood above
        /// zero, it uses the same rule as DelayPlayAnimation: an f20 clip puts blood 0 to 1.5 units
        /// above chestPoint, and any other clip puts it 0 to 1.5 below bellyPoint.
        /// </summary>
        private IEnumerator BossEffect(float time)
        {
            yield return new WaitForSeconds(time);

            Character boss = FightSceneManager.instance.boss;
            if(boss!=null&&boss.Blood>0)
            {
                if (CustomData.Instance.dataUnion.mainCharacter.AnimationBridge.skeletonAnimation.AnimationName.Contains("f20"))
                {
                    Debugx.Log("chest play animation");
                    Singleton<ParticleManager>.Instance.PlayEffect("EffectsData/Prefab/Blood_1", boss.chestPoint.position + Vector3.up * UnityEngine.Random.Range(0, 1.5f), null, -(int)boss.transform.localScale.x, false);
                }
                else
                {
                    Debugx.Log("belly play animation");
                    Singleton<ParticleManager>.Instance.PlayEffect("EffectsData/Prefab/Blood_1", boss.bellyPoint.position + Vector3.up * UnityEngine.Random.Range(-1.5f, 0), null, -(int)boss.transform.localScale.x, false);
                }
            }


        }

        /// <summary>
        /// Switches back to idle through groundMovement.SetAnimation once the attack clip's length
        /// has passed.
        /// </summary>
        private IEnumerator ReturnIdle(float time)
        {
            yield return new WaitForSeconds(time);
            character.groundMovement.SetAnimation(AnimationState.idle);
        }

        /// <summary>
        /// Entrance follow-up for enemies, resuming 0.15 s before the entrance clip ends. Blood is
        /// checked after each wait, since the enemy may be killed during either one.
        /// </summary>
        public IEnumerator ChangeGround(float time)
        {
            yield return new WaitForSeconds( time-0.15f);
            if (character.Blood > 0)
            {
                character.GetComponent<OpponentGroundMovement>().isStart = true;
                // While normal play has not started, the tutorial mask is shown. For ragdolls its
                // slider and guides follow isReverse: not reversed gives x scale 1, guide1 and
                // TeacherSlider, and reversed gives x scale -1, guide2 and TeacherSliderR.
                if (!FightSceneManager.instance.isCanStartNormal)
                {
                    FightSceneView.Instance.teacher_mask.SetActive(true);

                    if (character.isReverse == false && character.CharacterType == CharacterType.Ragdoll)
                    {
                        Transform tr = FightSceneView.Instance.teacher_mask.transform;
                        tr.FindDeepChild("slider").localScale = new Vector3(1, 1, 1);
                        tr.FindDeepChild("guide2").gameObject.SetActive(false);
                        tr.FindDeepChild("guide1").gameObject.SetActive(true);
                        Animator animator = FightSceneView.Instance.teacher_mask.GetComponent<Animator>();
                        animator.Play("TeacherSlider");
                    }
                    if (character.isReverse == true && character.CharacterType == CharacterType.Ragdoll)
                    {
                        Transform tr = FightSceneView.Instance.teacher_mask.transform;
                        tr.FindDeepChild("slider").localScale = new Vector3(-1, 1, 1);
                        tr.FindDeepChild("guide2").gameObject.SetActive(true);
                        tr.FindDeepChild("guide1").gameObject.SetActive(false);
                        Animator animator = FightSceneView.Instance.teacher_mask.GetComponent<Animator>();
                        animator.Play("TeacherSliderR");
                    }
                }
                if (character.CharacterType == CharacterType.Ragdoll)
                {
                    // Ragdolls set the tutorial press flag whether or not the mask was shown.
                    FightSceneManager.instance.isCanPressForTeacher = true;
                }

                // A second wait of delayAttackTime, after which the enemy fires if it is still
                // alive.
                yield return new WaitForSeconds(character.delayAttackTime);
                if (character.Blood > 0)
                {
                    
                    skeletonAnimation.loop = false;
                    skeletonAnimation.AnimationName = "attack0_0";
                    skeletonAnimation2.loop = false;
                    skeletonAnimation2.AnimationName = "attack0_0";
                    // Muzzle position: Boss uses child qiangkou6, Opponent and Ragdoll use
                    // qiangkou0 when reversed and qiangkou1 otherwise, and any other type keeps
                    // the world origin.
                    Vector3 pos = Vector3.zero;
                    if (character.CharacterType == CharacterType.Boss)
                     {
                         pos =  transform.FindDeepChild("qiangkou6").position;
                     }
                     if(character.CharacterType == CharacterType.Opponent || character.CharacterType == CharacterType.Ragdoll)
                     {
                        if (character.isReverse)
                        {
                        pos = transform.FindDeepChild("qiangkou0").position;
                        }
                        else
                        {
                        pos = transform.FindDeepChild("qiangkou1").position;
                        }
                  
                    }
               
                    // Unlike the flash in DelayPlayAnimation, this one passes the character's own
                    // x scale sign as its facing.
                    Singleton<ParticleManager>.Instance.PlayEffect("Fight/SparkyMuzzleFire", pos, null, (int)character.transform.localScale.x, false);

                    // deadType is written before the 1000 damage to the player. If this hit raises
                    // the player's die state, AnimationStateChanged therefore takes the
                    // MonsterKill branch.
                    CustomData.Instance.dataUnion.deadType = DeadType.MonsterKill;
                    CustomData.Instance.dataUnion.mainCharacter.Damage(null, 1000, Character.DeadType.Normal);
                    AudioManager.Instance.PlayTone("NormalAttack");

                }
            }
        }

        public void Update()
        {
        }

    }
}
