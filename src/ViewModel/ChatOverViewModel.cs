/*
 * Gives an overview screen the chat service's active chats. It re-raises the service's list-change
 * and unread-count events as its own, so views subscribe here instead of to the service. The
 * handlers are attached in the constructor, and TryRefresh only asks the service to refresh in the
 * background.
 */
using System;
using System.Collections.Generic;
using GalviLor.ServiceLocator;
using Zalvidor.Model;
using Zalvidor.Services;

namespace Zalvidor.ViewModel {
    public class ChatOverViewModel : BaseViewModel {
        /// <summary>
        /// Read from the service on every access, so it always reflects the service's current list.
        /// </summary>
        public IList<Chat> Chats { get { return ServiceLocator.Locate<ChatService>().ActiveChats; } }

        public Action<Chat> ChatClickAction;

        public event ListChangeDelegate<Chat> ActiveChatsChangedEvent;
        public event Action<Chat, int, int> UnreadMessageCountChangedEvent;

        public ChatOverViewModel() {
            ServiceLocator.Locate<ChatService>().ActiveChatsChangedEvent += OnActiveChatsChangedEvent;
            ServiceLocator.Locate<ChatService>().UnreadMessageCountChangedEvent += OnUnreadMessageCountChanged;
        }

        public void TryRefresh(){
            ServiceLocator.Locate<ChatService>().RefreshInBackgroundIfNecessary();
        }

        /// <summary>
        /// Virtual so subclasses can react before forwarding, or instead of forwarding.
        /// </summary>
        protected virtual void OnActiveChatsChangedEvent(IList<Chat> list, ListChange change, int fromIndex, int toIndex) {
            if (ActiveChatsChangedEvent != null) {
                ActiveChatsChangedEvent(list, change, fromIndex, toIndex);
            }
        }

        protected virtual void OnUnreadMessageCountChanged(Chat chat, int oldCount, int newCount) {
            if (UnreadMessageCountChangedEvent != null) {
                UnreadMessageCountChangedEvent(chat, oldCount, newCount);
            }
        }
    }
}
