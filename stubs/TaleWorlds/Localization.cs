// Stand-in for the game, not the game: text with variables. A text "{=id}Fallback {VAR}" shows its
// fallback, with {VAR} filled from the text's own variables, then from the global ones. There are
// no language files.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TaleWorlds.Localization
{
    public class TextObject
    {
        private static readonly Regex Key = new Regex(@"^\{=[^}]*\}");
        private static readonly Regex Variable = new Regex(@"\{([A-Za-z_][A-Za-z0-9_]*)\}");

        private readonly string _value;
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>();

        public TextObject(string value = "", Dictionary<string, object> attributes = null)
        {
            _value = value ?? "";
            if (attributes != null)
            {
                foreach (KeyValuePair<string, object> pair in attributes) _variables[pair.Key] = pair.Value;
            }
        }

        public TextObject SetTextVariable(string tag, TextObject variable) { _variables[tag] = variable; return this; }
        public TextObject SetTextVariable(string tag, string variable) { _variables[tag] = variable; return this; }
        public TextObject SetTextVariable(string tag, int variable) { _variables[tag] = variable; return this; }
        public TextObject SetTextVariable(string tag, float variable) { _variables[tag] = variable; return this; }

        public bool Contains(string text) => ToString().Contains(text);

        public override string ToString()
        {
            string text = Key.Replace(_value, "");
            return Variable.Replace(text, match =>
            {
                string name = match.Groups[1].Value;
                if (_variables.TryGetValue(name, out object own)) return Show(own);
                if (MBTextManager.Variables.TryGetValue(name, out object global)) return Show(global);
                return match.Value;
            });
        }

        internal static string Show(object value)
        {
            switch (value)
            {
                case null: return "";
                case string text: return new TextObject(text).ToString();
                default: return value.ToString();
            }
        }
    }

    /// <summary>Holds the global text variables that every text can read.</summary>
    public static class MBTextManager
    {
        internal static readonly Dictionary<string, object> Variables = new Dictionary<string, object>();

        public static void SetTextVariable(string variableName, string content, bool sendClients = false) { Variables[variableName] = content; }
        public static void SetTextVariable(string variableName, TextObject text, bool sendClients = false) { Variables[variableName] = text; }
        public static void SetTextVariable(string variableName, int content) { Variables[variableName] = content; }
    }
}
