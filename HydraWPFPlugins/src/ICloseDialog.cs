/*
 * Declares a cross-platform interface, with a fixed COM identity, exposing one parameterless
 * method.
 */
using System;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using System.Runtime.InteropServices;

namespace HydraWPFPlugins
{
    /// <summary>
    /// Changing this GUID changes the interface identity that both sides must agree on.
    /// </summary>
    [Guid("8BD0BC47-73C7-4C66-BBC9-70A86229CFB9")]
    public interface ICloseDialog : IHYCrossPlatformInterface
    {
        void CloseDelphiUnitDialog();
    }
}
