using System;
using System.Collections.Generic;
using System.Linq;
using Game.View;
using UnityEngine;

/// <summary>
/// Opens, keeps and closes windows under a UI root kept across scenes, one child layer per
/// ScenesType.
/// </summary>
public class WindowManager
{
    private Dictionary<WindowType, BaseWindow> windows = new Dictionary<WindowType, BaseWindow>();
    private Dictionary<ScenesType, Transform> layers = new Dictionary<ScenesType, Transform>();

    public WindowManager()
    {
        GameObject root = new GameObject("UIRoot");
        UnityEngine.Object.DontDestroyOnLoad(root);
        foreach (ScenesType type in Enum.GetValues(typeof(ScenesType)))
        {
            Transform layer = new GameObject(type.ToString()).transform;
            layer.SetParent(root.transform, false);
            layers[type] = layer;
        }
    }

    public GameDataWindow gameDataWindow
    {
        get
        {
            return GetWindow(WindowType.GameDataWindow) as GameDataWindow;
        }
    }

    /// <summary>
    /// A kept window is shown again if hidden and returned; otherwise the window class named like
    /// the type is built.
    /// </summary>
    public BaseWindow OpenWindow(WindowType type)
    {
        BaseWindow window;
        if (windows.TryGetValue(type, out window))
        {
            if (!window.transform.gameObject.activeSelf)
            {
                window.Open();
            }
            return window;
        }
        Type windowClass = typeof(BaseWindow).Assembly.GetTypes()
            .First(t => t.Name == type.ToString() && typeof(BaseWindow).IsAssignableFrom(t));
        window = (BaseWindow)Activator.CreateInstance(windowClass);
        windows[type] = window;
        window.Create(layers[window.scenesType]);
        return window;
    }

    /// <summary>
    /// Hides a resident window; destroys and forgets any other.
    /// </summary>
    public void CloseWindow(WindowType type)
    {
        BaseWindow window;
        if (!windows.TryGetValue(type, out window) || !window.transform.gameObject.activeSelf)
        {
            return;
        }
        if (!window.resident)
        {
            windows.Remove(type);
        }
        window.Close();
    }

    public BaseWindow GetWindow(WindowType type)
    {
        BaseWindow window;
        windows.TryGetValue(type, out window);
        return window;
    }

    public void Update(float deltaTime)
    {
        foreach (BaseWindow window in windows.Values.ToArray())
        {
            if (window.transform != null && window.transform.gameObject.activeSelf)
            {
                window.Update(deltaTime);
            }
        }
    }
}
