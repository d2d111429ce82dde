// Stand-in for the dialogs of Xamarin.Android (Mono.Android): Android.App.Dialog, AlertDialog with its Builder,
// and ProgressDialog. A shown dialog is listed in DeviceRuntime.Dialogs; the device reads its title, message,
// items, buttons and view, and taps them through Click.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Content
{
	public enum DialogButtonType
	{
		Positive = -1,
		Negative = -2,
		Neutral = -3,
	}
}

namespace Android.App
{
	/// <summary>One button of an alert: which (-1 positive, -2 negative, -3 neutral) and its text.</summary>
	public sealed class DialogButton
	{
		internal DialogButton(int which, string text, Action<IDialogInterface, int> onClick)
		{
			Which = which;
			Text = text;
			OnClick = onClick;
		}

		public int Which { get; }

		public string Text { get; }

		internal Action<IDialogInterface, int> OnClick { get; }
	}

	/// <summary>A window on top of an activity.</summary>
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		IDialogInterfaceOnDismissListener _dismissListener;
		IDialogInterfaceOnCancelListener _cancelListener;
		readonly List<DialogButton> _buttons = new List<DialogButton>();
		Action<IDialogInterface, int> _onItemClick;
		bool _created;

		public Dialog(Context context)
		{
			Context = context;
		}

		/// <summary>
		/// The theme is ignored here, unlike Android, which styles the dialog with it.
		/// </summary>
		public Dialog(Context context, int themeResId) : this(context)
		{
		}

		public Context Context { get; }

		/// <summary>The activity the dialog belongs to.</summary>
		public Activity OwnerActivity
		{
			get
			{
				var context = Context;
				while (context is ContextWrapper wrapper && !(context is Activity) && wrapper.BaseContext != null)
					context = wrapper.BaseContext;
				return context as Activity;
			}
		}

		public bool IsShowing { get; private set; }

		public bool Cancelable { get; private set; } = true;

		public string Title { get; private set; }

		public string Message { get; private set; }

		public string[] Items { get; private set; }

		public IReadOnlyList<DialogButton> Buttons { get { return _buttons; } }

		/// <summary>The dialog's own view (from SetContentView / SetView), or null.</summary>
		public View ContentView { get; private set; }

		public event EventHandler DismissEvent;

		public void SetCancelable(bool flag)
		{
			Cancelable = flag;
		}

		public void SetTitle(string title)
		{
			Title = title;
		}

		public virtual void SetMessage(string message)
		{
			Message = message;
		}

		public void SetContentView(View view)
		{
			ContentView = view;
		}

		internal void SetItems(string[] items, Action<IDialogInterface, int> onClick)
		{
			Items = items;
			_onItemClick = onClick;
		}

		internal void AddButton(int which, string text, Action<IDialogInterface, int> onClick)
		{
			_buttons.RemoveAll(b => b.Which == which);
			_buttons.Add(new DialogButton(which, text, onClick));
		}

		protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
		{
		}

		public virtual void Show()
		{
			if (!_created)
			{
				_created = true;
				OnCreate(null);
			}
			if (IsShowing)
				return;
			IsShowing = true;
			DeviceRuntime.ShowDialog(this);
			ContentView?.DispatchAttached(true);
		}

		/// <summary>Takes the dialog off the screen without dismissing it.</summary>
		public void Hide()
		{
			IsShowing = false;
			DeviceRuntime.RemoveDialog(this);
			ContentView?.DispatchAttached(false);
		}

		public virtual void Dismiss()
		{
			bool wasOpen = IsShowing || DeviceRuntime.Dialogs.Contains(this) || _created;
			IsShowing = false;
			DeviceRuntime.RemoveDialog(this);
			ContentView?.DispatchAttached(false);
			if (!wasOpen)
				return;
			_created = false;
			_dismissListener?.OnDismiss(this);
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		public void Cancel()
		{
			_cancelListener?.OnCancel(this);
			Dismiss();
		}

		public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener)
		{
			_dismissListener = listener;
		}

		public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
		{
			_cancelListener = listener;
		}

		/// <summary>A tap on a button (which &lt; 0) or list item (which = index): its handler runs, then the dialog closes.</summary>
		public void Click(int which)
		{
			if (which >= 0)
			{
				if (Items == null || which >= Items.Length)
					throw new ArgumentOutOfRangeException(nameof(which));
				_onItemClick?.Invoke(this, which);
			}
			else
			{
				var button = _buttons.Find(b => b.Which == which);
				if (button == null)
					throw new ArgumentOutOfRangeException(nameof(which));
				button.OnClick?.Invoke(this, which);
			}
			Dismiss();
		}
	}

	/// <summary>What an alert builder was told, applied to the dialog it creates.</summary>
	internal sealed class AlertParams
	{
		public string Title;
		public string Message;
		public View View;
		public bool Cancelable = true;
		public IDialogInterfaceOnDismissListener OnDismiss;
		public string[] Items;
		public Action<IDialogInterface, int> OnItemClick;
		public readonly List<(int Which, string Text, Action<IDialogInterface, int> OnClick)> Buttons = new List<(int, string, Action<IDialogInterface, int>)>();

		public static Action<IDialogInterface, int> Listener(IDialogInterfaceOnClickListener listener)
		{
			return listener == null ? (Action<IDialogInterface, int>)null : listener.OnClick;
		}

		public static Action<IDialogInterface, int> Handler(EventHandler<DialogClickEventArgs> handler)
		{
			return handler == null ? (Action<IDialogInterface, int>)null : (dialog, which) => handler(dialog, new DialogClickEventArgs(which));
		}

		public void SetButton(int which, string text, Action<IDialogInterface, int> onClick)
		{
			Buttons.RemoveAll(b => b.Which == which);
			Buttons.Add((which, text, onClick));
		}

		public void Apply(Dialog dialog)
		{
			dialog.SetTitle(Title);
			dialog.SetMessage(Message);
			if (View != null)
				dialog.SetContentView(View);
			dialog.SetCancelable(Cancelable);
			dialog.SetOnDismissListener(OnDismiss);
			if (Items != null)
				dialog.SetItems(Items, OnItemClick);
			foreach (var button in Buttons)
				dialog.AddButton(button.Which, button.Text, button.OnClick);
		}
	}

	public class AlertDialog : Dialog
	{
		protected AlertDialog(Context context) : base(context)
		{
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context _context;
			readonly AlertParams _params = new AlertParams();

			public Builder(Context context)
			{
				_context = context;
			}

			/// <summary>
			/// The theme is ignored here too, while Android applies it to the dialog that Create
			/// makes.
			/// </summary>
			public Builder(Context context, int themeResId) : this(context)
			{
			}

			public Builder SetView(View view)
			{
				_params.View = view;
				return this;
			}

			public Builder SetCancelable(bool cancelable)
			{
				_params.Cancelable = cancelable;
				return this;
			}

			public AlertDialog Create()
			{
				var dialog = new AlertDialog(_context);
				_params.Apply(dialog);
				return dialog;
			}

			public AlertDialog Show()
			{
				var dialog = Create();
				dialog.Show();
				return dialog;
			}
		}
	}

	/// <summary>A spinner with a message.</summary>
	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context)
		{
		}
	}
}
