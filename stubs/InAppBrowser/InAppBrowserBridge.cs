// Stands in for the in-app browser plugin: the scene object that passes the browser's events on.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InAppBrowserBridge : MonoBehaviour
{
    public class UrlEvent
    {
        readonly List<Action<string>> listeners = new List<Action<string>>();

        public void AddListener(Action<string> call)
        {
            listeners.Add(call);
        }

        public void Invoke(string url)
        {
            foreach (Action<string> call in listeners.ToArray())
            {
                call(url);
            }
        }
    }

    public class UrlErrorEvent
    {
        readonly List<Action<string, string>> listeners = new List<Action<string, string>>();

        public void AddListener(Action<string, string> call)
        {
            listeners.Add(call);
        }

        public void Invoke(string url, string error)
        {
            foreach (Action<string, string> call in listeners.ToArray())
            {
                call(url, error);
            }
        }
    }

    internal static InAppBrowserBridge current;

    public UnityEvent onBrowserClosed = new UnityEvent();
    public UnityEvent onAndroidBackButtonPressed = new UnityEvent();
    public UrlEvent onBrowserFinishedLoading = new UrlEvent();
    public UrlErrorEvent onBrowserFinishedLoadingWithError = new UrlErrorEvent();

    void Awake()
    {
        current = this;
    }

    void OnDestroy()
    {
        if (current == this)
        {
            current = null;
        }
    }
}
