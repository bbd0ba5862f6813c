/*
 * Puts several kinds of values and storage locations behind the common Operand interface:
 * reflected fields, single array elements, method handles, native-sized integers, enums and raw
 * unmanaged memory. Each accessor reports a runtime type and can make an independent Copy. It
 * exposes its value as a boxed object through GetObject/SetObject, or through typed As*
 * conversions. The IntPtr, UIntPtr and enum accessors keep the raw value next to an inner
 * Int32Value or Int64Value operand and forward most conversions to it, so that inner must be
 * rebuilt whenever the raw value changes. NativePointerReader reads and writes unmanaged memory
 * directly through Marshal at a fixed address.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

public partial class Accessors
{
    private sealed partial class FieldAccessor : AccessorBase
    {
        public override object GetObject()
        {
            // Reads through reflection; for a static field FieldInfo.GetValue ignores the owner
            // argument.
            return field.GetValue(owner);
        }

        public override void SetObject(object value)
        {
            // FieldInfo.SetValue throws ArgumentException when the value cannot be assigned to the
            // field's type.
            field.SetValue(owner, value);
        }
    }

    /// <summary>
    /// Refers to one slot of an array by index instead of holding its value, so reads and writes
    /// always reach the live array.
    /// </summary>
    private sealed class ArrayElementAccessor : AccessorBase
    {
        private Array array;
        private int index;

        public ArrayElementAccessor(Array array, int index)
        {
            this.array = array;
            this.index = index;
        }

        public override Type GetValueType()
        {
            // The element type comes from the array's runtime type, so an object[] that holds
            // strings still reports object.
            return array.GetType().GetElementType();
        }

        public override Operand Copy()
        {
            // The copy shares the same array reference and index, so a write through either one is
            // seen by both.
            return new ArrayElementAccessor(array, index);
        }

        public override object GetObject()
        {
            // Array.GetValue(int) works only on one-dimensional arrays and throws
            // IndexOutOfRangeException for an index outside the bounds.
            return array.GetValue(index);
        }

        public override void SetObject(object value)
        {
            // SetValue throws InvalidCastException when the value cannot be stored as the element
            // type.
            array.SetValue(value, index);
        }

        /// <summary>
        /// Returns the address of the element itself, not its value. Because the element type is
        /// known only at run time, a small method is emitted to take that address.
        /// </summary>
        public override UIntPtr AsUIntPtr()
        {
            // The dynamic method takes the array's exact type and an int, is attached to this
            // module and skips visibility checks; a new one is built on every call.
            DynamicMethod method = new DynamicMethod("", typeof(UIntPtr), new Type[] { array.GetType(), typeof(int) }, typeof(Accessors).Module, true);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg, 0);
            il.Emit(OpCodes.Ldarg, 1);
            // ldelema checks the bounds and pushes a managed pointer to array[index]; conv.u turns
            // it into a native unsigned integer so it can be returned as UIntPtr.
            il.Emit(OpCodes.Ldelema, array.GetType().GetElementType());
            il.Emit(OpCodes.Conv_U);
            il.Emit(OpCodes.Ret);
            // Invoke boxes the UIntPtr result, which the cast unboxes; an exception raised inside,
            // such as for a bad index, arrives wrapped in TargetInvocationException.
            return (UIntPtr)method.Invoke(null, new object[] { array, index });
        }
    }

    /// <summary>
    /// Holds a MethodBase as a value; the reported type is always MethodBase, whatever the concrete
    /// reflection type is.
    /// </summary>
    private sealed class MethodBaseAccessor : BoxBase
    {
        private MethodBase method;

        public MethodBaseAccessor(MethodBase method)
        {
            this.method = method;
        }

        public override Type GetValueType()
        {
            return typeof(MethodBase);
        }

        public override Operand Copy()
        {
            return new MethodBaseAccessor(method);
        }

        public override object GetObject()
        {
            return method;
        }

        public override void SetObject(object value)
        {
            // Accepts null, after which AsBoolean reports false; a value that is not a MethodBase
            // throws InvalidCastException.
            method = (MethodBase)value;
        }

        public override bool AsBoolean()
        {
            return method != null;
        }

        public override IntPtr AsIntPtr()
        {
            // Gives the native entry point of the method from its runtime handle; throws
            // NullReferenceException when no method is held.
            return method.MethodHandle.GetFunctionPointer();
        }
    }

    private sealed partial class IntPtrAccessor : BoxBase
    {
        /// <summary>
        /// The raw value, returned unchanged by GetObject, AsIntPtr and AsPointer.
        /// </summary>
        private IntPtr pointer;
        /// <summary>
        /// An Int32Value or Int64Value mirror of pointer that serves the numeric conversions; it
        /// must be rebuilt whenever pointer changes.
        /// </summary>
        private Operand inner;

        /// <summary>
        /// The width follows process bitness: an IntPtr of 16 becomes Int64Value(16) on 64-bit and
        /// Int32Value(16) on 32-bit.
        /// </summary>
        private static Operand WrapIntPtr(IntPtr value)
        {
            if (IntPtr.Size != 4)
            {
                return new Int64Value(value.ToInt64());
            }
            return new Int32Value(value.ToInt32());
        }

        public override Type GetValueType()
        {
            return typeof(IntPtr);
        }

        public override TypeCode GetTypeCode()
        {
            // Reports the inner operand's code, so an IntPtr behaves as Int64 in a 64-bit process
            // and as Int32 in a 32-bit one.
            return inner.GetTypeCode();
        }

        public override Operand Copy()
        {
            return new IntPtrAccessor(pointer);
        }

        public override object GetObject()
        {
            return pointer;
        }

        public override void SetObject(object value)
        {
            // Unboxing throws InvalidCastException for a value that is not an IntPtr and
            // NullReferenceException for null.
            pointer = (IntPtr)value;
            // Keeps inner in step with the new pointer so later conversions see it.
            inner = WrapIntPtr(pointer);
        }

        public override bool AsBoolean()
        {
            return pointer != IntPtr.Zero;
        }

        public override sbyte AsSByte()
        {
            return inner.AsSByte();
        }

        public override short AsInt16()
        {
            return inner.AsInt16();
        }

        public override int AsInt32()
        {
            return inner.AsInt32();
        }

        public override long AsInt64()
        {
            return inner.AsInt64();
        }

        public override byte AsByte()
        {
            return inner.AsByte();
        }

        public override ushort AsUInt16()
        {
            return inner.AsUInt16();
        }

        public override uint AsUInt32()
        {
            return inner.AsUInt32();
        }

        public override ulong AsUInt64()
        {
            return inner.AsUInt64();
        }

        public override float AsSingle()
        {
            return inner.AsSingle();
        }

        public override double AsDouble()
        {
            return inner.AsDouble();
        }

        public override IntPtr AsIntPtr()
        {
            return pointer;
        }

        public override UIntPtr AsUIntPtr()
        {
            // Goes through inner rather than pointer, so the unsigned result follows the inner
            // operand's own conversion rules.
            return inner.AsUIntPtr();
        }

        public override unsafe void* AsPointer()
        {
            return pointer.ToPointer();
        }

        public override object ConvertTo(Type type, bool asUnsigned)
        {
            // Conversions to other types start from the inner integer, not the IntPtr itself.
            return inner.ConvertTo(type, asUnsigned);
        }
    }

    /// <summary>
    /// Follows the same raw-value-plus-inner scheme as IntPtrAccessor, for unsigned native
    /// integers.
    /// </summary>
    private sealed class UIntPtrAccessor : BoxBase
    {
        private UIntPtr unsignedPointer;
        private Operand inner;

        public UIntPtrAccessor(UIntPtr value)
        {
            unsignedPointer = value;
            // Both fields are set together so inner always matches the raw value.
            inner = WrapUIntPtr(unsignedPointer);
        }

        /// <summary>
        /// Reinterprets the unsigned bits as signed in the default unchecked context: on 32-bit,
        /// 0xFFFFFFFF becomes Int32Value(-1); on 64-bit, values above long.MaxValue turn negative.
        /// </summary>
        private static Operand WrapUIntPtr(UIntPtr value)
        {
            if (IntPtr.Size != 4)
            {
                return new Int64Value((long)value.ToUInt64());
            }
            return new Int32Value((int)value.ToUInt32());
        }

        public override Type GetValueType()
        {
            return typeof(UIntPtr);
        }

        public override TypeCode GetTypeCode()
        {
            return inner.GetTypeCode();
        }

        public override Operand Copy()
        {
            return new UIntPtrAccessor(unsignedPointer);
        }

        public override object GetObject()
        {
            return unsignedPointer;
        }

        public override void SetObject(object value)
        {
            unsignedPointer = (UIntPtr)value;
            // Rebuilds inner so that it matches the new value.
            inner = WrapUIntPtr(unsignedPointer);
        }

        public override bool AsBoolean()
        {
            return unsignedPointer != UIntPtr.Zero;
        }

        public override sbyte AsSByte()
        {
            return inner.AsSByte();
        }

        public override short AsInt16()
        {
            return inner.AsInt16();
        }

        public override int AsInt32()
        {
            return inner.AsInt32();
        }

        public override long AsInt64()
        {
            return inner.AsInt64();
        }

        public override byte AsByte()
        {
            return inner.AsByte();
        }

        public override ushort AsUInt16()
        {
            return inner.AsUInt16();
        }

        public override uint AsUInt32()
        {
            return inner.AsUInt32();
        }

        public override ulong AsUInt64()
        {
            return inner.AsUInt64();
        }

        public override float AsSingle()
        {
            return inner.AsSingle();
        }

        public override double AsDouble()
        {
            return inner.AsDouble();
        }

        public override IntPtr AsIntPtr()
        {
            // Goes through inner, so it yields the signed reinterpretation described above.
            return inner.AsIntPtr();
        }

        public override UIntPtr AsUIntPtr()
        {
            return unsignedPointer;
        }

        public override unsafe void* AsPointer()
        {
            return unsignedPointer.ToPointer();
        }

        public override object ConvertTo(Type type, bool asUnsigned)
        {
            return inner.ConvertTo(type, asUnsigned);
        }
    }

    private sealed partial class EnumAccessor : BoxBase
    {
        /// <summary>
        /// Keeps the original enum, so GetValueType and GetObject report the enum type instead of
        /// its underlying integer.
        /// </summary>
        private Enum enumValue;
        private Operand inner;

        /// <summary>
        /// Enum.GetTypeCode gives the underlying integer type. Unsigned types up to 32 bits pass
        /// through UInt32 into an int, so byte 200 gives Int32Value(200) and uint 0xFFFFFFFF gives
        /// Int32Value(-1). UInt64 maps into Int64 the same way.
        /// </summary>
        private static Operand WrapEnum(Enum value)
        {
            switch (value.GetTypeCode())
            {
                case TypeCode.Byte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                    return new Int32Value((int)Convert.ToUInt32(value));
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                    return new Int32Value(Convert.ToInt32(value));
                case TypeCode.UInt64:
                    return new Int64Value((long)Convert.ToUInt64(value));
                case TypeCode.Int64:
                    return new Int64Value(Convert.ToInt64(value));
            }
            // Underlying types not listed here, such as char or bool, which the runtime allows for
            // enums, end with this exception.
            throw new InvalidOperationException();
        }

        public override Operand ToUnsigned()
        {
            // The unsigned form is built from the inner integer, so the enum type is not kept.
            return inner.ToUnsigned();
        }

        public override Type GetValueType()
        {
            return enumValue.GetType();
        }

        public override TypeCode GetTypeCode()
        {
            return inner.GetTypeCode();
        }

        public override Operand Copy()
        {
            return new EnumAccessor(enumValue);
        }

        public override object GetObject()
        {
            return enumValue;
        }

        public override void SetObject(object value)
        {
            if (value == null)
            {
                // Null is rejected before the cast; a value that is not an enum throws
                // InvalidCastException at the cast.
                throw new ArgumentException();
            }
            enumValue = (Enum)value;
            // Rebuilds inner so that it matches enumValue.
            inner = WrapEnum(enumValue);
        }

        public override byte AsByte()
        {
            return inner.AsByte();
        }

        public override sbyte AsSByte()
        {
            return inner.AsSByte();
        }

        public override short AsInt16()
        {
            return inner.AsInt16();
        }

        public override ushort AsUInt16()
        {
            return inner.AsUInt16();
        }

        public override int AsInt32()
        {
            return inner.AsInt32();
        }

        public override uint AsUInt32()
        {
            return inner.AsUInt32();
        }

        public override long AsInt64()
        {
            return inner.AsInt64();
        }

        public override ulong AsUInt64()
        {
            return inner.AsUInt64();
        }

        public override float AsSingle()
        {
            return inner.AsSingle();
        }

        public override double AsDouble()
        {
            return inner.AsDouble();
        }

        /// <summary>
        /// The width follows process bitness. The 32-bit branch reads AsInt32, so the value fits
        /// the IntPtr constructor, which throws OverflowException there for a long outside the int
        /// range.
        /// </summary>
        public override IntPtr AsIntPtr()
        {
            long value;
            if (IntPtr.Size != 4)
            {
                value = AsInt64();
            }
            else
            {
                value = AsInt32();
            }
            return new IntPtr(value);
        }

        /// <summary>
        /// Same for unsigned: on 32-bit only AsUInt32 is read, so new UIntPtr never gets a value
        /// above uint.MaxValue.
        /// </summary>
        public override UIntPtr AsUIntPtr()
        {
            ulong value;
            if (IntPtr.Size != 4)
            {
                value = AsUInt64();
            }
            else
            {
                value = AsUInt32();
            }
            return new UIntPtr(value);
        }

        public override object ConvertTo(Type type, bool asUnsigned)
        {
            return inner.ConvertTo(type, asUnsigned);
        }
    }

    private sealed partial class NativePointerReader : AccessorBase
    {
        /// <summary>
        /// Unmanaged address used as-is by every read and write below.
        /// </summary>
        private IntPtr Address;
        /// <summary>
        /// The type that GetObject reads from memory and that SetObject writes when it is a value
        /// type.
        /// </summary>
        private Type targetType;

        public NativePointerReader(IntPtr address, Type targetType)
        {
            Address = address;
            this.targetType = targetType;
        }

        public override Type GetValueType()
        {
            // Reports System.Reflection.Pointer here and TypeCode.Empty below, so callers treat it
            // as a pointer rather than a number.
            return typeof(Pointer);
        }

        public override TypeCode GetTypeCode()
        {
            return TypeCode.Empty;
        }

        public override Operand Copy()
        {
            return new NativePointerReader(Address, targetType);
        }

        public override object GetObject()
        {
            // A value-type target is marshalled as a structure from the address; a reference-type
            // target throws InvalidOperationException.
            if (targetType.IsValueType)
            {
                return Marshal.PtrToStructure(Address, targetType);
            }
            throw new InvalidOperationException();
        }

        public override void SetObject(object value)
        {
            if (value == null)
            {
                throw new ArgumentException();
            }
            if (targetType.IsValueType)
            {
                // With fDeleteOld false, the old contents at the address are overwritten without
                // releasing anything they referred to.
                Marshal.StructureToPtr(value, Address, false);
                return;
            }
            // Reached only for reference-type targets. The write width follows the runtime type of
            // value: a boxed short writes 2 bytes and a boxed ulong writes 8.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Char:
                    // A char is written as its 16-bit code unit.
                    Marshal.WriteInt16(Address, Convert.ToChar(value));
                    return;
                case TypeCode.SByte:
                    // Signed and unsigned values of the same width share one Marshal writer; the
                    // cast keeps the bits, so sbyte -1 is stored as 0xFF.
                    Marshal.WriteByte(Address, (byte)Convert.ToSByte(value));
                    return;
                case TypeCode.Byte:
                    Marshal.WriteByte(Address, Convert.ToByte(value));
                    return;
                case TypeCode.Int16:
                    Marshal.WriteInt16(Address, Convert.ToInt16(value));
                    return;
                case TypeCode.UInt16:
                    Marshal.WriteInt16(Address, (short)Convert.ToUInt16(value));
                    return;
                case TypeCode.Int32:
                    Marshal.WriteInt32(Address, Convert.ToInt32(value));
                    return;
                case TypeCode.UInt32:
                    Marshal.WriteInt32(Address, (int)Convert.ToUInt32(value));
                    return;
                case TypeCode.Int64:
                    Marshal.WriteInt64(Address, Convert.ToInt64(value));
                    return;
                case TypeCode.UInt64:
                    Marshal.WriteInt64(Address, (long)Convert.ToUInt64(value));
                    return;
                case TypeCode.Single:
                    // A float is stored by its bit pattern: BitConverter turns 1.0f into bytes and
                    // back into the int 0x3F800000, which is written at Address. Both steps use
                    // machine byte order, so the round trip keeps the bits.
                    byte[] singleBytes = BitConverter.GetBytes(Convert.ToSingle(value));
                    Marshal.WriteInt32(Address, BitConverter.ToInt32(singleBytes, 0));
                    return;
                case TypeCode.Double:
                    byte[] doubleBytes = BitConverter.GetBytes(Convert.ToDouble(value));
                    Marshal.WriteInt64(Address, BitConverter.ToInt64(doubleBytes, 0));
                    return;
                default:
                    // Any other type code, such as String, Decimal, Boolean or DateTime, throws.
                    throw new ArgumentException();
            }
        }

        public override sbyte AsSByte()
        {
            // Each read uses the width its return type implies, whatever targetType says; here a
            // stored 0xFF reads as -1.
            return (sbyte)Marshal.ReadByte(Address);
        }

        public override short AsInt16()
        {
            return Marshal.ReadInt16(Address);
        }

        public override int AsInt32()
        {
            return Marshal.ReadInt32(Address);
        }

        public override long AsInt64()
        {
            return Marshal.ReadInt64(Address);
        }

        public override char AsChar()
        {
            // Reads the 16-bit code unit that a char write stores.
            return (char)Marshal.ReadInt16(Address);
        }

        public override byte AsByte()
        {
            return Marshal.ReadByte(Address);
        }

        public override ushort AsUInt16()
        {
            return (ushort)Marshal.ReadInt16(Address);
        }

        public override uint AsUInt32()
        {
            // The cast reinterprets the signed read, so 0xFFFFFFFF in memory reads as
            // uint.MaxValue.
            return (uint)Marshal.ReadInt32(Address);
        }

        public override ulong AsUInt64()
        {
            return (ulong)Marshal.ReadInt64(Address);
        }

        public override float AsSingle()
        {
            // Reverses the Single write: four bytes are read as an int, then reinterpreted as
            // float bits.
            byte[] bytes = BitConverter.GetBytes(Marshal.ReadInt32(Address));
            return BitConverter.ToSingle(bytes, 0);
        }
    }
}
