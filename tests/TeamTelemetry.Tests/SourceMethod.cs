using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The program's logic sits in WPF classes that do not load here: a test cuts the methods it runs from src/ as they are written,
    // compiles them into one class beside the members the test gives them in place of the window's own, and calls them.
    internal static class SourceMethod
    {
        // The whole declaration of the first method called name in src/file.
        public static string Cut(string file, string name)
        {
            var tree = CSharpSyntaxTree.ParseText(File.ReadAllText(Path.Combine(SourceText.Root(), "src", file)));
            var method = tree.GetRoot().DescendantNodes().OfType<MethodDeclarationSyntax>().FirstOrDefault(m => m.Identifier.Text == name);
            Assert.True(method != null, name + " not found in " + file);
            return method.ToFullString();
        }

        // Compiles the members into class Probe (usings: the namespaces they need) and returns an instance of it.
        public static Probe Compile(string members, params string[] usings)
        {
            string code = string.Concat(usings.Select(u => "using " + u + ";\n")) + "public class Probe\n{\n" + members + "\n}\n";
            var references = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator)
                .Select(path => MetadataReference.CreateFromFile(path));
            var compilation = CSharpCompilation.Create("Probe" + Guid.NewGuid().ToString("N"), new[] { CSharpSyntaxTree.ParseText(code) },
                references, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            using var image = new MemoryStream();
            var result = compilation.Emit(image);
            Assert.True(result.Success, string.Join("\n", result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error)));
            return new Probe(Activator.CreateInstance(Assembly.Load(image.ToArray()).GetType("Probe")));
        }

        // The compiled class: calls its methods and reads and sets its fields, public or not, static or not.
        public class Probe
        {
            private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            private readonly object m_instance;

            public Probe(object instance)
            {
                m_instance = instance;
            }

            public object Call(string name, params object[] arguments)
            {
                try
                {
                    return m_instance.GetType().GetMethod(name, All).Invoke(m_instance, arguments);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }

            public object this[string field]
            {
                get
                {
                    return m_instance.GetType().GetField(field, All).GetValue(m_instance);
                }
                set
                {
                    m_instance.GetType().GetField(field, All).SetValue(m_instance, value);
                }
            }
        }
    }
}
