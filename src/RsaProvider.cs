using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Text;
using System.IO;

/// <summary>
/// Holds one public-key RSA provider built from publicKey. Init must run before Encrypt, or
/// _instance is null and Encrypt throws.
/// </summary>
public class RsaProvider
{
	public static RSACryptoServiceProvider _instance;
	public static String publicKey = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQDfgRbAQnhG842oKe/s2odthLUOL89HWWDrM1OB5yAWs1f62VDCGeM4KkywTulVXN08QKa8xpX0WgKaYbWHWkWDnIVWo/dhMzOCdOCOFXEH0c0gMleqX2lr0qIpVLfMSgRRj6KA2MwdOHOly++xy3D+FR6KsNNA1JeQbbQoqpQWAwIDAQAB";

	public static void Init()
	{
		// If the key blob fails any structural check, this stores null and later Encrypt calls
		// throw.
		_instance = CreateRsaProviderFromPublicKey(publicKey);
	}

	/// <summary>
	/// Uses PKCS#1 v1.5 padding (the false argument), so the UTF-8 message may be at most the
	/// modulus length in bytes minus 11. The result is Base64.
	/// </summary>
	public static String Encrypt(String message)
	{
		RSAParameters p1 = _instance.ExportParameters(false);
		string m = Convert.ToBase64String(p1.Exponent);
		byte[] encrptBytes = _instance.Encrypt(Encoding.UTF8.GetBytes(message), false);
		string encrypedm = Convert.ToBase64String(encrptBytes);
		return encrypedm;
	}

	/// <summary>
	/// Both arrays must be non-null. Differing lengths return false, so a short read of the OID
	/// never matches.
	/// </summary>
	public static bool CompareBytearrays(byte[] a, byte[] b)
	{
		if (a.Length != b.Length)
			return false;
		int i = 0;
		foreach (byte c in a)
		{
			if (c != b[i])
				return false;
			i++;
		}
		return true;
	}

	/// <summary>
	/// Parses a DER SubjectPublicKeyInfo blob by hand and returns null on any unexpected tag or
	/// length form.
	/// </summary>
	private static RSACryptoServiceProvider CreateRsaProviderFromPublicKey(String publicKeyString)
	{
		// encoded OID sequence for  PKCS #1 rsaEncryption szOID_RSA_RSA = "1.2.840.113549.1.1.1"
		byte[] seqOid = { 0x30, 0x0D, 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01, 0x05, 0x00 };
		byte[] seq = new byte[15];

		// ---------  Set up stream to read the asn.1 encoded SubjectPublicKeyInfo blob  ------
		byte[] x509key;
		x509key = Convert.FromBase64String(publicKeyString);
		int x509size = x509key.Length;

		// ---------  Set up stream to decode the asn.1 encoded RSA public key  ------
		using (MemoryStream stream = new MemoryStream(x509key))
		{
			using (BinaryReader reader = new BinaryReader(stream))
			{
				byte bt = 0;
				UInt16 twobytes = 0;
				// ReadUInt16 is little-endian, so the DER bytes 30 81 arrive as 0x8130. Only one-
				// and two-byte long-form lengths are accepted, and a short-form length returns
				// null.
				twobytes = reader.ReadUInt16();
				if (twobytes == 0x8130)
					reader.ReadByte();
				else if (twobytes == 0x8230)
					reader.ReadInt16();
				else
					return null;

				seq = reader.ReadBytes(15);     // read the Sequence OID
				if (!CompareBytearrays(seq, seqOid))    // make sure Sequence for OID is correct
					return null;

				twobytes = reader.ReadUInt16();
				if (twobytes == 0x8103) //data read as little endian order (actual data order for Bit String is 03 81)
					reader.ReadByte();  //advance 1 byte
				else if (twobytes == 0x8203)
					reader.ReadInt16(); //advance 2 bytes
				else
					return null;

				bt = reader.ReadByte();
				if (bt != 0x00)     // expect null byte next
					return null;

				twobytes = reader.ReadUInt16();
				if (twobytes == 0x8130) //data read as little endian order (actual data order for Sequence is 30 81)
					reader.ReadByte();  //advance 1 byte
				else if (twobytes == 0x8230)
					reader.ReadInt16(); //advance 2 bytes
				else
					return null;

				twobytes = reader.ReadUInt16();
				byte lowbyte = 0x00;
				byte highbyte = 0x00;

				if (twobytes == 0x8102) //data read as little endian order (actual data order for Integer is 02 81)
					lowbyte = reader.ReadByte();    // read next bytes which is bytes in modulus
				else if (twobytes == 0x8202)
				{
					highbyte = reader.ReadByte();
					lowbyte = reader.ReadByte();
				}
				else
					return null;
				// The modulus length comes from one or two big-endian length bytes, reordered for
				// BitConverter. For example, 02 81 81 gives 129, and stripping a leading zero
				// leaves 128.
				byte[] modint = { lowbyte, highbyte, 0x00, 0x00 };   //reverse byte order since asn.1 key uses big endian order
				int modsize = BitConverter.ToInt32(modint, 0);

				int firstbyte = reader.PeekChar();
				if (firstbyte == 0x00)
				{   //if first byte (highest order) of modulus is zero, don't include it
					reader.ReadByte();  //skip this null byte
					modsize -= 1;   //reduce modulus buffer size by 1
				}

				byte[] modulus = reader.ReadBytes(modsize); //read the modulus bytes

				if (reader.ReadByte() != 0x02)          //expect an Integer for the exponent data
					return null;
				// The exponent length is a single byte, so only exponents up to 255 bytes fit.
				int expbytes = (int)reader.ReadByte();      // should only need one byte for actual exponent data (for all useful values)
				byte[] exponent = reader.ReadBytes(expbytes);

				// ------- create RSACryptoServiceProvider instance and initialize with public key -----
				RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
				RSAParameters RSAKeyInfo = new RSAParameters();
				RSAKeyInfo.Modulus = modulus;
				RSAKeyInfo.Exponent = exponent;
				// Only Modulus and Exponent are set, so this provider can encrypt but not decrypt.
				RSA.ImportParameters(RSAKeyInfo);

				return RSA;
			}

		}
	}
}
