/*
 * Exception that carries a caller-supplied message, derived from ApplicationException.
 */
using System;

namespace CCMDataAccess
{
	public class InvalidFileException : System.ApplicationException
	{
		public InvalidFileException(string msg): base(msg)
		{
		}
	}
}
