/*
 * Exercises the private operands and stack operations of Accessors through reflection. Operand
 * builds a nested operand class by name. Call runs a private member on an operand or on the shared
 * Accessors instance and rethrows the member's own exception, and Int32, Int64 and Value shorten
 * the common steps. Each test builds operands, runs one operation, conversion or reader, and
 * checks the result against a worked value; some expected values depend on IntPtr.Size. Tests that
 * touch memory pin an array or allocate unmanaged memory, and they release it in finally.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Xunit;

public class AccessorsTests
{
    /// <summary>
    /// Covers public and non-public, instance and static members, so one set of flags reaches every
    /// private operand member and constructor.
    /// </summary>
    private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    private readonly Accessors accessors = new Accessors();

    /// <summary>
    /// The underlying type is uint, so Max has all 32 bits set.
    /// </summary>
    private enum Wide : uint
    {
        Max = uint.MaxValue
    }

    /// <summary>
    /// Under default sequential layout the int is padded to 8 bytes before the double, so
    /// Marshal.SizeOf gives 16.
    /// </summary>
    private struct Pair
    {
        public int First;
        public double Second;
    }

    private class Holder
    {
        public object Instance;
        public static int Shared;
    }

    // Builds one of Accessors' private operand classes.
    private static object Operand(string className, params object[] args)
    {
        // Private nested classes are found only with BindingFlags.NonPublic.
        Type type = typeof(Accessors).GetNestedType(className, BindingFlags.NonPublic);
        return Activator.CreateInstance(type, All, null, args, null);
    }

    // Calls a private member as the interpreter would. Under Mono an exception may come back
    // unwrapped; either way the test sees the exception that the member threw.
    private static object Call(object target, string name, params object[] args)
    {
        try
        {
            return target.GetType().GetMethod(name, All).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the member's own exception with its stack trace, so Assert.Throws sees that
            // type and not TargetInvocationException.
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            // Never reached, because Throw always throws; the compiler still needs every path to
            // end in a throw or return.
            throw;
        }
    }

    private object Op(string name, params object[] args)
    {
        return Call(accessors, name, args);
    }

    private static object Int32(int value)
    {
        return Operand("Int32Value", value);
    }

    private static object Int64(long value)
    {
        return Operand("Int64Value", value);
    }

    private static object Value(object operand)
    {
        return Call(operand, "GetObject");
    }

    [Fact]
    public void BitwiseXorOfInt32AndInt64GivesInt64()
    {
        // CombineTypeCodes ranks Int64 above Int32, so the result is a long: 6 ^ 3 is 110 ^ 011 =
        // 101, which is 5.
        Assert.Equal(5L, Value(Op("BitwiseXor", Int32(6), Int64(3))));
    }

    [Fact]
    public void BitwiseOpsOnFloatsFollowBitnessAndRejectObjects()
    {
        object single = Value(Op("BitwiseAnd", Operand("SingleValue", 1f), Int64(1)));
        object dbl = Value(Op("BitwiseOr", Int32(1), Operand("DoubleValue", 1.0)));
        // Single outranks Int64 and Double outranks Int32, so the results are a float and a
        // double, and their values differ by process bitness.
        Assert.Equal(IntPtr.Size == 4 ? float.NaN : 0f, single);
        Assert.Equal(IntPtr.Size == 4 ? double.NaN : 0.0, dbl);
        object method = Operand("MethodBaseAccessor", MethodBase.GetCurrentMethod());
        // The method operand reports TypeCode.Object, so CombineTypeCodes returns Empty for the
        // pair, and the operation rejects it.
        Assert.Throws<InvalidOperationException>(() => Op("BitwiseXor", method, method));
    }

    [Fact]
    public void UnaryOpsAndShiftsFollowTheirRules()
    {
        // In two's complement ~5 is -5 - 1, which is -6.
        Assert.Equal(-6, Value(Op("BitwiseNot", Int32(5))));
        Assert.Throws<InvalidOperationException>(() => Op("BitwiseNot", Operand("SingleValue", 1f)));
        // Negation wraps without a check: -int.MinValue does not fit in an int and comes back as
        // int.MinValue.
        Assert.Equal(int.MinValue, Value(Op("Negate", Int32(int.MinValue))));
        Assert.Equal(-2.5, Value(Op("Negate", Operand("DoubleValue", 2.5))));
        // 2 is what C# gives for 1 << 33 on an int, because the count is taken mod 32, so 1 << 1.
        Assert.Equal(2, Value(Op("ShiftLeft", Int32(1), Int32(33))));
        // The false flag keeps the sign: -8 >> 1 is -4.
        Assert.Equal(-4, Value(Op("ShiftRight", Int32(-8), Int32(1), false)));
        // The true flag reads -8 as 0xFFFFFFF8, and shifting in a zero gives 0x7FFFFFFC.
        Assert.Equal(0x7FFFFFFC, Value(Op("ShiftRight", Int32(-8), Int32(1), true)));
        Assert.Equal(0x7FFFFFFFFFFFFFFCL, Value(Op("ShiftRight", Int64(-8), Int32(1), true)));
    }

    [Fact]
    public void CompareWidensToDouble()
    {
        // Double outranks Int32, so 5 is compared as 5.0 against 5.5.
        Assert.Equal(-1, Op("Compare", Int32(5), Operand("DoubleValue", 5.5), false, 7));
    }

    [Fact]
    public void CompareReadsBitsAsUnsignedAndObjectsByIdentity()
    {
        Assert.Equal(-1, Op("Compare", Int32(-1), Int32(1), false, 7));
        // Read as unsigned, -1 is 4294967295, which is greater than 1.
        Assert.Equal(1, Op("Compare", Int32(-1), Int32(1), true, 7));
        // Int64 -1 read as unsigned is ulong.MaxValue.
        Assert.Equal(1, Op("Compare", Int64(-1), Int32(1), true, 7));
        Holder holder = new Holder { Instance = new object() };
        FieldInfo field = typeof(Holder).GetField("Instance");
        object fieldOperand = Operand("FieldAccessor", field, holder);
        // Both operands read the same object from the same holder, so they compare equal.
        Assert.Equal(0, Op("Compare", fieldOperand, Operand("FieldAccessor", field, holder), false, 7));
        Assert.Equal(-1, Op("Compare", fieldOperand, Int32(0), false, 7));
        // The new holder's Instance is null, and the set object ranks above it.
        Assert.Equal(1, Op("Compare", fieldOperand, Operand("FieldAccessor", field, new Holder()), false, 7));
        // UInt64 is none of the codes that CombineTypeCodes ranks; with the last argument 0 the
        // test expects 0 even for 1 against 2.
        Assert.Equal(0, Op("Compare", Call(Int32(1), "ToUnsigned"), Call(Int32(2), "ToUnsigned"), false, 0));
    }

    [Fact]
    public void Int32ConvertsToUInt64ZeroExtended()
    {
        // The unsigned reading zero-extends -1 to 4294967295 and does not sign-extend it to
        // ulong.MaxValue.
        Assert.Equal(4294967295UL, Call(Int32(-1), "ConvertTo", typeof(ulong), true));
    }

    [Fact]
    public void CheckedConversionsThrowAndReadersDoNot()
    {
        Assert.Throws<OverflowException>(() => Call(Int32(-1), "ConvertTo", typeof(ulong), false));
        // Read as unsigned, -1 becomes 4294967295, which is too large for sbyte.
        Assert.Throws<OverflowException>(() => Call(Int32(-1), "ConvertTo", typeof(sbyte), true));
        Assert.Equal((sbyte)-1, Call(Int32(-1), "ConvertTo", typeof(sbyte), false));
        // Int64 -1 read as unsigned is ulong.MaxValue, which is larger than long.MaxValue.
        Assert.Throws<OverflowException>(() => Call(Int64(-1), "ConvertTo", typeof(long), true));
        Assert.Throws<OverflowException>(() => Call(Operand("SingleValue", float.NaN), "ConvertTo", typeof(int), false));
        // Float conversion truncates toward zero: 3.7 gives 3 and -3.7 gives -3.
        Assert.Equal(new IntPtr(3), Call(Operand("SingleValue", 3.7f), "ConvertTo", typeof(IntPtr), false));
        Assert.Equal(-3L, Call(Operand("SingleValue", -3.7f), "ConvertTo", typeof(long), false));
        object doubleOperand = Operand("DoubleValue", 0.0);
        // SetObject takes an int and stores it as the double 2.0.
        Call(doubleOperand, "SetObject", 2);
        Assert.Equal(2.0, Value(doubleOperand));
        Assert.Throws<ArgumentException>(() => Call(Int32(1), "ConvertTo", typeof(string), false));
        // The base Operand.ConvertTo throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => Call(Operand("MethodBaseAccessor", MethodBase.GetCurrentMethod()), "ConvertTo", typeof(int), false));
        // The unchecked readers never throw: AsInt64 sign-extends to -1, AsUInt16 keeps the low 16
        // bits (0xFFFF), and AsInt32 keeps the low 32 bits of 0x100000001, which is 1.
        Assert.Equal(4294967295UL, Call(Int32(-1), "AsUInt64"));
        Assert.Equal(-1L, Call(Int32(-1), "AsInt64"));
        Assert.Equal((ushort)0xFFFF, Call(Int32(-1), "AsUInt16"));
        Assert.Equal(1, Call(Int64(0x100000001L), "AsInt32"));
        Assert.Equal(4294967295.0, Call(Call(Int32(-1), "ToUnsigned"), "AsDouble"));
        // ulong.MaxValue rounds to the nearest double, 2^64.
        Assert.Equal((double)ulong.MaxValue, Call(Call(Int64(-1), "ToUnsigned"), "AsDouble"));
    }

    [Fact]
    public void BoxesHandOnToTheirWrappedInteger()
    {
        object enumOperand = Operand("EnumAccessor", Wide.Max);
        // Max has all 32 bits set, so its int reading is -1.
        Assert.Equal(-1, Call(enumOperand, "AsInt32"));
        Assert.Equal(uint.MaxValue, Call(enumOperand, "ConvertTo", typeof(uint), true));
        // The checked signed path reads -1, which is below uint's range.
        Assert.Throws<OverflowException>(() => Call(enumOperand, "ConvertTo", typeof(uint), false));
        Assert.Throws<ArgumentException>(() => Call(enumOperand, "SetObject", new object[] { null }));
        object pointer = Operand("IntPtrAccessor", new IntPtr(-2));
        // The pointer's type code follows the native width.
        Assert.Equal(IntPtr.Size == 4 ? TypeCode.Int32 : TypeCode.Int64, Call(pointer, "GetTypeCode"));
        Assert.Equal(-2L, Call(pointer, "AsInt64"));
        Assert.Throws<OverflowException>(() => Call(pointer, "ConvertTo", typeof(uint), false));
        object unsigned = Operand("UIntPtrAccessor", new UIntPtr(uint.MaxValue));
        // UIntPtr holds 4294967295; a 32-bit IntPtr reads those bits as -1, and a 64-bit IntPtr
        // keeps the value.
        Assert.Equal(IntPtr.Size == 4 ? new IntPtr(-1) : new IntPtr(4294967295L), Call(unsigned, "AsIntPtr"));
        Assert.Equal(uint.MaxValue, Call(unsigned, "ConvertTo", typeof(uint), true));
        MethodBase method = MethodBase.GetCurrentMethod();
        object methodOperand = Operand("MethodBaseAccessor", method);
        Assert.Equal(method.MethodHandle.GetFunctionPointer(), Call(methodOperand, "AsIntPtr"));
        Assert.Equal(TypeCode.Object, Call(methodOperand, "GetTypeCode"));
    }

    [Fact]
    public void FieldAndArrayElementAreWrittenAndRead()
    {
        // A null owner addresses the static field.
        object shared = Operand("FieldAccessor", typeof(Holder).GetField("Shared"), null);
        Call(shared, "SetObject", 42);
        Assert.Equal(42, Holder.Shared);
        Assert.Equal(typeof(int), Call(shared, "GetValueType"));
        Holder holder = new Holder();
        Call(Operand("FieldAccessor", typeof(Holder).GetField("Instance"), holder), "SetObject", "set");
        Assert.Equal("set", holder.Instance);
        long[] array = new long[3];
        object element = Operand("ArrayElementAccessor", array, 1);
        Call(element, "SetObject", 9L);
        Assert.Equal(9L, array[1]);
        Assert.Equal(9L, Call(Call(element, "Copy"), "GetObject"));
        // Pinning holds the array still, so the address read through the accessor equals the
        // element's address while the handle lives.
        GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
        try
        {
            Assert.Equal((ulong)Marshal.UnsafeAddrOfPinnedArrayElement(array, 1).ToInt64(), ((UIntPtr)Call(element, "AsUIntPtr")).ToUInt64());
        }
        finally
        {
            handle.Free();
        }
    }

    [Fact]
    public void NativePointerReaderWritesAndReadsMemory()
    {
        // 16 bytes hold the largest value written here, Pair.
        IntPtr memory = Marshal.AllocHGlobal(16);
        try
        {
            object raw = Operand("NativePointerReader", memory, typeof(object));
            Call(raw, "SetObject", 1f);
            // 0x3F800000 is the IEEE 754 single-precision bit pattern of 1.0.
            Assert.Equal(0x3F800000, Call(raw, "AsInt32"));
            Assert.Equal(1f, Call(raw, "AsSingle"));
            Call(raw, "SetObject", -2.5);
            Assert.Equal(-2.5, Call(raw, "AsDouble"));
            // The sbyte -1 is stored as one byte, 0xFF, which reads back as byte 255.
            Call(raw, "SetObject", (sbyte)-1);
            Assert.Equal((byte)0xFF, Call(raw, "AsByte"));
            Assert.Throws<ArgumentException>(() => Call(raw, "SetObject", new object[] { null }));
            Assert.Throws<ArgumentException>(() => Call(raw, "SetObject", 1m));
            // With typeof(object) as its type, the reader cannot build a value from memory.
            Assert.Throws<InvalidOperationException>(() => Call(raw, "GetObject"));
            // Reuses the same memory with Pair as the type, so a struct round-trips field by
            // field.
            object structured = Operand("NativePointerReader", memory, typeof(Pair));
            Call(structured, "SetObject", new Pair { First = 7, Second = 0.5 });
            Assert.Equal(new Pair { First = 7, Second = 0.5 }, Call(structured, "GetObject"));
        }
        finally
        {
            Marshal.FreeHGlobal(memory);
        }
    }
}
