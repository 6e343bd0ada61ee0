/*
 * Projectile that starts with twice the character's current velocity. On touching ground, or when
 * delete is called, it plays a blast sound, spawns an explosion effect and destroys itself.
 */
using UnityEngine;

public class GimicHandganBullet : MonoBehaviour
{
    public float startSpeed;

    void Start()
    {
        
        this.GetComponent<Rigidbody>().velocity = Manager.Instance.flyingAreaSetting().charRigidbody.velocity;
        this.GetComponent<Rigidbody>().velocity *= 2;
        this.transform.eulerAngles = Manager.Instance.flyingAreaSetting().charRigidbody.velocity + Tools.Instance.getVector(0, 0, 90);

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
            // Reparenting to the flying area keeps the explosion alive after this bullet is
            // destroyed.
            bigBang.transform.SetParent(Manager.Instance.flyingAreaSetting().transform);

        Destroy(gameObject);
    }
}
