// Stand-in for allalor.common.utils.ArrayUtils from the maker's shared library allalor.common.
using System;

namespace allalor.common.utils
{
public static class ArrayUtils
{
	/// <summary> a new array holding the first array, then the second. <br/></summary>
	public static byte[] Concat(byte[] first, byte[] second)
	{
		var result = new byte[first.Length + second.Length];
		Array.Copy(first, result, first.Length);
		Array.Copy(second, 0, result, first.Length, second.Length);
		return result;
	}
}
}
