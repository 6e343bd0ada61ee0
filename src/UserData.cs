/*
 * Keeps the player's saved progress as text values in the key/value store that
 * CacheDataStorage.Instance reads and writes. Single numbers and flags are parsed on every read
 * and fall back to a default when the text is missing or bad. Characters, items and training
 * levels are saved under keys made of a prefix plus an id, and character and item records are
 * stored as comma-joined fields. Equipment works through an equipmentNo field on each item record,
 * with 0 meaning not equipped and 1 to 3 naming a slot. The "UserGetItemList" index of item ids is
 * how the slot queries find those records, so saveUserItemData also adds the id to that index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

public class UserData : MonoBehaviour
{
    /// <summary>
    /// Finds the first active UserData component in the scene on first use and caches it in the
    /// static field. When no such component exists it logs an error and returns null. The static
    /// properties below do not go through this instance.
    /// </summary>
    static public UserData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (UserData)FindObjectOfType(typeof(UserData));
                if (instance == null)
                {
                    Debug.LogError ("UserData Instance Error");
                }
            }
            return instance;
        }
    }
    /// <summary>
    /// Cache behind Instance; it stays null until a lookup succeeds, so a failed lookup is tried
    /// again on the next call.
    /// </summary>
    protected static UserData instance;

    #region プロパティ
    // リソース
    public static int coin
    {
        // A missing, empty or non-numeric stored value reads as 0, so callers cannot tell an unset
        // coin count from a real zero. Every int property below uses the same read rule under its
        // own key.
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("coin"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            // Written as plain decimal text, which int.TryParse in the getter reads back
            // unchanged.
            CacheDataStorage.Instance.setData ("coin", value.ToString ());
        }
    }

    // 各種ガチャ券
    public static int gachaTicket
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("gachaTicket"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("gachaTicket", value.ToString ());
        }
    }
    public static int gachaRareTicket
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("gachaRareTicket"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("gachaRareTicket", value.ToString ());
        }
    }
    public static int gachaSRareTicket
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("gachaSRareTicket"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("gachaSRareTicket", value.ToString ());
        }
    }

    // ボスをspawn
    public static int bossSpownDistance
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("bossSpownDistance"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("bossSpownDistance", value.ToString ());
        }
    }

    // お星様パーフェクトの数
    public static int starParfectCount
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("starParfectCount"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("starParfectCount", value.ToString ());
        }
    }

    // 解放済み最終バイオーム
    public static int unlockBiomeId
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("unlockBiomeId"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("unlockBiomeId", value.ToString ());
        }
    }

    // 前回の天候
    public static int lastWether
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("lastWether"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("lastWether", value.ToString ());
        }
    }

    // 前回の天候UpDown
    public static int lastWetherUpDown
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("lastWetherUpDown"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("lastWetherUpDown", value.ToString ());
        }
    }

    // CM表示
    public static int interFrequencyCount
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("interFrequencyCount"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("interFrequencyCount", value.ToString ());
        }
    }

    // ガチャ回数
    public static int totalGachaCount
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("totalGachaCount"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("totalGachaCount", value.ToString ());
        }
    }

    // ツイートの数
    public static int totalTwitterCount
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("totalTwitterCount"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("totalTwitterCount", value.ToString ());
        }
    }

    // フェイスブックの数
    public static int totalFacebookCount
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("totalFacebookCount"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("totalFacebookCount", value.ToString ());
        }
    }

    // ランキングのバージョンが一致しているか
    public static long DistanceRankingNo
    {
        get{
            long num;
            // Same rule as the int properties but parsed as long, so values above int.MaxValue
            // survive a save and reload.
            if (long.TryParse (CacheDataStorage.Instance.getData ("DistanceRankingNo"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("DistanceRankingNo", value.ToString ());
        }
    }

    // BGMのボリューム
    public static float BGMvolume
    {
        get{
            float num;
            // Unlike the character record, this value is written and parsed with the current
            // culture rather than InvariantCulture, so the text format follows the device's number
            // settings.
            if (float.TryParse (CacheDataStorage.Instance.getData ("BGMvolume"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("BGMvolume", value.ToString ());
        }
    }
    // SEのボリューム
    public static float SEvolume
    {
        get{
            float num;
            if (float.TryParse (CacheDataStorage.Instance.getData ("SEvolume"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("SEvolume", value.ToString ());
        }
    }

    // 初期セッティング実装済みかどうか
    public static bool initSetting
    {
        get{
            // Only the exact text "1" reads as true. Empty text, "0" and any other value read as
            // false.
            if (CacheDataStorage.Instance.getData ("initSetting") == string.Empty) {
                return false;
            } else if (CacheDataStorage.Instance.getData ("initSetting") == "1") {
                return true;
            } else {
                return false;
            }
        }
        set{
            // Writes "1" or "0", so a false value is stored explicitly rather than as empty text.
            if (value) {
                CacheDataStorage.Instance.setData ("initSetting", "1");
            } else {
                CacheDataStorage.Instance.setData ("initSetting", "0");
            }
        }
    }
    #endregion

    #region プロパティ
    // コイン*2
    public static bool IAP_DoubleCoin
    {
        get{
            // Same "1"-only rule as initSetting, under its own key.
            if (CacheDataStorage.Instance.getData ("IAP_DoubleCoin") == string.Empty) {
                return false;
            } else if (CacheDataStorage.Instance.getData ("IAP_DoubleCoin") == "1") {
                return true;
            } else {
                return false;
            }
        }
        set{
            if (value) {
                CacheDataStorage.Instance.setData ("IAP_DoubleCoin", "1");
            } else {
                CacheDataStorage.Instance.setData ("IAP_DoubleCoin", "0");
            }
        }
    }

    // 広告オフ
    public static bool IAP_AdOff
    {
        get{
            // Same "1"-only rule as initSetting, under its own key.
            if (CacheDataStorage.Instance.getData ("IAP_AdOff") == string.Empty) {
                return false;
            } else if (CacheDataStorage.Instance.getData ("IAP_AdOff") == "1") {
                return true;
            } else {
                return false;
            }
        }
        set{
            if (value) {
                CacheDataStorage.Instance.setData ("IAP_AdOff", "1");
            } else {
                CacheDataStorage.Instance.setData ("IAP_AdOff", "0");
            }
        }
    }
    #endregion

    #region プロパティ
    // セレクトキャラクタ
    public static int selectCharNo
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("selectCharNo"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("selectCharNo", value.ToString ());
        }
    }
    #endregion

    #region プロパティ
    // flight回ったか
    public static int flightCount
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("flightCount"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("flightCount", value.ToString ());
        }
    }
    #endregion

    #region プロパティ
    // シェアインセンティブの獲得状態
    public static  Consts.ShareIncentiveStatus shareIncentive
    {
        get{
            int num;
            // The enum is stored as its integer value. Any integer that parses is cast without a
            // range check, and unparsable or empty text falls back to Ready.
            if (int.TryParse (CacheDataStorage.Instance.getData ("shareIncentive"), out num)) {
                return (Consts.ShareIncentiveStatus)num;
            } else {
                return Consts.ShareIncentiveStatus.Ready;
            }
        }
        set{
            // Casts to int before ToString so the stored text is the number, which is the form the
            // getter's int.TryParse expects.
            CacheDataStorage.Instance.setData ("shareIncentive", ((int)value).ToString ());
        }
    }

    // シェアインセンティブの次の獲得可能時間
    static private void saveShareTime(string time)
    {
        CacheDataStorage.Instance.setData ("ShareTime", time);
    }
    static public string loadShareTime()
    {
        // Returns the raw stored text, in the 14-digit yyyyMMddHHmmss form written by
        // setShareIncentiveSetting, or whatever the store holds when nothing was saved.
        return CacheDataStorage.Instance.getData ("ShareTime");
    }

    static public void setShareIncentiveSetting()
    {
        // Acts only while the status is Ready. Switching it to Get below makes repeated calls
        // leave the saved time alone rather than pushing it an hour further each time.
        if (UserData.shareIncentive == Consts.ShareIncentiveStatus.Ready) {
            // DateTime.Now is local time, so the stored string is a local clock reading one hour
            // ahead.
            var time = System.DateTime.Now.AddHours (1);
            saveShareTime (time.ToString ("yyyyMMddHHmmss"));
            shareIncentive = Consts.ShareIncentiveStatus.Get;
        }
    }
    #endregion

    public static int mailNo
    {
        get{
            int num;
            if (int.TryParse (CacheDataStorage.Instance.getData ("mailNo"), out num)) {
                return num;
            } else {
                return 0;
            }
        }
        set{
            CacheDataStorage.Instance.setData ("mailNo", value.ToString ());
        }
    }
    static public void countUpMailNo(int nowNo)
    {
        // Advances only when the stored number equals nowNo, so repeated calls with the same
        // number step it once. For example, with 4 stored, countUpMailNo(4) stores 5, and a second
        // countUpMailNo(4) does nothing.
        if (mailNo == nowNo) {
            mailNo++;
        }
    }

    /*
     * キャラクタデータ関連
     */
    static public void saveCharacterUserData(CharacterData CharacterData)
    {
        // string配列に詰めて保存
        string[] dataString = new string[]{ CharacterData.id.ToString(),
            CharacterData.strangs.ToString (),
            CharacterData.candle.ToString (),
            CharacterData.stamina.ToString (),
            CharacterData.speed.ToString (),
            CharacterData.controll.ToString (),
            CharacterData.attack.ToString (),
            CharacterData.best_distance.ToString (CultureInfo.InvariantCulture),
            CharacterData.best_height.ToString (CultureInfo.InvariantCulture),
        };

        // Field order is id, strangs, candle, stamina, speed, controll, attack, best_distance,
        // best_height, and loadCharacterUserData reads positions 0 to 8 in that order, so both
        // sides must change together. The floats use InvariantCulture so 12.5 is written with a
        // '.', never as "12,5", which would split into an extra field.
        var joindata = string.Join (",", dataString);

        // One record per character id; saving again overwrites the previous record for that id.
        CacheDataStorage.Instance.setData ("UserCharacterData_" + CharacterData.id, joindata);
    }

    static public List<CharacterData> loadAllCharacterUserData()
    {
        var list = new List<CharacterData> ();
        // The loop index is passed as the id, so list position i holds the record saved for
        // character id i. It covers ids 0 up to the number of entries in the character settings,
        // and unsaved ids come back as default CharacterData.
        for (int i = 0; i < Manager.Instance.CharacterDataSetting().characterDatas.Count; i++) {
            list.Add (loadCharacterUserData (i));
        }
        return list;
    }


    static public CharacterData loadCharacterUserData(int id)
    {
        var CharacterData = new CharacterData ();

        // 保存されていたらロードする
        string loaddata = CacheDataStorage.Instance.getData ("UserCharacterData_" + id);

        // No saved record gives a fresh default CharacterData, never null, unlike
        // loadUserItemData.
        if (loaddata == null || loaddata == string.Empty) {
            return CharacterData;
        }
            
        var datas = loaddata.Split (',');

        // Assumes a full nine-field record; int.Parse and float.Parse throw when a field is
        // missing or non-numeric.
        CharacterData.id = int.Parse (datas [0]);
        CharacterData.strangs = int.Parse (datas [1]);
        CharacterData.candle = int.Parse (datas [2]);
        CharacterData.stamina = int.Parse (datas [3]);
        CharacterData.speed = int.Parse (datas [4]);
        CharacterData.controll = int.Parse (datas [5]);
        CharacterData.attack = int.Parse (datas [6]);
        // Parsed with InvariantCulture to match how saveCharacterUserData wrote the value.
        CharacterData.best_distance = float.Parse (datas [7], CultureInfo.InvariantCulture);
        CharacterData.best_height = float.Parse (datas [8], CultureInfo.InvariantCulture);

        return CharacterData;
    }

    /*
     * トレーニング関連
     */
    static public void saveTrainingLv(int CharacterId, int trainingId, int lv)
    {
        // 情報を記録
        CacheDataStorage.Instance.setData ("UserCharacterTrainingData_" + CharacterId.ToString() + "_" + trainingId.ToString(), lv.ToString());
    }
    static public int loadTrainingLv(int CharacterId, int trainingId)
    {
        int num;
        if (int.TryParse (CacheDataStorage.Instance.getData ("UserCharacterTrainingData_" + CharacterId.ToString() + "_" + trainingId.ToString()), out num)) {
            return num;
        } else {
            // An unsaved or unparsable training level reads as 1, not 0, so untrained menus count
            // as level 1.
            return 1;
        }
    }
    // 全トレーニングのLv足し合わせ
    static public int loadTraingLvSum(int CharacterId)
    {
        int traingLvSum = 0;
        // Adds the level of every menu in Manager.Instance.menuDatas. For example, three menus
        // with nothing saved give 1 + 1 + 1 = 3.
        foreach (var data in Manager.Instance.menuDatas) {
            traingLvSum += loadTrainingLv (CharacterId, data.menuId);
        }
        return traingLvSum;
    }

    static public void saveTrainingTime(int CharacterId, int trainingId, string time)
    {
        // The time text is stored exactly as given; loadTrainingTime returns it unparsed under the
        // same key.
        CacheDataStorage.Instance.setData ("UserCharacterTrainingTime_" + CharacterId.ToString() + "_" + trainingId.ToString(), time);
    }
    static public string loadTrainingTime(int CharacterId, int trainingId)
    {
        return CacheDataStorage.Instance.getData ("UserCharacterTrainingTime_" + CharacterId.ToString() + "_" + trainingId.ToString());
    }

    /*
     * アイテムデータ関連
     */
    static public void saveUserItemData(UserItemData userItemData)
    {
        // string配列に詰めて保存
        string[] dataString = new string[]{ userItemData.item_id.ToString (),
            userItemData.level.ToString (),
            userItemData.equipmentNo.ToString()
        };

        // The record holds item_id, level and equipmentNo in that order; loadUserItemData and the
        // single-item loadEquipmentItemParam both read these three positions.
        var joindata = string.Join (",", dataString);
        CacheDataStorage.Instance.setData ("UserItemData_" + userItemData.item_id, joindata);

        // Every save also puts the id in the owned-item index, which getEquipmentNoItemId walks; a
        // record not in that index can't be found by slot.
        saveGetItemList (userItemData.item_id);
    }

    static public UserItemData loadUserItemData(int item_id)
    {
        var userItemData = new UserItemData ();

        // 保存されていたらロードする
        string loaddata = CacheDataStorage.Instance.getData ("UserItemData_" + item_id);
        // Returns null, not a default object, when the item has no record.
        if (loaddata == null || loaddata == string.Empty) {
            return null;
        }

        var datas = loaddata.Split (',');
        userItemData.item_id = int.Parse (datas [0]);
        userItemData.level = int.Parse (datas [1]);
        userItemData.equipmentNo = int.Parse (datas [2]);


        // A record with level 0 counts as not owned, so this returns null and the slot lookups
        // skip that item.
        if (userItemData.level == 0) {
            return null;
        }

        return userItemData;
    }
    static public void saveGetItemList(int item_id)
    {
        // The index is one comma-separated text of item ids in the order they were first saved.
        var loaddata = CacheDataStorage.Instance.getData ("UserGetItemList");

        // データが無かったら追加
        if (loaddata == null || loaddata == string.Empty) {
            CacheDataStorage.Instance.setData ("UserGetItemList", item_id.ToString ());
            return;
        }

        // idが無かったら追加
        string[] aryAll = loaddata.Split (',');
        // Ids are compared as text. For example, with "3,7" stored, saving 5 gives "3,7,5", while
        // saving 7 again leaves it unchanged.
        var isMatch = System.Array.Exists (aryAll, id => id == item_id.ToString ());
        if (!isMatch) {
            // Joining the split array rebuilds the same text that was loaded, and the new id is
            // then appended at the end.
            string datachange = string.Join (",", aryAll);
            datachange += "," + item_id.ToString ();

            CacheDataStorage.Instance.setData ("UserGetItemList", datachange);
        }

    }
    static public int[] loadGetItemList()
    {
        var loaddata = CacheDataStorage.Instance.getData ("UserGetItemList");

        // Returns null rather than an empty array when nothing is stored, so callers must check
        // for null, as getEquipmentNoItemId does.
        if (loaddata == null || loaddata == string.Empty) {
            return null;
        }

        string[] aryAll = loaddata.Split (',');

        // int.Parse throws if any entry in the stored list is not a number.
        return System.Array.ConvertAll (aryAll, (string value) => {
            return int.Parse (value);
        });
    }



    static public int loadEquipmentItemParam(Consts.ParamCategory paramCategory)
    {
        int paramSum = 0;

        // Adds the parameter of whatever sits in slots 1, 2 and 3. Each lookup reloads the index
        // and the item records from the store.
        var userItemData1 = getEquipmentNoItemId (1);
        var userItemData2 = getEquipmentNoItemId (2);
        var userItemData3 = getEquipmentNoItemId (3);

        if (userItemData1 != null) {
            paramSum += getItemCategoryParam (userItemData1, paramCategory);
        }
        if (userItemData2 != null) {
            paramSum += getItemCategoryParam (userItemData2, paramCategory);
        }
        if (userItemData3 != null) {
            paramSum += getItemCategoryParam (userItemData3, paramCategory);
        }

        return paramSum;
    }

    static public int loadEquipmentItemParam(int item_id, Consts.ParamCategory paramCategory)
    {
        // 保存されていたらロードする
        string loaddata = CacheDataStorage.Instance.getData ("UserItemData_" + item_id);
        // Returns 0 when the item has no record, and returns 0 below when it is not in any slot
        // (equipmentNo 0). Unlike loadUserItemData, this overload does not treat a level-0 record
        // as unowned.
        if (loaddata == null || loaddata == string.Empty) {
            return 0;
        }

        var datas = loaddata.Split (',');

        var userItemData = new UserItemData ();
        userItemData.item_id = int.Parse (datas [0]);
        userItemData.level = int.Parse (datas [1]);
        userItemData.equipmentNo = int.Parse (datas [2]);


        if (userItemData.equipmentNo == 0) {
            return 0;
        }

        return getItemCategoryParam (userItemData, paramCategory);
    }


    static int getItemCategoryParam(UserItemData userItemData, Consts.ParamCategory paramCategory)
    {
        // Loads every CSV file when itemSetting reports it isn't loaded, before the parameter
        // table is queried.
        if (!CSVManager.Instance.itemSetting.IsLoaded ()) {
            CSVManager.Instance.loadAllFile ();
        }

        // Takes the first parameter row for this item whose param_category text equals the enum's
        // integer written as text.
        var rows = CSVManager.Instance.itemParamSetting.FindAll_item_id (userItemData.item_id.ToString ());
        var param = rows.FirstOrDefault (item => {
            return item.param_category == ((int)paramCategory).ToString ();
        });

        if (param != null) {
            // The result is lu_length times the item level plus param. For example, lu_length "2",
            // level 3 and param "5" give 2 × 3 + 5 = 11. No matching row gives 0.
            return int.Parse (param.lu_length) * userItemData.level + int.Parse (param.param);
        } else {
            return 0;
        }
    }


    static public UserItemData getEquipmentNoItemId(int equipmentNo)
    {
        var getItemIdArray = UserData.loadGetItemList ();
        if (getItemIdArray == null) {
            return null;
        }

        // Checks owned ids in index order and returns the first item whose equipmentNo equals the
        // slot. Level-0 items were already turned into null by loadUserItemData and are skipped.
        foreach (var id in getItemIdArray) {
            var userItemData = UserData.loadUserItemData (id);
            if (userItemData != null && userItemData.equipmentNo == equipmentNo) {
                return userItemData;
            }
        }

        return null;
    }

    static public void saveEquipmentItem(int equipmentNo, int item_id)
    {
        // 装備アイテムを外す
        var releaseUserItemData = getEquipmentNoItemId (equipmentNo);
        if (releaseUserItemData != null) {
            // なにか付けてる
            releaseUserItemData.equipmentNo = 0;
            saveUserItemData (releaseUserItemData);
        }

        // 全て外した時はここでリターン
        if (item_id == (int)DataBaseMng.ShopitemID.NO_ITEM) {
            return;
        }

        // 各スロットの情報
        var userItemData1 = getEquipmentNoItemId (1);
        var userItemData2 = getEquipmentNoItemId (2);
        var userItemData3 = getEquipmentNoItemId (3);

        // 装備する情報
        var itemSetting = CSVManager.Instance.itemSetting.Find_item_id(item_id.ToString());

        // スロット１に装備してるパーツのタイプチェック
        if (userItemData1 != null) {
            var itemSetting_userItemData1 = CSVManager.Instance.itemSetting.Find_item_id (userItemData1.item_id.ToString ());
            // 同じパーツみがあれば、スロット１を外す
            if (itemSetting.item_type == itemSetting_userItemData1.item_type) {
                userItemData1.equipmentNo = 0;
                saveUserItemData (userItemData1);
            }
        }
        // スロット２に装備してるパーツのタイプチェック
        if (userItemData2 != null) {
            var itemSetting_userItemData2 = CSVManager.Instance.itemSetting.Find_item_id (userItemData2.item_id.ToString ());
            // 同じパーツみがあれば、スロット２を外す
            if (itemSetting.item_type == itemSetting_userItemData2.item_type) {
                userItemData2.equipmentNo = 0;
                saveUserItemData (userItemData2);
            }
        }
        // スロット３に装備してるパーツのタイプチェック
        if (userItemData3 != null) {
            var itemSetting_userItemData3 = CSVManager.Instance.itemSetting.Find_item_id (userItemData3.item_id.ToString ());
            // 同じパーツみがあれば、スロット３を外す
            if (itemSetting.item_type == itemSetting_userItemData3.item_type) {
                userItemData3.equipmentNo = 0;
                saveUserItemData (userItemData3);
            }
        }

        // 実際に保存
        var userItemData = loadUserItemData (item_id);
        // The record is loaded only after the slot clears above, so it already holds any
        // equipmentNo = 0 written for this item and ends up in exactly the target slot.
        userItemData.equipmentNo = equipmentNo;
        saveUserItemData (userItemData);
    }


    static public int getEquipmentTypeItemId(Consts.ItemType itemType)
    {
        // Checks slots 1, 2 and 3 in that order and returns the settings item_id of the first slot
        // whose item_type text equals this number written as text. When no slot matches it returns
        // the NO_ITEM value.
        var itemTypeInt = (int)itemType;

        // 各スロットの情報
        var userItemData1 = getEquipmentNoItemId (1);
        var userItemData2 = getEquipmentNoItemId (2);
        var userItemData3 = getEquipmentNoItemId (3);

        // スロット１に装備してるパーツのタイプチェック
        if (userItemData1 != null) {
            var itemSetting_userItemData1 = CSVManager.Instance.itemSetting.Find_item_id (userItemData1.item_id.ToString ());
            if (itemTypeInt.ToString () == itemSetting_userItemData1.item_type) {
                return int.Parse (itemSetting_userItemData1.item_id);
            }
        }
        // スロット２に装備してるパーツのタイプチェック
        if (userItemData2 != null) {
            var itemSetting_userItemData2 = CSVManager.Instance.itemSetting.Find_item_id (userItemData2.item_id.ToString ());
            if (itemTypeInt.ToString () == itemSetting_userItemData2.item_type) {
                return int.Parse (itemSetting_userItemData2.item_id);
            }
        }
        // スロット３に装備してるパーツのタイプチェック
        if (userItemData3 != null) {
            var itemSetting_userItemData3 = CSVManager.Instance.itemSetting.Find_item_id (userItemData3.item_id.ToString ());
            if (itemTypeInt.ToString () == itemSetting_userItemData3.item_type) {
                return int.Parse (itemSetting_userItemData3.item_id);
            }
        }

        return (int)DataBaseMng.ShopitemID.NO_ITEM;
    }

    /*
     * スロット
     */
    static public bool unlockEquipmentCheck(int equipmentNo)
    {
        // 1は最初から解放
        if (equipmentNo == 1) {
            // Slot 1 needs no stored flag; any other slot counts as unlocked only when its key
            // holds exactly "1".
            return true;
        }

        string check = CacheDataStorage.Instance.getData ("unlockEquipmentNo" + equipmentNo);
        if (check == "1") {
            return true;
        }

        return false;
    }

    static public void unlockEquipment(int equipmentNo)
    {
        // Stores "1" for the slot. No method in this class clears the flag again.
        CacheDataStorage.Instance.setData ("unlockEquipmentNo" + equipmentNo, "1");
    }

    /*
     * トレーニングキュー
     */
    static public void addTrainingQueue(int CharacterId, int trainingId)
    {
        // The queue is comma-separated training ids with new ones appended at the end. Only empty
        // text counts as "no queue".
        var loaddata = CacheDataStorage.Instance.getData ("trainingQuiue_" + CharacterId);

        if (loaddata == string.Empty) {
            loaddata = trainingId.ToString ();
        } else {
            loaddata = loaddata + "," + trainingId.ToString ();
        }

        CacheDataStorage.Instance.setData ("trainingQuiue_" + CharacterId, loaddata);
    }

    static public string loadTrainingQueue(int CharacterId)
    {
        // Returns the stored text as is, empty when nothing is queued.
        var data = CacheDataStorage.Instance.getData ("trainingQuiue_" + CharacterId);
        if (data == string.Empty) {
            return string.Empty;
        }
        return data;
    }

    static public void deleteOneTrainingQueue(int CharacterId, int queueNo)
    {
        var loaddata = CacheDataStorage.Instance.getData ("trainingQuiue_" + CharacterId);

        if (loaddata == string.Empty) {
            return;
        }

        var split = loaddata.Split (',');

        // The new array is one element shorter than the old one: only the first match of queueNo
        // is dropped, and a queue without it is left as it was.
        if (1 < split.Length) {
            var array = new string[split.Length - 1];
            int i = 0;

            // After one matching element has been skipped, i < j holds for every later j, so the
            // rest are copied even if they match. For example, "3,5,3" with queueNo 3 skips the
            // first 3 and stores "5,3".
            for (int j = 0; j < split.Length; j++) {
                if (split [j] != queueNo.ToString () || i < j) {
                    // The array is full here only when nothing has matched before the last
                    // element. For example, "2,4" with queueNo 9 copies "2", then finds i == 1 ==
                    // array.Length and returns without writing.
                    if (i == array.Length) {
                        return;
                    }
                    array [i] = split [j];
                    i++;
                }
            }
            string data = string.Join (",", array);
            CacheDataStorage.Instance.setData ("trainingQuiue_" + CharacterId, data);
        } else if (split [0] == queueNo.ToString ()) {
            // A queue with a single element is cleared when that element is queueNo.
            CacheDataStorage.Instance.setData ("trainingQuiue_" + CharacterId, string.Empty);
        }
    }

    /*
     * Achievement
     */
    static public void saveAchivementStatus(string achievementId, Consts.AchievmentStatusType achievmentStatusType)
    {
        // The status is stored as the enum's integer; the load reads it back with int.Parse.
        CacheDataStorage.Instance.setData ("achievementId_" + achievementId, ((int)achievmentStatusType).ToString ());
    }

    static public Consts.AchievmentStatusType loadAchivementStatus(string achievementId)
    {
        var data = CacheDataStorage.Instance.getData ("achievementId_" + achievementId);
        // Empty text means nothing was saved, so the status reads as Lock. Other non-numeric text
        // makes int.Parse throw.
        if (data != string.Empty) {
            int id = int.Parse (data);
            return (Consts.AchievmentStatusType)id;
        }

        return Consts.AchievmentStatusType.Lock;
    }

    static public void saveMailStatus(string mailId, Consts.MailStatus mailStatus)
    {
        CacheDataStorage.Instance.setData ("mailStatus_" + mailId, ((int)mailStatus).ToString ());
    }

    static public Consts.MailStatus loadMailStatus(string mailId)
    {
        // Same scheme as the achievement status, with NotRead as the default for an unsaved mail.
        var data = CacheDataStorage.Instance.getData ("mailStatus_" + mailId);
        if (data != string.Empty) {
            int id = int.Parse (data);
            return (Consts.MailStatus)id;
        }

        return Consts.MailStatus.NotRead;
    }


    static public void saveInfoStatus(string mailId, Consts.MailStatus mailStatus)
    {
        CacheDataStorage.Instance.setData ("infoStatus_" + mailId, ((int)mailStatus).ToString ());
    }

    static public Consts.MailStatus loadInfoStatus(string mailId)
    {
        // Uses the same enum as mail status but a separate "infoStatus_" key, so an info entry and
        // a mail with the same id are tracked apart.
        var data = CacheDataStorage.Instance.getData ("infoStatus_" + mailId);
        if (data != string.Empty) {
            int id = int.Parse (data);
            return (Consts.MailStatus)id;
        }

        return Consts.MailStatus.NotRead;
    }

    /*
     *  CM表示関連処理
     */
    static public void saveInterTime(string time)
    {
        // The time text is stored as given; loadInterTime returns it unparsed.
        CacheDataStorage.Instance.setData ("InterTime", time);
    }
    static public string loadInterTime()
    {
        return CacheDataStorage.Instance.getData ("InterTime");
    }
}

// ユーザの所持アイテム
public class UserItemData
{
    /// <summary>
    /// Also serves as the key suffix for the item's record and as the entry in the owned-item
    /// index.
    /// </summary>
    public int item_id;
    /// <summary>
    /// A saved level of 0 makes loadUserItemData treat the item as not owned; it also multiplies
    /// the per-level parameter amount.
    /// </summary>
    public int level;
    /// <summary>
    /// 0 means the item is in no slot; 1 to 3 match the slot numbers the equipment methods use.
    /// </summary>
    public int equipmentNo; // 装備してスロットと紐づける

}
