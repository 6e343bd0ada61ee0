/*
 * Helicopter gimmick that is both a pickup and, with charMode set, the character's own helicopter.
 * A character touch with gimmicks active turns gimmicks off and sets the character's horizontal
 * speed to 80. It also pays 10 coins, unlocks the entry achievement if locked, switches to
 * helicopter mode for 20 seconds and removes itself. With charMode set, Update fires a missile
 * each second unless the character has crashed. A hit from a missile or another helicopter breaks
 * it, leaving helicopter mode when this is the active one.
 */
using UnityEngine;

public class GimicHeli : GimicParent
{
    public GameObject brokenObj;
    private float heliDefultTime = 20.0f;
    private float timer = 1f;
    public bool charMode;


    public GimicHeli()
    {

    }

    public override void onTriggerEnterMissile(Collider col)
    {
        col.GetComponent<GimicHeliMIssile>().delete();
        brokenObject(brokenObj,"ヘリ破壊!!", 50, 15, this.transform.parent.gameObject);

    }

    public override void onTriggerEnterHeli(Collider col)
    {
        col.GetComponent<GimicHeli>().brokenHeli();
        brokenObject(brokenObj,"ヘリ破壊!!", 50, 15, this.transform.parent.gameObject);

        //キャラクタがヘリモードならヘリモードを解除する
        if (Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Heli && charMode)
        {
            Manager.Instance.flyingAreaSetting().charStatusController.releaseHeliMode();
        }
    }

    public override void onTriggerEnterCharactor(Collider col)
    {
        Manager.Instance.soundManager().PlaySE("heli_enter");
        if (!Manager.Instance.flyingAreaSetting().gimicActive)
        {
            return;
        }
        // Clearing the shared flag changes how other gimmicks react, e.g. cars and zombies then
        // just break without launching the character.
        Manager.Instance.flyingAreaSetting().gimicActive = false;
        Manager.Instance.flyingAreaSetting().charRigidbody.velocity = Tools.Instance.getVector(80, Manager.Instance.flyingAreaSetting().charRigidbody.velocity.y);

        Manager.Instance.stageManager().createGimicPopup("ヘリ操縦!!", 10);

        //実績解除演出
        if (UserData.loadAchivementStatus ("moc.brideto.achiv.heli_entry") == Consts.AchievmentStatusType.Lock)
        {
            Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.heli_entry");
        }

        col.GetComponent<CharacterStatusController>().changeCharacterMode(FlyingAreaSetting.CharacterMode.Heli, heliDefultTime);
        Destroy(transform.parent.gameObject);
    }



    // Update is called once per frame
    void Update()
    {
        if (!charMode || Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Clush)
        {
            return;
        }

        // The timer starts at 1 and is reset to 1 after each shot, so missiles come once a second.
        timer -= Time.deltaTime;

        if (timer < 0)
        {
            Manager.Instance.soundManager().PlaySE("heli_missile");
            GameObject missile =Tools.Instance.createObject("FlyingAreaObj/Missile", this.transform);
            missile.transform.SetParent(Manager.Instance.flyingAreaSetting().gameObject.transform);
            missile.transform.localPosition += Vector3.zero;
            missile.transform.eulerAngles = Vector3.zero;
            // The missile is aimed 20 degrees below the parent's rotation on z.
            missile.transform.eulerAngles = this.transform.parent.eulerAngles - Tools.Instance.getVector(0, 0, 20);
            // Example: a character x velocity of 150 gives the missile a start speed of 1.5.
            missile.transform.Find ("missile_01").GetComponent<GimicHeliMIssile> ().startSpeed = Manager.Instance.flyingAreaSetting().charRigidbody.velocity.x/100f;
            timer = 1f;

        }
    }

    public void brokenHeli()
    {
        //キャラクタがヘリモードなら
        if (Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Heli && charMode)
        {
            Manager.Instance.flyingAreaSetting().charStatusController.releaseHeliMode();
        }
        // Uses the coinless overload, so breaking the helicopter this way shows no popup and pays
        // nothing.
        brokenObject(brokenObj, 15, this.transform.parent.gameObject);
    }
}
