/*
 * Exposes a cipher through the SymmetricAlgorithm base, declaring 128-bit blocks and 128-, 192- or
 * 256-bit keys with 128 as the default, and hands key and IV to OldAesCryptoTransform for either
 * direction. GenerateKey and GenerateIV each fill 16 random bytes.
 */
using System.Security.Cryptography;

namespace Lantedor.Cryptography.OldEncryption
{
	public class OldAes : SymmetricAlgorithm
	{
		public OldAes()
		{
			LegalBlockSizesValue = new[] { new KeySizes(128, 128, 0) };
			// A step of 64 from 128 to 256 permits key sizes of 128, 192 and 256 bits.
			LegalKeySizesValue = new[] { new KeySizes(128, 256, 64) };
			BlockSizeValue = 128;
			KeySizeValue = 128;
		}

		public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
		{
			return new OldAesCryptoTransform(rgbKey, rgbIV, OldAesCryptoTransform.EncryptionDirection.Encrypt);
		}

		public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
		{
			return new OldAesCryptoTransform(rgbKey, rgbIV, OldAesCryptoTransform.EncryptionDirection.Decrypt);
		}

		public override void GenerateKey()
		{
			KeyValue = new byte[16];
			using (var rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(KeyValue);
			}
		}

		public override void GenerateIV()
		{
			IVValue = new byte[16];
			using (var rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(IVValue);
			}
		}
	}
}
