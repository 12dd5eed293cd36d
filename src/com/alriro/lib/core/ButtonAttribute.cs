using System;

namespace com.alriro.lib.core
{
    /// <summary>
    /// Shows a method as a button in the editor's inspector, to run it by hand.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
    }
}
