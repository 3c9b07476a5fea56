/*
 * Exception types with fixed messages, one for corrupt data and one for an invalid parameter.
 */
using System;

namespace SevenZip
{
	internal class DataErrorException : System.ApplicationException
	{
		public DataErrorException() : base("Data Error") { }
	}
	internal class InvalidParamException : System.ApplicationException
	{
		public InvalidParamException() : base("Invalid Parameter") { }
	}
}
