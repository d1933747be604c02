using System;
using System.Linq;
using System.Text;
using allalor.common.utils;

namespace allalor.localization.driver.utils
{
	/// <summary>
	/// Provides methods to (en-/de-)code strings uni- or bidirectional in different ways
	/// (e.g. UTF8 encoding).
	/// </summary>
	public static class StringConvertion
	{
		/// <summary>
		/// Converts the given UTF8 string to a byte array following the AMF standard.
		/// </summary>
		/// <param name="str">The string to convert.</param>
		/// <returns>The AMF conform byte array.</returns>
		[Obsolete("Use ToAmfByteArray(string) instead.")]
		public static byte[] ToAMFByteArray(string str)
		{
			return ToAmfByteArray(str);
		}

		/// <summary>
		/// Converts the given UTF8 string to a byte array following the AMF standard.
		/// </summary>
		/// <param name="str">The string to convert.</param>
		/// <returns>The AMF conform byte array.</returns>
		public static byte[] ToAmfByteArray(string str)
		{
		    byte[] strBytes = Encoding.UTF8.GetBytes(str);

		    var ret = new byte[2];

		    // The length prefix is a signed 16-bit value, so at most 32767 bytes fit; the limit
		    // counts UTF-8 bytes, not characters.
		    if (strBytes.Length > short.MaxValue)
		    {
		        throw new ArgumentException(string.Format("Trying to serialize a string that is '{0}' bytes long, maximum is {1}.", strBytes.Length, short.MaxValue));
		    }

		    short length = (short)strBytes.Length;
		    // The length is written big-endian, high byte first, so 300 bytes become 0x01 0x2C.
		    ret[0] = (byte)((length >> 8) & 0xff);
		    ret[1] = (byte)(length & 0xff);
		    return ArrayUtils.Concat(ret, strBytes);
		}

		///<summary> Reads the serialized string from the amf <br/></summary>
		[Obsolete("Use ReadUtf(byte[]) instead.")]
		public static string ReadUTF(byte[] data, int startIndex = 0)
		{
		    return ReadUtf(data, startIndex);
		}

		///<summary> Reads the serialized string from the amf <br/></summary>
		public static string ReadUtf(byte[] data, int startIndex = 0)
		{
			// Determine the length
			const int count = 2; // UTF-8 strings are serialized with two bytes in AMF
			byte[] bytes = new byte[count];
			Array.Copy(data, startIndex, bytes, 0, count);
			// The prefix is big-endian; on little-endian machines the two bytes are reversed
			// before BitConverter reads them.
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(bytes);
			}
			var length = BitConverter.ToInt16(bytes, 0);

			// The text starts right after the two length bytes; e.g. a prefix of 0x00 0x05 at
			// offset 10 reads bytes 12 to 16.
			return Encoding.UTF8.GetString(data, startIndex + count, length);
		}
	}
}
