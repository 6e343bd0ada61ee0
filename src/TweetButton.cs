/*
 * Offers two share buttons, both using the Android share intent and both calling
 * setShareIncentiveSetting. One shares fixed text with store links and an image, the other shares
 * a screenshot with the flight distance. Start removes the coin marker unless the incentive status
 * is Ready. checkAchievement opens an unlock popup for share-count achievements.
 */
using UnityEngine;
using System.Collections;

public class TweetButton : MonoBehaviour
{

	void Start ()
	{
		if (UserData.shareIncentive != Consts.ShareIncentiveStatus.Ready) {
			Destroy (gameObject.transform.Find ("coin").gameObject);
		}
	}

	public void OnClickNomalShare ()
	{

		UserData.setShareIncentiveSetting ();
		AndroidSocialGate.StartShareIntent ("記録をシェア!!", Manager.Instance.shareValue + "\n[iOS] " + Manager.Instance.storeUrliOS + "\n[Android] " + Manager.Instance.storeUrlAndroid, Manager.Instance.shareImage, string.Empty);
	}

	public void OnClickResultShare ()
	{
		// The coroutine only starts here, so setShareIncentiveSetting runs before the screenshot
		// is taken.
		StartCoroutine (PostScreenshot ());
		UserData.setShareIncentiveSetting ();
	
	}

	IEnumerator PostScreenshot ()
	{
		// Waiting for the end of the frame lets ReadPixels read the fully rendered screen.
		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		// The texture matches the screen size and has no mipmaps. Apply uploads the read pixels
		// before the texture is shared.
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();
		AndroidSocialGate.StartShareIntent ("記録をシェア!!", Manager.Instance.shareResultValue1 + Manager.Instance.flyingAreaSetting ().resultDistance + Manager.Instance.shareResultValue2 + "\n[iOS] " + Manager.Instance.storeUrliOS + "\n[Android] " + Manager.Instance.storeUrlAndroid, tex, string.Empty);
	}

	void checkAchievement(){
		// Thresholds are tried lowest first, and at most one popup opens per call. A higher one is
		// tried only when each lower one has its count unreached or is not in Unlock status.
		if(1 < UserData.totalTwitterCount && UserData.loadAchivementStatus("moc.brideto.achiv.twitter") == Consts.AchievmentStatusType.Unlock){
			StageManager.Instance.createAchievementUnlockPopup("moc.brideto.achiv.twitter");
		} else if(5 < UserData.totalTwitterCount && UserData.loadAchivementStatus("moc.brideto.achiv.twitter5") == Consts.AchievmentStatusType.Unlock){
			StageManager.Instance.createAchievementUnlockPopup("moc.brideto.achiv.twitter5");
		} else if(20 < UserData.totalTwitterCount && UserData.loadAchivementStatus("moc.brideto.achiv.twitter20") == Consts.AchievmentStatusType.Unlock){
			StageManager.Instance.createAchievementUnlockPopup("moc.brideto.achiv.twitter20");
		}
	}

}
