/*
 * Loads four CSV tables into typed arrays and answers lookups on them. Start runs one coroutine
 * per table; each parses its table in full before its first yield, so all arrays are filled during
 * Start. Items, events and questions read the grid as [column, row]. Their header cells in row 0
 * give each field's column, and rows 1 through the second-to-last become records. The animation
 * table is read the other way round, one record per first index. The getters scan these arrays
 * linearly, so they must run after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DataLoader : MonoBehaviour
{
    public TextAsset csv_items;
    public TextAsset csv_events;
    public TextAsset csv_animationList;
    public TextAsset csv_questions;
    private string[,] data_items;
    public EventData[] array_eventData;
    public ItemData[] array_itemData;
    public AnimationData[] array_animationData;
    public QuestionData[] array_questionData;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(load_itemData());
        StartCoroutine(load_eventData());
        StartCoroutine(load_animationData());
        StartCoroutine(load_questionData());
    }
    void Update()
    {

    }

    IEnumerator load_questionData()
    {
        string[,] data_items = CSVReader.SplitCsvGrid(csv_questions.text);
        ProcessQuestionData(data_items);
        yield return null;
    }

    IEnumerator load_animationData()
    {
        string[,] data_items = CSVReader.SplitCsvGrid(csv_animationList.text);
        ProcessAnimationsData(data_items);
        yield return null;
    }

    IEnumerator load_eventData()
    {
        string[,] data_items = CSVReader.SplitCsvGrid(csv_events.text);
        ProcessEventsData(data_items);
        yield return null;
    }

    IEnumerator load_itemData()
    {
        string[,] data_items = CSVReader.SplitCsvGrid(csv_items.text);
        ProcessItemsData(data_items);
        yield return null;
    }

    private void ProcessQuestionData(string[,] data_items)
    {
        // Find index key word
        int id_index = 0;
        int question_index = 0;
        int answer_1_index = 0;
        int answer_2_index = 0;
        int answer_3_index = 0;
        int correct_index_index = 0;
        int type_index = 0;

        // Sized for rows 1 to GetLength(1) - 2, skipping the header row and the last row. Example:
        // 12 rows give 10 questions.
        array_questionData = new QuestionData[data_items.GetLength(1) - 2];
        for (var i = 0; i < data_items.GetLength(0); i++)
        {
            // Header text must match exactly; a missing header leaves its index at 0, so that
            // field reads the id column.
            switch (data_items[i, 0])
            {
                case "id":
                    {
                        id_index = i;
                        break;
                    }
                case "question":
                    {
                        question_index = i;
                        break;
                    }
                case "answer_1":
                    {
                        answer_1_index = i;
                        break;
                    }
                case "answer_2":
                    {
                        answer_2_index = i;
                        break;
                    }
                case "answer_3":
                    {
                        answer_3_index = i;
                        break;
                    }
                case "correct_index":
                    {
                        correct_index_index = i;
                        break;
                    }
                case "type":
                    {
                        type_index = i;
                        break;
                    }
            }
        }


        // The last row in this dimension is never read.
        for (var i = 1; i < data_items.GetLength(1) - 1; i++)
        {
            QuestionData item = new QuestionData();

            item.id = data_items[id_index, i];
            item.question = data_items[question_index, i];
            item.answer_1 = data_items[answer_1_index, i];
            item.answer_2 = data_items[answer_2_index, i];
            item.answer_3 = data_items[answer_3_index, i];
            // int.Parse throws on a blank or non-numeric cell, which stops the rest of the table.
            item.correct_index = int.Parse(data_items[correct_index_index, i]);
            item.type = data_items[type_index, i];

            array_questionData[i - 1] = item;
        }

    }

    private void ProcessAnimationsData(string[,] data_items)
    {
        // The first index counts records here, running from 0 to GetLength(0) - 3, so the first
        // entry is kept and the last two are dropped.
        array_animationData = new AnimationData[data_items.GetLength(0) - 2];
        for (var i = 0; i < data_items.GetLength(0) - 2; i++)
        {
            AnimationData item = new AnimationData();

            // 如果是角色prafab名字那一個位置，null 代表沒填寫，可以忽略不計算
            if (data_items[i, 0] != string.Empty)
            {
                item.prafab_name = data_items[i, 0];
            }

            List<string> array_animation_list = new List<string>();


            // 滿載第一步驟
            // 檢查中間可用的動畫有哪些 
            // 其餘的cell 將它放進陣列中
            for (var j = 1; j < data_items.GetLength(1); j++)
            {
                // 處理 \r
                if (data_items[i, j] != null && data_items[i, j] != " " && data_items[i, j] != string.Empty)
                {
                    array_animation_list.Add(data_items[i, j]);
                }
                else
                {
                    // 滿載第二步驟
                    // 把處理好的可用動畫填入 Data
                    item.array_animationList = array_animation_list.ToArray();
                    break;
                }
            }

            array_animationData[i] = item;
        }
    }

    /// <summary>
    /// Returns the first record whose prafab_name matches, or null.
    /// </summary>
    public AnimationData get_animationData(string prafab_name)
    {
        foreach (AnimationData item in array_animationData)
        {
            if (item.prafab_name == prafab_name)
            {
                return item;
            }
        }

        return null;
    }

    private void ProcessEventsData(string[,] data_items)
    {
        // Find index key word
        int id_index = 0;
        int category_index = 0;
        int name_index = 0;
        int probability_index = 0;
        int trigger_type_index = 0;
        int trigger_check_index = 0;
        int trigger_value_index = 0;

        // Same size rule as questions: header row and last row excluded.
        array_eventData = new EventData[data_items.GetLength(1) - 2];

        for (var i = 0; i < data_items.GetLength(0); i++)
        {
            switch (data_items[i, 0])
            {
                case "id":
                    {
                        id_index = i;
                        break;
                    }
                case "category":
                    {
                        category_index = i;
                        break;
                    }
                case "name":
                    {
                        name_index = i;
                        break;
                    }
                case "probability":
                    {
                        probability_index = i;
                        break;
                    }
                case "trigger_type":
                    {
                        trigger_type_index = i;
                        break;
                    }
                case "trigger_check":
                    {
                        trigger_check_index = i;
                        break;
                    }
                case "trigger_value":
                    {
                        trigger_value_index = i;
                        break;
                    }
            }
        }

        for (var i = 1; i < data_items.GetLength(1) - 1; i++)
        {
            EventData item = new EventData();

            item.id = data_items[id_index, i];
            item.categery = data_items[category_index, i];
            // Names are matched against the enum's names exactly; with no match the field keeps
            // its default value.
            foreach (EventManager.EventName t in System.Enum.GetValues(typeof(EventManager.EventName)))
            {
                if (t.ToString() == data_items[name_index, i])
                {
                    item.name = t;
                }
            }
            // Read with dots as the decimal point whatever the culture; throws on blank cells.
            item.probability = float.Parse(data_items[probability_index, i], System.Globalization.CultureInfo.InvariantCulture);
            foreach (EventManager.EventTriggerType t in System.Enum.GetValues(typeof(EventManager.EventTriggerType)))
            {
                if (t.ToString() == data_items[trigger_type_index, i])
                {
                    item.trigger_type = t;
                }
            }
            foreach (EventManager.EventCheckType t in System.Enum.GetValues(typeof(EventManager.EventCheckType)))
            {
                if (t.ToString() == data_items[trigger_check_index, i])
                {
                    item.trigger_check = t;
                }
            }
            item.trigger_value = data_items[trigger_value_index, i];

            array_eventData[i - 1] = item;
        }

    }

    /// <summary>
    /// Loads Resources/csv/&lt;filePath&gt; and parses it with the same CSVReader grid layout. A
    /// missing file logs and returns null.
    /// </summary>
    public string[,] getDataArray(string filePath)
    {
        TextAsset textAsset = Resources.Load<TextAsset>("csv/" + filePath);
        if (textAsset)
        {
            return CSVReader.SplitCsvGrid(textAsset.text);
        }
        UnityEngine.Debug.Log("csv " + filePath + " not found");
        return null;
    }

    private void ProcessItemsData(string[,] data_items)
    {
        // Find index key word
        int id_index = 0;
        int category_index = 0;
        int name_index = 0;
        int price_index = 0;
        int min_days_index = 0;
        int image_name_index = 0;
        int effectvalue_index = 0;
        int level_index = 0;
        int effectPercentage_index = 0;
        int require_unlocked_index = 0;
        int prefab_name_index = 0;
        int type_index = 0;

        // Header names differ from the event table: category is read from a header spelled
        // categery, along with mindays, imagename and effectValue.
        array_itemData = new ItemData[data_items.GetLength(1) - 2];

        for (var i = 0; i < data_items.GetLength(0); i++)
        {
            switch (data_items[i, 0])
            {
                case "id":
                    {
                        id_index = i;
                        break;
                    }
                case "categery":
                    {
                        category_index = i;
                        break;
                    }
                case "name":
                    {
                        name_index = i;
                        break;
                    }
                case "price":
                    {
                        price_index = i;
                        break;
                    }
                case "mindays":
                    {
                        min_days_index = i;
                        break;
                    }
                case "imagename":
                    {
                        image_name_index = i;
                        break;
                    }
                case "effectValue":
                    {
                        effectvalue_index = i;
                        break;
                    }
                case "level":
                    {
                        level_index = i;
                        break;
                    }
                case "effectPercentage":
                    {
                        effectPercentage_index = i;
                        break;
                    }
                case "require_unlocked":
                    {
                        require_unlocked_index = i;
                        break;
                    }
                case "prefab_name":
                    {
                        prefab_name_index = i;
                        break;
                    }
                case "type":
                    {
                        type_index = i;
                        break;
                    }
            }
        }


        for (var i = 1; i < data_items.GetLength(1) - 1; i++)
        {
            ItemData item = new ItemData();

            item.id = data_items[id_index, i];
            item.categery = data_items[category_index, i];
            item.name = data_items[name_index, i];
            // Five numeric columns use int.Parse or double.Parse; any blank or malformed cell
            // throws and leaves the rest of the array empty.
            item.price = int.Parse(data_items[price_index, i]);
            item.mindays = int.Parse(data_items[min_days_index, i]);
            item.imagename = data_items[image_name_index, i];
            item.effectValue = int.Parse(data_items[effectvalue_index, i]);
            item.level = int.Parse(data_items[level_index, i]);
            item.effectPercentage = double.Parse(data_items[effectPercentage_index, i], System.Globalization.CultureInfo.InvariantCulture);
            item.require_unlocked = data_items[require_unlocked_index, i];
            item.prefab_name = data_items[prefab_name_index, i];
            string type_str = data_items[type_index, i];
            // Stops at the first enum name equal to the cell; with no match, type keeps its
            // default value.
            foreach (GameSetting.FurnitureType t in System.Enum.GetValues(typeof(GameSetting.FurnitureType)))
            {
                if (t.ToString() == type_str)
                {
                    item.type = t;
                    break;
                }
            }

            array_itemData[i - 1] = item;
        }
    }

    /// <summary>
    /// Linear scan, first match wins; -1 means no item has this id.
    /// </summary>
    public int get_price(string itemID)
    {
        foreach (ItemData item in array_itemData)
        {
            if (item.id == itemID)
            {
                return item.price;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns null when the id is absent.
    /// </summary>
    public ItemData get_item(string itemID)
    {
        foreach (ItemData item in array_itemData)
        {
            if (item.id == itemID)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the item's effectValue, or -1 when the id is absent.
    /// </summary>
    public int get_hungryValue(string itemID)
    {
        foreach (ItemData item in array_itemData)
        {
            if (item.id == itemID)
            {
                return item.effectValue;
            }
        }

        return -1;
    }

    public QuestionData[] get_questionListWithType(string target_type)
    {
        // The local list shadows the field, so the loop reaches the stored array through this.
        List<QuestionData> array_questionData = new List<QuestionData>();
        foreach (QuestionData element in this.array_questionData)
        {
            if (element.type == target_type)
            {
                array_questionData.Add(element);
            }

        }

        // A new array on each call, empty when no question has the type.
        return array_questionData.ToArray();
    }

    /// <summary>
    /// Exact, case-sensitive match on categery; returns an empty array when nothing matches.
    /// </summary>
    public ItemData[] get_itemListWithcategory(string category)
    {
        List<ItemData> item_list = new List<ItemData>();

        foreach (ItemData item in array_itemData)
        {
            if(item.categery == category)
            {
                item_list.Add(item);
            }
        }

        return item_list.ToArray();
    }

    /// <summary>
    /// Same filtering as items, applied to events.
    /// </summary>
    public EventData[] get_eventListWithcategory(string category)
    {
        List<EventData> event_list = new List<EventData>();

        foreach(EventData e in array_eventData)
        {
            if(e.categery == category)
            {
                event_list.Add(e);
            }
        }
        
        return event_list.ToArray();
    }

}
