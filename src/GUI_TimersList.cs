using System.Collections.Generic;
using UnityEngine;
using Timers;

/// <summary>
/// Registers the timers set up in the inspector when the scene starts, so they begin running with
/// it.
/// </summary>
public class GUI_TimersList : MonoBehaviour
{
    public List<Timer> Timers = new List<Timer>();

    //Just add all the timers declared on the inspector to the list.
    protected virtual void Start()
    {
        TimersManager.AddTimers( this, Timers );   
    }
}
