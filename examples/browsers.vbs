' Firefox, Internet Explorer and Edge, each through its driver launcher in stubs/WebDriverStandIn.
Dim drivers
drivers = util.GetCurrentDirectory() & "/stubs/WebDriverStandIn"
wd.InitializeFireFoxDriver drivers
wd.NavigateToUrl "file://" & util.GetCurrentDirectory() & "/examples/login.html"
util.PrintOut "Firefox: " & wd.GetTitle()
wd.Quit
wd.InitializeInternetExplorerDriver drivers
wd.NavigateToUrl "file://" & util.GetCurrentDirectory() & "/examples/login.html"
util.PrintOut "Internet Explorer: " & wd.GetTitle()
wd.Quit
wd.InitializeEdgeDriver drivers
wd.NavigateToUrl "file://" & util.GetCurrentDirectory() & "/examples/login.html"
util.PrintOut "Edge: " & wd.GetTitle()
wd.Quit
