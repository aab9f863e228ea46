/*
 * Tip dialog whose OK button pops it. During a fight, OK also enables the "TimeCount" animator,
 * hides the dialog and calls StartGame four seconds later. StartGame clears the main character's
 * UI-press flag, sets the manager's start flags and creates opponents. Outside a fight, OK only
 * hides the dialog.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;
using UnityEngine.Events;

public class TipViewContext : BaseContext
{
    public TipViewContext() : base( new UIType("View/FightScene/TipView"))
	{
	}

}

public class TipView : BaseView
{
	public Button btn_ok ;
	Animator ani;
	public override void OnEnter(BaseContext context)
	{
		base.OnEnter(context);	
		// The listeners are cleared first, so repeated entries leave one handler on the button.
		btn_ok.onClick.RemoveAllListeners ();
		btn_ok.onClick.AddListener (delegate {
			ContextManager.Instance.Pop();
			if(FightSceneManager.instance != null)
			{
				ani = GameObject.Find("TimeCount").GetComponent<Animator>();
				if (ani != null)
				{
				ani.enabled = true;
				}
				gameObject.SetActive(false);
				// This is called by name, so renaming StartGame breaks the call without a compile
				// error.
				Invoke("StartGame", 4);
			}
			else
			{
				gameObject.SetActive(false);
			}
			});


		
    }

	public void StartGame()
	{
		CustomData.Instance.dataUnion.mainCharacter.pressAttacks.isCanPressForUI = false;
        FightSceneManager.instance.isCanStartNormal = true;
        FightSceneManager.instance.isCanPressForTeacher = true;
        FightSceneManager.instance.CreateOpponentAfterRagdoll();
        if (ani != null)
        {
            ani.gameObject.SetActive(false);
        }
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }
	


}
