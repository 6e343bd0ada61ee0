/*
 * Base class for breakable gimmicks. Trigger entries are routed by the other collider's tag to one
 * of three abstract handlers. It also supplies the shared break routine that subclasses call. That
 * routine checks the destroyed object's name for achievements and shows a coin popup when money is
 * positive. It then spawns twenty debris pieces reparented to the flying area and destroys the
 * given object.
 */
using UnityEngine;

public abstract class GimicParent : MonoBehaviour
{

    /// <summary>
    /// The tag checks are separate ifs, but a collider has a single tag, so at most one handler
    /// runs per entry.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Missile")
        {
            onTriggerEnterMissile(col);
        }

        if (col.gameObject.tag == "Heli")
        {
            onTriggerEnterHeli(col);
        }

        if (col.gameObject.tag == "Caractor")
        {
            onTriggerEnterCharactor(col);
        }


    }

    public abstract void onTriggerEnterMissile(Collider col);
    public abstract void onTriggerEnterHeli(Collider col);
    public abstract void onTriggerEnterCharactor(Collider col);

	/// 壊れるギミックの処理のみ(コインはなし)
    public void brokenObject(GameObject brokenObj, float power, GameObject destroyObj)
    {
        // Zero money skips the popup in the full overload, so the empty message is never shown.
        brokenObject(brokenObj, string.Empty, 0, power, destroyObj);
    }

    /// <summary>
	/// 破壊の処理
    /// </summary>
    /// <param name="brokenObj">Broken object.</param>
    public void brokenObject(GameObject brokenObj,string popupMessage, int gimicMoney, float power, GameObject destroyObj)
    {
        // Matches on destroyObj's name, so gimmicks that pass their parent are recognised by the
        // parent's name.
        checkBrokenAchievement(destroyObj.name);

        if (0 < gimicMoney)
        {
            Manager.Instance.stageManager().createGimicPopup(popupMessage, gimicMoney);
        }

        for (int i = 0; i < 20; i++)
        {
            GameObject broken = Tools.Instance.createObject(brokenObj, this.transform);
            broken.GetComponent<BrokenGimic>().power = power;
            broken.transform.SetParent(Manager.Instance.flyingAreaSetting().transform);
        }

        // Debris was already reparented, so it survives whether destroyObj is this object or its
        // parent.
        Destroy(destroyObj);
    }

    /// <summary>
    /// 破壊によって実績を解除する処理
    /// objNameが破壊したギミックオブジェクトの名前
    /// </summary>
    private void checkBrokenAchievement(string objName)
    {
        // Only locked achievements pop; createAchievementUnlockPopup saves them as Clear, so each
        // appears once.
        if (objName == "GimicZombiesWoman" || objName == "GimicZombiesPoliceBlue" || objName == "GimicZombiesBusinessMan" || objName == "GimicZombiesWestern")
        {
            if (UserData.loadAchivementStatus ("moc.brideto.achiv.zombi") == Consts.AchievmentStatusType.Lock)
            {
                Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.zombi");
            }
        }
        else if (objName == "GimicCarRed" || objName == "GimicFireCar" || objName == "GimicGomicar" || objName == "GimicPatoCar")
        {
            if (UserData.loadAchivementStatus ("moc.brideto.achiv.car") == Consts.AchievmentStatusType.Lock)
            {
                Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.car");
            }
        }
    }
}
