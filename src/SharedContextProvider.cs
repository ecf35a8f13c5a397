/*
 * Lazily creates shared objects. GetContextHandle wraps a single process-wide PropertyTable,
 * created on the first call, in a new ContextHandle each time. GetResourceStream opens an embedded
 * manifest resource and caches it per thread.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class SharedContextProvider
{
	private static PropertyTable propertyTable;
	[ThreadStatic]
	private static System.IO.Stream resourceStream;
	/// <summary>
	/// Synchronized locks on the type for a static method, so concurrent first calls cannot create
	/// two tables.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public static ContextHandle GetContextHandle()
	{
		bool flag = SharedContextProvider.propertyTable != null;
		if (flag)
		{
			return new ContextHandle(SharedContextProvider.propertyTable);
		}
		SharedContextProvider.propertyTable = new PropertyTable();
		return new ContextHandle(SharedContextProvider.propertyTable);
	}
	/// <summary>
	/// The field is ThreadStatic, so each thread opens and keeps its own stream. If the resource is
	/// missing, null is stored and the lookup repeats on the next call.
	/// </summary>
	public static System.IO.Stream GetResourceStream()
	{
		bool flag = SharedContextProvider.resourceStream != null;
		System.IO.Stream result;
		if (flag)
		{
			result = SharedContextProvider.resourceStream;
		}
		else
		{
			SharedContextProvider.resourceStream = typeof(SharedContextProvider).Assembly.GetManifestResourceStream("33b4dc5855a84f20988f4e88492afc33");
			result = SharedContextProvider.resourceStream;
		}
		return result;
	}
}
