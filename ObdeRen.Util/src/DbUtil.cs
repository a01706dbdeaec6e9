/*
 * Returns the value of one named parameter in a connection string, or null when the name is absent
 * or extraction throws; any exception is logged through Context rather than rethrown.
 */
using System;
using System.Linq;
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.Util
{
	public static class DbUtil
	{
		public static string GetParameterValueFromConnectionString(string parameterName, string connectionString, string separator=";")
		{
			string parameterValue = null;
			try
			{
				Int32 parameterStart = connectionString.IndexOf(parameterName, 0, StringComparison.InvariantCultureIgnoreCase);
				if (parameterStart != -1)
				{
					// The value is read as the text one character past the name up to the next
					// separator, or up to the end of the string when no separator follows. For
					// "Server=abc;Db=x" and "Server", the start is 6, the separator is at 10, so
					// length is 10-6-1=3 and Substring(7,3) gives "abc".
					Int32 dataSourceStart = parameterStart + parameterName.Length;
					Int32 length = 0;

					Int32 dataSourceEnd = connectionString.IndexOf(separator, dataSourceStart,
							 StringComparison.InvariantCultureIgnoreCase);
					if (dataSourceEnd == -1)                                       //dataSourceEnd is the last parameter
						length = connectionString.Length - dataSourceStart - 1;
					else                                                            //dataSourceEnd is a terminating semi-colon
						length = dataSourceEnd - dataSourceStart - 1;
					parameterValue = connectionString.Substring(dataSourceStart + 1, length);
				}
			}
			catch (Exception e)
			{
				Context.GenericContext("Error extracting paramater name from Connection String.").Log();
				Context.GenericContext("Exception Message: " + e.Message).Log();
			}
			return parameterValue;
		}
	}
}
