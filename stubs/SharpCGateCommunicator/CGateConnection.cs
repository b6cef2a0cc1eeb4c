// Stand-in for the gateway client library (SharpCGateCommunicator): the connection's commands.
// Step 2 gives each one its in-process gateway behaviour.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SharpCGateCommunicator
{
    public partial class CGateConnection
    {
        public string IPAddrStr { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 20123;
        public bool SecureSocket { get; set; }

        public void Disconnect() { }

        private static CGateRspResult Todo() { return new CGateRspResult(ResultStatus.ERROR, "not served yet"); }

        public CGateRspResult NoOp() { return Todo(); }
        public CGateRspResult ProjectUse(string project) { return Todo(); }
        public CGateRspResult ProjectLoad(string project) { return Todo(); }
        public CGateRspResult ProjectSave(string project) { return Todo(); }
        public CGateRspResult NetOpen(string network) { return Todo(); }
        public CGateRspResult Get(string objectPath, string parameter, int timeoutMs) { return Todo(); }
        public CGateRspResult Do(string objectPath, string method, int timeoutMs) { return Todo(); }
        public CGateRspResult Ramp(string objectPath, string level, string time, bool force) { return Todo(); }
        public bool RampAsync(string objectPath, string level, string time, bool force, AsyncRspCallBack callBack) { return false; }
        public CGateRspResult DBGet(string path) { return Todo(); }
        public CGateRspResult DBGetXml(string path) { return Todo(); }
        public CGateRspResult DBSet(string path, string value) { return Todo(); }
        public CGateRspResult DBAdd(string what) { return Todo(); }
        public CGateRspResult PPLockList() { return Todo(); }
        public CGateRspResult PPLock(string lockName, string address) { return Todo(); }
        public CGateRspResult PPUnlock(string lockName) { return Todo(); }
        public CGateRspResult PPCancelLock(string name) { return Todo(); }
        public CGateRspResult PPUnits() { return Todo(); }
        public CGateRspResult PPStart(string session, string lockName) { return Todo(); }
        public CGateRspResult PPEnd(string session) { return Todo(); }
        public CGateRspResult PPLoad(string session, string address) { return Todo(); }
        public CGateRspResult PPLoadAll(string session, string address) { return Todo(); }
        public CGateRspResult PPLoadAll(string session, string address, ProgressCallBack progress) { return Todo(); }
        public CGateRspResult PPLoadAll(string session, string address, List<string> tags) { return Todo(); }
        public CGateRspResult PPLoadAll(string session, string address, List<string> tags, ProgressCallBack progress) { return Todo(); }
        public CGateRspResult PPGet(string session, string name) { return Todo(); }
        public CGateRspResult PPSet(string session, string name, string value) { return Todo(); }
        public CGateRspResult PPSave(string session, string address) { return Todo(); }
        public CGateRspResult PPSave(string session, string address, ProgressCallBack progress) { return Todo(); }
        public CGateRspResult PPResetToDefaults(string session) { return Todo(); }
        public CGateRspResult PPGetUnitSpec(string file) { return Todo(); }
        public CGateRspResult LightingLabel(string app, int language, int group, int variant, string text) { return Todo(); }
        public CGateRspResult LightingUnicodeLabel(string app, int language, int group, int variant, string text) { return Todo(); }
        public CGateRspResult TriggerLabel(string app, int language, int group, int level, int variant, string text) { return Todo(); }
        public CGateRspResult TriggerUnicodeLabel(string app, int language, int group, int level, int variant, string text) { return Todo(); }
        public CGateRspResult LightingDynamic(string app, int language, int group, int variant, int fontSize, int spacing, Bitmap image, bool flag) { return Todo(); }
        public CGateRspResult TriggerDynamic(string app, int language, int group, int level, int variant, int fontSize, int spacing, Bitmap image) { return Todo(); }
        public CGateRspResult LightingIcon(string app, int language, int group, int variant, int iconOrFontSize) { return Todo(); }
        public CGateRspResult TriggerIcon(string app, int language, int group, int level, int variant, int iconOrFontSize) { return Todo(); }
        public CGateRspResult LabelClearEdlt(string unitPath) { return Todo(); }
        public List<KeyValuePair<string, Image>> FileDownloadProjectImages(string project) { return new List<KeyValuePair<string, Image>>(); }
    }
}
