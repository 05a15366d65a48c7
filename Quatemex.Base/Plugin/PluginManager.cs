/*
 * Collects one instance of each non-interface, non-abstract type accepted by CanBeTreatedAsType
 * from the DLL files in a folder. Loaded plugins accumulate across calls, and GetPlugins returns
 * the live list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Quatemex.Base.Extensions;

namespace Quatemex.Base.Plugin
{
	public class PluginManager<T>
	{
		private readonly IList<T> _plugins = new List<T>();

		public int PluginCount => _plugins.Count;

		public void LoadPlugins(string path)
		{
			// Only the top folder is searched, and each assembly is loaded as the loop reaches it.
			IEnumerable<Assembly> assemblies = Directory.EnumerateFiles(path, "*.dll").Select(Assembly.LoadFrom);
			foreach (var assembly in assemblies)
			{
				LoadPlugins(assembly);
			}
		}

		private void LoadPlugins(Assembly assembly)
		{
			var pluginTypes = assembly.GetTypes()
				.Where(x => x.CanBeTreatedAsType<T>() && !x.IsInterface && !x.IsAbstract)
				.Select(x => (T) Activator.CreateInstance(x));
			_plugins.AddRange(pluginTypes);
		}

		public IEnumerable<T> GetPlugins()
		{
			return _plugins;
		}
	}
}
