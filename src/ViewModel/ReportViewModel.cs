/*
 * Builds a report against one member from a reason and an optional description, and sends it.
 * Report creates a token source for each send, returns whether the call succeeded and releases the
 * source at the end. CancelReport cancels a send in progress. GetReasonForString turns a localized
 * reason label into the enum.
 */
using System;
using System.Threading.Tasks;

using GalviLor.ServiceLocator;
using Newtonsoft.Json;
using System.Threading;

namespace Zalvidor.ViewModel
{
    public class ReportViewModel : BaseViewModel
    {
        #region constants
        public const int MAX_MESSAGE_CHARS = 10000;
        #endregion

        #region JSON-encoded members
        [JsonProperty]
        readonly WebApi.WebProfile _profile;
        [JsonProperty]
        ProfileReportReason _reason;
        #endregion

        #region Read accessors
        public WebApi.WebProfile Profile { get { return _profile; } }
        public ProfileReportReason Reason { get { return _reason; } }
        #endregion

        [JsonProperty]
        public string Description { get; set; }

        CancellationTokenSource _cancellationTokenSource;

        #region Constructors
        public ReportViewModel()
        {
        }

        public ReportViewModel(WebApi.WebProfile profile, ProfileReportReason reason)
        {
            _profile = profile;
            _reason = reason;
        }

        public ReportViewModel(WebApi.WebProfile profile, string reasonString)
        {
            _profile = profile;
            _reason = GetReasonForString(reasonString);
        }
        #endregion

        /// <summary>
        /// Matches only the three localized labels exactly; any other text, including null, throws
        /// NotSupportedException.
        /// </summary>
        public static ProfileReportReason GetReasonForString(string reasonString)
        {
            if (reasonString == Resources.Strings.ProfileReportReasonPhotos)
            {
                return ProfileReportReason.Photos;
            }
            else if (reasonString == Resources.Strings.ProfileReportReasonSpam)
            {
                return ProfileReportReason.Spam;
            }
            else if (reasonString == Resources.Strings.ProfileReportReasonOther)
            {
                return ProfileReportReason.Other;
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Any failure, cancellation included, is passed to HandleException and gives false. The
        /// enum is sent by member name, so Spam is sent as "Spam", and an empty description is sent
        /// as null.
        /// </summary>
        public async Task<bool> Report()
        {
            bool succeeded = false;

            try
            {
                _cancellationTokenSource = new CancellationTokenSource();
                await ServiceLocator.Locate<WebApi.IWebApi>().ReportUserProfile(
                        _profile.UserUUID,
                        _reason.ToString(),
                        !string.IsNullOrEmpty(Description) ? Description : null,
                        _cancellationTokenSource.Token);
                succeeded = true;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            finally
            {
                // CancelReport may already have disposed and cleared the source during the send,
                // so the null check keeps it from being disposed a second time.
                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                }
            }

            return succeeded;
        }

        public void CancelReport()
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }
    }
}
