using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Accessors
{
    /// <summary>
    /// A typed value or location on the evaluation stack. The readers and conversions throw
    /// InvalidOperationException unless a derived class can give that form of its value.
    /// </summary>
    private abstract class Operand
    {
        public abstract Type GetValueType();

        public abstract Operand Copy();

        public abstract object GetObject();

        public abstract void SetObject(object value);

        /// <summary>
        /// Object by default, so Compare takes an operand that names no numeric code by identity.
        /// </summary>
        public virtual TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        public virtual Operand ToUnsigned()
        {
            throw new InvalidOperationException();
        }

        public virtual bool AsBoolean()
        {
            throw new InvalidOperationException();
        }

        public virtual sbyte AsSByte()
        {
            throw new InvalidOperationException();
        }

        public virtual byte AsByte()
        {
            throw new InvalidOperationException();
        }

        public virtual short AsInt16()
        {
            throw new InvalidOperationException();
        }

        public virtual ushort AsUInt16()
        {
            throw new InvalidOperationException();
        }

        public virtual int AsInt32()
        {
            throw new InvalidOperationException();
        }

        public virtual uint AsUInt32()
        {
            throw new InvalidOperationException();
        }

        public virtual long AsInt64()
        {
            throw new InvalidOperationException();
        }

        public virtual ulong AsUInt64()
        {
            throw new InvalidOperationException();
        }

        public virtual char AsChar()
        {
            throw new InvalidOperationException();
        }

        public virtual float AsSingle()
        {
            throw new InvalidOperationException();
        }

        public virtual double AsDouble()
        {
            throw new InvalidOperationException();
        }

        public virtual IntPtr AsIntPtr()
        {
            throw new InvalidOperationException();
        }

        public virtual UIntPtr AsUIntPtr()
        {
            throw new InvalidOperationException();
        }

        public virtual unsafe void* AsPointer()
        {
            throw new InvalidOperationException();
        }

        public virtual object ConvertTo(Type type, bool asUnsigned)
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// An operand that holds its value itself.
    /// </summary>
    private abstract class BoxBase : Operand
    {
    }

    /// <summary>
    /// An operand that reaches a value stored elsewhere: a field, an array element or memory.
    /// </summary>
    private abstract class AccessorBase : Operand
    {
    }

    /// <summary>
    /// Wraps a single int. The As* readers truncate or extend without checks, and ConvertTo is the
    /// checked path.
    /// </summary>
    private sealed partial class Int32Value
    {
        private int intValue;

        public Int32Value(int value)
        {
            this.intValue = value;
        }

        public override Type GetValueType()
        {
            return typeof(int);
        }

        public override TypeCode GetTypeCode()
        {
            return TypeCode.Int32;
        }

        public override Operand ToUnsigned()
        {
            // Reads the 32 bits as a uint, so -1 becomes 4294967295.
            return new UInt64Value((uint)this.intValue);
        }

        public override Operand Copy()
        {
            return new Int32Value(this.intValue);
        }

        public override object GetObject()
        {
            return this.intValue;
        }

        public override void SetObject(object value)
        {
            this.intValue = Convert.ToInt32(value);
        }

        public override sbyte AsSByte()
        {
            return (sbyte)this.intValue;
        }

        public override byte AsByte()
        {
            return (byte)this.intValue;
        }

        public override short AsInt16()
        {
            return (short)this.intValue;
        }

        public override ushort AsUInt16()
        {
            return (ushort)this.intValue;
        }

        public override int AsInt32()
        {
            return this.intValue;
        }

        public override uint AsUInt32()
        {
            return (uint)this.intValue;
        }

        public override long AsInt64()
        {
            return this.intValue;
        }

        public override ulong AsUInt64()
        {
            // Zero-extends, so -1 gives 4294967295.
            return (uint)this.intValue;
        }

        public override float AsSingle()
        {
            return this.intValue;
        }

        public override double AsDouble()
        {
            return this.intValue;
        }

        public override IntPtr AsIntPtr()
        {
            return new IntPtr(this.intValue);
        }

        public override UIntPtr AsUIntPtr()
        {
            return new UIntPtr((uint)this.intValue);
        }
    }

    /// <summary>
    /// Wraps a single ulong, the unsigned reading of an Int32Value or Int64Value.
    /// </summary>
    private sealed class UInt64Value : BoxBase
    {
        private ulong ulongValue;

        public UInt64Value(ulong value)
        {
            this.ulongValue = value;
        }

        public override Type GetValueType()
        {
            return typeof(ulong);
        }

        public override TypeCode GetTypeCode()
        {
            return TypeCode.UInt64;
        }

        public override Operand Copy()
        {
            return new UInt64Value(this.ulongValue);
        }

        public override object GetObject()
        {
            return this.ulongValue;
        }

        public override void SetObject(object value)
        {
            this.ulongValue = Convert.ToUInt64(value);
        }

        public override long AsInt64()
        {
            return (long)this.ulongValue;
        }

        public override ulong AsUInt64()
        {
            return this.ulongValue;
        }

        public override float AsSingle()
        {
            return this.ulongValue;
        }

        public override double AsDouble()
        {
            return this.ulongValue;
        }
    }

    private sealed partial class SingleValue
    {
        public SingleValue(float value)
        {
            this.floatValue = value;
        }
    }

    private sealed partial class DoubleValue
    {
        public DoubleValue(double value)
        {
            this.doubleValue = value;
        }
    }

    private sealed partial class IntPtrAccessor
    {
        public IntPtrAccessor(IntPtr value)
        {
            pointer = value;
            inner = WrapIntPtr(pointer);
        }
    }

    private sealed partial class EnumAccessor
    {
        public EnumAccessor(Enum value)
        {
            enumValue = value;
            inner = WrapEnum(enumValue);
        }
    }

    private sealed partial class FieldAccessor
    {
        private FieldInfo field;
        // The object that holds the field, null for a static field.
        private object owner;

        public FieldAccessor(FieldInfo field, object owner)
        {
            this.field = field;
            this.owner = owner;
        }

        public override Type GetValueType()
        {
            return field.FieldType;
        }

        public override Operand Copy()
        {
            return new FieldAccessor(field, owner);
        }
    }

    private sealed partial class NativePointerReader
    {
        public override double AsDouble()
        {
            // Reverses the Double write, as AsSingle reverses the Single write.
            byte[] bytes = BitConverter.GetBytes(Marshal.ReadInt64(Address));
            return BitConverter.ToDouble(bytes, 0);
        }
    }

    /// <summary>
    /// The wider of the two operands' codes in the order Compare ranks them: Double, Single, Int64,
    /// then Int32. Empty where neither is one of these, which the bitwise operations reject.
    /// </summary>
    private static TypeCode CombineTypeCodes(Operand left, Operand right)
    {
        TypeCode leftType = left.GetTypeCode();
        TypeCode rightType = right.GetTypeCode();
        if (leftType == TypeCode.Double || rightType == TypeCode.Double)
        {
            return TypeCode.Double;
        }
        if (leftType == TypeCode.Single || rightType == TypeCode.Single)
        {
            return TypeCode.Single;
        }
        if (leftType == TypeCode.Int64 || rightType == TypeCode.Int64)
        {
            return TypeCode.Int64;
        }
        if (leftType == TypeCode.Int32 || rightType == TypeCode.Int32)
        {
            return TypeCode.Int32;
        }
        return TypeCode.Empty;
    }
}
