/*
 * Serializable record of one character's current and maximum stats, unlock price, and best
 * distance and height, editable in the Inspector through lists such as
 * CharacterDataSetting.characterDatas.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterData
{
	public int id;
	public string name;
	public int strangs;
	public int candle;
	public int stamina;
	public int speed;
	public int controll;
	public int attack;
	
	public int strangs_max;
	public int candle_max;
	public int stamina_max;
	public int speed_max;
	public int controll_max;
	public int attack_max;
	
	public int unlock_coin;
	public float best_distance;
	public float best_height;
}
