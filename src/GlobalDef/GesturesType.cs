/*
 * Gesture shapes numbered 1 to 9, with Gestures_NO last at 9.
 */
namespace GlobalDef
{
	public enum GesturesType
	{
		Gestures_N = 1,
		Gestures_A,
		Gestures_O,
		Gestures_V,
		Gestures_S,
		Gestures_Z,
		Gestures_L,
		Gestures_X,
		Gestures_NO,
	}
	
}
