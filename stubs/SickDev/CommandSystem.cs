// Stand-in for the SickDev command system: a small working replacement written from the calls
// that the game makes on it. Static methods marked [Command] in the registered assemblies become
// commands; a typed line is split into the command name and its arguments, the overload that
// takes them is found and called with the arguments converted to its parameter types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace SickDev.CommandSystem
{
    /// <summary>
    /// Marks a static method as a console command. The command is called by the method's name, and
    /// by the alias when one is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public string alias;
    }

    /// <summary>A line that can't be run: unknown command, or arguments no overload takes.</summary>
    public class CommandSystemException : Exception
    {
        public CommandSystemException(string message) : base(message)
        {
        }
    }

    /// <summary>The commands by name (case-insensitive); one name may have several overloads.</summary>
    public class CommandsManager
    {
        private readonly Dictionary<string, List<MethodInfo>> _commands =
            new Dictionary<string, List<MethodInfo>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Adds every static method marked [Command] in the assembly.</summary>
        public void Load(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes())
            {
                foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                {
                    var attribute = method.GetCustomAttribute<CommandAttribute>();
                    if (attribute == null) continue;

                    Add(method.Name, method);
                    if (!string.IsNullOrEmpty(attribute.alias)) Add(attribute.alias, method);
                }
            }
        }

        /// <summary>
        /// Runs a typed line such as <c>Say Watson calm "Good morning"</c> or <c>AddBonus [1,2]</c>
        /// and returns what the command returned.
        /// </summary>
        public object Execute(string line)
        {
            var tokens = Parse(line);
            if (tokens.Count == 0) throw new CommandSystemException("Empty command");

            var name = tokens[0];
            if (!_commands.TryGetValue(name, out var overloads))
                throw new CommandSystemException($"Command '{name}' not found");

            var args = tokens.Skip(1).ToArray();
            foreach (var method in overloads.OrderBy(m => m.GetParameters().Length))
            {
                if (TryConvert(method.GetParameters(), args, out var values))
                {
                    try
                    {
                        return method.Invoke(null, values);
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        throw;
                    }
                }
            }

            throw new CommandSystemException(
                $"Command '{name}' takes no {args.Length} argument(s) such as these; it takes: " +
                string.Join(" | ", overloads.Select(m => string.Join(", ", m.GetParameters().Select(p => p.ParameterType.Name + " " + p.Name)))));
        }

        private void Add(string name, MethodInfo method)
        {
            if (!_commands.TryGetValue(name, out var overloads))
                _commands[name] = overloads = new List<MethodInfo>();
            if (!overloads.Contains(method)) overloads.Add(method);
        }

        /// <summary>
        /// Splits on spaces; "double quotes" keep spaces inside one argument and [brackets] hold
        /// an array, such as [1,2,3].
        /// </summary>
        private static List<string> Parse(string line)
        {
            var tokens = new List<string>();
            var current = new StringBuilder();
            var inToken = false;
            var quoted = false;
            var depth = 0;
            foreach (var c in line ?? string.Empty)
            {
                if (quoted)
                {
                    if (c == '"') quoted = false;
                    else current.Append(c);
                }
                else if (c == '"')
                {
                    quoted = true;
                    inToken = true;
                }
                else if (char.IsWhiteSpace(c) && depth == 0)
                {
                    if (inToken) tokens.Add(current.ToString());
                    current.Clear();
                    inToken = false;
                }
                else
                {
                    if (c == '[') depth++;
                    if (c == ']') depth--;
                    current.Append(c);
                    inToken = true;
                }
            }

            if (inToken) tokens.Add(current.ToString());
            return tokens;
        }

        private static bool TryConvert(ParameterInfo[] parameters, string[] args, out object[] values)
        {
            values = null;
            if (args.Length > parameters.Length) return false;
            if (parameters.Skip(args.Length).Any(p => !p.HasDefaultValue)) return false;

            var result = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                if (i >= args.Length)
                {
                    result[i] = parameters[i].DefaultValue;
                    continue;
                }

                if (!TryConvert(args[i], parameters[i].ParameterType, out result[i])) return false;
            }

            values = result;
            return true;
        }

        private static bool TryConvert(string text, Type type, out object value)
        {
            value = null;
            if (type.IsArray)
            {
                var itemType = type.GetElementType();
                var inner = text.Trim();
                if (!inner.StartsWith("[") || !inner.EndsWith("]")) return false;
                var items = inner.Substring(1, inner.Length - 2).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                var array = Array.CreateInstance(itemType, items.Length);
                for (var i = 0; i < items.Length; i++)
                {
                    if (!TryConvert(items[i].Trim(), itemType, out var item)) return false;
                    array.SetValue(item, i);
                }

                value = array;
                return true;
            }

            if (type == typeof(string))
            {
                value = text == "null" ? null : text;
                return true;
            }

            try
            {
                if (type.IsEnum)
                    value = Enum.Parse(type, text, true);
                else if (type == typeof(bool) && (text == "0" || text == "1"))
                    value = text == "1";
                else
                    value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                return false;
            }
        }
    }
}
