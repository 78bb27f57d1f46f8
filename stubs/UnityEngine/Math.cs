// Unity engine stand-in: value types and math helpers (Vector2/3, Quaternion, Matrix4x4, Mathf, Color, Rect, Ray, RaycastHit, Random, LayerMask).
using System;
using System.Collections.Generic;

namespace UnityEngine {

/// <summary>
/// Unity's Vector2 also has zero, normalized and its own arithmetic operators, which this stub
/// lacks.
/// </summary>
public struct Vector2 {
    public float x;
    public float y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public float sqrMagnitude { get { return x * x + y * y; } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

    public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

    // Unsigned angle in degrees.
    public static float Angle(Vector2 from, Vector2 to) {
        float d = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
        if (d < 1e-15f) return 0f;
        return (float)Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1f, 1f)) * Mathf.Rad2Deg;
    }

    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

    public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
}

public struct Vector3 {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) { this.x = x; this.y = y; this.z = 0f; }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
    public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
    public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
    public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }

    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
    public Vector3 normalized { get { return Normalize(this); } }

    public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
    public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }
    public void Normalize() { this = Normalize(this); }

    public static Vector3 Normalize(Vector3 v) {
        float m = v.magnitude;
        return m > 1e-5f ? v / m : zero;
    }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static float Magnitude(Vector3 v) { return v.magnitude; }
    public static float SqrMagnitude(Vector3 v) { return v.sqrMagnitude; }
    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
    public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
    public static Vector3 Cross(Vector3 a, Vector3 b) {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
        t = Mathf.Clamp01(t);
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    // Spherical interpolation: the direction turns by angle, the length goes linearly.
    public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
        t = Mathf.Clamp01(t);
        float ma = a.magnitude, mb = b.magnitude;
        if (ma < 1e-6f || mb < 1e-6f) return Lerp(a, b, t);
        Vector3 da = a / ma, db = b / mb;
        float len = ma + (mb - ma) * t;
        float cos = Mathf.Clamp(Dot(da, db), -1f, 1f);
        if (cos > 0.9999f) return Lerp(da, db, t).normalized * len;
        float theta = (float)Math.Acos(cos);
        if (cos < -0.9999f) {
            // Opposite directions: turn about any axis perpendicular to a.
            Vector3 axis = Cross(da, Math.Abs(da.x) < 0.9f ? right : up).normalized;
            return Quaternion.AngleAxis(theta * t * Mathf.Rad2Deg, axis) * da * len;
        }
        float s = (float)Math.Sin(theta);
        Vector3 dir = da * ((float)Math.Sin((1f - t) * theta) / s) + db * ((float)Math.Sin(t * theta) / s);
        return dir.normalized * len;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

    public override bool Equals(object o) {
        if (!(o is Vector3)) return false;
        Vector3 v = (Vector3)o;
        return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
    }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
    public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
        // v' = v + 2w(q x v) + 2 q x (q x v)
        float tx = 2f * (q.y * v.z - q.z * v.y);
        float ty = 2f * (q.z * v.x - q.x * v.z);
        float tz = 2f * (q.x * v.y - q.y * v.x);
        return new Vector3(
            v.x + q.w * tx + (q.y * tz - q.z * ty),
            v.y + q.w * ty + (q.z * tx - q.x * tz),
            v.z + q.w * tz + (q.x * ty - q.y * tx));
    }

    public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
    public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
    public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
        Vector3 n = axis.normalized;
        if (n.sqrMagnitude < 1e-12f) return identity;
        float h = angle * Mathf.Deg2Rad * 0.5f;
        float s = (float)Math.Sin(h);
        return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
    }

    // Unity's order: rotate about Z, then X, then Y (all in degrees).
    public static Quaternion Euler(float x, float y, float z) {
        return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }
    public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

    public Vector3 eulerAngles {
        get {
            float xx = x * x, yy = y * y, zz = z * z;
            float m12 = 2f * (y * z - w * x);
            float sx = Mathf.Clamp(-m12, -1f, 1f);
            float ax, ay, az;
            if (Math.Abs(sx) < 0.99999f) {
                ax = (float)Math.Asin(sx);
                ay = (float)Math.Atan2(2f * (x * z + w * y), 1f - 2f * (xx + yy));
                az = (float)Math.Atan2(2f * (x * y + w * z), 1f - 2f * (xx + zz));
            } else {
                // Looking straight up or down: put all the turn into Y.
                ax = (float)Math.PI * 0.5f * Math.Sign(sx);
                ay = (float)Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (yy + zz));
                az = 0f;
            }
            return new Vector3(Wrap360(ax * Mathf.Rad2Deg), Wrap360(ay * Mathf.Rad2Deg), Wrap360(az * Mathf.Rad2Deg));
        }
        set { this = Euler(value); }
    }

    static float Wrap360(float a) {
        a = a % 360f;
        if (a < 0f) a += 360f;
        if (a >= 360f) a -= 360f;
        return a;
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    public static Quaternion Normalize(Quaternion q) {
        float m = (float)Math.Sqrt(Dot(q, q));
        if (m < 1e-6f) return identity;
        return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }

    // Component-wise blend along the shorter way, normalized.
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
        t = Mathf.Clamp01(t);
        if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
    }

    public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
        Vector3 f = forward.normalized;
        // A zero forward gives identity silently, whereas Unity also logs a message that the look
        // rotation viewing vector is zero.
        if (f.sqrMagnitude < 1e-10f) return identity;
        Vector3 r = Vector3.Cross(upwards, f);
        if (r.sqrMagnitude < 1e-10f) {
            // Forward along the up vector: keep the right axis as close to world right as possible.
            r = Vector3.right - f * Vector3.Dot(Vector3.right, f);
            if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Vector3.forward, f);
        }
        r.Normalize();
        Vector3 u = Vector3.Cross(f, r);
        return FromAxes(r, u, f);
    }

    // Rotation whose matrix has the columns r, u, f.
    internal static Quaternion FromAxes(Vector3 r, Vector3 u, Vector3 f) {
        float m00 = r.x, m01 = u.x, m02 = f.x;
        float m10 = r.y, m11 = u.y, m12 = f.y;
        float m20 = r.z, m21 = u.z, m22 = f.z;
        float tr = m00 + m11 + m22;
        Quaternion q;
        if (tr > 0f) {
            float s = (float)Math.Sqrt(tr + 1f) * 2f;
            q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
        } else if (m00 > m11 && m00 > m22) {
            float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
            q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
        } else if (m11 > m22) {
            float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
            q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
        } else {
            float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
            q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
        }
        return Normalize(q);
    }

    public override bool Equals(object o) {
        if (!(o is Quaternion)) return false;
        Quaternion q = (Quaternion)o;
        return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
    }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
    public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
}

/// <summary>
/// Only TRS, transpose and MultiplyVector are here; Unity's Matrix4x4 also has an indexer,
/// MultiplyPoint, inverse, identity and more.
/// </summary>
public struct Matrix4x4 {
    public float m00, m01, m02, m03;
    public float m10, m11, m12, m13;
    public float m20, m21, m22, m23;
    public float m30, m31, m32, m33;

    // Translation * Rotation * Scale.
    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
        Vector3 r = q * Vector3.right, u = q * Vector3.up, f = q * Vector3.forward;
        Matrix4x4 m = new Matrix4x4();
        m.m00 = r.x * s.x; m.m01 = u.x * s.y; m.m02 = f.x * s.z; m.m03 = pos.x;
        m.m10 = r.y * s.x; m.m11 = u.y * s.y; m.m12 = f.y * s.z; m.m13 = pos.y;
        m.m20 = r.z * s.x; m.m21 = u.z * s.y; m.m22 = f.z * s.z; m.m23 = pos.z;
        m.m33 = 1f;
        return m;
    }

    public Matrix4x4 transpose {
        get {
            Matrix4x4 t = new Matrix4x4();
            t.m00 = m00; t.m01 = m10; t.m02 = m20; t.m03 = m30;
            t.m10 = m01; t.m11 = m11; t.m12 = m21; t.m13 = m31;
            t.m20 = m02; t.m21 = m12; t.m22 = m22; t.m23 = m32;
            t.m30 = m03; t.m31 = m13; t.m32 = m23; t.m33 = m33;
            return t;
        }
    }

    // Direction only: the 3x3 part, no translation.
    public Vector3 MultiplyVector(Vector3 v) {
        return new Vector3(
            m00 * v.x + m01 * v.y + m02 * v.z,
            m10 * v.x + m11 * v.y + m12 * v.z,
            m20 * v.x + m21 * v.y + m22 * v.z);
    }
}

public struct Mathf {
    public const float PI = (float)Math.PI;
    public const float Deg2Rad = (float)(Math.PI / 180.0);
    public const float Rad2Deg = (float)(180.0 / Math.PI);
    public const float Epsilon = float.Epsilon;

    public static float Abs(float f) { return Math.Abs(f); }
    public static float Atan(float f) { return (float)Math.Atan(f); }
    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    /// <summary>
    /// Only the int overload exists; Unity's Mathf also has float and params overloads of Min.
    /// </summary>
    public static int Min(int a, int b) { return a < b ? a : b; }
    public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    public static int RoundToInt(float f) { return (int)Math.Round(f); }

    public static float Clamp(float value, float min, float max) {
        if (value < min) value = min; else if (value > max) value = max;
        return value;
    }
    public static int Clamp(int value, int min, int max) {
        if (value < min) value = min; else if (value > max) value = max;
        return value;
    }
    public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

    // Blends along the shorter way round a 360 degree circle.
    public static float LerpAngle(float a, float b, float t) {
        float d = (b - a) - (float)Math.Floor((b - a) / 360f) * 360f;
        if (d > 180f) d -= 360f;
        return a + d * Clamp01(t);
    }
}

public struct Color {
    public float r;
    public float g;
    public float b;
    public float a;

    /// <summary>
    /// Only the four-argument constructor exists; Unity's Color also has one taking r, g and b with
    /// alpha set to 1.
    /// </summary>
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
    public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
    public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
    public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
    public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }

    public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
}

public struct Rect {
    public float x;
    public float y;
    public float width;
    public float height;

    /// <summary>
    /// Only the position-and-size constructor exists; Unity's Rect can also be built from x, y,
    /// width and height.
    /// </summary>
    public Rect(Vector2 position, Vector2 size) { x = position.x; y = position.y; width = size.x; height = size.y; }
}

public struct Ray {
    Vector3 m_Origin;
    Vector3 m_Direction;

    public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

    public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
    public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
}

// Filled in by the Physics stand-in.
public struct RaycastHit {
    /// <summary>
    /// Only point is carried; Unity's RaycastHit also reports normal, distance, collider and more.
    /// </summary>
    public Vector3 point { get; set; }
}

public sealed class Random {
    /// <summary>
    /// Numbers come from System.Random, so the sequence differs from Unity's own generator even
    /// when both start from the same seed.
    /// </summary>
    static System.Random s_Rnd = new System.Random();

    // a host reset starts the same sequence again, so a test runs the same way each time
    internal static void Reset() { s_Rnd = new System.Random(1); }

    // [0, 1], both ends included.
    public static float value { get { return (float)(s_Rnd.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)); } }

    // min included, max included.
    public static float Range(float min, float max) { return min + (max - min) * value; }

    // min included, max excluded.
    public static int Range(int min, int max) {
        if (min == max) return min;
        if (min < max) return min + s_Rnd.Next(max - min);
        return min - s_Rnd.Next(min - max);
    }

    public static float RandomRange(float min, float max) { return Range(min, max); }
}

/// <summary>
/// Only NameToLayer is here; Unity's LayerMask also holds a value and converts to and from int.
/// </summary>
public struct LayerMask {
    static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int> {
        { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
    };
    static int s_Next = 8;

    // Built-in layers keep Unity's numbers; any other name gets the next free user layer (8..31) on first ask.
    public static int NameToLayer(string layerName) {
        lock (s_Layers) {
            int n;
            if (s_Layers.TryGetValue(layerName, out n)) return n;
            // Once all 24 user layers are handed out, a new name gives -1. Unity instead gives -1
            // for any name not set up as a layer in the project and never hands out a layer on
            // request.
            if (s_Next > 31) return -1;
            s_Layers[layerName] = s_Next;
            return s_Next++;
        }
    }
}

}
