' Run by test.vbs with Test.Run: its own report goes to examples/reports/child.vbs/.
Logger.Pass "Child", "nested run"
