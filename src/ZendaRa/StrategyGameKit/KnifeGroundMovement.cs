/*
 * Flies a thrown knife along a parabola toward the main character, spinning its child, until it
 * hits the player or is killed. GainingControl aims it: it gets the horizontal speed from
 * CustomFunc.CalculateParabolaX using the start, the target, ySpeed and gravity, freezes the Spine
 * animation and randomizes the spin. Update moves it each frame while isStop is false. On death it
 * disables its collider, switches to a fixed upward speed, and destroys its object after
 * delayPlayTime plus five seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
public class KnifeGroundMovement : GroundMovement
{

    public int flyDir = 0;
    public Character mainCharacter;
    public float xSpeed;
    public float ySpeed=0;
    public float gravity = -2;
    public float flySpeedScale = 3;
    public float rotateSpeed = 720;
    public int rotateDir = 1;


    public override Movement Init(Character character)
    {
        return base.Init(character);
    }

    public override void GainingControl()
    {
        mainCharacter = CustomData.Instance.dataUnion.mainCharacter;
        Debugx.Log ("get ");
        character.DeadEvent += Character_DeadEvent;
        flyDir = this.transform.position.x > 0 ? -1 : 1;
            xSpeed = CustomFunc.CalculateParabolaX (this.transform.position, mainCharacter.transform.position, ySpeed, gravity);
        this.transform.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().timeScale = 0;
        // The float range includes both ends, so 720 gives a spin rate from 720 to 1440 degrees
        // per second.
        rotateSpeed = Random.Range (rotateSpeed, rotateSpeed * 2);
        // The int range excludes 2, so the spin direction is 1 or -1 with equal odds.
        rotateDir = Random.Range (0, 2) == 0 ? 1 : -1;
    }
    public void Update(){
        if (isStop) {
            return;
        }
        this.transform.GetChild(0).Rotate (0, 0, rotateSpeed * rotateDir * Time.deltaTime);
        Vector3 displacement = new Vector3(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, 0);
        this.transform.position += displacement;
        // After death gravity stops adding up, so the knife drifts at a constant flySpeedScale
        // upward plus its xSpeed.
        if(!isDead)
            ySpeed += gravity * Time.deltaTime;
    }

    void Character_DeadEvent (object sender, System.EventArgs e)
    {
        Debugx.Log ("the knife is dead......");
        this.GetComponent<Collider2D>().enabled = false;
       character.shadow.gameObject.SetActive (false);
        ySpeed = flySpeedScale;
        isDead = true;
        StartCoroutine (DelayDestroy(5));
    }

    IEnumerator DelayDestroy(float time){
        // With delayPlayTime 0 and time 5, the object goes 5 seconds after death.
        yield return new WaitForSeconds (delayPlayTime);
        yield return new WaitForSeconds (time);
        Destroy (this.gameObject);
    }


    private bool isDead = false;

    /// <summary>
    /// Release control
    /// </summary>
    public override bool LosingControl()
    {
        return false;
    }

    public override AnimationState AnimationState
    {
        get { return AnimationState.NONE; }
    }
    internal float delayPlayTime;
    /// <summary>
    /// Invoked before each frame executed
    /// </summary>
    /// <returns>false</returns>
    public override bool DoMove()
    {
        character.delayAttackTimer += Time.deltaTime;
        return false;
    }
    public bool isStop = false;
    public KnifeAttackPlayer knifeAttackPlayer;
    public void OnTriggerEnter2D(Collider2D collision){
        if(!isStop && !isDead && collision.CompareTag ("Player")){
            PlayerHurtBox hitBox = collision.GetComponent<PlayerHurtBox>();
            if (hitBox != null)
            {
                int hitSoundIndex = UnityEngine.Random.Range(0, 2);
                AudioManager.Instance.PlayTone("Knife_Hit" + hitSoundIndex);
                Singleton<ParticleManager>.Instance.PlayEffect("EffectsData/Prefab/Blood_1", collision.transform.position, null, -(int)character.transform.localScale.x, false);
                // Damage is dealt only when the fight scene does not report that the knife was
                // escaped.
                if (!FightSceneManager.instance.HandleKnifeEcape ()) {
                    hitBox.Damage (null);
                }

                //刀飞回来触发collider要不然再次受伤
                FightSceneManager.instance.knifeList.Remove (character);    
                if (knifeAttackPlayer != null)
                {
                    knifeAttackPlayer.Invoke();
                }
                // isStop halts Update's flight and makes later triggers ignored; the knife then
                // sticks to the hit body, parented, turned so its right axis points at the body's
                // centre, and pushed 0.3 units toward it.
                isStop = true;
                this.transform.SetParent (collision.transform);
                this.transform.rotation = Quaternion.FromToRotation (Vector3.right, collision.transform.position - this.transform.position);
                this.transform.position += (collision.transform.position - this.transform.position).normalized * 0.3f;
                character.shadow.gameObject.SetActive (false);
            }

        }
    }
}
}
