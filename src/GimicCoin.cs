/*
 * Coin pickup collected by the character or a helicopter: plays the coin sound, adds a 25-coin
 * popup and destroys itself; missiles leave it alone.
 */
using UnityEngine;

public class GimicCoin : GimicParent
{
    public GimicCoin()
    {

    }
   

    public override void onTriggerEnterMissile(Collider col)
    {
    }

    public override void onTriggerEnterHeli(Collider col)
    {
        //SEの追加
        Manager.Instance.soundManager().PlaySE("coin");

        Manager.Instance.stageManager().createGimicPopup("Coin Get!!",25);
        Destroy(gameObject);
    }

    public override void onTriggerEnterCharactor(Collider col)
    {
        //SEの追加
        Manager.Instance.soundManager().PlaySE("coin");

        Manager.Instance.stageManager().createGimicPopup("Coin Get!!",25);
        Destroy(gameObject);
    }
}
