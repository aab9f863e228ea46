/*
 * Keeps its object across scene loads and forwards pause, resume and quit to Umeng analytics.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour {

	void Awake(){
		DontDestroyOnLoad (this.transform.gameObject);
	}

	void OnApplicationPause(bool isPause){
		if(isPause){
			Umeng.Analytics.onPause();
		}else{
			Umeng.Analytics.onResume();
		}
	}

	void OnApplicationQuit(){
		Umeng.Analytics.onKillProcess();
	}
}
