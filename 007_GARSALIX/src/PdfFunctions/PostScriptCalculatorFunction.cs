/*
 * Evaluates a PDF PostScript calculator function. It keeps the decoded program bytes, and each
 * Evaluate call pushes the inputs onto a fresh stack, runs the program and pops the outputs.
 * Execute reads tokens with ReadToken and applies each operator to that stack. Brace-delimited
 * procedures are captured as text and run later by a recursive Execute call when if or ifelse uses
 * them. Numbers are pushed at single precision, and tokens that are neither operators nor numbers
 * are skipped.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Text;
using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfCore;
using TextSupport;
using PdfObject = GARSALIX.Components.PDFEngine.PDFObjects.PdfObject;

namespace PdfFunctions
{
	internal class PostScriptCalculatorFunction : PdfFunction
	{
		/// <summary>
		/// Decoded program text, read as ASCII bytes; the program may start with or without its
		/// outer opening brace.
		/// </summary>
		private byte[] code;

		public PostScriptCalculatorFunction(byte[] code)
		{
			this.code = code;
		}

		/// <summary>
		/// Decodes the stream's raw bytes with the filters named under /Filter, using an empty name
		/// when the key is absent, and wraps the result.
		/// </summary>
		public static PdfFunction FromStream(PdfObject pdfObject)
		{
			PdfStreamObject stream = pdfObject as PdfStreamObject;
			byte[] decoded = StreamFilters.StreamDecoder.Decode(stream.GetRawStream(), stream.GetDictionary().GetObjectText("/Filter", ""));
			return new PostScriptCalculatorFunction(decoded);
		}

		internal override double[] Evaluate(double[] inputs)
		{
			var inputCount = GetDomain().Length / 2;
			// One min/max pair per output, so the output count is half the /Range length.
			var outputCount = GetRange().Length / 2;
			var stack = new DoubleStack(128, true);
			var outputs = new double[outputCount];
			for(var i = 0; i < inputs.Length; i++)
				stack.Push(inputs[i]);
			// Skips leading whitespace so the outer '{' (byte 123) can be found and stepped over;
			// the matching closing '}' is later read as a stray token and ignored.
			var position = 0;
			for(; position < code.Length; position++)
				if(!PdfTokenizer.IsWhitespace(code[position]))
					break;
			if(position < code.Length)
			{
				if(code[position] == 123)
					position++;
				Execute(code, position, stack);
			}
			// Pops from the top while filling outputs from the end, so the value pushed first
			// lands at index 0: with stack [a, b] and two outputs, outputs is {a, b}.
			for(var j = 0; j < outputCount; j++)
				outputs[outputCount - 1 - j] = stack.Pop();
			return outputs;
		}

		/// <summary>
		/// Runs tokens until ReadToken returns an empty string at the end of the program;
		/// procedures collects the bodies of '{...}' groups seen since the last if or ifelse.
		/// </summary>
		private void Execute(byte[] program, int position, DoubleStack stack)
		{
			// Each nested if or ifelse recurses here, so very deep nesting throws
			// InsufficientExecutionStackException instead of overflowing the thread stack.
			RuntimeHelpers.EnsureSufficientExecutionStack();
			var procedures = new StringCollection();
			for(var text = ReadToken(program, ref position); text.Length > 0; text = ReadToken(program, ref position))
			{
				int depth;
				StringBuilder stringBuilder;
				// Captures a procedure as space-joined token text, keeping nested braces so the
				// recursive Execute sees them; the loop also stops if the program ends before the
				// braces balance.
				if(text == "{")
				{
					depth = 1;
					stringBuilder = new StringBuilder();
					while(depth > 0)
					{
						text = ReadToken(program, ref position);
						if(text.Length == 0)
							depth = 0;
						else if(text == "{")
							depth++;
						else if(text == "}")
						{
							depth--;
							if(depth == 0)
								text = "";
						}
						stringBuilder.Append(text + " ");
					}

					procedures.Add(stringBuilder.ToString());
				}

				double second;
				double first;
				if(text == "add")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first + second);
				}
				else if(text == "sub")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first - second);
				}
				else if(text == "mul")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first * second);
				}
				else if(text == "div")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first / second);
				}
				else if(text == "idiv")
				{
					// Operands are truncated to int first, so 7.9 2 idiv gives 3; an int divisor
					// of zero throws DivideByZeroException.
					second = stack.Pop();
					first = stack.Pop();
					stack.Push((int)first / (int)second);
				}
				else if(text == "mod")
				{
					// Same truncation, and the sign follows the dividend, so -7 2 mod gives -1.
					second = stack.Pop();
					first = stack.Pop();
					stack.Push((int)first % (int)second);
				}
				else if(text == "neg")
				{
					first = stack.Pop();
					stack.Push(- first);
				}
				else if(text == "abs")
				{
					first = stack.Pop();
					stack.Push((float)Math.Abs(first));
				}
				else if(text == "ceiling")
				{
					first = stack.Pop();
					stack.Push((float)Math.Ceiling(first));
				}
				else if(text == "floor")
				{
					first = stack.Pop();
					stack.Push((float)Math.Floor(first));
				}
				else if(text == "round")
				{
					first = stack.Pop();
					stack.Push((float)Math.Round(first));
				}
				else if(text == "truncate")
				{
					first = stack.Pop();
					stack.Push((float)Math.Truncate(first));
				}
				else if(text == "sqrt")
				{
					first = stack.Pop();
					stack.Push((float)Math.Sqrt(first));
				}
				else if(text == "sin")
				{
					// The operand is in degrees; 4·atan(1) equals pi, so this converts it to
					// radians and rounds it to float.
					first = (float)(stack.Pop() * 4 * Math.Atan(1.0) / 180);
					stack.Push((float)Math.Sin(first));
				}
				else if(text == "cos")
				{
					first = (float)(stack.Pop() * 4 * Math.Atan(1.0) / 180);
					stack.Push((float)Math.Cos(first));
				}
				else if(text == "atan")
				{
					// Pops the denominator and then the numerator; the degree result is moved into
					// [0, 360), so -1 0 atan gives -90 and then 270.
					second = stack.Pop();
					first = stack.Pop();
					var angle = Math.Atan2(first, second) * 180 / Math.PI;
					if(angle < 0)
						angle += 360;
					stack.Push((float)angle);
				}
				else if(text == "exp")
				{
					// Raises the first operand to the power of the second: 2 3 exp gives 8.
					second = stack.Pop();
					first = stack.Pop();
					stack.Push((float)Math.Pow(first, second));
				}
				else if(text == "ln")
				{
					first = stack.Pop();
					stack.Push((float)Math.Log(first));
				}
				else if(text == "log")
				{
					first = stack.Pop();
					stack.Push((float)Math.Log10(first));
				}
				else if(text == "cvi")
				{
					first = stack.Pop();
					stack.Push((float)Math.Truncate(first));
				}
				else if(text == "cvr")
				{
					first = stack.Pop();
					stack.Push(first);
				}
				else if(text == "eq")
				{
					// Comparisons push 1 for true and 0 for false, the same values that true and
					// false push and that if and ifelse test.
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first == second ? 1 : 0);
				}
				else if(text == "ne")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first == second ? 0 : 1);
				}
				else if(text == "gt")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first > second ? 1 : 0);
				}
				else if(text == "ge")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first >= second ? 1 : 0);
				}
				else if(text == "lt")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first < second ? 1 : 0);
				}
				else if(text == "le")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(first <= second ? 1 : 0);
				}
				else if(text == "and")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push((int)first & (int)second);
				}
				else if(text == "or")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push((int)first | (int)second);
				}
				else if(text == "xor")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push((int)first ^ (int)second);
				}
				else if(text == "not")
				{
					first = stack.Pop();
					// 0 and 1 are treated as booleans and swapped; any other value is truncated to
					// int and complemented bitwise, so 5 not gives -6.
					if(first == 0 || first == 1)
						stack.Push(1 - first);
					else
						stack.Push(~(int)first);
				}
				else if(text == "bitshift")
				{
					var shift = (int)stack.Pop();
					var value = (int)stack.Pop();
					// A positive shift moves left, and zero or a negative shift moves right by its
					// size: 1 3 bitshift gives 8, 16 -2 bitshift gives 4.
					if(shift > 0)
						stack.Push(value << shift);
					else
						stack.Push(value >> -shift);
				}
				else if(text == "true")
				{
					stack.Push(1.0);
				}
				else if(text == "false")
				{
					stack.Push(0.0);
				}
				else if(text == "if")
				{
					// The condition is truncated to int, so only a value that truncates to 1 runs
					// the first captured procedure; the captured list is cleared either way.
					var condition = (int)stack.Pop();
					if(condition == 1 && procedures.Count > 0)
					{
						var array = System.Text.Encoding.ASCII.GetBytes(procedures[0]);
						Execute(array, 0, stack);
					}
					procedures.Clear();
				}
				else if(text == "ifelse")
				{
					// Runs the first procedure when the condition is 1 and the second otherwise;
					// nothing runs and nothing is cleared unless two procedures were captured.
					var condition = (int)stack.Pop();
					if(procedures.Count > 1)
					{
						byte[] bytes = null;
						if(condition == 1)
							bytes = System.Text.Encoding.ASCII.GetBytes(procedures[0]);
						else
							bytes = System.Text.Encoding.ASCII.GetBytes(procedures[1]);
						Execute(bytes, 0, stack);
						procedures.Clear();
					}
				}
				else if(text == "pop")
				{
					stack.Pop();
				}
				else if(text == "exch")
				{
					second = stack.Pop();
					first = stack.Pop();
					stack.Push(second);
					stack.Push(first);
				}
				else if(text == "dup")
				{
					first = stack.Peek();
					stack.Push(first);
				}
				else if(text == "copy")
				{
					// Copies the top count entries in order; start is fixed before pushing, so the
					// growing Count does not move the source range. A count outside 0..Count is
					// popped and ignored.
					var count = (int)stack.Pop();
					if(count >= 0 && count <= stack.Count)
					{
						var start = stack.Count - count;
						for(var k = 0; k < count; k++)
							stack.Push(stack[start + k]);
					}
				}
				else if(text == "index")
				{
					// Index 0 is the top entry, so 0 index acts like dup; an out-of-range index
					// pushes nothing.
					var index = (int)stack.Pop();
					if(index >= 0 && index < stack.Count)
						stack.Push(stack[stack.Count - index - 1]);
				}
				else if(text == "roll")
				{
					// Pops the shift amount and then the number of entries to rotate; a count
					// outside 0..Count leaves the stack unchanged.
					var shiftCount = (int)stack.Pop();
					var count = (int)stack.Pop();
					if(count >= 0 && count <= stack.Count)
						stack.Rotate(count, shiftCount);
				}
				else
				{
					// Any other token is tried as an invariant-culture number and pushed at single
					// precision; unknown words are dropped silently.
					first = 0.0;
					var parsed = double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out first);
					if(parsed)
						stack.Push((float)first);
				}
			}
		}

		/// <summary>
		/// Returns the next token after whitespace: a single '{' or '}', or a run of bytes up to
		/// whitespace or a brace, decoded as ASCII. For example, "{2 mul}" yields "{", "2", "mul",
		/// "}" and then "" at the end.
		/// </summary>
		private string ReadToken(byte[] program, ref int position)
		{
			while(position < program.Length && PdfTokenizer.IsWhitespace(program[position]))
				position++;
			if(position >= program.Length)
				return "";
			if(program[position] == 123)
			{
				position++;
				return "{";
			}

			if(program[position] == 125)
			{
				position++;
				return "}";
			}

			var start = position;
			while(position < program.Length && (!PdfTokenizer.IsWhitespace(program[position]) && program[position] != 123) && program[position] != 125)
				position++;
			return System.Text.Encoding.ASCII.GetString(program, start, position - start);
		}

	}
}
