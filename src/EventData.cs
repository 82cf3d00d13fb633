/// <summary>
/// One row of the event table, checked by EventManager. The defaults give no trigger, and a
/// probability of 0 never passes the roll.
/// </summary>
public class EventData
{
	public string id;
	public string categery;
	public EventManager.EventName name;
	public float probability;
	public EventManager.EventTriggerType trigger_type;
	public EventManager.EventCheckType trigger_check;
	public string trigger_value;

	public EventData()
	{
		id = string.Empty;
		categery = string.Empty;
		name = EventManager.EventName.none;
		probability = 0f;
		trigger_type = EventManager.EventTriggerType.none;
		trigger_check = EventManager.EventCheckType.none;
		trigger_value = string.Empty;
	}
}
