/*
 * Polls HeadItemButton each frame and, while it is held, lifts the character with an upward force
 * of 300. Each held frame spends deltaTime from the head-item budget, and this object destroys
 * itself when the budget runs out. The lift needs input unblocked, the item ready, normal mode and
 * a height below 1500. Mouse down and up set the head-item animation speed to 20 and back to 1,
 * with a sound on press.
 */
using UnityEngine;

public class HeadItemButtonUse : MonoBehaviour
{
    public HeadItemButton headItemButton;

    public void Update()
    {
        if (Manager.Instance.flyingAreaSetting().nowTouchBlockFlg)
        {
            return;
        }

        if (!headItemButton.IsOn)
        {
            return;
        }
        if (!Manager.Instance.flyingAreaSetting().kakkuReady)
        {
            return;
        }


        if (0 < Manager.Instance.flyingAreaSetting().headItemCount && Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Nomal)
        {
            // Above y 1500 holding does nothing and doesn't use up the budget.
            if (Manager.Instance.flyingAreaSetting().characterBody.transform.position.y < 1500)
            {
                Manager.Instance.flyingAreaSetting().charRigidbody.AddForce(Tools.Instance.getVector(0, 300), ForceMode.Force);
                // headItemCount drains in seconds of hold time: a count of 3 gives about three
                // seconds of lift.
                Manager.Instance.flyingAreaSetting().headItemCount -= Time.deltaTime;

                if (Manager.Instance.flyingAreaSetting().headItemCount <= 0)
                {
                    Destroy(gameObject);
                }
            }
        }

    }




    public void OnMouseDown()
    {
        if(!Manager.Instance.flyingAreaSetting().kakkuReady){
            return;
        }

        SoundManager.Instance.PlaySE("takepukota");


        Manager.Instance.flyingAreaSetting().characterBody.transform.Find("face/takekupota").GetComponent<Animator>().speed = 20;


    }

    public void OnMouseUp()
    {
        if(!Manager.Instance.flyingAreaSetting().kakkuReady){
            return;
        }

        Manager.Instance.flyingAreaSetting().characterBody.transform.Find("face/takekupota").GetComponent<Animator>().speed = 1;


    }

}
