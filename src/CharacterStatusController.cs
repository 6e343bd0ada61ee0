/*
 * Drives the player character through a run: ground contact decides between running, a one-time
 * spring bounce, a nice landing or a crash, and each Update applies flight pitch, speed, candle
 * drain and altitude effects while the status is Fly. Most state lives on the shared
 * flyingAreaSetting (status, mode, candle, timers), which this class reads and writes every frame
 * alongside other scripts. Mode changes (Clow, Heli) swap sprites or a helicopter object in and
 * are reverted by the release methods when characterChangeTime runs out. Weather lighting and rain
 * toggle each time the character crosses cloudMaxY.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine.UI;

public class CharacterStatusController : MonoBehaviour
{
	public ParticleSystem wingParticle;

	float heliMaxSpeed = 100;
	float clowMaxSpeed = 100;
	/// <summary>
	/// Set by the first qualifying spring bounce and never cleared here, so a run gets at most one
	/// bounce.
	/// </summary>
	bool springDoOnes;

	Light skyLight;

	/// <summary>
	/// Seconds of hit time left; zombiClash adds to it and Update counts it down, clamping at zero.
	/// </summary>
	public float zombiClashTimer;
	/// <summary>
	/// Vertical velocity from the previous Fly frame, used to turn the change in vertical speed
	/// into a pitch rotation.
	/// </summary>
	float beforVectorY;
	public Rigidbody charRigidbody;

	bool fireFogDoOnes;
	GameObject fireFog;

	public Animator charAnimetor;

	public float cloudMaxY;

	float rotateDownPower = 300f;
	public bool kakkuFlg;
	public float kakkuTimer = 1;
	public Animator wingAnimetor;

	GameObject rain;
	GameObject thunderRain;
	/// <summary>
	/// True while the character is above cloudMaxY, so each crossing switches weather effects only
	/// once.
	/// </summary>
	bool wheterSwitchDoOnes;
	bool doOnesWingBone;
	bool doOnesTyakurikuMode;

	/// <summary>
	/// Captured in Start from the right wing root sprite so releseClowMode can undo the Clow tint.
	/// </summary>
	Color defultWingColor = Color.white;

	public Sprite nomalKaoSprite;
	public Sprite clowSprite;

	void OnCollisionEnter(Collision collision) {
	    // Any ground contact while not Fly or Clush (for example after a jump) switches back to
	    // Run; Clush is excluded so a finished run stays finished.
	    if (collision.gameObject.tag == "Ground")
		{
			if(Manager.Instance.flyingAreaSetting().characterStatus != FlyingAreaSetting.CharacterStatus.Clush &&
			   Manager.Instance.flyingAreaSetting().characterStatus != FlyingAreaSetting.CharacterStatus.Fly)
			{
				charAnimetor.SetBool("NowJump",false);
				Manager.Instance.flyingAreaSetting().characterStatus = FlyingAreaSetting.CharacterStatus.Run;
			}

			if(Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Fly)
			{
				if(!springDoOnes)
				{
					// A soft enough contact (relative y velocity below the SpringLanding equipment
					// value) bounces the character once: velocity is cleared, then an impulse of
					// (SpringPower minus the incoming x, 30, 0) is applied, and the return skips
					// the landing judgment for this contact.
					if(collision.relativeVelocity.y < UserData.loadEquipmentItemParam(Consts.ParamCategory.SpringLanding))
					{
						charRigidbody.velocity = Vector3.zero;
						charRigidbody.AddForce(Tools.Instance.getVector(-collision.relativeVelocity.x+UserData.loadEquipmentItemParam(Consts.ParamCategory.SpringPower),30,0),ForceMode.Impulse);
						springDoOnes = true;
						return;
					}
				}
				// Threshold is 25 plus the Landing equipment value; with Landing 5, an impact of
				// 32 crashes and 28 counts as a nice landing.
				if((25+UserData.loadEquipmentItemParam(Consts.ParamCategory.Landing)) < collision.relativeVelocity.y)
				{
					charStatusSukekiyo();
				}
				else
				{
					charStatusNiceGrind();
				}
			}
		}
	}

	public void charStatusNiceGrind()
	{
		SoundManager.Instance.PlaySE("chakuti");
		if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Heli)
		{
			Manager.Instance.stageManager().createGimicPopup("ヘリ着地!!",10);
		}

		Manager.Instance.flyingAreaSetting().gimicActive = false;

		wingAnimetor.SetBool("NowKakku",true);
		charAnimetor.SetBool("NowLanding",true);

		transform.Find("body/Sunabokori").gameObject.SetActive(true);

		GameObject popupObj=Manager.Instance.stageManager().createPopup("bonus",true);
		popupObj.transform.Find("BackgroundImage/StarTitleText").GetComponent<Text>().text = "Nice着陸!!";
		Manager.Instance.flyingAreaSetting().resultStar+=1;
		Manager.Instance.soundManager().PlaySE("star");

		Manager.Instance.flyingAreaSetting().niceLandingFlg = true;
		Manager.Instance.flyingAreaSetting().characterStatus = FlyingAreaSetting.CharacterStatus.Clush;
		Manager.Instance.flyingAreaSetting().doResult();
	}

	public void charStatusSukekiyo()
	{
		Manager.Instance.soundManager().StopBGM();
		Manager.Instance.soundManager().PlaySE("sukekiyo");
		if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Heli)
		{
			releaseHeliMode();
		}
		Manager.Instance.flyingAreaSetting().gimicActive = false;
		wingAnimetor.SetBool("NowKakku",true);

		charRigidbody.velocity = Vector3.zero;
		charAnimetor.SetBool("NowSukekiyo",true);

		GameObject bigSpark = Tools.Instance.createObject("FlyingAreaObj/Big Bang",this.transform);
		bigSpark.transform.localPosition += Tools.Instance.getVector(0,-8.5f,0);
		GameObject charCrash = Tools.Instance.createObject("FlyingAreaObj/Onara",this.transform);
		charCrash.transform.localPosition =  Tools.Instance.getVector(-0.66f,-2.6f,0f);
		charCrash.transform.localScale = Tools.Instance.getVector(2,2,0);
		Manager.Instance.flyingAreaSetting().characterStatus = FlyingAreaSetting.CharacterStatus.Clush;
		Manager.Instance.flyingAreaSetting().doResult();
	}

	public void charStatusCarClash()
	{
		wingAnimetor.SetBool("NowKakku",true);
		charRigidbody.velocity = Vector3.zero;
		charRigidbody.useGravity = false;
		charAnimetor.SetBool("NowCarClash",true);
		GameObject bigSpark = Tools.Instance.createObject("FlyingAreaObj/Big Bang",this.transform);
		bigSpark.transform.localPosition += Tools.Instance.getVector(0,-8.5f,0);
		GameObject charCrash = Tools.Instance.createObject("FlyingAreaObj/Onara",this.transform);
		charCrash.transform.localPosition =  Tools.Instance.getVector(-0.66f,-2.6f,0f);
		charCrash.transform.localScale = Tools.Instance.getVector(2,2,0);
		Manager.Instance.flyingAreaSetting().characterStatus = FlyingAreaSetting.CharacterStatus.Clush;
		Manager.Instance.flyingAreaSetting().doResult();
	}

	public void zombiClash(float clashPoint)
	{
		charAnimetor.SetTrigger("NowClush");
		zombiClashTimer+=clashPoint;
	}

	public void bossClash()
	{
		charAnimetor.SetBool("NowCarClash",true);
		charRigidbody.velocity = Vector3.zero;
		charRigidbody.useGravity = false;
		Manager.Instance.flyingAreaSetting().gimicActive = false;
		Manager.Instance.flyingAreaSetting().characterStatus = FlyingAreaSetting.CharacterStatus.Clush;
		Manager.Instance.flyingAreaSetting().doResult();
	}
	
	void OnCollisionExit(Collision collision) {
		// Hides the landing dust when the character leaves the ground while still flying.
		if(collision.gameObject.tag == "Ground")
		{
		if(Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Fly)
		{
			transform.Find("body/Sunabokori").gameObject.SetActive(false);
		}		
		}
	}

	/// <summary>
	/// Entered from Update once; setting kakkuReady true is what stops it being called again on
	/// later frames.
	/// </summary>
	void FliyingStart()
	{
		nomalAnimeSetting();
		if(Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Jump)
		{
			Manager.Instance.flyingAreaSetting().doJump = true;
		}
		Manager.Instance.flyingAreaSetting().kakkuReady = true;
		resetKakkuTimer();
	    Manager.Instance.flyingAreaSetting().characterStatus = FlyingAreaSetting.CharacterStatus.Fly;
	}

	void nomalAnimeSetting()
	{
		charAnimetor.SetBool("NowFlying",true);
		charAnimetor.speed = 1;
		wingAnimetor.SetBool("NowReady",true);
		// Gives the right wing tip a higher sorting order than its root so the tip draws on top.
		transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().sortingOrder = 200;
		transform.Find("body/WingPosition/Wing/Wing-migi/saki").GetComponent<SpriteRenderer>().sortingOrder = 210;
	}

	/// <summary>
	/// Restarts the one-second countdown after which Update sets kakkuFlg; the wing animation is
	/// only touched in Nomal mode.
	/// </summary>
	public void resetKakkuTimer()
	{
		kakkuTimer = 1;
		kakkuFlg = false;
		if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Nomal)
		{
			wingAnimetor.SetBool("NowKakku",false);
		}
	}

	void Start ()
	{
		charRigidbody = GetComponent<Rigidbody>();
		wingAnimetor = transform.Find("body/WingPosition/Wing").GetComponent<Animator>();
		charAnimetor = transform.Find("body").GetComponent<Animator>();
		defultWingColor = transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().color;

		// Weathers without a case here, such as Sunny, keep the inspector value of cloudMaxY.
		switch (UserData.lastWether) {
			case (int)FlyingAreaSetting.Wether.LittleCloudy://花曇り
				cloudMaxY = Consts.WETHER_YPOINT_LITTLECLOUDY;
				break;
			case (int)FlyingAreaSetting.Wether.HighCloudy://雨
				cloudMaxY = Consts.WETHER_YPOINT_HIGHCLOUDY;
				break;
			case (int)FlyingAreaSetting.Wether.Rainy://台風
				cloudMaxY = Consts.WETHER_YPOINT_RAINY;
				break;
			case (int)FlyingAreaSetting.Wether.ThunderRainy://雷雨
				cloudMaxY = Consts.WETHER_YPOINT_THUNDERRAINY;
				break;
		}
	}
	
	void Update ()
	{

		// Starts flying once the character body passes x 215, while kakkuReady is still false.
		if(215 < Manager.Instance.flyingAreaSetting().characterBody.transform.position.x && !Manager.Instance.flyingAreaSetting().kakkuReady)
		{
			FliyingStart();
		}

	    if(Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Run)
		{
			charAnimetor.SetFloat("NowRun",charRigidbody.velocity.x);
		}

		if(Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Fly)
		{
			if(!kakkuFlg && Manager.Instance.flyingAreaSetting().kakkuReady)
			{
				kakkuTimer -= Time.deltaTime;
				if(kakkuTimer < 0)
				{
					if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Nomal)
					{
						wingAnimetor.SetBool("NowKakku",true);
					}
					kakkuFlg = true;
				}
			}
		}

		if(Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Fly)
		{
			
			// Pitch follows the change in vertical speed: velocity y dropping from 5 to 2 gives 3,
			// a rotation of -1 degree around z this frame.
			float afterVectorY = beforVectorY - charRigidbody.velocity.y;
			transform.Rotate(Tools.Instance.getVector(0,0,-1 * (afterVectorY/3)));
			beforVectorY = charRigidbody.velocity.y;

			// Outside both angle ranges below, rotateDown keeps the Gravity equipment value and is
			// subtracted as is this frame.
			float rotateDown = 0 + UserData.loadEquipmentItemParam(Consts.ParamCategory.Gravity);
			if(0 < transform.localEulerAngles.z && transform.localEulerAngles.z < 90)
			{
				// Nose-up angles (0 to 90) trim x speed and pull down harder as the angle grows:
				// at 45 degrees with x speed 20, x loses 1 per second and y loses 150 per second.
				float slowDownX = (charRigidbody.velocity.x - ( charRigidbody.velocity.x * ( transform.localEulerAngles.z / 90 ) )) * 0.1f;
				charRigidbody.velocity -= Tools.Instance.getVector(slowDownX*Time.deltaTime,0);

				rotateDown = ( transform.localEulerAngles.z / 90 ) * rotateDownPower*Time.deltaTime;
			}else if(270 < transform.localEulerAngles.z && transform.localEulerAngles.z < 360)
			{
				// Nose-down angles (270 to 360) add x speed and pull down a tenth as hard: at 315
				// (45 below level) with x speed 20, x gains 1 per second and y loses 15 per
				// second.
				float plusX = (charRigidbody.velocity.x - ( charRigidbody.velocity.x * ( Math.Abs(transform.localEulerAngles.z - 360) / 90 ) )) * 0.1f;
				charRigidbody.velocity += Tools.Instance.getVector(plusX*Time.deltaTime,0);

				rotateDown = ( Math.Abs(transform.localEulerAngles.z - 360) / 90 ) * rotateDownPower*Time.deltaTime/10;
			}
		    // With the candle at or below zero, the downward pull is multiplied by 15.
		    if(Manager.Instance.flyingAreaSetting().nowCandle <= 0)
			{
				rotateDown*=15;
			}
			charRigidbody.velocity -= Tools.Instance.getVector(0,rotateDown,0);

		}else if(Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Clush)
		{
			
			// A finished run shows the character level.
			transform.localEulerAngles = Vector3.zero;
		}
		
		// Candle drains with horizontal speed every frame, whatever the status: x speed 30 costs
		// one unit per second.
		rousokuLost((charRigidbody.velocity.x/30 ) * Time.deltaTime);

		// Clow and Heli both count down characterChangeTime and revert on expiry; only Heli pauses
		// its countdown once the run has ended.
		if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Clow)
		{
			Manager.Instance.flyingAreaSetting().characterChangeTime -= Time.deltaTime;
			if(Manager.Instance.flyingAreaSetting().characterChangeTime < 0)
			{
				releseClowMode();
			}
		}

		if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Heli)
		{
			if(
				Manager.Instance.flyingAreaSetting().characterStatus != FlyingAreaSetting.CharacterStatus.Clush
			)
			{
				Manager.Instance.flyingAreaSetting().characterChangeTime -= Time.deltaTime;
				if(Manager.Instance.flyingAreaSetting().characterChangeTime < 0)
				{
					releaseHeliMode();
				}
			}
			
		}

		if(0 < zombiClashTimer)
		{
			zombiClashTimer -= Time.deltaTime;
		}
		else
		{
			zombiClashTimer = 0;
		}

		if(Manager.Instance.flyingAreaSetting().characterStatus == FlyingAreaSetting.CharacterStatus.Fly)
		{
			// Above y 500 the fire mist is spawned once, wind emission is y/50, candle drain y/500
			// per second and x speed grows by y/50 per second; at y 1000 that is 20, 2 and 20.
			if(500 < transform.localPosition.y)
			{
				if(!fireFogDoOnes)
				{
					fireFog = Tools.Instance.createObject("FlyingAreaObj/Fire Mist",transform);
					fireFogDoOnes = true;
				}
				windLost(transform.localPosition.y / 50);
				rousokuLost(transform.localPosition.y / 500 * Time.deltaTime );
				charRigidbody.velocity += Tools.Instance.getVector(transform.localPosition.y / 50 * Time.deltaTime,0);
			}else{
				if(fireFogDoOnes)
				{
					Destroy(fireFog);
					fireFogDoOnes = false;
				}
				// Below that the mist is removed and x speed shrinks instead; at y 250 emission is
				// 25, drain 2.5 per second and x loses 5 per second.
				windLost(transform.localPosition.y / 10);
				rousokuLost(transform.localPosition.y / 100 *Time.deltaTime);
				charRigidbody.velocity -= Tools.Instance.getVector(transform.localPosition.y / 50 * Time.deltaTime,0);
			}
		}


		if(skyLight == null)
		{
			skyLight = Manager.Instance.flyingAreaSetting().gameObject.transform.Find("Main Camera/Directional light").GetComponent<Light>();
		}
		// Crossing upward clears rain and shows the sun; crossing back down restores them, relying
		// on the rain objects cached on the way up.
		if(UserData.lastWether != (int)FlyingAreaSetting.Wether.Sunny)//天気がいい以外なら
		{
			if(transform.localPosition.y > cloudMaxY && wheterSwitchDoOnes == false)
			{
				//プレイヤーの位置が雲の上なら
				if(UserData.lastWether == (int)FlyingAreaSetting.Wether.Rainy)//台風の時は雨止ませる
				{
					if(rain == null)
					{
						rain = Manager.Instance.flyingAreaSetting().gameObject.transform.Find("Main Camera/Rain").gameObject;
					}
					rain.SetActive(false); 
					Manager.Instance.flyingAreaSetting().taiyouController.taiyouSet.SetActive(true);
				}else if(UserData.lastWether == (int)FlyingAreaSetting.Wether.ThunderRainy)//雷雨
				{
					if(rain == null)
					{
						thunderRain = Manager.Instance.flyingAreaSetting().gameObject.transform.Find("Main Camera/Rain Storm").gameObject;
					}
					thunderRain.SetActive(false); 
					Manager.Instance.flyingAreaSetting().taiyouController.taiyouSet.SetActive(true);
				}
				switch (UserData.lastWether) {
					case (int)FlyingAreaSetting.Wether.LittleCloudy://花曇り
						// Light is raised by the weather's constant on the way up and lowered by
						// the same amount on the way down, so a full round trip returns to the
						// starting intensity.
						changeSkyLight(skyLight.intensity + Consts.WETHER_LIGHT_POINT_LITTLECLOUDY);
						break;
					case (int)FlyingAreaSetting.Wether.HighCloudy://雨
						changeSkyLight(skyLight.intensity + Consts.WETHER_LIGHT_POINT_HIGHCLOUDY);
						break;
					case (int)FlyingAreaSetting.Wether.Rainy://台風
						changeSkyLight(skyLight.intensity + Consts.WETHER_LIGHT_POINT_RAINY);
						break;
					case (int)FlyingAreaSetting.Wether.ThunderRainy://雷雨
						changeSkyLight(skyLight.intensity + Consts.WETHER_LIGHT_POINT_THUNDERRAINY);
						break;
				}
				wheterSwitchDoOnes = true;
			}
			else if(transform.localPosition.y <= cloudMaxY && wheterSwitchDoOnes == true)
			{
				//地上に行ったらお日様止める
				if(UserData.lastWether == (int)FlyingAreaSetting.Wether.Rainy)//台風の時は雨止ませる
				{
					rain.SetActive(true); 
					Manager.Instance.flyingAreaSetting().taiyouController.taiyouSet.SetActive(false);
				}
				else if(UserData.lastWether == (int)FlyingAreaSetting.Wether.ThunderRainy)//雷雨
				{
					thunderRain.SetActive(true); 
					Manager.Instance.flyingAreaSetting().taiyouController.taiyouSet.SetActive(false);
				}
				switch (UserData.lastWether) {
					case (int)FlyingAreaSetting.Wether.LittleCloudy://花曇り
						changeSkyLight(skyLight.intensity - Consts.WETHER_LIGHT_POINT_LITTLECLOUDY);
						break;
					case (int)FlyingAreaSetting.Wether.HighCloudy://雨
						changeSkyLight(skyLight.intensity - Consts.WETHER_LIGHT_POINT_HIGHCLOUDY);
						break;
					case (int)FlyingAreaSetting.Wether.Rainy://台風
						changeSkyLight(skyLight.intensity - Consts.WETHER_LIGHT_POINT_RAINY);
						break;
					case (int)FlyingAreaSetting.Wether.ThunderRainy://雷雨
						changeSkyLight(skyLight.intensity - Consts.WETHER_LIGHT_POINT_THUNDERRAINY);
						break;
				}

				wheterSwitchDoOnes = false;
			}
		}
	}

	/// <summary>
	/// Tweens the sky light from its current intensity to targetLight over one second; iTween calls
	/// OnUpdatedLight by name on each step, so that method name must match the string.
	/// </summary>
	void changeSkyLight(float targetLight)
	{
		Hashtable hash = new Hashtable();
        hash.Add("from", skyLight.intensity);
        hash.Add("to", targetLight);
        hash.Add("time", 1f);
        hash.Add("onupdate", "OnUpdatedLight");
        iTween.ValueTo(gameObject, hash);
	}

	void OnUpdatedLight(float value)
    {
        skyLight.intensity = value;
    }

	/// <summary>
	/// Reverts Heli to Nomal: shows the body again, destroys the child named GimicHeli and
	/// reapplies the flying animation state.
	/// </summary>
	public void releaseHeliMode()
	{
		Tools.Instance.createObject("FlyingAreaObj/CharChangePerticle",transform);
		Manager.Instance.flyingAreaSetting().nowCharacterMode = FlyingAreaSetting.CharacterMode.Nomal;
		Manager.Instance.flyingAreaSetting().gimicActive = true;
		transform.Find("body").gameObject.SetActive(true);
		Destroy(transform.Find("GimicHeli").gameObject);
		nomalAnimeSetting();
	}

	/// <summary>
	/// Reverts Clow to Nomal by restoring the face sprite and the wing colour captured in Start on
	/// all four wing parts.
	/// </summary>
	public void releseClowMode()
	{
		Tools.Instance.createObject("FlyingAreaObj/CharChangePerticle",transform);
		Manager.Instance.flyingAreaSetting().nowCharacterMode = FlyingAreaSetting.CharacterMode.Nomal;
		transform.Find("body/face").GetComponent<SpriteRenderer>().sprite = nomalKaoSprite;
		transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().color = defultWingColor;
		transform.Find("body/WingPosition/Wing/Wing-migi/saki").GetComponent<SpriteRenderer>().color = defultWingColor;
		transform.Find("body/WingPosition/Wing/Wing-hidari/nemoto").GetComponent<SpriteRenderer>().color = defultWingColor;
		transform.Find("body/WingPosition/Wing/Wing-hidari/saki").GetComponent<SpriteRenderer>().color = defultWingColor;
	}

	/// <summary>
	/// Runs once per Fly frame with the altitude-based rate; the first frame with the candle at or
	/// below 30% of maxCandle only starts the candle warning and disables gimics, leaving emission
	/// unchanged that frame.
	/// </summary>
	void windLost(float emissionRate)
	{
		if(Manager.Instance.flyingAreaSetting().nowCandle <= Manager.Instance.flyingAreaSetting().maxCandle*0.3f && !doOnesTyakurikuMode)
		{
			doOnesTyakurikuMode = true;
			GameObject.Find("CandleBg").GetComponent<Animator>().SetBool("animeOn",true);
			Manager.Instance.flyingAreaSetting().gimicActive = false;
		}else if(Manager.Instance.flyingAreaSetting().nowCandle <= 0)
		{
			wingParticle.emissionRate = 0;

			if(!doOnesWingBone)
			{
				SoundManager.Instance.PlaySE("hanenuke");
				doOnesWingBone = true;
				Tools.Instance.createObject("FlyingAreaObj/RousokuZeroParticle",transform);

				Sprite[] sprites = Resources.LoadAll<Sprite>("ItemData/Item/wing_bone");

				foreach(Sprite item in sprites)
				{
					if(item.name == "wing_bone_0")
					{
						transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().sprite = item;
						transform.Find("body/WingPosition/Wing/Wing-hidari/nemoto").GetComponent<SpriteRenderer>().sprite = item;
					}else if(item.name == "wing_bone_1"){
						transform.Find("body/WingPosition/Wing/Wing-migi/saki").GetComponent<SpriteRenderer>().sprite = item;
						transform.Find("body/WingPosition/Wing/Wing-hidari/saki").GetComponent<SpriteRenderer>().sprite = item;
					}
				}
			}
		}else{
			wingParticle.emissionRate = emissionRate;
		}
	}

	void rousokuLost(float rousoku)
	{
		// Candle only drains in Nomal mode, so Clow and Heli are free of candle cost.
		if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Nomal)
		{
			Manager.Instance.flyingAreaSetting().nowCandle -= rousoku;
		}
	}

	/// <summary>
	/// Applies a mode for time seconds; time also becomes maxCharacterChangeTime, and modes other
	/// than Clow and Heli only update these three fields.
	/// </summary>
	public void changeCharacterMode(FlyingAreaSetting.CharacterMode characterMode,float time)
	{
		if(characterMode == FlyingAreaSetting.CharacterMode.Clow)
		{
			Tools.Instance.createObject("FlyingAreaObj/CharChangePerticle",transform);
			transform.Find("body/face").GetComponent<SpriteRenderer>().sprite = clowSprite;
			Color clowWingColor = new Color(0.1484375f,0.1484375f,0.1484375f);
			transform.Find("body/WingPosition/Wing/Wing-migi/nemoto").GetComponent<SpriteRenderer>().color = clowWingColor;
			transform.Find("body/WingPosition/Wing/Wing-migi/saki").GetComponent<SpriteRenderer>().color = clowWingColor;
			transform.Find("body/WingPosition/Wing/Wing-hidari/nemoto").GetComponent<SpriteRenderer>().color = clowWingColor;
			transform.Find("body/WingPosition/Wing/Wing-hidari/saki").GetComponent<SpriteRenderer>().color = clowWingColor;
		}else if(characterMode == FlyingAreaSetting.CharacterMode.Heli)
		{
			if(Manager.Instance.flyingAreaSetting().nowCharacterMode == FlyingAreaSetting.CharacterMode.Clow)
			{
				transform.Find("body/face").GetComponent<SpriteRenderer>().sprite = nomalKaoSprite;
			}
			Tools.Instance.createObject("FlyingAreaObj/CharChangePerticle",transform);
			// First throws if gimicDatas has no object named GimicHeli.
			GameObject gimicHeliObj = Manager.Instance.gimicDatas.First(obj => obj.name == "GimicHeli");
			transform.Find("body").gameObject.SetActive(false);
			GameObject charHeli = Tools.Instance.createObject(gimicHeliObj,transform);

			Transform heli =  charHeli.transform.Find("attack_heli_a");
			heli.localEulerAngles = Tools.Instance.getVector(0,-90,0);
			heli.localPosition = Tools.Instance.getVector(0,-8.5f,0);
			heli.GetComponent<GimicHeli>().charMode = true;
			heli.gameObject.layer = 11;
		}
		Manager.Instance.flyingAreaSetting().nowCharacterMode = characterMode;
		Manager.Instance.flyingAreaSetting().characterChangeTime = time;
		Manager.Instance.flyingAreaSetting().maxCharacterChangeTime = time;
	}
}
