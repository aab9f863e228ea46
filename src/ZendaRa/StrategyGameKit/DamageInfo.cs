/*
 * Carries one hit: the damage box that dealt it, the attacker's velocity, projectile data and
 * optionally the attacking character, plus a settable part, bone name and shoot transform. Only
 * the damage box is fixed after construction, and every other value has a public setter.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DamageInfo
    {
		
        private DamageBox damageBox;
        /// <summary>
        /// character defaults to null, so AttackCharacter stays null unless it is passed here or
        /// set later.
        /// </summary>
        public DamageInfo(DamageBox damageBox, Vector3 causerVelocity, ProjectileData projectileData, Character character = null)
        {
            this.damageBox = damageBox;
            this.damageCauserVelocity = causerVelocity;
            this.ProjectileData = projectileData;
            attackCharacter = character;
        }

        public DamageBox DamageBox
        {
            get { return damageBox; }
        }

		/// <summary>
		/// Getter/Setter for the Character that fired the attack.
		/// </summary>
		/// <value>The attack character.</value>
		public Character AttackCharacter
        {
            get { return attackCharacter; }
            set { attackCharacter = value; }
        }

        public virtual CharacterPart CharacterPart { get; set; }

        public virtual string BoneName {get;set;}

        public virtual ProjectileData ProjectileData {get;set;}

        public virtual Vector3 damageCauserVelocity { get; set; }

		public virtual Transform shootPart { get; set; }
        private Character attackCharacter;
    }
}
