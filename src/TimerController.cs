using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Контроллер таймеров
/// </summary>
public class TimerController : MonoBehaviour {
    public const int NULL_ID = -1;

    public static TimerController Instance;
    public static bool Can { get { return Instance != null && Instance.gameObject != null; } }


    List<Node> ListOfTimers;
    int countTimers;
    Node tempNode;
    int maxID = NULL_ID;
    // The index that Update is at, or below zero outside its walk.
    int updateIndex = NULL_ID;
    bool deepPaused=false;
    private float deepPauseBeginTime = 0;
    /// <summary>
    /// Замораживает все таймеры без учёта физического времени
    /// </summary>
    public void DeepPauseTimers(bool deepPause) {
        if (deepPaused == deepPause) {
            return;
        }
        deepPaused = deepPause;
    }

    void Awake() {
        Instance = this;
        ListOfTimers = new List<Node>(10);
    }

    /// <summary>
    /// Добавить новый таймер
    /// </summary>
    /// <param name="timer">Таймер в секундах</param>
    /// <param name="act">Действие по истечении таймера</param>
    /// <returns></returns>
    public static int StaticAddTimer(float timer,Action act, bool unscale=false) {
        if (Can) {
            return Instance.AddTimer(timer, act, unscale);
        }
        return NULL_ID;
    }
    /// <summary>
    /// Добавить новый таймер
    /// </summary>
    /// <param name="timer">Таймер в секундах</param>
    /// <param name="act">Действие по истечении таймера</param>
    /// <returns></returns>
    public int AddTimer(float timer, Action act, bool unscale = false) {
        // A null action adds nothing and returns NULL_ID.
        if (act == null) {
            return NULL_ID;
        }
        tempNode = new Node()
        {
            Timer = 0,
            ActionOn = act,
            ID = maxID + 1 == NULL_ID ? 0 : (maxID += 1),
            UnscaleTime = unscale,
            CounterTimer = timer,
        };
        ListOfTimers.Add(tempNode);
        countTimers += 1;

        return tempNode.ID;
    }
    /// <summary>
    /// Остановить таймер
    /// </summary>
    /// <param name="id"></param>
    public static int StaticStopTimer(int id) {
        if (Can) {
            return Instance.StopTimer(id);
        }
        return NULL_ID;
    }
    /// <summary>
    /// Остановить таймер
    /// </summary>
    /// <param name="id"></param>
    public int StopTimer(int id) {
        if (id == NULL_ID) {
            return NULL_ID;
        }
        // Walking backwards keeps RemoveAt from shifting entries that are still to be checked.
        for (int i = countTimers - 1; i >= 0; i--) {
            tempNode = ListOfTimers[i];
            if (tempNode.ID == id) {
                ListOfTimers.RemoveAt(i);
                countTimers -= 1;
                // Stopped by a firing timer's action below Update's index: the timers still to be
                // walked move down by one.
                if (i < updateIndex) {
                    updateIndex -= 1;
                }
                break;
            }
        }
        // Always returns NULL_ID, so a caller can assign the result back to its stored handle.
        return NULL_ID;
    }
    /// <summary>
    /// Обновление времени и события
    /// </summary>
    /// <param name="id">Номер таймера</param>
    /// <param name="newTime">Новое время</param>
    /// <param name="act">Для обновления события</param>
    /// <param name="resetCurTime">Сбросить текущее время</param>
    /// <param name="createIfNone">Создать, если не найден и есть событие</param>
    public int UpdateTimer(int id, float newTime, Action act, bool resetCurTime = true, bool createIfNone = false, bool unscale = false) {
        if(id == NULL_ID&&!createIfNone) {
            return NULL_ID;
        }
        bool is_null = act == null;
        // A null action stops the timer and returns NULL_ID, even with createIfNone.
        if (is_null) {
            StopTimer(id);
        }else {
            for (int i = countTimers - 1; i >= 0; i--) {
                tempNode = ListOfTimers[i];
                if (tempNode.ID == id) {
                    tempNode.ActionOn = act;
                    // The scaling mode is overwritten on every update, not kept from the original
                    // timer.
                    tempNode.UnscaleTime = unscale;
                    tempNode.CounterTimer = newTime;
                    if (resetCurTime) {
                        tempNode.Timer = 0;
                    }
                    return id;
                }
            }
        }
        // Reached when the ID was not found. With createIfNone, a new timer with a new ID is
        // created. NULL_ID as input always ends here.
        return (createIfNone && !is_null) ? AddTimer(newTime, act, unscale) : NULL_ID;
    }

    /// <summary>
    /// Запущ работы контроллера
    /// </summary>
    void Update() {
        if (deepPaused) {
            return;
        }
        float targetTime = Time.deltaTime;
        float targetUnscaledTime = Time.unscaledDeltaTime;
        for (updateIndex = countTimers-1; updateIndex>=0 ; updateIndex--) {
            tempNode = ListOfTimers[updateIndex];
            // The check comes before time is added, so a timer fires one frame after it reaches
            // its target. At a steady 0.02 s per frame, a 1 s timer fires on frame 51, and a 0 s
            // timer on the first Update.
            if (tempNode.CounterTimer <= tempNode.Timer) {
                // The node is removed before its action runs, so the action can add or update
                // timers without finding itself. Its ID is not given out again.
                ListOfTimers.RemoveAt(updateIndex);
                countTimers -= 1;
                if (tempNode.ActionOn != null) {
                    tempNode.ActionOn();
                }
            }else {
                tempNode.Timer += tempNode.UnscaleTime ? targetUnscaledTime : targetTime;
            }
        }
    }
    /// <summary>
    /// Узел со значениями
    /// </summary>
    class Node {
        public float Timer;
        public float CounterTimer;
        public Action ActionOn;
        public bool UnscaleTime;
        public int ID;
    }
}
