/*
 * A debug window's state and drawing. UpdateGUI runs inside an IMGUI window callback, draws every
 * task in a scroll view and lets the whole window be dragged.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevWindowTask
{
    public int windowID { get; private set; }
    public string label { get; private set; }
    public Rect defaultPos;
    public Rect position;

    public bool autoFullScreen;

    public event System.Action<bool> OnShow;
    private bool _visible;
    public bool visible
    {
        get { return _visible; }
        set
        {
            // OnShow fires only on a real change. In the constructor no handler can be subscribed
            // yet, so the initial assignment raises nothing.
            var isChanged = _visible != value;
            _visible = value;
            if (isChanged && OnShow != null) OnShow(_visible);
        }
    }

    Vector2 scrollPos = Vector2.zero;
    public List<DevDrawTask> drawTask = new List<DevDrawTask>();

    public bool IsEmpty { get { return drawTask.Count == 0; } }

    public bool allowDrag = true;

    public DevWindowTask(int _windowID, Rect _defaultPos, DevDrawTask _firstTask, bool _visible = false)
    {
        windowID = _windowID;
        label = _firstTask.label;
        defaultPos = _defaultPos;
        position = _defaultPos;
        visible = _visible;

        // The list is still empty here, so the first task simply ends up at index 0.
        drawTask.Reverse();
        drawTask.Add(_firstTask);
        drawTask.Reverse();

        scrollPos = Vector2.zero;
    }

    public void UpdateGUI(int _id)
    {
        // The callback receives every window's id, so other windows' ids are ignored.
        if (_id != windowID || !visible) return;

        scrollPos = GUILayout.BeginScrollView(scrollPos);
        DrawAllTasks();
        GUILayout.EndScrollView();

        if (allowDrag) GUI.DragWindow(new Rect(0, 0, position.width, position.height));
    }

    private void DrawAllTasks()
    {
        // Walking backwards keeps RemoveAt from skipping the next entry. It also means the newest
        // task is drawn first.
        for (int i = drawTask.Count - 1; i >= 0; i--)
        {
            if (drawTask[i].target == null)
            {
                Debug.LogWarning("something is wrong, target not exist.");
                drawTask.RemoveAt(i);
                continue;
            }
            drawTask[i].OnGUI();
        }
    }
}
