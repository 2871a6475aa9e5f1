/*
 * Takes its window name from a serialized field and forwards its messages and window events to an
 * optional WindowAdapter, which stays linked to this window for its lifetime.
 */
using System;
using com.alrolia.inf.window;
using UnityEngine;

public class GeneralWindow : WindowActor
{
    [SerializeField]
    private String winName;
    public override String winLable
    {
        get
        {
            return winName;
        }
    }
    [SerializeField]
    private WindowAdapter adapter;

    protected override void OnRecievedMsg(string data)
    {
        if (adapter)
            adapter.OnRecieveMessage(data);
    }

    protected override bool OnWindowEvent(WindowEvent evt)
    {
        // With no adapter every event is reported as handled (true); otherwise the adapter
        // decides.
        return !adapter || adapter.OnWindowEvent(evt);
    }

    /// <summary>
    /// The adapter must know its window before base.Awake runs.
    /// </summary>
    // The window's name, the key of its saved state.
    protected string wndID { get { return Name; } }

    protected override void Awake()
    {
        // Falls back to a WindowAdapter on the same GameObject when none is assigned.
        if (!adapter)
            adapter = GetComponent<WindowAdapter>();
        if (adapter)
            adapter.window = this;
        base.Awake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unlinks the adapter after the base teardown.
        if (adapter)
            adapter.window = null;
    }
}
