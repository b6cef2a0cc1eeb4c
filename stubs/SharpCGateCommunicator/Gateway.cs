// Stand-in for the gateway server behind the SharpCGateCommunicator client library: an in-process
// gateway holding a small project database in memory, shared by every CGateConnection of the process.
// It is loaded from a seed project file read at run time (Seed/HOME.xml beside this assembly, or the file named
// by the environment variable SHARPCGATE_SEED): projects, networks, applications, groups,
// levels, labels, units (database fields, live values, channels, programmable parameters), unit specs.
// Programming locks and sessions live here too. What is set is what is read back; nothing dials out.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SharpCGateCommunicator
{
    /// <summary>The process-wide gateway state; every member is used under <see cref="Sync"/>.</summary>
    public static class Gateway
    {
        internal static readonly object Sync = new object();
        internal static List<Project> Projects;
        internal static Dictionary<string, string> SpecFiles;                      // unit type -> spec file
        internal static Dictionary<string, string> Locks;                          // lock name -> address
        internal static Dictionary<string, Session> Sessions;                      // session name -> session
        static string seedDir;
        static readonly Dictionary<string, XDocument> specs = new Dictionary<string, XDocument>();

        /// <summary>Drops all state (locks and sessions too) and reads the seed file again.</summary>
        public static void Reload()
        {
            lock (Sync)
            {
                string file = Environment.GetEnvironmentVariable("SHARPCGATE_SEED");
                if (string.IsNullOrEmpty(file))
                    file = Path.Combine(Path.GetDirectoryName(typeof(Gateway).Assembly.Location), "Seed", "HOME.xml");
                seedDir = Path.GetDirectoryName(Path.GetFullPath(file));
                XElement root = XDocument.Load(file).Root;
                specs.Clear();
                SpecFiles = root.Elements("UnitSpec").ToDictionary(e => ((string)e.Attribute("Type")).ToUpperInvariant(), e => (string)e.Attribute("File"));
                Projects = root.Elements("Project").Select(ReadProject).ToList();
                Locks = new Dictionary<string, string>();
                Sessions = new Dictionary<string, Session>();
            }
        }

        internal static void EnsureLoaded()
        {
            if (Projects == null) Reload();
        }

        #region seed
        static Project ReadProject(XElement e)
        {
            var p = new Project { Name = (string)e.Attribute("Name"), Loaded = (bool?)e.Attribute("Loaded") ?? true };
            foreach (XElement img in e.Elements("Image"))
                p.Images.Add(new KeyValuePair<string, Image>((string)img.Attribute("Key"), Image.FromFile(Path.Combine(seedDir, (string)img.Attribute("File")))));
            foreach (XElement n in e.Elements("Network"))
            {
                var net = new Network { Address = (string)n.Attribute("Address"), TagName = (string)n.Attribute("TagName") ?? "",
                    State = (string)n.Attribute("State") ?? "ok", DefaultLanguage = (string)n.Attribute("DefaultLanguage") ?? "1" };
                net.Languages.AddRange(n.Elements("Language").Select(l => new KeyValuePair<string, string>((string)l.Attribute("Address"), (string)l.Attribute("TagName"))));
                foreach (XElement a in n.Elements("Application"))
                {
                    var app = new App { Address = (string)a.Attribute("Address"), TagName = (string)a.Attribute("TagName") ?? "" };
                    foreach (XElement g in a.Elements("Group"))
                    {
                        var grp = new Group { Address = (string)g.Attribute("Address"), TagName = (string)g.Attribute("TagName") ?? "", Level = (int?)g.Attribute("Level") ?? 0 };
                        grp.Labels.AddRange(g.Elements("Label").Select(ReadLabel));
                        foreach (XElement l in g.Elements("Level"))
                        {
                            var lvl = new Level { Address = (string)l.Attribute("Address"), TagName = (string)l.Attribute("TagName") ?? "" };
                            lvl.Labels.AddRange(l.Elements("Label").Select(ReadLabel));
                            grp.Levels.Add(lvl);
                        }
                        app.Groups.Add(grp);
                    }
                    net.Apps.Add(app);
                }
                foreach (XElement u in n.Elements("Unit"))
                {
                    var unit = new Unit { Address = (string)u.Attribute("Address") };
                    if (u.Element("Db") != null)
                    {
                        unit.Db = u.Element("Db").Attributes().ToDictionary(x => x.Name.LocalName, x => x.Value);
                        unit.Db["Address"] = unit.Address;
                        p.NextOid = Math.Max(p.NextOid, int.Parse(unit.Db["OID"]) + 1);
                        unit.DbPP = u.Elements("DbPP").ToDictionary(x => (string)x.Attribute("Name"), x => (string)x.Attribute("Value"));
                    }
                    if (u.Element("Live") != null)
                    {
                        unit.Live = u.Element("Live").Attributes().ToDictionary(x => x.Name.LocalName, x => x.Value);
                        foreach (XElement c in u.Elements("Channel"))
                            unit.Channels[(string)c.Attribute("Slot")] = c.Attributes().Where(x => x.Name != "Slot").ToDictionary(x => x.Name.LocalName, x => x.Value);
                        unit.LivePP = u.Elements("LivePP").ToDictionary(x => (string)x.Attribute("Name"), x => (string)x.Attribute("Value"));
                    }
                    net.Units.Add(unit);
                }
                p.Networks.Add(net);
            }
            return p;
        }

        static Label ReadLabel(XElement l)
        {
            return new Label { Language = (int)l.Attribute("Language"), Variant = (int?)l.Attribute("Variant") ?? 0,
                Type = (string)l.Attribute("Type") ?? "TEXT", Text = (string)l.Attribute("Value") ?? "" };
        }
        #endregion

        #region unit specs and parameter values
        /// <summary>The spec file's XML text, or null.</summary>
        internal static string SpecText(string file)
        {
            string path = Path.Combine(seedDir, file ?? "");
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        internal static XDocument SpecForType(string unitType)
        {
            string file;
            if (unitType == null || !SpecFiles.TryGetValue(unitType.ToUpperInvariant(), out file)) return null;
            XDocument doc;
            if (!specs.TryGetValue(file, out doc))
                specs[file] = doc = XDocument.Parse(SpecText(file));
            return doc;
        }

        internal static IEnumerable<XElement> Params(XDocument spec)
        {
            return spec == null ? Enumerable.Empty<XElement>() : spec.Descendants("Param");
        }

        internal static XElement Param(XDocument spec, string name)
        {
            return Params(spec).FirstOrDefault(p => (string)p.Element("Name") == name);
        }

        /// <summary>A spec default in the gateway's value form ("$0a $ff" -> "0xa 0xff"; bits "0"/"1"; strings raw).</summary>
        internal static string DefaultOf(XElement param)
        {
            string d = (string)param.Element("DefaultValue") ?? "";
            if (IsText(param)) return d;
            return Normalise(param, d.Trim().Replace("$", "0x"), null);
        }

        static bool IsText(XElement param)
        {
            string type = (string)param.Element("Type");
            return type == "string" || type == "sixbit";
        }

        /// <summary>
        /// A value as the device memory holds it: numbers as lower-case hex tokens "0x1a" (bits "0"/"1"); tokens
        /// not given keep the old ones, as a write of fewer array elements leaves the rest. Null when not a number.
        /// </summary>
        internal static string Normalise(XElement param, string value, string old)
        {
            if (IsText(param)) return value ?? "";
            bool bit = (string)param.Element("Type") == "bit";
            var tokens = new List<string>();
            foreach (string t in (value ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string hex = t.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? t.Substring(2) : t;
                long n;
                if (hex.Length == 0) hex = "0";
                if (!long.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out n)) return null;
                tokens.Add(bit ? (n & 1).ToString() : "0x" + n.ToString("x"));
            }
            if (old != null)
            {
                string[] oldTokens = old.Split(' ');
                for (int i = tokens.Count; i < oldTokens.Length; i++) tokens.Add(oldTokens[i]);
            }
            return string.Join(" ", tokens);
        }

        /// <summary>The unit's parameter store (database copy or device), filled with spec defaults where unset.</summary>
        internal static Dictionary<string, string> PPStore(Unit unit, bool db)
        {
            Dictionary<string, string> store = db ? unit.DbPP : unit.LivePP;
            if (store == null) return null;
            foreach (XElement p in Params(unit.Spec(db)))
            {
                string name = (string)p.Element("Name");
                string v;
                if (!store.TryGetValue(name, out v)) store[name] = DefaultOf(p);
                else if (!unit.Initialised(db)) store[name] = Normalise(p, v, DefaultOf(p)) ?? DefaultOf(p);
            }
            unit.SetInitialised(db);
            return store;
        }
        #endregion

        #region lookups
        internal static Project FindProject(string name)
        {
            return Projects.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal static Network FindNetwork(Project p, string address)
        {
            return p == null ? null : p.Networks.FirstOrDefault(n => SameAddress(n.Address, address));
        }

        internal static bool SameAddress(string a, string b)
        {
            int x, y;
            return int.TryParse(a, out x) && int.TryParse(b, out y) ? x == y : string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }

    internal class Project
    {
        public string Name;
        public bool Loaded;
        public int NextOid = 1;
        public List<Network> Networks = new List<Network>();
        public List<KeyValuePair<string, Image>> Images = new List<KeyValuePair<string, Image>>();
    }

    internal class Network
    {
        public string Address, TagName, State, DefaultLanguage;
        public List<KeyValuePair<string, string>> Languages = new List<KeyValuePair<string, string>>();
        public List<App> Apps = new List<App>();
        public List<Unit> Units = new List<Unit>();

        public App FindApp(string address) { return Apps.FirstOrDefault(a => Gateway.SameAddress(a.Address, address)); }

        public Group FindGroup(string app, string group)
        {
            App a = FindApp(app);
            return a == null ? null : a.Groups.FirstOrDefault(g => Gateway.SameAddress(g.Address, group));
        }

        public Unit FindUnit(string address) { return Units.FirstOrDefault(u => u.Address != null && Gateway.SameAddress(u.Address, address)); }

        /// <summary>The network XML DBGetXml serves: each object's own elements before its children (see CBusBaseObject.ReadXmlData).</summary>
        public string ToXml()
        {
            var langs = new XElement("Languages", new XElement("Language", new XElement("Address", "0"), new XElement("TagName", DefaultLanguage)));
            langs.Add(Languages.Select(l => new XElement("Language", new XElement("Address", l.Key), new XElement("TagName", l.Value))));
            var root = new XElement("Network", new XElement("Address", Address), new XElement("TagName", TagName), langs);
            foreach (App a in Apps)
                root.Add(new XElement("Application", new XElement("Address", a.Address), new XElement("TagName", a.TagName),
                    a.Groups.Select(g => new XElement("Group", new XElement("Address", g.Address), new XElement("TagName", g.TagName),
                        g.Labels.Select(Label.ToXml),
                        g.Levels.Select(l => new XElement("Level", new XElement("Address", l.Address), new XElement("TagName", l.TagName),
                            l.Labels.Select(Label.ToXml)))))));
            return root.ToString(SaveOptions.DisableFormatting);
        }
    }

    /// <summary>An application, group or level of the database: DBAdd makes one without address, DBSet names it.</summary>
    internal class DbObject
    {
        public string Address, TagName, Oid;
    }

    internal class App : DbObject
    {
        public List<Group> Groups = new List<Group>();
    }

    internal class Group : DbObject
    {
        public int Level;
        public List<Label> Labels = new List<Label>();
        public List<Level> Levels = new List<Level>();
    }

    internal class Level : DbObject
    {
        public List<Label> Labels = new List<Label>();
    }

    internal class Label
    {
        public int Language, Variant;
        public string Type, Text, Unicode = "";

        /// <summary>Sets the label of one language and variant in the list, creating it when new.</summary>
        public static Label Slot(List<Label> labels, int language, int variant)
        {
            Label l = labels.FirstOrDefault(x => x.Language == language && x.Variant == variant);
            if (l == null) labels.Add(l = new Label { Language = language, Variant = variant, Type = "TEXT", Text = "" });
            return l;
        }

        public static XElement ToXml(Label l)
        {
            return new XElement("TagDLT", new XElement("LanguageID", l.Language), new XElement("FlavourID", l.Variant + 1),
                new XElement("TagType", l.Type), new XElement("TagValue", l.Unicode.Length > 0 ? l.Unicode : l.Text));
        }
    }

    internal class Unit
    {
        public string Address;
        public Dictionary<string, string> Db;        // null: not in the database
        public Dictionary<string, string> Live;      // null: not on the network
        public Dictionary<string, Dictionary<string, string>> Channels = new Dictionary<string, Dictionary<string, string>>();
        public Dictionary<string, string> DbPP, LivePP;
        bool dbInit, liveInit;

        public XDocument Spec(bool db)
        {
            string type;
            (db ? Db : Live).TryGetValue(db ? "UnitType" : "Type", out type);
            return Gateway.SpecForType(type);
        }

        public bool Initialised(bool db) { return db ? dbInit : liveInit; }
        public void SetInitialised(bool db) { if (db) dbInit = true; else liveInit = true; }
    }

    internal class Session
    {
        public string Lock;
        public Unit Unit;                 // bound by PPLoad/PPLoadAll
        public bool Db;
        public Dictionary<string, string> Values = new Dictionary<string, string>();
    }
}
