// Backend replacement (stands in for the app's own REST backend): the shapes of its data files,
// seed.json beside it and the Facebook accounts file stubs/facebook-accounts.json.
namespace Server;

public record FbAccount(string Id, string Token, string Name, string FirstName, string Gender, string Birthday, string Email,
	Dictionary<string, string> Permissions, FbLike[] Likes, FbWork[] Work, FbEducation[] Education, FbAlbum[] Albums);

public record FbLike(string Id, string Name);

public record FbWork(string Employer, string Position, string Location);

public record FbEducation(string Type, string School, string[] Concentration);

public record FbAlbum(string Id, string Name, FbPhoto[] Photos);

public record FbPhoto(string Id, string Source, string Thumbnail);

/// <summary>
/// seed.json. Times are relative to the server's start (hours ago / from now).
/// </summary>
public record SeedFile(double RadiusKm, int HeroCheckIns, ItemLimits Limits, Product[] Products,
	SeedPlace[] Places, SeedEvent[] Events, SeedMember[] Members, SeedRating[] Ratings);

/// <summary>
/// Daily quotas, answered as the app's WebItemLimitsInfo. Settable so a test can lower them.
/// </summary>
public class ItemLimits
{
	public UserLimits Subscribers { get; set; }
	public UserLimits NonSubscribers { get; set; }
}

public class UserLimits
{
	public int Like { get; set; }
	public int Superlike { get; set; }
}

public record Product(string Platform, string ProductId, string Title, string Description, int Order, bool Popular);

public record SeedPlace(string Source, string Id, string Name, string Subtitle, string Description, string ThumbnailUrl,
	double Lat, double Lng, int Costs, string CheckInMessagePlaceholder);

public record SeedEvent(string Source, string Id, string Name, string Subtitle, string Description, string ThumbnailUrl,
	double Lat, double Lng, string CheckInMessagePlaceholder, double StartsInHours, double DurationHours);

/// <summary>
/// A member who already uses the app; the profile comes from the Facebook account facebookId.
/// </summary>
public record SeedMember(string Id, string FacebookId, string Biography, double Lat, double Lng, string CheckInDelay,
	string[] GenderPreference, int[] AgeRange, SeedCheckIn[] CheckIns);

/// <summary>
/// Place or Event is "source/id".
/// </summary>
public record SeedCheckIn(string Place, string Event, string Mood, string Message, double HoursAgo);

public record SeedRating(string From, string To, string Action, double HoursAgo);
