// The game's option delegate: gives the label shown for a select entry's value (FlexiComUI, FlexiComSelect).
public delegate string KbnNameDelegate(int p_kbn);
