/*
 * Declares three exception types that derive directly from Exception and add no members, so
 * callers can catch each one separately while the message and inner cause pass unchanged to the
 * base constructors.
 */
using System;

namespace Zalvidor.Droid.GalviLor.AdapterViews
{
	public class TooManyDecorViewsException : Exception
	{

		public TooManyDecorViewsException()
		{
		}

		public TooManyDecorViewsException(string msg) : base(msg)
		{
		}

		/// <summary>
		/// Keeps the causing exception as InnerException, so its stack trace survives when the
		/// error is rethrown as this type.
		/// </summary>
		public TooManyDecorViewsException(string msg, Exception cause) : base(msg, cause)
		{
		}
		}
}


namespace Zalvidor.Droid.GalviLor.AdapterViews
{

	public class InvalidViewTypeException : Exception
	{

		

		public InvalidViewTypeException()
		{
		}

		public InvalidViewTypeException(string msg) : base(msg)
		{
		}

		public InvalidViewTypeException(string msg, Exception cause) : base(msg, cause)
		{
		}
	}
}


namespace Zalvidor.Droid.GalviLor.AdapterViews
{

	public class RecyclerViewDividerException : Exception
	{

		

		public RecyclerViewDividerException()
		{
		}

		public RecyclerViewDividerException(string msg) : base(msg)
		{
		}

		public RecyclerViewDividerException(string msg, Exception cause) : base(msg, cause)
		{
		}
	}
}
