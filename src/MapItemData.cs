/*
 * Holds one map item's placement data: name, position, layer, optional portal destination, sprite
 * name and furniture slot. The constructor gives empty strings, origin, no portal and
 * FurnitureType.none.
 */
using UnityEngine;


public class MapItemData
{
    public string itemName;
    public Vector2 position;
    public string nameOfLayer;

    public bool isProtal;
    public string protal_destination;

    public string usingSprite;

    public GameSetting.FurnitureType furnitureType;

    public MapItemData()
    {
        itemName=string.Empty;
        position=new Vector2(0f,0f);
        nameOfLayer=string.Empty;

        isProtal=false;
        protal_destination=string.Empty;
    
        usingSprite=string.Empty;

        furnitureType=GameSetting.FurnitureType.none;
    }
}
