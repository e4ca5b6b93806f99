/*
 * Random values drawn from one shared cryptographic generator created in the static constructor.
 */
namespace Got.Libraries
{
	using System;
	using System.Security.Cryptography;

	public static class CryptoRandom
	{
		static readonly RandomNumberGenerator Alg;

		static CryptoRandom() => Alg = RandomNumberGenerator.Create();

		/// <returns>[0.0...1.0)</returns>
		public static double GetReal()
		{
			var bytes = new byte[4];
			Alg.GetBytes(
				bytes);
			// Dividing the 32-bit value by 2^32 keeps the largest possible value, 4294967295, just
			// below 1.0.
			return BitConverter.ToUInt32(
				bytes, 0) / 4294967296.0;
		}

		public static byte[] GetArray(
			int length)
		{
			var ar = new byte[length];
			Alg.GetBytes(
				ar);
			return ar;
		}

		/// <returns>
		///		Upper cased hexadecimal text of (<paramref name="length"/> + 1) / 2 random bytes
		/// </returns>
		public static string GetHexText(
			int length)
		{
			// Rounds up to whole bytes, each giving two hex digits, so an odd length returns one
			// character more: length 5 reads 3 bytes and yields 6 characters.
			var bytes = new byte[
				(length + 1) / 2
			];
			Alg.GetBytes(
				bytes);
			return
				BitConverter.ToString(
					bytes).Replace("-", "");
		}
	}
}
