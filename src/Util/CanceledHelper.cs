/*
 * Tells whether an exception means cancellation: an OperationCanceledException or
 * TaskCanceledException itself, or one held directly inside a WebApiException.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Zalvidor.WebApi;

namespace Zalvidor.Util
{
	public static class CanceledHelper
	{

		public static bool IsCanceledException(Exception ex)
		{
			if (ex is OperationCanceledException || ex is TaskCanceledException)
				return true;

			if (ex is WebApiException)
			{
				if (ex.InnerException is OperationCanceledException || ex.InnerException is TaskCanceledException)
					return true;
			}

			return false;
		}

	}
}
