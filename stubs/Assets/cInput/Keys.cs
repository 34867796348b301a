// Stand-in of the Asset Store package cInput: Keys (the names of keys, as cInput.SetKey takes them). Not the package.
public static class Keys
{
	public const string Space = "Space";

	public const string Joy1Axis1Negative = "Joy1 Axis 1-";
	public const string Joy1Axis1Positive = "Joy1 Axis 1+";
	public const string Joy1Axis2Negative = "Joy1 Axis 2-";
	public const string Joy1Axis2Positive = "Joy1 Axis 2+";
	public const string Joy1Axis3Negative = "Joy1 Axis 3-";
	public const string Joy1Axis3Positive = "Joy1 Axis 3+";
	public const string Joy1Axis4Negative = "Joy1 Axis 4-";
	public const string Joy1Axis4Positive = "Joy1 Axis 4+";
	public const string Joy1Axis5Negative = "Joy1 Axis 5-";
	public const string Joy1Axis5Positive = "Joy1 Axis 5+";
	public const string Joy1Axis6Negative = "Joy1 Axis 6-";
	public const string Joy1Axis6Positive = "Joy1 Axis 6+";
	public const string Joy1Axis7Positive = "Joy1 Axis 7+";
	public const string Joy1Axis8Positive = "Joy1 Axis 8+";

	public const string Joystick1Button0 = "Joystick1Button0";
	public const string Joystick1Button1 = "Joystick1Button1";
	public const string Joystick1Button2 = "Joystick1Button2";
	public const string Joystick1Button3 = "Joystick1Button3";
	public const string Joystick1Button4 = "Joystick1Button4";
	public const string Joystick1Button5 = "Joystick1Button5";
	public const string Joystick1Button6 = "Joystick1Button6";
	public const string Joystick1Button7 = "Joystick1Button7";
	public const string Joystick1Button8 = "Joystick1Button8";
	public const string Joystick1Button9 = "Joystick1Button9";
	public const string Joystick1Button10 = "Joystick1Button10";
	public const string Joystick1Button11 = "Joystick1Button11";
	public const string Joystick1Button12 = "Joystick1Button12";
	public const string Joystick1Button13 = "Joystick1Button13";
	public const string Joystick1Button14 = "Joystick1Button14";
	public const string Joystick1Button15 = "Joystick1Button15";
}
