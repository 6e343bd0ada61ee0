/*
 * Turns taps in the flying area into character actions. OnClick ignores taps until the area
 * setting reports ready and touch is not blocked, then caches the character object and rigidbody
 * from the status controller on first use. While running, a tap pushes the character forward.
 * While flying, a tap flaps it upward if several conditions pass. While the result popup shows, a
 * tap speeds up its animation. The jump helpers use the cached charRigid, which is only assigned
 * inside OnClick, so OnClick must run before them.
 */
using UnityEngine;

/// <summary>
/// flyingArea専用タッチコントローラー
/// </summary>
public class TouchDispController : MonoBehaviour
{
    #region component
    /// <summary>
    /// Filled lazily by OnClick together with charRigid; both stay null until the first accepted
    /// tap.
    /// </summary>
    private GameObject characterObj;     //自動で取得
    private GameObject obj2;
    private GameObject body;
    private GameObject stageTobibako;
    private Rigidbody charRigid;  //自動で取得
    #endregion

    #region param
    //==パラメーター==
    public float power = 10f;
    #endregion

    public void OnClick()
    {
        // Early exits come before the lazy caching, so a tap rejected here never initialises
        // characterObj or charRigid.
        if (!Manager.Instance.flyingAreaSetting().nowReady)
        {
            return;
        }
        if (Manager.Instance.flyingAreaSetting().nowTouchBlockFlg)
        {
            return;
        }
        //初期取得
        if (characterObj == null)
        {
            // Cached only once; later taps reuse these references even if the status controller's
            // rigidbody changes.
            characterObj = Manager.Instance.flyingAreaSetting().charStatusController.gameObject;
            charRigid = Manager.Instance.flyingAreaSetting().charStatusController.charRigidbody;
        }

        if (Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Run)
        {
            //走っている時のタップの動作
            SoundManager.Instance.PlaySE("step");
            // Each tap adds one impulse built from (speed, 0), so repeated taps keep building
            // running speed.
            charRigid.AddForce(Tools.Instance.getVector((Manager.Instance.nowSelectCharacterData.speed), 0f), ForceMode.Impulse);
            // Animation speed follows horizontal velocity: for example, velocity.x 20 gives 1 + 20
            // / 10 = 3.
            Manager.Instance.flyingAreaSetting().charStatusController.charAnimetor.speed = 1f + charRigid.velocity.x / 10f;
        }
        else if (Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Fly
            && 0f < Manager.Instance.flyingAreaSetting().nowCandle
            && Manager.Instance.flyingAreaSetting().charStatusController.zombiClashTimer == 0f
            && Manager.Instance.flyingAreaSetting().flyTouchLimit < 0f
            && hightPositionCheck())
        {
            //飛んでいる時のタップの動作
            if (Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Nomal)
            {
                Manager.Instance.soundManager().PlaySE("wing");
                // Only Nomal mode spends a candle per flap. Clow and Heli flap without cost.
                Manager.Instance.flyingAreaSetting().nowCandle--;
            }
			else if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Clow)
			{
			    Manager.Instance.soundManager().PlaySE("wing");
			}
			else if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Heli)
			{
				Manager.Instance.soundManager().PlaySE("heli_wing");
			}

            Manager.Instance.flyingAreaSetting().charStatusController.resetKakkuTimer();
            // The flap impulse is built from (controll * 0.2, controll). For example, controll 10
            // gives (2, 10), mostly upward with a small forward push.
            charRigid.AddForce(Tools.Instance.getVector(Manager.Instance.nowSelectCharacterData.controll * 0.2f, (Manager.Instance.nowSelectCharacterData.controll)), ForceMode.Impulse);
            //翼アニメーションリセット
            if (Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Nomal)
            {
                Manager.Instance.flyingAreaSetting().charStatusController.wingAnimetor.SetBool("NowKakku", false);
            }
            // Resets the cooldown, so the next flap only passes once flyTouchLimit has dropped
            // below zero again.
            Manager.Instance.flyingAreaSetting().resetFlyTouchLimit();

        }



        //リザルト画面表示中はアニメーションを早送りする
        if (Manager.Instance.flyingAreaSetting().nowDispResult)
        {
            // Looked up by name on every tap while the result is displayed; an animator speed of
            // 100 makes the popup finish almost instantly.
            GameObject popupResult = GameObject.Find("Popup_Result");
            popupResult.GetComponent<Animator>().speed = 100;

        }
    }

    /// <summary>
    /// 範囲内の高さならtrue
    /// </summary>
    /// <returns></returns>
    private bool hightPositionCheck()
    {
        // Height ceilings are Nomal 1500, Clow 300 and Heli 500. Any other mode always returns
        // false.
        if (Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Nomal)
        {
            // The comparison is strict, so a body at exactly 1500 can no longer flap. OnClick
            // evaluates this check last, only after the candle, clash and cooldown conditions have
            // passed.
            if (Manager.Instance.flyingAreaSetting().characterBody.transform.position.y < 1500f)
            {
                return true;
            }
        }
        if (Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Clow)
        {
            if (Manager.Instance.flyingAreaSetting().characterBody.transform.position.y < 300f)
            {
                return true;
            }
        }
        if (Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Heli)
        {
            if (Manager.Instance.flyingAreaSetting().characterBody.transform.position.y < 500f)
            {
                return true;
            }
        }
        return false;
    }

    private void jumpPositionCheck()
    {
        // All bounds are strict, so a position exactly on a boundary falls through to the final
        // "Out" branch. The Lv0–Lv1 and Lv1–Lv2 bands only log.
        if (Manager.Instance.flyingAreaSetting().fumikiriPositionLv0 < characterObj.transform.position.x
           && characterObj.transform.position.x < Manager.Instance.flyingAreaSetting().fumikiriPositionLv1)
        {
            Debug.Log("Lv1");

        }
        else if (Manager.Instance.flyingAreaSetting().fumikiriPositionLv1 < characterObj.transform.position.x
           && characterObj.transform.position.x < Manager.Instance.flyingAreaSetting().fumikiriPositionLv2)
        {
            Debug.Log("Lv2");

        }
        else if (Manager.Instance.flyingAreaSetting().fumikiriPositionLv2 < characterObj.transform.position.x
           && characterObj.transform.position.x < Manager.Instance.flyingAreaSetting().fumikiriPositionLv3)
        {
            //踏み切り版突破
            charRigid.AddForce(Tools.Instance.getVector(charRigid.velocity.x * 0.05f, charRigid.velocity.y * 0.05f), ForceMode.Impulse);

            // Reaching the Lv2–Lv3 band first adds 5% of the current velocity as an extra impulse,
            // then shows a bonus popup and awards one star.
            GameObject scorePopupTitle = Manager.Instance.stageManager().createPopup("bonus", true);
            scorePopupTitle.transform.Find("BackgroundImage/StarTitleText").GetComponent<UnityEngine.UI.Text>().text = "Niceジャンプ!!";
            Manager.Instance.flyingAreaSetting().resultStar++;
            Manager.Instance.soundManager().PlaySE("star");
            //ターボエフェクト
            GameObject turboObj = Tools.Instance.createObject("FlyingAreaObj/Turbo", characterObj.transform);
            // The turbo effect is created as a child of the character, so it moves with the
            // character; it is rotated and offset from there.
            turboObj.transform.localEulerAngles = Tools.Instance.getVector(0f, -90f);
            turboObj.transform.localPosition = Tools.Instance.getVector(-0.52f, -5.1f);

            Manager.Instance.flyingAreaSetting().skyColorChange(new Color(75f / 255f, 75f / 255f, 75f / 255f), 0.5f, 5f);
        }
        else
        {
            Debug.Log("Out " + characterObj.transform.position.x);
        }
    }

    /*
     * 通常ジャンプ
     */
    public void doNomalJump()
    {
        //アニメーション
        Manager.Instance.flyingAreaSetting().charStatusController.charAnimetor.SetBool("NowJump", true);

        // The vertical impulse comes from the character's strangs value. Setting the status to
        // Jump afterwards means later taps match neither the Run nor the Fly branch in OnClick.
        charRigid.AddForce(Tools.Instance.getVector(0f, (Manager.Instance.nowSelectCharacterData.strangs)), ForceMode.Impulse);
        Manager.Instance.flyingAreaSetting().characterStatus = FlyingAreaSetting.CharacterStatus.Jump;
    }

    public void doFumikiridaiJump()
    {
        //アニメーション
        Manager.Instance.flyingAreaSetting().charStatusController.charAnimetor.SetBool("NowJump", true);

        // The horizontal speed is saved before the velocity is zeroed, and is then passed as the
        // middle argument to getVector. The run-up speed therefore shapes the launch impulse
        // rather than adding to the old motion. Unlike doNomalJump, this method leaves
        // characterStatus unchanged.
        float movePow = charRigid.velocity.x;
        charRigid.velocity = Vector3.zero;
        charRigid.AddForce(Tools.Instance.getVector(
            10, movePow, 0), ForceMode.Impulse);
    }

}
