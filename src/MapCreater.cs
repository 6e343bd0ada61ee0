/*
 * Builds an endless side-scrolling level as a row of chunks laid along +x. executeMapCreate sets
 * weather, lighting and the boss row, sorts map-chip prefabs by biome, then lays the first chunks.
 * After that, Update checks once a second: it appends five biome-and-road pairs when the character
 * nears the last chunk, and hides, shows or destroys chunks by distance. Every chunk is a parent
 * object placed at the shared cursor startXpoint, which each chunk builder advances by its own
 * width. Town chunks fill a grid of chips and add a front road, gimmicks, the boss and clouds;
 * road chunks add a crossing road and ground.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MapCreater : MonoBehaviour
{

	/// <summary>
	/// Column-count bounds for a town chunk. Random.Range with ints excludes the maximum, so a
	/// chunk gets 2, 3 or 4 columns, each 120 units wide.
	/// </summary>
	int xMapMinLength = 2;
	int xMapMaxLength = 5;
	const int NEED_BOSS_RESPOWN_COUNT=5;
	/// <summary>
	/// Rows of chips in depth, spaced 120 units along z. Row 0 is the front row next to the road.
	/// </summary>
	int zMapLength = 3;

	/// <summary>
	/// World z given to gimmicks and the boss, so they sit in the character's plane.
	/// </summary>
	public float charZposition;

	public GameObject roadObj;
	public GameObject lampObj;
	public GameObject ground;
	public GameObject groundRoad;
	public GameObject rain;
	public GameObject thunderRain;
	public GameObject[] cloudObjList;

	/// <summary>
	/// Distance in x around the character. Chunks farther ahead than this are hidden, chunks
	/// farther behind are destroyed, and a new batch is made once the last chunk is within it.
	/// </summary>
	int charSurroundings = 2000;

	/// <summary>
	/// Chip components sorted by biome in mapChipReader; createBiome draws from these lists.
	/// </summary>
	List<MapChip> HouseTowns = new List<MapChip>();
	List<MapChip> ApartTowns = new List<MapChip>();

	List<MapChip> OfficeTowns = new List<MapChip>();
	List<MapChip> ShopTowns = new List<MapChip>();

	List<MapChip> Forests = new List<MapChip>();
	List<MapChip> Rivers = new List<MapChip>();
	List<MapChip> Mountens = new List<MapChip>();
	List<MapChip> SandTowns = new List<MapChip>();
	List<MapChip> Wars = new List<MapChip>();

	/// <summary>
	/// Running x cursor: each chunk is placed here and then moves it past its own width.
	/// </summary>
	int startXpoint = 0;

	/// <summary>
	/// Chunk root objects in creation order, so the last entry is the farthest ahead. Destroyed
	/// roots stay in the list and read as null.
	/// </summary>
	List<GameObject> biomes = new List<GameObject>();

	public SpriteRenderer skyObj;

	public Light stageLight;

	/// <summary>
	/// Seconds left until the next distance check in Update.
	/// </summary>
	float checkSpan = 1.0f;

	/// <summary>
	/// Boss row chosen by setSpownBoss. spownBossFlg stays true until createGimic has placed that
	/// boss once.
	/// </summary>
	bossSpownSettingTable.Row spownBoss;


	bool spownBossFlg=false;

	/// <summary>
	/// Set last in executeMapCreate, so Update does nothing until the lists and the first chunks
	/// exist.
	/// </summary>
	bool mapCreateReady=false;

	void Update(){
		if (mapCreateReady == false) {
			return;
		}
		if (Manager.Instance.flyingAreaSetting().nowReady==false) {
			return;
		}
		// The checks run once per second, not every frame. E.g. with the last chunk starting at x
		// 5000 and the character at 3100, 5000 - 2000 = 3000 < 3100, so five more pairs are made.
		checkSpan -= Time.deltaTime;
		if (checkSpan < 0) {
			if (biomes [biomes.Count - 1].transform.position.x - charSurroundings < Manager.Instance.flyingAreaSetting().characterBody.transform.position.x) {
				createNewBiome (5);
			}
			// Chunks whose start lies more than 2000 ahead are hidden, those more than 2000 behind
			// are destroyed, and the rest are shown.
			foreach (GameObject checkBiomeObj in biomes) {
				if (checkBiomeObj == null) {
					continue;
				}
				if (Manager.Instance.flyingAreaSetting().characterBody.transform.position.x + charSurroundings < checkBiomeObj.transform.position.x) {
					checkBiomeObj.SetActive (false);
				} else if (checkBiomeObj.transform.position.x < Manager.Instance.flyingAreaSetting().characterBody.transform.position.x - charSurroundings) {
					Destroy (checkBiomeObj);
				} else {
					checkBiomeObj.SetActive (true);
				}
			}
			checkSpan = 1;
		}
	}

	/// <summary>
	/// Appends count pairs of a random biome chunk followed by a road chunk. Random.Range(0,
	/// unlockBiomeId) excludes its max, so only biome values below UserData.unlockBiomeId are
	/// drawn; e.g. 3 gives values 0 to 2.
	/// </summary>
	void createNewBiome(int count){
		for(int i=0;i<count;i++){
			biomes.Add (createBiome ((MapChip.Biome)UnityEngine.Random.Range (0, UserData.unlockBiomeId)));
			biomes.Add (createBiome (MapChip.Biome.Road));
		}
	}


	/// <summary>
	/// Call order matters. The weather must exist before lighting and clouds read
	/// UserData.lastWether, the boss row must be set before createGimic checks it, and the chip
	/// lists must be filled before createBiome draws from them. The run starts with HouseTown,
	/// ApartTown and a road, then five random pairs: thirteen chunks in all.
	/// </summary>
	public void executeMapCreate(){
		Manager.Instance.flyingAreaSetting().createWether ();
		if (UserData.lastWether == (int)FlyingAreaSetting.Wether.Rainy) {
			rain.SetActive (true);
		} else if(UserData.lastWether == (int)FlyingAreaSetting.Wether.ThunderRainy){
			thunderRain.SetActive (true);
		}
		createTimeEnvironment ();
		setSpownBoss ();
		mapChipReader();
		biomes.Add(createBiome(MapChip.Biome.HouseTown));
		biomes.Add(createBiome(MapChip.Biome.ApartTown));
		biomes.Add(createBiome(MapChip.Biome.Road));
		createNewBiome (5);
		mapCreateReady = true;
	}

	/// <summary>
	/// Sets sky tint, fog and stage light for the time of day, then dims the light by a per-weather
	/// constant. Afternoon only changes colours and keeps the scene's fog start and light
	/// intensity; Sunny subtracts nothing.
	/// </summary>
	void createTimeEnvironment(){
		if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Morning) {
			skyObj.color = Tools.Instance.getColor (208, 218, 189);
			RenderSettings.fogColor = Tools.Instance.getColor(255, 254, 216);
			RenderSettings.fogStartDistance = 66f;
			stageLight.intensity = 0.5f;
		} else if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Afternoon) {
			skyObj.color = Tools.Instance.getColor (255, 255, 255);
			RenderSettings.fogColor = Tools.Instance.getColor (219, 233, 255);
		} else if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Sunset) {
			skyObj.color = Tools.Instance.getColor (255, 106, 39);
			RenderSettings.fogColor = Tools.Instance.getColor (255, 192, 0);
			RenderSettings.fogStartDistance = 66f;
			stageLight.transform.localPosition = Tools.Instance.getVector (0, 0, 400);
			stageLight.transform.eulerAngles = Tools.Instance.getVector (45, 180, 90);
			stageLight.color = Tools.Instance.getColor (240, 155, 155);
			stageLight.intensity = 1.2f;
		} else if (Manager.Instance.flyingAreaSetting().dayTime == FlyingAreaSetting.DayTime.Night) {
			skyObj.color = Tools.Instance.getColor (70, 70, 70);
			RenderSettings.fogColor = Tools.Instance.getColor (68, 68, 68);
			stageLight.intensity = 0.3f;
			RenderSettings.fogStartDistance = 66f;
		}

		if (UserData.lastWether == (int)FlyingAreaSetting.Wether.LittleCloudy) {
			stageLight.intensity -= Consts.WETHER_LIGHT_POINT_LITTLECLOUDY;
		} else if (UserData.lastWether == (int)FlyingAreaSetting.Wether.HighCloudy) {
			stageLight.intensity -= Consts.WETHER_LIGHT_POINT_HIGHCLOUDY;
		} else if (UserData.lastWether == (int)FlyingAreaSetting.Wether.Rainy) {
			stageLight.intensity -= Consts.WETHER_LIGHT_POINT_RAINY;
		} else if (UserData.lastWether == (int)FlyingAreaSetting.Wether.ThunderRainy) {
			stageLight.intensity -= Consts.WETHER_LIGHT_POINT_THUNDERRAINY;
		}
	}

	/// <summary>
	/// Takes the first row, in table order, whose spawn distance is above
	/// UserData.bossSpownDistance and below the character's best distance, and whose boss id is
	/// within bossSwownLimit. If no row matches, no boss is spawned this run.
	/// </summary>
	void setSpownBoss(){
		bossSpownSettingTable bossSpownSetting = CSVManager.Instance.bossSpownSetting;
		List<bossSpownSettingTable.Row> bossSpownSettingList = bossSpownSetting.GetRowList ();
		foreach (bossSpownSettingTable.Row bossSpown in bossSpownSettingList) {
			if (int.Parse(bossSpown.spown_distance) < Manager.Instance.nowSelectCharacterData.best_distance && UserData.bossSpownDistance < int.Parse(bossSpown.spown_distance) && int.Parse(bossSpown.boss_id)<=Manager.Instance.bossSwownLimit) {
				spownBoss = bossSpown;
				Manager.Instance.flyingAreaSetting().spownBossData = spownBoss;
				spownBossFlg = true;
				break;
			}
		}
	}

	/// <summary>
	/// Sorts every map-chip prefab into the list for its MapChip.biome; other biome values are
	/// ignored.
	/// </summary>
	void mapChipReader(){
		foreach (GameObject mapChip in Manager.Instance.mapChips) {
			MapChip mapChipClass = mapChip.GetComponent<MapChip> ();
			switch (mapChipClass.biome) {
			case MapChip.Biome.HouseTown:
				HouseTowns.Add (mapChipClass);
				break;
			case MapChip.Biome.ApartTown:
				ApartTowns.Add (mapChipClass);
				break;
			case MapChip.Biome.OfficeTown:
				OfficeTowns.Add (mapChipClass);
				break;
			case MapChip.Biome.ShopTown:
				ShopTowns.Add (mapChipClass);
				break;
			case MapChip.Biome.Forest:
				Forests.Add (mapChipClass);
				break;
			case MapChip.Biome.River:
				Rivers.Add (mapChipClass);
				break;
			case MapChip.Biome.Mounten:
				Mountens.Add (mapChipClass);
				break;
			case MapChip.Biome.SandTown:
				SandTowns.Add (mapChipClass);
				break;
			case MapChip.Biome.War:
				Wars.Add (mapChipClass);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Dispatches to the chunk builder for the given biome; values without a case here return null.
	/// </summary>
	GameObject createBiome(MapChip.Biome biomeName){
		GameObject biomeObj = null;
		switch (biomeName) {
		case MapChip.Biome.HouseTown:
			biomeObj=createMapChip (biomeName, HouseTowns);
			break;
		case MapChip.Biome.ApartTown:
			biomeObj=createMapChip (biomeName, ApartTowns);
			break;
		case MapChip.Biome.OfficeTown:
			biomeObj=createMapChip (biomeName, OfficeTowns);
			break;
		case MapChip.Biome.ShopTown:
			biomeObj=createMapChip (biomeName, ShopTowns);
			break;
		case MapChip.Biome.Forest:
			biomeObj=createMapChip (biomeName, Forests);
			break;
		case MapChip.Biome.War:
			biomeObj=createMapChip (biomeName, Wars);
			break;
		case MapChip.Biome.Road:
			biomeObj=createTateRoad (biomeName);
			break;
		default:
			break;
		}
		return biomeObj;
	}

	/// <summary>
	/// Lays a grid of mapChipXlength columns by three rows at 120-unit spacing, with one ground
	/// piece per column. It then adds the front road, gimmicks and clouds over the same x span.
	/// E.g. with startXpoint 360 and three columns, chips sit at x 360, 480 and 600, the span runs
	/// from 360 to 720, and the cursor ends at 720.
	/// </summary>
	GameObject createMapChip(MapChip.Biome biomeName ,List<MapChip> mapChipList){
		GameObject mapParentObj = new GameObject ();
		mapParentObj.name = "mapParentObj";
		mapParentObj.transform.position = Tools.Instance.getVector (startXpoint, 0, 0);
		// With worldPositionStays false, the cursor value becomes this parent's local offset under
		// the creator. Chips get world positions set directly, while gimmicks and clouds use local
		// positions relative to this parent.
		mapParentObj.transform.SetParent (this.transform, false);
		int mapChipXlength = UnityEngine.Random.Range (xMapMinLength, xMapMaxLength);
		for (int i = 0; i < mapChipXlength; i++) {
			for (int j = 0; j < zMapLength; j++) {
				MapChip useMapChip= serchOptimMapChip (mapChipList, i, mapChipXlength - 1, j, zMapLength);
				GameObject mapChipObj = Tools.Instance.createObject(useMapChip.getGameObject(),mapParentObj.transform);
				mapChipObj.transform.position = Tools.Instance.getVector(this.transform.position.x + 120*i+startXpoint, this.transform.position.y, this.transform.position.z +120*j);
				// Freely rotatable chips turn by a random multiple of 90 degrees. Otherwise, chips
				// flagged for it may flip 180 degrees, but only in the back row, j = 2.
				if (useMapChip.mapChipData.enableRotate) {
					int random = UnityEngine.Random.Range (0, 4);
					mapChipObj.transform.Rotate (Tools.Instance.getVector (0, 90 *random, 0));
				} else if (useMapChip.mapChipData.insideEnable180Rotate && 1 < j) {
					int random = UnityEngine.Random.Range (0, 2);
					mapChipObj.transform.Rotate (Tools.Instance.getVector (0, 180 *random, 0));
				}
			}
			GameObject newGround = Tools.Instance.createObject (ground, mapParentObj.transform);
			newGround.transform.position = Tools.Instance.getVector (this.transform.position.x+120*i+startXpoint, -50.14f, 214);
		}
		createRoad (mapParentObj, startXpoint, startXpoint + mapChipXlength * 120);
		createGimic (biomeName,mapParentObj, startXpoint, startXpoint + mapChipXlength * 120);
		createCloud(mapParentObj, startXpoint, startXpoint + mapChipXlength * 120);
		startXpoint += mapChipXlength * 120;
		return mapParentObj;
	}

	/// <summary>
	/// Classifies the cell by its position. In the front row (z 0), x 0 is left, maxX is right and
	/// anything between is center; every other row is inside. E.g. with maxX 2: x 0 is left, 1 is
	/// center, 2 is right. Candidates are chips whose matching flag is set, and one is drawn at
	/// random, so the list must hold at least one match.
	/// </summary>
	MapChip serchOptimMapChip(List<MapChip> mapChipList, int x, int maxX, int z, int maxZ){
		MapChipData data = new MapChipData ();
		if (x == 0 && z == 0) {
			data.left=true;
		} else {
			data.left=false;
		}
		if (0 < x && x < maxX && z == 0) {
			data.center = true;
		} else {
			data.center = false;
		}
		if (x == maxX && z == 0) {
			data.right = true;
		} else {
			data.right = false;
		}
		if (z == 0) {
			data.inside = false;
		} else {
			data.inside = true;
		}
		List<MapChip> useMapChips = new List<MapChip> ();
		foreach (MapChip mapChip in mapChipList) {
			if (data.inside) {
				if (mapChip.mapChipData.inside ) {
					useMapChips.Add (mapChip);
				}
			}else if ((data.left && mapChip.mapChipData.left) || (data.right && mapChip.mapChipData.right) || (data.center && mapChip.mapChipData.center)) {
				useMapChips.Add (mapChip);
			}

		}
		int random = UnityEngine.Random.Range (0, useMapChips.Count);
		return useMapChips [random];
	}

	/// <summary>
	/// Builds an 80-unit crossing. Twenty road pieces, turned -90 degrees, run in z from -40 to 340
	/// at x startXpoint - 60, with a lamp on every fifth piece. A four-piece front road (80 / 20)
	/// and one ground piece follow, then the cursor moves 80.
	/// </summary>
	GameObject createTateRoad(MapChip.Biome biomeName){
		GameObject mapParentObj = new GameObject ();
		mapParentObj.name = "roadParentObj";
		mapParentObj.transform.position = Tools.Instance.getVector (startXpoint, 0, 0);
		mapParentObj.transform.SetParent (this.transform, false);
		for (int i = 0; i < 20; i++) {
			GameObject newRoad = Tools.Instance.createObject (roadObj, mapParentObj.transform);
			newRoad.transform.Rotate (Tools.Instance.getVector (0, -90, 0));
			newRoad.transform.position = Tools.Instance.getVector (this.transform.position.x + startXpoint -60, this.transform.position.y, this.transform.position.z - 40 + i * 20);
			if (i % 5 == 0) {
				GameObject newLamp = Tools.Instance.createObject (lampObj, newRoad.transform);
				newLamp.transform.localPosition = Tools.Instance.getVector (-9.3f, 0, -7.5f);
				newLamp.transform.localScale = Tools.Instance.getVector (4, 4, 4);
				newLamp.transform.Rotate (Tools.Instance.getVector (0, -90, 0));
			}
		}
		createRoad (mapParentObj, startXpoint, startXpoint + 80);
		GameObject newRoadGround = Tools.Instance.createObject (groundRoad, mapParentObj.transform);
		newRoadGround.transform.position = Tools.Instance.getVector (this.transform.position.x+startXpoint-20, -50.14f, 214);
		startXpoint += 80;
		return mapParentObj;
	}

	/// <summary>
	/// Lays 20-unit front road pieces along z -60, starting at createStartX - 40. A span of 360
	/// gives 18 pieces, with lamps on pieces 0, 5, 10 and 15.
	/// </summary>
	void createRoad(GameObject mapParentObj,int createStartX,int createEndX){
		float length = (createEndX - createStartX) / 20;
		for (int i = 0; i < length; i++) {
			GameObject newRoad = Tools.Instance.createObject (roadObj, mapParentObj.transform);
			newRoad.transform.position = Tools.Instance.getVector (this.transform.position.x+createStartX+i*20-40, this.transform.position.y, this.transform.position.z -60);
			if (i % 5 == 0) {
				GameObject newLamp = Tools.Instance.createObject (lampObj, newRoad.transform);
				newLamp.transform.localPosition = Tools.Instance.getVector (-9.3f, 0, -7.5f);
				newLamp.transform.localScale = Tools.Instance.getVector (4, 4, 4);
			}
		}
	}

	/// <summary>
	/// Places the pending boss in the first town chunk whose end passes its spawn distance, at
	/// local x equal to spawn distance minus chunk start. E.g. 1000 in a chunk from 840 to 1200
	/// gives local x 160. Road chunks never call this method, so the boss never lands in one.
	/// </summary>
	void createGimic(MapChip.Biome biomeName, GameObject mapParentObj,int createStartX,int createEndX){
		if (spownBossFlg && int.Parse( spownBoss.spown_distance) < createEndX) {
			GameObject createBossObj = Manager.Instance.gimicDatas.First(obj => obj.name == spownBoss.boss_prefub_name);
			GameObject bossObj=Tools.Instance.createObject (createBossObj, mapParentObj.transform);
			bossObj.transform.localPosition = Tools.Instance.getVector (float.Parse(spownBoss.spown_distance)-createStartX, float.Parse(spownBoss.y_position));
			bossObj.transform.position = Tools.Instance.getVector (bossObj.transform.position.x,bossObj.transform.position.y,  charZposition);
			bossObj.GetComponent<GimicBoss> ().bossSpownDistance = int.Parse (spownBoss.spown_distance);
			spownBossFlg = false;
		}
		int unlockBiomeId = UserData.unlockBiomeId;
		List<BiomeSlotSettingTable.Row> biomeSlotSettingList = CSVManager.Instance.biomeSlotSetting.FindAll_biome (biomeName.ToString());
		// The position list is reset for every chunk, so checkDoubleGimic only compares gimmicks
		// within the same chunk.
		Manager.Instance.flyingAreaSetting ().gimicList = new List<Vector3> ();
		foreach (BiomeSlotSettingTable.Row gimic in biomeSlotSettingList) {
			int showGimicMaximam = int.Parse (gimic.count);
			for (int i = 0; i < showGimicMaximam; i++) {
				// Each slot is tried count times, with a roll of 0 to 99 against occurrenceRate,
				// so a rate of 100 always passes and a rate of 0 never does.
				float randomOccurrenceRate =UnityEngine.Random.Range(0,100);
				if (randomOccurrenceRate < float.Parse (gimic.occurrenceRate)) {
					List<GimicSettingTable.Row> gimicSettingList = CSVManager.Instance.gimicSetting.FindAll_slotId (gimic.slotId);
					// Only gimmicks whose biomeId is at or below UserData.unlockBiomeId can be
					// drawn.
					List<GimicSettingTable.Row> gimicSettingUnlockList = gimicSettingList.FindAll (data => int.Parse(data.biomeId)<=unlockBiomeId);
					unlockGimicCheck (gimicSettingUnlockList,gimic, mapParentObj, createStartX, createEndX);
				}
			}
		}
	}

	/// <summary>
	/// Weighted choice among the unlocked gimmicks of a slot: a roll in 0..total-1 picks the first
	/// row whose running rate sum passes it, e.g. rates 30 and 70 give the first row rolls 0 to
	/// 29.
	/// </summary>
	void unlockGimicCheck(List<GimicSettingTable.Row> gimicSettingUnlockList,BiomeSlotSettingTable.Row biomeSlotSettingTable,GameObject mapParentObj,int createStartX,int createEndX){
		// An empty list, meaning no unlocked gimmick for this slot, places nothing.
		if (0 != gimicSettingUnlockList.Count) {
			int gimicSettingAllOccurrenceRate = 0;
			foreach (GimicSettingTable.Row gimicSetting in gimicSettingUnlockList) {
				gimicSettingAllOccurrenceRate += int.Parse (gimicSetting.occurrenceRate);
			}
			int randomOccurrenceRate = UnityEngine.Random.Range (0, gimicSettingAllOccurrenceRate);
			int nowOccurrenceRateAddCount = 0;
			foreach (GimicSettingTable.Row gimicSetting in gimicSettingUnlockList) {
				nowOccurrenceRateAddCount += int.Parse (gimicSetting.occurrenceRate);
				if (randomOccurrenceRate < nowOccurrenceRateAddCount) {
					createOneGimic (biomeSlotSettingTable, gimicSetting,mapParentObj, createStartX, createEndX);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Picks x from 0 to width-1 (the bounds are ints) and y within the slot's float range, then
	/// forces world z to charZposition. A gimmick that lands near one already in this chunk is
	/// destroyed rather than moved, so that try yields nothing.
	/// </summary>
	void createOneGimic(BiomeSlotSettingTable.Row gimic,GimicSettingTable.Row gimicSetting, GameObject mapParentObj,int createStartX,int createEndX){
		float randomX = UnityEngine.Random.Range (0, createEndX - createStartX);
		float randomY = UnityEngine.Random.Range (float.Parse (gimic.randomYstart), float.Parse (gimic.randomYend));
		GameObject createObj = Manager.Instance.gimicDatas.First(obj => obj.name == gimicSetting.gimicPrefub);
		GameObject oneGimic = Tools.Instance.createObject (createObj, mapParentObj.transform);
		oneGimic.transform.localPosition = Tools.Instance.getVector (randomX, randomY);
		oneGimic.transform.position = Tools.Instance.getVector (oneGimic.transform.position.x, oneGimic.transform.position.y, charZposition);
		if (checkDoubleGimic (oneGimic.transform.position) == true) {
			Destroy (oneGimic);
			return;
		}
		Manager.Instance.flyingAreaSetting ().gimicList.Add (oneGimic.transform.position);
	}

	/// <summary>
	/// Treats two gimmicks as overlapping when the new x lies in [x - 10, x + 10) of an existing
	/// one; y and z are ignored. E.g. an existing x of 100 blocks 90 up to just under 110.
	/// </summary>
	bool checkDoubleGimic(Vector3 gimicPosi){
		foreach (Vector3 nowPosi in Manager.Instance.flyingAreaSetting().gimicList) {
			if (nowPosi.x - 10 <= gimicPosi.x && gimicPosi.x < nowPosi.x + 10) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The cloud count per depth band and the height range come from the weather. Sunny and
	/// unlisted values leave every count at zero, so no clouds are made. E.g. Rainy places 30 in
	/// each of the near, middle and far bands, 90 in all. The int height bounds mean y is drawn
	/// from the low limit up to, but not including, the constant.
	/// </summary>
	void createCloud(GameObject mapParentObj, int createStartX, int createEndX){
		int cloudLow = 0;
		int cloudMiddle = 0;
		int cloudHigh = 0;
		int spownZahyouLowLimit = 0;
		int spownZahyouHightLimit = 0;
		switch (UserData.lastWether) {
		case (int)FlyingAreaSetting.Wether.Sunny:
			break;
		case (int)FlyingAreaSetting.Wether.LittleCloudy:
			cloudLow = 5;
			cloudMiddle = 5;
			cloudHigh = 5;
			spownZahyouLowLimit = 200;
			spownZahyouHightLimit = Consts.WETHER_YPOINT_LITTLECLOUDY;
			break;
		case (int)FlyingAreaSetting.Wether.HighCloudy:
			cloudLow = 15;
			cloudMiddle = 15;
			cloudHigh = 15;
			spownZahyouLowLimit = 150;
			spownZahyouHightLimit = Consts.WETHER_YPOINT_HIGHCLOUDY;
			break;
		case (int)FlyingAreaSetting.Wether.Rainy:
			cloudLow = 30;
			cloudMiddle = 30;
			cloudHigh = 30;
			spownZahyouLowLimit = 150;
			spownZahyouHightLimit = Consts.WETHER_YPOINT_RAINY;
			break;
		case (int)FlyingAreaSetting.Wether.ThunderRainy:
			cloudLow = 50;
			cloudMiddle = 50;
			cloudHigh = 50;
			spownZahyouLowLimit = 130;
			spownZahyouHightLimit = Consts.WETHER_YPOINT_THUNDERRAINY;
			break;
		default:
			break;
		}
		// The three bands differ only in local z: near -30 to 40, middle 100 to 200, far 200 to
		// 400.
		for (int i = 0; i < cloudLow;i++ ) {
			float randomX = UnityEngine.Random.Range (0f, createEndX - createStartX);
			float randomY = UnityEngine.Random.Range (spownZahyouLowLimit, spownZahyouHightLimit);
			float randomZ = UnityEngine.Random.Range (-30f, 40f);
			createCloudObj (randomX, randomY, randomZ,mapParentObj);
		}
		for (int i = 0; i < cloudMiddle;i++ ) {
			float randomX = UnityEngine.Random.Range (0f, createEndX - createStartX);
			float randomY = UnityEngine.Random.Range (spownZahyouLowLimit, spownZahyouHightLimit);
			float randomZ = UnityEngine.Random.Range (100f, 200f);
			createCloudObj (randomX, randomY, randomZ,mapParentObj);
		}
		for (int i = 0; i < cloudHigh;i++ ) {
			float randomX = UnityEngine.Random.Range (0f, createEndX - createStartX);
			float randomY = UnityEngine.Random.Range (spownZahyouLowLimit, spownZahyouHightLimit);
			float randomZ = UnityEngine.Random.Range (200f, 400f);
			createCloudObj (randomX, randomY, randomZ,mapParentObj);
		}
	}

	/// <summary>
	/// Uses a random prefab, scale 3 to 15 in x and y but only 3 to 5 in depth, and a yaw that is a
	/// multiple of 90 degrees.
	/// </summary>
	void createCloudObj(float posionX,float posionY,float posionZ,GameObject mapParentObj ){
		GameObject newCloud=Tools.Instance.createObject (cloudObjList[UnityEngine.Random.Range(0 ,cloudObjList.Length)], mapParentObj.transform);
		newCloud.transform.localPosition = Tools.Instance.getVector (posionX,posionY, posionZ);
		newCloud.transform.localScale = Tools.Instance.getVector (UnityEngine.Random.Range (3f, 15f),UnityEngine.Random.Range (3f, 15f), UnityEngine.Random.Range(3f, 5f));
		newCloud.transform.localEulerAngles = Tools.Instance.getVector (0, 90 * UnityEngine.Random.Range(0, 4), 0);
	}

}
