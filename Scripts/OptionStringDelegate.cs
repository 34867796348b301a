// The game's option delegate: called with a text entry's new text (FlexiComUI, FlexiComTextInput).
public delegate void OptionStringDelegate(string p_stat);
