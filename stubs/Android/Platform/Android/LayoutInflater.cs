// Stand-in for Android.Views.LayoutInflater of Xamarin.Android (Mono.Android): builds views from the app's layout
// XML. An element name maps to the stand-in's widget class or the app's own view class (found by name,
// ignoring case, so "android.support.v7.widget.Toolbar" finds Android.Support.V7.Widget.Toolbar and
// "zalvidor.droid.views.OvalImageView" the app's class); attributes set id, text, visibility and the like.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
	public class InflateException : Java.Lang.RuntimeException
	{
		public InflateException(string message) : base(message)
		{
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		static readonly Dictionary<string, Type> ViewTypes = new Dictionary<string, Type>();

		LayoutInflater(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public static LayoutInflater From(Context context)
		{
			return new LayoutInflater(context);
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var element = Context.Resources.LoadXml("Layout", resource).Root;
			if (element.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot)
					throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				InflateChildren(element, root);
				return root;
			}
			var view = CreateView(element, root);
			var layoutParams = root != null ? root.GenerateLayoutParams(ReadLayoutParams(element)) : null;
			if (root != null && attachToRoot)
			{
				root.AddView(view, layoutParams);
				return root;
			}
			if (layoutParams != null)
				view.LayoutParameters = layoutParams;
			return view;
		}

		void InflateChildren(XElement parentElement, ViewGroup parent)
		{
			foreach (var element in parentElement.Elements())
			{
				switch (element.Name.LocalName)
				{
					// Skipped here, while Android requests focus for the parent view.
					case "requestFocus":
						break;
					case "include":
						InflateInclude(element, parent);
						break;
					default:
						var view = CreateView(element, parent);
						parent.AddView(view, parent.GenerateLayoutParams(ReadLayoutParams(element)));
						break;
				}
			}
		}

		void InflateInclude(XElement element, ViewGroup parent)
		{
			var layout = (string)element.Attribute("layout");
			var included = Context.Resources.LoadXml("Layout", Context.Resources.GetIdentifierForReference(layout)).Root;
			if (included.Name.LocalName == "merge")
			{
				InflateChildren(included, parent);
				return;
			}
			var view = CreateView(included, parent);
			var id = Resources.AndroidAttribute(element, "id");
			if (id != null)
				view.Id = Context.Resources.GetIdentifierForReference(id);
			var visibility = Resources.AndroidAttribute(element, "visibility");
			if (visibility != null)
				view.Visibility = ParseVisibility(visibility);
			var source = Resources.AndroidAttribute(element, "layout_width") != null && Resources.AndroidAttribute(element, "layout_height") != null ? element : included;
			parent.AddView(view, parent.GenerateLayoutParams(ReadLayoutParams(source)));
		}

		static string Where(XElement element)
		{
			var info = (IXmlLineInfo)element;
			return "Binary XML file line #" + info.LineNumber + ": ";
		}

		View CreateView(XElement element, ViewGroup parent)
		{
			var name = element.Name.LocalName;
			if (name == "view")
				name = (string)element.Attribute("class");
			var type = FindViewType(name);
			if (type == null)
				throw new InflateException(Where(element) + "Error inflating class " + name);
			var attrs = new XmlAttributeSet(element);
			View view;
			try
			{
				// A view class without a (Context, IAttributeSet) constructor is made with its
				// (Context) one here, where Android fails the inflate.
				var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
				view = ctor != null
					? (View)ctor.Invoke(new object[] { Context, attrs })
					: (View)Activator.CreateInstance(type, Context);
			}
			catch (TargetInvocationException e)
			{
				throw new InflateException(Where(element) + "Error inflating class " + name + ": " + e.InnerException?.Message);
			}
			// Attributes are set on the finished view here rather than read by its constructor as
			// on Android, so they override what the constructor set, and names not listed below
			// are ignored.
			ApplyAttributes(view, element);
			if (view is ViewGroup group)
				InflateChildren(element, group);
			view.PerformFinishInflate();
			return view;
		}

		/// <summary>The view class for an element name: a stand-in widget or one of the app's classes.</summary>
		internal static Type FindViewType(string name)
		{
			lock (ViewTypes)
			{
				if (ViewTypes.TryGetValue(name, out var cached))
					return cached;
				Type found = null;
				var assemblies = new[] { typeof(View).Assembly, DeviceRuntime.AppAssembly }.Where(a => a != null).Distinct().ToArray();
				// Short names try only the widget and views namespaces, while Android's phone
				// inflater also tries android.webkit and android.app.
				var candidates = name.Contains('.')
					? new[] { name }
					: new[] { "Android.Widget." + name, "Android.Views." + name };
				foreach (var assembly in assemblies)
				{
					foreach (var type in assembly.GetTypes())
					{
						if (typeof(View).IsAssignableFrom(type) && !type.IsAbstract && candidates.Any(c => string.Equals(c, type.FullName, StringComparison.OrdinalIgnoreCase)))
						{
							found = type;
							break;
						}
					}
					if (found != null)
						break;
				}
				ViewTypes[name] = found;
				return found;
			}
		}

		void ApplyAttributes(View view, XElement element)
		{
			var resources = Context.Resources;
			foreach (var attribute in element.Attributes())
			{
				if (attribute.Name.Namespace != Resources.AndroidNs && attribute.Name.Namespace != Resources.AppNs)
					continue;
				var value = attribute.Value;
				switch (attribute.Name.LocalName)
				{
					case "id":
						view.Id = resources.GetIdentifierForReference(value);
						break;
					case "text":
						if (view is TextView text)
							text.Text = resources.ResolveText(value);
						break;
					case "hint":
						if (view is TextView hinted)
							hinted.Hint = resources.ResolveText(value);
						break;
					case "maxLength":
						if (view is TextView limited)
							limited.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(int.Parse(resources.ResolveValue(value))) });
						break;
					case "visibility":
						view.Visibility = ParseVisibility(value);
						break;
					case "enabled":
						view.Enabled = resources.ResolveValue(value) == "true";
						break;
					case "clickable":
						view.Clickable = resources.ResolveValue(value) == "true";
						break;
					case "focusable":
						view.Focusable = resources.ResolveValue(value) == "true";
						break;
					case "focusableInTouchMode":
						view.FocusableInTouchMode = resources.ResolveValue(value) == "true";
						break;
					case "checked":
						if (view is CompoundButton compound)
							compound.Checked = resources.ResolveValue(value) == "true";
						break;
					case "contentDescription":
						view.ContentDescription = resources.ResolveText(value);
						break;
					case "orientation":
						if (view is LinearLayout linear)
							linear.Orientation = value == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
						break;
					case "src":
					case "srcCompat":
						if (view is ImageView image && IsAppReference(value))
							image.SetImageDrawable(resources.GetDrawable(resources.GetIdentifierForReference(value)));
						break;
					case "background":
						if (IsAppReference(value))
							view.Background = resources.GetDrawable(resources.GetIdentifierForReference(value));
						else if (value.StartsWith("#", StringComparison.Ordinal))
							view.Background = new ColorDrawable(new Android.Graphics.Color(Resources.ParseColor(value)));
						break;
					case "alpha":
						view.Alpha = float.Parse(resources.ResolveValue(value), System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		static bool IsAppReference(string value)
		{
			return value.StartsWith("@", StringComparison.Ordinal) && !value.StartsWith("@android:", StringComparison.Ordinal) && !value.StartsWith("@null", StringComparison.Ordinal);
		}

		static ViewStates ParseVisibility(string value)
		{
			switch (value)
			{
				case "gone": return ViewStates.Gone;
				case "invisible": return ViewStates.Invisible;
				default: return ViewStates.Visible;
			}
		}

		/// <summary>layout_width / layout_height and the margins of an element.</summary>
		ViewGroup.LayoutParams ReadLayoutParams(XElement element)
		{
			var p = new ViewGroup.MarginLayoutParams(ReadSize(element, "layout_width"), ReadSize(element, "layout_height"));
			int margin = ReadPixels(element, "layout_margin", 0);
			// An individual margin wins over layout_margin here, while on Android a given
			// layout_margin sets all four: with layout_margin 8dp and layout_marginTop 16dp, the
			// top margin is 16dp here but 8dp on Android.
			p.SetMargins(ReadPixels(element, "layout_marginLeft", ReadPixels(element, "layout_marginStart", margin)),
				ReadPixels(element, "layout_marginTop", margin),
				ReadPixels(element, "layout_marginRight", ReadPixels(element, "layout_marginEnd", margin)),
				ReadPixels(element, "layout_marginBottom", margin));
			return p;
		}

		int ReadSize(XElement element, string name)
		{
			var value = Resources.AndroidAttribute(element, name);
			switch (value)
			{
				// A missing size means wrap_content here, while Android throws for a missing
				// layout_width or layout_height.
				case null:
				case "wrap_content":
					return ViewGroup.LayoutParams.WrapContent;
				case "match_parent":
				case "fill_parent":
					return ViewGroup.LayoutParams.MatchParent;
				default:
					return (int)Context.Resources.ParseDimension(Context.Resources.ResolveValue(value));
			}
		}

		int ReadPixels(XElement element, string name, int defaultValue)
		{
			var value = Resources.AndroidAttribute(element, name);
			return value == null ? defaultValue : (int)Context.Resources.ParseDimension(Context.Resources.ResolveValue(value));
		}

		/// <summary>The attributes of one layout element, as given to a view's constructor.</summary>
		sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
		{
			readonly XAttribute[] _attributes;

			public XmlAttributeSet(XElement element)
			{
				_attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
			}

			public int AttributeCount { get { return _attributes.Length; } }

			public string GetAttributeName(int index)
			{
				return _attributes[index].Name.LocalName;
			}

			public string GetAttributeValue(int index)
			{
				return _attributes[index].Value;
			}

			public string GetAttributeValue(string namespaceUri, string name)
			{
				return _attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
			}
		}
	}
}
