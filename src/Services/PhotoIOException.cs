/*
 * Defines four photo-related error types: no camera, photo capture not supported, and missing
 * storage or camera permission. Each derives from LocalizedException, passes its resource string
 * to the base constructor as the message, and returns that same string from
 * LocalizedDisplayMessage. All four follow one identical pattern.
 */
using System;
using Zalvidor.Util;
using Zalvidor.Resources;
using System.Runtime.Serialization;

namespace Zalvidor.Services
{
    [Serializable]
    public class NoCameraAvailableException : LocalizedException
    {
        public NoCameraAvailableException() : base(Strings.PhotoErrorNoCameraAvailable)
        {
        }
        /// <summary>
        /// Wrapping keeps the underlying error as InnerException, while callers still see the fixed
        /// resource message.
        /// </summary>
        public NoCameraAvailableException(Exception innerException) : base(Strings.PhotoErrorNoCameraAvailable, innerException)
        {
        }
        /// <summary>
        /// The serialization runtime calls this constructor to rebuild a [Serializable] exception,
        /// and deserializing fails without it.
        /// </summary>
        protected NoCameraAvailableException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Reads the resource on every access instead of storing it, so the displayed text never
        /// comes from serialized state.
        /// </summary>
        public override string LocalizedDisplayMessage
        {
            get { return Strings.PhotoErrorNoCameraAvailable; }
        }
    }

    [Serializable]
    public class TakePhotoNotSupportedException : LocalizedException
    {
        public TakePhotoNotSupportedException() : base(Strings.PhotoErrorTakePhotoNotSupported)
        {
        }
        public TakePhotoNotSupportedException(Exception innerException) : base(Strings.PhotoErrorTakePhotoNotSupported, innerException)
        {
        }
        protected TakePhotoNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string LocalizedDisplayMessage
        {
            get { return Strings.PhotoErrorTakePhotoNotSupported; }
        }
    }

    [Serializable]
    public class NoStoragePermissionException : LocalizedException
    {
        public NoStoragePermissionException() : base(Strings.PhotoErrorNoStoragePermission)
        {
        }
        public NoStoragePermissionException(Exception innerException) : base(Strings.PhotoErrorNoStoragePermission, innerException)
        {
        }
        protected NoStoragePermissionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string LocalizedDisplayMessage
        {
            get { return Strings.PhotoErrorNoStoragePermission; }
        }
    }

    [Serializable]
    public class NoCameraPermissionException : LocalizedException
    {
        public NoCameraPermissionException() : base(Strings.PhotoErrorNoCameraPermission)
        {
        }
        public NoCameraPermissionException(Exception innerException) : base(Strings.PhotoErrorNoCameraPermission, innerException)
        {
        }
        /// <summary>
        /// This is the same deserialization constructor that the other three types declare.
        /// </summary>
        protected NoCameraPermissionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string LocalizedDisplayMessage
        {
            get { return Strings.PhotoErrorNoCameraPermission; }
        }
    }
}
