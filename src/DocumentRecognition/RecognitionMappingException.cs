/*
 * Reports errors in mapping recognition results, with an optional inner exception that keeps the
 * original cause.
 */
using System.Xml.Serialization;


using System;


namespace Jalbebex.Common.DeviceIntergration.DocumentRecognition
{
	public class RecognitionMappingException : Exception
	{
		public RecognitionMappingException(string message) : base(message)
		{
			
		}

	    public RecognitionMappingException(string message, Exception innerException)
	        : base(message, innerException)
	    {
	        
	    }
	}
}
