// Stand-in for a COM automation client (a script or macro): these machines have no COM, so this
// program loads a server assembly, creates the class whose full name is the ProgId and binds every
// member late, by name, through the class's IDispatch interface only.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ComClient
{
    internal static class Program
    {
        /// <summary>
        /// Expects the server assembly's path, then the class's full name, then statements that all
        /// run in order against one instance. Returns 2 when fewer than two arguments are given, 1
        /// at the first failure (later statements don't run), and 0 otherwise.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: mono ComClient.exe <server.dll> <ProgId> <statement>...");
                Console.Error.WriteLine("  Name=value sets a property, Name reads a property or calls a method, Name(value) calls a method");
                return 2;
            }
            // Starts as the ProgId, so a failure while loading the assembly or finding or creating
            // the class is reported under that name. Inside the loop it holds the statement being
            // run.
            string statement = args[1];
            try
            {
                Type type = Assembly.LoadFrom(args[0]).GetType(args[1], true);
                // Single throws unless exactly one implemented interface is marked as IDispatch,
                // so every statement binds against that one interface.
                Type dispatch = type.GetInterfaces().Single(i =>
                    i.GetCustomAttribute<InterfaceTypeAttribute>()?.Value == ComInterfaceType.InterfaceIsIDispatch);
                object server = Activator.CreateInstance(type);
                for (int i = 2; i < args.Length; i++)
                {
                    statement = args[i];
                    object result = Run(dispatch, server, statement);
                    // A null result, as from a void method, echoes only the statement. Any other
                    // result follows an arrow, formatted with the invariant culture.
                    Console.WriteLine(result == null ? statement : statement + " -> " + Convert.ToString(result, CultureInfo.InvariantCulture));
                }
                return 0;
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown inside the server in
                // TargetInvocationException; unwrapping it prints the server's own message.
                if (e is TargetInvocationException)
                {
                    e = e.InnerException;
                }
                Console.Error.WriteLine(statement + ": " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// The call form is tested before '=', so "Name(a=b)" calls Name with the argument "a=b".
        /// </summary>
        private static object Run(Type dispatch, object server, string statement)
        {
            int open = statement.IndexOf('(');
            int equals = statement.IndexOf('=');
            // open > 0 requires a name before the parenthesis.
            if (open > 0 && statement.EndsWith(")"))
            {
                MethodInfo method = Member(dispatch.GetMethod(statement.Substring(0, open)), statement);
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length != 1)
                {
                    throw new ArgumentException(method.Name + " takes " + parameters.Length + " arguments");
                }
                // For "Method2(-42)", open is 7 and the length is 12, so Substring(8, 3) yields
                // "-42".
                string value = statement.Substring(open + 1, statement.Length - open - 2);
                // The text is converted to the parameter's type with the invariant culture, so
                // "1.5" parses the same on any machine. Text that doesn't convert throws, and Main
                // reports it.
                return method.Invoke(server, new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            // The value is everything after the first '=', so it may itself contain '='.
            if (equals > 0)
            {
                PropertyInfo property = Member(dispatch.GetProperty(statement.Substring(0, equals)), statement);
                if (!property.CanWrite)
                {
                    throw new InvalidOperationException(property.Name + " is read-only");
                }
                string value = statement.Substring(equals + 1);
                property.SetValue(server, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
                // The property is read back after setting, so the output shows what the server
                // stored.
                return property.GetValue(server);
            }
            // A bare name resolves to a property first, then to a parameterless method.
            PropertyInfo getter = dispatch.GetProperty(statement);
            if (getter != null)
            {
                return getter.GetValue(server);
            }
            return Member(dispatch.GetMethod(statement, Type.EmptyTypes), statement).Invoke(server, null);
        }

        /// <summary>
        /// Turns a failed lookup into MissingMemberException that quotes the statement; being
        /// generic, it hands back the same MethodInfo or PropertyInfo type.
        /// </summary>
        private static T Member<T>(T member, string statement) where T : MemberInfo
        {
            if (member == null)
            {
                throw new MissingMemberException("unknown name in " + statement);
            }
            return member;
        }
    }
}
