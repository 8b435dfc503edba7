using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// Converts a rung between Ladder and IL. The ladder grid is read as a network: each element
    /// is wired from the point on its left to the point on its right, a cell whose connections
    /// hold Top joins its left point to the one above, and the left rail powers column 0. Each
    /// coil, jump, return or operation block takes the boolean expression that reaches it; a
    /// comparison block is a term of that expression, written [..] in IL, and a cell drawn with
    /// the pen (a Contact with no operand) is a wire. IL is read with its accumulator:
    /// LD/AND/OR with the N, R, F modifiers, AND( / OR( ... ), ST, STN, S, R, JMP, JMPC, JMPCN,
    /// RET, RETC, [operation], and timer and up counter blocks (BLK %TMi ... IN, OUT_BLK ... END_BLK).
    /// Returns null when the rung holds something that has no IL/Ladder counterpart here.
    /// </summary>
    public static class LadderIlConverter
    {
        private const string TrueOperand = "TRUE";

        #region Expressions

        private enum Kind { True, Lit, And, Or }

        private sealed class Expr
        {
            public Kind Kind;
            public string Modifier = string.Empty;
            public string Operand;
            public List<Expr> Children = new List<Expr>();

            public static readonly Expr True = new Expr { Kind = Kind.True };

            public static Expr Lit(string modifier, string operand)
            {
                return new Expr { Kind = Kind.Lit, Modifier = modifier, Operand = operand };
            }

            public static Expr And(IEnumerable<Expr> terms)
            {
                var flat = new List<Expr>();
                foreach (var t in terms)
                {
                    if (t.Kind == Kind.And) flat.AddRange(t.Children);
                    else if (t.Kind != Kind.True) flat.Add(t);
                }
                return flat.Count == 0 ? True : flat.Count == 1 ? flat[0] : new Expr { Kind = Kind.And, Children = flat };
            }

            /// <summary>OR of the terms; a prefix that every term begins with is taken out
            /// (a.b + a.c = a.(b + c)), so shared wiring stays shared.</summary>
            public static Expr Or(IEnumerable<Expr> terms)
            {
                var flat = new List<Expr>();
                foreach (var t in terms)
                {
                    if (t.Kind == Kind.True) return True;
                    if (t.Kind == Kind.Or) flat.AddRange(t.Children);
                    else flat.Add(t);
                }
                if (flat.Count == 1) return flat[0];
                var lists = flat.Select(t => t.Kind == Kind.And ? t.Children : new List<Expr> { t }).ToList();
                int prefix = 0;
                while (lists.All(l => l.Count > prefix) && lists.All(l => ReferenceEquals(l[prefix], lists[0][prefix]))) prefix++;
                if (prefix == 0) return new Expr { Kind = Kind.Or, Children = flat };
                if (lists.Any(l => l.Count == prefix)) return And(lists[0].Take(prefix));
                return And(lists[0].Take(prefix).Concat(new[] { Or(lists.Select(l => And(l.Skip(prefix)))) }));
            }
        }

        #endregion

        #region Ladder to IL

        /// <summary>The IL lines of a ladder rung, or null when it cannot be converted.</summary>
        public static List<string> ToIl(IEnumerable<LadderEntity> ladder)
        {
            var cells = ladder.Where(e => !ProgramElementTypeHelper.IsEmpty(e.ElementType)).ToList();
            if (cells.Count == 0) return new List<string>();
            foreach (var cell in cells)
            {
                var output = IsWire(cell) ? null : ProgramElementTypeHelper.GetOutputOperator(cell.ElementType);
                bool known = IsWire(cell) || ProgramElementTypeHelper.IsContact(cell.ElementType) || ProgramElementTypeHelper.IsConnector(cell.ElementType)
                    || ProgramElementTypeHelper.IsComparison(cell.ElementType) || IsBlock(cell) || output != null;
                bool needsOperand = !IsWire(cell) && (ProgramElementTypeHelper.IsContact(cell.ElementType) || ProgramElementTypeHelper.IsComparison(cell.ElementType)
                    || IsBlock(cell) || (output != null && !output.StartsWith("RET", StringComparison.Ordinal)));
                if (!known || (needsOperand && string.IsNullOrWhiteSpace(cell.Descriptor))) return null;
            }
            var coils = cells.Where(c => !IsWire(c) && ProgramElementTypeHelper.GetOutputOperator(c.ElementType) != null).ToList();
            var blocks = cells.Where(IsBlock).ToList();
            if (coils.Count == 0 || blocks.Count > 1) return null;

            // Points (row, column) joined by the Top connections of the cells.
            var parent = new Dictionary<Tuple<int, int>, Tuple<int, int>>();
            Func<Tuple<int, int>, Tuple<int, int>> find = null;
            find = p => { Tuple<int, int> q; if (!parent.TryGetValue(p, out q) || q.Equals(p)) return p; var r = find(q); parent[p] = r; return r; };
            foreach (var cell in cells.Where(c => (c.Connections & Connections.Top) != 0 && c.Row > 0))
            {
                var a = find(Tuple.Create(cell.Row, cell.Column));
                var b = find(Tuple.Create(cell.Row - 1, cell.Column));
                if (!a.Equals(b)) parent[a] = b;
            }
            foreach (var cell in cells.Where(c => (c.Connections & Connections.Bottom) != 0))
            {
                var a = find(Tuple.Create(cell.Row, cell.Column));
                var b = find(Tuple.Create(cell.Row + 1, cell.Column));
                if (!a.Equals(b)) parent[a] = b;
            }

            var edges = cells.Where(c => !coils.Contains(c) && c.ElementType != ProgramElementTypes.LadderProgramVerticalLink).ToList();
            var memo = new Dictionary<Tuple<int, int>, Expr>();
            var read = new HashSet<LadderEntity>();
            Func<int, int, Expr> exprAt = null;
            exprAt = (row, column) =>
            {
                if (column <= 0) return Expr.True;
                var group = find(Tuple.Create(row, column));
                Expr result;
                if (memo.TryGetValue(group, out result)) return result;
                memo[group] = null;
                var incoming = edges.Where(e => e.Column + ProgramElementTypeHelper.GetWidth(e.ElementType) == column
                                                && find(Tuple.Create(e.Row, column)).Equals(group)).ToList();
                read.UnionWith(incoming);
                result = incoming.Count == 0 ? null : Expr.Or(incoming.Select(e =>
                {
                    // The output of a block is its output bit, read inside the block.
                    if (IsBlock(e)) return Expr.Lit(string.Empty, BlockPins[e.ElementType].Item2);
                    var before = exprAt(e.Row, e.Column);
                    if (before == null) return null;
                    var label = IsWire(e) ? Expr.True
                        : ProgramElementTypeHelper.IsContact(e.ElementType) ? Expr.Lit(ProgramElementTypeHelper.GetContactModifier(e.ElementType), e.Descriptor.Trim())
                        : ProgramElementTypeHelper.IsComparison(e.ElementType) ? Expr.Lit(string.Empty, "[" + Unbracket(e.Descriptor) + "]")
                        : Expr.True;
                    return Expr.And(new[] { before, label });
                }).Where(x => x != null).DefaultIfEmpty(Expr.True).ToList());
                if (incoming.Count > 0 && incoming.All(e => exprAt(e.Row, e.Column) == null)) result = null;
                memo[group] = result;
                return result;
            };

            var lines = new List<string>();
            if (blocks.Count == 1)
            {
                // BLK, the expression of the block's input, its input, then the outputs inside OUT_BLK.
                var blockInput = exprAt(blocks[0].Row, blocks[0].Column);
                if (blockInput == null) return null;
                lines.Add("BLK " + blocks[0].Descriptor.Trim());
                if (blockInput.Kind == Kind.True) lines.Add("LD " + TrueOperand);
                else Emit(blockInput, "LD", lines);
                lines.Add(BlockPins[blocks[0].ElementType].Item1);
                lines.Add("OUT_BLK");
            }
            foreach (var output in coils.OrderBy(c => c.Row).ThenBy(c => c.Column)
                .GroupBy(c => find(Tuple.Create(c.Row, c.Column))))
            {
                var input = exprAt(output.First().Row, output.First().Column);
                if (input == null) return null;
                if (input.Kind == Kind.True) lines.Add("LD " + TrueOperand);
                else Emit(input, "LD", lines);
                lines.AddRange(output.Select(OutputLine));
            }
            if (blocks.Count == 1) lines.Add("END_BLK");
            // An element that feeds no output (such as a block's other inputs) has no IL here.
            return edges.All(read.Contains) ? lines : null;
        }

        /// <summary>
        /// The blocks written in IL as BLK ... END_BLK, with the input their rung feeds and the
        /// output read inside OUT_BLK: a timer (%TMi) is started by IN and gives Q, an up counter
        /// (%Ci) counts on CU and gives D when it reaches its preset.
        /// </summary>
        private static readonly Dictionary<ProgramElementTypes, Tuple<string, string>> BlockPins = new Dictionary<ProgramElementTypes, Tuple<string, string>>
        {
            { ProgramElementTypes.TimerFunctionBlock, Tuple.Create("IN", "Q") },
            { ProgramElementTypes.CounterFunctionBlock, Tuple.Create("CU", "D") }
        };

        /// <summary>A timer or up counter block.</summary>
        private static bool IsBlock(LadderEntity cell)
        {
            return BlockPins.ContainsKey(cell.ElementType);
        }

        /// <summary>A cell drawn with the pen: it only carries the power on.</summary>
        private static bool IsWire(LadderEntity cell)
        {
            return cell.ElementType == ProgramElementTypes.Contact && string.IsNullOrWhiteSpace(cell.Descriptor);
        }

        /// <summary>The IL line of a coil, jump, return or operation block.</summary>
        private static string OutputLine(LadderEntity output)
        {
            var op = ProgramElementTypeHelper.GetOutputOperator(output.ElementType);
            if (op == "[") return "[" + Unbracket(output.Descriptor) + "]";
            return op.StartsWith("RET", StringComparison.Ordinal) ? op : op + " " + output.Descriptor.Trim();
        }

        /// <summary>The expression of a block, without the brackets of its IL form.</summary>
        private static string Unbracket(string text)
        {
            return (text ?? string.Empty).Trim().TrimStart('[').TrimEnd(']').Trim();
        }

        /// <summary>Writes an expression whose first term opens with the given operator
        /// ("LD", "AND(", "OR("); later composite terms are put in parentheses.</summary>
        private static void Emit(Expr e, string opener, List<string> lines)
        {
            switch (e.Kind)
            {
                case Kind.Lit:
                    lines.Add(opener + e.Modifier + " " + e.Operand);
                    break;
                case Kind.True:
                    lines.Add(opener + " " + TrueOperand);
                    break;
                default:
                    string op = e.Kind == Kind.And ? "AND" : "OR";
                    Emit(e.Children[0], opener, lines);
                    foreach (var term in e.Children.Skip(1))
                    {
                        if (term.Kind == Kind.Lit)
                        {
                            lines.Add(op + term.Modifier + " " + term.Operand);
                        }
                        else
                        {
                            Emit(term, op + "(", lines);
                            lines.Add(")");
                        }
                    }
                    break;
            }
        }

        #endregion

        #region IL to Ladder

        /// <summary>The ladder elements of an IL rung, or null when it cannot be converted.</summary>
        public static List<LadderEntity> ToLadder(IEnumerable<string> il, int columnCount)
        {
            var networks = new List<Tuple<Expr, List<Tuple<string, string>>>>();
            Expr accumulator = null;
            List<Tuple<string, string>> stores = null;
            var stack = new Stack<Tuple<string, Expr>>();
            string block = null;
            Expr blockInput = null;
            foreach (var raw in il)
            {
                var line = (raw ?? string.Empty).Replace("!", " ").Trim();
                if (line.Length == 0) continue;
                // A block: BLK %TMi, its input's expression, IN, OUT_BLK, outputs reading Q, END_BLK.
                if (line.StartsWith("BLK ", StringComparison.OrdinalIgnoreCase))
                {
                    block = line.Substring(4).Trim();
                    if (blockInput != null || networks.Count > 0 || accumulator != null || !BlockPins.ContainsKey(FunctionBlockKind(block))) return null;
                    continue;
                }
                if (block != null && (line == BlockPins[FunctionBlockKind(block)].Item1 || line == "OUT_BLK" || line == "END_BLK"))
                {
                    if (line == BlockPins[FunctionBlockKind(block)].Item1)
                    {
                        if (accumulator == null || stack.Count > 0 || blockInput != null) return null;
                        blockInput = accumulator;
                        accumulator = null;
                    }
                    continue;
                }
                if (line == ")")
                {
                    if (stack.Count == 0 || accumulator == null) return null;
                    var open = stack.Pop();
                    accumulator = Combine(open.Item1, open.Item2, accumulator);
                    continue;
                }
                var parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                var instruction = line.StartsWith("[", StringComparison.Ordinal) ? "[" : parts[0].ToUpper(CultureInfo.InvariantCulture);
                var operand = instruction == "[" ? Unbracket(line) : parts.Length > 1 ? parts[1].Trim() : null;
                if (string.IsNullOrEmpty(operand) && instruction != "RET" && instruction != "RETC") return null;

                if (new[] { "ST", "STN", "S", "R", "JMP", "JMPC", "JMPCN", "RET", "RETC", "[" }.Contains(instruction))
                {
                    // An operation, a jump or a return may stand alone: it is run unconditionally.
                    if (accumulator == null && (instruction == "[" || instruction == "JMP" || instruction == "RET")) accumulator = Expr.True;
                    if (accumulator == null || stack.Count > 0) return null;
                    if (stores == null)
                    {
                        stores = new List<Tuple<string, string>>();
                        networks.Add(Tuple.Create(accumulator, stores));
                    }
                    stores.Add(Tuple.Create(instruction, operand));
                    continue;
                }

                bool parenthesis = instruction.Contains("(");
                var name = instruction.Replace("(", string.Empty);
                string op = new[] { "LD", "AND", "OR" }.FirstOrDefault(o => name.StartsWith(o, StringComparison.Ordinal));
                if (op == null) return null;
                var modifier = name.Substring(op.Length);
                if (modifier.Length > 1 || (modifier.Length == 1 && "NRF".IndexOf(modifier[0]) < 0)) return null;
                if (operand.StartsWith("[", StringComparison.Ordinal) && modifier.Length > 0) return null;
                var literal = operand.ToUpper(CultureInfo.InvariantCulture) == TrueOperand && modifier.Length == 0 ? Expr.True : Expr.Lit(modifier, operand);

                if (op == "LD")
                {
                    if (parenthesis || stack.Count > 0 || (accumulator != null && stores == null)) return null;
                    accumulator = literal;
                    stores = null;
                }
                else if (accumulator == null || stores != null)
                {
                    return null;
                }
                else if (parenthesis)
                {
                    stack.Push(Tuple.Create(op, accumulator));
                    accumulator = literal;
                }
                else
                {
                    accumulator = Combine(op, accumulator, literal);
                }
            }
            if (stack.Count > 0 || (accumulator != null && stores == null)) return null;
            if (block != null && (blockInput == null || networks.Count != 1)) return null;

            var result = new List<LadderEntity>();
            int top = 0;
            foreach (var network in networks)
            {
                var grid = new Dictionary<Tuple<int, int>, LadderEntity>();
                var size = block == null ? Place(network.Item1, top, 0, grid) : PlaceBlock(block, blockInput, network.Item1, grid);
                if (size == null) return null;
                int coilColumn = Math.Max(size.Item1 + 1, columnCount - network.Item2.Max(o => ProgramElementTypeHelper.GetWidth(ProgramElementTypeHelper.GetCoilType(o.Item1))));
                Fill(grid, top, size.Item1, coilColumn);
                for (int i = 0; i < network.Item2.Count; i++)
                {
                    var coil = network.Item2[i];
                    grid[Tuple.Create(top + i, coilColumn)] = new LadderEntity
                    {
                        ElementType = ProgramElementTypeHelper.GetCoilType(coil.Item1), Row = top + i, Column = coilColumn,
                        Descriptor = coil.Item2, Connections = Connections.Left | (i > 0 ? Connections.Top : Connections.None)
                    };
                }
                result.AddRange(grid.Values.OrderBy(e => e.Row).ThenBy(e => e.Column));
                top += Math.Max(size.Item2, network.Item2.Count);
            }
            return result;
        }

        /// <summary>
        /// Places a block after the expression of its input, and the outputs' expression, which
        /// starts with the block's output, after the block; returns the width and height taken, or
        /// null when the outputs do not start from the block's output.
        /// </summary>
        private static Tuple<int, int> PlaceBlock(string block, Expr input, Expr output, Dictionary<Tuple<int, int>, LadderEntity> grid)
        {
            var type = FunctionBlockKind(block);
            var terms = output.Kind == Kind.And ? output.Children : new List<Expr> { output };
            if (terms[0].Kind != Kind.Lit || terms[0].Operand != BlockPins[type].Item2 || terms[0].Modifier.Length > 0) return null;
            var before = Place(input, 0, 0, grid);
            grid[Tuple.Create(0, before.Item1)] = new LadderEntity { ElementType = type, Row = 0, Column = before.Item1, Descriptor = block, Connections = Connections.Left | Connections.Right };
            int column = before.Item1 + ProgramElementTypeHelper.GetWidth(type);
            var after = Place(Expr.And(terms.Skip(1)), 0, column, grid);
            return Tuple.Create(column + after.Item1, Math.Max(Math.Max(before.Item2, after.Item2), ProgramElementTypeHelper.GetHeight(type)));
        }

        /// <summary>The ladder block of a function block address.</summary>
        private static ProgramElementTypes FunctionBlockKind(string descriptor)
        {
            return ProgramConversion.ILtoLadderConverter.GetFunctionBlockTypeFromDescriptor(descriptor);
        }

        private static Expr Combine(string op, Expr left, Expr right)
        {
            return op == "AND" ? Expr.And(new[] { left, right }) : Expr.Or(new[] { left, right });
        }

        /// <summary>Places an expression with its input at (row, column); returns its width and height.</summary>
        private static Tuple<int, int> Place(Expr e, int row, int column, Dictionary<Tuple<int, int>, LadderEntity> grid)
        {
            switch (e.Kind)
            {
                case Kind.True:
                    return Tuple.Create(0, 1);
                case Kind.Lit:
                {
                    bool comparison = e.Operand.StartsWith("[", StringComparison.Ordinal);
                    var type = comparison ? ProgramElementTypes.Comparator : ProgramElementTypeHelper.GetContactType(e.Modifier);
                    grid[Tuple.Create(row, column)] = new LadderEntity
                    {
                        ElementType = type, Row = row, Column = column,
                        Descriptor = comparison ? Unbracket(e.Operand) : e.Operand, Connections = Connections.Left | Connections.Right
                    };
                    return Tuple.Create(ProgramElementTypeHelper.GetWidth(type), 1);
                }
                case Kind.And:
                {
                    int c = column, height = 1;
                    foreach (var term in e.Children)
                    {
                        var size = Place(term, row, c, grid);
                        c += size.Item1;
                        height = Math.Max(height, size.Item2);
                    }
                    return Tuple.Create(c - column, height);
                }
                default:
                {
                    int r = row, width = 0;
                    var tops = new List<Tuple<int, int>>();
                    foreach (var term in e.Children)
                    {
                        var size = Place(term, r, column, grid);
                        tops.Add(Tuple.Create(r, size.Item1));
                        r += size.Item2;
                        width = Math.Max(width, size.Item1);
                    }
                    foreach (var t in tops) Fill(grid, t.Item1, column + t.Item2, column + width);
                    for (int k = row + 1; k <= tops.Last().Item1; k++)
                    {
                        Join(grid, k, column);
                        Join(grid, k, column + width);
                    }
                    return Tuple.Create(width, r - row);
                }
            }
        }

        private static void Fill(Dictionary<Tuple<int, int>, LadderEntity> grid, int row, int from, int to)
        {
            for (int c = from; c < to; c++)
            {
                grid[Tuple.Create(row, c)] = new LadderEntity { ElementType = ProgramElementTypes.HorizontalConnector, Row = row, Column = c, Connections = Connections.LeftRight };
            }
        }

        /// <summary>Joins the left point of a cell to the one above, adding a vertical link where the cell is free.</summary>
        private static void Join(Dictionary<Tuple<int, int>, LadderEntity> grid, int row, int column)
        {
            LadderEntity cell;
            if (!grid.TryGetValue(Tuple.Create(row, column), out cell))
            {
                cell = new LadderEntity { ElementType = ProgramElementTypes.LadderProgramVerticalLink, Row = row, Column = column };
                grid[Tuple.Create(row, column)] = cell;
            }
            cell.Connections |= Connections.Top;
        }

        #endregion
    }
}
