/*
 * Tests OldAes as a stream cipher. The cipher text keeps the plain text's length, decrypting gives
 * the input back, one transform gives the same bytes whether fed at once or in uneven pieces and
 * can be reused after its final block, and a key and IV set through properties give the NIST CTR
 * vector. Transform pushes data through a CryptoStream in write mode and reads the output after
 * the stream is disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Xunit;

namespace Lantedor.Cryptography.OldEncryption.Tests
{
	public class OldAesTests
	{
		/// <summary>
		/// A fixed key (bytes 1 to 16) and IV (bytes 100 to 115) make each run repeatable.
		/// </summary>
		private static readonly byte[] s_key = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
		private static readonly byte[] s_iv = Enumerable.Range(100, 16).Select(i => (byte)i).ToArray();

		private static byte[] Transform(ICryptoTransform transform, byte[] data)
		{
			var output = new MemoryStream();
			// Disposing the CryptoStream flushes its final block, so output is complete only after
			// this using ends.
			using (var stream = new CryptoStream(output, transform, CryptoStreamMode.Write))
			{
				stream.Write(data, 0, data.Length);
			}
			return output.ToArray();
		}

		private static byte[] Hex(string hex)
		{
			// Each pair of hex digits becomes one byte, read in base 16.
			return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
		}

		[Theory]
		[InlineData(37)]
		[InlineData(0)]
		public void CryptoStream_RoundTrip_KeepsLengthAndGivesInputBack(int length)
		{
			byte[] plain = Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();
			using (var aes = new OldAes())
			{
				byte[] cipher = Transform(aes.CreateEncryptor(s_key, s_iv), plain);
				// 37 bytes in gives 37 out, not 48, so no padding is added, and empty input gives
				// empty output.
				Assert.Equal(length, cipher.Length);
				if (length > 0)
				{
					// Skipped for empty input, where both arrays are empty and so equal.
					Assert.NotEqual(plain, cipher);
				}
				Assert.Equal(plain, Transform(aes.CreateDecryptor(s_key, s_iv), cipher));
			}
		}

		[Fact]
		public void Encrypt_InOneCallOrInPieces_GivesSameBytes_AndTransformIsReusable()
		{
			byte[] plain = Enumerable.Range(0, 613).Select(i => (byte)(i * 13)).ToArray();
			using (var aes = new OldAes())
			using (ICryptoTransform encryptor = aes.CreateEncryptor(s_key, s_iv))
			{
				// This first run ends with a final block, which must reset the transform so that
				// the second run starts again from the IV.
				byte[] whole = Transform(encryptor, plain);

				// The same transform again, after its final block, fed in uneven pieces.
				var pieces = new byte[plain.Length];
				// TransformBlock returns the bytes written. Pieces of 5 and 300 are not multiples
				// of 16, so the transform must carry its position across calls; the last 308 bytes
				// go through TransformFinalBlock at offset 305.
				Assert.Equal(5, encryptor.TransformBlock(plain, 0, 5, pieces, 0));
				Assert.Equal(300, encryptor.TransformBlock(plain, 5, 300, pieces, 5));
				byte[] last = encryptor.TransformFinalBlock(plain, 305, plain.Length - 305);
				Buffer.BlockCopy(last, 0, pieces, 305, last.Length);

				Assert.Equal(whole, pieces);
			}
		}

		[Fact]
		public void KeyAndIVSetThroughProperties_GiveTheNistCtrVector()
		{
			// NIST SP 800-38A, F.5.1 CTR-AES128.Encrypt.
			byte[] plain = Hex("6bc1bee22e409f96e93d7e117393172aae2d8a571e03ac9c9eb76fac45af8e51"
				+ "30c81c46a35ce411e5fbc1191a0a52eff69f2445df4f9b17ad2b417be66c3710");
			byte[] expected = Hex("874d6191b620e3261bef6864990db6ce9806f66b7970fdff8617187bb9fffdff"
				+ "5ae4df3edbd5d35e5b4f09020db03eab1e031dda2fbe03d1792170a0f3009cee");
			using (var aes = new OldAes())
			{
				// Key and IV are set as properties, and the parameterless CreateEncryptor and
				// CreateDecryptor use them.
				aes.Key = Hex("2b3f4c92420bce57e3989dce43c2c7c5");
				aes.IV = Hex("f0f1f2f3f4f5f6f7f8f9fafbfcfdfeff");

				Assert.Equal(expected, Transform(aes.CreateEncryptor(), plain));
				Assert.Equal(plain, Transform(aes.CreateDecryptor(), expected));
			}
		}
	}
}
