public partial class Accessors
{
	/// <summary>
	/// Dispatches on the operand type chosen by CombineTypeCodes: Int32 and Int64 XOR the integer
	/// views of both operands, and any type code other than the four handled ones throws
	/// InvalidOperationException.
	/// </summary>
	private Accessors.Operand BitwiseXor(Accessors.Operand left, Accessors.Operand right)
	{
		System.TypeCode typeCode = CombineTypeCodes(left, right);
		if (typeCode == System.TypeCode.Int32)
		{
			return new Accessors.Int32Value(left.AsInt32() ^ right.AsInt32());
		}
		if (typeCode == System.TypeCode.Int64)
		{
			return new Accessors.Int64Value(left.AsInt64() ^ right.AsInt64());
		}
		if (typeCode == System.TypeCode.Single)
		{
			float value;
			if (System.IntPtr.Size == 4)
			{
				value = float.NaN;
			}
			else
			{
				value = 0f;
			}
			return new Accessors.SingleValue(value);
		}
		if (typeCode == System.TypeCode.Double)
		{
			double value;
			if (System.IntPtr.Size == 4)
			{
				value = double.NaN;
			}
			else
			{
				value = 0.0;
			}
			return new Accessors.DoubleValue(value);
		}
		throw new System.InvalidOperationException();
	}

	/// <summary>
	/// Follows the same dispatch as BitwiseXor, combining the Int32 or Int64 views with OR, and
	/// throws for unhandled type codes.
	/// </summary>
	private Accessors.Operand BitwiseOr(Accessors.Operand left, Accessors.Operand right)
	{
		System.TypeCode typeCode = CombineTypeCodes(left, right);
		if (typeCode == System.TypeCode.Int32)
		{
			return new Accessors.Int32Value(left.AsInt32() | right.AsInt32());
		}
		if (typeCode == System.TypeCode.Int64)
		{
			return new Accessors.Int64Value(left.AsInt64() | right.AsInt64());
		}
		if (typeCode == System.TypeCode.Single)
		{
			float value;
			if (System.IntPtr.Size == 4)
			{
				value = float.NaN;
			}
			else
			{
				value = 0f;
			}
			return new Accessors.SingleValue(value);
		}
		if (typeCode == System.TypeCode.Double)
		{
			double value;
			if (System.IntPtr.Size == 4)
			{
				value = double.NaN;
			}
			else
			{
				value = 0.0;
			}
			return new Accessors.DoubleValue(value);
		}
		throw new System.InvalidOperationException();
	}

	/// <summary>
	/// Follows the same dispatch as BitwiseXor, combining the Int32 or Int64 views with AND, and
	/// throws for unhandled type codes.
	/// </summary>
	private Accessors.Operand BitwiseAnd(Accessors.Operand left, Accessors.Operand right)
	{
		System.TypeCode typeCode = CombineTypeCodes(left, right);
		if (typeCode == System.TypeCode.Int32)
		{
			return new Accessors.Int32Value(left.AsInt32() & right.AsInt32());
		}
		if (typeCode == System.TypeCode.Int64)
		{
			return new Accessors.Int64Value(left.AsInt64() & right.AsInt64());
		}
		if (typeCode == System.TypeCode.Single)
		{
			float value;
			if (System.IntPtr.Size == 4)
			{
				value = float.NaN;
			}
			else
			{
				value = 0f;
			}
			return new Accessors.SingleValue(value);
		}
		if (typeCode == System.TypeCode.Double)
		{
			double value;
			if (System.IntPtr.Size == 4)
			{
				value = double.NaN;
			}
			else
			{
				value = 0.0;
			}
			return new Accessors.DoubleValue(value);
		}
		throw new System.InvalidOperationException();
	}

	/// <summary>
	/// Returns -1, 0 or 1 by picking the widest kind either side has, in the order Object, Double,
	/// Single, Int64, Int32. For example, Int32 against Double is compared as two doubles.
	/// isUnsigned only affects the integer branches. If neither side matches any of these kinds,
	/// the clamped defaultResult is returned.
	/// </summary>
	private int Compare(Accessors.Operand left, Accessors.Operand right, bool isUnsigned, int defaultResult)
	{
		int result = defaultResult;
		System.TypeCode leftType = left.GetTypeCode();
		System.TypeCode rightType = right.GetTypeCode();
		// Object operands are never ordered by value. Identical references, or two nulls, give 0.
		// Otherwise a non-null right side gives -1, and only a null right side gives 1.
		if (leftType == System.TypeCode.Object || rightType == System.TypeCode.Object)
		{
			object leftObject = left.GetObject();
			object rightObject = right.GetObject();
			if (leftObject == rightObject)
			{
				return 0;
			}
			if (rightObject != null)
			{
				return -1;
			}
			return 1;
		}
		if (leftType == System.TypeCode.Double || rightType == System.TypeCode.Double)
		{
			// Double.CompareTo orders NaN below every other value and equal to itself, so NaN
			// operands still yield a definite order.
			result = left.AsDouble().CompareTo(right.AsDouble());
		}
		else if (leftType == System.TypeCode.Single || rightType == System.TypeCode.Single)
		{
			result = left.AsSingle().CompareTo(right.AsSingle());
		}
		else if (leftType == System.TypeCode.Int64 || rightType == System.TypeCode.Int64)
		{
			if (!isUnsigned)
			{
				result = left.AsInt64().CompareTo(right.AsInt64());
			}
			else
			{
				result = left.AsUInt64().CompareTo(right.AsUInt64());
			}
		}
		else if (leftType == System.TypeCode.Int32 || rightType == System.TypeCode.Int32)
		{
			if (!isUnsigned)
			{
				result = left.AsInt32().CompareTo(right.AsInt32());
			}
			else
			{
				result = left.AsUInt32().CompareTo(right.AsUInt32());
			}
		}
		// Clamping lets callers test the result against exactly -1, 0 or 1. It also normalises
		// defaultResult, so a default of 5 comes back as 1.
		if (result < 0)
		{
			result = -1;
		}
		else if (result > 0)
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Only Int32 and Int64 are complemented. Single, Double and all other type codes throw.
	/// </summary>
	private Accessors.Operand BitwiseNot(Accessors.Operand value)
	{
		System.TypeCode typeCode = value.GetTypeCode();
		if (typeCode == System.TypeCode.Int32)
		{
			return new Accessors.Int32Value(~value.AsInt32());
		}
		if (typeCode == System.TypeCode.Int64)
		{
			return new Accessors.Int64Value(~value.AsInt64());
		}
		throw new System.InvalidOperationException();
	}

	/// <summary>
	/// Unlike the bitwise operations, negation also covers Single and Double. In an unchecked
	/// context, negating int.MinValue or long.MinValue wraps back to the same value.
	/// </summary>
	private Accessors.Operand Negate(Accessors.Operand value)
	{
		System.TypeCode typeCode = value.GetTypeCode();
		if (typeCode == System.TypeCode.Int32)
		{
			return new Accessors.Int32Value(-value.AsInt32());
		}
		if (typeCode == System.TypeCode.Int64)
		{
			return new Accessors.Int64Value(-value.AsInt64());
		}
		if (typeCode == System.TypeCode.Single)
		{
			return new Accessors.SingleValue(-value.AsSingle());
		}
		if (typeCode == System.TypeCode.Double)
		{
			return new Accessors.DoubleValue(-value.AsDouble());
		}
		throw new System.InvalidOperationException();
	}

	/// <summary>
	/// When isUnsigned is true, the unsigned view is shifted, so high bits fill with zeros.
	/// Otherwise the signed shift copies the sign bit.
	/// </summary>
	private Accessors.Operand ShiftRight(Accessors.Operand value, Accessors.Operand shift, bool isUnsigned)
	{
		System.TypeCode typeCode = value.GetTypeCode();
		if (typeCode == System.TypeCode.Int32)
		{
			if (isUnsigned)
			{
				// The count is masked to 0–31, so a shift of 33 acts as 1. The unsigned result is
				// cast back so it is stored as Int32Value.
				return new Accessors.Int32Value((int)(value.AsUInt32() >> (shift.AsInt32() & 31)));
			}
			return new Accessors.Int32Value(value.AsInt32() >> (shift.AsInt32() & 31));
		}
		if (typeCode == System.TypeCode.Int64)
		{
			if (isUnsigned)
			{
				// For 64-bit values the mask is 63, so a shift of 65 acts as 1.
				return new Accessors.Int64Value((long)(value.AsUInt64() >> (shift.AsInt32() & 63)));
			}
			return new Accessors.Int64Value(value.AsInt64() >> (shift.AsInt32() & 63));
		}
		throw new System.InvalidOperationException();
	}

	/// <summary>
	/// Left shift has no signed variant. Counts are masked to 0–31 for Int32 and 0–63 for Int64,
	/// and other type codes throw.
	/// </summary>
	private Accessors.Operand ShiftLeft(Accessors.Operand value, Accessors.Operand shift)
	{
		System.TypeCode typeCode = value.GetTypeCode();
		if (typeCode == System.TypeCode.Int32)
		{
			return new Accessors.Int32Value(value.AsInt32() << (shift.AsInt32() & 31));
		}
		if (typeCode == System.TypeCode.Int64)
		{
			return new Accessors.Int64Value(value.AsInt64() << (shift.AsInt32() & 63));
		}
		throw new System.InvalidOperationException();
	}
}
