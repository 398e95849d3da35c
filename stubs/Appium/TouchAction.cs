// Stand-in for the Appium .NET client 4.x touch actions (OpenQA.Selenium.Appium.MultiTouch): a
// chain of steps sent to the server as one touch/perform command.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using OpenQA.Selenium.Remote;

namespace OpenQA.Selenium.Appium.MultiTouch
{
    public class TouchAction
    {
        readonly AppiumDriver<IWebElement> driver;
        readonly List<Dictionary<string, object>> steps = new List<Dictionary<string, object>>();

        public TouchAction(AppiumDriver<IWebElement> driver)
        {
            this.driver = driver;
        }

        TouchAction Add(string action, IWebElement element = null, double? x = null, double? y = null, long? count = null, long? ms = null)
        {
            var options = new Dictionary<string, object>();
            if (element != null) options["element"] = typeof(RemoteWebElement).GetProperty("Id", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(element);
            if (x.HasValue) options["x"] = x.Value;
            if (y.HasValue) options["y"] = y.Value;
            if (count.HasValue) options["count"] = count.Value;
            if (ms.HasValue) options["ms"] = ms.Value;
            steps.Add(new Dictionary<string, object> { { "action", action }, { "options", options } });
            return this;
        }

        public TouchAction Press(double x, double y) { return Add("press", null, x, y); }
        public TouchAction Press(IWebElement element, double? x = null, double? y = null) { return Add("press", element, x, y); }
        public TouchAction LongPress(double x, double y) { return Add("longPress", null, x, y); }
        public TouchAction LongPress(IWebElement element, double? x = null, double? y = null) { return Add("longPress", element, x, y); }
        public TouchAction MoveTo(double x, double y) { return Add("moveTo", null, x, y); }
        public TouchAction MoveTo(IWebElement element, double? x = null, double? y = null) { return Add("moveTo", element, x, y); }
        public TouchAction Tap(double x, double y, long? count = null) { return Add("tap", null, x, y, count); }
        public TouchAction Tap(IWebElement element, double? x = null, double? y = null, long? count = null) { return Add("tap", element, x, y, count); }
        public TouchAction Wait(long? ms = null) { return Add("wait", null, null, null, null, ms); }
        public TouchAction Release() { return Add("release"); }

        public void Perform()
        {
            driver.PerformTouchAction(this);
        }

        public void Cancel()
        {
            steps.Clear();
        }

        internal List<Dictionary<string, object>> Steps()
        {
            return steps.ToList();
        }
    }

    public class MultiAction
    {
        internal readonly List<TouchAction> Actions = new List<TouchAction>();

        public MultiAction(AppiumDriver<IWebElement> driver)
        {
        }

        public MultiAction Add(TouchAction action)
        {
            Actions.Add(action);
            return this;
        }
    }
}
