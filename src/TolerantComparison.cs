/*
 * Equality tests for floats and Unity vectors that accept any pair whose difference, or Euclidean
 * distance, is at or under a tolerance. The tolerance is either the shared accuracy value or a
 * delta passed per call.
 */
using UnityEngine;

public static class TolerantComparison {
    /// <summary>
    /// Shared by every overload without a delta, so changing it at runtime changes all of those
    /// comparisons at once.
    /// </summary>
    public static float accuracy = 0.001f;

    // Compare the two values within the accuracy threshold of each other.
    public static bool Equals(float a, float b) {
        // The bound is inclusive: 1.0 and 1.0008 differ by 0.0008, which is within 0.001, so this
        // returns true.
        return Mathf.Abs(a - b) <= accuracy;
    }

    // Compare the two values within the given delta of each other.
    public static bool Equals(float a, float b, float delta) {
        return Mathf.Abs(a - b) <= delta;
    }

    // Compare the two vectors within the accuracy threshold of each other.
    public static bool Equals(Vector2 a, Vector2 b) {
        // The tolerance applies to the whole distance, not to each axis: (0,0) and (0.0008,0.0008)
        // are about 0.00113 apart, so this returns false although each axis differs by less than
        // 0.001.
        return Vector2.Distance(a,b) <= accuracy;
    }

    // Compare the two vectors within the given delta of each other.
    public static bool Equals(Vector2 a, Vector2 b, float delta) {
        return Vector2.Distance(a, b) <= delta;
    }

    // Compare the two vectors within the accuracy threshold of each other.
    public static bool Equals(Vector3 a, Vector3 b) {
        return Vector3.Distance(a,b) <= accuracy;
    }

    // Compare the two vectors within the given delta of each other.
    public static bool Equals(Vector3 a, Vector3 b, float delta) {
        return Vector3.Distance(a, b) <= delta;
    }

    // Compare the two vectors within the accuracy threshold of each other.
    public static bool Equals(Vector4 a, Vector4 b) {
        return Vector4.Distance(a,b) <= accuracy;
    }

    // Compare the two vectors within the given delta of each other.
    public static bool Equals(Vector4 a, Vector4 b, float delta) {
        return Vector4.Distance(a, b) <= delta;
    }
}
