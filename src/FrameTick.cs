/*
 * Adds up frame time toward a fixed interval and runs a callback when it is reached, either once
 * or repeatedly; the owner must call Update every frame.
 */
using System;
using UnityEngine;

/// <summary>
/// 帧计时器: 由持有者每帧调用 Update, 累计 Time.deltaTime, 到时回调; 不循环时回调后停止
/// </summary>
public class FrameTick
{
    private float _seconds;
    private float _elapsed;
    private Action _callBack;
    private bool _blLoop;

    public bool Enabled { get; set; }

    public FrameTick(float seconds, Action callBack, bool loop = false, bool start = true)
    {
        _seconds = seconds;
        _callBack = callBack;
        _blLoop = loop;
        Enabled = start;
    }

    public void Update()
    {
        if (!Enabled)
            return;
        _elapsed += Time.deltaTime;
        if (_elapsed < _seconds)
            return;
        if (_blLoop)
            _elapsed -= _seconds;
        else
            Enabled = false;
        if (_callBack != null)
            _callBack();
    }

    public void Dispose()
    {
        Enabled = false;
        _callBack = null;
    }
}
