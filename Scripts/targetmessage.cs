using System;

using UnityEngine;

/// <summary>
/// Fields are deltas added to Target's counters. An enter of +1 needs a matching exit of -1 to
/// return to zero.
/// </summary>
[Serializable]
public class TargetMessage : ObjectMessage<TargetMessage>
{
    //
    // Fields
    //

    public int Scan;
    public int Selected;
    public int Stealth;

    //
    // Constructors
    //

    // Configures the change to state of indicators the target is registered with
    public TargetMessage(int p_scan, int p_selected, int p_Stealth)
    {
        Scan = p_scan;
        Selected = p_selected;
        Stealth = p_Stealth;
    }
}
