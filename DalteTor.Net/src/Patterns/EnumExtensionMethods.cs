/*
 * Reports whether every bit of flag is set in val by converting both to 64-bit unsigned values; a
 * zero flag always yields true.
 */
using System;

namespace DalteTor.Net.Patterns
{
    public static class EnumExtensionMethods
    {
        public static bool HasFlag<T>(this T val, T flag) where T : struct
        {
            var val_ = Convert.ToUInt64(val);
            var flag_ = Convert.ToUInt64(flag);
            return ((val_ & flag_) == flag_);
        }
    }
}
