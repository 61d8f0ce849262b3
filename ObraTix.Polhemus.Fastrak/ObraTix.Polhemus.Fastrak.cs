/*
 * Exposes the native FtApi.dll tracker library to .NET through P/Invoke declarations, together
 * with structures and enumerations laid out to match the native arguments. Callers either fill a
 * structure and pass it by reference to a setter, or pass an out structure that the marshaller
 * allocates and copies back after a getter returns. Text results come back through caller-sized
 * StringBuilder or byte buffers. Every import uses the Cdecl convention and an exact entry-point
 * symbol. The imports are internal, so only code in this assembly reaches the native library,
 * while the data types are public.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ObraTix.Polhemus.Fastrak
{
	/// <summary>
	/// Static holder of constants, nested types and extern methods only; it keeps no managed state,
	/// so nothing here tracks whether a connection is open.
	/// </summary>
	public static class FtApi
	{
		/// <summary>
		/// Value -1, exposed for callers to compare with the int results of the imports; nothing in
		/// this class performs that comparison itself.
		/// </summary>
		public const int FT_ERROR = -1;

		/// <summary>
		/// Resolved by the runtime's normal library search the first time an import is called, so a
		/// missing DLL surfaces as DllNotFoundException at that call rather than at startup.
		/// </summary>
		private const string FtApiDllName = "FtApi.dll";

		#region Structures

		/// <summary>
		/// Three 4-byte floats in declaration order, 12 bytes natively; the R4 attributes restate
		/// the default float marshalling.
		/// </summary>
		public struct FT_EULER_STRUCT
		{
			[MarshalAs(UnmanagedType.R4)]
			public float az;

			[MarshalAs(UnmanagedType.R4)]
			public float el;

			[MarshalAs(UnmanagedType.R4)]
			public float roll;

			/// <summary>
			/// string.Format without a provider uses the current culture, so the decimal separator
			/// in this text can be a comma on some systems.
			/// </summary>
			public override string ToString()
			{
				return string.Format("az: {0}, el: {1}, roll: {2}", az, el, roll);
			}
		}

		/// <summary>
		/// Same 12-byte layout as FT_POINT, so the two match byte for byte, but C# will not assign
		/// one to the other without copying fields.
		/// </summary>
		public struct FT_VECTOR
		{
			[MarshalAs(UnmanagedType.R4)]
			public float x;

			[MarshalAs(UnmanagedType.R4)]
			public float y;

			[MarshalAs(UnmanagedType.R4)]
			public float z;

			public override string ToString()
			{
				return string.Format("x: {0}, y: {1}, z: {2}", x, y, z);
			}
		}

		public struct FT_POINT
		{
			[MarshalAs(UnmanagedType.R4)]
			public float x;

			[MarshalAs(UnmanagedType.R4)]
			public float y;

			[MarshalAs(UnmanagedType.R4)]
			public float z;

			public override string ToString()
			{
				return string.Format("x: {0}, y: {1}, z: {2}", x, y, z);
			}
		}

		/// <summary>
		/// Position floats come first and angles after, 24 bytes in all; the order must match
		/// native memory, since FT_DATA_STRUCT_PNO embeds four of these back to back (96 bytes).
		/// </summary>
		public struct FT_PNO_DATA_STRUCT
		{
			[MarshalAs(UnmanagedType.R4)]
			public float x;

			[MarshalAs(UnmanagedType.R4)]
			public float y;

			[MarshalAs(UnmanagedType.R4)]
			public float z;

			[MarshalAs(UnmanagedType.R4)]
			public float az;

			[MarshalAs(UnmanagedType.R4)]
			public float el;

			[MarshalAs(UnmanagedType.R4)]
			public float roll;

			public override string ToString()
			{
				return string.Format("x: {0}, y: {1}, z: {2}, az: {3}, el: {4}, roll: {5}", x, y, z, az, el, roll);
			}
		}

		/// <summary>
		/// Four floats, 16 bytes, marshalled in declaration order.
		/// </summary>
		public struct FT_QUAT_STRUCT
		{
			[MarshalAs(UnmanagedType.R4)]
			public float q1;

			[MarshalAs(UnmanagedType.R4)]
			public float q2;

			[MarshalAs(UnmanagedType.R4)]
			public float q3;

			[MarshalAs(UnmanagedType.R4)]
			public float q4;

			public override string ToString()
			{
				return string.Format("q1: {0}, q2: {1}, q3: {2}, q4: {3}", q1, q2, q3, q4);
			}
		}

		/// <summary>
		/// Two 2-byte enums followed by four floats, so natural alignment adds no padding: type at
		/// 0, value at 2, f at 4, fLow at 8, fHigh at 12, factor at 16, 20 bytes total.
		/// </summary>
		public struct FT_FILTER_STRUCT
		{
			public PresetFilterType type;   // Attitude or Position
			/// <summary>
			/// Stored as a 2-byte short; a number outside the named members still marshals
			/// unchanged, because enum values are not range-checked.
			/// </summary>
			public PresetFilterValue value;
			[MarshalAs(UnmanagedType.R4)]
			public float f;
			[MarshalAs(UnmanagedType.R4)]
			public float fLow;
			[MarshalAs(UnmanagedType.R4)]
			public float fHigh;
			[MarshalAs(UnmanagedType.R4)]
			public float factor;

			public override string ToString()
			{
				return string.Format("type: {0}, value: {1}, f: {2}, fLow: {3}, fHigh: {4}, factor: {5}", type, value, f, fLow, fHigh, factor);
			}
		}

		#region Unions

		/// <summary>
		/// Union: ang and pt both begin at offset 0 and each is three floats, so az shares storage
		/// with x, el with y and roll with z; writing one view overwrites the other, and the whole
		/// struct stays 12 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct FT_EULER_POINT
		{
			[FieldOffset(0)]
			public FT_EULER_STRUCT ang;

			[FieldOffset(0)]
			public FT_POINT pt;
		}

		#endregion

		#endregion

		#region Enumerations

		/// <summary>
		/// Passed as an int to FT_SetUnits; the values are 1 and 2, so default(Unit) is 0 and names
		/// no member.
		/// </summary>
		public enum Unit : int
		{
			FT_METRIC = 0x1,
			FT_ENGLISH = 0x2
		}

		/// <summary>
		/// Return type of FT_IsConnected; zero is FT_NO_CONNECTION, so result != FT_NO_CONNECTION
		/// tests for any link, and an unexpected native number still converts, just without a name.
		/// </summary>
		public enum ConnectionResult : int
		{
			FT_NO_CONNECTION = 0x0,
			FT_RS232_CONNECTION = 0x1,
			FT_USB_CONNECTION = 0x2
		}

		/// <summary>
		/// Byte-sized, yet FT_GetSync returns a plain int, so comparing the two needs an explicit
		/// cast.
		/// </summary>
		public enum SynchronizationMode : byte
		{
			SYNC_INTERNAL = 0x0,
			SYNC_EXTERNAL = 0x1,
			SYNC_VIDEO = 0x2
		}

		/// <summary>
		/// Bit mask with one bit per station; members combine with |, e.g. STATION_1 | STATION_3 =
		/// 0x5. FT_GetBoresightRefAngles, FT_GetAlignment, FT_GetHemisphere and
		/// FT_GetOperationalEnvelope take a short station instead, so a Station needs a cast there.
		/// </summary>
		[Flags]
		public enum Station : byte
		{
			None = 0x0,
			STATION_1 = 0x1,
			STATION_2 = 0x2,
			STATION_3 = 0x4,
			STATION_4 = 0x8,
			/// <summary>
			/// 0xF is 1|2|4|8, so HasFlag(STATION_ALL) is true only when all four station bits are
			/// set.
			/// </summary>
			STATION_ALL = 0xF
		}

		/// <summary>
		/// 2-byte mask stored in FT_OUTPUTDESC_STRUCT.outputFlags; members combine with |.
		/// </summary>
		[Flags]
		public enum OutputFlags : short
		{
			None = 0x0,
			ODS_CUSTOM_OUT = 0x1,
			ODS_CRLF = 0x2,
			ODS_XYZ = 0x4,
			ODS_AER = 0x8,
			/// <summary>
			/// Not a separate bit: 0xC equals ODS_XYZ | ODS_AER (0x4 | 0x8), so setting it sets
			/// both, and HasFlag(ODS_PNO) holds only when both are present.
			/// </summary>
			ODS_PNO = 0xC,
			ODS_DIRCOS = 0x10,
			ODS_RAWBFIELD = 0x20,
			ODS_QUATERNION = 0x40,
			ODS_NORMBFIELD = 0x100,
			ODS_STYLUS_SW_STATUS = 0x200,
		}

		/// <summary>
		/// Values start at 3, so default(OutputFormat) is 0 and matches no member.
		/// </summary>
		public enum OutputFormat : int
		{
			FT_ASCII = 0x3,
			FT_BINARY = 0x4,
		}

		/// <summary>
		/// Also the selector argument type of FT_GetFilter, passed as a short; default 0 matches no
		/// member.
		/// </summary>
		public enum PresetFilterType : short
		{
			FT_FILT_ATT = 0x1,
			FT_FILT_POS = 0x2,
		}

		/// <summary>
		/// Numbered 3 to 6 and 10 rather than from 0, so a zero-initialised FT_FILTER_STRUCT
		/// carries value 0, which names no member.
		/// </summary>
		public enum PresetFilterValue : short
		{
			FT_FILT_LOW = 3,
			FT_FILT_MED = 4,
			FT_FILT_HEAVY = 5,
			FT_FILT_NONE = 6,
			FT_VALS_SPECIFIED = 10,
		}

		/// <summary>
		/// Short-sized; each of 1 to 6 names one member, and default 0 names none.
		/// </summary>
		public enum Hemishpere : short
		{
			FT_HEM_POSX = 0x1,
			FT_HEM_NEGX = 0x2,
			FT_HEM_POSY = 0x3,
			FT_HEM_NEGY = 0x4,
			FT_HEM_POSZ = 0x5,
			FT_HEM_NEGZ = 0x6,
		}

		/// <summary>
		/// Byte-sized; used both inside FT_ENVELOPE_STRUCT and as an argument of
		/// FT_GetOperationalEnvelope.
		/// </summary>
		public enum Envelope : byte
		{
			FT_ENV_ANG = 0x1,
			FT_ENV_POS = 0x2,
		}

		#endregion

		#region Structures

		#region FT_ALIGNMENT_STRUCT

		/// <summary>
		/// bmStation is one byte at offset 0, followed by three padding bytes so origin aligns at
		/// 4; origin spans 4 to 15, xDir 16 to 27, yDir 28 to 39, 40 bytes in all.
		/// </summary>
		public struct FT_ALIGNMENT_STRUCT
		{
			public Station bmStation;
			public FT_POINT origin;
			public FT_VECTOR xDir;
			public FT_VECTOR yDir;
		}

		#endregion

		#region FT_DATA_STRUCT_MAT

		/// <summary>
		/// Shares its leading fields with FT_DATA_STRUCT_PNO and differs only in the trailing
		/// array; after an out call the marshaller creates every array at exactly its SizeConst
		/// length.
		/// </summary>
		public struct FT_DATA_STRUCT_MAT
		{
			/// short[4]
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public short[] BITErr;
			/// <summary>
			/// 200 elements inlined in the structure rather than a pointer; all 200 are copied back
			/// whatever the length of the text in them.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
			public char[] SysErr;
			/// <summary>
			/// A 4-byte int, not a bool, so test it against zero.
			/// </summary>
			public int bErrOccurred;
			public short numSta;
			/// <summary>
			/// U1 keeps the mask at one byte, matching Station's byte base type.
			/// </summary>
			[MarshalAs(UnmanagedType.U1)]
			public Station bmActSta;
			/// FT_MATRIX_DATA_STRUCT[4]
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public FT_MATRIX_DATA_STRUCT[] matInfo;
		}

		#endregion

		#region FT_DATA_STRUCT_PNO

		/// <summary>
		/// Filled by FT_GetPos, FT_GetOri and FT_GetPno; pnoInfo always comes back with four
		/// entries of six floats each.
		/// </summary>
		public struct FT_DATA_STRUCT_PNO
		{
			/// short[4]
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public short[] BITErr;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
			public char[] SysErr;
			public int bErrOccurred;
			public short numSta;
			[MarshalAs(UnmanagedType.U1)]
			public Station bmActSta;
			/// FT_PNO_DATA_STRUCT[4]
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public FT_PNO_DATA_STRUCT[] pnoInfo;
		}

		#endregion

		#region FT_DATA_STRUCT_QUAT

		public struct FT_DATA_STRUCT_QUAT
		{
			/// short[4]
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public short[] BITErr;
			/// char[200]
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
			public char[] SysErr;
			public int bErrOccurred;
			public short numSta;
			[MarshalAs(UnmanagedType.U1)]
			public Station bmActSta;
			/// FT_QUAT_STRUCT[4]
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public FT_QUAT_STRUCT[] quatInfo;
		}

		#endregion

		#region FT_ENVELOPE_STRUCT

		/// <summary>
		/// bmStation and type take one byte each, then two padding bytes before min, which needs
		/// 4-byte alignment: min at 4, max at 16, 28 bytes total.
		/// </summary>
		public struct FT_ENVELOPE_STRUCT
		{
			public Station bmStation;
			public Envelope type;
			/// <summary>
			/// Either view of min and max reads the same three floats; which one a caller uses does
			/// not change what is stored.
			/// </summary>
			public FT_EULER_POINT min;
			public FT_EULER_POINT max;
		}

		#endregion

		#region FT_HEMISPHERE_STRUCT

		/// <summary>
		/// bmStations is one byte at 0, one padding byte follows, value is a short at 2 and
		/// hemVector starts at 4, 16 bytes total.
		/// </summary>
		public struct FT_HEMISPHERE_STRUCT
		{
			public Station bmStations;
			public Hemishpere value;
			public FT_VECTOR hemVector;
		}

		#endregion

		#region FT_MATRIX_DATA_STRUCT

		/// <summary>
		/// Three inline arrays of three floats, 36 bytes, so matInfo in FT_DATA_STRUCT_MAT takes
		/// 144 bytes; after marshalling, index each array only from 0 to 2.
		/// </summary>
		public struct FT_MATRIX_DATA_STRUCT
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
			public float[] xMat;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
			public float[] yMat;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
			public float[] zMat;
		}

		#endregion

		#region FT_OUTPUTDESC_STRUCT

		/// <summary>
		/// formatString is 200 inline elements, and bBinary and bMetric marshal as 4-byte BOOLs, so
		/// each takes four bytes natively, not one.
		/// </summary>
		public struct FT_OUTPUTDESC_STRUCT
		{
			public Station bmStations;
			public OutputFlags outputFlags;
			/// char[200]
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
			public char[] formatString;
			[MarshalAs(UnmanagedType.Bool)]
			public bool bBinary;
			[MarshalAs(UnmanagedType.Bool)]
			public bool bMetric;
		}

		#endregion

		#endregion

		#region Native Methods

		/// <summary>Attempt to establish a connection</summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_OpenUSBConnection@@YAHXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_OpenUSBConnection();

		/// <summary>Attempt to establish a connection via serial/RS232</summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_OpenSerialConnection@@YAHFH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_OpenSerialConnection(short port, int baud);

		/// <summary>
		/// The native int is returned as ConnectionResult without any validation.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_IsConnected@@YAHXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern ConnectionResult FT_IsConnected();

		/// <summary>Close any active connection(s)</summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_CloseConnection@@YAXXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_CloseConnection();

		#region Data Collection

		/// <summary>
		/// With out, the marshaller hands native code a fresh buffer and builds a new structure
		/// afterwards, so nothing placed in pData before the call reaches native code.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetPos@@YAHPAU_DATA_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetPos(out FT_DATA_STRUCT_PNO pData);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetOri@@YAHPAU_DATA_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetOri(out FT_DATA_STRUCT_PNO pData);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetPno@@YAHPAU_DATA_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetPno(out FT_DATA_STRUCT_PNO pData);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetDirCos@@YAHPAU_DATA_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetDirCos(out FT_DATA_STRUCT_MAT pData);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetRawBField@@YAHPAU_DATA_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetRawBField(out FT_DATA_STRUCT_MAT pData);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetNormBField@@YAHPAU_DATA_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetNormBField(out FT_DATA_STRUCT_MAT pData);

		/// <summary>
		/// The marshaller gives native code a buffer sized to the StringBuilder's capacity, so
		/// respLen should not exceed that capacity; LPStr converts the returned bytes with the
		/// system ANSI code page.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetStatus@@YAXPADH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_GetStatus([Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder status, int respLen);

		#endregion

		#region Configuration and Output

		/// <summary>
		/// Same buffer rule as FT_GetStatus: respLen should stay within the StringBuilder's
		/// capacity.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetPnoAsc@@YAXPADH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_GetPnoAsc([Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder data, int respLen);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetPosAsc@@YAXPADH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_GetPosAsc([Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder data, int respLen);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetOriAsc@@YAXPADH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_GetOriAsc([Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder data, int respLen);

		/// <summary>
		/// pNew is copied in only, while pOld is a new structure copied back after the call.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_SetOutputFormat@@YAXPAU_OUTPUTDESC_STRUCT@@0@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_SetOutputFormat([In] ref FT_OUTPUTDESC_STRUCT pNew, out FT_OUTPUTDESC_STRUCT pOld);
		/// <summary>
		/// Same entry point as the overload above, but the IntPtr passes through unchanged, so the
		/// caller owns and sizes whatever memory it points to.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_SetOutputFormat@@YAXPAU_OUTPUTDESC_STRUCT@@0@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_SetOutputFormat([In] ref FT_OUTPUTDESC_STRUCT pNew, IntPtr pOld);

		/// <summary>
		/// cmd becomes a null-terminated ANSI string for the call; resp is a byte array pinned in
		/// place, so native writes land directly in it, and respLen should stay within resp.Length.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GenFTCommand@@YAHPADPAXH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GenFTCommand([In, MarshalAs(UnmanagedType.LPStr)] string cmd, [In, Out] byte[] resp, int respLen);

		/// <summary>
		/// resp is pinned like in FT_GenFTCommand, and respLen should not exceed resp.Length.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_PrintData@@YAHPAXH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_PrintData([In, Out] byte[] resp, int respLen);

		#endregion

		#region Alignment and Boresight

		/// <summary>
		/// bEnable uses default bool marshalling, a 4-byte BOOL, and pEul is passed by reference as
		/// input only.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_SetBoresight@@YAHHEPAU_EULER_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetBoresight(
			bool bEnable, Station bmStations,
			[In] ref FT_EULER_STRUCT pEul);
		/// <summary>
		/// Raw-pointer variant bound to the same entry point, letting a caller pass a pointer where
		/// the other overload takes a managed FT_EULER_STRUCT.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_SetBoresight@@YAHHEPAU_EULER_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetBoresight(
			bool bEnable, Station bmStations,
			[In] IntPtr pEul);

		/// <summary>
		/// station is a short here, not the byte Station mask, so cast when starting from a Station
		/// value.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetBoresightRefAngles@@YAHPAU_EULER_STRUCT@@F@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetBoresightRefAngles(
			out FT_EULER_STRUCT pe, short station);

		[DllImport(FtApiDllName, EntryPoint = "?FT_SetAlignment@@YAHPAU_ALIGNMENT_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetAlignment([In] ref FT_ALIGNMENT_STRUCT pas);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetAlignment@@YAHPAU_ALIGNMENT_STRUCT@@F@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetAlignment(out FT_ALIGNMENT_STRUCT pas, short station);

		[DllImport(FtApiDllName, EntryPoint = "?FT_ResetAlignment@@YAHE@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_ResetAlignment(Station bmSta);

		#endregion

		#region Filters Hemisphere Error Envelope

		[DllImport(FtApiDllName, EntryPoint = "?FT_SetFilter@@YAHPAU_FILTER_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetFilter([In] ref FT_FILTER_STRUCT pfs);

		/// <summary>
		/// The type argument is the short-sized PresetFilterType, the same enum stored in
		/// FT_FILTER_STRUCT.type.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetFilter@@YAHPAU_FILTER_STRUCT@@F@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetFilter(out FT_FILTER_STRUCT pfs, PresetFilterType type);

		/// <summary>
		/// enableTracking marshals as a 4-byte BOOL, like every bool parameter in this class.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_SetHemisphere@@YAHPAU_HEMISPHERE_STRUCT@@H@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetHemisphere(
			[In] ref FT_HEMISPHERE_STRUCT phs, bool enableTracking);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetHemisphere@@YAHPAU_HEMISPHERE_STRUCT@@F@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetHemisphere(out FT_HEMISPHERE_STRUCT phs, short station);

		[DllImport(FtApiDllName, EntryPoint = "?FT_SetOperationalEnvelope@@YAHPAU_ENVELOPE_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetOperationalEnvelope([In] ref FT_ENVELOPE_STRUCT pes);

		/// <summary>
		/// type passes as a single byte and station as a short.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetOperationalEnvelope@@YAHPAU_ENVELOPE_STRUCT@@EF@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetOperationalEnvelope(out FT_ENVELOPE_STRUCT pes, Envelope type, short station);

		/// <summary>
		/// enable marshals as a 4-byte BOOL.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_EnableCompensation@@YAHH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_EnableCompensation(bool enable);

		#endregion

		#region Transmitter/Stylus Position and Orientation

		/// <summary>
		/// The offset travels by reference as a 12-byte FT_VECTOR, input only.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_SetStylusTipOffsets@@YAHPAU_3DIMPTVECT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetStylusTipOffsets([In] ref FT_VECTOR pOffset);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetStylusTipOffsets@@YAHPAU_3DIMPTVECT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetStylusTipOffsets(out FT_VECTOR pOffset);

		[DllImport(FtApiDllName, EntryPoint = "?FT_SetSourceRotation@@YAHPAU_EULER_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetSourceRotation([In] ref FT_EULER_STRUCT pEul);

		[DllImport(FtApiDllName, EntryPoint = "?FT_GetSourceRotation@@YAHPAU_EULER_STRUCT@@@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetSourceRotation(out FT_EULER_STRUCT pEul);

		#endregion

		#region FASTRAK System Configuration

		[DllImport(FtApiDllName, EntryPoint = "?FT_SetUnits@@YAHH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetUnits(Unit unit);

		[DllImport(FtApiDllName, EntryPoint = "?FT_SetFormat@@YAHH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetFormat(OutputFormat format);

		[DllImport(FtApiDllName, EntryPoint = "?FT_ResetToDefaults@@YAHXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_ResetToDefaults();

		[DllImport(FtApiDllName, EntryPoint = "?FT_SaveToEeprom@@YAHXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SaveToEeprom();

		/// <summary>
		/// bitNum is a short, unlike FT_ClearStationBITs, which takes the byte Station mask.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_ClearBIT@@YAHF@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_ClearBIT(short bitNum);

		[DllImport(FtApiDllName, EntryPoint = "?FT_ClearStationBITs@@YAHE@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_ClearStationBITs(Station station);

		/// <summary>
		/// configStr becomes a null-terminated ANSI string for the call.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_SetConfigCtrl@@YAHPAD@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetConfigCtrl([In, MarshalAs(UnmanagedType.LPStr)] string configStr);

		/// <summary>
		/// No length travels with this buffer, so the capacity the caller gives the StringBuilder
		/// is all the room native code gets.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetConfigCtrl@@YAHPAD@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetConfigCtrl([Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder configStr);

		[DllImport(FtApiDllName, EntryPoint = "?FT_SetSync@@YAHH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetSync(SynchronizationMode sync);

		/// <summary>
		/// Returns an int, although FT_SetSync takes the byte-sized SynchronizationMode.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetSync@@YAHXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_GetSync();

		/// <summary>
		/// The one-byte return is read straight into the Station mask.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetActiveSta@@YAEXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Station FT_GetActiveSta();

		[DllImport(FtApiDllName, EntryPoint = "?FT_SetActiveSta@@YAHE@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_SetActiveSta(Station station);

		#endregion

		#region Advanced Data Collection

		[DllImport(FtApiDllName, EntryPoint = "?FT_StartContinuous@@YAXH@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_StartContinuous(int bytesToRead);

		[DllImport(FtApiDllName, EntryPoint = "?FT_StopContinuous@@YAXXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_StopContinuous();

		/// <summary>
		/// No size accompanies buffer; the array is pinned and native writes go straight into it,
		/// so its length must cover what the call writes, and the uint result is returned
		/// unchanged.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_ReadContinuous@@YAIPAX@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern uint FT_ReadContinuous([In, Out] byte[] buffer);

		[DllImport(FtApiDllName, EntryPoint = "?FT_StartStylusPolling@@YAXXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_StartStylusPolling();

		[DllImport(FtApiDllName, EntryPoint = "?FT_StopStylusPolling@@YAXXZ", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_StopStylusPolling();

		/// <summary>
		/// buf has no [In, Out], yet a byte array is blittable and pinned for the call, so native
		/// writes still appear in it; size is passed separately from buf.Length.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_WaitForStylusActivity@@YAIPAXI@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern uint FT_WaitForStylusActivity(byte[] buf, uint size);

		#endregion

		#region Debug

		/// <summary>
		/// No length parameter here either; the StringBuilder's capacity is the only room native
		/// code has.
		/// </summary>
		[DllImport(FtApiDllName, EntryPoint = "?FT_GetLastError@@YAXPAD@Z", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_GetLastError([Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder buf);

		#endregion

		#endregion
	}
}
