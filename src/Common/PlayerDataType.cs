/*
 * A Flags enum for player data kinds in which only Invalid, with value zero, is defined.
 */
using System;

namespace com.bribevex.Common
{
    [Flags]
    public enum PlayerDataType
    {
        Invalid = 0,
    }
}
