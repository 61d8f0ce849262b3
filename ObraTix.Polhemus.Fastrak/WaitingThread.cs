/*
 * Runs a device-reading loop on its own background thread and hands what it reads to subscribers.
 * Subclasses implement Execute, fill Buffer with up to BytesToRead bytes and call
 * ReportBufferRead. That method sends a copy of the bytes to the raw event and the ASCII text to
 * ReportParsedStringData. Exceptions from Execute or from delivery go to the exception event
 * rather than escaping the thread. Start runs the loop; Stop sets Terminated, wakes Event and
 * joins.
 */
using System;
using System.Text;
using System.Threading;

namespace ObraTix.Polhemus.Fastrak
{
	internal abstract class WaitingThread
	{
		readonly SynchronizationContext eventsSynchronizationContext;

		readonly Action<Exception> exceptionEvent;

		readonly PollingRawDataReceived readEvent;

		volatile bool terminated;

		readonly Thread thread;

		protected readonly uint BytesToRead;

		protected readonly byte[] Buffer;

		protected readonly ManualResetEvent Event;

		protected abstract void Execute();

		public WaitingThread(SynchronizationContext eventsSynchronizationContext, Action<Exception> exceptionEvent,
			PollingRawDataReceived readEvent, uint bytesToRead)
		{
			this.eventsSynchronizationContext = eventsSynchronizationContext;
			this.exceptionEvent = exceptionEvent;
			this.readEvent = readEvent;
			BytesToRead = bytesToRead;
			// The extra byte lets a full read of BytesToRead bytes still fit with room to spare.
			Buffer = new byte[bytesToRead + 1]; // lets have one extra just in case
			Event = new ManualResetEvent(false);
			thread = new Thread(SafeThreadMethod);
			// A background thread does not keep the process alive if Stop is never called.
			thread.IsBackground = true;
			thread.Name = GetType().Name;
			terminated = false;
		}

		void SafeThreadMethod()
		{
			try
			{
				Execute();
			}
			catch (Exception e)
			{
				ReportException(e);
			}
		}

		protected void DoEvent<T>(Action<T> action, T param1)
		{
			if (eventsSynchronizationContext == null)
			{
				action(param1);
			}
			else
			{
				// Send blocks the reading loop until the handler has run on the context.
				eventsSynchronizationContext.Send(state => action((T)state), param1);
			}
		}

		protected void DoEvent(PollingRawDataReceived action, byte[] buffer)
		{
			if (eventsSynchronizationContext == null)
			{
				action(buffer);
			}
			else
			{
				eventsSynchronizationContext.Send(s => action((byte[])s), buffer);
			}
		}

		protected void DoEvent(StylusDataReceived action, StylusData data)
		{
			if (eventsSynchronizationContext == null)
			{
				action(data);
			}
			else
			{
				eventsSynchronizationContext.Send(s => action((StylusData)s), data);
			}
		}

		protected virtual void ReportParsedStringData(string rawStringData)
		{
		}

		protected void ReportBufferRead(uint bytesRead)
		{
			// safeties
			if (bytesRead > BytesToRead)
			{
				// Clamping keeps the copy and the decode inside the requested size; for example,
				// 3000 with BytesToRead 2048 becomes 2048.
				bytesRead = BytesToRead;
			}

			try
			{
				if (readEvent != null)
				{
					// catch subscriber exceptions
					byte[] b = new byte[bytesRead];
					Array.Copy(Buffer, b, bytesRead);
					DoEvent(readEvent, b);
				}

				ReportParsedStringData(Encoding.ASCII.GetString(Buffer, 0, (int)bytesRead));
			}
			catch (Exception e)
			{
				ReportException(e);
			}
		}

		protected void ReportException(Exception e)
		{
			// Aborts caused by Stop are not reported, and any exception thrown by the handler is
			// dropped.
			if (exceptionEvent != null && !(e is ThreadAbortException))
			{
				try
				{
					DoEvent(exceptionEvent, e); // catch subscriber exceptions
				}
				catch
				{
				}
			}
		}

		protected bool Terminated
		{
			get { return terminated; }
		}

		public void Start()
		{
			thread.Start();
		}

		public virtual void Stop()
		{
			terminated = true;
			Event.Set();
			// Waits up to five seconds for Execute to see Terminated, then aborts the thread.
			if (!thread.Join(5000))
			{
				thread.Abort();
			}
			Event.Dispose();
		}
	}
}
