/*
 * Serializable inspector records: one describes a spawnable gimmick prefab with its y range,
 * occurrence rate and per-biome cap; the other gives a biome its coin rate.
 */
using System;
using UnityEngine;

[Serializable]
public class GimicSetting
{
    public GameObject gimicPrefub;
    //y起点
    public float randomYstart;
    //終点
    public float randomYend;
    //発生率
    public float occurrenceRate;
    //一町あたりの上限
    public int oneBiomeMax;
}
[Serializable]
public class BiomeSetting
{
    //バイオーム
    public MapChip.Biome biome;
    //コイン発生率
    public float coinOccurrenceRate;

}
