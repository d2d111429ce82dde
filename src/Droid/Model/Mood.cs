/*
 * Gives the shared Mood model its Android appearance. A static table maps each mood id to four
 * resource ids: text, colour, small icon and large icon. Text and Color resolve their entries
 * through the application context, while GetIcon uses the context the caller passes in. Every
 * member indexes the table by Id, so a mood whose id is not one of the eight keys throws
 * KeyNotFoundException from any of them.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Zalvidor.Droid;

namespace Zalvidor.Model
{
    /// <summary>
    /// How a mood looks on Android: its text, colour and icons, which are resources named after
    /// the mood's id.
    /// </summary>
    public partial class Mood
    {
        /// <summary>
        /// Chooses which drawable GetIcon returns: Small reads entry 2, Large entry 3.
        /// </summary>
        public enum IconSize
        {
            Small,
            Large
        }

        /// <summary>
        /// Per id: the text, the colour, the small and the large icon.
        /// </summary>
        static readonly Dictionary<string, int[]> ResourceIds = new Dictionary<string, int[]>
        {
            { "happy", new[] { Resource.String.mood_happy, Resource.Color.mood_happy, Resource.Drawable.mood_happy_small, Resource.Drawable.mood_happy_large } },
            { "in_love", new[] { Resource.String.mood_in_love, Resource.Color.mood_in_love, Resource.Drawable.mood_in_love_small, Resource.Drawable.mood_in_love_large } },
            { "party", new[] { Resource.String.mood_party, Resource.Color.mood_party, Resource.Drawable.mood_party_small, Resource.Drawable.mood_party_large } },
            { "relaxed", new[] { Resource.String.mood_relaxed, Resource.Color.mood_relaxed, Resource.Drawable.mood_relaxed_small, Resource.Drawable.mood_relaxed_large } },
            { "hungry", new[] { Resource.String.mood_hungry, Resource.Color.mood_hungry, Resource.Drawable.mood_hungry_small, Resource.Drawable.mood_hungry_large } },
            { "sporty", new[] { Resource.String.mood_sporty, Resource.Color.mood_sporty, Resource.Drawable.mood_sporty_small, Resource.Drawable.mood_sporty_large } },
            { "tired", new[] { Resource.String.mood_tired, Resource.Color.mood_tired, Resource.Drawable.mood_tired_small, Resource.Drawable.mood_tired_large } },
            { "bored", new[] { Resource.String.mood_bored, Resource.Color.mood_bored, Resource.Drawable.mood_bored_small, Resource.Drawable.mood_bored_large } },
        };

        /// <summary>
        /// Entry 0 is the string resource; for "happy" this is the text of
        /// Resource.String.mood_happy. The application context is used, so no activity is needed.
        /// </summary>
        public string Text => Application.Context.GetString(ResourceIds[Id][0]);

        /// <summary>
        /// Entry 1 is resolved to a packed ARGB int by ContextCompat and wrapped in an Android
        /// Color.
        /// </summary>
        public Color Color => new Color(ContextCompat.GetColor(Application.Context, ResourceIds[Id][1]));

        public Drawable GetIcon(Context context, IconSize size)
        {
            // Small picks index 2 and any other size picks index 3; for example, "tired" with
            // Large gives mood_tired_large.
            return ContextCompat.GetDrawable(context, ResourceIds[Id][size == IconSize.Small ? 2 : 3]);
        }
    }
}
