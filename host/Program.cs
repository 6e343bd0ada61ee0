// The player: plays Unity's part for the game's scripts on the engine stand-in. Boots the game,
// runs it for the seconds given (default 5), prints the log as it goes, then the master data and the screen.
using System;
using System.Globalization;
using UnityEngine;

float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
Driver.Reset();
Driver.Boot(typeof(Manager).Assembly);
Driver.Run(seconds);
CSVManager csv = CSVManager.Instance;
bool[] loaded = { csv.biomeSetting.IsLoaded(), csv.itemSetting.IsLoaded(), csv.itemParamSetting.IsLoaded(),
	csv.bossSpownSetting.IsLoaded(), csv.areadata.IsLoaded(), csv.achievement.IsLoaded(), csv.biomeSlotSetting.IsLoaded(),
	csv.gimicSetting.IsLoaded(), csv.maildata.IsLoaded(), csv.information.IsLoaded() };
Console.WriteLine("--- CSV tables loaded: " + Array.FindAll(loaded, x => x).Length + " of " + loaded.Length + " ---");
Console.WriteLine("--- screen after " + seconds + " s ---");
Console.Write(Driver.Screen());
// as Unity does when the player quits, write PlayerPrefs to their file
PlayerPrefs.Save();
