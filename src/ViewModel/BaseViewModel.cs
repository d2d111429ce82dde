/*
 * Base class for view models that provides JSON serialization of opted-in members and a hook that
 * runs after deserializing. It also has an event that passes exceptions on to subscribers, and
 * helpers that request, check or conditionally request the location permission through the
 * permissions plugin. The conditional request reports its outcome through a TaskCompletionSource
 * because the method returns void.
 */
namespace Zalvidor.ViewModel {

    using Newtonsoft.Json;
    using Plugin.Permissions;
    using Plugin.Permissions.Abstractions;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// With OptIn, only members that derived classes mark for JSON get serialized or restored.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public abstract class BaseViewModel {
        public event Action<Exception> ExceptionHandler;

        protected BaseViewModel() {
        }

        ~BaseViewModel() {
        }

        protected void HandleException(Exception e) {
            // With no subscribers, the exception is dropped.
            ExceptionHandler?.Invoke(e);
        }

        public string Serialize() {
            return JsonConvert.SerializeObject(this);
        }

        public static T Deserialize<T>(string JsonString)
            where T : BaseViewModel, new() {
            T result = JsonConvert.DeserializeObject<T>(JsonString);
            // Derived classes can override OnDeserialized to rebuild state the JSON does not
            // carry, before the caller receives the object.
            result.OnDeserialized();
            return result;
        }

        protected virtual void OnDeserialized() {
        }

        /// <summary>
        /// With onlyIfFirstRequest, the request runs only when the rationale check returns false.
        /// When it is skipped, tcs gets false, and a failing check or request is set on tcs. When
        /// it runs, tcs gets true whether or not access was granted.
        /// </summary>
        public async void TriggerAskPermissionForLocation(TaskCompletionSource<bool> tcs, bool onlyIfFirstRequest = true, Action onPermissionGranted = null) {
            try {
                if (!onlyIfFirstRequest || !(await PerformedFirstLocationRequest())) {
                    await PermissionsImplementation.Current.RequestPermissionsAsync(Permission.Location);
                    var granted = await IsLocationPermissionGranted();
                    // tcs is completed before the granted callback runs.
                    tcs.SetResult(true);
                    if (granted && onPermissionGranted != null) {
                        onPermissionGranted();
                    }
                } else {
                    tcs.SetResult(false);
                }
            } catch (Exception e) {
                // TrySetException fails only when tcs is already completed, such as when
                // onPermissionGranted throws after SetResult(true). The exception is then rethrown
                // from this async void method.
                if (!tcs.TrySetException(e)) {
                    throw;
                }
            }
        }

        public async Task<bool> AskPermissionForLocationAsync() {
            var result = await PermissionsImplementation.Current.RequestPermissionsAsync(Permission.Location);
            PermissionStatus locationPermission;
            // A result without a Location entry counts as Unknown, so the method returns false.
            if (!result.TryGetValue(Permission.Location, out locationPermission))
                locationPermission = PermissionStatus.Unknown;
            return locationPermission == PermissionStatus.Granted;
        }

        public async Task<bool> IsLocationPermissionGranted() {
            var result = await PermissionsImplementation.Current.CheckPermissionStatusAsync(Permission.Location);
            return result.HasFlag(PermissionStatus.Granted);
        }

        private async Task<bool> PerformedFirstLocationRequest() {
            // Returns the rationale check unchanged. When onlyIfFirstRequest is set, true makes
            // TriggerAskPermissionForLocation skip its request.
            return await PermissionsImplementation.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Location);
        }
    }
}
