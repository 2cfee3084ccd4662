namespace ComponentAce.Compression.Libs.zlib
{
	/// <summary>
	/// Computes the 32-bit Adler checksum of a byte array.<br/>
	/// This is the checksum algorithm used by the
	/// built-in ZLib compression library.
	/// </summary>
	internal sealed class Adler32
	{
		/// <summary>
		/// Largest prime below 65536. Both sums are reduced modulo it.
		/// </summary>
		private const int BASE = 65521; 
		/// <summary>
		/// Largest block that can be summed before reducing without s2 overflowing 32 bits, so the
		/// modulo runs once per block instead of per byte.
		/// </summary>
		private const int NMAX = 5552; 

		/// <summary>
		/// Creates a new instance of the <c>Adler32</c> class.
		/// </summary>
		public Adler32()
		{
		}

		/// <summary>
		/// Computes the Adler32 checksum for a sequence of bytes.
		/// </summary>
		/// <param name="adler">
		/// The checksum value, which must be 1 initially.
		/// </param>
		/// <param name="buf">
		/// The byte array containing the sequence of bytes
		/// to compute the checksum for.
		/// </param>
		/// <param name="len">
		/// The number of bytes to process.
		/// </param>
		/// <returns>The updated checksum value.</returns>
		/// <remarks>
		/// Based on example code in RFC 1950 - ZLIB Compressed Data Format Specification.
		/// </remarks>
		internal long adler32(long adler, byte[] buf, int index, int len)
		{
			// A null buffer returns the initial value 1 rather than the adler passed in.
			if (buf == null)
			{
				return 1;
			}

			// The low 16 bits hold the byte sum s1. The high 16 bits hold s2, the running total of
			// s1.
			long s1 = adler & 0xffff;
			long s2 = (adler >> 16) & 0xffff;
			int k;

			while (len > 0)
			{
				k = len < NMAX? len : NMAX;
				len -= k;
				// Unrolled by 16. The rest of the block is summed byte by byte below.
				while (k >= 16)
				{
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					s1 += (buf[index++] & 0xff); s2 += s1;  
					k -= 16;
				}
				if (k != 0) 
				{
					do 
					{
						s1+=buf[index++]&0xff; s2+=s1;
					}
					while (--k != 0);
				}
				s1 %= BASE;
				s2 %= BASE;
			}
			// Example: starting from 1, the single byte 0x61 gives s1 = 98 and s2 = 98, so the
			// result is 0x00620062.
			return (s2 << 16) | s1;
		}  
	}
}
