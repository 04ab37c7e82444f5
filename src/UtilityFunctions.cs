/// <summary>
/// Small helpers shared by the gameplay scripts.
/// </summary>
public class UtilityFunctions {

	/// <summary>
	/// Maps value from the range oldMin..oldMax onto newMin..newMax, without clamping. For example
	/// scale(0.1f, 1f, 0.6f, 1f, 0.55f) gives 0.8.
	/// </summary>
	public static float scale (float oldMin, float oldMax, float newMin, float newMax, float value) {
		return newMin + (value - oldMin) * (newMax - newMin) / (oldMax - oldMin);
	}
}
