// Stand-in for Android.Gms.Tasks (Google Play services Tasks API): a task that completes once with a result or
// an exception and tells its listeners on the main thread.
using System.Collections.Generic;
using Android.OS;

namespace Android.Gms.Tasks
{
	public interface IOnSuccessListener : Android.Runtime.IJavaObject
	{
		void OnSuccess(Java.Lang.Object result);
	}

	public interface IOnFailureListener : Android.Runtime.IJavaObject
	{
		void OnFailure(Java.Lang.Exception e);
	}

	public class Task : Java.Lang.Object
	{
		readonly List<IOnSuccessListener> _successListeners = new List<IOnSuccessListener>();
		readonly List<IOnFailureListener> _failureListeners = new List<IOnFailureListener>();
		bool _complete;
		Java.Lang.Object _result;
		Java.Lang.Exception _exception;

		/// <summary>
		/// The listener hears of the result, now if the task has succeeded already.
		/// </summary>
		public Task AddOnSuccessListener(IOnSuccessListener listener)
		{
			lock (_successListeners)
			{
				if (!_complete)
				{
					_successListeners.Add(listener);
					return this;
				}
			}
			if (_exception == null)
				Post(() => listener.OnSuccess(_result));
			return this;
		}

		public Task AddOnFailureListener(IOnFailureListener listener)
		{
			lock (_successListeners)
			{
				if (!_complete)
				{
					_failureListeners.Add(listener);
					return this;
				}
			}
			if (_exception != null)
				Post(() => listener.OnFailure(_exception));
			return this;
		}

		internal void SetResult(Java.Lang.Object result)
		{
			Complete(result, null);
		}

		internal void SetException(Java.Lang.Exception exception)
		{
			Complete(null, exception);
		}

		void Complete(Java.Lang.Object result, Java.Lang.Exception exception)
		{
			lock (_successListeners)
			{
				_result = result;
				_exception = exception;
				_complete = true;
			}
			if (exception == null)
				foreach (var listener in _successListeners)
					Post(() => listener.OnSuccess(result));
			else
				foreach (var listener in _failureListeners)
					Post(() => listener.OnFailure(exception));
		}

		static void Post(System.Action action)
		{
			new Handler(Looper.MainLooper).Post(action);
		}
	}
}
