// Stand-in for the Unity engine's maths (UnityEngine), not the game's code: left-handed, Y up, Z forward,
// Euler angles in degrees applied Z, then X, then Y.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0f, 0f, 1f); }
        }

        public static Vector3 right
        {
            get { return new Vector3(1f, 0f, 0f); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(Dot(this, this)); }
        }

        public Vector3 normalized
        {
            // Only an exact zero gives zero here, whereas Unity returns zero for any magnitude
            // below 1e-5.
            get { return magnitude > 0f ? this / magnitude : zero; }
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        }

        public static Vector3 operator -(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        }

        public static Vector3 operator -(Vector3 _a)
        {
            return new Vector3(-_a.x, -_a.y, -_a.z);
        }

        public static Vector3 operator *(Vector3 _a, float _f)
        {
            return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f);
        }

        public static Vector3 operator *(float _f, Vector3 _a)
        {
            return _a * _f;
        }

        public static Vector3 operator /(Vector3 _a, float _f)
        {
            return _a * (1f / _f);
        }

        public static float Dot(Vector3 _a, Vector3 _b)
        {
            return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z;
        }

        internal static Vector3 Cross(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
        }

        public static float Distance(Vector3 _a, Vector3 _b)
        {
            return (_a - _b).magnitude;
        }

        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
        {
            return _a + (_b - _a) * Mathf.Clamp01(_t);
        }

        public static Vector3 Reflect(Vector3 _direction, Vector3 _normal)
        {
            return _direction - 2f * Dot(_direction, _normal) * _normal;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float _x, float _y, float _z, float _w)
        {
            x = _x;
            y = _y;
            z = _z;
            w = _w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        public static Quaternion Euler(float _x, float _y, float _z)
        {
            return AngleAxis(_y, Vector3.up) * AngleAxis(_x, Vector3.right) * AngleAxis(_z, Vector3.forward);
        }

        // The angles that Euler turns back into this rotation, each in [0, 360).
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward;
                Vector3 r = this * Vector3.right;
                Vector3 u = this * Vector3.up;
                return new Vector3(Degrees(Math.Asin(Mathf.Clamp(-f.y, -1f, 1f))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(r.y, u.y)));
            }
        }

        internal static Quaternion Inverse(Quaternion _q)
        {
            return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w);
        }

        private static Quaternion AngleAxis(float _degrees, Vector3 _axis)
        {
            double half = _degrees * Math.PI / 360.0;
            Vector3 v = _axis * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        private static float Degrees(double _radians)
        {
            return ((float)(_radians * 180.0 / Math.PI) + 360f) % 360f;
        }

        public static Quaternion operator *(Quaternion _a, Quaternion _b)
        {
            return new Quaternion(
                _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
                _a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
                _a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
                _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
        }

        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            Vector3 u = new Vector3(_q.x, _q.y, _q.z);
            Vector3 t = 2f * Vector3.Cross(u, _v);
            return _v + _q.w * t + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float _f)
        {
            return Math.Abs(_f);
        }

        public static float Clamp(float _value, float _min, float _max)
        {
            return Math.Max(_min, Math.Min(_max, _value));
        }

        public static float Clamp01(float _value)
        {
            return Clamp(_value, 0f, 1f);
        }

        public static float Lerp(float _a, float _b, float _t)
        {
            return _a + (_b - _a) * Clamp01(_t);
        }

        // Hermite ease between the two, flat at both ends.
        public static float SmoothStep(float _from, float _to, float _t)
        {
            _t = Clamp01(_t);
            return Lerp(_from, _to, _t * _t * (3f - 2f * _t));
        }

        // The shortest turn from one angle to the other, in [-180, 180).
        public static float DeltaAngle(float _current, float _target)
        {
            // At a difference of exactly 180 this gives -180, since (180 % 360 + 540) % 360 - 180
            // = -180, whereas Unity gives 180.
            return ((_target - _current) % 360f + 540f) % 360f - 180f;
        }

        // A critically damped spring towards the target, reaching it in about _smoothTime.
        public static float SmoothDamp(float _current, float _target, ref float _velocity, float _smoothTime)
        {
            // Unity floors _smoothTime at 0.0001, takes maxSpeed and deltaTime, and stops the
            // result from passing the target. This stub does none of these, so a zero _smoothTime
            // divides by zero and the value may overshoot.
            float omega = 2f / _smoothTime;
            float x = omega * Time.deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = _current - _target;
            float temp = (_velocity + omega * change) * Time.deltaTime;
            _velocity = (_velocity - omega * temp) * decay;
            return _target + (change + temp) * decay;
        }

        public static float SmoothDampAngle(float _current, float _target, ref float _velocity, float _smoothTime)
        {
            return SmoothDamp(_current, _current + DeltaAngle(_current, _target), ref _velocity, _smoothTime);
        }
    }

    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        public static float Range(float _min, float _max)
        {
            // The result stays below _max because NextDouble is under 1, whereas Unity's float
            // Range can return _max.
            return _min + (float)s_random.NextDouble() * (_max - _min);
        }

        // The top is excluded.
        public static int Range(int _min, int _max)
        {
            return s_random.Next(_min, _max);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _r, float _g, float _b, float _a = 1f)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        public static Color red
        {
            get { return new Color(1f, 0f, 0f); }
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color _color, float _time)
        {
            color = _color;
            time = _time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(new Color(1f, 1f, 1f), 0f) };

        // The colour at _time, blended between the keys around it.
        public Color Evaluate(float _time)
        {
            GradientColorKey previous = colorKeys[0];
            foreach (GradientColorKey key in colorKeys)
            {
                if (key.time >= _time)
                {
                    float t = key.time > previous.time ? (_time - previous.time) / (key.time - previous.time) : 1f;
                    // Alpha blends from the colour keys' a here, whereas Unity's Gradient takes
                    // alpha from separate alpha keys.
                    Color a = previous.color;
                    Color b = key.color;
                    return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
                }
                previous = key;
            }
            return previous.color;
        }
    }
}
