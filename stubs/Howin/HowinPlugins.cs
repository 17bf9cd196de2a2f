// Stand-in for the maker's Howin editor plugin: inspector decoration attributes (labels, tags,
// boxes, hidden fields, buttons). They only change how the Unity Editor draws a component and have
// no effect at run time.
using System;

namespace HowinPlugins
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class HowinInspectorLabel : Attribute { public HowinInspectorLabel(string label) { } }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class HowinInspectorTag : Attribute { public HowinInspectorTag(string tag) { } }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class HowinInspectorBoxStart : Attribute { public HowinInspectorBoxStart(bool foldout) { } }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class HowinInspectorBoxEnd : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class HowinInspectorHide : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class HowinInspectorButton : Attribute
    {
        public HowinInspectorButton(string label, string method) { }
        public int order { get; set; }
    }
}
