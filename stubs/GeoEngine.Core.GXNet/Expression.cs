// Stand-in for the SDK's expression engine (CPGEXP, CIEXP, CVOX.Math and the MathExpressionBuilder GX):
// one small parser and per-element evaluator for the statement language those engines accept
// (assignments, if/else blocks, C-style operators and DUMMY handling). It is not the SDK's code.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// A parsed list of statements (<c>NAME = expr;</c> and <c>if (cond) { ... } else { ... }</c>) that is
    /// evaluated once per element over named arrays of doubles, following the SDK's dummy rules.
    /// </summary>
    internal sealed class Expression
    {
        /// <summary>The dummy value; any value at or below -9.9e31 counts as dummy.</summary>
        internal const double Dummy = -1.0e32;

        private static readonly Regex TokenPattern = new Regex(
            @"\s*(?:(?<n>(?:[0-9]+\.?[0-9]*|\.[0-9]+)(?:[eE][+-]?[0-9]+)?)|(?<i>[^\W\d]\w*)(?:\.(?<d>[^\W\d]\w*))?" +
            @"|(?<o>==|!=|<=|>=|&&|\|\||[-+*/<>!?:(){};=])|(?<x>\S))", RegexOptions.CultureInvariant);

        private static readonly string[][] Levels =
        {
            new[] { "||" }, new[] { "&&" }, new[] { "==", "!=" }, new[] { "<", ">", "<=", ">=" }, new[] { "+", "-" }, new[] { "*", "/" }
        };

        private readonly List<string> symbols = new List<string>();
        private readonly List<string> targets = new List<string>();
        private readonly List<string> inputs = new List<string>();
        private readonly List<Node> statements;
        private readonly List<Token> tokens = new List<Token>();
        private HashSet<string> assigned = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private int pos;

        private Expression(string text)
        {
            foreach (Match m in TokenPattern.Matches(text))
            {
                var t = new Token { Kind = m.Groups["n"].Success ? 'n' : m.Groups["i"].Success ? 'i' : m.Groups["o"].Success ? 'o' : 'x' };
                Group g = m.Groups[t.Kind.ToString()];
                if (t.Kind == 'x')
                {
                    throw Error("unexpected character '" + g.Value + "'", g.Index);
                }
                t.Text = g.Value;
                t.Pos = g.Index;
                t.Member = m.Groups["d"].Success ? m.Groups["d"].Value : null;
                t.Number = t.Kind == 'n' ? double.Parse(t.Text, NumberStyles.Float, CultureInfo.InvariantCulture) : 0;
                tokens.Add(t);
            }
            tokens.Add(new Token { Kind = 'e', Pos = text.Length });
            statements = ParseBlock(false);
            if (tokens[pos].Kind != 'e')
            {
                throw Error("unexpected " + Describe(tokens[pos]), tokens[pos].Pos);
            }
        }

        /// <summary>Parses one or more statements; throws CERROR(message) on a syntax error.</summary>
        /// <param name="text">The statements; empty text or only whitespace/semicolons gives no statements.</param>
        /// <returns>The parsed expression.</returns>
        public static Expression Parse(string text)
        {
            return new Expression(text ?? string.Empty);
        }

        /// <summary>Names assigned by the statements (left-hand sides), in order of first appearance.</summary>
        public IList<string> Targets
        {
            get { return targets.AsReadOnly(); }
        }

        /// <summary>Names read by the statements that are not assigned before they are read, nor DUMMY.</summary>
        public IList<string> Inputs
        {
            get { return inputs.AsReadOnly(); }
        }

        /// <summary>
        /// Runs the statements once per element index 0..count-1. Names are looked up in <paramref name="values"/>
        /// case-insensitively. A name that is read but missing throws CERROR("Unknown symbol: X"); an assigned name
        /// that is missing gets a new array, filled with dummies, added to <paramref name="values"/> under that name.
        /// </summary>
        /// <param name="values">Arrays of length <paramref name="count"/>, by name.</param>
        /// <param name="count">The number of elements to evaluate.</param>
        public void Run(IDictionary<string, double[]> values, int count)
        {
            var arrays = new double[symbols.Count][];
            for (int s = 0; s < symbols.Count; s++)
            {
                double[] found;
                arrays[s] = values.TryGetValue(symbols[s], out found) ? found
                    : values.FirstOrDefault(p => string.Equals(p.Key, symbols[s], StringComparison.OrdinalIgnoreCase)).Value;
                if (arrays[s] == null ? Contains(inputs, symbols[s]) : arrays[s].Length < count)
                {
                    throw new CERROR((arrays[s] == null ? "Unknown symbol: " : "Too few values for symbol: ") + symbols[s]);
                }
            }
            for (int s = 0; s < symbols.Count; s++)
            {
                if (arrays[s] == null)
                {
                    values[symbols[s]] = arrays[s] = Enumerable.Repeat(Dummy, count).ToArray();
                }
            }
            for (int i = 0; i < count; i++)
            {
                Exec(statements, arrays, i);
            }
        }

        private static bool IsDummy(double v)
        {
            return v <= -9.9e31;
        }

        private static bool Contains(List<string> names, string name)
        {
            return names.Exists(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        private static void Exec(List<Node> list, double[][] v, int i)
        {
            foreach (Node s in list)
            {
                if (s.Op == 's')
                {
                    v[s.Slot][i] = Eval(s.A, v, i);
                }
                else
                {
                    double c = Eval(s.A, v, i);
                    Exec(!IsDummy(c) && c != 0 ? s.Then : s.Else, v, i);
                }
            }
        }

        private static double Eval(Node n, double[][] v, int i)
        {
            double a, b;
            switch (n.Op)
            {
                case 'n': return n.Value;
                case 'v': return v[n.Slot][i];
                case '?':
                    a = Eval(n.A, v, i);
                    return IsDummy(a) ? Dummy : Eval(a != 0 ? n.B : n.C, v, i);
                case '&':
                case '|':
                    a = Eval(n.A, v, i);
                    if (!IsDummy(a) && (a != 0) == (n.Op == '|'))
                    {
                        return n.Op == '|' ? 1 : 0;
                    }
                    b = Eval(n.B, v, i);
                    return IsDummy(a) || IsDummy(b) ? Dummy : (b != 0 ? 1 : 0);
            }
            a = Eval(n.A, v, i);
            if (n.B == null)
            {
                return IsDummy(a) ? Dummy : (n.Op == '-' ? -a : (a == 0 ? 1 : 0));
            }
            b = Eval(n.B, v, i);
            if (n.Op == '=' || n.Op == '#')
            {
                return (a == b || (IsDummy(a) && IsDummy(b))) == (n.Op == '=') ? 1 : 0;
            }
            if (IsDummy(a) || IsDummy(b))
            {
                return Dummy;
            }
            switch (n.Op)
            {
                case '+': return a + b;
                case '-': return a - b;
                case '*': return a * b;
                case '/': return b == 0 ? Dummy : a / b;
                case '<': return a < b ? 1 : 0;
                case '>': return a > b ? 1 : 0;
                case 'l': return a <= b ? 1 : 0;
                default: return a >= b ? 1 : 0;
            }
        }

        private List<Node> ParseBlock(bool braced)
        {
            var list = new List<Node>();
            while (true)
            {
                while (Accept(";"))
                {
                }
                if (AtBlockEnd(braced))
                {
                    return list;
                }
                if (IsWord(tokens[pos], "if") && tokens[pos + 1].Text == "(")
                {
                    list.Add(ParseIf());
                    continue;
                }
                Token t = tokens[pos++];
                if (t.Kind != 'i' || IsWord(t.Text, "DUMMY") || (t.Member != null && !IsWord(t.Member, "Data")))
                {
                    throw Error("expected a name to assign but found " + Describe(t), t.Pos);
                }
                Expect("=");
                list.Add(new Node { Op = 's', A = ParseTernary(), Slot = SlotOf(t.Text) });
                if (!Contains(targets, t.Text))
                {
                    targets.Add(t.Text);
                }
                assigned.Add(t.Text);
                if (!Accept(";") && !AtBlockEnd(braced))
                {
                    throw Error("expected ';' but found " + Describe(tokens[pos]), tokens[pos].Pos);
                }
            }
        }

        private Node ParseIf()
        {
            pos++;
            Expect("(");
            var s = new Node { Op = 'i', A = ParseTernary() };
            Expect(")");
            var before = new HashSet<string>(assigned, StringComparer.OrdinalIgnoreCase);
            s.Then = ParseBraced();
            HashSet<string> afterThen = assigned;
            assigned = before;
            s.Else = new List<Node>();
            if (IsWord(tokens[pos], "else"))
            {
                pos++;
                s.Else = ParseBraced();
            }
            assigned.IntersectWith(afterThen);
            return s;
        }

        private List<Node> ParseBraced()
        {
            Expect("{");
            List<Node> list = ParseBlock(true);
            Expect("}");
            return list;
        }

        private Node ParseTernary()
        {
            Node cond = ParseBinary(0);
            if (!Accept("?"))
            {
                return cond;
            }
            Node a = ParseTernary();
            Expect(":");
            return new Node { Op = '?', A = cond, B = a, C = ParseTernary() };
        }

        private Node ParseBinary(int level)
        {
            if (level == Levels.Length)
            {
                return ParseUnary();
            }
            Node left = ParseBinary(level + 1);
            while (tokens[pos].Kind == 'o' && Array.IndexOf(Levels[level], tokens[pos].Text) >= 0)
            {
                string op = tokens[pos++].Text;
                char code = op == "&&" ? '&' : op == "||" ? '|' : op == "==" ? '='
                    : op == "!=" ? '#' : op == "<=" ? 'l' : op == ">=" ? 'g' : op[0];
                left = new Node { Op = code, A = left, B = ParseBinary(level + 1) };
            }
            return left;
        }

        private Node ParseUnary()
        {
            Token t = tokens[pos];
            if (Accept("-") || Accept("!"))
            {
                return new Node { Op = t.Text[0], A = ParseUnary() };
            }
            return Accept("+") ? ParseUnary() : ParsePrimary();
        }

        private Node ParsePrimary()
        {
            Token t = tokens[pos++];
            if (t.Kind == 'n' || (t.Kind == 'i' && (IsWord(t.Text, "DUMMY") || IsWord(t.Member, "Dummy"))))
            {
                return new Node { Op = 'n', Value = t.Kind == 'n' ? t.Number : Dummy };
            }
            if (t.Kind == 'i' && (t.Member == null || IsWord(t.Member, "Data")))
            {
                if (!assigned.Contains(t.Text) && !Contains(inputs, t.Text))
                {
                    inputs.Add(t.Text);
                }
                return new Node { Op = 'v', Slot = SlotOf(t.Text) };
            }
            if (t.Text == "(")
            {
                Node e = ParseTernary();
                Expect(")");
                return e;
            }
            throw Error(t.Kind == 'i' ? "unknown member '." + t.Member + "'" : "unexpected " + Describe(t), t.Pos);
        }

        private int SlotOf(string name)
        {
            if (!Contains(symbols, name))
            {
                symbols.Add(name);
            }
            return symbols.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        private bool AtBlockEnd(bool braced)
        {
            return tokens[pos].Kind == 'e' || (braced && tokens[pos].Text == "}");
        }

        private bool Accept(string op)
        {
            if (tokens[pos].Kind != 'o' || tokens[pos].Text != op)
            {
                return false;
            }
            pos++;
            return true;
        }

        private void Expect(string op)
        {
            if (!Accept(op))
            {
                throw Error("expected '" + op + "' but found " + Describe(tokens[pos]), tokens[pos].Pos);
            }
        }

        private static bool IsWord(Token t, string word)
        {
            return t.Kind == 'i' && t.Member == null && IsWord(t.Text, word);
        }

        private static bool IsWord(string text, string word)
        {
            return string.Equals(text, word, StringComparison.OrdinalIgnoreCase);
        }

        private static string Describe(Token t)
        {
            return t.Kind == 'e' ? "end of expression" : "'" + t.Text + (t.Member != null ? "." + t.Member : string.Empty) + "'";
        }

        private static CERROR Error(string message, int position)
        {
            return new CERROR("Expression syntax error at position " + position + ": " + message);
        }

        /// <summary>A tree node. Op: 'n' number, 'v' variable, '-' negate, '!' not, '?' conditional, '&amp;' and,
        /// '|' or, '=' equal, '#' not equal, 'l' less-or-equal, 'g' greater-or-equal, else the binary operator; as a statement,
        /// 's' sets Slot to A and 'i' is an if with condition A.</summary>
        private sealed class Node
        {
            public char Op;
            public double Value;
            public int Slot;
            public Node A, B, C;
            public List<Node> Then, Else;
        }

        /// <summary>A token: Kind 'n' number, 'i' name (Member = the part after a dot), 'o' operator, 'e' end.</summary>
        private sealed class Token
        {
            public char Kind;
            public string Text, Member;
            public double Number;
            public int Pos;
        }
    }
}
