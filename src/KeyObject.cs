/*
 * Shows a marker above a character with the direction to press and a radial fill for the attack
 * delay. Init must run before Start, because Start and UpdatePosition read the character it
 * stores. Init subscribes to the character's events and OnDisable unsubscribes. Each frame the
 * marker follows the character and refreshes the fill. It removes itself on death, on a knife
 * attack, or when a boss reports its index.
 */
using System;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine.UI;
/// <summary>
/// Pairs one press direction with its reversed flag; boss characters keep a list of these.
/// </summary>
public class PressInfo
{

    public PressDir pressDir;
    public bool isReverse;

    public PressInfo(PressDir pressDir, bool isReverse)
    {
        this.pressDir = pressDir;
        this.isReverse = isReverse;
    }
}

public class KeyObject : MonoBehaviour
{
    private Character character;
    private Image image;
    private Image img_time;
    private float delayTime = 3f;
    private float delayTimer;
    private bool isStartTimer;

    private TimerManager delayTimeController;
    private PressDir dir;
    private bool isReverse;
    /// <summary>
    /// Index selects the boss's pressList entry, matches BossKeyRight events and offsets the boss
    /// marker sideways.
    /// </summary>
    private int index;

    /// <summary>
    /// Set after a boss key removes the marker, so a later death event skips the Destroy call.
    /// </summary>
    private bool isFinishDestroy;

    public void Init(Character character, int index = 0)
    {

        this.character = character;
        image = transform.FindDeepChild("image").GetComponent<Image>();
        img_time = transform.FindDeepChild("value").GetComponent<Image>();
        delayTimeController = new TimerManager();
        this.index = index;
        character.DeadEvent += Character_DeadEvent;
        character.ChangeAnimationState += Character_ChangeAnimationState;
        character.BossKeyRight += HandleBossKeyRight;
        if (character.CharacterType == CharacterType.Knife)
        {
            character.GetComponent<KnifeGroundMovement>().knifeAttackPlayer += HandleKnifeAttackPlayer;
        }

    }

    public void HandleKnifeAttackPlayer()
    {
        if (!isFinishDestroy && gameObject != null)
        {
            Destroy(gameObject);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the marker whose index equals the reported index removes itself.
    /// </summary>
    private void HandleBossKeyRight(int index)
    {
        if (this.index == index)
        {
            Destroy(this.gameObject);
            isFinishDestroy = true;
        }
    }

    void Character_ChangeAnimationState(object sender, AnimationEventArgs e)
    {

        //表情动作播完时开始计时delayattacktime
        if (e.State.ToString() == "idle")
        {
            delayTimeController.StartCountTime(character.delayAttackTime, false, 1);
        }
    }

    void Character_DeadEvent(object sender, EventArgs e)
    {
        if (!isFinishDestroy)
        {

            Destroy(gameObject);
        }
        gameObject.SetActive(false);
    }

    public void OnDisable()
    {
        character.DeadEvent -= Character_DeadEvent;
        character.ChangeAnimationState -= Character_ChangeAnimationState;
        character.BossKeyRight -= HandleBossKeyRight;
        if (character.CharacterType == CharacterType.Knife)
        {
            character.GetComponent<KnifeGroundMovement>().knifeAttackPlayer -= HandleKnifeAttackPlayer;
        }
    }

    void Start()
    {

        // Non-boss characters carry a single direction; a boss takes its entry at index instead.
        dir = character.pressDir;
        isReverse = character.isReverse;
        if (character.CharacterType == CharacterType.Boss)
        {
            dir = character.pressList[index].pressDir;
            isReverse = character.pressList[index].isReverse;
        }
        if (dir == PressDir.Middle)
        {
            image.sprite = GetSprite("KeyObject", "circle");
        }
        else
        {
            if (!isReverse)
            {
                image.sprite = GetSprite("KeyObject", "arrow_green");
            }
            else
            {
                image.sprite = GetSprite("KeyObject", "arrow_red");
            }

            // Turns the arrow by the enum value times 90 degrees around z; a value of 2 gives 180.
            image.transform.Rotate(0f, 0f, (int)dir * 90);
        }

        // Resizes the image to the pixel size of whichever sprite was chosen.
        image.SetNativeSize();

        // Places the marker once here so it sits at the character before the first Update.
        UpdatePosition();
    }

    void Update()
    {
        UpdatePosition();
        UpdateTimer();
    }

    Sprite GetSprite(string collectionName, string spriteName)
    {
        return ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary[collectionName][spriteName];
    }


    public void UpdateTimer()
    {


        // The fill is refreshed only while CountTime returns false; with currTime 1 and
        // delayAttackTime 4 it becomes 0.75.
        if (!delayTimeController.CountTime(Time.deltaTime))
        {

            img_time.fillAmount = 1 - delayTimeController.currTime / character.delayAttackTime;
        }
    }

    public void UpdatePosition()
    {
        if (character != null)
        {
            // For Knife, Opponent, Ragdoll and Boss types, the world-space assignments below
            // replace this screen point.
            transform.localPosition = Camera.main.WorldToScreenPoint(character.transform.position);

            if (character.CharacterType == CharacterType.Knife)
            {
                transform.position = character.transform.position + Vector3.up * 1.4f;
            }
            if (character.CharacterType == CharacterType.Opponent || character.CharacterType == CharacterType.Ragdoll)
            {
                transform.position = character.transform.position + Vector3.up * 1.62f;
            }

            if (character.CharacterType == CharacterType.Boss)
            {
                // Boss markers spread by 1.25 units around the centre; with 4 entries, Count / 2
                // is 2, so index 0 sits at -2.5 and index 3 at 1.25.
                transform.position = character.transform.position + new Vector3((index - character.pressList.Count / 2) * 1.25f, 1.62f, 0);
            }
        }
    }
}
