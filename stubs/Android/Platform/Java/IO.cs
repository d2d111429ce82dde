// Stand-in for Java.IO of Xamarin.Android (Mono.Android): files and the writers the app logs with, over System.IO.
using System;

namespace Java.IO
{
	/// <summary>A path on the device's file system.</summary>
	public class File : Java.Lang.Object
	{
		public File(string pathname)
		{
			Path = pathname;
		}

		public File(File parent, string child)
		{
			Path = System.IO.Path.Combine(parent.Path, child);
		}

		public string Path { get; }

		public string AbsolutePath { get { return System.IO.Path.GetFullPath(Path); } }

		public bool Exists()
		{
			return System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
		}

		/// <summary>Creates the directory and its parents; true when it was created now.</summary>
		public bool Mkdirs()
		{
			if (System.IO.Directory.Exists(Path))
				return false;
			System.IO.Directory.CreateDirectory(Path);
			return true;
		}

		public override string ToString()
		{
			return Path;
		}
	}

	public class IOException : Java.Lang.Exception
	{
		public IOException()
		{
		}

		public IOException(string message) : base(message)
		{
		}
	}

	public class InterruptedIOException : IOException
	{
		public InterruptedIOException(string message) : base(message)
		{
		}
	}

	/// <summary>Character writer; subclasses write to a TextWriter.</summary>
	public abstract class Writer : Java.Lang.Object
	{
		protected System.IO.TextWriter Target;

		protected Writer(System.IO.TextWriter target)
		{
			Target = target;
		}

		public virtual void Write(string str)
		{
			Target.Write(str);
		}

		public virtual void Flush()
		{
			Target.Flush();
		}

		public virtual void Close()
		{
			Target.Dispose();
		}
	}

	public class OutputStreamWriter : Writer
	{
		protected OutputStreamWriter(System.IO.TextWriter target) : base(target)
		{
		}
	}

	public class FileWriter : OutputStreamWriter
	{
		public FileWriter(File file, bool append) : base(new System.IO.StreamWriter(file.Path, append))
		{
		}
	}

	/// <summary>Writes through to the wrapped writer.</summary>
	public class BufferedWriter : Writer
	{
		readonly Writer _out;

		public BufferedWriter(Writer @out) : base(null)
		{
			_out = @out;
		}

		public override void Write(string str)
		{
			_out.Write(str);
		}

		public override void Flush()
		{
			_out.Flush();
		}

		public override void Close()
		{
			_out.Close();
		}
	}

	public class PrintWriter : BufferedWriter
	{
		public PrintWriter(Writer @out) : base(@out)
		{
		}

		public void Println(string x)
		{
			Write(x + "\n");
		}
	}
}
