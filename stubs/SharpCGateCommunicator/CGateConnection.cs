// Stand-in for the gateway client library (SharpCGateCommunicator): the connection and its commands, each
// served by the in-process gateway stand-in (Gateway.cs) instead of a gateway server on the network. The address
// (IPAddrStr/Port) comes from the caller and is kept; nothing dials out, a connection to any address works.
// Paths: "//P/N/..." absolute, "N/..." relative to the project in use, "/db/N/..." the database copy.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace SharpCGateCommunicator
{
    public partial class CGateConnection
    {
        public string IPAddrStr { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 20123;
        public bool SecureSocket { get; set; }

        /// <summary>The project in use on this connection (ProjectUse); relative paths resolve against it.</summary>
        string currentProject;

        public void Disconnect() { currentProject = null; }

        #region helpers
        static CGateRspResult Ok() { return new CGateRspResult(ResultStatus.OK); }
        static CGateRspResult Err(string why) { return new CGateRspResult(ResultStatus.ERROR, why); }
        static CGateRspResult NotFound(string what) { return new CGateRspResult(ResultStatus.NOT_FOUND, what + " not found"); }

        static CGateRspResult Reply(string key, string value)
        {
            CGateRspResult r = Ok();
            r.Dict[key] = value;
            return r;
        }

        /// <summary>Runs a command against the gateway state, under its lock.</summary>
        static T Serve<T>(Func<T> command)
        {
            lock (Gateway.Sync)
            {
                Gateway.EnsureLoaded();
                return command();
            }
        }

        /// <summary>Splits a path into its loaded project and segments; db is true for "/db/...".</summary>
        Project Resolve(string path, out string[] segs, out bool db)
        {
            db = path.StartsWith("/db/");
            string projectName = currentProject;
            if (path.StartsWith("//"))
            {
                string[] all = path.Substring(2).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                projectName = all.Length > 0 ? all[0] : null;
                segs = all.Skip(1).ToArray();
            }
            else
                segs = path.Substring(db ? 4 : 0).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            Project p = projectName == null ? null : Gateway.FindProject(projectName);
            return p != null && p.Loaded ? p : null;
        }

        /// <summary>The unit of a path "N/p/U[/...]", or null.</summary>
        Unit ResolveUnit(string path, out string[] segs, out bool db, out Network net)
        {
            Project p = Resolve(path, out segs, out db);
            net = Gateway.FindNetwork(p, segs.Length > 0 ? segs[0] : null);
            if (net == null || segs.Length < 3 || segs[1] != "p") return null;
            return net.FindUnit(segs[2]);
        }

        /// <summary>Group of an application path "N/A" (labels) in the project in use.</summary>
        Group ResolveGroup(string appPath, int group, out Level level, int levelAddress = -1)
        {
            string[] segs;
            bool db;
            level = null;
            Network net = Gateway.FindNetwork(Resolve(appPath, out segs, out db), segs.Length > 0 ? segs[0] : null);
            Group g = net == null || segs.Length < 2 ? null : net.FindGroup(segs[1], group.ToString());
            if (g != null && levelAddress >= 0)
                level = g.Levels.FirstOrDefault(l => Gateway.SameAddress(l.Address, levelAddress.ToString()));
            return g;
        }
        #endregion

        #region project, network, live values
        public CGateRspResult NoOp() { return Ok(); }

        public CGateRspResult ProjectUse(string project)
        {
            return Serve(() =>
            {
                Project p = Gateway.FindProject(project);
                if (p == null || !p.Loaded) return Err("project " + project + " is not loaded");
                currentProject = p.Name;
                return Ok();
            });
        }

        public CGateRspResult ProjectLoad(string project)
        {
            return Serve(() =>
            {
                Project p = Gateway.FindProject(project);
                if (p == null) return NotFound("project " + project);
                p.Loaded = true;
                return Ok();
            });
        }

        /// <summary>The database is kept in memory: a save of a loaded project succeeds and writes nothing.</summary>
        public CGateRspResult ProjectSave(string project)
        {
            return Serve(() =>
            {
                Project p = Gateway.FindProject(project);
                return p != null && p.Loaded ? Ok() : Err("project " + project + " is not loaded");
            });
        }

        public CGateRspResult NetOpen(string network)
        {
            return Serve(() =>
            {
                string[] segs;
                bool db;
                Network net = Gateway.FindNetwork(Resolve("//" + currentProject, out segs, out db), network);
                if (net == null) return NotFound("network " + network);
                if (net.State == "new") net.State = "ok";
                return Ok();
            });
        }

        /// <summary>
        /// timeoutMs is ignored: the stub answers at once from memory and never waits for or times
        /// out on a reply, as a request sent over the network to a real gateway can.
        /// </summary>
        public CGateRspResult Get(string objectPath, string parameter, int timeoutMs)
        {
            return Serve(() =>
            {
                string[] segs;
                bool db;
                Network net;
                Unit unit = ResolveUnit(objectPath, out segs, out db, out net);
                if (net == null) return NotFound(objectPath);
                if (segs.Length == 1)
                    return parameter == "State" ? Reply("State", net.State) : NotFound(parameter);
                if (segs.Length == 3 && segs[1] != "p")
                {
                    Group g = net.FindGroup(segs[1], segs[2]);
                    if (g == null) return NotFound(objectPath);
                    return parameter == "Level" ? Reply("Level", g.Level.ToString()) : NotFound(parameter);
                }
                if (unit == null || unit.Live == null) return NotFound("unit " + objectPath);
                Dictionary<string, string> values = unit.Live;
                if (segs.Length == 4 && !unit.Channels.TryGetValue(segs[3], out values)) return NotFound(objectPath);
                CGateRspResult r = Ok();
                if (parameter == "*")
                {
                    foreach (var kv in values) r.Dict[kv.Key] = kv.Value;
                    return r;
                }
                string v;
                if (parameter == "Address" && segs.Length == 3) v = unit.Address;
                else if (!values.TryGetValue(parameter, out v)) return NotFound(parameter);
                r.Dict[parameter] = v;
                return r;
            });
        }

        /// <summary>psync/qsync re-read the device; factorydefault resets its parameters; ClearLog zeroes its Log* parameters.</summary>
        public CGateRspResult Do(string objectPath, string method, int timeoutMs)
        {
            return Serve(() =>
            {
                string[] segs;
                bool db;
                Network net;
                Unit unit = ResolveUnit(objectPath, out segs, out db, out net);
                if (unit == null || unit.Live == null) return NotFound("unit " + objectPath);
                Dictionary<string, string> store = Gateway.PPStore(unit, false);
                switch (method.ToLowerInvariant())
                {
                    case "psync":
                    case "qsync":
                        unit.Live["PSyncTime"] = DateTime.Now.ToString("s");
                        return Ok();
                    case "factorydefault":
                    case "clearlog":
                        bool all = method.ToLowerInvariant() == "factorydefault";
                        foreach (XElement p in Gateway.Params(unit.Spec(false)))
                        {
                            string name = (string)p.Element("Name");
                            if (all || name.StartsWith("Log")) store[name] = Gateway.DefaultOf(p);
                        }
                        return Ok();
                }
                return Err("unknown method " + method);
            });
        }

        /// <summary>
        /// The group level is set at once, and the time and force arguments are ignored, whereas
        /// the gateway's ramp command moves the level to its target over the given time.
        /// </summary>
        public CGateRspResult Ramp(string objectPath, string level, string time, bool force)
        {
            return Serve(() =>
            {
                string[] segs;
                bool db;
                Network net = Gateway.FindNetwork(Resolve(objectPath, out segs, out db), segs.Length > 0 ? segs[0] : null);
                Group g = net == null || segs.Length != 3 ? null : net.FindGroup(segs[1], segs[2]);
                int value;
                if (g == null) return NotFound(objectPath);
                if (!int.TryParse(level, out value) || value < 0 || value > 255) return Err("bad level " + level);
                g.Level = value;
                return Ok();
            });
        }

        public bool RampAsync(string objectPath, string level, string time, bool force, AsyncRspCallBack callBack)
        {
            CGateRspResult r = Ramp(objectPath, level, time, force);
            if (callBack != null) System.Threading.ThreadPool.QueueUserWorkItem(_ => callBack(r));
            return true;
        }
        #endregion

        #region database
        static readonly Dictionary<string, string> fieldAliases = new Dictionary<string, string>
            { { "Type", "UnitType" }, { "Version", "FirmwareVersion" }, { "Serial", "SerialNumber" } };

        public CGateRspResult DBGet(string path)
        {
            return Serve(() =>
            {
                string[] segs;
                bool db;
                Network net;
                Unit unit = ResolveUnit(path, out segs, out db, out net);
                if (unit == null || unit.Db == null) return NotFound("unit " + path);
                CGateRspResult r = Ok();
                if (segs.Length == 3)
                {
                    foreach (var kv in unit.Db) r.Dict[kv.Key] = kv.Value;
                    return r;
                }
                string field = segs[3], v;
                string stored = fieldAliases.ContainsKey(field) ? fieldAliases[field] : field;
                r.Dict[field] = unit.Db.TryGetValue(stored, out v) ? v : "";
                return r;
            });
        }

        public CGateRspResult DBGetXml(string path)
        {
            return Serve(() =>
            {
                string[] segs;
                bool db;
                Network net = Gateway.FindNetwork(Resolve(path, out segs, out db), segs.Length > 0 ? segs[0] : null);
                return net == null || segs.Length != 1 ? NotFound(path) : Reply("XML", net.ToXml());
            });
        }

        /// <summary>"N/p/U/Field" sets a database field; "//P/!OID/Address" gives a just-added unit, application, group or level
        /// its address; "N/A[/G[/L]]/TagName" renames an application, group or level.</summary>
        public CGateRspResult DBSet(string path, string value)
        {
            return Serve(() =>
            {
                string[] segs;
                bool db;
                Project p = Resolve(path, out segs, out db);
                if (p == null) return Err("project not loaded");
                DbObject obj = DbObjects(p).FirstOrDefault(o => segs.Length == 2 && "!" + o.Oid == segs[0] ||
                    segs.Length >= 3 && segs.Length <= 5 && segs[segs.Length - 1] == "TagName" && o == FindObject(p, segs.Take(segs.Length - 1).ToArray()));
                if (obj != null && (segs[segs.Length - 1] == "Address" || segs[segs.Length - 1] == "TagName"))
                {
                    if (segs[segs.Length - 1] == "Address") obj.Address = value;
                    else obj.TagName = value;
                    return Ok();
                }
                if (segs.Length == 2 && segs[0].StartsWith("!"))
                {
                    Unit byOid = p.Networks.SelectMany(n => n.Units).FirstOrDefault(u => u.Db != null && "!" + u.Db["OID"] == segs[0]);
                    if (byOid == null) return NotFound(segs[0]);
                    if (segs[1] != "Address") byOid.Db[segs[1]] = value;
                    else
                    {
                        Network net = p.Networks.First(n => n.Units.Contains(byOid));
                        Unit same = net.FindUnit(value);
                        if (same != null && same != byOid)
                        {
                            if (same.Db != null) return Err("address " + value + " is in use");
                            // the database record joins the unit already seen on the network at that address
                            net.Units.Remove(byOid);
                            same.Db = byOid.Db;
                            same.DbPP = byOid.DbPP;
                            byOid = same;
                        }
                        byOid.Address = value;
                        byOid.Db["Address"] = value;
                    }
                    return Ok();
                }
                Network network;
                Unit unit = ResolveUnit(path, out segs, out db, out network);
                if (unit == null || unit.Db == null || segs.Length != 4) return NotFound("unit " + path);
                string field = fieldAliases.ContainsKey(segs[3]) ? fieldAliases[segs[3]] : segs[3];
                if (field == "Address" || field == "OID") return Err(field + " is read-only here");
                unit.Db[field] = value;
                return Ok();
            });
        }

        static IEnumerable<DbObject> DbObjects(Project p)
        {
            foreach (App a in p.Networks.SelectMany(n => n.Apps))
            {
                yield return a;
                foreach (Group g in a.Groups)
                {
                    yield return g;
                    foreach (Level l in g.Levels) yield return l;
                }
            }
        }

        /// <summary>The application, group or level at "N/A[/G[/L]]", or null.</summary>
        static DbObject FindObject(Project p, string[] segs)
        {
            Network net = Gateway.FindNetwork(p, segs[0]);
            if (net == null || segs.Length < 2) return null;
            if (segs.Length == 2) return net.FindApp(segs[1]);
            Group g = net.FindGroup(segs[1], segs[2]);
            return segs.Length == 3 || g == null ? g : g.Levels.FirstOrDefault(l => Gateway.SameAddress(l.Address, segs[3]));
        }

        /// <summary>"//P/N Unit": a new database unit, without address yet; replies its OID.</summary>
        public CGateRspResult DBAdd(string what)
        {
            return Serve(() =>
            {
                string[] parts = what.Split(' ');
                string[] segs;
                bool db;
                Project p = Resolve(parts[0], out segs, out db);
                Network net = Gateway.FindNetwork(p, segs.Length > 0 ? segs[0] : null);
                // "//P/N Application", "//P/N/A Group", "//P/N/A/G Level": a new object without address yet
                var parent = net == null || parts.Length != 2 ? null : parts[1] == "Application" && segs.Length == 1 ? (object)net.Apps
                    : parts[1] == "Group" && segs.Length == 2 ? net.FindApp(segs[1])?.Groups : parts[1] == "Level" && segs.Length == 3 ? (object)net.FindGroup(segs[1], segs[2])?.Levels : null;
                if (parent != null)
                {
                    string newOid = (p.NextOid++).ToString();
                    if (parent is List<App>) ((List<App>)parent).Add(new App { Oid = newOid, TagName = "" });
                    else if (parent is List<Group>) ((List<Group>)parent).Add(new Group { Oid = newOid, TagName = "" });
                    else ((List<Level>)parent).Add(new Level { Oid = newOid, TagName = "" });
                    return Reply("OID", newOid);
                }
                if (net == null || parts.Length != 2 || parts[1] != "Unit") return NotFound(what);
                string oid = (p.NextOid++).ToString();
                net.Units.Add(new Unit { Db = new Dictionary<string, string> { { "OID", oid } }, DbPP = new Dictionary<string, string>() });
                return Reply("OID", oid);
            });
        }
        #endregion

        #region programming: locks, sessions, parameters
        public CGateRspResult PPLockList()
        {
            return Serve(() =>
            {
                CGateRspResult r = Ok();
                foreach (var kv in Gateway.Locks) r.Dict[kv.Key] = kv.Value;
                return r;
            });
        }

        /// <summary>Refused when the name is taken or another lock holds the same address.</summary>
        public CGateRspResult PPLock(string lockName, string address)
        {
            return Serve(() =>
            {
                if (Gateway.Locks.ContainsKey(lockName)) return Err("lock " + lockName + " exists");
                string holder = Gateway.Locks.FirstOrDefault(kv => string.Equals(kv.Value, address, StringComparison.OrdinalIgnoreCase)).Key;
                if (holder != null) return Err(address + " is locked by " + holder);
                Gateway.Locks[lockName] = address;
                return Ok();
            });
        }

        public CGateRspResult PPUnlock(string lockName)
        {
            return Serve(() =>
            {
                if (!Gateway.Locks.ContainsKey(lockName)) return NotFound("lock " + lockName);
                if (Gateway.Sessions.Values.Any(s => s.Lock == lockName)) return Err("lock " + lockName + " is being used, end the pp session first");
                Gateway.Locks.Remove(lockName);
                return Ok();
            });
        }

        /// <summary>Cancels the programming of a unit in progress; nothing is ever pending between commands here.</summary>
        public CGateRspResult PPCancelLock(string name) { return Ok(); }

        public CGateRspResult PPUnits()
        {
            return Serve(() =>
            {
                CGateRspResult r = Ok();
                foreach (var kv in Gateway.Sessions) r.Dict[kv.Key] = kv.Value.Unit == null ? "" : kv.Value.Unit.Address;
                return r;
            });
        }

        public CGateRspResult PPStart(string session, string lockName)
        {
            return Serve(() =>
            {
                if (!Gateway.Locks.ContainsKey(lockName)) return NotFound("lock " + lockName);
                if (Gateway.Sessions.ContainsKey(session)) return Err("session " + session + " exists");
                Gateway.Sessions[session] = new Session { Lock = lockName };
                return Ok();
            });
        }

        public CGateRspResult PPEnd(string session)
        {
            return Serve(() => Gateway.Sessions.Remove(session) ? Ok() : NotFound("session " + session));
        }

        public CGateRspResult PPLoad(string session, string address) { return PPLoadAll(session, address, null, null); }
        public CGateRspResult PPLoadAll(string session, string address) { return PPLoadAll(session, address, null, null); }
        public CGateRspResult PPLoadAll(string session, string address, ProgressCallBack progress) { return PPLoadAll(session, address, null, progress); }
        public CGateRspResult PPLoadAll(string session, string address, List<string> tags) { return PPLoadAll(session, address, tags, null); }

        /// <summary>
        /// Binds the session to a unit ("N/p/U" the device, "/db/N/p/U" its database copy, which must lie under the
        /// session's lock) and reads its parameters, only those whose spec Tag is in tags when given.
        /// </summary>
        public CGateRspResult PPLoadAll(string session, string address, List<string> tags, ProgressCallBack progress)
        {
            CGateRspResult result = Serve(() =>
            {
                Session s;
                if (!Gateway.Sessions.TryGetValue(session, out s)) return NotFound("session " + session);
                string[] segs;
                bool db;
                Network net;
                Unit unit = ResolveUnit(address, out segs, out db, out net);
                string lockAddress = Gateway.Locks[s.Lock];
                bool lockIsDb = lockAddress.StartsWith("/db/");
                if (unit == null || (db ? unit.Db : unit.Live) == null) return NotFound("unit " + address);
                if (db != lockIsDb || !Gateway.SameAddress(lockAddress.Split('/').Last(), net.Address)) return Err(address + " is not under lock " + s.Lock);
                if (s.Unit != unit || s.Db != db) s.Values.Clear();
                s.Unit = unit;
                s.Db = db;
                Dictionary<string, string> store = Gateway.PPStore(unit, db);
                foreach (XElement p in Gateway.Params(unit.Spec(db)))
                {
                    string name = (string)p.Element("Name");
                    if (tags == null || tags.Contains((string)p.Element("Tag"))) s.Values[name] = store[name];
                }
                return Ok();
            });
            if (progress != null && result.Status == ResultStatus.OK)
                foreach (string step in new[] { "0", "50", "100" }) progress(step);
            return result;
        }

        /// <summary>Loaded parameters ("*" all of them); a parameter tagged Direct is read from the unit even when not loaded.</summary>
        public CGateRspResult PPGet(string session, string name)
        {
            return Serve(() =>
            {
                Session s;
                if (!Gateway.Sessions.TryGetValue(session, out s)) return NotFound("session " + session);
                if (s.Unit == null) return Err("session " + session + " has no unit loaded");
                CGateRspResult r = Ok();
                if (name == "*")
                {
                    foreach (var kv in s.Values) r.Dict[kv.Key] = kv.Value;
                    return r;
                }
                string v;
                XElement p = Gateway.Param(s.Unit.Spec(s.Db), name);
                if (p == null) return NotFound("parameter " + name);
                if (!s.Values.TryGetValue(name, out v))
                {
                    if ((string)p.Element("Tag") != "Direct") return Err("parameter " + name + " is not loaded");
                    v = Gateway.PPStore(s.Unit, s.Db)[name];
                }
                r.Dict[name] = v;
                return r;
            });
        }

        public CGateRspResult PPSet(string session, string name, string value)
        {
            return Serve(() =>
            {
                Session s;
                if (!Gateway.Sessions.TryGetValue(session, out s)) return NotFound("session " + session);
                if (s.Unit == null) return Err("session " + session + " has no unit loaded");
                XElement p = Gateway.Param(s.Unit.Spec(s.Db), name);
                if (p == null) return NotFound("parameter " + name);
                string old;
                s.Values.TryGetValue(name, out old);
                string v = Gateway.Normalise(p, value, old ?? Gateway.PPStore(s.Unit, s.Db)[name]);
                if (v == null) return Err("bad value " + value + " for " + name);
                s.Values[name] = v;
                return Ok();
            });
        }

        public CGateRspResult PPSave(string session, string address) { return PPSave(session, address, null); }

        /// <summary>Writes the session's values to the unit it was loaded from (the address must name it).</summary>
        public CGateRspResult PPSave(string session, string address, ProgressCallBack progress)
        {
            CGateRspResult result = Serve(() =>
            {
                Session s;
                if (!Gateway.Sessions.TryGetValue(session, out s)) return NotFound("session " + session);
                string[] segs;
                bool db;
                Network net;
                Unit unit = ResolveUnit(address, out segs, out db, out net);
                if (unit == null || unit != s.Unit || db != s.Db) return Err(address + " is not the unit loaded in " + session);
                Dictionary<string, string> store = Gateway.PPStore(unit, db);
                foreach (var kv in s.Values) store[kv.Key] = kv.Value;
                return Ok();
            });
            if (progress != null && result.Status == ResultStatus.OK)
                foreach (string step in new[] { "0", "50", "100" }) progress(step);
            return result;
        }

        public CGateRspResult PPResetToDefaults(string session)
        {
            return Serve(() =>
            {
                Session s;
                if (!Gateway.Sessions.TryGetValue(session, out s)) return NotFound("session " + session);
                if (s.Unit == null) return Err("session " + session + " has no unit loaded");
                foreach (XElement p in Gateway.Params(s.Unit.Spec(s.Db)))
                    s.Values[(string)p.Element("Name")] = Gateway.DefaultOf(p);
                return Ok();
            });
        }

        public CGateRspResult PPGetUnitSpec(string file)
        {
            return Serve(() =>
            {
                string xml = Gateway.SpecText(file);
                return xml == null ? NotFound("unit spec " + file) : Reply("XML", xml);
            });
        }
        #endregion

        #region labels and images
        CGateRspResult SetLabel(string app, int language, int group, int level, int variant, Action<Label> change)
        {
            return Serve(() =>
            {
                Level lvl;
                Group g = ResolveGroup(app, group, out lvl, level);
                if (g == null || (level >= 0 && lvl == null)) return NotFound(app + "/" + group + (level >= 0 ? "/" + level : ""));
                if (variant < 0 || variant > 3) return Err("bad variant " + variant);
                change(Label.Slot(level >= 0 ? lvl.Labels : g.Labels, language, variant));
                return Ok();
            });
        }

        static Action<Label> Text(string text) { return l => { l.Type = "TEXT"; l.Text = text ?? ""; }; }
        static Action<Label> Unicode(string text) { return l => { l.Unicode = text ?? ""; if (l.Unicode.Length > 0) l.Type = "TEXT"; }; }

        public CGateRspResult LightingLabel(string app, int language, int group, int variant, string text) { return SetLabel(app, language, group, -1, variant, Text(text)); }
        public CGateRspResult LightingUnicodeLabel(string app, int language, int group, int variant, string text) { return SetLabel(app, language, group, -1, variant, Unicode(text)); }
        public CGateRspResult TriggerLabel(string app, int language, int group, int level, int variant, string text) { return SetLabel(app, language, group, level, variant, Text(text)); }
        public CGateRspResult TriggerUnicodeLabel(string app, int language, int group, int level, int variant, string text) { return SetLabel(app, language, group, level, variant, Unicode(text)); }

        /// <summary>A bitmap label: the image joins the project images under the key the label's TagValue names.</summary>
        CGateRspResult Dynamic(string app, int language, int group, int level, int variant, int index, Bitmap image)
        {
            return SetLabel(app, language, group, level, variant, l =>
            {
                l.Type = "DYNAMIC";
                l.Text = index.ToString();
                l.Unicode = "";
                Project p = Gateway.FindProject(currentProject);
                p.Images.RemoveAll(kv => kv.Key == l.Text);
                p.Images.Add(new KeyValuePair<string, Image>(l.Text, new Bitmap(image)));
            });
        }

        CGateRspResult Icon(string app, int language, int group, int level, int variant, int index)
        {
            return SetLabel(app, language, group, level, variant, l => { l.Type = "ICON"; l.Text = index.ToString(); l.Unicode = ""; });
        }

        public CGateRspResult LightingDynamic(string app, int language, int group, int variant, int fontSize, int spacing, Bitmap image, bool flag) { return Dynamic(app, language, group, -1, variant, fontSize, image); }
        public CGateRspResult TriggerDynamic(string app, int language, int group, int level, int variant, int fontSize, int spacing, Bitmap image) { return Dynamic(app, language, group, level, variant, fontSize, image); }
        public CGateRspResult LightingIcon(string app, int language, int group, int variant, int iconOrFontSize) { return Icon(app, language, group, -1, variant, iconOrFontSize); }
        public CGateRspResult TriggerIcon(string app, int language, int group, int level, int variant, int iconOrFontSize) { return Icon(app, language, group, level, variant, iconOrFontSize); }

        /// <summary>The unit's own label memory is not modelled: the command succeeds for a unit on the network.</summary>
        public CGateRspResult LabelClearEdlt(string unitPath)
        {
            return Serve(() =>
            {
                string[] segs;
                bool db;
                Network net;
                Unit unit = ResolveUnit(unitPath, out segs, out db, out net);
                return unit == null || unit.Live == null ? NotFound("unit " + unitPath) : Ok();
            });
        }

        /// <summary>Copies of the project's images, so a caller disposing them leaves the gateway's intact.</summary>
        public List<KeyValuePair<string, Image>> FileDownloadProjectImages(string project)
        {
            return Serve(() =>
            {
                Project p = Gateway.FindProject(project);
                if (p == null) return new List<KeyValuePair<string, Image>>();
                return p.Images.Select(kv => new KeyValuePair<string, Image>(kv.Key, new Bitmap(kv.Value))).ToList();
            });
        }
        #endregion
    }
}
