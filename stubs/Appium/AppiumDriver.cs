// Stand-in for the Appium .NET client 4.x (OpenQA.Selenium.Appium): the driver surface the program
// calls, on Selenium 3.141's RemoteWebDriver. Every device command goes to the server as a
// WebDriver HTTP command and its answer is returned.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using OpenQA.Selenium.Appium.MultiTouch;
using OpenQA.Selenium.Remote;

namespace OpenQA.Selenium.Appium
{
    public class AppiumOptions : DriverOptions
    {
        readonly Dictionary<string, object> capabilities = new Dictionary<string, object>();

        public override void AddAdditionalCapability(string capabilityName, object capabilityValue)
        {
            capabilities[capabilityName] = capabilityValue;
        }

        public override ICapabilities ToCapabilities()
        {
            return new DesiredCapabilities(capabilities);
        }
    }

    public class AppiumDriver<W> : RemoteWebDriver where W : IWebElement
    {
        public AppiumDriver(Uri remoteAddress, DriverOptions options) : base(remoteAddress, options.ToCapabilities())
        {
        }

        /// <summary>Sends a device command, registering its route on first use.</summary>
        internal object Device(string method, string path, Dictionary<string, object> parameters = null)
        {
            string name = method + " " + path;
            CommandExecutor.CommandInfoRepository.TryAddCommand(name, new CommandInfo(method, "/session/{sessionId}/" + path));
            return Execute(name, parameters ?? new Dictionary<string, object>()).Value;
        }

        internal ReadOnlyCollection<IWebElement> FindAll(string mechanism, string value)
        {
            return FindElements(mechanism, value);
        }

        public ReadOnlyCollection<IWebElement> FindElementsByAccessibilityId(string selector)
        {
            return FindElements("accessibility id", selector);
        }

        public void InstallApp(string appPath)
        {
            Device("POST", "appium/device/install_app", new Dictionary<string, object> { { "appPath", appPath } });
        }

        public void RemoveApp(string appId)
        {
            Device("POST", "appium/device/remove_app", new Dictionary<string, object> { { "appId", appId } });
        }

        public bool IsAppInstalled(string bundleId)
        {
            return Convert.ToBoolean(Device("POST", "appium/device/app_installed", new Dictionary<string, object> { { "bundleId", bundleId } }));
        }

        public void LaunchApp()
        {
            Device("POST", "appium/app/launch");
        }

        public void CloseApp()
        {
            Device("POST", "appium/app/close");
        }

        public void ResetApp()
        {
            Device("POST", "appium/app/reset");
        }

        public void BackgroundApp()
        {
            Device("POST", "appium/app/background", new Dictionary<string, object>());
        }

        public void BackgroundApp(int seconds)
        {
            Device("POST", "appium/app/background", new Dictionary<string, object> { { "seconds", seconds } });
        }

        public Dictionary<string, object> GetAppStringDictionary(string language, string stringFile)
        {
            object v = Device("POST", "appium/app/strings", new Dictionary<string, object> { { "language", language }, { "stringFile", stringFile } });
            return v as Dictionary<string, object> ?? new Dictionary<string, object>();
        }

        public void HideKeyboard()
        {
            Device("POST", "appium/device/hide_keyboard");
        }

        public void Lock(int seconds)
        {
            Device("POST", "appium/device/lock", new Dictionary<string, object> { { "seconds", seconds } });
        }

        public void PressKeyCode(int keyCode)
        {
            Device("POST", "appium/device/press_keycode", new Dictionary<string, object> { { "keycode", keyCode } });
        }

        public void ActivateIMEEngine(string imeEngine)
        {
            Device("POST", "ime/activate", new Dictionary<string, object> { { "engine", imeEngine } });
        }

        public void DeactiveIMEEngine()
        {
            Device("POST", "ime/deactivate");
        }

        public string GetIMEActiveEngine()
        {
            return (string)Device("GET", "ime/active_engine");
        }

        public bool IsIMEActive()
        {
            return Convert.ToBoolean(Device("GET", "ime/activated"));
        }

        public ReadOnlyCollection<string> Contexts
        {
            get { return ((IEnumerable<object>)Device("GET", "contexts")).Select(c => c.ToString()).ToList().AsReadOnly(); }
        }

        public string Context
        {
            get { return (string)Device("GET", "context"); }
            set { Device("POST", "context", new Dictionary<string, object> { { "name", value } }); }
        }

        public ScreenOrientation Orientation
        {
            get { return "LANDSCAPE".Equals(Device("GET", "orientation")) ? ScreenOrientation.Landscape : ScreenOrientation.Portrait; }
            set { Device("POST", "orientation", new Dictionary<string, object> { { "orientation", value == ScreenOrientation.Landscape ? "LANDSCAPE" : "PORTRAIT" } }); }
        }

        /// <summary>The device location: a copy is read, and a location is set as a whole.</summary>
        public Location Location
        {
            get
            {
                var v = (Dictionary<string, object>)Device("GET", "location");
                return new Location { Latitude = Convert.ToDouble(v["latitude"]), Longitude = Convert.ToDouble(v["longitude"]), Altitude = Convert.ToDouble(v["altitude"]) };
            }
            set { Device("POST", "location", new Dictionary<string, object> { { "location", new Dictionary<string, object> { { "latitude", value.Latitude }, { "longitude", value.Longitude }, { "altitude", value.Altitude } } } }); }
        }

        public void PerformMultiAction(MultiAction multiAction)
        {
            Device("POST", "touch/multi/perform", new Dictionary<string, object> { { "actions", multiAction.Actions.Select(a => (object)a.Steps()).ToList() } });
        }

        internal void PerformTouchAction(TouchAction touchAction)
        {
            Device("POST", "touch/perform", new Dictionary<string, object> { { "actions", touchAction.Steps() } });
        }
    }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
    }

    public class MobileBy : By
    {
        readonly string mechanism, selector;

        MobileBy(string mechanism, string selector)
        {
            this.mechanism = mechanism;
            this.selector = selector;
            Description = mechanism + ": " + selector;
        }

        public static By IosNSPredicate(string selector)
        {
            return new MobileBy("-ios predicate string", selector);
        }

        public override ReadOnlyCollection<IWebElement> FindElements(ISearchContext context)
        {
            return ((AppiumDriver<IWebElement>)context).FindAll(mechanism, selector);
        }

        public override IWebElement FindElement(ISearchContext context)
        {
            IWebElement first = FindElements(context).FirstOrDefault();
            if (first == null) throw new NoSuchElementException("No element for " + Description);
            return first;
        }
    }
}

namespace OpenQA.Selenium.Appium.Android
{
    public class AndroidDriver<W> : AppiumDriver<W> where W : IWebElement
    {
        public AndroidDriver(Uri remoteAddress, DriverOptions options) : base(remoteAddress, options)
        {
        }
    }
}

namespace OpenQA.Selenium.Appium.iOS
{
    public class IOSDriver<W> : AppiumDriver<W> where W : IWebElement
    {
        public IOSDriver(Uri remoteAddress, DriverOptions options) : base(remoteAddress, options)
        {
        }
    }
}
