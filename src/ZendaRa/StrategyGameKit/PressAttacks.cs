/*
 * Turns pointer presses into PressDir notifications on XJEventManager. OnUpdate runs the base
 * update and does nothing while FightSceneManager exists but has not started or blocks presses.
 * Otherwise it calls ControllerPress, which records the mouse position on press. On release,
 * HandlePressEnd classifies the drag by its length and angle. Releases over UI are ignored. A
 * release is also skipped once when isCanPressForUI is false, which sets the flag back to true.
 * Arrow keys post their direction directly.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Press方式的攻击，Swipe滑动方式的组合
    /// 用于计算滑动方向
    /// </summary>
    public class PressAttacks : Attacks
    {
        //思路 按下为起点，抬起为最后终点，判断是否满足滑动距离，计算最终滑动方向
        private Vector3 pressStart;
        private Vector3 pressHover;
        private Vector3 pressEnd;

        /// <summary>
        /// Compared with the drag length in Input.mousePosition units, which are screen pixels. At
        /// 0.5, almost any movement counts as a swipe.
        /// </summary>
        public float judgeDis = 0.5f;
        /// <summary>
        /// When false, the next release outside UI is swallowed and the flag is set back to true.
        /// </summary>
        internal bool isCanPressForUI = true;

        /// <summary>
        /// When true, ControllerPress returns at once, so the arrow keys are ignored too.
        /// </summary>
        [HideInInspector]
        public bool isForbid;

        public override void OnUpdate()
        {
            base.OnUpdate();

            //控制进入转场结束前不进入攻击
            if (FightSceneManager.instance != null)
            {
                if (!FightSceneManager.instance.isStart)
                    return;

                if (!FightSceneManager.instance.isCanPressForTeacher)
                    return;
            }

            ControllerPress();
        }

        /// <summary>
        /// Raycasts all UI at the mouse position and returns true if any hit remains after dropping
        /// objects tagged IgnoreUI. EventSystem.current must exist.
        /// </summary>
        static bool IsPointerOverUIObject() // 是否点击或者触碰到UI
        {
            // 判断是否点击或者触碰在UI上面
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.pressPosition = Input.mousePosition;
            eventDataCurrentPosition.position = Input.mousePosition;
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
          

            //检索并去掉IgnoreUI结果
            for (int i = results.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards, so RemoveAt does not shift the items not yet checked.
                if (results[i].gameObject.tag == "IgnoreUI")
                {
                    results.RemoveAt(i);
                    continue;
                }
            }

            return results.Count > 0;
        }

        public void ControllerPress()
        {
            if (isForbid)
            {
                return;
            }
            // Characters with Blood at 0 or below ignore all input.
            if (character.Blood <= 0)
            {
                return;
            }
            //手机端
            if (!IsPointerOverUIObject())
            {
                // Press, hold and release are all inside the UI check. A release over UI therefore
                // skips the swipe, and a press over UI leaves pressStart from the earlier press.
                if (Input.GetMouseButtonDown(0))
                {
                    pressStart = Input.mousePosition;
                }
                else if (Input.GetMouseButton(0))
                {
                    pressHover = Input.mousePosition;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    if (isCanPressForUI)
                    {
                        pressEnd = Input.mousePosition;
                        HandlePressEnd();
                    }
                    else
                    {
                        isCanPressForUI = true;
                    }
                }
            }

            //电脑端 debug
            PressDir direction = PressDir.Up;
            // These keys post immediately and bypass the drag logic. The initial Up is only a
            // default that each pressed key overwrites.
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                direction = PressDir.Up; // 上
                Singleton<XJEventManager>.Instance.PostNotification("PressDir", this, new PressArgs(direction));
            }

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                direction = PressDir.Down; //下
                Singleton<XJEventManager>.Instance.PostNotification("PressDir", this, new PressArgs(direction));
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                direction = PressDir.Left; //左
                Singleton<XJEventManager>.Instance.PostNotification("PressDir", this, new PressArgs(direction));
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                direction = PressDir.Right; //右
                Singleton<XJEventManager>.Instance.PostNotification("PressDir", this, new PressArgs(direction));
            }
            //电脑端 debug
        }

        public void HandlePressEnd()
        {
            Vector3 delta = pressEnd - pressStart;
            Vector3 dir = delta.normalized;
            // The z angle of the drag is measured counter-clockwise from right, from 0 to 360. A
            // drag straight up gives 90.
            float angle = Quaternion.FromToRotation(Vector3.right, dir).eulerAngles.z;

            // A leftward drag reported as 0 degrees is treated as 180, so it counts as Left rather
            // than Right.
            if (dir.x < 0)
            {
                if (angle == 0)
                {
                    angle = 180;
                }
            }

            Debugx.Log(pressEnd + " " + pressStart + " " + angle);

            PressDir direction = PressDir.Up;
            bool isSwipe = false;
            // Drags no longer than judgeDis become Middle. Middle is never posted, because only
            // swipes post.
            if (delta.magnitude <= judgeDis)
            {
                //空引导
                direction = PressDir.Middle; // 没超出滑动距离判断为中间
            }
            else
            {
                isSwipe = true;
                // The ranges are centred on the axes: [45,135) is Up, [135,225) is Left, [225,315)
                // is Down, and [315,360] or [0,45) is Right. A drag of (-10, 10) gives 135 and
                // counts as Left.
                if (angle >= 45 && angle < 135)
                {
                    direction = PressDir.Up; // 上
                }

                if (angle >= 135 && angle < 225)
                {
                    direction = PressDir.Left; //左
                }

                if (angle >= 225 && angle < 315)
                {
                    direction = PressDir.Down; //下
                }

                if ((angle >= 315 && angle <= 360) || (angle >= 0 && angle < 45))
                {
                    direction = PressDir.Right; //右
                }

                // isSwipe is always true inside this branch, so every swipe is posted.
                if (isSwipe)
                {
                    //触发攻击
                    Singleton<XJEventManager>.Instance.PostNotification("PressDir", this, new PressArgs(direction));
                }
            }
        }
    }
}
