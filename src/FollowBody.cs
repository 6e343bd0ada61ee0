/*
 * Moves the camera object each frame to track the character. Its x stays 5 units ahead of the
 * character, and its y keeps the vertical offset captured on the first ready frame. Its z pulls
 * back in proportion to horizontal speed, eased toward the target at 10 units per second. Tracking
 * waits until the flying area reports ready, and it stops while the character is in the Sukekiyo
 * status or crashed with zero horizontal speed.
 */
using UnityEngine;

public class FollowBody : MonoBehaviour
{
    GameObject body;
    Vector3 posi;
    GameObject stageTobibako;
    float posiY;
    public float cameraMax;
    public float cameraMin;
    public float defult;
    Camera charCamera;// キャラクタカメラ

    Rigidbody charRigid;//キャラクタ
    float changeTarget;//全身速度
    float followCahgeTarget;


    void Start()
    {
        // The inspector value is replaced by the starting z, which becomes the base depth that
        // speed pulls the camera back from.
        defult = this.gameObject.transform.position.z;
    }
    // フレーム更新前処理
    void Update()
    {
        if (!Manager.Instance.flyingAreaSetting().nowReady)
        {
            return;
        }
        if (body == null)
        {
            body = Manager.Instance.flyingAreaSetting().charStatusController.gameObject;
            charRigid = Manager.Instance.flyingAreaSetting().charStatusController.charRigidbody;
            // The offset is captured once, so the vertical gap seen on the first ready frame is
            // kept for the rest of the run.
            posiY = this.transform.position.y - body.transform.position.y;
        }
        if (Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Sukekiyo)
        {
            return;
        }
        if (Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Sukekiyo)
        {
            return;
        }
        if (Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Clush)
        {
            if (Manager.Instance.flyingAreaSetting().charRigidbody.velocity.x == 0)
            {
                return;
            }
        }
        posi.x = body.transform.position.x + 5f;
        posi.y = body.transform.position.y + posiY;
        // Example: an x velocity of 50 gives a target of 10; starting from 0, followCahgeTarget
        // climbs by 10 per second and reaches it after about one second.
        changeTarget = (charRigid.velocity.x / 5f);
        if (changeTarget != followCahgeTarget)
        {
            if (changeTarget < followCahgeTarget)
            {
                followCahgeTarget -= 10 * Time.deltaTime;
            }
            else
            {
                followCahgeTarget += 10 * Time.deltaTime;
            }
        }
        posi.z = defult - followCahgeTarget;
        this.transform.position = posi;
    }
}
