/*
 * Lets code post delegates to a shared InvokePump that this component drains on each FixedUpdate.
 * The pump is created in Awake, so Call only works after Awake has run.
 */
using Melsatra.Threading;
using System;
using UnityEngine;

public class MainThread : MonoBehaviour
{
    public static InvokePump Pump
    {
        get
        {
            return MainThread._pump;
        }
    }

    private void Awake()
    {
        MainThread._pump = new InvokePump();
    }

    /// <summary>
    /// Wraps func and obj in a closure, so the argument is passed when the pump runs it.
    /// </summary>
    public static void Call(Action<object> func, object obj)
    {
        MainThread._pump.BeginInvoke(delegate
        {
            func(obj);
        });
    }

    public static void Call(Action func)
    {
        MainThread._pump.BeginInvoke(func);
    }

    private void FixedUpdate()
    {
        MainThread._pump.Update();
    }

    private static InvokePump _pump;
}
