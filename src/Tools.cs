/*
 * A scene helper that is found lazily through FindObjectOfType. It builds vectors and colors,
 * instantiates prefabs under a parent, formats durations as Japanese hour, minute and second
 * strings, parses yyyyMMddHHmmss timestamps, and turns @br markers into newlines. getVector and
 * getColor each write into one shared field and return it, and because Vector3 and Color are
 * structs, every caller receives its own copy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


//どこからでも呼べるようにとりあえずまとめておくスクリプト
public class Tools : MonoBehaviour {

	protected static Tools instance;

	Vector3 priVector = new Vector3();
	Color priColor = Color.white;

	public static Tools Instance {
		get {
			if (instance == null) {
				// The instance is cached after the first successful search. If no Tools exists, it
				// logs an error and returns null, and the next access searches again.
				instance = (Tools)FindObjectOfType (typeof(Tools));
				if (instance == null) {
					Debug.LogError ("Tools Instance Error");
				}
			}
			return instance;
		}
	}

	public Vector3 getVector(float x,float y,float z) {
		priVector.x = x;
		priVector.y = y;
		priVector.z = z;
		return priVector;
	}

	public Vector3 getVector(float x,float y) {
		return getVector (x, y, 0);
	}

	public GameObject createObject(GameObject obj,Transform parant) {

		// Spawns the object at the origin with no rotation. SetParent with false keeps these as
		// local values under the parent, and renaming the clone drops Unity's (Clone) suffix.
		GameObject instantiateObj = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity) ;
		instantiateObj.name = obj.name;
		instantiateObj.transform.SetParent(parant, false);
		return instantiateObj;
	}

	//createObjectのオーバーロード用
	public GameObject createObject(UnityEngine.Object obj,Transform parant) {
		return createObject((GameObject)obj,parant);
	}

	public GameObject createObject(string objName,Transform parant) {
		// The objName is a Resources path, and the loaded asset is cast to GameObject.
		return createObject ((GameObject)Resources.Load (objName), parant);
	}

	public string createTimeFormat (long diffTime) {
		string diffString = string.Empty;
		// Exactly 3600 falls into the minute branch and gives 60分0秒, while 3725 gives 1時間2分5秒.
		if (3600 < diffTime) {
			int diffHour = (int)(diffTime / 3600);
			int diffMinute = (int)(diffTime - 3600 * diffHour)/60;
			int diffSecond = (int)(diffTime - 3600 * diffHour - 60 * diffMinute) % 60;
			diffString = diffHour.ToString () + "時間" + diffMinute.ToString () + "分" + diffSecond.ToString () + "秒";
		} else if (60 < diffTime) {
			diffString = (diffTime / 60).ToString() + "分" + diffTime % 60 +"秒";
		} else {
			// Values of 60 or less print as whole seconds, so 45 becomes 45秒.
			diffString = diffTime.ToString ("0秒");
		}
		return diffString;
	}

	public string createTimeFormat (TimeSpan ts) {
		bool isShowsecond = false;
		string diffString = string.Empty;
		// Days fold into hours, so 1 day, 2 hours and 5 seconds gives 26時間0分5秒. Once hours show,
		// minutes and seconds always print, whereas 2 minutes alone gives 2分 and a zero span gives
		// an empty string.
		if (0 < ts.Days || 0 < ts.Hours) {
			diffString = diffString +(ts.Days * 24 + ts.Hours).ToString () + "時間";
			isShowsecond = true;
		}

		if (0 < ts.Minutes || isShowsecond) {
			diffString = diffString + ts.Minutes.ToString () + "分";
		}

		if (0 < ts.Seconds || isShowsecond) {
			diffString = diffString + ts.Seconds.ToString () + "秒";
		}
		return diffString;
	}

	//20150701160615　
	public DateTime createDateTimeFormat (string timeStr) {
		// Null, empty, "-1" and "0" map to DateTime.MinValue. Any other string must match
		// yyyyMMddHHmmss, or ParseExact throws a FormatException.
		if (timeStr == null || timeStr == string.Empty || timeStr == "-1" || timeStr == "0") {
			return DateTime.MinValue;
		}
		return DateTime.ParseExact (timeStr, "yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
	}


	public Color getColor(float r,float g,float b) {
		// Each channel takes a 0 to 255 value that is divided by 255, and this three-argument form
		// is always fully opaque.
		return getColor (r, g, b, 255);
	}

	public Color getColor(float r,float g,float b,float a) {
		priColor.r = r/255;
		priColor.g = g/255;
		priColor.b = b/255;
		priColor.a = a/255;
		return priColor;
	}

	public string brReplese(string value){
		// For example, "a@brb" becomes a and b on separate lines.
		return value.Replace ("@br", "\n");
	}
}
