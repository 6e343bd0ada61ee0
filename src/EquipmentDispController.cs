/*
 * Dresses a character GameObject according to the equipment stored in UserData. The single static
 * entry point, equipment, handles five slots in a fixed order: shoes, hand, armor, wings, head.
 * For each slot it asks UserData for the item id and compares it with
 * DataBaseMng.ShopitemID.NO_ITEM. An equipped slot first runs unlockAchievementCheck, then swaps
 * sprites loaded from Resources under ItemData/Item, or, for wings and head, sets a tint or
 * toggles a child. An empty slot restores the character's default look, so unequipping an item and
 * calling again removes its look.
 */
using UnityEngine;

//装備品を反映するコントローラー
public class EquipmentDispController : MonoBehaviour 
{
    /// <summary>
    /// Precondition: useChar must contain every child path used below; Transform.Find returns null
    /// for a missing path, and the chained GetComponent or gameObject access then throws, which
    /// stops the remaining slots.
    /// </summary>
    public static void equipment(GameObject useChar)
    {
        //靴の装備 ------------------------------------------
        int itemIdShoes = UserData.getEquipmentTypeItemId(Consts.ItemType.Shoes);
        // Both foot renderers get the same item sprite, named only by the id; e.g. shoe id 12
        // loads ItemData/Item/12. Resources.Load returns null for a missing asset, which leaves
        // the renderer with no sprite.
        if (itemIdShoes != (int)DataBaseMng.ShopitemID.NO_ITEM)
        {
            //アチーブメントのチェック
            unlockAchievementCheck();

            //素材から装備品の読み込み
            useChar.transform.Find("body/hidari_ashi_set/hidari_futomomo/hidari_fukurahagi/hidari_ashi").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("ItemData/Item/" + itemIdShoes);
            useChar.transform.Find("body/migi_ashi_set/migi_futomomo/migi_fukurahagi/migi_ashi").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("ItemData/Item/" + itemIdShoes);
        }
        else
        {
            //素材から装備品の読み込み
            useChar.transform.Find("body/hidari_ashi_set/hidari_futomomo/hidari_fukurahagi/hidari_ashi").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("Character/Sprites/" +  useChar.gameObject.name + "/ashi");//数字変更
            useChar.transform.Find("body/migi_ashi_set/migi_futomomo/migi_fukurahagi/migi_ashi").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("Character/Sprites/" + useChar.gameObject.name + "/ashi");//数字変更
        }




        //腕の装備 ---------------------------------------------
        int itemIdHand = UserData.getEquipmentTypeItemId(Consts.ItemType.Hand);
        // Only the migi_te renderer changes in this slot; neither branch touches a hidari hand
        // renderer.
        if (itemIdHand != (int)DataBaseMng.ShopitemID.NO_ITEM)
        {
            //アチーブメントのチェック
            unlockAchievementCheck();

            useChar.transform.Find("body/migi_ude_set/migi_jyouwan/migi_ude/migi_te").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("ItemData/Item/" + itemIdHand);
        }
        else
        {
            // Default sprites come from a folder named after the GameObject, e.g. a character
            // named X reads Character/Sprites/X/migi_te. The instance name must therefore match
            // that folder, and an Instantiate copy ending in (Clone) would not.
            useChar.transform.Find("body/migi_ude_set/migi_jyouwan/migi_ude/migi_te").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("Character/Sprites/" + useChar.gameObject.name + "/migi_te");//数字変更
        }





        //腹部の装備 ---------------------------------------------
        int itemIdArmor = UserData.getEquipmentTypeItemId(Consts.ItemType.Armor);
        // Armor spans five renderers from one id by using suffixes: id 30 loads
        // ItemData/Item/30_body for body, 30_foot for both futomomo parts and 30_jyouwan for both
        // jyouwan parts, so each armor needs all three assets.
        if (itemIdArmor != (int)DataBaseMng.ShopitemID.NO_ITEM)
        {
            //アチーブメントのチェック
            unlockAchievementCheck();

            //素材から装備品の読み込み
            useChar.transform.Find("body").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("ItemData/Item/" + itemIdArmor + "_body");
            useChar.transform.Find("body/hidari_ashi_set/hidari_futomomo").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("ItemData/Item/" + itemIdArmor + "_foot"); 
            useChar.transform.Find("body/migi_ashi_set/migi_futomomo").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("ItemData/Item/" + itemIdArmor + "_foot");
            useChar.transform.Find("body/hidari_ude_set/hidari_jyouwan").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("ItemData/Item/" + itemIdArmor + "_jyouwan");
            useChar.transform.Find("body/migi_ude_set/migi_jyouwan").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("ItemData/Item/" + itemIdArmor + "_jyouwan");
        }
        else
        {
            //素材から装備品の読み込み
            useChar.transform.Find("body").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("Character/Sprites/" + useChar.gameObject.name + "/karada");//数字変更
            // The default branch writes the same five renderers with karada, futomomo and jyouwan
            // from the character folder, so removing armor reverts every part the armor changed.
            useChar.transform.Find("body/hidari_ashi_set/hidari_futomomo").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("Character/Sprites/" + useChar.gameObject.name + "/futomomo"); 
            useChar.transform.Find("body/migi_ashi_set/migi_futomomo").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("Character/Sprites/" + useChar.gameObject.name + "/futomomo");
            useChar.transform.Find("body/hidari_ude_set/hidari_jyouwan").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("Character/Sprites/" + useChar.gameObject.name + "/jyouwan");

            useChar.transform.Find("body/migi_ude_set/migi_jyouwan").GetComponent<SpriteRenderer>().sprite
                = Resources.Load<Sprite>("Character/Sprites/" + useChar.gameObject.name + "/jyouwan");
        }





        //羽の装備 ---------------------------------------------
        int itemIdWings = UserData.getEquipmentTypeItemId(Consts.ItemType.Wings);
        // Wings never swap sprites. An equipped wing only tints the four nemoto and saki
        // renderers, and an id outside the four handled below leaves their current color
        // unchanged.
        if (itemIdWings != (int)DataBaseMng.ShopitemID.NO_ITEM)
        {
            //アチーブメントのチェック
            unlockAchievementCheck();

            // Channels are written as 0–255 values divided by 255 because Unity Color takes 0–1
            // floats; e.g. 38/255 is about 0.149 per channel.
            if (itemIdWings == (int)DataBaseMng.ShopitemID.NE_WINGS)
            {
                //用意してある色情報に、所定の色に設定する（黒）
                var color = new Color(38.0f / 255.0f, 38.0f / 255.0f, 38.0f / 255.0f);

                useChar.transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-migi/saki").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/nemoto").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/saki").GetComponent<SpriteRenderer>().color = color;
            }
            else if (itemIdWings == (int)DataBaseMng.ShopitemID.NA_WINGS)
            {
                //用意してある色情報に、所定の色に設定する（Pink）
                var color = new Color(241.0f / 255.0f, 182.0f / 255.0f, 237.0f / 255.0f);

                useChar.transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-migi/saki").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/nemoto").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/saki").GetComponent<SpriteRenderer>().color = color;

            }
            else if (itemIdWings == (int)DataBaseMng.ShopitemID.KA_WINGS)
            {
                //用意してある色情報に、所定の色に設定する（銀）
                var color = new Color(164.0f / 255.0f, 166.0f / 255.0f, 187.0f / 255.0f);

                useChar.transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-migi/saki").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/nemoto").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/saki").GetComponent<SpriteRenderer>().color = color;
            }
            else if (itemIdWings == (int)DataBaseMng.ShopitemID.SE_WINGS)
            {
                //用意してある色情報に、所定の色に設定する（金）
                var color = new Color(254.0f / 255.0f, 254.0f / 255.0f, 0.0f / 255.0f);

                useChar.transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-migi/saki").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/nemoto").GetComponent<SpriteRenderer>().color = color;
                useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/saki").GetComponent<SpriteRenderer>().color = color;
            }

        }
        else
        {
            //用意してある色情報に、所定の色に設定する
            var color = Color.white;
            // White is the neutral tint for a SpriteRenderer, so the wing sprites show their own
            // colors when no wing is equipped.
            useChar.transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().color = color;
            useChar.transform.Find("body/WingPosition/Wing/Wing-migi/saki").GetComponent<SpriteRenderer>().color = color;
            useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/nemoto").GetComponent<SpriteRenderer>().color = color;
            useChar.transform.Find("body/WingPosition/Wing/Wing-hidari/saki").GetComponent<SpriteRenderer>().color = color;
        }



        //頭の装備 ---------------------------------------------
        int itemIdHead = UserData.getEquipmentTypeItemId(Consts.ItemType.Head);
        // Head items are not sprites. Only ZUKIN shows the takekupota child; any other head item
        // still triggers the achievement check but hides the child, the same as an empty slot.
        if (itemIdHead != (int)DataBaseMng.ShopitemID.NO_ITEM)
        {
            //アチーブメントのチェック
            unlockAchievementCheck();

            if (itemIdHead == (int)DataBaseMng.ShopitemID.ZUKIN)
            {
                //見た目調整済み
                useChar.transform.Find("body/face/takekupota").gameObject.SetActive(true);
            }
            else
            {
                useChar.transform.Find("body/face/takekupota").gameObject.SetActive(false);
            }
        }
        else
        {
            useChar.transform.Find("body/face/takekupota").gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Called once per equipped slot, so up to five times per equipment call. It only requests the
    /// unlock popup from the current stage manager while the equipment achievement's stored status
    /// is Lock.
    /// </summary>
    private static void unlockAchievementCheck()
    {
        if (UserData.loadAchivementStatus("moc.brideto.achiv.equipment") == Consts.AchievmentStatusType.Lock)
        {
            Manager.Instance.stageManager().createAchievementUnlockPopup("moc.brideto.achiv.equipment");
        }
    }


}
