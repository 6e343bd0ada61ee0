/*
 * Updraft zone that pushes the character with wingPower as a continuous force on each physics step
 * it stays inside. This only happens while gimmicks are active and the wing-skip upgrade is
 * absent.
 */
using UnityEngine;

public class GimicWing : MonoBehaviour
{
    public Vector3 wingPower;

    private bool doOnes = false;

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Caractor")
        {
            if (!Manager.Instance.flyingAreaSetting().gimicActive)
            {
                return;
            }

            //アバンド強化されてたら
            if (0 < UserData.loadEquipmentItemParam(Consts.ParamCategory.WingSkip))
            {
                return;
            }

            // The sound, the 15-coin popup and the achievement check run only on the first
            // qualifying stay of this zone; the push repeats every step.
            if (!doOnes)
            {
                SoundManager.Instance.PlaySE("up_wind");
                Manager.Instance.stageManager().createGimicPopup("つむじ風ボーナス!!", 15);
                doOnes = true;

                //実績解除演出
                if (UserData.loadAchivementStatus ("moc.brideto.achiv.upWing") == Consts.AchievmentStatusType.Lock)
                {
                    Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.upWing");
                }
            }

            col.GetComponent<Rigidbody>().AddForce(wingPower, ForceMode.Force);
        }
    }
}
