/*
 * Boss obstacle that takes damage from character hits and missiles. When hp reaches zero or below,
 * it records the unlocked biome, plays the clear effects and bursts into debris and coins. On
 * enable it destroys every object tagged kaze lying up to 1500 units before it on the x axis. A
 * hit that leaves the boss alive makes the character crash and stops the music.
 */
using System;
using UnityEngine;

public class GimicBoss : MonoBehaviour
{
    public GameObject brokeObj;
    public GameObject coinObj;

    public float hp=1000;
    public int money=10;
    public int bossSpownDistance;




    void OnEnable()
    {
        //kaze消す
        GameObject[] kazeObjects  = GameObject.FindGameObjectsWithTag("kaze");
        foreach (var item in kazeObjects ) {
            // Only objects whose x is strictly between this x minus 1500 and this x are removed;
            // e.g. a boss at 5000 clears kaze from 3501 to 4999.
            if (transform.position.x - 1500 < item.transform.position.x)
            {
                if (item.transform.position.x < transform.position.x)
                {
                    Debug.Log("hit");
                    Destroy(item);
                }
            }


        }

    }




    void OnTriggerEnter(Collider col)
    {
        
        if (col.gameObject.tag == "Missile")
        {
            col.GetComponent<GimicHeliMIssile>().delete();
            // A missile deals no damage, so this only re-checks hp; with hp above zero and
            // charMode false nothing happens.
            checkBossHp(false,null);
        }


        if (col.gameObject.tag == "Caractor")
        {
            //SEの追加
            Manager.Instance.soundManager().PlaySE("boss_hit");
            float damage = 0;


            Rigidbody charRigid = col.gameObject.GetComponent<Rigidbody>();

            // speed
            damage = charRigid.velocity.x + Math.Abs(charRigid.velocity.y) + Manager.Instance.nowSelectCharacterData.attack;

            // Damage is x speed plus absolute y speed plus attack; e.g. velocity (60, -20) with
            // attack 15 gives 95, leaving 905 of the default 1000.
            hp -= damage;
            checkBossHp(true,col.GetComponent<CharacterStatusController>());
        }
    }

    void checkBossHp(bool charMode, CharacterStatusController characterStatusController)
    {
        // Zero or below falls through to the defeat path; a missile reaching it passes a null
        // controller, which is only used on the alive branch.
        if (0 < hp)
        {
            if (charMode)
            { 
                //ダメージを受ける演出を入れる
                characterStatusController.bossClash();
                //BGMを停止
                Manager.Instance.soundManager().StopBGM();
                //ボスの演出を入れる
                Manager.Instance.soundManager().PlaySE("boss_fail");

            }
            return;

        }

        Manager.Instance.bossSpownedFlg = false;
        //開放を保存
        if (UserData.unlockBiomeId < Int32.Parse(Manager.Instance.flyingAreaSetting().spownBossData.biome_unlock_no))
        {
            // The unlock number is only ever raised; Int32.Parse throws if biome_unlock_no isn't a
            // plain integer.
            UserData.unlockBiomeId = Int32.Parse(Manager.Instance.flyingAreaSetting().spownBossData.biome_unlock_no);
            Manager.Instance.flyingAreaSetting().unlockStageNo = UserData.unlockBiomeId;
            Debug.Log("Manager.Instance.flyingAreaSetting ().unlockStageNo " + Manager.Instance.flyingAreaSetting().unlockStageNo);
        }

        Manager.Instance.flyingAreaSetting().slowMotion(0.3f,0.3f);

       
        //ボスの演出を入れる
        Manager.Instance.soundManager().StopBGM();
        Manager.Instance.soundManager().PlaySE("boss_clear");
        Manager.Instance.soundManager().PlaySE("boss_clear_jingle");
        Destroy(Manager.Instance.flyingAreaSetting().bossInfoPopup);


        //広告のために保存する
        UserData.bossSpownDistance = bossSpownDistance;


        //壊れる演出を入れる
        broke(30f);


        UserData.countUpMailNo(11);
    }




    /// <summary>
    /// Shows a popup worth money coins, then spawns ten debris and ten coin objects at the boss.
    /// Each one gets power for its BrokenGimic launch and is reparented to the flying area so it
    /// outlives the boss, which is destroyed last.
    /// </summary>
    void broke(float power)
    {
        Manager.Instance.soundManager().PlaySE("boss_clear");
        Manager.Instance.flyingAreaSetting().bgmPlayTimer(8,"flight");

        Manager.Instance.stageManager().createGimicPopup("Boss破壊!!", money);

        for (int i = 0; i < 10; i++)
        {
            GameObject broken = Tools.Instance.createObject(brokeObj, this.transform);
            broken.GetComponent<BrokenGimic>().power = power;
            broken.transform.SetParent(Manager.Instance.flyingAreaSetting().transform);

            GameObject coin = Tools.Instance.createObject(coinObj, this.transform);
            coin.GetComponent<BrokenGimic>().power = power;
            coin.transform.SetParent(Manager.Instance.flyingAreaSetting().transform);
        }

        Destroy(gameObject);
    }

}
