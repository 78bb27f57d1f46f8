// Unity engine stand-in: small types (Touch, Debug, UnityException, enums, attributes).
using System;

namespace UnityEngine {

// Set by the host (Input.hostTouches).
public struct Touch {
    public Touch(Vector2 position) { this.position = position; }
    public Vector2 position { get; set; }
}

public sealed class Debug {
    /// <summary>
    /// Log writes to standard output here, and DrawLine, DrawRay and Break have empty bodies,
    /// unlike Unity, where they draw Scene view lines or pause the editor.
    /// </summary>
    public static void Log(object message) { Console.WriteLine(message); }
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    public static void Break() { }
}

public class UnityException : Exception {
    public UnityException() : base("A Unity Runtime error occurred!") { }
    public UnityException(string message) : base(message) { }
}

public enum KeyCode { Escape = 27 }

public enum ForceMode { Force = 0, Impulse = 1 }

public enum PrimitiveType { Cube = 3 }

public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

public enum DepthTextureMode { None = 0, Depth = 1 }

public sealed class SleepTimeout {
    public const int NeverSleep = -1;
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class RangeAttribute : Attribute {
    public readonly float min;
    public readonly float max;
    public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute {
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}

}
