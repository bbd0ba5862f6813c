public partial class Accessors
{
    private sealed partial class Int32Value : Accessors.BoxBase
    {
        /// <summary>
        /// Converts the stored int to the given type and boxes the result. With asUnsigned
        /// the 32 bits are first read as a uint, so -1 becomes 4294967295. Checked casts throw
        /// OverflowException when the value does not fit, and target types not handled here throw
        /// ArgumentException.
        /// </summary>
        public override object ConvertTo(System.Type type, bool asUnsigned)
        {
            // IntPtr and UIntPtr must be tested before the switch, because Type.GetTypeCode
            // reports TypeCode.Object for both, and they would otherwise reach the
            // ArgumentException at the end.
            if (type == typeof(System.IntPtr)) {
                if (System.IntPtr.Size == 4) {
                    // The checked context also covers the inner uint cast, so on a 4-byte platform
                    // asUnsigned makes any negative value throw OverflowException there; without
                    // asUnsigned the int passes through unchanged.
                    int value32 = asUnsigned ? checked((int)(uint)this.intValue) : this.intValue;
                    return new System.IntPtr(value32);
                }
                // On an 8-byte platform asUnsigned zero-extends instead, so -1 becomes 4294967295,
                // while the plain branch sign-extends it to -1.
                long value64 = asUnsigned ? (long)(uint)this.intValue : this.intValue;
                return new System.IntPtr(value64);
            }
            if (type == typeof(System.UIntPtr)) {
                // Only the checked branch can throw. With asUnsigned, -1 becomes 4294967295, which
                // fits a UIntPtr on either pointer size; without it, any negative value throws.
                uint pointerValue = asUnsigned ? (uint)this.intValue : checked((uint)this.intValue);
                return new System.UIntPtr(pointerValue);
            }
            switch (System.Type.GetTypeCode(type)) {
                case System.TypeCode.SByte:
                    // In these checked expressions the inner uint cast is checked too, so
                    // asUnsigned makes every negative value throw rather than being reinterpreted.
                    // For example, -1 to SByte gives -1 normally but throws with asUnsigned, and
                    // 200 throws either way.
                    return asUnsigned ? checked((sbyte)(uint)this.intValue) : checked((sbyte)this.intValue);
                case System.TypeCode.Byte:
                    return asUnsigned ? checked((byte)(uint)this.intValue) : checked((byte)this.intValue);
                case System.TypeCode.Int16:
                    return asUnsigned ? checked((short)(uint)this.intValue) : checked((short)this.intValue);
                case System.TypeCode.UInt16:
                    return asUnsigned ? checked((ushort)(uint)this.intValue) : checked((ushort)this.intValue);
                case System.TypeCode.Int32:
                    // With asUnsigned, only values from 0 to int.MaxValue pass; negatives throw at
                    // the uint cast.
                    return asUnsigned ? checked((int)(uint)this.intValue) : this.intValue;
                case System.TypeCode.UInt32:
                    return asUnsigned ? (uint)this.intValue : checked((uint)this.intValue);
                case System.TypeCode.Int64:
                    // Neither branch is checked, so an Int64 target never throws; asUnsigned
                    // zero-extends, turning -1 into 4294967295.
                    return asUnsigned ? (long)(uint)this.intValue : (long)this.intValue;
                case System.TypeCode.UInt64:
                    // The asUnsigned branch is unchecked and yields at most 4294967295, so -1
                    // becomes 4294967295, not 18446744073709551615; the other branch throws for
                    // any negative value.
                    return asUnsigned ? (ulong)(uint)this.intValue : checked((ulong)this.intValue);
                case System.TypeCode.Double:
                    // Every int and uint is exactly representable as a double, so this case never
                    // loses precision. Single, Boolean, Char, Decimal and other codes not listed
                    // fall through to the ArgumentException.
                    return asUnsigned ? (double)(uint)this.intValue : (double)this.intValue;
            }
            throw new System.ArgumentException();
        }
    }

    /// <summary>
    /// Boxes a long. The As* accessors use plain casts, which in the default unchecked context keep
    /// only the low bits, while ConvertTo uses checked casts that throw OverflowException instead.
    /// Copy returns a new box with its own field, so SetObject on one box does not change the
    /// other.
    /// </summary>
    private sealed class Int64Value : Accessors.BoxBase
    {
        private long longValue;

        public Int64Value(long value)
        {
            this.longValue = value;
        }

        public override System.Type GetValueType()
        {
            return typeof(long);
        }

        public override System.TypeCode GetTypeCode()
        {
            return System.TypeCode.Int64;
        }

        /// <summary>
        /// Reinterprets the 64 bits rather than converting the value, so -1 becomes
        /// 18446744073709551615 in the UInt64Value.
        /// </summary>
        public override Accessors.Operand ToUnsigned()
        {
            return new Accessors.UInt64Value((ulong)this.longValue);
        }

        public override Accessors.Operand Copy()
        {
            return new Accessors.Int64Value(this.longValue);
        }

        public override object GetObject()
        {
            return this.longValue;
        }

        public override void SetObject(object value)
        {
            // Convert.ToInt64 rounds floating-point input to the nearest integer with ties to
            // even, so 2.5 stores 2 and 3.5 stores 4; values outside the long range throw
            // OverflowException.
            this.longValue = System.Convert.ToInt64(value);
        }

        public override bool AsBoolean()
        {
            return this.longValue != 0L;
        }

        public override char AsChar()
        {
            // Keeps the low 16 bits, so 65601 yields 'A' (65601 is 65536 plus 65).
            return (char)this.longValue;
        }

        public override byte AsByte()
        {
            // Keeps the low 8 bits, so 300 yields 44 and -1 yields 255.
            return (byte)this.longValue;
        }

        public override sbyte AsSByte()
        {
            return (sbyte)this.longValue;
        }

        public override short AsInt16()
        {
            return (short)this.longValue;
        }

        public override int AsInt32()
        {
            return (int)this.longValue;
        }

        public override long AsInt64()
        {
            return this.longValue;
        }

        public override ushort AsUInt16()
        {
            return (ushort)this.longValue;
        }

        public override uint AsUInt32()
        {
            return (uint)this.longValue;
        }

        public override ulong AsUInt64()
        {
            return (ulong)this.longValue;
        }

        public override float AsSingle()
        {
            // Longs above 2^24 in magnitude may be rounded to the nearest float, so distinct
            // values can map to the same result.
            return (float)this.longValue;
        }

        public override double AsDouble()
        {
            return (double)this.longValue;
        }

        public override System.IntPtr AsIntPtr()
        {
            long value;
            // On a 4-byte platform the value is first cut to its low 32 bits and sign-extended.
            // This is needed because the IntPtr constructor throws OverflowException there for
            // longs outside the int range. For example, 4294967297 becomes 1.
            if (System.IntPtr.Size != 4) {
                value = this.longValue;
            } else {
                value = (int)this.longValue;
            }
            return new System.IntPtr(value);
        }

        public override System.UIntPtr AsUIntPtr()
        {
            // Both arms widen to long before the ulong cast. On a 4-byte platform -1 gives
            // 4294967295; on an 8-byte one it gives 18446744073709551615.
            return new System.UIntPtr((ulong)((System.UIntPtr.Size == 4) ? ((uint)this.longValue) : this.longValue));
        }

        public override object ConvertTo(System.Type type, bool asUnsigned)
        {
            // Unlike AsIntPtr, there is no truncation here: on a 4-byte platform the IntPtr
            // constructor itself throws OverflowException for values outside the int range. The
            // checked inner ulong cast makes asUnsigned throw for any negative value.
            if (type == typeof(System.IntPtr)) {
                long value = asUnsigned ? checked((long)(ulong)this.longValue) : this.longValue;
                return new System.IntPtr(value);
            }
            if (type == typeof(System.UIntPtr)) {
                // On a 4-byte platform the UIntPtr constructor throws OverflowException for values
                // above uint.MaxValue. With asUnsigned, the unchecked cast first turns -1 into
                // 18446744073709551615.
                ulong pointerValue = asUnsigned ? (ulong)this.longValue : checked((ulong)this.longValue);
                return new System.UIntPtr(pointerValue);
            }
            switch (System.Type.GetTypeCode(type)) {
                case System.TypeCode.SByte:
                    // As in Int32Value, the inner ulong cast sits inside checked, so with
                    // asUnsigned a negative value throws at that cast instead of wrapping.
                    // Non-negative values must still fit the target.
                    return asUnsigned ? checked((sbyte)(ulong)this.longValue) : checked((sbyte)this.longValue);
                case System.TypeCode.Byte:
                    return asUnsigned ? checked((byte)(ulong)this.longValue) : checked((byte)this.longValue);
                case System.TypeCode.Int16:
                    return asUnsigned ? checked((short)(ulong)this.longValue) : checked((short)this.longValue);
                case System.TypeCode.UInt16:
                    // This branch goes through uint rather than ulong. Because both casts are
                    // checked, the accepted range is the same as the other branch: 0 to 65535
                    // pass, and anything else throws.
                    return asUnsigned ? checked((ushort)(uint)this.longValue) : checked((ushort)this.longValue);
                case System.TypeCode.Int32:
                    return asUnsigned ? checked((int)(ulong)this.longValue) : checked((int)this.longValue);
                case System.TypeCode.UInt32:
                    return asUnsigned ? checked((uint)(ulong)this.longValue) : checked((uint)this.longValue);
                case System.TypeCode.Int64:
                    return asUnsigned ? checked((long)(ulong)this.longValue) : this.longValue;
                case System.TypeCode.UInt64:
                    // This is the only unchecked asUnsigned branch in this switch besides Double:
                    // -1 becomes 18446744073709551615 instead of throwing.
                    return asUnsigned ? (ulong)this.longValue : checked((ulong)this.longValue);
                case System.TypeCode.Double:
                    // Longs beyond 2^53 in magnitude are rounded to the nearest double; with
                    // asUnsigned, -1 becomes about 1.8446744073709552E19.
                    return asUnsigned ? (double)(ulong)this.longValue : (double)this.longValue;
            }
            throw new System.ArgumentException();
        }
    }

    private sealed partial class SingleValue : Accessors.BoxBase
    {
        /// <summary>
        /// Holds the boxed float. The As* accessors truncate toward zero with unchecked casts,
        /// while ConvertTo truncates with checked casts.
        /// </summary>
        private float floatValue;

        public override System.Type GetValueType()
        {
            return typeof(float);
        }

        public override System.TypeCode GetTypeCode()
        {
            return System.TypeCode.Single;
        }

        public override Accessors.Operand Copy()
        {
            return new Accessors.SingleValue(this.floatValue);
        }

        public override object GetObject()
        {
            return this.floatValue;
        }

        public override void SetObject(object value)
        {
            // Convert.ToSingle rounds doubles to the nearest float and stores 0 for a null object.
            // Objects that do not implement IConvertible throw InvalidCastException.
            this.floatValue = System.Convert.ToSingle(value);
        }

        public override bool AsBoolean()
        {
            // Any nonzero value, including NaN, gives true; both 0.0 and -0.0 give false.
            return System.Convert.ToBoolean(this.floatValue);
        }

        public override sbyte AsSByte()
        {
            // Float-to-integer casts truncate toward zero, so 2.9 gives 2 and -2.9 gives -2. For
            // NaN or values outside the target range, the unchecked result is unspecified by the
            // language.
            return (sbyte)this.floatValue;
        }

        public override short AsInt16()
        {
            return (short)this.floatValue;
        }

        public override int AsInt32()
        {
            return (int)this.floatValue;
        }

        public override long AsInt64()
        {
            return (long)this.floatValue;
        }

        public override char AsChar()
        {
            // Goes through ushort, so 65.7 yields 'A'.
            return (char)(ushort)this.floatValue;
        }

        public override byte AsByte()
        {
            return (byte)this.floatValue;
        }

        public override ushort AsUInt16()
        {
            return (ushort)this.floatValue;
        }

        public override uint AsUInt32()
        {
            return (uint)this.floatValue;
        }

        public override ulong AsUInt64()
        {
            return (ulong)this.floatValue;
        }

        public override float AsSingle()
        {
            return this.floatValue;
        }

        public override double AsDouble()
        {
            // Widening float to double is exact, so no rounding happens here.
            return this.floatValue;
        }

        public override System.IntPtr AsIntPtr()
        {
            long value;
            // On a 4-byte platform the value is cast to int first, so the long passed to the
            // IntPtr constructor fits the 32-bit range it accepts.
            if (System.IntPtr.Size != 4) {
                value = (long)this.floatValue;
            } else {
                value = (int)this.floatValue;
            }
            return new System.IntPtr(value);
        }

        public override System.UIntPtr AsUIntPtr()
        {
            ulong value;
            // IntPtr.Size equals UIntPtr.Size. On 4-byte platforms it selects uint, so the
            // constructor never sees a value above uint.MaxValue.
            if (System.IntPtr.Size != 4) {
                value = (ulong)this.floatValue;
            } else {
                value = (uint)this.floatValue;
            }
            return new System.UIntPtr(value);
        }

        public override object ConvertTo(System.Type type, bool asUnsigned)
        {
            if (type == typeof(System.IntPtr)) {
                // Checked casts truncate toward zero and throw OverflowException for NaN,
                // infinities and out-of-range values; 3.7 gives 3. On a 4-byte platform the
                // pointer constructors also throw for results beyond 32 bits.
                return new System.IntPtr(checked((long)this.floatValue));
            }
            if (type == typeof(System.UIntPtr)) {
                return new System.UIntPtr(checked((ulong)this.floatValue));
            }
            switch (System.Type.GetTypeCode(type)) {
                case System.TypeCode.SByte:
                    // The inner uint cast is checked too. With asUnsigned, -1.0 throws, while
                    // without it the result is -1. A value of -0.5 truncates to 0 and passes
                    // either way.
                    return asUnsigned ? checked((sbyte)(uint)this.floatValue) : checked((sbyte)this.floatValue);
                case System.TypeCode.Byte:
                    // asUnsigned is ignored for unsigned, Int32 and Int64 targets. Negative input
                    // throws for unsigned targets in any case.
                    return checked((byte)this.floatValue);
                case System.TypeCode.Int16:
                    return asUnsigned ? checked((short)(uint)this.floatValue) : checked((short)this.floatValue);
                case System.TypeCode.UInt16:
                    return checked((ushort)this.floatValue);
                case System.TypeCode.Int32:
                    return checked((int)this.floatValue);
                case System.TypeCode.UInt32:
                    return checked((uint)this.floatValue);
                case System.TypeCode.Int64:
                    return checked((long)this.floatValue);
                case System.TypeCode.UInt64:
                    return checked((ulong)this.floatValue);
            }
            // Single and Double are not among the cases, so converting to either of them throws
            // ArgumentException as well.
            throw new System.ArgumentException();
        }
    }

    private sealed partial class DoubleValue : Accessors.BoxBase
    {
        /// <summary>
        /// Holds the boxed double. The accessors below follow the same truncation rules as
        /// SingleValue.
        /// </summary>
        private double doubleValue;

        public override System.Type GetValueType()
        {
            return typeof(double);
        }

        public override System.TypeCode GetTypeCode()
        {
            return System.TypeCode.Double;
        }

        public override Accessors.Operand Copy()
        {
            return new Accessors.DoubleValue(this.doubleValue);
        }

        public override object GetObject()
        {
            return this.doubleValue;
        }

        public override void SetObject(object value)
        {
            this.doubleValue = System.Convert.ToDouble(value);
        }

        public override bool AsBoolean()
        {
            // Nonzero values, including NaN, give true.
            return System.Convert.ToBoolean(this.doubleValue);
        }

        public override sbyte AsSByte()
        {
            return (sbyte)this.doubleValue;
        }

        public override short AsInt16()
        {
            return (short)this.doubleValue;
        }

        public override int AsInt32()
        {
            return (int)this.doubleValue;
        }

        public override long AsInt64()
        {
            return (long)this.doubleValue;
        }

        public override char AsChar()
        {
            // Goes through ushort, so 66.9 yields 'B'.
            return (char)(ushort)this.doubleValue;
        }

        public override byte AsByte()
        {
            return (byte)this.doubleValue;
        }

        public override ushort AsUInt16()
        {
            return (ushort)this.doubleValue;
        }

        public override uint AsUInt32()
        {
            return (uint)this.doubleValue;
        }

        public override ulong AsUInt64()
        {
            return (ulong)this.doubleValue;
        }

        public override float AsSingle()
        {
            // Rounds to the nearest float; doubles beyond the float range become positive or
            // negative infinity.
            return (float)this.doubleValue;
        }

        public override double AsDouble()
        {
            return this.doubleValue;
        }

        public override System.IntPtr AsIntPtr()
        {
            long value;
            // On a 4-byte platform the int cast keeps the constructor argument within the 32-bit
            // range. Out-of-range doubles give unspecified results in these unchecked casts.
            if (System.IntPtr.Size != 4) {
                value = (long)this.doubleValue;
            } else {
                value = (int)this.doubleValue;
            }
            return new System.IntPtr(value);
        }

        public override System.UIntPtr AsUIntPtr()
        {
            ulong value;
            // Same pattern for UIntPtr: on 4-byte platforms the uint cast keeps the argument at or
            // below uint.MaxValue, which the constructor accepts there.
            if (System.IntPtr.Size != 4) {
                value = (ulong)this.doubleValue;
            } else {
                value = (uint)this.doubleValue;
            }
            return new System.UIntPtr(value);
        }
    }
}
