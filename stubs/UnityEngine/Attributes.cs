// Stand-in for the Unity engine (UnityEngine): inspector and component attributes.
using System;

namespace UnityEngine;

public abstract class PropertyAttribute : Attribute { }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute(string header) : PropertyAttribute { public readonly string header = header; }
public class RangeAttribute(float min, float max) : PropertyAttribute { public readonly float min = min, max = max; }
public class TooltipAttribute(string tooltip) : PropertyAttribute { public readonly string tooltip = tooltip; }
public class TextAreaAttribute(int minLines, int maxLines) : PropertyAttribute
{
    public readonly int minLines = minLines, maxLines = maxLines;
    public TextAreaAttribute() : this(3, 3) { }
}
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class SpaceAttribute(float height) : PropertyAttribute
{
    public readonly float height = height;
    public SpaceAttribute() : this(8) { }
}
public class ContextMenuAttribute(string itemName) : Attribute { public readonly string menuItem = itemName; }
public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
// AddComponent adds the required components first.
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent(Type requiredComponent) : Attribute { public readonly Type m_Type0 = requiredComponent; }
