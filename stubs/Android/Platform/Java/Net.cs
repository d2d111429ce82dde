// Stand-in for Java.Net of Xamarin.Android (Mono.Android): the socket exceptions the Android HTTP handler throws.
namespace Java.Net
{
	public class SocketException : Java.IO.IOException
	{
		public SocketException(string message) : base(message)
		{
		}
	}

	public class ConnectException : SocketException
	{
		public ConnectException(string message) : base(message)
		{
		}
	}

	public class NoRouteToHostException : SocketException
	{
		public NoRouteToHostException(string message) : base(message)
		{
		}
	}

	public class UnknownHostException : Java.IO.IOException
	{
		public UnknownHostException(string message) : base(message)
		{
		}
	}

	public class SocketTimeoutException : Java.IO.InterruptedIOException
	{
		public SocketTimeoutException(string message) : base(message)
		{
		}
	}
}
