// The prefabs: those the code loads from Resources, registered by path, and those wired in the
// inspector, kept here for the scene builders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build creates every template once; the three static fields hold the ones the scene builders wire
/// in directly.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// These stay null until Build has run.
    /// </summary>
    public static GameObject noAd, itemCollection, itemFood;

    /// <summary>
    /// The name prefixes decide how RoomItem decorates each item: door, Window, sofa and bed, plus
    /// tent.
    /// </summary>
    static readonly string[] roomItems =
    {
        "door_r0001", "door_r0002", "Window_day_r0003", "Window_day_r0004", "sofa_r0005", "sofa_r0006",
        "wall_decoration_2_r0007", "wall_decoration_2_r0008", "teapot_r0009", "teapot_r0010", "bed_r0011", "bed_r0012",
        "tortoise", "wall_decoration_1", "mirror", "cactus", "wardrobe", "table", "tent",
    };

    public static void Build()
    {
        // The character is built first, then the room items in list order, then the three UI
        // templates.
        People();
        foreach (string item in roomItems) RoomItem(item);
        // The alert template is 800 by 500; its two buttons get no listeners here.
        noAd = Make.Prefab(Make.UI("prefab_noAd", null, true, 800f, 500f));
        var alert = noAd.AddComponent<AlertController>();
        alert.lab = Make.Text("lab", noAd.transform);
        alert.btn_confirm = Make.Button("btn_confirm", noAd.transform, null).gameObject;
        alert.btn_cancel = Make.Button("btn_cancel", noAd.transform, null).gameObject;
        // The collection and food templates differ only in their children: worn for collections,
        // hp and exp for food.
        itemCollection = GridItem("prefab_item_collection", "name", "price", "icon", "level", "worn");
        itemFood = GridItem("prefab_item_food", "name", "price", "icon", "level", "hp", "exp");
    }

    static GameObject GridItem(string name, params string[] children)
    {
        // No path is given, so these templates are reached only through the static fields, not
        // through Resources.Load.
        GameObject item = Make.Prefab(Make.UI(name, null));
        item.AddComponent<Image>();
        item.AddComponent<Button>();
        foreach (string child in children)
        {
            // icon and worn become Images; every other child name becomes a Text.
            if (child == "icon" || child == "worn") Make.Image(child, item.transform);
            else Make.Text(child, item.transform);
        }
        return item;
    }

    // The character: wanders, wears its skin, and carries the question icon as child 0.
    static void People()
    {
        GameObject people = Make.Obj("people");
        people.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Skin/s0001/people");
        people.AddComponent<Animator>();
        people.AddComponent<Character>();
        people.AddComponent<SkinController>();
        BoxCollider2D body = people.AddComponent<BoxCollider2D>();
        body.size = new Vector2(0.8f, 0.8f);
        body.offset = new Vector2(0f, 0.5f); // a walk stopped by a wall snaps back to a whole-unit place clear of it
        // Zero gravity keeps the character from falling while it moves on the flat map.
        people.AddComponent<Rigidbody2D>().gravityScale = 0f;
        people.AddComponent<Auto_move_AI>();
        // The question icon sits 1.2 units above the character, starts hidden and is clickable
        // through its own collider; it is the first child added, hence child 0.
        GameObject question = Make.At("obj_question", people.transform, 0f, 1.2f);
        question.SetActive(false);
        question.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/question");
        question.AddComponent<BoxCollider2D>();
        // Registered under Map/character/people so Resources.Load finds it there.
        Make.Prefab(people, "Map/character/people");
    }

    static void RoomItem(string name)
    {
        GameObject item = Make.Obj(name);
        item.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Map/Items/" + name);
        // Doors and the tent get a 1.5 by 2 collider; other items get none here.
        if (name.StartsWith("door") || name == "tent") item.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 2f);
        if (name.StartsWith("Window"))
        {
            // Substring(11) drops the first 11 characters, "Window_day_", so "Window_day_r0003"
            // loads "Map/r0003/window".
            item.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Map/" + name.Substring(11) + "/window");
            item.AddComponent<Animator>();
            item.AddComponent<WindowObject>();
        }
        if (name.StartsWith("sofa")) AnimationObjects(item, "suimui_on_sofa", "tgt_on_sofa");
        // Beds carry four animation objects and sofas two, all added as children.
        if (name.StartsWith("bed")) AnimationObjects(item, "suimui_on_bed", "daaidaai_on_bed", "sleeping_on_bed", "sleeping_on_bed_daaidaai");
        // Each item is registered under its own sprite path, Map/Items/ plus its name.
        Make.Prefab(item, "Map/Items/" + name);
    }

    // The animation objects of animationList sit hidden on their furniture until an event shows them.
    static void AnimationObjects(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            GameObject anim = Make.Obj(name, parent.transform);
            // Every animation object carries the animationObj tag.
            anim.tag = "animationObj";
            SpriteRenderer sprite = anim.AddComponent<SpriteRenderer>();
            sprite.sprite = Resources.Load<Sprite>("Skin/s0001/people");
            // The renderer and the collider both start disabled, so the object shows nothing and
            // takes no clicks until it is enabled.
            sprite.enabled = false;
            anim.AddComponent<Animator>();
            anim.AddComponent<BoxCollider2D>().enabled = false;
            // Only names starting with suimui (suimui_on_sofa and suimui_on_bed) get a
            // SkinController, set to skin s0001.
            if (name.StartsWith("suimui")) anim.AddComponent<SkinController>().skinID = "s0001";
        }
    }
}
