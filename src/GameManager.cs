using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour {
	private static GameManager instance;
	public static SaveAndLoad sl = new SaveAndLoad();
	public PlayerData playerData;
	public DataLoader dataloader;
	public AudioSource se;
	public AudioSource se2;
	public AudioSource bgm;
	public EventManager.EventName current_eventName;
	public Vector3 event_position;
	public InterstitialAd interstitial;
	public QuestionAnswerController question_controller;

	bool isPause;
	bool isFocus;
	bool isNewRandomEvent = false;
	public bool isBackFromMiniGame=false;
	int bonus_tent_hit=0;

	public GameObject prefab_noAd;
	public GameObject targetAnimationObject;
	public GameObject targetCharacterToCreate;
	bool isSortingCharacter = false;
	bool isSwitchingMap = false;


	public List<GameObject> currentMapCharacters = new List<GameObject>();
	public string current_mapName = string.Empty;
	public List<GameObject> array_animationObject = new List<GameObject>();
	public List<string> list_charactersToHide = new List<string>();
    public int cheat_L;
    public int cheat_R;
	public bool isCheat;
	

	void Awake () {
		playerData = sl.LoadGame ();
		if(playerData.current_door_style == string.Empty ||playerData.current_door_style == null){
			playerData.current_door_style="r0001";
			playerData.current_wall_decoration_2_style="r0007";
			playerData.current_table_style="r0009";
			playerData.current_window_style="r0003";
			playerData.current_sofa_style="r0005";
			playerData.current_bed_style="r0011";
			playerData.current_wall_style="r0013";
			playerData.current_floor_style="r0015";
		}
		DontDestroyOnLoad(this);
		dataloader = GetComponent<DataLoader>();
	}
		
	void Start () {
		countNumOfHeart ();
		countHungry ();
		load_se_setting ();
		load_bgm_setting ();
		#if UNITY_ANDROID
		string appId = "YOUR_ANDROID_ADMOB_APP_ID";
		#elif UNITY_IPHONE
		string appId = "YOUR_IOS_ADMOB_APP_ID";
		#else
		string appId = "unexpected_platform";
		#endif

		GoogleMobileAds.Api.MobileAds.Initialize(appId);

		RequestInterstitial ();
		if (!playerData.test_reset) {
			playerData.test_reset = true;
			playerData = sl.init_newPlayerData();
			saveGame ();
		}
	}

	void OnApplicationPause(bool pauseStatus){
		if (!pauseStatus) {
			countNumOfHeart();
			countHungry ();
			if(GameObject.Find("controller_top")!=null){
				TopBarController top_controller=GameObject.Find("controller_top").GetComponent<TopBarController>();
				top_controller.setExp_UI();
				top_controller.setHungry_UI();
				top_controller.update_coins();
				top_controller.update_hearts();
			}
		} else {
		}
	}

	void Update () {
	}


	void FixedUpdate() {
		if (!isSwitchingMap) {
			sorting_character_layer ();
		}
	}

	/*********************Character layer sorting*********************/
	public void register_character(GameObject character){
		currentMapCharacters.Add (character);
	}
	public void resign_character(GameObject characterToResign){
		Debug.Log ("resign_character ca;;ed");
		foreach (GameObject characterObj in currentMapCharacters) {
			if (characterToResign == characterObj) {
				currentMapCharacters.Remove (characterObj);
				break;
			}
		}
	}
	public void resign_all_characters(){
		Debug.Log ("resign_all_characters called");
		currentMapCharacters = new List<GameObject>();
	}

	void sorting_character_layer(){

		List<GameObject> sortedMapCharacters = new List<GameObject>();
		if (!isSortingCharacter) { 
			foreach (GameObject characterObj in currentMapCharacters) {
				if (characterObj != null) {
					sortedMapCharacters.Add (characterObj);
				}
			}
		}

		if (!isSortingCharacter) {
			isSortingCharacter = true;
			sortedMapCharacters.Sort (CompareByYPosition);
			currentMapCharacters = sortedMapCharacters;

			for (int j = 0; j < currentMapCharacters.Count; j++) {
				currentMapCharacters [j].GetComponent<SpriteRenderer> ().sortingLayerName = "Map2." + j;
			}
			isSortingCharacter = false;
		}

	}

	int CompareByYPosition(GameObject a, GameObject b)
	{
		return b.transform.position.y.CompareTo(a.transform.position.y);
	}

	public void set_tutorial(bool res){
		playerData.is_firstTutorial = res;
		saveGame ();
	}
	public void set_userName(string name){
		playerData.name = name;
		saveGame ();
	}
	public void setCoins(int numOfCoins){
		playerData.coins += numOfCoins;
		saveGame ();
	}

	public void setHungry(int numberOfHungry,double expPercentage)
	{
		if (numberOfHungry != 0) {
			int real_hungry = 0;
			/* minus hungry */
			if (playerData.hungry + numberOfHungry < 0) {
				playerData.hungry = 0;
				/* add hungry */
			} else if (playerData.hungry + numberOfHungry > GameSetting.max_hungry) {
				real_hungry = GameSetting.max_hungry - playerData.hungry;
				playerData.hungry = GameSetting.max_hungry;
			}
			else{
				real_hungry = numberOfHungry;
				playerData.hungry += numberOfHungry;
			}
			if (numberOfHungry > 0) {
				if(playerData.get_level()<GameSetting.max_lv){
					playerData.exp += (int)(real_hungry*expPercentage);
				}
				playerData.lastFeedTime = GetTimeStamp();
			}
			saveGame();
		}
	}

	public void setGame1(){
		playerData.is_firstGame1 = true;
		saveGame ();
	}

	public void setGame2(){
		playerData.is_firstGame2 = true;
		saveGame ();
	}

	public void setStyle(string styleID){
		playerData.current_style_id = styleID;
		saveGame ();
	}


	public void setRoomStyle(GameSetting.FurnitureType type ,string styleID){
		switch (type) {
		case GameSetting.FurnitureType.door:
			playerData.current_door_style = styleID;
			break;
		case GameSetting.FurnitureType.wall_decoration_1:
			playerData.current_wall_decoration_1_style = styleID;
			break;
		case GameSetting.FurnitureType.wall_decoration_2:
			playerData.current_wall_decoration_2_style = styleID;
			break;

		case GameSetting.FurnitureType.table:
			playerData.current_table_style=styleID;
			break;
		case GameSetting.FurnitureType.tortoise:
			playerData.current_tortoise_style = styleID;
			break;
		case GameSetting.FurnitureType.window:
			playerData.current_window_style=styleID;
			break;
		case GameSetting.FurnitureType.sofa:
			playerData.current_sofa_style=styleID;
			break;
		case GameSetting.FurnitureType.bed:
			playerData.current_bed_style = styleID;
			break;

		case GameSetting.FurnitureType.wall:
			playerData.current_wall_style = styleID;
			break;

		case GameSetting.FurnitureType.floor:
			playerData.current_floor_style=styleID;
			break;
		default:
			break;
		}
		saveGame ();
	}


	public void setLastPlayTime()
	{
	}

	public void setHearts(int numOfHeart, bool isUpdateLastRecoverTime)
	{
		if (numOfHeart != 0) {
			if (numOfHeart > 0) {
				if (playerData.heart + numOfHeart >= GameSetting.max_hearts) {
					playerData.heart = GameSetting.max_hearts;
				} else {
					playerData.heart += numOfHeart;
				}
				if(isUpdateLastRecoverTime){
					setLastRecoverTime (GetTimeStamp ());
				}
			}
			else if (playerData.heart + numOfHeart < 0) {
				playerData.heart = 0;
			}
			else {
				playerData.heart += numOfHeart;
			}
			saveGame ();
		}
	}

	public void setLastRecoverTime(long time)
	{
		playerData.lastRecoveryTime = time;
	}

	public void setUnlockItem(string itemID){
		playerData.unlocked_ItemsID.Add(itemID);
		saveGame ();
	}

	public void countNumOfHeart()
	{
		int numOfHeart = (int)((GetTimeStamp() - playerData.lastRecoveryTime) / (GameSetting.min_heartRecoverTime*60));
		setHearts(numOfHeart,true);
	}

	public void countHungry()
	{
		int hungry = (int)((GetTimeStamp() - playerData.lastFeedTime) / (GameSetting.hungry_consumeTime*60));
		playerData.lastFeedTime += hungry * GameSetting.hungry_consumeTime * 60;
		setHungry(-hungry,1);
	}

	public void updateLastRecoverTime()
	{
		if (GetTimeStamp() > playerData.lastRecoveryTime)
		{
			setLastRecoverTime (GetTimeStamp ());
			saveGame();
		}
	}

	public static long GetTimeStamp(bool bflag = true)
	{
		TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
		long ret;
		if(bflag)
			ret = Convert.ToInt64(ts.TotalSeconds);
		else
			ret = Convert.ToInt64(ts.TotalMilliseconds);
		return ret;
	}

	public void playSE(string se_name,float pitch = 1f)
	{
		AudioClip sound = Resources.Load<AudioClip>("Sound/SE/"+se_name);
		se.clip = sound;
		se.pitch = pitch;
		se.Play();
	}

	public void playSE2(string se_name,float pitch)
	{
		AudioClip sound = Resources.Load<AudioClip>("Sound/SE/"+se_name);
		se2.clip = sound;
		se2.pitch = pitch;
		se2.Play();
	}

	public void playBGM(string bgm_name){
		AudioClip clip = Resources.Load<AudioClip>("Sound/BGM/"+bgm_name);
		bgm.clip = clip;
		bgm.Play();
	}

	public void set_se(int volume){
		playerData.setting_se = volume;
		saveGame ();
		load_se_setting ();
	}
	public void set_bgm(int volume){
		playerData.setting_bgm = volume;
		saveGame ();
		load_bgm_setting ();
	}
	public void load_se_setting(){
		se.volume = playerData.setting_se/100f;
		se2.volume = playerData.setting_se/100f;
	}
	public void load_bgm_setting(){
		bgm.volume = playerData.setting_bgm/100f;
	}

	public void load_map(string mapName){
		GetComponent<MapLoader> ().loadAndCreate_map (mapName);
		current_mapName = mapName;
		check_startGameEvent ();
		isSwitchingMap = false;

	}

	public void check_startGameEvent(){
		if ((GetTimeStamp() - playerData.lastEventTime) > (GameSetting.min_eventRegenTime*60)) {
			isNewRandomEvent = true;
			GetComponent<EventManager> ().check_event (EventManager.EventCategory.start_game);
		}else{
			isNewRandomEvent = false;
			do_trigger (playerData.lastEvent,false);
		}
	}

	public void do_trigger(EventManager.EventName triggeredEventName,bool isUpdateLastEventTime){
		current_eventName = triggeredEventName;
		playerData.lastEvent = triggeredEventName;
		if (isUpdateLastEventTime) {
			playerData.lastEventTime = GameManager.GetTimeStamp ();
		}
		saveGame ();

		switch (triggeredEventName) {
		case EventManager.EventName.leave_home:
			GameObject.Find ("storyController").GetComponent<StoryController>().showAndPlayStory("leave_home");
			break;
		case EventManager.EventName.random_anim_suimui:
			random_animation_onMap (dataloader.get_animationData (triggeredEventName.ToString()),EventManager.EventName.random_anim_suimui);
			break;
		case EventManager.EventName.random_anim_daaidaai:
			random_animation_onMap (dataloader.get_animationData (triggeredEventName.ToString()),EventManager.EventName.random_anim_daaidaai);
			break;
		case EventManager.EventName.random_anim_tgt:
			random_animation_onMap (dataloader.get_animationData (triggeredEventName.ToString()),EventManager.EventName.random_anim_tgt);
			break;

		case EventManager.EventName.random_question_siumui:
			Debug.Log("Triggered random_question_siumui");
			break;
		case EventManager.EventName.random_question_daaidai:
			Debug.Log("Triggered random_question_daaidai");
			break;

		case EventManager.EventName.sleeping_morning:
			do_sleepingEvent ();
			break;
		case EventManager.EventName.sleeping_night:
			do_sleepingEvent ();
			break;

		case EventManager.EventName.none:
			break;
		default:
			break;
		}

		place_character_checkEventStatus ();
	}

	void do_sleepingEvent(){
		set_animation_enable ("sleeping_on_bed");
		foreach (string itemID in playerData.unlocked_ItemsID) {
			if (itemID == "c0001") {
				set_animation_enable ("sleeping_on_bed_daaidaai");
			}
		}
	}
		
	void random_animation_onMap(AnimationData animationData,EventManager.EventName eventName){
		string[] array_animationList = animationData.array_animationList;
		string eventAnimationName = string.Empty;
		if (isNewRandomEvent || playerData.last_animationName == string.Empty) {

			int random_index = UnityEngine.Random.Range (0, array_animationList.Length);
			Debug.Log ("current random_animation_onMap random_index: " + random_index + " in 0 to " + array_animationList.Length);
			eventAnimationName = array_animationList [random_index];
			playerData.last_animationName = eventAnimationName;
			saveGame ();
		} else {
			eventAnimationName = playerData.last_animationName;
		}
		set_animation_enable (eventAnimationName);
	}

	public void set_animation_enable(string animationName){
		targetAnimationObject = null;
		foreach (GameObject cur_anim_obj in array_animationObject.ToArray()) {
			if (cur_anim_obj.name == animationName) {
				targetAnimationObject = cur_anim_obj;
				break;
			}
		}
		if (targetAnimationObject != null) {
			event_position = new Vector3 (targetAnimationObject.transform.position.x, event_position.y, event_position.z);
			if (current_eventName == EventManager.EventName.random_anim_suimui) {
				targetAnimationObject.GetComponent<SkinController> ().skinID = playerData.current_style_id;
			}
			Animator current_anim = targetAnimationObject.GetComponent<Animator> ();
			current_anim.SetTrigger (animationName);
			if (targetAnimationObject.tag == "animationObj") {
				register_character (targetAnimationObject);
				BoxCollider2D boxObj = targetAnimationObject.GetComponent<BoxCollider2D> ();
				if (boxObj != null) {
					boxObj.enabled = true;
				}	
			}
			SpriteRenderer spriteObj = targetAnimationObject.GetComponent<SpriteRenderer> ();
			if (spriteObj != null) {
				spriteObj.enabled = true;
			}
		} else {
			current_eventName = EventManager.EventName.none;
		}
	}

	public void create_characterObj(string character_name,Vector3 position,bool isMainCharacter){
		bool isNewCharacterObj = true;
		if (currentMapCharacters.Count != 0) {
			foreach (GameObject character in currentMapCharacters) {
				if (character.tag != "animationObj") {
					if (character.name == character_name) {
						isNewCharacterObj = false;
						targetCharacterToCreate = character;
					}
					if (character.GetComponent<Character> ().current_map == current_mapName) {
						character.SetActive (true);
						character.GetComponent<Auto_move_AI> ().isNeedToStart = true;
					} else {
						character.SetActive (false);
						character.GetComponent<Auto_move_AI> ().is_autoMove = false;
						character.GetComponent<Auto_move_AI> ().force_resetNextPos ();
					}
				}
			}
		}
		if (isNewCharacterObj) {
			GameObject character = Resources.Load<GameObject> ("Map/character/people");
			GameObject characterObj = Instantiate (character);
			characterObj.name = character_name;
			characterObj.GetComponent<SkinController> ().is_mainCharacter = isMainCharacter;
			characterObj.GetComponent<SkinController> ().skinID = character_name;
			characterObj.transform.position = position;
			AnimationData animationData = dataloader.get_animationData(character_name);
			characterObj.GetComponent<Character> ().name = character_name;
			characterObj.GetComponent<Character> ().animationData = animationData;
			characterObj.GetComponent<Character> ().current_map = GetComponent<MapLoader> ().current_map_name;
			register_character (characterObj);
			targetCharacterToCreate = characterObj;
		}
	}

	public void check_characterToHide(){
		foreach(string characterName in list_charactersToHide.ToArray()){
			foreach (GameObject character in currentMapCharacters) {
				if (character.name == characterName) {
					character.SetActive (false);
				}
			}
		}
	}

	public void place_character_checkEventStatus(){
		list_charactersToHide = new List<string>();
		check_and_place_character ();
		switch (current_eventName) {
		case EventManager.EventName.sleeping_morning:
			list_charactersToHide.Add ("suimui");
			list_charactersToHide.Add ("daaidaai");
			break;
		case EventManager.EventName.sleeping_night:
			list_charactersToHide.Add ("suimui");
			list_charactersToHide.Add ("daaidaai");
			break;
		case EventManager.EventName.random_anim_suimui:
			list_charactersToHide.Add ("suimui");
			break;
		case EventManager.EventName.random_anim_daaidaai:
			list_charactersToHide.Add ("daaidaai");
			break;
		case EventManager.EventName.random_anim_tgt:
			list_charactersToHide.Add ("suimui");
			list_charactersToHide.Add ("daaidaai");
			break;
		case EventManager.EventName.random_question_siumui:
			set_showQuestion ("suimui");
			break;
		case EventManager.EventName.random_question_daaidai:
			set_showQuestion ("daaidaai");
			break;

		case EventManager.EventName.none:
			break;
		default:
			break;
		}
		check_characterToHide ();
		set_camera_position ();
	}

	public void check_and_place_character(){
		create_characterObj ("suimui", new Vector3 (2f, -9f, 0f),true);
		foreach (string itemID in playerData.unlocked_ItemsID) {
			ItemData itemData = dataloader.get_item(itemID);
			if (itemData.categery == GameSetting.collection_Type.other.ToString()) {
				string spriteName = itemData.prefab_name;
				Vector3 position = new Vector3(10f,-10f,0f);
				create_characterObj (spriteName, position,false);
			}
		}
		check_characterToHide ();
	}

	public void set_showQuestion(string characterName){
		foreach (GameObject character in currentMapCharacters) {
			if (character.GetComponent<Character> ().name == characterName) {
				character.transform.GetChild (0).gameObject.SetActive (true);
				break;
			}
		}
	}

	public void handle_questionResult(bool isCorrect){
		playerData.lastEvent = EventManager.EventName.none;
		if (isCorrect) {
			playerData.coins += 100;
			playerData.exp += 20;
			TopBarController top_controller=GameObject.Find("controller_top").GetComponent<TopBarController>();
			if (top_controller != null) {
				top_controller.setExp_UI();
				top_controller.update_coins();
			}

			playSE ("se_money",2f);
		} else {
			playSE ("se_wrong",1f);

			#if UNITY_ANDROID
			Handheld.Vibrate();
			#else
			#endif


		}
		saveGame ();
		hide_questionIcon ();
	}

	public void hide_questionIcon(){
		if (GameObject.Find ("suimui") != null) {
			GameObject.Find ("suimui").transform.GetChild (0).gameObject.SetActive (false);
		}
		if (GameObject.Find ("daaidaai") != null) {
			GameObject.Find ("daaidaai").transform.GetChild (0).gameObject.SetActive (false);
		}
	}


	void set_camera_position(){
		GameObject mainCamera = GameObject.Find ("Main Camera");
		mainCamera.transform.position = event_position;
	}
	public void check_hit(GameObject hitObj){
		MapProtal[] array_protals = GetComponent<MapLoader> ().list_protals.ToArray();
		Debug.Log ("hitObj.name: " + hitObj.name);
		if (current_eventName == EventManager.EventName.random_question_siumui) {
			if (hitObj.name == "obj_question") {
				if(GameObject.Find("questionsControllerHolder")!=null){
					question_controller = GameObject.Find ("questionsControllerHolder").transform.GetChild (0).gameObject.GetComponent<QuestionAnswerController> ();
					QuestionData[] questionArray = dataloader.get_questionListWithType ("suimui");
					question_controller.set_and_show_randomQuestion (questionArray);
					return;
				}
			}
		} else if (current_eventName == EventManager.EventName.random_question_daaidai) {
			if(GameObject.Find("questionsControllerHolder")!=null &&hitObj.name == "obj_question") {
				question_controller = GameObject.Find ("questionsControllerHolder").transform.GetChild (0).gameObject.GetComponent<QuestionAnswerController> ();
				QuestionData[] questionArray2 = dataloader.get_questionListWithType ("daaidaai");
				question_controller.set_and_show_randomQuestion (questionArray2);
				return;
			}
		}else if(hitObj.name=="tent(Clone)"){
			TopBarController top_controller=GameObject.Find("controller_top").GetComponent<TopBarController>();
			if (GameObject.Find ("controller_top") != null) {
				top_controller.setExp_UI();
				top_controller.setHungry_UI();
				top_controller.update_coins();
			}
			bonus_tent_hit++ ;
			if(bonus_tent_hit==10 && !playerData.isBonus_tent){
				setCoins (1000);
				#if UNITY_ANDROID
				Handheld.Vibrate();
				#else
				#endif
				playSE ("se_money",1f);
				top_controller.update_coins();
				playerData.isBonus_tent = true;
				sl.SaveGame (playerData);
			}
		}
			
		foreach (MapProtal protal in array_protals) {
			if (protal.protal == hitObj) {
				string nextMapName = protal.protalName;
				isSwitchingMap = true;
				load_map (nextMapName);
				playSE ("se_door",1f);
				break;
			}
		}
	}
		

	public void RequestInterstitial()
	{
		#if UNITY_ANDROID
		string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd (adUnitId);
		// Add Event Handlers

		interstitial.OnAdLoaded += HandleOnAdLoaded;
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}
		

	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received");
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void show_noAdWin(){
		GameObject canvas = GameObject.Find ("Canvas");
		GameObject alert = Instantiate (prefab_noAd, canvas.transform);
		alert.GetComponent<AlertController>().setUpAlert ("暫時冇廣告呀！\n你陣間再試下！",true);
	}


	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
		interstitial.Destroy();
		RequestInterstitial ();
	}


	public bool show_ad(){
		if (interstitial.IsLoaded()) {
			interstitial.Show ();
			return true;
		} else {
			Debug.Log ("Ad not loaded");
			return false;
		}
	}

	public void do_respawn(){
		playerData.lastFeedTime = GetTimeStamp ();
		saveGame ();
		Destroy (this.gameObject);
		SceneManager.LoadScene ("Start");
	}

	public void do_endGame(){
		playerData=sl.init_newPlayerData();
		saveGame ();
		Destroy (this.gameObject);
		SceneManager.LoadScene ("Start");
	}

	public void saveGame(){
		sl.SaveGame (playerData);
	}
    public void cheatLClicked()
    {
        cheat_L++;
        if (cheat_L == 13)
        {
			#if UNITY_ANDROID
			Handheld.Vibrate();
			#else
			#endif
        }
    }
    public void cheatRClicked()
    {
        cheat_R++;
        if (cheat_R == 14)
        {
			#if UNITY_ANDROID
			Handheld.Vibrate();
			#else
			#endif
        }
    }

}
