// Stand-in for Java.Util and Java.Util.Regex of Xamarin.Android (Mono.Android): dates, the default locale and
// regular expressions over System.Text.RegularExpressions.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Java.Util
{
	/// <summary>A point in time, in milliseconds since the Unix epoch.</summary>
	public class Date : Java.Lang.Object
	{
		public Date(long milliseconds)
		{
			Time = milliseconds;
		}

		public long Time { get; }
	}

	public class Locale : Java.Lang.Object
	{
		readonly CultureInfo _culture;

		Locale(CultureInfo culture)
		{
			_culture = culture;
		}

		public static Locale Default { get { return new Locale(CultureInfo.CurrentCulture); } }

		public override string ToString()
		{
			return _culture.Name.Replace('-', '_');
		}
	}
}

namespace Java.Util.Regex
{
	public sealed class Pattern : Java.Lang.Object
	{
		readonly System.Text.RegularExpressions.Regex _regex;

		Pattern(string regex)
		{
			_regex = new System.Text.RegularExpressions.Regex(regex);
		}

		public static Pattern Compile(string regex)
		{
			return new Pattern(regex);
		}

		public Matcher Matcher(string input)
		{
			return new Matcher(_regex, input);
		}
	}

	/// <summary>Walks the matches of a pattern in one input.</summary>
	public sealed class Matcher : Java.Lang.Object
	{
		readonly System.Text.RegularExpressions.Regex _regex;
		readonly string _input;
		Match _match;

		internal Matcher(System.Text.RegularExpressions.Regex regex, string input)
		{
			_regex = regex;
			_input = input;
		}

		public bool Find()
		{
			_match = _match == null ? _regex.Match(_input) : _match.NextMatch();
			return _match.Success;
		}

		public int Start()
		{
			return _match.Index;
		}

		public int End()
		{
			return _match.Index + _match.Length;
		}
	}
}
