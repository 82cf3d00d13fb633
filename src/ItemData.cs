/// <summary>
/// Plain record of one item. The constructor sets strings to empty, numbers to zero,
/// effectPercentage to 1 and type to none, so no field starts null. The game manager compares
/// categery against collection_Type names as strings.
/// </summary>
public class ItemData
{
	public string categery;
	public string name;
	public string id;
	public int price;
	public string imagename;
	public int mindays;
	public int effectValue;
	public double effectPercentage;
	public int level;
	public string require_unlocked;

	public string prefab_name;
	public GameSetting.FurnitureType type;

	public ItemData()
	{
		categery = string.Empty;
		name = string.Empty;
		id = string.Empty;
		price = 0;
		imagename = string.Empty;
		mindays = 0;
		effectValue = 0;
		effectPercentage = 1;
		level = 0;
		require_unlocked = string.Empty;
		prefab_name = string.Empty;
		type = GameSetting.FurnitureType.none;
	}
}
