/*
 * Builds a room scene from in-code tile grids. loadAndCreate_map picks a generator by name; the
 * generator fills current_map_data and mapItemsData, and the loader turns both into GameObjects
 * under a fresh root named "Map". The grid is indexed [layer, column, row]: layer 0 holds
 * collision marks, and layers 1–4 hold sprite names matched against the sprites cached in Awake.
 * Item entries are matched by name to prefabs loaded from Resources, and portal items are
 * collected in list_protals. Awake must run before any map is built, because it fills the sprite
 * and prefab caches and finds the GameManager whose player styles the generators read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Resources;
using Newtonsoft.Json;

public class MapLoader : MonoBehaviour
{
    public GameManager gm;
    /// <summary>
    /// Sorting layer names for grid layers 1 to 4. Grid layer n uses index n - 1, so layer 4 draws
    /// on "Map4".
    /// </summary>
    private string[] layersName = { "Map1", "Map2", "Map3" ,"Map4" };
    /// <summary>
    /// Tile grid of the last generated room, indexed [layer, column, row]. Each generator replaces
    /// it with a 5-layer array, and cells left unset stay null and draw nothing.
    /// </summary>
    public string[,,] current_map_data;
    /// <summary>
    /// Item entries written by the generators and read after the tile pass of loadAndCreate_map.
    /// </summary>
    private MapItemData[] mapItemsData;
    private GameObject level_1, level_2, level_3, level_4;
    /// <summary>
    /// Parents for layers 0 to 4, rebuilt on each load so tiles can be placed by layer index.
    /// </summary>
    private GameObject[] map_parents;
    private Sprite[] map_sprites;
    private string[] map_sprites_name;
    /// <summary>
    /// Portals created by the last load, each pairing a spawned door object with its destination
    /// map name; every load replaces it with a new list.
    /// </summary>
    public List<MapProtal> list_protals = new List<MapProtal>();
    /// <summary>
    /// Grid width and height in cells, taken from the array bounds on each load.
    /// </summary>
    public int mapSize_w, mapSize_h;
    /// <summary>
    /// Item prefabs loaded once in Awake; items are matched to them by GameObject name.
    /// </summary>
    public GameObject[] obj_items;
    /// <summary>
    /// Name passed to the last loadAndCreate_map call.
    /// </summary>
    public string current_map_name = string.Empty;

    void Awake()
    {
        // Needs an object named GM_start with a GameManager in the scene; the generators read its
        // playerData.
        gm = GameObject.Find("GM_start").GetComponent<GameManager>();
        // Fills the name table that get_sprite searches, so it has to run before any map is built.
        load_MapSprites();
        obj_items = Resources.LoadAll<GameObject>("Map/Items");
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void load_MapSprites()
    {
        // Loads every sprite under the Map resources folder and keeps a parallel array of their
        // names, index for index.
        map_sprites = Resources.LoadAll<Sprite>("Map");
        map_sprites_name = new string[map_sprites.Length];
        for (int i = 0; i < map_sprites.Length; i++)
        {
            map_sprites_name[i] = map_sprites[i].name;
        }
    }

    /// <summary>
    /// Linear search over the cached names; returns the first sprite with exactly that name, or
    /// null when none matches.
    /// </summary>
    private Sprite get_sprite(string spriteName)
    {
        for (int i = 0; i < map_sprites_name.Length; i++)
        {
            if (map_sprites_name[i] == spriteName)
            {
                return map_sprites[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the whole scene map for mapName. It generates the grid and items, replaces any
    /// object named "Map", creates collider and sprite objects, spawns item prefabs and sets
    /// gm.event_position to the grid centre.
    /// </summary>
    public void loadAndCreate_map(string mapName)
    {
        current_map_name = mapName;
        switch (mapName)
        {
            case "main_room":
                generate_main_room_data();
                break;
            case "change_cloth_room":
                generate_change_cloth_room_data();
                break;
            // An unrecognised name returns here after current_map_name has been set, leaving the
            // existing map in place.
            default:
                return;
        }
        // Only the first object found with the name "Map" is removed before a new root of the same
        // name is made.
        if (GameObject.Find("Map") != null)
        {
            //使用 Destroy 方法，銷毀 此GameObject
            Destroy(GameObject.Find("Map"));
        }
        // Emptied here and refilled below with the children of the spawned items.
        gm.array_animationObject = new List<GameObject>();
        GameObject parent_obj = new GameObject();
        parent_obj.name = "Map";
        // lv0 holds collision boxes, lv1 to lv4 hold sprites, and map_items holds spawned prefabs.
        GameObject level_0 = new GameObject();
        GameObject level_1 = new GameObject();
        GameObject level_2 = new GameObject();
        GameObject level_3 = new GameObject();
        GameObject level_4 = new GameObject();
        GameObject map_items = new GameObject();

        level_0.name = "lv0";
        level_1.name = "lv1";
        level_2.name = "lv2";
        level_3.name = "lv3";
        level_4.name = "lv4";
        map_items.name = "map_items";
        level_0.transform.parent = parent_obj.transform;
        level_1.transform.parent = parent_obj.transform;
        level_2.transform.parent = parent_obj.transform;
        level_3.transform.parent = parent_obj.transform;
        level_4.transform.parent = parent_obj.transform;
        map_items.transform.parent = parent_obj.transform;

        // The index in this array equals the grid layer index used in the loops below.
        map_parents = new GameObject[] { level_0, level_1, level_2, level_3, level_4 };


        /*
         load map data
             */

        mapSize_w = current_map_data.GetLength(1);
        // Dimension 1 is columns (x) and dimension 2 is rows (y); the main room gives 15 by 16.
        mapSize_h = current_map_data.GetLength(2);
        // Cells are placed at (column, -row - 0.5), so row 0 sits at y -0.5 and rows grow
        // downward.
        float adjust_position = 0.5f;
        // Layers are walked from 4 down to 0.
        for (int layer = current_map_data.GetLength(0) - 1; layer >= 0; layer--)
        {
            for (int r = 0; r < current_map_data.GetLength(2); r++)
            {
                for (int c = 0; c < current_map_data.GetLength(1); c++)
                {
                    string s = current_map_data[layer, c, r];
                    switch (layer)
                    {
                        case 0:
                            // An "x" cell becomes a 0.95 by 0.95 box collider in lv0. Any other
                            // value, such as "o", adds nothing.
                            if (s == "x")
                            {
                                GameObject map_wall_lv0 = new GameObject();
                                BoxCollider2D collider = map_wall_lv0.AddComponent<BoxCollider2D>();
                                collider.transform.parent = map_parents[0].transform;
                                collider.transform.position = new Vector2(c, -r - adjust_position);
                                collider.size = new Vector2(0.95f, 0.95f);
                                map_wall_lv0.layer = LayerMask.NameToLayer("Ignore Raycast");
                            }
                            break;

                        default:
                            // Null cells are skipped. The generators fill only layer 4, so layers
                            // 1 to 3 create nothing.
                            if (s != null)
                            {
                                SpriteRenderer renderer = new GameObject().AddComponent<SpriteRenderer>();
                                Sprite sprite = get_sprite(s);
                                // When no cached sprite has the name, the renderer is still
                                // created and positioned but shows nothing.
                                if (sprite)
                                {
                                    renderer.sprite = sprite;
                                }
                                // Layer 4 maps to sorting layer "Map4" through layersName[3].
                                renderer.sortingLayerName = layersName[layer - 1];
                                renderer.transform.position = new Vector2(c, -r - adjust_position);
                                renderer.transform.parent = map_parents[layer].transform;
                            }

                            break;
                    }

                }
            }
        }


        /*
         * load map item data
         * **/
        list_protals = new List<MapProtal>();
        // Each item entry spawns at most one prefab: the first whose name matches itemName, after
        // which the inner loop breaks. An entry with no matching prefab is skipped.
        foreach (MapItemData item in this.mapItemsData)
        {
            foreach (GameObject preset in this.obj_items)
            {
                if (preset.name == item.itemName)
                {
                    GameObject current_item =
                    Instantiate(preset, map_items.transform);
                    current_item.transform.position = item.position;
                    // Portal items are recorded together with their destination name.
                    if (item.isProtal)
                    {
                        MapProtal protal = new MapProtal();
                        protal.protal = current_item;
                        protal.protalName = item.protal_destination;
                        list_protals.Add(protal);
                    }
                    // usingSprite and nameOfLayer override the prefab's SpriteRenderer only when
                    // they differ from the empty string, and the prefab must then carry a
                    // SpriteRenderer.
                    if (item.usingSprite != string.Empty)
                    {
                        current_item.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(item.usingSprite);
                    }
                    if (item.nameOfLayer != string.Empty)
                    {
                        current_item.GetComponent<SpriteRenderer>().sortingLayerName = item.nameOfLayer;
                    }
                    // Every direct child of the spawned item is added to gm.array_animationObject.
                    foreach (Transform t in current_item.transform)
                    {
                        gm.array_animationObject.Add(t.gameObject);
                    }
                    break;
                }
            }
        }

        // Integer halves of the grid size plus the half-cell offset. The 15 by 16 main room gives
        // (7 + 0.5, -8 - 0.5, -1) = (7.5, -8.5, -1), and the 11-column room gives (5.5, -8.5, -1).
        gm.event_position = new Vector3((mapSize_w / 2) + adjust_position, -(mapSize_h / 2) - adjust_position, -1);
    }

    /// <summary>
    /// Fills an 11-column, 16-row grid. Rows 0 to 7 get wall sprites and rows 8 to 15 get floor
    /// sprites on layer 4, with collision marks on layer 0. It then lists six fixed items,
    /// including a door portal to main_room.
    /// </summary>
    private void generate_change_cloth_room_data()
    {
        // Counts columns (dimension 1); line counts rows (dimension 2).
        int layer = 11;
        int line = 16;
        current_map_data = new string[5, layer, line];
        for (int k = 0; k < current_map_data.GetLength(1); k++)
        {
            for (int l = 0; l < current_map_data.GetLength(2); l++)
            {

                // Every collision cell starts as "o" before blocked cells are marked.
                current_map_data[0, k, l] = "o";
            }
        }


        for (int k = 0; k < current_map_data.GetLength(1); k++)
        {
            for (int l = 0; l < current_map_data.GetLength(2); l++)
            {

                // line / 2 is 8, so rows 0 to 7 form the wall band.
                if (l < (line / 2))
                {
                    // Edge columns 0 and 10 get their own wall sprites (wall_5, wall_6) and are
                    // blocked in every row.
                    if (k == 0)
                    {
                        current_map_data[4, k, l] = "wall_5";
                        current_map_data[0, k, l] = "x";
                    }
                    else if (k == layer - 1)
                    {
                        current_map_data[4, k, l] = "wall_6";
                        current_map_data[0, k, l] = "x";
                    }

                    else
                    {
                        current_map_data[4, k, l] = "wall_4";
                    }
                    // Row 5 is blocked across all columns, while rows 6 and 7 of the wall band
                    // stay unblocked except at the edge columns.
                    if (l == 5)
                    {
                        current_map_data[0, k, l] = "x";
                    }
                }

                else
                {
                    // Row 14 is blocked across the room, leaving floor rows 8 to 13 and 15
                    // unblocked between the edge columns.
                    if (l == line - 2)
                    {
                        current_map_data[0, k, l] = "x";
                    }
                    if (k == 0)
                    {
                        // Floor names append the player's floor style; the default style "r0015"
                        // gives "floor_2_r0015".
                        current_map_data[4, k, l] = "floor_2_" + gm.playerData.current_floor_style;
                        current_map_data[0, k, l] = "x";
                    }
                    else if (k == layer - 1)
                    {
                        current_map_data[4, k, l] = "floor_3_" + gm.playerData.current_floor_style;
                        current_map_data[0, k, l] = "x";
                    }

                    else
                    {
                        current_map_data[4, k, l] = "floor_1_" + gm.playerData.current_floor_style;
                    }

                }
            }
        }
        // The door prefab name follows the player's door style; its sprite is swapped for
        // Map/door_2, and its portal leads to main_room.
        MapItemData door = new MapItemData();
        door.itemName = "door_" + gm.playerData.current_door_style;
        door.position = new Vector2(1f, -6f);
        door.isProtal = true;
        door.usingSprite = "Map/door_2";
        door.protal_destination = "main_room";

        MapItemData mirror = new MapItemData();
        mirror.itemName = "mirror";
        mirror.position = new Vector2(3.1f, -6f);

        MapItemData cactus = new MapItemData();
        cactus.itemName = "cactus";
        cactus.usingSprite = "Map/cactus_2";
        // The cactus is put on sorting layer Map3.
        cactus.nameOfLayer = "Map3";
        cactus.position = new Vector2(4.43f, -7.37f);

        MapItemData wardrobe = new MapItemData();
        wardrobe.itemName = "wardrobe";
        wardrobe.position = new Vector2(7.58f, -5.98f);

        MapItemData table = new MapItemData();
        table.itemName = "table";
        table.position = new Vector2(8.08f, -10.9f);

        MapItemData tent = new MapItemData();
        tent.itemName = "tent";
        tent.position = new Vector2(3.13f, -11.59f);

        // Items are spawned in this array's order.
        mapItemsData = new MapItemData[] { door, mirror, cactus, wardrobe, table, tent };
    }

    /// <summary>
    /// Builds the 15-column, 16-row main room the same way as the changing room. Its wall sprites
    /// follow the player's wall style, and most of its nine item prefab names follow the player's
    /// chosen furniture styles.
    /// </summary>
    private void generate_main_room_data()
    {
        int layer = 15;
        int line = 16;
        current_map_data = new string[5, layer, line];
        for (int k = 0; k < current_map_data.GetLength(1); k++)
        {
            for (int l = 0; l < current_map_data.GetLength(2); l++)
            {

                current_map_data[0, k, l] = "o";
            }
        }


        for (int k = 0; k < current_map_data.GetLength(1); k++)
        {
            for (int l = 0; l < current_map_data.GetLength(2); l++)
            {

                if (l < (line / 2))
                {
                    if (k == 0)
                    {
                        current_map_data[4, k, l] = "wall_2_" + gm.playerData.current_wall_style;
                        current_map_data[0, k, l] = "x";
                    }
                    else if (k == layer - 1)
                    {
                        current_map_data[4, k, l] = "wall_3_" + gm.playerData.current_wall_style;
                        current_map_data[0, k, l] = "x";
                    }

                    else
                    {
                        current_map_data[4, k, l] = "wall_1_" + gm.playerData.current_wall_style;
                    }
                    // Row 7, the last wall row, is blocked across all columns, so only rows from 8
                    // on are unblocked between the edge columns.
                    if (l == (line / 2) - 1)
                    {
                        current_map_data[0, k, l] = "x";
                    }
                }

                else
                {
                    if (l == line - 2)
                    {
                        current_map_data[0, k, l] = "x";
                    }
                    if (k == 0)
                    {
                        current_map_data[4, k, l] = "floor_2_" + gm.playerData.current_floor_style;
                        current_map_data[0, k, l] = "x";
                    }
                    else if (k == layer - 1)
                    {
                        current_map_data[4, k, l] = "floor_3_" + gm.playerData.current_floor_style;
                        current_map_data[0, k, l] = "x";
                    }

                    else
                    {
                        current_map_data[4, k, l] = "floor_1_" + gm.playerData.current_floor_style;
                    }

                }
            }
        }

        MapItemData table = new MapItemData();
        // The prefab name is "teapot_" plus the table style, e.g. "teapot_r0009" with the default
        // style.
        table.itemName = "teapot_" + gm.playerData.current_table_style;
        table.position = new Vector2(6.5f, -10);
        table.furnitureType = GameSetting.FurnitureType.table;

        MapItemData sofa = new MapItemData();
        sofa.itemName = "sofa_" + gm.playerData.current_sofa_style;
        sofa.position = new Vector2(6.32f, -7.2f);
        sofa.furnitureType = GameSetting.FurnitureType.sofa;

        MapItemData bed = new MapItemData();
        bed.itemName = "bed_" + gm.playerData.current_bed_style;
        bed.position = new Vector2(11.31f, -7.6f);
        bed.furnitureType = GameSetting.FurnitureType.bed;

        MapItemData door = new MapItemData();
        door.itemName = "door_" + gm.playerData.current_door_style;
        door.position = new Vector2(1f, -6.02f);
        door.isProtal = true;
        // Door portal leading to change_cloth_room.
        door.protal_destination = "change_cloth_room";
        door.furnitureType = GameSetting.FurnitureType.door;

        MapItemData turtle = new MapItemData();
        turtle.itemName = "tortoise";
        turtle.position = new Vector2(3.3f, -7.44f);
        turtle.furnitureType = GameSetting.FurnitureType.tortoise;

        MapItemData wall_decoration_1 = new MapItemData();
        wall_decoration_1.itemName = "wall_decoration_1";
        wall_decoration_1.position = new Vector2(3.1f, -4.44f);
        wall_decoration_1.furnitureType = GameSetting.FurnitureType.wall_decoration_1;


        MapItemData window = new MapItemData();
        window.itemName = "Window_day_" + gm.playerData.current_window_style;
        window.position = new Vector2(7f,-5f);
        window.furnitureType = GameSetting.FurnitureType.window;


        MapItemData wall_decoration_2 = new MapItemData();
        wall_decoration_2.itemName = "wall_decoration_2_" + gm.playerData.current_wall_decoration_2_style;
        wall_decoration_2.position = new Vector2(11f,-4.7f);
        wall_decoration_2.furnitureType = GameSetting.FurnitureType.wall_decoration_2;

        MapItemData delicacy = new MapItemData();
        // Named "none"; it spawns only if a prefab with that exact name is among obj_items.
        delicacy.itemName = "none";
        delicacy.position = new Vector2(2f, -11f);

        mapItemsData = new MapItemData[] { table, sofa, bed, door, turtle, wall_decoration_1, window, wall_decoration_2, delicacy };
    }
}

/// <summary>
/// Pairs a spawned portal object with the map name it leads to. Both start empty until
/// loadAndCreate_map fills them.
/// </summary>
public class MapProtal
{
    public GameObject protal;
    public string protalName;
    public MapProtal()
    {
        protal = null;
        protalName = string.Empty;
    }
}
