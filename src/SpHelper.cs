/// <summary>
/// Divides floats, returning zero when the divisor is exactly zero.
/// </summary>
public static class SpHelper {
	public static float Divide(float a, float b) {
        if(b != 0f) {
            return a / b;
        }
        return 0f;
    }
}
