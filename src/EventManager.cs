/*
 * Picks the event that starts when the room loads. The events of a category are tried in table
 * order: the first whose trigger holds and whose probability roll passes is started through
 * GameManager.do_trigger; with none, free_roam starts.
 * Triggers: none always holds; hungry compares playerData.hungry, time the local hour, with
 * equal (one number) or between ("from-to", from included, to excluded); unlocked holds when the
 * player owns the item id in trigger_value. A number may also be the name of a GameSetting hour
 * (sleep_time_start, sleep_time_end).
 */
using System;
using System.Globalization;
using UnityEngine;

public class EventManager : MonoBehaviour {
	public enum EventName {
		none,
		free_roam,
		leave_home,
		random_anim_suimui,
		random_anim_daaidaai,
		random_anim_tgt,
		random_question_siumui,
		random_question_daaidai,
		sleeping_morning,
		sleeping_night,
	}

	public enum EventCategory {
		start_game,
	}

	public enum EventTriggerType {
		none,
		hungry,
		time,
		unlocked,
	}

	public enum EventCheckType {
		none,
		equal,
		between,
	}

	GameManager gm;
	DataLoader dataloader;

	void Awake () {
		gm = GetComponent<GameManager> ();
		dataloader = GetComponent<DataLoader> ();
	}

	public void check_event(EventCategory category){
		EventData[] events = dataloader.get_eventListWithcategory (category.ToString ());
		foreach (EventData e in events) {
			if (is_triggered (e) && is_rolled (e.probability)) {
				Debug.Log ("event started: " + e.name);
				gm.do_trigger (e.name, true);
				return;
			}
		}
		gm.do_trigger (EventName.free_roam, true);
	}

	bool is_triggered(EventData e){
		switch (e.trigger_type) {
		case EventTriggerType.none:
			return true;
		case EventTriggerType.hungry:
			return check_value (gm.playerData.hungry, e.trigger_check, e.trigger_value);
		case EventTriggerType.time:
			return check_value (DateTime.Now.Hour, e.trigger_check, e.trigger_value);
		case EventTriggerType.unlocked:
			return gm.playerData.unlocked_ItemsID.Contains (e.trigger_value);
		default:
			return false;
		}
	}

	bool is_rolled(float probability){
		if (probability >= 1f) {
			return true;
		}
		return UnityEngine.Random.Range (0f, 1f) < probability;
	}

	static bool check_value(int current, EventCheckType check, string value){
		switch (check) {
		case EventCheckType.equal:
			return current == get_number (value);
		case EventCheckType.between:
			string[] range = value.Split ('-');
			return current >= get_number (range [0]) && current < get_number (range [1]);
		default:
			return false;
		}
	}

	static int get_number(string value){
		value = value.Trim ();
		switch (value) {
		case "sleep_time_start":
			return GameSetting.sleep_time_start;
		case "sleep_time_end":
			return GameSetting.sleep_time_end;
		default:
			return int.Parse (value, CultureInfo.InvariantCulture);
		}
	}
}
