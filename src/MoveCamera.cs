/*
 * Moves the main camera from touch input each frame. One finger pans it by that finger's movement
 * since the last frame. Two or more fingers move it along its own z axis, reading only the first
 * two touches. All movement is scaled by Time.deltaTime.
 */
using UnityEngine;
using UnityEngine.UI;

// MonoBehaviour 是 Unity 腳本代表物件
public class MoveCamera : MonoBehaviour
{
    // 用來記錄手指按下的起始位置
    Vector2 m_screenpos = new Vector2();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Only touch input is read each frame.
        MobileInput();
    }

    // 桌面操作
    void DesktopInput()
    {
        // 取得滑鼠 x 軸移動距離
        float mouseX = Input.GetAxis("Mouse X");

        // 如果此次事件水平座標有偏移而且滑鼠按下時
        if (mouseX != 0 && Input.GetMouseButton(0))
        {
            // 在 x 軸移動攝影機
            Camera.main.transform.Translate(new Vector3(mouseX * Time.deltaTime, 0, 0));
        }
    }

    // 行動裝置操作
    void MobileInput()
    {
        #region 檢查是否有事件發生
        // 如果觸控介面沒有事件
        if (Input.touchCount <= 0)
            return;
        #endregion

        #region 單點觸控移動視角?
        else if (Input.touchCount == 1)
        {
            // 剛接觸行動裝置表面時
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                // 記錄手指按下的起始位置
                m_screenpos = Input.touches[0].position;
            }

            // 滑動時，移動攝影機
            else if (Input.touches[0].phase == TouchPhase.Moved)
            {
                // 依手指移動幅度，移動攝影機
                Camera.main.transform.Translate(new Vector3(Input.touches[0].deltaPosition.x * Time.deltaTime, Input.touches[0].deltaPosition.y * Time.deltaTime, 0));
            }
        }
        #endregion
        #region 雙點觸控遠近攝影機
        else if (Input.touchCount > 1)
        {
            // Reset every frame. If the first touch did not move this frame, m_Point1 stays at (0,
            // 0) when the second touch is compared with it.
            Vector2 m_Point1 = new Vector2();
            Vector2 m_Point2 = new Vector2();
            Vector2 m_deltaPoint1 = new Vector2();
            Vector2 m_deltaPoint2 = new Vector2();

            // An Ended phase on either of the two touches stops the loop before the second touch
            // is handled, so no z movement happens that frame.
            for (int i = 0; i < 2; ++i)
            {
                Touch T = Input.touches[i];

                if (T.phase == TouchPhase.Ended)
                {
                    break;
                }
                else if (T.phase == TouchPhase.Moved)
                {
                    float ZOffset = 0.0f;

                    if (i == 0)
                    {
                        m_Point1 = T.position;
                        m_deltaPoint1 = T.deltaPosition;
                    }
                    else
                    {
                        m_Point2 = T.position;
                        m_deltaPoint2 = T.deltaPosition;

                        // Takes the x delta of the finger further right and the y delta of the
                        // higher finger. If the right finger moved +10 in x and is also higher
                        // with +5 in y, ZOffset is 15 and the camera moves 15 × deltaTime along z.
                        if (m_Point1.x > m_Point2.x)
                        {
                            ZOffset = m_deltaPoint1.x;
                        }
                        else
                        {
                            ZOffset = m_deltaPoint2.x;
                        }

                        if (m_Point1.y > m_Point2.y)
                        {
                            ZOffset += m_deltaPoint1.y;
                        }
                        else
                        {
                            ZOffset += m_deltaPoint2.y;
                        }

                        Camera.main.transform.Translate(0, 0, ZOffset * Time.deltaTime);

                    }
                }
            }
        }
        #endregion
    }


}
