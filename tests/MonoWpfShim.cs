using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Tests
{
    /// <summary>
    /// Mono has no PresentationCore or PresentationFramework; view models hold a System.Windows.Visibility and
    /// fields of their own dialog windows; the plug-ins derive from WPF controls. Under Mono this supplies those types
    /// alone (the enums, and empty Window and control classes), so the view models and the plug-ins' own checks
    /// load; no WPF control is made. No effect outside Mono.
    /// </summary>
    static class WpfEnumsForMono
    {
        static Assembly presentationCore, presentationFramework;

        public static void Install()
        {
            if (Type.GetType("Mono.Runtime") == null || presentationCore != null)
                return;
            presentationCore = Define("PresentationCore", m =>
                Enum(m, "System.Windows.Visibility", typeof(byte), "Visible", 0, "Hidden", 1, "Collapsed", 2));
            presentationFramework = Define("PresentationFramework", m =>
            {
                Enum(m, "System.Windows.MessageBoxResult", typeof(int), "None", 0, "OK", 1, "Cancel", 2, "Yes", 6, "No", 7);
                foreach (string name in new[] { "System.Windows.Window", "System.Windows.Controls.UserControl",
                    "System.Windows.Controls.ContentControl", "System.Windows.Controls.ItemsControl" })
                {
                    TypeBuilder t = m.DefineType(name, TypeAttributes.Public);
                    t.DefineDefaultConstructor(MethodAttributes.Public);
                    t.CreateType();
                }
                TypeBuilder i = m.DefineType("System.Windows.Markup.IStyleConnector", TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract);
                i.DefineMethod("Connect", MethodAttributes.Public | MethodAttributes.Abstract | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                    typeof(void), new[] { typeof(int), typeof(object) });
                i.CreateType();
            });
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
                e.Name.StartsWith("PresentationCore,") ? presentationCore : e.Name.StartsWith("PresentationFramework,") ? presentationFramework : null;
        }

        static Assembly Define(string name, Action<ModuleBuilder> types)
        {
            var an = new AssemblyName(name + ", Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
            AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(an, AssemblyBuilderAccess.Run);
            types(ab.DefineDynamicModule(name));
            return ab;
        }

        static void Enum(ModuleBuilder m, string name, Type underlying, params object[] literals)
        {
            EnumBuilder e = m.DefineEnum(name, TypeAttributes.Public, underlying);
            for (int i = 0; i < literals.Length; i += 2)
                e.DefineLiteral((string)literals[i], Convert.ChangeType(literals[i + 1], underlying));
            e.CreateType();
        }
    }
}
