// The game's option delegate: called with an on/off entry's new state (FlexiComUI, FlexiComOnOff).
public delegate void OptionBoolDelegate(bool p_stat);
