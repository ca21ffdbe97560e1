using System;
using System.Security.Cryptography;

namespace Lantedor.Security.Cryptography
{
	/// <summary>
	/// AES in counter mode: the key stream depends only on the byte position since the IV, so the
	/// output has the input's length however the data is split. The final piece starts over at the IV.
	/// </summary>
	public class OldAesEncryptor : IDisposable
	{
		private readonly byte[] m_iv;
		private readonly byte[] m_counter;
		private readonly byte[] m_keyStream;
		private readonly Aes m_aes;
		private readonly ICryptoTransform m_ecb;
		private int m_keyStreamUsed;

		public OldAesEncryptor(byte[] iv, byte[] key)
		{
			m_aes = Aes.Create();
			m_aes.Mode = CipherMode.ECB;
			m_aes.Padding = PaddingMode.None;
			m_aes.Key = key;
			m_ecb = m_aes.CreateEncryptor();
			m_iv = (byte[])iv.Clone();
			m_counter = (byte[])iv.Clone();
			m_keyStream = new byte[m_iv.Length];
			m_keyStreamUsed = m_keyStream.Length;
		}

		public int GetBlockSize()
		{
			return m_iv.Length;
		}

		public int Encrypt(ArraySegment<byte> input, ArraySegment<byte> output)
		{
			for (int i = 0; i < input.Count; i++)
			{
				if (m_keyStreamUsed == m_keyStream.Length)
				{
					m_ecb.TransformBlock(m_counter, 0, m_counter.Length, m_keyStream, 0);
					m_keyStreamUsed = 0;
					// Big-endian increment of the whole counter block.
					for (int j = m_counter.Length - 1; j >= 0 && ++m_counter[j] == 0; j--)
					{
					}
				}

				output.Array[output.Offset + i] = (byte)(input.Array[input.Offset + i] ^ m_keyStream[m_keyStreamUsed++]);
			}

			return input.Count;
		}

		public int Decrypt(ArraySegment<byte> input, ArraySegment<byte> output)
		{
			return Encrypt(input, output);
		}

		public byte[] Encrypt(ArraySegment<byte> input)
		{
			var result = new byte[input.Count];
			Encrypt(input, new ArraySegment<byte>(result));
			Buffer.BlockCopy(m_iv, 0, m_counter, 0, m_iv.Length);
			m_keyStreamUsed = m_keyStream.Length;
			return result;
		}

		public byte[] Decrypt(ArraySegment<byte> input)
		{
			return Encrypt(input);
		}

		public void Dispose()
		{
			m_ecb.Dispose();
			m_aes.Dispose();
		}
	}
}
