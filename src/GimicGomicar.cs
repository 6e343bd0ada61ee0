/*
 * Garbage-truck gimmick with fixed values: missiles and helicopters smash it for 20 coins, and a
 * character hit smashes it too, first damping the character's velocity to 90% and adding a (50,
 * 70) impulse when gimmicks are active.
 */
using UnityEngine;

public class GimicGomicar : GimicParent
{
    public GameObject brokenObj;

    public GimicGomicar()
    {

    }

    public override void onTriggerEnterMissile(Collider col)
    {
        col.GetComponent<GimicHeliMIssile>().delete();
        // The parent is destroyed, and its name, e.g. GimicGomicar, is what counts toward the car
        // achievement.
        brokenObject(brokenObj,"ゴミ収集車破壊!!", 20, 15, this.transform.parent.gameObject);
    }

    public override void onTriggerEnterHeli(Collider col)
    {
        col.GetComponent<GimicHeli>().brokenHeli();
        brokenObject(brokenObj,"ゴミ収集車破壊!!", 20, 15, this.transform.parent.gameObject);
    }


    public override void onTriggerEnterCharactor(Collider col)
    {
        Manager.Instance.soundManager().PlaySE("car_hit");
        if (!Manager.Instance.flyingAreaSetting().gimicActive)
        {
            brokenObject(brokenObj,"ゴミ収集車ジャンプ!!", 20, 15, this.transform.parent.gameObject);
            return;
        }

        col.GetComponent<Rigidbody>().velocity *= 0.9f;
        col.GetComponent<Rigidbody>().AddForce(Tools.Instance.getVector(50, 70, 0), ForceMode.Impulse);
        brokenObject(brokenObj,"ゴミ収集車ジャンプ!!", 20, 15, this.transform.parent.gameObject);
    }
}
