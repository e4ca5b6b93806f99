/*
 * Compiles C# script files at run time with Roslyn and returns new instances of a script type from
 * the result. Get loads the root file and its includes through ScriptLoader, then compiles them
 * into one in-memory assembly against the reference list the static constructor builds once. That
 * assembly is cached per file name. GetNewScriptInstance then creates the first exported
 * non-abstract type that implements or derives from the requested type.
 */
using System.Reflection;
using System.Text;
using Got.Libraries;
using Got.Libraries.Extensions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;

namespace Lanralor.Processing
{
	public static class ScriptManager
	{
		public const String FileNameFilter = "*.cs";
		public const String FileNameFilterName = "Script files|" + FileNameFilter;

		public static readonly String[] AssemblyReferenceFileNames = new String[] {
			"Lanralor.Dependz.dll",
			"ColorManagement.dll"
		};

		private static readonly IList<String> AssemblyReferences        = new List<String>();
		/// <summary>
		/// Keyed by the root file name exactly as passed to Get; each entry pairs the root file's
		/// modification time with its compiled assembly.
		/// </summary>
		private static readonly Dictionary<String, CachedCompiledData> CachedCompiledDatas = new Dictionary<String, CachedCompiledData>();

		static ScriptManager()
		{
			foreach(var assemblyReferenceFileName in AssemblyReferenceFileNames)
			{
				// Bare names resolve against the folder of this program, where the build puts both
				// dlls (also when the entry assembly is another host's); names with a folder are
				// used as given.
				if(Path.GetDirectoryName(assemblyReferenceFileName).IsEmpty())
					AssemblyReferences.Add(Path.Combine(Path.GetDirectoryName(typeof(ScriptManager).Assembly.Location), assemblyReferenceFileName));
				else
					AssemblyReferences.Add(assemblyReferenceFileName);
			}

			AssemblyReferences.Add(typeof(Object).GetTypeInfo().Assembly.Location);

			// The core framework folder is found from a type living there, so these references
			// follow the running runtime; its facades sit in the Facades subfolder.
			var coreFolderPath = Path.GetDirectoryName(typeof(System.Runtime.GCSettings).GetTypeInfo().Assembly.Location);
			var facadesFolderPath = Path.Combine(coreFolderPath, "Facades");

			AssemblyReferences.Add(Path.Combine(coreFolderPath, "System.dll"));
			AssemblyReferences.Add(Path.Combine(facadesFolderPath, "System.Collections.dll"));
			AssemblyReferences.Add(Path.Combine(facadesFolderPath, "System.Runtime.dll"));
			AssemblyReferences.Add(Path.Combine(facadesFolderPath, "System.ComponentModel.Primitives.dll"));
			AssemblyReferences.Add(Path.Combine(facadesFolderPath, "System.Diagnostics.TraceSource.dll"));
		}

		/// <summary>
		/// Only the root file's modification time is compared, so a change made only in an included
		/// file reuses the cached assembly. Every call, cached or not, returns a fresh instance.
		/// </summary>
		public static TInstance Get<TInstance>(String fileName) where TInstance : Lanralor.Dependz.IScript
		{
			if(fileName.IsEmpty()) throw new ArgumentNullException(nameof(fileName));

			var timestamp = FileUtil.GetLastModifiedTime(fileName);

			if(!CachedCompiledDatas.TryGetValue(fileName, out var compiledData) || timestamp != compiledData.TimeStamp)
			{
				var scripts = ScriptLoader.Load(fileName);
				var compiledAssembly = Compile<TInstance>(scripts);

				// Each recompile loads a further assembly into the application domain.
				CachedCompiledDatas.Remove(fileName);

				compiledData = new CachedCompiledData(timestamp, compiledAssembly);

				CachedCompiledDatas.Add(fileName, compiledData);
			}

			return GetNewScriptInstance<TInstance>(compiledData.CompiledAssembly);
		}

		private static Assembly Compile<TInstance>(IEnumerable<String> scripts) where TInstance : Lanralor.Dependz.IScript
		{
			// A null sequence and an empty one both produce ArgumentNullException.
			if(scripts == null || !scripts.Any()) throw new ArgumentNullException(nameof(scripts));

			var assemblyReferences = AssemblyReferences
				.Select(x => MetadataReference.CreateFromFile(x))
				.ToArray();
			// A random name per compile, so repeated loads into the same domain get distinct
			// assembly names.
			var assemblyName       = Path.GetRandomFileName();
			var encoding           = Encoding.UTF8;
			var sourceCodePath     = assemblyName + ".cs";
			var compilationOptions = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary);
			var syntaxTrees        = new List<SyntaxTree>();

			foreach(var script in scripts)
			{
				// Every syntax tree gets the same path, built from the assembly name.
				syntaxTrees.Add(CSharpSyntaxTree.ParseText(script, path: sourceCodePath, encoding: encoding));
			}

			var compilation    = CSharpCompilation.Create(assemblyName, syntaxTrees, assemblyReferences, compilationOptions);
			using var byteCode = new MemoryStream();

			var result = compilation.Emit(byteCode);

			// On failure, only errors and warnings treated as errors are collected, one "Id:
			// message" line each, and thrown together as one ApplicationException. The previous
			// cache entry for the file, if any, is kept, and the next Get compiles again because
			// the timestamp still differs.
			if(!result.Success)
			{
				var failureDiagnostics = result
					.Diagnostics
					.Where(diagnostic => diagnostic.IsWarningAsError || diagnostic.Severity == DiagnosticSeverity.Error);

				var sb = new StringBuilder();

				foreach(var diagnostic in failureDiagnostics)
				{
					sb.AppendLine($"{diagnostic.Id}: {diagnostic.GetMessage()}");
				}

				throw new ApplicationException(sb.ToString());
			}

			byteCode.Seek(0, SeekOrigin.Begin);

			// Assembly.Load takes the emitted image as a byte array, so the assembly exists only
			// in memory.
			return Assembly.Load(byteCode.ToArray());
		}

		private static TInstance GetNewScriptInstance<TInstance>(Assembly compiledAssembly) where TInstance : Lanralor.Dependz.IScript
		{
			// An interface type is matched by implementation and a class type by derivation. For a
			// class, TInstance itself is never created, because IsSubclassOf excludes the type
			// itself.
			var instance = typeof(TInstance).IsInterface ?
				GetInterfaceInstance<TInstance>(compiledAssembly) : GetClassInstance<TInstance>(compiledAssembly);

			if(instance == null) throw new ApplicationException($"Failed to instantiate an object with the type \"{typeof(TInstance).Name}\" from the compiled assembly \"{compiledAssembly.GetName().Name}\".");

			return instance;
		}

		private static TInstance GetInterfaceInstance<TInstance>(Assembly compiledAssembly) where TInstance : Lanralor.Dependz.IScript
		{
			if(compiledAssembly == null) throw new ArgumentNullException(nameof(compiledAssembly));

			var exportedTypes = compiledAssembly.GetExportedTypes();

			foreach(var type in exportedTypes)
			{
				if(type.IsAbstract) continue;

				// The interface is looked up by its simple name, and the first non-abstract
				// exported type found wins. Activator.CreateInstance needs a public parameterless
				// constructor on that type.
				if(type.GetInterface(typeof(TInstance).Name) == null) continue;

				return (TInstance)Activator.CreateInstance(type);
			}

			throw new InvalidOperationException($"Missing type derived from interface \"{typeof(TInstance).Name}\"");
		}

		private static TInstance GetClassInstance<TInstance>(Assembly compiledAssembly) where TInstance : Lanralor.Dependz.IScript
		{
			if(compiledAssembly == null) throw new ArgumentNullException(nameof(compiledAssembly));

			var exportedTypes = compiledAssembly.GetExportedTypes();

			foreach(var type in exportedTypes)
			{
				if(type.IsAbstract) continue;

				// Only types strictly derived from TInstance pass, and the first one enumerated is
				// created the same way as for interfaces.
				if(!type.IsSubclassOf(typeof(TInstance))) continue;

				return (TInstance)Activator.CreateInstance(type);
			}

			throw new InvalidOperationException($"Missing type derived from class \"{typeof(TInstance).Name}\"");
		}
	}
}
