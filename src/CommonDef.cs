/// <summary>
/// Holds an Android key code constant: the TV key, 170.
/// </summary>
public class CommonDef  {

	public enum AndroidKeyCode
	{
		AndroidKeyCode_TV = 170,
	}
}
