using System.IO;

namespace EDLTCommon
{
    /// <summary>The files unpacked from a firmware archive "eDLTFirmware_X.Y.Z.zip".</summary>
    public class EdltFirmwarePackage
    {
        public EdltFirmwarePackage(string archive)
        {
            // the version is the part of the archive name after its last underscore
            string name = Path.GetFileNameWithoutExtension(archive);
            PackageVersion = name.Substring(name.LastIndexOf('_') + 1);
        }

        public string PackageVersion { get; private set; }
        public string StellarisPCIFirmwareFile { get; set; }
        public string TivaPCIFirmwareFile { get; set; }
        public string TivaNCCFirmwareFile { get; set; }
        public string FontDataFile { get; set; }
    }
}
