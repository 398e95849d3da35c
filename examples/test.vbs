' Example test: a library function, util and the report.
Dim msg
msg = Greet("World")
util.PrintOut msg
If util.Eval("6 * 7") = "42" Then
    Logger.Pass "Eval", "6 * 7 is 42"
Else
    Logger.Fail "Eval", "6 * 7 is not 42", True
End If
Logger.Complete "Done", "Finished " & util.Environment("name")
