' Example test: a library function, util, a nested test, the object repository and the report.
Dim msg, nested
msg = Greet("World")
util.PrintOut msg
If util.Eval("6 * 7") = "42" Then
    Logger.Pass "Eval", "6 * 7 is 42"
Else
    Logger.Fail "Eval", "6 * 7 is not 42", True
End If
nested = Test.Run("./examples/child.vbs")
util.PrintOut "child: " & nested
util.PrintOut "Run button: " & orep.GetObjects("RunButton")
util.PrintOut "found: " & uia.GetProperty("RunButton", "name")
Logger.Complete "Done", "Finished " & util.Environment("name")
