using System;
using UnityEngine;

public enum StartableState
{
    WAITING = 0,
    /// <summary>
    /// RUNNING, FAILED and COMPLETED use separate bits, 0x01, 0x02 and 0x04.
    /// </summary>
    RUNNING = 0x01,
    FAILED  = 0x02,
    COMPLETED = 0x04,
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
