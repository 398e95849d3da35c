' Mobile example: an Android session on the stand-in Appium server
' (start it first: mono stubs/WebDriverStandIn/bin/Debug/net48/WebDriverStandIn.exe --port=4723).
app.InitializeOptions
app.SetCapability "platformName", "Android"
app.SetCapability "deviceName", "emulator"
app.SetCapability "appPackage", "com.example.shop"
app.GetAndroidDriver "http://127.0.0.1:4723/"
app.NavigateToUrl "file://" & util.GetCurrentDirectory() & "/examples/login.html"
app.SendKeys "id::user", "Ann"
app.Tap_TouchAction "id::go", 5, 5, 1
app.Perform_TouchAction
If app.GetText("id::msg") = "Welcome Ann" Then
    Logger.Pass "Tap", "welcome shown"
Else
    Logger.Fail "Tap", "no welcome", True
End If
app.SetOrientation "landscape"
util.PrintOut "orientation: " & app.GetOrientation()
util.PrintOut "installed: " & app.IsAppInstalled("com.example.shop")
app.Quit
