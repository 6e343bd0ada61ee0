/*
 * Car gimmick built on GimicParent. A missile or a helicopter destroys it and unlocks the
 * helicopter-to-car achievement if still locked. A character hit smashes it too; when gimmicks are
 * active, the character's velocity is first damped and then kicked forward and up. Every path pays
 * coinCount coins through the popup and destroys the parent object.
 */
using UnityEngine;

public class GimicCar : GimicParent
{
    public GameObject brokenObj;
    public string objName = "車";

    public float downSpeed = 0.9f;
    public int coinCount = 10;

    public float jumpPowerX = 50;
    public float jumpPowerY = 70;


    public GimicCar()
    {

    }

    public override void onTriggerEnterMissile(Collider col)
    {
        col.GetComponent<GimicHeliMIssile>().delete();

        // The parent is destroyed so the whole car goes, and its name is what the car achievement
        // check matches.
        brokenObject(brokenObj,objName+"破壊!!", coinCount, 15, this.transform.parent.gameObject);

        //実績解除演出
        if (UserData.loadAchivementStatus ("moc.brideto.achiv.heli_to_car") == Consts.AchievmentStatusType.Lock)
        {
            Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.heli_to_car");
        }
    }

    public override void onTriggerEnterHeli(Collider col)
    {
        col.GetComponent<GimicHeli>().brokenHeli();

        brokenObject(brokenObj,objName+"破壊!!", coinCount, 15, this.transform.parent.gameObject);

        //実績解除演出
        if (UserData.loadAchivementStatus ("moc.brideto.achiv.heli_to_car") == Consts.AchievmentStatusType.Lock)
        {
            Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.heli_to_car");
        }
    }


    public override void onTriggerEnterCharactor(Collider col)
    {
        Manager.Instance.soundManager().PlaySE("car_hit");
        if (!Manager.Instance.flyingAreaSetting().gimicActive)
        {
            brokenObject(brokenObj,objName+"破壊!!", coinCount, 15, this.transform.parent.gameObject);
            return;
        }

        // Example: with downSpeed 0.9 a velocity of (100, 20) becomes (90, 18) before the (50, 70)
        // impulse is added.
        col.GetComponent<Rigidbody>().velocity *= downSpeed;
        col.GetComponent<Rigidbody>().AddForce(Tools.Instance.getVector(jumpPowerX, jumpPowerY, 0), ForceMode.Impulse);
        brokenObject(brokenObj,objName+"ジャンプ!!", coinCount, 15, this.transform.parent.gameObject);
    }
}
