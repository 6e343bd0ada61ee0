/*
 * Posts a share message to Facebook through the iOS native social plugin, either plain or with the
 * last flight distance, and handles the result. A successful post opens a reward popup scaled by
 * the character's summed training levels, counts the post and may unlock one Facebook achievement.
 * A failed post shows a native error message. The handler subscribes before each post and removes
 * itself after the result.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour {

	public void OnClickNomalShare() {
		IOSSocialManager.OnFacebookPostResult += HandleOnFacebookPostResult;
		ISN_Singleton<IOSSocialManager>.instance.FacebookPost (Manager.Instance.shareValue + "\n[iOS] " + Manager.Instance.storeUrliOS + "\n[Android] " + Manager.Instance.storeUrlAndroid + "\n[Support] " + Manager.Instance.supportUrl, null, null);
	}

	public void OnClickResultShare() {
		IOSSocialManager.OnFacebookPostResult += HandleOnFacebookPostResult;
		ISN_Singleton<IOSSocialManager>.instance.FacebookPost (Manager.Instance.shareResultValue1 + Manager.Instance.flyingAreaSetting().resultDistance + Manager.Instance.shareResultValue2 + "\n[iOS] " + Manager.Instance.storeUrliOS + "\n[Android] " + Manager.Instance.storeUrlAndroid + "\n[Support] " + Manager.Instance.supportUrl, null, null);
	}
	
	void HandleOnFacebookPostResult (ISN_Result res) {
		if(res.IsSucceeded) {
			// Both values grow with the training level sum; with a sum of 10 they are 50+80=130
			// and 50+120=170.
			Manager.Instance.stageManager().createRewardPopup((50 + UserData.loadTraingLvSum(Manager.Instance.nowSelectCharacterData.id) * 8), (50 + UserData.loadTraingLvSum(Manager.Instance.nowSelectCharacterData.id) * 12));
			UserData.totalFacebookCount++;
			checkAchievement();
		} else {
			IOSNativePopUpManager.showMessage("Facebook投稿", "投稿失敗");
		}
		// Removing the handler after each result stops one post's result from triggering the
		// reward again on a later post.
		IOSSocialManager.OnFacebookPostResult -= HandleOnFacebookPostResult;
	}

	private void checkAchievement() {
		// A tier opens when the count reaches it; only the first matching tier opens a popup per
		// post.
		if (1 <= UserData.totalFacebookCount && UserData.loadAchivementStatus("moc.brideto.achiv.facebook") == Consts.AchievmentStatusType.Lock) {
			// With a count of 5 and the first tier still Lock, only the first tier opens now; the
			// five-post tier waits for a later post.
			StageManager.Instance.createAchievementUnlockPopup("moc.brideto.achiv.facebook");
		} else if (5 <= UserData.totalFacebookCount && UserData.loadAchivementStatus("moc.brideto.achiv.facebook5") == Consts.AchievmentStatusType.Lock) {
			StageManager.Instance.createAchievementUnlockPopup("moc.brideto.achiv.facebook5");
		} else if (20 <= UserData.totalFacebookCount && UserData.loadAchivementStatus("moc.brideto.achiv.facebook20") == Consts.AchievmentStatusType.Lock) {
			StageManager.Instance.createAchievementUnlockPopup("moc.brideto.achiv.facebook20");
		}
	}
	
}
