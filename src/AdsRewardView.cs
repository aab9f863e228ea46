/*
 * Shows a dialog that offers a rewarded ad. Confirming asks the plugin manager to play the ad.
 * Once the ad reports completion, the current time stamp is saved under "stampKey", the first
 * profile's AdsCount goes up by one and the dialog is popped. Cancelling only pops the dialog, and
 * leaving it destroys its object.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;
using UnityEngine.Events;

public class AdsRewardViewContext : BaseContext
{
	public AdsRewardViewContext()
		: base(new UIType("View/HomeScene/AdsRewardView"))
	{
	}
}
public class AdsRewardView : MyView
{

	private Button yes;
	private Button no;
	private static UnityEngine.Events.UnityAction xg;

	public override void InitOnce (BaseContext context)
	{
		base.InitOnce (context);
		yes = transform.Find ("bg/Button_confirm").GetComponent<Button> ();
		no = transform.Find ("bg/Button_cancel").GetComponent<Button> ();
		yes.onClick.AddListener (delegate {
			PluginManager.Instance.ShowRewardAds (AdsFinshed); 
		});
		no.onClick.AddListener (delegate {
			ContextManager.Instance.Pop ();
		});
	}

   

	public override void OnExit (BaseContext context)
	{
		base.OnExit (context);
		Destroy (this.gameObject);
	}

	private void AdsFinshed ()
	{
		PlayerPrefs.SetInt ("stampKey", TimeManager.Instance.TimeStamp);
		GameData.Instance.profileList [0].AdsCount++;
		ContextManager.Instance.Pop ();
	}



}
