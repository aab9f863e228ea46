/*
 * Death movement that turns the character into a ragdoll when it gains control. GainingControl
 * spawns a weapon prefab from Resources at the "shenzi" collider and pushes it with fixed forces.
 * It then applies the SkeletonRagdoll2D on the "skeleton" child, tweens the "touying" bone, and
 * moves the character's colliders to the "MajorCharacterDeath" layer. Finally it pushes the body
 * rigidbody up and to the left. The reported animation state stays at idle0, set in Init.
 */
using UnityEngine;
using DG.Tweening;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 死亡移动对象（只关注死亡动作相关）
    /// </summary>
    public class DeathMovement : Movement
    {
        private AnimationState animation;

        public override Movement Init(Character character)
        {
            animation = ZendaRa.StrategyGameKit.AnimationState.idle0;
            return base.Init(character);
        }

        public override AnimationState AnimationState
        {
            get { return animation; }
        }

        public override void GainingControl()
        {
            // Every lookup here uses fixed paths. If the prefab, a child or a component is
            // missing, Find, Load or GetComponent yields null and the next call throws partway
            // through.
            GameObject weaponPrefab = Resources.Load("Prefab/Weapon/deathWeapon") as GameObject;
            GameObject weapon = MonoBehaviour.Instantiate(weaponPrefab);
            weapon.transform.position = transform.Find("skeleton/collider/shenzi").position;
            weapon.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1000, -200));
            // The second force is applied 5 units to the right of the weapon's position, so it
            // also sets the weapon spinning.
            weapon.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(-300, 400), weapon.transform.position + new Vector3(5, 0, 0));
            string bodyNodeName = "shenzi";
            character.transform.Find("skeleton").GetComponent<Spine.Unity.Modules.SkeletonRagdoll2D>().Apply();
            Transform SkeRootTrans = character.transform.Find("skeleton/SkeletonUtility-Root");
            // Override mode makes the bone follow its GameObject transform instead of the
            // animation, which lets the DOMove tween below move it.
            SkeRootTrans.Find("root/touying").GetComponent<Spine.Unity.SkeletonUtilityBone>().mode = Spine.Unity.SkeletonUtilityBone.Mode.Override;
            Vector3 vecMove = character.transform.Find("skeleton/collider/" + bodyNodeName).transform.position;
            // Keeps the bone's own y and takes x and z from the body collider. The tween then
            // moves the bone 3.8 units left of that point over one second.
            vecMove = new Vector3(vecMove.x, SkeRootTrans.Find("root/touying").position.y, vecMove.z);
            SkeRootTrans.Find("root/touying").DOMove(vecMove + new Vector3(-3.8f, 0, 0), 1f);

            // Only active colliders are returned by this call, so inactive ones keep their layer.
            Collider2D[] colliders = character.transform.GetComponentsInChildren<Collider2D>();

            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].gameObject.layer = LayerMask.NameToLayer("MajorCharacterDeath");
            }
            // (-1, 1) * 8000 is a single force of (-8000, 8000) applied to the body rigidbody.
            character.transform.Find("skeleton/" + bodyNodeName).GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 1) * 8000);
        }
    }
}
