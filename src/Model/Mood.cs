using System.Collections.Generic;

namespace Zalvidor.Model
{
    /// <summary>
    /// How the user feels at a check-in. Id is what the server stores.
    /// </summary>
    public partial class Mood
    {

        public static List<Mood> AllMoods { get; } = new List<Mood>
        {
            new Mood("happy"),
            new Mood("in_love"),
            new Mood("party"),
            new Mood("relaxed"),
            new Mood("hungry"),
            new Mood("sporty"),
            new Mood("tired"),
            new Mood("bored")
        };

        Mood(string id)
        {
            Id = id;
        }

        public string Id { get; }

        /// <summary>
        /// Null for an unknown or null id.
        /// </summary>
        public static Mood FromId(string id)
        {
            return AllMoods.Find(mood => mood.Id == id);
        }

    }
}
