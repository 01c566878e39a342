/*
 * Turns raw mouse or touch input into calls on three registered callbacks: press, release and
 * move. A single shared instance from getInstance owns the callback list and a points array of
 * screen positions, one slot on Windows and eight elsewhere. OnUpdate polls Unity's Input for the
 * current platform and passes each callback the button code and the whole points array. Callers
 * must register all three callbacks, in press, release, move order, before OnUpdate runs on a
 * platform that uses them.
 */
using UnityEngine;
using System.Collections.Generic;
using VR_SerialPort;

namespace VR_UI_SYSTEM
{
    public class CameraOperation
    {
        private static CameraOperation hInstance;
        /// <summary>
        /// Receives the button code and the shared points array itself, so a callee sees every
        /// touch slot, including ones left from earlier frames.
        /// </summary>
        public delegate void Operation(int Button, Vector3[] point);
        private Vector3[] points;
        List<Operation> func_list;
        /// <summary>
        /// Remembers the last pressed mouse button so move callbacks can report it; it returns to
        /// MOUSE_NONE on release.
        /// </summary>
        private int Button = (int)MOUSEBUTTON.MOUSE_NONE;
        private CameraOperation()
        {
            func_list = new List<Operation>();
            if (Application.platform == RuntimePlatform.WindowsPlayer ||
              Application.platform == RuntimePlatform.WindowsEditor)
            {
                points = new Vector3[1];
            }
            else
            {
                points = new Vector3[8];
            }

        }

        /// <summary>
        /// After this, input that OnUpdate handles needs three callbacks added again.
        /// </summary>
        public void ReleaseOperationFunc()
        {
            if (func_list != null)
            {
                func_list.Clear();
            }
        }

        public void AddOperationFunc(Operation lpFunc)
        {
            if (func_list != null)
            {
                func_list.Add(lpFunc);
            }
        }

        public static CameraOperation getInstance()
        {
            if (null == hInstance)
            {
                hInstance = new CameraOperation();
            }
            return hInstance;
        }
        public Vector3 CurrentPosition(int index)
        {
            // Indices past the end of points give Vector3.zero instead of an element.
            if (points != null && index < points.Length)
            {
                return points[index];
            }
            return Vector3.zero;
        }

        /// <summary>
        /// The class has no Update of its own, and GetMouseButtonDown and Up are true only in the
        /// frame of the change, so this must be called once every frame.
        /// </summary>
        public void OnUpdate()
        {
            switch (Application.platform)
            {
                // iOS input is not polled, and platforms not named here fall through to default
                // and do nothing.
                case RuntimePlatform.IPhonePlayer: break;
                case RuntimePlatform.WindowsPlayer:
                    points[0] = Input.mousePosition;
                    if (null != points)
                    {
                        // Only one event fires per frame: right press before left, then releases,
                        // and move only when no button changed; a move with no button held reports
                        // MOUSE_NONE.
                        if (Input.GetMouseButtonDown(1))
                        {
                            func_list[0](Button = (int)MOUSEBUTTON.MOUSE_RIGHT, points);
                        }
                        else if (Input.GetMouseButtonDown(0))
                        {
                            func_list[0](Button = (int)MOUSEBUTTON.MOUSE_LEFT, points);
                        }
                        else if (Input.GetMouseButtonUp(1))
                        {
                            func_list[1](Button = (int)MOUSEBUTTON.MOUSE_RIGHT, points);
                            Button = (int)MOUSEBUTTON.MOUSE_NONE;
                        }
                        else if (Input.GetMouseButtonUp(0))
                        {
                            func_list[1](Button = (int)MOUSEBUTTON.MOUSE_LEFT, points);
                            Button = (int)MOUSEBUTTON.MOUSE_NONE;
                        }
                        else if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
                        {
                            func_list[2](Button, points);
                        }
                    }
                    break;
                case RuntimePlatform.Android:
                    // Each touch writes its position into the slot of its index and fires its own
                    // callback with button 0; Stationary and Canceled phases fire nothing.
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        Touch touch = Input.GetTouch(i);
                        points[i] = touch.position;
                        if (null != points)
                        {
                            if (touch.phase == TouchPhase.Began)
                            {
                                //单点触摸按下
                                func_list[0](Button = 0, points);
                            }
                            else if (touch.phase == TouchPhase.Moved)
                            {
                                //单点触摸移动
                                func_list[2](Button = 0, points);
                            }
                            else if (touch.phase == TouchPhase.Ended)
                            {
                                //单点触摸离开
                                func_list[1](Button = 0, points);
                            }
                        }
                    }
                    break;
                // The editor follows the same rules as the Windows player.
                case RuntimePlatform.WindowsEditor:
                    points[0] = Input.mousePosition;
                    if (null != points)
                    {
                        if (Input.GetMouseButtonDown(1))
                        {
                            func_list[0](Button = (int)MOUSEBUTTON.MOUSE_RIGHT, points);
                        }
                        else if (Input.GetMouseButtonDown(0))
                        {
                            func_list[0](Button = (int)MOUSEBUTTON.MOUSE_LEFT, points);
                        }
                        else if (Input.GetMouseButtonUp(1))
                        {
                            func_list[1](Button = (int)MOUSEBUTTON.MOUSE_RIGHT, points);
                            Button = (int)MOUSEBUTTON.MOUSE_NONE;
                        }
                        else if (Input.GetMouseButtonUp(0))
                        {
                            func_list[1](Button = (int)MOUSEBUTTON.MOUSE_LEFT, points);
                            Button = (int)MOUSEBUTTON.MOUSE_NONE;
                        }
                        else if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
                        {
                            func_list[2](Button, points);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
