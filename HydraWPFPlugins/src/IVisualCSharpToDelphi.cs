/*
 * Hydra cross-platform interface, keyed by the GUID below, with two parameterless calls to close a
 * Delphi unit dialog and switch to classic view.
 */
using RemObjects.Hydra.CrossPlatform;
using System.Runtime.InteropServices;

namespace HydraWPFPlugins
{
    [GuidAttribute("8BD0BC47-73C7-4C66-BBC9-70A86229CFB9")]
    public interface IVisualCSharpToDelphi : IHYCrossPlatformInterface
    {
        void CloseDelphiUnitDialog();
        void ChangeToClassicView();
    }
}
