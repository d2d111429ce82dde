// Stand-in for Java.Lang and Java.Lang.Reflect of Xamarin.Android (Mono.Android): the Java base object, boxed
// numbers and strings, exceptions, Math and the bit of reflection the app uses, as plain .NET types.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>Base of every Java-side object.</summary>
	public class Object : IJavaObject, IDisposable
	{
		public Object()
		{
		}

		/// <summary>
		/// The handle and ownership arguments are ignored and Handle always gives IntPtr.Zero, so
		/// no Java peer exists, unlike Mono.Android, where this wraps a JNI object.
		/// </summary>
		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
		}

		public IntPtr Handle { get { return IntPtr.Zero; } }

		public Class Class { get { return Class.FromType(GetType()); } }

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public static implicit operator Object(int value)
		{
			return new Integer(value);
		}

		public static explicit operator int(Object value)
		{
			return ((Integer)value).IntValue();
		}
	}

	public interface ICharSequence : IJavaObject, IEnumerable<char>
	{
		int Length();

		string ToString();
	}

	/// <summary>Java string wrapper.</summary>
	public sealed class String : Object, ICharSequence
	{
		readonly string _value;

		public String(string s)
		{
			_value = s ?? "";
		}

		public int Length()
		{
			return _value.Length;
		}

		public override string ToString()
		{
			return _value;
		}

		public IEnumerator<char> GetEnumerator()
		{
			return _value.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public abstract class Number : Object
	{
	}

	public sealed class Integer : Number
	{
		readonly int _value;

		public Integer(int value)
		{
			_value = value;
		}

		public int IntValue()
		{
			return _value;
		}

		public override string ToString()
		{
			return _value.ToString();
		}
	}

	public sealed class Long : Number
	{
		public Long(long value)
		{
			Value = value;
		}

		public long Value { get; }

		public override string ToString()
		{
			return Value.ToString();
		}
	}

	public sealed class Float : Number
	{
		public Float(float value)
		{
			Value = value;
		}

		public float Value { get; }

		/// <summary>
		/// Invariant .NET formatting gives "1" for 1f where Java's Float.toString gives "1.0";
		/// Double below differs the same way.
		/// </summary>
		public override string ToString()
		{
			return Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public sealed class Double : Number
	{
		public Double(double value)
		{
			Value = value;
		}

		public double Value { get; }

		public override string ToString()
		{
			return Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Java's Math: round is floor(x + 0.5).</summary>
	public static class Math
	{
		public static long Round(double a)
		{
			return (long)System.Math.Floor(a + 0.5d);
		}

		public static int Round(float a)
		{
			return (int)System.Math.Floor(a + 0.5f);
		}
	}

	/// <summary>A class object: the .NET type behind it.</summary>
	public sealed class Class : Object
	{
		readonly Type _type;

		Class(Type type)
		{
			_type = type;
		}

		public static Class FromType(Type type)
		{
			return new Class(type);
		}

		public string SimpleName { get { return _type.Name; } }

		/// <summary>Finds a field declared on the class; throws NoSuchFieldException when there is none.</summary>
		public Reflect.Field GetDeclaredField(string name)
		{
			var field = _type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
			if (field == null)
				throw new NoSuchFieldException(name);
			return new Reflect.Field(field);
		}
	}

	public class Throwable : System.Exception, IJavaObject
	{
		public Throwable()
		{
		}

		public Throwable(string message) : base(message)
		{
		}

		public Throwable(string message, System.Exception cause) : base(message, cause)
		{
		}

		public IntPtr Handle { get { return IntPtr.Zero; } }

		public void Dispose()
		{
		}
	}

	public class Exception : Throwable
	{
		public Exception()
		{
		}

		public Exception(string message) : base(message)
		{
		}

		public Exception(string message, System.Exception cause) : base(message, cause)
		{
		}
	}

	public class RuntimeException : Exception
	{
		public RuntimeException()
		{
		}

		public RuntimeException(string message) : base(message)
		{
		}
	}

	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException(string message) : base(message)
		{
		}
	}

	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException(string message) : base(message)
		{
		}
	}

	public class UnsupportedOperationException : RuntimeException
	{
		public UnsupportedOperationException(string message) : base(message)
		{
		}
	}

	public class NoSuchFieldException : Exception
	{
		public NoSuchFieldException(string message) : base(message)
		{
		}
	}
}

namespace Java.Lang.Reflect
{
	public class AccessibleObject : Java.Lang.Object
	{
		public bool Accessible { get; set; }
	}

	/// <summary>A field, read and written through .NET reflection.</summary>
	public sealed class Field : AccessibleObject
	{
		readonly System.Reflection.FieldInfo _field;

		internal Field(System.Reflection.FieldInfo field)
		{
			_field = field;
		}

		/// <summary>
		/// Accessible is never checked: .NET reflection reads and writes private fields here, while
		/// Java throws IllegalAccessException unless setAccessible(true) was called.
		/// </summary>
		public Java.Lang.Object Get(Java.Lang.Object obj)
		{
			return (Java.Lang.Object)_field.GetValue(obj);
		}

		public void Set(Java.Lang.Object obj, Java.Lang.Object value)
		{
			_field.SetValue(obj, value);
		}
	}
}
