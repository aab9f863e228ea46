/*
 * Shows the first profile's gold in a text label and refreshes it whenever the gold-refresh event
 * fires while the panel is enabled. After Play, Update runs a half-second count-up from the old
 * amount to the new one, then snaps the label to the stored gold.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;

public class GoldPanel : MonoBehaviour
{
    public Text goldText;
    float oldGold;
    float newGold;
    int oldGoldInt;
    int newGoldInt;
    float time;
    bool play = false;
    int cost;
    float delta;

    /// <summary>
    /// Starts a 0.5 second count; cost is the signed difference that the large-value branch of
    /// Update spreads across frames, and resetting time restarts the half-second window.
    /// </summary>
    public void Play(int oldGold, int newGold)
    {
        this.oldGold = oldGold;
        this.newGold = newGold;
        oldGoldInt = oldGold;
        cost = newGold - oldGold;
        delta = 0;

        time = 0;
        play = true;
    }

    private void Awake()
    {
        Init();
    }
    public void Init()
    {
        newGoldInt = GameData.Instance.profileList[0].Gold;
        newGold = newGoldInt;
        oldGold = newGold;
        goldText.text = GameData.Instance.profileList[0].Gold + string.Empty;
    }
    void OnEnable()
    {
        XJEventManager.Instance.AddListener("GOLDREFRESH_EVENT", this.ChangeDisplay);
        ChangeDisplay(null, null);
    }

    void OnDisable()
    {
        XJEventManager.Instance.RemoveListener("GOLDREFRESH_EVENT", this.ChangeDisplay);
    }


    public void ChangeDisplay(object sender, System.EventArgs args)
    {
        goldText.text = GameData.Instance.profileList[0].Gold + string.Empty;   
    }

    void Update()
    {
        time += Time.deltaTime;
        if (play)
        {
            if (time > 0.5f)
            {
                oldGold = newGold;
                oldGoldInt = GameData.Instance.profileList[0].Gold;
                goldText.text = oldGoldInt + string.Empty;
                play = false;
            }
            //>=999999时动画获取金币显示速度会受时间参数限制
            else if (GameData.Instance.profileList[0].Gold < 999999)
            {
                // Closes 10% of the remaining gap each frame, so the speed depends on frame rate:
                // from 100 toward 200 the label shows 110, then 119, then 127.
                oldGold = Mathf.Lerp(oldGold, newGold, 0.1f);
                oldGoldInt = (int)oldGold;
                goldText.text = oldGoldInt + string.Empty;
            }
            else
            {
                // Adds cost times deltaTime/0.5 each frame, so delta climbs linearly and reaches
                // cost after half a second; for example, cost 1000 with 0.02 s frames adds 40 per
                // frame.
                delta += cost / (0.5f / Time.deltaTime);
                oldGoldInt = (int)(GameData.Instance.profileList[0].Gold - cost + delta);
                goldText.text = oldGoldInt + string.Empty;
            }
        }
    }
}
