Function Greet(name)
    Greet = "Hello " & name
End Function
