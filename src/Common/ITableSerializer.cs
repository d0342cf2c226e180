/*
 * Reads table fields by line index into ref variables. There are overloads for numbers, bools,
 * strings, arrays, Unity vectors and colors, and generic values and arrays that take a default
 * enum value. Each Parse returns an ITableSerializer, so field reads can be chained one after
 * another. SkipField passes over a field without reading it into a variable.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public interface ITableSerializer
    {
        ITableSerializer Parse(int lineIndex, ref int value);
        ITableSerializer Parse(int lineIndex, ref uint value);
        ITableSerializer Parse(int lineIndex, ref bool value);
        ITableSerializer Parse(int lineIndex, ref long value);
        ITableSerializer Parse(int lineIndex, ref ulong value);
        ITableSerializer Parse(int lineIndex, ref float value);
        ITableSerializer Parse(int lineIndex, ref string value);
        ITableSerializer Parse(int lineIndex, ref string[] value);
        ITableSerializer Parse(int lineIndex, ref int[] value);
        ITableSerializer Parse(int lineIndex, ref float[] value);
        ITableSerializer Parse(int lineIndex, ref Vector2 value);
        ITableSerializer Parse(int lineIndex, ref Vector3 value);
        ITableSerializer Parse(int lineIndex, ref Vector4 value);
        ITableSerializer Parse(int lineIndex, ref Color value);
        ITableSerializer Parse<T>(int lineIndex,ref T value,T defualtEnumValue);
        ITableSerializer Parse<T>(int lineIndex, ref T[] value, T defualtEnumValue);
        void SkipField(int lineIndex);
    }
}
