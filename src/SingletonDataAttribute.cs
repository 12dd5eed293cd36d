using System;

/// <summary>
/// Marks a method of a Singleton that the game's start calls in a phase ("Init", "InitEventListener",
/// "NewHeroData", "LoadData"). DependOn names methods ("Namespace.Class.Method") that must run first.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class SingletonDataAttribute : Attribute
{
    public string Phase;
    public string[] DependOn;

    public SingletonDataAttribute(string phase)
        : this(phase, new string[0])
    {
    }

    public SingletonDataAttribute(string phase, params string[] dependOn)
    {
        Phase = phase;
        DependOn = dependOn;
    }
}
