' Desktop example: drives the IDE's own window through uia.
Dim ide
ide = "Window,name::ExtremeTest>==>"
uia.Click ide & "Button,name::New"
uia.SetValue ide & "Edit,automationid::editor", "typed by uia"
If uia.GetProperty(ide & "Edit,automationid::editor", "name") = "editor" Then
    Logger.Pass "New tab", "an editor was opened and typed into"
Else
    Logger.Fail "New tab", "no editor", True
End If
uia.Highlight ide & "Button,name::Run"
