// Stand-in for the plug-in framework (RemObjects.Hydra): the attributes a host reads off a module's
// types, the module controller and the non-visual plug-in base class.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RemObjects.Hydra.CrossPlatform;

namespace RemObjects.Hydra
{
    /// <summary>Marks the module's controller, the one type a host creates first.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleControllerAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary>Marks a type the host may create as a plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class VisualPluginAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class NonVisualPluginAttribute : Attribute
    {
    }

    /// <summary>The module's entry: the image lists the host shows for the module's plug-ins.</summary>
    public class ModuleController : Component
    {
        public ImageList LargeImages { get; set; }
        public ImageList SmallImages { get; set; }
    }

    /// <summary>A plug-in without a window; the host sets Host after creating it.</summary>
    public class NonVisualPlugin : Component, IHYCrossPlatformInterface
    {
        public IHYCrossPlatformHost Host { get; set; }
    }
}

namespace RemObjects.Hydra.CrossPlatform
{
    /// <summary>Names the wrapper class the host creates around a visual plug-in and calls by interface.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NeedsManagedWrapperAttribute : Attribute
    {
        public NeedsManagedWrapperAttribute(Type wrapperType)
        {
            WrapperType = wrapperType;
        }

        public Type WrapperType { get; }
    }
}
