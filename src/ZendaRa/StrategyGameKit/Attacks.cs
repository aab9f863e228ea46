/*
 * Manages a character's attack slots, their cooldowns and the timed spawning of damage boxes,
 * particle effects and projectiles. Init builds a single-entry attack list from the data that
 * InitAttack fills in, then sizes the cooldown arrays to match, and Update ticks the timers down
 * each frame. A caller asks WantsAttack to pick the first slot whose cooldown has run out, then
 * calls Attack, which hands attackData to the overridable DoAttack. FinishAttack, or its delayed
 * coroutine form, restarts that slot's cooldown and tells the character the attack ended. The
 * launch coroutines look up each id in the shared attack config and wait out per-entry delays
 * before spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace ZendaRa.StrategyGameKit
{
    public class Attacks : Movement
    {
        public const float MaxXGap = 1f;
        public const float MaxScreenBoundGap = 0.2f;
        public const float ForceFractor = 5f;

        protected int basicAtttackIndex = 0;
        public List<AttackData> attacks;
        protected int currentAttack;
        protected float[] cooldownTimers;
        protected float[] coolDownTimes;
        private AttackData attackData;
        protected float force;
        protected Vector3 shootVector;

        public Attacks()
            : base()
        {
        }

        /// <summary>
        /// Returns the array itself, so writes by callers change the timers this class ticks.
        /// </summary>
        public float[] CooldownTimers { get { return cooldownTimers; } }

        public float[] CoolDownTimes { get { return coolDownTimes; } }

        /// <summary>
        /// Attacks contributes no animation state; this always reports NONE.
        /// </summary>
        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.NONE;
            }
        }

        /// <summary>
        /// -1 means no slot is selected, and in that case this returns null.
        /// </summary>
        public virtual AttackData CurrentAttackData { get { return (currentAttack != -1) ? attacks[currentAttack] : null; } }

        public AttackData AttackData
        {
            get
            {
                return attackData;
            }

            set
            {
                attackData = value;
            }
        }

        /// <summary>
        /// Order matters: attackData must exist before InitAttack fills it, and InitAttack must run
        /// before the arrays are sized. With the default data this gives coolDownTimes [0.1] and
        /// cooldownTimers [0].
        /// </summary>
        public override Movement Init(Character character)
        {
            base.Init(character);

            currentAttack = -1;
            attacks = new List<AttackData>();
            attackData = new AttackData();

            InitAttack();
            attacks.Add(attackData);

            cooldownTimers = new float[attacks.Count];
            coolDownTimes = new float[attacks.Count];
            for (int i = 0; i < coolDownTimes.Length; i++)
            {
                // Cd is copied as a float, so changing an entry's Cd after Init does not change
                // its cooldown length.
                coolDownTimes[i] = attacks[i].Cd;
                cooldownTimers[i] = 0;
            }
            // Leaves no slot selected until WantsAttack picks one.
            currentAttack = -1;

            return this;
        }

        /// <summary>
        /// The default sets only a 0.1 second cooldown; overrides fill in the rest of attackData.
        /// </summary>
        public virtual void InitAttack()
        {
            attackData.Cd = 0.1f;
        }

        void Update()
        {
            OnUpdate();
        }

        public virtual void OnUpdate()
        {
            // The null check covers frames before Init. Timers count down only while positive, so
            // they can end below zero (0.05 minus a 0.1 frame gives -0.05), and WantsAttack treats
            // any value of 0 or less as ready.
            if (cooldownTimers != null)
                for (int i = 0; i < cooldownTimers.Length; i++)
                    if (cooldownTimers[i] > 0)
                        cooldownTimers[i] -= Time.deltaTime;
        }

        /// <summary>
        /// Has a side effect: it stores the lowest ready index in currentAttack, which FinishAttack
        /// later uses to restart that slot's cooldown.
        /// </summary>
        public virtual bool WantsAttack()
        {
            if (!this.enabled)
                return false;

            for (int i = 0; i < attacks.Count; i++)
            {
                if (cooldownTimers[i] <= 0)
                {
                    currentAttack = i;
                    return true;
                }
            }
            return false;
        }

        public virtual void Attack()
        {
            // Stops every coroutine on this component, so pending launch coroutines or a running
            // FinishAttack2 from an earlier attack are cancelled before the new one starts.
            StopAllCoroutines();
            DoAttack(attackData);
        }

        /// <summary>
        /// Example: with slot 0 selected and Cd 0.1, the timer becomes 0.1, so WantsAttack skips
        /// slot 0 for about 0.1 seconds of frames. The selection is cleared before the character is
        /// notified.
        /// </summary>
        public virtual void FinishAttack()
        {
            if (cooldownTimers != null)
                if (currentAttack != -1)
                    cooldownTimers[currentAttack] = coolDownTimes[currentAttack];

            currentAttack = -1;
            character.FinishedAttack();
        }

        /// <summary>
        /// Does the same as FinishAttack after a fixed 0.1 second wait; a call to Attack during
        /// that wait cancels it.
        /// </summary>
        public virtual IEnumerator FinishAttack2()
        {
            yield return new WaitForSeconds(0.1f);
            if (cooldownTimers != null)
                if (currentAttack != -1)
                    cooldownTimers[currentAttack] = coolDownTimes[currentAttack];

            currentAttack = -1;
            character.FinishedAttack();
        }

		protected Vector3 ScreenToWorld(Vector3 tAxis)
		{
			// ScreenToWorldPoint reads z as the distance from the camera, so the input z is
			// replaced with the camera distance.
			tAxis.z = CameraMove.Instance.CameraDistance;
			return CameraMove.Instance.MainCamera.ScreenToWorldPoint(tAxis);
		}
		protected virtual void DoAttack(AttackData attackData)
        {
        }

        /// <summary>
        /// Ids are handled in order, and each delay is waited before its own entry, so delays add
        /// up: 0.2 and 0.3 spawn boxes at 0.2 and 0.5 seconds.
        /// </summary>
        protected virtual IEnumerator LauchDamageBox(string[] segmentArray)
        {
            for (int i = 0; i < segmentArray.Length; i++)
            {
                string damageBoxId = segmentArray[i];
                DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[damageBoxId];
                if (damageBoxData.delayTime > 0)
                {
                    yield return new WaitForSeconds(damageBoxData.delayTime);
                }

                // Pushes the character in its facing direction before the box spawns.
                if (damageBoxData.parentShift > 0)
                {
                    character.PushCharacter(damageBoxData.parentShift, damageBoxData.parentShiftTime, character.LastFacedDirection);
                }


                DamageBox.CreateDamageBox(damageBoxData,
                       character, character.RightSidesPosition, character.LastFacedDirection, character.Velocity);
            }
        }
        /// <summary>
        /// Uses effectDelayTime, which is timed separately from the damage box delayTime, so
        /// effects and hits can be offset from each other.
        /// </summary>
        protected virtual IEnumerator PlayDamageBoxParticle(string[] segmentArray)
        {
            for (int i = 0; i < segmentArray.Length; i++)
            {
                string damageBoxId = segmentArray[i];
                DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[damageBoxId];
                if (damageBoxData.effectDelayTime > 0)
                {
                    yield return new WaitForSeconds(damageBoxData.effectDelayTime);
                }

                Singleton<ParticleManager>.Instance.PlayEffect(damageBoxData.effectId, character.RightSidesPosition,
                    character.transform, character.LastFacedDirection);
            }
        }

        /// <summary>
        /// The launch effect plays at RightSidesPosition, but the projectile starts at this
        /// component's own position and is aimed along the shootVector field.
        /// </summary>
        protected virtual IEnumerator LauchProjectile(string[] segmentArray)
        {
            for (int i = 0; i < segmentArray.Length; i++)
            {
                string projectileId = segmentArray[i];
                ProjectileData projectileData = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary[projectileId];
                if (projectileData.delayTime > 0)
                {
                    yield return new WaitForSeconds(projectileData.delayTime);
                }

                if (projectileData.parentShift > 0)
                {
                    character.PushCharacter(projectileData.parentShift, projectileData.parentShiftTime, character.LastFacedDirection);
                }

                Singleton<ParticleManager>.Instance.PlayEffect(projectileData.launchEffectId, character.RightSidesPosition,
                   character.transform, character.LastFacedDirection);

                Projectile.CreateProjectile(projectileData, character,
                transform.position, shootVector, character.LastFacedDirection);
            }
        }

    }
}
