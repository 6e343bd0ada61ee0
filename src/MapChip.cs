using System;
using UnityEngine;

[Serializable]
public class MapChipData
{
    public bool center;//中に置けるか
    public bool right;//右置けるか
    public bool left;//左置けるか
    public bool inside;//中央置けるか
    public bool enableRotate;//回転出すか
    public bool insideEnable180Rotate;//中央の回転180度出すか
}

public class MapChip : MonoBehaviour
{
    //バイオーム名
    public enum Biome
    {
        HouseTown,//町
        ApartTown,
        OfficeTown,
        ShopTown,//コンビニストア
        Forest,//森
        War,//戦争
        River,//川
        Mounten,//山
        SandTown,//砂漠
        Sea,          //海
        /// <summary>
        /// Set to 90 explicitly, so Road stays apart from the town biome values.
        /// </summary>
        Road = 90,
    }

    public Biome biome;

    public MapChipData mapChipData;

    //Getter
    public GameObject getGameObject()
    {
        return this.gameObject;
    }
}
