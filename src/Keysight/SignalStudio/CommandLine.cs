/*
 * Maps process arguments onto static string properties found by reflection. The static constructor
 * registers each public static writable string property that has a DisplayName attribute in dict,
 * keyed by property name. ProcessArgs matches "/name" case-insensitively, gathers the following
 * non-slash tokens as that switch's sub-arguments and text, and stores the text in the property. A
 * switch given with no values still stores "", so its Enabled check turns true. Parse<T> later
 * turns one switch's Name=value sub-arguments into a settings object, and GetDescriptions builds
 * usage text from the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;

namespace Keysight.SignalStudio
{
    [Obfuscation(Exclude = true)]
    internal class CommandLine
    {
        #region Data Members

        /// <summary>
        /// Filled once by the static constructor; each entry also collects the text and
        /// sub-arguments that ProcessArgs finds for its switch.
        /// </summary>
        protected static Dictionary<string, ArgumentInfo> dict = new Dictionary<string, ArgumentInfo>();
        /// <summary>
        /// Passing -1 to AttachConsole selects the console of the parent process.
        /// </summary>
        const int ATTACH_PARENT_PROCESS = -1;

        #endregion Data Members

        #region Functions

        /// <summary>
        /// Returns false when no console can be attached; EnableConsole ignores the result.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern bool AttachConsole(int dwProcessId);

        [DllImport("kernel32.dll")]
        internal static extern bool FreeConsole();

        #endregion Functions

        #region Properties

        /// <summary>
        /// The empty Description leaves the usage line showing just "/help", and the other switches
        /// have no DescriptionAttribute, so they keep string.Empty.
        /// </summary>
        [Description("")]
        [DisplayName("Get help")]
        public static string Help { get; set; }

        /// <summary>
        /// Each *Enabled check tests only for null, so a switch given with no values still counts
        /// as present.
        /// </summary>
        public static bool HelpEnabled { get { return Help != null; } }

        [DisplayName("Splash")]
        public static string Splash { get; set; }

        public static bool SplashEnabled { get { return Splash != null; } }

        [DisplayName("About")]
        public static string About { get; set; }

        public static bool AboutEnabled { get { return About != null; } }

        [DisplayName("Close")]
        public static string Close { get; set; }

        public static bool CloseEnabled { get { return Close != null; } }

        [DisplayName("Debug")]
        public static string Debug { get; set; }

        public static bool DebugEnabled { get { return Debug != null; } }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Runs before the first use of any member, so dict is complete before ProcessArgs looks up
        /// switches.
        /// </summary>
        static CommandLine()
        {
            Initialize(typeof(CommandLine));
        }

        protected static void Initialize(Type t)
        {
            // Only properties carrying DisplayName are kept, which here gives Help, Splash, About,
            // Close and Debug.
            var properties = from pi in t.GetProperties(BindingFlags.Static | BindingFlags.Public)
                             where pi.PropertyType == typeof(string) && pi.CanWrite
                                   && pi.GetCustomAttributes(typeof(DisplayNameAttribute), true).Length > 0
                             select pi;

            foreach (PropertyInfo pi in properties)
            {
                var value = new ArgumentInfo();
                value.Name = pi.Name;
                value.PropertyInfo = pi;
                Object[] attributes;

                attributes = pi.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                if ((attributes != null) && (attributes.Length > 0))
                {
                    var attribute = pi.GetCustomAttributes(typeof(DisplayNameAttribute), true)[0] as DisplayNameAttribute;
                    // The property name is used only if the attribute cannot be cast to
                    // DisplayNameAttribute.
                    value.DisplayName = attribute != null ? attribute.DisplayName : pi.Name;
                }

                attributes = pi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                if ((attributes != null) && (attributes.Length > 0))
                {
                    var attribute = pi.GetCustomAttributes(typeof(DescriptionAttribute), true)[0] as DescriptionAttribute;
                    value.Description = attribute != null ? attribute.Description : pi.Name;
                }

                attributes = pi.GetCustomAttributes(typeof(BrowsableAttribute), true);
                if ((attributes != null) && (attributes.Length > 0))
                {
                    var attribute = pi.GetCustomAttributes(typeof(BrowsableAttribute), true)[0] as BrowsableAttribute;
                    // Without a BrowsableAttribute, Browsable keeps its default of false.
                    value.Browsable = attribute != null ? attribute.Browsable : pi.CanRead;
                }

                dict.Add(value.Name, value);
            }
        }

        public static string GetDescriptions()
        {
            // GetFileName on the CodeBase URI yields the executable's file name for the usage
            // line.
            string pathName = System.IO.Path.GetFileName(
                System.Reflection.Assembly.GetEntryAssembly().GetName().CodeBase);

            var buildDate = new BuildDate(System.Reflection.Assembly.GetEntryAssembly().GetName().CodeBase);
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine();
            // Combines this assembly's version with the month and year the entry assembly was
            // linked.
            stringBuilder.AppendFormat("Signal Studio Command Line {0} - {1}" + Environment.NewLine, version, buildDate.MonthAndYear);
            stringBuilder.AppendLine();
            stringBuilder.AppendFormat("Usage: {0}", pathName);

            foreach (KeyValuePair<string, ArgumentInfo> ai in dict)
            {
                // Keys are lowercased, so the Splash property is shown as /splash.
                stringBuilder.AppendFormat(" /{0}", ai.Key.ToLower());
                if (!String.IsNullOrEmpty(ai.Value.Description))
                {
                    stringBuilder.AppendFormat(" {0}", ai.Value.Description); 
                }
            }
            stringBuilder.AppendLine();

            int maxLength = dict.Keys.Max(s => s.Length);
            foreach (KeyValuePair<string, ArgumentInfo> ai in dict)
            {
                stringBuilder.AppendFormat("/{0}", ai.Key.ToLower());
                stringBuilder.AppendLine();
                // Each switch gets its own line followed by its indented display name, such as
                // "/help" and then "   Get help".
                stringBuilder.AppendFormat("   {0}" + Environment.NewLine, ai.Value.DisplayName);
            }
            return stringBuilder.ToString();
        }

        protected static string FormatKey(string key)
        {
            // The lookup ignores case but returns the stored spelling, so the dict[key] indexer in
            // ProcessArgs works; unknown names give null.
            string name = dict.Keys.FirstOrDefault(x => x.Equals(key, StringComparison.OrdinalIgnoreCase));
            return name;
        }

        internal static void EnableConsole()
        {
            // Lets this windowed process write to the launching console, so Console.WriteLine
            // output appears there.
            AttachConsole(ATTACH_PARENT_PROCESS);
        }


        /// <summary>
        /// Walks the arguments once. The inner loop moves index past the values it consumes, so the
        /// outer loop resumes at the next switch.
        /// </summary>
        internal static void ProcessArgs(String[] args)
        {
            for (int index = 0; index < args.Length; ++index)
            {
                if (!String.IsNullOrEmpty(args[index]))
                {
                    if (args[index].Equals("/?", StringComparison.Ordinal))
                    {
                        // The rewrite turns /? into /Help, which matches the Help key.
                        args[index] = "/Help";  
                    }
                    // Unknown names give a null key. The slash check below makes bare words like
                    // "help" count only as values of a preceding switch.
                    string key = FormatKey(args[index].TrimStart(new char[] { '/' }));

                    if (args[index].StartsWith("/") && key != null)
                    {
                        ArgumentInfo ai = dict[key];

                        if (index < args.Length - 1)
                        {
                            var stringBuilder = new StringBuilder();
                            // For "/splash SplashTimeMS=500 ModelNumber=M1 /debug", this loop
                            // gathers the two middle tokens into Splash and stops before /debug.
                            for (; index < args.Length - 1 && !args[index + 1].StartsWith("/"); ++index)
                            {
                                if (stringBuilder.Length > 0)
                                {
                                    stringBuilder.Append(" ");
                                }
                                // Tokens containing spaces are quoted in Text but kept raw in
                                // SubArguments.
                                if (args[index + 1].Contains(' '))
                                {
                                    stringBuilder.Append('"');
                                }
                                stringBuilder.Append(args[index + 1]);
                                ai.SubArguments.Add(args[index + 1]);
                                if (args[index + 1].Contains(' '))
                                {
                                    stringBuilder.Append('"');
                                }
                            }
                            // Text is set only when the switch is not the last argument, so a
                            // trailing switch keeps its empty Text.
                            ai.Text = stringBuilder.ToString();
                        }
                        
                        // These are static properties, so the target object is null.
                        Object value = ai.PropertyInfo.GetValue(null, null);

                        // Overwrite specified empty with any value, do not overwrite 
                        // existing value if specified is empty.
                        if (value == null || ai.Text.Length > 0)
                        {
                            // With "/close" alone, Close changes from null to "", which turns
                            // CloseEnabled true; a repeated empty switch keeps the text set
                            // earlier.
                            ai.PropertyInfo.SetValue(null, ai.Text, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the two-character sequence backslash-n becomes a newline; other escapes stay as
        /// they are.
        /// </summary>
        public static string ProcessEscapes(string s)
        {
            return s.Replace("\\n", "\n");
        }

        /// <summary>
        /// Finds the switch by comparing its Text to the given value. Text is never null, so
        /// passing the null property of an absent switch matches nothing and returns a T with no
        /// properties set.
        /// </summary>
        public static T Parse<T>(string text) where T : new()
        {
            T t = new T();

            ArgumentInfo argumentInfo = dict.Values.FirstOrDefault(x => x.Text == text);
            if (argumentInfo != null)
            {
                foreach (String subArgument in argumentInfo.SubArguments)
                {
                    // Splits on the first '=' or ':' only, so "A=b:c" sets A to "b:c".
                    String[] array = subArgument.Split(new char[] { '=', ':' }, 2);
                    if (array.Length > 1 && array[0].Length > 0)
                    {
                        string name = array[0];
                        string value = ProcessEscapes(array[1]);

                        // The lookup is case-sensitive and unknown names are skipped; the value is
                        // a string, which matches the string-only properties of SplashInfo and
                        // AboutInfo.
                        PropertyInfo pi = typeof(T).GetProperty(name);
                        if (pi != null)
                        {
                            pi.SetValue(t, value, null);
                        }
                    }
                }
            }
            return t;
        }

        #endregion Methods
    }

    /// <summary>
    /// Holds one switch's reflected metadata plus the input parsed for it. The empty-string
    /// defaults let the Text.Length and IsNullOrEmpty checks run without a null test.
    /// </summary>
    public class ArgumentInfo
    {
        public String Name { get; set; }
        public PropertyInfo PropertyInfo { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool Browsable { get; set; }
        public string Text { get; set; }
        public List<string> SubArguments { get; set; }

        public ArgumentInfo()
        {
            this.Name = string.Empty;
            this.DisplayName = string.Empty;
            this.Description = string.Empty;
            this.Text = string.Empty;
            this.SubArguments = new List<String>();
        }
    }
}
