// The game's option delegate: called with a select entry's chosen value (FlexiComUI, FlexiComSelect).
public delegate void OptionIntDelegate(int p_stat);
