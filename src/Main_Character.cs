/*
 * Moves a 2D character from the Horizontal and Vertical input axes and shows one of four facing
 * animations. FixedUpdate reads the axes into moveX and moveY and sets the rigidbody velocity,
 * which is zero while canMove is false. Update then uses those stored values to switch the
 * Animator between the Idle flag and a direction trigger. Update only sees the axis values written
 * by the latest FixedUpdate.
 */
using UnityEngine;

public class Main_Character : MonoBehaviour
{
    public bool canMove;
    public float speed;
    public static class Direction
    {
        public const string DOWN = "D";
        public const string UP = "U";
        public const string RIGHT = "R";
        public const string LEFT = "L";
    }
    public string direction = Direction.DOWN;


    Rigidbody2D rb2D;
    Animator anim;

    public bool _dragging;
    public float moveX;
    public float moveY;

    private void Awake()
    {
        rb2D = GetComponent<Rigidbody2D>();

        canMove = true;

        anim = GetComponent<Animator>();
        speed = 0.7f;
        // 根据刚开始的方向设置动画
        RefreshDirection();
    }

    void Start()
    {
    }

    private void FixedUpdate()
    {
        moveX = Input.GetAxis("Horizontal");
        moveY = Input.GetAxis("Vertical");
        Vector2 movement = new Vector2(moveX, moveY);
        rb2D.velocity = canMove ? movement * speed : Vector2.zero;

    }

    // Update is called once per frame
    void Update()
    {
        HandleMovement();
    }

    public void SetIdle()
    {
        // 跑到idle
        if (anim != null)
        {
            anim.SetBool("Idle", true);
        }
    }

    public void RefreshDirection()
    {
        if (anim != null)
        {
            //根据上方向设置动画
            anim.SetTrigger(direction);
        }
    }

    private void HandleMovement()
    {
        if (canMove)
        {
            // 如果都等于0的话，角色就会静止
            if (moveX == 0 && moveY == 0)
            {
                SetIdle();
                return;
            }

            // When the character is leaving idle, stateChanged starts true, so the direction
            // trigger fires again even if the facing has not changed.
            bool stateChanged = anim.GetBool("Idle");
            if (stateChanged)
            {
                anim.SetBool("Idle", false);
            }
            //根据y和x算位置
            float tanV = Mathf.Atan2(moveY, moveX);
            // The Atan2 angle in radians is split at ±π/4 and ±3π/4. For example, moveX = -1 and
            // moveY = 0 gives π ≈ 3.14, which is above 2.356, so the result is LEFT; moveX = 0 and
            // moveY = 1 gives about 1.57, so the result is UP.
            string newDirection = tanV > 2.3561945f || tanV < -2.3561945f ? Direction.LEFT : tanV > 0.7853982f ? Direction.UP : tanV > -0.7853982f ? Direction.RIGHT : Direction.DOWN;
            //判断方向状态是否和现在游戏的一样, 判断游戏是否改变状态了
            if (newDirection != direction)
            {
                stateChanged = true;
            }
            // 如果角色的state改变，就播放动作
            if (stateChanged)
            {
                //跑动作动画
                anim.SetTrigger(newDirection);
                direction = newDirection;
            }
        }
    }
}
