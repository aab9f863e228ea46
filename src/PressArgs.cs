using System;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Carries the direction of a press.
/// </summary>
public class PressArgs : EventArgs
{
    public PressDir dir;

    public PressArgs(PressDir dir)
    {
        this.dir = dir;
    }
}
