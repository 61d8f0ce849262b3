using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace ObraTix.Polhemus.Fastrak
{
	// wrapper to the ::FT_ functions at FtApi.dll, see the Fastrak.NET SDK Manual
	public static class FtDevice
	{
		/// <summary>
		/// Trailing CR, LF and spaces are stripped from the device's text replies.
		/// </summary>
		static readonly char[] commandResponseTrimChars = new [] { '\r', '\n', ' ' };

		/// <summary>
		/// Cached connection state; CheckIsOpen(false) and the EventsSynchronizationContext setter
		/// read it without asking the device again.
		/// </summary>
		static FtApi.ConnectionResult lastConnectionResult = FtApi.ConnectionResult.FT_NO_CONNECTION;

		/// <summary>
		/// Guards creating, checking and stopping the two waiting threads so that two callers
		/// cannot start or stop the same mode at once.
		/// </summary>
		static readonly object lockMode = new object();

		/// <summary>
		/// Milliseconds a waiting thread sleeps after an empty read; it is volatile because the
		/// setter runs on the caller's thread while the readers use it.
		/// </summary>
		static volatile int pollingInterval = 100;

		static readonly char[] sysErrorTrimChars = new[] { '\0', ' ' };

		/// <summary>
		/// Reads continuous output and splits it into CRLF-terminated station lines. In button mode
		/// it first waits for one stylus event, reports it, and then switches to continuous
		/// reading.
		/// </summary>
		sealed class ContinuousWaitingThread : WaitingThread
		{
			// partial data kept between continuous reads
			string bufferedPartialData;

			readonly StylusDataReceived parsedEvent;

			/// <summary>
			/// True while the thread is still waiting for the stylus button; it becomes false once
			/// it has switched to continuous reading.
			/// </summary>
			volatile bool pollingState;

			public ContinuousWaitingThread(SynchronizationContext eventsSynchronizationContext, Action<Exception> exceptionEvent,
				PollingRawDataReceived readEvent, StylusDataReceived parsedEvent, uint bytesToRead, bool waitForStylusButton)
				: base(eventsSynchronizationContext, exceptionEvent, readEvent, bytesToRead)
			{
				bufferedPartialData = null;
				this.parsedEvent = parsedEvent;
				pollingState = waitForStylusButton;
				if (pollingState)
				{
					FtApi.FT_StartStylusPolling();
				}
				else
				{
					FtApi.FT_StartContinuous((int)bytesToRead);
				}
			}

			void ReportData(string blockData)
			{
				StylusData d = StylusData.Parse(blockData);
				// Lines that fail to parse are dropped from the parsed event; they still reach the
				// raw event.
				if (d.DataValid)
				{
					DoEvent(parsedEvent, d); // catch subscriber exceptions
				}
			}

			protected override void Execute()
			{
				while (!Terminated)
				{
					uint bytesRead = pollingState ? FtApi.FT_WaitForStylusActivity(Buffer, BytesToRead) : FtApi.FT_ReadContinuous(Buffer);

					if (!Terminated)
					{
						if (bytesRead > 0)
						{
							if (pollingState)
							{
								// Stylus polling is stopped before continuous mode starts; the
								// ordering of the calls is what switches the device between the
								// two modes.
								FtApi.FT_StopStylusPolling();
								// Stop may run during the native call; returning here stops a new
								// continuous stream from being started after shutdown began.
								if (Terminated)
								{
									return;
								}
								ReportBufferRead(bytesRead);
								// The button sample is reported while pollingState is still true,
								// so it is parsed as one whole record rather than being split on
								// CRLF.
								pollingState = false;
								FtApi.FT_StartContinuous((int)BytesToRead);
							}
							else
							{
								ReportBufferRead(bytesRead);
							}
						}
					}

					// The thread sleeps only after an empty read, so a steady flow of data is read
					// without delay. Event.Set in Stop cuts the sleep short.
					if (!Terminated && bytesRead == 0)
					{
						Event.WaitOne(pollingInterval);
					}
				}
			}

			protected override void ReportParsedStringData(string rawStringData)
			{
				if (parsedEvent == null)
				{
					return;
				}

				if (pollingState)
				{
					ReportData(rawStringData);
				}
				else
				{
					// A line cut off at the end of the previous buffer is joined to the front of
					// this one. Example: "01 ...\r\n02 1.2" leaves "02 1.2" buffered for the next
					// read.
					rawStringData = bufferedPartialData + rawStringData;
					bufferedPartialData = null;

					int lastIndex = 0;
					int foundIndex = -1;
					while (!Terminated && lastIndex < rawStringData.Length)
					{
						foundIndex = rawStringData.IndexOf("\r\n", lastIndex, StringComparison.Ordinal);
						if (foundIndex < 0)
						{
							// incomplete data, expect it will come in the next buffer
							bufferedPartialData = rawStringData.Substring(lastIndex, rawStringData.Length - lastIndex);
							return;
						}

						string s = rawStringData.Substring(lastIndex, foundIndex - lastIndex);
						// The next search starts just after the two-character CRLF.
						lastIndex = foundIndex + "\r\n".Length;
						ReportData(s);
					}
				}
			}

			public override void Stop()
			{
				base.Stop();
				// pollingState tells whether the device is still in button polling or has moved to
				// continuous mode, so that the matching mode is stopped.
				if (pollingState)
				{
					FtApi.FT_StopStylusPolling();
				}
				else
				{
					FtApi.FT_StopContinuous();
				}
			}
		}

		/// <summary>
		/// Waits for stylus button activity and reports each block read as one sample.
		/// </summary>
		sealed class StylusPollingWaitingThread : WaitingThread
		{
			readonly StylusDataReceived parsedEvent;

			public StylusPollingWaitingThread(SynchronizationContext eventsSynchronizationContext, Action<Exception> exceptionEvent,
				PollingRawDataReceived readEvent, StylusDataReceived parsedEvent, uint bytesToRead)
				: base(eventsSynchronizationContext, exceptionEvent, readEvent, bytesToRead)
			{
				this.parsedEvent = parsedEvent;
				FtApi.FT_StartStylusPolling();
			}

			protected override void Execute()
			{
				while (!Terminated)
				{
					uint bytesRead = FtApi.FT_WaitForStylusActivity(Buffer, BytesToRead);
					if (!Terminated && bytesRead > 0)
					{
						ReportBufferRead(bytesRead);
					}

					if (!Terminated && bytesRead == 0)
					{
						Event.WaitOne(pollingInterval);
					}
				}
			}

			protected override void ReportParsedStringData(string rawStringData)
			{
				if (parsedEvent != null)
				{
					// Unlike continuous mode, samples that fail to parse are still raised;
					// subscribers have to check DataValid.
					DoEvent(parsedEvent, StylusData.Parse(rawStringData)); // catch subscriber exceptions
				}
			}

			public override void Stop()
			{
				// Polling is stopped on the device before the thread is joined, which can release
				// a wait blocked in the native call.
				FtApi.FT_StopStylusPolling();
				base.Stop();
			}
		}

		static SynchronizationContext eventsSynchronizationContext;

		static ContinuousWaitingThread threadContinuous;

		static StylusPollingWaitingThread threadStylusPolling;

		static void CheckFtApiResult(int result)
		{
			if (result == 0)
			{
				// The error text has both the literal "/n" and real newlines turned into periods,
				// making it a single line.
				throw new FtApiException(GetLastError().Replace("/n", ".").Replace("\n", ".").Trim());
			}
		}

		/// <summary>
		/// A nonzero error flag means the device reported a fault. BIT error codes that are zero
		/// are shown as spaces, and the system error text has trailing NULs and spaces trimmed.
		/// </summary>
		static void CheckDataStructResult(int result, short[] BITErr, char[] sysError)
		{
			if (result != 0)
			{
				throw new FtApiException(string.Format("BITError: {0}, SysError: {1}",
					new string(BITErr.Select(b => b == 0 ? ' ' : Convert.ToChar(b)).ToArray()),
					new string(sysError).Trim(sysErrorTrimChars)));
			}
		}

		static void CheckIsOpen(bool updateConnectionResult)
		{
			if (updateConnectionResult)
			{
				UpdateLastConnectionResult();
			}

			if (lastConnectionResult == FtApi.ConnectionResult.FT_NO_CONNECTION)
			{
				throw new FtApiException("Device must be connected to perform this operation");
			}
		}

		static void InternalStopContinuous()
		{
			if (threadContinuous != null)
			{
				try
				{
					threadContinuous.Stop();
				}
				finally
				{
					threadContinuous = null;
				}
			}
		}

		static void InternalStopStylusPolling()
		{
			if (threadStylusPolling != null)
			{
				try
				{
					threadStylusPolling.Stop();
				}
				finally
				{
					threadStylusPolling = null;
				}
			}
		}

		static string RemoveCommandResponseEndChars(string text)
		{
			return text == null ? null : text.TrimEnd(commandResponseTrimChars);
		}

		static FtApi.ConnectionResult UpdateLastConnectionResult()
		{
			return lastConnectionResult = FtApi.FT_IsConnected();
		}

		/// <summary>
		/// Open a USB connection to a Fastrak device.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if the connection could not be performed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static void OpenUSBConnection()
		{
			CheckFtApiResult(FtApi.FT_OpenUSBConnection());
			UpdateLastConnectionResult();
		}

		/// <summary>
		/// Open a serial connection to a Fastrak device.
		/// </summary>
		/// <param name="port">Serial port number to connect, like 1 for COM1. Minimum value is 1 for COM1; values above 16 are not supported.</param>
		/// <param name="baud">Serial port baud rate to use. Common values are 9600, 19200, 28800, 38400 and 57600.</param>
		/// <exception cref="FtApiException">Thrown if the connection could not be performed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static void OpenSerialConnection(short port, int baud)
		{
			CheckFtApiResult(FtApi.FT_OpenSerialConnection(port, baud));
			UpdateLastConnectionResult();
		}

		/// <summary>
		/// Check connection state.
		/// </summary>
		/// <returns>The current connection state of the 3-Space device.</returns>
		public static FtApi.ConnectionResult IsConnected()
		{
			return UpdateLastConnectionResult();
		}

		/// <summary>
		/// Closes the 3-Space connection and frees acquired resources. Does nothing if already closed.
		/// </summary>
		public static void CloseConnection()
		{
			// Both reader threads are stopped before the connection closes, so no thread keeps
			// calling into a closed device.
			lock (lockMode)
			{
				InternalStopContinuous();
				InternalStopStylusPolling();
				FtApi.FT_CloseConnection();
				UpdateLastConnectionResult();
			}
		}

		/// <summary>
		/// Read current position of all active stations.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static FtApi.FT_DATA_STRUCT_PNO GetPos()
		{
			CheckIsOpen(false);
			FtApi.FT_DATA_STRUCT_PNO result;
			int r = FtApi.FT_GetPos(out result);
			// The error flag inside the struct is checked before the return code, so a
			// device-reported error is thrown with its BIT and system error details.
			CheckDataStructResult(result.bErrOccurred, result.BITErr, result.SysErr);
			CheckFtApiResult(r);
			return result;
		}

		/// <summary>
		/// Read current orientation of all active stations.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static FtApi.FT_DATA_STRUCT_PNO GetOri()
		{
			CheckIsOpen(false);
			FtApi.FT_DATA_STRUCT_PNO result;
			int r = FtApi.FT_GetOri(out result);
			CheckDataStructResult(result.bErrOccurred, result.BITErr, result.SysErr);
			CheckFtApiResult(r);
			return result;
		}

		/// <summary>
		/// Read current position and orientation of all active stations.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static FtApi.FT_DATA_STRUCT_PNO GetPno()
		{
			CheckIsOpen(false);
			FtApi.FT_DATA_STRUCT_PNO result;
			int r = FtApi.FT_GetPno(out result);
			CheckDataStructResult(result.bErrOccurred, result.BITErr, result.SysErr);
			CheckFtApiResult(r);
			return result;
		}

		/// <summary>
		/// Read orientation direction cosines for all active stations.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static FtApi.FT_DATA_STRUCT_MAT GetDirCos()
		{
			CheckIsOpen(false);
			FtApi.FT_DATA_STRUCT_MAT result;
			int r = FtApi.FT_GetDirCos(out result);
			CheckDataStructResult(result.bErrOccurred, result.BITErr, result.SysErr);
			CheckFtApiResult(r);
			return result;
		}

		/// <summary>
		/// Read raw magnetic vector measurement of the field at each sensor for all active stations. This is in raw sensor output, not in orientation coordinates.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static FtApi.FT_DATA_STRUCT_MAT GetRawBField()
		{
			CheckIsOpen(false);
			FtApi.FT_DATA_STRUCT_MAT result;
			int r = FtApi.FT_GetRawBField(out result);
			CheckDataStructResult(result.bErrOccurred, result.BITErr, result.SysErr);
			CheckFtApiResult(r);
			return result;
		}

		/// <summary>
		/// Read normalized magnetic vector after conversion to orientation frame for all active stations.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static FtApi.FT_DATA_STRUCT_MAT GetNormBField()
		{
			CheckIsOpen(false);
			FtApi.FT_DATA_STRUCT_MAT result;
			int r = FtApi.FT_GetNormBField(out result);
			CheckDataStructResult(result.bErrOccurred, result.BITErr, result.SysErr);
			CheckFtApiResult(r);
			return result;
		}

		/// <summary>
		/// Read status message for the 3-Space device.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static string GetStatus()
		{
			CheckIsOpen(false);
			StringBuilder sb = new StringBuilder(1024);
			// One less than the capacity is passed to the native call, so its text always fits
			// inside the builder.
			FtApi.FT_GetStatus(sb, sb.Capacity-1); // one extra character for safety
			return RemoveCommandResponseEndChars(sb.ToString());
		}

		/// <summary>
		/// Read position and orientation strings directly from the Fastrak and pass them back to the application. Data is returned in the same way that it would come out if the data were read from an ASCII host port.
		/// This function requires the output format to be ASCII in order to work. If not, an error occurs.
		/// </summary>
		/// <param name="activeStations">Set to a combination of FtApi.Station values. This parameter is used to calculate a better estimate of the bufferSize needed to hold the answer.</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static string GetPnoAsc(FtApi.Station? activeStations)
		{
			CheckIsOpen(false);
			// With no station set given, the buffer holds 200 characters; otherwise it holds 47
			// per active station. Example: two stations need 94.
			int bufferSize = activeStations == null ? 200 : (47 * CalculateActiveStationsCount(activeStations.Value));
			StringBuilder sb = new StringBuilder(bufferSize + 1); // 1 extra character for safety
			FtApi.FT_GetPnoAsc(sb, bufferSize);
			return RemoveCommandResponseEndChars(sb.ToString());
		}

		/// <summary>
		/// Read position string directly from the Fastrak and pass it back to the application. Data is returned in the same way that it would come out if the data were read from an ASCII host port.
		/// This function requires the output format to be ASCII in order to work. If not, an error occurs.
		/// </summary>
		/// <param name="activeStations">Set to a combination of FtApi.Station values. This parameter is used to calculate a better estimate of the bufferSize needed to hold the answer.</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static string GetPosAsc(FtApi.Station? activeStations)
		{
			CheckIsOpen(false);
			// With no station set given, the buffer holds 120 characters; otherwise it holds 26
			// per station. Example: three stations need 78.
			int bufferSize = activeStations == null ? 120 : (26 * CalculateActiveStationsCount(activeStations.Value));
			StringBuilder sb = new StringBuilder(bufferSize + 1); // 1 extra character for safety
			FtApi.FT_GetPosAsc(sb, bufferSize);
			return RemoveCommandResponseEndChars(sb.ToString());
		}

		/// <summary>
		/// Read orientation string directly from the Fastrak and pass it back to the application. Data is returned in the same way that it would come out if the data were read from an ASCII host port.
		/// This function requires the output format to be ASCII in order to work. If not, an error occurs.
		/// </summary>
		/// <param name="activeStations">Set to a combination of FtApi.Station values. This parameter is used to calculate a better estimate of the bufferSize needed to hold the answer.</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static string GetOriAsc(FtApi.Station? activeStations)
		{
			CheckIsOpen(false);
			int bufferSize = activeStations == null ? 120 : (26 * CalculateActiveStationsCount(activeStations.Value));
			StringBuilder sb = new StringBuilder(bufferSize + 1); // 1 extra character for safety
			FtApi.FT_GetOriAsc(sb, bufferSize);
			return RemoveCommandResponseEndChars(sb.ToString());
		}

		/// <summary>
		/// Sets the desired output format for the remote 3-Space device.
		/// </summary>
		/// <param name="newFormat">Desired output format for the remote 3-Space device.</param>
		/// <returns>The output format of the remote connected to the API (the actual output format), regardless if newFormat was valid.</returns>
		public static FtApi.FT_OUTPUTDESC_STRUCT SetOutputFormat(FtApi.FT_OUTPUTDESC_STRUCT newFormat)
		{
			// The connection state is refreshed here, unlike the data reads, which trust the
			// cached value.
			CheckIsOpen(true);
			FtApi.FT_OUTPUTDESC_STRUCT result;
			FtApi.FT_SetOutputFormat(ref newFormat, out result);
			return result;
		}

		/// <summary>
		/// Allows direct command of the Fastrak device by the user. Available commands are specified in the Fastrak Operation Manual and Quick Reference Guide.
		/// </summary>
		/// <param name="command">Fastrak command to send. Use the least number of characters possible for a quicker response.</param>
		/// <param name="expectResponse">
		/// False if the operation doesn't return data. In this case the function simply returns null.
		/// True if the operation returns data. The data will be transferred to the return value.
		/// </param>
		/// <exception cref="FtApiException">Thrown if there was an error in the remote 3-Space device sending the data back.</exception>
		public static string GenericFTCommand(string command, bool expectResponse)
		{
			CheckIsOpen(true);

			if (string.IsNullOrEmpty(command))
			{
				throw new ArgumentException("Empty command", "command");
			}

			// The device expects every command to end with a carriage return.
			command += '\r'; // see the API manual

			byte[] buffer = expectResponse ? new byte[1024] : null;
			int bufferSize = expectResponse ? (buffer.Length - 1) : 0; // 1 extra character for safety
			int result = FtApi.FT_GenFTCommand(command, buffer, bufferSize);
			// A result of FT_ERROR means failure; CheckFtApiResult(0) then throws with the API's last
			// error text. Any other value is taken as the number of bytes returned.
			if (result == FtApi.FT_ERROR)
			{
				CheckFtApiResult(0);
			}

			return expectResponse ? RemoveCommandResponseEndChars(Encoding.ASCII.GetString(buffer, 0, result)) : null;
		}

		/// <summary>
		/// Enable or disable boresight reference.
		/// </summary>
		/// <param name="enable">"true" to enable boresight, "false" to disable.</param>
		/// <param name="stations">Logical OR'ed Station values corresponding to the stations to enable or disable boresight reference for.</param>
		/// <param name="euler">Euler angles to set boresight reference to. Use null if passing "false" in the enable parameter.</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static void SetBoresight(bool enable, FtApi.Station stations, FtApi.FT_EULER_STRUCT? euler)
		{
			CheckIsOpen(false);
			// A null euler passes a null pointer to the native call.
			FtApi.FT_EULER_STRUCT angles = euler.GetValueOrDefault();
			CheckFtApiResult(euler == null ? FtApi.FT_SetBoresight(enable, stations, IntPtr.Zero) : FtApi.FT_SetBoresight(enable, stations, ref angles));
		}

		/// <summary>
		/// Read boresight reference angles.
		/// </summary>
		/// <param name="station">Single station to query for the angles.</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static FtApi.FT_EULER_STRUCT GetBoresightRefAngles(FtApi.Station station)
		{
			CheckIsOpen(false);
			FtApi.FT_EULER_STRUCT result;
			// The device takes a station number (STATION_3 is station 3); of several flags the
			// lowest station is read, of none station 0, which the device refuses.
			CheckFtApiResult(FtApi.FT_GetBoresightRefAngles(out result, (short)Enumerable.Range(1, 4).FirstOrDefault(n => station.HasFlag((FtApi.Station)(1 << n - 1)))));
			return result;
		}

		/// <summary>
		///Set station alignment reference frame as specified by the PAS parameter.
		/// </summary>
		/// <param name="pas">The alignment specification.</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static void SetAlignment(FtApi.FT_ALIGNMENT_STRUCT pas)
		{
			CheckIsOpen(false);
			CheckFtApiResult(FtApi.FT_SetAlignment(ref pas));
		}

		/// <summary>
		/// Set the station source rotation angles.
		/// </summary>
		/// <param name="eul">Euler angles to set as source rotation.</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static void SetSourceRotation(FtApi.FT_EULER_STRUCT eul)
		{
			CheckIsOpen(false);
			CheckFtApiResult(FtApi.FT_SetSourceRotation(ref eul));
		}

		/// <summary>
		/// Returns the source rotation angles for the device.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static FtApi.FT_EULER_STRUCT GetSourceRotation()
		{
			CheckIsOpen(false);
			FtApi.FT_EULER_STRUCT result;
			CheckFtApiResult(FtApi.FT_GetSourceRotation(out result));
			return result;
		}

		/// <summary>
		/// Sets units for both position and orientation, to either Metric or English measurement. This defaults to English units when the Fastrak is powered on, unless
		/// the client software uses this API function to specify Metrics units.
		/// </summary>
		/// <param name="unit">FT_METRIC or FT_ENGLISH</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static void SetUnits(FtApi.Unit unit)
		{
			CheckIsOpen(false);
			CheckFtApiResult(FtApi.FT_SetUnits(unit));
		}

		/// <summary>
		/// Sets the output format for all stations in either an ASCII or Binary configuration (see Section 3.1.1 of the Fastrak Manual). If ASCII format is chosen, the Fastrak stores the current data format from FT_SetOutputFormat and uses it to
		/// encode the position and orientation data.
		/// </summary>
		/// <param name="format">The output format. FT_ASCII or FT_BINARY.</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static void SetFormat(FtApi.OutputFormat format)
		{
			CheckIsOpen(false);
			CheckFtApiResult(FtApi.FT_SetFormat(format));
		}

		/// <summary>
		/// Resets the 3-Space device to factory defaults. This operation also saves new factory defaults to the unit.
		/// </summary>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static void ResetToDefaults()
		{
			CheckIsOpen(false);
			CheckFtApiResult(FtApi.FT_ResetToDefaults());
		}

		/// <summary>
		/// Reads the stations that the 3-Space device is set to report from.
		/// Multiple station information can be a combination of all stations, or a subset of stations.
		/// </summary>
		public static FtApi.Station GetActiveSta()
		{
			// Unlike the other calls, this one does not check for an open connection.
			return FtApi.FT_GetActiveSta();
		}

		/// <summary>
		/// Sets a station or grouping of stations that the 3-Space device should report back to the remote connection. Using FT_SetActiveSta is a two step process. First, FT_SetActiveSta
		/// identifies the stations to be reported. The second step is to use one of the "get" functions such as FT_GetPno to request data and transfer it from the unit to the local program.
		/// </summary>
		/// <param name="station">The stations to be reported</param>
		/// <exception cref="FtApiException">Thrown if data retrieval failed, usually because of an error. Use GetLastError to get the reason.</exception>
		public static void SetActiveSta(FtApi.Station station)
		{
			CheckIsOpen(false);
			CheckFtApiResult(FtApi.FT_SetActiveSta(station));
		}

		/// <summary>
		/// Converts the sum of all the enum values passed as "stations" to how many stations they represent, for example STATION_1 | STATION_2 means 2 stations.
		/// </summary>
		/// <param name="stations">Sum of Station enum values like in STATION_1 + STATION_4</param>
		public static int CalculateActiveStationsCount(FtApi.Station stations)
		{
			// Only STATION_1 to STATION_4 are counted; any other flags add nothing. An empty set
			// counts 0, which makes the ASCII read buffers zero length.
			int result = 0;
			if (stations.HasFlag(FtApi.Station.STATION_1))
			{
				result++;
			}
			if (stations.HasFlag(FtApi.Station.STATION_2))
			{
				result++;
			}
			if (stations.HasFlag(FtApi.Station.STATION_3))
			{
				result++;
			}
			if (stations.HasFlag(FtApi.Station.STATION_4))
			{
				result++;
			}
			return result;
		}

		/// <summary>
		/// Starts the continuous mode. If data events are defined, the events will be raised whenever new data is read by the Fastrak.
		/// </summary>
		/// <param name="waitForStylusButton">
		/// Starts the stylus polling mode, where the communication is paused until the status of the stylus switch is changed in order to save bandwidth resources. This will affect the callback functions as the program
		/// will only transfer data to the applications when this occurs.
		/// </param>
		/// <exception cref="InvalidOperationException">Thrown if the device is already in continuous mode.</exception>
		public static void StartContinuous(bool waitForStylusButton)
		{
			CheckIsOpen(false);
			lock (lockMode)
			{
				if (threadContinuous != null)
				{
					throw new InvalidOperationException("Continuous mode already started");
				}
				// 0x800 bytes are read per continuous block. The handlers are captured now, so
				// events subscribed after this call are not raised until the mode is restarted.
				threadContinuous = new ContinuousWaitingThread(EventsSynchronizationContext, ThreadError, ContinuousRawDataReceived, ContinuousDataReceived, 0x800, waitForStylusButton);
				threadContinuous.Start();
			}
		}

		/// <summary>
		/// Stops the continuous mode.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if the device is not in continuous mode.</exception>
		public static void StopContinuous()
		{
			lock (lockMode)
			{
				if (threadContinuous == null)
				{
					throw new InvalidOperationException("Continuous mode was not started");
				}
				InternalStopContinuous();
			}
		}

		/// <summary>
		/// Tells if the device is in continuous mode.
		/// </summary>
		/// <returns>True if the device is in continuous mode, false otherwise.</returns>
		public static bool IsInContinuousMode()
		{
			lock (lockMode)
			{
				return threadContinuous != null;
			}
		}

		/// <summary>
		/// Starts the stylus polling mode.
		/// </summary>
		public static void StartStylusPolling()
		{
			CheckIsOpen(false);
			// The device is switched to ASCII metric output before polling starts, since Parse
			// expects that fixed-width text.
			StylusData.SetOutputFormat();

			lock (lockMode)
			{
				if (threadStylusPolling != null)
				{
					throw new InvalidOperationException("Stylus polling mode already started");
				}
				// 0x100 bytes are read per stylus block; the handlers are captured at start, as in
				// continuous mode.
				threadStylusPolling = new StylusPollingWaitingThread(EventsSynchronizationContext, ThreadError, StylusRawDataReceived, StylusDataReceived, 0x100);
				threadStylusPolling.Start();
			}
		}

		/// <summary>
		/// Stops the stylus polling mode.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if the device is not in stylus polling mode.</exception>
		public static void StopStylusPolling()
		{
			lock (lockMode)
			{
				if (threadStylusPolling == null)
				{
					throw new InvalidOperationException("Stylus polling mode was not started");
				}
				InternalStopStylusPolling();
			}
		}

		/// <summary>
		/// Tells if the device is in stylus polling mode.
		/// </summary>
		/// <returns>True if the device is in stylus polling mode, false otherwise.</returns>
		public static bool IsInStylusPollingMode()
		{
			lock (lockMode)
			{
				return threadStylusPolling != null;
			}
		}

		/// <summary>
		/// Tells if the device is in any of the polling modes.
		/// </summary>
		/// <returns>True if the device is in either continuous/stylus polling mode, false otherwise.</returns>
		public static bool IsInAnyPollingMode()
		{
			lock (lockMode)
			{
				return threadStylusPolling != null || threadContinuous != null;
			}
		}

		/// <summary>
		/// The interval in milliseconds used when waiting for new data in either the stylus polling/continuous modes.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when the polling interval is not a valid value (like zero or less).</exception>
		public static int PollingInterval
		{
			get { return pollingInterval; }
			set
			{
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("PollingInterval");
				}
				pollingInterval = value;
			}
		}

		/// <summary>
		/// Allows retrieval of any recent errors from the 3-Space API.
		/// </summary>
		public static string GetLastError()
		{
			StringBuilder sb = new StringBuilder(201);
			FtApi.FT_GetLastError(sb);
			return sb.ToString();
		}

		/// <summary>
		/// Fired when valid stylus data is parsed in continuous mode.
		/// </summary>
		public static event StylusDataReceived ContinuousDataReceived;

		/// <summary>
		/// Fired with the raw data read in continuous mode.
		/// </summary>
		public static event PollingRawDataReceived ContinuousRawDataReceived;

		/// <summary>
		/// Fired when new stylus data is read in stylus polling mode.
		/// </summary>
		public static event StylusDataReceived StylusDataReceived;

		/// <summary>
		/// Fired with the raw data read in stylus polling mode.
		/// </summary>
		public static event PollingRawDataReceived StylusRawDataReceived;

		/// <summary>
		/// Fired when a big runtime exception occurs in one of the waiting threads while in continuous/data polling mode.
		/// </summary>
		public static event Action<Exception> ThreadError;

		/// <summary>
		/// Used to specify the synchronization context used when firing events from the waiting threads.
		/// On Windows Forms it's usually System.Windows.Forms.WindowsFormsSynchronizationContext.Current, WPF uses System.Windows.Threading.DispatcherSynchronizationContext.
		/// By default this value is null meaning events will be fired as soon as they are ready.
		/// </summary>
		/// <exception cref="InvalidOperationException">Is thrown when this value is set when a connection is open.</exception>
		public static SynchronizationContext EventsSynchronizationContext
		{
			get { return eventsSynchronizationContext; }
			set
			{
				// The context is handed to each thread when it starts, so it may only change while
				// the cached state says there is no connection.
				if (lastConnectionResult != FtApi.ConnectionResult.FT_NO_CONNECTION)
				{
					throw new InvalidOperationException("Can not change EventsSynchronizationContext when connection is open");
				}
				eventsSynchronizationContext = value;
			}
		}

		/// <summary>
		/// Used to know if the device will fire events from the waiting threads use a synchronization context.
		/// </summary>
		public static bool SynchronizedEvents
		{
			get { return EventsSynchronizationContext != null; }
		}
	}
}
