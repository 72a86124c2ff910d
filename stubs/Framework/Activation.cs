// Stand-in for the maker's component activation library (Sage.Activation): creates a .NET class
// named in configuration from its assembly.
using System;
using System.IO;
using System.Reflection;

namespace Sage.Activation
{
	/// <summary>A component could not be created; the message says which and why.</summary>
	public class TypeFactoryException : Exception
	{
		public TypeFactoryException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	public static class TypeFactory
	{
		/// <summary>
		/// Loads the assembly (already loaded, beside the program, in the codebase folder or file, or by
		/// name) and creates the type with its parameterless constructor.
		/// </summary>
		public static object CreateDotNetComponent(string assembly, string typeName, string codebase)
		{
			try
			{
				return Activator.CreateInstance(LoadAssembly(assembly, codebase).GetType(typeName, true));
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
				{
					e = e.InnerException;
				}
				throw new TypeFactoryException(string.Format("Cannot create {0} from {1}: {2}", typeName, assembly, e.Message), e);
			}
		}

		private static Assembly LoadAssembly(string assembly, string codebase)
		{
			string name = assembly ?? "";
			if (name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
			{
				name = name.Substring(0, name.Length - 4);
			}
			foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (string.Equals(loaded.GetName().Name, name, StringComparison.OrdinalIgnoreCase))
				{
					return loaded;
				}
			}
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll");
			if (!File.Exists(file) && !string.IsNullOrEmpty(codebase))
			{
				string path = codebase.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(codebase).LocalPath : codebase;
				file = Directory.Exists(path) ? Path.Combine(path, name + ".dll") : path;
			}
			return File.Exists(file) ? Assembly.LoadFrom(file) : Assembly.Load(name);
		}
	}
}
