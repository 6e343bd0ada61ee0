/*
 * Gimmick that freezes the character on touch, starts the parent's explosion animation and runs a
 * 1.3-second countdown; missiles and helicopters that touch it are destroyed instead. Each frame
 * Update holds the character's velocity at zero. After 0.3 seconds it spawns a bomb object once.
 * When the countdown ends it plays the blast sound, launches the character by (30, 200) if
 * gimmicks are active, clears the shared touch-block flag and destroys this object.
 */
using UnityEngine;

public class GimicAplin : GimicParent
{
    private Rigidbody charRigid;
    private float timer = 1.3f;
    private bool timerStartFlg;
    private bool doOnes;

    public GimicAplin()
    {

    }

    public override void onTriggerEnterMissile(Collider col)
    {
        col.GetComponent<GimicHeliMIssile>().delete();
    }

    public override void onTriggerEnterHeli(Collider col)
    {
        col.GetComponent<GimicHeli>().brokenHeli();
    }

    public override void onTriggerEnterCharactor(Collider col)
    {
        Manager.Instance.soundManager().PlaySE("zombi_hit");

        charRigid = col.gameObject.GetComponent<Rigidbody>();
        charRigid.velocity = Vector3.zero;
        // While set, HeadItemButtonUse ignores the head-item button, until the countdown ends.
        Manager.Instance.flyingAreaSetting().nowTouchBlockFlg = true;
        timerStartFlg = true;

        transform.parent.GetComponent<Animator>().SetBool("bakuha", true);

    }



    // Update is called once per frame
    void Update()
    {
        if (!timerStartFlg)
        {
            return;
        }

        // charRigid is assigned before timerStartFlg is set, so it is non-null here; zeroing it
        // every frame keeps the character pinned during the countdown.
        charRigid.velocity = Vector3.zero;

        timer -= Time.deltaTime;

        // doOnes keeps the bomb to a single spawn, placed 3 up and 2 toward the camera from this
        // object.
        if (timer < 1f && !doOnes)
        {
            GameObject bomb = Tools.Instance.createObject("FlyingAreaObj/ApplinBom", transform.parent);
            bomb.transform.position = transform.position + Tools.Instance.getVector(0, 3, -2);
            doOnes = true;
        }

        if (timer < 0)
        {
            SoundManager.Instance.PlaySE("aplinbom");

            if (Manager.Instance.flyingAreaSetting().gimicActive) {
                charRigid.AddForce(Tools.Instance.getVector(30,200), ForceMode.Impulse);
            }


            timerStartFlg = false;
            Manager.Instance.flyingAreaSetting().nowTouchBlockFlg = false;
            Destroy(gameObject);
        }
    }
}
