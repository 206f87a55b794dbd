/*
 * Routes named messages to registered GameObjects through Unity's SendMessage, using one shared
 * instance that is created lazily. Objects join with AddListener and can refuse specific message
 * names through their except list. They then receive targeted or broadcast calls. CallMessageQueue
 * holds messages back; each completed dispatch takes the oldest queued item and sends it, and that
 * send checks the queue again. Window events are kept in a separate store: each parameter is added
 * under a window name and taken out, ignoring case, by GetWindowEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageMgr
{
    /// <summary>
    /// Listener record pairing a GameObject with the message names it refuses.
    /// </summary>
    class EventObj
    {
        public GameObject go;
        public List<string> exceptList;
        /// <summary>
        /// Set by the first exception and cleared when the list empties, so CanSend can skip
        /// exceptList, which stays null until AddExcept runs.
        /// </summary>
        public bool isExcept = false;

        public EventObj(GameObject go) 
        {
            this.go = go;
        }

        public void AddExcept(string msg) 
        {
            if (exceptList == null)
            {
                exceptList = new List<string>();
            }
            if (!this.exceptList.Contains(msg)) 
            {
                this.exceptList.Add(msg);
            }
            isExcept = true;
        }

        public void RemoveExcept(string msg)
        {
            if (exceptList == null)
                return;
            this.exceptList.Remove(msg);
            if (exceptList.Count == 0)
                isExcept = false;
        }

        /// <summary>
        /// Returns false only for names in the except list. For example, after AddExcept("Hide"),
        /// CanSend("Hide") is false; once RemoveExcept("Hide") empties the list, isExcept resets
        /// and it is true again.
        /// </summary>
        public bool CanSend(string msg) 
        {
            if (isExcept)
            {
                if (exceptList.Contains(msg))
                    return false;
            }
            return true;
        }
    }

    class QueueObj
    {
        public GameObject go;
        public string msg;

        public QueueObj(GameObject go, string msg)
        {
            this.msg = msg;
            this.go = go;
        }
    }

    public class MsgStruct 
    {
        public int intval;
        public float floatval;
        public string strval;
        public GameObject go;
    }

    public class WindowEvent 
    {
        public string windowName, paramName;
        public object value;

        public WindowEvent(string windowName, string paramName, object value)
        {
            // Stored lowercased so GetWindowEvent matches window names regardless of case.
            this.windowName = windowName.ToLower();
            this.paramName = paramName;
            this.value = value;
        }
    }

    private static MessageMgr _instance;

    private List<EventObj> _eventList;

    private List<WindowEvent> windowEventList;
    private List<QueueObj> messageQueue;

    public static MessageMgr instance
    {
        get
        {
            // Creates the manager on first access, so every public call except RemoveListener sets
            // it up.
            Init();
            return _instance;
        }
    }
    /// <summary>
    /// 初始化信息管理器
    /// </summary>
    public static void Init()
    {
        if (_instance == null)
        {
            _instance = new MessageMgr();
            _instance._eventList = new List<EventObj>();
            _instance.windowEventList = new List<WindowEvent>();
            _instance.messageQueue = new List<QueueObj>();
        }
    }

    /// <summary>
    /// 添加信息接收对象
    /// </summary>
    /// <param name="go"></param>
    public static void AddListener(GameObject go)
    {
        // A GameObject is registered at most once; repeat calls keep the existing entry and its
        // except list.
        EventObj eventObj = instance._eventList.Find(el => { return el.go == go; });

        if (eventObj == null)
        {
            instance._eventList.Add(new EventObj(go));
        }
    }

    public static void RemoveListener(GameObject go)
    {
        // Checks the field rather than the property, so removing a listener before any setup does
        // not create the manager.
        if (_instance == null)
        {
            return;
        }

        EventObj eventObj = _instance._eventList.Find(el => { return el.go == go; });

        if (eventObj != null)
        {
            _instance._eventList.Remove(eventObj);
        }
    }

    public static void CallMessageQueue(GameObject go, string msgName)
    {
        // Only appended here; the item is sent later, when a CallMessage finishes and runs
        // CheckQueue.
        instance.messageQueue.Add(new QueueObj(go, msgName));
    }

    public static void CallMessageQueue(string msgName)
    {
        // A null target turns the queued message into a broadcast.
        CallMessageQueue(null, msgName);
    }


    /// <summary>
    /// 调用显示对象信息接口，发送信息给接收对象
    /// </summary>
    /// <param name="go"></param> 接收对象
    /// <param name="msgName"></param> 具体接收的信息名称
    public static void CallMessage(GameObject go, string msgName, System.Object obj = null)
    {
        EventObj eventObj = instance._eventList.Find(el => { return el.go == go; });
        // When the object is not registered or has excepted this name, nothing is sent and the
        // queue does not advance.
        if (eventObj != null && eventObj.CanSend(msgName))
        {
            // Unity's == treats a destroyed object as null, so its entry is skipped but stays
            // registered.
            if (eventObj.go != null)
            {
                // Without an argument the receiver method is called with no parameters;
                // DontRequireReceiver keeps missing handlers from raising errors.
                if (obj != null)
                {
                    eventObj.go.SendMessage(msgName, obj, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    eventObj.go.SendMessage(msgName, SendMessageOptions.DontRequireReceiver);
                }
            }

            instance.CheckQueue();
        }
    }

    public static void CallMessageByName(string goName, string msgName, System.Object obj = null) 
    {
        // Uses the first registered object with this name; later objects sharing the name are
        // never reached.
        EventObj eventObj = instance._eventList.Find(el => { return el.go != null && el.go.name == goName; });
        if (eventObj != null) 
        {
            CallMessage(eventObj.go, msgName, obj);
        }
    }

    public static void CallMessage(string msgName, System.Object obj = null)
    {
        // Iterates a copy so handlers that add or remove listeners during SendMessage do not
        // change the list being walked.
        List<EventObj> list = new List<EventObj>(instance._eventList.ToArray());
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].CanSend(msgName))
            {
                if (list[i].go != null)
                {
                    if (obj != null)
                    {
                        list[i].go.SendMessage(msgName, obj, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        list[i].go.SendMessage(msgName, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }

        // Broadcasts always advance the queue, even when no listener took the message.
        instance.CheckQueue();
    }

    public static void AddExceptToListener(GameObject go, string msgName)
    {
        EventObj eventObj = instance._eventList.Find(el => { return el.go == go; });
        if (eventObj != null)
        {
            eventObj.AddExcept(msgName);
        }
    }

    /// <summary>
    /// Sends at most one queued item itself, but that send ends in another CheckQueue. The queue
    /// therefore drains in order until it is empty or until a targeted item cannot be delivered to
    /// an unregistered or excepted object.
    /// </summary>
    private void  CheckQueue() 
    {
        if (messageQueue.Count > 0)
        {
            // The head is copied and removed before sending, so the nested CheckQueue reached from
            // CallMessage sees the next item instead of this one again.
            QueueObj queued = new QueueObj(messageQueue[0].go,messageQueue[0].msg);
            messageQueue.RemoveAt(0);

            if (queued.go != null)
            {
                // Queued items are always sent without an argument.
                CallMessage(queued.go, queued.msg);
            }
            else 
            {
                CallMessage(queued.msg);
            }
           
        }
    }

    /// <summary>
    /// 移除空物体列表的信息
    /// </summary>
    private void RemoveEmptyItems() 
    {
        if (_eventList == null)
                return;
        // Walks backwards so RemoveAt does not shift entries not yet visited; destroyed objects
        // count as null here too.
        for (int i = _eventList.Count - 1; i >= 0; i--)
        {
            if (_eventList[i].go == null)
            {
                _eventList.RemoveAt(i);
            }
        }
    }

    public static void AddWindowMessage(WindowEvent msg) 
    {
        instance.windowEventList.Add(msg);
    }

    public static WindowEvent[] GetWindowEvent(string windowName) 
    {
        List< WindowEvent> list = new List<WindowEvent>();
        // For example, after AddWindowMessage(new WindowEvent("Shop","id",3)),
        // GetWindowEvent("SHOP") returns that event and the RemoveAll below deletes it, so a
        // second call returns an empty array.
        list.AddRange(instance.windowEventList.FindAll(el => el.windowName == windowName.ToLower()).ToArray());
        instance.windowEventList.RemoveAll(el => el.windowName == windowName.ToLower());
        return list.ToArray();
    }
}
