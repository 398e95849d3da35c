// Stand-in for Microsoft.ClearScript: the Windows script engines are not served for Mono, and the
// served core's ScriptEngine cannot be derived from outside it. This is the surface the program
// calls, with a small VBScript interpreter behind it (Dim, Set, assignment, calls with and without
// parentheses and Call, Sub/Function, If/ElseIf/Else, literals, & + - * / comparisons And Or Not,
// ' comments). Host objects are called by reflection, names without regard to case.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Microsoft.ClearScript
{
    public class HostFunctions
    {
    }

    public class ScriptInterruptedException : Exception
    {
        public ScriptInterruptedException() : base("Script execution interrupted by host") { }
    }

    public class ScriptEngineException : Exception
    {
        public ScriptEngineException(string message) : base(message) { }
    }

    public abstract class ScriptEngine : IDisposable
    {
        readonly Dictionary<string, object> globals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Proc> procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);
        readonly Stack<Dictionary<string, object>> frames = new Stack<Dictionary<string, object>>();
        volatile bool interrupted;
        Stmt current;
        string documentName = "Script Document";

        public Type AccessContext { get; set; }

        public void AddHostObject(string itemName, object target)
        {
            globals[itemName] = target;
        }

        public void Execute(string code)
        {
            RunTop(() =>
            {
                List<Stmt> block = new Parser(code).ParseBlock();
                foreach (Proc p in block.OfType<Proc>()) procs[p.Name] = p;
                Exec(block);
            });
        }

        public object Evaluate(string code)
        {
            object result = null;
            RunTop(() => result = Eval(new Parser(code).ParseExpressionOnly()));
            return result;
        }

        /// <summary>"name = value" assigns; anything else is evaluated and returned as text.</summary>
        public string ExecuteCommand(string command)
        {
            List<Stmt> block = null;
            try { block = new Parser(command).ParseBlock(); }
            catch (ScriptEngineException) { }
            if (block == null || block.Count != 1 || !(block[0] is AssignStmt)) return Str(Evaluate(command));
            RunTop(() => Exec(block));
            return "";
        }

        public void Interrupt()
        {
            interrupted = true;
        }

        public string GetStackTrace()
        {
            Stmt s = current;
            if (s == null) return "";
            return "    at global code [" + documentName + "]:" + s.Line + ":" + s.Col + " -> " + s.Text;
        }

        public void Dispose()
        {
            globals.Clear();
            procs.Clear();
        }

        void RunTop(Action a)
        {
            Stmt saved = current;
            try { a(); }
            finally { current = saved; }
        }

        // ---- execution ----

        class ExitException : Exception { }

        void Exec(List<Stmt> block)
        {
            foreach (Stmt s in block)
            {
                if (interrupted)
                {
                    interrupted = false;
                    throw new ScriptInterruptedException();
                }
                current = s;
                s.Run(this);
            }
        }

        Dictionary<string, object> Scope(string name)
        {
            if (frames.Count > 0 && frames.Peek().ContainsKey(name)) return frames.Peek();
            if (globals.ContainsKey(name) || frames.Count == 0) return globals;
            return frames.Peek();
        }

        object Eval(Expr e)
        {
            return e.Eval(this);
        }

        object CallProc(Proc p, List<Expr> args)
        {
            var frame = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < p.Params.Count; i++)
                frame[p.Params[i]] = i < args.Count ? Eval(args[i]) : null;
            if (p.IsFunction) frame[p.Name] = null;
            frames.Push(frame);
            try { Exec(p.Body); }
            catch (ExitException) { }
            finally { frames.Pop(); }
            return p.IsFunction ? frame[p.Name] : null;
        }

        object Lookup(string name, List<Expr> args, bool called)
        {
            Proc p;
            if (procs.TryGetValue(name, out p) && !(p.IsFunction && frames.Count > 0 && frames.Peek().ContainsKey(name) && !called))
                return CallProc(p, args ?? new List<Expr>());
            Dictionary<string, object> scope = Scope(name);
            object v;
            scope.TryGetValue(name, out v);
            if (args != null && args.Count > 0)
                throw new ScriptEngineException("Type mismatch: '" + name + "'");
            return v;
        }

        static object Invoke(object target, string name, object[] args)
        {
            if (target == null) throw new ScriptEngineException("Object required: '" + name + "'");
            Type t = target.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            if (args.Length == 0)
            {
                PropertyInfo pi = t.GetProperties(flags).FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) && x.GetIndexParameters().Length == 0);
                if (pi != null) return pi.GetValue(target, null);
                FieldInfo fi = t.GetField(name, flags);
                if (fi != null) return fi.GetValue(target);
            }
            MethodInfo best = null;
            object[] bestArgs = null;
            int bestScore = -1;
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (!string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                object[] conv = new object[ps.Length];
                int score = 0;
                for (int i = 0; i < ps.Length && score >= 0; i++)
                {
                    int s = Convert(args[i], ps[i].ParameterType, out conv[i]);
                    score = s < 0 ? -1 : score + s;
                }
                if (score > bestScore) { best = m; bestArgs = conv; bestScore = score; }
            }
            if (best == null)
                throw new ScriptEngineException("Object doesn't support this property or method: '" + name + "'");
            try { return best.Invoke(target, bestArgs); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>Scores how well a script value fits a parameter type: -1 no fit, 3 exact.</summary>
        static int Convert(object v, Type type, out object result)
        {
            result = v;
            if (v == null) return type.IsValueType ? -1 : 2;
            if (type == v.GetType()) return 3;
            if (type == typeof(object) || type.IsInstanceOfType(v)) return 2;
            try
            {
                if (type == typeof(string)) { result = Str(v); return 1; }
                if (type == typeof(bool)) { result = ToBool(v); return 1; }
                if (type.IsPrimitive || type == typeof(decimal))
                {
                    if (v is bool) return -1;
                    double d = ToNum(v);
                    result = System.Convert.ChangeType(type == typeof(double) || type == typeof(float) ? d : Math.Round(d), type, CultureInfo.InvariantCulture);
                    return v is string ? 1 : 2;
                }
            }
            catch (Exception) { }
            return -1;
        }

        // ---- values ----

        internal static string Str(object v)
        {
            if (v == null) return "";
            if (v is bool) return (bool)v ? "True" : "False";
            if (v is double) return ((double)v).ToString(CultureInfo.InvariantCulture);
            return System.Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static bool IsNum(object v)
        {
            return v is int || v is double || v is long || v is short || v is float || v is decimal || v is byte;
        }

        static double ToNum(object v)
        {
            if (v == null) return 0;
            if (v is bool) return (bool)v ? -1 : 0;
            if (v is string)
            {
                double d;
                if (double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                throw new ScriptEngineException("Type mismatch: '" + v + "'");
            }
            return System.Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        static bool ToBool(object v)
        {
            if (v is bool) return (bool)v;
            if (v is string && bool.TryParse((string)v, out bool b)) return b;
            return ToNum(v) != 0;
        }

        static object Num(double d)
        {
            if (d == Math.Floor(d) && d >= int.MinValue && d <= int.MaxValue) return (int)d;
            return d;
        }

        static object Binary(string op, object a, object b)
        {
            switch (op)
            {
                case "&": return Str(a) + Str(b);
                case "+":
                    if ((a is string || a == null) && (b is string || b == null) && !(a == null && b == null)) return Str(a) + Str(b);
                    return Num(ToNum(a) + ToNum(b));
                case "-": return Num(ToNum(a) - ToNum(b));
                case "*": return Num(ToNum(a) * ToNum(b));
                case "/": return ToNum(b) == 0 ? throw new ScriptEngineException("Division by zero") : Num(ToNum(a) / ToNum(b));
                case "and": return ToBool(a) && ToBool(b);
                case "or": return ToBool(a) || ToBool(b);
            }
            int c;
            double da, db;
            if ((IsNum(a) || IsNum(b) || a is bool || b is bool) && TryNum(a, out da) && TryNum(b, out db)) c = da.CompareTo(db);
            else c = string.CompareOrdinal(Str(a), Str(b));
            switch (op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                default: return c >= 0;
            }
        }

        static bool TryNum(object v, out double d)
        {
            try { d = ToNum(v); return true; }
            catch (ScriptEngineException) { d = 0; return false; }
        }

        // ---- syntax tree ----

        abstract class Expr
        {
            public abstract object Eval(ScriptEngine e);
        }

        class Const : Expr
        {
            public object Value;
            public override object Eval(ScriptEngine e) { return Value; }
        }

        class Name : Expr
        {
            public string Id;
            public List<Expr> Args;
            public override object Eval(ScriptEngine e) { return e.Lookup(Id, Args, Args != null); }
        }

        class Member : Expr
        {
            public Expr Target;
            public string Id;
            public List<Expr> Args;
            public override object Eval(ScriptEngine e)
            {
                object t = Target.Eval(e);
                object[] a = (Args ?? new List<Expr>()).Select(x => x.Eval(e)).ToArray();
                return Invoke(t, Id, a);
            }
        }

        class Unary : Expr
        {
            public string Op;
            public Expr Operand;
            public override object Eval(ScriptEngine e)
            {
                object v = Operand.Eval(e);
                return Op == "not" ? (object)!ToBool(v) : Num(-ToNum(v));
            }
        }

        class Bin : Expr
        {
            public string Op;
            public Expr Left, Right;
            public override object Eval(ScriptEngine e) { return Binary(Op, Left.Eval(e), Right.Eval(e)); }
        }

        abstract class Stmt
        {
            public int Line, Col;
            public string Text;
            public abstract void Run(ScriptEngine e);
        }

        class ExprStmt : Stmt
        {
            public Expr Call;
            public override void Run(ScriptEngine e) { Call.Eval(e); }
        }

        class AssignStmt : Stmt
        {
            public Expr Target;
            public Expr Value;
            public override void Run(ScriptEngine e)
            {
                object v = Value.Eval(e);
                Member m = Target as Member;
                if (m == null)
                {
                    string id = ((Name)Target).Id;
                    e.Scope(id)[id] = v;
                    return;
                }
                object t = m.Target.Eval(e);
                if (t == null) throw new ScriptEngineException("Object required: '" + m.Id + "'");
                PropertyInfo pi = t.GetType().GetProperty(m.Id, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (pi != null) { object c; Convert(v, pi.PropertyType, out c); pi.SetValue(t, c, null); return; }
                FieldInfo fi = t.GetType().GetField(m.Id, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (fi == null) throw new ScriptEngineException("Object doesn't support this property or method: '" + m.Id + "'");
                object cf; Convert(v, fi.FieldType, out cf); fi.SetValue(t, cf);
            }
        }

        class DimStmt : Stmt
        {
            public List<string> Names;
            public override void Run(ScriptEngine e)
            {
                var scope = e.frames.Count > 0 ? e.frames.Peek() : e.globals;
                foreach (string n in Names)
                    if (!scope.ContainsKey(n)) scope[n] = null;
            }
        }

        class IfStmt : Stmt
        {
            public List<Expr> Conds = new List<Expr>();
            public List<List<Stmt>> Blocks = new List<List<Stmt>>();
            public List<Stmt> Else;
            public override void Run(ScriptEngine e)
            {
                for (int i = 0; i < Conds.Count; i++)
                    if (ToBool(Conds[i].Eval(e))) { e.Exec(Blocks[i]); return; }
                if (Else != null) e.Exec(Else);
            }
        }

        class Proc : Stmt
        {
            public string Name;
            public bool IsFunction;
            public List<string> Params = new List<string>();
            public List<Stmt> Body;
            public override void Run(ScriptEngine e) { e.procs[Name] = this; }
        }

        class ExitStmt : Stmt
        {
            public override void Run(ScriptEngine e) { throw new ExitException(); }
        }

        class NopStmt : Stmt
        {
            public override void Run(ScriptEngine e) { }
        }

        // ---- parser ----

        class Tok
        {
            public char Kind; // n number, s string, i identifier, o operator, e end of statement
            public string Text;
            public object Value;
            public int Line, Col;
        }

        class Parser
        {
            readonly List<Tok> toks = new List<Tok>();
            readonly string[] lines;
            int pos;

            public Parser(string code)
            {
                lines = code.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
                Lex();
            }

            void Lex()
            {
                for (int ln = 0; ln < lines.Length; ln++)
                {
                    string s = lines[ln];
                    int i = 0;
                    while (i < s.Length)
                    {
                        char c = s[i];
                        if (char.IsWhiteSpace(c)) { i++; continue; }
                        var t = new Tok { Line = ln + 1, Col = i };
                        if (c == '\'') break;
                        if (c == ':') { t.Kind = 'e'; i++; }
                        else if (c == '"')
                        {
                            var sb = new System.Text.StringBuilder();
                            i++;
                            while (true)
                            {
                                if (i >= s.Length) throw Error(t, "Unterminated string constant");
                                if (s[i] == '"') { if (i + 1 < s.Length && s[i + 1] == '"') { sb.Append('"'); i += 2; continue; } i++; break; }
                                sb.Append(s[i++]);
                            }
                            t.Kind = 's'; t.Value = sb.ToString();
                        }
                        else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                        {
                            int st = i;
                            while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                            t.Kind = 'n'; t.Value = Num(double.Parse(s.Substring(st, i - st), CultureInfo.InvariantCulture));
                        }
                        else if (char.IsLetter(c) || c == '_')
                        {
                            int st = i;
                            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                            t.Kind = 'i'; t.Text = s.Substring(st, i - st);
                            if (t.Text == "_" && s.Substring(i).Trim().Length == 0) break; // line continuation
                            if (t.Text.Equals("rem", StringComparison.OrdinalIgnoreCase)) break;
                        }
                        else
                        {
                            string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                            t.Kind = 'o';
                            t.Text = two == "<>" || two == "<=" || two == ">=" ? two : c.ToString();
                            i += t.Text.Length;
                        }
                        if (t.Text == null && t.Kind == 'e') t.Text = ":";
                        toks.Add(t);
                    }
                    bool cont = toks.Count > 0 && toks[toks.Count - 1].Line == ln + 1 && s.TrimEnd().EndsWith(" _");
                    if (!cont) toks.Add(new Tok { Kind = 'e', Text = "\n", Line = ln + 1, Col = s.Length });
                }
                toks.Add(new Tok { Kind = 'e', Text = "", Line = lines.Length, Col = 0 });
            }

            Exception Error(Tok t, string msg)
            {
                return new ScriptEngineException(msg + " (line " + t.Line + ")");
            }

            Tok Peek { get { return toks[Math.Min(pos, toks.Count - 1)]; } }
            bool AtEnd { get { return pos >= toks.Count - 1; } }

            bool IsWord(string w) { return Peek.Kind == 'i' && Peek.Text.Equals(w, StringComparison.OrdinalIgnoreCase); }
            bool IsOp(string o) { return Peek.Kind == 'o' && Peek.Text == o; }

            bool Accept(string w)
            {
                if (IsWord(w) || IsOp(w)) { pos++; return true; }
                return false;
            }

            void Expect(string w)
            {
                if (!Accept(w)) throw Error(Peek, "Expected '" + w + "'");
            }

            string Ident()
            {
                if (Peek.Kind != 'i') throw Error(Peek, "Expected identifier");
                return toks[pos++].Text;
            }

            void EndStmt()
            {
                if (Peek.Kind != 'e') throw Error(Peek, "Expected end of statement");
                pos++;
            }

            public Expr ParseExpressionOnly()
            {
                while (Peek.Kind == 'e' && !AtEnd) pos++;
                Expr e = ParseExpr();
                while (Peek.Kind == 'e' && !AtEnd) pos++;
                if (!AtEnd) throw Error(Peek, "Expected end of statement");
                return e;
            }

            public List<Stmt> ParseBlock(params string[] ends)
            {
                var list = new List<Stmt>();
                while (true)
                {
                    while (Peek.Kind == 'e' && !AtEnd) pos++;
                    if (AtEnd)
                    {
                        if (ends.Length > 0) throw Error(Peek, "Expected '" + ends[0] + "'");
                        return list;
                    }
                    foreach (string end in ends)
                    {
                        string[] words = end.Split(' ');
                        if (IsWord(words[0]) && (words.Length == 1 || (toks[pos + 1].Kind == 'i' && toks[pos + 1].Text.Equals(words[1], StringComparison.OrdinalIgnoreCase))))
                            return list;
                    }
                    list.Add(ParseStmt());
                }
            }

            Stmt ParseStmt()
            {
                Tok first = Peek;
                Stmt s = ParseStmtBody();
                s.Line = first.Line;
                s.Col = first.Col;
                s.Text = lines[first.Line - 1].Trim();
                return s;
            }

            Stmt ParseStmtBody()
            {
                if (Accept("dim") || Accept("private") || Accept("public"))
                {
                    var d = new DimStmt { Names = new List<string> { Ident() } };
                    while (Accept(",")) d.Names.Add(Ident());
                    EndStmt();
                    return d;
                }
                if (Accept("option")) { while (Peek.Kind != 'e') pos++; EndStmt(); return new NopStmt(); }
                if (Accept("exit")) { Ident(); EndStmt(); return new ExitStmt(); }
                if (IsWord("sub") || IsWord("function"))
                {
                    bool fn = IsWord("function");
                    pos++;
                    var p = new Proc { Name = Ident(), IsFunction = fn };
                    if (Accept("("))
                    {
                        while (!IsOp(")"))
                        {
                            if (IsWord("byval") || IsWord("byref")) pos++;
                            p.Params.Add(Ident());
                            if (!Accept(",")) break;
                        }
                        Expect(")");
                    }
                    EndStmt();
                    p.Body = ParseBlock(fn ? "end function" : "end sub");
                    pos += 2;
                    EndStmt();
                    return p;
                }
                if (Accept("if")) return ParseIf();
                if (Accept("call")) { var c = new ExprStmt { Call = ParsePostfix() }; EndStmt(); return c; }
                Accept("set");
                Expr target = ParseTarget();
                if (Accept("="))
                {
                    var a = new AssignStmt { Target = target, Value = ParseExpr() };
                    EndStmt();
                    return a;
                }
                // A call statement: arguments follow without parentheses, or the whole list is
                // in one pair of parentheses.
                List<Expr> args = new List<Expr>();
                if (Peek.Kind != 'e')
                {
                    if (IsOp("(") && MatchingParenEndsStatement())
                    {
                        pos++;
                        args = ParseArgs();
                    }
                    else
                    {
                        args.Add(ParseExpr());
                        while (Accept(",")) args.Add(ParseExpr());
                    }
                }
                EndStmt();
                if (target is Name) ((Name)target).Args = args;
                else if (((Member)target).Args == null) ((Member)target).Args = args;
                else if (args.Count > 0) throw Error(Peek, "Expected end of statement");
                return new ExprStmt { Call = target };
            }

            bool MatchingParenEndsStatement()
            {
                int d = 0;
                for (int i = pos; i < toks.Count; i++)
                {
                    if (toks[i].Kind == 'e') return false;
                    if (toks[i].Kind == 'o' && toks[i].Text == "(") d++;
                    if (toks[i].Kind == 'o' && toks[i].Text == ")" && --d == 0) return toks[i + 1].Kind == 'e';
                }
                return false;
            }

            // name or name.member.member (the last member without its argument list)
            Expr ParseTarget()
            {
                Expr e = new Name { Id = Ident() };
                while (Accept("."))
                {
                    string id = Ident();
                    if (IsOp("(") && !MatchingParenEndsStatement())
                    {
                        pos++;
                        e = new Member { Target = e, Id = id, Args = ParseArgs() };
                    }
                    else e = new Member { Target = e, Id = id };
                }
                return e;
            }

            Stmt ParseIf()
            {
                var s = new IfStmt();
                s.Conds.Add(ParseExpr());
                Expect("then");
                if (Peek.Kind != 'e')
                {
                    // single-line If
                    s.Blocks.Add(new List<Stmt> { ParseInline() });
                    if (Accept("else")) s.Else = new List<Stmt> { ParseInline() };
                    EndStmt();
                    return s;
                }
                s.Blocks.Add(ParseBlock("elseif", "else", "end if"));
                while (true)
                {
                    if (Accept("elseif"))
                    {
                        s.Conds.Add(ParseExpr());
                        Expect("then");
                        s.Blocks.Add(ParseBlock("elseif", "else", "end if"));
                    }
                    else if (Accept("else")) s.Else = ParseBlock("end if");
                    else { pos += 2; EndStmt(); return s; }
                }
            }

            Stmt ParseInline()
            {
                int start = pos;
                int end = start;
                while (toks[end].Kind != 'e' && !(toks[end].Kind == 'i' && toks[end].Text.Equals("else", StringComparison.OrdinalIgnoreCase))) end++;
                Tok saved = toks[end];
                toks[end] = new Tok { Kind = 'e', Text = "", Line = saved.Line, Col = saved.Col };
                Stmt st = ParseStmt();
                toks[end] = saved;
                pos = end;
                return st;
            }

            List<Expr> ParseArgs()
            {
                var args = new List<Expr>();
                if (Accept(")")) return args;
                do args.Add(ParseExpr()); while (Accept(","));
                Expect(")");
                return args;
            }

            Expr ParseExpr()
            {
                Expr e = ParseAnd();
                while (Accept("or")) e = new Bin { Op = "or", Left = e, Right = ParseAnd() };
                return e;
            }

            Expr ParseAnd()
            {
                Expr e = ParseNot();
                while (Accept("and")) e = new Bin { Op = "and", Left = e, Right = ParseNot() };
                return e;
            }

            Expr ParseNot()
            {
                if (Accept("not")) return new Unary { Op = "not", Operand = ParseNot() };
                return ParseCompare();
            }

            Expr ParseCompare()
            {
                Expr e = ParseConcat();
                while (Peek.Kind == 'o' && (Peek.Text == "=" || Peek.Text == "<>" || Peek.Text == "<" || Peek.Text == ">" || Peek.Text == "<=" || Peek.Text == ">="))
                {
                    string op = toks[pos++].Text;
                    e = new Bin { Op = op, Left = e, Right = ParseConcat() };
                }
                return e;
            }

            Expr ParseConcat()
            {
                Expr e = ParseAdd();
                while (Accept("&")) e = new Bin { Op = "&", Left = e, Right = ParseAdd() };
                return e;
            }

            Expr ParseAdd()
            {
                Expr e = ParseMul();
                while (IsOp("+") || IsOp("-"))
                {
                    string op = toks[pos++].Text;
                    e = new Bin { Op = op, Left = e, Right = ParseMul() };
                }
                return e;
            }

            Expr ParseMul()
            {
                Expr e = ParseUnary();
                while (IsOp("*") || IsOp("/"))
                {
                    string op = toks[pos++].Text;
                    e = new Bin { Op = op, Left = e, Right = ParseUnary() };
                }
                return e;
            }

            Expr ParseUnary()
            {
                if (Accept("-")) return new Unary { Op = "-", Operand = ParseUnary() };
                if (Accept("+")) return ParseUnary();
                return ParsePostfix();
            }

            Expr ParsePostfix()
            {
                Tok t = Peek;
                Expr e;
                if (t.Kind == 'n' || t.Kind == 's') { pos++; e = new Const { Value = t.Value }; }
                else if (Accept("(")) { e = ParseExpr(); Expect(")"); }
                else if (Accept("true")) e = new Const { Value = true };
                else if (Accept("false")) e = new Const { Value = false };
                else if (Accept("nothing") || Accept("empty") || Accept("null")) e = new Const { Value = null };
                else
                {
                    var n = new Name { Id = Ident() };
                    if (Accept("(")) n.Args = ParseArgs();
                    e = n;
                }
                while (Accept("."))
                {
                    var m = new Member { Target = e, Id = Ident() };
                    if (Accept("(")) m.Args = ParseArgs();
                    e = m;
                }
                return e;
            }
        }
    }
}
