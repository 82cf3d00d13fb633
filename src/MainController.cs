/*
 * Drives the main room screen: the bottom bar buttons toggle four pages (eat, mini game,
 * collection, settings), the food and collection pages fill scrollable grids from the game
 * manager's data loader, and purchases go through a confirm window. The integer current_window_ID
 * is the shared state. Each toggle compares it to its own value to decide between close and open,
 * setup_gridView reads it for the column count, and the tutorial sets it to 5. A purchase takes
 * two steps. buy_food or buy_collection validates it and calls show_alert, which stores the item
 * ID and alert type. alert_confirmClicked then dispatches to buyAndEat or do_buyCollection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class MainController: MonoBehaviour
{
    
    /// <summary>
    /// Pages toggled by the bottom bar; closeAllWindow hides all four before any toggle decides
    /// which one to show.
    /// </summary>
    public GameObject eatPage;
    public GameObject miniGamePage;
    public GameObject collectionPage;
    public GameObject settingPage;
    public GameManager gm;
    public GameObject prefab_noAd;

    public Text lab_hungry;
    public Button btn_eat;
    public Button btn_game;
    public Button btn_collection;
    public Button btn_setting;

    /// <summary>
    /// Kept across scene loads in Start, so it survives switching to the mini game scenes.
    /// </summary>
    public GameObject canvas;
    public Image img_hungryProgress;
    public Image img_expProgress;

    /// <summary>
    /// Reassigned by name each time the eat or collection page opens, so the grid helpers always
    /// act on the page just shown.
    /// </summary>
    public GameObject viewPoint;
    public GameObject gridView;
    public GameObject prefab_item_collection;
    public GameObject prefab_item_food;

    bool isSetup_Grid = false;

    /// <summary>
    /// Three background frames per grid, filled in Awake; item cards cycle through them by position
    /// modulo the array length.
    /// </summary>
    private Sprite[] collectionFrames_collection;
    private Sprite[] collectionFrames_food;

    public GameObject win_confirm;
    public Image confirm_image;
    public Text confirm_title;

    public Animator anim;

    /// <summary>
    /// Item waiting in the confirm window; written by show_alert and read by alert_confirmClicked.
    /// </summary>
    private string current_confirm_itemID = string.Empty;

    /// <summary>
    /// Chooses which purchase routine the confirm button runs.
    /// </summary>
    private GameSetting.confirm_Type current_alert_type;
    /// <summary>
    /// Which page is open: 0 none, 1 eat, 2 mini game, 3 collection, 4 setting, 5 tutorial. Each
    /// toggle compares against its own value to close or open, and setup_gridView reads it for the
    /// column count.
    /// </summary>
    public int current_window_ID=0;

    public Button btn_collection_cloth;    
    public Button btn_collection_furniture;
    public Button btn_collection_other;

    /// <summary>
    /// Selected collection tab; its enum name is both the data loader category key and the
    /// Resources subfolder for item sprites.
    /// </summary>
    GameSetting.collection_Type current_collection_type;

    public GameObject obj_tutorial ;

    public Character[] characters;

    public TopBarController controller_topBar;

    
    public GameObject panel_test;
    
    void Awake()
    {
        // Looked up in Awake because check_and_show_tutorial at the end of Awake already reads
        // gm.playerData.
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();
        controller_topBar = GameObject.Find("controller_top").GetComponent<TopBarController>();

        //---------Setting Collection---------

        Sprite c_frame_normal=Resources.Load<Sprite>("UI/setting/448x448_frame");
        Sprite c_frame_X=Resources.Load<Sprite>("UI/setting/448x448_frame02");
        Sprite c_frame_Y=Resources.Load<Sprite>("UI/setting/448x448_frame03");
        // The order of the frames fixes the repeating card pattern, as index 0, 1, 2 is chosen by
        // card position.
        collectionFrames_collection = new Sprite[]{c_frame_normal, c_frame_X,c_frame_Y };

        //---------Food Collection---------

        Sprite c_food_normal=Resources.Load<Sprite>("UI/setting/448x448_yellowframe");
        Sprite c_food_expYellow=Resources.Load<Sprite>("UI/setting/448x448_yellowframe02");
        Sprite c_food_hungryBlue=Resources.Load<Sprite>("UI/setting/448x448_yellowframe03");
        collectionFrames_food = new Sprite[]{c_food_normal, c_food_expYellow,c_food_hungryBlue };

        check_and_show_tutorial();

    }

    // Start is called before the first frame update
    void Start()
    {
        // Highlights the tab for the current collection type before any page is opened.
        set_collectionType_UI();

        DontDestroyOnLoad(canvas);

        // playBGM is skipped when the main track is already the loaded clip.
        gm.load_map("main_room");
        if (gm.bgm.clip.name !="bgm_main")
        {
            gm.playBGM("bgm_main");
        }
        

        check_cheat();

        // When the manager reports a return from a mini game, the mini game page is reopened
        // through its toggle; current_window_ID is 0 or 5 at this point, so the toggle takes its
        // open branch.
        if(gm.isBackFromMiniGame)
        {
            minigameWinClicked();
        }


    }
    public void test_checkAnim()
    {

        // Hides the sprite of every object named in the three random animation lists, then clears
        // and re-registers the characters.
        string[] suimui_animations = gm.dataloader.get_animationData("random_anim_suimui").array_animationList;
        foreach(string item in suimui_animations)
        {
            
            GameObject.Find(item).GetComponent<SpriteRenderer>().enabled=false;
        }
        string[] daai_animations = gm.dataloader.get_animationData("random_anim_daaidaai").array_animationList;
        foreach(string item in daai_animations)
        {
            
            GameObject.Find(item).GetComponent<SpriteRenderer>().enabled=false;
        }
        string[] tgt_animations = gm.dataloader.get_animationData("random_anim_tgt").array_animationList;
        foreach(string item in tgt_animations)
        {
            
            GameObject.Find(item).GetComponent<SpriteRenderer>().enabled=false;
        }
        // destroy all characters
        GameObject[] all_characters=gm.currentMapCharacters.ToArray();
        foreach(GameObject item in all_characters)
        {
            
            Destroy(item);
        }
        
        gm.resign_all_characters();
        gm.check_startGameEvent();
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void check_and_show_tutorial()
    {
        // First launch: show the tutorial as window 5 and lock camera dragging so the player
        // cannot pan behind it.
        if(!gm.playerData.is_firstTutorial)
        {
            obj_tutorial.SetActive(true);
            current_window_ID=5;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=false;
        }
        else
        {
            // Tutorial already seen: its object is removed rather than hidden, and dragging is
            // allowed.
            Destroy(obj_tutorial);
            current_window_ID=0;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=true;
        }
    }
    /// <summary>
    /// Only hides pages and resets button tints; it leaves current_window_ID alone, which is what
    /// lets each toggle below tell whether its own page was the open one.
    /// </summary>
    private void closeAllWindow()
    {

        miniGamePage.SetActive(false);
        collectionPage.SetActive(false);
        settingPage.SetActive(false);
        eatPage.SetActive(false); 

        btn_eat.GetComponent<Image>().color=new Color32(255,255,255,255);
        btn_collection.GetComponent<Image>().color=new Color32(255,255,255,255);
        btn_setting.GetComponent<Image>().color=new Color32(255,255,255,255);
        btn_game.GetComponent<Image>().color=new Color32(255,255,255,255);
    }




    public void EatOnClick()
    {
        closeAllWindow();


        // Pressing the eat button while the eat page is open closes it; otherwise the page opens
        // even when another page was open, since closeAllWindow already hid that one.
        if(current_window_ID==1)
        {
            current_window_ID=0;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=true;
            playSE("se_cancel",1f);

            eatPage.SetActive(false);
            btn_eat.GetComponent<Image>().color=new Color32(255,255,255,255);
        }
        else
        {
            // The ID must be set before setup_gridView, which reads it to pick two columns.
            current_window_ID=1;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=false;
            playSE("se_confirm",1f);

            eatPage.SetActive(true);
            // Found only after SetActive(true), because GameObject.Find skips inactive objects.
            viewPoint=GameObject.Find("Viewport_food");
            gridView=GameObject.Find("Content_food");
            // A grey tint marks the active tab; closeAllWindow restores white.
            btn_eat.GetComponent<Image>().color=new Color32(200,200,200,255);
            setup_gridView();
            loadAndShowFoods();
        }
    }

    public void goto_miniGame(int gameNum)
    {
        // Characters are released before leaving the scene; gameNum 0 to 2 picks a mini game
        // scene, and any other value loads nothing but still runs the cleanup.
        gm.resign_all_characters();

        switch(gameNum)
        {
            
            case 0:
                SceneManager.LoadScene("MiniGame_1");
            break;

            case 1:
                SceneManager.LoadScene("MiniGame_2");
            break;

            case 2:
                SceneManager.LoadScene("MiniGame_3");
            break;
        }
        // SceneManager.LoadScene finishes on a later frame, so this still acts on the current
        // scene's UI.
        closeAllWindow();
    }
    /// <summary>
    /// Toggles the mini game page like the other tab handlers and also records isBackFromMiniGame:
    /// set when opening, cleared when closing.
    /// </summary>
    public void minigameWinClicked()
    {

        closeAllWindow();

        if(current_window_ID==2)
        {
            current_window_ID=0;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=true;
            playSE("se_cancel",1f);

            miniGamePage.SetActive(false);
            btn_game.GetComponent<Image>().color=new Color32(255,255,255,255);

            gm.isBackFromMiniGame=false;
        }
        else
        {
            current_window_ID=2;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=false;
            playSE("se_confirm",1f);

            miniGamePage.SetActive(true);


            btn_game.GetComponent<Image>().color=new Color32(200,200,200,255);

            gm.isBackFromMiniGame=true;
        }

    }

    public void collectionOnClick()
    {
        closeAllWindow();

        if(current_window_ID==3)
        {
            current_window_ID=0;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=true;
            playSE("se_cancel",1f);

            collectionPage.SetActive(false);
            btn_collection.GetComponent<Image>().color=new Color32(255,255,255,255);
        }
        else
        {
            current_window_ID=3;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=false;
            playSE("se_confirm",1f);

            collectionPage.SetActive(true);
            viewPoint=GameObject.Find("Viewport_collection");
            gridView=GameObject.Find("Content_collection");

            btn_collection.GetComponent<Image>().color=new Color32(200,200,200,255);

            setup_gridView();

            loadAndShowItems();

        }
    }

    public void settingOnClick()
    {
        closeAllWindow();
        if(current_window_ID==4)
        {
            current_window_ID=0;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=true;
            playSE("se_cancel",1f);

            settingPage.SetActive(false);
            btn_setting.GetComponent<Image>().color=new Color32(255,255,255,255);
        }
        else
        {
            current_window_ID=4;
            GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=false;
            playSE("se_confirm",1f);

            settingPage.SetActive(true);
            btn_setting.GetComponent<Image>().color=new Color32(200,200,200,255);

            // Refreshes the name field each time the page opens.
            settingPage.GetComponent<SettingPageController>().set_userName();
        }
    }
    

    /// <summary>
    /// Final step of a food purchase, reached from alert_confirmClicked. The checks run in this
    /// order: full hunger, then unknown item, then coins. Only when all pass are coins deducted,
    /// hunger and experience applied through the manager, the top bar redrawn and the food grid
    /// rebuilt.
    /// </summary>
    public void buyAndEat(string itemID)
    {

        //------ check data
        int coins=gm.playerData.coins; //get current coins

        ItemData item=gm.dataloader.get_item(itemID); //get item info  

        int price=item.price; //get price of item
        int hungryValue=item.effectValue; //get effect value of item
        double expPercentage=item.effectPercentage   ; //get effect percentage of item

        Debug.Log("expPercentage: "+expPercentage   );

        
        //check if hungry bar is full
        if(gm.playerData.hungry ==GameSetting.max_hungry)
        {
            // Hunger exactly at GameSetting.max_hungry rejects the purchase with a sound and
            // vibration.
            Debug.Log("Full");
            playSE("se_wrong",1f);
            UnityEngine.Handheld.Vibrate();
            return;
        }
        //check if item is exist
        if(price==-1)
        {
            // The code treats a price of -1 as an item that was not found and returns without
            // sound.
            Debug.Log("Item not found");
            return;
        }
        //check if coins are enough
        if(coins<price)
        {
            Debug.Log("Not enough coins");
            playSE("se_wrong",1f);
            UnityEngine.Handheld.Vibrate();
            return;
        }

        //--------- update all detail if checking is pass

        gm.setCoins(-price);
        // Coins were just lowered by passing the negative price as a delta, so a price of 30 goes
        // in as -30; hunger then gains effectValue, with effectPercentage passed for experience.
        gm.setHungry(hungryValue,expPercentage);
        controller_topBar.update_coins();
        controller_topBar.setHungry_UI();
        controller_topBar.setExp_UI();
        // Rebuilding the food grid lets level and unlock state reflect the new values.
        loadAndShowFoods();
        
        playSE("se_eat",1f);

        
        

    }
    /// <summary>
    /// Sizes square cells so the chosen number of columns fills the viewport width. For a 600-unit
    /// viewport with two columns, 10 padding and 10 spacing, the cell size is (600 - 20 - 10) / 2 =
    /// 285 for both width and height. Eat (1) and collection (3) get two columns; any other window
    /// ID gets one.
    /// </summary>
    private void setup_gridView()
    {
        GridLayoutGroup grid_controller=gridView.GetComponent<GridLayoutGroup>();

        RectTransform scrollViewRectTransform = viewPoint.GetComponent<RectTransform>();

        float spacing=10f;
        float padding=10f;

        int count=0;
        switch(current_window_ID)
        {
            case 1:
                count=2;    
            break;

            case 3:
                count=2;
            break;

            default:
                count=1;
            break;
        }
        grid_controller.constraintCount=count;
        grid_controller.spacing=new Vector2(spacing,spacing);
        grid_controller.cellSize = new Vector2((scrollViewRectTransform.rect.width-(2*padding)-(spacing*(count-1)))/count, (scrollViewRectTransform.rect.width-(2*padding)-(spacing*(count-1)))/count);
        

        isSetup_Grid=true;
    }
    private void loadAndShowItems()
    {
        // Old cards are destroyed before refilling; Destroy is deferred to the end of the frame,
        // so old and new cards coexist until then.
        foreach(Transform child in gridView.transform)
        {
            Destroy(child.gameObject);
        }

        // The enum name, such as cloth or room, selects both the data category and the sprite
        // folder Item/<category>/.
        string categeryString=current_collection_type.ToString();
        ItemData[] new_items=gm.dataloader.get_itemListWithcategory(categeryString);

        int itemCount = 0;
        for (int i = 0; i < new_items.Length; i++)
        {
            //----load item detail
            string itemID = new_items[i].id;
            string imageName = new_items[i].imagename;
            string name = new_items[i].name;
            int price = new_items[i].price;
            

            string require_unlocked = new_items[i].require_unlocked;
            int level = new_items[i].level;

            int playerLevel = gm.playerData.get_level();


            Sprite itemSprite = Resources.Load<Sprite>("Item/" + categeryString + "/" + imageName);
            //----assign UI value
            GameObject new_item = Instantiate(prefab_item_collection, gridView.transform); //assign as a child of grid view

            int frameIndex = itemCount % collectionFrames_collection.Length; // repeat use frame sprite in sequence 0->1->2->0
            // generate content in tag child[0]
            new_item.GetComponent<Image>().sprite = collectionFrames_collection[frameIndex];
            
            // An item counts as open when it has no prerequisite. Open items show their price and
            // level; the others show ? and hide the level.
            bool isItemOpened = (require_unlocked == "none");


            new_item.transform.GetChild(0).GetComponent<Text>().text = name;
            new_item.transform.GetChild(1).GetComponent<Text>().text = (isItemOpened) ? (price).ToString() : "?";
            new_item.transform.GetChild(2).GetComponent<Image>().preserveAspect = true;
            new_item.transform.GetChild(2).GetComponent<Image>().sprite = itemSprite;
            // Icons start greyed; the unlock loop below brightens owned ones.
            new_item.transform.GetChild(2).GetComponent<Image>().color = new Color32(150, 150, 150, 255);

            new_item.transform.GetChild(3).GetComponent<Text>().text = "LV " + level;
            if (isItemOpened)
            {
                new_item.transform.GetChild(3).gameObject.SetActive(true);
            }
            else
            {
                new_item.transform.GetChild(3).gameObject.SetActive(false);
            }
            
            // Child 4 is a badge marking the style currently worn.
            if (itemID == gm.playerData.current_style_id)
            {
                new_item.transform.GetChild(4).gameObject.SetActive(true);
            }
            else
            {
                new_item.transform.GetChild(4).gameObject.SetActive(false);
            }

            //---- Button
            new_item.GetComponent<Button>().onClick.AddListener(() =>{buy_collection(itemID);});

            //---- checking unlock list 
            foreach (string id in gm.playerData.unlocked_ItemsID)
            {
                // Owned items get full colour and dashes instead of a price; a duplicate ID in the
                // list just repeats the same assignments.
                if(id == itemID)
                {
                    new_item.transform.GetChild(2).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                    new_item.transform.GetChild(1).GetComponent<Text>().text = "---";// change price text
                }
            }

            itemCount = itemCount + 1;
        }

    }

    /// <summary>
    /// Unlike the collection grid, foods whose prerequisite is not yet unlocked get no card at all.
    /// The frame index follows the data position i, so skipped foods leave gaps in the frame
    /// pattern.
    /// </summary>
    private void loadAndShowFoods()
    {
        //------ destory all child in old girdView
        foreach(Transform child in gridView.transform)
        {
            Destroy(child.gameObject);
        }

        //------ declare variable
        string categeryString="food";
        ItemData[] new_items=gm.dataloader.get_itemListWithcategory(categeryString);
        
        Debug.Log("foodList.Length: "+new_items.Length);
        for(int i=0;i< new_items.Length;i++)
        {

            //----load item detail
            string itemID=new_items[i].id;
            string imageName=new_items[i].imagename;

            string name=new_items[i].name;
            int price=new_items[i].price;

            string require_unlocked=new_items[i].require_unlocked;
            int level=new_items[i].level;

            int hungry=new_items[i].effectValue;
            // The experience shown on the card is the percentage times the hunger value,
            // truncated: effectPercentage 0.5 and effectValue 15 give 7.
            int expPercentage=(int)(new_items[i].effectPercentage*hungry);

            
            int playerLevel=gm.playerData.get_level();//current player level

            Sprite itemSprite = Resources.Load<Sprite>("Item/"+categeryString+"/"+imageName);
            
            int frameIndex=i%collectionFrames_food.Length; // repeat use frame sprite in sequence 0->1->2->0
            
            //checking if require food is unlocked or not
            bool isUnlockedRequireItem=false;
            // "none" means no prerequisite; otherwise the food is listed only if its prerequisite
            // ID is in the unlocked list.
            if(require_unlocked!="none")
            {
                foreach (string id in gm.playerData.unlocked_ItemsID)
                {
                    if(id == require_unlocked)
                    {
                        isUnlockedRequireItem=true;
                    }
                }
            }
            else
            {
                isUnlockedRequireItem=true;
            }


                
            if(isUnlockedRequireItem)
            {
                //----assign UI value
                GameObject new_item=Instantiate(prefab_item_food,gridView.transform); //assign as a child of grid view

                // generate content in tag child[0]
                new_item.GetComponent<Image>().sprite=collectionFrames_food[frameIndex];

                // Foods above the player's level are still shown, but greyed with their gain texts
                // hidden; buy_food rejects them.
                if(playerLevel>=level) // if player level>= need item level 
                {
                    
                    new_item.transform.GetChild(2).GetComponent<Image>().color=new Color32(255,255,255,255); // show icon
                    new_item.transform.GetChild(4).gameObject.SetActive(true);// hp text
                    new_item.transform.GetChild(5).gameObject.SetActive(true);// exp text
                }
                else
                {
                    new_item.transform.GetChild(2).GetComponent<Image>().color=new Color32(150,150,150,255); // hide icon
                    new_item.transform.GetChild(4).gameObject.SetActive(false);// hp text
                    new_item.transform.GetChild(5).gameObject.SetActive(false);// exp text

                }
                
                new_item.transform.GetChild(3).gameObject.SetActive(true);// level text

                new_item.transform.GetChild(0).GetComponent<Text>().text=name;
                new_item.transform.GetChild(1).GetComponent<Text>().text=(isUnlockedRequireItem) ? (price).ToString() : "?" ;
                new_item.transform.GetChild(2).GetComponent<Image>().preserveAspect=true;
                new_item.transform.GetChild(2).GetComponent<Image>().sprite = itemSprite;

                // assign value
                new_item.transform.GetChild(3).GetComponent<Text>().text="LV "+level.ToString(); // level required to unlock 
                new_item.transform.GetChild(4).GetComponent<Text>().text="+ "+expPercentage.ToString(); // hp gained 
                new_item.transform.GetChild(5).GetComponent<Text>().text="+ "+hungry.ToString(); // exp gained

                //---- Button
                new_item.GetComponent<Button>().onClick.AddListener(() =>{buy_food(itemID);});
            }
        }

    }
    /// <summary>
    /// First step of a food purchase. It rejects with sound and vibration when coins or level fall
    /// short; otherwise it opens the confirm window. Hunger is checked later, in buyAndEat.
    /// </summary>
    private void buy_food(string itemID)
    {



        ItemData currentItem=gm.dataloader.get_item(itemID);
        
        int item_price=currentItem.price;
        string item_name=currentItem.name;
        string item_categeryString=currentItem.categery;
        string item_imageName=currentItem.imagename;
        int item_level=currentItem.level;

        
        int playerLevel=gm.playerData.get_level();

        // Loaded for the confirm window's picture.
        Sprite itemSprite = Resources.Load<Sprite>("Item/"+item_categeryString+"/"+item_imageName);
        
        //check coins
        if(gm.playerData.coins<item_price)
        {
            playSE("se_wrong",1f);
            UnityEngine.Handheld.Vibrate();
            return;
        }
        //check level
        if(playerLevel <item_level)
        {
            playSE("se_wrong",1f);
            UnityEngine.Handheld.Vibrate();
            return;
        }

        show_alert( itemID,  item_name,  itemSprite, GameSetting.confirm_Type.type_food);
        
    }
    /// <summary>
    /// Clicking an owned item applies it at once with no confirmation. Cloth sets the worn style
    /// and redraws the grid. Room sets the furniture slot given by the item's type and reloads
    /// main_room. Both close the page. Owned items of other categories reach the return and do
    /// nothing.
    /// </summary>
    private void buy_collection(string itemID)
    {

        ItemData currentItem=gm.dataloader.get_item(itemID);
        
        int item_price=currentItem.price;
        string item_name=currentItem.name;
        string item_categeryString=currentItem.categery;
        string item_imageName=currentItem.imagename;
        int item_level=currentItem.level;

        
        int playerLevel=gm.playerData.get_level();

        Sprite itemSprite = Resources.Load<Sprite>("Item/"+item_categeryString+"/"+item_imageName);
        
        //---check if current id is unlock item or not

       
        foreach(string id in gm.playerData.unlocked_ItemsID)
        {
            if(itemID==id)
            {
                if(currentItem.categery == GameSetting.collection_Type.cloth.ToString())
                {
                    gm.setStyle(itemID);
                    loadAndShowItems();

                    closeAllWindow();
                    current_window_ID=0;
                    GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=true;

                    playSE("se_cloth",1f);
                }
                else if(currentItem.categery==GameSetting.collection_Type.room.ToString())
                {
                    GameSetting.FurnitureType type=currentItem.type;

                    gm.setRoomStyle(type,itemID);
                    gm.load_map("main_room");

                    closeAllWindow();
                    current_window_ID=0;
                    GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable=true;

                    playSE("se_cloth",1f);
                }


                return;
            }
        }

        //check require item
        if (currentItem.require_unlocked != "none" && !gm.playerData.unlocked_ItemsID.Contains(currentItem.require_unlocked))
        {
            // Not owned yet: the prerequisite must be unlocked, then coins and level must suffice,
            // and each failure ends with sound and vibration.
            playSE("se_wrong", 1f);
            UnityEngine.Handheld.Vibrate();
            return;
        }
           //check coins
        if (gm.playerData.coins < item_price)
        {
            playSE("se_wrong", 1f);
            UnityEngine.Handheld.Vibrate();
            return;
        }
        //check level
        if (playerLevel < item_level)
        {
            playSE("se_wrong", 1f);
            UnityEngine.Handheld.Vibrate();
            return;
        }

        // The purchase is completed only after the confirm button, in do_buyCollection.
        show_alert(itemID, item_name, itemSprite, GameSetting.confirm_Type.type_collection);

        
    }
    /// <summary>
    /// Completes a collection purchase. It deducts the price, adds the item to the unlocked list
    /// and equips it right away. It then rebuilds the grid, updates coins, closes the page and
    /// re-enables camera drag. Coins and level are checked only in buy_collection, before the
    /// confirm window opened.
    /// </summary>
    private void do_buyCollection(string itemID)
    {


        ItemData currentItem = gm.dataloader.get_item(itemID);

        int item_price = currentItem.price;

        GameSetting.FurnitureType furnitureType=currentItem.type;

        gm.setCoins(-item_price);

        gm.setUnlockItem(itemID);

        if (currentItem.categery == GameSetting.collection_Type.cloth.ToString())
        {
            gm.setStyle( itemID);
        }
        else if (currentItem.categery == GameSetting.collection_Type.room.ToString())
        {
            gm.setRoomStyle(furnitureType, itemID);
            // Reloading main_room makes the newly chosen furniture appear.
            gm.load_map("main_room");
        }
        loadAndShowItems();
        controller_topBar.update_coins();

        playSE("se_money", 1f);
        
        closeAllWindow();
        current_window_ID = 0;
        GameObject.Find("Main Camera").GetComponent<DragOrthoCamera>().isDragable = true;

        // Last, the manager re-checks character placement, after the room may have changed.
        gm.check_and_place_character();
    }


    /// <summary>
    /// Stores the pending item and its type; a second show_alert before confirming overwrites them,
    /// so only the latest item is bought.
    /// </summary>
    private void show_alert(string itemID,string title,Sprite itemImage,GameSetting.confirm_Type alert_type)
    {
        playSE("se_confirm",1f);

        current_confirm_itemID=itemID;
        confirm_title.text=title;
        confirm_image.sprite=itemImage;
        current_alert_type=alert_type;

        win_confirm.SetActive(true);
    }
    private void hide_alert()
    {
        win_confirm.SetActive(false);
    }
    /// <summary>
    /// Dispatches on the stored alert type; both purchase routines re-read the item by ID, and the
    /// window hides whether or not the purchase passed its checks.
    /// </summary>
    public void alert_confirmClicked()
    {
        playSE("se_confirm",1f);

        switch(current_alert_type)
        {
            case GameSetting.confirm_Type.type_collection:
                do_buyCollection(current_confirm_itemID);
            break;

            case GameSetting.confirm_Type.type_food:
                buyAndEat(current_confirm_itemID);
            break;

        }


        hide_alert();
    }
    public void alert_cancelClicked()
    {
        playSE("se_cancel",1f);
        hide_alert();
    }

/*  Cheat Cheat*/
    public void test_QA()
    {
        // The question test runs only in free roam or during either random question event;
        // Random.Range(0,2) on ints returns 0 or 1, so each question type has even odds.
        if(gm.current_eventName==EventManager.EventName.free_roam || gm.current_eventName==EventManager.EventName.random_question_daaidai || gm.current_eventName==EventManager.EventName.random_question_siumui)
        {
            
            gm.hide_questionIcon();
            //test only

            if(UnityEngine.Random.Range( 0,2)==1)
            {
                gm.do_trigger(EventManager.EventName.random_question_siumui,false);
            }
            else
            {
                gm.do_trigger(EventManager.EventName.random_question_daaidai,false);
            }
        }    
    }
    public void test_checkShowHideCharacter(string mapName)
    {

    }

    public void test_leave_home()
    {
        gm.do_trigger(EventManager.EventName.leave_home,false);
    }

    public void show_next_testAnimation(string objName)
    {
        // Takes the animation list from the named object's Character data and plays a random one
        // through its Auto_move_AI.
        string[] animations=GameObject.Find(objName).GetComponent<Character>().animationData.array_animationList;
        GameObject.Find(objName).GetComponent<Auto_move_AI>().random_animation(animations);
    }
    public void change_autoMove(string objName)
    {
        GameObject.Find(objName).GetComponent<Auto_move_AI>().turnOnOffAutoMove();
    }

    public void playSE(string se_name,float pitch)
    {
        gm.playSE( se_name,pitch);
    }


    /// <summary>
    /// setCoins adds the signed amount, as buyAndEat relies on when passing a negative price, so a
    /// negative value here removes coins.
    /// </summary>
    public void cheat_money(int money)
    {
        gm.setCoins(money);
        gm.playSE("se_money",2.0f);
        controller_topBar.update_coins();

    }
    public void cheat_heart()
    {
        gm.setHearts(1,false);
        gm.playSE("se_money",2.0f);
        controller_topBar.update_hearts();
    }

    /// <summary>
    /// Indices 1 to 3 map to cloth, room and other; any other index keeps the current type but
    /// still refreshes the tabs and grid.
    /// </summary>
    public void select_collection_type(int typeIndex)
    {
        playSE("se_confirm",1f);
        // 1 - cloth,
        // 2 - room,
        // 3 - other
        if(typeIndex==1)
        {
             current_collection_type=GameSetting.collection_Type.cloth;
        }
        else if(typeIndex==2)
        {
            current_collection_type=GameSetting.collection_Type.room;
        }
        else if(typeIndex==3)
        {
            current_collection_type=GameSetting.collection_Type.other;
        }
        
        set_collectionType_UI();
        
        loadAndShowItems();

    }

    /// <summary>
    /// Resets all three tabs to the normal sprite and clickable. It then marks the current type's
    /// tab selected and disables it, so it cannot be re-selected.
    /// </summary>
    private void set_collectionType_UI()
    {

        Sprite selectedIcon=Resources.Load<Sprite>("UI/setting/category_selected");
        Sprite normalIcon=Resources.Load<Sprite>("UI/setting/category_normal");

        
        btn_collection_cloth.GetComponent<Image>().sprite=normalIcon;    
        btn_collection_furniture.GetComponent<Image>().sprite=normalIcon;
        btn_collection_other.GetComponent<Image>().sprite=normalIcon;

        btn_collection_cloth.interactable=true;    
        btn_collection_furniture.interactable=true;
        btn_collection_other.interactable=true;

        switch(current_collection_type)
        {
            case GameSetting.collection_Type.cloth:
                btn_collection_cloth.GetComponent<Image>().sprite=selectedIcon;
                btn_collection_cloth.interactable=false;
            break;

            case GameSetting.collection_Type.room:
                btn_collection_furniture.GetComponent<Image>().sprite=selectedIcon;
                btn_collection_furniture.interactable=false;
            break;

            case GameSetting.collection_Type.other:
                btn_collection_other.GetComponent<Image>().sprite=selectedIcon;
                btn_collection_other.interactable=false;
            break;
        }

    }

    public void check_cheat()
    {
        // Cheat mode turns on only when both of the manager's cheat counters hold these exact
        // values; nothing here turns it off.
        if(gm.cheat_L==13 && gm.cheat_R==14)
        {
            gm.isCheat=true;
        }
    }

    public void testAD()
    {
        // Instantiates the no-ad alert under the object named Canvas; this local hides the canvas
        // field.
        GameObject canvas=GameObject.Find("Canvas");
        GameObject new_alert=Instantiate(prefab_noAd,canvas.transform);

        new_alert.GetComponent<AlertController>().setUpAlert("暫時沒有廣告，請稍候再試。",true);
    }
}
