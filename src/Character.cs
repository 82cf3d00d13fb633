/*
 * Per-character data; Auto_move_AI reads animationData to pick random idle animations.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public AnimationData animationData;
    public string character_name = string.Empty;
    public string current_map = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }




}
