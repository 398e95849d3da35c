' Web example: log in on a local page and check its table, in headless Chromium.
wd.AddArgument_ChromeOptions "--headless"
wd.AddArgument_ChromeOptions "--no-sandbox"
wd.InitializeChromeDriver "/usr/bin"
wd.NavigateToUrl "file://" & util.GetCurrentDirectory() & "/examples/login.html"
wd.SendKeys "id::user", "Ann"
wd.Click "id::go"
If wd.GetText("id::msg") = "Welcome Ann" Then
    Logger.Pass "Login", "welcome shown"
Else
    Logger.Fail "Login", "no welcome", True
End If
If wd.GetTableCellText("id::people", 2, 1) = "42" Then
    Logger.Pass "Table", "Bob is 42"
Else
    Logger.Fail "Table", "Bob's age is wrong"
End If
wd.Quit
