/*
 * Fixes the native credential layout: target at byte 0, scheme at 4, the credentials union at 8,
 * 16 bytes in all.
 */
using System.Runtime.InteropServices;

namespace SharpBits.Base
{
	[StructLayout(LayoutKind.Explicit, Pack = 4, Size = 16)]
	internal struct BG_AUTH_CREDENTIALS
	{
		[FieldOffset(0)]
		public BG_AUTH_TARGET Target;

		[FieldOffset(4)]
		public BG_AUTH_SCHEME Scheme;

		[FieldOffset(8)]
		public BG_AUTH_CREDENTIALS_UNION Credentials;
	}
}
