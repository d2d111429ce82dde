using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Device;
using GalviLor.ServiceLocator;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zalvidor.Services;

namespace Zalvidor.Tests
{
	[CollectionDefinition("app")]
	public class AppCollection : ICollectionFixture<AppFixture>
	{
	}

	/// <summary>
	/// The backend replacement in-process on a free port, and one phone running the app against it
	/// (the Android stand-in is one per process), shared by every test of the "app" collection.
	/// </summary>
	public class AppFixture : IDisposable
	{
		public WebApplication Server { get; }
		public global::Server.State State { get; }
		public Phone Phone { get; }
		public string Url { get; }

		public AppFixture()
		{
			Server = global::Server.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
			Server.StartAsync().GetAwaiter().GetResult();
			Url = Server.Urls.First() + "/";
			State = Server.Services.GetRequiredService<global::Server.State>();
			Environment.SetEnvironmentVariable("ZALVIDOR_API_URL", Url);
			Xamarin.Facebook.FacebookSdk.AccountsFile = System.IO.Path.Combine(AppContext.BaseDirectory, "facebook-accounts.json");
			Phone = Phone.Start(new PhoneOptions { Location = (52.3731, 4.8926) });
		}

		/// <summary>One device command; what the phone printed.</summary>
		public string Run(string command)
		{
			return Phone.Run(command);
		}

		/// <summary>Device commands, then the screen.</summary>
		public string Screen(params string[] commands)
		{
			foreach (var command in commands)
				Run(command);
			return Run("screen");
		}

		/// <summary>The number of the list item that shows this text on a printed screen.</summary>
		public static int ItemWith(string screen, string text)
		{
			int item = 0;
			foreach (var line in screen.Split('\n'))
			{
				var number = System.Text.RegularExpressions.Regex.Match(line, @"^  (\d+)\.\s*$");
				if (number.Success)
					item = int.Parse(number.Groups[1].Value);
				else if (line.StartsWith("    ", StringComparison.Ordinal) && line.Contains(text))
					return item;
			}
			throw new Xunit.Sdk.XunitException("No list item shows " + text + ":\n" + screen);
		}

		/// <summary>The phone forgets the subscription, so other members start without one.</summary>
		public void EndSubscription()
		{
			Phone.Invoke(() =>
			{
				ServiceLocator.Locate<Zalvidor.Model.IDB>().PutString("SubscriptionsToken", null);
				ServiceLocator.Locate<SubscriptionService>().SubscriptionExpirationTime = null;
				return 0;
			});
		}

		/// <summary>A service of the running app, as the app locates it.</summary>
		public T Locate<T>()
		{
			return Phone.Invoke(() => ServiceLocator.Locate<T>());
		}

		/// <summary>Runs app code on the main thread and waits for its task, the looper turning meanwhile.</summary>
		public T Await<T>(Func<Task<T>> work)
		{
			return Phone.Invoke(work).GetAwaiter().GetResult();
		}

		public void Await(Func<Task> work)
		{
			Phone.Invoke(work).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Brings the app to its main screen logged in with the phone's Facebook account of this
		/// token: logs the member before out in the app, then logs in and passes the onboarding.
		/// </summary>
		public string LoginAs(string facebookToken)
		{
			var controller = Locate<UserController>();
			if (controller.IsLoggedIn)
			{
				if (Phone.Invoke(() => Xamarin.Facebook.FacebookSdk.DeviceAccountId) == AccountId(facebookToken))
					return Run("screen");
				Await(() => controller.Logout());
			}
			Phone.Invoke(() => Xamarin.Facebook.FacebookSdk.DeviceAccountId = AccountId(facebookToken));
			Run("wait 1");
			Run("tap login_facebook_button");
			Run("wait 2");
			for (int page = 0; page < 3 && Run("screen").Contains("== OnboardingActivity"); page++)
			{
				Run("tap ViewPager_Pager 3");
				Run("tap Button");
				Run("wait 1");
			}
			return Run("screen");
		}

		static string AccountId(string facebookToken)
		{
			using (var accounts = JsonDocument.Parse(System.IO.File.ReadAllText(Xamarin.Facebook.FacebookSdk.AccountsFile)))
				return accounts.RootElement.EnumerateArray().First(a => a.GetProperty("token").GetString() == facebookToken).GetProperty("id").GetString();
		}

		/// <summary>Another member, acting through the backend replacement over HTTP as the app would.</summary>
		public Member Other(string facebookToken)
		{
			return new Member(Url, facebookToken);
		}

		public void Dispose()
		{
			Server.StopAsync().GetAwaiter().GetResult();
		}

		public class Member
		{
			readonly HttpClient _client = new HttpClient();
			readonly string _url;
			public string UserUUID { get; }

			public Member(string url, string facebookToken)
			{
				_url = url;
				var session = Send(HttpMethod.Post, "sessions?location=52.3731,4.8926", new { facebookAccessToken = facebookToken });
				_client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", session.GetProperty("accessToken").GetString());
				UserUUID = session.GetProperty("userId").GetString();
			}

			/// <summary>One API call; the JSON answer (an error answer throws).</summary>
			public JsonElement Send(HttpMethod method, string path, object body = null)
			{
				var request = new HttpRequestMessage(method, _url + path + (path.Contains('?') ? "&" : "?") + "v=6");
				if (body != null)
					request.Content = JsonContent.Create(body);
				var response = _client.Send(request);
				var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode)
					throw new HttpRequestException(path + ": " + text);
				return text.Length == 0 ? default : JsonDocument.Parse(text).RootElement.Clone();
			}

			public JsonElement Rate(string userUUID, string action, string message = null)
			{
				return Send(HttpMethod.Put, "users/" + userUUID + "/user_rating", new { userId = userUUID, action, message });
			}
		}
	}
}
