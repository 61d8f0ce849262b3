using System.Globalization;

namespace ObraTix.Polhemus.Fastrak
{
	public delegate void PollingRawDataReceived(byte[] data);

	public delegate void StylusDataReceived(StylusData data);

	// parsed data for a station, see API manual at 4.1
	public sealed class StylusData
	{
		// parses a regular (not polling) station string, see API manual 4.1
		internal static StylusData Parse(string stringData)
		{
			// Parsing writes into this local struct; result.Data is set to it only after all six
			// values parse.
			FtApi.FT_PNO_DATA_STRUCT d = new FtApi.FT_PNO_DATA_STRUCT();
			StylusData result = new StylusData();
			result.BitError = ' ';
			result.DataValid = false;
			result.Data = new FtApi.FT_PNO_DATA_STRUCT(); // safety
			result.Station = FtApi.Station.None;
			result.RawData = stringData;

			// bailout at incomplete or invalid values
			if (stringData.Length < 45)
			{
				return result;
			}

			byte station;
			if (!byte.TryParse(stringData.Substring(0, 2), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out station))
			{
				return result;
			}
			result.Station = (FtApi.Station)station;

			// The BIT error is the character at index 2, just after the two-digit station number.
			result.BitError = stringData[2];

			// Fields are fixed-width: x, y, z, azimuth, elevation and roll each use 7 characters,
			// starting at offsets 3, 10, 17, 24, 31 and 38.
			if (!float.TryParse(stringData.Substring(3, 7), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out d.x))
			{
				return result;
			}

			if (!float.TryParse(stringData.Substring(10, 7), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out d.y))
			{
				return result;
			}

			if (!float.TryParse(stringData.Substring(17, 7), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out d.z))
			{
				return result;
			}

			if (!float.TryParse(stringData.Substring(24, 7), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out d.az))
			{
				return result;
			}

			if (!float.TryParse(stringData.Substring(31, 7), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out d.el))
			{
				return result;
			}

			if (!float.TryParse(stringData.Substring(38, 7), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out d.roll))
			{
				return result;
			}

			result.DataValid = true;
			result.Data = d;
			return result;
		}

		// fixed output suited for stylus polling processing
		internal static void SetOutputFormat()
		{
			FtApi.FT_OUTPUTDESC_STRUCT osi = new FtApi.FT_OUTPUTDESC_STRUCT();
			osi.bmStations = FtApi.Station.STATION_ALL;
			osi.bBinary = false;
			osi.bMetric = true;
			// The osi description is sent first; the format and unit calls below follow it.
			osi.outputFlags = FtApi.OutputFlags.ODS_CRLF | FtApi.OutputFlags.ODS_XYZ | FtApi.OutputFlags.ODS_AER | FtApi.OutputFlags.ODS_STYLUS_SW_STATUS;
			FtDevice.SetOutputFormat(osi);
			FtDevice.SetFormat(FtApi.OutputFormat.FT_ASCII);
			FtDevice.SetUnits(FtApi.Unit.FT_METRIC);
		}

		/// <summary>
		/// Field "BIT Error" (Built-In Test Error flags, see API manual).
		/// </summary>
		public char BitError { get; private set; }

		/// <summary>
		/// Parsed contents.
		/// </summary>
		public FtApi.FT_PNO_DATA_STRUCT Data { get; private set; }

		/// <summary>
		/// Is "Data" ok or some parse error has occurred?
		/// </summary>
		public bool DataValid { get; private set; }

		/// <summary>
		/// The string parsed in "Data".
		/// </summary>
		public string RawData { get; private set; }

		/// <summary>
		/// True if BIT errors 'k' or 's' are on, see API manual.
		/// </summary>
		public bool ReduceRange { get { return BitError == 'k' || BitError == 's'; } }

		/// <summary>
		/// Station id.
		/// </summary>
		public FtApi.Station Station { get; private set; }

		public override string ToString()
		{
			return string.Format("Station: {0}, BIT Error: {1}, DataValid: {2}, ReduceRange: {3}, Data: {4}", Station, BitError, DataValid, ReduceRange, Data);
		}
	}
}
