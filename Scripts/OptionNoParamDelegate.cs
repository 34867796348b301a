// The game's option delegate: called when a button entry is pushed (FlexiComUI, FlexiComButton).
public delegate void OptionNoParamDelegate();
