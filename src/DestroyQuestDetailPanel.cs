/*
 * Handles a button that closes the quest description. When a quest is current, it calls the ads
 * manager's level-end method at once and DisplayAd three seconds later. It then hides the
 * description and, if the attached InstantiatePendingMenu has Unlock_menu set, opens its unlock
 * menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using P31RestKit;


public class DestroyQuestDetailPanel : MonoBehaviour
{
	private Animator anim;
	void Start ()
	{
		anim = GetComponent<Animator> ();
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void onBtnClick ()
	{
		if (ExperienceManager.currentQuest != 0) {
            SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
            // The delayed call belongs to this component, so destroying it within three seconds
            // cancels DisplayAd.
            Invoke("LoadNextAd", 3);
		}
		GameObject.FindGameObjectWithTag ("QuestPanel").GetComponent<QuestUIListener> ().HideDescriptionPanel ();

		if (GetComponent<InstantiatePendingMenu> ().Unlock_menu) {
			GetComponent<InstantiatePendingMenu> ().instantiateUnlockMenu ();
		}
	}

    void LoadNextAd()
    {
        SingeltonBase<AdsManager>.Instance.DisplayAd();
    }
}
