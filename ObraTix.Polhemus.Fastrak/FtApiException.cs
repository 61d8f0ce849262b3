/*
 * Exception raised when a Fastrak device API call or read fails.
 */
using System;

namespace ObraTix.Polhemus.Fastrak
{
	public class FtApiException : ApplicationException
	{
		public FtApiException(string message)
			: base(message)
		{
		}
	}
}
