/*
 * Makes a character wander on its own. The loop starts from Update when isNeedToStart is set, then
 * runs on coroutines: each wait ends in generate_next_movement, which rolls a direction, a step
 * and the next wait. A roll either sets nextPos and isMoving, so Update walks there and schedules
 * the next roll on arrival, or plays an animation from the Character component and schedules the
 * next roll in 5 seconds. Collisions and force_resetNextPos move nextPos so that a walk ends
 * early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Auto_move_AI : MonoBehaviour
{
    /// <summary>
    /// These codes double as Animator trigger names in generate_next_movement, so the controller
    /// needs a trigger for each.
    /// </summary>
    public static class Direction
    {
        public const string DOWN = "D";
        public const string UP = "U";
        public const string RIGHT = "R";
        public const string LEFT = "L";
    }

    /// <summary>
    /// Both ranges go to the integer UnityEngine.Random.Range, whose upper bound is exclusive, so
    /// the defaults give steps of 1 to 3 units and waits of 5 to 7 seconds.
    /// </summary>
    public int min_move_step = 1;
    public int max_move_step = 4;

    public int min_wait_seconds = 5;
    public int max_wait_seconds = 8;

    /// <summary>
    /// MoveTowards moves this many units each frame, not each second, so a walk takes less time at
    /// a higher frame rate.
    /// </summary>
    public float speed = 0.3f;

    public bool isNeedToStart = true;
    public Vector2 current_position;
    public bool isMoving;
    public Vector3 nextPos;
    public string direction = string.Empty;

    private int next_wait;
    private Animator anim;

    private int x_to_move;
    private int y_to_move;

    private GameObject obj_toHide;

    /// <summary>
    /// Holds the rolled code 1 to 4 (1 left, 2 right, 3 up, 4 down) so that resetNextPos can tell
    /// the direction after a collision.
    /// </summary>
    private int current_direction;

    public bool is_autoMove;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Idle", true);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// The new target is right beside the current position, so the walk ends within a frame or two
    /// and the usual idle-then-wait path follows.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        resetNextPos();
    }

    private void start_autoMove()
    {
        StartCoroutine(waitAndDoNextRandomMove(3));
    }

    /// <summary>
    /// The target is pushed 0.2 back against the direction of travel. Example: walking right
    /// (code 2) at (3.5, 1.1) gives nextPos (3.3, 1.1).
    /// </summary>
    public void resetNextPos()
    {
        float x = 0f;
        float y = 0f;

        if (current_direction == 1)
        {
            x = 0.2f;
            y = 0;
        }
        else if (current_direction == 2)
        {
            x = -0.2f;
            y = 0;
        }
        else if (current_direction == 3)
        {
            x = 0;
            y = -0.2f;
        }
        else if (current_direction == 4)
        {
            x = 0;
            y = 0.2f;
        }

        nextPos = new Vector2(transform.position.x + x, transform.position.y + y);
    }

    /// <summary>
    /// Snaps to the nearest whole-unit point at once; because position then equals nextPos, a move
    /// in progress ends on the next Update.
    /// </summary>
    public void force_resetNextPos()
    {
        nextPos = new Vector2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.y));
        transform.position = nextPos;
    }

    public void showBack_objToHide()
    {
        // Each call below flips a flag, so the result depends on the current state of both
        // objects.
        obj_toHide.SetActive(true);
        obj_toHide.GetComponent<Auto_move_AI>().turnOnOffAutoMove();
        turnOnOffAutoMove();
    }

    // Update is called once per frame
    void Update()
    {
        if (isNeedToStart)
        {
            isNeedToStart = false;
            is_autoMove = true;
            start_autoMove();
        }

        // The exact-equality test is reached because MoveTowards lands on the target once it is
        // within one step.
        if (isMoving)
        {
            if (transform.position != nextPos)
            {
                transform.position = Vector3.MoveTowards(transform.position, nextPos, speed);
            }
            else
            {
                isMoving = false;
                anim.SetBool("Idle", true);
                // A finished walk schedules one more roll, which keeps a single cycle going.
                StartCoroutine(waitAndDoNextRandomMove(next_wait));
                transform.position = nextPos;
            }
        }
    }

    public void turnOnOffAutoMove()
    {
        is_autoMove = !is_autoMove;
    }

    public void generate_next_movement()
    {
        x_to_move = 0;
        y_to_move = 0;

        current_position = transform.position;

        // Gives 1 to 4, so one of the four direction cases is always chosen.
        int int_random = UnityEngine.Random.Range(1, 5);
        current_direction = int_random;

        int step = UnityEngine.Random.Range(min_move_step, max_move_step);
        next_wait = UnityEngine.Random.Range(min_wait_seconds, max_wait_seconds);

        switch (int_random)
        {
            case 1:
                x_to_move = -step;
                direction = Direction.LEFT;
                break;
            case 2:
                x_to_move = step;
                direction = Direction.RIGHT;
                break;
            case 3:
                y_to_move = step;
                direction = Direction.UP;
                break;
            case 4:
                y_to_move = -step;
                direction = Direction.DOWN;
                break;
            default:
                anim.SetBool("Idle", true);
                break;
        }

        if (is_autoMove)
        {
            // Both offsets are zero only when the step rolls 0, which can happen only if
            // min_move_step is set to 0.
            if (x_to_move != 0 || y_to_move != 0)
            {
                anim.SetTrigger(direction);
                anim.SetBool("Idle", false);
                // x starts from the rounded position and y does not. Example: at (2.4, 1.0) with
                // code 2 and step 3, the target is (5, 1.0).
                nextPos = new Vector3(Mathf.RoundToInt(current_position.x) + x_to_move, current_position.y + y_to_move, transform.position.z);
                isMoving = true;
            }
            else
            {
                anim.SetBool("Idle", true);
                // Needs a Character component whose animationData is assigned.
                string[] animationData = GetComponent<Character>().animationData.array_animationList;
                random_animation(animationData);
            }
        }
        else
        {
            // While auto move is off nothing moves, but the roll repeats every wait, so switching
            // it back on resumes within one wait.
            StartCoroutine(waitAndDoNextRandomMove(next_wait));
        }
    }

    public void random_animation(string[] animationList)
    {
        Animator anim = GetComponent<Animator>();
        int random_index = UnityEngine.Random.Range(0, animationList.Length);
        anim.SetTrigger(animationList[random_index]);

        StartCoroutine(waitAndDoNextRandomMove(5));
    }


    private IEnumerator waitAndDoNextRandomMove(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        generate_next_movement();
    }
}
