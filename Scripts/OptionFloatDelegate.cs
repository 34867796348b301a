// The game's option delegate: called with a slider entry's new value (FlexiComUI, FlexiComSlider).
public delegate void OptionFloatDelegate(float p_stat);
