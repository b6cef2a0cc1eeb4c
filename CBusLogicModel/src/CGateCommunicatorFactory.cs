/*
 * Wraps one shared CGateConnection and drives it through project, network, database and PP
 * commands to load and save unit settings, send labels and issue simple commands. Each unit load
 * or save follows the same path: split a "//project/network/unit" path, make the project current
 * with useProject, open the network where needed, then wrap PP work between startPPSession and
 * endPPSession. Those two rest on Lock and releaseLockUse, which keep per-process counts of
 * gateway locks and sessions in CreatedLocks and CreatedPPSessions, so nested users share one lock
 * and only the last release unlocks it. The bookkeeping methods synchronise on lockObject, and the
 * load and save routines report progress through LoadSaveProgressCallBack, with LoadSaveProgress
 * mapping gateway percentages onto sub-ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharpCGateCommunicator;
using System.Xml.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace CBusLogicModel
{
    /// <summary>
    /// All state is static, so every caller in the process shares one connection and one set of
    /// lock and session counts.
    /// </summary>
    public static class CGateCommunicatorFactory
    {
        /// <summary>
        /// Created by the first GetConnection and cleared by CloseConnection; while it is non-null,
        /// the arguments of later GetConnection calls are ignored.
        /// </summary>
        private static CGateConnection cgateConnection=null;
        /// <summary>
        /// Guards connection creation and the lock and session bookkeeping. Lock, startPPSession,
        /// endPPSession and releaseLockUse call one another while holding it, which works because a
        /// C# lock can be re-entered on the same thread.
        /// </summary>
        private static readonly object lockObject = new object();

        /// <summary>
        /// Disconnects and drops the shared connection, so the next GetConnection builds a new one
        /// and starts with empty lock and session bookkeeping. It does not take lockObject.
        /// </summary>
        public static void CloseConnection()
        {
            if (cgateConnection != null)
            {
                SharpLogger.Log.Debug("----Close Cgate Connection to " + cgateConnection.IPAddrStr);
                cgateConnection.Disconnect();
                cgateConnection = null;
            }
        }

        /// <summary>
        /// Returns the shared connection, creating it from the given address, port and SSL flag on
        /// first use. Only the first call's arguments count: a later call with a different address
        /// still returns the first connection. No connect call is made here; the object is only
        /// configured.
        /// </summary>
        public static CGateConnection GetConnection(string ipAddr = "127.0.0.1", int port = 20123, bool sslLink = true)
        {
            lock (lockObject)
            {
                if (cgateConnection == null)
                {
                    cgateConnection = new CGateConnection();
                    cgateConnection.IPAddrStr = ipAddr;
                    cgateConnection.Port = port;
                    cgateConnection.SecureSocket = sslLink;
                    
                    // A new connection starts with empty bookkeeping, so counts from an earlier
                    // connection never carry over to it.
                    CreatedLocks = new Dictionary<string, int>();
                    CreatedPPSessions = new List<string>();
                    SharpLogger.Log.Debug("----Create a new Cgate Connection to " + ipAddr);
                    return cgateConnection;
                }
                else
                {
                    return cgateConnection;
                }
            }
        }
        /// <summary>
        /// Maps a lock name to the number of uses taken through Lock by this process;
        /// releaseLockUse removes the entry when its count reaches zero.
        /// </summary>
        public static Dictionary<string, int> CreatedLocks;//not include _Db and _Project
        /// <summary>
        /// Names of sessions this process opened with PPStart; startPPSession refuses to hand these
        /// out again, and endPPSession sends PPEnd only for these.
        /// </summary>
        public static List<string> CreatedPPSessions;//not include _Db and _Project

        /// <summary>
        /// Builds the gateway lock name, e.g. project P, network 254, isDb true gives
        /// TheLock_P_Db_Net254. The same name keys the PPLockList lookup, PPLock, PPUnlock, PPStart
        /// and CreatedLocks.
        /// </summary>
        private static string GetLockName(string projectName, string netAddress, bool isDb)
        {
            return "TheLock_" + projectName + (isDb == true ? "_Db" : "") + "_Net" + netAddress;
        }

        /// <summary>
        /// Builds the session name in the same pattern plus the unit, e.g. P, 254, unit 10, isDb
        /// false gives TheLockSession_P_Net254_Unit10; the _Db part keeps database and network
        /// sessions for one unit apart.
        /// </summary>
        private static string GetSessionName(string projectName, string netAddress, string unitAddress, bool isDb)
        {
            return "TheLockSession_" + projectName + (isDb == true ? "_Db" : "") + "_Net" + netAddress + "_Unit" + unitAddress;
        }

        /// <summary>
        /// Makes the project named by the first path segment current. "//P/254/10" split on "//"
        /// and "/" with empty entries dropped gives P, 254, 10, and only P is used; a path with no
        /// non-empty segment throws on indexing. If ProjectUse fails it tries ProjectLoad and then
        /// ProjectUse once more, returning the first failing response or the final OK one.
        /// </summary>
        public static CGateRspResult useProject(string strFullPath)
        {
            string projectName;

            CGateConnection connection = GetConnection();
            string[] items = strFullPath.Split(new string[] { "//", "/" }, StringSplitOptions.RemoveEmptyEntries);
            projectName = items[0];

                //use project
                CGateRspResult result = connection.ProjectUse(projectName);
                // A failed first use is treated as the project not being loaded yet, so it is
                // logged at Info rather than Error.
                if (result.Status != ResultStatus.OK)//desired project is not in use
                {
                    SharpLogger.Log.Info("Could not use project " + projectName + result.GetErrorStr());
                    SharpLogger.Log.Info("Try project load first.");
                    result = connection.ProjectLoad(projectName);
                    if (result.Status != ResultStatus.OK)
                    {
                        SharpLogger.Log.Error("Could not load project " + projectName + result.GetErrorStr());
                        return result;
                    }
                    result = connection.ProjectUse(projectName);
                    if (result.Status != ResultStatus.OK)
                    {
                        SharpLogger.Log.Info("Could not use project " + projectName + result.GetErrorStr());
                        return result;
                    }
                }

                return result;
        }

        /// <summary>
        /// Makes sure the lock for a network, or for its database branch, exists on the gateway and
        /// counts one use of it. Returns true whether the lock was taken now or was already listed,
        /// and false on any failed step with no count changed.
        /// </summary>
        private static bool Lock(string projectName, string netAddress, bool isDb)
        {
            lock (lockObject)
            {
                // Only the project segment of this built path matters to useProject.
                CGateRspResult result = useProject("//" + projectName + "/" + netAddress);
                if (result.Status != ResultStatus.OK)
                    return false;

                string lockName = GetLockName(projectName, netAddress, isDb);
                CGateConnection connection = GetConnection();
                // Network locks need the network opened first; database locks skip NetOpen.
                if (!isDb)
                {
                    result = connection.NetOpen(netAddress);
                    if (result.Status != ResultStatus.OK)
                        return false;
                }

                // The PPLockList dictionary is keyed by lock name, so the check below compares
                // keys only and ignores values.
                result = connection.PPLockList();
                if (result.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPLockList " + result.GetErrorStr());
                    return false;
                }

                //Has found Lock: TheLock_Project11_Net12 has been locked_n
                //Has found Lock: TheLock_Project11_Db has been locked_n

                bool foundLockName = false;
                if (result.Dict.Count > 0)
                {
                    foreach (KeyValuePair<string, string> item in result.Dict)
                    {
                        if (item.Key == lockName)
                        {
                            foundLockName = true;
                            break;
                        }
                    }
                }

                if (foundLockName)
                {
                    SharpLogger.Log.Debug("Found Lock: " + lockName + "has been locked. Use it directly.");
                    // FirstOrDefault on the dictionary yields a pair with a null Key when the name
                    // is absent. A lock listed on the gateway but not in CreatedLocks was not
                    // taken here, so its use is not counted and releaseLockUse will never unlock
                    // it. For a counted lock, e.g. count 1 becomes 2, and two releases are then
                    // needed before PPUnlock.
                    var item = CreatedLocks.FirstOrDefault(e => { return e.Key == lockName; });
                    if (item.Key != null)
                    {
                        CreatedLocks[item.Key]++;
                    }
                    return true;
                }
                else
                {
                    SharpLogger.Log.Debug("Has not found Lock: " + lockName + ". Try to lock it.");
                    // Network locks are taken on "//project/network", database locks on
                    // "/db/network" without the project name.
                    string addr = "//" + projectName + "/" + netAddress;
                    if (isDb)
                        addr = "/db/" + netAddress;
                    result = connection.PPLock(lockName, addr);
                    if (result.Status == ResultStatus.OK)
                    {
                        SharpLogger.Log.Debug("Lock: " + lockName + " successfully.");
                        // Starts the count at 1; the ContainsKey guard avoids a duplicate-key
                        // throw if an entry for this name is already present.
                        if (!CreatedLocks.ContainsKey(lockName))
                            CreatedLocks.Add(lockName, 1);
                        return true;
                    }
                    else
                    {
                        SharpLogger.Log.Debug("Lock: " + lockName + " failed.");
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Every true return has taken one lock use, which callers give back with endPPSession; a
        /// false return leaves no lock use taken.
        /// </summary>
        private static bool startPPSession(string projectName, string netAddress, string unitAddress, bool isDb)
        {
            lock (lockObject)
            {
                // Takes the lock use first; every failure path below hands it back through
                // releaseLockUse so the count stays balanced.
                if (!Lock(projectName, netAddress, isDb))
                {
                    SharpLogger.Log.Error("Failed to lock " + GetLockName(projectName, netAddress, isDb));
                    return false;
                }

                CGateConnection connection = GetConnection();
                // PPUnits lists open sessions keyed by name; a session found there may have been
                // opened by another client or by this process.
                CGateRspResult result = connection.PPUnits();
                if (result.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPUnits " + result.GetErrorStr());
                    releaseLockUse(projectName, netAddress, isDb);
                    return false;
                }

                bool foundSessionName = false;
                string sessionName = GetSessionName(projectName, netAddress, unitAddress, isDb);
                //Has found Session: TheLockSession_SourceCode4_Net1_Unit1 has been started.
                //Has found Session: TheLockSession_SourceCode4_Db_Net1_Unit1 has been started.

                if (result.Dict.Count > 0)
                {
                    foreach (KeyValuePair<string, string> item in result.Dict)
                    {
                        if (item.Key == sessionName)
                        {
                            foundSessionName = true;
                            break;
                        }
                    }
                }

                // A session already open but absent from CreatedPPSessions is reused as it is and
                // returns true with the lock use kept. One this process opened is refused, because
                // its owner has not ended it yet.
                if (foundSessionName)
                {
                    SharpLogger.Log.Debug("Found Session: " + sessionName + " has been started.");
                    //can't increase lock use times, it will lead to: found lock is being used, please end the pp session first
                    var item = CreatedPPSessions.FirstOrDefault(e => { return e == sessionName; });
                    if (item != null)
                    {
                        SharpLogger.Log.Error("Found Session: " + sessionName + " is started by C#. Could not be used before it end.");
                        releaseLockUse(projectName, netAddress, isDb);
                        return false;
                    }
                    return true;
                }
                else
                {
                    SharpLogger.Log.Debug("Has not found Session: " + sessionName + ". Try to start it.");
                    // The new session is tied to the lock by name; if PPStart fails, the lock use
                    // taken above is released.
                    result = connection.PPStart(sessionName, GetLockName(projectName, netAddress, isDb));
                    if (result.Status == ResultStatus.OK)
                    {
                        SharpLogger.Log.Debug("Start Session: " + sessionName + " successfully.");
                        // Recorded so endPPSession later sends PPEnd; reused sessions from
                        // elsewhere are never recorded and so are never ended here.
                        if (!CreatedPPSessions.Contains(sessionName))
                            CreatedPPSessions.Add(sessionName);
                        return true;
                    }
                    else
                    {
                        SharpLogger.Log.Error("Start Session: " + sessionName + " failed.");
                        releaseLockUse(projectName, netAddress, isDb);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes one successful startPPSession: ends the session only if this process opened it,
        /// then gives back the lock use. Returns false if PPEnd or the final PPUnlock failed; the
        /// lock use is released even when PPEnd fails.
        /// </summary>
        private static bool endPPSession(string projectName, string netAddress, string unitAddress, bool isDb)
        {
            lock (lockObject)
            {
                bool result = true;

                string sessionName = GetSessionName(projectName, netAddress, unitAddress, isDb);

                CGateConnection connection = GetConnection();
                if (CreatedPPSessions.FirstOrDefault(e => e == sessionName) != null)
                {
                    CGateRspResult rsp = connection.PPEnd(sessionName);
                    if (rsp.Status != ResultStatus.OK)
                    {
                        SharpLogger.Log.Error("Could not PPEnd " + sessionName);
                        result = false;
                    }
                    // Removed even after a failed PPEnd, so the name does not stay blocked in
                    // startPPSession.
                    CreatedPPSessions.Remove(sessionName);
                }

                // The left operand of && is always evaluated, so the lock use is released whatever
                // the PPEnd result was.
                return releaseLockUse(projectName, netAddress, isDb) && result;
            }
        }

        /// <summary>
        /// Gives back one use of a lock this process counted; the last use unlocks it on the
        /// gateway. False only when that unlock fails.
        /// </summary>
        private static bool releaseLockUse(string projectName, string netAddress, bool isDb)
        {
            lock (lockObject)
            {
                // Locks not counted here, such as ones Lock found already present on the gateway,
                // are left untouched and report true.
                string lockName = GetLockName(projectName, netAddress, isDb);
                if (CreatedLocks.ContainsKey(lockName))
                {
                    CreatedLocks[lockName]--;
                    // E.g. count 2 becomes 1 and nothing is sent; count 1 becomes 0, the entry is
                    // removed and PPUnlock goes to the gateway.
                    if (CreatedLocks[lockName] == 0)
                    {
                        // The entry goes before PPUnlock is sent, so a failed unlock still leaves
                        // no count behind.
                        CreatedLocks.Remove(lockName);
                        CGateRspResult rsp = GetConnection().PPUnlock(lockName);
                        if (rsp.Status != ResultStatus.OK)
                        {
                            SharpLogger.Log.Error("Could not PPUnlock " + lockName);
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Makes the path's project current, then asks for the database XML of the full path; a
        /// failed project step returns that response instead.
        /// </summary>
        public static CGateRspResult DBGetXML(string strFullPath)
        {
            CGateRspResult result = useProject(strFullPath);
            if (result.Status != ResultStatus.OK)
                return result;

            CGateConnection connection = GetConnection();
            return connection.DBGetXml(strFullPath);
        }

        /// <summary>
        /// Fetches a unit specification by file name and parses the XML text found under the "XML"
        /// key, returning null on a non-OK status. The Param elements of this document drive the
        /// tag-based reads and byte counts further down.
        /// </summary>
        public static XDocument GetUnitSpec(string unitSpecFile)
        {
            CGateConnection connection = GetConnection();
            CGateRspResult rsp = connection.PPGetUnitSpec(unitSpecFile);
            if(rsp.Status==ResultStatus.OK)
                return XDocument.Parse(rsp.Dict["XML"]);
            return null;
        }

        /// <summary>
        /// Reads one unit from the project database: database parameters through DBGet, then its PP
        /// values by loading them all into a database session and reading "*". Outputs start as
        /// empty dictionaries and a null spec, so a false return leaves them empty or partly
        /// filled. Once the session has started it is ended in finally on every path.
        /// </summary>
        public static bool LoadDBUnit(string strFullPath, out Dictionary<string, string> dbGetParas, out Dictionary<string, string> ppGetParas, bool wantUnitSpec, out XDocument unitSpec, string unitSpecFileName)
        {
            dbGetParas = new Dictionary<string, string>();
            ppGetParas = new Dictionary<string, string>();
            string[] items = strFullPath.Split(new string[] { "//", "/" }, StringSplitOptions.RemoveEmptyEntries);
            unitSpec = null;

            // The path must split into exactly three segments: "//P/254/10" passes, while
            // "//P/254" or "//P/254/10/x" is rejected before any gateway call.
            if (items.Count() != 3)
            {
                SharpLogger.Log.Error("Invalid strFullPath. Format: \"//\" + strProject + \"/\" + strNetwork  + \"/\" + strUnit.");
                return false;
            }

            string strProject = items[0];
            string strNetwork = items[1];
            string strUnit = items[2];

            CGateConnection connection = GetConnection();

            CGateRspResult rsp = useProject(strFullPath);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not useProject " + strFullPath + " : " + rsp.GetErrorStr());
                return false;
            }

            //get db
            rsp = connection.DBGet("//" + strProject + "/" + strNetwork + "/p/" + strUnit);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not dbget " + strFullPath + " : " + rsp.GetErrorStr());
                return false;
            }
            dbGetParas = rsp.Dict;

            //get pp
            //start pp session
            string sessionName = GetSessionName(strProject, strNetwork, strUnit, true);
            // A database session, isDb true, so the lock is taken on /db/network and no NetOpen is
            // done.
            if (!startPPSession(strProject, strNetwork, strUnit, true))
            {
                SharpLogger.Log.Error("Could not start PP Session " + sessionName);
                return false;
            }
            // Early returns inside try still pass through finally, so the session and its lock use
            // are released after a successful start.
            try
            {
                //pploadall
                rsp = connection.PPLoadAll(sessionName, "/db/" + strNetwork + "/p/" + strUnit);
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPLoadAll " + sessionName + " , /db/" + strNetwork + "/p/" + strUnit + " : " + rsp.GetErrorStr());
                    return false;
                }

                //ppget
                rsp = connection.PPGet(sessionName, "*");
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPGet " + sessionName + " , * : " + rsp.GetErrorStr());
                    return false;
                }

                ppGetParas = rsp.Dict;

                // The spec is fetched while the session is still open and only when wantUnitSpec
                // is true.
                if (wantUnitSpec == true)
                    unitSpec = GetUnitSpec(unitSpecFileName);
            }
            finally
            {
                //end pp session
                if (!endPPSession(strProject, strNetwork, strUnit, true))
                {
                    SharpLogger.Log.Error("Could not end PP Session " + sessionName + " : " + rsp.GetErrorStr());
                }
            }

            // A failure to end the session is only logged and does not change the true result.
            return true;
        }

        /// <summary>
        /// Loads a unit's PP values into a session, resets them to defaults there and reads them
        /// all back into ppGetParas. isDbUnit selects the database copy or the network copy
        /// together with the matching lock and session. No PPSave is issued here, so the reset
        /// values are only returned to the caller.
        /// </summary>
        public static bool PpResetUnitToDefaults(string strFullPath, out Dictionary<string, string> ppGetParas, bool isDbUnit)
        {
            ppGetParas = new Dictionary<string, string>();
            string[] items = strFullPath.Split(new string[] { "//", "/" }, StringSplitOptions.RemoveEmptyEntries);

            if (items.Count() != 3)
            {
                SharpLogger.Log.Error("Invalid strFullPath. Format: \"//\" + strProject + \"/\" + strNetwork  + \"/\" + strUnit.");
                return false;
            }

            string strProject = items[0];
            string strNetwork = items[1];
            string strUnit = items[2];

            CGateConnection connection = GetConnection();

            CGateRspResult rsp = useProject(strFullPath);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not useProject " + strFullPath + " : " + rsp.GetErrorStr());
                return false;
            }

            //start pp session
            string sessionName = GetSessionName(strProject, strNetwork, strUnit, isDbUnit);
            if (!startPPSession(strProject, strNetwork, strUnit, isDbUnit))
            {
                SharpLogger.Log.Error("Could not start PP Session " + sessionName);
                return false;
            }
            try
            {
                //ppload
                string addr = strNetwork + "/p/" + strUnit;
                // E.g. network 254, unit 10 gives 254/p/10, or /db/254/p/10 for a database unit.
                if (isDbUnit)
                    addr = "/db/" + addr;
                rsp = connection.PPLoad(sessionName, addr);
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPLoad " + sessionName + " , " + addr + " : " + rsp.GetErrorStr());
                    return false;
                }

                //PPResetToDefaults
                rsp = connection.PPResetToDefaults(sessionName);
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPResetToDefaults " + sessionName + " , " + strFullPath + " : " + rsp.GetErrorStr());
                    return false;
                }

                rsp = connection.PPGet(sessionName, "*");
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPGet " + sessionName + " , * : " + rsp.GetErrorStr());
                    return false;
                }
                ppGetParas = rsp.Dict;
            }
            finally
            {
                //end pp session
                if (!endPPSession(strProject, strNetwork, strUnit, isDbUnit))
                {
                    SharpLogger.Log.Error("Could not end PP Session " + sessionName + " : " + rsp.GetErrorStr());
                }
            }

            return true;
        }

        /// <summary>
        /// Reads only the parameters tagged ConsistencyChecking from the unit on the network: opens
        /// the network, starts a network session, loads just that region, then reads each tagged
        /// parameter named in unitSpecFromDB. Returns true only when both the load and the reads
        /// succeed.
        /// </summary>
        public static bool LoadCRCParametersFromNWUnit(string strFullPath, out Dictionary<string, string> ppCRCParas, XDocument unitSpecFromDB)
        {
            ppCRCParas = new Dictionary<string, string>();
            string[] items = strFullPath.Split(new string[] { "//", "/" }, StringSplitOptions.RemoveEmptyEntries);

            if (items.Count() != 3)
            {
                SharpLogger.Log.Error("Invalid strFullPath. Format: \"//\" + strProject + \"/\" + strNetwork  + \"/\" + strUnit.");
                return false;
            }

            string strProject = items[0];
            string strNetwork = items[1];
            string strUnit = items[2];

            CGateConnection connection = GetConnection();

            CGateRspResult rsp = useProject(strFullPath);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("LoadCRCParametersFromNWUnit Could not useProject " + strFullPath + " : " + rsp.GetErrorStr());
                return false;
            }

            //open net first
            rsp = connection.NetOpen(strNetwork);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("LoadCRCParametersFromNWUnit Could not NetOpen " + strNetwork + " : " + rsp.GetErrorStr());
                return false;
            }

            //start pp session
            string sessionName = GetSessionName(strProject, strNetwork, strUnit, false);
            if (!startPPSession(strProject, strNetwork, strUnit, false))
            {
                SharpLogger.Log.Error("LoadCRCParametersFromNWUnit Could not start PP Session " + sessionName);
                return false;
            }

            bool result = false;

            List<string> regionTagNames = new List<string>();
            regionTagNames.Add(crcRegionTagName);

            // PPLoadAll with a tag list restricts the transfer to those regions instead of the
            // whole unit.
            CGateRspResult rsp1 = connection.PPLoadAll(sessionName, strNetwork + "/p/" + strUnit, regionTagNames);

            if (rsp1.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("LoadCRCParametersFromNWUnit Could not PPLoadAll " + sessionName + " , " + strNetwork + "/p/" + strUnit + " : " + rsp.GetErrorStr());
                result = false;
            }
            else
            {
                // Parameters are read by the names in the database spec, so a spec with no
                // ConsistencyChecking entries yields an empty dictionary and true.
                if (LoadPPParasWithTag(connection, sessionName, ref ppCRCParas, unitSpecFromDB, crcRegionTagName) == false)
                {
                    SharpLogger.Log.Error("LoadCRCParametersFromNWUnit Could not pp get " + sessionName + " , " + strNetwork + "/p/" + strUnit + " with tag ConsistencyChecking : " + rsp.GetErrorStr());
                    result = false;
                }
                else
                {
                    result = true;
                }
            }

            // Reached only when everything above returns normally; the session is ended whatever
            // the load result was.
            if (!endPPSession(strProject, strNetwork, strUnit, false))
            {
                SharpLogger.Log.Error("Could not end PP Session " + sessionName + " : " + rsp.GetErrorStr());
            }

            return result;
        }

        /// <summary>
        /// Public entry for reading a unit from the network. It waits, then runs MyLoadNWUnit; if
        /// that throws PPSessionNotFoundException, which happens after a session vanished during a
        /// transfer and has already been ended, it logs and runs the whole load once more. A second
        /// such exception propagates to the caller.
        /// </summary>
        public static bool LoadNWUnit(string strFullPath, out Dictionary<string, string> getParas, out Dictionary<string, string> ppGetParas, out List<Dictionary<string, string>> getChannelParas, bool wantUnitSpec, out XDocument unitSpecToReturn, string unitSpecFileName, bool readyToUseCRCCheck, XDocument unitSpecFromDB, Dictionary<string, string> mappingCRCByteToParameterTag, Dictionary<string, string> ppParasFromDB, bool fillPpaWithDefaults, LoadSaveProgressCallBack loadSaveProgressCallback=null)
        {
            // Blocks the calling thread for 2000 ms before any gateway traffic.
            Thread.Sleep(2000);
            try
            {
                return MyLoadNWUnit(strFullPath, out getParas, out ppGetParas, out getChannelParas, wantUnitSpec, out unitSpecToReturn, unitSpecFileName, readyToUseCRCCheck, unitSpecFromDB, mappingCRCByteToParameterTag, ppParasFromDB, fillPpaWithDefaults, loadSaveProgressCallback);
            }
            catch (PPSessionNotFoundException ex)
            {
                SharpLogger.Log.LogException(ex);
                SharpLogger.Log.Error("Load network unit fails because pp session is closed, trying once more..");
                return MyLoadNWUnit(strFullPath, out getParas, out ppGetParas, out getChannelParas, wantUnitSpec, out unitSpecToReturn, unitSpecFileName, readyToUseCRCCheck, unitSpecFromDB, mappingCRCByteToParameterTag, ppParasFromDB, fillPpaWithDefaults, loadSaveProgressCallback);
            }
        }

        /// <summary>
        /// Checks that a session name still appears among the PPUnits keys; the response status
        /// itself is not examined. MyLoadNWUnit calls it straight after each successful PPLoadAll
        /// to detect a session closed during the transfer.
        /// </summary>
        private static bool IsPPSessionValid(string sessionName)
        {
            bool returnResult = false;
            CGateConnection connection = GetConnection();
            CGateRspResult rsp = connection.PPUnits();
            if (rsp.Dict.ContainsKey(sessionName))
            {
                returnResult = true;
            }
            return returnResult;
        }

        /// <summary>
        /// Private signal between MyLoadNWUnit and LoadNWUnit; it carries no message.
        /// </summary>
        private class PPSessionNotFoundException : Exception
        {
            public PPSessionNotFoundException()
                : base()
            {
            }
        }

        /// <summary>
        /// Reads a unit from the live network in stages: ordinary parameters with Get,
        /// per-slot-group channel parameters for units whose Type starts with DIMAR, then PP values
        /// inside a network session. PP values come from the first of three paths that succeeds:
        /// spec defaults when every CRC reads "0xff 0xff" (only with fillPpaWithDefaults), database
        /// values reused for regions whose CRC matches (only with readyToUseCRCCheck and all
        /// database inputs), or a full PPLoadAll and PPGet "*". Progress goes out as pairs on a 0
        /// to 99 scale.
        /// </summary>
        private static bool MyLoadNWUnit(string strFullPath, out Dictionary<string, string> getParas, out Dictionary<string, string> ppGetParas, out List<Dictionary<string, string>> getChannelParas, bool wantUnitSpec, out XDocument unitSpecToReturn, string unitSpecFileName, bool readyToUseCRCCheck, XDocument unitSpecFromDB, Dictionary<string, string> mappingCRCByteToParameterTag, Dictionary<string, string> ppParasFromDB, bool fillPpaWithDefaults, LoadSaveProgressCallBack loadSaveProgressCallback = null)
        {
            if (loadSaveProgressCallback != null)
                loadSaveProgressCallback(0, 5);

            getParas = new Dictionary<string, string>();
            ppGetParas = new Dictionary<string, string>();

            getChannelParas = new List<Dictionary<string, string>>();
            string[] items = strFullPath.Split(new string[] { "//", "/" }, StringSplitOptions.RemoveEmptyEntries);
            unitSpecToReturn = null;

            // Same three-segment rule as the other unit methods; the outputs are already empty at
            // this point.
            if (items.Count() != 3)
            {
                SharpLogger.Log.Error("Invalid strFullPath. Format: \"//\" + strProject + \"/\" + strNetwork  + \"/\" + strUnit.");
                return false;
            }

            string strProject = items[0];
            string strNetwork = items[1];
            string strUnit = items[2];

            CGateConnection connection = GetConnection();

            CGateRspResult rsp = useProject(strFullPath);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not useProject " + strFullPath + " : " + rsp.GetErrorStr());
                return false;
            }

            //open net first
            rsp = connection.NetOpen(strNetwork);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not NetOpen " + strNetwork + " : " + rsp.GetErrorStr());
                return false;
            }

            //get
            rsp = connection.Get("//" + strProject + "/" + strNetwork + "/p/" + strUnit, "*", 20000);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not get " + strFullPath + rsp.GetErrorStr() + " : " + rsp.GetErrorStr());
                return false;
            }
            // getParas holds every parameter that Get returned for the unit when asked for "*".
            getParas = rsp.Dict;


            // A second Get fetches Type on its own; only its value decides whether channel
            // parameters are read.
            rsp = connection.Get("//" + strProject + "/" + strNetwork + "/p/" + strUnit, "Type", 20000);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not get " + strFullPath + rsp.GetErrorStr() + " : " + rsp.GetErrorStr());
                return false;
            }

            // Type is compared after upper-casing, so "Dimar..." and "DIMAR..." both match; a unit
            // with no SlotGroups entry in getParas skips channel reading.
            if (rsp.Dict["Type"].ToUpper().StartsWith("DIMAR") && getParas.ContainsKey("SlotGroups"))
            {
                string value;
                getParas.TryGetValue("SlotGroups", out value);


                if (value != null)
                {
                    // SlotGroups is a comma-separated list, e.g. "1,2,255" reads groups 1 and 2
                    // from "//project/network/p/unit/id" and skips the "255" entry. Any failed
                    // group read returns false before the session is started.
                    string[] slotGroupIds = value.Split(',');
                    if (slotGroupIds.Length > 0)
                    {
                        foreach (string id in slotGroupIds)
                        {
                            if (id !="255")
                            {
                                rsp = connection.Get("//" + strProject + "/" + strNetwork + "/p/" + strUnit + "/" + id, "*", 20000);
                                if (rsp.Status != ResultStatus.OK)
                                {
                                    SharpLogger.Log.Error("Could not get " + strFullPath + rsp.GetErrorStr() + " : " + rsp.GetErrorStr());
                                    return false;
                                }
                                // Each channel dictionary gets the group id as both Address and
                                // ChannelNumber; Dictionary.Add throws if Get already returned
                                // either key.
                                rsp.Dict.Add("Address", id);
                                rsp.Dict.Add("ChannelNumber", id);
                                getChannelParas.Add(rsp.Dict);
                            }
                        }
                    }
                }
            }

            //start pp session
            string sessionName = GetSessionName(strProject, strNetwork, strUnit, false);
            // From here on, each normal exit and each PPSessionNotFoundException throw first runs
            // endPPSession.
            if (!startPPSession(strProject, strNetwork, strUnit, false))
            {
                SharpLogger.Log.Error("Could not start PP Session " + sessionName);
                return false;
            }

            if (loadSaveProgressCallback != null)
                loadSaveProgressCallback(5, 10);

            bool result = false;

            // Both tag-based stages need a spec; the database copy is preferred so no gateway
            // request is made when one is given. The CRC stage below reads unitSpecFromDB directly
            // rather than this value.
            if (wantUnitSpec || fillPpaWithDefaults)
            {
                if (unitSpecFromDB != null)
                    unitSpecToReturn = unitSpecFromDB;
                else
                    unitSpecToReturn = GetUnitSpec(unitSpecFileName);
            }

            if (loadSaveProgressCallback != null)
                loadSaveProgressCallback(10, 15);

            // Set once the Direct and ConsistencyChecking parameters have been read into
            // ppGetParas, so the CRC stage does not read them a second time.
            bool crcRegionOk = false;
            #region fill ppa with db defaults
            // Defaults path: loads only the ConsistencyChecking region, reads the Direct and
            // ConsistencyChecking tagged parameters, and when every CRC reads "0xff 0xff" fills
            // the rest from spec defaults without transferring the other regions.
            if (fillPpaWithDefaults)
            {
                bool useDBCache = false;
                #region get global programming crc checking region
                List<string> regionTagNames = new List<string>();
                regionTagNames.Add(crcRegionTagName);
                rsp = connection.PPLoadAll(sessionName, strNetwork + "/p/" + strUnit, regionTagNames);
                if (rsp.Status == ResultStatus.OK)
                {
                    // If the session has gone after the transfer, it is ended to give back the
                    // lock use, and the exception makes LoadNWUnit start the whole load again.
                    if (IsPPSessionValid(sessionName) == false)
                    {
                        //end pp session
                        if (!endPPSession(strProject, strNetwork, strUnit, false))
                        {
                            SharpLogger.Log.Error("Could not end PP Session " + sessionName + " : " + rsp.GetErrorStr());
                        }
                        throw new PPSessionNotFoundException();
                    }

                    // Both tag groups are read by name from unitSpecToReturn; the && skips the
                    // second read when the first fails.
                    if (LoadPPParasWithTag(connection, sessionName, ref ppGetParas, unitSpecToReturn, directRegionTagname) == true && LoadPPParasWithTag(connection, sessionName, ref ppGetParas, unitSpecToReturn, crcRegionTagName) == true)
                    {
                        crcRegionOk = true;

                        if (loadSaveProgressCallback != null)
                            loadSaveProgressCallback(15, 20);

                        // OverallCRC must equal the exact text "0xff 0xff", and so must every
                        // parameter named by a key of mappingCRCByteToParameterTag; e.g. one
                        // region CRC of "0x12 0x34" leaves useDBCache false and sends the load on
                        // to the next path.
                        if (ppGetParas.ContainsKey(overallCRCParamName) == true && ppGetParas[overallCRCParamName].Equals("0xff 0xff") == true)//OverallCRC = 0xffff
                        {
                            bool allSetToDefault = true;
                            foreach (KeyValuePair<string, string> pair in mappingCRCByteToParameterTag)
                            {
                                if (ppGetParas[pair.Key].Equals("0xff 0xff") == false)
                                {
                                    allSetToDefault = false;
                                    break;
                                }
                            }
                            if (allSetToDefault == true)
                            {
                                useDBCache = true;
                            }
                        }
                    }
                }
                #endregion

                if (useDBCache == true)
                {
                    if (loadSaveProgressCallback != null)
                        loadSaveProgressCallback(95, 99);
                    //copy values that have been stored in pp to dict ppGetParas 
                    AddPpParasWithDefaults(ppGetParas, unitSpecToReturn);
                    result = true;
                }
            }
            #endregion
            //do old communication process

            if (!result)
            {
                // Second path, reached when the defaults path was off or did not apply. It runs
                // only with the flag and all three database inputs present; otherwise result stays
                // false and the full load below runs.
                if(readyToUseCRCCheck == true && unitSpecFromDB != null && mappingCRCByteToParameterTag != null && ppParasFromDB != null)
                {
                    // Denominator for the 30 to 90 progress span of the per-region loads; each
                    // Param counts one byte unless its ArraySize says more.
                    int totalPpBytes = GetTotalBytesOfAllPpParameters(unitSpecFromDB);

                    List<string> regionTagNames = new List<string>();
                    regionTagNames.Add(directRegionTagname);
                    regionTagNames.Add(crcRegionTagName);

                    // Maps the gateway's 0 to 100 status for this transfer onto 20 to 30, e.g. 50
                    // becomes 25.
                    LoadSaveProgress progress2 = new LoadSaveProgress { callerRspCallback = loadSaveProgressCallback, curProgress = 20, uptoProgress = 30 };
                    rsp = connection.PPLoadAll(sessionName, strNetwork + "/p/" + strUnit, regionTagNames, progress2.progressCallback);

                    if (loadSaveProgressCallback != null)
                        loadSaveProgressCallback(30, 30);

                    if (rsp.Status == ResultStatus.OK)
                    {
                        if (IsPPSessionValid(sessionName) == false)
                        {
                            //end pp session
                            if (!endPPSession(strProject, strNetwork, strUnit, false))
                            {
                                SharpLogger.Log.Error("Could not end PP Session " + sessionName + " : " + rsp.GetErrorStr());
                            }
                            throw new PPSessionNotFoundException();
                        }

                        // Skipped when the defaults path already read these tags; otherwise they
                        // are read with the database spec.
                        if (crcRegionOk == false && LoadPPParasWithTag(connection, sessionName, ref ppGetParas, unitSpecFromDB, directRegionTagname) == true && LoadPPParasWithTag(connection, sessionName, ref ppGetParas, unitSpecFromDB, crcRegionTagName) == true)
                        {
                            crcRegionOk = true;
                        }

                        if(crcRegionOk == true)
                        {
                            // Without OverallCRC on both sides result stays false and the full
                            // load runs.
                            if(ppGetParas.ContainsKey(overallCRCParamName) == true && ppParasFromDB.ContainsKey(overallCRCParamName) == true)
                            {
                                string overallCRCFromUsb2 = ppGetParas[overallCRCParamName];
                                string overallCRCFromDb = ppParasFromDB[overallCRCParamName];

                                // Unit and database OverallCRC match and are not the text "0x0
                                // 0x0": database values fill every parameter not yet read, with no
                                // further transfer.
                                if (overallCRCFromUsb2.Equals(overallCRCFromDb) == true && overallCRCFromUsb2.Equals("0x0 0x0") == false)
                                {
                                    //ok, just copy
                                    if (loadSaveProgressCallback != null)
                                        loadSaveProgressCallback(95, 99); 
                                    CopyNotLoadedPPParas(ppParasFromDB, ppGetParas);                                  
                                    result = true;
                                }
                                else
                                {
                                    // Otherwise each region is handled on its own: mapping keys
                                    // are CRC parameter names and values are the tag of the region
                                    // each covers. A matching CRC other than "0x0 0x0" copies that
                                    // region from the database; any other value loads and reads
                                    // that region from the unit.
                                    bool allLoaded = true;
                                    foreach (KeyValuePair<string, string> pair in mappingCRCByteToParameterTag)
                                    {
                                        // Recomputed on each pass because ppGetParas grows as
                                        // regions are copied or read, which moves the start of
                                        // each progress span forward.
                                        int totalLoadedPpBytes = GetTotalBytesOfLoadedParameters(ppGetParas, unitSpecFromDB);
                                        string crcFromUsb = ppGetParas[pair.Key];
                                        string crcFromDb = ppParasFromDB[pair.Key];

                                        if (crcFromUsb.Equals(crcFromDb) == true && crcFromUsb.Equals("0x0 0x0") == false)
                                        {
                                            //same, directly copy
                                            CopyPPParasWithTag(ppParasFromDB, ppGetParas, unitSpecFromDB, pair.Value);
                                        }
                                        else
                                        {
                                            //not the same to db value. must load from Usb2
                                            regionTagNames.Clear();
                                            regionTagNames.Add(pair.Value);
                                            int totalBytesOfCurrentPps = GetTotalBytesOfPpParametersWithTag(unitSpecFromDB, pair.Value);
                                            // Progress span for this region in integer arithmetic,
                                            // e.g. 200 total bytes, 50 already loaded and 20 in
                                            // this region give 30 + 3000/200 = 45 up to 30 +
                                            // 4200/200 = 51.
                                            LoadSaveProgress progress = new LoadSaveProgress { callerRspCallback = loadSaveProgressCallback, curProgress = 30 + 60 * totalLoadedPpBytes / totalPpBytes, uptoProgress = 30 + 60 * (totalLoadedPpBytes + totalBytesOfCurrentPps) / totalPpBytes };
                                            CGateRspResult rsp1 = connection.PPLoadAll(sessionName, strNetwork + "/p/" + strUnit, regionTagNames, progress.progressCallback);

                                            if (loadSaveProgressCallback != null)
                                                loadSaveProgressCallback(30 + 60 * (totalLoadedPpBytes + totalBytesOfCurrentPps) / totalPpBytes, 30 + 60 * (totalLoadedPpBytes + totalBytesOfCurrentPps) / totalPpBytes);
                                            if (rsp1.Status != ResultStatus.OK)
                                            {
                                                // A failed region stops the loop and leaves result
                                                // false, so the full load below still runs.
                                                allLoaded = false;
                                                break;
                                            }
                                            else
                                            {
                                                if(LoadPPParasWithTag(connection, sessionName, ref ppGetParas, unitSpecFromDB, pair.Value) == false)
                                                {
                                                    allLoaded = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    result = allLoaded;
                                }
                            }
                        }
                    }
                }
            }

            // Last path: transfers every parameter from the unit and replaces ppGetParas with the
            // full PPGet "*" result, dropping values gathered by the earlier paths.
            if (!result)
            {
                if (loadSaveProgressCallback != null)
                    loadSaveProgressCallback(20, 30);
                // Status from this transfer maps onto 30 to 85, e.g. 40 becomes 30 + 40 * 55 / 100
                // = 52.
                LoadSaveProgress progress = new LoadSaveProgress { callerRspCallback = loadSaveProgressCallback, curProgress = 30, uptoProgress = 85 };
                rsp = connection.PPLoadAll(sessionName, strNetwork + "/p/" + strUnit, progress.progressCallback);//usb2 communication here
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPLoadAll " + sessionName + " , " + strNetwork + "/p/" + strUnit + " : " + rsp.GetErrorStr());
                    result = false;
                }
                else
                {
                    if (IsPPSessionValid(sessionName) == false)
                    {
                        //end pp session
                        if (!endPPSession(strProject, strNetwork, strUnit, false))
                        {
                            SharpLogger.Log.Error("Could not end PP Session " + sessionName + " : " + rsp.GetErrorStr());
                        }
                        throw new PPSessionNotFoundException();
                    }

                    //ppget
                    rsp = connection.PPGet(sessionName, "*");
                    if (rsp.Status != ResultStatus.OK)
                    {
                        SharpLogger.Log.Error("Could not PPGet " + sessionName + " , * : " + rsp.GetErrorStr());
                        result = false;
                    }
                    else
                    {
                        ppGetParas = rsp.Dict;
                        result = true;
                        if (loadSaveProgressCallback != null)
                            loadSaveProgressCallback(85, 99);
                    }
                }
            }

            //end pp session
            if (!endPPSession(strProject, strNetwork, strUnit, false))
            {
                SharpLogger.Log.Error("Could not end PP Session " + sessionName + " : " + rsp.GetErrorStr());
            }

            // This closing progress call runs on success and on failure alike.
            if (loadSaveProgressCallback != null)
                loadSaveProgressCallback(85, 99);
            return result;
        }

        /// <summary>
        /// Sums one per Param element, or its ArraySize when present, e.g. three Params with one
        /// ArraySize of 16 give 18; a null spec gives 0. The explicit int cast throws if ArraySize
        /// is not an integer.
        /// </summary>
        private static int GetTotalBytesOfAllPpParameters(XDocument unitSpec)
        {
            int totalBytes = 0;

            if (unitSpec != null)
            {
                int paraArySize;
                foreach (XElement element in unitSpec.Descendants("Param"))
                {
                    paraArySize = 1;
                    XElement arraySize = element.Element("ArraySize");
                    if (arraySize != null)
                    {
                        paraArySize = (int)arraySize;
                    }
                    totalBytes += paraArySize;
                }
            }

            return totalBytes;
        }

        /// <summary>
        /// Same count restricted to Params whose Tag child equals tagName; a Param with no Tag
        /// never matches a non-null name.
        /// </summary>
        private static int GetTotalBytesOfPpParametersWithTag(XDocument unitSpec, string tagName)
        {
            int totalBytes = 0;

            if (unitSpec != null)
            {
                var elements = unitSpec.Descendants("Param").Where(e1 => (string)e1.Element("Tag") == tagName).ToList();

                int paraArySize;
                foreach (var element in elements)
                {
                    paraArySize = 1;
                    XElement arraySize = element.Element("ArraySize");
                    if (arraySize != null)
                    {
                        paraArySize = (int)arraySize;
                    }
                    totalBytes += paraArySize;
                }
            }

            return totalBytes;
        }

        /// <summary>
        /// Counts the bytes of parameters already in loadedPps by looking each name up among the
        /// Params; names missing from the spec add nothing. Unlike the two counters above, it needs
        /// a non-null spec.
        /// </summary>
        private static int GetTotalBytesOfLoadedParameters(Dictionary<string, string> loadedPps, XDocument unitSpec)
        {
            int totalBytes = 0;

            foreach (KeyValuePair<string, string> pp in loadedPps)
            {
                var element = unitSpec.Descendants("Param").Where(e1 => (string)e1.Element("Name") == pp.Key).FirstOrDefault();
                if (element != null)
                {
                    int paraArySize;
                    paraArySize = 1;
                    XElement arraySize = element.Element("ArraySize");
                    if (arraySize != null)
                    {
                        paraArySize = (int)arraySize;
                    }
                    totalBytes += paraArySize;
                }
            }

            return totalBytes;
        }

        /// <summary>
        /// Adds database values only for names the unit has not supplied, so values read from the
        /// unit win.
        /// </summary>
        private static void CopyNotLoadedPPParas(Dictionary<string, string> dbPPParas, Dictionary<string, string> nwPPParas)
        {
            foreach(KeyValuePair<string,string> kv in dbPPParas)
            {
                if(nwPPParas.ContainsKey(kv.Key) == false)
                {
                    nwPPParas.Add(kv.Key, kv.Value);
                }
            }
        }

        /// <summary>
        /// Copies database values for every Param with the given tag that the database holds;
        /// Dictionary.Add throws if the unit side already has one of those names.
        /// </summary>
        private static void CopyPPParasWithTag(Dictionary<string, string> dbPPParas, Dictionary<string, string> nwPPParas, XDocument unitSpec, string tagName)
        {
            var elements = unitSpec.Descendants("Param").Where(e1 => (string)e1.Element("Tag") == tagName).ToList();
            string parameterName;
            foreach (var element in elements)
            {
                parameterName = (string)element.Element("Name");
                if(dbPPParas.ContainsKey(parameterName) == true)
                {
                    nwPPParas.Add(parameterName, dbPPParas[parameterName]);
                }
            }
        }

        /// <summary>
        /// Fills every parameter still missing with its spec DefaultValue. UnitName is kept as
        /// written; every other value goes through PPHelper.FormatValueFromUnitSpec first.
        /// </summary>
        private static void AddPpParasWithDefaults(Dictionary<string, string> nwPpParas, XDocument unitSpec)
        {
            string paraName;
            string value;
            foreach (XElement element in unitSpec.Descendants("Param"))
            {
                paraName = (string)element.Element("Name");
                if (nwPpParas.ContainsKey(paraName) == false)
                {
                    value = (string)element.Element("DefaultValue");
                    if (paraName.Equals("UnitName") == false)
                        value = PPHelper.FormatValueFromUnitSpec(value);
                    nwPpParas.Add(paraName, value);
                }
            }
        }

        /// <summary>
        /// Reads each parameter carrying the given tag through PPGet, in the spec's document order,
        /// and adds it to ppGetParas. Stops at the first failed read and returns false, leaving
        /// values already added in place; a tag with no parameters returns true with nothing added.
        /// </summary>
        private static bool LoadPPParasWithTag(CGateConnection connection, string sessionName, ref Dictionary<string,string> ppGetParas, XDocument unitSpec, string tagName)
        {
            bool result = true;
            var elements = unitSpec.Descendants("Param").Where(e1 => (string)e1.Element("Tag") == tagName).ToList();
            string parameterName;
            foreach (var element in elements)
            {
                parameterName = (string)element.Element("Name");

                CGateRspResult rsp = connection.PPGet(sessionName, parameterName);
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPGet " + sessionName + " , " + parameterName + " : " + rsp.GetErrorStr());
                    result = false;
                    break;
                }
                // The response must hold the value under the parameter's own name; Add throws if
                // ppGetParas already has that name.
                ppGetParas.Add(parameterName, rsp.Dict[parameterName]);
            }
            return result;
        }

        /// <summary>
        /// Writes a unit into the project database: creates it if DBGet reports NOT_FOUND, sets
        /// each database parameter, saves the project, sets PP values in a database session and
        /// saves them to /db, then saves the project again. Single DBSet and PPSet failures are
        /// only logged; a failed project save, session start, PPLoad or PPSave returns false.
        /// </summary>
        public static bool SaveDBUnit(string strFullPath, Dictionary<string, string> dbSetParas, Dictionary<string, string> ppSetParas)
        {
            string[] items = strFullPath.Split(new string[] { "//", "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Count() != 3)
            {
                SharpLogger.Log.Error("Invalid strFullPath. Format: \"//\" + strProject + \"/\" + strNetwork  + \"/\" + strUnit.");
                return false;
            }

            string strProject = items[0];
            string strNetwork = items[1];
            string strUnit = items[2];

            CGateConnection connection = GetConnection();

            CGateRspResult rsp = useProject(strFullPath);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not useProject " + strFullPath + " : " + rsp.GetErrorStr());
                return false;
            }

            //get unit before setting
            rsp = connection.DBGet("//" + strProject + "/" + strNetwork + "/p/" + strUnit);
            // Only NOT_FOUND triggers creation; any other non-OK status falls through to the sets.
            if (rsp.Status == ResultStatus.NOT_FOUND)//unit doesn't exist
            {
                //add a unit
                rsp = connection.DBAdd("//" + strProject + "/" + strNetwork + " Unit");
                // The new unit is addressed through the OID in DBAdd's response,
                // "//project/!oid/Address", and given strUnit as its Address.
                string createdOid = rsp.Dict["OID"];
                //set address for the created unit
                rsp = connection.DBSet("//" + strProject + "/!" + createdOid + "/Address", strUnit);
            }

            //set db
            if (dbSetParas != null && dbSetParas.Count > 0)
            {
                foreach (KeyValuePair<string, string> pair in dbSetParas)
                {
                    rsp = connection.DBSet("//" + strProject + "/" + strNetwork + "/p/" + strUnit + "/" + pair.Key, pair.Value);
                    if (rsp.Status != ResultStatus.OK)
                    {
                        SharpLogger.Log.Error("Could not dbset //" + strProject + "/" + strNetwork + "/p/" + strUnit + "/" + pair.Key + " with value " + pair.Value + " : " + rsp.GetErrorStr());
                    }
                }
            }

            // The project is saved before the PP session starts as well as after it ends.
            rsp = connection.ProjectSave(strProject);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not ProjectSave " + strProject + " : " + rsp.GetErrorStr());
                return false;
            }

            //pp
            //start pp session
            string sessionName = GetSessionName(strProject, strNetwork, strUnit, true);
            if (!startPPSession(strProject, strNetwork, strUnit, true))
            {
                SharpLogger.Log.Error("Could not start PP Session " + sessionName);
                return false;
            }
            try
            {
                //ppload
                rsp = connection.PPLoad(sessionName, "/db/" + strNetwork + "/p/" + strUnit);
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPLoad " + sessionName + " , /db/" + strNetwork + "/p/" + strUnit + " : " + rsp.GetErrorStr());
                    return false;
                }

                //ppset
                if (ppSetParas != null && ppSetParas.Count > 0)
                {
                    foreach (KeyValuePair<string, string> pair in ppSetParas)
                    {
                        rsp = connection.PPSet(sessionName, pair.Key, pair.Value);
                        // A failed PPSet is logged and the remaining pairs are still set and then
                        // saved.
                        if (rsp.Status != ResultStatus.OK)
                        {
                            SharpLogger.Log.Error("Could not PPSet " + sessionName + " for parameter " + pair.Key + " with value " + pair.Value + " : " + rsp.GetErrorStr());
                        }
                    }
                }

                //PPSave
                rsp = connection.PPSave(sessionName, "/db/" + strNetwork + "/p/" + strUnit);
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPSave " + sessionName + " , /db/" + strNetwork + "/p/" + strUnit + " : " + rsp.GetErrorStr());
                    return false;
                }
            }
            finally
            {
                //end pp session
                if (!endPPSession(strProject, strNetwork, strUnit, true))
                {
                    SharpLogger.Log.Error("Could not end PP Session " + sessionName + " : " + rsp.GetErrorStr());
                }
            }

            // The second save runs after finally has ended the session, so it follows the stored
            // PP values.
            rsp = connection.ProjectSave(strProject);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not ProjectSave " + strProject + " : " + rsp.GetErrorStr());
                // PPCancelLock receives the unit address alone and is reached only after the
                // second ProjectSave; earlier returns skip it.
                connection.PPCancelLock(strUnit);
                return false;
            }

            connection.PPCancelLock(strUnit);
            return true;
        }

        /// <summary>
        /// Writes PP values to the unit on the network: loads its current values into a network
        /// session, applies each PPSet, then PPSave sends them with progress mapped onto 0 to 99. A
        /// failed PPSet is logged and the rest still go out; with a null or empty ppSetParas the
        /// loaded values are saved unchanged.
        /// </summary>
        public static bool SaveNWUnit(string strFullPath, Dictionary<string, string> ppSetParas, LoadSaveProgressCallBack loadSaveProgressCallback=null)
        {
            string[] items = strFullPath.Split(new string[] { "//", "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Count() != 3)
            {
                SharpLogger.Log.Error("Invalid strFullPath. Format: \"//\" + strProject + \"/\" + strNetwork  + \"/\" + strUnit.");
                return false;
            }

            string strProject = items[0];
            string strNetwork = items[1];
            string strUnit = items[2];

            CGateConnection connection = GetConnection();

            CGateRspResult rsp = useProject(strFullPath);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not useProject " + strFullPath + " : " + rsp.GetErrorStr());
                return false;
            }

            //pp
            //start pp session
            string sessionName = GetSessionName(strProject, strNetwork, strUnit, false);
            // A network session, so Lock opens the network before taking the lock on
            // "//project/network".
            if (!startPPSession(strProject, strNetwork, strUnit, false))
            {
                SharpLogger.Log.Error("Could not start PP Session " + sessionName);
                return false;
            }

            try
            {
                //ppload
                rsp = connection.PPLoad(sessionName, strNetwork + "/p/" + strUnit);
                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPLoad " + sessionName + " , " + strNetwork + "/p/" + strUnit + " : " + rsp.GetErrorStr());
                    return false;
                }

                //ppset
                if (ppSetParas != null && ppSetParas.Count > 0)
                {
                    foreach (KeyValuePair<string, string> pair in ppSetParas)
                    {
                        rsp = connection.PPSet(sessionName, pair.Key, pair.Value);
                        if (rsp.Status != ResultStatus.OK)
                        {
                            SharpLogger.Log.Error("Could not PPSet " + sessionName + " for parameter " + pair.Key + " with value " + pair.Value + " : " + rsp.GetErrorStr());
                        }
                    }
                }

                //PPSave
                LoadSaveProgress progress = new LoadSaveProgress { callerRspCallback = loadSaveProgressCallback, curProgress = 0, uptoProgress = 99 };
                // Status values from the save map onto 0 to 99, e.g. 50 becomes 0 + 50 * 99 /
                // 100.0 = 49.5, truncated to 49.
                rsp = connection.PPSave(sessionName, strNetwork + "/p/" + strUnit, progress.progressCallback);

                if (loadSaveProgressCallback != null)
                    loadSaveProgressCallback(99, 99);

                if (rsp.Status != ResultStatus.OK)
                {
                    SharpLogger.Log.Error("Could not PPSave " + sessionName + " , " + strNetwork + "/p/" + strUnit + " : " + rsp.GetErrorStr());
                    return false;
                }
            }
            finally
            {
                //end pp session
                if (!endPPSession(strProject, strNetwork, strUnit, false))
                {
                    SharpLogger.Log.Error("Could not end PP Session " + sessionName + " : " + rsp.GetErrorStr());
                }
            }
            return true;
        }

        /// <summary>
        /// Sends label text or label images for each tag through the label commands of the tag's
        /// application. An empty set reports 80 and returns true without touching the gateway.
        /// Command failures are shown in a message box but neither stop the loop nor change the
        /// true result; only a failed useProject returns false.
        /// </summary>
        public static bool SaveDltToUnit(string strFullPath, HashSet<TagDLT> hsDlt, LoadSaveProgressCallBack loadSaveProgressCallback=null)
        {
            if (hsDlt.Count < 1)
            {
                SharpLogger.Log.Warn("hsDlt == 0");
                if (loadSaveProgressCallback != null)
                {
                    SharpLogger.Log.Warn("80");
                    loadSaveProgressCallback(80, 80);
                    SharpLogger.Log.Warn("after 80");
                }
                return true;
            }

            SharpLogger.Log.Warn("get connection");
            CGateConnection connection = GetConnection();
            
            CGateRspResult rsp = useProject(strFullPath);
            if (rsp.Status != ResultStatus.OK)
            {
                SharpLogger.Log.Error("Could not useProject " + strFullPath + " : " + rsp.GetErrorStr());
                return false;
            }

            SharpLogger.Log.Warn("gabout to go to 20");
            if (loadSaveProgressCallback != null)
            {
                SharpLogger.Log.Warn("go to 20");
                loadSaveProgressCallback(20, 20);
            }
            // Each tag advances progress by an equal integer share of 70 from a start of 20, e.g.
            // 3 tags give 23 each: 43, 66, 89.
            int ratio = 70 / hsDlt.Count;
            int totalProgress = 20;

            foreach (TagDLT tag in hsDlt)
            {
                // Tags without a type still advance progress, so every tag moves the total by the
                // same step.
                if (tag.TagType == null)
                {
                    totalProgress = totalProgress + ratio;
                    if (loadSaveProgressCallback != null)
                        loadSaveProgressCallback(totalProgress, totalProgress);
                    continue;
                }
                // A tag belongs either to a group or to a level; the application and the group id
                // come from whichever one exists. The application address is
                // "network/application".
                CBusApplication app = (tag.ParentGroup==null?tag.ParentLevel.Group.Application:tag.ParentGroup.Application);
                string appAddress = app.Network.Address + "/" + app.Address;
                // Language 1 unless the tag gives one; int.Parse throws on a non-numeric
                // LanguageID.
                int languageId = 1;
                if(tag.LanguageID!=null)
                {
                    languageId = int.Parse(tag.LanguageID);
                }

                int groupId = (tag.ParentGroup == null ? tag.ParentLevel.Group.AddressAsInt : tag.ParentGroup.AddressAsInt);

                // TEXT tags: text with Unicode characters goes only through the Unicode label
                // command. Otherwise the Unicode label gets the text when it holds extended ASCII
                // characters, or an empty string when not, and the plain label command is sent as
                // well. Level tags use the trigger commands, group tags the lighting ones.
                if (tag.TagType.Equals("TEXT"))
                {
                    string labelValue = tag.TagValue;
                    if (PPHelper.ContainsUnicodeCharacter(labelValue))
                    {
                        if (tag.ParentLevel == null)
                        {
                            rsp = connection.LightingUnicodeLabel(appAddress, languageId, groupId, tag.Variant, labelValue);
                        }
                        else
                        {
                            rsp = connection.TriggerUnicodeLabel(appAddress, languageId, groupId, tag.ParentLevel.AddressAsInt, tag.Variant, labelValue);
                        }
                        ReportErrorIfNotSucceed("Saving DLT Label", rsp);
                    }
                    else
                    {
                        if (PPHelper.ContainsExtendedAsciiCharacter(labelValue))
                        {
                            if (tag.ParentLevel == null)
                            {
                                rsp = connection.LightingUnicodeLabel(appAddress, languageId, groupId, tag.Variant, labelValue);
                            }
                            else
                            {
                                rsp = connection.TriggerUnicodeLabel(appAddress, languageId, groupId, tag.ParentLevel.AddressAsInt, tag.Variant, labelValue);
                            }
                            ReportErrorIfNotSucceed("Saving DLT Label", rsp);
                        }
                        else
                        {
                            if (tag.ParentLevel == null)
                            {
                                rsp = connection.LightingUnicodeLabel(appAddress, languageId, groupId, tag.Variant, string.Empty);
                            }
                            else
                            {
                                rsp = connection.TriggerUnicodeLabel(appAddress, languageId, groupId, tag.ParentLevel.AddressAsInt, tag.Variant, string.Empty);
                            }
                            ReportErrorIfNotSucceed("Saving DLT Label", rsp);     
                        }
                        if (tag.ParentLevel == null)
                        {
                            rsp = connection.LightingLabel(appAddress, languageId, groupId, tag.Variant, labelValue);
                        }
                        else
                        {
                            rsp = connection.TriggerLabel(appAddress, languageId, groupId, tag.ParentLevel.AddressAsInt, tag.Variant, labelValue);
                        }
                        ReportErrorIfNotSucceed("Saving DLT Label", rsp);
                    }
                }
                else
                {
                    // Every type other than TEXT is handled as an image; the cast throws if Image
                    // is not a Bitmap, and a null image sends nothing for that tag.
                    System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)tag.Image;
                    if (bitmap != null)
                    {
                        string strFontSize = tag.TagValue;
                        // FONT values carry the size before the first comma, e.g. "12,Bold" gives
                        // 12; other types must hold only a number for int.Parse.
                        if (tag.TagType == "FONT")
                        {
                            int splitIndex = strFontSize.IndexOf(',');
                            if (splitIndex > -1)
                            {
                                strFontSize = strFontSize.Split(',')[0];
                            }
                        }
                        int fontSize = int.Parse(strFontSize);
                        if (tag.ParentLevel == null)
                        {
                            // The dynamic label command carries the bitmap and font size; the
                            // lighting form passes an extra true that the trigger form does not
                            // take. The icon command then follows with the same size.
                            rsp = connection.LightingDynamic(appAddress, languageId, groupId, tag.Variant, fontSize, 10, bitmap, true);
                        }
                        else
                        {
                            rsp = connection.TriggerDynamic(appAddress, languageId, groupId, tag.ParentLevel.AddressAsInt, tag.Variant, fontSize, 10, bitmap);
                        }
                        ReportErrorIfNotSucceed("Saving DLT Label", rsp);

                        if (tag.ParentLevel == null)
                        {
                            rsp = connection.LightingIcon(appAddress, languageId, groupId, tag.Variant, fontSize);
                        }
                        else
                        {
                            rsp = connection.TriggerIcon(appAddress, languageId, groupId, tag.ParentLevel.AddressAsInt, tag.Variant, fontSize);
                        }
                        ReportErrorIfNotSucceed("Saving DLT Label", rsp);
                    }
                }
                totalProgress = totalProgress + ratio;
                if (loadSaveProgressCallback != null)
                {
                    SharpLogger.Log.Warn("progress " + totalProgress);
                    loadSaveProgressCallback(totalProgress, totalProgress);
                }
            }

            return true;
        }

        /// <summary>
        /// Shows a modal message box on any non-OK status, so the calling thread waits until the
        /// user closes it.
        /// </summary>
        public static void ReportErrorIfNotSucceed(string message, CGateRspResult rsp)
        {
            if (rsp.Status != ResultStatus.OK)
            {
                string errorMessage = message + " Failed.\r\n\r\n" + rsp.GetErrorStr();
                MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sets each property under strFullPath: element [0,0] of each array is the property name
        /// and [0,1] its value. All sets are attempted even after a failure; the result is true
        /// only if every set succeeded, and true for an empty list.
        /// </summary>
        public static bool DBSet(string strFullPath, List<string[,]> lStrPropertiesValues)
        {
            bool bSetOk = true;
            CGateConnection connection = GetConnection();
           
            foreach (var parm in lStrPropertiesValues)
            {
                CGateRspResult result = connection.DBSet(strFullPath + "/" + parm[0, 0], parm[0, 1]);
                bSetOk &= (result.Status == ResultStatus.OK);
            }
            return bSetOk;
        }

        /// <summary>
        /// Single property set; address must already include the property name.
        /// </summary>
        public static bool DBSet(string address, string parameterValue)
        {
            bool bSetOk = true;
            CGateConnection connection = GetConnection();

            CGateRspResult result = connection.DBSet(address, parameterValue);
            bSetOk = (result.Status == ResultStatus.OK);

            return bSetOk;
        }

        /// <summary>
        /// Returns the raw response; GetUnitSpec is the variant that parses the XML.
        /// </summary>
        public static CGateRspResult PPGetUnitSpec(string unitSpecFile)
        {
            CGateConnection connection = GetConnection();
           return connection.PPGetUnitSpec(unitSpecFile);
        }

        /// <summary>
        /// Returns the parameter's database value, or an empty string on any non-OK status, which
        /// callers cannot tell apart from an empty value.
        /// </summary>
        public static string DBGet(string address, string parameter)
        {
            CGateConnection connection = GetConnection();
            CGateRspResult result = connection.DBGet(address + "/" + parameter);
            if (result.Status == ResultStatus.OK)
            {
                return result.Dict[parameter];
            }
            return "";
        }

        /// <summary>
        /// Live read of one parameter with 10000 passed to Get; an empty string on failure, as in
        /// DBGet.
        /// </summary>
        public static string Get(string objectIdentifier, string parameter)
        {
            CGateConnection connection = GetConnection();
            CGateRspResult result = connection.Get(objectIdentifier, parameter, 10000);
            if (result.Status == ResultStatus.OK)
            {
                return result.Dict[parameter];
            }
            return "";
        }

        /// <summary>
        /// Blocking ramp; true only for an OK response.
        /// </summary>
        public static bool Ramp(string objectIdentifier, string rampLevel, string rampTime, bool force)
        {
            bool result = true;
            CGateConnection connection = GetConnection();
            CGateRspResult rsp = connection.Ramp(objectIdentifier, rampLevel, rampTime, force);
            result = (rsp.Status == ResultStatus.OK);
            return result;
        }

        /// <summary>
        /// Returns what RampAsync reports for issuing the request; the eventual response is
        /// delivered to callBack.
        /// </summary>
        public static bool RampAsync(string objectIdentifier, string rampLevel, string rampTime, bool force, AsyncRspCallBack callBack=null)
        {
            CGateConnection connection = GetConnection();
            return connection.RampAsync(objectIdentifier, rampLevel, rampTime, force, callBack);
        }

        /// <summary>
        /// Same as the overload below with 10000 passed as the timeout.
        /// </summary>
        public static bool Do(string objectIdentifier, string method)
        {
            CGateConnection connection = GetConnection();
            CGateRspResult rsp = connection.Do(objectIdentifier, method, 10000);
            return rsp.Status == ResultStatus.OK;
        }

        public static bool Do(string objectIdentifier, string method, int timeout)
        {
            CGateConnection connection = GetConnection();
            CGateRspResult rsp = connection.Do(objectIdentifier, method, timeout);
            return rsp.Status == ResultStatus.OK;
        }

        /// <summary>
        /// Clears the label on the object through LabelClearEdlt; true only on OK.
        /// </summary>
        public static bool ClearEdltLabel(string objectIdentifier)
        {
            CGateConnection connection = GetConnection();
            CGateRspResult rsp = connection.LabelClearEdlt(objectIdentifier);
            return rsp.Status == ResultStatus.OK;
        }

        /// <summary>
        /// Sends a no-op to test the link: false on a non-OK response or when
        /// CGateUnrecoverableConnectionException is thrown; other exceptions propagate.
        /// </summary>
        public static bool NoOp()
        {
            CGateConnection connection = GetConnection();
            try
            {
                CGateRspResult rsp = connection.NoOp();
                return rsp.Status == ResultStatus.OK ? true : false;
            }
            catch(CGateUnrecoverableConnectionException)
            {
                return false;
            }
        }

        /// <summary>
        /// Tag values matched against the Tag child of Param elements in the unit spec and passed
        /// to PPLoadAll as region names.
        /// </summary>
        public const string directRegionTagname = "Direct";
        public const string crcRegionTagName = "ConsistencyChecking";
        /// <summary>
        /// Parameter whose value MyLoadNWUnit compares as text, such as "0xff 0xff", against the
        /// unit and the database.
        /// </summary>
        public const string overallCRCParamName = "OverallCRC";
        public const string globalProgrammingCrcParamName = "GlobalParameterCRC";

        /// <summary>
        /// Receives progress pairs on a 0 to 99 scale; the load and save code often passes the same
        /// value twice.
        /// </summary>
        public delegate void LoadSaveProgressCallBack(int curProgressValue, int uptoProgressValue);
        /// <summary>
        /// Adapts the gateway's text status callbacks to LoadSaveProgressCallBack by scaling a 0 to
        /// 100 number into the range curProgress to uptoProgress.
        /// </summary>
        private class LoadSaveProgress
        {
            public int curProgress;
            public int uptoProgress;
            public LoadSaveProgressCallBack callerRspCallback;
            public void progressCallback(string statusValue)
            {
                int progress;
                // Non-numeric status text is ignored, and so is every status when no caller
                // callback was given.
                if (int.TryParse(statusValue, out progress) && callerRspCallback!=null)
                {
                    // Linear mapping truncated to int, e.g. range 30 to 85 with status 40 gives 30
                    // + 22.0 = 52.
                    progress = (int)(curProgress + progress*(uptoProgress - curProgress) / 100.0);
                    callerRspCallback(progress, progress);
                }
            }
        }
    }
}
