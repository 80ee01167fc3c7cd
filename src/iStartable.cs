using System;
using UnityEngine;

public enum StartableState
{
    WAITING = 0,
    /// <summary>
    /// RUNNING and FAILED use separate bits, 0x01 and 0x02.
    /// </summary>
    RUNNING = 0x01,
    FAILED  = 0x02,
    COMPLETED = 0,
}

public interface IStartable
{
    StartableState State
    {
        get;
    }

    Exception Error
    {
        get;
    }

}
