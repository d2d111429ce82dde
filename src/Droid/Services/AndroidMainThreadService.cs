using System;
using System.Threading.Tasks;
using Android.OS;
using Zalvidor.Services;

namespace Zalvidor.Droid.Services
{
	/// <summary>
	/// Runs work on the Android main thread, directly when the caller is already on it.
	/// </summary>
	public class AndroidMainThreadService : MainThreadService
	{
		readonly Handler _handler = new Handler(Looper.MainLooper);

		bool IsMainThread => Looper.MyLooper() == Looper.MainLooper;

		public override void ExecuteSync(Action block)
		{
			ExecuteSync<object>(() =>
			{
				block();
				return null;
			});
		}

		/// <summary>
		/// From another thread this blocks until the main thread has run the block; an exception
		/// from the block is thrown here.
		/// </summary>
		public override T ExecuteSync<T>(Func<T> block)
		{
			if (IsMainThread)
			{
				return block();
			}

			var result = new TaskCompletionSource<T>();
			_handler.Post(() =>
			{
				try
				{
					result.SetResult(block());
				}
				catch (Exception ex)
				{
					result.SetException(ex);
				}
			});
			return result.Task.GetAwaiter().GetResult();
		}

		public override void ExecuteAsync(Action block)
		{
			_handler.Post(block);
		}
	}
}
