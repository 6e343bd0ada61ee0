/*
 * Zombie gimmick that missiles and helicopters destroy for 10 coins, also unlocking the
 * heli-to-zombie achievement if locked. A character hit subtracts damage from hp and destroys the
 * zombie either way; only the knockback on the character differs. Each path destroys this object
 * itself rather than a parent.
 */
using UnityEngine;

public class GimicZombi : GimicParent
{
    public GameObject brokeObj;

    [HideInInspector]
    public float hp = 100;


    public GimicZombi()
    {

    }

    public override void onTriggerEnterMissile(Collider col)
    {
        col.GetComponent<GimicHeliMIssile>().delete();
        brokenObject(brokeObj, "ゾンビ破壊!!", 10, 15, this.gameObject);

        //実績解除演出
        if (UserData.loadAchivementStatus ("moc.brideto.achiv.heli_to_zombi") == Consts.AchievmentStatusType.Lock)
        {
            Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.heli_to_zombi");
        }
    }

    public override void onTriggerEnterHeli(Collider col)
    {
        col.GetComponent<GimicHeli>().brokenHeli();
        brokenObject(brokeObj, "ゾンビ破壊!!", 10, 15, this.gameObject);

        //実績解除演出
        if (UserData.loadAchivementStatus ("moc.brideto.achiv.heli_to_zombi") == Consts.AchievmentStatusType.Lock)
        {
            Manager.Instance.stageManager().createAchievementUnlockPopup ("moc.brideto.achiv.heli_to_zombi");
        }
    }

    public override void onTriggerEnterCharactor(Collider col)
    {
        Manager.Instance.soundManager().PlaySE("zombi_hit");
        float damage = 0;
        Rigidbody charRigid = col.gameObject.GetComponent<Rigidbody>();

        //speed+jump+addDamage
        damage = charRigid.velocity.x + charRigid.velocity.y + Manager.Instance.nowSelectCharacterData.attack;

        // Unlike the boss, both velocities are signed; e.g. velocity (40, -10) with attack 20
        // gives 50, leaving hp 50 of 100.
        hp -= damage;
        float power = 0;
        // A surviving zombie calls zombiClash and pushes the character back and up by the
        // remaining hp capped at 50, e.g. 80 left gives (-50, 50).
        if (0 < hp)
        {
            power = hp;
            if (50 < power)
            {
                power = 50;
            }
            col.GetComponent<CharacterStatusController>().zombiClash(1f);
            charRigid.AddForce(Tools.Instance.getVector(-power, power), ForceMode.Impulse);
            brokenObject(brokeObj, "ゾンビ破壊!!", 10, 15, this.gameObject);
        }
        else
        {

            // With gimmicks inactive, e.g. after a helicopter pickup, the zombie just breaks and
            // gives no bounce.
            if (!Manager.Instance.flyingAreaSetting().gimicActive)
            {

                brokenObject(brokeObj, "ゾンビ破壊!!", 10, 15, this.gameObject);
                return;
            }


            // A killed zombie gives a small forward-up bounce of (10, 40) instead of knockback.
            charRigid.AddForce(Tools.Instance.getVector(10, 40), ForceMode.Impulse);
            brokenObject(brokeObj, "ゾンビ破壊!!", 10, 15, this.gameObject);
        }

    }
}
