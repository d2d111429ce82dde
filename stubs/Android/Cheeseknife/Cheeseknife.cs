// Stand-in for Cheeseknife (Com.Lilarcor.Cheeseknife), the view injection library: Inject looks up, under the
// given root view, the view of every [InjectView] field or property and the widget of every [InjectOnClick],
// [InjectOnCheckedChange] and [InjectOnTouch] method, and binds them by reflection; Reset lets them go again.
using System;
using System.Reflection;
using Android.Views;

namespace Com.Lilarcor.Cheeseknife
{
	/// <summary>
	/// Base of the injection attributes: the Android resource id of the view.
	/// </summary>
	public abstract class BaseInjectionAttribute : Attribute
	{
		protected BaseInjectionAttribute(int resourceId)
		{
			ResourceId = resourceId;
		}

		public int ResourceId { get; private set; }
	}

	/// <summary>
	/// The field or property gets the view with this id.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class InjectView : BaseInjectionAttribute
	{
		public InjectView(int resourceId) : base(resourceId)
		{
		}
	}

	/// <summary>
	/// The method handles the view's Click event.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class InjectOnClick : BaseInjectionAttribute
	{
		public InjectOnClick(int resourceId) : base(resourceId)
		{
		}
	}

	/// <summary>
	/// The method handles the compound button's CheckedChange event.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class InjectOnCheckedChange : BaseInjectionAttribute
	{
		public InjectOnCheckedChange(int resourceId) : base(resourceId)
		{
		}
	}

	/// <summary>
	/// The method handles the view's Touch event.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class InjectOnTouch : BaseInjectionAttribute
	{
		public InjectOnTouch(int resourceId) : base(resourceId)
		{
		}
	}

	public class InjectionException : Exception
	{
		public InjectionException(string message) : base(message)
		{
		}
	}

	public static class Cheeseknife
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Binds the parent's views and event handlers to the views under view: fields and properties
		/// first, then methods. A missing view, a view of another type or a handler whose parameters
		/// do not match the event throws.
		/// </summary>
		public static void Inject(object parent, View view)
		{
			var type = parent.GetType();

			foreach (var field in type.GetFields(Members))
			{
				var attribute = field.GetCustomAttribute<InjectView>();
				if (attribute != null)
					field.SetValue(parent, FindView(view, attribute.ResourceId, field.FieldType, field.Name));
			}

			foreach (var property in type.GetProperties(Members))
			{
				var attribute = property.GetCustomAttribute<InjectView>();
				if (attribute != null)
					property.SetValue(parent, FindView(view, attribute.ResourceId, property.PropertyType, property.Name));
			}

			foreach (var method in type.GetMethods(Members))
			{
				foreach (var attribute in method.GetCustomAttributes<BaseInjectionAttribute>())
				{
					string eventName = EventName(attribute);
					if (eventName == null)
						continue;

					var widget = FindView(view, attribute.ResourceId, typeof(View), method.Name);
					var eventInfo = widget.GetType().GetEvent(eventName);
					if (eventInfo == null)
						throw new InjectionException(widget.GetType().Name + " has no " + eventName + " event for " + method.Name);

					var invoke = eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters();
					var parameters = method.GetParameters();
					bool matches = invoke.Length == parameters.Length;
					for (int i = 0; matches && i < parameters.Length; i++)
						matches = invoke[i].ParameterType == parameters[i].ParameterType;
					if (!matches)
						throw new InjectionException(method.Name + " does not take the parameters of the " + eventName + " event");

					eventInfo.AddEventHandler(widget, Delegate.CreateDelegate(eventInfo.EventHandlerType, parent, method));
				}
			}
		}

		/// <summary>
		/// Sets the parent's injected fields and properties back to null.
		/// </summary>
		public static void Reset(object parent)
		{
			var type = parent.GetType();

			foreach (var field in type.GetFields(Members))
			{
				if (field.GetCustomAttribute<InjectView>() != null)
					field.SetValue(parent, null);
			}

			foreach (var property in type.GetProperties(Members))
			{
				if (property.GetCustomAttribute<InjectView>() != null)
					property.SetValue(parent, null);
			}
		}

		static object FindView(View root, int resourceId, Type type, string memberName)
		{
			var found = root.FindViewById(resourceId);
			if (found == null)
				throw new InjectionException("Could not find view with id " + resourceId + " for " + memberName);
			if (!type.IsInstanceOfType(found))
				throw new InjectionException("View with id " + resourceId + " is a " + found.GetType().Name + ", not the " + type.Name + " of " + memberName);
			return found;
		}

		static string EventName(BaseInjectionAttribute attribute)
		{
			if (attribute is InjectOnClick)
				return "Click";
			if (attribute is InjectOnCheckedChange)
				return "CheckedChange";
			if (attribute is InjectOnTouch)
				return "Touch";
			return null;
		}
	}
}
