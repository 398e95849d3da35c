// Stand-in server for the Appium server and its device, and for geckodriver, IEDriverServer and
// Edge's driver, none of which can be had here. It listens on 127.0.0.1 at the port it is given,
// starts chromedriver, and forwards WebDriver commands to it, turning the capabilities of a new
// session into those of a headless Chromium. The device commands of the Appium client are answered
// from device state kept here (apps, orientation, location, contexts, IME, keyboard, lock, key
// presses); touch actions become pointer actions on the page.
//
//   mono WebDriverStandIn.exe --port=4723 [--chromedriver=/usr/bin/chromedriver]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;

namespace WebDriverStandIn
{
    class Program
    {
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();
        static readonly Dictionary<string, Device> Devices = new Dictionary<string, Device>();
        static string chromedriverUrl;

        static void Main(string[] args)
        {
            string port = Option(args, "port", "4444");
            string chromedriver = Option(args, "chromedriver", "/usr/bin/chromedriver");
            int cdPort = FreePort();
            // chromedriver ends when this process does, however that ends.
            string watch = chromedriver + " --port=" + cdPort + " >/dev/null & c=$!; while kill -0 " + Process.GetCurrentProcess().Id + " 2>/dev/null; do sleep 1; done; kill $c";
            Process.Start(new ProcessStartInfo("sh", "-c \"" + watch + "\"") { UseShellExecute = false });
            chromedriverUrl = "http://127.0.0.1:" + cdPort;
            for (int i = 0; i < 100 && Forward("GET", "/status", null).Item1 != 200; i++) Thread.Sleep(100);

            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(port));
            listener.Start();
            Console.WriteLine("WebDriverStandIn listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        /// <summary>Reads --name=value, or the driver services' --name value form.</summary>
        static string Option(string[] args, string name, string fallback)
        {
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i].TrimStart('-', '/');
                if (a.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase)) return a.Substring(name.Length + 1);
                if (a.Equals(name, StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length) return args[i + 1];
            }
            return fallback;
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        static Tuple<int, string> Forward(string method, string path, string body)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(chromedriverUrl + path);
            req.Method = method;
            req.Proxy = null;
            req.Timeout = 120000;
            if (body != null && method != "GET" && method != "DELETE")
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                req.ContentType = "application/json; charset=utf-8";
                using (Stream s = req.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                using (StreamReader r = new StreamReader(res.GetResponseStream()))
                    return Tuple.Create((int)res.StatusCode, r.ReadToEnd());
            }
            catch (WebException e)
            {
                if (e.Response == null) return Tuple.Create(500, Error("unknown error", e.Message));
                using (HttpWebResponse res = (HttpWebResponse)e.Response)
                using (StreamReader r = new StreamReader(res.GetResponseStream()))
                    return Tuple.Create((int)res.StatusCode, r.ReadToEnd());
            }
        }

        static string Error(string error, string message)
        {
            return Json.Serialize(new Dictionary<string, object> { { "value", new Dictionary<string, object> { { "error", error }, { "message", message }, { "stacktrace", "" } } } });
        }

        /// <summary>Answers one HTTP request on the connection, then closes it.</summary>
        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                Tuple<int, string> answer;
                try
                {
                    string[] request = ReadLine(stream).Split(' ');
                    int length = 0;
                    for (string header = ReadLine(stream); header != ""; header = ReadLine(stream))
                        if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(header.Substring(15).Trim());
                    byte[] body = new byte[length];
                    for (int read = 0; read < length; ) read += stream.Read(body, read, length - read);
                    answer = Handle(request[0], request[1].Split('?')[0].TrimEnd('/'), Encoding.UTF8.GetString(body));
                }
                catch (Exception e)
                {
                    answer = Tuple.Create(500, Error("unknown error", e.Message));
                }
                byte[] content = Encoding.UTF8.GetBytes(answer.Item2);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + answer.Item1 + " " + (answer.Item1 == 200 ? "OK" : "Error") +
                    "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                try
                {
                    stream.Write(head, 0, head.Length);
                    stream.Write(content, 0, content.Length);
                }
                catch (Exception)
                {
                    // The client has gone; only its own request is lost.
                }
            }
        }

        static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
            {
                if (b < 0) throw new IOException("Connection closed");
                if (b != '\r') line.Append((char)b);
            }
            return line.ToString();
        }

        static Tuple<int, string> Ok(object value)
        {
            return Tuple.Create(200, Json.Serialize(new Dictionary<string, object> { { "value", value } }));
        }

        static Tuple<int, string> Handle(string method, string path, string body)
        {
            Dictionary<string, object> p = string.IsNullOrWhiteSpace(body) ? new Dictionary<string, object>() : Json.Deserialize<Dictionary<string, object>>(body);
            if (method == "POST" && path == "/session") return NewSession(p);
            if (path == "/shutdown")
            {
                new Thread(() => { Thread.Sleep(200); Environment.Exit(0); }).Start();
                return Ok(null);
            }
            if (method == "GET" && path == "/standin/state")
                lock (Devices) return Ok(Devices.ToDictionary(kv => kv.Key, kv => (object)kv.Value.State()));
            Match m = Regex.Match(path, "^/session/([^/]+)(?:/(.*))?$");
            if (!m.Success) return Forward(method, path, body);
            string id = m.Groups[1].Value, command = m.Groups[2].Value;
            Device d;
            lock (Devices)
            {
                if (!Devices.TryGetValue(id, out d)) return Forward(method, path, body);
            }
            lock (d)
            {
                Tuple<int, string> own = d.Command(method, command, p);
                if (own != null) return own;
            }
            if (method == "POST" && (command == "element" || command == "elements" || command.EndsWith("/element") || command.EndsWith("/elements")))
                body = Json.Serialize(Locator(p));
            return Forward(method, path, body);
        }

        static Tuple<int, string> NewSession(Dictionary<string, object> p)
        {
            var caps = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            object desired;
            if (p.TryGetValue("desiredCapabilities", out desired))
                foreach (var kv in (Dictionary<string, object>)desired) caps[kv.Key] = kv.Value;
            var headless = new Dictionary<string, object>
            {
                { "browserName", "chrome" },
                { "goog:chromeOptions", new Dictionary<string, object> { { "args", new[] { "--headless", "--no-sandbox", "--disable-gpu", "--disable-background-networking", "--window-size=800,600" } } } }
            };
            Tuple<int, string> r = Forward("POST", "/session", Json.Serialize(new Dictionary<string, object> { { "capabilities", new Dictionary<string, object> { { "alwaysMatch", headless } } } }));
            if (r.Item1 == 200)
            {
                var value = (Dictionary<string, object>)Json.Deserialize<Dictionary<string, object>>(r.Item2)["value"];
                lock (Devices) Devices[(string)value["sessionId"]] = new Device((string)value["sessionId"], caps);
                // A Firefox profile comes as a zipped folder; it is unpacked, as geckodriver does,
                // and its folder is named in the session's capabilities.
                object ff, zip;
                if (caps.TryGetValue("moz:firefoxOptions", out ff) && ((Dictionary<string, object>)ff).TryGetValue("profile", out zip))
                {
                    string dir = Path.Combine(Path.GetTempPath(), "standin-profile-" + value["sessionId"]);
                    using (var archive = new System.IO.Compression.ZipArchive(new MemoryStream(Convert.FromBase64String((string)zip))))
                        System.IO.Compression.ZipFileExtensions.ExtractToDirectory(archive, dir);
                    ((Dictionary<string, object>)value["capabilities"])["moz:profile"] = dir;
                    r = Ok(value);
                }
            }
            return r;
        }

        /// <summary>Mobile locators become CSS selectors on the page.</summary>
        static Dictionary<string, object> Locator(Dictionary<string, object> p)
        {
            string strategy = p["using"] as string, value = p["value"] as string;
            if (strategy == "accessibility id")
                return new Dictionary<string, object> { { "using", "css selector" }, { "value", "[aria-label=\"" + value + "\"]" } };
            if (strategy == "-ios predicate string")
            {
                Match m = Regex.Match(value, "^\\s*(\\w+)\\s*==\\s*['\"](.*)['\"]\\s*$");
                string attribute = m.Groups[1].Value == "label" ? "aria-label" : m.Groups[1].Value;
                return new Dictionary<string, object> { { "using", "css selector" }, { "value", "[" + attribute + "=\"" + m.Groups[2].Value + "\"]" } };
            }
            return p;
        }

        /// <summary>The device behind one session.</summary>
        class Device
        {
            readonly string session;
            readonly HashSet<string> apps = new HashSet<string>();
            readonly string app, platformVersion;
            string running;
            string orientation = "PORTRAIT";
            double latitude, longitude, altitude;
            readonly List<string> contexts = new List<string> { "NATIVE_APP", "WEBVIEW_1" };
            string currentContext = "NATIVE_APP";
            readonly List<string> engines = new List<string> { "com.android.inputmethod.latin/.LatinIME", "com.example.ime/.KanaIME" };
            string activeEngine = "com.android.inputmethod.latin/.LatinIME";
            bool imeActive = true;
            bool keyboardShown = true;
            DateTime lockedUntil = DateTime.MinValue;
            readonly List<int> keys = new List<int>();
            int backgrounded;

            public Device(string session, Dictionary<string, object> caps)
            {
                this.session = session;
                object a;
                if (caps.TryGetValue("platformVersion", out a)) platformVersion = a.ToString();
                if (caps.TryGetValue("appPackage", out a) || caps.TryGetValue("bundleId", out a) || caps.TryGetValue("app", out a))
                {
                    app = AppId(a.ToString());
                    apps.Add(app);
                    running = app;
                }
            }

            /// <summary>An app file's name without its extension, or the package id as given.</summary>
            static string AppId(string pathOrId)
            {
                return Regex.IsMatch(pathOrId, @"[/\\]|\.(apk|ipa|app|zip)$") ? Path.GetFileNameWithoutExtension(pathOrId.Replace('\\', '/')) : pathOrId;
            }

            static string Arg(Dictionary<string, object> p, string name)
            {
                object v;
                return p.TryGetValue(name, out v) && v != null ? v.ToString() : null;
            }

            bool Locked { get { return DateTime.Now < lockedUntil; } }

            /// <summary>What the device holds, for a look from outside.</summary>
            public Dictionary<string, object> State()
            {
                return new Dictionary<string, object>
                {
                    { "platformVersion", platformVersion }, { "apps", apps.OrderBy(x => x).ToList() }, { "running", running }, { "orientation", orientation },
                    { "context", currentContext }, { "ime", imeActive ? activeEngine : null }, { "keyboardShown", keyboardShown },
                    { "locked", Locked }, { "keys", keys }, { "backgrounded", backgrounded }
                };
            }

            public Tuple<int, string> Command(string method, string command, Dictionary<string, object> p)
            {
                switch (method + " " + command)
                {
                    case "GET orientation": return Ok(orientation);
                    case "POST orientation": orientation = Arg(p, "orientation").ToUpperInvariant(); return Ok(null);
                    case "GET location":
                        return Ok(new Dictionary<string, object> { { "latitude", latitude }, { "longitude", longitude }, { "altitude", altitude } });
                    case "POST location":
                        var l = (Dictionary<string, object>)p["location"];
                        latitude = Convert.ToDouble(l["latitude"]);
                        longitude = Convert.ToDouble(l["longitude"]);
                        altitude = Convert.ToDouble(l["altitude"]);
                        return Ok(null);
                    case "GET contexts": return Ok(contexts);
                    case "GET context": return Ok(currentContext);
                    case "POST context":
                        if (!contexts.Contains(Arg(p, "name"))) return Tuple.Create(404, Error("no such context", "No such context found: " + Arg(p, "name")));
                        currentContext = Arg(p, "name");
                        return Ok(null);
                    case "GET ime/available_engines": return Ok(engines);
                    case "GET ime/active_engine": return Ok(imeActive ? activeEngine : null);
                    case "GET ime/activated": return Ok(imeActive);
                    case "POST ime/activate":
                        if (!engines.Contains(Arg(p, "engine"))) return Tuple.Create(500, Error("unknown error", "IME engine not available: " + Arg(p, "engine")));
                        activeEngine = Arg(p, "engine");
                        imeActive = true;
                        return Ok(null);
                    case "POST ime/deactivate": imeActive = false; return Ok(null);
                    case "POST appium/device/install_app": apps.Add(AppId(Arg(p, "appPath"))); return Ok(null);
                    case "POST appium/device/remove_app":
                        bool removed = apps.Remove(Arg(p, "appId"));
                        if (running == Arg(p, "appId")) running = null;
                        return Ok(removed);
                    case "POST appium/device/app_installed": return Ok(apps.Contains(Arg(p, "bundleId")));
                    case "POST appium/app/launch":
                        if (app == null || !apps.Contains(app)) return Tuple.Create(500, Error("unknown error", "The app is not installed"));
                        running = app;
                        return Ok(null);
                    case "POST appium/app/close": running = null; return Ok(null);
                    case "POST appium/app/reset": running = apps.Contains(app ?? "") ? app : null; orientation = "PORTRAIT"; return Ok(null);
                    case "POST appium/app/background":
                        backgrounded++;
                        string back = running;
                        running = null;
                        object seconds;
                        if (p.TryGetValue("seconds", out seconds) && Convert.ToInt32(seconds) >= 0)
                        {
                            Thread.Sleep(Convert.ToInt32(seconds) * 1000);
                            running = back;
                        }
                        return Ok(null);
                    case "POST appium/app/strings":
                        return Ok(new Dictionary<string, object> { { "app_name", running ?? "" }, { "language", Arg(p, "language") ?? "en" } });
                    case "POST appium/device/hide_keyboard": keyboardShown = false; return Ok(null);
                    case "POST appium/device/lock":
                        object s;
                        int secs = p.TryGetValue("seconds", out s) ? Convert.ToInt32(s) : 0;
                        lockedUntil = secs > 0 ? DateTime.Now.AddSeconds(secs) : DateTime.MaxValue;
                        return Ok(null);
                    case "POST appium/device/unlock": lockedUntil = DateTime.MinValue; return Ok(null);
                    case "POST appium/device/is_locked": return Ok(Locked);
                    case "POST appium/device/press_keycode": keys.Add(Convert.ToInt32(p["keycode"])); return Ok(null);
                    case "POST touch/perform":
                        return Pointers(new[] { Items(p["actions"]) });
                    case "POST touch/multi/perform":
                        return Pointers(Items(p["actions"]).Select(Items).ToArray());
                }
                return null;
            }

            static object[] Items(object list)
            {
                return ((System.Collections.IEnumerable)list).Cast<object>().ToArray();
            }

            /// <summary>Each touch chain becomes one pointer's actions on the page.</summary>
            Tuple<int, string> Pointers(object[][] chains)
            {
                var sources = new List<object>();
                for (int i = 0; i < chains.Length; i++)
                {
                    var actions = new List<object>();
                    foreach (Dictionary<string, object> step in chains[i])
                    {
                        var o = step.ContainsKey("options") ? (Dictionary<string, object>)step["options"] : new Dictionary<string, object>();
                        string kind = (string)step["action"];
                        if (kind != "wait" && kind != "release") actions.Add(Move(o));
                        switch (kind)
                        {
                            case "press": actions.Add(Pointer("pointerDown")); break;
                            case "longPress": actions.Add(Pointer("pointerDown")); actions.Add(Pause(1000)); break;
                            case "release": actions.Add(Pointer("pointerUp")); break;
                            case "wait": actions.Add(Pause(o.ContainsKey("ms") ? Convert.ToInt32(o["ms"]) : 0)); break;
                            case "tap":
                                for (int c = 0; c < (o.ContainsKey("count") ? Convert.ToInt32(o["count"]) : 1); c++)
                                {
                                    actions.Add(Pointer("pointerDown"));
                                    actions.Add(Pointer("pointerUp"));
                                }
                                break;
                        }
                    }
                    sources.Add(new Dictionary<string, object>
                    {
                        { "type", "pointer" }, { "id", "finger" + (i + 1) },
                        { "parameters", new Dictionary<string, object> { { "pointerType", "mouse" } } }, { "actions", actions }
                    });
                }
                if (sources.Count == 0) return Ok(null);
                return Forward("POST", "/session/" + session + "/actions", Json.Serialize(new Dictionary<string, object> { { "actions", sources } }));
            }

            /// <summary>
            /// A move to x, y on the page, or to the offset x, y from an element's top left corner
            /// (its centre when no offset is given).
            /// </summary>
            Dictionary<string, object> Move(Dictionary<string, object> o)
            {
                double x = o.ContainsKey("x") ? Convert.ToDouble(o["x"]) : 0, y = o.ContainsKey("y") ? Convert.ToDouble(o["y"]) : 0;
                if (o.ContainsKey("element"))
                {
                    var rect = (Dictionary<string, object>)Json.Deserialize<Dictionary<string, object>>(Forward("GET", "/session/" + session + "/element/" + o["element"] + "/rect", null).Item2)["value"];
                    bool offset = o.ContainsKey("x") || o.ContainsKey("y");
                    x += Convert.ToDouble(rect["x"]) + (offset ? 0 : Convert.ToDouble(rect["width"]) / 2);
                    y += Convert.ToDouble(rect["y"]) + (offset ? 0 : Convert.ToDouble(rect["height"]) / 2);
                }
                return new Dictionary<string, object> { { "type", "pointerMove" }, { "duration", 0 }, { "x", (int)x }, { "y", (int)y }, { "origin", "viewport" } };
            }

            static Dictionary<string, object> Pointer(string type)
            {
                return new Dictionary<string, object> { { "type", type }, { "button", 0 } };
            }

            static Dictionary<string, object> Pause(int ms)
            {
                return new Dictionary<string, object> { { "type", "pause" }, { "duration", ms } };
            }
        }
    }
}
