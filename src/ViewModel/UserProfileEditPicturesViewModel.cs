/*
 * Edits the signed-in user's picture list. It keeps a local copy of the profile's pictures and
 * lets the view add, remove and reorder them, raising change events. On save it sends the picture
 * IDs in their current order to UserController. Afterwards the list is replaced by the pictures
 * the controller's profile now holds, and the differences from the local list are reported
 * position by position. Logout is guarded against overlapping calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalviLor.ServiceLocator;
using Zalvidor.Model;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.WebApi;

namespace Zalvidor.ViewModel {
    public class UserProfileEditPicturesViewModel : BaseListViewModel {
        public const int MaximumNumberOfPictures = 10;

        private bool _loggingOut;

        public Action OnNoPhotosAccess;
        public Action AddPictureAction;

        public WebProfile Profile { get; private set; }
        public List<WebImage> Pictures { get; private set; }
        /// <summary>
        /// True while fewer than MaximumNumberOfPictures (10) pictures are held.
        /// </summary>
        public bool CanAddMorePictures { get { return Pictures.Count < MaximumNumberOfPictures; } }

        public UserProfileEditPicturesViewModel() {
            var userController = ServiceLocator.Locate<UserController>();

            Profile = ProfileUtils.ToWebProfile(userController.CurrentProfile);
            // The list constructor copies the elements, so local edits leave the profile's array
            // unchanged until a save.
            Pictures = new List<WebImage>(Profile.Pictures ?? new WebImage[0]);
        }

        public async Task SaveProfile() {
            await UpdatePictures(PictureIds(Pictures));
        }

        public void CheckPhotoAccessPermission() {
            var fbService = ServiceLocator.Locate<FacebookService>();

            fbService.HasPhotoAccessPermission(
                fbService.AccessToken,
                () => OnNoPhotosAccess?.Invoke());
        }

        public void AddPicture(WebImage image) {
            // Pictures are identified by ID, and an image whose ID is already present is ignored.
            var index = Pictures.FindIndex(webImage => webImage.ID == image.ID);
            if (index != -1) {
                // skip already existing pictures
                return;
            }

            WillUpdate();
            Pictures.Add(image);
            // The new picture is appended, so its index is Count - 1.
            var insertIndices = new List<int> {Pictures.Count - 1};
            AddedIndices(insertIndices);
            DidUpdate();
        }

        public void DeletePicture(WebImage image) {
            var index = Pictures.FindIndex(webImage => webImage.ID == image.ID);
            if (index != -1) {
                WillUpdate();
                Pictures.RemoveAt(index);
                var deleteIndices = new List<int> {index};
                RemovedIndices(deleteIndices);
                DidUpdate();
            }
        }

        /// <summary>
        /// toIndex is a position in the list after the removal, so moving index 0 to 2 in [A, B, C]
        /// gives [B, C, A]. With notify false the list changes without raising any events.
        /// </summary>
        public void MovePicture(int fromIndex, int toIndex, bool notify=true) {
            var picture = Pictures[fromIndex];
            if(notify)
                WillUpdate();
            Pictures.RemoveAt(fromIndex);
            Pictures.Insert(toIndex, picture);
            if (notify) {
                MovedIndex(fromIndex, toIndex);
                DidUpdate();
            }
        }

        public bool HasChanges() {
            var profile = ProfileUtils.ToWebProfile(ServiceLocator.Locate<UserController>().CurrentProfile);
            // Compares by ID and in order, so a reorder alone counts as a change.
            return !Pictures.SequenceEqual(profile.Pictures ?? new WebImage[0], new WebImageComparer());
        }

        public async Task<bool> Logout() {
            // Returns false while a logout is still running. The flag is cleared in finally, so a
            // failed logout can be retried.
            if (_loggingOut) {
                // prevent concurrent calls
                return false;
            }

            _loggingOut = true;

            try {
                await ServiceLocator.Locate<UserController>().Logout();
            } catch (Exception e) {
                HandleException(e);
                return false;
            } finally {
                _loggingOut = false;
            }

            return true;
        }

        private async Task UpdatePictures(List<string> pictureIds) {
            try {
                // Cancels an earlier save that is still in flight before starting this one.
                CancelRequest();

                var userController = ServiceLocator.Locate<UserController>();
                _cancellationTokenSource = new CancellationTokenSource();

                await userController.UpdateProfilePictures(pictureIds.ToArray(), _cancellationTokenSource.Token);

                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;

                Profile = ProfileUtils.ToWebProfile(userController.CurrentProfile);

                var savedPictures = Profile.Pictures ?? new WebImage[0];

                var indicesToUpdate = new List<int>();
                var indicesToInsert = new List<int>();
                var indicesToDelete = new List<int>();

                // Compares saved and local pictures by position. Differing IDs become updates,
                // extra saved pictures become inserts, and leftover local pictures become
                // deletions. Local [A, B, C] with saved [A, C] gives update [1] and delete [2].
                // Local [A] with saved [A, B] gives insert [1].
                var i = 0;
                foreach (var picture in savedPictures) {
                    if (i >= Pictures.Count) {
                        indicesToInsert.Add(i);
                        i++;
                        continue;
                    }

                    if (Pictures[i].ID != picture.ID) {
                        indicesToUpdate.Add(i);
                    }
                    i++;
                }
                for (; i < Pictures.Count; i++) {
                    indicesToDelete.Add(i);
                }

                // animate transitions
                WillUpdate();
                // The list is replaced before the events fire, so listeners read the saved state.
                Pictures = new List<WebImage>(savedPictures);
                UpdatedIndices(indicesToUpdate);
                AddedIndices(indicesToInsert);
                RemovedIndices(indicesToDelete);
                DidUpdate();
            } catch (Exception e) {
                HandleException(e);
            }
        }

        private static List<string> PictureIds(IEnumerable<WebImage> images) {
            var pictureIds = new List<string>();
            foreach (var image in images) {
                pictureIds.Add(image.ID);
            }
            return pictureIds;
        }

        private class WebImageComparer : IEqualityComparer<WebImage> {
            public bool Equals(WebImage x, WebImage y) {
                // Treats images as equal when their IDs match; HasChanges uses this for its
                // comparison.
                return x.ID == y.ID;
            }

            public int GetHashCode(WebImage obj) {
                return obj.GetHashCode();
            }
        }
    }
}
