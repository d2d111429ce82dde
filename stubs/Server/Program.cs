// Backend replacement (stands in for the app's own REST backend that src/WebApi/DefaultWebApi.cs calls):
// an ASP.NET Core minimal API on the framework's own server, with every route DefaultWebApi uses, and
// PUT /facebook/me, Facebook's side of a name change (the phone's facebook-profile command).
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
// Settings (command line --Name value, or environment): SeedFile, AccountsFile, TokenLifetimeSeconds.
using System.Globalization;

namespace Server;

public static class Program
{
	record LoginBody(string FacebookAccessToken, DeviceInfo DeviceInfo, string RegistrationToken);
	record RefreshBody(string RefreshToken);
	record PushTokenBody(string RegistrationToken);
	record ProfileBody(string FacebookAccessToken, string[] FacebookPhotoIds, string Biography);
	record RangeBody(int Min, int Max);
	record SettingsBody(string UserId, string CheckInDelay, string[] GenderPreference, RangeBody AgeRange);
	record LocationBody(double? Lat, double? Lng);
	record IdBody(string Id);
	record ImageBody(IdBody Thumbnail, IdBody Fullscreen, IdBody Original);
	record CheckInBody(string PlaceSource, string PlaceId, string EventSource, string EventId, string Mood, string Message, ImageBody Image);
	record RatingBody(string UserId, string Action, string Message);
	record ReportBody(string Type, string Description);
	record MessageBody(string Content);
	record AndroidTokenBody(string SubscriptionId, string Token);
	record FacebookNameBody(string AccessToken, string Name);

	public static void Main(string[] args) => Build(args).Run();

	/// <summary>
	/// The server, not started yet. A test starts it on a free port with
	/// Build(["--urls", "http://127.0.0.1:0"]) and StartAsync, reads the address from Urls, and reaches
	/// the state (clock, limits, paid purchases) through Services.GetRequiredService&lt;State&gt;().
	/// </summary>
	public static WebApplication Build(string[] args)
	{
		var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
		builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
		var config = builder.Configuration;
		builder.Services.AddSingleton(State.Load(config["SeedFile"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"),
			config["AccountsFile"] ?? Path.Combine(AppContext.BaseDirectory, "facebook-accounts.json"),
			int.Parse(config["TokenLifetimeSeconds"] ?? "3600", CultureInfo.InvariantCulture)));
		var app = builder.Build();
		var state = app.Services.GetRequiredService<State>();

		// Errors as {message, status, errorCode}; API calls carry v (the app's API version).
		app.Use(async (c, next) =>
		{
			try
			{
				var isFile = c.Request.Path.StartsWithSegments("/uploads") || (HttpMethods.IsGet(c.Request.Method) && c.Request.Path.StartsWithSegments("/images"));
				if (!isFile && !c.Request.Path.StartsWithSegments("/facebook") && (!int.TryParse(c.Request.Query["v"], out var v) || v < State.ApiVersion))
					throw new ApiException(400, "AppUpdateRequired", "This version of the app is no longer supported.");
				await next(c);
			}
			catch (Exception e) when (!c.Response.HasStarted)
			{
				var error = e as ApiException ?? new ApiException(500, "UnknownError", e.Message);
				c.Response.StatusCode = error.Status;
				await c.Response.WriteAsJsonAsync(new { message = error.Message, status = error.Status, errorCode = error.ErrorCode }, State.Json);
			}
		});

		// Sessions
		app.MapPost("/sessions", async c =>
		{
			var body = await Body<LoginBody>(c);
			await Answer(c, Locked(state, () => state.Login(body.FacebookAccessToken, body.DeviceInfo, body.RegistrationToken, Location(c))));
		});
		app.MapPut("/sessions/refresh", async c =>
		{
			var body = await Body<RefreshBody>(c);
			await Answer(c, Locked(state, () => state.Refresh(body.RefreshToken)));
		});
		app.MapPut("/sessions", async c =>
		{
			var body = await Body<PushTokenBody>(c);
			await Authorized(c, state, (s, me) => state.UpdatePushToken(s, body.RegistrationToken));
		});
		app.MapDelete("/sessions", c => Authorized(c, state, (s, me) => { state.Logout(s); return null; }));

		// User, profile, settings, location
		app.MapGet("/user", c => Authorized(c, state, (s, me) => state.UserJson(me)));
		app.MapDelete("/user", c => Authorized(c, state, (s, me) => { state.DeleteUser(me); return null; }));
		app.MapPut("/profile", async c =>
		{
			var body = await Body<ProfileBody>(c);
			await Authorized(c, state, (s, me) => state.UpdateProfile(me, body.FacebookAccessToken, body.FacebookPhotoIds, body.Biography, Location(c)));
		});
		app.MapGet("/settings", c => Authorized(c, state, (s, me) => state.Settings(me)));
		app.MapPut("/settings", async c =>
		{
			var body = await Body<SettingsBody>(c);
			await Authorized(c, state, (s, me) => state.UpdateSettings(me, body.CheckInDelay, body.GenderPreference, body.AgeRange?.Min, body.AgeRange?.Max, Location(c)));
		});
		app.MapPut("/user/location", async c =>
		{
			// Without a position the app sends no body.
			var body = c.Request.HasJsonContentType() ? await Body<LocationBody>(c) : new LocationBody(null, null);
			await Authorized(c, state, (s, me) =>
			{
				state.SetLocation(me, body.Lat != null && body.Lng != null ? (body.Lat.Value, body.Lng.Value) : null);
				return null;
			});
		});

		// Places and events
		app.MapGet("/places", c => Authorized(c, state, (s, me) => state.Places(me, RequiredLocation(c), true)));
		app.MapGet("/places/search", c => Authorized(c, state, (s, me) => state.Places(me, RequiredLocation(c), false)));
		app.MapGet("/events/upcoming", c => Authorized(c, state, (s, me) => state.Events(RequiredLocation(c), null)));
		app.MapGet("/events/search", c => Authorized(c, state, (s, me) => state.Events(null, c.Request.Query["q"].ToString())));

		// Images: the upload and image URLs handed out by POST images
		app.MapPost("/images", c => Authorized(c, state, (s, me) => state.CreateImage(me, c.Request.Scheme + "://" + c.Request.Host)));
		app.MapPut("/uploads/{id}", async (HttpContext c, string id) =>
		{
			var bytes = new MemoryStream();
			await c.Request.Body.CopyToAsync(bytes);
			Locked<object>(state, () => { state.Upload(id, bytes.ToArray(), c.Request.ContentType); return null; });
		});
		app.MapGet("/images/{id}", (string id) =>
		{
			var image = Locked(state, () => state.Image(id));
			return Results.Bytes(image.Bytes, image.ContentType);
		});

		// Check-ins
		app.MapPost("/check_ins", async c =>
		{
			var body = await Body<CheckInBody>(c);
			await Authorized(c, state, (s, me) => state.CreateCheckIn(me, body.PlaceSource, body.PlaceId, body.EventSource, body.EventId, body.Mood, body.Message,
				[body.Image?.Thumbnail?.Id, body.Image?.Fullscreen?.Id, body.Image?.Original?.Id], Location(c)));
		});
		app.MapGet("/check_ins", c => Authorized(c, state, (s, me) => state.CheckIns(me, me.Id, c.Request.Query["pageToken"])));
		app.MapGet("/users/{u}/check_ins", (HttpContext c, string u) => Authorized(c, state, (s, me) => state.CheckIns(me, u, c.Request.Query["pageToken"])));
		app.MapDelete("/check_ins/{id}", (HttpContext c, string id) => Authorized(c, state, (s, me) => { state.DeleteCheckIn(me, id); return null; }));
		foreach (var (kind, isEvent) in new[] { ("places", false), ("events", true) })
		{
			app.MapGet("/" + kind + "/{source}/{id}/check_ins/count", (HttpContext c, string source, string id) =>
				Authorized(c, state, (s, me) => state.CheckInCount(me, source, id, isEvent)));
			app.MapDelete("/" + kind + "/{source}/{id}/check_ins", (HttpContext c, string source, string id) =>
				Authorized(c, state, (s, me) => { state.DeleteCheckIns(me, source, id, isEvent); return null; }));
		}

		// Timelines
		app.MapGet("/timeline", c => Authorized(c, state, (s, me) => state.Timeline(me, Location(c), false)));
		app.MapGet("/timeline/helden", c => Authorized(c, state, (s, me) => state.Timeline(me, Location(c), true)));
		app.MapGet("/timeline/liked", c => Authorized(c, state, (s, me) => state.LikedTimeline(me, Location(c), c.Request.Query["pageToken"])));

		// Other members: ratings, profiles, reports, messages
		app.MapPut("/users/{u}/user_rating", async (HttpContext c, string u) =>
		{
			var body = await Body<RatingBody>(c);
			await Authorized(c, state, (s, me) => state.Rate(me, u, body.Action, body.Message));
		});
		app.MapGet("/users/{u}/profile", (HttpContext c, string u) => Authorized(c, state, (s, me) => state.Profile(me, u)));
		app.MapPut("/users/{u}/reports", async (HttpContext c, string u) =>
		{
			var body = await Body<ReportBody>(c);
			await Authorized(c, state, (s, me) => { state.Report(me, u, body.Type, body.Description); return null; });
		});
		app.MapPost("/users/{u}/messages", async (HttpContext c, string u) =>
		{
			var body = await Body<MessageBody>(c);
			await Authorized(c, state, (s, me) => state.SendMessage(me, u, body.Content));
		});
		app.MapGet("/messages", c => Authorized(c, state, (s, me) => state.Messages(me, c.Request.Query["beforePageToken"])));

		// Subscriptions
		app.MapGet("/subscription_products", c => Authorized(c, state, (s, me) => state.SubscriptionProducts()));
		app.MapGet("/subscriptions/enforcement", c => Authorized(c, state, (s, me) => state.Enforcement()));
		app.MapPost("/subscriptions/purchase/android", async c =>
		{
			var body = await Body<AndroidTokenBody>(c);
			await Authorized(c, state, (s, me) => state.PurchaseAndroid(me, body.SubscriptionId, body.Token));
		});
		app.MapPost("/subscriptions/purchase/ios", c => Authorized(c, state, (s, me) =>
			throw new ApiException(402, "ActiveSubscriptionRequired", "The purchase could not be verified.")));

		// Facebook's side, not the app's backend.
		app.MapPut("/facebook/me", async c =>
		{
			var body = await Body<FacebookNameBody>(c);
			Locked(state, () => state.RenameFacebookAccount(body.AccessToken, body.Name));
		});

		app.MapFallback(c => throw new ApiException(404, "UnknownError", "No such endpoint."));
		return app;
	}

	static T Locked<T>(State state, Func<T> work)
	{
		lock (state)
			return work();
	}

	static Task Authorized(HttpContext c, State state, Func<Session, Member, object> work) =>
		Answer(c, Locked(state, () =>
		{
			var session = state.Authenticate(c.Request.Headers.Authorization);
			return work(session, state.MemberOf(session));
		}));

	/// <summary>
	/// JSON, or an empty 200 where the app only reads the body as text.
	/// </summary>
	static Task Answer(HttpContext c, object result) => result == null ? Task.CompletedTask : c.Response.WriteAsJsonAsync(result, State.Json);

	static async Task<T> Body<T>(HttpContext c)
	{
		try
		{
			return await c.Request.ReadFromJsonAsync<T>(State.Json) ?? throw new ApiException(400, "UnknownError", "A request body is required.");
		}
		catch (Exception e) when (e is System.Text.Json.JsonException || e is InvalidOperationException)
		{
			throw new ApiException(400, "UnknownError", "The request body is not valid JSON.");
		}
	}

	/// <summary>
	/// The location query "lat,lng"; absent gives null.
	/// </summary>
	static (double, double)? Location(HttpContext c)
	{
		var text = c.Request.Query["location"].ToString();
		if (text.Length == 0)
			return null;
		var parts = text.Split(',');
		if (parts.Length != 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
			|| !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
			throw new ApiException(400, "UnknownError", "The location is lat,lng.");
		return (lat, lng);
	}

	static (double, double) RequiredLocation(HttpContext c) => Location(c) ?? throw new ApiException(400, "UnknownError", "A location is required.");
}
