// Replacement for the options-menu library (MCM), not the library: the attributes that mark a
// settings property for the options menu. They only carry what the module writes into them.
using System;

namespace MCM.Abstractions.Attributes
{
    /// <summary>Names the group a setting is shown under in the options menu.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SettingPropertyGroupAttribute : Attribute
    {
        public SettingPropertyGroupAttribute(string groupName) { GroupName = groupName; }

        public string GroupName { get; }
    }
}

namespace MCM.Abstractions.Attributes.v2
{
    /// <summary>Marks a bool property as an on/off option.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SettingPropertyBoolAttribute : Attribute
    {
        public SettingPropertyBoolAttribute(string displayName) { DisplayName = displayName; }

        public string DisplayName { get; }
        public int Order { get; set; }
        public bool RequireRestart { get; set; }
        public string HintText { get; set; } = "";
    }
}
