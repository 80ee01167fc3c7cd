/*
 * Holds one race participant's id, index, name, race state, rank and finish time.
 */
using UnityEngine;

public class Slot
{
    public enum State
    {
        LOADING = 0,
        LOADING_DONE,
        RACING,
        GOAL_IN,
        RACE_OVER
    }

    public string id_;
    public int index_;
    public string name_;
    public State state_;
    public int rank_;
    public float raceEndTime_;
}
