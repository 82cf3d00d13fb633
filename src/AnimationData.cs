/// <summary>
/// Holds a prefab name and its animation names; both default to empty.
/// </summary>
public class AnimationData
{
	public string prafab_name;
	public string[] array_animationList;

	public AnimationData()
	{
		prafab_name = string.Empty;
		array_animationList = new string[0];
	}
}
