using System;

namespace Zalvidor.Model
{
    /// <summary>
    /// A database transaction failed and was rolled back; InnerException is the cause.
    /// </summary>
    public class DBTransactionException : Exception
    {
        public DBTransactionException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
