using System;
using System.Runtime.Serialization;

namespace Zalvidor.Util
{
	/// <summary>
	/// Exception with a text that can be shown to the user. Unless a subclass says otherwise, that
	/// text is the message.
	/// </summary>
	[Serializable]
	public abstract class LocalizedException : Exception
	{
		protected LocalizedException()
		{
		}

		protected LocalizedException(string message)
			: base(message)
		{
		}

		protected LocalizedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected LocalizedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public virtual string LocalizedDisplayMessage
		{
			get { return Message; }
		}
	}
}
