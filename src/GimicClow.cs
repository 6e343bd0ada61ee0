/*
 * Crow pickup that only works in normal mode with gimmicks active. On character touch it pays 10
 * coins, switches the character into crow mode for a time and unlocks the crow achievement if
 * still locked. Then it destroys itself.
 */
using UnityEngine;

public class GimicClow : MonoBehaviour
{
    private float clowDefultTime = 3.0f;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Caractor")
        {
            if (Manager.Instance.flyingAreaSetting().nowCharacterMode != FlyingAreaSetting.CharacterMode.Nomal)
            {
                return;
            }
            if (!Manager.Instance.flyingAreaSetting().gimicActive)
            {
                return;
            }
            Manager.Instance.soundManager().PlaySE("clow");
            Manager.Instance.stageManager().createGimicPopup("カラスゲット!!", 10);

            //強化されてたら
            float upTimer = UserData.loadEquipmentItemParam(Consts.ParamCategory.ClowTime) / 10f;

            // The equipment param is in tenths of a second: a value of 15 adds 1.5 s, giving 4.5 s
            // of crow mode.
            col.GetComponent<CharacterStatusController>().changeCharacterMode(FlyingAreaSetting.CharacterMode.Clow, clowDefultTime + upTimer);

            //実績解除演出
            if (UserData.loadAchivementStatus ("moc.brideto.achiv.clow") == Consts.AchievmentStatusType.Lock)
            {
                Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.clow");
            }
            Destroy(gameObject);
        }
    }
}
