using System;

namespace Zalvidor.Services
{
    /// <summary>
    /// A notification shown inside the app.
    /// </summary>
    public class InAppNotification
    {
        /// <summary>
        /// The default duration of a notification.
        /// </summary>
        public readonly static TimeSpan DefaultDuration = TimeSpan.FromSeconds(5.0);

        /// <summary>
        /// Every field can also be changed later through its property. The constructors only set
        /// the starting values.
        /// </summary>
        private InAppNotificationStyle _style;
        private string _text;
        private object _image;
        private string _imageUrl;
        private TimeSpan _duration;
        private object _context;

        /// <summary>
        /// The event raised when the notification is shown.
        /// </summary>
        public event Action ShowEvent;

        /// <summary>
        /// The event raised when the notification is hidden.
        /// </summary>
        public event Action HideEvent;

        /// <summary>
        /// The event raised when the notification is clicked.
        /// </summary>
        public event Action ClickEvent;

        /// <summary>
        /// Each public overload sets at most one of image or imageUrl, so a notification never
        /// starts with both. Any duration left out is DefaultDuration, which is 5 seconds.
        /// </summary>
        public InAppNotification(InAppNotificationStyle style, string text)
            : this(style, text, null, null, DefaultDuration, null) {}

        public InAppNotification(InAppNotificationStyle style, string text, TimeSpan duration)
            : this(style, text, null, null, duration, null) {}

        /// <summary>
        /// Passing a string selects the imageUrl overload, not this one. Passing a null literal is
        /// ambiguous between the two unless it is cast.
        /// </summary>
        public InAppNotification(InAppNotificationStyle style, string text, object image)
            : this(style, text, image, null, DefaultDuration, null) {}

        public InAppNotification(InAppNotificationStyle style, string text, string imageUrl)
            : this(style, text, null, imageUrl, DefaultDuration, null) {}

        public InAppNotification(InAppNotificationStyle style, string text, object image, TimeSpan duration)
            : this(style, text, image, null, duration, null) {}

        public InAppNotification(InAppNotificationStyle style, string text, string imageUrl, TimeSpan duration)
            : this(style, text, null, imageUrl, duration, null) {}

        public InAppNotification(InAppNotificationStyle style, string text, object image, TimeSpan duration, object context)
            : this(style, text, image, null, duration, context) {}

        public InAppNotification(InAppNotificationStyle style, string text, string imageUrl, TimeSpan duration, object context)
            : this(style, text, null, imageUrl, duration, context) {}

        /// <summary>
        /// All public overloads lead here, so every field is set in this one place.
        /// </summary>
        private InAppNotification(InAppNotificationStyle style, string text, object image, string imageUrl, TimeSpan duration, object context)
        {
            _style = style;
            _text = text;
            _image = image;
            _imageUrl = imageUrl;
            _duration = duration;
            _context = context;
        }

        public InAppNotificationStyle Style { get { return _style; } set { _style = value; } }
        public string Text { get { return _text; } set { _text = value; } }

        /// <summary>
        /// Image to show.
        /// This is an operating system specific object.
        /// </summary>
        /// <value>The image.</value>
        public object Image { get { return _image; } set { _image = value; } }

        /// <summary>
        /// Url of an image to show.
        /// Only used if Image is null.
        /// </summary>
        /// <value>The image URL.</value>
        public string ImageUrl { get { return _imageUrl; } set { _imageUrl = value; } }

        /// <summary>
        /// Time span how long the notification is shown.
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan Duration { get { return _duration; } set { _duration = value; } }

        /// <summary>
        /// Operating System specific context object.
        /// </summary>
        /// <value>The context.</value>
        public object Context { get { return _context; } set { _context = value; } }

        /// <summary>
        /// Calls ShowEvent if not null.
        /// </summary>
        public void OnShow()
        {
            // Handlers run synchronously on the caller's thread. An exception thrown by a handler
            // reaches the caller.
            if (ShowEvent != null) {
                ShowEvent();
            }
        }

        /// <summary>
        /// Calls HideEvent if not null.
        /// </summary>
        public void OnHide()
        {
            if (HideEvent != null) {
                HideEvent();
            }
        }

        /// <summary>
        /// Calls ClickEvent if not null.
        /// </summary>
        public void OnClick()
        {
            if (ClickEvent != null) {
                ClickEvent();
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Image and Context are formatted with their own ToString, which for platform objects
            // may just be the type name.
            return string.Format("[InAppNotification: Style={0}, Text={1}, Image={2}, ImageUrl={3}, Duration={4}, Context={5}]", Style, Text, Image, ImageUrl, Duration, Context);
        }
    }
}
