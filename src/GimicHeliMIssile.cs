/*
 * Helicopter missile that starts with a fixed (200, -50) impulse. When it hits ground, or when a
 * gimmick calls delete, it plays a blast sound, leaves an explosion effect in the flying area and
 * destroys itself.
 */
using UnityEngine;

public class GimicHeliMIssile : MonoBehaviour
{
    public float startSpeed;

    void Start()
    {
        this.GetComponent<Rigidbody>().AddForce(Tools.Instance.getVector(200, -50), ForceMode.Impulse);
    }


    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            delete();
        }
    }

    public void delete()
    {
        Manager.Instance.soundManager().PlaySE("heli_bom");
        GameObject bigBang =Tools.Instance.createObject("FlyingAreaObj/Big Bang", this.transform);
            bigBang.transform.SetParent(Manager.Instance.flyingAreaSetting().transform);

        Destroy(gameObject);
    }
}
